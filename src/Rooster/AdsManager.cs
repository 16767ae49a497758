
/*
 * Routes ad calls to one of two ad providers, chosen by the `adType` of the current game from
 * `RoosterCrossAdManager`. Type 0 goes to `AdmobManager` and type 1 to `StartAppManager`. Any
 * other type makes the call do nothing. When no game is set, every method falls back to
 * `AdmobManager`, so AdMob is the default provider. `LoadAds` gives AdMob the game's
 * `admobConfig`, or null when no game exists.
 */
namespace Rooster {
    public class AdsManager : SingletonGame<AdsManager> {
        public void LoadAds() {
            // The game is read again on each call, so a game set later changes which provider
            // later calls reach.
            GameData.Game g = Singleton<RoosterCrossAdManager>.Instance.Game;
            if (g != null)
            {
                if (g.adType == 0)
                {
                    // This reads `Game` from the singleton again rather than using `g`. Both give
                    // the same value unless `Game` changes between the two reads.
                    SingletonGame<AdmobManager>.Instance.LoadAdmob(Singleton<RoosterCrossAdManager>.Instance.Game.admobConfig);
                }
                else if (g.adType == 1)
                {
                    SingletonGame<StartAppManager>.Instance.LoadStartApp();
                }
            }
            else {
                // With no game, AdMob is loaded with a null config, so `LoadAdmob` has to accept
                // null.
                SingletonGame<AdmobManager>.Instance.LoadAdmob(null);
            }
        }

        /// <summary>
        /// Pre-requests an interstitial. Only the AdMob path does anything here, because the type 1
        /// branch is empty.
        /// </summary>
        public void RequestInterestitial()
        {
            GameData.Game g = Singleton<RoosterCrossAdManager>.Instance.Game;
            if (g != null)
            {
                if (g.adType == 0)
                {
                    SingletonGame<AdmobManager>.Instance.RequestInterstitial();
                }
                else if (g.adType == 1)
                {
                }
            }
            else
            {
                SingletonGame<AdmobManager>.Instance.RequestInterstitial();
            }
        }

        /// <summary>
        /// Uses the same dispatch as `LoadAds`. For example, a game with `adType` 1 shows the
        /// StartApp banner, and `adType` 2 shows nothing.
        /// </summary>
        public void ShowBanner() {
            GameData.Game g = Singleton<RoosterCrossAdManager>.Instance.Game;
            if (g != null)
            {
                if (g.adType == 0)
                {
                    SingletonGame<AdmobManager>.Instance.ShowBanner();
                }
                else if (g.adType == 1)
                {
                    SingletonGame<StartAppManager>.Instance.ShowBanner();
                }
            }
            else {
                SingletonGame<AdmobManager>.Instance.ShowBanner();
            }
        }

        public void ShowInterestitial()
        {
            GameData.Game g = Singleton<RoosterCrossAdManager>.Instance.Game;
            if (g != null)
            {
                if (g.adType == 0)
                {
                    SingletonGame<AdmobManager>.Instance.ShowInterstitial();
                }
                else if (g.adType == 1)
                {
                    SingletonGame<StartAppManager>.Instance.ShowInterestitial();
                }
            }
            else
            {
                SingletonGame<AdmobManager>.Instance.ShowInterstitial();
            }
        }

        public void HideBanner()
        {
            GameData.Game g = Singleton<RoosterCrossAdManager>.Instance.Game;
            if (g != null)
            {
                if (g.adType == 0)
                {
                    SingletonGame<AdmobManager>.Instance.HideBanner();
                }
                else if (g.adType == 1)
                {
                    SingletonGame<StartAppManager>.Instance.HideBanner();
                }
            }
            else
            {
                SingletonGame<AdmobManager>.Instance.HideBanner();
            }
        }
    }
    

    /// <summary>
    /// Holds only a `success` flag that reports the result of a purchase.
    /// </summary>
    public class PurchaseCallBack {
        public bool success;
    }
}
