/*
 * Makes an object wearable. Equip parents it to a point at zero local offset and rotation, then
 * puts on its skin. UnEquip detaches it to the scene root, drops the skin and tells every
 * IEquipAbleSlots on the former wearer to remove it.
 */
using GARMERO.Item;
using System;
using UnityEngine;

/// <summary>
/// 让物体可被装备：挂到装备者的部位上，卸下时放回世界并从装备者的装备槽里移除
/// </summary>
public class UnitEquipMent : UnitBase, IEquipAble, IActiveItemData
{
    public ActiveItemData ActiveData { get; set; }

    public GameObject Equiper { get; private set; }

    public event Action<GameObject, GameObject> OnEquip;
    public event Action<GameObject, GameObject> OnUnEquip;

    public override void Hide()
    {
        Equiper = null;
    }

    public void Equip(GameObject equiper, Transform point)
    {
        Equiper = equiper;
        transform.SetParent(point);
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        if (gameObject.TryGetInterface(out IWearSkin wearSkin))
        {
            wearSkin.SetWearer(equiper);
            wearSkin.Wear();
        }

        OnEquip?.Invoke(gameObject, equiper);
    }

    /// <summary>
    /// 没有装备者时什么也不做；装备槽也会在这里得知卸下
    /// </summary>
    public void UnEquip()
    {
        if (Equiper == null)
        {
            return;
        }

        var equiper = Equiper;
        // Equiper is cleared before the slots are told, so when RemoveItem calls UnEquip again the
        // early return ends the loop.
        Equiper = null;
        transform.SetParent(null);
        if (gameObject.TryGetInterface(out IWearSkin wearSkin))
        {
            wearSkin.Drop();
            // After the drop, the skin's wearer becomes the equipment itself.
            wearSkin.SetWearer(gameObject);
        }

        OnUnEquip?.Invoke(gameObject, equiper);
        foreach (var slots in equiper.GetInterfaces<IEquipAbleSlots>())
        {
            slots.RemoveItem(gameObject);
        }
    }

    /// <summary>
    /// 装备上的具名挂点，没有就用自身
    /// </summary>
    public Transform GetPoint(string pointName)
    {
        var point = transform.FindDeep(pointName);
        // A missing name falls back to the equipment's own transform, so this never returns null.
        return point == null ? transform : point;
    }
}
