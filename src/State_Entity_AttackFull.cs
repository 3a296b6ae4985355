/*
 * Brackets the state with the melee attack's shake: it begins on enter and ends on end. The
 * null-conditional skips each call when the weapon slots hold no melee attack.
 */
using UnityEngine;

public class State_Entity_AttackFull : StateMatchinePlayAnimationBase
{
    public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnEnter(animator, stateInfo, layerIndex);
        _gameObject.GetInterface<IWeaponSlots>().GetAttackByType<IMeleeAttack>()?.AttackShakeBegin();
    }

    public override void OnEnd(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnEnd(animator, stateInfo, layerIndex);
        _gameObject.GetInterface<IWeaponSlots>().GetAttackByType<IMeleeAttack>()?.AttackShakeEnd();
        Debug_M.Log("State_Entity_FullAttack Cancle");
    }
}
