using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Runtime.InteropServices.ComTypes;

#if UNITY_EDITOR
using UnityEditor;
[InitializeOnLoad]
#endif

public class Ads : MonoBehaviour
{
    private void Start()
    {
        productLevel = PlayerProgress.GetInt("PrefProductLevel");
        StartAds();

        game = FindObjectOfType<GameController>();
        localization = FindObjectOfType<LanguageManager>();
        btnPlayVideo = gameObject.transform.Find("BtnPlayVideo").GetComponent<Button>();
        btnPlayVideo.onClick.AddListener(() => ShowRewardBasedVideo());

        Transform saveButton = gameObject.transform.Find("BtnSave");
        btnSave = saveButton.GetComponent<Button>();
        btnSave.onClick.AddListener(() => Save());
        saveButton.GetComponentInChildren<Text>().text = localization.GetText("SAVE");

        btnClose = gameObject.transform.Find("BtnClose").GetComponent<Button>();
        btnClose.onClick.AddListener(() => Close());

        Transform buttonRetry = gameObject.transform.Find("BtnRetry");
        btnRetry = buttonRetry.GetComponent<Button>();
        btnRetry.onClick.AddListener(() => loading = true);
        buttonRetry.GetComponentInChildren<Text>().text = localization.GetText("Try Again");

        if (productLevel == 1)  {
            btnPlayVideo.gameObject.SetActive(false);
            btnSave.gameObject.SetActive(true);
            gameObject.transform.Find("LabelText").GetComponent<Text>().text = localization.GetText("Save your progress");
        }

        int level = PlayerProgress.GetInt("PrefLevelGame");

		level = level - 1;

        slots = itemsParent.GetComponentsInChildren<AdsSlot>();

		for (int i = 0; i < level; i++)
		{
            slots[i].AddItem(false, (i + 1).ToString());
		}
    }

    private void StartAds() {
        if (productLevel == 0) {
            googleAdMob = new GoogleAdMob();
            googleAdMob.StartRewardBasedVideo();

            unityAds = new UnityAds();
            unityAds.StartUnityAds();
        }
    }

    private void Update()
    {
        if (productLevel == 0) {
            if (adsUI.activeSelf && loading) {
                StartAds();

                loadingUI.gameObject.SetActive(true);
                imgPlayVideo.sprite = spritePlayVideoDisabled;
                messageText.text = "";
                rewardBasedVideoAdStatus = "";
                
                btnRetryUI.SetActive(false);

                loading = false;
            }

            string status = this.rewardBasedVideoAdStatus == "error" ? unityAds.status : googleAdMob.status;

            if (status != "") {
                if (status == "loaded") {
                    loadingUI.gameObject.SetActive(false);
                    imgPlayVideo.sprite = spritePlayVideo;
                    rewardBasedVideoAdStatus = "loaded";
                    return;
                }
                else if (status == "error") {
                    loadingUI.gameObject.SetActive(false);
                    if (googleAdMob.message == "Network Error") {
                        SetError(localization.GetText("No internet connection :("));
                        return;
                    }
                    imgPlayVideo.sprite = spritePlayVideo;
                    rewardBasedVideoAdStatus = "error";
                    return;
                }
                else if (status == "failed") {
                    SetError(localization.GetText("Video failed to show. Please try again later."));
                    return;
                }
                else if (status == "rewarded") {
                    Rewarded();
                    return;
                }
                else if (status == "close") {
                    SetError(localization.GetText("You lost your reward."));
                }
            }
        }
    }

    public void ShowRewardBasedVideo() {
        if (rewardBasedVideoAdStatus == "loaded") {
            googleAdMob.ShowRewardBasedVideo();
        }

        if (rewardBasedVideoAdStatus == "error") {
            unityAds.ShowAd();
        }
    }

    public void Rewarded() {
        if (type != null && type == "unlockLevel") {
            SaveLoad.DeletePlayerProgress();
            int level = PlayerProgress.GetInt("PrefLevelGame");
            PlayerProgress.SetInt("PrefLevelAds", level);

            SceneManager.LoadScene(level);
        }
        else if (type == "saveGame") {
            Save();
        }
    }

    private void Save() {
        SaveLoad.Save();
        messageText.text = localization.GetText("Saved!");
    }

    private void Close() {

        loading = true;

        if (type != null && type == "unlockLevel") {
            SceneManager.LoadScene(0);
        }
        else if (type == "saveGame") {
            game.Playable();
            adsUI.SetActive(false);
        }
    }

    private void SetError(string message) {
        imgPlayVideo.sprite = spritePlayVideoDisabled;
        messageText.text = message;
        btnRetryUI.SetActive(true);
    }

    public GameObject adsUI;

    public Image imgPlayVideo;
    public Sprite spritePlayVideo;
    public Sprite spritePlayVideoDisabled;

    public Transform itemsParent;

    public GameObject loadingUI;
    public GameObject btnRetryUI;

    public Text messageText;

    protected Button btnPlayVideo;
    protected Button btnClose;
    protected Button btnRetry;
    protected Button btnSave;
    public string type;

    private bool loading = true;
    private string rewardBasedVideoAdStatus = "";

    private GameController game;
    private LanguageManager localization;
    private int productLevel;
    private AdsSlot[] slots;
    private GoogleAdMob googleAdMob;
    private UnityAds unityAds;
}
