/*
 * Zombie skill that stops walking, plays the jump animation and sound, then moves the zombie along
 * a Bezier arc. The arc runs from the zombie's position to a point 3 units past the target, raised
 * by JumpHeight at the middle. Each frame it checks the horizontal distance to the target. Within
 * CatchDistance and on an attackable layer, it plays the catch animation, snaps to the target,
 * applies the buff and re-enables movement. The jump ends on Duration, death or cancellation.
 */
using System.Threading;
using Cysharp.Threading.Tasks;
using GARMERO.GameProgress;
using UnityEngine;

[CreateAssetMenu(fileName = "ZombieJumpAttack_Skill", menuName = "Skill/ZombieJumpAttack_Skill", order = 1)]
public class ZombieJumpAttack_Skill : SkillData
{
    public float JumpHeight = 2;

    public SoundData JumpSound;
    public float CatchDistance = 0.8f;
    public BuffData BuffData;
    public string CatchAnimation;

    public override async UniTask UseSkill(CancellationToken cancellationToken, HolderData holderData)
    {
        var walkAble = holderData.Holder.GetInterface<IWalkAble>();
        var ihaveTarget = holderData.Holder.GetInterface<IHaveTarget>();
        var playAnimation = holderData.Holder.GetInterface<IPlayAnimation>();
        var flipAble = holderData.Holder.GetInterface<IFlipAble>();
        var dieAble = holderData.Holder.GetInterface<IDieAble>();
        walkAble.DisableMovement();
        playAnimation.PlayAnimation("jumpup");
        var zombie = holderData.Holder.transform;
        var aimPos = ihaveTarget.GetTarget().transform;
        var aimLayerMask = holderData.Holder.ToolCombat().GetAttackLayerMask();
        JumpSound.PlaySound(zombie.position);
        var beginTime = Time.time;
        var startPos = zombie.position;
        var end = ihaveTarget.GetTarget().transform.position;
        var normalize = (end - startPos).normalized;
        // Overshooting by 3 units carries the arc past the target; a target 4 units to the right
        // gives an end point 7 units to the right.
        end += normalize * 3;
        flipAble.SetFace(Mathf.Sign(normalize.x));
        var midPoint = MyTools.GetBetweenPoint(startPos, end) + Vector3.up * JumpHeight;
        while (Time.time - beginTime < Duration && dieAble.IsDie == false)
        {
            var rate = (Time.time - beginTime) / Duration;
            zombie.position = MyTools.MyMath.GetBezierPoint_MidHight(rate, startPos, midPoint, end);
            if (Setting<Game25DSetting>.Instance.GetDistance_ExludeY(zombie.position, aimPos.position) < CatchDistance && MyTools.IsInLayerMask(aimLayerMask,
                    aimPos.gameObject.layer))
            {
                playAnimation.PlayAnimation(CatchAnimation);
                // The z offset falls between -0.2 and 0.2.
                walkAble.SetPosition(new Vector3(aimPos.position.x, aimPos.position.y, aimPos.position.z + Random.Range(-0.1f, 0.1f) * 2));
                ihaveTarget.GetTarget().AddBuff(BuffData);
                walkAble.EnableMovement();
                break;
            }

            await UniTask.Yield(PlayerLoopTiming.Update, cancellationToken);
        }

        await UniTask.CompletedTask;
    }
}
