/*
 * Holds the hero's items, shows them in the panel's slots and writes their names to the saved
 * progress. Start finds the slots and the GameController, wires the panel's close button, and
 * rebuilds the list from the saved names. Add and UpdateUI keep the slots in step with items.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The items the hero holds, shown in the panel's slots and saved by name in "PrefSaveInventory".
/// </summary>
public class Inventory : MonoBehaviour
{
    public static Inventory instance;
    public GameObject inventoryUI;
    public Transform itemsParent;
    public List<Item> levelItems = new List<Item>();
    public List<Item> items = new List<Item>();
    private InventorySlot[] slots;
    private GameController game;

    private void Awake()
    {
      instance = this;
    }

    private void Start()
    {
      game = FindObjectOfType<GameController>();
      slots = itemsParent.GetComponentsInChildren<InventorySlot>(true);
      inventoryUI.transform.Find("BtnClose").GetComponent<Button>().onClick.AddListener(() =>
      {
        game.Playable();
        inventoryUI.SetActive(false);
      });

      // Saved names are matched against the items this level knows.
      foreach(string name in PlayerProgress.GetString("PrefSaveInventory").Split('|'))
      {
        // Only names found among levelItems come back, so an empty or unknown saved name is
        // dropped.
        Item item = levelItems.Find(i => i.name == name);
        if(item != null)
          items.Add(item);
      }
      UpdateUI();
    }

    public void Add(Item item)
    {
      items.Add(item);
      UpdateUI();
    }

    public void Save()
    {
      SaveLoad.SavePrefs("", "PrefSaveInventory");
      foreach(Item item in items)
        SaveLoad.SavePrefs(item.name, "PrefSaveInventory");
    }

    private void UpdateUI()
    {
      for(int i = 0; i < slots.Length; i++)
      {
        // Slots fill in order; with 4 slots and 5 items, the fifth is kept but not shown.
        if(i < items.Count)
          slots[i].AddItem(items[i]);
        else
          slots[i].ClearSlot();
      }
    }
}
