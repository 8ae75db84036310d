/*
 * Destroys this object and adds its score to the GameController when something named HitEnemy
 * enters its trigger.
 */
using UnityEngine;

public class DestroyObject : MonoBehaviour
{
	private GameController game;
	public int score;

	void Start()
	{
		game = FindObjectOfType<GameController>();
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.name == "HitEnemy")
		{
			Destroy(gameObject);
			game.AddScore(score);
		}
	}
}
