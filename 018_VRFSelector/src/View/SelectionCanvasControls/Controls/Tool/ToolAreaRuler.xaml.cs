/*
 * Shows an area ruler as a set of draggable round handles over a canvas and keeps them in step
 * with the points of a ToolVmAreaRuler. When the DataContext becomes a ToolVmAreaRuler, the
 * control copies its point collection into a VmToolAreaRuler and rebuilds one PipeMiddlePoint per
 * point. Mouse handlers then move a captured handle, add further points while drawing, and snap
 * the system cursor onto nearby handles. vm.DraggedMiddlePoint is the shared state that decides
 * whether a click starts a drag, commits a drag, or adds a drawing point. Points and PointList
 * must stay in the same order, because a handle's index in PointList is used as its index in
 * Points.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Controls;
using VRFSelector.View.SelectionCanvasControls.ViewModel;
using VRFSelectionCanvas;
using VRFSelector.View.SelectionCanvasControls.Controls.Compoent;
using System.Windows;
using VRFSelectionCanvas.Helpers;
using VRFSelectionCanvas.Enum;
using System.Windows.Input;
using VRFSelector.Common;
using VRFSelectionCanvas.Model;

namespace VRFSelector.View.SelectionCanvasControls.Controls.Tool
{
    /// <summary>
    /// ToolAreaRuler.xaml 的交互逻辑
    /// </summary>
    public partial class ToolAreaRuler : UserControl
    {
        #region 变量区

        /// <summary>
        /// Shared settings from VmCanvasUISetting.GetInstance(); only AreaRulerColor.Size is read
        /// here, as the width and height passed to every handle.
        /// </summary>
        VmCanvasUISetting VmCanvasUI;

        #region 属性区

        /// <summary>
        /// Holds the model (VmAreaRuler), the point collection, the handle list PointList and the
        /// handle being dragged; it is also the DataContext of the areaRuler element.
        /// </summary>
        public VmToolAreaRuler vm { get; set; }

        #endregion
        #endregion

        #region 构造函数区
        public ToolAreaRuler()
        {
            InitializeComponent();

            VmCanvasUI = VmCanvasUISetting.GetInstance();
            // Starts with no model; VmAreaRuler and Points are filled in only when a
            // ToolVmAreaRuler arrives as DataContext.
            vm = new VmToolAreaRuler(null);

            // All wiring happens in this handler, so handles, events and area updates stay
            // inactive until a ToolVmAreaRuler is set as DataContext.
            this.DataContextChanged += ToolAreaRuler_DataContextChanged;
        }
        #endregion
        #region 事件处理区

        /// <summary>
        /// DataContext更新时
        /// </summary>
        private void ToolAreaRuler_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Any other DataContext type, or null, is ignored and leaves the current state as it
            // was.
            ToolVmAreaRuler arearuler = this.DataContext as ToolVmAreaRuler;
            if (arearuler != null)
            {
                //绑定数据
                vm.VmAreaRuler = arearuler;

                // The areaRuler element binds to the wrapper vm, not to the ToolVmAreaRuler
                // itself.
                areaRuler.DataContext = vm;

                //绑定改变
                vm.VmAreaRuler.PropertyChanged += VmAreaRuler_PropertyChanged;
                // vm.Points and the model's Points refer to the same collection, so every add or
                // replace below also changes the model.
                vm.Points = arearuler.Points;

                //在Points中保存的是预览坐标，所以需要加载
                Register();

                //防止更新出错
                if (arearuler.Points != null)
                {
                    // UpdateCircles rebuilds only when PointsChanged is true, so a null collection
                    // leaves the canvas untouched.
                    vm.PointsChanged = true;
                }
                else
                {
                    vm.PointsChanged = false;
                }

                if (vm.Points != null)
                {
                    // With exactly two points the ruler resumes drawing, and the last handle
                    // captures the mouse to follow it; any other count just rebuilds the handles
                    // and refreshes the area.
                    if (vm.Points.Count == 2)
                    {
                        UpdateDrawingCircles(true);
                    }
                    else
                    {
                        UpdateDrawingCircles(false);
                    }
                }

                // Refreshes the area again after the handles have been created or updated.
                vm.UpdatePointsArea();
            }
        }

        /// <summary>
        /// 属性值修改
        /// </summary>
        void VmAreaRuler_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ToolVmAreaRuler arearuler = sender as ToolVmAreaRuler;
            if (arearuler != null)
            {
                switch (e.PropertyName)
                {
                    // Only IsSelected is handled; a selected ruler gets its handles back, and a
                    // deselected ruler loses them while the areaRuler shape stays.
                    case "IsSelected":
                        vm.IsSelected = arearuler.IsSelected;
                        if (vm.IsSelected)
                        {
                            ReAddCircles();
                        }
                        else
                        {
                            ClearCircles();
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Points改变
        /// </summary>
        private void Points_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (vm.Points != null)
            {
                vm.UpdatePointsArea();
            }
        }
        /// <summary>
        /// UserControl_Loaded
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            LanguageHelper.GetElement(this);
        }
        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitControls()
        {
            UpdateCircles();
        }

        /// <summary>
        /// 注册PointsCollectChange
        /// </summary>
        private void Register()
        {
            if (vm.Points != null)
            {
                vm.Points.CollectionChanged += Points_CollectionChanged;
                if (vm.Points.Count > 0)
                {
                    vm.UpdatePointsArea();
                }
            }
        }
        /// <summary>
        /// 加载绘图部分
        /// </summary>
        private void UpdateDrawingCircles(bool IsDrawing)
        {
            // The control's Content must be a Canvas; any other content makes this cast throw an
            // InvalidCastException.
            Canvas canvas = (Canvas)Content;

            if (IsDrawing)
            {
                //从无到有
                if (vm.DraggedMiddlePoint == null)
                {
                    #region 从数据加载
                    UpdateCircles();
                    #endregion
                }
                else
                {
                    #region 从无到有
                    //保存预览点
                    PointModel middlepoint1 = vm.DraggedMiddlePoint.PointModel.Copy();
                    // Adding to Points raises CollectionChanged, which Register wired to
                    // UpdatePointsArea, so the area includes the new point right away.
                    vm.Points.Add(middlepoint1);

                    PipeMiddlePoint drawingmiddlepoint1 = new PipeMiddlePoint(middlepoint1, VmCanvasUI.CanvasUISetting.AreaRulerColor.Size, PointType.FreePoint);
                    // Canvas.SetLeft and SetTop place the top-left corner, so half the handle size
                    // is subtracted to centre it on the point; for example a 10-wide handle at X
                    // 100 sits at left 95.
                    Canvas.SetLeft(drawingmiddlepoint1, drawingmiddlepoint1.PointModel.X - (drawingmiddlepoint1.Width / 2));
                    Canvas.SetTop(drawingmiddlepoint1, drawingmiddlepoint1.PointModel.Y - (drawingmiddlepoint1.Height / 2));

                    // New handles get the same five handlers as those made in UpdateCircles, so
                    // they can be dragged, hovered and committed in the same way.
                    drawingmiddlepoint1.MouseLeftButtonDown += Ellipse_MouseLeftButtonDown;
                    drawingmiddlepoint1.MouseMove += Ellipse_MouseMove;
                    drawingmiddlepoint1.MouseEnter += Point_Line_MouseEnter;
                    drawingmiddlepoint1.MouseLeave += Point_Line_MouseLeave;
                    drawingmiddlepoint1.LostMouseCapture += Ellipse_LostMouseCapture;
                    //添加控件中
                    vm.PointList.Add(drawingmiddlepoint1);
                    canvas.Children.Add(drawingmiddlepoint1);

                    #endregion
                }

                // The newest handle becomes the dragged one; for example after a click with three
                // points, index 2 now follows the mouse in IsDrawing state.
                vm.DraggedMiddlePoint = vm.PointList[vm.PointList.Count - 1];
                vm.DraggedMiddlePoint.PointModel.PointStatus = PointStatus.IsDrawing;
                // Capturing the mouse sends later MouseMove events to this handle even when the
                // pointer is outside it, which lets Ellipse_MouseMove drag it.
                vm.DraggedMiddlePoint.CaptureMouse();
            }
            else
            {
                // Rebuilds the handles from the stored points without starting a drag.
                UpdateCircles();
                vm.UpdatePointsArea();
            }
        }


        /// <summary>
        /// 更新所有的点
        /// </summary>
        private void UpdateCircles()
        {
            if (vm.PointsChanged)
            {
                Canvas canvas = (Canvas)Content;

                // Children.Clear also removes the areaRuler shape, so it is added back first;
                // added first, it is drawn beneath the handles.
                vm.PointList.Clear();
                canvas.Children.Clear();

                canvas.Children.Add(areaRuler);

                if (vm.Points != null)
                {
                    foreach (PointModel point in vm.Points)
                    {
                        // Each handle wraps the PointModel from Points, so it refers to the same
                        // object that the collection holds.
                        PipeMiddlePoint middlepoint = new PipeMiddlePoint(point, VmCanvasUI.CanvasUISetting.AreaRulerColor.Size, PointType.FreePoint);
                        Canvas.SetLeft(middlepoint, point.X - (middlepoint.Width / 2));
                        Canvas.SetTop(middlepoint, point.Y - (middlepoint.Height / 2));

                        middlepoint.MouseLeftButtonDown += Ellipse_MouseLeftButtonDown;
                        middlepoint.MouseMove += Ellipse_MouseMove;
                        middlepoint.MouseEnter += Point_Line_MouseEnter;
                        middlepoint.MouseLeave += Point_Line_MouseLeave;
                        middlepoint.LostMouseCapture += Ellipse_LostMouseCapture;

                        //添加控件中
                        vm.PointList.Add(middlepoint);
                        canvas.Children.Add(middlepoint);
                    }
                }
            }
        }

        /// <summary>
        /// 清空圆圈事件
        /// </summary>
        private void ClearCircles()
        {
            Canvas canvas = (Canvas)Content;
            // Detaches the same five handlers attached on creation before each handle is removed,
            // leaving only the areaRuler shape on the canvas.
            foreach (var point in vm.PointList)
            {
                point.MouseLeftButtonDown -= Ellipse_MouseLeftButtonDown;
                
                point.MouseMove -= Ellipse_MouseMove;
                point.MouseEnter -= Point_Line_MouseEnter;
                point.MouseLeave -= Point_Line_MouseLeave;
                point.LostMouseCapture -= Ellipse_LostMouseCapture;

                canvas.Children.Remove(point);
            }
            vm.PointList.Clear();
        }

        /// <summary>
        /// 重新添加点事件
        /// </summary>
        private void ReAddCircles()
        {
            UpdateCircles();
        }



        /// <summary>
        /// 点击时
        /// </summary>
        private void Ellipse_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            //左键将要确定一个点
            #region 将要
            if (vm.DraggedMiddlePoint != null)
            {
                //需要先确定位置
                PointModel mousepoint = new PointModel(e.GetPosition(canvas), PointStatus.IsFree);

                // While drawing, a click commits the current position by copying it as a new
                // point, and drawing then continues with that new handle.
                if (vm.DraggedMiddlePoint.PointModel.PointStatus == PointStatus.IsDrawing)
                {
                    UpdateDrawingCircles(true);
                }
                else
                {
                    // Any other dragged handle is placed at the click position, released, and the
                    // handles are rebuilt from Points.
                    UpdateMovePoint(vm.DraggedMiddlePoint, mousepoint, true);
                    vm.DraggedMiddlePoint.ReleaseMouseCapture();

                    //初始一次
                    InitControls();
                }
                // Returning here means a click that ends a drag never also starts a new one.
                return;
            }
            #endregion

            if (vm.DraggedMiddlePoint == null)
            {
                // The clicked handle decides the action from its status: a drawing point continues
                // drawing, a free or hovered point is captured for dragging, and any other status
                // clears the drag.
                vm.DraggedMiddlePoint = sender as PipeMiddlePoint;
                switch (vm.DraggedMiddlePoint.PointModel.PointStatus)
                {
                    case PointStatus.IsDrawing:
                        UpdateDrawingCircles(true);
                        break;
                    case PointStatus.IsFree:
                    case PointStatus.IsOver:
                        vm.DraggedMiddlePoint.CaptureMouse();
                        break;
                    default:
                        vm.DraggedMiddlePoint = null;
                        break;
                }
            }
            else
            {
                //绘图中
                e.Handled = true;
            }

        }

        /// <summary>
        /// 鼠标移动时
        /// </summary>
        private void Ellipse_MouseMove(object sender, MouseEventArgs e)
        {
            //拖动长度线的一个点中
            if (vm.DraggedMiddlePoint != null && vm.DraggedMiddlePoint.IsMouseCaptured)
            {
                // Only a handle that holds the mouse capture is moved; otherwise moving the
                // pointer just tests for cursor snapping.
                PointModel mousepoint = new PointModel(e.GetPosition(canvas), PointStatus.IsFree);
                UpdateMovePoint(vm.DraggedMiddlePoint, mousepoint, true);
            }
            else
            {
                UpdateMouseOverPosition(sender, e);
            }
        }


        /// <summary>
        /// 鼠标持续悬浮 改变对应控件位置
        /// </summary>
        private void Point_Line_MouseEnter(object sender, MouseEventArgs e)
        {
            PointModel mousepoint = null;
            bool IsMouseCaptured = false;

            #region 获取鼠标位置
            // For the dragged handle, a drawing point takes the capture back; otherwise its model
            // is used only while it holds the capture.
            if (vm.DraggedMiddlePoint == sender)
            {
                if (vm.DraggedMiddlePoint.PointModel.PointStatus == PointStatus.IsDrawing)
                {
                    #region 将要
                    vm.DraggedMiddlePoint.CaptureMouse();
                    #endregion
                }
                else if (IsMouseCaptured = vm.DraggedMiddlePoint.IsMouseCaptured)
                {
                    mousepoint = vm.DraggedMiddlePoint.PointModel;
                }
            }
            else
            {
                PipeMiddlePoint middlepoint = sender as PipeMiddlePoint;
                if (middlepoint != null)
                {
                    mousepoint = middlepoint.PointModel;
                }
            }
            #endregion

            // IsMouseCaptured is true only when mousepoint was also set, so the check depends on
            // mousepoint; a drawing handle that just took the capture skips the cursor snap.
            if (mousepoint != null || IsMouseCaptured)
            {
                // Moves the system cursor onto the handle's centre; PointToScreen gives screen
                // coordinates, and the cast to int drops any fraction.
                Point screenPos = canvas.PointToScreen(mousepoint.GetPoint());
                System.Windows.Forms.Cursor.Position = new System.Drawing.Point((int)screenPos.X, (int)screenPos.Y);

                // Marks a free point as hovered, so a later click starts a drag of that handle.
                switch (mousepoint.PointStatus)
                {
                    case PointStatus.IsFree:
                        mousepoint.PointStatus = PointStatus.IsOver;
                        break;

                    case PointStatus.IsDrawing:
                    case PointStatus.IsOver:
                    default:
                        break;
                }
            }

            e.Handled = true;
        }

        /// <summary>
        /// 事件无效
        /// </summary>
        private void Ellipse_LostMouseCapture(object sender, MouseEventArgs e)
        {
            // A drawing point that loses capture falls back to IsOver, so a later click on it
            // drags it instead of adding a point.
            PipeMiddlePoint middlepoint = sender as PipeMiddlePoint;
            if (middlepoint != null)
            {
                if (middlepoint.PointModel.PointStatus == PointStatus.IsDrawing)
                {
                    middlepoint.PointModel.PointStatus = PointStatus.IsOver;
                }
            }

            // Clearing the dragged handle here is what ends a drag after ReleaseMouseCapture in
            // the click handler.
            if (vm.DraggedMiddlePoint == sender)
            {
                vm.DraggedMiddlePoint = null;
            }
        }

        /// <summary>
        /// 鼠标离开时
        /// </summary>
        private void Point_Line_MouseLeave(object sender, MouseEventArgs e)
        {
            PointModel mousepoint = null;
            bool IsMouseCaptured = false;

            #region 获取鼠标位置
            PipeMiddlePoint middlepoint = sender as PipeMiddlePoint;
            if (middlepoint != null)
            {
                mousepoint = middlepoint.PointModel;
            }
            #endregion
            // IsMouseCaptured is never set in this method, so only a PipeMiddlePoint sender has
            // its hovered state turned back to IsFree.
            if (mousepoint != null || IsMouseCaptured)
            {
                switch (mousepoint.PointStatus)
                {
                    case PointStatus.IsOver:
                        mousepoint.PointStatus = PointStatus.IsFree;
                        break;

                    case PointStatus.IsFree:
                    case PointStatus.IsDrawing:
                    default:
                        break;
                }
            }

            e.Handled = true;
        }

        /// <summary>
        /// 更新鼠标滑过时位置
        /// </summary>
        private void UpdateMouseOverPosition(object sender, MouseEventArgs e)
        {
            // Accepts either a PipeMiddleLine or a PipeMiddlePoint as sender; any other sender is
            // ignored.
            PointModel pointmodel = null;
            PipeMiddleLine middleline = sender as PipeMiddleLine;
            if (middleline != null)
            {
                pointmodel = middleline.PointModel;
            }
            else
            {
                PipeMiddlePoint middlepoint = sender as PipeMiddlePoint;
                if (middlepoint != null)
                {
                    pointmodel = middlepoint.PointModel;
                }
            }

            // When the pointer comes within 8.5 units of the point, as GetDistanceBetweenPoints
            // measures it, the system cursor is moved onto the point so a click lands on it
            // exactly.
            if (pointmodel != null)
            {
                //靠近时 屏幕点吸附一下
                if (GeometricCalculationHelper.GetDistanceBetweenPoints(new PointModel(e.GetPosition(canvas), PointStatus.IsFree), pointmodel) < 8.5) //8.5
                {
                    #region 屏幕吸附
                    Point screenPos = canvas.PointToScreen(pointmodel.GetPoint());
                    System.Windows.Forms.Cursor.Position = new System.Drawing.Point((int)screenPos.X, (int)screenPos.Y);
                    #endregion
                }
            }
        }


        /// <summary>
        /// 当进入移除状态 修改大小
        /// </summary>
        private void UpdateMovePoint(PipeMiddlePoint drag, PointModel mousePos, bool IsDrag = true)
        {
            //修改位置
            int index = vm.PointList.IndexOf(drag);

            // With IsDrag false the point is not changed, and the handle is only moved back to
            // where its model says.
            if (IsDrag)
            {
                if (VmSelectionCanvas.IsOrthogonalMode)
                {
                    #region 横平竖直
                    // Orthogonal snapping needs at least two points; with one point the mouse
                    // position is used as it is.
                    if (vm.Points.Count >= 2)
                    {
                        // The first point is lined up with the second on one axis: IsXOverY picks
                        // whether it takes the second point's Y or its X.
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
                            // The last point lines up with the nearer of its previous point and
                            // the first point, since it closes the shape.
                            if (GeometricCalculationHelper.GetDistanceBetweenPoints(mousePos, vm.Points[index - 1]) <= GeometricCalculationHelper.GetDistanceBetweenPoints(mousePos, vm.Points[0]))
                            {
                                if (GeometricCalculationHelper.IsXOverY(vm.Points[index - 1], mousePos))
                                {
                                    mousePos.Y = vm.Points[index - 1].Y;
                                    // After lining up on one axis, a position within 30 of the
                                    // corner formed with the other neighbour snaps there as well.
                                    // For example, with previous point (0,0), first point
                                    // (200,100) and mouse (10,95), IsXOverY returning false gives
                                    // (0,95), and then (0,100), which is within 30 of corner
                                    // (0,100).
                                    if (GeometricCalculationHelper.GetDistanceBetweenPoints(mousePos, new PointModel(vm.Points[0].X, vm.Points[index - 1].Y, PointStatus.IsFree)) < 30)
                                    {
                                        mousePos.X = vm.Points[0].X;
                                    }
                                }
                                else
                                {
                                    mousePos.X = vm.Points[index - 1].X;
                                    if (GeometricCalculationHelper.GetDistanceBetweenPoints(mousePos, new PointModel(vm.Points[index - 1].X, vm.Points[0].Y, PointStatus.IsFree)) < 30)
                                    {
                                        mousePos.Y = vm.Points[0].Y;
                                    }
                                }
                            }
                            else
                            {
                                if (GeometricCalculationHelper.IsXOverY(vm.Points[0], mousePos))
                                {
                                    mousePos.Y = vm.Points[0].Y;
                                    if (GeometricCalculationHelper.GetDistanceBetweenPoints(mousePos, new PointModel(vm.Points[index - 1].X, vm.Points[0].Y, PointStatus.IsFree)) < 30)
                                    {
                                        mousePos.X = vm.Points[index - 1].X;
                                    }
                                }
                                else
                                {
                                    mousePos.X = vm.Points[0].X;
                                    if (GeometricCalculationHelper.GetDistanceBetweenPoints(mousePos, new PointModel(vm.Points[0].X, vm.Points[index - 1].Y, PointStatus.IsFree)) < 30)
                                    {
                                        mousePos.Y = vm.Points[index - 1].Y;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A middle point lines up with the nearer of its two neighbours, then
                            // snaps to the corner made with the other neighbour when within 30.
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
                    #endregion
                }


                #region X,Y小于0时，设置为0
                // Negative coordinates are clamped to 0, so a handle can't be dragged past the
                // canvas's left or top edge.
                if (mousePos.X < 0)
                {
                    mousePos.X = 0;
                }
                if (mousePos.Y < 0)
                {
                    mousePos.Y = 0;
                }
                #endregion

                // Replacing the item keeps the old status and raises a Replace change, which
                // refreshes the area through Points_CollectionChanged; the handle then takes the
                // new model and is centred on it.
                vm.Points[index] = new PointModel(mousePos.GetPoint(), vm.Points[index].PointStatus);
                drag.UpdatePointModel(vm.Points[index], PointType.FreePoint);
                Canvas.SetLeft(drag, vm.Points[index].X - (drag.Width / 2));
                Canvas.SetTop(drag, vm.Points[index].Y - (drag.Height / 2));
            }
            else
            {
                //不需要更新点坐标
                Canvas.SetLeft(drag, drag.PointModel.X - (drag.Width / 2));
                Canvas.SetTop(drag, drag.PointModel.Y - (drag.Height / 2));
            }
        }

        /// <summary>
        /// 改变绘图时的当前点
        /// </summary>
        private void UpdateMoveDrawingPoint(PipeMiddlePoint drag, PipeMiddlePoint preview, PointModel mousePos)
        {
            //修改位置
            int index = vm.PointList.IndexOf(preview);

            //横平竖直
            if (VmSelectionCanvas.IsOrthogonalMode)
            {
                // Looks up preview in PointList and uses that index for Points; orthogonal
                // alignment to drag's point is applied only when preview is the first point.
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

            #region X,Y小于0时，设置为0
            if (mousePos.X < 0)
            {
                mousePos.X = 0;
            }
            if (mousePos.Y < 0)
            {
                mousePos.Y = 0;
            }
            #endregion

            // Like UpdateMovePoint, it replaces the point, keeping its status, and recentres the
            // preview handle.
            vm.Points[index] = new PointModel(mousePos.GetPoint(), vm.Points[index].PointStatus);
            preview.UpdatePointModel(vm.Points[index], PointType.FreePoint);
            Canvas.SetLeft(preview, vm.Points[index].X - (preview.Width / 2));
            Canvas.SetTop(preview, vm.Points[index].Y - (preview.Height / 2));
        }

        private void Ruler_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            #region 初始化
            // Return and Escape both rebuild the handles from the stored points.
            switch (e.Key)
            {
                case Key.Return:
                case Key.Escape:
                    InitControls();
                    break;
            }
            #endregion
            // Leaving the event unhandled lets other elements still receive the key.
            e.Handled = false;
        }
        #endregion
    }
}
