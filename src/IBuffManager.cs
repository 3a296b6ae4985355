/// <summary>
/// Adds a buff from BuffData and HolderData, returning an int, and removes one by int id.
/// </summary>
public interface IBuffManager
{
    int AddBuff(BuffData buffData, HolderData holderData);
    void RemoveBuffById(int buffId);
}
