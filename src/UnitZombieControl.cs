/*
 * Owns a zombie's limbs and its reaction to death. Awake finds the SkeletonMecanim and binds every
 * ILimb child to this zombie. Init, Show and Hide forward to the IUnit components on each limb's
 * collider object; Show also resets the pose and subscribes OnDie. On death, every limb is freed
 * with a push that shrinks from limb to limb and changes direction at random. The animation then
 * freezes, the camp is cleared, and after 3 seconds the object goes back to the logic pool.
 */
using System.Collections.Generic;
using GARMERO.Combat;
using Spine.Unity;
using UnityEngine;
using VContainer;
using Random = UnityEngine.Random;
#pragma warning disable CS1591
#pragma warning disable CS0414
public class UnitZombieControl : UnitBase, IZombieLimbControl,InterfaceRender.ISetColorAble
{
    SkeletonMecanim _skeletonMecanim;

    /// <summary>
    /// 用来保存身体Data
    /// </summary>
    [ID(nameof(UnitZombieControl), typeof(UnitZombieControl))]
    public ZombieBodyData ZombieBodyData;

    /// <summary>
    /// 挂在此下面的鬼 有肢体属性的
    /// </summary>
    List<ILimb> _limbs;

    /// <summary>
    /// Injected by VContainer. HideEntity needs it to return the object to the pool.
    /// </summary>
    [Inject] LogicManager _logicManager;

    void Awake()
    {
        _skeletonMecanim = gameObject.GetComponentInChildren_C<SkeletonMecanim>();
        InitLimb();
    }
    /// <summary>
    /// 添加所有的肢体
    /// </summary>
    protected void InitLimb()
    {
        _limbs = new List<ILimb>();
        // Limbs are found once, here. BindZombie lets each limb redirect hits and deaths to this
        // object.
        foreach (var limb_U in transform.GetAllChild())
        {
            if (limb_U.gameObject.TryGetInterface<ILimb>(out var limb))
            {
                limb.BindZombie(gameObject);
                _limbs.Add(limb);
            }
        }
    }

    public override void Init()
    {
        base.Init();
        foreach (var limb in _limbs)
        {
            // Looks up IUnit on the collider's object rather than the limb, which relies on
            // SelfCollider set in LimbBase.Awake.
            var iUnits = limb.SelfCollider.gameObject.GetInterfaces<IUnit>();
            if (iUnits != null)
                foreach (var iUnit in iUnits)
                {
                    iUnit.Init();
                }
        }
    }

    public override void Show()
    {
        foreach (var limb in _limbs)
        {
            var iUnits = limb.SelfCollider.gameObject.GetInterfaces<IUnit>();
            if (iUnits != null)
                foreach (var iUnit in iUnits)
                {
                    iUnit.Show();
                }
        }
        // The pose is reset after the limb units are shown, so the skeleton starts from setup.
        _skeletonMecanim.Skeleton.SetToSetupPose();
        // Subscribes only if the zombie has an IDieAble.
        gameObject.TryGetInterfaceRunAction<IDieAble>(AddOnDie);
    }
    public override void Hide()
    {
        HideAllLimb();
    }

    public virtual void OnDie(DamageInfo damageInfo)
    {
        Debug_M.Log($"僵尸死:{gameObject.name},{gameObject.GetInstanceID()}");
        FreeAllDisConnecet(damageInfo);
        // A time scale of 0 stops the animation while the loose limbs fall.
        gameObject.GetInterface<IPlayAnimation>().TimeScale = 0;
        gameObject.ToolCombat().SetCampType(CampType.Null);
        SetLimbDisappear();
    }

    void SetLimbDisappear()
    {
        // HideEntity runs 3 seconds after death.
        TimeLineManager.AddTimingAction(3, HideEntity);
    }
    void HideEntity()
    {
        _logicManager.BackToLogicPool(gameObject);
    }

    public void FreeAllDisConnecet(DamageInfo damageInfo)
    {
        DamageInfo force = damageInfo;
        foreach (var limb in _limbs)
        {
            limb.FreeDisConnecet(damageInfo);

            // The changes add up over the loop. With strenth 100, the limbs get 80, 64, 51.2 and
            // so on. Each direction axis is shrunk again by a random factor from 0.3 to 0.9, which
            // tilts the push. Since LimbBase.GetForce normalizes the direction, only the ratio of
            // the two axes matters there.
            force.strenth *= 0.8f;
            Debug_M.Log($"force.strenth:{force.strenth}");

            force.direction.x *= Random.Range(0.3f, 0.9f);
            force.direction.y *= Random.Range(0.3f, 0.9f);
            limb.GetForce(force);
        }
    }
    public void FollowAllDisconnet(DamageInfo damageInfo)
    {
        foreach (var limb in _limbs)
        {
            limb.FollowDisconnect(damageInfo);
        }
    }

    public void DisConnectAllLimb(DamageInfo damageInfo)
    {
        foreach (var limb in _limbs)
        {
            limb.Disconnect(damageInfo);
        }
    }

    public List<ILimb> GetAllLimbs()
    {
        return _limbs;
    }

    public Color Color
    {
        get
        {
            // The getter writes back the same color it reads, so nothing changes. The setter
            // applies the value.
            var skeleton    = _skeletonMecanim.Skeleton;
            var color       = skeleton.GetColor();
            skeleton.SetColor(color);
            return color;
        }
        set
        {
            var skeleton    = _skeletonMecanim.Skeleton;
            var color       = skeleton.GetColor();
            color           = value;
            skeleton.SetColor(color);
        }
    }

    void AddOnDie(IDieAble idie)
    {
        idie.OnDie += OnDie;
    }

    public void HideAllLimb()
    {
        foreach (var limb in _limbs)
        {
            var iUnits = limb.SelfCollider.gameObject.GetInterfaces<IUnit>();
            if (iUnits != null)
                foreach (var iunit in iUnits)
                {
                    iunit.Hide();
                }
        }
    }
    /// <summary>
    /// 复位所有部位
    /// </summary>
    public void ResetAllLimb()
    {
        foreach (var limb in _limbs)
        {
            limb.ResetLimb();
        }
        _skeletonMecanim.Skeleton.SetToSetupPose();
        // Update(0) applies the setup pose right away without moving time forward.
        this._skeletonMecanim.Update(0);
    }

    /// <summary>
    /// 把所有方形collider 转换为圆形collider
    /// </summary>
    public void ToolSetToCircle()
    {
        foreach(var child in transform.GetAllChild())
        {
            if (child.TryGetComponent<BoxCollider2D>(out var boxcollider))
            {
                // Uses DestroyImmediate, then adds a CircleCollider2D on the same child in place
                // of each BoxCollider2D.
                DestroyImmediate(boxcollider);
                child.gameObject.AddOrGetComponent<CircleCollider2D>();
            }
        }
    }
}
