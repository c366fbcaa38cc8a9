using System;
using VRFCommon;
using VRFModel.Common;
using VRFModel.Enum;
using VRFCommon.Units;

namespace VRFModel.BMS
{
    /// <summary>
    /// 安全报警
    /// </summary>
    [Serializable]
    public class SafetyAlarms 
    {
        /// <summary>
        /// 唯一标识
        /// </summary>
        public Guid m_GuidSelf { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string m_Name { get; set; }
        /// <summary>
        /// 排序ID
        /// </summary>
        public int m_ID { get; set; }
        /// <summary>
        /// 机组型号
        /// </summary>
        public string m_Model { get; set; }
        /// <summary>
        /// 客户侧型号
        /// </summary>
        public string m_ModelCustomer { get; set; }
        /// <summary>
        /// 是否标装传感器
        /// </summary>
        public bool m_IsStandardSensors { get; set; }
        /// <summary>
        /// 配置表图片路径
        /// </summary>
        public string m_Image { get; set; }
        /// <summary>
        /// 配置表外形尺寸
        /// </summary>
        public string m_Size { get; set; }
        /// <summary>
        /// 配置表工作电源
        /// </summary>
        public string m_Voltage { get; set; }
        /// <summary>
        /// 工作频率
        /// </summary>
        public string m_Frequence { get; set; }
        /// <summary>
        /// 单机质量
        /// </summary>
        public string m_NetWeight { get; set; }
        /// <summary>
        /// 装箱质量
        /// </summary>
        public string m_CrossWeight { get; set; }
        /// <summary>
        /// 机组接线图产品型号
        /// </summary>
        public string m_LineModel { get; set; }

        /// <summary>
        /// 拷贝对象
        /// </summary>
        /// <returns></returns>
        public SafetyAlarms Copy()
        {
            // The copy gets a new guid, so it never shares its identity with the source. All
            // copied members are strings, ints or bools, so no mutable object is shared between
            // the two.
            SafetyAlarms safety = new SafetyAlarms();
            // m_GuidSelf is the unique identifier, which is why it is regenerated here instead of
            // being copied.
            safety.m_GuidSelf = Guid.NewGuid();
            // m_ID is copied unchanged, so the copy keeps the source's sort position.
            safety.m_ID = m_ID;
            safety.m_Name = m_Name;
            safety.m_Model = m_Model;
            safety.m_ModelCustomer = m_ModelCustomer;
            safety.m_IsStandardSensors = m_IsStandardSensors;
            safety.m_Image = m_Image;
            safety.m_Size = m_Size;
            safety.m_Voltage = m_Voltage;
            safety.m_Frequence = m_Frequence;
            safety.m_NetWeight = m_NetWeight;
            safety.m_CrossWeight = m_CrossWeight;
            safety.m_LineModel = m_LineModel;
            return safety;
        }
    }
}
