using System;
using System .Collections .Generic;
using System .Linq;
using System .Text;

namespace VRFModel .Enum
{
    /// <summary>
    /// 冷媒类型
    /// </summary>
    public enum AddRefrigerantType
    {
        /// <summary>
        /// Pipe - HP/HR(R/L pipe)  
        /// </summary>
        Pipe_HP_HR = 1,

        /// <summary>
        /// Pipe - HW
        /// </summary>
        Pipe_HW = 2,

        /// <summary>
        /// Pipe - HW - HESP
        /// </summary>
        Pipe_HW_HESP = 3,

        /// <summary>
        /// Unit- HP/HR
        /// </summary>
        Unit_HP_HR = 4,
        /// <summary>
        /// Value 7 sits out of order among the values 4 to 6. Numbers are assigned by hand, so pick
        /// any new value from the unused ones.
        /// </summary>
        Unit_HP_HR_6=7,

        /// <summary>
        /// Unit- H/P Universual
        /// </summary>
        Unit_HP_U = 5,

        /// <summary>
        /// Unit- H/R Universual
        /// </summary>
        Unit_HR_U = 6,

        /// <summary>
        /// Unit- HP - X
        /// </summary>
        Unit_HP_X = 8,

        /// <summary>
        /// Unit- C - X
        /// </summary>
        Unit_C_X = 9,

        /// <summary>
        /// Unit- HR-6-U
        /// </summary>
        Unit_HR_6_U = 10,


        /// <summary>
        /// Ultra- HR-6
        /// </summary>
        Ultra_HR_6 = 20,


        /// <summary>
        /// Ultra- Mini6
        /// </summary>
        Ultra_Mini_6 = 21,
        /// <summary>
        /// 新增 特殊机型内机 室外机
        /// </summary>
        SpecialUnit_Mini_ODU=100,
        /// <summary>
        /// The special-unit values run 100, 101, 103, 104, and the HW outdoor unit takes 102. Code
        /// comparing by number must use these exact values, not their order.
        /// </summary>
        SpecialUnit_Mini_IDU5=101,
        SpecialUnit_Mini_IDU2=103,
        SpecialUnit_Mini_IDU3=104,
        SpecialUnit_HW_ODU=102,


        /// <summary>
        /// Values 11 and 12 lie between the unit range, which ends at 10, and the Ultra range,
        /// which starts at 20.
        /// </summary>
        VALVAFEN_Water_HP_HR=11,

        VALVAFEN_Flex=12
        
    }
}
