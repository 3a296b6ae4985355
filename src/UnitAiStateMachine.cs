/*
 * On Show, points the object's BehaviorTree components at the entry trees, one component per
 * entry, and adds components when there are too few. Hide and Pause stop the trees, and Resume
 * restarts them. Entries given through ResetData last only until the next Hide; otherwise
 * aiData.EntryBehaviors is used.
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using UnityEngine;

/// <summary>
/// 显示时用入口行为树驱动物体上的 BehaviorTree（每个入口一个），隐藏和暂停时停下
/// </summary>
public class UnitAiStateMachine : UnitBase, IUnitAIStateMachine
{
    [SerializeField] private UnitAiStateMachineData aiData;
    private ExternalBehavior[] _entryBehaviors;
    private readonly List<BehaviorTree> _trees = new List<BehaviorTree>();

    /// <summary>
    /// 在 Show 之前调用，替换这次显示用的入口行为树
    /// </summary>
    public void ResetData(ExternalBehavior[] entryBehaviors)
    {
        _entryBehaviors = entryBehaviors;
    }

    public BehaviorTree GetBehaviorTree()
    {
        // Before the first Show the list is empty, so this falls back to any BehaviorTree on the
        // object, which may be null.
        return _trees.Count > 0 ? _trees[0] : GetComponent<BehaviorTree>();
    }

    public override void Show()
    {
        // With neither ResetData entries nor aiData, the array is empty and no tree is given a
        // behaviour.
        var entries = _entryBehaviors ?? (aiData == null ? new ExternalBehavior[0] : aiData.EntryBehaviors);
        _trees.Clear();
        _trees.AddRange(GetComponents<BehaviorTree>());
        for (int i = 0; i < entries.Length; i++)
        {
            // Existing trees beyond the entry count stay in the list with their current settings,
            // and Hide, Pause and Resume still apply to them.
            if (i >= _trees.Count)
            {
                _trees.Add(gameObject.AddComponent<BehaviorTree>());
            }

            _trees[i].enabled = true;
            _trees[i].ExternalBehavior = entries[i];
        }
    }

    public override void Hide()
    {
        _entryBehaviors = null;
        foreach (var tree in _trees)
        {
            tree.DisableBehavior();
        }
    }

    public override void Pause()
    {
        base.Pause();
        foreach (var tree in _trees)
        {
            tree.DisableBehavior();
        }
    }

    public override void Resume()
    {
        base.Resume();
        foreach (var tree in _trees)
        {
            tree.EnableBehavior();
        }
    }
}
