namespace VRFSelectionCanvas
{
    /// <summary>
    /// 画布视图模型
    /// </summary>
    public partial class VmSelectionCanvas
    {
        /// <summary>
        /// 连接点吸附（整个画布共用）
        /// </summary>
        public static bool IsConnectionSnap { get; set; }
    }
}
