/*
 * Models one floor's segment of a vertical trunk pipe as a node in a doubly linked chain
 * (m_FloorUp / m_FloorDown). From that chain it derives its connector status, its direction toward
 * the segment flagged as the outdoor floor, the vertical pipes it shares with each neighbour, an
 * optional Y branch, and a merged pipe that joins it to the horizontal run. InitVerticalPipeStatus
 * runs these derivations in a fixed order when a project loads, and UpdateConnectDeviceAndPipe
 * attaches a floor pipe and rebuilds the merge. Many methods write straight into a neighbour's
 * properties, and every setter goes through UpdateProper; four of them also raise a change event
 * before storing.
 */
using System;
using System.Collections.Generic;
using VRFModel.Common;
using VRFModel.Canvas;

using VRFProject.Piping.PipingComponent;


using VRFSelectionCanvas.Enum;
using VRFModel.Enum;
using VRFCommon.Units;
using VRFProject.Piping.PipingComponent.Device;
using VRFSelectionCanvas.Model;

namespace VRFProject.OutdoorUnit
{
    /// <summary>
    /// 垂直干管对象
    /// </summary>
    [Serializable]
    public class VerticalPipe : BaseModel
    {
        /// <summary>
        /// 室外方向
        /// </summary>
        private OutdoorDirection _OutdoorDirection;
        /// <summary>
        /// The direction along the chain toward the segment flagged as the outdoor floor.
        /// FindOutdoor and the two Set...OutdoorDirection cascades write it. The pipe-building,
        /// device-lookup and Y-branch methods read it to decide which side of this segment is
        /// upstream.
        /// </summary>
        public OutdoorDirection m_OutdoorDirection
        {
            get { return _OutdoorDirection; }
            set { UpdateProper(ref _OutdoorDirection, value); }
        }

        /// <summary>
        /// 干管状态，是否有连接楼层
        /// </summary>
        private VerticalPipeType _ConnectorStatus;
        /// <summary>
        /// Only UpdateFloorRelationship derives this value, from which neighbour links are set.
        /// UpdatePipeUpDownRelationship, UpdateConnectDeviceAndPipe and both device lookups branch
        /// on it, so it has to be refreshed after m_FloorUp or m_FloorDown changes.
        /// </summary>
        public VerticalPipeType m_ConnectorStatus
        {
            get { return _ConnectorStatus; }
            set { UpdateProper(ref _ConnectorStatus, value); }
        }

        /// <summary>
        /// 垂直管名称
        /// </summary>
        private string _Name = string.Empty;
        public string m_Name
        {
            get { return _Name; }
            set { UpdateProper(ref _Name, value); }
        }


        /// <summary>
        /// 上垂直设备管
        /// </summary>
        private CuPipe _PipeUp;
        /// <summary>
        /// The field: target puts NonSerialized on the event's backing delegate field. Handlers are
        /// therefore not written out with the object, and after deserialization the event is null
        /// until something subscribes again.
        /// </summary>
        [field: NonSerialized]
        public event PipeChangedDelegate UpDownPipeChangedEvent;
        public delegate void PipeChangedDelegate(CuPipe oldPipe, CuPipe newPipe);
        /// <summary>
        /// The pipe between this segment and the one above. InitPipeUp also stores it as the upper
        /// neighbour's m_PipeDown, so both segments point at the same pipe.
        /// </summary>
        public CuPipe m_PipeUp
        {
            get { return _PipeUp; }
            set 
            {
                // The event fires before UpdateProper stores the value, so a handler still reads
                // the old pipe from the property. It fires even when the new value equals the old
                // one.
                if (this.UpDownPipeChangedEvent != null)
                {
                    UpDownPipeChangedEvent(_PipeUp, value);
                }
                UpdateProper(ref _PipeUp, value);
            }
        }

        /// <summary>
        /// 当前垂直管对象
        /// </summary>
        private CuPipe _PipeCurrent;
        /// <summary>
        /// The pipe on this floor that joins the segment to equipment. Within this class only
        /// UpdateConnectDeviceAndPipe assigns it. It is the first piece of every merged
        /// m_ConnectPipe.
        /// </summary>
        public CuPipe m_PipeCurrent
        {
            get { return _PipeCurrent; }
            set { UpdateProper(ref _PipeCurrent, value); }
        }

        /// <summary>
        /// 下垂直设备管
        /// </summary>
        private CuPipe _PipeDown;
        public CuPipe m_PipeDown
        {
            get { return _PipeDown; }
            set 
            {
                if (this.UpDownPipeChangedEvent != null)
                {
                    UpDownPipeChangedEvent(_PipeDown, value);
                }
                UpdateProper(ref _PipeDown, value); 
            }
        }

        /// <summary>
        /// 上垂直设备管长度，如果无连接楼层，值为0
        /// </summary>
        private Length _LengthUp;
        /// <summary>
        /// UpdatePipeUpLength writes this length into the upper pipe's data and into the upper
        /// neighbour's m_LengthDown. SetPipeData copies its CalcValue into the pipe's m_douLength
        /// when the pipe is built.
        /// </summary>
        public Length m_LengthUp
        {
            get { return _LengthUp; }
            set { UpdateProper(ref _LengthUp, value); }
        }

        /// <summary>
        /// 下垂直设备管长度，如果无连接楼层，值为0
        /// </summary>
        private Length _LengthDown;
        public Length m_LengthDown
        {
            get { return _LengthDown; }
            set { UpdateProper(ref _LengthDown, value); }
        }

        /// <summary>
        /// 是否是首层干管（室外）
        /// </summary>
        private OutdoorFloorVerticalPipeType _OutdoorFloorVerticalPipeType;
        /// <summary>
        /// UpdataVerticalPipeIsConnectToODU sets YES for the segment on the system floor, NO for
        /// other segments, and Default when the system floor equals the guid passed as not
        /// connected. FindOutdoor reads it first to decide how to set the direction.
        /// </summary>
        public OutdoorFloorVerticalPipeType m_OutdoorFloorVerticalPipeType
        {
            get { return _OutdoorFloorVerticalPipeType; }
            set { UpdateProper(ref _OutdoorFloorVerticalPipeType, value); }
        }

