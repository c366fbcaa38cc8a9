/*
 * Builds a multi-sheet .xls design report with NPOI from the heat-recovery project held elsewhere
 * in the program. getexcel creates an HSSFWorkbook, adds eleven sheets in tab order and hands each
 * one to a filler method, then writes the whole workbook to a timestamped file, so nothing reaches
 * disk until every filler has finished. The fillers read model counts, pipe lists and length
 * checks from heat.getheatPipeline() and heat.getWiring(), look each model up with
 * database.getAccessinordoor (table 3 for indoor, 4 for outdoor), and place rows either at fixed
 * positions or through a running row counter. Formatting comes from small style factories, and
 * getcellstyleYoubian depends on the static font field, which getexcel must create on the same
 * workbook before any filler runs. A second group of methods (getlist, getinparam, getoutparam,
 * getqiguan, getyeguan, getbudget) lays out flatter tables styled through Getcellstyle and is not
 * called by getexcel.
 */
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using WindowsApplication1.util;
using fennoVex.drawPicture;
using fennoVex.ADO;

namespace fennoVex
{
    /// <summary>
    /// Has only static members, so no instance is needed; the only state the methods share is the
    /// static font field plus the static project data they read.
    /// </summary>
    class HeatoperateEXcelmethodPro
    {
        /// <summary>
        /// Shared font behind every cell styled by getcellstyleYoubian. getexcel assigns it from
        /// the report workbook, and each getcellstyleYoubian call resets its size and name on this
        /// one object, so all bordered cells point at the same font. It is null until getexcel
        /// runs, and a font belongs to one workbook, so it has to be recreated before styling cells
        /// of another workbook.
        /// </summary>
        public static IFont font;
        /// <summary>
        /// Selects the number format and font that Getcellstyle applies. 头 uses a 10-point font,
        /// url uses a blue italic underlined font, and the rest use a font with only its name set,
        /// plus a date, two-decimal, currency, percent, Chinese-numeral or scientific format; 默认
        /// adds no format.
        /// </summary>
        public enum stylexls { 头, url, 时间, 数字, 钱, 百分比, 中文大写, 科学计数法, 默认 };
        /// <summary>
        /// Builds a new style with double blue borders, white fill colors, centred wrapped text and
        /// zero indent, then applies the format and font chosen by str. Every call creates one
        /// style and three fonts in wb, even though only one font is attached, so calling it once
        /// per cell (as the list, parameter and budget sheets do) grows the workbook's style and
        /// font tables with each cell.
        /// </summary>
        private static ICellStyle Getcellstyle(IWorkbook wb, stylexls str)
        {
            ICellStyle style = wb.CreateCellStyle();
            // Header font: 10 points, used only by the 头 case.
            IFont newFont = wb.CreateFont();
            newFont.FontHeightInPoints = 10;
            newFont.FontName = "微软雅黑";
            // Only the font name is set on this font, so its size and color stay at the workbook's
            // defaults; most enum cases attach it.
            IFont newFontBlue = wb.CreateFont();
            newFontBlue.FontName = "微软雅黑";
            // Link-look font: palette blue and italic here, with underline added only in the url
            // case.
            IFont newFontUrl = wb.CreateFont();
            newFontUrl.Color = HSSFColor.Blue.Index;
            newFontUrl.IsItalic = true;
            newFontUrl.FontName = "微软雅黑";
            // The same border and alignment settings apply to every enum value; the switch below
            // only adds a format and a font.
            style.BorderBottom = NPOI.SS.UserModel.BorderStyle.Double;
            style.BorderLeft = NPOI.SS.UserModel.BorderStyle.Double;
            style.BorderRight = NPOI.SS.UserModel.BorderStyle.Double;
            style.BorderTop = NPOI.SS.UserModel.BorderStyle.Double;
            style.BottomBorderColor = HSSFColor.Blue.Index;
            style.TopBorderColor = HSSFColor.Blue.Index;
            style.LeftBorderColor = HSSFColor.Blue.Index;
            style.RightBorderColor = HSSFColor.Blue.Index;
            style.FillForegroundColor = HSSFColor.White.Index;
            style.FillBackgroundColor = HSSFColor.White.Index;
            style.Alignment = HorizontalAlignment.Center;
            style.VerticalAlignment = VerticalAlignment.Center;
            style.WrapText = true;
            style.Indention = 0;
            // Each case attaches exactly one of the three fonts; the other two are still created
            // in the workbook.
            switch (str)
            {
                case stylexls.头:
                    style.SetFont(newFont);
                    break;
                case stylexls.时间:
                    // A custom pattern needs the workbook's data-format table: GetFormat returns
                    // the index already registered for this string or registers it. After yyyy,
                    // Excel reads mm as the month, so the cell shows year, month and day separated
                    // by slashes.
                    IDataFormat datastyle = wb.CreateDataFormat();
                    style.DataFormat = datastyle.GetFormat("yyyy/mm/dd");
                    style.SetFont(newFontBlue);
                    break;
                case stylexls.数字:
                    // GetBuiltinFormat returns the index of a format that every .xls file
                    // predefines, so no workbook format entry is added; 3.14159 displays as 3.14.
                    style.DataFormat = HSSFDataFormat.GetBuiltinFormat("0.00");
                    style.SetFont(newFontBlue);
                    break;
                case stylexls.钱:
                    IDataFormat format1 = wb.CreateDataFormat();
                    // Custom currency pattern with a thousands separator and no decimals:
                    // 1234567.8 displays as ￥1,234,568 while the stored value keeps its decimals.
                    style.DataFormat = format1.GetFormat("￥#,##0");
                    style.SetFont(newFontBlue);
                    break;
                case stylexls.url:
                    // Underline is set only on the link font, which already carries blue and
                    // italics; no hyperlink is created here, only its look.
                    newFontUrl.Underline = FontUnderlineType.Single;
                    style.SetFont(newFontUrl);
                    break;
                case stylexls.百分比:
                    // Built-in percent format: 0.125 displays as 12.50%; the stored value stays
                    // 0.125.
                    style.DataFormat = HSSFDataFormat.GetBuiltinFormat("0.00%");
                    style.SetFont(newFontBlue);
                    break;
                case stylexls.中文大写:
                    IDataFormat format = wb.CreateDataFormat();
                    // Excel locale format: [$-804] selects Chinese (PRC) and [DbNum2] renders the
                    // integer in Chinese financial numerals instead of Arabic digits.
                    style.DataFormat = format.GetFormat("[DbNum2][$-804]0");
                    style.SetFont(newFontBlue);
                    break;
                case stylexls.科学计数法:
                    // Built-in scientific format: 12345 displays as 1.23E+04.
                    style.DataFormat = HSSFDataFormat.GetBuiltinFormat("0.00E+00");
                    style.SetFont(newFontBlue);
                    break;
                case stylexls.默认:
                    style.SetFont(newFontBlue);
                    break;
                // Reached only by values outside the nine named members, such as a cast integer;
                // the style then keeps its borders and alignment but gets no font or format.
                default:
                    break;
            }
            return style;
        }


        /// <summary>
        /// Entry point for the report: path1 is both the output folder and the folder the diagram
        /// JPEGs are read from. The order matters: inoroutcount.getincount runs first, font is
        /// created before any filler that styles bordered cells, and Write comes last, so an
        /// exception in any filler (missing image, unknown model, unparsable number) leaves no file
        /// behind.
        /// </summary>
        public static void getexcel(string path1)
        {
            inoroutcount.getincount();
            // Appends year, month, day, hour and minute with no separators or zero padding, so
            // single-digit parts shorten the name, and two reports made in the same minute get the
            // same path, which File.Create then overwrites. The value is typed object and cast
            // back to string at the write.
            object path = path1 + "\\NewReport" + System.DateTime.Now.Year.ToString() 
                + System.DateTime.Now.Month.ToString() + System.DateTime.Now.Day.ToString()
                + System.DateTime.Now.Hour.ToString() + System.DateTime.Now.Minute.ToString() + ".xls";
            // HSSFWorkbook writes the binary .xls format that the extension names; sheet tabs
            // appear in the order of the CreateSheet calls below.
            IWorkbook workbook = new HSSFWorkbook();
            // Each sheet variable is passed to exactly one filler below; the tab names are what
            // users see, not the method names.
            ISheet sheet = workbook.CreateSheet("Cover");
            ISheet sheetinside = workbook.CreateSheet("Proposal");
            ISheet sheetcondition = workbook.CreateSheet("Condition");
            ISheet sheetsystem = workbook.CreateSheet("System");
            ISheet sheetindoor = workbook.CreateSheet("IDU SPEC");
            ISheet sheetoutdoor = workbook.CreateSheet("ODU SPEC");
            ISheet sheetpiping = workbook.CreateSheet("Piping");
            ISheet sheetspec = workbook.CreateSheet("SPEC");
            // Must be created before the filler calls: getcellstyleYoubian attaches this shared
            // font to every bordered cell and would throw on a null field.
            font = workbook.CreateFont();
            ISheet sheetpipe = workbook.CreateSheet("Pipe arrangement diagram");
            ISheet sheetpower = workbook.CreateSheet("Power supply  diagram");
            ISheet sheettr = workbook.CreateSheet("Transmition line  diagram");
            IRow rowpic = sheet.CreateRow(0);
            rowpic.CreateCell(0).CellStyle.FillPattern = FillPattern.Squares;
            rowpic.CreateCell(0).CellStyle.FillForegroundColor =
            rowpic.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.Yellow.Index;
            rowpic.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.White.Index;
            rowpic.CreateCell(0).CellStyle.FillForegroundColor = HSSFColor.White.Index;
            // Each filler keeps its own row counter and shares only the workbook and the static
            // font with the others.
            getCover(workbook, sheet);
            getProposal(workbook, sheetinside);
            getCondition(workbook, sheetcondition);
            getSystem(workbook, sheetsystem);
            getIndoor(workbook, sheetindoor);
            getOutdoor(workbook, sheetoutdoor);
            getPiping(workbook, sheetpiping);
            getSpec(workbook, sheetspec);
            // The three diagram fillers take path1 to find their JPEGs; each stops silently at the
            // first missing image, so a folder without them yields sheets holding only a title.
            getpipepicture(workbook, sheetpipe, path1);
            getpowerpicture(workbook, sheetpower, path1);
            gettrpicture(workbook, sheettr, path1);
            // File.Create replaces any existing file of this name; the using block closes the
            // stream even if Write throws.
            using (FileStream fs = File.Create((string)path))
            {
                workbook.Write(fs);
            }
        }

