using System;
using UnityEngine;

namespace GARMERO.Bullet
{
    /// <summary>
    /// 子弹：开始飞行
    /// </summary>
    public interface IBullet
    {
        void BeginFly(GameObject shooter);
    }

    /// <summary>
    /// 子弹的默认数据
    /// </summary>
    public interface IBulletDefault
    {
        void SetBulletDefault(BulletData bulletData);
    }

    public interface IBulletDirection
    {
        void SetDirection(Vector3 direction);
    }

    public interface IBulletOnHit
    {
        void SetOnHit(Action<GameObject> onHit);
    }

    public interface IBulletShootPoint
    {
        void SetPoint(Transform shootPos, Transform holdPos = null, Transform aimPos = null);
    }

    public interface IBulletSpeedAdditive
    {
        void AddSpeed(float speed);
    }
}
