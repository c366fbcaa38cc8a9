/*
 * Builds a multi-sheet .xls design report with NPOI and saves it in a given folder. getexcel
 * creates the workbook and its sheets in tab order, creates the shared font, runs one builder per
 * sheet and then writes the file. Most table builders read models and counts from the VRF pipeline
 * and wiring forms, fetch each model's specifications through database.getAccessinordoor and place
 * rows with a running counter. The diagram builders embed numbered JPEG files from the same
 * folder. Cell styles come from the helpers at the end, and each call adds a new style. The list,
 * parameter, pipe size, board image and budget builders are not called by getexcel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using WindowsApplication1.util;
using fennoVex.drawPicture;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using HorizontalAlignment = NPOI.SS.UserModel.HorizontalAlignment;
using VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment;
using BorderStyle = NPOI.SS.UserModel.BorderStyle;
using NPOI.SS.Util;
using System.IO;
using WindowsApplication1;
using database = fennoVex.ADO.database;

namespace fennoVex
{
    /// <summary>
    /// Every member is static, and the only field is font. Builders can therefore run in any order
    /// once font belongs to the current workbook. They read their data from global state in other
    /// classes (VRF, mainHome, Init, Base and the database) at the moment they run, so the saved
    /// report reflects that state at the time getexcel is called.
    /// </summary>
    class VRFoperateEXcelmethodPro
    {
        //字体样式
        public enum stylexls
        {
            /// <summary>
            /// Each stylexls member selects one branch of the switch in Getcellstyle. The builders
            /// in this class only ever pass 默认, so the date, number, currency, percentage and other
            /// formats in the other branches are never applied to any sheet written here.
            /// </summary>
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
        /// <summary>
        /// Every style made by getcellstyleYoubian shares this one font object. It stays null until
        /// getexcel creates it from the workbook being built, and getexcel creates a fresh one for
        /// each workbook. Any builder that uses getcellstyleYoubian therefore has to run after that
        /// assignment, in the same workbook.
        /// </summary>
        public static IFont font;
        //创建一个excel表格
        public static void getexcel(string path1)
        {
            // Entry point. path1 is the folder that receives the report, and it is also where the
            // diagram builders look for their pipe, power and trans images.
            // inoroutcount.getincount runs first, before the workbook or any sheet exists.
            inoroutcount.getincount();
            // The name joins the year, month, day, hour and minute with no padding or separators,
            // so the minute is the finest resolution. File.Create at save time overwrites any
            // existing file with the same name. The path is held as an object and turned back into
            // a string only when the file is created.
            object filePath = path1 + "\\" + "NewReport" + DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + ".xls";
                // HSSFWorkbook produces the binary .xls format, which matches the extension chosen
                // above. All style, font and picture calls below therefore use the HSSF-specific
                // types.
                IWorkbook wb =  new HSSFWorkbook();
                // Sheets appear in the saved workbook in the order they are created, so this
                // sequence of CreateSheet calls fixes the tab order of the report. The names
                // passed here are the tab titles.
                ISheet Cover = wb.CreateSheet("Cover"); //封页 
                ISheet proposal = wb.CreateSheet("Proposal"); //提案
                ISheet condition = wb.CreateSheet("Condition"); //条件
                ISheet system = wb.CreateSheet("System"); //系统
                ISheet indoor = wb.CreateSheet("IDU SPEC"); //内机
                ISheet outdoor = wb.CreateSheet("ODU SPEC"); //外机
                ISheet Piping = wb.CreateSheet("Piping"); //管道
                ISheet spec = wb.CreateSheet("SPEC"); //spec
                // This must be set before any builder runs. getcellstyleYoubian sets the size and
                // name of this shared font and attaches it to every style it creates, so without
                // this assignment the first bordered table cell would raise a null reference.
                font = wb.CreateFont();
                ISheet pipePicture = wb.CreateSheet("Pipe arrangement diagram");// 管道排列图
                ISheet powerPicture = wb.CreateSheet("Power supply  diagram");//电源电路图
                ISheet trPicture = wb.CreateSheet("Transmition line  diagram");//通信连接图
                IRow titlerow = Cover.CreateRow(0);//背景颜色
                titlerow.CreateCell(0).CellStyle.FillPattern = FillPattern.Squares;
                titlerow.CreateCell(0).CellStyle.FillForegroundColor = titlerow.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.Yellow.Index;
                titlerow.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.White.Index;
                titlerow.CreateCell(0).CellStyle.FillForegroundColor = HSSFColor.White.Index;
                // The builders run in tab order, and each writes only to the sheet passed to it.
                // The table builders read the design state (the VRF forms, Base, Init and the
                // database) when they are called, rather than from values captured earlier in
                // getexcel.
                getCover(wb, Cover);
                getProposal(wb, proposal);
                getCondition(wb, condition);
                getSystem(wb, system);
                getIndoor(wb, indoor);
                getOutdoor(wb, outdoor);
                getPiping(wb, Piping);
                getSpec(wb, spec);
                // The three diagram builders receive path1 so they can find numbered JPEG files
                // there. Each stops at the first file that does not exist, so a sheet can end up
                // with only its title row.
                getpipepicture(wb, pipePicture, path1);
                getpowerpicture(wb, powerPicture, path1);
                gettrpicture(wb, trPicture, path1);
                // Nothing is written to disk until this point, so an exception in any builder
                // above leaves no file behind. The using block closes the stream after Write, even
                // if writing throws.
                using (FileStream fs = (System.IO.File.Create(filePath.ToString())))
                {
                    wb.Write(fs);
                }
        }
        //设置Cover样式
        public static void getCover(IWorkbook workbook, ISheet sheettr)
        {
            // Column 1 holds the labels and column 3 the values of the project block, with column
            // 2 as a narrow gap between them. Widths are in 1/256 of a character: 20 * 384 = 7680
            // gives 30 characters, 4 * 320 gives 5 and 32 * 320 gives 40.
            sheettr.SetColumnWidth(1, 20 * 384);
            sheettr.SetColumnWidth(2, 4 * 320);
            sheettr.SetColumnWidth(3, 32 * 320);
            // The title spans columns 0 to 6 of row 0. Its text goes into cell 0, because Excel
            // shows the top-left cell of a merged range as the content of the whole range.
            sheettr.AddMergedRegion(new CellRangeAddress(0, 0, 0, 6));
            IRow titlerow = sheettr.CreateRow(0);//背景颜色
            titlerow.CreateCell(0).CellStyle.FillPattern = FillPattern.Squares;
            titlerow.CreateCell(0).CellStyle.FillForegroundColor = titlerow.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.Yellow.Index;
            titlerow.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.White.Index;
            titlerow.CreateCell(0).CellStyle.FillForegroundColor = HSSFColor.White.Index;
            // Row height is measured in twentieths of a point, so 20 * 20 makes the title row 20
            // points tall. The same expression sets the title height on every sheet in this file.
            titlerow.Height = 20 * 20;
            ICell head = titlerow.CreateCell(0);
            head.CellStyle = getcellstylehead(workbook);
            head.SetCellValue("Cover");
            // The logo is read from the folder of the running executable every time a sheet is
            // built. File.ReadAllBytes throws if the file is absent, which aborts the whole report
            // before anything is saved.
            byte[] bytes = File.ReadAllBytes(Application.StartupPath + "\\jalsato.jpg");
            int pictureIdx = workbook.AddPicture(bytes, PictureType.JPEG);
            HSSFPatriarch patriarch = (HSSFPatriarch)sheettr.CreateDrawingPatriarch();
            // The anchor arguments are dx1, dy1, dx2, dy2, col1, row1, col2 and row2. Here the
            // picture starts at the top-left of column 0, row 1 and ends at dx2 = 1023, the full
            // width of column 0, at the top of row 2. It therefore fills only the cell at row 1,
            // column 0 and leaves row 2 free for the caption.
            HSSFClientAnchor anchor = new
            HSSFClientAnchor(0, 0, 1023, 0, 0, 1, 0, 2);
            HSSFPicture pict = (HSSFPicture)patriarch.CreatePicture(anchor, pictureIdx);
            // Row 2 carries a two-part caption in columns 0 and 1, both in the small
            // getcellstyleKuang style. The same pair appears on the Proposal, Condition, System,
            // Piping and SPEC sheets.
            IRow rowYanwu = sheettr.CreateRow(2);
            ICell yanwuCell = rowYanwu.CreateCell(0);
            yanwuCell.CellStyle = getcellstyleKuang(workbook);
            yanwuCell.SetCellValue("Change for");
            ICell yanwuqkCell = rowYanwu.CreateCell(1);
            yanwuqkCell.CellStyle = getcellstyleKuang(workbook);
            yanwuqkCell.SetCellValue("Life");
            bytes = File.ReadAllBytes(Application.StartupPath + "\\valvafen.jpg");
            pictureIdx = workbook.AddPicture(bytes, PictureType.JPEG);
            patriarch = (HSSFPatriarch)sheettr.CreateDrawingPatriarch();
            // This picture runs from the top-left of column 1, row 5 to the right edge of column 2
            // at the top of row 11. It therefore covers rows 5 to 10 across the label column and
            // the narrow gap column.
            anchor = new
            HSSFClientAnchor(0, 0, 1023, 0, 1, 5, 2, 11);
            pict = (HSSFPicture)patriarch.CreatePicture(anchor, pictureIdx);
            // The project block starts at row 17, which leaves rows 11 to 16 empty below the
            // picture. Each block row puts a label in column 1 and its value in column 3, and each
            // of the two cells gets its own new getcellstyleWubian style.
            IRow row1 = sheettr.CreateRow(17);
            ICell cell0 = row1.CreateCell(1);
            cell0.CellStyle = getcellstyleWubian(workbook);
            cell0.SetCellValue("Project Name:");
            ICell cell1 = row1.CreateCell(3);
            cell1.CellStyle = getcellstyleWubian(workbook);
            // The project name and location come from Init.strcompany and Init.strcountry as they
            // stand when the report is built.
            cell1.SetCellValue(Init.strcompany);
            IRow row2 = sheettr.CreateRow(18);
            ICell cell2 = row2.CreateCell(1);
            cell2.CellStyle = getcellstyleWubian(workbook);
            cell2.SetCellValue("Location:");
            ICell cell3 = row2.CreateCell(3);
            cell3.CellStyle = getcellstyleWubian(workbook);
            cell3.SetCellValue(Init.strcountry);
            IRow row3 = sheettr.CreateRow(19);
            ICell cell4 = row3.CreateCell(1);
            cell4.CellStyle = getcellstyleWubian(workbook);
            cell4.SetCellValue("Designer:");
            ICell cell5 = row3.CreateCell(3);
            cell5.CellStyle = getcellstyleWubian(workbook);
            // The designer, contract number, sender, remark and note have no data source in this
            // method, so their value cells get a dash placeholder.
            cell5.SetCellValue("——");
            IRow row4 = sheettr.CreateRow(20);
            ICell cell6 = row4.CreateCell(1);
            cell6.CellStyle = getcellstyleWubian(workbook);
            cell6.SetCellValue("Contract NO:");
            ICell cell7 = row4.CreateCell(3);
            cell7.CellStyle = getcellstyleWubian(workbook);
            cell7.SetCellValue("——");
            IRow row5 = sheettr.CreateRow(21);
            ICell cell8 = row5.CreateCell(1);
            cell8.CellStyle = getcellstyleWubian(workbook);
            cell8.SetCellValue("Date of Design:");
            ICell cell9 = row5.CreateCell(3);
            cell9.CellStyle = getcellstyleWubian(workbook);
            // DateTime.Now.ToString uses the general format of the current culture, so the text
            // includes the time and its layout follows the regional settings of the machine that
            // builds the report.
            cell9.SetCellValue(DateTime.Now.ToString());
            IRow row6 = sheettr.CreateRow(22);
            ICell cell10 = row6.CreateCell(1);
            cell10.CellStyle = getcellstyleWubian(workbook);
            cell10.SetCellValue("From:");
            ICell cell11 = row6.CreateCell(3);
            cell11.CellStyle = getcellstyleWubian(workbook);
            cell11.SetCellValue("——");
            IRow row7 = sheettr.CreateRow(23);
            // The Remark row is 30 points tall and the Note row 60 points, which gives
            // getcellstyleWubian's wrapped text room for several lines.
            row7.Height = 30 * 20;
            ICell cell12 = row7.CreateCell(1);
            cell12.CellStyle = getcellstyleWubian(workbook);
            cell12.SetCellValue("Remark:");
            ICell cell13 = row7.CreateCell(3);
            cell13.CellStyle = getcellstyleWubian(workbook);
            cell13.SetCellValue("——");
            // Row 24 is never created, so one blank row separates Remark from Note.
            IRow row8 = sheettr.CreateRow(25);
            row8.Height = 60 * 20;
            ICell cell14 = row8.CreateCell(1);
            cell14.CellStyle = getcellstyleWubian(workbook);
            cell14.SetCellValue("Note:");
            ICell cell15 = row8.CreateCell(3);
            cell15.CellStyle = getcellstyleWubian(workbook);
            cell15.SetCellValue("——");
            }
        /// <summary>
        /// Writes the quotation sheet: a heading, then Qty/Models/Description/Price tables for
        /// units, mode exchangers, controllers and integrated controllers. The tables are stacked
        /// with the running row index i. Quantities and model names come from the pipeline and
        /// wiring forms. Description and Price cells receive empty strings so that their borders
        /// are still drawn.
        /// </summary>
        public static void getProposal(IWorkbook workbook, ISheet sheettr)
        {
            sheettr.PrintSetup.PaperSize = 9;//A4纸
            // The merges use fixed rows. Rows 4 and 5 across columns 1 to 5 hold the part heading,
            // and row 6 across the same columns holds the Unit label. The title merge covers row
            // 0, columns 0 to 6.
            sheettr.AddMergedRegion(new CellRangeAddress(4, 5, 1, 5));
            sheettr.AddMergedRegion(new CellRangeAddress(6, 6, 1, 5));
            // Column 3 (Description) is 15 * 512 = 7680 units, or 30 characters, wide. Columns 2
            // and 4 are 20 characters each.
            sheettr.SetColumnWidth(3, 15 * 512);
            sheettr.SetColumnWidth(2, 10 * 512);
            sheettr.SetColumnWidth(4, 10 * 512);
            sheettr.AddMergedRegion(new CellRangeAddress(0, 0, 0, 6));
            IRow titlerow = sheettr.CreateRow(0);//背景颜色
            titlerow.CreateCell(0).CellStyle.FillPattern = FillPattern.Squares;
            titlerow.CreateCell(0).CellStyle.FillForegroundColor = titlerow.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.Yellow.Index;
            titlerow.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.White.Index;
            titlerow.CreateCell(0).CellStyle.FillForegroundColor = HSSFColor.White.Index;
            titlerow.Height = 20 * 20;
            ICell head = titlerow.CreateCell(0);
            head.CellStyle = getcellstylehead(workbook);
            head.SetCellValue("Proposal");
            byte[] bytes = File.ReadAllBytes(Application.StartupPath + "\\jalsato.jpg");
            int pictureIdx = workbook.AddPicture(bytes, PictureType.JPEG);
            HSSFPatriarch patriarch = (HSSFPatriarch)sheettr.CreateDrawingPatriarch();
            HSSFClientAnchor anchor = new
            HSSFClientAnchor(0, 0, 1023, 0, 0, 1, 0, 2);
            HSSFPicture pict = (HSSFPicture)patriarch.CreatePicture(anchor, pictureIdx);
            IRow rowYanwu = sheettr.CreateRow(2);
            ICell yanwuCell = rowYanwu.CreateCell(0);
            yanwuCell.CellStyle = getcellstyleKuang(workbook);
            yanwuCell.SetCellValue("Change for");
            ICell yanwuqkCell = rowYanwu.CreateCell(1);
            yanwuqkCell.CellStyle = getcellstyleKuang(workbook);
            yanwuqkCell.SetCellValue("Life");
            IRow rowpart = sheettr.CreateRow(4);
            ICell cellpart = rowpart.CreateCell(1);
            cellpart.CellStyle = getcellstyleDaziti(workbook);
            cellpart.SetCellValue("Part 1    Project Proposal");
            IRow row = sheettr.CreateRow(6);
            ICell cell = row.CreateCell(1);
            cell.CellStyle = getcellstyleWubian(workbook);
            cell.SetCellValue("Unit");
            // i is the next free row for unit data. The header sits at row 8, written as 7 + 1,
            // and data starts right under it at row 9, leaving row 7 blank below the Unit label.
            int i = 9;
            IRow row0 = sheettr.CreateRow((7 + 1));
            ICell cell0 = row0.CreateCell(1);
            cell0.CellStyle = getcellstyleYoubian(workbook);
            cell0.SetCellValue("Qty");
            ICell cellhang0col2 = row0.CreateCell(2);
            cellhang0col2.CellStyle = getcellstyleYoubian(workbook);
            cellhang0col2.SetCellValue("Models");
            ICell cellhang0col3 = row0.CreateCell(3);
            cellhang0col3.CellStyle = getcellstyleYoubian(workbook);
            cellhang0col3.SetCellValue("Description");
            ICell cellhang0col4 = row0.CreateCell(4);
            cellhang0col4.CellStyle = getcellstyleYoubian(workbook);
            cellhang0col4.SetCellValue("Price");
            // VRF.getPipeline and VRF.getWiring supply the forms holding the current design. Every
            // dictionary used below is read from them once, at this point.
            PhotovoltaicPipeForm photovoltaicPipeForm = VRF.getPipeline();
            Dictionary<string, int> pipeIndoorDict = photovoltaicPipeForm.getBranchPipeListcount();
            // Each model dictionary maps a model name to the value written under Qty, so every
            // distinct model gets exactly one row. Rows follow the dictionary's enumeration order.
            Dictionary<string, int> indoorModelDict = photovoltaicPipeForm.getAllIndoorModelToTypeDict();
            Dictionary<string, int> outModelDict = photovoltaicPipeForm.getAllOutdoorModelToTypeDict();
            PhotovoltaicWiringForm photovoltaicWiringForm = VRF.getWiring();
            // Controller counts arrive grouped under an int key, with one inner model-to-count
            // dictionary per key. This applies to both the system controllers and the integrated
            // controllers.
            Dictionary<int, Dictionary<string, int>> systemModelToCountDict = photovoltaicWiringForm.getTransmissionControllerInfo();
            Dictionary<int, Dictionary<string, int>> integratedControllerCountDict = photovoltaicWiringForm.getTransmissionTeleControllerInfo();
            Dictionary<string, int> systemModelCountDict = new Dictionary<string, int>();
            Dictionary<string, int> icModelCountDict = new Dictionary<string, int>();

            // Flattens the grouped counts into one total per model across all keys. For example,
            // {0: {A: 2}, 1: {A: 1, B: 3}} becomes {A: 3, B: 3}. The first occurrence of a model
            // is added, and later ones are added onto it.
            foreach (KeyValuePair<int, Dictionary<string, int>> systemModelCount in systemModelToCountDict)
            {
                foreach (var item in systemModelCount.Value)
                {
                    if (!systemModelCountDict.Keys.Contains(item.Key))
                    {
                        systemModelCountDict.Add(item.Key, item.Value);
                    }
                    else
                    {
                        systemModelCountDict[item.Key] += item.Value;
                    }
                }
            }
            // The integrated controllers are merged the same way into icModelCountDict, which
            // feeds the last table on the sheet.
            foreach (KeyValuePair<int, Dictionary<string, int>> integratedController in integratedControllerCountDict)
            {
                foreach (var item in integratedController.Value)
                {
                    if (!icModelCountDict.Keys.Contains(item.Key))
                    {
                        icModelCountDict.Add(item.Key, item.Value);
                    }
                    else
                    {
                        icModelCountDict[item.Key] += item.Value;
                    }
                }
            }
            //内机
            foreach (var indoor in indoorModelDict)
            {
                // Writes one row per indoor model: Qty in column 1 from the dictionary value, the
                // model name in column 2, and empty bordered cells in columns 3 and 4. i advances
                // with each row and carries into the outdoor loop, so outdoor models follow
                // immediately with no gap.
                IRow rowhang8Add1 = sheettr.CreateRow(i);
                ICell cellhang8add1col1 = rowhang8Add1.CreateCell(1);
                cellhang8add1col1.CellStyle = getcellstyleYoubian(workbook);
                cellhang8add1col1.SetCellValue(indoor.Value);
                ICell cellhang8add1col2 = rowhang8Add1.CreateCell(2);
                cellhang8add1col2.CellStyle = getcellstyleYoubian(workbook);
                cellhang8add1col2.SetCellValue(indoor.Key);
                ICell cellhang8add1col3 = rowhang8Add1.CreateCell(3);
                cellhang8add1col3.CellStyle = getcellstyleYoubian(workbook);
                cellhang8add1col3.SetCellValue("");
                ICell cellhang8add1col4 = rowhang8Add1.CreateCell(4);
                cellhang8add1col4.CellStyle = getcellstyleYoubian(workbook);
                cellhang8add1col4.SetCellValue("");
                i++;
            }
            //外机
            foreach (var item in outModelDict)
            {
                // Outdoor models reuse the same four-column layout, directly below the last indoor
                // row.
                IRow rowhang8Add2 = sheettr.CreateRow(i);
                ICell cellhang8add2col1 = rowhang8Add2.CreateCell(1);
                cellhang8add2col1.CellStyle = getcellstyleYoubian(workbook);
                cellhang8add2col1.SetCellValue(item.Value);
                ICell cellhang8add2col2 = rowhang8Add2.CreateCell(2);
                cellhang8add2col2.CellStyle = getcellstyleYoubian(workbook);
                cellhang8add2col2.SetCellValue(item.Key);
                ICell cellhang8add2col3 = rowhang8Add2.CreateCell(3);
                cellhang8add2col3.CellStyle = getcellstyleYoubian(workbook);
                cellhang8add2col3.SetCellValue("");
                ICell cellhang8add2col4 = rowhang8Add2.CreateCell(4);
                cellhang8add2col4.CellStyle = getcellstyleYoubian(workbook);
                cellhang8add2col4.SetCellValue("");
                i++;
            }
            // Worked layout for 2 indoor models and 1 outdoor model: the unit rows are 9, 10 and
            // 11, and i ends at 12. This increment leaves row 12 blank, and the Mode Exchanger
            // label goes on row 13, merged across columns 1 to 5.
            i++;
            sheettr.AddMergedRegion(new CellRangeAddress(i, i, 1, 5));
            IRow row7 = sheettr.CreateRow(i);
            ICell cell7 = row7.CreateCell(1);
            cell7.CellStyle = getcellstyleWubian(workbook);
            cell7.SetCellValue("Mode Exchanger");

            // Skipping two rows puts the next header one blank row below the label. In the example
            // that is row 15, and i then moves to 16.
            i = i + 2;
            IRow rowhang9 = sheettr.CreateRow(i);
            ICell cellhang9col1 = rowhang9.CreateCell(1);
            cellhang9col1.CellStyle = getcellstyleYoubian(workbook);
            cellhang9col1.SetCellValue("Qty");
            ICell cellhang9col2 = rowhang9.CreateCell(2);
            cellhang9col2.CellStyle = getcellstyleYoubian(workbook);
            cellhang9col2.SetCellValue("Models");
            ICell cellhang9col3 = rowhang9.CreateCell(3);
            cellhang9col3.CellStyle = getcellstyleYoubian(workbook);
            cellhang9col3.SetCellValue("Description");
            ICell cellhang9col4 = rowhang9.CreateCell(4);
            cellhang9col4.CellStyle = getcellstyleYoubian(workbook);
            cellhang9col4.SetCellValue("Price");
            i++;
            for (int j = 0; j < 0; j++)
            {
                IRow rowhang8qita = sheettr.CreateRow(i);
                ICell cellhang8qitacol1 = rowhang8qita.CreateCell(1);
                cellhang8qitacol1.CellStyle = getcellstyleYoubian(workbook);
                cellhang8qitacol1.SetCellValue("Qty");
                ICell cellhang8qitacol2 = rowhang8qita.CreateCell(2);
                cellhang8qitacol2.CellStyle = getcellstyleYoubian(workbook);
                cellhang8qitacol2.SetCellValue("Models");
                ICell cellhang8qitacol3 = rowhang8qita.CreateCell(3);
                cellhang8qitacol3.CellStyle = getcellstyleYoubian(workbook);
                cellhang8qitacol3.SetCellValue("");
                ICell cellhang8qitacol4 = rowhang8qita.CreateCell(4);
                cellhang8qitacol4.CellStyle = getcellstyleYoubian(workbook);
                cellhang8qitacol4.SetCellValue("");
                i++;
            }
            // Continuing the example, i is 16 when it reaches this point. Row 16 stays blank and
            // Controller goes on row 17, its header on row 19 and the controller models from row
            // 20.
            i++;
            sheettr.AddMergedRegion(new CellRangeAddress(i, i, 1, 5));
            IRow rowcontroller = sheettr.CreateRow(i);
            ICell cellcontroller = rowcontroller.CreateCell(1);
            cellcontroller.CellStyle = getcellstyleWubian(workbook);
            cellcontroller.SetCellValue("Controller");
            i = i + 2;
            //系统控制器
            IRow rowcontrollerhead = sheettr.CreateRow(i);
            ICell cell8col1 = rowcontrollerhead.CreateCell(1);
            cell8col1.CellStyle = getcellstyleYoubian(workbook);
            cell8col1.SetCellValue("Qty");
            ICell cell8col2 = rowcontrollerhead.CreateCell(2);
            cell8col2.CellStyle = getcellstyleYoubian(workbook);
            cell8col2.SetCellValue("Models");
            ICell cell8col3 = rowcontrollerhead.CreateCell(3);
            cell8col3.CellStyle = getcellstyleYoubian(workbook);
            cell8col3.SetCellValue("Description");
            ICell cell8col4 = rowcontrollerhead.CreateCell(4);
            cell8col4.CellStyle = getcellstyleYoubian(workbook);
            cell8col4.SetCellValue("Price");
            i++;
            // Writes one row per distinct system controller model with its summed count. With no
            // controllers the header still appears, with nothing under it.
            foreach (var item in systemModelCountDict)
            {
                IRow rowhang10 = sheettr.CreateRow(i);
                ICell cellhang10col1 = rowhang10.CreateCell(1);
                cellhang10col1.CellStyle = getcellstyleYoubian(workbook);
                cellhang10col1.SetCellValue(item.Value);
                ICell cellhang10col2 = rowhang10.CreateCell(2);
                cellhang10col2.CellStyle = getcellstyleYoubian(workbook);
                cellhang10col2.SetCellValue(item.Key);
                ICell cellhang10col3 = rowhang10.CreateCell(3);
                cellhang10col3.CellStyle = getcellstyleYoubian(workbook);
                cellhang10col3.SetCellValue("");
                ICell cellhang10col4 = rowhang10.CreateCell(4);
                cellhang10col4.CellStyle = getcellstyleYoubian(workbook);
                cellhang10col4.SetCellValue("");
                i++;
            }
            // The integrated controller section repeats the same spacing: one blank row, a merged
            // label, another blank row, a header, and then one row per model from
            // icModelCountDict.
            i++;
            sheettr.AddMergedRegion(new CellRangeAddress(i, i, 1, 5));
            IRow rowintegrated = sheettr.CreateRow(i);
            ICell cellintegrated = rowintegrated.CreateCell(1);
            cellintegrated.CellStyle = getcellstyleWubian(workbook);
            cellintegrated.SetCellValue("Integrated Controller (including gateway, etc.)");
            i = i + 2;
            //集中控制器
            IRow rowintegratedhead = sheettr.CreateRow(i);
            ICell cell9col1 = rowintegratedhead.CreateCell(1);
            cell9col1.CellStyle = getcellstyleYoubian(workbook);
            cell9col1.SetCellValue("Qty");
            ICell cell9col2 = rowintegratedhead.CreateCell(2);
            cell9col2.CellStyle = getcellstyleYoubian(workbook);
            cell9col2.SetCellValue("Models");
            ICell cell9col3 = rowintegratedhead.CreateCell(3);
            cell9col3.CellStyle = getcellstyleYoubian(workbook);
            cell9col3.SetCellValue("Description");
            ICell cell9col4 = rowintegratedhead.CreateCell(4);
            cell9col4.CellStyle = getcellstyleYoubian(workbook);
            cell9col4.SetCellValue("Price");
            i++;
            foreach (var item in icModelCountDict)
            {
                IRow rowhang10 = sheettr.CreateRow(i);
                ICell cellhang10col1 = rowhang10.CreateCell(1);
                cellhang10col1.CellStyle = getcellstyleYoubian(workbook);
                cellhang10col1.SetCellValue(item.Value);
                ICell cellhang10col2 = rowhang10.CreateCell(2);
                cellhang10col2.CellStyle = getcellstyleYoubian(workbook);
                cellhang10col2.SetCellValue(item.Key);
                ICell cellhang10col3 = rowhang10.CreateCell(3);
                cellhang10col3.CellStyle = getcellstyleYoubian(workbook);
                cellhang10col3.SetCellValue("");
                ICell cellhang10col4 = rowhang10.CreateCell(4);
                cellhang10col4.CellStyle = getcellstyleYoubian(workbook);
                cellhang10col4.SetCellValue("");
                i++;
            }
        }
        //设置Condition样式
        public static void getCondition(IWorkbook workbook, ISheet sheettr)
        {
            sheettr.PrintSetup.PaperSize = 9;//A4纸
            // Every position on this sheet is fixed. Rows 4-5 and 7-8 hold the part and 2.1
            // headings, and rows 10 and 17 the Cooling and Heating labels. Rows 24-25 and 29-30
            // hold the 2.2 and 2.3 headings. Rows 12-13 and 19-20 are merged in column 1 so the
            // blank corner cell spans each two-row table header.
            sheettr.AddMergedRegion(new CellRangeAddress(4, 5, 1, 5));
            sheettr.AddMergedRegion(new CellRangeAddress(7, 8, 1, 5));
            sheettr.AddMergedRegion(new CellRangeAddress(10, 10, 1, 5));
            sheettr.AddMergedRegion(new CellRangeAddress(17, 17, 1, 5));
            sheettr.AddMergedRegion(new CellRangeAddress(12, 13, 1, 1));
            sheettr.AddMergedRegion(new CellRangeAddress(19, 20, 1, 1));
            sheettr.AddMergedRegion(new CellRangeAddress(24, 25, 1, 5));
            sheettr.AddMergedRegion(new CellRangeAddress(29, 30, 1, 5));
            // Columns 1, 2 and 4 are 20 characters wide (10 * 512 / 256), and column 3 is 30
            // characters.
            sheettr.SetColumnWidth(1, 10 * 512);
            sheettr.SetColumnWidth(3, 15 * 512);
            sheettr.SetColumnWidth(2, 10 * 512);
            sheettr.SetColumnWidth(4, 10 * 512);
            sheettr.AddMergedRegion(new CellRangeAddress(0, 0, 0, 6));
            IRow titlerow = sheettr.CreateRow(0);//背景颜色
            titlerow.CreateCell(0).CellStyle.FillPattern = FillPattern.Squares;
            titlerow.CreateCell(0).CellStyle.FillForegroundColor = titlerow.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.Yellow.Index;
            titlerow.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.White.Index;
            titlerow.CreateCell(0).CellStyle.FillForegroundColor = HSSFColor.White.Index;
            titlerow.Height = 20 * 20;
            ICell head = titlerow.CreateCell(0);
            head.CellStyle = getcellstylehead(workbook);
            head.SetCellValue("Condition");
            byte[] bytes = File.ReadAllBytes(Application.StartupPath + "\\jalsato.jpg");
            int pictureIdx = workbook.AddPicture(bytes, PictureType.JPEG);
            HSSFPatriarch patriarch = (HSSFPatriarch)sheettr.CreateDrawingPatriarch();
            HSSFClientAnchor anchor = new
            HSSFClientAnchor(0, 0, 1023, 0, 0, 1, 0, 2);
            HSSFPicture pict = (HSSFPicture)patriarch.CreatePicture(anchor, pictureIdx);
            IRow rowYanwu = sheettr.CreateRow(2);
            ICell yanwuCell = rowYanwu.CreateCell(0);
            yanwuCell.CellStyle = getcellstyleKuang(workbook);
            yanwuCell.SetCellValue("Change for");
            ICell yanwuqkCell = rowYanwu.CreateCell(1);
            yanwuqkCell.CellStyle = getcellstyleKuang(workbook);
            yanwuqkCell.SetCellValue("Life");
            IRow rowpart = sheettr.CreateRow(4);
            ICell cellpart = rowpart.CreateCell(1);
            cellpart.CellStyle = getcellstyleDaziti(workbook);
            cellpart.SetCellValue("Part 2    Project Design Conditions");
            IRow rowtemperature = sheettr.CreateRow(7);
            ICell celltemperature = rowtemperature.CreateCell(1);
            celltemperature.CellStyle = getcellstyleDaziti(workbook);
            celltemperature.SetCellValue("2.1 Temperature");
            IRow row = sheettr.CreateRow(10);
            // The Cooling and Heating label rows are 40 points tall to set them apart from the
            // tables.
            row.Height = 40 * 20;
            ICell cell = row.CreateCell(1);
            cell.CellStyle = getcellstyleWubian(workbook);
            cell.SetCellValue("Cooling");
            IRow rowhead = sheettr.CreateRow(12);
            ICell cellhead1 = rowhead.CreateCell(1);
            cellhead1.CellStyle = getcellstyleYoubian(workbook);
            cellhead1.SetCellValue("");
            ICell cellhead2 = rowhead.CreateCell(2);
            cellhead2.CellStyle = getcellstyleYoubian(workbook);
            cellhead2.SetCellValue("Dry Bulb Temp");
            ICell cellhead3 = rowhead.CreateCell(3);
            cellhead3.CellStyle = getcellstyleYoubian(workbook);
            cellhead3.SetCellValue("Wet Bulb Temp");
            ICell cellhead4 = rowhead.CreateCell(4);
            cellhead4.CellStyle = getcellstyleYoubian(workbook);
            cellhead4.SetCellValue("Relative Humidity");
            IRow row0 = sheettr.CreateRow((12 + 1));
            // The units row under each table header depends on the unit system: Celsius labels for
            // UNIT_INTERNATIONVER and Fahrenheit for any other value of Init.UNIT. Humidity is
            // shown as a percentage either way. Only the labels change; the temperatures below are
            // written exactly as Base holds them.
            if (Init.UNIT == Init.UNIT_INTERNATIONVER)
            {
                ICell cell0_1 = row0.CreateCell(1);
                cell0_1.CellStyle = getcellstyleYoubian(workbook);
                ICell cell0_2 = row0.CreateCell(2);
                cell0_2.CellStyle = getcellstyleYoubian(workbook);
                cell0_2.SetCellValue("(deg °C)");
                ICell cell0_3 = row0.CreateCell(3);
                cell0_3.CellStyle = getcellstyleYoubian(workbook);
                cell0_3.SetCellValue("(deg °C)");
                ICell cell0_4 = row0.CreateCell(4);
                cell0_4.CellStyle = getcellstyleYoubian(workbook);
                cell0_4.SetCellValue("(%)");
            }
            else
            {
                ICell cell0_1 = row0.CreateCell(1);
                cell0_1.CellStyle = getcellstyleYoubian(workbook);
                ICell cell0_2 = row0.CreateCell(2);
                cell0_2.CellStyle = getcellstyleYoubian(workbook);
                cell0_2.SetCellValue("(deg °F)");
                ICell cell0_3 = row0.CreateCell(3);
                cell0_3.CellStyle = getcellstyleYoubian(workbook);
                cell0_3.SetCellValue("(deg °F)");
                ICell cell0_4 = row0.CreateCell(4);
                cell0_4.CellStyle = getcellstyleYoubian(workbook);
                cell0_4.SetCellValue("(%)");
            }
            IRow row1 = sheettr.CreateRow(14);
            ICell cell1 = row1.CreateCell(1);
            cell1.CellStyle = getcellstyleYoubian(workbook);
            cell1.SetCellValue("Indoor");
            ICell cell2 = row1.CreateCell(2);
            cell2.CellStyle = getcellstyleYoubian(workbook);
            // Temperatures from Base are written as strings, so these cells hold text rather than
            // numbers. The wet bulb column is left empty.
            cell2.SetCellValue(Base.baseganqiucoldorroomin);
            ICell cell3 = row1.CreateCell(3);
            cell3.CellStyle = getcellstyleYoubian(workbook);
            cell3.SetCellValue("");
            ICell cell4 = row1.CreateCell(4);
            cell4.CellStyle = getcellstyleYoubian(workbook);
            // Relative humidity is stored as a fraction string and shown as a whole percentage:
            // "0.55" parses to 0.55, times 100 is 55. Math.Round rounds halves to the even
            // neighbour, so 0.125 gives 12.5, which becomes 12. Double.Parse throws on an empty or
            // non-numeric string, and that aborts the report.
            cell4.SetCellValue(Math.Round(Double.Parse(Base.basexiangduicoldorroom) * 100));
            IRow row2 = sheettr.CreateRow(15);
            ICell cell5 = row2.CreateCell(1);
            cell5.CellStyle = getcellstyleYoubian(workbook);
            cell5.SetCellValue("Outdoor");
            ICell cell6 = row2.CreateCell(2);
            cell6.CellStyle = getcellstyleYoubian(workbook);
            cell6.SetCellValue(Base.baseganqiucoldorroomout);
            ICell cell7 = row2.CreateCell(3);
            cell7.CellStyle = getcellstyleYoubian(workbook);
            cell7.SetCellValue("");
            ICell cell8 = row2.CreateCell(4);
            cell8.CellStyle = getcellstyleYoubian(workbook);
            // The outdoor cooling row carries only a dry bulb value; the wet bulb and humidity
            // cells are empty.
            cell8.SetCellValue("");
            IRow row3 = sheettr.CreateRow(17);
            row3.Height = 40 * 20;
            ICell cell9 = row3.CreateCell(1);
            cell9.CellStyle = getcellstyleWubian(workbook);
            cell9.SetCellValue("Heating");
            IRow row4 = sheettr.CreateRow(19);
            ICell cell10 = row4.CreateCell(1);
            cell10.CellStyle = getcellstyleYoubian(workbook);
            cell10.SetCellValue("");
            ICell cell11 = row4.CreateCell(2);
            cell11.CellStyle = getcellstyleYoubian(workbook);
            cell11.SetCellValue("Dry Bulb Temp");
            ICell cell12 = row4.CreateCell(3);
            cell12.CellStyle = getcellstyleYoubian(workbook);
            cell12.SetCellValue("Wet Bulb Temp");
            ICell cell13 = row4.CreateCell(4);
            cell13.CellStyle = getcellstyleYoubian(workbook);
            cell13.SetCellValue("Relative Humidity");
            if (Init.UNIT == Init.UNIT_INTERNATIONVER)
            {
                IRow row1_0 = sheettr.CreateRow(20);
                ICell cell1_0_1 = row1_0.CreateCell(1);
                cell1_0_1.CellStyle = getcellstyleYoubian(workbook);
                ICell cell1_0_2 = row1_0.CreateCell(2);
                cell1_0_2.CellStyle = getcellstyleYoubian(workbook);
                cell1_0_2.SetCellValue("(deg °C)");
                ICell cell1_0_3 = row1_0.CreateCell(3);
                cell1_0_3.CellStyle = getcellstyleYoubian(workbook);
                cell1_0_3.SetCellValue("(deg °C)");
                ICell cell1_0_4 = row1_0.CreateCell(4);
                cell1_0_4.CellStyle = getcellstyleYoubian(workbook);
                cell1_0_4.SetCellValue("(%)");
            }
            else
            {
                IRow row1_0 = sheettr.CreateRow(20);
                ICell cell1_0_1 = row1_0.CreateCell(1);
                cell1_0_1.CellStyle = getcellstyleYoubian(workbook);
                ICell cell1_0_2 = row1_0.CreateCell(2);
                cell1_0_2.CellStyle = getcellstyleYoubian(workbook);
                cell1_0_2.SetCellValue("(deg °F)");
                ICell cell1_0_3 = row1_0.CreateCell(3);
                cell1_0_3.CellStyle = getcellstyleYoubian(workbook);
                cell1_0_3.SetCellValue("(deg °F)");
                ICell cell1_0_4 = row1_0.CreateCell(4);
                cell1_0_4.CellStyle = getcellstyleYoubian(workbook);
                cell1_0_4.SetCellValue("(%)");
            }
            IRow row5 = sheettr.CreateRow(21);
            ICell cell14 = row5.CreateCell(1);
            cell14.CellStyle = getcellstyleYoubian(workbook);
            cell14.SetCellValue("Indoor");
            ICell cell15 = row5.CreateCell(2);
            cell15.CellStyle = getcellstyleYoubian(workbook);
            // The heating table mirrors the cooling table, and its indoor and outdoor dry bulb
            // values come from the heating fields in Base.
            cell15.SetCellValue(Base.baseganqiuhot);
            ICell cell16 = row5.CreateCell(3);
            cell16.CellStyle = getcellstyleYoubian(workbook);
            cell16.SetCellValue("");
            ICell cell17 = row5.CreateCell(4);
            cell17.CellStyle = getcellstyleYoubian(workbook);
            cell17.SetCellValue(Math.Round(Double.Parse(Base.basexiangduicoldorroom) * 100));
            IRow row6 = sheettr.CreateRow(22);
            ICell cell18 = row6.CreateCell(1);
            cell18.CellStyle = getcellstyleYoubian(workbook);
            cell18.SetCellValue("Outdoor");
            ICell cell19 = row6.CreateCell(2);
            cell19.CellStyle = getcellstyleYoubian(workbook);
            cell19.SetCellValue(Base.baseganqiuhotout);
            ICell cell20 = row6.CreateCell(3);
            cell20.CellStyle = getcellstyleYoubian(workbook);
            cell20.SetCellValue("");
            ICell cell21 = row6.CreateCell(4);
            cell21.CellStyle = getcellstyleYoubian(workbook);
            // Outdoor heating humidity uses the same fraction-to-percentage conversion as the
            // indoor rows, so a stored "0.8" shows as 80.
            cell21.SetCellValue(Math.Round(Double.Parse(Base.basexiangduihot) * 100));
            IRow row7 = sheettr.CreateRow(24);
            ICell cell22 = row7.CreateCell(1);
            cell22.CellStyle = getcellstyleDaziti(workbook);
            cell22.SetCellValue("2.2  Power Supply");
            IRow row8 = sheettr.CreateRow(26);
            ICell cell23 = row8.CreateCell(1);
            cell23.CellStyle = getcellstyleYoubian(workbook);
            cell23.SetCellValue("Voltage");
            ICell cell24 = row8.CreateCell(2);
            cell24.CellStyle = getcellstyleYoubian(workbook);
            // The power supply and refrigerant values are fixed text and are not read from any
            // unit data: the voltage range, the frequency 60 and the refrigerant name are
            // constants in this method.
            cell24.SetCellValue("208V-230V");
            IRow row9 = sheettr.CreateRow(27);
            ICell cell25 = row9.CreateCell(1);
            cell25.CellStyle = getcellstyleYoubian(workbook);
            cell25.SetCellValue("Frequency");
            ICell cell26 = row9.CreateCell(2);
            cell26.CellStyle = getcellstyleYoubian(workbook);
            cell26.SetCellValue("60");
            IRow row10 = sheettr.CreateRow(29);
            ICell cell27 = row10.CreateCell(1);
            cell27.CellStyle = getcellstyleDaziti(workbook);
            cell27.SetCellValue("2.3  Refrigerant");
            IRow row11 = sheettr.CreateRow(31);
            ICell cell28 = row11.CreateCell(1);
            cell28.CellStyle = getcellstyleYoubian(workbook);
            cell28.SetCellValue("Refrigerant");
            ICell cell29 = row11.CreateCell(2);
            cell29.CellStyle = getcellstyleYoubian(workbook);
            cell29.SetCellValue("R410A");
        }
        //设置System样式
        public static void getSystem(IWorkbook workbook, ISheet sheettr)
        {
            // Writes the capacity summary. It holds a ratio table built from summed indoor and
            // outdoor capacities, an outdoor table with one row per model, and an indoor table
            // with one row per placed indoor unit. A fresh air header follows. Rows after the
            // fixed header block are placed with the running counter add1.
            sheettr.PrintSetup.PaperSize = 9;//A4纸
            // Columns 1 to 4 are 15 characters wide (6 * 640 = 3840 units), and column 5 is 30
            // characters.
            sheettr.SetColumnWidth(1, 6 * 640);
            sheettr.SetColumnWidth(2, 6 * 640);
            sheettr.SetColumnWidth(3, 6 * 640);
            sheettr.SetColumnWidth(4, 6 * 640);
            sheettr.SetColumnWidth(5, 12 * 640);
            // The title merge on this sheet runs to column 7.
            sheettr.AddMergedRegion(new CellRangeAddress(0, 0, 0, 7));
            sheettr.AddMergedRegion(new CellRangeAddress(4, 5, 1, 5));
            sheettr.AddMergedRegion(new CellRangeAddress(7, 8, 1, 5));
            sheettr.AddMergedRegion(new CellRangeAddress(10, 10, 1, 5));
            IRow titlerow = sheettr.CreateRow(0);//背景颜色
            titlerow.CreateCell(0).CellStyle.FillPattern = FillPattern.Squares;
            titlerow.CreateCell(0).CellStyle.FillForegroundColor = titlerow.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.Yellow.Index;
            titlerow.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.White.Index;
            titlerow.CreateCell(0).CellStyle.FillForegroundColor = HSSFColor.White.Index;
            titlerow.Height = 20 * 20;
            ICell head = titlerow.CreateCell(0);
            head.CellStyle = getcellstylehead(workbook);
            head.SetCellValue("System");
            byte[] bytes = File.ReadAllBytes(Application.StartupPath + "\\jalsato.jpg");
            int pictureIdx = workbook.AddPicture(bytes, PictureType.JPEG);
            HSSFPatriarch patriarch = (HSSFPatriarch)sheettr.CreateDrawingPatriarch();
            HSSFClientAnchor anchor = new
            HSSFClientAnchor(0, 0, 1023, 0, 0, 1, 0, 2);
            HSSFPicture pict = (HSSFPicture)patriarch.CreatePicture(anchor, pictureIdx);
            // Both totals are computed before any row is written, because the ratio row near the
            // top of the sheet needs both of them.
            PhotovoltaicPipeForm photovoltaicPipeForm = VRF.getPipeline();
            Dictionary<string, int> indoorModelDict = photovoltaicPipeForm.getAllIndoorModelToTypeDict();
            Dictionary<string, int> outModelDict = photovoltaicPipeForm.getAllOutdoorModelToTypeDict();
            double indoorTotal = 0;
            double outdoorTotal = 0;
            // indoorTotal adds one capacity field per unit. Each model's first database row is
            // fetched once, and its value is added item.Value times, so 3 units at 12 add 36. Code
            // 3 selects indoor models and 4 outdoor models in every lookup in this file. Rows[0]
            // throws if a model has no row, and double.Parse throws on an empty value.
            foreach (var item in indoorModelDict)
            {
                DataSet ds = database.getAccessinordoor(3, item.Key);
                for (int j = 0; j < item.Value; j++)
                {
                    indoorTotal += double.Parse(ds.Tables[0].Rows[0]["制冷量英制"].ToString());
                }
            }

            //ODU
            foreach (var item in outModelDict)
            {
                // outdoorTotal is built the same way from an outdoor capacity field. A model with
                // a value of 2 and a stored 96000 adds 192000.
                DataSet ds = database.getAccessinordoor(4, item.Key);
                for (int j = 0; j < item.Value; j++)
                {
                    outdoorTotal += double.Parse(ds.Tables[0].Rows[0]["额定制冷量"].ToString());
                }
            }

            IRow rowYanwu = sheettr.CreateRow(2);
            ICell yanwuCell = rowYanwu.CreateCell(0);
            yanwuCell.CellStyle = getcellstyleKuang(workbook);
            yanwuCell.SetCellValue("Change for");
            ICell yanwuqkCell = rowYanwu.CreateCell(1);
            yanwuqkCell.CellStyle = getcellstyleKuang(workbook);
            yanwuqkCell.SetCellValue("Life");
            IRow rowpart = sheettr.CreateRow(4);
            ICell cellpart = rowpart.CreateCell(1);
            cellpart.CellStyle = getcellstyleDaziti(workbook);
            cellpart.SetCellValue("Part 3     System");
            IRow row = sheettr.CreateRow(7);
            ICell cell = row.CreateCell(1);
            cell.CellStyle = getcellstyleDaziti(workbook);
            cell.SetCellValue("3.1  Unit Output");
            IRow row0 = sheettr.CreateRow(10);
            row0.Height = 30 * 20;
            ICell cell0 = row0.CreateCell(1);
            cell0.CellStyle = getcellstyleWubian(workbook);
            cell0.SetCellValue("Indoor/Outdoor Capacity Ratio");
            // Row 12 pairs merged label cells in columns 1-2 and 3-4 with the ratio label in
            // column 5, and row 13 repeats the merges for the values. The second cell of each pair
            // is created only so that it carries the border.
            sheettr.AddMergedRegion(new CellRangeAddress(12, 12, 1, 2));
            sheettr.AddMergedRegion(new CellRangeAddress(12, 12, 3, 4));
            IRow row_0 = sheettr.CreateRow(12);
            ICell cell_0_1 = row_0.CreateCell(1);
            cell_0_1.CellStyle = getcellstyleYoubian(workbook);
            cell_0_1.SetCellValue("Total capacity of ODU(MBH)");
            ICell cell_0_2 = row_0.CreateCell(2);
            cell_0_2.CellStyle = getcellstyleYoubian(workbook);
            ICell cell_0_3 = row_0.CreateCell(3);
            cell_0_3.CellStyle = getcellstyleYoubian(workbook);
            cell_0_3.SetCellValue("Total capacity of IDU(MNH)");
            ICell cell_0_4 = row_0.CreateCell(4);
            cell_0_4.CellStyle = getcellstyleYoubian(workbook);
            ICell cell_0_5 = row_0.CreateCell(5);
            cell_0_5.CellStyle = getcellstyleYoubian(workbook);
            cell_0_5.SetCellValue("Indoor/Outdoor Capacity Ratio");
            sheettr.AddMergedRegion(new CellRangeAddress(13, 13, 1, 2));
            sheettr.AddMergedRegion(new CellRangeAddress(13, 13, 3, 4));
            IRow row_1 = sheettr.CreateRow(13);
            ICell cell_1_1 = row_1.CreateCell(1);
            cell_1_1.CellStyle = getcellstyleYoubian(workbook);
            // The outdoor total is shown divided by 1000, while the indoor total is shown as
            // summed. The ratio in column 5 equals the indoor cell divided by the outdoor cell:
            // with 192000 and 240, the row shows 192, 240 and 240 * 1000 / 192000 = 1.25.
            cell_1_1.SetCellValue(outdoorTotal / 1000.0);
            ICell cell_1_2 = row_1.CreateCell(2);
            cell_1_2.CellStyle = getcellstyleYoubian(workbook);
            ICell cell_1_3 = row_1.CreateCell(3);
            cell_1_3.CellStyle = getcellstyleYoubian(workbook);
            cell_1_3.SetCellValue(indoorTotal);
            ICell cell_1_4 = row_1.CreateCell(4);
            cell_1_4.CellStyle = getcellstyleYoubian(workbook);
            ICell cell_1_5 = row_1.CreateCell(5);
            cell_1_5.CellStyle = getcellstyleYoubian(workbook);
            // If outdoorTotal is 0, the double division does not throw. It yields positive
            // infinity for a positive indoor total and NaN when both totals are 0, and Math.Round
            // passes that value on unchanged to SetCellValue.
            cell_1_5.SetCellValue(Math.Round(indoorTotal * 1000.0 / outdoorTotal, 2));
            sheettr.AddMergedRegion(new CellRangeAddress(15, 15, 1, 6));
            IRow row1 = sheettr.CreateRow(15);
            row1.Height = 30 * 20;
            ICell cell1 = row1.CreateCell(1);
            cell1.CellStyle = getcellstyleWubian(workbook);
            cell1.SetCellValue("Outdoor Unit");
            // The outdoor header takes three rows. Model is merged down rows 17 to 19 in column 1,
            // the capacity and power titles are on row 17, a note is merged across columns 2 to 5
            // on row 18, and the units are on row 19.
            sheettr.AddMergedRegion(new CellRangeAddress(17, 19, 1, 1));
            IRow row2 = sheettr.CreateRow(17);
            ICell cell2 = row2.CreateCell(1);
            cell2.CellStyle = getcellstyleYoubian(workbook);
            cell2.SetCellValue("Model");
            ICell cell3 = row2.CreateCell(2);
            cell3.CellStyle = getcellstyleYoubian(workbook);
            cell3.SetCellValue("Cooling Capacity");
            ICell cell4 = row2.CreateCell(3);
            cell4.CellStyle = getcellstyleYoubian(workbook);
            cell4.SetCellValue("Heating Capacity");
            ICell cell5 = row2.CreateCell(4);
            cell5.CellStyle = getcellstyleYoubian(workbook);
            cell5.SetCellValue("Cooling Input Power");
            ICell cell6 = row2.CreateCell(5);
            cell6.CellStyle = getcellstyleYoubian(workbook);
            cell6.SetCellValue("Heating Input Power");
            sheettr.AddMergedRegion(new CellRangeAddress(18, 18, 2, 5));
            IRow row3 = sheettr.CreateRow(18);
            ICell cell7 = row3.CreateCell(1);
            cell7.CellStyle = getcellstyleYoubian(workbook);
            ICell cell8 = row3.CreateCell(2);
            cell8.CellStyle = getcellstyleYoubian(workbook);
            cell8.SetCellValue("(Rated/Revised/Sensible)");
            ICell cell9 = row3.CreateCell(3);
            cell9.CellStyle = getcellstyleYoubian(workbook);
            ICell cell10 = row3.CreateCell(4);
            cell10.CellStyle = getcellstyleYoubian(workbook);
            ICell cell11 = row3.CreateCell(5);
            cell11.CellStyle = getcellstyleYoubian(workbook);
            IRow row4 = sheettr.CreateRow(19);
            ICell cell12 = row4.CreateCell(1);
            cell12.CellStyle = getcellstyleYoubian(workbook);
            cell12.SetCellValue("Model");
            ICell cell13 = row4.CreateCell(2);
            cell13.CellStyle = getcellstyleYoubian(workbook);
            cell13.SetCellValue("MBH");
            ICell cell14 = row4.CreateCell(3);
            cell14.CellStyle = getcellstyleYoubian(workbook);
            cell14.SetCellValue("MBH");
            ICell cell15 = row4.CreateCell(4);
            cell15.CellStyle = getcellstyleYoubian(workbook);
            cell15.SetCellValue("kW");
            ICell cell16 = row4.CreateCell(5);
            cell16.CellStyle = getcellstyleYoubian(workbook);
            cell16.SetCellValue("kW");
            // Outdoor rows start at row 20, one per model in outModelDict, so a model used several
            // times still gets a single row. add1 ends one past the last outdoor row.
            int add1 = 20;
            foreach (var item in outModelDict)
            {
                DataSet ds = database.getAccessinordoor(4, item.Key);
                IRow row1_add1 = sheettr.CreateRow(add1);
                ICell cell_add1_1 = row1_add1.CreateCell(1);
                cell_add1_1.CellStyle = getcellstyleYoubian(workbook);
                cell_add1_1.SetCellValue(item.Key);
                ICell cell_add1_2 = row1_add1.CreateCell(2);
                cell_add1_2.CellStyle = getcellstyleYoubian(workbook);
                // Capacities are divided by 1000 and written as strings, so these cells are text:
                // a stored 96000 shows as "96". Power inputs are copied as their raw database
                // text.
                cell_add1_2.SetCellValue(((double.Parse(ds.Tables[0].Rows[0]["标称制冷量"].ToString())) / 1000.0).ToString());
                ICell cell_add1_3 = row1_add1.CreateCell(3);
                cell_add1_3.CellStyle = getcellstyleYoubian(workbook);
                cell_add1_3.SetCellValue(((double.Parse(ds.Tables[0].Rows[0]["标称制热量"].ToString())) / 1000.0).ToString());
                ICell cell_add1_4 = row1_add1.CreateCell(4);
                cell_add1_4.CellStyle = getcellstyleYoubian(workbook);
                cell_add1_4.SetCellValue(ds.Tables[0].Rows[0]["制冷功率输入"].ToString());
                ICell cell_add1_5 = row1_add1.CreateCell(5);
                cell_add1_5.CellStyle = getcellstyleYoubian(workbook);
                cell_add1_5.SetCellValue(ds.Tables[0].Rows[0]["制热功率输入"].ToString());
                add1++;
            }
            // Leaves one blank row, then places the Indoor Unit label merged across columns 1 to 6
            // on a 30-point row.
            add1 = add1 + 2;
            sheettr.AddMergedRegion(new CellRangeAddress(add1, add1, 1, 6));
            IRow row6add1 = sheettr.CreateRow(add1);
            row6add1.Height = 30 * 20;
            ICell cell_add1_hang6 = row6add1.CreateCell(1);
            cell_add1_hang6.CellStyle = getcellstyleWubian(workbook);
            cell_add1_hang6.SetCellValue("Indoor Unit");
            add1 = add1 + 2;
            // The indoor header spans three rows starting at add1. Model in column 1 and
            // Description in column 5 are merged down all three rows. Allocated Load in column 4
            // is merged down two rows so its unit sits on the third, and the note row merges
            // columns 2 and 3.
            sheettr.AddMergedRegion(new CellRangeAddress(add1, add1 + 2, 1, 1));
            sheettr.AddMergedRegion(new CellRangeAddress(add1, add1 + 2, 5, 5));
            sheettr.AddMergedRegion(new CellRangeAddress(add1, add1 + 1, 4, 4));
            IRow row7add1 = sheettr.CreateRow(add1);
            ICell cell_add1_hang7col1 = row7add1.CreateCell(1);
            cell_add1_hang7col1.CellStyle = getcellstyleYoubian(workbook);
            cell_add1_hang7col1.SetCellValue("Model");
            ICell cell_add1_hang7col2 = row7add1.CreateCell(2);
            cell_add1_hang7col2.CellStyle = getcellstyleYoubian(workbook);
            cell_add1_hang7col2.SetCellValue("Cooling Capacity");
            ICell cell_add1_hang7col3 = row7add1.CreateCell(3);
            cell_add1_hang7col3.CellStyle = getcellstyleYoubian(workbook);
            cell_add1_hang7col3.SetCellValue("Heating Capacity");
            ICell cell_add1_hang7col4 = row7add1.CreateCell(4);
            cell_add1_hang7col4.CellStyle = getcellstyleYoubian(workbook);
            cell_add1_hang7col4.SetCellValue("Allocated Load(Cooling / Heating)");
            ICell cell_add1_hang7col5 = row7add1.CreateCell(5);
            cell_add1_hang7col5.CellStyle = getcellstyleYoubian(workbook);
            cell_add1_hang7col5.SetCellValue("Descriptionr");
            add1++;
            sheettr.AddMergedRegion(new CellRangeAddress(add1, add1, 2, 3));
            IRow row8add1 = sheettr.CreateRow(add1);
            ICell cell_add1_hang8col1 = row8add1.CreateCell(1);
            cell_add1_hang8col1.CellStyle = getcellstyleYoubian(workbook);
            ICell cell_add1_hang8col2 = row8add1.CreateCell(2);
            cell_add1_hang8col2.CellStyle = getcellstyleYoubian(workbook);
            cell_add1_hang8col2.SetCellValue("(Rated/Revised/Sensible)");
            ICell cell_add1_hang8col3 = row8add1.CreateCell(3);
            cell_add1_hang8col3.CellStyle = getcellstyleYoubian(workbook);
            ICell cell_add1_hang8col4 = row8add1.CreateCell(4);
            cell_add1_hang8col4.CellStyle = getcellstyleYoubian(workbook);
            ICell cell_add1_hang8col5 = row8add1.CreateCell(5);
            cell_add1_hang8col5.CellStyle = getcellstyleYoubian(workbook);
            add1++;
            IRow row9add1 = sheettr.CreateRow(add1);
            ICell cell_add1_hang9col1 = row9add1.CreateCell(1);
            cell_add1_hang9col1.CellStyle = getcellstyleYoubian(workbook);
            ICell cell_add1_hang9col2 = row9add1.CreateCell(2);
            cell_add1_hang9col2.CellStyle = getcellstyleYoubian(workbook);
            cell_add1_hang9col2.SetCellValue("MBH");
            ICell cell_add1_hang9col3 = row9add1.CreateCell(3);
            cell_add1_hang9col3.CellStyle = getcellstyleYoubian(workbook);
            cell_add1_hang9col3.SetCellValue("MBH");
            ICell cell_add1_hang9col4 = row9add1.CreateCell(4);
            cell_add1_hang9col4.CellStyle = getcellstyleYoubian(workbook);
            cell_add1_hang9col4.SetCellValue("MBH");
            ICell cell_add1_hang9col5 = row9add1.CreateCell(5);
            cell_add1_hang9col5.CellStyle = getcellstyleYoubian(workbook);
            add1++;
            // Unlike the outdoor table, this one lists every placed indoor unit from
            // getAllIndoorList rather than every model. Two units of one model therefore give two
            // rows and two database lookups. Each unit's model is resolved from its node name.
            List<BlockNode> IndoorInfo = photovoltaicPipeForm.getAllIndoorList();
            foreach (BlockNode indoor in IndoorInfo)
            {
                string indoorModel = photovoltaicPipeForm.getIndoorModel(indoor.getNodeName());
                DataSet ds = database.getAccessinordoor(3, indoorModel);
                IRow row11 = sheettr.CreateRow(add1);
                ICell cell_add1_hang11col1 = row11.CreateCell(1);
                cell_add1_hang11col1.CellStyle = getcellstyleYoubian(workbook);
                cell_add1_hang11col1.SetCellValue(indoorModel);
                ICell cell_add1_hang11col2 = row11.CreateCell(2);
                cell_add1_hang11col2.CellStyle = getcellstyleYoubian(workbook);
                cell_add1_hang11col2.SetCellValue(ds.Tables[0].Rows[0]["制冷量英制"].ToString());
                ICell cell_add1_hang11col3 = row11.CreateCell(3);
                cell_add1_hang11col3.CellStyle = getcellstyleYoubian(workbook);
                cell_add1_hang11col3.SetCellValue(ds.Tables[0].Rows[0]["制热量英制"].ToString());
                ICell cell_add1_hang11col4 = row11.CreateCell(4);
                cell_add1_hang11col4.CellStyle = getcellstyleYoubian(workbook);
                // The allocated load goes on the cooling or the heating side of the slash,
                // depending on the unit's cooling flag. A cooling unit with load 12 shows "12/--",
                // and any other unit shows "--/12".
                if (indoor.cooling)
                {
                    cell_add1_hang11col4.SetCellValue(indoor.allocatedLoad + "/" + "--");
                }
                else
                {
                    cell_add1_hang11col4.SetCellValue("--" + "/" + indoor.allocatedLoad);
                }
                ICell cell_add1_hang11col5 = row11.CreateCell(5);
                cell_add1_hang11col5.CellStyle = getcellstyleYoubian(workbook);
                cell_add1_hang11col5.SetCellValue("");
                add1++;
            }
            // After the indoor rows come a blank row, the Fresh air label, another blank row and a
            // two-row header. In the header, Model is merged down column 1 and Description across
            // columns 4 and 5.
            add1 = add1 + 2;
            sheettr.AddMergedRegion(new CellRangeAddress(add1, add1, 1, 6));
            IRow row12 = sheettr.CreateRow(add1);
            row12.Height = 30 * 20;
            ICell cell12a = row12.CreateCell(1);
            cell12a.CellStyle = getcellstyleWubian(workbook);
            cell12a.SetCellValue("Fresh air");
            add1 = add1 + 2;
            sheettr.AddMergedRegion(new CellRangeAddress(add1, add1 + 1, 1, 1));
            sheettr.AddMergedRegion(new CellRangeAddress(add1, add1 + 1, 4, 5));
            IRow row13 = sheettr.CreateRow(add1);
            ICell cell13a = row13.CreateCell(1);
            cell13a.CellStyle = getcellstyleYoubian(workbook);
            cell13a.SetCellValue("Model");
            ICell cell14a = row13.CreateCell(2);
            cell14a.CellStyle = getcellstyleYoubian(workbook);
            cell14a.SetCellValue("Rated air flow");
            ICell cell15a = row13.CreateCell(3);
            cell15a.CellStyle = getcellstyleYoubian(workbook);
            cell15a.SetCellValue("Designed air flow");
            ICell cell16a = row13.CreateCell(4);
            cell16a.CellStyle = getcellstyleYoubian(workbook);
            cell16a.SetCellValue("Description");
            ICell cell17 = row13.CreateCell(5);
            cell17.CellStyle = getcellstyleYoubian(workbook);
            add1++;
            IRow row14 = sheettr.CreateRow(add1);
            ICell cell18 = row14.CreateCell(1);
            cell18.CellStyle = getcellstyleYoubian(workbook);
            ICell cell19 = row14.CreateCell(2);
            cell19.CellStyle = getcellstyleYoubian(workbook);
            cell19.SetCellValue("cfm");
            ICell cell20 = row14.CreateCell(3);
            cell20.CellStyle = getcellstyleYoubian(workbook);
            cell20.SetCellValue("cfm");
            ICell cell21 = row14.CreateCell(4);
            cell21.CellStyle = getcellstyleYoubian(workbook);
            ICell cell22 = row14.CreateCell(5);
            cell22.CellStyle = getcellstyleYoubian(workbook);
            add1++;
            for (int j = 0; j < 0; j++)
            {
                sheettr.AddMergedRegion(new CellRangeAddress(add1, add1, 4, 5));
                IRow hang15tmp = sheettr.CreateRow(add1);
                ICell celltmp1 = hang15tmp.CreateCell(1);
                celltmp1.CellStyle = getcellstyleYoubian(workbook);
                celltmp1.SetCellValue("Model");

                ICell cell_j_2 = hang15tmp.CreateCell(2);
                cell_j_2.CellStyle = getcellstyleYoubian(workbook);
                cell_j_2.SetCellValue("Cooling Capacity");

                ICell cell_j_3 = hang15tmp.CreateCell(3);
                cell_j_3.CellStyle = getcellstyleYoubian(workbook);
                cell_j_3.SetCellValue("Heating Capacity");

                ICell cell_j_4 = hang15tmp.CreateCell(4);
                cell_j_4.CellStyle = getcellstyleYoubian(workbook);
                cell_j_4.SetCellValue("Cooling Input Power");

                ICell cell_j_5 = hang15tmp.CreateCell(5);
                cell_j_5.CellStyle = getcellstyleYoubian(workbook);
                add1++;
            }
        }
        //设置IDU SPEC样式
        public static void getIndoor(IWorkbook workbook, ISheet sheettr)
        {
            // Writes the indoor specification table: a header on row 3, then one row per indoor
            // model from row 4, each value copied as text from the model's first database row.
            // Columns 0, 6, 8 and 9 are 20 characters wide, and columns 1 to 5 and 7 are 15.
            sheettr.SetColumnWidth(0, 10 * 512);
            sheettr.SetColumnWidth(1, 6 * 640);
            sheettr.SetColumnWidth(2, 6 * 640);
            sheettr.SetColumnWidth(3, 6 * 640);
            sheettr.SetColumnWidth(4, 6 * 640);
            sheettr.SetColumnWidth(5, 6 * 640);
            sheettr.SetColumnWidth(6, 10 * 512);
            sheettr.SetColumnWidth(7, 6 * 640);
            sheettr.SetColumnWidth(8, 10 * 512);
            sheettr.SetColumnWidth(9, 10 * 512);
            sheettr.AddMergedRegion(new CellRangeAddress(0, 0, 0, 7));
            IRow titlerow = sheettr.CreateRow(0);//背景颜色
            titlerow.CreateCell(0).CellStyle.FillPattern = FillPattern.Squares;
            titlerow.CreateCell(0).CellStyle.FillForegroundColor = titlerow.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.Yellow.Index;
            titlerow.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.White.Index;
            titlerow.CreateCell(0).CellStyle.FillForegroundColor = HSSFColor.White.Index;
            titlerow.Height = 20 * 20;
            ICell head = titlerow.CreateCell(0);
            head.CellStyle = getcellstylehead(workbook);
            head.SetCellValue("Indoor");
            byte[] bytes = File.ReadAllBytes(Application.StartupPath + "\\jalsato.jpg");
            int pictureIdx = workbook.AddPicture(bytes, PictureType.JPEG);
            HSSFPatriarch patriarch = (HSSFPatriarch)sheettr.CreateDrawingPatriarch();
            HSSFClientAnchor anchor = new
            HSSFClientAnchor(0, 0, 1023, 0, 0, 1, 0, 2);
            HSSFPicture pict = (HSSFPicture)patriarch.CreatePicture(anchor, pictureIdx);
            IRow rowYanwu = sheettr.CreateRow(2);
            ICell yanwuCell = rowYanwu.CreateCell(0);
            yanwuCell.CellStyle = getcellstyleKuang(workbook);
            // On this sheet the caption is one cell holding the whole text, instead of the
            // two-cell caption used on the other sheets.
            yanwuCell.SetCellValue("Change for Life");
            // hang4i is the next data row. The header is on row 3, so the first model lands on row
            // 4.
            int hang4i = 3 + 1;
            IRow hang4 = sheettr.CreateRow(3);
            ICell celltmp1 = hang4.CreateCell(0);
            celltmp1.CellStyle = getcellstyleYoubian(workbook);
            celltmp1.SetCellValue("Indoor Model");
            ICell cell0 = hang4.CreateCell(1);
            cell0.CellStyle = getcellstyleYoubian(workbook);
            cell0.SetCellValue("Cooling Capacity MBH");
            ICell cell1 = hang4.CreateCell(2);
            cell1.CellStyle = getcellstyleYoubian(workbook);
            cell1.SetCellValue("Heating Capacity MBH");
            ICell cell2 = hang4.CreateCell(3);
            cell2.CellStyle = getcellstyleYoubian(workbook);
            cell2.SetCellValue("Air Volume (CFM)");
            ICell cell3 = hang4.CreateCell(4);
            cell3.CellStyle = getcellstyleYoubian(workbook);
            cell3.SetCellValue("Static pressure(Pa)");
            ICell cell4 = hang4.CreateCell(5);
            cell4.CellStyle = getcellstyleYoubian(workbook);
            cell4.SetCellValue("Sound pressure(dB(A))");
            ICell cell5 = hang4.CreateCell(6);
            cell5.CellStyle = getcellstyleYoubian(workbook);
            cell5.SetCellValue("Dimension(inch)");
            ICell cell6 = hang4.CreateCell(7);
            cell6.CellStyle = getcellstyleYoubian(workbook);
            cell6.SetCellValue("Power Supply");
            ICell cell7 = hang4.CreateCell(8);
            cell7.CellStyle = getcellstyleYoubian(workbook);
            cell7.SetCellValue("Minimum current(A)");
            ICell cell8 = hang4.CreateCell(9);
            cell8.CellStyle = getcellstyleYoubian(workbook);
            cell8.SetCellValue("Fusing current(A)");
            // The models come from VRF.getPipeline through the same dictionary the Proposal sheet
            // uses, so both sheets list the same set of indoor models.
            PhotovoltaicPipeForm photovoltaicPipeForm = VRF.getPipeline();
            Dictionary<string, int> indoorModelDict = photovoltaicPipeForm.getAllIndoorModelToTypeDict();
            // Writes one row per model, so quantities do not appear on this sheet. ToString on a
            // DBNull field returns an empty string, so a missing value becomes a blank text cell.
            // A model with no database row at all throws at Rows[0].
            foreach (var indoor in indoorModelDict)
            {
                DataSet ds = database.getAccessinordoor(3, indoor.Key);
                IRow rowhang4add = sheettr.CreateRow(hang4i);
                ICell cellhangadd1 = rowhang4add.CreateCell(0);
                cellhangadd1.CellStyle = getcellstyleYoubian(workbook);
                cellhangadd1.SetCellValue(indoor.Key);
                ICell cellhangadd2 = rowhang4add.CreateCell(1);
                cellhangadd2.CellStyle = getcellstyleYoubian(workbook);
                cellhangadd2.SetCellValue(ds.Tables[0].Rows[0]["制冷量英制"].ToString());
                ICell cellhangadd3 = rowhang4add.CreateCell(2);
                cellhangadd3.CellStyle = getcellstyleYoubian(workbook);
                cellhangadd3.SetCellValue(ds.Tables[0].Rows[0]["制热量英制"].ToString());
                ICell cellhangadd4 = rowhang4add.CreateCell(3);
                cellhangadd4.CellStyle = getcellstyleYoubian(workbook);
                cellhangadd4.SetCellValue(ds.Tables[0].Rows[0]["风量英制"].ToString());
                ICell cellhangadd5 = rowhang4add.CreateCell(4);
                cellhangadd5.CellStyle = getcellstyleYoubian(workbook);
                cellhangadd5.SetCellValue(ds.Tables[0].Rows[0]["静压"].ToString());
                ICell cellhangadd6 = rowhang4add.CreateCell(5);
                cellhangadd6.CellStyle = getcellstyleYoubian(workbook);
                cellhangadd6.SetCellValue(ds.Tables[0].Rows[0]["噪音级"].ToString());
                ICell cellhangadd7 = rowhang4add.CreateCell(6);
                cellhangadd7.CellStyle = getcellstyleYoubian(workbook);
                cellhangadd7.SetCellValue(ds.Tables[0].Rows[0]["外形英制"].ToString());
                ICell cellhangadd8 = rowhang4add.CreateCell(7);
                cellhangadd8.CellStyle = getcellstyleYoubian(workbook);
                cellhangadd8.SetCellValue(ds.Tables[0].Rows[0]["电源"].ToString());
                ICell cellhangadd9 = rowhang4add.CreateCell(8);
                cellhangadd9.CellStyle = getcellstyleYoubian(workbook);
                cellhangadd9.SetCellValue(ds.Tables[0].Rows[0]["最小电流"].ToString());
                ICell cellhangadd10 = rowhang4add.CreateCell(9);
                cellhangadd10.CellStyle = getcellstyleYoubian(workbook);
                cellhangadd10.SetCellValue(ds.Tables[0].Rows[0]["熔断电流"].ToString());
                hang4i++;
            }
        }
        //设置ODU SPEC样式
        public static void getOutdoor(IWorkbook workbook, ISheet sheettr)
        {
            // Writes the outdoor specification table the same way getIndoor does, with all ten
            // columns 20 characters wide. The header stops at column 7, so the widths of columns 8
            // and 9 have no content under them.
            sheettr.SetColumnWidth(0, 10 * 512);
            sheettr.SetColumnWidth(1, 10 * 512);
            sheettr.SetColumnWidth(2, 10 * 512);
            sheettr.SetColumnWidth(3, 10 * 512);
            sheettr.SetColumnWidth(4, 10 * 512);
            sheettr.SetColumnWidth(5, 10 * 512);
            sheettr.SetColumnWidth(6, 10 * 512);
            sheettr.SetColumnWidth(7, 10 * 512);
            sheettr.SetColumnWidth(8, 10 * 512);
            sheettr.SetColumnWidth(9, 10 * 512);
            sheettr.AddMergedRegion(new CellRangeAddress(0, 0, 0, 7));
            IRow titlerow = sheettr.CreateRow(0);//背景颜色
            titlerow.CreateCell(0).CellStyle.FillPattern = FillPattern.Squares;
            titlerow.CreateCell(0).CellStyle.FillForegroundColor = titlerow.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.Yellow.Index;
            titlerow.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.White.Index;
            titlerow.CreateCell(0).CellStyle.FillForegroundColor = HSSFColor.White.Index;
            titlerow.Height = 20 * 20;
            ICell head = titlerow.CreateCell(0);
            head.CellStyle = getcellstylehead(workbook);
            head.SetCellValue("Outdoor");
            byte[] bytes = File.ReadAllBytes(Application.StartupPath + "\\jalsato.jpg");
            int pictureIdx = workbook.AddPicture(bytes, PictureType.JPEG);
            HSSFPatriarch patriarch = (HSSFPatriarch)sheettr.CreateDrawingPatriarch();
            HSSFClientAnchor anchor = new
            HSSFClientAnchor(0, 0, 1023, 0, 0, 1, 0, 2);
            HSSFPicture pict = (HSSFPicture)patriarch.CreatePicture(anchor, pictureIdx);
            IRow rowYanwu = sheettr.CreateRow(2);
            ICell yanwuCell = rowYanwu.CreateCell(0);
            yanwuCell.CellStyle = getcellstyleKuang(workbook);
            yanwuCell.SetCellValue("Change for Life");
            int hang4i = 3 + 1;
            IRow hang4 = sheettr.CreateRow(3);
            ICell celltmp1 = hang4.CreateCell(0);
            celltmp1.CellStyle = getcellstyleYoubian(workbook);
            celltmp1.SetCellValue("Outdoor Model");
            ICell cell0 = hang4.CreateCell(1);
            cell0.CellStyle = getcellstyleYoubian(workbook);
            cell0.SetCellValue("Nominal Cooling capacity (MBH)");
            ICell cell1 = hang4.CreateCell(2);
            cell1.CellStyle = getcellstyleYoubian(workbook);
            cell1.SetCellValue("Rated Cooling capacity(MBH)");
            ICell cell2 = hang4.CreateCell(3);
            cell2.CellStyle = getcellstyleYoubian(workbook);
            cell2.SetCellValue("Power input of cooling(KW)");
            ICell cell3 = hang4.CreateCell(4);
            cell3.CellStyle = getcellstyleYoubian(workbook);
            cell3.SetCellValue("Nominal heating capacity(MBH)");
            ICell cell4 = hang4.CreateCell(5);
            cell4.CellStyle = getcellstyleYoubian(workbook);
            cell4.SetCellValue("Rated heating capacity(MBH)");
            ICell cell5 = hang4.CreateCell(6);
            cell5.CellStyle = getcellstyleYoubian(workbook);
            cell5.SetCellValue("Power input of heating(KW)");
            ICell cell6 = hang4.CreateCell(7);
            cell6.CellStyle = getcellstyleYoubian(workbook);
            cell6.SetCellValue("Air mass flow of Imperial unit System(cfm)");
            // Outdoor models come from the same VRF.getPipeline dictionary as the System and SPEC
            // sheets, one row per model.
            PhotovoltaicPipeForm photovoltaicPipeForm = VRF.getPipeline();
            Dictionary<string, int> outModelDict = photovoltaicPipeForm.getAllOutdoorModelToTypeDict();

            foreach (var item in outModelDict)
            {
                DataSet ds = database.getAccessinordoor(4, item.Key);
                IRow rowhang4add = sheettr.CreateRow(hang4i);
                ICell cellhangadd1 = rowhang4add.CreateCell(0);
                cellhangadd1.CellStyle = getcellstyleYoubian(workbook);
                cellhangadd1.SetCellValue(item.Key);
                ICell cellhangadd2 = rowhang4add.CreateCell(1);
                cellhangadd2.CellStyle = getcellstyleYoubian(workbook);
                // The four capacity columns are divided by 1000 and stored as text, so 50000 shows
                // as "50" and 50500 as "50.5". Unlike the plain ToString columns, double.Parse
                // throws if one of these fields is empty.
                cellhangadd2.SetCellValue(((double.Parse(ds.Tables[0].Rows[0]["标称制冷量"].ToString())) / 1000.0).ToString());
                ICell cellhangadd3 = rowhang4add.CreateCell(2);
                cellhangadd3.CellStyle = getcellstyleYoubian(workbook);
                cellhangadd3.SetCellValue(((double.Parse(ds.Tables[0].Rows[0]["额定制冷量"].ToString())) / 1000.0).ToString());
                ICell cellhangadd4 = rowhang4add.CreateCell(3);
                cellhangadd4.CellStyle = getcellstyleYoubian(workbook);
                cellhangadd4.SetCellValue(ds.Tables[0].Rows[0]["制冷功率输入"].ToString());
                ICell cellhangadd5 = rowhang4add.CreateCell(4);
                cellhangadd5.CellStyle = getcellstyleYoubian(workbook);
                cellhangadd5.SetCellValue(((double.Parse(ds.Tables[0].Rows[0]["标称制热量"].ToString())) / 1000.0).ToString());
                ICell cellhangadd6 = rowhang4add.CreateCell(5);
                cellhangadd6.CellStyle = getcellstyleYoubian(workbook);
                cellhangadd6.SetCellValue(((double.Parse(ds.Tables[0].Rows[0]["额定制热量"].ToString())) / 1000.0).ToString());
                ICell cellhangadd7 = rowhang4add.CreateCell(6);
                cellhangadd7.CellStyle = getcellstyleYoubian(workbook);
                cellhangadd7.SetCellValue(ds.Tables[0].Rows[0]["制热功率输入"].ToString());
                ICell cellhangadd8 = rowhang4add.CreateCell(7);
                cellhangadd8.CellStyle = getcellstyleYoubian(workbook);
                cellhangadd8.SetCellValue(ds.Tables[0].Rows[0]["空气流量英制"].ToString());
                hang4i++;
            }
        }
        //设置Piping样式
        public static void getPiping(IWorkbook workbook, ISheet sheettr)
        {
            // Writes the piping sheet. It holds a pipe list for project 0, limit and actual length
            // checks for the first system, a table of gas pipe sizes with their lengths, and
            // branch pipe counts. Every row after the pipe list is placed relative to n, the
            // number of listed pipes.
            sheettr.PrintSetup.PaperSize = 9;//A4纸
            // The part heading merge over rows 4 and 5 and the merge on row 6 are fixed. No
            // content is written on row 6.
            sheettr.AddMergedRegion(new CellRangeAddress(4, 5, 1, 5));
            sheettr.AddMergedRegion(new CellRangeAddress(6, 6, 1, 5));
            sheettr.SetColumnWidth(3, 10 * 512);//设置列宽
            sheettr.SetColumnWidth(2, 10 * 512);//设置列宽
            sheettr.SetColumnWidth(4, 10 * 512);//设置列宽
            sheettr.SetColumnWidth(5, 10 * 512);//设置列宽
            sheettr.SetColumnWidth(6, 10 * 512);//设置列宽
            sheettr.AddMergedRegion(new CellRangeAddress(0, 0, 0, 6));
            IRow titlerow = sheettr.CreateRow(0);//背景颜色
            titlerow.CreateCell(0).CellStyle.FillPattern = FillPattern.Squares;
            titlerow.CreateCell(0).CellStyle.FillForegroundColor = titlerow.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.Yellow.Index;
            titlerow.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.White.Index;
            titlerow.CreateCell(0).CellStyle.FillForegroundColor = HSSFColor.White.Index;
            titlerow.Height = 20 * 20;
            ICell head = titlerow.CreateCell(0);
            head.CellStyle = getcellstylehead(workbook);
            head.SetCellValue("Piping");
            byte[] bytes = File.ReadAllBytes(Application.StartupPath + "\\jalsato.jpg");
            int pictureIdx = workbook.AddPicture(bytes, PictureType.JPEG);
            HSSFPatriarch patriarch = (HSSFPatriarch)sheettr.CreateDrawingPatriarch();
            HSSFClientAnchor anchor = new
            HSSFClientAnchor(0, 0, 1023, 0, 0, 1, 0, 2);
            HSSFPicture pict = (HSSFPicture)patriarch.CreatePicture(anchor, pictureIdx);
            IRow rowYanwu = sheettr.CreateRow(2);
            ICell yanwuCell = rowYanwu.CreateCell(0);
            yanwuCell.CellStyle = getcellstyleKuang(workbook);
            yanwuCell.SetCellValue("Change for");
            ICell yanwuqkCell = rowYanwu.CreateCell(1);
            yanwuqkCell.CellStyle = getcellstyleKuang(workbook);
            yanwuqkCell.SetCellValue("Life");
            IRow rowpart = sheettr.CreateRow(4);
            ICell cellpart = rowpart.CreateCell(1);
            cellpart.CellStyle = getcellstyleDaziti(workbook);
            cellpart.SetCellValue("3.2  Piping List");//管道尺寸
            // Location and Number of Elbows are merged down rows 8 and 9 because the units row
            // beneath the header only fills the diameter and length columns.
            sheettr.AddMergedRegion(new CellRangeAddress(8, 9, 1, 1));
            sheettr.AddMergedRegion(new CellRangeAddress(8, 9, 6, 6));
            IRow rowguanli = sheettr.CreateRow(8);
            ICell guanliCell1 = rowguanli.CreateCell(1);
            guanliCell1.CellStyle = getcellstyleYoubian(workbook);
            guanliCell1.SetCellValue("Location");
            ICell guanliCell2 = rowguanli.CreateCell(2);
            guanliCell2.CellStyle = getcellstyleYoubian(workbook);
            guanliCell2.SetCellValue("Liquid");
            ICell guanliCell3 = rowguanli.CreateCell(3);
            guanliCell3.CellStyle = getcellstyleYoubian(workbook);
            guanliCell3.SetCellValue("Gas(Low pressure)");
            ICell guanliCell4 = rowguanli.CreateCell(4);
            guanliCell4.CellStyle = getcellstyleYoubian(workbook);
            guanliCell4.SetCellValue("Gas(High  pressure)");
            ICell guanliCell5 = rowguanli.CreateCell(5);
            guanliCell5.CellStyle = getcellstyleYoubian(workbook);
            guanliCell5.SetCellValue("Total Length");
            ICell guanliCell6 = rowguanli.CreateCell(6);
            guanliCell6.CellStyle = getcellstyleYoubian(workbook);
            guanliCell6.SetCellValue("Number of Elbows");
            PhotovoltaicPipeForm photovoltaicPipeForm = VRF.getPipeline();
            // Length check items arrive grouped by system index. The loop reads indices 0 to Count
            // - 1, so the keys must be exactly that run, or a KeyNotFoundException is thrown.
            // Within a system, items are keyed by getType, and a repeated type makes Add throw
            // ArgumentException.
            Dictionary<int, List<SystemCheck_Lowtemp.LengthItem>> lengthInfoDict = photovoltaicPipeForm.getLengthInfoOfAllSystems();
            List<Dictionary<string, SystemCheck_Lowtemp.LengthItem>> systemLengthInfoList = new List<Dictionary<string, SystemCheck_Lowtemp.LengthItem>>();
            Dictionary<string, SystemCheck_Lowtemp.LengthItem> lengthInfoItem = new Dictionary<string, SystemCheck_Lowtemp.LengthItem>();
            for (int index = 0; index < lengthInfoDict.Count; index++)
            {
                List<SystemCheck_Lowtemp.LengthItem> lengthInfoArr = lengthInfoDict[index];
                lengthInfoItem = new Dictionary<string, SystemCheck_Lowtemp.LengthItem>();
                for (int key = 0; key < lengthInfoArr.Count; key++)
                {
                    lengthInfoItem.Add(lengthInfoArr[key].getType(), lengthInfoArr[key]);
                }
                systemLengthInfoList.Add(lengthInfoItem);
            }
            // Diameter and length units default to mm and m, and switch to inch and ft only when
            // Init.UNIT equals UNIT_BRITISH.
            String UnitOfPipeDiameter = "mm";
            String UnitOfPipeLength = "m";
            if (Init.UNIT == Init.UNIT_BRITISH)
            {
                UnitOfPipeDiameter = "inch";
                UnitOfPipeLength = "ft";
            }
            // On units row 9, the cell under the Location merge is blank. The three diameter
            // columns get the diameter unit and Total Length gets the length unit.
            IRow rowguan = sheettr.CreateRow(9);
            ICell guanCell1 = rowguan.CreateCell(1);
            guanCell1.CellStyle = getcellstyleYoubian(workbook);
            ICell guanCell2 = rowguan.CreateCell(2);
            guanCell2.CellStyle = getcellstyleYoubian(workbook);
            guanCell2.SetCellValue(UnitOfPipeDiameter);
            ICell guanCell3 = rowguan.CreateCell(3);
            guanCell3.CellStyle = getcellstyleYoubian(workbook);
            guanCell3.SetCellValue(UnitOfPipeDiameter);
            ICell guanCell4 = rowguan.CreateCell(4);
            guanCell4.CellStyle = getcellstyleYoubian(workbook);
            guanCell4.SetCellValue(UnitOfPipeDiameter);
            ICell guanCell5 = rowguan.CreateCell(5);
            guanCell5.CellStyle = getcellstyleYoubian(workbook);
            guanCell5.SetCellValue(UnitOfPipeLength);
            ICell guanCell6 = rowguan.CreateCell(6);
            guanCell6.CellStyle = getcellstyleYoubian(workbook);
            // Only project index 0 is listed. Each pipe gets one row from row 10 with its name,
            // liquid and gas diameters, a dash for the high pressure column and its length. The
            // elbow count is the number 0.
            List<LineInfo> arrLine = photovoltaicPipeForm.getSingleProjectPipeList(0);
            for (int i = 0; i < arrLine.Count; i++)
            {
                LineInfo line = arrLine[i];
                IRow rowhang3 = sheettr.CreateRow((10 + i));
                ICell guanCell1_i = rowhang3.CreateCell(1);
                guanCell1_i.SetCellValue(line.name);
                guanCell1_i.CellStyle = getcellstyleYoubian(workbook);
                ICell guanCell2_i = rowhang3.CreateCell(2);
                guanCell2_i.SetCellValue(line.liquidDiameter);
                guanCell2_i.CellStyle = getcellstyleYoubian(workbook);
                ICell guanCell3_i = rowhang3.CreateCell(3);
                guanCell3_i.SetCellValue(line.gasDiameter);
                guanCell3_i.CellStyle = getcellstyleYoubian(workbook);
                ICell guanCell4_i = rowhang3.CreateCell(4);
                guanCell4_i.SetCellValue("--");
                guanCell4_i.CellStyle = getcellstyleYoubian(workbook);
                ICell guanCell5_i = rowhang3.CreateCell(5);
                guanCell5_i.SetCellValue(line.length);
                guanCell5_i.CellStyle = getcellstyleYoubian(workbook);
                ICell guanCell6_i = rowhang3.CreateCell(6);
                guanCell6_i.SetCellValue(0);
                guanCell6_i.CellStyle = getcellstyleYoubian(workbook);
            }
            // Row 10 + n, written 9 + 1 + n, is an empty bordered row that closes the pipe list.
            // With n = 3 pipes on rows 10 to 12, it lands on row 13, and the remark goes on row
            // 14.
            IRow rowhang12 = sheettr.CreateRow((9 + 1 + arrLine.Count));

            ICell guanCell1_12 = rowhang12.CreateCell(1);
            guanCell1_12.CellStyle = getcellstyleYoubian(workbook);
            guanCell1_12.SetCellValue("");
            ICell guanCell2_12 = rowhang12.CreateCell(2);
            guanCell2_12.CellStyle = getcellstyleYoubian(workbook);
            guanCell2_12.SetCellValue("");
            ICell guanCell3_12 = rowhang12.CreateCell(3);
            guanCell3_12.CellStyle = getcellstyleYoubian(workbook);
            guanCell3_12.SetCellValue("");
            ICell guanCell4_12 = rowhang12.CreateCell(4);
            guanCell4_12.CellStyle = getcellstyleYoubian(workbook);
            guanCell4_12.SetCellValue("");
            ICell guanCell5_12 = rowhang12.CreateCell(5);
            guanCell5_12.CellStyle = getcellstyleYoubian(workbook);
            guanCell5_12.SetCellValue("");
            ICell guanCell6_12 = rowhang12.CreateCell(6);
            guanCell6_12.CellStyle = getcellstyleYoubian(workbook);
            guanCell6_12.SetCellValue("");
            // The remark is merged across columns 1 to 6 on row 11 + n, directly below the closing
            // row.
            sheettr.AddMergedRegion(new CellRangeAddress(11 + arrLine.Count, 11 + arrLine.Count, 1, 6));
            IRow rowtmp111 = sheettr.CreateRow(11 + arrLine.Count);
            ICell celltmp111 = rowtmp111.CreateCell(1);
            celltmp111.CellStyle = getcellstyleWubian(workbook);
            celltmp111.SetCellValue("Remarks: High pressure Gas pipe and  low pressure Gas pipe is only for Heat Recovery Units.");


            // The limits table starts three rows below the remark. A two-row header sits on rows
            // 14 + n and 15 + n, with Item merged across columns 1 to 4 on both, and one row per
            // check follows. With n = 3, the header is on rows 17 and 18 and the first check on
            // row 19.
            sheettr.AddMergedRegion(new CellRangeAddress(14 + arrLine.Count, 15 + arrLine.Count, 1, 4));
            IRow rowhang13 = sheettr.CreateRow(14 + arrLine.Count);
            ICell guanCell1_13 = rowhang13.CreateCell(1);
            guanCell1_13.CellStyle = getcellstyleYoubian(workbook);
            guanCell1_13.SetCellValue("Item");
            ICell guanCell2_13 = rowhang13.CreateCell(2);
            guanCell2_13.CellStyle = getcellstyleYoubian(workbook);
            ICell guanCell3_13 = rowhang13.CreateCell(3);
            guanCell3_13.CellStyle = getcellstyleYoubian(workbook);
            ICell guanCell4_13 = rowhang13.CreateCell(4);
            guanCell4_13.CellStyle = getcellstyleYoubian(workbook);
            ICell guanCell5_13 = rowhang13.CreateCell(5);
            guanCell5_13.CellStyle = getcellstyleYoubian(workbook);
            guanCell5_13.SetCellValue("Limited Length(≤)");
            ICell guanCell6_13 = rowhang13.CreateCell(6);
            guanCell6_13.CellStyle = getcellstyleYoubian(workbook);
            guanCell6_13.SetCellValue("Actual Length");
            IRow rowhang14 = sheettr.CreateRow(15 + arrLine.Count);
            ICell guanCell1_14 = rowhang14.CreateCell(1);
            guanCell1_14.CellStyle = getcellstyleYoubian(workbook);
            ICell guanCell2_14 = rowhang14.CreateCell(2);
            guanCell2_14.CellStyle = getcellstyleYoubian(workbook);
            ICell guanCell3_14 = rowhang14.CreateCell(3);
            guanCell3_14.CellStyle = getcellstyleYoubian(workbook);
            ICell guanCell4_14 = rowhang14.CreateCell(4);
            guanCell4_14.CellStyle = getcellstyleYoubian(workbook);
            ICell guanCell5_14 = rowhang14.CreateCell(5);
            guanCell5_14.CellStyle = getcellstyleYoubian(workbook);
            // The units row shows m in both the limit and actual columns for UNIT_INTERNATIONVER,
            // and ft for any other unit setting.
            if (Init.UNIT == Init.UNIT_INTERNATIONVER)
            {
                guanCell5_14.SetCellValue("m");
                ICell guanCell6_14 = rowhang14.CreateCell(6);
                guanCell6_14.CellStyle = getcellstyleYoubian(workbook);
                guanCell6_14.SetCellValue("m");
            }
            else
            {
                guanCell5_14.SetCellValue("ft");
                ICell guanCell6_14 = rowhang14.CreateCell(6);
                guanCell6_14.CellStyle = getcellstyleYoubian(workbook);
                guanCell6_14.SetCellValue("ft");
            }

            sheettr.AddMergedRegion(new CellRangeAddress(16 + arrLine.Count, 16 + arrLine.Count, 1, 4));
            IRow rowhang15 = sheettr.CreateRow(16 + arrLine.Count);
            ICell guanCell1_15 = rowhang15.CreateCell(1);
            guanCell1_15.CellStyle = getcellstyleYoubian(workbook);
            guanCell1_15.SetCellValue("Actual total length of connecting pipe");
            ICell guanCell2_15 = rowhang15.CreateCell(2);
            guanCell2_15.CellStyle = getcellstyleYoubian(workbook);
            ICell guanCell3_15 = rowhang15.CreateCell(3);
            guanCell3_15.CellStyle = getcellstyleYoubian(workbook);
            ICell guanCell4_15 = rowhang15.CreateCell(4);
            guanCell4_15.CellStyle = getcellstyleYoubian(workbook);
            ICell guanCell5_15 = rowhang15.CreateCell(5);
            guanCell5_15.CellStyle = getcellstyleYoubian(workbook);
            // Every check below reads system 0 only. An empty systemLengthInfoList throws
            // ArgumentOutOfRangeException here, and each lookup by its exact text key throws
            // KeyNotFoundException if that type was not supplied. Limits come from getLimit_M and
            // actual values from getActuralLength.
            Dictionary<string, SystemCheck_Lowtemp.LengthItem> systemLengthInfo = systemLengthInfoList[0];
            guanCell5_15.SetCellValue(systemLengthInfo["Total length"].getLimit_M());
            ICell guanCell6_15 = rowhang15.CreateCell(6);
            guanCell6_15.CellStyle = getcellstyleYoubian(workbook);
            guanCell6_15.SetCellValue(systemLengthInfo["Total length"].getActuralLength());
            // The farthest-IDU check takes rows 17 + n and 18 + n, with its label merged over
            // columns 1 to 3 of both. The first row holds the actual length values, and the
            // equivalent length row below has empty limit and actual cells.
            sheettr.AddMergedRegion(new CellRangeAddress(17 + arrLine.Count, 18 + arrLine.Count, 1, 3));
            IRow rowhang16 = sheettr.CreateRow(17 + arrLine.Count);
            ICell guanCell1_16 = rowhang16.CreateCell(1);
            guanCell1_16.CellStyle = getcellstyleYoubian(workbook);
            guanCell1_16.SetCellValue("Length from ODU to the farthest IDU");
            ICell guanCell2_16 = rowhang16.CreateCell(2);
            guanCell2_16.CellStyle = getcellstyleYoubian(workbook);
            ICell guanCell3_16 = rowhang16.CreateCell(3);
            guanCell3_16.CellStyle = getcellstyleYoubian(workbook);
            ICell guanCell4_16 = rowhang16.CreateCell(4);
            guanCell4_16.CellStyle = getcellstyleYoubian(workbook);
            guanCell4_16.SetCellValue("Actual Length");
            ICell guanCell5_16 = rowhang16.CreateCell(5);
            guanCell5_16.CellStyle = getcellstyleYoubian(workbook);
            guanCell5_16.SetCellValue(systemLengthInfo["Length of farthest pipe(Actual length)"].getLimit_M());
            ICell guanCell6_16 = rowhang16.CreateCell(6);
            guanCell6_16.CellStyle = getcellstyleYoubian(workbook);
            guanCell6_16.SetCellValue(systemLengthInfo["Length of farthest pipe(Actual length)"].getActuralLength());
            IRow rowhang17 = sheettr.CreateRow(18 + arrLine.Count);
            ICell guanCell1_17 = rowhang17.CreateCell(1);
            guanCell1_17.CellStyle = getcellstyleYoubian(workbook);
            guanCell1_17.SetCellValue("Length from ODU to the farthest IDU");
            ICell guanCell2_17 = rowhang17.CreateCell(2);
            guanCell2_17.CellStyle = getcellstyleYoubian(workbook);
            ICell guanCell3_17 = rowhang17.CreateCell(3);
            guanCell3_17.CellStyle = getcellstyleYoubian(workbook);
            ICell guanCell4_17 = rowhang17.CreateCell(4);
            guanCell4_17.CellStyle = getcellstyleYoubian(workbook);
            guanCell4_17.SetCellValue("Equivalent Length");
            ICell guanCell5_17 = rowhang17.CreateCell(5);
            guanCell5_17.CellStyle = getcellstyleYoubian(workbook);
            ICell guanCell6_17 = rowhang17.CreateCell(6);
            guanCell6_17.CellStyle = getcellstyleYoubian(workbook);
            sheettr.AddMergedRegion(new CellRangeAddress(19 + arrLine.Count, 19 + arrLine.Count, 1, 4));
            IRow rowhang18 = sheettr.CreateRow(19 + arrLine.Count);
            ICell guanCell1_18 = rowhang18.CreateCell(1);
            guanCell1_18.CellStyle = getcellstyleYoubian(workbook);
            guanCell1_18.SetCellValue("Difference of the pipelength from the farthest IDU to the nearest IDU");
            ICell guanCell2_18 = rowhang18.CreateCell(2);
            guanCell2_18.CellStyle = getcellstyleYoubian(workbook);
            ICell guanCell3_18 = rowhang18.CreateCell(3);
            guanCell3_18.CellStyle = getcellstyleYoubian(workbook);
            ICell guanCell4_18 = rowhang18.CreateCell(4);
            guanCell4_18.CellStyle = getcellstyleYoubian(workbook);
            ICell guanCell5_18 = rowhang18.CreateCell(5);
            guanCell5_18.CellStyle = getcellstyleYoubian(workbook);
            // The far-to-near difference row has a fixed limit written as the text "40" and a dash
            // for its actual value.
            guanCell5_18.SetCellValue("40");
            ICell guanCell6_18 = rowhang18.CreateCell(6);
            guanCell6_18.CellStyle = getcellstyleYoubian(workbook);
            guanCell6_18.SetCellValue("——");
            // From here the offsets are written in mixed forms such as 19 + n + 1 and 22 + n + 1.
            // In plain terms, the checks occupy rows 20 + n to 28 + n, one per row, with the
            // height-difference pair on 21 + n and 22 + n merged over columns 1 to 3.
            sheettr.AddMergedRegion(new CellRangeAddress(19 + arrLine.Count + 1, 19 + arrLine.Count + 1, 1, 4));
            IRow rowhang19 = sheettr.CreateRow(19 + arrLine.Count + 1);
            ICell guanCell1_19 = rowhang19.CreateCell(1);
            guanCell1_19.CellStyle = getcellstyleYoubian(workbook);
            guanCell1_19.SetCellValue("Distance from the first indoor branch pipe to the farthest IDU");
            ICell guanCell2_19 = rowhang19.CreateCell(2);
            guanCell2_19.CellStyle = getcellstyleYoubian(workbook);
            ICell guanCell3_19 = rowhang19.CreateCell(3);
            guanCell3_19.CellStyle = getcellstyleYoubian(workbook);
            ICell guanCell4_19 = rowhang19.CreateCell(4);
            guanCell4_19.CellStyle = getcellstyleYoubian(workbook);
            ICell guanCell5_19 = rowhang19.CreateCell(5);
            guanCell5_19.CellStyle = getcellstyleYoubian(workbook);
            guanCell5_19.SetCellValue(systemLengthInfo["From the first branch to the farthest IDU"].getLimit_M());
            ICell guanCell6_19 = rowhang19.CreateCell(6);
            guanCell6_19.CellStyle = getcellstyleYoubian(workbook);
            guanCell6_19.SetCellValue(systemLengthInfo["From the first branch to the farthest IDU"].getActuralLength());
            sheettr.AddMergedRegion(new CellRangeAddress(20 + arrLine.Count + 1, (20 + arrLine.Count + 1) + 1, 1, 3));
            IRow rowhang1add3 = sheettr.CreateRow(20 + arrLine.Count + 1);
            ICell guanCell1_1add3 = rowhang1add3.CreateCell(1);
            guanCell1_1add3.CellStyle = getcellstyleYoubian(workbook);
            guanCell1_1add3.SetCellValue("Maximum height difference H between IDU and ODU");
            ICell guanCell2_1add3 = rowhang1add3.CreateCell(2);
            guanCell2_1add3.CellStyle = getcellstyleYoubian(workbook);
            ICell guanCell3_1add3 = rowhang1add3.CreateCell(3);
            guanCell3_1add3.CellStyle = getcellstyleYoubian(workbook);
            ICell guanCell4_1add3 = rowhang1add3.CreateCell(4);
            guanCell4_1add3.CellStyle = getcellstyleYoubian(workbook);
            guanCell4_1add3.SetCellValue("When ODU is in upper side");
            ICell guanCell5_1add3 = rowhang1add3.CreateCell(5);
            guanCell5_1add3.CellStyle = getcellstyleYoubian(workbook);
            guanCell5_1add3.SetCellValue(systemLengthInfo["Height difference between ODU & IDU(ODU at upper)"].getLimit_M());
            ICell guanCell6_1add3 = rowhang1add3.CreateCell(6);
            guanCell6_1add3.CellStyle = getcellstyleYoubian(workbook);
            guanCell6_1add3.SetCellValue(systemLengthInfo["Height difference between ODU & IDU(ODU at upper)"].getActuralLength());
            IRow rowhang1add4 = sheettr.CreateRow(21 + arrLine.Count + 1);
            ICell guanCell1_1add4 = rowhang1add4.CreateCell(1);
            guanCell1_1add4.CellStyle = getcellstyleYoubian(workbook);
            ICell guanCell2_1add4 = rowhang1add4.CreateCell(2);
            guanCell2_1add4.CellStyle = getcellstyleYoubian(workbook);
            ICell guanCell3_1add4 = rowhang1add4.CreateCell(3);
            guanCell3_1add4.CellStyle = getcellstyleYoubian(workbook);
            ICell guanCell4_1add4 = rowhang1add4.CreateCell(4);
            guanCell4_1add4.CellStyle = getcellstyleYoubian(workbook);
            guanCell4_1add4.SetCellValue("When ODU is in lower side");
            ICell guanCell5_1add4 = rowhang1add4.CreateCell(5);
            guanCell5_1add4.CellStyle = getcellstyleYoubian(workbook);
            guanCell5_1add4.SetCellValue(systemLengthInfo["Height difference between ODU & IDU(ODU at lower)"].getLimit_M());
            ICell guanCell6_1add4 = rowhang1add4.CreateCell(6);
            guanCell6_1add4.CellStyle = getcellstyleYoubian(workbook);
            guanCell6_1add4.SetCellValue(systemLengthInfo["Height difference between ODU & IDU(ODU at lower)"].getActuralLength());
            sheettr.AddMergedRegion(new CellRangeAddress(22 + arrLine.Count + 1, 22 + arrLine.Count + 1, 1, 4));
            IRow rowhang1add5 = sheettr.CreateRow(22 + arrLine.Count + 1);
            ICell guanCell1_1add5 = rowhang1add5.CreateCell(1);
            guanCell1_1add5.CellStyle = getcellstyleYoubian(workbook);
            guanCell1_1add5.SetCellValue("The maximum height difference between outdoor unit and hydro box");
            ICell guanCell2_1add5 = rowhang1add5.CreateCell(2);
            guanCell2_1add5.CellStyle = getcellstyleYoubian(workbook);
            ICell guanCell3_1add5 = rowhang1add5.CreateCell(3);
            guanCell3_1add5.CellStyle = getcellstyleYoubian(workbook);
            ICell guanCell4_1add5 = rowhang1add5.CreateCell(4);
            guanCell4_1add5.CellStyle = getcellstyleYoubian(workbook);
            ICell guanCell5_1add5 = rowhang1add5.CreateCell(5);
            guanCell5_1add5.CellStyle = getcellstyleYoubian(workbook);
            // The hydro box, main pipe and branch limits come from the fixed values on
            // SystemCheck_Lowtemp.FIXED_PIPE_LENGTH rather than from the per-system items, and
            // their actual columns get a dash.
            guanCell5_1add5.SetCellValue(SystemCheck_Lowtemp.FIXED_PIPE_LENGTH.getOduToHydroHeigth());
            ICell guanCell6_1add5 = rowhang1add5.CreateCell(6);
            guanCell6_1add5.CellStyle = getcellstyleYoubian(workbook);
            guanCell6_1add5.SetCellValue("——");
            sheettr.AddMergedRegion(new CellRangeAddress(22 + arrLine.Count + 2, 22 + arrLine.Count + 2, 1, 4));
            IRow rowhang1add6 = sheettr.CreateRow(22 + arrLine.Count + 2);
            ICell guanCell1_1add6 = rowhang1add6.CreateCell(1);
            guanCell1_1add6.CellStyle = getcellstyleYoubian(workbook);
            guanCell1_1add6.SetCellValue("Maximum height difference h between IDUs");
            ICell guanCell2_1add6 = rowhang1add6.CreateCell(2);
            guanCell2_1add6.CellStyle = getcellstyleYoubian(workbook);
            ICell guanCell3_1add6 = rowhang1add6.CreateCell(3);
            guanCell3_1add6.CellStyle = getcellstyleYoubian(workbook);
            ICell guanCell4_1add6 = rowhang1add6.CreateCell(4);
            guanCell4_1add6.CellStyle = getcellstyleYoubian(workbook);
            ICell guanCell5_1add6 = rowhang1add6.CreateCell(5);
            guanCell5_1add6.CellStyle = getcellstyleYoubian(workbook);
            guanCell5_1add6.SetCellValue(systemLengthInfo["Height difference between IDU"].getLimit_M());
            ICell guanCell6_1add6 = rowhang1add6.CreateCell(6);
            guanCell6_1add6.CellStyle = getcellstyleYoubian(workbook);
            guanCell6_1add6.SetCellValue(systemLengthInfo["Height difference between IDU"].getActuralLength());
            sheettr.AddMergedRegion(new CellRangeAddress(22 + arrLine.Count + 3, 22 + arrLine.Count + 3, 1, 4));
            IRow rowhang1add7 = sheettr.CreateRow(22 + arrLine.Count + 3);
            ICell guanCell1_1add7 = rowhang1add7.CreateCell(1);
            guanCell1_1add7.CellStyle = getcellstyleYoubian(workbook);
            guanCell1_1add7.SetCellValue("Maximum length of main pipe");
            ICell guanCell2_1add7 = rowhang1add7.CreateCell(2);
            guanCell2_1add7.CellStyle = getcellstyleYoubian(workbook);
            ICell guanCell3_1add7 = rowhang1add7.CreateCell(3);
            guanCell3_1add7.CellStyle = getcellstyleYoubian(workbook);
            ICell guanCell4_1add7 = rowhang1add7.CreateCell(4);
            guanCell4_1add7.CellStyle = getcellstyleYoubian(workbook);
            ICell guanCell5_1add7 = rowhang1add7.CreateCell(5);
            guanCell5_1add7.CellStyle = getcellstyleYoubian(workbook);
            guanCell5_1add7.SetCellValue(SystemCheck_Lowtemp.FIXED_PIPE_LENGTH.getMaxMainLength());
            ICell guanCell6_1add7 = rowhang1add7.CreateCell(6);
            guanCell6_1add7.CellStyle = getcellstyleYoubian(workbook);
            guanCell6_1add7.SetCellValue("——");
            sheettr.AddMergedRegion(new CellRangeAddress(22 + arrLine.Count + 4, 22 + arrLine.Count + 4, 1, 4));
            IRow rowhang1add8 = sheettr.CreateRow(22 + arrLine.Count + 4);
            ICell guanCell1_1add8 = rowhang1add8.CreateCell(1);
            guanCell1_1add8.CellStyle = getcellstyleYoubian(workbook);
            guanCell1_1add8.SetCellValue("Length from IDU to the nearest branch pipe");
            ICell guanCell2_1add8 = rowhang1add8.CreateCell(2);
            guanCell2_1add8.CellStyle = getcellstyleYoubian(workbook);
            ICell guanCell3_1add8 = rowhang1add8.CreateCell(3);
            guanCell3_1add8.CellStyle = getcellstyleYoubian(workbook);
            ICell guanCell4_1add8 = rowhang1add8.CreateCell(4);
            guanCell4_1add8.CellStyle = getcellstyleYoubian(workbook);
            ICell guanCell5_1add8 = rowhang1add8.CreateCell(5);
            guanCell5_1add8.CellStyle = getcellstyleYoubian(workbook);
            guanCell5_1add8.SetCellValue(SystemCheck_Lowtemp.FIXED_PIPE_LENGTH.getIduToBranchLength());
            ICell guanCell6_1add8 = rowhang1add8.CreateCell(6);
            guanCell6_1add8.CellStyle = getcellstyleYoubian(workbook);
            guanCell6_1add8.SetCellValue("——");
            sheettr.AddMergedRegion(new CellRangeAddress(22 + arrLine.Count + 5, 22 + arrLine.Count + 5, 1, 4));
            IRow rowhang1add9 = sheettr.CreateRow(22 + arrLine.Count + 5);
            ICell guanCell1_1add9 = rowhang1add9.CreateCell(1);
            guanCell1_1add9.CellStyle = getcellstyleYoubian(workbook);
            guanCell1_1add9.SetCellValue("The length of the maximum refrigerant pipe between outdoor unit and hydro box");
            ICell guanCell2_1add9 = rowhang1add9.CreateCell(2);
            guanCell2_1add9.CellStyle = getcellstyleYoubian(workbook);
            ICell guanCell3_1add9 = rowhang1add9.CreateCell(3);
            guanCell3_1add9.CellStyle = getcellstyleYoubian(workbook);
            ICell guanCell4_1add9 = rowhang1add9.CreateCell(4);
            guanCell4_1add9.CellStyle = getcellstyleYoubian(workbook);
            ICell guanCell5_1add9 = rowhang1add9.CreateCell(5);
            guanCell5_1add9.CellStyle = getcellstyleYoubian(workbook);
            guanCell5_1add9.SetCellValue(SystemCheck_Lowtemp.FIXED_PIPE_LENGTH.getOduToHydroLength());
            ICell guanCell6_1add9 = rowhang1add9.CreateCell(6);
            guanCell6_1add9.CellStyle = getcellstyleYoubian(workbook);
            guanCell6_1add9.SetCellValue("——");
            sheettr.AddMergedRegion(new CellRangeAddress(22 + arrLine.Count + 6, 22 + arrLine.Count + 6, 1, 4));
            IRow rowhang2 = sheettr.CreateRow(22 + arrLine.Count + 6);
            ICell guanCell1_2 = rowhang2.CreateCell(1);
            guanCell1_2.CellStyle = getcellstyleYoubian(workbook);
            guanCell1_2.SetCellValue("The length of connection pipe between hydro box and water tank");
            ICell guanCell2_2 = rowhang2.CreateCell(2);
            guanCell2_2.CellStyle = getcellstyleYoubian(workbook);
            ICell guanCell3_2 = rowhang2.CreateCell(3);
            guanCell3_2.CellStyle = getcellstyleYoubian(workbook);
            ICell guanCell4_2 = rowhang2.CreateCell(4);
            guanCell4_2.CellStyle = getcellstyleYoubian(workbook);
            ICell guanCell5_2 = rowhang2.CreateCell(5);
            guanCell5_2.CellStyle = getcellstyleYoubian(workbook);
            guanCell5_2.SetCellValue(SystemCheck_Lowtemp.FIXED_PIPE_LENGTH.getHydroToWaterTankLength());
            ICell guanCell6_2 = rowhang2.CreateCell(6);
            guanCell6_2.CellStyle = getcellstyleYoubian(workbook);
            guanCell6_2.SetCellValue("——");
            // The pipe size table starts at row 31 + n, leaving rows 29 + n and 30 + n blank. The
            // header is on 31 + n and the units on 32 + n, with Number of Elbows merged down both
            // rows, and gas pipe sizes follow from 33 + n.
            sheettr.AddMergedRegion(new CellRangeAddress(31 + arrLine.Count, 32 + arrLine.Count, 3, 3));
            IRow rowhang26 = sheettr.CreateRow(31 + arrLine.Count);
            ICell guanCell1_26 = rowhang26.CreateCell(1);
            guanCell1_26.CellStyle = getcellstyleYoubian(workbook);
            guanCell1_26.SetCellValue("Pipe Size");
            ICell guanCell2_26 = rowhang26.CreateCell(2);
            guanCell2_26.CellStyle = getcellstyleYoubian(workbook);
            guanCell2_26.SetCellValue("Total Length");
            ICell guanCell3_26 = rowhang26.CreateCell(3);
            guanCell3_26.CellStyle = getcellstyleYoubian(workbook);
            guanCell3_26.SetCellValue("Number of Elbows");
            IRow rowhang27 = sheettr.CreateRow(32 + arrLine.Count);
            ICell guanCell1_27 = rowhang27.CreateCell(1);
            guanCell1_27.CellStyle = getcellstyleYoubian(workbook);
            // Size and length units are mm and m for UNIT_INTERNATIONVER, and inch and ft for any
            // other setting.
            if (Init.UNIT == Init.UNIT_INTERNATIONVER)
            {
                guanCell1_27.SetCellValue("mm");
                ICell guanCell2_27 = rowhang27.CreateCell(2);
                guanCell2_27.CellStyle = getcellstyleYoubian(workbook);
                guanCell2_27.SetCellValue("m");
            }
            else
            {
                guanCell1_27.SetCellValue("inch");
                ICell guanCell2_27 = rowhang27.CreateCell(2);
                guanCell2_27.CellStyle = getcellstyleYoubian(workbook);
                guanCell2_27.SetCellValue("ft");
            }
            ICell guanCell3_27 = rowhang27.CreateCell(3);
            guanCell3_27.CellStyle = getcellstyleYoubian(workbook);
            int hang28 = 33 + arrLine.Count;
            // gasPipeDict1 maps each gas pipe size to its total length, read from getPipeDict
            // under the key for the unit system. getPipeDict throws if that key is absent. If UNIT
            // has neither value, the dictionary stays empty and only the header is shown.
            // gasPipeDict2 takes the branch pipe models and counts.
            Dictionary<string, double> gasPipeDict1 = new Dictionary<string, double>();
            Dictionary<string, int> gasPipeDict2 = new Dictionary<string, int>();//分歧管
            gasPipeDict2 = photovoltaicPipeForm.getBranchPipeListcount();
            if (Init.UNIT == Init.UNIT_INTERNATIONVER)
            {
                gasPipeDict1 = photovoltaicPipeForm.getPipeDict()["gas_mm"];
            }
            else if (Init.UNIT == Init.UNIT_BRITISH)
            {
                gasPipeDict1 = photovoltaicPipeForm.getPipeDict()["gas_inch"];
            }
            foreach (var item in gasPipeDict1)
            {
                IRow rowgasPipeDict1 = sheettr.CreateRow(hang28);
                ICell gasPipeDict1Cell1 = rowgasPipeDict1.CreateCell(1);
                gasPipeDict1Cell1.CellStyle = getcellstyleYoubian(workbook);
                gasPipeDict1Cell1.SetCellValue(item.Key);
                ICell gasPipeDict1Cell2 = rowgasPipeDict1.CreateCell(2);
                gasPipeDict1Cell2.CellStyle = getcellstyleYoubian(workbook);
                gasPipeDict1Cell2.SetCellValue(item.Value);
                ICell gasPipeDict1Cell3 = rowgasPipeDict1.CreateCell(3);
                gasPipeDict1Cell3.CellStyle = getcellstyleYoubian(workbook);
                gasPipeDict1Cell3.SetCellValue("");
                hang28++;
            }
            // After the gas rows come one blank row, the 3.3 heading merged over two rows and
            // columns 1 to 5, a Models/Qty header, and one row per branch pipe model. With three
            // gas sizes and n = 3, the sizes fill rows 36 to 38, the heading 40 and 41, the header
            // 42, and the models start at 43.
            hang28 = hang28 + 1;
            sheettr.AddMergedRegion(new CellRangeAddress(hang28, hang28 + 1, 1, 5));
            IRow row3anzidatu = sheettr.CreateRow(hang28);
            ICell anzicelldatu31 = row3anzidatu.CreateCell(1);
            anzicelldatu31.CellStyle = getcellstyleDaziti(workbook);
            anzicelldatu31.SetCellValue("3.3  Branch Header");
            hang28 = hang28 + 2;
            IRow row31add = sheettr.CreateRow(hang28);
            ICell anzicell3add1 = row31add.CreateCell(1);
            anzicell3add1.CellStyle = getcellstyleYoubian(workbook);
            anzicell3add1.SetCellValue("Models");
            ICell anzicell3add2 = row31add.CreateCell(2);
            anzicell3add2.CellStyle = getcellstyleYoubian(workbook);
            anzicell3add2.SetCellValue("Qty");
            hang28++;
            foreach (var item in gasPipeDict2)
            {
                IRow row31add1 = sheettr.CreateRow(hang28);
                ICell anzicell3add11 = row31add1.CreateCell(1);
                anzicell3add11.CellStyle = getcellstyleYoubian(workbook);
                anzicell3add11.SetCellValue(item.Key);
                ICell anzicell3add12 = row31add1.CreateCell(2);
                anzicell3add12.CellStyle = getcellstyleYoubian(workbook);
                anzicell3add12.SetCellValue(item.Value);
                hang28++;
            }
        }
        //设置SPEC样式
        public static void getSpec(IWorkbook workbook, ISheet sheettr)
        {
            sheettr.PrintSetup.PaperSize = 9;//A4纸
            // Writes the refrigerant charge and electrical tables. The extra refrigerant weight is
            // shown in pounds, followed by main outdoor, outdoor and indoor electrical rows, one
            // per model. These rows are placed with the running counter add3tmp. Columns 1 to 5
            // are 20 characters wide.
            sheettr.AddMergedRegion(new CellRangeAddress(4, 5, 1, 5));
            sheettr.SetColumnWidth(1, 10 * 512);
            sheettr.SetColumnWidth(2, 10 * 512);
            sheettr.SetColumnWidth(3, 10 * 512);
            sheettr.SetColumnWidth(4, 10 * 512);
            sheettr.SetColumnWidth(5, 10 * 512);
            sheettr.AddMergedRegion(new CellRangeAddress(0, 0, 0, 7));
            IRow titlerow = sheettr.CreateRow(0);//背景颜色
            titlerow.CreateCell(0).CellStyle.FillPattern = FillPattern.Squares;
            titlerow.CreateCell(0).CellStyle.FillForegroundColor = titlerow.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.Yellow.Index;
            titlerow.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.White.Index;
            titlerow.CreateCell(0).CellStyle.FillForegroundColor = HSSFColor.White.Index;
            titlerow.Height = 20 * 20;
            ICell head = titlerow.CreateCell(0);
            head.CellStyle = getcellstylehead(workbook);
            head.SetCellValue("SPEC");
            byte[] bytes = File.ReadAllBytes(Application.StartupPath + "\\jalsato.jpg");
            int pictureIdx = workbook.AddPicture(bytes, PictureType.JPEG);
            HSSFPatriarch patriarch = (HSSFPatriarch)sheettr.CreateDrawingPatriarch();
            HSSFClientAnchor anchor = new
            HSSFClientAnchor(0, 0, 1023, 0, 0, 1, 0, 2);
            HSSFPicture pict = (HSSFPicture)patriarch.CreatePicture(anchor, pictureIdx);
            PhotovoltaicPipeForm photovoltaicPipeForm = VRF.getPipeline();
            Dictionary<string, int> outModelDict = photovoltaicPipeForm.getAllOutdoorModelToTypeDict();
            IRow rowYanwu = sheettr.CreateRow(2);
            ICell yanwuCell = rowYanwu.CreateCell(0);
            yanwuCell.CellStyle = getcellstyleKuang(workbook);
            yanwuCell.SetCellValue("Change for");
            ICell yanwuqkCell = rowYanwu.CreateCell(1);
            yanwuqkCell.CellStyle = getcellstyleKuang(workbook);
            yanwuqkCell.SetCellValue("Life");
            IRow rowpart = sheettr.CreateRow(4);
            ICell cellpart = rowpart.CreateCell(1);
            cellpart.CellStyle = getcellstyleDaziti(workbook);
            cellpart.SetCellValue("3.4     Additional refrigerant required");
            IRow row_parts34 = sheettr.CreateRow(6);
            ICell cell_parts34 = row_parts34.CreateCell(1);
            cell_parts34.CellStyle = getcellstyleYoubian(workbook);
            cell_parts34.SetCellValue("Refrigerant");
            ICell cell34_1 = row_parts34.CreateCell(2);
            cell34_1.CellStyle = getcellstyleYoubian(workbook);
            cell34_1.SetCellValue("Net Weight(lb)");
            IRow row34 = sheettr.CreateRow((7));
            ICell cell34 = row34.CreateCell(1);
            cell34.CellStyle = getcellstyleYoubian(workbook);
            cell34.SetCellValue("R410A");
            ICell cell34_2 = row34.CreateCell(2);
            cell34_2.CellStyle = getcellstyleYoubian(workbook);
            // The supplement from getTotalCoolantSupplement is converted to pounds and rounded to
            // three decimals. UNIT_INTERNATIONVER multiplies by 2.2046, so 10 becomes 22.046, and
            // UNIT_BRITISH multiplies by 0.0625, which is 1/16, so 40 becomes 2.5. Any other unit
            // leaves the cell empty. The value passes through ToString and double.Parse, so it
            // must format as a number in the current culture.
            if (Init.UNIT == Init.UNIT_INTERNATIONVER)
            {
                double result = double.Parse(photovoltaicPipeForm.getTotalCoolantSupplement().ToString()) * 2.2046;
                cell34_2.SetCellValue(Math.Round(result, 3).ToString());
            }
            else if (Init.UNIT == Init.UNIT_BRITISH)
            {
                double result = double.Parse(photovoltaicPipeForm.getTotalCoolantSupplement().ToString()) * 0.0625;
                cell34_2.SetCellValue(Math.Round(result, 3).ToString());
            }
            // The 3.5 heading is merged over rows 9 and 10 and columns 1 to 5, leaving row 8 blank
            // below the refrigerant value.
            sheettr.AddMergedRegion(new CellRangeAddress(9, 10, 1, 5));
            IRow Rows35 = sheettr.CreateRow(9);
            ICell Cell35 = Rows35.CreateCell(1);
            Cell35.CellStyle = getcellstyleDaziti(workbook);
            Cell35.SetCellValue("3.5  Electric System Config");
            // The ODU Main label goes on row 11 and its header on row 13, leaving row 12 blank.
            IRow row_parts35 = sheettr.CreateRow(11 + 0);
            ICell cell_parts35 = row_parts35.CreateCell(1);
            cell_parts35.CellStyle = getcellstyleWubian(workbook);
            cell_parts35.SetCellValue("ODU Main");
            // add3tmp is the next free row. The header is on row 13, so the first model goes on
            // row 14.
            int add3tmp = 13 + 1;
            IRow hang31 = sheettr.CreateRow(13);
            ICell cell310 = hang31.CreateCell(1);
            cell310.CellStyle = getcellstyleYoubian(workbook);
            cell310.SetCellValue("ID");
            ICell cell311 = hang31.CreateCell(2);
            cell311.CellStyle = getcellstyleYoubian(workbook);
            cell311.SetCellValue("ODU Model");
            ICell cell312 = hang31.CreateCell(3);
            cell312.CellStyle = getcellstyleYoubian(workbook);
            cell312.SetCellValue("Circuit Breaker(A)");
            ICell cell313 = hang31.CreateCell(4);
            cell313.CellStyle = getcellstyleYoubian(workbook);
            cell313.SetCellValue("MCA(A)");
            ICell cell314 = hang31.CreateCell(5);
            cell314.CellStyle = getcellstyleYoubian(workbook);
            cell314.SetCellValue("MOP(A)");
            // The ID column takes the dictionary value, which is the same value the Proposal sheet
            // writes as the quantity. Breaker, MCA and MOP are copied as text from fields of the
            // model's first database row.
            foreach (var item in outModelDict)
            {
                DataSet ds = database.getAccessinordoor(4, item.Key);
                IRow hang31add = sheettr.CreateRow(add3tmp);
                ICell cell31add0 = hang31add.CreateCell(1);
                cell31add0.CellStyle = getcellstyleYoubian(workbook);
                cell31add0.SetCellValue(item.Value);
                ICell cell31add1 = hang31add.CreateCell(2);
                cell31add1.CellStyle = getcellstyleYoubian(workbook);
                cell31add1.SetCellValue(item.Key);
                ICell cell31add2 = hang31add.CreateCell(3);
                cell31add2.CellStyle = getcellstyleYoubian(workbook);
                cell31add2.SetCellValue(ds.Tables[0].Rows[0]["保险丝容量"].ToString());
                ICell cell31add3 = hang31add.CreateCell(4);
                cell31add3.CellStyle = getcellstyleYoubian(workbook);
                cell31add3.SetCellValue(ds.Tables[0].Rows[0]["最小电路容量"].ToString());
                ICell cell31add4 = hang31add.CreateCell(5);
                cell31add4.CellStyle = getcellstyleYoubian(workbook);
                cell31add4.SetCellValue(ds.Tables[0].Rows[0]["最大过电流保护"].ToString());
                add3tmp++;
            }
            // The next section has a blank row, the Outdoor Unit label, another blank row, and
            // then a header whose ODU Model cell merges columns 1 and 2. Each data row merges the
            // same two columns and creates column 2 only for its border.
            add3tmp = add3tmp + 1;
            sheettr.AddMergedRegion(new CellRangeAddress(add3tmp, add3tmp, 1, 5));
            IRow rowadd3out = sheettr.CreateRow(add3tmp);
            ICell celladdou1 = rowadd3out.CreateCell(1);
            celladdou1.CellStyle = getcellstyleWubian(workbook);
            celladdou1.SetCellValue("Outdoor Unit");
            add3tmp = add3tmp + 2;
            sheettr.AddMergedRegion(new CellRangeAddress(add3tmp, add3tmp, 1, 2));
            IRow row32add2 = sheettr.CreateRow(add3tmp);
            ICell cellhang32add21 = row32add2.CreateCell(1);
            cellhang32add21.CellStyle = getcellstyleYoubian(workbook);
            cellhang32add21.SetCellValue("ODU Model");
            ICell celladd232 = row32add2.CreateCell(2);
            celladd232.CellStyle = getcellstyleYoubian(workbook);
            ICell cellhang32add23 = row32add2.CreateCell(3);
            cellhang32add23.CellStyle = getcellstyleYoubian(workbook);
            cellhang32add23.SetCellValue("Circuit Breaker(A)");
            ICell cellhang32add24 = row32add2.CreateCell(4);
            cellhang32add24.CellStyle = getcellstyleYoubian(workbook);
            cellhang32add24.SetCellValue("MCA(A)");
            ICell cellhang32add25 = row32add2.CreateCell(5);
            cellhang32add25.CellStyle = getcellstyleYoubian(workbook);
            cellhang32add25.SetCellValue("MOP(A)");
            add3tmp = add3tmp + 1;
            foreach (var item in outModelDict)
            {
                DataSet ds = database.getAccessinordoor(4, item.Key);
                sheettr.AddMergedRegion(new CellRangeAddress(add3tmp, add3tmp, 1, 2));
                IRow tmpadd232 = sheettr.CreateRow(add3tmp);
                ICell cell32add231 = tmpadd232.CreateCell(1);
                cell32add231.CellStyle = getcellstyleYoubian(workbook);
                cell32add231.SetCellValue(item.Key);
                ICell cell32add241 = tmpadd232.CreateCell(2);
                cell32add241.CellStyle = getcellstyleYoubian(workbook);
                ICell cell32add251 = tmpadd232.CreateCell(3);
                cell32add251.CellStyle = getcellstyleYoubian(workbook);
                cell32add251.SetCellValue(ds.Tables[0].Rows[0]["保险丝容量"].ToString());
                ICell cell32add261 = tmpadd232.CreateCell(4);
                cell32add261.CellStyle = getcellstyleYoubian(workbook);
                cell32add261.SetCellValue(ds.Tables[0].Rows[0]["最小电路容量"].ToString());
                ICell cell32add271 = tmpadd232.CreateCell(5);
                cell32add271.CellStyle = getcellstyleYoubian(workbook);
                cell32add271.SetCellValue(ds.Tables[0].Rows[0]["最大过电流保护"].ToString());
                add3tmp++;
            }
            // IDU Electric uses the same spacing: a blank row, the label merged across columns 1
            // to 5, a blank row and the header.
            add3tmp = add3tmp + 1;
            sheettr.AddMergedRegion(new CellRangeAddress(add3tmp, add3tmp, 1, 5));
            IRow rowadd32in = sheettr.CreateRow(add3tmp);
            ICell celladdin1 = rowadd32in.CreateCell(1);
            celladdin1.CellStyle = getcellstyleWubian(workbook);
            celladdin1.SetCellValue("IDU Electric");
            add3tmp = add3tmp + 2;
            IRow row32add3 = sheettr.CreateRow(add3tmp);
            ICell cellhang32add31 = row32add3.CreateCell(1);
            cellhang32add31.CellStyle = getcellstyleYoubian(workbook);
            cellhang32add31.SetCellValue("ID");
            ICell celladd233 = row32add3.CreateCell(2);
            celladd233.CellStyle = getcellstyleYoubian(workbook);
            celladd233.SetCellValue("IDU Model");
            ICell cellhang32add33 = row32add3.CreateCell(3);
            cellhang32add33.CellStyle = getcellstyleYoubian(workbook);
            cellhang32add33.SetCellValue("Circuit Breaker(A)");
            ICell cellhang32add34 = row32add3.CreateCell(4);
            cellhang32add34.CellStyle = getcellstyleYoubian(workbook);
            cellhang32add34.SetCellValue("MCA(A)");
            ICell cellhang32add35 = row32add3.CreateCell(5);
            cellhang32add35.CellStyle = getcellstyleYoubian(workbook);
            cellhang32add35.SetCellValue("MOP(A)");
            add3tmp = add3tmp + 1;
            // Indoor models come last, one row each, with the model's count in the ID column and
            // current fields from the indoor database row.
            Dictionary<string, int> indoorModelDict = photovoltaicPipeForm.getAllIndoorModelToTypeDict();
            foreach (var item in indoorModelDict)
            {
                DataSet ds = database.getAccessinordoor(3, item.Key);
                IRow row32add31 = sheettr.CreateRow(add3tmp);
                ICell cell32add31 = row32add31.CreateCell(1);
                cell32add31.CellStyle = getcellstyleYoubian(workbook);
                cell32add31.SetCellValue(item.Value);
                ICell celladd32 = row32add31.CreateCell(2);
                celladd32.CellStyle = getcellstyleYoubian(workbook);
                celladd32.SetCellValue(item.Key);
                ICell cell32add33 = row32add31.CreateCell(3);
                cell32add33.CellStyle = getcellstyleYoubian(workbook);
                cell32add33.SetCellValue(ds.Tables[0].Rows[0]["熔断电流"].ToString());
                ICell cell32add34 = row32add31.CreateCell(4);
                cell32add34.CellStyle = getcellstyleYoubian(workbook);
                cell32add34.SetCellValue(ds.Tables[0].Rows[0]["最小电流"].ToString());
                ICell cell32add35 = row32add31.CreateCell(5);
                cell32add35.CellStyle = getcellstyleYoubian(workbook);
                cell32add35.SetCellValue(ds.Tables[0].Rows[0]["熔断电流"].ToString());
                add3tmp++;
            }
        }
        /// <summary>
        /// Builds a material list with model, quantity and type columns for indoor models, outdoor
        /// models and branch pipes, read from mainHome.getPipeline. The title is on row 0, merged
        /// over columns 0 to 2, and the header is on row 1. Data rows start at row 2 and follow one
        /// another across all three groups.
        /// </summary>
        public static void getlist(IWorkbook workbook, ISheet sheet) {
            sheet.AddMergedRegion(new CellRangeAddress(0, 0, 0, 2));
            sheet.SetColumnWidth(0, 20 * 384);
            sheet.SetColumnWidth(2, 20 * 384);
            IRow titlerow = sheet.CreateRow(0);//
            titlerow.Height = 20 * 20;
            ICell head = titlerow.CreateCell(0);
            titlerow.CreateCell(0).CellStyle.Alignment = HorizontalAlignment.Center;
            IFont f = workbook.CreateFont();
            f.FontHeightInPoints = 20;
            f.FontName = "微软雅黑";
            head.CellStyle = getcellstylehead(workbook);
            head.SetCellValue("List of materials");
            IRow row3 = sheet.CreateRow(1);
            ICell cell3 = row3.CreateCell(0);
            // Each of these cells gets its own new style from Getcellstyle with 默认: double blue
            // borders, centred wrapped text and a plain font.
            cell3.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
            cell3.SetCellValue("Model");
            ICell cell4 = row3.CreateCell(1);
            cell4.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
            cell4.SetCellValue("Quantity");
            ICell cell5 = row3.CreateCell(2);
            cell5.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
            cell5.SetCellValue("Mode");
            // datasum is the number of data rows already written. The row index is datasum + 2
            // because rows 0 and 1 hold the title and header.
            int datasum = 0;
            LowTempPipeForm form = mainHome.getPipeline();
            Dictionary<string, int> pipeListDictIndoor = form.getBranchPipeListcount();
            Dictionary<string, int> indoorModelDict = form.getAllIndoorModelToTypeDict();
            Dictionary<string, int> outModelDict = form.getAllOutdoorModelToTypeDict();
            foreach (KeyValuePair<string, int> item in indoorModelDict)
            {
                IRow row4 = sheet.CreateRow((datasum + 2));
                row4.Height = 20 * 20;
                ICell cell6 = row4.CreateCell(0);
                cell6.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                cell6.SetCellValue(item.Key);
                ICell cell7 = row4.CreateCell(1);
                cell7.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                cell7.SetCellValue(item.Value.ToString());
                ICell cell8 = row4.CreateCell(2);
                cell8.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                // The type column depends on Init.selectlangle. "English" or "Chinese" picks a
                // different database field for indoor units, and any other value leaves the cell
                // without a value. The (string) cast throws InvalidCastException if the field is
                // DBNull.
                switch (Init.selectlangle)
                {
                    case "English":
                        cell8.SetCellValue((string)fennoVex.IndoorUnit.db.getAccess(3, item.Key).Tables[0].Rows[0]["内机类型英语"]);
                        break;
                    case "Chinese":
                        cell8.SetCellValue((string)fennoVex.IndoorUnit.db.getAccess(3, item.Key).Tables[0].Rows[0]["内机类型"]);
                        break;
                }
                datasum = datasum + 1;
            }
            foreach (KeyValuePair<string, int> item in outModelDict)
            {
                IRow row4 = sheet.CreateRow((datasum + 2));
                row4.Height = 20 * 20;
                ICell cell6 = row4.CreateCell(0);
                cell6.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                cell6.SetCellValue(item.Key);
                ICell cell7 = row4.CreateCell(1);
                cell7.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                cell7.SetCellValue(item.Value.ToString());
                ICell cell8 = row4.CreateCell(2);
                cell8.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                switch (Init.selectlangle)
                {
                    // For outdoor units, English always writes the fixed text Low-temp, while
                    // Chinese reads the outdoor type field from the database.
                    case "English":
                        cell8.SetCellValue("Low-temp");
                        break;
                    case "Chinese":
                        cell8.SetCellValue((string)fennoVex.ADO.database.getAccessinordoor(4, item.Key).Tables[0].Rows[0]["外机类型"]);
                        break;
                }
                datasum = datasum + 1;
            }
            // Branch pipes are listed with their counts and the fixed type "Branch pipe", whatever
            // the language setting.
            foreach (KeyValuePair<string, int> item in pipeListDictIndoor)
            {
                IRow row4 = sheet.CreateRow((datasum + 2));
                row4.Height = 20 * 20;
                ICell cell6 = row4.CreateCell(0);
                cell6.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                cell6.SetCellValue(item.Key.ToString());
                ICell cell7 = row4.CreateCell(1);
                cell7.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                cell7.SetCellValue(item.Value.ToString());
                ICell cell8 = row4.CreateCell(2);
                cell8.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                cell8.SetCellValue("Branch pipe");
                datasum = datasum + 1;
            }
        }
        /// <summary>
        /// Writes a 15-column indoor parameter table from mainHome.getPipeline, with one row per
        /// unit rather than per model: a model with a value of 3 produces three identical rows. The
        /// database row is fetched once per model and reused for each copy.
        /// </summary>
        public static void getinparam(IWorkbook workbook, ISheet sheet)
        {
            LowTempPipeForm form = mainHome.getPipeline();
            Dictionary<string, int> indoorModelDict = form.getAllIndoorModelToTypeDict();
            // The title is merged across columns 0 to 14, matching the fifteen header columns on
            // row 1.
            sheet.AddMergedRegion(new CellRangeAddress(0, 0, 0, 14));
            IRow in0row = sheet.CreateRow(0);//
            // 设置列的宽度
            sheet.SetColumnWidth(0, 20 * 384);
            // Columns 0, 5, 6, 8 and 10 are 30 characters wide (20 * 384 / 256), and column 9 is
            // 50 characters (20 * 640). The other columns keep the default width.
            sheet.SetColumnWidth(5, 20 * 384);
            sheet.SetColumnWidth(6, 20 * 384);
            sheet.SetColumnWidth(8, 20 * 384);
            sheet.SetColumnWidth(9, 20 * 640);
            sheet.SetColumnWidth(10, 20 * 384);
            in0row.Height = 20 * 20;
            ICell in0cell = in0row.CreateCell(0);
            in0row.CreateCell(0).CellStyle.Alignment = HorizontalAlignment.Center;
            IFont f = workbook.CreateFont();
            f.FontHeightInPoints = 20;
            f.FontName = "微软雅黑";
            in0cell.CellStyle = getcellstylehead(workbook);
            in0cell.SetCellValue("Indoor parameters");
            IRow in1row = sheet.CreateRow(1);
            ICell in1cell1 = in1row.CreateCell(0);
            in1cell1.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
            in1cell1.SetCellValue("Indoor Model");
            ICell in1cell2 = in1row.CreateCell(1);
            in1cell2.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
            in1cell2.SetCellValue("Cooling Capacity Imperial unit(btu/h)");
            ICell in1cell3 = in1row.CreateCell(2);
            in1cell3.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
            in1cell3.SetCellValue("Cooling Capacity Metric unit(KW)");
            ICell in1cell4 = in1row.CreateCell(3);
            in1cell4.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
            in1cell4.SetCellValue("Heating Capacity Imperial unit(btu/h)");
            ICell in1cell5 = in1row.CreateCell(4);
            in1cell5.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
            in1cell5.SetCellValue("Heating Capacity Metric unit(KW)");
            ICell in1cell6 = in1row.CreateCell(5);
            in1cell6.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
            in1cell6.SetCellValue("Air Volume Imperial unit(cfm)");
            ICell in1cell7 = in1row.CreateCell(6);
            in1cell7.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
            in1cell7.SetCellValue("Air Volume Metric unit(mm)");
            ICell in1cell8 = in1row.CreateCell(7);
            in1cell8.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
            in1cell8.SetCellValue("Static pressure(Pa)");
            ICell in1cell9 = in1row.CreateCell(8);
            in1cell9.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
            in1cell9.SetCellValue("Sound pressure level(dB(A))");
            ICell in1cell10 = in1row.CreateCell(9);
            in1cell10.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
            in1cell10.SetCellValue("Shape of Imperial unit System(in)");
            ICell in1cell11 = in1row.CreateCell(10);
            in1cell11.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
            in1cell11.SetCellValue("Shape of Metric unit System(mm)");
            ICell in1cell12 = in1row.CreateCell(11);
            in1cell12.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
            in1cell12.SetCellValue("Power(V)");
            ICell in1cell13 = in1row.CreateCell(12);
            in1cell13.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
            in1cell13.SetCellValue("Minimum current(A)");
            ICell in1cell14 = in1row.CreateCell(13);
            in1cell14.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
            in1cell14.SetCellValue("Fusing current(A)");
            ICell in1cell15 = in1row.CreateCell(14);
            in1cell15.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
            in1cell15.SetCellValue("Static pressure(Pa)");
            // in2i counts every unit row written so far across all models, so data starts at row 2
            // and continues without gaps from one model to the next.
            int in2i = 0;
            foreach (KeyValuePair<string, int> item in indoorModelDict)
            {
                DataSet ds = fennoVex.ADO.database.getAccessinordoor(3, item.Key);
                for (int j = 0; j < item.Value; j++)
                {
                    IRow in3row = sheet.CreateRow((in2i + 2));//
                    in2i++;
                    in3row.Height = 20 * 20;
                    ICell in3cell1 = in3row.CreateCell(0);
                    in3cell1.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                    in3cell1.SetCellValue(item.Key);
                    ICell in3cell2 = in3row.CreateCell(1);
                    in3cell2.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                    // Two kinds of reads are mixed. ToString turns DBNull into an empty string,
                    // while the (string) casts used for most other fields throw
                    // InvalidCastException on DBNull or on any non-string column type, which stops
                    // the sheet.
                    in3cell2.SetCellValue(ds.Tables[0].Rows[0]["制冷量英制"].ToString());
                    ICell in3cell3 = in3row.CreateCell(2);
                    in3cell3.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                    in3cell3.SetCellValue(ds.Tables[0].Rows[0]["制冷量国际制"].ToString());
                    ICell in3cell4 = in3row.CreateCell(3);
                    in3cell4.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                    in3cell4.SetCellValue(ds.Tables[0].Rows[0]["制热量英制"].ToString());
                    ICell in3cell5 = in3row.CreateCell(4);
                    in3cell5.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                    in3cell5.SetCellValue(ds.Tables[0].Rows[0]["制热量国际制"].ToString());
                    ICell in3cell6 = in3row.CreateCell(5);
                    in3cell6.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                    in3cell6.SetCellValue((string)ds.Tables[0].Rows[0]["风量英制"]);
                    ICell in3cell7 = in3row.CreateCell(6);
                    in3cell7.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                    in3cell7.SetCellValue((string)ds.Tables[0].Rows[0]["风量国际制"]);
                    ICell in3cell8 = in3row.CreateCell(7);
                    in3cell8.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                    in3cell8.SetCellValue((string)ds.Tables[0].Rows[0]["静压"]);
                    ICell in3cell9 = in3row.CreateCell(8);
                    in3cell9.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                    in3cell9.SetCellValue((string)ds.Tables[0].Rows[0]["噪音级"]);
                    ICell in3cell10 = in3row.CreateCell(9);
                    in3cell10.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                    in3cell10.SetCellValue((string)ds.Tables[0].Rows[0]["外形英制"]);
                    ICell in3cell11 = in3row.CreateCell(10);
                    in3cell11.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                    in3cell11.SetCellValue((string)ds.Tables[0].Rows[0]["外形国际制"]);
                    ICell in3cell12 = in3row.CreateCell(11);
                    in3cell12.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                    in3cell12.SetCellValue((string)ds.Tables[0].Rows[0]["电源"]);
                    ICell in3cell13 = in3row.CreateCell(12);
                    in3cell13.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                    in3cell13.SetCellValue((string)ds.Tables[0].Rows[0]["最小电流"]);
                    ICell in3cell14 = in3row.CreateCell(13);
                    in3cell14.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                    in3cell14.SetCellValue((string)ds.Tables[0].Rows[0]["熔断电流"]);
                    ICell in3cell15 = in3row.CreateCell(14);
                    in3cell15.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                    // The last column holds the fixed text "Static pressure" in every row.
                    in3cell15.SetCellValue("Static pressure");
                }
            }
        }
        /// <summary>
        /// Writes an 8-column outdoor parameter table from mainHome.getPipeline, with one row per
        /// outdoor unit and the same row counting as getinparam. Capacities are copied unchanged
        /// here, not divided by 1000 as on the ODU SPEC sheet.
        /// </summary>
        public static void getoutparam(IWorkbook workbook, ISheet sheetout)
        {
            LowTempPipeForm form = mainHome.getPipeline();
            Dictionary<string, int> outModelDict = form.getAllOutdoorModelToTypeDict();
            sheetout.AddMergedRegion(new CellRangeAddress(0, 0, 0, 7));
            IRow out0row = sheetout.CreateRow(0);
            // 设置列的宽度
            sheetout.SetColumnWidth(0, 20 * 384);
            // Columns 0, 5 and 6 are 30 characters wide; the others keep the default width.
            sheetout.SetColumnWidth(5, 20 * 384);
            sheetout.SetColumnWidth(6, 20 * 384);
            out0row.Height = 20 * 20;
            ICell out0cell = out0row.CreateCell(0);
            out0cell.CellStyle = getcellstylehead(workbook);
            out0cell.SetCellValue("Outdoor parameters");
            IRow out1row = sheetout.CreateRow(1);
            ICell out1cell1 = out1row.CreateCell(0);
            out1cell1.SetCellValue("Outdoor Model");
            out1cell1.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
            ICell out1cell2 = out1row.CreateCell(1);
            out1cell2.SetCellValue("Nominal Cooling capacitybtu/h)");
            out1cell2.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
            ICell out1cell3 = out1row.CreateCell(2);
            out1cell3.SetCellValue("Rated Cooling capacity(btu/h)");
            out1cell3.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
            ICell out1cell4 = out1row.CreateCell(3);
            out1cell4.SetCellValue("Power input of cooling(KW)");
            out1cell4.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
            ICell out1cell5 = out1row.CreateCell(4);
            out1cell5.SetCellValue("Nominal heating capacity(btu/h)");
            out1cell5.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
            ICell out1cell6 = out1row.CreateCell(5);
            out1cell6.SetCellValue("Rated heating capacity(btu/h)");
            out1cell6.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
            ICell out1cell7 = out1row.CreateCell(6);
            out1cell7.SetCellValue("Power input of heating(KW)");
            out1cell7.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
            ICell out1cell8 = out1row.CreateCell(7);
            out1cell8.SetCellValue("Air mass flow of Imperial unit System(cfm)");
            out1cell8.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
            // out2i counts every unit row written, so the first data row is row 2.
            int out2i = 0;
            foreach (KeyValuePair<string, int> item in outModelDict)
            {
                DataSet ds = fennoVex.ADO.database.getAccessinordoor(4, item.Key);
                for (int j = 0; j < item.Value; j++)
                {
                    IRow out3row = sheetout.CreateRow((out2i + 2));//
                    out2i = out2i + 1;
                    out3row.Height = 20 * 20;
                    ICell out3cell1 = out3row.CreateCell(0);
                    out3cell1.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                    out3cell1.SetCellValue(item.Key);
                    ICell out3cell2 = out3row.CreateCell(1);
                    out3cell2.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                    // As in getinparam, the (string) casts need text columns, while the rated
                    // capacities and air flow go through ToString and accept any stored type.
                    out3cell2.SetCellValue((string)ds.Tables[0].Rows[0]["标称制冷量"]);
                    ICell out3cell3 = out3row.CreateCell(2);
                    out3cell3.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                    out3cell3.SetCellValue(ds.Tables[0].Rows[0]["额定制冷量"].ToString());
                    ICell out3cell4 = out3row.CreateCell(3);
                    out3cell4.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                    out3cell4.SetCellValue((string)ds.Tables[0].Rows[0]["制冷功率输入"]);
                    ICell out3cell5 = out3row.CreateCell(4);
                    out3cell5.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                    out3cell5.SetCellValue((string)ds.Tables[0].Rows[0]["标称制热量"]);
                    ICell out3cell6 = out3row.CreateCell(5);
                    out3cell6.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                    out3cell6.SetCellValue(ds.Tables[0].Rows[0]["额定制热量"].ToString());
                    ICell out3cell7 = out3row.CreateCell(6);
                    out3cell7.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                    out3cell7.SetCellValue((string)ds.Tables[0].Rows[0]["制热功率输入"]);
                    ICell out3cell8 = out3row.CreateCell(7);
                    out3cell8.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                    out3cell8.SetCellValue(ds.Tables[0].Rows[0]["空气流量英制"].ToString());
                }
            }
        }
        /// <summary>
        /// Writes a two-column table of gas pipe sizes and lengths from getPipeDict. The header
        /// labels and the dictionary key are both chosen from Init.UNIT. For a value other than the
        /// two handled, both header cells stay empty and no rows are written.
        /// </summary>
        public static void getqiguan(IWorkbook workbook, ISheet sheet)
        {
            sheet.AddMergedRegion(new CellRangeAddress(0, 0, 0, 1));
            // 设置列的宽度
            sheet.SetColumnWidth(0, 20 * 384);
            sheet.SetColumnWidth(1, 20 * 384);
            IRow titlerow = sheet.CreateRow(0);//
            titlerow.Height = 20 * 20;
            ICell head = titlerow.CreateCell(0);
            titlerow.CreateCell(0).CellStyle.Alignment = HorizontalAlignment.Center;
            IFont f = workbook.CreateFont();
            f.FontHeightInPoints = 20;
            f.FontName = "微软雅黑";
            head.CellStyle = getcellstylehead(workbook);
            head.SetCellValue("Gas pipe parameters");
            IRow row3 = sheet.CreateRow(1);
            ICell cell3 = row3.CreateCell(0);
            cell3.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
            ICell cell4 = row3.CreateCell(1);
            cell4.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
            int datasum = 0;
            LowTempPipeForm form1 = mainHome.getPipeline();
            Dictionary<string, double> pipeGasDict = new Dictionary<string, double>();
            if (Init.UNIT == Init.UNIT_INTERNATIONVER)
            {
                pipeGasDict = form1.getPipeDict()["gas_mm"];
                cell3.SetCellValue("管径(mm)");
                cell4.SetCellValue("管长(m)");
            }
            else if (Init.UNIT == Init.UNIT_BRITISH)
            {
                pipeGasDict = form1.getPipeDict()["gas_inch"];
                cell3.SetCellValue("Diameter(inch)");
                cell4.SetCellValue("Length(feet)");
            }
            foreach (KeyValuePair<string, double> item in pipeGasDict)
            {
                IRow row4 = sheet.CreateRow((datasum + 2));
                row4.Height = 20 * 20;
                ICell cell5 = row4.CreateCell(0);
                cell5.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                cell5.SetCellValue(item.Key);
                ICell cell6 = row4.CreateCell(1);
                cell6.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                // Lengths are written through ToString, so they are text cells in the current
                // culture's number format.
                cell6.SetCellValue(item.Value.ToString());
                datasum = datasum + 1;
            }
        }
        /// <summary>
        /// Uses the same layout as getqiguan but reads the liquid pipe entries. The local variable
        /// keeps the name pipeGasDict even though it holds liquid data here.
        /// </summary>
        public static void getyeguan(IWorkbook workbook, ISheet sheet)
        {
            sheet.AddMergedRegion(new CellRangeAddress(0, 0, 0, 1));
            // 设置列的宽度
            sheet.SetColumnWidth(0, 20 * 384);
            sheet.SetColumnWidth(1, 20 * 384);
            IRow titlerow = sheet.CreateRow(0);//
            titlerow.Height = 20 * 20;
            ICell head = titlerow.CreateCell(0);
            titlerow.CreateCell(0).CellStyle.Alignment = HorizontalAlignment.Center;
            IFont f = workbook.CreateFont();
            f.FontHeightInPoints = 20;
            f.FontName = "微软雅黑";
            head.CellStyle = getcellstylehead(workbook);
            head.SetCellValue("Liquid pipe parameters");
            IRow row3 = sheet.CreateRow(1);
            ICell cell3 = row3.CreateCell(0);
            cell3.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
            ICell cell4 = row3.CreateCell(1);
            cell4.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
            int datasum = 0;
            LowTempPipeForm form1 = mainHome.getPipeline();
            Dictionary<string, double> pipeGasDict = new Dictionary<string, double>();
            if (Init.UNIT == Init.UNIT_INTERNATIONVER)
            {
                pipeGasDict = form1.getPipeDict()["liquid_mm"];
                cell3.SetCellValue("管径(mm)");
                cell4.SetCellValue("管长(m)");
            }
            else if (Init.UNIT == Init.UNIT_BRITISH)
            {
                pipeGasDict = form1.getPipeDict()["liquid_inch"];
                cell3.SetCellValue("Diameter(inch)");
                cell4.SetCellValue("Length(feet)");
            }
            foreach (KeyValuePair<string, double> item in pipeGasDict)
            {
                IRow row4 = sheet.CreateRow((datasum + 2));
                row4.Height = 20 * 20;
                ICell cell5 = row4.CreateCell(0);
                cell5.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                cell5.SetCellValue(item.Key);
                ICell cell6 = row4.CreateCell(1);
                cell6.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                cell6.SetCellValue(item.Value.ToString());
                datasum = datasum + 1;
            }
        }
        /// <summary>
        /// Stacks the pipe diagram images pipe0.jpg, pipe1.jpg and so on from path1 down the sheet.
        /// The number of files tried is the size of VRFAddOutdoorUnit.dsoutarray, or
        /// VRFIndoorUnit.System_Count when that array is empty. A missing file ends the method at
        /// once, so files after a gap in the numbering are never placed.
        /// </summary>
        public static void getpipepicture(IWorkbook workbook, ISheet sheetpipe, string path1)
        {
            sheetpipe.AddMergedRegion(new CellRangeAddress(0, 0, 0, 12));
            IRow row1 = sheetpipe.CreateRow(0);//
            row1.Height = 20 * 20;
            ICell cell = row1.CreateCell(0);
            row1.CreateCell(0).CellStyle.Alignment = HorizontalAlignment.Center;
            IFont f = workbook.CreateFont();
            f.FontHeightInPoints = 20;
            f.FontName = "微软雅黑";
            cell.CellStyle = getcellstylehead(workbook);
            cell.SetCellValue("Pipe arrangement diagram");
            int count = VRFAddOutdoorUnit.dsoutarray.Count;
            if (count == 0)
            {
                count = VRFIndoorUnit.System_Count;
            }
            int tempi = 1;
            int templ = 0;
            for (int i = 0; i < count; i++)
            {
                string picture1 = "pipe" + i + ".jpg";
                if (!File.Exists(path1 + "\\" + picture1))
                {
                    return;
                }
                // The image is opened only to read its pixel size. FileMode.Open throws if the
                // file is gone by now, and Image.FromStream throws if the bytes are not a readable
                // image.
                int pictureWidth = 0;
                int pictureHeight = 0;
                using (FileStream fs = new FileStream(path1 + "\\" + picture1, FileMode.Open))
                {
                    Image img = Image.FromStream(fs, true);
                    pictureWidth = img.Width;
                    pictureHeight = img.Height;
                }
                // templ is the anchor's end row and is set from the first image alone: its height
                // divided by 18 with integer division. A 900-pixel-tall first image therefore
                // spans row 1 to row 50.
                if (templ == 0)
                {
                    templ = pictureHeight / 18;
                }
                byte[] bytes = File.ReadAllBytes(path1 + "\\" + picture1);
                int pictureIdx = workbook.AddPicture(bytes, PictureType.JPEG);
                HSSFPatriarch patriarch = (HSSFPatriarch)sheetpipe.CreateDrawingPatriarch(); //这是创建一个画板
                // The anchor runs from column 0 to the right edge (dx2 = 1023) of column width /
                // 80 + 2, so a 1600-pixel-wide image reaches column 22. Rows run from tempi to
                // templ.
                HSSFClientAnchor anchor = new HSSFClientAnchor(0, 0, 1023, 0, 0, tempi, pictureWidth / 80 + 2, templ);
                HSSFPicture pict = (HSSFPicture)patriarch.CreatePicture(anchor, pictureIdx);
                // Both counters grow by the current image's height / 18 + 2, so templ - tempi
                // never changes and every image spans the same number of rows as the first. After
                // a 900-pixel image, tempi becomes 53 and templ 102.
                tempi += pictureHeight / 18 + 2;
                templ += pictureHeight / 18 + 2;
            }
        }
        /// <summary>
        /// Places power0.jpg, power1.jpg and so on exactly as getpipepicture places the pipe
        /// images, with the same system count, stop-on-missing rule and row arithmetic.
        /// </summary>
        public static void getpowerpicture(IWorkbook workbook, ISheet sheetpower, string path1)
        {
            sheetpower.AddMergedRegion(new CellRangeAddress(0, 0, 0, 12));
            IRow row1 = sheetpower.CreateRow(0);
            row1.Height = 20 * 20;
            ICell cell = row1.CreateCell(0);
            cell.CellStyle = getcellstylehead(workbook);
            cell.SetCellValue("Power supply  diagram");
            int count = VRFAddOutdoorUnit.dsoutarray.Count;
            if (count == 0)
            {
                count = VRFIndoorUnit.System_Count;
            }
            int tempi = 1;
            int templ = 0;
            for (int i = 0; i < count; i++)
            {
                string picture1 = "power" + i + ".jpg";
                if (!File.Exists(path1 + "\\" + picture1))
                {
                    return;
                }
                int pictureWidth = 0;
                int pictureHeight = 0;
                using (FileStream fs = new FileStream(path1 + "\\" + picture1, FileMode.Open))
                {
                    Image img = Image.FromStream(fs, true);
                    pictureWidth = img.Width;
                    pictureHeight = img.Height;
                }
                if (templ == 0)
                {
                    templ = pictureHeight / 18;
                }
                byte[] bytes = File.ReadAllBytes(path1 + "\\" + picture1);
                int pictureIdx = workbook.AddPicture(bytes, PictureType.JPEG);
                HSSFPatriarch patriarch = (HSSFPatriarch)sheetpower.CreateDrawingPatriarch(); //这是创建一个画板
                HSSFClientAnchor anchor = new HSSFClientAnchor(0, 0, 1023, 0, 0, tempi, pictureWidth / 80 + 2, templ);
                HSSFPicture pict = (HSSFPicture)patriarch.CreatePicture(anchor, pictureIdx);
                tempi += pictureHeight / 18 + 2;
                templ += pictureHeight / 18 + 2;
            }
        }
        /// <summary>
        /// Places trans0.jpg, trans1.jpg and so on with the same placement rules as getpipepicture,
        /// under a title row styled by getcellstylehead.
        /// </summary>
        public static void gettrpicture(IWorkbook workbook, ISheet sheettr, string path1)
        {
            sheettr.AddMergedRegion(new CellRangeAddress(0, 0, 0, 12));
            IRow row20 = sheettr.CreateRow(0);//背景颜色
            row20.CreateCell(0).CellStyle.FillPattern = FillPattern.Squares;
            row20.CreateCell(0).CellStyle.FillForegroundColor = row20.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.Yellow.Index;
            row20.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.White.Index;
            row20.CreateCell(0).CellStyle.FillForegroundColor = HSSFColor.White.Index;
            row20.Height = 20 * 20;
            ICell head = row20.CreateCell(0);
            head.CellStyle = getcellstylehead(workbook);
            head.SetCellValue("Transmition line  diagram");
            int count = VRFAddOutdoorUnit.dsoutarray.Count;
            if (count == 0)
            {
                count = VRFIndoorUnit.System_Count;
            }
            int tempi = 1;
            int templ = 0;
            for (int i = 0; i < count; i++)
            {
                string picture1 = "trans" + i + ".jpg";
                if (!File.Exists(path1 + "\\" + picture1))
                {
                    return;
                }
                int pictureWidth = 0;
                int pictureHeight = 0;
                using (FileStream fs = new FileStream(path1 + "\\" + picture1, FileMode.Open))
                {
                    Image img = Image.FromStream(fs, true);
                    pictureWidth = img.Width;
                    pictureHeight = img.Height;
                }
                if (templ == 0)
                {
                    templ = pictureHeight / 18;
                }
                byte[] bytes = File.ReadAllBytes(path1 + "\\" + picture1);
                int pictureIdx = workbook.AddPicture(bytes, PictureType.JPEG);
                HSSFPatriarch patriarch = (HSSFPatriarch)sheettr.CreateDrawingPatriarch(); //这是创建一个画板
                HSSFClientAnchor anchor = new HSSFClientAnchor(0, 0, 1023, 0, 0, tempi, pictureWidth / 80 + 2, templ);
                HSSFPicture pict = (HSSFPicture)patriarch.CreatePicture(anchor, pictureIdx);
                tempi += pictureHeight / 18 + 2;
                templ += pictureHeight / 18 + 2;
            }
        }
        /// <summary>
        /// Places the single file vrfBoard.jpg once per system, because the file name does not
        /// depend on i, so three systems show the same image three times, stacked. Rows use height
        /// / 19, and the right edge is fixed at column 16 whatever the image width.
        /// </summary>
        public static void getphypicture(IWorkbook workbook, ISheet sheetphy, string path1)
        {
            sheetphy.AddMergedRegion(new CellRangeAddress(0, 0, 0, 12));
            IRow row1 = sheetphy.CreateRow(0);//
            row1.Height = 20 * 20;
            ICell cell = row1.CreateCell(0);
            cell.CellStyle = getcellstylehead(workbook);
            cell.SetCellValue("Photovoltaic panel array");
            int count = VRFAddOutdoorUnit.dsoutarray.Count;
            if (count == 0)
            {
                count = VRFIndoorUnit.System_Count;
            }
            int tempi = 1;
            int templ = 0;
            for (int i = 0; i < count; i++)
            {
                string picture1 = "vrfBoard.jpg";
                if (!File.Exists(path1 + "\\" + picture1))
                {
                    return;
                }
                int pictureWidth = 0;
                int pictureHeight = 0;
                using (FileStream fs = new FileStream(path1 + "\\" + picture1, FileMode.Open))
                {
                    Image img = Image.FromStream(fs, true);
                    pictureWidth = img.Width;
                    pictureHeight = img.Height;
                }
                if (templ == 0)
                {
                    templ = pictureHeight / 19;
                }
                byte[] bytes = File.ReadAllBytes(path1 + "\\" + picture1);
                int pictureIdx = workbook.AddPicture(bytes, PictureType.JPEG);
                HSSFPatriarch patriarch = (HSSFPatriarch)sheetphy.CreateDrawingPatriarch(); //这是创建一个画板
                HSSFClientAnchor anchor = new HSSFClientAnchor(0, 0, 1023, 0, 0, tempi, 16, templ);
                HSSFPicture pict = (HSSFPicture)patriarch.CreatePicture(anchor, pictureIdx);
                tempi += pictureHeight / 19 + 2;
                templ += pictureHeight / 19 + 2;
            }
        }
        /// <summary>
        /// Builds a budget table with model, quantity, unit price and a per-row total formula for
        /// the entries of inoroutcount.incount and outcount and for the branch pipes from
        /// mainHome.getPipeline, followed by a Total row. Unit prices are written as 0, so every
        /// total shows 0 until prices are entered in the saved file.
        /// </summary>
        public static void getbudget(IWorkbook workbook, ISheet sheet)
        {
            sheet.AddMergedRegion(new CellRangeAddress(0, 0, 0, 3));
            // 设置列的宽度
            sheet.SetColumnWidth(0, 20 * 384);
            sheet.SetColumnWidth(2, 20 * 384);
            IRow titlerow = sheet.CreateRow(0);//
            titlerow.Height = 20 * 20;
            ICell head = titlerow.CreateCell(0);
            titlerow.CreateCell(0).CellStyle.Alignment = HorizontalAlignment.Center;
            IFont f = workbook.CreateFont();
            f.FontHeightInPoints = 20;
            f.FontName = "微软雅黑";
            head.CellStyle = getcellstylehead(workbook);
            head.SetCellValue("Budget");
            IRow row3 = sheet.CreateRow(1);
            ICell cell3 = row3.CreateCell(0);
            cell3.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
            cell3.SetCellValue("Model");
            ICell cell4 = row3.CreateCell(1);
            cell4.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
            cell4.SetCellValue("Quantity");
            ICell cell5 = row3.CreateCell(2);
            cell5.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
            cell5.SetCellValue("Unit Price");
            ICell cell6 = row3.CreateCell(3);
            cell6.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
            cell6.SetCellValue("Total Price");
            int datasum = 0;
            // datasum counts data rows across all three loops, so the groups follow each other
            // without gaps and each formula refers to its own row.
            foreach (KeyValuePair<string, int> item in inoroutcount.incount)
            {
                IRow row4 = sheet.CreateRow((datasum + 2));
                row4.Height = 20 * 20;
                ICell cell7 = row4.CreateCell(0);
                cell7.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                cell7.SetCellValue(item.Key);
                ICell cell8 = row4.CreateCell(1);
                cell8.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                cell8.SetCellValue(item.Value);
                ICell cell9 = row4.CreateCell(2);
                cell9.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                // The unit price is the number 0, not text, so the formula in column D evaluates
                // to 0 and the column sums stay numeric.
                cell9.SetCellValue(0);
                ICell cell10 = row4.CreateCell(3);
                cell10.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                // Rows are zero-based in NPOI but one-based in formulas, hence the + 3. Data row
                // index 2 (datasum = 0) becomes "B3*C3", and index 5 becomes "B6*C6".
                cell10.SetCellFormula("B" + (datasum + 3) + "*C" + (datasum + 3));
                datasum = datasum + 1;
            }
            LowTempPipeForm form = mainHome.getPipeline();
            Dictionary<string, int> pipeListDictIndoor = form.getBranchPipeListcount();
            // Outdoor entries and then branch pipes continue the same numbering, and their
            // formulas follow the row index.
            foreach (KeyValuePair<string, int> item in inoroutcount.outcount)
            {
                IRow row4 = sheet.CreateRow((datasum + 2));
                row4.Height = 20 * 20;
                ICell cell7 = row4.CreateCell(0);
                cell7.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                cell7.SetCellValue(item.Key);
                ICell cell8 = row4.CreateCell(1);
                cell8.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                cell8.SetCellValue(item.Value);
                ICell cell9 = row4.CreateCell(2);
                cell9.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                cell9.SetCellValue(0);
                ICell cell10 = row4.CreateCell(3);
                cell10.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                cell10.SetCellFormula("B" + (datasum + 3) + "*C" + (datasum + 3));
                datasum = datasum + 1;
            }
            foreach (KeyValuePair<string, int> item in pipeListDictIndoor)
            {
                IRow row4 = sheet.CreateRow((datasum + 2));
                row4.Height = 20 * 20;
                ICell cell7 = row4.CreateCell(0);
                cell7.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                cell7.SetCellValue(item.Key.ToString());
                ICell cell8 = row4.CreateCell(1);
                cell8.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                cell8.SetCellValue(item.Value);
                ICell cell9 = row4.CreateCell(2);
                cell9.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                cell9.SetCellValue(0);
                ICell cell10 = row4.CreateCell(3);
                cell10.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
                cell10.SetCellFormula("B" + (datasum + 3) + "*C" + (datasum + 3));
                datasum = datasum + 1;
            }
            // The Total row sits directly under the last data row, at index datasum + 2.
            IRow rowLast = sheet.CreateRow(datasum + 2);
            ICell cell13 = rowLast.CreateCell(1);
            cell13.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
            ICell cell14 = rowLast.CreateCell(2);
            cell14.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
            ICell cell15 = rowLast.CreateCell(3);
            cell15.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
            ICell cell12 = rowLast.CreateCell(0);
            cell12.CellStyle = Getcellstyle(workbook, VRFoperateEXcelmethodPro.stylexls.默认);
            cell12.SetCellValue("Total");
            int sumline = datasum + 2;
            // sumline equals the zero-based index of the total row, which is also the one-based
            // number of the last data row. With four data rows at indices 2 to 5, the total sits
            // at index 6 and sums B3:B6. With no data rows the range is B3:B2, which a spreadsheet
            // reads the same as B2:B3, so it includes the header row.
            cell13.SetCellFormula("sum(B3:B" + sumline + ")");
            // Summing column C adds the unit prices, not the line totals; the grand total is the
            // sum of column D.
            cell14.SetCellFormula("sum(C3:C" + sumline + ")");
            cell15.SetCellFormula("sum(D3:D" + sumline + ")");
        }

        //设置单元格样式
        public static ICellStyle getcellstyleDaziti(IWorkbook wb)
        {

            // Heading style for part and section titles: a 14-point font with Boldweight set to 3,
            // left aligned, vertically centred and wrapped. Each call adds both a new style and a
            // new font to the workbook.
            ICellStyle style = wb.CreateCellStyle();
            IFont tittlefont = wb.CreateFont();
            tittlefont.FontHeightInPoints = 14;
            tittlefont.Boldweight = 3;
            tittlefont.FontName = "微软雅黑";
            style.SetFont(tittlefont);
            style.Alignment = HorizontalAlignment.Left;
            style.VerticalAlignment = VerticalAlignment.Center;
            style.WrapText = true;
            return style;
        }
        public static ICellStyle getcellstyleYoubian(IWorkbook wb)
        {
            // Bordered style used for most table cells: medium borders on all four sides, centred
            // both ways and wrapped. Each call adds a new style but no new font. All these styles
            // share the static font, so changing its size or name here changes every cell already
            // styled this way.
            ICellStyle style = wb.CreateCellStyle();
            font.FontHeightInPoints = (short)10;
            font.FontName = "微软雅黑";
            // Each bordered cell calls this helper, so the workbook gains one style per cell. The
            // .xls format allows at most about 4000 cell styles, which limits how many bordered
            // cells one report can contain.
            style.SetFont(font);
            style.BorderBottom = BorderStyle.Medium;
            style.BorderLeft = BorderStyle.Medium;
            style.BorderRight = BorderStyle.Medium;
            style.BorderTop = BorderStyle.Medium;
            style.Alignment = HorizontalAlignment.Center;
            style.VerticalAlignment = VerticalAlignment.Center;
            style.WrapText = true;
            return style;
        }
        public static ICellStyle getcellstyleKuang(IWorkbook wb)
        {
            // An 8-point, left-aligned, wrapped style for the row 2 caption; each call adds a new
            // style and a new font.
            ICellStyle style = wb.CreateCellStyle();
            IFont tittlefont = wb.CreateFont();
            tittlefont.FontHeightInPoints = 8;
            tittlefont.FontName = "微软雅黑";
            style.SetFont(tittlefont);
            style.Alignment = HorizontalAlignment.Left;
            style.VerticalAlignment = VerticalAlignment.Center;
            style.WrapText = true;
            return style;
        }
        public static ICellStyle getcellstyleWubian(IWorkbook wb)
        {
            // A borderless 12-point, left-aligned, wrapped style for labels and cover text; each
            // call adds a new style and a new font.
            ICellStyle style = wb.CreateCellStyle();
            IFont tittlefont = wb.CreateFont();
            tittlefont.FontHeightInPoints = 12;
            tittlefont.FontName = "微软雅黑";
            style.SetFont(tittlefont);
            style.Alignment = HorizontalAlignment.Left;
            style.VerticalAlignment = VerticalAlignment.Center;
            style.WrapText = true;
            return style;
        }
        public static ICellStyle getcellstylehead(IWorkbook wb)
        {
            // A 15-point centred style for the sheet title in row 0. Because row 0 is merged, the
            // centring applies across the whole merged width.
            ICellStyle style = wb.CreateCellStyle();
            IFont tittlefont = wb.CreateFont();
            tittlefont.FontHeightInPoints = 15;
            tittlefont.FontName = "微软雅黑";
            style.SetFont(tittlefont);
            style.Alignment = HorizontalAlignment.Center;
            style.VerticalAlignment = VerticalAlignment.Center;
            style.WrapText = true;
            return style;
        }
        //设置单元格样式
        private static ICellStyle Getcellstyle(IWorkbook wb, VRFoperateEXcelmethodPro.stylexls str)
        {
            // Builds the bordered style for the list and parameter sheets: double blue borders,
            // white fill colours, centred wrapped text and no indent. str then picks the font and
            // number format. Three fonts are added to the workbook on each call, and the switch
            // decides which one is attached.
            ICellStyle cStyle = wb.CreateCellStyle();
            IFont tittlefont = wb.CreateFont();
            tittlefont.FontHeightInPoints = 10;
            tittlefont.FontName = "微软雅黑";
            IFont indentfont = wb.CreateFont();
            indentfont.FontName = "微软雅黑";
            IFont urlfont = wb.CreateFont();
            urlfont.Color = HSSFColor.Blue.Index;
            urlfont.IsItalic = true;
            urlfont.FontName = "微软雅黑";
            //设置边框和边框颜色
            cStyle.BorderBottom = BorderStyle.Double;
            cStyle.BorderLeft = BorderStyle.Double;
            cStyle.BorderRight = BorderStyle.Double;
            cStyle.BorderTop = BorderStyle.Double;
            cStyle.BottomBorderColor = HSSFColor.Blue.Index;
            cStyle.TopBorderColor = HSSFColor.Blue.Index;
            cStyle.LeftBorderColor = HSSFColor.Blue.Index;
            cStyle.RightBorderColor = HSSFColor.Blue.Index;
            cStyle.FillForegroundColor = HSSFColor.White.Index;
            cStyle.FillBackgroundColor = HSSFColor.White.Index;
            cStyle.Alignment = HorizontalAlignment.Center;
            cStyle.VerticalAlignment = VerticalAlignment.Center;
            cStyle.WrapText = true;
            cStyle.Indention = 0;
            switch (str)
            {
                case stylexls.头:
                    cStyle.SetFont(tittlefont);
                    break;
                case stylexls.时间:
                    // The date, currency and 中文大写 cases add their format strings to the workbook's
                    // format table through CreateDataFormat, while the number, percentage and
                    // scientific cases use built-in format indexes from HSSFDataFormat.
                    IDataFormat datastyle = wb.CreateDataFormat();
                    cStyle.DataFormat = datastyle.GetFormat("yyyy/mm/dd");
                    cStyle.SetFont(indentfont);
                    break;
                case stylexls.数字:
                    cStyle.DataFormat = HSSFDataFormat.GetBuiltinFormat("0.00");
                    cStyle.SetFont(indentfont);
                    break;
                case stylexls.钱:
                    IDataFormat datastyleqian = wb.CreateDataFormat();
                    cStyle.DataFormat = datastyleqian.GetFormat("￥#,##0");
                    cStyle.SetFont(indentfont);
                    break;
                case stylexls.url:
                    urlfont.Underline = FontUnderlineType.Single;
                    cStyle.SetFont(urlfont);
                    break;
                case stylexls.百分比:
                    cStyle.DataFormat = HSSFDataFormat.GetBuiltinFormat("0.00%");
                    cStyle.SetFont(indentfont);
                    break;
                case stylexls.中文大写:
                    IDataFormat datastyleChinese = wb.CreateDataFormat();
                    cStyle.DataFormat = datastyleChinese.GetFormat("[DbNum2][$-804]0");
                    cStyle.SetFont(indentfont);
                    break;
                case stylexls.科学计数法:
                    cStyle.DataFormat = HSSFDataFormat.GetBuiltinFormat("0.00E+00");
                    cStyle.SetFont(indentfont);
                    break;
                case stylexls.默认:
                    cStyle.SetFont(indentfont);
                    break;
            }
            return cStyle;
        }
    }
}
