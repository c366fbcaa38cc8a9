/*
 * Builds a multi-sheet .xls design report with NPOI from the open piping and wiring design, the
 * unit database and global settings. getexcel creates the workbook and eleven sheets, creates the
 * shared font field, calls one builder per sheet in tab order, and writes the file into the folder
 * it was given. The table builders read model counts, pipe lengths and limits from the form
 * returned by mainHome.getPipeline(), and unit specs from database.getAccessinordoor. They style
 * cells through the helper methods at the end. The diagram builders embed numbered JPEG files from
 * that same folder, and the remaining builders produce single-table sheets styled through
 * Getcellstyle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.IO;
using System.Data;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using HorizontalAlignment = NPOI.SS.UserModel.HorizontalAlignment;
using VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment;
using BorderStyle = NPOI.SS.UserModel.BorderStyle;
using NPOI.HSSF.Util;
using NPOI.SS.Util;
using fennoVex.ADO;
using fennoVex.drawPicture;

namespace fennoVex
{
    /// <summary>
    /// Exposes only static members, so no instance is needed. State lives in the static font field,
    /// in static settings read from Init, Base, AddOutdoorUnit, IndoorUnit and inoroutcount, and in
    /// the forms returned by mainHome. A report therefore reflects whatever those hold at the
    /// moment getexcel runs. Each builder writes at fixed row numbers or at rows computed from its
    /// own local counters, so running two builders on one sheet would make them write over each
    /// other's rows.
    /// </summary>
    class operateEXcelmethodPro
    {
        /// <summary>
        /// Chooses which branch of Getcellstyle runs. Apart from the font, the choices differ only
        /// in data format: 时间 gets the pattern "yyyy/mm/dd", 数字 the built-in "0.00", 钱 a currency
        /// pattern with thousands grouping, 百分比 "0.00%" and 科学计数法 "0.00E+00". 中文大写 gets a custom
        /// format code, url gets an underlined blue italic font, 头 gets a 10-point font, and 默认
        /// gets no data format at all.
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

        /// <summary>
        /// Shared by every style that getcellstyleYoubian returns; getexcel assigns it with
        /// wb.CreateFont(). It stays null until then, and getcellstyleYoubian sets properties on
        /// it. A builder that uses that helper therefore throws NullReferenceException if it runs
        /// before getexcel has assigned the font.
        /// </summary>
        public static IFont font;

        /// <summary>
        /// Entry point for the report. It refreshes the counts, names the output file from the
        /// current time and creates the sheets in tab order. It then fills them and writes the
        /// whole workbook in one step at the end. Nothing reaches disk if any builder throws, for
        /// example on a missing image in the startup folder, an empty database result or a missing
        /// length item. path1 is both the output folder and the folder where the diagram JPEGs are
        /// looked up.
        /// </summary>
        public static void getexcel(string path1)
        {
            // Runs before any sheet is built. getbudget reads inoroutcount.incount and
            // inoroutcount.outcount, while the sheet builders called below take their unit counts
            // from the pipeline form instead.
            inoroutcount.getincount();
            // Joins year, month, day, hour and minute as plain ToString() values with no zero
            // padding or separators. Two runs within the same minute therefore produce the same
            // path, and FileMode.Create below overwrites the earlier file. The value is typed
            // object and turned back into a string when the stream opens; path1 is used as given,
            // with a backslash added before the name.
            object pathstr = path1 + "\\NewReport" + DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + ".xls";
            // HSSFWorkbook writes the binary Excel 97-2003 format, which matches the .xls
            // extension chosen above. The HSSFPatriarch, HSSFClientAnchor and HSSFPicture casts
            // inside the builders depend on this workbook type.
            IWorkbook wb = new HSSFWorkbook();
            // NPOI rejects a second sheet with a name already in the workbook, so any new sheet
            // needs a name not used here. Creation order fixes tab order, and each ISheet created
            // here is handed to exactly one builder below.
            ISheet sheetcover = wb.CreateSheet("Cover");
            ISheet sheetproposal = wb.CreateSheet("Proposal");
            ISheet sheetcondition = wb.CreateSheet("Condition");
            ISheet sheetsystem = wb.CreateSheet("System");
            ISheet sheetindoor = wb.CreateSheet("IDU SPEC");
            ISheet sheetoutdoor = wb.CreateSheet("ODU SPEC");
            ISheet sheetpiping = wb.CreateSheet("Piping");
            ISheet sheetspec = wb.CreateSheet("SPEC");
            // The shared font must exist before the first builder that calls getcellstyleYoubian
            // (getProposal), since that helper writes size and name into it. Its position among
            // the CreateSheet calls has no effect on the sheets themselves.
            font = wb.CreateFont();
            ISheet sheetpipe = wb.CreateSheet("Pipe arrangement diagram");
            ISheet sheetpower = wb.CreateSheet("Power supply  diagram");
            ISheet sheettr = wb.CreateSheet("Transmition line  diagram");
            // The same column-0 lines appear at the top of several builders. Each CreateCell(0)
            // call places a new cell at column 0 of row 0. The chained assignment sets yellow on
            // both fill colours, and the next two lines then set white, so white is the value
            // written last. getCover creates row 0 of this sheet again and writes the heading
            // there.
            IRow cover = sheetcover.CreateRow(0);
            cover.CreateCell(0).CellStyle.FillPattern = FillPattern.Squares;
            cover.CreateCell(0).CellStyle.FillForegroundColor = cover.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.Yellow.Index;
            cover.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.White.Index;
            cover.CreateCell(0).CellStyle.FillForegroundColor = HSSFColor.White.Index;

            // Builders share only the workbook, its pictures and the static font, whose size and
            // name are reset to the same values on each use. Each builder fetches its own data
            // from mainHome, the database and the static settings, so the order of these calls
            // changes tab contents only through that shared workbook.
            getCover(wb, sheetcover);
            getProposal(wb, sheetproposal);
            getCondition(wb, sheetcondition);
            getSystem(wb, sheetsystem);
            getIndoor(wb, sheetindoor);
            getOutdoor(wb, sheetoutdoor);
            getPiping(wb, sheetpiping);
            getSpec(wb, sheetspec);
            // The three diagram builders read pipeN.jpg, powerN.jpg and transN.jpg from path1, the
            // folder the report is written to. Each stops at the first missing number, so its
            // sheet keeps only its heading when file 0 is absent.
            getpipepicture(wb, sheetpipe, path1);
            getpowerpicture(wb, sheetpower, path1);
            gettrpicture(wb, sheettr, path1);
            // FileMode.Create creates the file or truncates an existing one. The using block
            // closes the stream after Write, even if Write throws.
            using (FileStream stream = new FileStream(pathstr.ToString(), FileMode.Create))
            {
                wb.Write(stream);
            }
        }

        /// <summary>
        /// Fills the Cover sheet at fixed positions: a heading in merged row 0, two images, the
        /// "Change for"/"Life" label cells in row 2, and label/value pairs from row 17 to row 25.
        /// Labels go in column 1 and values in column 3. Only the project name and location come
        /// from program state, and the design date from the clock; the other values are "——"
        /// placeholders.
        /// </summary>
        public static void getCover(IWorkbook workbook, ISheet sheettr)
        {
            // Widths are in 1/256 of a character. 256 * 30 makes column 1 about 30 characters wide
            // for the labels, column 2 a 5-character gap, and column 3 50 characters for the
            // values.
            sheettr.SetColumnWidth(1, 256 * 30);
            sheettr.SetColumnWidth(2, 256 * 5);
            sheettr.SetColumnWidth(3, 256 * 50);
            // Merges row 0 across columns 0 to 6 so the heading written into column 0 spans the
            // sheet. A merged region displays only its top-left cell's value.
            sheettr.AddMergedRegion(new CellRangeAddress(0, 0, 0, 6));
            IRow parameter = sheettr.CreateRow(0);
            parameter.CreateCell(0).CellStyle.FillPattern = FillPattern.Squares;
            parameter.CreateCell(0).CellStyle.FillForegroundColor = parameter.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.Yellow.Index;
            parameter.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.White.Index;
            parameter.CreateCell(0).CellStyle.FillForegroundColor = HSSFColor.White.Index;
            // Row height is in twips (1/20 of a point), so 400 gives a 20-point heading row.
            parameter.Height = 400;
            ICell head = parameter.CreateCell(0);
            head.CellStyle = getcellstylehead(workbook);
            head.SetCellValue("Cover");

            // The path is built from Application.StartupPath, so this JPEG must sit next to the
            // executable. File.ReadAllBytes throws if it is missing, and the whole report is then
            // abandoned before any file is written. The same file is read again by most of the
            // other table builders.
            byte[] bytes1 = File.ReadAllBytes(Application.StartupPath + "\\jalsato.jpg");
            int picId1 = workbook.AddPicture(bytes1, PictureType.JPEG);
            HSSFPatriarch patriarch = (HSSFPatriarch)sheettr.CreateDrawingPatriarch();
            // HSSFClientAnchor takes the offsets dx1, dy1, dx2, dy2 and then col1, row1, col2,
            // row2. Here the picture starts at column 0, row 1 and ends at column 0 at the top of
            // row 2. dx2 = 1023 is the right edge of the column in HSSF's 0–1023 offset scale, so
            // the picture fills the one cell in column 0, row 1.
            HSSFClientAnchor anchor = new HSSFClientAnchor(0, 0, 1023, 0, 0, 1, 0, 2);
            HSSFPicture pict1 = (HSSFPicture)patriarch.CreatePicture(anchor, picId1);

            //第二行
            IRow biaoge = sheettr.CreateRow(2);
            // getcellstyleKuang gives small left-aligned text without borders. The label is split
            // across columns 0 and 1, the same pair that getProposal, getCondition, getSystem,
            // getPiping and getSpec write in row 2.
            ICell guan = biaoge.CreateCell(0);
            guan.CellStyle = getcellstyleKuang(workbook);
            guan.SetCellValue("Change for" );
            ICell yong = biaoge.CreateCell(1);
            yong.CellStyle = getcellstyleKuang(workbook);
            yong.SetCellValue("Life");


            //第三行
            bytes1 = File.ReadAllBytes(Application.StartupPath + "\\valvafen.jpg");
            picId1 = workbook.AddPicture(bytes1, PictureType.JPEG);
            patriarch = (HSSFPatriarch)sheettr.CreateDrawingPatriarch();
            // The second image spans columns 1 to 2, from row 5 to the top of row 11. That places
            // it above the information block that starts at row 17.
            anchor = new HSSFClientAnchor(0, 0, 1023, 0, 1, 5, 2, 11);
            pict1 = (HSSFPicture)patriarch.CreatePicture(anchor, picId1);

            //第18行
            IRow projectname = sheettr.CreateRow(17);
            ICell celprojectname = projectname.CreateCell(1);
            celprojectname.CellStyle = getcellstyleWubian(workbook);
            celprojectname.SetCellValue("Project Name:");
            ICell celprojectname2 = projectname.CreateCell(3);
            celprojectname2.CellStyle = getcellstyleWubian(workbook);
            // Init.strcompany and Init.strcountry are read at the moment the cover is built, so
            // the cover shows whatever those static fields hold then.
            celprojectname2.SetCellValue(Init.strcompany);


            IRow location = sheettr.CreateRow(18);
            ICell celllocation = location.CreateCell(1);
            celllocation.CellStyle = getcellstyleWubian(workbook);
            celllocation.SetCellValue("Location:");
            ICell celllocation2 = location.CreateCell(3);
            celllocation2.CellStyle = getcellstyleWubian(workbook);
            celllocation2.SetCellValue(Init.strcountry);


            IRow designer = sheettr.CreateRow(19);
            ICell celldesigner = designer.CreateCell(1);
            celldesigner.CellStyle = getcellstyleWubian(workbook);
            celldesigner.SetCellValue("Designer:");
            ICell celldesigner2 = designer.CreateCell(3);

            celldesigner2.CellStyle = getcellstyleWubian(workbook);
            // "——" marks the values that the program does not supply; the same mark is used for
            // contract number, origin, remark and note.
            celldesigner2.SetCellValue("——");

            IRow contractno = sheettr.CreateRow(20);
            ICell cellcontractno = contractno.CreateCell(1);
            cellcontractno.CellStyle = getcellstyleWubian(workbook);
            cellcontractno.SetCellValue("Contract NO:");
            ICell cellcontractno2 = contractno.CreateCell(3);
            cellcontractno2.CellStyle = getcellstyleWubian(workbook);
            cellcontractno2.SetCellValue("——");

            IRow DateofDesign = sheettr.CreateRow(21);
            ICell cellDateofDesign = DateofDesign.CreateCell(1);
            cellDateofDesign.CellStyle = getcellstyleWubian(workbook);
            cellDateofDesign.SetCellValue("Date of Design:");
            ICell cellDateofDesign2 = DateofDesign.CreateCell(3);
            cellDateofDesign2.CellStyle = getcellstyleWubian(workbook);
            // DateTime.Now.ToString() uses the current culture's date and time pattern. The result
            // is stored as text rather than as an Excel date, so spreadsheet date formats do not
            // apply to it.
            cellDateofDesign2.SetCellValue(DateTime.Now.ToString());

            IRow From = sheettr.CreateRow(22);
            ICell cellFrom = From.CreateCell(1);
            cellFrom.CellStyle = getcellstyleWubian(workbook);
            cellFrom.SetCellValue("From:");
            ICell cellFrom2 = From.CreateCell(3);
            cellFrom2.CellStyle = getcellstyleWubian(workbook);
            cellFrom2.SetCellValue("——");

            IRow remark = sheettr.CreateRow(23);
            // 600 twips gives the Remark row a 30-point height, so wrapped text has room.
            remark.Height = 600;
            ICell cellremark = remark.CreateCell(1);
            cellremark.CellStyle = getcellstyleWubian(workbook);
            cellremark.SetCellValue("Remark:");
            ICell cellremark2 = remark.CreateCell(3);
            cellremark2.CellStyle = getcellstyleWubian(workbook);
            cellremark2.SetCellValue("——");

            IRow note = sheettr.CreateRow(25);
            remark.Height = 1200;
            ICell cellnote = note.CreateCell(1);
            cellnote.CellStyle = getcellstyleWubian(workbook);
            cellnote.SetCellValue("Note:");
            ICell cellnote2 = note.CreateCell(3);
            cellnote2.CellStyle = getcellstyleWubian(workbook);
            cellnote2.SetCellValue("——");

        }

        /// <summary>
        /// Builds the Proposal sheet: a heading, then four Qty/Models/Description/Price tables in
        /// sequence. Rows are placed with the running counter hang, so each table starts after the
        /// previous one however many models it lists. Quantities come from the model-to-count
        /// dictionaries of the pipeline form and from the controller counts of the wiring form.
        /// Description and Price cells are written empty.
        /// </summary>
        public static void getProposal(IWorkbook workbook, ISheet sheettr)
        {
            // Paper size code 9 is set on the print setup; getCondition, getSystem, getPiping and
            // getSpec set the same code. It affects printing only, not the grid.
            sheettr.PrintSetup.PaperSize = (short)9;
            // CellRangeAddress takes zero-based firstRow, lastRow, firstCol, lastCol. Rows 4–5
            // over columns 1–5 hold the section title, and row 6 holds the "Unit" caption.
            sheettr.AddMergedRegion(new CellRangeAddress(4, 5, 1, 5));
            sheettr.AddMergedRegion(new CellRangeAddress(6, 6, 1, 5));

            sheettr.SetColumnWidth(3, 256 * 30);
            sheettr.SetColumnWidth(2, 256 * 20);
            sheettr.SetColumnWidth(4, 256 * 20);
            sheettr.AddMergedRegion(new CellRangeAddress(0, 0, 0, 6));
            IRow parameter = sheettr.CreateRow(0);
            parameter.CreateCell(0).CellStyle.FillPattern = FillPattern.Squares;
            parameter.CreateCell(0).CellStyle.FillForegroundColor = parameter.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.Yellow.Index;
            parameter.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.White.Index;
            parameter.CreateCell(0).CellStyle.FillForegroundColor = HSSFColor.White.Index;
            parameter.Height = 400;
            ICell head = parameter.CreateCell(0);
            head.CellStyle = getcellstylehead(workbook);
            head.SetCellValue("Proposal");

            byte[] bytes1 = File.ReadAllBytes(Application.StartupPath + "\\jalsato.jpg");
            int picId1 = workbook.AddPicture(bytes1, PictureType.JPEG);
            HSSFPatriarch patriarch = (HSSFPatriarch)sheettr.CreateDrawingPatriarch();
            HSSFClientAnchor anchor = new HSSFClientAnchor(0, 0, 1023, 0, 0, 1, 0, 2);
            HSSFPicture pict1 = (HSSFPicture)patriarch.CreatePicture(anchor, picId1);

            IRow biaoge = sheettr.CreateRow(2);
            ICell guan = biaoge.CreateCell(0);
            guan.CellStyle = getcellstyleKuang(workbook);
            guan.SetCellValue("Change for");
            ICell yong = biaoge.CreateCell(1);
            yong.CellStyle = getcellstyleKuang(workbook);
            yong.SetCellValue("Life");

            IRow part1 = sheettr.CreateRow(4);
            ICell celpart1 = part1.CreateCell(1);
            celpart1.CellStyle = getcellstyleDaziti(workbook);
            celpart1.SetCellValue("Part 1    Project Proposal");


            IRow danwei = sheettr.CreateRow(6);

            ICell celldanwei = danwei.CreateCell(1);
            celldanwei.CellStyle = getcellstyleWubian(workbook);
            celldanwei.SetCellValue("Unit");
            // hang starts at 9, the row after the Qty/Models header written in row 8, and advances
            // by one per data row.
            int hang = 9;
            IRow qty = sheettr.CreateRow(8);
            ICell cellqty = qty.CreateCell(1);
            cellqty.CellStyle = getcellstyleYoubian(workbook);
            cellqty.SetCellValue("Qty");
            ICell cellmodels = qty.CreateCell(2);
            cellmodels.CellStyle = getcellstyleYoubian(workbook);
            cellmodels.SetCellValue("Models");
            ICell celldescription = qty.CreateCell(3);
            celldescription.CellStyle = getcellstyleYoubian(workbook);
            celldescription.SetCellValue("Description");
            ICell cellprice = qty.CreateCell(4);
            cellprice.CellStyle = getcellstyleYoubian(workbook);
            cellprice.SetCellValue("Price");
            // The pipeline form supplies the unit model counts and the wiring form the controller
            // counts. Both are whatever mainHome currently holds.
            LowTempPipeForm formjiben = mainHome.getPipeline();
            LowTempWiringForm formdian = mainHome.getWiring();
            Dictionary<string, int> pjdict = formjiben.getBranchPipeListcount();//获取冷媒分叉管matrix
            Dictionary<string, int> ingeshu = formjiben.getAllIndoorModelToTypeDict();//获取内机个数
            Dictionary<string, int> outgeshu = formjiben.getAllOutdoorModelToTypeDict();//获取外机个数
            // Both controller dictionaries are keyed by an int, one entry per group returned by
            // the wiring form, each with an inner model-to-count map. The two loops below flatten
            // them into per-model totals for the whole project.
            Dictionary<int, Dictionary<string, int>> tran = formdian.getTransmissionControllerInfo();//获取传输线信息
            Dictionary<int, Dictionary<string, int>> trantele = formdian.getTransmissionTeleControllerInfo();//获取传输线的远程
            Dictionary<string, int> all = new Dictionary<string, int>();
            Dictionary<string, int> allgateway = new Dictionary<string, int>();
            // Adds counts for a model seen again instead of overwriting them. For example, inner
            // maps {"A": 2} and {"A": 1, "B": 3} produce all = {"A": 3, "B": 3}. A model that
            // appears once keeps its own count.
            foreach (KeyValuePair<int, Dictionary<string, int>> kv in tran)
            {
                foreach (KeyValuePair<string, int> ktype in kv.Value)
                {
                    if (!all.Keys.Contains(ktype.Key))
                    {
                        all.Add(ktype.Key, ktype.Value);
                    }
                    else
                    {
                        all[ktype.Key] += ktype.Value;
                    }
                }
            }
            // Does the same totalling for the remote entries, into allgateway, which feeds the
            // last table on the sheet. Keeping it apart from all lets the two tables list their
            // models independently, even when a model appears in both.
            foreach (KeyValuePair<int, Dictionary<string, int>> kv in trantele)
            {
                foreach (KeyValuePair<string, int> ktype in kv.Value)
                {
                    if (!allgateway.Keys.Contains(ktype.Key))
                    {
                        allgateway.Add(ktype.Key, ktype.Value);
                    }
                    else
                    {
                        allgateway[ktype.Key] += ktype.Value;
                    }
                }
            }
            // Writes one row per indoor model, not per unit. The key is the model name and the
            // value the quantity, written as a number in column 1. Rows follow the dictionary's
            // enumeration order.
            foreach (KeyValuePair<string, int> kv in ingeshu)
            {
                IRow datarow = sheettr.CreateRow(hang);
                ICell celqty = datarow.CreateCell(1);
                celqty.CellStyle = getcellstyleYoubian(workbook);
                // The quantity goes in as a numeric cell, so Excel can sum this column, unlike the
                // text quantities written by getlist.
                celqty.SetCellValue(kv.Value);
                ICell celmodel = datarow.CreateCell(2);
                celmodel.CellStyle = getcellstyleYoubian(workbook);
                celmodel.SetCellValue(kv.Key);
                ICell celdescript = datarow.CreateCell(3);
                celdescript.CellStyle = getcellstyleYoubian(workbook);
                celdescript.SetCellValue("");
                ICell celnumber = datarow.CreateCell(4);
                celnumber.CellStyle = getcellstyleYoubian(workbook);
                celnumber.SetCellValue("");
                hang += 1;
            }
            // Outdoor models continue directly below the indoor ones, under the same header and
            // with the same counter.
            foreach (KeyValuePair<string, int> kv in outgeshu)
            {
                IRow datarow = sheettr.CreateRow(hang);
                ICell celqty = datarow.CreateCell(1);
                celqty.CellStyle = getcellstyleYoubian(workbook);
                celqty.SetCellValue(kv.Value);
                ICell celmodel = datarow.CreateCell(2);
                celmodel.CellStyle = getcellstyleYoubian(workbook);
                celmodel.SetCellValue(kv.Key);
                ICell celdescript = datarow.CreateCell(3);
                celdescript.CellStyle = getcellstyleYoubian(workbook);
                celdescript.SetCellValue("");
                ICell celnumber = datarow.CreateCell(4);
                celnumber.CellStyle = getcellstyleYoubian(workbook);
                celnumber.SetCellValue("");
                hang += 1;
            }
            // Worked layout: with two indoor models and one outdoor model, the data rows are 9–11
            // and hang ends at 12. One blank row follows and "Mode Exchanger" goes in merged row
            // 13. hang += 2 then leaves row 14 empty, so its header lands in row 15.
            hang += 1;
            // Each section title is merged over columns 1–5 on its own row, so the caption can run
            // wider than column 1.
            sheettr.AddMergedRegion(new CellRangeAddress(hang, hang, 1, 5));
            IRow exchanger = sheettr.CreateRow(hang);
            ICell celexchanger = exchanger.CreateCell(1);
            celexchanger.CellStyle = getcellstyleWubian(workbook);
            celexchanger.SetCellValue("Mode Exchanger");
            hang += 2;
            //qty
            IRow Hqty = sheettr.CreateRow(hang);
            ICell cellHqty = Hqty.CreateCell(1);
            cellHqty.CellStyle = getcellstyleYoubian(workbook);
            cellHqty.SetCellValue("Qty");
            ICell cellHmodels = Hqty.CreateCell(2);
            cellHmodels.CellStyle = getcellstyleYoubian(workbook);
            cellHmodels.SetCellValue("Models");
            ICell cellHdescription = Hqty.CreateCell(3);
            cellHdescription.CellStyle = getcellstyleYoubian(workbook);
            cellHdescription.SetCellValue("Description");
            ICell cellHprice = Hqty.CreateCell(4);
            cellHprice.CellStyle = getcellstyleYoubian(workbook);
            cellHprice.SetCellValue("Price");
            // The two increments leave one blank row after the Mode Exchanger header. In the
            // example above, "Controller" lands in row 17 and its header in row 19.
            hang += 1;
            hang += 1;
            sheettr.AddMergedRegion(new CellRangeAddress(hang, hang, 1, 5));
            IRow tranline = sheettr.CreateRow(hang);
            ICell celltranline = tranline.CreateCell(1);
            celltranline.CellStyle = getcellstyleWubian(workbook);
            celltranline.SetCellValue("Controller");
            hang += 2;

            //qty
            IRow Zqty = sheettr.CreateRow(hang);
            ICell cellZqty = Zqty.CreateCell(1);
            cellZqty.CellStyle = getcellstyleYoubian(workbook);
            cellZqty.SetCellValue("Qty");
            ICell cellZmodels = Zqty.CreateCell(2);
            cellZmodels.CellStyle = getcellstyleYoubian(workbook);
            cellZmodels.SetCellValue("Models");
            ICell cellZdescription = Zqty.CreateCell(3);
            cellZdescription.CellStyle = getcellstyleYoubian(workbook);
            cellZdescription.SetCellValue("Description");
            ICell cellZprice = Zqty.CreateCell(4);
            cellZprice.CellStyle = getcellstyleYoubian(workbook);
            cellZprice.SetCellValue("Price");
            hang += 1;
            // Controller totals from all fill the rows below their header. With no controllers
            // this loop writes nothing, and the next section starts two rows below the header.
            foreach (KeyValuePair<string, int> kv in all)
            {
                IRow datarow = sheettr.CreateRow(hang);
                ICell celqty = datarow.CreateCell(1);
                celqty.CellStyle = getcellstyleYoubian(workbook);
                celqty.SetCellValue(kv.Value);
                ICell celmodel = datarow.CreateCell(2);
                celmodel.CellStyle = getcellstyleYoubian(workbook);
                celmodel.SetCellValue(kv.Key);
                ICell celdescript = datarow.CreateCell(3);
                celdescript.CellStyle = getcellstyleYoubian(workbook);
                celdescript.SetCellValue("");
                ICell celnumber = datarow.CreateCell(4);
                celnumber.CellStyle = getcellstyleYoubian(workbook);
                celnumber.SetCellValue("");
                hang += 1;
            }
            // One blank row, the merged title, then hang += 2 give the same spacing as the earlier
            // sections.
            hang += 1;
            sheettr.AddMergedRegion(new CellRangeAddress(hang, hang, 1, 5));
            IRow tranlinedengji = sheettr.CreateRow(hang);
            ICell celltranlinedengji = tranlinedengji.CreateCell(1);
            celltranlinedengji.CellStyle = getcellstyleWubian(workbook);
            celltranlinedengji.SetCellValue("Integrated Controller (including gateway, etc.)");
            hang += 2;

            //qty
            IRow Gqty = sheettr.CreateRow(hang);
            ICell cellGqty = Gqty.CreateCell(1);
            cellGqty.CellStyle = getcellstyleYoubian(workbook);
            cellGqty.SetCellValue("Qty");
            ICell cellGmodels = Gqty.CreateCell(2);
            cellGmodels.CellStyle = getcellstyleYoubian(workbook);
            cellGmodels.SetCellValue("Models");
            ICell cellGdescription = Gqty.CreateCell(3);
            cellGdescription.CellStyle = getcellstyleYoubian(workbook);
            cellGdescription.SetCellValue("Description");
            ICell cellGprice = Gqty.CreateCell(4);
            cellGprice.CellStyle = getcellstyleYoubian(workbook);
            cellGprice.SetCellValue("Price");
            hang += 1;
            // The allgateway rows end the sheet; nothing is placed after them.
            foreach (KeyValuePair<string, int> kv in allgateway)
            {
                IRow datarow = sheettr.CreateRow(hang);
                ICell celqty = datarow.CreateCell(1);
                celqty.CellStyle = getcellstyleYoubian(workbook);
                celqty.SetCellValue(kv.Value);
                ICell celmodel = datarow.CreateCell(2);
                celmodel.CellStyle = getcellstyleYoubian(workbook);
                celmodel.SetCellValue(kv.Key);
                ICell celdescript = datarow.CreateCell(3);
                celdescript.CellStyle = getcellstyleYoubian(workbook);
                celdescript.SetCellValue("");
                ICell celnumber = datarow.CreateCell(4);
                celnumber.CellStyle = getcellstyleYoubian(workbook);
                celnumber.SetCellValue("");
                hang += 1;
            }
        }


        /// <summary>
        /// Builds the Condition sheet at fixed rows: the title at row 4 and "2.1 Temperature" at
        /// row 7, a cooling table at rows 10–15 and a heating table at rows 17–22. Power supply
        /// follows at rows 24–27 and refrigerant at rows 29–31. Dry-bulb values come from the
        /// static Base fields, humidity is converted from a fraction to a percentage, and unit
        /// captions follow Init.UNIT.
        /// </summary>
        public static void getCondition(IWorkbook workbook, ISheet sheettr)
        {

            sheettr.PrintSetup.PaperSize = (short)9;
            // A merged region only records coordinates, so merges may be declared before their
            // rows exist. Rows 12–13 and 19–20 merge column 1 so the empty first header cell spans
            // both the caption row and the unit row. Rows 24–25 and 29–30 give the power supply
            // and refrigerant titles a two-row height.
            sheettr.AddMergedRegion(new CellRangeAddress(4, 5, 1, 5));
            sheettr.AddMergedRegion(new CellRangeAddress(7, 8, 1, 5));
            sheettr.AddMergedRegion(new CellRangeAddress(10, 10, 1, 5));
            sheettr.AddMergedRegion(new CellRangeAddress(17, 17, 1, 5));
            sheettr.AddMergedRegion(new CellRangeAddress(12, 13, 1, 1));
            sheettr.AddMergedRegion(new CellRangeAddress(19, 20, 1, 1));
            sheettr.AddMergedRegion(new CellRangeAddress(24, 25, 1, 5));
            sheettr.AddMergedRegion(new CellRangeAddress(29, 30, 1, 5));
            sheettr.SetColumnWidth(1, 256 * 20);
            sheettr.SetColumnWidth(3, 256 * 30);
            sheettr.SetColumnWidth(2, 256 * 20);
            sheettr.SetColumnWidth(4, 256 * 20);
            sheettr.AddMergedRegion(new CellRangeAddress(0, 0, 0, 6));
            //公司抬头
            IRow parameter = sheettr.CreateRow(0);
            parameter.CreateCell(0).CellStyle.FillPattern = FillPattern.Squares;
            parameter.CreateCell(0).CellStyle.FillForegroundColor = parameter.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.Yellow.Index;
            parameter.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.White.Index;
            parameter.CreateCell(0).CellStyle.FillForegroundColor = HSSFColor.White.Index;
            parameter.Height = 400;
            ICell head = parameter.CreateCell(0);
            head.CellStyle = getcellstylehead(workbook);
            head.SetCellValue("Condition");

            byte[] bytes1 = File.ReadAllBytes(Application.StartupPath + "\\jalsato.jpg");
            int picId1 = workbook.AddPicture(bytes1, PictureType.JPEG);

            HSSFPatriarch patriarch = (HSSFPatriarch)sheettr.CreateDrawingPatriarch();
            HSSFClientAnchor anchor = new HSSFClientAnchor(0, 0, 1023, 0, 0, 1, 0, 2);
            HSSFPicture pict1 = (HSSFPicture)patriarch.CreatePicture(anchor, picId1);

            IRow biaoge = sheettr.CreateRow(2);
            ICell guan = biaoge.CreateCell(0);
            guan.CellStyle = getcellstyleKuang(workbook);
            guan.SetCellValue("Change for");
            ICell yong = biaoge.CreateCell(1);
            yong.CellStyle = getcellstyleKuang(workbook);
            yong.SetCellValue("Life");



            IRow part1 = sheettr.CreateRow(4);
            ICell celpart1 = part1.CreateCell(1);
            celpart1.CellStyle = getcellstyleDaziti(workbook);
            celpart1.SetCellValue("Part 2    Project Design Conditions");

            IRow wendu = sheettr.CreateRow(7);
            ICell celwendu = wendu.CreateCell(1);
            celwendu.CellStyle = getcellstyleDaziti(workbook);
            celwendu.SetCellValue("2.1 Temperature");

            // 800 twips makes the "Cooling" caption row 40 points tall. Row 17 gets the same
            // height for "Heating".
            IRow lend = sheettr.CreateRow(10);
            lend.Height = 800;
            ICell cellend = lend.CreateCell(1);
            cellend.CellStyle = getcellstyleWubian(workbook);
            cellend.SetCellValue("Cooling");

            // Offsets such as 2 + 10 or 17 + 2 are fixed row numbers (12, 19 and so on) written as
            // sums; they do not depend on any data.
            IRow jizai = sheettr.CreateRow(2 + 10);
            ICell jizaikong1 = jizai.CreateCell(1);
            jizaikong1.CellStyle = getcellstyleYoubian(workbook);
            jizaikong1.SetCellValue("");
            ICell cellgqwd = jizai.CreateCell(2);
            cellgqwd.CellStyle = getcellstyleYoubian(workbook);
            cellgqwd.SetCellValue("Dry Bulb Temp");
            ICell celllswd = jizai.CreateCell(3);
            celllswd.CellStyle = getcellstyleYoubian(workbook);
            celllswd.SetCellValue("Wet Bulb Temp");
            ICell cellsdxd = jizai.CreateCell(4);
            cellsdxd.CellStyle = getcellstyleYoubian(workbook);
            cellsdxd.SetCellValue("Relative Humidity");
            // Any Init.UNIT value other than UNIT_INTERNATIONVER gets the °F captions, not only
            // the British one. In either case the values below are written as Base stores them,
            // without conversion.
            if (Init.UNIT == Init.UNIT_INTERNATIONVER)
            {
                IRow jizaidanwei = sheettr.CreateRow(3 + 10);
                ICell cellkong = jizaidanwei.CreateCell(1);
                cellkong.CellStyle = getcellstyleYoubian(workbook);
                ICell cellgqwddanwei = jizaidanwei.CreateCell(2);
                cellgqwddanwei.CellStyle = getcellstyleYoubian(workbook);
                cellgqwddanwei.SetCellValue("(deg °C)");
                ICell celllswddanwei = jizaidanwei.CreateCell(3);
                celllswddanwei.CellStyle = getcellstyleYoubian(workbook);
                celllswddanwei.SetCellValue("(deg °C)");
                ICell cellsdxddanwei = jizaidanwei.CreateCell(4);
                cellsdxddanwei.CellStyle = getcellstyleYoubian(workbook);
                cellsdxddanwei.SetCellValue("(%)");
            }
            else
            {
                IRow jizaidanwei = sheettr.CreateRow(3 + 10);
                ICell cellkong = jizaidanwei.CreateCell(1);
                cellkong.CellStyle = getcellstyleYoubian(workbook);
                ICell cellgqwddanwei = jizaidanwei.CreateCell(2);
                cellgqwddanwei.CellStyle = getcellstyleYoubian(workbook);
                cellgqwddanwei.SetCellValue("(deg °F)");
                ICell celllswddanwei = jizaidanwei.CreateCell(3);
                celllswddanwei.CellStyle = getcellstyleYoubian(workbook);
                celllswddanwei.SetCellValue("(deg °F)");
                ICell cellsdxddanwei = jizaidanwei.CreateCell(4);
                cellsdxddanwei.CellStyle = getcellstyleYoubian(workbook);
                cellsdxddanwei.SetCellValue("(%)");
            }

            // Row 14 holds the indoor cooling values. The wet-bulb cell is written empty, and the
            // dry-bulb value goes in unchanged, so its type decides whether Excel sees it as text
            // or a number.
            IRow room = sheettr.CreateRow(4 + 10);
            ICell cellnr = room.CreateCell(1);
            cellnr.CellStyle = getcellstyleYoubian(workbook);
            cellnr.SetCellValue("Indoor");
            ICell cellgqt = room.CreateCell(2);
            cellgqt.CellStyle = getcellstyleYoubian(workbook);
            cellgqt.SetCellValue(Base.baseganqiucoldorroomin);
            ICell cellls = room.CreateCell(3);
            cellls.CellStyle = getcellstyleYoubian(workbook);
            cellls.SetCellValue("");
            ICell cellsd = room.CreateCell(4);
            cellsd.CellStyle = getcellstyleYoubian(workbook);
            // Humidity is stored as a fraction and shown as a whole percent: "0.55" parses to
            // 0.55, times 100 gives 55, and Math.Round keeps 55. double.Parse follows the current
            // culture's decimal separator. It throws FormatException on empty or non-numeric text,
            // which stops the whole report.
            cellsd.SetCellValue(Math.Round(double.Parse(Base.basexiangduicoldorroom) * 100d));


            IRow surroundings = sheettr.CreateRow(5 + 10);
            ICell cellsurroundings = surroundings.CreateCell(1);
            cellsurroundings.CellStyle = getcellstyleYoubian(workbook);
            cellsurroundings.SetCellValue("Outdoor");
            ICell cellgprt = surroundings.CreateCell(2);
            cellgprt.CellStyle = getcellstyleYoubian(workbook);
            // The outdoor cooling row carries only the dry-bulb value; its wet-bulb and humidity
            // cells are written empty.
            cellgprt.SetCellValue(Base.baseganqiucoldorroomout);
            ICell cellls2 = surroundings.CreateCell(3);
            cellls2.CellStyle = getcellstyleYoubian(workbook);
            cellls2.SetCellValue("");
            ICell cellsd2 = surroundings.CreateCell(4);
            cellsd2.CellStyle = getcellstyleYoubian(workbook);
            cellsd2.SetCellValue("");

            // The heating block repeats the cooling layout seven rows lower: title in row 17,
            // captions in 19, units in 20, indoor values in 21 and outdoor values in 22.
            IRow jizai2 = sheettr.CreateRow(15 + 2);
            jizai2.Height = 800;
            ICell jizaikong2 = jizai2.CreateCell(1);
            jizaikong2.CellStyle = getcellstyleWubian(workbook);
            jizaikong2.SetCellValue("Heating");

            IRow jizai3 = sheettr.CreateRow(17 + 2);
            ICell jizaikong3 = jizai3.CreateCell(1);
            jizaikong3.CellStyle = getcellstyleYoubian(workbook);
            jizaikong3.SetCellValue("");
            ICell cellgqwd1 = jizai3.CreateCell(2);
            cellgqwd1.CellStyle = getcellstyleYoubian(workbook);
            cellgqwd1.SetCellValue("Dry Bulb Temp");
            ICell celllswd1 = jizai3.CreateCell(3);
            celllswd1.CellStyle = getcellstyleYoubian(workbook);
            celllswd1.SetCellValue("Wet Bulb Temp");
            ICell cellsdxd1 = jizai3.CreateCell(4);
            cellsdxd1.CellStyle = getcellstyleYoubian(workbook);
            cellsdxd1.SetCellValue("Relative Humidity");
            if (Init.UNIT == Init.UNIT_INTERNATIONVER)
            {
                IRow jizai4 = sheettr.CreateRow(18 + 2);
                 ICell cellgqwd4 = jizai4.CreateCell(1);
                cellgqwd4.CellStyle = getcellstyleYoubian(workbook);
                ICell celllswd4 = jizai4.CreateCell(2);
                celllswd4.CellStyle = getcellstyleYoubian(workbook);
                celllswd4.SetCellValue("(deg °C)");
                ICell cellsdxd4 = jizai4.CreateCell(3);
                cellsdxd4.CellStyle = getcellstyleYoubian(workbook);
                cellsdxd4.SetCellValue("(deg °C)");
                ICell cellsdxd40 = jizai4.CreateCell(4);
                cellsdxd40.CellStyle = getcellstyleYoubian(workbook);
                cellsdxd40.SetCellValue("(%)");
            }
            else
            {
                IRow jizai4 = sheettr.CreateRow(18 + 2);
                ICell cellgqwd4 = jizai4.CreateCell(1);
                cellgqwd4.CellStyle = getcellstyleYoubian(workbook);
                ICell celllswd4 = jizai4.CreateCell(2);
                celllswd4.CellStyle = getcellstyleYoubian(workbook);
                celllswd4.SetCellValue("(deg °F)");
                ICell cellsdxd4 = jizai4.CreateCell(3);
                cellsdxd4.CellStyle = getcellstyleYoubian(workbook);
                cellsdxd4.SetCellValue("(deg °F)");
                ICell cellsdxd40 = jizai4.CreateCell(4);
                cellsdxd40.CellStyle = getcellstyleYoubian(workbook);
                cellsdxd40.SetCellValue("(%)");
            }
      

            IRow room2 = sheettr.CreateRow(19 + 2);
            ICell cellnr2 = room2.CreateCell(1);
            cellnr2.CellStyle = getcellstyleYoubian(workbook);
            cellnr2.SetCellValue("Indoor");
            ICell cellgqt2 = room2.CreateCell(2);
            cellgqt2.CellStyle = getcellstyleYoubian(workbook);
            cellgqt2.SetCellValue(Base.baseganqiuhot);
            ICell hotincell3 = room2.CreateCell(3);
            hotincell3.CellStyle = getcellstyleYoubian(workbook);
            hotincell3.SetCellValue("");
            ICell hotincell4 = room2.CreateCell(4);
            hotincell4.CellStyle = getcellstyleYoubian(workbook);
            hotincell4.SetCellValue(Math.Round(double.Parse(Base.basexiangduicoldorroom) * 100d));


            IRow surroundings2 = sheettr.CreateRow(20 + 2);
            ICell cellsurroundings2 = surroundings2.CreateCell(1);
            cellsurroundings2.CellStyle = getcellstyleYoubian(workbook);
            cellsurroundings2.SetCellValue("Outdoor");
            ICell cellgprt2 = surroundings2.CreateCell(2);
            cellgprt2.CellStyle = getcellstyleYoubian(workbook);
            cellgprt2.SetCellValue(Base.baseganqiuhotout);
            ICell hotoutcell3 = surroundings2.CreateCell(3);
            hotoutcell3.CellStyle = getcellstyleYoubian(workbook);
            hotoutcell3.SetCellValue("");
            ICell hotoutcell4 = surroundings2.CreateCell(4);
            hotoutcell4.CellStyle = getcellstyleYoubian(workbook);
            // Outdoor heating humidity is read from Base.basexiangduihot, with the same
            // fraction-to-percent conversion and the same parse rules.
            hotoutcell4.SetCellValue(Math.Round(double.Parse(Base.basexiangduihot) * 100d));


            IRow part2 = sheettr.CreateRow(22+2);
            ICell celpart2 = part2.CreateCell(1);
            celpart2.CellStyle = getcellstyleDaziti(workbook);
            celpart2.SetCellValue("2.2  Power Supply");

            // The voltage, frequency and refrigerant values ("208V-230V", "60", "R410A") are fixed
            // text, not read from the design.
            IRow yudian = sheettr.CreateRow(24+2);
            ICell cellyd = yudian.CreateCell(1);
            cellyd.CellStyle = getcellstyleYoubian(workbook);
            cellyd.SetCellValue("Voltage");
            ICell cellyingx = yudian.CreateCell(2);
            cellyingx.CellStyle = getcellstyleYoubian(workbook);
            cellyingx.SetCellValue("208V-230V");

            IRow pinlv = sheettr.CreateRow(25+2);
            ICell cellpl = pinlv.CreateCell(1);
            cellpl.CellStyle = getcellstyleYoubian(workbook);
            cellpl.SetCellValue("Frequency");
            ICell cellyll = pinlv.CreateCell(2);
            cellyll.CellStyle = getcellstyleYoubian(workbook);
            cellyll.SetCellValue("60");

            IRow part3 = sheettr.CreateRow(27+2);
            ICell celpart3 = part3.CreateCell(1);
            celpart3.CellStyle = getcellstyleDaziti(workbook);
            celpart3.SetCellValue("2.3  Refrigerant");

            IRow lengmei = sheettr.CreateRow(29+2);
            ICell celllengmei = lengmei.CreateCell(1);
            celllengmei.CellStyle = getcellstyleYoubian(workbook);
            celllengmei.SetCellValue("Refrigerant");
            ICell cellyingxu = lengmei.CreateCell(2);
            cellyingxu.CellStyle = getcellstyleYoubian(workbook);
            cellyingxu.SetCellValue("R410A");
        }


        /// <summary>
        /// Builds the System sheet: capacity totals and their ratio, then an outdoor unit table, an
        /// indoor table with one row per placed unit, and a fresh-air header block. Totals are
        /// computed before any row is written. Tables from row 20 on are placed with the counter
        /// hang, so they move down as the outdoor model list grows.
        /// </summary>
        public static void getSystem(IWorkbook workbook, ISheet sheettr)
        {
            sheettr.PrintSetup.PaperSize = (short)9;
            sheettr.SetColumnWidth(1, 256 * 15);
            sheettr.SetColumnWidth(2, 256 * 15);
            sheettr.SetColumnWidth(3, 256 * 15);
            sheettr.SetColumnWidth(4, 256 * 15);
            sheettr.SetColumnWidth(5, 256 * 30);
            // The heading merge runs to column 7, wider than on the Proposal sheet, to match the
            // extra column width given to column 5.
            sheettr.AddMergedRegion(new CellRangeAddress(0, 0, 0, 7));
            sheettr.AddMergedRegion(new CellRangeAddress(4, 5, 1, 5));
            sheettr.AddMergedRegion(new CellRangeAddress(7, 8, 1, 5));
            sheettr.AddMergedRegion(new CellRangeAddress(10, 10, 1, 5));
            //公司抬头
            IRow parameter = sheettr.CreateRow(0);
            parameter.CreateCell(0).CellStyle.FillPattern = FillPattern.Squares;
            parameter.CreateCell(0).CellStyle.FillForegroundColor = parameter.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.Yellow.Index;
            parameter.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.White.Index;
            parameter.CreateCell(0).CellStyle.FillForegroundColor = HSSFColor.White.Index;
            parameter.Height = 400;
            ICell head = parameter.CreateCell(0);
            head.CellStyle = getcellstylehead(workbook);
            head.SetCellValue("System");

            byte[] bytes1 = File.ReadAllBytes(Application.StartupPath + "\\jalsato.jpg");
            int picId1 = workbook.AddPicture(bytes1, PictureType.JPEG);

            HSSFPatriarch patriarch = (HSSFPatriarch)sheettr.CreateDrawingPatriarch();
            HSSFClientAnchor anchor = new HSSFClientAnchor(0, 0, 1023, 0, 0, 1, 0, 2);
            HSSFPicture pict1 = (HSSFPicture)patriarch.CreatePicture(anchor, picId1);

            LowTempPipeForm formjiben = mainHome.getPipeline();
            Dictionary<string, int> ingeshu = formjiben.getAllIndoorModelToTypeDict();//获取内机个数
            Dictionary<string, int> outgeshu = formjiben.getAllOutdoorModelToTypeDict();//获取外机个数
            double neiji = 0;
            double waiji = 0;

            // Sums indoor capacity per unit: a model whose 制冷量英制 is "24" with count 2 adds 24
            // twice, 48 in total. Only the first row of the first table is read; an empty result
            // raises IndexOutOfRangeException. A count of 0 adds nothing, but the lookup still
            // runs.
            foreach (KeyValuePair<string, int> kv in ingeshu)//内机
            {
                DataSet ds = database.getAccessinordoor(3, kv.Key);
                for (int i = 0; i < kv.Value; i++)
                {
                    neiji += double.Parse(ds.Tables[0].Rows[0]["制冷量英制"].ToString());
                }
            }
            // Outdoor capacity uses the 额定制冷量 column, repeated per unit in the same way. waiji
            // holds the raw column total, and the lines below divide it by 1000 before comparing
            // it with neiji.
            foreach (KeyValuePair<string, int> kv in outgeshu)//外机
            {
                DataSet ds = database.getAccessinordoor(4, kv.Key);
                for (int i = 0; i < kv.Value; i++)
                {
                    waiji += double.Parse(ds.Tables[0].Rows[0]["额定制冷量"].ToString());
                }
            }

            //第二行
            IRow biaoge = sheettr.CreateRow(2);
            ICell guan = biaoge.CreateCell(0);
            guan.CellStyle = getcellstyleKuang(workbook);
            guan.SetCellValue("Change for");
            ICell yong = biaoge.CreateCell(1);
            yong.CellStyle = getcellstyleKuang(workbook);
            yong.SetCellValue("Life");

            //第三行
            IRow part1 = sheettr.CreateRow(4);
            ICell celpart1 = part1.CreateCell(1);
            celpart1.CellStyle = getcellstyleDaziti(workbook);
            celpart1.SetCellValue("Part 3     System");

            //第四行
            IRow rongliangbili = sheettr.CreateRow(7);
            ICell cellrongliangbili = rongliangbili.CreateCell(1);
            cellrongliangbili.CellStyle = getcellstyleDaziti(workbook);
            cellrongliangbili.SetCellValue("3.1  Unit Output");

            //第五行
            IRow neizaijieguo = sheettr.CreateRow(10);
            neizaijieguo.Height = 600;
            ICell cellneizaijieguo = neizaijieguo.CreateCell(1);
            cellneizaijieguo.CellStyle = getcellstyleWubian(workbook);
            cellneizaijieguo.SetCellValue("Indoor/Outdoor Capacity Ratio");


            //第六行
            sheettr.AddMergedRegion(new CellRangeAddress(12, 12, 1, 2));
            sheettr.AddMergedRegion(new CellRangeAddress(12, 12, 3, 4));
            IRow feidao = sheettr.CreateRow(12);
            ICell celfeidao = feidao.CreateCell(1);
            celfeidao.CellStyle = getcellstyleYoubian(workbook);
            celfeidao.SetCellValue("Total capacity of ODU(MBH)");
            ICell cellwaijirongliang = feidao.CreateCell(2);
            cellwaijirongliang.CellStyle = getcellstyleYoubian(workbook);
            ICell cellFerenceJiFenGuan = feidao.CreateCell(3);
            cellFerenceJiFenGuan.CellStyle = getcellstyleYoubian(workbook);
            cellFerenceJiFenGuan.SetCellValue("Total capacity of IDU(MBH)");
            ICell cellZhuGuan = feidao.CreateCell(4);
            cellZhuGuan.CellStyle = getcellstyleYoubian(workbook);
            ICell cellrongliang = feidao.CreateCell(5);
            cellrongliang.CellStyle = getcellstyleYoubian(workbook);
            cellrongliang.SetCellValue("Indoor/Outdoor Capacity Ratio");


            //第七行
            sheettr.AddMergedRegion(new CellRangeAddress(13, 13, 1, 2));
            sheettr.AddMergedRegion(new CellRangeAddress(13, 13, 3, 4));
            IRow feidaoshuju = sheettr.CreateRow(13);
            ICell cellfeidaoshuju = feidaoshuju.CreateCell(1);
            cellfeidaoshuju.CellStyle = getcellstyleYoubian(workbook);
            // Writes the outdoor total divided by 1000 as a number, so 60000 becomes 60.
            cellfeidaoshuju.SetCellValue(waiji / 1000);
            ICell cellneijirongliang = feidaoshuju.CreateCell(2);
            cellneijirongliang.CellStyle = getcellstyleYoubian(workbook);
            ICell cellgfjd = feidaoshuju.CreateCell(3);
            cellgfjd.CellStyle = getcellstyleYoubian(workbook);
            // The indoor total is written as summed, with no division.
            cellgfjd.SetCellValue(neiji);
            ICell cellgznx = feidaoshuju.CreateCell(4);
            cellgznx.CellStyle = getcellstyleYoubian(workbook);
            ICell cellrongliangg = feidaoshuju.CreateCell(5);
            cellrongliangg.CellStyle = getcellstyleYoubian(workbook);
            // Computes the indoor-to-outdoor capacity ratio, rounded to two decimals. With neiji
            // 48 and waiji 60000: 48 * 1000 / 60000 = 0.8. When waiji is 0, the double division
            // gives Infinity (or NaN when neiji is also 0) instead of throwing.
            double bilibian = Math.Round(neiji * 1000 / waiji, 2);
            cellrongliangg.SetCellValue(bilibian);


            //第八行
            sheettr.AddMergedRegion(new CellRangeAddress(15, 15, 1, 6));
            IRow rowwaiji = sheettr.CreateRow(15);
            rowwaiji.Height = 600;
            ICell celrowwaiiji = rowwaiji.CreateCell(1);
            celrowwaiiji.CellStyle = getcellstyleWubian(workbook);
            celrowwaiiji.SetCellValue("Outdoor Unit");

            // The outdoor header takes rows 17 to 19: captions in 17, the
            // "(Rated/Revised/Sensible)" note merged over columns 2–5 in 18, and units in 19.
            // Column 1 is merged down all three rows.
            sheettr.AddMergedRegion(new CellRangeAddress(17, 19, 1, 1));
            IRow waijibiaotou = sheettr.CreateRow(17);
            ICell cellwaiji = waijibiaotou.CreateCell(1);
            cellwaiji.CellStyle = getcellstyleYoubian(workbook);
            cellwaiji.SetCellValue("Model");
            ICell cellwaijirong = waijibiaotou.CreateCell(2);
            cellwaijirong.CellStyle = getcellstyleYoubian(workbook);
            cellwaijirong.SetCellValue("Cooling Capacity");
            ICell cellwaijizhire = waijibiaotou.CreateCell(3);
            cellwaijizhire.CellStyle = getcellstyleYoubian(workbook);
            cellwaijizhire.SetCellValue("Heating Capacity");
            ICell cellwaijilengliang = waijibiaotou.CreateCell(4);
            cellwaijilengliang.CellStyle = getcellstyleYoubian(workbook);
            cellwaijilengliang.SetCellValue("Cooling Input Power");
            ICell cellwaijin = waijibiaotou.CreateCell(5);
            cellwaijin.CellStyle = getcellstyleYoubian(workbook);
            cellwaijin.SetCellValue("Heating Input Power");


            sheettr.AddMergedRegion(new CellRangeAddress(18, 18, 2, 5));
            IRow rowoutrated = sheettr.CreateRow(18);
            ICell outratedcell1 = rowoutrated.CreateCell(1);
            outratedcell1.CellStyle = getcellstyleYoubian(workbook);
            ICell outratedcell2 = rowoutrated.CreateCell(2);
            outratedcell2.CellStyle = getcellstyleYoubian(workbook);
            outratedcell2.SetCellValue("(Rated/Revised/Sensible)");
            ICell outratedcell3 = rowoutrated.CreateCell(3);
            outratedcell3.CellStyle = getcellstyleYoubian(workbook);
            ICell outratedcell4 = rowoutrated.CreateCell(4);
            outratedcell4.CellStyle = getcellstyleYoubian(workbook);
            ICell outratedcell5 = rowoutrated.CreateCell(5);
            outratedcell5.CellStyle = getcellstyleYoubian(workbook);


            IRow rowoutunit = sheettr.CreateRow(19);
            ICell outunitcell1 = rowoutunit.CreateCell(1);
            outunitcell1.CellStyle = getcellstyleYoubian(workbook);
            outunitcell1.SetCellValue("Model");
            ICell outunitcell2 = rowoutunit.CreateCell(2);
            outunitcell2.CellStyle = getcellstyleYoubian(workbook);
            outunitcell2.SetCellValue("MBH");
            ICell outunitcell3 = rowoutunit.CreateCell(3);
            outunitcell3.CellStyle = getcellstyleYoubian(workbook);
            outunitcell3.SetCellValue("MBH");
            ICell outunitcell4 = rowoutunit.CreateCell(4);
            outunitcell4.CellStyle = getcellstyleYoubian(workbook);
            outunitcell4.SetCellValue("kW");
            ICell outunitcell5 = rowoutunit.CreateCell(5);
            outunitcell5.CellStyle = getcellstyleYoubian(workbook);
            outunitcell5.SetCellValue("kW");


            // Outdoor data starts at row 20, with one row per model (not per unit), in dictionary
            // enumeration order.
            int hang = 20;
            foreach (KeyValuePair<string, int> kv in outgeshu)
            {
                DataSet ds = database.getAccessinordoor(4, kv.Key);
                IRow datarow = sheettr.CreateRow(hang);
                ICell cell1 = datarow.CreateCell(1);
                cell1.CellStyle = getcellstyleYoubian(workbook);
                cell1.SetCellValue(kv.Key);
                ICell cell2 = datarow.CreateCell(2);
                cell2.CellStyle = getcellstyleYoubian(workbook);
                // int.Parse followed by integer division by 1000 truncates: 96500 becomes 96 and
                // 999 becomes 0. int.Parse throws FormatException if the stored value has a
                // decimal point or other non-integer text.
                cell2.SetCellValue((int.Parse(ds.Tables[0].Rows[0]["标称制冷量"].ToString()) / 1000).ToString());
                ICell cell3 = datarow.CreateCell(3);
                cell3.CellStyle = getcellstyleYoubian(workbook);
                cell3.SetCellValue((int.Parse(ds.Tables[0].Rows[0]["标称制热量"].ToString()) / 1000).ToString());
                ICell cell4 = datarow.CreateCell(4);
                cell4.CellStyle = getcellstyleYoubian(workbook);
                // The input power values are copied as stored text, with no scaling.
                cell4.SetCellValue(ds.Tables[0].Rows[0]["制冷功率输入"].ToString());
                ICell cell5 = datarow.CreateCell(5);
                cell5.CellStyle = getcellstyleYoubian(workbook);
                cell5.SetCellValue(ds.Tables[0].Rows[0]["制热功率输入"].ToString());
                hang += 1;
            }
            // hang += 2 leaves one blank row after the last outdoor model, and the next += 2
            // leaves one more before the header. With three outdoor models, data fills rows 20–22,
            // the "Indoor Unit" title lands in row 25 and the header in row 27.
            hang += 2;
            sheettr.AddMergedRegion(new CellRangeAddress(hang, hang, 1, 6));
            IRow rowneiji = sheettr.CreateRow(hang);
            rowneiji.Height = 600;
            ICell celrowneiji = rowneiji.CreateCell(1);
            celrowneiji.CellStyle = getcellstyleWubian(workbook);
            celrowneiji.SetCellValue("Indoor Unit");
            hang += 2;
            // These merges are relative to hang. Columns 1 and 5 span the header, note and unit
            // rows. Column 4 spans the header and note rows, so only its "MBH" unit cell shows on
            // its own.
            sheettr.AddMergedRegion(new CellRangeAddress(hang, hang + 2, 1, 1));
            sheettr.AddMergedRegion(new CellRangeAddress(hang, hang + 2, 5, 5));
            sheettr.AddMergedRegion(new CellRangeAddress(hang, hang + 1, 4, 4));
            IRow neijibiaotou = sheettr.CreateRow(hang);
            ICell cellneiji = neijibiaotou.CreateCell(1);
            cellneiji.CellStyle = getcellstyleYoubian(workbook);
            cellneiji.SetCellValue("Model");
            ICell cellneijirong = neijibiaotou.CreateCell(2);
            cellneijirong.CellStyle = getcellstyleYoubian(workbook);
            cellneijirong.SetCellValue("Cooling Capacity");
            ICell cellneijizhire = neijibiaotou.CreateCell(3);
            cellneijizhire.CellStyle = getcellstyleYoubian(workbook);
            cellneijizhire.SetCellValue("Heating Capacity");
            ICell cellneijikeng = neijibiaotou.CreateCell(4);
            cellneijikeng.CellStyle = getcellstyleYoubian(workbook);
            cellneijikeng.SetCellValue("Allocated Load(Cooling / Heating)");
            ICell cellneijishuoming = neijibiaotou.CreateCell(5);
            cellneijishuoming.CellStyle = getcellstyleYoubian(workbook);
            cellneijishuoming.SetCellValue("Descriptionr");

            hang += 1;
            sheettr.AddMergedRegion(new CellRangeAddress(hang, hang, 2, 3));
            IRow rowinrated = sheettr.CreateRow(hang);
            ICell inratedcell1 = rowinrated.CreateCell(1);
            inratedcell1.CellStyle = getcellstyleYoubian(workbook);
            ICell inratedcell2 = rowinrated.CreateCell(2);
            inratedcell2.CellStyle = getcellstyleYoubian(workbook);
            inratedcell2.SetCellValue("(Rated/Revised/Sensible)");
            ICell inratedcell3 = rowinrated.CreateCell(3);
            inratedcell3.CellStyle = getcellstyleYoubian(workbook);
            ICell inratedcell4 = rowinrated.CreateCell(4);
            inratedcell4.CellStyle = getcellstyleYoubian(workbook);
            ICell inratedcell5 = rowinrated.CreateCell(5);
            inratedcell5.CellStyle = getcellstyleYoubian(workbook);

            hang += 1;
            IRow rowinunit = sheettr.CreateRow(hang);
            ICell inunitcell1 = rowinunit.CreateCell(1);
            inunitcell1.CellStyle = getcellstyleYoubian(workbook);
            ICell inunitcell2 = rowinunit.CreateCell(2);
            inunitcell2.CellStyle = getcellstyleYoubian(workbook);
            inunitcell2.SetCellValue("MBH");
            ICell inunitcell3 = rowinunit.CreateCell(3);
            inunitcell3.CellStyle = getcellstyleYoubian(workbook);
            inunitcell3.SetCellValue("MBH");
            ICell inunitcell4 = rowinunit.CreateCell(4);
            inunitcell4.CellStyle = getcellstyleYoubian(workbook);
            inunitcell4.SetCellValue("MBH");
            ICell inunitcell5 = rowinunit.CreateCell(5);
            inunitcell5.CellStyle = getcellstyleYoubian(workbook);
           
            hang += 1;
            // Unlike the tables above, this one lists every placed indoor unit. Each node's model
            // is looked up by node name, so a model used three times gives three rows.
            // node.cooling picks which half of the cooling/heating pair shows allocatedLoad; the
            // other half shows "--".
            List<WindowsApplication1.util.BlockNode> indoorlistall = formjiben.getAllIndoorList();
            foreach (WindowsApplication1.util.BlockNode node in indoorlistall)
            { 
                string s= formjiben.getIndoorModel(node.getNodeName());
                DataSet ds = database.getAccessinordoor(3, s);
                IRow datarow = sheettr.CreateRow(hang);
                ICell cell1 = datarow.CreateCell(1);
                cell1.CellStyle = getcellstyleYoubian(workbook);
                cell1.SetCellValue(s);
                ICell cell2 = datarow.CreateCell(2);
                cell2.CellStyle = getcellstyleYoubian(workbook);
                cell2.SetCellValue(ds.Tables[0].Rows[0]["制冷量英制"].ToString());
                ICell cell3 = datarow.CreateCell(3);
                cell3.CellStyle = getcellstyleYoubian(workbook);
                cell3.SetCellValue(ds.Tables[0].Rows[0]["制热量英制"].ToString());
                ICell cell4 = datarow.CreateCell(4);
                cell4.CellStyle = getcellstyleYoubian(workbook);
                // With allocatedLoad 12, the cell reads "12/--" when cooling is true and "--/12"
                // otherwise. The value is joined as text.
                if (node.cooling)
                {
                    cell4.SetCellValue(node.allocatedLoad + "/--");
                } else
                {
                    cell4.SetCellValue("--/" + node.allocatedLoad);
                }
                ICell cell5 = datarow.CreateCell(5);
                cell5.CellStyle = getcellstyleYoubian(workbook);
                cell5.SetCellValue("");
                hang += 1;
            }
            // The Fresh air block uses the same spacing: a blank row, then a 600-twip title merged
            // over columns 1–6, another blank row, and a two-row header whose columns 1 and 4–5
            // are merged downward.
            hang += 2;
            sheettr.AddMergedRegion(new CellRangeAddress(hang, hang, 1, 6));
            IRow rowfresh = sheettr.CreateRow(hang);
            rowfresh.Height = 600;
            ICell cellfresh = rowfresh.CreateCell(1);
            cellfresh.CellStyle = getcellstyleWubian(workbook);
            cellfresh.SetCellValue("Fresh air");
            hang += 2;
            sheettr.AddMergedRegion(new CellRangeAddress(hang, hang + 1, 1, 1));
            sheettr.AddMergedRegion(new CellRangeAddress(hang, hang + 1, 4, 5));
            IRow rowfreshtitle = sheettr.CreateRow(hang);
            ICell freshtitlecell1 = rowfreshtitle.CreateCell(1);
            freshtitlecell1.CellStyle = getcellstyleYoubian(workbook);
            freshtitlecell1.SetCellValue("Model");
            ICell freshtitlecell2 = rowfreshtitle.CreateCell(2);
            freshtitlecell2.CellStyle = getcellstyleYoubian(workbook);
            freshtitlecell2.SetCellValue("Rated air flow");
            ICell freshtitlecell3 = rowfreshtitle.CreateCell(3);
            freshtitlecell3.CellStyle = getcellstyleYoubian(workbook);
            freshtitlecell3.SetCellValue("Designed air flow");
            ICell freshtitlecell4 = rowfreshtitle.CreateCell(4);
            freshtitlecell4.CellStyle = getcellstyleYoubian(workbook);
            freshtitlecell4.SetCellValue("Description");
            ICell freshtitlecell5 = rowfreshtitle.CreateCell(5);
            freshtitlecell5.CellStyle = getcellstyleYoubian(workbook);
            hang += 1;

            IRow rowfreshunit = sheettr.CreateRow(hang);
            ICell freshunitcell1 = rowfreshunit.CreateCell(1);
            freshunitcell1.CellStyle = getcellstyleYoubian(workbook);
            ICell freshunitcell2 = rowfreshunit.CreateCell(2);
            freshunitcell2.CellStyle = getcellstyleYoubian(workbook);
            freshunitcell2.SetCellValue("cfm");
            ICell freshunitcell3 = rowfreshunit.CreateCell(3);
            freshunitcell3.CellStyle = getcellstyleYoubian(workbook);
            freshunitcell3.SetCellValue("cfm");
            ICell freshunitcell4 = rowfreshunit.CreateCell(4);
            freshunitcell4.CellStyle = getcellstyleYoubian(workbook);
            ICell freshunitcell5 = rowfreshunit.CreateCell(5);
            freshunitcell5.CellStyle = getcellstyleYoubian(workbook);
            hang += 1;
        }


        /// <summary>
        /// Builds the IDU SPEC sheet: a header in row 3 and one row per indoor model from row 4,
        /// each cell copied as text from the first database row for that model. The ten columns map
        /// one-to-one to database columns. Adding a column therefore needs both a header cell and a
        /// row cell at the same index.
        /// </summary>
        public static void getIndoor(IWorkbook workbook, ISheet sheettr)
        {
            sheettr.SetColumnWidth(0, 256 * 20);
            sheettr.SetColumnWidth(1, 256 * 15);
            sheettr.SetColumnWidth(2, 256 * 15);
            sheettr.SetColumnWidth(3, 256 * 15);
            sheettr.SetColumnWidth(4, 256 * 15);
            sheettr.SetColumnWidth(5, 256 * 15);
            sheettr.SetColumnWidth(6, 256 * 20);
            sheettr.SetColumnWidth(7, 256 * 15);
            sheettr.SetColumnWidth(8, 256 * 20);
            sheettr.SetColumnWidth(9, 256 * 20);
            sheettr.AddMergedRegion(new CellRangeAddress(0, 0, 0, 7));
            //公司抬头
            IRow parameter = sheettr.CreateRow(0);
            parameter.CreateCell(0).CellStyle.FillPattern = FillPattern.Squares;
            parameter.CreateCell(0).CellStyle.FillForegroundColor = parameter.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.Yellow.Index;
            parameter.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.White.Index;
            parameter.CreateCell(0).CellStyle.FillForegroundColor = HSSFColor.White.Index;
            parameter.Height = 400;
            ICell head = parameter.CreateCell(0);
            head.CellStyle = getcellstylehead(workbook);
            head.SetCellValue("Indoor");


            byte[] bytes1 = File.ReadAllBytes(Application.StartupPath + "\\jalsato.jpg");
            int picId1 = workbook.AddPicture(bytes1, PictureType.JPEG);
            HSSFPatriarch patriarch = (HSSFPatriarch)sheettr.CreateDrawingPatriarch();
            HSSFClientAnchor anchor = new HSSFClientAnchor(0, 0, 1023, 0, 0, 1, 0, 2);
            HSSFPicture pict1 = (HSSFPicture)patriarch.CreatePicture(anchor, picId1);


            // Unlike the other sheets, which split the label over two cells, this sheet writes
            // "Change for Life" into a single cell.
            IRow guanx = sheettr.CreateRow(2);
            ICell cellguanx = guanx.CreateCell(0);
            cellguanx.CellStyle = getcellstyleKuang(workbook);
            cellguanx.SetCellValue("Change for Life");

            // hangshu is the next data row; starting it at 4 puts the first model directly under
            // the header.
            int hangshu = 4;

            IRow header = sheettr.CreateRow(3);
            ICell celheader = header.CreateCell(0);
            celheader.CellStyle = getcellstyleYoubian(workbook);
            celheader.SetCellValue("Indoor Model");
            ICell cellrongliang = header.CreateCell(1);
            cellrongliang.CellStyle = getcellstyleYoubian(workbook);
            cellrongliang.SetCellValue("Cooling Capacity MBH");
            ICell cellre = header.CreateCell(2);
            cellre.CellStyle = getcellstyleYoubian(workbook);
            cellre.SetCellValue("Heating Capacity MBH");
            ICell cellfenglaing = header.CreateCell(3);
            cellfenglaing.CellStyle = getcellstyleYoubian(workbook);
            cellfenglaing.SetCellValue("Air Volume (CFM)");
            ICell cellke = header.CreateCell(4);
            cellke.CellStyle = getcellstyleYoubian(workbook);
            cellke.SetCellValue("Static pressure(Pa)");
            ICell cellzhaoliagn = header.CreateCell(5);
            cellzhaoliagn.CellStyle = getcellstyleYoubian(workbook);
            cellzhaoliagn.SetCellValue("Sound pressure(dB(A))");
            ICell cellxingzhuang = header.CreateCell(6);
            cellxingzhuang.CellStyle = getcellstyleYoubian(workbook);
            cellxingzhuang.SetCellValue("Dimension(inch)");
            ICell cellxingzhua = header.CreateCell(7);
            cellxingzhua.CellStyle = getcellstyleYoubian(workbook);
            cellxingzhua.SetCellValue("Power Supply");
            ICell cellxingza = header.CreateCell(8);
            cellxingza.CellStyle = getcellstyleYoubian(workbook);
            cellxingza.SetCellValue("Minimum current(A)");
            ICell cellxingz = header.CreateCell(9);
            cellxingz.CellStyle = getcellstyleYoubian(workbook);
            cellxingz.SetCellValue("Fusing current(A)");

            LowTempPipeForm formjiben = mainHome.getPipeline();
            Dictionary<string, int> ingeshu = formjiben.getAllIndoorModelToTypeDict();//获取内机个数

            foreach (KeyValuePair<string, int> kv in ingeshu)//内机
            {
                
                // The lookup runs once per model. Values are written with ToString(), so numbers
                // land as text cells that SUM ignores. Rows[0] must exist, otherwise
                // IndexOutOfRangeException ends the report.
                DataSet ds = database.getAccessinordoor(3, kv.Key);

                IRow jiantou = sheettr.CreateRow(hangshu);
                ICell celneijiup = jiantou.CreateCell(0);
                celneijiup.CellStyle = getcellstyleYoubian(workbook);
                celneijiup.SetCellValue(kv.Key);
                ICell celrongliangup = jiantou.CreateCell(1);
                celrongliangup.CellStyle = getcellstyleYoubian(workbook);
                celrongliangup.SetCellValue(ds.Tables[0].Rows[0]["制冷量英制"].ToString());
                ICell cellrerup = jiantou.CreateCell(2);
                cellrerup.CellStyle = getcellstyleYoubian(workbook);
                cellrerup.SetCellValue(ds.Tables[0].Rows[0]["制热量英制"].ToString());
                ICell cellfenglaingup = jiantou.CreateCell(3);
                cellfenglaingup.CellStyle = getcellstyleYoubian(workbook);
                cellfenglaingup.SetCellValue(ds.Tables[0].Rows[0]["风量英制"].ToString());
                ICell cellkeup = jiantou.CreateCell(4);
                cellkeup.CellStyle = getcellstyleYoubian(workbook);
                cellkeup.SetCellValue(ds.Tables[0].Rows[0]["静压"].ToString());
                ICell cellzhaoliagnup = jiantou.CreateCell(5);
                cellzhaoliagnup.CellStyle = getcellstyleYoubian(workbook);
                cellzhaoliagnup.SetCellValue(ds.Tables[0].Rows[0]["噪音级"].ToString());
                ICell cellxingzhuangup = jiantou.CreateCell(6);
                cellxingzhuangup.CellStyle = getcellstyleYoubian(workbook);
                cellxingzhuangup.SetCellValue(ds.Tables[0].Rows[0]["外形英制"].ToString());
                ICell cellxingzhuaup = jiantou.CreateCell(7);
                cellxingzhuaup.CellStyle = getcellstyleYoubian(workbook);
                cellxingzhuaup.SetCellValue(ds.Tables[0].Rows[0]["电源"].ToString());
                ICell cellxingzaup = jiantou.CreateCell(8);
                cellxingzaup.CellStyle = getcellstyleYoubian(workbook);
                cellxingzaup.SetCellValue(ds.Tables[0].Rows[0]["最小电流"].ToString());
                ICell cellxingzup = jiantou.CreateCell(9);
                cellxingzup.CellStyle = getcellstyleYoubian(workbook);
                cellxingzup.SetCellValue(ds.Tables[0].Rows[0]["熔断电流"].ToString());
                hangshu += 1;
            }


        }

        /// <summary>
        /// Builds the ODU SPEC sheet the same way as getIndoor, with eight columns per outdoor
        /// model. The four capacity columns are divided by 1000 with integer division before being
        /// written as text. Power inputs and air flow are copied unchanged.
        /// </summary>
        public static void getOutdoor(IWorkbook workbook, ISheet sheettr)
        {
            sheettr.SetColumnWidth(0, 256 * 20);
            sheettr.SetColumnWidth(1, 256 * 20);
            sheettr.SetColumnWidth(2, 256 * 20);
            sheettr.SetColumnWidth(3, 256 * 20);
            sheettr.SetColumnWidth(4, 256 * 20);
            sheettr.SetColumnWidth(5, 256 * 20);
            sheettr.SetColumnWidth(6, 256 * 20);
            sheettr.SetColumnWidth(7, 256 * 20);
            sheettr.SetColumnWidth(8, 256 * 20);
            sheettr.SetColumnWidth(9, 256 * 20);
            sheettr.AddMergedRegion(new CellRangeAddress(0, 0, 0, 7));
            //公司抬头
            IRow parameter = sheettr.CreateRow(0);
            parameter.CreateCell(0).CellStyle.FillPattern = FillPattern.Squares;
            parameter.CreateCell(0).CellStyle.FillForegroundColor = parameter.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.Yellow.Index;
            parameter.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.White.Index;
            parameter.CreateCell(0).CellStyle.FillForegroundColor = HSSFColor.White.Index;
            parameter.Height = 400;
            ICell head = parameter.CreateCell(0);
            head.CellStyle = getcellstylehead(workbook);
            head.SetCellValue("Outdoor");

            byte[] bytes1 = File.ReadAllBytes(Application.StartupPath + "\\jalsato.jpg");
            int picId1 = workbook.AddPicture(bytes1, PictureType.JPEG);
            HSSFPatriarch patriarch = (HSSFPatriarch)sheettr.CreateDrawingPatriarch();
            HSSFClientAnchor anchor = new HSSFClientAnchor(0, 0, 1023, 0, 0, 1, 0, 2);
            HSSFPicture pict1 = (HSSFPicture)patriarch.CreatePicture(anchor, picId1);

            IRow guanx = sheettr.CreateRow(2);
            ICell cellguanx = guanx.CreateCell(0);
            cellguanx.CellStyle = getcellstyleKuang(workbook);
            cellguanx.SetCellValue("Change for Life");

            int hangshu = 4;

            IRow header = sheettr.CreateRow(3);
            ICell celheader = header.CreateCell(0);
            celheader.CellStyle = getcellstyleYoubian(workbook);
            celheader.SetCellValue("Outdoor Model");
            ICell cellrongliang = header.CreateCell(1);
            cellrongliang.CellStyle = getcellstyleYoubian(workbook);
            cellrongliang.SetCellValue("Nominal Cooling capacity (btu/h)");
            ICell cellre = header.CreateCell(2);
            cellre.CellStyle = getcellstyleYoubian(workbook);
            cellre.SetCellValue("Rated Cooling capacity(btu/h)");
            ICell cellfenglaing = header.CreateCell(3);
            cellfenglaing.CellStyle = getcellstyleYoubian(workbook);
            cellfenglaing.SetCellValue("Power input of cooling(KW)");
            ICell cellke = header.CreateCell(4);
            cellke.CellStyle = getcellstyleYoubian(workbook);
            cellke.SetCellValue("Nominal heating capacity(btu/h)");
            ICell cellzhaoliagn = header.CreateCell(5);
            cellzhaoliagn.CellStyle = getcellstyleYoubian(workbook);
            cellzhaoliagn.SetCellValue("Rated heating capacity(btu/h)");
            ICell cellxingzhuang = header.CreateCell(6);
            cellxingzhuang.CellStyle = getcellstyleYoubian(workbook);
            cellxingzhuang.SetCellValue("Power input of heating(KW)");
            ICell cellxingzhua = header.CreateCell(7);
            cellxingzhua.CellStyle = getcellstyleYoubian(workbook);
            cellxingzhua.SetCellValue("Air mass flow of Imperial unit System(cfm)");
            LowTempPipeForm form = mainHome.getPipeline();
            Dictionary<string, int> outgeshu = form.getAllOutdoorModelToTypeDict();//获取外机个数
            foreach (KeyValuePair<string, int> kv in outgeshu)//外机
            {
                // The first argument 3 is used for indoor model lookups in this file and 4 for
                // outdoor ones. Each outdoor model is looked up once, whatever its count.
                DataSet ds = database.getAccessinordoor(4, kv.Key);

                IRow jiantou = sheettr.CreateRow(hangshu);
                ICell cellwaijiup = jiantou.CreateCell(0);
                cellwaijiup.CellStyle = getcellstyleYoubian(workbook);
                cellwaijiup.SetCellValue(kv.Key);
                ICell cellrongliangup = jiantou.CreateCell(1);
                cellrongliangup.CellStyle = getcellstyleYoubian(workbook);
                // The division truncates: a stored 120000 becomes "120" and 119999 becomes "119".
                // All four capacity columns must hold integer text for int.Parse to succeed.
                cellrongliangup.SetCellValue((int.Parse(ds.Tables[0].Rows[0]["标称制冷量"].ToString()) / 1000).ToString());
                ICell cellrerup = jiantou.CreateCell(2);
                cellrerup.CellStyle = getcellstyleYoubian(workbook);
                cellrerup.SetCellValue((int.Parse(ds.Tables[0].Rows[0]["额定制冷量"].ToString()) / 1000).ToString());
                ICell cellfenglaingup = jiantou.CreateCell(3);
                cellfenglaingup.CellStyle = getcellstyleYoubian(workbook);
                cellfenglaingup.SetCellValue(ds.Tables[0].Rows[0]["制冷功率输入"].ToString());
                ICell cellkeup = jiantou.CreateCell(4);
                cellkeup.CellStyle = getcellstyleYoubian(workbook);
                cellkeup.SetCellValue((int.Parse(ds.Tables[0].Rows[0]["标称制热量"].ToString()) / 1000).ToString());
                ICell cellzhireliangup = jiantou.CreateCell(5);
                cellzhireliangup.CellStyle = getcellstyleYoubian(workbook);
                cellzhireliangup.SetCellValue((int.Parse(ds.Tables[0].Rows[0]["额定制热量"].ToString()) / 1000).ToString());
                ICell cellzhaoliagnup = jiantou.CreateCell(6);
                cellzhaoliagnup.CellStyle = getcellstyleYoubian(workbook);
                cellzhaoliagnup.SetCellValue(ds.Tables[0].Rows[0]["制热功率输入"].ToString());
                ICell cellxingzhuangup = jiantou.CreateCell(7);
                cellxingzhuangup.CellStyle = getcellstyleYoubian(workbook);
                cellxingzhuangup.SetCellValue(ds.Tables[0].Rows[0]["空气流量英制"].ToString());
                hangshu += 1;
            }

        }



        /// <summary>
        /// Builds the Piping sheet in three parts. A per-pipe table starts at row 10. A
        /// limit/actual table follows at rows fixed by the pipe count n (14 + n to 28 + n). Size
        /// totals and branch counts are listed from row 33 + n with a running counter. Limits and
        /// actual lengths come from length items keyed by type text, so the lookups below depend on
        /// the exact English keys the pipeline form produces.
        /// </summary>
        public static void getPiping(IWorkbook workbook, ISheet sheettr)
        {
            sheettr.PrintSetup.PaperSize = (short)9;
            sheettr.AddMergedRegion(new CellRangeAddress(4, 5, 1, 5));
            sheettr.AddMergedRegion(new CellRangeAddress(6, 6, 1, 5));

            sheettr.SetColumnWidth(3, 256 * 20);
            sheettr.SetColumnWidth(2, 256 * 20);
            sheettr.SetColumnWidth(4, 256 * 20);
            sheettr.SetColumnWidth(5, 256 * 20);
            sheettr.SetColumnWidth(6, 256 * 20);
            sheettr.AddMergedRegion(new CellRangeAddress(0, 0, 0, 6));
            IRow parameter = sheettr.CreateRow(0);
            parameter.CreateCell(0).CellStyle.FillPattern = FillPattern.Squares;
            parameter.CreateCell(0).CellStyle.FillForegroundColor = parameter.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.Yellow.Index;
            parameter.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.White.Index;
            parameter.CreateCell(0).CellStyle.FillForegroundColor = HSSFColor.White.Index;
            parameter.Height = 400;
            ICell head = parameter.CreateCell(0);
            head.CellStyle = getcellstylehead(workbook);
            head.SetCellValue("Piping");

            byte[] bytes1 = File.ReadAllBytes(Application.StartupPath + "\\jalsato.jpg");
            int picId1 = workbook.AddPicture(bytes1, PictureType.JPEG);

            HSSFPatriarch patriarch = (HSSFPatriarch)sheettr.CreateDrawingPatriarch();
            HSSFClientAnchor anchor = new HSSFClientAnchor(0, 0, 1023, 0, 0, 1, 0, 2);
            HSSFPicture pict1 = (HSSFPicture)patriarch.CreatePicture(anchor, picId1);

            //第二行
            IRow biaoge = sheettr.CreateRow(2);
            ICell guan = biaoge.CreateCell(0);
            guan.CellStyle = getcellstyleKuang(workbook);
            guan.SetCellValue("Change for");
            ICell yong = biaoge.CreateCell(1);
            yong.CellStyle = getcellstyleKuang(workbook);
            yong.SetCellValue("Life");


            //第三行
            IRow part1 = sheettr.CreateRow(4);
            ICell celpart1 = part1.CreateCell(1);
            celpart1.CellStyle = getcellstyleDaziti(workbook);
            celpart1.SetCellValue("3.2  Piping List");
            LowTempPipeForm form = mainHome.getPipeline();
            // dzulist maps a system index to that system's length items. The loop below turns it
            // into key, a list holding one type-to-item dictionary per system.
            Dictionary<int, List<SystemCheck_Lowtemp.LengthItem>> dzulist = form.getLengthInfoOfAllSystems();
            List<Dictionary<string, SystemCheck_Lowtemp.LengthItem>> key = new List<Dictionary<string, SystemCheck_Lowtemp.LengthItem>>();
            Dictionary<string, SystemCheck_Lowtemp.LengthItem> hehe = new Dictionary<string, SystemCheck_Lowtemp.LengthItem>();

            // Reads dzulist[i] for i from 0 to Count - 1, so the keys must be exactly 0, 1, 2 and
            // so on; a gap raises KeyNotFoundException. Within one system, two items with the same
            // getType() make hehe.Add throw ArgumentException.
            for (int i = 0; i < dzulist.Count; i++)
            {
                List<SystemCheck_Lowtemp.LengthItem> dzu = dzulist[i];
                hehe = new Dictionary<string, SystemCheck_Lowtemp.LengthItem>();
                for (int j = 0; j < dzu.Count; j++)
                {
                    hehe.Add(dzu[j].getType(), dzu[j]);
                }
                key.Add(hehe);
            }


            // Location and Number of Elbows are merged over rows 8–9, so they span both the
            // caption row and the unit row beneath.
            sheettr.AddMergedRegion(new CellRangeAddress(8, 9, 1, 1));
            sheettr.AddMergedRegion(new CellRangeAddress(8, 9, 6, 6));
            IRow header = sheettr.CreateRow(8);
            ICell celheader = header.CreateCell(1);
            celheader.CellStyle = getcellstyleYoubian(workbook);
            celheader.SetCellValue("Location");
            ICell cellrongliang = header.CreateCell(2);
            cellrongliang.CellStyle = getcellstyleYoubian(workbook);
            cellrongliang.SetCellValue("Liquid");
            ICell cellre = header.CreateCell(3);
            cellre.CellStyle = getcellstyleYoubian(workbook);
            cellre.SetCellValue("Gas(Low pressure)");
            ICell cellfenglaing = header.CreateCell(4);
            cellfenglaing.CellStyle = getcellstyleYoubian(workbook);
            cellfenglaing.SetCellValue("Gas(High  pressure)");
            ICell cellke = header.CreateCell(5);
            cellke.CellStyle = getcellstyleYoubian(workbook);
            cellke.SetCellValue("Total Length");
            ICell cellke1 = header.CreateCell(6);
            cellke1.CellStyle = getcellstyleYoubian(workbook);
            cellke1.SetCellValue("Number of Elbows");
            // Defaults to mm and m; only UNIT_BRITISH switches this unit row to inch and ft.
            string strmm = "mm";
            string strm = "m";
            if (Init.UNIT == Init.UNIT_BRITISH)
            {
                strmm = "inch";
                strm = "ft";
            }
            IRow rowunit = sheettr.CreateRow(9);
            ICell unitcell1 = rowunit.CreateCell(1);
            unitcell1.CellStyle = getcellstyleYoubian(workbook);
            ICell unitcell2 = rowunit.CreateCell(2);
            unitcell2.CellStyle = getcellstyleYoubian(workbook);
            unitcell2.SetCellValue(strmm);
            ICell unitcell3 = rowunit.CreateCell(3);
            unitcell3.CellStyle = getcellstyleYoubian(workbook);
            unitcell3.SetCellValue(strmm);
            ICell unitcell4 = rowunit.CreateCell(4);
            unitcell4.CellStyle = getcellstyleYoubian(workbook);
            unitcell4.SetCellValue(strmm);
            ICell unitcell5 = rowunit.CreateCell(5);
            unitcell5.CellStyle = getcellstyleYoubian(workbook);
            unitcell5.SetCellValue(strm);
            ICell unitcell6 = rowunit.CreateCell(6);
            unitcell6.CellStyle = getcellstyleYoubian(workbook);
            // Only the pipe list of project 0 is read, and each entry becomes one row starting at
            // row 10. In this table the high-pressure gas column is always "--" and the elbow
            // count is always 0.
            List<WindowsApplication1.util.LineInfo> pipelineofall = form.getSingleProjectPipeList(0);
            for (int i = 0; i < pipelineofall.Count; i++)
            {
                WindowsApplication1.util.LineInfo pipeline = pipelineofall[i];
                IRow datarow = sheettr.CreateRow(10 + i);
                ICell cell1 = datarow.CreateCell(1);
                cell1.SetCellValue(pipeline.name);
                cell1.CellStyle = getcellstyleYoubian(workbook);
                ICell cell2 = datarow.CreateCell(2);
                cell2.SetCellValue(pipeline.liquidDiameter);
                cell2.CellStyle = getcellstyleYoubian(workbook);
                ICell cell3 = datarow.CreateCell(3);
                cell3.SetCellValue(pipeline.gasDiameter);
                cell3.CellStyle = getcellstyleYoubian(workbook);
                ICell cell4 = datarow.CreateCell(4);
                cell4.SetCellValue("--");
                cell4.CellStyle = getcellstyleYoubian(workbook);
                ICell cell5 = datarow.CreateCell(5);
                cell5.SetCellValue(pipeline.length);
                cell5.CellStyle = getcellstyleYoubian(workbook);
                ICell cell6 = datarow.CreateCell(6);
                cell6.SetCellValue(0);
                cell6.CellStyle = getcellstyleYoubian(workbook);
            }
            // With n pipes (n = pipelineofall.Count) the rows fall as follows: pipes from 10 to 9
            // + n, a bordered blank row at 10 + n, the remark at 11 + n, and the limit table
            // header at 14 + n. For n = 3 that gives pipes in rows 10–12, blank row 13, remark 14
            // and header 17–18.
            IRow rowblank = sheettr.CreateRow(10 + pipelineofall.Count);
            ICell blankcell1 = rowblank.CreateCell(1);
            blankcell1.CellStyle = getcellstyleYoubian(workbook);
            blankcell1.SetCellValue("");
            ICell blankcell2 = rowblank.CreateCell(2);
            blankcell2.SetCellValue("");
            blankcell2.CellStyle = getcellstyleYoubian(workbook);
            ICell blankcell3 = rowblank.CreateCell(3);
            blankcell3.SetCellValue("");
            blankcell3.CellStyle = getcellstyleYoubian(workbook);
            ICell blankcell4 = rowblank.CreateCell(4);
            blankcell4.SetCellValue("");
            blankcell4.CellStyle = getcellstyleYoubian(workbook);
            ICell blankcell5 = rowblank.CreateCell(5);
            blankcell5.SetCellValue("");
            blankcell5.CellStyle = getcellstyleYoubian(workbook);
            ICell blankcell6 = rowblank.CreateCell(6);
            blankcell6.SetCellValue("");
            blankcell6.CellStyle = getcellstyleYoubian(workbook);

            sheettr.AddMergedRegion(new CellRangeAddress(11 + pipelineofall.Count, 11 + pipelineofall.Count, 1, 6));
            IRow tiaojin = sheettr.CreateRow(11 + pipelineofall.Count);
            ICell xianzhi = tiaojin.CreateCell(1);
            xianzhi.CellStyle = getcellstyleWubian(workbook);
            xianzhi.SetCellValue("Remarks:High pressure Gas pipe and low pressure Gas pipe is only for Heat Recovery Units");

            // The "Item" caption is merged over rows 14 + n to 15 + n and columns 1–4. Columns 5
            // and 6 hold "Limited Length(≤)" and "Actual Length", with their units in the row
            // below.
            sheettr.AddMergedRegion(new CellRangeAddress(14 + pipelineofall.Count, 15 + pipelineofall.Count, 1, 4));
            IRow zumu = sheettr.CreateRow(14 + pipelineofall.Count);
            ICell zhixian = zumu.CreateCell(1);
            zhixian.CellStyle = getcellstyleYoubian(workbook);
            zhixian.SetCellValue("Item");
            ICell jixian = zumu.CreateCell(2);
            jixian.CellStyle = getcellstyleYoubian(workbook);
            ICell itemcell3 = zumu.CreateCell(3);
            itemcell3.CellStyle = getcellstyleYoubian(workbook);
            ICell itemcell4 = zumu.CreateCell(4);
            itemcell4.CellStyle = getcellstyleYoubian(workbook);
            ICell itemcell5 = zumu.CreateCell(5);
            itemcell5.CellStyle = getcellstyleYoubian(workbook);
            itemcell5.SetCellValue("Limited Length(≤)");
            ICell itemcell6 = zumu.CreateCell(6);
            itemcell6.CellStyle = getcellstyleYoubian(workbook);
            itemcell6.SetCellValue("Actual Length");

            IRow rowitemunit = sheettr.CreateRow(15 + pipelineofall.Count);
            ICell itemunitcell1 = rowitemunit.CreateCell(1);
            itemunitcell1.CellStyle = getcellstyleYoubian(workbook);
            ICell itemunitcell2 = rowitemunit.CreateCell(2);
            itemunitcell2.CellStyle = getcellstyleYoubian(workbook);
            ICell itemunitcell3 = rowitemunit.CreateCell(3);
            itemunitcell3.CellStyle = getcellstyleYoubian(workbook);
            ICell itemunitcell4 = rowitemunit.CreateCell(4);
            itemunitcell4.CellStyle = getcellstyleYoubian(workbook);
            ICell itemunitcell5 = rowitemunit.CreateCell(5);
            itemunitcell5.CellStyle = getcellstyleYoubian(workbook);
            //根据全局变量显示英尺还是米
            if (Init.UNIT == Init.UNIT_INTERNATIONVER)
            {
                itemunitcell5.SetCellValue("m");
                ICell itemunitcell6 = rowitemunit.CreateCell(6);
                itemunitcell6.CellStyle = getcellstyleYoubian(workbook);
                itemunitcell6.SetCellValue("m");
            }
            else
            {
                itemunitcell5.SetCellValue("ft");
                ICell itemunitcell6 = rowitemunit.CreateCell(6);
                itemunitcell6.CellStyle = getcellstyleYoubian(workbook);
                itemunitcell6.SetCellValue("ft");
            }

            sheettr.AddMergedRegion(new CellRangeAddress(16 + pipelineofall.Count, 16 + pipelineofall.Count, 1, 4));
            IRow hang = sheettr.CreateRow(16 + pipelineofall.Count);
            ICell zhong = hang.CreateCell(1);
            zhong.CellStyle = getcellstyleYoubian(workbook);
            zhong.SetCellValue("Actual total length of connecting pipe");
            ICell guoyu = hang.CreateCell(2);
            guoyu.CellStyle = getcellstyleYoubian(workbook);
            ICell of = hang.CreateCell(3);
            of.CellStyle = getcellstyleYoubian(workbook);
            ICell er = hang.CreateCell(4);
            er.CellStyle = getcellstyleYoubian(workbook);

            ICell totalcell5 = hang.CreateCell(5);
            totalcell5.CellStyle = getcellstyleYoubian(workbook);
            // Only the first system's items are shown. key must hold at least one dictionary,
            // otherwise key[0] throws ArgumentOutOfRangeException. Each string index below must
            // match an item type exactly, or KeyNotFoundException ends the report.
            Dictionary<string, SystemCheck_Lowtemp.LengthItem> temp = key[0];//现只有 一个项目情况
            // getLimit_M fills the Limited Length column and getActuralLength the Actual Length
            // column for each row that reads from temp.
            totalcell5.SetCellValue(temp["Total length"].getLimit_M());
            ICell totalcell6 = hang.CreateCell(6);
            totalcell6.CellStyle = getcellstyleYoubian(workbook);
            totalcell6.SetCellValue(temp["Total length"].getActuralLength());

            // Rows 17 + n and 18 + n share a label merged over columns 1–3 across both rows, and
            // column 4 tells Actual from Equivalent length. The Equivalent row carries only its
            // caption.
            sheettr.AddMergedRegion(new CellRangeAddress(17 + pipelineofall.Count, 18 + pipelineofall.Count, 1, 3));
            IRow rowfar = sheettr.CreateRow(17 + pipelineofall.Count);
            ICell farcell1 = rowfar.CreateCell(1);
            farcell1.CellStyle = getcellstyleYoubian(workbook);
            farcell1.SetCellValue("Length from ODU to the farthest IDU");
            ICell farcell2 = rowfar.CreateCell(2);
            farcell2.CellStyle = getcellstyleYoubian(workbook);
            ICell farcell3 = rowfar.CreateCell(3);
            farcell3.CellStyle = getcellstyleYoubian(workbook);
            ICell farcell4 = rowfar.CreateCell(4);
            farcell4.CellStyle = getcellstyleYoubian(workbook);
            farcell4.SetCellValue("Actual Length");
            ICell farcell5 = rowfar.CreateCell(5);
            farcell5.CellStyle = getcellstyleYoubian(workbook);
            farcell5.SetCellValue(temp["Length of farthest pipe(Actual length)"].getLimit_M());
            ICell farcell6 = rowfar.CreateCell(6);
            farcell6.CellStyle = getcellstyleYoubian(workbook);
            farcell6.SetCellValue(temp["Length of farthest pipe(Actual length)"].getActuralLength());

            IRow rowfareq = sheettr.CreateRow(18 + pipelineofall.Count);
            ICell fareqcell1 = rowfareq.CreateCell(1);
            fareqcell1.CellStyle = getcellstyleYoubian(workbook);
            fareqcell1.SetCellValue("Length from ODU to the farthest IDU");
            ICell fareqcell2 = rowfareq.CreateCell(2);
            fareqcell2.CellStyle = getcellstyleYoubian(workbook);
            ICell fareqcell3 = rowfareq.CreateCell(3);
            fareqcell3.CellStyle = getcellstyleYoubian(workbook);
            ICell fareqcell4 = rowfareq.CreateCell(4);
            fareqcell4.CellStyle = getcellstyleYoubian(workbook);
            fareqcell4.SetCellValue("Equivalent Length");
            ICell fareqcell5 = rowfareq.CreateCell(5);
            fareqcell5.CellStyle = getcellstyleYoubian(workbook);
            ICell fareqcell6 = rowfareq.CreateCell(6);
            fareqcell6.CellStyle = getcellstyleYoubian(workbook);


            sheettr.AddMergedRegion(new CellRangeAddress(19 + pipelineofall.Count, 19 + pipelineofall.Count, 1, 4));
            IRow rowdiff = sheettr.CreateRow(19 + pipelineofall.Count);
            ICell diffcell1 = rowdiff.CreateCell(1);
            diffcell1.CellStyle = getcellstyleYoubian(workbook);
            diffcell1.SetCellValue("Difference of the pipelength from the farthest IDU to the nearest IDU");
            ICell diffcell2 = rowdiff.CreateCell(2);
            diffcell2.CellStyle = getcellstyleYoubian(workbook);
            ICell diffcell3 = rowdiff.CreateCell(3);
            diffcell3.CellStyle = getcellstyleYoubian(workbook);
            ICell diffcell4 = rowdiff.CreateCell(4);
            diffcell4.CellStyle = getcellstyleYoubian(workbook);
            ICell diffcell5 = rowdiff.CreateCell(5);
            diffcell5.CellStyle = getcellstyleYoubian(workbook);
            // This row's limit is the fixed text "40" and its actual value is "——"; neither is
            // read from temp.
            diffcell5.SetCellValue("40");
            ICell diffcell6 = rowdiff.CreateCell(6);
            diffcell6.CellStyle = getcellstyleYoubian(workbook);
            diffcell6.SetCellValue("——");


            sheettr.AddMergedRegion(new CellRangeAddress(20 + pipelineofall.Count, 20 + pipelineofall.Count, 1, 4));
            IRow rowbranch = sheettr.CreateRow(20 + pipelineofall.Count);
            ICell branchcell1 = rowbranch.CreateCell(1);
            branchcell1.CellStyle = getcellstyleYoubian(workbook);
            branchcell1.SetCellValue("Distance from the first indoor branch pipe to the farthest IDU");
            ICell branchcell2 = rowbranch.CreateCell(2);
            branchcell2.CellStyle = getcellstyleYoubian(workbook);
            ICell branchcell3 = rowbranch.CreateCell(3);
            branchcell3.CellStyle = getcellstyleYoubian(workbook);
            ICell branchcell4 = rowbranch.CreateCell(4);
            branchcell4.CellStyle = getcellstyleYoubian(workbook);
            ICell branchcell5 = rowbranch.CreateCell(5);
            branchcell5.CellStyle = getcellstyleYoubian(workbook);
            // Reads the first-branch item, whose limit and actual length fill columns 5 and 6 like
            // the other temp rows.
            branchcell5.SetCellValue(temp["Equivalent from the first branch to the farthest IDU"].getLimit_M());
            ICell branchcell6 = rowbranch.CreateCell(6);
            branchcell6.CellStyle = getcellstyleYoubian(workbook);
            branchcell6.SetCellValue(temp["Equivalent from the first branch to the farthest IDU"].getActuralLength());

            sheettr.AddMergedRegion(new CellRangeAddress(21 + pipelineofall.Count, 22 + pipelineofall.Count, 1, 3));
            IRow rowupper = sheettr.CreateRow(21 + pipelineofall.Count);
            ICell uppercell1 = rowupper.CreateCell(1);
            uppercell1.CellStyle = getcellstyleYoubian(workbook);
            uppercell1.SetCellValue("Maximum height difference H between IDU and ODU");
            ICell uppercell2 = rowupper.CreateCell(2);
            uppercell2.CellStyle = getcellstyleYoubian(workbook);
            ICell uppercell3 = rowupper.CreateCell(3);
            uppercell3.CellStyle = getcellstyleYoubian(workbook);
            ICell uppercell4 = rowupper.CreateCell(4);
            uppercell4.CellStyle = getcellstyleYoubian(workbook);
            uppercell4.SetCellValue("When ODU is in upper side");
            ICell uppercell5 = rowupper.CreateCell(5);
            uppercell5.CellStyle = getcellstyleYoubian(workbook);
            // The two height-difference rows share one label merged over rows 21 + n to 22 + n;
            // column 4 tells the upper and lower ODU cases apart.
            uppercell5.SetCellValue(temp["Height difference between ODU & IDU(ODU at upper)"].getLimit_M());
            ICell uppercell6 = rowupper.CreateCell(6);
            uppercell6.CellStyle = getcellstyleYoubian(workbook);
            uppercell6.SetCellValue(temp["Height difference between ODU & IDU(ODU at upper)"].getActuralLength());

            IRow rowlower = sheettr.CreateRow(22 + pipelineofall.Count);
            ICell lowercell1 = rowlower.CreateCell(1);
            lowercell1.CellStyle = getcellstyleYoubian(workbook);
            ICell lowercell2 = rowlower.CreateCell(2);
            lowercell2.CellStyle = getcellstyleYoubian(workbook);
            ICell lowercell3 = rowlower.CreateCell(3);
            lowercell3.CellStyle = getcellstyleYoubian(workbook);
            ICell lowercell4 = rowlower.CreateCell(4);
            lowercell4.CellStyle = getcellstyleYoubian(workbook);
            lowercell4.SetCellValue("When ODU is in lower side");
            ICell lowercell5 = rowlower.CreateCell(5);
            lowercell5.CellStyle = getcellstyleYoubian(workbook);
            lowercell5.SetCellValue(temp["Height difference between ODU & IDU(ODU at lower)"].getLimit_M());
            ICell lowercell6 = rowlower.CreateCell(6);
            lowercell6.CellStyle = getcellstyleYoubian(workbook);
            lowercell6.SetCellValue(temp["Height difference between ODU & IDU(ODU at lower)"].getActuralLength());

            IRow rowhydroheight = sheettr.CreateRow(23 + pipelineofall.Count);
            sheettr.AddMergedRegion(new CellRangeAddress(23 + pipelineofall.Count, 23 + pipelineofall.Count, 1, 4));
            ICell hydroheightcell1 = rowhydroheight.CreateCell(1);
            hydroheightcell1.CellStyle = getcellstyleYoubian(workbook);
            hydroheightcell1.SetCellValue("The maximum height difference between outdoor unit and hydro box");
            ICell hydroheightcell2 = rowhydroheight.CreateCell(2);
            hydroheightcell2.CellStyle = getcellstyleYoubian(workbook);
            ICell hydroheightcell3 = rowhydroheight.CreateCell(3);
            hydroheightcell3.CellStyle = getcellstyleYoubian(workbook);
            ICell hydroheightcell4 = rowhydroheight.CreateCell(4);
            hydroheightcell4.CellStyle = getcellstyleYoubian(workbook);
            ICell hydroheightcell5 = rowhydroheight.CreateCell(5);
            hydroheightcell5.CellStyle = getcellstyleYoubian(workbook);
            // The hydro box, main pipe, IDU-to-branch and water tank limits come from the static
            // FIXED_PIPE_LENGTH getters rather than from temp. Their Actual column shows "——".
            hydroheightcell5.SetCellValue(fennoVex.drawPicture.SystemCheck_Lowtemp.FIXED_PIPE_LENGTH.getOduToHydroHeigth());
            ICell hydroheightcell6 = rowhydroheight.CreateCell(6);
            hydroheightcell6.CellStyle = getcellstyleYoubian(workbook);
            hydroheightcell6.SetCellValue("——");

            sheettr.AddMergedRegion(new CellRangeAddress(24 + pipelineofall.Count, 24 + pipelineofall.Count, 1, 4));
            IRow rowidu = sheettr.CreateRow(24 + pipelineofall.Count);
            ICell iducell1 = rowidu.CreateCell(1);
            iducell1.CellStyle = getcellstyleYoubian(workbook);
            iducell1.SetCellValue("Maximum height difference h between IDUs");
            ICell iducell2 = rowidu.CreateCell(2);
            iducell2.CellStyle = getcellstyleYoubian(workbook);
            ICell iducell3 = rowidu.CreateCell(3);
            iducell3.CellStyle = getcellstyleYoubian(workbook);
            ICell iducell4 = rowidu.CreateCell(4);
            iducell4.CellStyle = getcellstyleYoubian(workbook);
            ICell iducell5 = rowidu.CreateCell(5);
            iducell5.CellStyle = getcellstyleYoubian(workbook);
            iducell5.SetCellValue(temp["Height difference between IDU"].getLimit_M());
            ICell iducell6 = rowidu.CreateCell(6);
            iducell6.CellStyle = getcellstyleYoubian(workbook);
            iducell6.SetCellValue(temp["Height difference between IDU"].getActuralLength());

            sheettr.AddMergedRegion(new CellRangeAddress(25 + pipelineofall.Count, 25 + pipelineofall.Count, 1, 4));
            IRow rowmain = sheettr.CreateRow(25 + pipelineofall.Count);
            ICell maincell1 = rowmain.CreateCell(1);
            maincell1.CellStyle = getcellstyleYoubian(workbook);
            maincell1.SetCellValue("Maximum length of main pipe");
            ICell maincell2 = rowmain.CreateCell(2);
            maincell2.CellStyle = getcellstyleYoubian(workbook);
            ICell maincell3 = rowmain.CreateCell(3);
            maincell3.CellStyle = getcellstyleYoubian(workbook);
            ICell maincell4 = rowmain.CreateCell(4);
            maincell4.CellStyle = getcellstyleYoubian(workbook);
            ICell maincell5 = rowmain.CreateCell(5);
            maincell5.CellStyle = getcellstyleYoubian(workbook);
            maincell5.SetCellValue(fennoVex.drawPicture.SystemCheck_Lowtemp.FIXED_PIPE_LENGTH.getMaxMainLength());
            ICell maincell6 = rowmain.CreateCell(6);
            maincell6.CellStyle = getcellstyleYoubian(workbook);
            maincell6.SetCellValue("——");

            sheettr.AddMergedRegion(new CellRangeAddress(26 + pipelineofall.Count, 26 + pipelineofall.Count, 1, 4));
            IRow rownearest = sheettr.CreateRow(26 + pipelineofall.Count);
            ICell nearestcell1 = rownearest.CreateCell(1);
            nearestcell1.CellStyle = getcellstyleYoubian(workbook);
            nearestcell1.SetCellValue("Length from IDU to the nearest branch pipe");
            ICell nearestcell2 = rownearest.CreateCell(2);
            nearestcell2.CellStyle = getcellstyleYoubian(workbook);
            ICell nearestcell3 = rownearest.CreateCell(3);
            nearestcell3.CellStyle = getcellstyleYoubian(workbook);
            ICell nearestcell4 = rownearest.CreateCell(4);
            nearestcell4.CellStyle = getcellstyleYoubian(workbook);
            ICell nearestcell5 = rownearest.CreateCell(5);
            nearestcell5.CellStyle = getcellstyleYoubian(workbook);
            nearestcell5.SetCellValue(fennoVex.drawPicture.SystemCheck_Lowtemp.FIXED_PIPE_LENGTH.getIduToBranchLength());
            ICell nearestcell6 = rownearest.CreateCell(6);
            nearestcell6.CellStyle = getcellstyleYoubian(workbook);
            nearestcell6.SetCellValue("——");

            sheettr.AddMergedRegion(new CellRangeAddress(27 + pipelineofall.Count, 27 + pipelineofall.Count, 1, 4));
            IRow rowhydrolength = sheettr.CreateRow(27 + pipelineofall.Count);
            ICell hydrolengthcell1 = rowhydrolength.CreateCell(1);
            hydrolengthcell1.CellStyle = getcellstyleYoubian(workbook);
            hydrolengthcell1.SetCellValue("The length of the maximum refrigerant pipe between outdoor unit and hydro box");
            ICell hydrolengthcell2 = rowhydrolength.CreateCell(2);
            hydrolengthcell2.CellStyle = getcellstyleYoubian(workbook);
            ICell hydrolengthcell3 = rowhydrolength.CreateCell(3);
            hydrolengthcell3.CellStyle = getcellstyleYoubian(workbook);
            ICell hydrolengthcell4 = rowhydrolength.CreateCell(4);
            hydrolengthcell4.CellStyle = getcellstyleYoubian(workbook);
            ICell hydrolengthcell5 = rowhydrolength.CreateCell(5);
            hydrolengthcell5.CellStyle = getcellstyleYoubian(workbook);
            hydrolengthcell5.SetCellValue(fennoVex.drawPicture.SystemCheck_Lowtemp.FIXED_PIPE_LENGTH.getOduToHydroLength());
            ICell hydrolengthcell6 = rowhydrolength.CreateCell(6);
            hydrolengthcell6.CellStyle = getcellstyleYoubian(workbook);
            hydrolengthcell6.SetCellValue("——");

            sheettr.AddMergedRegion(new CellRangeAddress(28 + pipelineofall.Count, 28 + pipelineofall.Count, 1, 4));
            IRow rowtank = sheettr.CreateRow(28 + pipelineofall.Count);
            ICell tankcell1 = rowtank.CreateCell(1);
            tankcell1.CellStyle = getcellstyleYoubian(workbook);
            tankcell1.SetCellValue("The length of connection pipe between hydro box and water tank");
            ICell tankcell2 = rowtank.CreateCell(2);
            tankcell2.CellStyle = getcellstyleYoubian(workbook);
            ICell tankcell3 = rowtank.CreateCell(3);
            tankcell3.CellStyle = getcellstyleYoubian(workbook);
            ICell tankcell4 = rowtank.CreateCell(4);
            tankcell4.CellStyle = getcellstyleYoubian(workbook);
            ICell tankcell5 = rowtank.CreateCell(5);
            tankcell5.CellStyle = getcellstyleYoubian(workbook);
            tankcell5.SetCellValue(fennoVex.drawPicture.SystemCheck_Lowtemp.FIXED_PIPE_LENGTH.getHydroToWaterTankLength());
            ICell tankcell6 = rowtank.CreateCell(6);
            tankcell6.CellStyle = getcellstyleYoubian(workbook);
            tankcell6.SetCellValue("——");

            // The size table header sits two blank rows below the last limit row (28 + n), at 31 +
            // n, with its unit row at 32 + n. Column 3 is merged across both rows.
            sheettr.AddMergedRegion(new CellRangeAddress(31 + pipelineofall.Count, 32 + pipelineofall.Count, 3, 3));
            IRow rowsize = sheettr.CreateRow(31 + pipelineofall.Count);
            ICell sizecell1 = rowsize.CreateCell(1);
            sizecell1.CellStyle = getcellstyleYoubian(workbook);
            sizecell1.SetCellValue("Pipe Size");
            ICell sizecell2 = rowsize.CreateCell(2);
            sizecell2.CellStyle = getcellstyleYoubian(workbook);
            sizecell2.SetCellValue("Total Length");
            ICell sizecell3 = rowsize.CreateCell(3);
            sizecell3.CellStyle = getcellstyleYoubian(workbook);
            sizecell3.SetCellValue("Number of Elbows");

            IRow rowsizeunit = sheettr.CreateRow(32 + pipelineofall.Count);
            ICell sizeunitcell1 = rowsizeunit.CreateCell(1);
            sizeunitcell1.CellStyle = getcellstyleYoubian(workbook);
            if (Init.UNIT == Init.UNIT_INTERNATIONVER)//国际
            {
                sizeunitcell1.SetCellValue("mm");
                ICell sizeunitcell2 = rowsizeunit.CreateCell(2);
                sizeunitcell2.CellStyle = getcellstyleYoubian(workbook);
                sizeunitcell2.SetCellValue("m");
            }
            else
            {
                sizeunitcell1.SetCellValue("inch");
                ICell sizeunitcell2 = rowsizeunit.CreateCell(2);
                sizeunitcell2.CellStyle = getcellstyleYoubian(workbook);
                sizeunitcell2.SetCellValue("ft");
            }
        
            ICell sizeunitcell3 = rowsizeunit.CreateCell(3);
            sizeunitcell3.CellStyle = getcellstyleYoubian(workbook);

            // Size rows start at 33 + n, just below the unit row, and rownum carries on through
            // the branch section.
            int rownum = 33 + pipelineofall.Count;
            Dictionary<string, double> pipedic = new Dictionary<string, double>();
            // Branch counts are fetched here but written only after the size rows, in the 3.3
            // section.
            Dictionary<string, int> branchlist = form.getBranchPipeListcount();
            // If UNIT is neither metric nor British, pipedic stays empty and no size rows are
            // written. getPipeDict must hold "gas_mm" or "gas_inch", or the indexer throws
            // KeyNotFoundException.
            if (Init.UNIT == Init.UNIT_INTERNATIONVER)
            {
                pipedic = form.getPipeDict()["gas_mm"];
            }
            else if (Init.UNIT == Init.UNIT_BRITISH)
            {
                pipedic = form.getPipeDict()["gas_inch"];
            }
            // Writes one row per diameter key, with its total length as a number; column 3 is left
            // empty.
            foreach (KeyValuePair<string, double> kv in pipedic)
            {
                IRow datarow = sheettr.CreateRow(rownum);
                ICell cell1 = datarow.CreateCell(1);
                cell1.CellStyle = getcellstyleYoubian(workbook);
                cell1.SetCellValue(kv.Key);
                ICell cell2 = datarow.CreateCell(2);
                cell2.CellStyle = getcellstyleYoubian(workbook);
                cell2.SetCellValue(kv.Value);
                ICell cell3 = datarow.CreateCell(3);
                cell3.CellStyle = getcellstyleYoubian(workbook);
                cell3.SetCellValue("");
                rownum += 1;
            }
            // After the size rows come one blank row, the "3.3 Branch Header" title merged over
            // two rows, the Models/Qty header, and one row per branch model. With n = 3 and two
            // sizes: sizes fill rows 36–37, the title rows 39–40, the header row 41, and branch
            // rows start at 42.
            rownum += 1;
            sheettr.AddMergedRegion(new CellRangeAddress(rownum, rownum+1, 1, 5));
            IRow rowheader = sheettr.CreateRow(rownum);
            ICell headercell = rowheader.CreateCell(1);
            headercell.CellStyle = getcellstyleDaziti(workbook);
            headercell.SetCellValue("3.3  Branch Header");
            rownum += 2;
            IRow rowbranchtitle = sheettr.CreateRow(rownum);
            ICell branchtitlecell1 = rowbranchtitle.CreateCell(1);
            branchtitlecell1.CellStyle = getcellstyleYoubian(workbook);
            branchtitlecell1.SetCellValue("Models");
            ICell branchtitlecell2 = rowbranchtitle.CreateCell(2);
            branchtitlecell2.CellStyle = getcellstyleYoubian(workbook);
            branchtitlecell2.SetCellValue("Qty");
            rownum += 1;
            foreach (KeyValuePair<string, int> kv in branchlist)
            {
                IRow datarow = sheettr.CreateRow(rownum);
                ICell cell1 = datarow.CreateCell(1);
                cell1.CellStyle = getcellstyleYoubian(workbook);
                cell1.SetCellValue(kv.Key);
                ICell cell2 = datarow.CreateCell(2);
                cell2.CellStyle = getcellstyleYoubian(workbook);
                cell2.SetCellValue(kv.Value);
                rownum += 1;
            }
        }


        /// <summary>
        /// Builds the SPEC sheet: the additional refrigerant weight, then three electrical tables
        /// (ODU main, outdoor units and IDU). Positions from row 14 on follow the running counter
        /// lankeng, so each table moves down with the number of models listed above it.
        /// </summary>
        public static void getSpec(IWorkbook workbook, ISheet sheettr)
        {
            sheettr.PrintSetup.PaperSize = (short)9;
            sheettr.AddMergedRegion(new CellRangeAddress(4, 5, 1, 5));

            sheettr.SetColumnWidth(1, 256 * 20);
            sheettr.SetColumnWidth(2, 256 * 20);
            sheettr.SetColumnWidth(3, 256 * 20);
            sheettr.SetColumnWidth(4, 256 * 20);
            sheettr.SetColumnWidth(5, 256 * 20);
            sheettr.AddMergedRegion(new CellRangeAddress(0, 0, 0, 7));

            IRow parameter = sheettr.CreateRow(0);
            parameter.CreateCell(0).CellStyle.FillPattern = FillPattern.Squares;
            parameter.CreateCell(0).CellStyle.FillForegroundColor = parameter.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.Yellow.Index;
            parameter.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.White.Index;
            parameter.CreateCell(0).CellStyle.FillForegroundColor = HSSFColor.White.Index;
            parameter.Height = 400;
            ICell head = parameter.CreateCell(0);
            head.CellStyle = getcellstylehead(workbook);
            head.SetCellValue("SPEC");

            byte[] bytes1 = File.ReadAllBytes(Application.StartupPath + "\\jalsato.jpg");
            int picId1 = workbook.AddPicture(bytes1, PictureType.JPEG);
            HSSFPatriarch patriarch = (HSSFPatriarch)sheettr.CreateDrawingPatriarch();
            HSSFClientAnchor anchor = new HSSFClientAnchor(0, 0, 1023, 0, 0, 1, 0, 2);
            HSSFPicture pict1 = (HSSFPicture)patriarch.CreatePicture(anchor, picId1);

            LowTempPipeForm form = mainHome.getPipeline();
            Dictionary<string, int> outgeshu = form.getAllOutdoorModelToTypeDict();//获取外机个数

            IRow guanx = sheettr.CreateRow(2);
            ICell cellguanx = guanx.CreateCell(0);
            cellguanx.CellStyle = getcellstyleKuang(workbook);
            cellguanx.SetCellValue("Change for");
            ICell cellyong = guanx.CreateCell(1);
            cellyong.CellStyle = getcellstyleKuang(workbook);
            cellyong.SetCellValue("Life");

            IRow zhohji = sheettr.CreateRow(4);
            ICell celzongj = zhohji.CreateCell(1);
            celzongj.CellStyle = getcellstyleDaziti(workbook);
            celzongj.SetCellValue("3.4     Additional refrigerant required");

            IRow rowtitle = sheettr.CreateRow(6);
            ICell titlecell1 = rowtitle.CreateCell(1);
            titlecell1.CellStyle = getcellstyleYoubian(workbook);
            titlecell1.SetCellValue("Refrigerant");
            ICell titlecell2 = rowtitle.CreateCell(2);
            titlecell2.CellStyle = getcellstyleYoubian(workbook);
            titlecell2.SetCellValue("Net Weight(lb)");

            IRow rowweight = sheettr.CreateRow(7);
            ICell weightcell1 = rowweight.CreateCell(1);
            weightcell1.CellStyle = getcellstyleYoubian(workbook);
            weightcell1.SetCellValue("R410A");
            ICell weightcell2 = rowweight.CreateCell(2);
            weightcell2.CellStyle = getcellstyleYoubian(workbook);
            // getTotalCoolantSupplement is turned into text, parsed back as a double, scaled by a
            // factor chosen by Init.UNIT and rounded to three decimals. Example: 3 × 2.2046 =
            // 6.6138 shows as "6.614", and under UNIT_BRITISH 40 × 0.0625 = 2.5. For any other
            // unit value the cell stays empty.
            if (Init.UNIT == Init.UNIT_INTERNATIONVER)//kg
            {
                Double zongliang = Double.Parse(form.getTotalCoolantSupplement().ToString());
                Double weight = zongliang * 2.2046d;
                weightcell2.SetCellValue(Math.Round(weight, 3).ToString());
            }
            else if (Init.UNIT == Init.UNIT_BRITISH)//磅
            {
                Double zongliang = Double.Parse(form.getTotalCoolantSupplement().ToString());
                Double weight = zongliang * 0.0625d;
                weightcell2.SetCellValue(Math.Round(weight, 3).ToString());
            }
            // The 3.5 title is merged over rows 9–10 and columns 1–5. "ODU Main" sits in row 11
            // and the first header in row 13.
            sheettr.AddMergedRegion(new CellRangeAddress(9, 10, 1, 5));
            IRow dangshu = sheettr.CreateRow(9);
            ICell shang = dangshu.CreateCell(1);
            shang.CellStyle = getcellstyleDaziti(workbook);
            shang.SetCellValue("3.5  Electric System Config");

            IRow rowodumain = sheettr.CreateRow(11);
            ICell odumaincell = rowodumain.CreateCell(1);
            odumaincell.CellStyle = getcellstyleWubian(workbook);
            odumaincell.SetCellValue("ODU Main");

            // lankeng starts at 14, the row after the ID/ODU Model header in row 13.
            int lankeng = 14;
            IRow tangyaji = sheettr.CreateRow(13);
            ICell tangyiaji = tangyaji.CreateCell(1);
            tangyiaji.CellStyle = getcellstyleYoubian(workbook);
            tangyiaji.SetCellValue("ID");
            ICell cellqiguan = tangyaji.CreateCell(2);
            cellqiguan.CellStyle = getcellstyleYoubian(workbook);
            cellqiguan.SetCellValue("ODU Model");
            ICell cellyeg = tangyaji.CreateCell(3);
            cellyeg.CellStyle = getcellstyleYoubian(workbook);
            cellyeg.SetCellValue("Circuit Breaker(A)");
            ICell cellmca = tangyaji.CreateCell(4);
            cellmca.CellStyle = getcellstyleYoubian(workbook);
            cellmca.SetCellValue("MCA(A)");
            ICell cellmop = tangyaji.CreateCell(5);
            cellmop.CellStyle = getcellstyleYoubian(workbook);
            cellmop.SetCellValue("MOP(A)");


            // The first table puts the model's unit count in the ID column, then the breaker, MCA
            // and MOP values from the first database row, as text.
            foreach (KeyValuePair<string, int> kv in outgeshu)
            {
                DataSet ds = database.getAccessinordoor(4, kv.Key);
                IRow datarow = sheettr.CreateRow(lankeng);
                ICell cell1 = datarow.CreateCell(1);
                cell1.CellStyle = getcellstyleYoubian(workbook);
                cell1.SetCellValue(kv.Value);
                ICell cell2 = datarow.CreateCell(2);
                cell2.CellStyle = getcellstyleYoubian(workbook);
                cell2.SetCellValue(kv.Key);
                ICell cell3 = datarow.CreateCell(3);
                cell3.CellStyle = getcellstyleYoubian(workbook);
                cell3.SetCellValue(ds.Tables[0].Rows[0]["保险丝容量"].ToString());
                ICell cell4 = datarow.CreateCell(4);
                cell4.CellStyle = getcellstyleYoubian(workbook);
                cell4.SetCellValue(ds.Tables[0].Rows[0]["最小电路容量"].ToString());
                ICell cell5 = datarow.CreateCell(5);
                cell5.CellStyle = getcellstyleYoubian(workbook);
                cell5.SetCellValue(ds.Tables[0].Rows[0]["最大过电流保护"].ToString());
                lankeng += 1;
            }
            lankeng += 1;
            // One blank row, then the "Outdoor Unit" caption merged over columns 1–5, then lankeng
            // += 2 leaves one more blank row before the header.
            sheettr.AddMergedRegion(new CellRangeAddress(lankeng, lankeng, 1, 5));
            IRow rowoutdoor = sheettr.CreateRow(lankeng);
            ICell outdoorcell = rowoutdoor.CreateCell(1);
            outdoorcell.CellStyle = getcellstyleWubian(workbook);
            outdoorcell.SetCellValue("Outdoor Unit");
            lankeng += 2;
            sheettr.AddMergedRegion(new CellRangeAddress(lankeng, lankeng, 1, 2));
            IRow rowoutdoortitle = sheettr.CreateRow(lankeng);
            ICell outdoortitlecell1 = rowoutdoortitle.CreateCell(1);
            outdoortitlecell1.CellStyle = getcellstyleYoubian(workbook);
            outdoortitlecell1.SetCellValue("ODU Model");
            ICell outdoortitlecell2 = rowoutdoortitle.CreateCell(2);
            outdoortitlecell2.CellStyle = getcellstyleYoubian(workbook);
            ICell outdoortitlecell3 = rowoutdoortitle.CreateCell(3);
            outdoortitlecell3.CellStyle = getcellstyleYoubian(workbook);
            outdoortitlecell3.SetCellValue("Circuit Breaker(A)");
            ICell outdoortitlecell4 = rowoutdoortitle.CreateCell(4);
            outdoortitlecell4.CellStyle = getcellstyleYoubian(workbook);
            outdoortitlecell4.SetCellValue("MCA(A)");
            ICell outdoortitlecell5 = rowoutdoortitle.CreateCell(5);
            outdoortitlecell5.CellStyle = getcellstyleYoubian(workbook);
            outdoortitlecell5.SetCellValue("MOP(A)");


            lankeng += 1;
            // The second table lists the same models without the count. Columns 1–2 are merged on
            // each row so the model name spans both.
            foreach (KeyValuePair<string, int> kv in outgeshu)
            {
                DataSet ds = database.getAccessinordoor(4, kv.Key);
                sheettr.AddMergedRegion(new CellRangeAddress(lankeng, lankeng, 1, 2));
                IRow datarow = sheettr.CreateRow(lankeng);
                ICell cell1 = datarow.CreateCell(1);
                cell1.CellStyle = getcellstyleYoubian(workbook);
                cell1.SetCellValue(kv.Key);
                ICell cell2 = datarow.CreateCell(2);
                cell2.CellStyle = getcellstyleYoubian(workbook);
                ICell cell3 = datarow.CreateCell(3);
                cell3.CellStyle = getcellstyleYoubian(workbook);
                cell3.SetCellValue(ds.Tables[0].Rows[0]["保险丝容量"].ToString());
                ICell cell4 = datarow.CreateCell(4);
                cell4.CellStyle = getcellstyleYoubian(workbook);
                cell4.SetCellValue(ds.Tables[0].Rows[0]["最小电路容量"].ToString());
                ICell cell5 = datarow.CreateCell(5);
                cell5.CellStyle = getcellstyleYoubian(workbook);
                cell5.SetCellValue(ds.Tables[0].Rows[0]["最大过电流保护"].ToString());
                lankeng += 1;
            }

            lankeng += 1;
            sheettr.AddMergedRegion(new CellRangeAddress(lankeng, lankeng, 1, 5));
            IRow rowidu = sheettr.CreateRow(lankeng);
            ICell iducell = rowidu.CreateCell(1);
            iducell.CellStyle = getcellstyleWubian(workbook);
            iducell.SetCellValue("IDU Electric");
            lankeng += 2;
            IRow tangyaji2 = sheettr.CreateRow(lankeng);
            ICell tangyiaji2 = tangyaji2.CreateCell(1);
            tangyiaji2.CellStyle = getcellstyleYoubian(workbook);
            tangyiaji2.SetCellValue("ID");
            ICell cellqiguan2 = tangyaji2.CreateCell(2);
            cellqiguan2.CellStyle = getcellstyleYoubian(workbook);
            cellqiguan2.SetCellValue("IDU Model");
            ICell cellyeg2 = tangyaji2.CreateCell(3);
            cellyeg2.CellStyle = getcellstyleYoubian(workbook);
            cellyeg2.SetCellValue("Circuit Breaker(A)");
            ICell cellmca2 = tangyaji2.CreateCell(4);
            cellmca2.CellStyle = getcellstyleYoubian(workbook);
            cellmca2.SetCellValue("MCA(A)");
            ICell cellmop2 = tangyaji2.CreateCell(5);
            cellmop2.CellStyle = getcellstyleYoubian(workbook);
            cellmop2.SetCellValue("MOP(A)");

            // The IDU table repeats the ID/Model/Breaker/MCA/MOP layout for indoor models. It
            // reads their electrical values through the indoor lookup (first argument 3) rather
            // than the outdoor one (4).
            lankeng += 1; Dictionary<string, int> ingeshu = form.getAllIndoorModelToTypeDict();//获取内机个数
            foreach (KeyValuePair<string, int> kv in ingeshu)
            {
                DataSet ds = database.getAccessinordoor(3, kv.Key);
                IRow datarow = sheettr.CreateRow(lankeng);
                ICell cell1 = datarow.CreateCell(1);
                cell1.CellStyle = getcellstyleYoubian(workbook);
                cell1.SetCellValue(kv.Value);
                ICell cell2 = datarow.CreateCell(2);
                cell2.CellStyle = getcellstyleYoubian(workbook);
                cell2.SetCellValue(kv.Key);
                ICell cell3 = datarow.CreateCell(3);
                cell3.CellStyle = getcellstyleYoubian(workbook);
                cell3.SetCellValue(ds.Tables[0].Rows[0]["熔断电流"].ToString());
                ICell cell4 = datarow.CreateCell(4);
                cell4.CellStyle = getcellstyleYoubian(workbook);
                cell4.SetCellValue(ds.Tables[0].Rows[0]["最小电流"].ToString());
                ICell cell5 = datarow.CreateCell(5);
                cell5.CellStyle = getcellstyleYoubian(workbook);
                cell5.SetCellValue(ds.Tables[0].Rows[0]["熔断电流"].ToString());
                lankeng += 1;
            }
        }


        /// <summary>
        /// Builds a three-column materials list: indoor models, then outdoor models, then branch
        /// pipe models, with w counting rows from row 2. Quantities are written as text, and the
        /// third column holds a type label chosen by Init.selectlangle.
        /// </summary>
        public static void getlist(IWorkbook workbook, ISheet sheet)
        {
            sheet.AddMergedRegion(new CellRangeAddress(0, 0, 0, 2));
            sheet.SetColumnWidth(0, 256 * 30);
            sheet.SetColumnWidth(2, 256 * 30);
            IRow parameter = sheet.CreateRow(0);
            parameter.Height = 400;
            ICell head = parameter.CreateCell(0);
            IFont f = workbook.CreateFont();
            parameter.CreateCell(0).CellStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            f.FontHeightInPoints = 20;
            f.FontName = "微软雅黑";
            head.CellStyle = getcellstylehead(workbook);
            head.SetCellValue("List of materials");

            IRow rowtitle = sheet.CreateRow(1);
            ICell titlecell0 = rowtitle.CreateCell(0);
            titlecell0.CellStyle = Getcellstyle(workbook, stylexls.默认);
            titlecell0.SetCellValue("Model");
            ICell titlecell1 = rowtitle.CreateCell(1);
            titlecell1.CellStyle = Getcellstyle(workbook, stylexls.默认);
            titlecell1.SetCellValue("Quantity");
            ICell titlecell2 = rowtitle.CreateCell(2);
            titlecell2.CellStyle = Getcellstyle(workbook, stylexls.默认);
            titlecell2.SetCellValue("Mode");
            int w = 0;
            LowTempPipeForm form = mainHome.getPipeline();
            Dictionary<string, int> branchlist = form.getBranchPipeListcount();//获取冷媒分叉管matrix
            Dictionary<string, int> ingeshu = form.getAllIndoorModelToTypeDict();//获取内机个数
            Dictionary<string, int> outgeshu = form.getAllOutdoorModelToTypeDict();//获取外机个数
            foreach (KeyValuePair<string, int> kv in ingeshu)
            {
                // Each data row is w + 2, below the heading in row 0 and the captions in row 1,
                // and is 400 twips (20 points) tall.
                IRow datarow = sheet.CreateRow(w + 2);
                datarow.Height = 400;
                ICell cell0 = datarow.CreateCell(0);
                cell0.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell0.SetCellValue(kv.Key);
                ICell cell1 = datarow.CreateCell(1);
                cell1.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell1.SetCellValue(kv.Value.ToString());
                ICell cell2 = datarow.CreateCell(2);
                cell2.CellStyle = Getcellstyle(workbook, stylexls.默认);
                // Only "English" and "Chinese" write a type; any other language value leaves the
                // cell styled but empty. This lookup goes through IndoorUnit.db.getAccess rather
                // than the database.getAccessinordoor calls used elsewhere.
                switch (Init.selectlangle)
                { 
                    case "English":
                        cell2.SetCellValue(IndoorUnit.db.getAccess(3, kv.Key).Tables[0].Rows[0]["内机类型英语"].ToString());
                        break;
                    case "Chinese":
                        cell2.SetCellValue(IndoorUnit.db.getAccess(3, kv.Key).Tables[0].Rows[0]["内机类型"].ToString());
                        break;
                }

                w += 1;
            }
            foreach (KeyValuePair<string, int> kv in outgeshu)
            {
                IRow datarow = sheet.CreateRow(w + 2);
                datarow.Height = 400;
                ICell cell0 = datarow.CreateCell(0);
                cell0.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell0.SetCellValue(kv.Key);
                ICell cell1 = datarow.CreateCell(1);
                cell1.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell1.SetCellValue(kv.Value.ToString());
                ICell cell2 = datarow.CreateCell(2);
                cell2.CellStyle = Getcellstyle(workbook, stylexls.默认);
                switch (Init.selectlangle)
                {
                    // For outdoor models the English label is the fixed text "Low-temp"; only the
                    // Chinese branch queries the database.
                    case "English":
                        cell2.SetCellValue("Low-temp");
                        break;
                    case "Chinese":
                        cell2.SetCellValue(fennoVex.ADO.database.getAccessinordoor(4, kv.Key).Tables[0].Rows[0]["外机类型"].ToString());
                        break;
                }
                w += 1;
            }
            // Branch pipe rows follow the outdoor rows and are labelled "Branch pipe" whatever the
            // language.
            foreach (KeyValuePair<string, int> kv in branchlist)
            {
                IRow datarow = sheet.CreateRow(w + 2);
                datarow.Height = 400;
                ICell cell0 = datarow.CreateCell(0);
                cell0.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell0.SetCellValue(kv.Key.ToString());
                ICell cell1 = datarow.CreateCell(1);
                cell1.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell1.SetCellValue(kv.Value.ToString());
                ICell cell2 = datarow.CreateCell(2);
                cell2.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell2.SetCellValue("Branch pipe");
                w += 1;
            }
        }

        /// <summary>
        /// Builds an indoor parameter sheet with one row per unit rather than per model, so a model
        /// counted 3 gets three identical rows. The database lookup runs once per model, outside
        /// the inner loop. Each row copies paired imperial and metric columns as text.
        /// </summary>
        public static void getinparam(IWorkbook workbook, ISheet sheet)
        {
            LowTempPipeForm form = mainHome.getPipeline();
            Dictionary<string, int> ingeshu = form.getAllIndoorModelToTypeDict();//获取内机个数

            sheet.AddMergedRegion(new CellRangeAddress(0, 0, 0, 14));
            IRow parameter = sheet.CreateRow(0);
            sheet.SetColumnWidth(0, 256 * 30);
            sheet.SetColumnWidth(5, 256 * 30);
            sheet.SetColumnWidth(6, 256 * 30);
            sheet.SetColumnWidth(8, 256 * 30);
            sheet.SetColumnWidth(9, 256 * 40);
            sheet.SetColumnWidth(10, 256 * 30);
            parameter.Height = 400;
            ICell head = parameter.CreateCell(0);
            IFont f = workbook.CreateFont();
            parameter.CreateCell(0).CellStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            f.FontHeightInPoints = 20;
            f.FontName = "微软雅黑";
            head.CellStyle = getcellstylehead(workbook);
            head.SetCellValue("Indoor parameters");

            IRow rowtitle = sheet.CreateRow(1);
            ICell titlecell0 = rowtitle.CreateCell(0);
            titlecell0.CellStyle = Getcellstyle(workbook, stylexls.默认);
            titlecell0.SetCellValue("Indoor Model");
            ICell titlecell1 = rowtitle.CreateCell(1);
            titlecell1.CellStyle = Getcellstyle(workbook, stylexls.默认);
            titlecell1.SetCellValue("Cooling Capacity Imperial unit(btu/h)");
            ICell titlecell2 = rowtitle.CreateCell(2);
            titlecell2.CellStyle = Getcellstyle(workbook, stylexls.默认);
            titlecell2.SetCellValue("Cooling Capacity Metric unit(KW)");

            ICell titlecell3 = rowtitle.CreateCell(3);
            titlecell3.CellStyle = Getcellstyle(workbook, stylexls.默认);
            titlecell3.SetCellValue("Heating Capacity Imperial unit(btu/h)");
            ICell titlecell4 = rowtitle.CreateCell(4);
            titlecell4.CellStyle = Getcellstyle(workbook, stylexls.默认);
            titlecell4.SetCellValue("Heating Capacity Metric unit(KW)");

            ICell titlecell5 = rowtitle.CreateCell(5);
            titlecell5.CellStyle = Getcellstyle(workbook, stylexls.默认);
            titlecell5.SetCellValue("Air Volume Imperial unit(cfm)");
            ICell titlecell6 = rowtitle.CreateCell(6);
            titlecell6.CellStyle = Getcellstyle(workbook, stylexls.默认);
            titlecell6.SetCellValue("Air Volume Metric unit(mm)");

            ICell titlecell7 = rowtitle.CreateCell(7);
            titlecell7.CellStyle = Getcellstyle(workbook, stylexls.默认);
            titlecell7.SetCellValue("Static pressure(Pa)");
            ICell titlecell8 = rowtitle.CreateCell(8);
            titlecell8.CellStyle = Getcellstyle(workbook, stylexls.默认);
            titlecell8.SetCellValue("Sound pressure level(dB(A))");

            ICell titlecell9 = rowtitle.CreateCell(9);
            titlecell9.CellStyle = Getcellstyle(workbook, stylexls.默认);
            titlecell9.SetCellValue("Shape of Imperial unit System(in)");
            ICell titlecell10 = rowtitle.CreateCell(10);
            titlecell10.CellStyle = Getcellstyle(workbook, stylexls.默认);
            titlecell10.SetCellValue("Shape of Metric unit System(mm)");

            ICell titlecell11 = rowtitle.CreateCell(11);
            titlecell11.CellStyle = Getcellstyle(workbook, stylexls.默认);
            titlecell11.SetCellValue("Power(V)");
            ICell titlecell12 = rowtitle.CreateCell(12);
            titlecell12.CellStyle = Getcellstyle(workbook, stylexls.默认);
            titlecell12.SetCellValue("Minimum current(A)");
            ICell titlecell13 = rowtitle.CreateCell(13);
            titlecell13.CellStyle = Getcellstyle(workbook, stylexls.默认);
            titlecell13.SetCellValue("Fusing current(A)");
            ICell titlecell14 = rowtitle.CreateCell(14);
            titlecell14.CellStyle = Getcellstyle(workbook, stylexls.默认);
            titlecell14.SetCellValue("Static pressure(Pa)");

            int w = 0;
            

            foreach (KeyValuePair<string, int> kv in ingeshu)
            {
                DataSet ds = database.getAccessinordoor(3, kv.Key);

                // w advances right after the row is created, so each row uses the value before the
                // increment and rows run 2, 3, 4 and so on. A count of 0 writes no row for that
                // model.
                for (int i = 0; i < kv.Value; i++)
                {
                    IRow datarow = sheet.CreateRow(w + 2);
                    w += 1;
                    datarow.Height = 400;
                    ICell cell0 = datarow.CreateCell(0);
                    cell0.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cell0.SetCellValue(kv.Key);

                    ICell cell1 = datarow.CreateCell(1);
                    cell1.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cell1.SetCellValue(ds.Tables[0].Rows[0]["制冷量英制"].ToString());
                    ICell cell2 = datarow.CreateCell(2);
                    cell2.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cell2.SetCellValue(ds.Tables[0].Rows[0]["制冷量国际制"].ToString());
                    ICell cell3 = datarow.CreateCell(3);
                    cell3.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cell3.SetCellValue(ds.Tables[0].Rows[0]["制热量英制"].ToString());
                    ICell cell4 = datarow.CreateCell(4);
                    cell4.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cell4.SetCellValue(ds.Tables[0].Rows[0]["制热量国际制"].ToString());
                    ICell cell5 = datarow.CreateCell(5);
                    cell5.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cell5.SetCellValue(ds.Tables[0].Rows[0]["风量英制"].ToString());
                    ICell cell6 = datarow.CreateCell(6);
                    cell6.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cell6.SetCellValue(ds.Tables[0].Rows[0]["风量国际制"].ToString());
                    ICell cell7 = datarow.CreateCell(7);
                    cell7.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cell7.SetCellValue(ds.Tables[0].Rows[0]["静压"].ToString());
                    ICell cell8 = datarow.CreateCell(8);
                    cell8.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cell8.SetCellValue(ds.Tables[0].Rows[0]["噪音级"].ToString());
                    ICell cell9 = datarow.CreateCell(9);
                    cell9.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cell9.SetCellValue(ds.Tables[0].Rows[0]["外形英制"].ToString());
                    ICell cell10 = datarow.CreateCell(10);
                    cell10.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cell10.SetCellValue(ds.Tables[0].Rows[0]["外形国际制"].ToString());
                    ICell cell11 = datarow.CreateCell(11);
                    cell11.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cell11.SetCellValue(ds.Tables[0].Rows[0]["电源"].ToString());
                    ICell cell12 = datarow.CreateCell(12);
                    cell12.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cell12.SetCellValue(ds.Tables[0].Rows[0]["最小电流"].ToString());
                    ICell cell13 = datarow.CreateCell(13);
                    cell13.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cell13.SetCellValue(ds.Tables[0].Rows[0]["熔断电流"].ToString());
                    ICell cell14 = datarow.CreateCell(14);
                    cell14.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cell14.SetCellValue("Static pressure");
                }
            }

        }

        /// <summary>
        /// Builds an outdoor parameter sheet with one row per unit, as getinparam does. It copies
        /// eight stored values as text, without the division by 1000 that getOutdoor applies.
        /// </summary>
        public static void getoutparam(IWorkbook workbook, ISheet sheetout)
        {
            LowTempPipeForm form = mainHome.getPipeline();
            Dictionary<string, int> outgeshu = form.getAllOutdoorModelToTypeDict();//获取外机个数

            sheetout.AddMergedRegion(new CellRangeAddress(0, 0, 0, 7));
            IRow parameter = sheetout.CreateRow(0);
            sheetout.SetColumnWidth(0, 256 * 30);
            sheetout.SetColumnWidth(5, 256 * 30);
            sheetout.SetColumnWidth(6, 256 * 30);
            parameter.Height = 400;
            ICell head = parameter.CreateCell(0);
            head.CellStyle = getcellstylehead(workbook);
            head.SetCellValue("Outdoor parameters");

            IRow rowtitle = sheetout.CreateRow(1);
            ICell titlecell0 = rowtitle.CreateCell(0);
            titlecell0.SetCellValue("Outdoor Model");
            titlecell0.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell titlecell1 = rowtitle.CreateCell(1);
            titlecell1.SetCellValue("Nominal Cooling capacitybtu/h)");
            titlecell1.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell titlecell2 = rowtitle.CreateCell(2);
            titlecell2.SetCellValue("Rated Cooling capacity(btu/h)");
            titlecell2.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell titlecell3 = rowtitle.CreateCell(3);
            titlecell3.SetCellValue("Power input of cooling(KW)");
            titlecell3.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell titlecell4 = rowtitle.CreateCell(4);
            titlecell4.SetCellValue("Nominal heating capacity(btu/h)");
            titlecell4.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell titlecell5 = rowtitle.CreateCell(5);
            titlecell5.SetCellValue("Rated heating capacity(btu/h)");
            titlecell5.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell titlecell6 = rowtitle.CreateCell(6);
            titlecell6.SetCellValue("Power input of heating(KW)");
            titlecell6.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell titlecell7 = rowtitle.CreateCell(7);
            titlecell7.SetCellValue("Air mass flow of Imperial unit System(cfm)");
            titlecell7.CellStyle = Getcellstyle(workbook, stylexls.默认);
            int w = 0;
            foreach (KeyValuePair<string, int> kv in outgeshu)
            {
                DataSet ds = database.getAccessinordoor(4, kv.Key);
                for (int i = 0; i < kv.Value; i++)
                {
                    IRow datarow = sheetout.CreateRow(w + 2);
                    w += 1;
                    datarow.Height = 400;
                    ICell cell0 = datarow.CreateCell(0);
                    cell0.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cell0.SetCellValue(kv.Key);

                    ICell cell1 = datarow.CreateCell(1);
                    cell1.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cell1.SetCellValue(ds.Tables[0].Rows[0]["标称制冷量"].ToString());
                    ICell cell2 = datarow.CreateCell(2);
                    cell2.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cell2.SetCellValue(ds.Tables[0].Rows[0]["额定制冷量"].ToString());
                    ICell cell3 = datarow.CreateCell(3);
                    cell3.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cell3.SetCellValue(ds.Tables[0].Rows[0]["制冷功率输入"].ToString());
                    ICell cell4 = datarow.CreateCell(4);
                    cell4.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cell4.SetCellValue(ds.Tables[0].Rows[0]["标称制热量"].ToString());
                    ICell cell5 = datarow.CreateCell(5);
                    cell5.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cell5.SetCellValue(ds.Tables[0].Rows[0]["额定制热量"].ToString());
                    ICell cell6 = datarow.CreateCell(6);
                    cell6.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cell6.SetCellValue(ds.Tables[0].Rows[0]["制热功率输入"].ToString());
                    ICell cell7 = datarow.CreateCell(7);
                    cell7.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cell7.SetCellValue(ds.Tables[0].Rows[0]["空气流量英制"].ToString());
                }
            }
        }


        /// <summary>
        /// Builds a two-column gas pipe list from the pipeline form's pipe dictionary, giving the
        /// diameter key and the total length for each size. Both the header text and the dictionary
        /// key follow Init.UNIT.
        /// </summary>
        public static void getqiguan(IWorkbook workbook, ISheet sheet)
        {
            sheet.AddMergedRegion(new CellRangeAddress(0, 0, 0, 1));
            sheet.SetColumnWidth(0, 256 * 30);
            sheet.SetColumnWidth(1, 256 * 30);
            IRow parameter = sheet.CreateRow(0);
            parameter.Height = 400;
            ICell head = parameter.CreateCell(0);
            IFont f = workbook.CreateFont();
            parameter.CreateCell(0).CellStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            f.FontHeightInPoints = 20;
            f.FontName = "微软雅黑";
            head.CellStyle = getcellstylehead(workbook);
            head.SetCellValue("Gas pipe parameters");

            IRow rowtitle = sheet.CreateRow(1);
            ICell titlecell0 = rowtitle.CreateCell(0);
            titlecell0.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell titlecell1 = rowtitle.CreateCell(1);
            titlecell1.CellStyle = Getcellstyle(workbook, stylexls.默认);
            LowTempPipeForm form = mainHome.getPipeline();
            Dictionary<string, double> pipedic = new Dictionary<string, double>();
            // Metric selects "gas_mm" and British selects "gas_inch". Any other unit value leaves
            // pipedic empty and the header cells blank, so only the heading is written. A missing
            // key in getPipeDict throws KeyNotFoundException.
            if (Init.UNIT == Init.UNIT_INTERNATIONVER)//国际
            {
                pipedic = form.getPipeDict()["gas_mm"];
                titlecell0.SetCellValue("管径(mm)");
                titlecell1.SetCellValue("管长(m)");
            }
            else if (Init.UNIT == Init.UNIT_BRITISH)
            {
                pipedic = form.getPipeDict()["gas_inch"];
                titlecell0.SetCellValue("Diameter(inch)");
                titlecell1.SetCellValue("Length(feet)");
            }
            int w = 0;
            foreach (KeyValuePair<string, double> kv in pipedic)
            {
                IRow datarow = sheet.CreateRow(w + 2);
                datarow.Height = 400;
                ICell cell0 = datarow.CreateCell(0);
                cell0.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell0.SetCellValue(kv.Key);
                ICell cell1 = datarow.CreateCell(1);
                cell1.CellStyle = Getcellstyle(workbook, stylexls.默认);
                // The length goes in as text through ToString(), using the current culture's
                // number format.
                cell1.SetCellValue(kv.Value.ToString());
                w += 1;
            }
        }


        /// <summary>
        /// Same layout as getqiguan, but reads the "liquid_mm" or "liquid_inch" dictionary for
        /// liquid pipes.
        /// </summary>
        public static void getyeguan(IWorkbook workbook, ISheet sheet)
        {
            LowTempPipeForm form = mainHome.getPipeline();
            sheet.AddMergedRegion(new CellRangeAddress(0, 0, 0, 1));
            sheet.SetColumnWidth(0, 256 * 30);
            sheet.SetColumnWidth(1, 256 * 30);
            IRow parameter = sheet.CreateRow(0);
            parameter.Height = 400;
            ICell head = parameter.CreateCell(0);
            IFont f = workbook.CreateFont();
            parameter.CreateCell(0).CellStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            f.FontHeightInPoints = 20;
            f.FontName = "微软雅黑";
            head.CellStyle = getcellstylehead(workbook);
            head.SetCellValue("Liquid pipe parameters");

            IRow rowtitle = sheet.CreateRow(1);
            ICell titlecell0 = rowtitle.CreateCell(0);
            titlecell0.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell titlecell1 = rowtitle.CreateCell(1);
            titlecell1.CellStyle = Getcellstyle(workbook, stylexls.默认);
            Dictionary<string, double> pipedic = new Dictionary<string, double>();
            if (Init.UNIT == Init.UNIT_INTERNATIONVER)//国际
            {
                pipedic = form.getPipeDict()["liquid_mm"];
                titlecell0.SetCellValue("管径(mm)");
                titlecell1.SetCellValue("管长(m)");
            }
            else if (Init.UNIT == Init.UNIT_BRITISH)
            {
                pipedic = form.getPipeDict()["liquid_inch"];
                titlecell0.SetCellValue("Diameter(inch)");
                titlecell1.SetCellValue("Length(feet)");
            }
            int w = 0;
            foreach (KeyValuePair<string, double> kv in pipedic)
            {
                IRow datarow = sheet.CreateRow(w + 2);
                datarow.Height = 400;
                ICell cell0 = datarow.CreateCell(0);
                cell0.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell0.SetCellValue(kv.Key);
                ICell cell1 = datarow.CreateCell(1);
                cell1.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell1.SetCellValue(kv.Value.ToString());
                w += 1;
            }
        }

        /// <summary>
        /// Places the images pipe0.jpg, pipe1.jpg and so on from path1 one below another, starting
        /// at row 1. The number of images tried comes from the outdoor data count, or from
        /// IndoorUnit.System_Count when that is zero. Each image's pixel size sets how many rows
        /// and columns its anchor covers.
        /// </summary>
        public static void getpipepicture(IWorkbook workbook, ISheet sheetpipe, string path1)
        {
            sheetpipe .AddMergedRegion(new CellRangeAddress(0, 0, 0, 12));
            IRow parameter = sheetpipe .CreateRow(0);
            parameter.Height = 400;
            ICell head = parameter.CreateCell(0);
            IFont f = workbook.CreateFont();
            parameter.CreateCell(0).CellStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            f.FontHeightInPoints = 20;
            f.FontName = "微软雅黑";
            head.CellStyle = getcellstylehead(workbook);
            head.SetCellValue("Pipe arrangement diagram");


            // Falls back to System_Count when no outdoor data sets are loaded; if that is also 0,
            // no image is tried.
            int count = AddOutdoorUnit.dsoutarray.Count;
            if (count == 0)
            {
                count = IndoorUnit.System_Count;
            }
            int hang = 1;
            int spacecol = 0;
            for (int i = 0; i < count; i++)
            {
                string picname = "pipe" + i + ".jpg";
                // Returns at the first missing index, so images after a gap are not added even if
                // their files exist.
                if (File.Exists(path1 + "\\" + picname) == false)
                {
                    return;
                }
                int width = 0;
                int height = 0;
                // The file is opened only to read its pixel size, and the using block closes it
                // before ReadAllBytes reads it again. Image.FromStream throws ArgumentException if
                // the file is not a valid image.
                using (FileStream fs = new FileStream(path1 + "\\" + picname, FileMode.Open))
                {
                    Image img = Image.FromStream(fs, true);
                    width = img.Width;
                    height = img.Height;
                }
                // spacecol is the anchor's end row. For the first image it starts at height / 18,
                // one row per 18 pixels of height. An image under 18 pixels tall leaves it at 0,
                // so it is computed again on the next pass.
                if (spacecol == 0)
                {
                    spacecol = height / 18;
                }

                byte[] bytes1 = File.ReadAllBytes(path1 + "\\" + picname);
                // The bytes are added as JPEG whatever the file holds, so the numbered files must
                // really be JPEG data.
                int picId1 = workbook.AddPicture(bytes1, PictureType.JPEG);

                HSSFPatriarch patriarch = (HSSFPatriarch)sheetpipe.CreateDrawingPatriarch();
                // For an 800 × 360 image the end column is 800 / 80 + 2 = 12 and the end row is
                // 360 / 18 = 20. The picture then runs from column 0, row 1 to the top of row 20,
                // and dx2 = 1023 reaches the right edge of column 12.
                HSSFClientAnchor anchor = new HSSFClientAnchor(0, 0, 1023, 0, 0, hang, width / 80 + 2, spacecol);
                HSSFPicture pict1 = (HSSFPicture)patriarch.CreatePicture(anchor, picId1);
                // Both counters advance by height / 18 + 2. After that 360-pixel image, hang is 23
                // and spacecol is 42, so a second image of the same height runs from row 23 to the
                // top of row 42.
                hang += height / 18 + 2;
                spacecol += height / 18 + 2;
            }
        }
        /// <summary>
        /// Uses the same placement as getpipepicture for power0.jpg, power1.jpg and so on, under a
        /// heading merged over columns 0–12.
        /// </summary>
        public static void getpowerpicture(IWorkbook workbook, ISheet sheetpower , string path1)
        {
            sheetpower.AddMergedRegion(new CellRangeAddress(0, 0, 0, 12));
            IRow parameter = sheetpower.CreateRow(0);
            parameter.Height = 400;
            ICell head = parameter.CreateCell(0);
            head.CellStyle = getcellstylehead(workbook);
            head.SetCellValue("Power supply  diagram");

            // Uses the same count and fallback as the pipe diagrams, so all three diagram sheets
            // try the same number of images.
            int count = AddOutdoorUnit.dsoutarray.Count;
            if (count == 0)
            {
                count = IndoorUnit.System_Count;
            }

            int hang = 1;
            int spacecol = 0;
            for (int i = 0; i < count; i++)
            {
                string picname = "power" + i + ".jpg";
                if (File.Exists(path1 + "\\" + picname) == false)
                {
                    return;
                }
                int width = 0;
                int height = 0;
                using (FileStream fs = new FileStream(path1 + "\\" + picname, FileMode.Open))
                {
                    Image img = Image.FromStream(fs, true);
                    width = img.Width;
                    height = img.Height;
                }
                if (spacecol == 0)
                {
                    spacecol = height / 18;
                }
                byte[] bytes1 = File.ReadAllBytes(path1 + "\\" + picname);
                int picId1 = workbook.AddPicture(bytes1, PictureType.JPEG);

                HSSFPatriarch patriarch = (HSSFPatriarch)sheetpower.CreateDrawingPatriarch();
                HSSFClientAnchor anchor = new HSSFClientAnchor(0, 0, 1023, 0, 0, hang, width / 80 + 2, spacecol);
                HSSFPicture pict1 = (HSSFPicture)patriarch.CreatePicture(anchor, picId1);
                hang += height / 18 + 2;
                spacecol += height / 18 + 2;
            }
        }

        /// <summary>
        /// Uses the same placement as getpipepicture for trans0.jpg, trans1.jpg and so on, under a
        /// heading merged over columns 0–12.
        /// </summary>
        public static void gettrpicture(IWorkbook workbook, ISheet sheettr , string path1)
        {

            sheettr.AddMergedRegion(new CellRangeAddress(0, 0, 0, 12));
            IRow parameter = sheettr.CreateRow(0);
            parameter.CreateCell(0).CellStyle.FillPattern = FillPattern.Squares;
            parameter.CreateCell(0).CellStyle.FillForegroundColor = parameter.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.Yellow.Index;
            parameter.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.White.Index;
            parameter.CreateCell(0).CellStyle.FillForegroundColor = HSSFColor.White.Index;
            parameter.Height = 400;
            ICell head = parameter.CreateCell(0);
            head.CellStyle = getcellstylehead(workbook);
            head.SetCellValue("Transmition line  diagram");

            int count = AddOutdoorUnit.dsoutarray.Count;
            if (count == 0)
            {
                count = IndoorUnit.System_Count;
            }

            int hang = 1;
            int spacecol = 0;
            for (int i = 0; i < count; i++)
            {
                string picname = "trans" + i + ".jpg";
                if (File.Exists(path1 + "\\" + picname) == false)
                {
                    return;
                }
                int width = 0;
                int height = 0;
                using (FileStream fs = new FileStream(path1 + "\\" + picname, FileMode.Open))
                {
                    Image img = Image.FromStream(fs, true);
                    width = img.Width;
                    height = img.Height;
                }
                if (spacecol == 0)
                {
                    spacecol = height / 18;
                }

                byte[] bytes1 = File.ReadAllBytes(path1 + "\\" + picname);
                int picId1 = workbook.AddPicture(bytes1, PictureType.JPEG);

                HSSFPatriarch patriarch = (HSSFPatriarch)sheettr.CreateDrawingPatriarch();
                HSSFClientAnchor anchor = new HSSFClientAnchor(0, 0, 1023, 0, 0, hang, width / 80 + 2, spacecol);
                HSSFPicture pict1 = (HSSFPicture)patriarch.CreatePicture(anchor, picId1);
                hang += height / 18 + 2;
                spacecol += height / 18 + 2;
            }
        }


        /// <summary>
        /// Builds a budget table from three sources: indoor counts from inoroutcount.incount,
        /// outdoor counts from inoroutcount.outcount and branch pipe counts from the pipeline form.
        /// Each row gets unit price 0 and a Total Price formula, and a final row sums every column.
        /// Because Total Price is a formula, editing column C in Excel updates the totals.
        /// </summary>
        public static void getbudget(IWorkbook workbook, ISheet sheet)
        {
            sheet.AddMergedRegion(new CellRangeAddress(0, 0, 0, 3));
            sheet.SetColumnWidth(0, 256 * 30);
            sheet.SetColumnWidth(2, 256 * 30);
            IRow parameter = sheet.CreateRow(0);
            parameter.Height = 400;
            ICell head = parameter.CreateCell(0);
            IFont f = workbook.CreateFont();
            parameter.CreateCell(0).CellStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            f.FontHeightInPoints = 20;
            f.FontName = "微软雅黑";
            head.CellStyle = getcellstylehead(workbook);
            head.SetCellValue("Budget");

            IRow rowtitle = sheet.CreateRow(1);
            ICell titlecell0 = rowtitle.CreateCell(0);
            titlecell0.CellStyle = Getcellstyle(workbook, stylexls.默认);
            titlecell0.SetCellValue("Model");
            ICell titlecell1 = rowtitle.CreateCell(1);
            titlecell1.CellStyle = Getcellstyle(workbook, stylexls.默认);
            titlecell1.SetCellValue("Quantity");
            ICell titlecell2 = rowtitle.CreateCell(2);
            titlecell2.CellStyle = Getcellstyle(workbook, stylexls.默认);
            titlecell2.SetCellValue("Unit Price");
            ICell titlecell3 = rowtitle.CreateCell(3);
            titlecell3.CellStyle = Getcellstyle(workbook, stylexls.默认);
            titlecell3.SetCellValue("Total Price");
            int w = 0;
            // Quantities here are numeric cells, so both the row formulas and the column sums can
            // use them.
            foreach (KeyValuePair<string, int> kv in inoroutcount.incount)
            {
                IRow datarow = sheet.CreateRow(w + 2);
                datarow.Height = 400;
                ICell cell0 = datarow.CreateCell(0);
                cell0.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell0.SetCellValue(kv.Key);
                ICell cell1 = datarow.CreateCell(1);
                cell1.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell1.SetCellValue(kv.Value);
                ICell cell2 = datarow.CreateCell(2);
                cell2.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell2.SetCellValue(0);
                ICell cell3 = datarow.CreateCell(3);
                cell3.CellStyle = Getcellstyle(workbook, stylexls.默认);
                // Row index w + 2 is zero-based while formula references are one-based, hence w +
                // 3. The first item sits at row index 2 and gets "B3*C3".
                cell3.SetCellFormula("B" + (w + 3) + "*C" + (w + 3));
                w += 1;
            }

            LowTempPipeForm form = mainHome.getPipeline();
            Dictionary<string, int> branchlist = form.getBranchPipeListcount();//获取冷媒分叉管matrix
            foreach (KeyValuePair<string, int> kv in inoroutcount.outcount)
            {
                IRow datarow = sheet.CreateRow(w + 2);
                datarow.Height = 400;
                ICell cell0 = datarow.CreateCell(0);
                cell0.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell0.SetCellValue(kv.Key);
                ICell cell1 = datarow.CreateCell(1);
                cell1.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell1.SetCellValue(kv.Value);
                ICell cell2 = datarow.CreateCell(2);
                cell2.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell2.SetCellValue(0);
                ICell cell3 = datarow.CreateCell(3);
                cell3.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell3.SetCellFormula("B" + (w + 3) + "*C" + (w + 3));
                w += 1;
            }
            foreach (KeyValuePair<string, int> kv in branchlist)
            {
                IRow datarow = sheet.CreateRow(w + 2);
                datarow.Height = 400;
                ICell cell0 = datarow.CreateCell(0);
                cell0.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell0.SetCellValue(kv.Key.ToString());
                ICell cell1 = datarow.CreateCell(1);
                cell1.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell1.SetCellValue(kv.Value);
                ICell cell2 = datarow.CreateCell(2);
                cell2.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell2.SetCellValue(0);
                ICell cell3 = datarow.CreateCell(3);
                cell3.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell3.SetCellFormula("B" + (w + 3) + "*C" + (w + 3));
                w += 1;
            }
            // The total row follows the last item, at index w + 2. With four items the items sit
            // in Excel rows 3–6, sumline is 6, and the formulas are sum(B3:B6), sum(C3:C6) and
            // sum(D3:D6) in Excel row 7.
            IRow rowLast = sheet.CreateRow(w + 2);
            ICell sumcell1 = rowLast.CreateCell(1);
            sumcell1.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell sumcell2 = rowLast.CreateCell(2);
            sumcell2.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell sumcell3 = rowLast.CreateCell(3);
            sumcell3.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell totalcell = rowLast.CreateCell(0);
            totalcell.CellStyle = Getcellstyle(workbook, stylexls.默认);
            totalcell.SetCellValue("Total");
            int sumline = w + 2;
            sumcell1.SetCellFormula("sum(B3:B" + sumline + ")");
            sumcell2.SetCellFormula("sum(C3:C" + sumline + ")");
            sumcell3.SetCellFormula("sum(D3:D" + sumline + ")");
        }

        /// <summary>
        /// Section title style: a 14-point font with Boldweight 3, left-aligned and wrapped. Each
        /// call creates a new style and a new font in the workbook, so both counts grow with every
        /// title cell.
        /// </summary>
        public static ICellStyle getcellstyleDaziti(IWorkbook wb)
        {
            ICellStyle cs = wb.CreateCellStyle();
            IFont font1 = wb.CreateFont();
            font1.FontHeightInPoints = 14;
            font1.Boldweight = 3;
            font1.FontName = "微软雅黑";
            cs.SetFont(font1);
            cs.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Left;
            cs.VerticalAlignment = VerticalAlignment.Center;
            cs.WrapText = true;//自动换行
            return cs;
        }
        /// <summary>
        /// Bordered table style: medium borders on all four sides, centred and wrapped. It reuses
        /// the shared static font instead of creating one, so every style it returns points to the
        /// same font, and that font must already have been created by getexcel.
        /// </summary>
        public static ICellStyle getcellstyleYoubian(IWorkbook wb)
        {
            ICellStyle cs = wb.CreateCellStyle();
            // Size and name are written into the shared font on every call. Since the values never
            // change, cells styled earlier keep their look; a new style object is still created on
            // each call.
            font.FontHeightInPoints = 10;
            font.FontName = "微软雅黑";
            cs.SetFont(font);
            cs.BorderBottom = NPOI.SS.UserModel.BorderStyle.Medium;
            cs.BorderLeft = NPOI.SS.UserModel.BorderStyle.Medium;
            cs.BorderRight = NPOI.SS.UserModel.BorderStyle.Medium;
            cs.BorderTop = NPOI.SS.UserModel.BorderStyle.Medium;
            cs.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            cs.VerticalAlignment = VerticalAlignment.Center;
            cs.WrapText = true;//自动换行
            return cs;
        }
        /// <summary>
        /// Label style for the "Change for"/"Life" cells: 8-point, left-aligned, no borders, with a
        /// new font per call.
        /// </summary>
        public static ICellStyle getcellstyleKuang(IWorkbook wb)
        {
            ICellStyle cs = wb.CreateCellStyle();
            IFont font1 = wb.CreateFont();
            font1.FontHeightInPoints = 8;
            font1.FontName = "微软雅黑";
            cs.SetFont(font1);

            cs.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Left;
            cs.VerticalAlignment = VerticalAlignment.Center;
            cs.WrapText = true;//自动换行
            return cs;
        }
        /// <summary>
        /// Borderless 12-point left-aligned style for captions and cover labels; each call creates
        /// a new style and font.
        /// </summary>
        public static ICellStyle getcellstyleWubian(IWorkbook wb)
        {
            ICellStyle cs = wb.CreateCellStyle();
            IFont font1 = wb.CreateFont();
            font1.FontHeightInPoints = 12;
            font1.FontName = "微软雅黑";
            cs.SetFont(font1);

            cs.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Left;
            cs.VerticalAlignment = VerticalAlignment.Center;
            cs.WrapText = true;//自动换行
            return cs;
        }
        /// <summary>
        /// Heading style for row 0 of each sheet built here: 15-point, centred horizontally and
        /// vertically, so the text sits in the middle of the merged heading region.
        /// </summary>
        public static ICellStyle getcellstylehead(IWorkbook wb)
        {
            ICellStyle cs = wb.CreateCellStyle();
            IFont font1 = wb.CreateFont();
            font1.FontHeightInPoints = 15;
            font1.FontName = "微软雅黑";
            cs.SetFont(font1);
            cs.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            cs.VerticalAlignment = VerticalAlignment.Center;
            cs.WrapText = true;//自动换行
            return cs;
        }


        //以下关于单元格式样式
        private static ICellStyle Getcellstyle(IWorkbook wb, stylexls str)
        {
            // Builds a style with double blue borders, white fill colours, centred wrapped text
            // and no indent, then lets the stylexls value choose the font and data format. Three
            // fonts are created on every call and the switch attaches one of them, so the
            // workbook's font count grows by three per styled cell.
            ICellStyle cs = wb.CreateCellStyle();
            IFont font1 = wb.CreateFont();
            font1.FontHeightInPoints = 10;
            font1.FontName = "微软雅黑";
            IFont funcling = wb.CreateFont();
            funcling.FontName = "微软雅黑";
            IFont color = wb.CreateFont();
            color.Color = HSSFColor.Blue.Index;
            color.IsItalic = true;
            color.FontName = "微软雅黑";

            cs.BorderBottom = NPOI.SS.UserModel.BorderStyle.Double;
            cs.BorderLeft = NPOI.SS.UserModel.BorderStyle.Double;
            cs.BorderRight = NPOI.SS.UserModel.BorderStyle.Double;
            cs.BorderTop = NPOI.SS.UserModel.BorderStyle.Double;
            cs.BottomBorderColor = HSSFColor.Blue.Index;
            cs.TopBorderColor = HSSFColor.Blue.Index;
            cs.LeftBorderColor = HSSFColor.Blue.Index;
            cs.RightBorderColor = HSSFColor.Blue.Index;
            cs.FillForegroundColor = HSSFColor.White.Index;
            cs.FillBackgroundColor = HSSFColor.White.Index;
            cs.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            cs.VerticalAlignment = VerticalAlignment.Center;
            cs.WrapText = true;//自动换行
            cs.Indention = 0;//缩进
            // Each case attaches exactly one font. Custom format codes go through
            // wb.CreateDataFormat().GetFormat, which registers the code in the workbook and
            // returns its index; built-in codes come from HSSFDataFormat.GetBuiltinFormat.
            switch (str)
            {
                case stylexls.头:
                    cs.SetFont(font1);
                    break;
                case stylexls.时间:
                    IDataFormat format1 = wb.CreateDataFormat();
                    // In this pattern Excel reads the mm between slashes as the month, so a date
                    // value shows as year/month/day.
                    cs.DataFormat = format1.GetFormat("yyyy/mm/dd");
                    cs.SetFont(funcling);
                    break;
                case stylexls.数字:
                    // Shows two decimals, so 3.14159 displays as 3.14 while the stored value stays
                    // unchanged.
                    cs.DataFormat = HSSFDataFormat.GetBuiltinFormat("0.00");
                    cs.SetFont(funcling);
                    break;
                case stylexls.钱:
                    IDataFormat format = wb.CreateDataFormat();
                    // A value of 1234567 displays as ￥1,234,567. The pattern has no decimal
                    // places, so 12.6 displays as ￥13.
                    cs.DataFormat = format.GetFormat("￥#,##0");
                    cs.SetFont(funcling);
                    break;
                case stylexls.url:
                    // Only formats the text blue, italic and underlined; it does not turn the cell
                    // into a hyperlink.
                    color.Underline = FontUnderlineType.Single;
                    cs.SetFont(color);
                    break;
                case stylexls.百分比:
                    // The percent format multiplies for display only: 0.1234 shows as 12.34%.
                    cs.DataFormat = HSSFDataFormat.GetBuiltinFormat("0.00%");
                    cs.SetFont(funcling);
                    break;
                case stylexls.中文大写:
                    IDataFormat format3 = wb.CreateDataFormat();
                    cs.DataFormat = format3.GetFormat("[DbNum2][$-804]0");
                    cs.SetFont(funcling);
                    break;
                case stylexls.科学计数法:
                    // 12345 shows as 1.23E+04 under this built-in format.
                    cs.DataFormat = HSSFDataFormat.GetBuiltinFormat("0.00E+00");
                    cs.SetFont(funcling);
                    break;
                case stylexls.默认:
                    cs.SetFont(funcling);
                    break;
            }
            return cs;
        }

    }
}
