/*
 * Builds the more-games screen once RoosterCrossAdManager has both the game list and this app's
 * record. When showMoreGame is set, it adds one item for each game flagged isMoreGame and fills in
 * its name, link and id. It then starts a download for each item's icon. The back button returns
 * to the scene named in mScene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Rooster;

namespace Rooster {
	public class MoreGameManager : SingletonGame<MoreGameManager> {
		public MoreGameItem item;
		public MoreGameItem itemP;
		public UIGrid grid;
		public ScreenType screenType;
		
		void Start () {
			StartCoroutine("CheckHasData");
			
			// The AdMob banner is hidden as soon as this screen starts.
			SingletonGame<AdmobManager>.Instance.HideBanner();
		}
		
		public void LoadMoreGame() {
			List<GameData.Game> data = Singleton<RoosterCrossAdManager>.Instance.GameList.Where(d => d.adRoosterConfig.isMoreGame).ToList();
			ShowMoreGame(data);
		}
		
		/// <summary>
		/// Polls every 0.2 s until RoosterCrossAdManager has filled GameList and Game, then builds
		/// the list once.
		/// </summary>
		private IEnumerator CheckHasData() {
			while (true) {
				yield return new WaitForSeconds(0.2f);
				if (Singleton<RoosterCrossAdManager>.Instance.GameList != null && Singleton<RoosterCrossAdManager>.Instance.Game != null) {
					if(Singleton<RoosterCrossAdManager>.Instance.Game.gameSetting.showMoreGame)
						LoadMoreGame();
					StopCoroutine("CheckHasData");
				}
			}
		}
		
		public void ShowMoreGame(List<GameData.Game> list) {
			for (int i = 0; i < list.Count; i++) {
				// The prefab follows screenType: item for HORIZONTAL, itemP for any other value.
				GameObject go = NGUITools.AddChild(grid.gameObject, screenType == ScreenType.HORIZONTAL ? item.gameObject : itemP.gameObject);
				MoreGameItem moreGameItem = go.GetComponent<MoreGameItem>();
				moreGameItem.url = list[i].url;
				moreGameItem.adId = list[i]._id;
				moreGameItem.txtName.text = list[i].gameName;
				StartCoroutine(DownloadIcon(moreGameItem.image, list[i].iconUrl));
			}
			// Runs after all children are added so the grid lays them out together; icons arrive
			// later and fill in place.
			grid.Reposition();
		}
		
		private IEnumerator DownloadIcon(UITexture icon, string url) {
			WWW www = new WWW(url);
		    yield return www;
			
			// The icon is only set when this shader is found; the shader itself is not applied.
			Shader shader = Shader.Find("Unlit/Transparent Colored");
			if (shader != null) {
				icon.mainTexture = www.texture;
			}
		}
		
		public void OnClickBack() {
			Application.LoadLevel(Singleton<RoosterCrossAdManager>.Instance.mScene);
		}
	}
}
