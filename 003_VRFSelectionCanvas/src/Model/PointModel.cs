/*
 * Models one movable point on the piping canvas, either a pipe end or a connection point on a
 * device, with its coordinates, lock status, visibility and a link to the point it is joined to. A
 * point that belongs to a device may own a second PointModel as its virtual display copy. Status,
 * visibility, hit-testing and moves are pushed down to that copy, and the copy keeps a reference
 * back to its actual point. Connect runs four checks in order (different root device, matching
 * system GUID, pipe-type and block-type rules, branch limits), then links both points and snaps
 * the pipe end onto the device point. DisConnect frees both sides. Coordinate setters raise
 * PointPositionChanged and moves raise MovePoint so listeners can redraw; the events are not
 * serialized, and a missing virtual copy is rebuilt after deserialization.
 */
using System;
using System.Windows;
using VRFSelectionCanvas.Enum;

namespace VRFSelectionCanvas.Model
{
    /// <summary>
    /// Marked serializable, so every field that is not an event field goes into the stream,
    /// including the links to other points, the device and the pipe.
    /// </summary>
    [Serializable]
    public class PointModel : INPCBase
    {
        private double x;

        private double y;

        private PointStatus pointStatus;

        private PointPosition pointPosition;

        /// <summary>
        /// Device that owns this point; Connect, TransformPointPosition and InitVirtualDisplayPoint
        /// read it, and Connect needs it to be non-null on the device-side point.
        /// </summary>
        private DeviceVm deviceVm;

        /// <summary>
        /// Pipe that owns this point when the point is a pipe end; Connect reads it from the other
        /// point, and DragMoveOrthogonalRegionPoint reads it from this one without a null check.
        /// </summary>
        private DeviceVmPipe deviceVmPipe;

        private PointType pointType;

        /// <summary>
        /// The three event fields are excluded from serialization, so a deserialized point has no
        /// subscribers until handlers are attached again.
        /// </summary>
        [field: NonSerialized]
        public event PointPositionChangedDelegate PointPositionChanged;

        [field: NonSerialized]
        public event MovePointDelegate MovePoint;

        [field: NonSerialized]
        public event ConnectionChangedDelegate ConnectionChanged;

        private bool isHitTestVisible = true;

        private bool isVisibility = true;

        private bool isPointConnected = false;

        /// <summary>
        /// Partner in a connection. PointConnect sets it on each side, so after Connect succeeds
        /// the two points refer to each other, and PointDisConnect clears it.
        /// </summary>
        private PointModel connectedPoint = null;

        /// <summary>
        /// Held only by actual points whose PointPosition is not one of the kinds excluded in
        /// InitVirtualDisplayPoint; the copy's m_ActualPositionPoint refers back here.
        /// </summary>
        private PointModel virtualDisplayPoint = null;

        /// <summary>
        /// Set only on a virtual display copy, by the (actualPm, vm) constructor;
        /// TransformPointPosition uses a non-null value to tell a copy from an actual point.
        /// </summary>
        private PointModel actualPositionPoint = null;
        /// <summary>m_VirtualDisplayPoint(배관에서 가상의 이동,복사,붙여 넣기 디스플레이 되는 포인트)</summary>
        public PointModel m_VirtualDisplayPoint {
            get => virtualDisplayPoint;
            set => this.UpdateProperty(ref virtualDisplayPoint, value);
        }

        /// <summary>m_ActualPositionPoint(실제 배관에서 이동,복사,붙여 넣기 기능이 실행되거나 디스플레이 될 포인트)</summary>
        public PointModel m_ActualPositionPoint {
            get => actualPositionPoint;
            set => this.UpdateProperty(ref actualPositionPoint, value);
        }

        /// <summary>m_DeviceVm(포인트변수가 속한 배관(Pipe) Object)</summary>
        public DeviceVm m_DeviceVm {
            get => deviceVm;
            set => this.UpdateProperty(ref deviceVm, value);
        }

