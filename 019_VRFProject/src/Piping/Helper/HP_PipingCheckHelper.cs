/*
 * Validates a heat-pump piping system against limits on length, height difference, capacity,
 * connection order and pipe diameter, and records each result as a PipingCheckItem carrying a
 * message code and the pipes or devices to highlight. The entry points run the individual checks:
 * PipeSysCheck, UmatchPipeSysCheck, CheckSafetyOfRefrigerant and CheckBranchAndVariable. They
 * register the resulting items through PipingHelper.AddCheckItem and, except
 * CheckBranchAndVariable, clear the system's earlier items first. All but CheckBranchAndVariable
 * judge success by whether the system's tip list is empty. Instance checks read their limits from
 * the static CheckHelper, which is set only when GetInstance first builds the singleton. Static
 * connection and branch helpers instead write messages straight into the system's m_Mes or set
 * m_IsShowError flags on pipes, and the report region turns per-IDU lengths into display rows.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VRFDataBase;
using VRFModel.Piping;
using VRFModel.Piping.PipeDevice;
using VRFModel.Enum;
using VRFProject.Piping.Enum;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingSys;
using VRFModel.OutdoorUnit;
using VRFProject;
using VRFProject.IndoorUnit;
using VRFCommon;
using VRFCommon.Units;
using VRFProject.Report;
using VRFProject.Piping.PipingComponent.Device;

#endregion

namespace VRFProject.Piping.Helper
{
    [Serializable]
    public class HP_PipingCheckHelper
    {

        #region Private Members
        /// <summary>
        /// Limit source shared by all instance checks, assigned in GetInstance together with
        /// Instance. The constructor is private, so GetInstance is the only way to obtain an
        /// instance, which means this field is set before any instance check can run.
        /// </summary>
        private static DBPipingCheckHelper CheckHelper;
        /// <summary>
        /// Lazily created single instance handed out by GetInstance.
        /// </summary>
        private static HP_PipingCheckHelper Instance;
        #endregion

        #region Instance

        /// <summary>
        /// Private so that callers must go through GetInstance, where CheckHelper is filled in.
        /// </summary>
        private HP_PipingCheckHelper()
        {
        }

        /// <summary>
        /// On the first call both statics are filled; every later call returns the stored object
        /// without touching CheckHelper again.
        /// </summary>
        public static HP_PipingCheckHelper GetInstance()
        {
            if (Instance == null)
            {
                Instance = new HP_PipingCheckHelper();
                CheckHelper = DBPipingCheckHelper.GetInstance();
            }
            return Instance;
        }

        #endregion

        #region Method_Check

        public bool UmatchPipeSysCheck(HeatPumpPipingSys PipingSys)
        {
            #region Task
            // The whole block runs on a pool thread and the caller blocks on .Result, so the
            // method is synchronous for its caller; the awaits inside resume on pool threads, not
            // on the caller's context.
            bool bResult = Task.Run(async () =>
            {
                // Both checks are started before either is awaited, so they can run at the same
                // time.
                Task<PipingCheckItem> Check_Task1 = Task.Run(() => { return CheckUmatchLength(PipingSys); });
                Task<PipingCheckItem> Check_Task2 = Task.Run(() => { return CheckUmatchFallHeight(PipingSys); });
                PipingCheckItem CheckItem1 = await Check_Task1;
                PipingCheckItem CheckItem2 = await Check_Task2;
                // Clearing comes after both awaits, so the system's old items stay in place while
                // the checks run and are replaced in one step.
                PipingSys.CheckItemsClear();
                PipingHelper.AddCheckItem(PipingSys, CheckItem1, false);
                PipingHelper.AddCheckItem(PipingSys, CheckItem2, false);
                // The result is taken from the system's tip list after the items are added, not
                // from the two items' m_IsSuccess flags.
                if (PipingSys.m_Mes.m_Tips.Count > 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }).Result;
            #endregion
            return bResult;
        }

        /// <summary>
        /// General check for a heat-pump system: starts fourteen checks in parallel and awaits them
        /// all. It then clears the system's items and adds the results in a fixed order, returning
        /// true only when no tip is recorded afterwards.
        /// </summary>
        public bool PipeSysCheck(HeatPumpPipingSys PipingSys)
        {
            #region Task
            bool bResult = Task.Run(async () =>
            {
                // The factor 1 passed here differs from the factor 2 that
                // CheckFirstBranch_FarestIDU passes to the same method for some system types.
                Task<PipingCheckItem> Check_Task1 = Task.Run(() => { return CheckTotalLength(PipingSys, 1); });
                Task<PipingCheckItem> Check_Task2 = Task.Run(() => { return CheckODU_FarestIDU_Actual(PipingSys); });
                Task<PipingCheckItem> Check_Task3 = Task.Run(() => { return CheckODU_FarestIDU_Equival(PipingSys); });
                // For some system types CheckFirstBranch_FarestIDU itself calls CheckTotalLength
                // and the two lower-40 checks, so those path computations run again inside this
                // task.
                Task<PipingCheckItem> Check_Task4 = Task.Run(() => { return CheckFirstBranch_FarestIDU(PipingSys); });
                Task<PipingCheckItem> Check_Task5 = Task.Run(() => { return CheckFarestIDU_NearestIDU_From_FirstBranch(PipingSys); });
                Task<PipingCheckItem> Check_Task6 = Task.Run(() => { return CheckODU_IDU_Above_Fall(PipingSys); });
                Task<PipingCheckItem> Check_Task7 = Task.Run(() => { return CheckODU_IDU_Below_Fall(PipingSys); });
                Task<PipingCheckItem> Check_Task8 = Task.Run(() => { return CheckIDUs_Fall(PipingSys); });
                Task<PipingCheckItem> Check_Task9 = Task.Run(() => { return CheckMainPipeLength(PipingSys); });
                // Tasks 10 and 11 return one item per pipe or per outdoor unit; only the item with
                // the largest actual value from each list is registered below.
                Task<List<PipingCheckItem>> Check_Task10 = Task.Run(() => { return CheckIDU_NearestBranch(PipingSys); });
                Task<List<PipingCheckItem>> Check_Task11 = Task.Run(() => { return PipingHelper.CheckODU_to_LengthestODU_Over_Limit(PipingSys.m_OutdoorPipingSys); });
                Task<PipingCheckItem> Check_Task12 = Task.Run(() => { return Check_IDULength_Over_IDUFall(PipingSys); });
                Task<PipingCheckItem> Check_Task31 = Task.Run(() => { return Check_AHUKIT_To_AHU_Length(PipingSys); });
                Task<PipingCheckItem> Check_Task32 = Task.Run(() => { return Check_AHUKIT_DiffLengthBetweenGasLiquid(PipingSys); });

                // The checks already run concurrently; this sequence only decides when each
                // finished result is read, not when it is computed.
                PipingCheckItem CheckItem1 = await Check_Task1;
                PipingCheckItem CheckItem2 = await Check_Task2;
                PipingCheckItem CheckItem3 = await Check_Task3;
                PipingCheckItem CheckItem4 = await Check_Task4;
                PipingCheckItem CheckItem5 = await Check_Task5;
                PipingCheckItem CheckItem6 = await Check_Task6;
                PipingCheckItem CheckItem7 = await Check_Task7;
                PipingCheckItem CheckItem8 = await Check_Task8;
                PipingCheckItem CheckItem9 = await Check_Task9;
                List<PipingCheckItem> CheckItem10 = await Check_Task10;
                List<PipingCheckItem> CheckItem11 = await Check_Task11;
                PipingCheckItem CheckItem12 = await Check_Task12;
                PipingCheckItem CheckItem31 = await Check_Task31;
                PipingCheckItem CheckItem32 = await Check_Task32;

                // Items are added only after every check has returned, so AddCheckItem is called
                // sequentially in a fixed order.
                PipingSys.CheckItemsClear();
                PipingHelper.AddCheckItem(PipingSys, CheckItem1, false);
                PipingHelper.AddCheckItem(PipingSys, CheckItem2, false);
                PipingHelper.AddCheckItem(PipingSys, CheckItem3, false);
                PipingHelper.AddCheckItem(PipingSys, CheckItem4, false);
                PipingHelper.AddCheckItem(PipingSys, CheckItem5, false);
                PipingHelper.AddCheckItem(PipingSys, CheckItem6, false);
                PipingHelper.AddCheckItem(PipingSys, CheckItem7, false);
                PipingHelper.AddCheckItem(PipingSys, CheckItem8, false);
                // The main-pipe item is registered only for HP_B systems, matching
                // CheckMainPipeLength, which marks failures only for HP_B.
                if (PipingSys.m_OutdoorPipingSys.m_PipingSysType == PipingSysType.HP_B)
                {
                    PipingHelper.AddCheckItem(PipingSys, CheckItem9, false);
                }
                // An empty list adds nothing, so a system with no IDU connecting pipes contributes
                // no IDU_NearestBranch item.
                if (CheckItem10.Count > 0)
                {
                    // Actual values are compared through their UIValue text converted back to
                    // double, so the pick follows displayed values. Example: actuals 3, 7 and 7
                    // give a maximum of 7, and FirstOrDefault returns the first of the two items
                    // with 7.
                    double MaxActualLegth = CheckItem10.Max(item => Convert.ToDouble(item.m_Actual.UIValue.ToString()));

                    PipingCheckItem Item = CheckItem10.FirstOrDefault(item => Convert.ToDouble(item.m_Actual.UIValue.ToString()) == MaxActualLegth);
                    PipingHelper.AddCheckItem(PipingSys, Item, false);
                }
                // Same maximum selection for the per-outdoor-unit items returned by
                // PipingHelper.CheckODU_to_LengthestODU_Over_Limit.
                if (CheckItem11.Count > 0)
                {
                    double MaxActualLegth = CheckItem11.Max(item => Convert.ToDouble(item.m_Actual.UIValue.ToString()));

                    PipingCheckItem Item = CheckItem11.FirstOrDefault(item => Convert.ToDouble(item.m_Actual.UIValue.ToString()) == MaxActualLegth);
                    PipingHelper.AddCheckItem(PipingSys, Item, false);
                }
                PipingHelper.AddCheckItem(PipingSys, CheckItem12, false);
                PipingHelper.AddCheckItem(PipingSys, CheckItem31, false);
                PipingHelper.AddCheckItem(PipingSys, CheckItem32, false);
                // As in UmatchPipeSysCheck, the return is true exactly when the tip list is empty
                // after all items are added.
                if (PipingSys.m_Mes.m_Tips.Count > 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }).Result;
            #endregion
            return bResult;
        }

        /// <summary>
        /// Runs only the refrigerant safety check from AreaMinRefrigerantHelper; the new item is
        /// registered only when it failed.
        /// </summary>
        public bool CheckSafetyOfRefrigerant(HeatPumpPipingSys PipingSys)
        {
            #region Task
            AreaMinRefrigerantHelper AreaMinRffcHelper = AreaMinRefrigerantHelper.GetInstance();

            // Cleared before the check runs, so items from an earlier PipeSysCheck are removed
            // even when this check passes.
            PipingSys.CheckItemsClear();
            PipingCheckItem Item = AreaMinRffcHelper.CheckSafetyOfRefrigerant(PipingSys);

            if (Item.m_IsSuccess == false)
            {
                PipingHelper.AddCheckItem(PipingSys, Item, false);
            }

            if (PipingSys.m_Mes.m_Tips.Count > 0)
            {
                return false;
            }
            else
            {
                return true;
            }
            #endregion
        }

        /// <summary>
        /// Compares the main pipe length with the piping length limit that DBPipingCheckHelper
        /// gives for the Umatch unit's limit group, capacity switch and unit system. Only the main
        /// pipe is measured, but on failure every outdoor and indoor pipe is attached to the P10000
        /// tip.
        /// </summary>
        public PipingCheckItem CheckUmatchLength(HeatPumpPipingSys PipingSys)
        {
            // Created before the try so that a logged exception still returns an item to the
            // caller.
            PipingCheckItem CheckItem = new PipingCheckItem();
            try
            {
                // The as cast yields null when the system's unit is not a UmatchODU; the limit
                // lookup below then throws inside the try, the exception is logged and the item is
                // returned without a limit.
                UmatchODU LocalUmatchODU = PipingSys.m_OutdoorPipingSys.m_SysODU as UmatchODU;

                double dObjVal = 0;
                Length LimitValue;
                Length ObjValue;

                ObjValue = PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLength;
                dObjVal = ObjValue.CalcValue;

                CheckItem.m_CheckType = PipingCheckItemType.TotalActualLength;
                CheckItem.m_Limit = CheckHelper.GetUmatchPipingLimitValue(LocalUmatchODU.m_PipingLimitGroup, LocalUmatchODU.m_CapSwitch, LocalUmatchODU.IsMetric).m_PipingLength;
                CheckItem.m_Actual = new Length() { CalcValue = dObjVal };

                LimitValue = CheckItem.m_Limit;
                // Strictly greater fails, so a length equal to the limit passes. Example: limit 30
                // with a main pipe of 30.5 fails, while 30 passes.
                if (LimitValue.CalcValue < dObjVal)
                {
                    CheckItem.m_IsSuccess = false;
                    List<BasePipe> LtPipes = new List<BasePipe>();
                    // The foreach with a CuPipe loop variable casts each element, so an element of
                    // another type throws and the check ends in the catch block with a logged
                    // error.
                    foreach (CuPipe cp in PipingSys.m_OutdoorPipingSys.GetAllPipes())
                    {
                        LtPipes.Add(cp);
                    }
                    foreach (CuPipe cp in PipingSys.m_IndoorPipingSys.GetAllPipes())
                    {
                        LtPipes.Add(cp);
                    }
                    CheckItem.AddPipingTip(MesType.Error, "P10000", LtPipes, LimitValue.UIValue, UnitsSetting.LengthUnit, CheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged and swallowed; the caller still receives the item with
                // whatever fields were set before the throw.
                VRFHelper.Logger.Log(LogType.Error, e);
            }
            return CheckItem;
        }

        /// <summary>
        /// Takes the larger absolute height difference above and below the Umatch outdoor unit and
        /// compares it with the fall-height limit for the same limit group, capacity switch and
        /// unit system.
        /// </summary>
        public PipingCheckItem CheckUmatchFallHeight(HeatPumpPipingSys PipingSys)
        {
            PipingCheckItem CheckItem = new PipingCheckItem();
            UmatchODU LocalUmatchODU = PipingSys.m_OutdoorPipingSys.m_SysODU as UmatchODU;
            // One list collects devices from both the above and below searches, so the tip
            // highlights devices from both directions.
            List<BaseConnDev> LtDevices = new List<BaseConnDev>();

            try
            {
                double dObjValAbove = PipingSys.m_IndoorPipingSys.MaxFall_IDU_ODU_Above(LtDevices);
                double dObjValBlwo = PipingSys.m_IndoorPipingSys.MaxFall_IDU_ODU_Below(LtDevices);

                CheckItem.m_CheckType = PipingCheckItemType.ODU_IDU_Above_Fall;
                CheckItem.m_Limit = CheckHelper.GetUmatchPipingLimitValue(LocalUmatchODU.m_PipingLimitGroup, LocalUmatchODU.m_CapSwitch, LocalUmatchODU.IsMetric).m_FallHeight;
                // Absolute values make both directions comparable. Example: an above value of 8
                // and a below value of -12 give an actual of 12.
                CheckItem.m_Actual = new Length()
                {
                    CalcValue = Math.Max(Math.Abs(dObjValAbove), Math.Abs(dObjValBlwo))
                };
                // This comparison uses UIValue, the display value, whereas CheckUmatchLength
                // compares CalcValue.
                if (CheckItem.m_Limit.UIValue < CheckItem.m_Actual.UIValue)
                {
                    CheckItem.m_IsSuccess = false;
                    CheckItem.AddPipingTip(MesType.Error, "P10043", LtDevices, CheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit, CheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                }
            }
            catch (Exception e)
            {
                VRFHelper.Logger.Log(LogType.Error, e);
            }
            return CheckItem;
        }

        /// <summary>
        /// Total actual length check: main pipe length plus the indoor total from the first branch.
        /// The sum is compared with the database limit, or with a limit picked from the first IDU's
        /// model when that IDU is Umatch_FC. facotr is handed on unchanged to
        /// CalcTotalLengthFromFirstBranch.
        /// </summary>
        public PipingCheckItem CheckTotalLength(HeatPumpPipingSys PipingSys, int facotr)
        {
            PipingCheckItem CheckItem = new PipingCheckItem();
            try
            {

                double dObjValOut = 0;
                double dObjValIn = 0;
                double dLimitVal = 0;
                Length LimitValue;
                Length ObjValue;

                ObjValue = PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLength;
                dObjValOut = ObjValue.CalcValue;

                dObjValIn = PipingSys.m_IndoorPipingSys.CalcTotalLengthFromFirstBranch(facotr);

                // The database limit is fetched even when the Umatch_FC branch below replaces it.
                dLimitVal = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.TotalActualLength, false);

                CheckItem.m_CheckType = PipingCheckItemType.TotalActualLength;

                //是否为HC 轻集水盘
                if (PipingSys.m_IndoorPipingSys.m_obIDU.Count > 0 && (PipingSys.m_IndoorPipingSys.m_obIDU[0].m_IDU.m_IDUInfo.m_IDUType == IDUType.Umatch_FC || PipingSys.m_IndoorPipingSys.m_obIDU[0].m_IDU.m_IDUInfo.m_IDUType == IDUType.Umatch_FC))
                {
                    // Only the first IDU in m_obIDU is inspected. The substring tests run in
                    // sequence and a later match overrides an earlier one, so a model containing
                    // both "24" and "48" ends with 50. A model with none of the substrings leaves
                    // m_Limit as the constructor set it.
                    if (PipingSys.m_IndoorPipingSys.m_obIDU[0].m_IDU.m_IDUInfo.m_strModel.Contains("18"))
                    {
                        CheckItem.m_Limit = new Length() { CalcValue = 20 };
                    }

                    if (PipingSys.m_IndoorPipingSys.m_obIDU[0].m_IDU.m_IDUInfo.m_strModel.Contains("24") || PipingSys.m_IndoorPipingSys.m_obIDU[0].m_IDU.m_IDUInfo.m_strModel.Contains("36"))
                    {
                        CheckItem.m_Limit = new Length() { CalcValue = 30 };
                    }
                    if (PipingSys.m_IndoorPipingSys.m_obIDU[0].m_IDU.m_IDUInfo.m_strModel.Contains("48") || PipingSys.m_IndoorPipingSys.m_obIDU[0].m_IDU.m_IDUInfo.m_strModel.Contains("60"))
                    {
                        CheckItem.m_Limit = new Length() { CalcValue = 50 };
                    }
                }
                else
                {
                    CheckItem.m_Limit = new Length() { CalcValue = dLimitVal };
                }

                // Example: a main pipe of 12 and an indoor total of 40 give an actual of 52, which
                // fails against a limit of 50.
                CheckItem.m_Actual = new Length() { CalcValue = dObjValOut + dObjValIn };

                LimitValue = CheckItem.m_Limit;
                // All outdoor and indoor pipes are highlighted on failure, since the total is not
                // attributed to a single run.
                if (LimitValue.CalcValue < dObjValOut + dObjValIn)
                {
                    CheckItem.m_IsSuccess = false;
                    List<BasePipe> LtPipes = new List<BasePipe>();
                    foreach (CuPipe cp in PipingSys.m_OutdoorPipingSys.GetAllPipes())
                    {
                        LtPipes.Add(cp);
                    }
                    foreach (CuPipe cp in PipingSys.m_IndoorPipingSys.GetAllPipes())
                    {
                        LtPipes.Add(cp);
                    }
                    CheckItem.AddPipingTip(MesType.Error, "P10000", LtPipes, LimitValue.UIValue, UnitsSetting.LengthUnit, CheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                }
            }
            catch (Exception e)
            {
                // Logged and swallowed as in the other checks; CheckFirstBranch_FarestIDU reads
                // m_IsSuccess of the returned item in that case too.
                VRFHelper.Logger.Log(LogType.Error, e);
            }
            return CheckItem;
        }

        /// <summary>
        /// Actual length from the outdoor unit to the farthest IDU: main pipe plus
        /// FirstBranchToFarestIDULength in mode 0. That call receives LtPipes by ref, and that list
        /// is what the tip highlights.
        /// </summary>
        public PipingCheckItem CheckODU_FarestIDU_Actual(HeatPumpPipingSys PipingSys)
        {
            PipingCheckItem CheckItem = new PipingCheckItem();
            List<BasePipe> LtPipes = new List<BasePipe>();
            try
            {

                double dObjValOut = 0;
                double dObjValIn = 0;
                double dLimitVal = 0;
                Length LimitValue;
                Length ObjValue;

                ObjValue = PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLength;
                dObjValOut = ObjValue.CalcValue;

                dObjValIn = PipingSys.m_IndoorPipingSys.FirstBranchToFarestIDULength(0, ref LtPipes);

                dLimitVal = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.ODU_FarestIDU_Actual, false);

                CheckItem.m_CheckType = PipingCheckItemType.ODU_FarestIDU_Actual;
                CheckItem.m_Limit = new Length() { CalcValue = dLimitVal };
                CheckItem.m_Actual = new Length() { CalcValue = dObjValOut + dObjValIn };

                LimitValue = CheckItem.m_Limit;
                // The main pipe is appended to the highlighted list only on failure, after the
                // indoor path pipes.
                if (dLimitVal < dObjValOut + dObjValIn)
                {
                    CheckItem.m_IsSuccess = false;
                    LtPipes.Add(PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe);
                    CheckItem.AddPipingTip(MesType.Error, "P10001", LtPipes, LimitValue.UIValue, UnitsSetting.LengthUnit, CheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                }
            }
            catch (Exception e)
            {
                VRFHelper.Logger.Log(LogType.Error, e);
            }
            return CheckItem;
        }

        /// <summary>
        /// Equivalent length adds 0.5 per elbow on the main pipe and uses mode 1 of
        /// FirstBranchToFarestIDULength for the indoor part. Example: a main pipe of 20 with 4
        /// elbows gives 20 + 2, plus an indoor equivalent of 30, for 52.
        /// </summary>
        public PipingCheckItem CheckODU_FarestIDU_Equival(HeatPumpPipingSys PipingSys)
        {
            PipingCheckItem CheckItem = new PipingCheckItem();
            List<BasePipe> LtPipes = new List<BasePipe>();
            try
            {

                double dObjValOut = 0;
                double dObjValOutE = 0;
                double dObjValIn = 0;
                double dLimitVal = 0;
                Length ObjValue;

                ObjValue = PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLength;
                dObjValOut = ObjValue.CalcValue;
                // m_iElbows is multiplied by a double, so an odd count keeps its half: 3 elbows
                // add 1.5.
                dObjValOutE = PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_iElbows * 0.5;

                dObjValIn = PipingSys.m_IndoorPipingSys.FirstBranchToFarestIDULength(1, ref LtPipes);

                dLimitVal = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.ODU_FarestIDU_Equival, false);

                LtPipes.Add(PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe);
                CheckItem.m_CheckType = PipingCheckItemType.ODU_FarestIDU_Equival;
                CheckItem.m_Limit = new Length() { CalcValue = dLimitVal };
                CheckItem.m_Actual = new Length() { CalcValue = dObjValOut + dObjValOutE + dObjValIn };

                if (dLimitVal < dObjValOut + dObjValIn + dObjValOutE)
                {
                    CheckItem.m_IsSuccess = false;
                    CheckItem.AddPipingTip(MesType.Error, "P10002", LtPipes, CheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit, CheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                }
            }
            catch (Exception e)
            {
                VRFHelper.Logger.Log(LogType.Error, e);
            }
            return CheckItem;
        }

        /// <summary>
        /// Length from the first branch to the farthest IDU, checked against a limit that is raised
        /// for some system types when the layout meets extra conditions.
        /// </summary>
        public PipingCheckItem CheckFirstBranch_FarestIDU(HeatPumpPipingSys PipingSys)
        {
            PipingCheckItem CheckItem = new PipingCheckItem();
            List<BasePipe> LtPipes = new List<BasePipe>();
            try
            {

                double dObjValIn = 0;
                double dLimitVal = 0;
                Length LimitValue;

                // The database limit is the default; the region below may replace it.
                dLimitVal = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.FirstBranch_FarestIDU, false);

                #region 外接会社向け先行発表-多様な配管の対応力
                // For HP_C_1 and HP_B the raised limit needs three conditions: CheckTotalLength
                // with factor 2 passing, every IDU connecting pipe at most 40, and farthest minus
                // nearest from the first branch at most 40. When all hold, HP_C_1 gets 120 and
                // HP_B gets 90.
                if (PipingSys.m_OutdoorPipingSys.m_PipingSysType == PipingSysType.HP_C_1 || PipingSys.m_OutdoorPipingSys.m_PipingSysType == PipingSysType.HP_B)
                {
                    // The && chain stops at the first false condition, so the later path
                    // computations run only when the earlier ones pass.
                    if (CheckTotalLength(PipingSys, 2).m_IsSuccess && CheckIDU_Branch_lower_40(PipingSys) && CheckFarestIDU_NearestIDU_From_FirstBranch_lower_40(PipingSys))
                    {
                        if (PipingSys.m_OutdoorPipingSys.m_PipingSysType == PipingSysType.HP_C_1)
                        {
                            dLimitVal = 120;
                        }
                        else if (PipingSys.m_OutdoorPipingSys.m_PipingSysType == PipingSysType.HP_B)
                        {
                            dLimitVal = 90;
                        }
                        else
                        {
                            dLimitVal = 40;
                        }
                    }
                }
                else if (PipingSys.m_OutdoorPipingSys.m_PipingSysType == PipingSysType.HP_C)
                {
                    if (CheckIDU_Branch_lower_40(PipingSys) && CheckFarestIDU_NearestIDU_From_FirstBranch_lower_40(PipingSys))
                    {
                        dLimitVal = 90;
                    }
                }
                #endregion

                // Mode 0, as in the actual length from the outdoor unit, but without adding the
                // main pipe.
                dObjValIn = PipingSys.m_IndoorPipingSys.FirstBranchToFarestIDULength(0, ref LtPipes);

                CheckItem.m_CheckType = PipingCheckItemType.FirstBranch_FarestIDU;
                CheckItem.m_Limit = new Length() { CalcValue = dLimitVal };
                CheckItem.m_Actual = new Length() { CalcValue = dObjValIn };

                LimitValue = CheckItem.m_Limit;
                // Example: an HP_C system meeting both 40 conditions has limit 90; a farthest path
                // of 95 fails and one of 90 passes.
                if (dLimitVal < dObjValIn)
                {
                    CheckItem.m_IsSuccess = false;
                    CheckItem.AddPipingTip(MesType.Error, "P10003", LtPipes, LimitValue.UIValue, UnitsSetting.LengthUnit, CheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                }
            }
            catch (Exception e)
            {
                VRFHelper.Logger.Log(LogType.Error, e);
            }
            return CheckItem;
        }

        /// <summary>
        /// Difference between the farthest and nearest IDU path lengths measured from the first
        /// branch. The item carries limit and actual values for every system type, but only HP_B
        /// systems can fail it.
        /// </summary>
        public PipingCheckItem CheckFarestIDU_NearestIDU_From_FirstBranch(HeatPumpPipingSys PipingSys)
        {
            PipingCheckItem CheckItem = new PipingCheckItem();
            List<BasePipe> LtPipes = new List<BasePipe>();
            try
            {

                double dLimitVal = 0;

                dLimitVal = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.FarestIDU_NearestIDU_From_FirstBranch, false);
                // Keyed by P_IDU with a list of path objects; the same dictionary feeds both
                // length lookups below.
                Dictionary<P_IDU, List<object>> LtOut = new Dictionary<P_IDU, List<object>>();
                PipingSys.m_IndoorPipingSys.GetFirstBranchToAllIDUTotalLength(LtOut);

                List<BasePipe> TempLtPipes1 = new List<BasePipe>();
                List<BasePipe> TempLtPipes2 = new List<BasePipe>();

                // The two calls differ only in their last argument, and each fills its own pipe
                // list so both paths can be highlighted together. Example: A = 60 and B = 15 give
                // C = 45.
                double A = PipingSys.m_IndoorPipingSys.GetFarthestOrNearestIDULength(LtOut, ref TempLtPipes1, 0, 1);
                double B = PipingSys.m_IndoorPipingSys.GetFarthestOrNearestIDULength(LtOut, ref TempLtPipes2, 0, 0);
                double C = A - B;

                CheckItem.m_CheckType = PipingCheckItemType.FarestIDU_NearestIDU_From_FirstBranch;
                CheckItem.m_Limit = new Length() { CalcValue = dLimitVal };
                CheckItem.m_Actual = new Length() { CalcValue = C };

                if (PipingSys.m_OutdoorPipingSys.m_PipingSysType == PipingSysType.HP_B)
                {
                    if (dLimitVal < C)
                    {
                        CheckItem.m_IsSuccess = false;
                        LtPipes.AddRange(TempLtPipes1);
                        LtPipes.AddRange(TempLtPipes2);
                        CheckItem.AddPipingTip(MesType.Error, "P10004", LtPipes, CheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit, CheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                    }
                }
            }
            catch (Exception e)
            {
                VRFHelper.Logger.Log(LogType.Error, e);
            }
            return CheckItem;
        }

        /// <summary>
        /// For every IDU, the pipe length from the outdoor unit must be at least the absolute
        /// height difference in the IDU's m_douFailToODU. That length is the main pipe plus the
        /// path pipes from the first branch. The first IDU that falls short produces a P10042 tip
        /// and stops the loop.
        /// </summary>
        public PipingCheckItem Check_IDULength_Over_IDUFall(HeatPumpPipingSys PipingSys)
        {
            PipingCheckItem CheckItem = new PipingCheckItem();
            try
            {
                // Main pipe length; CalcPipeLength starts every IDU's sum from it.
                double dLemitValue = PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLength.CalcValue;

                Dictionary<P_IDU, List<object>> LtOut = new Dictionary<P_IDU, List<object>>();
                PipingSys.m_IndoorPipingSys.GetFirstBranchToAllIDUTotalLength(LtOut);
                foreach (KeyValuePair<P_IDU, List<object>> kvp in LtOut)
                {
                    List<BasePipe> TempLtPipes = new List<BasePipe>();
                    // Example: a main pipe of 10 and path pipes of 5 and 3 give 18. An IDU with
                    // m_douFailToODU of -20 has an absolute value of 20, which exceeds 18, so it
                    // fails.
                    double dLength = CalcPipeLength(TempLtPipes, kvp.Value, dLemitValue);

                    if (dLength < Math.Abs(kvp.Key.m_IDU.m_IDUDgnContext.m_douFailToODU.CalcValue))
                    {
                        CheckItem.m_IsSuccess = false;
                        TempLtPipes.Add(PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe);
                        // The tip shows the computed length converted to UIValue through a new
                        // Length, plus the absolute UIValue of the height difference.
                        CheckItem.AddPipingTip(MesType.Error, "P10042", TempLtPipes, kvp.Key.m_IDU.m_IDUName, new Length() { CalcValue = dLength }.UIValue, Math.Abs(kvp.Key.m_IDU.m_IDUDgnContext.m_douFailToODU.UIValue), UnitsSetting.LengthUnit);
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                VRFHelper.Logger.Log(LogType.Error, e);
            }
            return CheckItem;
        }

        /// <summary>
        /// The liquid-side length to the AHU must not exceed 2 (CalcValue). Combined-kit branches
        /// are checked first, and standalone P_AHUKIT units only when no branch failed. Each loop
        /// stops at its first failure, so each loop adds at most one tip.
        /// </summary>
        public PipingCheckItem Check_AHUKIT_To_AHU_Length(HeatPumpPipingSys PipingSys)
        {
            PipingCheckItem CheckItem = new PipingCheckItem();
            try
            {
                foreach (BaseBranch BB in PipingSys.m_IndoorPipingSys.m_obBranch)
                {
                    // Branches that are not BranchYCombinedKIT give null here and are skipped.
                    BranchYCombinedKIT BranchKIT = BB as BranchYCombinedKIT;
                    if (BranchKIT != null)
                    {
                        List<BasePipe> LiquidPipes = new List<BasePipe>();
                        double LiquidLength = 0;
                        LiquidLength = BranchKIT.m_PipeLiquidToAHU.m_douLength.CalcValue;
                        LiquidPipes.Add(BranchKIT.m_PipeLiquidToAHU);

                        List<BasePipe> GasPipes = new List<BasePipe>();
                        double GasLength = 0;
                        GasLength = BranchKIT.m_Pipe2Symmetry.m_douLength.CalcValue;
                        GasPipes.Add(BranchKIT.m_Pipe2Symmetry);

                        // When the kit has a downstream branch, the longer of that branch's two
                        // symmetry pipes is added to the gas side; a tie goes to m_Pipe1Symmetry.
                        if (BranchKIT.m_branch != null)
                        {
                            if (BranchKIT.m_branch.m_Pipe1Symmetry.m_douLength.CalcValue >= BranchKIT.m_branch.m_Pipe2Symmetry.m_douLength.CalcValue)
                            {
                                GasLength += BranchKIT.m_branch.m_Pipe1Symmetry.m_douLength.CalcValue;
                                GasPipes.Add(BranchKIT.m_branch.m_Pipe1Symmetry);
                            }
                            else
                            {
                                GasLength += BranchKIT.m_branch.m_Pipe2Symmetry.m_douLength.CalcValue;
                                GasPipes.Add(BranchKIT.m_branch.m_Pipe2Symmetry);
                            }
                        }

                        // The liquid side then takes the longer of the kit's m_Pipe1Symmetry and
                        // the gas total. Example: liquid 0.5, m_Pipe2Symmetry 0.4 and branch
                        // symmetry pipes 0.6 and 0.3 give gas 1.0. m_Pipe1Symmetry 0.8 is shorter,
                        // so liquid becomes 1.5, within 2.
                        if (BranchKIT.m_Pipe1Symmetry.m_douLength.CalcValue >= GasLength)
                        {
                            LiquidLength += BranchKIT.m_Pipe1Symmetry.m_douLength.CalcValue;
                            LiquidPipes.Add(BranchKIT.m_Pipe1Symmetry);
                        }
                        else
                        {
                            LiquidLength += GasLength;
                            LiquidPipes.AddRange(GasPipes);
                        }

                        // Strictly greater than 2 fails; exactly 2 passes.
                        if (LiquidLength > 2)
                        {
                            CheckItem.m_IsSuccess = false;
                            CheckItem.AddPipingTip(MesType.Error, "P10047", LiquidPipes, BranchKIT.m_CombinedKIT.m_IDU.m_IDUName, new Length() { CalcValue = LiquidLength }.UIValue, new Length() { CalcValue = 2 }.UIValue, UnitsSetting.LengthUnit);
                            break;
                        }
                    }
                }

                // P_AHUKIT units are tested only when the combined-kit loop recorded no failure.
                if (CheckItem.m_IsSuccess == true)
                {
                    foreach (P_IDU IDU in PipingSys.m_IndoorPipingSys.m_obIDU)
                    {
                        P_AHUKIT AHUKIT = IDU as P_AHUKIT;
                        if (AHUKIT != null)
                        {
                            List<BasePipe> LiquidPipes = new List<BasePipe>();
                            LiquidPipes.Add(AHUKIT.m_PipeLiquidToAHU);
                            // Only the kit's own liquid pipe is measured for a standalone unit.
                            if (AHUKIT.m_PipeLiquidToAHU.m_douLength.CalcValue > 2)
                            {
                                CheckItem.m_IsSuccess = false;
                                CheckItem.AddPipingTip(MesType.Error, "P10047", LiquidPipes, AHUKIT.m_IDU.m_IDUName, new Length() { CalcValue = AHUKIT.m_PipeLiquidToAHU.m_douLength.CalcValue }.UIValue, new Length() { CalcValue = 2 }.UIValue, UnitsSetting.LengthUnit);
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                VRFHelper.Logger.Log(LogType.Error, e);
            }
            return CheckItem;
        }

        /// <summary>
        /// Compares the low-gas pipe length to the AHU with a liquid-side length built from the
        /// liquid pipe, the upstream pipe and, for combined kits, outlet pipes. A difference above
        /// 5 fails with P10048.
        /// </summary>
        public PipingCheckItem Check_AHUKIT_DiffLengthBetweenGasLiquid(HeatPumpPipingSys PipingSys)
        {
            PipingCheckItem CheckItem = new PipingCheckItem();
            Length DiffLimitLength;
            // Fixed difference limit of 5 in CalcValue, shown in the tip through its UIValue.
            DiffLimitLength = new Length() { CalcValue = 5 };
            try
            {
                foreach (P_IDU IDU in PipingSys.m_IndoorPipingSys.m_obIDU)
                {
                    P_AHUKIT AHUKIT = IDU as P_AHUKIT;

                    // Only kits with m_IsConnectUpstream are measured here. Any IDU failing this
                    // test, including a P_AHUKIT without that flag, falls through to the
                    // P_CombineKIT test.
                    if (AHUKIT != null && AHUKIT.m_IsConnectUpstream)
                    {
                        double DiffLength = 0;
                        List<BasePipe> LightPipes = new List<BasePipe>();
                        double LMain = AHUKIT.m_PipeGaseLowToAHU.m_douLength.CalcValue;
                        LightPipes.Add(AHUKIT.m_PipeGaseLowToAHU);
                        double LRemote = AHUKIT.m_PipeLiquidToAHU.m_douLength.CalcValue;
                        LightPipes.Add(AHUKIT.m_PipeLiquidToAHU);
                        // The pipe from the upstream device into the kit is included when
                        // GetPipeOfThisDev returns a CuPipe. Example: gas 6, and liquid 1 plus
                        // upstream 3 giving 4; the difference of 2 is within 5.
                        CuPipe CP = AHUKIT.m_UpstreamDev.GetPipeOfThisDev(AHUKIT) as CuPipe;
                        if (CP != null)
                        {
                            LRemote += CP.m_douLength.CalcValue;
                            LightPipes.Add(CP);
                        }

                        if (Math.Abs(LMain - LRemote) > DiffLimitLength.CalcValue)
                        {
                            CheckItem.m_IsSuccess = false;
                            DiffLength = Math.Abs(LMain - LRemote);
                        }

                        if (!CheckItem.m_IsSuccess)
                        {
                            CheckItem.AddPipingTip(MesType.Error, "P10048", LightPipes, AHUKIT.m_IDU.m_IDUName, new Length() { CalcValue = DiffLength }.UIValue, DiffLimitLength.UIValue, UnitsSetting.LengthUnit);
                        }
                    }
                    else
                    {
                        P_CombineKIT Combine = IDU as P_CombineKIT;
                        if (Combine != null)
                        {
                            // The combined unit is measured from its upstream BranchYCombinedKIT;
                            // any other upstream device gives null and is skipped.
                            BranchYCombinedKIT BranchKit = Combine.m_UpstreamDev as BranchYCombinedKIT;
                            if (BranchKit != null)
                            {
                                double DiffLength = 0;
                                List<BasePipe> LightPipes = new List<BasePipe>();
                                double LMain = BranchKit.m_PipeGaseLowToAHU.m_douLength.CalcValue;
                                LightPipes.Add(BranchKit.m_PipeGaseLowToAHU);
                                double LRemote = BranchKit.m_PipeLiquidToAHU.m_douLength.CalcValue;
                                LightPipes.Add(BranchKit.m_PipeLiquidToAHU);
                                CuPipe CP = BranchKit.m_UpstreamDev.GetPipeOfThisDev(BranchKit) as CuPipe;
                                if (CP != null)
                                {
                                    LRemote += CP.m_douLength.CalcValue;
                                    LightPipes.Add(CP);
                                }
                                // Outlet paths are tried in turn, and the first path over the
                                // limit sets DiffLength: outlet 1; then outlet 2 plus the
                                // downstream branch's outlet 1; then outlet 2 plus that branch's
                                // outlet 2. Without a downstream branch, outlet 2 alone is tried.
                                double LRemote1 = LRemote + BranchKit.m_Pipe1.m_douLength.CalcValue + BranchKit.m_Pipe1Symmetry.m_douLength.CalcValue;
                                if (Math.Abs(LMain - LRemote1) > DiffLimitLength.CalcValue)
                                {
                                    LightPipes.Add(BranchKit.m_Pipe1);
                                    LightPipes.Add(BranchKit.m_Pipe1Symmetry);
                                    CheckItem.m_IsSuccess = false;
                                    DiffLength = Math.Abs(LMain - LRemote1);
                                }
                                else
                                {
                                    // m_Pipe2 and m_Pipe2Symmetry join the highlighted list
                                    // whether or not a path through them fails.
                                    double LRemote2 = LRemote + BranchKit.m_Pipe2.m_douLength.CalcValue + BranchKit.m_Pipe2Symmetry.m_douLength.CalcValue;
                                    LightPipes.Add(BranchKit.m_Pipe2);
                                    LightPipes.Add(BranchKit.m_Pipe2Symmetry);

                                    if (BranchKit.m_branch != null)
                                    {
                                        // Example: LRemote 2 plus outlet 2 pipes of 1 and 1 gives
                                        // LRemote2 = 4. Adding branch outlet 1 pipes of 2 and 2
                                        // gives 8, and with LMain 14 the difference of 6 is above
                                        // 5, so this path fails.
                                        double LRemote3 = LRemote2 + BranchKit.m_branch.m_Pipe1.m_douLength.CalcValue + BranchKit.m_branch.m_Pipe1Symmetry.m_douLength.CalcValue;
                                        if (Math.Abs(LMain - LRemote3) > DiffLimitLength.CalcValue)
                                        {
                                            LightPipes.Add(BranchKit.m_branch.m_Pipe1);
                                            LightPipes.Add(BranchKit.m_branch.m_Pipe1Symmetry);
                                            CheckItem.m_IsSuccess = false;
                                            DiffLength = Math.Abs(LMain - LRemote3);
                                        }
                                        else
                                        {
                                            double LRemote4 = LRemote2 + BranchKit.m_branch.m_Pipe2.m_douLength.CalcValue + BranchKit.m_branch.m_Pipe2Symmetry.m_douLength.CalcValue;
                                            if (Math.Abs(LMain - LRemote4) > DiffLimitLength.CalcValue)
                                            {
                                                LightPipes.Add(BranchKit.m_branch.m_Pipe2);
                                                LightPipes.Add(BranchKit.m_branch.m_Pipe2Symmetry);
                                                CheckItem.m_IsSuccess = false;
                                                DiffLength = Math.Abs(LMain - LRemote4);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Without a downstream branch, the path through outlet 2
                                        // alone is the last one tried.
                                        if (Math.Abs(LMain - LRemote2) > DiffLimitLength.CalcValue)
                                        {
                                            CheckItem.m_IsSuccess = false;
                                            DiffLength = Math.Abs(LMain - LRemote2);
                                        }
                                    }
                                }

                                if (!CheckItem.m_IsSuccess)
                                {
                                    CheckItem.AddPipingTip(MesType.Error, "P10048", LightPipes, BranchKit.m_CombinedKIT.m_IDU.m_IDUName, new Length() { CalcValue = DiffLength }.UIValue, DiffLimitLength.UIValue, UnitsSetting.LengthUnit);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                VRFHelper.Logger.Log(LogType.Error, e);
            }
            return CheckItem;
        }

        /// <summary>
        /// Starts from mainPipeLength, adds every BasePipe in pipeList, skips objects of other
        /// types, and appends each counted pipe to ltPipes. An empty pipeList returns
        /// mainPipeLength unchanged.
        /// </summary>
        private double CalcPipeLength(List<BasePipe> ltPipes, List<object> pipeList, double mainPipeLength)
        {
            double dResult = mainPipeLength;
            foreach (object o in pipeList)
            {
                if (o is BasePipe)
                {
                    BasePipe bp = o as BasePipe;
                    dResult += bp.m_douLength.CalcValue;
                    ltPipes.Add(bp);
                }
            }
            return dResult;
        }

        /// <summary>
        /// True unless the farthest minus the nearest IDU path length from the first branch exceeds
        /// 40. It uses the same computation as CheckFarestIDU_NearestIDU_From_FirstBranch, but with
        /// a fixed limit and without building an item. An exception is logged and yields true.
        /// </summary>
        public bool CheckFarestIDU_NearestIDU_From_FirstBranch_lower_40(HeatPumpPipingSys PipingSys)
        {
            try
            {
                Dictionary<P_IDU, List<object>> LtOut = new Dictionary<P_IDU, List<object>>();
                PipingSys.m_IndoorPipingSys.GetFirstBranchToAllIDUTotalLength(LtOut);

                List<BasePipe> TempLtPipes1 = new List<BasePipe>();
                List<BasePipe> TempLtPipes2 = new List<BasePipe>();

                double A = PipingSys.m_IndoorPipingSys.GetFarthestOrNearestIDULength(LtOut, ref TempLtPipes1, 0, 1);
                double B = PipingSys.m_IndoorPipingSys.GetFarthestOrNearestIDULength(LtOut, ref TempLtPipes2, 0, 0);
                double C = A - B;

                if (40 < C)
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                VRFHelper.Logger.Log(LogType.Error, e);
            }

            return true;
        }

        /// <summary>
        /// Largest height difference for IDUs above the outdoor unit against the database limit.
        /// When the first IDU is Umatch_FC, the stored m_Limit is replaced by 15 or 30 according to
        /// the model substring. The pass/fail test below still compares with dLimitVal.
        /// </summary>
        public PipingCheckItem CheckODU_IDU_Above_Fall(HeatPumpPipingSys PipingSys)
        {
            PipingCheckItem CheckItem = new PipingCheckItem();
            List<BaseConnDev> LtDevices = new List<BaseConnDev>();
            try
            {

                double dLimitVal = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.ODU_IDU_Above_Fall, false);
                double dObjVal = PipingSys.m_IndoorPipingSys.MaxFall_IDU_ODU_Above(LtDevices);

                CheckItem.m_CheckType = PipingCheckItemType.ODU_IDU_Above_Fall;
                if (PipingSys.m_IndoorPipingSys.m_obIDU.Count > 0 && (PipingSys.m_IndoorPipingSys.m_obIDU[0].m_IDU.m_IDUInfo.m_IDUType == IDUType.Umatch_FC || PipingSys.m_IndoorPipingSys.m_obIDU[0].m_IDU.m_IDUInfo.m_IDUType == IDUType.Umatch_FC))
                {
                    // Substring tests run in order, so a model matching both groups ends with 30;
                    // a model matching neither leaves m_Limit as constructed.
                    if (PipingSys.m_IndoorPipingSys.m_obIDU[0].m_IDU.m_IDUInfo.m_strModel.Contains("18") || PipingSys.m_IndoorPipingSys.m_obIDU[0].m_IDU.m_IDUInfo.m_strModel.Contains("24") || PipingSys.m_IndoorPipingSys.m_obIDU[0].m_IDU.m_IDUInfo.m_strModel.Contains("36"))
                    {
                        CheckItem.m_Limit = new Length() { CalcValue = 15 };
                    }
                    if (PipingSys.m_IndoorPipingSys.m_obIDU[0].m_IDU.m_IDUInfo.m_strModel.Contains("48") || PipingSys.m_IndoorPipingSys.m_obIDU[0].m_IDU.m_IDUInfo.m_strModel.Contains("60"))
                    {
                        CheckItem.m_Limit = new Length() { CalcValue = 30 };
                    }
                }
                else
                {
                    CheckItem.m_Limit = new Length() { CalcValue = dLimitVal };
                }
                CheckItem.m_Actual = new Length() { CalcValue = dObjVal };

                // Example: a dLimitVal of 50 and a largest above fall of 52 fail with P10005;
                // equality passes.
                if (dLimitVal < dObjVal)
                {
                    CheckItem.m_IsSuccess = false;
                    CheckItem.AddPipingTip(MesType.Error, "P10005", LtDevices, CheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit, CheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                }
            }
            catch (Exception e)
            {
                VRFHelper.Logger.Log(LogType.Error, e);
            }
            return CheckItem;
        }

        /// <summary>
        /// Same as the above-fall check, for IDUs below the unit.
        /// </summary>
        public PipingCheckItem CheckODU_IDU_Below_Fall(HeatPumpPipingSys PipingSys)
        {
            PipingCheckItem CheckItem = new PipingCheckItem();
            List<BaseConnDev> LtDevices = new List<BaseConnDev>();
            try
            {
                double dLimitVal = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.ODU_IDU_Below_Fall, false);
                double dObjVal = PipingSys.m_IndoorPipingSys.MaxFall_IDU_ODU_Below(LtDevices);

                // Made positive before comparison, so a returned -35 is compared and displayed as
                // 35.
                dObjVal = Math.Abs(dObjVal);

                CheckItem.m_CheckType = PipingCheckItemType.ODU_IDU_Below_Fall;
                if (PipingSys.m_IndoorPipingSys.m_obIDU.Count > 0 && (PipingSys.m_IndoorPipingSys.m_obIDU[0].m_IDU.m_IDUInfo.m_IDUType == IDUType.Umatch_FC || PipingSys.m_IndoorPipingSys.m_obIDU[0].m_IDU.m_IDUInfo.m_IDUType == IDUType.Umatch_FC))
                {
                    if (PipingSys.m_IndoorPipingSys.m_obIDU[0].m_IDU.m_IDUInfo.m_strModel.Contains("18") || PipingSys.m_IndoorPipingSys.m_obIDU[0].m_IDU.m_IDUInfo.m_strModel.Contains("24") || PipingSys.m_IndoorPipingSys.m_obIDU[0].m_IDU.m_IDUInfo.m_strModel.Contains("36"))
                    {
                        CheckItem.m_Limit = new Length() { CalcValue = 15 };
                    }
                    if (PipingSys.m_IndoorPipingSys.m_obIDU[0].m_IDU.m_IDUInfo.m_strModel.Contains("48") || PipingSys.m_IndoorPipingSys.m_obIDU[0].m_IDU.m_IDUInfo.m_strModel.Contains("60"))
                    {
                        CheckItem.m_Limit = new Length() { CalcValue = 30 };
                    }
                }
                else
                {
                    CheckItem.m_Limit = new Length() { CalcValue = dLimitVal };
                }
                CheckItem.m_Actual = new Length() { CalcValue = dObjVal };
                if (dLimitVal < dObjVal)
                {
                    CheckItem.m_IsSuccess = false;
                    CheckItem.AddPipingTip(MesType.Error, "P10006", LtDevices, CheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit, CheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                }
            }
            catch (Exception e)
            {
                VRFHelper.Logger.Log(LogType.Error, e);
            }
            return CheckItem;
        }

        /// <summary>
        /// Largest height difference between IDUs compared with the database limit, with no model
        /// override; a value equal to the limit passes.
        /// </summary>
        public PipingCheckItem CheckIDUs_Fall(HeatPumpPipingSys PipingSys)
        {
            PipingCheckItem CheckItem = new PipingCheckItem();
            List<BaseConnDev> LtDevices = new List<BaseConnDev>();
            try
            {

                double dLimitVal = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.IDUs_Fall, false);
                double dObjVal = PipingSys.m_IndoorPipingSys.MaxFall_IDUs(LtDevices);

                CheckItem.m_CheckType = PipingCheckItemType.IDUs_Fall;
                CheckItem.m_Limit = new Length() { CalcValue = dLimitVal };
                CheckItem.m_Actual = new Length() { CalcValue = dObjVal };

                if (dLimitVal < dObjVal)
                {
                    CheckItem.m_IsSuccess = false;
                    CheckItem.AddPipingTip(MesType.Error, "P10007", LtDevices, CheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit, CheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                }
            }
            catch (Exception e)
            {
                VRFHelper.Logger.Log(LogType.Error, e);
            }
            return CheckItem;
        }

        /// <summary>
        /// True when CheckMainPipeLength marks its item failed, which happens only for HP_B systems
        /// whose main pipe reaches the limit. The tip lives on the discarded item and is not
        /// registered.
        /// </summary>
        public bool IsIncreaseMainPipe(HeatPumpPipingSys PipingSys)
        {
            return !CheckMainPipeLength(PipingSys).m_IsSuccess;
        }

        /// <summary>
        /// Main pipe length against the MainPipe limit. Only HP_B is tested, and unlike the other
        /// length checks it fails at equality: a limit of 20 and a length of 20 fail.
        /// </summary>
        public PipingCheckItem CheckMainPipeLength(HeatPumpPipingSys PipingSys)
        {
            PipingCheckItem CheckItem = new PipingCheckItem();
            List<BasePipe> LtPipes = new List<BasePipe>();
            try
            {

                double dLimitVal = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.MainPipe, false);
                double dObjVal;
                Length ObjValue;

                ObjValue = PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLength;
                dObjVal = ObjValue.CalcValue;

                LtPipes.Add(PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe);

                CheckItem.m_CheckType = PipingCheckItemType.MainPipe;
                CheckItem.m_Limit = new Length() { CalcValue = dLimitVal };
                CheckItem.m_Actual = new Length() { CalcValue = dObjVal };

                if (PipingSys.m_OutdoorPipingSys.m_PipingSysType == PipingSysType.HP_B)
                {
                    if (dLimitVal <= dObjVal)
                    {
                        CheckItem.m_IsSuccess = false;
                        CheckItem.AddPipingTip(MesType.Error, "P10008", LtPipes, CheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit, CheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                    }
                }
            }
            catch (Exception e)
            {
                VRFHelper.Logger.Log(LogType.Error, e);
            }
            return CheckItem;
        }

        /// <summary>
        /// Builds one item per pipe returned by GetConnIDUPipe, each carrying the database limit
        /// and that pipe's length. Only HP_B items can fail, and PipeSysCheck registers only the
        /// longest. An exception midway returns the items built so far.
        /// </summary>
        public List<PipingCheckItem> CheckIDU_NearestBranch(HeatPumpPipingSys PipingSys)
        {
            List<PipingCheckItem> CheckItem = new List<PipingCheckItem>();
            try
            {

                double dLimitVal = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.IDU_NearestBranch, false);
                List<CuPipe> LtPipe = PipingSys.m_IndoorPipingSys.GetConnIDUPipe();
                foreach (CuPipe cp in LtPipe)
                {
                    PipingCheckItem Item = new PipingCheckItem();

                    List<BasePipe> LtPipes = new List<BasePipe>();
                    LtPipes.Add(cp);

                    Item.m_CheckType = PipingCheckItemType.IDU_NearestBranch;
                    Item.m_Limit = new Length() { CalcValue = dLimitVal };
                    Item.m_Actual = new Length() { CalcValue = cp.m_douLength.CalcValue };

                    if (PipingSys.m_OutdoorPipingSys.m_PipingSysType == PipingSysType.HP_B)
                    {
                        if (dLimitVal < cp.m_douLength.CalcValue)
                        {
                            Item.m_IsSuccess = false;
                            Item.AddPipingTip(MesType.Error, "P10009", LtPipes, Item.m_Limit.UIValue, UnitsSetting.LengthUnit, Item.m_Actual.UIValue, UnitsSetting.LengthUnit);
                        }
                    }
                    CheckItem.Add(Item);
                }
            }
            catch (Exception e)
            {
                VRFHelper.Logger.Log(LogType.Error, e);
            }
            return CheckItem;
        }

        /// <summary>
        /// False as soon as any IDU connecting pipe is longer than 40, while a length of exactly 40
        /// passes. An empty list and a logged exception both give true.
        /// </summary>
        public bool CheckIDU_Branch_lower_40(HeatPumpPipingSys PipingSys)
        {
            try
            {
                List<CuPipe> LtPipe = PipingSys.m_IndoorPipingSys.GetConnIDUPipe();
                foreach (CuPipe cp in LtPipe)
                {
                    if (40 < cp.m_douLength.CalcValue)
                    {
                        return false;
                    }
                }
            }
            catch (Exception e)
            {
                VRFHelper.Logger.Log(LogType.Error, e);
            }

            return true;
        }

        /// <summary>
        /// 检查连接完成
        /// </summary>
        /// <param name="PipingSys">HP_PipingSys</param>
        /// <returns>是否连接完成</returns>
        public static bool CheckPipingConnectionComplated(HeatPumpPipingSys PipingSys)
        {
            // Each condition is evaluated in turn with no early return, so both connection checks
            // always run and add all their messages to m_Mes even after an earlier failure.
            bool bResult = true;

            // A main pipe whose next device is an XDev marks the system incomplete without adding
            // a message here.
            if (PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_NextDev is XDev)
            {
                bResult = false;
            }

            if (!CheckOdrPipingConnection(PipingSys))
            {
                bResult = false;
            }
            if (!CheckIdrPipingConnection(PipingSys))
            {
                bResult = false;
            }
            return bResult;
        }

        /// <summary>
        /// 检查长度已经填充
        /// </summary>
        public static bool CheckIdrPipingLengthIsInputed(HP_IndoorPipingSys PipingSys)
        {
            // Flags every pipe whose CalcValue length is 0 or negative by setting m_IsShowError,
            // and returns false if any such pipe was found. For AHU kits and combined kits the
            // flags are only set, never cleared. BranchY pipes are reset to false when their
            // length is positive, and T-branch flags are recomputed on each call.
            bool IsSuccess = true;

            foreach (P_IDU IDU in PipingSys.m_obIDU)
            {
                P_AHUKIT AHUKIT = IDU as P_AHUKIT;
                if (AHUKIT != null)
                {
                    // Both AHU pipes of a kit are tested independently, so a kit with both lengths
                    // empty gets both flags.
                    if (AHUKIT.m_PipeLiquidToAHU.m_douLength.CalcValue <= 0)
                    {
                        IsSuccess = false;
                        AHUKIT.m_PipeLiquidToAHU.m_IsShowError = true;
                    }
                    if (AHUKIT.m_PipeGaseLowToAHU.m_douLength.CalcValue <= 0)
                    {
                        IsSuccess = false;
                        AHUKIT.m_PipeGaseLowToAHU.m_IsShowError = true;
                    }

                }
            }

            // Branch types are dispatched on m_DevType; BranchA and unlisted types leave their
            // pipes untouched.
            foreach (BaseBranch BB in PipingSys.m_obBranch)
            {
                switch (BB.m_DevType)
                {
                    case DevType.BranchYCombinedKIT:
                        BranchYCombinedKIT BranchKIT = BB as BranchYCombinedKIT;
                        if (BranchKIT.m_Pipe1.m_douLength.CalcValue <= 0)
                        {
                            IsSuccess = false;
                            BranchKIT.m_Pipe1.m_IsShowError = true;
                        }
                        if (BranchKIT.m_Pipe2.m_douLength.CalcValue <= 0)
                        {
                            IsSuccess = false;
                            BranchKIT.m_Pipe2.m_IsShowError = true;
                        }
                        if (BranchKIT.m_Pipe1Symmetry.m_douLength.CalcValue <= 0)
                        {
                            IsSuccess = false;
                            BranchKIT.m_Pipe1Symmetry.m_IsShowError = true;
                        }
                        if (BranchKIT.m_Pipe2Symmetry.m_douLength.CalcValue <= 0)
                        {
                            IsSuccess = false;
                            BranchKIT.m_Pipe2Symmetry.m_IsShowError = true;
                        }
                        if (BranchKIT.m_PipeLiquidToAHU.m_douLength.CalcValue <= 0)
                        {
                            IsSuccess = false;
                            BranchKIT.m_PipeLiquidToAHU.m_IsShowError = true;
                        }

                        if (BranchKIT.m_PipeGaseLowToAHU.m_douLength.CalcValue <= 0)
                        {
                            IsSuccess = false;
                            BranchKIT.m_PipeGaseLowToAHU.m_IsShowError = true;
                        }
                        break;
                    case DevType.BranchY:
                        BranchY by = BB as BranchY;
                        if (by.m_Pipe1.m_douLength.CalcValue <= 0)
                        {
                            IsSuccess = false;
                            by.m_Pipe1.m_IsShowError = true;
                        }
                        else
                        {
                            by.m_Pipe1.m_IsShowError = false;
                        }
                        if (by.m_Pipe2.m_douLength.CalcValue <= 0)
                        {
                            IsSuccess = false;
                            by.m_Pipe2.m_IsShowError = true;
                        }
                        else
                        {
                            by.m_Pipe2.m_IsShowError = false;
                        }
                        // The symmetry pipes of a BranchY are checked only when it hangs below a
                        // BranchYCombinedKIT.
                        if (by.m_UpstreamDev is BranchYCombinedKIT)
                        {
                            if (by.m_Pipe1Symmetry.m_douLength.CalcValue <= 0)
                            {
                                IsSuccess = false;
                                by.m_Pipe1Symmetry.m_IsShowError = true;
                            }
                            if (by.m_Pipe2Symmetry.m_douLength.CalcValue <= 0)
                            {
                                IsSuccess = false;
                                by.m_Pipe2Symmetry.m_IsShowError = true;
                            }
                        }
                        break;
                    case DevType.BranchT4:
                        BranchT4 T4 = BB as BranchT4;
                        // nonMatch is true when PipingHelper.CheckBranchUsedLessLimit(T4) is
                        // false, and it is passed to CheckTBranchIsShowError for every outlet.
                        bool nonMatch = !PipingHelper.CheckBranchUsedLessLimit(T4);
                        T4.m_Pipe1.m_IsShowError = CheckTBranchIsShowError(T4.m_Pipe1, nonMatch);
                        T4.m_Pipe2.m_IsShowError = CheckTBranchIsShowError(T4.m_Pipe2, nonMatch);
                        T4.m_Pipe3.m_IsShowError = CheckTBranchIsShowError(T4.m_Pipe3, nonMatch);
                        T4.m_Pipe4.m_IsShowError = CheckTBranchIsShowError(T4.m_Pipe4, nonMatch);
                        // Flags are assigned before the OR test, so every outlet's flag is
                        // refreshed even when an earlier one is already set.
                        if (T4.m_Pipe1.m_IsShowError || T4.m_Pipe2.m_IsShowError || T4.m_Pipe3.m_IsShowError || T4.m_Pipe4.m_IsShowError)
                        {
                            IsSuccess = false;
                        }
                        break;
                    case DevType.BranchT8:
                        BranchT8 T8 = BB as BranchT8;
                        // Same per-outlet flag computation as for T4, over eight outlets.
                        bool nonMatch1 = !PipingHelper.CheckBranchUsedLessLimit(T8);
                        T8.m_Pipe1.m_IsShowError = CheckTBranchIsShowError(T8.m_Pipe1, nonMatch1);
                        T8.m_Pipe2.m_IsShowError = CheckTBranchIsShowError(T8.m_Pipe2, nonMatch1);
                        T8.m_Pipe3.m_IsShowError = CheckTBranchIsShowError(T8.m_Pipe3, nonMatch1);
                        T8.m_Pipe4.m_IsShowError = CheckTBranchIsShowError(T8.m_Pipe4, nonMatch1);
                        T8.m_Pipe5.m_IsShowError = CheckTBranchIsShowError(T8.m_Pipe5, nonMatch1);
                        T8.m_Pipe6.m_IsShowError = CheckTBranchIsShowError(T8.m_Pipe6, nonMatch1);
                        T8.m_Pipe7.m_IsShowError = CheckTBranchIsShowError(T8.m_Pipe7, nonMatch1);
                        T8.m_Pipe8.m_IsShowError = CheckTBranchIsShowError(T8.m_Pipe8, nonMatch1);
                        if (T8.m_Pipe1.m_IsShowError || T8.m_Pipe2.m_IsShowError || T8.m_Pipe3.m_IsShowError || T8.m_Pipe4.m_IsShowError || T8.m_Pipe5.m_IsShowError || T8.m_Pipe6.m_IsShowError || T8.m_Pipe7.m_IsShowError || T8.m_Pipe8.m_IsShowError)
                        {
                            IsSuccess = false;
                        }
                        break;
                    case DevType.BranchA:
                        break;
                    default:
                        continue;
                }
            }
            return IsSuccess;
        }

        /// <summary>
        /// Returns true for any branch; the argument is not read.
        /// </summary>
        public static bool CheckHalfOverBranch(BaseBranch branch)
        { 
            bool IsSuccess = true;

            return IsSuccess;
        }

        /// <summary>
        /// 是否显示计算是否显示错误
        /// </summary>
        /// <param name="Pipe">检查配管</param>
        /// <param name="isUseHalf">是否有枝管半宽</param>
        /// <returns>是否显示错误</returns>
        public static bool CheckTBranchIsShowError(CuPipe Pipe, bool isUseHalf)
        {
            // Outcome traced case by case: a length above 0 gives false. A length of 0 or less
            // with an XDev next device gives false when isUseHalf is true and true otherwise. A
            // length of 0 or less with any other next device keeps the initial true.
            bool IsSuccess = true;
            if (Pipe.m_douLength.CalcValue <= 0)
            {
                // m_NextDev is read only for pipes with empty lengths, so those pipes must have a
                // next device set.
                switch (Pipe.m_NextDev.m_DevType)
                {
                    case DevType.XDev:
                        if (isUseHalf)
                            IsSuccess = false;
                        else
                            IsSuccess = true;
                        break;
                }
            }
            else
            {
                IsSuccess = false;
            }

            return IsSuccess;
        }

        public static bool CheckOdrPipingConnection(HeatPumpPipingSys PipingSys)
        {
            // Adds an error message to the system's m_Mes for each outdoor-side failure and
            // returns false if either occurred; both tests always run.
            bool IsSuccess = true;

            if (!PipingHelper.IsAllOutdoorUnitConnected(PipingSys.m_OutdoorPipingSys))
            {
                IsSuccess = false;
                PipingSys.m_Mes.Add(MesType.Error, "P20028");
            }
            if (!PipingHelper.IsAllBranchConnected(PipingSys.m_OutdoorPipingSys))
            {
                IsSuccess = false;
                PipingSys.m_Mes.Add(MesType.Error, "P20011");
            }

            return IsSuccess;
        }

        public static bool CheckIdrPipingConnection(HeatPumpPipingSys PipingSys)
        {
            // Seven independent indoor-side tests, each adding its own message to m_Mes when it
            // fails. All of them run even after a failure, so one call can add several messages.
            bool IsSuccess = true;

            if (!PipingHelper.IsAllIndoorUnitConnected(PipingSys.m_IndoorPipingSys))
            {
                IsSuccess = false;
                PipingSys.m_Mes.Add(MesType.Error, "P20002");
            }
            if (!PipingHelper.IsAllXRZUnitConnected(PipingSys.m_IndoorPipingSys))
            {
                IsSuccess = false;
                PipingSys.m_Mes.Add(MesType.Error, "P20023");
            }
            if (!PipingHelper.IsAllBranchConnected(PipingSys.m_IndoorPipingSys))
            {
                IsSuccess = false;
                PipingSys.m_Mes.Add(MesType.Error, "P20011");
            }
            if (!IsBranchhUsedSatify(PipingSys.m_IndoorPipingSys))
            {
                IsSuccess = false;
                PipingSys.m_Mes.Add(MesType.Error, "P20003");
            }
            if (!IsBranchIDUConnInOrder(PipingSys.m_IndoorPipingSys))
            {
                IsSuccess = false;
                PipingSys.m_Mes.Add(MesType.Error, "P20004");
            }
            if (!IsBranchTTotalCapaOverLimit(PipingSys.m_IndoorPipingSys))
            {
                IsSuccess = false;
                PipingSys.m_Mes.Add(MesType.Error, "P20005");
            }
            if (!IsBranchTEveryBranchCapaOverLimit(PipingSys.m_IndoorPipingSys))
            {
                IsSuccess = false;
                PipingSys.m_Mes.Add(MesType.Error, "P20006");
            }

            return IsSuccess;
        }

        public static bool IsBranchhUsedSatify(HP_IndoorPipingSys IndoorSys)
        {
            // False when PipingHelper.CheckBranchUsedLessLimit returns true for any Y, T4 or T8
            // branch; other branch types are ignored. The continue and break paths both move on to
            // the next branch.
            bool IsSuccess = true;

            foreach (BaseBranch BB in IndoorSys.m_obBranch)
            {
                switch (BB.m_DevType)
                {
                    case DevType.BranchY:
                        BranchY BY = BB as BranchY;
                        if (PipingHelper.CheckBranchUsedLessLimit(BY))
                        {
                            IsSuccess = false;
                        }
                        else
                        {
                            continue;
                        }
                        break;
                    case DevType.BranchT4:
                        BranchT4 T4 = BB as BranchT4;
                        if (PipingHelper.CheckBranchUsedLessLimit(T4))
                        {
                            IsSuccess = false;
                        }
                        else
                        {
                            continue;
                        }
                        break;
                    case DevType.BranchT8:
                        BranchT8 T8 = BB as BranchT8;
                        if (PipingHelper.CheckBranchUsedLessLimit(T8))
                        {
                            IsSuccess = false;
                        }
                        else
                        {
                            continue;
                        }
                        break;
                    default:
                        continue;
                }
            }

            return IsSuccess;
        }

        public static bool IsBranchIDUConnInOrder(HP_IndoorPipingSys IndoorSys)
        {
            // False when any T4 or T8 branch fails its per-branch order test; other branch types
            // are skipped.
            bool IsSuccess = true;
            foreach (BaseBranch BB in IndoorSys.m_obBranch)
            {
                switch (BB.m_DevType)
                {
                    case DevType.BranchT4:
                        BranchT4 T4 = BB as BranchT4;
                        if (!IsBranchIDUConnInOrder(T4))
                        {
                            IsSuccess = false;
                        }
                        else
                        {
                            continue;
                        }
                        break;
                    case DevType.BranchT8:
                        BranchT8 T8 = BB as BranchT8;
                        if (!IsBranchIDUConnInOrder(T8))
                        {
                            IsSuccess = false;
                        }
                        else
                        {
                            continue;
                        }
                        break;
                    default:
                        continue;
                }
            }
            return IsSuccess;
        }

        public static bool IsBranchTTotalCapaOverLimit(HP_IndoorPipingSys IndoorSys)
        {
            // False when the summed IDU capacity on any T4 branch exceeds 40 (CalcValue); for
            // example, IDUs of 12, 14 and 16 total 42 and fail. T8 branches are matched but not
            // tested, so only T4 totals affect the result.
            bool IsSuccess = true;

            foreach (BaseBranch BB in IndoorSys.m_obBranch)
            {
                switch (BB.m_DevType)
                {
                    case DevType.BranchT4:
                        BranchT4 T4 = BB as BranchT4;
                        if (CalcBranchTTotalCapa(T4).CalcValue > 40)
                        {
                            IsSuccess = false;
                        }
                        else
                        {
                            continue;
                        }
                        break;
                    case DevType.BranchT8:
                        BranchT8 T8 = BB as BranchT8;
                        break;
                    default:
                        break;
                }
            }
            return IsSuccess;
        }

        public static bool IsBranchTEveryBranchCapaOverLimit(HP_IndoorPipingSys IndoorSys)
        {
            // False when any single outlet of a T4 or T8 branch feeds an IDU with capacity over
            // 16. Outlets leading to anything but a P_IDU are read as a new Energy.
            bool IsSuccess = true;

            foreach (BaseBranch BB in IndoorSys.m_obBranch)
            {
                switch (BB.m_DevType)
                {
                    case DevType.BranchT4:
                        BranchT4 T4 = BB as BranchT4;
                        if (GetBranchCapaOfBranchT(T4.m_Pipe1).CalcValue > 16)
                        {
                            IsSuccess = false;
                        }
                        if (GetBranchCapaOfBranchT(T4.m_Pipe2).CalcValue > 16)
                        {
                            IsSuccess = false;
                        }
                        if (GetBranchCapaOfBranchT(T4.m_Pipe3).CalcValue > 16)
                        {
                            IsSuccess = false;
                        }
                        if (GetBranchCapaOfBranchT(T4.m_Pipe4).CalcValue > 16)
                        {
                            IsSuccess = false;
                        }
                        break;
                    case DevType.BranchT8:
                        BranchT8 T8 = BB as BranchT8;
                        if (GetBranchCapaOfBranchT(T8.m_Pipe1).CalcValue > 16)
                        {
                            IsSuccess = false;
                        }
                        if (GetBranchCapaOfBranchT(T8.m_Pipe2).CalcValue > 16)
                        {
                            IsSuccess = false;
                        }
                        if (GetBranchCapaOfBranchT(T8.m_Pipe3).CalcValue > 16)
                        {
                            IsSuccess = false;
                        }
                        if (GetBranchCapaOfBranchT(T8.m_Pipe4).CalcValue > 16)
                        {
                            IsSuccess = false;
                        }
                        if (GetBranchCapaOfBranchT(T8.m_Pipe5).CalcValue > 16)
                        {
                            IsSuccess = false;
                        }
                        if (GetBranchCapaOfBranchT(T8.m_Pipe6).CalcValue > 16)
                        {
                            IsSuccess = false;
                        }
                        if (GetBranchCapaOfBranchT(T8.m_Pipe7).CalcValue > 16)
                        {
                            IsSuccess = false;
                        }
                        if (GetBranchCapaOfBranchT(T8.m_Pipe8).CalcValue > 16)
                        {
                            IsSuccess = false;
                        }
                        break;
                    default:
                        continue;
                }
            }

            return IsSuccess;
        }

        public static bool IsBranchIDUConnInOrder(BranchT4 branchT4)
        {
            // Once an outlet leads to an XDev, every later outlet must also lead to an XDev, so
            // XDev outlets form a trailing block. Example: IDU, IDU, XDev, XDev passes. IDU, XDev,
            // IDU, XDev fails at outlet 3 because the count is already 1.
            int IconnedCount = 0;
            // Outlet 1 cannot fail on its own; it only starts the count.
            if (branchT4.m_Pipe1.m_NextDev is XDev)
            {
                IconnedCount++;
            }
            if (branchT4.m_Pipe2.m_NextDev is XDev)
            {
                IconnedCount++;
            }
            else
            {
                if (IconnedCount > 0)
                {
                    return false;
                }
            }

            if (branchT4.m_Pipe3.m_NextDev is XDev)
            {
                IconnedCount++;
            }
            else
            {
                if (IconnedCount > 0)
                {
                    return false;
                }
            }

            if (branchT4.m_Pipe4.m_NextDev is XDev)
            {
                IconnedCount++;
            }
            else
            {
                if (IconnedCount > 0)
                {
                    return false;
                }
            }

            return true;
        }

        public static bool IsBranchIDUConnInOrder(BranchT8 branchT8)
        {
            // Same trailing-block rule as the T4 overload, applied across eight outlets.
            int IconnedCount = 0;
            if (branchT8.m_Pipe1.m_NextDev is XDev)
            {
                IconnedCount++;
            }
            if (branchT8.m_Pipe2.m_NextDev is XDev)
            {
                IconnedCount++;
            }
            else
            {
                if (IconnedCount > 0)
                {
                    return false;
                }
            }

            if (branchT8.m_Pipe3.m_NextDev is XDev)
            {
                IconnedCount++;
            }
            else
            {
                if (IconnedCount > 0)
                {
                    return false;
                }
            }

            if (branchT8.m_Pipe4.m_NextDev is XDev)
            {
                IconnedCount++;
            }
            else
            {
                if (IconnedCount > 0)
                {
                    return false;
                }
            }

            if (branchT8.m_Pipe5.m_NextDev is XDev)
            {
                IconnedCount++;
            }
            else
            {
                if (IconnedCount > 0)
                {
                    return false;
                }
            }

            if (branchT8.m_Pipe6.m_NextDev is XDev)
            {
                IconnedCount++;
            }
            else
            {
                if (IconnedCount > 0)
                {
                    return false;
                }
            }

            if (branchT8.m_Pipe7.m_NextDev is XDev)
            {
                IconnedCount++;
            }
            else
            {
                if (IconnedCount > 0)
                {
                    return false;
                }
            }

            if (branchT8.m_Pipe8.m_NextDev is XDev)
            {
                IconnedCount++;
            }
            else
            {
                if (IconnedCount > 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 判断对股分歧指定的室外机是否连接在正确的顺序
        /// </summary>
        /// <param name="xDev">室外机</param>
        public static bool IsBranchIDUConnInOrder(BranchT4 branchT4, XDev xDev)
        {
            // True when xDev is the first outlet holding an XDev or is not on this branch; false
            // when xDev sits on an outlet after another XDev outlet. Example: for outlets XDev a,
            // XDev b, IDU, IDU, xDev = b returns false at outlet 2, and xDev = a returns true at
            // once.
            int IconnedCount = 0;
            if (branchT4.m_Pipe1.m_NextDev is XDev)
            {
                // A match on outlet 1 returns immediately, since no outlet can precede it.
                if (branchT4.m_Pipe1.m_NextDev.Equals(xDev)) { return true; }
                IconnedCount++;
            }
            if (branchT4.m_Pipe2.m_NextDev is XDev)
            {
                if (branchT4.m_Pipe2.m_NextDev.Equals(xDev))
                {
                    if (IconnedCount > 0) { return false; }
                }
                // The count grows for every XDev outlet, matching or not, so a later match finds
                // it above zero.
                IconnedCount++;
            }

            if (branchT4.m_Pipe3.m_NextDev is XDev)
            {
                if (branchT4.m_Pipe3.m_NextDev.Equals(xDev))
                {
                    if (IconnedCount > 0) { return false; }
                }
                IconnedCount++;
            }

            if (branchT4.m_Pipe4.m_NextDev is XDev)
            {
                if (branchT4.m_Pipe4.m_NextDev.Equals(xDev))
                {
                    if (IconnedCount > 0) { return false; }
                }
                IconnedCount++;
            }
            return true;
        }

        /// <summary>
        /// 判断对股分歧指定的室外机是否连接在正确的顺序
        /// </summary>
        /// <param name="xDev">室外机</param>
        public static bool IsBranchIDUConnInOrder(BranchT8 branchT8, XDev xDev)
        {
            // Eight-outlet form of the same first-XDev rule as the T4 overload.
            int IconnedCount = 0;
            if (branchT8.m_Pipe1.m_NextDev is XDev)
            {
                if (branchT8.m_Pipe1.m_NextDev.Equals(xDev)) { return true; }
                IconnedCount++;
            }
            if (branchT8.m_Pipe2.m_NextDev is XDev)
            {
                if (branchT8.m_Pipe2.m_NextDev.Equals(xDev))
                {
                    if (IconnedCount > 0) { return false; }
                }
                IconnedCount++;
            }

            if (branchT8.m_Pipe3.m_NextDev is XDev)
            {
                if (branchT8.m_Pipe3.m_NextDev.Equals(xDev))
                {
                    if (IconnedCount > 0) { return false; }
                }
                IconnedCount++;
            }

            if (branchT8.m_Pipe4.m_NextDev is XDev)
            {
                if (branchT8.m_Pipe4.m_NextDev.Equals(xDev))
                {
                    if (IconnedCount > 0) { return false; }
                }
                IconnedCount++;
            }

            if (branchT8.m_Pipe5.m_NextDev is XDev)
            {
                if (branchT8.m_Pipe5.m_NextDev.Equals(xDev))
                {
                    if (IconnedCount > 0) { return false; }
                }
                IconnedCount++;
            }
            if (branchT8.m_Pipe6.m_NextDev is XDev)
            {
                if (branchT8.m_Pipe6.m_NextDev.Equals(xDev))
                {
                    if (IconnedCount > 0) { return false; }
                }
                IconnedCount++;
            }
            if (branchT8.m_Pipe7.m_NextDev is XDev)
            {
                if (branchT8.m_Pipe7.m_NextDev.Equals(xDev))
                {
                    if (IconnedCount > 0) { return false; }
                }
                IconnedCount++;
            }
            if (branchT8.m_Pipe8.m_NextDev is XDev)
            {
                if (branchT8.m_Pipe8.m_NextDev.Equals(xDev))
                {
                    if (IconnedCount > 0) { return false; }
                }
                IconnedCount++;
            }
            return true;
        }

        public static Energy CalcBranchTTotalCapa(BranchT4 branchT4)
        {
            // Adds m_douUnitCapa.CalcValue for each outlet whose next device is a P_IDU; other
            // outlets add nothing, so a branch with no IDU returns an Energy with CalcValue 0.
            double CalcResult = 0;

            if (branchT4.m_Pipe1.m_NextDev is P_IDU)
            {
                P_IDU IDURoom1 = branchT4.m_Pipe1.m_NextDev as P_IDU;
                CalcResult += IDURoom1.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue;
            }
            if (branchT4.m_Pipe2.m_NextDev is P_IDU)
            {
                P_IDU IDURoom2 = branchT4.m_Pipe2.m_NextDev as P_IDU;
                CalcResult += IDURoom2.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue;
            }
            if (branchT4.m_Pipe3.m_NextDev is P_IDU)
            {
                P_IDU IDURoom3 = branchT4.m_Pipe3.m_NextDev as P_IDU;
                CalcResult += IDURoom3.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue;
            }
            if (branchT4.m_Pipe4.m_NextDev is P_IDU)
            {
                P_IDU IDURoom4 = branchT4.m_Pipe4.m_NextDev as P_IDU;
                CalcResult += IDURoom4.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue;
            }

            Energy TotalCapa = new Energy();
            TotalCapa.CalcValue = CalcResult;
            return TotalCapa;
        }

        public static Energy CalcBranchTTotalCapa(BranchT8 branchT8)
        {
            // Eight-outlet form of the same capacity sum.
            double CalcResult = 0;

            if (branchT8.m_Pipe1.m_NextDev is P_IDU)
            {
                P_IDU IDURoom1 = branchT8.m_Pipe1.m_NextDev as P_IDU;
                CalcResult += IDURoom1.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue;
            }
            if (branchT8.m_Pipe2.m_NextDev is P_IDU)
            {
                P_IDU IDURoom2 = branchT8.m_Pipe2.m_NextDev as P_IDU;
                CalcResult += IDURoom2.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue;
            }
            if (branchT8.m_Pipe3.m_NextDev is P_IDU)
            {
                P_IDU IDURoom3 = branchT8.m_Pipe3.m_NextDev as P_IDU;
                CalcResult += IDURoom3.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue;
            }
            if (branchT8.m_Pipe4.m_NextDev is P_IDU)
            {
                P_IDU IDURoom4 = branchT8.m_Pipe4.m_NextDev as P_IDU;
                CalcResult += IDURoom4.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue;
            }
            if (branchT8.m_Pipe5.m_NextDev is P_IDU)
            {
                P_IDU IDURoom5 = branchT8.m_Pipe5.m_NextDev as P_IDU;
                CalcResult += IDURoom5.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue;
            }
            if (branchT8.m_Pipe6.m_NextDev is P_IDU)
            {
                P_IDU IDURoom6 = branchT8.m_Pipe6.m_NextDev as P_IDU;
                CalcResult += IDURoom6.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue;
            }
            if (branchT8.m_Pipe7.m_NextDev is P_IDU)
            {
                P_IDU IDURoom7 = branchT8.m_Pipe7.m_NextDev as P_IDU;
                CalcResult += IDURoom7.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue;
            }
            if (branchT8.m_Pipe8.m_NextDev is P_IDU)
            {
                P_IDU IDURoom8 = branchT8.m_Pipe8.m_NextDev as P_IDU;
                CalcResult += IDURoom8.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue;
            }

            Energy TotalCapa = new Energy();
            TotalCapa.CalcValue = CalcResult;
            return TotalCapa;
        }

        private static Energy GetBranchCapaOfBranchT(CuPipe Pipe)
        {
            // Returns the IDU's own m_douUnitCapa object for an IDU outlet, and a new Energy
            // otherwise; callers read only its CalcValue.
            if (Pipe.m_NextDev is P_IDU)
            {
                P_IDU IndoorUnit = Pipe.m_NextDev as P_IDU;
                return IndoorUnit.m_IDU.m_IDUInfo.m_douUnitCapa;
            }
            return new Energy();
        }
        #endregion

        #region Branch And Variable Pipe

        /// <summary>
        /// 检查分歧管与变径管尺寸是否相等，并登记检查结果
        /// </summary>
        /// <param name="PipingSys">配管系统</param>
        /// <returns>是否相等</returns>
        public bool CheckBranchAndVariable(HeatPumpPipingSys PipingSys)
        {
            // Unlike the other entry points, the system's existing items are not cleared before
            // this item is added.
            PipingCheckItem CheckItem = CheckBranchAndVariableFinish(PipingSys);
            PipingHelper.AddCheckItem(PipingSys, CheckItem, false);
            return CheckItem.m_IsSuccess;
        }

        /// <summary>
        /// 检查分歧管与变径管尺寸是否相等
        /// </summary>
        /// <param name="PipingSys">配管系统</param>
        /// <returns>检查结果</returns>
        public PipingCheckItem CheckBranchAndVariableFinish(HeatPumpPipingSys PipingSys)
        {
            // First compares the total side of a branch upstream of the main pipe, when there is
            // one, with the main pipe. It then walks downstream from the main pipe. Each step runs
            // only if the previous one succeeded, and the last item computed is returned.
            PipingCheckItem CheckItem = new PipingCheckItem();

            List<BasePipe> LtPipes = new List<BasePipe>();
            try
            {
                if (PipingSys.m_OutdoorPipingSys.m_MainPipe.m_UpstreamDev is BaseBranch)
                {
                    BaseBranch BB = PipingSys.m_OutdoorPipingSys.m_MainPipe.m_UpstreamDev as BaseBranch;
                    DBPipingBranchHelper HP_PipingBranchHelper = DBPipingBranchHelper.GetInstance();
                    // The diameter record of the branch model supplies only the text shown in the
                    // tip.
                    BranchDiameter BDia = HP_PipingBranchHelper.GetBranchDiameter(BB.m_strModel);

                    if (!CheckBranchDiaAndVariableIsMatch(BB.m_branchTotal, PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe))
                    {
                        LtPipes.Add(PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe);
                        CheckItem.m_IsSuccess = false;
                        CheckItem.AddPipingTip(MesType.Error, "P30001", LtPipes, BB.m_DevName, PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_DevName, BB.m_DevName, PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_DevName, BDia.BranchTotal.String_Gas_Low, BDia.BranchTotal.String_Gas_High, BDia.BranchTotal.String_Liquid);
                    }
                    else
                    {
                        // The upstream branch's outlets are also checked through BranchPipeCheck,
                        // which recurses downstream.
                        CheckItem = BranchPipeCheck(BB);
                    }
                }

                if (CheckItem.m_IsSuccess)
                {
                    // The downstream walk replaces the item, so a success from the upstream step
                    // is not kept as a separate result.
                    CheckItem = BranchTotalPipeCheck(PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe);
                }
            }
            catch (Exception e)
            {
                VRFHelper.Logger.Log(LogType.Error, e);
            }
            return CheckItem;
        }

        /// <summary>
        /// Checks the device at the far end of Pipe: a branch must have its total side match Pipe,
        /// after which BranchPipeCheck continues into its outlets. Any other device returns a fresh
        /// item, which ends that path of the recursion.
        /// </summary>
        private PipingCheckItem BranchTotalPipeCheck(CuPipe Pipe)
        {
            DBPipingBranchHelper HP_PipingBranchHelper = DBPipingBranchHelper.GetInstance();
            PipingCheckItem CheckItem = new PipingCheckItem();
            List<BasePipe> LtPipes = new List<BasePipe>();

            switch (Pipe.m_NextDev.m_DevType)
            {
                case DevType.BranchYCombinedKIT:
                    BaseBranch BB = Pipe.m_NextDev as BaseBranch;
                    BranchDiameter BDia = HP_PipingBranchHelper.GetBranchDiameter(BB.m_strModel);

                    //对总管的气管低压管径进行赋值
                    BB.m_branchTotal.m_Pipe.m_douGaseLow = Pipe.m_douGaseLow;

                    // The branch's total-side low-gas diameter was just set from Pipe, so for this
                    // device type only the liquid and high-gas diameters can mismatch. The
                    // assignment stays on the model after the check.
                    if (!CheckBranchDiaAndVariableIsMatch(BB.m_branchTotal, Pipe))
                    {
                        LtPipes.Add(Pipe);
                        CheckItem.m_IsSuccess = false;
                        CheckItem.AddPipingTip(MesType.Error, "P30001", LtPipes, BB.m_DevName, Pipe.m_DevName, BB.m_DevName, Pipe.m_DevName, BDia.BranchTotal.String_Gas_Low, BDia.BranchTotal.String_Gas_High, BDia.BranchTotal.String_Liquid);
                    }
                    else
                    {
                        CheckItem = BranchPipeCheck(BB);
                    }
                    break;
                case DevType.BranchY:
                case DevType.BranchA:
                case DevType.BranchT4:
                case DevType.BranchT8:
                    // The plain branch types share one path; only the combined kit gets the
                    // diameter assignment above.
                    BaseBranch BB2 = Pipe.m_NextDev as BaseBranch;
                    BranchDiameter BDia2 = HP_PipingBranchHelper.GetBranchDiameter(BB2.m_strModel);

                    if (!CheckBranchDiaAndVariableIsMatch(BB2.m_branchTotal, Pipe))
                    {
                        LtPipes.Add(Pipe);
                        CheckItem.m_IsSuccess = false;
                        CheckItem.AddPipingTip(MesType.Error, "P30001", LtPipes, BB2.m_DevName, Pipe.m_DevName, BB2.m_DevName, Pipe.m_DevName, BDia2.BranchTotal.String_Gas_Low, BDia2.BranchTotal.String_Gas_High, BDia2.BranchTotal.String_Liquid);
                    }
                    else
                    {
                        CheckItem = BranchPipeCheck(BB2);
                    }
                    break;
                default: break;
            }
            return CheckItem;
        }

        private PipingCheckItem BranchPipeCheck(BaseBranch Branch)
        {
            // Checks each outlet of Branch against its outlet-side diameter record and recurses
            // into the outlet pipe's downstream device through BranchTotalPipeCheck. Each outlet
            // is checked only while the item so far succeeds, so the walk is depth-first and stops
            // at the first mismatch anywhere below.
            DBPipingBranchHelper HP_PipingBranchHelper = DBPipingBranchHelper.GetInstance();
            BranchDiameter BDia = HP_PipingBranchHelper.GetBranchDiameter(Branch.m_strModel);

            PipingCheckItem CheckItem = new PipingCheckItem();
            // Shared across outlets, but at most one tip is added per call because later outlets
            // are skipped after a failure.
            List<BasePipe> LtPipes = new List<BasePipe>();
            switch (Branch.m_DevType)
            {
                case DevType.BranchY:
                case DevType.BranchA:
                    BranchY BY = Branch as BranchY;
                    // BranchY and BranchA compare outlet 1 with m_Branch_W and outlet 2 with
                    // m_Branch_Z.
                    if (!CheckBranchDiaAndVariableIsMatch(BY.m_Branch_W, BY.m_Pipe1))
                    {
                        LtPipes.Add(BY.m_Pipe1);
                        CheckItem.m_IsSuccess = false;
                        CheckItem.AddPipingTip(MesType.Error, "P30001", LtPipes, BY.m_DevName, BY.m_Pipe1.m_DevName, BY.m_DevName, BY.m_Pipe1.m_DevName, BDia.Branch_W.String_Gas_Low, BDia.Branch_W.String_Gas_High, BDia.Branch_W.String_Liquid);
                    }
                    else
                    {
                        CheckItem = BranchTotalPipeCheck(BY.m_Pipe1);
                    }

                    if (CheckItem.m_IsSuccess)
                    {
                        if (!CheckBranchDiaAndVariableIsMatch(BY.m_Branch_Z, BY.m_Pipe2))
                        {
                            LtPipes.Add(BY.m_Pipe2);
                            CheckItem.m_IsSuccess = false;
                            CheckItem.AddPipingTip(MesType.Error, "P30001", LtPipes, BY.m_DevName, BY.m_Pipe2.m_DevName, BY.m_DevName, BY.m_Pipe2.m_DevName, BDia.Branch_Z.String_Gas_Low, BDia.Branch_Z.String_Gas_High, BDia.Branch_Z.String_Liquid);
                        }
                        else
                        {
                            CheckItem = BranchTotalPipeCheck(BY.m_Pipe2);
                        }
                    }
                    break;
                case DevType.BranchT4:
                    BranchT4 BT4 = Branch as BranchT4;
                    if (!CheckBranchDiaAndVariableIsMatch(BT4.m_Branch1, BT4.m_Pipe1))
                    {
                        LtPipes.Add(BT4.m_Pipe1);
                        CheckItem.m_IsSuccess = false;
                        // T4 and T8 tips show the Branch_Z diameter strings for every outlet.
                        CheckItem.AddPipingTip(MesType.Error, "P30001", LtPipes, BT4.m_DevName, BT4.m_Pipe1.m_DevName, BT4.m_DevName, BT4.m_Pipe1.m_DevName, BDia.Branch_Z.String_Gas_Low, BDia.Branch_Z.String_Gas_High, BDia.Branch_Z.String_Liquid);
                    }
                    else
                    {
                        CheckItem = BranchTotalPipeCheck(BT4.m_Pipe1);
                    }
                    if (CheckItem.m_IsSuccess)
                    {
                        if (!CheckBranchDiaAndVariableIsMatch(BT4.m_Branch2, BT4.m_Pipe2))
                        {
                            LtPipes.Add(BT4.m_Pipe2);
                            CheckItem.m_IsSuccess = false;
                            CheckItem.AddPipingTip(MesType.Error, "P30001", LtPipes, BT4.m_DevName, BT4.m_Pipe2.m_DevName, BT4.m_DevName, BT4.m_Pipe2.m_DevName, BDia.Branch_Z.String_Gas_Low, BDia.Branch_Z.String_Gas_High, BDia.Branch_Z.String_Liquid);
                        } 
                        else
                        {
                            CheckItem = BranchTotalPipeCheck(BT4.m_Pipe2);
                        }
                    } 
                    // Outlets 3 and 4 of a T4 are skipped when they lead to an XDev; outlets 1 and
                    // 2 are always checked.
                    if (CheckItem.m_IsSuccess && !(BT4.m_Pipe3.m_NextDev is XDev))
                    {
                        if (!CheckBranchDiaAndVariableIsMatch(BT4.m_Branch3, BT4.m_Pipe3))
                        {
                            LtPipes.Add(BT4.m_Pipe3);
                            CheckItem.m_IsSuccess = false;
                            CheckItem.AddPipingTip(MesType.Error, "P30001", LtPipes, BT4.m_DevName, BT4.m_Pipe3.m_DevName, BT4.m_DevName, BT4.m_Pipe3.m_DevName, BDia.Branch_Z.String_Gas_Low, BDia.Branch_Z.String_Gas_High, BDia.Branch_Z.String_Liquid);
                        }
                        else
                        {
                            CheckItem = BranchTotalPipeCheck(BT4.m_Pipe3);
                        }
                    }
                    if (CheckItem.m_IsSuccess && !(BT4.m_Pipe4.m_NextDev is XDev))
                    {
                        if (!CheckBranchDiaAndVariableIsMatch(BT4.m_Branch4, BT4.m_Pipe4))
                        {
                            LtPipes.Add(BT4.m_Pipe4);
                            CheckItem.m_IsSuccess = false;
                            CheckItem.AddPipingTip(MesType.Error, "P30001", LtPipes, BT4.m_DevName, BT4.m_Pipe4.m_DevName, BT4.m_DevName, BT4.m_Pipe4.m_DevName, BDia.Branch_Z.String_Gas_Low, BDia.Branch_Z.String_Gas_High, BDia.Branch_Z.String_Liquid);
                        }
                        else
                        {
                            CheckItem = BranchTotalPipeCheck(BT4.m_Pipe4);
                        }
                    }
                    break;
                case DevType.BranchT8:
                    BranchT8 BT8 = Branch as BranchT8;
                    if (!CheckBranchDiaAndVariableIsMatch(BT8.m_Branch1, BT8.m_Pipe1))
                    {
                        LtPipes.Add(BT8.m_Pipe1);
                        CheckItem.m_IsSuccess = false;
                        CheckItem.AddPipingTip(MesType.Error, "P30001", LtPipes, BT8.m_DevName, BT8.m_Pipe1.m_DevName, BT8.m_DevName, BT8.m_Pipe1.m_DevName, BDia.Branch_Z.String_Gas_Low, BDia.Branch_Z.String_Gas_High, BDia.Branch_Z.String_Liquid);
                    }
                    else
                    {
                        CheckItem = BranchTotalPipeCheck(BT8.m_Pipe1);
                    }
                    if (CheckItem.m_IsSuccess)
                    {
                        if (!CheckBranchDiaAndVariableIsMatch(BT8.m_Branch2, BT8.m_Pipe2))
                        {
                            LtPipes.Add(BT8.m_Pipe2);
                            CheckItem.m_IsSuccess = false;
                            CheckItem.AddPipingTip(MesType.Error, "P30001", LtPipes, BT8.m_DevName, BT8.m_Pipe2.m_DevName, BT8.m_DevName, BT8.m_Pipe2.m_DevName, BDia.Branch_Z.String_Gas_Low, BDia.Branch_Z.String_Gas_High, BDia.Branch_Z.String_Liquid);
                        }
                        else
                        {
                            CheckItem = BranchTotalPipeCheck(BT8.m_Pipe2);
                        }
                    }
                    if (CheckItem.m_IsSuccess)
                    {
                        if (!CheckBranchDiaAndVariableIsMatch(BT8.m_Branch3, BT8.m_Pipe3))
                        {
                            LtPipes.Add(BT8.m_Pipe3);
                            CheckItem.m_IsSuccess = false;
                            CheckItem.AddPipingTip(MesType.Error, "P30001", LtPipes, BT8.m_DevName, BT8.m_Pipe3.m_DevName, BT8.m_DevName, BT8.m_Pipe3.m_DevName, BDia.Branch_Z.String_Gas_Low, BDia.Branch_Z.String_Gas_High, BDia.Branch_Z.String_Liquid);
                        }
                        else
                        {
                            CheckItem = BranchTotalPipeCheck(BT8.m_Pipe3);
                        }
                    }
                    if (CheckItem.m_IsSuccess)
                    {
                        if (!CheckBranchDiaAndVariableIsMatch(BT8.m_Branch4, BT8.m_Pipe4))
                        {
                            LtPipes.Add(BT8.m_Pipe4);
                            CheckItem.m_IsSuccess = false;
                            CheckItem.AddPipingTip(MesType.Error, "P30001", LtPipes, BT8.m_DevName, BT8.m_Pipe4.m_DevName, BT8.m_DevName, BT8.m_Pipe4.m_DevName, BDia.Branch_Z.String_Gas_Low, BDia.Branch_Z.String_Gas_High, BDia.Branch_Z.String_Liquid);
                        }
                        else
                        {
                            CheckItem = BranchTotalPipeCheck(BT8.m_Pipe4);
                        }
                    }
                    // On a T8, outlets 1 to 4 are always checked, while outlets 5 to 8 are skipped
                    // when they lead to an XDev.
                    if (CheckItem.m_IsSuccess && !(BT8.m_Pipe5.m_NextDev is XDev))
                    {
                        if (!CheckBranchDiaAndVariableIsMatch(BT8.m_Branch5, BT8.m_Pipe5))
                        {
                            LtPipes.Add(BT8.m_Pipe5);
                            CheckItem.m_IsSuccess = false;
                            CheckItem.AddPipingTip(MesType.Error, "P30001", LtPipes, BT8.m_DevName, BT8.m_Pipe5.m_DevName, BT8.m_DevName, BT8.m_Pipe5.m_DevName, BDia.Branch_Z.String_Gas_Low, BDia.Branch_Z.String_Gas_High, BDia.Branch_Z.String_Liquid);
                        }
                        else
                        {
                            CheckItem = BranchTotalPipeCheck(BT8.m_Pipe5);
                        }
                    }
                    if (CheckItem.m_IsSuccess && !(BT8.m_Pipe6.m_NextDev is XDev))
                    {
                        if (!CheckBranchDiaAndVariableIsMatch(BT8.m_Branch6, BT8.m_Pipe6))
                        {
                            LtPipes.Add(BT8.m_Pipe6);
                            CheckItem.m_IsSuccess = false;
                            CheckItem.AddPipingTip(MesType.Error, "P30001", LtPipes, BT8.m_DevName, BT8.m_Pipe6.m_DevName, BT8.m_DevName, BT8.m_Pipe6.m_DevName, BDia.Branch_Z.String_Gas_Low, BDia.Branch_Z.String_Gas_High, BDia.Branch_Z.String_Liquid);
                        }
                        else
                        {
                            CheckItem = BranchTotalPipeCheck(BT8.m_Pipe6);
                        }
                    }
                    if (CheckItem.m_IsSuccess && !(BT8.m_Pipe7.m_NextDev is XDev))
                    {
                        if (!CheckBranchDiaAndVariableIsMatch(BT8.m_Branch7, BT8.m_Pipe7))
                        {
                            LtPipes.Add(BT8.m_Pipe7);
                            CheckItem.m_IsSuccess = false;
                            CheckItem.AddPipingTip(MesType.Error, "P30001", LtPipes, BT8.m_DevName, BT8.m_Pipe7.m_DevName, BT8.m_DevName, BT8.m_Pipe7.m_DevName, BDia.Branch_Z.String_Gas_Low, BDia.Branch_Z.String_Gas_High, BDia.Branch_Z.String_Liquid);
                        }
                        else
                        {
                            CheckItem = BranchTotalPipeCheck(BT8.m_Pipe7);
                        }
                    }
                    if (CheckItem.m_IsSuccess && !(BT8.m_Pipe8.m_NextDev is XDev))
                    {
                        if (!CheckBranchDiaAndVariableIsMatch(BT8.m_Branch8, BT8.m_Pipe8))
                        {
                            LtPipes.Add(BT8.m_Pipe8);
                            CheckItem.m_IsSuccess = false;
                            CheckItem.AddPipingTip(MesType.Error, "P30001", LtPipes, BT8.m_DevName, BT8.m_Pipe8.m_DevName, BT8.m_DevName, BT8.m_Pipe8.m_DevName, BDia.Branch_Z.String_Gas_Low, BDia.Branch_Z.String_Gas_High, BDia.Branch_Z.String_Liquid);
                        }
                        else
                        {
                            CheckItem = BranchTotalPipeCheck(BT8.m_Pipe8);
                        }
                    }
                    break;
                // Combined kits use the same W/Z pairing as BranchY for their two outlets.
                case DevType.BranchYCombinedKIT:
                    BranchYCombinedKIT BKit = Branch as BranchYCombinedKIT;
                    if (!CheckBranchDiaAndVariableIsMatch(BKit.m_Branch_W, BKit.m_Pipe1))
                    {
                        LtPipes.Add(BKit.m_Pipe1);
                        CheckItem.m_IsSuccess = false;
                        CheckItem.AddPipingTip(MesType.Error, "P30001", LtPipes, BKit.m_DevName, BKit.m_Pipe1.m_DevName, BKit.m_DevName, BKit.m_Pipe1.m_DevName, BDia.Branch_W.String_Gas_Low, BDia.Branch_W.String_Gas_High, BDia.Branch_W.String_Liquid);
                    }
                    else
                    {
                        CheckItem = BranchTotalPipeCheck(BKit.m_Pipe1);
                    }

                    if (CheckItem.m_IsSuccess)
                    {
                        if (!CheckBranchDiaAndVariableIsMatch(BKit.m_Branch_Z, BKit.m_Pipe2))
                        {
                            LtPipes.Add(BKit.m_Pipe2);
                            CheckItem.m_IsSuccess = false;
                            CheckItem.AddPipingTip(MesType.Error, "P30001", LtPipes, BKit.m_DevName, BKit.m_Pipe2.m_DevName, BKit.m_DevName, BKit.m_Pipe2.m_DevName, BDia.Branch_Z.String_Gas_Low, BDia.Branch_Z.String_Gas_High, BDia.Branch_Z.String_Liquid);
                        }
                        else
                        {
                            CheckItem = BranchTotalPipeCheck(BKit.m_Pipe2);
                        }
                    }
                    break;
                // BranchYCombined returns the fresh item, so nothing below it is checked.
                case DevType.BranchYCombined:
                    break;
                default: break;
            }
            return CheckItem;
        }

        /// <summary>
        /// Returns true when every one of the three diameters (liquid, low-pressure gas,
        /// high-pressure gas) either equals the branch's own diameter or is bridged by the branch's
        /// reducer. When the calculation setting's m_DiaSet is RE_Set.NS_RE, the whole comparison
        /// is skipped and every pipe counts as matching.
        /// </summary>
        private bool CheckBranchDiaAndVariableIsMatch(BranchPipe Branch, CuPipe Pipe)
        {
            // The calculation setting is read on every call, so a change to it affects the next
            // check without any other step.
            if (ProjectContainerHelpr.GetInstance().GetCalcSetting().m_DiaSet == RE_Set.NS_RE)
            {
                return true;
            }
            bool GZero = true;
            bool BZero = true;
            bool LZero = true;

            // Each diameter is checked separately, and an equal diameter leaves its flag true
            // without consulting the reducer. GZero carries the liquid result and LZero the
            // high-gas result; all three flags are combined with AND.
            if (Branch.m_Pipe.m_douLiquid.Value != Pipe.m_douLiquid.Value)
            {
                GZero = CheckVariableIsMatch(Branch.m_varPipe_L, Branch.m_Pipe.m_douLiquid, Pipe.m_douLiquid);
            }
            if (Branch.m_Pipe.m_douGaseLow.Value != Pipe.m_douGaseLow.Value)
            {
                BZero = CheckVariableIsMatch(Branch.m_varPipe_GL, Branch.m_Pipe.m_douGaseLow, Pipe.m_douGaseLow);
            }
            if (Branch.m_Pipe.m_douGaseHigh.Value != Pipe.m_douGaseHigh.Value)
            {
                LZero = CheckVariableIsMatch(Branch.m_varPipe_GH, Branch.m_Pipe.m_douGaseHigh, Pipe.m_douGaseHigh);
            }
            return GZero && BZero && LZero;
        }

        private bool CheckVariableIsMatch(VariablePipe VarPipe, PipeDimension branch, PipeDimension pipe)
        {
            // A reducer bridges the gap only if its branch side equals the branch diameter and its
            // pipe side equals the pipe diameter, compared by Value. Example: branch 12.7, pipe
            // 9.52 and a reducer from 12.7 to 9.52 match; a reducer from 12.7 to 6.35 does not.
            return VarPipe.BranchSide.Value == branch.Value && VarPipe.PipeSide.Value == pipe.Value;
        }

        #endregion

        #region  报告书专用方法

        /// <summary>
        /// Builds one report row per SystemIDU with its name, customer model and six lengths as
        /// UIValue. These are the actual and equivalent lengths from the first ODU, from the first
        /// branch and from the nearest branch.
        /// </summary>
        public List<IndoorUnitPipingInformation> GetIndoorUnitPipingInformation(HeatPumpPipingSys PipingSys)
        {
            Dictionary<Guid, IndoorUnitPipingInformation> Dic = new Dictionary<Guid, IndoorUnitPipingInformation>();
            foreach (SystemIDU IDU in PipingSys.m_IndoorPipingSys.m_SysIDU)
            {
                // Rows are keyed by m_GuidSelf, so two SystemIDU entries sharing a Guid leave only
                // the later one.
                Dic[IDU.m_GuidSelf] = new IndoorUnitPipingInformation();
                Dic[IDU.m_GuidSelf].IDU_Guid = IDU.m_GuidSelf;
                Dic[IDU.m_GuidSelf].m_Name = IDU.m_IDUName;
                Dic[IDU.m_GuidSelf].m_Model = IDU.m_IDUInfo.m_strModelCustomer;
                Dic[IDU.m_GuidSelf].m_ActLengthFromFirstODU = PipingSys.CalcIDUToODUActualLength(IDU).UIValue;
                Dic[IDU.m_GuidSelf].m_EqtLengthFromFirstODU = PipingSys.CalcIDUToODUEquiveLength(IDU).UIValue;
                Dic[IDU.m_GuidSelf].m_ActLengthFromFirstBranch = PipingSys.CalcIDUToFirstBranchActualLength(IDU).UIValue;
                Dic[IDU.m_GuidSelf].m_EqtLengthFromFirstBranch = PipingSys.CalcIDUToFirstBranchEquiveLength(IDU).UIValue;
                Dic[IDU.m_GuidSelf].m_ActLengthFromNearestBranch = PipingSys.CalcIDUToNearestBranchActualLength(IDU).UIValue;
                Dic[IDU.m_GuidSelf].m_EqtLengthFromNearestBranch = PipingSys.CalcIDUToNearestBranchEquiveLength(IDU).UIValue;
                // The sign of m_douFailToODU picks the column. Negative values go to
                // m_UpperThanODU as an absolute, zero or positive values go to m_LowerThanODU, and
                // the other column shows "/". Example: -3.5 gives upper "3.5" and lower "/".
                if (IDU.m_IDUDgnContext.m_douFailToODU.CalcValue < 0)
                {
                    Dic[IDU.m_GuidSelf].m_UpperThanODU = Math.Abs(IDU.m_IDUDgnContext.m_douFailToODU.UIValue).ToString();
                    Dic[IDU.m_GuidSelf].m_LowerThanODU = "/";
                }
                else
                {
                    Dic[IDU.m_GuidSelf].m_UpperThanODU = "/";
                    Dic[IDU.m_GuidSelf].m_LowerThanODU = Math.Abs(IDU.m_IDUDgnContext.m_douFailToODU.UIValue).ToString();
                }
            }
            return Dic.Values.ToList();
        }
        #endregion
    }
}
