/*
 * Models one outdoor unit: its identity, model and series names, type, the basic units it is built
 * from, electrical data, rated capacities and input powers, correction coefficients, and the
 * actual values computed from them. CalcActualCapa fills the actual cooling, sensible, heating and
 * input-power values, either by summing the basic units (VRF) or by multiplying rated values by
 * coefficients (Umatch and RoofTop), so those inputs must be set before it runs. The actual
 * cooling, sensible and heating getters apply the SecondAmendment coefficient when read, while
 * each of their setters also records the unscaled value in a matching Transit property. Copy
 * builds a deep copy that keeps the same Guid and registers it in a dictionary the caller owns.
 */
using System;
using System.Collections.Generic;
using VRFModel.Common;
using System.Collections.ObjectModel;
using VRFModel.IndoorUnit;
using VRFModel.Enum;
using VRFCommon.Units;
using VRFCommon;


namespace VRFModel.OutdoorUnit
{
    /// <summary>
    /// ODU Information
    /// </summary>
    [Serializable]
    public class BaseODUInfo : BaseModel
    {
        /// <summary>
        /// Leaves the attached indoor-unit info empty by passing null through its setter; Copy
        /// later copies that info only when it has been set.
        /// </summary>
        public BaseODUInfo()
        {
            m_RoofTopbaseInfo = null;
        }

        /// <summary>
        /// Each instance starts with a fresh Guid, but Copy overwrites the copy's Guid with the
        /// source's, so a copy shares its source's identity; that Guid is also the key Copy
        /// registers the copy under.
        /// </summary>
        private Guid _GuidSelf = Guid.NewGuid();
        /// <summary>
        /// GUID
        /// </summary>
        public Guid m_GuidSelf
        {
            get { return _GuidSelf; }
            set { UpdateProper<Guid>(ref _GuidSelf, value, "m_GuidSelf"); }
        }

        /// <summary>
        /// Optional indoor-unit info held by this outdoor unit; it is null unless assigned, and
        /// Copy deep-copies it only when it is non-null.
        /// </summary>
        private IndoorUnit.BaseIDUInfo _roofTopbaseInfo;
        public IndoorUnit.BaseIDUInfo m_RoofTopbaseInfo
        {
            get{ return _roofTopbaseInfo; }
            set { UpdateProper<IndoorUnit.BaseIDUInfo>(ref _roofTopbaseInfo, value, "m_RoofTopbaseInfo"); }
        
        }
        
        private bool _IsCanvas;
        /// <summary>
        /// 是否Canvas
        /// </summary>
        public bool m_IsCanvas
        {
            get { return _IsCanvas; }
            set { UpdateProper<bool>(ref _IsCanvas, value, "m_IsCanvas"); }
        }

        private int _iSeriesID;
        /// <summary>
        /// Series ID
        /// </summary>
        public int m_iSeriesID
        {
            get { return _iSeriesID; }
            set { UpdateProper<int>(ref _iSeriesID, value, "m_iSeriesID"); }
        }

        private string _strModelCustomer = string.Empty;
        /// <summary>
        /// 事业部型号
        /// </summary>
        public string m_strModelCustomer
        {
            get
            {
                return _strModelCustomer;
            }
            set
            {
                UpdateProper<string>(ref _strModelCustomer, value, "m_strModelCustomer");
            }
        }

        private string _strModel = string.Empty;
        /// <summary>
        /// 工厂型号
        /// </summary>
        public string m_strModel
        {
            get
            {
                return _strModel;
            }
            set
            {
                UpdateProper<string>(ref _strModel, value, "m_strModel");
            }
        }

        private string _strImgName = string.Empty;
        /// <summary>
        /// 图片名称
        /// </summary>
        public string m_strImgName
        {
            get
            {
                return _strImgName;
            }
            set
            {
                // Assigned directly rather than through UpdateProper, unlike most setters in this
                // class.
                _strImgName = value;
            }
        }

        private string _strSeriesFlag = string.Empty;
        /// <summary>
        /// Series Flag
        /// </summary>
        public string m_strSeriesFlag
        {
            get
            {
                return _strSeriesFlag;
            }
            set
            {
                UpdateProper<string>(ref _strSeriesFlag, value, "m_strSeriesFlag");
            }
        }