        /// <summary>
        /// 上层干管对象
        /// </summary>
        private VerticalPipe _FloorUp;
        /// <summary>
        /// With m_FloorDown this forms the floor-to-floor chain. Methods here write through this
        /// link into the neighbour's m_PipeDown, m_LengthDown, m_ConnectPipe and
        /// m_OutdoorDirection, so the neighbour must link back for the two sides to stay
        /// consistent.
        /// </summary>
        public VerticalPipe m_FloorUp
        {
            get { return _FloorUp; }
            set { UpdateProper(ref _FloorUp, value); }
        }

        /// <summary>
        /// 当前楼层对象
        /// </summary>
        private BuildFloor _FloorCurrent;
        public BuildFloor m_FloorCurrent
        {
            get { return _FloorCurrent; }
            set { UpdateProper(ref _FloorCurrent, value); }
        }

        /// <summary>
        /// 下层干管对象
        /// </summary>
        private VerticalPipe _FloorDown;
        public VerticalPipe m_FloorDown
        {
            get { return _FloorDown; }
            set { UpdateProper(ref _FloorDown, value); }
        }

        /// <summary>
        /// Both lengths are created here so the length-sync and pipe-building methods can read
        /// CalcValue on a fresh object. Device data is stored only when passed. InitBranchY and
        /// SetPipeData later hand m_DeviceData to the fittings they create.
        /// </summary>
        public VerticalPipe(BuildFloor floor, DeviceData data = null)
        {
            this.m_FloorCurrent = floor;
            this.m_LengthUp = new Length();
            this.m_LengthDown = new Length();
            if (data != null)
            {
                this.m_DeviceData = data;
            }
        }

        /// <summary>
        /// 设备参数数据属性
        /// </summary>
        private DeviceData _DeviceData;
        public DeviceData m_DeviceData
        {
            get { return _DeviceData; }
            set { UpdateProper(ref _DeviceData, value); }
        }

        /// <summary>
        /// Y型分歧管
        /// </summary>
        private BranchY _branchY;
        [field: NonSerialized]
        public event BranchYChangedDelegate BranchYChangedEvent;
        public delegate void BranchYChangedDelegate(BranchY oldBranchY, BranchY newBranchY);
        /// <summary>
        /// InitVerticalPipeStatus creates this for a segment with neighbours on both sides and
        /// removes it otherwise. GetConnectNextDev and GetConnectUpstreamDev return it for that
        /// status. BranchYChangedEvent fires with the old and new fitting before the value is
        /// stored.
        /// </summary>
        public BranchY m_BranchY
        {
            get { return _branchY; }
            set 
            {
                if (this.BranchYChangedEvent != null)
                {
                    this.BranchYChangedEvent(this._branchY, value);
                }
                UpdateProper(ref _branchY, value); 
            }
        }

        /// <summary>
        /// Y型分歧管上游管
        /// </summary>
        private CuPipe _BranchYUpstreamPipe;
        /// <summary>
        /// Chosen by UpdateBranchYUpstreamPipe from the outdoor direction and, on the outdoor
        /// segment, from the connector status. It becomes null when the direction is Default.
        /// </summary>
        public CuPipe m_BranchYUpstreamPipe
        {
            get { return _BranchYUpstreamPipe; }
            set { UpdateProper(ref _BranchYUpstreamPipe, value); }
        }

        /// <summary>
        /// Y型分歧方向
        /// </summary>
        private PointPosition _BranchYPointPosition;
        public PointPosition m_BranchYPointPosition
        {
            get { return _BranchYPointPosition; }
            set { UpdateProper(ref _BranchYPointPosition, value); }
        }

        /// <summary>
        /// 垂直干管最终连接的水平干管
        /// </summary>
        private CuPipe _ConnectPipe;
        /// <summary>
        /// The setter first calls ClearConnectNextPipe, which untags the previous merged pipe and
        /// every listed piece tagged with this segment, then empties m_ConnectPipeList. It then
        /// raises UpDownPipeChangedEvent and only then stores, so any assignment discards the old
        /// merge list.
        /// </summary>
        public CuPipe m_ConnectPipe
        {
            get { return _ConnectPipe; }
            set
            {
                this.ClearConnectNextPipe();
                if (this.UpDownPipeChangedEvent != null)
                {
                    UpDownPipeChangedEvent(_ConnectPipe, value);
                }
                UpdateProper(ref _ConnectPipe, value);
            }
        }

        /// <summary>
        /// Holds the pieces merged into m_ConnectPipe, in the order current floor pipe, vertical
        /// pipe, neighbour's horizontal pipe. The getter turns a null assigned through the setter
        /// back into an empty list, so it never returns null.
        /// </summary>
        private List<CuPipe> _ConnectPipeList = new List<CuPipe>();
        /// <summary>
        /// 垂直干管最终连接的水平干管，用于存在Y型分歧管情况时
        /// </summary>
        public List<CuPipe> m_ConnectPipeList
        {
            get
            {
                if (this._ConnectPipeList == null)
                {
                    this._ConnectPipeList = new List<CuPipe>();
                }
                return _ConnectPipeList;
            }
            set { UpdateProper(ref _ConnectPipeList, value); }
        }

        /// <summary>
        /// 垂直干管-下游设备
        /// </summary>
        private BaseConnDev _ConnectNextDev;
        /// <summary>
        /// UpdateConnectDeviceAndPipe fills this and m_ConnectUpStreamDev. Which of the two comes
        /// straight from the current pipe and which from the neighbour lookup depends on
        /// m_OutdoorDirection.
        /// </summary>
        public BaseConnDev m_ConnectNextDev
        {
            get { return _ConnectNextDev; }
            set { UpdateProper(ref _ConnectNextDev, value); }
        }

        /// <summary>
        /// 垂直干管-上游设备
        /// </summary>
        private BaseConnDev _ConnectUpStreamDev;
        public BaseConnDev m_ConnectUpStreamDev
        {
            get { return _ConnectUpStreamDev; }
            set { UpdateProper(ref _ConnectUpStreamDev, value); }
        }

