using UnityEngine;

/// <summary>
/// A dropped item: touched by the Player it goes into the inventory and disappears, and is recorded
/// as an opened gate is.
/// </summary>
public class ItemPickup : MonoBehaviour
{
    public Item item;

    private void OnTriggerEnter2D(Collider2D other)
    {
      if(other.gameObject.name == "Player")
      {
        Inventory.instance.Add(item);
        SaveLoad.SavePrefs(gameObject.name, "PrefSaveDestroyTemp");
        Destroy(gameObject);
      }
    }
}
