/*
 * Static wrappers over Unity PlayerPrefs that store and read progress under fixed "Pref..." keys,
 * returning defaults when a key is missing. SaveProgress commits the pending destroyed and
 * animated object lists from their Temp keys and increments the save count. It then stores hero
 * position, score, timer and HP, and calls the inventory's Save. DeletePlayerProgress clears those
 * save keys but leaves score, timer, restart count, level, language and save count. SaveLevel and
 * SaveProgress take the values they store from an instance's fields.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerProgress : MonoBehaviour
{
	#region "Attributes"

	public int score;

	public int restart;

	public float timer;

	public int level;

	/// <summary>
	/// Starts at 1, the same value GetLevelAds returns when no key is stored.
	/// </summary>
	public int levelAds = 1;

	/// <summary>
	/// 50 matches the fallback GetHP returns when no HP has been saved.
	/// </summary>
	public int hp = 50;

	public int saveCount;

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}

	public static void SaveTimer(float timer)
	{
		PlayerPrefs.SetFloat("PrefTimer", timer);
	}

	public static void SaveLevel(PlayerProgress key)
	{
		PlayerPrefs.SetInt("PrefScore", key.score);
		PlayerPrefs.SetInt("PrefRestart", key.restart);
		PlayerPrefs.SetFloat("PrefTimer", key.timer);
		PlayerPrefs.SetInt("PrefLevelGame", key.level);
	}

	public static void SaveProgress(PlayerProgress key)
	{
		// Save Count
		var saveCount = PlayerPrefs.HasKey("PrefSaveCount") ? PlayerPrefs.GetInt("PrefSaveCount") : 0;

		// Continue destroyed gameobjects
		var destroyedGameObjectsTemp = PlayerPrefs.HasKey("PrefSaveDestroyTemp") ? PlayerPrefs.GetString("PrefSaveDestroyTemp") : "";

		// Continue animator gameobjects
		var animatorGameObjectsTemp = PlayerPrefs.HasKey("PrefSaveAnimTemp") ? PlayerPrefs.GetString("PrefSaveAnimTemp") : "";

		// Save destroyed gameobjects
		PlayerPrefs.SetString("PrefSaveDestroy", destroyedGameObjectsTemp);

		// Save animator gameobjects
		PlayerPrefs.SetString("PrefSaveAnim", animatorGameObjectsTemp);

		// +1 save count to saveCount to create another save
		saveCount += 1;

		// For second save for continue
		PlayerPrefs.SetInt("PrefSaveCount", saveCount);

		// Save hero position
		var player = FindObjectOfType<PlayerController>();
		// GetPlayerPosition reads these three values back, but only checks whether the X key
		// exists.
		PlayerPrefs.SetFloat("PrefSavePlayerX", player.transform.position.x);
		PlayerPrefs.SetFloat("PrefSavePlayerY", player.transform.position.y);
		PlayerPrefs.SetFloat("PrefSavePlayerZ", player.transform.position.z);

		// Inventory
		Inventory.instance.Save();

		// Score, timer and Hp
		PlayerPrefs.SetInt("PrefScore", key.score);
		PlayerPrefs.SetFloat("PrefTimer", key.timer);
		PlayerPrefs.SetInt("PrefSaveHP", key.hp);
	}

	public static string GetString(string key)
	{
		if (PlayerPrefs.HasKey(key) == false)
		{
			return "";
		}

		return PlayerPrefs.GetString(key);
	}

	public static int GetInt(string key)
	{
		if (PlayerPrefs.HasKey(key) == false)
		{
			return 0;
		}

		return PlayerPrefs.GetInt(key);
	}

	public static float GetFloat(string key)
	{
		if (PlayerPrefs.HasKey(key) == false)
		{
			return 0;
		}

		return PlayerPrefs.GetFloat(key);
	}

	/// <summary>
	/// Unlike GetInt, which falls back to 0, the missing-key default here is 1.
	/// </summary>
	public static int GetLevelAds()
	{
		if (PlayerPrefs.HasKey("PrefLevelAds") == false)
		{
			return 1;
		}

		return PlayerPrefs.GetInt("PrefLevelAds");
	}

	public static int GetLanguage()
	{
		// Get value if Prefs has key
		if (PlayerPrefs.HasKey("PrefLanguage"))
		{
			return PlayerProgress.GetInt("PrefLanguage");
		}

		// With no stored choice, a Portuguese system language maps to 1 and any other to 0. The
		// result is stored, so later calls return it unchanged.
		var systemLanguage = Application.systemLanguage == SystemLanguage.Portuguese ? 1 : 0;
		PlayerPrefs.SetInt("PrefLanguage", systemLanguage);

		return systemLanguage;
	}

	public static int GetHP()
	{
		if (PlayerPrefs.HasKey("PrefSaveHP") == false)
		{
			return 50;
		}

		return PlayerPrefs.GetInt("PrefSaveHP");
	}

	public static Vector3 GetPlayerPosition()
	{
		// Only X is checked; if Y or Z is missing, PlayerPrefs.GetFloat returns 0 for it.
		if (PlayerPrefs.HasKey("PrefSavePlayerX"))
		{
			return new Vector3(
				PlayerPrefs.GetFloat("PrefSavePlayerX"),
				PlayerPrefs.GetFloat("PrefSavePlayerY"),
				PlayerPrefs.GetFloat("PrefSavePlayerZ"));
		}

		return Vector3.zero;
	}

	public static void DeleteAll()
	{
		PlayerPrefs.DeleteAll();
	}

	public static void DeletePlayerProgress()
	{
		// Delete Gameobject Temp Save
		PlayerPrefs.DeleteKey("PrefSaveDestroyTemp");
		PlayerPrefs.DeleteKey("PrefSaveAnimTemp");

		// Delete Gameobject Save
		PlayerPrefs.DeleteKey("PrefSaveDestroy");
		PlayerPrefs.DeleteKey("PrefSaveAnim");
		
		// Delete Player Save
		PlayerPrefs.DeleteKey("PrefSavePlayerX");
		PlayerPrefs.DeleteKey("PrefSavePlayerY");
		PlayerPrefs.DeleteKey("PrefSavePlayerZ");
		PlayerPrefs.DeleteKey("PrefSaveHP");

		// Delete Inventory Save
		PlayerPrefs.DeleteKey("PrefSaveInventory");
	}
    #endregion
}
