/*
 * Holds one slot list of runtime items as a serialized field, exposed through GetInventory.
 */
using System;
using GARMERO.Item;
using UnityEngine;

namespace GARMERO.Data
{
    /// <summary>
    /// 角色的一组物品格子(背包、身上的装备)，随角色数据保存
    /// </summary>
    [Serializable]
    public class Inventory
    {
        [SerializeField] SerializableContainerList<ActiveItemData> inventory;

        /// <summary>
        /// Leaves the list null until something, such as deserialization, assigns it.
        /// </summary>
        public Inventory()
        {
        }

        public Inventory(int slotCount)
        {
            inventory = new SerializableContainerList<ActiveItemData>(slotCount);
        }

        public SerializableContainerList<ActiveItemData> GetInventory => inventory;
    }
}
