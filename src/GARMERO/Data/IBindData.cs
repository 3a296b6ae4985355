namespace GARMERO.Data
{
    /// <summary>
    /// A unit that works on a data object it is given (bag and slots on the role's inventories).
    /// </summary>
    public interface IBindData<T>
    {
        void BindData(T data);
    }
}
