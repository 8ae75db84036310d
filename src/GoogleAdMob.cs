/*
 * Loads and shows one rewarded video through Google Mobile Ads and reports the outcome in status
 * and message, which callers poll instead of subscribing. StartRewardBasedVideo must come first:
 * it sets up the shared ad, hooks the four handlers and requests a load. ShowRewardBasedVideo does
 * nothing until a load has succeeded.
 */
using System;
using GoogleMobileAds.Api;

public class GoogleAdMob
{
    private string appId = "YOUR_APP_ID";

    public string adUnitId = "YOUR_AD_UNIT_ID";

    /// <summary>
    /// Empty until something happens, then "loaded", "error" (message holds the reason), "rewarded",
    /// or "close" when the ad is closed before its reward.
    /// </summary>
    public string status = "";

    public string message = "";

    private RewardBasedVideoAd rewardBasedVideo;

    public void StartRewardBasedVideo()
    {
        MobileAds.Initialize(appId);

        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;

        rewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), adUnitId);
    }

    public void ShowRewardBasedVideo()
    {
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
    }

    void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        status = "loaded";
    }

    void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        status = "error";
        message = args.Message;
    }

    void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        status = "rewarded";
    }

    void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        // A close after the reward keeps "rewarded", so the close that follows does not overwrite
        // the reward.
        if (status != "rewarded")
        {
            status = "close";
        }
    }
}