        private string _strSeriesName = string.Empty;
        /// <summary>
        /// Series Name
        /// </summary>
        public string m_strSeriesName
        {
            get
            {
                return _strSeriesName;
            }
            set
            {
                UpdateProper<string>(ref _strSeriesName, value, "m_strSeriesName");
            }
        }


        private ODUType _ODUType = default(ODUType);
        /// <summary>
        /// ODU Type
        /// </summary>
        public ODUType m_ODUType
        {
            get
            {
                return _ODUType;
            }
            set
            {
                UpdateProper<ODUType>(ref _ODUType, value, "m_ODUType");
            }
        }

       
        /// <summary>
        /// 公或米
        /// </summary>
        public bool IsMetric
        {
            get;
            set;
        }

        private bool _IsManualComponented = false;
        /// <summary>
        /// 是否手工组合。默认不是手动组合的。
        /// </summary>
        public bool m_IsManualComponented
        {
            get
            {
                return _IsManualComponented;
            }
            set
            {
                UpdateProper<bool>(ref _IsManualComponented, value, "m_IsManualComponented");
            }
        }

        private string _strComponents = string.Empty;
        /// <summary>
        /// 组件A+组件B型号
        /// </summary>
        public string m_strComponents
        {
            get
            {
                return _strComponents;
            }
            set
            {
                UpdateProper<string>(ref _strComponents, value, "m_strComponents");
            }
        }
        
        private string _strComponentsCustomer = string.Empty;
        /// <summary>
        /// 组件A+组件B事业部型号
        /// </summary>
        public string m_strComponentsCustomer
        {
            get
            {
                return _strComponentsCustomer;
            }
            set
            {
                UpdateProper<string>(ref _strComponentsCustomer, value, "m_strComponentsCustomer");
            }
        }
        
        
        /// <summary>
        /// CalcActualCapa sums over this collection for VRF types, and SetComponentsCustomer joins
        /// the customer models of its units; it starts as an empty collection.
        /// </summary>
        private ObservableCollection<BasicUnit> _obBasicUnits = new ObservableCollection<BasicUnit>();
        /// <summary>
        /// 可以组成该ODU的Components
        /// </summary>
        public ObservableCollection<BasicUnit> m_obBasicUnits
        {
            get
            {
                return _obBasicUnits;
            }
            set
            {
                UpdateProper<ObservableCollection<BasicUnit>>(ref _obBasicUnits, value, "m_obBasicUnits");
            }
        }

        private ElectricSource _ElectricSource = new ElectricSource();
        /// <summary>
        /// 电源
        /// </summary>
        public ElectricSource m_ElectricSource
        {
            get
            {
                return _ElectricSource;
            }
            set
            {
                UpdateProper<ElectricSource>(ref _ElectricSource, value, "m_ElectricSource");
            }
        }
        
        private DeviceElectric _DevElectric = new DeviceElectric();
        /// <summary>
        /// 机器电气特性
        /// </summary>
        public DeviceElectric m_DevElectric
        {
            get
            {
                return _DevElectric;
            }
            set
            {
                UpdateProper<DeviceElectric>(ref _DevElectric, value, "m_DevElectric");
            }
        }

        private Size _Size;
        /// <summary>
        /// 尺寸
        /// </summary>
        public Size m_Size
        {
            get
            {
                return _Size;
            }
            set
            {
                UpdateProper<Size>(ref _Size, value, "m_Size");
            }
        }

        private Weight _NetWeight;
        /// <summary>
        /// 重量
        /// </summary>
        public Weight m_NetWeight
        {
            get
            {
                return _NetWeight;
            }
            set
            {
                UpdateProper<Weight>(ref _NetWeight, value, "m_NetWeight");
            }
        }

        private int _iMaxIDUCount = 0;
        /// <summary>
        /// 可连接最大室内机数量
        /// </summary>
        public int m_iMaxIDUCount
        {
            get
            {
                return _iMaxIDUCount;
            }
            set
            {
                UpdateProper<int>(ref _iMaxIDUCount, value, "m_iMaxIDUCount");
            }
        }

        private Energy _douUnitCapa = new Energy();
        /// <summary>
        /// 单机容量
        /// </summary>
        public Energy m_douUnitCapa
        {
            get
            {
                return _douUnitCapa;
            }
            set
            {
                UpdateProper<Energy>(ref _douUnitCapa, value, "m_douUnitCapa");
            }
        }

