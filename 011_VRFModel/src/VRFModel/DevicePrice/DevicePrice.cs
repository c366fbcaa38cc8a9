/*
 * Holds one device's price-list entry: selector type, device price type, table id, installer and
 * customer model names, a price and its unit kept as text, and a series name. Every property
 * setter passes the backing field by reference, plus the property's own name, to the base model's
 * UpdateProper.
 */
using System;
using VRFCommon;
using VRFModel.Enum;
using VRFModel.Common;

namespace VRFModel.DevicePrice
{
    public class DevicePrice:BaseModel
    {
        #region 数据变量
        private SelectorType _SelectorType ;
        private VRFModel.Enum.DevicePriceType _DevicePriceType;
        private int  _ID;
        private string _Model;
        private string _ModelCustomer;
        /// <summary>
        /// Kept as text rather than a number, so the value is stored as supplied and never parsed
        /// here.
        /// </summary>
        private string _Price;
        private string _UnitStr;
        private string _SeriesName;

        #endregion
        #region 构造函数
        /// <summary>
        /// Leaves every field at its default: enums at 0, the id at 0 and the strings null.
        /// </summary>
        public DevicePrice()
        { 
        }
        /// <summary>
        /// Builds an entry from text columns. The three numeric ones go through Convert.ToInt32, so
        /// a non-numeric string throws FormatException and a null string yields 0. The enum casts
        /// accept any integer, even one with no named member. The unit and series name stay null
        /// and must be set through their properties afterwards.
        /// </summary>
        public DevicePrice(string sType,string dpType,string id,string model,string modelCustomer,string price)
        {
            _SelectorType=(SelectorType)Convert.ToInt32(sType);
            _DevicePriceType=(DevicePriceType)Convert.ToInt32(dpType);
            _ID=Convert.ToInt32(id);
            _Model=model;
            _ModelCustomer=modelCustomer;
            _Price=price;
        }
        #endregion
        #region 对外属性群
        /// <summary>
        /// 选型器类型：VRV/多连机
        /// </summary>
        public SelectorType m_SelectorType { get { return this._SelectorType; } set { this.UpdateProper(ref this._SelectorType, value, "m_SelectorType"); } }
        /// <summary>
        /// 机种类型：ODU/IDU/BP/SSV
        /// </summary>
        public DevicePriceType m_DevicePriceType { get { return this._DevicePriceType; } set { this.UpdateProper(ref this._DevicePriceType, value, "m_DevicePriceType"); } }
        /// <summary>
        /// 设备表中的Id，可以作为获取图片的ImageID
        /// </summary>
        public int m_ID { get { return this._ID; } set { this.UpdateProper(ref this._ID, value, "m_ID"); } }
        /// <summary>
        /// 安装商型号
        /// </summary>
        public string m_Model { get { return this._Model; } set { this.UpdateProper(ref this._Model, value, "m_Model"); } }
        /// <summary>
        /// 客户用型号
        /// </summary>
        public string m_ModelCustomer { get { return this._ModelCustomer; } set { this.UpdateProper(ref this._ModelCustomer, value, "m_ModelCustomer"); } }
        /// <summary>
        /// 价格
        /// </summary>
        public string m_Price { get { return this._Price; } set { this.UpdateProper(ref this._Price, value, "m_Price"); } }
        /// <summary>
        /// 价格单位
        /// </summary>
        public string m_UnitStr { get { return this._UnitStr; } set { this.UpdateProper(ref this._UnitStr, value, "m_UnitStr"); } }
        /// <summary>
        /// 系列名：用于支持输入修改界面显示，该属性只是作为备用属性
        /// </summary>
        public string m_SeriesName { get { return this._SeriesName; } set { this.UpdateProper(ref this._SeriesName, value, "m_SeriesName"); } }
        #endregion

    }
}
