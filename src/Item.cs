using UnityEngine;

[System.Serializable]
public class Item
{
    public string itemName;

    // 0 ORIGIN, 1 OWNED, 2..6 PLACED1..PLACED5 (a cabinet shelf slot), 9 DISPOSED.
    public int itemStatus;

    public Sprite itemImageSmall;
}
