/*
 * Runs an interactive copy gesture on the selection canvas. When a ToolVmCopyDevice is set as
 * DataContext, it is wrapped in a VmToolCopyDevice, and two markers are placed: a fixed one at
 * OriginPoint and a draggable one at PreviewPoint. While the draggable marker holds mouse capture,
 * each move is constrained and written to PreviewPoint, and the origin-to-preview line is redrawn.
 * A preview mouse-move handler also offsets MovingCanvas by the displacement. A left click, or
 * Enter in the Ruler with a typed distance, runs the same constraints, stores the result in
 * EndPoint and releases capture.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using VRFSelector.Common;
using VRFSelector.View.SelectionCanvasControls.ViewModel;
using VRFCommon;
using VRFSelector.View.SelectionCanvasControls.Controls.Compoent;
using System.Windows.Media;
using VRFSelectionCanvas;
using VRFSelectionCanvas.Helpers;
using VRFSelectionCanvas.Model;
using VRFSelectionCanvas.Enum;

namespace VRFSelector.View.SelectionCanvasControls.Controls.Tool
{
    /// <summary>
    /// ToolCopyDevice.xaml 的交互逻辑
    /// </summary>
    public partial class ToolCopyDevice : UserControl
    {
        /// <summary>
        /// Shared UI settings instance, read only for PointFreeColor.Size, which sizes both
        /// markers.
        /// </summary>
        VmCanvasUISetting VmCanvasUI;

        /// <summary>
        /// Wrapper view model rebuilt on each DataContext change; it stays null until a
        /// ToolVmCopyDevice is assigned, and every handler below dereferences it, so the
        /// DataContext must be set before Loaded.
        /// </summary>
        private VmToolCopyDevice vm;

        public ToolCopyDevice()
        {
            this.InitializeComponent();
            VmCanvasUI = VmCanvasUISetting.GetInstance();
            this.DataContextChanged += ToolMovingDevice_DataContextChanged;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            LanguageHelper.GetElement(this);
            // Capturing the mouse on the dragged marker sends later moves and the click to its
            // handlers even when the pointer is off the marker; this is skipped if no markers were
            // created.
            if (vm.PreviewDraggedMiddlePoint != null)
            {
                this.vm.PreviewDraggedMiddlePoint.CaptureMouse();
                this.Ruler.GetFocusStatus();
            }
        }

        private void ToolMovingDevice_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A DataContext of any other type is ignored, leaving vm and the markers as they were.
            ToolVmCopyDevice dataContext = this.DataContext as ToolVmCopyDevice;
            if (dataContext != null)
            {
                vm = new VmToolCopyDevice(dataContext);
                // The named canvas element gets the wrapper as its DataContext, so bindings inside
                // it resolve against the wrapper.
                canvas.DataContext = vm;
                UpdateMovingCircles();
            }
        }

        /// <summary>
        /// Update moving point
        /// </summary>
        private void UpdateMovingCircles()
        {
            // This local canvas is the control's root Content and shadows the named canvas field
            // that the mouse handlers use.
            Canvas canvas = this.Content as Canvas;

            PipeMiddlePoint validPoint = new PipeMiddlePoint(vm.m_ToolVmCopyDevice.OriginPoint, VmCanvasUI.CanvasUISetting.PointFreeColor.Size, PointType.Move);
            // Left and Top are offset by half the marker size to centre it on its point: with a
            // width of 10 and an X of 100, Left is 95.
            Canvas.SetLeft(validPoint, validPoint.PointModel.X - validPoint.Width / 2);
            Canvas.SetTop(validPoint, validPoint.PointModel.Y - validPoint.Height / 2);

            PipeMiddlePoint hidePoint = new PipeMiddlePoint(vm.m_ToolVmCopyDevice.PreviewPoint, VmCanvasUI.CanvasUISetting.PointFreeColor.Size, PointType.Move);
            Canvas.SetLeft(hidePoint, hidePoint.PointModel.X - hidePoint.Width / 2);
            Canvas.SetTop(hidePoint, hidePoint.PointModel.Y - hidePoint.Height / 2);
            // Only the preview marker gets handlers; the origin marker is display only.
            hidePoint.MouseLeftButtonDown += Ellipse_MouseLeftButtonDown;
            hidePoint.MouseMove += Ellipse_MouseMove;


            canvas.Children.Add(validPoint);
            canvas.Children.Add(hidePoint);
            // Linking the markers lets later updates reach the origin marker through
            // PreviewDraggedMiddlePoint.OriginPipeMiddlePoint.
            vm.PreviewDraggedMiddlePoint = hidePoint;
            vm.PreviewDraggedMiddlePoint.OriginPipeMiddlePoint = validPoint;

            //Draw Path Line
            DrawDisplacementPathLine();
        }

        private void DrawDisplacementPathLine()
        {
            // Clearing first leaves exactly one segment, from OriginPoint to PreviewPoint, after
            // each redraw.
            this.vm.DisplacementLineGeometry.Figures.Clear();
            PathFigure pFigure = new PathFigure()
            {
                StartPoint = new Point(this.vm.m_ToolVmCopyDevice.OriginPoint.X, this.vm.m_ToolVmCopyDevice.OriginPoint.Y),
                IsFilled = false,
                IsClosed = false
            };
            pFigure.Segments.Add(new LineSegment(new Point(this.vm.m_ToolVmCopyDevice.PreviewPoint.X, this.vm.m_ToolVmCopyDevice.PreviewPoint.Y), true));
            this.vm.DisplacementLineGeometry.Figures.Add(pFigure);

        }

        private void Ellipse_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The position is read relative to the named canvas field, the frame in which
            // OriginPoint and PreviewPoint are kept.
            PointModel MousePosition = new PointModel(e.GetPosition(canvas), PointStatus.Valid);
            UpdateMovePoint(MousePosition);
            // Releasing capture ends the drag, so later moves reach the marker only while the
            // pointer is over it.
            this.vm.PreviewDraggedMiddlePoint.ReleaseMouseCapture();
        }

        private void Ellipse_MouseMove(object sender, MouseEventArgs e)
        {
            PointModel MousePosition = new PointModel(e.GetPosition(canvas), PointStatus.Valid);
            UpdateMovePreviewPoint(MousePosition);

            // The line is redrawn after PreviewPoint changes, so it ends at the constrained
            // position, not at the raw pointer.
            DrawDisplacementPathLine();
            this.Ruler.GetFocusStatus();
        }

        /// <summary>
        /// Commits the final position to EndPoint through the same constraint chain as
        /// UpdateMovePreviewPoint; mousePos is modified in place.
        /// </summary>
        private void UpdateMovePoint(PointModel mousePos)
        {
            //是否处于正交模式
            if (VmSelectionCanvas.IsOrthogonalMode)
            {
                // Orthogonal mode takes precedence over parallel mode: when IsXOverY is true, Y is
                // pinned to the origin's Y for a horizontal move; otherwise X is pinned for a
                // vertical move.
                if (GeometricCalculationHelper.IsXOverY(vm.m_ToolVmCopyDevice.OriginPoint, mousePos))
                {
                    mousePos.Y = vm.m_ToolVmCopyDevice.OriginPoint.Y;
                }
                else
                {
                    mousePos.X = vm.m_ToolVmCopyDevice.OriginPoint.X;
                }
            }
            //是否处于平行移动模式
            else if (VmSelectionCanvas.IsParallelMode)
            {
                // Parallel mode constrains only a DeviceVmBranchY; for any other device the
                // pointer position passes through unchanged.
                DeviceVmBranchY parallelPipe = vm.m_ToolVmCopyDevice.DeviceVm as DeviceVmBranchY;
                if (parallelPipe != null)
                {
                    mousePos = GeometricCalculationHelper.FindVerticalFootProjection(vm.m_ToolVmCopyDevice.OriginPoint, parallelPipe.Angle, mousePos);
                }
            }
            // Each axis is clamped to no less than DiffLeftTop: with DiffLeftTop (20, 30), a
            // position (10, 50) becomes (20, 50).
            if (mousePos.X < vm.m_ToolVmCopyDevice.DiffLeftTop.X)
            {
                mousePos.X = vm.m_ToolVmCopyDevice.DiffLeftTop.X;
            }
            if (mousePos.Y < vm.m_ToolVmCopyDevice.DiffLeftTop.Y)
            {
                mousePos.Y = vm.m_ToolVmCopyDevice.DiffLeftTop.Y;
            }
            vm.m_ToolVmCopyDevice.EndPoint = new PointModel(mousePos);
            // The origin marker is re-centred on OriginPoint, which this method never changes.
            Canvas.SetLeft(this.vm.PreviewDraggedMiddlePoint.OriginPipeMiddlePoint, vm.m_ToolVmCopyDevice.OriginPoint.X - this.vm.PreviewDraggedMiddlePoint.OriginPipeMiddlePoint.Width / 2);
            Canvas.SetTop(this.vm.PreviewDraggedMiddlePoint.OriginPipeMiddlePoint, vm.m_ToolVmCopyDevice.OriginPoint.Y - this.vm.PreviewDraggedMiddlePoint.OriginPipeMiddlePoint.Height / 2);
        }

        /// <summary>
        /// Applies the same constraints as UpdateMovePoint, but writes the result to PreviewPoint
        /// and moves the dragged marker instead of setting EndPoint.
        /// </summary>
        private void UpdateMovePreviewPoint(PointModel mousePos)
        {
            //是否处于正交模式
            if (VmSelectionCanvas.IsOrthogonalMode)
            {
                if (GeometricCalculationHelper.IsXOverY(vm.m_ToolVmCopyDevice.OriginPoint, mousePos))
                {
                    mousePos.Y = vm.m_ToolVmCopyDevice.OriginPoint.Y;
                }
                else
                {
                    mousePos.X = vm.m_ToolVmCopyDevice.OriginPoint.X;
                }
            }
            //是否处于平行移动模式
            else if (VmSelectionCanvas.IsParallelMode)
            {
                DeviceVmBranchY parallelPipe = vm.m_ToolVmCopyDevice.DeviceVm as DeviceVmBranchY;
                if (parallelPipe != null)
                {
                    mousePos = GeometricCalculationHelper.FindVerticalFootProjection(vm.m_ToolVmCopyDevice.OriginPoint, parallelPipe.Angle, mousePos);
                }
            }
            if (mousePos.X < vm.m_ToolVmCopyDevice.DiffLeftTop.X)
            {
                mousePos.X = vm.m_ToolVmCopyDevice.DiffLeftTop.X;
            }
            if (mousePos.Y < vm.m_ToolVmCopyDevice.DiffLeftTop.Y)
            {
                mousePos.Y = vm.m_ToolVmCopyDevice.DiffLeftTop.Y;
            }
            vm.m_ToolVmCopyDevice.PreviewPoint = new PointModel(mousePos);
            // The marker's own point model is refreshed before the marker is re-centred on
            // PreviewPoint.
            this.vm.PreviewDraggedMiddlePoint.UpdatePointModel(vm.m_ToolVmCopyDevice.PreviewPoint, PointType.Move);
            Canvas.SetLeft(this.vm.PreviewDraggedMiddlePoint, vm.m_ToolVmCopyDevice.PreviewPoint.X - this.vm.PreviewDraggedMiddlePoint.Width / 2);
            Canvas.SetTop(this.vm.PreviewDraggedMiddlePoint, vm.m_ToolVmCopyDevice.PreviewPoint.Y - this.vm.PreviewDraggedMiddlePoint.Height / 2);
        }

        private void LoaclCanvas_PreviewMouseMove(object sender, MouseEventArgs e)
        {

            // MovingCanvas is shifted by PreviewPoint minus OriginPoint: origin (40, 40) and
            // preview (100, 70) give Left 60 and Top 30.
            Canvas.SetLeft(MovingCanvas, vm.m_ToolVmCopyDevice.PreviewPoint.X - vm.m_ToolVmCopyDevice.OriginPoint.X);
            Canvas.SetTop(MovingCanvas, vm.m_ToolVmCopyDevice.PreviewPoint.Y - vm.m_ToolVmCopyDevice.OriginPoint.Y);
        }

        private void Ruler_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                // Only Enter acts; the Ruler text is converted and divided by 10, so 500 gives a
                // distance of 50.
                case Key.Enter:
                    {
                        //cm
                        double newDistance = this.Ruler.TextLength.Text.ToDoubleForDB() / 10;
                        // A NaN result exits early, leaving EndPoint unset and the mouse capture
                        // in place.
                        if (double.IsNaN(newDistance))
                        {
                            return;
                        }

                        // The helper receives OriginPoint, PreviewPoint, OriginPoint again and the
                        // distance; its result is committed through UpdateMovePoint exactly like a
                        // click.
                        PointModel MousePosition = GeometricCalculationHelper.GetParallelDirectionEndPoint(vm.m_ToolVmCopyDevice.OriginPoint, vm.m_ToolVmCopyDevice.PreviewPoint, vm.m_ToolVmCopyDevice.OriginPoint, newDistance);

                        UpdateMovePoint(MousePosition);
                        this.vm.PreviewDraggedMiddlePoint.ReleaseMouseCapture();
                    }
                    break;
            }
            // Handled stays false, so the key event keeps routing to other handlers.
            e.Handled = false;
        }
    }
}
