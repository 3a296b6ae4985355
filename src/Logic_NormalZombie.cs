/*
 * A basic zombie that starts walking once shown, after the base setup.
 */
using UnityEngine;

public class Logic_NormalZombie : Logic_Zombie
{
    protected override void OnShow()
    {
        base.OnShow();
        gameObject.GetInterface<IWalkAble>().EnableMovement();
    }
}
