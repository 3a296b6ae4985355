namespace GARMERO.Pool
{
    /// <summary>
    /// 可由 ReferencePool 复用的引用, 回收时调用 Clear
    /// </summary>
    public interface IReference
    {
        void Clear();
    }
}
