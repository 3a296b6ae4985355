/*
 * Returns the attacks of type T as an array, or one IInterface by index, which defaults to 0.
 */
using GARMERO.GameProgress;

public interface IWeaponAble
{
    T[] GetAttack<T>() where T : class, IAttackAble;
    T GetIntefaceByIndex<T>(int index = 0) where T : class, IInterface;
}