        private double _douActualCapaRatio = 0;
        /// <summary>
        /// 室内机实际总容量/室外机实际容量
        /// </summary>
        public double m_douActualCapaRatio
        {
            get
            {
                return _douActualCapaRatio;
            }
            set
            {
                UpdateProper<double>(ref _douActualCapaRatio, value, "m_douActualCapaRatio");
            }
        }

        /// <summary>
        /// This rated input and the other three rated values below are assigned directly, without
        /// UpdateProper; they are the bases that CalcCoolingPI, CalcHeatingPI, CalcCoolingCapa and
        /// CalcHeatingCapa multiply.
        /// </summary>
        private Energy _douPI_C = new Energy();
        /// <summary>
        /// 输入容量 制冷
        /// </summary>
        public Energy m_douPI_C
        {
            get
            {
                return _douPI_C;
            }
            set
            {
                _douPI_C = value;
            }
        }

        private Energy _douPI_H = new Energy();
        /// <summary>
        /// 输入容量 制热
        /// </summary>
        public Energy m_douPI_H
        {
            get
            {
                return _douPI_H;
            }
            set
            {
                _douPI_H = value;
            }
        }

        private Energy _douCapa_C = new Energy();
        /// <summary>
        /// 总能力 制冷
        /// </summary>
        public Energy m_douCapa_C
        {
            get
            {
                return _douCapa_C;
            }
            set
            {
                _douCapa_C = value;
            }
        }

        private Energy _douCapa_H = new Energy();
        /// <summary>
        /// 总能力 制热
        /// </summary>
        public Energy m_douCapa_H
        {
            get
            {
                return _douCapa_H;
            }
            set
            {
                _douCapa_H = value;
            }
        }


        /// <summary>
        /// Cooling capacity factor: CalcCoolingCapa multiplies m_douCapa_C by a_C, b_C, d_C and e.
        /// Like every coefficient here it defaults to 0, so if any factor in a product is left
        /// unset, the computed actual value comes out as 0.
        /// </summary>
        private double _douCoeff_a_C;
        public double m_douCoeff_a_C
        {
            get
            {
                return _douCoeff_a_C;
            }
            set
            {
                UpdateProper<double>(ref _douCoeff_a_C, value, "m_douCoeff_a_C");
            }
        }

        private double _douCoeff_b_C;
        public double m_douCoeff_b_C
        {
            get
            {
                return _douCoeff_b_C;
            }
            set
            {
                UpdateProper<double>(ref _douCoeff_b_C, value, "m_douCoeff_b_C");
            }
        }


        /// <summary>
        /// Heating counterparts of a_C and b_C, used only by CalcHeatingCapa together with c, d_H
        /// and e.
        /// </summary>
        private double _douCoeff_a_H;
        public double m_douCoeff_a_H
        {
            get
            {
                return _douCoeff_a_H;
            }
            set
            {
                UpdateProper<double>(ref _douCoeff_a_H, value, "m_douCoeff_a_H");
            }
        }

        private double _douCoeff_b_H;
        public double m_douCoeff_b_H
        {
            get
            {
                return _douCoeff_b_H;
            }
            set
            {
                UpdateProper<double>(ref _douCoeff_b_H, value, "m_douCoeff_b_H");
            }
        }

        /// <summary>
        /// Appears only in the heating product of CalcHeatingCapa.
        /// </summary>
        private double _douCoeff_c;
        public double m_douCoeff_c
        {
            get
            {
                return _douCoeff_c;
            }
            set
            {
                UpdateProper<double>(ref _douCoeff_c, value, "m_douCoeff_c");
            }
        }

        /// <summary>
        /// Applied only to the sensible value m_douActual_S in CalcCoolingCapa, on top of the
        /// factors used for total cooling.
        /// </summary>
        private double _douCoeff_n;
        public double m_douCoeff_n
        {
            get
            {
                return _douCoeff_n;
            }
            set
            {
                UpdateProper<double>(ref _douCoeff_n, value, "m_douCoeff_n");
            }
        }