        /// <summary>m_DeviceVmPipe(포인트변수가 속한 배관(Pipe) Object)</summary>
        public DeviceVmPipe m_DeviceVmPipe {
            get => deviceVmPipe;
            set => this.UpdateProperty(ref deviceVmPipe, value);
        }

        public bool IsPointConnected {
            get => isPointConnected;
            set => this.UpdateProperty(ref isPointConnected, value);
        }

        /// <summary>m_ConnectedPoint(배관포인트가 연결된 포인트)</summary>
        public PointModel m_ConnectedPoint {
            get => connectedPoint;
            set {
                // ConnectionChanged fires before the new value is stored, so a handler receives
                // the old and new partner as arguments, and reading m_ConnectedPoint inside the
                // handler still returns the old partner.
                if (ConnectionChanged != null)
                    ConnectionChanged(connectedPoint, value);
                this.UpdateProperty(ref connectedPoint, value);
            }
        }

        public bool IsHitTestVisible {
            get => isHitTestVisible;
            set
            {
                // The value is pushed to the virtual copy as well. The copy has no copy of its
                // own, so the propagation stops after one level.
                this.UpdateProperty(ref isHitTestVisible ,value);
                if(m_VirtualDisplayPoint != null)
                {
                    m_VirtualDisplayPoint.IsHitTestVisible = value;
                }
            }
            
        }

        public bool IsVisibility {
            get => isVisibility;
            set
            {
                this.UpdateProperty(ref isVisibility, value);
                if (m_VirtualDisplayPoint != null)
                {
                    m_VirtualDisplayPoint.IsVisibility = value;
                }
            }
        }

        /// <summary>x</summary>
        public double X
        {
            get => x;
            set
            {
                // PointPositionChanged fires after each coordinate separately, so a caller that
                // sets X and then Y produces two notifications, and the first one sees the new X
                // with the old Y.
                this.UpdateProperty(ref x, value);
                PointPositionChanged?.Invoke();
            }
        }

        /// <summary>y</summary>
        public double Y
        {
            get => y;
            set
            {
                this.UpdateProperty(ref y, value);
                PointPositionChanged?.Invoke();
            }
        }

        /// <summary>pointStatus(포인트의 상태를 설정.)</summary>
        public PointStatus PointStatus
        {
            get => pointStatus;
            set
            {
                this.UpdateProperty(ref pointStatus, value);
                if(m_VirtualDisplayPoint != null)
                {
                    m_VirtualDisplayPoint.PointStatus = value;
                }
            }
        }

        /// <summary>pointPosition</summary>
        public PointPosition PointPosition
        {
            get => pointPosition;
            set => this.UpdateProperty(ref pointPosition, value);
        }
        public PointType PointType
        {
            get => pointType;
            set => this.UpdateProperty(ref pointType, value);
        }

        /// <summary>
        /// Moves this point to p and then drags the connected partner along, unless the owning
        /// device has m_SkipPosition set or there is no owning device.
        /// </summary>
        public void TransformPointPosition(Point p)
        {
            X = p.X;
            Y = p.Y;
            if(m_DeviceVm != null && m_DeviceVm.m_SkipPosition == false)
            {
                // For a virtual copy the partner of the actual point is snapped to the actual
                // point, not to this copy. For example, with the actual point at (10,10) and the
                // copy moved to (50,50), the partner goes to (10,10), so dragging the preview
                // leaves real connections in place.
                if (m_ActualPositionPoint != null) //실제 배관에서 움직이는 것만 체크.
                {
                    if (m_ActualPositionPoint.m_ConnectedPoint != null)
                    {
                        m_ActualPositionPoint.m_ConnectedPoint.SetConnectedPoint(m_ActualPositionPoint);
                    }
                }
                else if (m_ConnectedPoint != null)
                {
                    m_ConnectedPoint.SetConnectedPoint(this);
                }
            }
        }

        /// <summary>
        /// Plain point at (0,0) with IsFree status; it has no device, no pipe and no virtual copy.
        /// </summary>
        public PointModel()
        {
            x = 0;
            y = 0;
            pointStatus = PointStatus.IsFree;
        }

