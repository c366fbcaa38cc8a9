using WpfDrawing.Companont;

namespace VRFDrawing.IModel
{
    /// <summary>
    /// 分支：节点、管制和转换器，其下的设备以 GroupParentId 指向它的 GroupId
    /// </summary>
    public interface IBranch : IBaseItem
    {
    }
}
