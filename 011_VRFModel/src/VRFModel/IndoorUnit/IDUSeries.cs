/*
 * Describes one indoor-unit series. It holds identity and display data: id, flags, name, image,
 * CAD group and display order. It holds classification: selector, parameter, IDU, series and
 * function types. It also holds two supply options, a per-outdoor-unit supply list, canvas and
 * piping options, refrigerant, priority, working condition, a coefficient category, and the list
 * of units in the series. Unlike the model classes, it has no base class and each setter is a
 * plain assignment, so setting a value runs no further code. It has no methods, and callers fill
 * and read it directly.
 */
using System;
using System.Collections.Generic;
using VRFCommon;

namespace VRFModel.IndoorUnit
{
    /// <summary>
    /// 室内机信息
    /// </summary>
    [Serializable]
    public class IDUSeries
    {
        #region 属性

        /// <summary>
        /// The list starts empty, so a new series reports no units rather than null. Its items are
        /// typed as BaseIDUInfo, so it can hold derived records such as FreshAir_D and FreshAir_X.
        /// </summary>
        System.Collections.Generic.List<BaseIDUInfo> _ltIDU = new System.Collections.Generic.List<BaseIDUInfo>();
        /// <summary>
        /// Several members here share names with BaseIDUInfo members: m_SelectorType, m_iSeriesID,
        /// m_strSeriesFlag, m_strSeriesName, m_strImgName, m_IDUType and m_IDUSeriesType. Setting
        /// them on the series does not change the units already in m_ltIDU.
        /// </summary>
        SelectorType _selectorType;
        public SelectorType m_SelectorType
        {
            get { return _selectorType; }
            set { _selectorType = value; }
        }
        int _iSeriesID;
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
        string _strSeriesFlag;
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
         
        string _ODUSeriesFlag;
        public string m_ODUSeriesFlag
        {
            get { return _ODUSeriesFlag; }
            set
            {
                _ODUSeriesFlag = value;
            }
        }
        string _strSeriesName;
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
        string _strImgName;
        public string m_strImgName
        {
            get
            {
                return _strImgName;
            }
            set
            {
                _strImgName = value;
            }
        }
        Enum.ParameterType _ParameterType;
        public Enum.ParameterType m_ParameterType
        {
            get
            {
                return _ParameterType;
            }
            set
            {
                _ParameterType = value;
            }
        }

        string _cadGroup;
        /// <summary>
        /// 产品图纸类型
        /// </summary>
        public string m_CadGroup
        {
            get { return _cadGroup; }
            set
            {
                _cadGroup = value;
            }
        }
        /// <summary>
        /// The order value is only stored here, and no sorting takes place in this class.
        /// </summary>
        int _iDisplayOrder;
        /// <summary>
        /// 排序
        /// </summary>
        public int m_iDisplayOrder
        {
            get { return _iDisplayOrder; }
            set
            {
                _iDisplayOrder = value;
            }
        }

        /// <summary>
        /// The setter replaces the whole list. Code still holding the old list keeps editing a list
        /// the series no longer uses, and assigning null makes this getter return null.
        /// </summary>
        public System.Collections.Generic.List<BaseIDUInfo> m_ltIDU
        {
            get { return _ltIDU; }
            set { _ltIDU = value; }
        }
        /// <summary>
        /// m_ElectricSource1 and m_ElectricSource2 are two independent slots. m_ODUPowerList holds
        /// further supply choices that differ by outdoor unit.
        /// </summary>
        Common.ElectricSource _ElectricSource1;
        /// <summary>
        /// 电压规格1
        /// </summary>
        public Common.ElectricSource m_ElectricSource1
        {
            get { return _ElectricSource1; }
            set { _ElectricSource1 = value; }
        }
        Common.ElectricSource _ElectricSource2;
        /// <summary>
        /// 电压规格2
        /// </summary>
        public Common.ElectricSource m_ElectricSource2
        {
            get { return _ElectricSource2; }
            set { _ElectricSource2 = value; }
        }
        VRFModel.Enum.IDUType _IDUType;
        /// <summary>
        /// 室内机类型
        /// </summary>
        public VRFModel.Enum.IDUType m_IDUType
        {
            get { return _IDUType; }
            set { _IDUType = value; }
        }
        bool _isAddByObsoleted;
        /// <summary>
        /// 是否存在停产折扣自动增选
        /// </summary>
        public bool m_isAddByObsoleted
        {
            get { return _isAddByObsoleted; }
            set { _isAddByObsoleted = value; }
        }

