/// <summary>
/// 移动方式
/// </summary>
public enum MoveType
{
    normalMove,
    Walk,
    Fly,
}
