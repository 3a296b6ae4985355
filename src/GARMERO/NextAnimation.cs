/*
 * Serializable holder naming the animation to play next.
 */
using System;

namespace GARMERO
{
    /// <summary>
    /// 下一个要播放的动画名
    /// </summary>
    [Serializable]
    public struct NextAnimation
    {
        public string animationName;
    }
}
