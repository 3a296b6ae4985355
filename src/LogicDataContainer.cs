using GARMERO.GameProgress;

/// <summary>
/// 一组逻辑数据的资产
/// </summary>
public abstract class LogicDataContainer<T> : ScriptDataBase
{
    public T[] Datas;
}
