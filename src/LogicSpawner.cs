/// <summary>
/// 生成物的方式：逻辑物体，或地上可拾取的物品
/// </summary>
public static class LogicSpawner
{
    public enum SpawnType
    {
        Logic,
        GroundItem,
    }
}
