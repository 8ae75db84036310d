using UnityEngine;

public class EnemyHealthManager : MonoBehaviour
{
    public int maxHealth;
    public int health;
    public int score;
    public bool renameItem;
    public GameObject item;
    private GameController game;
    private FlashObject flashObject;

    private void Awake()
    {
      health = maxHealth;
      game = FindObjectOfType<GameController>();
      flashObject = GetComponent<FlashObject>();
    }

    /// <summary>
    /// Amount is subtracted without clamping, so health can go below zero.
    /// </summary>
    public void TakeDamage(int amount)
    {
      health -= amount;

      if(flashObject != null)
        flashObject.Flash();

      // Only the hit that ends the enemy drops the item and scores; a later hit in the same frame
      // finds it already dead.
      if(health <= 0 && health + amount > 0)
      {
        if(item != null)
        {
          GameObject droppedItem = Instantiate(item, gameObject.transform.position, gameObject.transform.rotation);
          if(renameItem)
            droppedItem.name += ";" + gameObject.name;
        }

        // Destroy takes effect at frame end, so scoring after it still runs.
        Destroy(gameObject);
        game.AddScore(score);
      }
    }

    public void SetMaxHealth()
    {
      health = maxHealth;
    }
}
