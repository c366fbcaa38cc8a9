/*
 * Shows one pipe as a polyline on a canvas and lets the user edit it: drag bend points or whole
 * segments, draw new segments point by point, insert, lock or delete points from a context menu,
 * and type exact lengths into a ruler. The DataContext must be a DeviceVmPipe, which is wrapped in
 * a VmDevicePipe whose point, line and preview lists and path geometries this control fills and
 * empties. Changes arrive through the model's Points, PreviewPoints, IsSelected and
 * m_OrthogonalRegionPoint notifications and through each PointModel's MovePoint event. These
 * trigger the rebuild methods UpdateCircles, UpdatePreviewCircles and DrawPathLine. A first press
 * on a handle picks it and creates a preview copy that captures the mouse, and a second press
 * commits the preview's position and resets through InitControls. PointList is kept index-aligned
 * with Points and LineList[i] spans Points[i] to Points[i+1], and most of the index arithmetic
 * below relies on that.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace VRFSelector.View.SelectionCanvasControls.Controls.Device
{
    using VRFCommon;
    using VRFCommon.Enum;
    using VRFSelectionCanvas;
    using VRFSelectionCanvas.Enum;
    using VRFSelectionCanvas.Helpers;
    using VRFSelectionCanvas.Model;
    using VRFSelector.Common;
    using VRFSelector.Model;
    using VRFSelector.View.SelectionCanvasControls.ViewModel;

    /// <summary>
    /// Fan coil device pipe
    /// </summary>
    public partial class DevicePipe : UserControl
    {
        /// <summary>
        /// The device pipe viewmodel
        /// </summary>
        private VmDevicePipe vm;

        /// <summary>
        /// User interface configuration viewmodel
        /// </summary>
        private VmCanvasUISetting VmCanvasUI;

        /// <summary>
        /// Initializes a new instance of the <see cref="DevicePipe"/> class.
        /// </summary>
        public DevicePipe()
        {
            this.InitializeComponent();
            // The singleton returned by GetInstance supplies CanvasUISetting.PointFreeColor.Size,
            // which sets the size of every point and line control this class creates.
            this.VmCanvasUI = VmCanvasUISetting.GetInstance();
            // Subscribing in the constructor rather than in Loaded builds vm as soon as a
            // DeviceVmPipe is assigned, and every later DataContext change builds a new
            // VmDevicePipe.
            this.DataContextChanged += this.DevicePipe_DataContextChanged;
        }

        /// <summary>
        /// Handles the Loaded event of the UserControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void UserControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // LanguageHelper.GetElement is given the whole control here, and PipeMenu_Opened
            // passes it the context menu in the same way.
            LanguageHelper.GetElement(this);

            // 預覽點擷取滑鼠
            if (this.vm.PreviewDraggedMiddlePoint != null)
            {
                // When the control loads while a preview point already exists, as after
                // UpdateDrawingCircles(true) ran from the DataContext handler, the preview takes
                // mouse capture so moves reach Ellipse_MouseMove, and the ruler gets focus so a
                // typed length can be entered straight away.
                this.vm.PreviewDraggedMiddlePoint.CaptureMouse();
                this.Ruler.GetFocusStatus();
            }
        }

        /// <summary>
        /// Handles the DataContextChanged event of the DevicePipe control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private void DevicePipe_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Only a DeviceVmPipe is handled; any other DataContext value leaves vm and the inner
            // canvas's data context unchanged.
            if (this.DataContext is DeviceVmPipe newDevicePipe)
            {
                this.vm = new VmDevicePipe(newDevicePipe);
                // The inner canvas binds to the VmDevicePipe wrapper rather than to the model, so
                // XAML bindings see the wrapper's geometries and flags such as IsShowTick.
                this.canvas.DataContext = this.vm;

                // 線條無座標則執行已選擇邏輯
                // 線條有座標則執行繪圖邏輯
                if (newDevicePipe.Points != null)
                {
                    // 更新座標
                    this.UpdatePoints();
                    // RecoveryControls rebuilds the handles from Points, and UpdateCircles only
                    // creates them for a selected pipe. For an unselected pipe, ClearControls then
                    // also removes preview items and connection lines and hides the tick.
                    this.RecoveryControls();

                    if (!newDevicePipe.IsSelected)
                    {
                        this.ClearControls();
                    }
                }

                // A pipe with exactly one real point and exactly one preview point is treated as a
                // pipe whose drawing is starting. The last handle becomes the anchor and a free
                // preview point follows the mouse. In every other case the preview controls are
                // rebuilt from PreviewPoints as they stand. The null checks make this test safe to
                // run even when Points was null above.
                if (this.vm.m_DeviceVmPipe.Points != null && this.vm.m_DeviceVmPipe.Points.Count == 1 &&
                    this.vm.m_DeviceVmPipe.PreviewPoints != null && this.vm.m_DeviceVmPipe.PreviewPoints.Count == 1)
                {
                    this.UpdateDrawingCircles(true);
                }
                else
                {
                    this.UpdatePreviewCircles();
                }

                // The handler is attached after the initial build, so only later changes on the
                // model trigger the rebuilds in M_DeviceVmPipe_PropertyChanged.
                this.vm.m_DeviceVmPipe.PropertyChanged += this.M_DeviceVmPipe_PropertyChanged;
            }
        }

        /// <summary>
        /// Handles the <see cref="E:PropertyChanged" /> event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void M_DeviceVmPipe_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Branches are chosen by comparing PropertyName strings, so a property renamed on
            // DeviceVmPipe would stop its branch from running without any error.
            if (sender is DeviceVmPipe vmPipe)
            {
                // 更改座標
                if (e.PropertyName == "Points")
                {
                    // 更新座標
                    if (vmPipe.Points != null)
                    {
                        // A replaced Points collection needs MovePoint and CollectionChanged
                        // handlers before the handles are rebuilt from it. A null collection
                        // leaves the existing controls in place.
                        this.UpdatePoints();
                        this.RecoveryControls();

                        if (!vmPipe.IsSelected)
                        {
                            this.ClearControls();
                        }
                    }
                }

                // 預覽座標
                else if (e.PropertyName == "PreviewPoints")
                {
                    // 更新座標
                    if (this.vm.m_DeviceVmPipe.Points != null && this.vm.m_DeviceVmPipe.Points.Count == 1 &&
                        this.vm.m_DeviceVmPipe.PreviewPoints != null && this.vm.m_DeviceVmPipe.PreviewPoints.Count == 1)
                    {
                        // This is the same test as in the DataContext handler: one real point plus
                        // one preview point starts drawing mode, and anything else rebuilds the
                        // preview controls.
                        this.UpdateDrawingCircles(true);
                    }
                    else
                    {
                        this.UpdatePreviewCircles();
                    }
                }

                // 產品選擇
                else if (e.PropertyName == "IsSelected")
                {
                    // Selecting rebuilds the handles. Deselecting removes every handle and preview
                    // control but leaves LineGeometry untouched, so the pipe's path stays visible.
                    if (vmPipe.IsSelected)
                    {
                        this.RecoveryControls();
                    }
                    else
                    {
                        this.ClearControls();
                    }
                }

                else if (e.PropertyName == "m_OrthogonalRegionPoint")
                {
                    if (this.vm.m_DeviceVmPipe.m_OrthogonalRegionPoint != null)
                    {
                        // A non-null region point shows the orthogonal guide canvas and moves
                        // OrthoGrid to that point's canvas coordinates, and null collapses the
                        // guide.
                        this.OrthogonalRegionCanvas.Visibility = Visibility.Visible;
                        Canvas.SetLeft(this.OrthoGrid, this.vm.m_DeviceVmPipe.m_OrthogonalRegionPoint.X);
                        Canvas.SetTop(this.OrthoGrid, this.vm.m_DeviceVmPipe.m_OrthogonalRegionPoint.Y);
                    } 
                    else
                    {
                        this.OrthogonalRegionCanvas.Visibility = Visibility.Collapsed;
                    }

                }
            }
        }

        /// <summary>
        /// Updates the points.
        /// </summary>
        private void UpdatePoints()
        {
            // Detaching before attaching keeps Pm_MovePoint from being attached twice to the same
            // point when UpdatePoints runs again on the same collection.
            foreach (PointModel item in this.vm.m_DeviceVmPipe.Points)
            {
                item.MovePoint -= this.Pm_MovePoint;
            }

            // CollectionChanged keeps the MovePoint subscriptions in step with later inserts and
            // removals and redraws the path after each change.
            this.vm.m_DeviceVmPipe.Points.CollectionChanged += this.Points_CollectionChanged;

            foreach (PointModel item in this.vm.m_DeviceVmPipe.Points)
            {
                item.MovePoint += this.Pm_MovePoint;
            }
        }

        /// <summary>
        /// Handles the <see cref="E:CollectionChanged" /> event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Collections.Specialized.NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        private void Points_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Removed points lose their MovePoint handler, so moves on models that left the pipe
            // no longer redraw it. A Reset notification carries no OldItems, so nothing is
            // detached in that case.
            if (e.OldItems != null)
            {
                foreach (var item in e.OldItems)
                {
                    if (item is PointModel pm)
                    {
                        pm.MovePoint -= this.Pm_MovePoint;
                    }
                }
            }

            // Added points get the handler so their moves reposition handles and lines. Items that
            // are not PointModel are skipped.
            if (e.NewItems != null)
            {
                foreach (var item in e.NewItems)
                {
                    if (item is PointModel pm)
                    {
                        pm.MovePoint += this.Pm_MovePoint;
                    }
                }
            }

            // Only the path geometry is redrawn here. The handle controls are rebuilt separately
            // by callers such as UpdateCircles.
            this.DrawPathLine();
        }

        /// <summary>
        /// Initialization of geometric controls (including UI)
        /// </summary>
        private void InitControls()
        {
            // vm
            this.vm.UpdatePreviewControls(false);
            // InitControls runs after a drag or draw is committed or abandoned. vm first gets
            // UpdatePreviewControls(false) and UpdateDisplacementPoints, and only then does the
            // view rebuild. The order matters because UpdateCircles and UpdatePreviewCircles read
            // the preview and displacement data those calls leave behind.
            this.vm.UpdateDisplacementPoints();

            // View
            this.UpdateCircles();
            // UpdateCircles starts with ClearControls, which also removes preview controls, so
            // UpdatePreviewCircles must run after it to bring the preview back.
            this.UpdatePreviewCircles();
        }

        /// <summary>
        /// Clear geometric control
        /// </summary>
        private void ClearControls()
        {
            // Content is cast to Canvas, so a XAML root of another type would throw
            // InvalidCastException here and in the other methods that use the same cast.
            var currentCanvas = (Canvas)this.Content;

            // Clean up points
            foreach (var item in this.vm.PointList)
            {
                // Every handler attached when a handle was created is detached before removal, so
                // a removed handle that still lives in memory cannot call back into this control.
                item.MouseLeftButtonDown -= this.Ellipse_MouseLeftButtonDown;
                item.MouseMove -= this.Ellipse_MouseMove;
                item.MouseLeftButtonUp -= this.Ellipse_MouseLeftButtonUp;
                item.PreviewMouseRightButtonDown -= this.canvas_PreviewMouseRightButtonDown;
                item.MouseEnter -= this.Point_Line_MouseEnter;
                item.MouseLeave -= this.Point_Line_MouseLeave;
                currentCanvas.Children.Remove(item);
            }

            // PointList is emptied so it again matches an empty canvas. UpdateCircles, which calls
            // this first, then builds its handles from nothing.
            this.vm.PointList.Clear();

            // Clean up lines
            foreach (var item in this.vm.LineList)
            {
                item.MouseLeftButtonDown -= this.Line_MouseLeftButtonDown;
                item.MouseMove -= this.Line_MouseMove;
                item.MouseLeftButtonUp -= this.Line_MouseLeftButtonUp;
                item.PreviewMouseRightButtonDown -= this.canvas_PreviewMouseRightButtonDown;
                item.MouseEnter -= this.Point_Line_MouseEnter;
                item.MouseLeave -= this.Point_Line_MouseLeave;
                currentCanvas.Children.Remove(item);
            }

            this.vm.LineList.Clear();

            // Clean Up Auxiliary Lines
            foreach (var item in this.vm.ConnectPointLineList)
            {
                // These are the auxiliary lines DrawPathLine adds from a connected end to the
                // connected item's virtual display point, and they exist only for a selected pipe.
                currentCanvas.Children.Remove(item);
            }

            this.vm.ConnectPointLineList.Clear();

            // Clean Preview Points
            foreach (var item in this.vm.PreviewPointList)
            {
                // Preview points and preview lines are removed as well, so a cleared pipe shows no
                // leftover preview segment.
                currentCanvas.Children.Remove(item);
            }

            this.vm.PreviewPointList.Clear();

            // Clean preview lines
            foreach (var item in this.vm.PreviewLineList)
            {
                currentCanvas.Children.Remove(item);
            }

            this.vm.PreviewLineList.Clear();

            // IsShowTick, which Point_Line_MouseEnter sets, is turned off because no handle
            // remains under the mouse.
            this.vm.IsShowTick = false;
        }

        /// <summary>
        /// Recovery of geometric controls (including UI)
        /// </summary>
        private void RecoveryControls()
        {
            // Recovery only needs UpdateCircles. That method clears first, so repeated calls do
            // not duplicate handles on the canvas.
            this.UpdateCircles();
        }

        /// <summary>
        /// Updates the line model and the controls while drawing
        /// </summary>
        /// <param name="IsFirst">Whether the drawing is just starting</param>
        private void UpdateDrawingCircles(bool IsFirst)
        {
            // With IsFirst true, drawing starts from the pipe's last handle by creating one free
            // preview point. With false, the preview's position is committed as a new real point
            // and segment, and the preview is relinked to the new last handle. Both paths then
            // refresh the path, the preview data and the displacement path.
            var currentCanvas = (Canvas)this.Content;

            // Create the starting preview point
            if (IsFirst)
            {
                // 1. Set the last point of the pipe to wait for the drawing position
                this.vm.DraggedMiddlePoint = this.vm.PointList.Last();
                // This IsDrawing status on the anchor is what the switch in
                // Ellipse_MouseLeftButtonDown tests to restart drawing. PointList.Last() throws if
                // the list is empty, so this path needs a selected pipe with at least one handle
                // built.
                this.vm.DraggedMiddlePoint.PointModel.PointStatus = PointStatus.IsDrawing;

                // 2. Produce points in the control, and associated events 
                this.vm.UpdatePreviewPoints(true, -1, -1);
                // The preview control wraps PreviewPoints[0], which UpdatePreviewPoints(true, -1,
                // -1) has just produced. Each control is centred on its model by subtracting half
                // its size; for example, a control 10 wide over X = 100 gets Left = 95.
                PipeMiddlePoint newPipeMiddlePoint = new PipeMiddlePoint(this.vm.m_DeviceVmPipe.PreviewPoints[0], this.VmCanvasUI.CanvasUISetting.PointFreeColor.Size, PointType.FreePoint);
                Canvas.SetLeft(newPipeMiddlePoint, newPipeMiddlePoint.PointModel.X - newPipeMiddlePoint.Width / 2);
                Canvas.SetTop(newPipeMiddlePoint, newPipeMiddlePoint.PointModel.Y - newPipeMiddlePoint.Height / 2);
                newPipeMiddlePoint.MouseLeftButtonDown += this.Ellipse_MouseLeftButtonDown;
                newPipeMiddlePoint.MouseMove += this.Ellipse_MouseMove;
                newPipeMiddlePoint.MouseLeftButtonUp += this.Ellipse_MouseLeftButtonUp;
                newPipeMiddlePoint.MouseEnter += this.Point_Line_MouseEnter;
                newPipeMiddlePoint.MouseLeave += this.Point_Line_MouseLeave;
                // Only the drawing preview listens for LostMouseCapture, so losing capture
                // mid-draw ends drawing mode through Ellipse_LostMouseCapture. The preview gets no
                // right-button handler.
                newPipeMiddlePoint.LostMouseCapture += this.Ellipse_LostMouseCapture;
                this.vm.PreviewPointList.Add(newPipeMiddlePoint);
                // The preview handle goes into both PreviewPointList and the canvas, so
                // UpdatePreviewCircles and ClearControls can find and remove it later.
                currentCanvas.Children.Add(newPipeMiddlePoint);

                // 3. Set the dragged preview point
                this.vm.PreviewDraggedMiddlePoint = this.vm.PreviewPointList[0];

                // 4. Link the preview point to the last actual point
                this.vm.PreviewDraggedMiddlePoint.OriginPipeMiddlePoint = this.vm.PointList.Last();

            } 

            // Create the next point control
            else
            {
                // 1. Add a new point to the line model
                PointModel newPoint = this.vm.PreviewDraggedMiddlePoint.PointModel.Copy();
                // The new real point copies the preview's current model. Adding it to Points
                // raises CollectionChanged, which also redraws the path.
                newPoint.MovePoint += this.Pm_MovePoint;
                this.vm.m_DeviceVmPipe.Points.Add(newPoint);

                // 2. Add a point controller and add associated events to it
                PipeMiddlePoint newPipeMiddlePoint = new PipeMiddlePoint(newPoint, this.VmCanvasUI.CanvasUISetting.PointFreeColor.Size, PointType.FreePoint);
                Canvas.SetLeft(newPipeMiddlePoint, newPipeMiddlePoint.PointModel.X - newPipeMiddlePoint.Width / 2);
                Canvas.SetTop(newPipeMiddlePoint, newPipeMiddlePoint.PointModel.Y - newPipeMiddlePoint.Height / 2);
                newPipeMiddlePoint.MouseLeftButtonDown += this.Ellipse_MouseLeftButtonDown;
                newPipeMiddlePoint.MouseMove += this.Ellipse_MouseMove;
                newPipeMiddlePoint.MouseLeftButtonUp += this.Ellipse_MouseLeftButtonUp;
                newPipeMiddlePoint.PreviewMouseRightButtonDown += this.canvas_PreviewMouseRightButtonDown;
                newPipeMiddlePoint.MouseEnter += this.Point_Line_MouseEnter;
                newPipeMiddlePoint.MouseLeave += this.Point_Line_MouseLeave;
                // The handle is appended right after its model was appended to Points, which keeps
                // PointList[i] matched with Points[i].
                this.vm.PointList.Add(newPipeMiddlePoint);

                currentCanvas.Children.Add(newPipeMiddlePoint);

                // 3. Add line control
                PipeMiddleLine newPipeMiddleLine = new PipeMiddleLine(this.vm.DraggedMiddlePoint.PointModel, newPoint, this.VmCanvasUI.CanvasUISetting.PointFreeColor.Size, PointType.FreePoint);
                // The new segment joins the anchor held in DraggedMiddlePoint to the new point and
                // is centred on the line's own PointModel. Appending it to LineList keeps line i
                // between points i and i+1 as long as the anchor is the previous last point.
                Canvas.SetLeft(newPipeMiddleLine, newPipeMiddleLine.PointModel.X - newPipeMiddleLine.Width / 2);
                Canvas.SetTop(newPipeMiddleLine, newPipeMiddleLine.PointModel.Y - newPipeMiddleLine.Height / 2);
                newPipeMiddleLine.MouseLeftButtonDown += this.Line_MouseLeftButtonDown;
                newPipeMiddleLine.MouseMove += this.Line_MouseMove;
                newPipeMiddleLine.MouseLeftButtonUp += this.Line_MouseLeftButtonUp;
                newPipeMiddleLine.PreviewMouseRightButtonDown += this.canvas_PreviewMouseRightButtonDown;
                newPipeMiddleLine.MouseEnter += this.Point_Line_MouseEnter;
                newPipeMiddleLine.MouseLeave += this.Point_Line_MouseLeave;
                this.vm.LineList.Add(newPipeMiddleLine);

                // The line control is added to the same canvas as the point handles.
                currentCanvas.Children.Add(newPipeMiddleLine);

                // 4. Link the preview point to the new last point
                this.vm.PreviewDraggedMiddlePoint.OriginPipeMiddlePoint = this.vm.PointList.Last();
            }

            // Update path line
            this.DrawPathLine();

            // Update preview controls
            this.vm.UpdatePreviewControls(true);

            // Update displacement model
            this.vm.UpdateDisplacementPoints();
            // The displacement path is redrawn only after UpdateDisplacementPoints has recomputed
            // its points from the grown pipe. Drawing it earlier would show the previous shape.
            this.DrawDisplacementPathLine();
        }

        /// <summary>
        /// Moves the point and line controls when a point model moves
        /// </summary>
        /// <param name="movePt">The moving point.</param>
        /// <param name="IsOnlyDrawLine">Whether only the path line is redrawn</param>
        private void Pm_MovePoint(PointModel movePt, bool IsOnlyDrawLine)
        {
            // With IsOnlyDrawLine false, the moved point's handle and the one or two lines
            // touching it are repositioned. In both cases the path geometry is redrawn afterwards.
            if (!IsOnlyDrawLine)
            {
                int PointIndex = this.vm.m_DeviceVmPipe.Points.IndexOf(movePt);

                // Handles exist only while the pipe is selected, so these count checks skip all
                // control updates for an unselected pipe.
                if (this.vm.PointList.Count > 0)
                {
                    this.UpdateMovePoint(this.vm.PointList[PointIndex], movePt, IsDrag: false);
                }
                
                if (this.vm.LineList.Count > 0)
                {
                    if (PointIndex > 0)
                    {
                        // An empty PointModel with IsDrag false makes UpdateMoveLine ignore the
                        // position and re-read the line's ends from Points.
                        this.UpdateMoveLine(this.vm.LineList[PointIndex - 1], new PointModel(), IsDrag: false);
                    }

                    if (PointIndex < this.vm.LineList.Count)
                    {
                        this.UpdateMoveLine(this.vm.LineList[PointIndex], new PointModel(), IsDrag: false);
                    } 
                }
            }
            
            this.DrawPathLine();
        }

        /// <summary>
        /// Rebuilds the point and line controls
        /// </summary>
        private void UpdateCircles()
        {
            // The same cast to Canvas as in ClearControls is used, and the method then rebuilds
            // every handle from scratch, so it can be called after any change to Points.
            var currentCanvas = (Canvas)this.Content;

            this.ClearControls();

            // Initial Geometry
            var vmCanvas = VmCanvasUISetting.GetInstance();

            // A null Points collection leaves no handles. The path is drawn for selected and
            // unselected pipes alike, but handles only for selected ones.
            if (this.vm.m_DeviceVmPipe.Points != null)
            {

                this.DrawPathLine();

                if (this.vm.m_DeviceVmPipe.IsSelected)
                {
                    // Segments need at least two points. With n points, n - 1 line controls are
                    // built, and line i - 1 spans Points[i - 1] to Points[i].
                    if (this.vm.m_DeviceVmPipe.Points.Count >= 2)
                    {
                        for (int i = 1; i < this.vm.m_DeviceVmPipe.Points.Count; i++)
                        {
                            PipeMiddleLine newPipeMiddleLine = new PipeMiddleLine(this.vm.m_DeviceVmPipe.Points[i - 1], this.vm.m_DeviceVmPipe.Points[i], this.VmCanvasUI.CanvasUISetting.PointFreeColor.Size, PointType.FreePoint);
                            Canvas.SetLeft(newPipeMiddleLine, newPipeMiddleLine.PointModel.X - newPipeMiddleLine.Width / 2);
                            Canvas.SetTop(newPipeMiddleLine, newPipeMiddleLine.PointModel.Y - newPipeMiddleLine.Height / 2);
                            newPipeMiddleLine.MouseLeftButtonDown += this.Line_MouseLeftButtonDown;
                            newPipeMiddleLine.MouseMove += this.Line_MouseMove;
                            newPipeMiddleLine.MouseLeftButtonUp += this.Line_MouseLeftButtonUp;
                            newPipeMiddleLine.PreviewMouseRightButtonDown += this.canvas_PreviewMouseRightButtonDown;
                            newPipeMiddleLine.MouseEnter += this.Point_Line_MouseEnter;
                            newPipeMiddleLine.MouseLeave += this.Point_Line_MouseLeave;
                            this.vm.LineList.Add(newPipeMiddleLine);
                            currentCanvas.Children.Add(newPipeMiddleLine);
                        }
                    }

                    // When the handle count already equals the point count, the existing handles
                    // are re-pointed at the models and re-added to the canvas. Otherwise new
                    // handles are created.
                    if (this.vm.m_DeviceVmPipe.Points.Count == this.vm.PointList.Count)
                    {
                        for (int i = 0; i < this.vm.m_DeviceVmPipe.Points.Count; i++)
                        {
                            PointModel pm = this.vm.m_DeviceVmPipe.Points[i];
                            PipeMiddlePoint pipeMiddlePoint = this.vm.PointList[i];
                            pipeMiddlePoint.UpdatePointModel(pm, PointType.FreePoint);
                            Canvas.SetLeft(pipeMiddlePoint, pm.X - pipeMiddlePoint.Width / 2);
                            Canvas.SetTop(pipeMiddlePoint, pm.Y - pipeMiddlePoint.Height / 2);
                            currentCanvas.Children.Add(pipeMiddlePoint);
                        }
                    }
                    else
                    {
                        // Each point gets a new handle sized from the UI setting, centred on the
                        // point and given the full set of mouse handlers. It is appended so that
                        // PointList[i] matches Points[i].
                        foreach (var item in this.vm.m_DeviceVmPipe.Points)
                        {
                            PipeMiddlePoint newPipeMiddlePoint = new PipeMiddlePoint(item, this.VmCanvasUI.CanvasUISetting.PointFreeColor.Size, PointType.FreePoint);
                            newPipeMiddlePoint.ReSetPipeSeize(vmCanvas.CanvasUISetting.PointFreeColor.Size);
                            Canvas.SetLeft(newPipeMiddlePoint, item.X - newPipeMiddlePoint.Width / 2);
                            Canvas.SetTop(newPipeMiddlePoint, item.Y - newPipeMiddlePoint.Height / 2);
                            newPipeMiddlePoint.MouseLeftButtonDown += this.Ellipse_MouseLeftButtonDown;
                            newPipeMiddlePoint.MouseMove += this.Ellipse_MouseMove;
                            newPipeMiddlePoint.MouseLeftButtonUp += this.Ellipse_MouseLeftButtonUp;
                            newPipeMiddlePoint.PreviewMouseRightButtonDown += this.canvas_PreviewMouseRightButtonDown;
                            newPipeMiddlePoint.MouseEnter += this.Point_Line_MouseEnter;
                            newPipeMiddlePoint.MouseLeave += this.Point_Line_MouseLeave;
                            this.vm.PointList.Add(newPipeMiddlePoint);
                            currentCanvas.Children.Add(newPipeMiddlePoint);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the preview point and line controls from the preview points
        /// </summary>
        private void UpdatePreviewCircles()
        {
            // Unlike ClearControls, only preview controls are removed here and the real handles
            // stay, so this can run in the middle of a point or line drag.
            var currentCanvas = (Canvas)this.Content;

            // Clean preview points
            foreach (var item in this.vm.PreviewPointList)
            {
                item.MouseLeftButtonDown -= this.Ellipse_MouseLeftButtonDown;
                item.MouseMove -= this.Ellipse_MouseMove;
                item.MouseLeftButtonUp -= this.Ellipse_MouseLeftButtonUp;
                item.PreviewMouseRightButtonDown -= this.canvas_PreviewMouseRightButtonDown;
                item.MouseEnter -= this.Point_Line_MouseEnter;
                item.MouseLeave -= this.Point_Line_MouseLeave;
                currentCanvas.Children.Remove(item);
            }

            this.vm.PreviewPointList.Clear();

            // Clean preview lines
            foreach (var item in this.vm.PreviewLineList)
            {
                item.MouseLeftButtonDown -= this.Line_MouseLeftButtonDown;
                item.MouseMove -= this.Line_MouseMove;
                item.MouseLeftButtonUp -= this.Line_MouseLeftButtonUp;
                item.PreviewMouseRightButtonDown -= this.canvas_PreviewMouseRightButtonDown;
                item.MouseEnter -= this.Point_Line_MouseEnter;
                item.MouseLeave -= this.Point_Line_MouseLeave;
                currentCanvas.Children.Remove(item);
            }

            this.vm.PreviewLineList.Clear();

            // Preview and displacement paths are drawn whenever PreviewPoints exists, but preview
            // handles are created only for a selected pipe.
            if (this.vm.m_DeviceVmPipe.PreviewPoints != null)
            {
                this.DrawPreviewPathLine();
                this.DrawDisplacementPathLine();

                if (this.vm.m_DeviceVmPipe.IsSelected)
                {
                    // PreviewPointList[i] mirrors PreviewPoints[i]. Ellipse_MouseLeftButtonDown
                    // later takes the edit copy from this list by PreviewIndex.
                    foreach (var item in this.vm.m_DeviceVmPipe.PreviewPoints)
                    {
                        PipeMiddlePoint newPipeMiddlePoint = new PipeMiddlePoint(item, this.VmCanvasUI.CanvasUISetting.PointFreeColor.Size, PointType.FreePoint);
                        Canvas.SetLeft(newPipeMiddlePoint, item.X - newPipeMiddlePoint.Width / 2);
                        Canvas.SetTop(newPipeMiddlePoint, item.Y - newPipeMiddlePoint.Height / 2);
                        newPipeMiddlePoint.MouseLeftButtonDown += this.Ellipse_MouseLeftButtonDown;
                        newPipeMiddlePoint.MouseMove += this.Ellipse_MouseMove;
                        newPipeMiddlePoint.MouseLeftButtonUp += this.Ellipse_MouseLeftButtonUp;
                        newPipeMiddlePoint.MouseEnter += this.Point_Line_MouseEnter;
                        newPipeMiddlePoint.MouseLeave += this.Point_Line_MouseLeave;
                        this.vm.PreviewPointList.Add(newPipeMiddlePoint);
                        currentCanvas.Children.Add(newPipeMiddlePoint);
                    }

                    // As with real segments, n preview points give n - 1 preview lines, and
                    // PreviewLineList[i] spans PreviewPoints[i] to PreviewPoints[i + 1].
                    // Line_MouseLeftButtonDown indexes this list by PreviewIndex.
                    if (this.vm.m_DeviceVmPipe.PreviewPoints.Count >= 2)
                    {
                        for (int i = 1; i < this.vm.m_DeviceVmPipe.PreviewPoints.Count; i++)
                        {
                            PipeMiddleLine newPipeMiddleLine = new PipeMiddleLine(
                                this.vm.m_DeviceVmPipe.PreviewPoints[i - 1], this.vm.m_DeviceVmPipe.PreviewPoints[i], this.VmCanvasUI.CanvasUISetting.PointFreeColor.Size, PointType.FreePoint);
                            Canvas.SetLeft(newPipeMiddleLine, newPipeMiddleLine.PointModel.X - newPipeMiddleLine.Width / 2);
                            Canvas.SetTop(newPipeMiddleLine, newPipeMiddleLine.PointModel.Y - newPipeMiddleLine.Height / 2);
                            newPipeMiddleLine.MouseLeftButtonDown += this.Line_MouseLeftButtonDown;
                            newPipeMiddleLine.MouseMove += this.Line_MouseMove;
                            newPipeMiddleLine.MouseLeftButtonUp += this.Line_MouseLeftButtonUp;
                            newPipeMiddleLine.MouseEnter += this.Point_Line_MouseEnter;
                            newPipeMiddleLine.MouseLeave += this.Point_Line_MouseLeave;
                            this.vm.PreviewLineList.Add(newPipeMiddleLine);
                            currentCanvas.Children.Add(newPipeMiddleLine);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws the path line
        /// </summary>
        private void DrawPathLine()
        {
            // Empty line model
            this.vm.LineGeometry.Figures.Clear();

            // Connection lines are rebuilt on every redraw, so the previous ones are unhooked and
            // taken off the inner canvas first.
            foreach (var item in this.vm.ConnectPointLineList)
            {
                item.MouseLeftButtonDown -= this.Line_MouseLeftButtonDown;
                item.MouseMove -= this.Line_MouseMove;
                item.MouseLeftButtonUp -= this.Line_MouseLeftButtonUp;
                item.PreviewMouseRightButtonDown -= this.canvas_PreviewMouseRightButtonDown;
                item.MouseEnter -= this.Point_Line_MouseEnter;
                item.MouseLeave -= this.Point_Line_MouseLeave;
                this.canvas.Children.Remove(item);
            }

            // The list is emptied before new connection lines may be added below.
            this.vm.ConnectPointLineList.Clear();

            // Show Line
            if (this.vm.m_DeviceVmPipe.Points.Count > 0)
            {
                // Copy list
                ObservableCollection<PointModel> drawPointList = new ObservableCollection<PointModel>(this.vm.m_DeviceVmPipe.Points);

                // Add information of connection points
                if (drawPointList[0].IsPointConnected)
                {
                    // Show the connection line when selected
                    if (this.vm.m_DeviceVmPipe.IsSelected)
                    {
                        // Auxiliary connection line
                        PipeMiddleLine connectLine = new PipeMiddleLine(
                            drawPointList[0].m_ConnectedPoint.m_VirtualDisplayPoint,
                            drawPointList[0], this.VmCanvasUI.CanvasUISetting.PointFreeColor.Size, PointType.FreePoint);
                        // For a selected pipe whose first point is connected, an extra line
                        // control runs from the connected point's m_VirtualDisplayPoint to the
                        // first point. It takes the same mouse handlers as an ordinary segment.
                        Canvas.SetLeft(connectLine, connectLine.PointModel.X - connectLine.Width / 2);
                        Canvas.SetTop(connectLine, connectLine.PointModel.Y - connectLine.Height / 2);
                        connectLine.MouseLeftButtonDown += this.Line_MouseLeftButtonDown;
                        connectLine.MouseMove += this.Line_MouseMove;
                        connectLine.MouseLeftButtonUp += this.Line_MouseLeftButtonUp;
                        connectLine.PreviewMouseRightButtonDown += this.canvas_PreviewMouseRightButtonDown;
                        connectLine.MouseEnter += this.Point_Line_MouseEnter;
                        connectLine.MouseLeave += this.Point_Line_MouseLeave;
                        this.vm.ConnectPointLineList.Add(connectLine);
                        this.canvas.Children.Add(connectLine);
                    }
                    // The virtual display point is prepended whether or not the pipe is selected,
                    // so the drawn path reaches the connected item. Only the copy grows; Points
                    // itself is unchanged.
                    drawPointList.Insert(0, drawPointList[0].m_ConnectedPoint.m_VirtualDisplayPoint);
                }

                // The end is checked only with two or more points, because with a single point the
                // first and last points are the same model and its connection was already added at
                // the front. drawPointList.Last() is still the model's last point because
                // additions so far were only at the front.
                if ((this.vm.m_DeviceVmPipe.Points.Count >= 2) && drawPointList.Last().IsPointConnected)
                {
                    // Show the connection line when selected
                    if (this.vm.m_DeviceVmPipe.IsSelected)
                    {
                        // Auxiliary connection line
                        PipeMiddleLine connectLine = new PipeMiddleLine(
                            drawPointList.Last().m_ConnectedPoint.m_VirtualDisplayPoint,
                            drawPointList.Last(), this.VmCanvasUI.CanvasUISetting.PointFreeColor.Size, PointType.FreePoint);
                        Canvas.SetLeft(connectLine, connectLine.PointModel.X - connectLine.Width / 2);
                        Canvas.SetTop(connectLine, connectLine.PointModel.Y - connectLine.Height / 2);
                        connectLine.MouseLeftButtonDown += this.Line_MouseLeftButtonDown;
                        connectLine.MouseMove += this.Line_MouseMove;
                        connectLine.MouseLeftButtonUp += this.Line_MouseLeftButtonUp;
                        connectLine.PreviewMouseRightButtonDown += this.canvas_PreviewMouseRightButtonDown;
                        connectLine.MouseEnter += this.Point_Line_MouseEnter;
                        connectLine.MouseLeave += this.Point_Line_MouseLeave;
                        this.vm.ConnectPointLineList.Add(connectLine);
                        this.canvas.Children.Add(connectLine);
                    }
                    // Appending the end's virtual display point means a 3-point pipe connected at
                    // both ends draws 5 vertices and 4 segments.
                    drawPointList.Add(drawPointList.Last().m_ConnectedPoint.m_VirtualDisplayPoint);
                }

                // Create the path point by point
                PathFigure lineFigure = new PathFigure
                {
                    IsFilled = false,
                    IsClosed = false
                };
                // The figure is an open, unfilled polyline that starts at the first vertex and
                // gets one stroked LineSegment for each later vertex, so k vertices give k - 1
                // segments.
                int index = 1;
                lineFigure.StartPoint = new Point(drawPointList[0].X, drawPointList[0].Y);
                for (; index < drawPointList.Count; index++)
                {
                    // The true argument strokes each segment so it is visible.
                    lineFigure.Segments.Add(new LineSegment(new Point(drawPointList[index].X, drawPointList[index].Y), true));
                }

                // Add the figure
                this.vm.LineGeometry.Figures.Add(lineFigure);
            }
        }

        /// <summary>
        /// Draws the preview path line
        /// </summary>
        private void DrawPreviewPathLine()
        {
            // Empty line model
            this.vm.PreviewLineGeometry.Figures.Clear();

            // Show preview lines
            if (this.vm.m_DeviceVmPipe.PreviewPoints.Count > 0)
            {
                // Create the path point by point
                PathFigure lineFigure = new PathFigure
                {
                    StartPoint = new Point(this.vm.m_DeviceVmPipe.PreviewPoints[0].X, this.vm.m_DeviceVmPipe.PreviewPoints[0].Y),
                    IsFilled = false,
                    IsClosed = false
                };
                // PreviewPoints must not be null when this runs; UpdatePreviewCircles checks that
                // before calling. An empty list leaves the geometry cleared. Otherwise, for
                // example, 3 preview points give a start point and 2 segments.
                for (int index = 1; index < this.vm.m_DeviceVmPipe.PreviewPoints.Count; index++)
                {
                    lineFigure.Segments.Add(new LineSegment(new Point(this.vm.m_DeviceVmPipe.PreviewPoints[index].X, this.vm.m_DeviceVmPipe.PreviewPoints[index].Y), true));
                }

                // Add the figure
                this.vm.PreviewLineGeometry.Figures.Add(lineFigure);
            }
        }

        /// <summary>
        /// Draws the displacement path line
        /// </summary>
        private void DrawDisplacementPathLine()
        {
            // Empty line model
            this.vm.DisplacementLineGeometry.Figures.Clear();

            // Show displacement lines
            if (this.vm.DisplacementPoints.Count > 0)
            {
                // Create the path point by point
                PathFigure lineFigure = new PathFigure
                {
                    StartPoint = new Point(this.vm.DisplacementPoints[0].X, this.vm.DisplacementPoints[0].Y),
                    IsFilled = false,
                    IsClosed = false
                };
                // DisplacementPoints come from vm.UpdateDisplacementPoints, which every caller
                // runs just before this. The same open-polyline build is used as for the other
                // paths.
                for (int index = 1; index < this.vm.DisplacementPoints.Count; index++)
                {
                    lineFigure.Segments.Add(new LineSegment(new Point(this.vm.DisplacementPoints[index].X, this.vm.DisplacementPoints[index].Y), true));
                }

                // Add the figure
                this.vm.DisplacementLineGeometry.Figures.Add(lineFigure);
            }
        }

        /// <summary>
        /// Handles left mouse down on a point
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void Ellipse_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // There are three states. A pick with a preview is committed by this press. No picked
            // point means this press picks one. A picked point without a preview only refreshes
            // the preview data.
            if ((this.vm.DraggedMiddlePoint != null) && (this.vm.PreviewDraggedMiddlePoint != null))
            {
                // Record the new point position and confirm the move
                PointModel changePoint = new PointModel(e.GetPosition(this.canvas), PointStatus.IsFree);

                // A preview in IsDrawing status means the press adds a new vertex and drawing
                // continues. Otherwise the press drops the moved point at the click position.
                // UpdateMovePoint receives the raw click position, not the preview's snapped one,
                // and applies orthogonal snapping and clamping to it again.
                if (this.vm.PreviewDraggedMiddlePoint.PointModel.PointStatus == PointStatus.IsDrawing)
                {
                    this.UpdateDrawingCircles(false);
                } 
                else
                {
                    // Update the shift line and control on the canvas
                    this.UpdateMovePoint(this.vm.DraggedMiddlePoint, changePoint);

                    // Release mouse capture and ruler focus
                    this.vm.PreviewDraggedMiddlePoint.ReleaseMouseCapture();

                    // The ruler loses focus after capture is released and before InitControls
                    // rebuilds the handles and discards the preview that held the capture.
                    this.Ruler.RemoveFocusStatus();

                    // Clear/Reset control and preview line controller
                    this.InitControls();
                }

            } 
            else if (this.vm.DraggedMiddlePoint == null)
            {
                // Record the selected point
                this.vm.PreviewDraggedMiddlePoint = null;
                // A new interaction clears any old preview and records the pressed handle as the
                // pick.
                this.vm.DraggedMiddlePoint = sender as PipeMiddlePoint;

                // Check the canvas mouse operation mode
                DesignerCanvas currentDesignerCanvas = this.GetDesignerCanvas(this);
                VmSelectionCanvas currentVmSelectionCanvas;
                // GetDesignerCanvas walks up the visual tree to the hosting canvas. Without one,
                // or without a VmSelectionCanvas as its DataContext, the mode check is skipped.
                if ((currentDesignerCanvas != null) && ((currentVmSelectionCanvas = currentDesignerCanvas.DataContext as VmSelectionCanvas) != null))
                {
                    if (currentVmSelectionCanvas.m_MouseOperationStatus == MouseOperationStatus.Line)
                    {
                        // In Line mode a locked handle marks the press handled before the drawing
                        // check. The press then goes no further even when drawing is refused and
                        // the pick is dropped.
                        if (this.vm.DraggedMiddlePoint.PointModel.PointStatus == PointStatus.IsLock)
                        {
                            e.Handled = true;
                        }

                        // Stop if the pipe cannot be drawn
                        if (!this.vm.DrawingDeviceVmPipe())
                        {
                            this.vm.DraggedMiddlePoint = null;
                            return;
                        }
                    }
                }

                // Select drag status
                switch (this.vm.DraggedMiddlePoint.PointModel.PointStatus)
                {
                    // Start Draw
                    case (PointStatus.IsDrawing):
                        // A handle already in IsDrawing status restarts drawing.
                        // UpdateDrawingCircles(true) uses PointList.Last() as the anchor whichever
                        // handle was pressed.
                        this.UpdateDrawingCircles(true);
                        break;

                    // Move coordinates
                    case (PointStatus.IsFree):
                    // A handle under the mouse is normally IsOver, because Point_Line_MouseEnter
                    // turns IsFree into IsOver, so this is the usual start of a move. Locked
                    // handles also start a move here.
                    case (PointStatus.IsOver):
                    case (PointStatus.IsLock):
                        // vm
                        this.vm.UpdatePreviewControls(false);

                        // View
                        this.UpdatePreviewCircles();

                        // Move the edit point to the target point
                        this.vm.PreviewDraggedMiddlePoint = this.vm.PreviewPointList[this.vm.PreviewIndex];

                        // Link the preview point to the dragged point
                        this.vm.PreviewDraggedMiddlePoint.OriginPipeMiddlePoint = this.vm.DraggedMiddlePoint;

                        // Preview point catching mouse movement
                        this.vm.PreviewDraggedMiddlePoint.CaptureMouse();

                        // Capture makes later mouse moves go to the preview handle's
                        // Ellipse_MouseMove wherever the cursor is. Marking the press handled
                        // keeps it from reaching controls beneath.
                        this.Ruler.GetFocusStatus();
                        e.Handled = true;
                        break;
                    // Any other status, such as IsDrag, cancels the pick so the next press starts
                    // over.
                    default:
                        this.vm.DraggedMiddlePoint = null;
                        break;
                }

            } else
            {
                // Already dragging
                this.vm.UpdatePreviewControls(false);
                // A press while a point is picked but no preview exists only refreshes the preview
                // data, and the pick stays recorded.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Moves the captured preview point with the mouse
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
        private void Ellipse_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Only the captured preview handle follows the mouse. Moves over an uncaptured handle
            // are used for cursor snapping instead.
            if ((this.vm.PreviewDraggedMiddlePoint != null) && this.vm.PreviewDraggedMiddlePoint.IsMouseCaptured)
            {
                // Mouse position
                PointModel changePoint = new PointModel(e.GetPosition(this.canvas), PointStatus.IsFree);
                
                Point testPoint = e.GetPosition(this.canvas);
                // The first hit test only checks whether anything lies under the mouse. If
                // something does, a second walk runs MouseMoveHitTestFilter on each visual, which
                // sets m_IsOverOrthogonalRegion. Nothing under the mouse clears that flag.
                HitTestResult hitResult = VisualTreeHelper.HitTest(this.canvas, e.GetPosition(this.canvas));
                if (hitResult != null)
                {
                    VisualTreeHelper.HitTest(this.canvas,
                    new HitTestFilterCallback(this.MouseMoveHitTestFilter),
                    new HitTestResultCallback(this.MyHitTestResult),
                    new PointHitTestParameters(e.GetPosition(this.canvas)));
                } 
                else
                {
                    this.vm.m_DeviceVmPipe.m_IsOverOrthogonalRegion = false;
                }

                // With orthogonal snap on and the mouse over a region that has a point, the new
                // position becomes m_OrthogonalRegionPoint. If the flag is set but no point
                // exists, the flag is cleared instead.
                if (VmSelectionCanvas.IsOrthogonalSnap)
                {
                    if (this.vm.m_DeviceVmPipe.m_IsOverOrthogonalRegion)
                    {
                        if (this.vm.m_DeviceVmPipe.m_OrthogonalRegionPoint != null)
                        {
                            changePoint = this.vm.m_DeviceVmPipe.m_OrthogonalRegionPoint;
                        }
                        else
                        {
                            this.vm.m_DeviceVmPipe.m_IsOverOrthogonalRegion = false;
                        }
                    }
                }

                // In drawing mode the preview is positioned relative to the anchor. Otherwise it
                // moves like any preview handle and the preview path is redrawn to follow it.
                if (this.vm.PreviewDraggedMiddlePoint.PointModel.PointStatus == PointStatus.IsDrawing)
                {
                    this.UpdateMoveDrawingPoint(this.vm.DraggedMiddlePoint, this.vm.PreviewDraggedMiddlePoint, changePoint);
                } 
                else
                {
                    // Update the shift line and control on the canvas
                    this.UpdateMovePreviewPoint(this.vm.PreviewDraggedMiddlePoint, changePoint);

                    // Update the preview line
                    this.DrawPreviewPathLine();
                }

                // Update displacement model
                this.vm.UpdateDisplacementPoints();
                // The displacement path follows every move, after UpdateDisplacementPoints has
                // recomputed it from the moved preview.
                this.DrawDisplacementPathLine();

                // The ruler is focused again on each move so that a typed length still goes to it
                // during the drag.
                this.Ruler.GetFocusStatus();
            } 
            else
            {
                // Snap the mouse to the hovered control
                this.UpdateMouseOverPosition(sender, e);
            }
        }

        public System.Windows.Media.HitTestFilterBehavior MouseMoveHitTestFilter(System.Windows.DependencyObject o)
        {
            // The filter runs for each visual the walk visits. Any element that is not an
            // OrthogonalRegion resets the flag, so it stays true only when the walk ends on a
            // region.
            HitTestFilterBehavior result = System.Windows.Media.HitTestFilterBehavior.Continue;

            if (o is VRFSelector.View.SelectionCanvasControls.Controls.Compoent.OrthogonalRegion)
            {
                this.vm.m_DeviceVmPipe.m_IsOverOrthogonalRegion = true;
                // Stop ends the whole hit-test walk at the first OrthogonalRegion found, so no
                // later visual can reset the flag.
                result = System.Windows.Media.HitTestFilterBehavior.Stop;
            } else
            {
                this.vm.m_DeviceVmPipe.m_IsOverOrthogonalRegion = false;
            }

            return result;
        }

        public System.Windows.Media.HitTestResultBehavior MyHitTestResult(HitTestResult result)
        {
            // Every hit is accepted and the walk continues, so the filter alone decides the
            // outcome.
            return HitTestResultBehavior.Continue;
        }

        /// <summary>
        /// Handles left mouse up on a point
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void Ellipse_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Handles left mouse down on a line
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void Line_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // This follows the same three-state pattern as for points. An active line drag is
            // committed, no picked line picks one, and a press with a pick but no preview cancels
            // the pick.
            if ((this.vm.DraggedMiddleLine != null) &&
                (this.vm.PreviewDraggedMiddleLine != null))
            {
                // Set the new position and finish the move, then release the mouse
                PointModel changePoint = new PointModel(e.GetPosition(this.canvas), PointStatus.IsFree);

                // Actual point
                this.UpdateMoveLine(this.vm.DraggedMiddleLine, changePoint);
                // Capture on the preview line is released before InitControls rebuilds the handles
                // and discards that preview.
                this.vm.PreviewDraggedMiddleLine.ReleaseMouseCapture();

                // Back to the initial status, the adjustment point and line
                this.InitControls();

                // The ruler loses focus once the segment move is committed.
                this.Ruler.RemoveFocusStatus();
            }
            else if (this.vm.DraggedMiddleLine == null)
            {
                // Record the selected line
                this.vm.PreviewDraggedMiddleLine = null;
                this.vm.DraggedMiddleLine = sender as PipeMiddleLine;
                // A segment with either end locked cannot be dragged. It is kept as
                // EditedLockMiddleLine so that Return in the ruler can set its length instead.
                if ((this.vm.DraggedMiddleLine.PointModel1.PointStatus == PointStatus.IsLock) ||
                    (this.vm.DraggedMiddleLine.PointModel2.PointStatus == PointStatus.IsLock))
                {
                    this.vm.DraggedMiddleLine = null;
                    this.vm.EditedLockMiddleLine = sender as PipeMiddleLine;
                    return;
                }


                // Select drag status
                switch (this.vm.DraggedMiddleLine.PointModel.PointStatus)
                {
                    // The status read here is the line's own PointModel, separate from its end
                    // models PointModel1 and PointModel2.
                    case (PointStatus.IsFree):
                    // Free and hovered segments start a drag: preview controls are rebuilt, and
                    // the preview line at PreviewIndex becomes the edit copy linked back through
                    // OriginPipeMiddleLine.
                    case (PointStatus.IsOver):
                        // vm
                        this.vm.UpdatePreviewControls(false);

                        // View
                        this.UpdatePreviewCircles();

                        // Move the transformation line to the target point
                        this.vm.PreviewDraggedMiddleLine = this.vm.PreviewLineList[this.vm.PreviewIndex];

                        // Link the preview line to the dragged line
                        this.vm.PreviewDraggedMiddleLine.OriginPipeMiddleLine = this.vm.DraggedMiddleLine;

                        // The preview line captures the mouse
                        this.vm.PreviewDraggedMiddleLine.CaptureMouse();

                        // The ruler gains focus as soon as the drag starts, so a typed length can
                        // replace mouse movement.
                        this.Ruler.GetFocusStatus();

                        break;
                    default:
                        // Any other status cancels the pick and hides the tick.
                        this.vm.DraggedMiddleLine = null;
                        this.vm.IsShowTick = false;
                        break;
                }

            }
            else
            {
                // Cancel dragging
                this.vm.DraggedMiddleLine = null;
                // Cancelling clears only DraggedMiddleLine. PreviewDraggedMiddleLine is reset the
                // next time a line is picked.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Moves the captured preview line with the mouse
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
        private void Line_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // This mirrors Ellipse_MouseMove for segments but without the orthogonal region check.
            // The captured preview line follows the mouse, then the displacement data and both
            // paths are refreshed.
            if ((this.vm.PreviewDraggedMiddleLine != null) && this.vm.PreviewDraggedMiddleLine.IsMouseCaptured)
            {
                // Mouse position
                PointModel changePoint = new PointModel(e.GetPosition(this.canvas), PointStatus.IsFree);

                // Update the shift line and control on the canvas
                this.UpdateMovePreviewLine(this.vm.PreviewDraggedMiddleLine, changePoint);

                // Update displacement model
                this.vm.UpdateDisplacementPoints();

                // Update the preview and displacement lines
                this.DrawPreviewPathLine();
                // The displacement path is drawn after the preview path, both from data updated
                // above.
                this.DrawDisplacementPathLine();

                // The ruler is refocused on every move, as in the point case.
                this.Ruler.GetFocusStatus();
            }
            else
            {
                // Snap the mouse to the hovered control
                this.UpdateMouseOverPosition(sender, e);
            }
        }

        /// <summary>
        /// Handles left mouse up on a line
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void Line_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // After a press on a locked segment, the ruler gets focus on release, ready for a
            // length typed and confirmed with Return in Ruler_PreviewKeyDown.
            if (this.vm.EditedLockMiddleLine != null)
            {
                this.Ruler.GetFocusStatus();
            }
        }

        /// <summary>
        /// Handles mouse enter on a point or line
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
        private void Point_Line_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // statusPoint is the model whose hover status will change. useShiftStatus records
            // whether a captured preview was involved.
            PointModel statusPoint = null;
            bool useShiftStatus = false;

            // Preview point
            if (this.vm.PreviewDraggedMiddlePoint == sender)
            {
                // While drawing, the preview point captures the mouse
                if (this.vm.PreviewDraggedMiddlePoint.PointModel.PointStatus == PointStatus.IsDrawing)
                {
                    // While drawing, the preview takes capture again when the mouse enters it, so
                    // moves keep reaching Ellipse_MouseMove.
                    this.vm.PreviewDraggedMiddlePoint.CaptureMouse();

                }
                else if (useShiftStatus = this.vm.PreviewDraggedMiddlePoint.IsMouseCaptured)
                {
                    // Display point information in the ruler
                    statusPoint = this.vm.PreviewDraggedMiddlePoint.PointModel;
                    // The ruler shows the preview points together with the hovered preview's
                    // model.
                    this.vm.UpdateRuler(this.vm.m_DeviceVmPipe.PreviewPoints, statusPoint);
                }
            }
            else
            {
                // Preview line
                if (this.vm.PreviewDraggedMiddleLine == sender)
                {
                    // useShiftStatus is assigned inside the condition, so it is true only when the
                    // preview line holds capture.
                    if (useShiftStatus = this.vm.PreviewDraggedMiddleLine.IsMouseCaptured)
                    {
                        // Display line information in the ruler
                        statusPoint = this.vm.PreviewDraggedMiddleLine.PointModel;
                        // For a captured preview line, the ruler shows its two end models.
                        this.vm.UpdateRuler(this.vm.PreviewDraggedMiddleLine.PointModel1, this.vm.PreviewDraggedMiddleLine.PointModel2);
                    }
                }
                else
                {
                    if (sender is PipeMiddleLine pipeMiddleLine)
                    {
                        statusPoint = pipeMiddleLine.PointModel;
                        // An ordinary segment shows its two end models in the ruler, and an
                        // ordinary point, below, shows the whole point list plus itself.
                        this.vm.UpdateRuler(pipeMiddleLine.PointModel1, pipeMiddleLine.PointModel2);
                    }
                    else
                    {
                        if (sender is PipeMiddlePoint PipeMiddlePoint)
                        {
                            statusPoint = PipeMiddlePoint.PointModel;
                            this.vm.UpdateRuler(this.vm.m_DeviceVmPipe.Points, statusPoint);
                        }
                    }
                }
            }

            // Update hover status
            if ((statusPoint != null) || (useShiftStatus))
            {
                // With middle-point snapping on, the cursor is pulled onto the model when within
                // 8.5 units. useShiftStatus is only set together with statusPoint, so statusPoint
                // is never null in this block.
                this.UpdateMouseOverPosition(statusPoint, 8.5, e);

                // Update Line Display
                switch (statusPoint.PointStatus)
                {
                    // Only a free model becomes IsOver. Drag, lock and drawing states stay as they
                    // are, so hovering never overrides them.
                    case (PointStatus.IsFree):
                        statusPoint.PointStatus = PointStatus.IsOver;
                        break;
                    case (PointStatus.IsOver):
                    case (PointStatus.IsDrag):
                    case (PointStatus.IsLock):
                    case (PointStatus.IsDrawing):
                        break;
                }
                // IsShowTick is set after the ruler has been given the hovered item's data.
                this.vm.IsShowTick = true;
            }

            e.Handled = true;
        }

        /// <summary>
        /// Handles mouse leave on a point or line
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
        private void Point_Line_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            PointModel statusPoint = null;
            bool useShiftStatus = false;

            // Preview point
            if (this.vm.PreviewDraggedMiddlePoint == sender)
            {
                // useShiftStatus is set inside the condition from the preview's capture state.
                if (useShiftStatus = this.vm.PreviewDraggedMiddlePoint.IsMouseCaptured)
                {
                    // Display point information in the ruler
                    statusPoint = this.vm.PreviewDraggedMiddlePoint.PointModel;
                    this.vm.UpdateRuler(this.vm.m_DeviceVmPipe.PreviewPoints, statusPoint);
                }
                else
                {
                    // Leaving an uncaptured preview while a point is picked abandons the move. A
                    // connected real point is set to IsLock, then InitControls resets the handles.
                    if (this.vm.DraggedMiddlePoint != null)
                    {
                        if (this.vm.DraggedMiddlePoint.PointModel.IsPointConnected)
                        {
                            this.vm.DraggedMiddlePoint.PointModel.PointStatus = PointStatus.IsLock;
                        }

                        this.InitControls();
                    }
                }
            }
            else
            {
                // Preview line
                if (this.vm.PreviewDraggedMiddleLine == sender)
                {
                    if (useShiftStatus = this.vm.PreviewDraggedMiddleLine.IsMouseCaptured)
                    {
                        // 在 Ruler 顯示線資訊 - Display line information in the ruler
                        statusPoint = this.vm.PreviewDraggedMiddleLine.PointModel;
                        this.vm.UpdateRuler(this.vm.PreviewDraggedMiddleLine.PointModel1, this.vm.PreviewDraggedMiddleLine.PointModel2);
                    }
                    else
                    {
                        if (this.vm.DraggedMiddleLine != null)
                        {
                            // Leaving an uncaptured preview line while a segment is picked
                            // likewise resets the handles.
                            this.InitControls();
                        }
                    }

                }
                else
                {
                    // Line of the pipe
                    if (sender is PipeMiddleLine pipeMiddleLine)
                    {
                        // Ordinary segments and points update the ruler on leave just as on enter.
                        statusPoint = pipeMiddleLine.PointModel;
                        this.vm.UpdateRuler(pipeMiddleLine.PointModel1, pipeMiddleLine.PointModel2);
                    }
                    else
                    {
                        // Point of the pipe
                        if (sender is PipeMiddlePoint pipeMiddlePoint)
                        {
                            statusPoint = pipeMiddlePoint.PointModel;
                            this.vm.UpdateRuler(this.vm.m_DeviceVmPipe.Points, statusPoint);
                        }
                    }
                }
            }

            // Cancel display line
            if ((statusPoint != null) || (useShiftStatus))
            {
                // 修改線顯示 - Update Line Display
                switch (statusPoint.PointStatus)
                {
                    // Only IsOver reverts to IsFree, undoing what Point_Line_MouseEnter did. Every
                    // other state is kept.
                    case (PointStatus.IsFree):
                        break;
                    case (PointStatus.IsOver):
                        statusPoint.PointStatus = PointStatus.IsFree;
                        break;
                    case (PointStatus.IsDrag):
                        break;
                    case (PointStatus.IsLock):
                        break;
                    case (PointStatus.IsDrawing):
                        break;
                }
                // The tick shown on enter is hidden again.
                this.vm.IsShowTick = false;
            }

            e.Handled = true;
        }

        /// <summary>
        /// Handles lost mouse capture of the drawing preview point
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
        private void Ellipse_LostMouseCapture(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Capture can be lost to another window or control. When the drawing preview loses it,
            // drawing ends: the preview's status drops to IsOver and all handles and previews are
            // removed, leaving only the path.
            if (this.vm.PreviewDraggedMiddlePoint == sender)
            {
                // 如果是產生新點狀態中 - If generating new status
                if (this.vm.PreviewDraggedMiddlePoint.PointModel.PointStatus == PointStatus.IsDrawing)
                {
                    this.vm.PreviewDraggedMiddlePoint.PointModel.PointStatus = PointStatus.IsOver;
                    this.ClearControls();
                }
            }
        }

        /// <summary>
        /// Localizes the context menu when it opens
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void PipeMenu_Opened(object sender, System.Windows.RoutedEventArgs e)
        {
            // Language text is applied each time the menu opens, so items created from templates
            // are localized too.
            var currentContextMenu = sender as ContextMenu;
            if (currentContextMenu != null)
            {
                // Software Language
                LanguageHelper.GetElement(currentContextMenu);
            }
        }

        /// <summary>
        /// Raises the click of the menu item holding the button and closes the menu
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void MenuButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Button button = sender as Button;
            // A button inside a menu item's template raises that item's Click event by hand, so
            // the item's own click handling runs.
            MenuItem menuItem = FindAncestor<MenuItem>(button);
            if (menuItem != null)
            {
                RoutedEventArgs menuItemClick = new RoutedEventArgs(MenuItem.ClickEvent);
                menuItem.RaiseEvent(menuItemClick);

                // The context menu is first searched among the item's visual ancestors and,
                // failing that, above the item's logical Parent. Closing it afterwards stops it
                // staying open after the click.
                ContextMenu contextMenu = FindAncestor<ContextMenu>(menuItem);
                if (contextMenu == null) { contextMenu = FindAncestor<ContextMenu>(menuItem.Parent); }
                if (contextMenu != null) { contextMenu.IsOpen = false; }
            }
        }

        /// <summary>
        /// Focuses the text box of the menu item
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
        private void MenuText_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (!(sender is System.Windows.Controls.MenuItem currentMenuItem))
            {
                return;
            };

            // Hovering focuses the MenuTextBox found in the item's template and puts the caret
            // after the last character, so typing appends to the value.
            if (currentMenuItem.Template.FindName("MenuTextBox", currentMenuItem) is System.Windows.Controls.TextBox currentTextBox)
            {
                Keyboard.Focus(currentTextBox);
                currentTextBox.SelectionStart = currentTextBox.Text.Length;
            }
        }

        /// <summary>
        /// Resets a non-numeric value of the menu text box to 0
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
        private void MenuText_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (!(sender is System.Windows.Controls.MenuItem currentMenuItem))
            {
                return;
            };

            if (currentMenuItem.Template.FindName("MenuTextBox", currentMenuItem) is System.Windows.Controls.TextBox currentTextBox)
            {
                double amountOfProperty = 0;
                if (!currentTextBox.Text.ToDouble(out amountOfProperty))
                {
                    currentTextBox.Text = "0";
                }
            }
        }

        /// <summary>
        /// Selects all text of the menu text box
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void MenuTextBox_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var currentTextBox = sender as TextBox;
            if (currentTextBox != null)
            {
                // Releasing the mouse over the text box selects all of its text, so the next typed
                // value replaces it.
                currentTextBox.SelectAll();
            }
        }

        /// <summary>
        /// Finds the visual ancestor of the given type
        /// </summary>
        /// <typeparam name="T">The type of T</typeparam>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <returns>
        /// The FindAncestor
        /// </returns>
        private T FindAncestor<T>(DependencyObject dependencyObject) where T : DependencyObject
        {
            // This walks VisualTreeHelper parents recursively and returns the nearest ancestor of
            // type T, or null at the root. The starting object itself is never returned, even if
            // it is a T.
            DependencyObject parent = VisualTreeHelper.GetParent(dependencyObject);
            if (parent == null) return null;
            T parentT = parent as T;
            return parentT ?? this.FindAncestor<T>(parent);
        }

        /// <summary>
        /// Sets ordinary polyline routing
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event arguments.</param>
        private void polyline_Straight_Click(object sender, RoutedEventArgs e)
        {
            // Each of the three routing handlers only passes one LineAdjustType value to the
            // model's UpdateLineAdjustType. Nothing here redraws, so any redraw depends on the
            // notifications the model raises.
            this.vm.m_DeviceVmPipe.UpdateLineAdjustType(LineAdjustType.一般折線);
        }

        /// <summary>
        /// Sets horizontal and vertical elbow routing
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event arguments.</param>
        private void polyline_ElbowMainPipe_Click(object sender, RoutedEventArgs e)
        {
            // This handler passes Elbow_HorizontalVertical.
            this.vm.m_DeviceVmPipe.UpdateLineAdjustType(LineAdjustType.Elbow_HorizontalVertical);
        }

        /// <summary>
        /// Sets serpentine routing
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event arguments.</param>
        private void polyline_ElbowHorizontalVertical_Click(object sender, RoutedEventArgs e)
        {
            // This handler passes Elbow_BaseMainPipe.
            this.vm.m_DeviceVmPipe.UpdateLineAdjustType(LineAdjustType.Elbow_BaseMainPipe);
        }

        /// <summary>
        /// Cancels dragging and prepares the context menu on right mouse down
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void canvas_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            PointModel newPointModel = null;

            // Cancel any dragging
            if (this.vm.DraggedMiddlePoint != null)
            {
                // A right press first cancels any point or line pick. The else-if makes a point
                // pick take precedence over a line pick.
                newPointModel = this.vm.DraggedMiddlePoint.PointModel;
                this.vm.DraggedMiddlePoint = null;
            }
            else if (this.vm.DraggedMiddleLine != null)
            {
                newPointModel = this.vm.DraggedMiddleLine.PointModel;
                this.vm.DraggedMiddleLine = null;
            }

            // Reset the status of the dragged point
            if (newPointModel != null)
            {
                // The cancelled model goes back to IsOver and the tick is hidden.
                newPointModel.PointStatus = PointStatus.IsOver;
                this.vm.IsShowTick = false;
            }

            // Record the click position on the path
            if (e.Source is Path)
            {
                // A press on a Path records the click in polyLine coordinates for the Insert
                // command. Any other source clears it, though a press on a handle below sets it
                // again from the handle's model.
                this.vm.ClickPathPoint = e.GetPosition(this.polyLine);
            }
            else
            {
                this.vm.ClickPathPoint = null;
            }

            // Clicked point
            this.canvas.ContextMenu = this.PipeMenu;
            // The menu is attached to the inner canvas on every right press and is withdrawn below
            // for a locked device end point, so no menu opens there.
            if (e.Source is PipeMiddlePoint currentPipeMiddlePoint)
            {
                // No menu for a locked end point of the device
                if ((currentPipeMiddlePoint.PointModel.PointPosition == PointPosition.EndPoint) &&
                    (currentPipeMiddlePoint.PointModel.PointStatus == PointStatus.IsLock))
                {
                    this.canvas.ContextMenu = null;
                }
                else
                {
                    // For any other handle, the pressed handle becomes the edit target and the
                    // click point is taken from its model.
                    this.vm.EditedMiddlePoint = currentPipeMiddlePoint;
                    this.vm.ClickPathPoint = currentPipeMiddlePoint.PointModel.GetPoint();
                }

                // Only one edit target is kept: a point press clears the line target, and a line
                // press below clears the point target.
                this.vm.EditedMiddleLine = null;
            }

            // Clicked line
            else if (e.Source is PipeMiddleLine currentPipeMiddleLine)
            {
                this.vm.EditedMiddleLine = currentPipeMiddleLine;
                // A segment press uses the line's own PointModel position as the click point.
                this.vm.ClickPathPoint = currentPipeMiddleLine.PointModel.GetPoint();
                this.vm.EditedMiddlePoint = null;
            } 
            else
            {
                // A press on anything else leaves both edit targets null, so Lock and Delete do
                // nothing.
                this.vm.EditedMiddlePoint = null;
                this.vm.EditedMiddleLine = null;
            }
        }

        /// <summary>
        /// Insert Menu
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void point_insert_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The Insert command needs the click point recorded by the right press; without one it
            // does nothing.
            if (this.vm.ClickPathPoint != null)
            {
                // The click is projected onto the pipe by FindIntersectionsWithPerpendicularLine
                // and offset by (0, 0). GetIndexOfPointOnLine, with a 0.01 tolerance, then gives
                // the index in Points at which that point belongs.
                PointModel currentDesiredPoint = GeometricCalculationHelper.FindIntersectionsWithPerpendicularLine(this.vm.m_DeviceVmPipe.Points, new PointModel(this.vm.ClickPathPoint.Value, PointStatus.IsFree)).GetOffsetPointModel(0, 0);
                int currentIndex = GeometricCalculationHelper.GetIndexOfPointOnLine(this.vm.m_DeviceVmPipe.Points, currentDesiredPoint, 0.01);

                // Create a line when there is only a single point.
                if (this.vm.m_DeviceVmPipe.Points.Count == 1)
                {
                    // A single-point pipe has no segment to project onto. A second point offset by
                    // (50, 0) from the first is inserted at index 1, which creates the first
                    // segment.
                    currentIndex = 1;

                    // Offset the new point from the original point.
                    PointModel currentOffsetPoint = this.vm.m_DeviceVmPipe.Points[0].GetOffsetPointModel(50, 0);
                    this.vm.m_DeviceVmPipe.Points.Insert(currentIndex, currentOffsetPoint);

                    this.UpdateCircles();
                }
                else
                {
                    // Only a positive index inserts, so a result of 0 or below adds nothing.
                    // Insert raises CollectionChanged, which redraws the path and hooks MovePoint,
                    // and UpdateCircles then rebuilds the handles.
                    if (currentIndex > 0)
                    {
                        currentDesiredPoint.PointStatus = PointStatus.IsFree;
                        this.vm.m_DeviceVmPipe.Points.Insert(currentIndex, currentDesiredPoint);
                        this.UpdateCircles();
                    }
                }
            }
        }

        /// <summary>
        /// Returns whether the given point lies on this pipe line
        /// </summary>
        /// <param name="pm">The target point.</param>
        public bool GetResultOfPipeConnectPipe(PointModel pm)
        {
            // This uses a looser tolerance of 1 than the 0.01 used by the Insert command, and,
            // like that command, treats index 0 as not on the line.
            int currentIndex = GeometricCalculationHelper.GetIndexOfPointOnLine(this.vm.m_DeviceVmPipe.Points, pm, 1);

            return (currentIndex > 0);
        }

        /// <summary>
        /// Handles the Lock event of the point edit control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void point_edit_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Lock toggles the status of the edited point's or segment's model. The edit target is
            // cleared, so each toggle needs another right press.
            PointModel lockPoint = null;
            if (this.vm.EditedMiddlePoint != null)
            {
                lockPoint = this.vm.EditedMiddlePoint.PointModel;
                this.vm.EditedMiddlePoint = null;
            }
            else if (this.vm.EditedMiddleLine != null)
            {
                lockPoint = this.vm.EditedMiddleLine.PointModel;
                this.vm.EditedMiddleLine = null;
            }

            if (lockPoint != null)
            {
                switch (lockPoint.PointStatus)
                {
                    // Free, hovered and dragged models become locked. Anything else, such as
                    // locked or drawing, becomes free.
                    case (PointStatus.IsFree):
                    case (PointStatus.IsOver):
                    case (PointStatus.IsDrag):
                        lockPoint.PointStatus = PointStatus.IsLock;
                        break;
                    default:
                        lockPoint.PointStatus = PointStatus.IsFree;
                        break;
                }
            }
        }

        /// <summary>
        /// Remove Selection Item
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void point_delete_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Remove node menu
            if (this.vm.EditedMiddlePoint != null)
            {
                // Removing the model raises CollectionChanged, and UpdateCircles rebuilds the
                // handles. The right-press handler sets only one edit target, so only one of the
                // two branches runs.
                this.vm.m_DeviceVmPipe.Points.Remove(this.vm.EditedMiddlePoint.PointModel);
                this.UpdateCircles();
            }

            // Remove line menu
            if (this.vm.EditedMiddleLine != null)
            {
                // 如果管線的第一個端點不是設備連線點 - If the first endpoint of the pipeline is not the device connection point
                // 則移除該端點 - Remove the endpoint
                if (this.vm.EditedMiddleLine.PointModel1.PointPosition != PointPosition.EndPoint)
                {
                    // Deleting a segment removes each end that is not a device end point. For
                    // example, on A-B-C-D, deleting the segment B-C leaves A-D, while an end that
                    // is a device end point stays.
                    this.vm.m_DeviceVmPipe.Points.Remove(this.vm.EditedMiddleLine.PointModel1);
                }

                // 如果管線的第二個端點不是設備連線點 - If the second endpoint of the pipeline is not the device connection point
                // 則移除該端點 - Remove the endpoint
                if (this.vm.EditedMiddleLine.PointModel2.PointPosition != PointPosition.EndPoint)
                {
                    this.vm.m_DeviceVmPipe.Points.Remove(this.vm.EditedMiddleLine.PointModel2);
                }

                this.UpdateCircles();
            }
        }

        private void EscapeMenu_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Escape switches the designer canvas's mouse mode to Free. That mode is shared and is
            // what the Line-mode check in Ellipse_MouseLeftButtonDown reads.
            DesignerCanvas currentDesignerCanvas = this.GetDesignerCanvas(this);
            VmSelectionCanvas currentVmSelectionCanvas;
            if ((currentDesignerCanvas != null) && ((currentVmSelectionCanvas = currentDesignerCanvas.DataContext as VmSelectionCanvas) != null))
            {
                currentVmSelectionCanvas.m_MouseOperationStatus = MouseOperationStatus.Free;
            }
        }

        private void Ruler_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Only Return is acted on, and e.Handled is set to false at the end, so every key
            // still reaches the ruler's text box.
            switch (e.Key)
            {
                case (System.Windows.Input.Key.Return):
                    // Read the length entered in the ruler
                    double newLength = this.Ruler.TextLength.Text.ToDoubleForDB() / 10;
                    if (double.IsNaN(newLength))
                    {
                        return;
                    }

                    // The preview point is processed
                    if (this.vm.PreviewDraggedMiddlePoint != null)
                    {
                        // 產生新定位點的動作
                        if (this.vm.PreviewDraggedMiddlePoint.PointModel.PointStatus == PointStatus.IsDrawing)
                        {
                            // While drawing, the preview's new position comes from
                            // GetParallelDirectionEndPoint, given the anchor, the preview and the
                            // length. The preview is then committed as a new vertex just as a
                            // click would commit it.
                            PointModel newDragMovePoint = GeometricCalculationHelper.GetParallelDirectionEndPoint(
                                this.vm.DraggedMiddlePoint.PointModel,
                                this.vm.PreviewDraggedMiddlePoint.PointModel,
                                this.vm.DraggedMiddlePoint.PointModel,
                                newLength);

                            this.UpdateMovePreviewPoint(this.vm.PreviewDraggedMiddlePoint, newDragMovePoint);

                            // vm
                            this.UpdateDrawingCircles(false);
                        } 
                        else
                        {
                            // For a moved point, the new position comes from
                            // GetParallelDirectionEndPoint, given PreviousPointModel, the point's
                            // own model and the length. InitControls then ends the edit.
                            PointModel newDragMovePoint = GeometricCalculationHelper.GetParallelDirectionEndPoint(
                                this.vm.DraggedMiddlePoint.PreviousPointModel,
                                this.vm.DraggedMiddlePoint.PointModel,
                                this.vm.DraggedMiddlePoint.PreviousPointModel,
                                newLength);

                            this.UpdateMovePoint(this.vm.DraggedMiddlePoint, newDragMovePoint);

                            // Reset controls
                            this.InitControls();
                        }
                    }

                    // Preview line
                    else if (this.vm.PreviewDraggedMiddleLine != null)
                    {
                        // For a dragged segment, the new position comes from the real line's and
                        // the preview line's models together with the length, and is applied
                        // through UpdateMoveLine.
                        PointModel newDragMovePoint = GeometricCalculationHelper.GetParallelDirectionEndPoint(this.vm.DraggedMiddleLine.PointModel, this.vm.PreviewDraggedMiddleLine.PointModel, this.vm.DraggedMiddleLine.PointModel, newLength);

                        this.UpdateMoveLine(this.vm.DraggedMiddleLine, newDragMovePoint);

                        this.InitControls();
                    }

                    // Locked line
                    else if (this.vm.EditedLockMiddleLine != null)
                    {
                        // For a locked segment whose second end has no connected device, that end
                        // is shifted by the vector from GetParallelDirectionVector through
                        // DragMovePoint. Otherwise it is set to an absolute point and the handles
                        // are rebuilt.
                        if ((this.vm.EditedLockMiddleLine.PointModel2.m_ConnectedPoint == null) ||
                        (this.vm.EditedLockMiddleLine.PointModel2.m_ConnectedPoint.m_DeviceVm == null))
                        {
                            Point newDragDirectionPoint = GeometricCalculationHelper.GetParallelDirectionVector(this.vm.EditedLockMiddleLine.PointModel1.GetPoint(), this.vm.EditedLockMiddleLine.PointModel2.GetPoint(), this.vm.EditedLockMiddleLine.PointModel1.GetPoint(), newLength);
                            this.vm.EditedLockMiddleLine.PointModel2.DragMovePoint(newDragDirectionPoint);
                        }
                        else
                        {
                            PointModel newDragMovePoint = GeometricCalculationHelper.GetParallelDirectionEndPoint(this.vm.EditedLockMiddleLine.PointModel1, this.vm.EditedLockMiddleLine.PointModel2, this.vm.EditedLockMiddleLine.PointModel1, newLength);
                            this.vm.EditedLockMiddleLine.PointModel2.SetPoint(newDragMovePoint, PointStatus.IsFree);

                            this.InitControls();
                        }

                        // The locked segment target is used once, and a new press is needed to
                        // type another length for it.
                        this.vm.EditedLockMiddleLine = null;
                    }

                    break;
            }
            // Handled stays false so the key is still processed by the ruler itself.
            e.Handled = false;
        }

        /// <summary>
        /// Moves the cursor onto the point when the mouse is near it
        /// </summary>
        /// <param name="pm">The target point.</param>
        /// <param name="limit">The snap distance.</param>
        /// <param name="e">The event.</param>
        private void UpdateMouseOverPosition(PointModel pm, double limit, MouseEventArgs e)
        {
            // With middle-point snapping on, a mouse within limit of the model moves the system
            // cursor onto it. For example, with limit 8.5, a mouse 6 units away snaps and one 9
            // units away does not.
            if (VmSelectionCanvas.IsMiddlePointSnap && (pm != null))
            {
                double distanceBetweenPoints = GeometricCalculationHelper.GetDistanceBetweenPoints(new PointModel(e.GetPosition(this.canvas), PointStatus.IsFree), pm);
                if (distanceBetweenPoints < limit)
                {
                    // The model's canvas position is converted to screen pixels and truncated to
                    // int, because System.Windows.Forms.Cursor works in whole screen coordinates.
                    Point mouseOver = this.canvas.PointToScreen(pm.GetPoint());
                    System.Windows.Forms.Cursor.Position = new System.Drawing.Point((int)mouseOver.X, (int)mouseOver.Y);
                } 
            }
        }

        /// <summary>
        /// Moves the cursor onto the point or line under the mouse
        /// </summary>
        /// <param name="sender">The source.</param>
        /// <param name="e">The event.</param>
        private void UpdateMouseOverPosition(object sender, MouseEventArgs e)
        {
            PointModel pm = null;

            // A segment snaps to its own PointModel and a point to its model. Senders of other
            // types are ignored.
            if (sender is PipeMiddleLine pipeMiddleLine)
            {
                pm = pipeMiddleLine.PointModel;
            }
            else if (sender is PipeMiddlePoint pipeMiddlePoint)
            {
                pm = pipeMiddlePoint.PointModel;
            }

            if (pm != null)
            {
                this.UpdateMouseOverPosition(pm, 8.5, e);
            }
        }

        /// <summary>
        /// Moves a point control and its lines to a new position
        /// </summary>
        /// <param name="drag">The dragged point.</param>
        /// <param name="mousePos">The coordinates of the mouse.</param>
        /// <param name="IsDrag">Whether the point is being dragged.</param>
        private void UpdateMovePoint(PipeMiddlePoint drag, PointModel mousePos, bool IsDrag = true)
        {
            // Index of the dragged point
            int IndexOfPoint = this.vm.PointList.IndexOf(drag);
            // A handle that is not in PointList is ignored.
            if (IndexOfPoint < 0)
            {
            }
            else
            {
                // With IsDrag false, only the control is re-centred on its current model. With
                // true, the mouse position is snapped and clamped, written into the model, and the
                // touching lines follow.
                if (IsDrag)
                {
                    if (VmSelectionCanvas.IsOrthogonalMode)
                    {
                        // Orthogonal snapping works on a copy of Points extended, like
                        // DrawPathLine, with the connected item's virtual display point beyond a
                        // connected end. An end handle then snaps against that point as its
                        // neighbour.
                        ObservableCollection<PointModel> drawPointList = new ObservableCollection<PointModel>(this.vm.m_DeviceVmPipe.Points);
                        int changePointIndex = IndexOfPoint;

                        // 如果拖曳的端點有連接時
                        // 點的模型則有設備點加入成三個點以上的模型
                        if (IndexOfPoint == 0)
                        {
                            if (drawPointList[IndexOfPoint].IsPointConnected)
                            {
                                drawPointList.Insert(0, drawPointList[IndexOfPoint].m_ConnectedPoint.m_VirtualDisplayPoint);
                                // Prepending shifts the dragged point one place in the copy, hence
                                // changePointIndex = 1. Appending at the back leaves its index
                                // unchanged.
                                changePointIndex = 1;
                            }
                        }
                        else if (IndexOfPoint == (drawPointList.Count - 1))
                        {
                            if (drawPointList[IndexOfPoint].IsPointConnected)
                            {
                                drawPointList.Add(drawPointList[IndexOfPoint].m_ConnectedPoint.m_VirtualDisplayPoint);
                            }
                        }

                        // A copy with fewer than two points has no neighbour to snap to.
                        if (drawPointList.Count >= 2)
                        {
                            if (changePointIndex == 0)
                            {
                                // An end handle has one neighbour. When IsXOverY holds, the
                                // neighbour's Y is copied, making the segment horizontal;
                                // otherwise its X is copied, making it vertical.
                                if (GeometricCalculationHelper.IsXOverY(drawPointList[changePointIndex + 1], mousePos))
                                {
                                    mousePos.Y = drawPointList[changePointIndex + 1].Y;
                                }
                                else
                                {
                                    mousePos.X = drawPointList[changePointIndex + 1].X;
                                }
                            }
                            else if (changePointIndex == (drawPointList.Count - 1))
                            {
                                if (GeometricCalculationHelper.IsXOverY(drawPointList[changePointIndex - 1], mousePos))
                                {
                                    mousePos.Y = drawPointList[changePointIndex - 1].Y;
                                }
                                else
                                {
                                    mousePos.X = drawPointList[changePointIndex - 1].X;
                                }
                            }
                            else
                            {
                                // A middle handle snaps to its nearer neighbour first, with ties
                                // going to the previous one. If it then lies within 30 of the
                                // corner formed by both neighbours, it also takes the far
                                // neighbour's other coordinate. For example, with previous (0,0),
                                // next (100,100) and mouse (5,80): previous is nearer (80.2
                                // against 97.1); if IsXOverY is false, X becomes 0, the corner
                                // (0,100) is 20 away, so Y becomes 100.
                                if (GeometricCalculationHelper.GetDistanceBetweenPoints(mousePos, drawPointList[changePointIndex - 1]) <=
                                    GeometricCalculationHelper.GetDistanceBetweenPoints(mousePos, drawPointList[changePointIndex + 1]))
                                {
                                    if (GeometricCalculationHelper.IsXOverY(drawPointList[changePointIndex - 1], mousePos))
                                    {
                                        mousePos.Y = drawPointList[changePointIndex - 1].Y;

                                        if (GeometricCalculationHelper.GetDistanceBetweenPoints(mousePos, new PointModel(drawPointList[changePointIndex + 1].X, drawPointList[changePointIndex - 1].Y, PointStatus.IsFree)) < 30)
                                        {
                                            mousePos.X = drawPointList[changePointIndex + 1].X;
                                        }
                                    }
                                    else
                                    {
                                        mousePos.X = drawPointList[changePointIndex - 1].X;

                                        if (GeometricCalculationHelper.GetDistanceBetweenPoints(mousePos, new PointModel(drawPointList[changePointIndex - 1].X, drawPointList[changePointIndex + 1].Y, PointStatus.IsFree)) < 30)
                                        {
                                            mousePos.Y = drawPointList[changePointIndex + 1].Y;
                                        }
                                    }
                                }
                                else
                                {
                                    if (GeometricCalculationHelper.IsXOverY(drawPointList[changePointIndex + 1], mousePos))
                                    {
                                        mousePos.Y = drawPointList[changePointIndex + 1].Y;

                                        if (GeometricCalculationHelper.GetDistanceBetweenPoints(mousePos, new PointModel(drawPointList[changePointIndex - 1].X, drawPointList[changePointIndex + 1].Y, PointStatus.IsFree)) < 30)
                                        {
                                            mousePos.X = drawPointList[changePointIndex - 1].X;
                                        }
                                    }
                                    else
                                    {
                                        mousePos.X = drawPointList[changePointIndex + 1].X;

                                        if (GeometricCalculationHelper.GetDistanceBetweenPoints(mousePos, new PointModel(drawPointList[changePointIndex + 1].X, drawPointList[changePointIndex - 1].Y, PointStatus.IsFree)) < 30)
                                        {
                                            mousePos.Y = drawPointList[changePointIndex - 1].Y;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Negative coordinates are clamped to 0 after snapping, so a point cannot be
                    // dragged past the canvas's top or left edge.
                    if (mousePos.X < 0)
                    {
                        mousePos.X = 0;
                    }

                    if (mousePos.Y < 0)
                    {
                        mousePos.Y = 0;
                    }

                    // Set the points of drag
                    drag.PointModel.SetPoint(mousePos, PointStatus.IsFree);

                    // Display point information in the ruler
                    this.vm.UpdateRuler(this.vm.m_DeviceVmPipe.Points, drag.PointModel);

                    // The handle is centred on Points[IndexOfPoint] after SetPoint has updated the
                    // dragged model and the ruler has shown its data.
                    Canvas.SetLeft(drag, this.vm.m_DeviceVmPipe.Points[IndexOfPoint].X - (drag.Width / 2));
                    Canvas.SetTop(drag, this.vm.m_DeviceVmPipe.Points[IndexOfPoint].Y - (drag.Height / 2));

                    // View
                    if (this.vm.m_DeviceVmPipe.Points.Count >= 2)
                    {
                        // Actual geometry
                        if (IndexOfPoint == 0)
                        {
                            this.UpdateMoveLine(this.vm.LineList[IndexOfPoint], new PointModel(), IsDrag: false);
                        }
                        else if (IndexOfPoint == (this.vm.m_DeviceVmPipe.Points.Count - 1))
                        {
                            this.UpdateMoveLine(this.vm.LineList[IndexOfPoint - 1], new PointModel(), IsDrag: false);
                        }
                        else
                        {
                            this.UpdateMoveLine(this.vm.LineList[IndexOfPoint - 1], new PointModel(), IsDrag: false);
                            this.UpdateMoveLine(this.vm.LineList[IndexOfPoint], new PointModel(), IsDrag: false);
                        }
                    }
                }
                else
                {
                    // Without a drag, only the control's canvas position is refreshed from its
                    // model.
                    Canvas.SetLeft(drag, drag.PointModel.X - (drag.Width / 2));
                    Canvas.SetTop(drag, drag.PointModel.Y - (drag.Height / 2));
                }
            }
        }

        /// <summary>
        /// Moves a preview point control to a new position
        /// </summary>
        /// <param name="preview">The preview point.</param>
        /// <param name="mousePos">The coordinates of the mouse.</param>
        /// <param name="IsDrag">Whether the point is being dragged.</param>
        private void UpdateMovePreviewPoint(PipeMiddlePoint preview, PointModel mousePos, bool IsDrag = true)
        {
            // Index of the preview point
            int IndexOfPoint = this.vm.PreviewPointList.IndexOf(preview);
            // A control that is not in PreviewPointList is ignored.
            if (IndexOfPoint < 0)
            {
            }
            else
            {
                if (IsDrag)
                {
                    // The same snapping rules as in UpdateMovePoint apply, but against
                    // neighbouring PreviewPoints and without virtual display points added at
                    // connected ends.
                    if (VmSelectionCanvas.IsOrthogonalMode)
                    {
                        if (this.vm.m_DeviceVmPipe.PreviewPoints.Count >= 2)
                        {
                            if (IndexOfPoint == 0)
                            {
                                if (GeometricCalculationHelper.IsXOverY(this.vm.m_DeviceVmPipe.PreviewPoints[IndexOfPoint + 1], mousePos))
                                {
                                    mousePos.Y = this.vm.m_DeviceVmPipe.PreviewPoints[IndexOfPoint + 1].Y;
                                }
                                else
                                {
                                    mousePos.X = this.vm.m_DeviceVmPipe.PreviewPoints[IndexOfPoint + 1].X;
                                }
                            }
                            else if (IndexOfPoint == (this.vm.m_DeviceVmPipe.PreviewPoints.Count - 1))
                            {
                                if (GeometricCalculationHelper.IsXOverY(this.vm.m_DeviceVmPipe.PreviewPoints[IndexOfPoint - 1], mousePos))
                                {
                                    mousePos.Y = this.vm.m_DeviceVmPipe.PreviewPoints[IndexOfPoint - 1].Y;
                                }
                                else
                                {
                                    mousePos.X = this.vm.m_DeviceVmPipe.PreviewPoints[IndexOfPoint - 1].X;
                                }
                            }
                            else
                            {
                                if (GeometricCalculationHelper.GetDistanceBetweenPoints(mousePos, this.vm.m_DeviceVmPipe.PreviewPoints[IndexOfPoint - 1]) <=
                                    GeometricCalculationHelper.GetDistanceBetweenPoints(mousePos, this.vm.m_DeviceVmPipe.PreviewPoints[IndexOfPoint + 1]))
                                {
                                    if (GeometricCalculationHelper.IsXOverY(this.vm.m_DeviceVmPipe.PreviewPoints[IndexOfPoint - 1], mousePos))
                                    {
                                        mousePos.Y = this.vm.m_DeviceVmPipe.PreviewPoints[IndexOfPoint - 1].Y;

                                        if (GeometricCalculationHelper.GetDistanceBetweenPoints(mousePos, new PointModel(this.vm.m_DeviceVmPipe.PreviewPoints[IndexOfPoint + 1].X, this.vm.m_DeviceVmPipe.PreviewPoints[IndexOfPoint - 1].Y, PointStatus.IsFree)) < 30)
                                        {
                                            mousePos.X = this.vm.m_DeviceVmPipe.PreviewPoints[IndexOfPoint + 1].X;
                                        }
                                    }
                                    else
                                    {
                                        mousePos.X = this.vm.m_DeviceVmPipe.PreviewPoints[IndexOfPoint - 1].X;

                                        if (GeometricCalculationHelper.GetDistanceBetweenPoints(mousePos, new PointModel(this.vm.m_DeviceVmPipe.PreviewPoints[IndexOfPoint - 1].X, this.vm.m_DeviceVmPipe.PreviewPoints[IndexOfPoint + 1].Y, PointStatus.IsFree)) < 30)
                                        {
                                            mousePos.Y = this.vm.m_DeviceVmPipe.PreviewPoints[IndexOfPoint + 1].Y;
                                        }
                                    }
                                }
                                else
                                {
                                    if (GeometricCalculationHelper.IsXOverY(this.vm.m_DeviceVmPipe.PreviewPoints[IndexOfPoint + 1], mousePos))
                                    {
                                        mousePos.Y = this.vm.m_DeviceVmPipe.PreviewPoints[IndexOfPoint + 1].Y;

                                        if (GeometricCalculationHelper.GetDistanceBetweenPoints(mousePos, new PointModel(this.vm.m_DeviceVmPipe.PreviewPoints[IndexOfPoint - 1].X, this.vm.m_DeviceVmPipe.PreviewPoints[IndexOfPoint + 1].Y, PointStatus.IsFree)) < 30)
                                        {
                                            mousePos.X = this.vm.m_DeviceVmPipe.PreviewPoints[IndexOfPoint - 1].X;
                                        }
                                    }
                                    else
                                    {
                                        mousePos.X = this.vm.m_DeviceVmPipe.PreviewPoints[IndexOfPoint + 1].X;

                                        if (GeometricCalculationHelper.GetDistanceBetweenPoints(mousePos, new PointModel(this.vm.m_DeviceVmPipe.PreviewPoints[IndexOfPoint + 1].X, this.vm.m_DeviceVmPipe.PreviewPoints[IndexOfPoint - 1].Y, PointStatus.IsFree)) < 30)
                                        {
                                            mousePos.Y = this.vm.m_DeviceVmPipe.PreviewPoints[IndexOfPoint - 1].Y;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // As for real points, negative coordinates are clamped to 0 after snapping.
                    if (mousePos.X < 0)
                    {
                        mousePos.X = 0;
                    }

                    if (mousePos.Y < 0)
                    {
                        mousePos.Y = 0;
                    }

                    // Update the preview point model and its control
                    this.vm.m_DeviceVmPipe.PreviewPoints[IndexOfPoint] = new PointModel(mousePos.GetPoint(), this.vm.m_DeviceVmPipe.PreviewPoints[IndexOfPoint].PointStatus);
                    // The preview model is replaced by a new PointModel at the snapped position,
                    // keeping the old status, and the control is then re-pointed at the new model.
                    preview.UpdatePointModel(this.vm.m_DeviceVmPipe.PreviewPoints[IndexOfPoint], PointType.FreePoint);

                    // Display point information in the ruler
                    this.vm.UpdateRuler(this.vm.m_DeviceVmPipe.PreviewPoints, preview.PointModel);

                    // Update the control location
                    Canvas.SetLeft(preview, this.vm.m_DeviceVmPipe.PreviewPoints[IndexOfPoint].X - (preview.Width / 2));
                    Canvas.SetTop(preview, this.vm.m_DeviceVmPipe.PreviewPoints[IndexOfPoint].Y - (preview.Height / 2));
                }
                else
                {
                    // Without a drag, the preview control is only re-centred on its model.
                    Canvas.SetLeft(preview, preview.PointModel.X - (preview.Width / 2));
                    Canvas.SetTop(preview, preview.PointModel.Y - (preview.Height / 2));
                }
            }
        }

        /// <summary>
        /// Moves the preview point of a new segment while drawing
        /// </summary>
        /// <param name="drag">The last point of the pipe.</param>
        /// <param name="preview">The preview point.</param>
        /// <param name="mousePos">The coordinates of the mouse.</param>
        private void UpdateMoveDrawingPoint(PipeMiddlePoint drag, PipeMiddlePoint preview, PointModel mousePos)
        {
            // Index of the preview point
            int IndexOfPoint = this.vm.PreviewPointList.IndexOf(preview);
            // A preview that is not in PreviewPointList ends the method.
            if (IndexOfPoint < 0)
            {
                return;
            }
            else
            {
                if (VmSelectionCanvas.IsOrthogonalMode)
                {
                    // While drawing, only the first preview is snapped, and it snaps against the
                    // anchor handle rather than other preview points, so the new segment from the
                    // anchor is horizontal or vertical.
                    if (IndexOfPoint == 0)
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

                // Clamping keeps the drawn point at zero or above on both axes.
                if (mousePos.X < 0)
                {
                    mousePos.X = 0;
                }

                if (mousePos.Y < 0)
                {
                    mousePos.Y = 0;
                }

                // Update the preview point model and its control
                this.vm.m_DeviceVmPipe.PreviewPoints[IndexOfPoint] = new PointModel(mousePos.GetPoint(), this.vm.m_DeviceVmPipe.PreviewPoints[IndexOfPoint].PointStatus);
                // The preview model is replaced and the control re-pointed. The ruler then
                // measures from the anchor's model to the preview's model.
                preview.UpdatePointModel(this.vm.m_DeviceVmPipe.PreviewPoints[IndexOfPoint], PointType.FreePoint);

                // Display point information in the ruler
                this.vm.UpdateRuler(this.vm.DraggedMiddlePoint.PointModel, preview.PointModel);

                // Update the control location
                Canvas.SetLeft(preview, this.vm.m_DeviceVmPipe.PreviewPoints[IndexOfPoint].X - (preview.Width / 2));
                // The preview control is centred on its new model position.
                Canvas.SetTop(preview, this.vm.m_DeviceVmPipe.PreviewPoints[IndexOfPoint].Y - (preview.Height / 2));
            }
        }

        /// <summary>
        /// Moves a line control and its end points to a new position
        /// </summary>
        /// <param name="drag">The dragged line.</param>
        /// <param name="mousePos">The coordinates of the mouse.</param>
        /// <param name="IsDrag">Whether the line is being dragged.</param>
        private void UpdateMoveLine(PipeMiddleLine drag, PointModel mousePos, bool IsDrag = true)
        {
            // Index of the dragged line
            int IndexOfPoint = this.vm.LineList.IndexOf(drag);
            // A line that is not in LineList is ignored.
            if (IndexOfPoint < 0)
            {
            }
            else
            {
                if (IsDrag)
                {
                    // In orthogonal mode the mouse keeps either the Y or the X of the line's own
                    // PointModel, so the segment can move along one axis only.
                    if (VmSelectionCanvas.IsOrthogonalMode)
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

                    // Negative coordinates are clamped to 0 before the line's ends are moved.
                    if (mousePos.X < 0)
                    {
                        mousePos.X = 0;
                    }

                    if (mousePos.Y < 0)
                    {
                        mousePos.Y = 0;
                    }

                    // UpdateOffsetPoint is called once with true and once with false, applying the
                    // mouse position to the line with each flag value.
                    drag.UpdateOffsetPoint(mousePos, true);
                    drag.UpdateOffsetPoint(mousePos, false);

                    // Update the end point controls
                    this.UpdateMovePoint(this.vm.PointList[IndexOfPoint], new PointModel(), IsDrag: false);
                    // The end handles PointList[i] and PointList[i + 1] are re-centred without
                    // snapping; line i always lies between them.
                    this.UpdateMovePoint(this.vm.PointList[IndexOfPoint + 1], new PointModel(), IsDrag: false);

                    // Display line information in the ruler
                    drag.UpdateLineModel(this.vm.m_DeviceVmPipe.Points[IndexOfPoint], this.vm.m_DeviceVmPipe.Points[IndexOfPoint + 1], PointType.FreePoint);
                    // The line model is re-read from its two end points in Points, and the ruler
                    // shows those two points.
                    this.vm.UpdateRuler(this.vm.m_DeviceVmPipe.Points[IndexOfPoint], this.vm.m_DeviceVmPipe.Points[IndexOfPoint + 1]);

                    Canvas.SetLeft(drag, drag.PointModel.X - (drag.Width / 2));
                    Canvas.SetTop(drag, drag.PointModel.Y - (drag.Height / 2));

                    // Update neighbouring lines
                    if (this.vm.LineList.Count >= 2)
                    {
                        if (IndexOfPoint == 0)
                        {
                            this.UpdateMoveLine(this.vm.LineList[IndexOfPoint + 1], new PointModel(), IsDrag: false);
                        }
                        else if (IndexOfPoint == (this.vm.LineList.Count - 1))
                        {
                            this.UpdateMoveLine(this.vm.LineList[IndexOfPoint - 1], new PointModel(), IsDrag: false);
                        }
                        else
                        {
                            this.UpdateMoveLine(this.vm.LineList[IndexOfPoint - 1], new PointModel(), IsDrag: false);
                            this.UpdateMoveLine(this.vm.LineList[IndexOfPoint + 1], new PointModel(), IsDrag: false);
                        }
                    }
                }
                else
                {
                    // Without a drag, the line model is only re-read from Points[i] and Points[i +
                    // 1] and the control re-centred.
                    drag.UpdateLineModel(this.vm.m_DeviceVmPipe.Points[IndexOfPoint], this.vm.m_DeviceVmPipe.Points[IndexOfPoint + 1], PointType.FreePoint);
                    Canvas.SetLeft(drag, drag.PointModel.X - (drag.Width / 2));
                    Canvas.SetTop(drag, drag.PointModel.Y - (drag.Height / 2));
                }
            }
        }

        /// <summary>
        /// Moves a preview line control and its end points to a new position
        /// </summary>
        /// <param name="preview">The preview line.</param>
        /// <param name="mousePos">The coordinates of the mouse.</param>
        /// <param name="IsDrag">Whether the line is being dragged.</param>
        private void UpdateMovePreviewLine(PipeMiddleLine preview, PointModel mousePos, bool IsDrag = true)
        {
            // Index of the preview line
            int IndexOfPoint = this.vm.PreviewLineList.IndexOf(preview);
            // A control that is not in PreviewLineList ends the method.
            if (IndexOfPoint < 0)
            {
                return;
            }
            else
            {
                if (IsDrag)
                {
                    if (VmSelectionCanvas.IsOrthogonalMode)
                    {
                        // Snapping here uses the real line through OriginPipeMiddleLine rather
                        // than the preview, so the preview keeps one coordinate of the real line's
                        // position.
                        if (GeometricCalculationHelper.IsXOverY(preview.OriginPipeMiddleLine.PointModel, mousePos))
                        {
                            mousePos.Y = preview.OriginPipeMiddleLine.PointModel.Y;
                        }
                        else
                        {
                            mousePos.X = preview.OriginPipeMiddleLine.PointModel.X;
                        }
                    }

                    // Negative coordinates are clamped to 0 before the preview line is moved.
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

                    // View
                    this.UpdateMovePreviewPoint(this.vm.PreviewPointList[IndexOfPoint], new PointModel(), IsDrag: false);
                    // Both preview end controls are re-centred without snapping, matching the end
                    // models that UpdateOffsetPoint changed.
                    this.UpdateMovePreviewPoint(this.vm.PreviewPointList[IndexOfPoint + 1], new PointModel(), IsDrag: false);

                    // Display line information in the ruler
                    preview.UpdateLineModel(this.vm.m_DeviceVmPipe.PreviewPoints[IndexOfPoint], this.vm.m_DeviceVmPipe.PreviewPoints[IndexOfPoint + 1], PointType.FreePoint);
                    // The ruler is given the real line's model and the preview line's model. This
                    // differs from the point case, which passes the whole point list.
                    this.vm.UpdateRuler(this.vm.DraggedMiddleLine.PointModel, this.vm.PreviewDraggedMiddleLine.PointModel);

                    // Update the control location
                    Canvas.SetLeft(preview, preview.PointModel.X - (preview.Width / 2));
                    Canvas.SetTop(preview, preview.PointModel.Y - (preview.Height / 2));
                }
                else
                {
                    // Without a drag, the preview line model is re-read from its two preview
                    // points and the control re-centred.
                    preview.UpdateLineModel(this.vm.m_DeviceVmPipe.PreviewPoints[IndexOfPoint], this.vm.m_DeviceVmPipe.PreviewPoints[IndexOfPoint + 1], PointType.FreePoint);

                    // View
                    Canvas.SetLeft(preview, preview.PointModel.X - (preview.Width / 2));
                    Canvas.SetTop(preview, preview.PointModel.Y - (preview.Height / 2));
                }
            }
        }

        /// <summary>
        /// Gets the designer canvas.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// The designer canvas
        /// </returns>
        private DesignerCanvas GetDesignerCanvas(DependencyObject element)
        {
            // The loop tests the element itself first, then walks visual parents until it finds a
            // DesignerCanvas or reaches the root.
            while (element != null && !(element is DesignerCanvas))
                element = VisualTreeHelper.GetParent(element);

            // The result is null when no DesignerCanvas is found, and both callers check for that
            // before reading its DataContext.
            return element as DesignerCanvas;
        }
    }
}
