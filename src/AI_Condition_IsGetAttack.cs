/*
 * Behaviour-tree conditional that subscribes to the owner's get-attack event on start and removes
 * the handler on end. It succeeds on any update after a hit has arrived.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using GARMERO;

[TaskCategory("Ai")]
public class AI_Condition_IsGetAttack : Conditional
{
    private IGetAttackAble _getAttackAble;
    /// <summary>
    /// Only the event handler sets this, and nothing here resets it, so after one hit every later
    /// update of this task instance succeeds.
    /// </summary>
    private bool getAttack;

    public override void OnStart()
    {
        base.OnStart();
        _getAttackAble = gameObject.GetInterface<IGetAttackAble>();
        _getAttackAble.OnGetAttack += onGetattack;
    }

    public override void OnEnd()
    {
        base.OnEnd();
        _getAttackAble.OnGetAttack -= onGetattack;
    }

    public override TaskStatus OnUpdate()
    {
        if (getAttack)
        {
            return TaskStatus.Success;
        }

        return TaskStatus.Failure;
    }

    private void onGetattack(DamageInfo damageInfo)
    {
        getAttack = true;
    }
}
