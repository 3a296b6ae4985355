/*
 * Pooled trigger component that keeps enter and exit listener events. It forwards Unity's 3D and
 * 2D trigger messages to them only for objects whose layer is in LayerMask. TriggerData sets the
 * mask and direction when it spawns the trigger, and clears the listeners both on spawn and on
 * return.
 */
using System;
using UnityEngine;

/// <summary>
/// 池化的触发器组件：物理的 OnTriggerEnter/Exit（3D 或 2D）中只转发 LayerMask 内的物体
/// </summary>
public class TriggerObj : MonoBehaviour, ITriggerObj
{
    public LayerMask LayerMask;

    event Action<GameObject> _onEnter;
    event Action<GameObject> _onExit;

    public GameObject GetGameObject()
    {
        return gameObject;
    }

    /// <summary>
    /// 2D 盒子取 x、y，3D 盒子取全部
    /// </summary>
    public void SetCollderSize(Vector3 size)
    {
        // Both collider types are checked, so an object that has both boxes gets both resized. The
        // Vector3 converts to Vector2 for the 2D box, which drops z.
        if (TryGetComponent<BoxCollider2D>(out var box2D))
        {
            box2D.size = size;
        }
        if (TryGetComponent<BoxCollider>(out var box))
        {
            box.size = size;
        }
    }

    /// <summary>
    /// 在 xy 平面内把触发器的右方转向 direction
    /// </summary>
    public void SetDirection(Vector3 direction)
    {
        // Only the z rotation is set. Direction (-1,0,0) gives Atan2(0,-1) = 180 degrees, which
        // turns the right axis to point left.
        transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg);
    }

    public void SubTriggerCallBack(Action<GameObject> onEnter)
    {
        _onEnter += onEnter;
    }

    public void UnSubTriggerCallBack(Action<GameObject> onEnter)
    {
        _onEnter -= onEnter;
    }

    public void SubExitTriggerCallBack(Action<GameObject> onExit)
    {
        _onExit += onExit;
    }

    public void UnSubExitTriggerCallBack(Action<GameObject> onExit)
    {
        _onExit -= onExit;
    }

    /// <summary>
    /// 回到池中时清空回调，复用时不会触发旧的订阅
    /// </summary>
    public void ClearCallBack()
    {
        _onEnter = null;
        _onExit = null;
    }

    bool InMask(GameObject other)
    {
        // Tests the bit for the other object's layer: an object on layer 8 passes when bit 256 is
        // set in the mask value.
        return (LayerMask.value & (1 << other.layer)) != 0;
    }

    void OnTriggerEnter(Collider other)
    {
        if (InMask(other.gameObject)) _onEnter?.Invoke(other.gameObject);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (InMask(other.gameObject)) _onEnter?.Invoke(other.gameObject);
    }

    void OnTriggerExit(Collider other)
    {
        if (InMask(other.gameObject)) _onExit?.Invoke(other.gameObject);
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (InMask(other.gameObject)) _onExit?.Invoke(other.gameObject);
    }
}
