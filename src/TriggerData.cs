/*
 * ScriptableObject that spawns trigger prefabs from GameEntry.ObjectPoolManager and returns them
 * to it. CreateTrigger hands out an ITriggerObj, and callers give that same object to BackToPool
 * when they are done with it.
 */
using UnityEngine;
using GARMERO.GameProgress;

/// <summary>
/// 触发器数据：从对象池生成触发器预制体（带碰撞体和 TriggerObj），设置层级和朝向
/// </summary>
[CreateAssetMenu(fileName = "TriggerData", menuName = "GameMain/Trigger/TriggerData", order = 1)]
public class TriggerData : ScriptDataBase
{
    public GameObject TriggerPrefab;

    /// <summary>
    /// 生成时不传层级则用此层级
    /// </summary>
    public LayerMask DefaultLayerMask;

    /// <summary>
    /// face 为 1 朝右，-1 朝左
    /// </summary>
    public ITriggerObj CreateTrigger(Vector3 position, int face, LayerMask? layerMask, string triggerName)
    {
        var go = GameEntry.ObjectPoolManager.SpawnObject(TriggerPrefab, position);
        go.name = triggerName;
        // The prefab needs a TriggerObj component for the following lines to work.
        var trigger = go.GetComponent<TriggerObj>();
        // Drops any listeners left over from the object's previous use in the pool.
        trigger.ClearCallBack();
        trigger.LayerMask = layerMask ?? DefaultLayerMask;
        // Any negative face points left; zero or a positive face points right.
        trigger.SetDirection(Vector3.right * (face < 0 ? -1 : 1));
        return trigger;
    }

    /// <summary>
    /// 回收触发器，清空它的回调；重复回收或空值不做事
    /// </summary>
    public void BackToPool(ITriggerObj trigger)
    {
        // An inactive object is treated as already pooled, which stops it from being returned
        // twice.
        if (trigger is TriggerObj triggerObj && triggerObj != null && triggerObj.gameObject.activeSelf)
        {
            triggerObj.ClearCallBack();
            GameEntry.ObjectPoolManager.BackToPool(triggerObj.gameObject);
        }
    }
}
