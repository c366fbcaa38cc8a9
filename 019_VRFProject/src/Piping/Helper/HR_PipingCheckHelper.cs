/*
 * Validates a heat-recovery piping system against rules for length, height difference, converter
 * capacity, connections and pipe sizes, and records what fails on the system. Most instance checks
 * follow one pattern. Each reads a limit for the system type from the static DBPipingCheckHelper,
 * measures the value through the indoor or outdoor subsystem, and returns a PipingCheckItem with
 * the limit, the actual value and an error tip naming the pipes or devices to highlight.
 * PipeSysCheck runs these checks concurrently, then clears the system's items and adds the results
 * one by one. The static methods write error codes straight into PipingSys.m_Mes or set pipes'
 * m_IsShowError flags. The pipe-size check walks the tree recursively from the main pipe.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VRFModel.Enum;
using VRFCommon;
using VRFSelectionLogic;
using VRFDataBase;
using VRFCommon.Units;
using VRFModel.Piping.PipeDevice;
using VRFProject.IndoorUnit;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.Enum;
using VRFProject.Piping.PipingComponent.Device;
using VRFProject.Piping.PipingSys;
using VRFProject.Report;

namespace VRFProject.Piping.Helper
{
    [Serializable]
    public class HR_PipingCheckHelper
    {
        #region 成员变量
        /// <summary>
        /// Private, so outside code can only get the object through GetInstance, which is also what
        /// assigns the static CheckHelper. Every limit-reading check below depends on CheckHelper.
        /// </summary>
        private HR_PipingCheckHelper()
        {
        }

        /// <summary>
        /// Assigned once, by the first GetInstance call, and shared by all instance checks. They
        /// use it to look up limits by system type and check type.
        /// </summary>
        private static DBPipingCheckHelper CheckHelper;
        /// <summary>
        /// The cached single instance. The null test in GetInstance uses it to decide whether the
        /// helpers still need to be fetched.
        /// </summary>
        private static HR_PipingCheckHelper Instance;
        private static HR_PipingSelectHelper selectInstatnce;
        #endregion
        #region 全局方法

        /// <summary>
        /// The first call creates the instance and fetches both helper singletons. Later calls
        /// return the cached object without touching the helpers again, so the helpers are whatever
        /// existed at that first call.
        /// </summary>
        public static HR_PipingCheckHelper GetInstance()
        {
            if (Instance == null)
            {
                Instance = new HR_PipingCheckHelper();
                CheckHelper = DBPipingCheckHelper.GetInstance();
                selectInstatnce = HR_PipingSelectHelper.GetInstance();
            }
            return Instance;
        }

        /// <summary>
        /// 使用并行方法计算CTS,请注意添加时多线程冲突
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>
        public bool PipeSysCheck(HeatRecoveryPipingSys PipingSys)
        {
            // Every check is started on the thread pool at once, and each builds its own
            // PipingCheckItem. Nothing is added to PipingSys until all tasks have been awaited
            // further down, so the concurrent part consists only of the measurements.
            var temResult = Task.Run<bool>(async () =>
            {
                // Factor 1 is passed here. CheckFirstBranch_FarestIDU runs the same total-length
                // check again with factor 2 to decide whether it may relax its own limit.
                var t1 = Task.Run<PipingCheckItem>(() => { return CheckTotalLength(PipingSys, 1); });
                var t2 = Task.Run<PipingCheckItem>(() => { return CheckODU_FarestIDU_Actual(PipingSys); });
                var t3 = Task.Run<PipingCheckItem>(() => { return CheckODU_FarestIDU_Equival(PipingSys); });
                // This task itself calls CheckTotalLength, CheckIDU_NearestBranch_lower_40 and
                // CheckFarestIDU_NearestIDU_From_FirstBranch_lower_40. It therefore repeats part
                // of the measuring done by t1, t5 and t10, on the same system at the same time.
                var t4 = Task.Run<PipingCheckItem>(() => { return CheckFirstBranch_FarestIDU(PipingSys); });
                var t5 = Task.Run<PipingCheckItem>(() => { return CheckFarestIDU_NearestIDU_From_FirstBranch(PipingSys); });
                var t6 = Task.Run<PipingCheckItem>(() => { return CheckODU_IDU_Above_Fall(PipingSys); });
                var t7 = Task.Run<PipingCheckItem>(() => { return CheckODU_IDU_Below_Fall(PipingSys); });
                var t8 = Task.Run<PipingCheckItem>(() => { return CheckIDUs_Fall(PipingSys); });
                var t9 = Task.Run<PipingCheckItem>(() => { return CheckMainPipeLength(PipingSys); });
                // Returns one item per indoor unit rather than a single item. Only the one with
                // the largest actual length is recorded further down.
                var t10 = Task.Run<List<PipingCheckItem>>(() => { return CheckIDU_NearestBranch(PipingSys); });
                var t11 = Task.Run<List<PipingCheckItem>>(() =>
                {
                    // The outdoor-side list comes from the shared PipingHelper. Like t10, it is
                    // reduced to its longest entry before anything is recorded.
                    return PipingHelper.CheckODU_to_LengthestODU_Over_Limit(PipingSys.m_OutdoorPipingSys);
                });
                var t12 = Task.Run<PipingCheckItem>(() =>
                {
                    // The indoor and outdoor subsystems are passed separately. The method still
                    // reads the system type from PipingSys for its failure gate, and the same
                    // outdoor subsystem is used for both here.
                    return CheckIDU_BranyYbined_ModeCvert_Length(PipingSys, PipingSys.m_IndoorPipingSys, PipingSys.m_OutdoorPipingSys);
                });
                var t13 = Task.Run<PipingCheckItem>(() => { return Check_IDULength_Over_IDUFall(PipingSys); });
                var t21 = Task.Run<PipingCheckItem>(() => { return Check_ModeCvertSeriesFarestIDU(PipingSys); });
                var t22 = Task.Run<PipingCheckItem>(() => { return Check_ModeCvertSeriesMaxLength(PipingSys); });
                var t23 = Task.Run<PipingCheckItem>(() => { return Check_ModeCvertSeriesMaxFall(PipingSys); });
                var t24 = Task.Run<PipingCheckItem>(() => { return CheckOverModeCvertSeriesCapaLimit(PipingSys); });
                var t31 = Task.Run<PipingCheckItem>(() => { return Check_AHUKIT_To_AHU_Length(PipingSys); });
                var t32 = Task.Run<PipingCheckItem>(() => { return Check_AHUKIT_DiffLengthBetweenGasLiquid(PipingSys); });


                // Awaiting in this fixed order does not make the work sequential, because all
                // tasks are already running. It only fixes the order in which results are read.
                // The checks in this class catch and log their own exceptions, so they hand back
                // an item rather than faulting the task.
                PipingCheckItem CheckItem1 = await t1;
                PipingCheckItem CheckItem2 = await t2;
                PipingCheckItem CheckItem3 = await t3;
                PipingCheckItem CheckItem4 = await t4;
                PipingCheckItem CheckItem5 = await t5;
                PipingCheckItem CheckItem6 = await t6;
                PipingCheckItem CheckItem7 = await t7;
                PipingCheckItem CheckItem8 = await t8;
                PipingCheckItem CheckItem9 = await t9;
                List<PipingCheckItem> CheckItem10 = await t10;
                List<PipingCheckItem> CheckItem11 = await t11;
                PipingCheckItem CheckItem12 = await t12;
                PipingCheckItem CheckItem13 = await t13;
                PipingCheckItem CheckItem21 = await t21;
                PipingCheckItem CheckItem22 = await t22;
                PipingCheckItem CheckItem23 = await t23;
                PipingCheckItem CheckItem24 = await t24;
                PipingCheckItem CheckItem31 = await t31;
                PipingCheckItem CheckItem32 = await t32;

                // Clearing happens after every await. The previous items therefore stay in place
                // while the checks measure, and are then replaced in one sequential pass on this
                // single continuation.
                PipingSys.CheckItemsClear();

                // Items are added one at a time from this single continuation, so no concurrent
                // task writes to PipingSys. How a passing item is treated, and what the false
                // argument means, is decided inside PipingHelper.AddCheckItem.
                PipingHelper.AddCheckItem(PipingSys, CheckItem1,false);
                PipingHelper.AddCheckItem(PipingSys, CheckItem2, false);
                PipingHelper.AddCheckItem(PipingSys, CheckItem3, false);
                PipingHelper.AddCheckItem(PipingSys, CheckItem4, false);
                PipingHelper.AddCheckItem(PipingSys, CheckItem5, false);
                PipingHelper.AddCheckItem(PipingSys, CheckItem6, false);
                PipingHelper.AddCheckItem(PipingSys, CheckItem7, false);
                PipingHelper.AddCheckItem(PipingSys, CheckItem8, false);
                // The main-pipe length result is recorded only for VALVAFEN6 systems. The check itself
                // also only fails on VALVAFEN6.
                if (PipingSys.m_OutdoorPipingSys.m_PipingSysType == PipingSysType.HR_VQ)
                {
                    PipingHelper.AddCheckItem(PipingSys, CheckItem9, false);
                }

                // An empty list adds nothing for this check, for example when no pipe in the
                // indoor subsystem ends at an indoor unit.
                if (CheckItem10.Count > 0)
                {
                    // The maximum is taken over the displayed value, converted back from its
                    // string, so it is compared in the user's length unit. Example: actual lengths
                    // of 12.5, 30 and 30 give a maximum of 30.
                    var MaxActualLegth = CheckItem10.Max((item) => Convert.ToDouble(item.m_Actual.UIValue.ToString()));
                    // FirstOrDefault returns the first item equal to the maximum. With 12.5, 30
                    // and 30, the earlier 30 is recorded and the second 30 is ignored.
                    var Item = CheckItem10.FirstOrDefault((item) => Convert.ToDouble(item.m_Actual.UIValue.ToString()) == MaxActualLegth);
                    PipingHelper.AddCheckItem(PipingSys, Item, false);
                }
                // The same reduction is applied to the outdoor-side results: only the first item
                // holding the largest displayed actual length is recorded.
                if (CheckItem11.Count > 0)
                {
                    var MaxActualLegth = CheckItem11.Max((item) => Convert.ToDouble(item.m_Actual.UIValue.ToString()));
                    var Item = CheckItem11.FirstOrDefault((item) => Convert.ToDouble(item.m_Actual.UIValue.ToString()) == MaxActualLegth);
                    PipingHelper.AddCheckItem(PipingSys, Item, false);
                }
                // The remaining single-item checks are added in a fixed order after the two
                // reduced lists. They are added without a system-type gate, since any gating is
                // done inside each check.
                PipingHelper.AddCheckItem(PipingSys, CheckItem12, false);
                PipingHelper.AddCheckItem(PipingSys, CheckItem13, false);
                PipingHelper.AddCheckItem(PipingSys, CheckItem21, false);
                PipingHelper.AddCheckItem(PipingSys, CheckItem22, false);
                PipingHelper.AddCheckItem(PipingSys, CheckItem23, false);
                PipingHelper.AddCheckItem(PipingSys, CheckItem24, false);
                PipingHelper.AddCheckItem(PipingSys, CheckItem31, false);
                PipingHelper.AddCheckItem(PipingSys, CheckItem32, false);
                // Pass or fail comes from the tips accumulated on the system's message object, not
                // from the items' own m_IsSuccess flags. Any tip present there after the adds
                // makes the whole check false.
                if (PipingSys.m_Mes.m_Tips.Count > 0)
                {
                    return false;
                }
                else { return true; }
            });
            // Blocks the caller until the whole batch finishes. The awaits run inside the outer
            // Task.Run on a pool thread, so resuming them does not depend on the caller's
            // synchronization context.
            return temResult.Result;
        }

        /// <summary>
        /// 安全制冷剂检测
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>
        public bool CheckSafetyOfRefrigerant(HeatRecoveryPipingSys PipingSys)
        {
            var Helper = AreaMinRefrigerantHelper.GetInstance();
            // The system's check items are cleared through CheckItemsClear before the single
            // refrigerant item is evaluated. Calling this after PipeSysCheck therefore replaces
            // that method's recorded items.
            PipingSys.CheckItemsClear();
            var CheckItem = Helper.CheckSafetyOfRefrigerant(PipingSys);
            // Only a failing item is recorded; a passing result adds nothing. The return value
            // again depends on whether m_Mes.m_Tips holds any entry afterwards.
            if (!CheckItem.m_IsSuccess)
            {
                PipingHelper.AddCheckItem(PipingSys, CheckItem,false);
            }
            if (PipingSys.m_Mes.m_Tips.Count > 0)
            {
                return false;
            }
            else { return true; }
        }

        /// <summary>
        /// 内机合并后长度限制检测
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <param name="IndoorPipingSys"></param>
        /// <returns></returns>
        public PipingCheckItem CheckIDU_BranyYbined_ModeCvert_Length(HeatRecoveryPipingSys PipingSys, HR_IndoorPipingSys IndoorPipingSys, BaseOutdoorPipingSys m_OutdoorPipingSys)
        {
            PipingCheckItem CheckItem = new PipingCheckItem();
            List<BasePipe> ltPipes = new List<BasePipe>();
            try
            {
                // The limit is looked up with the type of the m_OutdoorPipingSys argument, while
                // the failure gate below reads PipingSys.m_OutdoorPipingSys. PipeSysCheck passes
                // the same subsystem for both.
                double douLimplimitValue = CheckHelper.GetPipingLimitValue(m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.InUnitTOModeCvertLength, false);
                // The limit is handed to the measuring method as an input, and that method also
                // fills ltPipes. ltPipes becomes the highlight list of the tip if the item fails.
                double douActual = IndoorPipingSys.GetLengthIDU_BranchCombined_ModeCvert(douLimplimitValue, ltPipes);
                CheckItem.m_CheckType = PipingCheckItemType.InUnitTOModeCvertLength;
                CheckItem.m_Limit = new Length { CalcValue = douLimplimitValue };
                CheckItem.m_Actual = new Length { CalcValue = douActual };
                // The actual length is always recorded, but it is only marked failed on VALVAFEN7
                // systems.
                if (PipingSys.m_OutdoorPipingSys.m_PipingSysType == PipingSysType.HP_A6)
                {
                    // Strict comparison, so an actual length equal to the limit passes. Example:
                    // with a limit of 15, an actual length of 15 passes and 15.2 fails.
                    if (douLimplimitValue < douActual)
                    {
                        CheckItem.m_IsSuccess = false;
                        CheckItem.AddPipingTip(MesType.Error, "P10041", ltPipes,
                                               CheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit,
                                               CheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                    }
                }
            }
            catch (Exception ex)
            {
                // On any exception the error is logged and the partly filled item is returned as
                // it stands. The caller cannot tell it apart from a normal result.
                VRFCommon.VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return CheckItem;
        }

        public PipingCheckItem CheckTotalLength(HeatRecoveryPipingSys PipingSys, int factor)
        {
            PipingCheckItem CheckItem = new PipingCheckItem();
            try
            {
                // The total is the outdoor main pipe plus everything the indoor side sums from the
                // first branch, with factor passed through unchanged. Example: a main pipe of 20
                // and an indoor total of 485 give 505, which fails against a limit of 500; exactly
                // 500 would pass.
                double douPipeLength = PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLength.CalcValue;
                double douODU_FarestIDULength = PipingSys.m_IndoorPipingSys.CalcTotalLengthFromFirstBranch(factor);
                double douLimplimitValue = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.TotalActualLength, false);
                CheckItem.m_CheckType = PipingCheckItemType.TotalActualLength;
                CheckItem.m_Limit = new Length { CalcValue = douLimplimitValue };
                CheckItem.m_Actual = new Length { CalcValue = douPipeLength + douODU_FarestIDULength };
                if (douLimplimitValue < douPipeLength + douODU_FarestIDULength)
                {
                    CheckItem.m_IsSuccess = false;
                    // Every pipe of both subsystems is highlighted, because an excess in the total
                    // cannot be traced to a single run. foreach casts each element to CuPipe, so
                    // an element of another pipe type would throw and end in the catch block.
                    List<BasePipe> ltPipes = new List<BasePipe>();
                    foreach (CuPipe pipe in PipingSys.m_OutdoorPipingSys.GetAllPipes())
                    {
                        ltPipes.Add(pipe);
                    }
                    foreach (CuPipe pipe in PipingSys.m_IndoorPipingSys.GetAllPipes())
                    {
                        ltPipes.Add(pipe);
                    }
                    CheckItem.AddPipingTip(MesType.Error, "P10000", ltPipes,
                                           CheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit,
                                           CheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                }
            }
            catch (Exception ex)
            {
                VRFCommon.VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return CheckItem;
        }

        public PipingCheckItem CheckODU_FarestIDU_Actual(HeatRecoveryPipingSys PipingSys)
        {
            PipingCheckItem CheckItem = new PipingCheckItem();
            List<BasePipe> ltPipes = new List<BasePipe>();
            try
            {
                double douPipeLength = PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLength.CalcValue;
                // This check passes 0 to FirstBranchToFarestIDULength and the equivalent-length
                // check passes 1. ltPipes receives the route to the farthest unit, and the main
                // pipe is appended next so that the tip highlights the whole way from the outdoor
                // side.
                double douODU_FarestIDULength = PipingSys.m_IndoorPipingSys.FirstBranchToFarestIDULength(0, ref ltPipes);
                double douLimplimitValue = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.ODU_FarestIDU_Actual, false);
                ltPipes.Add(PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe);
                CheckItem.m_CheckType = PipingCheckItemType.ODU_FarestIDU_Actual;
                CheckItem.m_Limit = new Length { CalcValue = douLimplimitValue };
                // The recorded actual value and the compared value are the same sum. Example: a
                // main pipe of 30 plus 120 from the first branch gives 150, which fails only if
                // the looked-up limit is below 150.
                CheckItem.m_Actual = new Length { CalcValue = douPipeLength + douODU_FarestIDULength };
                if (douLimplimitValue < douPipeLength + douODU_FarestIDULength)
                {
                    CheckItem.m_IsSuccess = false;
                    CheckItem.AddPipingTip(MesType.Error, "P10001", ltPipes,
                                           CheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit,
                                           CheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                }
            }
            catch (Exception ex)
            {
                VRFCommon.VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return CheckItem;
        }

        public PipingCheckItem CheckODU_FarestIDU_Equival(HeatRecoveryPipingSys PipingSys)
        {
            PipingCheckItem CheckItem = new PipingCheckItem();
            List<BasePipe> ltPipes = new List<BasePipe>();
            try
            {
                double douPipeLength = PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLength.CalcValue;
                // Each elbow on the main pipe adds a fixed 0.5. Example: 4 elbows add 2, so a 30
                // main pipe counts as 32 before the indoor part is added. Elbows elsewhere are not
                // counted here.
                double EquPipelength = PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_iElbows * 0.5;
                // Unlike the actual-length check, the indoor part is measured with argument 1. The
                // same ltPipes route is then extended with the main pipe.
                double douODU_FarestIDULength = PipingSys.m_IndoorPipingSys.FirstBranchToFarestIDULength(1, ref ltPipes);
                double douLimplimitValue = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.ODU_FarestIDU_Equival, false);
                ltPipes.Add(PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe);
                CheckItem.m_CheckType = PipingCheckItemType.ODU_FarestIDU_Equival;
                CheckItem.m_Limit = new Length { CalcValue = douLimplimitValue };
                // The actual value is recorded as main pipe plus elbow allowance plus indoor part.
                // The comparison below adds the same three terms in another order, so the two
                // always agree.
                CheckItem.m_Actual = new Length { CalcValue = douPipeLength + EquPipelength + douODU_FarestIDULength };
                if (douLimplimitValue < douPipeLength + douODU_FarestIDULength + EquPipelength)
                {
                    CheckItem.m_IsSuccess = false;
                    CheckItem.AddPipingTip(MesType.Error, "P10002", ltPipes,
                                           CheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit,
                                           CheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                }
            }
            catch (Exception ex)
            {
                VRFCommon.VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return CheckItem;
        }

        public PipingCheckItem CheckFirstBranch_FarestIDU(HeatRecoveryPipingSys PipingSys)
        {
            PipingCheckItem CheckItem = new PipingCheckItem();
            List<BasePipe> ltPipes = new List<BasePipe>();
            try
            {
                // Starts from the database limit for the system type. The block below may replace
                // it with a fixed value.
                double douLimplimitValue = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.FirstBranch_FarestIDU, false);

                // The limit is relaxed only when all three conditions hold: the total length
                // computed with factor 2 is within its limit, every indoor unit is at most 40 from
                // its nearest branch, and the farthest-minus-nearest spread from the first branch
                // is at most 40. The && stops at the first failed condition, so the later checks
                // are then skipped.
                if (this.CheckTotalLength(PipingSys, 2).m_IsSuccess &&
                    this.CheckIDU_NearestBranch_lower_40(PipingSys) &&
                    this.CheckFarestIDU_NearestIDU_From_FirstBranch_lower_40(PipingSys))
                {
                    // With the conditions met, HP_A6 gets 120 and HR_VQ gets 90, and any other
                    // system type keeps the database value. Example: an HR_VQ system meeting all
                    // conditions with a farthest run of 85 passes against 90, whatever the
                    // database limit is.
                    if (PipingSys.m_OutdoorPipingSys.m_PipingSysType == PipingSysType.HP_A6)
                    {
                        douLimplimitValue = 120;
                    }
                    else if (PipingSys.m_OutdoorPipingSys.m_PipingSysType == PipingSysType.HR_VQ)
                    {
                        douLimplimitValue = 90;
                    }
                }

                // Measured with argument 0, as in the actual-length check, but without adding the
                // main pipe. The route filled into ltPipes is highlighted on failure.
                double douODU_FarestIDULength = PipingSys.m_IndoorPipingSys.FirstBranchToFarestIDULength(0, ref ltPipes);
                CheckItem.m_CheckType = PipingCheckItemType.FirstBranch_FarestIDU;
                CheckItem.m_Limit = new Length { CalcValue = douLimplimitValue };
                CheckItem.m_Actual = new Length { CalcValue = douODU_FarestIDULength };
                if (douLimplimitValue < douODU_FarestIDULength)
                {
                    CheckItem.m_IsSuccess = false;
                    CheckItem.AddPipingTip(MesType.Error, "P10003", ltPipes,
                                           CheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit,
                                           CheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                }
            }
            catch (Exception ex)
            {
                VRFCommon.VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return CheckItem;
        }

        public PipingCheckItem CheckFarestIDU_NearestIDU_From_FirstBranch(HeatRecoveryPipingSys PipingSys)
        {
            PipingCheckItem CheckItem = new PipingCheckItem();
            List<BasePipe> ltPipes = new List<BasePipe>();
            try
            {
                double douLimplimitValue = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.FarestIDU_NearestIDU_From_FirstBranch, false);
                // Keyed by indoor unit. Each value lists the objects on the route from the first
                // branch to that unit and is filled by GetFirstBranchToAllIDUTotalLength.
                Dictionary<P_IDU, List<object>> pathIn = new Dictionary<P_IDU, List<object>>();
                PipingSys.m_IndoorPipingSys.GetFirstBranchToAllIDUTotalLength(pathIn);
                List<BasePipe> maxPipes = new List<BasePipe>();
                List<BasePipe> minPipes = new List<BasePipe>();
                // The same route table is queried twice: a last argument of 1 returns the farthest
                // route and 0 the nearest, and each call fills its own pipe list.
                double maxLength = PipingSys.m_IndoorPipingSys.GetFarthestOrNearestIDULength(pathIn, ref maxPipes, 0, 1);
                double minLength = PipingSys.m_IndoorPipingSys.GetFarthestOrNearestIDULength(pathIn, ref minPipes, 0, 0);
                // The spread is the difference between the two routes. Example: a farthest route
                // of 70 and a nearest of 25 give 45, which exceeds a limit of 40.
                double douODU_FarestIDULength = maxLength - minLength;
                CheckItem.m_CheckType = PipingCheckItemType.FarestIDU_NearestIDU_From_FirstBranch;
                CheckItem.m_Limit = new Length { CalcValue = douLimplimitValue };
                CheckItem.m_Actual = new Length { CalcValue = douODU_FarestIDULength };
                // The spread is reported for every system type, but it can only fail on VALVAFEN6.
                if (PipingSys.m_OutdoorPipingSys.m_PipingSysType == PipingSysType.HR_VQ)
                {
                    if (douLimplimitValue < douODU_FarestIDULength)
                    {
                        CheckItem.m_IsSuccess = false;
                        // Both the farthest and the nearest routes are highlighted, because the
                        // excess lies in their difference rather than in either run alone.
                        ltPipes.AddRange(maxPipes);
                        ltPipes.AddRange(minPipes);
                        CheckItem.AddPipingTip(MesType.Error, "P10004", ltPipes,
                                               CheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit,
                                               CheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                    }
                }
            }
            catch (Exception ex)
            {
                VRFCommon.VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return CheckItem;
        }

        public PipingCheckItem Check_IDULength_Over_IDUFall(HeatRecoveryPipingSys PipingSys)
        {
            PipingCheckItem CheckItem = new PipingCheckItem();
            try
            {
                // Each unit's route length includes the main pipe. The comparison is therefore
                // between the full piping length from the outdoor side and that unit's height
                // difference to the outdoor unit.
                double oduPipeLength = PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLength.CalcValue;
                Dictionary<P_IDU, List<object>> pathIn = new Dictionary<P_IDU, List<object>>();
                PipingSys.m_IndoorPipingSys.GetFirstBranchToAllIDUTotalLength(pathIn);
                foreach (KeyValuePair<P_IDU, List<object>> obj in pathIn)
                {
                    List<BasePipe> ltPipes = new List<BasePipe>();
                    // A fresh list is used for each unit, so on failure the tip highlights only
                    // the failing unit's route plus the main pipe.
                    double dlength = CalcPipeLength(ltPipes, obj.Value, oduPipeLength);
                    // The height difference is taken as an absolute value, so units above and
                    // below are treated alike. Example: a main pipe of 10 plus route pipes of 5
                    // gives 15; a unit 20 above or below fails, and one 15 away passes.
                    if (dlength < Math.Abs(obj.Key.m_IDU.m_IDUDgnContext.m_douFailToODU.CalcValue))
                    {
                        CheckItem.m_IsSuccess = false;
                        ltPipes.Add(PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe);
                        // The tip carries the unit name, the route length and the absolute height
                        // difference, each in display units. This item's check type, limit and
                        // actual value are left as the constructor made them.
                        CheckItem.AddPipingTip(MesType.Error, "P10042", ltPipes,
                                               obj.Key.m_IDU.m_IDUName, new Length { CalcValue = dlength }.UIValue, Math.Abs(obj.Key.m_IDU.m_IDUDgnContext.m_douFailToODU.UIValue), UnitsSetting.LengthUnit);
                        // Stops at the first failing unit, so at most one tip is written even when
                        // several units fail.
                        break;
                    }

                }
            }
            catch (Exception ex)
            {
                VRFCommon.VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return CheckItem;
        }

        public PipingCheckItem Check_AHUKIT_To_AHU_Length(HeatRecoveryPipingSys PipingSys)
        {
            PipingCheckItem CheckItem = new PipingCheckItem();
            try
            {
                // Only entries that are P_AHUKIT are examined. Other indoor units are skipped
                // because the cast yields null.
                foreach (P_IDU idu in PipingSys.m_IndoorPipingSys.m_obIDU)
                {
                    P_AHUKIT ahu = idu as P_AHUKIT;
                    if (ahu != null)
                    {
                        List<BasePipe> ltPipes = new List<BasePipe>();
                        ltPipes.Add(ahu.m_PipeLiquidToAHU);
                        // A fixed 2 in calculation units is used rather than a database limit: 2.0
                        // passes and 2.1 fails. The first kit over the limit ends the loop, so
                        // only one tip is written.
                        if (ahu.m_PipeLiquidToAHU.m_douLength.CalcValue > 2)
                        {
                            CheckItem.m_IsSuccess = false;
                            CheckItem.AddPipingTip(MesType.Error, "P10047", ltPipes,
                                                   ahu.m_IDU.m_IDUName, new Length { CalcValue = ahu.m_PipeLiquidToAHU.m_douLength.CalcValue }.UIValue,
                                                   new Length { CalcValue = 2 }.UIValue, UnitsSetting.LengthUnit);
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                VRFCommon.VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return CheckItem;
        }

        public PipingCheckItem Check_AHUKIT_DiffLengthBetweenGasLiquid(HeatRecoveryPipingSys PipingSys)
        {
            PipingCheckItem CheckItem = new PipingCheckItem();
            Length Limit;
            // A fixed allowance of 5 between gas and liquid route lengths, shared by every kit in
            // the loop. It is also the limit shown in each tip.
            Length MaxValue = new Length { CalcValue = 5 };
            Limit = MaxValue;
            try
            {
                foreach (P_IDU idu in PipingSys.m_IndoorPipingSys.m_obIDU)
                {
                    P_AHUKIT ahu = idu as P_AHUKIT;
                    // For a directly connected kit, the low-pressure gas pipe to the AHU is
                    // compared with the liquid pipe plus the pipe that feeds the kit from
                    // upstream.
                    if (ahu != null && ahu.m_IsConnectUpstream)//直接连接
                    {
                        double douMaxDiff = 0;
                        List<BasePipe> ltPipes = new List<BasePipe>();
                        double len1 = ahu.m_PipeGaseLowToAHU.m_douLength.CalcValue;
                        ltPipes.Add(ahu.m_PipeGaseLowToAHU);

                        double len2 = ahu.m_PipeLiquidToAHU.m_douLength.CalcValue;
                        ltPipes.Add(ahu.m_PipeLiquidToAHU);
                        // The upstream pipe, when GetPipeOfThisDev returns a CuPipe, is added to
                        // the liquid side only. Example: gas 8, liquid 1 and upstream 1 give |8 -
                        // 2| = 6, which is over 5, so the kit fails.
                        CuPipe pipe = ahu.m_UpstreamDev.GetPipeOfThisDev(ahu) as CuPipe;//upstream
                        if (pipe != null)//有分歧管和内机都直接连接的情况
                        {
                            len2 += pipe.m_douLength.CalcValue;
                            ltPipes.Add(pipe);
                        }
                        // douMaxDiff stays 0 unless this kit's own difference exceeds 5. The loop
                        // continues after a failure, so several kits can each add a tip.
                        if (Math.Abs(len1 - len2) > Limit.CalcValue)
                        {
                            CheckItem.m_IsSuccess = false;
                            douMaxDiff = Math.Abs(len1 - len2);
                        }
                        // The success flag is shared by all kits, but a tip is added only for a
                        // direct kit whose own difference is over the limit.
                        if (douMaxDiff > 0)
                        {
                            CheckItem.AddPipingTip(MesType.Error, "P10048", ltPipes,
                                                   ahu.m_IDU.m_IDUName, new Length { CalcValue = douMaxDiff }.UIValue, Limit.UIValue, UnitsSetting.LengthUnit);
                        }
                    }
                    else
                    {
                        // Units that are not directly connected AHU kits are tried as
                        // P_CombineKIT. Only a combine kit whose upstream device is a
                        // BranchYCombinedKIT is checked, using the combined branch's own gas and
                        // liquid pipes to the AHU.
                        P_CombineKIT combineKIT = idu as P_CombineKIT;
                        if (combineKIT != null)
                        {
                            BranchYCombinedKIT branchCombined = combineKIT.m_UpstreamDev as BranchYCombinedKIT;
                            if (branchCombined != null)
                            {
                                double douMaxDiff = 0;
                                List<BasePipe> ltPipes = new List<BasePipe>();
                                double len1 = branchCombined.m_PipeGaseLowToAHU.m_douLength.CalcValue;
                                ltPipes.Add(branchCombined.m_PipeGaseLowToAHU);

                                double len2 = branchCombined.m_PipeLiquidToAHU.m_douLength.CalcValue;
                                ltPipes.Add(branchCombined.m_PipeLiquidToAHU);
                                // As for direct kits, the branch's upstream pipe is added to the
                                // liquid side only.
                                CuPipe pipe = branchCombined.m_UpstreamDev.GetPipeOfThisDev(branchCombined) as CuPipe;//upstream
                                if (pipe != null)//有分歧管和内机都直接连接的情况
                                {
                                    len2 += pipe.m_douLength.CalcValue;
                                    ltPipes.Add(pipe);
                                }

                                // The gas length is compared against several candidate liquid
                                // routes in turn, starting with the route through Pipe1 and its
                                // symmetry pipe. Example: gas 12, liquid plus upstream 3, and a
                                // Pipe1 pair of 2 and 1 give a route of 6. Since |12 - 6| = 6
                                // exceeds 5, the check stops here.
                                double buf = len2 + branchCombined.m_Pipe1.m_douLength.CalcValue + branchCombined.m_Pipe1Symmetry.m_douLength.CalcValue;
                                if (Math.Abs(len1 - buf) > Limit.CalcValue)//pipe1
                                {
                                    ltPipes.Add(branchCombined.m_Pipe1);
                                    ltPipes.Add(branchCombined.m_Pipe1Symmetry);
                                    CheckItem.m_IsSuccess = false;
                                    douMaxDiff = Math.Abs(len1 - buf);
                                }
                                else
                                {
                                    // Reached only when the Pipe1 route is within 5; the Pipe2
                                    // pair then replaces the Pipe1 pair. Its pipes are added to
                                    // the highlight list before the comparison, but a tip is
                                    // written only if a difference is recorded.
                                    buf = len2 + branchCombined.m_Pipe2.m_douLength.CalcValue + branchCombined.m_Pipe2Symmetry.m_douLength.CalcValue;
                                    ltPipes.Add(branchCombined.m_Pipe2);
                                    ltPipes.Add(branchCombined.m_Pipe2Symmetry);
                                    // With an inner branch, the route continues through that
                                    // branch's Pipe1 pair first. If that route is within 5, it is
                                    // tried through the inner branch's Pipe2 pair instead. Without
                                    // an inner branch, the Pipe2 route alone is compared.
                                    if (branchCombined.m_branch != null)
                                    { 
                                        buf += branchCombined.m_branch.m_Pipe1.m_douLength.CalcValue + branchCombined.m_branch.m_Pipe1Symmetry.m_douLength.CalcValue;//branch pipe1
                                        if (Math.Abs(len1 - buf) > Limit.CalcValue)
                                        {
                                            ltPipes.Add(branchCombined.m_branch.m_Pipe1);
                                            ltPipes.Add(branchCombined.m_branch.m_Pipe1Symmetry);
                                            CheckItem.m_IsSuccess = false;
                                            douMaxDiff = Math.Abs(len1 - buf);
                                        }
                                        else
                                        {
                                            // Recomputed from len2 rather than from buf, so the
                                            // inner branch's Pipe1 pair is not part of this route.
                                            buf = len2 + branchCombined.m_Pipe2.m_douLength.CalcValue + branchCombined.m_Pipe2Symmetry.m_douLength.CalcValue +
                                                branchCombined.m_branch.m_Pipe2.m_douLength.CalcValue + branchCombined.m_branch.m_Pipe2Symmetry.m_douLength.CalcValue;//branch pipe2
                                            if (Math.Abs(len1 - buf) > Limit.CalcValue)
                                            {
                                                ltPipes.Add(branchCombined.m_branch.m_Pipe2);
                                                ltPipes.Add(branchCombined.m_branch.m_Pipe2Symmetry);
                                                CheckItem.m_IsSuccess = false;
                                                douMaxDiff = Math.Abs(len1 - buf);
                                            }
                                        }
                                    }
                                    else {
                                        if (Math.Abs(len1 - buf) > Limit.CalcValue)
                                        {
                                            CheckItem.m_IsSuccess = false;
                                            douMaxDiff = Math.Abs(len1 - buf);
                                        }
                                    }
                                }
                                // Only the first route found over the limit sets douMaxDiff. The
                                // tip names the indoor unit of the combined branch's kit, not the
                                // unit reached through the loop.
                                if (douMaxDiff > 0)
                                {
                                    CheckItem.AddPipingTip(MesType.Error, "P10048", ltPipes,
                                                           branchCombined.m_CombinedKIT.m_IDU.m_IDUName, new Length { CalcValue = douMaxDiff }.UIValue, Limit.UIValue, UnitsSetting.LengthUnit);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                VRFCommon.VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return CheckItem;
        }

        public PipingCheckItem Check_ModeCvertSeriesFarestIDU(HeatRecoveryPipingSys PipingSys)
        {
            PipingCheckItem CheckItem = new PipingCheckItem();
            List<BasePipe> ltPipes = new List<BasePipe>();
            try
            {
                double douLimplimitValue = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.ModeCvertSeriesFarestIDU, false);
                // Argument 0 is passed to the series-converter measurement. The measurement fills
                // ltPipes with the route it measured, and that route is highlighted on failure.
                double douActual = PipingSys.m_IndoorPipingSys.FirstModeCvertSeriesFarestIDULength(0, ref ltPipes);
                CheckItem.m_CheckType = PipingCheckItemType.ModeCvertSeriesFarestIDU;
                CheckItem.m_Limit = new Length { CalcValue = douLimplimitValue };
                CheckItem.m_Actual = new Length { CalcValue = douActual };
                // Strict comparison, as in the other length checks, so a value equal to the limit
                // passes.
                if (douLimplimitValue < douActual)
                {
                    CheckItem.m_IsSuccess = false;
                    CheckItem.AddPipingTip(MesType.Error, "P10044", ltPipes,
                                           CheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit,
                                           CheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                }
            }
            catch (Exception ex)
            {
                VRFCommon.VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return CheckItem;
        }

        public PipingCheckItem Check_ModeCvertSeriesMaxLength(HeatRecoveryPipingSys PipingSys)
        {
            PipingCheckItem CheckItem = new PipingCheckItem();
            List<BasePipe> ltPipes = new List<BasePipe>();
            try
            {
                double douLimplimitValue = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.ModeCvertSeriesMaxLength, false);
                // The measurement fills ltPipes with the route it found, which becomes the
                // highlight list on failure.
                double douActual = PipingSys.m_IndoorPipingSys.BetweenModeCvertSeriesMaxLength(ref ltPipes);
                CheckItem.m_CheckType = PipingCheckItemType.ModeCvertSeriesMaxLength;
                CheckItem.m_Limit = new Length { CalcValue = douLimplimitValue };
                CheckItem.m_Actual = new Length { CalcValue = douActual };
                // A value equal to the limit passes. For example, with a limit of 10, a length of
                // 10 passes and 10.5 fails.
                if (douLimplimitValue < douActual)
                {
                    CheckItem.m_IsSuccess = false;
                    CheckItem.AddPipingTip(MesType.Error, "P10045", ltPipes,
                                           CheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit,
                                           CheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                }
            }
            catch (Exception ex)
            {
                VRFCommon.VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return CheckItem;
        }

        public PipingCheckItem Check_ModeCvertSeriesMaxFall(HeatRecoveryPipingSys PipingSys)
        {
            PipingCheckItem CheckItem = new PipingCheckItem();
            List<BaseConnDev> ltDevs = new List<BaseConnDev>();
            try
            {
                double douLimplimitValue = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.ModeCvertSeriesMaxFall, false);
                // Here the measurement collects devices rather than pipes. On failure the tip also
                // takes the names of the first two collected devices, alongside the limit and
                // actual values.
                double douActual = PipingSys.m_IndoorPipingSys.ModeCvertSeriesMaxFall(ltDevs);
                CheckItem.m_CheckType = PipingCheckItemType.ModeCvertSeriesMaxFall;
                CheckItem.m_Limit = new Length { CalcValue = douLimplimitValue };
                CheckItem.m_Actual = new Length { CalcValue = douActual };
                if (douLimplimitValue < douActual)
                {
                    CheckItem.m_IsSuccess = false;
                    CheckItem.AddPipingTip(MesType.Error, "P10046", ltDevs,
                                           CheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit,
                                           CheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit,
                                            ltDevs[0].m_DevName, ltDevs[1].m_DevName);
                }
            }
            catch (Exception ex)
            {
                VRFCommon.VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return CheckItem;
        }

        public PipingCheckItem CheckOverModeCvertSeriesCapaLimit(HeatRecoveryPipingSys PipingSys)
        {
            PipingCheckItem CheckItem = new PipingCheckItem();
            List<BaseConnDev> ltDevs = new List<BaseConnDev>();
            try
            {
                foreach (BaseModeCvert cvert in PipingSys.m_IndoorPipingSys.m_obModeCvert)
                {
                    // Each converter is passed as both the device and its replacement. The static
                    // overload therefore starts from the converter's own capacity and walks its
                    // upstream converters.
                    if (CheckOverModeCvertSeriesCapaLimit(cvert, cvert))
                    {
                        CheckItem.m_CheckType = PipingCheckItemType.ModeCvertSeriesCapaLimit;
                        // The item carries fixed numbers, 68 as the limit and 1 as the actual
                        // value, held in Length objects, instead of measured values. Its tip has
                        // an empty device list, so nothing is highlighted. The first converter
                        // over the limit ends the loop.
                        CheckItem.m_Limit = new Length { CalcValue = 68 };
                        CheckItem.m_Actual = new Length { CalcValue = 1 };
                        CheckItem.m_IsSuccess = false;
                        CheckItem.AddPipingTip(MesType.Error, "P20027", new List<BaseConnDev>());
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                VRFCommon.VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return CheckItem;
        }
        #endregion
        #region// 判断管路拉伸是否符合要求
        /// <summary>
        /// Entries in pipeList that are not BasePipe are skipped. Each pipe's length is added to
        /// the starting main-pipe length, and the pipe is appended to ltPipes. Example: a main pipe
        /// of 10 and a list of pipe 3, a non-pipe entry and pipe 2 give 15, with two pipes listed.
        /// </summary>
        private double CalcPipeLength(List<BasePipe> ltPipes, List<object> pipeList, double mainPipeLength)
        {
            double total = mainPipeLength;
            foreach (object obj in pipeList)
            {
                if (obj is BasePipe)
                {
                    BasePipe pipe = obj as BasePipe;
                    total += pipe.m_douLength.CalcValue;
                    ltPipes.Add(pipe);
                }
            }
            return total;
        }

        /// <summary>
        /// Computes the same spread as CheckFarestIDU_NearestIDU_From_FirstBranch but compares it
        /// with a fixed 40 and returns only a flag; a spread of exactly 40 passes.
        /// CheckFirstBranch_FarestIDU uses this flag when deciding whether to relax its limit.
        /// </summary>
        public bool CheckFarestIDU_NearestIDU_From_FirstBranch_lower_40(HeatRecoveryPipingSys PipingSys)
        {
            try
            {
                Dictionary<P_IDU, List<object>> pathIn = new Dictionary<P_IDU, List<object>>();
                PipingSys.m_IndoorPipingSys.GetFirstBranchToAllIDUTotalLength(pathIn);

                List<BasePipe> maxPipes = new List<BasePipe>();
                List<BasePipe> minPipes = new List<BasePipe>();
                double maxLength = PipingSys.m_IndoorPipingSys.GetFarthestOrNearestIDULength(pathIn, ref maxPipes, 0, 1);
                double minLength = PipingSys.m_IndoorPipingSys.GetFarthestOrNearestIDULength(pathIn, ref minPipes, 0, 0);

                double douODU_FarestIDULength = maxLength - minLength;
                if (40 < douODU_FarestIDULength)
                {
                    return false;
                }

            }
            catch (Exception ex)
            {
                // After an exception is logged, the method falls through and returns true, the
                // same as a passing result.
                VRFCommon.VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return true;
        }
        #endregion

        #region//vrfcalc.mdb::度规-落差-1

        public PipingCheckItem CheckODU_IDU_Above_Fall(HeatRecoveryPipingSys PipingSys)
        {
            PipingCheckItem CheckItem = new PipingCheckItem();
            List<BaseConnDev> ltIDUs = new List<BaseConnDev>();
            try
            {
                double douLimplimitValue = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.ODU_IDU_Above_Fall, false);
                // The measurement returns the largest fall for this side and fills ltIDUs with the
                // devices involved, which become the tip's highlight list. The raw value is
                // compared without taking its absolute value.
                double douActual = PipingSys.m_IndoorPipingSys.MaxFall_IDU_ODU_Above(ltIDUs);
                CheckItem.m_CheckType = PipingCheckItemType.ODU_IDU_Above_Fall;
                CheckItem.m_Limit = new Length { CalcValue = douLimplimitValue };
                CheckItem.m_Actual = new Length { CalcValue = douActual };
                if (douLimplimitValue < douActual)
                {
                    CheckItem.m_IsSuccess = false;
                    CheckItem.AddPipingTip(MesType.Error, "P10005", ltIDUs,
                                           CheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit,
                                           CheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                }
            }
            catch (Exception ex)
            {
                VRFCommon.VRFHelper.Logger.Log(LogType.Error, ex);
            }


            return CheckItem;
        }

        public PipingCheckItem CheckODU_IDU_Below_Fall(HeatRecoveryPipingSys PipingSys)
        {
            PipingCheckItem CheckItem = new PipingCheckItem();
            List<BaseConnDev> ltIDUs = new List<BaseConnDev>();
            try
            {
                double douLimplimitValue = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.ODU_IDU_Below_Fall, false);
                double douActual = PipingSys.m_IndoorPipingSys.MaxFall_IDU_ODU_Below(ltIDUs);
                // The below-side value is made non-negative before it is recorded and compared.
                // Example: -45 becomes 45 and fails against a limit of 40.
                douActual = Math.Abs(douActual);
                CheckItem.m_CheckType = PipingCheckItemType.ODU_IDU_Below_Fall;
                CheckItem.m_Limit = new Length { CalcValue = douLimplimitValue };
                CheckItem.m_Actual = new Length { CalcValue = douActual };
                if (douLimplimitValue < douActual)
                {
                    CheckItem.m_IsSuccess = false;
                    CheckItem.AddPipingTip(MesType.Error, "P10006", ltIDUs,
                                           CheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit,
                                           CheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                }
            }
            catch (Exception ex)
            {
                VRFCommon.VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return CheckItem;
        }

        public PipingCheckItem CheckIDUs_Fall(HeatRecoveryPipingSys PipingSys)
        {
            PipingCheckItem CheckItem = new PipingCheckItem();
            List<BaseConnDev> ltIDUs = new List<BaseConnDev>();
            try
            {
                double douLimplimitValue = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.IDUs_Fall, false);
                // The same pattern is used for the largest fall between indoor units. The
                // comparison is strict, so a fall equal to the limit passes.
                double douActual = PipingSys.m_IndoorPipingSys.MaxFall_IDUs(ltIDUs);
                CheckItem.m_CheckType = PipingCheckItemType.IDUs_Fall;
                CheckItem.m_Limit = new Length { CalcValue = douLimplimitValue };
                CheckItem.m_Actual = new Length { CalcValue = douActual };
                if (douLimplimitValue < douActual)
                {
                    CheckItem.m_IsSuccess = false;
                    CheckItem.AddPipingTip(MesType.Error, "P10007", ltIDUs,
                                           CheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit,
                                           CheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                }
            }
            catch (Exception ex)
            {
                VRFCommon.VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return CheckItem;
        }
        #endregion

        #region//vrfcalc.mdb::度规-管长-1
        /// <summary>
        /// True means the main pipe is at or over its limit. Because of the VALVAFEN6 gate in
        /// CheckMainPipeLength, this is always false for other system types.
        /// </summary>
        public bool IsIncreaseMainPipe(HeatRecoveryPipingSys PipingSys)
        {
            return !(this.CheckMainPipeLength(PipingSys).m_IsSuccess);
        }

        public PipingCheckItem CheckMainPipeLength(HeatRecoveryPipingSys PipingSys)
        {
            PipingCheckItem CheckItem = new PipingCheckItem();
            List<BasePipe> ltPipes = new List<BasePipe>();
            try
            {
                // The actual value is the main pipe's own length. The pipe is added to the
                // highlight list before the comparison.
                double douLimplimitValue = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.MainPipe, false);
                double douActual = PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLength.CalcValue;
                ltPipes.Add(PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe);
                CheckItem.m_CheckType = PipingCheckItemType.MainPipe;
                CheckItem.m_Limit = new Length { CalcValue = douLimplimitValue };
                CheckItem.m_Actual = new Length { CalcValue = douActual };
                if (PipingSys.m_OutdoorPipingSys.m_PipingSysType == PipingSysType.HR_VQ)
                {
                    // Uses <=, so unlike the other length checks in this class, a length equal to
                    // the limit already fails. Example: with a limit of 90, a length of 90 fails
                    // and 89.9 passes.
                    if (douLimplimitValue <= douActual)
                    {
                        CheckItem.m_IsSuccess = false;
                        CheckItem.AddPipingTip(MesType.Error, "P10008", ltPipes,
                                               CheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit,
                                               CheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                    }
                }
            }
            catch (Exception ex)
            {
                VRFCommon.VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return CheckItem;
        }

        public List<PipingCheckItem> CheckIDU_NearestBranch(HeatRecoveryPipingSys PipingSys)
        {
            List<PipingCheckItem> lstItem = new List<PipingCheckItem>();
            try
            {
                double douLimplimitValue = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.IDU_NearestBranch, false);
               // Pipes feeding devices on the indoor side. The list serves both as the set of
               // units to check and as the lookup table for the pipe in front of each unit's
               // upstream device.
               List<CuPipe> ConnIDUPipes = PipingSys.m_IndoorPipingSys.GetConnIDUPipe();
                // Computed once for the whole system. When any converter hangs directly from the
                // main pipe, every unit is measured by its own connecting pipe only.
                bool bHasMCvert = PipingSys.m_IndoorPipingSys.m_obModeCvert.Any((item)=>item.m_UpstreamDev.m_DevType == DevType.MainPipe);//主管上面含有模式转换器
                // Keeps only pipes whose next device is an indoor unit. Each such pipe produces
                // one item.
                var arrangeIdus = ConnIDUPipes.FindAll((item) => item.m_NextDev.m_DevType == DevType.IDU);
                foreach (CuPipe cuPipe in arrangeIdus)
                {
                    PipingCheckItem CheckItem = new PipingCheckItem();
                    List<BasePipe> ltPipes = new List<BasePipe>();
                    ltPipes.Add(cuPipe);
                    CuPipe followPipe = null;
                    if (bHasMCvert)
                    {
                        followPipe = new CuPipe();
                    }
                    else
                    {
                        //找到内机前待的支路
                        P_IDU endIdu = cuPipe.m_NextDev as P_IDU;
                        // Without such a converter, a unit fed straight from a BranchY is also
                        // measured by its own pipe only. For any other upstream device, the pipe
                        // ending at that device is looked up by Guid and added.
                        switch (endIdu.m_UpstreamDev.m_DevType)
                        {
                            case DevType.BranchY:
                                followPipe = new CuPipe();
                                break;
                            default:
                                followPipe = ConnIDUPipes.FirstOrDefault((item) => item.m_NextDev.m_GuidSelf == endIdu.m_UpstreamDev.m_GuidSelf);
                                break;
                        }
                    }
                    CheckItem.m_CheckType = PipingCheckItemType.IDU_NearestBranch;
                    CheckItem.m_Limit = new Length { CalcValue = douLimplimitValue };
                    // If no such pipe is found, a newly constructed CuPipe is used so the sum can
                    // still be formed. Example: an own pipe of 12 and an upstream pipe of 20 give
                    // 32, which passes against a limit of 40.
                    if (followPipe == null) { followPipe = new CuPipe(); }
                    CheckItem.m_Actual = new Length { CalcValue = cuPipe.m_douLength.CalcValue + followPipe.m_douLength.CalcValue };
                    // An item is produced for every unit on all system types, but it is only
                    // marked failed on VALVAFEN6.
                    if (PipingSys.m_OutdoorPipingSys.m_PipingSysType == PipingSysType.HR_VQ)
                    {
                        if (douLimplimitValue < CheckItem.m_Actual.CalcValue)
                        {
                            CheckItem.m_IsSuccess = false;
                            CheckItem.AddPipingTip(MesType.Error, "P10009", ltPipes,
                                                   CheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit,
                                                   CheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                        }
                    }
                    // Every unit's item is kept, whether it passed or not. PipeSysCheck later
                    // records only the longest of them.
                    lstItem.Add(CheckItem);
                }
            }
            catch (Exception ex)
            {
                VRFCommon.VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return lstItem;
        }

        /// <summary>
        /// Differs from CheckIDU_NearestBranch in three ways: it treats BranchYCombined like
        /// BranchY, uses a fixed 40, and returns false at the first unit over 40. A sum of exactly
        /// 40 passes.
        /// </summary>
        public bool CheckIDU_NearestBranch_lower_40(HeatRecoveryPipingSys PipingSys)
        {
            try
            {
                List<CuPipe> ConnIDUPipes = PipingSys.m_IndoorPipingSys.GetConnIDUPipe();
                bool bHasMCvert = PipingSys.m_IndoorPipingSys.m_obModeCvert.Any((item) => item.m_UpstreamDev.m_DevType == DevType.MainPipe);//主管上面含有模式转换器
                var arrangeIdus = ConnIDUPipes.FindAll((item) => item.m_NextDev.m_DevType == DevType.IDU);
                foreach (CuPipe cuPipe in arrangeIdus)
                {
                    CuPipe followPipe = null;
                    if (bHasMCvert)
                    {
                        followPipe = new CuPipe();
                    }
                    else
                    {
                        //找到内机前待的支路
                        P_IDU endIdu = cuPipe.m_NextDev as P_IDU;
                        switch (endIdu.m_UpstreamDev.m_DevType)
                        {
                            case DevType.BranchY:
                            case DevType.BranchYCombined:
                                followPipe = new CuPipe();
                                break;
                            default:
                                followPipe = ConnIDUPipes.FirstOrDefault((item) => item.m_NextDev.m_GuidSelf == endIdu.m_UpstreamDev.m_GuidSelf);
                                break;
                        }
                    }
                    // Example: an own pipe of 25 and an upstream pipe of 16 give 41, so the method
                    // returns false at once and no further units are looked at.
                    if (40 < cuPipe.m_douLength.CalcValue + followPipe.m_douLength.CalcValue)
                    {
                        return false;
                    }
                }

            }
            catch (Exception ex)
            {
                // An exception is logged, and the method then returns true.
                VRFCommon.VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return true;
        }
        #endregion

        #region//vrfcalc.mdb::度规-冷媒量-1
        /// <summary>
        /// 检查系统中所有可连接的内机是否已连接管路
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>
        public static bool CheckPipingLengthIsInputed(HR_IndoorPipingSys PipingSys)
        {
            // result starts as true and is cleared by any missing length. Every loop runs to the
            // end, so one call sets the error flag on every offending pipe.
            bool result = true;
            foreach (P_IDU idu in PipingSys.m_obIDU)
            {
                P_AHUKIT ahu = idu as P_AHUKIT;
                if (ahu != null)
                {
                    // AHU kits need both the liquid pipe and the low-pressure gas pipe to the AHU
                    // to have a positive length; zero or a negative value counts as not entered.
                    // These paths only ever set the flag to true.
                    if (ahu.m_PipeLiquidToAHU.m_douLength.CalcValue <= 0)
                    {
                        result = false;
                        ahu.m_PipeLiquidToAHU.m_IsShowError = true;
                    }
                    if (ahu.m_PipeGaseLowToAHU.m_douLength.CalcValue <= 0)
                    {
                        result = false;
                        ahu.m_PipeGaseLowToAHU.m_IsShowError = true;
                    }
                }
            }
            // For a BranchY both outlet pipes are required, and for a combined branch only its
            // pipe to the indoor unit. Other branch types are not examined.
            foreach (BaseBranch branch in PipingSys.m_obBranch)
            {
                switch (branch.m_DevType)
                {
                    case DevType.BranchY:
                        BranchY Ybranch = branch as VRFProject.Piping.PipingComponent.BranchY;
                        if (Ybranch.m_Pipe1.m_douLength.CalcValue <= 0)
                        {
                            result = false;
                            Ybranch.m_Pipe1.m_IsShowError = true;
                        }
                        if (Ybranch.m_Pipe2.m_douLength.CalcValue <= 0)
                        {
                            result = false;
                            Ybranch.m_Pipe2.m_IsShowError = true;
                        }
                        break;
                    case DevType.BranchYCombined:
                        BranchCombined Combinedbranch = branch as VRFProject.Piping.PipingComponent.BranchCombined;
                        if (Combinedbranch.m_ToIDU.m_douLength.CalcValue <= 0)
                        {
                            result = false;
                            Combinedbranch.m_ToIDU.m_IsShowError = true;
                        }
                        break;
                }
            }
            foreach (BaseModeCvert Cvert in PipingSys.m_obModeCvert)
            {
                // A series converter needs its next pipe unless that pipe ends at an XDev.
                // Otherwise its flag is explicitly set to false, so a pipe that now has a length,
                // or leads to an XDev, loses an earlier error mark.
                if (Cvert.m_ModeCvertType == Enum.ModeCvertType.Series)
                {
                    if (!(Cvert.m_Pipe_Next.m_NextDev is XDev) && Cvert.m_Pipe_Next.m_douLength.CalcValue <= 0)
                    {
                        result = false;
                        Cvert.m_Pipe_Next.m_IsShowError = true;
                    }
                    else
                    {
                        Cvert.m_Pipe_Next.m_IsShowError = false;
                    }
                }
                switch (Cvert.m_DevType)
                {
                    // A single-port converter needs its one port pipe to have a length. The flag
                    // is set only when the pipe is missing.
                    case DevType.ModeCvert1:
                        ModeCvert1 Cvert1 = Cvert as VRFProject.Piping.PipingComponent.ModeCvert1;
                        if (Cvert1.m_Pipe1.m_douLength.CalcValue <= 0)
                        {
                            result = false;
                            Cvert1.m_Pipe1.m_IsShowError = true;
                        }
                        break;
                    case DevType.ModeCvert2:
                        ModeCvert2 Cvert2 = Cvert as VRFProject.Piping.PipingComponent.ModeCvert2;
                        {
                            // The half-used test is whether m_MininumBranchUsed divided by
                            // m_SplitCount is at least 0.5; the float casts avoid integer
                            // truncation. Example: 2 of 4 gives 0.5, which is true, so empty ports
                            // ending at an XDev are accepted; 1 of 4 gives 0.25, which is false.
                            bool isHalfUsed = ((float)Cvert2.m_ModeConverter.m_MininumBranchUsed / (float)Cvert2.m_ModeConverter.m_SplitCount) >= 0.5;
                            // Each port flag is assigned outright, so earlier marks on these pipes
                            // are replaced by the new evaluation in both directions.
                            Cvert2.m_Pipe1.m_IsShowError = CheckModeCvertIsShowError(Cvert2.m_Pipe1, isHalfUsed);
                            Cvert2.m_Pipe2.m_IsShowError = CheckModeCvertIsShowError(Cvert2.m_Pipe2, isHalfUsed);

                            if (Cvert2.m_Pipe1.m_IsShowError || Cvert2.m_Pipe2.m_IsShowError)
                            {
                                result = false;
                            }
                        }
                        break;
                    case DevType.ModeCvert4:
                        ModeCvert4 Cvert4 = Cvert as VRFProject.Piping.PipingComponent.ModeCvert4;
                        {
                            bool isHalfUsed = ((float)Cvert4.m_ModeConverter.m_MininumBranchUsed / (float)Cvert4.m_ModeConverter.m_SplitCount) >= 0.5;
                            Cvert4.m_Pipe1.m_IsShowError = CheckModeCvertIsShowError(Cvert4.m_Pipe1, isHalfUsed);
                            Cvert4.m_Pipe2.m_IsShowError = CheckModeCvertIsShowError(Cvert4.m_Pipe2, isHalfUsed);
                            Cvert4.m_Pipe3.m_IsShowError = CheckModeCvertIsShowError(Cvert4.m_Pipe3, isHalfUsed);
                            Cvert4.m_Pipe4.m_IsShowError = CheckModeCvertIsShowError(Cvert4.m_Pipe4, isHalfUsed);

                            // Any one port flagged on this converter makes the whole result false.
                            // The remaining converters are still processed.
                            if (Cvert4.m_Pipe1.m_IsShowError ||
                                Cvert4.m_Pipe2.m_IsShowError ||
                                Cvert4.m_Pipe3.m_IsShowError ||
                                Cvert4.m_Pipe4.m_IsShowError)
                            {
                                result = false;
                            }
                        }
                        break;
                    case DevType.ModeCvert8:
                        ModeCvert8 Cvert8 = Cvert as VRFProject.Piping.PipingComponent.ModeCvert8;
                        {
                            bool isHalfUsed = ((float)Cvert8.m_ModeConverter.m_MininumBranchUsed / (float)Cvert8.m_ModeConverter.m_SplitCount) >= 0.5;
                            Cvert8.m_Pipe1.m_IsShowError = CheckModeCvertIsShowError(Cvert8.m_Pipe1, isHalfUsed);
                            Cvert8.m_Pipe2.m_IsShowError = CheckModeCvertIsShowError(Cvert8.m_Pipe2, isHalfUsed);
                            Cvert8.m_Pipe3.m_IsShowError = CheckModeCvertIsShowError(Cvert8.m_Pipe3, isHalfUsed);
                            Cvert8.m_Pipe4.m_IsShowError = CheckModeCvertIsShowError(Cvert8.m_Pipe4, isHalfUsed);
                            Cvert8.m_Pipe5.m_IsShowError = CheckModeCvertIsShowError(Cvert8.m_Pipe5, isHalfUsed);
                            Cvert8.m_Pipe6.m_IsShowError = CheckModeCvertIsShowError(Cvert8.m_Pipe6, isHalfUsed);
                            Cvert8.m_Pipe7.m_IsShowError = CheckModeCvertIsShowError(Cvert8.m_Pipe7, isHalfUsed);
                            Cvert8.m_Pipe8.m_IsShowError = CheckModeCvertIsShowError(Cvert8.m_Pipe8, isHalfUsed);

                            if (Cvert8.m_Pipe1.m_IsShowError ||
                                Cvert8.m_Pipe2.m_IsShowError ||
                                Cvert8.m_Pipe3.m_IsShowError ||
                                Cvert8.m_Pipe4.m_IsShowError ||
                                Cvert8.m_Pipe5.m_IsShowError ||
                                Cvert8.m_Pipe6.m_IsShowError ||
                                Cvert8.m_Pipe7.m_IsShowError ||
                                Cvert8.m_Pipe8.m_IsShowError)
                            {
                                result = false;
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            return result;
        }

        public static bool CheckModeCvertIsShowError(Piping.PipingComponent.CuPipe Pipe, bool isUseHalf)
        {
            // A pipe with a positive length is never an error. A zero or negative one is not an
            // error when it leads to a combined branch, is an error when it leads to an XDev
            // unless isUseHalf is set, and is an error for any other next device.
            bool isShow = true;
            if (Pipe.m_douLength.CalcValue <= 0)//是否有管长
            {
                switch (Pipe.m_NextDev.m_DevType)//管路下一设备类型
                {
                    case DevType.BranchYCombined:
                        isShow = false;
                        break;
                    case DevType.XDev:
                        isShow = isUseHalf ? false : true;//是否可以空置
                        break;
                    default:
                        break;
                }
            }
            else { isShow = false; }
            return isShow;
        }

        /// <summary>
        /// 检查外机到内机以及支路和内机之间的管路是否连接完全
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>
        public static bool CheckPipingConnectionComplated(HeatRecoveryPipingSys PipingSys)
        {
            // All three checks run even after one fails, so every applicable message is added to
            // m_Mes in one call.
            bool result = true;
            // A main pipe ending at an XDev makes the result false without adding a message at
            // this point.
            if (PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_NextDev is XDev)
            {
                result = false;
            }
            //检查是否所有内机都连在模式转换器上
            if (!IsIDUConnModeCvert(PipingSys.m_IndoorPipingSys))
            {
                result = false;
                PipingSys.m_Mes.Add(MesType.Error, "P20010");
            }

            if (!CheckIdrPipingConnection(PipingSys))
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// 检查外机到内机以及支路和内机之间的管路是否设置完全
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>
        public static bool CheckIdrPipingConnection(HeatRecoveryPipingSys PipingSys)
        {
            // Each condition adds its own message code and clears result, but none stops the
            // sequence, so m_Mes can receive several codes from one call.
            bool result = true;
            if (!PipingHelper.IsAllIndoorUnitConnected(PipingSys.m_IndoorPipingSys))
            {
                result = false;
                PipingSys.m_Mes.Add(MesType.Error, "P20002");
            }
            if (!PipingHelper.IsAllBranchConnected(PipingSys.m_IndoorPipingSys))
            {
                result = false;
                PipingSys.m_Mes.Add(MesType.Error, "P20011");
            }
            if (!PipingHelper.IsAllModeCvertConnected(PipingSys.m_IndoorPipingSys))
            {
                result = false;
                PipingSys.m_Mes.Add(MesType.Error, "P20012");
            }
            // VALVAFEN6 systems are checked with restriction level 5 and all others with level 6. The
            // message argument is passed exactly as written.
            if (PipingSys.m_OutdoorPipingSys.m_PipingSysType == VRFModel.Enum.PipingSysType.HR_VQ)
            {
                if (!PipingHelper.IsModeCvertConnectedRestrictions(PipingSys.m_IndoorPipingSys, 5))
                {
                    result = false;
                    PipingSys.m_Mes.Add(MesType.Error, "P20018", "VALVAFEN5");
                }
            }
            else
            {
                if (!PipingHelper.IsModeCvertConnectedRestrictions(PipingSys.m_IndoorPipingSys, 6))
                {
                    result = false;
                    PipingSys.m_Mes.Add(MesType.Error, "P20018", "VALVAFEN6");
                }
            }
            if (!IsBranchUsedSatify(PipingSys.m_IndoorPipingSys))
            {
                result = false;
                PipingSys.m_Mes.Add(MesType.Error, "P20003");
            }
            if (!IsModeCvertUsedSatify(PipingSys.m_IndoorPipingSys))
            {
                result = false;
                PipingSys.m_Mes.Add(MesType.Error, "P20007");
            }
            // These two capacity checks are the same ones CheckIdrModeCapa runs, with the same
            // message codes.
            if (!CheckModeCvertTotalCapOverLimit(PipingSys.m_IndoorPipingSys))
            {
                result = false;
                PipingSys.m_Mes.Add(MesType.Error, "P20008");
            }
            if (!CheckModeCvertBranchCapOverLimit(PipingSys.m_IndoorPipingSys))
            {
                result = false;
                PipingSys.m_Mes.Add(MesType.Error, "P20009");
            }
            if (!checkModeCvertBrancIdrCountOverLimit(PipingSys.m_IndoorPipingSys))
            {
                result = false;
                PipingSys.m_Mes.Add(MesType.Error, "P20014");
            }
            return result;
        }

        /// <summary>
        /// 判定模式转换器 分歧管类型 是否超出容量限制 
        /// </summary>
        /// <param name="IndoorSys"></param>
        /// <returns></returns>
        public static bool checkModeCvertBrancIdrCountOverLimit(HR_IndoorPipingSys IndoorSys)
        {
            bool result = true;
            int iIdrCount;
            foreach (BaseModeCvert obj in IndoorSys.m_obModeCvert)
            {
                switch (obj.m_DevType)
                {
                    case DevType.ModeCvert1:
                        ModeCvert1 Cvert1 = obj as VRFProject.Piping.PipingComponent.ModeCvert1;
                        // Counts the indoor units below the single port and compares the count
                        // with the per-branch maximum; a count equal to the maximum is allowed.
                        iIdrCount = HR_PipingSelectHelper.CalcDevTotalIdrCount(Cvert1.m_Pipe1.m_NextDev);
                        if (iIdrCount > Cvert1.m_ModeConverter.m_MaxIDUCountOfBranch)
                        {
                            result = false;
                        }
                        break;
                    case DevType.ModeCvert2:
                        ModeCvert2 Cvert2 = obj as VRFProject.Piping.PipingComponent.ModeCvert2;
                        {
                            // Ports are handled in pairs. When the first port of a pair leads to a
                            // BranchCombined, the units below it may number up to twice the
                            // per-branch maximum and the second port is not checked. Otherwise
                            // each port is held to the maximum on its own. Example: with a maximum
                            // of 4, a combined branch with 8 units passes and one with 9 fails.
                            int douCapa = Cvert2.m_ModeConverter.m_MaxIDUCountOfBranch;
                            if (Cvert2.m_Pipe1.m_NextDev is BranchCombined)
                            {
                                iIdrCount = HR_PipingSelectHelper.CalcDevTotalIdrCount(Cvert2.m_Pipe1.m_NextDev);
                                if (iIdrCount > douCapa * 2)
                                {
                                    result = false;
                                }
                            }
                            else
                            {
                                iIdrCount = HR_PipingSelectHelper.CalcDevTotalIdrCount(Cvert2.m_Pipe1.m_NextDev);
                                if (iIdrCount > douCapa)
                                {
                                    result = false;
                                }
                                iIdrCount = HR_PipingSelectHelper.CalcDevTotalIdrCount(Cvert2.m_Pipe2.m_NextDev);
                                if (iIdrCount > douCapa)
                                {
                                    result = false;
                                }
                            }
                        }
                        break;
                    case DevType.ModeCvert4:
                        ModeCvert4 Cvert4 = obj as VRFProject.Piping.PipingComponent.ModeCvert4;
                        {
                            int douCapa = Cvert4.m_ModeConverter.m_MaxIDUCountOfBranch;
                            if (Cvert4.m_Pipe1.m_NextDev is BranchCombined)
                            {
                                iIdrCount = HR_PipingSelectHelper.CalcDevTotalIdrCount(Cvert4.m_Pipe1.m_NextDev);
                                if (iIdrCount > douCapa * 2)
                                {
                                    result = false;
                                }
                            }
                            else
                            {
                                iIdrCount = HR_PipingSelectHelper.CalcDevTotalIdrCount(Cvert4.m_Pipe1.m_NextDev);
                                if (iIdrCount > douCapa)
                                {
                                    result = false;
                                }
                                iIdrCount = HR_PipingSelectHelper.CalcDevTotalIdrCount(Cvert4.m_Pipe2.m_NextDev);
                                if (iIdrCount > douCapa)
                                {
                                    result = false;
                                }
                            }
                            // The pair for ports 3 and 4 uses double the per-branch maximum when
                            // it ends in a combined branch, the same as ports 1 and 2 and every
                            // pair on the eight-port converter.
                            if (Cvert4.m_Pipe3.m_NextDev is BranchCombined)
                            {
                                iIdrCount = HR_PipingSelectHelper.CalcDevTotalIdrCount(Cvert4.m_Pipe3.m_NextDev);
                                if (iIdrCount > douCapa * 2)
                                {
                                    result = false;
                                }
                            }
                            else
                            {
                                iIdrCount = HR_PipingSelectHelper.CalcDevTotalIdrCount(Cvert4.m_Pipe3.m_NextDev);
                                if (iIdrCount > douCapa)
                                {
                                    result = false;
                                }
                                iIdrCount = HR_PipingSelectHelper.CalcDevTotalIdrCount(Cvert4.m_Pipe4.m_NextDev);
                                if (iIdrCount > douCapa)
                                {
                                    result = false;
                                }
                            }
                        }
                        break;
                    case DevType.ModeCvert8:
                        ModeCvert8 Cvert8 = obj as VRFProject.Piping.PipingComponent.ModeCvert8;
                        {
                            // The eight-port converter applies the same pair rule to ports 1 and
                            // 2, 3 and 4, 5 and 6, and 7 and 8. The loop never stops early.
                            int douCapa = Cvert8.m_ModeConverter.m_MaxIDUCountOfBranch;
                            if (Cvert8.m_Pipe1.m_NextDev is BranchCombined)
                            {
                                iIdrCount = HR_PipingSelectHelper.CalcDevTotalIdrCount(Cvert8.m_Pipe1.m_NextDev);
                                if (iIdrCount > douCapa * 2)
                                {
                                    result = false;
                                }
                            }
                            else
                            {
                                iIdrCount = HR_PipingSelectHelper.CalcDevTotalIdrCount(Cvert8.m_Pipe1.m_NextDev);
                                if (iIdrCount > douCapa)
                                {
                                    result = false;
                                }

                                iIdrCount = HR_PipingSelectHelper.CalcDevTotalIdrCount(Cvert8.m_Pipe2.m_NextDev);
                                if (iIdrCount > douCapa)
                                {
                                    result = false;
                                }
                            }
                            if (Cvert8.m_Pipe3.m_NextDev is BranchCombined)
                            {
                                iIdrCount = HR_PipingSelectHelper.CalcDevTotalIdrCount(Cvert8.m_Pipe3.m_NextDev);
                                if (iIdrCount > douCapa * 2)
                                {
                                    result = false;
                                }
                            }
                            else
                            {
                                iIdrCount = HR_PipingSelectHelper.CalcDevTotalIdrCount(Cvert8.m_Pipe3.m_NextDev);
                                if (iIdrCount > douCapa)
                                {
                                    result = false;
                                }

                                iIdrCount = HR_PipingSelectHelper.CalcDevTotalIdrCount(Cvert8.m_Pipe4.m_NextDev);
                                if (iIdrCount > douCapa)
                                {
                                    result = false;
                                }
                            }
                            if (Cvert8.m_Pipe5.m_NextDev is BranchCombined)
                            {
                                iIdrCount = HR_PipingSelectHelper.CalcDevTotalIdrCount(Cvert8.m_Pipe5.m_NextDev);
                                if (iIdrCount > douCapa * 2)
                                {
                                    result = false;
                                }
                            }
                            else
                            {
                                iIdrCount = HR_PipingSelectHelper.CalcDevTotalIdrCount(Cvert8.m_Pipe5.m_NextDev);
                                if (iIdrCount > douCapa)
                                {
                                    result = false;
                                }

                                iIdrCount = HR_PipingSelectHelper.CalcDevTotalIdrCount(Cvert8.m_Pipe6.m_NextDev);
                                if (iIdrCount > douCapa)
                                {
                                    result = false;
                                }
                            }
                            if (Cvert8.m_Pipe7.m_NextDev is BranchCombined)
                            {
                                iIdrCount = HR_PipingSelectHelper.CalcDevTotalIdrCount(Cvert8.m_Pipe7.m_NextDev);
                                if (iIdrCount > douCapa * 2)
                                {
                                    result = false;
                                }
                            }
                            else
                            {
                                iIdrCount = HR_PipingSelectHelper.CalcDevTotalIdrCount(Cvert8.m_Pipe7.m_NextDev);
                                if (iIdrCount > douCapa)
                                {
                                    result = false;
                                }

                                iIdrCount = HR_PipingSelectHelper.CalcDevTotalIdrCount(Cvert8.m_Pipe8.m_NextDev);
                                if (iIdrCount > douCapa)
                                {
                                    result = false;
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// 检测三元系统选机是否满足选机要求（内机和主机容量比例等）
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>
        public static bool CheckIdrModeCapa(HeatRecoveryPipingSys PipingSys)
        {
            // Runs only the two converter capacity checks, adding P20008 and P20009 as
            // CheckIdrPipingConnection does. Both checks run even if the first fails.
            bool result = true;
            if (!CheckModeCvertTotalCapOverLimit(PipingSys.m_IndoorPipingSys))
            {
                result = false;
                PipingSys.m_Mes.Add(MesType.Error, "P20008");
            }
            if (!CheckModeCvertBranchCapOverLimit(PipingSys.m_IndoorPipingSys))
            {
                result = false;
                PipingSys.m_Mes.Add(MesType.Error, "P20009");
            }
            return result;

        }

        /// <summary>
        /// 判定分歧管连接是否满足设定条件（不能设置无内机连接的分歧管）
        /// </summary>
        /// <param name="IndoorSys"></param>
        /// <returns></returns>
        public static bool IsBranchUsedSatify(HR_IndoorPipingSys IndoorSys)
        {
            bool result = true;
            // Only BranchY entries are examined, and a true answer from CheckBranchUsedLessLimit
            // marks a failure. The loop does not stop early.
            foreach (BaseBranch branch in IndoorSys.m_obBranch)
            {
                switch (branch.m_DevType)
                {
                    case DevType.BranchY:
                        BranchY Ybranch = branch as VRFProject.Piping.PipingComponent.BranchY;
                        {
                            if (PipingHelper.CheckBranchUsedLessLimit(Ybranch))
                            {
                                result = false;
                            }
                        }
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// 检测模式转换器详细连接是否满足选机要求
        /// </summary>
        /// <param name="IndoorSys"></param>
        /// <returns></returns>
        public static bool IsModeCvertUsedSatify(HR_IndoorPipingSys IndoorSys)
        {
            bool result = true;
            // Applies the same usage test to the four sized converter types. Any other device type
            // in m_obModeCvert is ignored.
            foreach (BaseModeCvert modecvert in IndoorSys.m_obModeCvert)
            {
                switch (modecvert.m_DevType)
                {
                    case DevType.ModeCvert1:
                        ModeCvert1 Cvert1 = modecvert as VRFProject.Piping.PipingComponent.ModeCvert1;
                        if (PipingHelper.CheckBranchUsedLessLimit(Cvert1))
                        {
                            result = false;
                        }
                        break;
                    case DevType.ModeCvert2:
                        ModeCvert2 Cvert2 = modecvert as VRFProject.Piping.PipingComponent.ModeCvert2;
                        if (PipingHelper.CheckBranchUsedLessLimit(Cvert2))
                        {
                            result = false;
                        }
                        break;
                    case DevType.ModeCvert4:
                        ModeCvert4 Cvert4 = modecvert as VRFProject.Piping.PipingComponent.ModeCvert4;
                        if (PipingHelper.CheckBranchUsedLessLimit(Cvert4))
                        {
                            result = false;
                        }
                        break;
                    case DevType.ModeCvert8:
                        ModeCvert8 Cvert8 = modecvert as VRFProject.Piping.PipingComponent.ModeCvert8;
                        if (PipingHelper.CheckBranchUsedLessLimit(Cvert8))
                        {
                            result = false;
                        }
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// 判定内机直接下游的设备是否是模式转换器，也可连接其他内机
        /// </summary>
        /// <param name="IndoorSys"></param>
        /// <returns></returns>
        public static bool IsIDUConnModeCvert(HR_IndoorPipingSys IndoorSys)
        {
            // Every unit is walked even after a failure, so the result is the AND of all walks.
            bool result = true;
            foreach (Piping.PipingComponent.Device.P_IDU Dev in IndoorSys.m_obIDU)
            {
                if (!IsIDUConnModeCvert(Dev))
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// 判定 设备上流是否有模式转换器
        /// </summary>
        /// <param name="Dev"></param>
        /// <returns></returns>
        private static bool IsIDUConnModeCvert(BaseConnDev Dev)
        {
            // Recursion ends at a converter or at a missing upstream device, both counted as
            // connected, or at the main pipe, counted as not connected. Example: a unit under a
            // BranchY under a ModeCvert2 gives true; a unit under a BranchY under the P_MainPipe
            // gives false.
            if (Dev is BaseModeCvert || Dev == null)
            {
                return true;
            }
            else if (Dev is P_MainPipe)
            {
                return false;
            }
            else
            {
                return IsIDUConnModeCvert(Dev.m_UpstreamDev);
            }
        }
        #endregion

        #region //vrfcalc.mdb::度规-模式转换器-1

        /// <summary>
        /// 判定模式转换器 总管 是否超出容量限制
        /// </summary>
        /// <param name="IndoorSys"></param>
        /// <returns></returns>
        public static bool CheckModeCvertTotalCapOverLimit(VRFProject.Piping.PipingSys.HR_IndoorPipingSys IndoorSys)
        {
            // Here true means within limits. The two-argument overload with the same name returns
            // true when the limit is exceeded.
            bool result = true;
            foreach (BaseModeCvert obj in IndoorSys.m_obModeCvert)
            {
                // The total capacity below each converter is compared with that converter's
                // m_MaxTotalIDUCapa, and an equal value passes. All four sized types use the same
                // comparison.
                VRFCommon.Units.Energy SumCapa = HR_PipingSelectHelper.CalcDevTotalCapa(obj);
                switch (obj.m_DevType)
                {
                    case DevType.ModeCvert1:
                        ModeCvert1 Cvert1 = obj as VRFProject.Piping.PipingComponent.ModeCvert1;
                        if (SumCapa.CalcValue > Cvert1.m_ModeConverter.m_MaxTotalIDUCapa.CalcValue)
                        {
                            result = false;
                        }
                        break;
                    case DevType.ModeCvert2:
                        ModeCvert2 Cvert2 = obj as VRFProject.Piping.PipingComponent.ModeCvert2;
                        {
                            if (SumCapa.CalcValue > Cvert2.m_ModeConverter.m_MaxTotalIDUCapa.CalcValue)
                            {
                                result = false;
                            }
                        }
                        break;
                    case DevType.ModeCvert4:
                        ModeCvert4 Cvert4 = obj as VRFProject.Piping.PipingComponent.ModeCvert4;
                        {
                            if (SumCapa.CalcValue > Cvert4.m_ModeConverter.m_MaxTotalIDUCapa.CalcValue)
                            {
                                result = false;
                            }
                        }
                        break;
                    case DevType.ModeCvert8:
                        ModeCvert8 Cvert8 = obj as VRFProject.Piping.PipingComponent.ModeCvert8;
                        {
                            if (SumCapa.CalcValue > Cvert8.m_ModeConverter.m_MaxTotalIDUCapa.CalcValue)
                            {
                                result = false;
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            return result;
        }


        /// <summary>
        /// 判定模式转换器后续不含分歧管部分可使用的最大容量
        /// </summary>
        /// <param name="Dev"></param>
        /// <returns></returns>
        public static bool CheckOverModeCvertSeriesCapaLimit(BaseConnDev Dev, BaseConnDev ReplaceDev)
        {
            double douTotalCapa = 0;
            // When ReplaceDev is itself a converter, the search starts from Dev's upstream
            // converter. Otherwise the device attached directly to a converter is found from Dev,
            // and its upstream device is used.
            BaseModeCvert cvertReplace = ReplaceDev as BaseModeCvert;
            BaseModeCvert modeCvert = Dev.m_UpstreamDev as BaseModeCvert;
            if (cvertReplace == null)
            {
                BaseConnDev BaseConnDev = HWHR_PipingSelectHelper.FindDevConnModeCvertDirected(Dev);
                modeCvert = BaseConnDev.m_UpstreamDev as BaseModeCvert;
            }
            // ReplaceDev's own total capacity is always counted first.
            douTotalCapa += HR_PipingSelectHelper.CalcDevTotalCapa(ReplaceDev).CalcValue;
            // With no converter upstream, a Parallel replacement returns false at once. A series
            // replacement goes on to the final comparison with only its own capacity.
            if (modeCvert == null)
            {
                if (cvertReplace.m_ModeCvertType == Enum.ModeCvertType.Parallel)
                {
                    return false;
                }
            }
            else
            {
                // Up to three converters are followed upstream, each adding its total capacity. A
                // fourth level is not visited.
                BaseModeCvert firstModeCvert = modeCvert;
                douTotalCapa += HR_PipingSelectHelper.CalcDevTotalCapa(firstModeCvert).CalcValue;
                if (firstModeCvert.m_UpstreamDev is BaseModeCvert)
                {
                    BaseModeCvert secondModeCvert = firstModeCvert.m_UpstreamDev as BaseModeCvert;
                    douTotalCapa += HR_PipingSelectHelper.CalcDevTotalCapa(secondModeCvert).CalcValue;
                    if (secondModeCvert.m_UpstreamDev is BaseModeCvert)
                    {
                        BaseModeCvert thirdModeCvert = secondModeCvert.m_UpstreamDev as BaseModeCvert;
                        douTotalCapa += HR_PipingSelectHelper.CalcDevTotalCapa(thirdModeCvert).CalcValue;
                    }
                }
                else
                {
                    // A single upstream converter of Parallel type ends the check with false. If
                    // that converter has another converter above it, its type is not looked at.
                    if (modeCvert.m_ModeCvertType == Enum.ModeCvertType.Parallel)
                    {
                        return false;
                    }
                }
            }
            // Only a total strictly over 68 returns true. Example: a ReplaceDev of 30 under one
            // series converter of 40 gives 70, which is true; 30 and 38 give 68, which is false.
            if (douTotalCapa > 68)//63+3.15=68.15
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 判定模式转换器 分歧管 是否超出容量限制
        /// </summary>
        /// <param name="IndoorSys"></param>
        /// <returns></returns>
        public static bool CheckModeCvertBranchCapOverLimit(VRFProject.Piping.PipingSys.HR_IndoorPipingSys IndoorSys)
        {
            bool result = true;
            foreach (BaseModeCvert obj in IndoorSys.m_obModeCvert)
            {
                VRFCommon.Units.Energy SumCapa1;
                switch (obj.m_DevType)
                {
                    case DevType.ModeCvert1:
                        ModeCvert1 Cvert1 = obj as VRFProject.Piping.PipingComponent.ModeCvert1;
                        // The branch capacity below the single port is compared with
                        // m_MaxIDUCapaOfBranch, and an equal value passes.
                        SumCapa1 = HR_PipingSelectHelper.CalcBranchCapa(Cvert1.m_Pipe1.m_NextDev);
                        if (SumCapa1.CalcValue > Cvert1.m_ModeConverter.m_MaxIDUCapaOfBranch.CalcValue)
                        {
                            result = false;
                        }
                        break;
                    case DevType.ModeCvert2:
                        ModeCvert2 Cvert2 = obj as VRFProject.Piping.PipingComponent.ModeCvert2;
                        {
                            //幻影分歧管
                            double douLimit = Cvert2.m_ModeConverter.m_MaxIDUCapaOfBranch.CalcValue;
                            #region 支路1、2
                            // When the first port of a pair leads to a BranchCombined, its
                            // capacity is held to the fixed 28.14 rather than the converter's
                            // m_MaxIDUCapaOfBranch, and the second port of the pair is not
                            // checked.
                            if (Cvert2.m_Pipe1.m_NextDev is BranchCombined)
                            {
                                SumCapa1 = HR_PipingSelectHelper.CalcBranchCapa(Cvert2.m_Pipe1.m_NextDev);
                                if (SumCapa1.CalcValue > 28.14)//63/2*0.8947=28.14444
                                {
                                    result = false;
                                }
                            }
                            else
                            {
                                // Without a combined branch, each port of the pair is compared
                                // with the converter's own per-branch maximum. Example: a limit of
                                // 14 with ports at 12 and 15 fails on the second port.
                                SumCapa1 = HR_PipingSelectHelper.CalcBranchCapa(Cvert2.m_Pipe1.m_NextDev);
                                if (SumCapa1.CalcValue > douLimit)
                                {
                                    result = false;
                                }
                                SumCapa1 = HR_PipingSelectHelper.CalcBranchCapa(Cvert2.m_Pipe2.m_NextDev);
                                if (SumCapa1.CalcValue > douLimit)
                                {
                                    result = false;
                                }
                            }
                            #endregion
                        }
                        break;
                    case DevType.ModeCvert4:
                        ModeCvert4 Cvert4 = obj as VRFProject.Piping.PipingComponent.ModeCvert4;
                        {
                            //幻影分歧管
                            double douLimit = Cvert4.m_ModeConverter.m_MaxIDUCapaOfBranch.CalcValue;
                            #region 支路1、2
                            if (Cvert4.m_Pipe1.m_NextDev is BranchCombined)
                            {
                                SumCapa1 = HR_PipingSelectHelper.CalcBranchCapa(Cvert4.m_Pipe1.m_NextDev);
                                if (SumCapa1.CalcValue > 28.14)//63/2*0.8947=28.14444
                                {
                                    result = false;
                                }
                            }
                            else
                            {
                                SumCapa1 = HR_PipingSelectHelper.CalcBranchCapa(Cvert4.m_Pipe1.m_NextDev);
                                if (SumCapa1.CalcValue > douLimit)
                                {
                                    result = false;
                                }
                                SumCapa1 = HR_PipingSelectHelper.CalcBranchCapa(Cvert4.m_Pipe2.m_NextDev);
                                if (SumCapa1.CalcValue > douLimit)
                                {
                                    result = false;
                                }
                            }
                            #endregion
                            #region 支路3、4
                            // Ports 3 and 4 follow the same pair rule, including the fixed 28.14
                            // for a combined branch.
                            if (Cvert4.m_Pipe3.m_NextDev is BranchCombined)
                            {
                                SumCapa1 = HR_PipingSelectHelper.CalcBranchCapa(Cvert4.m_Pipe3.m_NextDev);
                                if (SumCapa1.CalcValue > 28.14)//63/2*0.8947=28.14444
                                {
                                    result = false;
                                }
                            }
                            else
                            {
                                SumCapa1 = HR_PipingSelectHelper.CalcBranchCapa(Cvert4.m_Pipe3.m_NextDev);
                                if (SumCapa1.CalcValue > douLimit)
                                {
                                    result = false;
                                }
                                SumCapa1 = HR_PipingSelectHelper.CalcBranchCapa(Cvert4.m_Pipe4.m_NextDev);
                                if (SumCapa1.CalcValue > douLimit)
                                {
                                    result = false;
                                }
                            }
                            #endregion
                        }
                        break;
                    case DevType.ModeCvert8:
                        ModeCvert8 Cvert8 = obj as VRFProject.Piping.PipingComponent.ModeCvert8;
                        {
                            //幻影分歧管
                            double douLimit = Cvert8.m_ModeConverter.m_MaxIDUCapaOfBranch.CalcValue;
                            #region 支路1、2
                            // The eight-port converter repeats the pair rule for ports 1 and 2, 3
                            // and 4, 5 and 6, and 7 and 8. result stays false once any port is
                            // over.
                            if (Cvert8.m_Pipe1.m_NextDev is BranchCombined)
                            {
                                SumCapa1 = HR_PipingSelectHelper.CalcBranchCapa(Cvert8.m_Pipe1.m_NextDev);
                                if (SumCapa1.CalcValue > 28.14)//63/2*0.8947=28.14444
                                {
                                    result = false;
                                }
                            }
                            else
                            {
                                SumCapa1 = HR_PipingSelectHelper.CalcBranchCapa(Cvert8.m_Pipe1.m_NextDev);
                                if (SumCapa1.CalcValue > douLimit)
                                {
                                    result = false;
                                }
                                SumCapa1 = HR_PipingSelectHelper.CalcBranchCapa(Cvert8.m_Pipe2.m_NextDev);
                                if (SumCapa1.CalcValue > douLimit)
                                {
                                    result = false;
                                }
                            }
                            #endregion
                            #region 支路3、4
                            if (Cvert8.m_Pipe3.m_NextDev is BranchCombined)
                            {
                                SumCapa1 = HR_PipingSelectHelper.CalcBranchCapa(Cvert8.m_Pipe3.m_NextDev);
                                if (SumCapa1.CalcValue > 28.14)//63/2*0.8947=28.14444
                                {
                                    result = false;
                                }
                            }
                            else
                            {
                                SumCapa1 = HR_PipingSelectHelper.CalcBranchCapa(Cvert8.m_Pipe3.m_NextDev);
                                if (SumCapa1.CalcValue > douLimit)
                                {
                                    result = false;
                                }
                                SumCapa1 = HR_PipingSelectHelper.CalcBranchCapa(Cvert8.m_Pipe4.m_NextDev);
                                if (SumCapa1.CalcValue > douLimit)
                                {
                                    result = false;
                                }
                            }
                            #endregion
                            #region 支路5、6
                            if (Cvert8.m_Pipe5.m_NextDev is BranchCombined)
                            {
                                SumCapa1 = HR_PipingSelectHelper.CalcBranchCapa(Cvert8.m_Pipe5.m_NextDev);
                                if (SumCapa1.CalcValue > 28.14)//63/2*0.8947=28.14444
                                {
                                    result = false;
                                }
                            }
                            else
                            {
                                SumCapa1 = HR_PipingSelectHelper.CalcBranchCapa(Cvert8.m_Pipe5.m_NextDev);
                                if (SumCapa1.CalcValue > douLimit)
                                {
                                    result = false;
                                }
                                SumCapa1 = HR_PipingSelectHelper.CalcBranchCapa(Cvert8.m_Pipe6.m_NextDev);
                                if (SumCapa1.CalcValue > douLimit)
                                {
                                    result = false;
                                }
                            }
                            #endregion
                            #region 支路7、8
                            if (Cvert8.m_Pipe7.m_NextDev is BranchCombined)
                            {
                                SumCapa1 = HR_PipingSelectHelper.CalcBranchCapa(Cvert8.m_Pipe7.m_NextDev);
                                if (SumCapa1.CalcValue > 28.14)//63/2*0.8947=28.14444
                                {
                                    result = false;
                                }
                            }
                            else
                            {
                                SumCapa1 = HR_PipingSelectHelper.CalcBranchCapa(Cvert8.m_Pipe7.m_NextDev);
                                if (SumCapa1.CalcValue > douLimit)
                                {
                                    result = false;
                                }
                                SumCapa1 = HR_PipingSelectHelper.CalcBranchCapa(Cvert8.m_Pipe8.m_NextDev);
                                if (SumCapa1.CalcValue > douLimit)
                                {
                                    result = false;
                                }
                            }
                            #endregion
                        }
                        break;
                    default:
                        break;
                }
            }
            return result;
        }


        /// <summary>
        /// 检查 模式转换器 现阶段装载的总容量是否超出限制
        /// </summary>
        /// <param name="Cvert"></param>
        /// <param name="ReadyConnDevTotalCap"></param>
        /// <returns></returns>
        public static bool CheckModeCvertTotalCapOverLimit(BaseModeCvert Cvert, VRFCommon.Units.Energy ReadyConnDevTotalCap)
        {
            // Returns true when adding ReadyConnDevTotalCap to what the converter already carries
            // would exceed its m_MaxTotalIDUCapa. A null converter or another device type returns
            // false. Example: a current 40 plus a ready 15 against a maximum of 50 gives 55, which
            // is true.
            bool result = false;
            if (Cvert != null)
            {
                VRFCommon.Units.Energy SumCapa = HR_PipingSelectHelper.CalcDevTotalCapa(Cvert);
                switch (Cvert.m_DevType)
                {
                    case DevType.ModeCvert1:
                        ModeCvert1 Cvert1 = Cvert as VRFProject.Piping.PipingComponent.ModeCvert1;
                        if ((ReadyConnDevTotalCap.CalcValue + SumCapa.CalcValue) > Cvert1.m_ModeConverter.m_MaxTotalIDUCapa.CalcValue)
                        {
                            result = true;
                        }
                        break;
                    case DevType.ModeCvert2:
                        ModeCvert2 Cvert2 = Cvert as VRFProject.Piping.PipingComponent.ModeCvert2;
                        if ((ReadyConnDevTotalCap.CalcValue + SumCapa.CalcValue) > Cvert2.m_ModeConverter.m_MaxTotalIDUCapa.CalcValue)
                        {
                            result = true;
                        }
                        break;
                    case DevType.ModeCvert4:
                        ModeCvert4 Cvert4 = Cvert as VRFProject.Piping.PipingComponent.ModeCvert4;
                        if ((ReadyConnDevTotalCap.CalcValue + SumCapa.CalcValue) > Cvert4.m_ModeConverter.m_MaxTotalIDUCapa.CalcValue)
                        {
                            result = true;
                        }
                        break;
                    case DevType.ModeCvert8:
                        ModeCvert8 Cvert8 = Cvert as VRFProject.Piping.PipingComponent.ModeCvert8;
                        if ((ReadyConnDevTotalCap.CalcValue + SumCapa.CalcValue) > Cvert8.m_ModeConverter.m_MaxTotalIDUCapa.CalcValue)
                        {
                            result = true;
                        }
                        break;
                    default:
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// 检查 模式转换器 现阶段装载的内机的分歧管是否超过限制
        /// </summary>
        /// <param name="Dev"></param>
        /// <param name="ReadyConnDevTotalCap"></param>
        /// <returns></returns>
        public static bool CheckModeCvertBranchCapOverLimit(VRFProject.Piping.PipingComponent.BaseConnDev Dev,VRFCommon.Units.Energy ReadyConnDevTotalCap)
        {
            bool result = false;
            // The device attached directly to a converter port is found from Dev. If there is
            // none, or its upstream device is not a converter, the answer is false. Otherwise the
            // port's current branch capacity plus ReadyConnDevTotalCap is compared with
            // m_MaxIDUCapaOfBranch.
            BaseConnDev UpstreamDev = HR_PipingSelectHelper.FindDevConnModeCvertDirected(Dev);
            if (UpstreamDev != null) 
            {
                BaseModeCvert modecvert = UpstreamDev.m_UpstreamDev as BaseModeCvert;
                if (modecvert == null) return false;
                if ((HR_PipingSelectHelper.CalcBranchCapa(UpstreamDev).CalcValue+ ReadyConnDevTotalCap.CalcValue) > modecvert.m_ModeConverter.m_MaxIDUCapaOfBranch.CalcValue)
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// 检查 模式转换器下面的支路 装载新设备的情况下是否超过限制
        /// </summary>
        /// <param name="Dev"></param>
        /// <param name="IDU"></param>
        /// <returns></returns>
        public static bool CheckModeCvertBranchCapOverLimit(VRFProject.Piping.PipingComponent.BaseConnDev Dev,VRFProject.Piping.PipingComponent.Device.P_IDU IDU)
        {
            bool result = false;
            // The same test, with the added capacity taken from the indoor unit's rated capacity.
            // Example: a branch of 20 plus a unit of 5.6 against a limit of 25 gives 25.6, which
            // is true.
            BaseConnDev UpstreamDev = HR_PipingSelectHelper.FindDevConnModeCvertDirected(Dev);
            if (UpstreamDev != null)
            {
                BaseModeCvert modecvert = UpstreamDev.m_UpstreamDev as BaseModeCvert;
                if (modecvert == null) return false;
                if (HR_PipingSelectHelper.CalcBranchCapa(UpstreamDev).CalcValue + IDU.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue > modecvert.m_ModeConverter.m_MaxIDUCapaOfBranch.CalcValue)
                {
                    result = true;
                }
            }
            return result;
        }
        #endregion

        #region //vrfcalc.mdb::度规-校验-1

        public bool CheckBranchAndVariable(Piping.HeatRecoveryPipingSys PipingSys)
        {
            // The item is recorded whether or not it passed. The return value is its own
            // m_IsSuccess, not the state of the message tips.
            PipingCheckItem Item = CheckBranchAndVariableFinish(PipingSys);
            PipingHelper.AddCheckItem(PipingSys, Item, false);

            return Item.m_IsSuccess;
        }
        /// <summary>
        /// 检查管路设计的管径，可变管长和外机规定的分歧管的规格、可变管长是否一致
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>
        public PipingCheckItem CheckBranchAndVariableFinish(Piping.HeatRecoveryPipingSys PipingSys)
        {
            PipingCheckItem CheckItem = new PipingCheckItem();
            List<BasePipe> ltPipes = new List<BasePipe>();
            try
            {
                // The branch is checked first only when the main pipe's upstream device is a
                // branch. Its inlet spec is compared with the main pipe, and then its outlets are
                // checked through BranchPipeCheck.
                if (PipingSys.m_OutdoorPipingSys.m_MainPipe.m_UpstreamDev is BaseBranch)
                {
                    BaseBranch pipingBranch = PipingSys.m_OutdoorPipingSys.m_MainPipe.m_UpstreamDev as BaseBranch;
                    DBPipingBranchHelper helper = DBPipingBranchHelper.GetInstance();
                    // Looked up before the match test, but used only to supply the expected gas
                    // and liquid size strings for the message.
                    BranchDiameter Branch = helper.GetBranchDiameter(pipingBranch.m_strModel);
                    if (!CheckBranchDiaAndVariableIsMatch(pipingBranch.m_branchTotal, PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe))
                    {
                        ltPipes.Add(PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe);
                        CheckItem.m_IsSuccess = false;
                        CheckItem.AddPipingTip(MesType.Error, "P30001", ltPipes,
                                               pipingBranch.m_DevName, PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_DevName, pipingBranch.m_DevName,
                                               PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_DevName, Branch.BranchTotal.String_Gas_Low, Branch.BranchTotal.String_Gas_High,
                                               Branch.BranchTotal.String_Liquid);
                    }
                    else
                    {
                        CheckItem = BranchPipeCheck(pipingBranch);
                    }
                }
                // The walk from the main pipe runs only while everything so far has passed, and
                // its item replaces the earlier one. A failure found above is therefore the item
                // that is returned.
                if (CheckItem.m_IsSuccess)
                {
                    CheckItem = BranchTotalPipeCheck(PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe);
                }
            }
            catch (Exception ex)
            {
                VRFCommon.VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return CheckItem;
        }

        /// <summary>
        /// Walks downstream from Pipe depth-first, together with BranchPipeCheck, and returns the
        /// first failing item. A fresh item is returned when nothing fails or when the next device
        /// is not one of the handled types.
        /// </summary>
        private PipingCheckItem BranchTotalPipeCheck(CuPipe Pipe)
        {
            PipingCheckItem result = new PipingCheckItem();
            List<BasePipe> ltPipes = new List<BasePipe>();
            switch (Pipe.m_NextDev.m_DevType)
            {
                case DevType.BranchY:
                case DevType.BranchA:
                    BaseBranch Branch = Pipe.m_NextDev as BaseBranch;
                    DBPipingBranchHelper helper = DBPipingBranchHelper.GetInstance();
                    BranchDiameter pipingBranch = helper.GetBranchDiameter(Branch.m_strModel);
                    // The pipe into a Y or A branch must match that branch's inlet spec, and only
                    // then are the branch's outlets checked.
                    if (!CheckBranchDiaAndVariableIsMatch(Branch.m_branchTotal, Pipe))
                    {
                        ltPipes.Add(Pipe);
                        result.m_IsSuccess = false;
                        result.AddPipingTip(MesType.Error, "P30001", ltPipes,
                                               Branch.m_DevName, Pipe.m_DevName, Branch.m_DevName, Pipe.m_DevName, pipingBranch.BranchTotal.String_Gas_Low,
                                               pipingBranch.BranchTotal.String_Gas_High, pipingBranch.BranchTotal.String_Liquid);
                    }
                    else
                    {
                        //最后考虑机身内的分歧管管径
                        result = BranchPipeCheck(Branch);
                    }
                    break;
                case DevType.ModeCvert1:
                    ModeCvert1 Cvert1 = Pipe.m_NextDev as VRFProject.Piping.PipingComponent.ModeCvert1;
                    // A converter is passed through: its port pipes are walked in order, and the
                    // walk stops at the first failure.
                    result = BranchTotalPipeCheck(Cvert1.m_Pipe1);
                    break;
                case DevType.ModeCvert2:
                    ModeCvert2 Cvert2 = Pipe.m_NextDev as VRFProject.Piping.PipingComponent.ModeCvert2;
                    result = BranchTotalPipeCheck(Cvert2.m_Pipe1);
                    // When a port's next device is a combined Y branch, the following port of that
                    // pair is skipped, as in the capacity checks.
                    if (result.m_IsSuccess && !(Cvert2.m_Pipe1.m_NextDev.m_DevType == DevType.BranchYCombined))
                    {
                        result = BranchTotalPipeCheck(Cvert2.m_Pipe2);
                    }
                    break;
                case DevType.ModeCvert4:
                    ModeCvert4 Cvert4 = Pipe.m_NextDev as VRFProject.Piping.PipingComponent.ModeCvert4;
                    result = BranchTotalPipeCheck(Cvert4.m_Pipe1);
                    if (result.m_IsSuccess && !(Cvert4.m_Pipe1.m_NextDev.m_DevType == DevType.BranchYCombined))
                    {
                        result = BranchTotalPipeCheck(Cvert4.m_Pipe2);
                    }
                    if (result.m_IsSuccess)
                    {
                        result = BranchTotalPipeCheck(Cvert4.m_Pipe3);
                    }
                    if (result.m_IsSuccess && !(Cvert4.m_Pipe3.m_NextDev.m_DevType == DevType.BranchYCombined))
                    {
                        result = BranchTotalPipeCheck(Cvert4.m_Pipe4);
                    }
                    break;
                case DevType.ModeCvert8:
                    ModeCvert8 Cvert8 = Pipe.m_NextDev as VRFProject.Piping.PipingComponent.ModeCvert8;
                    result = BranchTotalPipeCheck(Cvert8.m_Pipe1);
                    if (result.m_IsSuccess && !(Cvert8.m_Pipe1.m_NextDev.m_DevType == DevType.BranchYCombined))
                    {
                        result = BranchTotalPipeCheck(Cvert8.m_Pipe2);
                    }
                    if (result.m_IsSuccess)
                    {
                        result = BranchTotalPipeCheck(Cvert8.m_Pipe3);
                    }
                    if (result.m_IsSuccess && !(Cvert8.m_Pipe3.m_NextDev.m_DevType == DevType.BranchYCombined))
                    {
                        result = BranchTotalPipeCheck(Cvert8.m_Pipe4);
                    }
                    if (result.m_IsSuccess)
                    {
                        result = BranchTotalPipeCheck(Cvert8.m_Pipe5);
                    }
                    if (result.m_IsSuccess && !(Cvert8.m_Pipe5.m_NextDev.m_DevType == DevType.BranchYCombined))
                    {
                        result = BranchTotalPipeCheck(Cvert8.m_Pipe6);
                    }
                    if (result.m_IsSuccess)
                    {
                        result = BranchTotalPipeCheck(Cvert8.m_Pipe7);
                    }
                    if (result.m_IsSuccess && !(Cvert8.m_Pipe7.m_NextDev.m_DevType == DevType.BranchYCombined))
                    {
                        result = BranchTotalPipeCheck(Cvert8.m_Pipe8);
                    }
                    break;
                case DevType.BranchYCombined:
                    BaseBranch branchYCombined = Pipe.m_NextDev as BaseBranch;
                    // A combined branch's inlet pipe is not compared here. BranchPipeCheck
                    // compares the branch's pipe to the indoor unit with its total spec.
                    result = BranchPipeCheck(branchYCombined);//最后考虑机身内的分歧管管径
                    break;
                case DevType.BranchT4://T系列分歧管管径暂不检查
                    break;
                case DevType.BranchT8://T系列分歧管管径暂不检查
                    break;
                case DevType.BranchYCombinedKIT://暂不检查
                    break;
                case DevType.GeneratorBranch://暂不检查
                    break;
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// For Y and A branches, outlet Pipe1 is matched with the Branch_W spec and Pipe2 with the
        /// Branch_Z spec. Each matching outlet is followed downstream through BranchTotalPipeCheck,
        /// and Pipe2 is examined only if the whole Pipe1 side passed.
        /// </summary>
        private PipingCheckItem BranchPipeCheck(BaseBranch Branch)
        {
            var Helper = DBPipingBranchHelper.GetInstance();
            PipingCheckItem result = new PipingCheckItem();
            List<BasePipe> ltPipes = new List<BasePipe>();
            switch (Branch.m_DevType)
            {
                case DevType.BranchY:
                case DevType.BranchA:
                    // BranchY and BranchA are both read through the BranchY type. The diameter
                    // record is fetched only for the message strings.
                    BranchY branch = Branch as VRFProject.Piping.PipingComponent.BranchY;
                    BranchDiameter pipingBranch = Helper.GetBranchDiameter(Branch.m_strModel);
                    if (!CheckBranchDiaAndVariableIsMatch(branch.m_Branch_W, branch.m_Pipe1))
                    {
                        ltPipes.Add(branch.m_Pipe1);
                        result.m_IsSuccess = false;
                        result.AddPipingTip(MesType.Error, "P30001", ltPipes,
                                               branch.m_DevName, branch.m_Pipe1.m_DevName, branch.m_DevName, branch.m_Pipe1.m_DevName, pipingBranch.Branch_W.String_Gas_Low,
                                               pipingBranch.Branch_W.String_Gas_High, pipingBranch.Branch_W.String_Liquid);
                    }
                    else
                    {
                        result = BranchTotalPipeCheck(branch.m_Pipe1);
                    }
                    if (result.m_IsSuccess)
                    {
                        if (!CheckBranchDiaAndVariableIsMatch(branch.m_Branch_Z, branch.m_Pipe2))
                        {
                            ltPipes.Add(branch.m_Pipe2);
                            result.m_IsSuccess = false;
                            result.AddPipingTip(MesType.Error, "P30001", ltPipes,
                                                   branch.m_DevName, branch.m_Pipe2.m_DevName, branch.m_DevName, branch.m_Pipe2.m_DevName, pipingBranch.Branch_Z.String_Gas_Low,
                                                   pipingBranch.Branch_Z.String_Gas_High, pipingBranch.Branch_Z.String_Liquid);
                        }
                        else
                        {
                            result = BranchTotalPipeCheck(branch.m_Pipe2);
                        }
                    }
                    break;
                case DevType.BranchYCombined:
                    BranchCombined branchyCombined = Branch as VRFProject.Piping.PipingComponent.BranchCombined;
                    BranchDiameter pipingBranch2 = Helper.GetBranchDiameter(branchyCombined.m_strModel);
                    // A combined branch only has its pipe to the indoor unit checked, and the walk
                    // ends there.
                    if (!CheckBranchDiaAndVariableIsMatch(branchyCombined.m_branchTotal, branchyCombined.m_ToIDU))
                    {
                        ltPipes.Add(branchyCombined.m_ToIDU);
                        result.m_IsSuccess = false;
                        result.AddPipingTip(MesType.Error, "P30001", ltPipes,
                                               branchyCombined.m_DevName,branchyCombined.m_ToIDU.m_DevName,branchyCombined.m_DevName,
                                               branchyCombined.m_ToIDU.m_DevName, pipingBranch2.BranchTotal.String_Gas_Low, pipingBranch2.BranchTotal.String_Gas_High,
                                               pipingBranch2.BranchTotal.String_Liquid);
                    }
                    break;
                case DevType.BranchYCombinedKIT://暂不检查
                    break;
                case DevType.BranchT4://T系列分歧管管径暂不检查
                    break;
                case DevType.BranchT8://T系列分歧管管径暂不检查
                    break;
                default:
                    break;
            }


            return result;
        }

        private bool CheckBranchDiaAndVariableIsMatch(BranchPipe Branch, CuPipe Pipe)
        {
            // With the diameter setting at RE_Set.NS_RE, every pair counts as a match and no sizes
            // are compared.
            if (ProjectContainerHelpr.GetInstance().GetCalcSetting().m_DiaSet == RE_Set.NS_RE)
            {
                return true;
            }
            else
            {
                // Each of liquid, low gas and high gas is checked separately. Equal sizes match
                // directly, while different sizes need the branch's variable pipe to run from
                // exactly the branch size to exactly the pipe size. Example: a branch of 10 and a
                // pipe of 12 match with a 10-to-12 variable pipe, but not with a 10-to-16 one.
                bool result1 = true, result2 = true, result3 = true;
                if(Branch.m_Pipe.m_douLiquid.Value!=Pipe.m_douLiquid.Value){
                    result1 = CheckVariableIsMatch(Branch.m_varPipe_L, Branch.m_Pipe.m_douLiquid, Pipe.m_douLiquid);
                }
                if(Branch.m_Pipe.m_douGaseLow.Value!=Pipe.m_douGaseLow.Value){
                    result2 = CheckVariableIsMatch(Branch.m_varPipe_GL, Branch.m_Pipe.m_douGaseLow, Pipe.m_douGaseLow);
                }
                if(Branch.m_Pipe.m_douGaseHigh.Value!=Pipe.m_douGaseHigh.Value){
                    result3 = CheckVariableIsMatch(Branch.m_varPipe_GH, Branch.m_Pipe.m_douGaseHigh, Pipe.m_douGaseHigh);
                }
                return result1 & result2 & result3;
            }
        }

        private bool CheckVariableIsMatch(VariablePipe VarPipe, PipeDimension branch, PipeDimension pipe)
        {
            // Both ends must agree: the variable pipe's branch side equals the branch port size,
            // and its pipe side equals the connected pipe size.
            return VarPipe.BranchSide.Value == branch.Value && VarPipe.PipeSide.Value == pipe.Value;
        }
        #endregion
        public List<IndoorUnitPipingInformation> GetIndoorUnitPipingInformation(HeatRecoveryPipingSys PipingSys)
        {
            // Builds one record per system indoor unit, keyed by its Guid, so a repeated Guid
            // overwrites the earlier record. All lengths are taken in display units from the
            // system's own calculators.
            Dictionary<Guid, IndoorUnitPipingInformation> HashIduList = new Dictionary<Guid, IndoorUnitPipingInformation>();
            foreach (SystemIDU idu in PipingSys.m_IndoorPipingSys.m_SysIDU)
            {
                HashIduList[idu.m_GuidSelf] = new IndoorUnitPipingInformation();
                HashIduList[idu.m_GuidSelf].IDU_Guid = idu.m_GuidSelf;
                HashIduList[idu.m_GuidSelf].m_Name = idu.m_IDUName;
                HashIduList[idu.m_GuidSelf].m_Model = idu.m_IDUInfo.m_strModelCustomer;
                HashIduList[idu.m_GuidSelf].m_ActLengthFromFirstODU = PipingSys.CalcIDUToODUActualLength(idu).UIValue;
                HashIduList[idu.m_GuidSelf].m_EqtLengthFromFirstODU = PipingSys.CalcIDUToODUEquiveLength(idu).UIValue;
                HashIduList[idu.m_GuidSelf].m_ActLengthFromFirstBranch = PipingSys.CalcIDUToFirstBranchActualLength(idu).UIValue;
                HashIduList[idu.m_GuidSelf].m_EqtLengthFromFirstBranch = PipingSys.CalcIDUToFirstBranchEquiveLength(idu).UIValue;
                HashIduList[idu.m_GuidSelf].m_ActLengthFromNearestBranch = PipingSys.CalcIDUToNearestBranchActualLength(idu).UIValue;
                HashIduList[idu.m_GuidSelf].m_EqtLengthFromNearestBranch = PipingSys.CalcIDUToNearestBranchEquiveLength(idu).UIValue;
                // A negative fall puts the displayed value in the upper-than column and a slash in
                // the lower one, while zero or a positive fall fills the lower column. Example: -3
                // goes under upper with a slash under lower, and 0 goes under lower with a slash
                // under upper.
                if (idu.m_IDUDgnContext.m_douFailToODU.CalcValue < 0)
                {
                    HashIduList[idu.m_GuidSelf].m_UpperThanODU = idu.m_IDUDgnContext.m_douFailToODU.UIValue.ToString();
                    HashIduList[idu.m_GuidSelf].m_LowerThanODU = "/";
                }
                else
                {
                    HashIduList[idu.m_GuidSelf].m_UpperThanODU = "/";
                    HashIduList[idu.m_GuidSelf].m_LowerThanODU = idu.m_IDUDgnContext.m_douFailToODU.UIValue.ToString();
                }
            }
            return HashIduList.Values.ToList();
        }
    }
}