        /// <summary>
        /// Shared by the cooling, sensible and heating capacity products, but not used by the
        /// input-power calculations.
        /// </summary>
        private double _douCoeff_e;
        public double m_douCoeff_e
        {
            get
            {
                return _douCoeff_e;
            }
            set
            {
                UpdateProper<double>(ref _douCoeff_e, value, "m_douCoeff_e");
            }
        }

        /// <summary>
        /// CalcCoolingPI multiplies m_douPI_C by this and d_PI_C; CalcHeatingPI uses PI_H and
        /// d_PI_H the same way.
        /// </summary>
        private double _douCoeff_PI_C;
        public double m_douCoeff_PI_C
        {
            get
            {
                return _douCoeff_PI_C;
            }
            set
            {
                UpdateProper<double>(ref _douCoeff_PI_C, value, "m_douCoeff_PI_C");
            }
        }

        private double _douCoeff_PI_H;
        public double m_douCoeff_PI_H
        {
            get
            {
                return _douCoeff_PI_H;
            }
            set
            {
                UpdateProper<double>(ref _douCoeff_PI_H, value, "m_douCoeff_PI_H");
            }
        }

        /// <summary>
        /// d_C scales both the total cooling and the sensible value; d_H scales only heating.
        /// </summary>
        private double _douCoeff_d_C;
        public double m_douCoeff_d_C
        {
            get
            {
                return _douCoeff_d_C;
            }
            set
            {
                UpdateProper<double>(ref _douCoeff_d_C, value, "m_douCoeff_d_C");
            }
        }

        private double _douCoeff_d_H;
        public double m_douCoeff_d_H
        {
            get
            {
                return _douCoeff_d_H;
            }
            set
            {
                UpdateProper<double>(ref _douCoeff_d_H, value, "m_douCoeff_d_H");
            }
        }

        private double _douCoeff_d_PI_C;
        public double m_douCoeff_d_PI_C
        {
            get
            {
                return _douCoeff_d_PI_C;
            }
            set
            {
                UpdateProper<double>(ref _douCoeff_d_PI_C, value, "m_douCoeff_d_PI_C");
            }
        }

        private double _douCoeff_d_PI_H;
        public double m_douCoeff_d_PI_H
        {
            get
            {
                return _douCoeff_d_PI_H;
            }
            set
            {
                UpdateProper<double>(ref _douCoeff_d_PI_H, value, "m_douCoeff_d_PI_H");
            }
        }

        /// <summary>
        /// CalcActualCapa writes both actual input values; unlike the actual capacities, their
        /// getters return the stored value with no SecondAmendment scaling.
        /// </summary>
        private Energy _douActualPI_C = new Energy();
        /// <summary>
        /// 实际输入容量 制冷
        /// </summary>
        public Energy m_douActualPI_C
        {
            get
            {
                return _douActualPI_C;
            }
            set
            {
                UpdateProper<Energy>(ref _douActualPI_C, value, "m_douActualPI_C");
            }
        }

        private Energy _douActualPI_H = new Energy();
        /// <summary>
        /// 实际输入容量 制热
        /// </summary>
        public Energy m_douActualPI_H
        {
            get
            {
                return _douActualPI_H;
            }
            set
            {
                UpdateProper<Energy>(ref _douActualPI_H, value, "m_douActualPI_H");
            }
        }
        
