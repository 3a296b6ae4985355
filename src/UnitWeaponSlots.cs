/*
 * Weapon slots that go through equipment in the order GetAllItem returns it, and give the first
 * attack of the requested type from the first weapon that offers one, or null.
 */
using GARMERO.GameProgress;
using UnityEngine;

/// <summary>
/// 武器槽：按装备顺序找第一件武器的攻击方式
/// </summary>
public class UnitWeaponSlots : UnitEquipAbleSlots, IWeaponSlots
{
    public GameObject GetFirstEquipment()
    {
        var all = GetAllItem();
        return all.Length > 0 ? all[0] : null;
    }

    public T GetAttackByType<T>() where T : class, IAttackAble
    {
        foreach (var equipment in GetAllItem())
        {
            if (equipment.TryGetInterface(out IWeaponAble weaponAble))
            {
                var attacks = weaponAble.GetAttack<T>();
                // A null or empty array moves on to the next piece of equipment.
                if (attacks is { Length: > 0 })
                {
                    return attacks[0];
                }
            }
        }

        return null;
    }
}
