/*
 * Responds to menu buttons by opening options, switching to the save panel while pausing the game,
 * and choosing which scene to load on start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ButtonHandler : MonoBehaviour
{
	public GameObject optionsUI;
	public GameObject inventoryUI;
	public GameObject adsUI;
	public GameObject purchaseUI;
	private GameController game;
	private bool show = false;

	private void Awake() {
		game = FindObjectOfType<GameController>();
	}

	public void OptionsUIMenuShow()
	{
		optionsUI.SetActive(true);
	}

	public void OptionsUIShow()
	{

		// Options open only when neither the inventory nor the ads panel is showing; otherwise the
		// game is not paused.
		if (inventoryUI.activeSelf || adsUI.activeSelf) {
			show = false;
		} else {
			show = true;
		}

		if (show) {
			game.Paused();
			optionsUI.SetActive(true);
		}
	}

	public void Save() {
		game.Paused();
		optionsUI.SetActive(false);
		inventoryUI.SetActive(false);
		adsUI.SetActive(true);
	}

	public void StartGame()
	{
		int prefLevelGame = PlayerProgress.GetInt("PrefLevelGame");
		int prefLevelAds = PlayerProgress.GetLevelAds();
		int prefProductLevel = PlayerProgress.GetInt("PrefProductLevel");

		// With product level 0, a saved level above 1 and above the ads level loads scene 12. For
		// example, level 3 with ads level 2 loads scene 12, and level 0 loads scene 11.
		if (prefLevelGame > 1 && prefLevelGame > prefLevelAds && prefProductLevel == 0) {
			SceneManager.LoadScene(12); 
		} else if (prefLevelGame == 0) {
			SceneManager.LoadScene(11); 
		} else {
			SceneManager.LoadScene(prefLevelGame); 
		}
	}
}
