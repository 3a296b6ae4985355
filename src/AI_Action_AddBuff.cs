/*
 * Behavior-tree action that, each time it starts, applies the configured BuffData to its own game
 * object.
 */
using System;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using GARMERO.GameProgress;
using Action = BehaviorDesigner.Runtime.Tasks.Action;

[TaskCategory("Ai")]
public class AI_Action_AddBuff : Action
{
    public BuffData BuffData;

    public override void OnStart()
    {
        base.OnStart();
        gameObject.AddBuff(BuffData);
    }


}
