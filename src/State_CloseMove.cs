/*
 * Animator state behaviour that switches player input to the Close controller state on enter and
 * back to Free on exit.
 */
using UnityEngine;

public class State_CloseMove : StateMatchineBase
{
    public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnEnter(animator, stateInfo, layerIndex);
        InputManager.Instance.SetPlayerInputEnable(ControllerState.Close, 1);
    }

    public override void OnExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnExit(animator, stateInfo, layerIndex);
        InputManager.Instance.SetPlayerInputEnable(ControllerState.Free, 1);
    }


    /// <summary>
    /// Also restores Free when disabled, in case OnExit does not run. The null check skips this
    /// when no input manager instance exists.
    /// </summary>
    private void OnDisable()
    {
        if (InputManager.Instance != null)
            InputManager.Instance.SetPlayerInputEnable(ControllerState.Free, 1);
    }
}