        /// <summary>
        /// The device must be stored before InitVirtualDisplayPoint runs, because the new copy is
        /// built with m_DeviceVm.
        /// </summary>
        public PointModel(DeviceVm vm, PointPosition position)
        {
            deviceVm = vm;
            pointPosition = position;
            InitVirtualDisplayPoint();
        }

        /// <summary>
        /// Builds the virtual display copy of actualPm. Its position kind is
        /// DeviceVirtualDisplayPoint, which InitVirtualDisplayPoint skips, so a copy never gets a
        /// copy of its own, even after deserialization.
        /// </summary>
        public PointModel(PointModel actualPm, DeviceVm vm)
        {
            pointPosition = PointPosition.DeviceVirtualDisplayPoint;
            deviceVm = vm;
            // This goes through the property setter, unlike the field writes above.
            m_ActualPositionPoint = actualPm;
        }

        public PointModel(double a, double b, PointStatus status = PointStatus.IsFree)
        {
            x = a;
            y = b;
            pointStatus = status;
        }


        public PointModel(Point point, PointStatus status = PointStatus.IsFree)
        {
            x = point.X;
            y = point.Y;
            pointStatus = status;
        }

        /// <summary>
        /// Copies only X, Y and status. Device, pipe, connection, position kind and virtual copy
        /// are left unset.
        /// </summary>
        public PointModel(PointModel pointModel)
        {
            x = pointModel.X;
            y = pointModel.Y;
            pointStatus = pointModel.PointStatus;
        }

        /// <summary>
        /// Runs after an instance is deserialized. Points streamed without a virtual copy get one
        /// rebuilt from their PointPosition and m_DeviceVm.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
        internal void OnDeserializingMethod(System.Runtime.Serialization.StreamingContext Context)
        {
            if (m_VirtualDisplayPoint == null)
            {
                InitVirtualDisplayPoint();
            }
        }

        private void InitVirtualDisplayPoint()
        {
            switch (PointPosition)
            {
                // None, StartPoint, EndPoint and DeviceVirtualDisplayPoint get no virtual copy.
                // Every other position kind gets one that shares this point's device.
                case PointPosition.None:
                case PointPosition.StartPoint:
                case PointPosition.EndPoint:
                case PointPosition.DeviceVirtualDisplayPoint:
                    break;
                default:
                    m_VirtualDisplayPoint = new PointModel(this, m_DeviceVm);
                    break;
            }
        }

        /// <summary>SetPoint(포인터의 위치를 복사 해주는 함수)</summary>
        public void SetPoint(PointModel p, PointStatus status = PointStatus.IsFree)
        {
            X = p.X;
            Y = p.Y;
            // A connected point is always locked, whatever status the caller passes; an
            // unconnected point takes the given status, which defaults to IsFree.
            if (IsPointConnected == true)
            {
                PointStatus = PointStatus.IsLock;
            } else
            {
                PointStatus = status;
            }
        }

        /// <summary>SetPoint(포인터의 위치를 복사 해주는 함수)</summary>
        public void SetPoint(double dx, double dy, PointStatus status = PointStatus.IsFree)
        {
            // Unlike the PointModel overload, this one applies the status even when the point is
            // connected.
            X = dx;
            Y = dy;
            PointStatus = status;
        }

        /// <summary>MoveDeviceToPoint</summary>
        public void MoveDeviceToPoint(PointModel p)
        {
            X = p.X;
            Y = p.Y;
            MovePoint?.Invoke(this);
            if(m_VirtualDisplayPoint != null)
            {
                m_VirtualDisplayPoint.MoveDeviceToPoint(p);
            }
        }

        /// <summary>DragMovePoint</summary>
        public void DragMovePoint(Point p)
        {
            X += p.X;
            Y += p.Y;
            MovePoint?.Invoke(this);
            if(m_VirtualDisplayPoint != null)
            {
                m_VirtualDisplayPoint.DragMovePoint(p);
            }
        }

