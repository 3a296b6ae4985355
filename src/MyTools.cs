/*
 * Static math helpers in nested classes: Ease interpolations, Angle rotations, and MyMath
 * clamping, range and Bezier helpers, plus a top-level lerp and layer-mask tests.
 */
using UnityEngine;

/// <summary>
/// 通用工具: 缓动、角度、数学与层级判断; 需要直接使用其中的类时写 using static MyTools;
/// </summary>
public static class MyTools
{
    /// <summary>
    /// 缓动函数(start, end, value), value 取 0 到 1
    /// </summary>
    public static class Ease
    {
        public static float linear(float start, float end, float value)
        {
            return Mathf.Lerp(start, end, value);
        }

        public static float easeInQuart(float start, float end, float value)
        {
            // Quartic curve: at value 0.5 the result is start plus 1/16 of the span, so 0 to 16
            // gives 1.
            return (end - start) * value * value * value * value + start;
        }

        public static float easeOutBack(float start, float end, float value)
        {
            const float s = 1.70158f;
            // Shifting value by -1 makes value 1 land exactly on end and value 0 on start; s sets
            // how far the curve overshoots end before settling.
            value -= 1;
            return (end - start) * (value * value * ((s + 1) * value + s) + 1) + start;
        }
    }

    public static class Angle
    {
        /// <summary>
        /// 绕z轴转动, 使物体的右方指向 direction; 原有的x、y角度保留
        /// </summary>
        public static Quaternion RotateToDirection(Quaternion rotation, Vector3 direction)
        {
            var euler = rotation.eulerAngles;
            // Atan2 gives the direction's angle from +x, so (0,1) gives 90 degrees.
            return Quaternion.Euler(euler.x, euler.y, Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg);
        }

        public static Vector3 RotateVector(Vector3 vector, float angle, Vector3 axis)
        {
            return Quaternion.AngleAxis(angle, axis) * vector;
        }
    }

    public static class MyMath
    {
        public static int Clamp(int value, int min, int max)
        {
            return Mathf.Clamp(value, min, max);
        }

        public static bool IsInRange(float value, Vector2 range)
        {
            // Both ends are inclusive; range.x is the minimum and range.y the maximum.
            return value >= range.x && value <= range.y;
        }

        /// <summary>
        /// 二次贝塞尔曲线, 控制点取在使曲线于 t = 0.5 经过 mid 的位置, 所以 mid 就是弧线的中点
        /// </summary>
        public static Vector3 GetBezierPoint_MidHight(float t, Vector3 start, Vector3 mid, Vector3 end)
        {
            // Example: start (0,0), end (2,0) and mid (1,1) give control (2,2)-(1,0) = (1,2). At t
            // 0.5 the curve is 0.25*start + 0.5*control + 0.25*end = (1,1).
            Vector3 control = mid * 2 - (start + end) * 0.5f;
            float u = 1 - t;
            return start * (u * u) + control * (2 * u * t) + end * (t * t);
        }
    }

    public static Vector3 GetBetweenPoint(Vector3 start, Vector3 end, float rate = 0.5f)
    {
        return Vector3.Lerp(start, end, rate);
    }

    public static bool HasLayer(LayerMask layerMask, int layer)
    {
        // Bit test: layer 3 checks bit 1<<3 = 8 of the mask value.
        return (layerMask.value & (1 << layer)) != 0;
    }

    public static bool IsInLayerMask(LayerMask layerMask, int layer)
    {
        return HasLayer(layerMask, layer);
    }

    public static float GetAbs(float value)
    {
        return Mathf.Abs(value);
    }
}
