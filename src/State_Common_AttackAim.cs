/*
 * Animator state behaviour whose enter, update and end overrides only call the base class, so it
 * adds no behaviour of its own.
 */
using UnityEngine;

public class State_Common_AttackAim : StateMatchineBase
{
    public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnEnter(animator, stateInfo, layerIndex);
    }

    public override void OnUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnUpdate(animator, stateInfo, layerIndex);
    }

    public override void OnEnd(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnEnd(animator, stateInfo, layerIndex);
    }
}
