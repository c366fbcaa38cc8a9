using System;
using VRFCommon.Units;

namespace VRFModel.Piping.PipeDevice
{
    /// <summary>
    /// 可变管径
    /// </summary>
    [Serializable]
    public class VariablePipeDiameter
    {
        /// <summary>
        /// 可变管径组合型号
        /// </summary>
        public string m_Model { get; set; }
        /// <summary>
        /// 客户型号
        /// </summary>
        public string m_ModelCustomer { get; set; }

        /// <summary>
        /// 支管侧尺寸
        /// </summary>
        public PipeDimension BranchSide { get; set; }
        /// <summary>
        /// 配管侧尺寸
        /// </summary>
        public PipeDimension PipeSide { get; set; }
        /// <summary>
        /// 组合外径尺寸
        /// </summary>
        public VarPipeDimension OutsideDiameter { get; set; }
        /// <summary>
        /// 内径
        /// </summary>
        public VarPipeDimension InsideDiameter { get; set; }

        /// <summary>
        /// Free-form description text.
        /// </summary>
        public string m_Describe { get; set; }
    }
}
