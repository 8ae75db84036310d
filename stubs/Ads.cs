// Stand-ins for the two ad plug-ins: Unity Ads (UnityEngine.Monetization) and Google Mobile Ads
// (GoogleMobileAds.Api). An ad loads when asked and, shown, is watched to the end; only a test's
// own call makes a load fail, an AdMob ad close early or a Unity Ads show end otherwise.
using System;

namespace UnityEngine.Monetization
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public delegate void ShowAdFinishCallback(ShowResult finishState);

    public class ShowAdCallbacks
    {
        public ShowAdFinishCallback finishCallback;
    }

    public class PlacementContent
    {
    }

    public class ShowAdPlacementContent : PlacementContent
    {
        public void Show(ShowAdCallbacks showOptions)
        {
            var result = Monetization.nextResult;
            Monetization.nextResult = ShowResult.Finished;
            showOptions.finishCallback?.Invoke(result);
        }
    }

    public static class Monetization
    {
        internal static ShowResult nextResult = ShowResult.Finished;
        private static bool initialized;

        public static bool isSupported => true;

        public static void Initialize(string gameId, bool testMode) => initialized = true;

        public static PlacementContent GetPlacementContent(string placementId) => initialized ? new ShowAdPlacementContent() : null;

        /// <summary>For tests: the next ad shown ends with this result.</summary>
        public static void EndNextShowWith(ShowResult result) => nextResult = result;
    }
}

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
    }

    public class RewardBasedVideoAd
    {
        private bool loaded;

        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        /// <summary>For tests: while set, every load fails with this message.</summary>
        public static string LoadError { get; set; }

        /// <summary>For tests: the next ad shown is closed before its reward.</summary>
        public static bool CloseNextEarly { get; set; }

        public event EventHandler<EventArgs> OnAdLoaded;

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public event EventHandler<Reward> OnAdRewarded;

        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            loaded = LoadError == null;
            if (loaded)
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            else
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = LoadError });
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            if (!CloseNextEarly)
                OnAdRewarded?.Invoke(this, new Reward());
            CloseNextEarly = false;
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
