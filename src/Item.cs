using UnityEngine;

/// <summary>
/// An item that the hero can carry, with the name and icon that the inventory slots show.
/// </summary>
[System.Serializable]
public class Item
{
    public string name;

    public Sprite icon;
}
