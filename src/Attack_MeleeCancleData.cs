/*
 * Runs a melee swing as a pooled trigger that follows the hold point every fixed step. AttackStart
 * resets the cancel flag, shakes the camera, spawns effects and starts the Attacking loop. The
 * loop runs until the swing ends, an armor hit sets isCancle, or the Bullet token is cancelled.
 * Trigger hits go to OnTriggerTarget and OnHit. OnTriggerTarget deals directional damage with a
 * randomized force, and may set the flag and play a cancel animation.
 */
using UnityEngine;
using GARMERO;
using Cysharp.Threading.Tasks;
using GARMERO.Combat;
using TMPro;
using GARMERO.GameProgress;

/// <summary>
/// 取消近战数据
/// </summary>
[CreateAssetMenu(fileName = "Attack_MeleeCancleData", menuName = "GARMEROFrame/UnitData/Weapon/Attack_MeleeCancleData", order = 1)]
public class Attack_MeleeCancleData : AttackData<Attack_MeleeCancleData>, IMeleeAttack
{
    public TriggerData MeleeTriggerData;
    public float Force;
    public BulletImpactRuleData BulletImpactRuleData;
    public bool HitArmorBack;
    public string CancleAnimation;
    Vector3 _attackDiretion = new Vector3();
    /// <summary>
    /// Set only by OnTriggerTarget on an armor hit and read by the loop condition. It is reset in
    /// both InitAttack and AttackStart, so a reused asset starts each swing uncancelled.
    /// </summary>
    bool isCancle;
    /// <summary>
    /// Holds the attack point's position from the previous loop step. OnTriggerTarget measures the
    /// swing's movement from this position to get the knockback direction.
    /// </summary>
    Vector3 _beforeMeleePos;
    public override AttackData InitAttack(GameObject weapon, GameObject holder)
    {
        var baseData = base.InitAttack(weapon, holder);
        isCancle = false;
        return baseData;
    }
    public override void AttackStart()
    {
        base.AttackStart();
        isCancle = false;
        ShakeCamera();
        SpawnAttackFx_Sounds();
        // Forget starts the loop without awaiting it. Attacking runs synchronously up to its first
        // Yield, so the trigger already exists when AttackStart returns.
        Attacking().Forget();
    }
    /// <summary>
    /// The x component is negated, so the shake pushes the opposite way horizontally from this
    /// swing's direction while y and z are kept.
    /// </summary>
    protected override void ShakeCamera()
    {
        var direction = AttackPointTra.position - HoldPointTra.position;
        LogicSingleton<Logic_Camera>.Instance.ShakeCamera_ChangeValue(SelfData.ShakeCameraData, 0, new Vector3(-direction.x, direction.y, direction.z));
    }
    protected async UniTask Attacking()
    {
        _attackDiretion = AttackPointTra.position - HoldPointTra.position;
        Vector3 pointDir = _attackDiretion.normalized;
        // The facing argument is the sign of x, so pointDir.x = -0.6 gives -1 and 0 gives 1. Both
        // the attack and armor layers are in the mask so that armor can be hit and detected.
        ITriggerObj trigger = SelfData.MeleeTriggerData.CreateTrigger(HoldPointTra.position, (int)Mathf.Sign(pointDir.x),
            (LayerMask)(holder.ToolCombat().GetAttackLayerMask() | holder.ToolCombat().GetAttackArmorLayerMask()), $"{holder}" + ",AttackTrigger:");
        var distance = Vector2.Distance(AttackPointTra.position, HoldPointTra.position);
        // The box length equals the hold-to-attack distance, so points 1.5 apart give a 1.5 by 0.2
        // collider. The size is set only here, not inside the loop.
        trigger.SetCollderSize(new Vector3(distance, 0.2f, 0));
        trigger.SubTriggerCallBack(OnTriggerTarget);
        //用于生成攻击击中效果的
        trigger.SubTriggerCallBack(OnHit);
        // Gives OnTriggerTarget a reference point for hits that arrive before the first loop step
        // stores the attack point.
        _beforeMeleePos = HoldPointTra.transform.position;
        // Cancellation by the token makes Yield throw; the unsubscribe and pool return below run
        // on that path too.
        try
        {
            while (!isCancle && isAttacking && GlobalCancel.GetNotCancle(GlobalCancel.TockenType.Bullet))
            {
                _attackDiretion = AttackPointTra.transform.position - HoldPointTra.transform.transform.position;
                pointDir = _attackDiretion.normalized;
                trigger.GetGameObject().transform.position = HoldPointTra.transform.position;
                trigger.GetGameObject().transform.rotation = MyTools.Angle.RotateToDirection(trigger.GetGameObject().transform.rotation,pointDir);
                // Stored after the trigger has moved, so a hit on the next step measures how far
                // the attack point has travelled since this step.
                _beforeMeleePos = AttackPointTra.transform.position;
                await UniTask.Yield(PlayerLoopTiming.FixedUpdate, GlobalCancel.GetTocken(GlobalCancel.TockenType.Bullet));
            }
        }
        finally
        {
            trigger.UnSubTriggerCallBack(OnTriggerTarget);
            trigger.UnSubTriggerCallBack(OnHit);
            SelfData.MeleeTriggerData.BackToPool(trigger);
        }
    }

    void OnTriggerTarget(GameObject hit)
    {
        // The Vector2 casts drop z. A previous point (0,0) and a current point (0.3,0.4) give
        // (0.6,0.8). A point that has not moved gives a zero direction.
        var beforeDir = ((Vector2)AttackPointTra.position - (Vector2)_beforeMeleePos).normalized;
        float randomForce = SelfData.Force;
        // Scales the force to 70%–130% of the data value, so Force 10 gives 7 to 13.
        randomForce *= UnityEngine.Random.Range(0.7f, 1.3f);
        DamageInfo damageInfo = DamageInfo.Create(holder, null, SelfData.Damage, hit.transform.position, beforeDir, randomForce);
        GameEntry.CombatManager.DoDirectionAttack(ref damageInfo, HoldPointTra.position, SelfData.BulletImpactRuleData,out var hitObj);
        if (SelfData.HitArmorBack && hitObj != null)
            if (hitObj.TryGetInterface<IArmor>(out var armor))
            {
                // This only raises the flag. The loop exits at its next condition check, and the
                // finally block then returns the trigger to the pool.
                isCancle = true;
                // A null or empty animation name skips playback, but the cancel still applies.
                if(SelfData.CancleAnimation != null && SelfData.CancleAnimation.Length > 0)
                    holder.GetInterface<IPlayAnimation>().PlayAnimation(SelfData.CancleAnimation);
            } 
    }

}
