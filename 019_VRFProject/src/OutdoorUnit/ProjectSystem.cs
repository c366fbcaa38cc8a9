/*
 * Models one ODU system of a project: its ODU data and design context, the SystemIDU and XRZ
 * lists, the piping and wring systems, the vertical pipes and the hot-water parts. Register
 * attaches handlers so that edits to vertical pipes and waiting pipes reach m_PipingSys and keep
 * its m_WaitPipe and m_WaitBranch lists in step. When the piping system raises
 * PipingSysHaveDoneEnevt with both flags set, the handler stores pipe lengths in the design
 * contexts and reruns SelectUnit and InitDeviceDate. Unless that step rethrows, the handler then
 * rebuilds the wring system on a background task. SelectUnit recomputes IDU capacities against a
 * candidate ODU until the chosen model settles, then reselects piping. Copy builds a new system
 * with a fresh identity and its own piping and wring systems.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using VRFCommon;
using VRFCommon.Units;
using VRFDataBase;
using VRFDataBase.Interface;
using VRFModel;
using VRFModel.BMS;
using VRFModel.Common;
using VRFModel.Enum;
using VRFModel.Helper;
using VRFModel.HotWater;
using VRFModel.IndoorUnit;
using VRFModel.OutdoorUnit;
using VRFModel.Piping;
using VRFProject.BMS;
using VRFProject.IndoorUnit;
using VRFProject.Piping;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;
using VRFProject.Piping.PipingSys;
using VRFProject.Project;
using VRFProject.Wring;
using VRFSelectionCanvas.Model;
using VRFSelectionCanvas.Enum;
using VRFSelectionLogic;
using VRFSelectionLogic.Common;
using VRFSelectionLogic.OutdoorDesignContext;

namespace VRFProject.OutdoorUnit
{
    /// <summary>
    /// Serializable system object. Most setters below go through UpdateProper from BaseModel with
    /// the property's own name; is_Access_XRZ and the two tip properties are set directly.
    /// </summary>
    [Serializable]
    public class ProjectSystem : BaseModel
    {
        /// <summary>
        /// Identity of this system. It is written into the device data and into each SystemIDU's
        /// m_Guid_Sys, and Copy gives the copy a new one.
        /// </summary>
        private Guid _GuidSelf = System.Guid.NewGuid();
        private string _strODUName;
        /// <summary>
        /// Design context for ODU selection. SelectUnit replaces it with the result of
        /// Project.CalcAllIndoorUnitTotalLoadRequired on each pass, and RefreshCapaRatio writes the
        /// summed IDU capacity and the ratio range into it.
        /// </summary>
        private BaseODUDgnContext _ODUDgnContext = new BaseODUDgnContext();
        private HotWaterSystem _HotWaterSystem = new HotWaterSystem();
        private HRHotWaterSystem _HRHotWaterSystem = new HRHotWaterSystem();
        private BaseODUInfo _ODUInfo = new BaseODUInfo();
        private ObservableCollection<SystemIDU> _SysIDU = new ObservableCollection<SystemIDU>();
        private ObservableCollection<SystemIDU> _SysXRZ = new ObservableCollection<SystemIDU>();
        private SystemDeviceData _SystemDeviceData = new SystemDeviceData();
        private ObservableCollection<VerticalPipe> _VerticalPipes = new ObservableCollection<VerticalPipe>();
        /// <summary>
        /// Null until ResetPipingSys or Copy assigns it. InitDeviceDate, AddPipe, DeletePipe,
        /// AddBranchY and DeleteBranchY expect it to be set.
        /// </summary>
        private BasePipingSys _PipingSys;
        private BaseWringSys _WringSys;
        /// <summary>
        /// When true, automatic selection in SelectUnit() checks the XRZ count against the chosen
        /// ODU capacity and throws Error039 if the count falls outside the allowed band.
        /// </summary>
        private bool _is_Access_XRZ = false;
        private Mes _Mes = new Mes();
        private SelectorType _SelectorType;
        /// <summary>
        /// Holds a list of IDUInfo per control group guid. RemoveGroupControlGroup drops a group's
        /// entry, and Copy gives the copy an empty dictionary.
        /// </summary>
        private Dictionary<Guid, List<IDUInfo>> _CtrlGroupIDUInfo = new Dictionary<Guid, List<IDUInfo>>();
        private SelectionDesignMode _SelectionDesignMode;

        /// <summary>
        /// Filled by Copy. The copy calls of the ODU, IDUs, XRZ and piping add their objects here
        /// through ref parameters, and the hot-water systems are added under fresh guids. The
        /// finished copy then points at the same dictionary instance.
        /// </summary>
        public Dictionary<Guid, BaseModel> ListOfGuid = new Dictionary<Guid, BaseModel>();///结果保存用

        /// <summary>
        /// Collected during Copy through the SystemIDU copy calls and handed to the copy by
        /// reference, like ListOfGuid.
        /// </summary>
        public Dictionary<Guid, Controller> ListofMultiControl = new Dictionary<Guid, Controller>();

        [OnDeserialized]
        internal void OnDeserializingMethod(StreamingContext Context)
        {

        }

        public Guid m_GuidSelf
        {
            get { return _GuidSelf; }
            set
            {
                UpdateProper(ref _GuidSelf, value, "m_GuidSelf");
            }
        }

        public string m_ODUName
        {
            get { return _strODUName; }
            set
            {
                UpdateProper(ref _strODUName, value, "m_ODUName");
                // Keeps the device data name equal to the system name. Reading m_SystemDeviceData
                // here can create and initialise it when the field is null.
                m_SystemDeviceData.m_Name = this.m_ODUName;
            }
        }

        public BaseODUDgnContext m_ODUDgnContext
        {
            get { return _ODUDgnContext; }
            set
            {
                UpdateProper(ref _ODUDgnContext, value, "m_ODUDgnContext");
            }
        }

        public HotWaterSystem m_HotWaterSystem
        {
            get { return _HotWaterSystem; }
            set
            {
                UpdateProper(ref _HotWaterSystem, value, "m_HotWaterSystem");
            }
        }

        public HRHotWaterSystem m_HRHotWaterSystem
        {
            get { return _HRHotWaterSystem; }
            set
            {
                UpdateProper(ref _HRHotWaterSystem, value, "m_HRHotWaterSystem");
            }
        }


        public BaseODUInfo m_ODUInfo
        {
            get { return _ODUInfo; }
            set
            {
                UpdateProper(ref _ODUInfo, value, "m_ODUInfo");
            }
        }

        public ObservableCollection<SystemIDU> m_SysIDU
        {
            get { return _SysIDU; }
            set
            {
                UpdateProper(ref _SysIDU, value, "m_SysIDU");
            }
        }

        public ObservableCollection<SystemIDU> m_SysXRZ
        {
            get
            {
                // Recreated on read when the field is null, so callers such as AddXRZ and the XRZ
                // check in SelectUnit never see null.
                if (_SysXRZ == null)
                {
                    _SysXRZ = new ObservableCollection<SystemIDU>();
                }
                return _SysXRZ;
            }
            set
            {
                UpdateProper(ref _SysXRZ, value, "m_SysXRZ");
            }
        }

        public SystemDeviceData m_SystemDeviceData
        {
            get
            {
                // The new object is stored before InitDeviceDate runs, so the getter calls inside
                // InitDeviceDate return it instead of re-entering this branch. InitDeviceDate
                // needs m_PipingSys to be set.
                if (_SystemDeviceData == null)
                {
                    _SystemDeviceData = new SystemDeviceData();
                    InitDeviceDate();
                }

                return _SystemDeviceData;
            }
            set
            {
                UpdateProper(ref _SystemDeviceData, value, "m_SystemDeviceData");
            }
        }

        protected ObservableCollection<VerticalPipe> m_VerticalPipes
        {
            get
            {
                // Recreated on read when null, so Register, Unregister and the lookup methods can
                // enumerate it without a null check.
                if (_VerticalPipes == null)
                {
                    _VerticalPipes = new ObservableCollection<VerticalPipe>();
                }

                return _VerticalPipes;
            }
            set
            {
                UpdateProper(ref _VerticalPipes, value, "m_VerticalPipes");
            }
        }

        public bool is_Access_XRZ
        {
            get { return _is_Access_XRZ; }
            set
            {
                // Assigned straight to the field, without UpdateProper.
                _is_Access_XRZ = value;
            }
        }

        public BasePipingSys m_PipingSys
        {
            get { return _PipingSys; }
            set
            {
                UpdateProper(ref _PipingSys, value, "m_PipingSys");
            }
        }

        public BaseWringSys m_WringSys
        {
            get { return _WringSys; }
            set
            {
                UpdateProper(ref _WringSys, value, "m_WringSys");
            }
        }

        public Mes m_Mes
        {
            get { return _Mes; }
            set
            {
                UpdateProper(ref _Mes, value, "m_Mes");
            }
        }

        public string ODU_Fresh_ERV_XRZ_Tip { get; set; }/// 新风机加XRZ的提示内容

        public int Over_30_Indoor_Num_Tip { get; set; }/// 过多的内机连接机器的提示信息
        public SelectorType m_SelectorType
        {
            get { return this._SelectorType; }
            set
            {
                UpdateProper(ref _SelectorType, value, "m_SelectorType");
            }
        }

        public Dictionary<Guid, List<IDUInfo>> m_CtrlGroupIDUInfo
        {
            get { return this._CtrlGroupIDUInfo; }
            set
            {
                UpdateProper(ref _CtrlGroupIDUInfo, value, "m_CtrlGroupIDUInfo");
            }
        }

        public SelectionDesignMode m_SelectionDesignMode
        {
            get { return this._SelectionDesignMode; }
            set
            {
                UpdateProper(ref _SelectionDesignMode, value, "m_SelectionDesignMode");
            }
        }

        /// <summary>
        /// Fills the system's device data from its guid, name and ODU model and marks it as a
        /// background block with no message type. It then lets each P_ODU of the piping system
        /// initialise its own device data against this system. The floor guid is taken from the
        /// first P_ODU; with no P_ODU, the previous floor guid is left unchanged. Returns the same
        /// object that m_SystemDeviceData holds.
        /// </summary>
        public VRFSelectionCanvas.Model.DeviceData InitDeviceDate()
        {
            m_SystemDeviceData.m_SysGuid = m_GuidSelf;
            m_SystemDeviceData.m_DeviceGuid = m_GuidSelf;
            m_SystemDeviceData.m_Name = m_ODUName;
            m_SystemDeviceData.m_Model = m_ODUInfo.m_strModel;
            m_SystemDeviceData.m_CustomerModel = m_ODUInfo.m_strModelCustomer;
            m_SystemDeviceData.m_BlockType = BlockType.Background;
            m_SystemDeviceData.m_DeviceMesType = DeviceMesType.None;

            ObservableCollection<P_ODU> PODU = m_PipingSys.GetListOfPODU();
            if (PODU.Count > 0)
            {
                foreach (P_ODU pOdu in PODU)
                {
                    pOdu.InitDeviceDate(this);
                }

                m_SystemDeviceData.m_FloorGuid = PODU[0].m_DeviceData.m_FloorGuid;
            }

            return m_SystemDeviceData;
        }
        #region 一次管分歧点信息交互

        /// <summary>
        /// Attaches the handlers that keep m_PipingSys in step with pipe edits. These cover the
        /// waiting-pipe collection, the length and elbow events of each waiting pipe's data, the
        /// vertical-pipe collection, and each vertical pipe's property, up/down-pipe and BranchY
        /// events. Call it once m_PipingSys and the vertical pipes are in place; items added later
        /// are hooked by the collection handlers.
        /// </summary>
        public void Register()
        {
            if (m_PipingSys != null)
            {
                // Removing before adding leaves exactly one subscription on the waiting-pipe
                // collection, however often Register runs.
                m_PipingSys.m_WaitPipe.CollectionChanged -= M_WaitPipe_CollectionChanged;
                m_PipingSys.m_WaitPipe.CollectionChanged += M_WaitPipe_CollectionChanged;

                foreach (BasePipe pipe in m_PipingSys.m_WaitPipe)
                {
                    pipe.m_PipeData.PipeLengthChanged += M_PipeData_PipeLengthChanged;
                    pipe.m_PipeData.PipeElbowsChanged += M_PipeData_PipeElbowsChanged;
                }
            }

            m_VerticalPipes.CollectionChanged += M_VerticalPipes_CollectionChanged;
            foreach (VerticalPipe vp in m_VerticalPipes)
            {
                vp.PropertyChanged += VPipe_PropertyChanged;
                vp.UpDownPipeChangedEvent += VerticalPipe_UpDownPipeChangedEvent;
                vp.BranchYChangedEvent += VerticalPipe_BranchYChangedEvent;
            }
        }

        /// <summary>
        /// Moves the length and elbow handlers from pipes leaving m_WaitPipe to pipes entering it.
        /// AddPipe and DeletePipe reach here through the collection's change notifications. Items
        /// whose m_PipeData is null are skipped.
        /// </summary>
        private void M_WaitPipe_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (var Item in e.OldItems)
                {
                    BasePipe pipe = Item as BasePipe;
                    if (pipe.m_PipeData != null)
                    {
                        pipe.m_PipeData.PipeLengthChanged -= M_PipeData_PipeLengthChanged;
                        pipe.m_PipeData.PipeElbowsChanged -= M_PipeData_PipeElbowsChanged;
                    }
                }
            }
            if (e.NewItems != null)
            {
                foreach (var Item in e.NewItems)
                {
                    BasePipe pipe = Item as BasePipe;

                    if (pipe.m_PipeData != null)
                    {
                        pipe.m_PipeData.PipeLengthChanged += M_PipeData_PipeLengthChanged;
                        pipe.m_PipeData.PipeElbowsChanged += M_PipeData_PipeElbowsChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Finds the waiting pipe by the guid carried by the event and stores the new elbow count
        /// on it. If the pipe has a merged vertical pipe, that vertical pipe refreshes its
        /// connected lengths and elbows, with false passed for an elbow change. Events for guids
        /// not in m_WaitPipe are ignored.
        /// </summary>
        private void M_PipeData_PipeElbowsChanged(Guid DeviceGuid, int Elbows)
        {
            if (m_PipingSys != null)
            {
                BasePipe pipe = m_PipingSys.m_WaitPipe.FirstOrDefault(item => item.m_GuidSelf == DeviceGuid);

                if (pipe != null)
                {
                    pipe.m_iElbows = Elbows;

                    if (pipe.m_MergeVerticalPipe != null)
                    {
                        pipe.m_MergeVerticalPipe.UpdateConnectPipeLengthElbows(false);
                    }
                }
            }
        }

        /// <summary>
        /// Applies a new length from the event to the waiting pipe with that guid, then refreshes
        /// the merged vertical pipe with true. The incoming value is divided by 1000 before it is
        /// stored: a length of 2500 becomes a CalcValue of 2.5.
        /// </summary>
        private void M_PipeData_PipeLengthChanged(Guid DeviceGuid, double Length)
        {
            if (m_PipingSys != null)
            {
                BasePipe pipe = m_PipingSys.m_WaitPipe.FirstOrDefault(item => item.m_GuidSelf == DeviceGuid);

                if (pipe != null)
                {
                    // When the pipe is the connect pipe of its merged vertical pipe, the length
                    // goes to the matching entry in that vertical pipe's m_ConnectPipeList rather
                    // than to the pipe found in m_WaitPipe. In every other case, the waiting pipe
                    // itself is updated.
                    if (pipe.m_MergeVerticalPipe != null && pipe.m_MergeVerticalPipe.m_ConnectPipe.m_GuidSelf == DeviceGuid)
                    {
                        BasePipe tmpPipe = pipe.m_MergeVerticalPipe.m_ConnectPipeList.FirstOrDefault(item => item.m_GuidSelf == DeviceGuid);
                        if (tmpPipe != null)
                        {
                            tmpPipe.m_douLength = new VRFCommon.Units.Length() { CalcValue = Length / 1000 };
                        }
                    }
                    else
                    {
                        pipe.m_douLength = new VRFCommon.Units.Length() { CalcValue = Length / 1000 };
                    }

                    if (pipe.m_MergeVerticalPipe != null)
                    {
                        pipe.m_MergeVerticalPipe.UpdateConnectPipeLengthElbows(true);
                    }
                }
            }
        }

        /// <summary>
        /// Detaches the collection handlers and each vertical pipe's handlers that Register
        /// attached.
        /// </summary>
        public void Unregister()
        {
            if (m_PipingSys != null)
            {
                m_PipingSys.m_WaitPipe.CollectionChanged -= M_WaitPipe_CollectionChanged;
            }

            m_VerticalPipes.CollectionChanged -= M_VerticalPipes_CollectionChanged;
            foreach (VerticalPipe vp in m_VerticalPipes)
            {
                vp.PropertyChanged -= VPipe_PropertyChanged;
                vp.UpDownPipeChangedEvent -= VerticalPipe_UpDownPipeChangedEvent;
                vp.BranchYChangedEvent -= VerticalPipe_BranchYChangedEvent;
            }
        }

        /// <summary>
        /// Unhooks vertical pipes that leave m_VerticalPipes. For each one that arrives, it
        /// initialises the pipe's status and hooks its property, up/down-pipe and BranchY events.
        /// It also puts the pipe's BranchY and its up and down pipes into the waiting lists through
        /// AddBranchY and AddPipe, which replace any entry with the same guid. Null entries are
        /// skipped.
        /// </summary>
        private void M_VerticalPipes_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (var Item in e.OldItems)
                {
                    VerticalPipe vp = Item as VerticalPipe;
                    if (vp != null)
                    {
                        vp.PropertyChanged -= VPipe_PropertyChanged;
                        vp.UpDownPipeChangedEvent -= VerticalPipe_UpDownPipeChangedEvent;
                        vp.BranchYChangedEvent -= VerticalPipe_BranchYChangedEvent;
                    }
                }
            }

            if (e.NewItems != null)
            {
                foreach (var Item in e.NewItems)
                {
                    VerticalPipe vp = Item as VerticalPipe;
                    if (vp != null)
                    {
                        // Status is initialised before the handlers are attached, so changes made
                        // during initialisation do not run VPipe_PropertyChanged for this pipe.
                        vp.InitVerticalPipeStatus();
                        vp.PropertyChanged += VPipe_PropertyChanged;
                        vp.UpDownPipeChangedEvent += VerticalPipe_UpDownPipeChangedEvent;
                        vp.BranchYChangedEvent += VerticalPipe_BranchYChangedEvent;

                        AddBranchY(vp.m_BranchY);
                        AddPipe(vp.m_PipeUp);
                        AddPipe(vp.m_PipeDown);
                    }
                }
            }
        }

        /// <summary>
        /// Reacts to a vertical pipe's property changes by property name. Names not listed here are
        /// ignored, as are senders that are not a VerticalPipe. Each case recomputes only what
        /// depends on that property, calling the vertical pipe's methods in the order shown.
        /// </summary>
        private void VPipe_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            VerticalPipe d = sender as VerticalPipe;
            if (d != null)
            {
                switch (e.PropertyName)
                {
                    case "m_OutdoorFloorVerticalPipeType":
                        {
                            d.FindOutdoor();//寻找OutDoor楼层的上管，下管
                            d.SetBranchDirectionDefaultStatus();
                            d.UpdateBranchYUpstreamPipe();
                            break;
                        }
                    // A change of either floor neighbour also rebuilds the floor and up/down pipe
                    // relations before the branch direction and BranchY upstream pipe are reset,
                    // unlike the outdoor-floor case above.
                    case "m_FloorUp":
                    case "m_FloorDown":
                        {
                            d.FindOutdoor();
                            d.UpdateFloorRelationship();
                            d.UpdatePipeUpDownRelationship();
                            d.SetBranchDirectionDefaultStatus();
                            d.UpdateBranchYUpstreamPipe();
                            break;
                        }
                    // Only UpAndDown builds the BranchY with true; every other connector status
                    // passes false.
                    case "m_ConnectorStatus":
                        {
                            switch (d.m_ConnectorStatus)
                            {
                                case VerticalPipeType.UpAndDown:
                                    {
                                        d.InitBranchY(true);
                                        break;
                                    }
                                default:
                                    {
                                        d.InitBranchY(false);
                                        break;
                                    }

                            }
                            break;
                        }
                    case "m_OutdoorDirection":
                        {
                            switch (d.m_OutdoorDirection)
                            {
                                case OutdoorDirection.ToThis:
                                    {
                                        if (d.m_FloorDown != null)
                                        {
                                            d.m_FloorDown.m_OutdoorDirection = OutdoorDirection.ToUp;
                                        }

                                        if (d.m_FloorUp != null)
                                        {
                                            d.m_FloorUp.m_OutdoorDirection = OutdoorDirection.ToDown;
                                        }
                                        break;
                                    }
                                case OutdoorDirection.ToUp:
                                    {
                                        if (d.m_FloorDown != null)
                                        {
                                            d.m_FloorDown.m_OutdoorDirection = OutdoorDirection.ToUp;
                                        }

                                        break;
                                    }
                                case OutdoorDirection.ToDown:
                                    {
                                        if (d.m_FloorUp != null)
                                        {
                                            d.m_FloorUp.m_OutdoorDirection = OutdoorDirection.ToDown;
                                        }
                                        break;
                                    }
                                case OutdoorDirection.Default:
                                    {
                                        break;
                                    }
                            }
                            break;
                        }
                    // A length change on one side updates only that side's pipe.
                    case "m_LengthUp":
                        {
                            d.UpdatePipeUpLength();
                            break;
                        }
                    case "m_LengthDown":
                        {
                            d.UpdatePipeDownLength();
                            break;
                        }
                    case "m_VerticalPipeBranchDirection":
                        {
                            d.UpdateBranchYUpstreamPipe();
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Swaps the replaced pipe for the new one in m_WaitPipe; DeletePipe and AddPipe ignore
        /// null on either side.
        /// </summary>
        private void VerticalPipe_UpDownPipeChangedEvent(CuPipe oldPipe, CuPipe newPipe)
        {
            DeletePipe(oldPipe);

            AddPipe(newPipe);
        }

        /// <summary>
        /// Brings the edited system's branches, pipes, IDUs and vertical pipes back in line with
        /// oldSys. Branches and pipes are paired by index. When this system already has entries,
        /// each one is reinitialised from the old entry at the same position, so this list needs at
        /// least as many entries as oldSys. When it has none, the old objects themselves are added.
        /// IDUs and vertical pipes are matched by guid instead, and the old instance takes the
        /// slot; unmatched ones stay as they are.
        /// </summary>
        public void UpdateBranchPipeAsEditSysDeepCopy(ProjectSystem oldSys)
        {
            if (m_PipingSys.m_WaitBranch != null && oldSys.m_PipingSys.m_WaitBranch != null)
            {
                if (m_PipingSys.m_WaitBranch.Count > 0)
                {
                    for (int i = 0; i < oldSys.m_PipingSys.m_WaitBranch.Count; i++)
                    {
                        m_PipingSys.m_WaitBranch[i].InitDeviceData(oldSys.m_PipingSys.m_WaitBranch[i].m_DeviceData);
                    }
                }
                else
                {
                    for (int i = 0; i < oldSys.m_PipingSys.m_WaitBranch.Count; i++)
                    {
                        m_PipingSys.m_WaitBranch.Add(oldSys.m_PipingSys.m_WaitBranch[i]);
                    }
                }
            }

            if (m_PipingSys.m_WaitPipe != null && oldSys.m_PipingSys.m_WaitPipe != null)
            {
                if (m_PipingSys.m_WaitPipe.Count > 0)
                {
                    for (int i = 0; i < oldSys.m_PipingSys.m_WaitPipe.Count; i++)
                    {
                        m_PipingSys.m_WaitPipe[i].SetPipeData(oldSys.m_PipingSys.m_WaitPipe[i].m_PipeData);
                    }
                }
                else
                {
                    for (int i = 0; i < oldSys.m_PipingSys.m_WaitPipe.Count; i++)
                    {
                        m_PipingSys.m_WaitPipe.Add(oldSys.m_PipingSys.m_WaitPipe[i]);
                    }
                }
            }

            // Replacing by index keeps each IDU at its position; on an ObservableCollection this
            // raises a replace notification rather than a remove plus an add.
            for (int i = 0; i < m_SysIDU.Count; i++)
            {
                SystemIDU SysIDU_old = oldSys.m_SysIDU.FirstOrDefault(item => item.m_GuidSelf == m_SysIDU[i].m_GuidSelf);
                if (SysIDU_old != null)
                {
                    m_SysIDU[i] = SysIDU_old;
                }
            }

            // Setting an element of m_VerticalPipes raises a replace change.
            // M_VerticalPipes_CollectionChanged then unhooks the outgoing pipe, hooks the incoming
            // one, and puts its BranchY and pipes into the waiting lists.
            for (int i = 0; i < m_VerticalPipes.Count; i++)
            {
                VerticalPipe v = oldSys.m_VerticalPipes.FirstOrDefault(item => item.m_DeviceData.m_DeviceGuid == m_VerticalPipes[i].m_DeviceData.m_DeviceGuid);
                if (v != null)
                {
                    m_VerticalPipes[i] = v;
                }
            }
        }

        /// <summary>
        /// Adds a pipe to m_WaitPipe while keeping guids unique by first removing any entries with
        /// the same guid. For example, if m_WaitPipe holds two entries with the pipe's guid, both
        /// are removed and only the given instance remains. Null is ignored.
        /// </summary>
        public void AddPipe(CuPipe pipe)
        {
            if (pipe != null)
            {
                // The matches are copied with ToList before removing, because removing from
                // m_WaitPipe while the Where query is still enumerating it would throw.
                foreach (BasePipe item in m_PipingSys.m_WaitPipe.Where(item => item.m_GuidSelf == pipe.m_GuidSelf).ToList())
                {
                    m_PipingSys.m_WaitPipe.Remove(item);
                }

                m_PipingSys.m_WaitPipe.Add(pipe);
            }
        }

        /// <summary>
        /// Removes every waiting pipe with this pipe's guid, whether or not it is the same
        /// instance; null is ignored.
        /// </summary>
        public void DeletePipe(CuPipe pipe)
        {
            if (pipe != null)
            {
                foreach (BasePipe item in m_PipingSys.m_WaitPipe.Where(item => item.m_GuidSelf == pipe.m_GuidSelf).ToList())
                {
                    m_PipingSys.m_WaitPipe.Remove(item);
                }
            }
        }

        /// <summary>
        /// Same swap as for pipes, applied to the waiting branches.
        /// </summary>
        private void VerticalPipe_BranchYChangedEvent(BranchY oldBranchY, BranchY newBranchY)
        {
            DeleteBranchY(oldBranchY);
            AddBranchY(newBranchY);
        }

        /// <summary>
        /// Adds the BranchY to m_WaitBranch after removing any branch with the same guid, so each
        /// guid appears once; null is ignored.
        /// </summary>
        public void AddBranchY(BranchY branch)
        {
            if (branch != null)
            {
                foreach (BaseBranch item in m_PipingSys.m_WaitBranch.Where(item => item.m_GuidSelf == branch.m_GuidSelf).ToList())
                {
                    m_PipingSys.m_WaitBranch.Remove(item);
                }

                m_PipingSys.m_WaitBranch.Add(branch);
            }
        }

        /// <summary>
        /// Removes branches with this guid from m_WaitBranch and, for a HeatPumpPipingSys, also
        /// from its indoor piping system's branch list. AddBranchY touches only m_WaitBranch.
        /// </summary>
        public void DeleteBranchY(BranchY branch)
        {
            if (branch != null)
            {
                foreach (BaseBranch item in m_PipingSys.m_WaitBranch.Where(item => item.m_GuidSelf == branch.m_GuidSelf).ToList())
                {
                    m_PipingSys.m_WaitBranch.Remove(item);
                }

                HeatPumpPipingSys HPPypingSys = m_PipingSys as HeatPumpPipingSys;
                if (HPPypingSys != null)
                {
                    foreach (BaseBranch item in HPPypingSys.m_IndoorPipingSys.m_obBranch.Where(item => item.m_GuidSelf == branch.m_GuidSelf).ToList())
                    {
                        HPPypingSys.m_IndoorPipingSys.m_obBranch.Remove(item);
                    }
                }
            }
        }
        #endregion 一次管分歧点信息交互

        /// <summary>
        /// Adds a vertical pipe only when no pipe with the same device guid is present. Adding
        /// fires M_VerticalPipes_CollectionChanged, which initialises and hooks the pipe once
        /// Register has attached that handler.
        /// </summary>
        public void AddVerticalPipe(VerticalPipe verticalPipe)
        {
            if (this.m_VerticalPipes.FirstOrDefault(item => item.m_DeviceData.m_DeviceGuid == verticalPipe.m_DeviceData.m_DeviceGuid) == null)
            {
                m_VerticalPipes.Add(verticalPipe);
            }
        }

        /// <summary>
        /// Looks the pipe up by device guid and cuts both floor links before removing it, so the
        /// neighbours no longer point at it and it no longer points at them. An unknown guid does
        /// nothing.
        /// </summary>
        public void RemoveVerticalPipe(Guid vpipeID)
        {
            VerticalPipe item = this.m_VerticalPipes.FirstOrDefault(item1 => item1.m_DeviceData.m_DeviceGuid == vpipeID);
            if (item != null)
            {
                if (item.m_FloorUp != null)
                {
                    item.m_FloorUp.m_FloorDown = null;
                    item.m_FloorUp = null;
                }

                if (item.m_FloorDown != null)
                {
                    item.m_FloorDown.m_FloorUp = null;
                    item.m_FloorDown = null;
                }

                this.m_VerticalPipes.Remove(item);
            }
        }

        /// <summary>
        /// Collects the distinct floor guids of the system's IDUs in first-seen order: IDUs on
        /// floors A, B, A give [A, B]. An empty m_SysIDU gives an empty collection.
        /// </summary>
        public ObservableCollection<Guid> GetAllIndoorFloorGuid()
        {
            ObservableCollection<Guid> guidList = new ObservableCollection<Guid>();
            foreach (var obj in this.m_SysIDU)
            {
                if (!guidList.Contains(obj.m_DeviceData.m_FloorGuid))
                {
                    guidList.Add(obj.m_DeviceData.m_FloorGuid);
                }
            }

            return guidList;
        }

        /// <summary>
        /// Returns the first vertical pipe on the given floor, or null; GetVerticalPipeByFloorGuid
        /// runs the same lookup.
        /// </summary>
        public VerticalPipe GetFloorVerticalPipe(Guid floorGuid)
        {

            return this.m_VerticalPipes.FirstOrDefault(item => item.m_DeviceData.m_FloorGuid == floorGuid);

        }
        /// <summary>
        /// Returns the first vertical pipe whose device guid matches, or null.
        /// </summary>
        public VerticalPipe GetVerticalPipe(Guid VpGuid)
        {

            return this.m_VerticalPipes.FirstOrDefault(item => item.m_DeviceData.m_DeviceGuid == VpGuid);

        }
        public VerticalPipe GetVerticalPipeByFloorGuid(Guid floorGudi)
        {

            return this.m_VerticalPipes.FirstOrDefault(item => item.m_DeviceData.m_FloorGuid == floorGudi);

        }



        /// <summary>
        /// Returns null for any index outside 0 to Count−1, for example -1 or Count, instead of
        /// throwing.
        /// </summary>
        public VerticalPipe GetVerticalPipe(int index)
        {
            if (index > -1 && index < this.m_VerticalPipes.Count)
            {
                return this.m_VerticalPipes[index];
            }
            return null;

        }

        /// <summary>
        /// Marks which vertical pipes lie on the floor of the system's device data, then sets
        /// branch directions. The first pass flags each pipe YES or NO and remembers the last
        /// non-Default branch direction it sees. The second pass calls FindOutdoor on every pipe.
        /// Only when some pipe lies on the ODU floor does it then assign directions: a YES pipe
        /// with a BranchY gets the remembered direction (Up if none), a YES pipe without one gets
        /// Default, and every other pipe is reset to Default. With no pipe on the ODU floor,
        /// directions stay as they were.
        /// </summary>
        public void UpdataVerticalPipeOduStatus()
        {
            bool OutdoorBool = false;
            VerticalPipeBranchDirection DataTemp = VerticalPipeBranchDirection.Default;
            foreach (VerticalPipe item in m_VerticalPipes)
            {
                if (item.m_VerticalPipeBranchDirection != VerticalPipeBranchDirection.Default)
                {
                    DataTemp = item.m_VerticalPipeBranchDirection;
                }

                if (item.m_DeviceData.m_FloorGuid == this.m_SystemDeviceData.m_FloorGuid)
                {
                    item.m_OutdoorFloorVerticalPipeType = OutdoorFloorVerticalPipeType.YES;
                    OutdoorBool = true;
                }
                else
                {
                    item.m_OutdoorFloorVerticalPipeType = OutdoorFloorVerticalPipeType.NO;
                }
            }
            foreach (VerticalPipe item in m_VerticalPipes)
            {
                item.FindOutdoor();

                if (OutdoorBool)
                {
                    switch (item.m_OutdoorFloorVerticalPipeType)
                    {
                        case OutdoorFloorVerticalPipeType.YES:
                            {
                                if (item.m_BranchY != null)
                                {
                                    if (DataTemp != VerticalPipeBranchDirection.Default)
                                    {
                                        item.m_VerticalPipeBranchDirection = DataTemp;
                                    }
                                    else
                                    {
                                        // Example: pipes on floors A (ODU floor, with BranchY,
                                        // Default) and B (Down) leave A with Down and B with
                                        // Default. If both had been Default, A would get Up.
                                        item.m_VerticalPipeBranchDirection = VerticalPipeBranchDirection.Up;///如果没有出现part=2 则只能可能全在一层  全在一层 则采用向上的默认值
                                    }
                                }
                                else
                                {
                                    item.m_VerticalPipeBranchDirection = VerticalPipeBranchDirection.Default;
                                }

                                break;
                            }
                        case OutdoorFloorVerticalPipeType.Default:
                        case OutdoorFloorVerticalPipeType.NO:
                        default:
                            {
                                item.m_VerticalPipeBranchDirection = VerticalPipeBranchDirection.Default;
                                break;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// When the ODU type's selector type differs from the system's, every IDU is given the
        /// system's selector type; when they agree, nothing happens.
        /// </summary>
        public void UpdateUnitType()
        {
            if (m_ODUInfo.m_ODUType.m_SelectorType != m_SelectorType)
            {
                m_ODUInfo.m_ODUType = m_ODUInfo.m_ODUType;
                foreach (var item in this.m_SysIDU)
                {
                    item.m_SelectorType = m_SelectorType;
                }
            }
        }

        /// <summary>
        /// Selects or checks the ODU for the current IDUs, then reselects piping. Manual selection
        /// keeps the chosen model and recomputes IDU capacities, ODU capacity and second-amendment
        /// values; automatic selection may change the model. The RoofTop paths take the ODU from
        /// the first IDU. Any exception is logged and rethrown, with its inner exception thrown in
        /// its place when one is present.
        /// </summary>
        public void SelectUnit()
        {
            try
            {
                ODUSelectHelper helper = ODUSelectHelper.GetInstance();
                ODUCalcHelper Calchelper = ODUCalcHelper.GetInstance();
                iProjectContainerHelpr ProCntnHelpr = ProjectContainerHelpr.GetInstance();

                // The series helper is obtained for the current area and frequency, and series are
                // then looked up by the design context's series flag.
                Area Buffer_Area = ProCntnHelpr.GetCurrArea();/// 缓存区域和频率的配置
                FrequenceType Buffer_CurrFreq = ProCntnHelpr.GetCurrFreq();/// 缓存区域和频率的配置
                IDBODUSeriesHelper ODUSeries = DBODUSeriesHelper.GetInstance(Buffer_Area, Buffer_CurrFreq);


                CalcSetting setting = ProCntnHelpr.GetCalcSetting();

                if (m_ODUDgnContext.m_IsManualSelected)//手动选择，外机容量不变，但是需要计算内机容量及联动比例
                {


                    // RoofTop loop. Each pass recomputes IDU capacities and total load against the
                    // candidate, then takes the RoofTopODU held by the first IDU, which must be a
                    // RoofTop; an empty m_SysIDU throws and ends in the catch. The loop stops once
                    // that ODU has the candidate's model or an empty model, and a model not yet
                    // tried becomes the next candidate.
                    if (m_SelectorType == SelectorType.RoofTop)
                    {
                        BaseODUInfo TempODUInfo = this.m_ODUInfo;


                        var Series = ODUSeries.GetODUSeries(this.m_ODUDgnContext.m_strSeriesFlag);

                        bool IsMatch = false;
                        List<BaseODUInfo> TempOduNo = new List<BaseODUInfo>();
                        RoofTopODU tmpODU = null;
                        do
                        {
                            this.m_Mes.Clear();

                            CalaAllSysIDUActualCapa(TempODUInfo, this.m_SysIDU);

                            m_ODUDgnContext = Project.Project.CalcAllIndoorUnitTotalLoadRequired(this.m_SysIDU, m_ODUDgnContext);
                            List<BaseIDUInfo> TotalIDUInfo = GetTotalIDUInfo(this.m_SysIDU);

                            RoofTop ID1 = this.m_SysIDU[0].m_IDUInfo as RoofTop;
                            tmpODU = ID1.m_RoofTopODUInfo;
                            if (TempODUInfo.m_strModel == tmpODU.m_strModel || string.IsNullOrEmpty(tmpODU.m_strModel))
                            {
                                IsMatch = true;
                            }

                            if (!TempOduNo.Any(p => p.m_strModel == tmpODU.m_strModel) || IsMatch)
                            {
                                TempODUInfo = tmpODU;

                                TempOduNo.Add(tmpODU);
                            }

                        } while (!IsMatch);

                        // When the result is still the system's own ODU object (same guid), the
                        // computed capacities, power inputs and coefficients are copied into it so
                        // the existing instance stays in place; otherwise the new ODU replaces it.
                        if (TempODUInfo.m_GuidSelf == this.m_ODUInfo.m_GuidSelf)
                        {
                            m_ODUInfo.m_douActual_C = TempODUInfo.m_douActual_C;
                            m_ODUInfo.m_douActual_H = TempODUInfo.m_douActual_H;
                            m_ODUInfo.m_douActual_S = TempODUInfo.m_douActual_S;
                            m_ODUInfo.m_douActualCapaRatio = TempODUInfo.m_douActualCapaRatio;
                            m_ODUInfo.m_douActualPI_C = TempODUInfo.m_douActualPI_C;
                            m_ODUInfo.m_douActualPI_H = TempODUInfo.m_douActualPI_H;
                            m_ODUInfo.m_douCoeff_a_C = TempODUInfo.m_douCoeff_a_C;
                            m_ODUInfo.m_douCoeff_a_H = TempODUInfo.m_douCoeff_a_H;
                            m_ODUInfo.m_douCoeff_b_C = TempODUInfo.m_douCoeff_b_C;
                            m_ODUInfo.m_douCoeff_b_H = TempODUInfo.m_douCoeff_b_H;
                            m_ODUInfo.m_douCoeff_c = TempODUInfo.m_douCoeff_c;
                            m_ODUInfo.m_douCoeff_n = TempODUInfo.m_douCoeff_n;
                            m_ODUInfo.m_douCoeff_PI_C = TempODUInfo.m_douCoeff_PI_C;
                            m_ODUInfo.m_douCoeff_PI_H = TempODUInfo.m_douCoeff_PI_H;
                            m_ODUInfo.m_douPI_C = TempODUInfo.m_douPI_C;
                            m_ODUInfo.m_douPI_H = TempODUInfo.m_douPI_H;
                        }
                        else
                        {
                            m_ODUInfo = TempODUInfo;
                        }

                    }
                    else
                    {
                        // Non-RoofTop manual selection. IDU capacities are recomputed against the
                        // current ODU, their unit capacities are summed into m_SysIDUCapa, and
                        // ODUCalcHelper adjusts the ODU capacity. One second-amendment value is
                        // then computed and given to every IDU and to the ODU.
                        this.m_Mes.Clear();

                        CalaAllSysIDUActualCapa(m_ODUInfo, this.m_SysIDU);


                        List<BaseIDUInfo> TotalIDUInfo = GetTotalIDUInfo(this.m_SysIDU);
                        Energy tmpCapa = new Energy();
                        // Example: IDUs of 2.8 and 3.6 give an m_SysIDUCapa of 6.4.
                        foreach (BaseIDUInfo item in TotalIDUInfo)
                        {
                            tmpCapa.CalcValue += item.m_douUnitCapa.CalcValue;
                        }

                        this._ODUDgnContext.m_SysIDUCapa = tmpCapa;

                        this.m_ODUInfo = Calchelper.ModifyOutdoorUnitCapacity(setting, this.m_ODUInfo, this._ODUDgnContext, TotalIDUInfo);

                        // The helper is built after ModifyOutdoorUnitCapacity, so it receives the
                        // adjusted m_ODUInfo.
                        SecondAmendmentHelper tmpHelper = new SecondAmendmentHelper(TotalIDUInfo, m_ODUInfo, setting);

                        foreach (BaseIDUInfo item in TotalIDUInfo)
                        {
                            item.SecondAmendment = tmpHelper.GetSecondAmendment();
                        }
                        m_ODUInfo.SecondAmendment = tmpHelper.GetSecondAmendment();//不确定外机的二次补正系数是否在调整中计算，因此外机在此处赋值二次补正系数
                    }

                }
                else//自动选择，外机有容量段标记，可能会需要调整容量
                {
                    // Automatic RoofTop selection runs the same loop and copy-back as the manual
                    // RoofTop path.
                    if (m_SelectorType == SelectorType.RoofTop)
                    {
                        BaseODUInfo TempODUInfo = this.m_ODUInfo;


                        var Series = ODUSeries.GetODUSeries(this.m_ODUDgnContext.m_strSeriesFlag);

                        bool IsMatch = false;
                        List<BaseODUInfo> TempOduNo = new List<BaseODUInfo>();
                        RoofTopODU tmpODU = null;
                        do
                        {
                            this.m_Mes.Clear();

                            CalaAllSysIDUActualCapa(TempODUInfo, this.m_SysIDU);

                            m_ODUDgnContext = Project.Project.CalcAllIndoorUnitTotalLoadRequired(this.m_SysIDU, m_ODUDgnContext);
                            List<BaseIDUInfo> TotalIDUInfo = GetTotalIDUInfo(this.m_SysIDU);

                            RoofTop ID1 = this.m_SysIDU[0].m_IDUInfo as RoofTop;
                            tmpODU = ID1.m_RoofTopODUInfo;
                            if (TempODUInfo.m_strModel == tmpODU.m_strModel || string.IsNullOrEmpty(tmpODU.m_strModel))
                            {
                                IsMatch = true;
                            }

                            if (!TempOduNo.Any(p => p.m_strModel == tmpODU.m_strModel) || IsMatch)
                            {
                                TempODUInfo = tmpODU;

                                TempOduNo.Add(tmpODU);
                            }

                        } while (!IsMatch);

                        if (TempODUInfo.m_GuidSelf == this.m_ODUInfo.m_GuidSelf)
                        {
                            m_ODUInfo.m_douActual_C = TempODUInfo.m_douActual_C;
                            m_ODUInfo.m_douActual_H = TempODUInfo.m_douActual_H;
                            m_ODUInfo.m_douActual_S = TempODUInfo.m_douActual_S;
                            m_ODUInfo.m_douActualCapaRatio = TempODUInfo.m_douActualCapaRatio;
                            m_ODUInfo.m_douActualPI_C = TempODUInfo.m_douActualPI_C;
                            m_ODUInfo.m_douActualPI_H = TempODUInfo.m_douActualPI_H;
                            m_ODUInfo.m_douCoeff_a_C = TempODUInfo.m_douCoeff_a_C;
                            m_ODUInfo.m_douCoeff_a_H = TempODUInfo.m_douCoeff_a_H;
                            m_ODUInfo.m_douCoeff_b_C = TempODUInfo.m_douCoeff_b_C;
                            m_ODUInfo.m_douCoeff_b_H = TempODUInfo.m_douCoeff_b_H;
                            m_ODUInfo.m_douCoeff_c = TempODUInfo.m_douCoeff_c;
                            m_ODUInfo.m_douCoeff_n = TempODUInfo.m_douCoeff_n;
                            m_ODUInfo.m_douCoeff_PI_C = TempODUInfo.m_douCoeff_PI_C;
                            m_ODUInfo.m_douCoeff_PI_H = TempODUInfo.m_douCoeff_PI_H;
                            m_ODUInfo.m_douPI_C = TempODUInfo.m_douPI_C;
                            m_ODUInfo.m_douPI_H = TempODUInfo.m_douPI_H;
                        }
                        else
                        {
                            m_ODUInfo = TempODUInfo;
                        }

                    }
                    else
                    {
                        // Automatic selection for other types. Each pass recomputes IDU capacities
                        // and load against the candidate, asks ODUSelectHelper for a unit, applies
                        // the second amendment, and then decides whether to stop. Without a series
                        // for the flag, the method returns at once, skipping the XRZ check and
                        // piping selection.
                        BaseODUInfo TempODUInfo = this.m_ODUInfo;


                        var ODUSery = ODUSeries.GetODUSeries(this.m_ODUDgnContext.m_strSeriesFlag);
                        if (ODUSery == null)
                        {
                            return;
                        }

                        bool IsMatch = false;
                        List<BaseODUInfo> TempOduNo = new List<BaseODUInfo>();
                        do
                        {
                            this.m_Mes.Clear();

                            CalaAllSysIDUActualCapa(TempODUInfo, this.m_SysIDU);

                            m_ODUDgnContext = Project.Project.CalcAllIndoorUnitTotalLoadRequired(this.m_SysIDU, m_ODUDgnContext);
                            List<BaseIDUInfo> TotalIDUInfo = GetTotalIDUInfo(this.m_SysIDU);

                            BaseODUInfo tmpODU = helper.SelectUnit(setting, ODUSery, TotalIDUInfo, m_ODUDgnContext, m_Mes, false);
                            // In Canvas mode, a result with an empty model is not used; the second
                            // amendment is applied to the current candidate instead.
                            BaseODUInfo tmpODUAmen = (m_SelectionDesignMode == SelectionDesignMode.Canvas && string.IsNullOrEmpty(tmpODU.m_strModel)) ? TempODUInfo : tmpODU;
                            SecondAmendmentHelper tmpHelper = new SecondAmendmentHelper(TotalIDUInfo, tmpODUAmen, setting);

                            foreach (BaseIDUInfo item in TotalIDUInfo)
                            {
                                item.SecondAmendment = tmpHelper.GetSecondAmendment();
                            }
                            tmpODUAmen.SecondAmendment = tmpHelper.GetSecondAmendment();//不确定外机的二次补正系数是否在调整中计算，因此外机在此处赋值二次补正系数

                            // Stop when the helper returns the candidate's model again or an empty
                            // model.
                            if (TempODUInfo.m_strModel == tmpODU.m_strModel || string.IsNullOrEmpty(tmpODU.m_strModel))
                            {
                                IsMatch = true;
                            }

                            // Also stop when the helper returns an already adopted model that is
                            // smaller than the current candidate, which keeps the larger one.
                            // Example: starting from X, the helper gives B (25) and then C (28),
                            // and both are adopted. If it then gives B again, 28 > 25 ends the
                            // loop with C.
                            if (TempOduNo.Any(p => p.m_strModel == tmpODU.m_strModel) && TempODUInfo.m_douUnitCapa.CalcValue > tmpODU.m_douUnitCapa.CalcValue)
                            {
                                IsMatch = true;
                            }

                            // Only a model not yet adopted becomes the next candidate. In Canvas
                            // mode, an empty model clears the messages instead and leaves the
                            // candidate unchanged.
                            if (!TempOduNo.Any(p => p.m_strModel == tmpODU.m_strModel))
                            {
                                if (m_SelectionDesignMode == SelectionDesignMode.Canvas && string.IsNullOrEmpty(tmpODU.m_strModel))
                                {
                                    m_Mes.Clear();
                                }
                                else
                                {
                                    TempODUInfo = tmpODU;
                                    TempOduNo.Add(tmpODU);
                                }
                            }

                        } while (!IsMatch);

                        // Same-instance copy-back as above, except that the actual capacities come
                        // from the _Transit fields and the second amendment is copied too.
                        if (TempODUInfo.m_GuidSelf == this.m_ODUInfo.m_GuidSelf)
                        {
                            m_ODUInfo.SecondAmendment = TempODUInfo.SecondAmendment;

                            m_ODUInfo.m_douActual_C = TempODUInfo.m_douActual_C_Transit;
                            m_ODUInfo.m_douActual_H = TempODUInfo.m_douActual_H_Transit;
                            m_ODUInfo.m_douActual_S = TempODUInfo.m_douActual_S_Transit;
                            m_ODUInfo.m_douActualCapaRatio = TempODUInfo.m_douActualCapaRatio;
                            m_ODUInfo.m_douActualPI_C = TempODUInfo.m_douActualPI_C;
                            m_ODUInfo.m_douActualPI_H = TempODUInfo.m_douActualPI_H;
                            m_ODUInfo.m_douCoeff_a_C = TempODUInfo.m_douCoeff_a_C;
                            m_ODUInfo.m_douCoeff_a_H = TempODUInfo.m_douCoeff_a_H;
                            m_ODUInfo.m_douCoeff_b_C = TempODUInfo.m_douCoeff_b_C;
                            m_ODUInfo.m_douCoeff_b_H = TempODUInfo.m_douCoeff_b_H;
                            m_ODUInfo.m_douCoeff_c = TempODUInfo.m_douCoeff_c;
                            m_ODUInfo.m_douCoeff_n = TempODUInfo.m_douCoeff_n;
                            m_ODUInfo.m_douCoeff_PI_C = TempODUInfo.m_douCoeff_PI_C;
                            m_ODUInfo.m_douCoeff_PI_H = TempODUInfo.m_douCoeff_PI_H;
                            m_ODUInfo.m_douPI_C = TempODUInfo.m_douPI_C;
                            m_ODUInfo.m_douPI_H = TempODUInfo.m_douPI_H;
                        }
                        else
                        {
                            m_ODUInfo = TempODUInfo;
                        }

                    }

                    ///特定机型接入XRZ 校验的逻辑 
                    if (this.is_Access_XRZ)
                    {
                        // The XRZ count times 18 must lie between 0.9 and 1.5 times the ODU unit
                        // capacity. Example: 5 XRZ give 90. A capacity of 80 allows 72 to 120 and
                        // passes, while a capacity of 120 allows 108 to 180 and fails. On failure,
                        // Error039 is added to the messages and thrown. This check runs only for
                        // automatic selection.
                        if (m_SysXRZ.Count * 18 < m_ODUInfo.m_douUnitCapa.CalcValue * 0.9 || m_SysXRZ.Count * 18 > m_ODUInfo.m_douUnitCapa.CalcValue * 1.5)
                        {
                            this.m_Mes.Add(MesType.Error, "Error039");
                            throw new Exception("Error039");
                        }
                    }
                }

                // Piping is reselected once the ODU is settled. The available diameters are set
                // from the current project first, and PipingSelect runs before PipingCommHandler.
                if (m_PipingSys != null)
                {
                    PipeDimensionCvrt.SetDiaAvailable(((ProjectContainerHelpr)ProCntnHelpr).GetCurrProject().GetAvailablePipingDia());

                    m_PipingSys.PipingSelect();
                    m_PipingSys.PipingCommHandler();
                }
            }
            catch (Exception ex)
            {
                // Failures from CalaAllSysIDUActualCapa arrive as the AggregateException that
                // Parallel.ForEach raises. Rethrowing the inner exception passes on the first
                // wrapped exception and its message, such as the codes checked in
                // m_PipingSys_PipingSysHaveDoneEnevt.
                VRFHelper.Logger.Log(LogType.Error, ex);
                if (ex.InnerException != null)
                {
                    throw ex.InnerException;
                }
                else
                {
                    throw ex;
                }
            }
        }


        /// <summary>
        /// Variant that writes manual-selection results to the given system's ODU, using this
        /// system's design context and IDUs. Manual selection only adjusts sys.m_ODUInfo, without
        /// recomputing IDU capacities or the second amendment. Automatic selection updates this
        /// system's own ODU as SelectUnit() does, but ends the loop as soon as the helper returns
        /// an already adopted model. Exceptions are logged and not rethrown.
        /// </summary>
        public void SelectUnit(ProjectSystem sys)
        {
            try
            {
                ODUSelectHelper helper = ODUSelectHelper.GetInstance();
                ODUCalcHelper Calchelper = ODUCalcHelper.GetInstance();
                iProjectContainerHelpr ProCntnHelpr = ProjectContainerHelpr.GetInstance();

                Area Buffer_Area = ProCntnHelpr.GetCurrArea();/// 缓存区域和频率的配置
                FrequenceType Buffer_CurrFreq = ProCntnHelpr.GetCurrFreq();/// 缓存区域和频率的配置
                IDBODUSeriesHelper ODUSeries = DBODUSeriesHelper.GetInstance(Buffer_Area, Buffer_CurrFreq);

                CalcSetting setting = ProCntnHelpr.GetCalcSetting();

                if (m_ODUDgnContext.m_IsManualSelected)//手动选择，外机容量不变，但是需要计算内机容量及联动比例
                {
                    this.m_Mes.Clear();
                    List<BaseIDUInfo> TotalIDUInfo = GetTotalIDUInfo(this.m_SysIDU);
                    sys.m_ODUInfo = Calchelper.ModifyOutdoorUnitCapacity(setting, sys.m_ODUInfo, this._ODUDgnContext, TotalIDUInfo);
                }
                else//自动选择，外机有容量段标记，可能会需要调整容量
                {
                    BaseODUInfo TempODUInfo = this.m_ODUInfo;


                    var ODUSery = ODUSeries.GetODUSeries(this.m_ODUDgnContext.m_strSeriesFlag);

                    bool IsMatch = false;
                    List<BaseODUInfo> TempOduNo = new List<BaseODUInfo>();
                    do
                    {
                        this.m_Mes.Clear();

                        CalaAllSysIDUActualCapa(TempODUInfo, this.m_SysIDU);

                        m_ODUDgnContext = Project.Project.CalcAllIndoorUnitTotalLoadRequired(this.m_SysIDU, m_ODUDgnContext);
                        List<BaseIDUInfo> TotalIDUInfo = GetTotalIDUInfo(this.m_SysIDU);
                        BaseODUInfo tmpODU = helper.SelectUnit(setting, ODUSery, TotalIDUInfo, m_ODUDgnContext, m_Mes, false);

                        if (TempODUInfo.m_strModel == tmpODU.m_strModel || string.IsNullOrEmpty(tmpODU.m_strModel))
                        {
                            IsMatch = true;
                        }

                        // A model not yet adopted, or the matching one, becomes the candidate; a
                        // repeat of an adopted model stops the loop. Every pass therefore either
                        // adopts a new model or ends.
                        if (!TempOduNo.Any(p => p.m_strModel == tmpODU.m_strModel) || IsMatch)
                        {
                            TempODUInfo = tmpODU;

                            TempOduNo.Add(tmpODU);
                        }
                        else
                        {
                            IsMatch = true;
                        }

                    } while (!IsMatch);

                    if (TempODUInfo.m_GuidSelf == this.m_ODUInfo.m_GuidSelf)
                    {
                        m_ODUInfo.m_douActual_C = TempODUInfo.m_douActual_C;
                        m_ODUInfo.m_douActual_H = TempODUInfo.m_douActual_H;
                        m_ODUInfo.m_douActual_S = TempODUInfo.m_douActual_S;
                        m_ODUInfo.m_douActualCapaRatio = TempODUInfo.m_douActualCapaRatio;
                        m_ODUInfo.m_douActualPI_C = TempODUInfo.m_douActualPI_C;
                        m_ODUInfo.m_douActualPI_H = TempODUInfo.m_douActualPI_H;
                        m_ODUInfo.m_douCoeff_a_C = TempODUInfo.m_douCoeff_a_C;
                        m_ODUInfo.m_douCoeff_a_H = TempODUInfo.m_douCoeff_a_H;
                        m_ODUInfo.m_douCoeff_b_C = TempODUInfo.m_douCoeff_b_C;
                        m_ODUInfo.m_douCoeff_b_H = TempODUInfo.m_douCoeff_b_H;
                        m_ODUInfo.m_douCoeff_c = TempODUInfo.m_douCoeff_c;
                        m_ODUInfo.m_douCoeff_n = TempODUInfo.m_douCoeff_n;
                        m_ODUInfo.m_douCoeff_PI_C = TempODUInfo.m_douCoeff_PI_C;
                        m_ODUInfo.m_douCoeff_PI_H = TempODUInfo.m_douCoeff_PI_H;
                        m_ODUInfo.m_douPI_C = TempODUInfo.m_douPI_C;
                        m_ODUInfo.m_douPI_H = TempODUInfo.m_douPI_H;
                    }
                    else
                    {
                        m_ODUInfo = TempODUInfo;
                    }
                }

                if (m_PipingSys != null)
                {
                    IDBPipingThicknessHelper PipingCaclHelper = DBPipingThicknessHelper.GetInstance();
                    PipeDimensionCvrt.SetDiaAvailable(((ProjectContainerHelpr)ProCntnHelpr).GetCurrProject().GetAvailablePipingDia());

                    m_PipingSys.PipingSelect();
                    m_PipingSys.PipingCommHandler();
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);

            }
        }

        /// <summary>
        /// System data from the current ODU, including design temperatures, altitude, ODU capacity
        /// and type, is written into the IDU before it joins m_SysIDU. Capacities are not
        /// recomputed here; RefreshCapaRatio does that.
        /// </summary>
        public void AddIDU(SystemIDU SysIDU)
        {
            SetSystemInfoForIDU(m_ODUInfo, SysIDU);

            m_SysIDU.Add(SysIDU);
        }

        /// <summary>
        /// 对所有内机增加删除的时候 刷新联动比例
        /// </summary>
        public void RefreshCapaRatio()
        {
            // Recomputes IDU capacities against the current ODU and sums their unit capacities
            // into m_SysIDUCapa. It takes the capacity ratio range from the first entry of the
            // series when one exists, and finally lets ODUCalcHelper adjust the ODU capacity. The
            // ODU model never changes here.
            ODUCalcHelper Calchelper = ODUCalcHelper.GetInstance();
            iProjectContainerHelpr ProCntnHelpr = ProjectContainerHelpr.GetInstance();
            CalcSetting setting = ProCntnHelpr.GetCalcSetting();

            CalaAllSysIDUActualCapa(m_ODUInfo, this.m_SysIDU);
            List<BaseIDUInfo> TotalIDUInfo = GetTotalIDUInfo(this.m_SysIDU);

            ///容量比范围计算  
            Energy TempCapa = new Energy();
            foreach (BaseIDUInfo item in TotalIDUInfo)
            {
                TempCapa.CalcValue += item.m_douUnitCapa.CalcValue;
            }

            this._ODUDgnContext.m_SysIDUCapa = TempCapa;

            ODUSelectHelper helper = ODUSelectHelper.GetInstance();
            Area Buffer_Area = ProCntnHelpr.GetCurrArea();/// 缓存区域和频率的配置
            FrequenceType Buffer_CurrFreq = ProCntnHelpr.GetCurrFreq();/// 缓存区域和频率的配置
            IDBODUSeriesHelper ODUSeries = DBODUSeriesHelper.GetInstance(Buffer_Area, Buffer_CurrFreq);
            var Series = ODUSeries.GetODUSeries(this.m_ODUDgnContext.m_strSeriesFlag);
            if (Series != null && Series.Count > 0)
            {
                // With a null or empty series, the previous ratio range stays in the design
                // context.
                this._ODUDgnContext.m_SysCapaRatioRange = helper.GetCapaRange(Series[0], TotalIDUInfo, 0);
            }

            m_ODUInfo = Calchelper.ModifyOutdoorUnitCapacity(setting, m_ODUInfo, this._ODUDgnContext, TotalIDUInfo);
        }


        /// <summary>
        /// Matches the IDU by guid, so a different instance with the same guid still removes the
        /// stored one. Its system data is cleared before removal, and the wring system is then
        /// rebuilt. An unknown guid does nothing.
        /// </summary>
        public void RemoveIDU(SystemIDU IDU)
        {
            SystemIDU target = m_SysIDU.FirstOrDefault(item => item.m_GuidSelf == IDU.m_GuidSelf);
            if (target != null)
            {
                Project.Project.ClearSystemInfoForIDU(target);

                m_SysIDU.Remove(target);

                ResetWringSys();
            }
        }

        /// <summary>
        /// Unlike AddIDU, no system data is written into the XRZ entry.
        /// </summary>
        public void AddXRZ(SystemIDU SysIDU)
        {
            m_SysXRZ.Add(SysIDU);
        }

        /// <summary>
        /// Same guid match, clearing and wring rebuild as RemoveIDU, applied to m_SysXRZ.
        /// </summary>
        public void RemoveXRZ(SystemIDU IDU)
        {
            SystemIDU target = m_SysXRZ.FirstOrDefault(item => item.m_GuidSelf == IDU.m_GuidSelf);
            if (target != null)
            {
                Project.Project.ClearSystemInfoForIDU(target);
                m_SysXRZ.Remove(target);

                ResetWringSys();
            }
        }


        /// <summary>
        /// Replaces the stored IDU that has the same guid at its position, reruns SelectUnit and
        /// rebuilds the wring system. A SelectUnit exception propagates and skips ResetWringSys; an
        /// unknown guid is only logged.
        /// </summary>
        public void EditIDU(SystemIDU IDU)
        {
            SystemIDU target = m_SysIDU.FirstOrDefault(item => item.m_GuidSelf == IDU.m_GuidSelf);

            if (target != null)
            {
                int index = m_SysIDU.IndexOf(target);

                m_SysIDU[index] = IDU;

                SelectUnit();
                ResetWringSys();

            }
            else
            {
                VRFHelper.Logger.Log(LogType.Error, "EditIDU(): 找不到对应的内机");
            }
        }

        /// <summary>
        /// Builds a fresh piping system for this system through PipingSysFactory. The done handler
        /// is first moved off the old piping system so that events from it no longer reach this
        /// object. PipingCommHandler then runs on the new one.
        /// </summary>
        public void ResetPipingSys()
        {
            if (m_PipingSys != null)
            {
                m_PipingSys.PipingSysHaveDoneEnevt -= m_PipingSys_PipingSysHaveDoneEnevt;
            }

            m_PipingSys = PipingSysFactory.CreatPipingSys(this);

            m_PipingSys.PipingSysHaveDoneEnevt += m_PipingSys_PipingSysHaveDoneEnevt;
            m_PipingSys.PipingCommHandler();
        }

        /// <summary>
        /// Runs when the piping system reports completion. Only when both the limit check and pipe
        /// selection are done does it store the longest ODU-to-IDU equivalent length, the maximum
        /// fall and each IDU's equivalent length in the design contexts that SelectUnit works from.
        /// It then reselects the unit and rebuilds the device data. Errors Dgn0011, Error013 and
        /// Error039 are rethrown and skip the wring rebuild, and other errors are dropped. In every
        /// other case, ResetWringSys starts on a background task that this method does not wait
        /// for.
        /// </summary>
        private void m_PipingSys_PipingSysHaveDoneEnevt(bool bCheckPipeLimitDone, bool bPipeSelectionDone)
        {
            if (bCheckPipeLimitDone & bPipeSelectionDone)
            {
                m_ODUDgnContext.m_douMaxLength = m_PipingSys.CalcODUToFastestIDUEquiveLength();
                m_ODUDgnContext.m_douMaxFail = m_PipingSys.MaxFall_IDU_ODU();

                foreach (SystemIDU item in this.m_SysIDU)
                {
                    item.m_IDUDgnContext.m_douLengthToODU = m_PipingSys.CalcIDUToODUEquiveLength(item);
                }

                try
                {
                    SelectUnit();
                    InitDeviceDate();
                }
                catch (Exception ex)
                {
                    if (ex.Message == "Dgn0011" || ex.Message == "Error013" || ex.Message == "Error039")
                    {
                        throw ex;
                    }
                }
            }
            Task.Factory.StartNew(() =>
            {
                ResetWringSys();
            });
        }

        /// <summary>
        /// Rebuilds m_WringSys for the current piping type and carries user settings over from the
        /// previous one. HeatRecoveryPipingSys, HWHeatRecoveryPipingSys and HeatPumpPipingSys build
        /// it from the indoor piping system and add up the two pipe lengths of every outdoor
        /// branch. The generator and translator piping types build it from the IDUs and generators
        /// and add no branch length. Any other piping type is handled as HeatPumpPipingSys.
        /// </summary>
        public void ResetWringSys()
        {
            BaseWringSys oldWring = m_WringSys;

            double tmppipet = 0;
            if (m_PipingSys is HeatRecoveryPipingSys)
            {
                HeatRecoveryPipingSys tmppiping = m_PipingSys as HeatRecoveryPipingSys;
                m_WringSys = WringSysFactory.CreatWringFactory(m_ODUInfo, tmppiping.m_IndoorPipingSys);
                foreach (VRFProject.Piping.PipingComponent.BranchY item in tmppiping.m_OutdoorPipingSys.m_obBranch)
                {
                    // Example: outdoor branches with pipe lengths 3 and 4, and 2 and 1, give a
                    // tmppipet of 10.
                    tmppipet += item.m_Pipe1.m_douLength.CalcValue;
                    tmppipet += item.m_Pipe2.m_douLength.CalcValue;
                }
            }
            else if (m_PipingSys is HWHeatRecoveryPipingSys)
            {
                HWHeatRecoveryPipingSys tmppiping = m_PipingSys as HWHeatRecoveryPipingSys;
                m_WringSys = WringSysFactory.CreatWringFactory(m_ODUInfo, tmppiping.m_IndoorPipingSys);
                foreach (VRFProject.Piping.PipingComponent.BranchY item in tmppiping.m_OutdoorPipingSys.m_obBranch)
                {
                    tmppipet += item.m_Pipe1.m_douLength.CalcValue;
                    tmppipet += item.m_Pipe2.m_douLength.CalcValue;
                }
            }
            else if (m_PipingSys is HeatWater_GeneratorPipingSys || m_PipingSys is HeatWater_TranslatorPipingSys)
            {
                m_WringSys = WringSysFactory.CreatWringFactory(this.m_ODUInfo, this.m_SysIDU.ToList<SystemIDU>(), this.m_HotWaterSystem.m_obGenerator.ToList<Generator>());
            }
            else
            {

                HeatPumpPipingSys tmppiping = m_PipingSys as HeatPumpPipingSys;
                m_WringSys = WringSysFactory.CreatWringFactory(m_ODUInfo, tmppiping.m_IndoorPipingSys);
                foreach (VRFProject.Piping.PipingComponent.BranchY item in tmppiping.m_OutdoorPipingSys.m_obBranch)
                {
                    tmppipet += item.m_Pipe1.m_douLength.CalcValue;
                    tmppipet += item.m_Pipe2.m_douLength.CalcValue;
                }
            }

            // Global control group ids, the local central controller, the local gateway, the
            // custom flag and the wring groups move to the new object. Callers can therefore
            // change a setting on m_WringSys and then call this method without losing it. Custom
            // lengths move only when the custom flag was set.
            if (oldWring != null)
            {
                m_WringSys.m_GlobalControlGroupIDList = oldWring.GetGlobalControlGroupIDList();
                m_WringSys.m_LocalCentralController = oldWring.m_LocalCentralController;
                m_WringSys.m_LocalGateway = oldWring.m_LocalGateway;
                m_WringSys.m_IsCheckCustom = oldWring.m_IsCheckCustom;
                m_WringSys.m_obWringGroups = oldWring.m_obWringGroups;

                if (oldWring.m_IsCheckCustom)
                {
                    m_WringSys.m_CustomWringLength = oldWring.m_CustomWringLength;
                    m_WringSys.m_WringLength = oldWring.m_WringLength;
                }
            }

            // Runs after the carry-over. When the ODU_FarestIDU_Actual check item exists, the
            // computed length plus the outdoor branch total replaces m_WringLength, whether or not
            // the custom flag is set.
            if (m_PipingSys != null && m_PipingSys.m_CheckItems != null)
            {
                Piping.PipingCheckItem PipingCheckItemWringTotallLength = m_PipingSys.GetCheckItemByType(PipingCheckItemType.ODU_FarestIDU_Actual);
                if (PipingCheckItemWringTotallLength != null)
                {
                    m_WringSys.m_WringLength = CalWringLength(PipingCheckItemWringTotallLength, m_PipingSys) + tmppipet;
                }
            }
        }

        /// <summary>
        /// 计算从外机到最远内机线长
        /// </summary>
        /// <param name="WringTotallLength">校验项：走线线长</param>
        /// <returns></returns>
        double CalWringLength(Piping.PipingCheckItem WringTotallLength, BasePipingSys PipingSys)
        {
            // Adds up the wring length from several parts. It counts two per extra component in
            // the ODU customer components string and adds the check item's actual value. It adds
            // three per IDU controller whose model contains XK, XE or JS13, and three per
            // generator of the relevant hot-water system. It adds ten each for an empty global
            // control group list and for a set local central controller. Example: components A+B
            // give 2, actual 40, two matching controllers 6, empty group list 10 and no central
            // controller, for a total of 58.
            double extraLegth = 0;

            // A string with no '+' splits into one part and adds nothing; A+B+C splits into three
            // parts and adds 4.
            extraLegth = (_ODUInfo.m_strComponentsCustomer.Split('+').Length - 1) * 2;

            double Pipet = WringTotallLength.m_Actual.CalcValue;

            double controller = 0;

            foreach (SystemIDU item in _SysIDU)
            {
                foreach (var itemController in item.m_obController)
                {
                    if (itemController.m_Model.Contains("XK") || itemController.m_Model.Contains("XE") || itemController.m_Model.Contains("JS13"))
                    {
                        controller += 3;
                    }
                }
            }

            // When m_ODUType.m_IsHotWater is set, generators are counted from m_HRHotWaterSystem.
            // Otherwise a FuncType.HeatWater type counts m_HotWaterSystem, and any other type adds
            // no generator length.
            if (_ODUInfo.m_ODUType.m_IsHotWater)
            {
                foreach (var item1 in _HRHotWaterSystem.m_obGenerator)
                {
                    controller += 3;
                }
            }
            else if (_ODUInfo.m_ODUType.m_FuncType == FuncType.HeatWater)
            {
                foreach (var item1 in _HotWaterSystem.m_obGenerator)
                {
                    controller += 3 ;
                }
            }

            double gateway = 0;

            // Reads the newly built m_WringSys, so the group list and central controller here are
            // the ones ResetWringSys has just carried over.
            if (m_WringSys.IsGlobalControlGroupIDListEmpty())
            {
                gateway += 10;
            }
            if (m_WringSys.m_LocalCentralController != null)
            {
                gateway += 10;
            }

            return extraLegth + Pipet + controller + gateway;
        }

        #region 集中控制信息交互
        /// <summary>
        /// Adds the group's guid to the wring system's global list; without a wring system, nothing
        /// happens.
        /// </summary>
        public void SetGroupControlGroup(ControlGroup group)
        {
            if (m_WringSys != null)
            {
                this.m_WringSys.AddGlobalControlGroupIDList(group.m_GuidSelf);
            }
        }

        /// <summary>
        /// Removes the group id from the wring system and drops the group's cached IDU info; both
        /// steps are skipped when there is no wring system.
        /// </summary>
        public void RemoveGroupControlGroup(Guid groupid)
        {
            if (m_WringSys != null)
            {
                this.m_WringSys.RemoveGlobalControlGroupID(groupid);

                if (_CtrlGroupIDUInfo.ContainsKey(groupid))
                {
                    _CtrlGroupIDUInfo.Remove(groupid);
                }
            }
        }


        /// <summary>
        /// The controller is set on the current wring system, which ResetWringSys then treats as
        /// the old one and copies onto the rebuilt object. m_WringSys must be set; the remove and
        /// gateway methods below follow the same pattern.
        /// </summary>
        public void SetLocalCentralControl(CentralizedController controller)
        {
            m_WringSys.m_LocalCentralController = controller;
            ResetWringSys();
        }

        public void RemoveLocalCentralControl()
        {
            m_WringSys.m_LocalCentralController = null;

            ResetWringSys();
        }


        public void SetLocalGateway(CentralizedController controller)
        {
            m_WringSys.m_LocalGateway = controller;

            ResetWringSys();
        }

        public void RemoveLocalGateway()
        {
            m_WringSys.m_LocalGateway = null;

            ResetWringSys();
        }


        #endregion

        /// <summary>
        /// Returns the IDU info of each entry in the given order; SelectUnit and RefreshCapaRatio
        /// hand this list to the ODU helpers.
        /// </summary>
        private List<BaseIDUInfo> GetTotalIDUInfo(ObservableCollection<SystemIDU> TotalSysIDU)
        {
            List<BaseIDUInfo> info = new List<BaseIDUInfo>();
            foreach (SystemIDU item in TotalSysIDU)
            {
                info.Add(item.m_IDUInfo);
            }

            return info;
        }

        /// <summary>
        /// 算出所有内机的实际能力
        /// </summary>
        /// <param name="ODU"></param>
        private void CalaAllSysIDUActualCapa(BaseODUInfo ODU, ObservableCollection<SystemIDU> TotalSysIDU)
        {
            iProjectContainerHelpr ProCntnHelpr = ProjectContainerHelpr.GetInstance();
            CalcSetting Setting = ProCntnHelpr.GetCalcSetting();

            try
            {
                // IDUs are processed in parallel, each touching its own SystemIDU. With
                // AdjustType.OnlyIdrUnit each IDU is reselected with SelectUnit(false); any other
                // setting recalculates it with CalcUnit. Each IDU first receives the candidate
                // ODU's system data, so its result depends on that candidate.
                if (Setting.m_UnitAdjustType == AdjustType.OnlyIdrUnit)
                {
                    Parallel.ForEach(TotalSysIDU, SysIDU =>
                          {
                              SetSystemInfoForIDU(ODU, SysIDU);

                              SysIDU.SelectUnit(false);
                          });
                }
                else
                {
                    Parallel.ForEach(TotalSysIDU, SysIDU =>
                    {
                        SetSystemInfoForIDU(ODU, SysIDU);

                        SysIDU.CalcUnit(Setting);
                    });
                }

            }
            catch (Exception ex)
            {
                // Failures inside Parallel.ForEach surface as an AggregateException, which is
                // passed on unchanged to the caller's handler.
                throw ex;
            }
        }

        /// <summary>
        /// Writes the system's data into one IDU. It clears the IDU's messages, links it to this
        /// system's guid and rebuilds its device data. It copies the outdoor design temperatures
        /// and altitude into new unit objects, so the IDU does not hold the ODU context's
        /// instances. The ODU's capacity and type are copied when an ODU is given; a null ODU is
        /// only logged.
        /// </summary>
        private void SetSystemInfoForIDU(BaseODUInfo ODU, SystemIDU SysIDU)
        {
            SysIDU.m_Mes.Clear();

            SysIDU.m_Guid_Sys = m_GuidSelf;
            SysIDU.InitDeviceData(false);

            SysIDU.m_IDUDgnContext.m_dgnCondition_C.Outdoor_DB = new VRFCommon.Units.Temperature() { CalcValue = m_ODUDgnContext.m_dgnCondition_C.Outdoor_DB.CalcValue };
            SysIDU.m_IDUDgnContext.m_dgnCondition_H.Outdoor_DB = new VRFCommon.Units.Temperature() { CalcValue = m_ODUDgnContext.m_dgnCondition_H.Outdoor_DB.CalcValue };
            SysIDU.m_IDUDgnContext.m_dgnCondition_H.Outdoor_WB = new VRFCommon.Units.Temperature() { CalcValue = m_ODUDgnContext.m_dgnCondition_H.Outdoor_WB.CalcValue };
            SysIDU.m_IDUDgnContext.m_douAltitude = new VRFCommon.Units.Length() { CalcValue = m_ODUDgnContext.m_douAltitude.CalcValue };

            if (ODU != null)
            {
                SysIDU.m_IDUDgnContext.m_douODUCapacity = ODU.m_douUnitCapa;
                SysIDU.m_IDUDgnContext.m_ODUType = ODU.m_ODUType;
            }
            else
            {
                VRFHelper.Logger.Log(LogType.Error, "SetSystemInfoForIDU()方法中外机m_ODUInfo为Null");
            }
        }

        #region 热水选配
        /// <summary>
        /// Runs only when both the heating check and the water-tank check pass. The generator list
        /// is cleared and refilled with clones of the selected generators. Each clone gets the fall
        /// at the same position in lengthList, so lengthList needs an entry for every selected
        /// generator. Example: two selected generators with lengths [3, 5] get falls of 3 and 5.
        /// </summary>
        public void HotWaterSystemSelection(List<Length> lengthList, int SeriesID)
        {
            HotWaterSelectHelper tmphelper = HotWaterSelectHelper.GetInstance();
            if (tmphelper.CheckHeatingSelection(this.m_HotWaterSystem) && tmphelper.CheckWaterTankSelection(this.m_HotWaterSystem))
            {
                DBHotWaterHelper tmpdbhelper = DBHotWaterHelper.GetInstance();
                List<Generator> generators = tmpdbhelper.GetGenerator();
                List<Generator> tempList_generator = tmphelper.SelectGenerator(m_HotWaterSystem, generators, SeriesID);
                this.m_HotWaterSystem.m_obGenerator.Clear();
                int i = 0;
                foreach (Generator item in tempList_generator)
                {
                    Generator tempGenerator = item.CloneObject();
                    tempGenerator.m_FallToODU = lengthList[i];
                    this.m_HotWaterSystem.m_obGenerator.Add(tempGenerator);

                    i++;
                }
            } 
        }
        #endregion

        #region 系统选配或编辑方案的复制

        /// <summary>
        /// 系统复制。
        /// 适用范围：系统复制，目标修改工况，目标系统选配，水冷热泵复制。
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        public ProjectSystem Copy(int count)
        {
            // Both result dictionaries of this system are reset and then filled while copying, and
            // the copy ends up pointing at the same two dictionaries. The copy gets a new guid and
            // a name made of this name, a space and the count; for example, System with 2 gives
            // System 2.
            ListOfGuid = new Dictionary<Guid, BaseModel>();///对其尽心初始化。
            ListofMultiControl = new Dictionary<Guid, Controller>();

            ProjectSystem tmpProSys = new ProjectSystem();
            tmpProSys.m_GuidSelf = Guid.NewGuid();
            tmpProSys.m_ODUName = this.m_ODUName + " " + count.ToString();
            tmpProSys.m_ODUDgnContext = this.m_ODUDgnContext.Copy();
            tmpProSys.m_HotWaterSystem = this.m_HotWaterSystem.Copy();
            // Hot-water systems are recorded under fresh guids only when their ODU model string is
            // set.
            if (m_HotWaterSystem.m_strODUUnitModel != null) ListOfGuid.Add(Guid.NewGuid(), tmpProSys.m_HotWaterSystem);
            tmpProSys.m_HRHotWaterSystem = this.m_HRHotWaterSystem.Copy();
            if (m_HRHotWaterSystem.m_strODUUnitModel != null) ListOfGuid.Add(Guid.NewGuid(), tmpProSys.m_HRHotWaterSystem);
            tmpProSys.m_ODUInfo = this.m_ODUInfo.Copy(ref ListOfGuid);
            foreach (var item in this.m_SysIDU)
            {
                // IDU and XRZ copies are tied to the copy's guid and record their objects in the
                // two dictionaries.
                tmpProSys.m_SysIDU.Add(item.Copy(tmpProSys.m_GuidSelf, ref ListOfGuid, ref ListofMultiControl));
            }
            foreach (var item in this.m_SysXRZ)
            {
                tmpProSys.m_SysXRZ.Add(item.Copy(tmpProSys.m_GuidSelf, ref ListOfGuid, ref ListofMultiControl));
            }
            tmpProSys.is_Access_XRZ = this.is_Access_XRZ;
            // The piping system is copied against the new system, and the done handler is attached
            // before PipingCommHandler runs, so a completion event raised during that call reaches
            // the copy. The wring system is then rebuilt for the copy.
            tmpProSys.m_PipingSys = this.m_PipingSys.Copy(tmpProSys, ref ListOfGuid);
            tmpProSys.m_PipingSys.PipingSysHaveDoneEnevt += tmpProSys.m_PipingSys_PipingSysHaveDoneEnevt;
            tmpProSys.m_PipingSys.PipingCommHandler();
            tmpProSys.ResetWringSys();
            tmpProSys.m_Mes = this.m_Mes.Copy();
            tmpProSys.m_SelectorType = m_SelectorType;
            // Control-group IDU info is not carried over; the copy starts with an empty
            // dictionary.
            tmpProSys.m_CtrlGroupIDUInfo = new Dictionary<Guid, List<IDUInfo>>();
            tmpProSys.m_SelectionDesignMode = m_SelectionDesignMode;
            tmpProSys.ListOfGuid = this.ListOfGuid;///进行结果的拷贝
            tmpProSys.ListofMultiControl = this.ListofMultiControl;

            return tmpProSys;
        }

        #endregion 系统选配或编辑方案的复制
    }
}
