using System;

namespace VRFProject.Piping.Enum
{
    /// <summary>
    /// Members have no explicit values, so each one's number is its position, starting at MainPipe
    /// = 0. For example, CombineKIT is 19 and BranchYCombinedKIT is 20. The type is marked
    /// Serializable, so stored data may hold these numbers. Add new members at the end, and never
    /// reorder or remove existing ones, or stored numbers will map to different kinds.
    /// BranchType.BranchYCombinedKIT is explicitly 11, unlike the DevType member of the same name,
    /// so don't cast between the two enums by number.
    /// </summary>
    [Serializable]
    public enum DevType
    {
        /// <summary>
        /// 主干管
        /// </summary>
        MainPipe,
        /// <summary>
        /// 室内机
        /// </summary>
        IDU,
        /// <summary>
        /// 室外机
        /// </summary>
        ODU,
        /// <summary>
        /// Y 型分支管
        /// </summary>
        BranchY,
        /// <summary>
        /// A 型分支管
        /// </summary>
        BranchA,
        /// <summary>
        /// 4 分支多歧管
        /// </summary>
        BranchT4,
        /// <summary>
        /// 8 分支多歧管
        /// </summary>
        BranchT8,
        /// <summary>
        /// Y 组合管
        /// </summary>
        BranchYCombined,
        /// <summary>
        /// 1 分支模式切换套件
        /// </summary>
        ModeCvert1,
        /// <summary>
        /// 2 分支模式切换套件
        /// </summary>
        ModeCvert2,
        /// <summary>
        /// 4 分支模式切换套件
        /// </summary>
        ModeCvert4,
        /// <summary>
        /// 8 分支模式切换套件
        /// </summary>
        ModeCvert8,
        /// <summary>
        /// 水箱
        /// </summary>
        WaterTank,
        /// <summary>
        /// 热机房
        /// </summary>
        HeatingRoom,
        /// <summary>
        /// 热水机组
        /// </summary>
        Generator,
        /// <summary>
        /// 适配器
        /// </summary>
        Translator,
        /// <summary>
        /// 主管至发热体的支管
        /// </summary>
        GeneratorBranch,
        /// <summary>
        /// 三通管
        /// </summary>
        SanTong,
        /// <summary>
        /// 未知部件
        /// </summary>
        XDev,
        /// <summary>
        /// 单元合并套件
        /// </summary>
        CombineKIT,
        /// <summary>
        /// Y分支管配套部件
        /// </summary>
        BranchYCombinedKIT,
        /// <summary>
        /// 热回收模块
        /// </summary>
        HRGenerator,
        /// <summary>
        /// 热回收水缓冲模块
        /// </summary>
        P_HRGenerator,
        /// <summary>
        /// P系列室内机配套
        /// </summary>
        P_KIT,
        /// <summary>
        /// 阀门标准件
        /// </summary>
        BlockValveStandard,
        /// <summary>
        /// 1 分支模式切换套件带阀门
        /// </summary>
        BlockValve1,
        /// <summary>
        /// 2 分支模式切换套件带阀门
        /// </summary>
        BlockValve2,
        /// <summary>
        /// 4 分支模式切换套件带阀门
        /// </summary>
        BlockValve4,
        /// <summary>
        /// 8 分支模式切换套件带阀门
        /// </summary>
        BlockValve8,
        /// <summary>
        /// AHU的配套模块
        /// </summary>
        AHUKIT
    }
}
