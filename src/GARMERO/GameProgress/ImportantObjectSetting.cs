/*
 * Holds the prefabs that ImportantEntityManager instantiates; either may be left empty, and the
 * manager then builds a plain object instead.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace GARMERO.GameProgress
{
    /// <summary>
    /// 常驻物体的预制体: UI根节点与全局后处理; 由 ImportantEntityManager 生成
    /// </summary>
    [CreateAssetMenu(fileName = "ImportantObjectSetting", menuName = "GARMEROFrame/Setting/ImportantObjectSetting", order = 1)]
    public class ImportantObjectSetting : Setting<ImportantObjectSetting>
    {
        public GameObject UIFormParent;
        public Volume GlobalVolume;

        /// <summary>
        /// Returns the spawned root held by the manager, not the UIFormParent prefab field above.
        /// </summary>
        public static GameObject GetUIFormParent()
        {
            return ManagerBase<ImportantEntityManager>.Instance.UIFormParent;
        }
    }
}
