using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using VRFSelector.View.SelectionCanvasControls.ViewModel;
using VRFSelector.View.SelectionCanvasControls.Controls.Compoent;
using VRFSelector.Common;
using VRFCommon;
using VRFSelectionCanvas;
using VRFSelectionCanvas.Model;
using VRFSelectionCanvas.Enum;
using VRFSelectionCanvas.Helpers;

namespace VRFSelector.View.SelectionCanvasControls.Controls.Tool
{
    /// <summary>
    /// 工具比例尺
    /// </summary>
    public partial class ToolScaleRuler : UserControl
    {
        #region 变量

        /// <summary>
        /// Private view model that owns the handle lists, the three geometries, the drag state and
        /// the displacement points; the inner canvas and the Ruler bind to it, not to the control's
        /// own DataContext.
        /// </summary>
        private VmToolScaleRuler vm;

        #endregion 变量

        #region 构造函数

        public ToolScaleRuler()
        {
            InitializeComponent();

            // The view model is created before the DataContextChanged subscription and before
            // InitControls, because both use it.
            vm = new VmToolScaleRuler();

            this.DataContextChanged += ToolScaleRuler_DataContextChanged;
            canvas.DataContext = vm;
            // Runs before any ToolVmScaleRuler is attached, so the circle builders only do work
            // here if PointsChanged already starts out set.
            InitControls();
        }

        #endregion 构造函数

        #region 事件处理

        private void ToolScaleRuler_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Any DataContext that is not a ToolVmScaleRuler, including null, falls through with
            // no change, and the existing handles stay on screen.
            ToolVmScaleRuler md = this.DataContext as ToolVmScaleRuler;
            if (md != null)
            {
                vm.SetVmSelectionCanvas(md.Parent);
                vm.VmScaleRuler = md;

                // From here on every edit made by this control goes into these lists rather than
                // into separate local ones.
                vm.Points = md.Points;
                vm.PreviewPoints = md.PreviewPoints;

                // Only IsSelected is relayed from the bound model; every other property change is
                // ignored.
                vm.VmScaleRuler.PropertyChanged += VmScaleRuler_PropertyChanged;

                // In this branch the new DataContext is the cast object, so the flag is set, which
                // lets UpdateCircles and UpdatePreviewCircles rebuild.
                if (e.NewValue != null) vm.PointsChanged = true;
                else vm.PointsChanged = false;
                // Real handles are built first because UpdateCircles clears all canvas children,
                // including any preview handles.
                UpdateCircles();
                // Exactly one stored point and one preview point marks a ruler whose second point
                // is still being placed, so drawing resumes with the mouse captured; any other
                // combination gets an ordinary preview rebuild.
                if (vm.Points != null && vm.Points.Count == 1 && vm.PreviewPoints != null && vm.PreviewPoints.Count == 1) UpdateDrawingCircles(true);
                else UpdatePreviewCircles();
                // The Ruler's DataContext is set only after the handles and the ruler values have
                // been refreshed.
                Ruler.DataContext = vm;
            }
        }

        /// <summary>
        /// Keeps vm.IsSelected in step with the bound model; Ruler_PreviewKeyDown applies a typed
        /// length only while this is true.
        /// </summary>
        private void VmScaleRuler_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            ToolVmScaleRuler vmbase = sender as ToolVmScaleRuler;
            if (vmbase != null)
            {
                if (e.PropertyName == "IsSelected")
                {
                    vm.IsSelected = vmbase.IsSelected;
                }
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            LanguageHelper.GetElement(this);
        }

        /// <summary>
        /// Resets to the stored state: the preview is rebuilt from the real points, displacement
        /// points are recomputed, then the real handles are rebuilt before the preview handles,
        /// because UpdateCircles clears the whole canvas and the preview ones must be added back
        /// afterwards.
        /// </summary>
        private void InitControls()
        {
            vm.UpdatePreviewControls(false);
            vm.UpdateDisplacementPoints();
            UpdateCircles();
            UpdatePreviewCircles();
        }

