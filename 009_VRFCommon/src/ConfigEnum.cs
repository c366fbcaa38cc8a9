using VRFCommon.Helper;

namespace VRFCommon
{
    /// <summary>
    /// The numbers are fixed explicitly, so keep them if values are stored.
    /// </summary>
    public enum RE_Set
    {
        /// <summary>
        /// 显示冷媒项
        /// </summary>
        S_RE = 0,
        /// <summary>
        /// 不显示冷媒项
        /// </summary>
        NS_RE = 1,
        /// <summary>
        /// 显示冷媒的详细信息
        /// </summary>
        S_REInfo = 2,

    }

    /// <summary>
    /// Passed to VRFHelper.Logger.Log; the order runs from least to most severe.
    /// </summary>
    public enum LogType
    {
        Debug,
        Info,
        Warn,
        Error,
        Fatal
    }
}
