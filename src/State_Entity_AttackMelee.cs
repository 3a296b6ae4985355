/*
 * Starts the melee attack on entering the state and stops it when the state ends.
 */
using GARMERO.GameProgress;
using UnityEngine;

public class State_Entity_AttackMelee : StateMatchinePlayAnimationBase
{
    public SoundData SoundData;

    public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnEnter(animator, stateInfo, layerIndex);
        _gameObject.GetInterface<IWeaponSlots>().GetAttackByType<IMeleeAttack>()?.AttackStart();
        // Both the melee attack and SoundData may be absent. The null-conditionals then skip that
        // step without failing.
        SoundData?.PlaySound(_gameObject.transform.position);
    }

    public override void OnEnd(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnEnd(animator, stateInfo, layerIndex);
        _gameObject.GetInterface<IWeaponSlots>().GetAttackByType<IMeleeAttack>()?.AttackStop();
    }
}
