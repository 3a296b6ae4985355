/*
 * Fetches the owner's jump interface on enter. Then, on every update while the owner is on the
 * ground, it plays the animation named by onGroundName.
 */
using UnityEngine;

public class State_Entity_JumpIsArriveGround : StateMatchineBase
{
    private IJumpAble iJumpAble;
    public string onGroundName;

    public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        iJumpAble = _gameObject.GetInterface<IJumpAble>();
    }

    public override void OnUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (iJumpAble.IsOnGround())
        {
            _gameObject.GetInterface<IPlayAnimation>().PlayAnimation(onGroundName);
        }
    }
}
