/*
 * Rotates a banner image through RoosterCrossAdManager.GameBanners once that list and this app's
 * record exist and showAds is set. Each instance keeps its position in PlayerPrefs under ad_index
 * plus id, so several banners can show different games at once. A click opens the current game's
 * url.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Rooster {
	public class RoosterAdBanner : MonoBehaviour {
		public UITexture image;
		public int id;
		public GameData.Game game { get; set; }
		
		void Start () {
			StartCoroutine("CheckHasData");
		}
		
		private IEnumerator CheckHasData() {
			while (true) {
				yield return new WaitForSeconds(0.5f);
				if (Singleton<RoosterCrossAdManager>.Instance.GameBanners != null && Singleton<RoosterCrossAdManager>.Instance.Game != null) {
					if(Singleton<RoosterCrossAdManager>.Instance.Game.gameSetting.showAds){
						// Resets the saved position to 0, then advances it id times, so id 2 with
						// five banners starts at index 2.
						PlayerPrefs.DeleteKey("ad_index" + id);
						if(id > 0) {
							for(var i = 0; i < id; i++) {
								UpdateIndex();
							}
						}
						RunAd();
						StartCoroutine(StartLoadAd());
					}
					StopCoroutine("CheckHasData");
				}
			}
		}
		
		/// <summary>
		/// Runs until the object is destroyed, showing the next banner every timeChange seconds.
		/// </summary>
		private IEnumerator StartLoadAd() {
			while (true) {
				yield return new WaitForSeconds(Singleton<RoosterCrossAdManager>.Instance.AdRoosterSetting.timeChange);
				RunAd();
			}
		}
		
		private void RunAd() {
			if(Singleton<RoosterCrossAdManager>.Instance.GameBanners.Count == 0) return;
			// The list is read on every call, so the index is taken modulo nothing; UpdateIndex
			// keeps it below Count.
			game = Singleton<RoosterCrossAdManager>.Instance.GameBanners[GetIndexAd()];
			if(game.bannerTexture2D != null) {
				image.mainTexture = game.bannerTexture2D;
				// The index advances only once a texture is shown, so a failed download retries
				// the same game on the next tick.
				UpdateIndex();
			}
			else {
				StartCoroutine(DownloadTexture.Download(game.bannerImageUrl, callback => {
					if(callback != null) {
						image.mainTexture = callback;
						game.bannerTexture2D = callback;
						UpdateIndex();
					}
				}));
			}
		}
		
		private void OnClick() {
			if (game == null) return;
			Application.OpenURL(game.url);
		}
		
		public void UpdateIndex() {
			int index = PlayerPrefs.GetInt("ad_index" + id) + 1;
			// Wraps to 0: with 3 banners, a stored 2 becomes 3, which is reset to 0.
			if(index >= Singleton<RoosterCrossAdManager>.Instance.GameBanners.Count) index = 0;
			PlayerPrefs.SetInt("ad_index" + id, index);
		}
		
		public int GetIndexAd() {
			return PlayerPrefs.GetInt("ad_index" + id);
		}
	}
}
