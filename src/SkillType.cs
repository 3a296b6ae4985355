/// <summary>
/// Each value equals the name of the skill it removes.
/// </summary>
public enum SkillType
{
    None,
    ZombieJumpAttack_Skill
}
