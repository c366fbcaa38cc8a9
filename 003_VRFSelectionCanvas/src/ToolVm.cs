using System;

namespace VRFSelectionCanvas
{
    /// <summary>
    /// 画布工具基类
    /// </summary>
    [Serializable]
    public partial class ToolVm : DesignerItemViewModelBase
    {
    }

    /// <summary>
    /// 复制设备工具
    /// </summary>
    [Serializable]
    public partial class ToolVmCopyDevice : ToolVm
    {
    }

    /// <summary>
    /// 移动设备工具
    /// </summary>
    [Serializable]
    public partial class ToolVmMovingDevice : ToolVm
    {
    }
}
