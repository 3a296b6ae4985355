/*
 * Pause panel: on show it saves and zeroes Time.timeScale, closes player input at level 100, and
 * wires the resume and menu buttons; OnUIHide restores the saved scale and frees input at that
 * same level.
 */
using GARMERO.GameProgress;
using UnityEngine;
using UnityEngine.UI;

namespace GARMERO.UI
{
    /// <summary>
    /// 暂停面板: 显示时时间停止、玩家输入关闭, 关闭后恢复; 继续按钮关闭面板, 菜单按钮回到主菜单
    /// </summary>
    [CreateAssetMenu(fileName = "UIData_PauseUI", menuName = "GARMEROFrame/UI/UIData_PauseUI", order = 1)]
    public class UIData_PauseUI : UIData
    {
        public string ResumeButtonName = "Resume";
        public string MenuButtonName = "Menu";
        private const int InputLevel = 100;
        private float _timeScale = 1;

        public UIData_PauseUI()
        {
            UIName = UIType.Pause;
        }

        protected override void ShowData(GameObject ui, UIActiveData data)
        {
            base.ShowData(ui, data);
            // The previous scale is saved so a slowed game resumes at its own speed rather than at
            // 1.
            _timeScale = Time.timeScale;
            Time.timeScale = 0;
            InputManager.Instance.SetPlayerInputEnable(ControllerState.Close, InputLevel);
            SetButton(ui, ResumeButtonName, () => CloseUI(ui));
            SetButton(ui, MenuButtonName, () =>
            {
                // The panel closes before going to the menu so time scale and input are restored
                // first.
                CloseUI(ui);
                LevelManager.Instance.GoToMenu();
            });
        }

        protected override void OnUIHide(GameObject ui)
        {
            Time.timeScale = _timeScale;
            InputManager.Instance.SetPlayerInputEnable(ControllerState.Free, InputLevel);
        }

        private static void SetButton(GameObject ui, string buttonName, UnityEngine.Events.UnityAction onClick)
        {
            var child = ui.transform.FindDeep(buttonName);
            if (child != null && child.TryGetComponent<Button>(out var button))
            {
                // Listeners are cleared first because a pooled panel is shown again and would
                // otherwise stack handlers.
                button.onClick.RemoveAllListeners();
                button.onClick.AddListener(onClick);
            }
        }
    }
}
