/// <summary>
/// Extends IFaceAble with setting the face from a float and turning flip judging on or off.
/// </summary>
public interface IFlipAble : IFaceAble
{
    void SetFace(float value);
    void OpenJudgeFlip();
    void CloseJudgeFlip();
}
