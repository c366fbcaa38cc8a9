/*
 * Compares the summed indoor-unit actual outputs, scaled by a simultaneous-use factor, with the
 * outdoor unit's actual output for C, S and H, and derives a correction coefficient and a flag for
 * each. The constructor sums the three transit values over every indoor unit, copies the outdoor
 * values and factors from the setting, then runs Calculate once. All results are therefore fixed
 * at construction and do not follow later changes to the inputs. GetSecondAmendment hands them out
 * only when the setting selects the Second method.
 */
using System;
using System.Collections.Generic;
using VRFModel.Common;
using VRFModel.IndoorUnit;
using VRFModel.OutdoorUnit;

namespace VRFModel.Helper
{
    /// <summary>
    /// 根据JIS方法计算制冷时和制热时的二次修正系数（室内机和室外机之间的二次修正系数）
    /// </summary>
    [Serializable]
    public class SecondAmendmentHelper
    {
        #region 计算参数
        /// <summary>
        /// Captured from the setting. It only gates what GetSecondAmendment copies out; Calculate
        /// runs regardless.
        /// </summary>
        public CorrectionMethodType m_CorrectionMethodType
        { get; set; }
        /// <summary>
        /// The constructor accumulates into these with +=, relying on auto-properties starting at
        /// 0.
        /// </summary>
        private double ActOfAllIDU_C
        { get; set; }
        private double ActOfAllIDU_S
        { get; set; }
        private double ActOfODU_C
        { get; set; }
        private double ActOfODU_S
        { get; set; }
        private double m_MaxIDUUseAtTheSameTimeFactor_C
        { get; set; }
        private double m_MaxIDUUseAtTheSameTimeFactor_S
        { get; set; }

        #endregion

        #region 计算结果
        /// <summary>
        /// 是否进行了二次修正系数的计算
        /// </summary>
        public bool IDU_SecondAmendment_C
        { get; set; }
        public bool IDU_SecondAmendment_S
        { get; set; }
        /// <summary>
        /// 二次修正系数值
        /// </summary>
        public double Coeff_SecondAmendment_C
        { get; set; }
        public double Coeff_SecondAmendment_S
        { get; set; }
        #endregion
        
        #region Actual Heating
        private double ActOfAllIDU_H
        { get; set; }

        private double ActOfODU_H
        { get; set; }
        private double m_MaxIDUUseAtTheSameTimeFactor_H
        { get; set; }
        /// <summary>
        /// 是否进行了二次修正系数的计算
        /// </summary>
        public bool IDU_SecondAmendment_H
        { get; set; }
        /// <summary>
        /// 二次修正系数值
        /// </summary>
        public double Coeff_SecondAmendment_H
        { get; set; }
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="ltIDU">只需要(￥混合情况下)全机种合计室内机设备（室内机）输出修正后合计</param>
        /// <param name="odu">室外机的修正后输出</param>
        /// <param name="setting"></param>
        public SecondAmendmentHelper(List<BaseIDUInfo> ltIDU, BaseODUInfo odu, CalcSetting setting)
        {
            m_CorrectionMethodType = setting.m_CorrectionMethodType;
            // An empty list leaves all three sums at 0. With a non-negative outdoor value every
            // comparison then takes its else branch, giving a coefficient of 0, or NaN when the
            // outdoor value is also 0.
            foreach (BaseIDUInfo idu in ltIDU)
            {
                this.ActOfAllIDU_C += idu.m_douActual_C_Transit.CalcValue;
                this.ActOfAllIDU_S += idu.m_douActual_S_Transit.CalcValue;
                this.ActOfAllIDU_H += idu.m_douActual_H_Transit.CalcValue;
            }
            this.ActOfODU_C = odu.m_douActual_C_Transit.CalcValue;
            this.m_MaxIDUUseAtTheSameTimeFactor_C = setting.m_MaxIDUUseAtTheSameTimeFactor_C;
            this.ActOfODU_S = odu.m_douActual_S_Transit.CalcValue;
            this.m_MaxIDUUseAtTheSameTimeFactor_S = setting.m_MaxIDUUseAtTheSameTimeFactor_C;
            this.ActOfODU_H = odu.m_douActual_H_Transit.CalcValue;
            this.m_MaxIDUUseAtTheSameTimeFactor_H = setting.m_MaxIDUUseAtTheSameTimeFactor_H;
            // Must stay last, because Calculate reads every sum, outdoor value and factor assigned
            // above.
            Calculate();
        }

