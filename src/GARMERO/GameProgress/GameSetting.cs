/*
 * Looks up game options by key in a dictionary on the current GameSetting instance.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GARMERO.GameProgress
{
    /// <summary>
    /// 游戏选项(如 OpenScreenAim、IsShowControllInfo), 按名字取值; 没设置的选项取默认值
    /// </summary>
    [CreateAssetMenu(fileName = "GameSetting", menuName = "GARMEROFrame/Setting/GameSetting", order = 1)]
    public class GameSetting : Setting<GameSetting>
    {
        public Dictionary<string, object> Settings = new();

        public static T GetSetting<T>(string key)
        {
            // A missing key gives default(T); a stored value of another type makes the cast throw
            // InvalidCastException.
            return Instance.Settings.TryGetValue(key, out var value) ? (T)value : default;
        }
    }
}
