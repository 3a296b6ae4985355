/// <summary>
/// One call, FreshLayer, with no parameters and no return value.
/// </summary>
public interface ISortingOrder
{
    void FreshLayer();
}
