/*
 * Shows a polyline with a ruler and lets the user edit it. Each entry of vm.Points gets a
 * draggable point handle, each segment gets a line handle, and a parallel set of preview handles
 * and paths shows where an edit would land. A drag takes two clicks. The first click picks a
 * handle and captures the mouse on its preview twin; mouse moves then reposition that preview,
 * snapping to horizontal or vertical lines in orthogonal mode. The second click applies the edit
 * and rebuilds through InitControls. A model arriving with one point and one preview point resumes
 * drawing mode instead, where a click or a lost capture appends the second point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using VRFSelector.View.SelectionCanvasControls.ViewModel;
using VRFSelectionCanvas;
using VRFSelectionCanvas.Enum;
using VRFSelectionCanvas.Helpers;
using VRFSelectionCanvas.Model;
using Enum = VRFSelectionCanvas.Enum;

namespace VRFSelector.View.SelectionCanvasControls.Controls.Tool
{
    /// <summary>
    /// ToolRangingRuler.xaml 的交互逻辑
    /// </summary>
    public partial class ToolRangingRuler : UserControl
    {
        /// <summary>
        /// The control's own view model, created in the constructor and bound to the canvas and the
        /// Ruler. It holds the point lists, handle lists and path geometries that the methods here
        /// read and rewrite, while the outer ToolVmRangingRuler supplies Points, PreviewPoints and
        /// IsSelected.
        /// </summary>
        VmToolRangingRuler vm;
        VmCanvasUISetting VmCanvasUI;

        #region 建構子
        /// <summary>
        /// InitializeComponent must run first so that canvas, polyLine, previewLine,
        /// displacementLine and Ruler exist before InitControls touches them. The outer model's
        /// lists are only copied into vm later, in the DataContextChanged handler.
        /// </summary>
        public ToolRangingRuler()
        {
            InitializeComponent();
            VmCanvasUI = VmCanvasUISetting.GetInstance();
            this.DataContextChanged += ToolRangingRuler_DataContextChanged;
            vm = new VmToolRangingRuler();
            // The inner canvas is bound to the control's own vm, not to the outer DataContext.
            canvas.DataContext = vm;
            InitControls();
        }
        #endregion

        #region ViewModel變更時，重新初始化子系統
        /// <summary>
        /// Runs when the DataContext changes. It points vm at the new model's Points and
        /// PreviewPoints, rebuilds the real handles, then either resumes drawing mode or rebuilds
        /// the preview handles, and only afterwards binds the Ruler to vm. A DataContext that is
        /// not a ToolVmRangingRuler is ignored and leaves the canvas as it was.
        /// </summary>
        void ToolRangingRuler_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ToolVmRangingRuler vmRangingRuler = this.DataContext as ToolVmRangingRuler;
            if (vmRangingRuler != null)
            {
                vm.VmRangingRuler = vmRangingRuler;
                vm.Points = vmRangingRuler.Points;
                vm.PreviewPoints = vmRangingRuler.PreviewPoints;
                vmRangingRuler.PropertyChanged += VmRangingRuler_PropertyChanged;
                // PointsChanged gates both UpdateCircles and UpdatePreviewCircles; while it is
                // false, those methods leave the canvas untouched.
                if (e.NewValue != null)
                {
                    vm.PointsChanged = true;
                }
                else
                {
                    vm.PointsChanged = false;
                }
                UpdateCircles();
                // Exactly one committed point plus one preview point means a second point is still
                // being placed, so drawing mode restarts with the last handle as anchor. With,
                // say, two committed points, the preview handles are rebuilt instead.
                if (vm.Points != null && vm.Points.Count == 1 &&
                    vm.PreviewPoints != null && vm.PreviewPoints.Count == 1)
                {
                    UpdateDrawingCircles(true);
                }
                else
                {
                    UpdatePreviewCircles();
                }
                this.Ruler.DataContext = vm;
            }
        }
        #endregion

        //VM更新時觸發
        void VmRangingRuler_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            ToolVmRangingRuler vmRangingRuler = sender as ToolVmRangingRuler;
            if (vmRangingRuler != null)
            {
                // Only IsSelected is mirrored into vm; this handler ignores every other property
                // change on the outer model.
                if (e.PropertyName == "IsSelected")
                {
                    this.vm.IsSelected = vmRangingRuler.IsSelected;
                }
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            VRFSelector.Common.LanguageHelper.GetElement(this);
        }

        #region 初始化相關事件
        /// <summary>
        /// 初始化各類控制
        /// </summary>
        private void InitControls()
        {
            // Resets the control to its idle state: previews are reset through vm, displacement
            // points are recomputed, then the real and preview handles are rebuilt in that order.
            // The order matters because UpdateCircles clears the whole canvas, preview handles
            // included, and UpdatePreviewCircles adds them back. This runs after a committed drag,
            // on Enter or Escape, and when the pointer leaves an uncaptured preview twin during a
            // pending drag.
            vm.UpdatePreviewControls(false);
            vm.UpdateDisplacementPoints();
            UpdateCircles();
            UpdatePreviewCircles();
        }
        #endregion

        #region 繪製點相關事件

        /// <summary>
        /// 根據繪製點所在的點與線，更新控制項位置
        /// </summary>
        private void UpdateDrawingCircles(bool IsFirst)
        {
            // IsFirst true starts drawing: it creates one preview handle for PreviewPoints[0],
            // captures the mouse on it and switches the previews on. IsFirst false commits: the
            // preview's model is appended to Points, its handle becomes a real handle, and a line
            // handle joins it to the anchor. Both paths end by recomputing and redrawing the
            // displacement path.
            Canvas canvas = (Canvas)this.Content;
            if (IsFirst)
            {
                //後出現的會在最上層
                vm.DraggedMiddlePoint = vm.PointList[vm.PointList.Count - 1];
                // Marks the anchor as drawing; Ellipse_MouseLeftButtonDown sends a click on a
                // handle in this state back to UpdateDrawingCircles(true).
                vm.DraggedMiddlePoint.PointModel.PointStatus = Enum.PointStatus.IsDrawing;
                // Preview points are regenerated here, before PreviewPoints[0] is read on the next
                // line.
                vm.UpdatePreviewPoints(true, -1, -1);
                PipeMiddlePoint middlePoint = new PipeMiddlePoint(vm.PreviewPoints[0], PointType.PipeUndersize);
                Canvas.SetLeft(middlePoint, middlePoint.PointModel.X - middlePoint.Width / 2);
                Canvas.SetTop(middlePoint, middlePoint.PointModel.Y - middlePoint.Height / 2);
                middlePoint.MouseLeftButtonDown += new MouseButtonEventHandler(Ellipse_MouseLeftButtonDown);
                middlePoint.MouseMove += new MouseEventHandler(Ellipse_MouseMove);
                middlePoint.MouseEnter += new MouseEventHandler(Point_Line_MouseEnter);
                middlePoint.MouseLeave += new MouseEventHandler(Point_Line_MouseLeave);
                // Only this drawing handle listens for LostMouseCapture. Losing capture without a
                // click, for example to another window, therefore commits the point through
                // Ellipse_LostMouseCapture just as a click would.
                middlePoint.LostMouseCapture += new MouseEventHandler(Ellipse_LostMouseCapture);
                // Earlier preview handles are taken off the canvas before the list is cleared;
                // clearing the list alone would leave them visible and still wired to the
                // handlers.
                foreach (PipeMiddlePoint stalePoint in vm.PreviewPointList)
                {
                    canvas.Children.Remove(stalePoint);
                }
                vm.PreviewPointList.Clear();
                vm.PreviewPointList.Add(middlePoint);
                canvas.Children.Add(middlePoint);
                // Capturing the mouse makes Ellipse_MouseMove receive every move, even away from
                // the handle. Its IsMouseCaptured test, together with the drawing status, routes
                // those moves to UpdateMoveDrawingPoint.
                vm.PreviewDraggedMiddlePoint = vm.PreviewPointList[0];
                vm.PreviewDraggedMiddlePoint.CaptureMouse();
                vm.UpdatePreviewControls(true);
            }
            else if (vm.Points.Count < 2)//繪製狀態
            {
                // The Points.Count < 2 guard lets this commit happen once per drawing session.
                // Starting from one point, the first call leaves two, and later clicks or capture
                // losses skip straight to the displacement refresh.
                PointModel middleModel = vm.PreviewDraggedMiddlePoint.PointModel;
                // The status must become IsFree before ReleaseMouseCapture below. Releasing
                // capture raises LostMouseCapture, and Ellipse_LostMouseCapture would otherwise
                // still see IsDrawing and call back into this method.
                middleModel.PointStatus = Enum.PointStatus.IsFree;
                vm.Points.Add(middleModel);

                DrawPathLine();
                // The preview handle itself is reused as the new point's real handle. It is
                // already on the canvas with the point handlers attached, and it also stays in
                // PreviewPointList.
                vm.PointList.Add(vm.PreviewDraggedMiddlePoint);

                // The new line handle joins the anchor's model to the new model and is appended to
                // LineList, whose entry i must join Points[i] and Points[i + 1] for UpdateMoveLine
                // to work.
                PipeMiddleLine middleLine = new PipeMiddleLine(vm.DraggedMiddlePoint.PointModel, middleModel, PointType.PipeUndersize);
                Canvas.SetLeft(middleLine, middleLine.PointModel.X - middleLine.Width / 2);
                Canvas.SetTop(middleLine, middleLine.PointModel.Y - middleLine.Height / 2);
                middleLine.MouseLeftButtonDown += new MouseButtonEventHandler(Line_MouseLeftButtonDown);
                middleLine.MouseMove += new MouseEventHandler(Line_MouseMove);
                middleLine.MouseEnter += new MouseEventHandler(Point_Line_MouseEnter);
                middleLine.MouseLeave += new MouseEventHandler(Point_Line_MouseLeave);
                vm.LineList.Add(middleLine);
                canvas.Children.Add(middleLine);
                vm.PreviewDraggedMiddlePoint.ReleaseMouseCapture();
                vm.UpdatePreviewControls(false);
            }
            // Runs after both branches, including a skipped commit, so the displacement path
            // follows the latest preview.
            vm.UpdateDisplacementPoints();
            DrawDisplacementPathLine();
        }
        #endregion

        #region 繪製實體相關事件
        /// <summary>
        /// 根據實際路徑點所在的點與線，更新控制項位置
        /// </summary>
        private void UpdateCircles()
        {
            // Rebuilds every real handle from vm.Points. canvas.Children.Clear also drops the four
            // XAML elements, so they are added back first and sit beneath the handles. Preview
            // handles are dropped too and only return through UpdatePreviewCircles. Line handles
            // go in before point handles, so points draw on top. Example: three points give two
            // line handles and three point handles, nine children in all.
            if (vm.PointsChanged)
            {
                Canvas canvas = (Canvas)this.Content;
                vm.PointList.Clear();
                vm.LineList.Clear();
                canvas.Children.Clear();
                canvas.Children.Add(polyLine);
                canvas.Children.Add(previewLine);
                canvas.Children.Add(displacementLine);
                canvas.Children.Add(Ruler);
                if (vm.Points != null)
                {
                    DrawPathLine();

                    if (vm.Points.Count >= 2)
                    {
                        // Line i - 1 spans Points[i - 1] to Points[i], so LineList index k matches
                        // the segment that starts at Points[k]; UpdateMovePoint and UpdateMoveLine
                        // rely on that pairing.
                        for (int i = 1; i < vm.Points.Count; i++)
                        {
                            PipeMiddleLine middleLine = new PipeMiddleLine(vm.Points[i - 1], vm.Points[i], PointType.PipeUndersize);
                            Canvas.SetLeft(middleLine, middleLine.PointModel.X - middleLine.Width / 2);
                            Canvas.SetTop(middleLine, middleLine.PointModel.Y - middleLine.Height / 2);
                            middleLine.MouseLeftButtonDown += new MouseButtonEventHandler(Line_MouseLeftButtonDown);
                            middleLine.MouseMove += new MouseEventHandler(Line_MouseMove);
                            middleLine.MouseEnter += new MouseEventHandler(Point_Line_MouseEnter);
                            middleLine.MouseLeave += new MouseEventHandler(Point_Line_MouseLeave);
                            vm.LineList.Add(middleLine);
                            canvas.Children.Add(middleLine);
                        }
                        // The ruler is set from the first segment only, whatever the number of
                        // points.
                        vm.UpdateRuler(vm.Points[0], vm.Points[1]);
                    }

                    // PointList is filled in the same order as Points, so PointList[i] is the
                    // handle for Points[i]; UpdateMovePoint finds its index through PointList and
                    // then edits Points at that index.
                    foreach (PointModel point in vm.Points)
                    {
                        PipeMiddlePoint middlePoint = new PipeMiddlePoint(point, PointType.PipeUndersize);
                        Canvas.SetLeft(middlePoint, point.X - middlePoint.Width / 2);
                        Canvas.SetTop(middlePoint, point.Y - middlePoint.Height / 2);
                        middlePoint.MouseLeftButtonDown += new MouseButtonEventHandler(Ellipse_MouseLeftButtonDown);
                        middlePoint.MouseMove += new MouseEventHandler(Ellipse_MouseMove);
                        middlePoint.MouseEnter += new MouseEventHandler(Point_Line_MouseEnter);
                        middlePoint.MouseLeave += new MouseEventHandler(Point_Line_MouseLeave);
                        vm.PointList.Add(middlePoint);
                        canvas.Children.Add(middlePoint);
                    }
                }
            }
        }


        /// <summary>
        /// 依照預覽路徑點資訊，更新預覽控制項
        /// </summary>
        private void UpdatePreviewCircles()
        {
            // Rebuilds only the preview handles and the preview and displacement paths, leaving
            // the real handles in place. Unlike UpdateCircles, it adds points before lines, so
            // preview line handles draw above preview point handles.
            if (vm.PointsChanged)
            {
                Canvas canvas = (Canvas)this.Content;
                foreach (PipeMiddlePoint middlePoint in vm.PreviewPointList)
                {
                    canvas.Children.Remove(middlePoint);
                }
                vm.PreviewPointList.Clear();
                foreach (PipeMiddleLine middleLine in vm.PreviewLineList)
                {
                    canvas.Children.Remove(middleLine);
                }
                vm.PreviewLineList.Clear();

                if (vm.PreviewPoints != null)
                {
                    DrawPreviewPathLine();
                    DrawDisplacementPathLine();
                    foreach (PointModel point in vm.PreviewPoints)
                    {
                        PipeMiddlePoint middlePoint = new PipeMiddlePoint(point, PointType.PipeUndersize);
                        Canvas.SetLeft(middlePoint, point.X - middlePoint.Width / 2);
                        Canvas.SetTop(middlePoint, point.Y - middlePoint.Height / 2);
                        middlePoint.MouseLeftButtonDown += new MouseButtonEventHandler(Ellipse_MouseLeftButtonDown);
                        middlePoint.MouseMove += new MouseEventHandler(Ellipse_MouseMove);
                        middlePoint.MouseEnter += new MouseEventHandler(Point_Line_MouseEnter);
                        middlePoint.MouseLeave += new MouseEventHandler(Point_Line_MouseLeave);
                        vm.PreviewPointList.Add(middlePoint);
                        canvas.Children.Add(middlePoint);
                    }

                    // Preview line i - 1 spans PreviewPoints[i - 1] and PreviewPoints[i], the
                    // pairing UpdateMovePreviewLine uses to find its end handles in
                    // PreviewPointList.
                    if (vm.PreviewPoints.Count >= 2)
                    {
                        for (int i = 1; i < vm.PreviewPoints.Count; i++)
                        {
                            PipeMiddleLine middleLine = new PipeMiddleLine(vm.PreviewPoints[i - 1], vm.PreviewPoints[i], PointType.PipeUndersize);
                            Canvas.SetLeft(middleLine, middleLine.PointModel.X - middleLine.Width / 2);
                            Canvas.SetTop(middleLine, middleLine.PointModel.Y - middleLine.Height / 2);
                            middleLine.MouseLeftButtonDown += new MouseButtonEventHandler(Line_MouseLeftButtonDown);
                            middleLine.MouseMove += new MouseEventHandler(Line_MouseMove);
                            middleLine.MouseEnter += new MouseEventHandler(Point_Line_MouseEnter);
                            middleLine.MouseLeave += new MouseEventHandler(Point_Line_MouseLeave);
                            vm.PreviewLineList.Add(middleLine);
                            canvas.Children.Add(middleLine);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 依照路徑點資訊繪製路徑
        /// </summary>
        private void DrawPathLine()
        {
            // Turns vm.Points into one open, unfilled figure of straight segments. With no points
            // the geometry stays empty; with one point the figure has a start but no segments, so
            // no stroke is drawn. vm.Points must not be null here.
            vm.LineGeometry.Figures.Clear();
            if (vm.Points.Count > 0)
            {
                PathFigure myPathFigure = new PathFigure()
                {
                    StartPoint = new Point(vm.Points[0].X, vm.Points[0].Y),
                    IsFilled = false,
                    IsClosed = false
                };

                for (int i = 1; i < vm.Points.Count; i++)
                {
                    myPathFigure.Segments.Add(new LineSegment(new Point(vm.Points[i].X, vm.Points[i].Y), true));
                }
                vm.LineGeometry.Figures.Add(myPathFigure);
            }
        }

        /// <summary>
        /// Same construction as DrawPathLine, applied to PreviewPoints and PreviewLineGeometry;
        /// PreviewPoints must not be null.
        /// </summary>
        private void DrawPreviewPathLine()
        {
            vm.PreviewLineGeometry.Figures.Clear();
            if (vm.PreviewPoints.Count > 0)
            {
                PathFigure myPathFigure = new PathFigure()
                {
                    StartPoint = new Point(vm.PreviewPoints[0].X, vm.PreviewPoints[0].Y),
                    IsFilled = false,
                    IsClosed = false
                };

                for (int i = 1; i < vm.PreviewPoints.Count; i++)
                {
                    myPathFigure.Segments.Add(new LineSegment(new Point(vm.PreviewPoints[i].X, vm.PreviewPoints[i].Y), true));
                }
                vm.PreviewLineGeometry.Figures.Add(myPathFigure);
            }
        }

        /// <summary>
        /// 依照Canvas的路徑點位移，繪製路徑
        /// </summary>
        private void DrawDisplacementPathLine()
        {
            // Same construction for DisplacementPoints, which vm.UpdateDisplacementPoints fills;
            // callers run that method first so this path reflects the latest positions.
            vm.DisplacementLineGeometry.Figures.Clear();
            if (vm.DisplacementPoints.Count > 0)
            {
                PathFigure myPathFigure = new PathFigure()
                {
                    StartPoint = new Point(vm.DisplacementPoints[0].X, vm.DisplacementPoints[0].Y),
                    IsFilled = false,
                    IsClosed = false
                };

                for (int i = 1; i < vm.DisplacementPoints.Count; i++)
                {
                    myPathFigure.Segments.Add(new LineSegment(new Point(vm.DisplacementPoints[i].X, vm.DisplacementPoints[i].Y), true));
                }
                vm.DisplacementLineGeometry.Figures.Add(myPathFigure);
            }
        }
        #endregion

        #region 路徑點調整事件

        /// <summary>
        /// 左鍵按下-點
        /// </summary>
        private void Ellipse_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Drives the click cycle for point handles using DraggedMiddlePoint and
            // PreviewDraggedMiddlePoint. When both are set, this is the second click and it
            // commits. When DraggedMiddlePoint is null, this is a first click and it starts a
            // drag. A dragged point without a preview is reset through vm and the click is
            // swallowed.
            if (vm.DraggedMiddlePoint != null &&
                vm.PreviewDraggedMiddlePoint != null)
            {
                PointModel mousePos = new PointModel(e.GetPosition(this.canvas), Enum.PointStatus.Undefined);
                // A preview in drawing state commits the new point. Otherwise the real handle
                // moves to the click position, going through the same orthogonal snapping and
                // clamping the preview went through.
                if (vm.PreviewDraggedMiddlePoint.PointModel.PointStatus == Enum.PointStatus.IsDrawing)
                {
                    UpdateDrawingCircles(false);
                }
                else
                {
                    UpdateMovePoint(vm.DraggedMiddlePoint, mousePos);
                    vm.PreviewDraggedMiddlePoint.ReleaseMouseCapture();
                    // InitControls rebuilds both handle sets from the edited Points, discarding
                    // the handles used for this drag.
                    InitControls();
                }
            }
            else if (vm.DraggedMiddlePoint == null)
            {
                vm.PreviewDraggedMiddlePoint = null;
                vm.DraggedMiddlePoint = sender as PipeMiddlePoint;
                // The clicked handle's status decides the action. The drawing anchor restarts
                // drawing; a normal handle (Undefined, or IsFree while hovered) starts a drag; any
                // other status cancels the selection.
                switch (vm.DraggedMiddlePoint.PointModel.PointStatus)
                {
                    case Enum.PointStatus.IsDrawing:
                        UpdateDrawingCircles(true);
                        break;
                    case Enum.PointStatus.Undefined:
                    case Enum.PointStatus.IsFree:
                        vm.UpdatePreviewControls(false);
                        UpdatePreviewCircles();
                        // vm.PreviewIndex picks the clicked handle's preview twin among the
                        // freshly rebuilt preview handles. Capturing the mouse on it routes later
                        // moves to Ellipse_MouseMove until the commit click.
                        vm.PreviewDraggedMiddlePoint = vm.PreviewPointList[vm.PreviewIndex];
                        vm.PreviewDraggedMiddlePoint.CaptureMouse();
                        break;
                    default:
                        vm.DraggedMiddlePoint = null;
                        break;
                }

            }
            else
            {
                // Marking the event handled stops the click from bubbling to the handle's
                // ancestors.
                vm.UpdatePreviewControls(false);
                e.Handled = true;
            }
        }


        /// <summary>
        /// 滑鼠移動-點
        /// </summary>
        private void Ellipse_MouseMove(object sender, MouseEventArgs e)
        {
            // Moves the captured preview twin, or, when nothing is captured, only snaps the cursor
            // onto nearby handles. After any preview move, the displacement points are recomputed
            // and their path redrawn.
            if (vm.PreviewDraggedMiddlePoint != null &&
                vm.PreviewDraggedMiddlePoint.IsMouseCaptured == true)
            {
                PointModel mousePos = new PointModel(e.GetPosition(this.canvas), Enum.PointStatus.Undefined);
                // In drawing mode the preview is aligned with the anchor rather than with
                // neighbours, and the preview path is not redrawn.
                if (vm.PreviewDraggedMiddlePoint.PointModel.PointStatus == Enum.PointStatus.IsDrawing)
                {
                    UpdateMoveDrawingPoint(vm.DraggedMiddlePoint, vm.PreviewDraggedMiddlePoint, mousePos);
                }
                else
                {
                    UpdateMovePreviewPoint(vm.PreviewDraggedMiddlePoint, mousePos);
                    DrawPreviewPathLine();
                }
                vm.UpdateDisplacementPoints();
                DrawDisplacementPathLine();
            }
            else
            {
                UpdateMouseOverPosition(sender, e);
            }
        }

        /// <summary>
        /// 左鍵按下-線
        /// </summary>
        private void Line_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Same click cycle as for points, applied to line handles. A second click commits the
            // line drag through UpdateMoveLine, a first click picks the line's preview twin, and a
            // half-set state is reset and the click swallowed.
            if (vm.DraggedMiddleLine != null &&
                 vm.PreviewDraggedMiddleLine != null)
            {
                PointModel mousePos = new PointModel(e.GetPosition(this.canvas), Enum.PointStatus.Undefined);
                UpdateMoveLine(vm.DraggedMiddleLine, mousePos);
                vm.PreviewDraggedMiddleLine.ReleaseMouseCapture();
                InitControls();
            }
            else if (vm.DraggedMiddleLine == null)
            {
                vm.PreviewDraggedMiddleLine = null;
                vm.DraggedMiddleLine = sender as PipeMiddleLine;
                // Line handles have no drawing branch, so only Undefined and IsFree start a drag.
                Enum.PointStatus pointStatus = vm.DraggedMiddleLine.PointModel.PointStatus;
                switch (pointStatus)
                {
                    case Enum.PointStatus.Undefined:
                    case Enum.PointStatus.IsFree:
                        vm.UpdatePreviewControls(false);
                        UpdatePreviewCircles();
                        // PreviewLineList was just rebuilt by UpdatePreviewCircles, and
                        // vm.PreviewIndex must be a valid index into it.
                        vm.PreviewDraggedMiddleLine = vm.PreviewLineList[vm.PreviewIndex];
                        vm.PreviewDraggedMiddleLine.CaptureMouse();
                        break;
                    default:
                        vm.DraggedMiddleLine = null;
                        break;
                }
            }
            else
            {
                vm.UpdatePreviewControls(false);
                e.Handled = true;
            }
        }

        /// <summary>
        /// 滑鼠移動-線
        /// </summary>
        private void Line_MouseMove(object sender, MouseEventArgs e)
        {
            // Moves the captured preview line, which also moves its two end preview points, then
            // refreshes the displacement points and redraws both the preview and displacement
            // paths.
            if (vm.PreviewDraggedMiddleLine != null &&
                vm.PreviewDraggedMiddleLine.IsMouseCaptured == true)
            {
                PointModel mousePos = new PointModel(e.GetPosition(this.canvas), Enum.PointStatus.Undefined);
                UpdateMovePreviewLine(vm.PreviewDraggedMiddleLine, mousePos);
                vm.UpdateDisplacementPoints();
                DrawPreviewPathLine();
                DrawDisplacementPathLine();
            }
            else
            {
                UpdateMouseOverPosition(sender, e);
            }
        }

        /// <summary>
        /// 滑鼠懸浮-點線
        /// </summary>
        private void Point_Line_MouseEnter(object sender, MouseEventArgs e)
        {
            // Handles hover on any point or line handle. It finds the model under the pointer,
            // moves the system cursor onto that model's screen position, and marks an Undefined
            // model as IsFree, one of the statuses the click handlers accept. The drawing preview
            // instead takes the mouse capture back.
            PointModel pointModel = null;
            bool onDrag = false;
            if (vm.PreviewDraggedMiddlePoint == sender)
            {
                if (vm.PreviewDraggedMiddlePoint.PointModel.PointStatus == Enum.PointStatus.IsDrawing)
                {
                    // While drawing, re-entering the preview handle restores capture so moves keep
                    // reaching Ellipse_MouseMove.
                    vm.PreviewDraggedMiddlePoint.CaptureMouse();
                }
                else if (onDrag = vm.PreviewDraggedMiddlePoint.IsMouseCaptured)
                {
                    pointModel = vm.PreviewDraggedMiddlePoint.PointModel;
                }

            }
            else if (vm.PreviewDraggedMiddleLine == sender)
            {
                if (onDrag = vm.PreviewDraggedMiddleLine.IsMouseCaptured)
                {
                    pointModel = vm.PreviewDraggedMiddleLine.PointModel;
                }
            }
            else
            {
                // Handles that are not the current preview twins are treated by their own model.
                PipeMiddleLine pipeMiddleLine = sender as PipeMiddleLine;
                if (pipeMiddleLine != null)
                {
                    pointModel = pipeMiddleLine.PointModel;
                }
                else
                {
                    PipeMiddlePoint pipeMiddlePoint = sender as PipeMiddlePoint;
                    if (pipeMiddlePoint != null)
                    {
                        pointModel = pipeMiddlePoint.PointModel;
                    }
                }
            }
            // onDrag is true only when pointModel was set in the same branch, so pointModel is
            // non-null inside this block.
            if (pointModel != null || onDrag)
            {
                // The canvas coordinate is converted to screen pixels and truncated to int for the
                // Windows Forms cursor. For example, a screen point of (412.7, 300.2) puts the
                // cursor at (412, 300).
                Point pointPos = this.canvas.PointToScreen(pointModel.GetPoint());
                System.Windows.Forms.Cursor.Position = new System.Drawing.Point((int)pointPos.X, (int)pointPos.Y);
                switch (pointModel.PointStatus)
                {
                    case Enum.PointStatus.Undefined:
                        pointModel.PointStatus = Enum.PointStatus.IsFree;
                        break;
                    default:
                        break;
                }
            }
            e.Handled = true;
        }

        /// <summary>
        /// Commits the drawing point when the drawing preview loses capture without a click; any
        /// other capture loss is ignored.
        /// </summary>
        private void Ellipse_LostMouseCapture(object sender, MouseEventArgs e)
        {
            if (vm.PreviewDraggedMiddlePoint == sender)
            {
                if (vm.PreviewDraggedMiddlePoint.PointModel.PointStatus == Enum.PointStatus.IsDrawing)
                {
                    UpdateDrawingCircles(false);
                }
            }
        }

        /// <summary>
        /// 滑鼠離開-點線
        /// </summary>
        private void Point_Line_MouseLeave(object sender, MouseEventArgs e)
        {
            // Mirrors Point_Line_MouseEnter: an IsFree model under the pointer goes back to
            // Undefined. Leaving an uncaptured preview twin while a drag is pending runs
            // InitControls, which cancels that drag.
            PointModel pointModel = null;
            bool onDrag = false;
            if (vm.PreviewDraggedMiddlePoint == sender)
            {
                if (onDrag = vm.PreviewDraggedMiddlePoint.IsMouseCaptured)
                {
                    pointModel = vm.PreviewDraggedMiddlePoint.PointModel;
                }
                else if (vm.DraggedMiddlePoint != null)
                {
                    InitControls();
                }

            }
            else if (vm.PreviewDraggedMiddleLine == sender)
            {
                if (onDrag = vm.PreviewDraggedMiddleLine.IsMouseCaptured)
                {
                    pointModel = vm.PreviewDraggedMiddleLine.PointModel;
                }
                else if (vm.DraggedMiddleLine != null)
                {
                    InitControls();
                }
            }
            else
            {
                PipeMiddleLine pipeMiddleLine = sender as PipeMiddleLine;
                if (pipeMiddleLine != null)
                {
                    pointModel = pipeMiddleLine.PointModel;
                }
                else
                {
                    PipeMiddlePoint pipeMiddlePoint = sender as PipeMiddlePoint;
                    if (pipeMiddlePoint != null)
                    {
                        pointModel = pipeMiddlePoint.PointModel;
                    }
                }
            }
            if (pointModel != null || onDrag)
            {
                // Only IsFree is reversed, so a drawing status survives the pointer leaving.
                switch (pointModel.PointStatus)
                {
                    case Enum.PointStatus.IsFree:
                        pointModel.PointStatus = Enum.PointStatus.Undefined;
                        break;
                    default:
                        break;
                }
            }

            e.Handled = true;
        }


        /// <summary>
        /// Enter or Escape in the Ruler resets handles and previews through InitControls.
        /// </summary>
        private void Ruler_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Enter:
                case Key.Escape:
                    InitControls();
                    break;
            }
            // Leaving the event unhandled lets the matching KeyDown still reach the Ruler after
            // this tunnelling handler.
            e.Handled = false;
        }
        #endregion

        #region 移動指標資訊
        /// <summary>
        /// 滑鼠接近點或線的中繼點時，將游標吸附到該點
        /// </summary>
        private void UpdateMouseOverPosition(object sender, MouseEventArgs e)
        {
            // Snaps the system cursor onto a handle's position once the pointer is within 8.5
            // canvas units of it, as measured by GetDistanceBetweenPoints: a distance of 7 snaps,
            // 9 does not. Called on moves when no drag holds the capture.
            PointModel pointModel = null;

            PipeMiddleLine pipeMiddleLine = sender as PipeMiddleLine;
            if (pipeMiddleLine != null)
            {
                pointModel = pipeMiddleLine.PointModel;
            }
            else
            {
                PipeMiddlePoint pipeMiddlePoint = sender as PipeMiddlePoint;
                if (pipeMiddlePoint != null)
                {
                    pointModel = pipeMiddlePoint.PointModel;
                }
            }
            if (pointModel != null)
            {
                if (VRFSelectionCanvas.Helpers.GeometricCalculationHelper.GetDistanceBetweenPoints(new PointModel(e.GetPosition(this.canvas), Enum.PointStatus.Undefined), pointModel) < 8.5)
                {
                    Point pointPos = this.canvas.PointToScreen(pointModel.GetPoint());
                    System.Windows.Forms.Cursor.Position = new System.Drawing.Point((int)pointPos.X, (int)pointPos.Y);
                }
            }
        }
        #endregion

        #region 移動控制項

        /// <summary>
        /// 更新 兩點間的連線 與 兩點間的中繼點
        /// </summary>
        private void UpdateMovePoint(PipeMiddlePoint drag, PointModel mousePos, Boolean IsDrag = true)
        {
            // With IsDrag true, moves Points[indexDrag] to mousePos after snapping and clamping,
            // then refits the handle, the ruler and the one or two adjacent line handles. With
            // IsDrag false, it only re-centres the handle on its current model. The handle must be
            // in PointList, in the same order as Points.
            int indexDrag = vm.PointList.IndexOf(drag);
            //檢查第一和最後一個點
            if (IsDrag == true)
            {
                // Orthogonal snapping needs a neighbour, so it is skipped while there is a single
                // point.
                if (VmSelectionCanvas.IsOrthogonalMode == true)
                {
                    if (vm.Points.Count >= 2)
                    {
                        // An end point has one neighbour. Copying that neighbour's Y makes the
                        // segment horizontal, copying its X makes it vertical, and IsXOverY
                        // decides which.
                        if (indexDrag == 0)
                        {
                            if (GeometricCalculationHelper.IsXOverY(vm.Points[indexDrag + 1], mousePos))
                            {
                                mousePos.Y = vm.Points[indexDrag + 1].Y;
                            }
                            else
                            {
                                mousePos.X = vm.Points[indexDrag + 1].X;
                            }
                        }
                        else if (indexDrag == vm.Points.Count - 1)
                        {
                            if (GeometricCalculationHelper.IsXOverY(vm.Points[indexDrag - 1], mousePos))
                            {
                                mousePos.Y = vm.Points[indexDrag - 1].Y;
                            }
                            else
                            {
                                mousePos.X = vm.Points[indexDrag - 1].X;
                            }
                        }
                        else
                        {
                            // A middle point aligns with the nearer neighbour, the previous one on
                            // a tie. It then also takes the other neighbour's coordinate when
                            // within 30 units of the corner between them. Example: previous (0,
                            // 0), next (100, 80), Y locked to 0 giving (85, 0); that is 15 from
                            // the corner (100, 0), so the point becomes (100, 0).
                            if (GeometricCalculationHelper.GetDistanceBetweenPoints(mousePos, vm.Points[indexDrag - 1]) <=
                                GeometricCalculationHelper.GetDistanceBetweenPoints(mousePos, vm.Points[indexDrag + 1]))
                            {
                                if (GeometricCalculationHelper.IsXOverY(vm.Points[indexDrag - 1], mousePos))
                                {
                                    mousePos.Y = vm.Points[indexDrag - 1].Y;
                                    if (GeometricCalculationHelper.GetDistanceBetweenPoints(mousePos, new PointModel(vm.Points[indexDrag + 1].X, vm.Points[indexDrag - 1].Y, Enum.PointStatus.Undefined)) <
                                        30)
                                    {
                                        mousePos.X = vm.Points[indexDrag + 1].X;
                                    }
                                }
                                else
                                {
                                    mousePos.X = vm.Points[indexDrag - 1].X;
                                    if (GeometricCalculationHelper.GetDistanceBetweenPoints(mousePos, new PointModel(vm.Points[indexDrag - 1].X, vm.Points[indexDrag + 1].Y, Enum.PointStatus.Undefined)) <
                                        30)
                                    {
                                        mousePos.Y = vm.Points[indexDrag + 1].Y;
                                    }
                                }
                            }
                            else
                            {
                                if (GeometricCalculationHelper.IsXOverY(vm.Points[indexDrag + 1], mousePos))
                                {
                                    mousePos.Y = vm.Points[indexDrag + 1].Y;
                                    if (GeometricCalculationHelper.GetDistanceBetweenPoints(mousePos, new PointModel(vm.Points[indexDrag - 1].X, vm.Points[indexDrag + 1].Y, Enum.PointStatus.Undefined)) <
                                        30)
                                    {
                                        mousePos.X = vm.Points[indexDrag - 1].X;
                                    }
                                }
                                else
                                {
                                    mousePos.X = vm.Points[indexDrag + 1].X;
                                    if (GeometricCalculationHelper.GetDistanceBetweenPoints(mousePos, new PointModel(vm.Points[indexDrag + 1].X, vm.Points[indexDrag - 1].Y, Enum.PointStatus.Undefined)) <
                                        30)
                                    {
                                        mousePos.Y = vm.Points[indexDrag - 1].Y;
                                    }
                                }
                            }
                        }
                    }
                }
                    // Coordinates are clamped at 0 on the left and top; there is no upper bound.
                    if (mousePos.X < 0)
                    {
                        mousePos.X = 0;
                    }
                    if (mousePos.Y < 0)
                    {
                        mousePos.Y = 0;
                    }
                    // A new PointModel replaces the entry, keeping the old status. The handle is
                    // therefore given the new model explicitly, and the line handles read it back
                    // from Points.
                    vm.Points[indexDrag] = new PointModel(mousePos.GetPoint(), vm.Points[indexDrag].PointStatus);
                    drag.UpdatePointModel(vm.Points[indexDrag], PointType.PipeUndersize);
                    vm.UpdateRuler(vm.Points, drag.PointModel);

                    Canvas.SetLeft(drag, vm.Points[indexDrag].X - drag.Width / 2);
                    Canvas.SetTop(drag, vm.Points[indexDrag].Y - drag.Height / 2);
                    // The line handles touching the point are LineList[indexDrag - 1] and
                    // LineList[indexDrag]; index 0 has only the latter, the last index only the
                    // former. They are refreshed with IsDrag false, which just re-reads Points and
                    // does not recurse back here; the blank PointModel is ignored.
                    if (vm.Points.Count >= 2)
                    {
                        if (indexDrag == 0)
                        {
                            UpdateMoveLine(vm.LineList[indexDrag], new PointModel(), false);
                        }
                        else if (indexDrag == vm.Points.Count - 1)
                        {
                            UpdateMoveLine(vm.LineList[indexDrag - 1], new PointModel(), false);
                        }
                        else
                        {
                            UpdateMoveLine(vm.LineList[indexDrag - 1], new PointModel(), false);
                            UpdateMoveLine(vm.LineList[indexDrag], new PointModel(), false);
                        }
                    }
            }
            else
            {
                Canvas.SetLeft(drag, drag.PointModel.X - drag.Width / 2);
                Canvas.SetTop(drag, drag.PointModel.Y - drag.Height / 2);
            }
        }

        /// <summary>
        /// Applies the same snapping, clamping and refit as UpdateMovePoint to PreviewPoints and
        /// PreviewPointList. It does not refit preview line handles, and the caller redraws the
        /// preview path.
        /// </summary>
        private void UpdateMovePreviewPoint(PipeMiddlePoint preview, PointModel mousePos, Boolean IsDrag = true)
        {
            int indexPreview = vm.PreviewPointList.IndexOf(preview);
            if (IsDrag == true)
            {
                if (VmSelectionCanvas.IsOrthogonalMode == true)
                {
                    if (vm.PreviewPoints.Count >= 2)
                    {
                        if (indexPreview == 0)
                        {
                            if (GeometricCalculationHelper.IsXOverY(vm.PreviewPoints[indexPreview + 1], mousePos))
                            {
                                mousePos.Y = vm.PreviewPoints[indexPreview + 1].Y;
                            }
                            else
                            {
                                mousePos.X = vm.PreviewPoints[indexPreview + 1].X;
                            }
                        }
                        else if (indexPreview == vm.PreviewPoints.Count - 1)
                        {
                            if (GeometricCalculationHelper.IsXOverY(vm.PreviewPoints[indexPreview - 1], mousePos))
                            {
                                mousePos.Y = vm.PreviewPoints[indexPreview - 1].Y;
                            }
                            else
                            {
                                mousePos.X = vm.PreviewPoints[indexPreview - 1].X;
                            }
                        }
                        else
                        {
                            if (GeometricCalculationHelper.GetDistanceBetweenPoints(mousePos, vm.PreviewPoints[indexPreview - 1]) <=
                                GeometricCalculationHelper.GetDistanceBetweenPoints(mousePos, vm.PreviewPoints[indexPreview + 1]))
                            {
                                if (GeometricCalculationHelper.IsXOverY(vm.PreviewPoints[indexPreview - 1], mousePos))
                                {
                                    mousePos.Y = vm.PreviewPoints[indexPreview - 1].Y;
                                    if (GeometricCalculationHelper.GetDistanceBetweenPoints(mousePos, new PointModel(vm.PreviewPoints[indexPreview + 1].X, vm.PreviewPoints[indexPreview - 1].Y, Enum.PointStatus.Undefined)) <
                                        30)
                                    {
                                        mousePos.X = vm.PreviewPoints[indexPreview + 1].X;
                                    }
                                }
                                else
                                {
                                    mousePos.X = vm.PreviewPoints[indexPreview - 1].X;
                                    if (GeometricCalculationHelper.GetDistanceBetweenPoints(mousePos, new PointModel(vm.PreviewPoints[indexPreview - 1].X, vm.PreviewPoints[indexPreview + 1].Y, Enum.PointStatus.Undefined)) <
                                        30)
                                    {
                                        mousePos.Y = vm.PreviewPoints[indexPreview + 1].Y;
                                    }
                                }
                            }
                            else
                            {
                                if (GeometricCalculationHelper.IsXOverY(vm.PreviewPoints[indexPreview + 1], mousePos))
                                {
                                    mousePos.Y = vm.PreviewPoints[indexPreview + 1].Y;
                                    if (GeometricCalculationHelper.GetDistanceBetweenPoints(mousePos, new PointModel(vm.PreviewPoints[indexPreview - 1].X, vm.PreviewPoints[indexPreview + 1].Y, Enum.PointStatus.Undefined)) <
                                        30)
                                    {
                                        mousePos.X = vm.PreviewPoints[indexPreview - 1].X;
                                    }
                                }
                                else
                                {
                                    mousePos.X = vm.PreviewPoints[indexPreview + 1].X;
                                    if (GeometricCalculationHelper.GetDistanceBetweenPoints(mousePos, new PointModel(vm.PreviewPoints[indexPreview + 1].X, vm.PreviewPoints[indexPreview - 1].Y, Enum.PointStatus.Undefined)) <
                                        30)
                                    {
                                        mousePos.Y = vm.PreviewPoints[indexPreview - 1].Y;
                                    }
                                }
                            }
                        }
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
                    vm.PreviewPoints[indexPreview] = new PointModel(mousePos.GetPoint(), vm.PreviewPoints[indexPreview].PointStatus);
                    preview.UpdatePointModel(vm.PreviewPoints[indexPreview], PointType.PipeUndersize);
                    vm.UpdateRuler(vm.PreviewPoints, preview.PointModel);

                    Canvas.SetLeft(preview, vm.PreviewPoints[indexPreview].X - preview.Width / 2);
                    Canvas.SetTop(preview, vm.PreviewPoints[indexPreview].Y - preview.Height / 2);
            }
            else
            {
                Canvas.SetLeft(preview, preview.PointModel.X - preview.Width / 2);
                Canvas.SetTop(preview, preview.PointModel.Y - preview.Height / 2);
            }
        }

        /// <summary>
        /// Moves the drawing preview. In orthogonal mode the first preview aligns with the anchor;
        /// the point is then clamped at 0, stored back into PreviewPoints, and measured against the
        /// anchor by the ruler. vm.DraggedMiddlePoint must be the anchor.
        /// </summary>
        private void UpdateMoveDrawingPoint(PipeMiddlePoint drag, PipeMiddlePoint preview, PointModel mousePos)
        {
            int indexPreview = vm.PreviewPointList.IndexOf(preview);
            if (VmSelectionCanvas.IsOrthogonalMode == true)
            {
                if (indexPreview == 0)
                {
                    if (GeometricCalculationHelper.IsXOverY(drag.PointModel, mousePos))
                    {
                        mousePos.Y = drag.PointModel.Y;
                    }
                    else
                    {
                        mousePos.X = drag.PointModel.X;
                    }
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
            vm.PreviewPoints[indexPreview] = new PointModel(mousePos.GetPoint(), vm.PreviewPoints[indexPreview].PointStatus);
            preview.UpdatePointModel(vm.PreviewPoints[indexPreview], PointType.PipeUndersize);
            vm.UpdateRuler(vm.DraggedMiddlePoint.PointModel, preview.PointModel);

            Canvas.SetLeft(preview, vm.PreviewPoints[indexPreview].X - preview.Width / 2);
            Canvas.SetTop(preview, vm.PreviewPoints[indexPreview].Y - preview.Height / 2);
        }

        /// <summary>
        /// 更新 點與點之間的線
        /// </summary>
        private void UpdateMoveLine(PipeMiddleLine drag, PointModel mousePos, Boolean IsDrag = true)
        {
            // With IsDrag true, shifts a segment. UpdateOffsetPoint runs for both flag values, the
            // two end handles are re-centred, the line is rebuilt from Points at indexDrag and
            // indexDrag + 1, and neighbouring line handles are refitted. With IsDrag false, it
            // only rebuilds and re-centres the line. LineList[i] must join Points[i] and Points[i
            // + 1].
            int indexDrag = vm.LineList.IndexOf(drag);
            if (IsDrag == true)
            {
                if (VmSelectionCanvas.IsOrthogonalMode == true)
                {
                    // In orthogonal mode one coordinate is copied from the line handle's current
                    // position, so the handle moves only horizontally or only vertically from
                    // where it is.
                    if (GeometricCalculationHelper.IsXOverY(drag.PointModel, mousePos))
                    {
                        mousePos.Y = drag.PointModel.Y;
                    }
                    else
                    {
                        mousePos.X = drag.PointModel.X;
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
                    drag.UpdateOffsetPoint(mousePos, true);
                    drag.UpdateOffsetPoint(mousePos, false);

                    UpdateMovePoint(vm.PointList[indexDrag], new PointModel(), false);
                    UpdateMovePoint(vm.PointList[indexDrag + 1], new PointModel(), false);
                    drag.UpdateLineModel(vm.Points[indexDrag], vm.Points[indexDrag + 1], PointType.PipeUndersize);
                    vm.UpdateRuler(vm.Points[indexDrag], vm.Points[indexDrag + 1]);

                    Canvas.SetLeft(drag, drag.PointModel.X - drag.Width / 2);
                    Canvas.SetTop(drag, drag.PointModel.Y - drag.Height / 2);

                    // The neighbours LineList[indexDrag - 1] and LineList[indexDrag + 1], where
                    // present, share an end with this segment. They are refitted with IsDrag
                    // false, which does not recurse.
                    if (vm.LineList.Count >= 2)
                    {
                        if (indexDrag == 0)
                        {
                            UpdateMoveLine(vm.LineList[indexDrag + 1], new PointModel(), false);
                        }
                        else if (indexDrag == vm.LineList.Count - 1)
                        {
                            UpdateMoveLine(vm.LineList[indexDrag - 1], new PointModel(), false);
                        }
                        else
                        {
                            UpdateMoveLine(vm.LineList[indexDrag - 1], new PointModel(), false);
                            UpdateMoveLine(vm.LineList[indexDrag + 1], new PointModel(), false);
                        }
                    }
            }
            else
            {
                drag.UpdateLineModel(vm.Points[indexDrag], vm.Points[indexDrag + 1],PointType.PipeUndersize);
                Canvas.SetLeft(drag, drag.PointModel.X - drag.Width / 2);
                Canvas.SetTop(drag, drag.PointModel.Y - drag.Height / 2);
            }
        }

        /// <summary>
        /// Preview counterpart of UpdateMoveLine, working over PreviewLineList, PreviewPointList
        /// and PreviewPoints; neighbouring preview line handles are not refitted.
        /// </summary>
        private void UpdateMovePreviewLine(PipeMiddleLine preview, PointModel mousePos, Boolean IsDrag = true)
        {
            int indexPreview = vm.PreviewLineList.IndexOf(preview);
            if (IsDrag == true)
            {
                if (VmSelectionCanvas.IsOrthogonalMode == true)
                {
                    if (GeometricCalculationHelper.IsXOverY(preview.PointModel, mousePos))
                    {
                        mousePos.Y = preview.PointModel.Y;
                    }
                    else
                    {
                        mousePos.X = preview.PointModel.X;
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
                    preview.UpdateOffsetPoint(mousePos, true);
                    preview.UpdateOffsetPoint(mousePos, false);

                    // PreviewPointList[i] and PreviewPointList[i + 1] are this line's ends,
                    // matching the order in which UpdatePreviewCircles builds points and lines.
                    UpdateMovePreviewPoint(vm.PreviewPointList[indexPreview], new PointModel(), false);
                    UpdateMovePreviewPoint(vm.PreviewPointList[indexPreview + 1], new PointModel(), false);
                    preview.UpdateLineModel(vm.PreviewPoints[indexPreview], vm.PreviewPoints[indexPreview + 1], PointType.PipeUndersize);
                    vm.UpdateRuler(vm.PreviewPoints[indexPreview], vm.PreviewPoints[indexPreview + 1]);

                    Canvas.SetLeft(preview, preview.PointModel.X - preview.Width / 2);
                    Canvas.SetTop(preview, preview.PointModel.Y - preview.Height / 2);
            }
            else
            {
                preview.UpdateLineModel(vm.PreviewPoints[indexPreview], vm.PreviewPoints[indexPreview + 1], PointType.PipeUndersize);
                Canvas.SetLeft(preview, preview.PointModel.X - preview.Width / 2);
                Canvas.SetTop(preview, preview.PointModel.Y - preview.Height / 2);
            }
        }

        #endregion
    }
}
