using GARMERO.Data;

namespace GARMERO.UI
{
    /// <summary>
    /// 界面物体绑定它显示的数据
    /// </summary>
    public interface IUIBindData<T> : IBindData<T>
    {
    }
}
