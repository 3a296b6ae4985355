using UnityEngine;

public interface ISkillManager
{
    int UseSkill(SkillData skillData, HolderData skillHolderData);
    int UseSkill(string skillName, HolderData holderData);
    bool JudgeSkillIsOver(int skillId);
    void RemoveSkill(GameObject instanceId, string skillName);
    void RemoveSkillById(int skillId);
    void RemoveAllSkill(GameObject instanceId);
}
