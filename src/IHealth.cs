/// <summary>
/// Health contract: an int maximum, the current value as an IntegerVariable, DoDelta applying
/// DamageInfo, empty and full checks, and a reset with an optional new maximum.
/// </summary>
public interface IHealth
{
    int MaxHealth { get; set; }
    IntegerVariable CurrentHealth { get; set; }
    void DoDelta(DamageInfo damage);
    bool IsHealthEmpty();
    bool IsFullHealth();
    void ResetHealth(int? maxHealth = null);
}
