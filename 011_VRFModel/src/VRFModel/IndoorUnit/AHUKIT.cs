/*
 * Holds an indoor unit's standalone capacity and airflow ranges on top of the base indoor-unit
 * data, and scales them by coefficients inherited from the base class. CalcActualCapa runs a
 * cooling pass and then a heating pass. Each pass builds new Energy objects from the rated values
 * multiplied by the m and b coefficients, adding c for heating and n for the sensible results.
 * Every property setter passes its backing field and its own name to UpdateProper. Copy builds a
 * separate instance member by member and gives it a fresh GUID.
 */
using VRFCommon;
using VRFCommon.Units;
using VRFModel.Common;
using System;

namespace VRFModel.IndoorUnit
{
	/// <summary>
	/// AHUKIT
	/// </summary>
	[Serializable]
    public class AHUKIT : BaseIDUInfo
    {
        /// <summary>
        /// Copy writes these four values and every other field of this class directly, so
        /// UpdateProper is not called for them while a duplicate is filled in.
        /// </summary>
        private string _strCapaSwitch;
        private bool _bOneByOne;
        private bool _bOneByMore;
        private bool _bIsComponent;

        /// <summary>
        /// 20150427独立品制冷量下限
        /// </summary>
        private Energy _CoolCap_Min;
        /// <summary>
        /// 20150427独立品制冷量上限
        /// </summary>
        private Energy _CoolCap_Max;
        /// <summary>
        /// 20150427独立品制热量下限
        /// </summary>
        private Energy _HeatCap_Min;
        /// <summary>
        /// 20150427独立品制热量上限
        /// </summary>
        private Energy _HeatCap_Max;
        /// <summary>
        /// 20150427独立品显热量下限
        /// </summary>
        private Energy _SensibleCap_Min;
        /// <summary>
        /// 20150427独立品显热量上限
        /// </summary>
        private Energy _SensibleCap_Max;
        /// <summary>
        /// 20150427独立品实际制冷量下限
        /// </summary>
        private Energy _CoolActualCap_Min;
        /// <summary>
        /// 20150427独立品实际制冷量上限
        /// </summary>
        private Energy _CoolActualCap_Max;
        /// <summary>
        /// 20150427独立品实际制热量下限
        /// </summary>
        private Energy _HeatActualCap_Min;
        /// <summary>
        /// 20150427独立品实际制热量上限
        /// </summary>
        private Energy _HeatActualCap_Max;
        /// <summary>
        /// 20150427独立品实际显热量下限
        /// </summary>
        private Energy _SensibleActualCap_Min;
        /// <summary>
        /// 20150427独立品实际显热量上限
        /// </summary>
        private Energy _SensibleActualCap_Max;
        /// <summary>
        /// 20150427独立品风量下限
        /// </summary>
        private WindVol _WindVol_Min;
        /// <summary>
        /// 20150427独立品风量上限
        /// </summary>
        private WindVol _WindVol_Max;
        /// <summary>
        /// 20150427独立品风量机组数下限
        /// </summary>
        private double _Cubage_Min;
        /// <summary>
        /// 20150427独立品风量机组数上限
        /// </summary>
        private double _Cubage_Max;

        /// <summary>
        /// Each property here reads its backing field directly and writes through UpdateProper,
        /// passing the property name as a string literal. Renaming a property means updating that
        /// string to match.
        /// </summary>
        public string m_strCapaSwitch
        {
            get { return this._strCapaSwitch; }
            set { this.UpdateProper(ref this._strCapaSwitch, value, "m_strCapaSwitch"); }
        }

        public bool m_bOneByOne
        {
            get { return this._bOneByOne; }
            set { this.UpdateProper(ref this._bOneByOne, value, "m_bOneByOne"); }
        }

        public bool m_bOneByMore
        {
            get { return this._bOneByMore; }
            set { this.UpdateProper(ref this._bOneByMore, value, "m_bOneByMore"); }
        }

