/*
 * Serves as the harness shared by every test class. Start points PlayerPrefs at a new temporary
 * file, resets the global state the scenes touch, registers and loads a scene, and runs one frame.
 * The other helpers resolve paths through Commands and read or move the found objects. Parallel
 * runs are turned off because all of this state is process-wide.
 */
using System;
using System.Globalization;
using System.IO;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the example's scenes from a fresh PlayerPrefs file and drives them with its commands.
/// </summary>
static class Play
{
    public static void Start(int scene, params (string key, int value)[] prefs)
    {
        // A new GUID file per call gives each test empty prefs. It must come before the SetInt
        // calls below so they are written to the new file.
        Environment.SetEnvironmentVariable("PLAYER_PREFS", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json"));
        CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        foreach (var (key, value) in prefs)
            PlayerPrefs.SetInt(key, value);
        Time.timeScale = 1;
        AudioListener.pause = false;
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
        RewardBasedVideoAd.LoadError = null;
        RewardBasedVideoAd.CloseNextEarly = false;
        UnityEngine.Monetization.Monetization.EndNextShowWith(UnityEngine.Monetization.ShowResult.Finished);
        // A fixed seed keeps random results the same between runs.
        UnityEngine.Random.InitState(1);
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Commands.Frame();
    }

    /// <summary>Level 1, as the intro leaves it.</summary>
    public static void Level(params (string key, int value)[] prefs)
    {
        Start(1, prefs);
        // This is written after the scene has loaded and its first frame has run.
        PlayerPrefs.SetInt("PrefLevelGame", 1);
    }

    public static void Run(params string[] lines)
    {
        foreach (var line in lines)
            Commands.Run(line);
    }

    public static GameObject Find(string path) => Commands.Find(path);

    public static T Get<T>(string path) => Find(path).GetComponent<T>();

    public static string Text(string path) => Get<Text>(path).text;

    public static void Place(string path, float x, float y) => Find(path).transform.position = new Vector3(x, y, 0);

    public static int Scene => SceneManager.GetActiveScene().buildIndex;
}
