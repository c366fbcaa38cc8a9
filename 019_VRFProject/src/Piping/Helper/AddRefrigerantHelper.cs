/*
 * Computes the extra refrigerant charge to add to an outdoor-unit system from its refrigerant
 * type, series, basic units, indoor units and copper pipes. A public entry point picks a formula
 * by refrigerant, series and sometimes generation. That formula adds up partial terms named A to
 * E, each built from a private helper. Terms come either from the pipe list (length times a
 * per-diameter rate looked up through DBPipingRefrigerantHelper) or from counts of indoor units
 * and outdoor capacity. Every helper reads the static DBHelper, which GetInstance assigns, so the
 * object must come from GetInstance before any calculation runs.
 */
namespace VRFProject.Piping.Helper
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using VRFDataBase;
    using VRFModel;
    using VRFModel.Enum;
    using VRFModel.Piping;
    using VRFCommon.Units;
    using VRFCommon.Units.Enum;
    using VRFModel.OutdoorUnit;
    using VRFModel.IndoorUnit;
    using VRFProject.Piping.PipingComponent;
    using VRFProject.IndoorUnit;
    using VRFCommon;

    /// <summary>
    /// Process-wide singleton whose methods hold no per-call state; all lookup tables are reached
    /// through the shared static DBHelper.
    /// </summary>
    [Serializable]
    public class AddRefrigerantHelper
    {
        /// <summary>
        /// Lock object guarding the lazy creation in GetInstance, so two threads cannot build two
        /// instances or assign DBHelper twice.
        /// </summary>
        static object Singleton_Lock = new object(); 
        /// <summary>
        /// Database lookup helper shared by every calculation; it is assigned only when the
        /// singleton is first built (and again in Umatch_CalcRefrigerant if still null).
        /// </summary>
        static DBPipingRefrigerantHelper DBHelper; 

         
        /// <summary>
        /// The single instance; stays null until GetInstance is first called.
        /// </summary>
        static AddRefrigerantHelper Instance = null;
        private AddRefrigerantHelper()
        {

        }

        /// <summary>
        /// Returns the shared instance, creating it and fetching DBHelper on the first call;
        /// because the constructor is private, this is the only way to obtain an instance, so
        /// DBHelper is set before any instance method runs.
        /// </summary>
        public static AddRefrigerantHelper GetInstance() 
        {
            // The null check and both assignments happen under the lock, so the instance and
            // DBHelper are set together.
            lock (Singleton_Lock)
            {
                if (Instance == null)
                {
                    Instance = new AddRefrigerantHelper();
                    // DBHelper is fetched in the same step as the instance because every
                    // calculation method dereferences it.
                    DBHelper = DBPipingRefrigerantHelper.GetInstance(); 
                }
            }
            return Instance;
        }

        #region 计算需补充的氟利昂重量

        /// <summary>
        /// 制冷热回收机组补充氟利昂
        /// </summary>
        /// <param name="SysODU"></param>
        /// <param name="ltIDU"></param>
        /// <param name="ltPipes"></param>
        /// <returns></returns>
        public Weight HP_HR_CalcRefrigerant(BaseODUInfo SysODU, List<SystemIDU> ltIDU, List<CuPipe> ltPipes)
        {
            // Dispatches on the system's refrigerant; R410A and R32 each have their own series
            // switch, and any other refrigerant type returns this freshly constructed Weight
            // unchanged.
            Weight RefriWeight = new Weight();

            switch (SysODU.m_ODUType.m_RefrigerantType)
            {
                case RefrigerantType.R410A:
                    RefriWeight = GetAddRefrigerant_R410A(SysODU, ltIDU, ltPipes);
                    break;
                case RefrigerantType.R32:
                    RefriWeight = GetAddRefrigerant_R32(SysODU, ltIDU, ltPipes);
                    break;
                default:
                    break;
            }
            return RefriWeight;
        }

        /// <summary>
        /// Builds the R410A total as the sum of the terms the series needs; a series with no case
        /// (for example Water) leaves the sum at 0.
        /// </summary>
        private Weight GetAddRefrigerant_R410A(BaseODUInfo SysODU, List<SystemIDU> ltIDU, List<CuPipe> ltPipes)
        {
            double Sum_AreaFresh = 0;

            Weight tempWeight; 
            switch (SysODU.m_ODUType.m_SeriesType)
            {
                case ODUSeriesType.Normal:
                    tempWeight = CalcRefrigerant_A(RefrigerantType.R410A, ltPipes);
                    Weight CalcRe_B_1 = CalcRefrigerant_B(RefrigerantType.R410A, SysODU, ltIDU);
                    // This one model replaces term B with a flat 0.2 per indoor unit: with A = 1.5
                    // and 4 indoor units the result is 1.5 + 4 × 0.2 = 2.3.
                    if(SysODU.m_strModel=="VALVAFEN-12WP/A-T(U)")
                    {
                        Weight weightA = CalcRefrigerant_A(RefrigerantType.R410A, ltPipes);
                       
                        Sum_AreaFresh = weightA.CalcValue + ltIDU.Count * 0.2;
                    }
                    else
                    {
                        // Every other Normal-series model uses pipe term A plus the capacity-table
                        // term B.
                        Weight weightA = CalcRefrigerant_A(RefrigerantType.R410A, ltPipes);
                        double A = weightA.CalcValue;
                        Weight weightB = CalcRefrigerant_B(RefrigerantType.R410A, SysODU, ltIDU);
                        Sum_AreaFresh = A + weightB.CalcValue;
                    }
                    break;

                case ODUSeriesType.Slim:
                    // Slim systems branch on generation: VALVAFEN9 uses A plus the indoor-count
                    // term C, while the other generations go through the special-unit check below.
                    switch (SysODU.m_ODUType.m_ValvafenGenerationNum)
                    {
                        case ValvafenGenerationNum.VALVAFEN9:
                            tempWeight = CalcRefrigerant_A(RefrigerantType.R410A, ltPipes);
                            double tmpAdd = tempWeight.CalcValue;
                            tempWeight = CalcRefrigerant_C(RefrigerantType.R410A, ltIDU);
                            Sum_AreaFresh = tmpAdd + tempWeight.CalcValue;
                            break;
                        default:
                            // For non-III VALVAFEN5 systems, if any basic unit appears in the Num100
                            // special list, only the special-unit pipe formula applies and parts C
                            // and D are skipped.
                            List<RefrigerantSpecialUnit> SpecialUnit = DBHelper.GetSpecialUnit(RefrigerantType.R410A, AddRefrigerantType.SpecialUnit_Mini_ODU);
                            // True when at least one basic unit's model appears in the special
                            // list read from the database for this refrigerant.
                            bool IsSpecialModel = SysODU.m_obBasicUnits.Any(item => SpecialUnit.Any(p => p.m_UnitModel == item.m_strModel));
                            if (IsSpecialModel)
                            {
                                // The special-unit pipe formula already deducts a free length, so
                                // it stands alone as the whole charge.
                                tempWeight = CalcRefrigerant_A_SpecialUnit(RefrigerantType.R410A, ltPipes);
                                Sum_AreaFresh = tempWeight.CalcValue;
                            }
                            else
                            {
                                // Non-special units add pipe term A, indoor-count term C and
                                // special-indoor term D in that order.
                                tempWeight = CalcRefrigerant_A(RefrigerantType.R410A, ltPipes);
                                double tmpAdd_1 = tempWeight.CalcValue;
                                tempWeight = CalcRefrigerant_C(RefrigerantType.R410A, ltIDU);
                                double tmpCalc_A_B_C = tmpAdd_1 + tempWeight.CalcValue;
                                tempWeight = CalcRefrigerant_D(RefrigerantType.R410A, ltIDU);
                                Sum_AreaFresh = tmpCalc_A_B_C + tempWeight.CalcValue;
                            }
                            break;
                    }
                    break;

                case ODUSeriesType.UMatch:
                    tempWeight = CalcRefrigerant_A(RefrigerantType.R410A, ltPipes);
                    Sum_AreaFresh = tempWeight.CalcValue;
                    // Only series ID 84 or 103 add a step by indoor-unit count: 2 or fewer add
                    // 0.2, exactly 3 add 0.4 and 4 or more add 0.6; for example A = 0.8 with 5
                    // units gives 1.4.
                    if (SysODU.m_iSeriesID == 84 || SysODU.m_iSeriesID == 103)
                    {
                        if (ltIDU.Count <= 2)
                        {
                            Sum_AreaFresh = Sum_AreaFresh + 0.2;
                        }
                        else if (ltIDU.Count == 3)
                        {
                            Sum_AreaFresh = Sum_AreaFresh + 0.4;
                        }
                        else if (ltIDU.Count >= 4)
                        {
                            Sum_AreaFresh = Sum_AreaFresh + 0.6;
                        }
                    }
                    break;

                case ODUSeriesType.Ultra_Mini_6:
                    // Ultra_Mini_6 adds pipe term A and the total-length step term E.
                    Weight CalcRefrigerant_A1 = CalcRefrigerant_A(RefrigerantType.R410A, ltPipes);
                    Weight CalcRefrigerant_E1 = CalcRefrigerant_E(RefrigerantType.R410A, ltPipes);
                    Sum_AreaFresh = CalcRefrigerant_A1.CalcValue + CalcRefrigerant_E1.CalcValue;
                    break;

                case ODUSeriesType.Mini:
                    // Mini adds pipe term A and term B, which for Mini looks up the Ultra_HR_6
                    // capacity table per basic unit.
                    Weight CalcRefrigerant_A2 = CalcRefrigerant_A(RefrigerantType.R410A, ltPipes);
                    Weight CalcRefrigerant_B_1 = CalcRefrigerant_B(RefrigerantType.R410A, SysODU, ltIDU);
                    Sum_AreaFresh = CalcRefrigerant_A2.CalcValue + CalcRefrigerant_B_1.CalcValue;
                    break;
                case ODUSeriesType.Flex:
                    //20180117 新特殊机型适用逻辑
                    tempWeight = CalcRefrigerant_A_SpecialUnit(RefrigerantType.R410A, ltPipes);
                    // Flex uses both special-unit formulas, first the pipe term, then the
                    // indoor-count term from CalcRefrigerant_B_SpecialUnit.
                    double tmpNum = tempWeight.CalcValue;
                    tempWeight = CalcRefrigerant_B_SpecialUnit(RefrigerantType.R410A, SysODU, ltIDU);
                    Sum_AreaFresh = tmpNum + tempWeight.CalcValue;

                    // The capacity string taken from the model caps the total: "60" at 3.1 and
                    // "30" or "48" at 3.5; any other capacity is not capped, so a Flex total of
                    // 3.8 on a "48" model becomes 3.5.
                    switch (VRFCommon.VRFHelper.GetUnitCapiticy_str(SysODU.m_strModel))
                    {
                        case "60":
                            if (Sum_AreaFresh > 3.1)
                            {
                                Sum_AreaFresh = 3.1;
                            }
                            break;
                        case "30":
                        case "48":
                            if (Sum_AreaFresh > 3.5)
                            {
                                Sum_AreaFresh = 3.5;
                            }
                            break;
                        default:
                            break;
                    }
                    break;

                case ODUSeriesType.Ultra_HR_6:
                    // Ultra_HR_6 adds pipe term A and term B, which for this series uses the
                    // VALVAFEN_Flex table key.
                    tempWeight = CalcRefrigerant_A(RefrigerantType.R410A, ltPipes);
                    Weight tempB = CalcRefrigerant_B(RefrigerantType.R410A, SysODU, ltIDU);
                    Sum_AreaFresh = tempWeight.CalcValue + tempB.CalcValue;
                    break;
            }

            return new Weight { CalcValue = Sum_AreaFresh };
        }

        /// <summary>
        /// Sums the extra charge for an R32 system. VALVAFEN, LIMITMASTER, HITAIR, MINI_PART, M3 and DRY
        /// all return 0 here.
        /// </summary>
        private Weight GetAddRefrigerant_R32(BaseODUInfo SysODU, List<SystemIDU> ltIDU, List<CuPipe> ltPipes)
        {
            // Starts at zero so that every series with an empty case returns 0.
            double Sum_AreaFresh = .0;
            Weight CalcRefrigerant_A1;
            switch (SysODU.m_ODUType.m_SeriesType)
            {
                case ODUSeriesType.Normal:
                    break;

                // Slim R32 always uses pipe term A plus the indoor-count term C at the R32 rate,
                // with no generation check here.
                case ODUSeriesType.Slim:
                    CalcRefrigerant_A1 = CalcRefrigerant_A(RefrigerantType.R32,ltPipes);
                    double tmpAdd = CalcRefrigerant_A1.CalcValue;
                    CalcRefrigerant_A1 = CalcRefrigerant_C(RefrigerantType.R32,ltIDU);
                    Sum_AreaFresh = tmpAdd + CalcRefrigerant_A1.CalcValue;
                    break;

                // These cases fall through to the Water case, so UMatch, Ultra_Mini_6 and Mini all
                // return 0 for R32.
                case ODUSeriesType.UMatch:
                  
                case ODUSeriesType.Ultra_Mini_6:
                  
                case ODUSeriesType.Mini:
                  
                case ODUSeriesType.Water:
                    break;
                case ODUSeriesType.Flex:

                    #region 新特殊机型逻辑

                    // Same two special-unit terms as the R410A Flex path, but with R32 rates in
                    // both helpers.
                    CalcRefrigerant_A1 = CalcRefrigerant_A_SpecialUnit(RefrigerantType.R32, ltPipes);
                    double tmpNum = CalcRefrigerant_A1.CalcValue;
                    CalcRefrigerant_A1 = CalcRefrigerant_B_SpecialUnit(RefrigerantType.R32, SysODU, ltIDU);
                    Sum_AreaFresh = tmpNum + CalcRefrigerant_A1.CalcValue;

                    switch (VRFCommon.VRFHelper.GetUnitCapiticy_str(SysODU.m_strModel))
                    {
                        case "60":
                            // The check compares against 3.6 (or 3.9 below) while the cap written
                            // is 3.584 (or 3.884): a "60" total of 3.59 is kept, while 3.7 becomes
                            // 3.584.
                            if (Sum_AreaFresh > Math.Round(3.6, 3))
                            {
                                Sum_AreaFresh = 3.584;
                            }
                            break;
                        case "30":
                        case "48":
                            if (Sum_AreaFresh > Math.Round(3.9, 3))
                            {
                                Sum_AreaFresh = 3.884;
                            }
                            break;
                        default:
                            break;
                    }
                    #endregion
                    break;
                case ODUSeriesType.Ultra_HR_6:
                    break;
            }

            return new Weight { CalcValue = Sum_AreaFresh };
        }

        /// <summary>
        /// Umatch机组补充氟利昂计算
        /// </summary>
        /// <param name="SysODU"></param>
        /// <param name="ltIDU"></param>
        /// <param name="ltPipes"></param>
        /// <returns></returns>
        public Weight Umatch_CalcRefrigerant(BaseODUInfo SysODU, List<SystemIDU> ltIDU, List<CuPipe> ltPipes)
        {
            // Umatch charge: sums the lengths of all pipes and charges only the part beyond a free
            // length read from the Umatch table.
            double TotalWeight = .0;
            // SysODU must be an UmatchODU; otherwise the cast yields null and the member access on
            // the lookup line throws.
            UmatchODU unit = SysODU as UmatchODU;
            // This method re-fetches DBHelper if it is still null before its lookup.
            if (DBHelper == null)
            {
                DBHelper = DBPipingRefrigerantHelper.GetInstance();
            }
            // The table row is chosen by the unit's calculation type and capacity switch and
            // supplies both the free length and the per-length rate.
            RefrigerantUmatch UmatchRefrigerant = DBHelper.GetUnitUmatchCalcValue(unit.m_RefCalcType, unit.m_CapSwitch);

            double snap_totalLen = .0;
            // Every pipe counts here, whatever its diameter, using its CalcValue length with no
            // unit conversion.
            foreach (var singlePipe in ltPipes)
            {
                snap_totalLen += singlePipe.m_douLength.CalcValue;
            }
            // Lengths at or below the free length add nothing: with a free length of 15, a total
            // of 25 and a rate of 0.02, the charge is (25 − 15) × 0.02 = 0.2.
            if (snap_totalLen >= UmatchRefrigerant.m_ChargePipeL)
            {
                TotalWeight += (snap_totalLen - UmatchRefrigerant.m_ChargePipeL) * UmatchRefrigerant.m_CalcValue.CalcValue;
            }

            return new Weight { CalcValue = TotalWeight };
        }

        #endregion

        #region 计算工程需补充的氟利昂重量

        /// <summary>
        /// 热泵机组补充氟利昂(制热数据)
        /// </summary>
        /// <param name="SysODU"></param>
        /// <param name="ltIDU"></param>
        /// <param name="ltPipes"></param>
        /// <returns></returns>
        public Weight HW_CalcRefrigerant(BaseODUInfo SysODU, List<SystemIDU> ltIDU, List<CuPipe> ltPipes, int GeneratorCount)
        {
            // Charge using the pipe tables for these systems; only R410A, and R32 at generation
            // VALVAFEN9, produce a non-zero result.
            double TotalWeight = .0;
            switch (SysODU.m_ODUType.m_RefrigerantType)
            {
                case RefrigerantType.R410A:
                    List<RefrigerantSpecialUnit> SpecialUnit = DBHelper.GetSpecialUnit(SysODU.m_ODUType.m_RefrigerantType, AddRefrigerantType.SpecialUnit_HW_ODU);
                    // True when any basic unit's model is in the special outdoor list for this
                    // refrigerant; that choice switches term A to the free-length formula.
                    bool IsSpecialModel = SysODU.m_obBasicUnits.Any(item => SpecialUnit.Any(p => p.m_UnitModel == item.m_strModel));

                    if (IsSpecialModel)
                    {
                        Weight tmpNum = HW_CalcRefrigerant_A_SpecialUnit(SysODU.m_ODUType.m_RefrigerantType, ltPipes);
                        TotalWeight += tmpNum.CalcValue;
                    }
                    else
                    {
                        Weight tempWeight_1 = HW_CalcRefrigerant_A(SysODU.m_ODUType.m_RefrigerantType, ltPipes);
                        TotalWeight += tempWeight_1.CalcValue;
                    }
                    // Term D scales with the caller's GeneratorCount, and term E with the
                    // high-pressure gas pipes; both are added whether or not the unit is special.
                    Weight tempWeight_2 = HW_CalcRefrigerant_D(RefrigerantType.R410A, GeneratorCount);
                    double tmp_2 = tempWeight_2.CalcValue;
                    Weight tempWeight_3 = HW_CalcRefrigerant_E(SysODU.m_ODUType.m_RefrigerantType, ltPipes);
                    TotalWeight += (tmp_2 + tempWeight_3.CalcValue);
                    break;

                case RefrigerantType.R32:
                    switch (SysODU.m_ODUType.m_ValvafenGenerationNum)
                    {
                        // R32 VALVAFEN9 adds A (general pipe table), the R32 indoor-count step
                        // from B_SpecialUnit, D and E; other R32 generations leave the total at 0.
                        case ValvafenGenerationNum.VALVAFEN9:
                            Weight tempWeight_A = CalcRefrigerant_A(SysODU.m_ODUType.m_RefrigerantType, ltPipes);
                            double tmpAdd = tempWeight_A.CalcValue;
                            Weight tempWeight_B = CalcRefrigerant_B_SpecialUnit(RefrigerantType.R32, SysODU, ltIDU);
                            double tmp_A_B = tmpAdd + tempWeight_B.CalcValue;
                            Weight tempWeight_D = HW_CalcRefrigerant_D(RefrigerantType.R32, GeneratorCount);
                            double tmp_A_B_D = tmp_A_B + tempWeight_D.CalcValue;
                            Weight tempWeight_E = HW_CalcRefrigerant_E(SysODU.m_ODUType.m_RefrigerantType, ltPipes);
                            TotalWeight = tmp_A_B_D + tempWeight_E.CalcValue;
                            break;
                        default:
                            break;
                    }
                    break;
            }


            return new Weight { CalcValue = TotalWeight };
        }
        #endregion

        /// <summary>
        /// 计算机组补充氟利昂A
        /// </summary>
        /// <param name="SysODU"></param>
        /// <param name="ltPipes"></param>
        /// <returns></returns>
        private Weight CalcRefrigerant_A(RefrigerantType refType, List<CuPipe> ltPipes)
        {
            //是否单位公制
            bool isMetric = (UnitsSetting.CalcType == VRFCommon.Units.Enum.CalcType.Metric);
            // Pipe term A: for each pipe, the per-length rate for its liquid diameter times its
            // length, summed over all pipes.
            double Sum_A = .0;
            foreach (CuPipe PipeInfo in ltPipes)
            {
                // Pipes whose liquid diameter text is "0" or "NaN" are skipped, so they never
                // reach the table lookup.
                if (PipeInfo.m_douLiquid.Value != "0" && PipeInfo.m_douLiquid.Value != "NaN")
                {
                    // The rate comes from the Pipe_HP_HR table, keyed by refrigerant and the
                    // pipe's liquid diameter.
                    var refrigerantPipe = DBHelper.GetPipeCalcValue(refType, AddRefrigerantType.Pipe_HP_HR, PipeInfo.m_douLiquid);
                    if (isMetric)
                    {
                        // In metric mode the length is always taken in metres: the UI value is
                        // used directly when the UI unit is already metres, and it is converted
                        // otherwise.
                        Sum_A += UnitsSetting.LengthUnit == VRFCommon.Units.Enum.LengthUnit.m
                                    ? refrigerantPipe.m_CalcValue.CalcValue * PipeInfo.m_douLength.UIValue
                                    : refrigerantPipe.m_CalcValue.CalcValue * PipeInfo.m_douLength.GetValue(VRFCommon.Units.Enum.LengthUnit.m);
                    }
                    else
                    {
                        // In imperial mode the rate is multiplied by the length in feet.
                        Sum_A += refrigerantPipe.m_CalcValue.CalcValue
                                    * PipeInfo.m_douLength.GetValue(VRFCommon.Units.Enum.LengthUnit.ft);
                    }
                }
            }
            // The imperial sum is divided by 35.274 before return; the metric sum is returned as
            // is.
            return new Weight { CalcValue = isMetric ? Sum_A : Sum_A / 35.274
            };
        }
        /// <summary>
        /// Umatch机组补充氟利昂A
        /// </summary>
        /// <param name="ltPipes"></param>
        /// <returns></returns>
        private Weight CalcRefrigerant_Umatch(List<CuPipe> ltPipes, BaseODUInfo OutdoorsUnits)
        {
            //是否单位公制
            bool isMetric = (UnitsSetting.CalcType == VRFCommon.Units.Enum.CalcType.Metric);
            // Charge by model capacity: the model text decides the free length and the per-length
            // rate applied to a pipe's CalcValue length.
            double Sum_A = .0;
            foreach (CuPipe PipeInfo in ltPipes)
            {
                if (PipeInfo.m_douLiquid.Value != "0")
                {                    
                    // The checks run in sequence, so a model matching more than one text takes the
                    // rate of the last one matched.
                    if (!string.IsNullOrEmpty(OutdoorsUnits.m_strModel) && OutdoorsUnits.m_strModel.Contains("18"))
                    {
                        // For a "18" model, a 10-long pipe gives (10 − 5) × 25 × 0.001 = 0.125;
                        // pipes of 7 or less give 0.
                        Sum_A = PipeInfo.m_douLength.CalcValue > 7 ? (PipeInfo.m_douLength.CalcValue - 5) * 25 * 0.001 : 0;
                    }
                    if (!string.IsNullOrEmpty(OutdoorsUnits.m_strModel) && OutdoorsUnits.m_strModel.Contains("24"))
                    {
                        Sum_A = PipeInfo.m_douLength.CalcValue > 7 ? (PipeInfo.m_douLength.CalcValue - 5) * 30 * 0.001 : 0;
                    }
                    if (!string.IsNullOrEmpty(OutdoorsUnits.m_strModel) && OutdoorsUnits.m_strModel.Contains("36"))
                    {
                        Sum_A = PipeInfo.m_douLength.CalcValue > 7 ? (PipeInfo.m_douLength.CalcValue - 5)  * 45 * 0.001: 0;
                    }
                    if (!string.IsNullOrEmpty(OutdoorsUnits.m_strModel) && (OutdoorsUnits.m_strModel.Contains("48") || OutdoorsUnits.m_strModel.Contains("60")))
                    {
                        // Models containing "48" or "60" use a longer limit of 9.5, deduct 7.5 and
                        // apply a rate of 45 × 0.001: a 12-long pipe gives 4.5 × 0.045 = 0.2025.
                        Sum_A = PipeInfo.m_douLength.CalcValue > 9.5 ? (PipeInfo.m_douLength.CalcValue - 7.5) * 45 * 0.001 : 0;
                    }
                }
            }
            // The imperial result is divided by 35.274 and rounded to 4 decimals.
            return new Weight { CalcValue = isMetric ? Sum_A : Math.Round(Sum_A / 35.274, 4) };
        }
        /// <summary>
        /// 计算机组补充氟利昂A(特殊机型逻辑：无视缩径) 20170112
        /// </summary>
        /// <param name="SysODU"></param>
        /// <param name="ltPipes"></param>
        /// <returns></returns>
        private Weight CalcRefrigerant_A_SpecialUnit(RefrigerantType refType, List<CuPipe> ltPipes)
        {
            // Free-length formula for special units that ignores reduced diameters: only liquid
            // pipes of exactly 6.35 or 9.52 are measured, and the first 20 of combined length
            // carries no charge.
            double Sum_A = .0;

            double[] standard = { 6.35, 9.52 };
            string strL1 = standard[0].ToString();
            string strL2 = standard[1].ToString();

            // Pipes are matched by comparing the liquid diameter's decimal text with the text of
            // 6.35 and 9.52, so any other diameter is left out of both totals.
            List<CuPipe> pipesL1 = ltPipes.FindAll(item => item.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == strL1);
            List<CuPipe> pipesL2 = ltPipes.FindAll(item => item.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == strL2);

            Length totalLenL1 = PipingHelper.CalcTotalLength(0, pipesL1.ToList<BasePipe>());
            Length totalLenL2 = PipingHelper.CalcTotalLength(0, pipesL2.ToList<BasePipe>());

            // A combined length of 20 or less returns 0.
            if (totalLenL1.CalcValue + totalLenL2.CalcValue > 20)
            {
                switch (refType)
                {
                    case RefrigerantType.R32:
                        // When the 9.52 pipes alone reach 20, the free 20 is taken from them and
                        // all 6.35 length is charged; with R32, 30 of 9.52 and 5 of 6.35 give 10 ×
                        // 0.051 + 5 × 0.018 = 0.6.
                        if (totalLenL2.CalcValue >= 20)
                        {
                            Sum_A = (totalLenL2.CalcValue - 20) * 0.051 + totalLenL1.CalcValue * 0.018;
                        }
                        else
                        {
                            // Otherwise the excess over 20 is charged at the small-pipe rate only;
                            // with R32, 15 + 10 gives 5 × 0.018 = 0.09, while any other
                            // refrigerant uses 0.054 and 0.022 in the same way.
                            Sum_A = (totalLenL1.CalcValue + totalLenL2.CalcValue - 20) * 0.018;
                        }
                        break;
                    default:
                        if (totalLenL2.CalcValue >= 20)
                        {
                            Sum_A = (totalLenL2.CalcValue - 20) * 0.054 + totalLenL1.CalcValue * 0.022;
                        }
                        else
                        {
                            Sum_A = (totalLenL1.CalcValue + totalLenL2.CalcValue - 20) * 0.022;
                        }
                        break;
                }
            }

            return new Weight { CalcValue = Sum_A };
        }

        /// <summary>
        /// 计算机组补充氟利昂B
        /// </summary>
        /// <param name="OutdoorsUnits"></param>
        /// <param name="ltIDU"></param>
        /// <returns></returns>
        private Weight CalcRefrigerant_B(RefrigerantType refType, BaseODUInfo OutdoorsUnits, List<SystemIDU> ltIDU)
        {
            // Term B: per basic unit, looks up a charge by capacity, the system's actual capacity
            // ratio and the indoor-unit count; lookups that return null add nothing.
            double Sum_B = .0;
            //20130625 室内机个数
            int InDoorUnitQty = ltIDU.Count;

            //室内机若全部为新风式室内机 不计算B；		
            if (IsAllFreshAir_X(ltIDU))
            {
                // An empty indoor list also counts as all fresh air, so B is 0 in that case too.
                return new Weight { CalcValue = Sum_B };
            }

            switch (OutdoorsUnits.m_ODUType.m_SeriesType)
            {
                case ODUSeriesType.Normal:
                    RefrigerantUnit tempRefUnit;
                    double odu_Capa;
                    Weight tempWeight;
                    // Normal series: the table key depends on whether the unit is metric, its
                    // series flag text and its function type.
                    foreach (BasicUnit singlebsUnit in OutdoorsUnits.m_obBasicUnits)
                    {
                        tempRefUnit = null;
                        odu_Capa = 0;
                        // Non-metric units are measured in kBtu and metric units in kW; the metric
                        // lookups below pass the capacity's CalcValue rather than this converted
                        // value.
                        if (!singlebsUnit.IsMetric)
                        {
                            odu_Capa = singlebsUnit.m_douUnitCapa.GetValue(EnergyUnit.kBtu);
                        }
                        else
                        {
                            odu_Capa = singlebsUnit.m_douUnitCapa.GetValue(EnergyUnit.kW);
                        }
                        //11-	2014/11/15_机型类型判定优化
                        if (!singlebsUnit.IsMetric)
                        {
                            //2014/11/15_机型优化合并GMV_6逻辑
                            if (singlebsUnit.m_strSeriesFlag.Contains("VALVAFEN6"))
                            {
                                // Units flagged "VALVAFEN6" use the 6-series table regardless of
                                // function type.
                                tempRefUnit = DBHelper.GetUnitCalcValue(refType, AddRefrigerantType.Unit_HR_6_U, odu_Capa, OutdoorsUnits.m_douActualCapaRatio, InDoorUnitQty);
                                if (tempRefUnit != null)
                                {
                                    Sum_B += tempRefUnit.m_CalcValue.CalcValue;
                                }
                            }
                            else
                            {
                                // Other non-metric units pick a table by cooling-only or heat-pump
                                // function; any other function type leaves the unit's term at 0.
                                if (singlebsUnit.m_ODUType.m_FuncType == FuncType.CoolingOnly)//制冷型
                                {
                                    tempRefUnit = DBHelper.GetUnitCalcValue(refType, AddRefrigerantType.Unit_HP_U, odu_Capa, OutdoorsUnits.m_douActualCapaRatio, InDoorUnitQty);
                                    if (tempRefUnit != null)
                                    {
                                        Sum_B += tempRefUnit.m_CalcValue.CalcValue;
                                    }
                                }
                                else if (singlebsUnit.m_ODUType.m_FuncType == FuncType.Heatpump)
                                {
                                    tempRefUnit = DBHelper.GetUnitCalcValue(refType, AddRefrigerantType.Unit_HR_U, odu_Capa, OutdoorsUnits.m_douActualCapaRatio, InDoorUnitQty);
                                    if (tempRefUnit != null)
                                    {
                                        Sum_B += tempRefUnit.m_CalcValue.CalcValue;
                                    }
                                }
                            }
                        }
                        else
                        {
                            //2014/11/15_机型优化合并GMV_6逻辑
                            if (singlebsUnit.m_strSeriesFlag.Contains("VALVAFEN6"))
                            {
                                // Metric units choose a table from the series flag: "VALVAFEN6"
                                // first, then "GMVX" by function type, otherwise the general HP_HR
                                // table.
                                tempRefUnit = DBHelper.GetUnitCalcValue(refType, AddRefrigerantType.Unit_HP_HR_6, singlebsUnit.m_douUnitCapa.CalcValue, OutdoorsUnits.m_douActualCapaRatio, InDoorUnitQty);
                            }
                            else if (singlebsUnit.m_strSeriesFlag.Contains("GMVX"))
                            {
                                if (singlebsUnit.m_ODUType.m_FuncType == FuncType.CoolingOnly)   //制冷型
                                {
                                    tempRefUnit = DBHelper.GetUnitCalcValue(refType, AddRefrigerantType.Unit_HP_X, singlebsUnit.m_douUnitCapa.CalcValue, OutdoorsUnits.m_douActualCapaRatio, InDoorUnitQty);
                                }
                                else if (singlebsUnit.m_ODUType.m_FuncType == FuncType.HeatRecovery)  //热回收型
                                {
                                    tempRefUnit = DBHelper.GetUnitCalcValue(refType, AddRefrigerantType.Unit_C_X, singlebsUnit.m_douUnitCapa.CalcValue, OutdoorsUnits.m_douActualCapaRatio, InDoorUnitQty);
                                }
                                else
                                {
                                    // A GMVX unit that is neither cooling-only nor heat-recovery
                                    // gets an explicit zero entry, so its term is 0.
                                    tempRefUnit = new RefrigerantUnit() { m_CalcValue = new Weight() { CalcValue = 0 } };
                                }
                            }
                            else
                            {
                                tempRefUnit = DBHelper.GetUnitCalcValue(refType, AddRefrigerantType.Unit_HP_HR, singlebsUnit.m_douUnitCapa.CalcValue, OutdoorsUnits.m_douActualCapaRatio, InDoorUnitQty);
                            }

                            // A null lookup, meaning no matching table row, adds nothing instead
                            // of failing.
                            if (tempRefUnit != null)
                            {
                                Sum_B += tempRefUnit.m_CalcValue.CalcValue;
                            }
                        }
                    }
                    break;
                case ODUSeriesType.Mini:
                    double SingleUnitCapa5;
                    // Mini units are summed through the Ultra_HR_6 table key, with capacity in
                    // kBtu or kW by unit type.
                    foreach (BasicUnit VALVAFEN55_Item in OutdoorsUnits.m_obBasicUnits)
                    {
                        SingleUnitCapa5 = 0;
                        if (!VALVAFEN55_Item.IsMetric)
                        {
                            SingleUnitCapa5 = VALVAFEN55_Item.m_douUnitCapa.GetValue(EnergyUnit.kBtu);
                        }
                        else
                        {
                            SingleUnitCapa5 = VALVAFEN55_Item.m_douUnitCapa.GetValue(EnergyUnit.kW);
                        }
                        RefrigerantUnit VALVAFEN55_RefUnit = DBHelper.GetUnitCalcValue(refType, AddRefrigerantType.Ultra_HR_6, SingleUnitCapa5,
                                    OutdoorsUnits.m_douActualCapaRatio, InDoorUnitQty);
                        if (VALVAFEN55_RefUnit != null)
                        {
                            Sum_B += VALVAFEN55_RefUnit.m_CalcValue.CalcValue;
                        }
                    }
                    break;
                case ODUSeriesType.Ultra_HR_6:
                    foreach (BasicUnit u_item in OutdoorsUnits.m_obBasicUnits)
                    {
                        double SingleUnitCapa8 = 0;
                        if (!u_item.IsMetric)
                        {
                            SingleUnitCapa8 = u_item.m_douUnitCapa.GetValue(EnergyUnit.kBtu);
                        }
                        else
                        {
                            SingleUnitCapa8 = u_item.m_douUnitCapa.GetValue(EnergyUnit.kW);
                        }
                        // Ultra_HR_6 units are summed through the VALVAFEN_Flex table key.
                        RefrigerantUnit uni_RefUnit = DBHelper.GetUnitCalcValue(refType, AddRefrigerantType.VALVAFEN_Flex, SingleUnitCapa8, OutdoorsUnits.m_douActualCapaRatio, InDoorUnitQty);
                        if (uni_RefUnit != null)
                        {
                            Sum_B += uni_RefUnit.m_CalcValue.CalcValue;
                        }
                    }
                    break;
                // UMatch, Ultra_Mini_6 and Water add no B term, as does any series without a case.
                case ODUSeriesType.UMatch:
                    break;
                case ODUSeriesType.Ultra_Mini_6:
                    break;
                case ODUSeriesType.Water:
                    break;
            }
            return new Weight { CalcValue = Sum_B };
        }
        /// <summary>
        /// 计算机组补充氟利昂B(New)
        /// </summary>
        /// <param name="OutdoorsUnits"></param>
        /// <param name="ltIDU"></param>
        /// <returns></returns>
        private Weight CalcRefrigerant_B_SpecialUnit(RefrigerantType refType, BaseODUInfo OutdoorsUnits, List<SystemIDU> ltIDU)
        {
            // Indoor-count term B for special units, from fixed steps instead of database tables.
            double Sum_B = .0;
            //20130625 室内机个数
            int InDoorUnitQty = ltIDU.Count;

            switch (refType)
            {
                case RefrigerantType.R410A:
                    // Only the R410A branch returns 0 for an all-fresh-air indoor list; the R32
                    // branch does not check this.
                    if (IsAllFreshAir_X(ltIDU))
                    {
                        return new Weight { CalcValue = Sum_B };
                    }

                    foreach (var singlebsUnit in OutdoorsUnits.m_obBasicUnits)
                    {
                        // Only non-metric basic units add a step, and their capacity comes from
                        // the model text; metric units add 0.
                        if (!singlebsUnit.IsMetric)
                        {
                            string unitCapacity = VRFCommon.VRFHelper.GetUnitCapiticy_str(singlebsUnit.m_strModel);

                            // Each qualifying unit adds by indoor count: 2 or fewer add 0, 3 add
                            // 0.3 for "36"/"48" or 0.5 for "60", 4 add 0.6 for any capacity, and 5
                            // or more add 0.6 or 1.0; two "48" units with 5 indoor units give 1.2.
                            if (ltIDU.Count <= 2)
                            {
                                Sum_B += 0;
                            }
                            else if (ltIDU.Count == 3)
                            {
                                if (unitCapacity == "36" || unitCapacity == "48")
                                {
                                    Sum_B += 0.3;
                                }
                                else if (unitCapacity == "60")
                                {
                                    Sum_B += 0.5;
                                }
                            }
                            else if (ltIDU.Count == 4)
                            {
                                Sum_B += 0.6;
                            }
                            else if (ltIDU.Count >= 5)
                            {
                                if (unitCapacity == "36" || unitCapacity == "48")
                                {
                                    Sum_B += 0.6;
                                }
                                else if (unitCapacity == "60")
                                {
                                    Sum_B += 1.0;
                                }
                            }
                        }
                    }
                    break;
                case RefrigerantType.R32:
                    // For R32, heat pumps use one system-wide step by indoor count, while other
                    // function types add a step per basic unit.
                    switch (OutdoorsUnits.m_ODUType.m_FuncType)
                    {
                        case FuncType.Heatpump:
                            switch (OutdoorsUnits.m_ODUType.m_ValvafenGenerationNum)
                            {
                                case ValvafenGenerationNum.VALVAFEN9:
                                    // Only VALVAFEN9 heat pumps add anything: 0 to 3 indoor units
                                    // add 0.25, 4 add 0.5, 5 add 0.7, 6 add 0.9 and 7 or more add
                                    // 1.2.
                                    if (InDoorUnitQty >= 0 && InDoorUnitQty <= 3)
                                    {
                                        Sum_B += 0.25;
                                    }
                                    else if (InDoorUnitQty == 4)
                                    {
                                        Sum_B += 0.5;
                                    }
                                    else if (InDoorUnitQty == 5)
                                    {
                                        Sum_B += 0.7;
                                    }
                                    else if (InDoorUnitQty == 6)
                                    {
                                        Sum_B += 0.9;
                                    }
                                    else if (InDoorUnitQty >= 7)
                                    {
                                        Sum_B += 1.2;
                                    }
                                    break;
                                default:
                                    break;
                            }
                            break;
                        default:
                            // Per non-metric basic unit, 4 or fewer indoor units add 0, and 5 or
                            // more add 0.9 for "36"/"48" or 1.4 for "60".
                            foreach (var singlebsUnit in OutdoorsUnits.m_obBasicUnits)
                            {
                                if (!singlebsUnit.IsMetric)
                                {
                                    string unitCapacity = VRFCommon.VRFHelper.GetUnitCapiticy_str(singlebsUnit.m_strModel);

                                    if (ltIDU.Count <= 4)
                                    {
                                        Sum_B += 0;
                                    }
                                    else if (ltIDU.Count >= 5)
                                    {
                                        if (unitCapacity == "36" || unitCapacity == "48")
                                        {
                                            Sum_B += 0.9;
                                        }
                                        else if (unitCapacity == "60")
                                        {
                                            Sum_B += 1.4;
                                        }
                                    }
                                }
                            }
                            break;
                    }
                    break;
            }

            return new Weight { CalcValue = Sum_B };
        }
        /// <summary>
        /// 计算机组补充氟利昂E
        /// </summary>
        /// <param name="ltPipes"></param>
        /// <returns></returns>
        private Weight CalcRefrigerant_E(RefrigerantType refType, List<CuPipe> ltPipes)
        {
            // Term E is a step from the total length of all pipes, not a per-length rate.
            double Sum_E = .0;
            Length L = PipingHelper.CalcTotalLength(0, ltPipes.ToList<BasePipe>());
            // Up to 30 adds 0, above 30 up to 100 adds 1, above 100 up to 200 adds 2, and above
            // 200 adds 3; a total of 150 gives 2, and a total of 0 or less matches no range and
            // stays 0.
            if (L.CalcValue > 0 && L.CalcValue <= 30)
            {
                Sum_E = 0;
            }
            else if (L.CalcValue > 30 && L.CalcValue <= 100)
            {
                Sum_E = 1;
            }
            else if (L.CalcValue > 100 && L.CalcValue <= 200)
            {
                Sum_E = 2;
            }
            else if (L.CalcValue > 200)
            {
                Sum_E = 3;
            }
            return new Weight { CalcValue = Sum_E };
        }

        /// <summary>
        /// True only when every indoor unit is FreshAir_X or FreshAir_D and not in series 73; it
        /// returns at the first unit that fails, and is true for an empty list.
        /// </summary>
        private bool IsAllFreshAir_X(List<SystemIDU> ltIDU)
        {
            bool IsAllFreshAir = true;
            foreach (SystemIDU item in ltIDU)
            {
                //新风式室内机
                if (!(item.m_IDUInfo.m_IDUType == IDUType.FreshAir_X ||
                    item.m_IDUInfo.m_IDUType == IDUType.FreshAir_D) ||
                    item.m_IDUInfo.m_iSeriesID == 73) // GUW-07WP/A(DOAS100W型)数据库中查到是ODU,那么保存工程时查的时候查不到相应行，这种情况需要兼容一下。
                {
                    IsAllFreshAir = false;
                    break;
                }
            }
            return IsAllFreshAir;
        }

        /// <summary>
        /// Term C: a fixed amount per indoor unit beyond the second, at 0.3 for R410A and 0.25 for
        /// R32.
        /// </summary>
        private Weight CalcRefrigerant_C(RefrigerantType refType, List<SystemIDU> ltIDU)
        {
            double calcValue = .0;
            switch (refType)
            {
                case RefrigerantType.R410A:
                    calcValue = (ltIDU.Count - 2) * 0.3;
                    break;
                case RefrigerantType.R32:
                    calcValue = (ltIDU.Count - 2) * 0.25;
                    break;
            }
            // Negative results are clamped to 0: 5 R410A indoor units give 3 × 0.3 = 0.9, while 1
            // unit would give −0.3 and returns 0; other refrigerants return 0.
            return new Weight { CalcValue = calcValue >= 0 ? calcValue : 0 };
        }

        /// <summary>
        /// 磁悬浮离心机组
        /// </summary>
        /// <param name="refType"></param>
        /// <param name="ltIDU"></param>
        /// <returns></returns>
        private Weight CalcRefrigerant_D(RefrigerantType refType, List<SystemIDU> ltIDU)
        {
            // Three special indoor lists from the database, each with its own fixed charge per
            // matching indoor unit.
            List<RefrigerantSpecialUnit> ltSpecialUnit5 = DBHelper.GetSpecialUnit(refType, AddRefrigerantType.SpecialUnit_Mini_IDU5);
            List<RefrigerantSpecialUnit> ltSpecialUnit2 = DBHelper.GetSpecialUnit(refType, AddRefrigerantType.SpecialUnit_Mini_IDU2);
            List<RefrigerantSpecialUnit> ltSpecialUnit3 = DBHelper.GetSpecialUnit(refType, AddRefrigerantType.SpecialUnit_Mini_IDU3);
            int fac = ltIDU.Count(item => ltSpecialUnit5.Any(p => item.m_IDUInfo.m_strModel == p.m_UnitModel));
            int fac2 = ltIDU.Count(item => ltSpecialUnit2.Any(p => item.m_IDUInfo.m_strModel == p.m_UnitModel));
            int fac3 = ltIDU.Count(item => ltSpecialUnit3.Any(p => item.m_IDUInfo.m_strModel == p.m_UnitModel));
            // Each match adds 0.5, 0.2 or 0.3 by list, and a model found in several lists counts
            // in each: 2 units from the first list and 1 from the second give 1.2.
            double calcValue = (double)fac * 0.5d + (double)fac2 * 0.2d + (double)fac3 * 0.3d;


            return new Weight { CalcValue = calcValue };
        }

        /// <summary>
        /// 计算热泵机组补充氟利昂A
        /// </summary>
        /// <param name="refType"></param>
        /// <param name="ltPipes"></param>
        /// <returns></returns>
        private Weight HW_CalcRefrigerant_A(RefrigerantType refType, List<CuPipe> ltPipes)
        {
            // For each pipe with a non-"0" liquid diameter, the rate from the Pipe_HW table times
            // the pipe's CalcValue length, with no unit conversion.
            double Sum_HW_A = .0;
            foreach (CuPipe PipeInfo in ltPipes)
            {
                if (PipeInfo.m_douLiquid.Value != "0")
                {
                    var refrigerantPipe = DBHelper.GetPipeCalcValue(refType, AddRefrigerantType.Pipe_HW, PipeInfo.m_douLiquid);
                    Sum_HW_A += refrigerantPipe.m_CalcValue.CalcValue * PipeInfo.m_douLength.CalcValue;
                }
            }
            return new Weight { CalcValue = Sum_HW_A };
        }
        private Weight HW_CalcRefrigerant_A_SpecialUnit(RefrigerantType refType, List<CuPipe> ltPipes)
        {
            // Same free-length rule as CalcRefrigerant_A_SpecialUnit, but it always uses the 0.054
            // and 0.022 rates; refType does not change them.
            double Sum_HW_A = .0;

            double[] standard = { 6.35, 9.52 };
            string strL1 = standard[0].ToString();
            string strL2 = standard[1].ToString();

            List<CuPipe> pipesL1 = ltPipes.FindAll(item => item.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == strL1);
            List<CuPipe> pipesL2 = ltPipes.FindAll(item => item.m_douLiquid.GetValue(PipeDimensionUnit.Decimal) == strL2);

            Length totalLenL1 = PipingHelper.CalcTotalLength(0, pipesL1.ToList<BasePipe>());
            Length totalLenL2 = PipingHelper.CalcTotalLength(0, pipesL2.ToList<BasePipe>());

            // With 30 of 9.52 and 5 of 6.35, the result is 10 × 0.054 + 5 × 0.022 = 0.65; with 15
            // + 10 it is 5 × 0.022 = 0.11.
            if (totalLenL1.CalcValue + totalLenL2.CalcValue > 20)
            {
                if (totalLenL2.CalcValue >= 20)
                {
                    Sum_HW_A = (totalLenL2.CalcValue - 20) * 0.054 + totalLenL1.CalcValue * 0.022;
                }
                else
                {
                    Sum_HW_A = (totalLenL1.CalcValue + totalLenL2.CalcValue - 20) * 0.022;
                }
            }

            return new Weight { CalcValue = Sum_HW_A };
        }
        private Weight HW_CalcRefrigerant_D(RefrigerantType refType, int Count)
        {
            // Term D is linear in the count passed by the caller: 0.2 each for R32, 0.3 for any
            // other refrigerant, so 3 with R410A gives 0.9.
            double Sum_HW_D = .0;
            switch (refType)
            {
                case RefrigerantType.R32:
                    Sum_HW_D += Count * 0.2;
                    break;
                default:
                    Sum_HW_D += Count * 0.3;
                    break;
            }

            return new Weight { CalcValue = Sum_HW_D }; ;
        }
        private Weight HW_CalcRefrigerant_E(RefrigerantType refType, List<CuPipe> ltPipes)
        {
            // For each pipe with a non-"0" high-pressure gas diameter, the Pipe_HW_HESP rate for
            // that diameter times the pipe's CalcValue length.
            double Sum_HW_E = .0;
            foreach (CuPipe PipeInfo in ltPipes)
            {
                if (PipeInfo.m_douGaseHigh.Value != "0")
                {
                    var refrigerantPipe = DBHelper.GetPipeCalcValue(refType, AddRefrigerantType.Pipe_HW_HESP, PipeInfo.m_douGaseHigh);
                    Sum_HW_E += refrigerantPipe.m_CalcValue.CalcValue * PipeInfo.m_douLength.CalcValue;
                }
            }
            return new Weight { CalcValue = Sum_HW_E };
        }



    }
}
