/*
 * Manages pipe and device connections on the selection canvas. A right-click hit-test filter
 * records the locked connector under the pointer in myDesignerCanvas.EditPipeConnector. The
 * disconnect helpers first tell the project's piping system through
 * vmDrawing.m_VmOutdoor.LoadSystem, then detach the view models. The connect helpers join a pipe
 * end to a device point, spread the system guid across the joined pieces, rewire vertical pipes
 * and register the link with the piping system. ConnectPipeAndPipe inserts one pipe into another,
 * either by merging the two or by cutting the existing pipe and placing a new BranchY at the cut.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Clipboard = System.Windows.Clipboard;
using System.Windows.Controls;
using VRFSelectionCanvas;
using VRFSelectionCanvas.Enum;
using VRFModel;
using VRFSelectionCanvas.Model;
using System.Windows;
using System.Windows.Media;
using DrawingImage = System.Drawing.Image;
using WinForms = System.Windows.Forms;
using VRFSelector.ViewModel.Logic;
using VRFProject;
using System.Windows.Threading;
using VRFProject.Piping.PipingComponent;
using System.Windows.Media.Effects;
using VRFProject.OutdoorUnit;

namespace VRFSelector.SelectionCanvasControls
{
    /// <summary>
    /// SelectionCanvas.xaml 的交互逻辑
    /// </summary>
    
    
    public partial class SelectionCanvas : UserControl
    {
        /// <summary>
        /// 画布可拖入区域。
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public HitTestFilterBehavior MouseRightDownHitTestFilter(DependencyObject o)
        {
           // The default lets traversal go on into the visual and its children; only the branches
           // below narrow it.
           HitTestFilterBehavior result = HitTestFilterBehavior.Continue;

            var visualHit = o as Grid;
            if (visualHit != null)
            {
                // A collapsed Grid is skipped together with its whole subtree, so hidden layers
                // cannot catch the right-click.
                if (visualHit.Visibility == Visibility.Collapsed)
                    result = HitTestFilterBehavior.ContinueSkipSelfAndChildren;
                else
                    result = HitTestFilterBehavior.Continue;
            }
            else
            {
                var visualHitBase = o as PipeConnector;
                if (visualHitBase != null)
                {
                    // A connector counts only when its point is locked; the point is stored as the
                    // edit target and Stop ends the hit test there.
                    if (visualHitBase.DevicePointModel != null && visualHitBase.DevicePointModel.PointStatus == PointStatus.IsLock)
                    {
                        myDesignerCanvas.EditPipeConnector = visualHitBase.DevicePointModel;
                        result = HitTestFilterBehavior.Stop;
                    }
                }
                else
                {
                    var visualMiddle = o as PipeMiddlePoint;
                    if (visualMiddle != null)
                    {
                        // For a middle point, the point stored is the one it is connected to, not
                        // the middle point itself, and only when that link exists and is locked.
                        if (visualMiddle.PointModel != null && visualMiddle.PointModel.IsPointConnected && visualMiddle.PointModel.PointStatus == PointStatus.IsLock)
                        {
                            myDesignerCanvas.EditPipeConnector = visualMiddle.PointModel.m_ConnectedPoint;
                            result = HitTestFilterBehavior.Stop;
                        }
                    }
                    else
                    {
                        // Any other visual is passed over itself, but its children are still
                        // tested.
                        result = HitTestFilterBehavior.ContinueSkipSelf;
                    }
                }
            }

            // Every filter call that does not stop clears the edit target, so EditPipeConnector
            // keeps a value only when the traversal ended on a locked point.
            if (result != System.Windows.Media.HitTestFilterBehavior.Stop)
            {
                myDesignerCanvas.EditPipeConnector = null;
            }

            return result;
        }

        public HitTestResultBehavior MyHitTestResult(HitTestResult result)
        {
            // Every hit is accepted and the test goes on; the useful result is the side effect
            // left by the filter.
            return HitTestResultBehavior.Continue;
        }

        /// <summary>
        /// 点连接取消
        /// </summary>
        /// <param name="EditDevicePoint"></param>
        private void DisConnectDevicePoint(PointModel EditDevicePoint)
        {
            // The piping system is told before the view-model point is detached, while
            // EditDevicePoint.m_ConnectedPoint still names the pipe on the other side; with no
            // loaded system only the view-model link is broken.
            ProjectSystem ProjSys = vmDrawing.m_VmOutdoor.LoadSystem(EditDevicePoint.m_DeviceVm.m_DeviceData.m_SysGuid);
            if (ProjSys != null)
            {
                ProjSys.m_PipingSys.CanvasDisConnect(EditDevicePoint.m_DeviceVm, EditDevicePoint.m_ConnectedPoint.m_DeviceVmPipe, EditDevicePoint.PointPosition, false);
            }
            EditDevicePoint.DisConnect();
        }

        /// <summary>
        /// 断开连接
        /// </summary>
        /// <param name="EditDevice"></param>
        public void DisConnectDeviceVm(DeviceVm EditDevice)
        {
            // Same order as for a single point, but with no pipe and PointPosition.None, so the
            // whole device is detached from the system's piping.
            ProjectSystem ProjSys = vmDrawing.m_VmOutdoor.LoadSystem(EditDevice.m_DeviceData.m_SysGuid);
            if (ProjSys != null)
            {
                ProjSys.m_PipingSys.CanvasDisConnect(EditDevice, null, PointPosition.None, false);
            }
            EditDevice.DisConnect();
        }

        /// <summary>
        /// 断开连接
        /// </summary>
        /// <param name="dvp"></param>
        public void DisConnectPipe(DeviceVmPipe dvp)
        {
            // Pipe counterpart of DisConnectDeviceVm: the system is found through the pipe's own
            // m_SysGuid, then the pipe view model is disconnected.
            ProjectSystem ProjSys = vmDrawing.m_VmOutdoor.LoadSystem(dvp.m_PipeData.m_SysGuid);
            if (ProjSys != null)
            {
                ProjSys.m_PipingSys.CanvasDisConnect(null, dvp, PointPosition.None, false);
            }
            dvp.DisConnect();
        }

        /// <summary>
        /// 将设备连接到同样已经连接到系统的管子：可能会向后连接一组设备
        /// </summary>
        /// <param name="SourcePipe">系统已经存在的管线。</param>
        /// <param name="TargetDevice">要接入到系统的设备。</param>
        private void ConnectDeviceVmToSystem(DeviceVmPipe SourcePipe, DeviceVm TargetDevice)
        {
            // Spreads a system guid between a pipe and a device just joined; when both already
            // have a system, nothing happens.
            if (SourcePipe == null || TargetDevice == null)
                return;

            // Only one side is in a system: the other side is added to that system through
            // vmDrawing.AddDeviceVmToSystem.
            if (SourcePipe.m_PipeData.m_SysGuid == Guid.Empty && TargetDevice.m_DeviceData.m_SysGuid != Guid.Empty)
            {
                vmDrawing.AddDeviceVmToSystem(SourcePipe, true, TargetDevice.m_DeviceData.m_SysGuid);
            }
            else if (SourcePipe.m_PipeData.m_SysGuid != Guid.Empty && TargetDevice.m_DeviceData.m_SysGuid == Guid.Empty)
            {
                vmDrawing.AddDeviceVmToSystem(TargetDevice, true, SourcePipe.m_PipeData.m_SysGuid);
            }
            else if (SourcePipe.m_PipeData.m_SysGuid == Guid.Empty && TargetDevice.m_DeviceData.m_SysGuid == Guid.Empty)
            {
                // Neither side is in a system: for branch devices each branch pipe is checked
                // against its downstream device, so a system further down can flow back. For
                // example, a new Y whose Branch1 pipe has no system but whose downstream device
                // has one adds that pipe to the device's system.
                if (TargetDevice is DeviceVmBranchY dvmY)
                {
                    if (dvmY.m_PipeBranch1 != null)
                    {
                        // A branch pipe with no m_NextDev ends that path at the null check on
                        // entry.
                        ConnectDeviceVmToSystem(dvmY.m_PipeBranch1, dvmY.m_PipeBranch1.m_NextDev);
                    }

                    if (dvmY.m_PipeBranch2 != null)
                    {
                        ConnectDeviceVmToSystem(dvmY.m_PipeBranch2, dvmY.m_PipeBranch2.m_NextDev);
                    }
                }
                else if (TargetDevice is DeviceVmBranchT4 dvmT4)
                {
                    // A T4 branch is handled like a Y but has four branch pipes, each checked the
                    // same way.
                    if (dvmT4.m_PipeBranch1 != null)
                    {
                        ConnectDeviceVmToSystem(dvmT4.m_PipeBranch1, dvmT4.m_PipeBranch1.m_NextDev);
                    }

                    if (dvmT4.m_PipeBranch2 != null)
                    {
                        ConnectDeviceVmToSystem(dvmT4.m_PipeBranch2, dvmT4.m_PipeBranch2.m_NextDev);
                    }

                    if (dvmT4.m_PipeBranch3 != null)
                    {
                        ConnectDeviceVmToSystem(dvmT4.m_PipeBranch3, dvmT4.m_PipeBranch3.m_NextDev);
                    }

                    if (dvmT4.m_PipeBranch4 != null)
                    {
                        ConnectDeviceVmToSystem(dvmT4.m_PipeBranch4, dvmT4.m_PipeBranch4.m_NextDev);
                    }
                }          
                else if (TargetDevice is DeviceVmBranchT8 dvmT8)
                {
                    // A T8 branch has eight branch pipes, handled like those of a T4.
                    if (dvmT8.m_PipeBranch1 != null)
                    {
                        ConnectDeviceVmToSystem(dvmT8.m_PipeBranch1, dvmT8.m_PipeBranch1.m_NextDev);
                    }

                    if (dvmT8.m_PipeBranch2 != null)
                    {
                        ConnectDeviceVmToSystem(dvmT8.m_PipeBranch2, dvmT8.m_PipeBranch2.m_NextDev);
                    }

                    if (dvmT8.m_PipeBranch3 != null)
                    {
                        ConnectDeviceVmToSystem(dvmT8.m_PipeBranch3, dvmT8.m_PipeBranch3.m_NextDev);
                    }

                    if (dvmT8.m_PipeBranch4 != null)
                    {
                        ConnectDeviceVmToSystem(dvmT8.m_PipeBranch4, dvmT8.m_PipeBranch4.m_NextDev);
                    }

                    if (dvmT8.m_PipeBranch5 != null)
                    {
                        ConnectDeviceVmToSystem(dvmT8.m_PipeBranch5, dvmT8.m_PipeBranch5.m_NextDev);
                    }

                    if (dvmT8.m_PipeBranch6 != null)
                    {
                        ConnectDeviceVmToSystem(dvmT8.m_PipeBranch6, dvmT8.m_PipeBranch6.m_NextDev);
                    }

                    if (dvmT8.m_PipeBranch7 != null)
                    {
                        ConnectDeviceVmToSystem(dvmT8.m_PipeBranch7, dvmT8.m_PipeBranch7.m_NextDev);
                    }

                    if (dvmT8.m_PipeBranch8 != null)
                    {
                        ConnectDeviceVmToSystem(dvmT8.m_PipeBranch8, dvmT8.m_PipeBranch8.m_NextDev);
                    }
                }          
            }
        }

        /// <summary>
        /// 连接管末端点和设备端点
        /// </summary>
        /// <param name="DevicePoint"></param>
        /// <param name="PipeEnd"></param>
        private void ConnectPipeEndAndDevicePoint(PointModel DevicePoint, PointModel PipeEnd)
        {
            DeviceVm EditDevice = null;
            DeviceVmPipe EditDeviceVmPipe = null;

            // If either point is missing, the call returns without changing anything; later
            // callers rely on this when they pass a null point.
            if (DevicePoint == null || PipeEnd == null)
                return;

            EditDevice = DevicePoint.m_DeviceVm;
            EditDeviceVmPipe = PipeEnd.m_DeviceVmPipe;

            // Nothing else runs unless the point-level Connect succeeds.
            if (DevicePoint.Connect(PipeEnd))
            {
                // Systems are spread first, so the lookup by the device's m_SysGuid just below can
                // find a system the device gained from the pipe.
                ConnectDeviceVmToSystem(EditDeviceVmPipe, EditDevice);

                ProjectSystem ProjSys = vmDrawing.m_VmOutdoor.LoadSystem(EditDevice.m_DeviceData.m_SysGuid);
                if (ProjSys != null)
                {
                    DeviceVmVerticalPipe vertPipe = null;
                    DeviceVmPipe horPipe = null;

                    // 沿着立管向下搜索的情况。
                    if (EditDeviceVmPipe.m_UpstreamDev is DeviceVmVerticalPipe dvvp1 && dvvp1 != EditDevice)
                    {
                        // The pipe hangs below a vertical pipe other than this device. The
                        // vertical pipe's horizontal pipe is detached from the piping system, its
                        // guid is cleared and it is re-joined with EditDevice, so it takes on the
                        // device's system.
                        vertPipe = dvvp1;
                        horPipe = vertPipe.m_HorizontalPipe;
                        ProjSys.m_PipingSys.CanvasDisConnect(vertPipe, horPipe, PointPosition.None, false);

                        vertPipe.DisConnect();
                        horPipe.m_PipeData.m_SysGuid = Guid.Empty;

                        ConnectDeviceVmToSystem(horPipe, EditDevice);
                    }
                    else if (EditDeviceVmPipe.m_NextDev is DeviceVmVerticalPipe dvvp2 && dvvp2 != EditDevice)
                    {
                        // Same rewiring when the vertical pipe sits at the downstream end of the
                        // pipe.
                        vertPipe = dvvp2;
                        horPipe = vertPipe.m_HorizontalPipe;
                        ProjSys.m_PipingSys.CanvasDisConnect(vertPipe, horPipe, PointPosition.None, false);

                        vertPipe.DisConnect();
                        horPipe.m_PipeData.m_SysGuid = Guid.Empty;

                        ConnectDeviceVmToSystem(horPipe, EditDevice);
                    }
                    // Records the new device-to-pipe link in the piping system at the position of
                    // the device point.
                    ProjSys.m_PipingSys.CanvasConnect(EditDevice, EditDeviceVmPipe, DevicePoint.PointPosition);

                    // The vertical pipe detached above is linked again. An indoor one joins the
                    // last point of its horizontal pipe and an outdoor one joins the first point;
                    // only a successful point Connect is registered with the piping system.
                    if (vertPipe != null && horPipe != null)
                    {
                        horPipe.UpdateUpstreamPipePointsReverse(null);

                        switch (vertPipe.m_IndoorOutdoorType)
                        {
                            case IndoorOutdoorType.Indoor:
                                if (vertPipe.m_DeviceConnector.GetUpstreamPointModel(PointPosition.DefaultPosition).Connect(horPipe.Points.Last()))
                                {
                                    ProjSys.m_PipingSys.CanvasConnect(vertPipe, horPipe, PointPosition.None);
                                }
                                break;
                            case IndoorOutdoorType.Outdoor:
                                if (vertPipe.m_DeviceConnector.GetUpstreamPointModel(PointPosition.DefaultPosition).Connect(horPipe.Points[0]))
                                {
                                    ProjSys.m_PipingSys.CanvasConnect(vertPipe, horPipe, PointPosition.None);
                                }
                                break;
                        }
                    }

                    // After all canvas connects are recorded, the piping system's handler runs
                    // once.
                    ProjSys.m_PipingSys.PipingCommHandler();
                }
                else
                {
                    // The device has no loaded system, so the link is mirrored in the waiting
                    // system by matching guids of the wait pipe and wait branch; if either is not
                    // found, nothing is mirrored.
                    var waitPipe = vmOutdoor.m_WaitingSys.m_PipingSys.m_WaitPipe.FirstOrDefault(item => item.m_GuidSelf == DevicePoint.m_ConnectedPoint.m_DeviceVmPipe.m_PipeData.m_DeviceGuid);
                    var waitBranch = vmOutdoor.m_WaitingSys.m_PipingSys.m_WaitBranch.FirstOrDefault(item => item.m_GuidSelf == EditDevice.m_DeviceData.m_DeviceGuid);
                    if (waitPipe != null && waitBranch != null)
                    {
                        // At the Total point the pipe feeds the branch; at Branch1 or Branch2 the
                        // branch's pipe at that position is replaced; other positions are ignored.
                        switch (DevicePoint.PointPosition)
                        {
                            case PointPosition.Total:
                                waitPipe.m_NextDev = waitBranch;
                                break;
                            case PointPosition.Branch1:
                            case PointPosition.Branch2:
                                waitBranch.ReplaceCanvasBranchPipe(DevicePoint.PointPosition, waitPipe);
                                break;
                            default:
                                break;
                        }
                    }
                }

                // Refreshes this pipe's points and those of the pipes upstream, whether or not a
                // system was found.
                EditDeviceVmPipe.UpdateUpstreamPipePointsReverse(null);
            }
        }

        /// <summary>
        /// 将管线插入到已经存在的管子中。
        /// </summary>
        /// <param name="originPipe">已经存在的管线。</param>
        /// <param name="insertPipe">要插入的管子。</param>
        private DeviceVmPipe ConnectPipeAndPipe(DeviceVmPipe originPipe, PointModel insertPipe,bool IsManual, bool IsMerge = false)
        {
            // Returns null for every rejected insert: a Left end point, different systems,
            // mismatched pipe types or both pipes under the same root device.
            DeviceVmPipe pipeCut = null;

            if (insertPipe.PointPosition == PointPosition.Left)
            {
                return pipeCut;
            }

            //插入的端点是否和目标相同
            if (!originPipe.ChcekSystemResult(insertPipe.m_DeviceVmPipe))
            {
                return pipeCut;
            }

            if (!originPipe.CheckPipeTypeMatchResult(insertPipe.m_DeviceVmPipe))
            {
                return pipeCut;
            }

            // The root check applies only when both pipes have a root device.
            if (originPipe.GetRootDeviceVm() != null && insertPipe.m_DeviceVmPipe.GetRootDeviceVm() != null)
            {
                if (originPipe.GetRootDeviceVm() == insertPipe.m_DeviceVmPipe.GetRootDeviceVm())
                {
                    return pipeCut;
                }
            }

            // Merge mode joins the inserted pipe with originPipe instead of splitting originPipe.
            if (IsMerge)
            {
                if (!originPipe.CheckMergePipeResult(insertPipe.m_DeviceVmPipe))
                {
                    return pipeCut;
                }
                DeviceVmPipe pipe = insertPipe.m_DeviceVmPipe;
                originPipe.UpdateUpstreamPipePointsReverse(null);
                PointModel dp = null;

                // dp is the device point at the end of originPipe that has a device: the last
                // point when a next device exists, otherwise the first point. It is kept so the
                // device can be moved onto the merged pipe.
                if (originPipe.m_NextDev != null)
                {
                    dp = originPipe.Points.Last().m_ConnectedPoint;
                }
                else if (originPipe.m_UpstreamDev != null)
                {
                    dp = originPipe.Points[0].m_ConnectedPoint;
                }

                // When the merge succeeds, originPipe is deleted from the canvas and the saved
                // device point is rejoined to the free end of the inserted pipe.
                if (originPipe.MergePipe(pipe, insertPipe,IsManual))
                {
                    var tempList = new ObservableCollection<SelectableDesignerItemViewModelBase>();
                    tempList.Add(originPipe);
                    pipe.UpdateSelectionStatus();
                    PointModel pimDp = null;
                    if (dp != null)
                    {
                        // dp is released before deletion and reconnection so that it can be joined
                        // to the new end point.
                        dp.DisConnect();

                        // The end is chosen opposite the side already linked: the first point if
                        // the inserted pipe has a next device, the last if it has an upstream
                        // device. If it has neither, originPipe's orientation decides.
                        if (pipe.m_NextDev != null)
                        {
                            pimDp = pipe.Points[0];
                        }
                        else if (pipe.m_UpstreamDev != null)
                        {
                            pimDp = pipe.Points.Last();
                        }
                        else
                        {
                            if (originPipe.m_NextDev != null)
                            {
                                pimDp = pipe.Points.Last();
                            }
                            else if (originPipe.m_UpstreamDev != null)
                            {
                                pimDp = pipe.Points[0];
                            }
                        }
                    }

                    // If dp was null, pimDp is also null and the reconnect below returns at its
                    // null check.
                    DeleteItemFromCanvas(tempList, true);
                    ConnectPipeEndAndDevicePoint(dp, pimDp);
                }

                // The inserted pipe is returned even when MergePipe reports failure, as long as
                // the checks above passed.
                pipeCut = pipe;
            }
            else
            {
                //获取截取后到生成的管
                bool IsReverse = false;
                // Cut mode: CutOffPipe splits originPipe at the insert point and returns the cut
                // piece. It sets IsReverse when originPipe keeps the other end, and fills pm with
                // angle data used for the new branch.
                PipeData pipeData = canvasLogic.SetPipeModel(vmCanvas);
                AnglePointModel pm = new AnglePointModel();
                pipeCut = originPipe.CutOffPipe(insertPipe, pipeData, IsManual, ref IsReverse, ref pm);
                if (pipeCut != null)
                {
                    vmDrawing.AddDeviceToCanvas(pipeCut, vmCanvas);

                    // The device that was joined at the cut piece's last point is moved. If not
                    // reversed, the system first drops its link to originPipe; then the cut piece
                    // is fully disconnected and its last point is rejoined through
                    // ConnectPipeEndAndDevicePoint, so the system and piping are registered again.
                    PointModel pointCon1 = pipeCut.Points.Last().m_ConnectedPoint;
                    if (pointCon1 != null)
                    {
                        //原主管
                        if (!IsReverse)
                        {
                            ProjectSystem ProjSys = vmDrawing.m_VmOutdoor.LoadSystem(originPipe.m_PipeData.m_SysGuid);
                            if (ProjSys != null)
                            {
                                ProjSys.m_PipingSys.CanvasDisConnect(pipeCut.m_NextDev, originPipe, PointPosition.None, false);
                            }
                        }

                        //新管子总管
                        pipeCut.DisConnect();
                        ConnectPipeEndAndDevicePoint(pointCon1, pipeCut.Points.Last());
                    }


                    // A new Y branch is made at the insert point, turned to the main-pipe angle
                    // from pm and mirrored when pm says Branch2 lies over the main pipe.
                    DeviceData BranchYData = canvasLogic.SetBranchData(BlockType.BranchY, vmCanvas);
                    DeviceVmBranchY pipeYLeft = new DeviceVmBranchY(insertPipe.GetPoint(), BranchYData);
                    pipeYLeft.Angle = pm.GetAngleOfMainPipe();

                    pipeYLeft.m_DeviceData.m_IsVerticalMirrorFlip = pm.GetBranch2OverMainPipe();

                    // 设置夹点的初始化排列附加在Basepipe上而不是矩形的糖葫芦上。
                    pipeYLeft.InitBranchYInsertPointPosition();

                    vmDrawing.AddDeviceToCanvas(pipeYLeft, vmCanvas);

                    var connector = pipeYLeft.m_DeviceConnector as BranchYConnectorModel;

                    //插入端点连接新Y型开口T
                    if (IsReverse)
                    {
                        // The Total connector takes the end of originPipe left open by the cut:
                        // its first point if reversed, otherwise its last point.
                        ConnectPipeEndAndDevicePoint(connector.TotalConnector, originPipe.Points[0]);
                    }
                    else
                    {
                        ConnectPipeEndAndDevicePoint(connector.TotalConnector, originPipe.Points.Last());
                    }

                    //新管子和连接管道分支
                    ConnectPipeEndAndDevicePoint(connector.Branch1Connector, pipeCut.Points[0]);
                    // Branch1 carries on along the cut piece and Branch2 takes the inserted pipe's
                    // end point.
                    ConnectPipeEndAndDevicePoint(connector.Branch2Connector, insertPipe);
                }

                // The returned pipe is the one given back by GetNextMainPipeAfterAutoQuickConnect;
                // this call also runs when CutOffPipe returned null.
                pipeCut = originPipe.GetNextMainPipeAfterAutoQuickConnect(pipeCut);
            }
            return pipeCut;
        }

        /// <summary>
        /// 将管线的端头和设备的端点相连。
        /// </summary>
        /// <param name="device"></param>
        /// <param name="pipe"></param>
        private void ConnectPipeEndAndDevice(PointModel device, PointModel pipe)
        {
            // Thin wrapper; all checks and system updates happen in ConnectPipeEndAndDevicePoint.
            ConnectPipeEndAndDevicePoint(device, pipe);
        }

        private void GetDeviceVmUpStreamList(ObservableCollection<SelectableDesignerItemViewModelBase> tempList, DeviceVm dvm)
        {
            // Walks upstream from dvm and adds the upstream pipe at each level, then the upstream
            // device, recursing from that device.
            if (dvm.m_UpstreamPipe != null)
            {
                tempList.Add(dvm.m_UpstreamPipe);
            }

            if (dvm.m_UpstreamDev != null)
            {
                // The walk stops at a main-pipe device, adding its m_MainPipe rather than the
                // device, or at a vertical pipe, adding nothing more. For example, device A, pipe
                // P1, Y branch, pipe P2, main-pipe device M gives P1, Y, P2, then M's main pipe.
                if (dvm.m_UpstreamDev is DeviceVmMainPipe dvmmp)
                {
                    tempList.Add(dvmmp.m_MainPipe);
                    return;
                }
                else if(dvm.m_UpstreamDev is DeviceVmVerticalPipe)
                {
                    return;
                }
                tempList.Add(dvm.m_UpstreamDev);
                GetDeviceVmUpStreamList(tempList, dvm.m_UpstreamDev);
            }
        }      
    }
}
