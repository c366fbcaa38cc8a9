/*
 * Holds the catalogue and calculated data of one indoor unit. That covers series and model
 * identity, electrical and size data, airflow and noise per fan speed, rated capacities,
 * correction coefficients and the resulting actual capacities, plus nested AHU, EXV, amendment and
 * refrigerant-release objects. Most setters go through the base class's UpdateProper with the
 * property name, while a few assign their field directly. CalcActualCapa multiplies the rated
 * capacities by the coefficients and stores the products unscaled through the actual-capacity
 * setters, which also refresh the transit values; the actual-capacity getters then apply the
 * second amendment on every read. GetUnitAirFlow and GetUnitNosie format per-speed values for
 * display, and Copy builds a new instance with a fresh Guid and copies of the nested objects.
 */
using System;
using VRFModel.Common;
using VRFModel.Enum;
using VRFCommon.Units;
using VRFCommon;

namespace VRFModel.IndoorUnit
{
    /// <summary>
    /// 基类IDU信息
    /// </summary>
    [Serializable]
    public class BaseIDUInfo : BaseModel
    {
        /// <summary>
        /// 
        /// </summary>
        private AHU _ahu;
        /// <summary>
        /// 
        /// </summary>
        public AHU m_AHU
        {
            // Creates an empty AHU on first read when the field is null, so this getter never
            // returns null and Copy can call Copy on its result without a check; if the field
            // becomes null again later, the next read creates a fresh one.
            get
            {
                if (_ahu == null)
                {
                    _ahu = new AHU();
                }

                return _ahu;
            }
            set
            {
                this.UpdateProper<AHU>(ref _ahu, value, "m_AHU");
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private EXV _exv;
        /// <summary>
        /// 
        /// </summary>
        public EXV m_EXV
        {
            // Same lazy creation as m_AHU: a null field is replaced by a new EXV when read.
            get
            {
                if (_exv == null)
                {
                    _exv = new EXV();
                }

                return _exv;
            }
            set
            {
                this.UpdateProper<EXV>(ref _exv, value, "m_EXV");
            }
        }

        /// <summary>
        /// 选型类型
        /// </summary>
        private SelectorType _selectorType;
        /// <summary>
        /// 选型类型
        /// </summary>
        public SelectorType m_SelectorType
        {
            get
            {
                return this._selectorType;
            }
            set
            {
                this.UpdateProper<SelectorType>(ref this._selectorType, value, "m_SelectorType");
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public BaseIDUInfo()
        {
            // Set through the property rather than the field, so the VRF default also passes
            // through UpdateProper; GetUnitAirFlow picks its three-speed or four-speed format from
            // this value.
            this.m_SelectorType = SelectorType.VRF;
        }
        /// <summary>
        /// 
        /// </summary>
        private Guid _GuidSelf = Guid.NewGuid();
        /// <summary>
        /// 
        /// </summary>
        public Guid m_GuidSelf
        {
            // Each instance starts with its own new Guid from the field initializer, and Copy
            // gives the clone another new one, so a clone made by Copy does not take the source's
            // Guid.
            get
            {
                return this._GuidSelf;
            }
            set
            {
                this.UpdateProper<Guid>(ref this._GuidSelf, value, "m_GuidSelf");
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private bool _IsTransRefrigerant;

        /// <summary>
        /// 
        /// </summary>
        private VRFModel.Enum.RefrigerantType _RefrigerantType;

        /// <summary>
        /// 
        /// </summary>
        private string _strAHUCapaSwitch;

        /// <summary>
        /// 机型所属系列ID
        /// </summary>
        private int _iSeriesID;

        /// <summary>
        /// 
        /// </summary>
        private string _strSeriesFlag = string.Empty;

        /// <summary>
        /// 
        /// </summary>
        private string _strSeriesName = string.Empty;

        /// <summary>
        /// 
        /// </summary>
        private string _strImgName = string.Empty;

        /// <summary>
        /// 
        /// </summary>
        private string _blockName = string.Empty;

        /// <summary>
        /// 
        /// </summary>
        private string _strComponentModelCustomer = string.Empty;

        /// <summary>
        /// 
        /// </summary>
        private string _strModelCustomer = string.Empty;

        /// <summary>
        /// 
        /// </summary>
        private string _strModel = string.Empty;
        /// <summary>
        /// 
        /// </summary>
        private VRFModel.Common.DeviceElectric _DevElectric = new VRFModel.Common.DeviceElectric();

        /// <summary>
        /// 
        /// </summary>
        private ElectricSource _ElectricSource = new ElectricSource();

        /// <summary>
        /// 
        /// </summary>
        private Size _Size = new Size();

        /// <summary>
        /// 
        /// </summary>
        private Weight _NetWeight = new Weight();

        /// <summary>
        /// 
        /// </summary>
        private WindVol _WindVol_H = new WindVol();

        /// <summary>
        /// 风量
        /// </summary>
        private WindVol _WindVol_M = new WindVol();

        /// <summary>
        /// 
        /// </summary>
        private WindVol _WindVol_L = new WindVol();

        /// <summary>
        /// 
        /// </summary>
        private WindVol _WindVol_SS = new WindVol();

        /// <summary>
        /// 
        /// </summary>
        private Energy _douUnitCapa = new Energy();

        /// <summary>
        /// P值
        /// </summary>
        private Energy _douPI = new Energy();

        /// <summary>
        /// 
        /// </summary>
        private Energy _douCapa_C = new Energy();
        /// <summary>
        /// 制热能力
        /// </summary>
        private Energy _douCapa_H = new Energy();

        /// <summary>
        /// 
        /// </summary>
        private Energy _douActual_C = new Energy();
        /// <summary>
        /// 实际制热能力
        /// </summary>
        private Energy _douActual_H = new Energy();

        /// <summary>
        /// 中转变量
        /// </summary>
        private Energy _douActual_C_Transit = new Energy();
        /// <summary>
        /// 中转变量
        /// </summary>
        private Energy _douActual_H_Transit = new Energy();

        /// <summary>
        /// 
        /// </summary>
        private Energy _douActual_S = new Energy();

        /// <summary>
        /// 
        /// </summary>
        private Energy _douActual_S_Transit = new Energy();
        /// <summary>
        /// 
        /// </summary>
        private SecondAmendment _SecondAmendment = new SecondAmendment();

        /// <summary>
        /// 噪音 - 高
        /// </summary>
        private double _Noise_H;

        /// <summary>
        /// 噪音 - 中
        /// </summary>
        private double _Noise_M;

        /// <summary>
        /// 噪音 - 低
        /// </summary>
        private double _Noise_L;

        /// <summary>
        /// 冷量 - m
        /// </summary>
        private double _douCoeff_m_C;
        /// <summary>
        /// 冷量 - b
        /// </summary>
        private double _douCoeff_b_C;

        /// <summary>
        /// 热量 - m
        /// </summary>
        private double _douCoeff_m_H;
        /// <summary>
        /// 热量 - b
        /// </summary>
        private double _douCoeff_b_H;

        /// <summary>
        /// 热量 - c
        /// </summary>
        private double _douCoeff_c;

        /// <summary>
        /// 室内/室外侧制冷剂流量 - n
        /// </summary>
        private double _douCoeff_n;
        /// <summary>
        /// 配管当量 - e
        /// </summary>
        private double _douCoeff_e;

        /// <summary>
        /// 外机匹配情况
        /// </summary>
        private string _UmatchOduMatch;

        /// <summary>
        /// 匹配表格中 内机的风速Level
        /// </summary>
        private int _UmatchWindLevel;

        /// <summary>
        /// 
        /// </summary>
        private int _ahuType;
        /// <summary>
        /// 
        /// </summary>
        private string _controllerGroup;

        /// <summary>
        /// 
        /// </summary>
        private double _Length;
        /// <summary>
        /// 
        /// </summary>
        private double _Height;
        /// <summary>
        /// 
        /// </summary>
        private double _Width;

        /// <summary>
        /// 冷媒释放量参数实体类
        /// </summary>
        private RefrigerantReleaseWeight refReleaseWeight = new RefrigerantReleaseWeight();

        /// <summary>
        /// 
        /// </summary>
        private bool _IsSelectEXV;

        /// <summary>
        /// 
        /// </summary>
        private RefrigerantType _refrigerantSelected;

        #region 字段
        /// <summary>
        /// AHU切换 情况
        /// </summary>
        public string m_strAHUCapaSwitch
        {
            get
            {
                return _strAHUCapaSwitch;
            }
            set
            {
                this.UpdateProper<string>(ref this._strAHUCapaSwitch, value, "m_strAHUCapaSwitch");

            }
        }
        /// <summary>
        /// 当选择AHU时的type存储
        /// </summary>
        public int m_AhuType
        {
            get
            {
                return _ahuType;
            }
            set
            {
                this.UpdateProper<int>(ref this._ahuType, value, "m_AhuType");
            }
        }


        /// <summary>
        /// 匹配表格中 内机的风速Level
        /// </summary>
        public int m_UmatchWindLevel
        {
            get
            {
                return _UmatchWindLevel;
            }
            set
            {
                this.UpdateProper<int>(ref this._UmatchWindLevel, value, "m_UmatchWindLevel");
            }
        }

        /// <summary>
        /// Series 的编号
        /// </summary>
        public int m_iSeriesID
        {
            get
            {
                return _iSeriesID;
            }
            set
            {
                this.UpdateProper<int>(ref this._iSeriesID, value, "m_iSeriesID");
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public string m_strModelCustomer
        {
            get
            {
                return _strModelCustomer;
            }
            set
            {
                this.UpdateProper<string>(ref this._strModelCustomer, value, "m_strModelCustomer");
            }
        }

        /// <summary>
        /// 配件option候选 内机型号(customer)，_strModelCustomer则用在室内主机上
        /// </summary>
        public string m_strComponentModelCustomer
        {
            // Falls back to m_strModelCustomer only when the field is null; the field starts as an
            // empty string, not null, so the fallback applies only after null has been assigned,
            // and an empty string is returned as it is. Copy does not carry this value, so a clone
            // starts with the empty default.
            get
            {
                if (_strComponentModelCustomer == null)
                {
                    return m_strModelCustomer;
                }
                return _strComponentModelCustomer;
            }
            set
            {
                this.UpdateProper<string>(ref this._strComponentModelCustomer, value, "m_strComponentModelCustomer");
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public string m_strModel
        {
            get
            {
                return _strModel;
            }
            set
            {
                this.UpdateProper<string>(ref this._strModel, value, "m_strModel");
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public string m_strImgName
        {
            get
            {
                return this._strImgName;
            }
            // This setter and the one for m_BlockName assign the field directly instead of through
            // UpdateProper.
            set
            {
                this._strImgName = value;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public string m_BlockName
        {
            get
            {
                return this._blockName;
            }
            set
            {
                this._blockName = value;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public string m_strSeriesFlag
        {
            get
            {
                return _strSeriesFlag;
            }
            set
            {
                this.UpdateProper<string>(ref this._strSeriesFlag, value, "m_strSeriesFlag");
            }
        }

        /// <summary>
        /// 内机类型
        /// </summary>
        private VRFModel.Enum.IDUType _IDUType;

        /// <summary>
        /// 
        /// </summary>
        public VRFModel.Enum.IDUType m_IDUType
        {
            get
            {
                return _IDUType;
            }
            set
            {
                this.UpdateProper<VRFModel.Enum.IDUType>(ref this._IDUType, value, "m_IDUType");
            }
        }

        /// <summary>
        /// 内机系列类型才可发
        /// </summary>
        private IDUSeriesType _IDUSeriesType;

        /// <summary>
        /// 
        /// </summary>
        public IDUSeriesType m_IDUSeriesType
        {
            get
            {
                return _IDUSeriesType;
            }
            set
            {
                this.UpdateProper<IDUSeriesType>(ref this._IDUSeriesType, value, "m_IDUSeriesType");
            }
        }
        /// <summary>
        /// 
        /// </summary>
        public string m_strSeriesName
        {
            get
            {
                return _strSeriesName;
            }
            set
            {
                this.UpdateProper<string>(ref this._strSeriesName, value, "m_strSeriesName");
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public VRFModel.Common.DeviceElectric m_DevElectric
        {
            get
            {
                return _DevElectric;
            }
            set
            {
                this.UpdateProper<VRFModel.Common.DeviceElectric>(ref this._DevElectric, value, "m_DevElectric");
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public VRFModel.Common.ElectricSource m_ElectricSource
        {
            get
            {
                return this._ElectricSource;
            }
            set
            {
                this.UpdateProper<ElectricSource>(ref this._ElectricSource, value, "m_ElectricSource");
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public double m_Length
        {
            get
            {
                return this._Length;
            }
            set
            {
                this.UpdateProper<double>(ref this._Length, value, "m_Length");
            }
        }
        /// <summary>
        /// 
        /// </summary>
        public double m_Width
        {
            get
            {
                return this._Width;
            }
            set
            {
                this.UpdateProper<double>(ref this._Width, value, "m_Width");
            }
        }
        /// <summary>
        /// 
        /// </summary>
        public double m_Height
        {
            get
            {
                return this._Height;
            }
            set
            {
                this.UpdateProper<double>(ref this._Height, value, "m_Height");
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public VRFModel.Common.Size m_Size
        {
            get
            {
                return this._Size;
            }
            set
            {
                this.UpdateProper<Size>(ref this._Size, value, "m_Size");
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public VRFCommon.Units.Weight m_NetWeight
        {
            get
            {
                return this._NetWeight;
            }
            set
            {
                this.UpdateProper<Weight>(ref this._NetWeight, value, "m_NetWeight");
            }
        }


        /// <summary>
        /// 
        /// </summary>
        public VRFCommon.Units.WindVol m_WindVol_H
        {
            get
            {

                return this._WindVol_H;
            }
            set
            {
                this.UpdateProper<WindVol>(ref this._WindVol_H, value, "m_WindVol_H");
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public VRFCommon.Units.WindVol m_WindVol_M
        {
            get
            {
                return this._WindVol_M;
            }
            set
            {
                this.UpdateProper<WindVol>(ref this._WindVol_M, value, "m_WindVol_M");
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public VRFCommon.Units.WindVol m_WindVol_L
        {
            get
            {
                return this._WindVol_L;
            }
            set
            {
                this.UpdateProper<WindVol>(ref this._WindVol_L, value, "m_WindVol_L");
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public VRFCommon.Units.WindVol m_WindVol_SS
        {
            get
            {
                return this._WindVol_SS;
            }
            set
            {
                this.UpdateProper<WindVol>(ref this._WindVol_SS, value, "m_WindVol_SS");
            }
        }

        /// <summary>
        /// 噪音 - 高
        /// </summary>
        public double m_Noise_H
        {
            get
            {
                return _Noise_H;
            }
            set
            {
                this.UpdateProper<double>(ref this._Noise_H, value, "m_Noise_H");
            }
        }
        /// <summary>
        /// 噪音 - 中
        /// </summary>
        public double m_Noise_M
        {
            get
            {
                return _Noise_M;
            }
            set
            {
                this.UpdateProper<double>(ref this._Noise_M, value, "m_Noise_M");
            }
        }
        /// <summary>
        /// 噪音 - 低
        /// </summary>
        public double m_Noise_L
        {
            get
            {
                return _Noise_L;
            }
            set
            {
                this.UpdateProper<double>(ref this._Noise_L, value, "m_Noise_L");
            }
        }

        /// <summary>
        /// 机组冷量
        /// </summary>
        public VRFCommon.Units.Energy m_douUnitCapa
        {
            get
            {
                return this._douUnitCapa;
            }
            set
            {
                this.UpdateProper<Energy>(ref this._douUnitCapa, value, "m_douUnitCapa");
            }
        }
        /// <summary>
        /// P值 IDU功率消耗
        /// </summary>
        public VRFCommon.Units.Energy m_douPI
        {
            get
            {
                return _douPI;
            }
            // m_douPI, m_douCapa_C and m_douCapa_H store the given value directly, without
            // UpdateProper.
            set
            {
                _douPI = value;
            }
        }
        /// <summary>
        /// SC冷量 - 制冷能力
        /// </summary>
        public VRFCommon.Units.Energy m_douCapa_C
        {
            // Rated cooling capacity before correction; CalcCoolingCapa reads it for both the
            // actual cooling and the total cooling value.
            get
            {
                return this._douCapa_C;
            }
            set
            {
                this._douCapa_C = value;
            }
        }
        /// <summary>
        /// SC冷量 - 制热能力
        /// </summary>
        public VRFCommon.Units.Energy m_douCapa_H
        {
            // Rated heating capacity that CalcHeatingCapa multiplies by the heating coefficients.
            get
            {
                return this._douCapa_H;
            }
            set
            {
                this._douCapa_H = value;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public VRFModel.Common.SecondAmendment SecondAmendment
        {
            // Lazily created like m_AHU, so the actual-capacity getters, which read it on every
            // access, get an object even after null was assigned. The setter stores the value
            // directly, not through UpdateProper.
            get
            {
                if (_SecondAmendment == null)
                {
                    _SecondAmendment = new VRFModel.Common.SecondAmendment();
                }
                return _SecondAmendment;
            }
            set
            {
                _SecondAmendment = value;
            }
        }

        /// <summary>
        /// 实际制冷能力
        /// </summary>
        public VRFCommon.Units.Energy m_douActual_C
        {
            // When the cooling amendment flag is on, this returns a new Energy holding the stored
            // value times Coeff_SecondAmendment_C. For example, a stored 10 with coefficient 0.9
            // reads as 9. The getter leaves the stored value as it is, so each read scales the
            // same unscaled value once. When the flag is off, the stored value itself is returned.
            get
            {
                if (SecondAmendment.IDU_SecondAmendment_C)
                {
                    // Only CalcValue is set on the result, so any other member takes Energy's
                    // default rather than the stored object's value.
                    return new VRFCommon.Units.Energy()
                    {
                        CalcValue = this._douActual_C.CalcValue * SecondAmendment.Coeff_SecondAmendment_C
                    };

                }
                else
                {
                    return this._douActual_C;
                }
            }
            set
            {
                // Stores the value unscaled, and the next line mirrors it into the transit
                // property so the two match after every assignment made here.
                this.UpdateProper<Energy>(ref this._douActual_C, value, "m_douActual_C");
                // Passes the value as given, not what the getter would return, so the transit
                // value set here carries no amendment.
                m_douActual_C_Transit = value;
            }
        }
        /// <summary>
        /// 中转值，为了给 HEXLP和
        /// </summary>
        public VRFCommon.Units.Energy m_douActual_C_Transit
        {
            // Matches the last value assigned to m_douActual_C unless set directly through this
            // setter. That setter bypasses UpdateProper and leaves the stored actual value
            // unchanged.
            get
            {
                return _douActual_C_Transit;
            }
            set
            {
                _douActual_C_Transit = value;
            }
        }

        /// <summary>
        /// 总冷量
        /// </summary>
        public VRFCommon.Units.Energy m_douActual_S
        {
            // Same pattern as m_douActual_C with the S flag and coefficient. CalcCoolingCapa fills
            // it from the rated cooling capacity with n in place of e.
            get
            {
                if (SecondAmendment.IDU_SecondAmendment_S)
                {
                    return new VRFCommon.Units.Energy()
                    {
                        CalcValue = this._douActual_S.CalcValue * SecondAmendment.Coeff_SecondAmendment_S
                    };

                }
                else
                {
                    return this._douActual_S;
                }
            }
            set
            {
                // Unlike the C and H transit setters, the S transit setter reached on the next
                // line goes through UpdateProper.
                this.UpdateProper<Energy>(ref this._douActual_S, value, "m_douActual_S");
                m_douActual_S_Transit = value;
            }
        }

        /// <summary>
        /// 中转用
        /// </summary>
        public VRFCommon.Units.Energy m_douActual_S_Transit
        {
            get
            {
                return this._douActual_S_Transit;
            }
            set
            {
                this.UpdateProper<Energy>(ref this._douActual_S_Transit, value, "m_douActual_S_Transit");
            }
        }

        /// <summary>
        /// 实际制热能力
        /// </summary>
        public VRFCommon.Units.Energy m_douActual_H
        {
            // Heating counterpart of m_douActual_C, scaled by Coeff_SecondAmendment_H only while
            // IDU_SecondAmendment_H is set.
            get
            {
                if (SecondAmendment.IDU_SecondAmendment_H)
                {
                    // A new object on each read, so changing the returned Energy while the flag is
                    // on does not alter the stored heating value.
                    return new VRFCommon.Units.Energy()
                    {
                        CalcValue = this._douActual_H.CalcValue * SecondAmendment.Coeff_SecondAmendment_H
                    };

                }
                else
                {
                    return this._douActual_H;
                }
            }
            set
            {
                this.UpdateProper<Energy>(ref this._douActual_H, value, "m_douActual_H");
                m_douActual_H_Transit = value;
            }
        }

        /// <summary>
        /// 中转变量
        /// </summary>
        public VRFCommon.Units.Energy m_douActual_H_Transit
        {
            get
            {
                return _douActual_H_Transit;
            }
            set
            {
                _douActual_H_Transit = value;
            }
        }
        /// <summary>
        /// 
        /// </summary>
        public double m_douCoeff_m_C
        {
            // The coefficients default to 0, so a capacity calculation run before they are set
            // gives 0 for every product they enter.
            get
            {
                return this._douCoeff_m_C;
            }
            set
            {
                this.UpdateProper<double>(ref this._douCoeff_m_C, value, "m_douCoeff_m_C");
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public double m_douCoeff_b_C
        {
            get
            {
                return this._douCoeff_b_C;
            }
            set
            {
                this.UpdateProper<double>(ref this._douCoeff_b_C, value, "m_douCoeff_b_C");
            }
        }
        /// <summary>
        /// 
        /// </summary>
        public double m_douCoeff_m_H
        {
            get
            {
                return this._douCoeff_m_H;
            }
            set
            {
                this.UpdateProper<double>(ref this._douCoeff_m_H, value, "m_douCoeff_m_H");
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public double m_douCoeff_b_H
        {
            get
            {
                return this._douCoeff_b_H;
            }
            set
            {
                this.UpdateProper<double>(ref this._douCoeff_b_H, value, "m_douCoeff_b_H");
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public double m_douCoeff_c
        {
            get
            {
                return this._douCoeff_c;
            }
            set
            {
                this.UpdateProper<double>(ref this._douCoeff_c, value, "m_douCoeff_c");
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public double m_douCoeff_n
        {
            get
            {
                return this._douCoeff_n;
            }
            set
            {
                this.UpdateProper<double>(ref this._douCoeff_n, value, "m_douCoeff_n");
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public double m_douCoeff_e
        {
            get
            {
                return this._douCoeff_e;
            }
            set
            {
                this.UpdateProper<double>(ref this._douCoeff_e, value, "m_douCoeff_e");
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public string m__UmatchOduMatch
        {
            get
            {
                return this._UmatchOduMatch;
            }
            set
            {
                this.UpdateProper<string>(ref this._UmatchOduMatch, value, "m__UmatchOduMatch");
            }
        }
        /// <summary>
        /// 冷媒释放量参数实体类
        /// </summary>
        public RefrigerantReleaseWeight m_RefReleaseWeight
        {
            get
            {
                // Lazily created like m_AHU. The field also starts with an instance, so the null
                // branch is reached only after null has been assigned.
                if (refReleaseWeight == null)
                {
                    refReleaseWeight = new RefrigerantReleaseWeight();
                }
                return refReleaseWeight;
            }
            set
            {
                this.UpdateProper<RefrigerantReleaseWeight>(ref this.refReleaseWeight, value, "m_RefReleaseWeight");
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool m_IsSelectEXV
        {
            get
            {
                return this._IsSelectEXV;
            }
            set
            {
                this.UpdateProper<bool>(ref this._IsSelectEXV, value, "m_IsSelectEXV");
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public VRFModel.Enum.RefrigerantType m_RefrigerantSelected
        {
            get
            {
                return _refrigerantSelected;
            }
            set
            {
                this.UpdateProper<VRFModel.Enum.RefrigerantType>(ref this._refrigerantSelected, value, "m_RefrigerantSelected");
            }
        }
        #endregion



        #region 计算实际冷热量
        /// <summary>
        /// 基类实际冷热量计算
        /// </summary>
        public virtual void CalcActualCapa()
        {
            // Runs the cooling calculation, which fills m_douActual_C and m_douActual_S, then the
            // heating one, which fills m_douActual_H. Neither writes an input of the other, and
            // they share only m_douCoeff_e, so their order does not change the results. Being
            // virtual, a subclass can replace the whole calculation.
            CalcCoolingCapa();

            CalcHeatingCapa();
        }

        #endregion

        #region IDU 风量

        /// <summary>
        /// 获取Unit Air flow 字符串
        /// </summary>
        /// <returns></returns>
        public string GetUnitAirFlow()
        {
            // VRF and Umatch units show three speeds in high/medium/low order. A NaN reading shows
            // as " - " with spaces, and an exact "0" text shows as "-" without spaces. For
            // example, UIValue 680, 0 and NaN give "680/-/ - ".
            if (this.m_SelectorType == SelectorType.VRF || this.m_SelectorType == SelectorType.Umatch)
            {
                // UIValue is turned into text with ToString, and the zero checks below compare
                // that text, so only a value whose text is exactly 0 is replaced.
                string l_s_AirFlow_H = double.IsNaN(this.m_WindVol_H.UIValue) ? " - " : this.m_WindVol_H.UIValue.ToString();
                string l_s_AirFlow_M = double.IsNaN(this.m_WindVol_M.UIValue) ? " - " : this.m_WindVol_M.UIValue.ToString();
                string l_s_AirFlow_L = double.IsNaN(this.m_WindVol_L.UIValue) ? " - " : this.m_WindVol_L.UIValue.ToString();

                // IDU
                if (l_s_AirFlow_H == "0")
                {
                    l_s_AirFlow_H = "-";
                }
                if (l_s_AirFlow_M == "0")
                {
                    l_s_AirFlow_M = "-";
                }
                if (l_s_AirFlow_L == "0")
                {
                    l_s_AirFlow_L = "-";
                }

                // Joined with slashes and no extra spaces between the three parts.
                return $"{l_s_AirFlow_H}/{l_s_AirFlow_M}/{l_s_AirFlow_L}";

            }
            // RoofTop units show four speeds and skip the zero replacement. Here l_s_AirFlow holds
            // H, l_s_AirFlow_H holds M, l_s_AirFlow_M holds L and l_s_AirFlow_L holds SS, so the
            // result is ordered SS/H/M/L. For example, SS 300, H 900, M 700 and L 500 give
            // 300/900/700/500.
            if (this.m_SelectorType == SelectorType.RoofTop)
            {
                string l_s_AirFlow = double.IsNaN(this.m_WindVol_H.UIValue) ? " - " : this.m_WindVol_H.UIValue.ToString();
                string l_s_AirFlow_H = double.IsNaN(this.m_WindVol_M.UIValue) ? " - " : this.m_WindVol_M.UIValue.ToString();
                string l_s_AirFlow_M = double.IsNaN(this.m_WindVol_L.UIValue) ? " - " : this.m_WindVol_L.UIValue.ToString();
                string l_s_AirFlow_L = double.IsNaN(this.m_WindVol_SS.UIValue) ? " - " : this.m_WindVol_SS.UIValue.ToString();

                return $"{l_s_AirFlow_L}/{l_s_AirFlow}/{l_s_AirFlow_H}/{l_s_AirFlow_M}";
            }
            // Any other selector type gets an empty string.
            return "";
        }

        /// <summary>
        /// 获取噪音字符串
        /// </summary>
        /// <returns></returns>
        public string GetUnitNosie()
        {
            // Same formatting as the three-speed airflow, but regardless of selector type: NaN
            // becomes " - ", an exact "0" becomes "-", and the parts join as high/medium/low. For
            // example, 45, 40 and 0 give 45/40/-.
            string l_s_Noise_H = double.IsNaN(this.m_Noise_H) ? " - " : this.m_Noise_H.ToString();
            string l_s_Noise_M = double.IsNaN(this.m_Noise_M) ? " - " : this.m_Noise_M.ToString();
            string l_s_Noise_L = double.IsNaN(this.m_Noise_L) ? " - " : this.m_Noise_L.ToString();

            // IDU
            if (l_s_Noise_H == "0")
            {
                l_s_Noise_H = "-";
            }
            if (l_s_Noise_M == "0")
            {
                l_s_Noise_M = "-";
            }
            if (l_s_Noise_L == "0")
            {
                l_s_Noise_L = "-";
            }

            return $"{l_s_Noise_H}/{l_s_Noise_M}/{l_s_Noise_L}";
        }

        #endregion


        /// <summary>
        /// Both products go through their setters, so the transit values are refreshed and the
        /// stored results stay unscaled until the amendment is applied on read. With rated 10, m
        /// 0.95, b 1.02 and e 0.98, actual cooling is 10 × 0.95 × 1.02 × 0.98 = 9.4962; the total
        /// uses n instead of e.
        /// </summary>
        private void CalcCoolingCapa()
        {
            // 实际制冷能力 = 额定制冷量(未修正) × m × b × e
            this.m_douActual_C = new Energy()
            {
                CalcValue = this.m_douCapa_C.CalcValue * this.m_douCoeff_m_C * this.m_douCoeff_b_C * this.m_douCoeff_e
            };

            // 总冷量 = 额定制冷量(未修正) × m × b × n
            this.m_douActual_S = new Energy()
            {
                CalcValue = this.m_douCapa_C.CalcValue * this.m_douCoeff_m_C * this.m_douCoeff_b_C * this.m_douCoeff_n
            };
        }

        /// <summary>
        /// Uses the heating m and b plus c and e, and any of them left at 0 makes the result 0. For
        /// example, rated 12 with m 0.9, b 1.0, c 0.95 and e 1.0 gives 12 × 0.9 × 0.95 = 10.26.
        /// </summary>
        private void CalcHeatingCapa()
        {
            // 实际制热能力 = 额定制热量(未修正) × m × b × c × e
            this.m_douActual_H = new Energy()
            {
                CalcValue = this.m_douCapa_H.CalcValue * this.m_douCoeff_m_H * this.m_douCoeff_b_H * this.m_douCoeff_c * this.m_douCoeff_e
            };
        }

        /// <summary>
        /// 基类IDU，对IDU基本特征克隆，其他特征不克隆
        /// </summary>
        /// <returns></returns>
        public virtual BaseIDUInfo Copy()
        {
            // Creates a plain BaseIDUInfo, so a subclass that does not override Copy gets a base
            // instance without its own fields; Duct overrides Copy and builds a Duct.
            BaseIDUInfo l_idu = new BaseIDUInfo();
            l_idu.m_SelectorType = this.m_SelectorType;
            // A fresh Guid rather than the source's, so the clone has its own identity.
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

            // Object members are duplicated through their own Copy methods rather than assigned.
            // These calls need non-null values, since among them only m_AHU, m_EXV,
            // SecondAmendment and m_RefReleaseWeight replace null on read.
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
            // m_douUnitCapa and m_douPI are copied even though CalcActualCapa reads neither of
            // them.
            l_idu.m_douUnitCapa = this.m_douUnitCapa.Copy();
            l_idu.m_douPI = this.m_douPI.Copy();
            // The rated capacities are what CalcActualCapa needs to recompute the actual values on
            // the clone.
            l_idu.m_douCapa_C = this.m_douCapa_C.Copy();
            l_idu.m_douCapa_H = this.m_douCapa_H.Copy();
            // The stored actual values are copied from their backing fields, unscaled, so the
            // clone applies its copied amendment once on read. Assigning the value refreshes the
            // clone's transit copies from this value.
            l_idu.m_douActual_C = this._douActual_C.Copy();
            l_idu.m_douActual_H = this._douActual_H.Copy();
            l_idu.m_douActual_S = this._douActual_S.Copy();
            // The coefficients are copied but CalcActualCapa is not run, so the clone keeps the
            // copied actual values until it is recalculated.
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
            // Copied after the capacities, which were taken unscaled from the backing fields, so
            // this order does not change what is copied.
            l_idu.SecondAmendment = this.SecondAmendment.Copy();
            // The three dimension values are copied as plain numbers alongside the separate m_Size
            // object.
            l_idu.m_Length = this.m_Length;
            l_idu.m_Height = this.m_Height;
            l_idu.m_Width = this.m_Width;
            // Read through the lazy getter, so a null source field yields a copy of a newly
            // created instance.
            l_idu.m_RefReleaseWeight = this.m_RefReleaseWeight.Copy();
            // Reading m_AHU and m_EXV creates empty ones on the source if they were null, so
            // copying can change the source.
            l_idu.m_AHU = this.m_AHU.Copy();
            l_idu.m_EXV = this.m_EXV.Copy();
            l_idu.m_IsSelectEXV = this.m_IsSelectEXV;
            l_idu.m_RefrigerantSelected = this.m_RefrigerantSelected;

            // Members not assigned above keep their defaults in the clone:
            // m_strComponentModelCustomer, _IsTransRefrigerant and _RefrigerantType. The transit
            // values come from the actual-capacity setters.
            return l_idu;
        }
    }
}
