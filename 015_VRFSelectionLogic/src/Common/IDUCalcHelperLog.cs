/*
 * Holds the inputs and results of one indoor unit's capacity correction and turns them into text
 * lines for a log. The constructor copies every value once. Log then reads the stored numbers,
 * plus the design conditions from the attached context, and formats them without computing
 * anything, so the printed results are exactly what the caller calculated and passed in.
 */
using System;
using System.Collections.Generic;
using VRFModel.IndoorUnit;
using VRFSelectionLogic.IndoorDesignContext;
using VRFSelectionLogic.Coefficient;

namespace VRFSelectionLogic.Common
{
    public class IDUCalcHelperLog
    {
        public BaseIDUDgnContext baseIDUDgnContext { get; set; }
        public double m_douCapa_H { get; set; }   // 额定制热量
        public double m_douCapa_C { get; set; }   // 额定制冷量
        public double m_douCoeff_m_C { get; set; }  //室外环境温度修正系数_制冷
        public double m_douCoeff_m_H { get; set; } // 室外环境温度修正系数_制热
        public double m_douCoeff_b_C { get; set; } // 制冷管长PI修正系数
        public double m_douCoeff_b_H { get; set; } // 制热管长PI修正系数
        public double m_douCoeff_c { get; set; } // 制热化霜因子修正系数
        public double m_douCoeff_n { get; set; }  // 制冷海拔修正系数
        public double m_douCoeff_e { get; set; } // 制热海拔修正系数
        public double m_douActual_C { get; set; }    //实际制冷
        public double m_douActual_S { get; set; }       //实际制冷显热
        public double m_douActual_H { get; set; }        //实际制热
        public string name;
        /// <summary>
        /// After name and context, the arguments run in this order: cooling and heating ambient
        /// coefficients, cooling and heating pipe coefficients, frost factor, cooling and heating
        /// altitude coefficients, actual cooling, sensible and heating values, and last the rated
        /// cooling then rated heating capacity. Swapping two doubles still compiles but puts values
        /// under the wrong labels.
        /// </summary>
        public IDUCalcHelperLog(string name, BaseIDUDgnContext baseIDUDgnContext, double m_douCoeff_m_C, double m_douCoeff_m_H, double m_douCoeff_b_C, double m_douCoeff_b_H, double m_douCoeff_c, double m_douCoeff_n, double m_douCoeff_e, double m_douActual_C, double m_douActual_S, double m_douActual_H, double m_douCapa_C, double m_douCapa_H)
        {
            this.name = name;
            this.baseIDUDgnContext = baseIDUDgnContext;
            this.m_douCoeff_m_C = m_douCoeff_m_C;
            this.m_douCoeff_m_H = m_douCoeff_m_H;
            this.m_douCoeff_b_C = m_douCoeff_b_C;
            this.m_douCoeff_b_H = m_douCoeff_b_H;
            this.m_douCoeff_c = m_douCoeff_c;
            this.m_douCoeff_n = m_douCoeff_n;
            this.m_douCoeff_e = m_douCoeff_e;
            this.m_douActual_C = m_douActual_C;
            this.m_douActual_S = m_douActual_S;
            this.m_douActual_H = m_douActual_H;
            this.m_douCapa_C = m_douCapa_C;
            this.m_douCapa_H = m_douCapa_H;
        }

        /// <summary>
        /// Builds one entry: a separator, the name with the local time of the call, the series and
        /// manual-selection flags, the cooling and heating design conditions, then three correction
        /// lines. The context and both of its condition objects must be non-null, or the property
        /// reads throw NullReferenceException.
        /// </summary>
        public List<string> Log()
        {
            List<string> ltInDoorInfo = new List<string>();
            ltInDoorInfo.Add("-------------------");
            ltInDoorInfo.Add("名称：" + this.name + " - " + DateTime.Now.ToString());
            ltInDoorInfo.Add("系列标识：" + baseIDUDgnContext.m_strSeriesFlag + " -是否手动选型：" + baseIDUDgnContext.m_IsManualSelected.ToString());
            ltInDoorInfo.Add("1：工况");
            ltInDoorInfo.Add("    制冷工况：");
            // Temperatures print their UIValue, while the humidity lines print the humidity
            // object's own ToString.
            ltInDoorInfo.Add("        室内干球：" + baseIDUDgnContext.m_dgnCondition_C.Indoor_DB.UIValue.ToString());
            ltInDoorInfo.Add("        室内湿球：" + baseIDUDgnContext.m_dgnCondition_C.Indoor_WB.UIValue.ToString());
            ltInDoorInfo.Add("        相对适度：" + baseIDUDgnContext.m_dgnCondition_C.Indoor_Humidity.ToString());
            ltInDoorInfo.Add("        室外干球：" + baseIDUDgnContext.m_dgnCondition_C.Outdoor_DB.UIValue.ToString());
            ltInDoorInfo.Add("    制热工况：");
            ltInDoorInfo.Add("        室外干球：" + baseIDUDgnContext.m_dgnCondition_H.Outdoor_DB.UIValue.ToString());
            ltInDoorInfo.Add("        室外湿球：" + baseIDUDgnContext.m_dgnCondition_H.Outdoor_WB.UIValue.ToString());
            ltInDoorInfo.Add("        相对适度：" + baseIDUDgnContext.m_dgnCondition_H.Outdoor_Humidity.ToString());
            ltInDoorInfo.Add("        室内干球：" + baseIDUDgnContext.m_dgnCondition_H.Indoor_DB.UIValue.ToString());
            ltInDoorInfo.Add("2：修正");
            // Each correction line only joins the stored actual value and its inputs as text; the
            // " + " separators are labels, and nothing checks that the printed numbers combine to
            // the result.
            ltInDoorInfo.Add("    实际制冷：" + m_douActual_C.ToString() + "=" + m_douCapa_C.ToString() + "(额定制冷) + " + m_douCoeff_m_C.ToString() + "(环温修正系数) + " + m_douCoeff_b_C.ToString() + "(制冷管长落差修正系数) + " + m_douCoeff_n.ToString() + "(海拔修正系数)");
            // Sensible cooling is printed against the same rated cooling capacity and cooling
            // coefficients as total cooling.
            ltInDoorInfo.Add("    实际显热：" + m_douActual_S.ToString() + "=" + m_douCapa_C.ToString() + "(额定制冷) + " + m_douCoeff_m_C.ToString() + "(环温修正系数) + " + m_douCoeff_b_C.ToString() + "(制冷管长落差修正系数) + " + m_douCoeff_n.ToString() + "(海拔修正系数)");
            ltInDoorInfo.Add("    实际制热：" + m_douActual_H.ToString() + "=" + m_douCapa_H.ToString() + "(额定制冷) + " + m_douCoeff_m_H.ToString() + "(环温修正系数) + " + m_douCoeff_b_H.ToString() + "(制冷管长落差修正系数) + " + m_douCoeff_c.ToString() + "(制热结霜因子修正系数) + " + m_douCoeff_e.ToString() + "(海拔修正系数)");
            return ltInDoorInfo;
        }
    }
}
