/// <summary>
/// 防具槽
/// </summary>
public class UnitArmorSlots : UnitEquipAbleSlots, IArmorSlots
{
}
