/*
 * Names the three kinds of connecting pipe by what their two ends attach to.
 */
namespace VRFDrawing.Factory
{
    /// <summary>
    /// 连接管类型
    /// </summary>
    public enum ItemConnectionType
    {
        ItemToItem,
        ItemToNode,
        NodeToNode
    }
}
