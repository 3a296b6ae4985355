/*
 * While the state runs, the player's use-flower input plays the animation named by animationName
 * on the owner. The handler is added on enter and removed on exit, so it only fires inside this
 * state.
 */
using GARMERO;
using UnityEngine;

public class State_Player_OrderFlower : StateMatchineBase
{
    public string animationName;

    public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnEnter(animator, stateInfo, layerIndex);
        InputManager.Instance.PlayerInput.onUseFlowerStart += UseFlower;
    }

    public override void OnExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnExit(animator, stateInfo, layerIndex);
        InputManager.Instance.PlayerInput.onUseFlowerStart -= UseFlower;
    }

    private void UseFlower()
    {
        _gameObject.GetInterface<IPlayAnimation>().PlayAnimation(animationName);
    }
}
