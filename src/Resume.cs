/*
 * Shows the final stats read from PlayerPrefs (score, restart count and total time) and returns to
 * scene 0 when its close button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class Resume : MonoBehaviour
{
    #region "Attributes"

    public Text scoreText;

    public Text restartText;

    public Text timeText;

    protected Button btnClose;
    #endregion

    #region "Functions"

    private void Start()
    {
        this.btnClose = this.gameObject.transform.Find("BtnClose").GetComponent<Button>();
        this.btnClose.onClick.AddListener(() =>
        {
            SceneManager.LoadScene(0);
        });

        this.scoreText.text = PlayerProgress.GetInt("PrefScore").ToString();
        this.restartText.text = PlayerProgress.GetInt("PrefRestart").ToString();

        // Stored seconds are split by TimeSpan; for example, 93784 gives 01d:02h:03m:04s, and
        // fractions of a second are dropped.
        System.TimeSpan t = System.TimeSpan.FromSeconds(PlayerProgress.GetFloat("PrefTimer"));  
        string answer = string.Format("{0:D2}d:{1:D2}h:{2:D2}m:{3:D2}s",
                        t.Days,
                        t.Hours,
                        t.Minutes,
                        t.Seconds);
        this.timeText.text = answer;
    }
    #endregion
}
