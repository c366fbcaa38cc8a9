/*
 * Gives names to the layer-table positions and AutoCAD colour index numbers that the drawing code
 * passes to CAD calls.
 */
namespace BaseCAD
{
    /// <summary>
    /// 图层：值为新建图纸图层表中的序号（Layers.Item((int)layer)）
    /// </summary>
    public enum Layer
    {
        /// <summary>
        /// Members take the values 0 to 7 in the order written, so moving or inserting one changes
        /// the table entry it picks.
        /// </summary>
        Layer0,
        Default,
        Data,
        Equipment,
        Hidden,
        Piping,
        PIPING,
        设备层
    }

    /// <summary>
    /// CAD颜色（AutoCAD颜色索引）
    /// </summary>
    public enum AutoCAD_Color
    {
        Black = 7
    }

    /// <summary>
    /// CAD颜色索引，传给SetEntityColor
    /// </summary>
    public static class CADColorIndex
    {
        public const int RED = 1;
    }
}
