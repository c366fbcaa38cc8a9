namespace VRFCommon.Enum
{
    /// <summary>
    /// 线颜色的类型，单个颜色/两个颜色交替/三个颜色
    /// </summary>
    public enum ColorType
    {
        /// <summary>
        /// 单个颜色
        /// </summary>
        Single = 0,
        /// <summary>
        /// 两个颜色交替
        /// </summary>
        MixColor,
        /// <summary>
        /// 三个颜色交替
        /// </summary>
        MixColor_2
    }
}
