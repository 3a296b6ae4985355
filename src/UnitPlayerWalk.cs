/*
 * Adds a simple jump to UnitWalk. Jump stores the ground height and an upward speed. OnUpdate,
 * which runs after OrderMove each frame, then applies gravity and horizontal air drift until the
 * object comes back down to that height.
 */
using UnityEngine;

/// <summary>
/// 玩家的行走和跳跃：只有起跳后才受重力，落回起跳高度即着地
/// </summary>
public class UnitPlayerWalk : UnitWalk, IWalkAble, IJumpAble
{
    [SerializeField] private float jumpSpeed = 10;
    /// <summary>
    /// With jumpSpeed 10 and gravity -40, a plain jump rises for 10 / 40 = 0.25 s.
    /// </summary>
    [SerializeField] private float gravity = -40;
    private float _speedOffset;
    private float _fallSpeed;
    private bool _inAir;
    private float _groundY;
    private Vector3 _airMove;

    protected override float SpeedOffset => _speedOffset;

    /// <summary>
    /// 速度缩放的偏移，例如 -0.2 让跑步从 1 变成 0.8
    /// </summary>
    public void SetSpeedScale(float offset)
    {
        _speedOffset = offset;
    }

    public override void Hide()
    {
        base.Hide();
        _inAir = false;
        _fallSpeed = 0;
        _speedOffset = 0;
    }

    /// <summary>
    /// 只能从地面起跳；force 的水平部分按起跳速度换算成空中的水平速度
    /// </summary>
    public void Jump(Vector3 force)
    {
        if (_inAir)
        {
            return;
        }

        _inAir = true;
        _groundY = transform.position.y;
        _fallSpeed = jumpSpeed + force.y;
        // The horizontal air speed is force's x and z scaled by jumpSpeed: force (0.5,0,0) with
        // jumpSpeed 10 drifts 5 units per second.
        _airMove = new Vector3(force.x, 0, force.z) * jumpSpeed;
    }

    /// <summary>
    /// 取消上升，开始下落
    /// </summary>
    public void CancelJump()
    {
        if (_fallSpeed > 0)
        {
            _fallSpeed = 0;
        }
    }

    public bool IsOnGround()
    {
        return !_inAir;
    }

    public float GetFallSpeed()
    {
        return _fallSpeed;
    }

    public void SetFallSpeed(float speed)
    {
        _fallSpeed = speed;
    }

    protected override void OnUpdate()
    {
        if (!_inAir)
        {
            return;
        }

        _fallSpeed += gravity * Time.deltaTime;
        var position = transform.position + (_airMove + Vector3.up * _fallSpeed) * Time.deltaTime;
        // Landing needs a non-positive speed as well as reaching the stored height, so the rising
        // part of a jump is not taken as a landing. Y is then snapped back to that height.
        if (position.y <= _groundY && _fallSpeed <= 0)
        {
            position.y = _groundY;
            _inAir = false;
            _fallSpeed = 0;
        }

        transform.position = position;
        Moved();
    }
}
