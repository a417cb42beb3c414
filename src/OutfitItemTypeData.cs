/*
 * Serializable record grouping an item type's IDs, equipped and selected item IDs, and its items.
 */
using UnityEngine;
using System;

[System.Serializable]
public class OutfitItemTypeData
{
    public string typeName;
    public int typeID;
    public int equipedItemID;
    public int selectedItemID;
    public OutfitItemData[] itemsData;
}
