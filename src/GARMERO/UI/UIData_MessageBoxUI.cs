/*
 * Message box that instantiates one button per UIButtonData under the ButtonRootName child and
 * tracks them per panel in _buttons. OnUIHide destroys the tracked buttons, both when the panel
 * hides and at the start of each new ShowData, so a reused panel never keeps buttons from an
 * earlier show. Clicking a button closes the box and then runs its callback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace GARMERO.UI
{
    /// <summary>
    /// 消息框: 文字、图片, 以及每个 UIButtonData 一个按钮; 点击按钮关闭消息框后执行回调
    /// </summary>
    [CreateAssetMenu(fileName = "UIData_MessageBoxUI", menuName = "GARMEROFrame/UI/UIData_MessageBoxUI", order = 1)]
    public class UIData_MessageBoxUI : UIData
    {
        /// <summary>
        /// 按钮预制体, 它(或它的子物体)上有 Button, 文字在名为 TextName 的子物体上
        /// </summary>
        public GameObject ButtonPrefab;
        public string ButtonRootName = "Buttons";

        private readonly Dictionary<GameObject, List<GameObject>> _buttons = new();

        public UIData_MessageBoxUI()
        {
            UIName = UIType.MessageBox;
        }

        protected override void ShowData(GameObject ui, UIActiveData data)
        {
            base.ShowData(ui, data);
            // Clears buttons left from an earlier show of this pooled panel before new ones are
            // added.
            OnUIHide(ui);
            if (data.Buttons == null)
            {
                return;
            }
            // Without a child named ButtonRootName, the buttons go directly under the panel.
            var root = ui.transform.FindDeep(ButtonRootName) ?? ui.transform;
            var buttons = _buttons[ui] = new List<GameObject>();
            foreach (var buttonData in data.Buttons)
            {
                var go = Instantiate(ButtonPrefab, root);
                SetText(go, TextName, buttonData.Text);
                var callback = buttonData.Callback;
                // Each listener captures its own callback copy; the Button may sit on a child of
                // the prefab.
                go.GetComponentInChildren<Button>(true).onClick.AddListener(() =>
                {
                    // 先关闭: 回调可能切换场景, 让这个面板被重新使用
                    CloseUI(ui);
                    callback?.Invoke();
                });
                buttons.Add(go);
            }
        }

        protected override void OnUIHide(GameObject ui)
        {
            if (_buttons.Remove(ui, out var buttons))
            {
                foreach (var button in buttons)
                {
                    Destroy(button);
                }
            }
        }
    }
}
