/*
 * Pooled record handed to a buff body. It holds the holder, an optional target and extra data, a
 * start time, a playing callback, and ResumeCommand, which Create sets true and Buff.Clear sets
 * false for a body not yet over.
 */
using System;
using GARMERO.GameProgress;
using GARMERO.Pool;
using UnityEngine;


[Serializable]
public class HolderData : IReference
{
    public GameObject Holder;
    public GameObject Target;
    public object OtherData;
    public float BeginTime;


    public Action<PlayState> OnPlaying;
    public bool ResumeCommand;

    //创建函数
    public static HolderData Create(GameObject holder,Action<PlayState> onPlaying = null, GameObject target = null, object otherData = null)
    {
        var holderData = ReferencePool.Acquire<HolderData>();
        holderData.BeginTime = Time.time;
        holderData.Holder = holder;
        holderData.OnPlaying = onPlaying;
        holderData.Target = target;
        holderData.ResumeCommand = true;
        holderData.OtherData = otherData;
        return holderData;
    }
    
    public void Release()
    {
        ReferencePool.Release(this);
    }
    
    /// <summary>
    /// Clear leaves Holder, OtherData and BeginTime as they are; Create overwrites them on the next
    /// acquire.
    /// </summary>
    public void Clear()
    {
        // 重置状态
        ResumeCommand = false;
        Target = null;
        OnPlaying = null;
    }
}
