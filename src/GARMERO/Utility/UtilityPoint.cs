namespace GARMERO.Utility
{
    /// <summary>
    /// 场景容器里的工具服务, 由 InputManager 注册; 游戏还没有从它取用任何东西
    /// </summary>
    public class UtilityPoint
    {
    }
}
