/// <summary>
/// 限时区域中跟随倒计时的进度(如进度条)
/// </summary>
public interface IProgress
{
    void StartProgress(float duration);
    void StopProgress();
}
