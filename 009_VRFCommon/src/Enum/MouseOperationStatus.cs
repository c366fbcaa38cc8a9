using System.ComponentModel;

namespace VRFCommon.Enum
{
    /// <summary>
    /// Descriptions are resource keys. VerticalPipe and Tag share "C00010".
    /// </summary>
    public enum MouseOperationStatus
    {
        /// <summary>
        /// 自由操作
        /// </summary>
        [Description("C00005")]
        Free,

        /// <summary>
        /// 拖动画面
        /// </summary>
        [Description("C00012")]
        PanDrag,

        /// <summary>
        /// 绘制冷媒
        /// </summary>
        [Description("C00006")]
        Line,

        /// <summary>
        /// 绘制冷媒
        /// </summary>
        [Description("C00007")]
        Indoor,

        /// <summary>
        /// 绘制冷媒
        /// </summary>
        [Description("C00008")]
        Outdoor,

        /// <summary>
        /// 绘制冷媒
        /// </summary>
        [Description("C00009")]
        Device,

        /// <summary>
        /// 垂直管附件
        /// </summary>
        [Description("C00010")]
        VerticalPipe,

        /// <summary>
        /// 标签
        /// </summary>
        [Description("C00010")]
        Tag,

        /// <summary>
        /// 测量比例尺
        /// </summary>
        [Description("C00001")]
        ScaleRuler,

        /// <summary>
        /// 测量距离
        /// </summary>
        [Description("C00002")]
        RangingRuler,

        /// <summary>
        /// 测量面积
        /// </summary>
        [Description("C00004")]
        AreaRuler,

        /// <summary>
        /// 放大镜
        /// </summary>
        [Description("C00003")]
        Magnifier,

        /// <summary>
        /// 移动室内机、室外机
        /// </summary>
        [Description("C00020")]
        MovingDevice = 16,

        /// <summary>
        /// 复制室内机、室外机
        /// </summary>
        [Description("C00021")]
        CopyDevice = 17,

        /// <summary>
        /// 刷新
        /// </summary>
        Refresh = 12,
        /// <summary>
        /// BranchY分支
        /// </summary>
        [Description("C00013")]
        BranchY,

        /// <summary>
        /// BranchT分支(1进以出4)
        /// </summary>
        [Description("C00014")]
        BranchT4,

        /// <summary>
        /// BranchT分支(1进以出8)
        /// </summary>
        [Description("C00015")]
        BranchT8,

        /// <summary>
        /// 快速配置已选择的室内机
        /// </summary>
        [Description("C00018")]
        QuickConnectSelectedDevice = 101,

        /// <summary>
        /// 快速配置已选择主管
        /// </summary>
        [Description("C00019")]
        QuickConnectSelectedMainPipe = 102,
        /// <summary>
        /// 粘贴已复制的设备
        /// </summary>
        PasteFromItemsCopy = 103,
        /// <summary>
        /// 键盘拖拽复制已选择的设备
        /// </summary>
        DragToCopySelectedDeviceByKeyBoard = 104,
        /// <summary>
        /// 从剪贴板粘贴
        /// </summary>
        PasteFromClipboard = 105
    }
}
