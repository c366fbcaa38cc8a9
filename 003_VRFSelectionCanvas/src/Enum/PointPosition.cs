/*
 * Where a connection point sits. DeviceVmPipe marks a pipe's first and last points PipeEnd and the
 * rest PipeMiddle, and DefaultPosition, the 0 value, is the default argument of DisConnect.
 */
namespace VRFSelectionCanvas.Enum
{
    /// <summary>
    /// 连接点位置
    /// </summary>
    public enum PointPosition
    {
        DefaultPosition,
        Total,
        Branch1,
        Branch2,
        Branch3,
        Branch4,
        Branch5,
        Branch6,
        Branch7,
        Branch8,
        DevicePoint,
        DeviceLeft,
        DeviceTop,
        DeviceBottom,
        DeviceCenter,
        DeviceVirtualDisplayPoint,
        StartPoint,
        EndPoint,
        PipeEnd,
        PipeMiddle,
        ModeCvert_Series,
        None,
        /// <summary>部件左侧（入口）点</summary>
        Left,
    }
}
