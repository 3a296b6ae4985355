/*
 * Treats the dictionary keys as priority levels and returns the largest one: keys {1, 5, 3} give
 * 5, and an empty dictionary gives int.MinValue.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 状态集合的优先级管理
/// </summary>
public class ControllerLevelPolicy<T>
{
    /// <summary>
    /// 获取优先级最高的level
    /// </summary>
    public static int HighestLevel(Dictionary<int, T> stateLevels)
    {
        int controllerLevel = int.MinValue;
        foreach (var kvp in stateLevels)
        {
            if (kvp.Key > controllerLevel)
            {
                controllerLevel = kvp.Key;
            }
        }
        return controllerLevel;
    }
}
