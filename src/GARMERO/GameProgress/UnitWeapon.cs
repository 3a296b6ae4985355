/*
 * Gives an equipped weapon its attacks. Show subscribes to the equip events and Hide removes them.
 * On each equip the previous attack copies are released, and every template in unitWeaponData is
 * copied and bound with this object as the weapon and the equipper as the holder. GetAttack and
 * GetIntefaceByIndex then search those copies by type.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GARMERO.GameProgress
{
    [RequireComponent(typeof(UnitEquipMent))]
    [RequireComponent(typeof(CombatInfo))]
    public class UnitWeapon : UnitBase, IWeaponAble
    {
        public UnitWeaponData unitWeaponData;
        AttackData[] _attackDatas;

        public override void Show()
        {
            gameObject.GetInterface<IEquipAble>().OnEquip += OnEquip;
            gameObject.GetInterface<IEquipAble>().OnUnEquip += OnUnEquip;
        }

        public override void Hide()
        {
            gameObject.GetInterface<IEquipAble>().OnEquip -= OnEquip;
            gameObject.GetInterface<IEquipAble>().OnUnEquip -= OnUnEquip;
        }

        #region method

        private void OnEquip(GameObject self, GameObject equiper)
        {
            // Releasing before copying lets each equip start with fresh copies instead of keeping
            // ones bound to an earlier holder.
            DropAttack();
            InitAttackData();
        }

        private void OnUnEquip(GameObject self, GameObject equiper)
        {
        }

        /// <summary>
        /// 清空当前攻击方式
        /// </summary>
        private void DropAttack()
        {
            if (_attackDatas != null)
            {
                for (int i=0;i<_attackDatas.Length;i++)
                {
                    if (_attackDatas[i] != null)
                    {
                        _attackDatas[i].Clear();
                    }
                }
            }
        }

        /// <summary>
        /// 初始化需要的攻击方式
        /// </summary>
        private void InitAttackData()
        {
            _attackDatas = new AttackData[unitWeaponData.NeedAttacks.Length];
            for (int i = 0; i < unitWeaponData.NeedAttacks.Length; i++)
            {
                AttackData preData = unitWeaponData.NeedAttacks[i];
                AttackData data = preData.CloneAttackData(preData);

                // AttackData<T>.InitAttack returns the copy itself, so the array holds the bound
                // copies rather than the templates.
                _attackDatas[i] = data.InitAttack(gameObject, gameObject.GetInterface<IEquipAble>().Equiper);
            }
        }

        public T[] GetAttack<T>() where T : class, IAttackAble
        {
            List<T> list = new();

            // Before the first equip there is nothing to search and null is returned; after it, an
            // empty array means no attack is a T.
            if (_attackDatas == null)
            {
                Debug_M.Log("_attackDatas is null");
                return null;
            }

            foreach (var data in _attackDatas)
            {
                T value = data as T;
                if (value != null)
                {
                    list.Add(value);
                }
            }

            return list.ToArray();
        }

        public T GetIntefaceByIndex<T>(int index = 0) where T : class, IInterface
        {
            if (_attackDatas != null)
            {
                // Returns the first attack that is a T, scanning in template order.
                for (int i = 0; i < _attackDatas.Length; i++)
                {
                    T value = _attackDatas[i] as T;
                    if (value != null)
                    {
                        return value;
                    }
                }
            }

            return null;
        }

        #endregion
    }
}
