/// <summary>
/// Reports the current facing as an int through GetFace.
/// </summary>
public interface IFaceAble
{
    int GetFace();
}
