using UnityEngine;

/// <summary>
/// 图层拓展
/// </summary>
public static class LayerMaskExtension
{
    /// <summary>
    /// 从图层中排除一个层
    /// </summary>
    /// <param name="layerMask"></param>
    /// <param name="excludeLayer"></param>
    /// <returns></returns>
    public static LayerMask ExludeLayer(this LayerMask layerMask, int excludeLayer)
    {
        // Layer 0 is treated as nothing to exclude, so the Default layer can never be removed
        // through this method.
        if (excludeLayer == 0)
        {
            return layerMask;
        }
        return layerMask & ~(1 << excludeLayer);
    }
    /// <summary>
    /// 从图层中排除一个层
    /// </summary>
    /// <param name="layerMask"></param>
    /// <param name="excludeLayer"></param>
    /// <returns></returns>
    public static LayerMask ExludeLayerMask(this LayerMask layerMask, LayerMask excludeLayer)
    {
        if (excludeLayer == 0)
        {
            return layerMask;
        }
        // An empty mask leaves the input unchanged, which the bitwise removal would also do.
        return layerMask & ~excludeLayer;
    }
}
