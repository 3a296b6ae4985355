using System;
using GARMERO.Item;
using UnityEngine;

namespace GARMERO.Item
{
    /// <summary>
    /// 运行时的物品: 指向它的物品数据，装备还记录是否穿在身上。
    /// Saved by the item's ID, so it reads back through ItemData.FindByID.
    /// </summary>
    [Serializable]
    public class ActiveItemData : IActiveEquipment
    {
        [SerializeField] int itemID;
        [SerializeField] bool isEquiped;
        [NonSerialized] ItemData _itemData;

        public ActiveItemData(ItemData itemData)
        {
            _itemData = itemData;
            itemID = itemData.ID;
            ItemData.Register(itemData);
        }

        public ActiveItemData()
        {
        }

        public ItemData ItemData => _itemData ??= ItemData.FindByID(itemID);

        /// <summary>
        /// The body point of an equipment item; default for other items.
        /// </summary>
        public BodyPointType BodyPointPart => ItemData is ItemEquipment equipment ? equipment.BodyPointPart : default;

        public bool IsEquiped
        {
            get => isEquiped;
            set => isEquiped = value;
        }
    }
}

public static class ActiveItemDataExtension
{
    /// <summary>
    /// The active data held by the object's IActiveItemData, or null.
    /// </summary>
    public static ActiveItemData GetActiveItemData(this GameObject go)
    {
        return go.TryGetInterface<IActiveItemData>(out var data) ? data.ActiveData : null;
    }
}
