/*
 * Kinds of point; FreePoint is 0 and the default.
 */
namespace VRFSelectionCanvas.Enum
{
    /// <summary>
    /// 点类型
    /// </summary>
    public enum PointType
    {
        FreePoint,
        Move,
        PipeUndersize,
        ScaleRuler,
    }
}
