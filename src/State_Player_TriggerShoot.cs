/*
 * Makes the owner's role shoot once each time the state is entered.
 */
using GARMERO;
using UnityEngine;

public class State_Player_TriggerShoot : StateMatchineBase
{
    public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _gameObject.ToolRole().Shoot();
    }
}
