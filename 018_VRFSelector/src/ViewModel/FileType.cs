namespace VRFSelector.ViewModel
{
    /// <summary>
    /// 文件类型
    /// </summary>
    public enum FileType
    {
        /// <summary>
        /// 普通模式
        /// </summary>
        Normal,
        /// <summary>
        /// 碎片模式
        /// </summary>
        Crush,
    }
}
