/*
 * Tracks one running skill as a pooled record. CreateSKill takes a record from ReferencePool,
 * gives it the next id from a static counter and starts BeginSkill without awaiting it. BeginSkill
 * awaits the skill, then asks SkillManager to remove the record by id.
 */
using System;
using System.Threading;
using Cysharp.Threading.Tasks;
using GARMERO.GameProgress;
using GARMERO.Pool;
using UnityEngine;

[Serializable]
public class OnRunningSKillData : IReference
{
    public string SkillName;
    public int Id;
    public HolderData _SkillHolderData { get; private set; }
    /// <summary>
    /// Shared by all records and never reset here: GetID returns the current value and then
    /// increments it, so ids run 0, 1, 2.
    /// </summary>
    private static int SkillID = 0; // 技能ID计数器
    private CancellationTokenSource cancellationTokenSource;

    private static int GetID()
    {
        return SkillID++;
    }

    private async UniTask BeginSkill(CancellationToken cancellationToken, HolderData skillHolderData, SkillData skillData)
    {
        // The holder is stored before the null check, so Clear releases it for a null skill too.
        _SkillHolderData = skillHolderData;
        // Id is copied because a released record can be reacquired by CreateSKill and given a new
        // Id while this task is still waiting.
        var id = Id;
        if (skillData == null)
        {
            // Nothing runs; the skill waits a frame for UseSkill to list it, then removes itself.
            await UniTask.Yield();
            GameEntry.SkillManager.RemoveSkillById(id);
            return;
        }

        try
        {
            await skillData.UseSkill(cancellationToken, skillHolderData);
        }
        catch (OperationCanceledException)
        {
            Debug.Log("Task was canceled.");
        }

        GameEntry.SkillManager.RemoveSkillById(id);
        await UniTask.CompletedTask;
    }


    public static OnRunningSKillData CreateSKill(CancellationToken cancellationToken, HolderData skillHolderData, SkillData skillData)
    {
        var data = ReferencePool.Acquire<OnRunningSKillData>();
        data.Id = GetID();
        data.SkillName = skillData?.SkillType;
        data.BeginSkill(cancellationToken, skillHolderData, skillData).Forget();
        return data;
    }

    public void Clear()
    {
        _SkillHolderData.Release();
        _SkillHolderData = null;
    }
}
