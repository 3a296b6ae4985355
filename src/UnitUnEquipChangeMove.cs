/*
 * When this object is unequipped and aimMoveType is normalMove, turns walking back on for the
 * former equipper and plays animationName on it. Other move types do nothing. The handler is added
 * in Show and removed in Hide.
 */
using GARMERO.Item;
using UnityEngine;

/// <summary>
/// 卸载装备，切换移动状态
/// </summary>

public class UnitUnEquipChangeMove : UnitBase
{
    public MoveType aimMoveType;
    public string animationName;
    public string describe = "";
    public override void Show()
    {
        if (gameObject.TryGetInterface(out IEquipAble equipAble))
        {
            equipAble.OnUnEquip += ChangeMove;
        }
    }

    void ChangeMove(GameObject self, GameObject equiper)
    {
        if (aimMoveType == MoveType.normalMove)
        {
            // The animation is tried only when the equipper can walk.
            if (equiper.TryGetInterface(out IWalkAble walkable))
            {
                walkable.EnableMovement();
                if (equiper.TryGetInterface(out IPlayAnimation playAnimation))
                {
                    playAnimation.PlayAnimation(animationName);
                }
            }

        }
    }

    public override void Hide()
    {
        if (gameObject.TryGetInterface(out IEquipAble equipAble))
        {
            equipAble.OnUnEquip -= ChangeMove;
        }
    }
}
