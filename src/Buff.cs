using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

using GARMERO.Pool;


using GARMERO.Utility;
using GARMERO.GameProgress;
using VContainer;


[System.Serializable]
public class Buff : IReference
{
    private static int BuffID = 1;

    public int Id;
    public string BuffName;
    public BuffAddType BuffAddType;
    /// <summary>
    /// Set when the body has ended, so a buff not yet listed is released instead.
    /// </summary>
    public bool IsOver;

    private HolderData _holderData;
    public GameObject BuffHolder => _holderData.Holder;
    

    /// <summary>
    /// Ids start at 1 and wrap back to 1 if the counter overflows, so a live buff id is never zero
    /// or negative; -1 stays free for "not added".
    /// </summary>
    private static int GetID()
    {
        if (BuffID <= 0)
            BuffID = 1;
        return BuffID++;
    }
    
    
    /// <summary>
    /// Runs the buff's own async body, then removes this buff by id whether the body finished or
    /// was cancelled, so ending the effect also drops its bookkeeping; the HolderData goes back to
    /// its pool only then, so no later buff takes it over while this body still reads it.
    /// </summary>
    private async void BeginBuff(BuffData buffData, HolderData holderData)
    {
        if (buffData == null)
        {
            return;
        }

        Debug_M.Log("1buffData:" + buffData.name);
        var id = Id;
        try
        {
            await buffData.BeginBuff(holderData);
        }
        catch (OperationCanceledException e)
        {
        }
        if (Id == id)
        {
            IsOver = true;
        }
        GameEntry.BuffManager?.RemoveBuffById(id);
        holderData.Release();
    }

    public static Buff GetActiveBuff(BuffData buffData, HolderData holderData)
    {
        // 创建并配置新Buff
        var newBuff = ReferencePool.Acquire<Buff>();
        newBuff.Id = GetID();
        newBuff.IsOver = false;
        newBuff._holderData = holderData;
        newBuff.BuffAddType = buffData.BuffAddType;
        // The async body starts before BuffName is set, so BeginBuff must not read BuffName on its
        // first synchronous step.
        newBuff.BeginBuff(buffData, holderData);
        newBuff.BuffName = buffData.name;
        return newBuff;
    }

    /// <summary>
    /// Called by the reference pool on release; stops a body still running, which then gives the
    /// HolderData back.
    /// </summary>
    public void Clear()
    {
        if (!IsOver)
        {
            _holderData.ResumeCommand = false;
        }
        _holderData = null;
    }
}
