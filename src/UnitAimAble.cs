/*
 * While enabled, moves a Spine skeleton bone to the mouse's world position every frame. Enable
 * puts the bone in override mode so this position takes effect, and Disable returns it to
 * following the animation.
 */
using UnityEngine;
using Spine.Unity;
using DG.Tweening;
using UnityEngine.EventSystems;


/// <summary>
/// 瞄准组件——射击物体师可用
/// </summary>
public interface IAimAble
{
    void Enable();
    void Disable();
    void SetAim(Vector3 worldpos);
    bool IsEnable { get; }
}

public class UnitAimAble : MonoBehaviour, IAimAble
{

    public SkeletonUtilityBone ShootAimPoint;

    public bool isEnable;

    public bool IsEnable => isEnable;

    private void Update()
    {
        SetAim(InputManager.Instance.GetMouseWorldPos(false));
    }
    public void Enable()
    {
        ShootAimPoint.mode = SkeletonUtilityBone.Mode.Override;
        isEnable = true;
    }
    public void Disable()
    {
        ShootAimPoint.mode = SkeletonUtilityBone.Mode.Follow;
        isEnable = false;
    }
    public void SetAim(Vector3 worldpos)
    {
        // Calls made while disabled are ignored.
        if (isEnable)
        {
            ShootAimPoint.transform.position = worldpos;
        }
    }
}
