/*
 * One message-box button: its label and an optional click callback, which may be null.
 */
using System;

namespace GARMERO.UI
{
    /// <summary>
    /// 消息框上的一个按钮: 文字和点击回调
    /// </summary>
    public struct UIButtonData
    {
        public string Text;
        public Action Callback;

        public UIButtonData(string text, Action callback = null)
        {
            Text = text;
            Callback = callback;
        }
    }
}
