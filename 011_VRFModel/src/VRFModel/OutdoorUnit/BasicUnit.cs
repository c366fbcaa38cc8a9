/*
 * Holds one outdoor unit's catalogue data and derives its actual-condition outputs from it. The
 * data covers identity, model strings, series, power supply, rated capacities and power inputs,
 * correction coefficients, refrigerant charge and dimensions. Most setters pass through
 * UpdateProper from BaseModel, while the image, top-view, block, rated, refrigerant-charge and
 * dimension setters assign their fields directly. CalcActualCapa multiplies each rated value by
 * its coefficients and stores fresh Energy objects in the five actual-condition properties, so
 * rated values and coefficients must be filled in before it is called. Two Copy overloads build
 * field-by-field duplicates: one gets a new GUID, the other keeps the GUID and is recorded in a
 * caller-supplied GUID map.
 */
using System;
using System.Collections.Generic;

using VRFCommon.Units;
using VRFModel.Common;
using VRFModel.Enum;

namespace VRFModel.OutdoorUnit
{
    /// <summary>
    /// Marked Serializable, so every field below, including the nested Energy, ElectricSource,
    /// DeviceElectric and Weight objects, takes part in binary serialization of a unit.
    /// </summary>
    [Serializable]
    public class BasicUnit : BaseModel
    {
        #region Basic
        /// <summary>
        /// A fresh GUID is drawn for each new instance. Copy() replaces it with another new one,
        /// while Copy(ref Dictionary) carries it over unchanged so the copy can be found under the
        /// original's key.
        /// </summary>
        private Guid _GuidSelf = Guid.NewGuid();
        /// <summary>
        /// 自身的GUID
        /// </summary>
        public Guid m_GuidSelf
        {
            get { return _GuidSelf; }
            // Like most setters here, this routes the change through UpdateProper with the
            // property name as a string. Renaming the property without updating that string would
            // pass a stale name.
            set { UpdateProper( ref _GuidSelf, value, "m_GuidSelf" ); }
        }

        /// <summary>
        /// 外机型号ID
        /// </summary>
        private int _iSeriesID = 0;
        public int m_iSeriesID
        {
            get { return _iSeriesID; }
            set { UpdateProper( ref _iSeriesID, value, "m_iSeriesID" ); }
        }

        /// <summary>
        /// 给客户看的型号
        /// </summary>
        private string _strModelCustomer = String.Empty;
        public string m_strModelCustomer
        {
            get { return _strModelCustomer; }
            set { UpdateProper( ref _strModelCustomer, value, "m_strModelCustomer" ); }
        }

        /// <summary>
        /// 外机型号
        /// </summary>
        private string _strModel = String.Empty;
        public string m_strModel
        {
            get { return _strModel; }
            set { UpdateProper( ref _strModel, value, "m_strModel" ); }
        }

        /// <summary>
        /// 室外机为模块机模块1号型号
        /// </summary>
        private string _relativeUnitModel = String.Empty;
        public string RelativeUnitModel 
        {
            get { return _relativeUnitModel; }
            set { UpdateProper(ref _relativeUnitModel, value, "RelativeUnitModel"); }
        }
        /// <summary>
        /// 室外机为模块机模块1号型号
        /// 给客户看的不带括号的型号
        /// </summary>
        private string _relativeUnitModelCustomer = String.Empty;
        public string RelativeUnitModelCustomer 
        {
            get { return _relativeUnitModelCustomer; }
            set { UpdateProper(ref _relativeUnitModelCustomer, value, "RelativeUnitModelCustomer"); }
        }

        /// <summary>
        /// 对应的图片指针
        /// </summary>
        private string _strImgName = String.Empty;
        public string m_strImgName
        {
            get { return _strImgName; }
            // Unlike the identity fields above, the image, top-view and block-name setters assign
            // straight to the field and skip UpdateProper.
            set { _strImgName = value; }
        }

        /// <summary>
        /// 俯视图的类型
        /// </summary>
        private string _TopViewType = String.Empty;
        public string m_TopViewType
        {
            get { return _TopViewType; }
            set { _TopViewType = value; }
        }


        /// <summary>
        /// 对应的图库块的名称
        /// </summary>
        private string _blockName = String.Empty;
        public string m_BlockName
        {
            get { return _blockName; }
            set { _blockName = value; }
        }

