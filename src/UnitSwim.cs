/// <summary>
/// 水中游动，走法与行走相同
/// </summary>
public class UnitSwim : UnitWalk, ISwim
{
}
