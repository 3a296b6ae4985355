/*
 * Behavior-tree action that waits for a random time drawn from idleTime's x to y range, then
 * succeeds. While waiting, it eases every IMovement's direction toward zero.
 */
using System;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using Action = BehaviorDesigner.Runtime.Tasks.Action;


[TaskCategory("Ai")]
public class AI_Action_Idle : Action
{
    private IMovement[] _movements;
    public Vector2 idleTime;
    private float needIdleTime;

    public override void OnAwake()
    {
        base.OnAwake();
        _movements = gameObject.GetInterfaces<IMovement>();
    }

    public override void OnStart()
    {
        needIdleTime = UnityEngine.Random.Range(idleTime.x, idleTime.y);
    }

    public override TaskStatus OnUpdate()
    {
        // A draw of zero or less succeeds on the first update without touching movement.
        if (needIdleTime <= 0)
        {
            return TaskStatus.Success;
        }
        else
        {
            for (int j = 0; j < _movements.Length; j++)
            {
                // Each update moves 15% of the way to zero, so a direction of (1,0,0) becomes
                // 0.85, then 0.7225. Once the squared length is at most 0.05, it snaps to zero.
                _movements[j].SetDirection(Vector3.Lerp(_movements[j].GetDirection(), Vector3.zero, 0.15f));
                if (_movements[j].GetDirection().sqrMagnitude <= 0.05f)
                {
                    _movements[j].SetDirection(Vector3.zero);
                }
            }



            needIdleTime -= Time.deltaTime;
            return TaskStatus.Running;
        }

    }
}
