/*
 * Models a four-way branch fitting on the canvas as five connection points: one Total point and
 * four branch points, each bound to the same device view model. Register wires every point's
 * PropertyChanged and the base PointStatusChanged event into this class, so a point that becomes
 * connected or disconnected is hidden and locked, or shown and freed. The show-connectors and
 * hit-test flags are pushed only onto points still in the IsFree state, which keeps connected
 * points hidden. Dragging moves each point together with whatever point it is attached to.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using VRFSelectionCanvas.Enum;

namespace VRFSelectionCanvas.Model
{
    [Serializable]
    public class BranchT4ConnectorModel : ConnectorModel
    {
        /// <summary>
        /// The five endpoints; Total is the single upstream side and Branch1 to Branch4 are the
        /// downstream sides.
        /// </summary>
        private PointModel total;
        private PointModel branch1;
        private PointModel branch2;
        private PointModel branch3;
        private PointModel branch4;

        private bool isSelected;
        private bool isMouseOvered;
        /// <summary>
        /// Both default to true, so a new fitting shows its free points and accepts hits until told
        /// otherwise.
        /// </summary>
        private bool isShowConnectors = true;
        private bool isHitTestVisible = true;

        /// <summary>
        /// Points are created before Register runs, because Register subscribes to events on these
        /// instances.
        /// </summary>
        public BranchT4ConnectorModel(DeviceVmBranchT4 deviceVm) : base(deviceVm)
        {
            m_BlockType=BlockType.BranchT4;
            total=new PointModel(m_DeviceVm,PointPosition.Total);
            branch1=new PointModel(m_DeviceVm,PointPosition.Branch1);
            branch2=new PointModel(m_DeviceVm,PointPosition.Branch2);
            branch3=new PointModel(m_DeviceVm,PointPosition.Branch3);
            branch4=new PointModel(m_DeviceVm,PointPosition.Branch4);
            Register();
        }
        /// <summary>
        /// Runs after deserialization so the restored point instances get the same handlers the
        /// constructor attaches.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
        internal void OnDeserializingMethod(System.Runtime.Serialization.StreamingContext Context)
        {
            Register();
        }
        /// <summary>
        /// Subscribes to the point objects held at call time; a point later assigned through a
        /// connector setter is not subscribed.
        /// </summary>
        private void Register()
        {
            TotalConnector.PropertyChanged += Connector_PropertyChanged;
            Branch1Connector.PropertyChanged += Connector_PropertyChanged;
            Branch2Connector.PropertyChanged += Connector_PropertyChanged;
            Branch3Connector.PropertyChanged += Connector_PropertyChanged;
            Branch4Connector.PropertyChanged += Connector_PropertyChanged;
            PointStatusChanged += ConnectorModel_PointStatusChanged;
        }
        /// <summary>
        /// The setter only swaps the field and attaches no handlers to the new point.
        /// </summary>
        public PointModel TotalConnector
        {
            get
            {
                return total;
            }
            set
            {
                total=value;
            }
        }
        public PointModel Branch1Connector
        {
            get
            {
                return branch1;
            }
            set
            {
                branch1=value;
            }
        }
        public PointModel Branch2Connector
        {
            get
            {
                return branch2;
            }
            set
            {
                branch2=value;
            }
        }
        public PointModel Branch3Connector
        {
            get
            {
                return branch3;
            }
            set
            {
                branch3=value;
            }
        }
        public PointModel Branch4Connector
        {
            get
            {
                return branch4;
            }
            set
            {
                branch4=value;
            }
        }
        public bool IsSelected
        {
            get
            {
                return isSelected;
            }

            set
            {
                UpdateProperty(ref isSelected,value);
            }
        }
        public bool IsMouseOvered
        {
            get
            {
                return isMouseOvered;
            }

            set
            {
                UpdateProperty(ref isMouseOvered,value);
            }
        }
        public bool IsHitTestVisible
        {
            get
            {
                return isHitTestVisible;
            }

            set
            {
                UpdateProperty(ref isHitTestVisible,value);
            }
        }
        public bool IsShowConnectors
        {
            get
            {
                return isShowConnectors;
            }

            set
            {
                UpdateProperty(ref isShowConnectors,value);
            }
        }

        /// <summary>
        /// Reacts only to the "IsPointConnected" property and passes the sending point's own
        /// position, so only that one point is hidden or shown.
        /// </summary>
        private void Connector_PropertyChanged(object sender,PropertyChangedEventArgs e)
        {
            var eventSender=sender as PointModel;
            if(eventSender!=null&&e.PropertyName=="IsPointConnected")
            {
                PointsVisRule(eventSender.IsPointConnected,eventSender.PointPosition);
            }
        }

        /// <summary>
        /// Copies one status onto all five points, overwriting any IsLock that PointsVisRule set on
        /// connected points.
        /// </summary>
        private void ConnectorModel_PointStatusChanged(PointStatus sender)
        {
            TotalConnector.PointStatus=sender;
            Branch1Connector.PointStatus=sender;
            Branch2Connector.PointStatus=sender;
            Branch3Connector.PointStatus=sender;
            Branch4Connector.PointStatus=sender;
        }

        /// <summary>
        /// With the default position, PointsVisRule matches the DefaultPosition case and changes no
        /// point, so in effect only IsSelected changes.
        /// </summary>
        public void DeviceSelectStatusChange(bool status)
        {
            IsSelected=status;
            PointsVisRule(false);
        }
        /// <summary>
        /// As with selection, the call to PointsVisRule leaves every point untouched; only
        /// IsMouseOvered changes.
        /// </summary>
        public void IsMouseOverChange(bool status)
        {
            IsMouseOvered=status;
            PointsVisRule(false);
        }
        public void IsShowConnectorsChange(bool status)
        {
            IsShowConnectors=status;
            IsShowConnectorStatus();
        }
        /// <summary>
        /// Only free points follow the flag; for example, if Branch2 is connected and locked,
        /// switching IsShowConnectors to true leaves Branch2 hidden.
        /// </summary>
        private void IsShowConnectorStatus()
        {
            if(TotalConnector.PointStatus==PointStatus.IsFree)
                TotalConnector.IsVisibility=IsShowConnectors;
            if(Branch1Connector.PointStatus==PointStatus.IsFree)
                Branch1Connector.IsVisibility=IsShowConnectors;
            if(Branch2Connector.PointStatus==PointStatus.IsFree)
                Branch2Connector.IsVisibility=IsShowConnectors;
            if(Branch3Connector.PointStatus==PointStatus.IsFree)
                Branch3Connector.IsVisibility=IsShowConnectors;
            if(Branch4Connector.PointStatus==PointStatus.IsFree)
                Branch4Connector.IsVisibility=IsShowConnectors;
        }
        public void IsHitableLayerChange(bool status)
        {
            IsHitTestVisible=status;
            IsHitableLayerStatus();
        }
        /// <summary>
        /// Same rule as visibility: locked points keep their current hit-test setting, and only
        /// IsFree points take the new value.
        /// </summary>
        private void IsHitableLayerStatus()
        {
            if(TotalConnector.PointStatus==PointStatus.IsFree)
                TotalConnector.IsHitTestVisible=IsHitTestVisible;
            if(Branch1Connector.PointStatus==PointStatus.IsFree)
                Branch1Connector.IsHitTestVisible=IsHitTestVisible;
            if(Branch2Connector.PointStatus==PointStatus.IsFree)
                Branch2Connector.IsHitTestVisible=IsHitTestVisible;
            if(Branch3Connector.PointStatus==PointStatus.IsFree)
                Branch3Connector.IsHitTestVisible=IsHitTestVisible;
            if(Branch4Connector.PointStatus==PointStatus.IsFree)
                Branch4Connector.IsHitTestVisible=IsHitTestVisible;
        }
        /// <summary>
        /// Connecting hides a point and marks it IsLock; disconnecting shows it and marks it
        /// IsFree, which is the state the show and hit-test passes look for.
        /// </summary>
        private void PointsVisRule(bool isConnect,PointPosition position = PointPosition.DefaultPosition)
        {
            // While connectors are hidden nothing changes, so a point connected in that time keeps
            // its earlier status and visibility.
            if(IsShowConnectors)
            {
                if(isConnect)
                {
                    switch(position)
                    {
                    case PointPosition.Total:
                        TotalConnector.IsVisibility=false;
                        TotalConnector.PointStatus=PointStatus.IsLock;
                        break;
                    case PointPosition.Branch1:
                        Branch1Connector.IsVisibility=false;
                        Branch1Connector.PointStatus=PointStatus.IsLock;
                        break;
                    case PointPosition.Branch2:
                        Branch2Connector.IsVisibility=false;
                        Branch2Connector.PointStatus=PointStatus.IsLock;
                        break;
                    case PointPosition.Branch3:
                        Branch3Connector.IsVisibility=false;
                        Branch3Connector.PointStatus=PointStatus.IsLock;
                        break;
                    case PointPosition.Branch4:
                        Branch4Connector.IsVisibility=false;
                        Branch4Connector.PointStatus=PointStatus.IsLock;
                        break;
                    // DefaultPosition names no point, so the call has no effect.
                    case PointPosition.DefaultPosition:
                        break;
                    }
                }
                else
                {
                    switch(position)
                    {
                    case PointPosition.Total:
                        TotalConnector.IsVisibility=true;
                        TotalConnector.PointStatus=PointStatus.IsFree;
                        break;
                    case PointPosition.Branch1:
                        Branch1Connector.IsVisibility=true;
                        Branch1Connector.PointStatus=PointStatus.IsFree;
                        break;
                    case PointPosition.Branch2:
                        Branch2Connector.IsVisibility=true;
                        Branch2Connector.PointStatus=PointStatus.IsFree;
                        break;
                    case PointPosition.Branch3:
                        Branch3Connector.IsVisibility=true;
                        Branch3Connector.PointStatus=PointStatus.IsFree;
                        break;
                    case PointPosition.Branch4:
                        Branch4Connector.IsVisibility=true;
                        Branch4Connector.PointStatus=PointStatus.IsFree;
                        break;
                    case PointPosition.DefaultPosition:
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Only Total counts as upstream; the four branch points are never returned here.
        /// </summary>
        public override List<PointModel> GetUpstreamPointModelList()
        {
            List<PointModel> list=new List<PointModel>();
            list.Add(TotalConnector);
            return list;
        }
        /// <summary>
        /// The position argument is ignored; every request yields the Total point.
        /// </summary>
        public override PointModel GetUpstreamPointModel(PointPosition position)
        {
            return TotalConnector;
        }

        /// <summary>
        /// Always true for this fitting.
        /// </summary>
        public override bool GetResultOfMoreThanTwoConnection()
        {
            return true;
        }

        /// <summary>
        /// A named position disconnects just that point; DefaultPosition or any other value falls
        /// through to disconnecting all five.
        /// </summary>
        public override void DisConnect(PointPosition pointPosition = PointPosition.DefaultPosition)
        {
            switch(pointPosition)
            {
            case PointPosition.Total:
                TotalConnector.DisConnect();
                break;
            case PointPosition.Branch1:
                Branch1Connector.DisConnect();
                break;
            case PointPosition.Branch2:
                Branch2Connector.DisConnect();
                break;
            case PointPosition.Branch3:
                Branch3Connector.DisConnect();
                break;
            case PointPosition.Branch4:
                Branch4Connector.DisConnect();
                break;
            // Reached by the parameter's default, so DisConnect() with no argument detaches the
            // whole fitting.
            default:
                TotalConnector.DisConnect();
                Branch1Connector.DisConnect();
                Branch2Connector.DisConnect();
                Branch3Connector.DisConnect();
                Branch4Connector.DisConnect();
                break;
            }
        }

        /// <summary>
        /// Each point and its attached partner move by the same dx, dy, so connected endpoints stay
        /// together while the fitting is dragged; points with no partner move alone.
        /// </summary>
        public override void MoveConnectPoint(double dx,double dy)
        {
            TotalConnector.DragMovePoint(dx,dy);
            if(TotalConnector.m_ConnectedPoint!=null)
            {
                TotalConnector.m_ConnectedPoint.DragMovePoint(dx,dy);
            }
            Branch1Connector.DragMovePoint(dx,dy);
            if(Branch1Connector.m_ConnectedPoint!=null)
            {
                Branch1Connector.m_ConnectedPoint.DragMovePoint(dx,dy);
            }
            Branch2Connector.DragMovePoint(dx,dy);
            if(Branch2Connector.m_ConnectedPoint!=null)
            {
                Branch2Connector.m_ConnectedPoint.DragMovePoint(dx,dy);
            }
            Branch3Connector.DragMovePoint(dx,dy);
            if(Branch3Connector.m_ConnectedPoint!=null)
            {
                Branch3Connector.m_ConnectedPoint.DragMovePoint(dx,dy);
            }
            Branch4Connector.DragMovePoint(dx,dy);
            if(Branch4Connector.m_ConnectedPoint!=null)
            {
                Branch4Connector.m_ConnectedPoint.DragMovePoint(dx,dy);
            }
        }
        /// <summary>
        /// True if any one of the five points reports IsPointConnected, for example only Branch3.
        /// </summary>
        public bool IsConnected()
        {
            if(TotalConnector.IsPointConnected||Branch1Connector.IsPointConnected||Branch2Connector.IsPointConnected||Branch3Connector.IsPointConnected||Branch4Connector.IsPointConnected)
            {
                return true;
            }
            else return false;
        }
    }
}
