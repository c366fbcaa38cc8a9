/*
 * Kinds of drawn node: units, branches, lines, four corner orientations, groups, controllers, and
 * Null.
 */
namespace WindowsApplication1.util
{
    public enum NodeType
    {
        Outdoor,
        Indoor,
        Branch,
        Model,
        Line,
        LeftDownCorner,
        LeftUpCorner,
        RightUpCorner,
        RightDownCorner,
        Null,
        Length,
        Result,
        Contoroller,
        PVPannel,
        VLineGroup,
        CornerGroup,
        TeleController
    }
}
