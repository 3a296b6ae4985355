/// <summary>
/// 控制器状态: Free 表示该等级不再要求任何状态
/// </summary>
public enum ControllerState
{
    Free,
    Open,
    Close
}

/// <summary>
/// 玩家输入控制器的等级; 未指定等级的请求使用 1
/// </summary>
public enum InputController
{
    Common = 2
}
