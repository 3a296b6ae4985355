using System;
using Cysharp.Threading.Tasks;
using GARMERO.GameProgress;
using UnityEngine;

/// <summary>
/// 同名buff再次添加时的处理方式
/// </summary>
public enum BuffAddType
{
    Keep,       //保留旧buff
    Refresh,    //移除旧buff，重新开始
    Overflying  //叠加
}

/// <summary>
/// Buff asset: its name is the buff type. The default body calls OnBuffBegin, reports Running
/// every Interval until Duration has passed from the holder's BeginTime, then calls OnBuffEnd.
/// </summary>
[CreateAssetMenu(fileName = "BuffData", menuName = "GARMEROFrame/Buff/BuffData", order = 1)]
public class BuffData : ScriptDataBase
{
    public float Duration = 1;
    public float Interval = 0.1f;
    public BuffAddType BuffAddType = BuffAddType.Refresh;

    public virtual async UniTask BeginBuff(HolderData holderData)
    {
        OnBuffBegin(holderData);
        holderData.OnPlaying?.Invoke(PlayState.Start);
        try
        {
            // Ends by Duration, by the holder's ResumeCommand (cleared when the buff is removed) or
            // by the Buff token.
            while (Time.time - holderData.BeginTime < Duration && holderData.ResumeCommand)
            {
                holderData.OnPlaying?.Invoke(PlayState.Running);
                await UniTask.Delay(TimeSpan.FromSeconds(Interval), false, PlayerLoopTiming.Update,
                    GlobalCancel.GetTocken(GlobalCancel.TockenType.Buff));
            }
        }
        finally
        {
            holderData.OnPlaying?.Invoke(PlayState.End);
            // A refreshed or stacked buff of the same name still acting keeps the effect on.
            if (CountActing(holderData.Holder) <= (holderData.ResumeCommand ? 1 : 0))
            {
                OnBuffEnd(holderData);
            }
        }
    }

    private int CountActing(GameObject holder)
    {
        var count = 0;
        foreach (var buff in GameEntry.BuffManager.GetBuffData().Values)
        {
            if (buff.BuffHolder == holder && buff.BuffName == name)
            {
                count++;
            }
        }
        return count;
    }

    protected virtual void OnBuffBegin(HolderData holderData)
    {
    }

    protected virtual void OnBuffEnd(HolderData holderData)
    {
    }

    /// <summary>
    /// 下一次执行的时间
    /// </summary>
    public float GetNextCDTime() => Time.time + Interval;

    /// <summary>
    /// 从现在起buff结束的时间
    /// </summary>
    public float GetOverTime() => Time.time + Duration;
}
