/*
 * While enabled, moves the object in a straight line each frame at direction times the move data's
 * max speed times a scale. It turns the object to face the x direction and raises OnMove after
 * every step. Hide stops movement and drops every OnMove subscriber.
 */
using UnityEngine;
using GARMERO.GameProgress;
using System;

public interface IFlyAble : IMovement
{
    public void Fly();
}

public class UnitFly : UnitBase, IFlyAble, IMovement
{
    [SerializeField] private UnitMoveData _moveData;


    bool _isOpen;
    private Vector3 _direction;
    private float _speedScale = 1;

    private IFlipAble _flipAble;
    private int _beforeFace;
    /// <summary>
    /// 声明一个移动后调用的函数（发布者）
    /// </summary>
    public event Action OnMove;

    private void Awake()
    {
        _flipAble = gameObject.GetInterface<IFlipAble>(); 
    }
    public override void Show()
    {
    }
    public override void Hide()
    {
        DisableMovement();
        OnMove = null;
    }

    public void EnableMovement()
    {
        Debug_M.Log(gameObject.name + ":开启飞行");
        _isOpen = true;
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

    public void DisableMovement()
    {
        _isOpen = false;
    }
    private void Update()
    {
        if (!_isOpen)
            return;
        Fly();
        // Facing follows the sign of the direction's x, and it is skipped when no IFlipAble was
        // found.
        _flipAble?.SetFace(_direction.x);
    }

    public void Fly()
    {
        // The direction is not normalized, so its length scales speed: (2,0,0) with max speed 3
        // and scale 1 moves 6 units per second.
        this.transform.position += _direction * Time.deltaTime * _moveData.MaxMoveSpeed * _speedScale;
        OnMove?.Invoke();
    }
}
