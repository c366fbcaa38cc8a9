/*
 * Deletes selected devices and pipes from the canvas, detaching each from its piping system model
 * and from its canvas neighbours before one final removal command. When quick merge is on and a
 * Y-branch loses part of its fork, the deletion rejoins a surviving branch pipe to the end of the
 * main pipe and recursively deletes what is left over. Selecting one outdoor unit expands the
 * deletion to every outdoor unit of its system. The rest of the partial class centres the view on
 * a device, copies ribbon toggle states into the static snap modes of VmSelectionCanvas, and
 * trial-shifts a pair of route segments into line, keeping the shift only if no device collision
 * results.
 */
#region

using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using VRFCommon;
using VRFProject;
using VRFProject.OutdoorUnit;
using VRFSelectionCanvas;
using VRFSelectionCanvas.Enum;
using VRFSelectionCanvas.Helpers;
using VRFSelectionCanvas.Model;
using VRFSelector.Common;
using static VRFSelector.Common.PageConst;
using VRFSelector.View;
using VRFSelector.View.SelectionCanvasControls.Controls.Compoent;
using VRFSelector.View.UserControls;
using Point = System.Windows.Point;
using Rectangle = System.Windows.Shapes.Rectangle;

#endregion

namespace VRFSelector.SelectionCanvasControls
{
    public partial class SelectionCanvas
    {
        /// <summary>
        /// Items go through system disconnect, then canvas disconnect, and all are removed by
        /// RemoveItemsCommand at the end. IsRecursive true skips the merge step, so the nested
        /// calls made during merging cannot start another merge.
        /// </summary>
        private void DeleteItemFromCanvas(ObservableCollection<SelectableDesignerItemViewModelBase> itemsToRemove, bool IsRecursive = false)
        {
            var Project = ProjectHelper.GetCurrProject();
            // Rewrites itemsToRemove in place and must run before the foreach below, because
            // changing the collection while it is being enumerated would throw.
            IsExcitODUDevice(itemsToRemove);//不是初始连接时候不可以进入这里----记住
            // Resets every item's action first; devices are then marked Delete one by one in the
            // loop.
            vmDrawing.SetDeviceAction(itemsToRemove, DeviceAction.None);

            foreach (var item in itemsToRemove)
            {
                if (item is DeviceVm deviceVm)
                {
                    deviceVm.m_DeviceData.m_DeviceAction = DeviceAction.Delete;
                    DeviceVmPipe pipeTotal = null;// 记录主管
                    DeviceVmPipe pipeBranch1 = null;// 记录上面的支管
                    DeviceVmPipe pipeBranch2 = null;// 记录下面的支管
                    // Records which of the fork's pipes outlive this deletion. Example: selecting
                    // {BY, branch2} leaves pipeTotal = main, pipeBranch1 = branch1 and pipeBranch2
                    // = null. If the main pipe is also selected, nothing is recorded and no merge
                    // happens.
                    if (deviceVm is DeviceVmBranchY branch)// 多选中包括BY不包括2个或者1个支管，记录不包括的支管
                    {
                        if (!itemsToRemove.Contains(branch.m_PipeTotal)
                            && (branch.m_PipeBranch1 != null || branch.m_PipeBranch2 != null))
                        {
                            pipeTotal = branch.m_PipeTotal;
                            if (!itemsToRemove.Contains(branch.m_PipeBranch1))
                            {
                                pipeBranch1 = branch.m_PipeBranch1;
                            }
                            if (!itemsToRemove.Contains(branch.m_PipeBranch2))
                            {
                                pipeBranch2 = branch.m_PipeBranch2;
                            }
                        }
                    }
                    // With no system found, only the canvas-side DisConnect below runs.
                    var projSys = vmDrawing.m_VmOutdoor.LoadSystem(deviceVm.m_DeviceData.m_SysGuid);
                    if (projSys != null)
                    {
                        projSys.m_PipingSys.CanvasDisConnect(deviceVm, null, PointPosition.None);
                        if (deviceVm is DeviceVmBranch branch2)
                        {
                            vmDrawing.DeleteDeviceVmFromSystem(branch2);
                        }
                        else if (deviceVm is DeviceVmVerticalPipe pipe)
                        {
                            vmDrawing.DeleteDeviceVmFromSystem(pipe);
                            //定义主管默认连接到机组
                            Project.UpdateVerticalPipeDisConnect(projSys, pipe);
                        }
                    }
                    deviceVm.DisConnect();
                    if (projSys != null)
                    {
                        // Refreshes vertical pipe numbering on the unit once a device hanging
                        // below a vertical pipe has been removed.
                        if (deviceVm.m_UpstreamDev is DeviceVmVerticalPipe upDevVerPipe)// 取消立管后，连接在机组的主管就可以改变机组上立管编号了
                        {
                            Project.SetVerticalPipeUpstreamDev(projSys, upDevVerPipe);
                        }
                    }
                    // Merging happens only in the top-level call and only if quick merge is
                    // enabled.
                    if (!IsRecursive)
                    {
                        if (pipeTotal != null)
                        {
                            if (vmCanvas.m_QuickConnectMerge)// 在删除过程中立即合并
                            {
                                // 将剩余的支管接到主管末端，另一条支管一并删除
                                ObservableCollection<SelectableDesignerItemViewModelBase> pipes = new ObservableCollection<SelectableDesignerItemViewModelBase>();
                                // Branch1 wins when both survive. Its start is moved onto the main
                                // pipe's last point, and a corner computed from its old start is
                                // inserted at index 1 so the path bends instead of cutting
                                // diagonally. The other branch is queued for recursive deletion.
                                if (pipeBranch1 != null)
                                {
                                    pipeBranch1.Points.Insert(1, pipeBranch1.Points[0].GetOrthogonalPoint(pipeTotal.Points.Last()));
                                    pipeBranch1.Points[0].SetPoint(pipeTotal.Points.Last());
                                    ConnectPipeAndPipe(pipeTotal, pipeBranch1.Points[0], false, true);
                                    pipes.Add(pipeBranch2);
                                }
                                else if (pipeBranch2 != null)
                                {
                                    pipeBranch2.Points.Insert(1, pipeBranch2.Points[0].GetOrthogonalPoint(pipeTotal.Points.Last()));
                                    pipeBranch2.Points[0].SetPoint(pipeTotal.Points.Last());
                                    ConnectPipeAndPipe(pipeTotal, pipeBranch2.Points[0], false, true);
                                    pipes.Add(pipeBranch1);
                                }
                                // IsRecursive is true here, so deleting the leftover branch cannot
                                // trigger another merge.
                                DeleteItemFromCanvas(pipes, true);// 递归防止删除过后又出现合并的可能
                            }
                        }
                    }
                }
                else if (item is DeviceVmPipe pipeVm)
                {
                    DeviceVmPipe pipeTotal = null;// 记录主管
                    DeviceVmPipe pipeBranch1 = null;// 记录上面的支管
                    DeviceVmPipe pipeBranch2 = null;// 记录下面的支管

                    ObservableCollection<SelectableDesignerItemViewModelBase> branchs = new ObservableCollection<SelectableDesignerItemViewModelBase>();// 记录要删除的分歧管

                    if (pipeVm.m_UpstreamDev is DeviceVmBranchY branchY) // 多选中包括BY不包括2个或者1个支管，记录不包括的支管
                    {
                        // The deleted pipe is itself in itemsToRemove, so it is never recorded as
                        // a survivor. Example: deleting branch1 alone gives pipeTotal = main,
                        // pipeBranch1 = null and pipeBranch2 = branch2, and branch2 is then joined
                        // to the main pipe's end.
                        if (!itemsToRemove.Contains(branchY.m_PipeTotal)
                            && (branchY.m_PipeBranch1 != null || branchY.m_PipeBranch2 != null))
                        {
                            pipeTotal = branchY.m_PipeTotal;
                            if (!itemsToRemove.Contains(branchY.m_PipeBranch1))
                            {
                                pipeBranch1 = branchY.m_PipeBranch1;
                            }
                            if (!itemsToRemove.Contains(branchY.m_PipeBranch2))
                            {
                                pipeBranch2 = branchY.m_PipeBranch2;
                            }
                        }
                        // The Y-branch is queued even when the merge conditions fail, but it is
                        // only deleted inside the merge block.
                        branchs.Add(branchY);
                    }

                    var projSys = vmDrawing.m_VmOutdoor.LoadSystem(pipeVm.m_PipeData.m_SysGuid);
                    if (projSys != null)
                    {
                        // The system disconnect receives the vertical pipe at either end of this
                        // pipe, checked upstream first, or null if neither end has one.
                        if (pipeVm.m_UpstreamDev is DeviceVmVerticalPipe)
                        {
                            projSys.m_PipingSys.CanvasDisConnect(pipeVm.m_UpstreamDev as DeviceVmVerticalPipe, pipeVm, PointPosition.None);
                        }
                        else if (pipeVm.m_NextDev is DeviceVmVerticalPipe)
                        {
                            projSys.m_PipingSys.CanvasDisConnect(pipeVm.m_NextDev as DeviceVmVerticalPipe, pipeVm, PointPosition.None);
                        }
                        else
                        {
                            projSys.m_PipingSys.CanvasDisConnect(null, pipeVm, PointPosition.None);
                        }
                        vmDrawing.DeleteDeviceVmFromSystem(pipeVm);
                    }
                    pipeVm.DisConnect();
                    if (!IsRecursive)
                    {
                        if (pipeTotal != null)
                        {
                            if (vmCanvas.m_QuickConnectMerge)
                            {
                                // The Y-branch is deleted first, recursively. Only then is the
                                // surviving branch snapped to the end of the main pipe.
                                DeleteItemFromCanvas(branchs, true); // 递归防止删除过后又出现合并的可能
                                if (pipeBranch1 != null)
                                {
                                    pipeBranch1.Points.Insert(1, pipeBranch1.Points[0].GetOrthogonalPoint(pipeTotal.Points.Last()));
                                    pipeBranch1.Points[0].SetPoint(pipeTotal.Points.Last());
                                    ConnectPipeAndPipe(pipeTotal, pipeBranch1.Points[0], false, true);
                                }
                                else if (pipeBranch2 != null)
                                {
                                    pipeBranch2.Points.Insert(1, pipeBranch2.Points[0].GetOrthogonalPoint(pipeTotal.Points.Last()));
                                    pipeBranch2.Points[0].SetPoint(pipeTotal.Points.Last());
                                    ConnectPipeAndPipe(pipeTotal, pipeBranch2.Points[0], false, true);
                                }
                            }
                        }
                    }
                }
            }
            // A single removal after all disconnects. It includes any outdoor units that
            // IsExcitODUDevice added.
            vmCanvas.RemoveItemsCommand.Execute(itemsToRemove);
        }
        /// <summary>
        /// 选中室外机时，替换为同一系统的全部室外机
        /// </summary>
        private void IsExcitODUDevice(ObservableCollection<SelectableDesignerItemViewModelBase> items)
        {
            // Iterates over a snapshot because items is changed inside the loop.
            var itemsAssist = new ObservableCollection<SelectableDesignerItemViewModelBase>();
            foreach (var item in items)
            {
                itemsAssist.Add(item);
            }
            foreach (var item in itemsAssist)
            {
                if (item is DeviceVmOutdoor deviceVm)
                {
                    // The clicked unit is removed and then every unit of its system is added
                    // without duplicates, so it returns if GetAllOutdoorUnits lists it.
                    var itemAdd = vmCanvas.GetAllOutdoorUnits(deviceVm.m_DeviceData.m_SysGuid);
                    items.Remove(item);
                    foreach (var _item in itemAdd)
                    {
                        if (!items.Contains(_item))
                            items.Add(_item);
                    }
                }
            }
        }

