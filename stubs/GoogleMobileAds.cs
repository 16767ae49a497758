// Stand-in for Google Mobile Ads: banners and interstitials recorded as host events, no network.
using StandIn;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class BannerView
    {
        string id;

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            id = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Engine.Event("ad admob banner " + id);
        }

        public void Show()
        {
            Engine.Event("ad admob banner " + id + " shown");
        }

        public void Hide()
        {
            Engine.Event("ad admob banner " + id + " hidden");
        }
    }

    public class InterstitialAd
    {
        string id;
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
            id = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            // This marks the ad loaded at once. In Google Mobile Ads the request goes over the
            // network, and IsLoaded turns true only once an ad arrives.
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (loaded)
            {
                Engine.Event("ad admob interstitial " + id);
            }
            loaded = false;
        }
    }
}
