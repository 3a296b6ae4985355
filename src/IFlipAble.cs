public interface IFlipAble
{
    void SetFace(float value);
    int GetFace();
    void OpenJudgeFlip();
    void CloseJudgeFlip();
}
