using UnityEngine;

/// <summary>
/// The items the player holds; the one in use gives its special's id and level.
/// </summary>
public class ItemList : MonoBehaviour
{
    static public ItemList main;
    public int itemSPID;
    public int itemSPLV;

    void Awake()
    {
        main = this;
    }

    public int GetItemSPID()
    {
        return itemSPID;
    }

    public int GetItemSPLV()
    {
        return itemSPLV;
    }
}
