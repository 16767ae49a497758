#if UNITY_ANDROID
using UnityEngine;
using GoogleMobileAds.Api;
using StartApp;

namespace Rooster
{
	public class StartAppManager : SingletonGame<StartAppManager>
	{
		public StartAppWrapper.BannerPosition bannerPosition;
		
		public bool bannerShow = true;
		public bool interShow = true;
		
		private StartAppWrapper.AdEventListener adEventListener;
		private StartAppWrapper.VideoListener videoListener;
		
		public void LoadStartApp()
		{
			adEventListener = new AdEventListenerImplementation();
			videoListener = new VideoListenerImplementation();
			
			StartAppWrapper.setVideoListener(videoListener);
		}
		
		public void ShowBanner() {
			if(!bannerShow) return;
			
			StartAppWrapper.addBanner(StartAppWrapper.BannerType.AUTOMATIC, bannerPosition);
		}
		public void ShowInterestitial() {
			if(!interShow) return;
			
			StartAppWrapper.loadAd(StartAppWrapper.AdMode.AUTOMATIC, adEventListener);
		}
		public void HideBanner() {
			if(!bannerShow) return;
			
			StartAppWrapper.removeBanner();
		}
		
		public class AdEventListenerImplementation : StartAppWrapper.AdEventListener {
			
			private StartAppWrapper.AdDisplayListener adDisplayListener = new AdDisplayListenerImplementation();
			public void onReceiveAd() {
				Debug.Log("Ad received");
				StartAppWrapper.showAd(adDisplayListener);
			}
			public void onFailedToReceiveAd() {
				Debug.Log("Ad failed to receive");
			}
		}
		
		public class AdDisplayListenerImplementation : StartAppWrapper.AdDisplayListener {
			
			public void adHidden() {
				Debug.Log("Ad Hidden");
			}
			
			public void adDisplayed() {
				Debug.Log("Ad Displayed");
			}
			
			public void adClicked() {
				Debug.Log("Ad Clicked");
			}
		}
		
		public class VideoListenerImplementation : StartAppWrapper.VideoListener {
			
			public void onVideoCompleted() {
				Debug.Log("Rewarded Video Completed");
			}
		}
	}
}
#endif