        /// <summary>
        /// Lays out the cover sheet at fixed rows: the title in merged row 0, a logo over cell A2,
        /// the two small tag cells in row 2, a second image over columns 1–2 in rows 5–10, and
        /// label/value pairs from row 17 down with labels in column 1 and values in column 3. The
        /// parameter keeps the name sheettr used by the other fillers but receives the Cover sheet.
        /// </summary>
        public static void getCover(IWorkbook workbook, ISheet sheettr)
        {
            // Widths are in 1/256 of a character: 7680 is 30 characters, 1280 is 5 and 10240 is
            // 40, so column 1 fits the labels, column 2 is a narrow gap and column 3 holds the
            // values.
            sheettr.SetColumnWidth(1, 7680);
            sheettr.SetColumnWidth(2, 1280);
            sheettr.SetColumnWidth(3, 10240);
            // Columns 0–6 of row 0 are merged so the title in cell (0,0) spans the page; only the
            // top-left cell's value and style show in a merged range.
            sheettr.AddMergedRegion(new CellRangeAddress(0, 0, 0, 6));
            IRow rowpic = sheettr.CreateRow(0);
            // Each CreateCell(0) call makes a new cell in column 0 and writes to the style that
            // cell reports; the white assignments come after the yellow chained one, so white is
            // what these lines leave on that style.
            rowpic.CreateCell(0).CellStyle.FillPattern = FillPattern.Squares;
            rowpic.CreateCell(0).CellStyle.FillForegroundColor =
            rowpic.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.Yellow.Index;
            rowpic.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.White.Index;
            rowpic.CreateCell(0).CellStyle.FillForegroundColor = HSSFColor.White.Index;
            // Row height is in twips (1/20 of a point): 400 is 20 points, enough for the 15-point
            // title.
            rowpic.Height = 400;
            // This final CreateCell(0) is the cell that keeps the title text, and it gets a fresh
            // header style of its own rather than the one changed above.
            ICell tancell = rowpic.CreateCell(0);
            tancell.CellStyle = getcellstylehead(workbook);
            tancell.SetCellValue("Cover");
            //插入图片
            byte[] bytes = System.IO.File.ReadAllBytes(System.Windows.Forms.Application.StartupPath + @"\gree.jpg");
            // AddPicture stores the bytes in the workbook and returns the index the drawing refers
            // to; each filler adds its own copy of the same logo.
            int pictureIdx = workbook.AddPicture(bytes, PictureType.JPEG);
            NPOI.HSSF.UserModel.HSSFPatriarch patriarch = (NPOI.HSSF.UserModel.HSSFPatriarch)sheettr.CreateDrawingPatriarch();
            // Anchor arguments are dx1, dy1, dx2, dy2, col1, row1, col2, row2. The picture starts
            // at the top-left of column 0, row 1 and ends at the top of row 2 with dx2 = 1023, the
            // right edge of column 0 on HSSF's 0–1023 scale, so it fills exactly cell A2.
            NPOI.HSSF.UserModel.HSSFClientAnchor anchor = new NPOI.HSSF.UserModel.HSSFClientAnchor(0, 0, 1023, 0, 0,1,0,2);
            NPOI.HSSF.UserModel.HSSFPicture pict = (NPOI.HSSF.UserModel.HSSFPicture)patriarch.CreatePicture(anchor, pictureIdx);
            // Row 2 gets the two small 8-point tag cells in columns 0 and 1.
            IRow rowchange = sheettr.CreateRow(2);
            ICell kuangcell1 = rowchange.CreateCell(0);
            kuangcell1.CellStyle = getcellstyleKuang(workbook);
            kuangcell1.SetCellValue("Change for");
            ICell kuangcell2 = rowchange.CreateCell(1);
            kuangcell2.CellStyle = getcellstyleKuang(workbook);
            kuangcell2.SetCellValue("Life");
            //插入图片
            bytes = System.IO.File.ReadAllBytes(System.Windows.Forms.Application.StartupPath + @"\valvafen.jpg");
            pictureIdx = workbook.AddPicture(bytes, PictureType.JPEG);
            patriarch = (NPOI.HSSF.UserModel.HSSFPatriarch)sheettr.CreateDrawingPatriarch();
            // Covers columns 1 and 2 fully (dx2 = 1023 at column 2) from the top of row 5 to the
            // top of row 11, which is rows 5–10; the labels start below it at row 17.
            anchor = new NPOI.HSSF.UserModel.HSSFClientAnchor(0, 0, 1023, 0, 1,5,2,11);
            pict = (NPOI.HSSF.UserModel.HSSFPicture)patriarch.CreatePicture(anchor, pictureIdx);

            IRow rowname = sheettr.CreateRow(17);
            ICell namecell1 = rowname.CreateCell(1);
            namecell1.CellStyle = getcellstyleWubian(workbook);
            namecell1.SetCellValue("Project Name:");
            ICell namecell2 = rowname.CreateCell(3);
            namecell2.CellStyle = getcellstyleWubian(workbook);
            // Shows the static Init.strcompany under the Project Name label; an empty value leaves
            // the cell blank.
            namecell2.SetCellValue(Init.strcompany);

            IRow rowcountry = sheettr.CreateRow(18);
            ICell countrycell1 = rowcountry.CreateCell(1);
            countrycell1.CellStyle = getcellstyleWubian(workbook);
            countrycell1.SetCellValue("Location:");
            ICell countrycell2 = rowcountry.CreateCell(3);
            countrycell2.CellStyle = getcellstyleWubian(workbook);
            // Location shows the static Init.strcountry as it stands.
            countrycell2.SetCellValue(Init.strcountry);

            IRow rowperson = sheettr.CreateRow(19);
            ICell personcell1 = rowperson.CreateCell(1);
            personcell1.CellStyle = getcellstyleWubian(workbook);
            personcell1.SetCellValue("Designer:");
            ICell personcell2 = rowperson.CreateCell(3);
            personcell2.CellStyle = getcellstyleWubian(workbook);
            // Designer, Contract NO, From, Remark and Note show a dash placeholder rather than
            // project data.
            personcell2.SetCellValue("——");

            IRow rowhtno = sheettr.CreateRow(20);
            ICell htnocell1 = rowhtno.CreateCell(1);
            htnocell1.CellStyle = getcellstyleWubian(workbook);
            htnocell1.SetCellValue("Contract NO:");
            ICell htnocell2 = rowhtno.CreateCell(3);
            htnocell2.CellStyle = getcellstyleWubian(workbook);
            htnocell2.SetCellValue("——");

            IRow rowdate = sheettr.CreateRow(21);
            ICell datecell1 = rowdate.CreateCell(1);
            datecell1.CellStyle = getcellstyleWubian(workbook);
            datecell1.SetCellValue("Date of Design:");
            ICell datecell2 = rowdate.CreateCell(3);
            datecell2.CellStyle = getcellstyleWubian(workbook);
            // Date of Design is DateTime.Now.ToString(), stored as text in the current culture's
            // format, not as an Excel date value.
            datecell2.SetCellValue(System.DateTime.Now.ToString());

            IRow rowfrom = sheettr.CreateRow(22);
            ICell fromcell1 = rowfrom.CreateCell(1);
            fromcell1.CellStyle = getcellstyleWubian(workbook);
            fromcell1.SetCellValue("From:");
            ICell fromcell2 = rowfrom.CreateCell(3);
            fromcell2.CellStyle = getcellstyleWubian(workbook);
            fromcell2.SetCellValue("——");

            IRow rowremark = sheettr.CreateRow(23);
            // 600 twips is 30 points; row 24 gets no cells, leaving a gap before the Note row at
            // 25.
            rowremark.Height = 600;
            ICell remarkcell1 = rowremark.CreateCell(1);
            remarkcell1.CellStyle = getcellstyleWubian(workbook);
            remarkcell1.SetCellValue("Remark:");
            ICell remarkcell2 = rowremark.CreateCell(3);
            remarkcell2.CellStyle = getcellstyleWubian(workbook);
            remarkcell2.SetCellValue("——");

            IRow rownote = sheettr.CreateRow(25);
            rowremark.Height = 1200;
            ICell notecell1 = rownote.CreateCell(1);
            notecell1.CellStyle = getcellstyleWubian(workbook);
            notecell1.SetCellValue("Note:");
            ICell notecell2 = rownote.CreateCell(3);
            notecell2.CellStyle = getcellstyleWubian(workbook);
            notecell2.SetCellValue("——");
        }
        /// <summary>
        /// Builds the bill-of-quantities sheet: a fixed header block, then five tables (indoor plus
        /// outdoor units, mode exchangers, controllers and integrated controllers) stacked downward
        /// through the running row counter i. Each table uses Qty, Models, Description and Price in
        /// columns 1–4, with Description and Price written as empty bordered cells to be filled in
        /// by hand.
        /// </summary>
        public static void getProposal(IWorkbook workbook, ISheet sheettr)
        {
            // Page-setup paper size code 9 is A4 in the Excel printer codes; only the print layout
            // changes, not the cells.
            sheettr.PrintSetup.PaperSize = 9;
            // Rows 4–5 across columns 1–5 hold the part title and row 6 the Unit heading, so the
            // title text is not clipped to column 1.
            sheettr.AddMergedRegion(new CellRangeAddress(4, 5, 1, 5));
            sheettr.AddMergedRegion(new CellRangeAddress(6, 6, 1, 5));
            sheettr.SetColumnWidth(3, 7680);
            sheettr.SetColumnWidth(2, 5120);
            sheettr.SetColumnWidth(4, 5120);
            // The same title row, logo and tag cells as the cover sheet are repeated on this
            // sheet.
            sheettr.AddMergedRegion(new CellRangeAddress(0, 0, 0, 6));
            IRow rowpic = sheettr.CreateRow(0);
            rowpic.CreateCell(0).CellStyle.FillPattern = FillPattern.Squares;
            rowpic.CreateCell(0).CellStyle.FillForegroundColor =
            rowpic.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.Yellow.Index;
            rowpic.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.White.Index;
            rowpic.CreateCell(0).CellStyle.FillForegroundColor = HSSFColor.White.Index;
            rowpic.Height = 400;
            ICell tancell = rowpic.CreateCell(0);
            tancell.CellStyle = getcellstylehead(workbook);
            tancell.SetCellValue("Proposal");
            //插入图片
            byte[] bytes = System.IO.File.ReadAllBytes(System.Windows.Forms.Application.StartupPath + @"\gree.jpg");
            int pictureIdx = workbook.AddPicture(bytes, PictureType.JPEG);
            NPOI.HSSF.UserModel.HSSFPatriarch patriarch = (NPOI.HSSF.UserModel.HSSFPatriarch)sheettr.CreateDrawingPatriarch();
            NPOI.HSSF.UserModel.HSSFClientAnchor anchor = new NPOI.HSSF.UserModel.HSSFClientAnchor(0, 0, 1023, 0, 0, 1, 0, 2);
            NPOI.HSSF.UserModel.HSSFPicture pict = (NPOI.HSSF.UserModel.HSSFPicture)patriarch.CreatePicture(anchor, pictureIdx);
            IRow rowchange = sheettr.CreateRow(2);
            ICell kuangcell1 = rowchange.CreateCell(0);
            kuangcell1.CellStyle = getcellstyleKuang(workbook);
            kuangcell1.SetCellValue("Change for");
            ICell kuangcell2 = rowchange.CreateCell(1);
            kuangcell2.CellStyle = getcellstyleKuang(workbook);
            kuangcell2.SetCellValue("Life");
            IRow rowpart = sheettr.CreateRow(4);
            ICell cellpart = rowpart.CreateCell(1);
            cellpart.CellStyle = getcellstyleDaziti(workbook);
            cellpart.SetCellValue("Part 1    Project Proposal");
            IRow rowunit = sheettr.CreateRow(6);
            ICell cellunit1 = rowunit.CreateCell(1);
            cellunit1.CellStyle = getcellstyleWubian(workbook);
            cellunit1.SetCellValue("Unit");
            // Data rows start at 9 because row 8 is the column header; i then advances once for
            // every row written by all five tables.
            Int32 i = 9;
            IRow rowtitle = sheettr.CreateRow(8);
            ICell cellqty = rowtitle.CreateCell(1);
            cellqty.CellStyle = getcellstyleYoubian(workbook);
            cellqty.SetCellValue("Qty");
            ICell cellmodel = rowtitle.CreateCell(2);
            cellmodel.CellStyle = getcellstyleYoubian(workbook);
            cellmodel.SetCellValue("Models");
            ICell celldescr = rowtitle.CreateCell(3);
            celldescr.CellStyle = getcellstyleYoubian(workbook);
            celldescr.SetCellValue("Description");
            ICell cellprice = rowtitle.CreateCell(4);
            cellprice.CellStyle = getcellstyleYoubian(workbook);
            cellprice.SetCellValue("Price");

            // The wiring form supplies controller counts grouped under integer keys; the pipe form
            // supplies model-to-count maps for units and mode converters.
            HeatRecoveryWiringForm heatWiring = heat.getWiring();
            HeatRecoveryPipeForm heatpipeLine = heat.getheatPipeline();
            Dictionary<string, int> branchlist = heatpipeLine.getBranchPipeListcount();
            Dictionary<string, int> convertidlist = heatpipeLine.getModelConverterListandCount();
            Dictionary<string, int> incount = heatpipeLine.getAllIndoorModelToTypeDict();
            Dictionary<string, int> outcount = heatpipeLine.getAllOutdoorModelToTypeDict();
            Dictionary<int, Dictionary<string, int>> ctmaddrlist = heatWiring.getTransmissionControllerInfo();
            Dictionary<int, Dictionary<string, int>> telectmaddrlist = heatWiring.getTransmissionTeleControllerInfo();

            // Flattens the controller data: the counts in every inner model→count map are added
            // per model across all outer keys, so {1: {A:2}, 2: {A:1, B:3}} becomes {A:3, B:3}.
            Dictionary<string, int> transctmlist = new Dictionary<string, int>();
            Dictionary<string, int> transtelectmlist = new Dictionary<string, int>();
            foreach (KeyValuePair<int, Dictionary<string, int>> ctmaddr in ctmaddrlist)
            {
                foreach (KeyValuePair<string, int> ctm in ctmaddr.Value)
                {
                    // Keys.Contains is LINQ's linear search over the key collection and answers
                    // like ContainsKey, so a model seen again adds to its total instead of
                    // throwing on a duplicate Add.
                    if( !transctmlist.Keys.Contains(ctm.Key) )
                    { transctmlist.Add(ctm.Key, ctm.Value); }
                    else
                    { transctmlist[ctm.Key] += ctm.Value; }
                }
            }
            // The same merge for the remote controllers, kept in a separate map so they land in
            // their own table.
            foreach (KeyValuePair<int, Dictionary<string, int>> telectmadd in telectmaddrlist)
            {
                foreach (KeyValuePair<string, int> telectm in telectmadd.Value)
                {
                    if (!transtelectmlist.Keys.Contains(telectm.Key))
                    { transtelectmlist.Add(telectm.Key, telectm.Value); }
                    else
                    { transtelectmlist[telectm.Key] += telectm.Value; }
                }
            }
            // One row per indoor model: its count in column 1, the model in column 2. An empty map
            // writes nothing, and the outdoor rows start right under the header.
            foreach (KeyValuePair<string, int> kv in incount)
            {
                IRow datarow = sheettr.CreateRow(i);
                ICell cell1 = datarow.CreateCell(1);
                cell1.CellStyle = getcellstyleYoubian(workbook);
                cell1.SetCellValue(kv.Value);
                ICell cell2 = datarow.CreateCell(2);
                cell2.CellStyle = getcellstyleYoubian(workbook);
                cell2.SetCellValue(kv.Key);
                ICell cell3 = datarow.CreateCell(3);
                cell3.CellStyle = getcellstyleYoubian(workbook);
                cell3.SetCellValue("");
                ICell cell4 = datarow.CreateCell(4);
                cell4.CellStyle = getcellstyleYoubian(workbook);
                cell4.SetCellValue("");
                i++;
            }
            // Outdoor models continue directly under the indoor models in the same table, with no
            // separator row.
            foreach (KeyValuePair<string, int> kv in outcount)
            {
                IRow datarow = sheettr.CreateRow(i);
                ICell cell1 = datarow.CreateCell(1);
                cell1.CellStyle = getcellstyleYoubian(workbook);
                cell1.SetCellValue(kv.Value);
                ICell cell2 = datarow.CreateCell(2);
                cell2.CellStyle = getcellstyleYoubian(workbook);
                cell2.SetCellValue(kv.Key);
                ICell cell3 = datarow.CreateCell(3);
                cell3.CellStyle = getcellstyleYoubian(workbook);
                cell3.SetCellValue("");
                ICell cell4 = datarow.CreateCell(4);
                cell4.CellStyle = getcellstyleYoubian(workbook);
                cell4.SetCellValue("");
                i++;
            }
            // Worked layout: with two indoor models and one outdoor model, data fills rows 9–11,
            // this step leaves row 12 blank, the heading goes in row 13, and after the += 2 the
            // header goes in row 15 with data from 16.
            i++;
            // The heading cell is merged over columns 1–5 so its text is not cut at column 1's
            // width.
            sheettr.AddMergedRegion(new CellRangeAddress(i, i, 1, 5));
            IRow rowexchanger = sheettr.CreateRow(i);
            ICell exchangercell = rowexchanger.CreateCell(1);
            exchangercell.CellStyle = getcellstyleWubian(workbook);
            exchangercell.SetCellValue("Mode Exchanger");
            i += 2;
            IRow titelrow = sheettr.CreateRow(i);
            ICell qtycell = titelrow.CreateCell(1);
            qtycell.CellStyle = getcellstyleYoubian(workbook);
            qtycell.SetCellValue("Qty");
            ICell modelcell = titelrow.CreateCell(2);
            modelcell.CellStyle = getcellstyleYoubian(workbook);
            modelcell.SetCellValue("Models");
            ICell descrcell = titelrow.CreateCell(3);
            descrcell.CellStyle = getcellstyleYoubian(workbook);
            descrcell.SetCellValue("Description");
            ICell prlcecell = titelrow.CreateCell(4);
            prlcecell.CellStyle = getcellstyleYoubian(workbook);
            prlcecell.SetCellValue("Price");
            i++;
            // convertidlist maps each mode-converter model to its count; rows follow the
            // dictionary's enumeration order.
            foreach (KeyValuePair<string, int> kv in convertidlist)
            {
                IRow datarow = sheettr.CreateRow(i);
                ICell cell1 = datarow.CreateCell(1);
                cell1.CellStyle = getcellstyleYoubian(workbook);
                cell1.SetCellValue(kv.Value);
                ICell cell2 = datarow.CreateCell(2);
                cell2.CellStyle = getcellstyleYoubian(workbook);
                cell2.SetCellValue(kv.Key);
                ICell cell3 = datarow.CreateCell(3);
                cell3.CellStyle = getcellstyleYoubian(workbook);
                cell3.SetCellValue("");
                ICell cell4 = datarow.CreateCell(4);
                cell4.CellStyle = getcellstyleYoubian(workbook);
                cell4.SetCellValue("");
                i++;
            }
            // Same spacing as the previous section: one blank row, a merged heading, one blank
            // row, the header, then data.
            i++;
            sheettr.AddMergedRegion(new CellRangeAddress(i, i, 1, 5));
            IRow rowcontroller = sheettr.CreateRow(i);
            ICell controllercell = rowcontroller.CreateCell(1);
            controllercell.CellStyle = getcellstyleWubian(workbook);
            controllercell.SetCellValue("Controller");
            i += 2;
            IRow titelrow2 = sheettr.CreateRow(i);
            ICell qtycell2 = titelrow2.CreateCell(1);
            qtycell2.CellStyle = getcellstyleYoubian(workbook);
            qtycell2.SetCellValue("Qty");
            ICell modelcell2 = titelrow2.CreateCell(2);
            modelcell2.CellStyle = getcellstyleYoubian(workbook);
            modelcell2.SetCellValue("Models");
            ICell descrcell2 = titelrow2.CreateCell(3);
            descrcell2.CellStyle = getcellstyleYoubian(workbook);
            descrcell2.SetCellValue("Description");
            ICell prlcecell2 = titelrow2.CreateCell(4);
            prlcecell2.CellStyle = getcellstyleYoubian(workbook);
            prlcecell2.SetCellValue("Price");
            i++;
            // Controller totals from the merge above, one row per model.
            foreach (KeyValuePair<string, int> kv in transctmlist)
            {
                IRow datarow = sheettr.CreateRow(i);
                ICell cell1 = datarow.CreateCell(1);
                cell1.CellStyle = getcellstyleYoubian(workbook);
                cell1.SetCellValue(kv.Value);
                ICell cell2 = datarow.CreateCell(2);
                cell2.CellStyle = getcellstyleYoubian(workbook);
                cell2.SetCellValue(kv.Key);
                ICell cell3 = datarow.CreateCell(3);
                cell3.CellStyle = getcellstyleYoubian(workbook);
                cell3.SetCellValue("");
                ICell cell4 = datarow.CreateCell(4);
                cell4.CellStyle = getcellstyleYoubian(workbook);
                cell4.SetCellValue("");
                i++;
            }
            // The integrated-controller section is placed with the same blank-row, heading, header
            // spacing.
            i++;
            sheettr.AddMergedRegion(new CellRangeAddress(i, i, 1, 5));
            IRow rowintegrated = sheettr.CreateRow(i);
            ICell integratedcell = rowintegrated.CreateCell(1);
            integratedcell.CellStyle = getcellstyleWubian(workbook);
            integratedcell.SetCellValue("Integrated Controller (including gateway, etc.)");
            i += 2;
            IRow titelrow3 = sheettr.CreateRow(i);
            ICell qtycell3 = titelrow3.CreateCell(1);
            qtycell3.CellStyle = getcellstyleYoubian(workbook);
            qtycell3.SetCellValue("Qty");
            ICell modelcell3 = titelrow3.CreateCell(2);
            modelcell3.CellStyle = getcellstyleYoubian(workbook);
            modelcell3.SetCellValue("Models");
            ICell descrcell3 = titelrow3.CreateCell(3);
            descrcell3.CellStyle = getcellstyleYoubian(workbook);
            descrcell3.SetCellValue("Description");
            ICell prlcecell3 = titelrow3.CreateCell(4);
            prlcecell3.CellStyle = getcellstyleYoubian(workbook);
            prlcecell3.SetCellValue("Price");
            i++;
            // Last table on the sheet: remote-controller totals from the second merge; i is not
            // used afterwards.
            foreach (KeyValuePair<string, int> kv in transtelectmlist)
            {
                IRow datarow = sheettr.CreateRow(i);
                ICell cell1 = datarow.CreateCell(1);
                cell1.CellStyle = getcellstyleYoubian(workbook);
                cell1.SetCellValue(kv.Value);
                ICell cell2 = datarow.CreateCell(2);
                cell2.CellStyle = getcellstyleYoubian(workbook);
                cell2.SetCellValue(kv.Key);
                ICell cell3 = datarow.CreateCell(3);
                cell3.CellStyle = getcellstyleYoubian(workbook);
                cell3.SetCellValue("");
                ICell cell4 = datarow.CreateCell(4);
                cell4.CellStyle = getcellstyleYoubian(workbook);
                cell4.SetCellValue("");
                i++;
            }
        }
        /// <summary>
        /// Writes the design-conditions sheet at fixed rows: a temperature section with a cooling
        /// table (rows 12–15) and a heating table (rows 19–22), then power supply (rows 24–27) and
        /// refrigerant (rows 29–31). Temperatures come from static Base fields as they are stored;
        /// only the unit labels switch between °C and °F on Init.UNIT.
        /// </summary>
        public static void getCondition(IWorkbook workbook, ISheet sheettr)
        {
            sheettr.PrintSetup.PaperSize = 9;
            // All merged ranges are declared up front by fixed coordinates, so moving a row below
            // means moving its range here too; (12,13,1,1) and (19,20,1,1) join the blank label
            // cell over the title and unit rows of each table.
            sheettr.AddMergedRegion(new CellRangeAddress(4, 5, 1, 5));
            sheettr.AddMergedRegion(new CellRangeAddress(7, 8, 1, 5));
            sheettr.AddMergedRegion(new CellRangeAddress(10, 10, 1, 5));
            sheettr.AddMergedRegion(new CellRangeAddress(17, 17, 1, 5));
            sheettr.AddMergedRegion(new CellRangeAddress(12, 13, 1, 1));
            sheettr.AddMergedRegion(new CellRangeAddress(19, 20, 1, 1));
            sheettr.AddMergedRegion(new CellRangeAddress(24, 25, 1, 5));
            sheettr.AddMergedRegion(new CellRangeAddress(29, 30, 1, 5));
            // 5120 is 20 characters and 7680 is 30; column 3 is wider for the wet-bulb heading.
            sheettr.SetColumnWidth(1, 5120);
            sheettr.SetColumnWidth(3, 7680);
            sheettr.SetColumnWidth(2, 5120);
            sheettr.SetColumnWidth(4, 5120);
            sheettr.AddMergedRegion(new CellRangeAddress(0, 0, 0, 6));
            IRow rowpic = sheettr.CreateRow(0);
            rowpic.CreateCell(0).CellStyle.FillPattern = FillPattern.Squares;
            rowpic.CreateCell(0).CellStyle.FillForegroundColor =
            rowpic.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.Yellow.Index;
            rowpic.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.White.Index;
            rowpic.CreateCell(0).CellStyle.FillForegroundColor = HSSFColor.White.Index;
            rowpic.Height = 400;
            ICell tancell = rowpic.CreateCell(0);
            tancell.CellStyle = getcellstylehead(workbook);
            tancell.SetCellValue("Condition");
            //插入图片
            byte[] bytes = System.IO.File.ReadAllBytes(System.Windows.Forms.Application.StartupPath + @"\gree.jpg");
            int pictureIdx = workbook.AddPicture(bytes, PictureType.JPEG);
            NPOI.HSSF.UserModel.HSSFPatriarch patriarch = (NPOI.HSSF.UserModel.HSSFPatriarch)sheettr.CreateDrawingPatriarch();
            NPOI.HSSF.UserModel.HSSFClientAnchor anchor = new NPOI.HSSF.UserModel.HSSFClientAnchor(0, 0, 1023, 0, 0, 1, 0, 2);
            NPOI.HSSF.UserModel.HSSFPicture pict = (NPOI.HSSF.UserModel.HSSFPicture)patriarch.CreatePicture(anchor, pictureIdx);
            IRow rowchange = sheettr.CreateRow(2);
            ICell kuangcell1 = rowchange.CreateCell(0);
            kuangcell1.CellStyle = getcellstyleKuang(workbook);
            kuangcell1.SetCellValue("Change for");
            ICell kuangcell2 = rowchange.CreateCell(1);
            kuangcell2.CellStyle = getcellstyleKuang(workbook);
            kuangcell2.SetCellValue("Life");
            IRow rowpart = sheettr.CreateRow(4);
            ICell cellpart = rowpart.CreateCell(1);
            cellpart.CellStyle = getcellstyleDaziti(workbook);
            cellpart.SetCellValue("Part 2    Project Design Conditions");
            IRow rowtemperature = sheettr.CreateRow(7);
            ICell celltemperature = rowtemperature.CreateCell(1);
            celltemperature.CellStyle = getcellstyleDaziti(workbook);
            celltemperature.SetCellValue("2.1 Temperature");
            IRow rowcooling = sheettr.CreateRow(10);
            // 800 twips is 40 points, giving the Cooling subheading extra room.
            rowcooling.Height = 800;
            ICell lengcell1 = rowcooling.CreateCell(1);
            lengcell1.CellStyle = getcellstyleWubian(workbook);
            lengcell1.SetCellValue("Cooling");
            IRow rowtitle = sheettr.CreateRow(12);
            ICell titlecell1 = rowtitle.CreateCell(1);
            titlecell1.CellStyle = getcellstyleYoubian(workbook);
            titlecell1.SetCellValue("");
            ICell titlecell2 = rowtitle.CreateCell(2);
            titlecell2.CellStyle = getcellstyleYoubian(workbook);
            titlecell2.SetCellValue("Dry Bulb Temp");
            ICell titlecell3 = rowtitle.CreateCell(3);
            titlecell3.CellStyle = getcellstyleYoubian(workbook);
            titlecell3.SetCellValue("Wet Bulb Temp");
            ICell titlecell4 = rowtitle.CreateCell(4);
            titlecell4.CellStyle = getcellstyleYoubian(workbook);
            titlecell4.SetCellValue("Relative Humidity");
            // UNIT_INTERNATIONVER gets Celsius labels; any other unit value, British included,
            // gets Fahrenheit.
            if (Init.UNIT == Init.UNIT_INTERNATIONVER)
            {
                IRow rowunit = sheettr.CreateRow(13);
                ICell unitcell1 = rowunit.CreateCell(1);
                unitcell1.CellStyle = getcellstyleYoubian(workbook);
                ICell unitcell2 = rowunit.CreateCell(2);
                unitcell2.CellStyle = getcellstyleYoubian(workbook);
                unitcell2.SetCellValue("(deg °C)");
                ICell unitcell3 = rowunit.CreateCell(3);
                unitcell3.CellStyle = getcellstyleYoubian(workbook);
                unitcell3.SetCellValue("(deg °C)");
                ICell unitcell4 = rowunit.CreateCell(4);
                unitcell4.CellStyle = getcellstyleYoubian(workbook);
                unitcell4.SetCellValue("(%)");
            }
            else
            {
                IRow rowunit = sheettr.CreateRow(13);
                ICell unitcell1 = rowunit.CreateCell(1);
                unitcell1.CellStyle = getcellstyleYoubian(workbook);
                ICell unitcell2 = rowunit.CreateCell(2);
                unitcell2.CellStyle = getcellstyleYoubian(workbook);
                unitcell2.SetCellValue("(deg °F)");
                ICell unitcell3 = rowunit.CreateCell(3);
                unitcell3.CellStyle = getcellstyleYoubian(workbook);
                unitcell3.SetCellValue("(deg °F)");
                ICell unitcell4 = rowunit.CreateCell(4);
                unitcell4.CellStyle = getcellstyleYoubian(workbook);
                unitcell4.SetCellValue("(%)");
            }
            IRow rowin = sheettr.CreateRow(14);
            ICell incell1 = rowin.CreateCell(1);
            incell1.CellStyle = getcellstyleYoubian(workbook);
            incell1.SetCellValue("Indoor");
            ICell incell2 = rowin.CreateCell(2);
            incell2.CellStyle = getcellstyleYoubian(workbook);
            // The dry-bulb value is passed as Base holds it; the wet-bulb cell is left empty.
            incell2.SetCellValue(Base.baseganqiucoldorroomin);
            ICell incell3 = rowin.CreateCell(3);
            incell3.CellStyle = getcellstyleYoubian(workbook);
            incell3.SetCellValue("");
            ICell incell4 = rowin.CreateCell(4);
            incell4.CellStyle = getcellstyleYoubian(workbook);
            // Base stores relative humidity as a fraction string: "0.55" becomes 55 after ×100 and
            // rounding to an integer, with Math.Round sending midpoints to the even neighbour.
            // Double.Parse uses the current culture and throws on text it cannot read, which
            // aborts the whole report.
            incell4.SetCellValue(Math.Round(Double.Parse(Base.basexiangduicoldorroom) * 100));
            IRow rowout = sheettr.CreateRow(15);
            ICell outcell1 = rowout.CreateCell(1);
            outcell1.CellStyle = getcellstyleYoubian(workbook);
            outcell1.SetCellValue("Outdoor");
            ICell outcell2 = rowout.CreateCell(2);
            outcell2.CellStyle = getcellstyleYoubian(workbook);
            outcell2.SetCellValue(Base.baseganqiucoldorroomout);
            ICell outcell3 = rowout.CreateCell(3);
            outcell3.CellStyle = getcellstyleYoubian(workbook);
            outcell3.SetCellValue("");
            ICell outcell4 = rowout.CreateCell(4);
            outcell4.CellStyle = getcellstyleYoubian(workbook);
            // Outdoor cooling humidity is left blank.
            outcell4.SetCellValue("");
            IRow hotrow = sheettr.CreateRow(17);
            hotrow.Height = 800;
            ICell hotcell1 = hotrow.CreateCell(1);
            hotcell1.CellStyle = getcellstyleWubian(workbook);
            hotcell1.SetCellValue("Heating");
            IRow hottitlerow = sheettr.CreateRow(19);
            ICell hottitlecell1 = hottitlerow.CreateCell(1);
            hottitlecell1.CellStyle = getcellstyleYoubian(workbook);
            hottitlecell1.SetCellValue("");
            ICell hottitlecell2 = hottitlerow.CreateCell(2);
            hottitlecell2.CellStyle = getcellstyleYoubian(workbook);
            hottitlecell2.SetCellValue("Dry Bulb Temp");
            ICell hottitlecell3 = hottitlerow.CreateCell(3);
            hottitlecell3.CellStyle = getcellstyleYoubian(workbook);
            hottitlecell3.SetCellValue("Wet Bulb Temp");
            ICell hottitlecell4 = hottitlerow.CreateCell(4);
            hottitlecell4.CellStyle = getcellstyleYoubian(workbook);
            hottitlecell4.SetCellValue("Relative Humidity");
            // The heating table repeats the cooling unit-label choice for row 20.
            if (Init.UNIT == Init.UNIT_INTERNATIONVER)
            {
                IRow rowhotunit = sheettr.CreateRow(20);
                ICell hotunitcell1 = rowhotunit.CreateCell(1);
                hotunitcell1.CellStyle = getcellstyleYoubian(workbook);
                ICell hotunitcell2 = rowhotunit.CreateCell(2);
                hotunitcell2.CellStyle = getcellstyleYoubian(workbook);
                hotunitcell2.SetCellValue("(deg °C)");
                ICell hotunitcell3 = rowhotunit.CreateCell(3);
                hotunitcell3.CellStyle = getcellstyleYoubian(workbook);
                hotunitcell3.SetCellValue("(deg °C)");
                ICell hotunitcell4 = rowhotunit.CreateCell(4);
                hotunitcell4.CellStyle = getcellstyleYoubian(workbook);
                hotunitcell4.SetCellValue("(%)");
            }
            else
            {
                IRow rowhotunit = sheettr.CreateRow(20);
                ICell hotunitcell1 = rowhotunit.CreateCell(1);
                hotunitcell1.CellStyle = getcellstyleYoubian(workbook);
                ICell hotunitcell2 = rowhotunit.CreateCell(2);
                hotunitcell2.CellStyle = getcellstyleYoubian(workbook);
                hotunitcell2.SetCellValue("(deg °F)");
                ICell hotunitcell3 = rowhotunit.CreateCell(3);
                hotunitcell3.CellStyle = getcellstyleYoubian(workbook);
                hotunitcell3.SetCellValue("(deg °F)");
                ICell hotunitcell4 = rowhotunit.CreateCell(4);
                hotunitcell4.CellStyle = getcellstyleYoubian(workbook);
                hotunitcell4.SetCellValue("(%)");
            }
            IRow rowhotin = sheettr.CreateRow(21);
            ICell hotincell1 = rowhotin.CreateCell(1);
            hotincell1.CellStyle = getcellstyleYoubian(workbook);
            hotincell1.SetCellValue("Indoor");
            ICell hotincell2 = rowhotin.CreateCell(2);
            hotincell2.CellStyle = getcellstyleYoubian(workbook);
            // Indoor heating dry-bulb comes from Base.baseganqiuhot.
            hotincell2.SetCellValue(Base.baseganqiuhot);
            ICell hotincell3 = rowhotin.CreateCell(3);
            hotincell3.CellStyle = getcellstyleYoubian(workbook);
            hotincell3.SetCellValue("");
            ICell hotincell4 = rowhotin.CreateCell(4);
            hotincell4.CellStyle = getcellstyleYoubian(workbook);
            hotincell4.SetCellValue(Math.Round(Double.Parse(Base.basexiangduicoldorroom) * 100));
            IRow rowhotout = sheettr.CreateRow(22);
            ICell hotoutcell1 = rowhotout.CreateCell(1);
            hotoutcell1.CellStyle = getcellstyleYoubian(workbook);
            hotoutcell1.SetCellValue("Outdoor");
            ICell hotoutcell2 = rowhotout.CreateCell(2);
            hotoutcell2.CellStyle = getcellstyleYoubian(workbook);
            hotoutcell2.SetCellValue(Base.baseganqiuhotout);
            ICell hotoutcell3 = rowhotout.CreateCell(3);
            hotoutcell3.CellStyle = getcellstyleYoubian(workbook);
            hotoutcell3.SetCellValue("");
            ICell hotoutcell4 = rowhotout.CreateCell(4);
            hotoutcell4.CellStyle = getcellstyleYoubian(workbook);
            // Outdoor heating humidity comes from Base.basexiangduihot with the same ×100 rounding
            // and the same parse rules.
            hotoutcell4.SetCellValue(Math.Round(Double.Parse(Base.basexiangduihot) * 100));
            IRow rowpower = sheettr.CreateRow(24);
            ICell cellpower = rowpower.CreateCell(1);
            cellpower.CellStyle = getcellstyleDaziti(workbook);
            cellpower.SetCellValue("2.2  Power Supply");
            IRow rowvoltage = sheettr.CreateRow(26);
            ICell cellvoltage = rowvoltage.CreateCell(1);
            cellvoltage.CellStyle = getcellstyleYoubian(workbook);
            cellvoltage.SetCellValue("Voltage");
            ICell cellvoltage1 = rowvoltage.CreateCell(2);
            cellvoltage1.CellStyle = getcellstyleYoubian(workbook);
            // Voltage, frequency and the refrigerant name are fixed text and do not follow
            // Init.UNIT or the selected models.
            cellvoltage1.SetCellValue("208V-230V");
            IRow rowfrequency = sheettr.CreateRow(27);
            ICell cellfrequency = rowfrequency.CreateCell(1);
            cellfrequency.CellStyle = getcellstyleYoubian(workbook);
            cellfrequency.SetCellValue("Frequency");
            ICell cellfrequency1 = rowfrequency.CreateCell(2);
            cellfrequency1.CellStyle = getcellstyleYoubian(workbook);
            cellfrequency1.SetCellValue("60");
            IRow rowrefrigerant = sheettr.CreateRow(29);
            ICell cellrefrigerant = rowrefrigerant.CreateCell(1);
            cellrefrigerant.CellStyle = getcellstyleDaziti(workbook);
            cellrefrigerant.SetCellValue("2.3  Refrigerant");
            IRow rowrefrigeranttype = sheettr.CreateRow(31);
            ICell cellrefrigeranttype = rowrefrigeranttype.CreateCell(1);
            cellrefrigeranttype.CellStyle = getcellstyleYoubian(workbook);
            cellrefrigeranttype.SetCellValue("Refrigerant");
            ICell cellrefrigeranttype1 = rowrefrigeranttype.CreateCell(2);
            cellrefrigeranttype1.CellStyle = getcellstyleYoubian(workbook);
            cellrefrigeranttype1.SetCellValue("R410A");
        }
        /// <summary>
        /// Fills the system summary: sums the indoor and outdoor cooling capacity of every unit,
        /// prints both totals and their ratio, then lists each outdoor model, each individual
        /// indoor unit with its allocated load, and a fresh-air table with headers only. After row
        /// 19 rows are placed by the counter rownum, so each section's position depends on how many
        /// models and units the project has.
        /// </summary>
        public static void getSystem(IWorkbook workbook, ISheet sheettr)
        {
            sheettr.PrintSetup.PaperSize = 9;
            // 3840 is 15 characters wide and 7680 is 30; column 5 holds the wider description and
            // ratio text.
            sheettr.SetColumnWidth(1, 3840);
            sheettr.SetColumnWidth(2, 3840);
            sheettr.SetColumnWidth(3, 3840);
            sheettr.SetColumnWidth(4, 3840);
            sheettr.SetColumnWidth(5, 7680);
            // The title here is merged over columns 0–7, two columns wider than on the cover.
            sheettr.AddMergedRegion(new CellRangeAddress(0, 0, 0, 7));
            sheettr.AddMergedRegion(new CellRangeAddress(4, 5, 1, 5));
            sheettr.AddMergedRegion(new CellRangeAddress(7, 8, 1, 5));
            sheettr.AddMergedRegion(new CellRangeAddress(10, 10, 1, 5));
            IRow rowpic = sheettr.CreateRow(0);
            rowpic.CreateCell(0).CellStyle.FillPattern = FillPattern.Squares;
            rowpic.CreateCell(0).CellStyle.FillForegroundColor =
            rowpic.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.Yellow.Index;
            rowpic.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.White.Index;
            rowpic.CreateCell(0).CellStyle.FillForegroundColor = HSSFColor.White.Index;
            rowpic.Height = 400;
            ICell tancell = rowpic.CreateCell(0);
            tancell.CellStyle = getcellstylehead(workbook);
            tancell.SetCellValue("System");
            // Same logo file and cell-A2 anchor as the other fillers; a missing file throws here.
            byte[] bytes = System.IO.File.ReadAllBytes(System.Windows.Forms.Application.StartupPath + @"\gree.jpg");
            int pictureIdx = workbook.AddPicture(bytes, PictureType.JPEG);
            NPOI.HSSF.UserModel.HSSFPatriarch patriarch = (NPOI.HSSF.UserModel.HSSFPatriarch)sheettr.CreateDrawingPatriarch();
            NPOI.HSSF.UserModel.HSSFClientAnchor anchor = new NPOI.HSSF.UserModel.HSSFClientAnchor(0, 0, 1023, 0, 0, 1, 0, 2);
            NPOI.HSSF.UserModel.HSSFPicture pict = (NPOI.HSSF.UserModel.HSSFPicture)patriarch.CreatePicture(anchor, pictureIdx);
            HeatRecoveryPipeForm heatpipeLine = heat.getheatPipeline();
            Dictionary<string, int> incount = heatpipeLine.getAllIndoorModelToTypeDict();
            Dictionary<string, int> outcount = heatpipeLine.getAllOutdoorModelToTypeDict();
            double indoorsum = 0;
            double outdoorsum = 0;
            // Each model is looked up once and its capacity added once per unit, so the total is
            // count × capacity: three units at 24 add 72. Rows[0] assumes the lookup found the
            // model; an empty result throws and aborts the report.
            foreach (KeyValuePair<string, int> kv in incount)
            {
                DataSet mydata = database.getAccessinordoor(3, kv.Key);
                for (int i = 0; i < kv.Value; i++)
                {
                    indoorsum += (Convert.ToDouble(mydata.Tables[0].Rows[0]["制冷量英制"]));
                }
            }
            // Outdoor capacities are read from table 4 in the same count × capacity way.
            foreach (KeyValuePair<string, int> kv in outcount)
            {
                DataSet mydata = database.getAccessinordoor(4, kv.Key);
                for (int i = 0; i < kv.Value; i++)
                {
                    outdoorsum += (Convert.ToDouble(mydata.Tables[0].Rows[0]["额定制冷量"]));
                }
            }
            IRow rowchange = sheettr.CreateRow(2);
            ICell changecell = rowchange.CreateCell(0);
            changecell.CellStyle = getcellstyleKuang(workbook);
            changecell.SetCellValue("Change for");
            ICell kuangcell2 = rowchange.CreateCell(1);
            kuangcell2.CellStyle = getcellstyleKuang(workbook);
            kuangcell2.SetCellValue("Life");
            IRow rowpart = sheettr.CreateRow(4);
            ICell cellpart = rowpart.CreateCell(1);
            cellpart.CellStyle = getcellstyleDaziti(workbook);
            cellpart.SetCellValue("Part 3     System");
            IRow rowsystem = sheettr.CreateRow(7);
            ICell cellsystem = rowsystem.CreateCell(1);
            cellsystem.CellStyle = getcellstyleDaziti(workbook);
            cellsystem.SetCellValue("3.1  Unit Output");
            IRow rowout = sheettr.CreateRow(10);
            rowout.Height = 600;
            ICell cellout = rowout.CreateCell(1);
            cellout.CellStyle = getcellstyleWubian(workbook);
            cellout.SetCellValue("Indoor/Outdoor Capacity Ratio");
            // Each total spans two merged columns, 1–2 for outdoor and 3–4 for indoor, and column
            // 5 holds the ratio.
            sheettr.AddMergedRegion(new CellRangeAddress(12, 12, 1, 2));
            sheettr.AddMergedRegion(new CellRangeAddress(12, 12, 3, 4));
            IRow rowratio1 = sheettr.CreateRow(12);
            ICell cellratio1 = rowratio1.CreateCell(1);
            cellratio1.CellStyle = getcellstyleYoubian(workbook);
            cellratio1.SetCellValue("Total capacity of ODU(MBH)");

            // The hidden cells of each merged pair still get the bordered style so the frame is
            // drawn around the whole merged area.
            ICell cellratio2 = rowratio1.CreateCell(2);
            cellratio2.CellStyle = getcellstyleYoubian(workbook);
            ICell cellratio3 = rowratio1.CreateCell(3);
            cellratio3.CellStyle = getcellstyleYoubian(workbook);
            cellratio3.SetCellValue("Total capacity of IDU(MBH)");

            ICell cellratio4 = rowratio1.CreateCell(4);
            cellratio4.CellStyle = getcellstyleYoubian(workbook);
            ICell cellratio5 = rowratio1.CreateCell(5);
            cellratio5.CellStyle = getcellstyleYoubian(workbook);
            cellratio5.SetCellValue("Indoor/Outdoor Capacity Ratio");
            sheettr.AddMergedRegion(new CellRangeAddress(13, 13, 1, 2));
            sheettr.AddMergedRegion(new CellRangeAddress(13, 13, 3, 4));
            IRow rowratio2 = sheettr.CreateRow(13);
            ICell cellratio21 = rowratio2.CreateCell(1);
            cellratio21.CellStyle = getcellstyleYoubian(workbook);
            // Only the outdoor sum is divided by 1000; the indoor sum is written as is, and the
            // ratio below multiplies it by 1000 to compare it with the undivided outdoor sum.
            cellratio21.SetCellValue(outdoorsum/1000.0);

            ICell cellratio22 = rowratio2.CreateCell(2);
            cellratio22.CellStyle = getcellstyleYoubian(workbook);
            ICell cellratio23 = rowratio2.CreateCell(3);
            cellratio23.CellStyle = getcellstyleYoubian(workbook);
            cellratio23.SetCellValue(indoorsum);

            ICell cellratio24 = rowratio2.CreateCell(4);
            cellratio24.CellStyle = getcellstyleYoubian(workbook);
            ICell cellratio25 = rowratio2.CreateCell(5);
            cellratio25.CellStyle = getcellstyleYoubian(workbook);
            // Worked example: indoorsum 120 and outdoorsum 96000 give 120·1000/96000 = 1.25. With
            // no outdoor units outdoorsum is 0 and double division yields Infinity, or NaN when
            // indoorsum is also 0, instead of throwing.
            cellratio25.SetCellValue(Math.Round(indoorsum *1000 / outdoorsum, 2));

            // The Outdoor Unit heading is merged over columns 1–6, the full table width.
            sheettr.AddMergedRegion(new CellRangeAddress(15, 15, 1, 6));
            IRow rowninit = sheettr.CreateRow(15);
            rowninit.Height = 600;
            ICell cellninit = rowninit.CreateCell(1);
            cellninit.CellStyle = getcellstyleWubian(workbook);
            cellninit.SetCellValue("Outdoor Unit");
            // The Model label spans rows 17–19 of column 1, over the heading, qualifier and unit
            // rows.
            sheettr.AddMergedRegion(new CellRangeAddress(17, 19, 1, 1));
            IRow rowheader = sheettr.CreateRow(17);
            ICell cellmode = rowheader.CreateCell(1);
            cellmode.CellStyle = getcellstyleYoubian(workbook);
            cellmode.SetCellValue("Model");
            ICell cellmode1 = rowheader.CreateCell(2);
            cellmode1.CellStyle = getcellstyleYoubian(workbook);
            cellmode1.SetCellValue("Cooling Capacity");
            ICell cellmode2 = rowheader.CreateCell(3);
            cellmode2.CellStyle = getcellstyleYoubian(workbook);
            cellmode2.SetCellValue("Heating Capacity");
            ICell cellmode3 = rowheader.CreateCell(4);
            cellmode3.CellStyle = getcellstyleYoubian(workbook);
            cellmode3.SetCellValue("Cooling Input Power");
            ICell cellmode4 = rowheader.CreateCell(5);
            cellmode4.CellStyle = getcellstyleYoubian(workbook);
            cellmode4.SetCellValue("Heating Input Power");
            // Row 18 merges columns 2–5 into one qualifier line under the four capacity and power
            // headings.
            sheettr.AddMergedRegion(new CellRangeAddress(18, 18, 2, 5));
            IRow rowrated = sheettr.CreateRow(18);
            ICell cellrated = rowrated.CreateCell(1);
            cellrated.CellStyle = getcellstyleYoubian(workbook);
            ICell cellrated1 = rowrated.CreateCell(2);
            cellrated1.CellStyle = getcellstyleYoubian(workbook);

            cellrated1.SetCellValue("(Rated/Revised/Sensible)");
            ICell cellrated2 = rowrated.CreateCell(3);
            cellrated2.CellStyle = getcellstyleYoubian(workbook);
            ICell cellrated3 = rowrated.CreateCell(4);
            cellrated3.CellStyle = getcellstyleYoubian(workbook);
            
            ICell cellrated4 = rowrated.CreateCell(5);
            cellrated4.CellStyle = getcellstyleYoubian(workbook);
            IRow rowunit = sheettr.CreateRow(19);
            ICell cellunit = rowunit.CreateCell(1);
            cellunit.CellStyle = getcellstyleYoubian(workbook);
            cellunit.SetCellValue("Model");
            ICell cellunit1 = rowunit.CreateCell(2);
            cellunit1.CellStyle = getcellstyleYoubian(workbook);
            cellunit1.SetCellValue("MBH");
            ICell cellunit2 = rowunit.CreateCell(3);
            cellunit2.CellStyle = getcellstyleYoubian(workbook);
            cellunit2.SetCellValue("MBH");
            ICell cellunit3 = rowunit.CreateCell(4);
            cellunit3.CellStyle = getcellstyleYoubian(workbook);
            cellunit3.SetCellValue("kW");
            ICell cellunit4 = rowunit.CreateCell(5);
            cellunit4.CellStyle = getcellstyleYoubian(workbook);
            cellunit4.SetCellValue("kW");
            // Outdoor data begins right under the unit row 19, one row per outdoor model, not per
            // unit.
            Int32 rownum = 20;
            foreach (KeyValuePair<string, int> kv in outcount)
            {
                DataSet mydata = database.getAccessinordoor(4, kv.Key);
                IRow rown = sheettr.CreateRow(rownum);
                ICell celln = rown.CreateCell(1);
                celln.CellStyle = getcellstyleYoubian(workbook);
                celln.SetCellValue(kv.Key);
                ICell celln1 = rown.CreateCell(2);
                celln1.CellStyle = getcellstyleYoubian(workbook);
                // Int32.Parse then integer division by 1000 truncates, so 36500 becomes "36"; a
                // stored value with a decimal point makes Int32.Parse throw. The result is written
                // as text.
                celln1.SetCellValue((Int32.Parse(mydata.Tables[0].Rows[0]["标称制冷量"].ToString()) / 1000).ToString());
                ICell celln2 = rown.CreateCell(3);
                celln2.CellStyle = getcellstyleYoubian(workbook);
                celln2.SetCellValue((Int32.Parse(mydata.Tables[0].Rows[0]["标称制热量"].ToString()) / 1000).ToString());
                ICell celln3 = rown.CreateCell(4);
                celln3.CellStyle = getcellstyleYoubian(workbook);
                // Power inputs are copied unchanged as text; a DBNull becomes an empty cell
                // through ToString.
                celln3.SetCellValue(mydata.Tables[0].Rows[0]["制冷功率输入"].ToString());
                ICell celln4 = rown.CreateCell(5);
                celln4.CellStyle = getcellstyleYoubian(workbook);
                celln4.SetCellValue(mydata.Tables[0].Rows[0]["制热功率输入"].ToString());
                rownum++;
            }
            // One blank row, then the Indoor Unit heading merged across columns 1–6.
            rownum += 2;
            sheettr.AddMergedRegion(new CellRangeAddress(rownum, rownum, 1, 6));
            IRow rowoutend = sheettr.CreateRow(rownum);
            rowoutend.Height = 600;
            ICell cellout1 = rowoutend.CreateCell(1);
            cellout1.CellStyle = getcellstyleWubian(workbook);
            cellout1.SetCellValue("Indoor Unit");
            rownum += 2;
            // The header block spans three rows: Model (column 1) and Description (column 5) cover
            // all three, Allocated Load covers the first two above its MBH unit, and the second
            // row merges columns 2–3 for the qualifier.
            sheettr.AddMergedRegion(new CellRangeAddress(rownum, rownum + 2, 1, 1));
            sheettr.AddMergedRegion(new CellRangeAddress(rownum, rownum + 2, 5, 5));
            sheettr.AddMergedRegion(new CellRangeAddress(rownum, rownum + 1, 4, 4));
            IRow rowline = sheettr.CreateRow(rownum);
            ICell cellliquid5 = rowline.CreateCell(1);
            cellliquid5.CellStyle = getcellstyleYoubian(workbook);
            cellliquid5.SetCellValue("Model");
            ICell cellliquid6 = rowline.CreateCell(2);
            cellliquid6.CellStyle = getcellstyleYoubian(workbook);
            cellliquid6.SetCellValue("Cooling Capacity");
            ICell cellliquid7 = rowline.CreateCell(3);
            cellliquid7.CellStyle = getcellstyleYoubian(workbook);
            cellliquid7.SetCellValue("Heating Capacity");
            ICell cellliquid8 = rowline.CreateCell(4);
            cellliquid8.CellStyle = getcellstyleYoubian(workbook);
            cellliquid8.SetCellValue("Allocated Load(Cooling/Heating)");

            ICell cellliquid9 = rowline.CreateCell(5);
            cellliquid9.CellStyle = getcellstyleYoubian(workbook);
            cellliquid9.SetCellValue("Descriptionr");
            rownum++;
            sheettr.AddMergedRegion(new CellRangeAddress(rownum, rownum, 2, 3));
            IRow rowline2 = sheettr.CreateRow(rownum);
            ICell cellliquid10 = rowline2.CreateCell(1);
            cellliquid10.CellStyle = getcellstyleYoubian(workbook);
            ICell cellliquid11 = rowline2.CreateCell(2);
            cellliquid11.CellStyle = getcellstyleYoubian(workbook);
            cellliquid11.SetCellValue("(Rated/Revised/Sensible)");
            ICell cellliquid12 = rowline2.CreateCell(3);
            cellliquid12.CellStyle = getcellstyleYoubian(workbook);
            ICell cellliquid13 = rowline2.CreateCell(4);
            cellliquid13.CellStyle = getcellstyleYoubian(workbook);
            ICell cellliquid14 = rowline2.CreateCell(5);
            cellliquid14.CellStyle = getcellstyleYoubian(workbook);
            rownum++;
            IRow rowlineunit3 = sheettr.CreateRow(rownum);
            ICell cellliquidl1 = rowlineunit3.CreateCell(1);
            cellliquidl1.CellStyle = getcellstyleYoubian(workbook);
            ICell cellliquidl2 = rowlineunit3.CreateCell(2);
            cellliquidl2.CellStyle = getcellstyleYoubian(workbook);
            cellliquidl2.SetCellValue("MBH");
            ICell cellliquidl3 = rowlineunit3.CreateCell(3);
            cellliquidl3.CellStyle = getcellstyleYoubian(workbook);
            cellliquidl3.SetCellValue("MBH");
            ICell cellliquidl4 = rowlineunit3.CreateCell(4);
            cellliquidl4.CellStyle = getcellstyleYoubian(workbook);
            cellliquidl4.SetCellValue("MBH");
            ICell cellliquidl5 = rowlineunit3.CreateCell(5);
            cellliquidl5.CellStyle = getcellstyleYoubian(workbook);
            rownum++;
            // Unlike the outdoor table, this one writes one row per indoor unit (each BlockNode),
            // mapping the node name to its model, so two units of one model give two rows.
            List<BlockNode> dnlist = heatpipeLine.getAllIndoorList();
            foreach (BlockNode bn in dnlist)
            {
                String indoorName = heatpipeLine.getIndoorModel(bn.getNodeName());
                // The model lookup runs once per unit, so a project with many units of the same
                // model repeats the same query.
                DataSet dt = database.getAccessinordoor(3, indoorName);
                IRow datarow = sheettr.CreateRow(rownum);
                ICell cell1 = datarow.CreateCell(1);
                cell1.CellStyle = getcellstyleYoubian(workbook);
                cell1.SetCellValue(indoorName);
                ICell cell2 = datarow.CreateCell(2);
                cell2.CellStyle = getcellstyleYoubian(workbook);
                cell2.SetCellValue(dt.Tables[0].Rows[0]["制冷量英制"].ToString());
                ICell cell3 = datarow.CreateCell(3);
                cell3.CellStyle = getcellstyleYoubian(workbook);
                cell3.SetCellValue(dt.Tables[0].Rows[0]["制冷量英制"].ToString());//我觉得不改比较准确
                ICell cell4 = datarow.CreateCell(4);
                cell4.CellStyle = getcellstyleYoubian(workbook);
                // bn.cooling picks which half of the cooling/heating pair holds the load:
                // allocatedLoad 12.5 with cooling true gives "12.5/--", otherwise "--/12.5".
                if (bn.cooling)
                {
                    cell4.SetCellValue(bn.allocatedLoad + "/--");
                }
                else
                {
                    cell4.SetCellValue("--/" + bn.allocatedLoad);
                }
                
                ICell cell5 = datarow.CreateCell(5);
                cell5.CellStyle = getcellstyleYoubian(workbook);
                cell5.SetCellValue("");
                rownum++;
            }
            // Fresh-air section: headers and unit row only; no data rows follow.
            rownum += 2;
            sheettr.AddMergedRegion(new CellRangeAddress(rownum, rownum, 1, 6));
            IRow rowfreshend = sheettr.CreateRow(rownum);
            rowfreshend.Height = 600;
            ICell cellfresh = rowfreshend.CreateCell(1);
            cellfresh.CellStyle = getcellstyleWubian(workbook);
            cellfresh.SetCellValue("Fresh air");
            rownum += 2;
            // Model spans the header and unit rows, and Description spans columns 4–5 over both
            // rows.
            sheettr.AddMergedRegion(new CellRangeAddress(rownum, rownum + 1, 1, 1));
            sheettr.AddMergedRegion(new CellRangeAddress(rownum, rownum + 1, 4, 5));
            IRow rowfree = sheettr.CreateRow(rownum);
            ICell cellfree = rowfree.CreateCell(1);
            cellfree.CellStyle = getcellstyleYoubian(workbook);
            cellfree.SetCellValue("Model");
            ICell cellfree1 = rowfree.CreateCell(2);
            cellfree1.CellStyle = getcellstyleYoubian(workbook);
            cellfree1.SetCellValue("Rated air flow");
            ICell cellfree2 = rowfree.CreateCell(3);
            cellfree2.CellStyle = getcellstyleYoubian(workbook);
            cellfree2.SetCellValue("Designed air flow");
            ICell cellfree3 = rowfree.CreateCell(4);
            cellfree3.CellStyle = getcellstyleYoubian(workbook);
            cellfree3.SetCellValue("Description");
            ICell cellfree4 = rowfree.CreateCell(5);
            cellfree4.CellStyle = getcellstyleYoubian(workbook);
            rownum++;
            IRow rowfreeunit = sheettr.CreateRow(rownum);
            ICell cellfreeunit = rowfreeunit.CreateCell(1);
            cellfreeunit.CellStyle = getcellstyleYoubian(workbook);
            ICell cellfreeunit1 = rowfreeunit.CreateCell(2);
            cellfreeunit1.CellStyle = getcellstyleYoubian(workbook);
            cellfreeunit1.SetCellValue("cfm");
            ICell cellfreeunit11 = rowfreeunit.CreateCell(3);
            cellfreeunit11.CellStyle = getcellstyleYoubian(workbook);
            cellfreeunit11.SetCellValue("cfm");
            ICell cellfreeunit2 = rowfreeunit.CreateCell(4);
            cellfreeunit2.CellStyle = getcellstyleYoubian(workbook);
            ICell cellfreeunit3 = rowfreeunit.CreateCell(5);
            cellfreeunit3.CellStyle = getcellstyleYoubian(workbook);
            rownum++;
        }
        /// <summary>
        /// Writes the indoor spec table: a header in row 3 and one row per indoor model (not per
        /// unit) from row 4, each column copied as text from the model's table-3 record. Because
        /// values go in as strings, Excel treats numbers here as text.
        /// </summary>
        public static void getIndoor(IWorkbook workbook, ISheet sheettr)
        {
            // 5120 is 20 characters and 3840 is 15; the wider columns hold the model, dimensions
            // and current values.
            sheettr.SetColumnWidth(0, 5120);
            sheettr.SetColumnWidth(1, 3840);
            sheettr.SetColumnWidth(2, 3840);
            sheettr.SetColumnWidth(3, 3840);
            sheettr.SetColumnWidth(4, 3840);
            sheettr.SetColumnWidth(5, 3840);
            sheettr.SetColumnWidth(6, 5120);
            sheettr.SetColumnWidth(7, 3840);
            sheettr.SetColumnWidth(8, 5120);
            sheettr.SetColumnWidth(9, 5120);
            sheettr.AddMergedRegion(new CellRangeAddress(0, 0, 0, 7));
            IRow rowpic = sheettr.CreateRow(0);
            rowpic.CreateCell(0).CellStyle.FillPattern = FillPattern.Squares;
            rowpic.CreateCell(0).CellStyle.FillForegroundColor =
            rowpic.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.Yellow.Index;
            rowpic.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.White.Index;
            rowpic.CreateCell(0).CellStyle.FillForegroundColor = HSSFColor.White.Index;
            rowpic.Height = 400;
            ICell tancell = rowpic.CreateCell(0);
            tancell.CellStyle = getcellstylehead(workbook);
            tancell.SetCellValue("Indoor");
            byte[] bytes = System.IO.File.ReadAllBytes(System.Windows.Forms.Application.StartupPath + @"\gree.jpg");
            int pictureIdx = workbook.AddPicture(bytes, PictureType.JPEG);
            NPOI.HSSF.UserModel.HSSFPatriarch patriarch = (NPOI.HSSF.UserModel.HSSFPatriarch)sheettr.CreateDrawingPatriarch();
            NPOI.HSSF.UserModel.HSSFClientAnchor anchor = new NPOI.HSSF.UserModel.HSSFClientAnchor(0, 0, 1023, 0, 0, 1, 0, 2);
            NPOI.HSSF.UserModel.HSSFPicture pict = (NPOI.HSSF.UserModel.HSSFPicture)patriarch.CreatePicture(anchor, pictureIdx);

            IRow rowchange = sheettr.CreateRow(2);
            ICell kuangcell1 = rowchange.CreateCell(0);
            kuangcell1.CellStyle = getcellstyleKuang(workbook);
            // Here both tag words go into one cell, unlike the split tag cells on the other
            // sheets.
            kuangcell1.SetCellValue("Change for Life");
            // sum is the next free row, starting right under the header row 3.
            Int32 sum = 4;
            IRow rowtitle = sheettr.CreateRow(3);
            ICell title0 = rowtitle.CreateCell(0);
            title0.CellStyle = getcellstyleYoubian(workbook);
            title0.SetCellValue("Indoor Model");
            ICell title1 = rowtitle.CreateCell(1);
            title1.CellStyle = getcellstyleYoubian(workbook);
            title1.SetCellValue("Cooling Capacity MBH");
            ICell title2 = rowtitle.CreateCell(2);
            title2.CellStyle = getcellstyleYoubian(workbook);
            title2.SetCellValue("Heating Capacity MBH");
            ICell title3 = rowtitle.CreateCell(3);
            title3.CellStyle = getcellstyleYoubian(workbook);
            title3.SetCellValue("Air Volume (CFM)");
            ICell title4 = rowtitle.CreateCell(4);
            title4.CellStyle = getcellstyleYoubian(workbook);
            title4.SetCellValue("Static pressure(Pa)");
            ICell title5 = rowtitle.CreateCell(5);
            title5.CellStyle = getcellstyleYoubian(workbook);
            title5.SetCellValue("Sound pressure(dB(A))");
            ICell title6 = rowtitle.CreateCell(6);
            title6.CellStyle = getcellstyleYoubian(workbook);
            title6.SetCellValue("Dimension(inch)");
            ICell title7 = rowtitle.CreateCell(7);
            title7.CellStyle = getcellstyleYoubian(workbook);
            title7.SetCellValue("Power Supply");
            ICell title8 = rowtitle.CreateCell(8);
            title8.CellStyle = getcellstyleYoubian(workbook);
            title8.SetCellValue("Minimum current(A)");
            ICell title9 = rowtitle.CreateCell(9);
            title9.CellStyle = getcellstyleYoubian(workbook);
            title9.SetCellValue("Fusing current(A)");
            HeatRecoveryPipeForm heatpipeLine = heat.getheatPipeline();
            Dictionary<string, int> incount = heatpipeLine.getAllIndoorModelToTypeDict();
            // Rows[0] of each lookup is assumed present; ToString turns a DBNull into an empty
            // cell instead of throwing.
            foreach (KeyValuePair<string, int> kv in incount)
            {
                DataSet mydata = database.getAccessinordoor(3, kv.Key);
                IRow datarow = sheettr.CreateRow(sum);
                ICell cell0 = datarow.CreateCell(0);
                cell0.CellStyle = getcellstyleYoubian(workbook);
                cell0.SetCellValue(kv.Key);
                ICell cell1 = datarow.CreateCell(1);
                cell1.CellStyle = getcellstyleYoubian(workbook);
                cell1.SetCellValue(mydata.Tables[0].Rows[0]["制冷量英制"].ToString());
                ICell cell2 = datarow.CreateCell(2);
                cell2.CellStyle = getcellstyleYoubian(workbook);
                cell2.SetCellValue(mydata.Tables[0].Rows[0]["制热量英制"].ToString());
                ICell cell3 = datarow.CreateCell(3);
                cell3.CellStyle = getcellstyleYoubian(workbook);
                cell3.SetCellValue(mydata.Tables[0].Rows[0]["风量英制"].ToString());
                ICell cell4 = datarow.CreateCell(4);
                cell4.CellStyle = getcellstyleYoubian(workbook);
                cell4.SetCellValue(mydata.Tables[0].Rows[0]["静压"].ToString());
                ICell cell5 = datarow.CreateCell(5);
                cell5.CellStyle = getcellstyleYoubian(workbook);
                cell5.SetCellValue(mydata.Tables[0].Rows[0]["噪音级"].ToString());
                ICell cell6 = datarow.CreateCell(6);
                cell6.CellStyle = getcellstyleYoubian(workbook);
                cell6.SetCellValue(mydata.Tables[0].Rows[0]["外形英制"].ToString());
                ICell cell7 = datarow.CreateCell(7);
                cell7.CellStyle = getcellstyleYoubian(workbook);
                cell7.SetCellValue(mydata.Tables[0].Rows[0]["电源"].ToString());
                ICell cell8 = datarow.CreateCell(8);
                cell8.CellStyle = getcellstyleYoubian(workbook);
                cell8.SetCellValue(mydata.Tables[0].Rows[0]["最小电流"].ToString());
                ICell cell9 = datarow.CreateCell(9);
                cell9.CellStyle = getcellstyleYoubian(workbook);
                cell9.SetCellValue(mydata.Tables[0].Rows[0]["熔断电流"].ToString());
                sum++;
            }
        }
        /// <summary>
        /// Writes the outdoor spec table: a header in row 3 and one row per outdoor model from row
        /// 4, with capacities reduced by 1000 and power and airflow copied as text from table 4.
        /// </summary>
        public static void getOutdoor(IWorkbook workbook, ISheet sheettr)
        {
            // All ten columns are 5120, i.e. 20 characters wide.
            sheettr.SetColumnWidth(0, 5120);
            sheettr.SetColumnWidth(1, 5120);
            sheettr.SetColumnWidth(2, 5120);
            sheettr.SetColumnWidth(3, 5120);
            sheettr.SetColumnWidth(4, 5120);
            sheettr.SetColumnWidth(5, 5120);
            sheettr.SetColumnWidth(6, 5120);
            sheettr.SetColumnWidth(7, 5120);
            sheettr.SetColumnWidth(8, 5120);
            sheettr.SetColumnWidth(9, 5120);
            sheettr.AddMergedRegion(new CellRangeAddress(0, 0, 0, 7));
            IRow rowpic = sheettr.CreateRow(0);
            rowpic.CreateCell(0).CellStyle.FillPattern = FillPattern.Squares;
            rowpic.CreateCell(0).CellStyle.FillForegroundColor =
            rowpic.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.Yellow.Index;
            rowpic.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.White.Index;
            rowpic.CreateCell(0).CellStyle.FillForegroundColor = HSSFColor.White.Index;
            rowpic.Height = 400;
            ICell tancell = rowpic.CreateCell(0);
            tancell.CellStyle = getcellstylehead(workbook);
            tancell.SetCellValue("Outdoor");
            byte[] bytes = System.IO.File.ReadAllBytes(System.Windows.Forms.Application.StartupPath + @"\gree.jpg");
            int pictureIdx = workbook.AddPicture(bytes, PictureType.JPEG);
            NPOI.HSSF.UserModel.HSSFPatriarch patriarch = (NPOI.HSSF.UserModel.HSSFPatriarch)sheettr.CreateDrawingPatriarch();
            NPOI.HSSF.UserModel.HSSFClientAnchor anchor = new NPOI.HSSF.UserModel.HSSFClientAnchor(0, 0, 1023, 0, 0, 1, 0, 2);
            NPOI.HSSF.UserModel.HSSFPicture pict = (NPOI.HSSF.UserModel.HSSFPicture)patriarch.CreatePicture(anchor, pictureIdx);

            IRow rowchange = sheettr.CreateRow(2);
            ICell kuangcell1 = rowchange.CreateCell(0);
            kuangcell1.CellStyle = getcellstyleKuang(workbook);
            // One tag cell with both words, as on the indoor spec sheet.
            kuangcell1.SetCellValue("Change for Life");
            Int32 sum = 4;
            IRow rowtitle = sheettr.CreateRow(3);
            ICell title0 = rowtitle.CreateCell(0);
            title0.CellStyle = getcellstyleYoubian(workbook);
            title0.SetCellValue("Outdoor Model");
            ICell title1 = rowtitle.CreateCell(1);
            title1.CellStyle = getcellstyleYoubian(workbook);
            title1.SetCellValue("Nominal Cooling capacity (MBH)");
            ICell title2 = rowtitle.CreateCell(2);
            title2.CellStyle = getcellstyleYoubian(workbook);
            title2.SetCellValue("Rated Cooling capacity(MBH)");
            ICell title3 = rowtitle.CreateCell(3);
            title3.CellStyle = getcellstyleYoubian(workbook);
            title3.SetCellValue("Power input of cooling(KW)");
            ICell title4 = rowtitle.CreateCell(4);
            title4.CellStyle = getcellstyleYoubian(workbook);
            title4.SetCellValue("Nominal heating capacity(MBH)");
            ICell title5 = rowtitle.CreateCell(5);
            title5.CellStyle = getcellstyleYoubian(workbook);
            title5.SetCellValue("Rated heating capacity(MBH)");
            ICell title6 = rowtitle.CreateCell(6);
            title6.CellStyle = getcellstyleYoubian(workbook);
            title6.SetCellValue("Power input of heating(KW)");
            ICell title7 = rowtitle.CreateCell(7);
            title7.CellStyle = getcellstyleYoubian(workbook);
            title7.SetCellValue("Air mass flow of Imperial unit System(cfm)");
            HeatRecoveryPipeForm heatpipeLine = heat.getheatPipeline();
            Dictionary<string, int> outcount = heatpipeLine.getAllOutdoorModelToTypeDict();
            // Rows follow the outdoor map's enumeration order; an unknown model makes Rows[0]
            // throw.
            foreach (KeyValuePair<string, int> kv in outcount)
            {
                DataSet mydata = database.getAccessinordoor(4, kv.Key);
                IRow datarow = sheettr.CreateRow(sum);
                ICell cell0 = datarow.CreateCell(0);
                cell0.CellStyle = getcellstyleYoubian(workbook);
                cell0.SetCellValue(kv.Key);
                ICell cell1 = datarow.CreateCell(1);
                cell1.CellStyle = getcellstyleYoubian(workbook);
                // Capacities are parsed as Int32 and integer-divided by 1000, so 96000 and 96900
                // both show "96"; a decimal value makes the parse throw.
                cell1.SetCellValue(((Int32.Parse(mydata.Tables[0].Rows[0]["标称制冷量"].ToString())) / 1000).ToString());
                ICell cell2 = datarow.CreateCell(2);
                cell2.CellStyle = getcellstyleYoubian(workbook);
                cell2.SetCellValue(((Int32.Parse(mydata.Tables[0].Rows[0]["额定制冷量"].ToString())) / 1000).ToString());
                ICell cell3 = datarow.CreateCell(3);
                cell3.CellStyle = getcellstyleYoubian(workbook);
                // Cooling power input is copied unchanged, unlike the capacity columns beside it.
                cell3.SetCellValue(mydata.Tables[0].Rows[0]["制冷功率输入"].ToString());
                ICell cell4 = datarow.CreateCell(4);
                cell4.CellStyle = getcellstyleYoubian(workbook);
                cell4.SetCellValue(((Int32.Parse(mydata.Tables[0].Rows[0]["标称制热量"].ToString())) / 1000).ToString());
                ICell cell5 = datarow.CreateCell(5);
                cell5.CellStyle = getcellstyleYoubian(workbook);
                cell5.SetCellValue(((Int32.Parse(mydata.Tables[0].Rows[0]["额定制热量"].ToString())) / 1000).ToString());
                ICell cell6 = datarow.CreateCell(6);
                cell6.CellStyle = getcellstyleYoubian(workbook);
                cell6.SetCellValue(mydata.Tables[0].Rows[0]["制热功率输入"].ToString());
                ICell cell7 = datarow.CreateCell(7);
                cell7.CellStyle = getcellstyleYoubian(workbook);
                cell7.SetCellValue(mydata.Tables[0].Rows[0]["空气流量英制"].ToString());
                sum++;
            }
        }

