/*
 * Logic for the zombie eat weapon; its three overridden hooks are empty.
 */
using UnityEngine;

public class Logic_ZombieEat_Weapon : Logic
{
    protected override void OnInit()
    {
        
    }

    protected override void OnPause()
    {
    }
    protected override void OnResume()
    {
    }
}
