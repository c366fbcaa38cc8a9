namespace VRFSelectionCanvas.Enum
{
    /// <summary>
    /// 点状态（IsFree 必须为 0：PointModel(double,double,status) 不设置状态）
    /// </summary>
    public enum PointStatus
    {
        IsFree = 0,
        IsOver,
        IsDrag,
        IsDrawing,
        IsLock,
    }
}
