/*
 * Collects the UnitBase components it owns on the first Init, then forwards Init, Show, Hide,
 * Pause and Resume to them around its own virtual hooks. Show activates the object and shows the
 * units before OnShow. Hide runs only after a Show: it calls OnHide, hides the units and then
 * deactivates the object. BackToPool runs OnBackToPool and hands the GameObject to LogicManager.
 */
using System.Collections.Generic;
using GARMERO.GameProgress;
using UnityEngine;

/// <summary>
/// 逻辑对象：由 LogicManager 驱动，并把生命周期转发给自己和子物体上的单元（子物体上另有 Logic 的部分归那个 Logic）
/// </summary>
public class Logic : MonoBehaviour, ILogic
{
    /// <summary>
    /// Null until the first Init, so Init must run before Show, Hide, Pause or Resume.
    /// </summary>
    private List<UnitBase> _units;
    private bool _isShow;

    public void Init()
    {
        // The list is built only once, so later Init calls reuse it and units added afterwards are
        // not picked up.
        if (_units == null)
        {
            _units = new List<UnitBase>();
            // Inactive children are searched too.
            foreach (var unit in GetComponentsInChildren<UnitBase>(true))
            {
                // 肢体上的单元由 UnitZombieControl 转发生命周期
                if (OwnerOf(unit.transform) == this && unit.GetComponent<ILimb>() == null)
                {
                    _units.Add(unit);
                }
            }
        }

        foreach (var unit in _units)
        {
            unit.Init();
        }

        OnInit();
    }

    /// <summary>
    /// 单元先显示，这样 OnShow 里装备、订阅时单元已就绪
    /// </summary>
    public virtual void Show(ScriptDataBase data)
    {
        _isShow = true;
        gameObject.SetActive(true);
        foreach (var unit in _units)
        {
            unit.Show();
        }

        OnShow();
    }

    public virtual void Hide()
    {
        if (!_isShow)
        {
            return;
        }

        _isShow = false;
        OnHide();
        // Reverse order undoes Show's order: the last unit shown is the first hidden.
        for (int i = _units.Count - 1; i >= 0; i--)
        {
            _units[i].Hide();
        }

        gameObject.SetActive(false);
    }

    public void Pause()
    {
        OnPause();
        foreach (var unit in _units)
        {
            unit.Pause();
        }
    }

    public void Resume()
    {
        OnResume();
        foreach (var unit in _units)
        {
            unit.Resume();
        }
    }

    /// <summary>
    /// 交给 LogicManager 回收（可延迟）
    /// </summary>
    public void BackToPool(float? delay = null)
    {
        OnBackToPool();
        ManagerBase<LogicManager>.Instance.BackToLogicPool(gameObject, delay);
    }

    /// <summary>
    /// Walks up from t and returns the nearest Logic, counting one on t itself, or null if no
    /// ancestor has one.
    /// </summary>
    private static Logic OwnerOf(Transform t)
    {
        for (; t != null; t = t.parent)
        {
            var logic = t.GetComponent<Logic>();
            if (logic != null)
            {
                return logic;
            }
        }

        return null;
    }

    public virtual void OnBackToPool()
    {
    }

    protected virtual void OnInit()
    {
    }

    protected virtual void OnShow()
    {
    }

    protected virtual void OnHide()
    {
    }

    protected virtual void OnPause()
    {
    }

    protected virtual void OnResume()
    {
    }
}
