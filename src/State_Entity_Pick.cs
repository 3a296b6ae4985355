/*
 * When the state ends, picks up items around the owner's position, using the combat manager's item
 * layer mask.
 */
using GARMERO;
using GARMERO.Combat;
using UnityEngine;

public class State_Entity_Pick : StateMatchineBase
{
    public override void OnEnd(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnEnd(animator, stateInfo, layerIndex);
        _gameObject.ToolItem().PickSomeThingAround(CombatManager.GetItemLayerMask(), _transform.position);
    }
}
