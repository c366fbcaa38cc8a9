/*
 * Describes one outdoor-unit series as plain settable data: identity and display order, the
 * ODUType, the outdoor units in the series, combination, priority and multi-series settings,
 * indoor family exclusions, electric supplies, working conditions, piping and refrigerant groups,
 * and a set of date strings. Every public member is a property over one private backing field,
 * with no validation or change notification, so each holds exactly what the loader or caller
 * assigns. Unlike BaseODUInfo, it does not derive from BaseModel. The string members and the
 * outdoor-unit list start null, while the multi-series list starts empty.
 */
using System;
using System.Collections.Generic;
using VRFModel.Common;
using VRFModel.Enum;
using VRFCommon;

namespace VRFModel.OutdoorUnit
{
    /// <summary>
    /// Series
    /// </summary>
    [Serializable]
    public class ODUSeries
    {
        private SelectorType _selectorType;

        private bool _IsSupportCanvas;

       
        private int _iSeriesID;
        /// <summary>
        /// Series ID
        /// </summary>
        public int m_iSeriesID
        {
            get
            {
                return _iSeriesID;
            }
            set
            {
                _iSeriesID = value;
            }
        }

        /// <summary>
        /// Strings here default to null, not to string.Empty as the matching members of BaseODUInfo
        /// do, so callers must handle null before using them.
        /// </summary>
        private string _strSeriesFlag;
        /// <summary>
        /// 工厂型号编码
        /// </summary>
        public string m_strSeriesFlag
        {
            get
            {
                return _strSeriesFlag;
            }
            set
            {
                _strSeriesFlag = value;
            }
        }

        private string _strPressureRange;
        public string m_strPressureRange
        {
            get
            {
                return _strPressureRange;
            }
            set
            {
                _strPressureRange = value;
            }
        }

        private int _ImageGroup;


        private string _cadGroup;
        /// <summary>
        /// cad 分组名称
        /// </summary>
        public string m_CadGroup
        {
            get { return _cadGroup; }
            set { _cadGroup = value; }
        }

        /// <summary>
        /// Only stored here; this class does no sorting by it.
        /// </summary>
        private int _iDisplayOrder;
        /// <summary>
        /// Series 显示序列
        /// </summary>
        public int m_iDisplayOrder
        {
            get
            {
                return _iDisplayOrder;
            }
            set
            {
                _iDisplayOrder = value;
            }
        }

