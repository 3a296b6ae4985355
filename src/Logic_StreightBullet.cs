/*
 * Flies a straight bullet. The data must be a Bullet_StreightData, and SetPoint, SetDirection and
 * AddSpeed configure the bullet before BeginFly places it at the shoot point. Each fixed step,
 * until it is cancelled or Duration passes, the bullet applies directional damage at its position.
 * An armor hit cancels it, as can a random roll on any other hit. A ray from the hold point toward
 * the bullet then looks for DefaultLayerMask obstacles. On a ray hit, the bullet stops, plays
 * impact effects and pushes an airborne shooter; otherwise it moves. The bullet then returns to
 * the pool.
 */
using UnityEngine;
using GameMain;
using Object = UnityEngine.Object;
using GARMERO;
using Cysharp.Threading.Tasks;
using GARMERO.Bullet;
using System;
using GARMERO.Combat;
using Selrinor;

/// <summary>
/// 直线子弹脚本
/// </summary>
public class Logic_StreightBullet : Logic_BulletBase,IBulletOnHit,IBulletShootPoint,IBulletDirection,IBulletSpeedAdditive
{
    /// <summary>
    /// Set by AddSpeed and added to the data speed once, when flight starts.
    /// </summary>
    float _additiveSpeed;
    /// <summary>
    /// hold点
    /// </summary>
    Transform _holdPos;
    /// <summary>
    /// 射击点
    /// </summary>
    Transform _shootPos;
    /// <summary>
    /// 瞄准点
    /// </summary>
    Transform _aimPos;
    /// <summary>
    /// 射击方向
    /// </summary>
    Vector3 _shootDiretion;
    /// <summary>
    /// 击中时的回调方法
    /// </summary>
    Action<GameObject> _onHit;
    /// <summary>
    /// 直线子弹数据
    /// </summary>
    Bullet_StreightData _streightData;

    /// <summary>
    /// Recomputed at each flight start from the shooter's attack layers plus the data's
    /// DefaultLayerMask.
    /// </summary>
    LayerMask _attackLayerMask;
    public override void SetBulletDefault(BulletData bulletData)
    {
        base.SetBulletDefault(bulletData);
        // The cast throws if the data is any other BulletData type.
        _streightData = (Bullet_StreightData)bulletData;
    }
    /// <summary>
    /// The position is set before the base starts the fly task, whose first step runs at once.
    /// SetPoint must have supplied the shoot point before this call.
    /// </summary>
    public override void BeginFly(GameObject shooter) {
        transform.position = _shootPos.position;
        base.BeginFly(shooter);
    }
    protected override async UniTask FlyingStrategy()
    {
        _attackLayerMask = shooter.ToolCombat().GetAttackLayerMask();
        _attackLayerMask = _streightData.DefaultLayerMask | _attackLayerMask;
        //射击声音
        float _arriveTime = Time.time + _streightData.Duration;
        _streightData.ShootSound.PlaySound(shooter.transform.position, 1, shooter);
        // The speed is fixed for the whole flight. For example, Speed 20 with AddSpeed 5 gives 25
        // units per second.
        var endSpeed = _streightData.Speed + _additiveSpeed;
        // The tag stays "UnKnown" unless the ray finds an obstacle.
        string hitObjTag = "UnKnown";
        var bulletRender = gameObject;
        //后一步的值
        var afterVec = bulletRender.transform.position;
        while (!IsCancle && (Time.time < _arriveTime))
        {
            // The ray length equals the distance from the hold point to the bullet, so the ray
            // covers the whole path travelled so far.
            var nearPlaneDis = Vector2.Distance(bulletRender.transform.position, _holdPos.position);
            DamageInfo damageInfo = DamageInfo.Create(
                        shooter,
                        null,
                        _streightData.Damage,
                        bulletRender.transform.position,
                        _shootDiretion,
                        _streightData.Force,
                        _streightData.AttackFrame
                    );
            // Both a successful attack and a non-null hit object are required before the cancel
            // rules apply.
            if (CombatManager.Instance.DoDirectionAttack(ref damageInfo,_holdPos.position, _streightData.BulletImpactRuleData, out var hit) && hit != null)
            {
                if (hit.TryGetInterface<IArmor>(out var armor))
                {
                    Cancel();
                }
                else
                {
                    // With the default 0.6, about 60% of non-armor hits end the bullet.
                    if (UnityEngine.Random.Range(0f, 1f) < (_streightData.RandomDisapper))
                        Cancel();
                }
            }
            // The ray tests only the data's DefaultLayerMask, not the shooter's attack layers.
            if (_streightData.ShootAim.Shoot3DGetNear(_holdPos.position, out var hitdata,
                _bulletData.DefaultLayerMask, _shootDiretion,
                nearPlaneDis, null))
            {
                Cancel();
                hitObjTag = hitdata.HitObj.tag;
                afterVec = hitdata.HitPoint;
                _streightData.BulletImpactRuleData.PlayFx_Sound(afterVec, _shootDiretion, hitObjTag);
                //子弹碰到地面
                if (shooter.TryGetInterface<IJumpAble>(out var jumpOut))
                {
                    if (!jumpOut.IsOnGround())
                    {
                        // The recoil flips y and reverses and scales x. A shot direction of
                        // (0.6,-0.8) gives a push of (-0.18,0.8). It applies only when the shooter
                        // is airborne.
                        Vector3 attackVec = _shootDiretion;
                        attackVec.y *= -1;
                        attackVec.x *= -0.3f;
                        if (shooter.TryGetInterface<IGetForceAble>(out var force))
                        {
                            force.GetForce(new DamageInfo()
                            {
                                strenth = _streightData.ShooterForce,
                                direction = attackVec
                            });
                        }
                    }
                }
            }
            else
            {
                // The bullet moves only when the ray finds nothing, so a blocked bullet stays
                // where it is for its final step.
                bulletRender.transform.position += Time.deltaTime * endSpeed * _shootDiretion;
            }
            await UniTask.Yield(PlayerLoopTiming.FixedUpdate, GlobalCancel.GetTocken(GlobalCancel.TockenType.Bullet));
        }
        ManagerBase<BulletManager>.Instance.BulletToPool(bulletRender);
    }
    public void SetOnHit(Action<GameObject> onHit)
    {
        _onHit = onHit;
    }

    public void SetPoint(Transform shootPos, Transform holdPos = null, Transform aimPos = null)
    {
        _holdPos = holdPos;
        _shootPos = shootPos;
        _aimPos = aimPos;
    }
    public void SetDirection(Vector3 direction)
    {
        // Normalizing makes the speed mean units per second. A zero input stays zero, so the
        // bullet never moves.
        _shootDiretion = direction.normalized;
    }

    public void AddSpeed(float speed)
    {
        _additiveSpeed = speed;
    }
}
