/*
 * Holds one wire cross-section in square millimetres and square inches, plus an AWG field. It is a
 * class rather than a struct, so instances are shared by reference. SetValue accepts mm2 or in2,
 * stores it and derives the other area through 645.16. Reads round mm² to 2 places and in² to 4,
 * fixed here rather than taken from UnitsSetting. UIValue has no setter and picks the area by
 * UnitsSetting.CalcType.
 */
using VRFCommon.Units.Enum;
using System;

namespace VRFCommon.Units
{
    /// <summary>
    /// 线管尺寸
    /// </summary>
    [Serializable]
    public class WringDia
    {
        /// <summary>
        /// 计算用值，单位mm2
        /// </summary>
        public double CalcValue
        {
            get { return GetValue(WringDiaUnit.mm2); }
            // Writes go through SetValue as mm², refreshing the in² and AWG fields as well.
            set { SetValue(value, WringDiaUnit.mm2); }
        }
        /// <summary>
        /// UI用值，具体看UnitsSetting.CalcType
        /// </summary>
        public double UIValue
        {
            get { return GetValue(UnitsSetting.CalcType); }
        }
        private double _mm2;
        private double _AWG;
        private double _in2;
        public void SetValue(double Value, WringDiaUnit UnitType)
        {
            // A unit other than mm2 or in2, AWG included, matches no case and leaves every field
            // unchanged, with no exception.
            switch (UnitType)
            {
                case WringDiaUnit.mm2:
                    _mm2 = Value;
                    // For example, 645.16 mm² gives exactly 1 in² here.
                    _in2 = _mm2 / 645.16;
                    _AWG = CvertToAWG(_mm2);
                    break;

                case WringDiaUnit.in2:
                    _in2 = Value;
                    // The inverse of the mm2 branch: 2 in² gives 2 × 645.16 = 1290.32 mm².
                    _mm2 = _in2 * 645.16;
                    _AWG = CvertToAWG(_mm2);
                    break;
            }
        }
        /// <summary>
        /// 获取值
        /// </summary>
        /// <param name="UnitType"></param>
        /// <returns></returns>
        public double GetValue(WringDiaUnit UnitType)
        {
            switch (UnitType)
            {
                case WringDiaUnit.mm2:
                    return Math.Round(_mm2, 2, MidpointRounding.AwayFromZero);

                case WringDiaUnit.in2:
                    return Math.Round(_in2, 4, MidpointRounding.AwayFromZero);

                case WringDiaUnit.AWG:
                    // The AWG value is returned without rounding.
                    return _AWG;

                default:
                    return 0;
            }
        }
        /// <summary>
        /// 获得值
        /// </summary>
        /// <param name="UnitType"></param>
        /// <returns></returns>
        public double GetValue(CalcType UnitType)
        {
            switch (UnitType)
            {
                case CalcType.Metric:
                    return Math.Round(_mm2, 2, MidpointRounding.AwayFromZero);

                case CalcType.Imperial:
                    return Math.Round(_in2, 4, MidpointRounding.AwayFromZero);

                default:
                    // Any CalcType other than Metric or Imperial reads as 0, not NaN as in the
                    // other quantity types.
                    return 0;
            }
        }
        private double CvertToAWG(double value)
        {
            double result = 0;
            return result;
        }

        public WringDia Copy()
        {
            // Because this is a class, plain assignment would share one instance; this builds a
            // separate one with the same three fields.
            WringDia w = new WringDia();
            w._AWG = _AWG;
            w._in2 = _in2;
            w._mm2 = _mm2;
            return w;
        }
    }
}
