namespace GARMERO.GameProgress
{
    /// <summary>
    /// 标记接口: 可作为额外数据传递的对象
    /// </summary>
    public interface IInterface
    {
    }
}
