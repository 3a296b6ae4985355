/*
 * Behavior-tree action that disables the object's IFlyAble movement on update and succeeds at
 * once.
 */
using System;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using Action = BehaviorDesigner.Runtime.Tasks.Action;

[TaskCategory("Ai/BoolAnimation/Fly")]
public class Ai_Action_CloseFly : Action {



    public override TaskStatus OnUpdate() {

        gameObject.GetInterface<IFlyAble>().DisableMovement();

        return TaskStatus.Success;
    }
}
