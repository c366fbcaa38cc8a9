using System;
using System.Windows;

namespace VRFProject.Piping.Enum
{
    /// <summary>
    /// 分支类型
    /// </summary>
    [Serializable]
    public enum BranchType
    {
        /// <summary>
        /// 双系统室内分支
        /// </summary>
        HP_Indoor_Branch = 0,
        /// <summary>
        /// 双系统室外分支
        /// </summary>
        HP_Outdoor_Branch = 2,
        /// <summary>
        /// 热回收革新分支
        /// </summary>
        HR_Upstream_Branch = 1,
        /// <summary>
        /// 双系统室外分支
        /// </summary>
        HR_Outdoor_Branch = 3, 
        /// <summary>
        /// 热回收向下分支
        /// </summary>
        HR_Downstream_Branch = 6,
        /// <summary>
        /// T型合流分支
        /// </summary>
        T_Branch = 5,
        /// <summary>
        /// 热水机组下游第1级分支
        /// </summary>
        HW_FirstBranch = 7,
        /// <summary>
        /// 热水机组至室外机的分支
        /// </summary>
        HW_Generator_Branch = 9,
        /// <summary>
        /// 室内机间分支
        /// </summary>
        HW_Indoor_Branch = 10,
        /// <summary>
        /// Y分支管配套部件
        /// </summary>
        BranchYCombinedKIT = 11
    }
}
