/*
 * Records and replays which scene objects were destroyed or had their animation played, as
 * "|"-terminated name lists in PlayerPrefs. Load first destroys the listed objects, then marks the
 * animated ones done. Each pass also copies the committed list into its Temp key, so appends to
 * that key extend it. Save hands the game's progress key to PlayerProgress.SaveProgress, which
 * commits the Temp lists.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class SaveLoad : MonoBehaviour
{
    #region "Functions"

    public static void Save()
    {
        PlayerProgress.SaveProgress(FindObjectOfType<GameController>().GetPlayerProgressKey());
    }

    public static void DeletePlayerProgress()
    {
        PlayerProgress.DeletePlayerProgress();
    }

    /// <summary>
    /// Appends content plus a "|" to the stored list, so "A|" with "B" becomes "A|B|". Empty
    /// content instead sets the key to "", clearing the list.
    /// </summary>
    public static void SavePrefs(string content, string key)
    {
        var original = PlayerProgress.GetString(key);

        if (content != "")
        {
            content = original + content + "|";
        }

        PlayerProgress.SetString(key, content);
    }

    public static void Load()
    {
        LoadDestroy();

        LoadAnim();
    }

    public static void LoadDestroy()
    {
        GameObject gameobject;

        // Load destroyed
        string destroyGameObjects = PlayerProgress.GetString("PrefSaveDestroy");
        PlayerProgress.SetString("PrefSaveDestroyTemp", destroyGameObjects);
        if (destroyGameObjects != "")
        {
            // Drops the trailing "|" before splitting. Empty entries are still skipped below, and
            // GameObject.Find returns only active objects.
            destroyGameObjects = destroyGameObjects.Remove(destroyGameObjects.Length - 1);
        }
        var destroyGameObjectsArray = destroyGameObjects.Split('|');
        foreach (var item in destroyGameObjectsArray)
        {
            if (item != "")
            {
                gameobject = GameObject.Find(item);

                if (gameobject != null)
                {
                    Destroy(gameobject);
                }
            }
        }
    }

    private static void LoadAnim()
    {
        GameObject gameobject;

        // Load Animator
        string animatorGameObjects = PlayerProgress.GetString("PrefSaveAnim");
        PlayerProgress.SetString("PrefSaveAnimTemp", animatorGameObjects);
        if (animatorGameObjects != "")
        {
            animatorGameObjects = animatorGameObjects.Remove(animatorGameObjects.Length - 1);
        }
        var animatorGameObjectsArray = animatorGameObjects.Split('|');
        foreach (var item in animatorGameObjectsArray)
        {
            if (item != "")
            {
                gameobject = GameObject.Find(item);

                if (gameobject != null)
                {
                    // The animation of this object has already been played, so its tag is set to "Done"
                    // to keep its trigger from running again.
                    gameobject.tag = "Done";

                    // Now is the setup
                    gameobject.GetComponent<Animator>().SetBool("IsTrigger", true);
                }
            }
        }
    }
    #endregion
}
