using GARMERO.GameProgress;

/// <summary>
/// 近战攻击
/// </summary>
public interface IMeleeAttack : IAttackAble
{
}
