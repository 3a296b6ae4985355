/*
 * Animator state behaviour whose enter and end overrides only call the base class, adding nothing
 * of its own.
 */
using GARMERO;
using UnityEngine;

public class State_Player_OrderFollowMouse : StateMatchineBase
{
    public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnEnter(animator, stateInfo, layerIndex);
    }

    public override void OnEnd(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnEnd(animator, stateInfo, layerIndex);
    }
}
