/*
 * Throws the held weapon. AttackStart removes the weapon from the bag and unequips it, then
 * BeginFly moves the weapon object each fixed step. The aim direction bends downward under
 * accumulated gravity. Two pooled triggers ride along: the attack trigger feeds OnAttack, and the
 * ground trigger feeds OnFindGround. Flight ends on a ground contact, when FlyTime elapses, or on
 * scene-token cancellation. ChargeShoot stores a charge value before starting, and BeginFly uses
 * it as a speed multiplier. Each hit lowers the flight speed.
 */
using UnityEngine;
using Cysharp.Threading.Tasks;
using GARMERO.Item;
using GARMERO.Combat;
using GARMERO.GameProgress;

/// <summary>
/// 投掷武器的攻击数据
/// </summary>
[CreateAssetMenu(fileName = "Attack_ThrowWeaponData", menuName = "GARMEROFrame/UnitData/UnitWeapon/Attack_ThrowWeaponData", order = 1)]
public class Attack_ThrowWeaponData : AttackData<Attack_ThrowWeaponData>, IChargeShootAble
{
    public float FlyTime = 4;
    public float FlySpeed = 20;
    public float Gravity = 9;
    public float MaxFallSpeed = 300; //最大下落速度
    public string GroundTriggerPointName = "GroundTriggerPoint";
    public string AttackTriggerPointName = "AttackTriggerPoint";
    public TriggerData AttackTrigger;
    public TriggerData AttackTriggerFindGround3D;
    public float MaxChargeSpeed = 2;
    public float Strenth;
    public BulletImpactRuleData BulletImpactRuleData;
    public bool IsThrough = true;
    [Range(0f, 1f)]
    public float ThroughProbilty = 1;
    public float HitReduceSpeed = 0.1f;
    /// <summary>
    /// Set by OnFindGround, or by OnAttack when the hit object is on a ground layer. It ends the
    /// flight loop at its next check.
    /// </summary>
    bool _isCancle;
    /// <summary>
    /// The holder is captured at InitAttack. After unequip, damage is still attributed to it, and
    /// its layers choose what the thrown weapon can hit.
    /// </summary>
    GameObject _preAttacker;
    /// <summary>
    /// Accumulates gravity each step and is clamped to 0..MaxFallSpeed. OnAttack can jump it
    /// straight to the maximum.
    /// </summary>
    float _verticalSpeed; //垂直下降合力速度
    /// <summary>
    /// Reset to 0 at InitAttack. Without a ChargeShoot call, BeginFly's clamp raises it to 0.3.
    /// </summary>
    float _chargeNormalize;
    /// <summary>
    /// A per-throw copy of FlySpeed, so the hit slowdown in OnAttack does not change the asset's
    /// value.
    /// </summary>
    float _flyspeed;

