/*
 * Defines the attack lifecycle used by weapons. A configured asset is copied with CloneAttackData
 * and bound to a weapon and holder by InitAttack. AttackStart or AttackShakeBegin then drives the
 * copy, and AttackShakeEnd finishes it by playing the cancel animation and starting a cooldown.
 * The generic subclass keeps the source asset in SelfData and reads distances, cooldown and
 * animation names through it rather than from the copy's own fields. Clear hands the copy back to
 * the ScriptableObjectManager.
 */
using UnityEngine;

namespace GARMERO.GameProgress
{
    public abstract class  AttackData : ScriptDataBase, IAttackAble
    {
        public abstract AttackData InitAttack(GameObject weapon, GameObject holder);


        public abstract void AttackShakeBegin();

        /// <summary>
        /// 开启攻击
        /// </summary>
        public abstract void AttackStart();

        /// <summary>
        /// 攻击被打断
        /// </summary>
        public abstract void AttackStop();
        
        public abstract void AttackShakeEnd();
        
        public abstract bool IsAttacking(bool isFull = true);
   
        /// <summary>
        /// 用来在短时间内控制攻击的时间
        /// </summary>
        /// <returns></returns>
        public abstract bool IsAttackCD();

        public abstract float GetAttackBeginDistance();
        public abstract float GetAttackDistance();
        /// <summary>
        /// The base version spawns a copy without setting SelfData; AttackData&lt;T&gt; overrides
        /// it to link the copy to its source.
        /// </summary>
        public virtual AttackData CloneAttackData(AttackData self)
        {
            return GameEntry.ScriptableObjectManager.Spawn<AttackData>(self);
        }
        
        public void Clear()
        {
            GameEntry.ScriptableObjectManager.Release<AttackData>(this);
        }
    }

    public abstract class AttackData<T> : AttackData where T : ScriptDataBase
    {
        public CameraShakeData ShakeCameraData;

        public FxData[] BeginAttackFx;
        public SoundData[] BeginAttackSounds;
        public SpawnFxPosType SpawnFxPosType;

        public int Damage;

        public BodyPointType AimPoint;
        public BodyPointType AttackPoint;
        public BodyPointType HoldPoint;

        /// <summary>
        /// 我们定义一个参数来控制开始攻击的距离 小于这个数字开始攻击
        /// </summary>
        public float AttackDistance;

        /// <summary>
        /// 控制距离有多少才开始攻击
        /// </summary>
        public float AttackBeginDistance;
        public float AttackCD;
        public string AttackAnimation = "toattack";
        public string CancleAttackAnimation="noattack";
        
        /// <summary>
        /// The source asset this copy was spawned from, set by CloneAttackData and read by the
        /// getters that cast it to AttackData&lt;T&gt;.
        /// </summary>
        public T SelfData;
        protected GameObject holder;
        protected GameObject weapon;

        protected IHaveTarget iHaveTarget;

        protected int currentUseCount;
        
        /// <summary>
        /// isFullAttacking covers the whole swing from AttackShakeBegin to AttackShakeEnd.
        /// isAttacking also drops on AttackStop, so an interruption ends the active phase without
        /// ending the swing or starting the cooldown.
        /// </summary>
        protected bool isFullAttacking;
        protected bool isAttacking;
        protected bool _isAttackCD;

        protected Transform AimPointTra;
        protected Transform AttackPointTra;
        protected Transform HoldPointTra;

        public GameObject Holder()
        {
            return holder;
        }

        public GameObject Weapon()
        {
            return weapon;
        }

        protected virtual string GetAttackAnimation()
        {
            return (SelfData as AttackData<T>).AttackAnimation;
        }

        protected virtual string GetCancleAttackAnimation()
        {
            return (SelfData as AttackData<T>).CancleAttackAnimation;
        }

        /// <summary>
        /// Needs InitAttack to have run first, because holder is null until then; the holder must
        /// expose IPlayAnimation.
        /// </summary>
        public override void AttackShakeBegin()
        {
            isFullAttacking = true;

            holder.GetInterface<IPlayAnimation>()
                .PlayAnimation(GetAttackAnimation());
        }

        /// <summary>
        /// isAttacking is set after AttackShakeBegin, so both flags are true once this returns.
        /// </summary>
        public override void AttackStart()
        {
            AttackShakeBegin();
            isAttacking = true;
        }


        public override void AttackStop()
        {
            isAttacking = false;
        }

        /// <summary>
        /// The cooldown flag stays set until TimeLineManager calls AttackReset once the source
        /// asset's AttackCD has passed.
        /// </summary>
        public override void AttackShakeEnd()
        {
            isAttacking = false;
            isFullAttacking = false;
            _isAttackCD = true;
            
            holder.GetInterface<IPlayAnimation>()
                .PlayAnimation(GetCancleAttackAnimation());
            Debug_M.Log($"取消攻击:{GetCancleAttackAnimation()}" );

            TimeLineManager.AddTimingAction((SelfData as AttackData<T>).AttackCD, AttackReset);
        }

