namespace GARMERO.UI
{
    /// <summary>
    /// 面板显示的时间（不受时间缩放影响）: 显示 Duration 秒后关闭, 开头 FadeinTime 秒淡入, 最后 FadeoutTime 秒淡出
    /// </summary>
    public struct UITimeData
    {
        public float Duration;
        public float FadeinTime;
        public float FadeoutTime;

        public UITimeData(float duration, float fadeinTime = 0, float fadeoutTime = 0)
        {
            Duration = duration;
            FadeinTime = fadeinTime;
            FadeoutTime = fadeoutTime;
        }

        /// <summary>
        /// 显示了 time 秒时的透明度
        /// </summary>
        public float GetAlpha(float time)
        {
            if (FadeinTime > 0 && time < FadeinTime)
            {
                return time / FadeinTime;
            }
            if (FadeoutTime > 0 && time > Duration - FadeoutTime)
            {
                return (Duration - time) / FadeoutTime;
            }
            return 1;
        }
    }
}
