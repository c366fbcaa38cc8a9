/*
 * Holds one length in metres, feet, millimetres and inches at once. SetValue takes one unit and
 * derives the rest, using 0.3048 m per foot, 12 inches per foot and 1000 mm per metre. UIValue
 * shows the length in UnitsSetting.LengthUnit and UIValue_Size shows it in UnitsSetting.SizeUnit,
 * both rounded to UIPrecision, while CalcValue is always metres at CalcPrecision. The
 * TypeConverter attribute attaches UnitsTypeConverter to the type, and TryParse turns text that
 * does not parse into NaN in every unit.
 */
using System;
using VRFCommon.Units;
using VRFCommon.Units.Enum;

namespace VRFCommon.Units
{
    [Serializable]
    [System.ComponentModel.TypeConverter(typeof(UnitsTypeConverter))]
    public struct Length
    {
        #region 单位
        /// <summary>
        /// All four fields describe the same length and are written only by SetValue and Copy. A
        /// default struct is 0 in every unit.
        /// </summary>
        private double _m;
        private double _ft;
        private double _mm;
        private double _inch;
        #endregion

        #region 显示数据
        public double UIValue
        {
            get { return GetValue(UnitsSetting.LengthUnit, UnitsSetting.UIPrecision); }
            set
            {
                SetValue(value, UnitsSetting.LengthUnit);
            }
        }

        /// <summary>
        /// The same stored length shown in the size unit setting instead of the length unit, so one
        /// value can serve both displays.
        /// </summary>
        public double UIValue_Size
        {
            get { return GetValue(UnitsSetting.SizeUnit, UnitsSetting.UIPrecision); }
            set
            {
                SetValue(value, UnitsSetting.SizeUnit);
            }
        }

        #endregion

        #region 采购计算数据
        public double CalcValue
        {
            get { return GetValue(LengthUnit.m, UnitsSetting.CalcPrecision); }
            set
            {
                SetValue(value, LengthUnit.m);
            }
        }
        #endregion

        #region 方法
        public static bool TryParse(string obj, LengthUnit UnitType, out Length result)
        {
            result = new Length();

            bool isSave = true;

            double tempData = double.NaN;
            if (obj.ToDouble(out tempData))
            {
                result.SetValue(tempData, UnitType);
            }
            else
            {
                result.SetValue(Double.NaN, UnitType);
                isSave = false;
            }

            return isSave;
        }


        /// <summary>
        /// Rounds half away from zero. An unknown unit gives NaN rather than an exception.
        /// </summary>
        public double GetValue(LengthUnit UnitType, int Precision)
        {
            switch (UnitType)
            {
                case VRFCommon.Units.Enum.LengthUnit.ft:
                    return Math.Round(_ft, Precision, MidpointRounding.AwayFromZero);
                case VRFCommon.Units.Enum.LengthUnit.m:
                    return Math.Round(_m, Precision, MidpointRounding.AwayFromZero);
                case VRFCommon.Units.Enum.LengthUnit.mm:
                    return Math.Round(_mm, Precision, MidpointRounding.AwayFromZero);
                case VRFCommon.Units.Enum.LengthUnit.inch:
                    return Math.Round(_inch, Precision, MidpointRounding.AwayFromZero);
                default:
                    break;
            }
            return double.NaN;
        }
        public double GetValue(LengthUnit UnitType)
        {
            switch (UnitType)
            {
                case VRFCommon.Units.Enum.LengthUnit.ft:
                    return _ft;
                case VRFCommon.Units.Enum.LengthUnit.m:
                    return _m;
                case VRFCommon.Units.Enum.LengthUnit.mm:
                    return _mm;
                case VRFCommon.Units.Enum.LengthUnit.inch:
                    return _inch;
                default:
                    break;
            }
            return double.NaN;
        }

        public void SetValue(double value, LengthUnit UnitType)
        {
            switch (UnitType)
            {
                case VRFCommon.Units.Enum.LengthUnit.ft:
                    {
                        _ft = value;
                        _inch = _ft * 12;
                        // Example: 10 ft gives 120 in, 3.048 m and 3048 mm.
                        _m = _ft * 0.3048;
                        _mm = _m * 1000;
                    }
                    break;
                case VRFCommon.Units.Enum.LengthUnit.m:
                    {
                        _m = value;
                        _mm = _m * 1000;
                        // Example: 1 m gives 1000 mm, about 3.2808 ft and about 39.37 in.
                        _ft = _m / 0.3048;
                        _inch = _ft * 12;
                    }
                    break;
                case VRFCommon.Units.Enum.LengthUnit.mm:
                    {
                        _mm = value;
                        // Example: 25.4 mm gives 0.0254 m, then about 0.08333 ft, then 1 in,
                        // within floating-point error.
                        _m = _mm / 1000;
                        _ft = _m / 0.3048;
                        _inch = _ft * 12;
                    }
                    break;
                case VRFCommon.Units.Enum.LengthUnit.inch:
                    {
                        _inch = value;
                        // Example: 6 in gives 0.5 ft, then 0.1524 m, then 152.4 mm.
                        _ft = _inch / 12;
                        _m = _ft * 0.3048;
                        _mm = _m * 1000;
                    }
                    break;
                default:
                    _ft = double.NaN;
                    _m = double.NaN;
                    _mm = double.NaN;
                    _inch = double.NaN;
                    // Every field is set to NaN before the throw, so the value stays unusable if
                    // the exception is caught.
                    throw new NotImplementedException("缺少单位转换类型：" + UnitType.ToString());
            }
        }

        /// <summary>
        /// Copies all four fields, so the copy matches the original in every unit without
        /// converting again.
        /// </summary>
        public Length Copy()
        {
            Length len = new Length();
            len._ft = this._ft;
            len._inch = this._inch;
            len._m = this._m;
            len._mm = this._mm;

            return len;
        }

        #endregion
    }
}
