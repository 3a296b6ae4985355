/*
 * SetDirection takes an optional speed scale that defaults to 1, and GetDirection reads the
 * direction back.
 */
using System;
using UnityEngine;

/// <summary>
/// 移动方式（走、飞、游）：开关、方向，每步移动后发出 OnMove
/// </summary>
public interface IMovement
{
    event Action OnMove;
    void EnableMovement();
    void DisableMovement();
    void SetDirection(Vector3 direction, float speedScale = 1);
    Vector3 GetDirection();
}