        /// <summary>
        /// 是否为组件
        /// </summary>
        public bool m_bIsComponent
        {
            get { return this._bIsComponent; }
            set { this.UpdateProper(ref this._bIsComponent, value, "m_bIsComponent"); }
        }
        /// <summary>
        /// 20150427独立品制冷量下限
        /// </summary>
        public Energy m_CoolCap_Min
        {
            // CalcCoolingCapa scales this rated lower bound into m_CoolActualCap_Min and
            // m_SensibleActualCap_Min. The field is never initialised in this class, so it must be
            // assigned before CalcActualCapa or Copy, which dereference it.
            get { return this._CoolCap_Min; }
            set { this.UpdateProper(ref this._CoolCap_Min, value, "m_CoolCap_Min"); }
        }
        /// <summary>
        /// 20150427独立品制冷量上限
        /// </summary>
        public Energy m_CoolCap_Max
        {
            // CalcCoolingCapa scales this upper bound into three results: m_CoolActualCap_Max,
            // m_SensibleActualCap_Max and m_douActual_S. A null value makes that calculation
            // throw.
            get { return this._CoolCap_Max; }
            set { this.UpdateProper(ref this._CoolCap_Max, value, "m_CoolCap_Max"); }
        }
        /// <summary>
        /// 20150427独立品制热量下限
        /// </summary>
        public Energy m_HeatCap_Min
        {
            // CalcHeatingCapa scales this lower bound into m_HeatActualCap_Min using the three
            // heating factors.
            get { return this._HeatCap_Min; }
            set { this.UpdateProper(ref this._HeatCap_Min, value, "m_HeatCap_Min"); }
        }
        /// <summary>
        /// 20150427独立品制热量上限
        /// </summary>
        public Energy m_HeatCap_Max
        {
            // CalcHeatingCapa scales this upper bound into m_HeatActualCap_Max with the same three
            // heating factors as the rated heating capacity.
            get { return this._HeatCap_Max; }
            set { this.UpdateProper(ref this._HeatCap_Max, value, "m_HeatCap_Max"); }
        }
        /// <summary>
        /// 20150427独立品显热量下限
        /// </summary>
        public Energy m_SensibleCap_Min
        {
            get { return this._SensibleCap_Min; }
            set { this.UpdateProper(ref this._SensibleCap_Min, value, "m_SensibleCap_Min"); }
        }
        /// <summary>
        /// 20150427独立品显热量上限
        /// </summary>
        public Energy m_SensibleCap_Max
        {
            get { return this._SensibleCap_Max; }
            set { this.UpdateProper(ref this._SensibleCap_Max, value, "m_SensibleCap_Max"); }
        }
        /// <summary>
        /// 20150427独立品实际制冷量下限
        /// </summary>
        public Energy m_CoolActualCap_Min
        {
            // CalcCoolingCapa overwrites this value with a new Energy on every run, so a value set
            // here lasts only until the next CalcActualCapa.
            get { return this._CoolActualCap_Min; }
            set { this.UpdateProper(ref this._CoolActualCap_Min, value, "m_CoolActualCap_Min"); }
        }
        /// <summary>
        /// 20150427独立品实际制冷量上限
        /// </summary>
        public Energy m_CoolActualCap_Max
        {
            get { return this._CoolActualCap_Max; }
            set { this.UpdateProper(ref this._CoolActualCap_Max, value, "m_CoolActualCap_Max"); }
        }
        /// <summary>
        /// 20150427独立品实际制热量下限
        /// </summary>
        public Energy m_HeatActualCap_Min
        {
            // CalcHeatingCapa replaces this value on each run, like the other actual bounds.
            get { return this._HeatActualCap_Min; }
            set { this.UpdateProper(ref this._HeatActualCap_Min, value, "m_HeatActualCap_Min"); }
        }
        /// <summary>
        /// 20150427独立品实际制热量上限
        /// </summary>
        public Energy m_HeatActualCap_Max
        {
            get { return this._HeatActualCap_Max; }
            set { this.UpdateProper(ref this._HeatActualCap_Max, value, "m_HeatActualCap_Max"); }
        }
        /// <summary>
        /// 20150427独立品实际显热量下限
        /// </summary>
        public Energy m_SensibleActualCap_Min
        {
            get { return this._SensibleActualCap_Min; }
            set { this.UpdateProper(ref this._SensibleActualCap_Min, value, "m_SensibleActualCap_Min"); }
        }
        /// <summary>
        /// 20150427独立品实际显热量上限
        /// </summary>
        public Energy m_SensibleActualCap_Max
        {
            get { return this._SensibleActualCap_Max; }
            set { this.UpdateProper(ref this._SensibleActualCap_Max, value, "m_SensibleActualCap_Max"); }
        }
        /// <summary>
        /// 20150427独立品风量下限
        /// </summary>
        public WindVol m_WindVol_Min
        {
            // The airflow bounds and unit-count bounds take no part in the capacity calculation.
            // Copy duplicates the WindVol bounds with their Copy method and assigns the two double
            // counts directly.
            get { return this._WindVol_Min; }
            set { this.UpdateProper(ref this._WindVol_Min, value, "m_WindVol_Min"); }
        }
        /// <summary>
        /// 20150427独立品风量上限
        /// </summary>
        public WindVol m_WindVol_Max
        {
            get { return this._WindVol_Max; }
            set { this.UpdateProper(ref this._WindVol_Max, value, "m_WindVol_Max"); }
        }
        /// <summary>
        /// 20150427独立品风量机组数下限
        /// </summary>
        public double m_Cubage_Min
        {
            get { return this._Cubage_Min; }
            set { this.UpdateProper(ref this._Cubage_Min, value, "m_Cubage_Min"); }
        }
        /// <summary>
        /// 20150427独立品风量机组数上限
        /// </summary>
        public double m_Cubage_Max
        {
            get { return this._Cubage_Max; }
            set { this.UpdateProper(ref this._Cubage_Max, value, "m_Cubage_Max"); }
        }