        /// <summary>
        /// 用来保证每次攻击的有一定的调整时间
        /// </summary>
        protected virtual void AttackReset()
        {
            _isAttackCD = false;
        }

        /// <summary>
        /// Pass false to ask about the active phase only; the default asks whether any part of the
        /// swing is running.
        /// </summary>
        public override bool IsAttacking(bool isFull = true)
        {
            if (isFull)
            {
                return isFullAttacking;
            }
            else
            {
                return isAttacking;
            }
        }

        public override bool IsAttackCD()
        {
            return _isAttackCD;
        }

        public override float GetAttackDistance()
        {
            return (SelfData as AttackData<T>).AttackDistance;
        }

        public override float GetAttackBeginDistance()
        {
            return (SelfData as AttackData<T>).AttackBeginDistance;
        }

        protected virtual void OnHit(GameObject hit)
        {
        }


        /// <summary>
        /// The shake setting is read from the source asset, so a copy shakes only when that asset
        /// has data assigned.
        /// </summary>
        protected virtual void ShakeCamera()
        {
            var data = (SelfData as AttackData<T>)!;
            if (data.ShakeCameraData != null)
            {
                LogicSingleton<Logic_Camera>.Instance.ShakeCamera(data.ShakeCameraData);
            }
        }

        protected virtual void SpawnAttackFx_Sounds()
        {
            var data = (SelfData as AttackData<T>)!;

            // Direction from the hold point to the attack point, used to orient the effects in
            // both spawn modes.
            var direction = (AttackPointTra.position - HoldPointTra.position).normalized;

            // ShootPoint places effects at the attack point. Any other type places them on the
            // current target and skips them when there is no target, while sounds always play at
            // the attack point.
            if (data.SpawnFxPosType == SpawnFxPosType.ShootPoint)
            {
                data.BeginAttackFx.PlayFxes(AttackPointTra.position, direction, AttackPointTra);
                data.BeginAttackSounds.PlaySounds(AttackPointTra.position, 1, holder);
            }
            else
            {
                if (iHaveTarget.GetTarget() != null)
                {
                    data.BeginAttackFx.PlayFxes(iHaveTarget.GetTarget().transform.position, direction, AttackPointTra);
                }

                data.BeginAttackSounds.PlaySounds(AttackPointTra.position, 1, holder);
            }
        }

        public override AttackData InitAttack(GameObject weapon, GameObject holder)
        {
            this.holder = holder;
            this.weapon = weapon;

            //初始化所指点
            var data = (SelfData as AttackData<T>)!;
            // Each point is looked up in order: the holder's body point, then a child of the
            // weapon named after the enum value, then the weapon's own transform.
            AimPointTra = holder.GetInterface<IBodyPoint>().GetBodyPoint(data.AimPoint);
            if (AimPointTra == null)
            {
                AimPointTra = weapon.transform.FindDeep(data.AimPoint.ToString());
                if (AimPointTra == null)
                {
                    AimPointTra = weapon.transform;
                }
            }

            //初始化攻击点
            AttackPointTra = holder.GetInterface<IBodyPoint>().GetBodyPoint(data.AttackPoint);
            if (AttackPointTra == null)
            {
                AttackPointTra = weapon.transform.FindDeep(data.AttackPoint.ToString());
                if (AttackPointTra == null)
                {
                    AttackPointTra = weapon.transform;
                }
            }

            //初始化持有点
            HoldPointTra = holder.GetInterface<IBodyPoint>().GetBodyPoint(data.HoldPoint);
            if (HoldPointTra == null)
            {
                HoldPointTra = weapon.transform.FindDeep(data.HoldPoint.ToString());
                if (HoldPointTra == null)
                {
                    HoldPointTra = weapon.transform;
                }
            }

            // Cached for SpawnAttackFx_Sounds, which reads the target when effects are not spawned
            // at the shoot point.
            iHaveTarget = this.holder.GetInterface<IHaveTarget>();

            // Resetting the flags here lets a newly bound copy start idle and off cooldown.
            isFullAttacking = false;
            isAttacking = false;
            _isAttackCD = false;
            
            return this;
        }

        /// <summary>
        /// Links the copy to the asset it came from, so its getters return that asset's configured
        /// values.
        /// </summary>
        public override AttackData CloneAttackData(AttackData self)
        {
            AttackData<T> data = GameEntry.ScriptableObjectManager.Spawn<AttackData>(self) as AttackData<T>;
            data.SelfData = self as T;

            return data;
        }
    }
}
