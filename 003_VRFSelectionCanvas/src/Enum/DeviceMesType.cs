namespace VRFSelectionCanvas.Enum
{
    /// <summary>
    /// 设备消息来源
    /// </summary>
    public enum DeviceMesType
    {
        None,
        SystemTree,
    }
}