        /// <summary>
        /// Holds the per-mode flags and coefficients that the m_douActual_C, m_douActual_S and
        /// m_douActual_H getters apply when read.
        /// </summary>
        private SecondAmendment _SecondAmendment = new SecondAmendment();
        /// <summary>
        /// 2nd Amendment
        /// </summary>
        public SecondAmendment SecondAmendment
        {
            get
            {
                // Re-created when null, because the actual capacity getters dereference it on
                // every read and the setter stores whatever it is given.
                if (_SecondAmendment == null)
                {
                    _SecondAmendment = new SecondAmendment();
                }
                return _SecondAmendment;
            }
            set
            {
                _SecondAmendment = value;
            }
        }
        private Energy _douActual_C = new Energy();
        /// <summary>
        /// 实际容量 制冷
        /// </summary>
        public Energy m_douActual_C
        {
            get
            {
                // When the cooling flag is false, the stored value is scaled on read: a stored 10
                // with Coeff_SecondAmendment_C 0.9 returns a new Energy of 9. That result is a
                // fresh object, so changing it does not alter _douActual_C; when the flag is true,
                // the stored instance itself is returned.
                if (SecondAmendment.IDU_SecondAmendment_C == false)
                {
                    Energy strTemp = new Energy();
                    strTemp.CalcValue = this._douActual_C.CalcValue * SecondAmendment.Coeff_SecondAmendment_C;
                    return strTemp;
                }
                else
                {
                    return _douActual_C;
                }
            }
            set
            {
                // Stores the unscaled value and hands the same reference to m_douActual_C_Transit,
                // so after this setter the transit property holds the raw value even while the
                // getter returns a scaled one.
                UpdateProper<Energy>(ref _douActual_C, value, "m_douActual_C");
                this.m_douActual_C_Transit = value;
            }
        }
        private Energy _douActual_C_Transit = new Energy();
        /// <summary>
        /// Written as a side effect of m_douActual_C's setter; its own setter assigns the field
        /// without UpdateProper.
        /// </summary>
        public Energy m_douActual_C_Transit
        {
            get
            {
                return _douActual_C_Transit;
            }
            set
            {
                this._douActual_C_Transit = value;
            }
        }
        private Energy _douActual_S = new Energy();
        /// <summary>
        /// 室内机侧显热
        /// </summary>
        public Energy m_douActual_S
        {
            get
            {
                // Same read-time scaling as cooling, driven by the sensible flag and
                // Coeff_SecondAmendment_S.
                if (SecondAmendment.IDU_SecondAmendment_S == false)
                {
                    Energy strTemp = new Energy();
                    strTemp.CalcValue = this._douActual_S.CalcValue * SecondAmendment.Coeff_SecondAmendment_S;
                    return strTemp;
                }
                else
                {
                    return _douActual_S;
                }
            }
            set
            {
                // As with cooling, the raw sensible value is also passed on to
                // m_douActual_S_Transit.
                UpdateProper<Energy>(ref _douActual_S, value, "m_douActual_S");
                this.m_douActual_S_Transit = value;
            }
        }
        /// <summary>
        /// 传递给 “调整系数”值
        /// </summary>
        private Energy _douActual_S_Transit = new Energy();
        public Energy m_douActual_S_Transit
        {
            get
            {
                return _douActual_S_Transit;
            }
            set
            {
                this._douActual_S_Transit = value;
            }
        }


        private Energy _douActual_H = new Energy();
        /// <summary>
        /// 实际容量 制热
        /// </summary>
        public Energy m_douActual_H
        {
            get
            {
                // Same read-time scaling, driven by the heating flag and Coeff_SecondAmendment_H.
                if (SecondAmendment.IDU_SecondAmendment_H == false)
                {
                    Energy strTemp = new Energy();
                    strTemp.CalcValue = this._douActual_H.CalcValue * SecondAmendment.Coeff_SecondAmendment_H;
                    return strTemp;
                }
                else
                {
                    return _douActual_H;
                }
            }
            set
            {
                UpdateProper<Energy>(ref _douActual_H, value, "m_douActual_H");
                // The raw heating value is also passed on to m_douActual_H_Transit.
                this.m_douActual_H_Transit = value;
            }
        }
        private Energy _douActual_H_Transit = new Energy();
        public Energy m_douActual_H_Transit
        {
            get
            {
                return _douActual_H_Transit;
            }
            set
            {
                this._douActual_H_Transit = value;
            }
        }

