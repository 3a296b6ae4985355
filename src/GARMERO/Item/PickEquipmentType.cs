namespace GARMERO.Item
{
    /// <summary>
    /// 拾取装备时: Append adds to a free slot, Replace first takes off what is on the same body point.
    /// </summary>
    public enum PickEquipmentType
    {
        Append,
        Replace,
    }
}
