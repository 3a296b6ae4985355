using System;
using Cysharp.Threading.Tasks;
using GARMERO.Item;
using UnityEngine;

namespace GARMERO.GameProgress
{
    /// <summary>
    /// 游戏关卡: 有标题和下一关, 载入后生成配置的物品(玩家、僵尸...)
    /// </summary>
    public abstract class Level : LevelData
    {
        [Serializable]
        public struct LevelItem
        {
            public ItemData Item;
            public Vector3 Position;
        }

        public string LevelTitle;
        public Level NextLevel;
        public LevelItem[] Items;

        /// <summary>
        /// Single items (the player) replace their old object and place themselves; others appear at
        /// their position.
        /// </summary>
        public override async UniTask TriggerLoadedOrders()
        {
            await base.TriggerLoadedOrders();
            if (Items == null)
            {
                return;
            }

            foreach (var levelItem in Items)
            {
                if (levelItem.Item is SingleItemData singleItem)
                {
                    singleItem.FindDeleteCreateGo();
                }
                else
                {
                    levelItem.Item.CreateLogicGo(levelItem.Position);
                }
            }
            // 相机跟随生成的玩家
            Logic_Camera.Instance?.SetFollow(Logic_Player.GO);
        }
    }
}
