/*
 * Slot set bound to Inventory data through IBindData. AppendItem and RemoveItem report success as
 * a bool, lookups go by BodyPointType or return all items, and two order events pass a GameObject.
 */
using System;
using GARMERO.Data;
using UnityEngine;

/// <summary>
/// 角色身上的一组装备槽，每个部位一件
/// </summary>
public interface IEquipAbleSlots : IBindData<Inventory>
{
    event Action<GameObject> OnOrderEquip;
    event Action<GameObject> OnOrderUnEquip;
    bool AppendItem(GameObject equipment);
    bool RemoveItem(GameObject equipment);
    GameObject GetEquipmentByBodyPoint(BodyPointType bodyPointType);
    GameObject[] GetAllItem();
}
