/*
 * Horizontal alignment options, numbered 0 for left through 2 for right.
 */
namespace VRFSelector.Common
{
    public enum AlignType
    {
        Left = 0,

        Center = 1,

        Right = 2
    }
}
