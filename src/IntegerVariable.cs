/*
 * Wraps an int that raises OnValueChanged with the new value when it is set to a different value;
 * Create sets the value without raising it.
 */
using System;

/// <summary>
/// 可监听的整数: 值改变时通知订阅者(UI、存档)
/// </summary>
public class IntegerVariable
{
    private int _value;

    public event Action<int> OnValueChanged;

    public int Value
    {
        get => _value;
        set
        {
            // An equal value returns here, so subscribers only see real changes.
            if (_value == value)
            {
                return;
            }

            _value = value;
            OnValueChanged?.Invoke(value);
        }
    }

    public static IntegerVariable Create(int value)
    {
        return new IntegerVariable { _value = value };
    }

    /// <summary>
    /// Drops every subscriber; the value stays.
    /// </summary>
    public void Clear()
    {
        OnValueChanged = null;
    }
}
