/*
 * Behavior-tree action that sets every IMovement to a fixed Direction at start, optionally
 * choosing the sign of x or y at random. It succeeds once more than MoveTime seconds have passed
 * and zeroes all movements on end.
 */
using System;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using Action = BehaviorDesigner.Runtime.Tasks.Action;


[TaskCategory("Ai")]
public class AI_Action_MoveDIr : Action
{
    public float MoveTime;

    public bool isRandom_X;
    public bool isRandom_Y;

    public Vector3 Direction;

    private float beginTime;

    private IMovement[] movements;

    public override void OnStart()
    {
        movements = gameObject.GetInterfaces<IMovement>();

        if (isRandom_X == true)
            Direction.x = UnityEngine.Random.Range(-1f, 1f) < 0f ? Mathf.Abs(Direction.x) : -Mathf.Abs(Direction.x);
        if (isRandom_Y == true)
            Direction.y = UnityEngine.Random.Range(-1f, 1f) < 0f ? Mathf.Abs(Direction.y) : -Mathf.Abs(Direction.y);

        for (int i = 0; i < movements.Length; i++)
        {
            movements[i].SetDirection(Direction);
        }

        beginTime = Time.time;
    }

    public override TaskStatus OnUpdate()
    {
        // Uses Time.time, so MoveTime is measured in scaled game seconds from the start.
        if (Time.time - beginTime > MoveTime)
        {
            return TaskStatus.Success;
        }
        return TaskStatus.Running;
    }

    public override void OnEnd()
    {
        base.OnEnd();

        for (int i = 0; i < movements.Length; i++)
        {
            movements[i].SetDirection(Vector3.zero);
        }

    }

}
