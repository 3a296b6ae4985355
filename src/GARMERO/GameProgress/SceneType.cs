using System;

namespace GARMERO.GameProgress
{
    /// <summary>
    /// 关卡的场景类型, UI 用标志位决定能在哪些场景显示
    /// </summary>
    [Flags]
    public enum SceneType
    {
        None = 0,
        Menu = 1,
        Game = 1 << 1
    }
}
