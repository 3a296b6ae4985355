using UnityEngine;

namespace GARMERO.UI
{
    /// <summary>
    /// 可以由 UIActiveData 设置图片的界面物体
    /// </summary>
    public interface IUISprite
    {
        void SetImage(Sprite sprite);
    }
}
