using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Runtime.InteropServices.ComTypes;

#if UNITY_EDITOR
using UnityEditor;
[InitializeOnLoad]
#endif

public class AnimatorTransition : MonoBehaviour
{
	private void Start()
	{
		animator = GetComponent<Animator>();

		if (transform.Find("BtnNext") != null)
		{
			btnNext = transform.Find("BtnNext").GetComponent<Button>();
			btnNext.onClick.AddListener(() => Next());
		}
	}


	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.name == "HitEnemy")
		{
			Next();
		}
	}

	public void Next()
	{
		animator.SetBool("IsTrigger", isTrigger);
		isTrigger = !isTrigger;
	}

	public void FirstScene()
	{
		int firstLevel = 1;
		PlayerProgress.SetInt("PrefLevelGame", firstLevel);
		SceneManager.LoadScene(firstLevel);
	}

	protected Button btnNext;

	private Animator animator;
	private bool isTrigger = true;
}
