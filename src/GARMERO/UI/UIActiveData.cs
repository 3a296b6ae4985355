/*
 * Carries the per-open settings for a panel: text, sprite, font colour, timing, buttons, a value
 * and a close callback. UIData.SpawnUI reads it, and a non-null UIData makes that panel data do
 * the spawning instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GARMERO.UI
{
    /// <summary>
    /// 打开面板时交给它的数据; UIData 不为空时由它代替默认的面板数据生成
    /// </summary>
    public struct UIActiveData
    {
        public UIData UIData;
        public string Text;
        public Sprite Sprite;
        public Color? FontColor;
        public UITimeData? TimeData;
        public List<UIButtonData> Buttons;
        public string ItemName;
        /// <summary>
        /// 面板显示的值; IntegerVariable 会一直跟随它的变化
        /// </summary>
        public object Data;
        public Action OnClose;

        /// <summary>
        /// Every parameter is optional, so callers name only what they need; fields left null are
        /// skipped when the panel is shown.
        /// </summary>
        public UIActiveData(UIData uiData = null, string text = null, Sprite sprite = null, Color? fontColor = null,
            UITimeData? timeData = null, List<UIButtonData> buttons = null, string itemName = null, object data = null,
            Action onClose = null)
        {
            UIData = uiData;
            Text = text;
            Sprite = sprite;
            FontColor = fontColor;
            TimeData = timeData;
            Buttons = buttons;
            ItemName = itemName;
            Data = data;
            OnClose = onClose;
        }
    }
}
