namespace GARMERO.Item
{
    /// <summary>
    /// An object that carries a runtime item (ground pickups, equipment, item UI).
    /// </summary>
    public interface IActiveItemData
    {
        ActiveItemData ActiveData { get; set; }
    }
}
