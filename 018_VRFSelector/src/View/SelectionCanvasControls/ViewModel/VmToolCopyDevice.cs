/*
 * Wraps the ToolVmCopyDevice given to the constructor and carries its drag-preview state. That
 * state is the handle showing where a dragged point would land and an initially empty
 * displacement-line geometry.
 */
using System;
using VRFSelectionCanvas;
using VRFSelector.ViewModel;
using System.Windows.Media;

namespace VRFSelector.View.SelectionCanvasControls.ViewModel
{
    [Serializable]
    public class VmToolCopyDevice : BaseViewModel
    {
        private ToolVmCopyDevice toolVmCopyDevice;

        public VmToolCopyDevice(ToolVmCopyDevice tvmd)
        {
            // Assigned to the field directly, so construction bypasses UpdateProperty; later
            // replacements go through the m_ToolVmCopyDevice setter.
            this.toolVmCopyDevice = tvmd;
        }

        public ToolVmCopyDevice m_ToolVmCopyDevice
        {
            get { return toolVmCopyDevice; }
            set { UpdateProperty(ref toolVmCopyDevice, value); }
        }
        private PipeMiddlePoint previewDraggedMiddlePoint;

        public PipeMiddlePoint PreviewDraggedMiddlePoint
        {
            get { return previewDraggedMiddlePoint; }
            set { UpdateProperty(ref previewDraggedMiddlePoint, value); }
        }

        // 位移线
        private PathGeometry displacementLineGeometry = new PathGeometry();

        /// <summary>
        /// 位移线
        /// </summary>
        public PathGeometry DisplacementLineGeometry
        {
            get { return displacementLineGeometry; }
            set { UpdateProperty(ref displacementLineGeometry, value); }
        }
    }
}