        /// <summary>
        /// Dispatches on the selector type of m_ODUType. VRF asks each basic unit to recalculate
        /// and then sums their results; Umatch and RoofTop derive the values from this unit's own
        /// rated values and coefficients; any other type leaves every actual value unchanged.
        /// RoofTopODU does not override it.
        /// </summary>
        public virtual void CalcActualCapa()
        {
            switch (m_ODUType.m_SelectorType)
            {
                case SelectorType.VRF:
                    {
                        // The running totals start at 0, so an empty m_obBasicUnits sets all five
                        // actual values to 0.
                        double douActual_C = 0;
                        double douActual_S = 0;
                        double douActual_H = 0;
                        double douActualPI_C = 0;
                        double douActualPI_H = 0;
                        foreach (BasicUnit unit in m_obBasicUnits)
                        {
                            // Each unit recalculates first, so the sums use its current results
                            // rather than whatever it held before.
                            unit.CalcActualCapa();
                            douActual_C += unit.m_douActual_C.CalcValue;
                            douActual_S += unit.m_douActual_S.CalcValue;
                            douActual_H += unit.m_douActual_H.CalcValue;
                            douActualPI_C += unit.m_douActualPI_C.CalcValue;
                            douActualPI_H += unit.m_douActualPI_H.CalcValue;
                        }
                        // Assigning through the properties stores the raw sums and updates the
                        // Transit copies; reading m_douActual_C afterwards may return the sum
                        // scaled by SecondAmendment.
                        m_douActual_C = new Energy() { CalcValue = douActual_C };
                        m_douActual_S = new Energy() { CalcValue = douActual_S };
                        m_douActual_H = new Energy() { CalcValue = douActual_H };
                        m_douActualPI_C = new Energy() { CalcValue = douActualPI_C };
                        m_douActualPI_H = new Energy() { CalcValue = douActualPI_H };
                    }
                    break;
                case SelectorType.Umatch:
                case SelectorType.RoofTop:
                    // The four steps do not depend on each other: each reads only rated values and
                    // coefficients and writes its own targets, so their order does not matter.
                    CalcCoolingCapa();
                    CalcHeatingCapa();
                    CalcCoolingPI();
                    CalcHeatingPI();
                    break;
               
                default:
                    break;
            }
        }

        /// <summary>
        ///计算能力 制冷
        /// </summary>
        private void CalcCoolingCapa()
        {
            // Example: rated 100 with a_C 0.95, b_C 1.0, d_C 0.98 and e 1.0 gives 100 × 0.95 ×
            // 0.98 = 93.1.
            m_douActual_C = new Energy() { CalcValue = this.m_douCapa_C.CalcValue * m_douCoeff_a_C * m_douCoeff_b_C * m_douCoeff_d_C * m_douCoeff_e };
            // Sensible is the same product multiplied by n: with n 0.7, the example above gives
            // 65.17.
            m_douActual_S = new Energy() { CalcValue = this.m_douCapa_C.CalcValue * m_douCoeff_a_C * m_douCoeff_b_C * m_douCoeff_n * m_douCoeff_d_C * m_douCoeff_e };
        }

        /// <summary>
        /// 计算能力 制热
        /// </summary>
        private void CalcHeatingCapa()
        {
            // Heating adds coefficient c and uses the heating a, b and d values; e is shared with
            // cooling.
            m_douActual_H = new Energy() { CalcValue = this.m_douCapa_H.CalcValue * m_douCoeff_a_H * m_douCoeff_b_H * m_douCoeff_c * m_douCoeff_d_H * m_douCoeff_e };
        }

        /// <summary>
        /// 计算输入功率 制冷
        /// </summary>
        private void CalcCoolingPI()
        {
            // Example: rated input 30 with PI_C 1.1 and d_PI_C 0.9 gives 30 × 1.1 × 0.9 = 29.7.
            m_douActualPI_C = new Energy() { CalcValue = this.m_douPI_C.CalcValue * m_douCoeff_PI_C * m_douCoeff_d_PI_C };
        }

        /// <summary>
        /// 计算输入功率 制热
        /// </summary>
        private void CalcHeatingPI()
        {
            m_douActualPI_H = new Energy() { CalcValue = this.m_douPI_H.CalcValue * m_douCoeff_PI_H * m_douCoeff_d_PI_H };
        }

        /// <summary>
        /// Joins the customer model names of the basic units with '+' in collection order, so units
        /// A and B give "A+B", and stores the result in m_strComponentsCustomer.
        /// </summary>
        public void SetComponentsCustomer()
        {
            string strComponentsCustomer = string.Empty;
            foreach (BasicUnit Basic in m_obBasicUnits)
            {
                // A separator is added only after some text has been collected. An empty or null
                // first name therefore leaves the text empty, and the next name starts it without
                // a leading '+'; an empty collection stores an empty string.
                if (string.IsNullOrEmpty(strComponentsCustomer))
                {
                    strComponentsCustomer += Basic.m_strModelCustomer;
                }
                else
                {
                    strComponentsCustomer = strComponentsCustomer + '+' + Basic.m_strModelCustomer;
                }
            }

            m_strComponentsCustomer = strComponentsCustomer;
        }