        /// <summary>
        /// Builds the piping sheet from the pipe form: a per-segment pipe list, a table of limit
        /// versus actual lengths for the first system only, a gas pipe size/length summary and the
        /// branch header counts. Everything below the pipe list sits at offsets from
        /// pipelist.Count, so the sheet grows downward with the number of segments.
        /// </summary>
        public static void getPiping(IWorkbook workbook, ISheet sheettr)
        {
            sheettr.PrintSetup.PaperSize = 9;
            sheettr.AddMergedRegion(new CellRangeAddress(4, 5, 1, 5));
            sheettr.AddMergedRegion(new CellRangeAddress(6, 6, 1, 5));
            sheettr.SetColumnWidth(3, 5120);
            sheettr.SetColumnWidth(2, 5120);
            sheettr.SetColumnWidth(4, 5120);
            sheettr.SetColumnWidth(5, 5120);
            sheettr.SetColumnWidth(6, 5120);
            sheettr.AddMergedRegion(new CellRangeAddress(0, 0, 0, 6));
            IRow rowpic = sheettr.CreateRow(0);
            rowpic.CreateCell(0).CellStyle.FillPattern = FillPattern.Squares;
            rowpic.CreateCell(0).CellStyle.FillForegroundColor =
            rowpic.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.Yellow.Index;
            rowpic.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.White.Index;
            rowpic.CreateCell(0).CellStyle.FillForegroundColor = HSSFColor.White.Index;
            rowpic.Height = 400;
            ICell tancell = rowpic.CreateCell(0);
            tancell.CellStyle = getcellstylehead(workbook);
            tancell.SetCellValue("Piping");
            byte[] bytes = System.IO.File.ReadAllBytes(System.Windows.Forms.Application.StartupPath + @"\gree.jpg");
            int pictureIdx = workbook.AddPicture(bytes, PictureType.JPEG);
            NPOI.HSSF.UserModel.HSSFPatriarch patriarch = (NPOI.HSSF.UserModel.HSSFPatriarch)sheettr.CreateDrawingPatriarch();
            NPOI.HSSF.UserModel.HSSFClientAnchor anchor = new NPOI.HSSF.UserModel.HSSFClientAnchor(0, 0, 1023, 0, 0, 1, 0, 2);
            NPOI.HSSF.UserModel.HSSFPicture pict = (NPOI.HSSF.UserModel.HSSFPicture)patriarch.CreatePicture(anchor, pictureIdx);
            HeatRecoveryPipeForm heatpipeLine = heat.getheatPipeline();
            // Regroups each system's length checks into a map keyed by getType() so the rows below
            // can fetch checks by their fixed label.
            Dictionary<int, List<SystemCheck_Lowtemp.LengthItem>> lengthinfo = heatpipeLine.getLengthInfoOfAllSystems();
            List<Dictionary<string, SystemCheck_Lowtemp.LengthItem>> lengthlist = new List<Dictionary<string, SystemCheck_Lowtemp.LengthItem>>();
            Dictionary<string, SystemCheck_Lowtemp.LengthItem> lengthdic = new Dictionary<string, SystemCheck_Lowtemp.LengthItem>();
            // lengthinfo is a Dictionary<int, ...> read here by position, so its keys must be
            // 0..Count-1; a missing key throws KeyNotFoundException. Two items of one system with
            // the same type make Add throw ArgumentException.
            for (int s = 0; s < lengthinfo.Count; s++)
            {
                List<SystemCheck_Lowtemp.LengthItem> items = lengthinfo[s];
                lengthdic = new Dictionary<string, SystemCheck_Lowtemp.LengthItem>();
                for (int k = 0; k < items.Count; k++)
                {
                    lengthdic.Add(items[k].getType(), items[k]);
                }
                lengthlist.Add(lengthdic);
            }
            IRow rowchange = sheettr.CreateRow(2);
            ICell kuangcell1 = rowchange.CreateCell(0);
            kuangcell1.CellStyle = getcellstyleKuang(workbook);
            kuangcell1.SetCellValue("Change for");
            ICell kuangcell2 = rowchange.CreateCell(1);
            kuangcell2.CellStyle = getcellstyleKuang(workbook);
            kuangcell2.SetCellValue("Life");
            IRow rowpart = sheettr.CreateRow(4);
            ICell cellpart = rowpart.CreateCell(1);
            cellpart.CellStyle = getcellstyleDaziti(workbook);
            cellpart.SetCellValue("3.2  Piping List");
            // Location (column 1) and Number of Elbows (column 6) span the header and unit rows
            // 8–9.
            sheettr.AddMergedRegion(new CellRangeAddress(8, 9, 1, 1));
            sheettr.AddMergedRegion(new CellRangeAddress(8, 9, 6, 6));
            IRow rowtitle = sheettr.CreateRow(8);
            ICell title1 = rowtitle.CreateCell(1);
            title1.CellStyle = getcellstyleYoubian(workbook);
            title1.SetCellValue("Location");
            ICell title2 = rowtitle.CreateCell(2);
            title2.CellStyle = getcellstyleYoubian(workbook);
            title2.SetCellValue("Liquid");
            ICell title3 = rowtitle.CreateCell(3);
            title3.CellStyle = getcellstyleYoubian(workbook);
            title3.SetCellValue("Gas(Low pressure)");
            ICell title4 = rowtitle.CreateCell(4);
            title4.CellStyle = getcellstyleYoubian(workbook);
            title4.SetCellValue("Gas(High  pressure)");
            ICell title5 = rowtitle.CreateCell(5);
            title5.CellStyle = getcellstyleYoubian(workbook);
            title5.SetCellValue("Total Length");
            ICell title6 = rowtitle.CreateCell(6);
            title6.CellStyle = getcellstyleYoubian(workbook);
            title6.SetCellValue("Number of Elbows");
            // mm and m are the default; only UNIT_BRITISH switches this header to inch and ft.
            string diameterunit = "mm";
            string lengthunit = "m";
            if (Init.UNIT == Init.UNIT_BRITISH)
            {
                diameterunit = "inch";
                lengthunit = "ft";
            }
            IRow rowunit = sheettr.CreateRow(9);
            ICell unitcell1 = rowunit.CreateCell(1);
            unitcell1.CellStyle = getcellstyleYoubian(workbook);
            ICell unitcell2 = rowunit.CreateCell(2);
            unitcell2.CellStyle = getcellstyleYoubian(workbook);
            unitcell2.SetCellValue(diameterunit);
            ICell unitcell3 = rowunit.CreateCell(3);
            unitcell3.CellStyle = getcellstyleYoubian(workbook);
            unitcell3.SetCellValue(diameterunit);
            ICell unitcell4 = rowunit.CreateCell(4);
            unitcell4.CellStyle = getcellstyleYoubian(workbook);
            unitcell4.SetCellValue(diameterunit);
            ICell unitcell5 = rowunit.CreateCell(5);
            unitcell5.CellStyle = getcellstyleYoubian(workbook);
            unitcell5.SetCellValue(lengthunit);
            ICell unitcell6 = rowunit.CreateCell(6);
            unitcell6.CellStyle = getcellstyleYoubian(workbook);
            // Only project 0's pipe list is read; segment k goes to row 10 + k.
            List<LineInfo> pipelist = heatpipeLine.getSingleProjectPipeList(0);
            for (int k = 0; k < pipelist.Count; k++)
            {
                LineInfo pipe = pipelist[k];
                IRow datarow = sheettr.CreateRow(10 + k);
                ICell cell1 = datarow.CreateCell(1);
                cell1.SetCellValue(pipe.name);
                cell1.CellStyle = getcellstyleYoubian(workbook);
                ICell cell2 = datarow.CreateCell(2);
                cell2.SetCellValue(pipe.liquidDiameter);
                cell2.CellStyle = getcellstyleYoubian(workbook);
                ICell cell3 = datarow.CreateCell(3);
                // When a segment has no separate low-pressure gas size, its plain gas diameter
                // fills the low-pressure column; with no high-pressure size that column shows
                // "--".
                if (pipe.lowGasDiameter == null)
                {
                    cell3.SetCellValue(pipe.gasDiameter);
                }
                else
                {
                    cell3.SetCellValue(pipe.lowGasDiameter);
                }
                cell3.CellStyle = getcellstyleYoubian(workbook);
                ICell cell4 = datarow.CreateCell(4);
                if (pipe.highGasDiameter == null)
                {
                    cell4.SetCellValue("--");
                }
                else
                {
                    cell4.SetCellValue(pipe.highGasDiameter);
                }
                cell4.CellStyle = getcellstyleYoubian(workbook);
                ICell cell5 = datarow.CreateCell(5);
                cell5.SetCellValue(pipe.length);
                cell5.CellStyle = getcellstyleYoubian(workbook);
                ICell cell6 = datarow.CreateCell(6);
                // The elbow count is written as 0 for every segment.
                cell6.SetCellValue(0);
                cell6.CellStyle = getcellstyleYoubian(workbook);
            }
            // A bordered blank row closes the list at row 10 + N, where N is pipelist.Count; with
            // N = 5 it is row 15.
            IRow rowblank = sheettr.CreateRow(10 + pipelist.Count);
            ICell blankcell1 = rowblank.CreateCell(1);
            blankcell1.CellStyle = getcellstyleYoubian(workbook);
            blankcell1.SetCellValue("");
            ICell blankcell2 = rowblank.CreateCell(2);
            blankcell2.CellStyle = getcellstyleYoubian(workbook);
            blankcell2.SetCellValue("");
            ICell blankcell3 = rowblank.CreateCell(3);
            blankcell3.CellStyle = getcellstyleYoubian(workbook);
            blankcell3.SetCellValue("");
            ICell blankcell4 = rowblank.CreateCell(4);
            blankcell4.CellStyle = getcellstyleYoubian(workbook);
            blankcell4.SetCellValue("");
            ICell blankcell5 = rowblank.CreateCell(5);
            blankcell5.CellStyle = getcellstyleYoubian(workbook);
            blankcell5.SetCellValue("");
            ICell blankcell6 = rowblank.CreateCell(6);
            blankcell6.CellStyle = getcellstyleYoubian(workbook);
            blankcell6.SetCellValue("");
            // From here rows are fixed offsets from N: the remark at 11+N, the limits header at
            // 14+N and 15+N, checks from 16+N to 28+N, the pipe-size table at 31+N and its data
            // from 33+N. With N = 5 the remark lands on row 16 and size data starts at row 38.
            sheettr.AddMergedRegion(new CellRangeAddress(pipelist.Count + 11, 11 + pipelist.Count, 1, 6));
            IRow rowremark = sheettr.CreateRow(11 + pipelist.Count);
            ICell remarkcell = rowremark.CreateCell(1);
            remarkcell.CellStyle = getcellstyleWubian(workbook);
            remarkcell.SetCellValue("Remarks: High pressure Gas pipe and  low pressure Gas pipe is only for Heat Recovery Units.");
            // The Item label merges columns 1–4 over both header rows, leaving column 5 for the
            // limit and column 6 for the actual length.
            sheettr.AddMergedRegion(new CellRangeAddress(pipelist.Count + 14, 15 + pipelist.Count, 1, 4));
            IRow rowitem = sheettr.CreateRow(14 + pipelist.Count);
            ICell itemcell1 = rowitem.CreateCell(1);
            itemcell1.CellStyle = getcellstyleYoubian(workbook);
            itemcell1.SetCellValue("Item");
            ICell itemcell2 = rowitem.CreateCell(2);
            itemcell2.CellStyle = getcellstyleYoubian(workbook);
            ICell itemcell3 = rowitem.CreateCell(3);
            itemcell3.CellStyle = getcellstyleYoubian(workbook);
            ICell itemcell4 = rowitem.CreateCell(4);
            itemcell4.CellStyle = getcellstyleYoubian(workbook);
            ICell itemcell5 = rowitem.CreateCell(5);
            itemcell5.CellStyle = getcellstyleYoubian(workbook);
            itemcell5.SetCellValue("Limited Length(≤)");
            ICell itemcell6 = rowitem.CreateCell(6);
            itemcell6.CellStyle = getcellstyleYoubian(workbook);
            itemcell6.SetCellValue("Actual Length");
            IRow rowitemunit = sheettr.CreateRow(15 + pipelist.Count);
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
            // UNIT_INTERNATIONVER gets m for both length columns; any other value gets ft.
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
            // Each check row merges its label over columns 1–4 so the long text wraps in one wide
            // cell.
            sheettr.AddMergedRegion(new CellRangeAddress(pipelist.Count + 16, 16 + pipelist.Count, 1, 4));
            IRow rowtotal = sheettr.CreateRow(16 + pipelist.Count);
            ICell totalcell1 = rowtotal.CreateCell(1);
            totalcell1.CellStyle = getcellstyleYoubian(workbook);
            totalcell1.SetCellValue("Actual total length of connecting pipe");
            ICell totalcell2 = rowtotal.CreateCell(2);
            totalcell2.CellStyle = getcellstyleYoubian(workbook);
            ICell totalcell3 = rowtotal.CreateCell(3);
            totalcell3.CellStyle = getcellstyleYoubian(workbook);
            ICell totalcell4 = rowtotal.CreateCell(4);
            totalcell4.CellStyle = getcellstyleYoubian(workbook);
            ICell totalcell5 = rowtotal.CreateCell(5);
            totalcell5.CellStyle = getcellstyleYoubian(workbook);
            // Only the first system's checks are shown. An empty lengthinfo makes lengthlist[0]
            // throw, and each lookup below throws KeyNotFoundException if its exact label is
            // absent, so these strings must match the types produced by the length check.
            Dictionary<string, SystemCheck_Lowtemp.LengthItem> firstsystem = lengthlist[0];
            // Limit and actual values are written as getLimit_M and getActuralLength return them,
            // without unit conversion here.
            totalcell5.SetCellValue(firstsystem["Total length"].getLimit_M());
            ICell totalcell6 = rowtotal.CreateCell(6);
            totalcell6.CellStyle = getcellstyleYoubian(workbook);
            totalcell6.SetCellValue(firstsystem["Total length"].getActuralLength());
            // The actual and equivalent rows share one label merged over columns 1–3 of rows 17+N
            // and 18+N; column 4 says which length the row shows.
            sheettr.AddMergedRegion(new CellRangeAddress(pipelist.Count + 17, 18 + pipelist.Count, 1, 3));
            IRow rowfar = sheettr.CreateRow(17 + pipelist.Count);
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
            farcell5.SetCellValue(firstsystem["Length of farthest pipe(Actual length)"].getLimit_M());
            ICell farcell6 = rowfar.CreateCell(6);
            farcell6.CellStyle = getcellstyleYoubian(workbook);
            farcell6.SetCellValue(firstsystem["Length of farthest pipe(Actual length)"].getActuralLength());
            IRow rowfareq = sheettr.CreateRow(18 + pipelist.Count);
            ICell fareqcell1 = rowfareq.CreateCell(1);
            fareqcell1.CellStyle = getcellstyleYoubian(workbook);
            fareqcell1.SetCellValue("Length from ODU to the farthest IDU");
            ICell fareqcell2 = rowfareq.CreateCell(2);
            fareqcell2.CellStyle = getcellstyleYoubian(workbook);
            ICell fareqcell3 = rowfareq.CreateCell(3);
            fareqcell3.CellStyle = getcellstyleYoubian(workbook);
            ICell fareqcell4 = rowfareq.CreateCell(4);
            fareqcell4.CellStyle = getcellstyleYoubian(workbook);
            // The equivalent-length row has empty limit and actual cells; only its label is
            // filled.
            fareqcell4.SetCellValue("Equivalent Length");
            ICell fareqcell5 = rowfareq.CreateCell(5);
            fareqcell5.CellStyle = getcellstyleYoubian(workbook);
            ICell fareqcell6 = rowfareq.CreateCell(6);
            fareqcell6.CellStyle = getcellstyleYoubian(workbook);
            sheettr.AddMergedRegion(new CellRangeAddress(pipelist.Count + 19, 19 + pipelist.Count, 1, 4));
            IRow rowdiff = sheettr.CreateRow(19 + pipelist.Count);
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
            diffcell5.SetCellValue(firstsystem["Difference of the pipelength from the farthest IDU to the nearest IDU"].getLimit_M());
            ICell diffcell6 = rowdiff.CreateCell(6);
            diffcell6.CellStyle = getcellstyleYoubian(workbook);
            diffcell6.SetCellValue(firstsystem["Difference of the pipelength from the farthest IDU to the nearest IDU"].getActuralLength());
            sheettr.AddMergedRegion(new CellRangeAddress(pipelist.Count + 20, 20 + pipelist.Count, 1, 4));
            IRow rowbranch = sheettr.CreateRow(20 + pipelist.Count);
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
            branchcell5.SetCellValue(firstsystem["Equivalent from the first branch to the farthest IDU"].getLimit_M());
            ICell branchcell6 = rowbranch.CreateCell(6);
            branchcell6.CellStyle = getcellstyleYoubian(workbook);
            branchcell6.SetCellValue(firstsystem["Equivalent from the first branch to the farthest IDU"].getActuralLength());
            sheettr.AddMergedRegion(new CellRangeAddress(pipelist.Count + 21, 22 + pipelist.Count, 1, 3));
            IRow rowupper = sheettr.CreateRow(21 + pipelist.Count);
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
            uppercell5.SetCellValue(firstsystem["Height difference between ODU & IDU(ODU at upper)"].getLimit_M());
            ICell uppercell6 = rowupper.CreateCell(6);
            uppercell6.CellStyle = getcellstyleYoubian(workbook);
            uppercell6.SetCellValue(firstsystem["Height difference between ODU & IDU(ODU at upper)"].getActuralLength());
            IRow rowlower = sheettr.CreateRow(22 + pipelist.Count);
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
            lowercell5.SetCellValue(firstsystem["Height difference between ODU & IDU(ODU at lower)"].getLimit_M());
            ICell lowercell6 = rowlower.CreateCell(6);
            lowercell6.CellStyle = getcellstyleYoubian(workbook);
            lowercell6.SetCellValue(firstsystem["Height difference between ODU & IDU(ODU at lower)"].getActuralLength());
            sheettr.AddMergedRegion(new CellRangeAddress(pipelist.Count + 23, 23 + pipelist.Count, 1, 4));
            IRow rowhydroheight = sheettr.CreateRow(23 + pipelist.Count);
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
            // The ODU-to-hydro-box limits come from the fixed set on SystemCheck_Lowtemp rather
            // than from the project, so the actual column shows a dash.
            hydroheightcell5.SetCellValue(SystemCheck_Lowtemp.FIXED_PIPE_LENGTH.getOduToHydroHeigth());
            ICell hydroheightcell6 = rowhydroheight.CreateCell(6);
            hydroheightcell6.CellStyle = getcellstyleYoubian(workbook);
            hydroheightcell6.SetCellValue("——");
            sheettr.AddMergedRegion(new CellRangeAddress(pipelist.Count + 24, 24 + pipelist.Count, 1, 4));
            IRow rowidu = sheettr.CreateRow(24 + pipelist.Count);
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
            iducell5.SetCellValue(firstsystem["Height difference between IDU"].getLimit_M());
            ICell iducell6 = rowidu.CreateCell(6);
            iducell6.CellStyle = getcellstyleYoubian(workbook);
            iducell6.SetCellValue(firstsystem["Height difference between IDU"].getActuralLength());
            sheettr.AddMergedRegion(new CellRangeAddress(pipelist.Count + 25, 25 + pipelist.Count, 1, 4));
            IRow rowmain = sheettr.CreateRow(25 + pipelist.Count);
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
            maincell5.SetCellValue(firstsystem["Maximum length of Main pipe"].getLimit_M());
            ICell maincell6 = rowmain.CreateCell(6);
            maincell6.CellStyle = getcellstyleYoubian(workbook);
            maincell6.SetCellValue(firstsystem["Maximum length of Main pipe"].getActuralLength());
            sheettr.AddMergedRegion(new CellRangeAddress(pipelist.Count + 26, 26 + pipelist.Count, 1, 4));
            IRow rownearest = sheettr.CreateRow(26 + pipelist.Count);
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
            nearestcell5.SetCellValue(firstsystem["From IDU to its nearest branch"].getLimit_M());
            ICell nearestcell6 = rownearest.CreateCell(6);
            nearestcell6.CellStyle = getcellstyleYoubian(workbook);
            nearestcell6.SetCellValue(firstsystem["From IDU to its nearest branch"].getActuralLength());
            sheettr.AddMergedRegion(new CellRangeAddress(pipelist.Count + 27, 27 + pipelist.Count, 1, 4));
            IRow rowhydrolength = sheettr.CreateRow(27 + pipelist.Count);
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
            // Another fixed limit with no project value; the actual cell shows a dash.
            hydrolengthcell5.SetCellValue(SystemCheck_Lowtemp.FIXED_PIPE_LENGTH.getOduToHydroLength());
            ICell hydrolengthcell6 = rowhydrolength.CreateCell(6);
            hydrolengthcell6.CellStyle = getcellstyleYoubian(workbook);
            hydrolengthcell6.SetCellValue("——");
            sheettr.AddMergedRegion(new CellRangeAddress(pipelist.Count + 28, 28 + pipelist.Count, 1, 4));
            IRow rowtank = sheettr.CreateRow(28 + pipelist.Count);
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
            tankcell5.SetCellValue(SystemCheck_Lowtemp.FIXED_PIPE_LENGTH.getHydroToWaterTankLength());
            ICell tankcell6 = rowtank.CreateCell(6);
            tankcell6.CellStyle = getcellstyleYoubian(workbook);
            tankcell6.SetCellValue("——");
            // Number of Elbows spans the header and unit rows in column 3.
            sheettr.AddMergedRegion(new CellRangeAddress(pipelist.Count + 31, 32 + pipelist.Count, 3, 3));
            IRow rowsize = sheettr.CreateRow(31 + pipelist.Count);
            ICell sizecell1 = rowsize.CreateCell(1);
            sizecell1.CellStyle = getcellstyleYoubian(workbook);
            sizecell1.SetCellValue("Pipe Size");
            ICell sizecell2 = rowsize.CreateCell(2);
            sizecell2.CellStyle = getcellstyleYoubian(workbook);
            sizecell2.SetCellValue("Total Length");
            ICell sizecell3 = rowsize.CreateCell(3);
            sizecell3.CellStyle = getcellstyleYoubian(workbook);
            sizecell3.SetCellValue("Number of Elbows");
            IRow rowsizeunit = sheettr.CreateRow(32 + pipelist.Count);
            ICell sizeunitcell1 = rowsizeunit.CreateCell(1);
            sizeunitcell1.CellStyle = getcellstyleYoubian(workbook);
            if (Init.UNIT == Init.UNIT_INTERNATIONVER)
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
            // Size rows start two rows below the header at 31+N.
            Int32 rownum = 33 + pipelist.Count;
            Dictionary<string, double> pipedic = new Dictionary<string, double>();
            Dictionary<string, int> branchlist = heatpipeLine.getBranchPipeListcount();
            // Only gas sizes are summarised here. A UNIT value that is neither metric nor British
            // leaves pipedic empty and writes no rows; getPipeDict() must contain the chosen key
            // or the indexer throws.
            if (Init.UNIT == Init.UNIT_INTERNATIONVER)
            {
                pipedic = heatpipeLine.getPipeDict()["gas_mm"];
            }
            else if (Init.UNIT == Init.UNIT_BRITISH)
            {
                pipedic = heatpipeLine.getPipeDict()["gas_inch"];
            }
            // Each key is a pipe size label and each value its total length; the elbow column is
            // left blank.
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
                rownum++;
            }
            // One blank row, then the section title merged over two rows and columns 1–5, then the
            // Models/Qty header two rows below.
            rownum++;
            sheettr.AddMergedRegion(new CellRangeAddress(rownum, rownum + 1, 1, 5));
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
            rownum++;
            // Branch header counts from getBranchPipeListcount, one row per model; this is the
            // last content on the sheet.
            foreach (KeyValuePair<string, int> kv in branchlist)
            {
                IRow datarow = sheettr.CreateRow(rownum);
                ICell cell1 = datarow.CreateCell(1);
                cell1.CellStyle = getcellstyleYoubian(workbook);
                cell1.SetCellValue(kv.Key);
                ICell cell2 = datarow.CreateCell(2);
                cell2.CellStyle = getcellstyleYoubian(workbook);
                cell2.SetCellValue(kv.Value);
                rownum++;
            }
        }

