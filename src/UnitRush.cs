/*
 * Gives a unit a timed dash. BeginRush succeeds only after the cooldown has ended and the unit has
 * touched ground since the last dash. It starts a timer that calls RushOver after RushTime,
 * restarts the cooldown, switches the unit to the stealth camp, fixes a horizontal direction,
 * plays a forward or back animation and disables normal walking. While rushing, Update cancels
 * falling and drives the walk component horizontally. RushOver, also reached through ResetState,
 * stops the timer, zeroes motion and restores walking and the camp.
 */
using GARMERO.Combat;
using GARMERO.Item;
using GARMERO.UI;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using VContainer;

/// <summary>
/// 冲刺
/// </summary>
public interface IRushAble
{
    /// <summary>
    /// 开始冲刺
    /// </summary>
    /// <returns>能成功冲刺，cd结束且在地面上</returns>
    public bool BeginRush();
    /// <summary>
    /// 冲刺被打断
    /// </summary>
    public void RushOver();
    /// <summary>
    /// 冲刺中时无敌
    /// </summary>
    /// <returns></returns>
    public bool IsRushing();
}


public class UnitRush : UnitBase, IRushAble, IResetState
{
    [SerializeField] private UnitRushData rushData;

    private float currentRushCd;
    private bool isRushing;

    IPlayAnimation playAnimation;
    IWalkAble _walkAble;
    IFlipAble _flipAble;
    IJumpAble _jumpAble;
    private Vector3 moveDirnormal;
    private float fallVelocity;

    private bool isMovingBackward;

    [Inject] CombatManager _combatManager;

    private void Awake()
    {
        _walkAble = gameObject.GetInterface<IWalkAble>();
        _flipAble = gameObject.GetInterface<IFlipAble>();
        _jumpAble = gameObject.GetInterface<IJumpAble>();
        playAnimation = gameObject.GetInterface<IPlayAnimation>();
    }

    public override void Show()
    {



    }

    public override void Hide()
    {

    }
    private void Update()
    {
        if (isRushing)
        {
            _jumpAble.SetFallSpeed(0);
            // Velocity is direction x times rushSpeed with no y or z, so x of -1 and rushSpeed 8
            // give (-8,0,0).
            _walkAble.SetDirection(new Vector3(_rushDir.x * rushData.rushSpeed, 0, 0), 1);
            _walkAble.OrderMove();
        }

        currentRushCd -= Time.deltaTime;

        // Recharging needs both an ended cooldown and ground contact, so dashes cannot be chained
        // in the air.
        if (!_canrush && currentRushCd <= 0 && _jumpAble.IsOnGround())
        {
            _canrush = true;
        }
    }


    int _rushId;
    Vector3 _rushDir;
    bool _canrush;
    public bool BeginRush()
    {
        if (currentRushCd > 0)
            return false;
        if (!_canrush)
            return false;
        _canrush = false;//防止没飞起来反复跳


        // Killing any earlier timer keeps it from ending this new dash early.
        TimeLineManager.KillTimingAction(_rushId);
        // The last callback sets the stored id back to -1.
        _rushId = TimeLineManager.AddTimingAction(rushData.RushTime, RushOver, null, () => _rushId = -1);
        currentRushCd = rushData.rushCd;
        isRushing = true;

        //设置为潜行
        _combatManager.SetCampType(gameObject, CampType.Stealth);

        // Only the x part is kept; a zero x falls back to the facing sign, so a standing unit
        // dashes the way it faces.
        _rushDir = _walkAble.GetDirection().normalized;
        _rushDir.y = 0;
        _rushDir.z = 0;
        if (_rushDir.x == 0)
        {
            _rushDir.x = _flipAble.GetFace();
        }

        string fixname = rushData.rushAnimation;
        //X<0左方向（运动方向 = （面朝方向 < 0 ? 冲刺方向.x > 0 : 冲刺方向.x < 0））
        isMovingBackward = (_flipAble.GetFace() < 0 ? _rushDir.x > 0 : _rushDir.x <= 0);

        fixname += isMovingBackward ? "_back" : "";
        playAnimation.PlayAnimation(fixname);
        _walkAble.DisableMovement();

        return true;
    }

    public void RushOver()
    {
        TimeLineManager.KillTimingAction(_rushId);
        _jumpAble.SetFallSpeed(0);
        _walkAble.SetDirection(Vector3.zero, 1);
        _walkAble.EnableMovement();
        //结束潜行
        _combatManager.ResetCampType(gameObject);
        isRushing = false;//改变行动，取消冲刺
        _rushId = -1;

    }

    public bool IsRushing()
    {
        return isRushing;
    }

    public void ResetState()
    {
        RushOver();
    }
}
