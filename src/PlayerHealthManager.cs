/*
 * Tracks hero health starting from maxHealth. Damage calls Flash on an attached FlashObject if
 * there is one, and restarts the game at zero or below. Healing is capped at maxHealth, and the
 * game's GetHP is called after each change.
 */
using UnityEngine;

public class PlayerHealthManager : MonoBehaviour
{
	#region "Attributes"

	public int maxHealth;

	public int health;

	private GameController game;

	private FlashObject flashObject;
	#endregion

	#region "Functions"

	private void Awake()
	{
		this.health = this.maxHealth;

		this.game = FindObjectOfType<GameController>();

		this.flashObject = GetComponent<FlashObject>();
	}

	public void TakeDamage(int amount)
	{
		this.health -= amount;

		if (this.flashObject != null)
		{
			this.flashObject.Flash();
		}

		if (this.health <= 0)
		{
			this.RestartWaitFor();
		}
		else
		{
			this.game.GetHP();
		}
	}

	private void RestartWaitFor()
	{
		this.game.Restart();
	}

	public bool ChangeHealth(int value)
	{
		var healed = false;

		// Can be healed?
		if (this.health < this.maxHealth)
		{
			// Example: with max 50, health 45 and value 10, health becomes 55, is clamped to 50,
			// and true is returned; at full health nothing changes and false is returned.
			this.health += value;

			// Only add needed amount
			this.health = this.health > this.maxHealth ? this.maxHealth : this.health;

			// So it can be removed
			healed = true;
		}

		// Show the new HP
		this.game.GetHP();

		return healed;
	}
	#endregion
}
