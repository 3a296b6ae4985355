/*
 * Caches the owner's jump interface on enter when it has one. The update override is empty, so
 * nothing else happens.
 */
using UnityEngine;

public class State_Entity_JudgeFall : StateMatchineBase
{
    private IJumpAble iJumpAble;

    public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (_gameObject.TryGetInterface<IJumpAble>(out var jumpAble))
        {
            iJumpAble = jumpAble;
        }
    }

    public override void OnUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
