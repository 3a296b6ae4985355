/*
 * GameEntryBase calls Initialize in load order; LevelManager calls the scene hooks, quitting in
 * reverse order.
 */
namespace GARMERO.GameProgress
{
    /// <summary>
    /// 管理器的生命周期: 初始化、进出场景、退出游戏
    /// </summary>
    public interface IManager
    {
        void Initialize();
        void OnEnterScene();
        void OnQuitScene();
        void OnQuitGame();
    }
}
