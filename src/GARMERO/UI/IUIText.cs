namespace GARMERO.UI
{
    /// <summary>
    /// 可以由 UIActiveData 设置文字的界面物体
    /// </summary>
    public interface IUIText
    {
        void SetText(string text);
    }
}