        /// <summary>
        /// 垂直干管与水平干管的分歧方式
        /// </summary>
        private VerticalPipeBranchDirection _VerticalPipeBranchDirection;
        /// <summary>
        /// Matters for the outdoor segment with neighbours on both sides. It picks which vertical
        /// pipe goes on Y-branch outlet 1: Up puts m_PipeUp there and Down puts m_PipeDown there.
        /// Default clears the outlet assignment.
        /// </summary>
        public VerticalPipeBranchDirection m_VerticalPipeBranchDirection
        {
            get { return _VerticalPipeBranchDirection; }
            set { UpdateProper(ref _VerticalPipeBranchDirection, value); }
        }

        #region functions

        public void UpdateFloorRelationship()
        {

            // With exactly one neighbour, only one of the two inner checks can match. For example,
            // a segment with only m_FloorUp set gets Up, and one with only m_FloorDown set gets
            // Down.
            if (m_FloorDown != null && m_FloorUp != null)
            {
                m_ConnectorStatus = VerticalPipeType.UpAndDown;
            }
            else if (m_FloorDown != null || m_FloorUp != null)
            {
                if (m_FloorDown != null)
                {
                    m_ConnectorStatus = VerticalPipeType.Down;
                }
                if (m_FloorUp != null)
                {
                    m_ConnectorStatus = VerticalPipeType.Up;
                }
            }
            else
            {
                m_ConnectorStatus = VerticalPipeType.NoConnect;
            }

        }

        /// <summary>
        /// 初始化Y型分歧管
        /// </summary>
        public void InitBranchY(bool IsIint)
        {
            // With true, a Y branch is created only if none exists yet, so repeated calls keep the
            // existing fitting and its outlet pipes. With false, any existing fitting is first
            // detached from the canvas with PointPosition.None and then dropped.
            if (IsIint)
            {
                if (m_BranchY == null)
                {
                    m_BranchY = new BranchY();
                    m_BranchY.InitDeviceData(this.m_DeviceData);
                    // Each outlet pipe gets a new XDev as its next device, and that device points
                    // back to the new fitting as its upstream device. This links both outlets to
                    // the branch before any pipe data is assigned.
                    m_BranchY.m_Pipe1.m_NextDev = new XDev();
                    m_BranchY.m_Pipe1.m_NextDev.m_UpstreamDev = m_BranchY;
                    m_BranchY.m_Pipe2.m_NextDev = new XDev();
                    m_BranchY.m_Pipe2.m_NextDev.m_UpstreamDev = m_BranchY;
                    switch (m_OutdoorDirection)
                    {
                        case OutdoorDirection.ToThis:
                            // A neighbour merged with this segment holds the same m_ConnectPipe
                            // object. Resetting this segment to its own current pipe and
                            // rebuilding the neighbour from its own current pipe (with the
                            // Y-branch refresh) splits that shared merge.
                            if (m_ConnectPipe != null)
                            {
                                if (m_ConnectPipe == m_FloorUp.m_ConnectPipe)
                                {
                                    m_ConnectPipe = m_PipeCurrent;
                                    m_FloorUp.UpdateConnectDeviceAndPipe(true, m_FloorUp.m_PipeCurrent);
                                }
                                // This compares against the value that may have just been reset
                                // above, so the lower neighbour is rebuilt only if it still shares
                                // the merged pipe held here.
                                if (m_ConnectPipe == m_FloorDown.m_ConnectPipe)
                                {
                                    m_ConnectPipe = m_PipeCurrent;
                                    m_FloorDown.UpdateConnectDeviceAndPipe(true, m_FloorDown.m_PipeCurrent);
                                }
                            }
                            else
                            {
                                // With no merged pipe yet, the outdoor segment simply connects
                                // through its own floor pipe.
                                m_ConnectPipe = m_PipeCurrent;
                            }
                            break;
                        // A segment whose outdoor side is above or below checks only that
                        // neighbour. m_ConnectPipe is left as it is when that neighbour does not
                        // share it.
                        case OutdoorDirection.ToUp:
                            if (m_ConnectPipe == m_FloorUp.m_ConnectPipe)
                            {
                                m_ConnectPipe = m_PipeCurrent;
                                m_FloorUp.UpdateConnectDeviceAndPipe(true, m_FloorUp.m_PipeCurrent);
                            }
                            break;
                        case OutdoorDirection.ToDown:
                            if (m_ConnectPipe == m_FloorDown.m_ConnectPipe)
                            {
                                m_ConnectPipe = m_PipeCurrent;
                                m_FloorDown.UpdateConnectDeviceAndPipe(true, m_FloorDown.m_PipeCurrent);
                            }
                            break;
                    }
                }
            }
            else
            {
                if (m_BranchY != null)
                {
                    m_BranchY.ReplaceCanvasBranchPipe(PointPosition.None, null);
                    m_BranchY = null;
                }
            }
        }

        /// <summary>
        /// 设置上下垂直管分歧方式的默认选项
        /// </summary>
        public void SetBranchDirectionDefaultStatus()
        {
            // Example: direction Default, outdoor flag YES, both neighbours set gives Up. The
            // second check runs afterwards, so whenever either neighbour is missing the direction
            // ends as Default, even if it was Up or Down before.
            if (m_VerticalPipeBranchDirection == VerticalPipeBranchDirection.Default && m_OutdoorFloorVerticalPipeType == OutdoorFloorVerticalPipeType.YES && m_FloorDown != null && m_FloorUp != null)
            {
                m_VerticalPipeBranchDirection = VerticalPipeBranchDirection.Up;
            }
            if (m_FloorDown == null || m_FloorUp == null)
            {
                m_VerticalPipeBranchDirection = VerticalPipeBranchDirection.Default;
            }
        }

        /// <summary>
        /// 更新Y型分歧的下游管及设备
        /// </summary>
        public void UpdateBranchYBranchPipe()
        {
        }

