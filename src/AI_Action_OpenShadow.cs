/*
 * Behavior-tree action whose start only runs the base Action start.
 */
using System;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using Action = BehaviorDesigner.Runtime.Tasks.Action;


[TaskCategory("Ai")]
public class AI_Action_OpenShadow : Action
{
    public bool OpenShadow = true;
    public override void OnStart()
    {
        base.OnStart();

    }
}
