/*
 * Holds one airflow in both cubic metres per hour and CFM. SetValue stores the given unit and
 * recomputes the other through the single factor 1.699, and the getters only read a cached field,
 * rounded or not. UIValue follows UnitsSetting.WindVolUnit at each call, while CalcValue is fixed
 * to m³/h. Switching the setting therefore changes only how the same stored value is reported.
 */
using VRFCommon.Units.Enum;
using System;

namespace VRFCommon.Units
{
    /// <summary>
    /// 风量
    /// </summary>
    [Serializable]
    public struct WindVol
    {
        /// <summary>
        /// UI用值，具体看UnitsSetting.WindVolUnit
        /// </summary>
        public double UIValue
        {
            get { return GetValue(UnitsSetting.WindVolUnit, UnitsSetting.UIPrecision); }
            set { SetValue(value, UnitsSetting.WindVolUnit); }
        }
        /// <summary>
        /// 计算用值，单位m3h
        /// </summary>
        public double CalcValue
        {
            get { return GetValue(WindVolUnit.m3h, UnitsSetting.CalcPrecision); }
            set { SetValue(value, WindVolUnit.m3h); }
        }
        /// <summary>
        /// A failed parse sets NaN and returns false.
        /// </summary>
        public static bool TryParse(string obj, WindVolUnit UnitType, out WindVol result)
        {
            result = new WindVol();
            bool IsSuccessed = true;
            double temp = double.NaN;
            if (obj.ToDouble(out temp))
            {
                result.SetValue(temp, UnitType);
            }
            else
            {
                // A failed parse leaves both fields NaN and returns false; a WindVolUnit that
                // SetValue does not handle throws instead.
                result.SetValue(double.NaN, UnitType);
                IsSuccessed = false;
            }
            return IsSuccessed;
        }
        private double _m3h;
        private double _CFM;
        public double GetValue(WindVolUnit UnitType, int Precision)
        {
            switch (UnitType)
            {
                case WindVolUnit.CFM:
                    // Rounds to the caller's Precision with midpoints away from zero.
                    return Math.Round(_CFM, Precision, MidpointRounding.AwayFromZero);

                case WindVolUnit.m3h:
                    return Math.Round(_m3h, Precision, MidpointRounding.AwayFromZero);
            }
            // Units other than CFM and m3h read as NaN rather than throwing.
            return double.NaN;
        }

        /// <summary>
        /// 获取值
        /// </summary>
        /// <param name="UnitType"></param>
        /// <returns></returns>
        public double GetValue(WindVolUnit UnitType)
        {
            // Returns the cached field unrounded.
            switch (UnitType)
            {
                case WindVolUnit.CFM:
                    return _CFM;

                case WindVolUnit.m3h:
                    return _m3h;
            }
            return double.NaN;
        }
        /// <summary>
        /// 设置值
        /// </summary>
        /// <param name="value"></param>
        /// <param name="UnitType"></param>
        public void SetValue(double value, WindVolUnit UnitType)
        {
            switch (UnitType)
            {
                case WindVolUnit.CFM:
                    _CFM = value;
                    // For example, 100 CFM gives 100 × 1.699 = 169.9 m³/h.
                    _m3h = _CFM * 1.699;
                    break;

                case WindVolUnit.m3h:
                    _m3h = value;
                    // The inverse of the CFM branch: 1699 m³/h gives 1699 / 1.699 = 1000 CFM.
                    _CFM = _m3h / 1.699;
                    break;

                default:
                    // Both fields become NaN before throwing, so a caught failure leaves no stale
                    // value.
                    _CFM = double.NaN;
                    _m3h = double.NaN;
                    throw new NotImplementedException("缺少单位转换类型：" + UnitType.ToString());
            }
        }

        public WindVol Copy()
        {
            // Copies both cached fields; assigning the struct copies the same fields.
            return new WindVol
            {
                _CFM = _CFM,
                _m3h = _m3h
            };
        }
    }
}
