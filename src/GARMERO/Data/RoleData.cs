using System;
using System.Collections.Generic;
using GARMERO.Item;
using UnityEngine;

namespace GARMERO.Data
{
    /// <summary>
    /// 角色数据: 阳光、金币、背包、身上的装备、仓库与技能
    /// </summary>
    [Serializable]
    public class RoleData
    {
        public const int BagSlotCount = 8;
        public const int EquipSlotCount = 8;

        /// <summary>
        /// The player's role data; set by DaveGameData when it is made or loaded.
        /// </summary>
        public static RoleData Player { get; internal set; }

        [SerializeField] int sun;
        [SerializeField] int coin;
        [SerializeField] Inventory bagItems = new(BagSlotCount);
        [SerializeField] Inventory equipItems = new(EquipSlotCount);
        [SerializeField] List<ActiveItemData> storages = new();
        [SerializeField] List<PlayerSkill> skills = new();
        /// <summary>
        /// For each equipment slot, the bag slot holding the same item, or -1; the JSON keeps such an item as two copies.
        /// </summary>
        [SerializeField] List<int> equipInBag = new();
        [NonSerialized] IntegerVariable _sunData;
        [NonSerialized] IntegerVariable _coinData;

        /// <summary>
        /// Raised with the item whenever an item is added to or removed from the storage.
        /// </summary>
        public event Action<ActiveItemData> OnStorageChange;

        public Inventory BagItems => bagItems;
        public Inventory EquipItems => equipItems;

        /// <summary>
        /// The variable shown in the sun panel, made from the saved value.
        /// </summary>
        public IntegerVariable GetSunData()
        {
            return _sunData ??= IntegerVariable.Create(sun);
        }

        public IntegerVariable GetCoinData()
        {
            return _coinData ??= IntegerVariable.Create(coin);
        }

        /// <summary>
        /// Copies the current sun and coin, and where each equipped item sits in the bag, into the saved values.
        /// </summary>
        internal void KeepValues()
        {
            sun = GetSunData().Value;
            coin = GetCoinData().Value;
            equipInBag.Clear();
            for (int i = 0; i < equipItems.GetInventory.ContainerCount; i++)
            {
                equipInBag.Add(bagItems.GetInventory.GetIndex(equipItems.GetInventory.GetItem(i)));
            }
        }

        /// <summary>
        /// After a load, puts the bag's item back in each equipment slot that held it, so it is one item again.
        /// </summary>
        internal void JoinEquipToBag()
        {
            for (int i = 0; i < equipInBag.Count; i++)
            {
                var item = bagItems.GetInventory.GetItem(equipInBag[i]);
                if (item != null)
                {
                    equipItems.GetInventory.AddItem(item, i);
                }
            }
        }

        public List<ActiveItemData> GetStorages()
        {
            return storages;
        }

        /// <summary>
        /// False for null or for an item already stored.
        /// </summary>
        public bool AddStoragesItem(ActiveItemData item)
        {
            if (item == null || storages.Contains(item))
            {
                return false;
            }

            storages.Add(item);
            OnStorageChange?.Invoke(item);
            return true;
        }

        public bool RemoveStoragesItem(ActiveItemData item)
        {
            if (!storages.Remove(item))
            {
                return false;
            }

            OnStorageChange?.Invoke(item);
            return true;
        }

        public bool ContainSkill(PlayerSkill skill)
        {
            return skills.Contains(skill);
        }

        public void AddSkill(PlayerSkill skill)
        {
            if (!skills.Contains(skill))
            {
                skills.Add(skill);
            }
        }
    }
}
