/*
 * Fires the player's shoot attack while the state runs. On enter and on each update, it shoots
 * when fire is held and the weapon reports that it can shoot. The shoot attack is looked up on
 * enter and may be null, which turns firing off for that pass.
 */
using GARMERO;
using UnityEngine;

public class State_Player_OrderShoot : StateMatchinePlayAnimationBase
{
    private bool isfire;

    private IShootAble _shootAble;

    public override void OnEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        _shootAble = _gameObject.GetInterface<IWeaponSlots>().GetAttackByType<IShootAble>();
        Fire();
    }

    public override void OnUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnUpdate(animator, stateInfo, layerIndex);

        Fire();
    }

    public override void OnExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        isfire = false;
    }

    private void Fire()
    {
        if (_shootAble != null && !isfire && GameEntry.InputManager.PlayerInput.IsFire
                               && _shootAble.CanShoot())
        {
            _shootAble.Shoot();
        }
    }
}
