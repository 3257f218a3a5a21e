namespace AppodealAds.Unity.Common
{
    /// <summary>
    /// Callbacks for rewarded video events.
    /// </summary>
    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoLoaded();

        void onRewardedVideoFailedToLoad();

        void onRewardedVideoShown();

        /// <summary>
        /// amount and name describe the reward granted for watching to the end.
        /// </summary>
        void onRewardedVideoFinished(int amount, string name);

        /// <summary>
        /// finished tells whether playback completed before closing.
        /// </summary>
        void onRewardedVideoClosed(bool finished);
    }
}
