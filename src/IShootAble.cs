/*
 * Extends IAttackAble from GARMERO.GameProgress with the three shooting members.
 */
using GARMERO.GameProgress;

/// <summary>
/// 射击攻击：射击、能否射击、装弹
/// </summary>
public interface IShootAble : IAttackAble
{
    void Shoot();
    bool CanShoot();
    void Reload();
}
