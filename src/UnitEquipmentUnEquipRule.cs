/// <summary>
/// 装备与穿戴者之间的卸下规则（具体规则见子类，如 ZombieEquipmentUnEquipRule）
/// </summary>
public abstract class UnitEquipmentUnEquipRule : UnitBase
{
}
