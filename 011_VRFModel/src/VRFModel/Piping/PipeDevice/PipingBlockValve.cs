/*
 * Describes a block valve: its model and customer model, valve type, split count, language key and
 * two electric source records, with a Copy method that builds a separate instance.
 */
using System;
using VRFModel.Common;
using VRFModel.Enum;

namespace VRFModel.Piping.PipeDevice
{
    /// <summary>
    /// 管道附件（开闭阀）
    /// </summary>
    [Serializable]
    public class PipingBlockValve
    {
        /// <summary>
        /// Id
        /// </summary>
        public int m_ID;
        /// <summary>
        /// 开闭阀型号
        /// </summary>
        public string m_BlockValveModel { get; set; }
        /// <summary>
        /// 开闭阀客户型号
        /// </summary>
        public string m_BlockValveModelCustomer { get; set; }
        /// <summary>
        /// 开闭阀类型
        /// </summary>
        public BlockValveType m_BlockValveType { get; set; }
        /// <summary>
        /// 分割管数
        /// </summary>
        public int m_SplitCount { get; set; }
        /// <summary>
        /// 显示语言Key
        /// </summary>
        public string m_LangKey { get; set; }
        /// <summary>
        /// 电力属性1
        /// </summary>
        public ElectricSource m_ElectricSource1 { get; set; }
        /// <summary>
        /// 电力属性2
        /// </summary>
        public ElectricSource m_ElectricSource2 { get; set; }

        /// <summary>
        /// The new object gets the same m_ID. Strings, the enum and the ints are assigned directly,
        /// and each ElectricSource is duplicated through its own Copy. Both m_ElectricSource1 and
        /// m_ElectricSource2 must therefore be non-null before Copy is called, or it throws a
        /// NullReferenceException.
        /// </summary>
        public PipingBlockValve Copy()
        {
            PipingBlockValve DeepCopy = new PipingBlockValve();
            DeepCopy.m_ID = m_ID;
            DeepCopy.m_BlockValveModel = m_BlockValveModel;
            DeepCopy.m_BlockValveModelCustomer = m_BlockValveModelCustomer;
            DeepCopy.m_BlockValveType = m_BlockValveType;
            DeepCopy.m_SplitCount = m_SplitCount;
            DeepCopy.m_LangKey = m_LangKey;
            DeepCopy.m_ElectricSource1 = m_ElectricSource1.Copy();
            DeepCopy.m_ElectricSource2 = m_ElectricSource2.Copy();

            return DeepCopy;
        }
    }
}
