/*
 * Behavior-tree action that keeps running until the object's IDieAble reports death, then
 * succeeds; the component is fetched again at each start.
 */
using System;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using Action = BehaviorDesigner.Runtime.Tasks.Action;


[TaskCategory("Ai")]
public class AI_Action_IsDie : Action
{
    private IDieAble iDieAble;
    public override void OnStart()
    {
        base.OnStart();
        iDieAble = gameObject.GetInterface<IDieAble>();
    }

    public override TaskStatus OnUpdate()
    {
        if (iDieAble.IsDie)
        {
            return TaskStatus.Success;
        }

        return TaskStatus.Running;
    }
}
