/*
 * Pooled record of one timed callback. Create takes an instance from ReferencePool, fills every
 * field, and stamps it with an ID from a static counter that increases with each Create.
 */
using GARMERO.Pool;
using System;

[Serializable]
public class TimeAction : IReference
{
    private static int _id = 0;
    public int ID;
    public float BeginTime { get; private set; }
    /// <summary>
    /// 到达Update的时间
    /// </summary>
    public float NextRunTime;
    public float DurationTime { get; private set; }
    public bool IsNoScale { get; private set; }
    /// <summary>
    /// 间隔时间运行Update，null则不会
    /// </summary>
    public float? Interval;
    public Action<TimeAction> Update { get; private set; }
    public Action CompalateAction { get; private set; }
    public Action KillAction { get; private set; }

    public TimeAction()
    {
    }

    /// <summary>
    /// 注意有后续update需要开发者自己释放
    /// </summary>
    public static TimeAction Create(float duration, Action compalateAction = null, Action killAction = null, Action <TimeAction> updateAction = null, bool isNoScale = false, float? interval = null)
    {
        TimeAction action = ReferencePool.Acquire<TimeAction>();
        action.DurationTime = duration;
        action.IsNoScale = isNoScale;
        action.Update = updateAction;
        action.KillAction = killAction;
        // The start is taken from unscaled time when isNoScale is set, so the timer keeps running
        // while the game is paused.
        action.BeginTime = isNoScale ? UnityEngine.Time.unscaledTime : UnityEngine.Time.time;
        action.Interval = interval;
        // NextRunTime begins at the start time, so an interval update is due on the first check.
        action.NextRunTime = action.BeginTime;
        action.CompalateAction = compalateAction;
        action.ID = _id++;
        return action;
    }
    public void Release()
    {
        ReferencePool.Release(this);
    }
    /// <summary>
    /// Nothing is reset on release; Create overwrites every field when the instance is reused.
    /// </summary>
    public void Clear()
    {
    }
}
