/*
 * Models the piping of a heat-recovery system with a hot-water side. It owns an outdoor piping
 * part and an indoor piping part, both built from one ProjectSystem, and joins them at the outdoor
 * main pipe. Sizing, checks, naming, refrigerant charge and length figures are mostly handed off
 * to those two parts and to singleton helpers. A PropertyChanged subscription on the project
 * system reacts to outdoor-unit changes by rebuilding or updating the outdoor part and rerunning
 * PipingCommHandler, whose check, size, charge and name pipeline runs on background tasks. Two
 * lock objects keep sizing and branch work apart from each other and from naming.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using System.Windows;
using VRFCommon;
using VRFCommon.Units;
using VRFModel.Common;
using VRFModel.Enum;
using VRFModel.OutdoorUnit;
using VRFProject.IndoorUnit;
using VRFProject.OutdoorUnit;
using VRFProject.Piping.Helper;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;
using VRFProject.Piping.PipingSys;
using VRFProject.Project;

namespace VRFProject.Piping
{
    /// <summary>
    /// Serializable piping system for a heat-recovery system with hot water; after deserialization
    /// OnDeserializingMethod restores the links and lock objects this class depends on.
    /// </summary>
    [System.Serializable]
    public class HWHeatRecoveryPipingSys : BasePipingSys
    {
        /// <summary>
        /// Owning project system: source of the outdoor unit info, the indoor unit list, the
        /// refrigerant type and the PropertyChanged event this class listens to.
        /// </summary>
        private ProjectSystem _PrjSys;

        /// <summary>
        /// Outdoor part holding the ODUs, outdoor branches and the main pipe. The setter goes
        /// through UpdateProper, while the constructor and Copy write the backing field directly.
        /// </summary>
        public BaseOutdoorPipingSys m_OutdoorPipingSys
        {
            get { return this._OutdoorPipingSys; }
            set { UpdateProper(ref _OutdoorPipingSys, value); }
        }
        private BaseOutdoorPipingSys _OutdoorPipingSys;

        /// <summary>
        /// Indoor part holding the IDUs, indoor branches, block valves and mode converters that
        /// hang below the main pipe.
        /// </summary>
        public HWHR_IndoorPipingSys m_IndoorPipingSys
        {
            get { return this._IndoorPipingSys; }
            set { UpdateProper(ref _IndoorPipingSys, value); }
        }

        private HWHR_IndoorPipingSys _IndoorPipingSys;
        /// <summary>
        /// _lock is held by PipingSelect, CheckBranchDiaAndVariablePipe and VariablePipingNamed;
        /// _lock_name is held only by PipingNamed, so naming can overlap sizing.
        /// </summary>
        public object _lock = new object();
        public object _lock_name = new object();

        /// <summary>
        /// The outdoor part must exist before InitConnection, because the indoor entry device is
        /// attached to its main pipe and positioned from it.
        /// </summary>
        public HWHeatRecoveryPipingSys(ProjectSystem PrjSys)
        {
            this._PrjSys = PrjSys;
            _OutdoorPipingSys = new BaseOutdoorPipingSys(_PrjSys.m_ODUInfo);
            _IndoorPipingSys = new HWHR_IndoorPipingSys(_PrjSys.m_SysIDU, _PrjSys.m_ODUInfo.m_strModel, _PrjSys.m_ODUInfo.IsMetric, _PrjSys.m_HRHotWaterSystem, false);
            _PrjSys.PropertyChanged += PrjSys_PropertyChanged;
            InitConnection();

            // VarPipeList starts empty and is filled only by VariablePipingNamed.
            this.VarPipeList = new List<VariablePipe>();
            this._lock = new object();
            this._lock_name = new object();
        }

        /// <summary>
        /// Runs after deserialization to restore state the stream does not supply: the indoor
        /// metric flag, a missing unit on the first ODU entry, an empty VarPipeList, the project
        /// event subscription and both lock objects.
        /// </summary>
        [OnDeserialized]
        internal void OnDeserializingMethod(StreamingContext Context)
        {
            m_IndoorPipingSys.IsMetric = _PrjSys.m_ODUInfo.IsMetric;
            // Only the first ODU entry is tested; if its m_ODU is null, the whole outdoor part is
            // refreshed from the project's current ODU info.
            if (m_OutdoorPipingSys.m_obODU.Count > 0 && m_OutdoorPipingSys.m_obODU[0].m_ODU == null)
            {
                _OutdoorPipingSys.RefreshODU(_PrjSys.m_ODUInfo);
            }
            if (VarPipeList == null)
            {
                VarPipeList = new List<VariablePipe>();
            }
            _PrjSys.ResetWringSys();
            _PrjSys.PropertyChanged += PrjSys_PropertyChanged;
            this._lock = new object();
            this._lock_name = new object();
        }

        /// <summary>
        /// Only the m_ODUInfo property is handled; other property names fall through and nothing
        /// happens.
        /// </summary>
        void PrjSys_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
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
                        // In Canvas mode the existing outdoor part is changed in place; in every
                        // other mode a new outdoor part is built by ChangeOdrPipingSys, which
                        // carries over the main pipe and branch pipe data.
                        case SelectionDesignMode.Canvas:
                            this.m_OutdoorPipingSys.ChangeOutdoorUnit(_PrjSys.m_ODUInfo);
                            break;
                        default:
                            this.m_OutdoorPipingSys = this.ChangeOdrPipingSys(_PrjSys.m_ODUInfo);
                            break;
                    }

                    // With no outdoor model selected, the messages are replaced by the single
                    // error P20013 and the check pipeline is not started.
                    if (string.IsNullOrEmpty(_PrjSys.m_ODUInfo.m_strModel))
                    {
                        this._PrjSys.m_PipingSys.m_Mes.Clear();
                        this._PrjSys.m_PipingSys.m_Mes.Add(MesType.Error, "P20013");
                    }
                    else
                    {
                        this.PipingCommHandler();
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns a new ObservableCollection filled from m_obODU, so adding to or removing from
        /// the result leaves the outdoor part's list unchanged.
        /// </summary>
        public override System.Collections.ObjectModel.ObservableCollection<Piping.PipingComponent.Device.P_ODU> GetListOfPODU()
        {
            System.Collections.ObjectModel.ObservableCollection<Piping.PipingComponent.Device.P_ODU> list = new System.Collections.ObjectModel.ObservableCollection<Piping.PipingComponent.Device.P_ODU>(this.m_OutdoorPipingSys.m_obODU);
            return list;
        }

        public override string GetSystemName()
        {
            return this._PrjSys.m_ODUName;
        }

        public override SelectorType GetSystemSelectorType()
        {
            return _PrjSys.m_SelectorType;
        }

        /// <summary>
        /// Takes every plain AHU entry (not a P_CombineKIT, not a P_AHUKIT) out of m_obIDU,
        /// together with its SystemIDU from m_SysIDU. The removed SystemIDUs are then appended
        /// back, which moves them to the end of m_SysIDU. Finally, each removed AHU whose guid now
        /// matches a P_AHUKIT in m_obIDU, and which still had an upstream device, is swapped for
        /// that kit by ReplaceAHUKIT.
        /// </summary>
        public override void UpdateAHUKIT()
        {
            ObservableCollection<SystemIDU> listRemovedSysIdu = new ObservableCollection<SystemIDU>();
            ObservableCollection<P_IDU> removedAhuKits = new ObservableCollection<P_IDU>();
            // i advances only when nothing is removed, because RemoveAt shifts the next entry into
            // slot i; with [AHU, X], X moves to slot 0 and is tested next.
            int i = 0;
            while (i < _IndoorPipingSys.m_obIDU.Count)
            {
                P_IDU idu = this._IndoorPipingSys.m_obIDU[i];
                if (idu.m_IDU.m_IDUInfo.m_IDUType == IDUType.AHU && !(idu is P_CombineKIT) && idu != null && !(idu is P_AHUKIT))
                {
                    removedAhuKits.Add(this._IndoorPipingSys.m_obIDU[i]);
                    this._IndoorPipingSys.m_obIDU.RemoveAt(i);

                    var _SysIDUListItemNew = this._IndoorPipingSys.m_SysIDU.FirstOrDefault(item => item.m_GuidSelf == idu.m_IDU.m_GuidSelf);
                    if (_SysIDUListItemNew != null)
                    {
                        listRemovedSysIdu.Add(_SysIDUListItemNew);
                        this._IndoorPipingSys.m_SysIDU.Remove(_SysIDUListItemNew);
                    }
                }
                else
                {
                    i++;
                }
            }

            foreach (var item in listRemovedSysIdu)
            {
                this._IndoorPipingSys.m_SysIDU.Add(item);
            }

            foreach (var ahukitpipe in removedAhuKits)
            {
                var ahukit = this._IndoorPipingSys.m_obIDU.FirstOrDefault(item => item.m_IDU.m_GuidSelf == ahukitpipe.m_IDU.m_GuidSelf) as P_AHUKIT;
                if (ahukit != null && ahukitpipe.m_UpstreamDev != null)
                {
                    this._IndoorPipingSys.ReplaceAHUKIT(ahukitpipe, ahukit);
                }
            }
        }

        /// <summary>
        /// The indoor part builds its entry device in the project's unit system; that device is
        /// linked below the main pipe, and the indoor layout is then positioned from the main pipe.
        /// </summary>
        public override void InitConnection()
        {
            BaseConnDev pDev = m_IndoorPipingSys.InitConnection(_PrjSys.m_ODUInfo.IsMetric);
            ConnectIdrToMainPipe(pDev);
            SetIdrPipingSysPosition(m_OutdoorPipingSys.m_MainPipe);
        }

        /// <summary>
        /// Clears this system's messages, resets the outdoor part, clears the project's ODU design
        /// context and resets the indoor part.
        /// </summary>
        public override void Reset()
        {
            this.m_Mes.Clear();
            this.m_OutdoorPipingSys.Reset();
            this._PrjSys.m_ODUDgnContext.Clear();
            m_IndoorPipingSys.Reset();
        }
        public override void UpdateMainPipePosition()
        {
            SetIdrPipingSysPosition(m_OutdoorPipingSys.m_MainPipe);
        }
        
        /// <summary>
        /// Swaps the first and second pipes of outdoor branches when CheckOutdoorUnitPosition finds
        /// a branch out of the expected layout.
        /// </summary>
        public override void CheckPipingOutdoorException()
        {
            if (CheckOutdoorUnitPosition())
            {
                m_OutdoorPipingSys.ExchangeBranch12();
            }
        }
        /// <summary>
        /// Returns false when there are no outdoor branches. Otherwise returns true at the first
        /// BranchY whose second pipe leads into another branch, or whose first pipe's device sits
        /// left of the second's; for example, X values 1 versus 4 give true.
        /// </summary>
        private bool CheckOutdoorUnitPosition()
        {
            bool result = false;
            if (m_OutdoorPipingSys.m_obBranch.Count < 1)
                return false;
            else
            {
                foreach (BranchY item in m_OutdoorPipingSys.m_obBranch)
                {
                    if (item.m_Pipe2.m_NextDev is BaseBranch)
                    {
                        result = true;
                        break;
                    }
                    else if (item.m_Pipe1.m_NextDev.m_ReferPoisiton.X < item.m_Pipe2.m_NextDev.m_ReferPoisiton.X)
                    {
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Makes a two-way link: the main pipe's pipe points down to Dev and Dev points back up to
        /// the main pipe. Only a mode converter is positioned here, at the main pipe's indoor
        /// point.
        /// </summary>
        public void ConnectIdrToMainPipe(BaseConnDev Dev)
        {
            this._OutdoorPipingSys.m_MainPipe.m_Pipe.m_NextDev = Dev;
            Dev.m_UpstreamDev = this._OutdoorPipingSys.m_MainPipe;
            if (Dev is BaseModeCvert)
            {
                PipingHelper.SetPosition_Idr(Dev, this._OutdoorPipingSys.m_MainPipe.m_IdrPoint, true);
            }
        }

        /// <summary>
        /// Order matters: the project's available diameters are loaded first, then the main pipe is
        /// sized, then the indoor pipes, then diameters are checked against availability, and only
        /// then are branches and variable pipes chosen from those sizes. Always returns true.
        /// </summary>
        public override bool PipingSelect()
        {
            lock (_lock)
            {
                ProjectContainerHelpr helper = ProjectContainerHelpr.GetInstance();
                PipeDimensionCvrt.SetDiaAvailable(helper.GetCurrProject().GetAvailablePipingDia());
                OutdoorSelect();
                IndoorSelect();
                CheckPipingDiaIsAvailable();
                BranchAndVariablePipeSelect();
            }
            return true;
        }

        /// <summary>
        /// A system counts as three-pipe when any indoor unit is an AHU. Each pipe, outdoor ones
        /// included, has its liquid, low-gas and high-gas diameters replaced by the result of
        /// IsAvailable.
        /// </summary>
        public override void CheckPipingDiaIsAvailable()
        {
            List<CuPipe> pipes = GetAllPipes(true);
            bool IsThreePipe = _PrjSys.m_SysIDU.Count(item => item.m_IDUInfo.m_IDUType == IDUType.AHU) > 0;
            foreach (CuPipe pipe in pipes)
            {
                pipe.m_IsThreePipe = IsThreePipe;
                pipe.m_douLiquid = pipe.m_douLiquid.IsAvailable();
                pipe.m_douGaseLow = pipe.m_douGaseLow.IsAvailable();
                pipe.m_douGaseHigh = pipe.m_douGaseHigh.IsAvailable();
            }
        }

        /// <summary>
        /// Extra refrigerant charge worked out by the helper from the outdoor units, a snapshot of
        /// the indoor units and all pipes including the outdoor ones.
        /// </summary>
        public override Weight CalcRefrigerant()
        {
            Helper.AddRefrigerantHelper helper = Helper.AddRefrigerantHelper.GetInstance();
            Weight result = helper.HP_HR_CalcRefrigerant(_OutdoorPipingSys.m_SysODU, _IndoorPipingSys.m_SysIDU.ToList(), this.GetAllPipes());
            return result;
        }

        /// <summary>
        /// Stores the extra charge in ExtraRefrigerant, then adds each ODU's basic-unit charge; for
        /// example, extra 3.2 plus two ODUs at 9.5 each gives 22.2.
        /// </summary>
        public override Weight CalcAllRefrigerant()
        {
            this.ExtraRefrigerant = CalcRefrigerant();
            Weight allRefrigerant = this.ExtraRefrigerant;
            foreach (P_ODU odu in this.m_OutdoorPipingSys.m_obODU)
            {
                allRefrigerant.CalcValue += odu.m_BasicUnit.m_RefCharge.CalcValue;
            }

            return allRefrigerant;
        }

        public override ProjectSystem GetProjectSystem()
        {
            return this._PrjSys;
        }

        public override List<P_ODU> GetAllOutdoors()
        {
            return this.m_OutdoorPipingSys.m_obODU.ToList();
        }

        public override List<P_IDU> GetAllIndoors()
        {
            return this.m_IndoorPipingSys.m_obIDU.ToList();
        }

        /// <summary>
        /// Outdoor pipes come first in the result, followed by indoor pipes; pass false to get only
        /// the indoor ones.
        /// </summary>
        public override List<CuPipe> GetAllPipes(bool IsIncludeOutdoor = true)
        {
            List<CuPipe> result = new List<CuPipe>();
            if (IsIncludeOutdoor)
            {
                result.AddRange(this.m_OutdoorPipingSys.GetAllPipes());
            }
            result.AddRange(this.m_IndoorPipingSys.GetAllPipes());
            return result;
        }
        /// <summary>
        /// Clears the released-refrigerant state on every indoor unit's upstream valve, every block
        /// valve, every mode converter and the main pipe, so a later safety check starts from
        /// nothing.
        /// </summary>
        public override void ClearAllBlockValveRefrigerant()
        {
            foreach (P_IDU opIDU in this.m_IndoorPipingSys.m_obIDU)
            {
                opIDU.ClearUpstreamExistSSV();
            }
            foreach (BaseBlockValve bbv in this.m_IndoorPipingSys.m_obBlockValve)
            {
                bbv.ClearReleasedRefrigerant();
            }
            foreach (BaseModeCvert bvc in this.m_IndoorPipingSys.m_obModeCvert)
            {
                bvc.ClearReleasedRefrigerant();
            }
            this.m_OutdoorPipingSys.m_MainPipe.ClearReleasedRefrigerant();
        }

        public override P_MainPipe GetMainPipe()
        {
            return this.m_OutdoorPipingSys.m_MainPipe;
        }

        /// <summary>
        /// Sums the raw length of every pipe, outdoor included; for example, pipes of 12, 8 and 5
        /// give 25. Elbows are not counted here.
        /// </summary>
        public override Length CalcWringTotallLength()
        {
            List<CuPipe> pipes = GetAllPipes(true);
            double length = 0;
            foreach (CuPipe pipe in pipes)
            {
                length += pipe.m_douLength.CalcValue;
            }
            Length result = new Length()
            {
                CalcValue = length
            };
            return result;
        }

        /// <summary>
        /// The length-limit check runs only once every length has been entered; otherwise the
        /// result is false and the P20001 warning has already been added.
        /// </summary>
        public override bool CheckPipingLengthLimit()
        {
            bool result = CheckPipingLengthIsInputed();
            if (result)
            {
                Helper.HWHR_PipingCheckHelper helper = HWHR_PipingCheckHelper.GetInstance();
                result = helper.PipeSysCheck(this);
            }
            return result;
        }

        /// <summary>
        /// Held under _lock so the check does not run while PipingSelect or VariablePipingNamed is
        /// changing branches.
        /// </summary>
        public override bool CheckBranchDiaAndVariablePipe()
        {
            bool result = true;
            lock (_lock)
            {
                Helper.HWHR_PipingCheckHelper helper = HWHR_PipingCheckHelper.GetInstance();
                result = helper.CheckBranchAndVariable(this);
            }

            return result;
        }

        /// <summary>
        /// Only R410A systems are checked; any other refrigerant type returns true.
        /// </summary>
        public override bool CheckSafetyOfRefrigerant()
        {
            bool result = true;
            switch (_PrjSys.m_ODUInfo.m_ODUType.m_RefrigerantType)
            {
                case RefrigerantType.R410A:
                    Helper.HWHR_PipingCheckHelper helper = Helper.HWHR_PipingCheckHelper.GetInstance();
                    result = helper.CheckSafetyOfRefrigerant(this);
                    break;
                default:
                    break;
            }
            return result;
        }

        public override bool CheckPipingConnection()
        {
            bool result = true;
            if (!HWHR_PipingCheckHelper.CheckPipingConnectionComplated(this))
            {
                result = false;
                this.m_Mes.Add(MesType.Error, "P20000");
            }
            return result;
        }

        /// <summary>
        /// Both the indoor and the outdoor checks always run, and a single P20001 warning is added
        /// when either one fails.
        /// </summary>
        public override bool CheckPipingLengthIsInputed()
        {
            bool result = true;
            if (!HWHR_PipingCheckHelper.CheckPipingLengthIsInputed(m_IndoorPipingSys))
            {
                result = false;
            }
            if (!PipingHelper.CheckOdrPipingLengthIsInputed(m_OutdoorPipingSys))
            {
                result = false;
            }
            if (!result)
            {
                this.m_Mes.Add(MesType.Warn, "P20001");
            }

            return result;
        }

        /// <summary>
        /// Names devices by walking down from the main pipe. The counter dictionary is new on each
        /// call, so numbering restarts every time.
        /// </summary>
        public override void PipingNamed()
        {
            lock (_lock_name)
            {
                Helper.PipingHelper.Named(this.m_OutdoorPipingSys.m_MainPipe, new Dictionary<Enum.DevType, int>());
            }
        }

        /// <summary>
        /// Names every branch, then rebuilds VarPipeList from the branches' variable pipes.
        /// </summary>
        public override void VariablePipingNamed()
        {
            lock (_lock)
            {
                Helper.PipingHelper.Named(this.GetAllBranch());
                this.VarPipeList = this.GetAllVariablePipe();
            }
        }

        /// <summary>
        /// Outdoor branches first, then indoor branches.
        /// </summary>
        private List<BaseBranch> GetAllBranch()
        {
            List<BaseBranch> result = new List<BaseBranch>();
            result.AddRange(this.m_OutdoorPipingSys.m_obBranch);
            result.AddRange(this.m_IndoorPipingSys.m_obBranch);
            return result;
        }

        private List<VariablePipe> GetAllVariablePipe()
        {
            List<VariablePipe> result = new List<VariablePipe>();
            List<BaseBranch> allBranch = this.GetAllBranch();
            foreach (BaseBranch branch in allBranch)
            {
                result.AddRange(this.AnalyzeBranch(branch));
            }
            return result;
        }

        /// <summary>
        /// Y and A branches give variable pipes from their total, W and Z branch pipes; combined
        /// branches only from the total pipe. Every other branch type gives none.
        /// </summary>
        private List<VariablePipe> AnalyzeBranch(BaseBranch branch)
        {
            List<VariablePipe> result = new List<VariablePipe>();
            switch (branch.m_DevType)
            {
                case Enum.DevType.BranchY:
                case Enum.DevType.BranchA:
                    BranchY branchY = branch as BranchY;
                    result.AddRange(this.AnalyzeBranchPipe(branchY.m_branchTotal));
                    result.AddRange(this.AnalyzeBranchPipe(branchY.m_Branch_W));
                    result.AddRange(this.AnalyzeBranchPipe(branchY.m_Branch_Z));
                    break;
                case Enum.DevType.BranchYCombined:
                    BranchCombined branchCombined = branch as BranchCombined;
                    result.AddRange(this.AnalyzeBranchPipe(branchCombined.m_branchTotal));
                    break;
                case Enum.DevType.BranchT4:
                    //暂时没有变管
                    break;
                case Enum.DevType.BranchT8:
                    //暂时没有变管
                    break;
                case Enum.DevType.BranchYCombinedKIT:
                    break;
                case Enum.DevType.GeneratorBranch:
                    break;
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// Each of the high-gas, low-gas and liquid variable pipes is included, in that order, only
        /// when its model string is not empty.
        /// </summary>
        private List<VariablePipe> AnalyzeBranchPipe(BranchPipe bp)
        {
            List<VariablePipe> result = new List<VariablePipe>();
            if (!string.IsNullOrEmpty(bp.m_varPipe_GH.m_strModel))
            {
                result.Add(bp.m_varPipe_GH);
            }
            if (!string.IsNullOrEmpty(bp.m_varPipe_GL.m_strModel))
            {
                result.Add(bp.m_varPipe_GL);
            }
            if (!string.IsNullOrEmpty(bp.m_varPipe_L.m_strModel))
            {
                result.Add(bp.m_varPipe_L);
            }
            return result;
        }

        /// <summary>
        /// Adds the indoor distance from the first branch to the farthest IDU, the main pipe
        /// length, and 0.5 per main-pipe elbow; for example, 30 + 20 + 4 × 0.5 = 52.
        /// </summary>
        public override Length CalcODUToFastestIDUEquiveLength()
        {
            double result = 0;
            result += this.m_IndoorPipingSys.FirstBranchToFarestIDULength(1);

            result += this.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLength.CalcValue + this.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_iElbows * 0.5;
            return new Length() { CalcValue = result };
        }

        /// <summary>
        /// This method and the five after it find the P_IDU by the SystemIDU's guid and return 0
        /// when no match is found. They differ only in the three flags passed to
        /// GetLengthFromIDUToOtherUnit: the first flag is true for the nearest-branch pair, the
        /// second for the to-ODU pair, and the third for the equivalent-length variant of each
        /// pair.
        /// </summary>
        public override Length CalcIDUToODUEquiveLength(IndoorUnit.SystemIDU IDU)
        {
            double result = 0;
            P_IDU p_idu = this.m_IndoorPipingSys.m_obIDU.FirstOrDefault(p => p.m_IDU.m_GuidSelf == IDU.m_GuidSelf);
            if (p_idu != null)
            {
                result = this.m_IndoorPipingSys.GetLengthFromIDUToOtherUnit(p_idu, false, true, true);
            }
            return new Length() { CalcValue = result };
        }

        public override Length CalcIDUToODUActualLength(IndoorUnit.SystemIDU IDU)
        {
            double result = 0;
            P_IDU p_idu = this.m_IndoorPipingSys.m_obIDU.FirstOrDefault(p => p.m_IDU.m_GuidSelf == IDU.m_GuidSelf);
            if (p_idu != null)
            {
                result = this.m_IndoorPipingSys.GetLengthFromIDUToOtherUnit(p_idu, false, true, false);
            }
            return new Length() { CalcValue = result };
        }

        public override Length CalcIDUToFirstBranchEquiveLength(IndoorUnit.SystemIDU IDU)
        {
            double result = 0;
            P_IDU p_idu = this.m_IndoorPipingSys.m_obIDU.FirstOrDefault(p => p.m_IDU.m_GuidSelf == IDU.m_GuidSelf);
            if (p_idu != null)
            {
                result = this.m_IndoorPipingSys.GetLengthFromIDUToOtherUnit(p_idu, false, false, true);
            }
            return new Length() { CalcValue = result };
        }

        public override Length CalcIDUToFirstBranchActualLength(IndoorUnit.SystemIDU IDU)
        {
            double result = 0;
            P_IDU p_idu = this.m_IndoorPipingSys.m_obIDU.FirstOrDefault(p => p.m_IDU.m_GuidSelf == IDU.m_GuidSelf);
            if (p_idu != null)
            {
                result = this.m_IndoorPipingSys.GetLengthFromIDUToOtherUnit(p_idu, false, false, false);
            }
            return new Length() { CalcValue = result };
        }

        public override Length CalcIDUToNearestBranchEquiveLength(IndoorUnit.SystemIDU IDU)
        {
            double result = 0;
            P_IDU p_idu = this.m_IndoorPipingSys.m_obIDU.FirstOrDefault(p => p.m_IDU.m_GuidSelf == IDU.m_GuidSelf);
            if (p_idu != null)
            {
                result = this.m_IndoorPipingSys.GetLengthFromIDUToOtherUnit(p_idu, true, false, true);
            }
            return new Length() { CalcValue = result };
        }

        public override Length CalcIDUToNearestBranchActualLength(IndoorUnit.SystemIDU IDU)
        {
            double result = 0;
            P_IDU p_idu = this.m_IndoorPipingSys.m_obIDU.FirstOrDefault(p => p.m_IDU.m_GuidSelf == IDU.m_GuidSelf);
            if (p_idu != null)
            {
                result = this.m_IndoorPipingSys.GetLengthFromIDUToOtherUnit(p_idu, true, false, false);
            }
            return new Length() { CalcValue = result };
        }

        /// <summary>
        /// Returns whichever of the above and below falls has the larger magnitude, keeping its
        /// sign; ties go to below. For example, above 12 and below -15 give -15.
        /// </summary>
        public override Length MaxFall_IDU_ODU()
        {
            Length result = new Length();
            double fall_IDU_ODU_Above = this.m_IndoorPipingSys.MaxFall_IDU_ODU_Above();
            double fall_IDU_ODU_Below = this.m_IndoorPipingSys.MaxFall_IDU_ODU_Below();

            double result1 = Math.Abs(fall_IDU_ODU_Above);
            double result2 = Math.Abs(fall_IDU_ODU_Below);
            if (result1 > result2)
            {
                result.CalcValue = fall_IDU_ODU_Above;
            }
            else
            {
                result.CalcValue = fall_IDU_ODU_Below;
            }
            return result;
        }

        /// <summary>
        /// Chooses branch diameters and variable pipes; it relies on the pipe sizes that
        /// IndoorSelect and CheckPipingDiaIsAvailable have already set.
        /// </summary>
        private void BranchAndVariablePipeSelect()
        {
            Helper.HWHR_PipingSelectHelper helper = Helper.HWHR_PipingSelectHelper.GetInstance();
            helper.BranchDiaAndVariablePipeSelect(this);
        }

        /// <summary>
        /// Sizes the indoor pipes through the singleton select helper.
        /// </summary>
        private void IndoorSelect()
        {
            Helper.HWHR_PipingSelectHelper helper = Helper.HWHR_PipingSelectHelper.GetInstance();
            helper.InoodrPipingSelect(this);
        }

        /// <summary>
        /// Sizes the main pipe through the singleton select helper.
        /// </summary>
        private void OutdoorSelect()
        {
            Helper.HWHR_PipingSelectHelper helper = Helper.HWHR_PipingSelectHelper.GetInstance();
            helper.MainPipeSelect(this);
        }

        /// <summary>
        /// Picks the grid point where the indoor layout starts: Y is 3 when the main pipe's
        /// upstream device is a BranchY and 2 otherwise; X is 2 when the first block valve exists
        /// and 1 otherwise. The main pipe's downstream devices are then positioned from that point.
        /// </summary>
        private void SetIdrPipingSysPosition(P_MainPipe MainPipe)
        {
            double IdrX = 0;
            double IdrY = 0;
            if (MainPipe.m_UpstreamDev is BranchY)
            {
                IdrY = 3;
            }
            else
            {
                IdrY = 2;
            }

            if (MainPipe.m_BlockValve1 != null)
            {
                IdrX = 2;
            }
            else
            {
                IdrX = 1;
            }

            MainPipe.m_IdrPoint = new Point(IdrX, IdrY);
            Helper.PipingHelper.SetPosition_Idr(MainPipe, MainPipe.m_IdrPoint, false);
        }

        /// <summary>
        /// Builds a fresh outdoor part for the new unit info and moves the old main pipe's pipe
        /// object, with its downstream link, into the new main pipe. The downstream device is
        /// pointed back to the new main pipe and the first block valve is carried over.
        /// </summary>
        private BaseOutdoorPipingSys ChangeOdrPipingSys(BaseODUInfo SysODU)
        {
            BaseOutdoorPipingSys newPipingSys = new BaseOutdoorPipingSys(SysODU);
            P_MainPipe oldMainPipe = this._OutdoorPipingSys.m_MainPipe;
            P_MainPipe newMainPipe = newPipingSys.m_MainPipe;
            newMainPipe.m_Pipe = oldMainPipe.m_Pipe;
            newMainPipe.m_Pipe.m_NextDev.m_UpstreamDev = newMainPipe;
            oldMainPipe.m_UpstreamDev.m_UpstreamDev = newPipingSys.m_MainPipe;
            newMainPipe.m_BlockValve1 = oldMainPipe.m_BlockValve1;
            SetIdrPipingSysPosition(newMainPipe);
            // Pipe data is copied by index only for branches present in both parts; with 3 new and
            // 2 old branches, the third keeps its defaults.
            for (int i = 0; i < newPipingSys.m_obBranch.Count; i++)
            {
                if (i < this._OutdoorPipingSys.m_obBranch.Count)
                {
                    BranchY oldBranchY = this._OutdoorPipingSys.m_obBranch[i];
                    BranchY newBranchY = newPipingSys.m_obBranch[i];
                    Helper.PipingHelper.SetPipingInfo(newBranchY.m_Pipe1, oldBranchY.m_Pipe1);
                    Helper.PipingHelper.SetPipingInfo(newBranchY.m_Pipe2, oldBranchY.m_Pipe2);
                }
            }
            return newPipingSys;
        }

        /// <summary>
        /// Runs the whole pipeline on a background task. First the capacity ratio is checked, then
        /// the connection; if either fails, the extra charge is zeroed and the wiring system is
        /// reset. The length-limit check and sizing both run even if the other fails, and both
        /// results are passed to the done event.
        /// </summary>
        public override void PipingCommHandler()
        {
            Task.Factory.StartNew(() =>
            {
                this.m_Mes.Clear();
                bool result = this.CheckCapaRatio();
                if (result)
                {
                    result = this.CheckPipingConnection();
                }
                if (result)
                {
                    bool checkconnect = this.CheckPipingLengthLimit();
                    bool select = this.PipingSelect();
                    try
                    {
                        this.RaisePipingSysHaveDoneEnevt(checkconnect, select);
                        if (checkconnect && select)
                        {
                            // The charge is worked out only after sizing has succeeded, because it
                            // reads the pipes that sizing has just filled in.
                            this.ExtraRefrigerant = this.CalcRefrigerant();
                            if (this.CheckSafetyOfRefrigerant())
                            {
                                // Connection is checked again before naming; the branch check runs
                                // after naming, and variable pipes are named only after that check
                                // passes.
                                Task.Run(() =>
                                {
                                    if (this.CheckPipingConnection())
                                    {
                                        this.PipingNamed();
                                        if (this.CheckBranchDiaAndVariablePipe())
                                        {
                                            // Clearing messages here removes warnings gathered
                                            // earlier, so only P20013 or the Info003 charge
                                            // message is left.
                                            this.m_Mes.Clear();
                                            this.VariablePipingNamed();
                                            if (string.IsNullOrEmpty(this._PrjSys.m_ODUInfo.m_strModel))
                                            {
                                                this.m_Mes.Add(MesType.Error, "P20013");
                                            }
                                            else
                                            {
                                                this.m_Mes.Add(MesType.Warn, "Info003", this.ExtraRefrigerant.UIValue, UnitsSymbol.WeightSymbol);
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
                        this.m_Mes.Add(MesType.Error, "Dgn0012");
                    }
                }
                else
                {
                    this.ExtraRefrigerant = new Weight();
                    this._PrjSys.ResetWringSys();
                }
            });
        }

        public override void CanvasConnect(VRFSelectionCanvas.DeviceVm device, VRFSelectionCanvas.DeviceVmPipe pipe, VRFSelectionCanvas.Enum.PointPosition position, bool IsRecursion = false)
        {
        }

        public override void CanvasDisConnect(VRFSelectionCanvas.DeviceVm device, VRFSelectionCanvas.DeviceVmPipe vmPipe, VRFSelectionCanvas.Enum.PointPosition position, bool IsRecursion = false)
        {
        }

        /// <summary>
        /// The constructor already builds fresh parts and subscribes to PrjSys; those parts are
        /// then replaced by deep copies that share the ListOfGuid map, and check items, messages,
        /// charge and variable pipes are copied too.
        /// </summary>
        public override BasePipingSys Copy(ProjectSystem PrjSys, ref Dictionary<Guid, BaseModel> ListOfGuid)
        {
            HWHeatRecoveryPipingSys copy = new HWHeatRecoveryPipingSys(PrjSys);
            copy._PrjSys = PrjSys;
            copy._OutdoorPipingSys = this._OutdoorPipingSys.Copy(ref ListOfGuid);
            copy._IndoorPipingSys = (HWHR_IndoorPipingSys)this._IndoorPipingSys.Copy(copy._PrjSys, ref ListOfGuid);
            foreach (PipingCheckItem item in this.m_CheckItems)
            {
                copy.m_CheckItems.Add(item.Copy());
            }
            copy.m_Mes = this.m_Mes.Copy();
            copy.ExtraRefrigerant = this.ExtraRefrigerant.Copy();
            copy.VarPipeList = new List<VariablePipe>();
            foreach (VariablePipe item in VarPipeList)
            {
                copy.VarPipeList.Add(item.Copy());
            }
            // Unsubscribing before subscribing leaves exactly one handler, even though the
            // constructor has already added one.
            copy._PrjSys.PropertyChanged -= copy.PrjSys_PropertyChanged;
            copy._PrjSys.PropertyChanged += copy.PrjSys_PropertyChanged;
            return copy;
        }
    }
}
