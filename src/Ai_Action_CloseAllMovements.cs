/*
 * Behavior-tree action that disables every IMovement on the object, fetched fresh on each update,
 * and succeeds immediately.
 */
using System;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using Action = BehaviorDesigner.Runtime.Tasks.Action;

[TaskCategory("Ai/BoolAnimation")]
public class Ai_Action_CloseAllMovements : Action
{
    public override TaskStatus OnUpdate()
    {
        IMovement[] movements = gameObject.GetInterfaces<IMovement>();

        foreach (var movement in movements)
        {
            movement.DisableMovement();
        }

        return TaskStatus.Success;
    }
}
