/*
 * While the state runs, the squat input sets the animator's lie bool to true. The handler is
 * subscribed on enter and removed on exit, so squat presses outside this state do not reach it.
 */
using GARMERO;
using UnityEngine;

public class State_Player_OrderLie : StateMatchinePlayAnimationBase
{
    private PlayerInputWrapper _playerInput;

    public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnEnter(animator, stateInfo, layerIndex);
        _playerInput = GameEntry.InputManager.PlayerInput;
        _playerInput.onSquatStart += Lie;
    }

    public override void OnExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnExit(animator, stateInfo, layerIndex);
        _playerInput.onSquatStart -= Lie;
    }

    private void Lie()
    {
        _animator.SetBool("lie", true);
    }
}
