/*
 * Plays the upper-body charge animation once melee is held. The check runs on enter and on each
 * update, and after it triggers it does nothing more until the state is exited.
 */
using GARMERO;
using UnityEngine;

public class State_Player_Upper_OrderAttackCharge : StateMatchinePlayAnimationBase
{
    /// <summary>
    /// Latch that stops the charge animation from replaying every frame. It is cleared on exit so
    /// the next entry can trigger again.
    /// </summary>
    private bool isTriggerCharge;

    public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnEnter(animator, stateInfo, layerIndex);
        Charge();
    }

    public override void OnUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnUpdate(animator, stateInfo, layerIndex);

        Charge();
    }

    public override void OnExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnExit(animator, stateInfo, layerIndex);
        isTriggerCharge = false;
    }

    private void Charge()
    {
        if (isTriggerCharge)
        {
            return;
        }

        if (!GameEntry.InputManager.PlayerInput.IsMelee)
        {
            return;
        }

        if (ItgPlayAnimation == null)
            return;

        ItgPlayAnimation.PlayAnimation("upper_attack_charge");
        isTriggerCharge = true;
    }
}
