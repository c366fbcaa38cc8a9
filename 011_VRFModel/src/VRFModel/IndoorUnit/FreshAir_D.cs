/*
 * Extends the indoor-unit base record with data for this unit kind. It adds two airflow values,
 * m_douWindHigh and m_douWindLow, each followed by a low and a high pressure with the _WH or _WL
 * suffix. It also adds a default pressure, the m_bOnlyOneByOne flag, and three text fields for the
 * matched outdoor unit, the allowed pressure range and the corresponding airflow. Each setter
 * passes through the inherited UpdateProper with its property name. The one method, Copy,
 * duplicates both these members and the inherited ones into a new FreshAir_D.
 */
using System;

namespace VRFModel.IndoorUnit
{
    [Serializable]
    public class FreshAir_D : BaseIDUInfo
    {
        #region 属性
        VRFCommon.Units.WindVol _douWindHigh;
        public VRFCommon.Units.WindVol m_douWindHigh
        {
            get { return _douWindHigh; }
            set
            {
                UpdateProper(ref _douWindHigh, value, "m_douWindHigh");
            }
        }

        VRFCommon.Units.Pressure _douPressureLow_WH;
        public VRFCommon.Units.Pressure m_douPressureLow_WH
        {
            get { return _douPressureLow_WH; }
            set
            {
                UpdateProper(ref _douPressureLow_WH, value, "m_douPressureLow_WH");
            }
        }

        VRFCommon.Units.Pressure _douPressureHigh_WH;
        public VRFCommon.Units.Pressure m_douPressureHigh_WH
        {
            get { return _douPressureHigh_WH; }
            set
            {
                UpdateProper(ref _douPressureHigh_WH, value, "m_douPressureHigh_WH");
            }
        }
        VRFCommon.Units.WindVol _douWindLow;
        public VRFCommon.Units.WindVol m_douWindLow
        {
            get { return _douWindLow; }
            set
            {
                UpdateProper(ref _douWindLow, value, "m_douWindLow");
            }
        }

        VRFCommon.Units.Pressure _douPressureLow_WL;
        public VRFCommon.Units.Pressure m_douPressureLow_WL
        {
            get { return _douPressureLow_WL; }
            set
            {
                UpdateProper(ref _douPressureLow_WL, value, "m_douPressureLow_WL");
            }
        }

        VRFCommon.Units.Pressure _douPressureHigh_WL;
        public VRFCommon.Units.Pressure m_douPressureHigh_WL
        {
            get { return _douPressureHigh_WL; }
            set
            {
                UpdateProper(ref _douPressureHigh_WL, value, "m_douPressureHigh_WL");
            }
        }
        VRFCommon.Units.Pressure _DefualtPressure;
        public VRFCommon.Units.Pressure m_DefualtPressure
        {
            get { return _DefualtPressure; }
            set
            {
                UpdateProper(ref _DefualtPressure, value, "m_DefualtPressure");
            }
        }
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
        /// The range is stored as plain text. This class neither parses it nor compares the
        /// pressure fields with it.
        /// </summary>
        string _strAllowPressureRange;
        public string m_strAllowPressureRange
        {
            get
            {
                return _strAllowPressureRange;
            }
            set
            {
                UpdateProper(ref _strAllowPressureRange, value, "m_strAllowPressureRange");
            }
        }
        string _strCorrAirFlow;
        /// <summary>
        /// 相应机制
        /// </summary>
        public string m_strCorrAirFlow
        {
            get
            {
                return _strCorrAirFlow;
            }
            set
            {
                UpdateProper(ref _strCorrAirFlow, value, "m_strCorrAirFlow");
            }
        }



        #endregion


        /// <summary>
        /// 复制一个对象
        /// </summary>
        public override BaseIDUInfo Copy()
        {
            // The return type is the base type, so callers must cast the result to FreshAir_D to
            // reach the members above. This class's own fields are written through their backing
            // fields, which skips UpdateProper, while inherited members go through their public
            // setters.
            FreshAir_D newObj = new FreshAir_D();
            // The seven unit values are duplicated through their own Copy. The bool and the three
            // strings are assigned directly, which is enough because .NET strings are immutable.
            newObj._douWindHigh = _douWindHigh.Copy();
            newObj._douPressureLow_WH = _douPressureLow_WH.Copy();
            newObj._douPressureHigh_WH = _douPressureHigh_WH.Copy();
            newObj._douWindLow = _douWindLow.Copy();
            newObj._douPressureLow_WL = _douPressureLow_WL.Copy();
            newObj._douPressureHigh_WL = _douPressureHigh_WL.Copy();
            newObj._DefualtPressure = _DefualtPressure.Copy();
            newObj._bOnlyOneByOne = this._bOnlyOneByOne;
            newObj._strMatchODU = this._strMatchODU;
            newObj._strAllowPressureRange = this._strAllowPressureRange;
            newObj._strCorrAirFlow = this._strCorrAirFlow;
            newObj.m_SelectorType = this.m_SelectorType;
            // The copy gets a new Guid, so it and its source carry different m_GuidSelf values
            // while sharing series, model and type data.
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
            // Noise levels, coefficients, match settings, AHU type and switch, dimensions and the
            // refrigerant choice are assigned as they stand, without a Copy call.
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
            // The second amendment, refrigerant release weight, AHU and EXV data are duplicated
            // through their own Copy, while m_IsSelectEXV is assigned.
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
