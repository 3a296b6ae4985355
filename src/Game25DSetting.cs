/*
 * 2.5D settings: a depth-to-sorting-order scale, a same-lane Z tolerance, and helpers for
 * ground-plane distance and Z-lane checks.
 */
using GARMERO.GameProgress;
using UnityEngine;

/// <summary>
/// 2.5D 的设置: 深度到绘制顺序的比例, 同一Z道的范围
/// </summary>
[CreateAssetMenu(fileName = "Game25DSetting", menuName = "GARMEROFrame/Setting/Game25DSetting", order = 1)]
public class Game25DSetting : Setting<Game25DSetting>
{
    public float SortingOrderScale = 100;

    /// <summary>
    /// 两点的Z差不超过它时算在同一Z道
    /// </summary>
    public float ZDistance = 0.5f;

    public float GetDistance_ExludeY(Vector3 a, Vector3 b)
    {
        // Dropping y measures distance on the ground plane: (0,5,0) and (3,0,4) come out 5 apart.
        a.y = 0;
        b.y = 0;
        return Vector3.Distance(a, b);
    }

    public bool IsInDistance_Z(Vector3 a, Vector3 b)
    {
        return Mathf.Abs(a.z - b.z) <= ZDistance;
    }
}
