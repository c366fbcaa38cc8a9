using VALVAFENServer;
using VRFModel.Enum;
using VRFProject.Piping;
using VRFProject.Report;
using System;
using System.Collections.Generic;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    /// <summary>
    /// Pipe report data for the main piping figure. Lengths and heights are kept as formatted
    /// strings for display, not as numbers.
    /// </summary>
    [Serializable]
    public class Piping : Pipings
    {
        /// <summary>
        /// 室内机与分歧管之间尺寸字符串
        /// </summary>
        public string m_OdusIdusLower;

        #region 为了Excle报表的检测运行专业系数有的属性
        /// <summary>
        /// 设计总管长
        /// </summary>
        public string m_TotalPipeLength { get; set; }
        /// <summary>
        /// 室外机最远端至室内机实际管长
        /// </summary>
        public string m_OudsIdusActualLength { get; set; }
        /// <summary>
        /// 室外机最远端至室内机等效管长
        /// </summary>
        public string m_OudsIdusEquivalentLength { get; set; }
        /// <summary>
        /// 室内机实际管长
        /// </summary>
        public string m_IdusPipeLength { get; set; }
        /// <summary>
        /// 第一分歧管至最远端室内机配管长
        /// </summary>
        public string m_FirstBranchIdusPipeLength { get; set; }
        /// <summary>
        /// 室外机在室内机的上侧
        /// </summary>
        public string m_OdusIdusUpper { get; set; }
        /// <summary>
        /// 室内机高低差
        /// </summary>
        public string m_IdusGap { get; set; }
        /// <summary>
        /// 主管道长(热泵无显示)
        /// </summary>
        public string m_MainPipeLength { get; set; }
        /// <summary>
        /// 各分歧管后分配室内机总管长(热泵无显示)
        /// </summary>
        public string m_IdusBranchPipeLength { get; set; }
        /// <summary>
        /// 室外单元和回路切换单元之间的配管长(热回收无显示)
        /// </summary>
        public string m_G_ODUPipeLength { get; set; }
        /// <summary>
        /// 回路切换单元或水箱到分歧管一之间的配管长(热回收无显示)
        /// </summary>
        public string m_G_ModeCvertPipeLength { get; set; }
        /// <summary>
        /// 回路切换单元或水箱-第一分歧管间配管长(热回收无显示)
        /// </summary>
        public string m_G_FirstBranchPipeLength { get; set; }
        /// <summary>
        /// 水箱和回路切换单元之间配管长(热回收显示)
        /// </summary>
        public string m_G_WaterTankPipeLength { get; set; }
        /// <summary>
        /// 室外机与回路切换单元的高低差(热回收显示)
        /// </summary>
        public string m_G_ODUMaxFall { get; set; }
        /// <summary>
        /// 水箱与回路切换单元的高低差(热回收显示)
        /// </summary>
        public string m_G_WaterTankMaxFall { get; set; }
        /// <summary>
        /// 回路切换单元至室内机之间的配管长(热回收无显示)
        /// </summary>
        public string m_ModeCvertCombineToIDUPipeLength { get; set; }
        #endregion

        /// <summary>
        /// 管道总长度
        /// </summary>
        public string m_TotalLenth { get; set; }
        /// <summary>
        /// 冷管实际长度
        /// </summary>
        public string m_MaxOdusToidusT { get; set; }
        /// <summary>
        /// 热管实际长度
        /// </summary>
        public string m_MaxOdusToidusF { get; set; }
        /// <summary>
        /// 冷管等效管长
        /// </summary>
        public string m_MaxLenthM { get; set; }
        /// <summary>
        /// 热管等效管长
        /// </summary>
        public string m_MaxLenthH { get; set; }
        /// <summary>
        /// 室外机与室内机之间高度
        /// </summary>
        public string m_MaxFallHeightUp { get; set; }
        /// <summary>
        /// 室内机与室外机之间高度
        /// </summary>
        public string m_MaxFallHeightDown { get; set; }
        /// <summary>
        /// 室外机与室内机之间高度差
        /// </summary>
        public string m_IdusFallHeight { get; set; }
        /// <summary>
        /// 第一分歧管到最尾端室内机配管长
        /// </summary>
        public string m_FirstBranchLength { get; set; }
        /// <summary>
        /// IDAC到分歧管之间最大配管长
        /// </summary>
        public string m_DMaxLengthBetweenIdacAndBranch { get; set; }
        /// <summary>
        /// 室外单元和回路切换单元之间的配管长(热回收显示)
        /// </summary>
        public string m_G_ODU { get; set; }
        /// <summary>
        /// 回路切换单元或水箱到分歧管一之间的配管长(热回收显示)
        /// </summary>
        public string m_G_ModeCvert { get; set; }
        /// <summary>
        /// 回路切换单元或水箱-第一分歧管间配管长(热回收显示)
        /// </summary>
        public string m_G_FirstBranch { get; set; }
        /// <summary>
        /// 回路切换单元和水箱之间的配管长(热回收无显示)
        /// </summary>
        public string m_G_WaterTank { get; set; }
        /// <summary>
        /// 室外机与回路切换单元的高低差(热回收无显示)
        /// </summary>
        public string m_G_ODUFall { get; set; }
        /// <summary>
        /// 水箱与回路切换单元的高低差(热回收无显示)
        /// </summary>
        public string m_G_WaterTankFall { get; set; }
        /// <summary>
        /// 回路切换单元至室内机之间的配管长(热回收显示)
        /// </summary>
        public string m_ModeCvertCombineToIDU { get; set; }
    }
    /// <summary>
    /// 图例出力项目2：配管图
    /// </summary>
    [Serializable]
    public class Piping2 : Pipings
    {
        /// <summary>
        /// 系统图中室内机间连接长度，包括分歧管的每一处的距离，以空格隔开
        /// </summary>
        public string m_ITlengthStr { get; set; }
        #region 为了Excle报表的检测运行专业系数有的属性
        /// <summary>
        /// 室外机最远端至室内机实际管长
        /// </summary>
        public string m_OudsIdusActualLength { get; set; }
        /// <summary>
        /// 室外机最远端至室内机等效管长
        /// </summary>
        public string m_OudsIdusEquivalentLength { get; set; }
        #endregion
        /// <summary>
        /// 配管系统区域中：翻译器到最远端室外机的 长度
        /// </summary>
        public string m_LenOdusTranslator { get; set; }
        /// <summary>
        /// 配管系统区域中：翻译器到最远端室外机的高低差
        /// </summary>
        public string m_FallHeiOdusTranslator { get; set; }

        /// <summary>
        /// 配管系统区域中：翻译器到水箱的长度【回收】
        /// </summary>
        public string m_LenTranslatorWaterTank { get; set; }
        /// <summary>
        /// 配管系统区域中：翻译器到水箱的高度差【回收】
        /// </summary>
        public string m_FallHeiTranslatorWaterTank { get; set; }
        /// <summary>
        /// 第一分歧管至最远端室内机配管长
        /// </summary>
        public string m_FirtBrachLastIdus { get; set; }
        /// <summary>
        /// 室外机在室内机的上侧
        /// </summary>
        public string m_FallHeiUpIdusOdus { get; set; }
        /// <summary>
        /// 室外机在室内机的下侧
        /// </summary>
        public string m_FallHeiDownIdusOdus { get; set; }
        /// <summary>
        /// 室内机之间连接最大高度
        /// </summary>
        public string m_FallHeiUpIdusIdus { get; set; }

        /// <summary>
        /// 设计总长
        /// </summary>
        public string m_TotalLenth { get; set; }

        /// <summary>
        /// 最远端室外机到最远端室内机等效管长----制冷
        /// </summary>
        public string m_MaxOdusToidusT { get; set; }
        /// <summary>
        /// 最远端室外机到最远端室内机等效管长----制热
        /// </summary>
        public string m_MaxOdusToidusF { get; set; }
        /// <summary>
        /// IDAC到第一个分歧管的距离
        /// </summary>
        public string m_DFirstLength { get; set; }

        /// <summary>
        /// 室外机到翻译器或水箱的高低差
        /// </summary>
        public string m_FallHOdusToTranOrGen { get; set; }
        /// <summary>
        /// 翻译器到水箱的长度
        /// </summary>
        public string m_WaterTankLength { get; set; }
        /// <summary>
        /// 翻译器或回收热水机到水箱的高低差
        /// </summary>
        public string m_FallHTranOrGenToWtank { get; set; }
        /// <summary>
        /// 室外机到最近索引机的配管长度（非热回收）
        /// </summary>
        public string m_LenFmFirstBrchToIdus { get; set; }
        /// <summary>
        /// 室外机与室内机之间高度
        /// </summary>
        public string m_MaxFallHeightUp { get; set; }
        /// <summary>
        /// 室内机与室外机之间高度
        /// </summary>
        public string m_MaxFallHeightDown { get; set; }
        /// <summary>
        /// 室外机与室内机之间高度差
        /// </summary>
        public string m_IdusFallHeight { get; set; }
    }

    /// <summary>
    /// 图例出力项目3：回收配管图(HR ONLY)0~500HP
    /// </summary>
    [Serializable]
    public class Piping3 : Pipings
    { 
        /// <summary>
        /// 系统图中室内机间连接长度，包括分歧管的每一处的距离，以空格隔开
        /// </summary>
        public string m_ITlengthStr { get; set; }
        /// <summary>
        /// 室外机最远端至室内机实际管长
        /// </summary>
        public string m_OudsIdusActualLength { get; set; }
        /// <summary>
        /// 室外机最远端至室内机等效管长
        /// </summary>
        public string m_OudsIdusEquivalentLength { get; set; }
        /// <summary>
        /// 第一分歧管至最远端室内机配管长
        /// </summary>
        public string m_FirtBrachLastIdus { get; set; }
        /// <summary>
        /// 室外机在室内机的上侧
        /// </summary>
        public string m_FallHeiUpIdusOdus { get; set; }
        /// <summary>
        /// 室外机在室内机的下侧
        /// </summary>
        public string m_FallHeiDownIdusOdus { get; set; }
        /// <summary>
        /// 室内机之间连接最大高度
        /// </summary>
        public string m_FallHeiUpIdusIdus { get; set; }
        /// <summary>
        /// 室外机到回收热水机的高低差
        /// </summary>
        public string m_FallHeiOdusGenerator { get; set; }
        /// <summary>
        /// 回收热水机到水箱的高度差
        /// </summary>
        public string m_FallHeiGeneratorWaterTank { get; set; }
        /// <summary>
        /// 室外机到回收热水机的长度
        /// </summary>
        public string m_LenOdusGenerator { get; set; }
        /// <summary>
        /// 回收热水机到水箱的长度
        /// </summary>
        public string m_LenGeneratorWaterTank { get; set; }
        /// <summary>
        /// 回收热水机连接第一个分歧管的长度
        /// </summary>
        public string m_LenFistBrchGenerator { get; set; }
        /// <summary>
        /// 设计总长
        /// </summary>
        public string m_TotalLenth { get; set; }

        /// <summary>
        /// 最远端室外机到最远端室内机等效管长----制冷
        /// </summary>
        public string m_MaxOdusToidusT { get; set; }
        /// <summary>
        /// 最远端室外机到最远端室内机等效管长----制热
        /// </summary>
        public string m_MaxOdusToidusF { get; set; }
        /// <summary>
        /// 室外机到最近索引机的配管长度（非热回收）
        /// </summary>
        public string m_LenFmFirstBrchToIdus { get; set; }
        /// <summary>
        /// 室外机与室内机之间高度
        /// </summary>
        public string m_MaxFallHeightUp { get; set; }
        /// <summary>
        /// 室内机与室外机之间高度
        /// </summary>
        public string m_MaxFallHeightDown { get; set; }
        /// <summary>
        /// 室外机与室内机之间高度差
        /// </summary>
        public string m_IdusFallHeight { get; set; }

        /// <summary>
        /// 氟管回收热水机到水箱的高度差
        /// </summary>
        public string m_FallHOdusToTranOrGen { get; set; }
        /// <summary>
        /// 氟管回收热水机连接水箱的长度
        /// </summary>
        public string m_FallHTranOrGenToWtank { get; set; }
        /// <summary>
        /// 室外机到回收热水机的长度
        /// </summary>
        public string m_LenFmOdusToGenor { get; set; }
        /// <summary>
        /// (热回收系统才显示水箱)水箱和第一分歧管之间的长度
        /// </summary>
        public string m_WaterTankLength { get; set; }
        /// <summary>
        /// 热回收热水机连接第一个分歧管的长度
        /// </summary>
        public string m_LenFrmGatorToFstBrnch { get; set; }
    }

    /// <summary>
    /// 图例出力项目4：纯热回收配管图
    /// </summary>
    [Serializable]
    public class Piping4 : Pipings
    { 
        /// <summary>
        /// 系统图中室内机间连接长度，包括分歧管的每一处的距离，以空格隔开
        /// </summary>
        public string m_ITlengthStr { get; set; }
        /// <summary>
        /// 室外机最远端至室内机实际管长
        /// </summary>
        public string m_OudsIdusActualLength { get; set; }
        /// <summary>
        /// 室外机最远端至室内机等效管长
        /// </summary>
        public string m_OudsIdusEquivalentLength { get; set; }
        /// <summary>
        /// 距离最远端室内机最近的那个室内机的长度
        /// </summary>
        public string m_LenFarIdusCloseIdus { get; set; }
        /// <summary>
        /// 第一分歧管至最远端室内机配管长
        /// </summary>
        public string m_LenFirtBrachLastIdus { get; set; }
        /// <summary>
        /// 室外机在室内机的上侧
        /// </summary>
        public string m_FallHeiUpIdusOdus { get; set; }
        /// <summary>
        /// 室外机在室内机的下侧
        /// </summary>
        public string m_FallHeiDownIdusOdus { get; set; }
        /// <summary>
        /// 室外机到回收热水机的高低差
        /// </summary>
        public string m_FallHeiOdusGenerator { get; set; }
        /// <summary>
        /// 回收热水机之间连接最大高度
        /// </summary>
        public string m_FallHeiUpIdusIdus { get; set; }
        /// <summary>
        /// 第一根主管的长度(末端机主管除外)
        /// </summary>
        public string m_LenFirst { get; set; }
        /// <summary>
        /// 最近一个分歧管到室内机的长度
        /// </summary>
        public string m_LenIdusCloseBranch { get; set; }
        /// <summary>
        /// 室外机到回收热水机的长度
        /// </summary>
        public string m_LenRefrigtOdusGenerator { get; set; }
        /// <summary>
        /// 回收热水机之间对应各管路总和长度
        /// </summary>
        public string m_AllGeneratorPipeLength { get; set; }
        /// <summary>
        /// (热回收系统才显示水箱)水箱和第一分歧管之间的长度
        /// </summary>
        public string m_LenGeneratorWaterTank { get; set; }
        /// <summary>
        /// 设计管路总长
        /// </summary>
        public string m_TotalLenth { get; set; }

        /// <summary>
        /// 最远端室外机到最远端室内机等效管长----制冷
        /// </summary>
        public string m_MaxOdusToidusT { get; set; }
        /// <summary>
        /// 最远端室外机到最远端室内机等效管长----制热
        /// </summary>
        public string m_MaxOdusToidusF { get; set; }
        /// <summary>
        /// 分歧管到最近一个IDU的长度
        /// </summary>
        public string m_IdusLengthGap { get; set; }
        /// <summary>
        /// 室外机到最近一个分歧管的配管长度（非热回收）
        /// </summary>
        public string m_LenFmFirstBrchToIdus { get; set; }
        /// <summary>
        /// 室外机与室内机之间高度
        /// </summary>
        public string m_MaxFallHeightUp { get; set; }
        /// <summary>
        /// 室内机与室外机之间高度
        /// </summary>
        public string m_MaxFallHeightDown { get; set; }
        /// <summary>
        /// 氟管回收热水机到水箱的高度差
        /// </summary>
        public string m_FallHOdusToTranOrGen { get; set; }
        /// <summary>
        /// 室外机与室内机之间高度差
        /// </summary>
        public string m_IdusFallHeight { get; set; }
        /// <summary>
        /// IDAC到分歧管的长度（末端机IDAC的主管除外）
        /// </summary>
        public string m_DFirstLength { get; set; }
        /// <summary>
        /// IDAC到分歧管之间最大配管长
        /// </summary>
        public string m_DMaxLengthBetweenIdacAndBranch { get; set; }
        /// <summary>
        /// 最远端室外机氟管管长+最大的一台热泵热水机热水管长的长度
        /// </summary>
        public string m_MaxRefrigtOdusToGenHWat { get; set; }
        /// <summary>
        /// 热泵热水机管路组之间的所有管路总长
        /// </summary>
        public string m_AllGeneratorLen { get; set; }
        /// <summary>
        /// 热泵热水机和水箱间的的长度
        /// </summary>
        public string m_WaterTankLength { get; set; }
    }

    /// <summary>
    /// 报表配管图
    /// </summary>
    public class Pipings
    {
        /// <summary>
        /// 是否勾选整体系统计算
        /// </summary>
        public bool IsCheck { get; set; }

        /// <summary>
        /// 配管系统类型
        /// </summary>
        public PipingSysType m_PipeSysType { get; set; }
        /// <summary>
        /// 配管类型
        /// </summary>
        public Pipetype m_PipeType { get; set; }

        /// <summary>
        /// 制冷模式下的最远端室内机至IDAC间配管的距离列表
        /// </summary>
        public List<IndoorUnitPipingInformation> m_IndoorUnitPipingInformation { get; set; }
        /// <summary>
        /// 添加生成的配管系统元素以备计算修改参数，从而更新系统图以及明细表输出时用到
        /// </summary>
        public List<VRFProject.Piping.PipingComponent.VariablePipe> m_VariablePipe { get; set; }

        /// <summary>
        /// 配管计算的结果保存在系统元素属性中
        /// </summary>
        public List<SysPiping> m_SysPiping = new List<SysPiping>();

        /// <summary>
        /// 配管部分内容
        /// </summary>
        public List<Pipes> m_Pipes = new List<Pipes>();
        /// <summary>
        /// 配管系统图的字符串
        /// </summary>
        public string m_PipeDiagramFilePath
        {
            get;
            set;
        }

    }
}
