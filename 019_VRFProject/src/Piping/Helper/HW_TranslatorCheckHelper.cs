/*
 * Checks a piping system that runs from an outdoor unit through a translator to a water tank and
 * indoor units, and reports each breach as a PipingCheckItem. Each item holds a check type, a
 * limit, the actual value, and error tips that name the pipes or devices involved. Limits come
 * from the shared DBPipingCheckHelper, and results are added to the system through
 * PipingHelper.AddCheckItem. Static methods check that pipe lengths have been entered and that all
 * connections are complete; those failing pipe lengths get m_IsShowError set. Other members walk
 * the chain of branches to compare interface diameters, and build per-indoor-unit rows for a
 * report. All instance checks go through the singleton from GetInstance, which also sets the
 * static limit helper they read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VRFCommon;
using System.Threading.Tasks;
using VRFModel.Piping;
using VRFModel.Piping.PipeDevice;
using VRFDataBase;
using VRFCommon.Units;
using VRFModel.Enum;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingSys;
using Length = VRFCommon.Units.Length;
using DevType = VRFProject.Piping.Enum.DevType;
using VRFProject.Piping.PipingComponent.Device;

namespace VRFProject.Piping.Helper
{
    /// <summary>
    /// Single shared instance of the piping check helper. The constructor is private, so instance
    /// methods are reachable only after GetInstance has run, and GetInstance is also what fills the
    /// static CheckHelper the checks depend on.
    /// </summary>
    [Serializable]
    public class HW_TranslatorCheckHelper
    {
        /// <summary>
        /// Source of every limit value compared below. It is assigned only inside GetInstance,
        /// together with the first creation of Instance.
        /// </summary>
        static DBPipingCheckHelper CheckHelper;
        /// <summary>
        /// Lazily created singleton; it stays null until GetInstance is first called.
        /// </summary>
        static HW_TranslatorCheckHelper Instance = null;
        private HW_TranslatorCheckHelper() { }

        /// <summary>
        /// Creates the singleton and fetches the database limit helper on the first call only.
        /// Later calls return the same object without touching CheckHelper again.
        /// </summary>
        public static HW_TranslatorCheckHelper GetInstance()
        {
            if (Instance == null)
            {
                Instance = new HW_TranslatorCheckHelper();
                CheckHelper = DBPipingCheckHelper.GetInstance();
            }
            return Instance;
        }

        #region Pipe Check

        /// <summary>
        /// Runs the twelve length and height checks at the same time on the thread pool, waits for
        /// all of them, then replaces the system's check items with the new results. The caller
        /// blocks on .Result until everything finishes. An exception that escapes a check's own try
        /// block comes out here wrapped in an AggregateException. The pass or fail answer is read
        /// from the system's message tips after the items are added, not from the items themselves.
        /// </summary>
        public bool PipeSysCheck(HeatWater_TranslatorPipingSys PipingSys)
        {
            // The outer Task.Run hosts the awaits, so the synchronous method can block once on
            // .Result for the combined outcome.
            Task<bool> PipingCheckItemTask = Task.Run(async () =>
            {
                // Each check runs as its own task and only reads PipingSys. The system's item list
                // is not changed until every task has been awaited.
                Task<PipingCheckItem> task1 = Task.Run(() => { return CheckTotalLength(PipingSys); });
                Task<PipingCheckItem> task2 = Task.Run(() => { return CheckODU_FarestIDU_Actual(PipingSys); });
                Task<PipingCheckItem> task3 = Task.Run(() => { return CheckODU_FarestIDU_Equival(PipingSys); });
                Task<PipingCheckItem> task4 = Task.Run(() => { return CheckFirstBranch_FarestIDU(PipingSys); });
                Task<PipingCheckItem> task6 = Task.Run(() => { return CheckODU_IDU_Above_Fall(PipingSys); });
                Task<PipingCheckItem> task7 = Task.Run(() => { return CheckODU_IDU_Below_Fall(PipingSys); });
                Task<PipingCheckItem> task8 = Task.Run(() => { return CheckIDUs_Fall(PipingSys); });
                Task<PipingCheckItem> task11 = Task.Run(() => { return CheckLengthODU_Translator(PipingSys.m_OutdoorPipingSys); });
                Task<PipingCheckItem> task12 = Task.Run(() => { return CheckTranslator_ODU_Fall(PipingSys.m_OutdoorPipingSys); });
                Task<PipingCheckItem> task13 = Task.Run(() => { return CheckTranslator_WaterTank_Fall(PipingSys.m_OutdoorPipingSys); });
                Task<PipingCheckItem> task14 = Task.Run(() => { return CheckLengthTranslator_WaterTank(PipingSys.m_OutdoorPipingSys); });
                Task<PipingCheckItem> task15 = Task.Run(() => { return Check_IDULength_Over_IDUFall(PipingSys); });
                // The awaits run in a fixed order, so the items are added below in the same order
                // no matter which task finishes first.
                PipingCheckItem CheckItem1 = await task1;
                PipingCheckItem CheckItem2 = await task2;
                PipingCheckItem CheckItem3 = await task3;
                PipingCheckItem CheckItem4 = await task4;
                PipingCheckItem CheckItem6 = await task6;
                PipingCheckItem CheckItem7 = await task7;
                PipingCheckItem CheckItem8 = await task8;
                PipingCheckItem CheckItem11 = await task11;
                PipingCheckItem CheckItem12 = await task12;
                PipingCheckItem CheckItem13 = await task13;
                PipingCheckItem CheckItem14 = await task14;
                PipingCheckItem CheckItem15 = await task15;
                // Old items are cleared only after all new results exist, so the system never
                // holds a mix of old and new checks.
                PipingSys.CheckItemsClear();
                PipingHelper.AddCheckItem(PipingSys, CheckItem1);
                PipingHelper.AddCheckItem(PipingSys, CheckItem2);
                PipingHelper.AddCheckItem(PipingSys, CheckItem3);
                PipingHelper.AddCheckItem(PipingSys, CheckItem4);
                PipingHelper.AddCheckItem(PipingSys, CheckItem6);
                PipingHelper.AddCheckItem(PipingSys, CheckItem7);
                PipingHelper.AddCheckItem(PipingSys, CheckItem8);
                PipingHelper.AddCheckItem(PipingSys, CheckItem11);
                PipingHelper.AddCheckItem(PipingSys, CheckItem12);
                PipingHelper.AddCheckItem(PipingSys, CheckItem13);
                PipingHelper.AddCheckItem(PipingSys, CheckItem14);
                PipingHelper.AddCheckItem(PipingSys, CheckItem15);
                // Any tip left in the message list, whichever added item produced it, makes the
                // whole check fail.
                if (PipingSys.m_Mes.m_Tips.Count > 0)
                {
                    return false;
                }
                return true;
            });
            return PipingCheckItemTask.Result;
        }

        /// <summary>
        /// 检查制冷剂的安全性
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>
        public bool CheckSafetyOfRefrigerant(HeatWater_TranslatorPipingSys PipingSys)
        {
            // Clears the system's items and records only the refrigerant safety item. That item is
            // added only when it failed, so a passing run leaves no item behind. The result is
            // false whenever any tip is present afterwards.
            AreaMinRefrigerantHelper Helper = AreaMinRefrigerantHelper.GetInstance();
            PipingSys.CheckItemsClear();
            PipingCheckItem _Item = Helper.CheckSafetyOfRefrigerant(PipingSys);
            if (!_Item.m_IsSuccess)
            {
                PipingHelper.AddCheckItem(PipingSys, _Item);
            }
            if (PipingSys.m_Mes.m_Tips.Count > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 检查管线总长度
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>
        public PipingCheckItem CheckTotalLength(HeatWater_TranslatorPipingSys PipingSys)
        {
            // Sums the main pipe, the translator-to-water-tank pipe and the indoor total from the
            // first branch, then compares the sum with the TotalActualLength limit. For example,
            // 40 + 10 + 60 = 110 against a limit of 100 fails, while an exact match passes,
            // because the comparison is strict. Exceptions are logged and the item is returned as
            // it stood.
            PipingCheckItem _CheckItem = new PipingCheckItem();
            try
            {
                double MainPipeLength, TranslatorPipeLength, IndoorPipeLength, LimitLenght;
                MainPipeLength = PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLength.CalcValue;
                TranslatorPipeLength = PipingSys.m_OutdoorPipingSys.m_Translator.m_ToWaterTank.m_douLength.CalcValue;
                IndoorPipeLength = PipingSys.m_IndoorPipingSys.CalcTotalLengthFromFirstBranch(1);
                LimitLenght = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.TotalActualLength, true);
                _CheckItem.m_CheckType = PipingCheckItemType.TotalActualLength;
                _CheckItem.m_Limit = new Length() { CalcValue = LimitLenght };
                _CheckItem.m_Actual = new Length() { CalcValue = MainPipeLength + IndoorPipeLength + TranslatorPipeLength };
                // On failure, every pipe of both the outdoor and indoor subsystems is attached to
                // the tip, since the total cannot be traced to a single pipe.
                if (_CheckItem.m_Limit.CalcValue < _CheckItem.m_Actual.CalcValue)
                {
                    _CheckItem.m_IsSuccess = false;
                    List<BasePipe> ltPipes = new List<BasePipe>();
                    // The foreach casts each returned pipe to CuPipe, so any other pipe type would
                    // throw here and fall into the catch below.
                    foreach (CuPipe pipe in PipingSys.m_OutdoorPipingSys.GetAllPipes())
                    {
                        ltPipes.Add(pipe);
                    }
                    foreach (CuPipe pipe in PipingSys.m_IndoorPipingSys.GetAllPipes())
                    {
                        ltPipes.Add(pipe);
                    }
                    _CheckItem.AddPipingTip(MesType.Error, "P10000", ltPipes, _CheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit, _CheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                }
            }
            catch (Exception exc)
            {
                VRFHelper.Logger.Log(LogType.Error, exc);
            }
            return _CheckItem;
        }

        /// <summary>
        /// 检查 ODU 和 最远室内机的 实际 管长
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>
        public PipingCheckItem CheckODU_FarestIDU_Actual(HeatWater_TranslatorPipingSys PipingSys)
        {
            // Compares the actual length reported by CalcODUToFastestIDUActualLength with the
            // ODU_FarestIDU_Actual limit. A failing tip highlights only the main pipe. Equal
            // values pass.
            PipingCheckItem _CheckItem = new PipingCheckItem();
            List<BasePipe> ltPipes = new List<BasePipe>();
            try
            {
                double TranslatorToFarIDUActLength;
                double LimitLenght;
                Length TranslatorToFarIDUActLen = PipingSys.CalcODUToFastestIDUActualLength();

                TranslatorToFarIDUActLength = TranslatorToFarIDUActLen.CalcValue;

                LimitLenght = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.ODU_FarestIDU_Actual, true);

                ltPipes.Add(PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe);
                _CheckItem.m_CheckType = PipingCheckItemType.ODU_FarestIDU_Actual;
                _CheckItem.m_Limit = new Length() { CalcValue = LimitLenght };
                _CheckItem.m_Actual = new Length() { CalcValue = TranslatorToFarIDUActLength };
                if (LimitLenght < TranslatorToFarIDUActLength)
                {
                    _CheckItem.m_IsSuccess = false;
                    _CheckItem.AddPipingTip(MesType.Error, "P10001", ltPipes, _CheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit, _CheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                }
            }
            catch (Exception exc)
            {
                VRFHelper.Logger.Log(LogType.Error, exc);
            }
            return _CheckItem;
        }

        /// <summary>
        /// Builds an equivalent length from the main pipe, the translator-to-indoor pipe and the
        /// path from the first branch to the farthest unit. Each elbow adds 0.5 and a fixed 1 is
        /// added at the end. For example, a 20 m main pipe with 4 elbows, a 5 m translator pipe
        /// with 2 elbows and a 30 m branch path give 20 + 2 + 5 + 1 + 30 + 1 = 59 against the
        /// ODU_FarestIDU_Equival limit.
        /// </summary>
        public PipingCheckItem CheckODU_FarestIDU_Equival(HeatWater_TranslatorPipingSys PipingSys)
        {
            PipingCheckItem _CheckItem = new PipingCheckItem();
            List<BasePipe> ltPipes = new List<BasePipe>();
            try
            {
                double ODU_main_Pipe_length, ODU_main_Pipe_elbows,
                    ODU_Translator_length, ODU_Translator_elbows,
                    FirstBranch_FarIDU_length;

                Length Length = PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLength;
                ODU_main_Pipe_length = Length.CalcValue;


                // Elbows are counted as whole numbers and each one is weighted at half a length
                // unit.
                ODU_main_Pipe_elbows = (PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_iElbows) * 0.5;

                CuPipe _Translator = PipingSys.m_OutdoorPipingSys.m_Translator.m_ToIndoor;
                Length = _Translator.m_douLength;
                ODU_Translator_length = Length.CalcValue;
                ODU_Translator_elbows = (_Translator.m_iElbows) * 0.5;

                // The indoor subsystem fills ltPipes with the pipes on the farthest path, so the
                // tip highlights that path as well as the main pipe added below.
                FirstBranch_FarIDU_length = PipingSys.m_IndoorPipingSys.FirstBranchToFarestIDULength(1, ref ltPipes);

                double LimitLenght = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.ODU_FarestIDU_Equival, true);

                ltPipes.Add(PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe);
                _CheckItem.m_CheckType = PipingCheckItemType.ODU_FarestIDU_Equival;
                _CheckItem.m_Limit = new Length() { CalcValue = LimitLenght };
                _CheckItem.m_Actual = new Length() { CalcValue = ODU_main_Pipe_length + ODU_main_Pipe_elbows + ODU_Translator_length + ODU_Translator_elbows + FirstBranch_FarIDU_length + 1 };

                // This comparison repeats the sum stored in m_Actual, with the terms in a
                // different order. Any change to the formula has to be made in both places.
                if (LimitLenght < (ODU_main_Pipe_length + FirstBranch_FarIDU_length + ODU_main_Pipe_elbows + ODU_Translator_length + ODU_Translator_elbows + 1))
                {
                    _CheckItem.m_IsSuccess = false;
                    _CheckItem.AddPipingTip(MesType.Error, "P10002", ltPipes, _CheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit, _CheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                }
            }
            catch (Exception exc)
            {
                VRFHelper.Logger.Log(LogType.Error, exc);
            }
            return _CheckItem;
        }

        /// <summary>
        /// 检查 一级分歧后和最远室内机 的 实际 管长
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>
        public PipingCheckItem CheckFirstBranch_FarestIDU(HeatWater_TranslatorPipingSys PipingSys)
        {
            // Compares the length from the first branch to the farthest unit, taken with argument
            // 0, against the FirstBranch_FarestIDU limit. The pipes on that path come back in
            // ltPipes for the tip.
            PipingCheckItem _CheckItem = new PipingCheckItem();
            List<BasePipe> ltPipes = new List<BasePipe>();
            try
            {
                double LimitLenght = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.FirstBranch_FarestIDU, true);
                double FirstBranch_FarIDU_length = PipingSys.m_IndoorPipingSys.FirstBranchToFarestIDULength(0, ref ltPipes);
                _CheckItem.m_CheckType = PipingCheckItemType.FirstBranch_FarestIDU;
                _CheckItem.m_Limit = new Length() { CalcValue = LimitLenght };
                _CheckItem.m_Actual = new Length() { CalcValue = FirstBranch_FarIDU_length };
                if (LimitLenght < FirstBranch_FarIDU_length)
                {
                    _CheckItem.m_IsSuccess = false;
                    _CheckItem.AddPipingTip(MesType.Error, "P10003", ltPipes, _CheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit, _CheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                }
            }
            catch (Exception exc)
            {
                VRFHelper.Logger.Log(LogType.Error, exc);
            }
            return _CheckItem;
        }

        /// <summary>
        /// 检查室外机和最高室内机高度
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>
        public PipingCheckItem CheckODU_IDU_Above_Fall(HeatWater_TranslatorPipingSys PipingSys)
        {
            // Asks the indoor subsystem for the largest fall of an indoor unit above the outdoor
            // unit. The devices involved are collected into ltDevices and named in the P10005 tip
            // when the fall exceeds the limit.
            PipingCheckItem _CheckItem = new PipingCheckItem();
            List<BaseConnDev> ltDevices = new List<BaseConnDev>();
            try
            {
                double LimitLenght = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.ODU_IDU_Above_Fall, true);
                double ODU_IDU_Above_Fall = PipingSys.m_IndoorPipingSys.MaxFall_IDU_ODU_Above(ltDevices);
                _CheckItem.m_CheckType = PipingCheckItemType.ODU_IDU_Above_Fall;
                _CheckItem.m_Limit = new Length() { CalcValue = LimitLenght };
                _CheckItem.m_Actual = new Length() { CalcValue = ODU_IDU_Above_Fall };
                if (LimitLenght < ODU_IDU_Above_Fall)
                {
                    _CheckItem.m_IsSuccess = false;
                    _CheckItem.AddPipingTip(MesType.Error, "P10005", ltDevices, _CheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit, _CheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                }
            }
            catch (Exception exc)
            {
                VRFHelper.Logger.Log(LogType.Error, exc);
            }
            return _CheckItem;
        }

        /// <summary>
        /// 检查室外机和最低室内机高度
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>
        public PipingCheckItem CheckODU_IDU_Below_Fall(HeatWater_TranslatorPipingSys PipingSys)
        {
            // Same pattern as the above-fall check, but the value is the largest fall of a unit
            // below the outdoor unit.
            PipingCheckItem _CheckItem = new PipingCheckItem();
            List<BaseConnDev> ltDevices = new List<BaseConnDev>();
            try
            {
                double LimitLenght = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.ODU_IDU_Below_Fall, true);
                double ODU_IDU_Below_Fall = PipingSys.m_IndoorPipingSys.MaxFall_IDU_ODU_Below(ltDevices);
                // The below fall can come back negative, so its magnitude is compared. For
                // example, -12 becomes 12 and fails against a limit of 10.
                ODU_IDU_Below_Fall = Math.Abs(ODU_IDU_Below_Fall);
                _CheckItem.m_CheckType = PipingCheckItemType.ODU_IDU_Below_Fall;
                _CheckItem.m_Limit = new Length() { CalcValue = LimitLenght };
                _CheckItem.m_Actual = new Length() { CalcValue = ODU_IDU_Below_Fall };
                if (LimitLenght < ODU_IDU_Below_Fall)
                {
                    _CheckItem.m_IsSuccess = false;
                    _CheckItem.AddPipingTip(MesType.Error, "P10006", ltDevices, _CheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit, _CheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                }
            }
            catch (Exception exc)
            {
                VRFHelper.Logger.Log(LogType.Error, exc);
            }
            return _CheckItem;
        }

        /// <summary>
        /// 检查室内机之间落差高度
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>
        public PipingCheckItem CheckIDUs_Fall(HeatWater_TranslatorPipingSys PipingSys)
        {
            // Produces one item for the largest fall between indoor units, plus one item per
            // indoor unit for its height difference to the translator. It returns the item with
            // the largest actual value. Every item uses the same IDUs_Fall limit and type. When
            // the exception handler stops the loop early, only the items built so far take part in
            // the choice.
            List<PipingCheckItem> ltPipingCheckItems = new List<PipingCheckItem>();
            List<BaseConnDev> ltDevices = new List<BaseConnDev>();
            try
            {
                double LimitLenght = CheckHelper.GetPipingLimitValue(PipingSys.m_OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.IDUs_Fall, true);

                double IDU_IDU_Fall = PipingSys.m_IndoorPipingSys.MaxFall_IDUs(ltDevices);

                PipingCheckItem _CheckItem = new PipingCheckItem();
                _CheckItem.m_CheckType = PipingCheckItemType.IDUs_Fall;
                _CheckItem.m_Limit = new Length() { CalcValue = LimitLenght };
                _CheckItem.m_Actual = new Length() { CalcValue = IDU_IDU_Fall };
                if (LimitLenght < IDU_IDU_Fall)
                {
                    _CheckItem.m_IsSuccess = false;
                    _CheckItem.AddPipingTip(MesType.Error, "P10007", ltDevices, _CheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit, _CheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                }
                ltPipingCheckItems.Add(_CheckItem);

                for (int i = 0; i < PipingSys.m_IndoorPipingSys.m_obIDU.Count; i++)
                {
                    P_IDU idu = PipingSys.m_IndoorPipingSys.m_obIDU[i];
                    // The difference is between the translator's fall to the ODU and the unit's
                    // fall to the ODU. For example, a translator at 3 and a unit at -5 give |3 -
                    // (-5)| = 8.
                    double UDU_IDU_Fall = Math.Abs(PipingSys.m_OutdoorPipingSys.m_Translator.m_Translator.m_FallToODU.CalcValue - idu.m_IDU.m_IDUDgnContext.m_douFailToODU.CalcValue);

                    _CheckItem = new PipingCheckItem();
                    _CheckItem.m_CheckType = PipingCheckItemType.IDUs_Fall;
                    _CheckItem.m_Limit = new Length() { CalcValue = LimitLenght };
                    _CheckItem.m_Actual = new Length() { CalcValue = UDU_IDU_Fall };
                    if (LimitLenght < UDU_IDU_Fall)
                    {
                        _CheckItem.m_IsSuccess = false;

                        // On failure the unit and the translator are appended to ltDevices, the
                        // list the first item also used. Each later tip receives that list as it
                        // stands at that point.
                        ltDevices.Add(idu);
                        ltDevices.Add(PipingSys.m_OutdoorPipingSys.m_Translator);
                        _CheckItem.AddPipingTip(MesType.Error, "P10017", ltDevices, _CheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit, _CheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                    }
                    ltPipingCheckItems.Add(_CheckItem);
                }
            }
            catch (Exception exc)
            {
                VRFHelper.Logger.Log(LogType.Error, exc);
            }
            // This is reached only when an exception was thrown before the first item was added. A
            // fresh item is returned so callers always receive a non-null result.
            if (ltPipingCheckItems.Count == 0)
            {
                return new PipingCheckItem();
            }
            // The choice compares UI values after converting them to text and back. FirstOrDefault
            // keeps the earliest item among equal maxima, so the unit-to-unit item wins a tie
            // because it was added first.
            double MaxActualHeight = ltPipingCheckItems.Max(item => Convert.ToDouble(item.m_Actual.UIValue.ToString()));
            PipingCheckItem MaxIndoorToIndoorFall = ltPipingCheckItems.FirstOrDefault(item => Convert.ToDouble(item.m_Actual.UIValue.ToString()) == MaxActualHeight);
            return MaxIndoorToIndoorFall;
        }

        /// <summary>
        /// 检查室外机到凝水器的管长
        /// </summary>
        /// <param name="OutdoorPipingSys"></param>
        /// <returns></returns>
        public PipingCheckItem CheckLengthODU_Translator(HW_TranslatorOutdoorPipingSys OutdoorPipingSys)
        {
            // Checks the outdoor-unit-to-translator length against the Translator_ODU limit.
            // GetLengthODU_Translator fills ltBasePipes with the pipes that the tip will
            // highlight.
            List<BasePipe> ltBasePipes = new List<BasePipe>();
            PipingCheckItem _CheckItem = new PipingCheckItem();
            try
            {
                double LimitLenght = CheckHelper.GetPipingLimitValue(OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.Translator_ODU, true);
                double _CalcResult = OutdoorPipingSys.GetLengthODU_Translator(ltBasePipes);
                _CheckItem.m_CheckType = PipingCheckItemType.Translator_ODU;
                _CheckItem.m_Limit = new Length() { CalcValue = LimitLenght };
                _CheckItem.m_Actual = new Length() { CalcValue = _CalcResult };
                if (LimitLenght < _CalcResult)
                {
                    _CheckItem.m_IsSuccess = false;
                    _CheckItem.AddPipingTip(MesType.Error, "P10018", ltBasePipes, _CheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit, _CheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                }
            }
            catch (Exception exc)
            {
                VRFHelper.Logger.Log(LogType.Error, exc);
            }
            return _CheckItem;
        }

        /// <summary>
        /// 检查室外机到凝水器 高差
        /// </summary>
        /// <param name="OutdoorPipingSys"></param>
        /// <returns></returns>
        public PipingCheckItem CheckTranslator_ODU_Fall(HW_TranslatorOutdoorPipingSys OutdoorPipingSys)
        {
            // Checks the height difference between the outdoor unit and the translator against
            // Translator_ODU_Fall. Despite its name, the list collects devices (BaseConnDev), not
            // pipes.
            List<BaseConnDev> ltBasePipes = new List<BaseConnDev>();
            PipingCheckItem _CheckItem = new PipingCheckItem();
            try
            {
                double LimitLenght = CheckHelper.GetPipingLimitValue(OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.Translator_ODU_Fall, true);
                double _CalcResult = OutdoorPipingSys.GetFallODU_Translator(ltBasePipes);
                _CheckItem.m_CheckType = PipingCheckItemType.Translator_ODU_Fall;
                _CheckItem.m_Limit = new Length() { CalcValue = LimitLenght };
                _CheckItem.m_Actual = new Length() { CalcValue = _CalcResult };
                if (LimitLenght < _CalcResult)
                {
                    _CheckItem.m_IsSuccess = false;
                    _CheckItem.AddPipingTip(MesType.Error, "P10019", ltBasePipes, _CheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit, _CheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                }
            }
            catch (Exception exc)
            {
                VRFHelper.Logger.Log(LogType.Error, exc);
            }
            return _CheckItem;
        }

        /// <summary>
        /// 检查凝水器和储水罐 高差
        /// </summary>
        /// <param name="OutdoorPipingSys"></param>
        /// <returns></returns>
        public PipingCheckItem CheckTranslator_WaterTank_Fall(HW_TranslatorOutdoorPipingSys OutdoorPipingSys)
        {
            // Checks the height difference between the translator and the water tank against
            // Translator_WaterTank_Fall. The devices found by the outdoor subsystem go into the
            // tip when the limit is exceeded.
            List<BaseConnDev> ltBasePipes = new List<BaseConnDev>();
            PipingCheckItem _CheckItem = new PipingCheckItem();
            try
            {
                double LimitLenght = CheckHelper.GetPipingLimitValue(OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.Translator_WaterTank_Fall, true);
                double _CalcResult = OutdoorPipingSys.GetFallTranslator_WaterTank(ltBasePipes);
                _CheckItem.m_CheckType = PipingCheckItemType.Translator_WaterTank_Fall;
                _CheckItem.m_Limit = new Length() { CalcValue = LimitLenght };
                _CheckItem.m_Actual = new Length() { CalcValue = _CalcResult };
                if (LimitLenght < _CalcResult)
                {
                    _CheckItem.m_IsSuccess = false;
                    _CheckItem.AddPipingTip(MesType.Error, "P10020", ltBasePipes, _CheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit, _CheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                }
            }
            catch (Exception exc)
            {
                VRFHelper.Logger.Log(LogType.Error, exc);
            }
            return _CheckItem;
        }

        /// <summary>
        /// 检查凝水器和储水罐管长
        /// </summary>
        /// <param name="OutdoorPipingSys"></param>
        /// <returns></returns>
        public PipingCheckItem CheckLengthTranslator_WaterTank(HW_TranslatorOutdoorPipingSys OutdoorPipingSys)
        {
            // Checks the translator-to-water-tank pipe length against Translator_WaterTank. The
            // pipes filled in by the outdoor subsystem are attached on failure.
            List<BasePipe> ltBasePipes = new List<BasePipe>();
            PipingCheckItem _CheckItem = new PipingCheckItem();
            try
            {
                double LimitLenght = CheckHelper.GetPipingLimitValue(OutdoorPipingSys.m_PipingSysType, PipingCheckItemType.Translator_WaterTank, true);
                double _CalcResult = OutdoorPipingSys.GetLengthTranslator_WaterTank(ltBasePipes);
                _CheckItem.m_CheckType = PipingCheckItemType.Translator_WaterTank;
                _CheckItem.m_Limit = new Length() { CalcValue = LimitLenght };
                _CheckItem.m_Actual = new Length() { CalcValue = _CalcResult };
                if (LimitLenght < _CalcResult)
                {
                    _CheckItem.m_IsSuccess = false;
                    _CheckItem.AddPipingTip(MesType.Error, "P10021", ltBasePipes, _CheckItem.m_Limit.UIValue, UnitsSetting.LengthUnit, _CheckItem.m_Actual.UIValue, UnitsSetting.LengthUnit);
                }
            }
            catch (Exception exc)
            {
                VRFHelper.Logger.Log(LogType.Error, exc);
            }
            return _CheckItem;
        }

        /// <summary>
        /// 校验 IDU连接管的总长度 过长，检查IDU落差
        /// </summary>
        /// <returns></returns>
        public PipingCheckItem Check_IDULength_Over_IDUFall(HeatWater_TranslatorPipingSys PipingSys)
        {
            // Fails when the pipe length up to an indoor unit is shorter than the absolute value
            // of that unit's fall to the ODU. The length is the main pipe plus the
            // translator-to-indoor pipe plus the unit's branch path. No limit value is looked up.
            // Only the first failing unit produces a tip.
            PipingCheckItem _CheckItem = new PipingCheckItem();
            try
            {
                double TranslatorAndIndoorPipeLength = PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_douLength.CalcValue;
                double indoorPipelegth = PipingSys.m_OutdoorPipingSys.m_Translator.m_ToIndoor.m_douLength.CalcValue;
                Dictionary<P_IDU, List<object>> Dic_IndoorToLength = new Dictionary<P_IDU, List<object>>();
                PipingSys.m_IndoorPipingSys.GetFirstBranchToAllIDUTotalLength(Dic_IndoorToLength);
                // With no branch paths and exactly one unit, that unit hangs directly off the
                // translator. Only the two outdoor pipes count. For example, 5 + 3 = 8 against a
                // fall of -10, whose magnitude is 10, fails with P10042.
                if (Dic_IndoorToLength.Count == 0 && PipingSys.m_IndoorPipingSys.m_SysIDU.Count == 1)
                {
                    List<BasePipe> ltPipes = new List<BasePipe>();
                    double totalpipelen = TranslatorAndIndoorPipeLength + indoorPipelegth;
                    if (totalpipelen < Math.Abs(PipingSys.m_IndoorPipingSys.m_SysIDU[0].m_IDUDgnContext.m_douFailToODU.CalcValue))
                    {
                        _CheckItem.m_IsSuccess = false;
                        ltPipes.Add(PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe);
                        ltPipes.Add(PipingSys.m_OutdoorPipingSys.m_Translator.m_ToIndoor);
                        _CheckItem.AddPipingTip(MesType.Error, "P10042", ltPipes, PipingSys.m_IndoorPipingSys.m_SysIDU[0].m_IDUName, new Length() { CalcValue = totalpipelen }.UIValue, Math.Abs(PipingSys.m_IndoorPipingSys.m_SysIDU[0].m_IDUDgnContext.m_douFailToODU.UIValue), UnitsSetting.LengthUnit);
                    }
                }
                else
                {
                    // If the dictionary is empty and the unit count is not one, this loop does
                    // nothing and the item stays as created.
                    foreach (var item in Dic_IndoorToLength)
                    {
                        List<BasePipe> ltPipes = new List<BasePipe>();
                        // Each unit gets a fresh pipe list. CalcPipeLength fills it with the
                        // unit's branch pipes, and the two outdoor pipes are appended only when
                        // the unit fails.
                        double total_pipe_len = CalcPipeLength(ltPipes, item.Value, TranslatorAndIndoorPipeLength + indoorPipelegth);
                        if (total_pipe_len < Math.Abs(item.Key.m_IDU.m_IDUDgnContext.m_douFailToODU.CalcValue))
                        {
                            _CheckItem.m_IsSuccess = false;
                            ltPipes.Add(PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe);
                            ltPipes.Add(PipingSys.m_OutdoorPipingSys.m_Translator.m_ToIndoor);

                            _CheckItem.AddPipingTip(MesType.Error, "P10042", ltPipes, item.Key.m_IDU.m_IDUName, new Length() { CalcValue = total_pipe_len }.UIValue, Math.Abs(item.Key.m_IDU.m_IDUDgnContext.m_douFailToODU.UIValue), UnitsSetting.LengthUnit);
                            // Stops after the first failing unit, so at most one P10042 tip is
                            // added even when several units fail.
                            break;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                VRFHelper.Logger.Log(LogType.Error, exc);
            }
            return _CheckItem;
        }

        /// <summary>
        /// Adds to mainPipeLength the length of every BasePipe in pipeList, skips other objects
        /// such as devices, and appends each counted pipe to the caller's ltPipes. For example, a
        /// base of 8 and the list [4 m pipe, branch, 6 m pipe] give 18.
        /// </summary>
        double CalcPipeLength(List<BasePipe> ltPipes, List<object> pipeList, double mainPipeLength)
        {
            double indoor_pipe_lengths = mainPipeLength;

            foreach (object pipeItem in pipeList)
            {
                if (pipeItem is BasePipe)
                {
                    BasePipe Pipe = pipeItem as BasePipe;
                    indoor_pipe_lengths += Pipe.m_douLength.CalcValue;
                    ltPipes.Add(Pipe);
                }
            }
            return indoor_pipe_lengths;
        }
        #endregion

        #region Piping数据校验
        /// <summary>
        /// Entry point for the recursive length-entry check. It starts at the outdoor main pipe and
        /// returns false if any pipe on the walked path has a length of exactly zero.
        /// </summary>
        public static bool CheckHWPipingLengthIsInputed(HeatWater_TranslatorPipingSys PipingSys)
        {
            bool Result = true;
            Result=CheckHWPipingLengthIsInputed(PipingSys.m_OutdoorPipingSys.m_MainPipe);
            return Result;
        }

        /// <summary>
        /// 热水的室内部分数据校验
        /// </summary>
        /// <param name="Sysindoor"></param>
        /// <returns></returns>
        public static bool CheckHWPipingIndoorIsInputed(HP_IndoorPipingSys Sysindoor)
        {
            // Flags both outlet pipes of every BranchY or BranchA whose length is zero or
            // negative, and sets m_IsShowError on each one. It loops over all branches without
            // stopping, so every bad pipe is marked in one pass. Branches of other types are
            // ignored.
            bool Result = true;
            foreach (BaseBranch item in Sysindoor.m_obBranch)
            {
                switch (item.m_DevType)
                {
                    case Enum.DevType.BranchY:
                    case Enum.DevType.BranchA:
                        // BranchA is handled through the BranchY cast as well. Its outlet pipes
                        // must therefore be reachable as BranchY members.
                        BranchY fbranch = item as BranchY;
                        if (fbranch.m_Pipe1.m_douLength.CalcValue <= 0)
                        {
                            Result = false;
                            fbranch.m_Pipe1.m_IsShowError = true;
                        }
                        if (fbranch.m_Pipe2.m_douLength.CalcValue <= 0)
                        {
                            Result = false;
                            fbranch.m_Pipe2.m_IsShowError = true;
                        }
                        break;
                }
            }
            return Result;
        }

        /// <summary>
        /// 热水室外数据校验
        /// </summary>
        /// <param name="OutPpiping"></param>
        /// <returns></returns>
        public static bool CheckHWPipingoutdoorIsInputed(HW_TranslatorOutdoorPipingSys OutPpiping)
        {
            // Checks the main pipe and, when one follows it, the translator's two outgoing pipes,
            // flagging any that are exactly zero. The next device is cast with as, so it must be a
            // P_Translator; anything else gives a null trans and an exception on the next line.
            bool Result = true;
            
            if (OutPpiping.m_MainPipe.m_Pipe.m_douLength.CalcValue == 0)
            {
                Result = false;
                OutPpiping.m_MainPipe.m_Pipe.m_IsShowError = true;
            }
            if (OutPpiping.m_MainPipe.m_Pipe.m_NextDev != null)
            {
                P_Translator trans = OutPpiping.m_MainPipe.m_Pipe.m_NextDev as P_Translator;
                if(trans.m_ToWaterTank.m_douLength.CalcValue == 0)
                {
                    Result = false;
                    trans.m_ToWaterTank.m_IsShowError = true;
                }
                if(trans.m_ToIndoor.m_douLength.CalcValue == 0)
                {
                    Result = false;
                    trans.m_ToIndoor.m_IsShowError = true;
                }
            }
            return Result; ;
        }

        /// <summary>
        /// 递归循环检查
        /// </summary>
        /// <param name="Dev"></param>
        /// <returns></returns>
        static bool CheckHWPipingLengthIsInputed(BaseConnDev Dev)
        {
            // Walks downstream from Dev and flags every pipe whose length is exactly zero, unlike
            // the indoor check, which also flags negative lengths. Dev must not be null, because
            // its type is read first. Only BranchY splits the walk; BranchA and all other unlisted
            // types end the walk at that device.
            bool Result = true;
            switch (Dev.m_DevType)
            {
                case Enum.DevType.MainPipe:
                    P_MainPipe mainPipe = Dev as P_MainPipe;
                    if (mainPipe.m_Pipe.m_douLength.CalcValue == 0)
                    {
                        Result = false;
                        mainPipe.m_Pipe.m_IsShowError = true;
                    }
                    // The recursive call is placed before && Result so it always runs, and zero
                    // pipes further down are still flagged after a failure here.
                    Result = CheckHWPipingLengthIsInputed(mainPipe.m_Pipe.m_NextDev) && Result;
                    break;
                
                case Enum.DevType.BranchY:
                    BranchY branch = Dev as BranchY;
                    if (branch.m_Pipe1.m_douLength.CalcValue == 0)
                    {
                        Result = false;
                        branch.m_Pipe1.m_IsShowError = true;
                    }

                    if (branch.m_Pipe2.m_douLength.CalcValue == 0)
                    {
                        Result = false;
                        branch.m_Pipe2.m_IsShowError = true;
                    }
                    Result = CheckHWPipingLengthIsInputed(branch.m_Pipe1.m_NextDev) && Result;
                    Result = CheckHWPipingLengthIsInputed(branch.m_Pipe2.m_NextDev) && Result;
                    break;
                case Enum.DevType.Translator:
                    P_Translator trans = Dev as P_Translator;
                    if(trans.m_ToWaterTank.m_douLength.CalcValue == 0)
                    {
                        Result = false;
                        trans.m_ToWaterTank.m_IsShowError = true;
                    }
                    if(trans.m_ToIndoor.m_douLength.CalcValue == 0)
                    {
                        Result = false;
                        trans.m_ToIndoor.m_IsShowError = true;
                    }
                    // Only the indoor side is followed. The water-tank pipe is checked but not
                    // walked past.
                    Result = CheckHWPipingLengthIsInputed(trans.m_ToIndoor.m_NextDev) && Result;
                    break;
                case Enum.DevType.SanTong:
                    SanTong santong = Dev as SanTong;
                    // The two water pipes are checked, but the walk does not continue past this
                    // device.
                    if(santong.m_WaterPipe1.m_douLength.CalcValue == 0)
                    {
                        Result = false;
                        santong.m_WaterPipe1.m_IsShowError = true;
                    }
                    if(santong.m_WaterPipe2.m_douLength.CalcValue == 0)
                    {
                        Result = false;
                        santong.m_WaterPipe2.m_IsShowError = true;
                    }
                    break;
                default:
                    break;
            }
            return Result;
        }

        

        /// <summary>
        /// 检查所有室内机连接完成的情况
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>
        public static bool CheckPipingConnectionComplated(HeatWater_TranslatorPipingSys PipingSys)
        {
            // Treats the system as incomplete when the translator's indoor pipe ends at an XDev,
            // or when the indoor connection check fails. Both conditions are always evaluated. The
            // main pipe's next device must be a P_Translator, or trans is null.
            bool res = true;
            P_Translator trans = PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe.m_NextDev as P_Translator;
            if(trans.m_ToIndoor.m_NextDev is XDev)
            {
                res = false;
            }
            if(!CheckIdrPipingConnection(PipingSys.m_IndoorPipingSys))
            {
                res = false;
            }
            return res;
        }

        /// <summary>
        /// 检查室内机连接情况
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>
        public static bool CheckIdrPipingConnection(HP_IndoorPipingSys PipingSys)
        {
            // True only when every indoor unit is connected and the branch-usage check passes. The
            // && skips the branch check when a unit is unconnected.
            bool Result = false;
            if (PipingHelper.IsAllIndoorUnitConnected(PipingSys) && HP_PipingCheckHelper.IsBranchhUsedSatify(PipingSys))
            {
                Result = true;
            }
            return Result;
        }
        #endregion

        #region 校验分歧阀系列
        /// <summary>
        ///  检查分歧阀系统
        /// </summary>
        /// <param name="PipingSys"></param>
        /// <returns></returns>
        public bool CheckBranchAndVariable(HeatWater_TranslatorPipingSys PipingSys)
        {
            // The item is added whether it passed or failed, and its success flag becomes the
            // return value.
            PipingCheckItem _Item = CheckBranchAndVariableFinish(PipingSys);
            PipingHelper.AddCheckItem(PipingSys, _Item);
            return _Item.m_IsSuccess;
        }

        /// <summary>
        /// 室外机作为起点寻找所有分歧器
        /// </summary>
        /// <param name="PipingSys"></param>
        public PipingCheckItem CheckBranchAndVariableFinish(HeatWater_TranslatorPipingSys PipingSys)
        {
            // First checks a branch sitting upstream of the main pipe, if there is one. If that
            // still succeeds, it walks downstream from the main pipe, and the downstream result
            // replaces the upstream one. A missing next device or a failed cast throws, and the
            // exception is logged here, returning the item as it stood.
            PipingCheckItem _Item = new PipingCheckItem();
            List<BasePipe> ltPipes = new List<BasePipe>();
            try
            {
                
                if (PipingSys.m_OutdoorPipingSys.m_MainPipe.m_UpstreamDev is BaseBranch)
                {
                    BaseBranch Branch = PipingSys.m_OutdoorPipingSys.m_MainPipe.m_UpstreamDev as BaseBranch;
                    _Item = BranchPipeCheck(Branch);
                }
                if (_Item.m_IsSuccess)
                {
                    _Item = BranchTotalPipeCheck(PipingSys.m_OutdoorPipingSys.m_MainPipe.m_Pipe);
                }
            }
            catch (Exception exc)
            {
                VRFHelper.Logger.Log(LogType.Error, exc);
            }
            return _Item;
           
        }

        /// <summary>
        /// 循环校验
        /// </summary>
        /// <param name="Pipe"></param>
        private PipingCheckItem BranchTotalPipeCheck(CuPipe Pipe)
        {
            // Looks at the device at the end of Pipe. A translator passes the walk on to its
            // indoor pipe. A Y or A branch must have its total-side interface match the incoming
            // pipe before its outlets are checked. Every other device type ends the walk with a
            // fresh item. Together with BranchPipeCheck this recursion stops at the first
            // mismatch.
            DBPipingBranchHelper BranchData = DBPipingBranchHelper.GetInstance();
            PipingCheckItem _Item = new PipingCheckItem();
            List<BasePipe> ltPipe = new List<BasePipe>();

            switch (Pipe.m_NextDev.m_DevType)
            {
                case DevType.Translator:
                    {
                        P_Translator trans = Pipe.m_NextDev as P_Translator;
                        _Item = BranchTotalPipeCheck(trans.m_ToIndoor);
                        break;
                    }
                case DevType.BranchY:
                case DevType.BranchA:
                    {
                        BaseBranch Branch = Pipe.m_NextDev as BaseBranch;
                        // The diameters are fetched before the match test and are used only to
                        // fill the text of the P30001 tip.
                        BranchDiameter Diameter = BranchData.GetBranchDiameter(Branch.m_strModel);
                        if (!CheckBranchDiaAndVariableIsMatch(Branch.m_branchTotal, Pipe))
                        {
                            ltPipe.Add(Pipe);
                            _Item.m_IsSuccess = false;
                            _Item.AddPipingTip(MesType.Error, "P30001",
                                ltPipe,
                                Branch.m_DevName, Pipe.m_DevName, Branch.m_DevName, Pipe.m_DevName, Diameter.BranchTotal.String_Gas_Low, Diameter.BranchTotal.String_Gas_High, Diameter.BranchTotal.String_Liquid);
                        }
                        else
                        {
                            _Item = BranchPipeCheck(Branch);
                        }
                    } break;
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
                case DevType.GeneratorBranch:
                    break;
                default:
                    break;
            }
            return _Item;
        }
        /// <summary>
        /// 检查分歧器带有的管径接口是否和管道编号的管径相对应，分歧器的管道是否在下一级经过分歧器
        /// </summary>
        /// <param name="Branch"></param>
        private PipingCheckItem BranchPipeCheck(BaseBranch Branch)
        {
            // For a Y or A branch, checks the W-side interface against Pipe1 and walks past it,
            // then checks the Z side against Pipe2 only if everything down the Pipe1 side passed.
            // Other branch types return a fresh item. The Pipe2 result replaces the Pipe1 result.
            DBPipingBranchHelper BranchData = DBPipingBranchHelper.GetInstance();
            BranchDiameter Diameter = BranchData.GetBranchDiameter(Branch.m_strModel);
            PipingCheckItem _Item = new PipingCheckItem();
            List<BasePipe> ltPipe = new List<BasePipe>();
            switch (Branch.m_DevType)
            {
                case DevType.BranchY:
                case DevType.BranchA:
                    {
                        BranchY YBranch = Branch as BranchY;
                        if (!CheckBranchDiaAndVariableIsMatch(YBranch.m_Branch_W, YBranch.m_Pipe1))
                        {
                            ltPipe.Add(YBranch.m_Pipe1);
                            _Item.m_IsSuccess = false;
                            _Item.AddPipingTip(MesType.Error, "P30001",
                                ltPipe,
                                YBranch.m_DevName, YBranch.m_Pipe1.m_DevName, YBranch.m_DevName, YBranch.m_Pipe1.m_DevName, Diameter.Branch_W.String_Gas_Low, Diameter.Branch_W.String_Gas_High, Diameter.Branch_W.String_Liquid);
                        }
                        else
                        {
                            _Item = BranchTotalPipeCheck(YBranch.m_Pipe1);
                        }
                        // A failure anywhere below Pipe1 skips the whole Z side, so only one
                        // mismatch is reported per walk.
                        if (_Item.m_IsSuccess)
                        {
                            if (!CheckBranchDiaAndVariableIsMatch(YBranch.m_Branch_Z, YBranch.m_Pipe2))
                            {
                                ltPipe.Add(YBranch.m_Pipe2);
                                _Item.m_IsSuccess = false;
                                _Item.AddPipingTip(MesType.Error, "P30001",
                                    ltPipe,
                                    YBranch.m_DevName, YBranch.m_Pipe2.m_DevName, YBranch.m_DevName, YBranch.m_Pipe2.m_DevName, Diameter.Branch_Z.String_Gas_Low, Diameter.Branch_Z.String_Gas_High, Diameter.Branch_Z.String_Liquid);
                            }
                            else
                            {
                                _Item = BranchTotalPipeCheck(YBranch.m_Pipe2);
                            }
                        }
                    } break;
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
            return _Item;
        }
        #endregion

        #region 校验管径
        /// <summary>
        /// 先校验传入管道的リキッド管径，再校验ガス管径低压，再校验ガス管径高压
        /// 分歧器的管径和管道编号对应的管径要一致
        /// </summary>
        /// <param name="Branch"></param>
        /// <param name="Pipe"></param>
        /// <returns></returns>
        private bool CheckBranchDiaAndVariableIsMatch(BranchPipe Branch, CuPipe Pipe)
        {
            // When the calculation setting's m_DiaSet is NS_RE, diameter matching is skipped and
            // every pair passes.
            if (ProjectContainerHelpr.GetInstance().GetCalcSetting().m_DiaSet == RE_Set.NS_RE)
            {
                return true;
            }
            // Each of liquid, low-pressure gas and high-pressure gas passes when the branch
            // interface and the pipe have equal sizes. When they differ, the size pair must match
            // the branch's variable pipe for that line. For example, interface 12.7 with pipe 9.52
            // passes only if that variable pipe's BranchSide is 12.7 and its PipeSide is 9.52.
            bool Result_L = true;
            bool Result_GL = true;
            bool Result_GH = true;
            if (Branch.m_Pipe.m_douLiquid.Value != Pipe.m_douLiquid.Value)
            {
                Result_L = CheckVariableIsMatch(Branch.m_varPipe_L, Branch.m_Pipe.m_douLiquid, Pipe.m_douLiquid);
            }
            if (Branch.m_Pipe.m_douGaseLow.Value != Pipe.m_douGaseLow.Value)
            {
                Result_GL = CheckVariableIsMatch(Branch.m_varPipe_GL, Branch.m_Pipe.m_douGaseLow, Pipe.m_douGaseLow);
            }

            if (Branch.m_Pipe.m_douGaseHigh.Value != Pipe.m_douGaseHigh.Value)
            {
                Result_GH = CheckVariableIsMatch(Branch.m_varPipe_GH, Branch.m_Pipe.m_douGaseHigh, Pipe.m_douGaseHigh);
            }
            return Result_L && Result_GL && Result_GH;
        }
        /// <summary>
        /// 判断母管转子管的变通对应的管径是否和传入的管径一致
        /// </summary>
        /// <param name="VarPipe"></param>
        /// <param name="branch"></param>
        /// <param name="pipe"></param>
        /// <returns></returns>
        private bool CheckVariableIsMatch(VariablePipe VarPipe, PipeDimension branch, PipeDimension pipe)
        {
            // Both sides must be exactly equal; the comparison uses == on Value, with no
            // tolerance.
            return VarPipe.BranchSide.Value == branch.Value && VarPipe.PipeSide.Value == pipe.Value;
        }
        #endregion

        public List<VRFProject.Report.IndoorUnitPipingInformation> GetIndoorUnitPipingInformation(HeatWater_TranslatorPipingSys PipingSys)
        {
            // Builds one report row per indoor unit, keyed by its GUID. A repeated GUID overwrites
            // the earlier row rather than adding a second one. The lengths come from the system's
            // calculators and are converted to UI values.
            Dictionary<Guid, VRFProject.Report.IndoorUnitPipingInformation> Result = new Dictionary<Guid, VRFProject.Report.IndoorUnitPipingInformation>();
            foreach (var item in PipingSys.m_IndoorPipingSys.m_SysIDU)
            {
                Result[item.m_GuidSelf] = new VRFProject.Report.IndoorUnitPipingInformation();
                Result[item.m_GuidSelf].IDU_Guid = item.m_GuidSelf;
                Result[item.m_GuidSelf].m_Name = item.m_IDUName;
                Result[item.m_GuidSelf].m_Model = item.m_IDUInfo.m_strModelCustomer;
                Result[item.m_GuidSelf].m_ActLengthFromFirstODU = PipingSys.CalcIDUToODUActualLength(item).UIValue;
                Result[item.m_GuidSelf].m_EqtLengthFromFirstODU = PipingSys.CalcIDUToODUEquiveLength(item).UIValue;
                Result[item.m_GuidSelf].m_ActLengthFromFirstBranch = PipingSys.CalcIDUToFirstBranchActualLength(item).UIValue;
                Result[item.m_GuidSelf].m_EqtLengthFromFirstBranch = PipingSys.CalcIDUToFirstBranchEquiveLength(item).UIValue;
                Result[item.m_GuidSelf].m_ActLengthFromNearestBranch = PipingSys.CalcIDUToNearestBranchActualLength(item).UIValue;
                Result[item.m_GuidSelf].m_EqtLengthFromNearestBranch = PipingSys.CalcIDUToNearestBranchEquiveLength(item).UIValue;
                // A negative fall to the ODU is shown in the upper-than-ODU column and a "/" goes
                // in the other. Zero or positive values go to the lower column. For example, -3
                // fills the upper column, and 0 fills the lower one.
                if (item.m_IDUDgnContext.m_douFailToODU.CalcValue < 0)
                {
                    Result[item.m_GuidSelf].m_UpperThanODU = item.m_IDUDgnContext.m_douFailToODU.UIValue.ToString();
                    Result[item.m_GuidSelf].m_LowerThanODU = "/";
                }
                else
                {
                    Result[item.m_GuidSelf].m_UpperThanODU = "/";
                    Result[item.m_GuidSelf].m_LowerThanODU = item.m_IDUDgnContext.m_douFailToODU.UIValue.ToString();
                }
                
            }
            return Result.Values.ToList();
        }

    }
    
}
