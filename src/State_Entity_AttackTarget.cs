/*
 * Logs the owner's name and the animator's object name when the state is entered, and does nothing
 * else.
 */
using UnityEngine;

public class State_Entity_AttackTarget : StateMatchineBase
{
    public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnEnter(animator, stateInfo, layerIndex);
        Debug_M.Log("Self:" + _gameObject.name + "," + "animator:" + animator.gameObject.name);
    }
}
