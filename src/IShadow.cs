/// <summary>
/// Shows or hides a shadow according to the bool passed.
/// </summary>
public interface IShadow
{
    void ShowShadow(bool isShow);
}
