// Stand-in for the Appodeal ad service's Unity API: no ad is fetched or shown. A rewarded video shown
// after initialize with that type tells the listener, the last one set, that it was shown, finished
// and closed; before initialize it failed to load. Any app key is taken.
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Api
{
    public class Appodeal
    {
        public const int INTERSTITIAL = 3;
        public const int REWARDED_VIDEO = 128;
        static int initialized;
        static IRewardedVideoAdListener rewardedListener;

        public static void disableNetwork(string network) { }
        public static void disableLocationPermissionCheck() { }
        public static void initialize(string appKey, int adTypes) => initialized |= adTypes;
        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener) => rewardedListener = listener;

        public static bool show(int adTypes)
        {
            if ((adTypes & REWARDED_VIDEO) == 0 || rewardedListener == null) return false;
            if ((initialized & REWARDED_VIDEO) == 0)
            {
                rewardedListener.onRewardedVideoFailedToLoad();
                return false;
            }
            rewardedListener.onRewardedVideoShown();
            rewardedListener.onRewardedVideoFinished(1, "reward");
            rewardedListener.onRewardedVideoClosed(true);
            return true;
        }
    }
}
