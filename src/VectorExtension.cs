using UnityEngine;

/// <summary>
/// 矢量拓展
/// </summary>
public static class VectorExtension
{
    /// <summary>
    /// 旋转缩放生成偏移值后叠加到世界位置
    /// </summary>
    /// <param name="point"></param>
    /// <param name="center"></param>
    /// <param name="axis"></param>
    /// <param name="angleDegrees"></param>
    /// <returns></returns>
    public static Vector3 RotatePointAroundPivot(this Vector3 point, Vector3 center, Vector3 axis, float angleDegrees)
    {
        // 将点相对于旋转中心进行平移
        Vector3 translatedPoint = point - center;

        // 旋转点
        Vector3 rotatedPoint = Quaternion.AngleAxis(angleDegrees, axis) * translatedPoint;

        // 平移回原始位置
        return center + rotatedPoint;
    }
}