        private string _strSeriesFlag = String.Empty;
        public string m_strSeriesFlag
        {
            get { return _strSeriesFlag; }
            set { UpdateProper( ref _strSeriesFlag, value, "m_strSeriesFlag" ); }
        }

        private string _strSeriesName = String.Empty;
        public string m_strSeriesName
        {
            get { return _strSeriesName; }
            set { UpdateProper(ref _strSeriesName, value, "m_strSeriesName"); }
        }

        /// <summary>
        /// 系统类型
        /// </summary>
        private ODUType _ODUType;
        public ODUType m_ODUType
        {
            get { return _ODUType; }
            set { UpdateProper( ref _ODUType, value, "m_ODUType" ); }
        }


        /// <summary>
        /// 供电
        /// </summary>
        private ElectricSource _ElectricSource = new ElectricSource();
        /// <summary>
        /// Starts as a new ElectricSource rather than null, so Copy can call its Copy method on a
        /// unit that never had a supply assigned.
        /// </summary>
        public ElectricSource m_ElectricSource
        {
            get { return _ElectricSource; }
            set { UpdateProper( ref _ElectricSource, value, "m_ElectricSource" ); }
        }

        /// <summary>
        /// 系统供电
        /// </summary>
        private DeviceElectric _DevElectric = new DeviceElectric();
        public DeviceElectric m_DevElectric
        {
            get { return _DevElectric; }
            set { UpdateProper( ref _DevElectric, value, "m_DevElectric" ); }
        }

        /// <summary>
        /// 单机容量
        /// </summary>
        private Energy _douUnitCapa = new Energy();
        /// <summary>
        /// Initialised to an empty Energy like the other Energy fields, which lets Copy duplicate
        /// it without a null check.
        /// </summary>
        public Energy m_douUnitCapa
        {
            get { return _douUnitCapa; }
            set { UpdateProper( ref _douUnitCapa, value, "m_douUnitCapa" ); }
        }

        #endregion


        #region 额定参数

        /// <summary>
        /// 额定制冷功率输入
        /// </summary>
        private Energy _douPI_C = new Energy();
        /// <summary>
        /// The four rated values use plain setters. They are the inputs CalcActualCapa scales, and
        /// they are read through CalcValue, so each must hold an Energy instance before
        /// calculation.
        /// </summary>
        public Energy m_douPI_C
        {
            get { return _douPI_C; }
            set { _douPI_C = value; }
        }

        /// <summary>
        /// 额定制热功率输入
        /// </summary>
        private Energy _douPI_H = new Energy();
        public Energy m_douPI_H
        {
            get { return _douPI_H; }
            set { _douPI_H = value; }
        }

        /// <summary>
        /// 额定制冷功率
        /// </summary>
        private Energy _douCapa_C = new Energy();
        public Energy m_douCapa_C
        {
            get { return _douCapa_C; }
            set { _douCapa_C = value; }
        }

        /// <summary>
        /// 额定制热功率
        /// </summary>
        private Energy _douCapa_H = new Energy();
        public Energy m_douCapa_H
        {
            get { return _douCapa_H; }
            set { _douCapa_H = value; }
        }

        #endregion

        #region 实际工况
        #region 输出结果

        /// <summary>
        /// 取值是否是公制
        /// </summary>
        public bool IsMetric { get; set; }

        /// <summary>
        /// 实际工况制冷功率输入
        /// </summary>
        private Energy _douActualPI_C = new Energy();
        /// <summary>
        /// The five actual-condition Energy properties are outputs: CalcActualCapa overwrites each
        /// with a new instance, so a reference obtained before a recalculation keeps its old value.
        /// </summary>
        public Energy m_douActualPI_C
        {
            get { return _douActualPI_C; }
            set { UpdateProper(ref _douActualPI_C, value, "m_douActualPI_C"); }
        }

        /// <summary>
        /// 实际工况制热功率输入
        /// </summary>
        private Energy _douActualPI_H = new Energy();
        public Energy m_douActualPI_H
        {
            get { return _douActualPI_H; }
            set { UpdateProper(ref _douActualPI_H, value, "m_douActualPI_H"); }
        }

