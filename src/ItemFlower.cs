/*
 * Equipment item asset type with no members of its own, creatable from the asset menu.
 */
using GARMERO;
using GARMERO.Item;
using UnityEngine;

[CreateAssetMenu(fileName = "ItemFlower", menuName = "GameMain/ItemData/ItemFlower", order = 1)]
public class ItemFlower : ItemEquipment
{
}
