/*
 * Empty generic interface whose type argument must be a value type.
 */
namespace GARMERO.UI
{
    public interface IUIManager<T> where T : struct
    {
    }
}
