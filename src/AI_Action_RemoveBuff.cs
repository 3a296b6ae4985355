/*
 * Behavior-tree action that removes the buff of type BuffName from its own object at start and
 * succeeds on the first update.
 */
using System;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using Action = BehaviorDesigner.Runtime.Tasks.Action;



[TaskCategory("Ai")]
public class AI_Action_RemoveBuff : Action
{
    public BuffType BuffName;
    public override void OnStart()
    {
        gameObject.RemoveBuff(BuffName);
    }

    public override TaskStatus OnUpdate()
    {
        return TaskStatus.Success;
    }
}