        /// <summary>DragMovePoint</summary>
        public void DragMovePoint(double dx, double dy)
        {
            X += dx;
            Y += dy;
            MovePoint?.Invoke(this);
            if(m_VirtualDisplayPoint != null)
            {
                m_VirtualDisplayPoint.DragMovePoint(dx, dy);
            }
        }

        /// <summary>
        /// Snaps this point to the owning pipe's orthogonal region point when that point exists;
        /// otherwise the point stays where it is. No MovePoint event is raised.
        /// </summary>
        public void DragMoveOrthogonalRegionPoint()
        {
            if (m_DeviceVmPipe.m_OrthogonalRegionPoint != null)
            {
                X = m_DeviceVmPipe.m_OrthogonalRegionPoint.X;
                Y = m_DeviceVmPipe.m_OrthogonalRegionPoint.Y;
            }
        }

        /// <summary>SetPointForConnectPoint(배관포인트가 연결된 포인트의 위치를 복사 해주는 함수)</summary>
        public void SetConnectedPoint(PointModel pm)
        {
            X = pm.X;
            Y = pm.Y;
            MovePoint?.Invoke(this);
        }
        /// <summary>GetOrthogonalPoint(서로(x, y) 좌표를 정돈해 주는 포인트)</summary>
        public PointModel GetOrthogonalPoint(PointModel p, PointStatus status = PointStatus.IsFree)
        {
            PointModel pp = new PointModel();
            // Example: this at (0,0) and p at (3,10) give 3 < 10, so the result is (3,0). A tie
            // such as (0,0) and (5,5) falls to the else branch and gives (0,5).
            if (System.Math.Abs(X - p.X) < System.Math.Abs(Y - p.Y))
            {
                pp.X = p.X;
                pp.Y = Y;
            }
            else
            {
                pp.X = X;
                pp.Y = p.Y;
            }
            return pp;
        }
        /// <summary>
        /// Same coordinates as pm.
        /// </summary>
        public bool GetResultOfTwoPointEqual(PointModel pm)
        {
            // The comparison rule, tolerance included, belongs to GeometricCalculationHelper.
            return Helpers.GeometricCalculationHelper.GetResultOfTwoPointEqual(this, pm);
        }

        /// <summary>GetPoint(배관포인트를 만드는 함수)</summary>
        public Point GetPoint()
        {
            // Point is a WPF value type, so callers get a snapshot that does not follow later
            // moves.
            Point p = new Point(X, Y);
            return p;
        }

        /// <summary>GetOffsetPoint(배관포인트에 offset을 더해주는 함수)</summary>
        public Point GetOffsetPoint(double x, double y)
        {
            // Example: a point at (10,20) with offset (5,-5) gives (15,15); this point itself is
            // not moved.
            Point p = new Point(X + x, Y + y);
            return p;
        }

        public PointModel GetOffsetPointModel(double x, double y)
        {
            // The new model is a free point with no device, pipe or virtual copy.
            PointModel pm = new PointModel(X + x, Y + y, PointStatus.IsFree);
            return pm;
        }

