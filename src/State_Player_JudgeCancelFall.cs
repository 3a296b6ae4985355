/*
 * While the state runs, listens for the player's jump-cancel input. When that input fires, it
 * plays the jumpfall animation and cancels the jump.
 */
using GARMERO;
using UnityEngine;

public class State_Player_JudgeCancelFall : StateMatchinePlayAnimationBase
{
    private IJumpAble ijumpAble;
    private PlayerInputWrapper _playerInput;

    public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ijumpAble = _gameObject.GetInterface<IJumpAble>();
        _animator = animator;
        _playerInput = GameEntry.InputManager.PlayerInput;
        _playerInput.onJumpCancle += JumpCancel;
    }

    public override void OnExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Removing the handler here stops jump-cancel presses from acting after the state is left.
        _playerInput.onJumpCancle -= JumpCancel;
    }

    private void JumpCancel()
    {
        ItgPlayAnimation.PlayAnimation("jumpfall");
        ijumpAble.CancelJump();
    }
}
