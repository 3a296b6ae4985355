/*
 * Behavior-tree action that never finishes. Each update it drops the current target once that
 * target is farther than DisengageDistance, unless either of the two player-targeting buffs is
 * present.
 */
using System;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using GARMERO.GameProgress;
using Action = BehaviorDesigner.Runtime.Tasks.Action;

[TaskCategory("Ai")]
public class AI_Action_Check_DisengageDistance : Action
{
    public float DisengageDistance = 17f;
    private IHaveTarget _ihaveTarget;

    public override void OnStart()
    {
        base.OnStart();
        _ihaveTarget = gameObject.GetInterface<IHaveTarget>();
    }

    public override TaskStatus OnUpdate()
    {
        // Example: with the default 17 and neither buff present, a target 18 units away is cleared
        // and one 16 units away is kept.
        if (_ihaveTarget.GetTarget() && !gameObject.HasBuff(BuffType.Buff_TargetIsPlayerForever) && !gameObject.HasBuff(BuffType.Buff_TargetIsPlayer) && Vector3.Distance(transform.position, _ihaveTarget.GetTarget().transform.position) > DisengageDistance)
        {
            _ihaveTarget.SetTarget(null);
        }
        return TaskStatus.Running;
    }

}
