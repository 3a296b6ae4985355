/*
 * Ends the melee attack shake at most once per pass through the state. It does this in OnEnd, or
 * in OnExit when the state is left before OnEnd runs. The isover flag, cleared on enter, records
 * which case happened.
 */
using UnityEngine;

public class State_Entity_AttackShakeEnd : StateMatchinePlayAnimationBase
{
    private bool isover;

    public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnEnter(animator, stateInfo, layerIndex);
        
        isover = false;

    }

    public override void OnEnd(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnEnd(animator, stateInfo, layerIndex);

        _gameObject.GetInterface<IWeaponSlots>().GetAttackByType<IMeleeAttack>()?.AttackShakeEnd();
        isover = true;
    }

    public override void OnExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnExit(animator, stateInfo, layerIndex);

        // Ends the shake here only when OnEnd did not already do it on this pass.
        if (isover == false)
        {
            _gameObject.GetInterface<IWeaponSlots>().GetAttackByType<IMeleeAttack>()?.AttackShakeEnd();
        }
    }
}
