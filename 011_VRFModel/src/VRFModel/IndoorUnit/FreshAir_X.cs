/*
 * Extends the indoor-unit base record with a small set of data for this unit kind. It adds the
 * m_bOnlyOneByOne flag, a matched outdoor-unit string, optional and allowed pressure texts, and a
 * default pressure value. Setters go through the inherited UpdateProper. Copy duplicates these
 * members plus every inherited member it names into a new FreshAir_X, following the same steps as
 * FreshAir_D.Copy.
 */
using System;

namespace VRFModel.IndoorUnit
{
    /// <summary>
    /// 导管机型
    /// </summary>
    [Serializable]
    public class FreshAir_X : BaseIDUInfo
    {
        bool _bOnlyOneByOne;
        public bool m_bOnlyOneByOne
        {
            get { return _bOnlyOneByOne; }
            set
            {
                UpdateProper(ref _bOnlyOneByOne, value, "m_bOnlyOneByOne");
            }
        }
        string _strMatchODU;
        public string m_strMatchODU
        {
            get
            {
                return _strMatchODU;
            }
            set
            {
                UpdateProper(ref _strMatchODU, value, "m_strMatchODU");
            }
        }
        /// <summary>
        /// The backing field has a different name from its property. The setter still passes the
        /// public name m_strOptionalPressure to UpdateProper, and Copy reads the field directly.
        /// </summary>
        string _stringRatePressure;
        /// <summary>
        /// 可选静压
        /// </summary>
        public string m_strOptionalPressure
        {
            get
            {
                return _stringRatePressure;
            }
            set
            {
                UpdateProper(ref _stringRatePressure, value, "m_strOptionalPressure");
            }
        }
        VRFCommon.Units.Pressure _douDefualtPressure;
        public VRFCommon.Units.Pressure m_douDefualtPressure
        {
            get { return _douDefualtPressure; }
            set
            {
                UpdateProper(ref _douDefualtPressure, value, "m_douDefualtPressure");
            }
        }
        string _stringAllowPressureRange;
        public string m_strAllowPressureRange
        {
            get { return _stringAllowPressureRange; }
            set
            {
                UpdateProper(ref _stringAllowPressureRange, value, "m_strAllowPressureRange");
            }
        }
        /// <summary>
        /// 复制一个对象
        /// </summary>
        public override BaseIDUInfo Copy()
        {
            // The result is returned as BaseIDUInfo, so callers cast it to FreshAir_X to reach its
            // own members. These are set through their backing fields, which bypasses
            // UpdateProper. Only the default pressure goes through Copy, while the strings and the
            // bool are assigned.
            FreshAir_X newObj = new FreshAir_X();
            newObj._douDefualtPressure = _douDefualtPressure.Copy();
            newObj._bOnlyOneByOne = this._bOnlyOneByOne;
            newObj._strMatchODU = this._strMatchODU;
            newObj._stringRatePressure = this._stringRatePressure;
            newObj._stringAllowPressureRange = this._stringAllowPressureRange;
             
            newObj.m_SelectorType = this.m_SelectorType;
            // The copy gets a new Guid, so its m_GuidSelf differs from its source's while the
            // series and model data match.
            newObj.m_GuidSelf = Guid.NewGuid();
            newObj.m_iSeriesID = m_iSeriesID;
            newObj.m_strSeriesFlag = m_strSeriesFlag;
            newObj.m_strSeriesName = m_strSeriesName;
            newObj.m_strImgName = m_strImgName;
            newObj.m_BlockName = m_BlockName;
            newObj.m_strModelCustomer = m_strModelCustomer;
            newObj.m_strModel = m_strModel;
            newObj.m_IDUType = m_IDUType;
            newObj.m_IDUSeriesType = m_IDUSeriesType;
            newObj.m_DevElectric = m_DevElectric.Copy();
            newObj.m_ElectricSource = m_ElectricSource.Copy();
            newObj.m_Size = m_Size.Copy();
            newObj.m_NetWeight = m_NetWeight.Copy();
            newObj.m_WindVol_H = m_WindVol_H.Copy();
            newObj.m_WindVol_M = m_WindVol_M.Copy();
            newObj.m_WindVol_L = m_WindVol_L.Copy();
            newObj.m_WindVol_SS = m_WindVol_SS.Copy();
            newObj.m_Noise_H = m_Noise_H;
            newObj.m_Noise_M = m_Noise_M;
            newObj.m_Noise_L = m_Noise_L;
            newObj.m_douUnitCapa = m_douUnitCapa.Copy();
            newObj.m_douPI = m_douPI.Copy();
            newObj.m_douCapa_C = m_douCapa_C.Copy();
            newObj.m_douCapa_H = m_douCapa_H.Copy();
            // The transit values hold the actual capacities unscaled, so the copied amendment
            // scales them once on read.
            newObj.m_douActual_C = m_douActual_C_Transit.Copy();
            newObj.m_douActual_H = m_douActual_H_Transit.Copy();
            newObj.m_douActual_S = m_douActual_S_Transit.Copy();
            newObj.m_douCoeff_m_C = m_douCoeff_m_C;
            newObj.m_douCoeff_b_C = m_douCoeff_b_C;
            newObj.m_douCoeff_m_H = m_douCoeff_m_H;
            newObj.m_douCoeff_b_H = m_douCoeff_b_H;
            newObj.m_douCoeff_c = m_douCoeff_c;
            newObj.m_douCoeff_n = m_douCoeff_n;
            newObj.m_douCoeff_e = m_douCoeff_e;
            newObj.m__UmatchOduMatch = m__UmatchOduMatch;
            newObj.m_UmatchWindLevel = m_UmatchWindLevel;
            newObj.m_AhuType = m_AhuType;
            newObj.m_strAHUCapaSwitch = m_strAHUCapaSwitch;
            // The second amendment, refrigerant release weight, AHU and EXV data pass through
            // their own Copy. The flags, dimensions and refrigerant choice are assigned directly.
            newObj.SecondAmendment = SecondAmendment.Copy();
            newObj.m_Length = m_Length;
            newObj.m_Height = m_Height;
            newObj.m_Width = m_Width;
            newObj.m_RefReleaseWeight = m_RefReleaseWeight.Copy();
            newObj.m_AHU = m_AHU.Copy();
            newObj.m_EXV = m_EXV.Copy();
            newObj.m_IsSelectEXV = m_IsSelectEXV;
            newObj.m_RefrigerantSelected = m_RefrigerantSelected;
            return newObj;
        }
    }
}
