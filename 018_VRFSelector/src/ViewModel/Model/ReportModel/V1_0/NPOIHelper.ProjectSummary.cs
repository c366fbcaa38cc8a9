/*
 * Fills prepared workbook sheets from a Report: ExportProjectSummary writes equipment, pipe and
 * accessory lists into three row blocks of one sheet plus a total row, while ExportWiringGroupInfo
 * and ExportControlGroupInfo each fill one existing sheet per group. Every list uses the same
 * pattern: the first entry is written into the row already in the sheet, and each further entry
 * inserts a copy of the row above through MyInsertRow, re-adds the column merges and raises
 * nInsertCount. Fixed row numbers further down are then read as their base value plus
 * nInsertCount. The group exporters share sheetIndex by ref, so the order in which the caller
 * invokes them decides which sheets each one fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using VRFCommon;
using VRFCommon.OEMConfigManager;
using VRFCommon.Units;
using VRFCommon.Units.Enum;
using VRFSelector.Common;
using Xceed.Words.NET;

using VRFSelector.ViewModel.Model.ReportModel.V1_0;
using RegisterDll;
using VRFModel.Enum;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    public partial class NPOIHelper
    {

        /// <summary>
        /// Writes three blocks that start at sheet rows 7, 12 and 17 and a total at row 19, each
        /// shifted by the rows inserted before it. Example: three outdoor units fill rows 7, 8 and
        /// 9 with two inserts, so the controller block starts at 12 + 2 = 14, and with no other
        /// inserts the total lands on row 21.
        /// </summary>
        private static void ExportProjectSummary(ISheet sheet, Report reportInfo, PreferenceUnits unit, PreferencePrices price)
        {
            // Must rise by one on every MyInsertRow call, because each base row number below the
            // current block is read as base plus this value.
            int nInsertCount = 0;//插入行个数
            // Accumulated only inside the price branches, so it stays 0 when prices are hidden,
            // and in that case it is never written.
            double dTotalPrice = 0;//总价
            ProjectProposal projectProposal = reportInfo.m_ProjectProposal;

            #region 输出ODAC
            // Outdoor and indoor units share this block and this counter; indoor rows continue
            // directly after the last outdoor row.
            int nODAC = 7 + nInsertCount;
            foreach (ProposalBasicInfo item in projectProposal.m_DictODAC)
            {
                // False only for the block's first entry, which reuses the existing row. Each
                // insert raises both this counter and nInsertCount by one, so later entries stay
                // one ahead. Example: item one goes to row 7 with no insert; item two sees 8 > 7,
                // inserts row 8 and sets nInsertCount to 1; item three sees 9 > 8.
                if (nODAC > 7 + nInsertCount)
                {
                    // The new row copies the row just written, which is either the original sheet
                    // row or an earlier copy, so its formatting carries down the list.
                    IRow sourceRow = sheet.GetRow(nODAC - 1);
                    MyInsertRow(sheet, nODAC, 1, sourceRow);
                    // The six merges match the six cells written below at columns 1, 3, 7, 11, 13
                    // and 15: type, model, description, quantity, unit price and total price. They
                    // are added here so an inserted row has the same layout as the original row.
                    sheet.AddMergedRegion(new CellRangeAddress(nODAC, nODAC, 1, 2));
                    sheet.AddMergedRegion(new CellRangeAddress(nODAC, nODAC, 3, 6));
                    sheet.AddMergedRegion(new CellRangeAddress(nODAC, nODAC, 7, 10));
                    sheet.AddMergedRegion(new CellRangeAddress(nODAC, nODAC, 11, 12));
                    sheet.AddMergedRegion(new CellRangeAddress(nODAC, nODAC, 13, 14));
                    sheet.AddMergedRegion(new CellRangeAddress(nODAC, nODAC, 15, 16));
                    nInsertCount++;
                }

                // The type's description is passed through LanguageHelper.GetControlLanguage
                // before it is written.
                SetCellValue(sheet, nODAC, 1, LanguageHelper.GetControlLanguage(item.m_Type.ToDescription()));

                SetCellValue(sheet, nODAC, 3, item.m_Model);

                SetCellValue(sheet, nODAC, 7, item.m_Describe);

                // Quantity is the integer count as plain text, with no unit suffix.
                SetCellValue(sheet, nODAC, 11, System.Convert.ToString(item.m_CountInt));
                // Columns 13 and 15 and the running total are filled only when
                // configInfo.IsShowPrice() is true; otherwise those cells keep what the sheet
                // already holds.
                if (configInfo.IsShowPrice())
                {
                    // The unit-price cell is the number followed by the suffix GetUnitStr returns
                    // for this item's device type and the current UnitsSetting.CalcType; the
                    // total-price cell gets no suffix.
                    string strUnit = GetUnitStr(item.m_deviceType, UnitsSetting.CalcType, price);

                    SetCellValue(sheet, nODAC, 13, System.Convert.ToString(item.m_Price) + strUnit);
                    // The grand total adds m_TotalPrice as given; the count and unit price are not
                    // multiplied here.
                    dTotalPrice += item.m_TotalPrice;
                    SetCellValue(sheet, nODAC, 15, System.Convert.ToString(item.m_TotalPrice));
                }
                nODAC++;
            }
            #endregion

            #region 室内机
            // Uses the same test against 7 + nInsertCount. If the outdoor list was empty, the
            // first indoor unit takes row 7; otherwise every indoor unit inserts a row.
            foreach (ProposalBasicInfo item in projectProposal.m_Mode)
            {
                if (nODAC > 7 + nInsertCount)
                {
                    IRow sourceRow = sheet.GetRow(nODAC - 1);
                    MyInsertRow(sheet, nODAC, 1, sourceRow);
                    sheet.AddMergedRegion(new CellRangeAddress(nODAC, nODAC, 1, 2));
                    sheet.AddMergedRegion(new CellRangeAddress(nODAC, nODAC, 3, 6));
                    sheet.AddMergedRegion(new CellRangeAddress(nODAC, nODAC, 7, 10));
                    sheet.AddMergedRegion(new CellRangeAddress(nODAC, nODAC, 11, 12));
                    sheet.AddMergedRegion(new CellRangeAddress(nODAC, nODAC, 13, 14));
                    sheet.AddMergedRegion(new CellRangeAddress(nODAC, nODAC, 15, 16));
                    nInsertCount++;
                }

                SetCellValue(sheet, nODAC, 1, LanguageHelper.GetControlLanguage(item.m_Type.ToDescription()));

                SetCellValue(sheet, nODAC, 3, item.m_Model);

                SetCellValue(sheet, nODAC, 7, item.m_Describe);

                SetCellValue(sheet, nODAC, 11, System.Convert.ToString(item.m_CountInt));
                if (configInfo.IsShowPrice())
                {
                    string strUnit = GetUnitStr(item.m_deviceType, UnitsSetting.CalcType, price);
                    SetCellValue(sheet, nODAC, 13, System.Convert.ToString(item.m_Price) + strUnit);
                    dTotalPrice += item.m_TotalPrice;
                    SetCellValue(sheet, nODAC, 15, System.Convert.ToString(item.m_TotalPrice));
                }
                nODAC++;
            }
            #endregion

            // The second block starts at row 12 plus all rows the first block inserted.
            // Controllers, branches, m_Dict_RE_Pipe entries, m_EXV entries, safety alarms and
            // block valves all advance this one counter, in that order.
            int n1ODAC = 12 + nInsertCount;
            #region 输出Controller
            foreach (ProposalBasicInfo item in projectProposal.m_Controller)
            {
                // Only the first entry of the whole second block reuses the existing row without
                // inserting, whichever list it comes from.
                if (n1ODAC > 12 + nInsertCount)
                {
                    IRow sourceRow = sheet.GetRow(n1ODAC - 1);
                    MyInsertRow(sheet, n1ODAC, 1, sourceRow);
                    sheet.AddMergedRegion(new CellRangeAddress(n1ODAC, n1ODAC, 1, 2));
                    sheet.AddMergedRegion(new CellRangeAddress(n1ODAC, n1ODAC, 3, 6));
                    sheet.AddMergedRegion(new CellRangeAddress(n1ODAC, n1ODAC, 7, 10));
                    sheet.AddMergedRegion(new CellRangeAddress(n1ODAC, n1ODAC, 11, 12));
                    sheet.AddMergedRegion(new CellRangeAddress(n1ODAC, n1ODAC, 13, 14));
                    sheet.AddMergedRegion(new CellRangeAddress(n1ODAC, n1ODAC, 15, 16));
                    nInsertCount++;
                }

                SetCellValue(sheet, n1ODAC, 1, LanguageHelper.GetControlLanguage(item.m_Type.ToDescription()));

                SetCellValue(sheet, n1ODAC, 3, item.m_Model);

                SetCellValue(sheet, n1ODAC, 7, item.m_Describe);

                SetCellValue(sheet, n1ODAC, 11, System.Convert.ToString(item.m_CountInt));
                if (configInfo.IsShowPrice())
                {
                    string strUnit = GetUnitStr(item.m_deviceType, UnitsSetting.CalcType, price);
                    SetCellValue(sheet, n1ODAC, 13, System.Convert.ToString(item.m_Price) + strUnit);
                    dTotalPrice += item.m_TotalPrice;
                    SetCellValue(sheet, n1ODAC, 15, System.Convert.ToString(item.m_TotalPrice));
                }
                n1ODAC++;
            }
            #endregion

            #region 输出Branch
            // Branches follow the controllers on the same counter; with no controllers, the first
            // branch takes row 12 + nInsertCount.
            foreach (ProposalBasicInfo item in projectProposal.m_DictBranch)
            {
                if (n1ODAC > 12 + nInsertCount)
                {
                    IRow sourceRow = sheet.GetRow(n1ODAC - 1);
                    MyInsertRow(sheet, n1ODAC, 1, sourceRow);
                    sheet.AddMergedRegion(new CellRangeAddress(n1ODAC, n1ODAC, 1, 2));
                    sheet.AddMergedRegion(new CellRangeAddress(n1ODAC, n1ODAC, 3, 6));
                    sheet.AddMergedRegion(new CellRangeAddress(n1ODAC, n1ODAC, 7, 10));
                    sheet.AddMergedRegion(new CellRangeAddress(n1ODAC, n1ODAC, 11, 12));
                    sheet.AddMergedRegion(new CellRangeAddress(n1ODAC, n1ODAC, 13, 14));
                    sheet.AddMergedRegion(new CellRangeAddress(n1ODAC, n1ODAC, 15, 16));
                    nInsertCount++;
                }

                SetCellValue(sheet, n1ODAC, 1, LanguageHelper.GetControlLanguage(item.m_Type.ToDescription()));

                SetCellValue(sheet, n1ODAC, 3, item.m_Model);

                SetCellValue(sheet, n1ODAC, 7, item.m_Describe);

                SetCellValue(sheet, n1ODAC, 11, System.Convert.ToString(item.m_CountInt));
                if (configInfo.IsShowPrice())
                {
                    string strUnit = GetUnitStr(item.m_deviceType, UnitsSetting.CalcType, price);
                    SetCellValue(sheet, n1ODAC, 13, System.Convert.ToString(item.m_Price) + strUnit);
                    dTotalPrice += item.m_TotalPrice;
                    SetCellValue(sheet, n1ODAC, 15, System.Convert.ToString(item.m_TotalPrice));
                }
                n1ODAC++;
            }
            #endregion



            // This list and the three after it repeat the same steps, so the order of these loops
            // is the row order in the sheet.
            foreach (ProposalBasicInfo item in projectProposal.m_Dict_RE_Pipe)
            {
                if (n1ODAC > 12 + nInsertCount)
                {
                    IRow sourceRow = sheet.GetRow(n1ODAC - 1);
                    MyInsertRow(sheet, n1ODAC, 1, sourceRow);
                    sheet.AddMergedRegion(new CellRangeAddress(n1ODAC, n1ODAC, 1, 2));
                    sheet.AddMergedRegion(new CellRangeAddress(n1ODAC, n1ODAC, 3, 6));
                    sheet.AddMergedRegion(new CellRangeAddress(n1ODAC, n1ODAC, 7, 10));
                    sheet.AddMergedRegion(new CellRangeAddress(n1ODAC, n1ODAC, 11, 12));
                    sheet.AddMergedRegion(new CellRangeAddress(n1ODAC, n1ODAC, 13, 14));
                    sheet.AddMergedRegion(new CellRangeAddress(n1ODAC, n1ODAC, 15, 16));
                    nInsertCount++;
                }

                SetCellValue(sheet, n1ODAC, 1, LanguageHelper.GetControlLanguage(item.m_Type.ToDescription()));

                SetCellValue(sheet, n1ODAC, 3, item.m_Model);

                SetCellValue(sheet, n1ODAC, 7, item.m_Describe);

                SetCellValue(sheet, n1ODAC, 11, System.Convert.ToString(item.m_CountInt));
                if (configInfo.IsShowPrice())
                {
                    string strUnit = GetUnitStr(item.m_deviceType, UnitsSetting.CalcType, price);
                    SetCellValue(sheet, n1ODAC, 13, System.Convert.ToString(item.m_Price) + strUnit);
                    dTotalPrice += item.m_TotalPrice;
                    SetCellValue(sheet, n1ODAC, 15, System.Convert.ToString(item.m_TotalPrice));
                }
                n1ODAC++;
            }

            foreach (ProposalBasicInfo item in projectProposal.m_EXV)
            {
                if (n1ODAC > 12 + nInsertCount)
                {
                    IRow sourceRow = sheet.GetRow(n1ODAC - 1);
                    MyInsertRow(sheet, n1ODAC, 1, sourceRow);
                    sheet.AddMergedRegion(new CellRangeAddress(n1ODAC, n1ODAC, 1, 2));
                    sheet.AddMergedRegion(new CellRangeAddress(n1ODAC, n1ODAC, 3, 6));
                    sheet.AddMergedRegion(new CellRangeAddress(n1ODAC, n1ODAC, 7, 10));
                    sheet.AddMergedRegion(new CellRangeAddress(n1ODAC, n1ODAC, 11, 12));
                    sheet.AddMergedRegion(new CellRangeAddress(n1ODAC, n1ODAC, 13, 14));
                    sheet.AddMergedRegion(new CellRangeAddress(n1ODAC, n1ODAC, 15, 16));
                    nInsertCount++;
                }

                SetCellValue(sheet, n1ODAC, 1, LanguageHelper.GetControlLanguage(item.m_Type.ToDescription()));

                SetCellValue(sheet, n1ODAC, 3, item.m_Model);

                SetCellValue(sheet, n1ODAC, 7, item.m_Describe);

                SetCellValue(sheet, n1ODAC, 11, System.Convert.ToString(item.m_CountInt));
                if (configInfo.IsShowPrice())
                {
                    string strUnit = GetUnitStr(item.m_deviceType, UnitsSetting.CalcType, price);
                    SetCellValue(sheet, n1ODAC, 13, System.Convert.ToString(item.m_Price) + strUnit);
                    dTotalPrice += item.m_TotalPrice;
                    SetCellValue(sheet, n1ODAC, 15, System.Convert.ToString(item.m_TotalPrice));
                }
                n1ODAC++;
            }

            // Safety alarms come after the m_EXV rows and before the block valves, on the same
            // running counter.
            foreach (ProposalBasicInfo item in projectProposal.m_SafetyAlarms)
            {
                if (n1ODAC > 12 + nInsertCount)
                {
                    IRow sourceRow = sheet.GetRow(n1ODAC - 1);
                    MyInsertRow(sheet, n1ODAC, 1, sourceRow);
                    sheet.AddMergedRegion(new CellRangeAddress(n1ODAC, n1ODAC, 1, 2));
                    sheet.AddMergedRegion(new CellRangeAddress(n1ODAC, n1ODAC, 3, 6));
                    sheet.AddMergedRegion(new CellRangeAddress(n1ODAC, n1ODAC, 7, 10));
                    sheet.AddMergedRegion(new CellRangeAddress(n1ODAC, n1ODAC, 11, 12));
                    sheet.AddMergedRegion(new CellRangeAddress(n1ODAC, n1ODAC, 13, 14));
                    sheet.AddMergedRegion(new CellRangeAddress(n1ODAC, n1ODAC, 15, 16));
                    nInsertCount++;
                }

                SetCellValue(sheet, n1ODAC, 1, LanguageHelper.GetControlLanguage(item.m_Type.ToDescription()));

                SetCellValue(sheet, n1ODAC, 3, item.m_Model);

                SetCellValue(sheet, n1ODAC, 7, item.m_Describe);

                SetCellValue(sheet, n1ODAC, 11, System.Convert.ToString(item.m_CountInt));
                if (configInfo.IsShowPrice())
                {
                    string strUnit = GetUnitStr(item.m_deviceType, UnitsSetting.CalcType, price);
                    SetCellValue(sheet, n1ODAC, 13, System.Convert.ToString(item.m_Price) + strUnit);
                    dTotalPrice += item.m_TotalPrice;
                    SetCellValue(sheet, n1ODAC, 15, System.Convert.ToString(item.m_TotalPrice));
                }
                n1ODAC++;
            }

            // Block valves are the last rows of the second block; n1ODAC is not read after this
            // loop.
            foreach (ProposalBasicInfo item in projectProposal.m_BlockValve)
            {
                if (n1ODAC > 12 + nInsertCount)
                {
                    IRow sourceRow = sheet.GetRow(n1ODAC - 1);
                    MyInsertRow(sheet, n1ODAC, 1, sourceRow);
                    sheet.AddMergedRegion(new CellRangeAddress(n1ODAC, n1ODAC, 1, 2));
                    sheet.AddMergedRegion(new CellRangeAddress(n1ODAC, n1ODAC, 3, 6));
                    sheet.AddMergedRegion(new CellRangeAddress(n1ODAC, n1ODAC, 7, 10));
                    sheet.AddMergedRegion(new CellRangeAddress(n1ODAC, n1ODAC, 11, 12));
                    sheet.AddMergedRegion(new CellRangeAddress(n1ODAC, n1ODAC, 13, 14));
                    sheet.AddMergedRegion(new CellRangeAddress(n1ODAC, n1ODAC, 15, 16));
                    nInsertCount++;
                }

                SetCellValue(sheet, n1ODAC, 1, LanguageHelper.GetControlLanguage(item.m_Type.ToDescription()));

                SetCellValue(sheet, n1ODAC, 3, item.m_Model);

                SetCellValue(sheet, n1ODAC, 7, item.m_Describe);

                SetCellValue(sheet, n1ODAC, 11, System.Convert.ToString(item.m_CountInt));
                if (configInfo.IsShowPrice())
                {
                    string strUnit = GetUnitStr(item.m_deviceType, UnitsSetting.CalcType, price);
                    SetCellValue(sheet, n1ODAC, 13, System.Convert.ToString(item.m_Price) + strUnit);
                    dTotalPrice += item.m_TotalPrice;
                    SetCellValue(sheet, n1ODAC, 15, System.Convert.ToString(item.m_TotalPrice));
                }
                n1ODAC++;
            }

            // The third block starts at row 17 plus every insert from the first two blocks. It
            // holds pipe rows, an optional water-pipe row and then accessories.
            int nPipes = 17 + nInsertCount;
            #region 输出Pipes
            foreach (Pipes item in projectProposal.m_DictPipe)
            {
                if (nPipes > 17 + nInsertCount)
                {
                    IRow sourceRow = sheet.GetRow(nPipes - 1);
                    MyInsertRow(sheet, nPipes, 1, sourceRow);
                    sheet.AddMergedRegion(new CellRangeAddress(nPipes, nPipes, 1, 2));
                    sheet.AddMergedRegion(new CellRangeAddress(nPipes, nPipes, 3, 6));
                    sheet.AddMergedRegion(new CellRangeAddress(nPipes, nPipes, 7, 10));
                    sheet.AddMergedRegion(new CellRangeAddress(nPipes, nPipes, 11, 12));
                    sheet.AddMergedRegion(new CellRangeAddress(nPipes, nPipes, 13, 14));
                    sheet.AddMergedRegion(new CellRangeAddress(nPipes, nPipes, 15, 16));
                    nInsertCount++;
                }

                SetCellValue(sheet, nPipes, 1, LanguageHelper.GetControlLanguage(item.m_Type.ToDescription()));

                // The diameter column shows m_PipediaCol when the setting is Decimal and
                // m_PipediaCol_Imperial for any other setting.
                if (UnitsSetting.PipeDimensionUnit == PipeDimensionUnit.Decimal)
                {
                    SetCellValue(sheet, nPipes, 3, item.m_PipediaCol);
                }
                else
                {
                    SetCellValue(sheet, nPipes, 3, item.m_PipediaCol_Imperial);
                }

                SetCellValue(sheet, nPipes, 7, item.m_PipingType);

                // The quantity column holds the pipe length, a space, and unit.LengthUnitStr.
                SetCellValue(sheet, nPipes, 11, item.m_Length.ToString() + " " + unit.LengthUnitStr);
                if (configInfo.IsShowPrice())
                {
                    string strUnit = GetUnitStr(item.m_deviceType, UnitsSetting.CalcType, price);
                    SetCellValue(sheet, nPipes, 13, item.m_Price.ToString() + strUnit);
                    dTotalPrice += item.m_TotalPrice;
                    SetCellValue(sheet, nPipes, 15, item.m_TotalPrice.ToString());
                }
                nPipes++;
            }
            // The water-pipe row is written only for a positive length; a zero or negative length
            // skips it completely.
            if (projectProposal.m_DictPipeWater.m_Length > 0)
            {
                // Unlike the list loops, this row is inserted every time, even as the first row of
                // the block. nInsertCount and nPipes both rise by one, so their difference, which
                // the accessory test below relies on, does not change.
                IRow sourceRow = sheet.GetRow(nPipes - 1);
                MyInsertRow(sheet, nPipes, 1, sourceRow);
                sheet.AddMergedRegion(new CellRangeAddress(nPipes, nPipes, 1, 2));
                sheet.AddMergedRegion(new CellRangeAddress(nPipes, nPipes, 3, 6));
                sheet.AddMergedRegion(new CellRangeAddress(nPipes, nPipes, 7, 10));
                sheet.AddMergedRegion(new CellRangeAddress(nPipes, nPipes, 11, 12));
                sheet.AddMergedRegion(new CellRangeAddress(nPipes, nPipes, 13, 14));
                sheet.AddMergedRegion(new CellRangeAddress(nPipes, nPipes, 15, 16));
                nInsertCount++;

                // Type and description come from localization keys, and the diameter is the fixed
                // text "DN25"; the length is written without a unit suffix.
                SetCellValue(sheet, nPipes, 1, LanguageHelper.GetControlLanguage("M10024"));
                SetCellValue(sheet, nPipes, 3, "DN25");
                SetCellValue(sheet, nPipes, 7, LanguageHelper.GetControlLanguage("W12999"));
                SetCellValue(sheet, nPipes, 11, System.Convert.ToString(projectProposal.m_DictPipeWater.m_Length));
                if (configInfo.IsShowPrice())
                {
                    string strUnit = GetUnitStr(projectProposal.m_DictPipeWater.m_deviceType, UnitsSetting.CalcType, price);
                    SetCellValue(sheet, nPipes, 13, projectProposal.m_DictPipeWater.m_Price.ToString() + strUnit);
                    dTotalPrice += projectProposal.m_DictPipeWater.m_TotalPrice;
                    SetCellValue(sheet, nPipes, 15, projectProposal.m_DictPipeWater.m_TotalPrice.ToString());
                }

                nPipes++;
            }
            #endregion

            #region 输出Accessories
            // Accessories continue on the pipes' counter and follow the same insert rule.
            foreach (Accessories item in projectProposal.m_Accessories)
            {
                if (nPipes > 17 + nInsertCount)
                {
                    IRow sourceRow = sheet.GetRow(nPipes - 1);
                    MyInsertRow(sheet, nPipes, 1, sourceRow);
                    sheet.AddMergedRegion(new CellRangeAddress(nPipes, nPipes, 1, 2));
                    sheet.AddMergedRegion(new CellRangeAddress(nPipes, nPipes, 3, 6));
                    sheet.AddMergedRegion(new CellRangeAddress(nPipes, nPipes, 7, 10));
                    sheet.AddMergedRegion(new CellRangeAddress(nPipes, nPipes, 11, 12));
                    sheet.AddMergedRegion(new CellRangeAddress(nPipes, nPipes, 13, 14));
                    sheet.AddMergedRegion(new CellRangeAddress(nPipes, nPipes, 15, 16));
                    nInsertCount++;
                }

                // m_Item is written as-is, without localization, and column 3 gets a "-" because
                // accessories have no model or diameter.
                SetCellValue(sheet, nPipes, 1, item.m_Item);
                SetCellValue(sheet, nPipes, 3, "-");
                SetCellValue(sheet, nPipes, 7, item.m_Describe);
                // Quantity is the double value formatted by PageCommon.ConvertToString, then a
                // space and the accessory's own unit text.
                SetCellValue(sheet, nPipes, 11, PageCommon.ConvertToString(item.m_QuantityDouble) + " " + item.m_unit);
                if (configInfo.IsShowPrice())
                {
                    string strUnit = GetUnitStr(item.m_deviceType, UnitsSetting.CalcType, price);
                    SetCellValue(sheet, nPipes, 13, item.m_Price.ToString() + strUnit);
                    dTotalPrice += item.m_TotalPrice;
                    SetCellValue(sheet, nPipes, 15, item.m_TotalPrice.ToString());
                }
                nPipes++;
            }
            #endregion

            // The total row is row 19 shifted by every insert in all three blocks. Column 13 gets
            // the summed total and column 16 gets price.PriceStr.
            if (configInfo.IsShowPrice())
            {
                SetCellValue(sheet, 19 + nInsertCount, 13, dTotalPrice.ToString());
                SetCellValue(sheet, 19 + nInsertCount, 16, price.PriceStr);
            }
        }

        /// <summary>
        /// Fills one sheet per wiring group, starting at sheetIndex; the workbook must already have
        /// a sheet at every index used. Because sheetIndex is passed by ref, it comes back pointing
        /// at the sheet after the last one filled.
        /// </summary>
        private static void ExportWiringGroupInfo(Report ReportInfos, HSSFWorkbook wk, PreferenceUnits unit, ICellStyle style, IFont font, ref int sheetIndex)
        {
            foreach (ReportWiringGroup item in ReportInfos.m_WiringGroup)
            {
                // Reset for each group because each group writes to its own sheet, so the base row
                // numbers start fresh.
                int nInsertCount = 0;//插入行个数
                int nControlGropsLine = 9 + nInsertCount;

                ISheet sheet = wk.GetSheetAt(sheetIndex);
                // The sheet is renamed to the controller name, a hyphen, and a localized label.
                wk.SetSheetName(sheetIndex, item.m_ControllerName + "-" + LanguageHelper.GetControlLanguage("R0098"));

                // The header cells at column 6 of rows 6 and 7 get the controller name and model,
                // each passed through GetControlLanguage.
                SetCellValue(sheet, 6, 6, LanguageHelper.GetControlLanguage(item.m_ControllerName));
                SetCellValue(sheet, 7, 6, LanguageHelper.GetControlLanguage(item.m_ControllerModel));

                // With no systems the list loop is skipped, and row 9 keeps whatever the sheet
                // already holds.
                if (item.m_GroupSysInfo.Count > 0)
                {
                    int nSysCount = 1;
                    foreach (WiringGroupSysIDUInfo sys in item.m_GroupSysInfo)
                    {
                        // The first system writes row 9. Each later one inserts a copy of the
                        // previous row and merges columns 2-5, 6-10 and 11-13 to match the cells
                        // written at 2, 6 and 11.
                        if (nControlGropsLine > 9 + nInsertCount)
                        {
                            IRow sourceRow = sheet.GetRow(nControlGropsLine - 1);
                            MyInsertRow(sheet, nControlGropsLine, 1, sourceRow);
                            sheet.AddMergedRegion(new CellRangeAddress(nControlGropsLine, nControlGropsLine, 2, 5));
                            sheet.AddMergedRegion(new CellRangeAddress(nControlGropsLine, nControlGropsLine, 6, 10));
                            sheet.AddMergedRegion(new CellRangeAddress(nControlGropsLine, nControlGropsLine, 11, 13));
                            nInsertCount++;
                        }

                        WiringGroupSysIDUInfo syswiringGroupSysIDUInfo = sys;

                        // Column 1 holds a 1-based sequence number, counted separately from the
                        // row index.
                        SetCellValue(sheet, nControlGropsLine, 1, System.Convert.ToString(nSysCount));
                        SetCellValue(sheet, nControlGropsLine, 2, syswiringGroupSysIDUInfo.m_SysName);
                        SetCellValue(sheet, nControlGropsLine, 6, syswiringGroupSysIDUInfo.m_IDUName);
                        SetCellValue(sheet, nControlGropsLine, 11, syswiringGroupSysIDUInfo.m_IDUModelCustomer);

                        nSysCount++;
                        nControlGropsLine++;
                    }
                }
                // Advanced once per group even when the group has no systems, so every group uses
                // exactly one sheet.
                sheetIndex++;
            }
        }

        /// <summary>
        /// Fills one sheet per control group with two tables: a system list starting at row 9 and
        /// an indoor-unit list starting at row 12, which is shifted down by the rows the first
        /// table inserted. Sheet selection, renaming and advancing sheetIndex work as in
        /// ExportWiringGroupInfo.
        /// </summary>
        private static void ExportControlGroupInfo(Report ReportInfos, HSSFWorkbook wk, PreferenceUnits unit, ICellStyle style, IFont font, ref int sheetIndex)
        {
            foreach (ReportControlGroup item in ReportInfos.m_ControlGroup)
            {
                int nInsertCount = 0;//插入行个数
                // nInsertCount is still 0 here, so the first table always starts at row 9.
                int nControlGropsLine = 9 + nInsertCount;
                ISheet sheet = wk.GetSheetAt(sheetIndex);
                wk.SetSheetName(sheetIndex, item.m_GroupName + "-" + LanguageHelper.GetControlLanguage("R0091"));

                SetCellValue(sheet, 6, 6, LanguageHelper.GetControlLanguage(item.m_GroupName));
                SetCellValue(sheet, 7, 6, LanguageHelper.GetControlLanguage(item.m_ControlName));

                if (item.m_GroupSysInfo.Count > 0)
                {
                    int nSysCount = 1;
                    foreach (KeyValuePair<string, GroupSysInfo> sys in item.m_GroupSysInfo)
                    {
                        if (nControlGropsLine > 9 + nInsertCount)
                        {
                            IRow sourceRow = sheet.GetRow(nControlGropsLine - 1);
                            MyInsertRow(sheet, nControlGropsLine, 1, sourceRow);
                            sheet.AddMergedRegion(new CellRangeAddress(nControlGropsLine, nControlGropsLine, 2, 5));
                            sheet.AddMergedRegion(new CellRangeAddress(nControlGropsLine, nControlGropsLine, 6, 10));
                            sheet.AddMergedRegion(new CellRangeAddress(nControlGropsLine, nControlGropsLine, 11, 13));
                            nInsertCount++;
                        }

                        // The dictionary keys are never written; rows come from the GroupSysInfo
                        // values in the dictionary's enumeration order.
                        GroupSysInfo groupSysInfo = sys.Value;

                        SetCellValue(sheet, nControlGropsLine, 1, System.Convert.ToString(nSysCount));
                        SetCellValue(sheet, nControlGropsLine, 2, groupSysInfo.m_SysName);
                        // Column 6 holds how many entries m_SysIDU has, not their names. Column 11
                        // holds m_sysType converted by Convert.ToString, which gives the enum
                        // member's name.
                        SetCellValue(sheet, nControlGropsLine, 6, System.Convert.ToString(groupSysInfo.m_SysIDU.Count));
                        SetCellValue(sheet, nControlGropsLine, 11, System.Convert.ToString(groupSysInfo.m_sysType));

                        nSysCount++;
                        nControlGropsLine++;
                    }
                }

                // The second table starts at row 12 plus the first table's inserts. Example: four
                // systems insert three rows, so the first indoor unit goes on row 15.
                nControlGropsLine = 12 + nInsertCount;
                // Also runs when there are no systems, in which case it writes nothing and row 12
                // is left unchanged.
                foreach (KeyValuePair<string, GroupSysInfo> sys in item.m_GroupSysInfo)
                {
                    GroupSysInfo groupSysInfo = sys.Value;

                    //HR需要创建列表 且项目内当前系统IDU非0 如果是HR Pool Slave不创建列表，只显示数量
                    if (groupSysInfo.m_sysType != SelectorType.RoofTop && groupSysInfo.m_SysIDU.Count > 0)
                    {
                        // Numbering restarts at 1 for each system while the row counter runs on
                        // across systems, so the table shows consecutive numbered runs, one per
                        // system.
                        int nIDUCount = 1;
                        foreach (KeyValuePair<Guid, List<string>> idu in groupSysInfo.m_SysIDU)
                        {
                            // Only the table's first indoor unit, across all systems, reuses the
                            // existing row. The merges here are columns 2-4, 5-7 and 8-13, a
                            // different layout from the first table.
                            if (nControlGropsLine > 12 + nInsertCount)
                            {
                                IRow sourceRow = sheet.GetRow(nControlGropsLine - 1);
                                MyInsertRow(sheet, nControlGropsLine, 1, sourceRow);
                                sheet.AddMergedRegion(new CellRangeAddress(nControlGropsLine, nControlGropsLine, 2, 4));
                                sheet.AddMergedRegion(new CellRangeAddress(nControlGropsLine, nControlGropsLine, 5, 7));
                                sheet.AddMergedRegion(new CellRangeAddress(nControlGropsLine, nControlGropsLine, 8, 13));
                                nInsertCount++;
                            }

                            SetCellValue(sheet, nControlGropsLine, 1, System.Convert.ToString(nIDUCount));
                            SetCellValue(sheet, nControlGropsLine, 2, groupSysInfo.m_SysName);
                            // Each list in m_SysIDU must hold at least two strings: element 0 goes
                            // to column 5 and element 1 to column 8, and a shorter list makes the
                            // indexer throw.
                            SetCellValue(sheet, nControlGropsLine, 5, idu.Value[0]);
                            SetCellValue(sheet, nControlGropsLine, 8, idu.Value[1]);

                            nIDUCount++;
                            nControlGropsLine++;
                        }
                    }
                }
                // Each control group uses exactly one sheet, as in ExportWiringGroupInfo.
                sheetIndex++;
            }
        }



    }
}
