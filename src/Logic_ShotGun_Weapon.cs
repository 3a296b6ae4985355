/*
 * Logic for a shotgun weapon; every lifecycle hook it overrides is empty, adding no behaviour.
 */
using UnityEngine;

public class Logic_ShotGun_Weapon : Logic
{
    protected override void OnInit()
    {
    }


    protected override void OnShow()
    {
    }

    protected override void OnHide()
    {
    }

    protected override void OnPause()
    {
    }

    protected override void OnResume()
    {
    }
}
