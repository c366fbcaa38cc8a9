/*
 * Holds one weight in kilograms, pounds and ounces together. SetValue stores the given unit and
 * computes the other two directly from it with fixed factors, and the getters only read a cached
 * field, rounded or not. UIValue follows UnitsSetting.WeightUnit at each call while CalcValue is
 * fixed to kilograms, and both share the same three fields.
 */
using VRFCommon.Units.Enum;
using System;

namespace VRFCommon.Units
{
    /// <summary>
    /// 重量
    /// </summary>
    [Serializable]
    public struct Weight
    {
        /// <summary>
        /// UI用值，具体看UnitsSetting.WeightUnit
        /// </summary>
        public double UIValue
        {
            get { return GetValue(UnitsSetting.WeightUnit, UnitsSetting.UIPrecision); }
            set { SetValue(value, UnitsSetting.WeightUnit); }
        }
        /// <summary>
        /// 计算用值，单位kg
        /// </summary>
        public double CalcValue
        {
            get { return GetValue(WeightUnit.kg, UnitsSetting.CalcPrecision); }
            set { SetValue(value, WeightUnit.kg); }
        }
        /// <summary>
        /// A failed parse sets NaN and returns false.
        /// </summary>
        public static bool TryParse(string obj, WeightUnit UnitType, out Weight result)
        {
            result = new Weight();
            bool IsSuccessed = true;
            double temp = double.NaN;
            if (obj.ToDouble(out temp))
            {
                result.SetValue(temp, UnitType);
            }
            else
            {
                // A failed parse leaves all three fields NaN and returns false; a WeightUnit that
                // SetValue does not handle throws instead.
                result.SetValue(double.NaN, UnitType);
                IsSuccessed = false;
            }
            return IsSuccessed;
        }
        private double _kg;
        private double _Lbs;
        private double _Oz;

        /// <summary>
        /// Rounds the chosen cached field to Precision places with midpoints away from zero;
        /// UIValue passes UIPrecision and CalcValue passes CalcPrecision.
        /// </summary>
        public double GetValue(WeightUnit UnitType, int Precision)
        {
            switch (UnitType)
            {
                case WeightUnit.Oz:
                    return Math.Round(_Oz, Precision, MidpointRounding.AwayFromZero);

                case WeightUnit.kg:
                    return Math.Round(_kg, Precision, MidpointRounding.AwayFromZero);

                case WeightUnit.Lbs:
                    return Math.Round(_Lbs, Precision, MidpointRounding.AwayFromZero);

                default:
                    // Unknown units read as NaN here, whereas SetValue throws for them.
                    return double.NaN;
            }
        }
        /// <summary>
        /// 获取值
        /// </summary>
        /// <param name="UnitType"></param>
        /// <returns></returns>
        public double GetValue(WeightUnit UnitType)
        {
            // Same selection as above but unrounded, for use in further calculation.
            switch (UnitType)
            {
                case WeightUnit.Oz:
                    return _Oz;

                case WeightUnit.kg:
                    return _kg;

                case WeightUnit.Lbs:
                    return _Lbs;

                default:
                    return double.NaN;
            }
        }
        /// <summary>
        /// 设置值
        /// </summary>
        /// <param name="value"></param>
        /// <param name="UnitType"></param>
        public void SetValue(double value, WeightUnit UnitType)
        {
            switch (UnitType)
            {
                case WeightUnit.Oz:
                    _Oz = value;
                    // Kilograms and pounds both come straight from ounces: 16 oz gives 16 / 35.274
                    // ≈ 0.4536 kg and 16 / 16 = 1 lb.
                    _kg = _Oz / 35.274;
                    _Lbs = _Oz / 16;
                    break;

                case WeightUnit.kg:
                    _kg = value;
                    // For example, 1 kg gives 35.274 oz and 1 / 0.4536 ≈ 2.2046 lb.
                    _Oz = _kg * 35.274;
                    _Lbs = _kg / 0.4536;

                    break;

                case WeightUnit.Lbs:
                    _Lbs = value;
                    // For example, 2 lb gives 2 × 16 = 32 oz and 2 × 0.4536 = 0.9072 kg.
                    _Oz = _Lbs * 16;
                    _kg = _Lbs * 0.4536;
                    break;

                default:
                    // All three fields become NaN before throwing, so a caught failure leaves no
                    // mix of old values.
                    _Oz = double.NaN;
                    _kg = double.NaN;
                    _Lbs = double.NaN;
                    throw new NotImplementedException("缺少单位转换类型：" + UnitType.ToString());
            }
        }

        public Weight Copy()
        {
            // Copies all three cached fields into a new value.
            return new Weight
            {
                _kg = _kg,
                _Lbs = _Lbs,
                _Oz = _Oz
            };
        }
    }
}
