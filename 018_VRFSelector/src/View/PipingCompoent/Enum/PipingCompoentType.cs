using System;

namespace VRFSelector.View.PipingCompoent.Enum
{
    /// <summary>
    /// 配管组件的类型
    /// </summary>
    [Serializable]
    public enum PipingCompoentType
    {
        /// <summary>
        /// IDU类型的配管组件
        /// </summary>
        IDU,
        /// <summary>
        /// 分歧管Y类型的配管组件
        /// </summary>
        BranchY,
        /// <summary>
        /// T四通类型的配管组件
        /// </summary>
        BranchT4,
        /// <summary>
        /// T八通类型的配管组件
        /// </summary>
        BranchT8,
        /// <summary>
        /// 组合分歧管类型的配管组件
        /// </summary>
        BranchCombined,
        /// <summary>
        /// 连接管类型的配管组件
        /// </summary>
        XDev,
        /// <summary>
        /// ODU类型的配管组件
        /// </summary>
        ODU,
        /// <summary>
        /// BranchY_Odr类型的配管组件
        /// </summary>
        BranchY_Odr,

        /// <summary>
        /// 一拖一能量转换器
        /// </summary>
        ModeCvert1,

        /// <summary>
        /// 一拖二能量转换器
        /// </summary>
        ModeCvert2,

        /// <summary>
        /// 一拖四能量转换器
        /// </summary>
        ModeCvert4,

        /// <summary>
        /// 一拖八能量转换器
        /// </summary>
        ModeCvert8,
        /// <summary>
        /// 制冷剂切换装置ER1 型冷却模式
        /// </summary>
        Generator,        
        /// <summary>
        /// 制冷剂切换装置ER2 型热回收模式
        /// </summary>
        HRGenerator,
        /// <summary>
        /// 制冷延长器
        /// </summary>
        Translator,
        /// <summary>
        /// Members have implicit sequential values, so FloorHeating is 15 and AHUKIT is 21. Since
        /// the type is Serializable, adding a member anywhere but the end renumbers every member
        /// after it.
        /// </summary>
        FloorHeating,
        GeneratorBranch,
        SanTong,
        WaterTank,
        /// <summary>
        /// 风管机末端机组联络管
        /// </summary>
        CombineKIT,
        /// <summary>
        /// Y型组合分歧管
        /// </summary>
        BranchYCombineKIT,
        /// <summary>
        /// 风管机末端组合
        /// </summary>
        AHUKIT
    }


}
