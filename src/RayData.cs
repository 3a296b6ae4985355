/*
 * Asset holding a ray's default direction, distance and layer mask. Shoot3DGetNear fills any unset
 * arguments from these fields and calls CastNear. CastNear scans all hits rather than the first,
 * so an ignored object can be skipped and the nearest remaining hit kept.
 */
using UnityEngine;
using GARMERO.GameProgress;

/// <summary>
/// 射线数据：方向、距离与层级；投射后取最近的击中
/// </summary>
[CreateAssetMenu(fileName = "RayData", menuName = "GARMEROFrame/Ray/RayData", order = 1)]
public class RayData : ScriptDataBase
{
    public Vector3 Direction = Vector3.down;
    public float Distance = 10;
    public LayerMask LayerMask;

    /// <summary>
    /// 3D 射线，返回离起点最近的击中；参数为空时用资产上的设置，ignore 及其子物体不算
    /// </summary>
    public bool Shoot3DGetNear(Vector3 origin, out RayHitData hitData, LayerMask? layerMask = null,
        Vector3? direction = null, float? distance = null, GameObject ignore = null)
    {
        return CastNear(origin, direction ?? Direction, distance ?? Distance, layerMask ?? LayerMask, ignore, false,
            out hitData);
    }

    /// <summary>
    /// 3D 射线（with2D 时加上 2D 射线）的最近击中
    /// </summary>
    public static bool CastNear(Vector3 origin, Vector3 direction, float distance, int layerMask, GameObject ignore,
        bool with2D, out RayHitData hitData)
    {
        hitData = default;
        // Starting at infinity lets the first accepted hit always win the comparison.
        hitData.Distance = float.PositiveInfinity;
        foreach (var hit in Physics.RaycastAll(origin, direction, distance, layerMask))
        {
            if (hit.distance < hitData.Distance && !IsIgnored(hit.collider.transform, ignore))
            {
                hitData = new RayHitData(hit.point, hit.collider.gameObject, hit.distance);
            }
        }

        // A ray along z alone has no 2D direction, so the 2D pass is skipped.
        if (with2D && (Vector2)direction != Vector2.zero)
        {
            foreach (var hit in Physics2D.RaycastAll(origin, direction, distance, layerMask))
            {
                if (hit.distance < hitData.Distance && !IsIgnored(hit.collider.transform, ignore))
                {
                    // 2D hits have no z, so the origin's z is used for the point.
                    hitData = new RayHitData(new Vector3(hit.point.x, hit.point.y, origin.z), hit.collider.gameObject,
                        hit.distance);
                }
            }
        }

        // HitObj stays null when no hit passes, which gives false.
        return hitData.HitObj != null;
    }

    static bool IsIgnored(Transform hit, GameObject ignore)
    {
        // IsChildOf is also true for ignore itself, so its own collider is skipped.
        return ignore != null && hit.IsChildOf(ignore.transform);
    }
}
