/*
 * While the state runs, the reload input makes the owner play the reload animation through its
 * animation interface. The handler is added on enter and removed on exit.
 */
using GARMERO;
using UnityEngine;

public class State_Player_OrderReload : StateMatchinePlayAnimationBase
{
    public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnEnter(animator, stateInfo, layerIndex);
        GameEntry.InputManager.PlayerInput.onReloadStart += Reload;
    }

    public override void OnExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnExit(animator, stateInfo, layerIndex);
        GameEntry.InputManager.PlayerInput.onReloadStart -= Reload;
    }

    private void Reload()
    {
        _gameObject.TryGetInterfaceRunAction<IPlayAnimation>((animation) =>
        {
            animation.PlayAnimation("reload");
        });
    }
}
