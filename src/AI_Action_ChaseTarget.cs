/*
 * Behavior-tree action that moves toward a shared target until it is within attack range and the
 * weapon is off cooldown. Each update reads the first melee attack of the first equipped weapon
 * and takes its attack-begin distance. It then steers every IMovement along the shared direction,
 * or holds them still while an attack is playing. It succeeds once in range with no cooldown,
 * fails when there is no target or no weapon, and zeroes all movement on end.
 */
using System;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using GARMERO.GameProgress;
using Action = BehaviorDesigner.Runtime.Tasks.Action;

[TaskCategory("Ai")]
public class AI_Action_ChaseTarget : Action
{

    public SharedFloat DistanceTarget;
    public SharedGameObject InstanceTarget;
    public SharedVector3 DirectionTarget;
    public float attackBeginDistance = 0.8f;
    private IMovement[] _movements;
    private IWeaponSlots _iweaponSlots;
    /// <summary>
    /// Movement components are gathered once at awake, and OnUpdate and OnEnd reuse this array.
    /// </summary>
    public override void OnAwake()
    {
        base.OnAwake();
        _movements = gameObject.GetInterfaces<IMovement>();

    }

    public override void OnStart()
    {
        base.OnStart();
        _iweaponSlots = gameObject.GetInterface<IWeaponSlots>();
    }

    public override TaskStatus OnUpdate()
    {

        if (InstanceTarget.Value == null || _movements == null)
        {
            return TaskStatus.Failure;
        }

        var firstWeaponEquipment = _iweaponSlots.GetFirstEquipment();
        if (firstWeaponEquipment == null)
        {
            return TaskStatus.Failure;
        }
        var meleeAttack = firstWeaponEquipment.GetInterface<IWeaponAble>().GetIntefaceByIndex<IMeleeAttack>(0);

        // The serialized default is overwritten on every update, so the inspector value only
        // matters until the first read.
        attackBeginDistance = meleeAttack.GetAttackBeginDistance();

        // Example: a distance of 1.5 against 0.8 keeps chasing. A distance of 0.5 with the attack
        // on cooldown also stays Running and keeps steering.
        if (DistanceTarget.Value > attackBeginDistance || meleeAttack.IsAttackCD())
        {

            if(meleeAttack.IsAttacking())
            {
                for (int i = 0; i < _movements.Length; i++)
                {
                    _movements[i].SetDirection(Vector3.zero);
                }
                
            }
            else
            {
                for (int i = 0; i < _movements.Length; i++)
                {
                    _movements[i].SetDirection(DirectionTarget.Value);
                }
            }
            


            return TaskStatus.Running;
        }

        return TaskStatus.Success;

    }

    /// <summary>
    /// Zeroes every direction so the character doesn't keep walking after the task ends.
    /// </summary>
    public override void OnEnd()
    {
        base.OnEnd();


        foreach (var move in _movements)
        {
            move.SetDirection(Vector3.zero);
        }
    }
}