        /// <summary>
        /// The same ODUType type whose m_SelectorType BaseODUInfo.CalcActualCapa switches on; here
        /// it is only stored.
        /// </summary>
        private ODUType _ODUType;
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
                _ODUType = value;
            }
        }

        private string _strSeriesName;
        /// <summary>
        /// Series名
        /// </summary>
        public string m_strSeriesName
        {
            get
            {
                return _strSeriesName;
            }
            set
            {
                _strSeriesName = value;
            }
        }

        /// <summary>
        /// Null until assigned, since the field has no initializer; callers must set a list before
        /// adding units to it.
        /// </summary>
        private List<BaseODUInfo> _ltODU;
        /// <summary>
        /// 室外机列表
        /// </summary>
        public List<BaseODUInfo> m_ltODU
        {
            get
            {
                return _ltODU;
            }
            set
            {
                _ltODU = value;
            }
        }

        /// <summary>
        /// Held as an int; this class enforces no range on it.
        /// </summary>
        private int _MaxCombinaCapa;
        /// <summary>
        /// 最大容量范围
        /// </summary>
        public int m_MaxCombinaCapa
        {
            get
            {
                return _MaxCombinaCapa;
            }
            set
            {
                _MaxCombinaCapa = value;
            }
        }

        private bool _FreeCombination;

        public bool m_FreeCombination
        {
            get
            {
                return _FreeCombination;
            }
            set
            {
                _FreeCombination = value;
            }
        }

        /// <summary>
        /// Kept as one string; this class does not split or parse it.
        /// </summary>
        private string _UnableCombinedModules;
        /// <summary>
        /// 不支持的室内机族系列 如 Highwall
        /// </summary>
        public string m_UnableCombinedModules
        {
            get
            {
                return _UnableCombinedModules;
            }
            set
            {
                _UnableCombinedModules = value;
            }
        }
        private int _iPriority;
        /// <summary>
        /// 室内机与室外机连接选择优先级组
        /// </summary>
        public int m_Priority
        {
            get
            {
                return _iPriority;
            }
            set
            {
                _iPriority = value;
            }
        }

        /// <summary>
        /// Starts as an empty list, so m_MultiSeriesList is non-null until a caller assigns null;
        /// the getter returns the live list, so adding to it changes this series.
        /// </summary>
        private List<int> _multiSeriesList = new List<int>();

        private bool _isFresh;
        public bool m_IsFresh
        {
            get { return _isFresh; }
            set { this._isFresh = value; }
        }

        private bool _isERV;
        public bool m_IsERV
        {
            get { return _isERV; }
            set { this._isERV = value; }
        }

        private bool _isXR;
        public bool m_IsXR
        {
            get { return _isXR; }
            set { this._isXR = value; }
        }

        /// <summary>
        /// fresh日时
        /// </summary>
        private string _FreshDate;
        public string FreshDate
        {
            get { return _FreshDate; }
            set { this._FreshDate = value; }
        }
        /// <summary>
        /// ERV日期
        /// </summary>
        private string _ERVDate;
        public string ERVDate
        {
            get { return _ERVDate; }
            set { this._ERVDate = value; }
        }
        /// <summary>
        /// XR日期
        /// </summary>
        private string _XRZDate;
        public string XRZDate
        {
            get { return _XRZDate; }
            set { this._XRZDate = value; }
        }
        /// <summary>
        /// 室外机fresh日期
        /// </summary>
        private string _ODU_FreshDate;
        public string ODU_FreshDate
        {
            get { return _ODU_FreshDate; }
            set { this._ODU_FreshDate = value; }
        }
        /// <summary>
        /// 室外机ERV日期
        /// </summary>
        private string _ODU_ERVDate;
        public string ODU_ERVDate
        {
            get { return _ODU_ERVDate; }
            set { this._ODU_ERVDate = value; }
        }
        /// <summary>
        /// 室外机XR日期
        /// </summary>
        private string _ODU_XRZDate;
        public string ODU_XRZDate
        {
            get { return _ODU_XRZDate; }
            set { this._ODU_XRZDate = value; }
        }

        /// <summary>
        /// This flag and m_MultiSeriesList are independent: setting one does not change the other.
        /// </summary>
        private bool _isMultiSeriesSelection;
        public bool m_IsMultiSeriesSelection
        {
            get { return _isMultiSeriesSelection; }
            set { _isMultiSeriesSelection = value; }
        }
        public List<int> m_MultiSeriesList
        {
            get { return _multiSeriesList; }
            set { _multiSeriesList = value; }
        }

        /// <summary>
        /// Unlike BaseODUInfo's electric source, neither supply gets a default instance here.
        /// </summary>
        private ElectricSource _ElectricSource1;
        /// <summary>
        /// 输入电源
        /// </summary>
        public ElectricSource m_ElectricSource1
        {
            get
            {
                return _ElectricSource1;
            }
            set
            {
                _ElectricSource1 = value;
            }
        }

        private ElectricSource _ElectricSource2;
        /// <summary>
        /// 输出电源
        /// </summary>
        public ElectricSource m_ElectricSource2
        {
            get
            {
                return _ElectricSource2;
            }
            set
            {
                _ElectricSource2 = value;
            }
        }
 
        private WorkingCondtion _WorkingCondtion;
        /// <summary>
        /// 机器工作条件
        /// </summary>
        public WorkingCondtion m_WorkingCondtion
        {
            get
            {
                return _WorkingCondtion;
            }
            set
            {
                _WorkingCondtion = value;
            }
        }

        private PipingSysType _PipingSysType;
        /// <summary>
        /// 制冷剂系统类型
        /// </summary>
        public PipingSysType m_PipingSysType
        {
            get
            {
                return _PipingSysType;
            }
            set
            {
                _PipingSysType = value;
            }
        }

        private int _moduleCount;
        /// <summary>
        /// 可以接室内机的最小数量
        /// </summary>
        public int m_ModuleCount
        {
            get
            {
                return _moduleCount;
            }
            set
            {
                _moduleCount = value;
            }
        }

        private string _Refrigerant;
        /// <summary>
        /// 冷媒性质
        /// </summary>
        public string m_Refrigerant
        {
            get
            {
                return _Refrigerant;
            }
            set
            {
                _Refrigerant = value;
            }
        }

        private string _SeriesUnitModelCustomer;
        /// <summary>
        /// 机器或成品的型号，选的结果
        /// </summary>
        public string m_SeriesUnitModelCustomer
        {
            get
            {
                return _SeriesUnitModelCustomer;
            }
            set
            {
                _SeriesUnitModelCustomer = value;
            }
        }

        /// <summary>
        /// m_SeriesUnitModelCustomer and m_SeriesUnitModel are separate strings; nothing here keeps
        /// them consistent with each other.
        /// </summary>
        private string _SeriesUnitModel;
        /// <summary>
        /// 机器或成品的型号，选的结果
        /// </summary>
        public string m_SeriesUnitModel
        {
            get
            {
                return _SeriesUnitModel;
            }
            set
            {
                _SeriesUnitModel = value;
            }
        }

        private int _RefCalcType;

        public int m_RefCalcType
        {
            get
            {
                return _RefCalcType;
            }
            set
            {
                _RefCalcType = value;
            }
        }

        private int _PipingLimitGroup;
        /// <summary>
        /// 该型号系列用那组配管限制
        /// </summary>
        public int m_PipingLimitGroup
        {
            get
            {
                return _PipingLimitGroup;
            }
            set
            {
                _PipingLimitGroup = value;
            }
        }
        /// <summary>
        /// 配管直径分组
        /// </summary>
        private int _PipingDiaType;

        public int m_PipingDiaType
        {
            get
            {
                return _PipingDiaType;
            }
            set
            {
                _PipingDiaType = value;
            }
        }

        /// <summary>
        /// 延长管系数1
        /// </summary>
        private int _Coeff_A_Type;

        public int m_Coeff_A_Type
        {
            get
            {
                return _Coeff_A_Type;
            }
            set
            {
                _Coeff_A_Type = value;
            }
        }

        /// <summary>
        /// 延长管系数2
        /// </summary>
        private int _Coeff_B_Type;

        public int m_Coeff_B_Type
        {
            get
            {
                return _Coeff_B_Type;
            }
            set
            {
                _Coeff_B_Type = value;
            }
        }
    }
}
