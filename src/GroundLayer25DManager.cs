using System.Collections.Generic;
using MessagePipe;
using UnityEngine;
using GARMERO.GameProgress;
using VContainer;

/// <summary>
/// 2.5D 地面: 2D物理不分深度, 所以每个要落地的2D物体在自己脚下得到一块2D地面, 并只与这块地面碰撞
/// </summary>
[CreateAssetMenu(fileName = "GroundLayer25DManager", menuName = "GARMEROFrame/Manager/GroundLayer25DManager", order = 1)]
public class GroundLayer25DManager : ManagerBase<GroundLayer25DManager>
{
    /// <summary>
    /// 关卡的地面数据: 向下寻找3D地面的射线与带 Collider2D 的地面预制体, 由关卡设置
    /// </summary>
    public GroundLayerData GroundLayerData;

    /// <summary>
    /// 单位可行走的Z范围, 由关卡设置
    /// </summary>
    public Vector2 WalkZRange;

    [Inject] private ObjectPoolManager _objectPoolManager;
    [Inject] private IPublisher<OnShow2DGroundLayerEvent> _publisher;

    private List<Collider2D> _grounds;
    private int _groundId;

    public override void Initialize()
    {
        base.Initialize();
        _grounds = new List<Collider2D>();
    }

    /// <summary>
    /// Places a ground where the ray finds the 3D ground below the needer and announces it to every
    /// 2D object; nothing is placed when there is no ground below.
    /// </summary>
    public void Want2DGround(Collider2D needer)
    {
        if (!GroundLayerData.FindGroundRay.Shoot3DGetNear(needer.transform.position, out RayHitData hit))
        {
            return;
        }

        var ground = _objectPoolManager.SpawnObject(GroundLayerData.GroundPrefab, hit.HitPoint).GetComponent<Collider2D>();
        _grounds.Add(ground);
        _publisher.Publish(new OnShow2DGroundLayerEvent(needer.gameObject, ground, ++_groundId));
    }

    public void Remove2DGround(Collider2D ground, Collider2D self)
    {
        CloseCollider2D(self, ground);
        _grounds.Remove(ground);
        _objectPoolManager.BackToPool(ground.gameObject);
    }

    public void OpenCollider2D(Collider2D self, Collider2D ground)
    {
        Physics2D.IgnoreCollision(self, ground, false);
    }

    public void CloseCollider2D(Collider2D self, Collider2D ground)
    {
        Physics2D.IgnoreCollision(self, ground, true);
    }

    public override void OnQuitScene()
    {
        base.OnQuitScene();
        foreach (var ground in _grounds)
        {
            _objectPoolManager.BackToPool(ground.gameObject);
        }

        _grounds.Clear();
    }
}
