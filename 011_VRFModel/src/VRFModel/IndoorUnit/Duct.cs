/*
 * Extends the base indoor-unit model with three pressure values: the optional pressure text, a
 * default pressure and an allowed pressure range text, each set through UpdateProper. Its Copy
 * override builds a Duct, copies these three straight into the clone's fields and then repeats the
 * base field-by-field copy. Any member added to the base Copy therefore has to be added here as
 * well, or Duct clones will miss it.
 */
using System;
using VRFCommon.Units;

namespace VRFModel.IndoorUnit
{
    /// <summary>
    /// 风管机信息
    /// </summary>
    [Serializable]
    public class Duct : BaseIDUInfo
    {
        #region 字段
        /// <summary>
        /// 可选配压力 
        /// </summary>
        private string _stringRatePressure;
        /// <summary>
        /// 
        /// </summary>
        public string m_strOptionalPressure
        {
            // m_strOptionalPressure is backed by _stringRatePressure, which Copy writes directly.
            get
            {
                return _stringRatePressure;
            }
            set
            {
                this.UpdateProper<string>(ref this._stringRatePressure, value, "m_strOptionalPressure");
            }
        }

        /// <summary>
        /// 默认可选压力
        /// </summary>
        private VRFCommon.Units.Pressure _douDefualtPressure;
        /// <summary>
        /// 
        /// </summary>
        public VRFCommon.Units.Pressure m_douDefualtPressure
        {
            get
            {
                return _douDefualtPressure;
            }
            set
            {
                this.UpdateProper<VRFCommon.Units.Pressure>(ref this._douDefualtPressure, value, "m_douDefualtPressure");
            }
        }

        /// <summary>
        /// 压力范围
        /// </summary>
        private string _stringAllowPressureRange;
        /// <summary>
        /// 
        /// </summary>
        public string m_strAllowPressureRange
        {
            get
            {
                return _stringAllowPressureRange;
            }
            set
            {
                this.UpdateProper<string>(ref this._stringAllowPressureRange, value, "m_strAllowPressureRange");
            }
        }
        #endregion

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public override VRFModel.IndoorUnit.BaseIDUInfo Copy()
        {
            VRFModel.IndoorUnit.Duct l_idu = new VRFModel.IndoorUnit.Duct();
            // Writes the clone's private fields directly, so UpdateProper is skipped for these
            // three. The default pressure is duplicated with its Copy method, and the two strings
            // are assigned as they are, which is enough since strings are immutable.
            l_idu._douDefualtPressure = this._douDefualtPressure.Copy();
            l_idu._stringAllowPressureRange = this._stringAllowPressureRange;
            l_idu._stringRatePressure = this._stringRatePressure;

            l_idu.m_SelectorType = this.m_SelectorType;
            // Fresh Guid, as in the base Copy.
            l_idu.m_GuidSelf = Guid.NewGuid();
            l_idu.m_iSeriesID = this.m_iSeriesID;
            l_idu.m_strSeriesFlag = this.m_strSeriesFlag;
            l_idu.m_strSeriesName = this.m_strSeriesName;
            l_idu.m_strImgName = this.m_strImgName;
            l_idu.m_BlockName = this.m_BlockName;
            l_idu.m_strModelCustomer = this.m_strModelCustomer;
            l_idu.m_strModel = this.m_strModel;
            l_idu.m_IDUType = this.m_IDUType;
            l_idu.m_IDUSeriesType = this.m_IDUSeriesType;

            l_idu.m_DevElectric = this.m_DevElectric.Copy();
            l_idu.m_ElectricSource = this.m_ElectricSource.Copy();
            l_idu.m_Size = this.m_Size.Copy();
            l_idu.m_NetWeight = this.m_NetWeight.Copy();
            l_idu.m_WindVol_H = this.m_WindVol_H.Copy();
            l_idu.m_WindVol_M = this.m_WindVol_M.Copy();
            l_idu.m_WindVol_L = this.m_WindVol_L.Copy();
            l_idu.m_WindVol_SS = this.m_WindVol_SS.Copy();
            l_idu.m_Noise_H = this.m_Noise_H;
            l_idu.m_Noise_M = this.m_Noise_M;
            l_idu.m_Noise_L = this.m_Noise_L;
            l_idu.m_douUnitCapa = this.m_douUnitCapa.Copy();
            l_idu.m_douPI = this.m_douPI.Copy();
            l_idu.m_douCapa_C = this.m_douCapa_C.Copy();
            l_idu.m_douCapa_H = this.m_douCapa_H.Copy();
            // Taken unscaled from the transit values, as the base Copy takes its backing fields,
            // so the clone applies its copied amendment once on read.
            l_idu.m_douActual_C = this.m_douActual_C_Transit.Copy();
            l_idu.m_douActual_H = this.m_douActual_H_Transit.Copy();
            l_idu.m_douActual_S = this.m_douActual_S_Transit.Copy();
            l_idu.m_douCoeff_m_C = this.m_douCoeff_m_C;
            l_idu.m_douCoeff_b_C = this.m_douCoeff_b_C;
            l_idu.m_douCoeff_m_H = this.m_douCoeff_m_H;
            l_idu.m_douCoeff_b_H = this.m_douCoeff_b_H;
            l_idu.m_douCoeff_c = this.m_douCoeff_c;
            l_idu.m_douCoeff_n = this.m_douCoeff_n;
            l_idu.m_douCoeff_e = this.m_douCoeff_e;
            l_idu.m__UmatchOduMatch = this.m__UmatchOduMatch;
            l_idu.m_UmatchWindLevel = this.m_UmatchWindLevel;
            l_idu.m_AhuType = this.m_AhuType;
            l_idu.m_strAHUCapaSwitch = this.m_strAHUCapaSwitch;
            l_idu.SecondAmendment = this.SecondAmendment.Copy();
            l_idu.m_Length = this.m_Length;
            l_idu.m_Height = this.m_Height;
            l_idu.m_Width = this.m_Width;
            l_idu.m_RefReleaseWeight = this.m_RefReleaseWeight.Copy();
            // As in the base Copy, reading m_AHU and m_EXV creates them on the source if they were
            // null.
            l_idu.m_AHU = this.m_AHU.Copy();
            l_idu.m_EXV = this.m_EXV.Copy();
            l_idu.m_IsSelectEXV = this.m_IsSelectEXV;
            l_idu.m_RefrigerantSelected = this.m_RefrigerantSelected;

            // Returned as BaseIDUInfo, so callers need a cast to reach the pressure members.
            // m_strComponentModelCustomer is not copied and stays at its empty default.
            return l_idu;
        }
    }
}
