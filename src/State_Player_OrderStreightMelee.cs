/*
 * While the state runs, the melee input plays the animation named in StreightMeleeAnimationName.
 * The handler is added on enter and removed on exit, so repeated entries do not stack
 * subscriptions.
 */
using GARMERO;
using UnityEngine;

public class State_Player_OrderStreightMelee : StateMatchinePlayAnimationBase
{
    public NextAnimation StreightMeleeAnimationName;

    public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnEnter(animator, stateInfo, layerIndex);
        GameEntry.InputManager.PlayerInput.onMeleeStart += Melee;
    }

    public override void OnExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnExit(animator, stateInfo, layerIndex);
        GameEntry.InputManager.PlayerInput.onMeleeStart -= Melee;
    }

    private void Melee()
    {
        ItgPlayAnimation.PlayAnimation(StreightMeleeAnimationName.animationName);
    }
}
