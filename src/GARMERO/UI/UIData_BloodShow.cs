/*
 * Blood panel that, besides the number text, scales the bar child's x by value over MaxBlood.
 */
using UnityEngine;

namespace GARMERO.UI
{
    /// <summary>
    /// 血量面板: 文字显示血量, 血条按 血量/MaxBlood 缩放 x
    /// </summary>
    [CreateAssetMenu(fileName = "UIData_BloodShow", menuName = "GARMEROFrame/UI/UIData_BloodShow", order = 1)]
    public class UIData_BloodShow : UIData
    {
        public int MaxBlood = 100;
        public string BarName = "Bar";

        public UIData_BloodShow()
        {
            UIName = UIType.PlayerBloodShow;
        }

        protected override void ShowValue(GameObject ui, int value)
        {
            base.ShowValue(ui, value);
            var bar = ui.transform.FindDeep(BarName);
            if (bar != null)
            {
                var scale = bar.localScale;
                // The float cast avoids integer division: value 30 of MaxBlood 100 gives x 0.3,
                // and negative or excess values clamp to 0–1.
                scale.x = Mathf.Clamp01((float)value / MaxBlood);
                bar.localScale = scale;
            }
        }
    }
}
