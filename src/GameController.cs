/*
 * Keeps the session's score, restart count, play timer and enemy count, and shows the score and
 * player health in the UI. On start it reads saved progress through PlayerProgress and SaveLoad
 * and then enables the on-screen joystick; SaveLevel, Restart and Quit write progress back. Awake
 * keeps a single instance alive across scene loads. Paused and Playable switch time scale, audio
 * and the joystick together.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    public Image healthBar;
    public Text hpText;
    public PlayerHealthManager playerHealth;
    private static GameController instance;
    private int score;
    public Text scoreText;
    private int restart;
    private float timer;
    private int enemyCount;

    protected Joystick joystick;
    protected JoystickButton joystickButton;

    private void Awake()
    {
      // Only one controller lives at a time; a later one is destroyed while the first still lives.
      if(instance == null)
      {
        instance = this;
        DontDestroyOnLoad(gameObject);
      }
      else
      {
        Destroy(gameObject);
      }
    }

    void Start()
    {
      // Progress is read before GetScore and GetHP so the UI shows the saved score and health
      // rather than defaults.
      GetPlayerProgress();
      GetScore();
      GetHP();
      SaveLoad.Load();

      // A count set before Start, for instance through UpdateEnemyCount, is kept; otherwise the
      // objects tagged Enemy are counted now.
      if(enemyCount == 0)
      {
        enemyCount = GetEnemyCountNow();
      }

      joystick = FindObjectOfType <Joystick> ();
      joystickButton = FindObjectOfType <JoystickButton> ();
      joystick.gameObject.SetActive(true);
      joystickButton.gameObject.SetActive(true);
    }

    void Update()
    {
      // Uses scaled time, so the timer stops while Paused holds timeScale at 0.
      timer += Time.deltaTime;
    }

    public void AddScore(int newScoreValue)
    {
      score += newScoreValue;
      GetScore();
    }

    private void GetScore()
    {
      scoreText.text = "Score: " + score;
    }

    public void GetHP()
    {
      // The cast keeps the division fractional; for example, 3 of 4 health fills the bar to 0.75.
      healthBar.fillAmount = (float)playerHealth.health / playerHealth.maxHealth;
      hpText.text = playerHealth.health + "/" + playerHealth.maxHealth;
    }

    public int GetEnemyCountNow()
    {
      int count = 0;
      // The loop count equals enemies.Length, and only active objects with the tag are returned.
      GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
      foreach(GameObject e in enemies)
        count++;

      return count;
    }

    public int GetEnemyCount()
    {
      return enemyCount;
    }

    public void UpdateEnemyCount(int newCount)
    {
      enemyCount = newCount;
    }

    public void GetPlayerProgress()
    {
      score = PlayerProgress.GetInt("PrefScore");
      restart = PlayerProgress.GetInt("PrefRestart");
      timer = PlayerProgress.GetFloat("PrefTimer");
      playerHealth.health = PlayerProgress.GetHP();
    }

    public PlayerProgress GetPlayerProgressKey()
    {
      // Unlike SaveLevel, this snapshot carries health but no restart count or level.
      PlayerProgress p = new PlayerProgress
      {
        score =  score,
        timer = timer,
        hp = playerHealth.health
      };

      return p;
    }

    public void SaveLevel()
    {
      // Stores the next build index, so resuming starts at the following scene.
      PlayerProgress p = new PlayerProgress
      {
        score =  score,
        restart = restart,
        timer = timer,
        level = SceneManager.GetActiveScene().buildIndex + 1
      };

      PlayerProgress.SaveLevel(p);
    }

    public void Restart()
    {
      // The score is read back from the saved PrefScore, so points earned since the last save are
      // dropped, while the timer and the raised restart count carry over.
      restart = restart + 1;
      PlayerProgress p = new PlayerProgress
      {
        score =  PlayerProgress.GetInt("PrefScore"),
        restart = restart,
        timer = timer,
        level = PlayerProgress.GetInt("PrefLevelGame")
      };

      PlayerProgress.SaveLevel(p);

      SceneManager.LoadScene(p.level);
    }

    public void Quit()
    {
      PlayerProgress.SaveTimer(timer);
    }

    public void JoystickSetActive(bool value)
    {
      joystick.gameObject.SetActive(value);
      joystickButton.gameObject.SetActive(value);
    }

    public void Playable()
    {
      Time.timeScale = 1;
      JoystickSetActive(true);
      // Audio resumes only when PrefMusic is not 1, so that setting keeps sound paused.
      if(PlayerProgress.GetInt("PrefMusic") != 1)
        AudioListener.pause = false;
    }

    public void Paused()
    {
      Time.timeScale = 0;
      AudioListener.pause = true;
      JoystickSetActive(false);
    }
}