        /// <summary>
        /// Writes the refrigerant and electrical sheet: the extra refrigerant charge under an lb
        /// header, then breaker, MCA and MOP tables read from the model records, with outdoor
        /// models listed twice in two layouts and then indoor models. Rows after row 14 follow
        /// rownum.
        /// </summary>
        public static void getSpec(IWorkbook workbook, ISheet sheettr)
        {
            sheettr.PrintSetup.PaperSize = 9;
            sheettr.AddMergedRegion(new CellRangeAddress(4, 5, 1, 5));
            sheettr.SetColumnWidth(1, 5120);
            sheettr.SetColumnWidth(2, 5120);
            sheettr.SetColumnWidth(3, 5120);
            sheettr.SetColumnWidth(4, 5120);
            sheettr.SetColumnWidth(5, 5120);
            sheettr.AddMergedRegion(new CellRangeAddress(0, 0, 0, 7));
            IRow rowpic = sheettr.CreateRow(0);
            rowpic.CreateCell(0).CellStyle.FillPattern = FillPattern.Squares;
            rowpic.CreateCell(0).CellStyle.FillForegroundColor =
            rowpic.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.Yellow.Index;
            rowpic.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.White.Index;
            rowpic.CreateCell(0).CellStyle.FillForegroundColor = HSSFColor.White.Index;
            rowpic.Height = 400;
            ICell tancell = rowpic.CreateCell(0);
            tancell.CellStyle = getcellstylehead(workbook);
            tancell.SetCellValue("SPEC");
            byte[] bytes = System.IO.File.ReadAllBytes(System.Windows.Forms.Application.StartupPath + @"\gree.jpg");
            int pictureIdx = workbook.AddPicture(bytes, PictureType.JPEG);
            NPOI.HSSF.UserModel.HSSFPatriarch patriarch = (NPOI.HSSF.UserModel.HSSFPatriarch)sheettr.CreateDrawingPatriarch();
            NPOI.HSSF.UserModel.HSSFClientAnchor anchor = new NPOI.HSSF.UserModel.HSSFClientAnchor(0, 0, 1023, 0, 0, 1, 0, 2);
            NPOI.HSSF.UserModel.HSSFPicture pict = (NPOI.HSSF.UserModel.HSSFPicture)patriarch.CreatePicture(anchor, pictureIdx);
            HeatRecoveryPipeForm heatpipeLine = heat.getheatPipeline();
            Dictionary<string, int> outcount = heatpipeLine.getAllOutdoorModelToTypeDict();
            IRow rowchange = sheettr.CreateRow(2);
            ICell kuangcell1 = rowchange.CreateCell(0);
            kuangcell1.CellStyle = getcellstyleKuang(workbook);
            kuangcell1.SetCellValue("Change for");
            ICell kuangcell2 = rowchange.CreateCell(1);
            kuangcell2.CellStyle = getcellstyleKuang(workbook);
            kuangcell2.SetCellValue("Life");
            IRow rowpart = sheettr.CreateRow(4);
            ICell cellpart = rowpart.CreateCell(1);
            cellpart.CellStyle = getcellstyleDaziti(workbook);
            // Part and section titles use the 14-point left-aligned style, merged over columns 1–5
            // by the ranges above.
            cellpart.SetCellValue("3.4     Additional refrigerant required");
            IRow rowtitle = sheettr.CreateRow(6);
            ICell titlecell1 = rowtitle.CreateCell(1);
            titlecell1.CellStyle = getcellstyleYoubian(workbook);
            titlecell1.SetCellValue("Refrigerant");
            ICell titlecell2 = rowtitle.CreateCell(2);
            titlecell2.CellStyle = getcellstyleYoubian(workbook);
            titlecell2.SetCellValue("Net Weight（lb）");
            IRow rowweight = sheettr.CreateRow(7);
            ICell weightcell1 = rowweight.CreateCell(1);
            weightcell1.CellStyle = getcellstyleYoubian(workbook);
            weightcell1.SetCellValue("R410A");
            ICell weightcell2 = rowweight.CreateCell(2);
            weightcell2.CellStyle = getcellstyleYoubian(workbook);
            if (Init.UNIT == Init.UNIT_INTERNATIONVER)
            {
                // Metric: the supplement × 2.2046, so 3.5 gives 7.7161, shown as "7.716" after
                // rounding to three decimals. ToString followed by double.Parse means the value
                // must format and parse in the current culture.
                double weight = double.Parse(heatpipeLine.getTotalCoolantSupplement().ToString()) * 2.2046;
                weightcell2.SetCellValue(Math.Round(weight, 3).ToString());
            }
            else if (Init.UNIT == Init.UNIT_BRITISH)
            {
                // British: the supplement × 0.0625, so 40 gives 2.5. Any other UNIT value leaves
                // the weight cell empty.
                double weight = double.Parse(heatpipeLine.getTotalCoolantSupplement().ToString()) * 0.0625;
                weightcell2.SetCellValue(Math.Round(weight, 3).ToString());
            }
            sheettr.AddMergedRegion(new CellRangeAddress(9, 10, 1, 5));
            IRow rowelectric = sheettr.CreateRow(9);
            ICell electriccell = rowelectric.CreateCell(1);
            electriccell.CellStyle = getcellstyleDaziti(workbook);
            electriccell.SetCellValue("3.5  Electric System Config");
            IRow rowodumain = sheettr.CreateRow(11);
            ICell odumaincell = rowodumain.CreateCell(1);
            odumaincell.CellStyle = getcellstyleWubian(workbook);
            odumaincell.SetCellValue("ODU Main");
            // ODU Main data starts under its header row 13.
            Int32 rownum = 14;
            IRow rowodutitle = sheettr.CreateRow(13);
            ICell odutitlecell1 = rowodutitle.CreateCell(1);
            odutitlecell1.CellStyle = getcellstyleYoubian(workbook);
            odutitlecell1.SetCellValue("ID");
            ICell odutitlecell2 = rowodutitle.CreateCell(2);
            odutitlecell2.CellStyle = getcellstyleYoubian(workbook);
            odutitlecell2.SetCellValue("ODU Model");
            ICell odutitlecell3 = rowodutitle.CreateCell(3);
            odutitlecell3.CellStyle = getcellstyleYoubian(workbook);
            odutitlecell3.SetCellValue("Circuit Breaker(A)");
            ICell odutitlecell4 = rowodutitle.CreateCell(4);
            odutitlecell4.CellStyle = getcellstyleYoubian(workbook);
            odutitlecell4.SetCellValue("MCA(A)");
            ICell odutitlecell5 = rowodutitle.CreateCell(5);
            odutitlecell5.CellStyle = getcellstyleYoubian(workbook);
            odutitlecell5.SetCellValue("MOP(A)");
            // Column 1 (headed ID) receives the model's count from outcount and column 2 the
            // model; breaker, MCA and MOP come from table 4 as text.
            foreach (KeyValuePair<string, int> kv in outcount)
            {
                DataSet mydata = database.getAccessinordoor(4, kv.Key);
                IRow datarow = sheettr.CreateRow(rownum);
                ICell cell1 = datarow.CreateCell(1);
                cell1.CellStyle = getcellstyleYoubian(workbook);
                cell1.SetCellValue(kv.Value);
                ICell cell2 = datarow.CreateCell(2);
                cell2.CellStyle = getcellstyleYoubian(workbook);
                cell2.SetCellValue(kv.Key);
                ICell cell3 = datarow.CreateCell(3);
                cell3.CellStyle = getcellstyleYoubian(workbook);
                cell3.SetCellValue(mydata.Tables[0].Rows[0]["保险丝容量"].ToString());
                ICell cell4 = datarow.CreateCell(4);
                cell4.CellStyle = getcellstyleYoubian(workbook);
                cell4.SetCellValue(mydata.Tables[0].Rows[0]["最小电路容量"].ToString());
                ICell cell5 = datarow.CreateCell(5);
                cell5.CellStyle = getcellstyleYoubian(workbook);
                cell5.SetCellValue(mydata.Tables[0].Rows[0]["最大过电流保护"].ToString());
                rownum++;
            }
            // One blank row before the Outdoor Unit heading, merged over columns 1–5.
            rownum++;
            sheettr.AddMergedRegion(new CellRangeAddress(rownum, rownum, 1, 5));
            IRow rowoutdoor = sheettr.CreateRow(rownum);
            ICell outdoorcell = rowoutdoor.CreateCell(1);
            outdoorcell.CellStyle = getcellstyleWubian(workbook);
            outdoorcell.SetCellValue("Outdoor Unit");
            rownum += 2;
            sheettr.AddMergedRegion(new CellRangeAddress(rownum, rownum, 1, 2));
            IRow rowoutdoortitle = sheettr.CreateRow(rownum);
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
            rownum++;
            foreach (KeyValuePair<string, int> kv in outcount)
            {
                DataSet mydata = database.getAccessinordoor(4, kv.Key);
                // Each row merges columns 1–2 for the model name, matching the header above; the
                // merged-away cell still gets a border.
                sheettr.AddMergedRegion(new CellRangeAddress(rownum, rownum, 1, 2));
                IRow datarow = sheettr.CreateRow(rownum);
                ICell cell1 = datarow.CreateCell(1);
                cell1.CellStyle = getcellstyleYoubian(workbook);
                cell1.SetCellValue(kv.Key);
                ICell cell2 = datarow.CreateCell(2);
                cell2.CellStyle = getcellstyleYoubian(workbook);
                ICell cell3 = datarow.CreateCell(3);
                cell3.CellStyle = getcellstyleYoubian(workbook);
                cell3.SetCellValue(mydata.Tables[0].Rows[0]["保险丝容量"].ToString());
                ICell cell4 = datarow.CreateCell(4);
                cell4.CellStyle = getcellstyleYoubian(workbook);
                cell4.SetCellValue(mydata.Tables[0].Rows[0]["最小电路容量"].ToString());
                ICell cell5 = datarow.CreateCell(5);
                cell5.CellStyle = getcellstyleYoubian(workbook);
                cell5.SetCellValue(mydata.Tables[0].Rows[0]["最大过电流保护"].ToString());
                rownum++;
            }
            // One blank row, the IDU Electric heading, one blank row, then the indoor header.
            rownum++;
            sheettr.AddMergedRegion(new CellRangeAddress(rownum, rownum, 1, 5));
            IRow rowidu = sheettr.CreateRow(rownum);
            ICell iducell = rowidu.CreateCell(1);
            iducell.CellStyle = getcellstyleWubian(workbook);
            iducell.SetCellValue("IDU Electric");
            rownum += 2;
            IRow rowidutitle = sheettr.CreateRow(rownum);
            ICell idutitlecell1 = rowidutitle.CreateCell(1);
            idutitlecell1.CellStyle = getcellstyleYoubian(workbook);
            idutitlecell1.SetCellValue("ID");
            ICell idutitlecell2 = rowidutitle.CreateCell(2);
            idutitlecell2.CellStyle = getcellstyleYoubian(workbook);
            idutitlecell2.SetCellValue("IDU Model");
            ICell idutitlecell3 = rowidutitle.CreateCell(3);
            idutitlecell3.CellStyle = getcellstyleYoubian(workbook);
            idutitlecell3.SetCellValue("Circuit Breaker(A)");
            ICell idutitlecell4 = rowidutitle.CreateCell(4);
            idutitlecell4.CellStyle = getcellstyleYoubian(workbook);
            idutitlecell4.SetCellValue("MCA(A)");
            ICell idutitlecell5 = rowidutitle.CreateCell(5);
            idutitlecell5.CellStyle = getcellstyleYoubian(workbook);
            idutitlecell5.SetCellValue("MOP(A)");
            rownum++;
            Dictionary<string, int> incount = heatpipeLine.getAllIndoorModelToTypeDict();
            // Indoor models, one row per model with its count in column 1; the values come from
            // table 3.
            foreach (KeyValuePair<string, int> kv in incount)
            {
                DataSet mydata = database.getAccessinordoor(3, kv.Key);
                IRow datarow = sheettr.CreateRow(rownum);
                ICell cell1 = datarow.CreateCell(1);
                cell1.CellStyle = getcellstyleYoubian(workbook);
                cell1.SetCellValue(kv.Value);
                ICell cell2 = datarow.CreateCell(2);
                cell2.CellStyle = getcellstyleYoubian(workbook);
                cell2.SetCellValue(kv.Key);
                ICell cell3 = datarow.CreateCell(3);
                cell3.CellStyle = getcellstyleYoubian(workbook);
                cell3.SetCellValue(mydata.Tables[0].Rows[0]["熔断电流"].ToString());
                ICell cell4 = datarow.CreateCell(4);
                cell4.CellStyle = getcellstyleYoubian(workbook);
                cell4.SetCellValue(mydata.Tables[0].Rows[0]["最小电流"].ToString());
                ICell cell5 = datarow.CreateCell(5);
                cell5.CellStyle = getcellstyleYoubian(workbook);
                cell5.SetCellValue(mydata.Tables[0].Rows[0]["熔断电流"].ToString());
                rownum++;
            }
        }

