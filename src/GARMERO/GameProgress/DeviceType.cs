namespace GARMERO.GameProgress
{
    /// <summary>
    /// Windows 用鼠标瞄准, 其他设备用摇杆和屏幕触控
    /// </summary>
    public enum DeviceType
    {
        Windows,
        Other
    }
}
