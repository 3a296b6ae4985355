/*
 * Creates the UI root and the global post-processing volume once, when the manager initializes,
 * from the prefabs in ImportantObjectSetting, and keeps both across scene loads.
 * ImportantObjectSetting.GetUIFormParent reads the root from here, so it only has a value after
 * Initialize has run.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;

namespace GARMERO.GameProgress
{
    /// <summary>
    /// 生成并持有常驻物体; 没有配置预制体时生成空的
    /// </summary>
    [CreateAssetMenu(fileName = "ImportantEntityManager", menuName = "GARMEROFrame/Manager/ImportantEntityManager", order = 1)]
    public class ImportantEntityManager : ManagerBase<ImportantEntityManager>
    {
        public GameObject UIFormParent { get; private set; }
        public Volume GlobalVolume { get; private set; }

        public override void Initialize()
        {
            base.Initialize();
            var setting = Setting<ImportantObjectSetting>.Instance;
            // Without a prefab, the root is a bare object with a RectTransform, so UI parented to
            // it still gets rect layout.
            UIFormParent = setting.UIFormParent != null ? Instantiate(setting.UIFormParent) : new GameObject("UIFormParent", typeof(RectTransform));
            GlobalVolume = setting.GlobalVolume != null ? Instantiate(setting.GlobalVolume) : new GameObject("GlobalVolume").AddComponent<Volume>();
            DontDestroyOnLoad(UIFormParent);
            DontDestroyOnLoad(GlobalVolume);
        }

        /// <summary>
        /// The volume is kept for the whole game, so each level entry undoes a game-over's grey-out (saturation back to 0).
        /// </summary>
        public override void OnEnterScene()
        {
            base.OnEnterScene();
            // TryGet fails when the profile has no ColorAdjustments override, and then nothing is
            // changed.
            if (GlobalVolume.profile.TryGet(out ColorAdjustments colorAdjustments))
            {
                colorAdjustments.saturation.value = 0;
            }
        }
    }
}
