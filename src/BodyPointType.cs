/// <summary>
/// 身体上的挂点；找不到时按名字在武器下查找同名子物体
/// </summary>
public enum BodyPointType
{
    None,
    Mid,
    Bottom,
    Head,
    RightWeaponPos,
    ArmorPoint,
    HoldPoint,
    AttackPoint,
    AimPoint,
}
