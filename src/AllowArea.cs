using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Runtime.InteropServices.ComTypes;

#if UNITY_EDITOR
using UnityEditor;
[InitializeOnLoad]
#endif

public class AllowArea : MonoBehaviour
{
	public int enemyDestroy;

	private void Start()
	{
		dialogueManager = FindObjectOfType<DialogueManager>();
		game = FindObjectOfType<GameController>();
		animator = GetComponent<Animator>();
		localization = FindObjectOfType<LanguageManager>();
	}

	private void Update()
	{
		if (timeCounter > 0)
		{
			timeCounter -= Time.deltaTime;
		}
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		int count = 0;
		if (other.gameObject.name == "Player" && timeCounter <= 0)
		{
			timeCounter = 5;
			count = game.GetEnemyCountNow();
			enemyCount = game.GetEnemyCount();

			if (count <= (enemyCount - enemyDestroy))
			{
				animator.SetBool("Allow", true);
				enemyCount = count;
				game.UpdateEnemyCount(count);
				allow = true;
				SaveLoad.SavePrefs(gameObject.name, "PrefSaveDestroyTemp");
			}

			if (!allow)
			{
				dialogueManager.Show(true, localization.GetText("There are many enemies here."));
			}
		}
	}
	private int enemyCount = 0;
	private bool allow = false;
	private float timeCounter = 0;

	private Animator animator;
	private GameController game;
	private DialogueManager dialogueManager;
	private LanguageManager localization;
}
