/*
 * A draggable point control for pipe routing that keeps a PointModel as its DataContext and an
 * origin point marking where the current drawing began. Setting OriginPipeMiddlePoint also sets
 * PreviousPointModel: an origin still in IsDrawing supplies its own model, and otherwise the
 * origin's PreviousPointModel is carried forward along the chain. When it gains mouse capture, the
 * control finds its DesignerCanvas through itself or its origin. It registers as that canvas's
 * DragPipeMiddlePoint only while dragging or drawing from an origin tied to a pipe. Losing capture
 * clears drawing, moving-device and copy-device state on the canvas.
 */
using VRFSelectionCanvas.Enum;
using VRFSelectionCanvas.Model;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System;

namespace VRFSelectionCanvas
{
    [Serializable]
    public class PipeMiddlePoint : Control
    {
        #region ClassMemberHandle
        PointModel pointModel;
        public PointModel PointModel
        {
            get { return pointModel; }
        }

        PointModel previousPointModel;
        public PointModel PreviousPointModel
        {
            get { return previousPointModel; }
            set { previousPointModel = value; }
        }

        /// <summary>
        /// 源头
        /// </summary>
        PipeMiddlePoint originPipeMiddlePoint;

        PipeMiddleLine lineUp;
        PipeMiddleLine lineDown;
        public PipeMiddlePoint OriginPipeMiddlePoint
        {
            get { return originPipeMiddlePoint; }
            set
            {
                originPipeMiddlePoint = value;
                // Setting null clears only the origin, and PreviousPointModel keeps its last
                // value.
                if (value != null)
                {
                    // For example, in a chain A to B to C where only A is drawing, B takes A's
                    // model and C inherits A's model from B.
                    if (value.PointModel.PointStatus == PointStatus.IsDrawing)
                    {
                        PreviousPointModel = originPipeMiddlePoint.PointModel;
                    }
                    else
                    {
                        PreviousPointModel = originPipeMiddlePoint.PreviousPointModel;
                    }
                }
            }
        }

        #endregion ClassMemberHandle

        #region CreateInstance
        static PipeMiddlePoint()
        {
            // The template is in Themes/Generic.xaml.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PipeMiddlePoint), new FrameworkPropertyMetadata(typeof(PipeMiddlePoint)));
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public PipeMiddlePoint(PointModel p, PointType pointType)
        {
            // The default 12 by 12 size equals a size of 6 in the other constructor.
            Height = 12;
            Width = 12;
            UpdatePointModel(p, pointType);
        }
        public PipeMiddlePoint(PointModel p, double size, PointType pointType)
        {
            Height = size * 2;
            Width = size * 2;
            UpdatePointModel(p, pointType);
        }
        public void UpdatePointModel(PointModel p, PointType pointType)
        {
            // This overwrites PointType on the caller's model object itself, not on a copy.
            p.PointType = pointType;
            pointModel = p;
            DataContext = pointModel;
            
        }
        #endregion CreateInstance

        #region MouseEvent
        protected override void OnGotMouseCapture(MouseEventArgs e)
        {
            base.OnGotMouseCapture(e);
            DesignerCanvas designerCanvas = GetDesignerCanvas(this);

            // This is a fallback for a point that is not in a canvas's visual tree. With a null
            // origin the walk stops at once and returns null.
            if(designerCanvas==null)
            {
                designerCanvas = GetDesignerCanvas(OriginPipeMiddlePoint);
            }
            if (designerCanvas != null)
            {
                // Registration needs both an origin and a pipe reference on the origin's model;
                // otherwise any previous drag point is cleared.
                if (this.OriginPipeMiddlePoint != null&&this.OriginPipeMiddlePoint.PointModel.m_DeviceVmPipe!=null)
                {
                    // The decision is made on this point's own status, not on the origin's status.
                    switch (PointModel.PointStatus)
                    {
                        case PointStatus.IsDrag:
                        case PointStatus.IsDrawing:
                            designerCanvas.DragPipeMiddlePoint = this;
                            break;
                        case PointStatus.IsFree:
                        default:
                            designerCanvas.DragPipeMiddlePoint = null;
                            break;
                    }
                }
                else
                {
                    designerCanvas.DragPipeMiddlePoint = null;
                }
            }
        }
        protected override void OnLostMouseCapture(MouseEventArgs e)
        {
            base.OnLostMouseCapture(e);
            DesignerCanvas designerCanvas = GetDesignerCanvas(this);
            if (designerCanvas == null)
            {
                designerCanvas = GetDesignerCanvas(OriginPipeMiddlePoint);
            }
            if (designerCanvas != null)
            {
                // A drawing drag that is released while no connector is hit is dropped, together
                // with its origin link. A drag over a connector is left for other code to finish.
                if(designerCanvas.HitPipeConnector == null)
                {
                    if (designerCanvas.DragPipeMiddlePoint != null)
                    {
                        if (designerCanvas.DragPipeMiddlePoint.PointModel.PointStatus == PointStatus.IsDrawing)
                        {
                            designerCanvas.DragPipeMiddlePoint = null;
                            OriginPipeMiddlePoint = null;
                        }
                    }
                }
                

                // Any device move or copy in progress on the canvas also ends when this point
                // loses capture, and the origin chain is cut.
                if (designerCanvas.ToolMovingDevice != null)
                {
                    designerCanvas.ToolMovingDevice = null;
                    OriginPipeMiddlePoint = null;
                }
                if (designerCanvas.ToolCopyDevice != null)
                {
                    designerCanvas.ToolCopyDevice = null;
                    OriginPipeMiddlePoint = null;
                }
            }
        }
        #endregion MouseEvent

        #region FucntionHandle
        public void Connect()
        {
        }

        public void DisConnect()
        {
            // A connected point is expected: the partner's model is disconnected first, then this
            // model.
            PointModel.m_ConnectedPoint.DisConnect();
            PointModel.DisConnect();
        }
        DesignerCanvas GetDesignerCanvas(DependencyObject element)
        {
            while (element != null && !(element is DesignerCanvas))
                element = VisualTreeHelper.GetParent(element);

            return element as DesignerCanvas;
        }
        public PipeMiddlePoint Copy()
        {
            // Width / 2 recovers the size argument, so the copy has the same dimensions and its
            // own copied model.
            PipeMiddlePoint p_PipeMiddlePoint = new PipeMiddlePoint(pointModel.Copy(), Width / 2, pointModel.PointType);
            return p_PipeMiddlePoint;
        }
        #endregion FucntionHandle

        #region CopyHandle
        /// <summary>
        /// The size is half the side length, matching the sizing constructor.
        /// </summary>
        public void ReSetPipeSeize(double size)
        {
            Width = size * 2;
            Height = size * 2;
        }
        #endregion
    }
}
