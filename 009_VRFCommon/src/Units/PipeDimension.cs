/*
 * Represents a pipe diameter both as a millimetre number and as an inch fraction string. The two
 * forms are linked through two parallel 15-entry tables in PipeDimensionCvrt, where entry i of the
 * decimal list matches entry i of the fraction list. SetValue fills both forms from either one.
 * Value always writes from the decimal form and reads in UnitsSetting.PipeDimensionUnit.
 * IncreaseSize and IsAvailable step one table entry up, and IsAvailable checks against the list of
 * usable diameters supplied through SetDiaAvailable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using VRFCommon.Units;
using VRFCommon.Units.Enum;

namespace VRFCommon.Units
{
    [Serializable]
    public struct PipeDimension
    {
        #region 单位
        /// <summary>
        /// In a default struct _Decimal is 0 and _Fraction is null, and GetValue turns the null
        /// fraction into "0".
        /// </summary>
        private double _Decimal;
        private string _Fraction;
        #endregion


        #region 显示数据
        public string Value
        {
            get { return GetValue(UnitsSetting.PipeDimensionUnit); }
            // The setter always treats the text as a decimal diameter, whatever the display unit,
            // e.g. "12.7" stores 12.7 with fraction "1/2".
            set
            {
                //自己的值只是个标记  比如要设置成STH-1  那么这个值必须是英制的
                this.SetValue(value, PipeDimensionUnit.Decimal);
            }
        }

        #endregion

        #region 采购计算数据

        public void SetValue(string strValue, PipeDimensionUnit UnitType)
        {
            if (UnitType == PipeDimensionUnit.Decimal)
            {
                // Non-numeric text becomes NaN here (with an error logged), and Cvert then gives
                // the fraction "NaN".
                _Decimal = strValue.ToDoubleForDB();
                _Fraction = PipeDimensionCvrt.Cvert(strValue, UnitType);

            }
            else
            {
                _Fraction = strValue;
                // Example: "3/4" is at index 4 of the fraction table, so Cvert returns "19.05" and
                // _Decimal becomes 19.05. A fraction not in the table makes Cvert return "NaN".
                _Decimal = Convert.ToDouble(PipeDimensionCvrt.Cvert(strValue, UnitType));
            }
        }

        public string GetValue(PipeDimensionUnit UnitType)
        {
            if (UnitType == PipeDimensionUnit.Decimal)
            {
                // Unmatched or unparsable diameters are shown as "0" in both forms, never as
                // "NaN".
                if (Double.IsNaN(_Decimal))
                {
                    return "0";
                }
                else
                {
                    return _Decimal.ToString();
                }


            }
            else
            {
                if (string.IsNullOrEmpty(_Fraction) || _Fraction == "NaN")
                {
                    return "0";
                }
                else
                {
                    return _Fraction;
                }
            }

        }
        /// <summary>
        /// Returns the raw stored number, which can be NaN when the diameter did not parse.
        /// </summary>
        public double GetCalcValue()
        {
            return _Decimal;
        }
        #endregion


        /// <summary>
        /// 该比较器不具备分公制与英制的能力
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool IsLessThanOtherPipe(PipeDimension other)
        {
            // Compares only the decimal form, so any comparison involving NaN returns false.
            return this._Decimal < other.GetCalcValue();
        }

        /// <summary>
        /// 该比较器不具备分公制与英制的能力   高入低出  只要配管入的高高出的低 就转换
        /// 该方法不考虑配管能力问题
        /// </summary>
        /// <returns></returns>
        public PipeDimension  IncreaseSize()
        {
            // Example: 12.7 steps up to 15.9. The largest entry, 54.1, or a value not in the table
            // gives "NaN", and the resulting pipe then reads as "0".
            PipeDimension increasedPipe = new PipeDimension();
            string increseValue = PipeDimensionCvrt.IncreaseSize(_Decimal.ToString(), PipeDimensionUnit.Decimal);
            increasedPipe.Value = increseValue;
            return increasedPipe;
        }

        public PipeDimension IsAvailable()
        {
            string cvert = "";
            // The check passes for 0 and for any diameter in the available list. Because GetValue
            // shows NaN as "0", a NaN diameter also passes and this value is returned unchanged.
            // Otherwise a single step up is taken and that result is returned as it is.
            if (!PipeDimensionCvrt.IsAvailable(this.GetValue(PipeDimensionUnit.Decimal).ToDoubleForDB()))
            {
                cvert = PipeDimensionCvrt.IncreaseSize(_Decimal.ToString(), PipeDimensionUnit.Decimal);
                PipeDimension increase = new PipeDimension();
                increase.Value = cvert;
                return increase;
            }

            return this;
        }

        public PipeDimension Copy()
        {
            PipeDimension PipeDim = new PipeDimension();
            PipeDim._Decimal = this._Decimal;
            PipeDim._Fraction = this._Fraction;

            return PipeDim;

        }
    }

    public static class PipeDimensionCvrt
    {

        /// <summary>
        /// 直接转换不做其他验证
        /// </summary>
        /// <param name="strValue"></param>
        /// <param name="UnitType"></param>
        /// <returns></returns>
        public static string Cvert(string strValue, PipeDimensionUnit UnitType)
        {
            // The lookup uses exact double equality, so 9.52 gives "3/8" but 9.5 gives "NaN".
            if (UnitType == PipeDimensionUnit.Decimal)
            {
                int index = Decimal.IndexOf(strValue.ToDoubleForDB());

                if (index != -1 && index < Fraction.Count)
                {
                    return Fraction[index];
                }
                else
                {
                    return "NaN";
                }
            }
            else
            {
                int index = Fraction.IndexOf(strValue);

                if (index != -1 && index < Decimal.Count)
                {
                    return Decimal[index].ToString();
                }
                else
                {
                    return "NaN";
                }
            }
        }

        public static string IncreaseSize(string strValue, PipeDimensionUnit UnitType)
        {
            if (UnitType == PipeDimensionUnit.Decimal)
            {
                int index = Decimal.IndexOf(strValue.ToDoubleForDB());

                // Requiring index < Count - 1 keeps index + 1 inside the list, so the last entry
                // has no next size and yields "NaN".
                if (index != -1 && index < Fraction.Count - 1)
                {
                    return Decimal[index + 1].ToString();
                }
                else
                {
                    return "NaN";
                }
            }
            else
            {
                int index = Fraction.IndexOf(strValue);

                if (index != -1 && index < Decimal.Count - 1)
                {
                    return Fraction[index + 1].ToString();
                }
                else
                {
                    return "NaN";
                }
            }
        }
        #region 配管可用尺寸

        /// <summary>
        /// 配管可用尺寸 一定要赋值
        /// </summary>
        static List<double> DiaAvailable = new List<double>();

        /// <summary>
        /// Stores a reference to the caller's list, so later changes to that list change what
        /// IsAvailable accepts. Before this is called, the list is empty and only 0 counts as
        /// available.
        /// </summary>
        public static void SetDiaAvailable(List<double> Dias)
        {
            DiaAvailable = Dias;
        }

        public static bool IsAvailable(double dia)
        {
            if (DiaAvailable.Contains(dia) || dia == 0)
            {
                return true;
            }

            return false;
        }

        #endregion

      

        #region 配管尺寸

        /// <summary>
        /// Both tables have 15 entries and must stay aligned by position. Adding or reordering an
        /// entry in one list without the other breaks every conversion.
        /// </summary>
        private static List<double> Decimal = new List<double> { 6.35, 9.52, 12.7, 15.9, 19.05, 22.2, 25.4, 28.6, 31.8, 34.9, 38.1, 41.3, 44.5, 51.4, 54.1 };

        private static List<string> Fraction = new List<string> { "1/4", "3/8", "1/2", "5/8", "3/4", "7/8", "1", "1-1/8", "1-1/4", "1-3/8", "1-1/2", "1-5/8", "1-3/4", "2", "2-1/8" };


        public static string GetPipingDia(double dia, CalcType calcType)
        {
            // A dia not in the table gives index -1, and "NaN" is then returned.
            int index = Decimal.IndexOf(dia);
            if (index == -1)
            {
                return "NaN";
            }

            if (calcType == CalcType.Metric)
            {
                // Metric returns the table number as text through ToStringForDB, which puts a dot
                // back in comma mode. Any other CalcType returns the matching fraction.
                return Decimal[index].ToStringForDB();
            }
            else
            {
                return Fraction[index];
            }
        }


        #endregion
    }
}
