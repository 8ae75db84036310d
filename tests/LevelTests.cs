/*
 * Drives level 1 through Play's helpers. Each test calls Level() to get a fresh save file and
 * scene, feeds input and time through Run command strings, and moves objects with Place. It then
 * reads component state, HUD text and PlayerPrefs to check movement, combat, enemy behaviour, the
 * gate and switch, menus, saving and restoring, healing, the camera and music. The tests share
 * process-wide Time.timeScale, AudioListener and PlayerPrefs, so Play.Start resets these before
 * every test.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class LevelTests
{
    [Fact]
    public void HeroMovesWithKeysAndJoystickAndAttacksWithSound()
    {
        Level();
        // The keyboard axis and the on-screen stick each move the hero for half a second, one
        // along y and one along x, so the check below needs both inputs to have moved it past 1.5
        // on each axis.
        Run("axis 0 1", "wait 0.5", "axis 0 0", "stick 1 0", "wait 0.5", "stick 0 0");
        var player = Find("Level/Player").transform.position;
        Assert.True(player.x > 1.5f && player.y > 1.5f);
        Run("down Level/HUD/JoystickButton");
        Assert.True(Get<Animator>("Level/Player").GetBool("Attack"));
        // The assertion below allows any pitch from 0.95 to 1.05 rather than an exact value.
        var effects = Get<AudioSource>("Level/SoundManager/Effects");
        Assert.Equal("Sword", effects.clip.name);
        Assert.InRange(effects.pitch, 0.95f, 1.05f);
        // Releasing the button and waiting half a second must clear Attack, and Space must set it
        // again, so both inputs lead to the same attack.
        Run("up Level/HUD/JoystickButton", "wait 0.5");
        Assert.False(Get<Animator>("Level/Player").GetBool("Attack"));
        Run("key Space");
        Assert.True(Get<Animator>("Level/Player").GetBool("Attack"));
    }

    [Fact]
    public void HitsDamageFlashAndKillEnemiesForScoreDroppingTheirItem()
    {
        Level();
        // With the hero at (4.5, 0) the enemy is in reach. The first hit leaves it 1 health and a
        // red colour; half a second later a second hit removes it for 10 points and leaves a
        // potion clone behind.
        Place("Level/Player", 4.5f, 0);
        Run("key Space", "wait 0.02");
        Assert.Equal(1, Get<EnemyHealthManager>("Level/Enemy").health);
        Assert.Equal(Color.red, Get<SpriteRenderer>("Level/Enemy").color);
        Run("wait 0.5", "key Space", "wait 0.1");
        Assert.Null(Find("Level/Enemy"));
        Assert.NotNull(Find("Potion(Clone);Enemy"));
        Assert.Equal("Score: 10", Text("Level/HUD/Score"));
    }

    [Fact]
    public void EnemiesFollowTheirGuideThenWanderOrChaseANearHero()
    {
        Level();
        // Half a second in, the guided enemy is following; two seconds later it has stopped. A
        // hero placed at (4, 0) must then draw the plain enemy below x = 6 within 2.6 s.
        Run("wait 0.5");
        Assert.True(Get<Animator>("Level/EnemyGuided").GetBool("IsFollowing"));
        Run("wait 2");
        Assert.False(Get<Animator>("Level/EnemyGuided").GetBool("IsFollowing"));
        Place("Level/Player", 4, 0);
        Run("wait 2.6");
        Assert.True(Find("Level/Enemy").transform.position.x < 6);
    }

    [Fact]
    public void BlockEnemyFollowsTheSwitchOnceItIsDoneAndSleepsThere()
    {
        Level();
        // The block enemy stays at (10, 6) for a second and starts following only once the hero
        // reaches the switch at (6, 6). Three seconds later it sleeps left of x = 8.
        Run("wait 1");
        Assert.Equal(new Vector3(10, 6, 0), Find("Level/EnemyBlock").transform.position);
        Place("Level/Player", 6, 6);
        Run("wait 0.1");
        Assert.True(Get<Animator>("Level/EnemyBlock").GetBool("IsFollowing"));
        Run("wait 3");
        Assert.True(Get<Animator>("Level/EnemyBlock").GetBool("IsSleeping"));
        Assert.True(Find("Level/EnemyBlock").transform.position.x < 8);
    }

    [Fact]
    public void EnemiesHurtTheHeroWithAPauseBetweenHitsAndZeroHpRestarts()
    {
        Level();
        // Two short frames with the enemy on the hero cost one hit of 10, so HP reads 40/50 and
        // the bar fills 40 / 50 = 0.8.
        Place("Level/Enemy", 0, 0);
        Run("wait 0.02", "wait 0.02");
        Assert.Equal("40/50", Text("Level/HUD/HP"));
        Assert.Equal(0.8f, Get<Image>("Level/HUD/HealthBar").fillAmount);
        // Stepping away and coming back within about a second must not cost HP again, which checks
        // the pause between hits.
        Place("Level/Enemy", 6, 0);
        Run("wait 0.02");
        Place("Level/Enemy", 0, 0);
        Run("wait 1");
        Assert.Equal("40/50", Text("Level/HUD/HP"));
        // After 1.2 s away the pause is over. With health set to 10, the next hit takes the hero
        // to 0, which must set PrefRestart to 1 and refill HP to 50/50.
        Place("Level/Enemy", 6, 0);
        Run("wait 1.2");
        Place("Level/Enemy", 0, 0);
        Get<PlayerHealthManager>("Level/Player").health = 10;
        Run("wait 0.02", "wait 0.02");
        Assert.Equal(1, PlayerPrefs.GetInt("PrefRestart"));
        Assert.Equal("50/50", Text("Level/HUD/HP"));
    }

    [Fact]
    public void BreakingABushScores()
    {
        Level();
        // At (-3, 0) the bush is in reach, and one hit breaks it for 5 points.
        Place("Level/Player", -3, 0);
        Run("key Space", "wait 0.1");
        Assert.Null(Find("Level/Bush"));
        Assert.Equal("Score: 5", Text("Level/HUD/Score"));
    }

    [Fact]
    public void GateOpensOnlyOnceEnoughEnemiesAreGoneAndWaitsFiveSecondsBetweenTries()
    {
        Level();
        // At (0, -6) the hero is at the gate, and while the enemy lives the gate shows the
        // many-enemies message.
        Place("Level/Player", 0, -6);
        Run("wait 0.02");
        Assert.Equal("There are many enemies here.", Text("Level/Dialogue/Modal/Message"));
        Run("click Level/Dialogue/Modal/Toolbar/BtnClose");
        Get<EnemyHealthManager>("Level/Enemy").TakeDamage(2);
        Place("Level/Player", 0, 0);
        Run("wait 1");
        Place("Level/Player", 0, -6);
        Run("wait 0.02");
        // Even with the enemy gone, a retry about one second after the first try leaves Allow
        // false.
        Assert.False(Get<Animator>("Level/Gate").GetBool("Allow"));
        Place("Level/Player", 0, 0);
        Run("wait 4");
        Place("Level/Player", 0, -6);
        Run("wait 0.02");
        // A try about five seconds after the first opens the gate without a dialogue and records
        // "Gate|" in the temporary destroy list, in the bar-terminated format RulesTests checks.
        Assert.True(Get<Animator>("Level/Gate").GetBool("Allow"));
        Assert.Null(Find("Level/Dialogue/Modal"));
        Assert.Equal("Gate|", PlayerPrefs.GetString("PrefSaveDestroyTemp"));
    }

    [Fact]
    public void SwitchPlaysOnce()
    {
        Level();
        // The first visit sets IsTrigger and tags the switch Done. Leaving and coming back must
        // not add a second entry, so the temporary list holds "Switch|" only once.
        Place("Level/Player", 6, 6);
        Run("wait 0.02");
        Assert.True(Get<Animator>("Level/Switch").GetBool("IsTrigger"));
        Assert.Equal("Done", Find("Level/Switch").tag);
        Place("Level/Player", 0, 0);
        Run("wait 0.02");
        Place("Level/Player", 6, 6);
        Run("wait 0.02");
        Assert.Equal("Switch|", PlayerPrefs.GetString("PrefSaveAnimTemp"));
    }

    [Fact]
    public void PauseMenuClosesWithButtonOrEscapeAndOpensInventoryAndSave()
    {
        Level();
        // Opening options stops time and closing it restores timeScale 1. While the inventory is
        // open the options button opens no menu, and Save leads to the Ads panel with time still
        // stopped.
        Run("click Level/HUD/BtnOptions");
        Assert.Equal(0, Time.timeScale);
        Run("click Level/Options/Toolbar/BtnClose");
        Assert.Null(Find("Level/Options"));
        Assert.Equal(1, Time.timeScale);
        Run("click Level/HUD/BtnOptions", "key Escape");
        Assert.Null(Find("Level/Options"));
        Run("click Level/HUD/BtnOptions", "click Level/Options/Buttons/BtnInventory");
        Assert.NotNull(Find("Level/Inventory/Panel"));
        Run("click Level/HUD/BtnOptions");
        Assert.Null(Find("Level/Options"));
        Run("click Level/Inventory/Panel/BtnClose", "click Level/HUD/BtnOptions", "click Level/Options/Buttons/BtnSave");
        Assert.NotNull(Find("Level/Ads"));
        Assert.Equal(0, Time.timeScale);
    }

    [Theory]
    [InlineData("BtnRestart", "BtnYes", 1, 1)]
    [InlineData("BtnRestart", "BtnNo", 1, 0)]
    [InlineData("BtnQuit", "BtnNo", 0, 0)]
    public void RestartAndQuitAskFirst(string button, string answer, int scene, int restarts)
    {
        // Yes to Restart reloads scene 1 and counts one restart, and No stays in scene 1 without
        // counting. No to Quit still lands in the menu scene 0. Time is stopped while the question
        // is open and runs again afterwards.
        Level();
        Run("click Level/HUD/BtnOptions", "click Level/Options/Buttons/" + button);
        Assert.Equal(0, Time.timeScale);
        Run("click Level/Dialogue/Modal/Footer/" + answer);
        Assert.Equal(scene, Scene);
        Assert.Equal(restarts, PlayerPrefs.GetInt("PrefRestart"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void DialogueChoiceClosesWithEscapeAndYesToQuitOpensTheSavePanel()
    {
        Level();
        Run("click Level/HUD/BtnOptions", "click Level/Options/Buttons/BtnQuit");
        // Escape closes the question and resumes time. Yes to Quit instead closes it and opens the
        // Ads save panel.
        Assert.Equal("yes", Text("Level/Dialogue/Modal/Footer/BtnYes"));
        Run("key Escape");
        Assert.Null(Find("Level/Dialogue/Modal"));
        Assert.Equal(1, Time.timeScale);
        Run("click Level/HUD/BtnOptions", "click Level/Options/Buttons/BtnQuit", "click Level/Dialogue/Modal/Footer/BtnYes");
        Assert.Null(Find("Level/Dialogue/Modal"));
        Assert.NotNull(Find("Level/Ads"));
    }

    [Fact]
    public void SavedProgressIsRestoredWhenTheLevelStarts()
    {
        // Builds progress before saving: the switch at (6, 6) is done, the enemy is killed for 10
        // points, the gate is visited, the guided enemy is placed on the hero to cost 10 HP, and
        // the hero ends at (2, 1).
        Level();
        Place("Level/Player", 6, 6);
        Run("wait 0.02");
        Get<EnemyHealthManager>("Level/Enemy").TakeDamage(2);
        Run("wait 0.02");
        Place("Level/Player", 0, -6);
        Run("wait 0.02");
        Place("Level/EnemyGuided", 0, -6);
        Run("wait 0.02", "wait 1");
        Place("Level/Player", 2, 1);
        // Saving goes through the Ads panel, then Quit and No return to the menu and Start reloads
        // the level. The reloaded level must restore position, HP, score, the removed gate, the
        // switch state and a timer above one second.
        Run("click Level/HUD/BtnSave", "click Level/Ads/BtnPlayVideo", "click Level/Ads/BtnClose", "click Level/HUD/BtnOptions",
            "click Level/Options/Buttons/BtnQuit", "click Level/Dialogue/Modal/Footer/BtnNo", "click Menu/BtnStart");
        Assert.Equal(new Vector3(2, 1, 0), Find("Level/Player").transform.position);
        Assert.Equal("40/50", Text("Level/HUD/HP"));
        Assert.Equal("Score: 10", Text("Level/HUD/Score"));
        Assert.Null(Find("Level/Gate"));
        Assert.Equal("Done", Find("Level/Switch").tag);
        Assert.True(Get<Animator>("Level/Switch").GetBool("IsTrigger"));
        Assert.True(PlayerPrefs.GetFloat("PrefTimer") > 1);
    }

    [Fact]
    public void PickedUpItemsFillTheInventoryAndAreKeptInSaves()
    {
        Level();
        // The killed enemy drops its potion. Moving right for 1.6 s brings the hero onto it, so it
        // is picked up, fills slot 1 and leaves slot 2's icon disabled.
        Get<EnemyHealthManager>("Level/Enemy").TakeDamage(2);
        Run("axis 1 0", "wait 1.6", "axis 0 0");
        Assert.Null(Find("Potion(Clone);Enemy"));
        Run("click Level/HUD/BtnOptions", "click Level/Options/Buttons/BtnInventory");
        Assert.Equal("Potion", Get<Image>("Level/Inventory/Panel/Slots/Slot1/Icon").sprite.name);
        Assert.False(Get<Image>("Level/Inventory/Panel/Slots/Slot2/Icon").enabled);
        Run("click Level/Inventory/Panel/BtnClose");
        Assert.Equal(1, Time.timeScale);
        Run("click Level/HUD/BtnSave", "click Level/Ads/BtnPlayVideo", "click Level/Ads/BtnClose");
        // After saving, a Restart called directly through the command runner must keep exactly the
        // saved potion in the inventory.
        Commands.Run("call Level/GameController GameController.Restart");
        Assert.Equal("Potion", Inventory.instance.items[0].name);
        Assert.Single(Inventory.instance.items);
    }

    [Fact]
    public void HealingIsCappedAtTheMaximumAndTellsWhetherItHealed()
    {
        Level();
        var health = Get<PlayerHealthManager>("Level/Player");
        // From 45, adding 10 is capped at the maximum of 50 and reports true. A second +10 at full
        // health reports false.
        health.health = 45;
        Assert.True(health.ChangeHealth(10));
        Assert.Equal("50/50", Text("Level/HUD/HP"));
        Assert.False(health.ChangeHealth(10));
    }

    [Fact]
    public void CameraFollowsTheHeroWithinTheBounds()
    {
        Level();
        // At (3, -2) the camera centres on the hero at z = -10. At (14, -9) it is held back to x =
        // 15 − 5·16/9 ≈ 6.11 and y = -5, so it stops short of the hero on both axes.
        Place("Level/Player", 3, -2);
        Run("wait 0.02");
        Assert.Equal(new Vector3(3, -2, -10), Find("Level/Main Camera").transform.position);
        Place("Level/Player", 14, -9);
        Run("wait 0.02");
        Assert.Equal(new Vector3(15 - 5 * 16f / 9f, -5, -10), Find("Level/Main Camera").transform.position);
    }

    [Theory]
    [InlineData(0, false)]
    [InlineData(1, true)]
    public void MusicStaysOffBySettingAndWhilePaused(int music, bool pausedAfterClose)
    {
        // PrefMusic 1 means music off, so AudioListener.pause starts equal to music == 1. Opening
        // options pauses audio in both cases, and closing it restores the setting.
        Level(("PrefMusic", music));
        Assert.Equal(music == 1, AudioListener.pause);
        Run("click Level/HUD/BtnOptions");
        Assert.True(AudioListener.pause);
        Run("click Level/Options/Toolbar/BtnClose");
        Assert.Equal(pausedAfterClose, AudioListener.pause);
    }
}
