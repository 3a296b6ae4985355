using UnityEngine;

namespace GARMERO.Item
{
    /// <summary>
    /// 物品管理器: 物品的生成与回收由 ItemData 经 LogicManager 完成, 这里只作为接收物品的单位注入的入口
    /// </summary>
    [CreateAssetMenu(fileName = "ItemManager", menuName = "GARMEROFrame/Manager/ItemManager", order = 1)]
    public class ItemManager : ManagerBase<ItemManager>
    {
    }
}
