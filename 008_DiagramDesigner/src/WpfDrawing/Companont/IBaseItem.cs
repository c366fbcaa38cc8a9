using System;

namespace WpfDrawing.Companont
{
    /// <summary>
    /// 画板上的活动对象（设备、节点、连接线）
    /// </summary>
    public interface IBaseItem
    {
        /// <summary>
        /// 分组id
        /// </summary>
        Guid GroupId { get; set; }

        /// <summary>
        /// 所属组
        /// </summary>
        Guid GroupParentId { get; set; }

        /// <summary>
        /// 是否为一组
        /// </summary>
        bool IsGroup { get; set; }

        /// <summary>
        /// 选中
        /// </summary>
        bool IsSelected { get; set; }
    }
}
