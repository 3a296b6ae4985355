/*
 * Contract for attackers that fire with a charge amount, check readiness and reload.
 */
using GARMERO.GameProgress;

namespace GARMERO.Item
{
    /// <summary>
    /// 蓄力射击：chargeNormalize 为蓄力程度
    /// </summary>
    public interface IChargeShootAble : IAttackAble
    {
        void ChargeShoot(float chargeNormalize);
        bool CanShoot();
        void Reload();
    }
}
