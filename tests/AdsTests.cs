using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Monetization;
using UnityEngine.UI;
using Xunit;
using static Play;

public class AdsTests
{
    [Fact]
    public void FreePlayerSavesThroughTheVideoAndCloseResumesPlay()
    {
        Level();
        Run("click Level/HUD/BtnSave");
        // A free player first sees the video button, and saving waits until the video has been
        // watched.
        Assert.Equal("PlayVideo", Get<Image>("Level/Ads/BtnPlayVideo").sprite.name);
        Run("click Level/Ads/BtnPlayVideo");
        Assert.Equal("Saved!", Text("Level/Ads/Message"));
        Assert.True(PlayerPrefs.HasKey("PrefSavePlayerX"));
        Run("click Level/Ads/BtnClose");
        Assert.Null(Find("Level/Ads"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PaidPlayerSavesWithoutAVideo()
    {
        // PrefProductLevel 1 marks a paid player, so the panel offers a plain save and no video
        // button.
        Level(("PrefProductLevel", 1));
        Run("click Level/HUD/BtnSave");
        Assert.Null(Find("Level/Ads/BtnPlayVideo"));
        Assert.Equal("Save your progress", Text("Level/Ads/LabelText"));
        Run("click Level/Ads/BtnSave");
        Assert.Equal("Saved!", Text("Level/Ads/Message"));
    }

    [Fact]
    public void NoInternetConnectionOffersARetryThatLoadsAgain()
    {
        Level();
        RewardBasedVideoAd.LoadError = "Network Error";
        Run("click Level/HUD/BtnSave");
        Assert.Equal("No internet connection :(", Text("Level/Ads/Message"));
        Assert.Equal("PlayVideoDisabled", Get<Image>("Level/Ads/BtnPlayVideo").sprite.name);
        // This is cleared before the retry, so the second load succeeds and the enabled video
        // button comes back.
        RewardBasedVideoAd.LoadError = null;
        Run("click Level/Ads/BtnRetry");
        Assert.Null(Find("Level/Ads/BtnRetry"));
        Assert.Equal("", Text("Level/Ads/Message"));
        Assert.Equal("PlayVideo", Get<Image>("Level/Ads/BtnPlayVideo").sprite.name);
    }

    [Theory]
    [InlineData(ShowResult.Finished, "Saved!")]
    [InlineData(ShowResult.Skipped, "You lost your reward.")]
    [InlineData(ShowResult.Failed, "Video failed to show. Please try again later.")]
    public void AnotherLoadErrorFallsBackToUnityAds(ShowResult result, string message)
    {
        Level();
        // Any load error other than "Network Error" shows the video through Unity Ads, and its
        // ShowResult picks the message.
        RewardBasedVideoAd.LoadError = "Internal error";
        Monetization.EndNextShowWith(result);
        Run("click Level/HUD/BtnSave", "click Level/Ads/BtnPlayVideo");
        Assert.Equal(message, Text("Level/Ads/Message"));
    }

    [Fact]
    public void ClosingTheVideoEarlyLosesTheReward()
    {
        Level();
        RewardBasedVideoAd.CloseNextEarly = true;
        Run("click Level/HUD/BtnSave", "click Level/Ads/BtnPlayVideo");
        Assert.Equal("You lost your reward.", Text("Level/Ads/Message"));
        // Closing early saves nothing and leaves a retry button.
        Assert.False(PlayerPrefs.HasKey("PrefSavePlayerX"));
        Assert.NotNull(Find("Level/Ads/BtnRetry"));
    }
}
