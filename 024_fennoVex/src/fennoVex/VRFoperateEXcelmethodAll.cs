/*
 * Builds a ten-sheet .xls report with NPOI from the current piping layout and writes it into the
 * folder passed to getexcel. getexcel creates the sheets up front and fills each through one
 * helper. Only then does it create the output file, so an exception in any helper leaves no file
 * behind. The helpers read static state held elsewhere: the pipeline from VRF.getPipeline(),
 * Init's language and unit settings, and the unit counts in VRFinoroutcount. They also query the
 * model database for per-model columns, and the diagram sheets embed JPEG files that must already
 * sit in the same folder under fixed names.
 */
using log4net;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using HorizontalAlignment = NPOI.SS.UserModel.HorizontalAlignment;
using VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment;
using BorderStyle = NPOI.SS.UserModel.BorderStyle;
using NPOI.SS.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;

namespace fennoVex
{
    /// <summary>
    /// All members are static; getexcel is the entry point, and the other public get methods each
    /// fill one sheet of the workbook it creates.
    /// </summary>
    class VRFoperateEXcelmethodAll
    {
        /// <summary>
        /// Builds the whole report and saves it under path1, which is also the folder the picture
        /// sheets search for their diagram images.
        /// </summary>
        public static void getexcel(string path1)
        {
            // Runs before any sheet is filled; getbudget reads VRFinoroutcount.incount and
            // outcount later in this method.
            VRFinoroutcount.VRFgetincount();

            //输入Excel
            object XlsPath = path1 + "\\" + "NewReport" + DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + ".xls";
            // HSSFWorkbook writes the binary .xls format, matching the extension above, and is why
            // the picture sheets can cast to the HSSF drawing types.
            IWorkbook workbook = new NPOI.HSSF.UserModel.HSSFWorkbook();
            // Sheets are created in this order, which sets their tab order in the saved file; each
            // one is then handed to its own filler below.
            ISheet sheet = workbook.CreateSheet("List of materials");
            ISheet sheetin = workbook.CreateSheet("Indoor parameters");
            ISheet sheetout = workbook.CreateSheet("Outdoor parameters");
            ISheet sheetqiguan = workbook.CreateSheet("Gas pipe parameters");
            ISheet sheetyeguan = workbook.CreateSheet("Liquid pipe parameters");
            ISheet sheetpipe = workbook.CreateSheet("Pipe arrangement diagram");
            ISheet sheetpower = workbook.CreateSheet("Power supply  diagram");
            ISheet sheettr = workbook.CreateSheet("Transmition line  diagram");
            ISheet sheetphy = workbook.CreateSheet("Photovoltaic board array");
            ISheet sheetbudget = workbook.CreateSheet("Budget");
            IRow row0 = sheet.CreateRow(0);//创建第一行

            // Each CreateCell(0) replaces the cell already at column 0 of this row, and getlist
            // creates row 0 of this sheet again, so the title row that ends up in the file is the
            // one getlist writes.
            row0.CreateCell(0).CellStyle.FillPattern = FillPattern.Squares;
            row0.CreateCell(0).CellStyle.FillForegroundColor = row0.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.Yellow.Index;
            row0.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.White.Index;
            //CellStyleFillBackgroundColor：背景颜色
            row0.CreateCell(0).CellStyle.FillForegroundColor = HSSFColor.White.Index;

            // Each filler writes only to the sheet it is given, though all of them add styles,
            // fonts or pictures to the shared workbook.
            getlist(workbook, sheet);
            getinparam(workbook, sheetin);
            getoutparam(workbook, sheetout);
            getqiguan(workbook, sheetqiguan);
            getyeguan(workbook, sheetyeguan);
            getpipepicture(workbook, sheetpipe, path1);
            getpowerpicture(workbook, sheetpower, path1);
            gettrpicture(workbook, sheettr, path1);
            getphypicture(workbook, sheetphy, path1);
            getbudget(workbook, sheetbudget);

            // The file is created only after every sheet is filled, so a failure in any filler
            // above leaves no partial report on disk.
            using (FileStream fs = File.Create((string)XlsPath))
            {
                workbook.Write(fs);
            }
        }
        //List of materials
        public static void getlist(IWorkbook workbook, ISheet sheet)
        {
            //合并第一行
            sheet.AddMergedRegion(new CellRangeAddress(0, 0, 0, 2));
            // Widths are in 1/256 of a character, so 30 * 256 makes columns A and C thirty
            // characters wide; column B keeps its default width.
            sheet.SetColumnWidth(0, 30 * 256);
            sheet.SetColumnWidth(2, 30 * 256);

            IRow row0 = sheet.CreateRow(0);
            // Row height is in twentieths of a point: 20 * 20 = 400 gives a 20-point title row.
            row0.Height = 20 * 20;
            ICell cell0 = row0.CreateCell(0);
            row0.CreateCell(0).CellStyle.Alignment = HorizontalAlignment.Center;
            IFont font1 = workbook.CreateFont();
            font1.FontHeightInPoints = 20;
            font1.FontName = "微软雅黑";
            // The heading style assigned here replaces the cell's earlier style, so the title
            // shows the 15-point centred style from getcellstylehead.
            cell0.CellStyle = getcellstylehead(workbook);
            cell0.SetCellValue("List of materials");


            // Row 1 holds the column headers; data rows start at row index 2, which is Excel row
            // 3.
            IRow rowhead1 = sheet.CreateRow(1);
            ICell cellhead10 = rowhead1.CreateCell(0);
            cellhead10.CellStyle = Getcellstyle(workbook, stylexls.默认);
            cellhead10.SetCellValue("Model");
            ICell cellhead11 = rowhead1.CreateCell(1);
            cellhead11.CellStyle = Getcellstyle(workbook, stylexls.默认);
            cellhead11.SetCellValue("Quantity");
            ICell cellhead12 = rowhead1.CreateCell(2);
            cellhead12.CellStyle = Getcellstyle(workbook, stylexls.默认);
            cellhead12.SetCellValue("Mode");

            // j is shared by the three loops below, so indoor models, outdoor models and branch
            // pipes follow one another without gaps. With two indoor models and one outdoor model,
            // the indoor rows are 2 and 3, the outdoor row is 4, and branch pipes start at 5.
            int j = 0;
            PhotovoltaicPipeForm pipeline = VRF.getPipeline();
            Dictionary<string, int> brabranchlist = pipeline.getBranchPipeListcount();
            Dictionary<string, int> AllIndoorModelToTypeDict = pipeline.getAllIndoorModelToTypeDict();
            Dictionary<string, int> AllOutdoorModelToTypeDict = pipeline.getAllOutdoorModelToTypeDict();
            // One row per indoor model, not per unit; the count goes into the Quantity column as
            // text, since it passes through ToString.
            foreach (KeyValuePair<string, int> p in AllIndoorModelToTypeDict)
            {
                IRow row1 = sheet.CreateRow(j + 2);
                row1.Height = 20 * 20;
                ICell cell1 = row1.CreateCell(0);
                cell1.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell1.SetCellValue(p.Key.ToString());
                ICell cell2 = row1.CreateCell(1);
                cell2.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell2.SetCellValue(p.Value.ToString());
                ICell cell3 = row1.CreateCell(2);
                cell3.CellStyle = Getcellstyle(workbook, stylexls.默认);
                // The Mode text is looked up per model, and the query must return at least one row
                // because Rows[0] is read directly. If Init.selectlangle is neither "English" nor
                // "Chinese", the Mode cell stays empty.
                switch (Init.selectlangle)
                {
                    case "English":
                        // The (string) cast needs a text value in that column; a DBNull or numeric
                        // value there throws InvalidCastException.
                        cell3.SetCellValue((string)VRFIndoorUnit.db.getAccess(3, p.Key).Tables[0].Rows[0]["内机类型英语"]);
                        break;
                    case "Chinese":
                        cell3.SetCellValue((string)VRFIndoorUnit.db.getAccess(3, p.Key).Tables[0].Rows[0]["内机类型"]);
                        break;
                }

                j++;
            }
            foreach (KeyValuePair<string, int> p in AllOutdoorModelToTypeDict)
            {
                IRow row1 = sheet.CreateRow(j + 2);
                row1.Height = 20 * 20;
                ICell cell1 = row1.CreateCell(0);
                cell1.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell1.SetCellValue(p.Key);
                ICell cell2 = row1.CreateCell(1);
                cell2.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell2.SetCellValue(p.Value.ToString());
                ICell cell3 = row1.CreateCell(2);
                cell3.CellStyle = Getcellstyle(workbook, stylexls.默认);
                switch (Init.selectlangle)
                {
                    case "English":
                        // In English the outdoor Mode is fixed text with no database lookup; only
                        // the Chinese branch queries the outdoor data.
                        cell3.SetCellValue("Photovoltaic");
                        break;
                    case "Chinese":
                        // Uses the same getAccessinordoor call with 1 that getoutparam makes, and
                        // again needs at least one returned row.
                        cell3.SetCellValue((string)fennoVex.ADO.database.getAccessinordoor(1, p.Key).Tables[0].Rows[0]["外机类型"]);
                        break;
                }

                j++;
            }

            // Branch pipe rows come from pipeline.getBranchPipeListcount: the key fills the Model
            // column, the count fills Quantity as text, and Mode is fixed.
            foreach (KeyValuePair<string, int> p in brabranchlist)
            {
                IRow row1 = sheet.CreateRow(j + 2);
                row1.Height = 20 * 20;
                ICell cell1 = row1.CreateCell(0);
                cell1.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell1.SetCellValue(p.Key.ToString());
                ICell cell2 = row1.CreateCell(1);
                cell2.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell2.SetCellValue(p.Value.ToString());
                ICell cell3 = row1.CreateCell(2);
                cell3.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell3.SetCellValue("Branch pipe");
                j++;
            }
        }
        /// <summary>
        /// Fills the indoor sheet with one row per indoor unit rather than per model: a model with
        /// a count of 3 produces three identical rows, all taken from one database query.
        /// </summary>
        public static void getinparam(IWorkbook workbook, ISheet sheet)
        {


            PhotovoltaicPipeForm pipeline = VRF.getPipeline();
            Dictionary<string, int> AllIndoorModelToTypeDict = pipeline.getAllIndoorModelToTypeDict();
            //合并第一行
            sheet.AddMergedRegion(new CellRangeAddress(0, 0, 0, 14));
            IRow row0 = sheet.CreateRow(0);
            sheet.SetColumnWidth(0, 30 * 256);
            sheet.SetColumnWidth(5, 30 * 256);
            sheet.SetColumnWidth(6, 30 * 256);
            sheet.SetColumnWidth(8, 30 * 256);
            sheet.SetColumnWidth(9, 50 * 256);
            sheet.SetColumnWidth(10, 30 * 256);
            row0.Height = 20 * 20;
            ICell cell0 = row0.CreateCell(0);
            row0.CreateCell(0).CellStyle.Alignment = HorizontalAlignment.Center;
            IFont font1 = workbook.CreateFont();
            font1.FontHeightInPoints = 20;
            font1.FontName = "微软雅黑";
            cell0.CellStyle = getcellstylehead(workbook);
            cell0.SetCellValue("Indoor parameters");
            // The header row fills fifteen columns, A to O, matching the title merged across
            // columns 0 to 14.
            IRow rowhead1 = sheet.CreateRow(1);
            ICell cellhead10 = rowhead1.CreateCell(0);
            cellhead10.CellStyle = Getcellstyle(workbook, stylexls.默认);
            cellhead10.SetCellValue("Indoor Model");
            ICell cellhead11 = rowhead1.CreateCell(1);
            cellhead11.CellStyle = Getcellstyle(workbook, stylexls.默认);
            cellhead11.SetCellValue("Cooling Capacity Imperial unit(btu/h)");
            ICell cellhead12 = rowhead1.CreateCell(2);
            cellhead12.CellStyle = Getcellstyle(workbook, stylexls.默认);
            cellhead12.SetCellValue("Cooling Capacity Metric unit(KW)");
            ICell cellhead13 = rowhead1.CreateCell(3);
            cellhead13.CellStyle = Getcellstyle(workbook, stylexls.默认);
            cellhead13.SetCellValue("Heating Capacity Imperial unit(btu/h)");
            ICell cellhead14 = rowhead1.CreateCell(4);
            cellhead14.CellStyle = Getcellstyle(workbook, stylexls.默认);
            cellhead14.SetCellValue("Heating Capacity Metric unit(KW)");
            ICell cellhead15 = rowhead1.CreateCell(5);
            cellhead15.CellStyle = Getcellstyle(workbook, stylexls.默认);
            cellhead15.SetCellValue("Air Volume Imperial unit(cfm)");
            ICell cellhead16 = rowhead1.CreateCell(6);
            cellhead16.CellStyle = Getcellstyle(workbook, stylexls.默认);
            cellhead16.SetCellValue("Air Volume Metric unit(mm)");
            ICell cellhead17 = rowhead1.CreateCell(7);
            cellhead17.CellStyle = Getcellstyle(workbook, stylexls.默认);
            cellhead17.SetCellValue("Static pressure(Pa)");
            ICell cellhead18 = rowhead1.CreateCell(8);
            cellhead18.CellStyle = Getcellstyle(workbook, stylexls.默认);
            cellhead18.SetCellValue("Sound pressure level(dB(A))");
            ICell cellhead19 = rowhead1.CreateCell(9);
            cellhead19.CellStyle = Getcellstyle(workbook, stylexls.默认);
            cellhead19.SetCellValue("Shape of Imperial unit System(in)");
            ICell cellhead110 = rowhead1.CreateCell(10);
            cellhead110.CellStyle = Getcellstyle(workbook, stylexls.默认);
            cellhead110.SetCellValue("Shape of Metric unit System(mm)");
            ICell cellhead111 = rowhead1.CreateCell(11);
            cellhead111.CellStyle = Getcellstyle(workbook, stylexls.默认);
            cellhead111.SetCellValue("Power(V)");
            ICell cellhead112 = rowhead1.CreateCell(12);
            cellhead112.CellStyle = Getcellstyle(workbook, stylexls.默认);
            cellhead112.SetCellValue("Minimum current(A)");
            ICell cellhead113 = rowhead1.CreateCell(13);
            cellhead113.CellStyle = Getcellstyle(workbook, stylexls.默认);
            cellhead113.SetCellValue("Fusing current(A)");
            ICell cellhead114 = rowhead1.CreateCell(14);
            cellhead114.CellStyle = Getcellstyle(workbook, stylexls.默认);
            cellhead114.SetCellValue("Static pressure(Pa)");

            int j = 0;
            foreach (KeyValuePair<string, int> p in AllIndoorModelToTypeDict)//向Excel输出内机信息
            {
                // The query runs once per model, and its first row feeds every repeated row for
                // that model; this sheet calls getAccessinordoor with 0, while the outdoor sheet
                // calls it with 1.
                DataSet ds = fennoVex.ADO.database.getAccessinordoor(0, p.Key);
                for (int i = 0; i < p.Value; i++)
                {
                    // The row index is taken before j is incremented, so the first unit lands on
                    // row 2 and each later unit, across all models, on the next row.
                    IRow rowc = sheet.CreateRow(j + 2);
                    j++;
                    rowc.Height = 20 * 20;
                    ICell cellc1 = rowc.CreateCell(0);
                    cellc1.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cellc1.SetCellValue(p.Key);
                    ICell cellc2 = rowc.CreateCell(1);
                    cellc2.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    // The first four value columns go through ToString, which turns DBNull into an
                    // empty string. The later columns use a (string) cast, which throws
                    // InvalidCastException unless the stored value is text.
                    cellc2.SetCellValue(ds.Tables[0].Rows[0]["制冷量英制"].ToString());
                    ICell cellc3 = rowc.CreateCell(2);
                    cellc3.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cellc3.SetCellValue(ds.Tables[0].Rows[0]["制冷量国际制"].ToString());
                    ICell cellc4 = rowc.CreateCell(3);
                    cellc4.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cellc4.SetCellValue(ds.Tables[0].Rows[0]["制热量英制"].ToString());
                    ICell cellc5 = rowc.CreateCell(4);
                    cellc5.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cellc5.SetCellValue(ds.Tables[0].Rows[0]["制热量国际制"].ToString());
                    ICell cellc6 = rowc.CreateCell(5);
                    cellc6.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cellc6.SetCellValue((string)ds.Tables[0].Rows[0]["风量英制"]);
                    ICell cellc7 = rowc.CreateCell(6);
                    cellc7.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cellc7.SetCellValue((string)ds.Tables[0].Rows[0]["风量国际制"]);
                    ICell cellc8 = rowc.CreateCell(7);
                    cellc8.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cellc8.SetCellValue((string)ds.Tables[0].Rows[0]["静压"]);
                    ICell cellc9 = rowc.CreateCell(8);
                    cellc9.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cellc9.SetCellValue((string)ds.Tables[0].Rows[0]["噪音级"]);
                    ICell cellc10 = rowc.CreateCell(9);
                    cellc10.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cellc10.SetCellValue((string)ds.Tables[0].Rows[0]["外形英制"]);
                    ICell cellc11 = rowc.CreateCell(10);
                    cellc11.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cellc11.SetCellValue((string)ds.Tables[0].Rows[0]["外形国际制"]);
                    ICell cellc12 = rowc.CreateCell(11);
                    cellc12.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cellc12.SetCellValue((string)ds.Tables[0].Rows[0]["电源"]);
                    ICell cellc13 = rowc.CreateCell(12);
                    cellc13.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cellc13.SetCellValue((string)ds.Tables[0].Rows[0]["最小电流"]);
                    ICell cellc14 = rowc.CreateCell(13);
                    cellc14.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cellc14.SetCellValue((string)ds.Tables[0].Rows[0]["熔断电流"]);
                    ICell cellc15 = rowc.CreateCell(14);
                    cellc15.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cellc15.SetCellValue("Static pressure");
                }
            }
        }
        //Outdoor parameters
        public static void getoutparam(IWorkbook workbook, ISheet sheetout)
        {

            // Each outdoor model contributes one row per unit, the same repetition as the indoor
            // sheet.
            PhotovoltaicPipeForm pipeline = VRF.getPipeline();
            Dictionary<string, int> AllOutdoorModelToTypeDict = pipeline.getAllOutdoorModelToTypeDict();
            //合并第一行
            sheetout.AddMergedRegion(new CellRangeAddress(0, 0, 0, 8));
            IRow row10 = sheetout.CreateRow(0);
            // Only columns A, F and G are widened to 30 characters.
            sheetout.SetColumnWidth(0, 30 * 256);
            sheetout.SetColumnWidth(5, 30 * 256);
            sheetout.SetColumnWidth(6, 30 * 256);
            row10.Height = 20 * 20;
            ICell cell0 = row10.CreateCell(0);
            cell0.CellStyle = getcellstylehead(workbook);
            cell0.SetCellValue("Outdoor parameters");
            IRow rowhead1 = sheetout.CreateRow(1);
            // On this sheet each header value is set before its style; the order makes no
            // difference to the result.
            ICell cellhead00 = rowhead1.CreateCell(0);
            cellhead00.SetCellValue("Outdoor Model");
            cellhead00.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell cellhead01 = rowhead1.CreateCell(1);
            cellhead01.SetCellValue("Nominal Cooling capacitybtu/h)");
            cellhead01.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell cellhead02 = rowhead1.CreateCell(2);
            cellhead02.SetCellValue("Rated Cooling capacity(btu/h)");
            cellhead02.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell cellhead03 = rowhead1.CreateCell(3);
            cellhead03.SetCellValue("Power input of cooling(KW)");
            cellhead03.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell cellhead05 = rowhead1.CreateCell(4);
            cellhead05.SetCellValue("Nominal heating capacity(btu/h)");
            cellhead05.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell cellhead06 = rowhead1.CreateCell(5);
            cellhead06.SetCellValue("Rated heating capacity(btu/h)");
            cellhead06.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell cellhead07 = rowhead1.CreateCell(6);
            cellhead07.SetCellValue("Power input of heating(KW)");
            cellhead07.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell cellhead08 = rowhead1.CreateCell(7);
            cellhead08.SetCellValue("Air mass flow of Imperial unit System(cfm)");
            cellhead08.CellStyle = Getcellstyle(workbook, stylexls.默认);

            int j = 0;
            foreach (KeyValuePair<string, int> p in AllOutdoorModelToTypeDict)//向Excel输出外机信息
            {
                DataSet ds = fennoVex.ADO.database.getAccessinordoor(1, p.Key);
                for (int i = 0; i < p.Value; i++)
                {
                    IRow rowc = sheetout.CreateRow(j + 2);
                    j++;
                    rowc.Height = 20 * 20;
                    ICell cellc1 = rowc.CreateCell(0);
                    cellc1.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cellc1.SetCellValue(p.Key);
                    ICell cellc2 = rowc.CreateCell(1);
                    cellc2.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    // The rated values and air flow go through ToString, while the other columns
                    // use a direct (string) cast and must therefore hold text.
                    cellc2.SetCellValue((string)ds.Tables[0].Rows[0]["标称制冷量"]);
                    ICell cellc3 = rowc.CreateCell(2);
                    cellc3.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cellc3.SetCellValue(ds.Tables[0].Rows[0]["额定制冷量"].ToString());
                    ICell cellc4 = rowc.CreateCell(3);
                    cellc4.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cellc4.SetCellValue((string)ds.Tables[0].Rows[0]["制冷功率输入"]);
                    ICell cellc5 = rowc.CreateCell(4);
                    cellc5.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cellc5.SetCellValue((string)ds.Tables[0].Rows[0]["标称制热量"]);
                    ICell cellc6 = rowc.CreateCell(5);
                    cellc6.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cellc6.SetCellValue(ds.Tables[0].Rows[0]["额定制热量"].ToString());
                    ICell cellc7 = rowc.CreateCell(6);
                    cellc7.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cellc7.SetCellValue((string)ds.Tables[0].Rows[0]["制热功率输入"]);
                    ICell cellc8 = rowc.CreateCell(7);
                    cellc8.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cellc8.SetCellValue(ds.Tables[0].Rows[0]["空气流量英制"].ToString());
                }
            }



        }




