/*
 * Spawns a panel through LogicManager.ShowUILogic, fills its text, colour and icon from
 * UIActiveData, then runs a per-show watch loop that follows an IntegerVariable, fades by
 * UITimeData and closes when the duration runs out. A per-instance show counter in _shows makes a
 * reused pooled panel belong only to its latest show: an older loop sees the counter change,
 * stops, and skips OnUIHide. Subclasses customise through ShowData, ShowValue and OnUIHide.
 * Closing goes through UIManager when the panel is the instance registered under UIName, otherwise
 * straight back to the pool.
 */
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using GARMERO.GameProgress;
using GARMERO.Item;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace GARMERO.UI
{
    /// <summary>
    /// 面板数据: 通过 LogicManager.ShowUILogic 生成 LogicPrefab, 显示 UIActiveData 的文字、图片和值,
    /// 到了 UITimeData 的时间就关闭
    /// </summary>
    [CreateAssetMenu(fileName = "UIData", menuName = "GARMEROFrame/UI/UIData", order = 1)]
    public class UIData : ItemData
    {
        /// <summary>
        /// 可以显示的场景类型
        /// </summary>
        public SceneType Canshow = SceneType.Menu | SceneType.Game;
        /// <summary>
        /// UIManager 中的面板名; 定时关闭时经 UIManager.CloseUI 关闭
        /// </summary>
        public string UIName;
        /// <summary>
        /// Name of the child, found with FindDeep, that receives the text and the font colour.
        /// </summary>
        public string TextName = "Text";
        public string SpriteName = "Icon";

        // 每个面板实例当前的显示次数, 旧的显示不再管理被重新使用的面板
        private readonly Dictionary<GameObject, int> _shows = new();

        public GameObject SpawnUI(UIActiveData? uiActiveData = null, ActiveItemData activeItemData = null, Transform parent = null)
        {
            // A missing UIActiveData becomes an all-default struct, so nothing is shown beyond the
            // prefab itself.
            var data = uiActiveData ?? new UIActiveData();
            if (data.UIData != null && data.UIData != this)
            {
                // The same struct is passed on, so inside that panel data UIData equals this and
                // the redirect stops after one step.
                return data.UIData.SpawnUI(data, activeItemData, parent);
            }

            // The active item data is bound in the init callback, before the logic's Init runs;
            // parent places the panel under a given transform.
            var ui = ManagerBase<LogicManager>.Instance.ShowUILogic(this, LogicPrefab, null, go =>
            {
                if (activeItemData != null && go.TryGetInterface<IActiveItemData>(out var item))
                {
                    item.ActiveData = activeItemData;
                }
                OnLogicInit(go);
            }, OnLogicShow, parent);
            // Counts shows per panel object: a fresh panel goes 0 to 1, and a pooled panel shown
            // for the third time goes 2 to 3; that number identifies this show to WatchUI.
            _shows.TryGetValue(ui, out var show);
            _shows[ui] = ++show;
            // Alpha is reset to 1 because a pooled panel can still carry the faded alpha from its
            // last timed close.
            SetAlpha(ui, 1);
            ShowData(ui, data);
            // Fire-and-forget: the loop runs on the player loop while this method returns the
            // panel at once.
            WatchUI(ui, data, show).Forget();
            return ui;
        }

        /// <summary>
        /// 关闭面板: 由 UIManager 打开的经它关闭, 其余直接回池; 已隐藏的不做事
        /// </summary>
        public void CloseUI(GameObject ui)
        {
            if (ui == null || !ui.activeSelf)
            {
                return;
            }
            // Only the exact instance UIManager holds under UIName goes through it; another
            // instance of the same data is pooled directly.
            if (!string.IsNullOrEmpty(UIName) && UIManager.GetUI(UIName) == ui)
            {
                UIManager.Instance.CloseUI(UIName);
            }
            else
            {
                BackToPool(ui);
            }
        }

        protected virtual void ShowData(GameObject ui, UIActiveData data)
        {
            // Text is the first non-null of Text, ItemName, then Data's ToString; an
            // IntegerVariable is skipped here because WatchUI shows its value instead.
            var text = data.Text ?? data.ItemName ?? (data.Data is IntegerVariable ? null : data.Data?.ToString());
            if (text != null)
            {
                SetText(ui, TextName, text);
            }
            if (data.FontColor.HasValue)
            {
                SetTextColor(ui, TextName, data.FontColor.Value);
            }
            if (data.Sprite != null)
            {
                // The icon is optional: without a child named SpriteName that has an Image, the
                // sprite is ignored.
                var icon = ui.transform.FindDeep(SpriteName);
                if (icon != null && icon.TryGetComponent<Image>(out var image))
                {
                    image.sprite = data.Sprite;
                }
            }
        }

        /// <summary>
        /// Shows an IntegerVariable's value, and each later value while the panel is shown.
        /// </summary>
        protected virtual void ShowValue(GameObject ui, int value)
        {
            SetText(ui, TextName, value.ToString());
        }

        /// <summary>
        /// Called once the panel is hidden (closed, pooled or the scene left).
        /// </summary>
        protected virtual void OnUIHide(GameObject ui)
        {
        }

        private async UniTaskVoid WatchUI(GameObject ui, UIActiveData data, int show)
        {
            // The handler is kept in a local so the same delegate can be unsubscribed in finally.
            Action<int> onValue = v => ShowValue(ui, v);
            var variable = data.Data as IntegerVariable;
            if (variable != null)
            {
                // The current value is shown at once, since OnValueChanged only reports later
                // changes.
                ShowValue(ui, variable.Value);
                variable.OnValueChanged += onValue;
            }

            // Unscaled time keeps timed panels running while timeScale is 0, such as under the
            // pause panel.
            var begin = Time.unscaledTime;
            try
            {
                // The loop ends when the panel is destroyed, hidden, or shown again so the counter
                // no longer matches this show.
                while (ui != null && ui.activeSelf && _shows[ui] == show)
                {
                    if (data.TimeData.HasValue)
                    {
                        var time = Time.unscaledTime - begin;
                        if (time >= data.TimeData.Value.Duration)
                        {
                            // Example: with Duration 3, the first frame at least 3 unscaled
                            // seconds after the spawn closes the panel.
                            CloseUI(ui);
                            break;
                        }
                        // GetAlpha can leave the 0–1 range, for example going negative past the
                        // end, so it is clamped.
                        SetAlpha(ui, Mathf.Clamp01(data.TimeData.Value.GetAlpha(time)));
                    }
                    // Waits one Update; cancelling the UI token throws OperationCanceledException,
                    // which is caught below so the cleanup still runs.
                    await UniTask.Yield(PlayerLoopTiming.Update, GlobalCancel.GetTocken(GlobalCancel.TockenType.UI));
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                if (variable != null)
                {
                    variable.OnValueChanged -= onValue;
                }
                // OnUIHide runs only for the latest show, so a stale loop leaves a reused panel's
                // state alone; OnClose still fires for every show.
                if (ui != null && _shows[ui] == show)
                {
                    OnUIHide(ui);
                }
                data.OnClose?.Invoke();
            }
        }

        /// <summary>
        /// Prefers a TextMeshPro component, falls back to a legacy Text; a missing child or
        /// component does nothing.
        /// </summary>
        protected static void SetText(GameObject ui, string childName, string text)
        {
            var child = ui.transform.FindDeep(childName);
            if (child == null)
            {
                return;
            }
            if (child.TryGetComponent<TMP_Text>(out var tmp))
            {
                tmp.text = text;
            }
            else if (child.TryGetComponent<Text>(out var uiText))
            {
                uiText.text = text;
            }
        }

        private static void SetTextColor(GameObject ui, string childName, Color color)
        {
            var child = ui.transform.FindDeep(childName);
            if (child == null)
            {
                return;
            }
            if (child.TryGetComponent<TMP_Text>(out var tmp))
            {
                tmp.color = color;
            }
            else if (child.TryGetComponent<Text>(out var uiText))
            {
                uiText.color = color;
            }
        }

        /// <summary>
        /// Applies alpha to every Graphic and TMP_Text in the hierarchy, inactive children
        /// included, keeping their RGB.
        /// </summary>
        private static void SetAlpha(GameObject ui, float alpha)
        {
            foreach (var graphic in ui.GetComponentsInChildren<Graphic>(true))
            {
                var c = graphic.color;
                c.a = alpha;
                graphic.color = c;
            }
            foreach (var tmp in ui.GetComponentsInChildren<TMP_Text>(true))
            {
                var c = tmp.color;
                c.a = alpha;
                tmp.color = c;
            }
        }
    }
}
