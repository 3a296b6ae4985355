/*
 * Turns on the owner's flip judging when the state is entered and turns it off on exit. Owners
 * without a flip interface are skipped both times.
 */
using UnityEngine;

public class State_Player_JudgeFlipFace : StateMatchineBase
{
    public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (_gameObject.TryGetInterface<IFlipAble>(out var flipAble))
        {
            flipAble.OpenJudgeFlip();
        }
    }

    public override void OnExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (_gameObject.TryGetInterface<IFlipAble>(out var flipAble))
        {
            flipAble.CloseJudgeFlip();
        }
    }
}
