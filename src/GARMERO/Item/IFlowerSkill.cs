/*
 * Contract for an attacker that can plant a flower.
 */
using GARMERO.GameProgress;

namespace GARMERO.Item
{
    /// <summary>
    /// 种花技能
    /// </summary>
    public interface IFlowerSkill : IAttackAble
    {
        void UseFlower();
    }
}