        /// <summary>
        /// 更新Y型分歧的上游管件
        /// </summary>
        public void UpdateBranchYUpstreamPipe()
        {
            // The first switch picks the upstream pipe. On the outdoor segment, an Up status takes
            // m_PipeUp and a Down status takes m_PipeDown; both neighbours or none take
            // m_PipeCurrent. Other segments take the pipe on their outdoor side, and Default gives
            // null.
            switch (m_OutdoorDirection)
            {
                case OutdoorDirection.ToThis:
                    switch (m_ConnectorStatus)
                    {
                        case VerticalPipeType.Up:
                            m_BranchYUpstreamPipe = m_PipeUp;
                            break;
                        case VerticalPipeType.Down:
                            m_BranchYUpstreamPipe = m_PipeDown;
                            break;
                        case VerticalPipeType.UpAndDown:
                        default:
                            m_BranchYUpstreamPipe = m_PipeCurrent;
                            break;
                    }
                    break;
                case OutdoorDirection.ToUp:
                    m_BranchYUpstreamPipe = m_PipeUp;
                    break;
                case OutdoorDirection.ToDown:
                    m_BranchYUpstreamPipe = m_PipeDown;
                    break;
                default:
                    m_BranchYUpstreamPipe = null;
                    break;
            }

            if (m_BranchY != null)
            {
                switch (m_OutdoorDirection)
                {
                    case OutdoorDirection.ToThis:
                        switch (m_VerticalPipeBranchDirection)
                        {
                            case VerticalPipeBranchDirection.Down:
                                // The guid test detects outlets already holding the pipes in the
                                // Up order (up pipe on outlet 1 or down pipe on outlet 2).
                                // Swapping the two outlets is then enough. Otherwise the down pipe
                                // is written to outlet 1 and the up pipe to outlet 2, skipping a
                                // side whose pipe is null.
                                if (m_BranchY.m_Pipe1.m_PipeData != null && m_BranchY.m_Pipe2.m_PipeData != null && (m_BranchY.m_Pipe1.m_PipeData.m_DeviceGuid == m_PipeUp.m_PipeData.m_DeviceGuid || m_BranchY.m_Pipe2.m_PipeData.m_DeviceGuid == m_PipeDown.m_PipeData.m_DeviceGuid))
                                {
                                    m_BranchY.ExchangeBranchPipe12();
                                }
                                else
                                {
                                    if (m_PipeDown != null)
                                    {
                                        m_BranchY.ReplaceBranchPipeData(PointPosition.Branch1, m_PipeDown);
                                    }
                                    if (m_PipeUp != null)
                                    {
                                        m_BranchY.ReplaceBranchPipeData(PointPosition.Branch2, m_PipeUp);
                                    }
                                }
                                break;
                            case VerticalPipeBranchDirection.Up:
                                // This mirrors the Down case. If the outlets look like the Down
                                // order they are swapped; otherwise the up pipe goes to outlet 1
                                // and the down pipe to outlet 2.
                                if (m_BranchY.m_Pipe1.m_PipeData != null && m_BranchY.m_Pipe2.m_PipeData != null && (m_BranchY.m_Pipe1.m_PipeData.m_DeviceGuid == m_PipeDown.m_PipeData.m_DeviceGuid || m_BranchY.m_Pipe2.m_PipeData.m_DeviceGuid == m_PipeUp.m_PipeData.m_DeviceGuid))
                                {
                                    m_BranchY.ExchangeBranchPipe12();
                                }
                                else
                                {
                                    if (m_PipeUp != null)
                                    {
                                        m_BranchY.ReplaceBranchPipeData(PointPosition.Branch1, m_PipeUp);
                                    }
                                    if (m_PipeDown != null)
                                    {
                                        m_BranchY.ReplaceBranchPipeData(PointPosition.Branch2, m_PipeDown);
                                    }
                                }
                                break;
                            case VerticalPipeBranchDirection.Default:
                            default:
                                // Without a chosen branch direction, PointPosition.None with a
                                // null pipe is passed, so no vertical pipe is placed on the
                                // outlets.
                                m_BranchY.ReplaceBranchPipeData(PointPosition.None, null);
                                break;
                        }
                        break;
                    case OutdoorDirection.ToUp:
                        // When the outdoor side is above, outlet 1 takes the lower vertical pipe
                        // and outlet 2 the current floor pipe. ReplaceCanvasBranchPipe is used for
                        // outlet 1 only when it still holds the very object m_PipeUp; otherwise
                        // ReplaceBranchPipeData is used.
                        if (m_BranchY.m_Pipe1 == m_PipeUp)
                        {
                            //不能修改Kw，因为当前垂直管不能确定
                            m_BranchY.ReplaceCanvasBranchPipe(PointPosition.Branch1, m_PipeDown);
                        }
                        else
                        {
                            m_BranchY.ReplaceBranchPipeData(PointPosition.Branch1, m_PipeDown);
                        }
                        m_BranchY.ReplaceCanvasBranchPipe(PointPosition.Branch2, m_PipeCurrent);
                        break;
                    case OutdoorDirection.ToDown:
                        // This mirrors the ToUp case. Outlet 1 takes the upper vertical pipe,
                        // switching to the canvas call when outlet 1 is the same object as
                        // m_PipeDown, and outlet 2 takes the current floor pipe.
                        if (m_BranchY.m_Pipe1 == m_PipeDown)
                        {
                            m_BranchY.ReplaceCanvasBranchPipe(PointPosition.Branch1, m_PipeUp);
                        }
                        else
                        {
                            m_BranchY.ReplaceBranchPipeData(PointPosition.Branch1, m_PipeUp);
                        }
                        m_BranchY.ReplaceCanvasBranchPipe(PointPosition.Branch2, m_PipeCurrent);
                        break;
                    default:
                        m_BranchY.ReplaceBranchPipeData(PointPosition.None, null);
                        break;
                }
            }
        }

        /// <summary>
        /// 将Pipe高度或Down高度修改为同步
        /// </summary>
        public void UpdatePipeUpLength()
        {
            // The method acts only when the pipe's stored length differs from m_LengthUp. Example:
            // m_LengthUp 3.2 against a pipe at 3.0 writes 3200 into the pipe data and copies
            // m_LengthUp to the upper neighbour's m_LengthDown. The pipe's own m_douLength is not
            // changed here.
            if (m_PipeUp != null)
            {
                if (m_PipeUp.m_douLength.CalcValue != m_LengthUp.CalcValue)
                {
                    if (m_PipeUp.m_PipeData != null)
                    {
                        m_PipeUp.m_PipeData.m_Length = m_LengthUp.CalcValue * 1000;
                    }
                    m_FloorUp.m_LengthDown = m_LengthUp;
                }
            }

        }

