using GARMERO.Item;
using UnityEngine;

/// <summary>
/// Wraps an equipment object so it can be taken off, dropped and pooled in a chain; an empty
/// wrapper (no equipment) does nothing.
/// </summary>
public struct ToolEquipment
{
    public GameObject equipment;

    public ToolEquipment(GameObject equipment)
    {
        this.equipment = equipment;
    }

    GameObject Equiper => equipment != null && equipment.TryGetInterface<IEquipAble>(out var equipAble) ? equipAble.Equiper : null;

    /// <summary>
    /// Takes the equipment off whoever wears it (its slot lets it go too).
    /// </summary>
    public ToolEquipment UnEquip()
    {
        if (equipment != null && equipment.TryGetInterface<IEquipAble>(out var equipAble))
        {
            equipAble.UnEquip();
        }
        return this;
    }

    /// <summary>
    /// Removes the equipment's item from the wearer's bag; call it before UnEquip, while the
    /// wearer is still known.
    /// </summary>
    public ToolEquipment RemoveFromBag()
    {
        var equiper = Equiper;
        if (equiper != null && equiper.TryGetInterface<IItemBag>(out var bag))
        {
            bag.RemoveByItem(equipment.GetActiveItemData());
        }
        return this;
    }

    /// <summary>
    /// With the item's DropChance, drops its item as a ground pickup where the equipment is.
    /// </summary>
    public ToolEquipment RandomDrop(out GameObject groundItem)
    {
        groundItem = null;
        var data = equipment != null ? equipment.GetActiveItemData() : null;
        if (data != null && data.ItemData is ItemEquipment item && Random.value < item.DropChance)
        {
            groundItem = item.CreateGroundItem(equipment.transform.position, data);
        }
        return this;
    }

    public void BackToPool(float? delay = null)
    {
        if (equipment != null)
        {
            ManagerBase<LogicManager>.Instance.BackToLogicPool(equipment, delay);
        }
    }
}

public static class ToolEquipmentExtension
{
    public static ToolEquipment ToolEquipment(this GameObject equipment)
    {
        return new ToolEquipment(equipment);
    }
}
