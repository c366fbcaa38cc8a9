/*
 * Builds a multi-sheet .xls report for a heat-recovery pipe system and saves it into the folder
 * given by the caller. getexcel is the entry point. It first refreshes the indoor and outdoor
 * counts that getbudget later reads from inoroutcounthaet, then creates nine sheets in a fixed tab
 * order and hands each one to a filler method. The table methods each fetch the pipeline form
 * through heat.getheatPipeline() and write rows from its model-to-count dictionaries, from
 * per-model database lookups, or from pipe-length lists. The three diagram methods embed JPEG
 * files named by prefix and index from the same folder that receives the report. All cells are
 * styled by the two style helpers at the end, and the workbook is written to disk only after every
 * sheet method has returned.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using NPOI;
using NPOI.HPSF;
using NPOI.HSSF.UserModel;
using NPOI.POIFS.FileSystem;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using System.Runtime.Remoting;
using NPOI.HSSF.Util;
using fennoVex.ADO;
using static fennoVex.drawPicture.SystemCheck_Lowtemp;

namespace fennoVex
{
    /// <summary>
    /// A static helper with no fields of its own; all shared state it depends on lives in heat,
    /// inoroutcounthaet, Init, heatIndoorUnit and heatAddOutdoorUnit.
    /// </summary>
    class heatoperateEXcelmethodAll
    {
        /// <summary>
        /// path1 is a folder, not a file: the report is created inside it, and the diagram methods
        /// read pipeN.jpg, powerN.jpg and transN.jpg from it.
        /// </summary>
        public static void getexcel(string path1)
        {
            // Must run before getbudget, which iterates inoroutcounthaet.incount and
            // inoroutcounthaet.outcount and depends on this call having filled them.
            inoroutcounthaet.getincountheat();

            // Year, month, day, hour and minute are appended without zero padding, so the name
            // length varies with the time. Two exports in the same minute get the same name, and
            // File.Create below then truncates and overwrites the earlier file.
            object XlsPath = path1+ "\\NewReport" + DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + ".xls";
            // HSSFWorkbook writes the binary .xls format that matches the extension above; the
            // picture methods cast the drawing objects to HSSFPatriarch and HSSFPicture, which
            // only works for this workbook type.
            IWorkbook workbook = new HSSFWorkbook();
            // Sheets are created up front, so the tab order is fixed here no matter in which order
            // the filler methods run below.
            ISheet sheet = workbook.CreateSheet("List of materials");
            ISheet sheetin = workbook.CreateSheet("Indoor parameters");
            ISheet sheetout = workbook.CreateSheet("Outdoor parameters");
            ISheet sheetqiguan = workbook.CreateSheet("Gas pipe parameters");
            ISheet sheetyeguan = workbook.CreateSheet("Liquid pipe parameters");
            ISheet sheetpipe = workbook.CreateSheet("Pipe arrangement diagram");
            ISheet sheetpower = workbook.CreateSheet("Power supply  diagram");
            ISheet sheettr = workbook.CreateSheet("Transmition line  diagram");
            ISheet sheetbudget = workbook.CreateSheet("Budget");
            IRow row0 = sheet.CreateRow(0);
            row0.CreateCell(0).CellStyle.FillPattern = FillPattern.Squares;
            row0.CreateCell(0).CellStyle.FillForegroundColor = row0.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.Yellow.Index;
            row0.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.White.Index;
            row0.CreateCell(0).CellStyle.FillForegroundColor = HSSFColor.White.Index;
            // Each filler receives the shared workbook so that every style and font it creates is
            // registered in this one workbook; a style created in another workbook cannot be
            // applied to these cells.
            getlist(workbook, sheet);
            getinparam(workbook, sheetin);
            getoutparam(workbook, sheetout);
            getqiguan(workbook, sheetqiguan);
            getyeguan(workbook, sheetyeguan);

            // The three diagram sheets also need path1 because their images are loaded from that
            // folder by file name.
            getpipepicture(workbook, sheetpipe, path1);
            getpowerpicture(workbook, sheetpower, path1);
            gettrpicture(workbook, sheettr, path1);
            getbudget(workbook, sheetbudget);

            // Nothing reaches disk until this point, so an exception in any sheet method, such as
            // a missing database row or an unknown pipe-dictionary key, leaves no report file at
            // all.
            using (FileStream fs = File.Create(XlsPath as string))
            {
                workbook.Write(fs);
            }
        }


        /// <summary>
        /// Writes the materials list: a merged title in row 0, a header row in row 1, then one row
        /// per dictionary entry in four consecutive groups: indoor models, outdoor models, branch
        /// pipes and mode switches. A single rowcount runs across all four loops so the groups
        /// stack with no gaps. For example, with three indoor models and one outdoor model, the
        /// outdoor row lands at sheet row 5 and the first branch pipe at row 6.
        /// </summary>
        public static void getlist(IWorkbook workbook, ISheet sheet)
        {
            // CellRangeAddress takes first row, last row, first column and last column, so this
            // merges A1:C1 to match the three data columns.
            sheet.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(0, 0, 0, 2));
            // Column widths are in 1/256 of a character width, so 256 * 30 makes columns A and C
            // about 30 characters wide; column B keeps the default width.
            sheet.SetColumnWidth(0, 256 * 30);
            sheet.SetColumnWidth(2, 256 * 30);
            IRow rowc = sheet.CreateRow(0);
            // Row height is set in twips (1/20 of a point), so 20 * 20 = 400 gives a 20-point row.
            rowc.Height = 20 * 20;
            ICell cellc = rowc.CreateCell(0);
            rowc.CreateCell(0).CellStyle.Alignment = HorizontalAlignment.Center;
            IFont Itop1 = workbook.CreateFont();
            Itop1.FontHeightInPoints = 20;
            
            Itop1.FontName = "微软雅黑";
            cellc.CellStyle = heatoperateEXcelmethodAll.getcellstylehead(workbook);
            cellc.SetCellValue("List of materials");
            IRow rowt = sheet.CreateRow(1);
            ICell cellModelHead = rowt.CreateCell(0);
            cellModelHead.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
            cellModelHead.SetCellValue("Model");
            ICell cellQuantityHead = rowt.CreateCell(1);
            cellQuantityHead.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
            cellQuantityHead.SetCellValue("Quantity");
            ICell cellModeHead = rowt.CreateCell(2);
            cellModeHead.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
            cellModeHead.SetCellValue("Mode");
            // Shared row offset for all four groups below; the data row index is always rowcount +
            // 2, which leaves rows 0 and 1 for the title and header.
            int rowcount = 0;
            // The four dictionaries map a model or part name to a count, and that count is written
            // unchanged into the Quantity column.
            HeatRecoveryPipeForm heatform = heat.getheatPipeline();
            Dictionary<string, int> branchpipe = heatform.getBranchPipeListcount();
            Dictionary<string, int> modelConverter = heatform.getModelConverterListandCount();
            Dictionary<string, int> indoor = heatform.getAllIndoorModelToTypeDict();
            Dictionary<string, int> outdoor = heatform.getAllOutdoorModelToTypeDict();

            foreach (KeyValuePair<string, int> item in indoor)
            {
                IRow itemRow = sheet.CreateRow(rowcount + 2);
                itemRow.Height = 20 * 20;
                ICell cellModel = itemRow.CreateCell(0);
                cellModel.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                cellModel.SetCellValue(item.Key);
                ICell cellQuantity = itemRow.CreateCell(1);
                cellQuantity.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                // The quantity is written as text here, whereas getbudget writes the same kind of
                // counts as numbers so that its formulas can multiply them.
                cellQuantity.SetCellValue(item.Value.ToString());
                ICell cellMode = itemRow.CreateCell(2);
                cellMode.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                // Only "English" and "Chinese" are handled; for any other Init.selectlangle value
                // the Mode cell keeps its style but receives no value.
                switch (Init.selectlangle)
                {
                    case "English":
                        // Takes the first row of the first table returned for this model. The
                        // query must return at least one row, and the chosen column must hold a
                        // non-null string, because a direct (string) cast of DBNull throws.
                        cellMode.SetCellValue((string)heatIndoorUnit.db.getAccess(3, item.Key).Tables[0].Rows[0]["内机类型英语"]);
                        break;
                    case "Chinese":
                        cellMode.SetCellValue((string)heatIndoorUnit.db.getAccess(3, item.Key).Tables[0].Rows[0]["内机类型"]);
                        break;
                }
                
                rowcount++;
            }
            // Outdoor rows continue from the row after the last indoor row because rowcount is not
            // reset between loops.
            foreach (KeyValuePair<string, int> item in outdoor)
            {
                IRow itemRow = sheet.CreateRow(rowcount + 2);
                itemRow.Height = 20 * 20;
                ICell cellModel = itemRow.CreateCell(0);
                cellModel.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                cellModel.SetCellValue(item.Key);
                ICell cellQuantity = itemRow.CreateCell(1);
                cellQuantity.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                cellQuantity.SetCellValue(item.Value.ToString());
                ICell cellMode = itemRow.CreateCell(2);
                cellMode.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                switch (Init.selectlangle)
                {
                    case "English":
                        // In English the outdoor mode is a fixed label and no database query runs;
                        // only the Chinese branch looks the model up.
                        cellMode.SetCellValue("Heat-reclaim");
                        break;
                    case "Chinese":
                        // The outdoor lookup uses category 1 of getAccessinordoor, the same
                        // category getoutparam uses for outdoor specifications.
                        cellMode.SetCellValue((string)database.getAccessinordoor(1, item.Key).Tables[0].Rows[0]["外机类型"]);
                        break;
                }
                
                rowcount++;
            }
            // Branch pipes have no database lookup; the Mode column holds a constant label and
            // only the name and count come from the pipeline form.
            foreach (KeyValuePair<string, int> item in branchpipe)
            {
                IRow itemRow = sheet.CreateRow(rowcount + 2);
                itemRow.Height = 20 * 20;
                ICell cellModel = itemRow.CreateCell(0);
                cellModel.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                cellModel.SetCellValue(item.Key.ToString());
                ICell cellQuantity = itemRow.CreateCell(1);
                cellQuantity.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                cellQuantity.SetCellValue(item.Value.ToString());
                ICell cellMode = itemRow.CreateCell(2);
                cellMode.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                cellMode.SetCellValue("Branch pipe");
                rowcount++;
            }
            // Mode-switch entries follow the same pattern as branch pipes, with their own constant
            // label in the Mode column.
            foreach (KeyValuePair<string, int> item in modelConverter)
            {
                IRow itemRow = sheet.CreateRow(rowcount + 2);
                itemRow.Height = 20 * 20;
                ICell cellModel = itemRow.CreateCell(0);
                cellModel.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                cellModel.SetCellValue(item.Key.ToString());
                ICell cellQuantity = itemRow.CreateCell(1);
                cellQuantity.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                cellQuantity.SetCellValue(item.Value.ToString());
                ICell cellMode = itemRow.CreateCell(2);
                cellMode.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                cellMode.SetCellValue("Mode switch");
                rowcount++;
            }
        }

        /// <summary>
        /// Writes one row per physical indoor unit, not one row per model: a model with a count of
        /// 3 gets three identical rows. Fifteen columns (0 to 14) hold imperial and metric
        /// capacities, air volume, static pressure, noise level, dimensions and electrical values
        /// taken from the database.
        /// </summary>
        public static void getinparam(IWorkbook workbook, ISheet sheet)
        {
            HeatRecoveryPipeForm heatform = heat.getheatPipeline();
            Dictionary<string, int> indoor = heatform.getAllIndoorModelToTypeDict();
            // Merges the title across columns 0 to 14, matching the fifteen header columns written
            // below.
            sheet.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(0, 0, 0, 14));
            IRow titleRow = sheet.CreateRow(0);
            // Only the columns with long headers or long dimension strings are widened; column 9
            // gets 256 * 50, about 50 characters, for the imperial shape text.
            sheet.SetColumnWidth(0, 256 * 30);
            sheet.SetColumnWidth(5, 256 * 30);
            sheet.SetColumnWidth(6, 256 * 30);
            sheet.SetColumnWidth(8, 256 * 30);
            sheet.SetColumnWidth(9, 256 * 50);
            sheet.SetColumnWidth(10, 256 * 30);
            titleRow.Height = 20 * 20;
            ICell cellcInSheet = titleRow.CreateCell(0);
            titleRow.CreateCell(0).CellStyle.Alignment = HorizontalAlignment.Center;
            IFont Itop1 = workbook.CreateFont();
            Itop1.FontHeightInPoints = 20;
            
            Itop1.FontName = "微软雅黑";
            cellcInSheet.CellStyle = heatoperateEXcelmethodAll.getcellstylehead(workbook);
            cellcInSheet.SetCellValue("Indoor parameters");
            // Row 1 holds the column headers; data rows start at row 2.
            IRow rowin = sheet.CreateRow(1);
            ICell cellInModel = rowin.CreateCell(0);
            cellInModel.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
            cellInModel.SetCellValue("Indoor Model");
            ICell cellInCoolingUS = rowin.CreateCell(1);
            cellInCoolingUS.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
            cellInCoolingUS.SetCellValue("Cooling Capacity Imperial unit(btu/h)");
            ICell cellInMetricUnitCooling = rowin.CreateCell(2);
            cellInMetricUnitCooling.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
            cellInMetricUnitCooling.SetCellValue("Cooling Capacity Metric unit(KW)");
            ICell cellHeatingImperialUnit = rowin.CreateCell(3);
            cellHeatingImperialUnit.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
            cellHeatingImperialUnit.SetCellValue("Heating Capacity Imperial unit(btu/h)");
            ICell cellInMetricUnitHeating = rowin.CreateCell(4);
            cellInMetricUnitHeating.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
            cellInMetricUnitHeating.SetCellValue("Heating Capacity Metric unit(KW)");
            ICell cellAirVolumeImperialUnit = rowin.CreateCell(5);
            cellAirVolumeImperialUnit.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
            cellAirVolumeImperialUnit.SetCellValue("Air Volume Imperial unit(cfm)");
            ICell cellAirVolumeInternational = rowin.CreateCell(6);
            cellAirVolumeInternational.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
            cellAirVolumeInternational.SetCellValue("Air Volume Metric unit(mm)");
            ICell cellInStaticPressurePa = rowin.CreateCell(7);
            cellInStaticPressurePa.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
            cellInStaticPressurePa.SetCellValue("Static pressure(Pa)");
            ICell cellInSoundPressureLevel = rowin.CreateCell(8);
            cellInSoundPressureLevel.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
            cellInSoundPressureLevel.SetCellValue("Sound pressure level(dB(A))");
            ICell cellInImperialUnitSystem = rowin.CreateCell(9);
            cellInImperialUnitSystem.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
            cellInImperialUnitSystem.SetCellValue("Shape of Imperial unit System(in)");
            ICell cellInternationalUnitSystem = rowin.CreateCell(10);
            cellInternationalUnitSystem.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
            cellInternationalUnitSystem.SetCellValue("Shape of Metric unit System(mm)");
            ICell cellPower = rowin.CreateCell(11);
            cellPower.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
            cellPower.SetCellValue("Power(V)");
            ICell cellMinimumCurrent = rowin.CreateCell(12);
            cellMinimumCurrent.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
            cellMinimumCurrent.SetCellValue("Minimum current(A)");
            ICell cellFusingCurrent = rowin.CreateCell(13);
            cellFusingCurrent.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
            cellFusingCurrent.SetCellValue("Fusing current(A)");
            ICell cellInStaticPressureIn = rowin.CreateCell(14);
            cellInStaticPressureIn.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
            cellInStaticPressureIn.SetCellValue("Static pressure(Pa)");
            // Counts every unit row written, across all models, so that copies of one model are
            // followed directly by the next model.
            int rowcount = 0;
            // Example: indoor = {"A": 2, "B": 1} writes model A at rows 2 and 3 and model B at row
            // 4.
            foreach (KeyValuePair<string, int> item in indoor)
            {
                // One query per model; its result is reused for every copy of that model in the
                // inner loop. Category 0 selects indoor data, while the outdoor methods pass 1.
                DataSet ds2 = database.getAccessinordoor(0, item.Key);
                // When a model's count is 0, the query above still runs but no row is written for
                // it.
                for (int i = 0; i < item.Value; i++)
                {
                    IRow rowin1 = sheet.CreateRow(rowcount + 2);
                    rowcount++;
                    rowin1.Height = 20 * 20;
                    ICell cellIndoorModel = rowin1.CreateCell(0);
                    cellIndoorModel.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                    cellIndoorModel.SetCellValue(item.Key);
                    ICell cellCoolingCapacityImperialUnit = rowin1.CreateCell(1);
                    cellCoolingCapacityImperialUnit.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                    // Capacity fields go through ToString(), which turns DBNull into an empty
                    // string, while the fields further on use (string) casts and therefore need
                    // non-null string values in the database.
                    cellCoolingCapacityImperialUnit.SetCellValue(ds2.Tables[0].Rows[0]["制冷量英制"].ToString());
                    ICell cellMetricUnitSystemCooling = rowin1.CreateCell(2);
                    cellMetricUnitSystemCooling.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                    cellMetricUnitSystemCooling.SetCellValue(ds2.Tables[0].Rows[0]["制冷量国际制"].ToString());
                    ICell cellImperialInternationalSystemIndoor = rowin1.CreateCell(3);
                    cellImperialInternationalSystemIndoor.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                    cellImperialInternationalSystemIndoor.SetCellValue(ds2.Tables[0].Rows[0]["制热量英制"].ToString());
                    ICell cellMetricUnitSystemIndoorInside = rowin1.CreateCell(4);
                    cellMetricUnitSystemIndoorInside.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                    cellMetricUnitSystemIndoorInside.SetCellValue(ds2.Tables[0].Rows[0]["制热量国际制"].ToString());
                    ICell cellAirCapacityImperialUnit = rowin1.CreateCell(5);
                    cellAirCapacityImperialUnit.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                    // From this column on, every value is cast with (string), so each of these
                    // columns must be stored as text for every indoor model in use.
                    cellAirCapacityImperialUnit.SetCellValue((string)ds2.Tables[0].Rows[0]["风量英制"]);
                    ICell cellMetricUnitSystemAirCapacity = rowin1.CreateCell(6);
                    cellMetricUnitSystemAirCapacity.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                    cellMetricUnitSystemAirCapacity.SetCellValue((string)ds2.Tables[0].Rows[0]["风量国际制"]);
                    ICell cellIndoorUnitStaticPressureImperialUnit = rowin1.CreateCell(7);
                    cellIndoorUnitStaticPressureImperialUnit.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                    cellIndoorUnitStaticPressureImperialUnit.SetCellValue((string)ds2.Tables[0].Rows[0]["静压"]);
                    ICell cellIndoorUnitNoiseLevelMetricUnitSystem = rowin1.CreateCell(8);
                    cellIndoorUnitNoiseLevelMetricUnitSystem.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                    cellIndoorUnitNoiseLevelMetricUnitSystem.SetCellValue((string)ds2.Tables[0].Rows[0]["噪音级"]);
                    ICell cellImperialUnitSystemShape = rowin1.CreateCell(9);
                    cellImperialUnitSystemShape.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                    cellImperialUnitSystemShape.SetCellValue((string)ds2.Tables[0].Rows[0]["外形英制"]);
                    ICell cellInternationalSystemShape = rowin1.CreateCell(10);
                    cellInternationalSystemShape.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                    cellInternationalSystemShape.SetCellValue((string)ds2.Tables[0].Rows[0]["外形国际制"]);
                    ICell cellPowerSupply = rowin1.CreateCell(11);
                    cellPowerSupply.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                    cellPowerSupply.SetCellValue((string)ds2.Tables[0].Rows[0]["电源"]);
                    ICell cellMinimumCurrentInside = rowin1.CreateCell(12);
                    cellMinimumCurrentInside.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                    cellMinimumCurrentInside.SetCellValue((string)ds2.Tables[0].Rows[0]["最小电流"]);
                    ICell cellFusingCurrentInside = rowin1.CreateCell(13);
                    cellFusingCurrentInside.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                    cellFusingCurrentInside.SetCellValue((string)ds2.Tables[0].Rows[0]["熔断电流"]);

                    // Column 14 gets a fixed text for every row rather than a database value.
                    ICell cellInternalStaticPressure = rowin1.CreateCell(14);
                    cellInternalStaticPressure.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                    cellInternalStaticPressure.SetCellValue("Static pressure");
                }


            }
        }


        /// <summary>
        /// Writes one row per physical outdoor unit, in the same way as getinparam: each model is
        /// looked up once and repeated as many times as its count, with eight data columns of
        /// capacities, power inputs and air flow.
        /// </summary>
        public static void getoutparam(IWorkbook workbook, ISheet sheetout)
        {
            // Reads the same outdoor model-to-count dictionary that getlist uses, so both sheets
            // list the same outdoor models.
            HeatRecoveryPipeForm heatform = heat.getheatPipeline();
            Dictionary<string, int> outdoor = heatform.getAllOutdoorModelToTypeDict();
            sheetout.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(0, 0, 0, 8));
            IRow titleRow = sheetout.CreateRow(0);
            sheetout.SetColumnWidth(0, 256 * 30);
            sheetout.SetColumnWidth(5, 256 * 30);
            sheetout.SetColumnWidth(6, 256 * 30);
            titleRow.Height = 20 * 20;
            ICell cellcInSheet = titleRow.CreateCell(0);
            cellcInSheet.CellStyle = heatoperateEXcelmethodAll.getcellstylehead(workbook);
            cellcInSheet.SetCellValue("Outdoor parameters");
            // Header cells here get their value before their style; the order makes no difference
            // because value and style are independent cell properties.
            IRow rowin = sheetout.CreateRow(1);
            ICell cellOutModel = rowin.CreateCell(0);
            cellOutModel.SetCellValue("Outdoor Model");
            cellOutModel.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
            ICell cellCoolingCapacityDnomination = rowin.CreateCell(1);
            cellCoolingCapacityDnomination.SetCellValue("Nominal Cooling capacitybtu/h)");
            cellCoolingCapacityDnomination.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
            ICell RatedCoolingCapacity = rowin.CreateCell(2);
            RatedCoolingCapacity.SetCellValue("Rated Cooling capacity(btu/h)");
            RatedCoolingCapacity.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
            ICell cellPowerInputCooling = rowin.CreateCell(3);
            cellPowerInputCooling.SetCellValue("Power input of cooling(KW)");
            cellPowerInputCooling.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
            ICell NominalHeatingCapacity = rowin.CreateCell(4);
            NominalHeatingCapacity.SetCellValue("Nominal heating capacity(btu/h)");
            NominalHeatingCapacity.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
            ICell RatedHeatingCapacity = rowin.CreateCell(5);
            RatedHeatingCapacity.SetCellValue("Rated heating capacity(btu/h)");
            RatedHeatingCapacity.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
            ICell PowerInputHeating = rowin.CreateCell(6);
            PowerInputHeating.SetCellValue("Power input of heating(KW)");
            PowerInputHeating.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
            ICell cellOutAirMassFlow = rowin.CreateCell(7);
            cellOutAirMassFlow.SetCellValue("Air mass flow of Imperial unit System(cfm)");
            cellOutAirMassFlow.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
            // Data rows start at sheet row 2, below the title and header rows.
            int rowcount = 0;
            foreach (KeyValuePair<string, int> item in outdoor)
            {

                // Category 1 selects outdoor data; only Rows[0] of the first table is read, so the
                // query must return at least one row.
                DataSet ds1 = database.getAccessinordoor(1, item.Key);

                // Example: outdoor = {"X": 2} writes model X at rows 2 and 3, both filled from the
                // same ds1 row.
                for (int i = 0; i < item.Value; i++)
                {
                    IRow rowout1 = sheetout.CreateRow(rowcount + 2);
                    rowcount++;
                    rowout1.Height = 20 * 20;
                    ICell cellOutModelVal = rowout1.CreateCell(0);
                    cellOutModelVal.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                    cellOutModelVal.SetCellValue(item.Key);
                    ICell cellNominalCoolingCapacitybtuh = rowout1.CreateCell(1);
                    cellNominalCoolingCapacitybtuh.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                    // Nominal and rated capacities go through ToString() and so tolerate DBNull,
                    // while the power-input columns use casts and need string values.
                    cellNominalCoolingCapacitybtuh.SetCellValue(ds1.Tables[0].Rows[0]["标称制冷量"].ToString());
                    ICell cellRatedCoolingCapacityv = rowout1.CreateCell(2);
                    cellRatedCoolingCapacityv.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                    cellRatedCoolingCapacityv.SetCellValue(ds1.Tables[0].Rows[0]["额定制冷量"].ToString());
                    ICell RatedCoolingPowerInput = rowout1.CreateCell(3);
                    RatedCoolingPowerInput.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                    // The (string) cast requires a non-null text value in this column for every
                    // outdoor model used.
                    RatedCoolingPowerInput.SetCellValue((string)ds1.Tables[0].Rows[0]["制冷功率输入"]);
                    ICell cellNominalHeatingCapacity = rowout1.CreateCell(4);
                    cellNominalHeatingCapacity.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                    cellNominalHeatingCapacity.SetCellValue(ds1.Tables[0].Rows[0]["标称制热量"].ToString());
                    ICell cellRatedHeatingCapacity = rowout1.CreateCell(5);
                    cellRatedHeatingCapacity.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                    cellRatedHeatingCapacity.SetCellValue(ds1.Tables[0].Rows[0]["额定制热量"].ToString());
                    ICell cellRatedHeatingPowerInput = rowout1.CreateCell(6);
                    cellRatedHeatingPowerInput.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                    cellRatedHeatingPowerInput.SetCellValue((string)ds1.Tables[0].Rows[0]["制热功率输入"]);
                    ICell cellAirMassFlowOfImperialUnitSystem = rowout1.CreateCell(7);
                    cellAirMassFlowOfImperialUnitSystem.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                    cellAirMassFlowOfImperialUnitSystem.SetCellValue(ds1.Tables[0].Rows[0]["空气流量英制"].ToString());
                }
            }
        }

        /// <summary>
        /// Writes the gas pipe table: one row per pipe diameter with its total length, using either
        /// the metric or the imperial dictionary from the pipeline form, depending on Init.UNIT.
        /// </summary>
        public static void getqiguan(IWorkbook workbook, ISheet sheet)
        {
            // Merges A1:B1 so the title spans both data columns.
            sheet.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(0, 0, 0, 1));

            sheet.SetColumnWidth(0, 256 * 30);
            sheet.SetColumnWidth(1, 256 * 30);
            IRow rowc = sheet.CreateRow(0);
            rowc.Height = 20 * 20;
            ICell cellc = rowc.CreateCell(0);
            rowc.CreateCell(0).CellStyle.Alignment = HorizontalAlignment.Center;
            IFont Itop1 = workbook.CreateFont();
            Itop1.FontHeightInPoints = 20;
            
            Itop1.FontName = "微软雅黑";
            cellc.CellStyle = heatoperateEXcelmethodAll.getcellstylehead(workbook);
            cellc.SetCellValue("Gas pipe parameters");
            IRow rowt = sheet.CreateRow(1);
            ICell cellDiameterHead = rowt.CreateCell(0);
            cellDiameterHead.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
            ICell cellLengthHead = rowt.CreateCell(1);
            cellLengthHead.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
            int rowcount = 0;
            HeatRecoveryPipeForm heatform = heat.getheatPipeline();
            // Starts empty so that, when Init.UNIT matches neither constant, the loop below writes
            // no rows and the header cells stay styled but blank.
            Dictionary<string, double> pipedict = new Dictionary<string, double>();
            // The unit setting picks both the dictionary key and the header text; metric headers
            // are written in Chinese and imperial headers in English.
            if (Init.UNIT == Init.UNIT_INTERNATIONVER)
            {
                // The Dictionary indexer throws KeyNotFoundException if getPipeDict() has no
                // "gas_mm" entry, so that key must exist whenever the metric unit is selected.
                pipedict = heatform.getPipeDict()["gas_mm"];
                cellDiameterHead.SetCellValue("管径(mm)");
                cellLengthHead.SetCellValue("管长(m)");
            }
            else if (Init.UNIT == Init.UNIT_BRITISH)
            {
                pipedict = heatform.getPipeDict()["gas_inch"];
                cellDiameterHead.SetCellValue("Diameter(inch)");
                cellLengthHead.SetCellValue("Length(feet)");
            }
            // Keys are diameter strings and values are lengths; each length is written as text
            // through ToString(), so the cell does not hold a number.
            foreach (KeyValuePair<string, double> item in pipedict)
            {

                IRow itemRow = sheet.CreateRow(rowcount + 2);
                itemRow.Height = 20 * 20;
                ICell cellDiameter = itemRow.CreateCell(0);
                cellDiameter.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                cellDiameter.SetCellValue(item.Key);
                ICell cellLength = itemRow.CreateCell(1);
                cellLength.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                cellLength.SetCellValue(item.Value.ToString());
                rowcount++;
            }
        }
        /// <summary>
        /// Same layout and flow as getqiguan, reading the liquid pipe dictionaries instead of the
        /// gas ones.
        /// </summary>
        public static void getyeguan(IWorkbook workbook, ISheet sheet)
        {
            sheet.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(0, 0, 0, 1));

            sheet.SetColumnWidth(0, 256 * 30);
            sheet.SetColumnWidth(1, 256 * 30);
            IRow rowc = sheet.CreateRow(0);
            rowc.Height = 20 * 20;
            ICell cellc = rowc.CreateCell(0);
            rowc.CreateCell(0).CellStyle.Alignment = HorizontalAlignment.Center;
            IFont Itop1 = workbook.CreateFont();
            Itop1.FontHeightInPoints = 20;
            
            Itop1.FontName = "微软雅黑";
            cellc.CellStyle = heatoperateEXcelmethodAll.getcellstylehead(workbook);
            cellc.SetCellValue("Liquid pipe parameters");
            IRow rowt = sheet.CreateRow(1);
            ICell cellDiameterHead = rowt.CreateCell(0);
            cellDiameterHead.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
            ICell cellLengthHead = rowt.CreateCell(1);
            cellLengthHead.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
            int rowcount = 0;
            HeatRecoveryPipeForm heatform = heat.getheatPipeline();
            // Left empty when Init.UNIT matches neither unit constant, which yields a sheet with a
            // title and blank headers only.
            Dictionary<string, double> pipedict = new Dictionary<string, double>();
            if (Init.UNIT == Init.UNIT_INTERNATIONVER)
            {
                // Requires a "liquid_mm" entry in getPipeDict(); a missing key throws and stops
                // the whole export.
                pipedict = heatform.getPipeDict()["liquid_mm"];
                cellDiameterHead.SetCellValue("管径(mm)");
                cellLengthHead.SetCellValue("管长(m)");
            }
            else if (Init.UNIT == Init.UNIT_BRITISH)
            {
                pipedict = heatform.getPipeDict()["liquid_inch"];
                cellDiameterHead.SetCellValue("Diameter(inch)");
                cellLengthHead.SetCellValue("Length(feet)");
            }
            foreach (KeyValuePair<string, double> item in pipedict)
            {

                IRow itemRow = sheet.CreateRow(rowcount + 2);
                itemRow.Height = 20 * 20;
                ICell cellDiameter = itemRow.CreateCell(0);
                cellDiameter.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                cellDiameter.SetCellValue(item.Key);
                ICell cellLength = itemRow.CreateCell(1);
                cellLength.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                cellLength.SetCellValue(item.Value.ToString());
                rowcount++;
            }
        }
        /// <summary>
        /// Stacks the pipe diagrams pipe0.jpg, pipe1.jpg and onward vertically in columns 0 to 12,
        /// then writes a pipe-length check table in columns 13 to 17 with one 10-row block per
        /// system.
        /// </summary>
        public static void getpipepicture(IWorkbook workbook, ISheet sheetpipe, string path1)
        {
           
            // The title is merged across columns 0 to 12, the same columns each picture anchor
            // spans.
            sheetpipe.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(0, 0, 0, 12));
            IRow rowpipe = sheetpipe.CreateRow(0);
            rowpipe.Height = 20 * 20;
            ICell cellPipe = rowpipe.CreateCell(0);
            rowpipe.CreateCell(0).CellStyle.Alignment = HorizontalAlignment.Center;
            IFont Itop1 = workbook.CreateFont();
            Itop1.FontHeightInPoints = 20;
            
            Itop1.FontName = "微软雅黑";
            cellPipe.CellStyle = heatoperateEXcelmethodAll.getcellstylehead(workbook);
            cellPipe.SetCellValue("Pipe arrangement diagram");
            // The number of diagrams to look for is the count of outdoor units added; when that
            // list is empty, the indoor system count is used instead.
            int pipecount = heatAddOutdoorUnit.dsoutarray.Count;
            if (pipecount == 0)
            {
                pipecount = heatIndoorUnit.System_Count;
            }
            // numrow is the top row of the next picture and sheetpicturepoint its bottom row; both
            // are advanced after each picture is placed.
            int numrow = 1;
            int sheetpicturepoint = 0;
            for (int i = 0; i < pipecount; i++)
            {
                //获得图片

                string filenamepicture = "pipe" + i + ".jpg";

                if (File.Exists(path1 + "\\" + filenamepicture) != true)
                {
                    // A missing image ends the loop: later images are skipped, and the pipe-length
                    // table that follows the loop is still written.
                    break;
                }
                int width = 0;
                int length = 0;
                // The file is opened only to read its pixel size; the using block closes the
                // stream before the bytes are read again below.
                using (FileStream fileStream = new FileStream(path1 + "\\" + filenamepicture, FileMode.Open))
                {
                    System.Drawing.Image getImage = System.Drawing.Image.FromStream(fileStream, true);
                    width = getImage.Width;
                    length = getImage.Height;
                }
                // The bottom row is seeded from the first image only. Example: a 380-pixel-high
                // image gives 380 / 19 = 20, so the first picture spans rows 1 to 20. An image
                // under 19 pixels high gives 0, which leaves the value at 0, and the next image
                // seeds it again.
                if(sheetpicturepoint==0)
                {
                    sheetpicturepoint = length / 19;
                }
                
                // The raw bytes are registered as JPEG; AddPicture returns the index that
                // CreatePicture needs to reference the stored image.
                byte[] bytes1 = System.IO.File.ReadAllBytes(path1 + "\\" + filenamepicture);
                int pictureIdx1 = workbook.AddPicture(bytes1, PictureType.JPEG);
                // The patriarch is the sheet's drawing container; a picture only becomes visible
                // when it is anchored through it.
                HSSFPatriarch patriarch = (HSSFPatriarch)sheetpipe.CreateDrawingPatriarch();
                // Arguments are dx1, dy1, dx2, dy2, then start column, start row, end column and
                // end row; dx2 = 1023 reaches the right edge of column 12, so each picture fills
                // columns 0 to 12 from row numrow to row sheetpicturepoint.
                HSSFClientAnchor anchor = new HSSFClientAnchor(0,0, 1023, 0, 0, numrow, 12, sheetpicturepoint);
                HSSFPicture pict = (HSSFPicture)patriarch.CreatePicture(anchor, pictureIdx1);
                // Both markers move by the current image's height in rows plus a 2-row gap.
                // Continuing the example: after the 380-pixel image, numrow becomes 1 + 20 + 2 =
                // 23 and sheetpicturepoint becomes 20 + 20 + 2 = 42, so the next picture spans
                // rows 23 to 42 whatever its own height.
                numrow = numrow + length / 19+2;
                sheetpicturepoint = sheetpicturepoint + length / 19+2;
            }


            // This table is written even when no pictures were placed, because the missing-file
            // check only breaks out of the loop above.
            HeatRecoveryPipeForm heatform = heat.getheatPipeline();
            sheetpipe.SetColumnWidth(13, 256 * 50);
            // The table headers go into row 0, the title row, to the right of the merged title
            // range that ends at column 12.
            ICell cellType = rowpipe.CreateCell(13);
            cellType.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
            ICell cellLimit_M = rowpipe.CreateCell(14);
            cellLimit_M.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
            ICell cellLimit_Fe = rowpipe.CreateCell(15);
            cellLimit_Fe.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);

            ICell cellActualLength = rowpipe.CreateCell(16);
            cellActualLength.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
            ICell cellResult = rowpipe.CreateCell(17);
            cellResult.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
            cellType.SetCellValue("Type of pipe");
            cellLimit_M.SetCellValue("Length limitm");
            cellLimit_Fe.SetCellValue("Length limitfeet");
            cellActualLength.SetCellValue("Actual lengthm");
            cellResult.SetCellValue("Verification result");
            // One inner list per system; each LengthItem supplies the pipe type, limits in metres
            // and feet, the actual length and a result text.
            var lengthInfoList = heatform.getLengthInfoOfAllSystems();
            for (int j = 0; j < lengthInfoList.Count; j++)
            {
                List<LengthItem> templist = lengthInfoList[j];
                for (int k = 0; k < templist.Count; k++)
                {
                    // Each system owns a 10-row block: system j starts at row j * 10 + 1. For
                    // example, system 1, item 2 lands at row 1 * 10 + 2 + 1 = 13.
                    IRow rowpipe1 = sheetpipe.CreateRow(j * 10 + k + 1);
                    ICell cellType1 = rowpipe1.CreateCell(13);
                    cellType1.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                    ICell cellLimit_M1 = rowpipe1.CreateCell(14);
                    cellLimit_M1.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                    ICell cellLimit_Fe1 = rowpipe1.CreateCell(15);
                    cellLimit_Fe1.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);

                    ICell cellActualLength1 = rowpipe1.CreateCell(16);
                    cellActualLength1.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                    ICell cellResult1 = rowpipe1.CreateCell(17);
                    cellResult1.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                    cellType1.SetCellValue(templist[k].getType());
                    cellLimit_M1.SetCellValue(templist[k].getLimit_M());
                    cellLimit_Fe1.SetCellValue(templist[k].getLimit_F());
                    cellActualLength1.SetCellValue(templist[k].getActuralLength());
                    cellResult1.SetCellValue(templist[k].getResult());
                }
            }
        }

        /// <summary>
        /// Same picture stacking as getpipepicture, for files named power0.jpg, power1.jpg and so
        /// on, with no table after the pictures.
        /// </summary>
        public static void getpowerpicture(IWorkbook workbook, ISheet sheetpower, string path1)
        {
           
            sheetpower.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(0, 0, 0, 12));
            IRow rowpower = sheetpower.CreateRow(0);
            rowpower.Height = 20 * 20;
            ICell cellpower = rowpower.CreateCell(0);
            cellpower.CellStyle = heatoperateEXcelmethodAll.getcellstylehead(workbook);
            cellpower.SetCellValue("Power supply  diagram");
            // Uses the same fallback as the pipe sheet: outdoor units added, otherwise the indoor
            // system count.
            int pipecount = heatAddOutdoorUnit.dsoutarray.Count;
            if (pipecount == 0)
            {
                pipecount = heatIndoorUnit.System_Count;
            }
            int numrow = 1;
            int sheetpicturepoint = 0;
            for (int i = 0; i < pipecount; i++)
            {
                //获得图片

                string filenamepicture = "power" + i + ".jpg";

                if (File.Exists(path1 + "\\" + filenamepicture) != true)
                {
                    // Returning here ends the method at the first missing file; since nothing
                    // follows the loop, this has the same effect as stopping the loop.
                    return;
                }
                int width = 0;
                int length = 0;
                using (FileStream fileStream = new FileStream(path1 + "\\" + filenamepicture, FileMode.Open))
                {
                    System.Drawing.Image getImage = System.Drawing.Image.FromStream(fileStream, true);
                    width = getImage.Width;
                    length = getImage.Height;
                }
                // Same seeding as the pipe sheet: the first image's height / 19 sets the first
                // picture's bottom row.
                if(sheetpicturepoint==0)
                {
                    sheetpicturepoint = length / 19;
                }
                
                byte[] bytes1 = System.IO.File.ReadAllBytes(path1 + "\\" + filenamepicture);
                int pictureIdx1 = workbook.AddPicture(bytes1, PictureType.JPEG);
                HSSFPatriarch patriarch = (HSSFPatriarch)sheetpower.CreateDrawingPatriarch();
                HSSFClientAnchor anchor = new HSSFClientAnchor(0, 0, 1023, 0, 0, numrow, 12, sheetpicturepoint);
                HSSFPicture pict = (HSSFPicture)patriarch.CreatePicture(anchor, pictureIdx1);
                numrow = numrow + length / 19+2;
                sheetpicturepoint = sheetpicturepoint + length / 19+2;
            }
        }
        /// <summary>
        /// Same picture stacking as getpowerpicture, for files named trans0.jpg, trans1.jpg and so
        /// on.
        /// </summary>
        public static void gettrpicture(IWorkbook workbook, ISheet sheettr, string path1)
        {
           
            // Merges the title across columns 0 to 12, matching the picture width.
            sheettr.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(0, 0, 0, 12));
            IRow rowtr = sheettr.CreateRow(0);
            rowtr.CreateCell(0).CellStyle.FillPattern = FillPattern.Squares;
            rowtr.CreateCell(0).CellStyle.FillForegroundColor = rowtr.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.Yellow.Index;
            rowtr.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.White.Index;
            rowtr.CreateCell(0).CellStyle.FillForegroundColor = HSSFColor.White.Index;
            rowtr.Height = 20 * 20;
            ICell celltr = rowtr.CreateCell(0);
            celltr.CellStyle = heatoperateEXcelmethodAll.getcellstylehead(workbook);
            celltr.SetCellValue("Transmition line  diagram");
            // Diagram count follows the same outdoor-then-indoor fallback as the other two picture
            // sheets.
            int pipecount = heatAddOutdoorUnit.dsoutarray.Count;
            if (pipecount == 0)
            {
                pipecount = heatIndoorUnit.System_Count;
            }
            int numrow = 1;
            int sheetpicturepoint = 0;
            for (int i = 0; i < pipecount; i++)
            {
                //获得图片

                string filenamepicture = "trans" + i + ".jpg";

                if (File.Exists(path1 + "\\" + filenamepicture) != true)
                {
                    // A missing transN.jpg ends the sheet; images with higher indexes are not
                    // looked for.
                    return;
                }
                int width = 0;
                int length = 0;
                using (FileStream fileStream = new FileStream(path1 + "\\" + filenamepicture, FileMode.Open))
                {
                    System.Drawing.Image getImage = System.Drawing.Image.FromStream(fileStream, true);
                    width = getImage.Width;
                    length = getImage.Height;
                }
                if(sheetpicturepoint==0)
                {
                    sheetpicturepoint = length / 19;
                }
                
                byte[] bytes1 = System.IO.File.ReadAllBytes(path1 + "\\" + filenamepicture);
                int pictureIdx1 = workbook.AddPicture(bytes1, PictureType.JPEG);
                HSSFPatriarch patriarch = (HSSFPatriarch)sheettr.CreateDrawingPatriarch();
                HSSFClientAnchor anchor = new HSSFClientAnchor(0,0, 1023, 0, 0, numrow, 12, sheetpicturepoint);
                HSSFPicture pict = (HSSFPicture)patriarch.CreatePicture(anchor, pictureIdx1);
                numrow = numrow + length / 19+2;
                sheetpicturepoint = sheetpicturepoint + length / 19+2;
            }
        }

        /// <summary>
        /// Writes the budget table: one row per indoor model, outdoor model, branch pipe and mode
        /// switch, each with a numeric quantity, a unit price of 0 and a per-row multiplication
        /// formula, followed by a Total row with column sums.
        /// </summary>
        public static void getbudget(IWorkbook workbook, ISheet sheet)
        {
            // Merges A1:D1 over the four budget columns.
            sheet.AddMergedRegion(new NPOI.SS.Util.CellRangeAddress(0, 0, 0, 3));
            sheet.SetColumnWidth(0, 256 * 30);
            sheet.SetColumnWidth(2, 256 * 30);
            IRow rowc = sheet.CreateRow(0);
            rowc.Height = 20 * 20;
            ICell cellc = rowc.CreateCell(0);
            rowc.CreateCell(0).CellStyle.Alignment = HorizontalAlignment.Center;
            IFont Itop1 = workbook.CreateFont();
            Itop1.FontHeightInPoints = 20;
            
            Itop1.FontName = "微软雅黑";
            cellc.CellStyle = heatoperateEXcelmethodAll.getcellstylehead(workbook);
            cellc.SetCellValue("Budget");
            IRow rowt = sheet.CreateRow(1);
            ICell cellModelHead = rowt.CreateCell(0);
            cellModelHead.SetCellValue("Model");
            cellModelHead.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
            ICell cellQuantityHead = rowt.CreateCell(1);
            cellQuantityHead.SetCellValue("Quantity");
            cellQuantityHead.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
            ICell cellUnitPriceHead = rowt.CreateCell(2);
            cellUnitPriceHead.SetCellValue("Unit Price");
            cellUnitPriceHead.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);

            ICell cellTotalPriceHead = rowt.CreateCell(3);
            cellTotalPriceHead.SetCellValue("Total Price"); cellTotalPriceHead.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
            // Shared across all four loops, so formulas and the final sums can be derived from it
            // alone.
            int rowcount = 0;
            // incount is filled by inoroutcounthaet.getincountheat(), which getexcel calls before
            // any sheet is built.
            foreach (KeyValuePair<string, int> item in inoroutcounthaet.incount)
            {
                IRow itemRow = sheet.CreateRow(rowcount + 2);
                itemRow.Height = 20 * 20;
                ICell cellModel = itemRow.CreateCell(0);
                cellModel.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                cellModel.SetCellValue(item.Key);
                ICell cellQuantity = itemRow.CreateCell(1);
                cellQuantity.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                // Written as a number, not text, so that the formulas in column D and the SUM in
                // the Total row can use it.
                cellQuantity.SetCellValue(item.Value);
                ICell cellUnitPrice = itemRow.CreateCell(2);
                cellUnitPrice.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                // Every unit price starts at 0, so each total evaluates to 0 until column C is
                // edited in the spreadsheet.
                cellUnitPrice.SetCellValue(0);
                ICell cellTotalPrice = itemRow.CreateCell(3);
                cellTotalPrice.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                // Zero-based sheet row rowcount + 2 is spreadsheet row rowcount + 3. For example,
                // the first item (rowcount 0) sits at sheet row 2 and gets "B3*C3".
                cellTotalPrice.SetCellFormula("B"+ (rowcount + 3) + "*C"+ (rowcount + 3) + "");

                rowcount++;
            }
            // Branch pipe and mode switch counts come from the pipeline form, the same
            // dictionaries getlist uses, while indoor and outdoor counts come from
            // inoroutcounthaet.
            HeatRecoveryPipeForm heatform = heat.getheatPipeline();
            Dictionary<string, int> branchpipe = heatform.getBranchPipeListcount();
            Dictionary<string, int> modelConverter = heatform.getModelConverterListandCount();
            // Outdoor rows continue from the last indoor row, so their formulas keep pointing at
            // their own spreadsheet row.
            foreach (KeyValuePair<string, int> item in inoroutcounthaet.outcount)
            {
                IRow itemRow = sheet.CreateRow(rowcount + 2);
                itemRow.Height = 20 * 20;
                ICell cellModel = itemRow.CreateCell(0);
                cellModel.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                cellModel.SetCellValue(item.Key);
                ICell cellQuantity = itemRow.CreateCell(1);
                cellQuantity.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                cellQuantity.SetCellValue(item.Value);
                ICell cellUnitPrice = itemRow.CreateCell(2);
                cellUnitPrice.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                cellUnitPrice.SetCellValue(0);
                ICell cellTotalPrice = itemRow.CreateCell(3);
                cellTotalPrice.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                cellTotalPrice.SetCellFormula("B" + (rowcount + 3) + "*C" + (rowcount + 3) + "");
                rowcount++;
            }
            // Branch pipe rows reuse the same formula pattern; item.Value is written as a number
            // here, unlike in getlist.
            foreach (KeyValuePair<string, int> item in branchpipe)
            {
                IRow itemRow = sheet.CreateRow(rowcount + 2);
                itemRow.Height = 20 * 20;
                ICell cellModel = itemRow.CreateCell(0);
                cellModel.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                cellModel.SetCellValue(item.Key.ToString());
                ICell cellQuantity = itemRow.CreateCell(1);
                cellQuantity.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                cellQuantity.SetCellValue(item.Value);
                ICell cellUnitPrice = itemRow.CreateCell(2);
                cellUnitPrice.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                cellUnitPrice.SetCellValue(0);
                ICell cellTotalPrice = itemRow.CreateCell(3);
                cellTotalPrice.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                cellTotalPrice.SetCellFormula("B" + (rowcount + 3) + "*C" + (rowcount + 3) + "");
                rowcount++;
            }
            foreach (KeyValuePair<string, int> item in modelConverter)
            {
                IRow itemRow = sheet.CreateRow(rowcount + 2);
                itemRow.Height = 20 * 20;
                ICell cellModel = itemRow.CreateCell(0);
                cellModel.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                cellModel.SetCellValue(item.Key.ToString());
                ICell cellQuantity = itemRow.CreateCell(1);
                cellQuantity.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                cellQuantity.SetCellValue(item.Value);
                ICell cellUnitPrice = itemRow.CreateCell(2);
                cellUnitPrice.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                cellUnitPrice.SetCellValue(0);
                ICell cellTotalPrice = itemRow.CreateCell(3);
                cellTotalPrice.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
                cellTotalPrice.SetCellFormula("B" + (rowcount + 3) + "*C" + (rowcount + 3) + "");
                rowcount++;
            }



            // The Total row follows directly after the last item row, at sheet row rowcount + 2.
            IRow rowTotal = sheet.CreateRow(rowcount + 2);
            ICell cellQuantitySum  = rowTotal.CreateCell(1);
            cellQuantitySum.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
            ICell cellUnitPriceSum = rowTotal.CreateCell(2);
            cellUnitPriceSum.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
            ICell cellTotalPriceSum = rowTotal.CreateCell(3);
            cellTotalPriceSum.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
            ICell cellTotalLabel = rowTotal.CreateCell(0);
            cellTotalLabel.CellStyle = heatoperateEXcelmethodAll.Getcellstyle(workbook, stylexls.默认);
            cellTotalLabel.SetCellValue("Total");
            // The last item sits at zero-based row rowcount + 1, which is spreadsheet row rowcount
            // + 2. Example: with 4 items, items fill spreadsheet rows 3 to 6, totalrow is 6 and
            // the formulas sum B3:B6, C3:C6 and D3:D6.
            int totalrow = rowcount + 2;
            // The sum of column C adds unit prices, not amounts; column D carries the price total.
            cellQuantitySum.SetCellFormula("sum(B3:B" + totalrow + ")");
            cellUnitPriceSum.SetCellFormula("sum(C3:C" + totalrow + ")");
            cellTotalPriceSum.SetCellFormula("sum(D3:D" + totalrow + ")");
        }
        /// <summary>
        /// Builds the title style: a new 15-point font, centred both ways, with wrapping on. Each
        /// call adds a new style and font to the workbook passed in.
        /// </summary>
        public static ICellStyle getcellstylehead(IWorkbook wb)
        {
            // A fresh style per call, so changing it later affects only the title cell it is
            // assigned to.
            ICellStyle vBorderCellStyle = wb.CreateCellStyle();
            IFont vSmallFont = wb.CreateFont();
            vSmallFont.FontHeightInPoints = 15;
            vSmallFont.FontName = "微软雅黑";
            vBorderCellStyle.SetFont(vSmallFont);
            vBorderCellStyle.Alignment = HorizontalAlignment.Center;
            vBorderCellStyle.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
            vBorderCellStyle.WrapText = true;
            return vBorderCellStyle;
        }


        /// <summary>
        /// Returns a new style with double blue borders, centred text and wrapping, then applies a
        /// number format and font chosen by str. A new style and three new fonts are added to the
        /// workbook on every call, and every data cell in this class calls it, so the workbook's
        /// style count grows with the number of cells written.
        /// </summary>
        private static ICellStyle Getcellstyle(IWorkbook wb, stylexls str)
        {
            // Not shared between cells: each caller gets its own instance, so editing one cell's
            // style does not change any other cell.
            ICellStyle cellStyle = wb.CreateCellStyle();

            // Three fonts are prepared; the switch below attaches at most one of them.
            IFont Itop1 = wb.CreateFont();
            Itop1.FontHeightInPoints = 10;
            
            Itop1.FontName = "微软雅黑";
            IFont Inormal = wb.CreateFont();
            
            Inormal.FontName = "微软雅黑";
            IFont Iurl = wb.CreateFont();
            Iurl.Color = HSSFColor.Blue.Index;
            Iurl.IsItalic = true;
            Iurl.FontName = "微软雅黑";


            //边框                                    
            cellStyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Double;
            // Together with the bottom border set just above, all four sides get a double line,
            // and the colour lines that follow make all four blue.
            cellStyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Double;
            cellStyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Double;
            cellStyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Double;
            cellStyle.BottomBorderColor = HSSFColor.Blue.Index;
            cellStyle.TopBorderColor = HSSFColor.Blue.Index;
            cellStyle.LeftBorderColor = HSSFColor.Blue.Index;
            cellStyle.RightBorderColor = HSSFColor.Blue.Index;
            cellStyle.FillForegroundColor = HSSFColor.White.Index;
            cellStyle.FillBackgroundColor = HSSFColor.White.Index;

            // Centred both horizontally and vertically, with wrapping, so long header texts break
            // inside the widened columns instead of spilling over.
            cellStyle.Alignment = HorizontalAlignment.Center;
            cellStyle.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;

            cellStyle.WrapText = true;
            cellStyle.Indention = (short)0;


            //样式

            switch (str)
            {
                // This case uses the 10-point font; the other text cases use a font with no size
                // set.
                case stylexls.头:
                    cellStyle.SetFont(Itop1);
                    break;
                // CreateDataFormat().GetFormat registers the custom pattern in the workbook, or
                // returns its existing index, and yields the format index to assign.
                case stylexls.时间:
                    IDataFormat datestyle = wb.CreateDataFormat();
                    cellStyle.DataFormat = datestyle.GetFormat("yyyy/mm/dd");
                    cellStyle.SetFont(Inormal);
                    break;
                // Uses a built-in format index, so no custom format entry is added to the
                // workbook.
                case stylexls.数字:
                    //0.00精确到 两位小数
                    cellStyle.DataFormat = HSSFDataFormat.GetBuiltinFormat("0.00");
                    cellStyle.SetFont(Inormal);
                    break;
                // A custom currency pattern with thousands separators and no decimals; the value
                // is formatted for display only, and the stored number is unchanged.
                case stylexls.钱:
                    IDataFormat moneystyle = wb.CreateDataFormat();
                    cellStyle.DataFormat = moneystyle.GetFormat("￥#,##0");
                    cellStyle.SetFont(Inormal);
                    break;
                // The underline is set only in this branch, so the link font is blue, italic and
                // underlined only when this case is chosen.
                case stylexls.url:
                    Iurl.Underline = FontUnderlineType.Single;
                    cellStyle.SetFont(Iurl);
                    break;
                // Built-in percentage format with two decimals: a stored 0.125 displays as 12.50%.
                case stylexls.百分比:
                    cellStyle.DataFormat = HSSFDataFormat.GetBuiltinFormat("0.00%");
                    cellStyle.SetFont(Inormal);
                    break;
                // Registers a custom format string with the workbook, the same way the date and
                // currency cases do.
                case stylexls.中文大写:
                    IDataFormat cnstyle = wb.CreateDataFormat();
                    cellStyle.DataFormat = cnstyle.GetFormat("[DbNum2][$-804]0");
                    cellStyle.SetFont(Inormal);
                    break;
                // Built-in scientific format: a stored 12345 displays as 1.23E+04.
                case stylexls.科学计数法:
                    cellStyle.DataFormat = HSSFDataFormat.GetBuiltinFormat("0.00E+00");
                    cellStyle.SetFont(Inormal);
                    break;
                // The only case this class requests; it applies the font with only the name set
                // and keeps the general number format.
                case stylexls.默认:
                    cellStyle.SetFont(Inormal);
                    break;
                // All nine enum members have their own case, so this branch is reached only by a
                // value cast from an integer outside the enum; such a style keeps the workbook's
                // default font.
                default:
                    break;
            }
            return cellStyle;
        }


        /// <summary>
        /// Selects which format and font Getcellstyle applies; every call in this class passes
        /// stylexls.默认.
        /// </summary>
        public enum stylexls
        {
            头, url, 时间, 数字, 钱, 百分比, 中文大写, 科学计数法, 默认
        }


    }
}
