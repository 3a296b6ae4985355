/*
 * Handles a zombie's equipment. Init caches the weapon slots, armor slots and death interface, and
 * must run before Show hooks their events. Each equipped item that can die gets EquipDie, which
 * takes it out of the bag, unequips it and calls BackToPool(2); unequipping removes that handler.
 * When the zombie dies, DropThing strips every weapon and armor: damaged items go back to the
 * pool, and the others are dropped at random and then pooled.
 */
using System.Linq;
using UnityEngine;

public class ZombieEquipmentUnEquipRule : UnitEquipmentUnEquipRule
{
    IWeaponSlots iWeaponSlots;
    IArmorSlots iArmorSlots;
    IDieAble    _dieAble;
    public override void Init()
    {
        base.Init();
        iWeaponSlots = gameObject.GetInterface<IWeaponSlots>();
        iArmorSlots = gameObject.GetInterface<IArmorSlots>();
        _dieAble    = gameObject.GetInterface<IDieAble>();
    }
    public override void Show()
    {
        _dieAble.OnDie          += DropThing;
        iWeaponSlots.OnOrderEquip += OnOrderEquip;
        iArmorSlots.OnOrderEquip  += OnOrderEquip;

        iWeaponSlots.OnOrderUnEquip += OnOrderUnEquip;
        iArmorSlots.OnOrderUnEquip  += OnOrderUnEquip;
    }

    private void OnOrderUnEquip(GameObject equip)
    {
        // Removes the handler added in OnOrderEquip, so an item that was taken off no longer
        // reacts to its own death.
        if (equip.TryGetInterface<IDieAble>(out var die))
        {
            die.OnDie -= EquipDie;
        }
    }

    private void OnOrderEquip(GameObject equip)
    {
        Debug_M.Log(gameObject.name + "装备了:" + equip.name);
        if (equip.TryGetInterface<IDieAble>(out var die))
        {
            Debug_M.Log(gameObject.name + "装备了 注册死亡:" + equip.name);

            die.OnDie += EquipDie;
        }
    }

    void EquipDie(DamageInfo damageInfo)
    {
        // Here vicitim is the equipment object that died.
        damageInfo.vicitim.ToolEquipment().RemoveFromBag().UnEquip().BackToPool(2);
        Debug_M.Log("装备死亡");
    }
    void DropThing(DamageInfo damageInfo)
    {
        // Goes through weapons first, then armor, in one pass.
        foreach (GameObject equip in iWeaponSlots.GetAllItem().Concat(iArmorSlots.GetAllItem()))
        {
            var toolEquipment = equip.ToolEquipment().RemoveFromBag().UnEquip();
            // Items without IHealth count as intact and go down the random-drop path.
            if (equip.TryGetInterface<IHealth>(out var health) && !health.IsFullHealth())
                toolEquipment.BackToPool(2);
            else
                toolEquipment.RandomDrop(out _).BackToPool();
        }
    }
    public override void Hide()
    {
    }
}
