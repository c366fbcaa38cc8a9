using System;
using VRFCommon.Units;

namespace VRFModel.Piping.PipeDevice
{
    /// <summary>
    /// 分歧尖
    /// </summary>
    [Serializable]
    public class PipingBranch
    {
        /// <summary>
        /// This flag has no doc comment, and nothing here gives it a meaning.
        /// </summary>
        public bool m_IsU { get; set; }
        /// <summary>
        /// 分歧器型号
        /// </summary>
        public string m_BranchModel { get; set; }
        /// <summary>
        /// 分歧器客户型号
        /// </summary>
        public string m_BranchModelCustomer { get; set; }
        /// <summary>
        /// 容量max
        /// </summary>
        public Energy m_CapaMax { get; set; }
        /// <summary>
        /// 容量min
        /// </summary>
        public Energy m_CapaMin { get; set; }
        /// <summary>
        /// 类型
        /// </summary>
        public int m_Type { get; set; }
        /// <summary>
        /// 分割管数
        /// </summary>
        public int m_SplitCount { get; set; }
        /// <summary>
        /// 连接主机组合
        /// </summary>
        public string m_OdusModels { get; set; }
        /// <summary>
        /// 分歧平均长度
        /// </summary>
        public int BranchAverageLength { get; set; }
        /// <summary>
        /// 分歧平均宽度
        /// </summary>
        public int BranchAverageWidth { get; set; }

        /// <summary>
        /// Free-form description text.
        /// </summary>
        public string m_describe { get; set; }
    }
}