        /// <summary>
        /// 实际工况显冷
        /// </summary>
        private Energy _douActual_C = new Energy();
        public Energy m_douActual_C
        {
            get { return _douActual_C; }
            set { UpdateProper(ref _douActual_C, value, "m_douActual_C"); }
        }

        /// <summary>
        /// 实际工况制热
        /// </summary>
        private Energy _douActual_H = new Energy();
        public Energy m_douActual_H
        {
            get { return _douActual_H; }
            set { UpdateProper(ref _douActual_H, value, "m_douActual_H"); }
        }

        /// <summary>
        /// 实际工况全冷
        /// </summary>
        private Energy _douActual_S = new Energy();
        public Energy m_douActual_S
        {
            get { return _douActual_S; }
            set { UpdateProper(ref _douActual_S, value, "m_douActual_S"); }
        }

        #endregion

        #region 温度系数
        /// <summary>
        /// 制冷工况温度系数
        /// </summary>
        private double _douCoeff_a_C = 0;
        /// <summary>
        /// Every coefficient defaults to 0 and acts as a multiplier. Any coefficient left unset
        /// therefore makes every result that uses it come out as 0 rather than the rated value.
        /// </summary>
        public double m_douCoeff_a_C
        {
            get { return _douCoeff_a_C; }
            set { UpdateProper( ref _douCoeff_a_C, value, "m_douCoeff_a_C" ); }
        }

        private double _douCoeff_b_C = 0;
        public double m_douCoeff_b_C
        {
            get { return _douCoeff_b_C; }
            set { UpdateProper( ref _douCoeff_b_C, value, "m_douCoeff_b_C" ); }
        }

        /// <summary>
        /// 制热工况温度系数
        /// </summary>
        private double _douCoeff_a_H = 0;
        public double m_douCoeff_a_H
        {
            get { return _douCoeff_a_H; }
            set { UpdateProper( ref _douCoeff_a_H, value, "m_douCoeff_a_H" ); }
        }

        private double _douCoeff_b_H = 0;
        public double m_douCoeff_b_H
        {
            get { return _douCoeff_b_H; }
            set { UpdateProper( ref _douCoeff_b_H, value, "m_douCoeff_b_H" ); }
        }
        /// <summary>
        /// Used only in the heating-capacity product, with no cooling counterpart.
        /// </summary>
        private double _douCoeff_c = 0;
        public double m_douCoeff_c
        {
            get { return _douCoeff_c; }
            set { UpdateProper( ref _douCoeff_c, value, "m_douCoeff_c" ); }
        }

        /// <summary>
        /// 制冷制热功率温度系数
        /// </summary>
        private double _douCoeff_PI_C = 0;
        public double m_douCoeff_PI_C
        {
            get { return _douCoeff_PI_C; }
            set { UpdateProper( ref _douCoeff_PI_C, value, "m_douCoeff_PI_C" ); }
        }

        private double _douCoeff_PI_H = 0;
        public double m_douCoeff_PI_H
        {
            get { return _douCoeff_PI_H; }
            set { UpdateProper( ref _douCoeff_PI_H, value, "m_douCoeff_PI_H" ); }
        }

        #endregion

        #region 冷媒对冷量等的修正

        /// <summary>
        /// 用于全冷系数计算
        /// </summary>
        private double _douCoeff_n = 0;
        /// <summary>
        /// Used only for the m_douActual_S result, where it takes the place that m_douCoeff_e holds
        /// in the m_douActual_C formula.
        /// </summary>
        public double m_douCoeff_n
        {
            get { return _douCoeff_n; }
            set { UpdateProper( ref _douCoeff_n, value, "m_douCoeff_n" ); }
        }

        /// <summary>
        /// Multiplies both m_douActual_C and m_douActual_H, but not m_douActual_S or either power
        /// input.
        /// </summary>
        private double _douCoeff_e = 0;
        public double m_douCoeff_e
        {
            get { return _douCoeff_e; }
            set { UpdateProper( ref _douCoeff_e, value, "m_douCoeff_e" ); }
        }

