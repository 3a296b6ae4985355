/*
 * Wraps one unit and forwards its camp and attack-layer calls to the CombatManager singleton, with
 * that unit as the key; it keeps no other state.
 */
using GARMERO.Combat;
using UnityEngine;

/// <summary>
/// 把一个单位包起来，走 CombatManager 取阵营相关的设置
/// </summary>
public struct ToolCombat
{
    public GameObject Owner;

    public ToolCombat(GameObject owner)
    {
        Owner = owner;
    }

    public void SetCampType(CampType campType)
    {
        CombatManager.Instance.SetCampType(Owner, campType);
    }

    public LayerMask GetAttackLayerMask()
    {
        return CombatManager.Instance.GetAttackLayerMask(Owner);
    }

    public LayerMask GetAttackArmorLayerMask()
    {
        return CombatManager.Instance.GetAttackArmorLayerMask(Owner);
    }

    /// <summary>
    /// 攻击层加护甲层
    /// </summary>
    public LayerMask GetAllAttackLayerMask()
    {
        // The bitwise OR keeps any layer that is set in either mask.
        return GetAttackLayerMask() | GetAttackArmorLayerMask();
    }
}
