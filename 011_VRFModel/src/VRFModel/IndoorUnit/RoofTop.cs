/*
 * Models an indoor unit that carries its matched outdoor unit data and scales rated capacities and
 * input powers by single per-unit coefficients. Assigning m_RoofTopODUInfo pushes this unit's
 * current capacities and model names into the ODU object. CopyData later mirrors descriptive and
 * calculated members into that same object. CalcActualCapa derives actual cooling, heating and
 * input-power values, and CopyData reads the results, so the calculation should come first.
 */
using VRFCommon;
using VRFCommon.Units;
using VRFModel.Common;
using VRFModel.Enum;
using VRFModel.OutdoorUnit;
using System;
using System.Collections.ObjectModel;

namespace VRFModel.IndoorUnit
{
    /// <summary>
    /// 户式机组配 BaseIDUInfo
    /// </summary>
    [Serializable]
    public class RoofTop : BaseIDUInfo
    {
        #region memeber

        /// <summary>
        /// These coefficient fields default to zero until set, and a zero factor makes the matching
        /// actual value zero. Their setters bypass UpdateProper.
        /// </summary>
        private double _douCoeff_RT_a_C;
        private double _douCoeff_RT_a_H;
        private double _douCoeff_rt_a_PI_C;
        private double _douCoeff_rt_a_PI_H;
        /// <summary>
        /// 1-常规系数，2-水冷系数
        /// </summary>
        private int _Coeff_A_Type;
        /// <summary>
        /// This field backs m_strOptionalPressure rather than a property with a matching name.
        /// </summary>
        private string _stringRatePressure;
        private Pressure _douDefualtPressure;
        private string _stringAllowPressureRange;
        /// <summary>
        /// Starts as an empty RoofTopODU, so CopyData can write into it without a prior assignment.
        /// Assigning null through the property removes that guarantee.
        /// </summary>
        private RoofTopODU _RoofTopODUInfo = new RoofTopODU();
        /// <summary>
        /// The property for this list is m_RoofTopList, and that is the name reported to
        /// UpdateProper.
        /// </summary>
        private ObservableCollection<RoofTopODU> _UmatchODUList = new ObservableCollection<RoofTopODU>();
        private Energy _douPI_C = new Energy();
        private Energy _douPI_H = new Energy();
        private Energy _douActualPI_C = new Energy();
        private Energy _douActualPI_H = new Energy();
        #endregion
        #region constructor
        public RoofTop()
        {
            // Fixes the selector type at construction. CopyData later passes it into the ODUType
            // it builds.
            this.m_SelectorType = VRFCommon.SelectorType.RoofTop;
        }
        #endregion
        #region property
        /// <summary>
        /// 匹配外机数据
        /// </summary>
        public RoofTopODU m_RoofTopODUInfo
        {
            get { return this._RoofTopODUInfo; }
            set
            {
                // After UpdateProper stores the value, this unit's cooling, heating and unit
                // capacity are pushed into it. Its basic unit list is replaced with a single entry
                // holding this unit's model names and image. These are read at assignment time, so
                // set them before assigning the ODU. A null value skips all of this.
                this.UpdateProper(ref this._RoofTopODUInfo, value, "m_RoofTopODUInfo");
                if (this._RoofTopODUInfo != null)
                {
                    this._RoofTopODUInfo.m_douCapa_C = this.m_douCapa_C;
                    this._RoofTopODUInfo.m_douCapa_H = this.m_douCapa_H;
                    this._RoofTopODUInfo.m_douUnitCapa = this.m_douUnitCapa;
                    this._RoofTopODUInfo.m_obBasicUnits = new ObservableCollection<BasicUnit>();
                    BasicUnit basicUnit = new BasicUnit();
                    basicUnit.RelativeUnitModel = m_strModel;
                    basicUnit.RelativeUnitModelCustomer = m_strModelCustomer;
                    basicUnit.m_strImgName = m_strImgName;
                    this._RoofTopODUInfo.m_obBasicUnits.Add(basicUnit);
                }
            }
        }
        /// <summary>
        /// 匹配外机集合数据
        /// </summary>
        public ObservableCollection<RoofTopODU> m_RoofTopList
        {
            get { return this._UmatchODUList; }
            set { this.UpdateProper(ref this._UmatchODUList, value, "m_RoofTopList"); }
        }
        /// <summary>
        /// M1比，制冷，机组能力比
        /// </summary>
        public double m_douCoeff_RT_a_C
        {
            get { return this._douCoeff_RT_a_C; }
            set { this._douCoeff_RT_a_C = value; }
        }
        /// <summary>
        /// M1比，制热，机组能力比
        /// </summary>
        public double m_douCoeff_RT_a_H
        {
            get { return this._douCoeff_RT_a_H; }
            set { this._douCoeff_RT_a_H = value; }
        }
        /// <summary>
        /// M2比，制冷，机组能力比
        /// </summary>
        public double m_douCoeff_rt_a_PI_C
        {
            get { return this._douCoeff_rt_a_PI_C; }
            set { this._douCoeff_rt_a_PI_C = value; }
        }
        /// <summary>
        /// M2比，制热，机组能力比
        /// </summary>
        public double m_douCoeff_rt_a_PI_H
        {
            get { return this._douCoeff_rt_a_PI_H; }
            set { this._douCoeff_rt_a_PI_H = value; }
        }
        /// <summary>
        /// 机组制冷输入功率（kw）
        /// </summary>
        public Energy m_douPI_C
        {
            // The rated input powers bypass UpdateProper, unlike the actual powers derived from
            // them.
            get { return this._douPI_C; }
            set { this._douPI_C = value; }
        }
        /// <summary>
        /// 机组制热输入功率（kw）
        /// </summary>
        public Energy m_douPI_H
        {
            get { return this._douPI_H; }
            set { this._douPI_H = value; }
        }
        /// <summary>
        /// 机组实际制冷输入功率（kw）
        /// </summary>
        public Energy m_douActualPI_C
        {
            get { return this._douActualPI_C; }
            set { this.UpdateProper(ref this._douActualPI_C, value, "m_douActualPI_C"); }
        }
        /// <summary>
        /// 机组实际制热输入功率（kw）
        /// </summary>
        public Energy m_douActualPI_H
        {
            get { return this._douActualPI_H; }
            set { this.UpdateProper(ref this._douActualPI_H, value, "m_douActualPI_H"); }
        }
        /// <summary>
        /// 可选的冷媒充注量
        /// </summary>
        public string m_strOptionalPressure
        {
            get { return this._stringRatePressure; }
            set { this.UpdateProper(ref this._stringRatePressure, value, "m_strOptionalPressure"); }
        }
        /// <summary>
        /// 默认的初始冷媒充注量
        /// </summary>
        public Pressure m_douDefualtPressure
        {
            get { return this._douDefualtPressure; }
            set { this.UpdateProper(ref this._douDefualtPressure, value, "m_douDefualtPressure"); }
        }
        /// <summary>
        /// 允许冷媒充注量范围
        /// </summary>
        public string m_strAllowPressureRange
        {
            get { return this._stringAllowPressureRange; }
            set { this.UpdateProper(ref this._stringAllowPressureRange, value, "m_strAllowPressureRange"); }
        }
        #endregion
        #region method
        /// <summary>
        /// 计算实际：制冷量、制热量、制冷输入功率、制热输入功率
        /// </summary>
        public override void CalcActualCapa()
        {
            // Capacities are computed before input powers. The four steps read and write separate
            // members, so their order does not change the results.
            this.CalcCoolingCapa_U();
            this.CalcHeatingCapa_U();
            this.CalcCoolingPI_U();
            this.CalcHeatingPI_U();
        }
        /// <summary>
        /// 计算实际制冷量
        /// </summary>
        private void CalcCoolingCapa_U()
        {
            // Cooling uses a single factor. For example, a rated 20 with m_douCoeff_RT_a_C of 0.95
            // gives 19, and m_douActual_S becomes a copy holding that same 19.
            this.m_douActual_C = new Energy() { CalcValue = this.m_douCapa_C.CalcValue * this._douCoeff_RT_a_C };
            // 总冷量
            this.m_douActual_S = this.m_douActual_C.Copy();
        }
        /// <summary>
        /// 计算实际制热量
        /// </summary>
        private void CalcHeatingCapa_U()
        {
            // Heating scales the same way by m_douCoeff_RT_a_H. For example, a rated 16 with 1.1
            // gives 17.6.
            this.m_douActual_H = new Energy() { CalcValue = this.m_douCapa_H.CalcValue * this._douCoeff_RT_a_H };
        }
        /// <summary>
        /// 计算实际制冷输入功率
        /// </summary>
        private void CalcCoolingPI_U()
        {
            // Input power scales the same way. For example, a rated 6 with 1.05 gives 6.3, while
            // an unset coefficient, which defaults to zero, yields zero.
            this.m_douActualPI_C = new Energy() { CalcValue = this.m_douPI_C.CalcValue * this._douCoeff_rt_a_PI_C };
        }
        /// <summary>
        /// 计算实际制热输入功率
        /// </summary>
        private void CalcHeatingPI_U()
        {
            this.m_douActualPI_H = new Energy() { CalcValue = this.m_douPI_H.CalcValue * this._douCoeff_rt_a_PI_H };
        }   
        /// <summary>
        /// 1-常规系数，2-水冷系数
        /// </summary>
        public int m_Coeff_A_Type
        {
            get { return this._Coeff_A_Type; }
            set { this._Coeff_A_Type = value; }
        }
        /// <summary>
        /// 拷贝一份赋值给外机
        /// </summary>
        public void CopyData()
        {
            // Mirrors this unit's descriptive and calculated members into the matched ODU. It
            // reads the actual capacities as they stand, so call CalcActualCapa first for current
            // values. It throws if the ODU or m_IDUSeriesType is null.
            this._RoofTopODUInfo.IsMetric = m_IDUSeriesType.m_IsMetric;
            this._RoofTopODUInfo.m_DevElectric = m_DevElectric;
            this._RoofTopODUInfo.m_douActual_C = m_douActual_C;
            this._RoofTopODUInfo.m_douActual_H = m_douActual_H;
            this._RoofTopODUInfo.m_douActual_S = m_douActual_S;
            // The capacity ratio is fixed at 1. The ODU's a coefficients are taken from
            // m_douCoeff_m_C and m_douCoeff_m_H, not from the RT_a coefficients used by
            // CalcActualCapa.
            this._RoofTopODUInfo.m_douActualCapaRatio = 1;
            this._RoofTopODUInfo.m_douCapa_C = m_douCapa_C;
            this._RoofTopODUInfo.m_douCapa_H = m_douCapa_H;
            this._RoofTopODUInfo.m_douCoeff_a_C = m_douCoeff_m_C;
            this._RoofTopODUInfo.m_douCoeff_a_H = m_douCoeff_m_H;
            this._RoofTopODUInfo.m_ElectricSource = m_ElectricSource;
            // The ODU is given this unit's GUID, so both objects carry the same identity value.
            this._RoofTopODUInfo.m_GuidSelf = m_GuidSelf;
            this._RoofTopODUInfo.m_iSeriesID = m_iSeriesID;
            this._RoofTopODUInfo.m_NetWeight = m_NetWeight;
            // A new ODUType is built on each call from this unit's selector type and its series
            // refrigerant settings.
            this._RoofTopODUInfo.m_ODUType = new ODUType() { m_SelectorType = m_SelectorType, m_RefrigerantType = m_IDUSeriesType.m_RefrigerantType, IsTransRefrigerant = m_IDUSeriesType.m_IsTransRefrigerant };
            this._RoofTopODUInfo.m_Size = m_Size;
            this._RoofTopODUInfo.m_strImgName = m_strImgName;
            this._RoofTopODUInfo.m_strModel = m_strModel;
            this._RoofTopODUInfo.m_strModelCustomer = m_strModelCustomer;
            this._RoofTopODUInfo.m_strSeriesFlag = m_strSeriesFlag;
            this._RoofTopODUInfo.m_strSeriesName = m_strSeriesName;
            BasicUnit unit = new BasicUnit();
            unit.RelativeUnitModel = this.m_strModel;
            unit.RelativeUnitModelCustomer = this.m_strModelCustomer;
            unit.m_strImgName = this.m_strImgName;
            // The basic unit list is rebuilt with a single entry, as in the property setter.
            this._RoofTopODUInfo.m_obBasicUnits = new ObservableCollection<BasicUnit>();
            this._RoofTopODUInfo.m_obBasicUnits.Add(unit);
        }
        #endregion
    }
}
