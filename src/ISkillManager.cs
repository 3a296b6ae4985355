/// <summary>
/// Empty interface with no members of its own.
/// </summary>
public interface ISkillManager
{
}
