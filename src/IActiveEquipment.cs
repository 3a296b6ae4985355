/// <summary>
/// 运行时的装备数据：部位，以及是否穿在身上
/// </summary>
public interface IActiveEquipment
{
    BodyPointType BodyPointPart { get; }
    bool IsEquiped { get; set; }
}
