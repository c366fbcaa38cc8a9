/*
 * Models a heat-recovery piping system by pairing an outdoor piping subsystem (outdoor units,
 * outdoor branches and the main pipe) with an indoor subsystem built from the project system's
 * indoor units. It runs the sizing and checking pipeline over both. The constructor builds both
 * subsystems from the owning ProjectSystem, hangs the indoor tree under the main pipe and listens
 * for changes to the system's outdoor-unit info. A change to that info updates or rebuilds the
 * outdoor side and starts PipingCommHandler on a background task, which runs checks, diameter
 * selection, refrigerant calculation, naming and branch checks in order and posts results to
 * m_Mes. _lock keeps selection, branch checking and variable-pipe naming from overlapping, and
 * _lock_name does the same for device naming.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using System.Windows;
using VRFCommon.Units;
using PDevice = VRFProject.Piping.PipingComponent.Device;
using VRFModel.Enum;
using VRFModel.OutdoorUnit;
using VRFProject.IndoorUnit;
using VRFProject.OutdoorUnit;
using VRFProject.Piping.Enum;
using VRFProject.Piping.Helper;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;
using VRFProject.Piping.PipingSys;
using VRFSelectionCanvas;
using VRFSelectionCanvas.Enum;
using VRFCommon;
using VRFModel.Common;

namespace VRFProject.Piping
{
    /// <summary>
    /// Instances are serialized as a whole; OnDeserializingMethod restores what the constructor
    /// would otherwise set up (handler, lists, locks).
    /// </summary>
    [Serializable]
    public class HeatRecoveryPipingSys : BasePipingSys
    {
        #region 字段和属性
        /// <summary>
        /// Owning system: source of the outdoor-unit info, the indoor-unit list, the system name
        /// and selector type, and of the PropertyChanged events handled below.
        /// </summary>
        ProjectSystem _PrjSys = null;

        BaseOutdoorPipingSys _OutdoorPipingSys = null;  // 室外管路系统
        HR_IndoorPipingSys _IndoorPipingSys = null;

        /// <summary>
        /// Held by PipingSelect, CheckBranchDiaAndVariablePipe and VariablePipingNamed, which can
        /// be reached from the separate tasks PipingCommHandler starts.
        /// </summary>
        public object _lock = new object() ;
        /// <summary>
        /// Held only by PipingNamed, so device naming is serialized apart from selection.
        /// </summary>
        public object _lock_name = new object();

        /// <summary>
        /// Both subsystems must exist before InitConnection, because it reads the indoor tree and
        /// the outdoor main pipe; the indoor side is built with the outdoor model string and
        /// IsMetric flag.
        /// </summary>
        public HeatRecoveryPipingSys(ProjectSystem PrjSys)
        {
            _PrjSys = PrjSys;
            _OutdoorPipingSys = new BaseOutdoorPipingSys(_PrjSys.m_ODUInfo);  // 管路系统设备： 室外机
            _IndoorPipingSys = new HR_IndoorPipingSys(_PrjSys.m_SysIDU, _PrjSys.m_ODUInfo.m_strModel, _PrjSys.m_ODUInfo.IsMetric,false);  // 管路系统设备： 室内机
            _PrjSys.PropertyChanged += PrjSys_PropertyChanged;
            InitConnection();
            VarPipeList = new List<VariablePipe>();
            _lock = new object();
            _lock_name = new object();
        }

        /// <summary>
        /// After the fields are restored, the first outdoor unit's ODU is refreshed from the
        /// project info if it came back null, VarPipeList is made non-null, and the PropertyChanged
        /// handler and both locks are set up again.
        /// </summary>
        [OnDeserialized]
        internal void OnDeserializingMethod(StreamingContext Context)
        {
            if (m_OutdoorPipingSys.m_obODU.Count > 0)
            {
                if (m_OutdoorPipingSys.m_obODU[0].m_ODU == null)
                {
                    _OutdoorPipingSys.RefreshODU(_PrjSys.m_ODUInfo);
                }
            }
            if (VarPipeList == null)
            {
                VarPipeList = new List<VariablePipe>();
            }
            _PrjSys.ResetWringSys();
            _PrjSys.PropertyChanged += PrjSys_PropertyChanged;
            _lock = new object();
            _lock_name = new object();
        }

        /// <summary>
        /// Reacts only to "m_ODUInfo"; every other property name falls through and does nothing. If
        /// CheckPipingSysTypeSuccess rejects the system, the handler also stops at once.
        /// </summary>
        private void PrjSys_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                
                case "m_ODUInfo":
                    if (!CheckPipingSysTypeSuccess(_PrjSys)) 
                    {
                        return;
                    }
                    Project.Project project = ProjectContainerHelpr.GetInstance().GetCurrProject();
                    switch (project.m_SelectionDesignMode)
                    {
                        // Canvas mode changes the outdoor unit in place; Process and any other
                        // mode rebuild the outdoor subsystem and assign it through the property
                        // setter.
                        case SelectionDesignMode.Canvas:
                            m_OutdoorPipingSys.ChangeOutdoorUnit(_PrjSys.m_ODUInfo);
                            break;
                        case SelectionDesignMode.Process:
                        default:
                            m_OutdoorPipingSys = ChangeOdrPipingSys(_PrjSys.m_ODUInfo);
                            break;
                    }

                    // With no model selected, the pipeline is skipped and only the P20013 error is
                    // left in the messages.
                    if (String.IsNullOrEmpty(_PrjSys.m_ODUInfo.m_strModel))
                    {
                        _PrjSys.m_PipingSys.m_Mes.Clear();
                        _PrjSys.m_PipingSys.m_Mes.Add(MesType.Error,"P20013");
                    }
                    else
                    {
                        PipingCommHandler();
                    }
                    

                    break;
            }
        }
        #endregion

        #region 管路系统设备

        /// <summary>
        /// 室外管路系统设备
        /// </summary>
        public BaseOutdoorPipingSys m_OutdoorPipingSys
        {
            get
            {
                return _OutdoorPipingSys;
            }
            set
            {
                // The constructor, deserialization and Copy write _OutdoorPipingSys directly; only
                // assignments through this property go via UpdateProper.
                this.UpdateProper<BaseOutdoorPipingSys>(ref _OutdoorPipingSys, value, "m_OutdoorPipingSys");
            }
        }

        /// <summary>
        /// 室内管路系统
        /// </summary>
        public HR_IndoorPipingSys m_IndoorPipingSys
        {
            get 
            { 
                return _IndoorPipingSys; 
            }
            set
            {
                this.UpdateProper<HR_IndoorPipingSys>(ref _IndoorPipingSys, value, "m_IndoorPipingSys");
            }
        }


        #endregion

        /// <summary>
        /// 获取管路系统的P_ODU列表,主要UI赋值使用
        /// </summary>
        /// <returns></returns>
        public override System.Collections.ObjectModel.ObservableCollection<VRFProject.Piping.PipingComponent.Device.P_ODU> GetListOfPODU()
        {
            // The ObservableCollection constructor copies the item references, so adding to or
            // removing from the result leaves m_obODU unchanged, while the P_ODU objects stay
            // shared.
            ObservableCollection<VRFProject.Piping.PipingComponent.Device.P_ODU> odus = new ObservableCollection<VRFProject.Piping.PipingComponent.Device.P_ODU>(m_OutdoorPipingSys.m_obODU);
            return odus;
        }

        public override string GetSystemName()
        {
            return _PrjSys.m_ODUName;
        }

        public override VRFCommon.SelectorType GetSystemSelectorType()
        {
            return _PrjSys.m_SelectorType;
        }

        /// <summary>
        /// Pulls every plain AHU device (neither P_CombineKIT nor P_AHUKIT) out of m_obIDU and
        /// moves its matching SystemIDU (matched by m_GuidSelf) to the end of m_SysIDU. Then, for
        /// each pulled device that had an upstream device, if m_obIDU now holds a P_AHUKIT with the
        /// same guid, both are handed to ReplaceAHUKIT.
        /// </summary>
        public override void UpdateAHUKIT()
        {
            ObservableCollection<SystemIDU> idus = new ObservableCollection<SystemIDU>();
            ObservableCollection<VRFProject.Piping.PipingComponent.Device.P_IDU> AHU_KITS = new ObservableCollection<VRFProject.Piping.PipingComponent.Device.P_IDU>();
            // The index only advances when nothing is removed, since RemoveAt shifts later items
            // down. Example: [A(AHU), B, C(AHU)]: A is removed at i=0, B is kept and i becomes 1,
            // then C is removed at i=1, leaving [B].
            for(int i =0;i<_IndoorPipingSys.m_obIDU.Count;)
            {
                VRFProject.Piping.PipingComponent.Device.P_IDU dev = _IndoorPipingSys.m_obIDU[i];
                if (dev.m_IDU.m_IDUInfo.m_IDUType == IDUType.AHU && !(dev is VRFProject.Piping.PipingComponent.Device.P_CombineKIT) && dev!=null && !(dev is VRFProject.Piping.PipingComponent.Device.P_AHUKIT))
                {
                    AHU_KITS.Add(_IndoorPipingSys.m_obIDU[i]);
                    _IndoorPipingSys.m_obIDU.RemoveAt(i);
                    var orgIdu = _IndoorPipingSys.m_SysIDU.FirstOrDefault(item => item.m_GuidSelf == dev.m_IDU.m_GuidSelf);
                    if (orgIdu != null)
                    {
                        idus.Add(orgIdu);
                        _IndoorPipingSys.m_SysIDU.Remove(orgIdu);
                    }
                }
                else
                {
                    i++;
                }
            }
            // Re-adding after the scan puts the AHU entries at the end of m_SysIDU, in the order
            // they were found.
            foreach(var item in idus)
            {
                _IndoorPipingSys.m_SysIDU.Add(item); 
            }
            foreach (var pidu in AHU_KITS)
            {
                //判断新列表包含有AHU，则使用旧的AHU
                var ahuKit = _IndoorPipingSys.m_obIDU.FirstOrDefault(item => item.m_IDU.m_GuidSelf == pidu.m_IDU.m_GuidSelf) as VRFProject.Piping.PipingComponent.Device.P_AHUKIT;
                if (ahuKit != null && pidu.m_UpstreamDev!=null)
                {
                    _IndoorPipingSys.ReplaceAHUKIT(pidu, ahuKit);
                }
            }
        }



        #region Inherit Method

        /// <summary>
        /// The indoor subsystem builds its tree and returns the head device, which is linked under
        /// the main pipe; indoor positions are then laid out from the main pipe's anchor point.
        /// </summary>
        public override void InitConnection()
        {
            BaseConnDev dev = m_IndoorPipingSys.InitConnection();
            ConnectIdrToMainPipe(dev);

            SetIdrPipingSysPosition(m_OutdoorPipingSys.m_MainPipe);
        }

        /// <summary>
        /// Clears this system's messages, both subsystems and the project system's outdoor design
        /// context.
        /// </summary>
        public override void Reset()
        {
            m_Mes.Clear();
            m_OutdoorPipingSys.Reset();
            _PrjSys.m_ODUDgnContext.Clear();
            m_IndoorPipingSys.Reset();
        }

        public override void UpdateMainPipePosition()
        {
            SetIdrPipingSysPosition(m_OutdoorPipingSys.m_MainPipe);
        }

        /// <summary>
        /// Asks the outdoor subsystem to ExchangeBranch12 when CheckOutdoorUnitPosition reports a
        /// layout that needs swapping.
        /// </summary>
        public override void CheckPipingOutdoorException()
        {
            if (CheckOutdoorUnitPosition())
            {
                m_OutdoorPipingSys.ExchangeBranch12();
            }
        }

        /// <summary>
        /// Returns true at the first outdoor branch whose Pipe2 leads to another branch, or whose
        /// Pipe1 device sits left of its Pipe2 device. Example: Pipe1 device at X=2 and Pipe2
        /// device at X=5 gives true. With no branches it returns false.
        /// </summary>
        private bool CheckOutdoorUnitPosition()
        {
            bool isNeedChangePosition = false;
            if (m_OutdoorPipingSys.m_obBranch.Count >= 1)
            {
                foreach (var item in m_OutdoorPipingSys.m_obBranch)
                {
                    if (item.m_Pipe2.m_NextDev is BaseBranch)
                    {
                        isNeedChangePosition = true;
                        break;
                    }
                    else
                    {
                        if (item.m_Pipe1.m_NextDev.m_ReferPoisiton.X < item.m_Pipe2.m_NextDev.m_ReferPoisiton.X)
                        {
                            isNeedChangePosition = true;
                            break;
                        }
                    }
                }
            }

            return isNeedChangePosition;
        }

        /// <summary>
        /// Links both directions (main pipe to Dev and Dev back to the main pipe). Only a
        /// mode-converter head is positioned here; other heads are placed later by
        /// SetIdrPipingSysPosition.
        /// </summary>
        public void ConnectIdrToMainPipe(BaseConnDev Dev)
        {
            _OutdoorPipingSys.m_MainPipe.m_Pipe.m_NextDev = Dev;
            Dev.m_UpstreamDev = _OutdoorPipingSys.m_MainPipe;

            if (Dev is BaseModeCvert)
            {
                PipingHelper.SetPosition_Idr(Dev, _OutdoorPipingSys.m_MainPipe.m_IdrPoint, true);
            }     
        }

        /// <summary>
        /// Order matters: available diameters are loaded from the current project first, then the
        /// main pipe and indoor pipes are sized, then clamped to the available set, and only then
        /// are branches and variable pipes chosen from those results. Always returns true.
        /// </summary>
        public override bool PipingSelect()
        {
            lock (_lock)
            {
                ProjectContainerHelpr helpr = ProjectContainerHelpr.GetInstance();
                PipeDimensionCvrt.SetDiaAvailable(helpr.GetCurrProject().GetAvailablePipingDia());
                OutdoorSelect();
                IndoorSelect();
                CheckPipingDiaIsAvailable();
                BranchAndVariablePipeSelect();
            }
            return true;
        }

        public override void CheckPipingDiaIsAvailable()
        {
            // Includes outdoor pipes, so the three-pipe flag and the clamping apply to every pipe
            // in the system.
            var Pipes = GetAllPipes(true);

            // The system counts as three-pipe when the owning system's unit list holds at least
            // one AHU indoor unit.
            bool HasThreePipe = _PrjSys.m_SysIDU.Count(item => item.m_IDUInfo.m_IDUType == IDUType.AHU) > 0;
            foreach (var item in Pipes)
            {
                item.m_IsThreePipe = HasThreePipe;
                item.m_douLiquid = item.m_douLiquid.IsAvailable();
                item.m_douGaseLow = item.m_douGaseLow.IsAvailable();
                item.m_douGaseHigh = item.m_douGaseHigh.IsAvailable();
            }
        }

        /// <summary>
        /// Passes the outdoor units, a snapshot of the indoor units and every pipe, including
        /// outdoor ones, to the shared AddRefrigerantHelper.
        /// </summary>
        public override VRFCommon.Units.Weight CalcRefrigerant()
        {
            AddRefrigerantHelper calcAddRefriHelper = AddRefrigerantHelper.GetInstance();
            VRFCommon.Units.Weight weight = calcAddRefriHelper.HP_HR_CalcRefrigerant(_OutdoorPipingSys.m_SysODU, _IndoorPipingSys.m_SysIDU.ToList(), GetAllPipes(true));

            return weight;
        }

        /// <summary>
        /// Stores the extra charge in ExtraRefrigerant, then adds each outdoor unit's basic
        /// refrigerant charge. Example: extra 3.2 with units charged 5.0 and 6.0 gives a CalcValue
        /// of 14.2.
        /// </summary>
        public override VRFCommon.Units.Weight CalcAllRefrigerant()
        {

            ExtraRefrigerant = CalcRefrigerant();

            VRFCommon.Units.Weight refrigerant = ExtraRefrigerant;
            foreach (var item in m_OutdoorPipingSys.m_obODU)
            {
                refrigerant.CalcValue += item.m_BasicUnit.m_RefCharge.CalcValue;
            }

            return refrigerant;
        }

        public override ProjectSystem GetProjectSystem()
        {
            return _PrjSys;
        }

        public override List<VRFProject.Piping.PipingComponent.Device.P_ODU> GetAllOutdoors()
        {
            // ToList gives a snapshot list; later changes to m_obODU don't show in it.
            List<VRFProject.Piping.PipingComponent.Device.P_ODU> odus = m_OutdoorPipingSys.m_obODU.ToList();

            return odus;
        }

        public override List<VRFProject.Piping.PipingComponent.Device.P_IDU> GetAllIndoors()
        {
            List<VRFProject.Piping.PipingComponent.Device.P_IDU> idus = m_IndoorPipingSys.m_obIDU.ToList();

            return idus;
        }

        /// <summary>
        /// Outdoor pipes come first when included, then indoor pipes.
        /// </summary>
        public override List<CuPipe> GetAllPipes(bool IsIncludeOutdoor = true)
        {
            List<CuPipe> pipes = new List<CuPipe>();

            if (IsIncludeOutdoor)
            {
                pipes.AddRange(m_OutdoorPipingSys.GetAllPipes());
            }

            pipes.AddRange(m_IndoorPipingSys.GetAllPipes());

            return pipes;
        }

        /// <summary>
        /// Resets the SSV markers on indoor units and the released-refrigerant values on block
        /// valves, mode converters and the main pipe.
        /// </summary>
        public override void ClearAllBlockValveRefrigerant()
        {
            foreach (var item in m_IndoorPipingSys.m_obIDU)
            {
                item.ClearUpstreamExistSSV();
            }

            foreach (var item in m_IndoorPipingSys.m_obBlockValve)
            {
                item.ClearReleasedRefrigerant();
            }

            foreach (var item in m_IndoorPipingSys.m_obModeCvert)
            {
                item.ClearReleasedRefrigerant();
            }
            
            m_OutdoorPipingSys.m_MainPipe.ClearReleasedRefrigerant();
        }

        public override P_MainPipe GetMainPipe()
        {
            return m_OutdoorPipingSys.m_MainPipe;
        }

        /// <summary>
        /// Sums m_douLength.CalcValue over every pipe, outdoor included. Example: pipes of 10 and
        /// 4.5 give 14.5, in calculation units.
        /// </summary>
        public override Length CalcWringTotallLength()
        {
            List<CuPipe> pipes = GetAllPipes();
            double leng = 0;
            foreach (var item in pipes)
            {
                leng += item.m_douLength.CalcValue;
            }
            Length wring = new Length() { CalcValue = leng };
            return wring;
        }

        /// <summary>
        /// The limit check runs only when every length is entered; otherwise the result is false
        /// and CheckPipingLengthIsInputed has already added warning P20001.
        /// </summary>
        public override bool CheckPipingLengthLimit()
        {
            bool isOk = CheckPipingLengthIsInputed();
            if (isOk)
            {
                HR_PipingCheckHelper helper = HR_PipingCheckHelper.GetInstance();
                isOk = helper.PipeSysCheck(this);
            }

            return isOk;
        }

        public override bool CheckBranchDiaAndVariablePipe()
        {
            bool isOk = true;
            // Uses the same lock as PipingSelect, so the check never reads diameters while a
            // selection is half done.
            lock (_lock)
            {
                HR_PipingCheckHelper helper = HR_PipingCheckHelper.GetInstance();
                isOk = helper.CheckBranchAndVariable(this);
            }

            return isOk;
        }

        public override bool CheckSafetyOfRefrigerant()
        {
            bool isOk = true;
            // Only R410A systems go through the refrigerant safety check; every other refrigerant
            // type passes as true.
            if (_PrjSys.m_ODUInfo.m_ODUType.m_RefrigerantType == RefrigerantType.R410A)
            {
                HR_PipingCheckHelper helper = HR_PipingCheckHelper.GetInstance();
                isOk = helper.CheckSafetyOfRefrigerant(this);
            }

            return isOk;
        }

        public override bool CheckPipingConnection()
        {
            bool isOk = true;
            // An incomplete connection adds error P20000 to this system's messages and returns
            // false.
            if (!HR_PipingCheckHelper.CheckPipingConnectionComplated(this))
            {
                isOk = false;
                m_Mes.Add(MesType.Error, "P20000");
            }

            return isOk;
        }

        public override bool CheckPipingLengthIsInputed()
        {
            bool isOk = true;

            // Both sides are always checked, even if the first one fails, and one P20001 warning
            // covers both.
            if (!HR_PipingCheckHelper.CheckPipingLengthIsInputed(m_IndoorPipingSys))
            {
                isOk = false;
            }

            if (!PipingHelper.CheckOdrPipingLengthIsInputed(m_OutdoorPipingSys))
            {
                isOk = false;
            }

            if (!isOk)
            {
                m_Mes.Add(MesType.Warn, "P20001");
            }

            return isOk;
        }

        public override void PipingNamed()
        {
            lock (_lock_name)
            {
                // Naming walks from the main pipe with a new, empty DevType-to-int dictionary each
                // call, so nothing is carried over between calls.
                PipingHelper.Named(m_OutdoorPipingSys.m_MainPipe, new Dictionary<VRFProject.Piping.Enum.DevType, int>());
            }
        }

        /// <summary>
        /// 可变管线名称命名
        /// </summary>
        public override void VariablePipingNamed()
        {
            lock (_lock)
            {
                // Branches are renamed first, then VarPipeList is rebuilt from them, all under
                // _lock so selection can't change branches in between.
                PipingHelper.Named(GetAllBranch());
                VarPipeList = GetAllVariablePipe();
            }
        }

        /// <summary>
        /// Outdoor branches come first, then indoor branches.
        /// </summary>
        private List<BaseBranch> GetAllBranch()
        {
            List<BaseBranch> bbs = new List<BaseBranch>();
            bbs.AddRange(m_OutdoorPipingSys.m_obBranch);
            bbs.AddRange(m_IndoorPipingSys.m_obBranch);
            return bbs;
        }

        private List<VariablePipe> GetAllVariablePipe()
        {
            List<VariablePipe> vbs = new List<VariablePipe>();
            foreach (var bItem in GetAllBranch())
            {
                vbs.AddRange(AnalyzeBranch(bItem));
            }

            return vbs;
        }

        /// <summary>
        /// BranchY and BranchA are both read as BranchY and contribute their total, W and Z branch
        /// pipes; BranchYCombined contributes only its total pipe. T4, T8, combined KIT, generator
        /// and any unlisted types add nothing.
        /// </summary>
        private List<VariablePipe> AnalyzeBranch(BaseBranch branch)
        {
            List<VariablePipe> vbs = new List<VariablePipe>();
            switch (branch.m_DevType)
            {
                case DevType.BranchY:
                case DevType.BranchA:
                    var BY = branch as BranchY;
                    vbs.AddRange(AnalyzeBranchPipe(BY.m_branchTotal));
                    vbs.AddRange(AnalyzeBranchPipe(BY.m_Branch_W));
                    vbs.AddRange(AnalyzeBranchPipe(BY.m_Branch_Z));
                    break;
                case DevType.BranchYCombined:
                    var BC = branch as BranchCombined;
                    vbs.AddRange(AnalyzeBranchPipe(BC.m_branchTotal));
                    break;
                case DevType.BranchT4:
                    break;
                case DevType.BranchT8:
                    break;
                case DevType.BranchYCombinedKIT:
                    break;
                case DevType.GeneratorBranch:
                    break;
            }
            return vbs;
        }

        /// <summary>
        /// A variable pipe is listed only when its model string is non-empty, in the order high
        /// gas, low gas, liquid.
        /// </summary>
        private List<VariablePipe> AnalyzeBranchPipe(BranchPipe bp)
        {
            List<VariablePipe> vbs = new List<VariablePipe>();
            if (!String.IsNullOrEmpty(bp.m_varPipe_GH.m_strModel))
            {
                vbs.Add(bp.m_varPipe_GH);
            }
            if (!String.IsNullOrEmpty(bp.m_varPipe_GL.m_strModel))
            {
                vbs.Add(bp.m_varPipe_GL);
            }
            if (!String.IsNullOrEmpty(bp.m_varPipe_L.m_strModel))
            {
                vbs.Add(bp.m_varPipe_L);
            }

            return vbs;
        }

        /// <summary>
        /// Adds the indoor first-branch-to-farthest-unit length, the main pipe length and 0.5 per
        /// main-pipe elbow. Example: 40 indoor, plus 20 main with 4 elbows, gives 40+20+2 = 62.
        /// </summary>
        public override VRFCommon.Units.Length CalcODUToFastestIDUEquiveLength()
        {
            double length = 0.0d;
            length += m_IndoorPipingSys.FirstBranchToFarestIDULength(PipingCheckDim.PipingLengthEqual);
            length += m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLength.CalcValue + m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_iElbows * 0.5;

            Length ODU2IDUEqualLength = new Length()
            {
                CalcValue = length,
            };
            return ODU2IDUEqualLength;
        }

        public override VRFCommon.Units.Length CalcIDUToODUEquiveLength(SystemIDU IDU)
        {
            double length = 0.0d;

            // The indoor device is found by m_GuidSelf; if no device matches, the length stays 0.
            // The same lookup is used in the five methods below.
            PDevice.P_IDU idu = m_IndoorPipingSys.m_obIDU.FirstOrDefault(p => p.m_IDU.m_GuidSelf == IDU.m_GuidSelf);
            if (idu != null)
            {
                // The six IDU length methods differ only in the three flags passed to
                // GetLengthFromIDUToOtherUnit. This one and the Actual variant differ only in the
                // last flag.
                length = m_IndoorPipingSys.GetLengthFromIDUToOtherUnit(idu, false, true, true);
            }

            Length ODU2IDUEqualLength = new Length()
            {
                CalcValue = length,
            };
            return ODU2IDUEqualLength;
        }

        public override VRFCommon.Units.Length CalcIDUToODUActualLength(SystemIDU IDU)
        {
            double length = 0.0d;

            PDevice.P_IDU idu = m_IndoorPipingSys.m_obIDU.FirstOrDefault(p => p.m_IDU.m_GuidSelf == IDU.m_GuidSelf);
            if (idu != null)
            {
                length = m_IndoorPipingSys.GetLengthFromIDUToOtherUnit(idu, false, true, false);
            }

            Length ODU2IDUEqualLength = new Length()
            {
                CalcValue = length,
            };
            return ODU2IDUEqualLength;
        }

        public override VRFCommon.Units.Length CalcIDUToFirstBranchEquiveLength(SystemIDU IDU)
        {
            double length = 0.0d;

            PDevice.P_IDU idu = m_IndoorPipingSys.m_obIDU.FirstOrDefault(p => p.m_IDU.m_GuidSelf == IDU.m_GuidSelf);
            if (idu != null)
            {
                // Same call as the ODU variant, but with the second flag false.
                length = m_IndoorPipingSys.GetLengthFromIDUToOtherUnit(idu, false, false, true);
            }

            Length IDU2FFirstBranchEqualLength = new Length()
            {
                CalcValue = length,
            };
            return IDU2FFirstBranchEqualLength;
        }

        public override VRFCommon.Units.Length CalcIDUToFirstBranchActualLength(SystemIDU IDU)
        {
            double length = 0.0d;

            PDevice.P_IDU idu = m_IndoorPipingSys.m_obIDU.FirstOrDefault(p => p.m_IDU.m_GuidSelf == IDU.m_GuidSelf);
            if (idu != null)
            {
                length = m_IndoorPipingSys.GetLengthFromIDUToOtherUnit(idu, false, false, false);
            }

            Length IDU2FFirstBranchEqualLength = new Length()
            {
                CalcValue = length,
            };
            return IDU2FFirstBranchEqualLength;
        }

        public override VRFCommon.Units.Length CalcIDUToNearestBranchEquiveLength(SystemIDU IDU)
        {
            double length = 0.0d;

            PDevice.P_IDU idu = m_IndoorPipingSys.m_obIDU.FirstOrDefault(p => p.m_IDU.m_GuidSelf == IDU.m_GuidSelf);
            if (idu != null)
            {
                // First flag true; the second and third flags are as in
                // CalcIDUToFirstBranchEquiveLength.
                length = m_IndoorPipingSys.GetLengthFromIDUToOtherUnit(idu, true, false, true);
            }

            Length IDU2FFirstBranchEqualLength = new Length()
            {
                CalcValue = length,
            };
            return IDU2FFirstBranchEqualLength;
        }

        public override VRFCommon.Units.Length CalcIDUToNearestBranchActualLength(SystemIDU IDU)
        {
            double length = 0.0d;

            PDevice.P_IDU idu = m_IndoorPipingSys.m_obIDU.FirstOrDefault(p => p.m_IDU.m_GuidSelf == IDU.m_GuidSelf);
            if (idu != null)
            {
                length = m_IndoorPipingSys.GetLengthFromIDUToOtherUnit(idu, true, false, false);
            }

            Length IDU2FFirstBranchEqualLength = new Length()
            {
                CalcValue = length,
            };
            return IDU2FFirstBranchEqualLength;
        }

        /// <summary>
        /// Keeps whichever fall has the larger magnitude, sign included; ties go to the below
        /// value. Example: above 12 and below -15 give -15.
        /// </summary>
        public override Length MaxFall_IDU_ODU()
        {
            Length fall = new Length();
            var fallUp = m_IndoorPipingSys.MaxFall_IDU_ODU_Above(null);
            var fallDown = m_IndoorPipingSys.MaxFall_IDU_ODU_Below(null);
            //取落差绝对值大的那个
            var fallUpAbs = Math.Abs(fallUp);
            var fallDwpAbs = Math.Abs(fallDown);
            if (fallUpAbs > fallDwpAbs)
            {
                fall.CalcValue = fallUp;
            }
            else
            {
                fall.CalcValue = fallDown;
            }
            return fall;
        }

        #endregion

        #region IMethod

        #region PipingSelect

        /// <summary>
        /// The three selection steps each hand the whole system to the shared
        /// HR_PipingSelectHelper; PipingSelect calls them in the order main pipe, indoor, then
        /// branches.
        /// </summary>
        private void BranchAndVariablePipeSelect()
        {
            HR_PipingSelectHelper helper = HR_PipingSelectHelper.GetInstance();
            helper.BranchDiaAndVariablePipeSelect(this);
        }

        private void IndoorSelect()
        {
            HR_PipingSelectHelper helper = HR_PipingSelectHelper.GetInstance();
            helper.InoodrPipingSelect(this);
        }

        private void OutdoorSelect()
        {
            HR_PipingSelectHelper helper = HR_PipingSelectHelper.GetInstance();
            helper.MainPipeSelect(this);
        }


        #endregion

        /// <summary>
        /// Sets the anchor the indoor layout hangs from: Y is 3 when the main pipe's upstream is a
        /// BranchY, else 2; X is 2 when block valve 1 exists, else 1. Example: BranchY upstream
        /// with a valve gives (2,3).
        /// </summary>
        private void SetIdrPipingSysPosition(P_MainPipe MainPipe)
        {
            double V = 0.0d;
            double H = 0.0d;

            if (MainPipe.m_UpstreamDev is BranchY)
            {
                H = 3.0d;
            }
            else
            {
                H = 2.0d;
            }

            if (MainPipe.m_BlockValve1 != null)
            {
                V = 2.0d;
            }
            else
            {
                V = 1.0d;
            }

            MainPipe.m_IdrPoint = new Point(V, H);
            PipingHelper.SetPosition_Idr(MainPipe, MainPipe.m_IdrPoint);
        }

        /// <summary>
        /// Builds a fresh outdoor subsystem for the new unit info, moves the old main pipe's pipe
        /// (and the indoor tree after it) across, and points upstream links at the new main pipe.
        /// Block valve 1 is carried over and the layout is redone.
        /// </summary>
        private BaseOutdoorPipingSys ChangeOdrPipingSys(BaseODUInfo SysODU)
        {
            BaseOutdoorPipingSys NewOdrPipingSys = new BaseOutdoorPipingSys(SysODU);

            P_MainPipe oldMainPipe = _OutdoorPipingSys.m_MainPipe;
            P_MainPipe newMainPipe = NewOdrPipingSys.m_MainPipe;
            newMainPipe.m_Pipe = oldMainPipe.m_Pipe;
            newMainPipe.m_Pipe.m_NextDev.m_UpstreamDev = newMainPipe;
            oldMainPipe.m_UpstreamDev.m_UpstreamDev = NewOdrPipingSys.m_MainPipe;
            newMainPipe.m_BlockValve1 = oldMainPipe.m_BlockValve1;

            SetIdrPipingSysPosition(newMainPipe);
            // Pipe data is copied by index only for branches present in both subsystems; extra
            // branches in the new subsystem keep the values they were built with.
            for (int i = 0; i < NewOdrPipingSys.m_obBranch.Count; i++)
            {
                if (i < _OutdoorPipingSys.m_obBranch.Count)
                {
                    BranchY oldBranch = _OutdoorPipingSys.m_obBranch[i];
                    BranchY newBranch = NewOdrPipingSys.m_obBranch[i];
                    PipingHelper.SetPipingInfo(newBranch.m_Pipe1, oldBranch.m_Pipe1);
                    PipingHelper.SetPipingInfo(newBranch.m_Pipe2, oldBranch.m_Pipe2);
                }
            }

            return NewOdrPipingSys;
        }


        #region PipingCommSolver

        /// <summary>
        /// Returns at once; the work runs on a background task and reports only through m_Mes,
        /// ExtraRefrigerant and the event raised below.
        /// </summary>
        public override void PipingCommHandler()
        {
            Task.Factory.StartNew(() =>
            {
                m_Mes.Clear();
                // A failed CheckCapaRatio or connection check skips everything else and goes to
                // the reset branch at the end.
                bool prmIsValid = CheckCapaRatio();
                if (prmIsValid)
                    prmIsValid = CheckPipingConnection();
                if (prmIsValid)
                {
                    // The length check runs before selection, but selection still runs when the
                    // check fails; both results are passed to the event.
                    bool isPipeSysCheckOk = CheckPipingLengthLimit();
                    bool isPipingSelectOk = PipingSelect();
                    try
                    {
                        RaisePipingSysHaveDoneEnevt(isPipeSysCheckOk, isPipingSelectOk);
                        if (isPipeSysCheckOk && isPipingSelectOk)
                        {
                            this.ExtraRefrigerant = this.CalcRefrigerant();
                            if (CheckSafetyOfRefrigerant())
                            {
                                // The inner task starts on its own, so the catch below does not
                                // see its exceptions; it re-checks the connection, names devices,
                                // checks branches and, on success, replaces the messages with the
                                // final result.
                                Task.Run(() =>
                                {
                                    if (CheckPipingConnection())
                                    {
                                        PipingNamed();
                                        if (CheckBranchDiaAndVariablePipe())
                                        {
                                            m_Mes.Clear();
                                            VariablePipingNamed();
                                            if (String.IsNullOrEmpty(_PrjSys.m_ODUInfo.m_strModel))
                                            {
                                                m_Mes.Add(MesType.Error, "P20013");
                                            }
                                            else
                                            {
                                                // The Info003 message carries the extra refrigerant
                                                // in display units with the weight symbol.
                                                m_Mes.Add(MesType.Warn, "Info003", ExtraRefrigerant.UIValue, UnitsSymbol.WeightSymbol);
                                            }
                                        }
                                    }
                                });
                            }
                        }
                        else
                        {
                            this.ExtraRefrigerant = new Weight();
                        }
                    }
                    catch (Exception)
                    {
                        // A failure in raising the event, calculating refrigerant or the safety
                        // check adds Dgn0012, leaving ExtraRefrigerant as last set.
                        m_Mes.Add(MesType.Error, "Dgn0012");
                    }

                }
                else
                {
                    // Invalid input also zeroes the extra refrigerant and calls ResetWringSys on
                    // the owning system.
                    this.ExtraRefrigerant = new Weight();
                    _PrjSys.ResetWringSys();
                }
            });
        }

        #endregion
        #region Canvas

        /// <summary>
        /// Canvas connect and disconnect do nothing for this system type.
        /// </summary>
        public override void CanvasConnect(DeviceVm device, DeviceVmPipe pipe, PointPosition position, bool IsRecursion = false)
        {
        }

        public override void CanvasDisConnect(DeviceVm device, DeviceVmPipe vmPipe, PointPosition position, bool IsRecursion = false)
        {
        }
        #endregion

        #endregion

        public override Piping.PipingSys.BasePipingSys Copy(ProjectSystem PrjSys,ref Dictionary<Guid, BaseModel> ListOfGuid)
        {
            // The constructor subscribes the copy to PrjSys and wires new subsystems, which are
            // then replaced by copies sharing ListOfGuid, so references between copied parts
            // resolve through the same guid map.
            HeatRecoveryPipingSys NewPipingSys = new HeatRecoveryPipingSys(PrjSys);
            NewPipingSys._PrjSys = PrjSys;
            NewPipingSys._OutdoorPipingSys = this._OutdoorPipingSys.Copy(ref ListOfGuid);
            NewPipingSys._IndoorPipingSys = (HR_IndoorPipingSys)_IndoorPipingSys.Copy(NewPipingSys._PrjSys, ref ListOfGuid);
            foreach (var CheckItem in m_CheckItems)
            {
                NewPipingSys.m_CheckItems.Add(CheckItem.Copy());
            }
            NewPipingSys.m_Mes = this.m_Mes.Copy();
            NewPipingSys.ExtraRefrigerant = this.ExtraRefrigerant.Copy();
            // Each variable pipe is copied with Copy, so the new list does not hold this system's
            // VariablePipe objects.
            NewPipingSys.VarPipeList = new List<VariablePipe>();
            foreach (var item in this.VarPipeList)
            {
                NewPipingSys.VarPipeList.Add(item.Copy());
            }

            return NewPipingSys;
        }
        private static object mylocker_c = new object();
    }
}
