using UnityEngine;

public interface IBuffManager
{
    int AddBuff(BuffData buffData, HolderData holderData);
    int AddBuff(string buffName, HolderData holderData);
    bool HasBuff(GameObject buffholder, string buffName);
    void RemoveBuff(GameObject buffholder, string buffName);
    void RemoveBuffById(int buffId);
    void RemoveAllBuffByInstance(GameObject buffHolder);
    void ClearAllBuff();
}
