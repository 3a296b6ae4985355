/*
 * Puts the configured WearSkinData on a wearer when shown and takes it off when hidden, using the
 * WearClothes and RemoveClothes extensions. The wearer is this object unless SetWearer changes it.
 * Because Awake resets the wearer, SetWearer only sticks if it is called after Awake.
 */
using GARMERO;
using GARMERO.GameProgress;
using Spine.Unity;
using UnityEngine;
using Utility;

/// <summary>
/// 显示皮肤请一开始就调用WearClothes;
/// </summary>
public class UnitWearSkin : UnitBase, IWearSkin
{
    [ID(nameof(UnitWearSkin),typeof(UnitWearSkin))]
    [SerializeField]
    WearSkinData skinData;

    GameObject equiper;

    void Awake()
    {
        equiper = gameObject;
    }

    public override void Show()
    {
        Wear();
    }

    public override void Hide()
    {
        Drop();
    }
    public void SetWearer(GameObject equiper)
    {
        this.equiper = equiper;
    }

    public void Wear()
    {
        equiper.WearClothes( skinData);
    }

    public void Drop()
    {
        skinData.RemoveClothes(equiper);
    }
}
