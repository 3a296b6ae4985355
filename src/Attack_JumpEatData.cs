/*
 * Melee attack that turns into a leap onto the target when the target is far enough away
 * horizontally and no cooldown is running. GetAttackAnimation and AttackShakeBegin apply the same
 * distance-and-cooldown test, and AttackShakeBegin starts Jump. Jump moves the holder along a
 * curve, starts the cooldown through TimeLineManager and ends the attack with the cancel
 * animation. Settings are read through SelfData.
 */
using Cysharp.Threading.Tasks;
using GARMERO.GameProgress;
using static MyTools;
using UnityEngine;
[CreateAssetMenu(fileName = "Attack_JumpEatData", menuName = "GameMain/Weapon/" + nameof(Attack_JumpEatData), order = 1)]
public class Attack_JumpEatData : Attack_MeleeCancleData
{
    public SoundData JumpSound;
    public float JumpTime;
    public float JumpHight = 7;
    public float JumpAttackCD = 3;
    public float JumpAttackBeginDistance = 2;
    public string JumpAttackAnimation = "tojumpeat";
    public string CancleJumpAttackAnimation = "nojumpeat";
    public RayData FindGround;
    /// <summary>
    /// Per-instance jump cooldown flag, set when a jump starts and cleared JumpAttackCD seconds
    /// after it lands.
    /// </summary>
    private bool _isJumpAttackCD = false;
    protected override string GetAttackAnimation()
    {
        // Only the x distance counts: with AttackBeginDistance 2, a target 5 units away sideways
        // picks the jump animation, and one 1.5 units away picks the normal one.
        if (Mathf.Abs(holder.GetInterface<IHaveTarget>().GetTarget().transform.position.x - holder.transform.position.x) > (SelfData as Attack_JumpEatData).AttackBeginDistance && !_isJumpAttackCD)
        {
            return JumpAttackAnimation;
        }
        else
        {
            return SelfData.AttackAnimation;
        }
    }
    /// <summary>
    /// The normalized argument is ignored; this just starts the attack.
    /// </summary>
    public virtual void MeleeAttackStart(float normalized)
    {
        AttackStart();
    }
    public override void AttackShakeEnd()
    {
        base.AttackShakeEnd();
        // The cancel-jump animation plays every time the attack shake ends, whether or not a jump
        // happened.
        holder.GetInterface<IPlayAnimation>().PlayAnimation((SelfData as Attack_JumpEatData).CancleJumpAttackAnimation);
        Debug_M.Log("取消攻击:" + (SelfData as Attack_JumpEatData).CancleJumpAttackAnimation);
    }
    public override void AttackShakeBegin()
    {
        base.AttackShakeBegin();
        if (Mathf.Abs(holder.GetInterface<IHaveTarget>().GetTarget().transform.position.x - holder.transform.position.x) > (SelfData as Attack_JumpEatData).AttackBeginDistance && !_isJumpAttackCD)
        {
            Jump().Forget();
            Debug_M.Log("Attack_JumpEatData 跳跃攻击");
        }
        Debug_M.Log("Attack_JumpEatData 普通攻击");
    }
    /// <summary>
    /// While the jump is cooling down, the holder must close to AttackDistance; otherwise it may
    /// start from JumpAttackBeginDistance.
    /// </summary>
    public override float GetAttackBeginDistance()
    {
        float dis = 0;
        if (_isJumpAttackCD)
        {
            dis = SelfData.AttackDistance;
        }
        else
        {
            dis = (SelfData as Attack_JumpEatData).JumpAttackBeginDistance;
        }
        return dis;
    }
    async UniTask Jump()
    {
        var walkAble = holder.GetInterface<IWalkAble>();
        var haveTarget = holder.GetInterface<IHaveTarget>();
        var faceable = holder.GetInterface<IFlipAble>();
        var dieable = holder.GetInterface<IDieAble>();
        var selfdata = SelfData as Attack_JumpEatData;
        // Movement is disabled at the start and again on every frame of the flight, so nothing
        // else can re-enable walking mid-air.
        walkAble.DisableMovement();
        GameObject zombie = holder.transform.gameObject;
        _isJumpAttackCD = true;
        selfdata.JumpSound?.PlaySound(zombie.transform.position);
        float beginTime = Time.time;
        Vector3 startPos = zombie.transform.position;

        //找落脚点
        selfdata.FindGround.Shoot3DGetNear(haveTarget.GetTarget().transform.position, out RayHitData hit);
        Vector3 end = hit.HitPoint;

        //实际跳跃
        Vector3 dir = (end - startPos).normalized;
        // Example: from (0,0,0) with a hit at (10,0,0), dir is (1,0,0) and end becomes (13,0,0).
        // With JumpHight 7, the curve's middle control point is (6.5,7,0).
        end += dir * 3;//跳得更远点
        faceable.SetFace(Mathf.Sign(dir.x));
        Vector3 height = MyTools.GetBetweenPoint(startPos, end, 0.5f) + Vector3.up * selfdata.JumpHight;
        // The flight lasts JumpTime seconds of scaled time and stops early if the holder dies; the
        // curve parameter runs from 0 toward 1.
        while ((Time.time - beginTime) < selfdata.JumpTime && !dieable.IsDie)
        {
            walkAble.DisableMovement();
            float normalizedHight = (Time.time - beginTime) / selfdata.JumpTime;
            zombie.transform.position = MyTools.MyMath.GetBezierPoint_MidHight(normalizedHight, startPos, height, end);
            await UniTask.Yield(PlayerLoopTiming.Update, GlobalCancel.GetTocken(GlobalCancel.TockenType.NowScene));
        }
        // The cooldown starts only after landing, so the jump is unavailable for the flight time
        // plus JumpAttackCD.
        TimeLineManager.AddTimingAction(selfdata.JumpAttackCD, () => { _isJumpAttackCD = false; });
        walkAble.EnableMovement();
        AttackShakeEnd();
    }


}
