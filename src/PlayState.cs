/// <summary>
/// buff和技能运行的阶段，传给HolderData.OnPlaying
/// </summary>
public enum PlayState
{
    Start,
    Running,
    End
}
