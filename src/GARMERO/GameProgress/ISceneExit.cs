/*
 * Lets scene objects react before their level's scene is destroyed.
 */
namespace GARMERO.GameProgress
{
    /// <summary>
    /// 场景物体在关卡卸载前收到退出场景
    /// </summary>
    public interface ISceneExit
    {
        /// <summary>
        /// Called on every implementer under the scene root, inactive ones included, before
        /// managers quit the scene.
        /// </summary>
        void OnSceneExit();
    }
}
