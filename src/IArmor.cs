/// <summary>
/// 标记防具
/// </summary>
public interface IArmor
{
}