        // 基于设备定位
        public void FocusCanvasCenterToDevice(DeviceVm dvm)
        {
            // The selection is cleared even when the device is not on the canvas and no focusing
            // happens.
            vmCanvas.ClearSelectedItemsCommand.Execute(null);
            if (vmCanvas.Items.Contains(dvm))
            {
                zoomBox.FocusCanvasCenterToDevice(dvm);
            }
        }
        /// <summary>
        /// Copies three instance toggles into the static flags. Orthogonal snap is handled
        /// separately in OrthogonalSnapMode_Click.
        /// </summary>
        private void RibbonCheckBox_Click(object sender, RoutedEventArgs e)
        {
            // The check boxes change the canvas settings; the drawing code reads the static modes.
            VmSelectionCanvas.IsParallelMode = vmCanvas.m_ParallelModeSetting;
            VmSelectionCanvas.IsConnectionSnap = vmCanvas.m_ConnectionSnapMode;
            VmSelectionCanvas.IsMiddlePointSnap = vmCanvas.m_MiddlePointSnapMode;
        }
        private void OrthogonalSnapMode_Click(object sender, RoutedEventArgs e)
        {
            VmSelectionCanvas.IsOrthogonalSnap = vmCanvas.m_OrthogonalSnapMode;
        }
        private void device_focus_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing unless the designer canvas has a device being edited.
            if (myDesignerCanvas.EditDeviceVm != null)
            {
                FocusCanvasCenterToDevice(myDesignerCanvas.EditDeviceVm);
            }
        }
        /// <summary>
        /// 尝试平移线段 A-B 或 C-D 以满足条件，并检测碰撞
        /// </summary>
        private bool TryTranslateAndCheckCollision(int i, bool translateAB, bool isVertical,
            List<PointModel> tempPointList, List<DeviceVm> allDevs, double connectionExtension,
            List<GeometricCalculationHelper.GroupRect> groupRects = null) {
          
            // Needs 1 <= i and i + 2 < tempPointList.Count. The segments A-B and C-D flank the
            // middle segment B-C. Example with isVertical and translateAB: for A(0,0), B(10,0),
            // C(10,5), D(20,5), A and B both get Y = 5, so A-B lies on C-D's line and B-C shrinks
            // to zero length.
            var A = tempPointList[i - 1];
            var B = tempPointList[i];
            var C = tempPointList[i + 1];
            var D = tempPointList[i + 2];

            // 创建副本来测试平移后的情况
            var testA = new PointModel(A.X, A.Y, PointStatus.WALL);
            var testB = new PointModel(B.X, B.Y, PointStatus.WALL);
            var testC = new PointModel(C.X, C.Y, PointStatus.WALL);
            var testD = new PointModel(D.X, D.Y, PointStatus.WALL);

            // 执行平移
            if (translateAB)
            {
                if (isVertical)
                {
                    // Moves A-B onto C's coordinate. When translateAB is false, the else branch
                    // instead moves C-D onto B's coordinate.
                    testA.Y = C.Y;
                    testB.Y = C.Y;
                }
                else
                {
                    testA.X = C.X;
                    testB.X = C.X;
                }
            }
            else
            {
                if (isVertical)
                {
                    testC.Y = B.Y;
                    testD.Y = B.Y;
                }
                else
                {
                    testC.X = B.X;
                    testD.X = B.X;
                }
            }
 

            // 检测是否与设备碰撞
            var intersectingDevicePrimary1 = GeometricCalculationHelper.FindFirstIntersectingDevice(testA, testB, allDevs,
                null, connectionExtension, groupRects: groupRects);
            var intersectingDevicePrimary2 = GeometricCalculationHelper.FindFirstIntersectingDevice(testC, testD, allDevs,
                null, connectionExtension, groupRects: groupRects);

            // 检测平移后是否与非平行的管道产生交点
            DeviceVm intersectingNonParallelDevice = null;
            // Also checks the neighbouring segment on the moved side, from the point before A or
            // to the point after D, but only if that point exists in the list.
            if (translateAB && i >= 2)
            {
                intersectingNonParallelDevice = GeometricCalculationHelper.FindFirstIntersectingDevice(tempPointList[i - 2], testA, 
                    allDevs, null, connectionExtension, groupRects: groupRects);
            }
            else if (!translateAB && i + 3 < tempPointList.Count)
            {
                intersectingNonParallelDevice = GeometricCalculationHelper.FindFirstIntersectingDevice(testD, tempPointList[i + 3], 
                    allDevs, null, connectionExtension, groupRects: groupRects);
            }

            // 如果平移后没有碰撞，应用平移
            if (intersectingDevicePrimary1 == null && intersectingDevicePrimary2 == null && intersectingNonParallelDevice == null)
            {
                // 应用平移
                if (translateAB)
                {
                    if (isVertical)
                    {
                        A.Y = C.Y;
                        B.Y = C.Y;
                    }
                    else
                    {
                        A.X = C.X;
                        B.X = C.X;
                    }
                }
                else
                {
                    if (isVertical)
                    {
                        C.Y = B.Y;
                        D.Y = B.Y;
                    }
                    else
                    {
                        C.X = B.X;
                        D.X = B.X;
                    }
                }
                return true;
            }
            else
            {
                // 平移会导致碰撞，拒绝平移
                return false;
            }
        }
    }
}