        /// <summary>
        /// 计算实际制冷量、制热量
        /// </summary>
        public override void CalcActualCapa()
        {
            // Cooling runs before heating. The two passes read and write separate members, so
            // swapping them would not change any result.
            CalcCoolingCapa();
            CalcHeatingCapa();
        }

        private void CalcCoolingCapa()
        {
            // Each result is a new Energy whose CalcValue is the rated value times m_douCoeff_m_C
            // times m_douCoeff_b_C. For example, a rated 10 with coefficients 0.9 and 1.1 gives 10
            // × 0.9 × 1.1 = 9.9. A null rated member throws here, before any later line runs.
            this.m_douActual_C = new Energy() { CalcValue = m_douCapa_C.CalcValue * m_douCoeff_m_C * m_douCoeff_b_C };
            this.m_CoolActualCap_Min = new Energy() { CalcValue = m_CoolCap_Min.CalcValue * m_douCoeff_m_C * m_douCoeff_b_C };
            this.m_CoolActualCap_Max = new Energy() { CalcValue = m_CoolCap_Max.CalcValue * m_douCoeff_m_C * m_douCoeff_b_C };
            this.m_douActual_S = new Energy() { CalcValue = m_CoolCap_Max.CalcValue * m_douCoeff_m_C * m_douCoeff_b_C * m_douCoeff_n };
            // The sensible bounds take the cooling bounds through one more factor, m_douCoeff_n.
            // For example, a cooling minimum of 8 with coefficients 0.9, 1.1 and 0.7 gives 8 × 0.9
            // × 1.1 × 0.7 = 5.544.
            this.m_SensibleActualCap_Min = new Energy() { CalcValue = m_CoolCap_Min.CalcValue * m_douCoeff_m_C * m_douCoeff_b_C * m_douCoeff_n };
            this.m_SensibleActualCap_Max = new Energy() { CalcValue = m_CoolCap_Max.CalcValue * m_douCoeff_m_C * m_douCoeff_b_C * m_douCoeff_n };
        }

