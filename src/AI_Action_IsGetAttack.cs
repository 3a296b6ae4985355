/*
 * Behavior-tree action that, while running, subscribes to the object's hit event and makes each
 * attacker the current target. It succeeds after a hit only when GetAttackIsReturnSuccess is set;
 * otherwise it runs until something else ends it. Each subscription in OnStart is paired with a
 * removal in OnEnd.
 */
using System;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using Action = BehaviorDesigner.Runtime.Tasks.Action;


[TaskCategory("Ai")]
public class AI_Action_IsGetAttack : Action
{
    private IGetAttackAble _getAttackAble;
    /// <summary>
    /// When false, hits still retarget but the task never succeeds by itself.
    /// </summary>
    public bool GetAttackIsReturnSuccess = false;
    /// <summary>
    /// Reset in OnStart, so each run waits for a hit of its own.
    /// </summary>
    bool isGetAttack = false;

    private IHaveTarget _iHaveTarget;
    public override void OnStart()
    {
        base.OnStart();
        isGetAttack = false;

        _getAttackAble = gameObject.GetInterface<IGetAttackAble>();
        _getAttackAble.OnGetAttack += GetAttack;

        _iHaveTarget = gameObject.GetInterface<IHaveTarget>();
    }

    public override TaskStatus OnUpdate()
    {

        if (GetAttackIsReturnSuccess)
        {
            if (isGetAttack)
                return TaskStatus.Success;
        }

        return TaskStatus.Running;

    }

    void GetAttack(DamageInfo damageInfo)
    {
        _iHaveTarget.SetTarget(damageInfo.attacker);
        isGetAttack = true;
    }

    public override void OnEnd()
    {
        base.OnEnd();
        _getAttackAble.OnGetAttack -= GetAttack;
    }
}
