namespace VRFSelectionCanvas.Enum
{
    /// <summary>
    /// 出风模式（由数据库 WindSide 列强制转换，数值保持不变）
    /// </summary>
    public enum WindMode
    {
        Standard = 0,
        Up = 1,
    }
}
