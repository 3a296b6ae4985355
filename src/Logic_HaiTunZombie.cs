/*
 * A walking zombie that can switch between walking and swimming.
 */
using UnityEngine;

public class Logic_HaiTunZombie : Logic_Zombie
{

    protected override void OnShow()
    {
        // The base runs first so the death hook and default equipment are in place before the
        // zombie starts to move.
        base.OnShow();
        gameObject.GetInterface<IWalkAble>().EnableMovement();
    }
    public void OpenSwim()
    {
        gameObject.GetInterface<IPlayAnimation>().PlayAnimation("swim", true);
        // Every movement, walking included, is turned off first. Swim is enabled only after the
        // loop, so the loop cannot leave it off.
        foreach (var movement in gameObject.GetInterfaces<IMovement>())
        {
            movement.DisableMovement();
        }
        gameObject.GetInterface<ISwim>().EnableMovement();
    }
    /// <summary>
    /// This only turns swim off and walking back on; any other movement that OpenSwim disabled
    /// stays off.
    /// </summary>
    public void CloseSwim()
    {
        gameObject.GetInterface<IPlayAnimation>().PlayAnimation("swim", false);
        gameObject.GetInterface<ISwim>().DisableMovement();
        gameObject.GetInterface<IWalkAble>().EnableMovement();
    }
    
}
