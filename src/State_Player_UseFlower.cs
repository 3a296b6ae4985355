/*
 * Makes the owner's role use a flower each time the state is entered.
 */
using GARMERO;
using UnityEngine;

public class State_Player_UseFlower : StateMatchineBase
{
    public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnEnter(animator, stateInfo, layerIndex);

        _gameObject.ToolRole().UseFlower();
    }
}