        /// <summary>
        /// 将Pipe2高度或Up高度修改为同步
        /// </summary>
        public void UpdatePipeDownLength()
        {
            if (m_PipeDown != null)
            {
                // Same as the upper side, except that the lower neighbour's m_LengthUp receives
                // m_LengthDown. Example: 2.5 against a pipe at 2.8 writes 2500 into the pipe data.
                if (m_PipeDown.m_douLength.CalcValue != m_LengthDown.CalcValue)
                {
                    if (m_PipeDown.m_PipeData != null)
                    {
                        m_PipeDown.m_PipeData.m_Length = m_LengthDown.CalcValue * 1000;
                    }
                    m_FloorDown.m_LengthUp = m_LengthDown;
                }
            }
        }

        /// <summary>
        /// 查找室外
        /// </summary>
        public void FindOutdoor()
        {
            switch (m_OutdoorFloorVerticalPipeType)
            {
                case OutdoorFloorVerticalPipeType.YES:
                    m_OutdoorDirection = OutdoorDirection.ToThis;
                    if (m_FloorDown != null)
                    {
                        m_FloorDown.SetFloorDownOutdoorDirection(OutdoorDirection.ToUp);
                    }
                    if (m_FloorUp != null)
                    {
                        m_FloorUp.SetFloorUpOutdoorDirection(OutdoorDirection.ToDown);
                    }
                    break;
                case OutdoorFloorVerticalPipeType.NO:
                    //自下而上
                    if (FindOutdoor(this, true))
                    {
                        m_OutdoorDirection = OutdoorDirection.ToUp;
                        if (m_FloorDown != null)
                        {
                            m_FloorDown.SetFloorDownOutdoorDirection(m_OutdoorDirection);
                        }
                    }
                    else//自上而下
                    if (FindOutdoor(this, false))
                    {
                        m_OutdoorDirection = OutdoorDirection.ToDown;
                        if (m_FloorUp != null)
                        {
                            m_FloorUp.SetFloorUpOutdoorDirection(m_OutdoorDirection);
                        }
                    }
                    else
                    {
                        m_OutdoorDirection = OutdoorDirection.Default;
                        if (m_FloorDown != null)
                        {
                            m_FloorDown.SetFloorDownOutdoorDirection(m_OutdoorDirection);
                        }
                        if (m_FloorUp != null)
                        {
                            m_FloorUp.SetFloorUpOutdoorDirection(m_OutdoorDirection);
                        }
                    }
                    break;
                case OutdoorFloorVerticalPipeType.Default:
                default:
                    // A Default flag resets only this segment's direction and leaves its
                    // neighbours untouched.
                    m_OutdoorDirection = OutdoorDirection.Default;
                    break;
            }
        }

