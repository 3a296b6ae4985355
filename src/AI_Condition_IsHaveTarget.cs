/*
 * Conditional that succeeds when the shared target is set and fails when it is null. Invert swaps
 * the two results.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using GARMERO;
using UnityEngine;

[TaskCategory("Ai")]
public class AI_Condition_IsHaveTarget : Conditional
{
    public bool Invert;
    public SharedGameObject InstanceTarget;
    public override TaskStatus OnUpdate()
    {
        return !Invert ? (InstanceTarget.Value == null ? TaskStatus.Failure : TaskStatus.Success) : (InstanceTarget.Value == null ? TaskStatus.Success : TaskStatus.Failure);
    }
}
