using UnityEngine;

/// <summary>
/// 直线子弹数据
/// </summary>
[CreateAssetMenu(fileName = "Bullet_StreightData", menuName = "GARMEROFrame/Bullet/Bullet_StreightData", order = 1)]
public class Bullet_StreightData : BulletData
{ 
    /// <summary>
    /// 伤害
    /// </summary>
    public int Damage;
    /// <summary>
    /// 子弹的强度力度
    /// </summary>
    public float Force;
    /// <summary>
    /// 子弹的飞行速度
    /// </summary>
    public float Speed;
    /// <summary>
    /// 持续时间
    /// </summary>
    public float Duration;
    /// <summary>
    /// 射线方向
    /// </summary>
    public RayData ShootAim;
    /// <summary>
    /// 随机消失的概率
    /// </summary>
    public float RandomDisapper = 0.6f;
    /// <summary>
    /// 自身受到的击退强度
    /// </summary>
    public float ShooterForce = 3f;
    /// <summary>
    /// 攻击感
    /// </summary>
    public float AttackFrame = 0.1f;
    
}
