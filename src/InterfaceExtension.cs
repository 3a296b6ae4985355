/*
 * GameObject extensions that look up components by interface type, and component lookups that log
 * an error when nothing is found. The interface helpers call GetComponent or GetComponents on the
 * object itself, and the Try variants turn the result into a bool. The _C variants search the
 * object, its parents or its children, log through Debug_M on a miss, and still return the missing
 * result.
 */
using System;
using UnityEngine;

/// <summary>
/// 在物体自身的组件上按接口查找（不找子物体）
/// </summary>
public static class InterfaceExtension
{
    public static T GetInterface<T>(this GameObject go) where T : class
    {
        return go.GetComponent<T>();
    }

    public static bool TryGetInterface<T>(this GameObject go, out T value) where T : class
    {
        value = go.GetComponent<T>();
        return value != null;
    }

    public static T[] GetInterfaces<T>(this GameObject go) where T : class
    {
        return go.GetComponents<T>();
    }

    public static bool TryGetInterfaces<T>(this GameObject go, out T[] values) where T : class
    {
        values = go.GetComponents<T>();
        // Success means at least one component; an empty array gives false.
        return values.Length > 0;
    }

    /// <summary>
    /// 有这个接口就执行 action，返回是否执行了
    /// </summary>
    public static bool TryGetInterfaceRunAction<T>(this GameObject go, Action<T> action) where T : class
    {
        if (!go.TryGetInterface(out T value))
        {
            return false;
        }

        action(value);
        return true;
    }

    /// <summary>
    /// 取不到时报错的 GetComponent
    /// </summary>
    public static T GetComponent_C<T>(this GameObject go)
    {
        var component = go.GetComponent<T>();
        if (component == null)
        {
            Debug_M.LogErr($"{go.name} 上没有组件:{typeof(T).Name}");
        }

        return component;
    }

    public static T GetComponentInParent_C<T>(this GameObject go)
    {
        var component = go.GetComponentInParent<T>();
        if (component == null)
        {
            Debug_M.LogErr($"{go.name} 的父物体上没有组件:{typeof(T).Name}");
        }

        return component;
    }

    public static T GetComponentInChildren_C<T>(this GameObject go)
    {
        // Passing true includes inactive children in the search.
        var component = go.GetComponentInChildren<T>(true);
        if (component == null)
        {
            Debug_M.LogErr($"{go.name} 的子物体上没有组件:{typeof(T).Name}");
        }

        return component;
    }
}
