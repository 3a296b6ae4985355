/*
 * Extension that returns a component of type T, adding one only when absent.
 */
using UnityEngine;

public static class GameObjectExtension
{
    /// <summary>
    /// 物体上已有该组件就返回它, 没有就加上一个
    /// </summary>
    public static T AddOrGetComponent<T>(this GameObject go) where T : Component
    {
        return go.TryGetComponent<T>(out var component) ? component : go.AddComponent<T>();
    }
}
