/*
 * Base ground movement. While EnableMovement is on, Update moves the object along the set
 * direction at MaxMoveSpeed times the speed scale plus a subclass offset. It clamps z to the walk
 * range, cancels x steps that a ray shows hitting a wall, and raises OnMove. Subclasses add
 * per-frame work through OnUpdate.
 */
using System;
using UnityEngine;

/// <summary>
/// 地面上的移动：开启时每帧按方向在 x、z 上移动，z 限制在 GroundLayer25DManager.WalkZRange 内
/// </summary>
public abstract class UnitWalk : UnitBase, IMovement
{
    public UnitMoveData unitMoveData;
    /// <summary>
    /// 挡住 x 方向移动的层(如限制区域的墙)
    /// </summary>
    public LayerMask WallLayerMask;
    private bool _isOpen;
    private Vector3 _direction;
    private float _speedScale = 1;
    private IFlipAble _flipAble;

    public event Action OnMove;

    private void Awake()
    {
        _flipAble = gameObject.GetInterface<IFlipAble>();
    }

    public override void Show()
    {
        _direction = Vector3.zero;
        _speedScale = 1;
    }

    public override void Hide()
    {
        DisableMovement();
        OnMove = null;
    }

    public void ResetData(UnitMoveData moveData)
    {
        unitMoveData = moveData;
    }

    public void EnableMovement()
    {
        _isOpen = true;
    }

    public void DisableMovement()
    {
        _isOpen = false;
    }

    public void SetDirection(Vector3 direction, float speedScale = 1)
    {
        _direction = direction;
        _speedScale = speedScale;
    }

    public Vector3 GetDirection()
    {
        return _direction;
    }

    public void SetPosition(Vector3 position)
    {
        transform.position = position;
    }

    public bool IsFaceMoveSame()
    {
        // Also true when there is no x motion or no flipper. Mathf.Sign gives exactly 1 or -1
        // here, so this matches only when GetFace returns that same value.
        return _direction.x == 0 || _flipAble == null || Mathf.Sign(_direction.x) == _flipAble.GetFace();
    }

    /// <summary>
    /// 例：方向 (1,0,0)、MaxMoveSpeed 5、缩放 0.7 时每秒走 3.5
    /// </summary>
    public void OrderMove()
    {
        var position = transform.position + _direction * (Time.deltaTime * unitMoveData.MaxMoveSpeed * (_speedScale + SpeedOffset));
        // Without the manager, or when the range's x is not below its y, z is not clamped.
        var range = ManagerBase<GroundLayer25DManager>.Instance == null ? Vector2.zero : ManagerBase<GroundLayer25DManager>.Instance.WalkZRange;
        if (range.x < range.y)
        {
            position.z = Mathf.Clamp(position.z, range.x, range.y);
        }

        var step = position.x - transform.position.x;
        // The ray covers exactly this frame's x step from the current position. Any hit cancels
        // the x move but keeps the z move.
        if (step != 0 && Physics.RaycastAll(transform.position, new Vector3(Mathf.Sign(step), 0, 0), Mathf.Abs(step), WallLayerMask).Length > 0)
        {
            position.x = transform.position.x;
        }

        transform.position = position;
        Moved();
    }

    protected virtual float SpeedOffset => 0;

    protected void Moved()
    {
        OnMove?.Invoke();
    }

    private void Update()
    {
        if (_isOpen)
        {
            OrderMove();
        }

        // OnUpdate runs every frame, even while movement is disabled.
        OnUpdate();
    }

    protected virtual void OnUpdate()
    {
    }
}
