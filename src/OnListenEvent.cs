using UnityEngine;

/// <summary>
/// 被听到的声音: 发出者成为听者的目标
/// </summary>
public struct OnListenEvent
{
    public GameObject Speaker;

    public OnListenEvent(GameObject speaker)
    {
        Speaker = speaker;
    }
}
