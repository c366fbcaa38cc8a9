using System;
using System .Collections .Generic;
using System .Linq;
using System .Text;
using VRFModel .Common;

namespace VRFModel .Enum
{
    /// <summary>
    /// Outdoor_HP and Indoor_HP get the implicit values 0 and 1. All later values are set
    /// explicitly in groups: 10s for HR, 20s for water, 100s for the Universal variants, and 30 and
    /// 300 for the general pipe kinds.
    /// </summary>
    public enum PipeType
    {
        Outdoor_HP,                          // 室外机 HP, H-R, H-R(U)
        Indoor_HP,                           // 室内机 HP
        Outdoor_HR = 10,                         // 室外机 HP
        Indoor_ModeCvert_Upstream = 11,          // 室内机 HR，模式转换上游
        Indoor_ModeCvert_Dowmstream = 12,          // 室内机 HR，模式转换下游

        Indoor_HW = 20,             // 室内机 HW
        Branch_IDU_Or_ModeCvert_Branch = 12,       //由分歧管连到水箱 以及室内机 与 模式转换器之间
        Translator_Wanter = 21,              //由外机到转换器 以及 转换器到水箱
        BranchGenerator_Generator = 22,

        OutdoorUnit_BranchOrTranslator = 23,  // 由外机到分歧管, 水机专用
        Branch_BranchGenerator_Or_OutdoorUnit_BranchGenerator_1 = 24,  //由分歧管到HPSI或者传感器或者HXI 三通水阀 (干管) 
        Branch_BranchGenerator_Or_OutdoorUnit_BranchGenerator_2 = 25,  //由分歧管到HPSI或者传感器或者HXI三通水阀 (小管)
        Branch_Branch_HW = 26,                  // 由分歧管到分歧管，用于计算分歧管与分歧管之间的冷媒量


        /// <summary>
        /// The Universal values are the base HP and HR values plus 100. For example, Outdoor_HR 10
        /// becomes Outdoor_HR_U 110.
        /// </summary>
        Outdoor_HP_U = 100,                         // 室外机 H/P Universual
        Indoor_HP_U = 101,                           // 室内机 H/P Universual
        Outdoor_HR_U = 110,                         // 室外机 H/R Universual
        Indoor_ModeCvert_Upstream_U = 111,          // 室内机 H/R Universual，模式转换上游
        Indoor_ModeCvert_Dowmstream_U = 112,          // 室内机 H/R Universual，模式转换下游
        Branch_IDU_Or_ModeCvert_Branch_U = 112,       //由分歧管连到水箱 以及室内机 与 模式转换器之间

        /// <summary>
        /// 分歧管管路
        /// </summary>
        Pipe_M = 30,

        /// <summary>
        /// 通用管路
        /// </summary>
        Pipe_U = 300
    }

    /// <summary>
    /// 管路类型
    /// </summary>
    public enum PipingSysType
    {
        /// <summary>
        /// HP - 模式A : R/L ALL
        /// </summary>
        HP_A = 1,

        /// <summary>
        /// HP - 模式B : R/L ALL
        /// </summary>
        HP_B = 2,

        /// <summary>
        /// HP - 模式C : R/L ALL
        /// </summary>
        HP_C = 3,

        /// <summary>
        /// HP - 模式1 : R/L ALL
        /// </summary>
        HP_C_1 = 4,

        /// <summary>
        /// HP - 模式2 : R/L ALL
        /// </summary>
        HP_A6 = 5,

        /// <summary>
        /// HP - 模式1 : R/L ALL
        /// </summary>
        HP_F = 6,

        /// <summary>
        /// HR - 模式1 : R/L ALL
        /// </summary>
        HP_G = 7,

        /// <summary>
        /// HR - 模式2 : R/L ALL
        /// </summary>
        HP_H = 8,

        /// <summary>
        /// HR - 模式1 : R/L ALL
        /// </summary>
        HP_I = 9,

        /// <summary>
        /// HR - 模式1 : R/L ALL
        /// </summary>
        HR_Q = 10,

        /// <summary>
        /// HR - 模式2 : R/L ALL
        /// </summary>
        HR_VQ = 11,
        /// <summary>
        /// HR - 模式2 : R/L ALL
        /// </summary>
        HP_C_2 = 12,
        /// <summary>
        /// HR - 模式2 : R/L ALL
        /// </summary>
        HP_C_3 = 13,
        /// <summary>
        /// HR - 模式2 : R/L ALL
        /// </summary>
        HP_J = 14,
        /// <summary>
        /// The water-unit and Umatch rule values match PipingCheckType at 23 to 26. HW_S1 is 20 and
        /// HW_S2 is 21, while PipingCheckType uses 20 to 22 for the water rules.
        /// </summary>
        HW_S1=20,
        HW_S2=21,
        HP_K=26,
        UM_S1 = 23,
        UM_S2 = 24,
        UM_S3 = 25
    }
}
