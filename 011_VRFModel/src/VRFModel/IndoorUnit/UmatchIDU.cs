/*
 * Models an indoor unit matched with an outdoor unit. Here the data flows from the ODU into the
 * indoor unit: assigning m_UmatchODUInfo copies the ODU's capacities and capacity switch onto this
 * unit. It also writes this unit's model names into the ODU's first basic unit. CalcActualCapa
 * then scales the copied capacities by the u coefficients.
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
    /// 户式机组 BaseIDUInfo
    /// </summary>
    [Serializable]
    public class UmatchIDU : BaseIDUInfo
    {
        #region member

        /// <summary>
        /// Guards only the m_UmatchODUInfo setter. Concurrent assignments on one instance are
        /// serialized, but reads of the property are not locked.
        /// </summary>
        private readonly object locker_odu = new object();
        private int _CapSwitch;
        private double _Noise_SS;
        private double _douCoeff_u_a_C;
        private double _douCoeff_u_a_H;
        private double _douCoeff_u_b;
        private string _stringRatePressure;
        private Pressure _douDefualtPressure;
        private string _stringAllowPressureRange;
        private UmatchODU _UmatchODUInfo = new UmatchODU();
        private ObservableCollection<UmatchODU> _UmatchODUList = new ObservableCollection<UmatchODU>();
        private UmatchDuct _UmatchDUct = new UmatchDuct();

        #endregion

        #region constructor

        public UmatchIDU()
        {
            // Fixes the selector type to Umatch at construction.
            this.m_SelectorType = SelectorType.Umatch;
        }

        #endregion

        #region property

        /// <summary>
        /// 匹配外机数据
        /// </summary>
        public UmatchODU m_UmatchODUInfo
        {
            get { return this._UmatchODUInfo; }
            set
            {
                // The whole store-and-propagate sequence runs under the lock, so two threads
                // assigning at once cannot leave capacities from one ODU paired with another.
                lock (this.locker_odu)
                {
                    this.UpdateProper(ref this._UmatchODUInfo, value, "m_UmatchODUInfo");
                    if (this._UmatchODUInfo != null)
                    {
                        // Capacities and the switch are taken from the ODU at assignment time. A
                        // later change to the ODU is not reflected here until it is assigned
                        // again.
                        this.m_douCapa_C = this._UmatchODUInfo.m_douCapa_C;
                        this.m_douCapa_H = this._UmatchODUInfo.m_douCapa_H;
                        this.m_douUnitCapa = this._UmatchODUInfo.m_douUnitCapa;
                        this.m_CapSwitch = this._UmatchODUInfo.m_CapSwitch;
                        // This requires the ODU's m_obBasicUnits to be non-null with at least one
                        // entry; otherwise the setter throws after the capacities above were
                        // already copied.
                        this._UmatchODUInfo.m_obBasicUnits[0].RelativeUnitModel = this.m_strModel;
                        this._UmatchODUInfo.m_obBasicUnits[0].RelativeUnitModelCustomer = this.m_strModelCustomer;
                    }
                }
            }
        }

        /// <summary>
        /// 匹配外机集合数据
        /// </summary>
        public ObservableCollection<UmatchODU> m_UmatchODUList
        {
            get { return this._UmatchODUList; }
            set { this.UpdateProper(ref this._UmatchODUList, value, "m_UmatchODUList"); }
        }

        /// <summary>
        /// 能力开关
        /// </summary>
        public int m_CapSwitch
        {
            get { return this._CapSwitch; }
            // Plain setters without UpdateProper, like the noise and coefficient properties that
            // follow.
            set { this._CapSwitch = value; }
        }
        /// <summary>
        /// 运行时噪声 夜间最低噪声
        /// </summary>
        public double m_Noise_SS
        {
            get { return this._Noise_SS; }
            set { this._Noise_SS = value; }
        }
        /// <summary>
        /// M1比，制冷，机组能力比
        /// </summary>
        public double m_douCoeff_u_a_C
        {
            get { return this._douCoeff_u_a_C; }
            set { this._douCoeff_u_a_C = value; }
        }
        /// <summary>
        /// M1比，制热，机组能力比
        /// </summary>
        public double m_douCoeff_u_a_H
        {
            get { return this._douCoeff_u_a_H; }
            set { this._douCoeff_u_a_H = value; }
        }
        /// <summary>
        /// M4比，机组能力比
        /// </summary>
        public double m_douCoeff_u_b
        {
            get { return this._douCoeff_u_b; }
            set { this._douCoeff_u_b = value; }
        }
        /// <summary>
        /// 计算实际：制冷量、制热量
        /// </summary>
        public override void CalcActualCapa()
        {
            this.CalcCoolingCapa_U();
            this.CalcHeatingCapa_U();
        }
        /// <summary>
        /// 计算实际制冷量
        /// </summary>
        private void CalcCoolingCapa_U()
        {
            // Cooling is the rated value times two factors. For example, 10 × 0.9 × 1.05 = 9.45.
            // Unset coefficients default to zero, which gives zero. Unlike the other indoor units,
            // this calculation leaves m_douActual_S unchanged.
            this.m_douActual_C = new Energy() { CalcValue = this.m_douCapa_C.CalcValue * this._douCoeff_u_a_C * this._douCoeff_u_b };
        }
        /// <summary>
        /// 计算实际制热量
        /// </summary>
        private void CalcHeatingCapa_U()
        {
            // Heating shares the same m_douCoeff_u_b factor as cooling. For example, 12 × 0.95 ×
            // 1.05 = 11.97.
            this.m_douActual_H = new Energy() { CalcValue = this.m_douCapa_H.CalcValue * this._douCoeff_u_a_H * this._douCoeff_u_b };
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
    }
}
