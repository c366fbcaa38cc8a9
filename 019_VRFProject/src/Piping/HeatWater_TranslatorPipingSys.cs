/*
 * Models the piping of a hot-water system whose outdoor side runs through a translator device,
 * holding the project system, an outdoor piping model built from the outdoor unit info and
 * hot-water system, and an indoor piping model built from the system's indoor units. A change to
 * the project system's m_ODUInfo or m_HotWaterSystem swaps or rebuilds the outdoor side and reruns
 * PipingCommHandler. PipingCommHandler runs on a background task and works in a fixed order:
 * capacity ratio, connection, length limits, diameter selection, refrigerant charge, R32 safety,
 * then naming and variable-pipe collection on a second task. Results are reported through m_Mes,
 * ExtraRefrigerant and VarPipeList. _lock serializes selection, the branch and variable-pipe check
 * and variable naming, while _lock_name guards pipe naming.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using VRFCommon;
using VRFCommon.Units;
using VRFModel;
using VRFProject.IndoorUnit;
using VRFProject.OutdoorUnit;
using VRFProject.Piping.Enum;
using VRFProject.Piping.Helper;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;
using VRFProject.Piping.PipingSys;
using VRFSelectionCanvas.Enum;
using VRFModel.Enum;
using static VRFProject.Piping.PipingSys.HW_TranslatorOutdoorPipingSys;

namespace VRFProject.Piping
{

    /// <summary>
    /// 独立热水机组的配管模型
    /// </summary>
    [Serializable]
    public class HeatWater_TranslatorPipingSys : BasePipingSys
    {
        /// <summary>
        /// 机组模型
        /// </summary>
        private ProjectSystem _PrjSys;

        /// <summary>
        /// 室外机配管系统
        /// </summary>
        private HW_TranslatorOutdoorPipingSys _OutdoorPipingSys;
        /// <summary>
        /// 室内机配管系统
        /// </summary>
        private HP_IndoorPipingSys _IndoorPipingSys;

        /// <summary>
        /// 加锁，避免计算过程中发生错乱
        /// </summary>
        public object _lock = new object();
        /// <summary>
        /// 加锁，避免命名过程中发生错乱
        /// </summary>
        public object _lock_name = new object();

        /// <summary>
        /// 热水机组的配管系统初始化
        /// </summary>
        /// <param name="PrjSys"></param>
        public HeatWater_TranslatorPipingSys(ProjectSystem PrjSys)
        {
            // The project system is stored first because the handler attached below and
            // InitConnection both read it.
            _PrjSys = PrjSys;

            // The outdoor side is built from both the outdoor unit info and the hot-water system,
            // so a later change to either one reaches PrjSys_PropertyChanged and rebuilds or swaps
            // this model.
            _OutdoorPipingSys = new HW_TranslatorOutdoorPipingSys(PrjSys.m_ODUInfo, PrjSys.m_HotWaterSystem);
            //初始化室内侧,为了处理多个AHUKIT的情况，所以将KIT输入值设为null
            _IndoorPipingSys = new HP_IndoorPipingSys(PrjSys.m_SysIDU, null, false);
            // After deserialization, OnDeserializingMethod attaches this handler again, since the
            // constructor does not run on that path.
            _PrjSys.PropertyChanged += PrjSys_PropertyChanged;

            //绑定室内机与转接器
            InitConnection();
            // Starts empty; VariablePipingNamed replaces the whole list after each successful
            // calculation.
            VarPipeList = new List<VariablePipe>();
            // Both lock objects are created here and again in OnDeserializingMethod, so every
            // instance, constructed or deserialized, has its own lock objects.
            _lock = new object();
            _lock_name = new object();
        }

        /// <summary>
        /// 反序列化后掉用的方法
        /// </summary>
        /// <param name="Context"></param>
        [System.Runtime.Serialization.OnDeserialized]
        internal void OnDeserializingMethod(System.Runtime.Serialization.StreamingContext Context)
        {
            // Only the first outdoor entry is checked. If it has lost its m_ODU reference, every
            // outdoor unit is refreshed from the project system's info. An empty list skips this
            // step.
            if (m_OutdoorPipingSys.m_obODU.Count > 0 && m_OutdoorPipingSys.m_obODU[0].m_ODU == null)
            {
                _OutdoorPipingSys.RefreshODU(_PrjSys.m_ODUInfo);
            }
            // The list can be null when the stored data did not restore it, and later code
            // iterates it without a null check, for example in Copy.
            if (VarPipeList == null)
            {
                VarPipeList = new List<VariablePipe>();
            }
            // The wiring system is reset every time deserialization completes, before the change
            // handler is attached again.
            _PrjSys.ResetWringSys();
            _PrjSys.PropertyChanged += PrjSys_PropertyChanged;
            _lock = new object();
            _lock_name = new object();
        }

        /// <summary>
        /// 当模型属性改变时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PrjSys_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Matching is by property name string, so only these two names cause a rebuild; any
            // other property change is ignored.
            switch (e.PropertyName)
            {
                case "m_ODUInfo":
                case "m_HotWaterSystem":
                    //判断是否为单系统或者VRV&RF组合
                    if (!CheckPipingSysTypeSuccess(_PrjSys))
                    {
                        // If the base check rejects the piping system type, nothing is swapped and
                        // no calculation starts.
                        return;
                    }
                    //如果不为自动选型，进行室外机交换
                    Project.Project prj = ProjectContainerHelpr.GetInstance().GetCurrProject();
                    // Canvas mode swaps the unit inside the existing outdoor model. Process mode
                    // and any other mode build a new outdoor model through ChangeOdrPipingSys,
                    // which carries over the translator pipes and the main pipe settings.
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

                    //可能切换了机种，故配管计算等
                    if (string.IsNullOrEmpty(_PrjSys.m_ODUInfo.m_strModel))
                    {
                        // With no outdoor model string, the messages are replaced by the single
                        // error P20013 and no piping calculation runs.
                        _PrjSys.m_PipingSys.m_Mes.Clear();
                        _PrjSys.m_PipingSys.m_Mes.Add(MesType.Error, "P20013");
                    }
                    else
                    {
                        // Reruns the whole chain, because a changed outdoor unit can change every
                        // selected diameter and the refrigerant charge.
                        PipingCommHandler();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 室外机的配管系统
        /// </summary>
        public HW_TranslatorOutdoorPipingSys m_OutdoorPipingSys
        {
            get { return _OutdoorPipingSys; }
            set { UpdateProper(ref _OutdoorPipingSys, value); }
        }

        /// <summary>
        /// 室内机的配管系统
        /// </summary>
        public HP_IndoorPipingSys m_IndoorPipingSys
        {
            get { return _IndoorPipingSys; }
            set { UpdateProper(ref _IndoorPipingSys, value); }
        }

        public override ObservableCollection<P_ODU> GetListOfPODU()
        {
            // Returns a new collection holding the same P_ODU objects, so adding or removing
            // entries does not touch m_obODU.
            return new ObservableCollection<P_ODU>(m_OutdoorPipingSys.m_obODU);
        }

        /// <summary>
        /// 配管计算主入口
        /// </summary>
        public override void PipingCommHandler()
        {
            // Returns at once. Callers cannot wait for the result, which arrives later through
            // m_Mes, ExtraRefrigerant, VarPipeList and the done event.
            Task.Factory.StartNew(() =>
            {
                m_Mes.Clear();
                //1、配管长度之比判断
                bool result = CheckCapaRatio();
                // The connection check runs only if the capacity ratio check passed; a failure in
                // either jumps to the reset branch at the end.
                if (result)
                {
                    //2、配管连接判断
                    result = CheckPipingConnection();
                }
                // The length limit check and the selection both run even when the length check
                // fails. In this class PipingSelect always returns true, so siteResult is true
                // here.
                if (result)
                {
                    //3、配管配置限制判断
                    bool limitPipeResult = CheckPipingLengthLimit();
                    //4、配管配置计算
                    bool siteResult = PipingSelect();

                    try
                    {
                        // The done event is raised before ExtraRefrigerant is recalculated, so
                        // listeners see the check outcome while the refrigerant value is still the
                        // old one.
                        RaisePipingSysHaveDoneEnevt(limitPipeResult, siteResult);

                        if (limitPipeResult && siteResult)
                        {
                            //5、额外填充冷媒计算
                            ExtraRefrigerant = CalcRefrigerant();
                            // Only an R32 outdoor type is actually tested; every other refrigerant
                            // type passes, as CheckSafetyOfRefrigerant shows.
                            if (CheckSafetyOfRefrigerant())
                            {
                                // Naming runs on a second task that is not awaited, so the outer
                                // task can finish before names and VarPipeList are updated.
                                // Exceptions thrown in here are not caught by the catch below.
                                Task.Run(() =>
                                {
                                    //6、配管命名
                                    PipingNamed();

                                    //7、分歧管直径和总直径不一致都存为变径
                                    if (CheckBranchDiaAndVariablePipe())
                                    {
                                        // Clears every earlier warning, so after a successful run
                                        // the only message left is either P20013 or Info003 with
                                        // the extra refrigerant amount.
                                        m_Mes.Clear();
                                        //8、变径统计命名
                                        VariablePipingNamed();
                                        if (string.IsNullOrEmpty(_PrjSys.m_ODUInfo.m_strModel))
                                        {
                                            m_Mes.Add(MesType.Error, "P20013");
                                        }
                                        else
                                        {
                                            m_Mes.Add(MesType.Warn, "Info003", ExtraRefrigerant.UIValue, UnitsSymbol.WeightSymbol);
                                        }
                                    }
                                });
                            }
                        }
                        else
                        {
                            // When a limit check fails, the extra refrigerant goes back to a new,
                            // empty Weight so no stale amount is shown.
                            ExtraRefrigerant = new Weight();
                        }
                    }
                    catch (Exception)
                    {
                        // Any exception from the event handlers, the refrigerant calculation or
                        // the safety check is reported as Dgn0012 instead of ending the task
                        // silently.
                        m_Mes.Add(MesType.Error,"Dgn0012");
                    }
                }
                else
                {
                    // When capacity or connection fails, the refrigerant is cleared and the wiring
                    // system is reset as well.
                    ExtraRefrigerant = new Weight();
                    _PrjSys.ResetWringSys();
                }

            });
        }

        /// <summary>
        /// 返回模型名字
        /// </summary>
        /// <returns></returns>
        public override string GetSystemName()
        {
            return _PrjSys.m_ODUName;
        }

        /// <summary>
        /// 返回类型选择
        /// </summary>
        /// <returns></returns>
        public override SelectorType GetSystemSelectorType()
        {
            return _PrjSys.m_SelectorType;
        }

        /// <summary>
        /// 用户界面添加AHUKit时
        /// 转移内部机单元中的AHUKit
        /// </summary>
        public override void UpdateAHUKIT()
        {
            // Removes each plain AHU-type indoor entry that is neither a P_CombineKIT nor a
            // P_AHUKIT. It moves the matching SystemIDU entries to the end of m_SysIDU, then swaps
            // each removed entry for the P_AHUKIT with the same guid.
            ObservableCollection<SystemIDU> SysKITList = new ObservableCollection<SystemIDU>();
            ObservableCollection<P_IDU> PIDUKITList = new ObservableCollection<P_IDU>();

            // The index is not advanced after RemoveAt, because removal shifts the next entry into
            // position i.
            for (int i = 0; i < _IndoorPipingSys.m_obIDU.Count;)
            {
                P_IDU PIDU = _IndoorPipingSys.m_obIDU[i];
                if (PIDU.m_IDU.m_IDUInfo.m_IDUType == IDUType.AHU
                    //T台车不处在这个位置
                    && !(PIDU is P_CombineKIT)
                    && PIDU != null
                    && !(PIDU is P_AHUKIT))
                {
                    PIDUKITList.Add(_IndoorPipingSys.m_obIDU[i]);
                    _IndoorPipingSys.m_obIDU.RemoveAt(i);

                    SystemIDU indoor = _IndoorPipingSys.m_SysIDU.FirstOrDefault(item => item.m_GuidSelf == PIDU.m_IDU.m_GuidSelf);
                    if (indoor != null)
                    {
                        SysKITList.Add(indoor);
                        _IndoorPipingSys.m_SysIDU.Remove(indoor);
                    }
                }
                else
                {
                    i++;
                }
            }

            // Adding the removed SystemIDU entries back places them after all the others, so their
            // order within m_SysIDU changes.
            foreach (SystemIDU indoor in SysKITList)
            {
                _IndoorPipingSys.m_SysIDU.Add(indoor);
            }

            foreach (P_IDU pidu in PIDUKITList)
            {
                // FirstOrDefault takes the first remaining entry with the same guid. The as cast
                // gives null if that entry is not a P_AHUKIT, and then no replacement happens.
                P_AHUKIT akit = _IndoorPipingSys.m_obIDU.FirstOrDefault(item => item.m_IDU.m_GuidSelf == pidu.m_IDU.m_GuidSelf) as P_AHUKIT;

                // A removed entry with no upstream device is not replaced, so it stays out of
                // m_obIDU.
                if (akit != null && pidu.m_UpstreamDev != null)
                {
                    _IndoorPipingSys.ReplaceAHUKIT(pidu, akit);
                }
            }
            
        }

        /// <summary>
        /// 绑定室内机与转换器
        /// </summary>
        public override void InitConnection()
        {
            // The indoor side returns the device to hang below the translator, and that device is
            // passed on to the outdoor side.
            BaseConnDev ReplacedDev = m_IndoorPipingSys.InitConnection();
            ConnectIdrToTranslator(ReplacedDev);
        }

        /// <summary>
        /// 配管计算重置
        /// </summary>
        public override void Reset()
        {
            // Clears messages, then the outdoor model, then the outdoor design context, then the
            // indoor model.
            m_Mes.Clear();
            m_OutdoorPipingSys.Reset();
            _PrjSys.m_ODUDgnContext.Clear();
            m_IndoorPipingSys.Reset();
        }

        /// <summary>
        /// 更新配管位置
        /// </summary>
        public override void UpdateMainPipePosition()
        {
            // Recomputes the indoor piping position from the outdoor main pipe.
            m_OutdoorPipingSys.SetIdrPipingSysPosition(m_OutdoorPipingSys.m_MainPipe);
        }

        /// <summary>
        /// 检查室内机与室外机的位置情况
        /// </summary>
        public override void CheckPipingOutdoorException()
        {
            // Exchanges branch pipes 1 and 2 on the outdoor side only when
            // CheckOutdoorUnitPosition reports a swapped layout.
            if (CheckOutdoorUnitPosition())
            {
                m_OutdoorPipingSys.ExchangeBranch12();
            }
        }

        /// <summary>
        /// 检查室外机的位置(出风在左时而于出风在右时，左换右)
        /// </summary>
        /// <returns></returns>
        private bool CheckOutdoorUnitPosition()
        {
            // Stops at the first branch that either leads from pipe 2 into another branch or has
            // pipe 1's device left of pipe 2's. For example, X values of 100 and 200 give true. An
            // empty branch list gives false. Every entry must be a BranchY, or the foreach cast
            // throws.
            bool IsExchanged = false;

            if (m_OutdoorPipingSys.m_obBranch.Count >= 1)
            {
                //检查室外机主板是否已经交换了位置
                foreach (BranchY branch in m_OutdoorPipingSys.m_obBranch)
                {
                    if (branch.m_Pipe2.m_NextDev is BaseBranch)
                    {
                        IsExchanged = true;
                        break;
                    }
                    else
                    {
                        //检查左边的Z管是否是在右边
                        if (branch.m_Pipe1.m_NextDev.m_ReferPoisiton.X < branch.m_Pipe2.m_NextDev.m_ReferPoisiton.X)
                        {
                            IsExchanged = true;
                            break;
                        }
                    }
                }
            }

            return IsExchanged;
        }

        /// <summary>
        /// 开始进行配管选型
        /// </summary>
        /// <returns></returns>
        public override bool PipingSelect()
        {
            // Holding _lock keeps selection from overlapping CheckBranchDiaAndVariablePipe and
            // VariablePipingNamed, which run on another task.
            lock (_lock)
            {
                //水制冷制热机组 自动计算
                //一、粗选
                ProjectContainerHelpr ins = ProjectContainerHelpr.GetInstance();

                // The available diameters are taken from the current project before any selection
                // step runs.
                PipeDimensionCvrt.SetDiaAvailable(ins.GetCurrProject().GetAvailablePipingDia());
                //1、室外机粗选
                OutdoorSelect();
                //2、室内机粗选
                IndoorSelect();
                //3、不可以选择的直径必须设定为网选的这个
                CheckPipingDiaIsAvailable();
                //4、分歧管与变径选型
                BranchAndVariablePipeSelect();
            }
            // Returns true unconditionally; selection problems are not reported through this
            // value.
            return true;
        }

        /// <summary>
        /// 检查配管的直径是否可用
        /// </summary>
        public override void CheckPipingDiaIsAvailable()
        {
            List<CuPipe> pipes = GetAllPipes();

            // If any system indoor unit is of AHU type, every pipe, including the outdoor pipes,
            // is flagged as three-pipe.
            bool IsThreePipe = _PrjSys.m_SysIDU.Count(item => item.m_IDUInfo.m_IDUType == IDUType.AHU) > 0;
            foreach (CuPipe pipe in pipes)
            {
                pipe.m_IsThreePipe = IsThreePipe;

                // Each of the three diameters is replaced by the value IsAvailable returns for it.
                pipe.m_douLiquid= pipe.m_douLiquid.IsAvailable();
                pipe.m_douGaseLow = pipe.m_douGaseLow.IsAvailable();
                pipe.m_douGaseHigh = pipe.m_douGaseHigh.IsAvailable();
            }
        }

        /// <summary>
        /// 计算配管冷媒
        /// </summary>
        /// <returns></returns>
        public override Weight CalcRefrigerant()
        {
            AddRefrigerantHelper helper = AddRefrigerantHelper.GetInstance();
            // Passes the system outdoor unit, a snapshot list of indoor units, every pipe
            // including outdoor pipes, and a translator count of 1.
            Weight weight = helper.HW_CalcRefrigerant(_OutdoorPipingSys.m_SysODU, _IndoorPipingSys.m_SysIDU.ToList(), GetAllPipes(), GetTranslatorCount());
            return weight;
        }

        /// <summary>
        /// 计算新机种写入时的冷媒
        /// </summary>
        /// <returns></returns>
        public override Weight CalcAllRefrigerant()
        {
            // Besides returning the total, this also overwrites ExtraRefrigerant with a fresh
            // extra charge.
            ExtraRefrigerant = CalcRefrigerant();
            Weight result = ExtraRefrigerant;
            // Weight is a value type, so result is a copy: adding the base charge of each unit
            // leaves ExtraRefrigerant at the extra charge. Example: an extra charge of 2.0 with
            // units of 5.0 and 4.0 returns 11.0 and keeps 2.0.
            foreach (P_ODU pODU in m_OutdoorPipingSys.m_obODU)
            {
                result.CalcValue += pODU.m_BasicUnit.m_RefCharge.CalcValue;
            }
            return result;
        }

        /// <summary>
        /// 获取当前系统配管
        /// </summary>
        /// <returns></returns>
        public override ProjectSystem GetProjectSystem()
        {
            return _PrjSys;
        }

        /// <summary>
        /// 返回所有室外机
        /// </summary>
        /// <returns></returns>
        public override List<P_ODU> GetAllOutdoors()
        {
            // ToList returns a snapshot, so changes to the returned list do not affect m_obODU.
            return m_OutdoorPipingSys.m_obODU.ToList();
        }

        /// <summary>
        /// 返回所有室内机
        /// </summary>
        /// <returns></returns>
        public override List<P_IDU> GetAllIndoors()
        {
            // ToList returns a snapshot, so changes to the returned list do not affect m_obIDU.
            return m_IndoorPipingSys.m_obIDU.ToList();
        }

        /// <summary>
        /// 返回所有配管
        /// </summary>
        /// <param name="IsIncludeOutdoor">是否包括室外机</param>
        /// <returns></returns>
        public override List<CuPipe> GetAllPipes(bool IsIncludeOutdoor = true)
        {
            // Outdoor pipes come first, then indoor pipes. Every call in this class uses the
            // default, which includes the outdoor pipes.
            List<CuPipe> uPipes = new List<CuPipe>();
            if (IsIncludeOutdoor)
            {
                uPipes.AddRange(m_OutdoorPipingSys.GetAllPipes());
            }
            uPipes.AddRange(m_IndoorPipingSys.GetAllPipes());
            return uPipes;
        }

        /// <summary>
        /// 清除所有的截止阀的阀及上方控制区域的制冷剂
        /// </summary>
        public override void ClearAllBlockValveRefrigerant()
        {
            // Clears the upstream SSV state on each indoor unit, then the released refrigerant on
            // each indoor block valve, then on the main pipe.
            foreach (P_IDU i in m_IndoorPipingSys.m_obIDU)
            {
                i.ClearUpstreamExistSSV();
            }

            foreach (BaseBlockValve i in m_IndoorPipingSys.m_obBlockValve)
            {
                i.ClearReleasedRefrigerant();
            }

            m_OutdoorPipingSys.m_MainPipe.ClearReleasedRefrigerant();
        }

        /// <summary>
        /// 返回主接管
        /// </summary>
        /// <returns></returns>
        public override P_MainPipe GetMainPipe()
        {
            return m_OutdoorPipingSys.m_MainPipe;
        }

        /// <summary>
        /// 返回总配管
        /// </summary>
        public override Length CalcWringTotallLength()
        {
            // Adds up the plain lengths only, without elbow allowances; for example, 10 and 5.5
            // give 15.5. An empty pipe list gives 0.
            List<CuPipe> uPipes = GetAllPipes();
            double valueValue = 0;
            foreach (CuPipe pipe in uPipes)
            {
                valueValue = valueValue + pipe.m_douLength.CalcValue;
            }
            Length result = new Length
            {
                CalcValue = valueValue
            };
            return result;
        }

        /// <summary>
        /// 配管长度是否符合配置要求
        /// </summary>
        public override bool CheckPipingLengthLimit()
        {
            // Both unit checks run and both warnings can be added. Input and helper checks only
            // run if both unit checks passed, and the helper check only runs if lengths are
            // entered.
            bool result = true;
            //1、判断下出风是否合规
            if (_PrjSys.m_ODUInfo.m_ODUType.m_OutWindOrentation == OutWindOrentation.SideModule)
            {
                result = false;
                m_Mes.Add(MesType.Warn, "P20021");
            }

            //2、判断机组数量是否合规
            if (_PrjSys.m_HotWaterSystem.m_obGenerator.Count > 1)
            {
                result = false;
                m_Mes.Add(MesType.Warn, "P20022");
            }

            if (result)
            {
                // Adds warning P20001 itself when any length is missing.
                result = CheckPipingLengthIsInputed();
            }

            //3、进行长度、高度限制判断
            if (result)
            {
                HW_TranslatorCheckHelper helper = HW_TranslatorCheckHelper.GetInstance();
                result = helper.PipeSysCheck(this);
            }

            return result;
        }

        /// <summary>
        /// 检查是否分歧管于总配管直径有出入，存在变径
        /// </summary>
        public override bool CheckBranchDiaAndVariablePipe()
        {
            // Runs under _lock, so it waits for a running PipingSelect to finish before it
            // inspects diameters.
            bool result = true;

            lock (_lock)
            {
                HW_TranslatorCheckHelper helper = HW_TranslatorCheckHelper.GetInstance();

                result = helper.CheckBranchAndVariable(this);
            }

            return result;
        }

        /// <summary>
        /// 检查安全性
        /// </summary>
        public override bool CheckSafetyOfRefrigerant()
        {
            // Any refrigerant type other than R32 passes without a check.
            bool result = true;
            //判断是否需要安全性检测
            switch (_PrjSys.m_ODUInfo.m_ODUType.m_RefrigerantType)
            {
                case RefrigerantType.R32:
                    {
                        HW_TranslatorCheckHelper helper = HW_TranslatorCheckHelper.GetInstance();
                        result = helper.CheckSafetyOfRefrigerant(this);
                    }
                    break;
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// 热水机组的转换器的数量(通常是1个)
        /// </summary>
        /// <returns></returns>
        public int GetTranslatorCount()
        {
            // Fixed at 1 for every instance; CalcRefrigerant passes this count to the refrigerant
            // helper.
            return 1;
        }

        /// <summary>
        /// 配管连接性检测
        /// </summary>
        public override bool CheckPipingConnection()
        {
            bool result = true;
            // Unlike the length checks, an incomplete connection is reported as the error P20000
            // rather than a warning.
            if (!HW_TranslatorCheckHelper.CheckPipingConnectionComplated(this))
            {
                result = false;
                m_Mes.Add(MesType.Error,"P20000");
            }
            return result;
        }

        /// <summary>
        /// 配管配置长度是否已经输入
        /// </summary>
        /// <returns></returns>
        public override bool CheckPipingLengthIsInputed()
        {
            // Both sides are checked even after the indoor side fails, but at most one P20001
            // warning is added.
            bool result = true;

            //1、室内机配管
            if (!HW_TranslatorCheckHelper.CheckHWPipingIndoorIsInputed(_IndoorPipingSys))
            {
                result = false;
            }

            //2、室外机配管
            if (!HW_TranslatorCheckHelper.CheckHWPipingoutdoorIsInputed(_OutdoorPipingSys))
            {
                result = false;
            }

            if (!result)
            {
                m_Mes.Add(MesType.Warn, "P20001");
            }
            return result;
        }

        /// <summary>
        /// 室内机与转换器进行合流
        /// </summary>
        /// <param name="ReplacedDev"></param>
        public void ConnectIdrToTranslator(BaseConnDev ReplacedDev)
        {
            // The outdoor model attaches the given device below its translator.
            m_OutdoorPipingSys.ConnectIdrToTranslator(ReplacedDev);
        }

        /// <summary>
        /// 进行配管命名
        /// </summary>
        public override void PipingNamed()
        {
            // Naming walks the pipe tree from the main pipe. A new, empty dictionary keyed by
            // DevType is passed on each call, so nothing from an earlier run is carried in.
            lock (_lock_name)
            {
                //从主管依次查找
                PipingHelper.Named(m_OutdoorPipingSys.m_MainPipe, new Dictionary<DevType, int>());
            }
        }

        /// <summary>
        /// 变径命名
        /// </summary>
        public override void VariablePipingNamed()
        {
            // Uses _lock rather than _lock_name, so it waits for a running selection instead of
            // for pipe naming.
            lock (_lock)
            {
                List<BaseBranch> branches = GetAllBranch();

                PipingHelper.Named(branches);

                // The whole list is replaced, so variable pipes that no longer exist drop out.
                VarPipeList = GetAllVariablePipe();
            }
        }

        /// <summary>
        /// 返回所有分歧管
        /// </summary>
        /// <returns></returns>
        private List<BaseBranch> GetAllBranch()
        {
            // Outdoor branches come first, then indoor branches; the order is kept in naming and
            // in VarPipeList.
            List<BaseBranch> branches = new List<BaseBranch>();
            branches.AddRange(m_OutdoorPipingSys.m_obBranch);
            branches.AddRange(m_IndoorPipingSys.m_obBranch);

            return branches;
        }

        /// <summary>
        /// 返回所有变径
        /// </summary>
        /// <returns></returns>
        private List<VariablePipe> GetAllVariablePipe()
        {
            List<VariablePipe> varPipes = new List<VariablePipe>();
            var branches = GetAllBranch();

            foreach (BaseBranch branch in branches)
            {
                varPipes.AddRange(AnalyzeBranch(branch));
            }

            return varPipes;
        }

        /// <summary>
        /// 分析分歧管
        /// </summary>
        /// <param name="branch"></param>
        /// <returns></returns>
        private List<VariablePipe> AnalyzeBranch(BaseBranch branch)
        {
            List<VariablePipe> varPipes = new List<VariablePipe>();

            // Only BranchY and BranchA devices give variable pipes; every other branch type gives
            // an empty list. The as cast needs BranchA devices to be BranchY objects, or branchY
            // is null.
            switch (branch.m_DevType)
            {
                case DevType.BranchY:
                case DevType.BranchA:
                    BranchY branchY = branch as BranchY;
                    // The segments are read in the order total, W, Z, and the result keeps this
                    // order.
                    varPipes.AddRange(AnalyzeBranchPipe(branchY.m_branchTotal));//总分歧管
                    varPipes.AddRange(AnalyzeBranchPipe(branchY.m_Branch_W));//分歧W
                    varPipes.AddRange(AnalyzeBranchPipe(branchY.m_Branch_Z));//分歧Z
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

            return varPipes;
        }

        /// <summary>
        /// 分析分歧段管
        /// </summary>
        /// <param name="bp"></param>
        /// <returns></returns>
        private List<VariablePipe> AnalyzeBranchPipe(BranchPipe bp)
        {
            List<VariablePipe> varPipes = new List<VariablePipe>();

            // A variable pipe counts only when its model string is set. They are checked in the
            // order GH, GL, L, so each segment gives at most 3 and each branch at most 9.
            if (!string.IsNullOrEmpty(bp.m_varPipe_GH.m_strModel))
            {
                varPipes.Add(bp.m_varPipe_GH);
            }
            if (!string.IsNullOrEmpty(bp.m_varPipe_GL.m_strModel))
            {
                varPipes.Add(bp.m_varPipe_GL);
            }
            if (!string.IsNullOrEmpty(bp.m_varPipe_L.m_strModel))
            {
                varPipes.Add(bp.m_varPipe_L);
            }

            return varPipes;
        }

        /// <summary>
        /// 计算室外机配管当量长度
        /// </summary>
        /// <returns></returns>
        public override Length CalcODUToFastestIDUEquiveLength()
        {
            double length = 0;
            // Each elbow adds 0.5 to the length. For example, a 20 main pipe with 2 elbows gives
            // 21.
            length = length + m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLength.CalcValue + m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_iElbows * 0.5;
            // A 5 translator-to-indoor pipe with 1 elbow adds 5.5, making 26.5 before the indoor
            // part is added.
            length = length + m_OutdoorPipingSys.m_Translator.m_ToIndoor.m_douLength.CalcValue + m_OutdoorPipingSys.m_Translator.m_ToIndoor.m_iElbows * 0.5;
            // The indoor part from the first branch to the farthest unit, with argument 1, is
            // added last.
            length = length + m_IndoorPipingSys.FirstBranchToFarestIDULength(1);
            return new Length() { CalcValue = length };
        }

        /// <summary>
        /// 计算室外机配管实际长度
        /// </summary>
        /// <returns></returns>
        public Length CalcODUToFastestIDUActualLength()
        {
            // Same path as the equivalent length, but without elbows, and the indoor part is
            // called with argument 0.
            double length = 0;
            length = length + m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLength.CalcValue;
            length = length + m_OutdoorPipingSys.m_Translator.m_ToIndoor.m_douLength.CalcValue;
            length = length + m_IndoorPipingSys.FirstBranchToFarestIDULength(0);
            return new Length() { CalcValue = length };
        }

        /// <summary>
        /// 计算室内机与室外机配管当量长度
        /// </summary>
        /// <param name="IDU">室内机模型</param>
        /// <returns></returns>
        public override Length CalcIDUToODUEquiveLength(SystemIDU IDU)
        {
            double length = 0;
            // An indoor unit missing from m_obIDU gives a length of 0 rather than an error.
            P_IDU pIndoor = m_IndoorPipingSys.m_obIDU.FirstOrDefault(p => p.m_IDU.m_GuidSelf == IDU.m_GuidSelf);
            if (pIndoor != null)
            {
                // Across these six methods the first flag is true only for the nearest branch, the
                // second is true only for the outdoor unit, and the third is true for equivalent
                // lengths and false for actual lengths.
                length = m_IndoorPipingSys.GetLengthFromIDUToOtherUnit(pIndoor, false, true, true);
            }

            return new Length() { CalcValue = length };
        }

        /// <summary>
        /// 计算室内机与室外机配管实际长度
        /// </summary>
        /// <param name="IDU">室内机模型</param>
        /// <returns></returns>
        public override Length CalcIDUToODUActualLength(SystemIDU IDU)
        {
            double length = 0;
            P_IDU pIndoor = m_IndoorPipingSys.m_obIDU.FirstOrDefault(p => p.m_IDU.m_GuidSelf == IDU.m_GuidSelf);
            if (pIndoor != null)
            {
                // Same target as the method above, with the last flag false for the actual length.
                length = m_IndoorPipingSys.GetLengthFromIDUToOtherUnit(pIndoor, false, true, false);
            }

            return new Length() { CalcValue = length };
        }

        /// <summary>
        /// 计算室内机与第一个分歧管配管当量长度
        /// </summary>
        /// <param name="IDU"></param>
        /// <returns></returns>
        public override Length CalcIDUToFirstBranchEquiveLength(SystemIDU IDU)
        {
            double length = 0;
            P_IDU pIndoor = m_IndoorPipingSys.m_obIDU.FirstOrDefault(p => p.m_IDU.m_GuidSelf == IDU.m_GuidSelf);
            if (pIndoor != null)
            {
                // First branch target: both of the first two flags are false.
                length = m_IndoorPipingSys.GetLengthFromIDUToOtherUnit(pIndoor, false, false, true);
            }
            return new Length() { CalcValue = length };
        }

        /// <summary>
        /// 计算室内机与第一个分歧管配管实际长度
        /// </summary>
        /// <param name="IDU"></param>
        /// <returns></returns>
        public override Length CalcIDUToFirstBranchActualLength(SystemIDU IDU)
        {
            double length = 0;
            P_IDU pIndoor = m_IndoorPipingSys.m_obIDU.FirstOrDefault(p => p.m_IDU.m_GuidSelf == IDU.m_GuidSelf);
            if (pIndoor != null)
            {
                // First branch target, actual length.
                length = m_IndoorPipingSys.GetLengthFromIDUToOtherUnit(pIndoor, false, false, false);
            }
            return new Length() { CalcValue = length };
        }

        /// <summary>
        /// 计算室内机与邻近分歧管配管当量长度
        /// </summary>
        /// <param name="IDU"></param>
        /// <returns></returns>
        public override Length CalcIDUToNearestBranchEquiveLength(SystemIDU IDU)
        {
            double length = 0;
            P_IDU pIndoor = m_IndoorPipingSys.m_obIDU.FirstOrDefault(p => p.m_IDU.m_GuidSelf == IDU.m_GuidSelf);
            if (pIndoor != null)
            {
                // Nearest branch target: only the first flag is true.
                length = m_IndoorPipingSys.GetLengthFromIDUToOtherUnit(pIndoor, true, false, true);
            }
            return new Length() { CalcValue = length };
        }

        /// <summary>
        /// 计算室内机与邻近分歧管配管实际长度
        /// </summary>
        /// <param name="IDU"></param>
        /// <returns></returns>
        public override Length CalcIDUToNearestBranchActualLength(SystemIDU IDU)
        {
            double length = 0;
            P_IDU pIndoor = m_IndoorPipingSys.m_obIDU.FirstOrDefault(p => p.m_IDU.m_GuidSelf == IDU.m_GuidSelf);
            if (pIndoor != null)
            {
                // Nearest branch target, actual length.
                length = m_IndoorPipingSys.GetLengthFromIDUToOtherUnit(pIndoor, true, false, false);
            }
            return new Length() { CalcValue = length };
        }

        /// <summary>
        /// 配管最大高低落差
        /// </summary>
        /// <returns></returns>
        public override Length MaxFall_IDU_ODU()
        {
            Length res = new Length();

            // Both values are taken over all indoor units, with null passed for each call.
            double above = m_IndoorPipingSys.MaxFall_IDU_ODU_Above(null);
            double below = m_IndoorPipingSys.MaxFall_IDU_ODU_Below(null);
            double aboveAbs = Math.Abs(above);
            double belowAbs = Math.Abs(below);
            // Keeps whichever value has the larger absolute size, with its sign; for example, 12
            // and -15 give -15. A tie returns the below value.
            if (aboveAbs > belowAbs)
            {
                res.CalcValue = above;
            }
            else
            {
                res.CalcValue = below;
            }

            return res;
        }

        /// <summary>
        /// 分歧管与变量管的选型
        /// </summary>
        private void BranchAndVariablePipeSelect()
        {
            HW_PipingSelectHelper helper = HW_PipingSelectHelper.GetInstance();

            // Selects branch diameters and variable pipes over the whole model, after both sides
            // have their diameters.
            helper.BranchDiaAndVariablePipeSelect(this);
        }

        /// <summary>
        /// 室内机的配管选型
        /// </summary>
        private void IndoorSelect()
        {
            HW_PipingSelectHelper helper = HW_PipingSelectHelper.GetInstance();
            // Indoor selection is given the outdoor model too, so it has to run after
            // OutdoorSelect.
            helper.InoodrPipingSelect_Translator(_OutdoorPipingSys, _IndoorPipingSys);
        }

        /// <summary>
        /// 进行室外机配管选型
        /// </summary>
        private void OutdoorSelect()
        {
            HW_PipingSelectHelper handler = HW_PipingSelectHelper.GetInstance();
            // Selects diameters for the outdoor side, including the translator pipes.
            handler.PipingWithTranslatorSelect(_OutdoorPipingSys);
        }

        /// <summary>
        /// 当更换室外机时，重新创建室外机配管
        /// </summary>
        /// <param name="SysODU"></param>
        /// <param name="HWSys"></param>
        private HW_TranslatorOutdoorPipingSys ChangeOdrPipingSys(VRFModel.OutdoorUnit.BaseODUInfo SysODU, VRFModel.HotWater.HotWaterSystem HWSys)
        {
            // A new outdoor model is built from the new unit, and parts of the old model are
            // carried into it.
            HW_TranslatorOutdoorPipingSys newOutdoor = new HW_TranslatorOutdoorPipingSys(SysODU, HWSys);

            P_Translator srcTranslator = _OutdoorPipingSys.m_Translator;
            P_Translator desTranslator = newOutdoor.m_Translator;

            //需要复制的部分：1、转换器进入室内机的管道的设定,2、水箱的管子设定
            desTranslator.m_ToIndoor = srcTranslator.m_ToIndoor;
            srcTranslator.m_ToIndoor.m_NextDev.m_UpstreamDev = desTranslator;

            // The water tank pipe settings and the main pipe settings are copied from the old
            // model into the new one; the target comes first in the call.
            PipingHelper.SetPipingInfo(desTranslator.m_ToWaterTank, srcTranslator.m_ToWaterTank);

            PipingHelper.SetPipingInfo(newOutdoor.m_MainPipe.m_Pipe,_OutdoorPipingSys.m_MainPipe.m_Pipe);

            // The old block valve object is reused, and positions are then recomputed from the new
            // main pipe.
            newOutdoor.m_MainPipe.m_BlockValve1 = _OutdoorPipingSys.m_MainPipe.m_BlockValve1;
            newOutdoor.SetIdrPipingSysPosition(newOutdoor.m_MainPipe);
            return newOutdoor;
        }

        /// <summary>
        /// 接管界面绘制后
        /// </summary>
        /// <param name="device"></param>
        /// <param name="pipe"></param>
        /// <param name="position"></param>
        /// <param name="IsRecursion"></param>
        public override void CanvasConnect(VRFSelectionCanvas.DeviceVm device, VRFSelectionCanvas.DeviceVmPipe pipe, PointPosition position, bool IsRecursion = false)
        {
        }


        /// <summary>
        /// 接管界面绘制后
        /// </summary>
        /// <param name="device"></param>
        /// <param name="vmPipe"></param>
        /// <param name="position"></param>
        /// <param name="IsRecursion"></param>
        public override void CanvasDisConnect(VRFSelectionCanvas.DeviceVm device, VRFSelectionCanvas.DeviceVmPipe vmPipe, PointPosition position, bool IsRecursion = false)
        {

        }

        /// <summary>
        /// 复制配管模型
        /// </summary>
        /// <param name="PrjSys">配管系统的工程所属机种模型</param>
        /// <param name="ListOfGuid">序列化时保存</param>
        /// <returns></returns>
        public override BasePipingSys Copy(ProjectSystem PrjSys, ref Dictionary<Guid, VRFModel.Common.BaseModel> ListOfGuid)
        {
            // The constructor attaches a handler to PrjSys and builds new sides, but both sides
            // are then replaced by copies of this instance's sides.
            HeatWater_TranslatorPipingSys pipingSys = new HeatWater_TranslatorPipingSys(PrjSys);

            pipingSys._PrjSys = PrjSys;
            // The same dictionary is passed by ref to both copy calls, so each call sees the
            // entries the other one added.
            pipingSys._OutdoorPipingSys = (HW_TranslatorOutdoorPipingSys)_OutdoorPipingSys.Copy(ref ListOfGuid);
            pipingSys._IndoorPipingSys = (HP_IndoorPipingSys)_IndoorPipingSys.Copy(pipingSys._PrjSys, ref ListOfGuid);

            //CheckItems
            foreach (PipingCheckItem p in m_CheckItems)
            {
                // Each check item is copied separately, and the copies are added to the list the
                // new instance already has.
                pipingSys.m_CheckItems.Add(p.Copy());
            }
            pipingSys.m_Mes = this.m_Mes.Copy();

            pipingSys.ExtraRefrigerant = this.ExtraRefrigerant.Copy();

            // The new instance gets its own list, filled with a copy of each variable pipe.
            pipingSys.VarPipeList = new List<VariablePipe>();
            foreach (VariablePipe pipe in this.VarPipeList)
            {
                pipingSys.VarPipeList.Add(pipe.Copy());
            }

            return pipingSys;
        }
    }
}
