using UnityEngine;

/// <summary>
/// Gives each caption and message in the player's language (0 English, 1 Portuguese), read from
/// the translations in Resources on first use, so it answers from another object's Awake too.
/// </summary>
public class LanguageManager : MonoBehaviour
{
    private Language language;

    public string GetText(string key)
    {
        if (language == null)
        {
            language = JsonUtility.FromJson<Language>(Resources.Load<TextAsset>("Language" + PlayerProgress.GetLanguage()).text);
        }

        foreach (TextKeyValue textKeyValue in language.textKeyValueList)
        {
            if (textKeyValue.key == key)
                return textKeyValue.value;
        }
        return key;
    }
}
