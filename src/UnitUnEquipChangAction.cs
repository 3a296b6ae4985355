/*
 * While shown, raises the OnUnEquiped UnityEvent whenever this object's equip component reports an
 * unequip. Show subscribes and Hide unsubscribes, and nothing happens if the object has no
 * IEquipAble.
 */
using GARMERO.Item;
using UnityEngine;
using UnityEngine.Events;

public class UnitUnEquipChangAction : UnitBase
{
    public string describe = "";

    public UnityEvent OnUnEquiped;

    public override void Show()
    {
        if (gameObject.TryGetInterface(out IEquipAble equipAble))
        {
            equipAble.OnUnEquip += ChangAnimation;
        }
    }

    void ChangAnimation(GameObject self, GameObject equiper)
    {
        OnUnEquiped?.Invoke();
    }

    public override void Hide()
    {
        if (gameObject.TryGetInterface(out IEquipAble equipAble))
        {
            equipAble.OnUnEquip -= ChangAnimation;
        }
    }
}
