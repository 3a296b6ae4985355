/*
 * Hit contract: GetAttack takes DamageInfo, there is a settable DamageInfo property, and an
 * OnGetAttack event carries it.
 */
using System;

public interface IGetAttackAble
{
    DamageInfo DamageInfo { get; set; }
    event Action<DamageInfo> OnGetAttack;
    void GetAttack(DamageInfo damageInfo);
}
