/*
 * Holds one area in square metres, square inches and square feet at once, so reading any unit
 * needs no conversion. The setters and TryParse write through SetValue, which stores the given
 * unit and recomputes the other two from it. The getters only pick a cached field and optionally
 * round it. UIValue_ft2 reads and writes in whatever unit UnitsSetting.AreaUnit names at the
 * moment of the call. CalcValue is fixed to square metres, and both views share the same three
 * fields.
 */
using System;

namespace VRFCommon.Units.Enum
{
    /// <summary>
    /// 面积
    /// </summary>
    [Serializable]
    [System.ComponentModel.TypeConverter(typeof(UnitsTypeConverter))]
    public struct Area2
    {
        /// <summary>
        /// UI用值，具体看UnitsSetting.AreaUnit
        /// </summary>
        public double UIValue_ft2
        {
            // Rounds to UnitsSetting.UIPrecision places, 2 unless changed; for example, 1 m² reads
            // as 10.76 when AreaUnit is ft2.
            get { return GetValue(UnitsSetting.AreaUnit, UnitsSetting.UIPrecision); }
            set { SetValue(value, UnitsSetting.AreaUnit); }
        }
        /// <summary>
        /// 计算用值，单位m2
        /// </summary>
        public double CalcValue
        {
            get { return GetValue(AreaUnit.m2, UnitsSetting.CalcPrecision); }
            set { SetValue(value, AreaUnit.m2); }
        }
        /// <summary>
        /// A failed parse sets NaN and returns false.
        /// </summary>
        public static bool TryParse(string obj, AreaUnit UnitType, out Area2 result)
        {
            result = new Area2();
            bool IsSuccessed = true;
            double temp = double.NaN;
            if (obj.ToDouble(out temp))
            {
                result.SetValue(temp, UnitType);
            }
            else
            {
                // A failed parse still goes through SetValue, so all three fields become NaN and
                // false is returned; an AreaUnit that SetValue does not handle throws here instead
                // of returning false.
                result.SetValue(double.NaN, UnitType);
                IsSuccessed = false;
            }
            return IsSuccessed;
        }
        private double _m2;
        private double _in2;
        private double _ft2;

        public double GetValue(AreaUnit UnitType, int Precision)
        {
            switch (UnitType)
            {
                case AreaUnit.m2:
                    // Midpoints round away from zero: with Precision 2, 0.125 gives 0.13 rather
                    // than the banker's 0.12.
                    return Math.Round(_m2, Precision, MidpointRounding.AwayFromZero);

                case AreaUnit.in2:
                    return Math.Round(_in2, Precision, MidpointRounding.AwayFromZero);

                case AreaUnit.ft2:
                    return Math.Round(_ft2, Precision, MidpointRounding.AwayFromZero);

                default:
                    return double.NaN;
            }
        }
        /// <summary>
        /// 获取值
        /// </summary>
        /// <param name="UnitType"></param>
        /// <returns></returns>
        public double GetValue(AreaUnit UnitType)
        {
            // Returns the unrounded cached value, so chained conversions do not pick up rounding
            // at each step.
            switch (UnitType)
            {
                case AreaUnit.m2:
                    return _m2;

                case AreaUnit.in2:
                    return _in2;

                case AreaUnit.ft2:
                    return _ft2;

                default:
                    return double.NaN;
            }
        }
        /// <summary>
        /// 设置值
        /// </summary>
        /// <param name="value"></param>
        /// <param name="UnitType"></param>
        public void SetValue(double value, AreaUnit UnitType)
        {
            switch (UnitType)
            {
                case AreaUnit.m2:
                    _m2 = value;
                    // Square metres are the pivot in this branch: 1 m² gives _ft2 = 10.7639 and
                    // then _in2 = 10.7639 × 144 = 1550.0016.
                    _ft2 = _m2 * 10.7639;
                    _in2 = _ft2 * 144;
                    break;

                case AreaUnit.in2:
                    _in2 = value;
                    // Feet are derived first and metres from feet: 1440 in² gives 10 ft², then 10
                    // / 10.7639 ≈ 0.929 m².
                    _ft2 = _in2 / 144;
                    _m2 = _ft2 / 10.7639;
                    break;

                case AreaUnit.ft2:
                    _ft2 = value;
                    _in2 = _ft2 * 144;
                    _m2 = _ft2 / 10.7639;
                    break;

                default:
                    // All fields are set to NaN before throwing, so a caller that catches the
                    // exception holds NaN rather than a mix of old and new values.
                    _m2 = double.NaN;
                    _in2 = double.NaN;
                    _ft2 = double.NaN;
                    throw new NotImplementedException("缺少单位转换类型：" + UnitType.ToString());
            }
        }

        /// <summary>
        /// Copies all three cached fields into a new value; assigning the struct copies the same
        /// fields.
        /// </summary>
        public Area2 Copy()
        {
            return new Area2
            {
                _ft2 = _ft2,
                _in2 = _in2,
                _m2 = _m2
            };
        }
    }
}
