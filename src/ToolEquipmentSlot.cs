/*
 * Works on a unit's IEquipAbleSlots. Exchange frees the new equipment's body part and returns the
 * old piece wrapped, so the caller can drop or pool it. SwitchWeapon cycles through the matching
 * equipment in the owner's bag, pools the current piece and spawns the next.
 */
using System;
using GARMERO.Item;
using UnityEngine;

/// <summary>
/// 装备槽上的操作：替换、按背包顺序切换
/// </summary>
public struct ToolEquipmentSlot
{
    public IEquipAbleSlots Slots;

    public ToolEquipmentSlot(IEquipAbleSlots slots)
    {
        Slots = slots;
    }

    /// <summary>
    /// 取下同部位的旧装备（交给 before），再装上新的
    /// </summary>
    public bool Exchange(GameObject equipment, out ToolEquipment before)
    {
        before = default;
        // Equipment without item data counts as BodyPointType.None, so it replaces whatever is
        // held in the None slot.
        var part = equipment.GetActiveItemData()?.BodyPointPart ?? BodyPointType.None;
        var old = Slots.GetEquipmentByBodyPoint(part);
        if (old != null)
        {
            Slots.RemoveItem(old);
            before = old.ToolEquipment();
        }

        return Slots.AppendItem(equipment);
    }

    /// <summary>
    /// 换成背包里该部位的下一件（dir 为 1 或 -1，循环），旧的回池
    /// </summary>
    public void SwitchWeapon(BodyPointType bodyPointType, int dir)
    {
        // The slots object is cast to Component, and the bag is read from that same GameObject.
        var owner = ((Component)Slots).gameObject;
        var current = Slots.GetEquipmentByBodyPoint(bodyPointType);
        var currentData = current == null ? null : current.GetActiveItemData();
        var candidates = Array.FindAll(owner.GetInterface<IItemBag>().GetAllItem(), item => item != null && item.BodyPointPart == bodyPointType && item.ItemData is ItemEquipment);
        if (candidates.Length == 0)
        {
            return;
        }

        int index = Array.IndexOf(candidates, currentData);
        // If the current item is not among the candidates, start at the first one (dir > 0) or the
        // last one. Otherwise step and wrap: with 3 candidates, index 0 and dir -1 give ((-1 % 3)
        // + 3) % 3 = 2.
        index = index < 0 ? (dir > 0 ? 0 : candidates.Length - 1) : ((index + dir) % candidates.Length + candidates.Length) % candidates.Length;
        var next = candidates[index];
        if (next == currentData)
        {
            return;
        }

        if (current != null)
        {
            Slots.RemoveItem(current);
            current.ToolEquipment().BackToPool();
        }

        var go = next.ItemData.CreateLogicGo(owner.transform.position, next);
        // If the slot refuses the new object, it is sent back to the pool.
        if (!Slots.AppendItem(go))
        {
            go.ToolEquipment().BackToPool();
        }
    }
}

public static class ToolEquipmentSlotExtension
{
    public static ToolEquipmentSlot ToolEquipmentSlot(this IEquipAbleSlots slots)
    {
        return new ToolEquipmentSlot(slots);
    }
}
