// Stand-in for the StartApp wrapper: banners and interstitials recorded as host events, no network.
using StandIn;

namespace StartApp
{
    public class StartAppWrapper
    {
        public enum BannerPosition { BOTTOM, TOP }
        public enum BannerType { AUTOMATIC }
        public enum AdMode { AUTOMATIC }

        public interface AdEventListener
        {
            void onReceiveAd();
            void onFailedToReceiveAd();
        }

        public interface AdDisplayListener
        {
            void adHidden();
            void adDisplayed();
            void adClicked();
        }

        public interface VideoListener
        {
            void onVideoCompleted();
        }

        public static void setVideoListener(VideoListener listener)
        {
        }

        public static void addBanner(BannerType type, BannerPosition position)
        {
            Engine.Event("ad startapp banner " + position);
        }

        public static void removeBanner()
        {
            Engine.Event("ad startapp banner removed");
        }

        public static void loadAd(AdMode mode, AdEventListener listener)
        {
            // Every load succeeds at once, so onFailedToReceiveAd is never called here, unlike a
            // real network load, which can fail.
            listener.onReceiveAd();
        }

        public static void showAd(AdDisplayListener listener)
        {
            Engine.Event("ad startapp interstitial");
            listener.adDisplayed();
        }
    }
}
