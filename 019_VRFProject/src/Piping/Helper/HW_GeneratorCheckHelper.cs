/*
 * Checks a hot-water generator piping system against limit values that DBPipingCheckHelper returns
 * for the system's piping type. Each check produces a PipingCheckItem with the limit, the measured
 * value and, on failure, a warning tip naming the pipes or devices involved. PipeSysCheck runs the
 * length, fall and generator checks in parallel, then clears and refills the system's check items
 * in a fixed order. Static helpers confirm that connections are complete and that pipe lengths
 * were entered, marking missing ones with m_IsShowError, and a recursive walk compares branch
 * diameters with their variable-pipe entries. A report method builds one row per indoor unit.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using VRFCommon.Units;
using VRFCommon;

using VRFProject.Piping.Enum;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;
using VRFProject.Piping.PipingSys;

using System.Threading.Tasks;

using VRFModel.Enum;
using VRFModel.Piping.PipeDevice;
using VRFDataBase;

using VRFProject.Report;
using VRFProject.IndoorUnit;

namespace VRFProject.Piping.Helper
{
    /// <summary>
    /// Holds no instance state of its own; all limit lookups go through the static CheckHelper
    /// field, which is filled only by GetInstance.
    /// </summary>
    [Serializable]
    public class HW_GeneratorCheckHelper
    {
        /// <summary>
        /// Shared by every check method through GetPipingLimitValue. It is assigned only on the
        /// first GetInstance call, so the instance methods depend on the instance having been
        /// obtained through GetInstance.
        /// </summary>
        private static DBPipingCheckHelper CheckHelper;

        private static HW_GeneratorCheckHelper Instance;

        /// <summary>
        /// A private constructor makes GetInstance the only way to get an instance, so CheckHelper
        /// is always set before any instance method can run.
        /// </summary>
        private HW_GeneratorCheckHelper() { }

        /// <summary>
        /// Creates the single instance lazily on the first call and returns the same object
        /// afterwards. The DBPipingCheckHelper lookup happens only in that first call.
        /// </summary>
        public static HW_GeneratorCheckHelper GetInstance()
        {
            if (Instance == null)
            {
                Instance = new HW_GeneratorCheckHelper();
                // The limit source is set in the same branch that creates the instance. Removing
                // this line would leave CheckHelper null, and every limit lookup would throw
                // inside the checks' try blocks, so each check would only log the exception.
                CheckHelper = DBPipingCheckHelper.GetInstance();
            }
            return Instance;
        }

        #region 热水机组管路系统校核
        /// <summary>
        /// Runs seventeen checks on the thread pool, waits for all of them, then replaces the
        /// system's check items with the new results. Returns false when the system's message list
        /// holds any tip after the items are added. The caller blocks until everything finishes.
        /// </summary>
        public bool PipeSysCheck(HeatWater_GeneratorPipingSys PipingSys)
        {
            // The outer Task.Run lets the awaits below run without the caller's synchronization
            // context. The method then blocks on CheckTask.Result at the end.
            Task<bool> CheckTask = Task.Run(async () =>
            {
                bool Success = true;
                // Factor 1 is passed to CalcTotalLengthFromFirstBranch here.
                // CheckFirstBranch_FarestIDU calls the same check with factor 2 for its own
                // stricter pre-check.
                var Task1 = Task.Run(() => { return CheckTotalLength(PipingSys, 1); });
                var Task2 = Task.Run(() => { return CheckODU_FarestIDU_Actual(PipingSys); });
                var Task3 = Task.Run(() => { return CheckODU_FarestIDU_Equival(PipingSys); });
                var Task4 = Task.Run(() => { return CheckFirstBranch_FarestIDU(PipingSys); });
                // With one argument, C# picks the single-parameter overload over the one whose
                // optional LimitValue would be omitted. That overload always reads its limit from
                // the database.
                var Task5 = Task.Run(() => { return CheckFarestIDU_NearestIDU_From_FirstBranch(PipingSys); });
                var Task6 = Task.Run(() => { return CheckODU_IDU_Above_Fall(PipingSys); });
                var Task7 = Task.Run(() => { return CheckODU_IDU_Below_Fall(PipingSys); });
                var Task8 = Task.Run(() => { return CheckIDUs_Fall(PipingSys); });
                var Task9 = Task.Run(() => { return CheckMainPipeLength(PipingSys); });
                var Task10 = Task.Run(() => { return CheckIDU_NearestBranch(PipingSys); });
                // Checks 11 to 16 receive only the outdoor generator subsystem, because they
                // examine pump, water tank and generator runs rather than indoor branches.
                var Task11 = Task.Run(() => { return CheckGenerator_ODU(PipingSys.m_OutdoorPipingSys); });
                var Task12 = Task.Run(() => { return CheckGenerator_ODU_Fall(PipingSys.m_OutdoorPipingSys); });
                var Task13 = Task.Run(() => { return CheckGenerator_WaterTank_Fall(PipingSys.m_OutdoorPipingSys); });
                var Task14 = Task.Run(() => { return CheckGenerator_WaterTank(PipingSys.m_OutdoorPipingSys); });
                var Task15 = Task.Run(() => { return CheckGenerator_FirstBranch(PipingSys.m_OutdoorPipingSys); });
                var Task16 = Task.Run(() => { return CheckConnGeneratorTotalLength(PipingSys.m_OutdoorPipingSys); });
                var Task17 = Task.Run(() => { return Check_IDULength_Over_IDUFall(PipingSys); });
                
                // The tasks were all started above, so awaiting them in sequence only gathers
                // their results. Total wait time is roughly that of the slowest check, not the sum
                // of all of them.
                PipingCheckItem cp1 = await Task1;
                PipingCheckItem cp2 = await Task2;
                PipingCheckItem cp3 = await Task3;
                PipingCheckItem cp4 = await Task4;
                PipingCheckItem cp5 = await Task5;
                PipingCheckItem cp6 = await Task6;
                PipingCheckItem cp7 = await Task7;
                PipingCheckItem cp8 = await Task8;
                PipingCheckItem cp9 = await Task9;
                // This is the only check that returns a list, with one item per indoor connection
                // pipe. It is reduced to a single item below before being added.
                List<PipingCheckItem> cp10 = await Task10;

                PipingCheckItem cp11 = await Task11;
                PipingCheckItem cp12 = await Task12;
                PipingCheckItem cp13 = await Task13;
                PipingCheckItem cp14 = await Task14;
                PipingCheckItem cp15 = await Task15;
                PipingCheckItem cp16 = await Task16;
                PipingCheckItem cp17 = await Task17;


                // Clearing happens only after every result is in. Until then the previous items
                // stay on the system, and the new set is added on this one thread in a fixed
                // order.
                PipingSys.CheckItemsClear();

                PipingHelper.AddCheckItem(PipingSys, cp1, false);
                PipingHelper.AddCheckItem(PipingSys, cp2, false);
                PipingHelper.AddCheckItem(PipingSys, cp3, false);
                PipingHelper.AddCheckItem(PipingSys, cp4, false);
                PipingHelper.AddCheckItem(PipingSys, cp5, false);
                PipingHelper.AddCheckItem(PipingSys, cp6, false);
                PipingHelper.AddCheckItem(PipingSys, cp7, false);
                PipingHelper.AddCheckItem(PipingSys, cp8, false);
                PipingHelper.AddCheckItem(PipingSys, cp9, false);


                // An empty list is possible, for example when the system type is not HP_A or the
                // check caught an exception. In that case no per-pipe item is added.
                if (cp10.Count > 0)
                {
                    // The maximum is taken on display values converted to double. The same
                    // conversion is used in the search below, so the first item equal to the
                    // maximum is found. For example, with values 5, 12 and 12, the first 12 item
                    // is kept.
                    double MaxActualLegth = cp10.Max(item => Convert.ToDouble(item.m_Actual.UIValue.ToString()));
                    PipingCheckItem Application = cp10.FirstOrDefault(item => Convert.ToDouble(item.m_Actual.UIValue.ToString()) == MaxActualLegth);
                    PipingHelper.AddCheckItem(PipingSys, Application, false);
                }


                PipingHelper.AddCheckItem(PipingSys, cp11, false);
                PipingHelper.AddCheckItem(PipingSys, cp12, false);
                PipingHelper.AddCheckItem(PipingSys, cp13, false);
                PipingHelper.AddCheckItem(PipingSys, cp14, false);
                PipingHelper.AddCheckItem(PipingSys, cp15, false);
                PipingHelper.AddCheckItem(PipingSys, cp16, false);
                PipingHelper.AddCheckItem(PipingSys, cp17, false);


                // The result depends on the message list that AddCheckItem fills, not on the
                // individual items. Success itself is never set to false, so it only supplies the
                // true case.
                if (PipingSys.m_Mes.m_Tips.Count > 0)
                {
                    return false;
                }
                return Success;
            });
            return CheckTask.Result;
        }
        #endregion

        #region 制冷剂安全性校核
        /// <summary>
        /// Delegates the refrigerant check to AreaMinRefrigerantHelper and replaces the system's
        /// check items with at most that one item. A passing result is not recorded, so the items
        /// stay cleared.
        /// </summary>
        public bool CheckSafetyOfRefrigerant(HeatWater_GeneratorPipingSys PipingSys)
        {
            AreaMinRefrigerantHelper amrh = AreaMinRefrigerantHelper.GetInstance();

            PipingSys.CheckItemsClear();

            PipingCheckItem cp1 = amrh.CheckSafetyOfRefrigerant(PipingSys);
            // Only a failing item is added, so a pass leaves the message list untouched and the
            // method returns true unless tips already existed.
            if (!cp1.m_IsSuccess)
            {
                PipingHelper.AddCheckItem(PipingSys, cp1, false);
            }

            if (PipingSys.m_Mes.m_Tips.Count > 0)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region 冷媒总管长
        /// <summary>
        /// Sums the total outdoor pipe length with the indoor length measured from the first
        /// branch, and compares the sum with the database limit for the system type. The factor is
        /// passed straight to CalcTotalLengthFromFirstBranch, which lets callers change how the
        /// indoor part is counted.
        /// </summary>
        public PipingCheckItem CheckTotalLength(HeatWater_GeneratorPipingSys PipingSys, int factor)
        {
            PipingCheckItem Check = new PipingCheckItem();
            // P10000: 上、下位冷媒配管总长（从室外机主管（第一分歧Y形管路点）和分支路径的所有分歧开始，至最远室内机为止）限制:1000（V6:选型没有限制）
            try
            {
                double SetLength, ODUOutdoorPipeLength, LimitValue;

                //室外机上下室外机冷媒配管长度和
                Length ODUOutdoorPipings = PipingSys.m_OutdoorPipingSys.GetTotalOutdoorPipesLength(0);
                // GetTotalOutdoorPipesLength returns a Length. Only its CalcValue is used, so the
                // sum and the limit are compared in calculation units, not display units.
                ODUOutdoorPipeLength = ODUOutdoorPipings.CalcValue;

                SetLength = PipingSys.m_IndoorPipingSys.CalcTotalLengthFromFirstBranch(factor);
                LimitValue = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.TotalActualLength);

                // Process Check
                Check.m_CheckType = PipingCheckItemType.TotalActualLength;
                Check.m_Limit = new Length() { CalcValue = LimitValue };
                Check.m_Actual = new Length() { CalcValue = SetLength + ODUOutdoorPipeLength };
                // The comparison is strict, so an actual total exactly equal to the limit passes.
                // For example, a limit of 100 with 40 outdoor and 61 indoor fails (101), while 40
                // and 60 passes.
                if (Check.m_Limit.CalcValue < Check.m_Actual.CalcValue)
                {
                    Check.m_IsSuccess = false;

                    // The tip highlights every outdoor and indoor pipe, because a total length
                    // cannot be pinned on one run. Each foreach casts its elements to CuPipe.
                    List<BasePipe> ltbp = new List<BasePipe>();
                    foreach (CuPipe MainPipe in PipingSys.m_OutdoorPipingSys.GetAllPipes())
                    {
                        ltbp.Add(MainPipe);
                    }

                    foreach (CuPipe IDUPipe in PipingSys.m_IndoorPipingSys.GetAllPipes())
                    {
                        ltbp.Add(IDUPipe);
                    }

                    Check.AddPipingTip(MesType.Warn, "P10000", ltbp, new object[] { Check.m_Limit.UIValue, UnitsSetting.LengthUnit, Check.m_Actual.UIValue, UnitsSetting.LengthUnit });
                }
            }
            catch (Exception ex)
            {
                // Every check logs and swallows its exception, then returns the item as filled so
                // far. A failure midway can therefore return an item with no check type or limit
                // set.
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return Check;
        }
        #endregion

        #region 最远室内机到室外机配管实际长度
        /// <summary>
        /// Adds the outdoor main pipe, the outdoor branch-to-indoor run and the run from the first
        /// indoor branch to the farthest unit, using actual lengths (mode 0). It compares that sum
        /// with the limit.
        /// </summary>
        public PipingCheckItem CheckODU_FarestIDU_Actual(HeatWater_GeneratorPipingSys PipingSys)
        {
            PipingCheckItem Check = new PipingCheckItem();
            List<BasePipe> ltPipes = new List<BasePipe>();

            // P10001: 室外机上下室外机冷媒配管长度和＋最远室内机上下室内机冷媒配管长度和（实际长度） 限制:200
            try
            {
                double ODUMainPipeLength, ODUBranchPipeLength, IDURulesLinePipeLength, LimitValue;
                // Only the main pipe's own length is read here. Its pipe object is appended to
                // ltPipes after the path helpers have filled the list through ref.
                Length ODUOutdoorPipeLength = PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLength;
                ODUMainPipeLength = ODUOutdoorPipeLength.CalcValue;

                //室外机分歧到室内机的配管长度之和
                Length BranchToIndoorTotalLength = PipingSys.m_OutdoorPipingSys.GetLengthBetweenBranchAndIndoor(0, ref ltPipes);
                ODUBranchPipeLength = BranchToIndoorTotalLength.CalcValue;

                //室内机的主管到最远室内机
                IDURulesLinePipeLength = PipingSys.m_IndoorPipingSys.FirstBranchToFarestIDULength(0, ref ltPipes);

                LimitValue = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.ODU_FarestIDU_Actual);

                // ltPipes now holds the pipes added by both path helpers plus the main pipe, which
                // together form the highlighted route in the P10001 tip.
                ltPipes.Add(PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe);

                // Process Check
                Check.m_CheckType = PipingCheckItemType.ODU_FarestIDU_Actual;
                Check.m_Limit = new Length() { CalcValue = LimitValue };
                // For example, a main pipe of 30, a branch run of 10 and an indoor path of 150
                // give 190. This passes against a limit of 200 and fails against 180.
                Check.m_Actual = new Length() { CalcValue = ODUMainPipeLength + IDURulesLinePipeLength + ODUBranchPipeLength };
                if (Check.m_Limit.CalcValue < Check.m_Actual.CalcValue)
                {
                    Check.m_IsSuccess = false;
                    Check.AddPipingTip(MesType.Warn, "P10001", ltPipes, new object[] { Check.m_Limit.UIValue, UnitsSetting.LengthUnit, Check.m_Actual.UIValue, UnitsSetting.LengthUnit });
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return Check;
        }
        #endregion

        #region 最远室内机到室外机配管等效长度
        /// <summary>
        /// Works like the actual-length check but passes mode 1 to both path helpers and adds an
        /// elbow allowance for the main pipe before comparing with the equivalent-length limit.
        /// </summary>
        public PipingCheckItem CheckODU_FarestIDU_Equival(HeatWater_GeneratorPipingSys PipingSys)
        {
            PipingCheckItem Check = new PipingCheckItem();
            List<BasePipe> ltPipes = new List<BasePipe>();

            // S10002: 1区域名：室外机上下室外机冷媒配管长度和＋最远室内机上下室内机冷媒配管长度和（实际长度）＋最远室内机上下室内机冷媒配管长度和的弯头部分的等效长度0.5m算入（等价长度） 限制:200
            /*
                对于等效长度，按管路部分的等效长度合计计算
                ●弯头部分
                口径100以下：1只 = 0.195m        tips：此处弯头的1个计为弯头的2个。如果3个弯头，则按6个弯头数量计算。
                口径113以上：1只 = 0.35m
                ●三通部分
                流体方向 (图3-4参考)
                A→B    ：0.39 m
                A→B1  ：0.48 m
            */
            try
            {
                double ODUMainPipeLength, ODUMainPipeElbows, ODUBranchPipeLength, IDURulesLinePipeLength, LimitValue;
                Length ODUOutdoorPipeLength = PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLength;
                ODUMainPipeLength = ODUOutdoorPipeLength.CalcValue;
                // Each elbow on the main pipe adds 0.5 to the length. For example, 3 elbows add
                // 1.5 to a 30 main pipe, so that segment counts as 31.5.
                ODUMainPipeElbows = PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_iElbows * 0.5;

                //室外机分歧到室内机的配管长度之和
                Length BranchToIndoorTotalLength = PipingSys.m_OutdoorPipingSys.GetLengthBetweenBranchAndIndoor(1, ref ltPipes);
                ODUBranchPipeLength = BranchToIndoorTotalLength.CalcValue;

                //室内机的主管到最远室内机
                IDURulesLinePipeLength = PipingSys.m_IndoorPipingSys.FirstBranchToFarestIDULength(1, ref ltPipes);

                LimitValue = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.ODU_FarestIDU_Equival);

                ltPipes.Add(PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe);

                // Process Check
                Check.m_CheckType = PipingCheckItemType.ODU_FarestIDU_Equival;
                Check.m_Limit = new Length() { CalcValue = LimitValue };
                // The condition below recomputes the same sum stored here, so the stored actual
                // value and the pass/fail decision always agree.
                Check.m_Actual = new Length() { CalcValue = ODUMainPipeLength + IDURulesLinePipeLength + ODUMainPipeElbows + ODUBranchPipeLength };
                if (LimitValue < (ODUMainPipeLength + IDURulesLinePipeLength + ODUMainPipeElbows + ODUBranchPipeLength))
                {
                    Check.m_IsSuccess = false;
                    Check.AddPipingTip(MesType.Warn, "P10002", ltPipes, new object[] { Check.m_Limit.UIValue, UnitsSetting.LengthUnit, Check.m_Actual.UIValue, UnitsSetting.LengthUnit });
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return Check;
        }
        #endregion

        #region 第一分歧到最远室内机的配管实际长度
        /// <summary>
        /// Measures the actual run from the first indoor branch to the farthest unit. For HP_A
        /// systems, it may raise the limit to 90 when three stricter pre-checks all pass.
        /// </summary>
        public PipingCheckItem CheckFirstBranch_FarestIDU(HeatWater_GeneratorPipingSys PipingSys)
        {
            PipingCheckItem Check = new PipingCheckItem();
            List<BasePipe> ltPipes = new List<BasePipe>();

            // P10003: 第一分歧到最远室内机的配管实际长度 限制:90（V10新增）
            /*
                即：当冷媒管路件（见各机种再现表）超过10个以上、冷媒配管长度（实际长度）90m以上时，最远室内机控制器的Login密码设置画面上显示“显示压缩机回油动作的控制值”。  请完善相关信息（V10）
            */

            try
            {
                double LimitValue, IDURulesLinePipeLength;
                LimitValue = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.FirstBranch_FarestIDU);
                // The pre-checks are run only to read m_IsSuccess. Their items are not added to
                // the system, so any tips they create stay on those discarded items.
                if (PipingSys.m_OutdoorPipingSys.m_PipingSysType == PipingSysType.HP_A)
                {
                    //以分歧分支复核要求为依据
                    bool P10000 = CheckTotalLength(PipingSys, 2).m_IsSuccess;
                    // All returns true for an empty list, so a system with no indoor connection
                    // pipes counts as passing this pre-check.
                    bool P10010 = CheckIDU_NearestBranch(PipingSys, 40).All(item => item.m_IsSuccess);
                    bool P10002 = CheckFarestIDU_NearestIDU_From_FirstBranch(PipingSys, 40).m_IsSuccess;

                    // The value 90 replaces the database limit only when every pre-check passes.
                    // Otherwise the database value read above stays in force.
                    if (P10000 && P10010 && P10002)
                    {
                        LimitValue = 90;
                    }
                }

                //室内机的主管到最远室内机
                IDURulesLinePipeLength = PipingSys.m_IndoorPipingSys.FirstBranchToFarestIDULength(0, ref ltPipes);

                // Process Check
                Check.m_CheckType = PipingCheckItemType.FirstBranch_FarestIDU;
                Check.m_Limit = new Length() { CalcValue = LimitValue };
                Check.m_Actual = new Length() { CalcValue = IDURulesLinePipeLength };
                if (LimitValue < IDURulesLinePipeLength)
                {
                    Check.m_IsSuccess = false;
                    Check.AddPipingTip(MesType.Warn, "P10003", ltPipes, new object[] { Check.m_Limit.UIValue, UnitsSetting.LengthUnit, Check.m_Actual.UIValue, UnitsSetting.LengthUnit });
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return Check;
        }
        #endregion

        #region 最远室内机与最近室内机的配管长度差
        /// <summary>
        /// Used by PipeSysCheck. It only runs for HP_A systems and otherwise returns an item with
        /// no type or limit set. The length difference between the farthest and nearest indoor
        /// unit, both measured from the first branch, is compared with the database limit.
        /// </summary>
        public PipingCheckItem CheckFarestIDU_NearestIDU_From_FirstBranch(HeatWater_GeneratorPipingSys PipingSys)
        {
            PipingCheckItem Check = new PipingCheckItem();
            List<BasePipe> ltPipes = new List<BasePipe>();
            try
            {
                if (PipingSys.m_OutdoorPipingSys.m_PipingSysType == PipingSysType.HP_A)
                {
                    // P10004: 限制:40（V6.0:选型没有限制）
                    /*
                        版V9的情况下：   
                    *最远室内机与最近室内机的配管长度差异常的情况下，会检测出配管长度检测错误，发生异常。
                    *在应用连接比率125％以上使用时，由于检测错误的发生，有可能无法正常复核。
                    *应用连接比率在125％以上，允许最近室内机长和最远室内机长的差为40m以上。（修改系统容量检测软件检测错误的问题）
                    */
                    double LimitValue = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.FarestIDU_NearestIDU_From_FirstBranch);

                    // GetFirstBranchToAllIDUTotalLength fills this map per indoor unit. Both the
                    // farthest and the nearest query read the same map, so they are measured
                    // consistently.
                    Dictionary<P_IDU, List<object>> DictNearFarPipeLength = new Dictionary<P_IDU, List<object>>();

                    PipingSys.m_IndoorPipingSys.GetFirstBranchToAllIDUTotalLength(DictNearFarPipeLength);

                    List<BasePipe> FarestPipes = new List<BasePipe>();
                    List<BasePipe> NearestPipes = new List<BasePipe>();

                    // The last argument is 1 for the value used as farthest and 0 for the one used
                    // as nearest. Each call also fills its own pipe list through ref for
                    // highlighting.
                    double FarestIDULength = PipingSys.m_IndoorPipingSys.GetFarthestOrNearestIDULength(DictNearFarPipeLength, ref FarestPipes, 0, 1);
                    double NearestIDULength = PipingSys.m_IndoorPipingSys.GetFarthestOrNearestIDULength(DictNearFarPipeLength, ref NearestPipes, 0, 0);

                    // For example, a farthest run of 70 and a nearest run of 25 give 45. This
                    // fails against a limit of 40.
                    double BalanceOfLength = FarestIDULength - NearestIDULength;

                    // Process Check
                    Check.m_CheckType = PipingCheckItemType.FarestIDU_NearestIDU_From_FirstBranch;
                    Check.m_Limit = new Length() { CalcValue = LimitValue };
                    Check.m_Actual = new Length() { CalcValue = BalanceOfLength };
                    // On failure, both the farthest and the nearest routes are highlighted so the
                    // user sees the two paths being compared.
                    if (LimitValue < BalanceOfLength)
                    {
                        Check.m_IsSuccess = false;
                        ltPipes.AddRange(FarestPipes);
                        ltPipes.AddRange(NearestPipes);
                        Check.AddPipingTip(MesType.Warn, "P10004", ltPipes, new object[] { Check.m_Limit.UIValue, UnitsSetting.LengthUnit, Check.m_Actual.UIValue, UnitsSetting.LengthUnit });
                    }
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return Check;
        }

        #endregion

        #region 主管长度
        /// <summary>
        /// Only for HP_A systems: adds the main pipe length to the outdoor branch-to-indoor run
        /// (actual lengths) and compares the sum with the main-pipe limit.
        /// </summary>
        public PipingCheckItem CheckMainPipeLength(HeatWater_GeneratorPipingSys PipingSys)
        {
            PipingCheckItem Check = new PipingCheckItem();
            List<BasePipe> ltPipes = new List<BasePipe>();

            BaseOutdoorPipingSys OutdoorPipingSys = PipingSys.m_OutdoorPipingSys;
            try
            {
                if (OutdoorPipingSys.m_PipingSysType == PipingSysType.HP_A)
                {
                    // P10008: 实配长度 ＞ 50m的情况下，要重新对室外机主分歧管长度选择进行评估（主管限制） V12.0新增
                    //P10008 限制:56（参考V5项目）
                    double LimitValue = CheckHelper.GetPipingLimitValue(OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.MainPipe);

                    Length MainPipeLength = OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLength;
                    double branchLength = PipingSys.m_OutdoorPipingSys.GetLengthBetweenBranchAndIndoor(0, ref ltPipes).CalcValue;
                    ltPipes.Add(OutdoorPipingSys.m_MainPipe.m_Pipe);

                    // Process Check
                    Check.m_CheckType = PipingCheckItemType.MainPipe;
                    Check.m_Limit = new Length() { CalcValue = LimitValue };
                    Check.m_Actual = new Length() { CalcValue = MainPipeLength.CalcValue + branchLength };
                    // Unlike the other checks, this one fails when the sum equals the limit. For
                    // example, a limit of 50 with 35 + 15 fails.
                    if (LimitValue <= (MainPipeLength.CalcValue + branchLength))
                    {
                        Check.m_IsSuccess = false;
                        Check.AddPipingTip(MesType.Warn, "P10008", ltPipes, new object[] { Check.m_Limit.UIValue, UnitsSetting.LengthUnit, Check.m_Actual.UIValue, UnitsSetting.LengthUnit });
                    }
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return Check;
        }
        #endregion

        #region 室内机到第一个分支的长度
        /// <summary>
        /// Returns one item per pipe from GetConnIDUPipe, each comparing that pipe's own length
        /// with the limit. Non-HP_A systems get an empty list.
        /// </summary>
        public List<PipingCheckItem> CheckIDU_NearestBranch(HeatWater_GeneratorPipingSys PipingSys, double LimitValue = -1)
        {
            List<PipingCheckItem> listItem = new List<PipingCheckItem>();
            try
            {
                if (PipingSys.m_OutdoorPipingSys.m_PipingSysType == PipingSysType.HP_A)
                {
                    // -1 acts as "use the database limit". Callers such as
                    // CheckFirstBranch_FarestIDU pass an explicit value instead. An explicit -1
                    // still triggers the lookup.
                    if (LimitValue == -1)
                    {
                        LimitValue = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.IDU_NearestBranch);
                    }
                    // Each pipe gets its own item and highlight list, so a failing tip names only
                    // the one connection pipe that is too long.
                    List<CuPipe> ConnPipes = PipingSys.m_IndoorPipingSys.GetConnIDUPipe();
                    foreach (CuPipe pipe in ConnPipes)
                    {
                        PipingCheckItem Check = new PipingCheckItem();
                        List<BasePipe> ltPipe = new List<BasePipe>();
                        ltPipe.Add(pipe);

                        Check.m_CheckType = PipingCheckItemType.IDU_NearestBranch;
                        Check.m_Limit = new Length() { CalcValue = LimitValue };
                        Check.m_Actual = new Length() { CalcValue = pipe.m_douLength.CalcValue };

                        if (LimitValue < pipe.m_douLength.CalcValue)
                        {
                            Check.m_IsSuccess = false;
                            Check.AddPipingTip(MesType.Warn, "P10009", ltPipe, new object[] { Check.m_Limit.UIValue, UnitsSetting.LengthUnit, Check.m_Actual.UIValue, UnitsSetting.LengthUnit });
                        }
                        listItem.Add(Check);
                    }
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return listItem;
        }

        /// <summary>
        /// Same computation as the one-argument overload, but the caller can supply the limit.
        /// CheckFirstBranch_FarestIDU uses this to test against 40 without touching the database
        /// value.
        /// </summary>
        public PipingCheckItem CheckFarestIDU_NearestIDU_From_FirstBranch(HeatWater_GeneratorPipingSys PipingSys, double LimitValue = -1)
        {
            PipingCheckItem Check = new PipingCheckItem();
            List<BasePipe> ltPipes = new List<BasePipe>();

            try
            {
                if (PipingSys.m_OutdoorPipingSys.m_PipingSysType == PipingSysType.HP_A)
                {
                    if (LimitValue == -1)
                    {
                        LimitValue = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.FarestIDU_NearestIDU_From_FirstBranch);
                    }
                    Dictionary<P_IDU, List<object>> DictNearFarPipeLength = new Dictionary<P_IDU, List<object>>();

                    PipingSys.m_IndoorPipingSys.GetFirstBranchToAllIDUTotalLength(DictNearFarPipeLength);

                    List<BasePipe> FarestPipes = new List<BasePipe>();
                    List<BasePipe> NearestPipes = new List<BasePipe>();

                    double FarestIDULength = PipingSys.m_IndoorPipingSys.GetFarthestOrNearestIDULength(DictNearFarPipeLength, ref FarestPipes, 0, 1);
                    double NearestIDULength = PipingSys.m_IndoorPipingSys.GetFarthestOrNearestIDULength(DictNearFarPipeLength, ref NearestPipes, 0, 0);

                    double BalanceOfLength = FarestIDULength - NearestIDULength;

                    Check.m_CheckType = PipingCheckItemType.FarestIDU_NearestIDU_From_FirstBranch;
                    Check.m_Limit = new Length() { CalcValue = LimitValue };
                    Check.m_Actual = new Length() { CalcValue = BalanceOfLength };

                    if (LimitValue < BalanceOfLength)
                    {
                        Check.m_IsSuccess = false;
                        ltPipes.AddRange(FarestPipes);
                        ltPipes.AddRange(NearestPipes);
                        Check.AddPipingTip(MesType.Warn, "P10004", ltPipes, new object[] { Check.m_Limit.UIValue, UnitsSetting.LengthUnit, Check.m_Actual.UIValue, UnitsSetting.LengthUnit });
                    }
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return Check;
        }
        #endregion

        #region 室内机上下室内机冷媒配管长度和＜ODU落差 + 50
        /// <summary>
        /// Verifies that each indoor unit's piping run is at least as long as the absolute height
        /// difference between that unit and the outdoor unit. The run is taken as the main pipe
        /// plus the second outlet of the first outdoor branch plus the unit's own path. Limit, type
        /// and actual value are not set on this item.
        /// </summary>
        public PipingCheckItem Check_IDULength_Over_IDUFall(HeatWater_GeneratorPipingSys PipingSys)
        {
            PipingCheckItem Check = new PipingCheckItem();
            try
            {
                double ODU_LengthWater = PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLength.CalcValue;
                // Requires m_obBranch to have at least one element. An empty collection throws
                // here, and the exception is logged by the catch below.
                double head = PipingSys.m_OutdoorPipingSys.m_obBranch[0].m_Pipe2.m_douLength.CalcValue;

                Dictionary<P_IDU, List<object>> DictNearFarPipeLength = new Dictionary<P_IDU, List<object>>();
                PipingSys.m_IndoorPipingSys.GetFirstBranchToAllIDUTotalLength(DictNearFarPipeLength);
                // With no branch paths and exactly one indoor unit, the unit hangs directly off
                // the outdoor branch, so only the base length is compared. If the map is empty and
                // the count is not one, the loop below runs zero times and the check passes.
                if (DictNearFarPipeLength.Count == 0 && PipingSys.m_IndoorPipingSys.m_SysIDU.Count == 1)
                {
                    List<BasePipe> lpPipes = new List<BasePipe>();
                    double Lh = ODU_LengthWater + head;
                    Length fl = PipingSys.m_IndoorPipingSys.m_SysIDU[0].m_IDUDgnContext.m_douFailToODU;
                    // For example, a base of 10 + 5 = 15 against a unit fall of -20 gives |-20| =
                    // 20 > 15, so the check fails. A fall of 12 passes.
                    if (Lh < Math.Abs(fl.CalcValue))
                    {
                        Check.m_IsSuccess = false;
                        lpPipes.Add(PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe);
                        lpPipes.Add(PipingSys.m_OutdoorPipingSys.m_obBranch[0].m_Pipe2);
                        Check.AddPipingTip(MesType.Warn, "P10042", lpPipes, new object[] { PipingSys.m_IndoorPipingSys.m_SysIDU[0].m_IDUName, new Length() { CalcValue = Lh }.UIValue, Math.Abs(fl.UIValue), UnitsSetting.LengthUnit });
                    }
                }
                else
                {
                    foreach (KeyValuePair<P_IDU, List<object>> k in DictNearFarPipeLength)
                    {
                        List<BasePipe> lpPipes = new List<BasePipe>();
                        // The base length is the starting value and each path pipe is added to it.
                        // For example, 15 plus path pipes of 8 and 4 gives 27.
                        double IDULength = CalcPipeLength(lpPipes, k.Value, ODU_LengthWater + head);
                        if (IDULength < Math.Abs(k.Key.m_IDU.m_IDUDgnContext.m_douFailToODU.CalcValue))
                        {
                            Check.m_IsSuccess = false;
                            lpPipes.Add(PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe);
                            lpPipes.Add(PipingSys.m_OutdoorPipingSys.m_obBranch[0].m_Pipe2);
                            Check.AddPipingTip(MesType.Warn, "P10042", lpPipes, new object[] { k.Key.m_IDU.m_IDUName, new Length() { CalcValue = IDULength }.UIValue, Math.Abs(k.Key.m_IDU.m_IDUDgnContext.m_douFailToODU.UIValue), UnitsSetting.LengthUnit });
                            // The loop stops at the first unit that fails, so at most one P10042
                            // tip is produced even if several units are short.
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return Check;
        }

        /// <summary>
        /// Returns mainPipeLength plus the lengths of the BasePipe entries in pipeList. Other
        /// objects in the list are skipped. Each counted pipe is also appended to ltPipes, which is
        /// modified in place.
        /// </summary>
        private double CalcPipeLength(List<BasePipe> ltPipes, List<object> pipeList, double mainPipeLength)
        {
            double length = mainPipeLength;
            foreach (var pipe in pipeList)
            {
                if (pipe is BasePipe)
                {
                    BasePipe basePipe = pipe as BasePipe;
                    length += basePipe.m_douLength.CalcValue;
                    ltPipes.Add(basePipe);
                }
            }
            return length;
        }
        #endregion

        #region 室外机和室内机的落差(机头高于机尾)
        /// <summary>
        /// Compares the largest fall reported by MaxFall_IDU_ODU_Above with the above-fall limit.
        /// The value is used as returned, without taking its absolute value.
        /// </summary>
        public PipingCheckItem CheckODU_IDU_Above_Fall(HeatWater_GeneratorPipingSys PipingSys)
        {
            PipingCheckItem Check = new PipingCheckItem();
            List<BaseConnDev> ltPipes = new List<BaseConnDev>();
            try
            {
                double LimitValue = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.ODU_IDU_Above_Fall);

                double MaxFallValue = PipingSys.m_IndoorPipingSys.MaxFall_IDU_ODU_Above(ltPipes);

                // Process Check
                Check.m_CheckType = PipingCheckItemType.ODU_IDU_Above_Fall;
                Check.m_Limit = new Length() { CalcValue = LimitValue };
                Check.m_Actual = new Length() { CalcValue = MaxFallValue };
                if (LimitValue < MaxFallValue)
                {
                    Check.m_IsSuccess = false;
                    Check.AddPipingTip(MesType.Warn, "P10005", ltPipes, new object[] { Check.m_Limit.UIValue, UnitsSetting.LengthUnit, Check.m_Actual.UIValue, UnitsSetting.LengthUnit });
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return Check;
        }
        #endregion

        #region 室外机和室内机的落差(机尾高于机头)
        /// <summary>
        /// Same pattern as the above-fall check. The value from MaxFall_IDU_ODU_Below is made
        /// absolute first, so a negative fall is compared by magnitude.
        /// </summary>
        public PipingCheckItem CheckODU_IDU_Below_Fall(HeatWater_GeneratorPipingSys PipingSys)
        {
            PipingCheckItem Check = new PipingCheckItem();
            List<BaseConnDev> ltPipes = new List<BaseConnDev>();
            try
            {
                double LimitValue = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.ODU_IDU_Below_Fall);

                double MaxFallValue = PipingSys.m_IndoorPipingSys.MaxFall_IDU_ODU_Below(ltPipes);
                // For example, a returned fall of -35 becomes 35 and fails against a limit of 30.
                MaxFallValue = Math.Abs(MaxFallValue);

                // Process Check
                Check.m_CheckType = PipingCheckItemType.ODU_IDU_Below_Fall;
                Check.m_Limit = new Length() { CalcValue = LimitValue };
                Check.m_Actual = new Length() { CalcValue = MaxFallValue };
                if (LimitValue < MaxFallValue)
                {
                    Check.m_IsSuccess = false;
                    Check.AddPipingTip(MesType.Warn, "P10006", ltPipes, new object[] { Check.m_Limit.UIValue, UnitsSetting.LengthUnit, Check.m_Actual.UIValue, UnitsSetting.LengthUnit });
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return Check;
        }
        #endregion

        #region 室内机和室内机的落差
        /// <summary>
        /// Collects candidate items from the overall indoor-to-indoor fall and from every
        /// generator/indoor-unit height pair, all against the IDUs_Fall limit. It then returns only
        /// the item with the largest display value.
        /// </summary>
        public PipingCheckItem CheckIDUs_Fall(HeatWater_GeneratorPipingSys PipingSys)
        {
            List<PipingCheckItem> listItem = new List<PipingCheckItem>();
            List<BaseConnDev> ltPipes = new List<BaseConnDev>();
            try
            {
                double LimitValue = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.IDUs_Fall);

                double MaxFallValue = PipingSys.m_IndoorPipingSys.MaxFall_IDUs(ltPipes);

                // Process Check
                if (LimitValue < MaxFallValue)
                {
                    // This item is created only when the overall fall already exceeds the limit,
                    // so the inner condition is always true here and the item is always a failure.
                    PipingCheckItem Check = new PipingCheckItem();
                    Check.m_CheckType = PipingCheckItemType.IDUs_Fall;
                    Check.m_Limit = new Length() { CalcValue = LimitValue };
                    Check.m_Actual = new Length() { CalcValue = MaxFallValue };

                    if (LimitValue < MaxFallValue)
                    {
                        Check.m_IsSuccess = false;
                        Check.AddPipingTip(MesType.Warn, "P10007", ltPipes, new object[] { Check.m_Limit.UIValue, UnitsSetting.LengthUnit, Check.m_Actual.UIValue, UnitsSetting.LengthUnit });
                    }
                    listItem.Add(Check);
                }
                // 最大室内机和ODU之间的高度，和最大两个室内机之间的差值。取这两个值。当做判断依据。
                List<BaseConnDev> pipes = new List<BaseConnDev>();
                // The pair loop runs for every generator and indoor unit combination. For example,
                // 2 generators and 4 indoor units produce 8 items, and every pair adds an item
                // whether it passes or fails.
                for (int i = 0; i < PipingSys.m_OutdoorPipingSys.m_obGenerator.Count; i++)
                {
                    for (int j = 0; j < PipingSys.m_IndoorPipingSys.m_obIDU.Count; j++)
                    {
                        P_Generator p_ODU = PipingSys.m_OutdoorPipingSys.m_obGenerator[i];
                        P_IDU p_IDU = PipingSys.m_IndoorPipingSys.m_obIDU[j];
                        double Height_ODU = p_ODU.m_Generator.m_FallToODU.CalcValue;//ODU的高度
                        double Height_IDU = p_IDU.m_IDU.m_IDUDgnContext.m_douFailToODU.CalcValue;//IDU的高度
                        // Both heights are relative to the outdoor unit, so their difference is
                        // the vertical gap between the pair. For example, 3 and -10 give |3 -
                        // (-10)| = 13.
                        double height_difference = Math.Abs(Height_ODU - Height_IDU);// 落差高度
                        PipingCheckItem Check = new PipingCheckItem();
                        Check.m_CheckType = PipingCheckItemType.IDUs_Fall;
                        Check.m_Limit = new Length() { CalcValue = LimitValue };
                        Check.m_Actual = new Length() { CalcValue = height_difference };
                        if (LimitValue < height_difference)
                        {
                            Check.m_IsSuccess = false;
                            pipes.Add(p_ODU);
                            pipes.Add(p_IDU);
                            Check.AddPipingTip(MesType.Warn, "P10010", pipes, new object[] { Check.m_Limit.UIValue, UnitsSetting.LengthUnit, Check.m_Actual.UIValue, UnitsSetting.LengthUnit });
                        }
                        listItem.Add(Check);
                    }
                }


            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            // All per-pair items and the optional overall item are reduced to the one with the
            // largest actual value in display units. When nothing was added, a default item is
            // returned.
            if (listItem.Count == 0)
            {
                return new PipingCheckItem();
            }
            double MaxActualHeight = listItem.Max(item => Convert.ToDouble(item.m_Actual.UIValue.ToString()));
            PipingCheckItem finally_pipingCheckItem = listItem.FirstOrDefault(item => Convert.ToDouble(item.m_Actual.UIValue.ToString()) == MaxActualHeight);
            return finally_pipingCheckItem;
        }
        #endregion

        #region 热水机组之间的配管总管长度 测试通过
        /// <summary>
        /// Compares the longest run from the pump side to the farthest generator, found by
        /// GetLengthODU_FarestGenerator, with the Generator_ODU limit. The pipes along that run are
        /// highlighted on failure.
        /// </summary>
        public PipingCheckItem CheckGenerator_ODU(HW_GeneratorOutdoorPipingSys OutdoorPipingSys)
        {
            PipingCheckItem Check = new PipingCheckItem();
            List<BasePipe> ltPipes = new List<BasePipe>();
            try
            {
                // 热水单元机之间允许压差 从表中取数据
                double LimitValue = CheckHelper.GetPipingLimitValue(OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.Generator_ODU);

                // 找出系统中离输配泵最远的距离
                double MaxValue = OutdoorPipingSys.GetLengthODU_FarestGenerator(ltPipes);

                // Process Check
                Check.m_CheckType = PipingCheckItemType.Generator_ODU;
                Check.m_Limit = new Length() { CalcValue = LimitValue };
                Check.m_Actual = new Length() { CalcValue = MaxValue };
                if (LimitValue < MaxValue)
                {
                    Check.m_IsSuccess = false;
                    Check.AddPipingTip(MesType.Warn, "P10011", ltPipes, new object[] { Check.m_Limit.UIValue, UnitsSetting.LengthUnit, Check.m_Actual.UIValue, UnitsSetting.LengthUnit });
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return Check;
        }
        #endregion

        #region 热水机组泵和热水机组的最大落差 测试通过
        /// <summary>
        /// Compares the largest fall between the generator pump and a generator with its limit. The
        /// devices that GetFallGenerator_ODU records are highlighted on failure.
        /// </summary>
        public PipingCheckItem CheckGenerator_ODU_Fall(HW_GeneratorOutdoorPipingSys OutdoorPipingSys)
        {
            PipingCheckItem Check = new PipingCheckItem();
            List<BaseConnDev> ltPipes = new List<BaseConnDev>();
            try
            {
                //ODU与输配泵的最大落差
                double LimitValue = CheckHelper.GetPipingLimitValue(OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.Generator_ODU_Fall);

                //热水机组泵和热水机组的最大落差
                double MaxValue = OutdoorPipingSys.GetFallGenerator_ODU(ltPipes);

                // Process Check
                Check.m_CheckType = PipingCheckItemType.Generator_ODU_Fall;
                Check.m_Limit = new Length() { CalcValue = LimitValue };
                Check.m_Actual = new Length() { CalcValue = MaxValue };
                if (LimitValue < MaxValue)
                {
                    Check.m_IsSuccess = false;
                    Check.AddPipingTip(MesType.Warn, "P10012", ltPipes, new object[] { Check.m_Limit.UIValue, UnitsSetting.LengthUnit, Check.m_Actual.UIValue, UnitsSetting.LengthUnit });
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return Check;
        }
        #endregion

        #region 热水机组泵和水箱的最大落差 测试通过
        /// <summary>
        /// Same pattern for the fall between the generator pump and the water tank. The devices are
        /// supplied by GetFallGenerator_WaterTank.
        /// </summary>
        public PipingCheckItem CheckGenerator_WaterTank_Fall(HW_GeneratorOutdoorPipingSys OutdoorPipingSys)
        {
            PipingCheckItem Check = new PipingCheckItem();
            List<BaseConnDev> ltPipes = new List<BaseConnDev>();
            try
            {
                double LimitValue = CheckHelper.GetPipingLimitValue(OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.Generator_WaterTank_Fall);

                double MaxValue = OutdoorPipingSys.GetFallGenerator_WaterTank(ltPipes);

                // Process Check
                Check.m_CheckType = PipingCheckItemType.Generator_WaterTank_Fall;
                Check.m_Limit = new Length() { CalcValue = LimitValue };
                Check.m_Actual = new Length() { CalcValue = MaxValue };
                if (LimitValue < MaxValue)
                {
                    Check.m_IsSuccess = false;
                    Check.AddPipingTip(MesType.Warn, "P10013", ltPipes, new object[] { Check.m_Limit.UIValue, UnitsSetting.LengthUnit, Check.m_Actual.UIValue, UnitsSetting.LengthUnit });
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return Check;
        }
        #endregion

        #region 热水机组泵和水箱的配管长度 测试通过
        /// <summary>
        /// Compares the pipe length between the generator pump and the water tank with its limit.
        /// The path pipes are filled by GetLengthGenerator_WaterTank.
        /// </summary>
        public PipingCheckItem CheckGenerator_WaterTank(HW_GeneratorOutdoorPipingSys OutdoorPipingSys)
        {
            PipingCheckItem Check = new PipingCheckItem();
            List<BasePipe> ltPipes = new List<BasePipe>();
            try
            {
                double LimitValue = CheckHelper.GetPipingLimitValue(OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.Generator_WaterTank);

                double MaxValue = OutdoorPipingSys.GetLengthGenerator_WaterTank(ltPipes);

                // Process Check
                Check.m_CheckType = PipingCheckItemType.Generator_WaterTank;
                Check.m_Limit = new Length() { CalcValue = LimitValue };
                Check.m_Actual = new Length() { CalcValue = MaxValue };
                if (LimitValue < MaxValue)
                {
                    Check.m_IsSuccess = false;
                    Check.AddPipingTip(MesType.Warn, "P10014", ltPipes, new object[] { Check.m_Limit.UIValue, UnitsSetting.LengthUnit, Check.m_Actual.UIValue, UnitsSetting.LengthUnit });
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return Check;
        }
        #endregion

        #region 输配泵与分支机的最大配管长度 测试通过
        /// <summary>
        /// Runs only for HW_S2 systems. Other types return an item with no type or limit set.
        /// </summary>
        public PipingCheckItem CheckGenerator_FirstBranch(HW_GeneratorOutdoorPipingSys OutdoorPipingSys)
        {
            PipingCheckItem Check = new PipingCheckItem();
            List<BasePipe> ltPipes = new List<BasePipe>();
            try
            {
                if (OutdoorPipingSys.m_PipingSysType == PipingSysType.HW_S2)
                {
                    double LimitValue = CheckHelper.GetPipingLimitValue(OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.Generator_FirstBranch);

                    double MaxValue = OutdoorPipingSys.GetLengthGenerator_FirstBranch(ltPipes);

                    // Process Check
                    Check.m_CheckType = PipingCheckItemType.Generator_FirstBranch;
                    Check.m_Limit = new Length() { CalcValue = LimitValue };
                    Check.m_Actual = new Length() { CalcValue = MaxValue };
                    if (LimitValue < MaxValue)
                    {
                        Check.m_IsSuccess = false;
                        Check.AddPipingTip(MesType.Warn, "P10015", ltPipes, new object[] { Check.m_Limit.UIValue, UnitsSetting.LengthUnit, Check.m_Actual.UIValue, UnitsSetting.LengthUnit });
                    }
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return Check;
        }
        #endregion

        #region 连接式热水机组最远热水机组的配管长度 测试通过
        /// <summary>
        /// Runs only for HP_A systems. It compares the total length reported by
        /// GetTotalLengthOfGenerator with the ConnGeneratorTotalLength limit.
        /// </summary>
        public PipingCheckItem CheckConnGeneratorTotalLength(HW_GeneratorOutdoorPipingSys OutdoorPipingSys)
        {
            /*管路阻力确认
    热机最大限制长度：15m（管径15A)，10m(管径10A)
    若配管长度大于最大长度时，应确认热机选型管径与配管对应的管径对应关系。复核水管阻力。然后确认水泵有效压头。
            */
            PipingCheckItem Check = new PipingCheckItem();
            List<BasePipe> ltPipes = new List<BasePipe>();
            try
            {
                if (OutdoorPipingSys.m_PipingSysType == PipingSysType.HP_A)
                {
                    //热水机组最远热水机组的配管长度
                    double LimitValue = CheckHelper.GetPipingLimitValue(OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.ConnGeneratorTotalLength);

                    double MaxValue = OutdoorPipingSys.GetTotalLengthOfGenerator(ltPipes);

                    // Process Check
                    Check.m_CheckType = PipingCheckItemType.ConnGeneratorTotalLength;
                    Check.m_Limit = new Length() { CalcValue = LimitValue };
                    Check.m_Actual = new Length() { CalcValue = MaxValue };
                    if (LimitValue < MaxValue)
                    {
                        Check.m_IsSuccess = false;
                        Check.AddPipingTip(MesType.Warn, "P10016", ltPipes, new object[] { Check.m_Limit.UIValue, UnitsSetting.LengthUnit, Check.m_Actual.UIValue, UnitsSetting.LengthUnit });
                    }

                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return Check;
        }
        #endregion

        #region 完成管道连接校核
        /// <summary>
        /// 管道管道校核
        /// </summary>
        /// <param name="PipingSys">热水机组管路系统</param>
        /// <returns>是否校核成功</returns>
        public static bool CheckPipingConnectionComplated(HeatWater_GeneratorPipingSys PipingSys)
        {
            // Both the outdoor test and the indoor test are always evaluated. IsSuccess only ever
            // turns false, so either failure makes the result false.
            bool IsSuccess = true;

            // The main pipe's next device is expected to be a BranchY. A missing or different
            // device, or an XDev on the second outlet, makes the connection incomplete.
            BranchY Branch = PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_NextDev as BranchY;
            if (Branch == null || Branch.m_Pipe2.m_NextDev is XDev)
            {
                IsSuccess = false;
            }
            // The indoor side is delegated so the same connection rules can be reused for an
            // indoor piping system on its own.
            if (!CheckIdrPipingConnection(PipingSys.m_IndoorPipingSys))
            {
                IsSuccess = false;
            }
            return IsSuccess;
        }

        /// <summary>
        /// Returns true only when every indoor unit is connected and the branch usage passes
        /// HP_PipingCheckHelper's rule.
        /// </summary>
        public static bool CheckIdrPipingConnection(HP_IndoorPipingSys PipingSys)
        {
            bool IsSuccess = false;
            // && short-circuits, so the branch-usage check is skipped when some indoor unit is not
            // yet connected.
            if (
                 PipingHelper.IsAllIndoorUnitConnected(PipingSys)
                 &&
                 HP_PipingCheckHelper.IsBranchhUsedSatify(PipingSys) /*配管分支阀使用是否符合要求*/
               )
            {
                IsSuccess = true;
            }
            return IsSuccess;
        }
        #endregion

        #region 热水单元机配管长度是否已输入
        /// <summary>
        /// 热机单元机配管长度是否已输入
        /// </summary>
        /// <param name="HWSys">热机配管系统</param>
        /// <returns>配管系统是否已全部输入</returns>
        public static bool CheckHWPipingLengthIsInputed(HW_GeneratorOutdoorPipingSys HWSys)
        {
            // Public entry for the outdoor length-input check. It only forwards the result of
            // checkPipingIsInput, which also marks each missing pipe.
            bool IsSuccess = true;

            if (!checkPipingIsInput(HWSys))
            {
                IsSuccess = false;
            }
            return IsSuccess;
        }


        /// <summary>
        /// 热机单元机室内机管道长度是否已输入
        /// </summary>
        /// <param name="Sysindoor">热回管路系统</param>
        /// <returns>配管系统是否已全部输入</returns>
        public static bool CheckHWPipingIndoorLengthIsInputed(HP_IndoorPipingSys Sysindoor)
        {
            // Visits every indoor branch of type BranchY or BranchA and checks both outlets
            // without stopping early, so every empty pipe is marked in one pass. Flags are only
            // ever set to true here, never cleared.
            bool IsSuccess = true;
            foreach (var Branch in Sysindoor.m_obBranch)
            {
                if (Branch.m_DevType == DevType.BranchY || Branch.m_DevType == DevType.BranchA)

                {
                    BranchY Dev = Branch as BranchY;
                    // The indoor check treats zero and negative lengths as missing. The outdoor
                    // check below tests only for exactly zero.
                    if (Dev.m_Pipe1.m_douLength.CalcValue <= 0)
                    {
                        IsSuccess = false;
                        Dev.m_Pipe1.m_IsShowError = true;
                    }
                    if (Dev.m_Pipe2.m_douLength.CalcValue <= 0)
                    {
                        IsSuccess = false;
                        Dev.m_Pipe2.m_IsShowError = true;
                    }
                }
            }

            return IsSuccess;
        }

        /// <summary>
        /// 热机单元机配管长度是否已输入
        /// </summary>
        /// <param name="HWSys">热机配管系统</param>
        /// <returns>配管系统是否已全部输入</returns>
        private static bool checkPipingIsInput(HW_GeneratorOutdoorPipingSys HWSys)
        {
            // Walks the fixed outdoor layout: the main pipe and its following branch, each
            // generator's water and outdoor-unit pipes, each SanTong's two water pipes, and the
            // generator branch. Any zero length is marked with m_IsShowError. There is no try
            // block, so a null member throws to the caller.
            bool IsSuccess = true;


            if (HWSys.m_MainPipe.m_Pipe.m_douLength.CalcValue == 0)
            {
                IsSuccess = false;
                HWSys.m_MainPipe.m_Pipe.m_IsShowError = true;
            }
            // A main pipe with a next device is expected to lead into a BranchY, and both of its
            // outlets must have lengths.
            if (HWSys.m_MainPipe.m_Pipe.m_NextDev != null)
            {
                //管道机 管道数量
                BranchY Dev = HWSys.m_MainPipe.m_Pipe.m_NextDev as BranchY;

                if (Dev.m_Pipe1.m_douLength.CalcValue == 0)
                {
                    IsSuccess = false;
                    Dev.m_Pipe1.m_IsShowError = true;
                }
                if (Dev.m_Pipe2.m_douLength.CalcValue == 0)
                {
                    IsSuccess = false;
                    Dev.m_Pipe2.m_IsShowError = true;
                }
            }
            //热水机组之间的配管
            foreach (var pipe in HWSys.m_obGenerator)
            {
                //连接室外水管
                if (pipe.m_WaterPipe.m_douLength.CalcValue == 0)
                {
                    IsSuccess = false;
                    pipe.m_WaterPipe.m_IsShowError = true;
                }
                //连接热水单元机配管
                if (pipe.m_ToOutdoorUnit.m_NextDev != null)
                {
                    if (pipe.m_ToOutdoorUnit.m_douLength.CalcValue == 0)
                    {
                        IsSuccess = false;
                        pipe.m_ToOutdoorUnit.m_IsShowError = true;
                    }
                }
            }
            // Every SanTong contributes two water pipes, and both must be filled in.
            foreach (var pipe in HWSys.m_SanTong)
            {

                SanTong Dev = pipe;

                if (Dev.m_WaterPipe1.m_douLength.CalcValue == 0)
                {
                    IsSuccess = false;
                    Dev.m_WaterPipe1.m_IsShowError = true;
                }
                if (Dev.m_WaterPipe2.m_douLength.CalcValue == 0)
                {
                    IsSuccess = false;
                    Dev.m_WaterPipe2.m_IsShowError = true;
                }
            }
            //热机之间连接管道
            if (HWSys.m_GeneratorBranch.m_ToOutdoorUnit.m_NextDev != null)
            {
                // The generator branch's three pipes are checked only when its outdoor-unit side
                // is connected. An unconnected generator branch is skipped entirely.
                if (HWSys.m_GeneratorBranch.m_ToOutdoorUnit.m_douLength.CalcValue == 0)
                {
                    IsSuccess = false;
                    HWSys.m_GeneratorBranch.m_ToOutdoorUnit.m_IsShowError = true;
                }
                if (HWSys.m_GeneratorBranch.m_ToGenerator1.m_douLength.CalcValue == 0)
                {
                    IsSuccess = false;
                    HWSys.m_GeneratorBranch.m_ToGenerator1.m_IsShowError = true;
                }
                if (HWSys.m_GeneratorBranch.m_ToGenerator2.m_douLength.CalcValue == 0)
                {
                    IsSuccess = false;
                    HWSys.m_GeneratorBranch.m_ToGenerator2.m_IsShowError = true;
                }
            }
            return IsSuccess;
        }

        /// <summary>
        /// 热机单元机配管长度是否已输入
        /// </summary>
        /// <param name="Dev">连接设备</param>
        /// <returns>配管系统是否已全部输入</returns>
        private static bool CheckHWPipingLengthIsInputed(BaseConnDev Dev)
        {
            // Recursive variant keyed on device type. It descends into the downstream devices
            // first and then checks this device's own pipes, marking zero-length ones. SanTong and
            // any unlisted type end the descent.
            bool IsSuccess = true;

            switch (Dev.m_DevType)
            {
                case DevType.MainPipe:

                    P_MainPipe mainpipe = Dev as P_MainPipe;

                    // The main pipe's downstream tree is visited before the main pipe's own length
                    // is tested.
                    IsSuccess = CheckHWPipingLengthIsInputed(mainpipe.m_Pipe.m_NextDev);

                    if (mainpipe.m_Pipe.m_douLength.CalcValue == 0)
                    {
                        IsSuccess = false;
                        mainpipe.m_Pipe.m_IsShowError = true;
                    }
                    break;

                case DevType.BranchA:
                case DevType.BranchY:
                    BranchY branchY = Dev as BranchY;

                    IsSuccess = CheckHWPipingLengthIsInputed(branchY.m_Pipe1.m_NextDev);
                    IsSuccess = CheckHWPipingLengthIsInputed(branchY.m_Pipe2.m_NextDev);

                    if (branchY.m_Pipe1.m_douLength.CalcValue == 0)
                    {
                        IsSuccess = false;
                        branchY.m_Pipe1.m_IsShowError = true;
                    }
                    if (branchY.m_Pipe2.m_douLength.CalcValue == 0)
                    {
                        IsSuccess = false;
                        branchY.m_Pipe2.m_IsShowError = true;
                    }
                    break;
                case DevType.GeneratorBranch:

                    BranchGenerator BranchGenerator = Dev as BranchGenerator;

                    IsSuccess = CheckHWPipingLengthIsInputed(BranchGenerator.m_ToGenerator1.m_NextDev);
                    IsSuccess = CheckHWPipingLengthIsInputed(BranchGenerator.m_ToGenerator2.m_NextDev);
                    //热机之间连接管道
                    if (BranchGenerator.m_ToOutdoorUnit.m_NextDev != null)
                    {
                        if (BranchGenerator.m_ToOutdoorUnit.m_douLength.CalcValue == 0)
                        {
                            IsSuccess = false;
                            BranchGenerator.m_ToOutdoorUnit.m_IsShowError = true;
                        }

                    }
                    if (BranchGenerator.m_ToGenerator1.m_douLength.CalcValue == 0)
                    {
                        IsSuccess = false;
                        BranchGenerator.m_ToGenerator1.m_IsShowError = true;
                    }
                    if (BranchGenerator.m_ToGenerator2.m_douLength.CalcValue == 0)
                    {
                        IsSuccess = false;
                        BranchGenerator.m_ToGenerator2.m_IsShowError = true;
                    }
                    break;
                case DevType.Generator:

                    P_Generator generator = Dev as P_Generator;

                    IsSuccess = CheckHWPipingLengthIsInputed(generator.m_WaterPipe.m_NextDev);
                    //热机之间连接管道
                    if (generator.m_ToOutdoorUnit.m_NextDev != null)
                    {
                        if (generator.m_ToOutdoorUnit.m_douLength.CalcValue == 0)
                        {
                            IsSuccess = false;
                            generator.m_ToOutdoorUnit.m_IsShowError = true;
                        }

                    }
                    if (generator.m_WaterPipe.m_douLength.CalcValue == 0)
                    {
                        IsSuccess = false;
                        generator.m_WaterPipe.m_IsShowError = true;
                    }
                    break;

                case DevType.SanTong:
                    SanTong sanTong = Dev as SanTong;

                    if (sanTong.m_WaterPipe1.m_douLength.CalcValue == 0)
                    {
                        IsSuccess = false;
                        sanTong.m_WaterPipe1.m_IsShowError = true;
                    }
                    if (sanTong.m_WaterPipe2.m_douLength.CalcValue == 0)
                    {
                        IsSuccess = false;
                        sanTong.m_WaterPipe2.m_IsShowError = true;
                    }
                    break;
                default:
                    break;
            }

            return IsSuccess;
        }

        #endregion

        #region 分支机“冷媒配管分支”阀使用正确性校核
        /// <summary>
        /// 分支机“冷媒配管分支”阀使用正确性校核
        /// </summary>
        /// <param name="PipingSys">待校核的管道系统</param>
        /// <returns>分支管路校核</returns>
        public bool CheckBranchAndVariable(HeatWater_GeneratorPipingSys PipingSys)
        {
            // Runs the diameter check, records its item on the system and returns its pass flag.
            // The system's earlier items are not cleared here.
            PipingCheckItem cp = CheckBranchAndVariableFinish(PipingSys);

            PipingHelper.AddCheckItem(PipingSys, cp, false);

            return cp.m_IsSuccess;
        }

        /// <summary>
        /// 分支机“冷媒配管分支”阀使用正确性校核
        /// </summary>
        /// <param name="PipingSys">待校核的管道系统</param>
        /// <returns>分支管路校核</returns>
        public PipingCheckItem CheckBranchAndVariableFinish(HeatWater_GeneratorPipingSys PipingSys)
        {
            // Starts from the main pipe. If its upstream device is a branch, that branch's outlets
            // are checked first. Only when those pass is the downstream tree from the main pipe
            // walked. Any exception is logged and the item built so far is returned.
            PipingCheckItem cp = new PipingCheckItem();
            List<BasePipe> ltPipes = new List<BasePipe>();
            try
            {
                // When the upstream device is not a BaseBranch, cp stays the fresh item and the
                // downstream walk decides the result.
                if (PipingSys.m_OutdoorPipingSys.m_MainPipe.m_UpstreamDev is BaseBranch)
                {
                    BaseBranch Dev = PipingSys.m_OutdoorPipingSys.m_MainPipe.m_UpstreamDev as BaseBranch;

                    cp = BranchPipeCheck(Dev);

                }
                // Gating on the first result means only the first mismatch found is reported.
                // Later branches are not examined once one fails.
                if (cp.m_IsSuccess)
                {
                    cp = BranchTotalPipeCheck(PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe);
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return cp;
        }

        /// <summary>
        /// 分支主管路校核
        /// </summary>
        /// <param name="Pipe">管道</param>
        /// <returns>分支管路上的分支主管路校核</returns>
        private PipingCheckItem BranchTotalPipeCheck(CuPipe Pipe)
        {
            // Checks the branch at the end of the given pipe against that pipe's diameters. On a
            // match, it continues into the branch's outlets through BranchPipeCheck. The mutual
            // recursion walks the tree depth-first and stops at the first mismatch.
            DBPipingBranchHelper dbHelper = DBPipingBranchHelper.GetInstance();
            PipingCheckItem cp = new PipingCheckItem();
            List<BasePipe> ltPipes = new List<BasePipe>();


            // Reading m_DevType requires Pipe.m_NextDev to be non-null. A null device throws, and
            // the exception surfaces in the caller's catch.
            switch (Pipe.m_NextDev.m_DevType)
            {
                case DevType.GeneratorBranch:

                    BranchGenerator BranchGeneratorLeft = Pipe.m_NextDev as BranchGenerator;

                    BranchDiameter BranchGeneratorLeftDiameter = dbHelper.GetBranchDiameter(BranchGeneratorLeft.m_strModel);

                    // The generator branch's total spec is compared with a combined pipe: the
                    // high-gas size comes from the branch's outdoor-unit side, and the low-gas and
                    // liquid sizes come from the incoming pipe.
                    CuPipe tempPipeLeft = new CuPipe()
                    {
                        m_douGaseHigh = BranchGeneratorLeft.m_ToOutdoorUnit.m_douGaseHigh,
                        m_douGaseLow = Pipe.m_douGaseLow,
                        m_douLiquid = Pipe.m_douLiquid
                    };

                    if (!CheckBranchDiaAndVariableIsMatch(BranchGeneratorLeft.m_branchTotal, tempPipeLeft))
                    {
                        ltPipes.Add(Pipe);
                        cp.m_IsSuccess = false;
                        // The P30001 arguments list the branch and pipe names twice, then the
                        // expected low-gas, high-gas and liquid diameter strings from the database
                        // record for the branch model.
                        cp.AddPipingTip(MesType.Warn, "P30001", ltPipes, new object[] {
                                BranchGeneratorLeft.m_DevName, Pipe.m_DevName,
                                BranchGeneratorLeft.m_DevName, Pipe.m_DevName,
                                BranchGeneratorLeftDiameter.BranchTotal.String_Gas_Low,
                                BranchGeneratorLeftDiameter.BranchTotal.String_Gas_High,
                                BranchGeneratorLeftDiameter.BranchTotal.String_Liquid
                            });
                    }
                    else
                    {
                        // A static type of BranchGenerator selects the BranchGenerator overload.
                        // That overload checks both generator outlets but does not recurse
                        // further.
                        cp = BranchPipeCheck(BranchGeneratorLeft);
                    }

                    break;

                case DevType.BranchA:
                case DevType.BranchY:

                    BaseBranch Branch = Pipe.m_NextDev as BaseBranch;

                    BranchDiameter BranchDiameter = dbHelper.GetBranchDiameter(Branch.m_strModel);

                    if (!CheckBranchDiaAndVariableIsMatch(Branch.m_branchTotal, Pipe))
                    {
                        ltPipes.Add(Pipe);
                        cp.m_IsSuccess = false;
                        cp.AddPipingTip(MesType.Warn, "P30001", ltPipes, new object[] {
                                Branch.m_DevName, Pipe.m_DevName,
                                Branch.m_DevName, Pipe.m_DevName,
                                BranchDiameter.BranchTotal.String_Gas_Low,
                                BranchDiameter.BranchTotal.String_Gas_High,
                                BranchDiameter.BranchTotal.String_Liquid
                            });
                    }
                    else
                    {
                        cp = BranchPipeCheck(Branch);

                    }

                    break;

                // These device types are not checked, so the fresh item is returned and the walk
                // on this path ends as if it had passed.
                case DevType.BranchT4:
                    break;
                case DevType.BranchT8:
                    break;
                case DevType.BranchYCombinedKIT:
                    break;
                case DevType.ModeCvert1:
                    break;
                case DevType.ModeCvert2:
                    break;
                case DevType.ModeCvert4:
                    break;
                case DevType.ModeCvert8:
                    break;
                case DevType.BranchYCombined:
                    break;

                default:
                    break;
            }

            return cp;
        }
        #endregion

        #region 分支管路校核
        /// <summary>
        /// 分支管路校核
        /// </summary>
        /// <param name="Branch">分支管路</param>
        /// <returns>分支管路的所有分支校核</returns>
        private PipingCheckItem BranchPipeCheck(BaseBranch Branch)
        {
            // For BranchY or BranchA, checks the first outlet against the branch's W spec and the
            // second against its Z spec, recursing down each outlet that matches. Other branch
            // types return a fresh item.
            DBPipingBranchHelper dbHelper = DBPipingBranchHelper.GetInstance();
            BranchDiameter BranchDiameter = dbHelper.GetBranchDiameter(Branch.m_strModel);
            PipingCheckItem cp = new PipingCheckItem();
            List<BasePipe> ltPipes = new List<BasePipe>();

            switch (Branch.m_DevType)
            {
                case DevType.BranchY:
                case DevType.BranchA:
                    BranchY BranchY = Branch as BranchY;
                    if (!CheckBranchDiaAndVariableIsMatch(BranchY.m_Branch_W, BranchY.m_Pipe1))
                    {
                        ltPipes.Add(BranchY.m_Pipe1);
                        cp.m_IsSuccess = false;
                        cp.AddPipingTip(MesType.Warn, "P30001", ltPipes, new object[] {
                                BranchY.m_DevName, BranchY.m_Pipe1.m_DevName,
                                BranchY.m_DevName, BranchY.m_Pipe1.m_DevName,
                                BranchDiameter.Branch_W.String_Gas_Low,
                                BranchDiameter.Branch_W.String_Gas_High,
                                BranchDiameter.Branch_W.String_Liquid
                            });
                    }
                    else
                    {
                        // On a match, the walk continues from the first outlet. Its result
                        // replaces cp, so a failure deeper in that subtree also stops the second
                        // outlet from being checked.
                        cp = BranchTotalPipeCheck(BranchY.m_Pipe1);
                    }

                    // The second outlet is examined only when everything under the first outlet
                    // passed, which keeps the report to a single P30001 tip.
                    if (cp.m_IsSuccess)
                    {
                        if (!CheckBranchDiaAndVariableIsMatch(BranchY.m_Branch_Z, BranchY.m_Pipe2))
                        {
                            ltPipes.Add(BranchY.m_Pipe2);
                            cp.m_IsSuccess = false;
                            cp.AddPipingTip(MesType.Warn, "P30001", ltPipes, new object[] {
                                BranchY.m_DevName, BranchY.m_Pipe2.m_DevName,
                                BranchY.m_DevName, BranchY.m_Pipe2.m_DevName,
                                BranchDiameter.Branch_Z.String_Gas_Low,
                                BranchDiameter.Branch_Z.String_Gas_High,
                                BranchDiameter.Branch_Z.String_Liquid
                            });
                        }
                        else
                        {
                            cp = BranchTotalPipeCheck(BranchY.m_Pipe2);
                        }
                    }
                    break;

                case DevType.BranchT4:
                    break;
                case DevType.BranchT8:
                    break;
                case DevType.BranchYCombinedKIT:
                    break;
                case DevType.BranchYCombined:
                    break;
                default:
                    break;
            }

            return cp;
        }
        /// <summary>
        /// Leaf check for a generator branch: the first generator pipe is checked against the W
        /// spec and the second against the Z spec. The second is tested only if the first matched.
        /// </summary>
        private PipingCheckItem BranchPipeCheck(BranchGenerator Branch)
        {
            DBPipingBranchHelper dbHelper = DBPipingBranchHelper.GetInstance();
            BranchDiameter BranchDiameter = dbHelper.GetBranchDiameter(Branch.m_strModel);
            PipingCheckItem cp = new PipingCheckItem();
            List<BasePipe> ltPipes = new List<BasePipe>();

            BranchGenerator BranchGenerator = Branch;
            if (!CheckBranchDiaAndVariableIsMatch(BranchGenerator.m_Branch_W, BranchGenerator.m_ToGenerator1))
            {
                ltPipes.Add(BranchGenerator.m_ToGenerator1);
                cp.m_IsSuccess = false;
                cp.AddPipingTip(MesType.Warn, "P30001", ltPipes, new object[] {
                        BranchGenerator.m_DevName, BranchGenerator.m_ToGenerator1.m_DevName,
                        BranchGenerator.m_DevName, BranchGenerator.m_ToGenerator1.m_DevName,
                        BranchDiameter.Branch_W.String_Gas_Low,
                        BranchDiameter.Branch_W.String_Gas_High,
                        BranchDiameter.Branch_W.String_Liquid
                    });
            }

            if (cp.m_IsSuccess)
            {
                if (!CheckBranchDiaAndVariableIsMatch(BranchGenerator.m_Branch_Z, BranchGenerator.m_ToGenerator2))
                {
                    ltPipes.Add(BranchGenerator.m_ToGenerator2);
                    cp.m_IsSuccess = false;
                    cp.AddPipingTip(MesType.Warn, "P30001", ltPipes, new object[] {
                        BranchGenerator.m_DevName, BranchGenerator.m_ToGenerator2.m_DevName,
                        BranchGenerator.m_DevName, BranchGenerator.m_ToGenerator2.m_DevName,
                        BranchDiameter.Branch_Z.String_Gas_Low,
                        BranchDiameter.Branch_Z.String_Gas_High,
                        BranchDiameter.Branch_Z.String_Liquid
                    });
                }
            }

            return cp;
        }
        #endregion

        #region 检查分支管道管径和可变管径是否匹配方法
        /// <summary>
        /// 检查分支管道管径和可变管径是否匹配方法
        /// </summary>
        /// <param name="Branch">分支</param>
        /// <param name="Pipe">管道</param>
        /// <returns></returns>
        private bool CheckBranchDiaAndVariableIsMatch(BranchPipe Branch, CuPipe Pipe)
        {
            // When the calculation setting is NS_RE, diameter matching is skipped and every branch
            // counts as matching.
            if (ProjectContainerHelpr.GetInstance().GetCalcSetting().m_DiaSet == RE_Set.NS_RE)
            {
                return true;
            }
            bool Success1 = true;
            bool Success2 = true;
            bool Success3 = true;
            // Each of the three sizes passes outright when the branch's spec and the pipe agree. A
            // differing size passes only through the branch's variable-pipe entry for that size.
            // For example, a branch side of 10 with a pipe of 12 needs an entry mapping 10 to 12;
            // an entry mapping 10 to 16 fails.
            if (Branch.m_Pipe.m_douLiquid.Value != Pipe.m_douLiquid.Value)
            {
                Success1 = CheckVariableIsMatch(Branch.m_varPipe_L, Branch.m_Pipe.m_douLiquid, Pipe.m_douLiquid);
            }
            if (Branch.m_Pipe.m_douGaseLow.Value != Pipe.m_douGaseLow.Value)
            {
                Success2 = CheckVariableIsMatch(Branch.m_varPipe_GL, Branch.m_Pipe.m_douGaseLow, Pipe.m_douGaseLow);
            }
            if (Branch.m_Pipe.m_douGaseHigh.Value != Pipe.m_douGaseHigh.Value)
            {
                Success3 = CheckVariableIsMatch(Branch.m_varPipe_GH, Branch.m_Pipe.m_douGaseHigh, Pipe.m_douGaseHigh);
            }
            return Success1 && Success2 && Success3;
        }

        /// <summary>
        /// Both ends of the variable-pipe entry must match exactly: its branch side must equal the
        /// branch's spec size and its pipe side the actual pipe size.
        /// </summary>
        private bool CheckVariableIsMatch(VariablePipe VarPipe, PipeDimension branch, PipeDimension pipe)
        {
            return VarPipe.BranchSide.Value == branch.Value && VarPipe.PipeSide.Value == pipe.Value;
        }
        #endregion

        #region Report
        /// <summary>
        /// Builds one report row per indoor unit with its actual and equivalent lengths from the
        /// first outdoor unit, the first branch and the nearest branch, all in display units, plus
        /// its height relative to the outdoor unit.
        /// </summary>
        public List<IndoorUnitPipingInformation> GetIndoorUnitPipingInformation(HeatWater_GeneratorPipingSys PipingSys)
        {
            Dictionary<Guid, IndoorUnitPipingInformation> indoorUnitPipings = new Dictionary<Guid, IndoorUnitPipingInformation>();

            foreach (SystemIDU idu in PipingSys.m_IndoorPipingSys.m_SysIDU)
            {
                // Rows are keyed by m_GuidSelf, so indoor units sharing a guid end up as one row
                // holding the values of the last one visited.
                indoorUnitPipings[idu.m_GuidSelf] = new IndoorUnitPipingInformation();

                indoorUnitPipings[idu.m_GuidSelf].IDU_Guid = idu.m_GuidSelf;
                indoorUnitPipings[idu.m_GuidSelf].m_Name = idu.m_IDUName;
                indoorUnitPipings[idu.m_GuidSelf].m_Model = idu.m_IDUInfo.m_strModelCustomer;
                indoorUnitPipings[idu.m_GuidSelf].m_ActLengthFromFirstODU = PipingSys.CalcIDUToODUActualLength(idu).UIValue;
                indoorUnitPipings[idu.m_GuidSelf].m_EqtLengthFromFirstODU = PipingSys.CalcIDUToODUEquiveLength(idu).UIValue;
                indoorUnitPipings[idu.m_GuidSelf].m_ActLengthFromFirstBranch = PipingSys.CalcIDUToFirstBranchActualLength(idu).UIValue;
                indoorUnitPipings[idu.m_GuidSelf].m_EqtLengthFromFirstBranch = PipingSys.CalcIDUToFirstBranchEquiveLength(idu).UIValue;
                indoorUnitPipings[idu.m_GuidSelf].m_ActLengthFromNearestBranch = PipingSys.CalcIDUToNearestBranchActualLength(idu).UIValue;
                indoorUnitPipings[idu.m_GuidSelf].m_EqtLengthFromNearestBranch = PipingSys.CalcIDUToNearestBranchEquiveLength(idu).UIValue;

                // A negative fall fills the "upper than outdoor unit" column and puts "/" in the
                // other. Zero or positive fills the "lower" column. For example, -5 goes to upper
                // and 3 goes to lower.
                if (idu.m_IDUDgnContext.m_douFailToODU.CalcValue < 0)
                {
                    indoorUnitPipings[idu.m_GuidSelf].m_UpperThanODU = idu.m_IDUDgnContext.m_douFailToODU.UIValue.ToString();
                    indoorUnitPipings[idu.m_GuidSelf].m_LowerThanODU = "/";
                }
                else
                {
                    indoorUnitPipings[idu.m_GuidSelf].m_UpperThanODU = "/";
                    indoorUnitPipings[idu.m_GuidSelf].m_LowerThanODU = idu.m_IDUDgnContext.m_douFailToODU.UIValue.ToString();
                }
            }
            return indoorUnitPipings.Values.ToList();
        }
        #endregion
    }
}
