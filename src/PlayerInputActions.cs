/*
 * Turns held keys into named actions. Each action raises started when any of its keys goes down,
 * and canceled when all are released or the action is disabled. Tick updates the player actions
 * only while PlayerEnabled and Cancel only while UIEnabled. EnablePlayer takes effect at the next
 * Tick. Move combines the input axes with WASD.
 */
using System;
using UnityEngine;
using VContainer.Unity;

/// <summary>
/// 玩家输入动作表: 每帧读键盘和鼠标; 动作按下时 started, 松开或动作表关闭时 canceled
/// </summary>
public class PlayerInputActions : ITickable
{
    public class InputAction
    {
        private readonly KeyCode[] _keys;
        public bool IsPressed { get; private set; }
        public event Action started;
        public event Action canceled;

        public InputAction(params KeyCode[] keys)
        {
            _keys = keys;
        }

        public void Update(bool enabled)
        {
            var pressed = false;
            if (enabled)
            {
                foreach (var key in _keys)
                {
                    // OR over the bound keys: the action is pressed if any of its keys is held.
                    pressed |= Input.GetKey(key);
                }
            }
            // Events fire only on a change, so holding a key raises started once.
            if (pressed == IsPressed)
            {
                return;
            }
            IsPressed = pressed;
            if (pressed)
            {
                started?.Invoke();
            }
            else
            {
                canceled?.Invoke();
            }
        }
    }

    // Player
    public readonly InputAction Fire = new(KeyCode.Mouse0);
    public readonly InputAction Melee = new(KeyCode.Mouse1);
    public readonly InputAction Run = new(KeyCode.LeftShift);
    public readonly InputAction Jump = new(KeyCode.Space);
    public readonly InputAction Rush = new(KeyCode.F);
    public readonly InputAction Squat = new(KeyCode.LeftControl);
    public readonly InputAction Reload = new(KeyCode.R);
    public readonly InputAction UseFlower = new(KeyCode.G);
    public readonly InputAction Pick = new(KeyCode.E);
    public readonly InputAction ExchangeWeapon = new(KeyCode.Q);
    public readonly InputAction ExchangeArmor = new(KeyCode.Tab);
    // UI
    public readonly InputAction Cancel = new(KeyCode.Escape);

    /// <summary>
    /// Cancel is left out, so DisablePlayer and IsAnyPlayerPressed never affect the UI action.
    /// </summary>
    private readonly InputAction[] _playerActions;

    public bool PlayerEnabled { get; private set; } = true;
    public bool UIEnabled { get; private set; } = true;

    public PlayerInputActions()
    {
        // Array order is the update order within a Tick, so started events fire in this order.
        _playerActions = new[] { Fire, Melee, Run, Jump, Rush, Squat, Reload, UseFlower, Pick, ExchangeWeapon, ExchangeArmor };
    }

    /// <summary>
    /// 移动: x 为 "Horizontal" 轴或 A/D, y (纵深) 为 "Vertical" 轴或 W/S, 长度不超过 1
    /// </summary>
    public Vector2 Move
    {
        get
        {
            if (!PlayerEnabled)
            {
                return Vector2.zero;
            }
            // Axis and keys add up: a Horizontal axis of 1 plus D gives x = 2 before the length
            // cap.
            var move = new Vector2(
                Input.GetAxis("Horizontal") + (Input.GetKey(KeyCode.D) ? 1 : 0) - (Input.GetKey(KeyCode.A) ? 1 : 0),
                Input.GetAxis("Vertical") + (Input.GetKey(KeyCode.W) ? 1 : 0) - (Input.GetKey(KeyCode.S) ? 1 : 0));
            // Example: (1,1) has a squared length of 2 and becomes about (0.707,0.707), while
            // (0.5,0) stays as it is.
            return move.sqrMagnitude > 1 ? move.normalized : move;
        }
    }

    public Vector2 Point => Input.mousePosition;

    public bool IsAnyPlayerPressed()
    {
        foreach (var action in _playerActions)
        {
            if (action.IsPressed)
            {
                return true;
            }
        }
        // Any nonzero move counts as pressed even when no action key is held.
        return Move != Vector2.zero;
    }

    public void EnablePlayer()
    {
        PlayerEnabled = true;
    }

    /// <summary>
    /// Held actions are canceled at once, as when an input map is disabled.
    /// </summary>
    public void DisablePlayer()
    {
        PlayerEnabled = false;
        UpdateActions();
    }

    public void Tick()
    {
        UpdateActions();
    }

    private void UpdateActions()
    {
        foreach (var action in _playerActions)
        {
            action.Update(PlayerEnabled);
        }
        Cancel.Update(UIEnabled);
    }
}
