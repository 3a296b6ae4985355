/// <summary>
/// 掩体: 挡在相机和玩家之间时被 Logic_Camera 隐藏, 离开后再显示
/// </summary>
public interface IShelter
{
    void Show();
    void Hide();
}
