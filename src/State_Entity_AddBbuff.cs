using GARMERO;
using GARMERO.GameProgress;
using UnityEngine;

/// <summary>
/// Adds the buff on enter and removes the same buff on end, or on exit when the state is left
/// first, so the buff lasts only as long as the state.
/// </summary>
public class State_Entity_AddBbuff : StateMatchineBase
{
    public BuffData BuffData;

    public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnEnter(animator, stateInfo, layerIndex);
        _gameObject.AddBuff(BuffData);
    }

    public override void OnEnd(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnEnd(animator, stateInfo, layerIndex);
        _gameObject.RemoveBuff(BuffData);

    }

    public override void OnExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnExit(animator, stateInfo, layerIndex);
        _gameObject.RemoveBuff(BuffData);
    }

}
