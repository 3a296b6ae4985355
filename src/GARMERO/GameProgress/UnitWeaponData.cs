/*
 * Asset listing the attack templates that UnitWeapon copies and binds each time its weapon is
 * equipped.
 */
using UnityEngine;

namespace GARMERO.GameProgress
{
    /// <summary>
    /// 当前武器的数据
    /// </summary>
    [CreateAssetMenu(fileName = "WeaponData_", menuName = "GARMEROFrame/UnitData/Weapon/UnitWeaponData", order = 1)]
    public class UnitWeaponData : ScriptDataBase
    {
        public AttackData[] NeedAttacks;
    }
}
