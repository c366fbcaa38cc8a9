using System;
using VRFCommon;
using VRFModel.Common;
using VRFModel.Enum;
using VRFCommon.Units;

namespace VRFModel.BMS
{
    /// <summary>
    /// 集中控制器
    /// </summary>
    [Serializable]
    public class CentralizedController : BaseModel
    {
        /// <summary>
        /// Only the two ports raise change notification through UpdateProper. The other properties
        /// are auto-properties and notify nothing when they change.
        /// </summary>
        private string port_1;
        private string port_2;
        
        /// <summary>
        /// 语言 ID
        /// </summary>
        public string m_LangKey { get; set; }
        /// <summary>
        /// 图片名称
        /// </summary>
        public string m_PicName { get; set; }
        /// <summary>
        /// 机组型号
        /// </summary>
        public string m_strModel { get; set; }
        /// <summary>
        /// 客户侧型号
        /// </summary>
        public string m_strModelCustomer { get; set; }

        /// <summary>
        /// 厚度
        /// </summary>
        public VRFCommon.Units.Length m_douThinckness { get; set; }
        /// <summary>
        /// 宽度
        /// </summary>
        public VRFCommon.Units.Length m_Width { get; set; }
        /// <summary>
        /// 高度
        /// </summary>
        public VRFCommon.Units.Length m_Hight { get; set; }
        /// <summary>
        /// 液晶屏尺寸
        /// </summary>
        public VRFCommon.Units.Length m_LCDSize { get; set; }
        /// <summary>
        /// 最大连接互联单元数量
        /// </summary>
        public int m_MaxIDUCount { get; set; }
        /// <summary>
        /// 最大连接户外机数量
        /// </summary>
        public int m_MaxODUCount { get; set; }
        /// <summary>
        /// 简介
        /// </summary>
        public string m_strIntroduction { get; set; }
        /// <summary>
        /// 价格
        /// </summary>
        public double m_Price { get; set; }
        /// <summary>
        /// 类型 接线还是网线
        /// </summary>
        public CentralizedControllerType Type { get; set; }

        /// <summary>
        /// 工程选型版本
        /// </summary>
        public SelectorType m_SelectorType { get; set; }

        /// <summary>
        /// Setting the same value again goes through UpdateProper like any other assignment.
        /// </summary>
        public string Port_1
        {
            get { return port_1; }
            set { UpdateProper(ref port_1, value, "Port_1"); }
        }

        public string Port_2
        {
            get { return port_2; }
            set { UpdateProper(ref port_2, value, "Port_2"); }
        }

        /// <summary>
        /// 是否是VRF机型
        /// </summary>
        public bool IsVRF { get; set; }
        /// <summary>
        /// 是否为U型匹配机型
        /// </summary>
        public bool IsUMatch { get; set; }

        /// <summary>
        /// This flag and IsVRF and IsUMatch are plain auto-properties with no change notification.
        /// </summary>
        public bool IsRoofTop { get; set; }
    }
}