        /// <summary>
        /// 更新画线圆圈
        /// </summary>
        /// <param name="IsFirst">是否为添加闭合点之后的闭合点初始化时</param>
        private void UpdateDrawingCircles(bool IsFirst)
        {
            // The control's Content must be a Canvas; any other root throws InvalidCastException
            // here.
            Canvas can = (Canvas)this.Content;
            // IsFirst starts drawing: the last real handle becomes the fixed anchor and a single
            // preview handle is created to follow the mouse. Otherwise the followed point is
            // committed as a real point.
            if (IsFirst)
            {
                // Requires PointList to hold at least one handle; an empty list throws when
                // indexed.
                vm.DraggedMiddlePoint = vm.PointList[vm.PointList.Count - 1];
                vm.DraggedMiddlePoint.PointModel.PointStatus = PointStatus.IsDrawing;
                // PreviewPoints[0] must exist after this call, because the new handle is built
                // from it.
                vm.UpdatePreviewPoints(true, -1, -1);
                PipeMiddlePoint ep = new PipeMiddlePoint(vm.PreviewPoints[0], PointType.ScaleRuler);
                Canvas.SetLeft(ep, ep.PointModel.X - ep.Width / 2);
                Canvas.SetTop(ep, ep.PointModel.Y - ep.Height / 2);
                // Only this drawing handle gets a LostMouseCapture handler, so losing capture
                // while drawing still commits the point.
                ep.MouseLeftButtonDown += new MouseButtonEventHandler(Ellipse_MouseLeftButtonDown);
                ep.MouseMove += new MouseEventHandler(Ellipse_MouseMove);
                ep.MouseEnter += Point_Line_MouseEnter;
                ep.MouseLeave += Point_Line_MouseLeave;
                ep.LostMouseCapture += Ellipse_LostMouseCapture;
                // Old preview handles are taken off the canvas before the list is replaced, so no
                // orphan handles stay visible.
                foreach (PipeMiddlePoint item in vm.PreviewPointList)
                {
                    can.Children.Remove(item);
                }
                vm.PreviewPointList.Clear();
                vm.PreviewPointList.Add(ep);
                can.Children.Add(ep);
                vm.PreviewDraggedMiddlePoint = vm.PreviewPointList[0];
                // Capturing routes every MouseMove to this handle even when the pointer is outside
                // it, which is what lets the point follow the cursor.
                vm.PreviewDraggedMiddlePoint.CaptureMouse();
                vm.UpdatePreviewControls(true);
            }
            else if (vm.Points.Count < 2)
            {
                // Commits the followed point. Its status moves off IsDrawing before
                // ReleaseMouseCapture, so Ellipse_LostMouseCapture, which acts only on IsDrawing,
                // does not commit it a second time; the Count < 2 guard also caps the ruler at two
                // points. Example: one stored point becomes two, and one line handle joins them.
                PointModel pm = vm.PreviewDraggedMiddlePoint.PointModel;
                pm.PointStatus = PointStatus.SelectedLine;
                vm.Points.Add(pm);
                DrawPathLine();
                // The same preview handle object is reused as the real second handle, so PointList
                // and Points stay index-aligned.
                vm.PointList.Add(vm.PreviewDraggedMiddlePoint);
                // The new line runs from the anchor to the committed point and is appended, so
                // LineList[i] still spans Points[i] and Points[i+1].
                PipeMiddleLine pl = new PipeMiddleLine(vm.DraggedMiddlePoint.PointModel, pm, PointType.ScaleRuler);
                Canvas.SetLeft(pl, pl.PointModel.X - pl.Width / 2);
                Canvas.SetTop(pl, pl.PointModel.Y - pl.Height / 2);
                pl.MouseLeftButtonDown += new MouseButtonEventHandler(Line_MouseLeftButtonDown);
                pl.MouseMove += new MouseEventHandler(Line_MouseMove);
                pl.MouseEnter += Point_Line_MouseEnter;
                pl.MouseLeave += Point_Line_MouseLeave;
                vm.LineList.Add(pl);
                can.Children.Add(pl);
                vm.PreviewDraggedMiddlePoint.ReleaseMouseCapture();
                vm.UpdatePreviewControls(false);
            }
            // Runs in every case, including when neither branch ran because two points already
            // exist.
            vm.UpdateDisplacementPoints();
            DrawDisplacementPathLine();
        }

        /// <summary>
        /// 更新真实数据画圆圈
        /// </summary>
        private void UpdateCircles()
        {
            // When PointsChanged is false the canvas is left exactly as it is.
            if (vm.PointsChanged)
            {
                Canvas can = (Canvas)this.Content;
                vm.PointList.Clear();
                vm.LineList.Clear();
                // Clearing removes every handle, real and preview. The four named path and ruler
                // elements are added back first, so later handles come after them in the Children
                // order.
                can.Children.Clear();
                can.Children.Add(this.polyLine);
                can.Children.Add(this.previewLine);
                can.Children.Add(displacementLine);
                can.Children.Add(Ruler);
                // A null Points list leaves only the four base elements on the canvas;
                // DrawPathLine dereferences Points, so it is called only inside this check.
                if (vm.Points != null)
                {
                    DrawPathLine();
                    if (vm.Points.Count >= 2)
                    {
                        // One line handle per consecutive pair. Example: three points give lines
                        // (0,1) and (1,2), so LineList[i] spans Points[i] and Points[i+1], the
                        // index rule that UpdateMovePoint and UpdateMoveLine rely on.
                        for (int i = 1; i < vm.Points.Count; i++)
                        {
                            PipeMiddleLine line = new PipeMiddleLine(vm.Points[i - 1], vm.Points[i], PointType.ScaleRuler);
                            Canvas.SetLeft(line, line.PointModel.X - line.Width / 2);
                            Canvas.SetTop(line, line.PointModel.Y - line.Height / 2);
                            line.MouseLeftButtonDown += new MouseButtonEventHandler(Line_MouseLeftButtonDown);
                            line.MouseMove += new MouseEventHandler(Line_MouseMove);
                            line.MouseEnter += Point_Line_MouseEnter;
                            line.MouseLeave += Point_Line_MouseLeave;
                            vm.LineList.Add(line);
                            can.Children.Add(line);
                        }
                        // The ruler readout is taken from the first two points only.
                        vm.UpdateRuler(vm.Points[0], vm.Points[1]);
                    }
                    // Point handles are added after the line handles, so they come later in
                    // Children than the lines.
                    foreach (PointModel item in vm.Points)
                    {
                        PipeMiddlePoint ep = new PipeMiddlePoint(item, PointType.ScaleRuler);
                        Canvas.SetLeft(ep, item.X - ep.Width / 2);
                        Canvas.SetTop(ep, item.Y - ep.Height / 2);
                        ep.MouseLeftButtonDown += new MouseButtonEventHandler(Ellipse_MouseLeftButtonDown);
                        ep.MouseMove += new MouseEventHandler(Ellipse_MouseMove);
                        ep.MouseEnter += Point_Line_MouseEnter;
                        ep.MouseLeave += Point_Line_MouseLeave;
                        vm.PointList.Add(ep);
                        can.Children.Add(ep);
                    }
                }
            }
        }

