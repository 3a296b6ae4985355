/*
 * Abstract slot holder that keeps one equipment object per body part. AppendItem records the
 * object, marks its item data as equipped, adds that data to the bound Inventory if it is missing,
 * and has the equipment attach itself to the matching body point. RemoveItem reverses each of
 * these steps. Show drops the inventory binding, so BindData must be called after Show. Hide
 * forgets all equipment and listeners.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARMERO.Data;
using UnityEngine;

/// <summary>
/// 装备槽：每个身体部位一件。装上时挂到该部位并记入绑定的装备栏（IsEquiped），卸下时反过来
/// </summary>
public abstract class UnitEquipAbleSlots : UnitBase, IEquipAbleSlots
{
    private readonly Dictionary<BodyPointType, GameObject> _equipments = new Dictionary<BodyPointType, GameObject>();
    private Inventory _inventory;

    public event Action<GameObject> OnOrderEquip;
    public event Action<GameObject> OnOrderUnEquip;

    public override void Show()
    {
        _inventory = null;
    }

    /// <summary>
    /// 订阅者在每次 Show 时重新订阅
    /// </summary>
    public override void Hide()
    {
        _equipments.Clear();
        OnOrderEquip = null;
        OnOrderUnEquip = null;
    }

    public void BindData(Inventory data)
    {
        _inventory = data;
    }

    /// <summary>
    /// 部位已被占用或物体不可装备时失败
    /// </summary>
    public bool AppendItem(GameObject equipment)
    {
        if (equipment == null || !equipment.TryGetInterface(out IEquipAble equipAble))
        {
            return false;
        }

        var data = equipment.GetActiveItemData();
        // Equipment without item data goes into the None slot, so only one such object fits at a
        // time.
        var part = data?.BodyPointPart ?? BodyPointType.None;
        if (GetEquipmentByBodyPoint(part) != null)
        {
            return false;
        }

        _equipments[part] = equipment;
        if (data != null)
        {
            data.IsEquiped = true;
            if (_inventory != null && !_inventory.GetInventory.Contains(data))
            {
                _inventory.GetInventory.AddItem(data);
            }
        }

        var point = gameObject.TryGetInterface(out IBodyPoint bodyPoint) ? bodyPoint.GetBodyPoint(part) : null;
        // Without an IBodyPoint, or when it finds no matching point, the equipment hangs on the
        // slot object's own transform.
        equipAble.Equip(gameObject, point == null ? transform : point);
        OnOrderEquip?.Invoke(equipment);
        return true;
    }

    public bool RemoveItem(GameObject equipment)
    {
        var entry = _equipments.FirstOrDefault(p => p.Value == equipment);
        // A default KeyValuePair has a null Value, which marks an object that is not held here.
        if (entry.Value == null)
        {
            return false;
        }

        _equipments.Remove(entry.Key);
        var data = equipment.GetActiveItemData();
        if (data != null)
        {
            data.IsEquiped = false;
            _inventory?.GetInventory.RemovedItem(data);
        }

        // With UnitEquipMent, UnEquip calls back into RemoveItem. Because the entry was removed
        // above, that inner call returns false instead of repeating these steps.
        equipment.GetInterface<IEquipAble>().UnEquip();
        OnOrderUnEquip?.Invoke(equipment);
        return true;
    }

    public GameObject GetEquipmentByBodyPoint(BodyPointType bodyPointType)
    {
        return _equipments.TryGetValue(bodyPointType, out var equipment) ? equipment : null;
    }

    public GameObject[] GetAllItem()
    {
        return _equipments.Values.ToArray();
    }
}
