/*
 * Holds one temperature in both Celsius and Fahrenheit. SetValue stores the unit it is given and
 * recomputes the other, and the getters only read a cached field, rounded or not. UIValue follows
 * UnitsSetting.TemperatureUnit at each call. CalcValue is fixed to Celsius at
 * UnitsSetting.CalcPrecision places, so changing the setting changes what UIValue reports without
 * touching the stored values.
 */
using VRFCommon.Units.Enum;
using System;

namespace VRFCommon.Units
{
    /// <summary>
    /// 温度
    /// </summary>
    [Serializable]
    public struct Temperature
    {
        /// <summary>
        /// UI用值，具体看UnitsSetting.TemperatureUnit
        /// </summary>
        public double UIValue
        {
            get { return GetValue(UnitsSetting.TemperatureUnit, UnitsSetting.UIPrecision); }
            set { SetValue(value, UnitsSetting.TemperatureUnit); }
        }
        /// <summary>
        /// 计算用值，单位C
        /// </summary>
        public double CalcValue
        {
            get { return GetValue(TemperatureUnit.C, UnitsSetting.CalcPrecision); }
            set { SetValue(value, TemperatureUnit.C); }
        }
        /// <summary>
        /// A failed parse sets NaN and returns false.
        /// </summary>
        public static bool TryParse(string obj, TemperatureUnit UnitType, out Temperature result)
        {
            result = new Temperature();
            bool IsSuccessed = true;
            double temp = double.NaN;
            if (obj.ToDouble(out temp))
            {
                result.SetValue(temp, UnitType);
            }
            else
            {
                // On parse failure both fields become NaN and false is returned; a unit SetValue
                // does not handle throws from there instead.
                result.SetValue(double.NaN, UnitType);
                IsSuccessed = false;
            }
            return IsSuccessed;
        }
        private double _C;
        private double _F;
        public double GetValue(TemperatureUnit UnitType, int Precision)
        {
            switch (UnitType)
            {
                case TemperatureUnit.F:
                    // Rounds to the caller's Precision with midpoints away from zero.
                    return Math.Round(_F, Precision, MidpointRounding.AwayFromZero);

                case TemperatureUnit.C:
                    return Math.Round(_C, Precision, MidpointRounding.AwayFromZero);
            }
            // Units other than F and C read as NaN rather than throwing, unlike SetValue.
            return double.NaN;
        }
        /// <summary>
        /// 获取值
        /// </summary>
        /// <param name="UnitType"></param>
        /// <returns></returns>
        public double GetValue(TemperatureUnit UnitType)
        {
            switch (UnitType)
            {
                case TemperatureUnit.F:
                    return _F;

                case TemperatureUnit.C:
                    return _C;
            }
            return double.NaN;
        }
        /// <summary>
        /// 设置值
        /// </summary>
        /// <param name="value"></param>
        /// <param name="UnitType"></param>
        public void SetValue(double value, TemperatureUnit UnitType)
        {
            switch (UnitType)
            {
                case TemperatureUnit.F:
                    _F = value;
                    // The offset is removed before scaling: 50 °F gives (50 − 32) × 5 / 9 = 10 °C.
                    _C = (_F - 32) * 5 / 9;
                    break;

                case TemperatureUnit.C:
                    _C = value;
                    // Scaling comes first, then the offset: 100 °C gives 100 × 9 / 5 + 32 = 212
                    // °F.
                    _F = _C * 9 / 5 + 32;
                    break;

                default:
                    // Both fields become NaN before the throw, so a caught failure leaves no stale
                    // reading.
                    _F = double.NaN;
                    _C = double.NaN;
                    throw new NotImplementedException("缺少单位转换类型：" + UnitType.ToString());
            }
        }

        public Temperature Copy()
        {
            // Copies both cached fields into a new value.
            return new Temperature
            {
                _C = _C,
                _F = _F
            };
        }
    }
}
