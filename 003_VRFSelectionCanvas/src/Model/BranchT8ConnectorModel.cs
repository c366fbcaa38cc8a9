/*
 * Models a branch connector with one total point and eight branch points, and keeps each point's
 * visibility, hit-testability and lock status in step with its own connection state and with flags
 * set on the whole device. The constructor builds the nine PointModel instances, then Register
 * subscribes to every point's PropertyChanged and to the inherited PointStatusChanged event. The
 * same Register call runs again after deserialization. When a point reports a change to
 * IsPointConnected, PointsVisRule hides and locks that point, or shows and frees it. The public
 * *Change methods push selection, hover, show-connector and hit-test state down from the outer
 * layer, and dragging shifts all nine points and whatever each is joined to.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using VRFSelectionCanvas.Enum;

namespace VRFSelectionCanvas.Model
{
    /// <summary>
    /// Branch connector for the BranchT8 block type: nine connection points, one Total and Branch1
    /// to Branch8, all owned by this model and all bound to the same device view model.
    /// </summary>
    [System.Serializable()]
    public class BranchT8ConnectorModel : ConnectorModel
    {
        /// <summary>
        /// Builds all nine points before calling Register, so every point already exists when the
        /// handlers are attached.
        /// </summary>
        public BranchT8ConnectorModel(DeviceVmBranchT8 deviceVm)
            : base(deviceVm)
        {

            // Sets the inherited block-type field so the rest of the model can tell this connector
            // apart from other ConnectorModel subclasses.
            m_BlockType = Enum.BlockType.BranchT8;
            // Each point carries its PointPosition, and Connector_PropertyChanged later reads that
            // position back to decide which of the nine points PointsVisRule updates.
            total = new PointModel(m_DeviceVm, PointPosition.Total);
            branch1 = new PointModel(m_DeviceVm, PointPosition.Branch1);
            branch2 = new PointModel(m_DeviceVm, PointPosition.Branch2);
            branch3 = new PointModel(m_DeviceVm, PointPosition.Branch3);
            branch4 = new PointModel(m_DeviceVm, PointPosition.Branch4);
            branch5 = new PointModel(m_DeviceVm, PointPosition.Branch5);
            branch6 = new PointModel(m_DeviceVm, PointPosition.Branch6);
            branch7 = new PointModel(m_DeviceVm, PointPosition.Branch7);
            branch8 = new PointModel(m_DeviceVm, PointPosition.Branch8);

            #region prop
            // Register must come after the nine assignments above, because it dereferences each
            // connector property and would throw NullReferenceException on any point still
            // unassigned.
            Register();
            #endregion
        }

        /// <summary>
        /// Runs once the object has been deserialized and calls Register, so the rebuilt instance
        /// listens to its points and to PointStatusChanged just as a newly constructed one does.
        /// </summary>
        [OnDeserialized()]
        internal void OnDeserializingMethod(StreamingContext Context)
        {
            Register();
        }

        /// <summary>
        /// Attaches one handler to each of the nine points and one to PointStatusChanged. Each +=
        /// adds another subscription, so calling this twice on the same instance makes every
        /// handler run twice per event.
        /// </summary>
        private void Register()
        {
            TotalConnector.PropertyChanged += Connector_PropertyChanged;
            Branch1Connector.PropertyChanged += Connector_PropertyChanged;
            Branch2Connector.PropertyChanged += Connector_PropertyChanged;
            Branch3Connector.PropertyChanged += Connector_PropertyChanged;
            Branch4Connector.PropertyChanged += Connector_PropertyChanged;
            Branch5Connector.PropertyChanged += Connector_PropertyChanged;
            Branch6Connector.PropertyChanged += Connector_PropertyChanged;
            Branch7Connector.PropertyChanged += Connector_PropertyChanged;
            Branch8Connector.PropertyChanged += Connector_PropertyChanged;
            // PointStatusChanged is inherited. Its handler here broadcasts a single status to all
            // nine points at once.
            PointStatusChanged += ConnectorModel_PointStatusChanged;
        }

        #region attribute
        /// <summary>
        /// Backing field for the Total point. Assigning a new point through the setter does not
        /// subscribe to it, so only points that were present when Register ran raise
        /// Connector_PropertyChanged.
        /// </summary>
        private PointModel total;
        public PointModel TotalConnector
        {
            get { return total; }
            set { total = value; }
        }

        private PointModel branch1;
        public PointModel Branch1Connector
        {
            get { return branch1; }
            set { branch1 = value; }
        }

        private PointModel branch2;
        public PointModel Branch2Connector
        {
            get { return branch2; }
            set { branch2 = value; }
        }

        private PointModel branch3;
        public PointModel Branch3Connector
        {
            get { return branch3; }
            set { branch3 = value; }
        }

        private PointModel branch4;
        public PointModel Branch4Connector
        {
            get { return branch4; }
            set { branch4 = value; }
        }

        private PointModel branch5;
        public PointModel Branch5Connector
        {
            get { return branch5; }
            set { branch5 = value; }
        }

        private PointModel branch6;
        public PointModel Branch6Connector
        {
            get { return branch6; }
            set { branch6 = value; }
        }

        private PointModel branch7;
        public PointModel Branch7Connector
        {
            get { return branch7; }
            set { branch7 = value; }
        }

        private PointModel branch8;
        public PointModel Branch8Connector
        {
            get { return branch8; }
            set { branch8 = value; }
        }
        #endregion

        /// <summary>
        /// Selection flag, written through the inherited UpdateProperty helper together with its
        /// property name. The outer layer sets it through DeviceSelectStatusChange.
        /// </summary>
        private bool isSelected;
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                this.UpdateProperty(ref isSelected, value, "IsSelected");
            }
        }

        /// <summary>
        /// Hover flag, set only through IsMouseOverChange. No point-level state depends on it in
        /// this class.
        /// </summary>
        private bool isMouseOvered;
        public bool IsMouseOvered
        {
            get { return isMouseOvered; }
            set
            {
                this.UpdateProperty(ref isMouseOvered, value, "IsMouseOvered");
            }
        }

        /// <summary>
        /// Starts as true. IsHitableLayerStatus copies this value onto every point whose status is
        /// IsFree.
        /// </summary>
        private bool isHitTestVisible = true;
        public bool IsHitTestVisible
        {
            get { return isHitTestVisible; }
            set
            {
                this.UpdateProperty(ref isHitTestVisible, value, "IsHitTestVisible");
            }
        }

        /// <summary>
        /// Starts as true, which means PointsVisRule reacts to connection changes by default. While
        /// it is false, PointsVisRule changes nothing.
        /// </summary>
        private bool isShowConnectors = true;
        public bool IsShowConnectors
        {
            get { return isShowConnectors; }
            set
            {
                this.UpdateProperty(ref isShowConnectors, value, "IsShowConnectors");
            }
        }
        //When Point's property change, we do something.
        private void Connector_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Events from senders that are not a PointModel, and changes to any property other
            // than IsPointConnected, are ignored.
            var model = sender as PointModel;
            if (model != null && e.PropertyName == "IsPointConnected")
            {
                // For example, when Branch3 becomes connected, IsPointConnected goes true and
                // PointsVisRule(true, Branch3) runs, so Branch3 is hidden and marked IsLock while
                // the other eight points stay as they were.
                PointsVisRule(model.IsPointConnected, model.PointPosition);
            }
        }

        /// <summary>
        /// The parameter named sender is the new status value itself. Assigning it to all nine
        /// points overwrites any IsLock or IsFree status that PointsVisRule had set on a single
        /// point.
        /// </summary>
        private void ConnectorModel_PointStatusChanged(PointStatus sender)
        {
            TotalConnector.PointStatus = sender;
            Branch1Connector.PointStatus = sender;
            Branch2Connector.PointStatus = sender;
            Branch3Connector.PointStatus = sender;
            Branch4Connector.PointStatus = sender;
            Branch5Connector.PointStatus = sender;
            Branch6Connector.PointStatus = sender;
            Branch7Connector.PointStatus = sender;
            Branch8Connector.PointStatus = sender;
        }

        /// <summary>
        /// Provide external layer calls
        /// </summary>
        /// <param name="status"></param>
        public void DeviceSelectStatusChange(bool status)
        {
            // Records the selection before the point rule runs.
            IsSelected = status;
            // The call passes no position, so it defaults to DefaultPosition, whose case is empty.
            // No point changes, and in effect only IsSelected is updated.
            PointsVisRule(false);
        }

        /// <summary>
        /// Provide external layer calls
        /// </summary>
        /// <param name="status"></param>
        public void IsMouseOverChange(bool status)
        {
            // Only stores the hover state. The points are left as they are.
            IsMouseOvered = status;
        }

        /// <summary>
        /// Provide external layer calls
        /// </summary>
        /// <param name="status"></param>
        public void IsShowConnectorsChange(bool status)
        {
            // The flag has to be stored first, because IsShowConnectorStatus reads
            // IsShowConnectors rather than the argument.
            IsShowConnectors = status;
            IsShowConnectorStatus();
        }
        /// <summary>
        /// Applies IsShowConnectors only to points whose status is IsFree; points with any other
        /// status, such as those locked by PointsVisRule, keep their current visibility. For
        /// example, hiding and then re-showing connectors hides and then shows only the free
        /// points, and a locked Branch2 stays hidden throughout.
        /// </summary>
        private void IsShowConnectorStatus()
        {
            if (TotalConnector.PointStatus == PointStatus.IsFree)
                TotalConnector.IsVisibility = IsShowConnectors;

            if (Branch1Connector.PointStatus == PointStatus.IsFree)
                Branch1Connector.IsVisibility = IsShowConnectors;

            if (Branch2Connector.PointStatus == PointStatus.IsFree)
                Branch2Connector.IsVisibility = IsShowConnectors;

            if (Branch3Connector.PointStatus == PointStatus.IsFree)
                Branch3Connector.IsVisibility = IsShowConnectors;

            if (Branch4Connector.PointStatus == PointStatus.IsFree)
                Branch4Connector.IsVisibility = IsShowConnectors;

            if (Branch5Connector.PointStatus == PointStatus.IsFree)
                Branch5Connector.IsVisibility = IsShowConnectors;

            if (Branch6Connector.PointStatus == PointStatus.IsFree)
                Branch6Connector.IsVisibility = IsShowConnectors;

            if (Branch7Connector.PointStatus == PointStatus.IsFree)
                Branch7Connector.IsVisibility = IsShowConnectors;

            if (Branch8Connector.PointStatus == PointStatus.IsFree)
                Branch8Connector.IsVisibility = IsShowConnectors;
        }

        /// <summary>
        /// Provide external layer calls
        /// </summary>
        /// <param name="status"></param>
        public void IsHitableLayerChange(bool status)
        {
            // Stored before the status pass for the same reason as IsShowConnectorsChange:
            // IsHitableLayerStatus reads the property.
            IsHitTestVisible = status;
            IsHitableLayerStatus();
        }

        /// <summary>
        /// Like IsShowConnectorStatus, this changes only points whose status is IsFree. Any other
        /// point keeps the hit-test value it already had.
        /// </summary>
        private void IsHitableLayerStatus()
        {
            if (TotalConnector.PointStatus == PointStatus.IsFree)
                TotalConnector.IsHitTestVisible = IsHitTestVisible;

            if (Branch1Connector.PointStatus == PointStatus.IsFree)
                Branch1Connector.IsHitTestVisible = IsHitTestVisible;

            if (Branch2Connector.PointStatus == PointStatus.IsFree)
                Branch2Connector.IsHitTestVisible = IsHitTestVisible;

            if (Branch3Connector.PointStatus == PointStatus.IsFree)
                Branch3Connector.IsHitTestVisible = IsHitTestVisible;

            if (Branch4Connector.PointStatus == PointStatus.IsFree)
                Branch4Connector.IsHitTestVisible = IsHitTestVisible;

            if (Branch5Connector.PointStatus == PointStatus.IsFree)
                Branch5Connector.IsHitTestVisible = IsHitTestVisible;

            if (Branch6Connector.PointStatus == PointStatus.IsFree)
                Branch6Connector.IsHitTestVisible = IsHitTestVisible;

            if (Branch7Connector.PointStatus == PointStatus.IsFree)
                Branch7Connector.IsHitTestVisible = IsHitTestVisible;

            if (Branch8Connector.PointStatus == PointStatus.IsFree)
                Branch8Connector.IsHitTestVisible = IsHitTestVisible;
        }

        /// <summary>
        /// Control the display and status of the pipe connection points according to the current pipe selection state
        /// </summary>
        private void PointsVisRule(bool isConnect, PointPosition position = PointPosition.DefaultPosition)
        {
            // The whole rule is skipped while connectors are hidden, so connection changes made
            // during that time update neither the visibility nor the status of any point.
            if (IsShowConnectors)
            {
                //if the segment is connected, will modify the display of the points
                if (isConnect)
                {
                    // Connected branch: the matching point is hidden and marked IsLock, which also
                    // excludes it from the later show and hit-test passes that act only on IsFree
                    // points.
                    switch (position)
                    {
                        case (PointPosition.Total):
                            {
                                TotalConnector.IsVisibility = false;
                                TotalConnector.PointStatus = PointStatus.IsLock;
                                break;
                            }
                        case (PointPosition.Branch1):
                            {
                                Branch1Connector.IsVisibility = false;
                                Branch1Connector.PointStatus = PointStatus.IsLock;
                                break;
                            }
                        case (PointPosition.Branch2):
                            {
                                Branch2Connector.IsVisibility = false;
                                Branch2Connector.PointStatus = PointStatus.IsLock;
                                break;
                            }
                        case (PointPosition.Branch3):
                            {
                                Branch3Connector.IsVisibility = false;
                                Branch3Connector.PointStatus = PointStatus.IsLock;
                                break;
                            }
                        case (PointPosition.Branch4):
                            {
                                Branch4Connector.IsVisibility = false;
                                Branch4Connector.PointStatus = PointStatus.IsLock;
                                break;
                            }
                        case (PointPosition.Branch5):
                            {
                                Branch5Connector.IsVisibility = false;
                                Branch5Connector.PointStatus = PointStatus.IsLock;
                                break;
                            }
                        case (PointPosition.Branch6):
                            {
                                Branch6Connector.IsVisibility = false;
                                Branch6Connector.PointStatus = PointStatus.IsLock;
                                break;
                            }
                        case (PointPosition.Branch7):
                            {
                                Branch7Connector.IsVisibility = false;
                                Branch7Connector.PointStatus = PointStatus.IsLock;
                                break;
                            }
                        case (PointPosition.Branch8):
                            {
                                Branch8Connector.IsVisibility = false;
                                Branch8Connector.PointStatus = PointStatus.IsLock;
                                break;
                            }
                        // DefaultPosition and the pipe and device positions below match one of the
                        // nine points of this connector, so they fall through with no effect. Any
                        // position not listed also leaves the switch with nothing done.
                        case (PointPosition.DefaultPosition):
                            {
                                break;
                            }
                        case (PointPosition.PipeEnd):
                            {
                                //do nothing
                                break;
                            }
                        case (PointPosition.PipeMiddle):
                            {
                                //do nothing
                                break;
                            }
                        case (PointPosition.DeviceVirtualDisplayPoint):
                            {
                                //do nothing
                                break;
                            }
                        case (PointPosition.DevicePoint):
                            {
                                //do nothing
                                break;
                            }
                        case (PointPosition.DeviceLeft):
                            {
                                //do nothing
                                break;
                            }
                        case (PointPosition.DeviceTop):
                            {
                                //do nothing
                                break;
                            }
                        case (PointPosition.DeviceBottom):
                            {
                                //do nothing
                                break;
                            }
                        case (PointPosition.DeviceCenter):
                            {
                                //do nothing
                                break;
                            }
                    }
                }
                else
                {
                    // Disconnected branch: the matching point is shown again and returned to
                    // IsFree, which makes it eligible once more for the show and hit-test passes.
                    switch (position)
                    {
                        case (PointPosition.Total):
                            {
                                TotalConnector.IsVisibility = true;
                                TotalConnector.PointStatus = PointStatus.IsFree;
                                break;
                            }
                        case (PointPosition.Branch1):
                            {
                                Branch1Connector.IsVisibility = true;
                                Branch1Connector.PointStatus = PointStatus.IsFree;
                                break;
                            }
                        case (PointPosition.Branch2):
                            {
                                Branch2Connector.IsVisibility = true;
                                Branch2Connector.PointStatus = PointStatus.IsFree;
                                break;
                            }
                        case (PointPosition.Branch3):
                            {
                                Branch3Connector.IsVisibility = true;
                                Branch3Connector.PointStatus = PointStatus.IsFree;
                                break;
                            }
                        case (PointPosition.Branch4):
                            {
                                Branch4Connector.IsVisibility = true;
                                Branch4Connector.PointStatus = PointStatus.IsFree;
                                break;
                            }
                        case (PointPosition.Branch5):
                            {
                                Branch5Connector.IsVisibility = true;
                                Branch5Connector.PointStatus = PointStatus.IsFree;
                                break;
                            }
                        case (PointPosition.Branch6):
                            {
                                Branch6Connector.IsVisibility = true;
                                Branch6Connector.PointStatus = PointStatus.IsFree;
                                break;
                            }
                        case (PointPosition.Branch7):
                            {
                                Branch7Connector.IsVisibility = true;
                                Branch7Connector.PointStatus = PointStatus.IsFree;
                                break;
                            }
                        case (PointPosition.Branch8):
                            {
                                Branch8Connector.IsVisibility = true;
                                Branch8Connector.PointStatus = PointStatus.IsFree;
                                break;
                            }
                        // As in the connected branch, non-branch positions and the DefaultPosition
                        // that DeviceSelectStatusChange passes change nothing.
                        case (PointPosition.DefaultPosition):
                            {
                                break;
                            }
                        case (PointPosition.PipeEnd):
                            {
                                //do nothing
                                break;
                            }
                        case (PointPosition.PipeMiddle):
                            {
                                //do nothing
                                break;
                            }
                        case (PointPosition.DeviceVirtualDisplayPoint):
                            {
                                //do nothing
                                break;
                            }
                        case (PointPosition.DevicePoint):
                            {
                                //do nothing
                                break;
                            }
                        case (PointPosition.DeviceLeft):
                            {
                                //do nothing
                                break;
                            }
                        case (PointPosition.DeviceTop):
                            {
                                //do nothing
                                break;
                            }
                        case (PointPosition.DeviceBottom):
                            {
                                //do nothing
                                break;
                            }
                        case (PointPosition.DeviceCenter):
                            {
                                //do nothing
                                break;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// The upstream list always holds exactly one entry, the Total point. The eight branch
        /// points are never included.
        /// </summary>
        public override List<PointModel> GetUpstreamPointModelList()
        {
            var pointModelList = new List<PointModel>();
            pointModelList.Add(TotalConnector);
            return pointModelList;
        }

        /// <summary>
        /// Returns TotalConnector for every position: the Total case and the fallback after the
        /// switch give the same point.
        /// </summary>
        public override PointModel GetUpstreamPointModel(PointPosition position)
        {
            switch (position)
            {
                case (PointPosition.Total):
                    {
                        return TotalConnector;
                    }
            }
            return TotalConnector;
        }

        /// <summary>
        /// Returns true unconditionally, whatever the state of the nine points.
        /// </summary>
        public override bool GetResultOfMoreThanTwoConnection()
        {
            return true;
        }

        /// <summary>
        /// A branch or Total position disconnects only that one point. Any other position,
        /// including the default when no argument is given, reaches the default case and
        /// disconnects all nine. For example, DisConnect(Branch5) touches only Branch5, while
        /// DisConnect() touches every point.
        /// </summary>
        public override void DisConnect(PointPosition pointPosition = PointPosition.DefaultPosition)
        {
            switch (pointPosition)
            {
                case (PointPosition.Total):
                    {
                        TotalConnector.DisConnect();
                        break;
                    }
                case (PointPosition.Branch1):
                    {
                        Branch1Connector.DisConnect();
                        break;
                    }
                case (PointPosition.Branch2):
                    {
                        Branch2Connector.DisConnect();
                        break;
                    }
                case (PointPosition.Branch3):
                    {
                        Branch3Connector.DisConnect();
                        break;
                    }
                case (PointPosition.Branch4):
                    {
                        Branch4Connector.DisConnect();
                        break;
                    }
                case (PointPosition.Branch5):
                    {
                        Branch5Connector.DisConnect();
                        break;
                    }
                case (PointPosition.Branch6):
                    {
                        Branch6Connector.DisConnect();
                        break;
                    }
                case (PointPosition.Branch7):
                    {
                        Branch7Connector.DisConnect();
                        break;
                    }
                case (PointPosition.Branch8):
                    {
                        Branch8Connector.DisConnect();
                        break;
                    }
                // Catch-all case: a bare DisConnect() call, or any non-branch position, detaches
                // every point of this connector.
                default:
                    {
                        TotalConnector.DisConnect();
                        Branch1Connector.DisConnect();
                        Branch2Connector.DisConnect();
                        Branch3Connector.DisConnect();
                        Branch4Connector.DisConnect();
                        Branch5Connector.DisConnect();
                        Branch6Connector.DisConnect();
                        Branch7Connector.DisConnect();
                        Branch8Connector.DisConnect();
                        break;
                    }
            }
        }

        /// <summary>
        /// Shifts each point by the same offset, together with the point it is connected to, so
        /// that attached ends follow the device. For example, with dx = 5 and dy = -2, the Total
        /// point and its connected partner both move 5 along x and -2 along y.
        /// </summary>
        public override void MoveConnectPoint(double dx, double dy)
        {
            TotalConnector.DragMovePoint(dx, dy);
            // A point with no partner has a null m_ConnectedPoint, so only the point itself is
            // moved.
            if (TotalConnector.m_ConnectedPoint != null)
            {
                TotalConnector.m_ConnectedPoint.DragMovePoint(dx, dy);
            }

            Branch1Connector.DragMovePoint(dx, dy);
            if (Branch1Connector.m_ConnectedPoint != null)
            {
                Branch1Connector.m_ConnectedPoint.DragMovePoint(dx, dy);
            }

            Branch2Connector.DragMovePoint(dx, dy);
            if (Branch2Connector.m_ConnectedPoint != null)
            {
                Branch2Connector.m_ConnectedPoint.DragMovePoint(dx, dy);
            }

            Branch3Connector.DragMovePoint(dx, dy);
            if (Branch3Connector.m_ConnectedPoint != null)
            {
                Branch3Connector.m_ConnectedPoint.DragMovePoint(dx, dy);
            }

            Branch4Connector.DragMovePoint(dx, dy);
            if (Branch4Connector.m_ConnectedPoint != null)
            {
                Branch4Connector.m_ConnectedPoint.DragMovePoint(dx, dy);
            }

            Branch5Connector.DragMovePoint(dx, dy);
            if (Branch5Connector.m_ConnectedPoint != null)
            {
                Branch5Connector.m_ConnectedPoint.DragMovePoint(dx, dy);
            }

            Branch6Connector.DragMovePoint(dx, dy);
            if (Branch6Connector.m_ConnectedPoint != null)
            {
                Branch6Connector.m_ConnectedPoint.DragMovePoint(dx, dy);
            }

            Branch7Connector.DragMovePoint(dx, dy);
            if (Branch7Connector.m_ConnectedPoint != null)
            {
                Branch7Connector.m_ConnectedPoint.DragMovePoint(dx, dy);
            }

            Branch8Connector.DragMovePoint(dx, dy);
            if (Branch8Connector.m_ConnectedPoint != null)
            {
                Branch8Connector.m_ConnectedPoint.DragMovePoint(dx, dy);
            }
        }

        /// <summary>
        /// Returns true as soon as any one of the nine points reports IsPointConnected, and false
        /// only when all nine report that they are unconnected.
        /// </summary>
        public bool IsConnected()
        {
            if (TotalConnector.IsPointConnected ||
                Branch1Connector.IsPointConnected ||
                Branch2Connector.IsPointConnected ||
                Branch3Connector.IsPointConnected ||
                Branch4Connector.IsPointConnected ||
                Branch5Connector.IsPointConnected ||
                Branch6Connector.IsPointConnected ||
                Branch7Connector.IsPointConnected ||
                Branch8Connector.IsPointConnected)
            {
                return true;
            }
            return false;
        }
    }
}
