using UnityEngine;

public static class ColorExtension
{
    /// <summary>
    /// 返回换了透明度的颜色
    /// </summary>
    public static Color SetAlpha(this Color color, float alpha)
    {
        color.a = alpha;
        return color;
    }
}
