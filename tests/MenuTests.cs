/*
 * Covers the menu, intro, settings, unlock and end scenes. Each test starts from a fresh save
 * through Play.Start with the given prefs, clicks through, and checks the scene index, texts and
 * saved values.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MenuTests
{
    /// <summary>
    /// Level 0 goes to the intro (11) and level 1 opens scene 1. Level 2 opens scene 2 only when
    /// PrefLevelAds reaches 2 or PrefProductLevel is 1; otherwise it shows the unlock screen (12).
    /// </summary>
    [Theory]
    [InlineData(0, 1, 0, 11)]
    [InlineData(1, 1, 0, 1)]
    [InlineData(2, 1, 0, 12)]
    [InlineData(2, 2, 0, 2)]
    [InlineData(2, 1, 1, 2)]
    public void StartGoesToTheIntroTheSavedLevelOrTheUnlockScreen(int level, int levelAds, int product, int expected)
    {
        Start(0, ("PrefLevelGame", level), ("PrefLevelAds", levelAds), ("PrefProductLevel", product));
        Run("click Menu/BtnStart");
        Assert.Equal(expected, Scene);
    }

    [Fact]
    public void IntroNextTogglesTheAnimationAndPlayOpensLevelOne()
    {
        Start(11);
        // Next turns IsTrigger on and then off again. Play opens level 1 and stores 1 as
        // PrefLevelGame.
        Run("click Intro/Animation/BtnNext");
        Assert.True(Get<Animator>("Intro/Animation").GetBool("IsTrigger"));
        Run("click Intro/Animation/BtnNext");
        Assert.False(Get<Animator>("Intro/Animation").GetBool("IsTrigger"));
        Run("click Intro/Animation/BtnPlay");
        Assert.Equal(1, Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("PrefLevelGame"));
    }

    [Fact]
    public void SettingsAreSavedAndAppliedAfterTheMenuReloads()
    {
        Start(0, ("PrefLevelGame", 1));
        // Index 1 in the dropdowns picks Portuguese, the floating joystick and music off.
        // Reopening settings shows a translated label and the kept values, and the level then uses
        // the floating joystick with audio paused.
        Run("click Menu/BtnSettings", "pick Menu/Settings/DropdownLanguage 1", "pick Menu/Settings/DropdownJoystick 1",
            "pick Menu/Settings/DropdownMusic 1", "click Menu/Settings/BtnSave", "click Menu/BtnSettings");
        Assert.Equal("Música", Text("Menu/Settings/LabelMusic"));
        Assert.Equal("Português", Get<Dropdown>("Menu/Settings/DropdownLanguage").options[1].text);
        Assert.Equal(1, Get<Dropdown>("Menu/Settings/DropdownMusic").value);
        Run("click Menu/BtnStart");
        Assert.Equal(JoystickType.Floating, Get<VariableJoystick>("Level/HUD/Joystick").joystickType);
        Assert.True(AudioListener.pause);
    }

    [Fact]
    public void SettingsCloseWithTheButtonAndEscape()
    {
        Start(0);
        Run("click Menu/BtnSettings", "click Menu/Settings/Toolbar/BtnClose");
        Assert.Null(Find("Menu/Settings"));
        Run("click Menu/BtnSettings", "key Escape");
        Assert.Null(Find("Menu/Settings"));
        Run("click Menu/BtnSettings");
        Assert.NotNull(Find("Menu/Settings"));
    }

    [Theory]
    [InlineData("en-US", "QUIT", "no")]
    [InlineData("pt-BR", "SAIR", "não")]
    public void CaptionsFollowTheSystemLanguageUntilOneIsSaved(string culture, string quit, string no)
    {
        Start(0);
        // The UI culture is set after the menu loads but before the level's captions appear, and
        // the texts follow it. After the culture is reset to en-US, the language dropdown still
        // shows the run's language, so returning to the menu must have stored it.
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        Run("click Menu/BtnStart", "click Intro/Animation/BtnPlay", "click Level/HUD/BtnOptions");
        Assert.Equal(quit, Text("Level/Options/Buttons/BtnQuit"));
        Run("click Level/Options/Buttons/BtnQuit");
        Assert.Equal(no, Text("Level/Dialogue/Modal/Footer/BtnNo"));
        CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        Run("click Level/Dialogue/Modal/Footer/BtnNo", "click Menu/BtnSettings");
        Assert.Equal(quit == "SAIR" ? 1 : 0, Get<Dropdown>("Menu/Settings/DropdownLanguage").value);
    }

    [Fact]
    public void UnlockShowsPassedLevelsAndTheVideoOpensTheLockedLevel()
    {
        // With PrefLevelGame 2, level 1 shows as passed and level 2 as locked. The video, set in
        // Play.Start to finish, opens scene 2 and stores PrefLevelAds 2. A second fresh start that
        // closes the panel returns to the menu.
        Start(12, ("PrefLevelGame", 2));
        Assert.Equal("1", Text("Unlock/Ads/Levels/Level1/Text"));
        Assert.False(Get<Image>("Unlock/Ads/Levels/Level1/Lock").enabled);
        Assert.True(Get<Image>("Unlock/Ads/Levels/Level2/Lock").enabled);
        Run("click Unlock/Ads/BtnPlayVideo");
        Assert.Equal(2, Scene);
        Assert.Equal(2, PlayerPrefs.GetInt("PrefLevelAds"));
        Start(12, ("PrefLevelGame", 2));
        Run("click Unlock/Ads/BtnClose");
        Assert.Equal(0, Scene);
    }

    [Fact]
    public void FinishingALevelLeadsThroughTheUnlockToTheEndScreen()
    {
        Level();
        // After SaveLevel, Start leads to the unlock screen, whose video goes on to the end screen
        // with zero score, zero restarts and a time of one second.
        Run("wait 1", "call Level/GameController GameController.SaveLevel", "click Level/HUD/BtnOptions",
            "click Level/Options/Buttons/BtnQuit", "click Level/Dialogue/Modal/Footer/BtnNo", "click Menu/BtnStart",
            "click Unlock/Ads/BtnPlayVideo");
        Assert.Equal("0", Text("End/Resume/Score"));
        Assert.Equal("0", Text("End/Resume/Restarts"));
        Assert.Equal("00d:00h:00m:01s", Text("End/Resume/Time"));
        Run("click End/Resume/BtnClose");
        Assert.Equal(0, Scene);
    }

    [Fact]
    public void EndScreenShowsTheTimeAsDaysHoursMinutesAndSeconds()
    {
        Start(0);
        // 90061 s = 86400 + 3600 + 60 + 1, so one of each unit. The value is set before scene 2
        // loads, and one frame runs before the time is read.
        PlayerPrefs.SetFloat("PrefTimer", 90061);
        UnityEngine.SceneManagement.SceneManager.LoadScene(2);
        Commands.Frame();
        Assert.Equal("01d:01h:01m:01s", Text("End/Resume/Time"));
    }
}
