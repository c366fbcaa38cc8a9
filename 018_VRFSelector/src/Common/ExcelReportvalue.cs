/*
 * Holds fixed cell positions of the Excel report template as static fields, grouped by report
 * section: project summary, cover, proposal summary, working conditions, unit combinations, piping
 * tables and electrical specification. Each value is a row or column index used to place text;
 * nothing here computes or checks positions, so they must match the template layout. Several
 * sections reuse the same small column numbers, such as 1 to 7, for their table columns.
 */
using System;

namespace VRFSelector.Common
{
    internal class ExcelReportvalue
    {
        #region 指定Excel具体值
        //表头
        //项目信息
        //项目摘要
        public static Int32 projectNameRow = 19;//第几行
        public static Int32 addressRow = 20;
        public static Int32 designerRow = 21;
        public static Int32 numberRow = 22;//报告编号
        public static Int32 designTimeRow = 23;
        public static Int32 FromRow = 24;//
        public static Int32 RemarkRow = 25;//备注及修改
        //封面
        public static Int32 CoverCol = 6;
        public static Int32 CoverTitleCol = 4;
        //声明
        public static Int32 disclaimerRow = 27;
        //A案选型结果汇总（建议方案）  
        //模块封面
        public static Int32 iProposalRowStart = 8;//行列都使用这个
        //模块标题
        public static Int32 modelcovertstartRow = 18;
        //branch
        public static Int32 branchstartRow = 14;
        //Controller
        public static Int32 contralstatrtRow = 22;
        //供电参数
        public static Int32 ControllerstartRow = 26;
        //Indores机组合
        public static Int32 PipUnitRow = 30;
        public static Int32 PipRow = 31;
        //Wring 供电基础参数
        public static Int32 WringRow = 36;
        //冷媒配管参数表
        public static Int32 RefrigenratRow = 39;

        //公共

        //模块目录
        public static Int32 numsCol = 1;
        public static Int32 modelCol = 2;
        public static Int32 RemarkCol = 3;
        //制冷工况
        //第11行室内空调负荷计算参数列表
        //第12行外机（开始题列标23）
        //第18行(开始题列标30)
        //第19行（开始题列标31）
        public static int IndoorUnit = 10;
        public static int Outdoorunit = 17;

        /// <summary>
        /// Cooling uses rows 11 and 12 and heating rows 18 and 19; in each of these rows the DB, WB
        /// and RT values go to columns 2, 5 and 8, three columns apart.
        /// </summary>
        public static Int32 Cool_IndoorRow = 11;
        public static Int32 Cool_OutdoorRow = 12;
        public static Int32 Heat_IndoorRow = 18;
        public static Int32 Heat_OutdoorRow = 19;
        public static Int32 DBCol = 2;
        public static Int32 WBCol = 5;
        public static Int32 RTCol = 8;
        //第20行
        //第21行
        public static Int32 VoltageRow = 23;
        public static Int32 FrequencyRow = 24;
        public static Int32 PowerCol = 4;
        //第22行
        //第23行
        //内机冷媒管规格尺寸
        public static Int32 RefrigerantRow = 28;
        /// <summary>
        /// Refrigerant pipe sizes take four adjacent columns starting here, 4 to 7 as noted.
        /// </summary>
        public static Int32 RefrigerantCol = 4;//4,5,6,7
        //配管系统设计
        //第22行
        //第23行
        //配置要求
        public static Int32 unitoutputRow = 10;
        //ODUSUnit
        public static Int32 ODUCol = 1;
        public static Int32 IDUCol = 3;
        public static Int32 RatioCol = 5;
        //ODUSUnit
        public static Int32 OdusUnitTitleRow = 15;
        public static Int32 OdusUnitTitCol = 2;
        public static Int32 odusunit = 16;//3-10列
        public static Int32 odusRow = 17;//3-10列
        public static Int32 odusmodelCol = 1;//模块名称
        public static Int32 CoolingCapacityCol = 2;//制冷容量
        public static Int32 HeatingCapacityCol = 3;//制熱容量
        public static Int32 CoolingPowerCol = 4;//制冷耗功
        public static Int32 HeatingPowerCol = 5;//制熱耗功
        //Indoors机组合
        //IduisUnit 3
        public static Int32 IdusUnitTitleRow = 23;
        public static Int32 IdusUnitTitleCol = 2;
        public static Int32 idusunitRow = 24;
        public static Int32 idusStartRow = 25;
        public static Int32 idusmodelCol = 1;//模块名称
        public static Int32 idusCoolingCapacityCol = 2;//制冷容量
        public static Int32 idusHeatingCapacityCol = 3;//制熱容量
        public static Int32 AllocatedLoadCol = 4;//分配负荷
        public static Int32 DescriptionCol = 5;//备注
        //NewWindUnit 2
        public static Int32 NewWindUnitRow = 32;
        public static Int32 NewWindStartRow = 33;
        public static Int32 NewWindDescCol = 4;
        //ACC
        public static Int32 AHUKitUnitRow = 39;
        public static Int32 AHUKitModelUnitRow = 44;
        public static Int32 AHUKitWinUnitCol = 4;

