/*
 * Jump contract: jump with a force vector, cancel, a ground check, and get or set the fall speed.
 */
using UnityEngine;

public interface IJumpAble
{
    void Jump(Vector3 force);
    void CancelJump();
    bool IsOnGround();
    float GetFallSpeed();
    void SetFallSpeed(float speed);
}
