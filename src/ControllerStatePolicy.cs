/*
 * Returns the value stored under the largest key by a linear scan, so keys {1, 5, 3} give the
 * value at 5, and an empty dictionary gives default(T).
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 状态集合的优先级管理（用于优先判断）
/// </summary>
public class ControllerStatePolicy<T>
{
    /// <summary>
    /// 在当前字典中获取等级最高的数据
    /// </summary>
    /// <param name="stateLevels"></param>
    /// <returns></returns>
    public static T HighestLevelState(Dictionary<int, T> stateLevels)
    {
        int controllerLevel = int.MinValue;
        T state = default;
        foreach (var kvp in stateLevels)
        {
            // Using >= lets an entry keyed int.MinValue still be picked instead of default(T).
            if (kvp.Key >= controllerLevel)
            {
                controllerLevel = kvp.Key;
                state = kvp.Value;
            }
        }
        return state;
    }
}
