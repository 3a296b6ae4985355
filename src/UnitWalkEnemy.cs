/// <summary>
/// 僵尸的行走，移动数据可由 Item_NormalZombie 随机替换
/// </summary>
public class UnitWalkEnemy : UnitWalk, IWalkAble
{
}
