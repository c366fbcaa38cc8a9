/*
 * Holds one energy amount in kW, kBtu/h and W at the same time. SetValue takes a value in one unit
 * and recomputes the other two, so reads never convert. The UI properties use the capacity or
 * power unit chosen in UnitsSetting, rounded to UIPrecision. CalcValue always uses kW at
 * CalcPrecision, and TryParse builds a value from text, giving NaN in every unit when parsing
 * fails.
 */
using System;
using VRFCommon.Units;
using VRFCommon.Units.Enum;

namespace VRFCommon.Units
{
    [Serializable]
    public struct Energy
    {
        #region 单位
        /// <summary>
        /// The three fields are kept consistent only by SetValue and Copy. A default struct is 0 in
        /// all three.
        /// </summary>
        private double _kW;
        private double _kBtuh;
        private double _W;
        #endregion

        #region 显示数据
        public double UIValue_Capa
        {
            get { return GetValue(UnitsSetting.CapacityUnit, UnitsSetting.UIPrecision); }
            set
            {
                SetValue(value, UnitsSetting.CapacityUnit);
            }
        }

        /// <summary>
        /// Reads the same stored amount as UIValue_Capa but in the power unit setting, so one
        /// Energy value can show as capacity or as power.
        /// </summary>
        public double UIValue_Power
        {
            get { return GetValue(UnitsSetting.PowerUnit, UnitsSetting.UIPrecision); }
            set
            {
                SetValue(value, UnitsSetting.PowerUnit);
            }
        }


        #endregion

        #region 采购计算数据
        public double CalcValue
        {
            get { return GetValue(EnergyUnit.kW, UnitsSetting.CalcPrecision); }
            set
            {
                SetValue(value, EnergyUnit.kW);
            }
        }
        #endregion

        #region 方法
        public static bool TryParse(string obj, EnergyUnit UnitType, out Energy result)
        {
            result = new Energy();

            bool isSave = true;

            double tempData = double.NaN;
            if (obj.ToDouble(out tempData))
            {
                result.SetValue(tempData, UnitType);
            }
            else
            {
                // NaN carries through the conversion arithmetic, so all three fields become NaN.
                // An unknown UnitType still throws from SetValue.
                result.SetValue(Double.NaN, UnitType);
                isSave = false;
            }

            return isSave;
        }


        /// <summary>
        /// Rounds half away from zero, e.g. 2.5 at precision 0 gives 3, not the banker's 2. An
        /// unknown unit returns NaN rather than throwing.
        /// </summary>
        public double GetValue(EnergyUnit UnitType, int Precision)
        {
            switch (UnitType)
            {
                case EnergyUnit.kBtu:
                    return Math.Round(_kBtuh, Precision, MidpointRounding.AwayFromZero);
                case EnergyUnit.kW:
                    return Math.Round(_kW, Precision, MidpointRounding.AwayFromZero);
                case EnergyUnit.W:
                    return Math.Round(_W, Precision, MidpointRounding.AwayFromZero);
                default:
                    break;
            }
            return double.NaN;
        }
        public double GetValue(EnergyUnit UnitType)
        {
            switch (UnitType)
            {
                case EnergyUnit.kBtu:
                    return _kBtuh;
                case EnergyUnit.kW:
                    return _kW;
                case EnergyUnit.W:
                    return _W;
                default:
                    break;
            }
            return double.NaN;
        }

        public void SetValue(double value, EnergyUnit UnitType)
        {
            switch (UnitType)
            {
                case EnergyUnit.kBtu:
                    {
                        _kBtuh = value;
                        // Example: 10 kBtu/h gives 10 / 3.412 ≈ 2.931 kW, then 2931 W.
                        _kW = _kBtuh / 3.412;
                        _W = _kW * 1000;
                    }
                    break;
                case EnergyUnit.kW:
                    {
                        _kW = value;
                        // Example: 5 kW gives 5 × 3.412 = 17.06 kBtu/h and 5000 W.
                        _kBtuh = _kW * 3.412;
                        _W = _kW * 1000;
                    }
                    break;
                case EnergyUnit.W:
                    {
                        _W = value;
                        // Example: 2500 W gives 2.5 kW, then 8.53 kBtu/h.
                        _kW = _W / 1000;
                        _kBtuh = _kW * 3.412;
                    }
                    break;
                default:
                    _kBtuh = double.NaN;
                    _kW = double.NaN;
                    _W = double.NaN;
                    // All fields are set to NaN before the throw, so a caller that catches the
                    // exception is left holding a NaN value.
                    throw new NotImplementedException("缺少单位转换类型：" + UnitType.ToString());
            }
        }

        public Energy Copy()
        {
            Energy ene = new Energy();
            ene._kBtuh = this._kBtuh;
            ene._kW = this._kW;
            ene._W = this._W;

            return ene;
        }

        #endregion
    }
}