        /// <summary>
        /// Fills the gas pipe sheet with one row per entry of the chosen pipe dictionary: the key
        /// goes in column A and the double value, as text, in column B. Init.UNIT decides which
        /// dictionary and which header language are used.
        /// </summary>
        public static void getqiguan(IWorkbook workbook, ISheet sheet)
        {
            //合并第一行
            sheet.AddMergedRegion(new CellRangeAddress(0, 0, 0, 1));
            IRow row0 = sheet.CreateRow(0);
            sheet.SetColumnWidth(0, 30 * 256);
            sheet.SetColumnWidth(1, 30 * 256);
            row0.Height = 20 * 20;
            ICell cell0 = row0.CreateCell(0);
            row0.CreateCell(0).CellStyle.Alignment = HorizontalAlignment.Center;
            IFont font1 = workbook.CreateFont();
            font1.FontHeightInPoints = 20;
            font1.FontName = "微软雅黑";
            cell0.CellStyle = getcellstylehead(workbook);
            cell0.SetCellValue("Gas pipe parameters");

            //获取Excel头部
            IRow rowhead1 = sheet.CreateRow(1);
            // The header cells get their style here but receive their text only inside the unit
            // branch below.
            ICell cellhead10 = rowhead1.CreateCell(0);
            cellhead10.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell cellhead11 = rowhead1.CreateCell(1);
            cellhead11.CellStyle = Getcellstyle(workbook, stylexls.默认);


            int j = 0;
            PhotovoltaicPipeForm pipeline = VRF.getPipeline();

            Dictionary<string, double> pipedict = new Dictionary<string, double>();

            // If Init.UNIT matches neither constant, pipedict stays empty. The header cells then keep no
            // text and no data rows are written.
            if (Init.UNIT == Init.UNIT_INTERNATIONVER) //输入单位为国际单位制
            {
                // getPipeDict must contain this key, or the indexer throws KeyNotFoundException.
                // The metric headers are written in Chinese and the imperial ones in English.
                pipedict = pipeline.getPipeDict()["gas_mm"];
                cellhead10.SetCellValue("管径(mm)");
                cellhead11.SetCellValue("管长(m)");
            }
            else if (Init.UNIT == Init.UNIT_BRITISH)//输入单位为英制单位
            {
                pipedict = pipeline.getPipeDict()["gas_inch"];
                cellhead10.SetCellValue("Diameter(inch)");
                cellhead11.SetCellValue("Length(feet)");

            }


            // p.Value.ToString() follows the current culture, so a length of 12.5 can appear as
            // 12,5 under a locale with a decimal comma.
            foreach (KeyValuePair<string, double> p in pipedict)
            {
                IRow rowc = sheet.CreateRow(j + 2);
                j++;
                rowc.Height = 20 * 20;
                ICell cellc1 = rowc.CreateCell(0);
                cellc1.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cellc1.SetCellValue(p.Key.ToString());
                ICell cellc2 = rowc.CreateCell(1);
                cellc2.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cellc2.SetCellValue(p.Value.ToString());
            }

        }
        /// <summary>
        /// Same layout as getqiguan, but reads the liquid entries of getPipeDict. If Init.UNIT
        /// matches neither constant, the header cells stay blank and no data rows are written.
        /// </summary>
        public static void getyeguan(IWorkbook workbook, ISheet sheet)
        {
            //合并第一行
            sheet.AddMergedRegion(new CellRangeAddress(0, 0, 0, 1));
            IRow row0 = sheet.CreateRow(0);
            sheet.SetColumnWidth(0, 30 * 256);
            sheet.SetColumnWidth(1, 30 * 256);
            row0.Height = 20 * 20;
            ICell cell0 = row0.CreateCell(0);
            row0.CreateCell(0).CellStyle.Alignment = HorizontalAlignment.Center;
            IFont font1 = workbook.CreateFont();
            font1.FontHeightInPoints = 20;
            font1.FontName = "微软雅黑";
            cell0.CellStyle = getcellstylehead(workbook);
            cell0.SetCellValue("Liquid pipe parameters");

            //获取Excel头部
            IRow rowhead1 = sheet.CreateRow(1);
            ICell cellhead10 = rowhead1.CreateCell(0);
            cellhead10.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell cellhead11 = rowhead1.CreateCell(1);
            cellhead11.CellStyle = Getcellstyle(workbook, stylexls.默认);

            int j = 0;
            PhotovoltaicPipeForm pipeline = VRF.getPipeline();

            Dictionary<string, double> pipedict = new Dictionary<string, double>();

            if (Init.UNIT == Init.UNIT_INTERNATIONVER) //输入单位为国际单位制
            {
                // The key for the active unit setting must exist in the dictionary returned by
                // getPipeDict, or the indexer throws.
                pipedict = pipeline.getPipeDict()["liquid_mm"];
                cellhead10.SetCellValue("管径(mm)");
                cellhead11.SetCellValue("管长(m)");
            }
            else if (Init.UNIT == Init.UNIT_BRITISH)//输入单位为英制单位
            {
                pipedict = pipeline.getPipeDict()["liquid_inch"];
                cellhead10.SetCellValue("Diameter(inch)");
                cellhead11.SetCellValue("Length(feet)");

            }


            foreach (KeyValuePair<string, double> p in pipedict)
            {
                IRow rowc = sheet.CreateRow(j + 2);
                j++;
                rowc.Height = 20 * 20;
                ICell cellc1 = rowc.CreateCell(0);
                cellc1.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cellc1.SetCellValue(p.Key.ToString());
                ICell cellc2 = rowc.CreateCell(1);
                cellc2.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cellc2.SetCellValue(p.Value.ToString());
            }

        }
        /// <summary>
        /// Stacks the pipe diagrams pipe0.jpg, pipe1.jpg and so on from path1 down columns A to M,
        /// then writes a length-check table beside them in columns N to R.
        /// </summary>
        public static void getpipepicture(IWorkbook workbook, ISheet sheetpipe, string path1)
        {
            sheetpipe.AddMergedRegion(new CellRangeAddress(0, 0, 0, 12));
            IRow rowpic = sheetpipe.CreateRow(0);
            rowpic.Height = 20 * 20;
            ICell cell0 = rowpic.CreateCell(0);
            rowpic.CreateCell(0).CellStyle.Alignment = HorizontalAlignment.Center;
            IFont font1 = workbook.CreateFont();
            font1.FontHeightInPoints = 20;
            font1.FontName = "微软雅黑";
            cell0.CellStyle = getcellstylehead(workbook);
            cell0.SetCellValue("Pipe arrangement diagram");

            // The expected image count is the number of entries in VRFAddOutdoorUnit.dsoutarray,
            // or VRFIndoorUnit.System_Count when that list is empty.
            int number = VRFAddOutdoorUnit.dsoutarray.Count;
            if (number == 0)
            {
                number = VRFIndoorUnit.System_Count;
            }

            // y is the top row of the next image and rows is its bottom row; y starts at 1 so the
            // first image sits just under the title.
            int y = 1;
            int rows = 0;
            for (int used = 0; used < number; used++)
            {
                string index = "pipe" + used + ".jpg";
                if (!File.Exists(path1 + "\\" + index))
                {
                    // The loop stops at the first missing file. Later images are not added; the
                    // length-check table further down this method is still written.
                    break;
                }



                //获取图片对象  
                int picwidth = 0;
                int picheight = 0;
                // The using block only reads the pixel size and closes this stream before
                // ReadAllBytes opens the file again below.
                using (FileStream fs = new FileStream(path1 + "\\" + index, FileMode.Open))
                {
                    System.Drawing.Image image = System.Drawing.Image.FromStream(fs, true);
                    picwidth = image.Width;
                    picheight = image.Height;
                }
                if (rows == 0)
                {
                    // The first image sets the initial bottom row: a 380-pixel-high picture gives
                    // 380 / 19 = 20, so it is anchored from row 1 to row 20.
                    rows = picheight / 19;
                }
                byte[] bytes = System.IO.File.ReadAllBytes(path1 + "\\" + index);//图片的绝对路径
                // The picture is registered as JPEG, matching the .jpg names the loop looks for,
                // and the returned index links it to the anchor below.
                int pictureIdx = workbook.AddPicture(bytes, PictureType.JPEG);
                HSSFPatriarch patriarch = (HSSFPatriarch)sheetpipe.CreateDrawingPatriarch();
                // The anchor arguments are the offsets inside the start and end cells, then the
                // start column and row, then the end column and row. dx2 = 1023 is the largest
                // offset within an HSSF column, so the picture reaches the right edge of column
                // 12.
                HSSFClientAnchor anchor = new HSSFClientAnchor(0, 0, 1023, 0, 0, y, 12, rows);
                HSSFPicture pict = (HSSFPicture)patriarch.CreatePicture(anchor, pictureIdx);
                // y and rows advance by the same amount, so every later anchor spans as many rows
                // as the first. After a 380-pixel image, y becomes 1 + 20 + 2 = 23 and rows
                // becomes 20 + 20 + 2 = 42, leaving a gap between pictures.
                y = y + picheight / 19 + 2;
                rows = rows + picheight / 19 + 2;
            }



            PhotovoltaicPipeForm pipeline = VRF.getPipeline();
            // The check table puts its headers on title row 0, in columns N to R, and column N is
            // widened to 50 characters.
            sheetpipe.SetColumnWidth(13, 50 * 256);
            ICell cell00 = rowpic.CreateCell(13);
            cell00.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell cell01 = rowpic.CreateCell(14);
            cell01.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell cell03 = rowpic.CreateCell(15);
            cell03.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell cell04 = rowpic.CreateCell(16);
            cell04.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell cell05 = rowpic.CreateCell(17);
            cell05.CellStyle = Getcellstyle(workbook, stylexls.默认);
            cell00.SetCellValue("Type of pipe");
            cell01.SetCellValue("Length limitm");
            cell03.SetCellValue("Length limitfeet");
            cell04.SetCellValue("Actual lengthm");
            cell05.SetCellValue("Verification result");
            //外部管路
            Dictionary<int, List<drawPicture.SystemCheck_Lowtemp.LengthItem>> km = pipeline.getLengthInfoOfAllSystems();
            for (int i = 0; i < km.Count; i++)
            {
                List<drawPicture.SystemCheck_Lowtemp.LengthItem> li = km[i];
                for (int j = 0; j < li.Count; j++)
                {
                    // Each system gets a block of ten rows starting at 10 * i + 1, so item j = 2
                    // of system 1 goes to row 13. A system with more than ten items would run into
                    // the next system's block, where CreateRow replaces the row.
                    IRow row00 = sheetpipe.CreateRow(i * 10 + j + 1);
                    ICell cell10 = row00.CreateCell(13);
                    cell10.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    ICell cell11 = row00.CreateCell(14);
                    cell11.CellStyle = Getcellstyle(workbook, stylexls.默认); ICell cell12 = row00.CreateCell(15);
                    cell12.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    ICell cell13 = row00.CreateCell(16);
                    cell13.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    ICell cell14 = row00.CreateCell(17);
                    cell14.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cell10.SetCellValue(li[j].getType());
                    cell11.SetCellValue(li[j].getLimit_M());
                    cell12.SetCellValue(li[j].getLimit_F());
                    cell13.SetCellValue(li[j].getActuralLength());
                    cell14.SetCellValue(li[j].getResult());
                }
            }

        }

