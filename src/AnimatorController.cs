using UnityEngine;
using UnityEngine.SceneManagement;
using System.Runtime.InteropServices.ComTypes;

#if UNITY_EDITOR
using UnityEditor;
[InitializeOnLoad]
#endif

public class AnimatorController : MonoBehaviour
{

	private void Start()
	{
		animator = GetComponent<Animator>();

		if (triggerName != "")
		{
			animator.SetTrigger(triggerName);
		}
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (
			other.gameObject.name == type
			|| other.gameObject.tag == type
		)
		{
			if (gameObject.tag == "InProgress")
			{
				animator.SetBool("IsTrigger", true);
				gameObject.tag = "Done";

				SaveLoad.SavePrefs(gameObject.name, "PrefSaveAnimTemp");
			}
		}
	}

	public string triggerName = "";
	public string type = "Player";
	private Animator animator;
}
