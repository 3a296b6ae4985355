/*
 * Disables the owner's behaviour tree while this animator state runs, unless the owner has the
 * angry buff. It re-enables the tree on exit in either case.
 */
using BehaviorDesigner.Runtime;
using GARMERO;
using UnityEngine;

public class State_Entity_PauseBehaviour : StateMatchineBase
{
    private BehaviorTree _behaviorTree;

    public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnEnter(animator, stateInfo, layerIndex);
        // The tree is fetched once and reused on later entries of this behaviour instance.
        if (_behaviorTree == null)
        {
            _behaviorTree = _gameObject.GetInterface<IUnitAIStateMachine>().GetBehaviorTree();
        }

        if (!_gameObject.HasBuff(BuffType.Buff_Angry)) _behaviorTree.enabled = false;
    }

    public override void OnExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnExit(animator, stateInfo, layerIndex);
        _behaviorTree.enabled = true;
    }
}
