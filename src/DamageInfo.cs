using UnityEngine;

/// <summary>
/// 一次伤害的信息：攻击者、受害者、伤害、力度、方向、击中点。
/// The Change methods change this instance and return it, so calls chain.
/// </summary>
public class DamageInfo
{
    public GameObject attacker;
    public GameObject vicitim;
    public int damage;
    public float strenth;
    public Vector3 hitpoint;
    public Vector3 direction;
    /// <summary>
    /// 攻击感：命中时的顿帧时长
    /// </summary>
    public float attackFrame;

    public static DamageInfo Create(GameObject attacker, GameObject vicitim, int damage, Vector3 hitpoint,
        Vector3 direction, float strenth, float attackFrame = 0)
    {
        return new DamageInfo
        {
            attacker = attacker, vicitim = vicitim, damage = damage, hitpoint = hitpoint,
            direction = direction, strenth = strenth, attackFrame = attackFrame
        };
    }

    public DamageInfo ChangeVicitim(GameObject newVicitim)
    {
        vicitim = newVicitim;
        return this;
    }

    public DamageInfo ChangeDamage(int newDamage)
    {
        damage = newDamage;
        return this;
    }
}