        /// <summary>
        /// Stacks the per-system pipe diagrams pipe0.jpg, pipe1.jpg, … from path1 down the sheet,
        /// sizing each picture's anchor from the image's pixel dimensions.
        /// </summary>
        public static void getpipepicture(IWorkbook workbook, ISheet sheetpipe, String path1)
        {
            // The title is merged over columns 0–12, wider than the table sheets, to sit over the
            // diagrams.
            sheetpipe.AddMergedRegion(new CellRangeAddress(0, 0, 0, 12));
            IRow rowpic = sheetpipe.CreateRow(0);
            rowpic.Height = 400;
            ICell tancell = rowpic.CreateCell(0);
            rowpic.CreateCell(0).CellStyle.Alignment = HorizontalAlignment.Center;
            IFont newFont = workbook.CreateFont();
            newFont.FontHeightInPoints = 20;
            newFont.FontName = "微软雅黑";
            tancell.CellStyle = getcellstylehead(workbook);
            tancell.SetCellValue("Pipe arrangement diagram");
            // The number of images to try is the count of outdoor entries, falling back to
            // heatIndoorUnit.System_Count when there are none; if both are 0 the loop does not run
            // and the sheet holds only the title.
            int size = (heatAddOutdoorUnit.dsoutarray.Count);
            if (size == 0)
            {
                size = heatIndoorUnit.System_Count;
            }
            // line is the top row of the next picture and i its end row; i stays 0 until the first
            // image sets it.
            int line = 1;
            int i = 0;
            for (int s = 0; s < size; s ++ )
            {
                string picname = "pipe" + s + ".jpg";
                // Stops at the first missing file, so pipe2.jpg is never read when pipe1.jpg is
                // absent; pictures already added stay on the sheet.
                if (!File.Exists(path1 + @"\" + picname))
                {
                    return;
                }
                int w = 0;
                int h = 0;
                // The file is opened only to read its size; the using block closes it before
                // ReadAllBytes opens it again.
                using (FileStream fs = new FileStream(path1 + @"\" + picname, FileMode.Open))
                {
                    Image img = Image.FromStream(fs, true);
                    w = img.Width;
                    h = img.Height;
                }
                // The scale is 18 pixels per row and 80 per column. For a first image of 800×360,
                // i = 20 and the anchor spans columns 0–12 (800/80 + 2) and rows 1–20; then line
                // becomes 23 and i 42, so a second image of the same height goes in rows 23–42.
                if (i == 0)
                {
                    i = h / 18;
                }
                byte[] bytes = System.IO.File.ReadAllBytes(path1 + @"\" + picname);
                // The bytes are stored as given and declared JPEG; the picture index is per
                // workbook, so each diagram is a separate entry.
                int pictureIdx = workbook.AddPicture(bytes, PictureType.JPEG);
                NPOI.HSSF.UserModel.HSSFPatriarch patriarch = (NPOI.HSSF.UserModel.HSSFPatriarch)sheetpipe.CreateDrawingPatriarch();
                NPOI.HSSF.UserModel.HSSFClientAnchor anchor = new NPOI.HSSF.UserModel.HSSFClientAnchor(0, 0, 1023, 0, 0, line, w / 80 + 2, i);
                NPOI.HSSF.UserModel.HSSFPicture pict = (NPOI.HSSF.UserModel.HSSFPicture)patriarch.CreatePicture(anchor, pictureIdx);

                line += (h / 18) + 2;
                i += (h / 18) + 2;
            }
        }
        /// <summary>
        /// Same layout as the pipe diagrams, for power0.jpg, power1.jpg, … in path1, with the same
        /// stop at the first missing file and the same 18-pixel row and 80-pixel column scale.
        /// </summary>
        public static void getpowerpicture(IWorkbook workbook, ISheet sheetpower, String path1)
        {
            sheetpower.AddMergedRegion(new CellRangeAddress(0, 0, 0, 12));
            IRow rowpic = sheetpower.CreateRow(0);
            rowpic.Height = 400;
            ICell tancell = rowpic.CreateCell(0);
            tancell.CellStyle = getcellstylehead(workbook);
            tancell.SetCellValue("Power supply  diagram");
            // Same image count as the pipe diagrams: outdoor entries, or System_Count when there
            // are none.
            int size = (heatAddOutdoorUnit.dsoutarray.Count);
            if (size == 0)
            {
                size = heatIndoorUnit.System_Count;
            }
            int line = 1;
            int i = 0; 
            for (int s = 0; s < size; s ++ )
            {
                string picname = "power" + s + ".jpg";
                if (!File.Exists(path1 + @"\" + picname))
                {
                    return;
                }
                int w = 0;
                int h = 0;
                using (FileStream fs = new FileStream(path1 + @"\" + picname, FileMode.Open))
                {
                    Image img = Image.FromStream(fs, true);
                    w = img.Width;
                    h = img.Height;
                }
                // The first image sets the end row from its own height; after that the end row
                // only advances by each image's height plus two.
                if (i == 0)
                {
                    i =  h / 18;
                }
                byte[] bytes = System.IO.File.ReadAllBytes(path1 + @"\" + picname);
                int pictureIdx = workbook.AddPicture(bytes, PictureType.JPEG);
                NPOI.HSSF.UserModel.HSSFPatriarch patriarch = (NPOI.HSSF.UserModel.HSSFPatriarch)sheetpower.CreateDrawingPatriarch();
                NPOI.HSSF.UserModel.HSSFClientAnchor anchor = new NPOI.HSSF.UserModel.HSSFClientAnchor(0, 0, 1023, 0, 0, line, w / 80 + 2, i);
                NPOI.HSSF.UserModel.HSSFPicture pict = (NPOI.HSSF.UserModel.HSSFPicture)patriarch.CreatePicture(anchor, pictureIdx);

                line += h / 18 + 2;
                i += (h / 18) +2 ;
            }
        }
        /// <summary>
        /// Same layout as the pipe diagrams, for trans0.jpg, trans1.jpg, … in path1, with the same
        /// image count, stop rule and pixel-to-cell scale.
        /// </summary>
        public static void gettrpicture(IWorkbook workbook, ISheet sheettr, String path1)
        {
            sheettr.AddMergedRegion(new CellRangeAddress(0, 0, 0, 12));
            IRow rowpic = sheettr.CreateRow(0);
            rowpic.CreateCell(0).CellStyle.FillPattern = FillPattern.Squares;
            rowpic.CreateCell(0).CellStyle.FillForegroundColor =
            rowpic.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.Yellow.Index;
            rowpic.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.White.Index;
            rowpic.CreateCell(0).CellStyle.FillForegroundColor = HSSFColor.White.Index;
            rowpic.Height = 400;
            ICell tancell = rowpic.CreateCell(0);
            tancell.CellStyle = getcellstylehead(workbook);
            tancell.SetCellValue("Transmition line  diagram");
            int size = (heatAddOutdoorUnit.dsoutarray.Count);
            if (size == 0)
            {
                size = heatIndoorUnit.System_Count;
            }
            int line = 1;
            int i = 0; 
            for (int s = 0; s < size; s ++ )
            {
                string picname = "trans" + s + ".jpg";
                // A missing transN.jpg ends the method; later indices are not tried.
                if (!File.Exists(path1 + @"\" + picname))
                {
                    return;
                }
                int w = 0;
                int h = 0;
                using (FileStream fs = new FileStream(path1 + @"\" + picname, FileMode.Open))
                {
                    Image img = Image.FromStream(fs, true);
                    w = img.Width;
                    h = img.Height;
                }
                if (i == 0)
                {
                    i = h / 18;
                }
                byte[] bytes = System.IO.File.ReadAllBytes(path1 + @"\" + picname);
                int pictureIdx = workbook.AddPicture(bytes, PictureType.JPEG);
                NPOI.HSSF.UserModel.HSSFPatriarch patriarch = (NPOI.HSSF.UserModel.HSSFPatriarch)sheettr.CreateDrawingPatriarch();
                NPOI.HSSF.UserModel.HSSFClientAnchor anchor = new NPOI.HSSF.UserModel.HSSFClientAnchor(0, 0, 1023, 0, 0, line, w / 80 + 2, i);
                NPOI.HSSF.UserModel.HSSFPicture pict = (NPOI.HSSF.UserModel.HSSFPicture)patriarch.CreatePicture(anchor, pictureIdx);

                line += h / 18 + 2;
                i += ( h / 18) + 2;
            }
        }

        /// <summary>
        /// Writes a material list: headers in row 1, then one row per indoor model, per outdoor
        /// model and per branch-pipe model, placed through datasum from row 2. Every cell uses
        /// Getcellstyle with 默认, which creates a fresh style per cell.
        /// </summary>
        public static void getlist(IWorkbook workbook, ISheet sheet)
        {
            sheet.AddMergedRegion(new CellRangeAddress(0, 0, 0, 2));
            // 7680 is 30 characters; the Quantity column keeps its default width.
            sheet.SetColumnWidth(0, 7680);
            sheet.SetColumnWidth(2, 7680);
            IRow rowpic = sheet.CreateRow(0);
            rowpic.Height = 400;
            ICell tancell = rowpic.CreateCell(0);
            rowpic.CreateCell(0).CellStyle.Alignment = HorizontalAlignment.Center;
            /* 
             * 字体对象 
             */
            IFont newFont = workbook.CreateFont();
            newFont.FontHeightInPoints = 20;
            newFont.FontName = "微软雅黑";
            tancell.CellStyle = getcellstylehead(workbook);
            tancell.SetCellValue("List of materials");
            //设置数据
            IRow rowdata = sheet.CreateRow(1);
            ICell richcell0 = rowdata.CreateCell(0);
            richcell0.CellStyle = Getcellstyle(workbook, stylexls.默认);
            richcell0.SetCellValue("Model");
            ICell richcell1 = rowdata.CreateCell(1);
            richcell1.CellStyle = Getcellstyle(workbook, stylexls.默认);
            richcell1.SetCellValue("Quantity");
            ICell richcell2 = rowdata.CreateCell(2);
            richcell2.CellStyle = Getcellstyle(workbook, stylexls.默认);
            richcell2.SetCellValue("Mode");
            // datasum counts written data rows; a row's index is datasum + 2 because rows 0 and 1
            // hold the title and headers.
            Int32 datasum = 0;

            HeatRecoveryPipeForm heatpipeLine = heat.getheatPipeline();
            Dictionary<string, int> branchlist = heatpipeLine.getBranchPipeListcount();
            Dictionary<string, int> incount = heatpipeLine.getAllIndoorModelToTypeDict();
            Dictionary<string, int> outcount = heatpipeLine.getAllOutdoorModelToTypeDict();

            foreach (KeyValuePair<string, int> kv in incount)
            {
                IRow datarow = sheet.CreateRow(datasum + 2);
                datarow.Height = 400;
                ICell cell0 = datarow.CreateCell(0);
                cell0.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell0.SetCellValue(kv.Key);
                ICell cell1 = datarow.CreateCell(1);
                cell1.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell1.SetCellValue(kv.Value.ToString());
                ICell cell2 = datarow.CreateCell(2);
                cell2.CellStyle = Getcellstyle(workbook, stylexls.默认);
                // Column 2 depends on Init.selectlangle: indoor rows read an English or Chinese
                // type column through IndoorUnit.db, and any other language value leaves the cell
                // empty. The (string) cast throws if the column holds DBNull or a non-string.
                switch (Init.selectlangle)
                {
                    case "English":
                        cell2.SetCellValue((string)IndoorUnit.db.getAccess(3, kv.Key).Tables[0].Rows[0]["内机类型英语"]);
                        break;
                    case "Chinese":
                        cell2.SetCellValue((string)IndoorUnit.db.getAccess(3, kv.Key).Tables[0].Rows[0]["内机类型"]);
                        break;
                }
                datasum++;
            }
            foreach (KeyValuePair<string, int> kv in outcount)
            {
                IRow datarow = sheet.CreateRow(datasum + 2);
                datarow.Height = 400;
                ICell cell0 = datarow.CreateCell(0);
                cell0.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell0.SetCellValue(kv.Key);
                ICell cell1 = datarow.CreateCell(1);
                cell1.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell1.SetCellValue(kv.Value.ToString());
                ICell cell2 = datarow.CreateCell(2);
                cell2.CellStyle = Getcellstyle(workbook, stylexls.默认);
                // English outdoor rows always read "Low-temp"; only the Chinese branch queries the
                // outdoor table.
                switch (Init.selectlangle)
                {
                    case "English":
                        cell2.SetCellValue("Low-temp");
                        break;
                    case "Chinese":
                        cell2.SetCellValue((string)database.getAccessinordoor(4, kv.Key).Tables[0].Rows[0]["外机类型"]);
                        break;
                    
                }
                datasum++;
            }
            // Branch-pipe rows come last and carry the fixed text "Branch pipe" as their mode.
            foreach (KeyValuePair<string, int> kv in branchlist)
            {
                IRow datarow = sheet.CreateRow(datasum + 2);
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
                datasum++;
            }
        }

        /// <summary>
        /// Indoor parameters with both imperial and metric columns, from the heat-recovery pipeline.
        /// </summary>
        public static void getinparam(IWorkbook workbook, ISheet sheet)
        {
            // The pipe form is read once here and supplies the indoor model→count map the rows are
            // built from.
            HeatRecoveryPipeForm pline = heat.getheatPipeline();
            Dictionary<string, int> inmouldtype = pline.getAllIndoorModelToTypeDict();
            // The title is merged over columns 0–14, the full width of the fifteen data columns.
            sheet.AddMergedRegion(new CellRangeAddress(0, 0, 0, 14));
            IRow rowpic = sheet.CreateRow(0);
            // 7680 is 30 characters and 12800 is 50, the latter for the imperial shape column.
            sheet.SetColumnWidth(0, 7680);
            sheet.SetColumnWidth(5, 7680);
            sheet.SetColumnWidth(6, 7680);
            sheet.SetColumnWidth(8, 7680);
            sheet.SetColumnWidth(9, 12800);
            sheet.SetColumnWidth(10, 7680);
            rowpic.Height = 400;
            ICell tancell = rowpic.CreateCell(0);
            rowpic.CreateCell(0).CellStyle.Alignment = HorizontalAlignment.Center;
            /* 
             * 字体对象 
             */
            IFont newFont = workbook.CreateFont();
            newFont.FontHeightInPoints = 20;
            newFont.FontName = "微软雅黑";
            tancell.CellStyle = getcellstylehead(workbook);
            tancell.SetCellValue("Indoor parameters");
            //设置数据
            IRow rowdata = sheet.CreateRow(1);
            ICell richcell0 = rowdata.CreateCell(0);
            richcell0.CellStyle = Getcellstyle(workbook, stylexls.默认);
            richcell0.SetCellValue("Indoor Model");
            ICell richcell1 = rowdata.CreateCell(1);
            richcell1.CellStyle = Getcellstyle(workbook, stylexls.默认);
            richcell1.SetCellValue("Cooling Capacity Imperial unit(btu/h)");
            ICell richcell2 = rowdata.CreateCell(2);
            richcell2.CellStyle = Getcellstyle(workbook, stylexls.默认);
            richcell2.SetCellValue("Cooling Capacity Metric unit(KW)");
            ICell richcell3 = rowdata.CreateCell(3);
            richcell3.CellStyle = Getcellstyle(workbook, stylexls.默认);
            richcell3.SetCellValue("Heating Capacity Imperial unit(btu/h)");
            ICell richcell4 = rowdata.CreateCell(4);
            richcell4.CellStyle = Getcellstyle(workbook, stylexls.默认);
            richcell4.SetCellValue("Heating Capacity Metric unit(KW)");
            ICell richcell5 = rowdata.CreateCell(5);
            richcell5.CellStyle = Getcellstyle(workbook, stylexls.默认);
            richcell5.SetCellValue("Air Volume Imperial unit(cfm)");
            ICell richcell6 = rowdata.CreateCell(6);
            richcell6.CellStyle = Getcellstyle(workbook, stylexls.默认);
            richcell6.SetCellValue("Air Volume Metric unit(mm)");
            ICell richcell7 = rowdata.CreateCell(7);
            richcell7.CellStyle = Getcellstyle(workbook, stylexls.默认);
            richcell7.SetCellValue("Static pressure(Pa)");
            ICell richcell8 = rowdata.CreateCell(8);
            richcell8.CellStyle = Getcellstyle(workbook, stylexls.默认);
            richcell8.SetCellValue("Sound pressure level(dB(A))");
            ICell richcell9 = rowdata.CreateCell(9);
            richcell9.CellStyle = Getcellstyle(workbook, stylexls.默认);
            richcell9.SetCellValue("Shape of Imperial unit System(in)");
            ICell richcell10 = rowdata.CreateCell(10);
            richcell10.CellStyle = Getcellstyle(workbook, stylexls.默认);
            richcell10.SetCellValue("Shape of Metric unit System(mm)");
            ICell richcell11 = rowdata.CreateCell(11);
            richcell11.CellStyle = Getcellstyle(workbook, stylexls.默认);
            richcell11.SetCellValue("Power(V)");
            ICell richcell12 = rowdata.CreateCell(12);
            richcell12.CellStyle = Getcellstyle(workbook, stylexls.默认);
            richcell12.SetCellValue("Minimum current(A)");
            ICell richcell13 = rowdata.CreateCell(13);
            richcell13.CellStyle = Getcellstyle(workbook, stylexls.默认);
            richcell13.SetCellValue("Fusing current(A)");
            ICell richcell14 = rowdata.CreateCell(14);
            richcell14.CellStyle = Getcellstyle(workbook, stylexls.默认);
            richcell14.SetCellValue("Static pressure(Pa)");
            Int32 datasum = 0;
            foreach (KeyValuePair<string, int> kv in inmouldtype)
            {
                // One lookup per model, reused for every unit row of that model.
                DataSet mydata = database.getAccessinordoor(3, kv.Key);
                // Writes one row per unit, not per model: a model with count 3 yields three
                // identical rows, and datasum advances for each.
                for (int i = 0; i < kv.Value; i++)
                {
                    IRow datarow = sheet.CreateRow(datasum + 2);
                    datasum++;
                    datarow.Height = 400;
                    ICell cell0 = datarow.CreateCell(0);
                    cell0.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cell0.SetCellValue(kv.Key);
                    ICell cell1 = datarow.CreateCell(1);
                    cell1.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    // The first four value columns use ToString, so DBNull shows as an empty cell.
                    cell1.SetCellValue(mydata.Tables[0].Rows[0]["制冷量英制"].ToString());
                    ICell cell2 = datarow.CreateCell(2);
                    cell2.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cell2.SetCellValue(mydata.Tables[0].Rows[0]["制冷量国际制"].ToString());
                    ICell cell3 = datarow.CreateCell(3);
                    cell3.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cell3.SetCellValue(mydata.Tables[0].Rows[0]["制热量英制"].ToString());
                    ICell cell4 = datarow.CreateCell(4);
                    cell4.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cell4.SetCellValue(mydata.Tables[0].Rows[0]["制热量国际制"].ToString());
                    ICell cell5 = datarow.CreateCell(5);
                    cell5.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    // From here the values use (string) casts instead of ToString, so a DBNull or
                    // numeric value in these columns throws InvalidCastException, whereas the four
                    // columns before tolerate them.
                    cell5.SetCellValue((string)mydata.Tables[0].Rows[0]["风量英制"]);
                    ICell cell6 = datarow.CreateCell(6);
                    cell6.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cell6.SetCellValue((string)mydata.Tables[0].Rows[0]["风量国际制"]);
                    ICell cell7 = datarow.CreateCell(7);
                    cell7.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cell7.SetCellValue((string)mydata.Tables[0].Rows[0]["静压"]);
                    ICell cell8 = datarow.CreateCell(8);
                    cell8.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cell8.SetCellValue((string)mydata.Tables[0].Rows[0]["噪音级"]);
                    ICell cell9 = datarow.CreateCell(9);
                    cell9.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cell9.SetCellValue((string)mydata.Tables[0].Rows[0]["外形英制"]);
                    ICell cell10 = datarow.CreateCell(10);
                    cell10.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cell10.SetCellValue((string)mydata.Tables[0].Rows[0]["外形国际制"]);
                    ICell cell11 = datarow.CreateCell(11);
                    cell11.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cell11.SetCellValue((string)mydata.Tables[0].Rows[0]["电源"]);
                    ICell cell12 = datarow.CreateCell(12);
                    cell12.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cell12.SetCellValue((string)mydata.Tables[0].Rows[0]["最小电流"]);
                    ICell cell13 = datarow.CreateCell(13);
                    cell13.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cell13.SetCellValue((string)mydata.Tables[0].Rows[0]["熔断电流"]);
                    ICell cell14 = datarow.CreateCell(14);
                    cell14.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    // Column 14 holds fixed text rather than a record value.
                    cell14.SetCellValue("Static pressure");
                }
            }
        }
        /// <summary>
        /// Outdoor counterpart of getinparam: one row per outdoor unit, with values copied as text
        /// from table 4 and without the ÷1000 applied on the ODU SPEC sheet.
        /// </summary>
        public static void getoutparam(IWorkbook workbook, ISheet sheetout)
        {
            HeatRecoveryPipeForm pline = heat.getheatPipeline();
            Dictionary<string, int> outmouldtype = pline.getAllOutdoorModelToTypeDict();
            // The title is merged over columns 0–7, the eight data columns.
            sheetout.AddMergedRegion(new CellRangeAddress(0, 0, 0, 7));
            IRow rowpic = sheetout.CreateRow(0);
            sheetout.SetColumnWidth(0, 7680);
            sheetout.SetColumnWidth(5, 7680);
            sheetout.SetColumnWidth(6, 7680);
            rowpic.Height = 400;
            ICell tancell = rowpic.CreateCell(0);
            tancell.CellStyle = getcellstylehead(workbook);
            tancell.SetCellValue("Outdoor parameters");
            //设置数据
            IRow rowdata = sheetout.CreateRow(1);
            ICell richcell0 = rowdata.CreateCell(0);
            richcell0.SetCellValue("Outdoor Model");
            richcell0.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell richcell1 = rowdata.CreateCell(1);
            richcell1.SetCellValue("Nominal Cooling capacitybtu/h)");
            richcell1.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell richcell2 = rowdata.CreateCell(2);
            richcell2.SetCellValue("Rated Cooling capacity(btu/h)");
            richcell2.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell richcell3 = rowdata.CreateCell(3);
            richcell3.SetCellValue("Power input of cooling(KW)");
            richcell3.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell richcell4 = rowdata.CreateCell(4);
            richcell4.SetCellValue("Nominal heating capacity(btu/h)");
            richcell4.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell richcell5 = rowdata.CreateCell(5);
            richcell5.SetCellValue("Rated heating capacity(btu/h)");
            richcell5.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell richcell6 = rowdata.CreateCell(6);
            richcell6.SetCellValue("Power input of heating(KW)");
            richcell6.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell richcell7 = rowdata.CreateCell(7);
            richcell7.SetCellValue("Air mass flow of Imperial unit System(cfm)");
            richcell7.CellStyle = Getcellstyle(workbook, stylexls.默认);
            Int32 datasum = 0;
            foreach (KeyValuePair<string, int> kv in outmouldtype)
            {
                DataSet mydata = database.getAccessinordoor(4, kv.Key);
                // The inner loop repeats the model's row once per unit, advancing datasum each
                // time.
                for (int i = 0; i < kv.Value; i++)
                {
                    IRow datarow = sheetout.CreateRow(datasum + 2);
                    datasum++;
                    datarow.Height = 400;
                    ICell cell0 = datarow.CreateCell(0);
                    cell0.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cell0.SetCellValue(kv.Key);
                    ICell cell1 = datarow.CreateCell(1);
                    cell1.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cell1.SetCellValue(mydata.Tables[0].Rows[0]["标称制冷量"].ToString());
                    ICell cell2 = datarow.CreateCell(2);
                    cell2.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cell2.SetCellValue(mydata.Tables[0].Rows[0]["额定制冷量"].ToString());
                    ICell cell3 = datarow.CreateCell(3);
                    cell3.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cell3.SetCellValue(mydata.Tables[0].Rows[0]["制冷功率输入"].ToString());
                    ICell cell4 = datarow.CreateCell(4);
                    cell4.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cell4.SetCellValue(mydata.Tables[0].Rows[0]["标称制热量"].ToString());
                    ICell cell5 = datarow.CreateCell(5);
                    cell5.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cell5.SetCellValue(mydata.Tables[0].Rows[0]["额定制热量"].ToString());
                    ICell cell6 = datarow.CreateCell(6);
                    cell6.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cell6.SetCellValue(mydata.Tables[0].Rows[0]["制热功率输入"].ToString());
                    ICell cell7 = datarow.CreateCell(7);
                    cell7.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    cell7.SetCellValue(mydata.Tables[0].Rows[0]["空气流量英制"].ToString());
                }
            }
        }

        /// <summary>
        /// Writes a two-column gas pipe table of size and total length from getPipeDict, choosing
        /// the gas_mm or gas_inch entry and the matching header text by Init.UNIT.
        /// </summary>
        public static void getqiguan(IWorkbook workbook, ISheet sheet)
        {
            sheet.AddMergedRegion(new CellRangeAddress(0, 0, 0, 1));
            sheet.SetColumnWidth(0, 7680);
            sheet.SetColumnWidth(1, 7680);
            IRow rowpic = sheet.CreateRow(0);
            rowpic.Height = 400;
            ICell tancell = rowpic.CreateCell(0);
            rowpic.CreateCell(0).CellStyle.Alignment = HorizontalAlignment.Center;
            /* 
             * 字体对象 
             */
            IFont newFont = workbook.CreateFont();
            newFont.FontHeightInPoints = 20;
            newFont.FontName = "微软雅黑";
            tancell.CellStyle = getcellstylehead(workbook);
            tancell.SetCellValue("Gas pipe parameters");
            //设置数据
            IRow rowdata = sheet.CreateRow(1);
            ICell richcell0 = rowdata.CreateCell(0);
            richcell0.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell richcell1 = rowdata.CreateCell(1);
            richcell1.CellStyle = Getcellstyle(workbook, stylexls.默认);
            Int32 datasum = 0;
            HeatRecoveryPipeForm pline = heat.getheatPipeline();
            Dictionary<string, double> pipedic = new Dictionary<string, double>();
            // A UNIT value other than these two leaves both header cells empty and pipedic empty,
            // so only the title and a blank header row are written. getPipeDict() must contain the
            // chosen key or the indexer throws.
            if (Init.UNIT == Init.UNIT_INTERNATIONVER)
            {
                pipedic = pline.getPipeDict()["gas_mm"];
                richcell0.SetCellValue("管径(mm)");
                richcell1.SetCellValue("管长(m)");
            }
            else if (Init.UNIT == Init.UNIT_BRITISH)
            {
                pipedic = pline.getPipeDict()["gas_inch"];
                richcell0.SetCellValue("Diameter(inch)");
                richcell1.SetCellValue("Length(feet)");
            }
            foreach (KeyValuePair<string, double> kv in pipedic)
            {
                IRow datarow = sheet.CreateRow(datasum + 2);
                datarow.Height = 400;
                ICell cell0 = datarow.CreateCell(0);
                cell0.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell0.SetCellValue(kv.Key);
                ICell cell1 = datarow.CreateCell(1);
                cell1.CellStyle = Getcellstyle(workbook, stylexls.默认);
                // Lengths are written as text through double.ToString in the current culture.
                cell1.SetCellValue(kv.Value.ToString());
                datasum++;
            }
        }

        /// <summary>
        /// Liquid-pipe counterpart of getqiguan: the same layout, reading the liquid_mm or
        /// liquid_inch entry of getPipeDict by Init.UNIT.
        /// </summary>
        public static void getyeguan(IWorkbook workbook, ISheet sheet)
        {
            sheet.AddMergedRegion(new CellRangeAddress(0, 0, 0, 1));
            sheet.SetColumnWidth(0, 7680);
            sheet.SetColumnWidth(1, 7680);
            IRow rowpic = sheet.CreateRow(0);
            rowpic.Height = 400;
            ICell tancell = rowpic.CreateCell(0);
            rowpic.CreateCell(0).CellStyle.Alignment = HorizontalAlignment.Center;
            /* 
             * 字体对象 
             */
            IFont newFont = workbook.CreateFont();
            newFont.FontHeightInPoints = 20;
            newFont.FontName = "微软雅黑";
            tancell.CellStyle = getcellstylehead(workbook);
            tancell.SetCellValue("Liquid pipe parameters");
            //设置数据
            IRow rowdata = sheet.CreateRow(1);
            ICell richcell0 = rowdata.CreateCell(0);
            richcell0.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell richcell1 = rowdata.CreateCell(1);
            richcell1.CellStyle = Getcellstyle(workbook, stylexls.默认);
            Int32 datasum = 0;
            HeatRecoveryPipeForm pline = heat.getheatPipeline();
            Dictionary<string, double> pipedic = new Dictionary<string, double>();
            // As with the gas table, any other UNIT value leaves the headers blank and writes no
            // rows.
            if (Init.UNIT == Init.UNIT_INTERNATIONVER)
            {
                pipedic = pline.getPipeDict()["liquid_mm"];
                richcell0.SetCellValue("管径(mm)");
                richcell1.SetCellValue("管长(m)");
            }
            else if (Init.UNIT == Init.UNIT_BRITISH)
            {
                pipedic = pline.getPipeDict()["liquid_inch"];
                richcell0.SetCellValue("Diameter(inch)");
                richcell1.SetCellValue("Length(feet)");
            }
            foreach (KeyValuePair<string, double> kv in pipedic)
            {
                IRow datarow = sheet.CreateRow(datasum + 2);
                datarow.Height = 400;
                ICell cell0 = datarow.CreateCell(0);
                cell0.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell0.SetCellValue(kv.Key);
                ICell cell1 = datarow.CreateCell(1);
                cell1.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell1.SetCellValue(kv.Value.ToString());
                datasum++;
            }
        }
       
        /// <summary>
        /// Writes a budget with one row per indoor model, outdoor model and branch-pipe model, a
        /// unit price of 0 to be filled in, a Quantity × Unit Price formula per row, and a Total
        /// row summing columns B–D. Indoor and outdoor counts come from the static
        /// inoroutcount.incount and outcount maps, and branch counts from the pipe form.
        /// </summary>
        public static void getbudget(IWorkbook workbook, ISheet sheet)
        {
            sheet.AddMergedRegion(new CellRangeAddress(0, 0, 0, 3));
            sheet.SetColumnWidth(0, 7680);
            sheet.SetColumnWidth(2, 7680);
            IRow rowpic = sheet.CreateRow(0);
            rowpic.Height = 400;
            ICell tancell = rowpic.CreateCell(0);
            rowpic.CreateCell(0).CellStyle.Alignment = HorizontalAlignment.Center;
            /* 
             * 字体对象 
             */
            IFont newFont = workbook.CreateFont();
            newFont.FontHeightInPoints = 20;
            newFont.FontName = "微软雅黑";
            tancell.CellStyle = getcellstylehead(workbook);
            tancell.SetCellValue("Budget");
            //设置数据
            IRow rowdata = sheet.CreateRow(1);
            ICell richcell0 = rowdata.CreateCell(0);
            richcell0.CellStyle = Getcellstyle(workbook, stylexls.默认);
            richcell0.SetCellValue("Model");
            ICell richcell1 = rowdata.CreateCell(1);
            richcell1.CellStyle = Getcellstyle(workbook, stylexls.默认);
            richcell1.SetCellValue("Quantity");
            ICell richcell2 = rowdata.CreateCell(2);
            richcell2.CellStyle = Getcellstyle(workbook, stylexls.默认);
            richcell2.SetCellValue("Unit Price");
            ICell richcell3 = rowdata.CreateCell(3);
            richcell3.CellStyle = Getcellstyle(workbook, stylexls.默认);
            richcell3.SetCellValue("Total Price");
            Int32 datasum = 0;
            // Rows follow the enumeration order of inoroutcount.incount; quantities are written as
            // numbers so the formulas can use them.
            foreach (KeyValuePair<string, int> kv in inoroutcount.incount)
            {
                IRow datarow = sheet.CreateRow(datasum + 2);
                datarow.Height = 400;
                ICell cell0 = datarow.CreateCell(0);
                cell0.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell0.SetCellValue(kv.Key);
                ICell cell1 = datarow.CreateCell(1);
                cell1.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell1.SetCellValue(kv.Value);
                ICell cell2 = datarow.CreateCell(2);
                cell2.CellStyle = Getcellstyle(workbook, stylexls.默认);
                // Unit price starts at 0, so every row total and the grand total read 0 until
                // prices are typed in.
                cell2.SetCellValue(0);
                ICell cell3 = datarow.CreateCell(3);
                cell3.CellStyle = Getcellstyle(workbook, stylexls.默认);
                // Sheet row datasum + 2 is 0-based, so its A1 row number is datasum + 3: the first
                // data row (index 2) gets "B3*C3", the next "B4*C4".
                cell3.SetCellFormula("B" + (datasum + 3) + "*C" + (datasum + 3));
                datasum++;
            }
            HeatRecoveryPipeForm pline = heat.getheatPipeline();
            Dictionary<string, int> branchlist = pline.getBranchPipeListcount();
            foreach (KeyValuePair<string, int> kv in inoroutcount.outcount)
            {
                IRow datarow = sheet.CreateRow(datasum + 2);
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
                cell3.SetCellFormula("B" + (datasum + 3) + "*C" + (datasum + 3));
                datasum++;
            }
            // Branch-pipe rows continue the same numbering, so their formulas keep pointing at
            // their own A1 row.
            foreach (KeyValuePair<string, int> kv in branchlist)
            {
                IRow datarow = sheet.CreateRow(datasum + 2);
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
                cell3.SetCellFormula("B" + (datasum + 3) + "*C" + (datasum + 3));
                datasum++;
            }
            IRow rowLast = sheet.CreateRow(datasum + 2);
            ICell sumcell1 = rowLast.CreateCell(1);
            sumcell1.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell sumcell2 = rowLast.CreateCell(2);
            sumcell2.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell sumcell3 = rowLast.CreateCell(3);
            sumcell3.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell totalcell = rowLast.CreateCell(0);
            totalcell.CellStyle = Getcellstyle(workbook, stylexls.默认);
            totalcell.SetCellValue("Total");
            // sumline equals the A1 number of the last data row: with 4 data rows datasum is 4,
            // the Total row is index 6 (A1 row 7), and the ranges are B3:B6, C3:C6 and D3:D6.
            Int32 sumline = datasum + 2;
            sumcell1.SetCellFormula("sum(B3:B" + sumline + ")");
            sumcell2.SetCellFormula("sum(C3:C" + sumline + ")");
            sumcell3.SetCellFormula("sum(D3:D" + sumline + ")");
        }

        
        //样式和字体设置
        public static ICellStyle getcellstyleDaziti(IWorkbook wb)//大字体
        {
            // Section-title style: a 14-point font, left aligned, vertically centred and wrapped,
            // with no borders; a new style and font are created on every call.
            ICellStyle cellstyle = wb.CreateCellStyle();
            IFont newFont = wb.CreateFont();
            newFont.FontHeightInPoints = 14;
            newFont.Boldweight = 3;
            newFont.FontName = "微软雅黑";
            cellstyle.SetFont(newFont);
            cellstyle.Alignment = HorizontalAlignment.Left;
            cellstyle.VerticalAlignment = VerticalAlignment.Center;
            cellstyle.WrapText = true;
            return cellstyle;
        }
        public static ICellStyle getcellstyleYoubian(IWorkbook wb)//有边框
        {
            // Bordered table-cell style. A new style is made per call, but the font is the shared
            // static field: this resets its size and name and attaches it, so every bordered cell
            // uses one font object and a change here restyles them all. font must already belong
            // to wb, which getexcel arranges; before getexcel runs it is null and the size
            // assignment throws NullReferenceException.
            ICellStyle cellstyle = wb.CreateCellStyle();

            font.FontHeightInPoints = 10;
            font.FontName = "微软雅黑";
            cellstyle.SetFont(font);
            // Medium borders on all four sides give each table cell a full frame, including the
            // hidden cells of merged ranges.
            cellstyle.BorderBottom = NPOI.SS.UserModel.BorderStyle.Medium;
            cellstyle.BorderLeft = NPOI.SS.UserModel.BorderStyle.Medium;
            cellstyle.BorderRight = NPOI.SS.UserModel.BorderStyle.Medium;
            cellstyle.BorderTop = NPOI.SS.UserModel.BorderStyle.Medium;
            cellstyle.Alignment = HorizontalAlignment.Center;
            cellstyle.VerticalAlignment = VerticalAlignment.Center;
            cellstyle.WrapText = true;
            return cellstyle;
        }
        public static ICellStyle getcellstyleKuang(IWorkbook wb)//田字格子
        {
            // Tag-cell style: an 8-point font, left aligned and wrapped, without borders.
            ICellStyle cellstyle = wb.CreateCellStyle();
            IFont newFont = wb.CreateFont();
            newFont.FontHeightInPoints = 8;
            newFont.FontName = "微软雅黑";
            cellstyle.SetFont(newFont);
            cellstyle.Alignment = HorizontalAlignment.Left;
            cellstyle.VerticalAlignment = VerticalAlignment.Center;
            cellstyle.WrapText = true;
            return cellstyle;
        }
        public static ICellStyle getcellstyleWubian(IWorkbook wb)//无边框
        {
            // Label and heading style: a 12-point font, left aligned and wrapped, without borders;
            // used for cover labels and section headings.
            ICellStyle cellstyle = wb.CreateCellStyle();
            IFont newFont = wb.CreateFont();

            newFont.FontHeightInPoints = 12;
            newFont.FontName = "微软雅黑";
            cellstyle.SetFont(newFont);
            cellstyle.Alignment = HorizontalAlignment.Left;
            cellstyle.VerticalAlignment = VerticalAlignment.Center;
            cellstyle.WrapText = true;
            return cellstyle;
        }
        public static ICellStyle getcellstylehead(IWorkbook wb)//大标题
        {
            // Sheet-title style: a 15-point font centred both ways, applied to the merged title
            // cell in row 0 of every sheet.
            ICellStyle cellstyle = wb.CreateCellStyle();
            IFont newFont = wb.CreateFont();
            newFont.FontHeightInPoints = 15;
            newFont.FontName = "微软雅黑";
            cellstyle.SetFont(newFont);
            cellstyle.Alignment = HorizontalAlignment.Center;
            cellstyle.VerticalAlignment = VerticalAlignment.Center;
            cellstyle.WrapText = true;
            return cellstyle;
        }
    }
}
