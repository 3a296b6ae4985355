/*
 * Trigger contract: returns its GameObject, sets the collider size and direction, and keeps enter
 * and exit callbacks that are added and removed in pairs, each taking a GameObject.
 */
using System;
using UnityEngine;

/// <summary>
/// 触发器对象：进入/离开触发器且层级符合的物体会回调
/// </summary>
public interface ITriggerObj
{
    GameObject GetGameObject();
    void SetCollderSize(Vector3 size);
    void SetDirection(Vector3 direction);
    void SubTriggerCallBack(Action<GameObject> onEnter);
    void UnSubTriggerCallBack(Action<GameObject> onEnter);
    void SubExitTriggerCallBack(Action<GameObject> onExit);
    void UnSubExitTriggerCallBack(Action<GameObject> onExit);
}
