/*
 * Equip takes an equiper and a Transform to attach to, and UnEquip takes nothing; each has a
 * matching event, and GetPoint returns a Transform by name.
 */
using System;
using UnityEngine;

/// <summary>
/// 可被装备的物体（武器、防具、花）
/// </summary>
public interface IEquipAble
{
    GameObject Equiper { get; }
    /// <summary>
    /// (装备自身, 装备者)
    /// </summary>
    event Action<GameObject, GameObject> OnEquip;
    event Action<GameObject, GameObject> OnUnEquip;
    void Equip(GameObject equiper, Transform point);
    void UnEquip();
    Transform GetPoint(string pointName);
}
