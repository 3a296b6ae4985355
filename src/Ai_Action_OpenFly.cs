/*
 * Behavior-tree action that enables fly or walk movement according to MoveType and succeeds at
 * once. Any other MoveType value enables nothing.
 */
using System;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

using Action = BehaviorDesigner.Runtime.Tasks.Action;

[TaskCategory("Ai/BoolAnimation/Fly")]
public class Ai_Action_OpenFly : Action
{
    public MoveType MoveType;
    public override TaskStatus OnUpdate()
    {

        if (MoveType == MoveType.Fly)
            gameObject.GetInterface<IFlyAble>().EnableMovement();

        if (MoveType == MoveType.Walk)
            gameObject.GetInterface<IWalkAble>().EnableMovement();



        return TaskStatus.Success;
    }
}