        /// <summary>
        /// Builds a deep copy and adds it to ListOfGuid under the shared Guid, so callers can map
        /// original identities to copies. Dictionary.Add throws on an existing key, so copying the
        /// same unit twice into one dictionary throws ArgumentException.
        /// </summary>
        public BaseODUInfo Copy(ref Dictionary<Guid, BaseModel> ListOfGuid)
        {
            // The Guid this constructor generates is replaced below by the source's.
            BaseODUInfo strTemp = new BaseODUInfo();
            if(_roofTopbaseInfo != null)
            {
                strTemp._roofTopbaseInfo = _roofTopbaseInfo.Copy();
            }

            strTemp._GuidSelf = this.m_GuidSelf;

            // Fields are set directly, bypassing UpdateProper, so no setter logic runs while the
            // copy is built.
            strTemp._iSeriesID = _iSeriesID;
            strTemp._strModelCustomer = _strModelCustomer;
            strTemp._strModel = _strModel;
            strTemp._strImgName = _strImgName;
            strTemp._strSeriesFlag = _strSeriesFlag;
            strTemp._strSeriesName = _strSeriesName;
            strTemp._ODUType = _ODUType;
            strTemp._strComponents = _strComponents;
            strTemp._strComponentsCustomer = _strComponentsCustomer;
            strTemp._IsManualComponented = _IsManualComponented;
            // Each basic unit is copied with the same dictionary, and this happens before this
            // unit adds its own entry.
            foreach (BasicUnit item in _obBasicUnits)
            {
                strTemp._obBasicUnits.Add(item.Copy(ref ListOfGuid));
            }
            // These members are cloned through their own Copy methods instead of sharing the
            // source's instances.
            strTemp._ElectricSource = _ElectricSource.Copy();
            strTemp._DevElectric = _DevElectric.Copy();
            strTemp._Size = _Size.Copy();
            strTemp._NetWeight = _NetWeight.Copy();
            strTemp._iMaxIDUCount = _iMaxIDUCount;
            strTemp._douUnitCapa = _douUnitCapa.Copy();
            strTemp._douPI_C = _douPI_C.Copy();
            strTemp._douPI_H = _douPI_H.Copy();
            strTemp._douCapa_C = _douCapa_C.Copy();
            strTemp._douCapa_H = _douCapa_H.Copy();
            strTemp._douActualCapaRatio = _douActualCapaRatio;
            strTemp._douActualPI_C = _douActualPI_C.Copy();
            strTemp._douActualPI_H = _douActualPI_H.Copy();
            // The actual values are copied from the raw fields rather than through the getters, so
            // SecondAmendment scaling is not baked in and then applied a second time when the copy
            // is read.
            strTemp._douActual_C = _douActual_C.Copy();
            strTemp._douActual_H = _douActual_H.Copy();
            strTemp._douActual_S = _douActual_S.Copy();
            strTemp._douCoeff_a_C = _douCoeff_a_C;
            strTemp._douCoeff_b_C = _douCoeff_b_C;
            strTemp._douCoeff_a_H = _douCoeff_a_H;
            strTemp._douCoeff_b_H = _douCoeff_b_H;
            strTemp._douCoeff_c = _douCoeff_c;
            strTemp._douCoeff_n = _douCoeff_n;
            strTemp._douCoeff_e = _douCoeff_e;
            strTemp._douCoeff_PI_C = _douCoeff_PI_C;
            strTemp._douCoeff_PI_H = _douCoeff_PI_H;
            strTemp._douCoeff_d_C = _douCoeff_d_C;
            strTemp._douCoeff_d_H = _douCoeff_d_H;
            strTemp._douCoeff_d_PI_C = _douCoeff_d_PI_C;
            strTemp._douCoeff_d_PI_H = _douCoeff_d_PI_H;
            // Reads through the getter, which creates an empty SecondAmendment if none exists, so
            // the copy always receives one.
            strTemp.SecondAmendment = this.SecondAmendment.Copy();

            // Added last, after the basic units, so a duplicate Guid throws only after the whole
            // copy has been built.
            ListOfGuid.Add(_GuidSelf, strTemp);
            return strTemp;
        }
    }
}