        /// <summary>
        /// 制冷/热量冷媒等效管长系数
        /// </summary>
        private double _douCoeff_d_C = 0;
        /// <summary>
        /// The d coefficients correct for equivalent refrigerant pipe length; d_C scales both
        /// cooling-capacity outputs and d_H scales heating capacity.
        /// </summary>
        public double m_douCoeff_d_C
        {
            get { return _douCoeff_d_C; }
            set { UpdateProper( ref _douCoeff_d_C, value, "m_douCoeff_d_C" ); }
        }

        private double _douCoeff_d_H = 0;
        public double m_douCoeff_d_H
        {
            get { return _douCoeff_d_H; }
            set { UpdateProper( ref _douCoeff_d_H, value, "m_douCoeff_d_H" ); }
        }

        /// <summary>
        /// 制冷制热功率冷媒等效管长系数
        /// </summary>
        private double _douCoeff_d_PI_C = 0;
        /// <summary>
        /// Power-input counterparts of the d coefficients, applied only in CalcCoolingPI and
        /// CalcHeatingPI together with m_douCoeff_PI_C and m_douCoeff_PI_H.
        /// </summary>
        public double m_douCoeff_d_PI_C
        {
            get { return _douCoeff_d_PI_C; }
            set { UpdateProper( ref _douCoeff_d_PI_C, value, "m_douCoeff_d_PI_C" ); }
        }

        private double _douCoeff_d_PI_H = 0;
        public double m_douCoeff_d_PI_H
        {
            get { return _douCoeff_d_PI_H; }
            set { UpdateProper( ref _douCoeff_d_PI_H, value, "m_douCoeff_d_PI_H" ); }
        }

        #endregion

        /// <summary>
        /// 出厂冷媒
        /// </summary>
        private Weight _refCharge;
        /// <summary>
        /// Plain setter without UpdateProper. Both Copy overloads duplicate the held Weight through
        /// its own Copy method.
        /// </summary>
        public Weight m_RefCharge
        {
            get { return _refCharge; }
            set { _refCharge = value; }
        }

        /// <summary>
        /// Private backing fields for m_Length, m_Width and m_Height, named without the usual
        /// underscore. Both Copy overloads assign them directly.
        /// </summary>
        private double Length;
        private double Width;
        private double Height;

        /// <summary>
        /// 外机长度
        /// </summary>

        public double m_Length
        {
            get { return Length; }
            set { Length = value; }
        }

        /// <summary>
        /// 外机宽度
        /// </summary>
        public double m_Width
        {
            get { return Width; }
            set { Width = value; }
        }