        /// <summary>
        /// Stacks power0.jpg, power1.jpg and so on exactly like getpipepicture. Nothing follows the
        /// loop, so returning on a missing file ends the sheet just as a break would.
        /// </summary>
        public static void getpowerpicture(IWorkbook workbook, ISheet sheetpower, string path1)
        {
            sheetpower.AddMergedRegion(new CellRangeAddress(0, 0, 0, 12));
            IRow rowpic = sheetpower.CreateRow(0);
            rowpic.Height = 20 * 20;
            ICell cell0 = rowpic.CreateCell(0);
            cell0.CellStyle = getcellstylehead(workbook);
            cell0.SetCellValue("Power supply  diagram");
            // The image count falls back to VRFIndoorUnit.System_Count when dsoutarray is empty,
            // as on the pipe sheet.
            int number = VRFAddOutdoorUnit.dsoutarray.Count;
            if (number == 0)
            {
                number = VRFIndoorUnit.System_Count;
            }

            int y = 1;
            int rows = 0;
            for (int used = 0; used < number; used++)
            {
                string index = "power" + used + ".jpg";
                if (!File.Exists(path1 + "\\" + index))
                {
                    return;
                }



                //获取图片对象  
                int picwidth = 0;
                int picheight = 0;
                using (FileStream fs = new FileStream(path1 + "\\" + index, FileMode.Open))
                {
                    System.Drawing.Image image = System.Drawing.Image.FromStream(fs, true);
                    picwidth = image.Width;
                    picheight = image.Height;
                }
                if (rows == 0)
                {
                    rows = picheight / 19;
                }
                byte[] bytes = System.IO.File.ReadAllBytes(path1 + "\\" + index);//图片的绝对路径
                int pictureIdx = workbook.AddPicture(bytes, PictureType.JPEG);


                HSSFPatriarch patriarch = (HSSFPatriarch)sheetpower.CreateDrawingPatriarch();
                // Uses the same anchor as the pipe sheet: from column 0 at row y to the right edge
                // of column 12 at row rows.
                HSSFClientAnchor anchor = new HSSFClientAnchor(0, 0, 1023, 0, 0, y, 12, rows);
                HSSFPicture pict = (HSSFPicture)patriarch.CreatePicture(anchor, pictureIdx);
                y = y + picheight / 19 + 2;
                rows = rows + picheight / 19 + 2;
            }
        }
        /// <summary>
        /// Stacks trans0.jpg, trans1.jpg and so on like the other diagram sheets, but anchors each
        /// picture only to column 11, one column narrower than the pipe and power sheets.
        /// </summary>
        public static void gettrpicture(IWorkbook workbook, ISheet sheettr, string path1)
        {
            sheettr.AddMergedRegion(new CellRangeAddress(0, 0, 0, 12));
            IRow rowpic = sheettr.CreateRow(0);
            // Every CreateCell(0) call replaces the cell at column 0; the title cell that stays in
            // the row is the one created below with the heading style.
            rowpic.CreateCell(0).CellStyle.FillPattern = FillPattern.Squares;
            rowpic.CreateCell(0).CellStyle.FillForegroundColor = rowpic.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.Yellow.Index;
            rowpic.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.White.Index;
            //CellStyleFillBackgroundColor：背景颜色
            rowpic.CreateCell(0).CellStyle.FillForegroundColor = HSSFColor.White.Index;
            rowpic.Height = 20 * 20;
            ICell cell0 = rowpic.CreateCell(0);
            cell0.CellStyle = getcellstylehead(workbook);
            cell0.SetCellValue("Transmition line  diagram");
            int number = VRFAddOutdoorUnit.dsoutarray.Count;
            if (number == 0)
            {
                number = VRFIndoorUnit.System_Count;
            }

            int y = 1;
            int rows = 0;
            for (int used = 0; used < number; used++)
            {
                // A missing file ends the method at once, and images with higher numbers are then
                // skipped even if they exist.
                string index = "trans" + used + ".jpg";
                if (!File.Exists(path1 + "\\" + index))
                {
                    return;
                }



                //获取图片对象  
                int picwidth = 0;
                int picheight = 0;
                using (FileStream fs = new FileStream(path1 + "\\" + index, FileMode.Open))
                {
                    System.Drawing.Image image = System.Drawing.Image.FromStream(fs, true);
                    picwidth = image.Width;
                    picheight = image.Height;
                }
                if (rows == 0)
                {
                    rows = picheight / 19;
                }
                byte[] bytes = System.IO.File.ReadAllBytes(path1 + "\\" + index);//图片的绝对路径
                int pictureIdx = workbook.AddPicture(bytes, PictureType.JPEG);

                HSSFPatriarch patriarch = (HSSFPatriarch)sheettr.CreateDrawingPatriarch();
                HSSFClientAnchor anchor = new HSSFClientAnchor(0, 0, 1023, 0, 0, y, 11, rows);
                HSSFPicture pict = (HSSFPicture)patriarch.CreatePicture(anchor, pictureIdx);
                y = y + picheight / 19 + 2;
                rows = rows + picheight / 19 + 2;
            }
        }
        /// <summary>
        /// Reads the single file vrfBoard.jpg on every pass, so the same picture is added once per
        /// system and stacked down the sheet, anchored to the right edge of column 16.
        /// </summary>
        public static void getphypicture(IWorkbook workbook, ISheet sheetphy, string path1)
        {
            sheetphy.AddMergedRegion(new CellRangeAddress(0, 0, 0, 12));
            IRow rowpic = sheetphy.CreateRow(0);
            rowpic.Height = 20 * 20;

            ICell cell0 = rowpic.CreateCell(0);
            cell0.CellStyle = getcellstylehead(workbook);
            // This title text differs from the sheet name given in getexcel; the tab shows only
            // the sheet name.
            cell0.SetCellValue("Photovoltaic panel array");





            int number = VRFAddOutdoorUnit.dsoutarray.Count;
            if (number == 0)
            {
                number = VRFIndoorUnit.System_Count;
            }

            int y = 1;
            int rows = 0;
            for (int used = 0; used < number; used++)
            {
                string index = "vrfBoard.jpg";
                // If vrfBoard.jpg is absent, the sheet keeps only its title.
                if (!File.Exists(path1 + "\\" + index))
                {
                    return;
                }



                //获取图片对象  
                int picwidth = 0;
                int picheight = 0;
                using (FileStream fs = new FileStream(path1 + "\\" + index, FileMode.Open))
                {
                    System.Drawing.Image image = System.Drawing.Image.FromStream(fs, true);
                    picwidth = image.Width;
                    picheight = image.Height;
                }
                if (rows == 0)
                {
                    rows = picheight / 19;
                }
                byte[] bytes = System.IO.File.ReadAllBytes(path1 + "\\" + index);//图片的绝对路径
                int pictureIdx = workbook.AddPicture(bytes, PictureType.JPEG);


                HSSFPatriarch patriarch = (HSSFPatriarch)sheetphy.CreateDrawingPatriarch();
                HSSFClientAnchor anchor = new HSSFClientAnchor(0, 0, 1023, 0, 0, y, 16, rows);
                HSSFPicture pict = (HSSFPicture)patriarch.CreatePicture(anchor, pictureIdx);
                y = y + picheight / 19 + 2;
                rows = rows + picheight / 19 + 2;
            }
        }