        /// <summary>
        /// 更新预览数据画圆圈
        /// </summary>
        private void UpdatePreviewCircles()
        {
            // Mirrors UpdateCircles for the preview lists, but only removes the old preview
            // handles instead of clearing the whole canvas, so real handles stay.
            if (vm.PointsChanged)
            {
                Canvas can = (Canvas)this.Content;
                // Remove is done per element because UpdateCircles may already have cleared these
                // from the canvas.
                foreach (PipeMiddlePoint item in vm.PreviewPointList)
                {
                    can.Children.Remove(item);
                }
                vm.PreviewPointList.Clear();
                foreach (PipeMiddleLine item in vm.PreviewLineList)
                {
                    can.Children.Remove(item);
                }
                vm.PreviewLineList.Clear();
                if (vm.PreviewPoints != null)
                {
                    // The preview and displacement paths are redrawn before the handles are
                    // recreated.
                    DrawPreviewPathLine();
                    DrawDisplacementPathLine();
                    foreach (PointModel item in vm.PreviewPoints)
                    {
                        PipeMiddlePoint ep = new PipeMiddlePoint(item, PointType.ScaleRuler);
                        Canvas.SetLeft(ep, item.X - ep.Width / 2);
                        Canvas.SetTop(ep, item.Y - ep.Height / 2);
                        ep.MouseLeftButtonDown += new MouseButtonEventHandler(Ellipse_MouseLeftButtonDown);
                        ep.MouseMove += new MouseEventHandler(Ellipse_MouseMove);
                        ep.MouseEnter += Point_Line_MouseEnter;
                        ep.MouseLeave += Point_Line_MouseLeave;
                        vm.PreviewPointList.Add(ep);
                        can.Children.Add(ep);
                    }
                    // Unlike UpdateCircles, preview line handles are added after the preview point
                    // handles.
                    if (vm.PreviewPoints.Count >= 2)
                    {
                        for (int i = 1; i < vm.PreviewPoints.Count; i++)
                        {
                            PipeMiddleLine line = new PipeMiddleLine(vm.PreviewPoints[i - 1], vm.PreviewPoints[i], PointType.ScaleRuler);
                            Canvas.SetLeft(line, line.PointModel.X - line.Width / 2);
                            Canvas.SetTop(line, line.PointModel.Y - line.Height / 2);
                            line.MouseLeftButtonDown += new MouseButtonEventHandler(Line_MouseLeftButtonDown);
                            line.MouseMove += new MouseEventHandler(Line_MouseMove);
                            line.MouseEnter += Point_Line_MouseEnter;
                            line.MouseLeave += Point_Line_MouseLeave;
                            vm.PreviewLineList.Add(line);
                            can.Children.Add(line);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 将所有点用折线集合在一起
        /// </summary>
        private void DrawPathLine()
        {
            // The figure is rebuilt from scratch on each call. No points leaves the geometry
            // empty, one point gives a figure with no segments, and three points give a start
            // point and two LineSegments. The figure is open and unfilled, so only the stroke
            // shows. Callers must make sure Points is not null.
            vm.LineGeometry.Figures.Clear();
            if (vm.Points.Count > 0)
            {
                PathFigure pf = new PathFigure();
                pf.StartPoint = new Point(vm.Points[0].X, vm.Points[0].Y);
                pf.IsFilled = false;
                pf.IsClosed = false;
                for (int i = 1; i < vm.Points.Count; i++)
                {
                    LineSegment ls = new LineSegment();
                    ls.Point = new Point(vm.Points[i].X, vm.Points[i].Y);
                    ls.IsStroked = true;
                    pf.Segments.Add(ls);
                }
                vm.LineGeometry.Figures.Add(pf);
            }
        }

        /// <summary>
        /// 将所有预览点用折线集合在一起
        /// </summary>
        private void DrawPreviewPathLine()
        {
            // Same construction as DrawPathLine, applied to PreviewPoints and PreviewLineGeometry;
            // callers must make sure PreviewPoints is not null.
            vm.PreviewLineGeometry.Figures.Clear();
            if (vm.PreviewPoints.Count > 0)
            {
                PathFigure pf = new PathFigure();
                pf.StartPoint = new Point(vm.PreviewPoints[0].X, vm.PreviewPoints[0].Y);
                pf.IsFilled = false;
                pf.IsClosed = false;
                for (int i = 1; i < vm.PreviewPoints.Count; i++)
                {
                    LineSegment ls = new LineSegment();
                    ls.Point = new Point(vm.PreviewPoints[i].X, vm.PreviewPoints[i].Y);
                    ls.IsStroked = true;
                    pf.Segments.Add(ls);
                }
                vm.PreviewLineGeometry.Figures.Add(pf);
            }
        }

        /// <summary>
        /// 绘制折线路径
        /// </summary>
        private void DrawDisplacementPathLine()
        {
            // Draws whatever vm.DisplacementPoints holds, so vm.UpdateDisplacementPoints must run
            // first for the path to be current.
            vm.DisplacementLineGeometry.Figures.Clear();
            if (vm.DisplacementPoints.Count > 0)
            {
                PathFigure pf = new PathFigure();
                pf.StartPoint = new Point(vm.DisplacementPoints[0].X, vm.DisplacementPoints[0].Y);
                pf.IsFilled = false;
                pf.IsClosed = false;
                for (int i = 1; i < vm.DisplacementPoints.Count; i++)
                {
                    LineSegment ls = new LineSegment();
                    ls.Point = new Point(vm.DisplacementPoints[i].X, vm.DisplacementPoints[i].Y);
                    ls.IsStroked = true;
                    pf.Segments.Add(ls);
                }
                vm.DisplacementLineGeometry.Figures.Add(pf);
            }
        }

        /// <summary>
        /// Point handle clicks form a two-click cycle: the first click picks a handle and captures
        /// the mouse on its preview, and the second click, which arrives through the captured
        /// preview handle, drops it.
        /// </summary>
        private void Ellipse_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Second click: a real handle is picked and its preview is active.
            if (vm.DraggedMiddlePoint != null && vm.PreviewDraggedMiddlePoint != null)
            {
                PointModel mousePos = new PointModel(e.GetPosition(canvas), PointStatus.IsFree);
                // While drawing, the click appends the followed point as the ruler's end instead
                // of moving an existing point.
                if (vm.PreviewDraggedMiddlePoint.PointModel.PointStatus == PointStatus.IsDrawing)
                {
                    UpdateDrawingCircles(false);
                }
                else
                {
                    // Writes the mouse position into the picked real point, with orthogonal
                    // snapping and clamping, then releases capture and rebuilds every handle from
                    // Points.
                    UpdateMovePoint(vm.DraggedMiddlePoint, mousePos);
                    vm.PreviewDraggedMiddlePoint.ReleaseMouseCapture();
                    InitControls();
                }
                vm.UpdateVmCanvasMouseStatus(false);
            }
            else if (vm.DraggedMiddlePoint == null)
            {
                // First click: sender must be a PipeMiddlePoint, otherwise reading PointModel on
                // the null cast throws.
                vm.PreviewDraggedMiddlePoint = null;
                vm.DraggedMiddlePoint = sender as PipeMiddlePoint;
                switch (vm.DraggedMiddlePoint.PointModel.PointStatus)
                {
                    case PointStatus.IsFree:
                    case PointStatus.SelectedLine:
                        vm.UpdatePreviewControls(false);
                        UpdatePreviewCircles();
                        // vm.PreviewIndex selects the preview handle that stands in for the picked
                        // point; capturing it sends later moves and the next click to it.
                        vm.PreviewDraggedMiddlePoint = vm.PreviewPointList[vm.PreviewIndex];
                        vm.PreviewDraggedMiddlePoint.CaptureMouse();
                        break;
                    case PointStatus.IsDrawing:
                        // A handle already in IsDrawing restarts drawing from the last real point.
                        UpdateDrawingCircles(true);
                        break;
                    case PointStatus.MoveLine:
                    case PointStatus.OffsetLine:
                    default:
                        // MoveLine, OffsetLine and any other status cannot be picked, so the pick
                        // is dropped.
                        vm.DraggedMiddlePoint = null;
                        break;
                }
                // The canvas mouse status is set for every status, including ones where the pick
                // was just dropped.
                vm.UpdateVmCanvasMouseStatus(true);
            }
            else
            {
                // A real handle is picked but no preview is active: the preview is reset and the
                // click is kept from bubbling further.
                vm.UpdatePreviewControls(false);
                e.Handled = true;
            }
        }

        private void Ellipse_MouseMove(object sender, MouseEventArgs e)
        {
            // Only a captured preview handle is dragged; otherwise the move is treated as
            // hovering.
            if (vm.PreviewDraggedMiddlePoint != null && vm.PreviewDraggedMiddlePoint.IsMouseCaptured)
            {
                PointModel mousePos = new PointModel(e.GetPosition(canvas), PointStatus.IsFree);
                if (vm.PreviewDraggedMiddlePoint.PointModel.PointStatus == PointStatus.IsDrawing)
                {
                    // While drawing, the preview end point moves relative to the fixed anchor and
                    // the ruler shows the anchor-to-cursor length.
                    UpdateMoveDrawingPoint(vm.DraggedMiddlePoint, vm.PreviewDraggedMiddlePoint, mousePos);
                }
                else
                {
                    UpdateMovePreviewPoint(vm.PreviewDraggedMiddlePoint, mousePos);
                    // Only the preview path is redrawn here; the real path changes when the second
                    // click commits the move.
                    DrawPreviewPathLine();
                }
                vm.UpdateDisplacementPoints();
                DrawDisplacementPathLine();
            }
            else
            {
                // Hovering near a handle snaps the cursor onto it.
                UpdateMouseOverPosition(sender, e);
            }
        }

        /// <summary>
        /// Same pick-then-drop cycle as Ellipse_MouseLeftButtonDown, applied to line handles; there
        /// is no drawing state and the canvas mouse status is not changed.
        /// </summary>
        private void Line_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (vm.DraggedMiddleLine != null && vm.PreviewDraggedMiddleLine != null)
            {
                PointModel mousePos = new PointModel(e.GetPosition(canvas), PointStatus.IsFree);
                // Second click moves the real line to the mouse, then releases capture and
                // rebuilds from Points.
                UpdateMoveLine(vm.DraggedMiddleLine, mousePos);
                vm.PreviewDraggedMiddleLine.ReleaseMouseCapture();
                InitControls();
            }
            else if (vm.DraggedMiddleLine == null)
            {
                // First click: sender must be a PipeMiddleLine, otherwise reading PointModel on
                // the null cast throws.
                vm.PreviewDraggedMiddleLine = null;
                vm.DraggedMiddleLine = sender as PipeMiddleLine;
                switch (vm.DraggedMiddleLine.PointModel.PointStatus)
                {
                    case PointStatus.IsFree:
                    case PointStatus.SelectedLine:
                        vm.UpdatePreviewControls(false);
                        UpdatePreviewCircles();
                        // The preview line at vm.PreviewIndex takes the capture, so later moves
                        // and the second click go to it.
                        vm.PreviewDraggedMiddleLine = vm.PreviewLineList[vm.PreviewIndex];
                        vm.PreviewDraggedMiddleLine.CaptureMouse();
                        break;
                    case PointStatus.MoveLine:
                    case PointStatus.OffsetLine:
                    default:
                        // Lines in MoveLine, OffsetLine or any other status cannot be picked.
                        vm.DraggedMiddleLine = null;
                        break;
                }
            }
            else
            {
                // A real line is picked but no preview is active: the preview is reset and the
                // click is kept from bubbling.
                vm.UpdatePreviewControls(false);
                e.Handled = true;
            }
        }

        private void Line_MouseMove(object sender, MouseEventArgs e)
        {
            if (vm.PreviewDraggedMiddleLine != null && vm.PreviewDraggedMiddleLine.IsMouseCaptured)
            {
                PointModel mousePos = new PointModel(e.GetPosition(canvas), PointStatus.IsFree);
                // Moves the preview line, and through it its two end points, then refreshes the
                // displacement and preview paths.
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
        /// Handles pointer entry on any point or line handle: it finds the handle's PointModel,
        /// moves the system cursor onto it and marks a free handle as hovered.
        /// </summary>
        private void Point_Line_MouseEnter(object sender, MouseEventArgs e)
        {
            PointModel pm = null;
            bool captured = false;
            if (vm.PreviewDraggedMiddlePoint == sender)
            {
                // `captured` is assigned inside these conditions. A drawing handle regains capture
                // here, and because pm stays null, no cursor move or status change follows.
                if (vm.PreviewDraggedMiddlePoint.PointModel.PointStatus == PointStatus.IsDrawing) vm.PreviewDraggedMiddlePoint.CaptureMouse();
                else if (captured = vm.PreviewDraggedMiddlePoint.IsMouseCaptured) pm = vm.PreviewDraggedMiddlePoint.PointModel;
            }
            else if (vm.PreviewDraggedMiddleLine == sender)
            {
                if (captured = vm.PreviewDraggedMiddleLine.IsMouseCaptured)pm = vm.PreviewDraggedMiddleLine.PointModel;
            }
            else
            {
                // Any handle other than the active previews reports its own model.
                PipeMiddleLine line = sender as PipeMiddleLine;
                if (line != null) pm = line.PointModel;
                else
                {
                    PipeMiddlePoint point = sender as PipeMiddlePoint;
                    if (point != null) pm = point.PointModel;
                }
            }
            // captured is true only where pm was set in the same step, so pm is never null inside
            // this block.
            if (pm != null || captured)
            {
                // PointToScreen gives screen coordinates for the WinForms cursor. The int casts
                // truncate, so a point at (100.7, 50.2) puts the cursor at (100, 50).
                Point pt = canvas.PointToScreen(pm.GetPoint());
                System.Windows.Forms.Cursor.Position = new System.Drawing.Point((int)pt.X, (int)pt.Y);
                // IsFree becomes SelectedLine as a hover state; Point_Line_MouseLeave turns it
                // back.
                switch (pm.PointStatus)
                {
                    case PointStatus.IsFree:
                        pm.PointStatus = PointStatus.SelectedLine;
                        break;
                    case PointStatus.SelectedLine:
                    case PointStatus.IsDrawing:
                    case PointStatus.MoveLine:
                    case PointStatus.OffsetLine:
                        break;
                }
            }
            // Marked handled so the canvas beneath does not also react to the entry.
            e.Handled = true;
        }

        /// <summary>
        /// If capture ends while the drawing handle is still in IsDrawing, the end point is
        /// committed where it currently is; a commit sets SelectedLine first, so this does not fire
        /// twice.
        /// </summary>
        private void Ellipse_LostMouseCapture(object sender, MouseEventArgs e)
        {
            if (vm.PreviewDraggedMiddlePoint == sender)
            {
                if (vm.PreviewDraggedMiddlePoint.PointModel.PointStatus == PointStatus.IsDrawing) UpdateDrawingCircles(false);
            }
        }

        private void Point_Line_MouseLeave(object sender, MouseEventArgs e)
        {
            PointModel pm = null;
            bool captured = false;
            if (vm.PreviewDraggedMiddlePoint == sender)
            {
                // Leaving an uncaptured preview point while a real point is picked resets
                // everything through InitControls.
                if (captured = vm.PreviewDraggedMiddlePoint.IsMouseCaptured) pm = vm.PreviewDraggedMiddlePoint.PointModel;
                else if (vm.DraggedMiddlePoint != null) InitControls();
            }
            else if (vm.PreviewDraggedMiddleLine == sender)
            {
                // Same reset rule for an uncaptured preview line while a real line is picked.
                if (captured = vm.PreviewDraggedMiddleLine.IsMouseCaptured) pm = vm.PreviewDraggedMiddleLine.PointModel;
                else if (vm.DraggedMiddleLine != null) InitControls();
            }
            else
            {
                PipeMiddleLine line = sender as PipeMiddleLine;
                if (line != null) pm = line.PointModel;
                else
                {
                    PipeMiddlePoint point = sender as PipeMiddlePoint;
                    if (point != null) pm = point.PointModel;
                }
            }
            if (pm != null || captured)
            {
                switch (pm.PointStatus)
                {
                    case PointStatus.IsDrawing: break;
                    case PointStatus.IsFree: break;
                    // Only the hover state SelectedLine is undone; drawing and move states are
                    // left alone.
                    case PointStatus.SelectedLine: pm.PointStatus = PointStatus.IsFree; break;
                    case PointStatus.MoveLine: break;
                    case PointStatus.OffsetLine: break;
                }
            }
            // Marked handled so the canvas beneath does not also react to the leave.
            e.Handled = true;
        }

        /// <summary>
        /// Keys pressed in the ruler: Return applies the typed length, Escape discards preview
        /// edits, and Back and Delete do nothing here.
        /// </summary>
        private void Ruler_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                // Back and Delete are listed only so they do nothing here; with Handled left false
                // the text box still edits the text.
                case Key.Back:
                case Key.Delete:
                    break;
                case Key.Return:
                    if (vm.IsSelected)
                    {
                        // The typed value is divided by 10 to get the canvas distance. Example:
                        // "250" gives 25, placing the second point 25 units from the first.
                        double displacement = Ruler.TextLength.Text.ToDoubleForDB() / 10;
                        // An unparsable (NaN), zero or negative length returns at once, skipping
                        // InitControls and leaving the edit state as it is.
                        if (double.IsNaN(displacement) || displacement <= 0d) return;
                        // Requires at least two points. The new end lies on the ray from Points[0]
                        // through Points[1], at the given distance from Points[0].
                        PointModel pm = GeometricCalculationHelper.GetParallelDirectionEndPoint(vm.Points[0], vm.Points[1], vm.Points[0], displacement);
                        // The second point is moved like a drag, so orthogonal snapping, clamping
                        // and line updates also apply to the typed length.
                        UpdateMovePoint(vm.PointList[1], pm);
                    }
                    // Rebuilds from stored points whether or not the length was applied.
                    InitControls();
                    break;
                case Key.Escape:
                    // Escape rebuilds from the stored points and drops any preview change.
                    InitControls();
                    break;
            }
            // Handled stays false so the key keeps routing to the text box and beyond.
            e.Handled = false;
        }

        #endregion 事件处理

        #region 辅助方法

        /// <summary>
        /// Moves the system cursor onto a point or line handle when the pointer is less than 8.5
        /// units from its PointModel, by the distance that GetDistanceBetweenPoints reports.
        /// </summary>
        private void UpdateMouseOverPosition(object sender, MouseEventArgs e)
        {
            PointModel pm = null;
            PipeMiddleLine line = sender as PipeMiddleLine;
            if (line != null) pm = line.PointModel;
            else
            {
                PipeMiddlePoint point = sender as PipeMiddlePoint;
                if (point != null) pm = point.PointModel;
            }
            if (pm != null)
            {
                if (GeometricCalculationHelper.GetDistanceBetweenPoints(new PointModel(e.GetPosition(canvas), PointStatus.IsFree), pm) < 8.5)
                {
                    Point pt = canvas.PointToScreen(pm.GetPoint());
                    System.Windows.Forms.Cursor.Position = new System.Drawing.Point((int)pt.X, (int)pt.Y);
                }
            }

        }


        /// <summary>
        /// Moves a real point handle. With IsDrag the mouse position is snapped, clamped, stored in
        /// Points and used to refit the neighbouring lines; without IsDrag the handle is only
        /// re-centred on its current PointModel. mousePos is changed in place.
        /// </summary>
        private void UpdateMovePoint(PipeMiddlePoint drag, PointModel mousePos, bool IsDrag = true)
        {
            // PointList and Points are index-aligned, so this index addresses both lists and the
            // lines beside the point.
            int index = vm.PointList.IndexOf(drag);
            if (IsDrag)
            {
                if (VmSelectionCanvas.IsOrthogonalMode)
                {
                    if (vm.Points.Count >= 2)
                    {
                        // An end point lines up with its single neighbour: when IsXOverY holds, Y
                        // is copied from the neighbour, giving a horizontal segment; otherwise X
                        // is copied, giving a vertical one.
                        if (index == 0)
                        {
                            if (GeometricCalculationHelper.IsXOverY(vm.Points[index + 1], mousePos))
                            {
                                mousePos.Y = vm.Points[index + 1].Y;
                            }
                            else
                            {
                                mousePos.X = vm.Points[index + 1].X;
                            }
                        }
                        else if (index == vm.Points.Count - 1)
                        {
                            if (GeometricCalculationHelper.IsXOverY(vm.Points[index - 1], mousePos))
                            {
                                mousePos.Y = vm.Points[index - 1].Y;
                            }
                            else
                            {
                                mousePos.X = vm.Points[index - 1].X;
                            }
                        }
                        else
                        {
                            // A middle point lines up with the nearer neighbour (ties go to the
                            // previous one), then also takes the other neighbour's coordinate when
                            // within 30 of that corner. Example: previous (0,0), next (100,100),
                            // mouse (10,80): previous is nearer; if IsXOverY is false X becomes 0,
                            // giving (0,80), which is 20 from corner (0,100), so it becomes
                            // (0,100).
                            if (GeometricCalculationHelper.GetDistanceBetweenPoints(mousePos, vm.Points[index - 1]) <= GeometricCalculationHelper.GetDistanceBetweenPoints(mousePos, vm.Points[index + 1]))
                            {
                                if (GeometricCalculationHelper.IsXOverY(vm.Points[index - 1], mousePos))
                                {
                                    mousePos.Y = vm.Points[index - 1].Y;
                                    if (GeometricCalculationHelper.GetDistanceBetweenPoints(mousePos, new PointModel(vm.Points[index + 1].X, vm.Points[index - 1].Y, PointStatus.IsFree)) < 30)
                                    {
                                        mousePos.X = vm.Points[index + 1].X;
                                    }
                                }
                                else
                                {
                                    mousePos.X = vm.Points[index - 1].X;
                                    if (GeometricCalculationHelper.GetDistanceBetweenPoints(mousePos, new PointModel(vm.Points[index - 1].X, vm.Points[index + 1].Y, PointStatus.IsFree)) < 30)
                                    {
                                        mousePos.Y = vm.Points[index + 1].Y;
                                    }
                                }
                            }
                            else
                            {
                                if (GeometricCalculationHelper.IsXOverY(vm.Points[index + 1], mousePos))
                                {
                                    mousePos.Y = vm.Points[index + 1].Y;
                                    if (GeometricCalculationHelper.GetDistanceBetweenPoints(mousePos, new PointModel(vm.Points[index - 1].X, vm.Points[index + 1].Y, PointStatus.IsFree)) < 30)
                                    {
                                        mousePos.X = vm.Points[index - 1].X;
                                    }
                                }
                                else
                                {
                                    mousePos.X = vm.Points[index + 1].X;
                                    if (GeometricCalculationHelper.GetDistanceBetweenPoints(mousePos, new PointModel(vm.Points[index + 1].X, vm.Points[index - 1].Y, PointStatus.IsFree)) < 30)
                                    {
                                        mousePos.Y = vm.Points[index - 1].Y;
                                    }
                                }
                            }
                        }
                    }
                }
                // Negative coordinates are clamped to 0 after snapping, so a point never leaves
                // the top-left of the canvas.
                if (mousePos.X < 0) mousePos.X = 0;
                if (mousePos.Y < 0) mousePos.Y = 0;
                // A new PointModel replaces the stored one while keeping its status, and the
                // handle is then pointed at it.
                vm.Points[index] = new PointModel(mousePos.GetPoint(), vm.Points[index].PointStatus);
                drag.UpdatePointModel(vm.Points[index], PointType.ScaleRuler);
                vm.UpdateRuler(vm.Points, drag.PointModel);
                Canvas.SetLeft(drag, vm.Points[index].X - drag.Width / 2);
                Canvas.SetTop(drag, vm.Points[index].Y - drag.Height / 2);
                // Refits only the lines touching the moved point: LineList[0] for the first point,
                // LineList[index - 1] for the last, and both for a middle point.
                if (vm.Points.Count >= 2)
                {
                    if (index == 0)
                    {
                        UpdateMoveLine(vm.LineList[index], new PointModel(), false);

                    }
                    else if (index == vm.Points.Count - 1)
                    {
                        UpdateMoveLine(vm.LineList[index - 1], new PointModel(), false);

                    }
                    else
                    {
                        UpdateMoveLine(vm.LineList[index - 1], new PointModel(), false);
                        UpdateMoveLine(vm.LineList[index], new PointModel(), false);
                    }
                }
            }
            else
            {
                // Re-centres the handle on its model without touching Points; UpdateMoveLine uses
                // this path.
                Canvas.SetLeft(drag, drag.PointModel.X - drag.Width / 2);
                Canvas.SetTop(drag, drag.PointModel.Y - drag.Height / 2);
            }

        }

        /// <summary>
        /// Same snapping and clamping as UpdateMovePoint, applied to PreviewPoints and preview
        /// handles. It does not refit preview lines, so callers redraw the preview path themselves.
        /// </summary>
        private void UpdateMovePreviewPoint(PipeMiddlePoint preview, PointModel mousePos, bool IsDrag = true)
        {
            int index = vm.PreviewPointList.IndexOf(preview);
            if (IsDrag)
            {
                if (VmSelectionCanvas.IsOrthogonalMode)
                {
                    if (vm.PreviewPoints.Count >= 2)
                    {
                        if (index == 0)
                        {
                            if (GeometricCalculationHelper.IsXOverY(vm.PreviewPoints[index + 1], mousePos))
                            {
                                mousePos.Y = vm.PreviewPoints[index + 1].Y;
                            }
                            else
                            {
                                mousePos.X = vm.PreviewPoints[index + 1].X;
                            }
                        }
                        else if (index == vm.PreviewPoints.Count - 1)
                        {
                            if (GeometricCalculationHelper.IsXOverY(vm.PreviewPoints[index - 1], mousePos))
                            {
                                mousePos.Y = vm.PreviewPoints[index - 1].Y;
                            }
                            else
                            {
                                mousePos.X = vm.PreviewPoints[index - 1].X;
                            }
                        }
                        else
                        {
                            if (GeometricCalculationHelper.GetDistanceBetweenPoints(mousePos, vm.PreviewPoints[index - 1]) <= GeometricCalculationHelper.GetDistanceBetweenPoints(mousePos, vm.PreviewPoints[index + 1]))
                            {
                                if (GeometricCalculationHelper.IsXOverY(vm.PreviewPoints[index - 1], mousePos))
                                {
                                    mousePos.Y = vm.PreviewPoints[index - 1].Y;
                                    if (GeometricCalculationHelper.GetDistanceBetweenPoints(mousePos, new PointModel(vm.PreviewPoints[index + 1].X, vm.PreviewPoints[index - 1].Y, PointStatus.IsFree)) < 30)
                                    {
                                        mousePos.X = vm.PreviewPoints[index + 1].X;
                                    }
                                }
                                else
                                {
                                    mousePos.X = vm.PreviewPoints[index - 1].X;
                                    if (GeometricCalculationHelper.GetDistanceBetweenPoints(mousePos, new PointModel(vm.PreviewPoints[index - 1].X, vm.PreviewPoints[index + 1].Y, PointStatus.IsFree)) < 30)
                                    {
                                        mousePos.Y = vm.PreviewPoints[index + 1].Y;
                                    }
                                }
                            }
                            else
                            {
                                if (GeometricCalculationHelper.IsXOverY(vm.PreviewPoints[index + 1], mousePos))
                                {
                                    mousePos.Y = vm.PreviewPoints[index + 1].Y;
                                    if (GeometricCalculationHelper.GetDistanceBetweenPoints(mousePos, new PointModel(vm.PreviewPoints[index - 1].X, vm.PreviewPoints[index + 1].Y, PointStatus.IsFree)) < 30)
                                    {
                                        mousePos.X = vm.PreviewPoints[index - 1].X;
                                    }
                                }
                                else
                                {
                                    mousePos.X = vm.PreviewPoints[index + 1].X;
                                    if (GeometricCalculationHelper.GetDistanceBetweenPoints(mousePos, new PointModel(vm.PreviewPoints[index + 1].X, vm.PreviewPoints[index - 1].Y, PointStatus.IsFree)) < 30)
                                    {
                                        mousePos.Y = vm.PreviewPoints[index - 1].Y;
                                    }
                                }
                            }
                        }
                    }
                }
                if (mousePos.X < 0) mousePos.X = 0;
                if (mousePos.Y < 0) mousePos.Y = 0;
                vm.PreviewPoints[index] = new PointModel(mousePos.GetPoint(), vm.PreviewPoints[index].PointStatus);
                preview.UpdatePointModel(vm.PreviewPoints[index], PointType.ScaleRuler);
                vm.UpdateRuler(vm.PreviewPoints, preview.PointModel);
                Canvas.SetLeft(preview, vm.PreviewPoints[index].X - preview.Width / 2);
                Canvas.SetTop(preview, vm.PreviewPoints[index].Y - preview.Height / 2);
            }
            else
            {
                Canvas.SetLeft(preview, preview.PointModel.X - preview.Width / 2);
                Canvas.SetTop(preview, preview.PointModel.Y - preview.Height / 2);
            }
        }

        /// <summary>
        /// Moves the drawing handle. Only the first preview point snaps in orthogonal mode, and it
        /// snaps against the fixed anchor rather than another preview point. The ruler then shows
        /// the anchor-to-cursor length.
        /// </summary>
        private void UpdateMoveDrawingPoint(PipeMiddlePoint drag, PipeMiddlePoint preview, PointModel mousePos)
        {
            int index = vm.PreviewPointList.IndexOf(preview);
            if (VmSelectionCanvas.IsOrthogonalMode)
            {
                if (index == 0)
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
            if (mousePos.X < 0) mousePos.X = 0;
            if (mousePos.Y < 0) mousePos.Y = 0;
            vm.PreviewPoints[index] = new PointModel(mousePos.GetPoint(), vm.PreviewPoints[index].PointStatus);
            preview.UpdatePointModel(vm.PreviewPoints[index], PointType.ScaleRuler);
            vm.UpdateRuler(vm.DraggedMiddlePoint.PointModel, preview.PointModel);
            Canvas.SetLeft(preview, vm.PreviewPoints[index].X - preview.Width / 2);
            Canvas.SetTop(preview, vm.PreviewPoints[index].Y - preview.Height / 2);
        }

        /// <summary>
        /// Moves a real line handle. LineList[index] joins Points[index] and Points[index + 1], so
        /// both end handles are re-centred, the line is refitted, the ruler is updated, and
        /// neighbouring lines are refitted without IsDrag. Without IsDrag the line is only refitted
        /// to its end points.
        /// </summary>
        private void UpdateMoveLine(PipeMiddleLine drag, PointModel mousePos, bool IsDrag = true)
        {
            int index = vm.LineList.IndexOf(drag);
            if (IsDrag)
            {
                if (VmSelectionCanvas.IsOrthogonalMode)
                {
                    // In orthogonal mode the mouse snaps against the line's own PointModel, not
                    // against its end points.
                    if (GeometricCalculationHelper.IsXOverY(drag.PointModel, mousePos))
                    {
                        mousePos.Y = drag.PointModel.Y;
                    }
                    else
                    {
                        mousePos.X = drag.PointModel.X;
                    }
                }
                if (mousePos.X < 0) mousePos.X = 0;
                if (mousePos.Y < 0) mousePos.Y = 0;
                // UpdateOffsetPoint is called once with true and once with false, with the same
                // position both times.
                drag.UpdateOffsetPoint(mousePos, true);
                drag.UpdateOffsetPoint(mousePos, false);

                UpdateMovePoint(vm.PointList[index], new PointModel(), false);
                UpdateMovePoint(vm.PointList[index + 1], new PointModel(), false);

                drag.UpdateLineModel(vm.Points[index], vm.Points[index + 1], PointType.ScaleRuler);
                vm.UpdateRuler(vm.Points[index], vm.Points[index + 1]);
                Canvas.SetLeft(drag, drag.PointModel.X - drag.Width / 2);
                Canvas.SetTop(drag, drag.PointModel.Y - drag.Height / 2);
                // Neighbour refits pass IsDrag false, whose branch calls nothing further, so this
                // recursion never goes deeper than one level.
                if (vm.LineList.Count >= 2)
                {
                    if (index == 0)
                    {
                        UpdateMoveLine(vm.LineList[index + 1], new PointModel(), false);

                    }
                    else if (index == vm.LineList.Count - 1)
                    {
                        UpdateMoveLine(vm.LineList[index - 1], new PointModel(), false);

                    }
                    else
                    {
                        UpdateMoveLine(vm.LineList[index - 1], new PointModel(), false);
                        UpdateMoveLine(vm.LineList[index + 1], new PointModel(), false);
                    }
                }
            }
            else
            {
                drag.UpdateLineModel(vm.Points[index], vm.Points[index + 1], PointType.ScaleRuler);
                Canvas.SetLeft(drag, drag.PointModel.X - drag.Width / 2);
                Canvas.SetTop(drag, drag.PointModel.Y - drag.Height / 2);
            }

        }

        /// <summary>
        /// Preview counterpart of UpdateMoveLine on PreviewLineList and PreviewPoints; it refits
        /// the two end handles and the ruler but leaves neighbouring preview lines alone.
        /// </summary>
        private void UpdateMovePreviewLine(PipeMiddleLine preview, PointModel mousePos, bool IsDrag = true)
        {
            int index = vm.PreviewLineList.IndexOf(preview);
            if (IsDrag)
            {
                if (VmSelectionCanvas.IsOrthogonalMode)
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
                if (mousePos.X < 0) mousePos.X = 0;
                if (mousePos.Y < 0) mousePos.Y = 0;
                preview.UpdateOffsetPoint(mousePos, true);
                preview.UpdateOffsetPoint(mousePos, false);

                UpdateMovePreviewPoint(vm.PreviewPointList[index], new PointModel(), false);
                UpdateMovePreviewPoint(vm.PreviewPointList[index + 1], new PointModel(), false);

                preview.UpdateLineModel(vm.PreviewPoints[index], vm.PreviewPoints[index + 1], PointType.ScaleRuler);
                vm.UpdateRuler(vm.PreviewPoints[index], vm.PreviewPoints[index + 1]);
                Canvas.SetLeft(preview, preview.PointModel.X - preview.Width / 2);
                Canvas.SetTop(preview, preview.PointModel.Y - preview.Height / 2);
            }
            else
            {
                preview.UpdateLineModel(vm.PreviewPoints[index], vm.PreviewPoints[index + 1], PointType.ScaleRuler);
                Canvas.SetLeft(preview, preview.PointModel.X - preview.Width / 2);
                Canvas.SetTop(preview, preview.PointModel.Y - preview.Height / 2);
            }
        }

        #endregion 辅助方法
    }
}
