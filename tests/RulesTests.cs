/*
 * Checks the save helpers directly: SavePrefs keeps a bar-terminated list per key, and
 * DeletePlayerProgress resets saved progress to defaults while keeping score and level.
 */
using UnityEngine;
using Xunit;
using static Play;

public class RulesTests
{
    [Fact]
    public void SavePrefsAppendsEntriesAndAnEmptyOneWipesTheList()
    {
        Start(0);
        SaveLoad.SavePrefs("A", "PrefSaveDestroyTemp");
        SaveLoad.SavePrefs("B", "PrefSaveDestroyTemp");
        Assert.Equal("A|B|", PlayerProgress.GetString("PrefSaveDestroyTemp"));
        // An empty entry clears the list rather than appending another "|".
        SaveLoad.SavePrefs("", "PrefSaveDestroyTemp");
        Assert.Equal("", PlayerProgress.GetString("PrefSaveDestroyTemp"));
    }

    [Fact]
    public void ProgressHasDefaultsAndDeletingItKeepsScoreAndLevel()
    {
        Start(0, ("PrefScore", 30), ("PrefLevelGame", 2));
        Assert.Equal(50, PlayerProgress.GetHP());
        Assert.Equal(1, PlayerProgress.GetLevelAds());
        // HP 20 and an inventory are written first, so the delete can be seen to reset HP to 50
        // and remove the inventory key.
        PlayerPrefs.SetInt("PrefSaveHP", 20);
        PlayerPrefs.SetString("PrefSaveInventory", "Potion|");
        SaveLoad.DeletePlayerProgress();
        Assert.Equal(50, PlayerProgress.GetHP());
        Assert.False(PlayerPrefs.HasKey("PrefSaveInventory"));
        Assert.Equal(30, PlayerProgress.GetInt("PrefScore"));
        Assert.Equal(2, PlayerProgress.GetInt("PrefLevelGame"));
    }
}
