/*
 * Fetches the owner's rush interface on enter and ends the rush when the state is exited.
 */
using UnityEngine;

public class State_Player_RushOver : StateMatchineBase
{
    private IRushAble _rushAble;

    public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _rushAble = _gameObject.GetInterface<IRushAble>();
    }

    public override void OnExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _rushAble.RushOver();
    }
}
