/*
 * Fills binary Excel (.xls) workbooks through NPOI for reports. A rooftop system proposal is
 * written into a template sheet whose blocks sit at fixed row numbers, and indoor-unit parameter
 * sheets are added to a template file, which is then saved over itself and opened. Each line
 * inserted for a list pushes every later block down, so later positions add a running count of
 * inserted rows. All writes go through SetCellValue and GetCell, which create missing rows and
 * cells on demand, and through MyInsertRow, which shifts rows and copies the formatting of a
 * source row. For parameter sheets, ExprotParameterTable loads the workbook, ExprotIDUParameter
 * groups units into sheets, and CreateIDUParameterSheet gives each unit one column and hands each
 * of its interface types to an ExportIDU_PT method that advances shared row and column counters
 * passed by ref.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VRFCommon;
using VRFCommon.Units.Enum;
using VRFModel;
using VRFModel.Enum;
using VRFSelector.Common;
using VRFSelector.ViewModel.Logic;
using System.Diagnostics;
using VRFSelector.ViewModel.Model.ReportModel.V1_0;
using FileUtility;

using VRFDataBase;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    public partial class NPOIHelper
    {
        /// <summary>
        /// 将系统方案信息导出到Excel
        /// </summary>
        /// <param name="sysProposal"></param>
        /// <param name="sheetSystem"></param>
        /// <param name="unit"></param>
        /// <param name="style"></param>
        /// <param name="font"></param>
        private static void OutputRoofTopSystemProposalToexcel(ReportSys sysProposal, NPOI.SS.UserModel.ISheet sheetSystem, PreferenceUnits unit, NPOI.SS.UserModel.ICellStyle style, NPOI.SS.UserModel.IFont font)
        {
            // Counts rows inserted so far; every fixed template row below an inserted row must be
            // read as its template number plus addRows, because MyInsertRow shifts all later rows
            // down.
            int addRows = 0;
            //IDU 配置
            int number = 1;
            // The IDU list begins at template row 8, which already holds the formatting for the
            // first entry, so only the second and later entries need a new row.
            int irow = 8 + addRows;
            foreach (ProposalBasicInfo item in sysProposal.m_SysProposal.m_DictODAC)
            {
                // Only entries marked "IDU" are written, and number counts only those entries, so
                // the sequence column stays 1, 2, 3 even when other entries sit between them.
                if (item.m_models == "IDU")
                {
                    // irow and addRows both grow by one per inserted row, so the test is false
                    // only for the first entry. With three IDU entries, row 8 is written directly,
                    // row 9 is inserted (addRows 1) and row 10 is inserted (addRows 2).
                    if (irow > 8 + addRows)
                    {
                        IRow rowTemp = sheetSystem.GetRow(irow - 1);
                        // MyInsertRow copies cell styles and height but not merged regions, so the
                        // merges of the template row (columns 2-3, 4-5 and 6-8) are added again
                        // for the new row.
                        MyInsertRow(sheetSystem, irow, 1, rowTemp);

                        sheetSystem.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(irow, irow, 2, 3));
                        sheetSystem.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(irow, irow, 4, 5));
                        sheetSystem.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(irow, irow, 6, 8));
                        addRows++;
                    }
                    // Column layout: 1 running number, 2 model (merged to 3), 4 count (merged to
                    // 5), 6 description (merged to 8).
                    SetCellValue(sheetSystem, irow, 1, number.ToString(), null);
                    SetCellValue(sheetSystem, irow, 2, item.m_Model, null);
                    SetCellValue(sheetSystem, irow, 4, Convert.ToString(item.m_CountInt), null);
                    SetCellValue(sheetSystem, irow, 6, item.m_Describe, null);
                    irow++;
                    number++;
                }
            }
            //Accessories 配置
            number = 1;
            // The accessory list starts at template row 13, moved down by the IDU rows already
            // inserted. For example, with two IDU entries addRows is 1 and the first accessory
            // goes to row 14.
            irow = 13 + addRows;

            foreach (Accessories item in sysProposal.m_SysProposal.m_Accessories)
            {
                if (irow > 13 + addRows)
                {
                    IRow rowTemp = sheetSystem.GetRow(irow - 1);
                    MyInsertRow(sheetSystem, irow, 1, rowTemp);
                    // Columns 4 and 5 are not merged here because they hold the quantity and its
                    // unit separately.
                    sheetSystem.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(irow, irow, 2, 3));
                    sheetSystem.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(irow, irow, 6, 8));
                    addRows++;
                }
                SetCellValue(sheetSystem, irow, 1, number.ToString(), null);
                SetCellValue(sheetSystem, irow, 2, item.m_Item, null);

                // When the unit text equals the localized "UD001" string, the quantity is written
                // as a whole number from m_QuantityInt. Any other unit writes m_QuantityDouble
                // through PageCommon.ConvertToString.
                if(item.m_unit == LanguageHelper.GetControlLanguage("UD001"))    //{box}
                {
                    SetCellValue(sheetSystem, irow, 4, Convert.ToString(item.m_QuantityInt), null);
                }
                else
                {
                    SetCellValue(sheetSystem, irow, 4, PageCommon.ConvertToString(item.m_QuantityDouble), null);
                }
                SetCellValue(sheetSystem, irow, 5, item.m_unit, null);

                // Only an item named exactly "Extra Ref." gets the fixed text "R410A" in the
                // description column. Any other item writes its own m_Describe.
                if (item.m_Item == "Extra Ref.")    //制冷剂  
                {
                    SetCellValue(sheetSystem, irow, 6, "R410A", null);
                }
                else
                {
                    SetCellValue(sheetSystem, irow, 6, item.m_Describe, null);
                }
                irow++;
                number++;
            }
            // From here, cells sit at fixed template rows moved by both lists. For example, two
            // IDU entries and three accessories give addRows 1 + 2 = 3, so this model goes to row
            // 20 instead of 17. Index [0] requires at least one electric entry and one design
            // entry, or the list indexer throws.
            SetCellValue(sheetSystem, 17 + addRows, 4, sysProposal.m_IdrDetails.m_IdrElectricCollocate[0].m_Model, null);
            SetCellValue(sheetSystem, 19 + addRows, 4, sysProposal.m_OdrDetails.m_SeriseName, null);
            SetCellValue(sheetSystem, 22 + addRows, 1, sysProposal.m_IdrDetails.m_IdrElectricCollocate[0].m_PowerSupply, null);
            SetCellValue(sheetSystem, 21 + addRows, 4, unit.PowerUnitStr, null);
            SetCellValue(sheetSystem, 21 + addRows, 5, unit.PowerUnitStr, null);
            // The energy columns always show the name of EnergyUnit.kW, whatever the user's
            // preferred units, while the power columns use unit.PowerUnitStr.
            EnergyUnit energyUnit = EnergyUnit.kW;
            SetCellValue(sheetSystem, 21 + addRows, 6, Enum.GetName(typeof(EnergyUnit), energyUnit), null);
            SetCellValue(sheetSystem, 21 + addRows, 7, Enum.GetName(typeof(EnergyUnit), energyUnit), null);
            SetCellValue(sheetSystem, 21 + addRows, 8, unit.PowerUnitStr, null);
            SetCellValue(sheetSystem, 22 + addRows, 4, sysProposal.m_OdrDetails.m_RtTC, null);
            SetCellValue(sheetSystem, 22 + addRows, 5, sysProposal.m_OdrDetails.m_RtH, null);
            SetCellValue(sheetSystem, 22 + addRows, 6, sysProposal.m_OdrDetails.m_RtPIC, null);
            SetCellValue(sheetSystem, 22 + addRows, 7, sysProposal.m_OdrDetails.m_RtPIH, null);
            SetCellValue(sheetSystem, 22 + addRows, 8, sysProposal.m_IdrDetails.m_IdrDgnContext[0].m_ReqTC, null);
            SetCellValue(sheetSystem, 24 + addRows, 1, unit.PowerUnitStr, null);
            SetCellValue(sheetSystem, 24 + addRows, 2, unit.PowerUnitStr, null);
            SetCellValue(sheetSystem, 24 + addRows, 3, unit.PowerUnitStr, null);
            SetCellValue(sheetSystem, 24 + addRows, 4, unit.PowerUnitStr, null);
            SetCellValue(sheetSystem, 24 + addRows, 5, unit.PowerUnitStr, null);
            SetCellValue(sheetSystem, 24 + addRows, 6, Enum.GetName(typeof(EnergyUnit), energyUnit), null);
            SetCellValue(sheetSystem, 24 + addRows, 7, Enum.GetName(typeof(EnergyUnit), energyUnit), null);
            SetCellValue(sheetSystem, 24 + addRows, 8, unit.NosieUnit, null);
            SetCellValue(sheetSystem, 25 + addRows, 1, sysProposal.m_OdrDetails.m_ActlTc, null);
            SetCellValue(sheetSystem, 25 + addRows, 2, "-", null);
            SetCellValue(sheetSystem, 25 + addRows, 3, "-", null);
            SetCellValue(sheetSystem, 25 + addRows, 4, sysProposal.m_IdrDetails.m_IdrDgnContext[0].m_ReqH, null);
            SetCellValue(sheetSystem, 25 + addRows, 5, sysProposal.m_OdrDetails.m_ActlH, null);
            SetCellValue(sheetSystem, 25 + addRows, 6, sysProposal.m_OdrDetails.m_ActlPIC, null);
            SetCellValue(sheetSystem, 25 + addRows, 7, sysProposal.m_OdrDetails.m_ActlPIH, null);
            SetCellValue(sheetSystem, 25 + addRows, 8, sysProposal.m_IdrDetails.m_IdrElectricCollocate[0].m_Noise, null);

            SetCellValue(sheetSystem, 30 + addRows, 3, unit.TemperatureUnitStr, null);
            SetCellValue(sheetSystem, 30 + addRows, 5, unit.TemperatureUnitStr, null);
            SetCellValue(sheetSystem, 31 + addRows, 3, sysProposal.m_OdrDetails.m_condition.m_InDBTC, null);
            SetCellValue(sheetSystem, 31 + addRows, 5, sysProposal.m_OdrDetails.m_condition.m_InWBTC, null);
            SetCellValue(sheetSystem, 31 + addRows, 7, sysProposal.m_OdrDetails.m_condition.m_InRelativeHumidityC, null);
            SetCellValue(sheetSystem, 32 + addRows, 3, sysProposal.m_OdrDetails.m_condition.m_OutDBTC, null);
            SetCellValue(sheetSystem, 32 + addRows, 5, sysProposal.m_OdrDetails.m_condition.m_OutWBTC, null);
            SetCellValue(sheetSystem, 32 + addRows, 7, sysProposal.m_OdrDetails.m_condition.m_OutRelativeHumidityC, null);
            SetCellValue(sheetSystem, 33 + addRows, 3, sysProposal.m_OdrDetails.m_condition.m_InDBTH, null);
            SetCellValue(sheetSystem, 33 + addRows, 5, sysProposal.m_OdrDetails.m_condition.m_InWBTH, null);
            SetCellValue(sheetSystem, 33 + addRows, 7, sysProposal.m_OdrDetails.m_condition.m_InRelativeHumidityH, null);
            SetCellValue(sheetSystem, 34 + addRows, 3, sysProposal.m_OdrDetails.m_condition.m_OutDBTH, null);
            SetCellValue(sheetSystem, 34 + addRows, 5, sysProposal.m_OdrDetails.m_condition.m_OutWBTH, null);
            // For a water-source outdoor unit, the outdoor heating humidity is shown as "-"
            // because it is not read from the condition.
            SetCellValue(sheetSystem, 34 + addRows, 7, sysProposal.m_OdrDetails.m_IsWater ? "-" : sysProposal.m_OdrDetails.m_condition.m_OutRelativeHumidityH, null);

            // Row 37 (moved) holds the unit labels of the indoor table. The data rows start one
            // row lower, at 38.
            int startRow = 37 + addRows;
            SetCellValue(sheetSystem, startRow, 3, unit.PowerUnitStr, null);
            SetCellValue(sheetSystem, startRow, 4, unit.PowerUnitStr, null);
            SetCellValue(sheetSystem, startRow, 6, unit.LengthUnitStr, null);
            SetCellValue(sheetSystem, startRow, 7, unit.PressureUnitStr, null);
            startRow = startRow + 1;

            // The guard checks the electric list, but the loop walks m_IdrDgnContext, so an empty
            // design list writes nothing even when the guard passes.
            if (sysProposal.m_IdrDetails.m_IdrElectricCollocate.Count > 0)
            {
                int idrStart = 38 + addRows;
                foreach (IdrDgnContext item in sysProposal.m_IdrDetails.m_IdrDgnContext)
                {
                    // Same insertion scheme as the lists above. No merged regions are added, so
                    // the table's columns stay unmerged. Each insert still raises addRows, which
                    // moves the blocks written after the loop.
                    if (idrStart > 38 + addRows)
                    {
                        IRow rowTemp = sheetSystem.GetRow(idrStart - 1);
                        MyInsertRow(sheetSystem, idrStart, 1, rowTemp);
                        addRows++;
                    }
                    SetCellValue(sheetSystem, idrStart, 1, item.m_Name, null);
                    SetCellValue(sheetSystem, idrStart, 2, item.m_Describe, null);
                    SetCellValue(sheetSystem, idrStart, 3, item.m_RtTC, null);
                    SetCellValue(sheetSystem, idrStart, 4, item.m_RtH, null);
                    SetCellValue(sheetSystem, idrStart, 5, item.m_Controller, null);
                    SetCellValue(sheetSystem, idrStart, 6, "-", null);
                    SetCellValue(sheetSystem, idrStart, 7, item.m_DgnESP, null);
                    SetCellValue(sheetSystem, idrStart, 8, item.m_Remark, null);
                    idrStart++;
                }
            }

            // 43 + addRows includes the rows inserted for the indoor table. With addRows 3 before
            // the table and two design entries, the label row lands at 47 and the model row at 48.
            int endRow = 43 + addRows;
            SetCellValue(sheetSystem, endRow, 3, unit.PipeDimensionUnitStr, null);
            SetCellValue(sheetSystem, endRow, 4, unit.WeightUnitStr, null);
            SetCellValue(sheetSystem, endRow, 5, unit.PressureUnitStr, null);
            SetCellValue(sheetSystem, endRow, 6, unit.WindVolUnitStr, null);
            endRow = endRow + 1;
            SetCellValue(sheetSystem, endRow, 1, sysProposal.m_IdrDetails.m_IdrElectricCollocate[0].m_Model, null);
            SetCellValue(sheetSystem, endRow, 3, sysProposal.m_IdrDetails.m_IdrElectricCollocate[0].m_size, null);
            SetCellValue(sheetSystem, endRow, 4, sysProposal.m_IdrDetails.m_IdrElectricCollocate[0].m_NetWeight, null);
            SetCellValue(sheetSystem, endRow, 5, sysProposal.m_IdrDetails.m_IdrElectricCollocate[0].m_PressureRange, null);
            SetCellValue(sheetSystem, endRow, 6, sysProposal.m_IdrDetails.m_IdrElectricCollocate[0].m_Airflow, null);
            // Skips one template row (left as the template has it) to reach the power label row.
            // The power values then go on the row after that.
            endRow = endRow + 2;
            //set power
            SetCellValue(sheetSystem, endRow, 2, "A", null);
            SetCellValue(sheetSystem, endRow, 3, unit.WringDiaUnitStr, null);
            SetCellValue(sheetSystem, endRow, 4, "A", null);
            SetCellValue(sheetSystem, endRow, 5, "A", null);
            SetCellValue(sheetSystem, endRow, 6, "A", null);
            endRow = endRow + 1;
            SetCellValue(sheetSystem, endRow, 1, sysProposal.m_IdrDetails.m_IdrElectricCollocate[0].m_PowerSupply, null);
            SetCellValue(sheetSystem, endRow, 2, sysProposal.m_IdrDetails.m_IdrElectricCollocate[0].m_Breaker, null);
            SetCellValue(sheetSystem, endRow, 3, sysProposal.m_IdrDetails.m_IdrElectricCollocate[0].m_Wiresectioncores, null);
            SetCellValue(sheetSystem, endRow, 4, "-", null);
            SetCellValue(sheetSystem, endRow, 5, "-", null);
            SetCellValue(sheetSystem, endRow, 6, "-", null);
        }
        //设置图片位置
        private static void SetLogo(IWorkbook wk, ISheet sheet, string pic, bool bResize, int id1x, int id1y, int id2x, int id2y, int icol1, int irow1, int icol2, int irow2)
        {
            // The whole file is loaded into memory and always registered as JPEG, whatever its
            // real format.
            byte[] bytes = System.IO.File.ReadAllBytes(pic);
            int pictureIdx = wk.AddPicture(bytes, (NPOI.SS.UserModel.PictureType.JPEG));
            // The casts require an HSSF (.xls) workbook; another sheet type would throw
            // InvalidCastException.
            NPOI.HSSF.UserModel.HSSFPatriarch patriarch = (NPOI.HSSF.UserModel.HSSFPatriarch)sheet.CreateDrawingPatriarch();
            // The first four numbers are offsets inside the start and end cells. The last four are
            // the start column and row and the end column and row that bound the picture.
            NPOI.HSSF.UserModel.HSSFClientAnchor anchor = new NPOI.HSSF.UserModel.HSSFClientAnchor(id1x, id1y, id2x, id2y, icol1, irow1, icol2, irow2);
            NPOI.HSSF.UserModel.HSSFPicture pict = (NPOI.HSSF.UserModel.HSSFPicture)patriarch.CreatePicture(anchor, pictureIdx);
            // Resize with no argument sizes the picture to its natural size from the top-left
            // corner, so the end cell given in the anchor no longer bounds it.
            if (bResize)
            {
                // 调整图形尺寸
                pict.Resize();
            }
        }
        /// <summary>
        /// 根据图片大小，算出等比缩
        /// </summary>
        /// <param name="picPath"></param>
        /// <param name="pict"></param>
        private static void SetPicSize(string picPath, NPOI.HSSF.UserModel.HSSFPicture pict)
        {
            // Scales the picture by one factor so it fits m_ImgMaxWidth by m_ImgMaxHeight and
            // keeps its aspect ratio. A size GetImageSize cannot read (0 x 0) keeps the natural size.
            int imgWidth = 0;
            int imgHeight = 0;
            TalsaNor.ImageHelper.GetImageSize(picPath, out imgHeight, out imgWidth);
            if (imgWidth == 0 || imgHeight == 0) { pict.Resize(); return; }
            //等比缩放
            double originalWidth = imgWidth;
            double originalHeight = imgHeight;
            double widthSize = m_ImgMaxWidth / originalWidth;
            double heigthSize = m_ImgMaxHeight / originalHeight;
            // Resize(scale) scales the current anchor, counted in whole pixels, so the anchor first
            // takes the picture's size in pixels.
            SixLabors.ImageSharp.Size anchorSize = NPOI.SS.Util.ImageUtils.GetDimensionFromAnchor(pict);
            // This makes the anchor match the picture in pixels. For example, an 800 x 400 picture
            // in an anchor of 200 x 100 pixels gets Resize(4, 4).
            pict.Resize(originalWidth / (anchorSize.Width / NPOI.Util.Units.EMU_PER_PIXEL), originalHeight / (anchorSize.Height / NPOI.Util.Units.EMU_PER_PIXEL));
            // The smaller ratio is used so that both sides fit. For example, with limits of 600
            // wide and 400 high, a 1200 x 600 picture gives 0.5 and about 0.67; 0.5 is used,
            // giving 600 x 300.
            if (originalWidth > m_ImgMaxWidth)
            {
                if (widthSize > heigthSize)
                {
                    pict.Resize(heigthSize);
                }
                else
                {
                    pict.Resize(widthSize);
                }
            }
            else
            {
                // When the width fits, only the height can exceed its limit. Scaling by the height
                // ratio also shrinks the width, so the width still fits. For example, 300 x 800
                // with the same limits gives 0.5 and 150 x 400.
                if (originalHeight > m_ImgMaxHeight)
                {
                    pict.Resize(heigthSize);
                }
                else
                {
                    // Picture already fits: it is shown at its size in pixels.
                }
            }
        }

        private static void SetPicSize(string picPath)
        {
            // Runs a full collection and waits for pending finalizers before ResizeImage is called
            // on the file with 600 and 900.
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
            TalsaNor.ImageHelper.ResizeImage(picPath, 600, 900);
        }
        private static void SetCellValue(ISheet sheet, int row, int column, string strValue, ICellStyle cellStyle = null)
        {
            // Rows and cells that the template leaves empty do not exist in NPOI, so both are
            // created on first write instead of being dereferenced as null.
            IRow rowValue = sheet.GetRow(row);

            if (rowValue == null)
            {
                rowValue = sheet.CreateRow(row);
            }

            ICell cellValue = GetCell(rowValue, column);

            // With no style, the cell keeps whatever style the template already gave it.
            if (cellStyle != null)
            {
                cellValue.CellStyle = cellStyle;
            }
            // A null value is written as the text "0". Every value, numbers included, is stored as
            // a string cell.
            cellValue.SetCellValue(strValue == null ? "0" : strValue);
        }
        private static ICell GetCell(IRow row, int column)
        {
            ICell cellTemp = row.GetCell(column);
            if (cellTemp == null)
            {
                // New cells are created as string cells, matching the text that SetCellValue
                // writes into them.
                cellTemp = row.CreateCell(column, NPOI.SS.UserModel.CellType.String);
            }
            return cellTemp;
        }
        /// <summary>
        /// 添加多行
        /// </summary>
        /// <param name="insertRow"></param>
        /// <param name="rowCount"></param>
        /// <param name="SourceRow"></param>
        private static void MyInsertRow(ISheet sheet, int insertRow, int rowCount, IRow SourceRow)
        {
            // Moves rows insertRow through the last row down by rowCount, keeping their heights
            // (the first true) and leaving the original heights alone (false). This opens a gap
            // starting at insertRow.
            sheet.ShiftRows(insertRow, sheet.LastRowNum, rowCount, true, false);
            // Runs only for rowCount of 2 or more and formats the extra rows insertRow+1 onward.
            // Every call in this document passes 1, so only the block below formats the single new
            // row.
            for (int i = insertRow; i < insertRow + rowCount - 1; i++)
            {
                IRow targetRow = null;
                ICell sourceCell = null;
                ICell targetCell = null;
                targetRow = sheet.CreateRow(i + 1);

                for (int m = SourceRow.FirstCellNum; m < SourceRow.LastCellNum; m++)
                {
                    sourceCell = SourceRow.GetCell(m);
                    if (sourceCell == null)
                        continue;
                    targetCell = targetRow.CreateCell(m);
                    targetCell.CellStyle = sourceCell.CellStyle;
                    targetCell.SetCellType(sourceCell.CellType);
                }


            }
            // Copies the style and cell type of each non-null cell of SourceRow, plus its height,
            // into the row at insertRow. Values and merged regions are not copied, so callers add
            // merges themselves.
            IRow rowTemp = sheet.GetRow(insertRow);
            ICell cellTemp = null;
            ICell targetCell2 = null;
            for (int m = SourceRow.FirstCellNum; m < SourceRow.LastCellNum; m++)
            {
                cellTemp = SourceRow.GetCell(m);
                if (cellTemp == null)
                    continue;
                targetCell2 = rowTemp.CreateCell(m);
                rowTemp.Height = SourceRow.Height;
                targetCell2.CellStyle = cellTemp.CellStyle;

                targetCell2.SetCellType(cellTemp.CellType);
            }
        }

        private static void SetCellBord(ISheet sheet, int row, int column, ICellStyle iStyle, IFont font)
        {
            IRow rowValue = sheet.GetRow(row);

            if (rowValue == null)
            {
                rowValue = sheet.CreateRow(row);
            }

            ICell cellValue = GetCell(rowValue, column);
            // No copy is made: the passed style and font objects are changed in place. Every cell
            // in the workbook that shares them also gets thin borders and 11-point Times New
            // Roman.
            ICellStyle styleBottom = iStyle;
            //设置细边框
            styleBottom.BorderBottom = BorderStyle.Thin;
            styleBottom.BorderLeft = BorderStyle.Thin;
            styleBottom.BorderRight = BorderStyle.Thin;
            styleBottom.BorderTop = BorderStyle.Thin;
            IFont f = font;
            f.FontHeightInPoints = 11;
            f.FontName = "Times New Roman";
            styleBottom.SetFont(f);
            cellValue.CellStyle = styleBottom;
        }

        private static string GetUnitStr(DevicePriceType devicePriceType, CalcType IsMetric, PreferencePrices price)
        {
            // The price text is followed by a per-unit suffix. For example, with PriceStr "$", an
            // imperial pipe gives " $/(ft)", metric refrigerant gives " $/(kg)", and any other
            // type gives " $/Pcs.".
            string unitStr = " " + price.PriceStr;
            switch (devicePriceType)
            {
                case DevicePriceType.Pipe:
                case DevicePriceType.HBST:
                case DevicePriceType.HBWP:
                case DevicePriceType.PowerCord:
                    if (IsMetric == CalcType.Metric)
                    {
                        unitStr += "/(m)";
                    }
                    else
                    {
                        unitStr += "/(ft)";
                    }
                    break;
                case DevicePriceType.Refrigerant:
                    if (IsMetric == CalcType.Metric)
                    {
                        unitStr += "/(kg)";
                    }
                    else
                    {
                        unitStr += "/(Lbs)";
                    }
                    break;
                default:
                    unitStr += "/Pcs.";
                    break;
            }
            return unitStr;
        }

        public static void ExprotParameterTable(VRFSelector.ViewModel.Logic.ReportParametersLogic parametersLogic, ref List<ModelUnits> IndoorUnitsList, ref List<ModelUnits> outdoorUnitList, string PathFileName)
        {
            // Set once the workbook has been written, so the catch can tell a failed export from a
            // failure while opening the finished file.
            bool saved = false;
            try
            {
                // PathFileName is both the template that is read and the file that is overwritten
                // with the result.
                using (FileStream excelFileStream = File.OpenRead(PathFileName))
                {
                    NPOI.HSSF.UserModel.HSSFWorkbook wk = new NPOI.HSSF.UserModel.HSSFWorkbook(excelFileStream);
                    // create DocumentSummaryInformation
                    NPOI.HPSF.DocumentSummaryInformation dsi = NPOI.HPSF.PropertySetFactory.CreateDocumentSummaryInformation();
                    // The workbook gets fresh summary property sets with only Company and Subject
                    // set.
                    dsi.Company = " ";
                    wk.DocumentSummaryInformation = (dsi);
                    // create SummaryInformation
                    NPOI.HPSF.SummaryInformation si = NPOI.HPSF.PropertySetFactory.CreateSummaryInformation();
                    si.Subject = "";
                    wk.SummaryInformation = (si);

                    // Two shared styles are built once and reused by every exported cell: a plain
                    // one and one with a 25% grey fill.
                    NPOI.SS.UserModel.ICellStyle cellStyle = GetICellStyle(wk, false, false, false, false);
                    NPOI.SS.UserModel.ICellStyle cellStyleGrey25P = GetICellStyle(wk, false, false, false, false, NPOI.SS.UserModel.IndexedColors.Grey25Percent);

                    //create ODU Parameter
                    ExprotODUParameter(parametersLogic, wk, ref outdoorUnitList, cellStyle, cellStyleGrey25P);
                    //create IDU Parameter
                    ExprotIDUParameter(parametersLogic, wk, ref IndoorUnitsList, cellStyle, cellStyleGrey25P);

                    // File.Create truncates the template file at the same path before the whole
                    // workbook is written into it.
                    using (FileStream excelFileStream1 = File.Create(PathFileName))
                    {
                        wk.Write(excelFileStream1);
                        excelFileStream1.Flush();
                        excelFileStream1.Close();
                        excelFileStream1.Dispose();
                    }
                    saved = true;
                }
                // Passing a file path to Process.Start opens the saved workbook in the program
                // associated with its extension. If this throws, the catch ignores it because
                // saved is already true.
                if (PathFileName != string.Empty) System.Diagnostics.Process.Start(PathFileName);
            }
            catch (Exception)
            {
                // An empty path is rethrown as code W12136; any other failure before the workbook
                // is written is passed on to the caller. A failure to open the saved file is ignored.
                if (string.IsNullOrEmpty(PathFileName))
                {
                    // A null path takes this branch as well, since IsNullOrEmpty covers both.
                    throw new Exception("W12136");
                }
                if (!saved)
                    throw;
            }
        }

        private static void ExprotODUParameter(VRFSelector.ViewModel.Logic.ReportParametersLogic parametersLogic, NPOI.HSSF.UserModel.HSSFWorkbook wk, ref List<ModelUnits> OutdoorUnitsList, NPOI.SS.UserModel.ICellStyle cellStyle, NPOI.SS.UserModel.ICellStyle cellStyleGrey25P)
        {
        }

        private static void ExprotIDUParameter(VRFSelector.ViewModel.Logic.ReportParametersLogic parametersLogic, NPOI.HSSF.UserModel.HSSFWorkbook wk, ref List<ModelUnits> IndoorUnitsList, NPOI.SS.UserModel.ICellStyle cellStyle, NPOI.SS.UserModel.ICellStyle cellStyleGrey25P)
        {
            // Shared across all parameter types, so sheet numbers keep counting up over the whole
            // workbook. For example, type A with metric and imperial units and type B with metric
            // only give sheets 1, 2 and 3.
            int pageNumber = 1;
            List<ModelUnits> restIndoorUnitList = new List<ModelUnits>();
            // One sheet goes to each parameter type that has single-selector units, with metric
            // and imperial units in separate sheets. Each sheet takes the next page number, so
            // no two sheets share a name.
            foreach (ParameterType parameter in Enum.GetValues(typeof(ParameterType)))
            {
                // Only units whose selector type is VRF and whose parameter type equals the
                // current enum value are exported. Units matching no enum value stay in the
                // caller's original list object.
                List<ModelUnits> modelUnits = IndoorUnitsList.FindAll(item => item.m_ParameterType == parameter && item.m_SelectorType == SelectorType.VRF);
                if (modelUnits != null && modelUnits.Count > 0)
                {
                    List<ModelUnits> idus = new List<ModelUnits>();
                    // Metric units always go on their own sheet before imperial units of the same
                    // parameter type. A side with no units creates no sheet and uses no page
                    // number.
                    idus = modelUnits.FindAll(item => item.m_IsMetric == true);
                    if (idus.Count > 0)
                    {
                        CreateIDUParameterSheet(parametersLogic, wk, idus, cellStyle, cellStyleGrey25P, pageNumber++);
                    }

                    idus = modelUnits.FindAll(item => item.m_IsMetric == false);
                    if (idus.Count > 0)
                    {
                        CreateIDUParameterSheet(parametersLogic, wk, idus, cellStyle, cellStyleGrey25P, pageNumber++);
                    }

                    // Each exported unit is moved from the caller's list to restIndoorUnitList.
                    // The exported units end up grouped in enum order, metric and imperial mixed
                    // as in the original list.
                    foreach (ModelUnits item in modelUnits)
                    {
                        restIndoorUnitList.Add(item);
                        IndoorUnitsList.Remove(item);
                    }
                }
            }
            // Because the list is passed by ref, the caller's variable now points to the list of
            // exported units. The old list object keeps only the units that were not exported.
            IndoorUnitsList = restIndoorUnitList;
        }

        private static void CreateIDUParameterSheet(VRFSelector.ViewModel.Logic.ReportParametersLogic parametersLogic, NPOI.HSSF.UserModel.HSSFWorkbook wk, List<ModelUnits> idus, NPOI.SS.UserModel.ICellStyle cellStyle, NPOI.SS.UserModel.ICellStyle cellStyleGrey25P, int i)
        {
            // The sheet name joins two localized strings and the page number; the number keeps
            // names distinct, since NPOI rejects a duplicate sheet name.
            NPOI.SS.UserModel.ISheet sheet = wk.CreateSheet(LanguageHelper.GetControlLanguage("W80019") + " " + LanguageHelper.GetControlLanguage("W20046") + " " + i.ToString());
            // Freezes columns 0-4 (the label columns) and rows 0-3, so labels stay visible while
            // scrolling through the unit columns.
            sheet.CreateFreezePane(5, 4);
            // Sets widths for columns 0 through 4 + idus.Count, one value column per unit after
            // the four label columns. For example, 3 units give col 0 = 1000, cols 1-4 = 2000,
            // cols 5-7 = 5000, in 1/256ths of a character width.
            for (int j = 0; j <= 4 + idus.Count; j++)
            {
                if (j == 0)
                {
                    sheet.SetColumnWidth(j, 1000);
                }
                else if (j == 1 || j == 2 || j == 3 || j == 4)
                {
                    sheet.SetColumnWidth(j, 2000);
                }
                else
                {
                    sheet.SetColumnWidth(j, 5000);
                }
            }
            // Unit values start in column 5, right after the label columns. ExportIDU_PT0 writes
            // labels only while startCol is still 5.
            int startCol = 5;
            foreach (ModelUnits item in idus)
            {
                if (item.m_SelectorType == SelectorType.RoofTop || item.m_SelectorType == SelectorType.Umatch)
                {
                    continue;
                }
                // Both row sets are fetched once per unit and shared by all of that unit's
                // interface blocks. Some blocks receive only the metric rows, and PT18 and PT19
                // receive the unit itself.
                DataRow[] metricDataReader = parametersLogic.GetIDUMetricParameter(item);
                DataRow[] imperialDataReader = parametersLogic.GetIDUImperialParameter(item);
                // Row counting restarts at 1 for every unit. Each block advances it by ref, so a
                // unit's values fill its column top-down in the order of m_interfaceTypes.
                int startRow = 1;

                // Labels in columns 1-4 come from the first unit only. Values of later units line
                // up with them only when those units list the same interface types, in the same
                // order, with the same row counts.
                foreach (VRFModel.Enum.ParameterInterfaceType parameterInterfaceType in item.m_interfaceTypes)
                {
                    switch (parameterInterfaceType)
                    {
                        case ParameterInterfaceType.PT0:
                            ExportIDU_PT0(parametersLogic, metricDataReader, wk, sheet, cellStyleGrey25P, ref startRow, ref startCol);
                            break;
                        case ParameterInterfaceType.PT1:
                            ExportIDU_PT1(parametersLogic, metricDataReader, imperialDataReader, wk, sheet, cellStyle, cellStyleGrey25P, item.m_IsMetric, ref startRow, ref startCol);
                            break;
                        case ParameterInterfaceType.PT2:
                            ExportIDU_PT2(parametersLogic, metricDataReader, wk, sheet, cellStyle, cellStyleGrey25P, ref startRow, ref startCol);
                            break;
                        case ParameterInterfaceType.PT3:
                            ExportIDU_PT3(parametersLogic, metricDataReader, imperialDataReader, wk, sheet, cellStyle, cellStyleGrey25P, item.m_IsMetric, ref startRow, ref startCol);
                            break;
                        case ParameterInterfaceType.PT4:
                            ExportIDU_PT4(parametersLogic, metricDataReader, imperialDataReader, wk, sheet, cellStyle, cellStyleGrey25P, item.m_IsMetric, ref startRow, ref startCol);
                            break;
                        case ParameterInterfaceType.PT5:
                            ExportIDU_PT5(parametersLogic, metricDataReader, wk, sheet, cellStyle, cellStyleGrey25P, item.m_IsMetric, ref startRow, ref startCol);
                            break;
                        case ParameterInterfaceType.PT6:
                            ExportIDU_PT6(parametersLogic, metricDataReader, wk, sheet, cellStyle, cellStyleGrey25P, ref startRow, ref startCol);
                            break;
                        case ParameterInterfaceType.PT7:
                            ExportIDU_PT7(parametersLogic, metricDataReader, wk, sheet, cellStyle, cellStyleGrey25P, ref startRow, ref startCol);
                            break;
                        case ParameterInterfaceType.PT8:
                            ExportIDU_PT8(parametersLogic, metricDataReader, wk, sheet, cellStyle, cellStyleGrey25P, ref startRow, ref startCol);
                            break;
                        case ParameterInterfaceType.PT9:
                            // The PT9 block is written only for metric units. For an imperial unit
                            // it adds no rows, so startRow does not move.
                            if (item.m_IsMetric == true)
                            {
                                ExportIDU_PT9(parametersLogic, metricDataReader, wk, sheet, cellStyle, cellStyleGrey25P, ref startRow, ref startCol);
                            }
                            break;
                        case ParameterInterfaceType.PT10:
                            ExportIDU_PT10(parametersLogic, metricDataReader, imperialDataReader, wk, sheet, cellStyle, cellStyleGrey25P, item.m_IsMetric, ref startRow, ref startCol);
                            break;
                        case ParameterInterfaceType.PT11:
                            ExportIDU_PT11(parametersLogic, metricDataReader, imperialDataReader, wk, sheet, cellStyle, cellStyleGrey25P, item.m_IsMetric, ref startRow, ref startCol);
                            break;
                        case ParameterInterfaceType.Pt12:
                            ExportIDU_PT12(parametersLogic, metricDataReader, imperialDataReader, wk, sheet, cellStyle, cellStyleGrey25P, item.m_IsMetric, ref startRow, ref startCol);
                            break;
                        case ParameterInterfaceType.PT13:
                            ExportIDU_PT13(parametersLogic, metricDataReader, imperialDataReader, wk, sheet, cellStyle, cellStyleGrey25P, item.m_IsMetric, ref startRow, ref startCol);
                            break;
                        case ParameterInterfaceType.PT14:
                            ExportIDU_PT14(parametersLogic, metricDataReader, imperialDataReader, wk, sheet, cellStyle, cellStyleGrey25P, item.m_IsMetric, ref startRow, ref startCol);
                            break;
                        case ParameterInterfaceType.PT15:
                            ExportIDU_PT15(parametersLogic, metricDataReader, imperialDataReader, wk, sheet, cellStyle, cellStyleGrey25P, item.m_IsMetric, ref startRow, ref startCol);
                            break;
                        case ParameterInterfaceType.PT16:
                            ExportIDU_PT16(parametersLogic, metricDataReader, wk, sheet, cellStyle, cellStyleGrey25P, ref startRow, ref startCol);
                            break;
                        case ParameterInterfaceType.PT17:
                            ExportIDU_PT17(parametersLogic, metricDataReader, wk, sheet, cellStyle, cellStyleGrey25P, item.m_IsMetric, ref startRow, ref startCol);
                            break;
                        case ParameterInterfaceType.PT18:
                            ExportIDU_PT18(parametersLogic, item, wk, sheet, cellStyle, cellStyleGrey25P, item.m_IsMetric, ref startRow, ref startCol);
                            break;
                        case ParameterInterfaceType.PT19:
                            ExportIDU_PT19(parametersLogic, item, wk, sheet, cellStyle, cellStyleGrey25P, item.m_IsMetric, ref startRow, ref startCol);
                            break;
                        case ParameterInterfaceType.PT20:
                            ExportIDU_PT20(parametersLogic, metricDataReader, imperialDataReader, wk, sheet, cellStyle, cellStyleGrey25P, item.m_IsMetric, ref startRow, ref startCol);
                            break;
                        default:
                            break;
                    }
                }
                // Moves to the next unit's column after all of its blocks are written. A unit
                // skipped by the continue above does not advance the column.
                startCol++;
            }
        }

        private static void ExportIDU_PT0(VRFSelector.ViewModel.Logic.ReportParametersLogic parametersLogic, DataRow[] Metric, NPOI.HSSF.UserModel.HSSFWorkbook wk, NPOI.SS.UserModel.ISheet sheet, NPOI.SS.UserModel.ICellStyle cellStyleGrey25P, ref int StartRow, ref int startCol)
        {
            // Labels are written only for the first unit column (5). Later units reuse the rows
            // and labels already present.
            if (startCol == 5)
            {
                // The label spans columns 1 to 4 through MergedRowAndCol on the current row, and
                // the grey style marks it as a heading row.
                MergedRowAndCol(wk, sheet, StartRow, StartRow, 1, 4);
                SetCellValue(sheet, StartRow, 1, LanguageHelper.GetControlLanguage("S10000"), cellStyleGrey25P);
            }

            // The model value is read from the metric rows only, under the column name
            // "UnitModelCustomer".
            SetCellValue(sheet, StartRow, startCol, parametersLogic.GetDataRowValue(Metric, "UnitModelCustomer"), cellStyleGrey25P);
            // PT0 takes exactly one row, so the next block starts directly below it.
            StartRow = StartRow + 1;
        }
    }
}
