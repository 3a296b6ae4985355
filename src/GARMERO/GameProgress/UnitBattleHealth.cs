/*
 * Keeps a unit's hit points and death state. Init creates CurrentHealth from MaxHealth, Show
 * refills it and revives the unit, and Hide clears it and drops every subscriber. GetAttack only
 * records and announces a hit, while DoDelta changes health and calls Die at zero.
 */
using System;
using static MyTools;
using GARMERO.Data;
using UnityEngine;

namespace GARMERO.GameProgress
{
    /// <summary>
    /// 战斗健康单位处理
    /// </summary>
    public class UnitBattleHealth : UnitBase, IGetAttackAble, IDieAble,IHealth
    {
        [SerializeField] private int maxHealth;
        public int MaxHealth { get => maxHealth;
            set => maxHealth=value; }

        public bool IsDie { get; set; }

        public event Action<DamageInfo> OnDie;

        public event Action<DamageInfo> OnGetAttack;

        public DamageInfo DamageInfo { get; set; }
        
        /// <summary>
        /// 显示当前的血量，死亡时为0 
        /// </summary>
        public int CurrentHealthShow => CurrentHealth == null ? 0 : CurrentHealth.Value;

        public IntegerVariable CurrentHealth { get; set; }

      
        public override void Init()
        {
            base.Init();
            CurrentHealth=IntegerVariable.Create(MaxHealth);
        }

        public override void Show()
        {
            CurrentHealth.Value = MaxHealth;
            IsDie = false;
        }

        public override void Hide()
        {
            CurrentHealth.Clear();
            OnGetAttack = null;
            OnDie = null;
        }

        public void GetAttack(DamageInfo damageInfo)
        {
            if (IsDie)
                return;
            // Health is not changed here; damage is applied only through DoDelta.
            DamageInfo = damageInfo;
            OnGetAttack?.Invoke(damageInfo);

            Debug_M.Log($"UnitBattleHealth Force:{damageInfo.strenth}");
        }

        public void Die(DamageInfo damageInfo)
        {
            if (IsDie)
                return;
            //死亡后血量变为0
            CurrentHealth.Value=0;
            gameObject.RemoveAllBuff();
            // IsDie is set before OnDie fires, so handlers that call Die or DoDelta again return
            // early.
            IsDie = true;
            OnDie?.Invoke(damageInfo);
        }

        public void DoDelta(DamageInfo damage)
        {
            if (IsDie)
                return;
            // The clamp is 0 to 10000, not MaxHealth. For example, 30 health and 50 damage gives
            // -20, clamped to 0, which triggers Die, while a negative damage raises health up to
            // 10000.
            CurrentHealth.Value =
                MyMath.Clamp(CurrentHealth.Value - damage.damage, 0, 10000);
            if (CurrentHealth.Value <= 0)
            {
                Die(damage);
            }
        }


        public bool IsHealthEmpty()
        {
            return CurrentHealth.Value <= 0;
        }

        public bool IsFullHealth()
        {
            return CurrentHealth.Value == MaxHealth;
        }

        public void ResetHealth(int? maxHealth = null)
        {
            // Null keeps the current maximum. For example, ResetHealth(50) sets both maximum and
            // current health to 50 and leaves IsDie as it is.
            MaxHealth =  maxHealth == null ? MaxHealth : maxHealth.Value;
            CurrentHealth.Value = MaxHealth;
        }
    }
}
