/*
 * Ways of adjusting line segments; 一般折線 is pinned at 100.
 */
namespace VRFSelectionCanvas.Enum
{
    /// <summary>
    /// 线段调整方式
    /// </summary>
    public enum LineAdjustType
    {
        Elbow_BaseMainPipe,
        Elbow_HorizontalVertical,
        /// <summary>一般折线（保持原有的点）</summary>
        一般折線 = 100,
    }
}
