namespace VRFSelectionCanvas.Enum
{
    /// <summary>
    /// 配管进出模式（由数据库 PipeSide 列强制转换，数值保持不变）
    /// </summary>
    public enum DeviceConnectMode
    {
        Active = 0,
        GasAndLiquidPipe = 1,
    }
}
