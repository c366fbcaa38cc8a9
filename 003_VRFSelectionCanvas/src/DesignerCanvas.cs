using System.Windows.Controls;

namespace VRFSelectionCanvas
{
    /// <summary>
    /// 画布控件：管道夹点、连接点与工具在画布上的当前对象
    /// </summary>
    public partial class DesignerCanvas : Canvas
    {
        /// <summary>
        /// 正在拖动的管道中间点
        /// </summary>
        public PipeMiddlePoint DragPipeMiddlePoint { get; set; }

        /// <summary>
        /// 鼠标所在的连接点
        /// </summary>
        public PipeConnector HitPipeConnector { get; set; }

        /// <summary>
        /// 复制设备工具
        /// </summary>
        public ToolVmCopyDevice ToolCopyDevice { get; set; }

        /// <summary>
        /// 移动设备工具
        /// </summary>
        public ToolVmMovingDevice ToolMovingDevice { get; set; }
    }
}
