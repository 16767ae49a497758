using UnityEngine;
using GoogleMobileAds.Api;

namespace Rooster {
	/// <summary>
	/// Kept across scene loads, so that the ads loaded at the menu serve the later scenes.
	/// </summary>
	public class AdmobManager : SingletonGame<AdmobManager> {
		public string bannerId;
		public string interId;
		public bool bannerShow = true;
		public bool interShow = true;
		
		private BannerView bannerView;
		private InterstitialAd interstitial;
		
		void Awake() {
			DontDestroyOnLoad(gameObject);
		}
		
		/// <summary>
		/// With a null config, this component's own ids and show flags are used.
		/// </summary>
		public void LoadAdmob(GameData.AdmobConfig config) {
			if (config != null) {
				bannerId = config.bannerId;
				interId = config.interId;
				bannerShow = config.bannerShow;
				interShow = config.interShow;
			}
			bannerView = new BannerView(bannerId, AdSize.SmartBanner, AdPosition.Bottom);
			bannerView.LoadAd(new AdRequest.Builder().Build());
			RequestInterstitial();
		}
		
		public void ShowBanner() {
			if (bannerView == null || !bannerShow) return;
			bannerView.Show();
		}
		
		public void HideBanner() {
			if (bannerView == null || !bannerShow) return;
			bannerView.Hide();
		}
		
		public void RequestInterstitial() {
			interstitial = new InterstitialAd(interId);
			interstitial.LoadAd(new AdRequest.Builder().Build());
		}
		
		public void ShowInterstitial() {
			if (!interShow || interstitial == null || !interstitial.IsLoaded()) return;
			interstitial.Show();
			RequestInterstitial();
		}
	}
}
