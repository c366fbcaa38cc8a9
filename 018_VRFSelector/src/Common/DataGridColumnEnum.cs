/*
 * Kinds of data grid column: text as 0, checkbox as 1.
 */
namespace VRFSelector.Common
{
    public enum DataGridColumnEnum
    {
        DataGridTextColumn = 0,
        DataGridCheckBoxColumn = 1,
    }
}
