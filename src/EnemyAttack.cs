using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Runtime.InteropServices.ComTypes;

#if UNITY_EDITOR
using UnityEditor;
[InitializeOnLoad]
#endif

public class EnemyAttack : MonoBehaviour
{
	public int damageToGive;
	public AudioClip sound;

	private void OnCollisionEnter2D(Collision2D other)
	{
		if (takeDamage && other.gameObject.name == "Player")
		{
            SoundManager.instance.RandomizeSfx(sound);
			other.gameObject.GetComponent<PlayerHealthManager>().TakeDamage(damageToGive);

			StartCoroutine(WaitFor());
		}
	}

	private bool takeDamage = true;

	private IEnumerator WaitFor()
	{
		takeDamage = false;

		yield return new WaitForSeconds(2f);

		takeDamage = true;
	}
}
