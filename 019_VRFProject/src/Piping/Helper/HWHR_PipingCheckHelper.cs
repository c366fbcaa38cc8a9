/*
 * Checks a heat-recovery piping layout against design limits and connection rules. Each instance
 * check compares one measured quantity with a limit that it reads through the shared
 * DBPipingCheckHelper. The quantity is a pipe length, a height difference or a summed capacity.
 * The check returns a PipingCheckItem that holds the type, the limit, the actual value, a success
 * flag and coded tips naming the pipes or devices involved. PipeSysCheck runs most of these checks
 * as parallel tasks, then clears the system's check items and adds the results. Static methods
 * check connection completeness, entered lengths and mode-converter capacities and unit counts,
 * and report through m_Mes codes or m_IsShowError flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VRFCommon;
using VRFDataBase;
using VRFModel.Enum;
using VRFProject.Piping.PipingComponent;
using VRFModel.Piping;
using VRFModel.Piping.PipeDevice;
using VRFCommon.Units;
using VRFProject.Piping.Enum;
using VRFProject.Piping.PipingComponent.Device;
using VRFProject.Piping.PipingSys;
using VRFProject.Report;

namespace VRFProject.Piping.Helper
{
    //管路检查
    [Serializable]
    public class HWHR_PipingCheckHelper 
    {
        /// <summary>
        /// Database helper that supplies every limit through GetPipingLimitValue. It is assigned
        /// only inside GetInstance, so it stays null until the first GetInstance call. Every
        /// instance check that reads a limit depends on that call having happened.
        /// </summary>
        private static DBPipingCheckHelper CheckHelper;
       
        /// <summary>
        /// Single shared instance. The constructor below is private, so GetInstance is the only way
        /// to obtain an object, and all callers share these static helper references.
        /// </summary>
        private static HWHR_PipingCheckHelper Instance;

        private static HWHR_PipingSelectHelper selectInstatnce;
        private HWHR_PipingCheckHelper()
        {
        }

        /// <summary>
        /// Creates the instance lazily. In the same branch it fetches the database helper and the
        /// selection helper, so all three static fields are set together on the first call and
        /// reused unchanged afterwards.
        /// </summary>
        public static HWHR_PipingCheckHelper GetInstance()
        {
            if (Instance == null)
            {
                Instance = new HWHR_PipingCheckHelper();
                CheckHelper = DBPipingCheckHelper.GetInstance();
                selectInstatnce = HWHR_PipingSelectHelper.GetInstance();
            }
            return Instance;
        }
        /// <summary>
        /// 管路系统检查
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>
        public bool PipeSysCheck(HWHeatRecoveryPipingSys PipingSys)
        {
            // Runs the whole batch on the thread pool and blocks on Result at the end, so the
            // caller gets a plain bool. An exception that escapes the lambda reaches the caller
            // wrapped in an AggregateException. Every check below starts as its own task before
            // any is awaited, so they all read the same PipingSys at the same time. A check that
            // changed shared system state would therefore interleave with the others.
            Task<bool> Task_result = Task.Run(async () =>
            {
                // Factor 1 is forwarded to CalcTotalLengthFromFirstBranch.
                // CheckFirstBranch_FarestIDU makes its own call to this check with factor 2,
                // concurrently with this task.
                var t1 = Task.Run(() => { return CheckTotalLength(PipingSys, 1); });

                var t2 = Task.Run(() => { return CheckODU_FarestIDU_Actual(PipingSys); });

                var t3 = Task.Run(() => { return CheckODU_FarestIDU_Equival(PipingSys); });

                // This check calls CheckTotalLength and both _lower_40 helpers to decide whether
                // to relax its limit, so it repeats measurements the neighbouring tasks also make.
                var t4 = Task.Run(() => { return CheckFirstBranch_FarestIDU(PipingSys); });

                var t5 = Task.Run(() => { return CheckFarestIDU_NearestIDU_From_FirstBranch(PipingSys); });

                var t6 = Task.Run(() => { return CheckODU_IDU_Above_Fall(PipingSys); });

                var t7 = Task.Run(() => { return CheckODU_IDU_Below_Fall(PipingSys); });

                var t8 = Task.Run(() => { return CheckIDUs_Fall(PipingSys); });

                var t9 = Task.Run(() => { return CheckMainPipeLength(PipingSys); });

                var t10 = Task.Run(() => { return CheckIDU_NearestBranch(PipingSys); });

                // Unlike the other tasks, this one returns a list of items, one per outdoor path
                // that PipingHelper measures. Only the item with the largest actual value is added
                // further down.
                var t11 = Task.Run(() => { return PipingHelper.CheckODU_to_LengthestODU_Over_Limit(PipingSys.m_OutdoorPipingSys); });

                var t12 = Task.Run(() => { return CheckFirstBranch_FarestHRgenerator(PipingSys); });

                var t13 = Task.Run(() => { return CheckODU_FarestHRGenerator_Actual(PipingSys); });

                var t14 = Task.Run(() => { return CheckGenerator_ModeCvert_Length(PipingSys.m_IndoorPipingSys, PipingSys.m_OutdoorPipingSys); });

                var t15 = Task.Run(() => { return CheckGenerator_WaterTank(PipingSys.m_IndoorPipingSys, PipingSys.m_OutdoorPipingSys); });

                var t16 = Task.Run(() => { return CheckIDU_BranyYbined_ModeCvert_Length(PipingSys.m_IndoorPipingSys, PipingSys.m_OutdoorPipingSys); });

                var t17 = Task.Run(() => { return CheckHRGeneratorFallOutdoorDesign(PipingSys.m_IndoorPipingSys, PipingSys.m_OutdoorPipingSys); });

                var t18 = Task.Run(() => { return CheckHRGeneratorFallDesign(PipingSys.m_IndoorPipingSys, PipingSys.m_OutdoorPipingSys); });

                var t19 = Task.Run(() => { return Check_IDULength_Over_IDUFall(PipingSys); });

                var t21 = Task.Run(() => { return Check_ModeCvertSeriesFarestIDU(PipingSys); });

                var t22 = Task.Run(() => { return Check_ModeCvertSeriesMaxLength(PipingSys); });

                var t23 = Task.Run(() => { return Check_ModeCvertSeriesMaxFall(PipingSys); });

                var t24 = Task.Run(() => { return CheckOverModeCvertSeriesCapaLimit(PipingSys); });

                var t31 = Task.Run(() => { return Check_AHUKIT_To_AHU_Length(PipingSys); });

                var t32 = Task.Run(() => { return Check_AHUKIT_DiffLengthBetweenGasLiquid(PipingSys); });

                // All tasks are already running, so awaiting them one by one does not serialize
                // the work. It only fixes the order in which results are collected. The total wait
                // is roughly that of the slowest check.
                PipingCheckItem CheckItem1 = await t1;
                PipingCheckItem CheckItem2 = await t2;
                PipingCheckItem CheckItem3 = await t3;
                PipingCheckItem CheckItem4 = await t4;
                PipingCheckItem CheckItem6 = await t6;
                PipingCheckItem CheckItem7 = await t7;
                PipingCheckItem CheckItem8 = await t8;
                List<PipingCheckItem> CheckItem11 = await t11;
                PipingCheckItem CheckItem12 = await t12;
                PipingCheckItem CheckItem13 = await t13;
                PipingCheckItem CheckItem14 = await t14;
                PipingCheckItem CheckItem15 = await t15;
                PipingCheckItem CheckItem16 = await t16;
                PipingCheckItem CheckItem17 = await t17;
                PipingCheckItem CheckItem18 = await t18;
                PipingCheckItem CheckItem19 = await t19;
                PipingCheckItem CheckItem21 = await t21;
                PipingCheckItem CheckItem22 = await t22;
                PipingCheckItem CheckItem23 = await t23;
                PipingCheckItem CheckItem24 = await t24;
                PipingCheckItem CheckItem31 = await t31;
                PipingCheckItem CheckItem32 = await t32;
                
                // The items are cleared only after every awaited task has finished, so no check
                // reads a half-cleared system. The results are then added in this fixed order,
                // each with the same false flag.
                PipingSys.CheckItemsClear();
                PipingHelper.AddCheckItem(PipingSys, CheckItem1, false);
                PipingHelper.AddCheckItem(PipingSys, CheckItem2, false);
                PipingHelper.AddCheckItem(PipingSys, CheckItem3, false);
                PipingHelper.AddCheckItem(PipingSys, CheckItem4, false);
                PipingHelper.AddCheckItem(PipingSys, CheckItem6, false);
                PipingHelper.AddCheckItem(PipingSys, CheckItem7, false);
                PipingHelper.AddCheckItem(PipingSys, CheckItem8, false);
                 PipingHelper.AddCheckItem(PipingSys, CheckItem12, false);
                PipingHelper.AddCheckItem(PipingSys, CheckItem13, false);
                PipingHelper.AddCheckItem(PipingSys, CheckItem14, false);
                PipingHelper.AddCheckItem(PipingSys, CheckItem15, false);
                PipingHelper.AddCheckItem(PipingSys, CheckItem16, false);
                PipingHelper.AddCheckItem(PipingSys, CheckItem17, false);
                PipingHelper.AddCheckItem(PipingSys, CheckItem18, false);
                PipingHelper.AddCheckItem(PipingSys, CheckItem19, false);
                PipingHelper.AddCheckItem(PipingSys, CheckItem21, false);
                PipingHelper.AddCheckItem(PipingSys, CheckItem22, false);
                PipingHelper.AddCheckItem(PipingSys, CheckItem23, false);
                PipingHelper.AddCheckItem(PipingSys, CheckItem24, false);
                PipingHelper.AddCheckItem(PipingSys, CheckItem31, false);
                PipingHelper.AddCheckItem(PipingSys, CheckItem32, false);

                if (CheckItem11.Count > 0)
                {
                    double MaxActualLegth = CheckItem11.Max(item => Convert.ToDouble(item.m_Actual.UIValue.ToString()));
                    PipingCheckItem Item = CheckItem11.FirstOrDefault(item=> Convert.ToDouble(item.m_Actual.UIValue.ToString())== MaxActualLegth);
                    PipingHelper.AddCheckItem(PipingSys, Item, false);
                }


                // The result depends only on whether the message list holds any tip after the
                // items are added. The individual items' m_IsSuccess flags are not read here.
                if (PipingSys.m_Mes.m_Tips.Count > 0)
                {
                    return false;
                }

                return true;
            });
            return Task_result.Result;
        }
        /// <summary>
        /// 室内机冷媒安全检查
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>
        public bool CheckSafetyOfRefrigerant(HWHeatRecoveryPipingSys PipingSys)
        {
            // Refrigerant safety is judged by the area helper, not by this class. This method
            // calls CheckItemsClear first, as PipeSysCheck does, so each of the two starts from a
            // cleared list when it runs.
            var helper = AreaMinRefrigerantHelper.GetInstance();

            PipingSys.CheckItemsClear();

            //冷媒安全校验
            PipingCheckItem RSResult = helper.CheckSafetyOfRefrigerant(PipingSys);
            // A passing result is not added, so a safe system leaves no item behind. A failing one
            // goes in with the same false flag PipeSysCheck uses.
            if (!RSResult.m_IsSuccess)
            {
                PipingHelper.AddCheckItem(PipingSys, RSResult, false);
            }
            // As in PipeSysCheck, the returned bool comes from the tip count of m_Mes rather than
            // from RSResult itself.
            if (PipingSys.m_Mes.m_Tips.Count > 0)
            {
                return false;
            }

            return true;
        }

        //检查最远热回收设备水泵落差(室内机落差)
        public PipingCheckItem CheckHRGeneratorFallDesign(HWHR_IndoorPipingSys IndoorPipingSys, BaseOutdoorPipingSys m_OutdoorPipingSys)
        {
            // Compares the height difference that GetFallGenerator_WaterTank measures with the
            // GeneratorTOWaterTankFall limit. The measuring call also fills ltDevs with the
            // connected devices that the tip will highlight.
            PipingCheckItem PipingCheckItem = new PipingCheckItem();

            List<BaseConnDev> ltDevs = new List<BaseConnDev>();
            try
            {
                double douLimit = CheckHelper.GetPipingLimitValue(m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.GeneratorTOWaterTankFall);
                // The limit is read before the measurement, but the two values are independent
                // here. The measurement alone decides which devices end up in ltDevs.
                double douActual = IndoorPipingSys.GetFallGenerator_WaterTank(ltDevs);


                PipingCheckItem.m_CheckType = PipingCheckItemType.GeneratorTOWaterTankFall;
                PipingCheckItem.m_Limit = new Length { CalcValue = (douLimit) };
                PipingCheckItem.m_Actual = new Length { CalcValue = (douActual) };

                // With no generators in the system, the stored actual is reset to 0 so the report
                // shows zero. The comparison below still reads the local douActual, not this reset
                // value.
                if (IndoorPipingSys.m_obGenerator.Count == 0)
                {
                    PipingCheckItem.m_Actual = new Length { CalcValue = (0) };
                }

                // The test is strict. With a limit of 10 and an actual of 10 the item passes; only
                // a larger actual fails. The tip receives the limit, its unit, the actual value
                // and its unit, in that order, all as UI values.
                if (douLimit < douActual)
                {
                    PipingCheckItem.m_IsSuccess = false;
                    PipingCheckItem.AddPipingTip(MesType.Error, "P20019", ltDevs, PipingCheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit, PipingCheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                }



                return PipingCheckItem;
            }
            catch (Exception ex)
            {
                // Any exception is logged and the item is returned as far as it was filled. A
                // throw inside the measuring call therefore yields an item without type, limit or
                // actual.
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return PipingCheckItem;
        }

        /// <summary>
        /// 检查最远热回收设备水泵落差(室外机落差)
        /// </summary>
        /// <param name="IndoorPipingSys"></param>
        /// <param name="m_OutdoorPipingSys"></param>
        /// <returns></returns>
        public PipingCheckItem CheckHRGeneratorFallOutdoorDesign(HWHR_IndoorPipingSys IndoorPipingSys, BaseOutdoorPipingSys m_OutdoorPipingSys)
        {
            // Same flow as the water-tank fall check, but the actual value comes from
            // GetFallGenerator_ODU and is compared with the GeneratorFallOutdoor limit. A failure
            // reports code P20020.
            PipingCheckItem PipingCheckItem = new PipingCheckItem();

            List<BaseConnDev> ltDevs = new List<BaseConnDev>();
            try
            {
                double douLimit = CheckHelper.GetPipingLimitValue(m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.GeneratorFallOutdoor);
                double douActual = IndoorPipingSys.GetFallGenerator_ODU(ltDevs);


                PipingCheckItem.m_CheckType = PipingCheckItemType.GeneratorFallOutdoor;
                PipingCheckItem.m_Limit = new Length { CalcValue = (douLimit) };
                PipingCheckItem.m_Actual = new Length { CalcValue = (douActual) };

                // Again only the displayed actual is zeroed for a system without generators. The
                // strict comparison on the next test keeps using the measured douActual.
                if (IndoorPipingSys.m_obGenerator.Count == 0)
                {
                    PipingCheckItem.m_Actual = new Length { CalcValue = (0) };
                }

                if (douLimit < douActual)
                {
                    PipingCheckItem.m_IsSuccess = false;
                    PipingCheckItem.AddPipingTip(MesType.Error, "P20020", ltDevs, PipingCheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit, PipingCheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                }

                return PipingCheckItem;
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return PipingCheckItem;
        }

        //热回收设备到冷媒水箱尺寸
        public PipingCheckItem CheckGenerator_WaterTank(HWHR_IndoorPipingSys IndoorPipingSys, BaseOutdoorPipingSys m_OutdoorPipingSys)
        {
            // Length counterpart of the water-tank fall check. Here the measuring call collects
            // pipes (BasePipe) rather than connected devices, so the tip highlights piping runs.
            PipingCheckItem PipingCheckItem = new PipingCheckItem();

            List<BasePipe> ltDevs = new List<BasePipe>();
            try
            {
                double douLimit = CheckHelper.GetPipingLimitValue(m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.GeneratorTOWaterTankLength);
                double douActual = IndoorPipingSys.GetLengthGenerator_WaterTank(ltDevs);


                PipingCheckItem.m_CheckType = PipingCheckItemType.GeneratorTOWaterTankLength;
                PipingCheckItem.m_Limit = new Length { CalcValue = (douLimit) };
                PipingCheckItem.m_Actual = new Length { CalcValue = (douActual) };

                if (IndoorPipingSys.m_obGenerator.Count == 0)
                {
                    PipingCheckItem.m_Actual = new Length { CalcValue = (0) };
                }

                // Strict comparison: an actual equal to the limit passes. A failure reports code
                // P10014 with the same limit, unit, actual, unit argument order as the other
                // length checks.
                if (douLimit < douActual)
                {
                    PipingCheckItem.m_IsSuccess = false;
                    PipingCheckItem.AddPipingTip(MesType.Error, "P10014", ltDevs, PipingCheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit, PipingCheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                }

                return PipingCheckItem;
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return PipingCheckItem;
        }

        /// <summary>
        /// 热回收设备到模式转换器长度检查
        /// </summary>
        /// <returns></returns>
        public PipingCheckItem CheckGenerator_ModeCvert_Length(HWHR_IndoorPipingSys IndoorPipingSys, BaseOutdoorPipingSys m_OutdoorPipingSys)
        {
            // Checks the generator-to-mode-converter length. Unlike the water-tank checks, the
            // limit is also passed into GetLengthGenerator_ModeCvert, so the limit must be read
            // before the measurement, as these two lines do.
            PipingCheckItem PipingCheckItem = new PipingCheckItem();

            List<BasePipe> ltDevs = new List<BasePipe>();
            try
            {
                double douLimit = CheckHelper.GetPipingLimitValue(m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.ModecvertTOGeneratorLength);
                // The measuring call receives both the limit and the empty list. What it puts into
                // ltDevs is what the P10040 tip will show.
                double douActual = IndoorPipingSys.GetLengthGenerator_ModeCvert(douLimit, ltDevs);



                PipingCheckItem.m_CheckType = PipingCheckItemType.ModecvertTOGeneratorLength;
                PipingCheckItem.m_Limit = new Length { CalcValue = (douLimit) };
                PipingCheckItem.m_Actual = new Length { CalcValue = (douActual) };

                if(IndoorPipingSys.m_obGenerator.Count == 0)
                {
                    PipingCheckItem.m_Actual = new Length { CalcValue = (0) };
                }

                if (douLimit < douActual)
                {
                    PipingCheckItem.m_IsSuccess = false;
                    PipingCheckItem.AddPipingTip(MesType.Error, "P10040", ltDevs,
                        PipingCheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit, PipingCheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);

                }

                return PipingCheckItem;
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return PipingCheckItem;
        }

        /// <summary>
        /// 室内机至模式转换器经分歧管长度检查检查
        /// </summary>
        /// <returns></returns>
        
        public PipingCheckItem CheckIDU_BranyYbined_ModeCvert_Length(HWHR_IndoorPipingSys IndoorPipingSys, BaseOutdoorPipingSys m_OutdoorPipingSys)
        {
            // Checks the length from indoor units through combined branches to the mode converter.
            // GetLengthIDU_BranchCombined_ModeCvert receives the InUnitTOModeCvertLength limit
            // together with the list it fills.
            PipingCheckItem PipingCheckItem = new PipingCheckItem();

            List<BasePipe> ltDevs = new List<BasePipe>();
            try
            {
                double douLimit = CheckHelper.GetPipingLimitValue(m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.InUnitTOModeCvertLength);
                double douActual = IndoorPipingSys.GetLengthIDU_BranchCombined_ModeCvert(douLimit,ltDevs);



                // There is no generator-count reset in this check. The stored actual is always the
                // measured value, and a strict excess reports P10041.
                PipingCheckItem.m_CheckType = PipingCheckItemType.InUnitTOModeCvertLength;
                PipingCheckItem.m_Limit = new Length { CalcValue = (douLimit) };
                PipingCheckItem.m_Actual = new Length { CalcValue = (douActual) };
              


                if (douLimit < douActual)
                {
                    PipingCheckItem.m_IsSuccess = false;
                    PipingCheckItem.AddPipingTip(MesType.Error, "P10041", ltDevs, PipingCheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit, PipingCheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                }

                return PipingCheckItem;
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return PipingCheckItem;
        }

        /// <summary>
        /// 检查配管总长
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <param name="factor">系数</param>
        /// <returns></returns>
        public PipingCheckItem CheckTotalLength(HWHeatRecoveryPipingSys PipingSys, int factor)
        {
            // Total length is the outdoor main pipe plus everything the indoor side reports from
            // the first branch onward. For example, a 20 m main pipe and 280 m of indoor piping
            // give 300. That passes a limit of 300 and fails one of 299.
            PipingCheckItem PipingCheckItem = new PipingCheckItem();

            try
            {
                double oduMainPipeActual = PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLength.CalcValue;
                // The factor is passed through unchanged. PipeSysCheck uses 1 and
                // CheckFirstBranch_FarestIDU uses 2, so the two callers can get different indoor
                // totals.
                double idusTotalActual = PipingSys.m_IndoorPipingSys.CalcTotalLengthFromFirstBranch(factor);
                double limit = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.TotalActualLength);


                PipingCheckItem.m_CheckType = PipingCheckItemType.TotalActualLength;
                PipingCheckItem.m_Limit = new Length { CalcValue = (limit) };
                PipingCheckItem.m_Actual = new Length { CalcValue = (oduMainPipeActual + idusTotalActual) };

                if (limit < oduMainPipeActual + idusTotalActual)
                {
                    PipingCheckItem.m_IsSuccess = false;
                    List<BasePipe> pipes = new List<BasePipe>();
                    // On failure, every pipe of both the outdoor and the indoor side is attached
                    // to the tip, since a total has no single culprit. The foreach casts each
                    // element to CuPipe. An element of another pipe type would throw, and the
                    // catch would then return the item already marked failed but without a tip.
                    foreach (CuPipe pipe in PipingSys.m_OutdoorPipingSys.GetAllPipes())
                    {
                        pipes.Add(pipe);
                    }

                    foreach (CuPipe pipe in PipingSys.m_IndoorPipingSys.GetAllPipes())
                    {
                        pipes.Add(pipe);
                    }
                    PipingCheckItem.AddPipingTip(MesType.Error, "P10000", pipes
                        , PipingCheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit, PipingCheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                }



                return PipingCheckItem;
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return PipingCheckItem;
        }

        /// <summary>
        /// ODU最远实际配管长度-ODU 到 最远IDU
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>
        public PipingCheckItem CheckODU_FarestIDU_Actual(HWHeatRecoveryPipingSys PipingSys)
        {
            // The farthest indoor unit by actual length is the main pipe plus the longest path
            // from the first branch. FirstBranchToFarestIDULength reports that path with mode 0
            // and lists its pipes in ltDevs.
            PipingCheckItem PipingCheckItem = new PipingCheckItem();

            List<BasePipe> ltDevs = new List<BasePipe>();
            try
            {

                double oduMainPipeActual = PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLength.CalcValue;
                double idusTotalActual = PipingSys.m_IndoorPipingSys.FirstBranchToFarestIDULength(0, ref ltDevs);
                double limit = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.ODU_FarestIDU_Actual);

                // The main pipe is appended after the indoor measurement, so it is the last
                // element of the pipe list. The actual value is the plain sum of the two lengths.
                ltDevs.Add(PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe);
                PipingCheckItem.m_CheckType = PipingCheckItemType.ODU_FarestIDU_Actual;
                PipingCheckItem.m_Limit = new Length { CalcValue = (limit) };
                PipingCheckItem.m_Actual = new Length { CalcValue = (oduMainPipeActual + idusTotalActual) };


                return PipingCheckItem;
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return PipingCheckItem;
        }

        /// <summary>
        /// ODU最远实际配管长度-ODU 到 最远热回收设备
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>
        public PipingCheckItem CheckODU_FarestHRGenerator_Actual(HWHeatRecoveryPipingSys PipingSys)
        {
            // Generator counterpart of the farthest indoor unit check. The main pipe is added to
            // the longest first-branch path that FirstBranchToFarestHRGeneratorLength reports with
            // mode 0.
            PipingCheckItem PipingCheckItem = new PipingCheckItem();

            List<BasePipe> ltDevs = new List<BasePipe>();
            try
            {

                double oduMainPipeActual = PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLength.CalcValue;
                double idusTotalActual = PipingSys.m_IndoorPipingSys.FirstBranchToFarestHRGeneratorLength(0, ref ltDevs);
                double limit = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.ODU_FarestHRGenerator_Actual);

                ltDevs.Add(PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe);
                PipingCheckItem.m_CheckType = PipingCheckItemType.ODU_FarestHRGenerator_Actual;
                PipingCheckItem.m_Limit = new Length { CalcValue = (limit) };
                PipingCheckItem.m_Actual = new Length { CalcValue = (oduMainPipeActual + idusTotalActual) };

                // With no generators, the displayed actual becomes 0. The failure test below still
                // sums the measured values directly, so it does not depend on this reset.
                if (PipingSys.m_IndoorPipingSys.m_obGenerator.Count == 0)
                {
                    PipingCheckItem.m_Actual = new Length { CalcValue = (0) };
                }


                // Strict comparison on the recomputed sum. For example, 30 m of main pipe and 60 m
                // of generator path give 90, which passes a limit of 90. A failure reports P10011.
                if (limit < oduMainPipeActual + idusTotalActual)
                {
                    PipingCheckItem.m_IsSuccess = false;
                    PipingCheckItem.AddPipingTip(MesType.Error, "P10011", ltDevs, PipingCheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit, PipingCheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                }

                return PipingCheckItem;
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return PipingCheckItem;
        }

        /// <summary>
        /// ODU最远等效配管长度-ODU 到 最远IDU
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>
        public PipingCheckItem CheckODU_FarestIDU_Equival(HWHeatRecoveryPipingSys PipingSys)
        {
            // Equivalent-length variant of the farthest indoor unit check. Mode 1 asks the indoor
            // side for equivalent rather than actual length, and the main pipe's elbows add extra
            // length.
            PipingCheckItem PipingCheckItem = new PipingCheckItem();

            List<BasePipe> ltDevs = new List<BasePipe>();
            try
            {

                double oduMainPipeActual = PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLength.CalcValue;
                // Example: a 30 m main pipe with 4 elbows adds 2. With 80 m of equivalent indoor
                // path, the actual value becomes 112.
                double oduMainPipeEquival = PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_iElbows*0.5; //主配管弯头等效长度=主配管肘头数量*0.5
                double idusTotalActual = PipingSys.m_IndoorPipingSys.FirstBranchToFarestIDULength(1, ref ltDevs);
                double limit = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.ODU_FarestIDU_Equival);

                ltDevs.Add(PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe);
                PipingCheckItem.m_CheckType = PipingCheckItemType.ODU_FarestIDU_Equival;
                PipingCheckItem.m_Limit = new Length { CalcValue = (limit) };
                PipingCheckItem.m_Actual = new Length { CalcValue = (oduMainPipeActual + oduMainPipeEquival + idusTotalActual) };

                // The operands are written in a different order than in the stored actual, but the
                // sum is the same. Reaching the limit exactly passes, and only an excess reports
                // P10002.
                if (limit < oduMainPipeActual + idusTotalActual + oduMainPipeEquival)
                {
                    PipingCheckItem.m_IsSuccess = false;
                    PipingCheckItem.AddPipingTip(MesType.Error, "P10002", ltDevs, PipingCheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit, PipingCheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                } 

                return PipingCheckItem;
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return PipingCheckItem;
        }

        /// <summary>
        /// 分歧管最远IDU实际配管长度
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>
        public PipingCheckItem CheckFirstBranch_FarestIDU(HWHeatRecoveryPipingSys PipingSys)
        {
            // Measures the longest actual path from the first branch to an indoor unit. It starts
            // from the database limit, and that limit may be replaced before the comparison.
            PipingCheckItem PipingCheckItem = new PipingCheckItem();

            List<BasePipe> ltDevs = new List<BasePipe>();
            try
            {
                double limit = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.FirstBranch_FarestIDU);


                // The limit becomes 120.0 only when all three conditions hold. First, the
                // total-length check with factor 2 passes. Second, every indoor unit lies within
                // 40 of its nearest branch. Third, the farthest and nearest units from the first
                // branch differ by at most 40. These are evaluated left to right, so a failing
                // total skips both helper calls.
                if (CheckTotalLength(PipingSys, 2).m_IsSuccess && CheckIDU_NearestBranch_lower_40(PipingSys)
                    && CheckFarestIDU_NearestIDU_From_FirstBranch_lower_40(PipingSys))
                {
                    limit = 120.0;
                }

                // The path is measured after the limit is settled. ltDevs is filled only here, so
                // the tip shows just the farthest path's pipes.
                double idusTotalActual = PipingSys.m_IndoorPipingSys.FirstBranchToFarestIDULength(0, ref ltDevs);

                PipingCheckItem.m_CheckType = PipingCheckItemType.FirstBranch_FarestIDU;
                PipingCheckItem.m_Limit = new Length { CalcValue = (limit) };
                PipingCheckItem.m_Actual = new Length { CalcValue = (idusTotalActual) };


                if (limit < idusTotalActual)
                {
                    PipingCheckItem.m_IsSuccess = false;
                    PipingCheckItem.AddPipingTip(MesType.Error, "P10003", ltDevs, PipingCheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit, PipingCheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                }

                return PipingCheckItem;
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return PipingCheckItem;
        }

        /// <summary>
        /// 分歧管最远热回收设备实际配管长度
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>
        public PipingCheckItem CheckFirstBranch_FarestHRgenerator(HWHeatRecoveryPipingSys PipingSys)
        {
            // Measures the longest actual path from the first branch to a generator and compares
            // it with the FirstBranch_FarestHRGenerator limit. A strict excess reports P10015.
            PipingCheckItem PipingCheckItem = new PipingCheckItem();

            List<BasePipe> ltDevs = new List<BasePipe>();
            try
            {
                double limit = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.FirstBranch_FarestHRGenerator);
                double generatorTotalActual = PipingSys.m_IndoorPipingSys.FirstBranchToFarestHRGeneratorLength(0, ref ltDevs);

                PipingCheckItem.m_CheckType = PipingCheckItemType.FirstBranch_FarestHRGenerator;
                PipingCheckItem.m_Limit = new Length { CalcValue = (limit) };
                PipingCheckItem.m_Actual = new Length { CalcValue = (generatorTotalActual) };

                // As in the other generator checks, only the stored actual is zeroed when no
                // generators exist. The comparison keeps the measured generatorTotalActual.
                if(PipingSys.m_IndoorPipingSys.m_obGenerator.Count == 0)

                {
                    PipingCheckItem.m_Actual = new Length { CalcValue = (0) };
                }


                if (limit < generatorTotalActual)
                {
                    PipingCheckItem.m_IsSuccess = false;
                    PipingCheckItem.AddPipingTip(MesType.Error, "P10015", ltDevs, PipingCheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit, PipingCheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                }

                return PipingCheckItem;
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return PipingCheckItem;
        }

        /// <summary>
        /// 最远与最近IDU配管长度差
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>
        public PipingCheckItem CheckFarestIDU_NearestIDU_From_FirstBranch(HWHeatRecoveryPipingSys PipingSys)
        {
            // Computes the spread between the farthest and nearest indoor units, both measured
            // from the first branch.
            PipingCheckItem PipingCheckItem = new PipingCheckItem();

            List<BasePipe> ltDevs = new List<BasePipe>();
            try
            {
                double limit = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.FarestIDU_NearestIDU_From_FirstBranch);

                Dictionary<P_IDU, List<object>> factor = new Dictionary<P_IDU, List<object>>();
                // The dictionary is filled here with one entry per indoor unit: the list of
                // objects along its path from the first branch. Both length calls below read this
                // same table.
                PipingSys.m_IndoorPipingSys.GetFirstBranchToAllIDUTotalLength(factor);

                List<BasePipe> maxPipes = new List<BasePipe>();
                List<BasePipe> minPipes = new List<BasePipe>();
                // The last argument selects the farthest (1) or the nearest (0) entry. For paths
                // of 85 and 30, the actual value is 55. The two pipe lists are filled but not
                // attached to anything.
                double maxLength = PipingSys.m_IndoorPipingSys.GetFarthestOrNearestIDULength(factor, ref maxPipes, 0, 1);
                double minLength = PipingSys.m_IndoorPipingSys.GetFarthestOrNearestIDULength(factor, ref minPipes, 0,0);
                double actual = maxLength - minLength;
               
                PipingCheckItem.m_CheckType = PipingCheckItemType.FarestIDU_NearestIDU_From_FirstBranch;
                PipingCheckItem.m_Limit = new Length { CalcValue = (limit) };
                PipingCheckItem.m_Actual = new Length { CalcValue = (actual) };

               
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return PipingCheckItem;
        }

        /// <summary>
        /// 室内机下侧长度>=落差，最大外机与室内机高度差
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>
        public PipingCheckItem Check_IDULength_Over_IDUFall(HWHeatRecoveryPipingSys PipingSys)
        {
            // For each indoor unit, the piping from the outdoor unit must be at least as long as
            // the unit's height difference to the outdoor unit. The absolute value is used, so
            // units above and below are treated alike.
            PipingCheckItem PipingCheckItem = new PipingCheckItem();

            try
            {
                // The main pipe length is read once and passed into every per-unit sum, because
                // each unit's path table starts at the first branch, not at the outdoor unit.
                double oduMainPipeLength = PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLength.CalcValue;



                Dictionary<P_IDU, List<object>> factor = new Dictionary<P_IDU, List<object>>();
                PipingSys.m_IndoorPipingSys.GetFirstBranchToAllIDUTotalLength(factor);

                foreach (var item in factor)
                {
                    List<BasePipe> oldPipes = new List<BasePipe>();
                    // Example: a 10 m main pipe plus path pipes of 3 m and 2 m give 15. A unit
                    // recorded at -18 has a fall of 18, which is larger than 15, so it fails.
                    double pipeLenth = CalcPipeLength(oldPipes, item.Value, oduMainPipeLength);

                    if (pipeLenth < Math.Abs(item.Key.m_IDU.m_IDUDgnContext.m_douFailToODU.CalcValue))
                    {
                        PipingCheckItem.m_IsSuccess = false;
                        // The main pipe is added only to the failing unit's list, after
                        // CalcPipeLength has already filled it with that unit's path pipes.
                        oldPipes.Add(PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe);
                        PipingCheckItem.AddPipingTip(MesType.Error, "P10042", oldPipes, item.Key.m_IDU.m_IDUName, new Length { CalcValue = pipeLenth }.UIValue,
                            Math.Abs(item.Key.m_IDU.m_IDUDgnContext.m_douFailToODU.UIValue), UnitsSetting.LengthUnit);

                        // The loop stops at the first failing unit, in dictionary enumeration
                        // order, so at most one P10042 tip is produced however many units fail.
                        break;
                    }
                }

               
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return PipingCheckItem;
        }

        /// <summary>
        /// AHUKIT到AHU配管长度
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>
        public PipingCheckItem Check_AHUKIT_To_AHU_Length(HWHeatRecoveryPipingSys PipingSys)
        {
            // Each AHU kit's liquid pipe to its AHU must not exceed 2.0. Other indoor unit types
            // are skipped by the as-cast.
            PipingCheckItem PipingCheckItem = new PipingCheckItem();
            try
            {
                foreach (P_IDU item in PipingSys.m_IndoorPipingSys.m_obIDU)
                {
                  
                    P_AHUKIT ktIDU = item as P_AHUKIT;
                    if (ktIDU != null)
                    {
                        List<BasePipe> ltDevs = new List<BasePipe>();
                        ltDevs.Add(ktIDU.m_PipeLiquidToAHU);
                        var length = ktIDU.m_PipeLiquidToAHU.m_douLength;

                        // Exactly 2.0 passes. The first kit longer than that gets a P10047 tip
                        // with its name, its length and the 2.0 limit, and the loop then stops.
                        if (length.CalcValue > 2.0)
                        {
                            PipingCheckItem.m_IsSuccess = false;
                            PipingCheckItem.AddPipingTip(MesType.Error, "P10047", ltDevs, ktIDU.m_IDU.m_IDUName,
                                new Length { CalcValue = ktIDU.m_PipeLiquidToAHU.m_douLength.CalcValue }.UIValue,
                                new Length { CalcValue = 2.0 }.UIValue, UnitsSetting.LengthUnit);

                            break; 
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return PipingCheckItem;
        }

        /// <summary>
        /// AHUKIT液管和气管长度差
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>
        public PipingCheckItem Check_AHUKIT_DiffLengthBetweenGasLiquid(HWHeatRecoveryPipingSys PipingSys)
        {
            // Compares gas and liquid run lengths for AHU kits. A difference of more than 5.0
            // fails, and unlike the length check above, each offending kit gets its own tip.
            PipingCheckItem pipingCheckItem = new PipingCheckItem();
            Length diffLimit = new Length { CalcValue = 5.0 };
            try
            {
                foreach (var item in PipingSys.m_IndoorPipingSys.m_obIDU)
                {
                    P_AHUKIT ktIDU = item as P_AHUKIT;
                    // Only kits connected upstream are measured, because the liquid side includes
                    // the upstream device's pipe to the kit.
                    if(ktIDU != null && ktIDU.m_IsConnectUpstream)
                    {
                        double diffActual = 0.0;
                        List<BasePipe> ltDevs = new List<BasePipe>();
                        double gasLength = ktIDU.m_PipeGaseLowToAHU.m_douLength.CalcValue;
                        ltDevs.Add(ktIDU.m_PipeGaseLowToAHU);
                        double liquidLength = ktIDU.m_PipeLiquidToAHU.m_douLength.CalcValue;
                        ltDevs.Add(ktIDU.m_PipeLiquidToAHU);

                        // GetPipeOfThisDev returns the upstream device's pipe toward this kit. If
                        // it is not a CuPipe, the liquid side is just the kit's own liquid pipe.
                        CuPipe LquidUpstreamPipe = ktIDU.m_UpstreamDev.GetPipeOfThisDev(ktIDU) as CuPipe;
                        if (LquidUpstreamPipe != null)
                        {
                            liquidLength += LquidUpstreamPipe.m_douLength.CalcValue;
                            ltDevs.Add(LquidUpstreamPipe);
                        }

                        // Example: gas 12, liquid 3 plus an upstream 4 gives 7. The difference of
                        // 5 passes, while gas 13 gives 6 and fails. diffActual stays 0 when the
                        // limit holds, so the tip test below is false.
                        if (Math.Abs(gasLength - liquidLength) > diffLimit.CalcValue)
                        {
                            pipingCheckItem.m_IsSuccess = false;
                            diffActual = Math.Abs(gasLength - liquidLength);
                        }
                        if (diffActual > diffLimit.CalcValue)
                        {
                            pipingCheckItem.AddPipingTip(MesType.Error, "P10048", ltDevs, ktIDU.m_IDU.m_IDUName, new Length { CalcValue = diffActual }.UIValue, diffLimit.UIValue, UnitsSetting.LengthUnit);
                        }
                    }
                    else if (item is P_CombineKIT)
                    {
                        // Combined kits are measured through the BranchYCombinedKIT above them.
                        // The gas run is that branch's low-gas pipe, and the base liquid run is
                        // its liquid pipe plus the pipe feeding the branch.
                        P_CombineKIT combineKIT = item as P_CombineKIT;
                        if (combineKIT != null)
                        {
                            BranchYCombinedKIT kitBranch = combineKIT.m_UpstreamDev as BranchYCombinedKIT;
                            if (kitBranch != null)
                            {
                                double diffActual = 0.0;
                                List<BasePipe> ltDevs = new List<BasePipe>();
                                double gasLength = kitBranch.m_PipeGaseLowToAHU.m_douLength.CalcValue;
                                ltDevs.Add(kitBranch.m_PipeGaseLowToAHU);
                                double liquidLength = kitBranch.m_PipeLiquidToAHU.m_douLength.CalcValue;
                                ltDevs.Add(kitBranch.m_PipeLiquidToAHU);
                                CuPipe LquidUpstreamPipe = kitBranch.m_UpstreamDev.GetPipeOfThisDev(kitBranch) as CuPipe;
                                if (LquidUpstreamPipe != null)
                                {
                                    liquidLength += LquidUpstreamPipe.m_douLength.CalcValue;
                                    ltDevs.Add(LquidUpstreamPipe);
                                }

                                // The first candidate liquid run adds the branch's Pipe1 and its
                                // symmetric pipe. Only when that already breaks the limit are
                                // those two pipes added to the tip list.
                                double totalLiquidLength = liquidLength + kitBranch.m_Pipe1.m_douLength.CalcValue + kitBranch.m_Pipe1Symmetry.m_douLength.CalcValue;
                                if (Math.Abs(gasLength - totalLiquidLength) > diffLimit.CalcValue)
                                {
                                    ltDevs.Add(kitBranch.m_Pipe1);
                                    ltDevs.Add(kitBranch.m_Pipe1Symmetry);
                                    pipingCheckItem.m_IsSuccess = false;
                                    diffActual = Math.Abs(gasLength - totalLiquidLength);
                                }
                                else
                                {
                                    // Otherwise the liquid run is recomputed through Pipe2 and its
                                    // symmetric pipe. These two pipes join the tip list whether or
                                    // not a later test fails.
                                    totalLiquidLength = liquidLength + kitBranch.m_Pipe2.m_douLength.CalcValue + kitBranch.m_Pipe2Symmetry.m_douLength.CalcValue;
                                    ltDevs.Add(kitBranch.m_Pipe2);
                                    ltDevs.Add(kitBranch.m_Pipe2Symmetry);
                                    // If the kit branch feeds a further branch, the Pipe1 pair of
                                    // that branch is tried first and its Pipe2 pair only if Pipe1
                                    // stays within the limit. Without a further branch, the Pipe2
                                    // total itself is tested.
                                    if (kitBranch.m_branch != null)
                                    {
                                        double totalLiquidLength1 = totalLiquidLength + kitBranch.m_branch.m_Pipe1.m_douLength.CalcValue + kitBranch.m_branch.m_Pipe1Symmetry.m_douLength.CalcValue;
                                        if (Math.Abs(gasLength - totalLiquidLength1) > diffLimit.CalcValue)
                                        {
                                            ltDevs.Add(kitBranch.m_branch.m_Pipe1);
                                            ltDevs.Add(kitBranch.m_branch.m_Pipe1Symmetry);
                                            pipingCheckItem.m_IsSuccess = false;
                                            diffActual = Math.Abs(gasLength - totalLiquidLength1);
                                        }
                                        else
                                        {
                                            double totalLiquidLength2 = totalLiquidLength + kitBranch.m_branch.m_Pipe2.m_douLength.CalcValue + kitBranch.m_branch.m_Pipe2Symmetry.m_douLength.CalcValue;
                                            if (Math.Abs(gasLength - totalLiquidLength2) > diffLimit.CalcValue)
                                            {
                                                ltDevs.Add(kitBranch.m_branch.m_Pipe2);
                                                ltDevs.Add(kitBranch.m_branch.m_Pipe2Symmetry);
                                                pipingCheckItem.m_IsSuccess = false;
                                                diffActual = Math.Abs(gasLength - totalLiquidLength2);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (Math.Abs(gasLength - totalLiquidLength) > diffLimit.CalcValue)
                                        {
                                            pipingCheckItem.m_IsSuccess = false;
                                            diffActual = Math.Abs(gasLength - totalLiquidLength);
                                        }
                                    }
                                }
                                // A single tip per combined kit is issued, naming the indoor unit
                                // of the kit's m_CombinedKIT and the largest difference found on
                                // the first failing path.
                                if (diffActual > diffLimit.CalcValue)
                                {
                                    pipingCheckItem.AddPipingTip(MesType.Error, "P10048", ltDevs, kitBranch.m_CombinedKIT.m_IDU.m_IDUName, new Length { CalcValue = diffActual }.UIValue, diffLimit.UIValue, UnitsSetting.LengthUnit);
                                }
                            }
                        }

                    }
                }
            }

            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return pipingCheckItem;
        }

        /// <summary>
        /// Check_ModeCvert_Series_FarestIDU
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>
        public PipingCheckItem Check_ModeCvertSeriesFarestIDU(HWHeatRecoveryPipingSys PipingSys)
        {
            // Measures the path from the first series of mode converters to the farthest indoor
            // unit, with mode 0, and compares it with the ModeCvertSeriesFarestIDU limit. A strict
            // excess reports P10044.
            PipingCheckItem PipingCheckItem = new PipingCheckItem();

            List<BasePipe> ltDevs = new List<BasePipe>();
            try
            {
                double limit = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.ModeCvertSeriesFarestIDU);
                double actual = PipingSys.m_IndoorPipingSys.FirstModeCvertSeriesFarestIDULength(0, ref ltDevs);

                PipingCheckItem.m_CheckType = PipingCheckItemType.ModeCvertSeriesFarestIDU;
                PipingCheckItem.m_Limit = new Length { CalcValue = (limit) };
                PipingCheckItem.m_Actual = new Length { CalcValue = (actual) };

                if (limit < actual)
                {
                    PipingCheckItem.m_IsSuccess = false;
                    PipingCheckItem.AddPipingTip(MesType.Error, "P10044", ltDevs, PipingCheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit, PipingCheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                }

                return PipingCheckItem;
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return PipingCheckItem;
        }

        /// <summary>
        /// Check_ModeCvert_Series_MaxLength
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>
        public PipingCheckItem Check_ModeCvertSeriesMaxLength(HWHeatRecoveryPipingSys PipingSys)
        {
            // Compares the longest run between mode converters in series, as
            // BetweenModeCvertSeriesMaxLength reports it, with its limit. The pipes it lists go
            // into the P10045 tip.
            PipingCheckItem PipingCheckItem = new PipingCheckItem();

            List<BasePipe> ltDevs = new List<BasePipe>();
            try
            {
                double limit = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.ModeCvertSeriesMaxLength);
                double actual = PipingSys.m_IndoorPipingSys.BetweenModeCvertSeriesMaxLength(ref ltDevs);

                PipingCheckItem.m_CheckType = PipingCheckItemType.ModeCvertSeriesMaxLength;
                PipingCheckItem.m_Limit = new Length { CalcValue = (limit) };
                PipingCheckItem.m_Actual = new Length { CalcValue = (actual) };

                if (limit < actual)
                {
                    PipingCheckItem.m_IsSuccess = false;
                    PipingCheckItem.AddPipingTip(MesType.Error, "P10045", ltDevs, PipingCheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit, PipingCheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                }

                return PipingCheckItem;
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return PipingCheckItem;
        }


        /// <summary>
        /// Check_ModeCvert_Series_MaxFall
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>
        public PipingCheckItem Check_ModeCvertSeriesMaxFall(HWHeatRecoveryPipingSys PipingSys)
        {
            // Compares the largest height difference within a mode-converter series with its
            // limit. The measuring call lists the devices involved.
            PipingCheckItem PipingCheckItem = new PipingCheckItem();

            List<BaseConnDev> ltDevs = new List<BaseConnDev>();
            try
            {
                double limit = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.ModeCvertSeriesMaxFall);
                double actual = PipingSys.m_IndoorPipingSys.ModeCvertSeriesMaxFall(ltDevs);

                PipingCheckItem.m_CheckType = PipingCheckItemType.ModeCvertSeriesMaxFall;
                PipingCheckItem.m_Limit = new Length { CalcValue = (limit) };
                PipingCheckItem.m_Actual = new Length { CalcValue = (actual) };

                if (limit < actual)
                {
                    PipingCheckItem.m_IsSuccess = false;
                    // The tip names the first two devices of the list, so a failing measurement
                    // must report at least two devices. Otherwise the indexing throws and the
                    // catch returns an item marked failed without a tip.
                    PipingCheckItem.AddPipingTip(MesType.Error, "P10046", ltDevs
                        , PipingCheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit
                        , PipingCheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit
                        , ltDevs[0].m_DevName,ltDevs[1].m_DevName
                        );
                }

                return PipingCheckItem;
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return PipingCheckItem;
        }

        /// <summary>
        /// 模式转换串联用户侧容量是否超出68kWkc
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>
        public PipingCheckItem CheckOverModeCvertSeriesCapaLimit(HWHeatRecoveryPipingSys PipingSys)
        {
            // Looks for the first mode converter whose series capacity breaks the fixed threshold
            // of the static overload, passing each converter as both the device and its
            // replacement.
            PipingCheckItem PipingCheckItem = new PipingCheckItem();

            List<BaseConnDev> ltDevs = new List<BaseConnDev>();
            try
            {  
                foreach (var item in PipingSys.m_IndoorPipingSys.m_obModeCvert)
                {
                    if (CheckOverModeCvertSeriesCapaLimit(item, item))
                    {

                        PipingCheckItem.m_CheckType = PipingCheckItemType.ModeCvertSeriesCapaLimit;
                        // The item's limit mirrors that 68 threshold and its actual is the
                        // constant 1, not a measured capacity. The tip carries an empty device
                        // list, and the loop stops at the first hit.
                        PipingCheckItem.m_Limit = new Length { CalcValue = (68) };
                        PipingCheckItem.m_Actual = new Length { CalcValue = (1) };


                        PipingCheckItem.m_IsSuccess = false;
                        PipingCheckItem.AddPipingTip(MesType.Error, "P20027", new List<BaseConnDev>());
                        break;
                    }
                }
                

                return PipingCheckItem;
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return PipingCheckItem;
        }
        /// <summary>
        /// 计算管路上配管长度总制
        /// </summary>
        /// <param name="ltPipes"></param>
        /// <param name="pipeList"></param>
        /// <param name="mainPipeLength"></param>
        /// <returns></returns>
        private double CalcPipeLength(List<BasePipe> ltPipes, List<object> pipeList, double mainPipeLength)
        {
            // Starts from the main pipe length and adds every BasePipe entry of the path list.
            // Entries of any other type are skipped. Each counted pipe is also appended to
            // ltPipes, which callers pass in empty.
            double totalLength = mainPipeLength;
            foreach (var item in pipeList)
            {
                if (item is BasePipe)
                {
                    BasePipe pipe = item as BasePipe;
                    totalLength += pipe.m_douLength.CalcValue;
                    ltPipes.Add(pipe);
                }
            }
            return totalLength;
        }

        /// <summary>
        /// 最远IDU与最近IDU配管长度差<40
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>
        public bool CheckFarestIDU_NearestIDU_From_FirstBranch_lower_40(HWHeatRecoveryPipingSys PipingSys)
        {

            // Same spread as CheckFarestIDU_NearestIDU_From_FirstBranch, reduced to a bool for the
            // relaxed-limit rule.
            try
            {

                Dictionary<P_IDU, List<object>> factor = new Dictionary<P_IDU, List<object>>();
                PipingSys.m_IndoorPipingSys.GetFirstBranchToAllIDUTotalLength(factor);

                List<BasePipe> maxPipes = new List<BasePipe>();
                List<BasePipe> minPipes = new List<BasePipe>();
                double maxLength = PipingSys.m_IndoorPipingSys.GetFarthestOrNearestIDULength(factor, ref maxPipes, 0, 1);
                double minLength = PipingSys.m_IndoorPipingSys.GetFarthestOrNearestIDULength(factor, ref minPipes, 0, 0);
                double actual = maxLength - minLength;

                // Only a spread above 40.0 returns false, so exactly 40 passes. An exception is
                // logged and treated as passing, which lets CheckFirstBranch_FarestIDU use its
                // relaxed limit.
                if (40.0 < actual)
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }

            return true;
        }

        /// <summary>
        /// ODU-IDU高度差
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>
        public PipingCheckItem CheckODU_IDU_Above_Fall(HWHeatRecoveryPipingSys PipingSys)
        {
            // Largest height difference for indoor units above the outdoor unit, as
            // MaxFall_IDU_ODU_Above measures it, compared strictly with the ODU_IDU_Above_Fall
            // limit. A failure reports P10005.
            PipingCheckItem PipingCheckItem = new PipingCheckItem();

            List<BaseConnDev> ltDevs = new List<BaseConnDev>();
            try
            {
                double limit = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.ODU_IDU_Above_Fall);
                double actual = PipingSys.m_IndoorPipingSys.MaxFall_IDU_ODU_Above(ltDevs);

                PipingCheckItem.m_CheckType = PipingCheckItemType.ODU_IDU_Above_Fall;
                PipingCheckItem.m_Limit = new Length { CalcValue = (limit) };
                PipingCheckItem.m_Actual = new Length { CalcValue = (actual) };

                if (limit < actual)
                {
                    PipingCheckItem.m_IsSuccess = false;
                    PipingCheckItem.AddPipingTip(MesType.Error, "P10005", ltDevs, PipingCheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit, PipingCheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                }

                

                return PipingCheckItem;
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return PipingCheckItem;
        }


        /// <summary>
        /// IDU-ODU高度差
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>
        public PipingCheckItem CheckODU_IDU_Below_Fall(HWHeatRecoveryPipingSys PipingSys)
        {
            // Counterpart for units below the outdoor unit. The measured value is made positive
            // before storing and comparing, so the limit is a plain magnitude regardless of the
            // sign the measurement uses.
            PipingCheckItem PipingCheckItem = new PipingCheckItem();

            List<BaseConnDev> ltDevs = new List<BaseConnDev>();
            try
            {
                double limit = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.ODU_IDU_Below_Fall);
                double actual = PipingSys.m_IndoorPipingSys.MaxFall_IDU_ODU_Below(ltDevs);
                actual = Math.Abs(actual);

                PipingCheckItem.m_CheckType = PipingCheckItemType.ODU_IDU_Below_Fall;
                PipingCheckItem.m_Limit = new Length { CalcValue = (limit) };
                PipingCheckItem.m_Actual = new Length { CalcValue = (actual) };

                if (limit < actual)
                {
                    PipingCheckItem.m_IsSuccess = false;
                    PipingCheckItem.AddPipingTip(MesType.Error, "P10006", ltDevs, PipingCheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit, PipingCheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                }



                return PipingCheckItem;
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return PipingCheckItem;
        }


        /// <summary>
        /// 两室内机之间高度差
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>
        public PipingCheckItem CheckIDUs_Fall(HWHeatRecoveryPipingSys PipingSys)
        {
            // Largest height difference between any two indoor units, as MaxFall_IDUs reports it
            // with the devices involved, compared strictly with the IDUs_Fall limit. A failure
            // reports P10007.
            PipingCheckItem PipingCheckItem = new PipingCheckItem();

            List<BaseConnDev> ltDevs = new List<BaseConnDev>();
            try
            {
                double limit = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.IDUs_Fall);
                double actual = PipingSys.m_IndoorPipingSys.MaxFall_IDUs(ltDevs);


                PipingCheckItem.m_CheckType = PipingCheckItemType.IDUs_Fall;
                PipingCheckItem.m_Limit = new Length { CalcValue = (limit) };
                PipingCheckItem.m_Actual = new Length { CalcValue = (actual) };

                if (limit < actual)
                {
                    PipingCheckItem.m_IsSuccess = false;
                    PipingCheckItem.AddPipingTip(MesType.Error, "P10007", ltDevs, PipingCheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit, PipingCheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                }

             
                return PipingCheckItem;
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return PipingCheckItem;
        }

        /// <summary>
        /// 要求加大配管 A/C大于所选配管管径
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>
        public bool IsIncreaseMainPipe(HWHeatRecoveryPipingSys PipingSys)
        {
            // Answers whether the main pipe must be enlarged by running the full main-pipe length
            // check. This also adds a P10008 tip to a discarded item, and a logged exception
            // yields whatever flag the bare item holds.
            if (CheckMainPipeLength(PipingSys).m_IsSuccess == false)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 检查主管长度是否超出限制
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>
        public PipingCheckItem CheckMainPipeLength(HWHeatRecoveryPipingSys PipingSys)
        {
            // Compares the outdoor main pipe's length with the MainPipe limit. The pipe itself is
            // the only device in the tip.
            PipingCheckItem PipingCheckItem = new PipingCheckItem();

            List<BasePipe> ltDevs = new List<BasePipe>();
            try
            {
                double limit = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.MainPipe);
                double actual = PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLength.CalcValue;
                ltDevs.Add(PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe);


                PipingCheckItem.m_CheckType = PipingCheckItemType.MainPipe;
                PipingCheckItem.m_Limit = new Length { CalcValue = (limit) };
                PipingCheckItem.m_Actual = new Length { CalcValue = (actual) };

                // Unlike the other length checks, reaching the limit already fails. With a limit
                // of 90, an actual of 90 reports P10008.
                if (limit <= actual)
                {
                    PipingCheckItem.m_IsSuccess = false;
                    PipingCheckItem.AddPipingTip(MesType.Error, "P10008", ltDevs, PipingCheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit, PipingCheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);

                }

                

                return PipingCheckItem;
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return PipingCheckItem;
        }

        /// <summary>
        /// 最近的分歧管到IDU配管长度
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>
        public List<PipingCheckItem> CheckIDU_NearestBranch(HWHeatRecoveryPipingSys PipingSys)
        {
            // Builds one item for each pipe that ends at an indoor unit. Each item holds the
            // length from that unit back to its nearest branch. No tips are added, so the items
            // carry only limit and actual values.
            List<PipingCheckItem> list = new List<PipingCheckItem>();

            try
            {
                double limit = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.IDU_NearestBranch);

                var conn = PipingSys.m_IndoorPipingSys.GetConnIDUPipe();
                // When any mode converter hangs directly on the main pipe, the nearest-branch
                // length of every unit is just its own pipe, because a fresh CuPipe contributes
                // only its default length.
                bool hasModeCvert = PipingSys.m_IndoorPipingSys.m_obModeCvert.Any(
                                                                          item => item.m_UpstreamDev.m_DevType == DevType.MainPipe);
                // The cast to P_IDU below relies on this filter. A pipe whose next device has type
                // IDU but is not a P_IDU would throw, and the catch then returns the items built
                // so far.
                foreach (CuPipe pipe in conn.FindAll(item=> item.m_NextDev.m_DevType == DevType.IDU))
                {
                    var   newPipingCheckItem = new PipingCheckItem();
                    var ltDevs = new List<BasePipe>();
                    ltDevs.Add(pipe);//pipe的长度
                    
                    CuPipe cu = null;
                    if (hasModeCvert)
                    {
                        cu = new CuPipe();
                    }
                    else
                    {
                        // Without such a converter, a unit fed by a BranchY again counts only its
                        // own pipe. For other upstream devices, the pipe in conn whose next device
                        // has the same GUID as that upstream device is added as well.
                        P_IDU endIdu = pipe.m_NextDev as P_IDU;
                        switch (endIdu.m_UpstreamDev.m_DevType)
                        {
                            case DevType.BranchY:
                                cu = new CuPipe();
                                break;
                            default:
                                // Example: a 6 m pipe to the unit from a combined branch that is
                                // fed by a 9 m pipe gives 15. If no feeding pipe is found, the
                                // null check below falls back to a fresh pipe.
                                cu = conn.FirstOrDefault(item => item.m_NextDev.m_GuidSelf == endIdu.m_UpstreamDev.m_GuidSelf);
                                break;
                        }
                    }
                   
                    
                    //连接此室内机最近的分歧管到IDU的配管

                    newPipingCheckItem.m_CheckType = PipingCheckItemType.IDU_NearestBranch;
                    newPipingCheckItem.m_Limit = new Length { CalcValue = (limit) };
                    if (cu == null)
                    {
                        cu = new CuPipe();
                    }
                    newPipingCheckItem.m_Actual = new Length { CalcValue = (pipe.m_douLength.CalcValue + cu.m_douLength.CalcValue) };

                    list.Add(newPipingCheckItem);
                   
                    
                }


            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return list;
        }

        /// <summary>
        /// 最近的分歧管到IDU配管长度是否<40
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>
        public bool CheckIDU_NearestBranch_lower_40(HWHeatRecoveryPipingSys PipingSys)
        {




            // Applies the same nearest-branch length rule as CheckIDU_NearestBranch, but as a bool
            // for the relaxed-limit rule.
            try
            {




                var conn = PipingSys.m_IndoorPipingSys.GetConnIDUPipe();
                bool hasModeCvert = PipingSys.m_IndoorPipingSys.m_obModeCvert.Any(
                                                                         item => item.m_UpstreamDev.m_DevType == DevType.MainPipe);


                foreach (CuPipe pipe in conn.FindAll(item => item.m_NextDev.m_DevType == DevType.IDU))
                {

                    CuPipe cu = null;
                    if (hasModeCvert)
                    {
                        cu = new CuPipe();
                    }
                    else
                    {
                        P_IDU endIdu = pipe.m_NextDev as P_IDU;
                        switch (endIdu.m_UpstreamDev.m_DevType)
                        {
                            case DevType.BranchY:
                                cu = new CuPipe();
                                break;
                            default:
                                cu = conn.FirstOrDefault(item => item.m_NextDev.m_GuidSelf == endIdu.m_UpstreamDev.m_GuidSelf);
                                break;
                        }
                    }

                    if (cu == null)
                    {
                        cu = new CuPipe();
                    }

                    // Returns false at the first unit whose combined length exceeds 40.0, so
                    // exactly 40 passes. An exception is logged and ends in true.
                    if (40.0 < pipe.m_douLength.CalcValue + cu.m_douLength.CalcValue)
                    {
                        return false;
                    }


                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return true;
        }

        /// <summary>
        /// 检查IDU长度是否已输入
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>

        public static bool CheckPipingLengthIsInputed(HWHR_IndoorPipingSys PipingSys)
        {
            // Flags every pipe whose length was not entered, meaning a value of zero or below. It
            // sets m_IsShowError on the pipe and returns false if any pipe is missing. Most checks
            // only raise flags, while the mode-converter checks below also reset them.
            bool result = true;
            foreach (P_IDU item in PipingSys.m_obIDU)
            {
                P_AHUKIT ktIDU = item as P_AHUKIT;
                if (ktIDU != null)
                {
                    // AHU kits need both their liquid pipe and their low-gas pipe to the AHU
                    // entered. Each missing pipe is flagged separately.
                    if (ktIDU.m_PipeLiquidToAHU.m_douLength.CalcValue <= 0)
                    {
                        result = false;
                        ktIDU.m_PipeLiquidToAHU.m_IsShowError = true;
                    }
                    if (ktIDU.m_PipeGaseLowToAHU.m_douLength.CalcValue <= 0)
                    {
                        result = false;
                        ktIDU.m_PipeGaseLowToAHU.m_IsShowError = true;
                    }
                }
            }
            // BranchY branches need both outlet pipes entered. Combined branches need only their
            // pipe to the indoor unit, and other branch types are not checked.
            foreach (BaseBranch item in PipingSys.m_obBranch)
            {
                switch (item.m_DevType)
                {
                    case DevType.BranchY:
                      
                        BranchY Branch = item as BranchY;
                        if (Branch.m_Pipe1.m_douLength.CalcValue <= 0)
                        {
                            result = false;
                            Branch.m_Pipe1.m_IsShowError = true;
                        }
                        if (Branch.m_Pipe2.m_douLength.CalcValue <= 0)
                        {
                            result = false;
                            Branch.m_Pipe2.m_IsShowError = true;
                        }
                        break;
                    case DevType.BranchYCombined:
                  
                        BranchCombined ComBranch = item as BranchCombined;
                        if (ComBranch.m_ToIDU.m_douLength.CalcValue <= 0)
                        {
                            result = false;
                            ComBranch.m_ToIDU.m_IsShowError = true;
                        }
                        break;
                    default:
                        break;
                }
            }

            foreach (BaseModeCvert item in PipingSys.m_obModeCvert)
            {
                // A series converter's next pipe is required unless it ends at an XDev. In every
                // other case the flag is explicitly cleared, so a previous error mark disappears
                // once the length is entered.
                if (item.m_ModeCvertType == ModeCvertType.Series)
                {
                    if (!(item.m_Pipe_Next.m_NextDev is XDev) && item.m_Pipe_Next.m_douLength.CalcValue <= 0)
                    {
                        result = false;
                        item.m_Pipe_Next.m_IsShowError = true;
                    }
                    else
                    {
                        item.m_Pipe_Next.m_IsShowError = false;
                    }
                }
                switch (item.m_DevType)
                {
                    case DevType.ModeCvert1:
                       
                        ModeCvert1 mc1 = item as ModeCvert1;
                        if (mc1.m_Pipe1.m_douLength.CalcValue <= 0)
                        {
                            result = false;
                            mc1.m_Pipe1.m_IsShowError = true;
                        }
                        break;
                    case DevType.ModeCvert2:
                      
                        ModeCvert2 mc2 = item as ModeCvert2;
                        // The ratio uses float division. With a minimum of 2 used branches out of
                        // 4 splits it is 0.5, so UseHalf is true, while 1 of 4 gives 0.25 and
                        // false. A split count of 0 yields infinity or NaN rather than an
                        // exception.
                        bool UseHalf = (float)mc2.m_ModeConverter.m_MininumBranchUsed / (float)mc2.m_ModeConverter.m_SplitCount >= 0.5;
                        // Each outlet pipe's flag is overwritten with the helper's verdict, so
                        // pipes that are now valid lose an earlier flag. Any flagged outlet makes
                        // the overall result false.
                        mc2.m_Pipe1.m_IsShowError = CheckModeCvertIsShowError(mc2.m_Pipe1, UseHalf);
                        mc2.m_Pipe2.m_IsShowError = CheckModeCvertIsShowError(mc2.m_Pipe2, UseHalf);
                        if (mc2.m_Pipe1.m_IsShowError || mc2.m_Pipe2.m_IsShowError)
                        {
                            result = false;
                        }
                        break;
                    case DevType.ModeCvert4:
                        ModeCvert4 mc4 = item as ModeCvert4;
                        bool UseHalf4 = (float)mc4.m_ModeConverter.m_MininumBranchUsed / (float)mc4.m_ModeConverter.m_SplitCount >= 0.5;
                        mc4.m_Pipe1.m_IsShowError = CheckModeCvertIsShowError(mc4.m_Pipe1, UseHalf4);
                        mc4.m_Pipe2.m_IsShowError = CheckModeCvertIsShowError(mc4.m_Pipe2, UseHalf4);
                        mc4.m_Pipe3.m_IsShowError = CheckModeCvertIsShowError(mc4.m_Pipe3, UseHalf4);
                        mc4.m_Pipe4.m_IsShowError = CheckModeCvertIsShowError(mc4.m_Pipe4, UseHalf4);
                        if (mc4.m_Pipe1.m_IsShowError || mc4.m_Pipe2.m_IsShowError || mc4.m_Pipe3.m_IsShowError || mc4.m_Pipe4.m_IsShowError)
                        {
                            result = false;
                        }
                        break;
                    case DevType.ModeCvert8:
                        ModeCvert8 mc8 = item as ModeCvert8;
                        bool UseHalf48 = (float)mc8.m_ModeConverter.m_MininumBranchUsed / (float)mc8.m_ModeConverter.m_SplitCount >= 0.5;
                        mc8.m_Pipe1.m_IsShowError = CheckModeCvertIsShowError(mc8.m_Pipe1, UseHalf48);
                        mc8.m_Pipe2.m_IsShowError = CheckModeCvertIsShowError(mc8.m_Pipe2, UseHalf48);
                        mc8.m_Pipe3.m_IsShowError = CheckModeCvertIsShowError(mc8.m_Pipe3, UseHalf48);
                        mc8.m_Pipe4.m_IsShowError = CheckModeCvertIsShowError(mc8.m_Pipe4, UseHalf48);
                        mc8.m_Pipe5.m_IsShowError = CheckModeCvertIsShowError(mc8.m_Pipe5, UseHalf48);
                        mc8.m_Pipe6.m_IsShowError = CheckModeCvertIsShowError(mc8.m_Pipe6, UseHalf48);
                        mc8.m_Pipe7.m_IsShowError = CheckModeCvertIsShowError(mc8.m_Pipe7, UseHalf48);
                        mc8.m_Pipe8.m_IsShowError = CheckModeCvertIsShowError(mc8.m_Pipe8, UseHalf48);
                        if (mc8.m_Pipe1.m_IsShowError || mc8.m_Pipe2.m_IsShowError || mc8.m_Pipe3.m_IsShowError || mc8.m_Pipe4.m_IsShowError 
                            || mc8.m_Pipe5.m_IsShowError || mc8.m_Pipe6.m_IsShowError || mc8.m_Pipe7.m_IsShowError || mc8.m_Pipe8.m_IsShowError)
                        {
                            result = false;
                        }
                        break;
                    default:
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// 验证模式转换器用户侧管长
        /// </summary>
        /// <param name="Pipe"></param>
        /// <param name="isUseHalf"></param>
        /// <returns></returns>
        public static bool CheckModeCvertIsShowError(CuPipe Pipe, bool isUseHalf)
        {
            // Decides whether a mode-converter outlet pipe shows an error. An entered length
            // (above 0) never does. An empty pipe to a combined branch does not, and any other
            // next device always does, except an XDev.
            bool result = true;

            if (Pipe.m_douLength.CalcValue <= 0)
            {
                switch (Pipe.m_NextDev.m_DevType)
                {
                    case DevType.BranchYCombined:
                        result = false;
                        break;
                    case DevType.XDev:
                        // For an empty pipe ending at an XDev, the flag is the inverse of
                        // isUseHalf. When at least half of the branches are in use, open outlets
                        // are accepted, and otherwise they are flagged.
                        result = isUseHalf ? false : true;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// 检查管路连接是否完成
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>
        public static bool CheckPipingConnectionComplated(HWHeatRecoveryPipingSys PipingSys)
        {
            // Collects connection problems without stopping at the first one, so every applicable
            // error code is added to m_Mes in one pass.
            bool result = true;
            // A main pipe that still ends at an XDev makes the result false, but no message is
            // added for it here.
            if (PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_NextDev is XDev)
            {
                result = false;

            }
           
            //模式转换器
            if (!IsIDUConnModeCvert(PipingSys.m_IndoorPipingSys))
            {
                // P20010 is added when at least one indoor unit reaches the main pipe before
                // reaching any mode converter.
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
        /// 检查IDR是否可以成为系统搭配
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>
        public static bool CheckIdrPipingConnection(HWHeatRecoveryPipingSys PipingSys)
        {
            // Runs eleven connection and capacity checks in a fixed order. Each failure adds its
            // own error code to m_Mes, and all checks run even after one fails.
            bool result = true;
            if (!PipingHelper.IsAllIndoorUnitConnected(PipingSys.m_IndoorPipingSys))
            {
                result = false;
                PipingSys.m_Mes.Add(MesType.Error, "P20002");
            }
            if (!PipingHelper.IsAllHRGeneratorConnected(PipingSys.m_IndoorPipingSys))
            {
                result = false;
                PipingSys.m_Mes.Add(MesType.Error, "P20016");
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
            if (!PipingHelper.IsModeCvertConnectedRestrictions(PipingSys.m_IndoorPipingSys))
            {
                result = false;
                // The literal "VALVAFEN6" is passed as the message argument for P20018.
                PipingSys.m_Mes.Add(MesType.Error, "P20018", "VALVAFEN6");
            }
            // The remaining checks are the static methods of this class, so their rules can be
            // read below. The earlier ones are delegated to PipingHelper.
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
            if (!CheckModeCvertTotalGeneratorCapOverLimit(PipingSys.m_IndoorPipingSys))
            {
                result = false;
                PipingSys.m_Mes.Add(MesType.Error, "P20024");
            }
          
            return result;
        }


        /// <summary>
        /// 检查模式转换器各支路IDR台数是否超出限制
        /// </summary>
        /// <param name="IndoorSys"></param>
        /// <returns></returns>
        public static bool checkModeCvertBrancIdrCountOverLimit(HWHR_IndoorPipingSys IndoorSys)
        {
            // Counts the indoor units behind each mode-converter outlet with
            // HR_PipingSelectHelper.CalcDevTotalIdrCount and compares the count with the
            // converter's per-branch maximum.
            bool result = true;
            int idrCount ;
            foreach (var item in IndoorSys.m_obModeCvert)
            {
                switch (item.m_DevType)
                {
                    case DevType.ModeCvert1:
                        ModeCvert1 mc1 = item as ModeCvert1;
                        idrCount = HR_PipingSelectHelper.CalcDevTotalIdrCount(mc1.m_Pipe1.m_NextDev);
                        if (idrCount > mc1.m_ModeConverter.m_MaxIDUCountOfBranch)
                        {
                            result = false;
                        }
                        break;
                    case DevType.ModeCvert2:
                        ModeCvert2 mc2 = item as ModeCvert2;
                      
                        int maxCount = mc2.m_ModeConverter.m_MaxIDUCountOfBranch;
                        // Outlets are handled in pairs. When the odd outlet feeds a combined
                        // branch, that branch serves the pair, so its count may reach twice the
                        // maximum and the even outlet is not counted. Example with a maximum of 8:
                        // 16 passes and 17 fails.
                        if (mc2.m_Pipe1.m_NextDev is BranchCombined)
                        {
                            idrCount = HR_PipingSelectHelper.CalcDevTotalIdrCount(mc2.m_Pipe1.m_NextDev);
                            if (idrCount > maxCount * 2)
                            {
                                result = false;
                            }
                        }
                        else
                        {
                            // Otherwise, each outlet of the pair is held to the plain maximum on
                            // its own.
                            idrCount = HR_PipingSelectHelper.CalcDevTotalIdrCount(mc2.m_Pipe1.m_NextDev);
                            if (idrCount > maxCount)
                            {
                                result = false;
                            }
                            idrCount = HR_PipingSelectHelper.CalcDevTotalIdrCount(mc2.m_Pipe2.m_NextDev);
                            if (idrCount > maxCount)
                            {
                                result = false;
                            }
                        }
                        break;
                    case DevType.ModeCvert4:
                        ModeCvert4 mc4 = item as ModeCvert4;
                        int maxCount4 = mc4.m_ModeConverter.m_MaxIDUCountOfBranch;
                        if (mc4.m_Pipe1.m_NextDev is BranchCombined)
                        {
                            idrCount = HR_PipingSelectHelper.CalcDevTotalIdrCount(mc4.m_Pipe1.m_NextDev);
                            if (idrCount > maxCount4 * 2)
                            {
                                result = false;
                            }
                        }
                        else
                        {
                            idrCount = HR_PipingSelectHelper.CalcDevTotalIdrCount(mc4.m_Pipe1.m_NextDev);
                            if (idrCount > maxCount4)
                            {
                                result = false;
                            }
                            idrCount = HR_PipingSelectHelper.CalcDevTotalIdrCount(mc4.m_Pipe2.m_NextDev);
                            if (idrCount > maxCount4)
                            {
                                result = false;
                            }
                        }

                        if (mc4.m_Pipe3.m_NextDev is BranchCombined)
                        {
                            idrCount = HR_PipingSelectHelper.CalcDevTotalIdrCount(mc4.m_Pipe3.m_NextDev);
                            if (idrCount > maxCount4 * 2)
                            {
                                result = false;
                            }
                        }
                        else
                        {
                            idrCount = HR_PipingSelectHelper.CalcDevTotalIdrCount(mc4.m_Pipe3.m_NextDev);
                            if (idrCount > maxCount4)
                            {
                                result = false;
                            }
                            idrCount = HR_PipingSelectHelper.CalcDevTotalIdrCount(mc4.m_Pipe4.m_NextDev);
                            if (idrCount > maxCount4)
                            {
                                result = false;
                            }
                        }
                        break;
                    case DevType.ModeCvert8:
                        ModeCvert8 mc8 = item as ModeCvert8;
                        int maxCount8 = mc8.m_ModeConverter.m_MaxIDUCountOfBranch;
                        if (mc8.m_Pipe1.m_NextDev is BranchCombined)
                        {
                            idrCount = HR_PipingSelectHelper.CalcDevTotalIdrCount(mc8.m_Pipe1.m_NextDev);
                            if (idrCount > maxCount8 * 2)
                            {
                                result = false;
                            }
                        }
                        else
                        {
                            idrCount = HR_PipingSelectHelper.CalcDevTotalIdrCount(mc8.m_Pipe1.m_NextDev);
                            if (idrCount > maxCount8)
                            {
                                result = false;
                            }
                            idrCount = HR_PipingSelectHelper.CalcDevTotalIdrCount(mc8.m_Pipe2.m_NextDev);
                            if (idrCount > maxCount8)
                            {
                                result = false;
                            }
                        }

                        if (mc8.m_Pipe3.m_NextDev is BranchCombined)
                        {
                            idrCount = HR_PipingSelectHelper.CalcDevTotalIdrCount(mc8.m_Pipe3.m_NextDev);
                            if (idrCount > maxCount8 * 2)
                            {
                                result = false;
                            }
                        }
                        else
                        {
                            idrCount = HR_PipingSelectHelper.CalcDevTotalIdrCount(mc8.m_Pipe3.m_NextDev);
                            if (idrCount > maxCount8)
                            {
                                result = false;
                            }
                            idrCount = HR_PipingSelectHelper.CalcDevTotalIdrCount(mc8.m_Pipe4.m_NextDev);
                            if (idrCount > maxCount8)
                            {
                                result = false;
                            }
                        }

                        if (mc8.m_Pipe5.m_NextDev is BranchCombined)
                        {
                            idrCount = HR_PipingSelectHelper.CalcDevTotalIdrCount(mc8.m_Pipe5.m_NextDev);
                            if (idrCount > maxCount8 * 2)
                            {
                                result = false;
                            }
                        }
                        else
                        {
                            idrCount = HR_PipingSelectHelper.CalcDevTotalIdrCount(mc8.m_Pipe5.m_NextDev);
                            if (idrCount > maxCount8)
                            {
                                result = false;
                            }
                            idrCount = HR_PipingSelectHelper.CalcDevTotalIdrCount(mc8.m_Pipe6.m_NextDev);
                            if (idrCount > maxCount8)
                            {
                                result = false;
                            }
                        }

                        if (mc8.m_Pipe7.m_NextDev is BranchCombined)
                        {
                            idrCount = HR_PipingSelectHelper.CalcDevTotalIdrCount(mc8.m_Pipe7.m_NextDev);
                            if (idrCount > maxCount8 * 2)
                            {
                                result = false;
                            }
                        }
                        else
                        {
                            idrCount = HR_PipingSelectHelper.CalcDevTotalIdrCount(mc8.m_Pipe7.m_NextDev);
                            if (idrCount > maxCount8)
                            {
                                result = false;
                            }
                            idrCount = HR_PipingSelectHelper.CalcDevTotalIdrCount(mc8.m_Pipe8.m_NextDev);
                            if (idrCount > maxCount8)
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
        /// 检查IDR模式转换器容量是否超出限制
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>
        public static bool CheckIdrModeCapa(HeatRecoveryPipingSys PipingSys)
        {
            // Variant for the plain HeatRecoveryPipingSys type. It delegates both capacity rules
            // to HR_PipingCheckHelper and adds P20008 and P20009 for the respective failures.
            bool result = true;
            if (!HR_PipingCheckHelper.CheckModeCvertTotalCapOverLimit(PipingSys.m_IndoorPipingSys))
            {
                result = false;
                PipingSys.m_Mes.Add(MesType.Error, "P20008");
            }
            if (!HR_PipingCheckHelper.CheckModeCvertBranchCapOverLimit(PipingSys.m_IndoorPipingSys))
            {
                result = false;
                PipingSys.m_Mes.Add(MesType.Error, "P20009");
            }
            return result;
        }



        /// <summary>
        /// 检查分歧管是否使用完(接入室内机少于2)
        /// </summary>
        /// <param name="IndoorSys"></param>
        /// <returns></returns>
        public static bool IsBranchUsedSatify(HWHR_IndoorPipingSys IndoorSys)
        {
            // Only BranchY branches are examined. PipingHelper.CheckBranchUsedLessLimit returning
            // true means the branch has fewer connections than required, which makes the result
            // false.
            bool result = true;
            foreach (BaseBranch item in IndoorSys.m_obBranch)
            {
                switch (item.m_DevType)
                {
                    case DevType.BranchY:
                        BranchY Branch = item as BranchY;
                        if (PipingHelper.CheckBranchUsedLessLimit(Branch))
                        {
                            result = false;
                        }
                        break;
                    default:
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// 检查模式转换器各支路控制IDU的总台数(连接室内机少于2)
        /// </summary>
        /// <param name="IndoorSys"></param>
        /// <returns></returns>
        public static bool IsModeCvertUsedSatify(HWHR_IndoorPipingSys IndoorSys)
        {
            // Applies the same under-use test to each of the four mode-converter sizes. Other
            // device types in the collection are ignored.
            bool result = true;
            foreach (BaseModeCvert item in IndoorSys.m_obModeCvert)
            {
                switch (item.m_DevType)
                {
                    case DevType.ModeCvert1:
                        ModeCvert1 ModeCvert1 = item as ModeCvert1;
                        if (PipingHelper.CheckBranchUsedLessLimit(ModeCvert1))
                        {
                            result = false;
                        }
                        break;
                    case DevType.ModeCvert2:
                        ModeCvert2 ModeCvert2 = item as ModeCvert2;
                        if (PipingHelper.CheckBranchUsedLessLimit(ModeCvert2))
                        {
                            result = false;
                        }
                        break;
                    case DevType.ModeCvert4:
                        ModeCvert4 ModeCvert4 = item as ModeCvert4;
                        if (PipingHelper.CheckBranchUsedLessLimit(ModeCvert4))
                        {
                            result = false;
                        }
                        break;
                    case DevType.ModeCvert8:
                        ModeCvert8 ModeCvert8 = item as ModeCvert8;
                        if (PipingHelper.CheckBranchUsedLessLimit(ModeCvert8))
                        {
                            result = false;
                        }
                        break;
                    default:
                        break;
                }
            }
            return result;
        }



        /// <summary>
        /// 检查IDU是否都有连接到模式转换器
        /// </summary>
        /// <param name="IndoorSys"></param>
        /// <returns></returns>
        public static bool IsIDUConnModeCvert(HWHR_IndoorPipingSys IndoorSys)
        {
            // Checks every indoor unit, not stopping at the first failure, but returns a single
            // bool without naming the unit.
            bool result = true;
            foreach (P_IDU item in IndoorSys.m_obIDU)
            {
                if (!IsIDUConnModeCvert(item))
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// 递归连接
        /// </summary>
        /// <param name="Dev"></param>
        /// <returns></returns>
        private static bool IsIDUConnModeCvert(BaseConnDev Dev)
        {
            // Walks upstream one device at a time. Reaching a mode converter or running out of
            // upstream devices counts as connected, while reaching the main pipe does not. For
            // example, unit to BranchY to ModeCvert2 is true, and unit to BranchY to P_MainPipe is
            // false.
            if (Dev is BaseModeCvert || Dev == null)
            {
                return true;
            }
            else
            {
                if (Dev is P_MainPipe)
                {
                    return false;
                }
                return IsIDUConnModeCvert(Dev.m_UpstreamDev);
            }
        }

        /// <summary>
        /// 校验模式转换器各系列用户侧是否超出68kWkc
        /// </summary>
        /// <param name="Dev"></param>
        /// <param name="ReplaceDev"></param>
        /// <returns></returns>
        public static bool CheckOverModeCvertSeriesCapaLimit(BaseConnDev Dev, BaseConnDev ReplaceDev)
        {
            // Sums the capacity of a mode-converter series and reports true when the sum exceeds
            // 68.0. The sum starts at ReplaceDev and takes up to three converters above it. Each
            // device contributes both totals of CalcDevTotalCapa: the true call is the total the
            // indoor-unit limits use, and the false call is the total the generator limits use.
            double totalCap = 0;
            BaseModeCvert mcv1 = ReplaceDev as BaseModeCvert;
            BaseModeCvert mcv = Dev.m_UpstreamDev as BaseModeCvert;
            // When ReplaceDev is not itself a converter, the series is entered through the device
            // found by FindDevConnModeCvertDirected for Dev, and that device's upstream converter
            // becomes the first level.
            if (mcv1 == null)
            {
                var findIDURD = HWHR_PipingSelectHelper.FindDevConnModeCvertDirected(Dev);
                mcv = findIDURD.m_UpstreamDev as BaseModeCvert;
            }
            totalCap += HWHR_PipingSelectHelper.CalcDevTotalCapa(ReplaceDev, true).CalcValue;
            totalCap += HWHR_PipingSelectHelper.CalcDevTotalCapa(ReplaceDev, false).CalcValue;
            if (mcv != null)
            {
                BaseModeCvert bc1 = mcv;
                totalCap += HWHR_PipingSelectHelper.CalcDevTotalCapa(bc1, true).CalcValue;
                totalCap += HWHR_PipingSelectHelper.CalcDevTotalCapa(bc1, false).CalcValue;
                // Each further level is added only if the device above is also a converter, so a
                // chain stops at the first non-converter device.
                if (bc1.m_UpstreamDev is BaseModeCvert)
                {
                    BaseModeCvert bc2 = bc1.m_UpstreamDev as BaseModeCvert;
                    totalCap += HWHR_PipingSelectHelper.CalcDevTotalCapa(bc2, true).CalcValue;
                    totalCap += HWHR_PipingSelectHelper.CalcDevTotalCapa(bc2, false).CalcValue;
                    if (bc2.m_UpstreamDev is BaseModeCvert)
                    {
                        BaseModeCvert bc3 = bc2.m_UpstreamDev as BaseModeCvert;
                        totalCap += HWHR_PipingSelectHelper.CalcDevTotalCapa(bc3, true).CalcValue;
                        totalCap += HWHR_PipingSelectHelper.CalcDevTotalCapa(bc3, false).CalcValue;
                    }
                }
                else
                {
                    // A first-level converter whose upstream is not a converter ends the check
                    // with false when it is Parallel, before any threshold test.
                    if (mcv.m_ModeCvertType == ModeCvertType.Parallel)
                    {
                        return false;
                    }
                }
            }
            else
            {
                // With no upstream converter at all, a Parallel ReplaceDev likewise returns false.
                // Otherwise its own capacity alone is compared with 68.0.
                if (mcv1.m_ModeCvertType == ModeCvertType.Parallel)
                {
                    return false;
                }
            }
            // Example: a converter with 40 and its series upstream with 30 give 70, above 68, so
            // the method returns true. A sum of exactly 68 returns false.
            if (totalCap > 68.0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 检查模式转换器总容量是否超出限制
        /// </summary>
        /// <param name="IndoorSys"></param>
        /// <returns></returns>
        public static bool CheckModeCvertTotalCapOverLimit(HWHR_IndoorPipingSys IndoorSys)
        {
            // Returns true when every converter's upstream indoor-unit capacity stays within its
            // m_MaxTotalIDUCapa. An excess of any one converter gives false.
            bool result = true;
            foreach (BaseModeCvert item in IndoorSys.m_obModeCvert)
            {
                //模式转换器上游接入的用户侧设备总容量计算
                Energy totalCap = HWHR_PipingSelectHelper.CalcDevTotalCapa(item, true);
                // Each case casts to the concrete converter type only to reach the same
                // m_ModeConverter limit. Devices of any other type are skipped.
                switch (item.m_DevType)
                {
                    case DevType.ModeCvert1:
                        ModeCvert1 ModeCvert1 = item as ModeCvert1;
                        if (totalCap.CalcValue > ModeCvert1.m_ModeConverter.m_MaxTotalIDUCapa.CalcValue)
                        {
                            result = false;
                        }
                        break;
                    case DevType.ModeCvert2:
                        ModeCvert2 ModeCvert2 = item as ModeCvert2;
                        if (totalCap.CalcValue > ModeCvert2.m_ModeConverter.m_MaxTotalIDUCapa.CalcValue)
                        {
                            result = false;
                        }
                        break;
                    case DevType.ModeCvert4:
                        ModeCvert4 ModeCvert4 = item as ModeCvert4;
                        if (totalCap.CalcValue > ModeCvert4.m_ModeConverter.m_MaxTotalIDUCapa.CalcValue)
                        {
                            result = false;
                        }
                        break;
                    case DevType.ModeCvert8:
                        ModeCvert8 ModeCvert8 = item as ModeCvert8;
                        if (totalCap.CalcValue > ModeCvert8.m_ModeConverter.m_MaxTotalIDUCapa.CalcValue)
                        {
                            result = false;
                        }
                        break;
                    default:
                        break;
                }
            }
            return result;
        }


        /// <summary>
        /// 检查模式转换器总热水发生器总容量是否超出限制
        /// </summary>
        /// <param name="IndoorSys"></param>
        /// <returns></returns>
        public static bool CheckModeCvertTotalGeneratorCapOverLimit(HWHR_IndoorPipingSys IndoorSys)
        {
            // Same scan as the indoor-unit total, but with the generator capacity (the false flag)
            // against m_MaxTotalGeneratorCapa.
            bool result = true;
            foreach (BaseModeCvert item in IndoorSys.m_obModeCvert)
            {
                Energy totalGCap = HWHR_PipingSelectHelper.CalcDevTotalCapa(item, false);
                switch (item.m_DevType)
                {
                    case DevType.ModeCvert1:
                        ModeCvert1 ModeCvert1 = item as ModeCvert1;
                        if (totalGCap.CalcValue > ModeCvert1.m_ModeConverter.m_MaxTotalGeneratorCapa.CalcValue)
                        {
                            result = false;
                        }
                        break;
                    case DevType.ModeCvert2:
                        ModeCvert2 ModeCvert2 = item as ModeCvert2;
                      
                        if (totalGCap.CalcValue > ModeCvert2.m_ModeConverter.m_MaxTotalGeneratorCapa.CalcValue)
                        {
                            result = false;
                        }
                        break;
                    case DevType.ModeCvert4:
                        ModeCvert4 ModeCvert4 = item as ModeCvert4;
                       
                        if (totalGCap.CalcValue > ModeCvert4.m_ModeConverter.m_MaxTotalGeneratorCapa.CalcValue)
                        {
                            result = false;
                        }
                        break;
                    case DevType.ModeCvert8:
                        ModeCvert8 ModeCvert8 = item as ModeCvert8;
                        
                        if (totalGCap.CalcValue > ModeCvert8.m_ModeConverter.m_MaxTotalGeneratorCapa.CalcValue)
                        {
                            result = false;
                        }
                        break;
                    default:
                        break;
                }
            }
            return result;
        }


        /// <summary>
        /// 检查模式转换器各支路容量是否超出限制
        /// </summary>
        /// <param name="IndoorSys"></param>
        /// <returns></returns>
        public static bool CheckModeCvertBranchCapOverLimit(HWHR_IndoorPipingSys IndoorSys)
        {
            // Checks the capacity on each converter outlet. Plain outlets are compared with the
            // converter's m_MaxIDUCapaOfBranch. An odd outlet feeding a combined branch is
            // compared with the fixed 28.14 instead, and its even partner is then not checked.
            bool result = true;
            foreach (BaseModeCvert item in IndoorSys.m_obModeCvert)
            {

                Energy branch1Cap;
                Energy branch2Cap;
                Energy branch3Cap;
                Energy branch4Cap;
                Energy branch5Cap;
                Energy branch6Cap;
                Energy branch7Cap;
                Energy branch8Cap;
                switch (item.m_DevType)
                {
                    case DevType.ModeCvert1:
                        ModeCvert1 ModeCvert1 = item as ModeCvert1;
                        // A single-outlet converter has no combined-branch case. Its one outlet
                        // always uses the converter's branch limit.
                        branch1Cap = HR_PipingSelectHelper.CalcBranchCapa(ModeCvert1.m_Pipe1.m_NextDev);
                        if (branch1Cap.CalcValue > ModeCvert1.m_ModeConverter.m_MaxIDUCapaOfBranch.CalcValue)
                        {
                            result = false;
                        }
                       
                        break;
                    case DevType.ModeCvert2:
                        ModeCvert2 ModeCvert2 = item as ModeCvert2;
                        var modeCvertCap = ModeCvert2.m_ModeConverter.m_MaxIDUCapaOfBranch.CalcValue;
                        if (ModeCvert2.m_Pipe1.m_NextDev is BranchCombined)
                        {
                            branch1Cap = HR_PipingSelectHelper.CalcBranchCapa(ModeCvert2.m_Pipe1.m_NextDev);
                            // Example: a combined branch carrying 28.14 passes and 28.2 fails,
                            // whatever the converter's own branch limit is.
                            if (branch1Cap.CalcValue > 28.14)
                            {
                                result = false;
                            }
                         
                        }
                        else
                        {
                            branch1Cap = HR_PipingSelectHelper.CalcBranchCapa(ModeCvert2.m_Pipe1.m_NextDev);
                            if (branch1Cap.CalcValue > modeCvertCap)
                            { 
                                result = false;
                            }
                         

                            branch2Cap = HR_PipingSelectHelper.CalcBranchCapa(ModeCvert2.m_Pipe2.m_NextDev);
                            if (branch2Cap.CalcValue > modeCvertCap)
                            {
                                result = false;
                            }
                            
                        }
                        break;
                    case DevType.ModeCvert4:
                        ModeCvert4 ModeCvert4 = item as ModeCvert4;
                        var modeCvert4Cap = ModeCvert4.m_ModeConverter.m_MaxIDUCapaOfBranch.CalcValue;

                        if (ModeCvert4.m_Pipe1.m_NextDev is BranchCombined)
                        {
                            branch1Cap = HR_PipingSelectHelper.CalcBranchCapa(ModeCvert4.m_Pipe1.m_NextDev);
                            if (branch1Cap.CalcValue > 28.14)
                            {
                                result = false;
                            }
                            
                        }
                        else
                        {
                            branch1Cap = HR_PipingSelectHelper.CalcBranchCapa(ModeCvert4.m_Pipe1.m_NextDev);
                            if (branch1Cap.CalcValue > modeCvert4Cap)
                            {
                                result = false;
                            }
                          

                            branch2Cap = HR_PipingSelectHelper.CalcBranchCapa(ModeCvert4.m_Pipe2.m_NextDev);
                            if (branch2Cap.CalcValue > modeCvert4Cap)
                            {
                                result = false;
                            }
                            
                        }

                        if (ModeCvert4.m_Pipe3.m_NextDev is BranchCombined)
                        {
                            branch3Cap = HR_PipingSelectHelper.CalcBranchCapa(ModeCvert4.m_Pipe3.m_NextDev);
                            if (branch3Cap.CalcValue > 28.14)
                            {
                                result = false;
                            }
                           
                        }
                        else
                        {
                            branch3Cap = HR_PipingSelectHelper.CalcBranchCapa(ModeCvert4.m_Pipe3.m_NextDev);
                            if (branch3Cap.CalcValue > modeCvert4Cap)
                            {
                                result = false;
                            }
                            

                            branch4Cap = HR_PipingSelectHelper.CalcBranchCapa(ModeCvert4.m_Pipe4.m_NextDev);
                            if (branch4Cap.CalcValue > modeCvert4Cap)
                            {
                                result = false;
                            }
                            
                        }
                        break;
                    case DevType.ModeCvert8:
                        ModeCvert8 ModeCvert8 = item as ModeCvert8;
                        var modeCvert8Cap = ModeCvert8.m_ModeConverter.m_MaxIDUCapaOfBranch.CalcValue;

                        if (ModeCvert8.m_Pipe1.m_NextDev is BranchCombined)
                        {
                            branch1Cap = HR_PipingSelectHelper.CalcBranchCapa(ModeCvert8.m_Pipe1.m_NextDev);
                            if (branch1Cap.CalcValue > 28.14)
                            {
                                result = false;
                            }
                          
                        }
                        else
                        {
                            branch1Cap = HR_PipingSelectHelper.CalcBranchCapa(ModeCvert8.m_Pipe1.m_NextDev);
                            if (branch1Cap.CalcValue > modeCvert8Cap)
                            {
                                result = false;
                            }
                           

                            branch2Cap = HR_PipingSelectHelper.CalcBranchCapa(ModeCvert8.m_Pipe2.m_NextDev);
                            if (branch2Cap.CalcValue > modeCvert8Cap)
                            {
                                result = false;
                            }
                           
                        }

                        if (ModeCvert8.m_Pipe3.m_NextDev is BranchCombined)
                        {
                            branch3Cap = HR_PipingSelectHelper.CalcBranchCapa(ModeCvert8.m_Pipe3.m_NextDev);
                            if (branch3Cap.CalcValue > 28.14)
                            {
                                result = false;
                            }
                           
                        }
                        else
                        {
                            branch3Cap = HR_PipingSelectHelper.CalcBranchCapa(ModeCvert8.m_Pipe3.m_NextDev);
                            if (branch3Cap.CalcValue > modeCvert8Cap)
                            {
                                result = false;
                            }
                            

                            branch4Cap = HR_PipingSelectHelper.CalcBranchCapa(ModeCvert8.m_Pipe4.m_NextDev);
                            if (branch4Cap.CalcValue > modeCvert8Cap)
                            {
                                result = false;
                            }
                            
                        }

                        if (ModeCvert8.m_Pipe5.m_NextDev is BranchCombined)
                        {
                            branch5Cap = HR_PipingSelectHelper.CalcBranchCapa(ModeCvert8.m_Pipe5.m_NextDev);
                            if (branch5Cap.CalcValue > 28.14)
                            {
                                result = false;
                            }
                           
                        }
                        else
                        {
                            branch5Cap = HR_PipingSelectHelper.CalcBranchCapa(ModeCvert8.m_Pipe5.m_NextDev);
                            if (branch5Cap.CalcValue > modeCvert8Cap)
                            {
                                result = false;
                            }
                           

                            branch6Cap = HR_PipingSelectHelper.CalcBranchCapa(ModeCvert8.m_Pipe6.m_NextDev);
                            if (branch6Cap.CalcValue > modeCvert8Cap)
                            {
                                result = false;
                            }
                            
                        }

                        if (ModeCvert8.m_Pipe7.m_NextDev is BranchCombined)
                        {
                            branch7Cap = HR_PipingSelectHelper.CalcBranchCapa(ModeCvert8.m_Pipe7.m_NextDev);
                            if (branch7Cap.CalcValue > 28.14)
                            {
                                result = false;
                            }
                           
                        }
                        else
                        {
                            branch7Cap = HR_PipingSelectHelper.CalcBranchCapa(ModeCvert8.m_Pipe7.m_NextDev);
                            if (branch7Cap.CalcValue > modeCvert8Cap)
                            {
                                result = false;
                            }
                          

                            branch8Cap = HR_PipingSelectHelper.CalcBranchCapa(ModeCvert8.m_Pipe8.m_NextDev);
                            if (branch8Cap.CalcValue > modeCvert8Cap)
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
        /// 检查模式转换器总容量是否超出限制
        /// </summary>
        /// <param name="Cvert"></param>
        /// <param name="ReadyConnDevTotalCap"></param>
        /// <returns></returns>
        public static bool CheckModeCvertTotalCapOverLimit(BaseModeCvert Cvert, Energy ReadyConnDevTotalCap)
        {
            // Predicts overflow before a connection is made. The result is true when the
            // converter's current indoor-unit total plus ReadyConnDevTotalCap would exceed
            // m_MaxTotalIDUCapa, the opposite sense of the system-wide overload. A null converter
            // gives false.
            bool result = false;
            if (Cvert != null)
            {
                //模式转换器上游接入的用户侧设备总容量计算
                Energy totalCap = HWHR_PipingSelectHelper.CalcDevTotalCapa(Cvert, true);
                switch (Cvert.m_DevType)
                {
                    case DevType.ModeCvert1:
                        ModeCvert1 ModeCvert1 = Cvert as ModeCvert1;
                        // Example: a current total of 20 and a new device of 10 against a maximum
                        // of 28 give 30, so the result is true.
                        if (ReadyConnDevTotalCap.CalcValue + totalCap.CalcValue > ModeCvert1.m_ModeConverter.m_MaxTotalIDUCapa.CalcValue)
                        {
                            result = true;
                        }
                       
                        break;
                    case DevType.ModeCvert2:
                        ModeCvert2 ModeCvert2 = Cvert as ModeCvert2;
                        if (ReadyConnDevTotalCap.CalcValue + totalCap.CalcValue > ModeCvert2.m_ModeConverter.m_MaxTotalIDUCapa.CalcValue)
                        {
                            result = true;
                        }
                       
                        break;
                    case DevType.ModeCvert4:
                        ModeCvert4 ModeCvert4 = Cvert as ModeCvert4;
                        if (ReadyConnDevTotalCap.CalcValue + totalCap.CalcValue > ModeCvert4.m_ModeConverter.m_MaxTotalIDUCapa.CalcValue)
                        {
                            result = true;
                        }
                        
                        break;
                    case DevType.ModeCvert8:
                        ModeCvert8 ModeCvert8 = Cvert as ModeCvert8;
                        if (ReadyConnDevTotalCap.CalcValue + totalCap.CalcValue > ModeCvert8.m_ModeConverter.m_MaxTotalIDUCapa.CalcValue)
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
        /// 检查模式转换器热水发生总容量是否超出限制
        /// </summary>
        /// <param name="Cvert"></param>
        /// <param name="ReadyConnDevTotalCap"></param>
        /// <returns></returns>
        public static bool CheckModeCvertTotalGeneratorCapOverLimit(BaseModeCvert Cvert, Energy ReadyConnDevTotalCap)
        {
            // Generator counterpart of the prediction above. It returns true when the current
            // generator total plus the new capacity would exceed m_MaxTotalGeneratorCapa.
            bool result = false;
            if (Cvert != null)
            {
                //模式转换器上游接入的热回收设备总容量计算
                Energy totalCap = HWHR_PipingSelectHelper.CalcDevTotalCapa(Cvert, false);
                switch (Cvert.m_DevType)
                {
                    case DevType.ModeCvert1:
                        ModeCvert1 ModeCvert1 = Cvert as ModeCvert1;
                        if (ReadyConnDevTotalCap.CalcValue + totalCap.CalcValue > ModeCvert1.m_ModeConverter.m_MaxTotalGeneratorCapa.CalcValue)
                        {
                            result = true;
                        }

                        break;
                    case DevType.ModeCvert2:
                        ModeCvert2 ModeCvert2 = Cvert as ModeCvert2;
                       
                        if (ReadyConnDevTotalCap.CalcValue + totalCap.CalcValue > ModeCvert2.m_ModeConverter.m_MaxTotalGeneratorCapa.CalcValue)
                        {
                            result = true;
                        }
                        break;
                    case DevType.ModeCvert4:
                        ModeCvert4 ModeCvert4 = Cvert as ModeCvert4;
                       
                        if (ReadyConnDevTotalCap.CalcValue + totalCap.CalcValue > ModeCvert4.m_ModeConverter.m_MaxTotalGeneratorCapa.CalcValue)
                        {
                            result = true;
                        }
                        break;
                    case DevType.ModeCvert8:
                        ModeCvert8 ModeCvert8 = Cvert as ModeCvert8;
                        
                        if (ReadyConnDevTotalCap.CalcValue + totalCap.CalcValue > ModeCvert8.m_ModeConverter.m_MaxTotalGeneratorCapa.CalcValue)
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
        /// 检查模式转换器各支路容量是否超出限制
        /// </summary>
        /// <param name="Dev"></param>
        /// <param name="ReadyConnDevTotalCap"></param>
        /// <returns></returns>
        public static bool CheckModeCvertBranchCapOverLimit(BaseConnDev Dev, Energy ReadyConnDevTotalCap)
        {

            // Predicts an outlet overflow for a device about to be connected below Dev. The result
            // is true when that outlet's current capacity plus ReadyConnDevTotalCap exceeds the
            // converter's m_MaxIDUCapaOfBranch.
            bool result = false;
            var connDev = HWHR_PipingSelectHelper.FindDevConnModeCvertDirected(Dev);


            if (connDev != null)
            {
                // If the device found is not directly under a converter, or none is found, no
                // overflow is reported. The combined-branch limit of 28.14 plays no part here.
                BaseModeCvert cvert = connDev.m_UpstreamDev as BaseModeCvert; 
                if (cvert == null)
                    return false; 
                if (HR_PipingSelectHelper.CalcBranchCapa(connDev).CalcValue +
                    ReadyConnDevTotalCap.CalcValue > cvert.m_ModeConverter.m_MaxIDUCapaOfBranch.CalcValue)
                {
                    result = true;
                }
            }

            return result;
        }

         /// <summary>
        /// 检查模式转换器各支路容量是否超出限制
        /// </summary>
        /// <param name="Dev"></param>
        /// <param name="IDU"></param>
        /// <returns></returns>
        public static bool CheckModeCvertBranchCapOverLimit(BaseConnDev Dev, P_IDU IDU)
        {

            // Same prediction for adding one indoor unit, using its unit capacity. This overload
            // locates the outlet device through HR_PipingSelectHelper rather than
            // HWHR_PipingSelectHelper.
            bool result = false;
            var connDev = HR_PipingSelectHelper.FindDevConnModeCvertDirected(Dev);
            if (connDev != null)
            {
                BaseModeCvert cvert = connDev.m_UpstreamDev as BaseModeCvert;
                if (cvert == null)
                    return false;
                if (HR_PipingSelectHelper.CalcBranchCapa(connDev).CalcValue +
                    IDU.m_IDU.m_IDUInfo.m_douUnitCapa.CalcValue > cvert.m_ModeConverter.m_MaxIDUCapaOfBranch.CalcValue)
                {
                    result = true;
                }
            }

            return result;
        }


        /// <summary>
        /// 热源器是否都已经连接管道
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>
        public static bool CheckPipingConnectionGenerator(HWHeatRecoveryPipingSys PipingSys)
        {
            // Flags a system with exactly one indoor unit that has no upstream device while some
            // generator also has none.
            bool result = true;

            int UnConnectGeneratorCount = 0;//未连接的热回收设备数量
            foreach (var item in PipingSys.m_IndoorPipingSys.m_obGenerator)
            {
                if (item.m_UpstreamDev == null)
                {
                    UnConnectGeneratorCount++;
                }
            } 

            // Despite its name, ConnIDUNumber counts indoor units whose upstream device is null.
            int ConnIDUNumber = 0;
            foreach (P_IDU item in PipingSys.m_IndoorPipingSys.m_obIDU)
            {
                if (item.m_UpstreamDev == null)
                {
                    ConnIDUNumber++;
                }
            }
            if (ConnIDUNumber == 1 && UnConnectGeneratorCount > 0)
            {
                // On this condition, m_Mes is cleared before P20017 is added, so any messages
                // recorded earlier are dropped and this one remains.
                PipingSys.m_Mes.Clear();
                PipingSys.m_Mes.Add(MesType.Error, "P20017");
                result = false;
            }
            return result;
        }

        /// <summary>
        /// 分歧管和可变连接检查
        /// </summary>
        /// <returns></returns>
        public bool CheckBranchAndVariable(HWHeatRecoveryPipingSys PipingSys)
        {

            // Runs the diameter check from the main pipe down and adds its item to the system. The
            // returned bool is the item's own success flag.
            PipingCheckItem PipingCheckItem = CheckBranchAndVariableFinish(PipingSys);

            PipingHelper.AddCheckItem(PipingSys, PipingCheckItem, false);
            return PipingCheckItem.m_IsSuccess;
        }



        /// <summary>
        /// 分歧管和可变连接检查（返回消息）
        /// </summary>
        /// <returns></returns>

        public PipingCheckItem CheckBranchAndVariableFinish(HWHeatRecoveryPipingSys PipingSys)
        {
            // Checks that each branch's port sizes match the pipes attached to it, or are bridged
            // by a configured variable connection. The check stops at the first mismatch.
            PipingCheckItem PipingCheckItem = new PipingCheckItem();
            List<BasePipe> ltDevs = new List<BasePipe>();
            try
            {
                // A branch upstream of the main pipe is checked first: its total side against the
                // main pipe, then its outlets through BranchPipeCheck. On a mismatch, the P30001
                // tip names the branch and the pipe twice and lists the table's low-gas, high-gas
                // and liquid sizes.
                if (PipingSys.m_OutdoorPipingSys.m_MainPipe.m_UpstreamDev is BaseBranch)
                {
                    BaseBranch Branch = PipingSys.m_OutdoorPipingSys.m_MainPipe.m_UpstreamDev as BaseBranch;

                    DBPipingBranchHelper DBBranch = DBPipingBranchHelper.GetInstance();
                    BranchDiameter BranchDia = DBBranch.GetBranchDiameter(Branch.m_strModel);

                    if (!CheckBranchDiaAndVariableIsMatch(Branch.m_branchTotal, PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe))
                    {
                        ltDevs.Add(PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe);
                        PipingCheckItem.m_IsSuccess = false;

                        PipingCheckItem.AddPipingTip(MesType.Error, "P30001", ltDevs, Branch.m_DevName
                            , PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_DevName, Branch.m_DevName, 
                            PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_DevName,
                            BranchDia.BranchTotal.String_Gas_Low,
                            BranchDia.BranchTotal.String_Gas_High, BranchDia.BranchTotal.String_Liquid    );
                    }
                    else
                    {
                        PipingCheckItem = BranchPipeCheck(Branch);
                    }
                }
                // Only if everything so far passed is the item replaced by a walk down from the
                // main pipe. A failure found above is therefore kept, and a success is
                // overwritten.
                if (PipingCheckItem.m_IsSuccess)
                {
                    PipingCheckItem = BranchTotalPipeCheck(PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe);
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return PipingCheckItem;
        }

       
        /// <summary>
        /// Recursive walk keyed on the device a pipe leads to. Each call returns a fresh item, and
        /// the first failure stops further outlets at that level.
        /// </summary>
        private PipingCheckItem BranchTotalPipeCheck(CuPipe Pipe)
        {
            PipingCheckItem PipingCheckItem = new PipingCheckItem();
            List<BasePipe> ltDevs = new List<BasePipe>();
            switch (Pipe.m_NextDev.m_DevType)
            {
                case DevType.BranchY:
                case DevType.BranchA:
                    BaseBranch Branch = Pipe.m_NextDev as BaseBranch;
                    DBPipingBranchHelper DBBranch = DBPipingBranchHelper.GetInstance();
                    BranchDiameter BranchDia = DBBranch.GetBranchDiameter(Branch.m_strModel);

                    // For a Y or A branch, the branch's total side must match the incoming pipe
                    // before its outlets are checked through BranchPipeCheck, which recurses back
                    // here.
                    if (!CheckBranchDiaAndVariableIsMatch(Branch.m_branchTotal, Pipe))
                    {
                        ltDevs.Add(Pipe);
                        PipingCheckItem.m_IsSuccess = false;

                        PipingCheckItem.AddPipingTip(MesType.Error, "P30001", ltDevs, Branch.m_DevName
                            , Pipe.m_DevName, Branch.m_DevName,
                            Pipe.m_DevName,
                            BranchDia.BranchTotal.String_Gas_Low,
                            BranchDia.BranchTotal.String_Gas_High, BranchDia.BranchTotal.String_Liquid);
                    }
                    else
                    {
                        PipingCheckItem = BranchPipeCheck(Branch);
                    }
                    
                    break;
                case DevType.ModeCvert1:
                    ModeCvert1 mc1 = Pipe.m_NextDev as ModeCvert1;
                    PipingCheckItem = BranchTotalPipeCheck(mc1.m_Pipe1);
                    break;
                case DevType.ModeCvert2:
                    ModeCvert2 mc2 = Pipe.m_NextDev as ModeCvert2;
                    PipingCheckItem = BranchTotalPipeCheck(mc2.m_Pipe1);
                    // Converter outlets are walked in order. An even outlet is skipped when its
                    // odd partner feeds a combined branch, mirroring the pairing used by the
                    // capacity and count checks.
                    if (PipingCheckItem.m_IsSuccess && mc2.m_Pipe1.m_NextDev.m_DevType != DevType.BranchYCombined)
                    {
                        PipingCheckItem = BranchTotalPipeCheck(mc2.m_Pipe2);
                    }
                    break;
                case DevType.ModeCvert4:
                    ModeCvert4 mc4 = Pipe.m_NextDev as ModeCvert4;
                    PipingCheckItem = BranchTotalPipeCheck(mc4.m_Pipe1);
                    if (PipingCheckItem.m_IsSuccess && mc4.m_Pipe1.m_NextDev.m_DevType != DevType.BranchYCombined)
                    {
                        PipingCheckItem = BranchTotalPipeCheck(mc4.m_Pipe2);
                    }
                    if (PipingCheckItem.m_IsSuccess)
                    {
                        PipingCheckItem = BranchTotalPipeCheck(mc4.m_Pipe3);
                    }
                    if (PipingCheckItem.m_IsSuccess && mc4.m_Pipe3.m_NextDev.m_DevType != DevType.BranchYCombined)
                    {
                        PipingCheckItem = BranchTotalPipeCheck(mc4.m_Pipe4);
                    }
                    break;
                case DevType.ModeCvert8:
                    ModeCvert8 mc8 = Pipe.m_NextDev as ModeCvert8;
                    PipingCheckItem = BranchTotalPipeCheck(mc8.m_Pipe1);
                    if (PipingCheckItem.m_IsSuccess && mc8.m_Pipe1.m_NextDev.m_DevType != DevType.BranchYCombined)
                    {
                        PipingCheckItem = BranchTotalPipeCheck(mc8.m_Pipe2);
                    }
                    if (PipingCheckItem.m_IsSuccess)
                    {
                        PipingCheckItem = BranchTotalPipeCheck(mc8.m_Pipe3);
                    }
                    if (PipingCheckItem.m_IsSuccess && mc8.m_Pipe3.m_NextDev.m_DevType != DevType.BranchYCombined)
                    {
                        PipingCheckItem = BranchTotalPipeCheck(mc8.m_Pipe4);
                    }

                    if (PipingCheckItem.m_IsSuccess)
                    {
                        PipingCheckItem = BranchTotalPipeCheck(mc8.m_Pipe5);
                    }
                    if (PipingCheckItem.m_IsSuccess && mc8.m_Pipe5.m_NextDev.m_DevType != DevType.BranchYCombined)
                    {
                        PipingCheckItem = BranchTotalPipeCheck(mc8.m_Pipe6);
                    }
                    if (PipingCheckItem.m_IsSuccess)
                    {
                        PipingCheckItem = BranchTotalPipeCheck(mc8.m_Pipe7);
                    }
                    if (PipingCheckItem.m_IsSuccess && mc8.m_Pipe7.m_NextDev.m_DevType != DevType.BranchYCombined)
                    {
                        PipingCheckItem = BranchTotalPipeCheck(mc8.m_Pipe8);
                    }
                    break;
                
                // A combined branch gets only its own outlet check. The remaining branch and
                // generator types end the walk with a fresh item.
                case DevType.BranchYCombined:
                    BranchCombined bc = Pipe.m_NextDev as BranchCombined;
                    PipingCheckItem = BranchPipeCheck(bc);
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
            return PipingCheckItem;
        }
        /// <summary>
        /// Checks a branch's outlets. For a Y or A branch, the W side is checked against Pipe1 and
        /// the Z side against Pipe2, each followed by a walk downstream. A combined branch checks
        /// only its pipe to the indoor unit.
        /// </summary>
        private PipingCheckItem BranchPipeCheck(BaseBranch Branch)
        {
            DBPipingBranchHelper DBBranch = DBPipingBranchHelper.GetInstance();
            BranchDiameter BranchDia = DBBranch.GetBranchDiameter(Branch.m_strModel);
            PipingCheckItem PipingCheckItem = new PipingCheckItem();
            List<BasePipe> ltDevs = new List<BasePipe>();
            switch (Branch.m_DevType)
            {
                case DevType.BranchY:
                case DevType.BranchA:
                    BranchY Branch_Y = Branch as BranchY;
                    // The Z side is examined only when the W side and everything below Pipe1
                    // passed. A failing tip lists just the one mismatched pipe.
                    if (!CheckBranchDiaAndVariableIsMatch(Branch_Y.m_Branch_W, Branch_Y.m_Pipe1))
                    {
                        ltDevs.Add(Branch_Y.m_Pipe1);
                        PipingCheckItem.m_IsSuccess = false;
                        PipingCheckItem.AddPipingTip(MesType.Error, "P30001", ltDevs, Branch_Y.m_DevName, Branch_Y.m_Pipe1.m_DevName, Branch_Y.m_DevName, Branch_Y.m_Pipe1.m_DevName,
                            BranchDia.Branch_W.String_Gas_Low,
                            BranchDia.Branch_W.String_Gas_High,
                            BranchDia.Branch_W.String_Liquid
                            );
                    }
                    else
                    {
                        PipingCheckItem = BranchTotalPipeCheck(Branch_Y.m_Pipe1);
                    }
                    if (PipingCheckItem.m_IsSuccess)
                    {
                        if (!CheckBranchDiaAndVariableIsMatch(Branch_Y.m_Branch_Z, Branch_Y.m_Pipe2))
                        {
                            ltDevs.Add(Branch_Y.m_Pipe2);
                            PipingCheckItem.m_IsSuccess = false;
                            PipingCheckItem.AddPipingTip(MesType.Error, "P30001", ltDevs, Branch_Y.m_DevName, Branch_Y.m_Pipe2.m_DevName, Branch_Y.m_DevName, Branch_Y.m_Pipe2.m_DevName,
                                BranchDia.Branch_Z.String_Gas_Low,
                                BranchDia.Branch_Z.String_Gas_High,
                                BranchDia.Branch_Z.String_Liquid
                                );
                        }
                        else
                        {
                            PipingCheckItem = BranchTotalPipeCheck(Branch_Y.m_Pipe2);
                        }
                    }
                    break;
                // Diameters are looked up again for the combined branch's own model. The match is
                // tested against its total side, and nothing downstream is walked.
                case DevType.BranchYCombined:
                    BranchCombined Branch_YC = Branch as BranchCombined;
                    BranchDiameter BranchCombinedDia = DBBranch.GetBranchDiameter(Branch_YC.m_strModel);
                    if (!CheckBranchDiaAndVariableIsMatch(Branch_YC.m_branchTotal, Branch_YC.m_ToIDU))
                    {
                        ltDevs.Add(Branch_YC.m_ToIDU);
                        PipingCheckItem.m_IsSuccess = false;
                        PipingCheckItem.AddPipingTip(MesType.Error, "P30001", ltDevs, Branch_YC.m_DevName, Branch_YC.m_ToIDU.m_DevName, Branch_YC.m_DevName, Branch_YC.m_ToIDU.m_DevName,
                            BranchCombinedDia.BranchTotal.String_Gas_Low,
                            BranchCombinedDia.BranchTotal.String_Gas_High,
                            BranchCombinedDia.BranchTotal.String_Liquid
                            );
                    }
                    break;
                case DevType.BranchYCombinedKIT:
                    break;
                case DevType.BranchT4:
                    break;
                case DevType.BranchT8:
                    break;
                default:
                    break;
            }
            return PipingCheckItem;
        }

        /// <summary>
        /// When the calculation setting's diameter mode is RE_Set.NS_RE, every pair counts as
        /// matching. Otherwise the liquid, low-gas and high-gas sizes are compared one by one.
        /// </summary>
        private bool CheckBranchDiaAndVariableIsMatch(BranchPipe Branch, CuPipe Pipe)
        {
            if (ProjectContainerHelpr.GetInstance().GetCalcSetting().m_DiaSet == RE_Set.NS_RE)
            {
                return true;
            }
            bool result1 = true;
            bool result2 = true;
            bool result3 = true;
            // Equal sizes need nothing more. A differing size is accepted only when the matching
            // variable entry bridges it. Example: a branch liquid port of 9.52 and a pipe of 12.7
            // need m_varPipe_L with BranchSide 9.52 and PipeSide 12.7.
            if (Branch.m_Pipe.m_douLiquid.Value != Pipe.m_douLiquid.Value)
            {
                result1 = CheckVariableIsMatch(Branch.m_varPipe_L, Branch.m_Pipe.m_douLiquid, Pipe.m_douLiquid);
            }
            if (Branch.m_Pipe.m_douGaseLow.Value != Pipe.m_douGaseLow.Value)
            {
                result2 = CheckVariableIsMatch(Branch.m_varPipe_GL, Branch.m_Pipe.m_douGaseLow, Pipe.m_douGaseLow);
            }
            if (Branch.m_Pipe.m_douGaseHigh.Value != Pipe.m_douGaseHigh.Value)
            {
                result3 = CheckVariableIsMatch(Branch.m_varPipe_GH, Branch.m_Pipe.m_douGaseHigh, Pipe.m_douGaseHigh);
            }
            // The non-short-circuit & combines the three results, which were all computed above.
            // Any single mismatch gives false.
            return result1 & result2 & result3;
        }

        /// <summary>
        /// Matches only in the exact direction given: the variable's branch side must equal the
        /// branch size, and its pipe side the pipe size. Swapped values do not match.
        /// </summary>
        private bool CheckVariableIsMatch(VariablePipe VarPipe, PipeDimension branch, PipeDimension pipe)
        {
            return (VarPipe.BranchSide.Value == branch.Value && VarPipe.PipeSide.Value == pipe.Value);
        }



        /// <summary>
        /// 获取IDU的管路信息
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>
        public List<IndoorUnitPipingInformation> GetIndoorUnitPipingInformation(HWHeatRecoveryPipingSys PipingSys)
        {

            // Builds one piping report row per indoor unit, keyed by its GUID. A duplicate GUID in
            // m_SysIDU overwrites the earlier row, so the list holds one row per distinct GUID.
            Dictionary<Guid, IndoorUnitPipingInformation> idus = new Dictionary<Guid, IndoorUnitPipingInformation>();
            foreach (var item in PipingSys.m_IndoorPipingSys.m_SysIDU)
            {
                idus[item.m_GuidSelf] = new IndoorUnitPipingInformation();
                idus[item.m_GuidSelf].IDU_Guid = item.m_GuidSelf;
                idus[item.m_GuidSelf].m_Name = item.m_IDUName;
                idus[item.m_GuidSelf].m_Model = item.m_IDUInfo.m_strModelCustomer;
                // All six lengths come from the system's own calculators and are stored as UI
                // values: actual and equivalent length from the outdoor unit, from the first
                // branch and from the nearest branch.
                idus[item.m_GuidSelf].m_ActLengthFromFirstODU = PipingSys.CalcIDUToODUActualLength(item).UIValue;
                idus[item.m_GuidSelf].m_EqtLengthFromFirstODU = PipingSys.CalcIDUToODUEquiveLength(item).UIValue;
                idus[item.m_GuidSelf].m_ActLengthFromFirstBranch = PipingSys.CalcIDUToFirstBranchActualLength(item).UIValue;
                idus[item.m_GuidSelf].m_EqtLengthFromFirstBranch = PipingSys.CalcIDUToFirstBranchEquiveLength(item).UIValue;
                idus[item.m_GuidSelf].m_ActLengthFromNearestBranch = PipingSys.CalcIDUToNearestBranchActualLength(item).UIValue;
                idus[item.m_GuidSelf].m_EqtLengthFromNearestBranch = PipingSys.CalcIDUToNearestBranchEquiveLength(item).UIValue;

                // A negative m_douFailToODU is written to m_UpperThanODU and zero or more to
                // m_LowerThanODU, with "/" in the other column. The sign is kept, so -5 appears as
                // "-5".
                if (item.m_IDUDgnContext.m_douFailToODU.CalcValue < 0)
                {
                    idus[item.m_GuidSelf].m_UpperThanODU = item.m_IDUDgnContext.m_douFailToODU.UIValue.ToString();
                    idus[item.m_GuidSelf].m_LowerThanODU = "/";
                }
                else
                {
                    idus[item.m_GuidSelf].m_UpperThanODU = "/";
                    idus[item.m_GuidSelf].m_LowerThanODU = item.m_IDUDgnContext.m_douFailToODU.UIValue.ToString();
                }

            }


            return idus.Values.ToList();
        }
    }
}
