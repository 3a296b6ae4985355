using GARMERO.Data;

namespace GARMERO.Item
{
    /// <summary>
    /// A unit's item bag, bound to an inventory of the role data.
    /// </summary>
    public interface IItemBag : IBag<ActiveItemData, ActiveItemData>, IBindData<Inventory>
    {
    }
}
