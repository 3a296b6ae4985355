/*
 * When this object is unequipped, plays animationName on the former equipper, taken from the
 * event's second argument. The handler is added in Show and removed in Hide.
 */
using GARMERO.Item;
using UnityEngine;

public class UnitUnEquipChangAnimation : UnitBase
{
    public string animationName;
    public string describe = "";
    public override void Show()
    {
        if (gameObject.TryGetInterface(out IEquipAble equipAble))
        {
            equipAble.OnUnEquip += ChangAnimation;
        }
    }

    void ChangAnimation(GameObject self, GameObject equiper)
    {
        // An empty name skips playback, and so does an equipper without IPlayAnimation.
        if (animationName.Length > 0 && equiper.TryGetInterface(out IPlayAnimation playAnimation))
        {
            playAnimation.PlayAnimation(animationName);
        }
    }

    public override void Hide()
    {
        if (gameObject.TryGetInterface(out IEquipAble equipAble))
        {
            equipAble.OnUnEquip -= ChangAnimation;
        }
    }
}
