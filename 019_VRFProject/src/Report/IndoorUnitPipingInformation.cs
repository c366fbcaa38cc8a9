using System;
using VRFProject.IndoorUnit;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingComponent.Device;
using VRFCommon;

namespace VRFProject.Report
{
    /// <summary>
    /// Report row of pipe lengths and heights for one indoor unit; every value is set by the
    /// caller.
    /// </summary>
    [Serializable]
    /// <summary>
    /// 内机管长信息
    /// </summary>
    public class IndoorUnitPipingInformation
    {
        /// <summary>
        /// Identifies the indoor unit this row belongs to.
        /// </summary>
        public Guid IDU_Guid { get; set; }

        /// <summary>
        /// IDU名称
        /// </summary>
        public string m_Name { get; set; }

        /// <summary>
        /// IDU型号
        /// </summary>
        public string m_Model { get; set; }

        /// <summary>
        /// 从第一台室外机算实际长度
        /// </summary>
        public double m_ActLengthFromFirstODU { get; set; }

        /// <summary>
        /// 从第一台室外机算等效长度
        /// </summary>
        public double m_EqtLengthFromFirstODU { get; set; }

        /// <summary>
        /// 从第一个分歧开始算实际长度
        /// </summary>
        public double m_ActLengthFromFirstBranch { get; set; }

        /// <summary>
        /// 从第一个分歧开始算等效长度
        /// </summary>
        public double m_EqtLengthFromFirstBranch { get; set; }

        /// <summary>
        /// 从最近的分歧开始算实际长度
        /// </summary>
        public double m_ActLengthFromNearestBranch { get; set; }

        /// <summary>
        /// 从最近的分歧开始算等效长度
        /// </summary>
        public double m_EqtLengthFromNearestBranch { get; set; }

        /// <summary>
        /// 室内机空间与ODU的高度关系
        /// </summary>
        public string m_LowerThanODU { get; set; }

        /// <summary>
        /// 室内机空间与上一个分歧下的空间的高度关系
        /// </summary>
        public string m_UpperThanODU { get; set; }

        public IndoorUnitPipingInformation()
        {
        }
    }
}
