/*
 * Behavior-tree action that holds still and turns toward the current target, and never finishes.
 * The target transform is read once at start, so a later target change isn't followed until the
 * task starts again.
 */
using System;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using Action = BehaviorDesigner.Runtime.Tasks.Action;

[TaskCategory("Ai")]
public class AI_Action_FaceTarget : Action
{
    private Transform targetTransfom;
    private IFlipAble _flipAble;
    private IWalkAble _walkAble;
    private IHaveTarget _ihaveTarget;


    public override void OnStart()
    {
        base.OnStart();

        _ihaveTarget = gameObject.GetInterface<IHaveTarget>();
        _walkAble = gameObject.GetInterface<IWalkAble>();
        targetTransfom = _ihaveTarget.GetTarget().transform;
        _flipAble = gameObject.GetInterface<IFlipAble>();
    }

    public override TaskStatus OnUpdate()
    {
        // The cast of Mathf.Sign yields -1 or 1; equal x positions give 1.
        int face = (int)Mathf.Sign(targetTransfom.position.x - transform.position.x);

        _flipAble.SetFace(face);

        _walkAble.SetDirection(Vector3.zero);


        return TaskStatus.Running;
    }
}
