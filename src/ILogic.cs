/*
 * Only the Show step receives data, as a ScriptDataBase asset.
 */
using GARMERO.GameProgress;

/// <summary>
/// LogicManager 通过它驱动逻辑对象的生命周期
/// </summary>
public interface ILogic
{
    void Init();
    void Show(ScriptDataBase data);
    void Hide();
    void Pause();
    void Resume();
}
