/*
 * Death contract: a settable IsDie flag, a Die call taking DamageInfo, and an OnDie event carrying
 * DamageInfo.
 */
using System;

public interface IDieAble
{
    bool IsDie { get; set; }
    event Action<DamageInfo> OnDie;
    void Die(DamageInfo damageInfo);
}
