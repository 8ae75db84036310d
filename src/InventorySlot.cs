/*
 * Shows one item's icon in a UI slot and hides the image again when the slot is cleared.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventorySlot : MonoBehaviour
{
    public Image icon;
    private Item item;

    public void AddItem(Item newItem)
    {
      item = newItem;
      icon.sprite = item.icon;
      icon.enabled = true;
    }

    public void ClearSlot()
    {
      item = null;
      icon.sprite = null;
      icon.enabled = false;
    }
}