        private void CalcHeatingCapa()
        {
            // Heating multiplies in a third factor, m_douCoeff_c. For example, a rated 12 with
            // 0.9, 1.0 and 0.95 gives 12 × 0.9 × 1.0 × 0.95 = 10.26. Each of the three heating
            // results is scaled by the same product.
            this.m_douActual_H = new Energy() { CalcValue = m_douCapa_H.CalcValue * m_douCoeff_m_H * m_douCoeff_b_H * m_douCoeff_c };
            this.m_HeatActualCap_Min = new Energy() { CalcValue = m_HeatCap_Min.CalcValue * m_douCoeff_m_H * m_douCoeff_b_H * m_douCoeff_c };
            this.m_HeatActualCap_Max = new Energy() { CalcValue = m_HeatCap_Max.CalcValue * m_douCoeff_m_H * m_douCoeff_b_H * m_douCoeff_c };
        }

        /// <summary>
        /// Builds the duplicate from a bare constructor instead of going through the setters. Every
        /// Energy and WindVol field of this class is duplicated with its Copy method, so any of
        /// them being null makes this method throw.
        /// </summary>
        public override BaseIDUInfo Copy()
        {
            AHUKIT aHUKIT = new AHUKIT();
            aHUKIT._strCapaSwitch = this._strCapaSwitch;
            aHUKIT._bOneByOne = this._bOneByOne;
            aHUKIT._bOneByMore = this._bOneByMore;
            aHUKIT._bIsComponent = this._bIsComponent;
            //独立品制冷量下限
            aHUKIT._CoolCap_Min = this._CoolCap_Min.Copy();
            //独立品制冷量上限
            aHUKIT._CoolCap_Max = this._CoolCap_Max.Copy();
            //独立品制热量下限
            aHUKIT._HeatCap_Min = this._HeatCap_Min.Copy();
            //独立品制热量上限
            aHUKIT._HeatCap_Max = this._HeatCap_Max.Copy();
            //独立品显热量下限
            aHUKIT._SensibleCap_Min = this._SensibleCap_Min.Copy();
            //独立品显热量上限
            aHUKIT._SensibleCap_Max = this._SensibleCap_Max.Copy();
            //独立品实际制冷量下限
            aHUKIT._CoolActualCap_Min = this._CoolActualCap_Min.Copy();
            //独立品实际制冷量上限
            aHUKIT._CoolActualCap_Max = this._CoolActualCap_Max.Copy();
            //独立品实际制热量下限
            aHUKIT._HeatActualCap_Min = this._HeatActualCap_Min.Copy();
            //独立品实际制热量上限
            aHUKIT._HeatActualCap_Max = this._HeatActualCap_Max.Copy();
            //独立品实际显热量下限
            aHUKIT._SensibleActualCap_Min = this._SensibleActualCap_Min.Copy();
            //独立品实际显热量上限
            aHUKIT._SensibleActualCap_Max = this._SensibleActualCap_Max.Copy();
            //独立品风量下限
            aHUKIT._WindVol_Min = this._WindVol_Min.Copy();
            //独立品风量上限
            aHUKIT._WindVol_Max = this._WindVol_Max.Copy();
            //独立品风量机组数下限
            aHUKIT._Cubage_Min = this._Cubage_Min;
            //独立品风量机组数上限
            aHUKIT._Cubage_Max = this._Cubage_Max;


            aHUKIT.m_SelectorType = this.m_SelectorType;
            // The GUID is generated here rather than copied from the source, so the duplicate gets
            // its own identity.
            aHUKIT.m_GuidSelf = Guid.NewGuid();
            aHUKIT.m_iSeriesID = this.m_iSeriesID;
            aHUKIT.m_strSeriesFlag = this.m_strSeriesFlag;
            aHUKIT.m_strSeriesName = this.m_strSeriesName;
            aHUKIT.m_strImgName = this.m_strImgName;
            aHUKIT.m_BlockName = this.m_BlockName;
            aHUKIT.m_strModelCustomer = this.m_strModelCustomer;
            aHUKIT.m_strModel = this.m_strModel;
            aHUKIT.m_IDUType = this.m_IDUType;
            aHUKIT.m_IDUSeriesType = this.m_IDUSeriesType;

            // Unit-valued members such as electrical data, size, weight and airflow levels are
            // duplicated with Copy. Noise levels and the plain members further down are assigned
            // as they are.
            aHUKIT.m_DevElectric = this.m_DevElectric.Copy();
            aHUKIT.m_ElectricSource = this.m_ElectricSource.Copy();
            aHUKIT.m_Size = this.m_Size.Copy();
            aHUKIT.m_NetWeight = this.m_NetWeight.Copy();

            aHUKIT.m_WindVol_H = this.m_WindVol_H.Copy();
            aHUKIT.m_WindVol_M = this.m_WindVol_M.Copy();
            aHUKIT.m_WindVol_L = this.m_WindVol_L.Copy();
            aHUKIT.m_WindVol_SS = this.m_WindVol_SS.Copy();

            aHUKIT.m_Noise_H = this.m_Noise_H;
            aHUKIT.m_Noise_M = this.m_Noise_M;
            aHUKIT.m_Noise_L = this.m_Noise_L;

            aHUKIT.m_douUnitCapa = this.m_douUnitCapa.Copy();
            aHUKIT.m_douPI = this.m_douPI.Copy();
            aHUKIT.m_douCapa_C = this.m_douCapa_C.Copy();
            aHUKIT.m_douCapa_H = this.m_douCapa_H.Copy();
            // Actual values are carried over unscaled from the transit values, so the copy matches
            // the source without a recalculation once its copied amendment is applied on read.
            aHUKIT.m_douActual_C = this.m_douActual_C_Transit.Copy();
            aHUKIT.m_douActual_H = this.m_douActual_H_Transit.Copy();
            aHUKIT.m_douActual_S = this.m_douActual_S_Transit.Copy();

            // The coefficients are carried over unchanged. As a result, CalcActualCapa on the
            // duplicate gives the same scaled values as on the source whenever their rated inputs
            // match.
            aHUKIT.m_douCoeff_m_C = this.m_douCoeff_m_C;
            aHUKIT.m_douCoeff_b_C = this.m_douCoeff_b_C;
            aHUKIT.m_douCoeff_m_H = this.m_douCoeff_m_H;
            aHUKIT.m_douCoeff_b_H = this.m_douCoeff_b_H;
            aHUKIT.m_douCoeff_c = this.m_douCoeff_c;
            aHUKIT.m_douCoeff_n = this.m_douCoeff_n;
            aHUKIT.m_douCoeff_e = this.m_douCoeff_e;

            aHUKIT.m__UmatchOduMatch = this.m__UmatchOduMatch;
            aHUKIT.m_UmatchWindLevel = this.m_UmatchWindLevel;
            aHUKIT.m_AhuType = this.m_AhuType;
            aHUKIT.m_strAHUCapaSwitch = this.m_strAHUCapaSwitch;
            aHUKIT.SecondAmendment = this.SecondAmendment.Copy();
            aHUKIT.m_Length = this.m_Length;
            aHUKIT.m_Height = this.m_Height;
            aHUKIT.m_Width = this.m_Width;
            aHUKIT.m_RefReleaseWeight = this.m_RefReleaseWeight.Copy();
            // The AHU and EXV members are duplicated with Copy, while the EXV selection flag and
            // the selected refrigerant are assigned directly.
            aHUKIT.m_AHU = this.m_AHU.Copy();
            aHUKIT.m_EXV = this.m_EXV.Copy();
            aHUKIT.m_IsSelectEXV = this.m_IsSelectEXV;
            aHUKIT.m_RefrigerantSelected = this.m_RefrigerantSelected;
            return aHUKIT;
        }
    }
}
