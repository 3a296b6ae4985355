/*
 * GameObject extension methods that forward buff queries, additions and removals to
 * GameEntry.BuffManager. Buffs are named by string, by BuffType's ToString, or by the BuffData
 * asset's name.
 */
using System;
using GARMERO.GameProgress;
using UnityEngine;

public static class BuffExtension
{
    /// <summary>
    /// Returns false during the frame a buff is added, because BuffManager lists a new buff only
    /// after one Update.
    /// </summary>
    public static bool HasBuff(this GameObject buffHolder, BuffType buffName)=>GameEntry.BuffManager.HasBuff(buffHolder, buffName.ToString());
    
    /// <summary>
    /// 添加Buff
    /// </summary>
    /// <param name="buffolder"></param>
    /// <param name="buffData"></param>
    /// <param name="onplaying"></param>
    /// <param name="target"></param>
    public static int AddBuff(this GameObject buffolder, BuffData buffData,Action<PlayState> onplaying=null,GameObject target = null)
    {
        // Each call takes a new pooled HolderData, which goes back to the pool when the Buff's
        // body ends.
        return GameEntry.BuffManager.AddBuff(buffData,HolderData.Create(buffolder,onplaying,target));
    }
    
    // 多buff情况下使用的添加
    public static void AddBuffs(this GameObject buffolder, BuffData[] buffData,Action<PlayState> onplaying=null,GameObject target = null)
    {
        // A null array adds nothing. Each element gets its own HolderData, and the ids that
        // BuffManager returns are dropped.
        if(buffData!=null)
            foreach (var item in buffData)
            {
                GameEntry.BuffManager.AddBuff(item,HolderData.Create(buffolder,onplaying,target));
            }
    }

    public static void RemoveAllBuff(this GameObject user)
    {
        GameEntry.BuffManager.RemoveAllBuffByInstance(user);
    }

    public static void RemoveBuff(this GameObject user, string buffName)
    {
        GameEntry.BuffManager.RemoveBuff(user, buffName);
    }
    
    public static void RemoveBuff(this GameObject user, BuffData buffData)
    {
        // AddBuff files buffs under the asset's name, so removing by that name drops every stacked
        // copy of the buff on this holder.
        GameEntry.BuffManager.RemoveBuff(user, buffData.name);
    }
    
    public static void RemoveBuff(this GameObject user, BuffType buffName)
    {
        GameEntry.BuffManager.RemoveBuff(user, buffName.ToString());
    }
}