        /// <summary>
        /// Lists indoor and outdoor counts from VRFinoroutcount and branch pipe counts from the
        /// pipeline, each with a zero unit price and a Total Price formula, then adds a Total row
        /// of column sums. Quantities are numeric here, unlike the text quantities on the materials
        /// sheet, so the formulas can multiply them.
        /// </summary>
        public static void getbudget(IWorkbook workbook, ISheet sheet)
        {


            //合并第一行
            sheet.AddMergedRegion(new CellRangeAddress(0, 0, 0, 3));
            // Only columns A and C are widened, while the title merge spans A to D.
            sheet.SetColumnWidth(0, 30 * 256);
            sheet.SetColumnWidth(2, 30 * 256);
            IRow row0 = sheet.CreateRow(0);
            row0.Height = 20 * 20;
            ICell cell0 = row0.CreateCell(0);
            row0.CreateCell(0).CellStyle.Alignment = HorizontalAlignment.Center;
            IFont font1 = workbook.CreateFont();
            font1.FontHeightInPoints = 20;
            font1.FontName = "微软雅黑";
            cell0.CellStyle = getcellstylehead(workbook);
            cell0.SetCellValue("Budget");

            IRow rowhead1 = sheet.CreateRow(1);
            ICell cellhead10 = rowhead1.CreateCell(0);
            cellhead10.CellStyle = Getcellstyle(workbook, stylexls.默认);
            cellhead10.SetCellValue("Model");
            ICell cellhead11 = rowhead1.CreateCell(1);
            cellhead11.CellStyle = Getcellstyle(workbook, stylexls.默认);
            cellhead11.SetCellValue("Quantity");
            ICell cellhead12 = rowhead1.CreateCell(2);
            cellhead12.CellStyle = Getcellstyle(workbook, stylexls.默认);
            cellhead12.SetCellValue("Unit Price");
            ICell cellhead13 = rowhead1.CreateCell(3);
            cellhead13.CellStyle = Getcellstyle(workbook, stylexls.默认);
            cellhead13.SetCellValue("Total Price");

            int j = 0;

            // incount is read as key and count pairs; getexcel calls VRFgetincount before this
            // sheet is built.
            foreach (KeyValuePair<string, int> p in VRFinoroutcount.incount)//向Excel输出内机信息
            {
                IRow rowc = sheet.CreateRow(j + 2);
                j++;
                rowc.Height = 20 * 20;
                ICell cellc1 = rowc.CreateCell(0);
                cellc1.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cellc1.SetCellValue(p.Key);
                ICell cellc2 = rowc.CreateCell(1);
                cellc2.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cellc2.SetCellValue((double)p.Value);
                ICell cellc3 = rowc.CreateCell(2);
                cellc3.CellStyle = Getcellstyle(workbook, stylexls.默认);
                // The unit price starts as the number 0.0, so Total Price evaluates to 0 until a
                // price is entered.
                cellc3.SetCellValue(0.0);
                ICell cellc4 = rowc.CreateCell(3);
                cellc4.CellStyle = Getcellstyle(workbook, stylexls.默认);
                // After j++ the value j + 2 is the 1-based Excel row of the row just created: the
                // first item is row index 2, j becomes 1, and the formula reads B3*C3.
                cellc4.SetCellFormula("B" + (j + 2) + "*C" + (j + 2));

            }
            PhotovoltaicPipeForm pipeline = VRF.getPipeline();
            Dictionary<string, int> brabranchlist = pipeline.getBranchPipeListcount();
            // Outdoor and branch rows continue from the same j, so their formulas follow the same
            // row arithmetic.
            foreach (KeyValuePair<string, int> p in VRFinoroutcount.outcount)//向Excel输出外机信息
            {
                IRow rowc = sheet.CreateRow(j + 2);
                j++;
                rowc.Height = 20 * 20;
                ICell cellc1 = rowc.CreateCell(0);
                cellc1.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cellc1.SetCellValue(p.Key);
                ICell cellc2 = rowc.CreateCell(1);
                cellc2.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cellc2.SetCellValue((double)p.Value);
                ICell cellc3 = rowc.CreateCell(2);
                cellc3.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cellc3.SetCellValue(0.0);
                ICell cellc4 = rowc.CreateCell(3);
                cellc4.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cellc4.SetCellFormula("B" + (j + 2) + "*C" + (j + 2));
            }
            foreach (KeyValuePair<string, int> p in brabranchlist)//向Excel输出支管信息
            {
                IRow rowc = sheet.CreateRow(j + 2);
                j++;
                rowc.Height = 20 * 20;
                ICell cellc1 = rowc.CreateCell(0);
                cellc1.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cellc1.SetCellValue(p.Key.ToString());
                ICell cellc2 = rowc.CreateCell(1);
                cellc2.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cellc2.SetCellValue((double)p.Value);
                ICell cellc3 = rowc.CreateCell(2);
                cellc3.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cellc3.SetCellValue(0.0);
                ICell cellc4 = rowc.CreateCell(3);
                cellc4.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cellc4.SetCellFormula("B" + (j + 2) + "*C" + (j + 2));
            }

            // The Total row comes right after the last item; column A holds the label and columns
            // B to D hold the sums.
            IRow rRowTotalA = sheet.CreateRow(j + 2);
            ICell rCellTotalA = rRowTotalA.CreateCell(1);
            rCellTotalA.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell rCellTotalB = rRowTotalA.CreateCell(2);
            rCellTotalB.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell rCellTotalC = rRowTotalA.CreateCell(3);
            rCellTotalC.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell rCellTotalResult = rRowTotalA.CreateCell(0);
            rCellTotalResult.CellStyle = Getcellstyle(workbook, stylexls.默认);
            rCellTotalResult.SetCellValue("Total");

            // total is the Excel row of the last item. With three items j = 3, the Total row is
            // index 5 (Excel row 6) and the sums read rows 3 to 5. With no items j stays 0, the
            // Total row is Excel row 3, and each range reads B3:B2.
            int total = j + 2;
            rCellTotalA.SetCellFormula("sum(B3:B" + total + ")");
            rCellTotalB.SetCellFormula("sum(C3:C" + total + ")");
            rCellTotalC.SetCellFormula("sum(D3:D" + total + ")");
        }

