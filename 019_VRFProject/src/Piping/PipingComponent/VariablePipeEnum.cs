namespace VRFProject.Piping.PipingComponent
{
    /// <summary>
    /// RE 配管，RE 数据
    /// </summary>
    public enum VariablePipeEnum
    {
        /// <summary>
        /// RE 配管
        /// </summary>
        RE_Pipe,
        /// <summary>
        /// RE 数据
        /// </summary>
        RE_Information
    }
}
