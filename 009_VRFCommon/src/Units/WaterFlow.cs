/*
 * Holds a water flow rate in both m3/h and GPM, keeping the two in step on every write. Reads go
 * either through the UI unit and precision from UnitsSetting, or through fixed m3/h with the
 * calculation precision. TryParse builds a value from text and falls back to NaN in both units
 * when parsing fails.
 */
using System;
using VRFCommon.Units.Enum;

namespace VRFCommon.Units
{
    [Serializable]
    public struct WaterFlow
    {
        private double _m3h;//单位是m3/h
        private double _GPM;//单位是GPM
        /// <summary>
        /// The unit and the rounding both come from UnitsSetting, so changing the UI unit changes
        /// how this property is read and written.
        /// </summary>
        public double UIValue
        {
            get
            {
                return GetValue(UnitsSetting.WaterFlowUnit, UnitsSetting.UIPrecision);
            }
            set
            {
                SetValue(value, UnitsSetting.WaterFlowUnit);
            }

        }
        /// <summary>
        /// Always uses m3/h, whatever the UI unit is, and rounds to CalcPrecision.
        /// </summary>
        public double CalcValue
        {
            get
            {
                return GetValue(Enum.WaterFlowUnit.m3h, UnitsSetting.CalcPrecision);
            }
            set
            {
                SetValue(value, Enum.WaterFlowUnit.m3h);
            }
        }

        public static bool TryParse(string obj, Enum.WaterFlowUnit UnitType, out WaterFlow result)
        {
            result = new WaterFlow();
            bool re = true;
            double tem = Double.NaN;
            if (obj.ToDouble(out tem))
            {
                result.SetValue(tem, UnitType);
            }
            else
            {
                // On a parse failure both units hold NaN and the method returns false.
                result.SetValue(double.NaN, UnitType);
                re = false;
            }
            return re;
        }
        public double GetValue(WaterFlowUnit UnitType, int Precision)
        {
            switch (UnitType)
            {
                case WaterFlowUnit.GPM:
                    // Midpoints round away from zero, so 2.5 at precision 0 gives 3 rather than 2.
                    return Math.Round(_GPM, Precision, MidpointRounding.AwayFromZero);
                case WaterFlowUnit.m3h:
                    return Math.Round(_m3h, Precision, MidpointRounding.AwayFromZero);
               
            }
            return double.NaN;
        }

        /// <summary>
        /// Returns the stored value without rounding, and NaN for any unit with no case here.
        /// </summary>
        public double GetValue(WaterFlowUnit UnitType)
        {
            switch (UnitType)
            {
                case WaterFlowUnit.GPM:
                    return _GPM;
                case WaterFlowUnit.m3h:
                    return _m3h;
               
            }
            return double.NaN;
        }
        public void SetValue(double value, WaterFlowUnit UnitType)
        {
            switch (UnitType)
            {
                case WaterFlowUnit.GPM:
                    this._GPM = value;
                    // The factor is 4.40917 GPM per m3/h, so 10 m3/h stores 44.0917 GPM.
                    this._m3h = this._GPM / 4.40917;
                    break;
                case WaterFlowUnit.m3h:
                    this._m3h = value;
                    this._GPM = this._m3h * 4.40917;
                    break;
              
                default:
                    // Both fields are set to NaN before the exception is thrown.
                    this._GPM = double.NaN;
                    this._m3h = double.NaN;
                    throw new NotImplementedException("缺少单位转换类型：" + UnitType.ToString());
            }

        }
        public WaterFlow Copy()
        {
            return new WaterFlow() { _GPM = this._GPM, _m3h = this._m3h };
        }
    }
}
