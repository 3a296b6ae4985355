/*
 * A limb that can itself be attacked and passes each hit on to its zombie. It stores the damage
 * with the zombie as victim, raises OnGetAttack with the incoming info, then sends the stored info
 * to CombatManager.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

public class LimbTsfDamage_U : LimbBase,IGetAttackAble
{
    public DamageInfo DamageInfo { get; set; }
    public event Action<DamageInfo> OnGetAttack;

    public void GetAttack(DamageInfo damageInfo)
    {
        DamageInfo = damageInfo.ChangeVicitim(Zombie);
        OnGetAttack?.Invoke(damageInfo);
        GameEntry.CombatManager.DoAttack(DamageInfo);
    }
}
