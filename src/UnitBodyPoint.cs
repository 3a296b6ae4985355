using UnityEngine;

/// <summary>
/// 身体挂点：子孙中与 BodyPointType 同名的物体，没有返回 null
/// </summary>
public class UnitBodyPoint : UnitBase, IBodyPoint
{
    public Transform GetBodyPoint(BodyPointType bodyPointType)
    {
        return transform.FindDeep(bodyPointType.ToString());
    }
}
