/*
 * Side of a device in the system: indoor, outdoor and main pipe objects set Indoor, Outdoor and
 * MainPipe, while branches keep Default, the 0 value.
 */
namespace VRFSelectionCanvas.Enum
{
    /// <summary>
    /// 内外机侧类型
    /// </summary>
    public enum IndoorOutdoorType
    {
        Default,
        Indoor,
        Outdoor,
        MainPipe,
        AllocatedOutdoor,
        /// <summary>网络</summary>
        Net,
        /// <summary>与室外机同层的立管</summary>
        TopVerticalPipe,
        /// <summary>其它楼层的立管</summary>
        BottomVerticalPipe,
        IndoorPipeOutdoor,
        IndoorPipeIndoor,
        /// <summary>上游为立管的室内侧分歧管</summary>
        IndoorLastUpStream,
    }
}
