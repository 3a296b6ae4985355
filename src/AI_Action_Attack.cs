/*
 * Behavior-tree action for one melee swing. On start it stops walking and turns to face the shared
 * target. It then begins the first melee attack of the first equipped weapon. It keeps running
 * while that attack reports it is attacking, and succeeds once it stops.
 */
using System;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using Action = BehaviorDesigner.Runtime.Tasks.Action;


[TaskCategory("Ai")]
public class AI_Action_Attack : Action
{
    private IPlayAnimation _playAnimation;
    public SharedGameObject GameObjectTarget;
    private IFlipAble _flipAble;
    private IWeaponSlots _weaponSlots;

    public override void OnStart()
    {

        gameObject.TryGetInterfaceRunAction<IWalkAble>(StopMovement);
        _flipAble = gameObject.GetInterface<IFlipAble>();
        _weaponSlots = gameObject.GetInterface<IWeaponSlots>();
        // Mathf.Sign gives -1 when the target is to the left and 1 otherwise, including when both
        // x values are equal.
        _flipAble.SetFace(Mathf.Sign(GameObjectTarget.Value.transform.position.x - transform.position.x));
        _weaponSlots.GetFirstEquipment().GetInterface<IWeaponAble>().GetIntefaceByIndex<IMeleeAttack>(0).AttackShakeBegin();


    }
    readonly float waitTime = 0.5f;
    public override TaskStatus OnUpdate()
    {

        if (_weaponSlots.GetFirstEquipment().GetInterface<IWeaponAble>().GetIntefaceByIndex<IMeleeAttack>(0).IsAttacking())
        {
            return TaskStatus.Running;
        }

        return TaskStatus.Success;
    }
    /// <summary>
    /// Cached static delegate so each start zeroes the walk direction without allocating a new
    /// lambda.
    /// </summary>
    static readonly Action<IWalkAble> StopMovement = moveAble => moveAble.SetDirection(Vector3.zero);
}
