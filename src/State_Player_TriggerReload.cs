/*
 * On enter, reloads the owner's shoot attack, if its weapon slots hold one.
 */
using GARMERO;
using UnityEngine;

public class State_Player_TriggerReload : StateMatchineBase
{
    public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _gameObject.GetInterface<IWeaponSlots>().GetAttackByType<IShootAble>()?.Reload();
    }
}
