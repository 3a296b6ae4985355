/*
 * Behavior-tree action that, at start, passes Speed as the direction to the object's IWalkAble
 * through TryGetInterfaceRunAction.
 */
using System;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using Action = BehaviorDesigner.Runtime.Tasks.Action;

[TaskCategory("Ai")]
public class AI_Action_SetMoveSpeed : Action
{
    public Vector3 Speed;

    public override void OnStart()
    {
        base.OnStart();

        gameObject.TryGetInterfaceRunAction<IWalkAble>(move =>
        {
            move.SetDirection(Speed);
        });


    }
}
