/// <summary>
/// 玩家死亡时发布, 当前关卡收到后执行 GameOver
/// </summary>
public struct OnGameOverEvent
{
}
