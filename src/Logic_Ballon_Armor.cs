/*
 * Balloon armor that, while shown, listens for being unequipped and then turns off the wearer's
 * flying movement. OnShow subscribes StopFly to the IEquipAble unequip event and OnHide removes
 * it, so the handler fires only between show and hide.
 */
using UnityEngine;

public class Logic_Ballon_Armor : Logic, IArmor
{
    protected override void OnInit()
    {
    }

    protected override void OnShow()
    {
        if(this.gameObject.TryGetInterface<IEquipAble>(out var equipAble))
        {
            equipAble.OnUnEquip += this.StopFly;
        }
    }


    private void StopFly(GameObject self,GameObject equiper)
    {
        if (equiper.TryGetInterface<IFlyAble>(out var flyAble))
        {
            flyAble.DisableMovement();
            Debug_M.Log("关闭飞行");
        }
    }

    protected override void OnHide()
    {
        if (this.gameObject.TryGetInterface<IEquipAble>(out var equipAble))
        {
            equipAble.OnUnEquip -= this.StopFly;
        }
    }


    protected override void OnPause()
    {
   
    }

    protected override void OnResume()
    {
      
    }
}
