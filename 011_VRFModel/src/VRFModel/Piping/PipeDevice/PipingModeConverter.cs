/*
 * Describes a mode converter: its model names, split count, electric and inverter data, and the
 * outdoor unit model it suits. It also holds limits on the indoor units and generators it can
 * connect, per branch and in total. Copy builds a new instance and carries over every property.
 */
using System;
using VRFCommon.Units;
using VRFModel.Common;

namespace VRFModel.Piping.PipeDevice
{
    /// <summary>
    /// 模式转换器
    /// </summary>
    [Serializable]
    public class PipingModeConverter
    {
        /// <summary>
        ///模式控制器
        /// </summary>
        public string m_ModeCvertModel { get; set; }
        /// <summary>
        ///模式控制器客户型号
        /// </summary>
        public string m_ModeCvertModelCustomer { get; set; }

        /// <summary>
        /// 分割管数
        /// </summary>
        public int m_SplitCount { get; set; }

        /// <summary>
        /// 电力属性1
        /// </summary>
        public ElectricSource m_ElectricSource1 { get; set; }
        /// <summary>
        /// 电力属性2
        /// </summary>
        public ElectricSource m_ElectricSource2 { get; set; }
        /// <summary>
        /// 逆变器
        /// </summary>
        public DeviceElectric m_DeviceElectric { get; set; }

        /// <summary>
        /// 适用室外机型式
        /// </summary>
        public string m_ODUModel { get; set; }

        /// <summary>
        /// 最大连接IDU总台数
        /// </summary>
        public int m_MaxTotalIDUCount { get; set; }
        /// <summary>
        /// Per-branch limits on indoor unit count and capacity; m_MaxTotalIDUCount and
        /// m_MaxTotalIDUCapa cap the whole converter.
        /// </summary>
        public int m_MaxIDUCountOfBranch { get; set; }
        public Energy m_MaxIDUCapaOfBranch { get; set; }
        public Energy m_MaxTotalIDUCapa { get; set; }
        public int m_MininumBranchUsed { get; set; }
        public string m_Describe { get; set; }

        /// <summary>
        /// Generator limits follow the same per-branch and total pattern as the indoor unit limits
        /// above.
        /// </summary>
        public Energy m_MaxGeneratorCapaOfBranch { get; set; }
        public int m_MaxGeneratorCount { get; set; }
        public Energy m_MaxTotalGeneratorCapa { get; set; }

        /// <summary>
        /// Ints and strings are assigned directly. The two ElectricSource values, m_DeviceElectric
        /// and the four Energy limits go through their own Copy methods, so all seven must be
        /// non-null or the call throws a NullReferenceException.
        /// </summary>
        public PipingModeConverter Copy()
        {
            PipingModeConverter DeepCopy = new PipingModeConverter();
            DeepCopy.m_ModeCvertModel = this.m_ModeCvertModel;
            DeepCopy.m_ModeCvertModelCustomer = this.m_ModeCvertModelCustomer;
            DeepCopy.m_SplitCount = this.m_SplitCount;
            DeepCopy.m_ElectricSource1 = this.m_ElectricSource1.Copy();
            DeepCopy.m_ElectricSource2 = this.m_ElectricSource2.Copy();
            DeepCopy.m_DeviceElectric = this.m_DeviceElectric.Copy();

            DeepCopy.m_ODUModel = this.m_ODUModel;
            DeepCopy.m_MaxTotalIDUCount = this.m_MaxTotalIDUCount;
            DeepCopy.m_MaxIDUCountOfBranch = this.m_MaxIDUCountOfBranch;
            DeepCopy.m_MaxIDUCapaOfBranch = this.m_MaxIDUCapaOfBranch.Copy();
            DeepCopy.m_MaxTotalIDUCapa = this.m_MaxTotalIDUCapa.Copy();
            DeepCopy.m_MininumBranchUsed = this.m_MininumBranchUsed;
            DeepCopy.m_Describe = this.m_Describe;

            DeepCopy.m_MaxGeneratorCapaOfBranch = this.m_MaxGeneratorCapaOfBranch.Copy();
            DeepCopy.m_MaxGeneratorCount = this.m_MaxGeneratorCount;
            DeepCopy.m_MaxTotalGeneratorCapa = this.m_MaxTotalGeneratorCapa.Copy();
            return DeepCopy;
        }
    }
}
