/*
 * Checks whether indoor units can work against a design static pressure, builds the
 * allowed-pressure and air-flow text stored on each unit, and recalculates indoor-unit actual
 * capacity from correction coefficients. A single lazily created instance serves all callers. The
 * pressure checks read each unit's rated data, which is either wind limits with pressures or an
 * option string of pressures split on '~' or '|'. They convert raw numbers through Pressure so
 * comparisons run on CalcValue, write the display text back onto the unit, and return whether the
 * design pressure falls inside. UpdataPressure picks a check by indoor type, and the string
 * overloads rebuild only the text. ModifyAllUnitCapacity runs CalcUnitActualCapa over a list in
 * parallel, setting coefficients by selector type and option flags before each unit's own
 * CalcActualCapa.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using VRFCommon;
using VRFCommon.Units;
using VRFCommon.Units.Enum;
using VRFDataBase;
using VRFModel.Common;
using VRFModel.Enum;
using VRFModel.IndoorUnit;
using VRFSelectionLogic.Coefficient;
using VRFSelectionLogic.IndoorDesignContext;

namespace VRFSelectionLogic.Common
{
    [Serializable]
    public class IDUCalcHelper
    {
        private static IDUCalcHelper _Instance;
        public ConcurrentDictionary<Guid, IDUCalcHelperLog> tests=new ConcurrentDictionary<Guid, IDUCalcHelperLog>();

        private IDUCalcHelper()
        {
        }

        /// <summary>
        /// Returns the shared instance, creating it on the first call; later calls get the same
        /// object, so the tests dictionary is shared by every caller.
        /// </summary>
        public static IDUCalcHelper GetInstance()
        {
            if (_Instance == null)
            {
                _Instance = new IDUCalcHelper();
            }
            return _Instance;
        }

        /// <summary>
        /// 静态３機種適用表　ファンコイルユニット向け
        /// </summary>
        /// <param name="IDU"></param>
        /// <param name="IDUDgnContext"></param>
        /// <returns></returns>
        public bool SatifyPressure_ForFreshAir_DUnit(FreshAir_D IDU, FreshAirDgnContex IDUDgnContext)
        {
            // Returns true only when the design wind volume lies inside the unit's wind range and
            // the design pressure lies between two pressures interpolated at that wind volume;
            // either way it rewrites m_strAllowPressureRange and m_strCorrAirFlow on the unit.
            bool ret = false;
            double dgnWindValue = IDUDgnContext.m_douWindLoad.UIValue;
            // Wrapping the design value in WindVol through UIValue yields a CalcValue on the same
            // basis as the unit's wind limits, which the interpolation uses, while the range test
            // compares UI values.
            WindVol dgnWindLoad = new WindVol() { UIValue = dgnWindValue };

            //  pattern 1 片方の範囲内
            //
            //  1.5/  2.0/  2.7/  3.0    [m/s]   
            //   |     |     |     |        
            //         ↑風量範囲内

            //  　       ↓風量設計上限値/風量設計下限値[m/s]
            //  　       (1.7)      (2.8)

            bool isInRange;
            // Series 73 excludes the lower wind limit and other series include it; both include
            // the upper limit. With limits 2.0 and 3.0, a design value of 2.0 passes only for
            // series other than 73.
            if (IDU.m_iSeriesID == 73)
            {
                isInRange = IDU.m_douWindLow.UIValue < dgnWindLoad.UIValue &&
                            dgnWindLoad.UIValue <= IDU.m_douWindHigh.UIValue;
            }
            else
            {
                isInRange = IDU.m_douWindLow.UIValue <= dgnWindLoad.UIValue &&
                            dgnWindLoad.UIValue <= IDU.m_douWindHigh.UIValue;
            }

            if (isInRange)
            {
                // Linear interpolation between the low-wind and high-wind pressures: at the lower
                // wind limit A equals m_douPressureLow_WL, at the upper limit m_douPressureLow_WH.
                // Example with CalcValues low 2.0, high 3.0, design 2.5, Low_WL 100, Low_WH 60:
                // 0.5 × (60 − 100) + 100 = 80.
                double PressHighA = (dgnWindLoad.CalcValue - IDU.m_douWindLow.CalcValue) /
                                    (IDU.m_douWindHigh.CalcValue - IDU.m_douWindLow.CalcValue) *
                                    (IDU.m_douPressureLow_WH.CalcValue - IDU.m_douPressureLow_WL.CalcValue) +
                                    IDU.m_douPressureLow_WL.CalcValue;
                // The same interpolation on the High pair gives the top of the band; High_WL 200
                // and High_WH 150 at the midpoint give 175, so the allowed band would be 80 to
                // 175.
                double PressHighB = (dgnWindLoad.CalcValue - IDU.m_douWindLow.CalcValue) /
                                    (IDU.m_douWindHigh.CalcValue - IDU.m_douWindLow.CalcValue) *
                                    (IDU.m_douPressureHigh_WH.CalcValue - IDU.m_douPressureHigh_WL.CalcValue) +
                                    IDU.m_douPressureHigh_WL.CalcValue;

                // Results are stored through CalcValue so the text below reads them back in UI
                // units.
                Pressure CalcPressA = new Pressure();
                CalcPressA.CalcValue = PressHighA;
                Pressure CalcPressB = new Pressure();
                CalcPressB.CalcValue = PressHighB;

                // Equal CalcValue wind limits make the divisor zero, and a non-zero numerator then
                // gives infinity; in that case the text falls back to the rated high-wind
                // pressures.
                if (double.IsInfinity(CalcPressA.CalcValue) || double.IsInfinity(CalcPressB.CalcValue))
                {
                    IDU.m_strAllowPressureRange = "{0}~{1}".FormatWith(IDU.m_douPressureLow_WH.UIValue, IDU.m_douPressureHigh_WH.UIValue);
                }
                else
                {
                    IDU.m_strAllowPressureRange = "{0}~{1}".FormatWith(CalcPressA.UIValue, CalcPressB.UIValue);
                }

                // Inside the range the corrected air flow shown is simply the design value as
                // entered.
                IDU.m_strCorrAirFlow = dgnWindValue.ToString();

                // The band runs from A to B inclusive; if interpolation puts A above B, no design
                // pressure passes.
                if (CalcPressA.CalcValue <= IDUDgnContext.m_douDgnPressure.CalcValue && IDUDgnContext.m_douDgnPressure.CalcValue <= CalcPressB.CalcValue)
                {
                    ret = true;
                }
            }
            else
            {
                // Outside the wind range no pressure is tested: the text shows Low_WH to High_WL,
                // the corrected air flow shows the whole wind range, and the method returns false.
                IDU.m_strAllowPressureRange = "{0}~{1}".FormatWith(IDU.m_douPressureLow_WH.UIValue, IDU.m_douPressureHigh_WL.UIValue);
                IDU.m_strCorrAirFlow = "{0}~{1}".FormatWith(IDU.m_douWindLow.UIValue, IDU.m_douWindHigh.UIValue);
            }

            return ret;
        }

        /// <summary>
        /// 新風機２００シリーズ
        /// </summary>
        /// <param name="IDU"></param>
        /// <param name="IDUDgnContext"></param>
        /// <returns></returns>
        public bool SatifyPressure_ForFreshAir_XUnit(FreshAir_X IDU, FreshAirDgnContex IDUDgnContext)
        {
            // Passes when the design pressure lies in the 20-unit CalcValue band just below the
            // default pressure, or in the 50-unit band below any optional pressure tested in the
            // loop; a single match is enough.
            bool ret = false;
            
            // Example: a default pressure CalcValue of 100 accepts design pressures from 80 to 100
            // inclusive.
            if (IDU.m_douDefualtPressure.CalcValue - 20 <= IDUDgnContext.m_douDgnPressure.CalcValue &&
               IDUDgnContext.m_douDgnPressure.CalcValue <= IDU.m_douDefualtPressure.CalcValue)
            {
                ret = true;
            }

            string model = IDU.m_strModel;
            bool isMetric = IDU.m_IDUSeriesType.m_IsMetric;

            // Optional pressures are '|'-separated raw numbers in the series' own unit;
            // m_strOptionalPressure must be non-null, or this line throws before any text is
            // written.
            string[] strOptions = IDU.m_strOptionalPressure.Split(new char[] { '|' });
            if(strOptions.Length != 0)
            {
                // The band width is fixed at CalcValue 50; it is subtracted in UI units for the
                // text and in CalcValue for the test, so both describe the same band.
                Pressure calcPressure = new Pressure() { CalcValue = 50 };
                // Cleared first because the loop appends one 'low~high/' segment per option.
                IDU.m_strAllowPressureRange = string.Empty;
                for (int i = 0; i < strOptions.Length; i++)
                {
                    double val = 0;
                    strOptions[i].ToDoubleForDB(out val);
                    Pressure option = new Pressure();

                    // Raw option values are Pa for metric series and inWG otherwise; SetValue
                    // converts them so CalcValue can be compared with the design pressure.
                    if (isMetric)
                    {
                        option.SetValue(val, PressureUnit.Pa);
                    }
                    else
                    {
                        option.SetValue(val, PressureUnit.inWG);
                    }
                    // Example: options '100|150' with UI units in Pa give '50~100/100~150/' before
                    // the trailing slash is trimmed.
                    IDU.m_strAllowPressureRange += "{0}~{1}/".FormatWith(option.UIValue - calcPressure.UIValue, option.UIValue);

                    // Each option is checked on its own, so in that example a design pressure of
                    // 120 matches the second band.
                    if(option.CalcValue - calcPressure.CalcValue <= IDUDgnContext.m_douDgnPressure.CalcValue &&
                        IDUDgnContext.m_douDgnPressure.CalcValue <= option.CalcValue)
                    {
                        ret = true;
                    }
                }

                // Removes the separator left after the last segment.
                IDU.m_strAllowPressureRange = IDU.m_strAllowPressureRange.TrimEnd('/');
            }
            
            return ret;
        }

        public bool SatifyPressure_ForDuctUnit(BaseIDUInfo Unit, NormalIDUDgnContext IDUDgnContext)
        {
            // Three unit families share one pattern: split the optional pressure string on '~'
            // into a low~high range or a single value, convert it through Pressure, then compare
            // with the design pressure. The branch is chosen by runtime type Duct first, then by
            // selector type.
            bool ret = false;

            // True for any Duct instance; the selector type is consulted only when this fails.
            if (Unit as Duct is Duct)
            {
                Duct IDU = Unit as Duct;

                string model = IDU.m_strModel;
                bool isMetric = IDU.m_IDUSeriesType.m_IsMetric;

                // For VRF ducts with no data loaded, the option string is filled from the database
                // onto the unit before it is split; other selector types must already carry it.
                if (IDU.m_strOptionalPressure == null && Unit.m_SelectorType == SelectorType.VRF)
                {
                    DBIDUSeriesHelper dbHelper = new DBIDUSeriesHelper();
                    dbHelper.GetIDUPressureFromDB(IDU.m_strModel, IDU);
                }

                string[] strOptions = IDU.m_strOptionalPressure.Split(new char[] { '~' });
                // Two parts mean a range, e.g. '50~150' gives low 50 and high 150. Three or more
                // parts match neither branch, leaving the text untouched and returning false.
                if (strOptions.Length == 2)
                {
                    double valLow = 0;
                    double valHigh = 0;

                    strOptions[0].ToDoubleForDB(out valLow);
                    strOptions[1].ToDoubleForDB(out valHigh);

                    Pressure calcPressureLow = new Pressure();
                    Pressure calcPressureHigh = new Pressure();
                    if (isMetric)
                    {
                        calcPressureLow.SetValue(valLow, PressureUnit.Pa);
                        calcPressureHigh.SetValue(valHigh, PressureUnit.Pa);
                    }
                    else
                    {
                        calcPressureLow.SetValue(valLow, PressureUnit.inWG);
                        calcPressureHigh.SetValue(valHigh, PressureUnit.inWG);
                    }

                    //小于0pa的全部换成0pa
                    IDU.m_strAllowPressureRange = "{0}~{1}".FormatWith(calcPressureLow.CalcValue >= 0 ? calcPressureLow.UIValue : 0, calcPressureHigh.UIValue);

                    // The test uses the unclamped low value, so a negative low limit still admits
                    // design pressures below zero even though the text shows 0.
                    if (calcPressureLow.CalcValue <= IDUDgnContext.m_douDgnPressure.CalcValue &&
                        IDUDgnContext.m_douDgnPressure.CalcValue <= calcPressureHigh.CalcValue)
                    {
                        ret = true;
                    }
                }
                else if (strOptions.Length == 1)
                {
                    // A single fixed value is converted through Pressure before it is compared.
                    // It only passes on exact equality.
                    double val = Convert.ToDouble(strOptions[0]);
                    Pressure fixedPressure = new Pressure();
                    fixedPressure.SetValue(val, isMetric ? PressureUnit.Pa : PressureUnit.inWG);
                    if (fixedPressure.CalcValue <= IDUDgnContext.m_douDgnPressure.CalcValue &&
                        IDUDgnContext.m_douDgnPressure.CalcValue <= fixedPressure.CalcValue)
                    {
                        ret = true;
                    }
                    else
                    {
                        // On a match the previous range text is kept; only a failed match writes
                        // 'val~val', built from the raw number, not the converted UI value.
                        IDU.m_strAllowPressureRange = "{0}~{1}".FormatWith(val, val);
                    }
                }
            }
            else if (Unit.m_SelectorType == SelectorType.RoofTop)
            {
                // RoofTop option values are always read as Pa, whatever the series unit.
                RoofTop IDU = Unit as RoofTop;
                string model = IDU.m_strModel;

                // Unlike the Duct branch, a missing option string is not loaded from the database
                // here.
                string[] strOptions = IDU.m_strOptionalPressure.Split(new char[] { '~' });
                if (strOptions.Length == 2)
                {
                    double valLow = 0;
                    double valHigh = 0;

                    strOptions[0].ToDoubleForDB(out valLow);
                    strOptions[1].ToDoubleForDB(out valHigh);

                    Pressure calcPressureLow = new Pressure();
                    Pressure calcPressureHigh = new Pressure();

                    calcPressureLow.SetValue(valLow, PressureUnit.Pa);
                    calcPressureHigh.SetValue(valHigh, PressureUnit.Pa);

                    IDU.m_strAllowPressureRange = "{0}~{1}".FormatWith(calcPressureLow.CalcValue >= 0 ? calcPressureLow.UIValue : 0, calcPressureHigh.UIValue);

                    if (calcPressureLow.CalcValue <= IDUDgnContext.m_douDgnPressure.CalcValue &&
                        IDUDgnContext.m_douDgnPressure.CalcValue <= calcPressureHigh.CalcValue)
                    {
                        ret = true;
                    }
                }
                else if (strOptions.Length == 1)
                {
                    // The single value goes straight into the comparison without conversion
                    // through Pressure, so it passes only when it equals the design CalcValue
                    // exactly.
                    double val = Convert.ToDouble(strOptions[0]);

                    if (val <= IDUDgnContext.m_douDgnPressure.CalcValue &&
                        IDUDgnContext.m_douDgnPressure.CalcValue <= val)
                    {
                        ret = true;
                    }
                    else
                    {
                        IDU.m_strAllowPressureRange = "{0}~{1}".FormatWith(val, val);
                    }
                }
            }
            else
            {

                // Every unit that is neither a Duct nor a RoofTop selector is handled as
                // UmatchIDU; any other type makes the cast return null and the next member access
                // throw.
                UmatchIDU IDU = Unit as UmatchIDU;

                string model = IDU.m_strModel;

                string[] strOptions = IDU.m_strOptionalPressure.Split(new char[] { '~' });
                if (strOptions.Length == 2)
                {
                    double valLow = 0;
                    double valHigh = 0;

                    strOptions[0].ToDoubleForDB(out valLow);
                    strOptions[1].ToDoubleForDB(out valHigh);

                    Pressure calcPressureLow = new Pressure();
                    Pressure calcPressureHigh = new Pressure();

                    // As in the RoofTop branch, the values are taken as Pa.
                    calcPressureLow.SetValue(valLow, PressureUnit.Pa);
                    calcPressureHigh.SetValue(valHigh, PressureUnit.Pa);

                    IDU.m_strAllowPressureRange = "{0}~{1}".FormatWith(calcPressureLow.CalcValue >= 0 ? calcPressureLow.UIValue : 0, calcPressureHigh.UIValue);

                    if (calcPressureLow.CalcValue <= IDUDgnContext.m_douDgnPressure.CalcValue &&
                        IDUDgnContext.m_douDgnPressure.CalcValue <= calcPressureHigh.CalcValue)
                    {
                        ret = true;
                    }
                }
                else if (strOptions.Length == 1)
                {
                    double val = Convert.ToDouble(strOptions[0]);
                    if (val <= IDUDgnContext.m_douDgnPressure.CalcValue &&
                        IDUDgnContext.m_douDgnPressure.CalcValue <= val)
                    {
                        ret = true;
                    }
                    else
                    {
                        IDU.m_strAllowPressureRange = "{0}~{1}".FormatWith(val, val);
                    }
                }
            }
            return ret;
        }

        public void UpdataPressure(BaseIDUInfo Unit, BaseIDUDgnContext IDUDgnContext)
        {
            // Runs the matching check only to refresh m_strAllowPressureRange and
            // m_strCorrAirFlow; the bool result is discarded. The context is cast with 'as', so it
            // must be the kind the chosen check expects. Other indoor types are left unchanged.
            switch (Unit.m_IDUType)
            {
                case IDUType.Duct:
                    this.SatifyPressure_ForDuctUnit(Unit, IDUDgnContext as NormalIDUDgnContext);
                    break;

                case IDUType.FreshAir_D:
                    this.SatifyPressure_ForFreshAir_DUnit(Unit as FreshAir_D, IDUDgnContext as FreshAirDgnContex);
                    break;

                case IDUType.FreshAir_X:
                    this.SatifyPressure_ForFreshAir_XUnit(Unit as FreshAir_X, IDUDgnContext as FreshAirDgnContex);
                    break;

                case IDUType.Umatch_Duct:
                    this.SatifyPressure_ForUmatchDuctUnit(Unit, IDUDgnContext as NormalIDUDgnContext);
                    break;

                default:
                    break;
            }
        }

        public bool SatifyPressure_ForUmatchDuctUnit(BaseIDUInfo Unit, NormalIDUDgnContext IDUDgnContext)
        {
            // Same range or single-value check as the Umatch branch of SatifyPressure_ForDuctUnit,
            // but it also loads missing data for Umatch selectors. Returns false without touching
            // the unit when it is not a UmatchIDU.
            bool ret = false;

            if (Unit as UmatchIDU is UmatchIDU)
            {
                UmatchIDU IDU = Unit as UmatchIDU;

                string model = IDU.m_strModel;
                //判断单位
                bool isMetric = !model.Trim().EndsWith(")");

                // Data is loaded only when the string is null; an already loaded string, even an
                // empty one, is used as it is.
                if (IDU.m_strOptionalPressure == null&& Unit.m_SelectorType == SelectorType.Umatch)
                {
                    DBIDUSeriesHelper dbHelper = new DBIDUSeriesHelper();
                    dbHelper.GetUmatchDuctPressuer(IDU);
                }

                string[] strOptions = IDU.m_strOptionalPressure.Split(new char[] { '~' });
                if (strOptions.Length == 2)
                {
                    double valLow = 0;
                    double valHigh = 0;

                    strOptions[0].ToDoubleForDB(out valLow);
                    strOptions[1].ToDoubleForDB(out valHigh);

                    Pressure calcPressureLow = new Pressure();
                    Pressure calcPressureHigh = new Pressure();

                    // The values are always treated as Pa, regardless of isMetric.
                    calcPressureLow.SetValue(valLow, PressureUnit.Pa);
                    calcPressureHigh.SetValue(valHigh, PressureUnit.Pa);

                    IDU.m_strAllowPressureRange = "{0}~{1}".FormatWith(calcPressureLow.CalcValue >= 0 ? calcPressureLow.UIValue : 0, calcPressureHigh.UIValue);

                    if (calcPressureLow.CalcValue <= IDUDgnContext.m_douDgnPressure.CalcValue &&
                        IDUDgnContext.m_douDgnPressure.CalcValue <= calcPressureHigh.CalcValue)
                    {
                        ret = true;
                    }
                }
                else if (strOptions.Length == 1)
                {
                    double val = Convert.ToDouble(strOptions[0]);
                    if (val <= IDUDgnContext.m_douDgnPressure.CalcValue &&
                        IDUDgnContext.m_douDgnPressure.CalcValue <= val)
                    {
                        ret = true;
                    }
                    else
                    {
                        IDU.m_strAllowPressureRange = "{0}~{1}".FormatWith(val, val);
                    }
                }
            }

            return ret;
        }

        public string SatifyPressure_ForFreshAir_DUnit(FreshAir_D IDU, double dgnWindLoad,out string m_strCorrAirFlow)
        {
            // Display-only twin of the bool overload: the same series-73 range rule, interpolation
            // and fallback text, but no pressure comparison. It returns the allowed-pressure text
            // and passes the corrected air flow out, storing both on the unit.
            WindVol dgnWind = new WindVol() { UIValue = dgnWindLoad };

            //  pattern 1 片方の範囲内
            //
            //  1.5/  2.0/  2.7/  3.0    [m/s]   
            //   |     |     |     |        
            //         ↑風量範囲内

            //  　       ↓風量設計上限値/風量設計下限値[m/s]
            //  　       (1.7)      (2.8)

            bool isInRange;
            if (IDU.m_iSeriesID == 73)
            {
                isInRange = IDU.m_douWindLow.UIValue < dgnWind.UIValue &&
                            dgnWind.UIValue <= IDU.m_douWindHigh.UIValue;
            }
            else
            {
                isInRange = IDU.m_douWindLow.UIValue <= dgnWind.UIValue &&
                            dgnWind.UIValue <= IDU.m_douWindHigh.UIValue;
            }

            if (isInRange)
            {
                double PressHighA = (dgnWind.CalcValue - IDU.m_douWindLow.CalcValue) /
                                    (IDU.m_douWindHigh.CalcValue - IDU.m_douWindLow.CalcValue) *
                                    (IDU.m_douPressureLow_WH.CalcValue - IDU.m_douPressureLow_WL.CalcValue) +
                                    IDU.m_douPressureLow_WL.CalcValue;
                double PressHighB = (dgnWind.CalcValue - IDU.m_douWindLow.CalcValue) /
                                    (IDU.m_douWindHigh.CalcValue - IDU.m_douWindLow.CalcValue) *
                                    (IDU.m_douPressureHigh_WH.CalcValue - IDU.m_douPressureHigh_WL.CalcValue) +
                                    IDU.m_douPressureHigh_WL.CalcValue;

                Pressure CalcPressA = new Pressure();
                CalcPressA.CalcValue = PressHighA;
                Pressure CalcPressB = new Pressure();
                CalcPressB.CalcValue = PressHighB;

                if (double.IsInfinity(CalcPressA.CalcValue) || double.IsInfinity(CalcPressB.CalcValue))
                {
                    IDU.m_strAllowPressureRange = "{0}~{1}".FormatWith(IDU.m_douPressureLow_WH.UIValue, IDU.m_douPressureHigh_WH.UIValue);
                }
                else
                {
                    IDU.m_strAllowPressureRange = "{0}~{1}".FormatWith(CalcPressA.UIValue, CalcPressB.UIValue);
                }

                // Here the design value is the raw double, formatted as given.
                IDU.m_strCorrAirFlow = dgnWindLoad.ToString();
            }
            else
            {
                IDU.m_strAllowPressureRange = "{0}~{1}".FormatWith(IDU.m_douPressureLow_WH.UIValue, IDU.m_douPressureHigh_WL.UIValue);
                IDU.m_strCorrAirFlow = "{0}~{1}".FormatWith(IDU.m_douWindLow.UIValue, IDU.m_douWindHigh.UIValue);
            }

            m_strCorrAirFlow = IDU.m_strCorrAirFlow;
            return IDU.m_strAllowPressureRange;
        }

        public string SatifyPressure_ForFreshAir_XUnit(FreshAir_X IDU)
        {
            // Builds the same '/'-joined list of 50-unit bands as the bool overload, tests no
            // design pressure, and returns the text it stored on the unit.
            string model = IDU.m_strModel;
            bool isMetric = IDU.m_IDUSeriesType.m_IsMetric;

            string[] strOptions = IDU.m_strOptionalPressure.Split(new char[] { '|' });
            if (strOptions.Length != 0)
            {
                Pressure calcPressure = new Pressure() { CalcValue = 50 };
                IDU.m_strAllowPressureRange = string.Empty;
                for (int i = 0; i < strOptions.Length; i++)
                {
                    double val = 0;
                   strOptions[i].ToDoubleForDB(out val);
                    Pressure option = new Pressure();

                    if (isMetric)
                    {
                        option.SetValue(val, PressureUnit.Pa);
                    }
                    else
                    {
                        option.SetValue(val, PressureUnit.inWG);
                    }
                    IDU.m_strAllowPressureRange += "{0}~{1}/".FormatWith(option.UIValue - calcPressure.UIValue, option.UIValue);
                }

                IDU.m_strAllowPressureRange = IDU.m_strAllowPressureRange.TrimEnd('/');
            }

            return IDU.m_strAllowPressureRange;
        }

        public string SatifyPressure_ForDuctUnit(Duct IDU)
        {
            // Rebuilds only the Duct display text; it never loads from the database, so
            // m_strOptionalPressure must already be set. With a part count other than one or two,
            // the existing text is returned unchanged.
            if (IDU is Duct)
            {
                string model = IDU.m_strModel;
                bool isMetric = IDU.m_IDUSeriesType.m_IsMetric;

                string[] strOptions = IDU.m_strOptionalPressure.Split(new char[] { '~' });
                if (strOptions.Length == 2)
                {
                    double valLow = 0;
                    double valHigh = 0;

                    strOptions[0].ToDoubleForDB(out valLow);
                    strOptions[1].ToDoubleForDB(out valHigh);

                    Pressure calcPressureLow = new Pressure();
                    Pressure calcPressureHigh = new Pressure();
                    if (isMetric)
                    {
                        calcPressureLow.SetValue(valLow, PressureUnit.Pa);
                        calcPressureHigh.SetValue(valHigh, PressureUnit.Pa);
                    }
                    else
                    {
                        calcPressureLow.SetValue(valLow, PressureUnit.inWG);
                        calcPressureHigh.SetValue(valHigh, PressureUnit.inWG);
                    }

                    IDU.m_strAllowPressureRange = "{0}~{1}".FormatWith(calcPressureLow.CalcValue >= 0 ? calcPressureLow.UIValue : 0, calcPressureHigh.UIValue);
                    
                }
                else if (strOptions.Length == 1)
                {
                    // A single value yields 'val~val' from the raw number without unit conversion.
                    double val = Convert.ToDouble(strOptions[0]);
                    IDU.m_strAllowPressureRange = "{0}~{1}".FormatWith(val, val);
                }
            }


            return IDU.m_strAllowPressureRange;
        }

        public List<BaseIDUInfo> ModifyAllUnitCapacity(CalcSetting Setting, List<BaseIDUInfo> ltIDU, BaseIDUDgnContext IDUDgnContext)
        {
            // Units are processed concurrently against the same Setting and context. Reassigning
            // the lambda parameter does not change the list; results reach the caller because each
            // call updates and returns the unit object it was given.
            Parallel.ForEach(ltIDU, item =>
            {
                item = this.CalcUnitActualCapa(Setting, item, IDUDgnContext);
            });

            // Returns the same list instance that was passed in, in its original order.
            return ltIDU;
        }

        public BaseIDUInfo CalcUnitActualCapa(CalcSetting Setting, BaseIDUInfo IDU, BaseIDUDgnContext IDUDgnContext)
        {
            // Fills the correction coefficients for the unit's selector type, then lets the unit
            // compute its actual capacity; a coefficient whose option flag is off is set to 1.
            // Selector types other than VRF, Umatch and RoofTop come back unchanged.
            try
            {
                if (IDU.m_SelectorType == SelectorType.VRF)
                {
                    if (Setting.m_IdrModifyFactorOption.m_Environment_C)
                    {
                        IDU.m_douCoeff_m_C = CoefficientHelper.GetIDUCoeff_m_C(IDUDgnContext.m_dgnCondition_C);
                    }
                    else
                    {
                        IDU.m_douCoeff_m_C = 1;
                    }

                    if (Setting.m_IdrModifyFactorOption.m_Environment_H)
                    {
                        IDU.m_douCoeff_m_H = CoefficientHelper.GetIDUCoeff_m_H(IDUDgnContext.m_dgnCondition_H);
                    }
                    else
                    {
                        IDU.m_douCoeff_m_H = 1;
                    }

                    if (Setting.m_IdrModifyFactorOption.m_LengthFall_C)
                    {
                        // The piping coefficient depends on ODU type, pipe length, height
                        // difference and ODU capacity, all taken from the design context as
                        // CalcValues.
                        IDU.m_douCoeff_b_C = CoefficientHelper.GetIDUCoeff_b_C(IDUDgnContext.m_ODUType,
                                                                  IDUDgnContext.m_douLengthToODU.CalcValue,
                                                                  IDUDgnContext.m_douFailToODU.CalcValue,
                                                                  IDUDgnContext.m_douODUCapacity.CalcValue);
                    }
                    else
                    {
                        IDU.m_douCoeff_b_C = 1;
                    }

                    if (Setting.m_IdrModifyFactorOption.m_LengthFall_H)
                    {
                        IDU.m_douCoeff_b_H = CoefficientHelper.GetIDUCoeff_b_H(IDUDgnContext.m_ODUType,
                                                                  IDUDgnContext.m_douLengthToODU.CalcValue,
                                                                  IDUDgnContext.m_douFailToODU.CalcValue,
                                                                  IDUDgnContext.m_douODUCapacity.CalcValue);
                    }
                    else
                    {
                        IDU.m_douCoeff_b_H = 1;
                    }

                    if (Setting.m_IdrModifyFactorOption.m_c)
                    {
                        // This coefficient is looked up from the heating design condition.
                        IDU.m_douCoeff_c = CoefficientHelper.
                            GetCoeff_c(IDUDgnContext.m_dgnCondition_H);
                    }
                    else
                    {
                        IDU.m_douCoeff_c = 1;
                    }

                    if (Setting.m_IdrModifyFactorOption.m_n)
                    {
                        // Depends on the cooling condition plus the unit's series flag and rated
                        // capacity, so units sharing one context can get different values.
                        IDU.m_douCoeff_n = CoefficientHelper.
                            GetIDUCoeff_n(IDUDgnContext.m_dgnCondition_C, IDU.m_strSeriesFlag, IDU.m_douUnitCapa.CalcValue);

                    }
                    else
                    {
                        IDU.m_douCoeff_n = 1;
                    }

                    // Water-source outdoor series get 1 even when the altitude option is on.
                    if (Setting.m_IdrModifyFactorOption.m_e&&
                        IDUDgnContext.m_ODUType.m_SeriesType != ODUSeriesType.Water)
                    {
                        IDU.m_douCoeff_e = CoefficientHelper.GetIDUCoeff_e(IDUDgnContext.m_douAltitude.CalcValue);
                    }
                    else
                    {
                        IDU.m_douCoeff_e = 1;
                    }

                    // Runs last so the capacity calculation sees all six coefficients set above.
                    IDU.CalcActualCapa();
                }
                else if (IDU.m_SelectorType == SelectorType.Umatch)
                {

                    // Every Umatch selector unit is treated as UmatchIDU; any other type makes the
                    // cast return null, a later access throws, and the catch below logs it.
                    UmatchIDU tempUmatchIDU = IDU as UmatchIDU;

                    //ua
                    if (Setting.m_IdrModifyFactorOption.m_Environment_C)
                    {
                        // Without linked ODU info there is no coefficient type to look up, so 1 is
                        // used.
                        if (tempUmatchIDU.m_UmatchODUInfo == null)
                        {
                            tempUmatchIDU.m_douCoeff_u_a_C = 1;
                        }
                        else
                        {
                            // The cooling lookup also takes the capacity switch, while the heating
                            // one below does not; the final false picks the non-PI variant.
                            tempUmatchIDU.m_douCoeff_u_a_C = CoefficientHelper.
                           GetCoeff_u_a_or_PI_C(tempUmatchIDU.m_UmatchODUInfo.m_Coeff_A_Type, (int)tempUmatchIDU.m_IDUType, tempUmatchIDU.m_CapSwitch, IDUDgnContext.m_dgnCondition_C, false);
                        }
                    }
                    else
                    {
                        tempUmatchIDU.m_douCoeff_u_a_C = 1;
                    }


                    if (Setting.m_IdrModifyFactorOption.m_Environment_H)
                    {
                        if (tempUmatchIDU.m_UmatchODUInfo == null)
                        {
                            tempUmatchIDU.m_douCoeff_u_a_H = 1;
                        }
                        else
                        {
                            tempUmatchIDU.m_douCoeff_u_a_H = CoefficientHelper.
                           GetCoeff_u_a_or_PI_H(tempUmatchIDU.m_UmatchODUInfo.m_Coeff_A_Type, (int)tempUmatchIDU.m_IDUType, IDUDgnContext.m_dgnCondition_H, false);
                        }
                    }
                    else
                    {
                        tempUmatchIDU.m_douCoeff_u_a_H = 1;
                    }

                    //ub
                    if (Setting.m_IdrModifyFactorOption.m_LengthFall_C || Setting.m_IdrModifyFactorOption.m_LengthFall_H)
                    {
                        // One length coefficient serves both modes and is computed when either
                        // length option is on.
                        if (tempUmatchIDU.m_UmatchODUInfo == null)
                        {
                            tempUmatchIDU.m_douCoeff_u_b = 1;
                        }
                        else
                        {
                            // The height difference is passed as an absolute value, so an ODU
                            // above or below the indoor unit gives the same factor.
                            tempUmatchIDU.m_douCoeff_u_b = CoefficientHelper.
                           GetIDUCoeff_u_b(tempUmatchIDU.m_UmatchODUInfo.m_Coeff_B_Type, tempUmatchIDU.m_CapSwitch, IDUDgnContext.m_douLengthToODU.CalcValue, Math.Abs(IDUDgnContext.m_douFailToODU.CalcValue));
                        }
                    }
                    else
                    {
                        tempUmatchIDU.m_douCoeff_u_b = 1;
                    }

                    tempUmatchIDU.CalcActualCapa();
                    return tempUmatchIDU;
                }
                else if (IDU.m_SelectorType == SelectorType.RoofTop)
                {
                    // Every RoofTop selector unit is treated as a RoofTop instance.
                    RoofTop tmpRoof = IDU as RoofTop;

                    if (Setting.m_IdrModifyFactorOption.m_Environment_C)
                    {
                        tmpRoof.m_douCoeff_RT_a_C = CoefficientHelper.
                        GetCoeff_rt_a_C_OR_PI(tmpRoof.m_Coeff_A_Type, IDUDgnContext.m_dgnCondition_C, false);
                    }
                    else
                    {
                        tmpRoof.m_douCoeff_RT_a_C = 1;
                    }

                    if (Setting.m_IdrModifyFactorOption.m_Environment_H)
                    {
                        tmpRoof.m_douCoeff_RT_a_H = CoefficientHelper.
                        GetCoeff_rt_a_H_OR_PI(tmpRoof.m_Coeff_A_Type, IDUDgnContext.m_dgnCondition_H, false);
                    }
                    else
                    {
                        tmpRoof.m_douCoeff_RT_a_H = 1;
                    }

                    //修正系数（額定運転）, correction factor of rated operation
                    tmpRoof.m_douCoeff_rt_a_PI_C = CoefficientHelper.GetCoeff_rt_a_C_OR_PI(tmpRoof.m_Coeff_A_Type, IDUDgnContext.m_dgnCondition_C, true);
                    // Unlike the option-driven coefficients above, this PI pair is computed on
                    // every call with the flag set to true, whatever the settings.
                    tmpRoof.m_douCoeff_rt_a_PI_H = CoefficientHelper.GetCoeff_rt_a_H_OR_PI(tmpRoof.m_Coeff_A_Type, IDUDgnContext.m_dgnCondition_H, true);

                    // Capacity is computed only after both the option-driven and rated-operation
                    // coefficients are in place.
                    tmpRoof.CalcActualCapa();
                    return tmpRoof;

                }

            }
            catch (Exception ex)
            {
                // Because the exception is logged and not rethrown, one failing unit does not stop
                // the parallel loop in ModifyAllUnitCapacity; the unit keeps whatever coefficients
                // were set before the failure.
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            // VRF units and failed calls end here, returning the same object that was passed in.
            return IDU;
        }
    }
}
