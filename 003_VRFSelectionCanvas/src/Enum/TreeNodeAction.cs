/*
 * Actions on tree nodes; Add is 0 and the default.
 */
namespace VRFSelectionCanvas.Enum
{
    /// <summary>
    /// 树节点操作
    /// </summary>
    public enum TreeNodeAction
    {
        Add,
        Edit,
        Delete,
        Update,
        Up,
        Down,
    }
}
