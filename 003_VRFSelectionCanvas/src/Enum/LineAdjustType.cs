namespace VRFSelectionCanvas.Enum
{
    /// <summary>
    /// 线段调整方式
    /// </summary>
    public enum LineAdjustType
    {
        Elbow_BaseMainPipe,
        Elbow_HorizontalVertical,
    }
}
