using System;

/// <summary>
/// 一个动画布尔参数及其值
/// </summary>
[Serializable]
public struct BoolAnimation
{
    public string AnimationName;
    public bool State;

    public BoolAnimation(string animationName, bool state)
    {
        AnimationName = animationName;
        State = state;
    }
}
