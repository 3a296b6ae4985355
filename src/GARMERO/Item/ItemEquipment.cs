/*
 * Equipment item data: the body point it fills and a 0–1 drop chance.
 */
using UnityEngine;

namespace GARMERO.Item
{
    /// <summary>
    /// 可装备物品: 装在哪个部位，以及死后掉落的概率
    /// </summary>
    public abstract class ItemEquipment : ItemData
    {
        public BodyPointType BodyPointPart;
        [Range(0, 1)] public float DropChance = 0.5f;
    }
}
