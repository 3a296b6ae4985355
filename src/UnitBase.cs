using UnityEngine;

/// <summary>
/// 单元组件的基类，由所属的 Logic 驱动生命周期：Init → Show → (Pause/Resume) → Hide
/// </summary>
public abstract class UnitBase : MonoBehaviour, IUnit
{
    public virtual void Init()
    {
    }

    public virtual void Show()
    {
    }

    public virtual void Hide()
    {
    }

    /// <summary>
    /// 暂停时停止 Update
    /// </summary>
    public virtual void Pause()
    {
        enabled = false;
    }

    public virtual void Resume()
    {
        enabled = true;
    }
}
