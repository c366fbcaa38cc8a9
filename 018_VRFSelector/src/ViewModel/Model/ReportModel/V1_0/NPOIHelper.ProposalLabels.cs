/*
 * Fills fixed cells of report worksheets with text: section headings, column headers and unit
 * captions for several report pages, the project details on the cover sheet, and a growing table
 * of abbreviations. Every method writes through SetCellValue, giving a row, a column and a string.
 * Most strings are looked up by key through LanguageHelper.GetControlLanguage, some with a
 * hard-coded section number such as "3.7 " in front and some with unit text from PreferenceUnits.
 * Columns are either literal numbers or taken from the ExcelPageSetup constants, so the sheet
 * passed in must already have the layout these coordinates expect. Only ExportAbbreviations
 * changes the sheet's structure, inserting rows and merging cells as it goes.
 */
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using VRFSelector.Common;
using VRFCommon.Units.Enum;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    public partial class NPOIHelper
    {
        #region 填充制冷剂计算书
        /// <summary>
        /// 填充制冷剂计算书
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="unit"></param>
        private static void ReSetRefrigerantContent(ISheet sheet, PreferenceUnits unit)
        {
            // The heading goes in row 3 and the column headers in row 5. Row 6 holds sub-headers
            // under columns 7, 9 and 11, so columns 7 to 11 form a group beneath the weight header
            // written at row 5, column 7.
            SetCellValue(sheet, 3, ExcelPageSetup.IntroducNum, $"3.6 {LanguageHelper.GetControlLanguage("R0088")}");   //3.6 制冷剂计算
            SetCellValue(sheet, 5, ExcelPageSetup.SerialNum, LanguageHelper.GetControlLanguage("W30020"));//型号
            SetCellValue(sheet, 5, 5, LanguageHelper.GetControlLanguage("W12067"));//记录制冷剂类型
            // The weight header has the unit text added in brackets; if WeightUnitStr were "kg",
            // the cell would read the looked-up label followed by "(kg)".
            SetCellValue(sheet, 5, 7, $"{LanguageHelper.GetControlLanguage("R0089")}({unit.WeightUnitStr})");//制冷剂重量
            SetCellValue(sheet, 5, 13, LanguageHelper.GetControlLanguage("S10043"));//制冷剂合计总重量
            SetCellValue(sheet, 6, 7, LanguageHelper.GetControlLanguage("R0119"));//连接实际管长
            SetCellValue(sheet, 6, 9, LanguageHelper.GetControlLanguage("R0120"));//制冷剂管道等效长度
            SetCellValue(sheet, 6, 11, LanguageHelper.GetControlLanguage("R0121"));//制冷剂初期充填量修正重量
        }
        #endregion

        #region 系统简图、系统方案 2016/01/10
        /// <summary>
        /// 系统简图 
        /// </summary>
        /// <param name="sheet"></param>
        private static void ReSetSystemProposalContent(ISheet sheet)
        {
            // Lays out three blocks that share one pattern: a numbered heading row, a header row
            // one below it, and a single label in column 1 two rows below that. The blocks sit at
            // rows 4–7, 9–12 and 14–17, and one more label goes at row 19, column 12. Moving any
            // block in the template means moving all the row numbers in that block together.
            SetCellValue(sheet, 3, ExcelPageSetup.IntroducNum, "3.7 " + LanguageHelper.GetControlLanguage("R0052"));
            SetCellValue(sheet, 4, ExcelPageSetup.IntroducNum, "1. " + LanguageHelper.GetControlLanguage("W12034"));
            SetCellValue(sheet, 5, ExcelPageSetup.SerialNum, LanguageHelper.GetControlLanguage("R0003")); //序号
            SetCellValue(sheet, 5, 3, LanguageHelper.GetControlLanguage("W30020"));//型号
            SetCellValue(sheet, 5, 7, LanguageHelper.GetControlLanguage("W12016"));// 类型
            SetCellValue(sheet, 5, 11, LanguageHelper.GetControlLanguage("W12014"));//制冷总量
            SetCellValue(sheet, 5, 13, LanguageHelper.GetControlLanguage("W12017"));//制热总量
            SetCellValue(sheet, 5, 15, LanguageHelper.GetControlLanguage("W12018"));//系统能力比
            //系统图
            SetCellValue(sheet, 7, 1, LanguageHelper.GetControlLanguage("W12018"));//系统能力比

            SetCellValue(sheet, 9, ExcelPageSetup.IntroducNum, "2. " + LanguageHelper.GetControlLanguage("RT0017"));//室外机组合
            SetCellValue(sheet, 10, ExcelPageSetup.SerialNum, LanguageHelper.GetControlLanguage("R0003"));//序号
            SetCellValue(sheet, 10, 3, LanguageHelper.GetControlLanguage("W30020"));//型号
            SetCellValue(sheet, 10, 7, LanguageHelper.GetControlLanguage("W12016"));// 类型
            SetCellValue(sheet, 10, 11, LanguageHelper.GetControlLanguage("W12014"));//制冷总量
            SetCellValue(sheet, 10, 13, LanguageHelper.GetControlLanguage("W12017"));//制热总量
            SetCellValue(sheet, 10, 15, LanguageHelper.GetControlLanguage("W12018"));//系统能力比
            //室外机方案
            SetCellValue(sheet, 12, 1, LanguageHelper.GetControlLanguage("W12018"));//系统能力比
            //室内机组合信息页面
            SetCellValue(sheet, 14, ExcelPageSetup.IntroducNum, "3. " + LanguageHelper.GetControlLanguage("RT0027"));//室内机组合
            // The indoor block's header row differs from the two above it: it uses key RT0028 in
            // column 3 and puts the type column at 5 rather than 7.
            SetCellValue(sheet, 15, ExcelPageSetup.SerialNum, LanguageHelper.GetControlLanguage("R0003"));//序号
            SetCellValue(sheet, 15, 3, LanguageHelper.GetControlLanguage("RT0028"));//内置型号
            SetCellValue(sheet, 15, 5, LanguageHelper.GetControlLanguage("W12016"));// 类型
            SetCellValue(sheet, 15, 11, LanguageHelper.GetControlLanguage("W12014"));//制冷总量
            SetCellValue(sheet, 15, 13, LanguageHelper.GetControlLanguage("W12017"));//制热总量
            SetCellValue(sheet, 15, 15, LanguageHelper.GetControlLanguage("W12018"));//系统能力比
            //室内机方案
            SetCellValue(sheet, 17, 1, LanguageHelper.GetControlLanguage("W12018"));//系统能力比
            //系统能力比
            SetCellValue(sheet, 19, 12, LanguageHelper.GetControlLanguage("W12018"));//系统能力比
        }
        /// <summary>
        /// Compact version of ReSetSystemProposalContent. It uses the same keys and section numbers
        /// but writes only four header columns, up to column 11. It writes no label rows under the
        /// headers, so its blocks start earlier: headings at rows 4, 8 and 12, headers at rows 5, 9
        /// and 13.
        /// </summary>
        private static void ReSetSystemProposal_1Content(ISheet sheet)
        {
            SetCellValue(sheet, 3, ExcelPageSetup.IntroducNum, "3.7 " + LanguageHelper.GetControlLanguage("R0052"));
            SetCellValue(sheet, 4, ExcelPageSetup.IntroducNum, "1. " + LanguageHelper.GetControlLanguage("W12034"));
            SetCellValue(sheet, 5, ExcelPageSetup.SerialNum, LanguageHelper.GetControlLanguage("R0003"));//序号
            SetCellValue(sheet, 5, 3, LanguageHelper.GetControlLanguage("W30020"));//型号
            SetCellValue(sheet, 5, 7, LanguageHelper.GetControlLanguage("W12016"));// 类型
            SetCellValue(sheet, 5, 11, LanguageHelper.GetControlLanguage("W12014"));//制冷总量
            //系统图
            SetCellValue(sheet, 8, ExcelPageSetup.IntroducNum, "2. " + LanguageHelper.GetControlLanguage("RT0017"));//室外机组合
            SetCellValue(sheet, 9, ExcelPageSetup.SerialNum, LanguageHelper.GetControlLanguage("R0003"));//序号
            SetCellValue(sheet, 9, 3, LanguageHelper.GetControlLanguage("W30020"));//型号
            SetCellValue(sheet, 9, 7, LanguageHelper.GetControlLanguage("W12016"));// 类型
            SetCellValue(sheet, 9, 11, LanguageHelper.GetControlLanguage("W12014"));//制冷总量
            //室内机组合信息页面
            SetCellValue(sheet, 12, ExcelPageSetup.IntroducNum, "3. " + LanguageHelper.GetControlLanguage("RT0027"));//室内机组合
            SetCellValue(sheet, 13, ExcelPageSetup.SerialNum, LanguageHelper.GetControlLanguage("R0003"));//序号
            SetCellValue(sheet, 13, 3, LanguageHelper.GetControlLanguage("RT0028"));//内置型号
            SetCellValue(sheet, 13, 5, LanguageHelper.GetControlLanguage("W12016"));// 类型
            SetCellValue(sheet, 13, 11, LanguageHelper.GetControlLanguage("W12014"));//制冷总量
        }
        #endregion

        #region 管路组合信息表、中央控制器组合信息表 2016/01/10
        /// <summary>
        /// 管路组合信息表
        /// </summary>
        /// <param name="sheet"></param>
        private static void ReSetWiringGroupInfoContent(ISheet sheet)
        {
            // Section "4." heading at row 3. Below it, column 1 holds a vertical stack of captions
            // in rows 6–8, and row 8 doubles as the header row across columns 1, 2, 6 and 11.
            SetCellValue(sheet, 3, ExcelPageSetup.IntroducNum, "4. " + LanguageHelper.GetControlLanguage("R0098"));//配管组合信息表
            SetCellValue(sheet, 6, 1, LanguageHelper.GetControlLanguage("R0092"));           //配管类型
            SetCellValue(sheet, 7, 1, LanguageHelper.GetControlLanguage("M70004"));                             //配管名称
            SetCellValue(sheet, 8, 1, LanguageHelper.GetControlLanguage("R003"));                                  //序号
            SetCellValue(sheet, 8, 2, LanguageHelper.GetControlLanguage("R0093"));                             //长度
            SetCellValue(sheet, 8, 6, LanguageHelper.GetControlLanguage("M70009"));                                //室外机主机
            SetCellValue(sheet, 8, 11, LanguageHelper.GetControlLanguage("W30020"));                                //型号
        }

        /// <summary>
        /// 中央控制器组合信息表
        /// </summary>
        /// <param name="sheet"></param>
        private static void ReSetCentralControlGroupInfoContent(ISheet sheet)
        {
            // Rows 3–8 repeat the layout of ReSetWiringGroupInfoContent under a "5." heading; only
            // the captions in columns 6 and 11 of row 8 change.
            SetCellValue(sheet, 3, ExcelPageSetup.IntroducNum, "5. " + LanguageHelper.GetControlLanguage("R0091"));  //中央控制器组合
            SetCellValue(sheet, 6, 1, LanguageHelper.GetControlLanguage("R0092"));           //配管类型
            SetCellValue(sheet, 7, 1, LanguageHelper.GetControlLanguage("M70004"));                             //配管名称
            SetCellValue(sheet, 8, 1, LanguageHelper.GetControlLanguage("R003"));                                  //序号
            SetCellValue(sheet, 8, 2, LanguageHelper.GetControlLanguage("R0093"));                             //长度
            SetCellValue(sheet, 8, 6, LanguageHelper.GetControlLanguage("R0094"));                              //中央控制器
            SetCellValue(sheet, 8, 11, LanguageHelper.GetControlLanguage("W12224"));

            // A second header row at row 11 uses different columns (1, 2, 5, 8) from row 8, so the
            // two tables on this sheet cannot share column settings.
            SetCellValue(sheet, 11, 1, LanguageHelper.GetControlLanguage("R003"));                                 //序号          
            SetCellValue(sheet, 11, 2, LanguageHelper.GetControlLanguage("R0093"));                            //长度
            SetCellValue(sheet, 11, 5, LanguageHelper.GetControlLanguage("M70009"));                               //室外机主机
            SetCellValue(sheet, 11, 8, LanguageHelper.GetControlLanguage("W30020"));                               //型号
        }
        #endregion

        #region 系统配管图、系统接线图、中控系统图 2016/01/10
        /// <summary>
        /// The three diagram methods share one layout: a numbered heading at row 2 and a caption at
        /// row 4, both in the IntroducNum column. They differ only in the section number (6., 7.,
        /// 8.) and the heading key, so a layout change has to be made in all three.
        /// </summary>
        private static void ReSetPipingDiagramContent(ISheet sheet)
        {
            SetCellValue(sheet, 2, ExcelPageSetup.IntroducNum, "6. " + LanguageHelper.GetControlLanguage("R0054"));//系统配管图
            SetCellValue(sheet, 4, ExcelPageSetup.IntroducNum, LanguageHelper.GetControlLanguage("R0064"));        //图片
        }

        private static void ReSetWiringDiagramContent(ISheet sheet)
        {
            SetCellValue(sheet, 2, ExcelPageSetup.IntroducNum, "7. " + LanguageHelper.GetControlLanguage("R0055"));//系统接线图
            SetCellValue(sheet, 4, ExcelPageSetup.IntroducNum, LanguageHelper.GetControlLanguage("R0064"));        //图片
        }

        private static void ReSetCentralControlDiagramsContent(ISheet sheet)
        {
            SetCellValue(sheet, 2, ExcelPageSetup.IntroducNum, "8. " + LanguageHelper.GetControlLanguage("R0085"));//中控系统图
            SetCellValue(sheet, 4, ExcelPageSetup.IntroducNum, LanguageHelper.GetControlLanguage("R0064"));        //图片
        }
        #endregion 

        #region 系统方案书 新工作薄 2016/01/10
        /// <summary>
        /// Fills a sheet whose numbering starts again at "3." with subsections "3.1" and "3.2".
        /// Below the first two tables, most label rows are followed directly by a row of unit
        /// captions in the same columns: 20/21, 23/24, 29/30, 36/37, 42/43 and 45/46. Moving one
        /// label row means moving its unit row with it.
        /// </summary>
        private static void ReSetRoofTopProposalContent(ISheet sheet, PreferenceUnits unit)
        {
            SetCellValue(sheet, 2, ExcelPageSetup.IntroducNum, "3. "+ LanguageHelper.GetControlLanguage("W12033"));
            SetCellValue(sheet, 4, ExcelPageSetup.IntroducNum, "3.1 " + LanguageHelper.GetControlLanguage("R0052"));
            SetCellValue(sheet, 5, ExcelPageSetup.IntroducNum, "1. "+LanguageHelper.GetControlLanguage("W12034"));
            // Headers at rows 7 and 12 use literal column numbers. From row 29 down, columns are
            // written as ExcelPageSetup.SerialNum plus an offset, so a change to SerialNum moves
            // only the lower tables.
            SetCellValue(sheet, 7, ExcelPageSetup.SerialNum, LanguageHelper.GetControlLanguage("R003"));//序号
            SetCellValue(sheet, 7, 2, LanguageHelper.GetControlLanguage("W30020"));//内机型号
            SetCellValue(sheet, 7, 4, LanguageHelper.GetControlLanguage("W12014"));// 总制冷量
            SetCellValue(sheet, 7, 6, LanguageHelper.GetControlLanguage("W12016"));// 类型

            SetCellValue(sheet, 10, ExcelPageSetup.IntroducNum, "2. "+ LanguageHelper.GetControlLanguage("R0053"));
            SetCellValue(sheet, 12, ExcelPageSetup.SerialNum, LanguageHelper.GetControlLanguage("R003"));//序号
            SetCellValue(sheet, 12, 2, LanguageHelper.GetControlLanguage("R004"));//外机型号
            SetCellValue(sheet, 12, 4, LanguageHelper.GetControlLanguage("W12014"));// 总制冷量
            SetCellValue(sheet, 12, 5, LanguageHelper.GetControlLanguage("R005"));//制热名义输出
            SetCellValue(sheet, 12, 6, LanguageHelper.GetControlLanguage("W12016"));// 类型

            // Rows 17 and 19 take labels in column 1 only; row 20 starts the first header row that
            // spreads across columns 4–8.
            SetCellValue(sheet, 15, ExcelPageSetup.IntroducNum, "3.2 " + LanguageHelper.GetControlLanguage("R0072"));
            SetCellValue(sheet, 17, 1, LanguageHelper.GetControlLanguage("W30020"));//内外机型号
            SetCellValue(sheet, 19, 1, LanguageHelper.GetControlLanguage("W12016"));//类型
            SetCellValue(sheet, 20, 1, LanguageHelper.GetControlLanguage("W12029"));//饼图制冷制热功率列

            SetCellValue(sheet, 20, 4, LanguageHelper.GetControlLanguage("R0017"));//制冷
            SetCellValue(sheet, 20, 5, LanguageHelper.GetControlLanguage("R0018"));//显热
            SetCellValue(sheet, 20, 6, LanguageHelper.GetControlLanguage("R0019"));//潜热
            SetCellValue(sheet, 20, 7, LanguageHelper.GetControlLanguage("R0020"));//显热比
            SetCellValue(sheet, 20, 8, LanguageHelper.GetControlLanguage("R0036"));//制冷消耗功率
            // Unit captions for row 20's headers. Power columns take PowerUnitStr from the unit
            // argument; columns 6 and 7 take a name from the EnergyUnit enum instead.
            SetCellValue(sheet, 21, 4, unit.PowerUnitStr);//制冷-功率单位
            SetCellValue(sheet, 21, 5, unit.PowerUnitStr);//制冷-功率单位显热
            // default(EnergyUnit) is the enum's zero value. Enum.GetName therefore returns the
            // name of the member whose value is zero, and every cell filled from energyUnit gets
            // the same text whatever unit is passed in.
            EnergyUnit energyUnit = default(EnergyUnit);
            SetCellValue(sheet, 21, 6, Enum.GetName(typeof(EnergyUnit), energyUnit));//制冷-能量
            SetCellValue(sheet, 21, 7, Enum.GetName(typeof(EnergyUnit), energyUnit));//制冷-能量
            SetCellValue(sheet, 21, 8, unit.PowerUnitStr);//功率单位

            // Second header row of the same table, covering columns 1–8, with its unit captions in
            // row 24.
            SetCellValue(sheet, 23, 1, LanguageHelper.GetControlLanguage("R0037"));//系统总功率
            SetCellValue(sheet, 23, 2, LanguageHelper.GetControlLanguage("R0038"));//压缩机总功率
            SetCellValue(sheet, 23, 3, LanguageHelper.GetControlLanguage("R0039"));//风扇总功率
            SetCellValue(sheet, 23, 4, LanguageHelper.GetControlLanguage("R0040"));//辅助热功率
            SetCellValue(sheet, 23, 5, LanguageHelper.GetControlLanguage("R0041"));//曲轴箱加热器功率
            SetCellValue(sheet, 23, 6, LanguageHelper.GetControlLanguage("R0024"));//运行电流
            SetCellValue(sheet, 23, 7, LanguageHelper.GetControlLanguage("R0025"));//最大输入功率
            SetCellValue(sheet, 23, 8, LanguageHelper.GetControlLanguage("Sound"));//噪音

            SetCellValue(sheet, 24, 1, unit.PowerUnitStr);//系统总功率
            SetCellValue(sheet, 24, 2, unit.PowerUnitStr);//压缩机总功率
            SetCellValue(sheet, 24, 3, unit.PowerUnitStr);//风扇总功率
            SetCellValue(sheet, 24, 4, unit.PowerUnitStr);//辅助热功率
            SetCellValue(sheet, 24, 5, unit.PowerUnitStr);//曲轴箱加热器功率
            SetCellValue(sheet, 24, 6, Enum.GetName(typeof(EnergyUnit), energyUnit));//运行电流
            SetCellValue(sheet, 24, 7, Enum.GetName(typeof(EnergyUnit), energyUnit));//最大输入功率
            SetCellValue(sheet, 24, 8, unit.NosieUnit);//噪音          

            SetCellValue(sheet, 27, ExcelPageSetup.IntroducNum, LanguageHelper.GetControlLanguage("W12138"));//机组主要尺寸

            // Header cells sit at SerialNum and at even offsets +2, +4 and +6, leaving the odd
            // columns between them for wider cells.
            SetCellValue(sheet, 29, ExcelPageSetup.SerialNum, LanguageHelper.GetControlLanguage("W12023"));//序列
            SetCellValue(sheet, 29, ExcelPageSetup.SerialNum + 2, LanguageHelper.GetControlLanguage("R0042"));//长mm
            SetCellValue(sheet, 29, ExcelPageSetup.SerialNum + 4, LanguageHelper.GetControlLanguage("R0043"));//宽mm
            SetCellValue(sheet, 29, ExcelPageSetup.SerialNum + 6, LanguageHelper.GetControlLanguage("R0044"));//高mm

            SetCellValue(sheet, 30, ExcelPageSetup.SerialNum + 2, unit.TemperatureUnitStr);//长mm
            SetCellValue(sheet, 30, ExcelPageSetup.SerialNum + 4, unit.TemperatureUnitStr);//宽mm
            // The cell at offset +6 gets the literal text "(%)" rather than a unit from
            // PreferenceUnits.
            SetCellValue(sheet, 30, ExcelPageSetup.SerialNum + 6, "(%)");

            // Rows 31–34 form two pairs. The group caption is written only on the first row of
            // each pair (31 and 33), while offset +1 gets a caption on every row, so each group
            // spans two rows in the template.
            SetCellValue(sheet, 31, ExcelPageSetup.SerialNum, LanguageHelper.GetControlLanguage("W80008"));//系列
            SetCellValue(sheet, 31, ExcelPageSetup.SerialNum + 1, LanguageHelper.GetControlLanguage("W12027"));//室外机
            SetCellValue(sheet, 32, ExcelPageSetup.SerialNum + 1, LanguageHelper.GetControlLanguage("W12028"));//室内机
            SetCellValue(sheet, 33, ExcelPageSetup.SerialNum, LanguageHelper.GetControlLanguage("W80009"));//功率
            SetCellValue(sheet, 33, ExcelPageSetup.SerialNum + 1, LanguageHelper.GetControlLanguage("W12027"));//室外机
            SetCellValue(sheet, 34, ExcelPageSetup.SerialNum + 1, LanguageHelper.GetControlLanguage("W12028"));//室内机

            // This table uses consecutive offsets +0 to +7, one caption per column, unlike the
            // even-offset table above it.
            SetCellValue(sheet, 36, ExcelPageSetup.SerialNum, LanguageHelper.GetControlLanguage("W80008"));//系列
            SetCellValue(sheet, 36, ExcelPageSetup.SerialNum + 1, LanguageHelper.GetControlLanguage("W80009"));//功率
            SetCellValue(sheet, 36, ExcelPageSetup.SerialNum + 2, LanguageHelper.GetControlLanguage("R0017"));//制冷
            SetCellValue(sheet, 36, ExcelPageSetup.SerialNum + 3, LanguageHelper.GetControlLanguage("R0018"));//显热
            SetCellValue(sheet, 36, ExcelPageSetup.SerialNum + 4, LanguageHelper.GetControlLanguage("W12021"));//潜热
            SetCellValue(sheet, 36, ExcelPageSetup.SerialNum + 5, LanguageHelper.GetControlLanguage("R0045"));//机内静压
            SetCellValue(sheet, 36, ExcelPageSetup.SerialNum + 6, LanguageHelper.GetControlLanguage("R0046"));//风量
            SetCellValue(sheet, 36, ExcelPageSetup.SerialNum + 7, LanguageHelper.GetControlLanguage("W20019"));//噪音

            // Unit captions are written only for offsets +2, +3, +5 and +6; the other columns of
            // row 37 are left as they are in the template.
            SetCellValue(sheet, 37, ExcelPageSetup.SerialNum + 2, unit.PowerUnitStr);//制冷
            SetCellValue(sheet, 37, ExcelPageSetup.SerialNum + 3, unit.PowerUnitStr);//显热
            SetCellValue(sheet, 37, ExcelPageSetup.SerialNum + 5, unit.LengthUnitStr);//机内静压
            SetCellValue(sheet, 37, ExcelPageSetup.SerialNum + 6, unit.PressureUnitStr);//风量

            SetCellValue(sheet, 40, ExcelPageSetup.SerialNum, LanguageHelper.GetControlLanguage("R0026"));//连接配管组合信息表

            // Header for the pipe table at row 42 with unit captions at row 43. A second header
            // follows at row 45 with its units at row 46, again in the columns from SerialNum to
            // SerialNum+5.
            SetCellValue(sheet, 42, ExcelPageSetup.SerialNum, LanguageHelper.GetControlLanguage("W30020"));//序列
            SetCellValue(sheet, 42, ExcelPageSetup.SerialNum + 2, LanguageHelper.GetControlLanguage("R0027"));//配管名称
            SetCellValue(sheet, 42, ExcelPageSetup.SerialNum + 3, LanguageHelper.GetControlLanguage("R0028"));//配管内径
            SetCellValue(sheet, 42, ExcelPageSetup.SerialNum + 4, LanguageHelper.GetControlLanguage("R009"));//厚度
            SetCellValue(sheet, 42, ExcelPageSetup.SerialNum + 5, LanguageHelper.GetControlLanguage("R0048"));//冷媒管外径

            SetCellValue(sheet, 43, ExcelPageSetup.SerialNum + 2, unit.PipeDimensionUnitStr);//配管名称
            SetCellValue(sheet, 43, ExcelPageSetup.SerialNum + 3, unit.WeightUnitStr);//配管内径
            SetCellValue(sheet, 43, ExcelPageSetup.SerialNum + 4, unit.PressureUnitStr);//厚度
            SetCellValue(sheet, 43, ExcelPageSetup.SerialNum + 5, unit.WindVolUnitStr);//冷媒管外径

            SetCellValue(sheet, 45, ExcelPageSetup.SerialNum, LanguageHelper.GetControlLanguage("W20020"));//室外机代码S
            SetCellValue(sheet, 45, ExcelPageSetup.SerialNum + 1, LanguageHelper.GetControlLanguage("R0029"));//气管内径
            SetCellValue(sheet, 45, ExcelPageSetup.SerialNum + 2, LanguageHelper.GetControlLanguage("R0030"));//液管内径
            SetCellValue(sheet, 45, ExcelPageSetup.SerialNum + 3, LanguageHelper.GetControlLanguage("R0031"));//气管外径
            SetCellValue(sheet, 45, ExcelPageSetup.SerialNum + 4, LanguageHelper.GetControlLanguage("R0032"));//液管外径
            SetCellValue(sheet, 45, ExcelPageSetup.SerialNum + 5, LanguageHelper.GetControlLanguage("R0033"));//配管明细

            // Four of the five unit cells in row 46 get the literal text "A"; only offset +2 takes
            // a value from PreferenceUnits.
            SetCellValue(sheet, 46, ExcelPageSetup.SerialNum + 1, "A");//气管内径
            SetCellValue(sheet, 46, ExcelPageSetup.SerialNum + 2, unit.WringDiaUnitStr);//液管内径
            SetCellValue(sheet, 46, ExcelPageSetup.SerialNum + 3, "A");//气管外径
            SetCellValue(sheet, 46, ExcelPageSetup.SerialNum + 4, "A");//液管外径
            SetCellValue(sheet, 46, ExcelPageSetup.SerialNum + 5, "A");//配管明细
        }

        /// <summary>
        /// Copies the CoverInfo fields as they are into fixed cells of the cover sheet. Values go
        /// in two columns, SerialNum+2 and SerialNum+5, and the version field goes near the top at
        /// row 1. The writes are not in row order, so each line's row and column must be read on
        /// its own when the cover layout changes.
        /// </summary>
        private static void OutputCoverToexcel(CoverInfo project, ISheet sheet)
        {
            SetCellValue(sheet, 18, ExcelPageSetup.SerialNum + 2, project.m_ProjectName);      //项目名称
            SetCellValue(sheet, 20, ExcelPageSetup.SerialNum + 2, project.m_ProjectAddress);   //项目地点
            SetCellValue(sheet, 18, ExcelPageSetup.SerialNum + 5, project.m_Date);             //日期
            SetCellValue(sheet, 23, ExcelPageSetup.SerialNum + 2, project.m_ClienName);        //业主单位
            SetCellValue(sheet, 23, ExcelPageSetup.SerialNum + 5, project.m_Company);      //业主公司
            SetCellValue(sheet, 24, ExcelPageSetup.SerialNum + 5, project.m_Telphone);       //业主单位电话
            SetCellValue(sheet, 25, ExcelPageSetup.SerialNum + 2, project.m_Address);          //业主单位地址
            SetCellValue(sheet, 1, ExcelPageSetup.SerialNum + 6, project.m_Version);           //版本号
            SetCellValue(sheet, 27, ExcelPageSetup.SerialNum + 2, project.m_DesignerName);     //设计单位
            SetCellValue(sheet, 27, ExcelPageSetup.SerialNum + 5, project.m_DesignerCompany); //设计公司
            SetCellValue(sheet, 28, ExcelPageSetup.SerialNum + 5, project.m_DesignerTelphone);   //设计单位电话
            SetCellValue(sheet, 29, ExcelPageSetup.SerialNum + 2, project.m_DesignerAddress);  //设计单位地址
        }
        #endregion

        #region 简略函数
        /// <summary>
        /// Writes each abbreviation pair as one table row: a running number, the key and the value.
        /// Rows start at ExcelPageSetup.ResultInstructionsRow and follow the order in which the
        /// dictionary is enumerated. An empty dictionary writes nothing and leaves the sheet
        /// unchanged.
        /// </summary>
        private static void ExportAbbreviations(ISheet sheet, Dictionary<string, string> abbreviations)
        {
            // nIndex is the zero-based sheet row for the current entry; it goes up by one per
            // entry, so the entries fill consecutive rows.
            int nIndex = ExcelPageSetup.ResultInstructionsRow;
            foreach (var item in abbreviations)
            {
                // The first entry is written into the existing row at ResultInstructionsRow with
                // no insertion or merging. Each later entry gets a new row, so content below the
                // table is pushed down instead of being overwritten.
                if (nIndex > ExcelPageSetup.ResultInstructionsRow)
                {
                    // The row above, the one just filled by the previous entry, is passed to
                    // MyInsertRow together with the new row's index and a count of 1.
                    IRow rrow = sheet.GetRow(nIndex - 1);
                    MyInsertRow(sheet, nIndex, 1, rrow);
                    // The new row gets three merged ranges covering SerialNum to SerialNum+1,
                    // SerialNum+2 to SerialNum+5 and SerialNum+6 to SerialNum+14. These are the
                    // cells that the number, key and value below are written into.
                    sheet.AddMergedRegion(new CellRangeAddress(nIndex, nIndex, ExcelPageSetup.SerialNum, ExcelPageSetup.SerialNum + 1));
                    sheet.AddMergedRegion(new CellRangeAddress(nIndex, nIndex, ExcelPageSetup.SerialNum + 2, ExcelPageSetup.SerialNum + 5));
                    sheet.AddMergedRegion(new CellRangeAddress(nIndex, nIndex, ExcelPageSetup.SerialNum + 6, ExcelPageSetup.SerialNum + 14));
                }
                // The running number counts from 1 no matter where the table starts: for the third
                // entry, nIndex is ResultInstructionsRow + 2, so the cell reads "3".
                SetCellValue(sheet, nIndex, ExcelPageSetup.SerialNum, Convert.ToString(nIndex - ExcelPageSetup.ResultInstructionsRow + 1));
                // The key goes in the first cell of the middle merged range and the value in the
                // first cell of the wide range at SerialNum+6.
                SetCellValue(sheet, nIndex, ExcelPageSetup.SerialNum + 2, item.Key);
                SetCellValue(sheet, nIndex, ExcelPageSetup.SerialNum + 6, item.Value);
                nIndex++;
            }
        }
        #endregion
    }
}
