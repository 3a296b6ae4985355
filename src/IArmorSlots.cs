/// <summary>
/// Equipment slot set that adds no members to IEquipAbleSlots.
/// </summary>
public interface IArmorSlots : IEquipAbleSlots
{
}
