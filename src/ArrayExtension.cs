/*
 * Sets bit n for each layer index n, so {0, 8} gives 1 | 256 = 257, and an empty array gives 0.
 */
using UnityEngine;

/// <summary>
/// 数组拓展
/// </summary>
public static class ArrayExtension
{
    // 数组转化为图层
    public static LayerMask ToLayerMask(this int[] layerArray)
    {
        int result = 0;
        foreach (int layer in layerArray)
        {
            result |= 1 << layer;
        }
        return result;
    }
}
