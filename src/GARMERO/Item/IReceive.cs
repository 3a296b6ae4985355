namespace GARMERO.Item
{
    /// <summary>
    /// A unit that takes things handed to it (items into bag and slots).
    /// </summary>
    public interface IReceive<T>
    {
        void Receive(T thing);
    }
}
