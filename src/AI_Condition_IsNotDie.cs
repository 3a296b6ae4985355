/*
 * Conditional that fetches the owner's die-able interface in OnStart. On each update it fails if
 * IsDie is true and succeeds otherwise.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using GARMERO;

[TaskCategory("Ai")]
public class AI_Condition_IsNotDie : Conditional
{
    private IDieAble _dieAble;

    public override void OnStart()
    {
        base.OnStart();
        _dieAble = gameObject.GetInterface<IDieAble>();
    }

    public override TaskStatus OnUpdate()
    {
        if (_dieAble.IsDie)
        {
            return TaskStatus.Failure;
        }

        return TaskStatus.Success;
    }
}
