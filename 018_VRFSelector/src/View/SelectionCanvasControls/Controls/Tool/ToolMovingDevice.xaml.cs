/*
 * Runs an interactive move gesture for a device on the selection canvas. A ToolVmMovingDevice
 * DataContext is wrapped in a VmToolMovingDevice, and a fixed marker is set at OriginPoint with a
 * draggable one at PreviewPoint. Mouse moves over the captured marker are constrained into
 * PreviewPoint, redraw the displacement line and shift MovingCanvas by the offset. A click, or
 * Enter with a distance typed in the Ruler, commits the constrained position to EndPoint and ends
 * capture. Coordinates are never allowed below zero on either axis.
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
    /// ToolMovingDevice.xaml 的交互逻辑
    /// </summary>
    public partial class ToolMovingDevice : UserControl
    {
        /// <summary>
        /// Singleton UI settings; only PointFreeColor.Size is read, to size the markers.
        /// </summary>
        VmCanvasUISetting VmCanvasUI;

        /// <summary>
        /// Rebuilt whenever a ToolVmMovingDevice arrives as DataContext; Loaded and every mouse or
        /// key handler use it without a null check, so the DataContext has to be set first.
        /// </summary>
        private VmToolMovingDevice vm;

        public ToolMovingDevice()
        {
            this.InitializeComponent();
            VmCanvasUI = VmCanvasUISetting.GetInstance();
            this.DataContextChanged += ToolMovingDevice_DataContextChanged;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            LanguageHelper.GetElement(this);
            if (vm.PreviewDraggedMiddlePoint != null)
            {
                // Capture makes the dragged marker receive every later mouse move and the click,
                // even off its bounds; Ruler focus is requested alongside it.
                this.vm.PreviewDraggedMiddlePoint.CaptureMouse();
                this.Ruler.GetFocusStatus();
            }
        }

        private void ToolMovingDevice_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A DataContext of any other type leaves the control untouched.
            ToolVmMovingDevice dataContext = this.DataContext as ToolVmMovingDevice;
            if (dataContext != null)
            {
                vm = new VmToolMovingDevice(dataContext);
                // Bindings inside the named canvas element now resolve against the wrapper.
                canvas.DataContext = vm;
                UpdateMovingCircles();
            }
        }
        /// <summary>
        /// Update moving point
        /// </summary>
        private void UpdateMovingCircles()
        {
            // The root Content canvas receives the markers; this local hides the canvas field
            // within this method.
            Canvas canvas = this.Content as Canvas;

            PipeMiddlePoint validPoint = new PipeMiddlePoint(vm.m_ToolVmMovingDevice.OriginPoint, VmCanvasUI.CanvasUISetting.PointFreeColor.Size, PointType.Move);
            // Subtracting half the width and height centres the marker: a marker 8 wide at X 50
            // gets Left 46.
            Canvas.SetLeft(validPoint, validPoint.PointModel.X - validPoint.Width / 2);
            Canvas.SetTop(validPoint, validPoint.PointModel.Y - validPoint.Height / 2);

            PipeMiddlePoint hidePoint = new PipeMiddlePoint(vm.m_ToolVmMovingDevice.PreviewPoint, VmCanvasUI.CanvasUISetting.PointFreeColor.Size, PointType.Move);
            Canvas.SetLeft(hidePoint, hidePoint.PointModel.X - hidePoint.Width / 2);
            Canvas.SetTop(hidePoint, hidePoint.PointModel.Y - hidePoint.Height / 2);
            // Only the preview marker is interactive; the origin marker stays put as a reference.
            hidePoint.MouseLeftButtonDown += Ellipse_MouseLeftButtonDown;
            hidePoint.MouseMove += Ellipse_MouseMove;


            canvas.Children.Add(validPoint);
            canvas.Children.Add(hidePoint);
            // The pair is stored on vm, so UpdateMovePoint can reach the origin marker via
            // OriginPipeMiddlePoint.
            vm.PreviewDraggedMiddlePoint = hidePoint;
            vm.PreviewDraggedMiddlePoint.OriginPipeMiddlePoint = validPoint;

            //Draw Path Line
            DrawDisplacementPathLine();
        }

        private void DrawDisplacementPathLine()
        {
            // Each redraw replaces the single figure instead of appending segments.
            this.vm.DisplacementLineGeometry.Figures.Clear();
            PathFigure pFigure = new PathFigure()
            {
                StartPoint = new Point(this.vm.m_ToolVmMovingDevice.OriginPoint.X, this.vm.m_ToolVmMovingDevice.OriginPoint.Y),
                IsFilled = false,
                IsClosed = false
            };
            pFigure.Segments.Add(new LineSegment(new Point(this.vm.m_ToolVmMovingDevice.PreviewPoint.X, this.vm.m_ToolVmMovingDevice.PreviewPoint.Y), true));
            this.vm.DisplacementLineGeometry.Figures.Add(pFigure);

        }

        private void Ellipse_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The point is taken relative to the named canvas field, the frame in which the tool
            // points are kept.
            PointModel MousePosition = new PointModel(e.GetPosition(canvas), PointStatus.Valid);
            UpdateMovePoint(MousePosition);
            // After release, the drag is over and the marker no longer gets moves from elsewhere.
            this.vm.PreviewDraggedMiddlePoint.ReleaseMouseCapture();
        }

        private void Ellipse_MouseMove(object sender, MouseEventArgs e)
        {
            PointModel MousePosition = new PointModel(e.GetPosition(canvas), PointStatus.Valid);
            UpdateMovePreviewPoint(MousePosition);

            // The line is drawn after PreviewPoint is updated, so it follows the constrained
            // point.
            DrawDisplacementPathLine();
            this.Ruler.GetFocusStatus();
        }

        /// <summary>
        /// Produces EndPoint from a pointer position through orthogonal or parallel constraints,
        /// then the zero clamp.
        /// </summary>
        private void UpdateMovePoint(PointModel mousePos)
        {
            //是否处于正交模式
            if (VmSelectionCanvas.IsOrthogonalMode)
            {
                // In orthogonal mode, one axis is pinned to the origin: Y when IsXOverY is true, X
                // otherwise, so the move is purely horizontal or vertical.
                if (GeometricCalculationHelper.IsXOverY(vm.m_ToolVmMovingDevice.OriginPoint, mousePos))
                {
                    mousePos.Y = vm.m_ToolVmMovingDevice.OriginPoint.Y;
                }
                else
                {
                    mousePos.X = vm.m_ToolVmMovingDevice.OriginPoint.X;
                }
            }
            //是否处于平行移动模式
            else if (VmSelectionCanvas.IsParallelMode)
            {
                // Parallel mode affects only a DeviceVmBranchY; the helper's result, from the
                // origin and the branch Angle, replaces the position.
                DeviceVmBranchY parallelPipe = vm.m_ToolVmMovingDevice.DeviceVm as DeviceVmBranchY;
                if (parallelPipe != null)
                {
                    mousePos = GeometricCalculationHelper.FindVerticalFootProjection(vm.m_ToolVmMovingDevice.OriginPoint, parallelPipe.Angle, mousePos);
                }
            }
            // Negative coordinates are clamped to zero: (-15, 40) becomes (0, 40).
            if (mousePos.X < 0)
            {
                mousePos.X = 0;
            }
            if (mousePos.Y < 0)
            {
                mousePos.Y = 0;
            }
            vm.m_ToolVmMovingDevice.EndPoint = new PointModel(mousePos);
            // The origin marker is re-centred on the unchanged OriginPoint.
            Canvas.SetLeft(this.vm.PreviewDraggedMiddlePoint.OriginPipeMiddlePoint, vm.m_ToolVmMovingDevice.OriginPoint.X - this.vm.PreviewDraggedMiddlePoint.OriginPipeMiddlePoint.Width / 2);
            Canvas.SetTop(this.vm.PreviewDraggedMiddlePoint.OriginPipeMiddlePoint, vm.m_ToolVmMovingDevice.OriginPoint.Y - this.vm.PreviewDraggedMiddlePoint.OriginPipeMiddlePoint.Height / 2);
        }

        /// <summary>
        /// Mirrors UpdateMovePoint, but the result goes to PreviewPoint and the dragged marker
        /// instead of EndPoint.
        /// </summary>
        private void UpdateMovePreviewPoint(PointModel mousePos)
        {
            //是否处于正交模式
            if (VmSelectionCanvas.IsOrthogonalMode)
            {
                if (GeometricCalculationHelper.IsXOverY(vm.m_ToolVmMovingDevice.OriginPoint, mousePos))
                {
                    mousePos.Y = vm.m_ToolVmMovingDevice.OriginPoint.Y;
                }
                else
                {
                    mousePos.X = vm.m_ToolVmMovingDevice.OriginPoint.X;
                }
            }
            //是否处于平行移动模式
            else if (VmSelectionCanvas.IsParallelMode)
            {
                DeviceVmBranchY parallelPipe = vm.m_ToolVmMovingDevice.DeviceVm as DeviceVmBranchY;
                if (parallelPipe != null)
                {
                    mousePos = GeometricCalculationHelper.FindVerticalFootProjection(vm.m_ToolVmMovingDevice.OriginPoint, parallelPipe.Angle, mousePos);
                }
            }
            if (mousePos.X < 0)
            {
                mousePos.X = 0;
            }
            if (mousePos.Y < 0)
            {
                mousePos.Y = 0;
            }
            vm.m_ToolVmMovingDevice.PreviewPoint = new PointModel(mousePos);
            // The dragged marker's point model is updated before it is re-centred on the new
            // PreviewPoint.
            this.vm.PreviewDraggedMiddlePoint.UpdatePointModel(vm.m_ToolVmMovingDevice.PreviewPoint, PointType.Move);
            Canvas.SetLeft(this.vm.PreviewDraggedMiddlePoint, vm.m_ToolVmMovingDevice.PreviewPoint.X - this.vm.PreviewDraggedMiddlePoint.Width / 2);
            Canvas.SetTop(this.vm.PreviewDraggedMiddlePoint, vm.m_ToolVmMovingDevice.PreviewPoint.Y - this.vm.PreviewDraggedMiddlePoint.Height / 2);
        }

        private void LoaclCanvas_PreviewMouseMove(object sender, MouseEventArgs e)
        {

            // The offset equals PreviewPoint minus OriginPoint: origin (10, 20) and preview (60,
            // 20) give Left 50 and Top 0.
            Canvas.SetLeft(MovingCanvas, vm.m_ToolVmMovingDevice.PreviewPoint.X - vm.m_ToolVmMovingDevice.OriginPoint.X);
            Canvas.SetTop(MovingCanvas, vm.m_ToolVmMovingDevice.PreviewPoint.Y - vm.m_ToolVmMovingDevice.OriginPoint.Y);
        }

        private void Ruler_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                // Enter alone is handled; the Ruler text is converted and divided by 10, so 250
                // gives 25.
                case Key.Enter:
                    {
                        //cm
                        double newDistance = this.Ruler.TextLength.Text.ToDoubleForDB() / 10;
                        // On NaN, nothing is committed and capture is kept.
                        if (double.IsNaN(newDistance))
                        {
                            return;
                        }

                        // OriginPoint, PreviewPoint, OriginPoint again and the distance go to the
                        // helper, and its result is committed like a click.
                        PointModel MousePosition = GeometricCalculationHelper.GetParallelDirectionEndPoint(vm.m_ToolVmMovingDevice.OriginPoint, vm.m_ToolVmMovingDevice.PreviewPoint, vm.m_ToolVmMovingDevice.OriginPoint, newDistance);

                        UpdateMovePoint(MousePosition);
                        this.vm.PreviewDraggedMiddlePoint.ReleaseMouseCapture();
                    }
                    break;
            }
            // The event is left unhandled so other handlers still see the key.
            e.Handled = false;
        }
    }
}
