/*
 * Handles the floor-plan selection canvas's keyboard shortcuts, ribbon buttons and dialogs, and
 * builds the indoor and outdoor unit view models that get placed on it. Key handlers branch on
 * vmCanvas.m_MouseOperationStatus: they cancel drags, clear selections, run undo and redo, and
 * copy and paste indoor units through vmCanvas.ItemsCopy and the indoor waiting list of vmDrawing.
 * Shift and left Ctrl invert the saved orthogonal and parallel settings only while held, and
 * key-up restores them. Most actions are passed on to vmDrawing, vmCanvas or modal windows. The
 * placement methods set floor and layer guids on the device data before view models are created.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Input;
using System.Windows.Media;
using VRFCommon;
using VRFCommon.Enum;
using VRFModel;
using VRFModel.Common;
using VRFProject;
using VRFProject.OutdoorUnit;
using VRFSelectionCanvas;
using VRFSelectionCanvas.Enum;
using VRFSelectionCanvas.Model;
using VRFSelector.Common;
using VRFSelector.Model;
using VRFSelector.View;
using VRFSelector.View.Dialog;
using VRFSelector.View.SelectionCanvasControls.Controls.Tool;
using VRFSelector.View.SelectionCanvasControls.ViewModel;
using VRFSelector.View.UserControls;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Logic;
using VRFSelector.ViewModel.Model;
using VRFSelector.ViewModel.Model.OutdoorModel;
using WindowsFormsForDeviceCode = System.Windows.Forms;
namespace VRFSelector.SelectionCanvasControls
{
    /// <summary>
    /// SelectionCanvas.xaml 的交互逻辑
    /// </summary>
    public partial class SelectionCanvas : UserControl
    {
        #region Event
        // Key Event
        private void LoaclCanvas_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // PreviewKeyDown reaches the canvas before the focused child handles the key, so the
            // TextBox checks below decide whether a key edits text or acts on the canvas.
            switch (e.Key)
            {
                // 面积贴图样例比例输入控件回车事件
                case Key.Return:
                    if (vmCanvas != null)
                    {
                        var textbox = Keyboard.FocusedElement as TextBox;
                        if (textbox != null)
                        {
                            // Return acts only when the focused box sits inside a ToolScaleRuler;
                            // Return in any other text box does nothing here.
                            var ruler = Utils.FindVisualParent<ToolScaleRuler>(textbox);
                            if (ruler != null)
                            {
                                // The entered value is divided by 10, so typing 3000 gives 300 as
                                // the new real length.
                                var TempLength = textbox.Text.ToDoubleForDB() / 10d;
                                if (double.IsNaN(TempLength) || TempLength <= 0)
                                {
                                    break;
                                }
                                // Scales the drawing from the length the ruler measured on screen
                                // to the entered length, then removes the ruler, so each ruler
                                // sets the scale once.
                                myDesignerCanvas.SetScale(ruler.Ruler.TempLength, TempLength);
                                vmCanvas.RemoveItemCommand.Execute(ruler.DataContext);
                            }
                        }
                    }
                    break;
                // 空格事件
                case Key.Space:
                    if (vmCanvas != null)
                    {
                        // Space and Escape share this logic; Escape also empties the copy buffer
                        // afterwards.
                        switch (vmCanvas.m_MouseOperationStatus)
                        {
                            // 默认状态操作
                            case MouseOperationStatus.Free:
                                // In the Free state the key only deselects everything and forgets
                                // any pipe middle point that was being dragged.
                                vmCanvas.ClearSelectedItemsCommand.Execute(null);
                                myDesignerCanvas.DragPipeMiddlePoint = null;
                                break;
                            // 其他操作
                            default:
                                // In any other state the pending operation is cancelled: a dragged
                                // pipe middle point gives up mouse capture so it stops following
                                // the cursor, and the status returns to Free.
                                var pipeMiddlePoint = Mouse.Captured as PipeMiddlePoint;
                                if (pipeMiddlePoint != null)
                                {
                                    pipeMiddlePoint.ReleaseMouseCapture();
                                }
                                vmCanvas.m_MouseOperationStatus = MouseOperationStatus.Free;
                                break;
                        }
                    }
                    break;
                // Escape 事件
                case Key.Escape:
                    if (vmCanvas != null)
                    {
                        switch (vmCanvas.m_MouseOperationStatus)
                        {
                            case MouseOperationStatus.Free:
                                vmCanvas.ClearSelectedItemsCommand.Execute(null);
                                myDesignerCanvas.DragPipeMiddlePoint = null;
                                break;
                            // 其他操作
                            default:
                                var pipeMiddlePoint = Mouse.Captured as PipeMiddlePoint;
                                if (pipeMiddlePoint != null)
                                {
                                    pipeMiddlePoint.ReleaseMouseCapture();
                                }
                                vmCanvas.m_MouseOperationStatus = MouseOperationStatus.Free;
                                break;
                        }
                        // Once the buffer is empty, Ctrl+V does nothing until Ctrl+C fills
                        // ItemsCopy again.
                        vmCanvas.ClearItemsCopy();
                    }
                    break;
                // Delete
                case Key.Delete:
                    // While a text box has focus, Delete edits its text and leaves the selected
                    // devices alone.
                    if (!(Keyboard.FocusedElement is TextBox))
                    {
                        DeleteItemFromCanvas(vmCanvas.SelectedItems, false);
                    }
                    break;
                // Undo
                case Key.Z:
                    if (Keyboard.Modifiers == ModifierKeys.Control)
                    {
                        // Undo releases pipe middle point capture in every status, before
                        // positions are restored.
                        var pipeMiddlePoint = Mouse.Captured as PipeMiddlePoint;
                        if (pipeMiddlePoint != null)
                        {
                            pipeMiddlePoint.ReleaseMouseCapture();
                        }
                        // A pending copy or paste is dropped first, with buffer cleared and status
                        // Free, so undo never runs while a paste preview is live.
                        switch (vmCanvas.m_MouseOperationStatus)
                        {
                            case MouseOperationStatus.DragToCopySelectedDeviceByKeyBoard:
                            case MouseOperationStatus.PasteFromItemsCopy:
                            case MouseOperationStatus.CopyDevice:
                            case MouseOperationStatus.PasteFromClipboard:
                                vmCanvas.ClearItemsCopy();
                                vmCanvas.m_MouseOperationStatus = MouseOperationStatus.Free;
                                break;
                        }
                        // Undo and redo both get the current floor locations of all devices on the
                        // working layer's floor, taken from systemTree.
                        vmCanvas.UndoCommand.Execute(systemTree.GetAllDeviceFloorLocation(vmCanvas.m_WorkingLayer.FloorGuid));
                    }
                    break;
                // Redo
                case Key.Y:
                    if (Keyboard.Modifiers == ModifierKeys.Control)
                    {
                        // Unlike undo, redo releases mouse capture only in these four copy and
                        // paste states.
                        switch (vmCanvas.m_MouseOperationStatus)
                        {
                            case MouseOperationStatus.DragToCopySelectedDeviceByKeyBoard:
                            case MouseOperationStatus.PasteFromItemsCopy:
                            case MouseOperationStatus.CopyDevice:
                            case MouseOperationStatus.PasteFromClipboard:
                                var pipeMiddlePoint = Mouse.Captured as PipeMiddlePoint;
                                if (pipeMiddlePoint != null)
                                {
                                    pipeMiddlePoint.ReleaseMouseCapture();
                                }
                                vmCanvas.ClearItemsCopy();
                                vmCanvas.m_MouseOperationStatus = MouseOperationStatus.Free;
                                break;
                        }
                        vmCanvas.RedoCommand.Execute(systemTree.GetAllDeviceFloorLocation(vmCanvas.m_WorkingLayer.FloorGuid));
                    }
                    break;
                case Key.C:
                    if (Keyboard.Modifiers == ModifierKeys.Control)
                    {
                        // Ctrl+C fills vmCanvas.ItemsCopy, which Ctrl+V below reads.
                        vmCanvas.AddDeviceToItemsCopy();
                    }
                    break;
                case Key.V:
                    if (Keyboard.Modifiers == ModifierKeys.Control)
                    {
                        // A second Ctrl+V is ignored while a paste preview is already active.
                        if (vmCanvas.m_MouseOperationStatus != MouseOperationStatus.PasteFromItemsCopy)
                        {
                            if (vmCanvas.ItemsCopy.Count > 0)
                            {
                                var devices = new ObservableCollection<DeviceVm>();

                                // The waiting list is cleared first, so the index checks below see
                                // only units queued during this paste.
                                vmDrawing.m_VmIndoor.ClearWaitingIDUs();
                                foreach (DeviceVmIndoor item in vmCanvas.ItemsCopy)
                                {
                                    // Each copied unit is looked up by device guid; entries with
                                    // no matching indoor unit add nothing.
                                    var iDUs = vmDrawing.m_VmIndoor.GetIDU(item.m_DeviceData.m_DeviceGuid);
                                    if (iDUs != null)
                                    {
                                        var tempList = new List<VRFSelector.Model.BaseIndoor>();
                                        tempList.Add(iDUs);
                                        vmDrawing.m_VmIndoor.CanvasCopyIndoorTempData(tempList);
                                        // A device is made only when GetWaitingIUDsLastIndex
                                        // points at the final entry of m_WaitingIDUs. For example,
                                        // after the first unit is queued, Count is 1 and the last
                                        // index must be 0.
                                        if (vmDrawing.m_VmIndoor.m_WaitingIDUs.Count > 0 && vmDrawing.m_VmIndoor.m_WaitingIDUs.Count - 1 == vmDrawing.m_VmIndoor.GetWaitingIUDsLastIndex())
                                        {
                                            // The new view model keeps the copied item's Left and
                                            // Top, so the pasted group keeps its layout. Its data
                                            // comes from the queued copy, not from the source
                                            // unit.
                                            var deviceVmIndoor = new DeviceVmIndoor(new Point(item.Left, item.Top), vmDrawing.m_VmIndoor.m_WaitingIDUs[vmDrawing.m_VmIndoor.GetWaitingIUDsLastIndex()].m_DeviceData);
                                            devices.Add(deviceVmIndoor);
                                        }
                                    }
                                }
                                // If no copied item produced a device, for example when every
                                // ItemsCopy entry has no matching indoor unit, nothing is pasted.
                                if (devices.Count == 0)
                                {
                                    break;
                                }
                                // Enters paste mode. The first device anchors the ToolVmCopyDevice
                                // that carries the whole group onto the canvas, and clearing
                                // EditDeviceVm ends any device edit while the paste is placed.
                                vmCanvas.m_MouseOperationStatus = MouseOperationStatus.PasteFromItemsCopy;
                                myDesignerCanvas.ToolCopyDevice = new ToolVmCopyDevice(devices[0], devices);
                                vmDrawing.AddDeviceToCanvas(myDesignerCanvas.ToolCopyDevice, vmCanvas);
                                myDesignerCanvas.EditDeviceVm = null;
                            }
                        }
                    }
                    break;
                case Key.LeftShift:
                    // Holding Shift temporarily inverts the orthogonal line setting.
                    SwitchLineModelInOtherMode();
                    break;
                case Key.LeftCtrl:
                    // Holding left Ctrl temporarily inverts the parallel device setting.
                    SwitchDeviceParallelMode();
                    break;
                case Key.F:
                    if (Keyboard.Modifiers == ModifierKeys.Control)
                    {
                        // Ctrl+F opens the device search dialog.
                        ShowWinSearchDevice();
                    }
                    break;
            }
        }
        /// <summary>
        /// Releasing Shift or left Ctrl restores the modes that the matching key-down inverted.
        /// </summary>
        private void LoaclCanvas_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                // Unified Process Link Model
                case Key.LeftShift:
                    // On key-up, IsKeyDown(LeftShift) is false, so the same method sets the
                    // effective mode back to the saved setting.
                    SwitchLineModelInOtherMode();
                    break;
                // Unified OffDeviceParallelMode
                case Key.LeftCtrl:
                    OffDeviceParallelMode();
                    break;
            }
        }
        private void SwitchDrawingLineMode()
        {
            // Flips the saved line setting and keeps the two ribbon toggles in step, so exactly
            // one of them is checked.
            if (vmCanvas.m_OrthogonalModeSetting)
            {
                OrthogonalMode.IsChecked = false;
                FreeMode.IsChecked = true;
                vmCanvas.m_OrthogonalModeSetting = false;
            }
            else
            {
                OrthogonalMode.IsChecked = true;
                FreeMode.IsChecked = false;
                vmCanvas.m_OrthogonalModeSetting = true;
            }
        }
        /// <summary>
        /// 切换正反线模式 通过按Shift键
        /// </summary>
        private void SwitchLineModelInOtherMode()
        {
            // The effective mode comes from the saved setting plus the current Shift state. With
            // ortho saved, holding Shift gives free lines, and releasing it gives ortho again.
            // Because it reads the setting rather than the current mode, key auto-repeat cannot
            // toggle it back and forth.
            if (vmCanvas != null)
            {
                if (Keyboard.IsKeyDown(Key.LeftShift))
                {
                    VmSelectionCanvas.IsOrthogonalMode = !vmCanvas.m_OrthogonalModeSetting;
                }
                else
                {
                    VmSelectionCanvas.IsOrthogonalMode = vmCanvas.m_OrthogonalModeSetting;
                }
            }
        }
        /// <summary>
        /// 离开Shift
        /// </summary>
        private void OffLineModelInOtherMode()
        {
            // Sets the effective orthogonal mode equal to the saved setting, the same result as
            // SwitchLineModelInOtherMode with Shift up.
            if (vmCanvas.m_OrthogonalModeSetting)
            {
                VmSelectionCanvas.IsOrthogonalMode = true;
            }
            else
            {
                VmSelectionCanvas.IsOrthogonalMode = false;
            }
        }
        /// <summary>
        /// 切换设备平行 通过按Ctrl键
        /// </summary>
        private void SwitchDeviceParallelMode()
        {
            // Parallel mode is set to the opposite of the saved setting, not the opposite of its
            // current value, so repeated key-down events while Ctrl is held keep it the same.
            if (vmCanvas != null)
            {
                if (vmCanvas.m_ParallelModeSetting)
                {
                    VmSelectionCanvas.IsParallelMode = false;
                }
                else
                {
                    VmSelectionCanvas.IsParallelMode = true;
                }
            }
        }
        /// <summary>
        /// 离开Ctrl
        /// </summary>
        private void OffDeviceParallelMode()
        {
            // Restores the effective parallel mode to the saved setting.
            if (vmCanvas.m_ParallelModeSetting)
            {
                VmSelectionCanvas.IsParallelMode = true;
            }
            else
            {
                VmSelectionCanvas.IsParallelMode = false;
            }
        }
        /// <summary>
        /// 显示搜索弹窗
        /// </summary>
        private void ShowWinSearchDevice()
        {
            // The search window gets this control and vmDrawing, and Topmost keeps it above other
            // windows.
            var winSearchDevice = new WinSearchDevice(this, vmDrawing);
            winSearchDevice.Topmost = true;
            VRFSelector.Common.PageCommon.ShowDialog(winSearchDevice);
        }
        /// <summary>
        /// 取消画布默认的右键菜单
        /// </summary>
        private void CanvasTool_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // Marking the event handled stops the canvas's default context menu from opening.
            e.Handled = true;
        }
        /// <summary>
        /// 快速连接索引快速选择按钮事件
        /// </summary>
        private void QuickSelectConnect_Click(object sender, RoutedEventArgs e)
        {
            // The devices picked next are joined to the main pipe picked after them
            // (LoaclCanvas_PreviewMouseLeftButtonUp).
            vmCanvas.m_MouseOperationStatus = MouseOperationStatus.QuickConnectSelectedDevice;
        }
        private void AutomaticConnect_Click(object sender, RoutedEventArgs e)
        {
            // The system picker is modal and owned by this control's window. The status is reset
            // to Free whether the user confirms or cancels.
            var window = new WinSelectSystem(vmCanvas.m_VmSelectSystem);
            window.Owner = Window.GetWindow(this);
            window.ShowDialog();
            vmCanvas.m_MouseOperationStatus = MouseOperationStatus.Free;
            if (window.IsConfirm)
            {
                // Auto-connect runs only for a confirmed system that has at least one device view
                // model.
                var deviceVms = vmCanvas.GetSelectSystemDeviceVmList(window.ReturnSystemGuid);
                if (deviceVms.Count > 0)
                {
                    AutoConnectAllDevices(deviceVms);
                }
            }
        }
        /// <summary>
        /// Ortho
        /// </summary>
        private void OrthogonalMode_Click(object sender, RoutedEventArgs e)
        {
            // The ribbon pair writes the saved setting that Shift inverts temporarily.
            vmCanvas.m_OrthogonalModeSetting = true;
        }
        /// <summary>
        /// Free
        /// </summary>
        private void FreeMode_Click(object sender, RoutedEventArgs e)
        {
            vmCanvas.m_OrthogonalModeSetting = false;
        }
        /// <summary>
        /// 打开楼层管理弹窗
        /// </summary>
        private void LayerSettings_Click(object sender, RoutedEventArgs e)
        {
            // After the modal layer dialog closes with IsWinClose set, the ribbon toggle is
            // unchecked so the button does not stay pressed.
            var vmLayerManagement = new VmLayerManagement(vmCanvas);
            var window = new WinLayerManagement(vmLayerManagement,false);
            window.Owner = Window.GetWindow(this);
            VRFSelector.Common.PageCommon.ShowDialog(window);
            if (window.IsWinClose)
            {
                LayerSettings.IsChecked = false;
            }
        }
        private void CanvasUISettings_Click(object sender, RoutedEventArgs e)
        {
            var window = new WinUISetting();
            window.Owner = Window.GetWindow(this);
            VRFSelector.Common.PageCommon.ShowDialog(window);
            // Colors and selection visuals are reapplied only when the settings dialog closes
            // through OK.
            if (window.IsCloseByOk)
            {
                UpdateDeviceUI();
            }
        }
        private void layer_ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // New devices go to the layer picked here.
            if (vmCanvas != null && (sender as ComboBox).SelectedItem is LayerManagement layer)
            {
                vmCanvas.m_WorkingLayer = layer;
            }
        }
        private void SystemCheckButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var get = new WinSelectSystem(vmCanvas.m_VmSelectSystem);
                get.ShowDialog();
                if (get.IsConfirm)
                {
                    // Loads the chosen system as the current outdoor selection before checking it.
                    vmDrawing.LoadCurrentOutdoorShow(get.ReturnSystemGuid);
                    ProjectSystem projectSystem = vmDrawing.m_VmOutdoor.GetProjectSystem(vmDrawing.m_VmOutdoor.CurrentSelectOutdoorId);
                    // Old messages are cleared so CheckBeforeConfirm fills the list from scratch
                    // instead of adding to earlier results.
                    projectSystem.m_Mes.Clear();
                    vmDrawing.m_VmOutdoor.CheckBeforeConfirm(projectSystem.m_Mes, true);
                    SystemNode systemNode = vmDrawing.GetSystemNode(vmDrawing.m_VmOutdoor.CurrentSelectOutdoorId);
                    VmPagePiping vmPagePipiingTempForMes = VmPagePiping.GetInstance();
                    // Validation tips take priority; the piping tips for the system are shown only
                    // when validation produced none.
                    if (projectSystem.m_Mes.m_Tips.Count > 0)
                    {
                        systemNode.m_Mes.SetTips(projectSystem.m_Mes.m_Tips);
                    }
                    else
                    {
                        BaseVmPiping tempPiping = vmPagePipiingTempForMes.GetSystem(projectSystem).m_VmPiping;
                        systemNode.m_Mes.SetTips(tempPiping.m_Tips);
                    }
                    var sysdev = projectSystem.m_SystemDeviceData;
                    // The tips are shown together with the system's device data.
                    ShowMessage(systemNode.m_Mes.m_Tips, sysdev);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown, so a failed check does not escape the
                // click handler.
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
        }
       /// <summary>
       /// 刷新DeviceUI(设备名称,设备id,连接点,连接线或是设备等...)
       /// </summary>
       public void UpdateDeviceUI()
        {
            var uiSetting = VmCanvasUISetting.GetInstance();
            // Reads the view model from DataContext; this local hides the vmCanvas field.
            var vmCanvas = this.DataContext as VmSelectionCanvas;
            if (vmCanvas != null)
            {
                vmCanvas.CanvasFillColor = uiSetting.CanvasUISetting.CanvasFillColor;
                // The fill color goes to every floor canvas of every building, not only the one
                // displayed, and each item re-evaluates its selection status to redraw.
                foreach (BuildNode builditem in buildTree.BuildList)
                {
                    foreach (BuildFloorNode bfloorItem in builditem.FloorList)
                    {
                        bfloorItem.m_Canvas.CanvasFillColor = uiSetting.CanvasUISetting.CanvasFillColor;
                        foreach (SelectableDesignerItemViewModelBase item in bfloorItem.m_Canvas.Items)
                        {
                            item.UpdateSelectionStatus();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 刷新DeviceConnector(连接点)
        /// </summary>
        private void UpdateDeviceConnector()
        {
            // Walks the whole visual tree under this control to resize every pipe connector.
            TraverseVisualTree(this);
        }
        private static void TraverseVisualTree(DependencyObject startNode)
        {
            if (startNode == null) return;
            // 在这里获取并处理当前元素
            ProcessElement(startNode);
            // A DesignerCanvas is walked through its Children collection; every other element is
            // walked through VisualTreeHelper. A null child ends that branch.
            var designerCanvas = startNode as DesignerCanvas;
            if (designerCanvas != null)
            {
                // 递归遍历所有子节点
                foreach (var child in designerCanvas.Children)
                {
                    TraverseVisualTree(child as DependencyObject);
                }
            }
            else
            {
                // 获取子元素数量
                int childrenCount = VisualTreeHelper.GetChildrenCount(startNode);

                // 递归遍历所有子节点
                for (int i = 0; i < childrenCount; i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(startNode, i);
                    TraverseVisualTree(child);
                }
            }

        }
        private static void ProcessElement(DependencyObject element)
        {
            var uiSetting = VmCanvasUISetting.GetInstance();
            var pipeConnector = element as PipeConnector;
            if (pipeConnector != null)
            {
                // Each PipeConnector is resized to the free-point size from the shared UI
                // settings.
                pipeConnector.ReSetPipeSeize(uiSetting.CanvasUISetting.PointFreeColor.Size);
            }
        }
        #endregion
        #region Method
        public void ShowMessage(Mes mes,DeviceData deviceData)
        {
            // Both overloads record which system's messages are shown and bind its tips;
            // ReleaseDataSource clears both.
            vmCanvas.m_MesSelectedSystem = deviceData;
            MesTips.SetDataSource(mes.m_Tips);
        }
        public void ShowMessage(ObservableCollection<Tip> tips,DeviceData deviceData)
        {
            vmCanvas.m_MesSelectedSystem  = deviceData;
            MesTips.SetDataSource(tips);
        }
        public void ReleaseDataSource()
        {
            // The selected system is cleared only when a view model exists, but the tips binding
            // is always released.
            if (vmCanvas != null)
            {
                vmCanvas.m_MesSelectedSystem = null;
            }
            MesTips.ReleaseDataSource();
        }
        /// <summary>
        /// 后期刷新一次完整的室外机数据信息
        /// </summary>
        private OutdoorDesign SetOutdoorInfo()
        {
            // Builds a new OutdoorDesign from the shown outdoor unit, using cloned sub-models so
            // edits do not reach CurrentOutdoorShow.
            var outdoor = new OutdoorDesign();
            outdoor.OutdoorBaseInfoModel = vmOutdoor.CurrentOutdoorShow.OutdoorBaseInfoModel.CloneObject();
            // MaxConnectionIndex is stored as text and multiplied by 100, so "1.3" becomes "130".
            outdoor.OutdoorBaseInfoModel.MaxConnectionIndex = (Convert.ToDouble(outdoor.OutdoorBaseInfoModel.MaxConnectionIndex) * 100).ToString();
            // Each option list is fetched again and the chosen value is picked from the new list,
            // so the selection is an item of that list. The order matters: type comes before
            // power, series before max index.
            outdoor.OutdoorBaseInfoModel.OutdoorTypeCollection = vmOutdoor.GetOutdoorType(outdoor.OutdoorBaseInfoModel.m_RefrigerantType, true);
            outdoor.OutdoorBaseInfoModel.OutdoorType = outdoor.OutdoorBaseInfoModel.OutdoorTypeCollection.FirstOrDefault(p => p.Name == outdoor.OutdoorBaseInfoModel.OutdoorType.Name);
            outdoor.OutdoorBaseInfoModel.PowerCollection = vmOutdoor.GetElectricSource(outdoor.OutdoorBaseInfoModel.OutdoorType.Name, SelectorType.VRF, outdoor.OutdoorBaseInfoModel.m_RefrigerantType);
            outdoor.OutdoorBaseInfoModel.OutdoorSeriesCollection = vmOutdoor.GetOutdoorSeries(outdoor.OutdoorBaseInfoModel.OutdoorType.Name, outdoor.OutdoorBaseInfoModel.Power, outdoor.OutdoorBaseInfoModel.OutdoorSeries.m_ODUType.m_SelectorType, outdoor.OutdoorBaseInfoModel.m_RefrigerantType);
            // The series is matched by SeriesFlag; the type above is matched by Name.
            outdoor.OutdoorBaseInfoModel.OutdoorSeries = outdoor.OutdoorBaseInfoModel.OutdoorSeriesCollection.FirstOrDefault(p => p.SeriesFlag == outdoor.OutdoorBaseInfoModel.OutdoorSeries.SeriesFlag);
            outdoor.OutdoorBaseInfoModel.RefrigerantTypesCollection = vmOutdoor.GetAllRefrigerantTypes(SelectorType.VRF);
            outdoor.OutdoorBaseInfoModel.MaxConnectionIndexCollection = vmOutdoor.GetMaxConnectionIndex(outdoor.OutdoorBaseInfoModel.OutdoorSeries, true);

            outdoor.HeatingDesignCondition = vmOutdoor.CurrentOutdoorShow.HeatingDesignCondition.CloneObject();
            outdoor.CoolingDesignCondition = vmOutdoor.CurrentOutdoorShow.CoolingDesignCondition.CloneObject();
            outdoor.WaterDesignCondition = vmOutdoor.CurrentOutdoorShow.WaterDesignCondition.CloneObject();
            outdoor.AltitudeDesignCondition = vmOutdoor.CurrentOutdoorShow.AltitudeDesignCondition.CloneObject();
            outdoor.OutdoorSelectionModel = vmOutdoor.CurrentOutdoorShow.OutdoorSelectionModel.CloneObject();
            outdoor.WaterSystemDesignModel = vmOutdoor.CurrentOutdoorShow.WaterSystemDesignModel.CloneObject();
            outdoor.HRWaterSystemDesignModel = vmOutdoor.CurrentOutdoorShow.HRWaterSystemDesignModel.CloneObject();
            // The manual selection bounds come from CurrentOutdoorDesign, not CurrentOutdoorShow.
            outdoor.ManualSelectionBasicUnit.LowerBound = vmOutdoor.CurrentOutdoorDesign.ManualSelectionBasicUnit.LowerBound;
            outdoor.ManualSelectionBasicUnit.UpperBound = vmOutdoor.CurrentOutdoorDesign.ManualSelectionBasicUnit.UpperBound;
            // The connection lists receive the same item objects; they are not cloned.
            foreach (var item in vmOutdoor.CurrentOutdoorShow.ConnectionIndoorCollection)
            {
                outdoor.ConnectionIndoorCollection.Add(item);
            }
            foreach (var item in vmOutdoor.NotConnectionIndoorCollection)
            {
                outdoor.NotConnectionIndoorCollection.Add(item);
            }
            outdoor.Id = vmOutdoor.CurrentOutdoorShow.Id;
            outdoor.Is_Access_XRZ = vmOutdoor.CurrentOutdoorShow.Is_Access_XRZ;
            foreach (var item in vmOutdoor.CurrentOutdoorShow.ConnectionXRZCollection)
            {
                outdoor.ConnectionXRZCollection.Add(item);
            }
            return outdoor;
        }
        #region 画布拖拽方法
        /// <summary>
        /// 添加室外机装置到画布上
        /// </summary>
        private void AddODUDevice(VmSelectionCanvas vmCanvas, ObservableCollection<SelectableDesignerItemViewModelBase> items, Guid sysGuid,Guid floorGuid)
        {
            // Placement is passed on to vmDrawing with the prepared items.
            vmDrawing.AddDeviceToCanvas(items, vmCanvas);
        }
        /// <summary>
        /// 外部拖拽添加装置至画布
        /// </summary>
        public void AddDeviceToCanvas(BlockType blockType, VmSelectionCanvas vmCanvas, Guid sysGuid, Guid deviceGuid, Point point = new Point())
        {
            var items = new ObservableCollection<SelectableDesignerItemViewModelBase>();
            // An omitted point is (0,0) and becomes (50,50); an explicit (0,0) is treated the same
            // way.
            if (point == default(Point))
            {
                point = new Point(50, 50);
            }
            switch (blockType)
            {
                case BlockType.Indoor:
                    // Nothing is added when the indoor unit is not found in the system or is
                    // already on the canvas.
                    var deviceSV_IDU = this.vmDrawing.m_VmOutdoor.GetSystemIDU(sysGuid, deviceGuid);
                    if (deviceSV_IDU != null)
                    {
                        if (!vmCanvas.IsExiteDevice(deviceSV_IDU.m_DeviceData.m_DeviceGuid))
                        {
                            var deviceDataTemp = deviceSV_IDU.m_DeviceData;
                            // An empty sysGuid keeps the unit's existing system guid. Floor and
                            // layer always come from the working layer.
                            if (sysGuid != Guid.Empty)
                            {
                                deviceDataTemp.m_SysGuid = sysGuid;
                            }
                            deviceDataTemp.m_FloorGuid = vmCanvas.m_WorkingLayer.FloorGuid;
                            deviceDataTemp.m_LayerGuid = vmCanvas.m_WorkingLayer.LayerGuid;
                            var buildTreeIndoorDevice = new DeviceVmIndoor(point, deviceDataTemp);
                            items.Add(buildTreeIndoorDevice);
                            this.vmDrawing.AddDeviceToCanvas(items, vmCanvas);
                        }
                    }
                    break;
                // A system node carries the system's own device data (Background); it places the
                // system's outdoor units the same way.
                case BlockType.Background:
                case BlockType.Outdoor:

                    var projectSystem = this.vmDrawing.m_VmOutdoor.GetProjectSystem(sysGuid);
                    // A system with no basic units places nothing.
                    if(projectSystem.m_ODUInfo.m_obBasicUnits.Count == 0)
                    {
                        break;
                    }
                    var DeviceODUs = projectSystem.m_PipingSys.GetListOfPODU();
                    foreach (var item in DeviceODUs)
                    {
                        // Units already on the canvas are skipped and do not move the x position.
                        if (vmCanvas.IsExiteDevice(item.m_DeviceData.m_DeviceGuid))
                        {
                            continue;
                        }
                        item.m_DeviceData.m_FloorGuid = vmCanvas.m_WorkingLayer.FloorGuid;
                        item.m_DeviceData.m_LayerGuid = vmCanvas.m_WorkingLayer.LayerGuid;
                        var deviceVmOutdoor = new DeviceVmOutdoor(point, item.m_DeviceData, projectSystem.m_GuidSelf);
                        items.Add(deviceVmOutdoor);
                        // Units are laid out left to right with a 75-unit gap. Starting at 50 with
                        // a width of 100, the next unit lands at 225.
                        point.X += item.m_DeviceData.m_Width + 75;
                    }
                    this.AddODUDevice(vmCanvas, items, sysGuid, vmCanvas.m_WorkingLayer.FloorGuid);
                    // Building info is updated for every outdoor unit in the list, including those
                    // skipped because they were already on the canvas.
                    foreach (var item in DeviceODUs)
                    {
                        canvasLogic.UpdateDeviceOduBuildingInfo(item, vmCanvas);
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Canvas点击编辑装置
        /// </summary>
        /// <param name="deviceData"></param>
        public void CanvasEditDevice(DeviceData deviceData)
        {
            // Editing is passed on to vmDrawing with the clicked device's data.
            vmDrawing.EditDeviceVm(deviceData);
        }
        /// <summary>
        /// Canvas删除单元
        /// </summary>
        public void DeleteSystemTreeDevice(VmSelectionCanvas vmCanvas, Guid itemGuid, DeviceAction deviceAction, SystemFloorNode systemFloorNode = null)
        {
            // Removal is passed on to vmDrawing; systemFloorNode may be null.
            vmDrawing.DeleteSystemTreeDevice(vmCanvas, itemGuid, deviceAction, systemFloorNode);
        }
        /// <summary>
        /// 添加装置至树形图并获取装置集合
        /// </summary>
        public ObservableCollection<SelectableDesignerItemViewModelBase> CreateDevice(BlockType blockType, Point point, Guid systemGuid, Guid floorGuid, ObservableCollection<DeviceData> deviceDatas = null, ProjectSystem projectSystem = null)
        {
            // Only builds view models; the caller decides where they are added.
            var items = new ObservableCollection<SelectableDesignerItemViewModelBase>();
            switch (blockType)
            {
                case BlockType.Indoor:
                    if (deviceDatas != null)
                    {
                        foreach (var iduDevice in deviceDatas)
                        {
                            // Each indoor unit gets the given system and floor guids and is placed
                            // 120 units right of the previous one: 50, 170, 290. A null
                            // deviceDatas gives an empty result.
                            iduDevice.m_SysGuid = systemGuid;
                            iduDevice.m_FloorGuid = floorGuid;
                            var deviceVmIndoor = new DeviceVmIndoor(point, iduDevice);
                            items.Add(deviceVmIndoor);
                            point.X += 120;
                        }
                    }
                    break;
                case BlockType.Outdoor:
                default:
                    // Outdoor and every other block type read projectSystem, so the caller must
                    // pass it for these types.
                    if (projectSystem.m_ODUInfo.m_obBasicUnits.Count == 0)
                    {
                        break;
                    }
                    var DeviceODUs = projectSystem.m_PipingSys.GetListOfPODU();
                    foreach (var item in DeviceODUs)
                    {
                        // Only the floor guid is set here; there is no duplicate check and no
                        // layer guid, unlike AddDeviceToCanvas.
                        item.m_DeviceData.m_FloorGuid = floorGuid;
                        var deviceVmOutdoor = new DeviceVmOutdoor(point, item.m_DeviceData, projectSystem.m_GuidSelf);
                        items.Add(deviceVmOutdoor);
                        point.X += item.m_DeviceData.m_Width + 75;
                    }
                    foreach (var item in DeviceODUs)
                    {
                        // Building info is updated against the vmCanvas field, not a passed-in
                        // canvas.
                        canvasLogic.UpdateDeviceOduBuildingInfo(item, vmCanvas);
                    }
                    break;
            }
            return items;
        }
        #endregion
        #endregion
    }
}
