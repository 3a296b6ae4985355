/*
 * Plain value holder; CastNear fills it and uses Distance to keep the nearest hit.
 */
using UnityEngine;

/// <summary>
/// 射线击中的结果：击中点、击中物体与距离
/// </summary>
public struct RayHitData
{
    public Vector3 HitPoint;
    public GameObject HitObj;
    public float Distance;

    public RayHitData(Vector3 hitPoint, GameObject hitObj, float distance)
    {
        HitPoint = hitPoint;
        HitObj = hitObj;
        Distance = distance;
    }
}
