/*
 * Splits one pipe's point list at the spot where another pipe is inserted, joins two pipes' point
 * lists back into one, and decides beforehand whether such a join is allowed. Before any cut or
 * merge, the UpdatePointsReverse overloads and UpdateUpstreamPipePointsReverse reorder each Points
 * list so that the attached devices sit at known ends. The cut and merge code depends on that
 * order, because it splits the list by index. Cutting and merging also move the m_NextDev,
 * m_IndoorDev, m_OutdoorDev and m_UpstreamDev links between pipes, and each ends by recomputing
 * the pipe type. The remaining members handle disconnecting, dragging, finding the root device and
 * a rectangle selection test.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using VRFSelectionCanvas.Enum;
using VRFSelectionCanvas.Helpers;
using VRFSelectionCanvas.Model;

namespace VRFSelectionCanvas {
    public partial class DeviceVmPipe : DesignerItemViewModelBase {
        #region Manual Function
        /// <summary>
        /// Reorders the points so that m_NextDev ends up at the last point, m_UpstreamDev at the
        /// first point, or insertPm at the first point, checked in that order. Only the first link
        /// that is present is considered. Reversing assigns a new collection rather than reordering
        /// in place, so anything holding the old Points instance keeps the old order. Lists with
        /// fewer than two points are left alone.
        /// </summary>
        public void UpdateUpstreamPipePointsReverse(PointModel insertPm = null) {
            bool IsReverse = false;
            if (Points.Count >= 2) {
                if (m_NextDev != null) {
                    if (Points[0].m_ConnectedPoint != null && m_NextDev == Points[0].m_ConnectedPoint.m_DeviceVm) {
                        IsReverse = true;
                    }
                } else if (m_UpstreamDev != null) {
                    if (Points.Last().m_ConnectedPoint != null && m_UpstreamDev == Points.Last().m_ConnectedPoint.m_DeviceVm) {
                        IsReverse = true;
                    }
                } else if (insertPm != null) {
                    if (insertPm == Points.Last()) {
                        IsReverse = true;
                    }
                }
                if (IsReverse) {
                    Points = new ObservableCollection<PointModel>(Points.Reverse());
                }
            }
        }

        /// <summary>
        /// Reverses when IsReverse is true; otherwise it only makes sure X does not decrease from
        /// the first point to the last. For example, first X 300 and last X 100 causes a reversal.
        /// </summary>
        public void UpdateMainPipePointsReverse(bool IsReverse) {
            var isNeedChange = false;
            if (IsReverse) {
                isNeedChange = true;
            } else {
                if (Points[0].X > Points.Last().X) {
                    isNeedChange = true;
                }
            }

            if (isNeedChange) {
                Points = new ObservableCollection<PointModel>(Points.Reverse());
            }
        }

        /// <summary>
        /// Both pipes are oriented first so that the index split below keeps the right halves. Only
        /// a positive index from GetIndexOfPointOnLine (tolerance 0.01) changes anything. This
        /// pipe's points move into newPipe, so this.Points ends up empty. The method returns true
        /// whether or not a merge happened.
        /// </summary>
        public bool MergePipe(DeviceVmPipe newPipe, PointModel insertPipe, bool IsManual) {
            newPipe.UpdateUpstreamPipePointsReverse(insertPipe);
            UpdatePointsReverse(newPipe, insertPipe);

            // Example: with this.Points [A,B,C,D] and index 2, the two tail branches drop C and D
            // and prepend A,B to newPipe. The middle branch drops A and B and appends C,D.
            int index = GeometricCalculationHelper.GetIndexOfPointOnLine(this.Points, insertPipe, 0.01);
            if (index > 0) {
                if (m_NextDev != null) {
                    if (newPipe.m_NextDev != null) {
                        // Removes everything from index to the end, so the do/while removes at
                        // least one point. The index must therefore be within range.
                        do {
                            this.Points.RemoveAt(index);
                        } while (this.Points.Count > index);
                        // For non-manual merges the shared insertion point is dropped, so it does
                        // not appear twice.
                        if (IsManual == false) {
                            newPipe.Points.Remove(insertPipe);
                        }

                        // Enumerable.Reverse buffers the items before the loop removes them.
                        // Inserting each one at position 0 keeps their original order at newPipe's
                        // front.
                        foreach (var item in this.Points.Reverse()) {
                            this.Points.Remove(item);
                            newPipe.Points.Insert(0, item);
                        }
                    } else {
                        int i = 0;
                        // Removes exactly index points from the front: i counts from 0 to index-1.
                        do {
                            this.Points.RemoveAt(0);
                            i++;
                        } while (i < index);
                        if (IsManual == false) {
                            newPipe.Points.Remove(insertPipe);
                        }

                        // ToList takes a snapshot, so removing from this.Points inside the loop is
                        // allowed; the points are appended to newPipe's end in order.
                        foreach (var item in this.Points.ToList()) {
                            this.Points.Remove(item);
                            newPipe.Points.Add(item);
                        }
                    }
                } else {
                    do {
                        this.Points.RemoveAt(index);
                    } while (this.Points.Count > index);
                    if (IsManual == false) {
                        newPipe.Points.Remove(insertPipe);
                    }

                    foreach (var item in this.Points.Reverse()) {
                        this.Points.Remove(item);
                        newPipe.Points.Insert(0, item);
                    }
                }

                this.UpdateDisConnectCanvasPipeType();
                // A vertical-pipe upstream needs newPipe reoriented again now that its point list
                // has grown. Passing null means only the device links decide the order.
                if (newPipe.m_UpstreamDev is DeviceVmVerticalPipe) {
                    newPipe.UpdateUpstreamPipePointsReverse(null);
                }
            }

            return true;
        }

        /// <summary>
        /// Orients this pipe and newPipe before a merge. When this pipe has m_NextDev, that device
        /// goes to the first point. m_UpstreamDev also goes to the first point. newPipe's m_NextDev
        /// goes to its last point. With no device on newPipe, insertPm is moved to newPipe's end in
        /// the first branch, but away from its end in the later branches.
        /// </summary>
        private void UpdatePointsReverse(DeviceVmPipe newPipe, PointModel insertPm) {
            if (m_NextDev != null) {
                if (newPipe.m_NextDev != null) {
                    if (Points.Last().m_ConnectedPoint != null && m_NextDev == Points.Last().m_ConnectedPoint.m_DeviceVm) {
                        Points = new ObservableCollection<PointModel>(Points.Reverse());
                    }

                    if (newPipe.Points[0].m_ConnectedPoint != null && newPipe.m_NextDev == newPipe.Points[0].m_ConnectedPoint.m_DeviceVm) {
                        newPipe.Points = new ObservableCollection<PointModel>(newPipe.Points.Reverse());
                    }
                } else {
                    if (insertPm == newPipe.Points[0]) {
                        newPipe.Points = new ObservableCollection<PointModel>(newPipe.Points.Reverse());
                    }
                }
            } else if (m_UpstreamDev != null) {
                if (Points.Last().m_ConnectedPoint != null && m_UpstreamDev == Points.Last().m_ConnectedPoint.m_DeviceVm) {
                    Points = new ObservableCollection<PointModel>(Points.Reverse());
                }

                if (newPipe.m_NextDev != null) {
                    if (newPipe.Points[0].m_ConnectedPoint != null && newPipe.m_NextDev == newPipe.Points[0].m_ConnectedPoint.m_DeviceVm) {
                        newPipe.Points = new ObservableCollection<PointModel>(newPipe.Points.Reverse());
                    }
                } else {
                    if (insertPm == newPipe.Points.Last()) {
                        newPipe.Points = new ObservableCollection<PointModel>(newPipe.Points.Reverse());
                    }
                }
            } else {
                // Here both links are already null, so this test always passes. When newPipe has a
                // device, this pipe is turned so that its last point is the end nearer newPipe's
                // first point.
                if (m_NextDev == null && m_UpstreamDev == null) {
                    if (newPipe.m_NextDev != null) {
                        switch (newPipe.m_NextDev.m_IndoorOutdoorType) {
                            case IndoorOutdoorType.Default:
                            case IndoorOutdoorType.Indoor:
                            case IndoorOutdoorType.Outdoor:
                                //判断插入点与片断另外一端端点的距离 90长度 内机 和外机
                                if (GeometricCalculationHelper.GetDistanceBetweenPoints(Points[0], newPipe.Points[0]) < GeometricCalculationHelper.GetDistanceBetweenPoints(Points.Last(), newPipe.Points[0])) {
                                    Points = new ObservableCollection<PointModel>(Points.Reverse());
                                }
                                break;
                        }
                    } else {
                        if (insertPm == newPipe.Points.Last()) {
                            newPipe.Points = new ObservableCollection<PointModel>(newPipe.Points.Reverse());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Cuts this pipe at the point where insertPipe's own pipe is inserted. Points from the
        /// found index onward go into a new rightPipe built with pipeData, and rightPipe is
        /// returned. It returns null when the index is not positive. IsTwoDirection can be set by
        /// the orientation step, and it chooses how the remaining left part is finished.
        /// anglePointModel receives the corner points before anything is removed.
        /// </summary>
        public DeviceVmPipe CutOffPipe(PointModel insertPipe, PipeData pipeData, bool IsManual, ref bool IsTwoDirection, ref AnglePointModel anglePointModel) {
            DeviceVmPipe rightPipe = null;
            insertPipe.m_DeviceVmPipe.UpdateUpstreamPipePointsReverse(insertPipe);
            UpdatePointsReverse(insertPipe.m_DeviceVmPipe, true, ref IsTwoDirection);
            var connectionList = new ObservableCollection<PointModel>();

            int index = GeometricCalculationHelper.GetIndexOfPointOnLine(this.Points, insertPipe, 0.01);
            if (index > 0) {
                // Example: with Points [A,B,C,D] and index 2, m_PT = B, m_PB1 = C and m_PB2 = the
                // inserted pipe's last point. In manual mode rightPipe then gets [offset point, C,
                // D] and this keeps [A,B].
                anglePointModel.m_PT = Points[index - 1];
                anglePointModel.m_PB1 = Points[index];
                anglePointModel.m_PB2 = insertPipe.m_DeviceVmPipe.Points.Last();
                if (IsManual) {
                    // In manual mode rightPipe starts with a free point offset 50 along X from the
                    // insertion point, so it doesn't begin exactly on the cut.
                    PointModel point = new PointModel(insertPipe.GetOffsetPoint(50d, 0d), PointStatus.IsFree);
                    connectionList.Add(point);
                }
                do {
                    connectionList.Add(this.Points[index]);
                    this.Points.RemoveAt(index);
                } while (this.Points.Count > index);

                rightPipe = new DeviceVmPipe(connectionList, pipeData);
                if (IsTwoDirection) { //走两个方向
                    // The left part is oriented again with isFirst false, and for main pipes this
                    // places the other device at the far end. It happens before the manual offset
                    // point is put at the start.
                    UpdatePointsReverse(insertPipe.m_DeviceVmPipe, false, ref IsTwoDirection);
                    if (IsManual) {
                        PointModel point = new PointModel(insertPipe.GetOffsetPoint(50d, 0d), PointStatus.IsFree);
                        this.Points.Insert(0, point);
                    }

                    // A pipe that holds both an indoor and an outdoor device hands one of them to
                    // each half. The device type of the inserted pipe decides which half gets the
                    // indoor one. Both fields are then cleared on this pipe.
                    if (m_IndoorDev != null && m_OutdoorDev != null) { //分别挂有室内机和室外机
                        if (insertPipe.m_DeviceVmPipe.m_NextDev != null) {
                            switch (insertPipe.m_DeviceVmPipe.m_NextDev.m_IndoorOutdoorType) {
                                case IndoorOutdoorType.Default:
                                case IndoorOutdoorType.Indoor:
                                    rightPipe.m_NextDev = m_IndoorDev;
                                    m_NextDev = m_OutdoorDev;
                                    break;
                                case IndoorOutdoorType.Outdoor:
                                    rightPipe.m_NextDev = m_OutdoorDev;
                                    m_NextDev = m_IndoorDev;
                                    break;
                            }
                        } else {
                            rightPipe.m_NextDev = m_IndoorDev;
                            m_NextDev = m_OutdoorDev;
                        }

                        m_OutdoorDev = null;
                        m_IndoorDev = null;
                    }
                } else { //走一个方向
                    // In one-direction cuts the left part always gets a free end point, marked
                    // PipeEnd, at the offset position.
                    var point = new PointModel(insertPipe.GetOffsetPoint(50d, 0d), PointStatus.IsFree);
                    point.PointPosition = PointPosition.PipeEnd;
                    this.Points.Add(point);

                    if (m_IndoorDev != null && m_OutdoorDev != null) { //分别挂有室内机和室外机
                        if (insertPipe.m_DeviceVmPipe.m_NextDev != null) {
                            switch (insertPipe.m_DeviceVmPipe.m_NextDev.m_IndoorOutdoorType) {
                                case IndoorOutdoorType.Default:
                                case IndoorOutdoorType.Indoor:
                                    rightPipe.m_NextDev = m_IndoorDev;
                                    m_NextDev = m_OutdoorDev;
                                    break;
                                case IndoorOutdoorType.Outdoor:
                                    rightPipe.m_NextDev = m_OutdoorDev;
                                    m_NextDev = m_IndoorDev;
                                    break;
                            }
                        } else {
                            rightPipe.m_NextDev = m_IndoorDev;
                            m_NextDev = m_OutdoorDev;
                        }

                        m_OutdoorDev = null;
                        m_IndoorDev = null;
                    } else {
                        // A single hung device passes to rightPipe unless the inserted pipe's
                        // device is Indoor or Outdoor and of a different type. In every case the
                        // device's upstream link and this pipe's m_NextDev are cleared.
                        if (m_NextDev != null) { //挂有内机或者外机
                            if (insertPipe.m_DeviceVmPipe.m_NextDev != null) {
                                switch (insertPipe.m_DeviceVmPipe.m_NextDev.m_IndoorOutdoorType) {
                                    case IndoorOutdoorType.Default:
                                        rightPipe.m_NextDev = m_NextDev;
                                        break;
                                    default:
                                        //原来的管子挂得是内机或者是外机，直接插管的时候，此时设备类型和原来的设备类型相同，所以直接切分的时候Split指过去
                                        //如果此时设备类型和原来的设备类型不相同，那么左边管子就不要指挂原来的内机/外机,而原来的内机和外机的UpstreamDev要置为空
                                        if (m_NextDev.m_IndoorOutdoorType == insertPipe.m_DeviceVmPipe.m_NextDev.m_IndoorOutdoorType) {
                                            rightPipe.m_NextDev = m_NextDev;
                                        }
                                        break;
                                }
                            } else { //挂内机或者外机的管子直接切分
                                rightPipe.m_NextDev = m_NextDev;
                            }

                            m_NextDev.m_UpstreamDev = null;
                            m_NextDev = null;
                        }
                    }
                }

                // Both halves recompute their pipe type, because their device links and point
                // counts have changed.
                rightPipe.UpdateDisConnectCanvasPipeType();
                UpdateDisConnectCanvasPipeType();
            }

            return rightPipe;
        }

        /// <summary>
        /// Orients this pipe before a cut. isFirst selects the first-pass rules; the second pass
        /// runs only for two-direction cuts. The checks only set a flag, so the list is reversed at
        /// most once even when several conditions match. IsTwoDirection is only ever set to true
        /// here, never cleared.
        /// </summary>
        private void UpdatePointsReverse(DeviceVmPipe newPipe, bool isFirst, ref bool IsTwoDirection) {
            bool IsReverse = false;
            if (isFirst) {
                switch (m_CanvasPipeType) {
                    case CanvasPipeType.Default:
                        if (newPipe.m_NextDev != null) {
                            switch (newPipe.m_NextDev.m_IndoorOutdoorType) {
                                case IndoorOutdoorType.Indoor:
                                    // For Default-type pipes, an Indoor device on newPipe means X
                                    // increasing along the list, and an Outdoor device means X
                                    // decreasing.
                                    if (Points[0].X > Points.Last().X) {
                                        IsReverse = true;
                                    }
                                    break;
                                case IndoorOutdoorType.Outdoor:
                                    if (Points[0].X < Points.Last().X) {// X轴越往中心越大
                                        IsReverse = true;
                                    }
                                    break;
                            }
                        }
                        break;
                    case CanvasPipeType.MainPipe:
                        if (newPipe.m_NextDev != null) {
                            switch (newPipe.m_NextDev.m_IndoorOutdoorType) {
                                case IndoorOutdoorType.Default:
                                case IndoorOutdoorType.Indoor:
                                    // For main pipes the first pass puts the device matching
                                    // newPipe's device type (indoor when it has none) at the last
                                    // point. The cut then always continues in two directions.
                                    if (m_IndoorDev == Points[0].m_ConnectedPoint.m_DeviceVm) {
                                        IsReverse = true;
                                    }
                                    break;
                                case IndoorOutdoorType.Outdoor:
                                    if (m_OutdoorDev == Points[0].m_ConnectedPoint.m_DeviceVm) {
                                        IsReverse = true;
                                    }
                                    break;
                            }
                        } else {
                            if (m_IndoorDev == Points[0].m_ConnectedPoint.m_DeviceVm) {
                                IsReverse = true;
                            }
                        }
                        IsTwoDirection = true;
                        break;
                    default:
                        // For other pipe types, m_NextDev normally goes to the last point. When
                        // the two devices are of opposite Indoor/Outdoor types, it goes to the
                        // first point instead and the cut becomes two-directional.
                        if (m_NextDev != null) {
                            if (newPipe.m_NextDev != null) {
                                switch (m_NextDev.m_IndoorOutdoorType) {
                                    case IndoorOutdoorType.Indoor:
                                        switch (newPipe.m_NextDev.m_IndoorOutdoorType) {
                                            case IndoorOutdoorType.Default:
                                            case IndoorOutdoorType.Indoor:
                                                if (Points.Last().m_ConnectedPoint == null || m_NextDev != Points.Last().m_ConnectedPoint.m_DeviceVm) {
                                                    IsReverse = true;
                                                }
                                                break;
                                            case IndoorOutdoorType.Outdoor:
                                                if (Points[0].m_ConnectedPoint == null || m_NextDev != Points[0].m_ConnectedPoint.m_DeviceVm) {
                                                    IsReverse = true;
                                                }
                                                IsTwoDirection = true;
                                                break;
                                        }
                                        break;
                                    case IndoorOutdoorType.Outdoor:
                                        switch (newPipe.m_NextDev.m_IndoorOutdoorType) {
                                            case IndoorOutdoorType.Indoor:
                                                if (Points[0].m_ConnectedPoint == null || m_NextDev != Points[0].m_ConnectedPoint.m_DeviceVm) {
                                                    IsReverse = true;
                                                }
                                                IsTwoDirection = true;
                                                break;
                                            case IndoorOutdoorType.Default:
                                            case IndoorOutdoorType.Outdoor:
                                                if (Points.Last().m_ConnectedPoint == null || m_NextDev != Points.Last().m_ConnectedPoint.m_DeviceVm) {
                                                    IsReverse = true;
                                                }
                                                break;
                                        }
                                        break;
                                }
                            } else {
                                if (Points.Last().m_ConnectedPoint == null || m_NextDev != Points.Last().m_ConnectedPoint.m_DeviceVm) {
                                    IsReverse = true;
                                }
                            }
                        }

                        // An upstream device must sit at the first point, so a mismatch there also
                        // forces the reversal.
                        if (m_UpstreamDev != null) {
                            if (Points[0].m_ConnectedPoint == null || m_UpstreamDev != Points[0].m_ConnectedPoint.m_DeviceVm) {
                                IsReverse = true;
                            }
                        }
                        break;
                }
            } else {
                switch (m_CanvasPipeType) {
                    // The second pass on a main pipe mirrors the first: the other device goes to
                    // the last point. For example, with an Indoor device on newPipe, the outdoor
                    // device goes last.
                    case CanvasPipeType.MainPipe:
                        if (newPipe.m_NextDev != null) {
                            switch (newPipe.m_NextDev.m_IndoorOutdoorType) {
                                case IndoorOutdoorType.Default:
                                case IndoorOutdoorType.Indoor:
                                    if (m_OutdoorDev == Points[0].m_ConnectedPoint.m_DeviceVm) {
                                        IsReverse = true;
                                    }
                                    break;
                                case IndoorOutdoorType.Outdoor:
                                    if (m_IndoorDev == Points[0].m_ConnectedPoint.m_DeviceVm) {
                                        IsReverse = true;
                                    }
                                    break;
                            }
                        } else {
                            if (m_OutdoorDev == Points[0].m_ConnectedPoint.m_DeviceVm) {
                                IsReverse = true;
                            }
                        }
                        break;
                    default:
                        // Without braces this if controls only the nested if below it. The
                        // upstream check always runs.
                        if (m_NextDev != null)
                            if (Points.Last().m_ConnectedPoint == null || m_NextDev != Points.Last().m_ConnectedPoint.m_DeviceVm) {
                                IsReverse = true;
                            }

                        if (m_UpstreamDev != null) {
                            if (Points[0].m_ConnectedPoint == null || m_UpstreamDev != Points[0].m_ConnectedPoint.m_DeviceVm) {
                                IsReverse = true;
                            }
                        }
                        break;
                }
            }

            if (IsReverse) {
                Points = new ObservableCollection<PointModel>(Points.Reverse());
            }
        }

        /// <summary>
        /// Returns false only when both system GUIDs differ from Guid.Empty and differ from each
        /// other. If either one equals Guid.Empty, the result is true.
        /// </summary>
        public bool ChcekSystemResult(DeviceVmPipe insert) {
            bool isNeedMerge = false;
            if (insert.m_PipeData.m_SysGuid == Guid.Empty || m_PipeData.m_SysGuid == Guid.Empty) {
                isNeedMerge = true;
            } else {
                if (insert.m_PipeData.m_SysGuid == m_PipeData.m_SysGuid) {
                    isNeedMerge = true;
                }
            }

            return isNeedMerge;
        }


        /// <summary>
        /// Returns false only when both pipes already have an upstream device.
        /// </summary>
        public bool CheckPipeTypeMatchResult(DeviceVmPipe insertPipe) {
            bool isCanMove = true;

            if (insertPipe.m_UpstreamDev != null && this.m_UpstreamDev != null) {
                isCanMove = false;
            }

            return isCanMove;
        }

        /// <summary>
        /// Refuses when this is a main pipe, and when both pipes' next devices are Indoor or both
        /// are Outdoor. When this pipe's upstream is a non-vertical device, an Indoor or Outdoor
        /// device on insertPipe needs an upstream of the same type or Default. The later true
        /// assignments only run while the result is still true, so they never undo an earlier
        /// refusal.
        /// </summary>
        public bool CheckMergePipeResult(DeviceVmPipe insertPipe) {
            bool isCanMove = true;
            if (this.m_CanvasPipeType == CanvasPipeType.MainPipe) {
                isCanMove = false;
            }
            if (isCanMove) {
                if (this.m_NextDev != null) {
                    if (insertPipe.m_NextDev != null) {
                        switch (insertPipe.m_NextDev.m_IndoorOutdoorType) {
                            case IndoorOutdoorType.Indoor:
                                switch (this.m_NextDev.m_IndoorOutdoorType) {
                                    case IndoorOutdoorType.Indoor:
                                        isCanMove = false;
                                        break;
                                }
                                break;
                            case IndoorOutdoorType.Outdoor:
                                switch (this.m_NextDev.m_IndoorOutdoorType) {
                                    case IndoorOutdoorType.Outdoor:
                                        isCanMove = false;
                                        break;
                                }
                                break;
                        }
                    }
                }
            }
            if (isCanMove) {
                if (this.m_UpstreamDev != null) {
                    if (this.m_UpstreamDev is DeviceVmVerticalPipe) {
                        isCanMove = true;
                    } else {
                        if (insertPipe.m_NextDev != null) {
                            switch (insertPipe.m_NextDev.m_IndoorOutdoorType) {
                                case IndoorOutdoorType.Default:
                                    break;
                                case IndoorOutdoorType.Indoor:
                                    switch (this.m_UpstreamDev.m_IndoorOutdoorType) {
                                        case IndoorOutdoorType.Default:
                                        case IndoorOutdoorType.Indoor:
                                            isCanMove = true;
                                            break;
                                        default:
                                            isCanMove = false;
                                            break;
                                    }
                                    break;
                                case IndoorOutdoorType.Outdoor:
                                    switch (this.m_UpstreamDev.m_IndoorOutdoorType) {
                                        case IndoorOutdoorType.Default:
                                        case IndoorOutdoorType.Outdoor:
                                            isCanMove = true;
                                            break;
                                        default:
                                            isCanMove = false;
                                            break;
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
            return isCanMove;
        }

        /// <summary>
        /// First and branch pipe types keep this pipe as the next main pipe; main pipes and any
        /// other type pass on newPipe.
        /// </summary>
        public DeviceVmPipe GetNextMainPipeAfterAutoQuickConnect(DeviceVmPipe newPipe) {
            DeviceVmPipe nextPipe = null;
            switch (this.m_CanvasPipeType) {
                case CanvasPipeType.MainPipe:
                    nextPipe = newPipe;
                    break;
                case CanvasPipeType.FirstPipe_BranchPipe:
                case CanvasPipeType.FirstPipe:
                case CanvasPipeType.BranchPipe:
                    nextPipe = this;
                    break;
                default:
                    nextPipe = newPipe;
                    break;
            }

            return nextPipe;
        }

        #endregion
        /// <summary>
        /// Disconnects every connected point, then clears both device links. When there is a next
        /// device, its own m_UpstreamDev is also cleared, so it no longer points back at this pipe.
        /// </summary>
        public void DisConnect(PointPosition pointPosition = PointPosition.DefaultPosition) {
            for (int i = 0; i < Points.Count; i++) {
                if (Points[i].IsPointConnected) {
                    Points[i].DisConnect();
                }
            }

            if (m_UpstreamDev != null) {
                this.m_UpstreamDev = null;
            }

            if (m_NextDev != null) {
                this.m_NextDev.m_UpstreamDev = null;
                this.m_NextDev = null;
            }
        }

        #region 管线是否相交

        /// <summary>
        /// 如果管子相交的时候，移动另外一个管子
        /// </summary>
        /// <param name="dx"></param>
        /// <param name="dy"></param>
        public void MoveDeviceToMovePipe(double dx, double dy) {
            // Only free points move by (dx, dy); points attached to another item stay where they
            // are.
            for (int i = 0; i < Points.Count; i++) {
                if (Points[i].IsPointConnected == false) {
                    Points[i].DragMovePoint(dx, dy);
                }
            }
        }

        /// <summary>
        /// 获取管线根部的设备VM 
        /// </summary>
        /// <returns></returns>
        public DeviceVm GetRootDeviceVm() {
            // Follows m_UpstreamDev links upward through each one's GetRootDeviceVm. The top
            // pipe's m_NextDev is the result, and it is null if that pipe has none.
            if (this.m_UpstreamDev != null) {
                return m_UpstreamDev.GetRootDeviceVm();
            } else {
                return m_NextDev;
            }
        }

        /// <summary>
        /// Builds the bounding box of the connect points and returns true only when rect contains
        /// the whole box. Example: points (10,20) and (40,5) give a box from (10,5) to (40,20).
        /// With no points, DefaultIfEmpty uses the coordinates of a new PointModel.
        /// </summary>
        public bool GetSelectionResultOfRectIntersection(System.Windows.Rect rect) {
            var connectPoint = GetConnectPoints().ToList();

            Point startPoint = new Point {
                X = connectPoint.DefaultIfEmpty(new PointModel()).Min(item => item.X),
                Y = connectPoint.DefaultIfEmpty(new PointModel()).Min(item => item.Y)
            };

            Point endPoint = new Point {
                X = connectPoint.DefaultIfEmpty(new PointModel()).Max(item => item.X),
                Y = connectPoint.DefaultIfEmpty(new PointModel()).Max(item => item.Y)
            };

            Rect pipeRect = new Rect(startPoint, endPoint);
            return rect.Contains(pipeRect);
        }
        #endregion
    }
}
