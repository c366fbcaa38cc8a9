/*
 * Turns the current UnitsSetting choices into display strings, one property per kind of quantity.
 * Each property is evaluated afresh on every get, so labels follow any later change to the
 * settings. Each getter compares the setting against the units it knows and returns the literal
 * text "NaN" when none match, so an unmapped unit shows as that text instead of failing. A label
 * matches a quantity's UIValue when both read the same UnitsSetting property, as AreaSymbol and
 * Area2.UIValue_ft2 both read AreaUnit.
 */
using VRFCommon.Units.Enum;
using System;

namespace VRFCommon.Units
{
    /// <summary>
    /// 度量单位
    /// </summary>
    [Serializable]
    public static class UnitsSymbol
    {
        /// <summary>
        /// 功率符号
        /// </summary>
        public static string PowerSymbol
        {
            get
            {
                // Reads PowerUnit, which is separate from CapacityUnit though both hold an
                // EnergyUnit; only W and kW are mapped here.
                if (UnitsSetting.PowerUnit == EnergyUnit.W)
                {
                    return "W";
                }
                if (UnitsSetting.PowerUnit == EnergyUnit.kW)
                {
                    return "kW";
                }
                return "NaN";
            }
        }
        /// <summary>
        /// 风量符号
        /// </summary>  
        public static string WindVolSymbol
        {
            get
            {
                // Cubic metres per hour is written with a superscript-three character, not the
                // digit 3; WaterFlowSymbol uses the same text for its m3h case.
                if (UnitsSetting.WindVolUnit == WindVolUnit.m3h)
                {
                    return "m³/h";
                }
                if (UnitsSetting.WindVolUnit == WindVolUnit.CFM)
                {
                    return "CFM";
                }
                return "NaN";
            }
        }
        /// <summary>
        /// 水流量符号
        /// </summary>
        public static string WaterFlowSymbol
        {
            get
            {
                if (UnitsSetting.WaterFlowUnit == WaterFlowUnit.m3h)
                {
                    return "m³/h";
                }
                if (UnitsSetting.WaterFlowUnit == WaterFlowUnit.GPM)
                {
                    return "GPM";
                }
                return "NaN";
            }
        }
        /// <summary>
        /// 压力符号
        /// </summary>
        public static string PressureSymbol
        {
            get
            {
                if (UnitsSetting.PressureUnit == PressureUnit.inWG)
                {
                    // Only inWG and Pa are mapped; any other PressureUnit shows "NaN".
                    return "inWG";
                }
                if (UnitsSetting.PressureUnit == PressureUnit.Pa)
                {
                    return "Pa";
                }
                return "NaN";
            }
        }
        /// <summary>
        /// 温度符号
        /// </summary>
        public static string TemperatureSymbol
        {
            get
            {
                // Uses the single-character Celsius and Fahrenheit symbols rather than a degree
                // sign followed by a letter.
                if (UnitsSetting.TemperatureUnit == TemperatureUnit.C)
                {
                    return "℃";
                }
                if (UnitsSetting.TemperatureUnit == TemperatureUnit.F)
                {
                    return "℉";
                }
                return "NaN";
            }
        }
        /// <summary>
        /// 重量
        /// </summary>
        public static string WeightSymbol
        {
            get
            {
                // Covers the three units that Weight.SetValue converts between, so any value
                // Weight accepts has a label.
                if (UnitsSetting.WeightUnit == WeightUnit.kg)
                {
                    return "kg";
                }
                if (UnitsSetting.WeightUnit == WeightUnit.Lbs)
                {
                    return "Lbs";
                }
                if (UnitsSetting.WeightUnit == WeightUnit.Oz)
                {
                    return "Oz";
                }
                return "NaN";
            }
        }
        /// <summary>
        /// 长度
        /// </summary>
        public static string LengthSymbol
        {
            get
            {
                // Four length units are mapped, with ft and inch shown as "ft" and "in". SizeUnit,
                // though also a LengthUnit, is not read here.
                if (UnitsSetting.LengthUnit == LengthUnit.m)
                {
                    return "m";
                }
                if (UnitsSetting.LengthUnit == LengthUnit.ft)
                {
                    return "ft";
                }
                if (UnitsSetting.LengthUnit == LengthUnit.inch)
                {
                    return "in";
                }
                if (UnitsSetting.LengthUnit == LengthUnit.mm)
                {
                    return "mm";
                }
                return "NaN";
            }
        }
        /// <summary>
        /// 制冷/制热量
        /// </summary>
        public static string CapacitySymbol
        {
            get
            {
                // Capacity in kBtu is shown as a per-hour rate. Only kBtu and kW are mapped, so
                // any other EnergyUnit, W included, shows "NaN".
                if (UnitsSetting.CapacityUnit == EnergyUnit.kBtu)
                {
                    return "kBtu/h";
                }
                if (UnitsSetting.CapacityUnit == EnergyUnit.kW)
                {
                    return "kW";
                }

                return "NaN";
            }
        }

        public static string VolumeSymbol
        {
            get
            {
                // Covers the same two units, L and gal, that Volume converts between.
                if (UnitsSetting.VolumeUnit == VolumeUnit.L)
                {
                    return "L";
                }
                if (UnitsSetting.VolumeUnit == VolumeUnit.gal)
                {
                    return "gal";
                }
                return "NaN";
            }
        }
        /// <summary>
        /// Fixed label that does not depend on any setting.
        /// </summary>
        public static string dm3 { get { return "dm³"; } }

        public static string AreaSymbol
        {
            get
            {
                if (UnitsSetting.AreaUnit == AreaUnit.m2)
                {
                    return "m²";
                }
                if (UnitsSetting.AreaUnit == AreaUnit.ft2)
                {
                    // Imperial areas use the text forms sq.ft and sq.in rather than superscripts.
                    return "sq.ft";
                }
                if (UnitsSetting.AreaUnit == AreaUnit.in2)
                {
                    return "sq.in";
                }
                return "NaN";
            }
        }

        /// <summary>
        /// Constant A-weighted decibel label, independent of every setting.
        /// </summary>
        public static string NosieSymbol { get { return "dB(A)"; } }
        /// <summary>
        /// 线管尺寸
        /// </summary>
        public static string WringDiaSymbol
        {
            get
            {
                // Chosen by CalcType, not WringDiaUnit, matching WringDia.UIValue, which reports
                // mm² for Metric and square inches for Imperial.
                if (UnitsSetting.CalcType == CalcType.Metric)
                {
                    return "mm²";
                }
                if (UnitsSetting.CalcType == CalcType.Imperial)
                {
                    return "sq in";
                }
                return "NaN";
            }
        }
        /// <summary>
        /// 热负载单位
        /// </summary>
        public static string HeatLoadSymbol
        {
            get
            {
                // Heat load labels are per unit area: watts per square metre, or Btu per square
                // foot per hour.
                if (UnitsSetting.HeatLoadUnit == HeatLoadUnit.w_m2)
                {
                    return "w/m²";
                }
                if (UnitsSetting.HeatLoadUnit == HeatLoadUnit.Btu_ft2_h)
                {
                    return "Btu/(ft²×h)";
                }
                return "NaN";
            }
        }
    }
}
