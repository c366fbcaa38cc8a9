/*
 * Kinds of canvas element held in m_BlockType. Device constructors set Indoor, Outdoor, BranchY,
 * BranchT4, BranchT8 and Pipe, and Background, the 0 value, is the default. Breach is pinned at
 * 100.
 */
namespace VRFSelectionCanvas.Enum
{
    /// <summary>
    /// 画布图元类型
    /// </summary>
    public enum BlockType
    {
        Background,
        Device,
        Indoor,
        Outdoor,
        VerticalPipe,
        BranchY,
        BranchT4,
        BranchT8,
        ModeCvert1,
        ModeCvert2,
        ModeCvert4,
        ModeCvert8,
        Pipe,
        Tool,
        /// <summary>模式转换器（未分路数）</summary>
        ModeCvert,
        /// <summary>截止阀</summary>
        BlockValve,
        BlockValveCombined,
        SSV,
        RefrigerantBlock,
        W_Block,
        /// <summary>分歧管（菜单用，不区分种类）</summary>
        Breach = 100,
    }
}
