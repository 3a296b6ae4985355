/*
 * Weapon slot set that adds the first equipment and one attack of a requested IAttackAble type.
 */
using GARMERO.GameProgress;
using UnityEngine;

public interface IWeaponSlots : IEquipAbleSlots
{
    GameObject GetFirstEquipment();
    T GetAttackByType<T>() where T : class, IAttackAble;
}
