/*
 * While the state runs, any player key press sends the animator straight to the idle state on
 * layer 2.
 */
using UnityEngine;

public class State_Player_InterruptGetattack : StateMatchineBase
{
    public override void OnUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnUpdate(animator, stateInfo, layerIndex);

        if (GameEntry.InputManager.PlayerInput.IsAnyPress)
        {
            animator.Play("idle", 2);
        }
    }
}
