/*
 * Wraps the ToolVmMovingDevice given to the constructor and carries its drag-preview state. That
 * state is the handle showing where a dragged point would land and an initially empty
 * displacement-line geometry.
 */
using System;
using VRFSelectionCanvas;
using VRFSelector.ViewModel;
using System.Windows.Media;
using VRFSelectionCanvas.Model;

namespace VRFSelector.View.SelectionCanvasControls.ViewModel
{
    [Serializable]
    public class VmToolMovingDevice : BaseViewModel
    {
        private ToolVmMovingDevice toolVmMovingDevice;

        public VmToolMovingDevice(ToolVmMovingDevice tvmd)
        {
            // Assigned to the field directly, so construction bypasses UpdateProperty; later
            // replacements go through the m_ToolVmMovingDevice setter.
            this.toolVmMovingDevice = tvmd;
        }

        public ToolVmMovingDevice m_ToolVmMovingDevice
        {
            get { return toolVmMovingDevice; }
            set { UpdateProperty(ref toolVmMovingDevice, value); }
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
