/*
 * Weapon item asset that passes its UnitWeaponData to a UnitWeapon on the spawned logic object.
 */
using GARMERO;
using GARMERO.GameProgress;
using GARMERO.Item;
using UnityEngine;


[CreateAssetMenu( fileName = "ItemWeapon", menuName = "GARMEROFrame/Item/ItemWeapon", order = 1)]
public class ItemWeapon : ItemEquipment
{
    public UnitWeaponData WeaponData;

    public override void OnLogicInit(GameObject willspawnLogic)
    {
        base.OnLogicInit(willspawnLogic);
        UnitWeapon unitWeapon=willspawnLogic.GetComponent_C<UnitWeapon>();
        // An object without a UnitWeapon gets only the base setup.
        if (unitWeapon != null)
        {
            unitWeapon.unitWeaponData = WeaponData;
        }

    }
}
