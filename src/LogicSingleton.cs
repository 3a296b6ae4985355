/*
 * Registers itself as the static Instance and GO before the base Show, so OnShow can already reach
 * it through them. Hide clears both only if this object is still the registered Instance.
 */
using GARMERO.GameProgress;
using UnityEngine;

/// <summary>
/// 同时只显示一个的逻辑对象：显示时登记 Instance 和 GO，隐藏时清掉
/// </summary>
public abstract class LogicSingleton<T> : Logic where T : LogicSingleton<T>
{
    public static T Instance { get; private set; }

    public static GameObject GO { get; private set; }

    public override void Show(ScriptDataBase data)
    {
        Instance = (T)this;
        GO = gameObject;
        base.Show(data);
    }

    public override void Hide()
    {
        base.Hide();
        if (Instance == this)
        {
            Instance = null;
            GO = null;
        }
    }
}
