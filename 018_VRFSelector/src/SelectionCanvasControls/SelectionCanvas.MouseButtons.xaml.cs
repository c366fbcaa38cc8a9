/*
 * Handles the mouse buttons on the designer canvas, driven by the mode in
 * vmCanvas.m_MouseOperationStatus. A preview left press on the empty canvas places the item for
 * the current mode, such as a pipe, a vertical pipe, indoor or outdoor units chosen in a dialog, a
 * branch or a ruler. The bubbling left press finishes a drag of a pipe's middle point, using the
 * hit fields that myDesignerCanvas holds after a hit test. The preview left release steps through
 * quick connect: first the devices, then the main pipe. Press and release of the mouse store or
 * clear ptStart for panning, and the middle button switches to PanDrag for a while, keeping the
 * earlier mode in m_TempMouseOperationStatus.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using VRFCommon;
using VRFCommon.Enum;
using VRFModel.Canvas;
using VRFModel.Enum;
using VRFProject.IndoorUnit;
using VRFProject.OutdoorUnit;
using VRFProject.Piping;
using VRFProject.Piping.PipingComponent.Device;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Logic;
using VRFSelector.ViewModel.Model.OutdoorModel;
using VRFSelector.ViewModel.Model;
using VRFSelectionCanvas;
using VRFSelectionCanvas.Model;
using static VRFSelector.Common.PageConst;
using VRFSelector.View;
using VRFSelector.View.Dialog;
using VRFSelectionCanvas.Enum;
using VRFSelector.View.SelectionCanvasControls.ViewModel;
using VRFSelectionCanvas.Helpers;
using VRFSelector.Common;
using VRFSelector.Model;

namespace VRFSelector.SelectionCanvasControls
{
    /// <summary>
    /// SelectionCanvas.xaml 的交互逻辑
    /// </summary>
    public partial class SelectionCanvas : UserControl
    {
        #region 鼠标事件
        /// <summary>
        /// Runs before the bubbling LoaclCanvas_MouseLeftButtonDown. New items are placed only when
        /// the click's source is the canvas itself; a double click on a DragThumb opens the editor
        /// for the device behind it.
        /// </summary>
        private void LoaclCanvas_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            //如果鼠标点击的是画布
            if (e.Source is DesignerCanvas)
            {
                // Collects view models for modes that add several devices at once (indoor,
                // outdoor), so they reach AddDeviceToCanvas in one call.
                ObservableCollection<SelectableDesignerItemViewModelBase> devices = new ObservableCollection<SelectableDesignerItemViewModelBase>();
                VmCanvasUISetting tempVmCanvasUISetting = VmCanvasUISetting.GetInstance();
                //判断当前鼠标操作状态并做出相应的方法处理
                switch (vmCanvas.m_MouseOperationStatus)
                {
                    //添加管子
                    case MouseOperationStatus.Line:

                        //添加管子设备
                        VisualTreeHelper.HitTest(myDesignerCanvas, new HitTestFilterCallback(PreviewMouseLeftButtomHitTestFilter), new HitTestResultCallback(MyHitTestResult),
                                 new PointHitTestParameters(e.GetPosition(myDesignerCanvas)));
                        // The handler reads myDesignerCanvas.HitDeviceVmPipe after the hit test. A
                        // click on empty space starts a new pipe at the click point. The Line mode
                        // is not reset here, so each further click starts another pipe.
                        if (myDesignerCanvas.HitDeviceVmPipe == null)//没有命中pipe
                        {
                            PipeData newPipeData = canvasLogic.SetPipeModel(vmCanvas);
                            DeviceVmPipe devicePipe = new DeviceVmPipe(e.GetPosition(myDesignerCanvas), newPipeData);

                            vmDrawing.AddDeviceToCanvas(devicePipe, vmCanvas);
                        }
                        else
                        {
                            // A click on an existing pipe adds nothing and only clears the stored
                            // hit, so it cannot carry over into the next click.
                            myDesignerCanvas.HitDeviceVmPipe = null;
                        }



                        break;


                    case MouseOperationStatus.VerticalPipe:

                        // Takes the click point before the modal dialog opens, so the vertical
                        // pipe is placed where the user clicked and not where the mouse is after
                        // the dialog closes.
                        Point tmpPoint = e.GetPosition(myDesignerCanvas);

                        // The dialog is given the floor of the current working layer, looked up by
                        // its guid in the project's building tree.
                        BuildFloor floor = ProjectHelper.GetCurrProject().m_BuildTree.GetFloor(vmCanvas.m_WorkingLayer.FloorGuid);
                        DeviceData newfPipeData = canvasLogic.SetVerticalPipeData(vmCanvas);

                        //弹出垂直管窗口
                        WinEditVerticalPipe winEditVerticalPipe =
                            new WinEditVerticalPipe(false, floor, newfPipeData, this.vmOutdoor);
                        winEditVerticalPipe.Owner = Window.GetWindow(this);
                        PageCommon.ShowDialog(winEditVerticalPipe);

                        // After a confirmed dialog, the first entry of vmOutdoor.m_VerticalPipes
                        // is used as the new pipe, so that list must not be empty at this point.
                        if (winEditVerticalPipe.IsAddToSystem)
                        {

                            ProjectSystem projectSystem = vmOutdoor.LoadSystem(vmOutdoor.m_VerticalPipes[0].m_DeviceData.m_SysGuid);

                            DeviceVmVerticalPipe devicefPipe = new DeviceVmVerticalPipe(tmpPoint, vmOutdoor.m_VerticalPipes[0].m_DeviceData);

                            //连接上下管
                            VRFProject.Project.Project project = ProjectHelper.GetCurrProject();
                            // Links the new pipe with the pipe on the floor above, in both
                            // directions, so the chain can be walked either way.
                            VerticalPipe up = vmOutdoor.m_VerticalPipes[0].m_FloorUp;
                            if (up != null)
                            {
                                devicefPipe.m_FloorVerPipeUp =
                                    (DeviceVmVerticalPipe)project.GetDevice(up.m_DeviceData.m_DeviceGuid);
                                devicefPipe.m_FloorVerPipeUp.m_FloorVerPipeDown = devicefPipe;

                            }
                            // Does the same for the floor below, so the new pipe sits between its
                            // neighbours in the chain.
                            VerticalPipe down = vmOutdoor.m_VerticalPipes[0].m_FloorDown;
                            if (down != null)
                            {
                                devicefPipe.m_FloorVerPipeDown =
                                    (DeviceVmVerticalPipe)project.GetDevice(down.m_DeviceData.m_DeviceGuid);
                                devicefPipe.m_FloorVerPipeDown.m_FloorVerPipeUp = devicefPipe;

                            }


                            // The pipe counts as the top one when it is on the same floor as its
                            // system's device, and as the bottom one otherwise.
                            if (projectSystem.m_SystemDeviceData.m_FloorGuid == vmOutdoor.m_VerticalPipes[0].m_DeviceData.m_FloorGuid)
                                devicefPipe.m_IndoorOutdoorType = IndoorOutdoorType.TopVerticalPipe;
                            else
                                devicefPipe.m_IndoorOutdoorType = IndoorOutdoorType.BottomVerticalPipe;


                            // The pipe goes onto the canvas first, then SetVerticalPipeUpstreamDev
                            // links it to its upstream device in the system.
                            vmDrawing.AddDeviceToCanvas(devicefPipe, vmCanvas);
                            project.SetVerticalPipeUpstreamDev(projectSystem, devicefPipe, true);

                        }
                        // Returns to Free whether or not the dialog added a pipe, so one click
                        // places at most one vertical pipe.
                        vmCanvas.m_MouseOperationStatus = MouseOperationStatus.Free;

                        break;

                    //添加室内机
                    case MouseOperationStatus.Indoor:
                        // Start point for the first indoor unit; later units move right from here.
                        var p = e.GetPosition(myDesignerCanvas);
                        // Clears the current selection before the dialog, so an earlier choice is
                        // not shown as preselected.
                        vmIndoor.CurrentSelectIndoor = new Indoor();
                        vmDrawing.InitVmIndoorIduData();//根据当前系统来设置Indoot数据列表
                        vmIndoor.CurrentSelectIndoorId = Guid.Empty;

                        // 添加指定单位数量
                        WinAddIndoorUnit SelectIndoorUnit = new WinAddIndoorUnit(vmIndoor, 0, false, true);

                        //窗口定位
                        Rect workArea = SystemParameters.WorkArea;
                        // Places the dialog one fifth of the way across and one sixth of the way
                        // down the work area. For example, with a 1920×1040 work area at the
                        // origin, Left is 384 and Top is about 173.
                        SelectIndoorUnit.Left = workArea.Left + workArea.Width / 5;
                        SelectIndoorUnit.Top = workArea.Top + workArea.Height / 6;
                        SelectIndoorUnit.Owner = Window.GetWindow(this);

                        PageCommon.ShowDialog(SelectIndoorUnit);

                        // Goes through the units waiting in vmIndoor.m_WaitingIDUs after the
                        // dialog has closed. If the list is empty, nothing is placed, but the mode
                        // still returns to Free.
                        foreach (SystemIDU tempSystemIndoorUnit in vmIndoor.m_WaitingIDUs)
                        {
                            // Gives each unit the building data of the working layer before its
                            // view model is made.
                            canvasLogic.UpdateDeviceBuildingInfo(tempSystemIndoorUnit, vmCanvas);

                            //ui
                            DeviceVmIndoor tempVmIndoor = new DeviceVmIndoor(p, tempSystemIndoorUnit.m_DeviceData);
                            devices.Add(tempVmIndoor);

                            // Spaces the units in a row. For example, a unit 80 wide at X=100 puts
                            // the next unit at X=230.
                            p.X += 50 + tempVmIndoor.ItemWidth; //X方向间距暂设为50
                        }
                        vmDrawing.AddDeviceToCanvas(devices, vmCanvas);

                        // Refreshes the system indoor list, then clears the waiting list so the
                        // same units are not added again on the next placement.
                        vmIndoor.GetSystemIDU();
                        vmIndoor.m_WaitingIDUs.Clear();

                        vmCanvas.m_MouseOperationStatus = MouseOperationStatus.Free;


                        break;

                    //添加室外机
                    case MouseOperationStatus.Outdoor:

                        Point tempPoint = e.GetPosition(myDesignerCanvas);

                        // Each placement starts from a fresh OutdoorDesign, whose base info is
                        // filled in below with defaults.
                        vmOutdoor.CurrentOutdoorDesign = new OutdoorDesign();
                        //生成100% 部分负载率基础数据
                        OutdoorBaseInfo tempOutdoorBaseInfo = new OutdoorBaseInfo();

                        tempOutdoorBaseInfo.RefrigerantTypesCollection = vmOutdoor.GetAllRefrigerantTypes(SelectorType.VRF); //获取所有的冷媒列表
                        // Prefers the last used refrigerant. If it is not offered, the first one
                        // offered is used, and R410A only when none is offered.
                        tempOutdoorBaseInfo.m_RefrigerantType = vmOutdoor.m_RefrigerantTypeLast;

                        if (!tempOutdoorBaseInfo.RefrigerantTypesCollection.Contains(tempOutdoorBaseInfo.m_RefrigerantType))
                        {
                            if (tempOutdoorBaseInfo.RefrigerantTypesCollection.Count() > 0) tempOutdoorBaseInfo.m_RefrigerantType = tempOutdoorBaseInfo.RefrigerantTypesCollection[0];
                            else tempOutdoorBaseInfo.m_RefrigerantType = RefrigerantType.R410A;
                        }
                        // 机型
                        tempOutdoorBaseInfo.OutdoorTypeCollection = vmOutdoor.GetOutdoorType(tempOutdoorBaseInfo.m_RefrigerantType, true);
                        // With no outdoor type for the refrigerant, the user sees a message, the
                        // mode returns to Free and the rest of the placement is skipped.
                        if (tempOutdoorBaseInfo.OutdoorTypeCollection.Count() == 0)
                        {
                            MessageBox.Show(LanguageHelper.GetControlLanguage("W20028"));
                            vmCanvas.m_MouseOperationStatus = MouseOperationStatus.Free;
                            break;
                        }
                        tempOutdoorBaseInfo.OutdoorType =
                            tempOutdoorBaseInfo.OutdoorTypeCollection[0];

                        //电源
                        tempOutdoorBaseInfo.PowerCollection =
                                    vmOutdoor.GetElectricSource(tempOutdoorBaseInfo.OutdoorType.Name, SelectorType.VRF,
                                    tempOutdoorBaseInfo.m_RefrigerantType);
                        // With no power source available, Power is set to an empty string and the
                        // lookup goes on.
                        if (tempOutdoorBaseInfo.PowerCollection.Count() > 0) tempOutdoorBaseInfo.Power = tempOutdoorBaseInfo.PowerCollection[0];
                        else tempOutdoorBaseInfo.Power = string.Empty;

                        //系列
                        tempOutdoorBaseInfo.OutdoorSeriesCollection =
                                vmOutdoor.GetOutdoorSeries(tempOutdoorBaseInfo.OutdoorType.Name, tempOutdoorBaseInfo.Power,
                                tempOutdoorBaseInfo.OutdoorSeries.m_ODUType.m_SelectorType, tempOutdoorBaseInfo.m_RefrigerantType);
                        // Takes the series with the lowest DisplayOrder, so at least one series
                        // must be returned.
                        tempOutdoorBaseInfo.OutdoorSeries = tempOutdoorBaseInfo.OutdoorSeriesCollection.OrderBy(series => series.DisplayOrder).ToList()[0];

                        //台数[连接方式"0-连接室内机,除去主机" "1-连接室内机,不除去主机" "2-连接室外机"] false
                        tempOutdoorBaseInfo.MaxConnectionIndexCollection = vmOutdoor.GetMaxConnectionIndex(tempOutdoorBaseInfo.OutdoorSeries, false);
                        // Picks the last entry of the max connection list as the default.
                        tempOutdoorBaseInfo.MaxConnectionIndex = tempOutdoorBaseInfo.MaxConnectionIndexCollection[tempOutdoorBaseInfo.MaxConnectionIndexCollection.Count - 1];


                        vmOutdoor.CurrentOutdoorDesign.OutdoorBaseInfoModel = tempOutdoorBaseInfo;

                        // Copies the indoor units that are not yet connected into the design, so
                        // the dialog can offer them for this outdoor system.
                        foreach (BaseIndoor tempIndoor in vmOutdoor.NotConnectionIndoorCollection)
                        {
                            vmOutdoor.CurrentOutdoorDesign.NotConnectionIndoorCollection.Add(tempIndoor);
                        }
                        vmOutdoor.CurrentOutdoorDesign.InitNotConnectionIndoorCollectionShow(null);

                        WinOutdoorEdit winOutdoorEdit = new WinOutdoorEdit(vmOutdoor, false);
                        winOutdoorEdit.Owner = Window.GetWindow(this);
                        PageCommon.ShowDialog(winOutdoorEdit);

                        // Only a confirmed dialog builds devices. The system is reloaded by
                        // CurrentSelectOutdoorId, and nothing is placed when that returns null.
                        if (winOutdoorEdit.IsConfirm)
                        {
                            ProjectSystem pm = vmOutdoor.LoadSystem(vmOutdoor.CurrentSelectOutdoorId);//回显系统
                            if (pm != null)
                            {
                                //构建设备
                                foreach (P_ODU tempOdu in pm.m_PipingSys.GetListOfPODU())
                                {
                                    DeviceVmOutdoor tempVmOutdoor = new DeviceVmOutdoor(tempPoint, tempOdu.m_DeviceData,
                                        pm.m_GuidSelf);
                                    devices.Add(tempVmOutdoor);

                                    // Lays the outdoor units out left to right with a 75 gap. For
                                    // example, a unit 120 wide at X=200 puts the next one at
                                    // X=395.
                                    tempPoint.X += tempOdu.m_DeviceData.m_Width + 75;

                                }
                                //连接设备
                                DeviceVm tempDeviceVmOutdoor = devices[0] as DeviceVm;

                                // Adds the units through AddODUDevice on the working layer's
                                // floor, not through AddDeviceToCanvas.
                                AddODUDevice(vmCanvas, devices, tempDeviceVmOutdoor.m_DeviceData.m_SysGuid, vmCanvas.m_WorkingLayer.FloorGuid);

                                // Building data for each outdoor unit is updated after the units
                                // are added.
                                foreach (P_ODU tempOdu in pm.m_PipingSys.GetListOfPODU())
                                {
                                    canvasLogic.UpdateDeviceOduBuildingInfo(tempOdu, vmCanvas);
                                }
                            }
                        }
                        vmCanvas.m_MouseOperationStatus = MouseOperationStatus.Free;

                        break;

                    case MouseOperationStatus.BranchY:

                        // Each branch mode builds data for its block type, places the branch at
                        // the click and returns to Free, so each click places one branch.
                        DeviceData tempYBranch = canvasLogic.SetBranchData(BlockType.BranchY, vmCanvas);
                        DeviceVmBranchY tempDeviceVmYBranch = new DeviceVmBranchY(e.GetPosition(myDesignerCanvas), tempYBranch);
                        vmDrawing.AddDeviceToCanvas(tempDeviceVmYBranch, vmCanvas);

                        vmCanvas.m_MouseOperationStatus = MouseOperationStatus.Free;
                        break;



                    case MouseOperationStatus.BranchT4:
                        DeviceData tempBranchT4 = canvasLogic.SetBranchData(BlockType.BranchT4, vmCanvas);
                        DeviceVmBranchT4 tempDeviceVmBranchT4 = new DeviceVmBranchT4(e.GetPosition(myDesignerCanvas), tempBranchT4);
                        vmDrawing.AddDeviceToCanvas(tempDeviceVmBranchT4, vmCanvas);

                        vmCanvas.m_MouseOperationStatus = MouseOperationStatus.Free;
                        break;



                    case MouseOperationStatus.BranchT8:

                        DeviceData tempBranchT8 = canvasLogic.SetBranchData(BlockType.BranchT8, vmCanvas);
                        DeviceVmBranchT8 tempDeviceVmBranchT8 = new DeviceVmBranchT8(e.GetPosition(myDesignerCanvas), tempBranchT8);
                        vmDrawing.AddDeviceToCanvas(tempDeviceVmBranchT8, vmCanvas);
                        vmCanvas.m_MouseOperationStatus = MouseOperationStatus.Free;

                        break;




                    case MouseOperationStatus.ScaleRuler:
                        // Allows only one scale ruler on the canvas; further clicks in this mode
                        // add nothing.
                        if (!vmCanvas.Items.Any(item => item is ToolVmScaleRuler))
                        {
                            ToolVmScaleRuler scaleRuler = new ToolVmScaleRuler(e.GetPosition(myDesignerCanvas));
                            canvasLogic.UpdateToolBuildingInfo(scaleRuler, vmCanvas);
                            vmDrawing.AddDeviceToCanvas(scaleRuler, vmCanvas);
                        }
                        break;
                    case MouseOperationStatus.RangingRuler:
                        // The ranging and area ruler modes are not reset to Free here, so each
                        // further click adds another ruler.
                        ToolVmRangingRuler rulerVmRange = new ToolVmRangingRuler(e.GetPosition(myDesignerCanvas));
                        canvasLogic.UpdateToolBuildingInfo(rulerVmRange, vmCanvas);
                        vmDrawing.AddDeviceToCanvas(rulerVmRange, vmCanvas);


                        break;

                    case MouseOperationStatus.AreaRuler:
                        ToolVmAreaRuler rulerVmArea = new ToolVmAreaRuler(e.GetPosition(myDesignerCanvas));
                        canvasLogic.UpdateToolBuildingInfo(rulerVmArea, vmCanvas);
                        vmDrawing.AddDeviceToCanvas(rulerVmArea, vmCanvas);

                        break;


                }

                //隐藏编辑箱
                if (BranchEditCanvas.Visibility == System.Windows.Visibility.Visible)
                {
                    BranchEditCanvas.Visibility = System.Windows.Visibility.Hidden;

                    // Clears the return points stored on the device behind the edit box, so a
                    // later choice in the box cannot act on the abandoned drag.
                    DeviceVm tempDevice = BranchEditCanvas.DataContext as DeviceVm;
                    if (tempDevice != null)
                    {
                        tempDevice.m_WindowReturnHitTestPoint = null;
                        tempDevice.m_WindowReturnPointConnectModel = null;
                    }
                }
            }
            else
            {
                DragThumb temp = e.Source as DragThumb;
                if (temp != null)
                {
                    // Only a double click on a device thumb opens editing; single clicks pass
                    // through.
                    if (e.ClickCount >= 2)
                    {

                        DeviceVm tmpDriver = temp.DataContext as DeviceVm;
                        if (tmpDriver != null)
                        {
                            CanvasEditDeviceVm(tmpDriver);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When a pipe middle point is being dragged, this finishes the drop on whatever was hit.
        /// Otherwise, a click on a connector starts a new pipe there.
        /// </summary>
        private void LoaclCanvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            //若管子中间点已拖出（拖动管子修改管路功能）
            if (myDesignerCanvas.DragPipeMiddlePoint != null)
            {
                VisualTreeHelper.HitTest(myDesignerCanvas, new HitTestFilterCallback(MouseLeftButtomHitTestFilter), new HitTestResultCallback(MyHitTestResult),
                        new PointHitTestParameters(e.GetPosition(myDesignerCanvas)));

                //命中连接端子
                if (myDesignerCanvas.HitPipeConnector != null)
                {
                    PipeConnector tempPipeConnector = myDesignerCanvas.HitPipeConnector;
                    // Connects only when the connector's actual point is free. On an occupied
                    // connector the drag and mouse capture stay active.
                    if (tempPipeConnector.DevicePointModel.m_ActualPositionPoint.m_ConnectedPoint == null)
                    {
                        ConnectPipeEndAndDevicePoint(tempPipeConnector.DevicePointModel.m_ActualPositionPoint,
                            myDesignerCanvas.DragPipeMiddlePoint.OriginPipeMiddlePoint.PointModel);

                        myDesignerCanvas.HitPipeConnector = null;

                        //鼠标捕获释放
                        myDesignerCanvas.DragPipeMiddlePoint.ReleaseMouseCapture();
                        myDesignerCanvas.DragPipeMiddlePoint = null;
                    }

                }
                //命中一般设备
                else if (myDesignerCanvas.HitDeviceVm != null)
                {
                    DeviceVm tempDeviceVm = myDesignerCanvas.HitDeviceVm;
                    if (tempDeviceVm != null)
                    {
                        // A device with more than two connections opens the branch edit box. The
                        // dragged point is stored as m_WindowReturnHitTestPoint, so the choice
                        // made in the box has a point to connect.
                        if (tempDeviceVm.m_DeviceConnector.GetResultOfMoreThanTwoConnection())
                        {
                            tempDeviceVm.m_WindowReturnHitTestPoint =
                                myDesignerCanvas.DragPipeMiddlePoint.OriginPipeMiddlePoint.PointModel;
                            BranchEditCanvas.Visibility = System.Windows.Visibility.Visible;
                            BranchEditCanvas.DataContext = tempDeviceVm;



                            Point ptInWindow = Mouse.GetPosition(OutSideGrid);
                            Canvas.SetLeft(ConnectEdit, ptInWindow.X);
                            // Puts the edit box at the mouse, shifted down by the device's height.
                            // For example, the mouse at (300, 200) and a height of 40 give (300,
                            // 240).
                            Canvas.SetTop(ConnectEdit, ptInWindow.Y + tempDeviceVm.ItemHeight);
                            vmCanvas.m_MouseOperationStatus = MouseOperationStatus.Free;
                        }
                    }
                    // Whether or not the box opened, the hit is cleared and the drag ends.
                    myDesignerCanvas.HitDeviceVm = null;
                    //鼠标捕获释放
                    myDesignerCanvas.DragPipeMiddlePoint.ReleaseMouseCapture();
                    myDesignerCanvas.DragPipeMiddlePoint = null;
                }
                //命中管子
                else if (myDesignerCanvas.HitDeviceVmPipe != null)
                {

                    // A point that is already connected or already on a pipe is left as it is. The
                    // drag still ends below.
                    if (myDesignerCanvas.DragPipeMiddlePoint.OriginPipeMiddlePoint.PointModel.IsPointConnected ||
                        myDesignerCanvas.DragPipeMiddlePoint.OriginPipeMiddlePoint.PointModel.PointStatus == PointStatus.IsOnPipePoint)
                    {
                    }
                    else
                    {
                        // Moves the point to the foot of the perpendicular on the hit pipe, then
                        // joins the two pipes using the canvas's quick connect merge setting.
                        myDesignerCanvas.DragPipeMiddlePoint.OriginPipeMiddlePoint.PointModel.SetPoint(GeometricCalculationHelper.FindIntersectionsWithPerpendicularLine(
                            myDesignerCanvas.HitDeviceVmPipe.Points, myDesignerCanvas.DragPipeMiddlePoint.OriginPipeMiddlePoint.PointModel));

                        ConnectPipeAndPipe(myDesignerCanvas.HitDeviceVmPipe,
                       myDesignerCanvas.DragPipeMiddlePoint.OriginPipeMiddlePoint.PointModel, true, vmCanvas.m_QuickConnectMerge);

                    }

                    myDesignerCanvas.HitDeviceVmPipe = null;
                    //鼠标捕获释放
                    myDesignerCanvas.DragPipeMiddlePoint.ReleaseMouseCapture();
                    myDesignerCanvas.DragPipeMiddlePoint = null;
                }
                //未命中任何设备
                else
                {
                    // A click on empty space ends the drag only when the point is free; a point
                    // that is connected stays captured.
                    if (myDesignerCanvas.DragPipeMiddlePoint.PointModel.PointStatus == PointStatus.IsFree)
                    {
                        //鼠标捕获释放
                        myDesignerCanvas.DragPipeMiddlePoint.ReleaseMouseCapture();
                        myDesignerCanvas.DragPipeMiddlePoint = null;
                    }
                }
            }
            //若管子中间点未拖出
            else
            {
                // With no drag active, the same hit test is used to start a pipe from a connector.
                VisualTreeHelper.HitTest(myDesignerCanvas, new HitTestFilterCallback(MouseLeftButtomHitTestFilter), new HitTestResultCallback(MyHitTestResult),
                      new PointHitTestParameters(e.GetPosition(myDesignerCanvas)));

                //命中端子，则需要新增管子(通过连接端子增加管道)
                if (myDesignerCanvas.HitPipeConnector != null)
                {
                    //添加管子设备
                    PipeData newPipeData = canvasLogic.SetPipeModel(vmCanvas);
                    VmCanvasUISetting tempVmCanvasUISetting = VmCanvasUISetting.GetInstance();
                    DeviceVmPipe devicePipe = new DeviceVmPipe(e.GetPosition(myDesignerCanvas), newPipeData);

                    vmDrawing.AddDeviceToCanvas(devicePipe, vmCanvas);
                }
            }

        }
        /// <summary>
        /// Quick connect runs in two releases: the first collects the selected devices and moves to
        /// choosing the main pipe, the second joins them after the user confirms.
        /// </summary>
        private void LoaclCanvas_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            //快速连管功能
            switch (vmCanvas.m_MouseOperationStatus)
            {
                case MouseOperationStatus.QuickConnectSelectedDevice:
                    if (vmCanvas.SelectedItems.Count > 0)
                    {
                        // Starts with an empty guid, which the check below or the system dialog
                        // may fill in. bConfirm stays true when only one system is involved.
                        Guid selectedSysGuid = new Guid();
                        bool bConfirm = true;

                        //检测所选设备是否是超过两个系统
                        if (vmCanvas.GetResultOfSelectedDeviceOverTwoSystemCount(ref selectedSysGuid))
                        {
                            WinSelectSystem winSelectSystem = new WinSelectSystem(vmCanvas.m_VmSelectSystem);

                            winSelectSystem.ShowDialog();
                            // Stores the dialog result in bConfirm and tests it at once, so a
                            // cancel leaves bConfirm false and skips collecting devices.
                            if (bConfirm = winSelectSystem.IsConfirm)
                            {
                                selectedSysGuid = winSelectSystem.ReturnSystemGuid;
                            }
                        }
                        if (bConfirm == true)
                        {
                            myDesignerCanvas.QuickSelectDevices =
                            vmCanvas.GetSelectedDeviceVmList(selectedSysGuid);

                            // Moves to the main pipe step only when the selection holds at least
                            // one indoor or outdoor unit; otherwise the mode stays as it is.
                            if (myDesignerCanvas.QuickSelectDevices.Count(item => item is DeviceVmIndoor || item is DeviceVmOutdoor) > 0)
                            {
                                vmCanvas.m_MouseOperationStatus =
                                MouseOperationStatus.QuickConnectSelectedMainPipe;
                            }
                        }
                    }


                    break;
                case MouseOperationStatus.QuickConnectSelectedMainPipe:
                    // Checked on every release in this mode. The mode stays until a main pipe is
                    // found.
                    myDesignerCanvas.QuickSelectMainPipe =
                        vmCanvas.GetQuickSelectedMainPipe();

                    if (myDesignerCanvas.QuickSelectMainPipe != null)
                    {
                        // The user confirms before the join. The stored devices and pipe are
                        // cleared whether the answer is OK or Cancel.
                        if (MessageBox.Show(LanguageHelper.GetControlLanguage("C30001"),
                             LanguageHelper.GetControlLanguage("W00001"), MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                        {

                            ConnectSelectedDevicesAndSelectedMainPipe(myDesignerCanvas.QuickSelectDevices,
                             myDesignerCanvas.QuickSelectMainPipe);
                        }
                        //快速连管清空
                        myDesignerCanvas.QuickSelectDevices.Clear();
                        myDesignerCanvas.QuickSelectMainPipe = null;

                        vmCanvas.m_MouseOperationStatus = MouseOperationStatus.Free;
                    }


                    break;

            }

        }
        private void LoaclCanvas_MouseDown(object sender, MouseButtonEventArgs e)
        {

            // Only the left and middle buttons do anything here.
            switch (e.ChangedButton)
            {
                case MouseButton.Left:
                    //若按下的是左键，且鼠标操作模式为拖动画布，则对点的开始点进行设置
                    switch (vmCanvas.m_MouseOperationStatus)
                    {
                        case MouseOperationStatus.PanDrag:
                            // In PanDrag mode, the left press stores the start point in screen
                            // coordinates for the pan.
                            ptStart = this.PointToScreen(e.GetPosition(this));
                            break;
                    }
                    break;
                case MouseButton.Middle:
                    // The middle button stores the pan start point in any mode.
                    ptStart = this.PointToScreen(e.GetPosition(this));
                    if (e.MiddleButton == MouseButtonState.Pressed)
                    {
                        // Keeps the mode to return to. If the mode is already PanDrag, the stored
                        // mode is kept, so a repeated middle press does not overwrite it with
                        // PanDrag.
                        vmCanvas.m_TempMouseOperationStatus = vmCanvas.m_MouseOperationStatus ==
                                                             MouseOperationStatus.PanDrag
                            ? vmCanvas.m_TempMouseOperationStatus
                            : vmCanvas.m_MouseOperationStatus;
                        vmCanvas.m_MouseOperationStatus = MouseOperationStatus.PanDrag;


                    }
                    break;
                case MouseButton.Right:

                    break;
                case MouseButton.XButton1:
                    break;
                case MouseButton.XButton2:
                    break;
                default:
                    break;
            }
        }

        private void LoaclCanvas_MouseUp(object sender, MouseButtonEventArgs e)
        {
            switch (e.ChangedButton)
            {
                // For the left button, the release handles the drop of a dragged middle point on a
                // connector. The drag itself is ended in LoaclCanvas_MouseLeftButtonDown.
                case MouseButton.Left:

                    //拖动管中间点到设备端子
                    if (myDesignerCanvas.DragPipeMiddlePoint != null)
                    {
                        //命中连接端子
                        if (myDesignerCanvas.HitPipeConnector != null)
                        {
                            PipeConnector tempPipeConnector = myDesignerCanvas.HitPipeConnector;
                            // As in the left press, only a free connector point is joined, and the
                            // hit is cleared only then.
                            if (tempPipeConnector.DevicePointModel.m_ActualPositionPoint.m_ConnectedPoint == null)
                            {
                                ConnectPipeEndAndDevicePoint(tempPipeConnector.DevicePointModel.m_ActualPositionPoint,
                                    myDesignerCanvas.DragPipeMiddlePoint.OriginPipeMiddlePoint.PointModel);

                                myDesignerCanvas.HitPipeConnector = null;
                            }

                        }
                    }
                    break;
                case MouseButton.Middle:
                    // Restores the mode saved at the middle press and sets the stored mode back to
                    // Free. For example, Indoor becomes PanDrag on press, then Indoor again on
                    // release.
                    if (e.MiddleButton == MouseButtonState.Released)
                    {
                        vmCanvas.m_MouseOperationStatus = vmCanvas.m_TempMouseOperationStatus;
                        vmCanvas.m_TempMouseOperationStatus =
                            MouseOperationStatus.Free;
                    }
                    break;
                case MouseButton.Right:

                    break;
                case MouseButton.XButton1:
                    break;
                case MouseButton.XButton2:
                    break;
                default:
                    break;
            }

            // Any button release clears the pan start point, which ends a pan.
            ptStart = null;

        }
        #endregion
    }

}
