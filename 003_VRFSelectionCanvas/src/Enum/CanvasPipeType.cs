/*
 * Kinds of connecting pipe. Values count up from 0 in declaration order, so inserting a member
 * renumbers every later one; Default is 0 and so is the default.
 */
namespace VRFSelectionCanvas.Enum
{
    /// <summary>
    /// 连接管类型
    /// </summary>
    public enum CanvasPipeType
    {
        Default,
        MainPipe,
        MainPipe_Set,
        BranchPipe,
        FirstPipe,
        FirstPipe_BranchPipe,
        Default_Branch_Branch,
        Indoor_Branch_Branch,
        Outdoor_Branch_Branch,
        Default_Branch_Total,
        Indoor_Branch_Total,
        Outdoor_Branch_Total,
        Indoor_Indoor,
        Outdoor_Outdoor,
        Indoor_ModeCvert_Branch,
        Indoor_ModeCvert_Series,
        Indoor_ModeCvert_Total,
        /// <summary>立管回接外机</summary>
        VerticalPipeBackWithOutdoorUnit,
    }
}
