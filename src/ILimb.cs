/*
 * Limb contract: a LimbState and a Collider2D, binding to a zombie GameObject, three disconnect
 * calls and a force call that each take DamageInfo, and ResetLimb.
 */
using UnityEngine;

public interface ILimb
{
    /// <summary>
    /// 只会向后推进：连接 → 跟随但断开 → 断开
    /// </summary>
    public enum LimbState
    {
        Connect,
        FollowButDisconnect,
        Disconnect,
    }

    LimbState SelfLimbState { get; set; }
    Collider2D SelfCollider { get; set; }
    void BindZombie(GameObject zombie);
    void Disconnect(DamageInfo damageInfo);
    void FollowDisconnect(DamageInfo damageInfo);
    void FreeDisConnecet(DamageInfo damageInfo);
    void GetForce(DamageInfo damageInfo);
    void ResetLimb();
}
