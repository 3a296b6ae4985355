/*
 * Tracks active buffs on GameObjects in two indexes: per holder by buff name, and by id. AddBuff
 * uses the BuffAddType of the first listed buff to decide whether a same-named buff stacks,
 * replaces it, or is turned away. A new Buff starts its body at once but is listed only after the
 * next Update. Removal drops the entries from both indexes and gives the Buff back to the
 * ReferencePool, whose Clear turns off a running body's ResumeCommand. Leaving a scene releases
 * every buff and cancels the Buff token in GlobalCancel; entering a scene resets it.
 */
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using GARMERO.GameProgress;
using GARMERO.Pool;
using GARMERO.Utility;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;


[CreateAssetMenu(fileName = "BuffManager", menuName = "GARMEROFrame/Manager/BuffManager", order = 1)]
public class BuffManager : ManagerBase<BuffManager>, IBuffManager
{
    
    //标识这个对象拥有的所有的buff
    private Dictionary<GameObject, Dictionary<string, List<Buff>>> _buffsByInstance = new Dictionary<GameObject, Dictionary<string, List<Buff>>>();
    //存储ID对象
    private Dictionary<int, Buff> _buffsById = new Dictionary<int, Buff>();
    
    /// <summary>
    /// This map is public and this class never fills it; only the string overload of AddBuff reads
    /// it.
    /// </summary>
    public Dictionary<string, BuffData> _registeredBuffs;

    /// <summary>
    /// Returns the live id map itself, not a copy, so callers see the manager's current state.
    /// </summary>
    public Dictionary<int, Buff> GetBuffData() => _buffsById;

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    public int AddBuff(BuffData buffData, HolderData holderData)
    {
        // A null asset adds nothing. The HolderData goes back to its pool and -1 signals failure.
        if (buffData == null)
        {
            holderData?.Release();
            return -1;
        }

        Debug_M.Log("buff:" + holderData.Holder.gameObject.name + ":AddBuff,buffname:" + buffData.name);
        // 获取或创建GameObject的buffs字典
        if (!_buffsByInstance.TryGetValue(holderData.Holder, out var buffs))
        {
            // The first buff on a holder creates that holder's per-name dictionary. The dictionary
            // stays in _buffsByInstance after its buffs are removed.
            buffs = new Dictionary<string, List<Buff>>();
            _buffsByInstance[holderData.Holder] = buffs;
        }

        // 获取或创建buff类型的列表
        if (buffs.TryGetValue(buffData.name, out var buffList) && buffList.Count > 0)
        {
            // 已有相同类型的buff存在
            Buff existingBuff = buffList[0];

            // The rule comes from the buff already listed, not from the incoming asset. A name
            // whose list is empty counts as absent, and buffs added earlier in the same frame are
            // not listed yet, so they do not count either.
            switch (existingBuff.BuffAddType)
            {
                case BuffAddType.Overflying:
                    // 叠加新buff
                    return AddNewBuff(buffData, holderData, buffs);

                // Refresh removes the first listed copy and starts a fresh one with the new
                // HolderData. With a single copy, the buff restarts its body.
                case BuffAddType.Refresh:
                    // 刷新已有buff
                    RemoveBuffById(existingBuff.Id);
                    return AddNewBuff(buffData, holderData, buffs);

                // Any other add type keeps the running buff and returns its id. The unused
                // HolderData is released because no Buff took it.
                default:
                    // 保留现有buff，不添加新buff
                    holderData.Release();
                    return existingBuff.Id;
            }
        }
        else
        {
            // 没有相同类型的buff，直接添加
            return AddNewBuff(buffData, holderData, buffs);
        }
    }

    /// <summary>
    /// Resolves a registered name to its BuffData. An unknown name logs, releases the HolderData
    /// and returns -1.
    /// </summary>
    public int AddBuff(string buffName, HolderData holderData)
    {
        if (!_registeredBuffs.TryGetValue(buffName, out var buffdata))
        {
            Debug_M.Log("没有这个buff:" + buffName);
            holderData?.Release();
            return -1;
        }

        return AddBuff(buffdata, holderData);
    }

    private int AddNewBuff(BuffData buffData, HolderData holderData,
        Dictionary<string, List<Buff>> buffs)
    {
        Debug_M.Log("buff:创建");
        // The returned id is usable at once. HasBuff and the removal methods find the buff only
        // after AddBuffNextFrame lists it.
        var newBuff = Buff.GetActiveBuff(buffData, holderData);
        AddBuffNextFrame(newBuff, buffs).Forget();
        return newBuff.Id;
    }

