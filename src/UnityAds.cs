/*
 * Shows rewarded video ads through the Unity Monetization API. StartUnityAds initializes the SDK
 * only where it is supported, and ShowAd shows the placement. The result is written to the public
 * status string for callers to read.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Monetization;

public class UnityAds
{

    private string gameId = "YOUR_GAME_ID";

    public string placementId = "RewardedVideo";


    /// <summary>
    /// Empty until the first ad result arrives, then rewarded, close or failed. ShowAd does not
    /// reset it, so it keeps the previous result until the next callback.
    /// </summary>
    public string status = "";

    public void StartUnityAds()
    {
        if (Monetization.isSupported)
        {
            Monetization.Initialize(gameId, false);
        }
    }

    public void ShowAd()
    {
        ShowAdPlacementContent ad = null;
        var options = new ShowAdCallbacks();
        options.finishCallback = HandleShowResult;

        ad = Monetization.GetPlacementContent(placementId) as ShowAdPlacementContent;

        // A placement that is missing or is not show-ad content counts as a failure, so status
        // still gets updated.
        if (ad != null)
            ad.Show(options);
        else
            HandleShowResult(ShowResult.Failed);
    }

    void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            status = "rewarded";
            Debug.Log("Reward the player");

        }
        else if (result == ShowResult.Skipped)
        {
            status = "close";
            Debug.Log("The player skipped the video - DO NOT REWARD!");
        }
        else if (result == ShowResult.Failed)
        {
            status = "failed";
            Debug.Log("Video failed to show");
        }
    }
}
