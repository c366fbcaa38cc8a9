namespace VRFSelectionCanvas.Enum
{
    /// <summary>
    /// 画布请求宿主执行的操作
    /// </summary>
    public enum CanvasAction
    {
        /// <summary>
        /// 复制到画布的室内机需要写回项目
        /// </summary>
        ReselectIndoor,
    }
}
