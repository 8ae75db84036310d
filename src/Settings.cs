/*
 * Runs a settings panel. On Awake it wires the close and save buttons, fills three dropdowns with
 * localized option text, selects each dropdown's stored choice and localizes the labels. Escape or
 * the close button hides the panel. Save writes the three dropdown indices through PlayerProgress
 * and reloads the scene at build index 0.
 */
using System.Collections.Generic; 
using UnityEngine;
using UnityEngine.UI; 
using UnityEngine.SceneManagement;

public class Settings : MonoBehaviour
{
    
    public GameObject toolbar; 
    public Dropdown dropdownJoystick;
    public Dropdown dropdownMusic;
    public Dropdown dropdownLanguage;

    protected Button btnClose;
    protected Button btnSave;

    LanguageManager localization;
    bool active;


    void Awake()
    {

        localization = FindObjectOfType<LanguageManager>();

        // The toolbar needs a child named BtnClose with a Button component, because Find returns
        // null otherwise and the GetComponent call then throws, stopping the rest of Awake.
        btnClose = toolbar.transform.Find ("BtnClose").GetComponent<Button>();
        btnClose.onClick.AddListener(() => {
            SetActiveUI (false);
        });

        // Configure dropdowns according to language
        Transform btnSaveObj = gameObject.transform.Find("BtnSave");
        btnSave = gameObject.transform.Find("BtnSave").GetComponent<Button>();
        btnSave.onClick.AddListener(() => {
             Save (); 
        });
        btnSaveObj.GetComponentInChildren<Text>().text = localization.GetText("SAVE");

        // Option order is what gets stored, since preferences are dropdown indices: 0 means
        // English, Fixed or Yes, and 1 means Portuguese, Floating or No.
        List<string> languageList = new List<string> { localization.GetText("English"), localization.GetText("Portuguese") };
        dropdownLanguage.AddOptions(languageList);
        List<string> joystickList = new List<string> { localization.GetText("Fixed"), localization.GetText("Floating") };
        dropdownJoystick.AddOptions(joystickList);
        List<string> musicList = new List<string> { localization.GetText("Yes"), localization.GetText("No") };
        dropdownMusic.AddOptions(musicList);


        // Get player saved selection
        int prefJoystickType = PlayerProgress.GetInt("PrefJoystickType");
        // The stored index is applied after AddOptions so that it points at an option that already
        // exists.
        dropdownJoystick.value = prefJoystickType;

        int prefMusic = PlayerProgress.GetInt("PrefMusic");
        dropdownMusic.value = prefMusic;

        int prefLanguage = PlayerProgress.GetLanguage();
        dropdownLanguage.value = prefLanguage;

        // Labels
        gameObject.transform.Find ("LabelJoystick").GetComponent<Text> ().text = localization.GetText (
            "Joystick");
        gameObject.transform.Find ("LabelMusic").GetComponent<Text> ().text = localization.GetText (
            "Music");        
        gameObject.transform.Find ("LabelLanguage").GetComponent<Text> ().text = localization.GetText (
            "Language");
    }

    // Update is called once per frame
    void Update()
    {
        // Close menu on click Esc
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (gameObject.activeSelf)
            {
                SetActiveUI(false);
            }
        }
    }

    void SetActiveUI(bool value)
    {
        active = value;
        gameObject.SetActive(value);
    }

    void Save()
    {
        // Indices are saved rather than option text, so a saved value keeps its meaning whatever
        // language the labels were shown in.
        PlayerProgress.SetInt("PrefJoystickType", dropdownJoystick.value);
        PlayerProgress.SetInt("PrefMusic", dropdownMusic.value);
        PlayerProgress.SetInt("PrefLanguage", dropdownLanguage.value);
        SceneManager.LoadScene(0);
    }
}