        /// <summary>
        /// Builds a new style and a new 15-point font on each call, centred both ways with wrapping
        /// on; every sheet title uses it.
        /// </summary>
        public static ICellStyle getcellstylehead(IWorkbook wb)
        {
            ICellStyle cellStyle = wb.CreateCellStyle();
            IFont fontxls1 = wb.CreateFont();
            fontxls1.FontHeightInPoints = 15;
            fontxls1.FontName = "微软雅黑";
            cellStyle.SetFont(fontxls1);

            //设置内容对齐样式
            cellStyle.Alignment = HorizontalAlignment.Center;//对齐方式
            cellStyle.VerticalAlignment = VerticalAlignment.Center;
            cellStyle.WrapText = true;
            return cellStyle;
        }
        /// <summary>
        /// Creates a new style and three new fonts in the workbook on every call, whichever case is
        /// chosen, and then attaches at most one of those fonts. Every style gets double blue
        /// borders, white fill colours, centring, wrapping and no indent; the switch only adds a
        /// number format and a font. Every call in this class passes stylexls.默认, which attaches a
        /// font with no size set.
        /// </summary>
        private static ICellStyle Getcellstyle(IWorkbook wb, stylexls str)
        {
            ICellStyle cellStyle = wb.CreateCellStyle();
            IFont fontxls1 = wb.CreateFont();
            fontxls1.FontHeightInPoints = 10;
            fontxls1.FontName = "微软雅黑";
            IFont fontxls2 = wb.CreateFont();
            fontxls2.FontName = "微软雅黑";
            IFont fontxls3 = wb.CreateFont();
            fontxls3.Color = HSSFColor.Blue.Index;
            fontxls3.IsItalic = true;
            fontxls3.FontName = "微软雅黑";

            //边框
            cellStyle.BorderBottom = BorderStyle.Double;
            cellStyle.BorderLeft = BorderStyle.Double;
            cellStyle.BorderRight = BorderStyle.Double;
            cellStyle.BorderTop = BorderStyle.Double;
            //TopBorderColor：上边框的颜色 
            //LeftBorderColor：左边框的颜色 
            //RightBorderColor：右边框的颜色 
            cellStyle.BottomBorderColor = HSSFColor.Blue.Index;
            cellStyle.TopBorderColor = HSSFColor.Blue.Index;
            cellStyle.LeftBorderColor = HSSFColor.Blue.Index;
            cellStyle.RightBorderColor = HSSFColor.Blue.Index;
            //CellStyleFillBackgroundColor：背景颜色
            cellStyle.FillForegroundColor = HSSFColor.White.Index;
            cellStyle.FillBackgroundColor = HSSFColor.White.Index;

            //设置内容对齐样式
            cellStyle.Alignment = HorizontalAlignment.Center;//对齐方式
            cellStyle.VerticalAlignment = VerticalAlignment.Center;
            cellStyle.WrapText = true;
            //缩进
            cellStyle.Indention = 0;
            // Each enum member has a case, so a style without a font comes only from a value cast
            // from outside the enum's range.
            switch (str)
            {
                case stylexls.头:
                    cellStyle.SetFont(fontxls1);

                    break;
                case stylexls.时间:
                    IDataFormat format1 = wb.CreateDataFormat();
                    // CreateDataFormat registers the custom pattern in the workbook and returns
                    // the index that the style stores.
                    cellStyle.DataFormat = format1.GetFormat("yyyy/mm/dd");

                    cellStyle.SetFont(fontxls2);
                    break;
                case stylexls.数字:
                    // GetBuiltinFormat looks up one of the formats predefined in the .xls format
                    // instead of registering a new one.
                    cellStyle.DataFormat = HSSFDataFormat.GetBuiltinFormat("0.00");

                    cellStyle.SetFont(fontxls2);
                    break;
                case stylexls.钱:
                    IDataFormat format2 = wb.CreateDataFormat();
                    cellStyle.DataFormat = format2.GetFormat("￥#,##0");

                    cellStyle.SetFont(fontxls2);
                    break;
                case stylexls.url:
                    fontxls3.Underline = FontUnderlineType.Single;//0为没有下滑线
                    cellStyle.SetFont(fontxls3);
                    break;
                case stylexls.百分比:
                    cellStyle.DataFormat = HSSFDataFormat.GetBuiltinFormat("0.00%");
                    cellStyle.SetFont(fontxls2);
                    break;
                case stylexls.中文大写:
                    IDataFormat format3 = wb.CreateDataFormat();
                    cellStyle.DataFormat = format3.GetFormat("[DbNum2][$-804]0");

                    cellStyle.SetFont(fontxls2);
                    break;
                case stylexls.科学计数法:
                    cellStyle.DataFormat = HSSFDataFormat.GetBuiltinFormat("0.00E+00");

                    cellStyle.SetFont(fontxls2);
                    break;
                case stylexls.默认:
                    cellStyle.SetFont(fontxls2);
                    break;
            }
            return cellStyle;
        }
        /// <summary>
        /// Chooses which number format and font Getcellstyle adds on top of its fixed borders and
        /// alignment; each member is matched by one case in that switch.
        /// </summary>
        public enum stylexls
        {
            头,
            url,
            时间,
            数字,
            钱,
            百分比,
            中文大写,
            科学计数法,
            默认
        }
    }

}
