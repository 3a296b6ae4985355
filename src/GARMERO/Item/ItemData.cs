using System;
using System.Collections.Generic;
using GARMERO.GameProgress;
using UnityEngine;

namespace GARMERO.Item
{
    [Flags]
    public enum ItemType
    {
        None = 0,
        Consumables = 1,
        Sun = 1 << 1,
        Coin = 1 << 2,
        Equipment = 1 << 3,
        Weapon = 1 << 4,
        Armor = 1 << 5,
        Flower = 1 << 6,
        Sell = 1 << 7,
    }

    /// <summary>
    /// 物品数据: 生成逻辑物体、地面掉落物，以及运行时的物品数据
    /// </summary>
    [CreateAssetMenu(fileName = "ItemData", menuName = "GARMEROFrame/Item/ItemData", order = 1)]
    public class ItemData : ScriptDataBase
    {
        static readonly Dictionary<int, ItemData> _allItems = new();

        public string ItemName;
        public Sprite ItemSprite;
        public ItemType ItemType;
        /// <summary>
        /// 逻辑物体预制体
        /// </summary>
        public GameObject LogicPrefab;
        /// <summary>
        /// 地面掉落物预制体
        /// </summary>
        public GameObject GroundItemPrefab;
        public int SunAmount;
        public int CoinAmount;
        public int Price;

        protected override void OnEnable()
        {
            base.OnEnable();
            Register(this);
        }

        internal static void Register(ItemData item)
        {
            _allItems[item.ID] = item;
        }

        /// <summary>
        /// Finds a loaded item asset by its ID, used when saved data is read back.
        /// </summary>
        public static ItemData FindByID(int id)
        {
            return _allItems.TryGetValue(id, out var item) ? item : null;
        }

        public int GetPrice()
        {
            return Price;
        }

        public virtual ActiveItemData CreateActiveItemData(Vector3? pos = null)
        {
            return new ActiveItemData(this);
        }

        /// <summary>
        /// Shows the logic prefab through the LogicManager; the active data (a new one when none is
        /// given) is bound to the object's IActiveItemData before Init.
        /// </summary>
        public virtual GameObject CreateLogicGo(Vector3? pos = null, ActiveItemData activeItemData = null)
        {
            return Show(LogicPrefab, pos, activeItemData);
        }

        /// <summary>
        /// Shows the ground prefab (a pickup) holding the active data.
        /// </summary>
        public virtual GameObject CreateGroundItem(Vector3? spawnPos = null, ActiveItemData activeItme = null)
        {
            return Show(GroundItemPrefab, spawnPos, activeItme);
        }

        GameObject Show(GameObject prefab, Vector3? pos, ActiveItemData activeItemData)
        {
            var data = activeItemData ?? CreateActiveItemData(pos);
            return ManagerBase<LogicManager>.Instance.ShowLogic(this, prefab, pos, go =>
            {
                if (go.TryGetInterface<IActiveItemData>(out var itemData))
                {
                    itemData.ActiveData = data;
                }
                OnLogicInit(go);
            }, OnLogicShow);
        }

        /// <summary>
        /// Called after injection and before the logic's Init.
        /// </summary>
        public virtual void OnLogicInit(GameObject willspawnLogic)
        {
        }

        /// <summary>
        /// Called after the logic's Init and before its Show.
        /// </summary>
        public virtual void OnLogicShow(GameObject willspawnLogic)
        {
        }

        public void BackToPool(GameObject go, float? delay = null)
        {
            ManagerBase<LogicManager>.Instance.BackToLogicPool(go, delay);
        }
    }
}