    public override AttackData InitAttack(GameObject weapon, GameObject holder)
    {
        AttackData data = base.InitAttack(weapon, holder);
        _isCancle = false;
        _preAttacker = holder;
        _verticalSpeed = 0;
        _chargeNormalize = 0;
        _flyspeed = SelfData.FlySpeed;
        return data;
    }
    public override void AttackStart()
    {
        base.AttackStart();
        SpawnAttackFx_Sounds();
        //Drop Item from bag
        try
        {
            // The catch logs and rethrows, so a failed removal stops AttackStart before BeginFly
            // starts and passes the exception to the caller.
            Weapon().ToolEquipment().RemoveFromBag().UnEquip();
        }
        catch (System.Exception e)
        {
            Debug_M.LogErr("移除背包物品失败:" + e.Message);
            throw;
        }
        BeginFly().Forget();
    }
    async UniTask BeginFly()
    {
        // The direction is taken once at launch. Afterwards only its y component changes, lowered
        // by gravity.
        var attackDir = (AttackPointTra.position - HoldPointTra.position).normalized;
        var self = Weapon();
        var beintime = Time.time;
        var attackTriggerPoint = self.GetInterface<IEquipAble>().GetPoint(SelfData.AttackTriggerPointName);
        var groundTriggerPoint = self.GetInterface<IEquipAble>().GetPoint(SelfData.GroundTriggerPointName);
        ITriggerObj trigger = SelfData.AttackTrigger.CreateTrigger(self.transform.position,
            1, _preAttacker.ToolCombat().GetAllAttackLayerMask(), $"{self}" + ":WeaponTrigger");
        trigger.SubTriggerCallBack(OnAttack);
        ITriggerObj groundTrigger = SelfData.AttackTriggerFindGround3D
         .CreateTrigger(self.transform.position, 1, CombatManager.GetGroundLayerMask(), $"{self}" + ":WeaponTrigger FindGround");
        groundTrigger.SubTriggerCallBack(OnFindGround);
        // For example, a charge of 0 gives 0.3, 1 gives 1, and 5 with MaxChargeSpeed 2 gives 2.
        var charge = Mathf.Clamp(_chargeNormalize, 0.3f, SelfData.MaxChargeSpeed);
        try
        {
            while (!_isCancle && (Time.time - beintime < SelfData.FlyTime) &&
            GlobalCancel.GetNotCancle(GlobalCancel.TockenType.NowScene))
            {
                // attackDir is never renormalized after its y drops, so the downward part grows
                // both the tilt and the length of each step.
                self.transform.position += attackDir * Time.deltaTime * _flyspeed * charge;
                // With Gravity 9 and a step of 0.02, the first step gives _verticalSpeed 0.18 and
                // lowers attackDir.y by 0.0036. Later steps lower it by more.
                _verticalSpeed += SelfData.Gravity * Time.deltaTime;
                _verticalSpeed = Mathf.Clamp(_verticalSpeed, 0, SelfData.MaxFallSpeed);
                attackDir.y -= _verticalSpeed * Time.deltaTime;
                // Atan2 turns the travel direction into a z angle, so the weapon points where it
                // moves. For example, (1,-1) gives -45°.
                float angle = Mathf.Atan2(attackDir.y, attackDir.x) * Mathf.Rad2Deg;
                var newAngle = new Vector3(0, 0, angle);
                self.transform.eulerAngles = newAngle;
                // The triggers are pinned each step to the named points on the weapon, so they
                // follow its movement and rotation.
                trigger.GetGameObject().transform.position = attackTriggerPoint.position;
                trigger.GetGameObject().transform.eulerAngles = newAngle;
                groundTrigger.GetGameObject().transform.position = groundTriggerPoint.position;
                // Cancellation by the scene token makes Yield throw; the cleanup below runs on that
                // path too.
                await UniTask.Yield(PlayerLoopTiming.FixedUpdate, GlobalCancel.GetTocken(GlobalCancel.TockenType.NowScene));
            }
        }
        finally
        {
            groundTrigger.UnSubTriggerCallBack(OnFindGround);
            trigger.UnSubTriggerCallBack(OnAttack);
            SelfData.AttackTriggerFindGround3D.BackToPool(groundTrigger);
            SelfData.AttackTrigger.BackToPool(trigger);
        }
    }
    /// <summary>
    /// 找到地面后，更改状态
    /// </summary>
    /// <param name="ground"></param>
    void OnFindGround(GameObject ground)
    {
        _isCancle = true;
    }
    /// <summary>
    /// 穿透攻击
    /// </summary>
    /// <param name="onhit"></param>
    void OnAttack(GameObject onhit)
    {
        // A ground-layer hit ends the flight, but damage is still applied to that object below.
        if (MyTools.HasLayer(CombatManager.GetGroundLayerMask(), onhit.gameObject.layer))
        {
            _isCancle = true;
        }
        // The damage direction comes from the attack data's current hold and attack points at hit
        // time, not from the weapon's flight vector.
        var attackDir = (AttackPointTra.position - HoldPointTra.position).normalized;
        DamageInfo damageInfo = DamageInfo.Create(_preAttacker, onhit, SelfData.Damage, onhit.transform.position,
            attackDir, SelfData.Strenth
        );
        //对穿
        ManagerBase<CombatManager>.Instance.DoDirectionAttack(ref damageInfo,Weapon().transform.position, SelfData.BulletImpactRuleData,out var hit);
        //穿透
        if (SelfData.IsThrough && Random.Range(0f, 1f) > SelfData.ThroughProbilty &&
            MyTools.HasLayer(_preAttacker.ToolCombat().GetAttackArmorLayerMask(), onhit.layer))
        {
            // Setting the fall speed to its maximum makes the next steps drop steeply. This
            // happens only when the roll exceeds ThroughProbilty on an armor layer. With 0.7 that
            // is about 30% of such hits; with 1 it never happens.
            _verticalSpeed = SelfData.MaxFallSpeed;
        }
        // Each hit subtracts HitReduceSpeed and keeps the result in 0.3..100. For example, 20
        // becomes 19.9 with the default 0.1.
        _flyspeed = Mathf.Clamp(_flyspeed - SelfData.HitReduceSpeed,0.3f,100);
    }
    /// <summary>
    /// 蓄力攻击：获得当前飞行速度
    /// </summary>
    /// <param name="chargeNormalize"></param>
    public void ChargeShoot(float chargeNormalize)
    {
        // Stored before AttackStart because BeginFly reads the value in its clamp, which runs
        // synchronously before the first Yield.
        _chargeNormalize = chargeNormalize;
        AttackStart();
    }

    public bool CanShoot()
    {
        // There is no ammo or cooldown check; a throw is always allowed.
        return true;
    }

    public void Reload()
    {
    }
}
