using System;
using VRFCommon;
using VRFCommon.Units;
using VRFCommon.Units.Enum;

namespace VRFCommon
{
    /// <summary>
    /// 扩展String 数据强制转换
    /// </summary>
    [Serializable]
    public static class ValueExtensions
    {
        /// <summary>
        /// 扩展 字符转double 容错
        /// 因为用的是if  所以这个方法只能用于数据库数据强转 以免消耗性能
        /// </summary>
        /// <param name="strValue"></param>
        /// <returns></returns>
        public static bool ToDoubleForDB(this string strValue, out double result)
        {
            double doubleResult;

            bool isResult = true;

            // A null string skips the swap, and double.TryParse then fails on it, so null gives
            // NaN, false and an error entry.
            if (strValue != null)
            {
                if (UnitsSetting.PointType == PointType.comma)
                {
                    if (strValue.Contains("."))
                    {
                        // Example: "12.5" becomes "12,5", which parses as 12.5 under a culture
                        // that uses a comma as its decimal separator.
                        strValue = strValue.Replace('.', ',');
                    }
                }
            }

            double temp = Double.NaN;

            if (double.TryParse(strValue, out temp))
            {
                doubleResult = temp;
            }
            else
            {
                // The failure result is NaN, the return value is false, and the log shows the text
                // after any swap.
                doubleResult = Double.NaN;
                isResult = false;
                VRFHelper.Logger.Log(LogType.Error, string.Format("ToDoubleForDB() : 转换失败,转换值为{0}", strValue));
            }

            result = doubleResult;

            return isResult;
        }

        /// <summary>
        /// Same conversion without the success flag, so callers detect failure with double.IsNaN on
        /// the result.
        /// </summary>
        public static double ToDoubleForDB(this string strValue)
        {
            double doubleResult;

            if (strValue != null)
            {
                if (UnitsSetting.PointType == PointType.comma)
                {
                    if (strValue.Contains("."))
                    {
                        strValue = strValue.Replace('.', ',');
                    }
                }
            }

            double temp = Double.NaN;

            if (double.TryParse(strValue, out temp))
            {
                doubleResult = temp;
            }
            else
            {
                doubleResult = Double.NaN;
                VRFHelper.Logger.Log(LogType.Error, string.Format("ToDoubleForDB() : 转换失败,转换值为{0}", strValue));
            }
            return doubleResult;
        }

        /// <summary>
        /// 数据库转换 安全转换 请考虑使用ToDoubleForDB()
        /// </summary>
        /// <param name="strValue"></param>
        /// <returns></returns>
        public static string ToStringForDB(this string strValue)
        {
            // In comma mode every dot becomes a comma. The text is otherwise returned unchanged,
            // and null comes back as null.
            if (strValue != null)
            {
                if (UnitsSetting.PointType == PointType.comma)
                {
                    if (strValue.Contains("."))
                    {
                        strValue = strValue.Replace('.', ',');
                    }
                }
                else
                {
                    VRFHelper.Logger.Log(LogType.Error, string.Format("ToDoubleForDB() : 转换失败,转换值为{0}", strValue));
                }
            }


            return strValue;
        }

        /// <summary>
        /// 数据库转换 安全转换 可能出现小数点位数溢出  请考虑使用ToDoubleForDB()
        /// </summary>
        /// <param name="strValue"></param>
        /// <returns></returns>
        public static string ToStringForSpeciaDB(this string strValue)
        {
            double doubleResult;


            // The text is kept before the swap, so a failed parse returns the caller's original
            // string.
            string resultTebp = strValue;

            if (strValue != null)
            {
                if (UnitsSetting.PointType == PointType.comma)
                {
                    if (strValue.Contains("."))
                    {
                        strValue = strValue.Replace('.', ',');
                    }
                }
            }


            double temp = Double.NaN;

            if (double.TryParse(strValue, out temp))
            {
                doubleResult = temp;
            }
            else
            {
                doubleResult = Double.NaN;
                VRFHelper.Logger.Log(LogType.Error, string.Format("ToDoubleForDB() : 转换失败,转换值为{0}", strValue));
                return resultTebp;
            }

            // On success the number is formatted again by double.ToString, e.g. "3.50" in comma
            // mode becomes "3,50", then 3.5, and returns as "3,5" under a comma culture.
            return doubleResult.ToString();


        }

        /// <summary>
        /// 扩展 字符转double 容错
        /// 因为用的是if  所以这个方法只能用于数据库数据强转 以免消耗性能
        /// </summary>
        /// <param name="strValue"></param>
        /// <returns></returns>
        public static bool ToDouble(this string strValue, out double result)
        {
            bool stateOk = true;

            double temp = Double.NaN;
            // Plain current-culture parse with no separator swap and no logging. On failure it
            // returns false with result NaN.
            if (double.TryParse(strValue, out temp))
            {
                result = temp;
            }
            else
            {
                result = Double.NaN;
                stateOk = false;
            }

            return stateOk;
        }

        /// <summary>
        /// 数据库转换 安全转换
        /// </summary>
        /// <param name="douValue"></param>
        /// <returns></returns>
        public static string ToStringForDB(this double douValue)
        {
            // Works in the opposite direction from the string overloads: in comma mode the
            // formatted number's commas become dots, e.g. 12.7 formatted as "12,7" returns "12.7".
            string strValue = douValue.ToString();
            if (strValue != null)
            {

                if (UnitsSetting.PointType == PointType.comma)
                {
                    if (strValue.Contains(","))
                    {
                        strValue = strValue.Replace(',', '.');
                    }
                }

            }
            return strValue;
        }

        public static string FormatWith(this string instance, params object[] para)
        {
            return string.Format(instance, para);
        }

        /// <summary>
        /// 数据库字符返回Boolen
        /// </summary>
        /// <param name="strValue"></param>
        /// <returns></returns>
        public static bool ToBooleanForDB(this string strValue)
        {
            // Rules in order: null or empty is false, then "true" or "false" in any case, then any
            // integer with nonzero as true (e.g. "2" is true, "0" is false). Any other text is
            // logged and gives false.
            if (string.IsNullOrEmpty(strValue))
                return false;
            if (string.Equals(strValue, "True", StringComparison.OrdinalIgnoreCase))
                return true;
            if (string.Equals(strValue, "False", StringComparison.OrdinalIgnoreCase))
                return false;

            int result;
            if (int.TryParse(strValue, out result))
                return result != 0;

            VRFHelper.Logger.Log(LogType.Error, string.Format("ToBooleanForDB() : 转换失败,转换值为{0}", strValue));
            return false;
        }


        /// <summary>
        /// 扩展double,四舍五入保留n位小数
        /// </summary>
        /// <param name="value"></param>
        /// <param name="Precision"></param>
        /// <returns></returns>
        public static double ToDouble(this double value, int Precision)
        {
            // Rounds half away from zero, e.g. 1.5 at precision 0 gives 2 and -2.5 gives -3.
            return Math.Round(value, Precision, MidpointRounding.AwayFromZero);
        }
    }
}
