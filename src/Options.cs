/*
 * Drives the in-game options panel. Awake finds the game, dialogue and language components, wires
 * each button (located by child name) to a handler, and sets its label from localized text.
 * Closing, by button or Escape, makes the game playable and hides the panel. Quit and Restart hide
 * the panel and hand a two-way choice to the dialogue manager with two callbacks. Inventory and
 * Save pause the game and swap the panel for the inventory or ads panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Options : MonoBehaviour
{
    #region "Attributes"

    public GameObject optionsUI;

    public GameObject toolbarOptions;

    public GameObject buttonsOptions;

    public GameObject inventoryUI;

    public GameObject adsUI;

    private GameController game;

    private DialogueManager dialogueManager;

    private LanguageManager localization;

    protected Button btnClose;

    protected Button btnQuit;

    protected Button btnInventory;

    protected Button btnRestart;

    protected Button btnSave;
    #endregion

    #region "Functions"

    /// <summary>
    /// Each child name must exist under its parent, or Find returns null and the GetComponent call
    /// throws; the label lookups also need a LanguageManager in the scene.
    /// </summary>
    private void Awake()
	{
		this.game = FindObjectOfType<GameController>();
        this.dialogueManager = FindObjectOfType<DialogueManager>();
        this.localization = FindObjectOfType<LanguageManager>();

        // Buttons
        this.btnClose = this.toolbarOptions.transform.Find("BtnClose").GetComponent<Button>();
        this.btnClose.onClick.AddListener(() =>
        {
            this.Close();
        });

        var quitTransform = this.buttonsOptions.transform.Find("BtnQuit");
        this.btnQuit = quitTransform.GetComponent<Button>();
        this.btnQuit.onClick.AddListener(() =>
        {
            this.Quit();
        });
        quitTransform.GetComponentInChildren<Text>().text = this.localization.GetText("QUIT");

        var inventoryTransform = this.buttonsOptions.transform.Find("BtnInventory");
        this.btnInventory = inventoryTransform.GetComponent<Button>();
        this.btnInventory.onClick.AddListener(() =>
        {
            this.ShowInventory();
        });
        inventoryTransform.GetComponentInChildren<Text>().text = this.localization.GetText("INVENTORY");

        var restartTransform = this.buttonsOptions.transform.Find("BtnRestart");
        this.btnRestart = restartTransform.GetComponent<Button>();
        this.btnRestart.onClick.AddListener(() =>
        {
            this.Restart();
        });
        restartTransform.GetComponentInChildren<Text>().text = this.localization.GetText("RESTART");

        var saveTransform = this.buttonsOptions.transform.Find("BtnSave");
        this.btnSave = saveTransform.GetComponent<Button>();
        this.btnSave.onClick.AddListener(() =>
        {
            this.Save();
        });
        saveTransform.GetComponentInChildren<Text>().text = this.localization.GetText("SAVE");
    }

    private void Update()
	{
        // Escape only closes an open panel, doing the same as the close button; it never opens the
        // panel.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (this.optionsUI.activeSelf)
            {
                this.game.Playable();
                this.optionsUI.SetActive(false);
            }
        }
    }

    #region "Functions Click"

    private void Close()
    {
        this.game.Playable();
        this.optionsUI.SetActive(false);
    }

    private void Quit()
    {
        this.optionsUI.SetActive(false);

        // The first option runs Save, which opens the ads panel instead of quitting; the second
        // runs QuitEvent.
        this.dialogueManager.Choice(this.localization.GetText("Would you like to save the game before quitting?"), 
            this.Save, 
            this.QuitEvent, false);
    }

    private void QuitEvent()
    {
        // Makes the game playable again before quitting, then loads the scene at build index 0.
        this.game.Playable();
        this.game.Quit();
        SceneManager.LoadScene(0);
    }

    private void ShowInventory()
    {
        this.game.Paused();

        this.optionsUI.SetActive(false);

        this.inventoryUI.SetActive(true);
    }

    private void Restart()
    {
        this.optionsUI.SetActive(false);
        // Declining only makes the game playable again, since the panel was already hidden.
        this.dialogueManager.Choice(this.localization.GetText("Are you sure you want to restart this level?"),
            this.YesRestartEvent,
            this.game.Playable, true);
    }

    private void YesRestartEvent()
    {
        this.game.Playable();
        this.game.Restart();
    }

    private void Save()
    {
        // No data is written here; the game is paused and the view switches to the ads panel.
        this.game.Paused();

        this.optionsUI.SetActive(false);

        this.adsUI.SetActive(true);
    }
    #endregion
    #endregion
}
