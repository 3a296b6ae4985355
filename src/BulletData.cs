using UnityEngine;
using GARMERO.Item;

/// <summary>
/// 子弹的数据资料
/// </summary>
public abstract class BulletData : ItemData
{
    /// <summary>
    /// 渲染子弹预制体
    /// </summary>
    public GameObject BulletRender;
    /// <summary>
    /// 子弹转换的数据
    /// </summary>
    public BulletImpactRuleData BulletImpactRuleData;
    /// <summary>
    /// 射击声音
    /// </summary>
    public SoundDataNormal ShootSound;
    /// <summary>
    /// 默认击中的层级
    /// </summary>
    public LayerMask DefaultLayerMask;
    /// <summary>
    /// 生成子弹的方法
    /// </summary>
    /// <param name="postion"></param>
    /// <returns>生成的子弹</returns>
    public virtual GameObject CreateBullet(Vector3 postion)
    {
        var bullet = ManagerBase<BulletManager>.Instance.CreateBullet(this, postion);
        if (bullet.TryGetInterface<GARMERO.Bullet.IBulletDefault>(out var logicBullet))
        {
            logicBullet.SetBulletDefault(this);
        }
        return bullet;
    }
}