        /// <summary>
        /// 外机高度
        /// </summary>
        public double m_Height
        {
            get { return Height; }
            set { Height = value; }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 计算实际工况
        /// </summary>
        public virtual void CalcActualCapa()
        {
            // The four steps read only rated values and coefficients and each writes a different
            // output, so their order does not change the results. Each assignment goes through the
            // output's property setter.
            CalcCoolingCapa();
            CalcHeatingCapa();
            CalcCoolingPI();
            CalcHeatingPI();
        }

        /// <summary>
        /// 计算制冷量
        /// </summary>
        private void CalcCoolingCapa()
        {
            // Cooling capacity is rated cooling times a_C, b_C, d_C and e. For example, with rated
            // 10, a_C 0.9, b_C 1.0, d_C 0.95 and e 1.0, the result is 10 × 0.9 × 1.0 × 0.95 × 1.0
            // = 8.55.
            m_douActual_C = new Energy() { CalcValue = m_douCapa_C.CalcValue * m_douCoeff_a_C * m_douCoeff_b_C * _douCoeff_d_C * m_douCoeff_e };
            // Same product as the line above, with n in place of e. Using the same inputs and n =
            // 1.1, this gives 10 × 0.9 × 1.0 × 1.1 × 0.95 = 9.405.
            m_douActual_S = new Energy() { CalcValue = m_douCapa_C.CalcValue * m_douCoeff_a_C * m_douCoeff_b_C * m_douCoeff_n * _douCoeff_d_C };

        }

        /// <summary>
        /// 计算制热量
        /// </summary>
        private void CalcHeatingCapa()
        {
            // Heating adds the extra factor c. With rated 12, a_H 0.9, b_H 1.0, c 0.95, d_H 1.0
            // and e 1.0, the result is 12 × 0.9 × 0.95 = 10.26.
            m_douActual_H = new Energy() { CalcValue = m_douCapa_H.CalcValue * m_douCoeff_a_H * m_douCoeff_b_H * m_douCoeff_c * _douCoeff_d_H * m_douCoeff_e };
        }

        /// <summary>
        /// 计算制冷功率输入
        /// </summary>
        private void CalcCoolingPI()
        {
            // Power input scales only by its temperature and pipe-length coefficients. With rated
            // 3, PI_C 1.1 and d_PI_C 0.98, the result is 3 × 1.1 × 0.98 = 3.234.
            m_douActualPI_C = new Energy() { CalcValue = m_douPI_C.CalcValue * _douCoeff_PI_C * _douCoeff_d_PI_C };
        }

        /// <summary>
        /// 计算制热功率输入
        /// </summary>
        private void CalcHeatingPI()
        {
            // Mirrors the cooling power-input calculation using the heating rated input and the
            // two heating power-input coefficients.
            m_douActualPI_H = new Energy() { CalcValue = m_douPI_H.CalcValue * _douCoeff_PI_H * _douCoeff_d_PI_H };
        }
        
        /// <summary>
        /// 复制函数，与类函数进行配套，进行内存层面复制
        /// 此函数为默认拷贝类，不会对Dictionary进行操作
        /// </summary>
        /// <returns></returns>
        public BasicUnit Copy()
        {
            // Builds a standalone duplicate by writing private fields directly, so no UpdateProper
            // call runs on the new instance while it is filled.
            BasicUnit retClass = new BasicUnit();
            // A new GUID gives the copy its own identity, so it cannot collide with the source in
            // any GUID-keyed lookup.
            retClass._GuidSelf = System.Guid.NewGuid();
            retClass._iSeriesID = this._iSeriesID;
            // Strings are immutable in .NET, so sharing the same string references between source
            // and copy is harmless.
            retClass._strModelCustomer = this._strModelCustomer;
            retClass._strModel = this._strModel;
            retClass._relativeUnitModel = this._relativeUnitModel;
            retClass._relativeUnitModelCustomer = this._relativeUnitModelCustomer;
            retClass._strImgName = this._strImgName;
            retClass._TopViewType = this._TopViewType;
            retClass._blockName = this._blockName;
            retClass._strSeriesFlag = this._strSeriesFlag;
            retClass._strSeriesName = this._strSeriesName;
            retClass._ODUType = this._ODUType;
            // Nested reference objects are duplicated through their own Copy methods, so later
            // changes to the copy's Energy or supply objects do not reach the source.
            retClass._ElectricSource = this._ElectricSource.Copy();
            retClass._DevElectric = this._DevElectric.Copy();
            retClass._douUnitCapa = this._douUnitCapa.Copy();
            retClass._douCapa_C = this._douCapa_C.Copy();
            retClass._douCapa_H = this._douCapa_H.Copy();
            retClass._douPI_C = this._douPI_C.Copy();
            retClass._douPI_H = this._douPI_H.Copy();
            retClass._douActualPI_C = this._douActualPI_C.Copy();
            retClass._douActualPI_H = this._douActualPI_H.Copy();
            retClass._douActual_C = this._douActual_C.Copy();
            retClass._douActual_H = this._douActual_H.Copy();
            retClass._douActual_S = this._douActual_S.Copy();
            // Coefficients, dimensions and IsMetric are value types and are copied by assignment,
            // so the copy gives the same CalcActualCapa results as the source.
            retClass._douCoeff_a_C = this._douCoeff_a_C;
            retClass._douCoeff_b_C = this._douCoeff_b_C;
            retClass._douCoeff_a_H = this._douCoeff_a_H;
            retClass._douCoeff_b_H = this._douCoeff_b_H;
            retClass._douCoeff_c = this._douCoeff_c;
            retClass._douCoeff_n = this._douCoeff_n;
            retClass._douCoeff_e = this._douCoeff_e;
            retClass._douCoeff_PI_C = this._douCoeff_PI_C;
            retClass._douCoeff_PI_H = this._douCoeff_PI_H;
            retClass._douCoeff_d_C = this._douCoeff_d_C;
            retClass._douCoeff_d_H = this._douCoeff_d_H;
            retClass._douCoeff_d_PI_C = this._douCoeff_d_PI_C;
            retClass._douCoeff_d_PI_H = this._douCoeff_d_PI_H;
            retClass._refCharge = this._refCharge.Copy();
            retClass.IsMetric = this.IsMetric;
            retClass.Height = this.Height;
            retClass.Width = this.Width;
            retClass.Length = this.Length;
            return retClass;
        }


        /// <summary>
        /// 复制函数，与类函数进行配套，进行内存层面复制
        /// 此函数会对Dictionary进行操作，对象完成拷贝后以自身GUID填入Dictionary
        /// </summary>
        /// <returns></returns>
        public BasicUnit Copy(
            ref Dictionary<System.Guid, BaseModel> ListOfGuid )
        {
            // Fills the new instance field by field, exactly as the parameterless overload does,
            // apart from the GUID handling.
            BasicUnit retClass = new BasicUnit();
            // Keeps the source GUID instead of drawing a new one. As a result, the source and the
            // copy share one key in the dictionary.
            retClass._GuidSelf = this._GuidSelf;
            retClass._iSeriesID = this._iSeriesID;
            retClass._strModelCustomer = this._strModelCustomer;
            retClass._strModel = this._strModel;
            retClass._relativeUnitModel = this._relativeUnitModel;
            retClass._relativeUnitModelCustomer = this._relativeUnitModelCustomer;
            retClass._strImgName = this._strImgName;
            retClass._TopViewType = this._TopViewType;
            retClass._blockName = this._blockName;
            retClass._strSeriesFlag = this._strSeriesFlag;
            retClass._strSeriesName = this._strSeriesName;
            retClass._ODUType = this._ODUType;
            // As in the other overload, nested objects are copied with their parameterless Copy,
            // so they are not entered into ListOfGuid.
            retClass._ElectricSource = this._ElectricSource.Copy();
            retClass._DevElectric = this._DevElectric.Copy();
            retClass._douUnitCapa = this._douUnitCapa.Copy();
            retClass._douCapa_C = this._douCapa_C.Copy();
            retClass._douCapa_H = this._douCapa_H.Copy();
            retClass._douPI_C = this._douPI_C.Copy();
            retClass._douPI_H = this._douPI_H.Copy();
            retClass._douActualPI_C = this._douActualPI_C.Copy();
            retClass._douActualPI_H = this._douActualPI_H.Copy();
            retClass._douActual_C = this._douActual_C.Copy();
            retClass._douActual_H = this._douActual_H.Copy();
            retClass._douActual_S = this._douActual_S.Copy();
            retClass._douCoeff_a_C = this._douCoeff_a_C;
            retClass._douCoeff_b_C = this._douCoeff_b_C;
            retClass._douCoeff_a_H = this._douCoeff_a_H;
            retClass._douCoeff_b_H = this._douCoeff_b_H;
            retClass._douCoeff_c = this._douCoeff_c;
            retClass._douCoeff_n = this._douCoeff_n;
            retClass._douCoeff_e = this._douCoeff_e;
            retClass._douCoeff_PI_C = this._douCoeff_PI_C;
            retClass._douCoeff_PI_H = this._douCoeff_PI_H;
            retClass._douCoeff_d_C = this._douCoeff_d_C;
            retClass._douCoeff_d_H = this._douCoeff_d_H;
            retClass._douCoeff_d_PI_C = this._douCoeff_d_PI_C;
            retClass._douCoeff_d_PI_H = this._douCoeff_d_PI_H;
            retClass._refCharge = this._refCharge.Copy();
            retClass.IsMetric = this.IsMetric;
            retClass.Height = this.Height;
            retClass.Width = this.Width;
            retClass.Length = this.Length;
            // 填入Dictionary
            // 一定要注意目录 
            if( !ListOfGuid.ContainsKey( this._GuidSelf ) )
                ListOfGuid.Add( this._GuidSelf, retClass );
            // The copy is registered under the shared GUID only if that key is absent. When the
            // key already exists, the earlier entry stays and this copy is returned without being
            // recorded. The dictionary is changed in place and never reassigned, so the ref
            // modifier does not alter which dictionary the caller holds.
            return retClass;
        }

        #endregion
    }
}
