namespace VRFSelectionCanvas.Enum
{
    /// <summary>
    /// 点状态（IsFree 必须为 0：PointModel(DeviceVm, PointPosition) 不设置状态）
    /// </summary>
    public enum PointStatus
    {
        IsFree = 0,
        IsOver,
        IsDrag,
        IsDrawing,
        IsLock,
        /// <summary>落在管道上的点</summary>
        IsOnPipePoint = 100,
        /// <summary>管道中间点</summary>
        Middle = 101,
        /// <summary>断开（不可连接）</summary>
        Disconnect = 102,
        /// <summary>墙体（碰撞检测用的点）</summary>
        WALL = 103,
        /// <summary>不能连接</summary>
        ConnectionFail = 104,
        /// <summary>有效位置</summary>
        Valid = 105,
        /// <summary>未定义</summary>
        Undefined = 106,
        /// <summary>比例尺：已选线段</summary>
        SelectedLine = 107,
        /// <summary>比例尺：移动线段</summary>
        MoveLine = 108,
        /// <summary>比例尺：偏移线段</summary>
        OffsetLine = 109,
        /// <summary>标尺端点（右上圆角）</summary>
        RightUpRound = 110,
        /// <summary>已确定的点</summary>
        Decided = 111,
    }
}
