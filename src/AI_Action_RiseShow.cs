/*
 * Behavior-tree action that disables walking, drops the object 3 units below its position, and
 * tweens it back up over 1 second with DOTween. It succeeds when the tween completes, and OnEnd
 * re-enables walking.
 */
using System;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using static UnityEngine.UI.GridLayoutGroup;
using DG.Tweening;
using Action = BehaviorDesigner.Runtime.Tasks.Action;


[TaskCategory("Ai")]
public class AI_Action_RiseShow : Action
{
    private IWalkAble _walkAble;
    private bool isArrive = false;

    public override void OnStart()
    {
        base.OnStart();
        // Reset before the tween starts, since the completion callback only ever sets it to true.
        isArrive = false;

        _walkAble = gameObject.GetInterface<IWalkAble>();
        _walkAble.DisableMovement();

        Vector3 beginVector = transform.position;

        // The start point is saved first so the tween returns exactly to it.
        transform.position -= Vector3.up * 3f;
        transform.DOMove(beginVector, 1f).OnComplete(() => isArrive = true);
    }

    public override TaskStatus OnUpdate()
    {
        if (isArrive)
        {
            // Succeeds when the rise ends; OnEnd turns walking back on.
            return TaskStatus.Success;
        }


        return TaskStatus.Running;
    }

    public override void OnEnd()
    {
        base.OnEnd();
        _walkAble.EnableMovement();
    }
}
