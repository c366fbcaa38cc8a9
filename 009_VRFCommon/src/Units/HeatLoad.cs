/*
 * Holds one heat load per area in both W/m² and Btu/(ft²·h), kept in step by SetValue with the
 * factor 3.155. UIValue reads and writes in UnitsSetting.HeatLoadUnit at UIPrecision, while
 * CalcValue always works in W/m² at CalcPrecision. TryParse yields NaN in both units for text that
 * does not parse.
 */
using System;
using VRFCommon.Units;
using VRFCommon.Units.Enum;

namespace VRFCommon.Units
{
    [Serializable]
    public struct HeatLoad
    {
        /// <summary>
        /// A default struct is 0 in both units. Only SetValue and Copy write these fields.
        /// </summary>
        private double _w_m2;
        private double _Btu_ft2_h;

        #region 显示数据
        public double UIValue
        {
            get { return GetValue(UnitsSetting.HeatLoadUnit, UnitsSetting.UIPrecision); }
            set
            {
                SetValue(value, UnitsSetting.HeatLoadUnit);
            }
        }
        #endregion

        #region 采购计算数据
        public double CalcValue
        {
            get { return GetValue(HeatLoadUnit.w_m2, UnitsSetting.CalcPrecision); }
            set
            {
                SetValue(value, HeatLoadUnit.w_m2);
            }
        }
        #endregion

        #region 方法
        public static bool TryParse(string obj, HeatLoadUnit UnitType, out HeatLoad result)
        {
            result = new HeatLoad();

            bool isSave = true;

            double tempData = double.NaN;
            // Parsing uses the current culture with no decimal separator swap. A failure still
            // goes through SetValue, so both fields become NaN.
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
        /// Rounds half away from zero. A unit not listed returns NaN instead of throwing.
        /// </summary>
        public double GetValue(HeatLoadUnit UnitType, int Precision)
        {
            switch (UnitType)
            {
                case VRFCommon.Units.Enum.HeatLoadUnit.Btu_ft2_h:
                    return Math.Round(_Btu_ft2_h, Precision, MidpointRounding.AwayFromZero);
                case VRFCommon.Units.Enum.HeatLoadUnit.w_m2:
                    return Math.Round(_w_m2, Precision, MidpointRounding.AwayFromZero);
                default:
                    break;
            }
            return double.NaN;
        }
        public double GetValue(HeatLoadUnit UnitType)
        {
            switch (UnitType)
            {
                case VRFCommon.Units.Enum.HeatLoadUnit.w_m2:
                    return _w_m2;
                case VRFCommon.Units.Enum.HeatLoadUnit.Btu_ft2_h:
                    return _Btu_ft2_h;
                default:
                    break;
            }
            return double.NaN;
        }

        public void SetValue(double value, HeatLoadUnit UnitType)
        {
            switch (UnitType)
            {
                case VRFCommon.Units.Enum.HeatLoadUnit.Btu_ft2_h:
                    {
                        _Btu_ft2_h = value;
                        // Example: 10 Btu/(ft²·h) gives 10 × 3.155 = 31.55 W/m².
                        _w_m2 = _Btu_ft2_h * 3.155;  //1w/㎡=0.3169Btu/ft2h    1Btu/ft2h=3.155w/m2
                    }
                    break;
                case VRFCommon.Units.Enum.HeatLoadUnit.w_m2:
                    {
                        _w_m2 = value;
                        // Example: 31.55 W/m² gives 31.55 / 3.155 = 10 Btu/(ft²·h).
                        _Btu_ft2_h = _w_m2 / 3.155;
                    }
                    break;
                default:
                    _Btu_ft2_h = double.NaN;
                    _w_m2 = double.NaN;
                    // Both fields become NaN before the exception is thrown.
                    throw new NotImplementedException("缺少单位转换类型：" + UnitType.ToString());
            }
        }

        public HeatLoad Copy()
        {
            HeatLoad hl = new HeatLoad();
            hl._Btu_ft2_h = this._Btu_ft2_h;
            hl._w_m2 = this._w_m2;

            return hl;
        }

        #endregion
    }
}
