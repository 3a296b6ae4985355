using UnityEngine;

namespace GARMERO.UI
{
    /// <summary>
    /// 可以由 UIActiveData 设置颜色的界面物体
    /// </summary>
    public interface IUIColor
    {
        void SetColor(Color color);
    }
}
