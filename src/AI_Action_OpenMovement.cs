/*
 * Behaviour-tree action that switches the owner's fly or walk movement on or off when it starts.
 * IsOpen picks enable or disable, and MoveType picks which interface is called. Any MoveType other
 * than Fly or Walk changes nothing.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Action = BehaviorDesigner.Runtime.Tasks.Action;

[TaskCategory("Ai")]
public class AI_Action_OpenMovement : Action
{
    public bool IsOpen;
    public MoveType MoveType;

    public override void OnStart()
    {
        if (MoveType == MoveType.Fly)
        {
            if (IsOpen)
            {
                gameObject.GetInterface<IFlyAble>().EnableMovement();
            }
            else
            {
                gameObject.GetInterface<IFlyAble>().DisableMovement();
            }
        }
        else if (MoveType == MoveType.Walk)
        {
            if(IsOpen)
            {
                gameObject.GetInterface<IWalkAble>().EnableMovement();
            }
            else
            {
                gameObject.GetInterface<IWalkAble>().DisableMovement();
            }
        }
    }

    /// <summary>
    /// Succeeds on the first update, because the whole effect already happened in OnStart.
    /// </summary>
    public override TaskStatus OnUpdate()
    {
        return TaskStatus.Success;
    }
}