        /// <summary>
        /// 根据JIS方法计算二次修正系数。
        /// </summary>
        private void Calculate()
        {
            // Example: an indoor sum of 30 × factor 1.0 = 30 exceeds an outdoor value of 25. The
            // flag is set and the coefficient is 25 / 30 ≈ 0.83.
            if (ActOfAllIDU_C * m_MaxIDUUseAtTheSameTimeFactor_C > ActOfODU_C)
            {
                // 是否进行了二次修正系数的计算
                IDU_SecondAmendment_C = true;
                // 二次修正系数值
                this.Coeff_SecondAmendment_C = ActOfODU_C / (ActOfAllIDU_C * m_MaxIDUUseAtTheSameTimeFactor_C);
            }
            else
            {
                IDU_SecondAmendment_C = false;
                // The ratio is inverted here, indoor over outdoor: 20 against 25 gives 0.8 with
                // the flag false, and equal values give exactly 1. For positive inputs the
                // coefficient therefore never exceeds 1 in either branch.
                this.Coeff_SecondAmendment_C = (ActOfAllIDU_C * m_MaxIDUUseAtTheSameTimeFactor_C) / ActOfODU_C;
            }
            if (ActOfAllIDU_S * m_MaxIDUUseAtTheSameTimeFactor_S > ActOfODU_S)
            {
                // 是否进行了二次修正系数的计算
                IDU_SecondAmendment_S = true;
                // 二次修正系数值
                this.Coeff_SecondAmendment_S = ActOfODU_S / (ActOfAllIDU_S * m_MaxIDUUseAtTheSameTimeFactor_S);
            }
            else
            {
                IDU_SecondAmendment_S = false;
                this.Coeff_SecondAmendment_S = ActOfAllIDU_S * m_MaxIDUUseAtTheSameTimeFactor_S / ActOfODU_S;
            }
            if (ActOfAllIDU_H * m_MaxIDUUseAtTheSameTimeFactor_H > ActOfODU_H)
            {
                //进行二次修正
                IDU_SecondAmendment_H = true;
                this.Coeff_SecondAmendment_H = ActOfODU_H / (ActOfAllIDU_H * m_MaxIDUUseAtTheSameTimeFactor_H);
            }
            else
            {
                IDU_SecondAmendment_H = false;
                this.Coeff_SecondAmendment_H = (ActOfAllIDU_H * m_MaxIDUUseAtTheSameTimeFactor_H) / ActOfODU_H;
            }
        }

        /// <summary>
        /// For any other correction method the caller gets a fresh default SecondAmendment, with
        /// none of the computed flags or coefficients copied in.
        /// </summary>
        public SecondAmendment GetSecondAmendment()
        {
            SecondAmendment s = new SecondAmendment();
            if (m_CorrectionMethodType == CorrectionMethodType.Second)
            {
                s.IDU_SecondAmendment_C = this.IDU_SecondAmendment_C;
                s.Coeff_SecondAmendment_C = this.Coeff_SecondAmendment_C;
                s.IDU_SecondAmendment_S = this.IDU_SecondAmendment_S;
                s.Coeff_SecondAmendment_S = this.Coeff_SecondAmendment_S;
                s.IDU_SecondAmendment_H = this.IDU_SecondAmendment_H;
                s.Coeff_SecondAmendment_H = this.Coeff_SecondAmendment_H;
            }
            return s;
        }
    }
}
