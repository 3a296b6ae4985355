/*
 * A zombie that moves by flying once shown, after the base setup.
 */
using UnityEngine;

public class Logic_BallonZombie : Logic_Zombie
{
    protected override void OnShow()
    {
        base.OnShow();
        gameObject.GetInterface<IFlyAble>().EnableMovement();
    }
}
