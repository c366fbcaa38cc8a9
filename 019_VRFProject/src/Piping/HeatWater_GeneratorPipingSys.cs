/*
 * Manages the refrigerant and water piping of a project system that has a hot-water generator. The
 * piping is held as an outdoor side (unit, main pipe, branches, generator branch, generators,
 * tees) and an indoor side, joined where the indoor tree hangs off the first outdoor branch. A
 * change to the project's outdoor-unit or hot-water data rebuilds or updates the outdoor side and
 * then starts PipingCommHandler on a background task. That handler runs these steps in order:
 * capacity ratio, connection, length limits, pipe selection, extra refrigerant, refrigerant
 * safety, and finally naming and branch checks in a second task. _lock serializes selection,
 * branch checking and variable-pipe naming across those tasks, and _lock_name guards main-pipe
 * naming.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using VRFCommon;
using VRFCommon.Units;
using VRFDataBase;
using VRFModel;
using VRFModel.Common;
using VRFModel.HotWater;
using VRFModel.OutdoorUnit;
using VRFProject.OutdoorUnit;
using VRFProject.Piping.Enum;
using VRFProject.Piping.Helper;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;
using VRFProject.Piping.PipingSys;
using VRFSelectionCanvas;
using VRFSelectionCanvas.Enum;
using VRFModel.Enum;
using VRFProject.IndoorUnit;
using System.Runtime.Serialization;

namespace VRFProject.Piping
{
    /// <summary>
    /// Deserialization does not run the constructor, so OnDeserializingMethod re-adds the project
    /// event handler and recreates both lock objects.
    /// </summary>
    [Serializable]
    public class HeatWater_GeneratorPipingSys : BasePipingSys
    {
        /// <summary>
        /// Owning project system. It supplies the outdoor-unit info, the hot-water system, the
        /// indoor units and the message list, and its PropertyChanged event drives recalculation.
        /// </summary>
        private ProjectSystem _PrjSys;
        /// <summary>
        /// Outdoor side. In Process mode it is replaced wholesale by ChangeOdrPipingSys; in Canvas
        /// mode it is changed in place.
        /// </summary>
        private HW_GeneratorOutdoorPipingSys _OutdoorPipingSys;
        private HP_IndoorPipingSys _IndoorPipingSys;
        /// <summary>
        /// Held by PipingSelect, CheckBranchDiaAndVariablePipe and VariablePipingNamed, which
        /// PipingCommHandler runs on background tasks.
        /// </summary>
        public object _lock = new object();
        /// <summary>
        /// Held only by PipingNamed, so main-pipe naming can run while a holder of _lock is
        /// working.
        /// </summary>
        public object _lock_name = new object();
        /// <summary>
        /// Both sides must exist before InitConnection, because it attaches the indoor side's
        /// connection device to the outdoor side's branch A.
        /// </summary>
        public HeatWater_GeneratorPipingSys(ProjectSystem PrjSys)
        {
            _PrjSys = PrjSys;
            _OutdoorPipingSys = new HW_GeneratorOutdoorPipingSys(PrjSys.m_ODUInfo, PrjSys.m_HotWaterSystem);
            _IndoorPipingSys = new HP_IndoorPipingSys(PrjSys.m_SysIDU, null, false);
            _PrjSys.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(PrjSys_PropertyChanged);
            InitConnection();
            VarPipeList = new List<PipingComponent.VariablePipe>();
            _lock = new object();
            _lock_name = new object();

        }

        /// <summary>
        /// Runs after the whole object graph is read, so the project system and both sides are
        /// already present.
        /// </summary>
        [OnDeserialized]
        internal void OnDeserializingMethod(StreamingContext Context)
        {
            // Only the first P_ODU is inspected. If its unit model is missing, the outdoor side is
            // refreshed from the project's current outdoor-unit info.
            if (m_OutdoorPipingSys.m_obODU.Count > 0 && m_OutdoorPipingSys.m_obODU[0].m_ODU == null)
            {
                _OutdoorPipingSys.RefreshODU(this._PrjSys.m_ODUInfo);
            }
            //如果时 v2.4.4.4之前版本生成的Project文件，进行热负荷修正
            if (this.m_OutdoorPipingSys.m_obHeatingRoom.Count > 1 && this.m_OutdoorPipingSys.m_obHeatingRoom[0].m_TotalHeatingLoad.CalcValue > 19)
            {
                // Applies only when no tip keyed "Info003" exists yet, there is more than one
                // heating room and the first room's load is above 19. Each room then gets half the
                // total heating requirement. For example, a total of 40 gives every room 20, even
                // when there are three rooms.
                if (this._PrjSys.m_PipingSys.m_Mes.m_Tips.Count(p=>p.m_LangKey=="Info003")==0)
                {
                    foreach (var item in this.m_OutdoorPipingSys.m_obHeatingRoom)
                    {
                        // A new Energy is created for each room, so the rooms never share one load
                        // object.
                        item.m_TotalHeatingLoad =
                            new Energy
                            {
                                CalcValue = this._PrjSys.m_HotWaterSystem.m_douTotalHeatingReq.CalcValue / 2
                            };
                    }
                }
            }

            // Deserialized data can leave VarPipeList null. Later code enumerates it (Copy, for
            // example), so an empty list is put in its place.
            if (VarPipeList == null)
            {
                VarPipeList = new List<VariablePipe>();
            }
            // The constructor that subscribed this handler did not run, so the subscription is
            // made again here.
            this._PrjSys.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(PrjSys_PropertyChanged);
            _lock = new object();
            _lock_name = new object();
        }
        /// <summary>
        /// Reacts only to changes of the outdoor-unit info or the hot-water system; every other
        /// property name is ignored.
        /// </summary>
        private void PrjSys_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "m_ODUInfo":
                case "m_HotWaterSystem":
                    // Nothing is updated when CheckPipingSysTypeSuccess reports false for the
                    // project system.
                    if (!CheckPipingSysTypeSuccess(_PrjSys)) { return; }
                    
                    var prj = ProjectContainerHelpr.GetInstance().GetCurrProject();
                    // Canvas mode updates the existing outdoor side with the new unit. Process
                    // mode, and any other mode, builds a new outdoor side and carries the old
                    // piping data over.
                    switch (prj.m_SelectionDesignMode)
                    {
                        case SelectionDesignMode.Canvas:
                            m_OutdoorPipingSys.ChangeOutdoorUnit(_PrjSys.m_ODUInfo);
                            break;
                        case SelectionDesignMode.Process:
                        default:
                            m_OutdoorPipingSys = ChangeOdrPipingSys(_PrjSys.m_ODUInfo, _PrjSys.m_HotWaterSystem);
                            break;
                    }
                    // With no outdoor model chosen, the messages are reduced to a single P20013
                    // warning and no checks run; otherwise the full check-and-select pipeline
                    // starts.
                    if (string.IsNullOrEmpty(_PrjSys.m_ODUInfo.m_strModel))
                    {
                        _PrjSys.m_PipingSys.m_Mes.Clear();
                        _PrjSys.m_PipingSys.m_Mes.Add(MesType.Warn, "P20013");
                    }
                    else
                    {
                        PipingCommHandler();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The setter goes through UpdateProper with the property name, which is how a rebuilt
        /// outdoor side from ChangeOdrPipingSys is installed.
        /// </summary>
        public HW_GeneratorOutdoorPipingSys  m_OutdoorPipingSys
        {
            get { return _OutdoorPipingSys; }
            set { UpdateProper(ref _OutdoorPipingSys, value, "m_OutdoorPipingSys"); }
        }

        public HP_IndoorPipingSys m_IndoorPipingSys
        {
            get { return _IndoorPipingSys; }
            set { UpdateProper(ref _IndoorPipingSys, value, "m_IndoorPipingSys"); }
        }

        /// <summary>
        /// Returns a new collection, so adding to or removing from it leaves m_obODU unchanged.
        /// </summary>
        public override ObservableCollection<P_ODU> GetListOfPODU()
        {
            return new ObservableCollection<P_ODU>(m_OutdoorPipingSys.m_obODU);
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
        /// Detaches each plain AHU indoor unit (not a P_CombineKIT or P_AHUKIT) from m_obIDU, along
        /// with its matching SystemIDU. The SystemIDU entries are then re-added at the end of
        /// m_SysIDU. Afterwards, each detached unit that had an upstream device is replaced by the
        /// P_AHUKIT found in m_obIDU with the same GUID.
        /// </summary>
        public override void UpdateAHUKIT()
        {
            ObservableCollection<SystemIDU> RemoveIDUList = new ObservableCollection<SystemIDU>();
            ObservableCollection<P_IDU> AHUKitList = new ObservableCollection<P_IDU>();
            // The index has no increment in the loop header. After RemoveAt, the next unit moves
            // into slot i, so i only advances when nothing was removed.
            for (int i = 0; i < _IndoorPipingSys.m_obIDU.Count; )
            {
                var idu = _IndoorPipingSys.m_obIDU[i];
                if (idu.m_IDU.m_IDUInfo.m_IDUType == IDUType.AHU
                    && !(idu is P_CombineKIT)
                    && idu != null
                    && !(idu is P_AHUKIT))
                {
                    AHUKitList.Add(_IndoorPipingSys.m_obIDU[i]);
                    _IndoorPipingSys.m_obIDU.RemoveAt(i);
                    var sys = _IndoorPipingSys.m_SysIDU.FirstOrDefault(item => item.m_GuidSelf == idu.m_IDU.m_GuidSelf);
                    if (sys != null)
                    {
                        RemoveIDUList.Add(sys);
                        _IndoorPipingSys.m_SysIDU.Remove(sys);
                    }
                }
                else
                {
                    i++;
                }
            }

            // Re-adding after the loop moves these entries to the end of m_SysIDU, before the
            // P_AHUKIT lookup below.
            foreach (var item in RemoveIDUList)
            {
                _IndoorPipingSys.m_SysIDU.Add(item);
            }

            foreach (var item in AHUKitList)
            {
                // Matches by the unit's GUID. A match that is not a P_AHUKIT becomes null through
                // "as" and is skipped.
                var pIdu = _IndoorPipingSys.m_obIDU.FirstOrDefault(
                    (item1) => item1.m_IDU.m_GuidSelf == item.m_IDU.m_GuidSelf) as P_AHUKIT;
                // A detached unit with no upstream device has nothing to splice into, so it is
                // left out of the tree.
                if (pIdu != null && item.m_UpstreamDev!= null)
                {
                    _IndoorPipingSys.ReplaceAHUKIT(item, pIdu);
                }
            }
        }

        public override void InitConnection()
        {
            // The indoor side creates its connection device; ConnIdrToBranchA then hangs it off
            // the outdoor side's first branch.
            BaseConnDev ConnDev = m_IndoorPipingSys.InitConnection();
            ConnIdrToBranchA(ConnDev);
        }

        /// <summary>
        /// 重置系统
        /// </summary>
        public override void Reset()
        {
            // Clears messages, the outdoor side, the project's outdoor design context and the
            // indoor side, in that order.
            m_Mes.Clear();
            m_OutdoorPipingSys.Reset();
            _PrjSys.m_ODUDgnContext.Clear();
            m_IndoorPipingSys.Reset();
        }

        /// <summary>
        /// 更新主配管位置
        /// </summary>
        public override void UpdateMainPipePosition()
        {
            // Positions are recomputed starting from the outdoor side's main pipe.
            m_OutdoorPipingSys.SetIdrPipingSysPosition(m_OutdoorPipingSys.m_MainPipe);
        }

        /// <summary>
        /// 配管部分选型
        /// </summary>
        /// <returns></returns>
        public override bool PipingSelect()
        {
            // Always returns true when it finishes; any exception from the helpers propagates to
            // the caller.
            try
            {
                lock (_lock)
                {
                    ProjectContainerHelpr helper = ProjectContainerHelpr.GetInstance();
                    // The available diameters are set first, because the selections and the
                    // availability check below all depend on them.
                    PipeDimensionCvrt.SetDiaAvailable(helper.GetCurrProject().GetAvailablePipingDia());
                    // Order matters: outdoor selection, then indoor selection, then the diameter
                    // availability check, then branch and reducer selection.
                    OutdoorSelect();
                    IndoorSelect();
                    CheckPipingDiaIsAvailable();
                    BranchAndVariablePipeSelect();
                }
                return true;
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        public override void CheckPipingDiaIsAvailable()
        {
            var pipes = this.GetAllPipes();
            // The system counts as three-pipe as soon as one system indoor unit is an AHU.
            bool isThreePipe = _PrjSys.m_SysIDU.Count(item => item.m_IDUInfo.m_IDUType == IDUType.AHU) > 0;
            foreach (var pipe in pipes)
            {
                pipe.m_IsThreePipe = isThreePipe;
                // Every pipe, outdoor ones included, has each of its three diameters replaced by
                // the IsAvailable result for that diameter.
                pipe.m_douLiquid = pipe.m_douLiquid.IsAvailable();
                pipe.m_douGaseLow = pipe.m_douGaseLow.IsAvailable();
                pipe.m_douGaseHigh = pipe.m_douGaseHigh.IsAvailable();
            }
        }

        public override void CheckPipingOutdoorException()
        {
            // When the position check holds, the first outdoor branch's two outlets are exchanged.
            if(CheckOutdoorUnitPosition())
            {
                m_OutdoorPipingSys.ExchangeBranch12();
            }
        }

        /// <summary>
        /// True if any outdoor branch has another branch after Pipe2, or has Pipe1's device left of
        /// Pipe2's device. For example, Pipe1 at X=100 and Pipe2 at X=200 gives true. An empty
        /// branch list gives false.
        /// </summary>
        private bool CheckOutdoorUnitPosition()
        {
            bool flag = false;
            if (m_OutdoorPipingSys.m_obBranch.Count >= 1)
            {                
                foreach (var item in m_OutdoorPipingSys.m_obBranch)
                {
                    if(item.m_Pipe2.m_NextDev is BaseBranch)
                    {
                        flag = true;
                        break;
                    }
                    else if(item.m_Pipe1.m_NextDev.m_ReferPoisiton.X < item.m_Pipe2.m_NextDev.m_ReferPoisiton.X)
                    {
                        flag = true;
                        break;
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// 计算需要添加的冷媒量
        /// </summary>
        public override Weight CalcRefrigerant()
        {
            // The extra charge comes from the system outdoor unit, the indoor units, every pipe
            // (outdoor ones included) and the generator count.
            var helper = Helper.AddRefrigerantHelper.GetInstance();
            var wei = helper.HW_CalcRefrigerant(_OutdoorPipingSys.m_SysODU,
                            _IndoorPipingSys.m_SysIDU.ToList(),
                            GetAllPipes(),
                          this.GetGeneratorCount());
            return wei;
        }
    
        /// <summary>
        /// 计算所有冷媒
        /// </summary>
        /// <returns></returns>
        public override Weight CalcAllRefrigerant()
        {
            // Side effect: the computed extra charge is also stored in ExtraRefrigerant.
            ExtraRefrigerant = CalcRefrigerant();
            // Weight is a value type, so wei is a copy: the additions below leave ExtraRefrigerant
            // at the extra charge. For example, an extra 3 plus a factory charge of 10 returns 13
            // and keeps 3.
            Weight wei = ExtraRefrigerant;
            // Adds the factory charge of each outdoor unit's basic unit.
            foreach (var item in m_OutdoorPipingSys.m_obODU)
            {
                wei.CalcValue += item.m_BasicUnit.m_RefCharge.CalcValue;
            }
            return wei;
        }

        public override ProjectSystem GetProjectSystem()
        {
            return _PrjSys;
        }

        public override List<P_ODU> GetAllOutdoors()
        {
            return m_OutdoorPipingSys.m_obODU.ToList();
        }

        public override List<P_IDU> GetAllIndoors()
        {
            return m_IndoorPipingSys.m_obIDU.ToList();
        }

        /// <summary>
        /// By default the outdoor pipes come first, followed by the indoor pipes.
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

        public override void ClearAllBlockValveRefrigerant()
        {
            foreach (var item in m_IndoorPipingSys.m_obIDU)
            {
                // Clears the upstream stop-valve data of every indoor unit, the released
                // refrigerant of every indoor block valve, and that of the main pipe.
                item.ClearUpstreamExistSSV();
            }
            foreach (var valve in m_IndoorPipingSys.m_obBlockValve)
            {
                valve.ClearReleasedRefrigerant();
            }
            m_OutdoorPipingSys.m_MainPipe.ClearReleasedRefrigerant();
        }

        public override P_MainPipe GetMainPipe()
        {
            return m_OutdoorPipingSys.m_MainPipe;
        }
        
        /// <summary>
        /// 计算配管总长
        /// </summary>
        /// <returns></returns>
        public override Length CalcWringTotallLength()
        {
            // Sums the raw length of every pipe, outdoor included, with no elbow allowance. For
            // example, pipes of 10 and 5.5 give 15.5; no pipes give 0.
            var allpipes = this.GetAllPipes(true);
            double totallLength = 0;
            foreach (var item in allpipes)
            {
                totallLength += item.m_douLength.CalcValue;
            }
            return new Length { CalcValue = totallLength };
        }

        /// <summary>
        /// 管长检查
        /// </summary>
        /// <returns></returns>
        public override bool CheckPipingLengthLimit()
        {
            // The helper's limit check runs only when all lengths are entered. Otherwise the
            // result is false and P20001 has already been posted.
            bool flag = CheckPipingLengthIsInputed();            
            if (flag)
            {
                var helper = VRFProject.Piping.Helper.HW_GeneratorCheckHelper.GetInstance();
                flag = helper.PipeSysCheck(this);
            }
            return flag;

        }

        public override bool CheckBranchDiaAndVariablePipe()
        {
            bool flag = true;
            // The helper check runs under _lock, while ResetWringSys runs after the lock is
            // released and whatever the result.
            lock (_lock)
            {
                var helper = VRFProject.Piping.Helper.HW_GeneratorCheckHelper.GetInstance();
                flag = helper.CheckBranchAndVariable(this);
            }
            this._PrjSys.ResetWringSys();
            return flag;
        }

        public override bool CheckSafetyOfRefrigerant()
        {
            bool flag = true;
            //获取当前室外机的冷媒种类
            switch (_PrjSys.m_ODUInfo.m_ODUType.m_RefrigerantType)
            {
                //判断是否为R410A
                case RefrigerantType.R410A:
                    //不是r22执行如下操作
                    var helper = VRFProject.Piping.Helper.HW_GeneratorCheckHelper.GetInstance();
                    // Only R410A systems go to the helper; every other refrigerant type passes
                    // without a check.
                    flag = helper.CheckSafetyOfRefrigerant(this);
                    break;
                //是R22，不需要操作，默认检查通过
                default:
                    break;
            }
            return flag;
        }

        public int GetGeneratorCount()
        {
            // Number of generators on the outdoor side, passed to the extra-refrigerant
            // calculation.
            return this.m_OutdoorPipingSys.m_obGenerator.Count;
        }

        /// <summary>
        /// 检查系统的连结状况是否完成
        /// </summary>
        /// <returns></returns>
        public override bool CheckPipingConnection()
        {
            bool ret = true;
            if (!HW_GeneratorCheckHelper.CheckPipingConnectionComplated(this))
            {
                ret = false;
                // Posts P20000 when the connection check fails.
                m_Mes.Add(MesType.Warn, "P20000");
            }
            return ret;
        }

        public override bool CheckPipingLengthIsInputed()
        {
            bool ret = true;
            // Both the indoor and the outdoor checks always run, and either failure posts one
            // P20001 warning.
            if (!HW_GeneratorCheckHelper.CheckHWPipingIndoorLengthIsInputed(this.m_IndoorPipingSys))
            {
                ret = false;
            }
            if (!HW_GeneratorCheckHelper.CheckHWPipingLengthIsInputed(this.m_OutdoorPipingSys))
            {
                ret = false;
            }
            if (!ret)
            {
                m_Mes.Add(MesType.Warn, "P20001");
            }
            return ret;
        }

        public void ConnIdrToBranchA(BaseConnDev ReplacedDev)
        {
            m_OutdoorPipingSys.ConnIdrToBranchA(ReplacedDev);
        }
        public override void PipingNamed()
        {
            lock (_lock_name)
            {
                // A fresh counter dictionary on each call means numbering restarts from the main
                // pipe every time.
                PipingHelper.Named(m_OutdoorPipingSys.m_MainPipe, new Dictionary<DevType, int>());
            }
        }

        public override void VariablePipingNamed()
        {
            lock (_lock)
            {
                // All branches are named first, then the generator branch, and then VarPipeList is
                // rebuilt from the named branches.
                PipingHelper.Named(this.GetAllBranch());
                PipingHelper.Named(this.m_OutdoorPipingSys.m_GeneratorBranch);
                VarPipeList = GetAllVariablePipe();
            }
        }

        private List<BaseBranch> GetAllBranch()
        {
            List<BaseBranch> branchs = new List<BaseBranch>();
            // Outdoor branches come first, followed by indoor branches.
            branchs.AddRange(m_OutdoorPipingSys.m_obBranch);
            branchs.AddRange(m_IndoorPipingSys.m_obBranch);
            return branchs;
        }
        private List<VariablePipe> GetAllVariablePipe()
        {
            List<VariablePipe> variablePipes = new List<VariablePipe>();
            foreach (var item in GetAllBranch())
            {
                variablePipes.AddRange(AnalyzeBranch(item));
            }
            // The generator branch adds its three branch pipes' reducers only when it has a model.
            if (!string.IsNullOrEmpty(this.m_OutdoorPipingSys.m_GeneratorBranch.m_strModel))
            {
                variablePipes.AddRange(AnalyzeBranchPipe(this.m_OutdoorPipingSys.m_GeneratorBranch.m_branchTotal));
                variablePipes.AddRange(AnalyzeBranchPipe(this.m_OutdoorPipingSys.m_GeneratorBranch.m_Branch_W));
                variablePipes.AddRange(AnalyzeBranchPipe(this.m_OutdoorPipingSys.m_GeneratorBranch.m_Branch_Z));
            }
            return variablePipes;


        }
        private List<VariablePipe> AnalyzeBranch(BaseBranch branch)
        {
            List<VariablePipe> variablePipes = new List<VariablePipe>();
            // Only BranchY and BranchA add reducers; every other branch type adds none. A BranchA
            // is read through the BranchY cast.
            switch (branch.m_DevType)
            {
                case DevType.BranchY:
                case DevType.BranchA:
                    var branchY = branch as BranchY;
                    variablePipes.AddRange(AnalyzeBranchPipe(branchY.m_branchTotal));
                    variablePipes.AddRange(AnalyzeBranchPipe(branchY.m_Branch_W));
                    variablePipes.AddRange(AnalyzeBranchPipe(branchY.m_Branch_Z));
                    break;
                case DevType.BranchYCombined:
                    break;
                case DevType.BranchT4:
                    break;
                case DevType.BranchT8:
                    break;
                case DevType.BranchYCombinedKIT:
                    break;
                case DevType.GeneratorBranch:
                    break;
                default:
                    break;
            }
            return variablePipes;
        }
        private List<VariablePipe> AnalyzeBranchPipe(BranchPipe bp)
        {
            List<VariablePipe> variablePipes = new List<VariablePipe>();
            // Each of the high-gas, low-gas and liquid reducers is included only when its model is
            // non-empty, in that order.
            if (!string.IsNullOrEmpty(bp.m_varPipe_GH.m_strModel))
            {
                variablePipes.Add(bp.m_varPipe_GH);
            }
            if (!string.IsNullOrEmpty(bp.m_varPipe_GL.m_strModel))
            {
                variablePipes.Add(bp.m_varPipe_GL);
            }
            if (!string.IsNullOrEmpty(bp.m_varPipe_L.m_strModel))
            {
                variablePipes.Add(bp.m_varPipe_L);
            }

            return variablePipes;
        }
             #region 配管计算相关

        public override Length CalcODUToFastestIDUEquiveLength()
        {
            // For equivalent length, each elbow adds 0.5 to a pipe's length. For example, a 20
            // main pipe with 4 elbows counts 22; branch A's Pipe2 of 5 with 2 elbows adds 6; the
            // indoor length from the first branch is then added.
            double equLength = 0;//最近室内机与室外机的总当量管长
            //将主配管长度考虑了进去。
            equLength += m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLength.CalcValue + m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_iElbows * 0.5;
            // Assumes the outdoor side has at least one branch.
            BranchY branchA = m_OutdoorPipingSys.m_obBranch[0];
            equLength += branchA.m_Pipe2.m_douLength.CalcValue + branchA.m_Pipe2.m_iElbows * 0.5;
            equLength += this.m_IndoorPipingSys.FirstBranchToFarestIDULength(1);
            return new Length { CalcValue = equLength };
        }
        public override Length CalcIDUToODUEquiveLength(SystemIDU IDU)
        {
            double equLength = 0;
            //找到对应的P_IDU
            P_IDU pIdu = m_IndoorPipingSys.m_obIDU.FirstOrDefault((p) => p.m_IDU.m_GuidSelf == IDU.m_GuidSelf);
            if (pIdu != null)
            {
                // The six indoor-unit length methods differ only in three booleans. The first is
                // true only in the nearest-branch versions, the second only in the to-outdoor-unit
                // versions, and the third only in the equivalent-length versions.
                equLength = this.m_IndoorPipingSys.GetLengthFromIDUToOtherUnit(pIdu, false, true, true);
            }
            return new Length { CalcValue = equLength };
        }
       
        public override Length CalcIDUToODUActualLength(SystemIDU IDU)
        {
            double equLength = 0;
            //找到对应的P_IDU
            P_IDU pIdu = m_IndoorPipingSys.m_obIDU.FirstOrDefault((p) => p.m_IDU.m_GuidSelf == IDU.m_GuidSelf);
            if (pIdu != null)
            {
                equLength = this.m_IndoorPipingSys.GetLengthFromIDUToOtherUnit(pIdu, false, true, false);
            }
            return new Length { CalcValue = equLength };
        }

        public override Length CalcIDUToFirstBranchEquiveLength(SystemIDU IDU)
        {
            double equLength = 0;
            //找到对应的P_IDU
            P_IDU pIdu = m_IndoorPipingSys.m_obIDU.FirstOrDefault((p) => p.m_IDU.m_GuidSelf == IDU.m_GuidSelf);
            if (pIdu != null)
            {
                //从室内机开始寻找到第一个Branch支管长度。
                equLength = this.m_IndoorPipingSys.GetLengthFromIDUToOtherUnit(pIdu, false, false, true);
            }
            return new Length { CalcValue = equLength };
        }

        public override Length CalcIDUToFirstBranchActualLength(SystemIDU IDU)
        {
            double equLength = 0;
            //找到对应的P_IDU
            P_IDU pIdu = m_IndoorPipingSys.m_obIDU.FirstOrDefault((p) => p.m_IDU.m_GuidSelf == IDU.m_GuidSelf);
            if (pIdu != null)
            {
                //从室内机开始寻找到第一个Branch支管长度。
                equLength = this.m_IndoorPipingSys.GetLengthFromIDUToOtherUnit(pIdu, false, false, false);
            }
            return new Length { CalcValue = equLength };
        }

        public override Length CalcIDUToNearestBranchEquiveLength(SystemIDU IDU)
        {
            double equLength = 0;
            //找到对应的P_IDU
            P_IDU pIdu = m_IndoorPipingSys.m_obIDU.FirstOrDefault((p) => p.m_IDU.m_GuidSelf == IDU.m_GuidSelf);
            if (pIdu != null)
            {
                //从室内机开始寻找到与之相连的离他最近的Branch支管长度
                equLength = this.m_IndoorPipingSys.GetLengthFromIDUToOtherUnit(pIdu, true, false,true );
            }
            return new Length { CalcValue = equLength };
        }

        public override Length CalcIDUToNearestBranchActualLength(SystemIDU IDU)
        {
            double equLength = 0;
            //找到对应的P_IDU
            P_IDU pIdu = m_IndoorPipingSys.m_obIDU.FirstOrDefault((p) => p.m_IDU.m_GuidSelf == IDU.m_GuidSelf);
            if (pIdu != null)
            {
                //从室内机开始寻找到与之相连的离他最近的Branch支管长度
                equLength = this.m_IndoorPipingSys.GetLengthFromIDUToOtherUnit(pIdu, true, false, false);
            }
            return new Length { CalcValue = equLength };
        }

        public override Length MaxFall_IDU_ODU()
        {
            Length fall;
            fall = new Length();
            double falla = m_IndoorPipingSys.MaxFall_IDU_ODU_Above(null);
            double fallb = m_IndoorPipingSys.MaxFall_IDU_ODU_Below(null);
            double falla_abs = Math.Abs(falla);
            double fallb_abs = Math.Abs(fallb);
            // Returns whichever signed fall has the larger magnitude, with ties going to the below
            // value. For example, above 12 and below -15 gives -15.
            if (falla_abs > fallb_abs)
            {
                fall.CalcValue = falla;
            }
            else
            {
                fall.CalcValue = fallb;
            }
            return fall;
        }
        #endregion

        //通讯操作类
        #region public methods

        /// <summary>
        /// 操作参见开发文档
        /// </summary>
        public override void PipingCommHandler()
        {
            // Runs the whole pipeline on a thread-pool task and returns at once; callers cannot
            // wait on it.
            Task.Factory.StartNew(() =>
            {
                m_Mes.Clear();
                //计算机组容量比和管长制限
                bool flag = CheckCapaRatio();
                // Each stage runs only if the one before it passed.
                if (flag)
                {
                    flag = CheckPipingConnection();
                }
                if (flag)
                {
                    //检查管长合法性
                    bool bCheckPipingLengthLimit = CheckPipingLengthLimit();
                    //如果管长合法，就继续配管部分选型
                    bool bPipeSelect = PipingSelect();
                    try
                    {
                        RaisePipingSysHaveDoneEnevt(bCheckPipingLengthLimit, bPipeSelect);
                        if (bCheckPipingLengthLimit && bPipeSelect)
                        {
                            //如果是管长合法并且配管选型没有报错，则进行一系列的检查和操作
                            //第一步计算需要填充的冷媒量
                            ExtraRefrigerant = CalcRefrigerant();
                            //检查安全性
                            if (CheckSafetyOfRefrigerant())
                            {
                                //注意：请先计算需要填充的冷媒量，因为在支管选型之后会在视界中添加部分配管
                                Task task = new Task(() =>
                                {
                                    //室外侧的配管实现自动编号
                                    PipingNamed();
                                    //检查是否选型多次
                                    if (CheckBranchDiaAndVariablePipe())
                                    {
                                        // Clears messages before the result message is added, so
                                        // only that message remains.
                                        m_Mes.Clear();
                                        //室内侧的配管实现自动编号
                                        VariablePipingNamed();
                                        if (!string.IsNullOrEmpty(_PrjSys.m_ODUInfo.m_strModel))
                                        {
                                            // Reports the extra charge in display units together
                                            // with the weight unit symbol.
                                            m_Mes.Add(MesType.Warn, "Info003", new object[] { ExtraRefrigerant.UIValue, UnitsSymbol.WeightSymbol });
                                        }
                                        else
                                        {
                                            this.m_Mes.Add(MesType.Warn, "P20013");
                                        }

                                    }
                                });
                                // The nested task is not awaited. Its naming and branch checks can
                                // still be running after the outer task ends, and exceptions
                                // inside it are not caught by the handler below.
                                task.Start();
                            }
                        }
                        else
                        {
                            // A failed length check or selection leaves the extra charge empty.
                            ExtraRefrigerant = new Weight();
                        }
                    }
                    catch (Exception)
                    {
                        // Any exception in the outer task after selection, including one from the
                        // event raise, becomes a Dgn0012 warning.
                        m_Mes.Add(MesType.Warn, "Dgn0012");

                    }

                }
                else
                {
                    // A failed capacity or connection check empties the extra charge and resets
                    // the wiring system.
                    ExtraRefrigerant = new Weight();
                    _PrjSys.ResetWringSys();
                }
            });
        }
        /// <summary>
        /// 支管选型
        /// </summary>
        private void BranchAndVariablePipeSelect()
        {
            var helper = VRFProject.Piping.Helper.HW_PipingSelectHelper.GetInstance();
            // Selects branch diameters and reducers for the whole system.
            helper.BranchDiaAndVariablePipeSelect(this);
        }

        /// <summary>
        /// 室内机的选型
        /// </summary>
        private void IndoorSelect()
        {

            try
            {
               
                var helper = VRFProject.Piping.Helper.HW_PipingSelectHelper.GetInstance();
                // Indoor selection receives the outdoor side as well as the indoor side.
                helper.InoodrPipingSelect_Generator(this._OutdoorPipingSys, this._IndoorPipingSys);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 室外机的选型
        /// </summary>
        private void OutdoorSelect()
        {

            try
            {
                var helper = VRFProject.Piping.Helper.HW_PipingSelectHelper.GetInstance();
                // Selects the outdoor-side pipes, including the generator piping.
                helper.PipingWithGeneratorSelect(this._OutdoorPipingSys);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Builds a new outdoor side for the new unit and hot-water data, then moves the old piping
        /// data onto it. Both sides must have at least one branch.
        /// </summary>
        private HW_GeneratorOutdoorPipingSys ChangeOdrPipingSys(BaseODUInfo SysODU, HotWaterSystem HWSys)
        {
            HW_GeneratorOutdoorPipingSys hwOld = new HW_GeneratorOutdoorPipingSys(SysODU, HWSys);
            BranchY odrPipingSysBranchOld = this._OutdoorPipingSys.m_obBranch[0];
            BranchY odrPipingSysBranchNew = hwOld.m_obBranch[0];
            //连接其余室内机
            odrPipingSysBranchNew.m_Pipe2 = odrPipingSysBranchOld.m_Pipe2;
            // The indoor subtree moves with Pipe2, and its first device is re-pointed upstream to
            // the new branch.
            odrPipingSysBranchOld.m_Pipe2.m_NextDev.m_UpstreamDev = odrPipingSysBranchNew;
            //连接主配管--IDU侧
            VRFProject.Piping.Helper.PipingHelper.SetPipingInfo(odrPipingSysBranchNew.m_Pipe1, odrPipingSysBranchOld.m_Pipe1);
            //连接主配管
            VRFProject.Piping.Helper.PipingHelper.SetPipingInfo(hwOld.m_MainPipe.m_Pipe, this._OutdoorPipingSys.m_MainPipe.m_Pipe);
            // The block valve object is taken over from the old main pipe.
            hwOld.m_MainPipe.m_BlockValve1 = this._OutdoorPipingSys.m_MainPipe.m_BlockValve1;
            //连接室外机
            VRFProject.Piping.Helper.PipingHelper.SetPipingInfo(hwOld.m_GeneratorBranch.m_ToGenerator1, this._OutdoorPipingSys.m_GeneratorBranch.m_ToGenerator1);
            VRFProject.Piping.Helper.PipingHelper.SetPipingInfo(hwOld.m_GeneratorBranch.m_ToGenerator2, this._OutdoorPipingSys.m_GeneratorBranch.m_ToGenerator2);
            VRFProject.Piping.Helper.PipingHelper.SetPipingInfo(hwOld.m_GeneratorBranch.m_ToOutdoorUnit, this._OutdoorPipingSys.m_GeneratorBranch.m_ToOutdoorUnit);
            //连接机组
            for (int i = 0; i < hwOld.m_obGenerator.Count; i++)
            {
                // Generators are paired by index only up to the smaller count; extra new
                // generators keep their defaults.
                if (i < this._OutdoorPipingSys.m_obGenerator.Count)
                {
                    var gen1 = hwOld.m_obGenerator[i];
                    var gen2 = this._OutdoorPipingSys.m_obGenerator[i];
                    VRFProject.Piping.Helper.PipingHelper.SetPipingInfo(gen1.m_ToOutdoorUnit, gen2.m_ToOutdoorUnit);
                    VRFProject.Piping.Helper.PipingHelper.SetPipingInfo(gen1.m_WaterPipe, gen2.m_WaterPipe);
                }
            }
            //连接三通
            for (int i = 0; i < hwOld.m_SanTong.Count; i++)
            {
                // Tees follow the same by-index pairing as the generators.
                if (i < this._OutdoorPipingSys.m_SanTong.Count)
                {
                    var sanTong1 = hwOld.m_SanTong[i];
                    var sanTong2 = this._OutdoorPipingSys.m_SanTong[i];
                    VRFProject.Piping.Helper.PipingHelper.SetPipingInfo(sanTong1.m_WaterPipe1, sanTong2.m_WaterPipe1);
                    VRFProject.Piping.Helper.PipingHelper.SetPipingInfo(sanTong1.m_WaterPipe2, sanTong2.m_WaterPipe2);
                }
            }
            // Positions of the new side are recomputed from its main pipe before it is returned.
            hwOld.SetIdrPipingSysPosition(hwOld.m_MainPipe);
            return hwOld;
        }
        #endregion

        #region VrfDesignerV2新添加函数声明
        /// <summary>
        /// Has an empty body, so canvas connect and disconnect do nothing for this system.
        /// </summary>
        public override void CanvasConnect(DeviceVm device, DeviceVmPipe pipe, PointPosition position, bool IsRecursion = false)
        {
        }
        public override void CanvasDisConnect(DeviceVm device, DeviceVmPipe vmPipe, PointPosition position, bool IsRecursion = false)
        {
        }

        #endregion
        public override BasePipingSys Copy(ProjectSystem PrjSys, ref Dictionary<Guid, BaseModel> ListOfGuid)
        {
            // The constructor subscribes the copy to PrjSys and builds temporary sides, which are
            // replaced by copies just below.
            HeatWater_GeneratorPipingSys _newSys = new HeatWater_GeneratorPipingSys(PrjSys);
            _newSys._PrjSys = PrjSys;
            // ListOfGuid is shared by reference across both side copies.
            _newSys._OutdoorPipingSys = (HW_GeneratorOutdoorPipingSys)this._OutdoorPipingSys.Copy(ref ListOfGuid);
            _newSys._IndoorPipingSys = (HP_IndoorPipingSys)this._IndoorPipingSys.Copy(_newSys._PrjSys, ref ListOfGuid);
            foreach (var item in base.m_CheckItems)
            {
                _newSys.m_CheckItems.Add(item.Copy());
            }
            _newSys.m_Mes = m_Mes.Copy();
            _newSys.ExtraRefrigerant = ExtraRefrigerant.Copy();
            // VarPipeList and the check items are copied entry by entry, so the copy shares no
            // list with the original.
            _newSys.VarPipeList = new List<VariablePipe>();
            foreach (var item in VarPipeList)
            {
                _newSys.VarPipeList.Add(item.Copy());
            }
            return _newSys;
        }
    }
}
