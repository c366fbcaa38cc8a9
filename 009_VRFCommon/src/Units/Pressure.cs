/*
 * Holds one pressure in both pascals and inches of water gauge, kept in step by SetValue with 250
 * Pa per inWG. UIValue works in UnitsSetting.PressureUnit at UIPrecision, while CalcValue always
 * works in pascals at CalcPrecision. TryParse gives NaN in both units when the text does not
 * parse.
 */
using System;
using System.Linq;
using VRFCommon.Units;
using VRFCommon.Units.Enum;

namespace VRFCommon.Units
{
    [Serializable]
    public struct Pressure
    {

        #region 单位
        /// <summary>
        /// A default struct is 0 in both units. Only SetValue and Copy write these fields, which
        /// keeps them consistent.
        /// </summary>
        private double _Pa;
        private double _inWG;
        #endregion

        #region 显示数据
        public double UIValue
        {
            get { return GetValue(UnitsSetting.PressureUnit, UnitsSetting.UIPrecision); }
            set
            {
                SetValue(value, UnitsSetting.PressureUnit);
            }
        }
        #endregion

        #region 采购计算数据
        public double CalcValue
        {
            get { return GetValue(PressureUnit.Pa, UnitsSetting.CalcPrecision); }
            set
            {
                SetValue(value, PressureUnit.Pa);
            }
        }
        #endregion

        #region 方法
        public static bool TryParse(string obj, PressureUnit UnitType, out Pressure result)
        {
            result = new Pressure();

            bool isSave = true;

            double tempData = double.NaN;
            // Culture-dependent parse with no decimal separator swap. A failure still calls
            // SetValue with NaN and returns false.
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
        /// Rounds half away from zero, e.g. 62.5 Pa at precision 0 gives 63. An unknown unit
        /// returns NaN.
        /// </summary>
        public double GetValue(PressureUnit UnitType, int Precision)
        {
            switch (UnitType)
            {
                case VRFCommon.Units.Enum.PressureUnit.inWG:
                    return Math.Round(_inWG, Precision, MidpointRounding.AwayFromZero);
                case VRFCommon.Units.Enum.PressureUnit.Pa:
                    return Math.Round(_Pa, Precision, MidpointRounding.AwayFromZero);
                default:
                    break;
            }
            return double.NaN;
        }
        public double GetValue(PressureUnit UnitType)
        {
            switch (UnitType)
            {
                case VRFCommon.Units.Enum.PressureUnit.inWG:
                    return _inWG;
                case VRFCommon.Units.Enum.PressureUnit.Pa:
                    return _Pa;
                default:
                    break;
            }
            return double.NaN;
        }

        public void SetValue(double value, PressureUnit UnitType)
        {
            switch (UnitType)
            {
                case VRFCommon.Units.Enum.PressureUnit.inWG:
                    {
                        _inWG = value;
                        // Example: 0.5 inWG gives 0.5 × 250 = 125 Pa.
                        _Pa = _inWG * 250;  //1Pa=0.004inWG    1inWG=250Pa
                    }
                    break;
                case VRFCommon.Units.Enum.PressureUnit.Pa:
                    {
                        _Pa = value;
                        // Example: 100 Pa gives 100 / 250 = 0.4 inWG.
                        _inWG = _Pa / 250;
                    }
                    break;
                default:
                    _inWG = double.NaN;
                    _Pa = double.NaN;
                    // Both fields are set to NaN before the exception is thrown.
                    throw new NotImplementedException("缺少单位转换类型：" + UnitType.ToString());
            }
        }


        private string GetOdrPressure(string pressure)
        {
            double result = double.NaN;
            // 处理 ODCap~ODMinPressure} 格式的数据 
            if (pressure.Contains("~"))
            {
                double.TryParse(pressure.Substring(pressure.IndexOf("~") + 1), out result);
                string head = pressure.Substring(0, pressure.IndexOf("~") + 1);

                Pressure pr = new Pressure();
                pr.CalcValue = result;

                return head + pr.UIValue.ToString();
            }

            double.TryParse(pressure, out result);
            Pressure pressureNew = new Pressure();
            pressureNew.CalcValue = result;
            return pressureNew.UIValue.ToString();
        }

        /// <summary>
        /// Copies both fields, so the copy reads the same in either unit.
        /// </summary>
        public Pressure Copy()
        {
            Pressure pressure = new Pressure();
            pressure._inWG = this._inWG;
            pressure._Pa = this._Pa;

            return pressure;
        }

        #endregion
    }
}
