/*
 * Holds one volume in both litres and gallons. SetValue stores the unit it is given and recomputes
 * the other from a single factor, and the getters only read a cached field, rounded or not.
 * UIValue follows UnitsSetting.VolumeUnit at each call, CalcValue is fixed to litres, and both
 * views share the same two fields.
 */
using VRFCommon.Units.Enum;
using System;
using VRFCommon;

namespace VRFCommon.Units
{
    /// <summary>
    /// 体积
    /// </summary>
    [Serializable]
    public struct Volume
    {
        /// <summary>
        /// UI用值，具体看UnitsSetting.VolumeUnit
        /// </summary>
        public double UIValue
        {
            get { return GetValue(UnitsSetting.VolumeUnit, UnitsSetting.UIPrecision); }
            set { SetValue(value, UnitsSetting.VolumeUnit); }
        }
        /// <summary>
        /// 计算用值，单位L
        /// </summary>
        public double CalcValue
        {
            get { return GetValue(VolumeUnit.L, UnitsSetting.CalcPrecision); }
            set { SetValue(value, VolumeUnit.L); }
        }
        /// <summary>
        /// A failed parse sets NaN and returns false.
        /// </summary>
        public static bool TryParse(string obj, VolumeUnit UnitType, out Volume result)
        {
            result = new Volume();
            bool IsSuccessed = true;
            double temp = double.NaN;
            if (obj.ToDouble(out temp))
            {
                result.SetValue(temp, UnitType);
            }
            else
            {
                // A failed parse leaves both fields NaN and returns false; a VolumeUnit that
                // SetValue does not handle throws instead.
                result.SetValue(double.NaN, UnitType);
                IsSuccessed = false;
            }
            return IsSuccessed;
        }
        private double _l;
        private double _gal;

        public double GetValue(VolumeUnit UnitType, int Precision)
        {
            switch (UnitType)
            {
                case VolumeUnit.gal:
                    // Rounded to the caller's Precision with midpoints away from zero; UIValue
                    // passes UIPrecision and CalcValue passes CalcPrecision.
                    return Math.Round(_gal, Precision, MidpointRounding.AwayFromZero);

                case VolumeUnit.L:
                    return Math.Round(_l, Precision, MidpointRounding.AwayFromZero);
            }
            // Any unit other than gal and L reads as NaN instead of throwing.
            return double.NaN;
        }
        /// <summary>
        /// 获取值
        /// </summary>
        /// <param name="UnitType"></param>
        /// <returns></returns>
        public double GetValue(VolumeUnit UnitType)
        {
            // Returns the cached field unrounded.
            switch (UnitType)
            {
                case VolumeUnit.gal:
                    return _gal;

                case VolumeUnit.L:
                    return _l;
            }
            return double.NaN;
        }
        /// <summary>
        /// 设置值
        /// </summary>
        /// <param name="value"></param>
        /// <param name="UnitType"></param>
        public void SetValue(double value, VolumeUnit UnitType)
        {
            switch (UnitType)
            {
                case VolumeUnit.gal:
                    _gal = value;
                    // Divides by the same factor used for litres to gallons: 1 gal gives 1 /
                    // 0.2642 ≈ 3.785 L.
                    _l = _gal / 0.2642;
                    break;

                case VolumeUnit.L:
                    _l = value;
                    // For example, 10 L gives 10 × 0.2642 = 2.642 gal.
                    _gal = _l * 0.2642;
                    break;

                default:
                    // Both fields are set to NaN before throwing, so a caught failure leaves no
                    // stale value.
                    _gal = double.NaN;
                    _l = double.NaN;
                    throw new NotImplementedException("缺少单位转换类型：" + UnitType.ToString());
            }
        }

        /// <summary>
        /// Copies both cached fields; assigning the struct copies the same fields.
        /// </summary>
        public Volume Copy()
        {
            return new Volume
            {
                _gal = _gal,
                _l = _l
            };
        }
    }
}
