namespace VRFSelector.View.PipingCompoent
{
    /// <summary>
    /// 配管图中一个机组单元格的尺寸（与 VP_IDU 的标注偏移 125/70 相配）
    /// </summary>
    public static class VPConstantUnit
    {
        public const double UnitSizeWidth = 120;

        public const double UnitSizeHeight = 60;
    }
}
