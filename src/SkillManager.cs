/*
 * Tracks running skills both by id and by holder GameObject. UseSkill wraps a SkillData in an
 * OnRunningSKillData, whose task starts at once, and records it in both maps. That task removes
 * its own id when UseSkill returns or throws OperationCanceledException. RemoveSkill,
 * RemoveSkillById and RemoveAllSkill drop records from the maps and release them to ReferencePool,
 * and the GameObject extensions forward to GameEntry.SkillManager.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using GARMERO.GameProgress;
using GARMERO.Pool;
using UnityEngine;
using VContainer;

public static class SkillManagerExtension
{
    public static int UseSkill(this GameObject user, SkillData skill, GameObject target = null, Action<PlayState> onplaying = null, IInterface extraData = null)
    {
        return GameEntry.SkillManager.UseSkill(skill, HolderData.Create(user, onplaying, target, extraData));
    }

    public static void RemoveSkill(this GameObject user, SkillType skillType)
    {
        // The name is matched against SkillName, which comes from SkillData.SkillType, so the
        // ToString text must equal that string.
        GameEntry.SkillManager.RemoveSkill(user, skillType.ToString());
    }

    public static void RemoveSkillById(this GameObject user, int skillId)
    {
        GameEntry.SkillManager.RemoveSkillById(skillId);
    }
}

[CreateAssetMenu(fileName = "SkillManager", menuName = "GARMEROFrame/Manager/SkillManager", order = 1)]
public class SkillManager : ManagerBase<SkillManager>, ISkillManager
{
    /// <summary>
    /// Set on every OnEnable, so it points at the last enabled SkillManager asset.
    /// </summary>
    public static SkillManager Instance; // 单例实例

    [SerializeField] // 在Inspector中显示，但通常应该设计为私有字段
    public Dictionary<string, SkillData> skillTemplates; // 技能模板字典，初始状态可能需在外部初始化

    [Inject]
    public ObjectPoolManager ObjectPoolManager;

    protected override void OnEnable()
    {
        base.OnEnable();
        Instance = this;
    }

    // 使用技能ID引用
    private Dictionary<int, OnRunningSKillData> skillsById = new(); // 保持对已添加技能的引用映射

    private Dictionary<GameObject, List<OnRunningSKillData>> skillsByHolder = new(); // 保持对已添加技能的引用映射
    /// <summary>
    /// Its token is passed to every skill started here.
    /// </summary>
    private CancellationTokenSource cancellationTokenSource = new();

    // 添加技能buff 返回技能id
    public int UseSkill(SkillData skillData, HolderData skillHolderData)
    {
        var data = OnRunningSKillData.CreateSKill(cancellationTokenSource.Token, skillHolderData, skillData);
        skillsById[data.Id] = data;

        // A holder seen for the first time gets an empty list before the record is added.
        if (!skillsByHolder.TryGetValue(skillHolderData.Holder, out var skillList))
        {
            skillsByHolder.Add(skillHolderData.Holder,new List<OnRunningSKillData>());
        }
        skillsByHolder[skillHolderData.Holder].Add(data);

        return data.Id;
    }

    // 返回技能是否已经结束
    public bool JudgeSkillIsOver(int skillId)
    {
        // An absent id means the skill is over, which is also the answer for an id never issued,
        // such as -1.
        if (skillsById.ContainsKey(skillId))
        {
            return false;
        }

        return true;
    }

    // 使用技能模板名称
    public int UseSkill(string skillName, HolderData holderData)
    {
        if (skillTemplates.TryGetValue(skillName, out var skillData))
        {
            return UseSkill(skillData, holderData);
        }

        // -1 marks a missing template; issued ids start at 0, so it never names a skill.
        return -1;
    }

    // 移除技能
    public void RemoveSkill(GameObject holder, string skillName)
    {
        if (skillsByHolder.TryGetValue(holder, out var skillsList))
        {
            // Walks backwards so RemoveAt does not skip entries: with matches at 0 and 1, index 1
            // goes first, then 0.
            for (int i = skillsList.Count - 1; i >= 0; i--)
            {
                if (skillsList[i].SkillName.Equals(skillName))
                {
                    skillsById.Remove(skillsList[i].Id);
                    ReferencePool.Release(skillsList[i]);
                    skillsList.RemoveAt(i);
                }
            }
        }
    }

    /// <summary>
    /// 根据id移除技能
    /// </summary>
    /// <param name="skillId"></param>
    public void RemoveSkillById(int skillId)
    {
        Debug_M.Log($"移除buff:{skillId}");
        if (skillsById.TryGetValue(skillId, out var skill))
        {
            if (skillsByHolder.TryGetValue(skill._SkillHolderData.Holder, out var skillsList))
            {
                for (int i = 0; i < skillsList.Count; i++)
                {
                    if (skillsList[i].Id == skillId)
                    {
                        Debug_M.Log($"移除buff成功:{skillId}");
                        skillsList.RemoveAt(i);
                        break;
                    }
                }
            }

            ReferencePool.Release(skill);
            skillsById.Remove(skillId);
        }
        else
        {
            Debug_M.Log($"移除buff失败，没有找到:{skillId}");
        }
    }

    public void RemoveAllSkill(GameObject holder)
    {
        if (skillsByHolder.TryGetValue(holder, out var skills))
        {
            // The holder keeps an empty list and the skill tasks are not cancelled, so each one
            // later calls RemoveSkillById, finds no id and only logs.
            foreach (var skill in skills)
            {
                skillsById.Remove(skill.Id);
                ReferencePool.Release(skill);
            }

            skills.Clear();
        }
    }

    public void Clear()
    {
        // Releases every record and empties both maps; the tasks still running later only log a
        // failed removal.
        foreach (var value in skillsByHolder)
        {
            foreach (var skill in value.Value)
            {
                ReferencePool.Release(skill);
            }
        }

        skillsByHolder.Clear();
        skillsById.Clear();
    }

    public override void Tick()
    {
    }

    public override void OnQuitGame()
    {
    }
}
