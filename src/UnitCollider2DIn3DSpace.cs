/*
 * Pairs a unit's own 2D collider with one 2D ground collider handed out by the injected
 * GroundLayer25DManager. Show subscribes to ground-layer events and clears the held ground.
 * Show2DGround asks the manager for a ground, and the answer arrives through OnGetGround. The
 * first event that names this object as needer is kept and collisions with that ground are opened.
 * Other grounds have their collisions with this unit closed. Hide unsubscribes and releases the
 * held ground.
 */
using UnityEngine;
using GARMERO.Item.DragSystem;
using GARMERO.GameProgress;
using System;
using MessagePipe;
using VContainer;

public interface I2DColliderIn3DSpace
{
    void Show2DGround();
}

public class UnitCollider2DIn3DSpace : UnitBase, I2DColliderIn3DSpace
{
    Collider2D SelfGround2DCollider;

    int groundID;
    Vector3 groundPos;
    GameObject parentGameobejct;
    Collider2D selfCollider;
    [Inject] GroundLayer25DManager _groundLayer25DManager;

    [Inject] ISubscriber<OnShow2DGroundLayerEvent> _subscriber;

    private IDisposable _showGroundDispos;

    private void Awake()
    {
        selfCollider = gameObject.GetComponent<Collider2D>();
    }
    public override void Show()
    {
        // Disposing any earlier subscription first keeps repeated Show calls from stacking
        // handlers.
        _showGroundDispos?.Dispose();
        _showGroundDispos = _subscriber.Subscribe(OnGetGround);
        SelfGround2DCollider = null;
    }
    public override void Hide()
    {
        _showGroundDispos.Dispose();
        Remove2DGround();
        // -1 marks that no ground is held.
        groundID = -1;
    }

    public void Show2DGround()
    {
        // A request is made only while no ground is held.
        if (SelfGround2DCollider == null)
        {
            _groundLayer25DManager.Want2DGround(selfCollider);
        }
    }

    public void Remove2DGround()
    {
        if (SelfGround2DCollider != null)
        {
            _groundLayer25DManager.Remove2DGround(SelfGround2DCollider, selfCollider);
            SelfGround2DCollider = null;
        }
    }

    public void ClearGround()
    {
        SelfGround2DCollider = null;
    }

    public virtual void OnGetGround(OnShow2DGroundLayerEvent e)
    {
        //没找到碰撞2D先变
        if (SelfGround2DCollider == null && e.Needer == gameObject)
        {
            SelfGround2DCollider = e.GroundCollider2D;
            groundID = e.ID;
            _groundLayer25DManager.OpenCollider2D(selfCollider, SelfGround2DCollider);
            return;
        }


        //就算找到2D了，没在在该3D物体脚下，则关闭2D碰撞以id区分
        if (SelfGround2DCollider == null)
        {
            _groundLayer25DManager.CloseCollider2D(selfCollider, e.GroundCollider2D);
            return;
        }


        // Events carrying the held ground's ID are left alone; any other ID closes collision
        // between this unit and that event's ground.
        if (SelfGround2DCollider != null && groundID != e.ID)
        {
            _groundLayer25DManager.CloseCollider2D(selfCollider, e.GroundCollider2D);
        }
    }
}