        /// <summary>
        /// 向上或向下级联查找室外
        /// </summary>
        /// <param name="verticalPipe">垂直管</param>
        /// <param name="IsUpSide">是否查找上方（TRUE代表向上查找，FALSE代表想下查找）</param>
        /// <returns></returns>
        private bool FindOutdoor(VerticalPipe verticalPipe, bool IsUpSide)
        {
            // The walk passes through any segment not flagged YES and stops at the first YES
            // neighbour, or returns false at the end of the chain. A failed walk changes nothing.
            if (IsUpSide)
            {
                if (verticalPipe.m_FloorUp != null)
                {
                    if (verticalPipe.m_FloorUp.m_OutdoorFloorVerticalPipeType == OutdoorFloorVerticalPipeType.YES)
                    {
                        return true;
                    }
                    else
                    {
                        if (FindOutdoor(verticalPipe.m_FloorUp, IsUpSide))
                        {
                            verticalPipe.m_OutdoorDirection = OutdoorDirection.ToUp;
                            return true;
                        }
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                if (verticalPipe.m_FloorDown != null)
                {
                    if (verticalPipe.m_FloorDown.m_OutdoorFloorVerticalPipeType == OutdoorFloorVerticalPipeType.YES)
                    {
                        return true;
                    }
                    else
                    {
                        if (FindOutdoor(verticalPipe.m_FloorDown, IsUpSide))
                        {
                            verticalPipe.m_OutdoorDirection = OutdoorDirection.ToDown;
                            return true;
                        }
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// 设置上垂直管的室外方向
        /// </summary>
        /// <param name="direction"></param>
        public void SetFloorUpOutdoorDirection(OutdoorDirection direction)
        {
            // Assigns the same direction to this segment and then to every segment above it,
            // following m_FloorUp until a null link.
            this.m_OutdoorDirection = direction;

            if (m_FloorUp != null)
            {
                m_FloorUp.SetFloorUpOutdoorDirection(direction);
            }
        }

        /// <summary>
        /// 设置下垂直管的室外方向
        /// </summary>
        /// <param name="direction"></param>
        public void SetFloorDownOutdoorDirection(OutdoorDirection direction)
        {
            // Assigns the same direction to this segment and then to every segment below it,
            // following m_FloorDown until a null link.
            this.m_OutdoorDirection = direction;

            if (m_FloorDown != null)
            {
                m_FloorDown.SetFloorDownOutdoorDirection(direction);
            }
        }

        /// <summary>
        /// 判断是否含有管件
        /// </summary>
        /// <returns></returns>
        public bool IsNotEmptyPipe()
        {
            // The result depends only on whether a current floor is set; no pipe is inspected.
            if (m_FloorCurrent == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 设置管件数据
        /// </summary>
        /// <param name="pipeLength"></param>
        /// <param name="pipe"></param>
        /// <returns></returns>
        private CuPipe SetPipeData(Length pipeLength, CuPipe pipe = null)
        {
            // A pipe that is passed in is kept and only given a new Length with the same
            // CalcValue; for example, m_LengthUp 3.0 gives m_douLength 3.0. Without a pipe, a new
            // one is built from m_DeviceData with a new XDev as its next device.
            double douPipeLength = pipeLength.CalcValue;
            if (pipe != null)
            {
                Length douLength = new Length() { CalcValue = douPipeLength };
                pipe.m_douLength = douLength;
                return pipe;
            }
            else
            {
                Length douLength = new Length() { CalcValue = douPipeLength };
                CuPipe pipeDowm = new CuPipe();
                pipeDowm.InitPipeData(m_DeviceData);
                pipeDowm.m_douLength = douLength;
                pipeDowm.m_NextDev = new XDev();
                return pipeDowm;
            }
        }

        /// <summary>
        /// 更新垂直管上下游管关系
        /// </summary>
        public void UpdatePipeUpDownRelationship()
        {
            // Sides with a neighbour get their pipe built or refreshed and shared with that
            // neighbour; sides without a neighbour are set to null, which raises
            // UpDownPipeChangedEvent. This must run after UpdateFloorRelationship, because
            // InitPipeUp and InitPipeDown write into m_FloorUp and m_FloorDown.
            switch (m_ConnectorStatus)
            {
                case VerticalPipeType.Up:
                    InitPipeUp();
                    m_PipeDown = null;
                    break;
                case VerticalPipeType.Down:
                    m_PipeUp = null;
                    InitPipeDown();
                    break;
                case VerticalPipeType.UpAndDown:
                    InitPipeUp();
                    InitPipeDown();
                    break;
                case VerticalPipeType.NoConnect:
                default:
                    m_PipeUp = null;
                    m_PipeDown = null;
                    break;
            }
        }

        public void UpdateOutdoorDirection()
        {
            switch (m_OutdoorDirection)
            {
                case OutdoorDirection.ToThis:
                    switch (m_ConnectorStatus)
                    {
                        case VerticalPipeType.Up:
                            InitPipeUp();
                            break;
                        case VerticalPipeType.Down:
                            InitPipeDown();
                            break;
                        case VerticalPipeType.UpAndDown:
                            InitPipeUp();
                            InitPipeDown();
                            break;
                        case VerticalPipeType.NoConnect:
                        default:
                            break; ;
                    }
                    break;
                case OutdoorDirection.ToUp:
                    switch (m_ConnectorStatus)
                    {
                        case VerticalPipeType.Up:
                            InitPipeUp();
                            break;
                        case VerticalPipeType.UpAndDown:
                            InitPipeUp();
                            InitPipeDown();
                            break;
                        case VerticalPipeType.NoConnect:
                        default:
                            break;
                    }
                    break;
                case OutdoorDirection.ToDown:
                    switch (m_ConnectorStatus)
                    {
                        case VerticalPipeType.Down:
                            InitPipeDown();
                            break;
                        case VerticalPipeType.UpAndDown:
                            InitPipeUp();
                            InitPipeDown();
                            break;
                        case VerticalPipeType.NoConnect:
                        default:
                            break;
                    }
                    break;
                case OutdoorDirection.Default:
                default:
                    break;
            }
        }

        /// <summary>
        /// 初始化上垂直管道的相关参数
        /// </summary>
        private void InitPipeUp()
        {
            // SetPipeData keeps an existing pipe object, so the neighbour receives the same pipe
            // again, and its setter still raises its UpDownPipeChangedEvent.
            m_PipeUp = SetPipeData(m_LengthUp, m_PipeUp);
            m_FloorUp.m_PipeDown = m_PipeUp;
        }

        /// <summary>
        /// 初始化下垂直管道的相关参数
        /// </summary>
        private void InitPipeDown()
        {
            // The lower pipe is built or refreshed from m_LengthDown and stored as the lower
            // neighbour's m_PipeUp.
            m_PipeDown = SetPipeData(m_LengthDown, m_PipeDown);
            m_FloorDown.m_PipeUp = m_PipeDown;
        }

        /// <summary>
        /// 更新与水平管道的连接关系，必须先设置DeviceData
        /// </summary>
        public void UpdateConnectDeviceAndPipe(bool IsConnect,CuPipe cuPipe = null)
        {
            //垂直干管-设备
            m_PipeCurrent = cuPipe;

            // On the outdoor segment, the upstream device is the device before the current pipe's
            // next device, and the downstream device comes from GetConnectNextDev(true). Other
            // segments take the current pipe's next device and look the upstream device up
            // instead.
            switch (m_OutdoorDirection)
            {
                case OutdoorDirection.ToThis:
                    if (m_PipeCurrent != null)
                    {
                        m_ConnectUpStreamDev = m_PipeCurrent.m_NextDev.m_UpstreamDev;
                    }
                    else
                    {
                        m_ConnectUpStreamDev = null;
                    }
                    m_ConnectNextDev = GetConnectNextDev(true);
                    break;
                case OutdoorDirection.ToUp:

                case OutdoorDirection.ToDown:

                case OutdoorDirection.Default:
                default:
                    if (m_PipeCurrent != null)
                    {
                        m_ConnectNextDev = m_PipeCurrent.m_NextDev;
                    }
                    else
                    {
                        m_ConnectNextDev = null;
                    }
                    m_ConnectUpStreamDev = GetConnectUpstreamDev(true);
                    break;
            }

            // An Up segment whose upper neighbour ends the chain (Down) merges its current pipe,
            // the vertical pipe and the neighbour's floor pipe, and hands the same merged pipe to
            // the neighbour. If the neighbour continues (UpAndDown), only the first two are
            // merged; any other neighbour status leaves m_ConnectPipe untouched.
            switch (m_ConnectorStatus)
            {
                case VerticalPipeType.Up:
                    switch (m_FloorUp.m_ConnectorStatus)
                    {
                        case VerticalPipeType.Down:
                            UpdateConnectNextPipe(m_PipeCurrent, m_PipeUp, m_FloorUp.m_PipeCurrent);
                            // Assigning this to the neighbour runs its setter. Its
                            // ClearConnectNextPipe untags only pieces tagged with the neighbour,
                            // so the pieces just tagged with this segment keep their tag.
                            m_FloorUp.m_ConnectPipe = this.m_ConnectPipe;
                            break;
                        case VerticalPipeType.UpAndDown:
                            UpdateConnectNextPipe(m_PipeCurrent, m_PipeUp, null);
                            break;
                    }
                    break;
                case VerticalPipeType.Down:
                    switch (m_FloorDown.m_ConnectorStatus)
                    {
                        case VerticalPipeType.Up:
                            // This mirrors the Up case for a segment linked only downward. The
                            // lower neighbour receives the merged pipe when it ends the chain.
                            UpdateConnectNextPipe(m_PipeCurrent, m_PipeDown, m_FloorDown.m_PipeCurrent);
                            m_FloorDown.m_ConnectPipe = this.m_ConnectPipe;
                            break;
                        case VerticalPipeType.UpAndDown:
                            UpdateConnectNextPipe(m_PipeCurrent, m_PipeDown, null);
                            break;
                    }
                    break;
                case VerticalPipeType.UpAndDown:
                case VerticalPipeType.NoConnect:
                default:
                    // For a segment with both neighbours or none, nothing is merged: m_ConnectPipe
                    // is just the current floor pipe, null included.
                    if (m_PipeCurrent != null)
                    {
                        m_ConnectPipe = m_PipeCurrent;
                    }
                    else
                    {
                        m_ConnectPipe = null;
                    }
                    // Reassigning each vertical pipe to itself still runs its setter, raising
                    // UpDownPipeChangedEvent with the same pipe as both old and new value.
                    m_PipeUp = m_PipeUp;
                    m_PipeDown = m_PipeDown;
                    break;
            }

            // Passing false skips the Y-branch refresh. InitBranchY passes true when it rebuilds a
            // neighbour, so that neighbour's branch outlets are refreshed as well.
            if (IsConnect)
            {
                UpdateBranchYUpstreamPipe();
            }
        }
        /// <summary>
        /// 更新垂直管的下游管，此属性是为了解决室外垂直管与客户提出的垂直干管计算逻辑不统一的问题
        /// </summary>
        /// <param name="PipeCurrent">当前垂直管（如果为首层，则传入NULL）</param>
        private void UpdateConnectNextPipe(CuPipe PipeCurrent, CuPipe PipeVertical, CuPipe PipeHorizontal)
        {
            // Clearing first untags the pieces of any earlier merge before the new ones are
            // tagged.
            this.ClearConnectNextPipe();
            if (PipeCurrent != null)
            {
                // The merged pipe starts from the current pipe's length, elbows and next device.
                // Example: current 5 with 2 elbows, vertical 3, horizontal 4 with 1 elbow gives
                // length 12 and 2+1+1+1 = 5 elbows.
                CuPipe pipe = new CuPipe();
                pipe.m_douLength = PipeCurrent.m_douLength;
                pipe.m_iElbows = PipeCurrent.m_iElbows;
                pipe.m_NextDev = PipeCurrent.m_NextDev;
                if (PipeVertical != null)
                {
                    // The vertical pipe adds its length and one elbow for the joint, but not its
                    // own elbow count. Its pipe data becomes the merged pipe's data.
                    pipe.m_douLength = new Length() { CalcValue = pipe.m_douLength.CalcValue + PipeVertical.m_douLength.CalcValue };
                    pipe.m_iElbows += 1;
                    pipe.InitPipeData(PipeVertical.m_PipeData, false);
                }
                if (PipeHorizontal != null)
                {
                    // The horizontal pipe adds its length, one elbow for the joint, and its own
                    // elbows.
                    pipe.m_douLength = new Length() { CalcValue = pipe.m_douLength.CalcValue + PipeHorizontal.m_douLength.CalcValue };
                    pipe.m_iElbows += 1;
                    pipe.m_iElbows += PipeHorizontal.m_iElbows;
                }

                this.m_ConnectPipe = pipe;
                // Tagging the merged pipe and each piece with this segment lets
                // ClearConnectNextPipe later untag only what this segment owns.
                this.m_ConnectPipe.m_MergeVerticalPipe = this;
                PipeCurrent.m_MergeVerticalPipe = this;

                this.m_ConnectPipeList.Add(PipeCurrent);
                if (PipeVertical != null)
                {
                    PipeVertical.m_MergeVerticalPipe = this;
                    this.m_ConnectPipeList.Add(PipeVertical);
                }
                if (PipeHorizontal != null)
                {
                    PipeHorizontal.m_MergeVerticalPipe = this;
                    this.m_ConnectPipeList.Add(PipeHorizontal);
                }
            }
            else
            {
                // Without a current pipe there is nothing to merge: m_ConnectPipe becomes null and
                // the list stays empty.
                this.m_ConnectPipe = null;
            }
        }

        /// <summary>
        /// 清理下游连接管列表
        /// </summary>
        private void ClearConnectNextPipe()
        {
            // Pieces tagged by another segment are skipped, so a merge shared with a neighbour
            // loses only this segment's tags.
            if (this.m_ConnectPipe != null)
            {
                this.m_ConnectPipe.m_MergeVerticalPipe = null;
            }
            foreach (CuPipe pipe in this.m_ConnectPipeList)
            {
                if (pipe.m_MergeVerticalPipe == this)
                {
                    pipe.m_MergeVerticalPipe = null;
                }
            }
            this.m_ConnectPipeList.Clear();
        }

        /// <summary>
        /// 更新下游管的长度和弯头数
        /// </summary>
        public void UpdateConnectPipeLengthElbows(bool IsLength)
        {
            // The merged pipe is recomputed from its listed pieces. IsLength chooses whether the
            // length or the elbow count is rebuilt; the other value is left as it is.
            if (this.m_ConnectPipe != null)
            {
                if (IsLength)
                {
                    m_ConnectPipe.m_douLength = new Length();
                    foreach (CuPipe pipe in this.m_ConnectPipeList)
                    {
                        // Each step stores a new Length holding the running sum. Example: pieces
                        // of length 5, 3 and 4 give 12.
                        m_ConnectPipe.m_douLength = new Length() { CalcValue = m_ConnectPipe.m_douLength.CalcValue + pipe.m_douLength.CalcValue };
                    }
                }
                else
                {
                    // One elbow is counted per joint between pieces, plus each piece's own elbows.
                    // Example: three pieces with 2, 0 and 1 elbows give 2 + 3 = 5, matching
                    // UpdateConnectNextPipe when the vertical pipe has no elbows of its own.
                    this.m_ConnectPipe.m_iElbows = this.m_ConnectPipeList.Count - 1;
                    foreach (CuPipe pipe in this.m_ConnectPipeList)
                    {
                        this.m_ConnectPipe.m_iElbows += pipe.m_iElbows;
                    }
                }
            }
        }

        /// <summary>
        /// 获取垂直管道的下游设备（此函数向外暴露）
        /// </summary>
        /// <param name="IsRecursion">是否级联</param>
        /// <returns></returns>
        public BaseConnDev GetConnectNextDev(bool IsRecursion)
        {
            BaseConnDev dev = null;
            if (IsRecursion)
            {
                //如果是向上级联
                switch (m_ConnectorStatus)
                {
                    case VerticalPipeType.Up:
                        // The neighbour is asked with false, so it does not follow its own links;
                        // the lookup goes at most one floor away. Example: an upper neighbour with
                        // UpAndDown returns its Y branch; otherwise it returns its floor pipe's
                        // next device, or null.
                        dev = m_FloorUp.GetConnectNextDev(false);
                        break;
                    case VerticalPipeType.Down:
                        dev = m_FloorDown.GetConnectNextDev(false);
                        break;
                    case VerticalPipeType.UpAndDown:
                        // A segment with both neighbours returns its own Y branch, which is null
                        // if InitBranchY has not created one.
                        dev = this.m_BranchY;
                        break;
                    case VerticalPipeType.NoConnect:
                    default:
                        if (m_PipeCurrent != null)
                        {
                            dev = m_PipeCurrent.m_NextDev;
                        }
                        break;
                }
            }
            else
            {
                // Without recursion, only this segment's own branch or floor pipe is consulted.
                switch (m_ConnectorStatus)
                {
                    case VerticalPipeType.UpAndDown:
                        dev = this.m_BranchY;
                        break;
                    default:
                        if (m_PipeCurrent != null)
                        {
                            dev = m_PipeCurrent.m_NextDev;
                        }
                        break;
                }
            }
            return dev;
        }

        /// <summary>
        /// 获取垂直管道的上游设备（此函数向外暴露）
        /// </summary>
        /// <param name="IsRecursion">是否级联</param>
        /// <returns></returns>
        public BaseConnDev GetConnectUpstreamDev(bool IsRecursion)
        {
            BaseConnDev dev = null;
            if (IsRecursion)
            {
                //如果是向上级联
                switch (m_ConnectorStatus)
                {
                    case VerticalPipeType.Up:
                        // Same one-level lookup as GetConnectNextDev, but a segment without a
                        // branch yields the device upstream of its floor pipe's next device.
                        dev = m_FloorUp.GetConnectUpstreamDev(false);
                        break;
                    case VerticalPipeType.Down:
                        dev = m_FloorDown.GetConnectUpstreamDev(false);
                        break;
                    case VerticalPipeType.UpAndDown:
                        dev = this.m_BranchY;
                        break;
                    case VerticalPipeType.NoConnect:
                    default:
                        if (m_PipeCurrent != null)
                        {
                            dev = m_PipeCurrent.m_NextDev.m_UpstreamDev;
                        }
                        break;
                }
            }
            else
            {
                switch (m_ConnectorStatus)
                {
                    case VerticalPipeType.UpAndDown:
                        dev = this.m_BranchY;
                        break;
                    default:
                        if (m_PipeCurrent != null)
                        {
                            dev = m_PipeCurrent.m_NextDev.m_UpstreamDev;
                        }
                        break;
                }
            }
            return dev;
        }

        /// <summary>
        /// 此方法用于更新室外垂直管是否属于所选的楼层（用于计算错误检查）
        /// </summary>
        /// <param name="systemFloor"></param>
        /// <param name="notConnectedFloorGuid"></param>
        public void UpdataVerticalPipeIsConnectToODU(Guid systemFloor, Guid notConnectedFloorGuid)
        {
            // The not-connected test comes first, so a matching guid gives Default even if it
            // equals the device's floor. Otherwise YES is set only when the system floor equals
            // m_DeviceData's floor guid.
            if (systemFloor == notConnectedFloorGuid)
            {
                m_OutdoorFloorVerticalPipeType = OutdoorFloorVerticalPipeType.Default;
            }
            else
            {
                if (systemFloor == m_DeviceData.m_FloorGuid)
                {
                    m_OutdoorFloorVerticalPipeType = OutdoorFloorVerticalPipeType.YES;
                }
                else
                {
                    m_OutdoorFloorVerticalPipeType = OutdoorFloorVerticalPipeType.NO;
                }
            }
        }

        /// <summary>
        /// 在加载项目时，通过此方法对垂直干管进行初始化连接关系
        /// </summary>
        public void InitVerticalPipeStatus()
        {
            //OutdoorDirection
            this.FindOutdoor();
            //上下垂直管的长度
            this.UpdatePipeUpLength();
            // Both lengths are synced before UpdatePipeUpDownRelationship rebuilds the pipes, so
            // the comparison is against the pipes loaded with the project. SetPipeData afterwards
            // copies the same lengths into m_douLength.
            this.UpdatePipeDownLength();
            //修改垂直干管层间关系
            this.UpdateFloorRelationship();
            //初始化上下垂直管
            this.UpdatePipeUpDownRelationship();
            // m_ConnectorStatus has just been refreshed, so only segments with neighbours on both
            // sides keep or gain a Y branch; the rest have theirs removed.
            switch (m_ConnectorStatus)
            {
                case VerticalPipeType.UpAndDown:
                    this.InitBranchY(true);
                    break;
                default:
                    this.InitBranchY(false);
                    break;
            }
            //VerticalPipeBranchDirection，将分歧状态设置为默认值
            this.SetBranchDirectionDefaultStatus();
            // Runs last because it reads the branch, the outdoor direction and the branch
            // direction, all of which are set by the steps above.
            this.UpdateBranchYUpstreamPipe();
        }



        #endregion
    }
}
