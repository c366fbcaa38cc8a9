using System;
using System .Collections .Generic;
using System .Linq;
using System .Text;

namespace VRFModel .Enum
{
    /// <summary>
    /// 校验规则类型
    /// </summary>
    public enum PipingCheckType
    {
        /// <summary>
        /// HP - 模式A : R/L ALL
        /// </summary>
        HP_A=1,

        /// <summary>
        /// HP - 模式B : R/L ALL
        /// </summary>
        HP_B=2,

        /// <summary>
        /// HP - 模式C : R/L ALL
        /// </summary>
        HP_C=3,
        
        /// <summary>
        /// HP - 模式2 : R/L ALL
        /// </summary>
        HP_C_1 =4,

        /// <summary>
        /// HP - 模式A : R/L ALL
        /// </summary>
        HP_A6 =5,
        
        /// <summary>
        /// HP - 模式1 : R/L ALL
        /// </summary>
        HP_F =6,
        
        /// <summary>
        /// HR - 模式2 : R/L ALL
        /// </summary>
        HP_G=7,
        
        /// <summary>
        /// HR - 模式2 : R/L ALL
        /// </summary>
        HP_H=8,
        
        /// <summary>
        /// HR - 模式2 : R/L ALL
        /// </summary>
        HP_I=9,
        
        /// <summary>
        /// HR - 模式1 : R/L ALL
        /// </summary>
        HR_Q=10,
        
        /// <summary>
        /// HR - 模式2 : R/L ALL
        /// </summary>
        HR_VQ=11,
        /// <summary>
        /// HP - 模式2 : R/L ALL
        /// </summary>
        HP_C_2 = 12,

        /// <summary>
        /// HP - 模式2 : R/L ALL
        /// </summary>
        HP_C_3 = 13,
        /// <summary>
        /// HP - 模式2 : R/L ALL
        /// </summary>
        HP_J = 14,

        /// <summary>
        /// 水机转换器
        /// </summary>
        HW_S1_Translator=20,
        /// <summary>
        /// 水机发生器1
        /// </summary>
        HW_S1_Generator=21,
        /// <summary>
        /// 水机发生器2
        /// </summary>
        HW_S2_Generator=22,
        /// <summary>
        /// 水机通用
        /// </summary>
        UM_S1 = 23,
        /// <summary>
        /// The values 1 to 14 and 23 to 26 match PipingSysType, so casting between the two by
        /// number works only for those members.
        /// </summary>
        UM_S2 = 24,
        UM_S3 = 25,
        HP_K=26
    }

    /// <summary>
    /// 验算项目
    /// </summary>
    public enum PipingCheckItemType
    {
        /// <summary>
        /// Total Actual Length
        /// </summary>
        TotalActualLength=1,

        /// <summary>
        /// ODU - The Furtieth IDU - Actual Length
        /// </summary>
        ODU_FarestIDU_Actual=2,

        /// <summary>
        /// ODU - The Furtieth IDU - Equivalent Length
        /// </summary>
        ODU_FarestIDU_Equival=3,

        /// <summary>
        /// First Branch - The Furtieth IDU
        /// </summary>
        FirstBranch_FarestIDU=4,
         

        /// <summary>
        /// ODU - IDU(ODU Above)
        /// </summary>
        ODU_IDU_Above_Fall=5,

        /// <summary>
        /// ODU - IDU(ODU Below)
        /// </summary>
        ODU_IDU_Below_Fall=6,

        /// <summary>
        /// IDU Fall
        /// </summary>
        IDUs_Fall=7,

        /// <summary>
        /// The Farthest IDU - The Nearest IDU (From First Branch)
        /// </summary>
        FarestIDU_NearestIDU_From_FirstBranch=8,

        /// <summary>
        /// Main Pipe D.i.a.
        /// </summary>
        MainPipe=9,

        /// <summary>
        /// IDU - Nearest Branch
        /// </summary>
        IDU_NearestBranch=10,

        /// <summary>
        /// 与模式转换串联的内机之前最长的管长
        /// </summary>
        ModeCvertSeriesFarestIDU=11,
        /// <summary>
        /// 室内机与室外机之间最大管长 
        /// </summary>
        ModeCvertSeriesMaxLength=12,

        /// <summary>
        /// 室内机与室外机之间最大高差
        /// </summary>
        ModeCvertSeriesMaxFall=13,

        /// <summary>
        /// 模式转换器总容量限制
        /// </summary>
        ModeCvertSeriesCapaLimit=14,

        /// <summary>
        /// 转换器 - ODU
        /// </summary>
        Translator_ODU=100,

        /// <summary>
        /// 转换器 - ODU Fall
        /// </summary>
        Translator_ODU_Fall=101,

        /// <summary>
        /// 转换器 - Water Tank (Actual & Equi)
        /// </summary>
        Translator_WaterTank_Fall=102,

        /// <summary>
        /// 转换器 - Water Tank
        /// </summary>
        Translator_WaterTank=103,

        /// <summary>
        /// 发生器 - ODU Fall
        /// </summary>
        Generator_ODU_Fall=200,

        /// <summary>
        /// 发生器 - ODU
        /// </summary>
        Generator_ODU=201,

        /// <summary>
        /// 发生器 - Water Tank Fall
        /// </summary>
        Generator_WaterTank_Fall=202,

        /// <summary>
        /// 发生器 - Water Tank
        /// </summary>
        Generator_WaterTank=203,

        /// <summary>
        /// 发生器 - First Branch
        /// </summary>
        Generator_FirstBranch=204,

        /// <summary>
        /// 发生器 - total length of connection piping
        /// </summary>
        ConnGeneratorTotalLength=205,

        /// <summary>
        /// The detailed HR generator items use 1101 to 1108. ODU_to_LengthestODU is 500, outside
        /// both that range and the 100 and 200 ranges.
        /// </summary>
        ModecvertTOGeneratorLength = 1101,

        GeneratorTOWaterTankLength = 1102,

        GeneratorTOWaterTankFall = 1103,

        InUnitTOModeCvertLength = 1104,

        GeneratorFallOutdoor = 1105,
        GeneratorToFirstBranch = 1106,
        /// <summary>
        /// 室外与 发生器之间的相对高度
        /// </summary>
        ODU_FarestHRGenerator_Actual = 1107,
        /// <summary>
        /// Value 500 is listed between 1107 and 1108. Ordering by value puts it before the 1100
        /// items.
        /// </summary>
        ODU_to_LengthestODU = 500,

        FirstBranch_FarestHRGenerator = 1108,

        /// <summary>
        /// 冷媒泄露计算
        /// </summary>
        ReleasedRefrigerant=2001
    }

}