        /// <summary>Connect(다른 배관포인트에 연결해주는 함수)</summary>
        public bool Connect(PointModel pm)
        {
            if (pm.PointPosition == PointPosition.PipeEnd && pm.IsPointConnected == false)
            {
                // A pipe may not connect back to a device that has the same root device as the
                // pipe.
                if (pm.m_DeviceVmPipe.GetRootDeviceVm() == m_DeviceVm.GetRootDeviceVm()) //배관의 RootDevice가 동일하면 연결이 되지 않게 한다.
                    return false;
                if (CheckConnectResultForSystem(pm.m_DeviceVmPipe, m_DeviceVm) == false)
                {
                    return false;
                }

                if (CheckConnectResultForPosition(pm.m_DeviceVmPipe, this) == false)
                {
                    return false;
                }

                if (CheckPipingSystemConnectLimit(pm.m_DeviceVmPipe, m_DeviceVm) == false)
                {
                    return false;
                }
                // Links this point to pm and then pm back to this point; both end up locked and
                // IsPointConnected.
                PointConnect(pm);
                if (m_ConnectedPoint != null)
                    m_ConnectedPoint.PointConnect(this);
                // The pipe end is moved onto the device point, not the other way round, and
                // MovePoint is raised on the pipe end.
                m_ConnectedPoint.SetConnectedPoint(this);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Works out an upstream/downstream pair of devices and limits what may follow certain
        /// block types. If the pipe already has a next device, that device is downstream of the
        /// device being connected, except that an Outdoor next device skips the check. Otherwise
        /// the pipe's upstream device is upstream of the target. With neither set, it returns true.
        /// </summary>
        private bool CheckPipingSystemConnectLimit(DeviceVmPipe SourcePipe, DeviceVm TargetDevice)
        {
            bool flag = true;
            DeviceVm SourceDevice = null;
            DeviceVm NextDevice = null;
            if (SourcePipe.m_NextDev != null)
            {
                if (SourcePipe.m_NextDev.m_IndoorOutdoorType == IndoorOutdoorType.Outdoor)
                {
                    //플래그를 True 유지.
                } else
                {
                    SourceDevice = TargetDevice;
                    NextDevice = SourcePipe.m_NextDev;
                }
            }
            else if (SourcePipe.m_UpstreamDev != null)
            {
                SourceDevice = SourcePipe.m_UpstreamDev;
                NextDevice = TargetDevice;
            }
            if(SourceDevice != null && NextDevice != null)
            {
                switch (SourceDevice.m_BlockType)
                {
                    // BranchY sets no limit, and any upstream block type not listed here passes
                    // too. For example, a BranchT4 followed by a BranchY is refused, while a
                    // ModeCvert2 followed by a BranchY is allowed.
                    case BlockType.BranchY:
                        break;
                    case BlockType.BranchT4:
                    case BlockType.BranchT8:
                        // BranchT4 and BranchT8 may only feed an Indoor block.
                        if (NextDevice.m_BlockType != BlockType.Indoor)
                        {
                            flag = false;
                        }
                        break;
                    case BlockType.ModeCvert1:
                    case BlockType.ModeCvert2:
                    case BlockType.ModeCvert4:
                    case BlockType.ModeCvert8:
                        // ModeCvert blocks may feed Indoor or BranchY blocks only.
                        switch (NextDevice.m_BlockType)
                        {
                            case BlockType.Indoor:
                            case BlockType.BranchY:
                                break;
                            default:
                                flag = false;
                                break;
                        }
                        break;
                }
            }
            return flag;
        }

        /// <summary>
        /// Passes when either system GUID equals Guid.Empty; otherwise the pipe's and the device's
        /// system GUIDs must be equal.
        /// </summary>
        private bool CheckConnectResultForSystem(DeviceVmPipe SourcePipe, DeviceVm TargetDevice)
        {
            bool flag = false;
            Guid SourcePipeGuid = SourcePipe.m_PipeData.m_SysGuid;
            Guid TargetDeviceGuid = TargetDevice.m_DeviceData.m_SysGuid;
            if (SourcePipeGuid == Guid.Empty || TargetDeviceGuid == Guid.Empty)
            {
                flag = true;
            }
            else
            {
                if (SourcePipe.m_PipeData.m_SysGuid == TargetDevice.m_DeviceData.m_SysGuid)
                {
                    flag = true;
                }
            }
            return flag;
        }

        /// <summary>
        /// Decides by the pipe's canvas type, the target block type, the target's IndoorOutdoorType
        /// and which point on the device is used. The flag starts true and each branch only turns
        /// it false. Most refusals involve a branch-type target's Total point.
        /// </summary>
        public bool CheckConnectResultForPosition(DeviceVmPipe SourcePipe, PointModel devicePoint)
        {
            bool flag = true;
            DeviceVm TargetDevice = devicePoint.m_DeviceVm;
            switch(SourcePipe.m_CanvasPipeType)
            {
                // Default pipes accept every block except a VerticalPipe whose type is MainPipe or
                // AllocatedOutdoor.
                case CanvasPipeType.Default:
                    switch (TargetDevice.m_BlockType)
                    {
                        case BlockType.VerticalPipe:
                            if (TargetDevice.m_IndoorOutdoorType == IndoorOutdoorType.MainPipe || TargetDevice.m_IndoorOutdoorType == IndoorOutdoorType.AllocatedOutdoor)
                                flag = false;
                            break;
                    }
                    break;
                // Indoor, Outdoor, BranchT4/T8 and ModeCvert targets pass at any point; block
                // types not listed are refused.
                case CanvasPipeType.Default_Branch_Total:
                    switch (TargetDevice.m_BlockType)
                    {
                        case BlockType.Indoor:
                            break;
                        case BlockType.Outdoor:
                            break;
                        case BlockType.VerticalPipe:
                            //배관의 MainPipe는 User에서는 연결이 불가하다.
                            if (TargetDevice.m_IndoorOutdoorType == IndoorOutdoorType.MainPipe ||
                                TargetDevice.m_IndoorOutdoorType == IndoorOutdoorType.AllocatedOutdoor)
                                flag = false;
                            break;
                        case BlockType.BranchY:
                            // A BranchY is refused only when the pipe would attach to its Total
                            // point and the device is of Indoor type.
                            if(devicePoint.PointPosition == PointPosition.Total)
                            {
                                if(devicePoint.m_DeviceVm.m_IndoorOutdoorType == IndoorOutdoorType.Indoor)
                                {
                                    flag = false;
                                }
                            }
                            break;
                        case BlockType.BranchT4:
                        case BlockType.BranchT8:
                        case BlockType.ModeCvert1:
                        case BlockType.ModeCvert2:
                        case BlockType.ModeCvert4:
                        case BlockType.ModeCvert8:
                            break;
                        default:
                            flag = false;
                            break;
                    }
                    break;
                // Branch and ModeCvert targets are refused at their Total point, and a
                // VerticalPipe of Indoor type is refused.
                case CanvasPipeType.Default_Branch_Branch:
                    switch (TargetDevice.m_BlockType)
                    {
                        case BlockType.Indoor:
                            break;
                        case BlockType.Outdoor:
                            break;
                        case BlockType.VerticalPipe:
                            if (TargetDevice.m_IndoorOutdoorType == IndoorOutdoorType.Indoor)
                                flag = false;
                            break;
                        case BlockType.BranchY:
                        case BlockType.BranchT4:
                        case BlockType.BranchT8:
                        case BlockType.ModeCvert1:
                        case BlockType.ModeCvert2:
                        case BlockType.ModeCvert4:
                        case BlockType.ModeCvert8:
                            if (devicePoint.PointPosition == PointPosition.Total)
                                flag = false;
                            break;
                        default:
                            flag = false;
                            break;
                    }
                    break;
                // MainPipe pipes pass every target without further checks.
                case CanvasPipeType.MainPipe:
                    break;
                // An Indoor block passes, and a VerticalPipe passes unless it is of Indoor type.
                // Block types not listed fall to default and are refused.
                case CanvasPipeType.Outdoor_Outdoor:
                    switch (TargetDevice.m_BlockType)
                    {
                        case BlockType.Indoor:
                            break;
                        case BlockType.VerticalPipe:
                            if (TargetDevice.m_IndoorOutdoorType == IndoorOutdoorType.Indoor)
                                flag = false;
                            break;
                        case BlockType.BranchY:
                            // A BranchY of Indoor or Outdoor type is refused at its Total point;
                            // other IndoorOutdoorType values pass at any point.
                            switch(TargetDevice.m_IndoorOutdoorType)
                            {
                                case IndoorOutdoorType.Indoor:
                                    if (devicePoint.PointPosition == PointPosition.Total)
                                        flag = false;
                                    break;
                                case IndoorOutdoorType.Outdoor:
                                    if (devicePoint.PointPosition == PointPosition.Total)
                                        flag = false;
                                    break;
                            }
                            break;
                        case BlockType.BranchT4:
                        case BlockType.BranchT8:
                        case BlockType.ModeCvert1:
                        case BlockType.ModeCvert2:
                        case BlockType.ModeCvert4:
                        case BlockType.ModeCvert8:
                            if (devicePoint.PointPosition == PointPosition.Total)
                                flag = false;
                            break;
                        default:
                            flag = false;
                            break;
                    }
                    break;
                // Same rules as Outdoor_Outdoor.
                case CanvasPipeType.Outdoor_Branch_Total:
                    switch (TargetDevice.m_BlockType)
                    {
                        case BlockType.Indoor:
                            break;
                        case BlockType.VerticalPipe:
                            if (TargetDevice.m_IndoorOutdoorType == IndoorOutdoorType.Indoor)
                                flag = false;
                            break;
                        case BlockType.BranchY:
                            switch (TargetDevice.m_IndoorOutdoorType)
                            {
                                case IndoorOutdoorType.Indoor:
                                    if (devicePoint.PointPosition == PointPosition.Total)
                                        flag = false;
                                    break;
                                case IndoorOutdoorType.Outdoor:
                                    if (devicePoint.PointPosition == PointPosition.Total)
                                        flag = false;
                                    break;
                            }
                            break;
                        case BlockType.BranchT4:
                        case BlockType.BranchT8:
                        case BlockType.ModeCvert1:
                        case BlockType.ModeCvert2:
                        case BlockType.ModeCvert4:
                        case BlockType.ModeCvert8:
                            if (devicePoint.PointPosition == PointPosition.Total)
                                flag = false;
                            break;
                        default:
                            flag = false;
                            break;
                    }
                    break;
                // The strictest table: only an Outdoor block, or a BranchY of Outdoor or Default
                // type attached away from its Total point, is accepted.
                case CanvasPipeType.Outdoor_Branch_Branch:
                    switch (TargetDevice.m_BlockType)
                    {
                        case BlockType.Outdoor:
                            break;
                        case BlockType.BranchY:
                            switch (TargetDevice.m_IndoorOutdoorType)
                            {
                                case IndoorOutdoorType.Outdoor:
                                case IndoorOutdoorType.Default:
                                    if (devicePoint.PointPosition == PointPosition.Total)
                                        flag = false;
                                    break;
                                default:
                                    flag = false;
                                    break;
                            }
                            break;
                        default:
                            flag = false;
                            break;
                    }
                    break;
                // Mirror of the outdoor tables: an Outdoor block passes, a VerticalPipe of Outdoor
                // type is refused, and branch-type targets are refused at their Total point.
                case CanvasPipeType.Indoor_Indoor:
                    switch (TargetDevice.m_BlockType)
                    {
                        case BlockType.Outdoor:
                            break;
                        case BlockType.VerticalPipe:
                            if (TargetDevice.m_IndoorOutdoorType == IndoorOutdoorType.Outdoor)
                                flag = false;
                            break;
                        case BlockType.BranchY:
                            switch (TargetDevice.m_IndoorOutdoorType)
                            {
                                case IndoorOutdoorType.Indoor:
                                    if (devicePoint.PointPosition == PointPosition.Total)
                                        flag = false;
                                    break;
                                case IndoorOutdoorType.Outdoor:
                                    if (devicePoint.PointPosition == PointPosition.Total)
                                        flag = false;
                                    break;
                            }
                            break;
                        case BlockType.BranchT4:
                        case BlockType.BranchT8:
                        case BlockType.ModeCvert1:
                        case BlockType.ModeCvert2:
                        case BlockType.ModeCvert4:
                        case BlockType.ModeCvert8:
                            if (devicePoint.PointPosition == PointPosition.Total)
                                flag = false;
                            break;
                        default:
                            flag = false;
                            break;
                    }
                    break;
                // Same rules as Indoor_Indoor.
                case CanvasPipeType.Indoor_Branch_Total:
                    switch (TargetDevice.m_BlockType)
                    {
                        case BlockType.Outdoor:
                            break;
                        case BlockType.VerticalPipe:
                            if (TargetDevice.m_IndoorOutdoorType == IndoorOutdoorType.Outdoor)
                                flag = false;
                            break;
                        case BlockType.BranchY:
                            switch (TargetDevice.m_IndoorOutdoorType)
                            {
                                case IndoorOutdoorType.Indoor:
                                    if (devicePoint.PointPosition == PointPosition.Total)
                                        flag = false;
                                    break;
                                case IndoorOutdoorType.Outdoor:
                                    if (devicePoint.PointPosition == PointPosition.Total)
                                        flag = false;
                                    break;
                            }
                            break;
                        case BlockType.BranchT4:
                        case BlockType.BranchT8:
                        case BlockType.ModeCvert1:
                        case BlockType.ModeCvert2:
                        case BlockType.ModeCvert4:
                        case BlockType.ModeCvert8:
                            if (devicePoint.PointPosition == PointPosition.Total)
                                flag = false;
                            break;
                        default:
                            flag = false;
                            break;
                    }
                    break;
                // An Indoor block passes. A BranchY must be of Default or Indoor type and not
                // attached at its Total point.
                case CanvasPipeType.Indoor_Branch_Branch:
                    switch (TargetDevice.m_BlockType)
                    {
                        case BlockType.Indoor:
                            break;
                        case BlockType.VerticalPipe:
                            if (TargetDevice.m_IndoorOutdoorType == IndoorOutdoorType.Indoor)
                                flag = false;
                            break;
                        case BlockType.BranchY:
                            switch (TargetDevice.m_IndoorOutdoorType)
                            {
                                case IndoorOutdoorType.Default:
                                case IndoorOutdoorType.Indoor:
                                    if (devicePoint.PointPosition == PointPosition.Total)
                                        flag = false;
                                    break;
                                default:
                                    flag = false;
                                    break;
                            }
                            break;
                        case BlockType.BranchT4:
                        case BlockType.BranchT8:
                        case BlockType.ModeCvert1:
                        case BlockType.ModeCvert2:
                        case BlockType.ModeCvert4:
                        case BlockType.ModeCvert8:
                            if (devicePoint.PointPosition == PointPosition.Total)
                                flag = false;
                            break;
                        default:
                            flag = false;
                            break;
                    }
                    break;
                // The ModeCvert pipe types and any pipe type not listed are always refused.
                case CanvasPipeType.Indoor_ModeCvert_Total:
                case CanvasPipeType.Indoor_ModeCvert_Branch:
                case CanvasPipeType.Indoor_ModeCvert_Series:
                default:
                    flag = false;
                    break;
            }

            return flag;
        }

        /// <summary>
        /// Links one side only: it sets this point's partner to pm and locks this point. Connect
        /// calls it on both sides.
        /// </summary>
        private void PointConnect(PointModel pm)
        {
            IsPointConnected = true;
            m_ConnectedPoint = pm;
            PointStatus = PointStatus.IsLock;
        }

        /// <summary>
        /// The partner is freed first, then this point. Calling it on an unconnected point still
        /// resets this point to free and raises MovePoint.
        /// </summary>
        public void DisConnect()
        {
            if (m_ConnectedPoint != null)
            {
                m_ConnectedPoint.PointDisConnect();
            }
            PointDisConnect();
        }

        private void PointDisConnect()
        {
            IsPointConnected = false;
            m_ConnectedPoint = null;
            PointStatus = PointStatus.IsFree;
            // IsOnlyDrawLine is passed as true here, and nowhere else in this class.
            MovePoint?.Invoke(this, true);
        }

        /// <summary>Copy</summary>
        public PointModel Copy()
        {
            // Coordinates and status only, via the copy constructor; the copy is not connected and
            // has no virtual copy.
            PointModel Copy = new PointModel(this); ;
            return Copy;
        }

        public delegate void ConnectionChangedDelegate(PointModel oldItem, PointModel newItem);
        /// <summary>
        /// IsOnlyDrawLine defaults to false for every raise of MovePoint except the one in
        /// PointDisConnect.
        /// </summary>
        public delegate void MovePointDelegate(PointModel movePt, bool IsOnlyDrawLine = false);
        public delegate void PointPositionChangedDelegate();
    }
}
