/*
 * Relays action-table events as its own events and exposes state properties read from
 * PlayerInputActions. A separate touch-screen fire flag is ORed into IsFire and IsAnyPress.
 * FireStart sets the flag only while player input is enabled, and Disable clears it along with the
 * actions.
 */
using System;
using UnityEngine;

/// <summary>
/// 玩家输入的包装: 动作表的状态与事件, 以及触屏的开火
/// </summary>
public class PlayerInputWrapper
{
    private readonly PlayerInputActions _actions;
    private bool _screenFire;

    public event Action onJumpStart;
    public event Action onJumpCancle;
    public event Action onRushStart;
    public event Action onReloadStart;
    public event Action onSquatStart;
    public event Action onSquatCancle;
    public event Action onUseFlowerStart;
    public event Action onMeleeStart;
    public event Action onPickStart;
    /// <summary>
    /// 换装备, 参数为切换方向(下一件为 1)
    /// </summary>
    public event Action<int> onExchangeWeaponStart;
    public event Action<int> onExchangeArmorStart;
    public event Action onUICancleStart;

    public PlayerInputWrapper(PlayerInputActions actions)
    {
        _actions = actions;
        // The lambdas read each event when invoked, so subscribers added to this wrapper later are
        // still called.
        actions.Jump.started += () => onJumpStart?.Invoke();
        actions.Jump.canceled += () => onJumpCancle?.Invoke();
        actions.Rush.started += () => onRushStart?.Invoke();
        actions.Reload.started += () => onReloadStart?.Invoke();
        actions.Squat.started += () => onSquatStart?.Invoke();
        actions.Squat.canceled += () => onSquatCancle?.Invoke();
        actions.UseFlower.started += () => onUseFlowerStart?.Invoke();
        actions.Melee.started += () => onMeleeStart?.Invoke();
        actions.Pick.started += () => onPickStart?.Invoke();
        // Key presses always pass 1, the next item.
        actions.ExchangeWeapon.started += () => onExchangeWeaponStart?.Invoke(1);
        actions.ExchangeArmor.started += () => onExchangeArmorStart?.Invoke(1);
        actions.Cancel.started += () => onUICancleStart?.Invoke();
    }

    public Vector2 Horizontal => _actions.Move;
    public bool IsRun => _actions.Run.IsPressed;
    public bool IsFire => _actions.Fire.IsPressed || _screenFire;
    public bool IsMelee => _actions.Melee.IsPressed;
    /// <summary>
    /// Touch fire counts as a press even when no key is held.
    /// </summary>
    public bool IsAnyPress => _actions.IsAnyPlayerPressed() || _screenFire;
    public Vector2 MousePos => _actions.Point;
    public bool PlayerEnabled => _actions.PlayerEnabled;
    public bool UIEnabled => _actions.UIEnabled;
    /// <summary>
    /// Same value as PlayerEnabled.
    /// </summary>
    public bool enabled => _actions.PlayerEnabled;

    public void Enable()
    {
        _actions.EnablePlayer();
    }

    public void Disable()
    {
        _actions.DisablePlayer();
        _screenFire = false;
    }

    /// <summary>
    /// 触屏开火按下, 玩家输入关闭时无效
    /// </summary>
    public void FireStart()
    {
        // While player input is disabled this sets false, so a touch press made then is dropped,
        // not deferred.
        _screenFire = PlayerEnabled;
    }

    public void FireCancle()
    {
        _screenFire = false;
    }
}
