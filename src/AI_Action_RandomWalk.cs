/*
 * Behavior-tree action that draws a random walk time from walkTime's range and a random left or
 * right direction. It faces that way and drives every IMovement along it with 0.5 as the second
 * argument. When the time runs out, it stops them the same way and succeeds.
 */
using System;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using Action = BehaviorDesigner.Runtime.Tasks.Action;


[TaskCategory("Ai")]
public class AI_Action_RandomWalk : Action
{
    private IMovement[] _movements;
    public Vector2 walkTime;
    private float needWalkTime;

    public override void OnAwake()
    {
        base.OnAwake();
        _movements = gameObject.GetInterfaces<IMovement>();
    }
    public override void OnStart()
    {
        needWalkTime = UnityEngine.Random.Range(walkTime.x, walkTime.y);

        // Mathf.Sign returns 1 for zero, so the vector is always (1,0) or (-1,0), with a draw of
        // exactly 0 going right.
        var randomVector = Vector2.right * Mathf.Sign(UnityEngine.Random.Range(-1f, 1f));

        gameObject.GetInterface<IFlipAble>().SetFace((int)randomVector.x);

        randomVector = randomVector.normalized;

        foreach (var move in _movements)
        {
            move.SetDirection(randomVector, 0.5f);
        }

    }

    public override TaskStatus OnUpdate()
    {
        if (needWalkTime <= 0)
        {
            foreach (var move in _movements)
            {
                // There is no OnEnd here, so only this timeout path zeroes the direction.
                move.SetDirection(Vector3.zero, 0.5f);
            }
            return TaskStatus.Success;
        }
        else
        {
            needWalkTime -= Time.deltaTime;
            return TaskStatus.Running;
        }

    }
}
