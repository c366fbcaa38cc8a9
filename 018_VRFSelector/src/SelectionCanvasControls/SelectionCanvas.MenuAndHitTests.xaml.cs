/*
 * Context-menu handlers and mouse hit-testing for the selection canvas. Most device commands act
 * only when a device was right-clicked, which leaves it in myDesignerCanvas.EditDeviceVm; they
 * hand the work to vmCanvas or vmDrawing, and several clear EditDeviceVm when done. Move and copy
 * build a tool object, switch vmCanvas.m_MouseOperationStatus and add the tool to the canvas, so
 * later mouse input drives that tool. PreviewMouseMove pans the scroll viewer, runs a visual hit
 * test through MouseMoveHitTestFilter to snap the cursor onto connectors, midpoints and pipes, and
 * moves the overlay grids with the mouse. The two left-button filters record what was hit in
 * HitPipeConnector, HitDeviceVm and HitDeviceVmPipe on myDesignerCanvas, and any call that does
 * not return Stop clears all three.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using VRFDataBase;
using System.Windows.Media.Effects;
using VRFSelectionCanvas.Enum;
using VRFCommon.Enum;
using System.Windows.Forms;
using VRFSelector.Common;
using VRFSelector.View.SelectionCanvasControls;
using System.Windows.Threading;
using VRFSelectionCanvas;
using VRFSelectionCanvas.Helpers;
using VRFSelectionCanvas.Model;
using System.Windows.Interop;
using WpfImage = System.Windows.Controls.Image;
using System.Drawing.Imaging;
using VRFSelector.View.SelectionCanvasControls.Controls.Device;
using VRFSelector.View.SelectionCanvasControls.ViewModel;

using VRFSelector.View.SelectionCanvasControls.Controls.Compoent;
using VRFSelector.View.Dialog;
using VRFSelector.Model;

using VRFSelector.ViewModel.Logic;
using VRFSelector.ViewModel.Model.ReportModel.V1_0;

using VRFSelector.ViewModel;

namespace VRFSelector.SelectionCanvasControls
{
    #region UI
    /// <summary>
    /// SelectionCanvas.xaml 的交互逻辑
    /// </summary>
    public partial class SelectionCanvas : System.Windows.Controls.UserControl
    {
        #region Context Menu Click Event

        /// <summary>
        /// 移动设备
        /// </summary>
        private void device_move_Click(object sender, RoutedEventArgs e)
        {
            // Without a right-clicked device nothing happens; otherwise every selected DeviceVm
            // joins the move, and selected items that are not DeviceVm are left out.
            if (myDesignerCanvas.EditDeviceVm != null)
            {
                ObservableCollection<DeviceVm> deviceVmsSelecteds = new ObservableCollection<DeviceVm>();

                foreach (SelectableDesignerItemViewModelBase selectableDesignerItemViewModelBase in vmCanvas.SelectedItems)
                {
                    DeviceVm device = selectableDesignerItemViewModelBase as DeviceVm;
                    if (device != null)
                    {
                        deviceVmsSelecteds.Add(device);
                    }
                }
                // The tool gets both the clicked device and the selected devices. EditDeviceVm is
                // cleared after the tool is added, so the menu target does not linger into the
                // next command.
                vmCanvas.m_MouseOperationStatus = MouseOperationStatus.MovingDevice;
                myDesignerCanvas.ToolMovingDevice = new ToolVmMovingDevice(myDesignerCanvas.EditDeviceVm, deviceVmsSelecteds);
                vmDrawing.AddDeviceToCanvas(myDesignerCanvas.ToolMovingDevice, vmCanvas);
                myDesignerCanvas.EditDeviceVm = null;
            }
        }

        /// <summary>
        /// 复制
        /// </summary>
        private void device_copy_Click(object sender, RoutedEventArgs e)
        {
            if (myDesignerCanvas.EditDeviceVm != null)
            {
                // AddDeviceToItemsCopy fills ItemsCopy. If it stays empty, the only effect of this
                // handler is clearing EditDeviceVm.
                vmCanvas.AddDeviceToItemsCopy();

                if (vmCanvas.ItemsCopy.Count > 0)
                {
                    ObservableCollection<DeviceVm> tempDevices = new ObservableCollection<DeviceVm>();

                    // The waiting list is cleared first so that, after each
                    // CanvasCopyIndoorTempData call, GetWaitingIUDsLastIndex points at the copy
                    // just made for the current unit.
                    vmDrawing.m_VmIndoor.ClearWaitingIDUs();
                    foreach (DeviceVmIndoor deviceVmIndoor in vmCanvas.ItemsCopy)
                    {
                        // Units whose guid finds no IDU are skipped, so tempDevices can hold fewer
                        // items than ItemsCopy.
                        BaseIndoor idu = vmDrawing.m_VmIndoor.GetIDU(deviceVmIndoor.m_DeviceData.m_DeviceGuid);
                        if (idu != null)
                        {
                            List<BaseIndoor> list = new List<BaseIndoor>();
                            list.Add(idu);
                            vmDrawing.m_VmIndoor.CanvasCopyIndoorTempData(list);

                            // The copy keeps the original's Left/Top position but is bound to the
                            // freshly copied device data, not to the source unit's data.
                            DeviceVmIndoor deviceVmCopy = new DeviceVmIndoor(new Point(deviceVmIndoor.Left, deviceVmIndoor.Top),
                                vmDrawing.m_VmIndoor.m_WaitingIDUs[vmDrawing.m_VmIndoor.GetWaitingIUDsLastIndex()].m_DeviceData);
                            tempDevices.Add(deviceVmCopy);
                        }
                    }
                    // The copy tool takes the clicked device plus the new copies and is added to
                    // the canvas like the move tool.
                    vmCanvas.m_MouseOperationStatus = MouseOperationStatus.CopyDevice;
                    myDesignerCanvas.ToolCopyDevice = new ToolVmCopyDevice(myDesignerCanvas.EditDeviceVm, tempDevices);
                    vmDrawing.AddDeviceToCanvas(myDesignerCanvas.ToolCopyDevice, vmCanvas);
                }
                myDesignerCanvas.EditDeviceVm = null;
            }
        }

        /// <summary>
        /// 按固定角度旋转
        /// </summary>
        private void device_rotate_fixed_Click(object sender, RoutedEventArgs e)
        {
            if (myDesignerCanvas.EditDeviceVm != null)
            {
                // The angle comes from the clicked device's m_FixedAngel; vmCanvas performs the
                // rotation itself.
                vmCanvas.DeviceRotate_Fixed(myDesignerCanvas.EditDeviceVm.m_FixedAngel);
            }
        }

        /// <summary>
        /// 设备拖动到图层
        /// </summary>
        private void DeiverToLayer_Click(object sender, RoutedEventArgs e)
        {
            if (myDesignerCanvas.EditDeviceVm != null)
            {
                // The menu item's Tag must hold a boxed Guid for the cast to succeed. Only the
                // clicked device changes layer here, whereas AddDeiverToLayer_Click applies to the
                // whole selection.
                System.Windows.Controls.MenuItem menu = sender as System.Windows.Controls.MenuItem;
                myDesignerCanvas.EditDeviceVm.EditLayerGuid((Guid)menu.Tag);
            }
        }


        /// <summary>
        /// 按自定义角度旋转
        /// </summary>
        private void device_rotate_incremental_Click(object sender, RoutedEventArgs e)
        {
            if (myDesignerCanvas.EditDeviceVm != null)
            {
                // Same pattern as the fixed rotation, but the step comes from the clicked device's
                // m_IncreAngel.
                vmCanvas.DeviceRotate_Incre(myDesignerCanvas.EditDeviceVm.m_IncreAngel);
            }
        }

        /// <summary>
        /// 顺时针旋转90°
        /// </summary>
        private void device_rotate1_Click(object sender, RoutedEventArgs e)//顺指针旋转
        {
            if (myDesignerCanvas.EditDeviceVm != null)
            {
                // Fixed quarter turn clockwise, delegated to vmCanvas.
                vmCanvas.DeviceRotate_Clockwise();
            }
        }

        /// <summary>
        /// 逆时针旋转90°
        /// </summary>
        private void device_rotate2_Click(object sender, RoutedEventArgs e)
        {
            if (myDesignerCanvas.EditDeviceVm != null)
            {
                // Fixed quarter turn counterclockwise, delegated to vmCanvas.
                vmCanvas.DeviceRotate_Counterclockwise();
            }
        }

        /// <summary>
        /// 水平镜像翻转
        /// </summary>
        private void device_horizontal_mirror_flip_Click(object sender, RoutedEventArgs e)
        {
            if (myDesignerCanvas.EditDeviceVm != null)
            {
                // Flips are delegated to vmCanvas and need a right-clicked device just like
                // rotation.
                vmCanvas.HorizontalMirrorFlip();
            }
        }

        /// <summary>
        /// 垂直镜像翻转
        /// </summary>
        private void device_vertical_mirror_flip_Click(object sender, RoutedEventArgs e)
        {
            if (myDesignerCanvas.EditDeviceVm != null)
            {
                vmCanvas.VerticalMirrorFlip();
            }
        }

        /// <summary>
        /// 连接设备
        /// </summary>
        private void device_connect_Click(object sender, RoutedEventArgs e)
        {
            if (myDesignerCanvas.EditDeviceVm != null)
            {

            }
        }

        /// <summary>
        /// 删除设备
        /// </summary>
        private void device_delete_Click(object sender, RoutedEventArgs e)
        {
            // Deletes the whole current selection and does not check EditDeviceVm.
            DeleteItemFromCanvas(vmCanvas.SelectedItems, false);
        }

        /// <summary>
        /// 脱开设备
        /// </summary>
        private void device_disconnect_Click(object sender, RoutedEventArgs e)
        {
            // A right-clicked pipe connector takes priority. Only that single point is
            // disconnected, and the selected devices are left alone.
            if (myDesignerCanvas.EditPipeConnector != null)
            {
                DisConnectDevicePoint(myDesignerCanvas.EditPipeConnector);
                myDesignerCanvas.EditPipeConnector = null;
            }
            else
            {
                if (myDesignerCanvas.EditDeviceVm != null)
                {
                    // With no connector, every selected DeviceVm is disconnected, not just the
                    // clicked one.
                    foreach (SelectableDesignerItemViewModelBase selectableDesignerItemViewModelBase in vmCanvas.SelectedItems)
                    {
                        DeviceVm device = selectableDesignerItemViewModelBase as DeviceVm;
                        if (device != null)
                        {
                            DisConnectDeviceVm(device);
                        }
                    }

                    myDesignerCanvas.EditDeviceVm = null;
                }
            }
        }

        /// <summary>
        /// 向左对齐
        /// </summary>
        private void device_LeftAlign_Click(object sender, RoutedEventArgs e)
        {
            // Every align command first asks vmCanvas.IsAllowAlign, and does nothing when it
            // refuses.
            if (vmCanvas.IsAllowAlign())
            {
                // Left align moves the selection to the smallest Left value among the selected
                // items.
                vmCanvas.SetDeviceLeftPoint(vmCanvas.GetSelectedItemsMiniLeftValue(), true);
            }
        }

        /// <summary>
        /// 向中心对齐
        /// </summary>
        private void device_CenterAlign_Click(object sender, RoutedEventArgs e)
        {
            if (vmCanvas.IsAllowAlign())
            {
                // Center uses the midpoint of the smallest and largest Left values. For example,
                // Lefts of 100 and 300 give 200.
                vmCanvas.SetDeviceLeftPoint((vmCanvas.GetSelectedItemsMaxLeftValue() + vmCanvas.GetSelectedItemsMiniLeftValue()) / 2);
            }
        }

        /// <summary>
        /// 向中间对齐
        /// </summary>
        private void device_MiddleAlign_Click(object sender, RoutedEventArgs e)
        {
            if (vmCanvas.IsAllowAlign())
            {
                // Vertical counterpart of center align, using the midpoint of the smallest and
                // largest Top values. For example, Tops of 40 and 120 give 80.
                vmCanvas.SetDeviceTopPoint((vmCanvas.GetSelectedItemsMaxTopValue() + vmCanvas.GetSelectedItemsMiniTopValue()) / 2);
            }
        }

        /// <summary>
        /// 向右对齐
        /// </summary>
        private void device_RightAlign_Click(object sender, RoutedEventArgs e)
        {
            if (vmCanvas.IsAllowAlign())
            {
                // Right align uses the largest Left value. Its flag is false, where left align
                // passes true.
                vmCanvas.SetDeviceLeftPoint(vmCanvas.GetSelectedItemsMaxLeftValue(), false);
            }
        }

        /// <summary>
        /// 向顶端对齐
        /// </summary>
        private void device_TopAlign_Click(object sender, RoutedEventArgs e)
        {
            if (vmCanvas.IsAllowAlign())
            {
                // Top align uses the smallest Top value, with the same true flag as left align.
                vmCanvas.SetDeviceTopPoint(vmCanvas.GetSelectedItemsMiniTopValue(), true);
            }
        }

        /// <summary>
        /// 向底部对齐
        /// </summary>
        private void device_BottomAlign_Click(object sender, RoutedEventArgs e)
        {
            if (vmCanvas.IsAllowAlign())
            {
                // Bottom align uses the largest Top value, with the same false flag as right
                // align.
                vmCanvas.SetDeviceTopPoint(vmCanvas.GetSelectedItemsMaxTopValue(), false);
            }
        }

        //选择
        private void SelectMenu_Click(object sender, RoutedEventArgs e)
        {
            // Returns the mouse to plain selection mode.
            vmCanvas.m_MouseOperationStatus = MouseOperationStatus.Free;
        }

        //平移
        private void PanDragMenu_Click(object sender, RoutedEventArgs e)
        {
            // PanDrag mode makes LoaclCanvas_PreviewMouseMove scroll the view instead of
            // hit-testing normally.
            vmCanvas.m_MouseOperationStatus = MouseOperationStatus.PanDrag;
        }

        //重做
        private void Redo_Click(object sender, RoutedEventArgs e)
        {
            // Redo receives the floor locations of all devices on the working layer's floor.
            vmCanvas.RedoCommand.Execute(systemTree.GetAllDeviceFloorLocation(vmCanvas.m_WorkingLayer.FloorGuid));
        }

        //撤销
        private void Undo_Click(object sender, RoutedEventArgs e)
        {
            // Undo receives the same floor-location data as redo.
            vmCanvas.UndoCommand.Execute(systemTree.GetAllDeviceFloorLocation(vmCanvas.m_WorkingLayer.FloorGuid));
        }

        /// <summary>
        /// 导出图片
        /// </summary>
        private void ExportCanvasImage_Click(object sender, RoutedEventArgs e)
        {
            //缩放比例
            zoomBox.ResetScale();
            // The zoom is reset before the dialog opens, so the saved image is taken at the reset
            // scale even if the user cancels.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "PNG (*.PNG)|*.PNG";
            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The canvas is rendered at 96 DPI into the chosen PNG path.
                PageCommon.SaveSelectionCanvasToImage(myDesignerCanvas, 96, saveFileDialog.FileName);
            }
        }

        /// <summary>
        /// 导入底图
        /// </summary>
        private void ImportFloorPlan_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Any exception in this block, from the dialog or from loading the file, is logged
                // and swallowed, and the user gets no message.
                VmSelectionCanvas vmSelectionCanvas = this.DataContext as VmSelectionCanvas;
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Filter = "(*.png）|*.png|(*.pdf）|*.pdf";
                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    VmCanvasUISetting vmCanvasUISetting = VmCanvasUISetting.GetInstance();
                    // The extension check ignores case. A file matching neither .pdf nor .png is
                    // silently ignored, and both paths pass the background colour from the shared
                    // canvas UI setting.
                    if (openFileDialog.FileName.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase))
                    {
                        vmSelectionCanvas.SetBackground_PDF(openFileDialog.FileName, vmCanvasUISetting.CanvasUISetting.BackgroudColor);
                    }
                    else if (openFileDialog.FileName.EndsWith(".png", StringComparison.OrdinalIgnoreCase))
                    {
                        vmSelectionCanvas.SetBackground(openFileDialog.FileName, vmCanvasUISetting.CanvasUISetting.BackgroudColor);
                    }
                }
            }
            catch (Exception err)
            {
                VRFCommon.VRFHelper.Logger.Log(VRFCommon.LogType.Error, err);
            }
        }

        /// <summary>
        /// 清除底图
        /// </summary>
        private void ClearFloorPlan_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // As with import, failures are logged and swallowed.
                VmSelectionCanvas vmSelectionCanvas = this.DataContext as VmSelectionCanvas;
                vmSelectionCanvas.ClearBackground();
            }
            catch (Exception err)
            {
                VRFCommon.VRFHelper.Logger.Log(VRFCommon.LogType.Error, err);
            }
        }

        /// <summary>
        /// 取消
        /// </summary>
        private void EscapeMenu_Click(object sender, RoutedEventArgs e)
        {
            // Cancel drops the right-clicked target and returns the mouse to Free mode, ending any
            // move, copy, line or pan mode.
            myDesignerCanvas.EditDeviceVm = null;
            vmCanvas.m_MouseOperationStatus = MouseOperationStatus.Free;
        }

        /// <summary>
        /// 删除
        /// </summary>
        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            DeleteItemFromCanvas(vmCanvas.SelectedItems, false);
        }

        /// <summary>
        /// 图层设置
        /// </summary>
        private void NewLayer_Click(object sender, RoutedEventArgs e)
        {
            // The layer dialog is modal and owned by the hosting window. When it reports
            // IsWinClose, the LayerSettings toggle is unchecked to match.
            VmLayerManagement vmLayerManagement = new VmLayerManagement(vmCanvas);
            WinLayerManagement winLayerManagement = new WinLayerManagement(vmLayerManagement, true);
            winLayerManagement.Owner = Window.GetWindow(this);
            PageCommon.ShowDialog(winLayerManagement);
            if(winLayerManagement.IsWinClose)
            {
                LayerSettings.IsChecked = false;
            }
        }

        /// <summary>
        /// 导出PDF
        /// </summary>
        private void ReportPDF_Click(object sender, RoutedEventArgs e)
        {
            // Exports the designer canvas returned by GetDesignerCanvas to PDF.
            ExportCanvasToPdf exportCanvasToPdf = new ExportCanvasToPdf();
            exportCanvasToPdf.ExportPdfFromCanvas(GetDesignerCanvas());
        }

        /// <summary>
        /// 设备拖到图层
        /// </summary>
        private void AddDeiverToLayer_Click(object sender, RoutedEventArgs e)
        {
            // Applies the layer Guid from the menu Tag to every selected item, and does nothing
            // when the selection is empty.
            if (vmCanvas.SelectedItems.Count != 0)
            {
                System.Windows.Controls.MenuItem menu = sender as System.Windows.Controls.MenuItem;
                vmCanvas.SetAllSelectedDeviceLayer((Guid)menu.Tag);
            }
        }

        /// <summary> 
        /// 可视化画布鼠标移动操作方法体
        /// </summary> 
        //  因为mouserover的时候，是e.source是DesignerItemViewModelBase的contrenpresenter，获取不到devicepipe
        //  所以命中测试 e.Savesource里(devicepipe,devicebranch,orthogonalregion)
        //  分别执行方法
        private void LoaclCanvas_PreviewMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Everything in this handler depends on vmCanvas. Before it is set, mouse moves do
            // nothing here.
            if (vmCanvas != null)
            {
                //平移背景
                if (vmCanvas.m_MouseOperationStatus == MouseOperationStatus.PanDrag)
                {
                    // This return leaves the whole handler, so while panning without a start point
                    // the hit test and overlay updates are skipped too.
                    if (!ptStart.HasValue) return;//ptStart不为空的时候进行以下操作，通过y轴偏移量设置背景图移动

                    // Positions are compared in screen coordinates, so scrolling the content does
                    // not change the measured mouse delta.
                    Point p = PointToScreen(e.GetPosition(this));
                    // For example, ptStart.X 500 and p.X 520 lower the horizontal offset by 20, so
                    // the content follows the mouse.
                    double offsetHeight = DesignerScrollViewer.HorizontalOffset - (p.X - ptStart.Value.X);
                    double offsetVertical = DesignerScrollViewer.VerticalOffset - (p.Y - ptStart.Value.Y);
                    DesignerScrollViewer.ScrollToHorizontalOffset(offsetHeight);
                    DesignerScrollViewer.ScrollToVerticalOffset(offsetVertical);
                    // Storing the current point makes each move apply only the delta since the
                    // previous event.
                    ptStart = p;
                    // The event is marked handled, but execution continues into the hit test
                    // below.
                    e.Handled = true;
                }
                //命中测试德拉格
                ContentPresenter contentPresenter = e.Source as ContentPresenter;
                // The hit test runs only when the event came from a ContentPresenter.
                // MouseMoveHitTestFilter does the snapping work while the visual tree is walked at
                // the mouse position.
                if (contentPresenter != null)
                {
                    VisualTreeHelper.HitTest(myDesignerCanvas, new HitTestFilterCallback(MouseMoveHitTestFilter), new HitTestResultCallback(MyHitTestResult), new PointHitTestParameters(e.GetPosition(myDesignerCanvas)));
                }
                // The overlays are positioned relative to OutSideGrid, not to the designer canvas.
                Point posmouseover = e.MouseDevice.GetPosition(this.OutSideGrid);
                initCursorLayout(posmouseover);
                initToolsLayout(posmouseover);
            }

        }
        //对图层进行初始化
        private void initCursorLayout(Point p)
        {
            // The icon and text overlays sit 10 units right of and below the pointer, so they do
            // not cover it.
            Canvas.SetLeft(IconGrid, p.X + 10);
            Canvas.SetTop(IconGrid, p.Y + 10);
            Canvas.SetLeft(TextGrid, p.X + 10);
            Canvas.SetTop(TextGrid, p.Y + 10);

            // 放大移动底部缩略图的边框导航线
            Rect rect = vb.Viewbox;
            // The thumbnail viewbox keeps its size and is re-centred on p. For example, a 200×100
            // box with p at (500,300) gets X 400 and Y 250.
            double wt = rect.Width / 2;
            double ht = rect.Height / 2;
            rect.X = p.X - wt;
            rect.Y = p.Y - ht;
            vb.Viewbox = rect;
        }

        /// <summary>
        /// 初始化绘图工具栏
        /// </summary>
        /// <param name="p"></param>
        private void initToolsLayout(Point p)
        {
            // The tool overlay sits 3 units from the pointer, closer than the cursor icon.
            Canvas.SetLeft(ToolGrid, p.X + 3);
            Canvas.SetTop(ToolGrid, p.Y + 3);
        }
        /// <summary>
        /// Jumps the system cursor onto pm when the mouse is within limit canvas units of it. The
        /// target is converted to screen coordinates and truncated to whole pixels; with limit 10,
        /// a distance of 6 snaps and a distance of 12 does not. A null pm does nothing.
        /// </summary>
        private void UpdateMouseOverPosition(PointModel pm, double limit)
        {
            if (pm != null)
            {
                if (GeometricCalculationHelper.GetDistanceBetweenPoints(new PointModel(Mouse.GetPosition(myDesignerCanvas)), pm) < limit)
                {
                    Point p = myDesignerCanvas.PointToScreen(pm.GetPoint());
                    System.Windows.Forms.Cursor.Position = new System.Drawing.Point((int)p.X, (int)p.Y);
                }
            }
        }
        #endregion
        #region HitTestResultCallback
        /// <summary> 
        /// 选择结果的迭代返回
        /// </summary> 
        /// <param name="o">枚举对象开始导航返回的对象</param> 
        public HitTestFilterBehavior PreviewMouseLeftButtomHitTestFilter(DependencyObject o)
        {
            //默认有在对象上操作
            HitTestFilterBehavior hitTestFilterBehavior = HitTestFilterBehavior.Continue;

            //单控件单设备连接其他单设备管道管道
            DevicePipe devicePipe = o as DevicePipe;
            // Only DevicePipe elements are examined. Any other element returns ContinueSkipSelf,
            // which skips the element but still visits its children.
            if (devicePipe != null)
            {
                DeviceVmPipe deviceVmPipe = devicePipe.DataContext as DeviceVmPipe;
                //是否要连接 单设备管道
                if (vmCanvas.m_MouseOperationStatus == MouseOperationStatus.Line && deviceVmPipe.Points.Count > 1 && deviceVmPipe.Points.Last().PointStatus != PointStatus.Middle)
                {
                    // The current mouse position is the candidate join point.
                    PointModel endPoint = new PointModel(Mouse.GetPosition(myDesignerCanvas));
                    //判断点击的管道和拖拽出去的管道是否在拖拽点上有交集点 如果有交集点 将会记录下这条线作为连接线
                    if (devicePipe.GetResultOfPipeConnectPipe(endPoint))
                    {
                        // Recording the pipe and stopping keeps it, because the reset block below
                        // runs only when the result is not Stop.
                        myDesignerCanvas.HitDeviceVmPipe = deviceVmPipe;
                        hitTestFilterBehavior = HitTestFilterBehavior.Stop;
                    }
                }
            }
            else
            {
                hitTestFilterBehavior = HitTestFilterBehavior.ContinueSkipSelf;
            }
            //接收传入的值，如果是停止状态则说明 单设备管道和单设备管道连接 则不初始化连接状态 如果是false则会初始化
            if (hitTestFilterBehavior != HitTestFilterBehavior.Stop)
            {
                myDesignerCanvas.HitPipeConnector = null;
                myDesignerCanvas.HitDeviceVm = null;
                myDesignerCanvas.HitDeviceVmPipe = null;
            }
            return hitTestFilterBehavior;
        }
        public HitTestFilterBehavior MouseLeftButtomHitTestFilter(DependencyObject o)
        {
            HitTestFilterBehavior hitTestFilterBehavior = HitTestFilterBehavior.Continue;

            // Collapsed grids are skipped with their whole subtree. Visible grids return Continue,
            // so their children are still tested.
            Grid grid = o as Grid;
            if (grid != null)
            {
                if (grid.Visibility == Visibility.Collapsed)
                {
                    hitTestFilterBehavior = HitTestFilterBehavior.ContinueSkipSelfAndChildren;
                }
            }
            else
            {
                PipeConnector pipeConnector = o as PipeConnector;
                //如果选择的是连接点，那么绘制管道时就连接到连接点上，并且结束绘制
                if (pipeConnector != null && pipeConnector.Visibility == Visibility.Visible)
                {
                    if (pipeConnector.DevicePointModel != null &&
                      pipeConnector.DevicePointModel.m_ActualPositionPoint != null &&
                      pipeConnector.DevicePointModel.m_ActualPositionPoint.PointStatus != PointStatus.Disconnect)
                    {
                        if (pipeConnector.DevicePointModel.IsHitTestVisible)
                        {
                            myDesignerCanvas.HitPipeConnector = pipeConnector;
                        }
                    }
                    hitTestFilterBehavior = HitTestFilterBehavior.Stop;
                }
                else
                {
                    //设备分歧管接管
                    DeviceBranch deviceBranch = o as DeviceBranch;
                    // A branch is recorded as HitDeviceVm only while a pipe middle point is being
                    // dragged. Otherwise the result stays Continue.
                    if (deviceBranch != null)
                    {
                        //管道拖拽中间点
                        if (myDesignerCanvas.DragPipeMiddlePoint != null)
                        {
                            DeviceVm deviceVm = deviceBranch.DataContext as DeviceVm;
                            myDesignerCanvas.HitDeviceVm = deviceVm;
                            hitTestFilterBehavior = HitTestFilterBehavior.Stop;
                        }
                    }
                    else
                    {
                        //正交区域
                        OrthogonalRegion orthogonalRegion = o as OrthogonalRegion;
                        if (orthogonalRegion != null)
                        {
                            // This reads the region's DataContext as VmDevicePipe and works with
                            // the pipe it wraps.
                            VmDevicePipe vmDevicePipe = orthogonalRegion.DataContext as VmDevicePipe;
                            DeviceVmPipe selectionPipe = vmDevicePipe.m_DeviceVmPipe;
                            // With orthogonal snap on and a region point set, the dragged point's
                            // origin is moved onto the region. The result stays Continue, so the
                            // walk goes on.
                            if (VmSelectionCanvas.IsOrthogonalSnap && selectionPipe.m_OrthogonalRegionPoint != null)
                            {
                                myDesignerCanvas.HitDeviceVmPipe = selectionPipe.m_OrthogonalRegionPoint.m_DeviceVmPipe;
                                myDesignerCanvas.DragPipeMiddlePoint.OriginPipeMiddlePoint.PointModel.DragMoveOrthogonalRegionPoint();
                            }
                        }
                        else
                        {
                            //单设备管道
                            DevicePipe devicePipe = o as DevicePipe;
                            if (devicePipe != null)
                            {
                                DeviceVmPipe deviceVmPipe = devicePipe.DataContext as DeviceVmPipe;
                                //分歧管拖拽和线管绘制
                                if (myDesignerCanvas.DragPipeMiddlePoint != null && !deviceVmPipe.Points.Contains(myDesignerCanvas.DragPipeMiddlePoint.OriginPipeMiddlePoint.PointModel) && !deviceVmPipe.PreviewPoints.Contains(myDesignerCanvas.DragPipeMiddlePoint.PointModel))
                                {
                                    //判断点击的管道和拖拽出去的管道是否在拖拽点上有交集点 如果有交集点 将会记录下这条线作为连接线
                                    if (devicePipe.GetResultOfPipeConnectPipe(myDesignerCanvas.DragPipeMiddlePoint.PointModel))
                                    {
                                        myDesignerCanvas.HitDeviceVmPipe = deviceVmPipe;
                                        hitTestFilterBehavior = HitTestFilterBehavior.Stop;
                                    }
                                }
                                else if (vmCanvas.m_MouseOperationStatus == MouseOperationStatus.Line)
                                {
                                    if (deviceVmPipe.Points.Count > 1 && deviceVmPipe.Points.Last().PointStatus != PointStatus.Middle)
                                    {
                                        PointModel endPoint = new PointModel(Mouse.GetPosition(myDesignerCanvas));
                                        //判断点击的管道和拖拽出去的管道是否在拖拽点上有交集点 如果有交集点 将会记录下这条线作为连接线
                                        if (devicePipe.GetResultOfPipeConnectPipe(endPoint))
                                        {
                                            // The click point is projected perpendicularly onto
                                            // the pipe, so the new pipe starts exactly on it.
                                            endPoint = GeometricCalculationHelper.FindIntersectionsWithPerpendicularLine(deviceVmPipe.Points, endPoint);
                                            PipeData pipeData = canvasLogic.SetPipeModel(vmCanvas);
                                            ObservableCollection<PointModel> points = new ObservableCollection<PointModel>();
                                            points.Add(endPoint.Copy());
                                            // The stub has two points: a copy of the projected
                                            // point and that point offset by (0, 50).
                                            points.Add(endPoint.GetOffsetPointModel(0, 50));

                                            DeviceVmPipe tempDeviceVmPipe = new DeviceVmPipe(points, pipeData);
                                            vmDrawing.AddDeviceToCanvas(tempDeviceVmPipe, vmCanvas);

                                            // The stub's first point is joined to the clicked
                                            // pipe, using the canvas's m_QuickConnectMerge
                                            // setting.
                                            ConnectPipeAndPipe(deviceVmPipe, tempDeviceVmPipe.Points[0], true, vmCanvas.m_QuickConnectMerge);

                                            hitTestFilterBehavior = HitTestFilterBehavior.Stop;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Elements that are none of the handled types are skipped while
                                // their children are still searched.
                                hitTestFilterBehavior = HitTestFilterBehavior.ContinueSkipSelf;
                            }
                        }

                    }

                }
            }
            //接收传入的值，如果是停止状态则说明 单设备管道和单设备管道连接 则不初始化连接状态 如果是false则会初始化
            if (hitTestFilterBehavior != HitTestFilterBehavior.Stop)
            {
                myDesignerCanvas.HitPipeConnector = null;
                myDesignerCanvas.HitDeviceVm = null;
                myDesignerCanvas.HitDeviceVmPipe = null;
            }
            return hitTestFilterBehavior;
        }

        public HitTestFilterBehavior MouseMoveHitTestFilter(DependencyObject o)
        {
            HitTestFilterBehavior hitTestFilterBehavior = HitTestFilterBehavior.Continue;
            //如果选择的是连接点，拖拽线就跟着捕捉，吸附
            Grid grid = o as Grid;
            // Like the click filter, this hides collapsed grids and their contents from snapping.
            // Unlike it, this filter never clears the Hit fields.
            if (grid != null)
            {
                if (grid.Visibility == Visibility.Collapsed)
                {
                    hitTestFilterBehavior = HitTestFilterBehavior.ContinueSkipSelfAndChildren;
                }
            }
            else
            {
                //管道连接点
                PipeConnector pipeConnector = o as PipeConnector;
                // A visible connector always ends the walk. The cursor snaps to it only when
                // connection snap is on and the point has an actual position.
                if (pipeConnector != null && pipeConnector.Visibility == Visibility.Visible)
                {
                    PointModel pm = pipeConnector.DataContext as PointModel;
                    if (pm != null)
                    {
                        //管道靠近连接点吸附距离
                        if (VmSelectionCanvas.IsConnectionSnap)
                        {
                            if (pm.m_ActualPositionPoint != null)
                            {
                                UpdateMouseOverPosition(pm, 10);
                            }
                        }
                    }
                    return HitTestFilterBehavior.Stop;
                }
                //管道中间点
                PipeMiddlePoint pipeMiddlePoint = null;
                // With middle-point snap off, both the midpoint and midline checks are skipped,
                // and the element is treated as a possible DevicePipe.
                if (VmSelectionCanvas.IsMiddlePointSnap)
                {
                    pipeMiddlePoint = o as PipeMiddlePoint;
                }

                if (pipeMiddlePoint != null)
                {
                    // Snaps only while a middle point is being dragged. The target must not be the
                    // dragged point, its origin, or any point on the dragged point's own pipe.
                    if (myDesignerCanvas.DragPipeMiddlePoint != null && myDesignerCanvas.DragPipeMiddlePoint != pipeMiddlePoint &&
                        myDesignerCanvas.DragPipeMiddlePoint.OriginPipeMiddlePoint != pipeMiddlePoint && (myDesignerCanvas.DragPipeMiddlePoint.PointModel.m_DeviceVmPipe != pipeMiddlePoint.PointModel.m_DeviceVmPipe))
                    {
                        UpdateMouseOverPosition(pipeMiddlePoint.PointModel, 10);
                    }
                }
                else
                {
                    //管道中间线
                    PipeMiddleLine pipeMiddleLine = null;
                    if (VmSelectionCanvas.IsMiddlePointSnap)
                    {
                        pipeMiddleLine = o as PipeMiddleLine;
                    }

                    if (pipeMiddleLine != null)
                    {
                        // The midline snap also needs an active drag, and excludes lines on the
                        // dragged point's own pipe.
                        if (myDesignerCanvas.DragPipeMiddlePoint != null && myDesignerCanvas.DragPipeMiddlePoint.PointModel.m_DeviceVmPipe != pipeMiddleLine.PointModel.m_DeviceVmPipe)
                        {
                            UpdateMouseOverPosition(pipeMiddleLine.PointModel, 10);
                        }
                    }
                    else
                    {
                        //单设备管道
                        DevicePipe devicePipe = o as DevicePipe;
                        if (devicePipe != null)
                        {
                            DeviceVmPipe deviceVmPipe = devicePipe.DataContext as DeviceVmPipe;
                            if (myDesignerCanvas.DragPipeMiddlePoint != null)
                            {
                                // Tolerance 1 means the dragged point must lie almost exactly on
                                // the pipe. When it does, the dragged pipe's orthogonal region is
                                // rebuilt against this pipe and the walk stops.
                                if (deviceVmPipe.Points.Count > 1 && !deviceVmPipe.Points.Contains(myDesignerCanvas.DragPipeMiddlePoint.OriginPipeMiddlePoint.PointModel) && !deviceVmPipe.PreviewPoints.Contains(myDesignerCanvas.DragPipeMiddlePoint.PointModel))
                                {
                                    int index = GeometricCalculationHelper.GetIndexOfPointOnLine(deviceVmPipe.Points, myDesignerCanvas.DragPipeMiddlePoint.PointModel, 1);
                                    if (index > 0)
                                    {
                                        myDesignerCanvas.DragPipeMiddlePoint.PointModel.m_DeviceVmPipe.RefreshOrthogonalRegion(deviceVmPipe, myDesignerCanvas.DragPipeMiddlePoint);
                                        return HitTestFilterBehavior.Stop;
                                    }
                                }
                                else
                                {
                                    //没有设置水平吸附正交区域，所以竖直拖拽线，需要初始化
                                    if (myDesignerCanvas.DragPipeMiddlePoint.PointModel.m_DeviceVmPipe.m_OrthogonalRegionPoint != null &&
                                        !myDesignerCanvas.DragPipeMiddlePoint.PointModel.m_DeviceVmPipe.m_IsOverOrthogonalRegion)
                                    {
                                        myDesignerCanvas.DragPipeMiddlePoint.PointModel.m_DeviceVmPipe.m_OrthogonalRegionPoint = null;
                                    }
                                }
                            }
                            else if (vmCanvas.m_MouseOperationStatus == MouseOperationStatus.Line)
                            {
                                //绘制线管，绘制到一半的时候，光标移动到线上，选中那条线
                                PointModel endPoint = new PointModel(Mouse.GetPosition(myDesignerCanvas));
                                int index = GeometricCalculationHelper.GetIndexOfPointOnLine(deviceVmPipe.Points, endPoint, 1);
                                if (index > 0)
                                {
                                    deviceVmPipe.IsSelected = true;
                                }
                            }
                        }
                    }
                }
            }
            return hitTestFilterBehavior;
        }
        #endregion
    }
    #endregion
}
