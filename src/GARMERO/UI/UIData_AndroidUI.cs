/*
 * Keeps one touch-control panel: IsCanShow allows it only off Windows and in scenes whose flag is
 * set in Canshow, Show spawns only when no panel is active, and Close hides it and drops the
 * reference.
 */
using GARMERO.GameProgress;
using UnityEngine;

namespace GARMERO.UI
{
    /// <summary>
    /// 移动设备的触控面板: 只在非 Windows 设备、允许的场景中显示, 同时只有一个
    /// </summary>
    [CreateAssetMenu(fileName = "UIData_AndroidUI", menuName = "GARMEROFrame/UI/UIData_AndroidUI", order = 1)]
    public class UIData_AndroidUI : UIData
    {
        private GameObject _ui;

        public bool IsCanShow(SceneType sceneType)
        {
            return GameEntryBase.Instance.NowDevice != DeviceType.Windows && Canshow.HasFlag(sceneType);
        }

        public void Show()
        {
            if (_ui == null || !_ui.activeSelf)
            {
                _ui = SpawnUI();
            }
        }

        public void Close()
        {
            CloseUI(_ui);
            _ui = null;
        }
    }
}
