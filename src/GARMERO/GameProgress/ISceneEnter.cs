/*
 * LevelData finds these under its scene root, inactive ones included, after injection.
 */
namespace GARMERO.GameProgress
{
    /// <summary>
    /// 场景物体在关卡载入后收到进入场景
    /// </summary>
    public interface ISceneEnter
    {
        void OnSceneEnter(SceneType sceneType);
    }
}
