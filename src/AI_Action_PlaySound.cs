/*
 * Behavior-tree action that plays the configured sound at the object's position when it starts and
 * succeeds on the first update.
 */
using System;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using Action = BehaviorDesigner.Runtime.Tasks.Action;

[TaskCategory("Ai")]
public class AI_Action_PlaySound : Action
{
    public SoundDataNormal SoundDatasNormal;


    public override void OnStart()
    {
        SoundDatasNormal.PlaySound(transform.position);
    }

    public override TaskStatus OnUpdate()
    {
        return TaskStatus.Success;
    }
}
