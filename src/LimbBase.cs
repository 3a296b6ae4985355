/*
 * Base for a body part tied to a Spine skeleton bone that can come loose under physics. Awake
 * caches the part's collider, rigidbody, hinge and bone component, and collects the ILimb objects
 * found under it. Disconnect, FollowDisconnect and FreeDisConnecet each move SelfLimbState forward
 * and switch the bone to Override, so that physics drives it. ResetLimb puts the part back to a
 * kinematic Follow bone in the Connect state. Hide runs ResetLimb before it deactivates, so a
 * reused part is shown attached again.
 */
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
#pragma warning disable CS0414
public abstract class LimbBase : UnitBase, ILimb, GameMain.IGetForceAble
{
    public Transform            Parent;
    protected GameObject          Zombie;
    protected Rigidbody2D       Rigidbody;
    protected SkeletonUtilityBone SkeletonUtilityBone;
    protected HingeJoint2D      HingeJoint;

    string    _realName;
    bool      _isimportant;
    ILimb[]   _childlimbs;

    public ILimb.LimbState SelfLimbState { get; set; }
    public Collider2D      SelfCollider  { get; set; }


    protected virtual void Awake()
    {
        Parent        = transform.parent;
        SelfCollider  = gameObject.GetComponent_C<Collider2D>();
        Rigidbody     = gameObject.GetComponent_C<Rigidbody2D>();
        HingeJoint    = gameObject.GetComponent_C<HingeJoint2D>();
        SkeletonUtilityBone = gameObject.GetComponent_C<SkeletonUtilityBone>();

        // Children are collected only once, here. Disconnect forwards only to these, so limbs
        // added under this object later are not reached.
        var tempChildLimbs = new List<ILimb>();
        foreach (var transform in gameObject.transform.GetAllChild())
        {
            if (transform.gameObject.TryGetInterface<ILimb>(out var childlimb))
            {
                tempChildLimbs.Add(childlimb);
            }
        }
        _childlimbs = tempChildLimbs.ToArray();
    }

    public override void Show()
    {
        gameObject.SetActive(true);
    }

    public override void Hide()
    {
        ResetLimb();
        gameObject.SetActive(false);
    }

    public virtual void BindZombie(GameObject zombie)
    {
        Zombie = zombie;
    }
    public virtual void Disconnect(DamageInfo damageInfo)
    {
        // State guard on the enum's ordering: if the state is already Disconnect or ordered after
        // it, repeated hits return at once.
        if ( SelfLimbState >= ILimb.LimbState.Disconnect)
        {
            return;
        }
        SelfLimbState = ILimb.LimbState.Disconnect;
        // The hinge is optional. When it is disabled, nothing holds the part to its parent any
        // more.
        if (HingeJoint != null)
        {
            HingeJoint.useLimits = false;
            HingeJoint.autoConfigureConnectedAnchor = false;
            HingeJoint.enabled = false;
        }
        // Override makes the bone take its transform from this physics object instead of from the
        // animation.
        SkeletonUtilityBone.mode = SkeletonUtilityBone.Mode.Override;

        // Each child collected in Awake is switched to FollowDisconnect. That makes it kinematic,
        // so it moves with this part and is not simulated on its own.
        for(int i = 0; i < _childlimbs.Length; i++)
        {
            _childlimbs[i].FollowDisconnect(damageInfo);
        }
        gameObject.TryGetInterfaceRunAction<I2DColliderIn3DSpace>(ShowGround);
        // The body turns dynamic only after the hinge and the bone mode are switched, so gravity
        // and GetForce now move it freely.
        Rigidbody.isKinematic = false;
    }
    /// <summary>
    /// 跟随父肢体而不是对方的骨骼
    /// </summary>
    public virtual void FollowDisconnect(DamageInfo damageInfo)
    {
        if (SelfLimbState >= ILimb.LimbState.FollowButDisconnect)
            return;

        SelfLimbState = ILimb.LimbState.FollowButDisconnect;
        SkeletonUtilityBone.mode = SkeletonUtilityBone.Mode.Override;
        gameObject.TryGetInterfaceRunAction<I2DColliderIn3DSpace>(ShowGround);
        if (HingeJoint != null)
        {
            HingeJoint.enabled      = false;
            HingeJoint.useLimits    = false;
            HingeJoint.autoConfigureConnectedAnchor = false;
        }
        // Kinematic means the part is not simulated and only moves with its parent. Unlike
        // Disconnect, this does not pass on to children.
        Rigidbody.isKinematic = true;
    }
    /// <summary>
    /// Shares its state and guard with FollowDisconnect, so once either has run the other is
    /// ignored. Here the hinge stays enabled with an auto-configured anchor and the body is
    /// dynamic, so the part swings on its joint.
    /// </summary>
    public virtual void FreeDisConnecet(DamageInfo damageInfo)
    {
        if (SelfLimbState >= ILimb.LimbState.FollowButDisconnect)
            return;

        SelfLimbState = ILimb.LimbState.FollowButDisconnect;
        SkeletonUtilityBone.mode = SkeletonUtilityBone.Mode.Override;
        gameObject.TryGetInterfaceRunAction<I2DColliderIn3DSpace>(ShowGround);
        if (HingeJoint != null)
        {
            HingeJoint.enabled = true;
            HingeJoint.useLimits = false;
            HingeJoint.autoConfigureConnectedAnchor = true;
        }
        Rigidbody.isKinematic = false;
    }
    /// <summary>
    /// 复位肢体
    /// </summary>
    public virtual void ResetLimb()
    {
        // The anchor goes back to auto-configure, so the hinge re-fits when FreeDisConnecet
        // enables it again.
        if (HingeJoint != null)
        {
            HingeJoint.enabled = false;
            HingeJoint.useLimits = false;
            HingeJoint.autoConfigureConnectedAnchor = true;
        }
        Rigidbody.isKinematic = true;
        // Follow has to be set before Reset, so the bone snaps back to the animated pose.
        SkeletonUtilityBone.mode = SkeletonUtilityBone.Mode.Follow;
        SkeletonUtilityBone.Reset();

        // The state is set last. After this, every disconnect method is accepted again.
        SelfLimbState = ILimb.LimbState.Connect;
    }

    void ShowGround(I2DColliderIn3DSpace in3DSpace)
    {
        in3DSpace.Show2DGround();
    }

    public void GetForce(DamageInfo damageInfo)
    {
        // The direction is normalized, so only strenth sets the size. For example, direction (3,4)
        // with strenth 10 gives a force of (6,8). A zero direction normalizes to zero, so no force
        // is applied.
        Rigidbody.AddForce(damageInfo.direction.normalized * damageInfo.strenth);
    }
}
