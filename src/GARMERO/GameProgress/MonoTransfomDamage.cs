/*
 * Lets a separate object take hits on behalf of a parent. At Awake it finds the parent's health,
 * death and hit handlers, and every property, method and event here forwards to them, so damage,
 * health queries and subscriptions all act on the parent. Update copies the parent's layer each
 * frame, so this object stays on the same layer.
 */
using System;
using GARMERO.Data;
using static MyTools;
using UnityEngine;

namespace GARMERO.GameProgress
{
    public class MonoTransfomDamage:MonoBehaviour,IHealth,IDieAble,IGetAttackAble
    {
        [SerializeField] private GameObject Parent;
        private IHealth _ihealth;
        private IDieAble _dieAble;
        private IGetAttackAble _getAttackAble;

        /// <summary>
        /// Subscribing here subscribes to the parent's event, which raises it.
        /// </summary>
        public event Action<DamageInfo> OnDie
        {
            add => _dieAble.OnDie += value;
            remove => _dieAble.OnDie -= value;
        }
        /// <summary>
        /// As with OnDie, subscriptions land on the parent's event, so handlers see hits raised by
        /// the parent as well as those routed through here.
        /// </summary>
        public event Action<DamageInfo> OnGetAttack
        {
            add => _getAttackAble.OnGetAttack += value;
            remove => _getAttackAble.OnGetAttack -= value;
        }

        /// <summary>
        /// Parent must be assigned in the inspector and must carry all three interfaces; members
        /// used before Awake have nothing to forward to.
        /// </summary>
        private void Awake()
        {
            _ihealth = Parent.GetInterface<IHealth>();
            _dieAble = Parent.GetInterface<IDieAble>();
            _getAttackAble = Parent.GetInterface<IGetAttackAble>();
        }
        public int MaxHealth
        {
            get => _ihealth.MaxHealth;
            set => _ihealth.MaxHealth = value;
        }

        public IntegerVariable CurrentHealth
        {
            get => _ihealth.CurrentHealth;
            set => _ihealth.CurrentHealth = value;
        }

        public void DoDelta(DamageInfo dealta)
        {
            _ihealth.DoDelta(dealta);
        }

        public bool IsHealthEmpty()
        {
            return _ihealth.IsHealthEmpty();
        }

        public bool IsFullHealth()
        {
            return _ihealth.IsFullHealth();
        }

        public void ResetHealth(int? maxHealth = null)
        {
            _ihealth.ResetHealth(maxHealth);
        }

        public bool IsDie
        {
            get => _dieAble.IsDie;
            set => _dieAble.IsDie = value;
        }

        public void Die(DamageInfo damageInfo)
        {
            _dieAble.Die(damageInfo);
        }

        public DamageInfo DamageInfo
        {
            get => _getAttackAble.DamageInfo;
            set => _getAttackAble.DamageInfo = value;
        }

        public void GetAttack(DamageInfo damageInfo)
        {
            // The hit is forwarded first, so the log runs after the parent has handled it.
            _getAttackAble.GetAttack(damageInfo);
            Debug_M.Log("伤害转移收到伤害");
        }

        private void Update()
        {
            gameObject.layer = Parent.layer;
        }
    }
}
