/*
 * Drives walking from player input. On each state update it maps the horizontal input's x and y
 * onto the world x and z axes and sets the result as the walk direction.
 */
using GARMERO;
using UnityEngine;

public class State_Player_OrderMove : StateMatchineBase
{
    private IWalkAble _iWalkAble;

    public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _iWalkAble = _gameObject.GetInterface<IWalkAble>();
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateUpdate(animator, stateInfo, layerIndex);
        if (_iWalkAble != null)
        {
            var moveInput = GameEntry.InputManager.PlayerInput.Horizontal;

            // The speed factor is 1 while run is held and 0.7 otherwise.
            _iWalkAble.SetDirection(new Vector3(moveInput.x, 0, moveInput.y),
                GameEntry.InputManager.PlayerInput.IsRun ? 1 : 0.7f);
        }
    }

    public override void OnExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
