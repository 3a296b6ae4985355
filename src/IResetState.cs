/// <summary>
/// Single-method contract: ResetState takes nothing and returns nothing.
/// </summary>
public interface IResetState
{
    void ResetState();
}
