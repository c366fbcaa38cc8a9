/*
 * Writes each VRF system of a report into six consecutive sheets of an NPOI HSSF workbook, which
 * must already hold those sheets in that order. Each writer fills fixed cells of its sheet's
 * template. For lists, NextDataRow fills the first data row and inserts formatted rows below for
 * the others. A running addRowNum shifts the start row of each later block by the number of rows
 * already inserted. The caller passes sheetIndex by reference and reads it back afterwards to find
 * where later sheets begin.
 */
using System;
using System.Collections.Generic;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using VRFCommon;
using VRFModel.Enum;
using VRFSelector.Common;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    public partial class NPOIHelper
    {
        /// <summary>
        /// 导出 VRF 系统信息：每个 VRF 系统依 SetSheetClone 的顺序占 6 个 sheet
        /// （System、IDU、Piping、Wiring、Refrigerant、System Proposal）
        /// </summary>
        public static void ExportVRFSysInfo(Report ReportInfo, HSSFWorkbook wk, PreferenceUnits unit, PreferencePrices price, ICellStyle style, IFont font, ref int sheetIndex)
        {
            // The loop walks the systems in report order. Sheet positions are consumed in the same
            // order, and sheetIndex is shared across all systems.
            for (int i = 0; i < ReportInfo.m_ReportSys.Count; i++)
            {
                ReportSys sys = ReportInfo.m_ReportSys[i];
                // Non-VRF systems are skipped without advancing sheetIndex, so their sheets must
                // not sit in this run of sheets.
                if (sys.m_SelectorType != SelectorType.VRF)
                {
                    continue;
                }
                // Each sheet is filled first and then renamed to the system name plus its section
                // number.
                OutputVRFSystemToexcel(sys, wk.GetSheetAt(sheetIndex));
                wk.SetSheetName(sheetIndex, sys.m_SystemName + "-3.2");
                sheetIndex++;

                OutputVRFIDUToexcel(sys, wk.GetSheetAt(sheetIndex));
                wk.SetSheetName(sheetIndex, sys.m_SystemName + "-3.3");
                sheetIndex++;

                OutputVRFPipingToexcel(sys, wk.GetSheetAt(sheetIndex), unit);
                wk.SetSheetName(sheetIndex, sys.m_SystemName + "-3.4");
                sheetIndex++;

                OutputVRFWiringToexcel(sys, wk.GetSheetAt(sheetIndex));
                wk.SetSheetName(sheetIndex, sys.m_SystemName + "-3.5");
                sheetIndex++;

                OutputVRFRefrigerantToexcel(sys, wk.GetSheetAt(sheetIndex));
                wk.SetSheetName(sheetIndex, sys.m_SystemName + "-3.6");
                sheetIndex++;

                // The flag from configInfo.IsShowPrice() picks between the two proposal layouts.
                // The template sheet at this index must match it.
                OutputVRFSystemProposalToexcel(sys, wk.GetSheetAt(sheetIndex), configInfo.IsShowPrice());
                wk.SetSheetName(sheetIndex, sys.m_SystemName + "-3.7");
                sheetIndex++;
            }
        }

        /// <summary>
        /// 数据行：第一项写模板行，之后每项在其下插入一行（复制上一行的格式）
        /// </summary>
        private static int NextDataRow(ISheet sheet, int row, int firstRow, ref int addRowNum)
        {
            // The first item reuses the template row. Each later item inserts one row at its own
            // position. For example, with firstRow 8, items go to 8, 9 (insert) and 10 (insert),
            // and addRowNum grows by 2.
            if (row > firstRow)
            {
                // The copied format comes from the row just above, which is the previous item's
                // row.
                MyInsertRow(sheet, row, 1, sheet.GetRow(row - 1));
                addRowNum++;
            }
            return row;
        }

        /// <summary>
        /// 3.1 设计条件、3.2 室外机详情（行号见 ReSetSystemContent）
        /// </summary>
        private static void OutputVRFSystemToexcel(ReportSys sys, ISheet sheet)
        {
            OdrDetail od = sys.m_OdrDetails;
            Condition c = od.m_condition;
            // Design conditions use fixed template cells. Row 8 holds indoor values, row 9 outdoor
            // values and row 10 altitude.
            SetCellValue(sheet, 8, 3, c.m_InDBTC);
            SetCellValue(sheet, 8, 5, c.m_InWBTC);
            SetCellValue(sheet, 8, 7, c.m_InRelativeHumidityC);
            SetCellValue(sheet, 8, 9, c.m_InDBTH);
            SetCellValue(sheet, 8, 11, c.m_InWBTH);
            SetCellValue(sheet, 8, 13, c.m_InRelativeHumidityH);
            SetCellValue(sheet, 9, 3, c.m_OutDBTC);
            SetCellValue(sheet, 9, 5, c.m_OutWBTC);
            SetCellValue(sheet, 9, 7, c.m_OutRelativeHumidityC);
            SetCellValue(sheet, 9, 9, c.m_OutDBTH);
            SetCellValue(sheet, 9, 11, c.m_OutWBTH);
            // Water-source outdoor units show "-" for heating outdoor relative humidity.
            SetCellValue(sheet, 9, 13, od.m_IsWater ? "-" : c.m_OutRelativeHumidityH);
            SetCellValue(sheet, 10, 3, c.m_Altitude);

            SetCellValue(sheet, 15, 1, sys.m_SystemName);
            SetCellValue(sheet, 15, 3, od.m_Model);
            SetCellValue(sheet, 15, 6, od.m_BasicUnit);
            SetCellValue(sheet, 15, 9, od.m_TotalIdrCapa);
            SetCellValue(sheet, 15, 11, od.m_TotalOdrCapa);
            SetCellValue(sheet, 15, 13, od.m_ConnectionRatio);
            SetCellValue(sheet, 15, 14, od.m_MaxIDUUseAtTheSameTimeFactor_C);

            SetCellValue(sheet, 19, 3, od.m_TotalIdrReqTC);
            SetCellValue(sheet, 19, 5, od.m_RtTC);
            SetCellValue(sheet, 19, 7, od.m_ActlTc);
            SetCellValue(sheet, 19, 9, od.m_RtPIC);
            SetCellValue(sheet, 19, 11, od.m_ActlPIC);
            SetCellValue(sheet, 19, 13, od.EER);
            SetCellValue(sheet, 20, 3, od.m_TotalIdrReqH);
            SetCellValue(sheet, 20, 5, od.m_RtH);
            SetCellValue(sheet, 20, 7, od.m_ActlH);
            SetCellValue(sheet, 20, 9, od.m_RtPIH);
            SetCellValue(sheet, 20, 11, od.m_ActlPIH);
            SetCellValue(sheet, 20, 13, od.COP);

            // ETAS：与 Word 相同，只写标记为特殊的室外机
            foreach (var etas in od.m_ETAS)
            {
                // Only the first entry marked special is written, and the break ends the search.
                // With no such entry, rows 25–26 keep the template content.
                if (!etas.m_iSpacial)
                    continue;
                SetCellValue(sheet, 25, 1, etas.m_Model);
                SetCellValue(sheet, 25, 6, etas.m_EERDucted);
                SetCellValue(sheet, 25, 8, etas.m_COPDucted);
                SetCellValue(sheet, 25, 10, etas.m_NSCDucted);
                SetCellValue(sheet, 25, 12, etas.m_NSHDucted);
                SetCellValue(sheet, 25, 14, etas.m_SPLDucted);
                SetCellValue(sheet, 26, 6, etas.m_EERCassette);
                SetCellValue(sheet, 26, 8, etas.m_COPCassette);
                SetCellValue(sheet, 26, 10, etas.m_NSCCassette);
                SetCellValue(sheet, 26, 12, etas.m_NSHCassette);
                SetCellValue(sheet, 26, 14, etas.m_SPLCassette);
                break;
            }
        }

        /// <summary>
        /// 3.3 室内机详情：普通室内机、热水机（"10000"）、新风机（"10001"/"10040"），分组同 Word
        /// </summary>
        private static void OutputVRFIDUToexcel(ReportSys sys, ISheet sheet)
        {
            // Units are grouped by substring matches on translated text, so the grouping depends
            // on the current language strings.
            List<IdrDgnContext> contexts = sys.m_IdrDetails.m_IdrDgnContext;
            string k10000 = LanguageHelper.GetControlLanguage("10000"), k10001 = LanguageHelper.GetControlLanguage("10001"),
                k10015 = LanguageHelper.GetControlLanguage("10015"), k10040 = LanguageHelper.GetControlLanguage("10040");
            // Descriptions that contain the 10015 text are excluded here and match neither other
            // group, so those units appear in no block.
            List<IdrDgnContext> normals = contexts.FindAll(item => !item.m_Describe.Contains(k10001) && !item.m_Describe.Contains(k10000) && !item.m_Describe.Contains(k10015) && !item.m_Describe.Contains(k10040));
            List<IdrDgnContext> waters = contexts.FindAll(item => item.m_Describe.Contains(k10000));
            List<IdrDgnContext> freshAirs = contexts.FindAll(item => item.m_Describe.Contains(k10001) || item.m_Describe.Contains(k10040));

            int addRowNum = 0;
            // Every block uses the template's row positions plus the rows inserted so far. For
            // example, three normal units add 2 rows, so the water block starts at 14.
            int row = 8;
            foreach (IdrDgnContext idc in normals)
            {
                row = NextDataRow(sheet, row, 8, ref addRowNum);
                SetIDUCapacityRow(sheet, row, idc);
                row++;
            }

            int first = 12 + addRowNum;
            row = first;
            foreach (IdrDgnContext idc in waters)
            {
                row = NextDataRow(sheet, row, first, ref addRowNum);
                SetCellValue(sheet, row, 1, idc.m_Name);
                SetCellValue(sheet, row, 3, idc.m_Model);
                SetCellValue(sheet, row, 9, idc.m_strComponentModelCustomer);
                row++;
            }
            // Water units are written twice: once for model data and once for capacity, each in
            // its own block.
            first = 17 + addRowNum;
            row = first;
            foreach (IdrDgnContext idc in waters)
            {
                row = NextDataRow(sheet, row, first, ref addRowNum);
                SetIDUCapacityRow(sheet, row, idc);
                row++;
            }

            first = 23 + addRowNum;
            row = first;
            foreach (IdrDgnContext idc in freshAirs)
            {
                row = NextDataRow(sheet, row, first, ref addRowNum);
                SetCellValue(sheet, row, 1, idc.m_Name);
                SetCellValue(sheet, row, 2, idc.m_Model);
                SetCellValue(sheet, row, 4, idc.m_TmpC);
                SetCellValue(sheet, row, 5, idc.m_TmpC_WB);
                SetCellValue(sheet, row, 6, idc.m_TmpH);
                SetCellValue(sheet, row, 7, idc.m_TmpH_WB);
                SetCellValue(sheet, row, 8, idc.m_RtTC);
                SetCellValue(sheet, row, 9, idc.m_RtH);
                SetCellValue(sheet, row, 10, idc.m_RtAirflow);
                SetCellValue(sheet, row, 12, idc.m_RtESP);
                SetCellValue(sheet, row, 13, idc.m_DgnAirflow);
                SetCellValue(sheet, row, 15, idc.m_DgnESP);
                row++;
            }
        }

        /// <summary>
        /// Fills one capacity row. Columns 4–7 hold design temperatures, 8–10 required values,
        /// 11–13 rated values, and 14–16 actual values.
        /// </summary>
        private static void SetIDUCapacityRow(ISheet sheet, int row, IdrDgnContext idc)
        {
            SetCellValue(sheet, row, 1, idc.m_Name);
            SetCellValue(sheet, row, 2, idc.m_Model);
            SetCellValue(sheet, row, 4, idc.m_TmpC);
            SetCellValue(sheet, row, 5, idc.m_TmpC_WB);
            SetCellValue(sheet, row, 6, idc.m_TmpH);
            SetCellValue(sheet, row, 7, idc.m_TmpH_WB);
            SetCellValue(sheet, row, 8, idc.m_ReqTC);
            SetCellValue(sheet, row, 9, idc.m_ReqSC);
            SetCellValue(sheet, row, 10, idc.m_ReqH);
            SetCellValue(sheet, row, 11, idc.m_RtTC);
            SetCellValue(sheet, row, 12, idc.m_RtTC);
            SetCellValue(sheet, row, 13, idc.m_RtH);
            SetCellValue(sheet, row, 14, idc.m_ActlTC);
            SetCellValue(sheet, row, 15, idc.m_ActlSC);
            SetCellValue(sheet, row, 16, idc.m_ActlH);
        }

        /// <summary>
        /// 3.4 配管：室内机配管长度、系统配管、管材、变径管（行号见 ReSetPipeContent），再写配管限制
        /// </summary>
        private static void OutputVRFPipingToexcel(ReportSys sys, ISheet sheet, PreferenceUnits unit)
        {
            Pipings pipings = sys.m_Pipings;
            int addRowNum = 0;
            // Indoor unit piping lengths start at template row 7. The four later blocks start at
            // 12, 16 and 21, each shifted by addRowNum.
            int row = 7;
            foreach (VRFProject.Report.IndoorUnitPipingInformation info in pipings.m_IndoorUnitPipingInformation)
            {
                row = NextDataRow(sheet, row, 7, ref addRowNum);
                SetCellValue(sheet, row, 1, info.m_Name);
                SetCellValue(sheet, row, 2, info.m_Model);
                SetCellValue(sheet, row, 5, Convert.ToString(info.m_ActLengthFromFirstODU));
                SetCellValue(sheet, row, 6, Convert.ToString(info.m_EqtLengthFromFirstODU));
                SetCellValue(sheet, row, 7, Convert.ToString(info.m_ActLengthFromFirstBranch));
                SetCellValue(sheet, row, 8, Convert.ToString(info.m_EqtLengthFromFirstBranch));
                SetCellValue(sheet, row, 9, Convert.ToString(info.m_ActLengthFromNearestBranch));
                SetCellValue(sheet, row, 10, Convert.ToString(info.m_EqtLengthFromNearestBranch));
                SetCellValue(sheet, row, 11, info.m_LowerThanODU);
                SetCellValue(sheet, row, 14, info.m_UpperThanODU);
                row++;
            }

            int first = 12 + addRowNum;
            row = first;
            foreach (SysPiping info in pipings.m_SysPiping)
            {
                row = NextDataRow(sheet, row, first, ref addRowNum);
                // An empty location is shown as "-".
                SetCellValue(sheet, row, 1, info.m_Location == "" ? "-" : info.m_Location);
                SetCellValue(sheet, row, 5, info.m_Liquid);
                SetCellValue(sheet, row, 7, info.m_GasLow);
                SetCellValue(sheet, row, 9, info.m_GasHigh);
                SetCellValue(sheet, row, 11, info.m_TotalLength);
                SetCellValue(sheet, row, 14, info.m_NELBOWS);
                row++;
            }

            first = 16 + addRowNum;
            row = first;
            foreach (Pipes pipedata in pipings.m_Pipes)
            {
                row = NextDataRow(sheet, row, first, ref addRowNum);
                SetCellValue(sheet, row, 1, pipedata.m_PipediaCol);
                SetCellValue(sheet, row, 3, pipedata.m_PipediaCol_Imperial);
                SetCellValue(sheet, row, 5, pipedata.m_Thickness);
                SetCellValue(sheet, row, 7, pipedata.m_PipingType);
                SetCellValue(sheet, row, 9, pipedata.m_Length_Liquid.ToString());
                SetCellValue(sheet, row, 11, pipedata.m_Length_Gas.ToString());
                SetCellValue(sheet, row, 13, pipedata.m_Length_GasH.ToString());
                SetCellValue(sheet, row, 15, pipedata.m_Length.ToString());
                row++;
            }

            first = 21 + addRowNum;
            row = first;
            foreach (VRFProject.Piping.PipingComponent.VariablePipe info in pipings.m_VariablePipe)
            {
                row = NextDataRow(sheet, row, first, ref addRowNum);
                SetCellValue(sheet, row, 1, info.m_DevName);
                SetCellValue(sheet, row, 3, info.m_strModelCustomer);
                // Reducer sizes are written in the user's chosen pipe dimension unit.
                SetCellValue(sheet, row, 6, info.BranchSide.GetValue(unit.PipeDimensionUnit));
                SetCellValue(sheet, row, 9, info.PipeSide.GetValue(unit.PipeDimensionUnit));
                SetCellValue(sheet, row, 12, info.m_Position);
                row++;
            }

            // The piping-limit section gets the final addRowNum so it can shift its rows, and a
            // flag for whether any reducer was listed.
            ExportPipingLimita(pipings, sheet, addRowNum, unit, pipings.m_VariablePipe.Count > 0);
        }

        /// <summary>
        /// 3.5 配线：室外机、室内机的电源与配线（行号见 ReSetWiringContent）
        /// </summary>
        private static void OutputVRFWiringToexcel(ReportSys sys, ISheet sheet)
        {
            OdrDetail od = sys.m_OdrDetails;
            Wirings wirings = sys.m_Wirings;
            int addRowNum = 0;
            int row = 7;
            // 基本机组名含 "+" 时系统带环境服务器，先写一行
            bool isEnvService = od.m_BasicUnit.Contains("+");
            if (isEnvService)
            {
                SetCellValue(sheet, row, 1, sys.m_SystemName);
                SetCellValue(sheet, row, 3, od.m_Model);
                SetCellValue(sheet, row, 6, LanguageHelper.GetControlLanguage("R0149"));
                SetCellValue(sheet, row, 7, od.m_PowerSupply);
                row++;
            }
            foreach (VRFProject.Wring.WringDevice.W_ODU wODU in wirings.m_ODUs)
            {
                VRFModel.OutdoorUnit.BasicUnit baseUnit = wODU.m_ODU;
                row = NextDataRow(sheet, row, 7, ref addRowNum);
                // When that combined line is present, each outdoor unit row shows "/" instead of
                // the system name.
                SetCellValue(sheet, row, 1, isEnvService ? "/" : sys.m_SystemName);
                SetCellValue(sheet, row, 3, baseUnit.m_strModelCustomer);
                SetCellValue(sheet, row, 6, LanguageHelper.GetControlLanguage("W12073"));
                SetCellValue(sheet, row, 7, od.m_PowerSupply);
                SetCellValue(sheet, row, 9, "/");
                SetCellValue(sheet, row, 10, "/");
                SetCellValue(sheet, row, 11, "/");
                // Electrical data is matched on the standard model name. With no match, columns
                // 12–15 keep the template content.
                OdrElectricCollocate electric = od.m_ElectricCollocates.Find(item => item.m_ModelStand == baseUnit.m_strModel);
                if (electric != null)
                {
                    SetCellValue(sheet, row, 12, electric.m_Breaker);
                    SetCellValue(sheet, row, 13, electric.m_Wiresectioncores);
                    SetCellValue(sheet, row, 14, electric.m_MCA);
                    SetCellValue(sheet, row, 15, electric.m_MOP);
                }
                row++;
            }
            foreach (VRFProject.Wring.WringDevice.W_IDU wIDU in wirings.m_IDUs)
            {
                VRFProject.IndoorUnit.SystemIDU idu = wIDU.m_IDU;
                // Buffer tanks show "-" for power supply and wire size.
                bool isBufferTank = idu.m_IDUInfo.m_IDUType == IDUType.BufferTankF;
                row = NextDataRow(sheet, row, 7, ref addRowNum);
                SetCellValue(sheet, row, 1, idu.m_IDUName);
                SetCellValue(sheet, row, 3, idu.m_IDUInfo.m_strModelCustomer);
                SetCellValue(sheet, row, 6, LanguageHelper.GetControlLanguage("W12074"));
                // Matched by the unit's own guid. With no match, columns 7–13 keep the template
                // content.
                IdrElectricCollocate electric = sys.m_IdrDetails.m_IdrElectricCollocate.Find(item => item.id == idu.m_GuidSelf);
                if (electric != null)
                {
                    SetCellValue(sheet, row, 7, isBufferTank ? "-" : electric.m_PowerSupply);
                    SetCellValue(sheet, row, 9, electric.m_PIC);
                    SetCellValue(sheet, row, 10, electric.m_PIH);
                    SetCellValue(sheet, row, 11, electric.m_MaxPI);
                    SetCellValue(sheet, row, 12, electric.m_Breaker);
                    SetCellValue(sheet, row, 13, isBufferTank ? "-" : electric.m_Wiresectioncores);
                }
                SetCellValue(sheet, row, 14, "/");
                SetCellValue(sheet, row, 15, "/");
                row++;
            }
        }

        /// <summary>
        /// 3.6 制冷剂：室外机（组合机时先写组合型号）与各基本机组的充填量（行号见 ReSetRefrigerantContent）
        /// </summary>
        private static void OutputVRFRefrigerantToexcel(ReportSys sys, ISheet sheet)
        {
            OdrDetail od = sys.m_OdrDetails;
            int addRowNum = 0;
            int row = 7;
            // System-wide refrigerant totals always go into the first data row, columns 9, 11 and
            // 13.
            SetCellValue(sheet, row, 9, od.m_ExRefrigerant);
            SetCellValue(sheet, row, 11, od.m_TotalRefrigerant);
            SetCellValue(sheet, row, 13, od.m_Refrigerant);
            // A combination unit first gets a row holding the combined model, so its basic units
            // start on the next row and insert rows from the first one.
            if (od.m_BasicUnit.Contains("+"))
            {
                SetCellValue(sheet, row, ExcelPageSetup.SerialNum, od.m_Model);
                SetCellValue(sheet, row, 5, LanguageHelper.GetControlLanguage("S10003"));
                SetCellValue(sheet, row, 7, "-");
                row++;
            }
            foreach (VRFModel.OutdoorUnit.BasicUnit unitBasic in od.m_BasicUnitList)
            {
                row = NextDataRow(sheet, row, 7, ref addRowNum);
                SetCellValue(sheet, row, ExcelPageSetup.SerialNum, unitBasic.m_strModelCustomer);
                SetCellValue(sheet, row, 5, LanguageHelper.GetControlLanguage("R008"));
                SetCellValue(sheet, row, 7, Convert.ToString(unitBasic.m_RefCharge.UIValue));
                row++;
            }
        }

        /// <summary>
        /// 3.7 系统方案：系统、室外机组合、室内机组合。显示单价时用 "System Proposal" 模板（含制热与能力比列），
        /// 否则用 "System Proposal_1"（各块起始行见 ReSetSystemProposalContent / ReSetSystemProposal_1Content）
        /// </summary>
        private static void OutputVRFSystemProposalToexcel(ReportSys sys, ISheet sheet, bool isFull)
        {
            OdrDetail od = sys.m_OdrDetails;
            int addRowNum = 0;
            // The system line always sits in row 6, numbered "1". The heating capacity and ratio
            // columns are filled only in the full layout.
            SetCellValue(sheet, 6, ExcelPageSetup.SerialNum, "1");
            SetCellValue(sheet, 6, 3, od.m_Model);
            SetCellValue(sheet, 6, 7, od.m_SeriseName);
            SetCellValue(sheet, 6, 11, od.m_RtTC);
            if (isFull)
            {
                SetCellValue(sheet, 6, 13, od.m_RtH);
                SetCellValue(sheet, 6, 15, od.m_ConnectionRatio);
            }

            // addRowNum is still 0 here, so the outdoor block starts at row 11 in the full layout
            // and row 10 otherwise.
            int first = (isFull ? 11 : 10) + addRowNum;
            int row = first;
            // Row numbers start again at 1 for each block.
            int i = 1;
            foreach (VRFModel.OutdoorUnit.BasicUnit unitBasic in od.m_BasicUnitList)
            {
                row = NextDataRow(sheet, row, first, ref addRowNum);
                SetCellValue(sheet, row, ExcelPageSetup.SerialNum, i + "");
                SetCellValue(sheet, row, 3, unitBasic.m_strModelCustomer);
                SetCellValue(sheet, row, 7, od.m_SeriseName);
                SetCellValue(sheet, row, 11, Convert.ToString(unitBasic.m_douCapa_C.UIValue_Capa));
                if (isFull)
                {
                    SetCellValue(sheet, row, 13, Convert.ToString(unitBasic.m_douCapa_H.UIValue_Capa));
                }
                row++;
                i++;
            }

            // The indoor block starts at 16 or 14, shifted by the rows the outdoor block inserted.
            first = (isFull ? 16 : 14) + addRowNum;
            row = first;
            i = 1;
            foreach (IdrDgnContext idc in sys.m_IdrDetails.m_IdrDgnContext)
            {
                row = NextDataRow(sheet, row, first, ref addRowNum);
                SetCellValue(sheet, row, ExcelPageSetup.SerialNum, i + "");
                SetCellValue(sheet, row, 3, idc.m_Model);
                SetCellValue(sheet, row, 5, idc.m_Describe);
                SetCellValue(sheet, row, 11, idc.m_RtTC);
                if (isFull)
                {
                    SetCellValue(sheet, row, 13, idc.m_RtH);
                }
                row++;
                i++;
            }
            if (isFull)
            {
                // The connection ratio cell sits below both blocks, so its row is shifted by every
                // inserted row.
                SetCellValue(sheet, 19 + addRowNum, 15, od.m_ConnectionRatio);
            }
        }
    }
}
