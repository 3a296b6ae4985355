/// <summary>
/// 单位的生命周期: 由所属的 Logic 或控制器依次调用
/// </summary>
public interface IUnit
{
    void Init();
    void Show();
    void Hide();
}
