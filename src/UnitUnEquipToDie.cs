/*
 * Sets this object's own health to zero when it is unequipped. Unlike the other unequip
 * components, it fetches IEquipAble without a presence check.
 */
using GARMERO.Item;
using UnityEngine;

public class UnitUnEquipToDie : UnitBase
{
    public string describe = "";
    public override void Show()
    {
        gameObject.GetInterface<IEquipAble>().OnUnEquip += ToDie;
    }

    void ToDie(GameObject self, GameObject equiper)
    {
        // The health changed is this object's, not the equipper's; without IHealth nothing
        // happens.
        if (gameObject.TryGetInterface(out IHealth health))
        {
            health.CurrentHealth.Value = 0;
        }
    }

    public override void Hide()
    {
        gameObject.GetInterface<IEquipAble>().OnUnEquip -= ToDie;
    }
}
