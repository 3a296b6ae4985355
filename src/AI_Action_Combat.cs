/*
 * Behavior-tree action that copies the IHaveTarget component's target into the shared variables on
 * every update and never finishes. With a target, it writes the distance, object, transform and
 * normalized direction into whichever shared variables are assigned. Without a target, or when the
 * task ends, Over clears them. Over also sets the distance to positive infinity so it reads as out
 * of any range.
 */
using System;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using GARMERO;
using GARMERO.GameProgress;
using Action = BehaviorDesigner.Runtime.Tasks.Action;

public class AI_Action_Combat : Action
{
    public SharedFloat DistanceTarget;
    public SharedGameObject InstanceTarget;
    public SharedTransform TransformTarget;
    public SharedVector3 DirectionTarget;
    private IHaveTarget _ihaveTarget;
    public override TaskStatus OnUpdate()
    {
        // Fetched lazily and cleared in Over, so the component is looked up again after each
        // combat ends.
        if (_ihaveTarget == null)
        {
            _ihaveTarget = gameObject.GetInterface<IHaveTarget>();
        }
        if (_ihaveTarget.GetTarget() != null)
        {
            Vector3 targetPos = _ihaveTarget.GetTarget().transform.position;
            Vector3 selfPos = transform.position;
            if (DistanceTarget != null)
            {
                float distance = Vector3.Distance(targetPos, selfPos);
                // When the positions fail the Z check in Game25DSetting, one unit is added so the
                // target reads as farther away; for example, 0.7 becomes 1.7.
                if (Setting<Game25DSetting>.Instance.IsInDistance_Z(targetPos, selfPos))
                {
                    DistanceTarget.Value = distance;
                }
                else
                {
                    DistanceTarget.Value = distance + 1;
                }

            }
            if (InstanceTarget != null)
                InstanceTarget.Value = _ihaveTarget.GetTarget();
            if (TransformTarget != null)
                TransformTarget.Value = _ihaveTarget.GetTarget().transform;
            if (DirectionTarget != null)
                DirectionTarget.Value = (targetPos - selfPos).normalized;
        }
        else
        {
            Over();
        }

        return TaskStatus.Running;
    }

    //战斗结束
    private void Over()
    {
        // DirectionTarget is left as it was; only the target object, transform and distance are
        // reset.
        if (InstanceTarget != null)
            InstanceTarget.Value = null;
        if (TransformTarget != null)
            TransformTarget.Value = null;
        if (DistanceTarget != null)
            DistanceTarget.Value = float.PositiveInfinity;
        _ihaveTarget = null;
    }
    public override void OnEnd()
    {
        base.OnEnd();
        Over();
    }

}
