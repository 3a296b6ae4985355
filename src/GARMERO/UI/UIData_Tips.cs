using UnityEngine;

namespace GARMERO.UI
{
    /// <summary>
    /// 提示: 显示文字, 按 UITimeData 淡入淡出后关闭
    /// </summary>
    [CreateAssetMenu(fileName = "UIData_Tips", menuName = "GARMEROFrame/UI/UIData_Tips", order = 1)]
    public class UIData_Tips : UIData
    {
        public UIData_Tips()
        {
            UIName = UIType.Tips;
        }
    }
}
