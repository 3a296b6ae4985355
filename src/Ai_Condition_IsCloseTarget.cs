/*
 * Conditional that succeeds when the shared target distance is at most closeRange, inclusive: with
 * the default 0.8, a distance of 0.8 succeeds and 0.81 fails.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("Ai")]
public class Ai_Condition_IsCloseTarget : Conditional
{
    public SharedFloat DistanceTarget;//和目标最近的距离

    public float closeRange = 0.8f;

    public override TaskStatus OnUpdate()
    {
        if (DistanceTarget.Value <= closeRange)
        {
            return TaskStatus.Success;
        }
        return TaskStatus.Failure;
    }
}
