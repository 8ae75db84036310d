using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Runtime.InteropServices.ComTypes;

#if UNITY_EDITOR
using UnityEditor;
[InitializeOnLoad]
#endif

public class DialogueManager : MonoBehaviour
{
	public GameObject modal;
	public Text message;

	public GameObject toolbar;
	public GameObject footer;

	public Button btnYes;
	public Button btnNo;

	protected Button btnClose;

	private GameController game;
	private LanguageManager localization;
	private bool active = false;

	private void Awake()
	{
		game = FindObjectOfType<GameController>();
		localization = FindObjectOfType<LanguageManager>();

		btnClose = toolbar.transform.Find("BtnClose").GetComponent<Button>();
		btnClose.onClick.AddListener(() => Show(false, ""));
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && active)
		{
			Show(false, "");
		}
	}

	public void Show(bool isActive, string text = "")
	{
		active = isActive;
		modal.SetActive(isActive);
		footer.SetActive(false);
		message.text = text;

		if (game != null)
		{
			if (isActive)
			{
				game.Paused();
			}
			else
			{
				game.Playable();
			}
		}
	}

	public void NotActive() {
		active = false;
		modal.SetActive(false);
		footer.SetActive(false);
		message.text = "";
	}

	public void Choice(string messageText, UnityEngine.Events.UnityAction yesEvent, UnityEngine.Events.UnityAction noEvent, bool closeAction)
	{
		Show(true, messageText);

		btnYes.onClick.RemoveAllListeners();
		btnYes.onClick.AddListener(yesEvent);
		if (closeAction) btnYes.onClick.AddListener(() => Close());
		else btnYes.onClick.AddListener(() => NotActive());

		btnNo.onClick.RemoveAllListeners();
		btnNo.onClick.AddListener(noEvent);
		if (closeAction) btnNo.onClick.AddListener(() => Close());
		else btnNo.onClick.AddListener(() => NotActive());

		footer.transform.Find("BtnYes").GetComponentInChildren<Text>().text = localization.GetText("yes"); 
		footer.transform.Find("BtnNo").GetComponentInChildren<Text>().text = localization.GetText("no"); 

		footer.SetActive(true);
	}

	private void Close() {
		Show(false, "");
	}
}