    async UniTaskVoid AddBuffNextFrame(Buff newBuff, Dictionary<string, List<Buff>> buffs)
    {
        // Waiting one Update lets the buff body start before it is listed; a buff whose body ended
        // within that frame found nothing to remove, so it is released instead of listed.
        await UniTask.Yield(PlayerLoopTiming.Update);
        // If the body ended during that frame, Buff.BeginBuff has already called RemoveBuffById
        // and found nothing. The Buff is therefore released here instead of being listed.
        if (newBuff.IsOver)
        {
            ReferencePool.Release(newBuff);
            return;
        }
        Debug_M.Log($"buffs:{buffs == null}");
        if (!buffs.ContainsKey(newBuff.BuffName))
        {
            buffs[newBuff.BuffName] = new List<Buff>();
        }

        buffs[newBuff.BuffName].Add(newBuff);

        // Ids come from Buff's static counter, which starts at 1 and never hands out zero or less.
        // They can therefore never equal the -1 failure value.
        _buffsById.Add(newBuff.Id, newBuff);
    }

    // 检查GameObject是否有指定类型的buff
    public bool HasBuff(GameObject buffholder, string buffName)
    {
        // True only while the name's list is non-empty. RemoveBuffById can leave an empty list
        // under the name, and that counts as no buff.
        if (_buffsByInstance.TryGetValue(buffholder, out var buffs) &&
            buffs.TryGetValue(buffName, out var buffList) &&
            buffList.Count > 0)
        {
            return true;
        }

        return false;
    }

    // 根据类型移除GameObject的所有buff
    public void RemoveBuff(GameObject buffholder, string buffName)
    {
        // Releases every copy of the named buff on the holder and removes the name key. Each
        // release runs Buff.Clear, which sets ResumeCommand to false for a body not yet over.
        if (_buffsByInstance.TryGetValue(buffholder, out var buffs) &&
            buffs.TryGetValue(buffName, out var buffList))
        {
            // 从ID映射中移除
            foreach (var buff in buffList)
            {
                _buffsById.Remove(buff.Id);
                ReferencePool.Release(buff);
            }

            buffList.Clear();
            buffs.Remove(buffName);
        }
    }

    // 根据ID移除特定buff
    public void RemoveBuffById(int buffId)
    {
        // A Buff's own body calls this with its id when it ends. Once that id is gone, for example
        // after a release, the call does nothing, so it cannot remove a pooled Buff that was
        // reused under a new id.
        if (_buffsById.TryGetValue(buffId, out var buff))
        {
            GameObject buffHolder = buff.BuffHolder;

            // 从按实例存储中移除
            if (_buffsByInstance.TryGetValue(buffHolder, out var buffDict) &&
                buffDict.ContainsKey(buff.BuffName))
            {
                // Only the list entry is removed; the emptied list stays under its name.
                buffDict[buff.BuffName].Remove(buff);
            }

            Debug.Log("StopBuff_3");
            // 从ID映射中移除
            _buffsById.Remove(buffId);

            ReferencePool.Release(buff);
        }
    }

    // 清除指定GameObject上的所有buff
    public void RemoveAllBuffByInstance(GameObject buffHolder)
    {
        // Empties the holder's inner dictionary but keeps the holder key, so a later AddBuff
        // reuses that dictionary.
        if (_buffsByInstance.TryGetValue(buffHolder, out var buffs))
        {
            // 从ID映射中移除该GameObject的所有buff
            foreach (var buffList in buffs.Values)
            {
                foreach (var buff in buffList)
                {
                    _buffsById.Remove(buff.Id);
                    ReferencePool.Release(buff);
                }
            }

            buffs.Clear();
        }

    }

    // 清除所有buff
    public void ClearAllBuff()
    {
        // 直接释放所有buff，无需逐个清除
        foreach (var buff in _buffsById)
        {
            // Buffs are released before the maps are emptied. A body that ends afterwards and
            // calls RemoveBuffById finds nothing.
            ReferencePool.Release(buff.Value);
        }

        //清空所有记录
        _buffsById.Clear();
        _buffsByInstance.Clear();
    }


    public override void Tick()
    {
    }


    public override void Initialize()
    {
        base.Initialize();
        // Each Initialize starts from new, empty maps and resets the Buff token.
        _buffsByInstance = new Dictionary<GameObject, Dictionary<string, List<Buff>>>();
        _buffsById = new Dictionary<int, Buff>();
        GlobalCancel.ResetTocken(GlobalCancel.TockenType.Buff);
    }

    public override void OnEnterScene()
    {
        base.OnEnterScene();
        // Resets the cancel state and token that OnQuitScene cancelled, so buffs in the new scene
        // get a live token.
        GlobalCancel.ResetCancle(GlobalCancel.TockenType.Buff);
        GlobalCancel.ResetTocken(GlobalCancel.TockenType.Buff);
    }

    public override void OnQuitScene()
    {
        base.OnQuitScene();
        // Buffs are released first, and the Buff cancel state and token are cancelled after that.
        ClearAllBuff();
        GlobalCancel.Cancel(GlobalCancel.TockenType.Buff);
        GlobalCancel.CancelTocken(GlobalCancel.TockenType.Buff);
    }

    public override void OnQuitGame()
    {
    }
}
