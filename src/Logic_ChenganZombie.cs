/*
 * A zombie that starts walking once shown, after the base setup.
 */
using UnityEngine;

public class Logic_ChenganZombie : Logic_Zombie
{
    protected override void OnShow()
    {
        base.OnShow();
        gameObject.GetInterface<IWalkAble>().EnableMovement();
    }
}
