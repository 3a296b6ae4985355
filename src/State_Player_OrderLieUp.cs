/*
 * On enter, zeroes the animator's speed float and subscribes to the squat-cancel input, which sets
 * the lie bool back to false. The handler is removed on exit, so it only acts while the state
 * runs.
 */
using GARMERO;
using UnityEngine;

public class State_Player_OrderLieUp : StateMatchinePlayAnimationBase
{
    private PlayerInputWrapper _playerInput;

    public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnEnter(animator, stateInfo, layerIndex);
        _animator = animator;
        _playerInput = GameEntry.InputManager.PlayerInput;
        _playerInput.onSquatCancle += LieUp;
        _animator.SetFloat("speed", 0);
    }

    public override void OnExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnExit(animator, stateInfo, layerIndex);
        _playerInput.onSquatCancle -= LieUp;
    }

    private void LieUp()
    {
        _animator.SetBool("lie", false);
    }
}
