/*
 * Equipment item asset that adds nothing to ItemEquipment.
 */
using GARMERO.Item;
using UnityEngine;

[CreateAssetMenu( fileName = "ItemArmor", menuName = "GARMEROFrame/Item/ItemArmor", order = 1)]
public class ItemArmor : ItemEquipment
{
}