        public static Int32 AHUKitCoolCapCol = 2;
        public static Int32 AHUKitHeatCapCol = 3;
        public static Int32 AHUKitAllocatedLoadCol = 4;
        public static Int32 AHUKitStartRow = 40;

        public static Int32 AHUKitModelStartRow = 46;
        public static Int32 AHUKitModelVolMinCol = 2;//最小风量
        public static Int32 AHUKitModelVolMaxCol = 3;//最大风量
        public static Int32 AHUKitModelWinMinCol = 4;//最小静压
        public static Int32 AHUKitModelWinMaxCol = 5;//最大静压
        public static Int32 AHUKitModelCapCol = 6;//额定制冷能力
        public static Int32 AHUKitModelCapChoiceCol = 7;//额定制冷能力
        //冷媒配管参数表
        //主配管参数
        public static Int32 iStartPipingRow = 7;
        public static Int32 LocationCol = 1;
        public static Int32 LiquidCol = 2;
        public static Int32 gas_HighpressCol = 4;//气高压
        public static Int32 gas_LowpressCol = 3;//气低压
        public static Int32 BypassCol = 5;//旁通阻力
        /// <summary>
        /// TotalLength and LimitedLengthCol both hold 6, and ElbowsNums and ActualLengthCol both
        /// hold 7, so each pair addresses the same column of whatever row it is written to.
        /// </summary>
        public static Int32 TotalLength = 6;//总长度
        public static Int32 ElbowsNums = 7;//弯头数量
        public static Int32 LimitedLengthCol = 6;//等效配管总长
        public static Int32 ActualLengthCol = 7;//总管长
        //配管分支管论证表
        public static Int32 pipestartRow = 25;
        /// <summary>
        /// Row 23 for the remark lies above row 25, where the pipe rows start.
        /// </summary>
        public static Int32 pipeRemarkRow = 23;//配管备注
        public static Int32 pipeRemark = 1;//配管备注写在哪一列,这里开始就是1,
        public static Int32 pipediaCol = 1;//管径
        public static Int32 totalLenthCol = 2;//配管总长
        public static Int32 NumbersCol = 3;//支管数
        public static Int32 StartBranchRow = 30;//集中分支管
        public static Int32 branchDiaCol = 1;//管径
        public static Int32 branchNumbersCol = 2;//跟数
        public static Int32 ThicknessCol = 4;
        public static Int32 PipingType = 5;
        //设备连接表
        //冷媒用量
        public static Int32 SPECRefrigerantRow = 6;
        public static Int32 SPECRefrigerantCol = 1;
        public static Int32 RefrigerantWeightCol = 2;
        //第9行已加注冷媒量
        public static Int32 SPECodusConfigRow = 12;

        public static Int32 SPECIDCol = 1;//编号
        public static Int32 SPECModelCol = 2;//型号
        public static Int32 SPECBreakCol = 3;//断路器额定电流
        public static Int32 SPECWireCol = 4;//电源线导线截面面积
        public static Int32 SPECodusstartRow = 17;

        public static Int32 SPECidusElectstartrow = 22;//ODU开始列数
        public static Int32 SPECPhaseCol = 5;//相位

        public static Int32 SPECWringRow = 28;//供电配线规格

        #endregion
    }
}
