/*
 * Marks weapon slots as flower slots; all behaviour is inherited from UnitWeaponSlots.
 */
using GARMERO.GameProgress;
using GARMERO.Item;

using UnityEngine;

public interface IFlowerSlot : IWeaponSlots { }

public class UnitFlowerSlot : UnitWeaponSlots, IFlowerSlot
{

}