        bool _IsTransRefrigerant;

        VRFModel.Enum.RefrigerantType _RefrigerantType;

        bool _IsSupportCanvas;
        /// <summary>
        /// 是否支持室内机CAD图支持修改。
        /// </summary>
        public bool m_IsSupportCanvas
        {
            get
            {
                return _IsSupportCanvas;
            }
            set
            {
                _IsSupportCanvas = value;
            }
        }

        VRFSelectionCanvas.Enum.DeviceConnectMode _PipeConnectModel;
        /// <summary>
        /// 配管进出模式
        /// </summary>
        public VRFSelectionCanvas.Enum.DeviceConnectMode m_PipeConnectModel
        {
            get
            {
                return _PipeConnectModel;
            }
            set
            {
                _PipeConnectModel = value;
            }
        }

        VRFSelectionCanvas.Enum.WindMode _WindMode;
        /// <summary>
        /// 出风模式
        /// </summary>
        public VRFSelectionCanvas.Enum.WindMode m_WindMode
        {
            get
            {
                return _WindMode;
            }
            set
            {
                _WindMode = value;
            }
        }
        string _TopViewType;
        /// <summary>
        /// 顶视图类型。
        /// </summary>
        public string m_TopViewType
        {
            get { return _TopViewType; }
            set { _TopViewType = value; }
        }

        bool _IsCassette;
        /// <summary>
        /// 是否为嵌入式
        /// </summary>
        public bool m_IsCassette
        {
            get { return _IsCassette; }
            set { _IsCassette = value; }
        }

        bool _IsSupportEXV;
        /// <summary>
        /// 是否支持EXV
        /// </summary>
        public bool m_IsSupportEXV
        {
            get { return _IsSupportEXV; }
            set { _IsSupportEXV = value; }
        }

        /// <summary>
        /// 标准遥控
        /// </summary>
        int _StandardController;

        VRFModel.BMS.Controller _Controller;

         VRFModel.Enum.IDUSeriesType _IDUSeriesType;
        /// <summary>
        /// 系列分类
        /// </summary>
        public VRFModel.Enum.IDUSeriesType m_IDUSeriesType
        {
            get { return _IDUSeriesType; }
            set { _IDUSeriesType = value; }
        }

        string _ControllerGroup;

        VRFModel.Enum.FuncType _FuncType;
        /// <summary>
        /// 系统功能类型
        /// </summary>
        public VRFModel.Enum.FuncType m_FuncType
        {
            get { return _FuncType; }
            set
            {
                _FuncType = value;
            }
        }

        /// <summary>
        /// 不同外机对this系列内机的重定义电源选择。
        /// </summary>
        private List<VRFModel.Common.ElectricSource> _ODUPowerList = new List<VRFModel.Common.ElectricSource>();
        /// <summary>
        /// 不同外机对this系列内机的重定义电源选择。
        /// </summary>
        public List<VRFModel.Common.ElectricSource> m_ODUPowerList
        {
            // This list also starts empty, so readers get no entries rather than null unless the
            // setter is given null.
            get { return _ODUPowerList; }
            set { _ODUPowerList = value; }
        }

        string _Refrigerant;
        /// <summary>
        /// 冷媒类型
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
        
        int _Priority;
        /// <summary>
        /// 优先级
        /// </summary>
        public int m_Priority
        { 
            get { return _Priority; }
            set { _Priority = value; }
        }

        VRFModel.Common.WorkingCondtion _WorkingConditionID;
        /// <summary>
        /// 工况
        /// </summary>
        public VRFModel.Common.WorkingCondtion m_WorkingConditionID
        {
            get { return _WorkingConditionID; }
            set { _WorkingConditionID = value; }
        }

        /// <summary>
        /// 记录Coeff_A分类
        /// </summary>
        int _Coeff_A_Type;
        /// <summary>
        /// A plain int with no range check. The code that reads it decides what each value means.
        /// </summary>
        public int m_Coeff_A_Type
        {
            get { return _Coeff_A_Type; }
            set { _Coeff_A_Type = value; }
        }

        #endregion

    }
}
