/*
 * Resets the animator's noattacktime float to 0 when the state is left.
 */
using UnityEngine;

public class State_Player_ResetNoAttackTime_OnExit : StateMatchineBase
{
    public override void OnExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnExit(animator, stateInfo, layerIndex);
        animator.SetFloat("noattacktime", 0);
    }
}
