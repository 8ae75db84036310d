/*
 * Marks a level slot as reached by setting its label text, toggling its icon and applying a fixed
 * tint.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdsSlot : MonoBehaviour
{
    public Image icon;
    public Text levelText;
    public Image item;
    public void AddItem(bool enabledIcon, string text)
    {
        icon.enabled = enabledIcon;
        levelText.text = text;
        item.color = new Color32(201, 229, 128, 255);
    }
}
