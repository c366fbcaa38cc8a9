/*
 * Classifies a pipe on the canvas by the devices at its ends, spreads the indoor or outdoor side
 * of one device through the connected devices, and recomputes points on the pipe's shape.
 * UpdateConnectCanvasPipeType sets and returns m_CanvasPipeType from m_OutdoorDev, m_IndoorDev,
 * m_UpstreamDev and m_NextDev. When only one of the two devices knows its side, it copies that
 * side onto the other device and calls GetIndoorOutdoorType. GetIndoorOutdoorType climbs through
 * m_UpstreamDev, or steps down into a BranchY's two branch pipes and calls
 * UpdateConnectCanvasPipeType on those other pipes, so the two methods recurse into each other
 * across the pipe graph. RefreshOrthogonalRegion projects a point onto a segment of Points, and
 * RefreshPipeBaseMainPipe replaces the pipe's middle points with a freshly built list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using VRFSelectionCanvas.Enum;
using VRFSelectionCanvas.Helpers;
using VRFSelectionCanvas.Model;

namespace VRFSelectionCanvas
{
    public partial class DeviceVmPipe : DesignerItemViewModelBase
    {
        #region 管的属性

        //
        // 摘要:
        //     更新连接点管线类型
        private CanvasPipeType UpdateConnectCanvasPipeType(DeviceVm deviceVm, PointPosition pointPosition)
        {
            // When the pipe has both an outdoor and an indoor device, it is the main pipe whatever
            // its branch devices are. deviceVm is used only here: a still-Default device gets the
            // side of the end it sits on. If deviceVm is neither end, or already has a side, it is
            // left unchanged.
            if (m_OutdoorDev != null && m_IndoorDev != null)
            {
                m_CanvasPipeType = CanvasPipeType.MainPipe;
                switch (deviceVm.m_IndoorOutdoorType)
                {
                    case IndoorOutdoorType.Default:
                        if (deviceVm == m_OutdoorDev)
                        {
                            deviceVm.m_IndoorOutdoorType = IndoorOutdoorType.Outdoor;
                        }

                        if (deviceVm == m_IndoorDev)
                        {
                            deviceVm.m_IndoorOutdoorType = IndoorOutdoorType.Indoor;
                        }
                        break;
                    case IndoorOutdoorType.MainPipe:
                        break;
                    case IndoorOutdoorType.Indoor:
                        break;
                    case IndoorOutdoorType.Outdoor:
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // Otherwise the type comes from the upstream and next devices. If neither is set,
                // m_CanvasPipeType keeps its previous value and that value is returned.
                if (m_UpstreamDev != null && m_NextDev != null)
                {
                    // Neither end has a side yet, so the pipe is an unclassified branch-to-branch
                    // segment and nothing is propagated.
                    if (m_UpstreamDev.m_IndoorOutdoorType == IndoorOutdoorType.Default
                        && m_NextDev.m_IndoorOutdoorType == IndoorOutdoorType.Default)
                    {
                        m_CanvasPipeType = CanvasPipeType.Default_Branch_Branch;
                    }
                    else if (m_UpstreamDev.m_IndoorOutdoorType == IndoorOutdoorType.Default)
                    {
                        // Only the next device knows its side. The pipe takes that side, and the
                        // upstream device inherits it before GetIndoorOutdoorType(..., true)
                        // carries it further upstream. A next device marked MainPipe matches no
                        // case, so neither the pipe type nor the upstream device changes.
                        switch (m_NextDev.m_IndoorOutdoorType)
                        {
                            case IndoorOutdoorType.Indoor:
                                m_CanvasPipeType = CanvasPipeType.Indoor_Branch_Branch;
                                m_UpstreamDev.m_IndoorOutdoorType = m_NextDev.m_IndoorOutdoorType;
                                //递归更新
                                GetIndoorOutdoorType(m_UpstreamDev, true);
                                break;
                            case IndoorOutdoorType.Outdoor:
                                m_CanvasPipeType = CanvasPipeType.Outdoor_Branch_Branch;
                                m_UpstreamDev.m_IndoorOutdoorType = m_NextDev.m_IndoorOutdoorType;
                                //递归更新
                                GetIndoorOutdoorType(m_UpstreamDev, true);
                                break;
                        }
                    }
                    else if (m_NextDev.m_IndoorOutdoorType == IndoorOutdoorType.Default)
                    {
                        // Only the upstream device knows its side. A vertical-pipe upstream always
                        // yields Indoor_Branch_Branch and, unlike the cases below, pushes no side
                        // onto the next device.
                        if (m_UpstreamDev is DeviceVmVerticalPipe)
                        {
                            m_CanvasPipeType = CanvasPipeType.Indoor_Branch_Branch;
                        }
                        else
                        {
                            switch (m_UpstreamDev.m_IndoorOutdoorType)
                            {
                                case IndoorOutdoorType.Indoor:
                                    // For an indoor upstream, the pipe type depends on whether the
                                    // upstream block is a branch or a mode converter. Any other
                                    // block type keeps the previous pipe type, but the side is
                                    // still copied to the next device below.
                                    switch (m_UpstreamDev.m_BlockType)
                                    {
                                        case BlockType.BranchY:
                                        case BlockType.BranchT4:
                                        case BlockType.BranchT8:
                                            m_CanvasPipeType = CanvasPipeType.Indoor_Branch_Branch;
                                            break;
                                        case BlockType.ModeCvert1:
                                        case BlockType.ModeCvert2:
                                        case BlockType.ModeCvert4:
                                        case BlockType.ModeCvert8:
                                            m_CanvasPipeType = CanvasPipeType.Indoor_ModeCvert_Branch;
                                            break;
                                        default:
                                            break;
                                    }

                                    // The copy happens before the recursive call, so whatever that
                                    // call refreshes already sees the next device marked with the
                                    // upstream side.
                                    m_NextDev.m_IndoorOutdoorType = m_UpstreamDev.m_IndoorOutdoorType;
                                    //递归更新
                                    GetIndoorOutdoorType(m_NextDev, false);
                                    break;
                                // An outdoor upstream gives Outdoor_Branch_Branch whatever its
                                // block type, and the side is copied downstream the same way. An
                                // upstream marked MainPipe matches no case and leaves everything
                                // as it was.
                                case IndoorOutdoorType.Outdoor:
                                    m_CanvasPipeType = CanvasPipeType.Outdoor_Branch_Branch;
                                    m_NextDev.m_IndoorOutdoorType = m_UpstreamDev.m_IndoorOutdoorType;
                                    //递归更新
                                    GetIndoorOutdoorType(m_NextDev, false);
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // Both ends already have a side, so only the pipe type is recomputed from
                        // the upstream device, using the same rules as above. No side is copied
                        // and nothing recurses, so a walk that reaches an already classified pair
                        // ends here.
                        if (m_UpstreamDev is DeviceVmVerticalPipe)
                        {
                            m_CanvasPipeType = CanvasPipeType.Indoor_Branch_Branch;
                        }
                        else
                        {
                            switch (m_UpstreamDev.m_IndoorOutdoorType)
                            {
                                case IndoorOutdoorType.Indoor:
                                    switch (m_UpstreamDev.m_BlockType)
                                    {
                                        case BlockType.BranchY:
                                        case BlockType.BranchT4:
                                        case BlockType.BranchT8:
                                            m_CanvasPipeType = CanvasPipeType.Indoor_Branch_Branch;
                                            break;
                                        case BlockType.ModeCvert1:
                                        case BlockType.ModeCvert2:
                                        case BlockType.ModeCvert4:
                                        case BlockType.ModeCvert8:
                                            m_CanvasPipeType = CanvasPipeType.Indoor_ModeCvert_Branch;
                                            break;
                                        default:
                                            break;
                                    }
                                    break;
                                case IndoorOutdoorType.Outdoor:
                                    m_CanvasPipeType = CanvasPipeType.Outdoor_Branch_Branch;
                                    break;
                            }
                        }
                    }
                }
                else if (m_UpstreamDev != null)
                {
                    // Only an upstream device is set. For a mode converter, the pipe's own
                    // connection point picks series or branch; this is the only place
                    // pointPosition is read. For example, an indoor ModeCvert4 upstream with
                    // PointPosition.ModeCvert_Series gives Indoor_ModeCvert_Series, and any other
                    // position gives Indoor_ModeCvert_Branch.
                    switch (m_UpstreamDev.m_IndoorOutdoorType)
                    {
                        case IndoorOutdoorType.Default:
                            m_CanvasPipeType = CanvasPipeType.Default_Branch_Branch;
                            break;
                        case IndoorOutdoorType.MainPipe:
                            break;
                        case IndoorOutdoorType.Indoor:
                            switch (m_UpstreamDev.m_BlockType)
                            {
                                case BlockType.BranchY:
                                case BlockType.BranchT4:
                                case BlockType.BranchT8:
                                    m_CanvasPipeType = CanvasPipeType.Indoor_Branch_Branch;
                                    break;
                                case BlockType.ModeCvert1:
                                case BlockType.ModeCvert2:
                                case BlockType.ModeCvert4:
                                case BlockType.ModeCvert8:
                                    switch (pointPosition)
                                    {
                                        case PointPosition.ModeCvert_Series:
                                            m_CanvasPipeType = CanvasPipeType.Indoor_ModeCvert_Series;
                                            break;
                                        default:
                                            m_CanvasPipeType = CanvasPipeType.Indoor_ModeCvert_Branch;
                                            break;
                                    }
                                    break;
                                default:
                                    break;
                            }
                            break;
                        case IndoorOutdoorType.Outdoor:
                            // An outdoor upstream that is a vertical pipe still yields
                            // Indoor_Branch_Branch, matching the vertical-pipe rule used when both
                            // devices are set.
                            switch (m_UpstreamDev.m_BlockType)
                            {
                                case BlockType.VerticalPipe:
                                    m_CanvasPipeType = CanvasPipeType.Indoor_Branch_Branch;
                                    break;
                                default:
                                    m_CanvasPipeType = CanvasPipeType.Outdoor_Branch_Branch;
                                    break;
                            }
                            break;
                        default:
                            break;
                    }
                }
                else if (m_NextDev != null)
                {
                    // Only a next device is set, so the results are the Total or device-to-device
                    // variants. For an outdoor next device, only an Outdoor or BranchY block sets
                    // a type; other blocks keep the previous value.
                    switch (m_NextDev.m_IndoorOutdoorType)
                    {
                        case IndoorOutdoorType.Default:
                            m_CanvasPipeType = CanvasPipeType.Default_Branch_Total;
                            break;
                        case IndoorOutdoorType.MainPipe:
                            break;
                        case IndoorOutdoorType.Indoor:
                            switch (m_NextDev.m_BlockType)
                            {
                                case BlockType.Indoor:
                                    m_CanvasPipeType = CanvasPipeType.Indoor_Indoor;
                                    break;
                                case BlockType.BranchY:
                                case BlockType.BranchT4:
                                case BlockType.BranchT8:
                                    m_CanvasPipeType = CanvasPipeType.Indoor_Branch_Total;
                                    break;
                                case BlockType.ModeCvert1:
                                case BlockType.ModeCvert2:
                                case BlockType.ModeCvert4:
                                case BlockType.ModeCvert8:
                                    m_CanvasPipeType = CanvasPipeType.Indoor_ModeCvert_Total;
                                    break;
                                default:
                                    break;
                            }
                            break;
                        case IndoorOutdoorType.Outdoor:
                            switch (m_NextDev.m_BlockType)
                            {
                                case BlockType.Outdoor:
                                    m_CanvasPipeType = CanvasPipeType.Outdoor_Outdoor;
                                    break;
                                case BlockType.BranchY:
                                    m_CanvasPipeType = CanvasPipeType.Outdoor_Branch_Total;
                                    break;
                                default:
                                    break;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }

            // The field is updated as well as returned, so callers that ignore the return value
            // still find the new type on the pipe.
            return m_CanvasPipeType;
        }

        /// <summary>
        /// Spreads a device's side through the graph and returns that device's side afterwards, or
        /// Default for null. With IsUpstream true it climbs: a Default upstream device inherits
        /// vmDevice's side, and the climb continues from it. An upstream device that already has a
        /// side turns the walk downward from vmDevice instead. Recursive calls run on this instance
        /// but read only the device passed in.
        /// </summary>
        public IndoorOutdoorType GetIndoorOutdoorType(DeviceVm vmDevice, bool IsUpstream)
        {
            if (vmDevice != null)
            {
                if (IsUpstream)
                {
                    if (vmDevice.m_UpstreamDev != null)
                    {
                        // A BranchY that the climb passes through has both outgoing branch pipes
                        // reclassified first, so they reflect its side before the walk moves on.
                        switch (vmDevice.m_BlockType)
                        {
                            case BlockType.BranchY:
                                DeviceVmBranchY deviceVmBranchY = vmDevice as DeviceVmBranchY;
                                if (deviceVmBranchY != null)
                                {
                                    if (deviceVmBranchY.m_PipeBranch1 != null)
                                    {
                                        deviceVmBranchY.m_PipeBranch1.UpdateConnectCanvasPipeType(deviceVmBranchY.m_PipeBranch1.m_NextDev, PointPosition.Branch1);
                                    }

                                    if (deviceVmBranchY.m_PipeBranch2 != null)
                                    {
                                        deviceVmBranchY.m_PipeBranch2.UpdateConnectCanvasPipeType(deviceVmBranchY.m_PipeBranch2.m_NextDev, PointPosition.Branch2);
                                    }
                                };
                                break;
                            default:
                                break;
                        }

                        switch (vmDevice.m_UpstreamDev.m_IndoorOutdoorType)
                        {
                            case IndoorOutdoorType.Default:
                                vmDevice.m_UpstreamDev.m_IndoorOutdoorType = vmDevice.m_IndoorOutdoorType;
                                //递归更新
                                GetIndoorOutdoorType(vmDevice.m_UpstreamDev, true);
                                break;
                            case IndoorOutdoorType.MainPipe:
                            case IndoorOutdoorType.Indoor:
                            case IndoorOutdoorType.Outdoor:
                                GetIndoorOutdoorType(vmDevice, false);
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        // At the top of the chain, where there is no upstream device, a branch
                        // device's total pipe is reclassified. The walk then turns downstream from
                        // the same device.
                        DeviceVmBranch deviceVmBranch = vmDevice as DeviceVmBranch;
                        if (deviceVmBranch != null)
                        {
                            if (deviceVmBranch.m_PipeTotal != null)
                            {
                                deviceVmBranch.m_PipeTotal.UpdateConnectCanvasPipeType(deviceVmBranch.m_PipeTotal.m_NextDev, PointPosition.Total);
                            }
                        }

                        GetIndoorOutdoorType(vmDevice, false);
                    }
                }
                else
                {
                    // Downstream mode acts only on BranchY devices. Each branch pipe is
                    // reclassified, and that can in turn copy a side to the pipe's next device and
                    // recurse again. Other block types end the walk here.
                    switch (vmDevice.m_BlockType)
                    {
                        case BlockType.BranchY:
                            DeviceVmBranchY deviceVmBranchY = vmDevice as DeviceVmBranchY;
                            if (deviceVmBranchY != null)
                            {
                                if (deviceVmBranchY.m_PipeBranch1 != null)
                                {
                                    deviceVmBranchY.m_PipeBranch1.UpdateConnectCanvasPipeType(deviceVmBranchY.m_PipeBranch1.m_NextDev, PointPosition.Branch1);
                                }

                                if (deviceVmBranchY.m_PipeBranch2 != null)
                                {
                                    deviceVmBranchY.m_PipeBranch2.UpdateConnectCanvasPipeType(deviceVmBranchY.m_PipeBranch2.m_NextDev, PointPosition.Branch2);
                                }
                            };
                            break;
                        default:
                            break;
                    }
                }
            }
            else
            {
                return IndoorOutdoorType.Default;
            }

            return vmDevice.m_IndoorOutdoorType;
        }

        #endregion

        /// <summary>
        /// m_OrthogonalRegionPoint is recomputed only when pmp's origin point is a pipe end that is
        /// neither connected nor locked, or when pmp itself is being drawn. Otherwise the stored
        /// point is kept.
        /// </summary>
        public void RefreshOrthogonalRegion(DeviceVmPipe dvp, PipeMiddlePoint pmp)
        {
            if (pmp.OriginPipeMiddlePoint.PointModel.PointPosition == PointPosition.PipeEnd)
            {
                if (!(pmp.OriginPipeMiddlePoint.PointModel.IsPointConnected == true || pmp.OriginPipeMiddlePoint.PointModel.PointStatus == PointStatus.IsLock)
                    || pmp.PointModel.PointStatus == PointStatus.IsDrawing)
                {
                    m_OrthogonalRegionPoint = GetOrthogonalRegionPoint(dvp, pmp);
                }
            }
        }

        /// <summary>
        /// Projects the point before pmp perpendicularly onto the segment from dvp.Points[i-1] to
        /// dvp.Points[i], where i is the index the helper finds for pmp's point, and tags the
        /// result with dvp. Returns null when pmp has no point model or i is 0 or less, because
        /// then no earlier point exists to form a segment. For example, i = 2 uses Points[1] to
        /// Points[2].
        /// </summary>
        PointModel GetOrthogonalRegionPoint(DeviceVmPipe dvp, PipeMiddlePoint pmp)
        {
            PointModel PMOrigin = pmp.PointModel;
            if (PMOrigin != null)
            {
                int i = GeometricCalculationHelper.GetIndexOfPointOnLine(dvp.Points, PMOrigin, 1);
                if (i > 0)
                {
                    if (pmp != null)
                    {
                        PointModel buf = GeometricCalculationHelper.FindPerpendicularProjection(dvp.Points[i - 1], dvp.Points[i],
                            pmp.PreviousPointModel);
                        buf.m_DeviceVmPipe = dvp;
                        return buf;
                    }
                }
            }

            return null;
        }

        #region 管段调整
        /// <summary>
        /// The field is stored before redrawing, so the saved adjustment type and the drawn shape
        /// agree.
        /// </summary>
        public void UpdateLineAdjustType(LineAdjustType value)
        {
            m_LineAdjustType = value;
            RefreshPipeLineShape(m_LineAdjustType);
        }

        /// <summary>
        /// 根据线条调整类型刷新管路形状
        /// </summary>
        public void RefreshPipeLineShape(LineAdjustType value)
        {
            // Only the two elbow modes rebuild points, each followed by UpdateSelectionStatus. Any
            // other value leaves the shape and selection untouched.
            switch (value)
            {
                case LineAdjustType.Elbow_BaseMainPipe:
                    RefreshPipeBaseMainPipe();
                    UpdateSelectionStatus();
                    break;
                case LineAdjustType.Elbow_HorizontalVertical:
                    RefreshPipeHorizontalVertical();
                    UpdateSelectionStatus();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 基于室内机侧和主管绘制管路
        /// </summary>
        public void RefreshPipeBaseMainPipe()
        {
            // Without an upstream device the points are left as they are. Otherwise every
            // PipeMiddle point is removed first, so repeated refreshes do not pile up middle
            // points. ToList collects the matches first, so the removals do not alter the sequence
            // being enumerated.
            if (this.m_UpstreamDev != null)
            {
                List<PointModel> removelist = Points.Where(item => item.PointPosition == PointPosition.PipeMiddle).ToList();
                foreach (PointModel point in removelist)
                {
                    Points.Remove(point);
                }
                List<PointModel> pointModels = new List<PointModel>();

                // GetPipeBaseMainPipeList fills the new middle points into the list passed in.
                GetPipeBaseMainPipeList(pointModels);
                int index = 1;//在index不断增加时确保弯折点，中点
                foreach (PointModel item in pointModels)
                {
                    // Inserting from index 1 upward keeps the new points in list order, right
                    // after the first point. For example, three points land at positions 1, 2 and
                    // 3, and the old points from position 1 onward shift back by three.
                    Points.Insert(index++, item);
                }
            }
        }
        #endregion
    }
}
