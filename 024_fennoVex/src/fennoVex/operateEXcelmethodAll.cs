/*
 * Builds a multi-sheet .xls report for a unit and pipe layout using NPOI's HSSF model. getexcel
 * first calls inoroutcount.getincount(), then creates nine sheets in a fixed tab order and hands
 * each one to a builder method. It finally writes the whole workbook to a timestamped file in the
 * folder it was given. The builders take their data from shared application state: inoroutcount
 * counts, the LowTempPipeForm returned by mainHome.getPipeline(), Access lookups through the ADO
 * helpers, and the Init language and unit settings. They also read pipeN, powerN and transN JPEG
 * diagrams from that same folder. Data cells get a fresh style from Getcellstyle, and title cells
 * get one from getcellstylehead.
 */
using fennoVex.ADO;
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
using System.Drawing;
using System.IO;
using System.Windows.Forms;
//excel导出类
namespace fennoVex
{
    /// <summary>
    /// Declares no fields. Every method is static and works only on the workbook, sheet and folder
    /// it is passed, plus the global state it reads, so calls share nothing between exports.
    /// </summary>
    class operateEXcelmethodAll
    {
        /// <summary>
        /// Selects a case in Getcellstyle's switch. 头 is 0 and the rest follow in order, so 默认 is
        /// 8. Within this file only 默认 is ever passed, so the other cases only matter to callers
        /// elsewhere.
        /// </summary>
        public enum stylexls
        {
            头 = 0, url, 时间, 数字, 钱, 百分比, 中文大写, 科学计数法, 默认
        }
        /// <summary>
        /// path1 is both the output folder and the folder that holds the source diagrams. A
        /// backslash is added before each file name, so path1 should not end with one.
        /// </summary>
        public static void getexcel(string path1)
        {
            // Runs before any sheet is built, because getbudget, which is called last, reads
            // inoroutcount.incount and inoroutcount.outcount.
            inoroutcount.getincount();
            // Joins year, month, day, hour and minute with no padding or separators. Two exports
            // in the same minute therefore get the same name, and File.Create at the end replaces
            // the earlier file.
            object path = path1 + "\\" + "NewReport" + DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() + DateTime.Now.Day.ToString() + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + ".xls";
            //创建工作表
            IWorkbook workbook = new HSSFWorkbook();//工作表
            //工作表
            ISheet sheet = workbook.CreateSheet("List of materials");          //配料单
            // Sheets appear as tabs in the order they are created, so the materials list comes
            // first. Each name passed here is a tab label, and NPOI rejects a name already used in
            // the workbook.
            ISheet sheetin = workbook.CreateSheet("Indoor parameters");        //内机参数
            ISheet sheetout = workbook.CreateSheet("Outdoor parameters");      //外机参数
            // The gas and liquid sheets are filled by twin methods that differ only in the pipe
            // dictionary key they read.
            ISheet sheetp = workbook.CreateSheet("Gas pipe parameters");     //气管参数
            ISheet sheetp1 = workbook.CreateSheet("Liquid pipe parameters");    //液管参数
            // These three diagram sheets receive path1 so they can load their JPEGs. A sheet whose
            // first image is missing keeps only its title.
            ISheet sheetpipe = workbook.CreateSheet("Pipe arrangement diagram");    //管路布置图
            ISheet sheetpower = workbook.CreateSheet("Power supply  diagram");    //电源连接图
            ISheet sheettr = workbook.CreateSheet("Transmition line  diagram");    //M信号传输图
            // Created last and filled last. Its formulas refer only to cells on its own sheet, so
            // the fill order of the other sheets does not affect it.
            ISheet sheetbudj = workbook.CreateSheet("Budget");                  //预算表


            //工作簿样式
            IRow rowbudj = sheet.CreateRow(0);
            rowbudj.CreateCell(0).CellStyle.FillPattern = FillPattern.Squares;
            rowbudj.CreateCell(0).CellStyle.FillForegroundColor = rowbudj.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.Yellow.Index;
            rowbudj.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.White.Index;
            rowbudj.CreateCell(0).CellStyle.FillForegroundColor = HSSFColor.White.Index;
            //配料单
            getlist(workbook, sheet);
            //内机参数
            getinparam(workbook, sheetin);
            //外机参数
            getoutparam(workbook, sheetout);
            //气管参数
            getqiguan(workbook, sheetp);
            //液管参数
            getyeguan(workbook, sheetp1);
            //管路布置图
            getpipepicture(workbook, sheetpipe, path1);
            //电源连接图
            getpowerpicture(workbook, sheetpower, path1);
            //M信号传输图
            gettrpicture(workbook, sheettr, path1);
            //预算表
            getbudget(workbook, sheetbudj);
            //写出到客户端
            using (System.IO.FileStream fs = System.IO.File.Create((string)path))
            {
                // Serializes the entire workbook in one pass, including the pictures the diagram
                // builders added. The using block closes the file even if Write throws.
                workbook.Write(fs);   //向打开的这个xls文件中写入数据
            }
        }
        //预算表
        public static void getbudget(IWorkbook workbook, ISheet sheet)
        {
            //标题
            sheet.AddMergedRegion(new CellRangeAddress(0, 0, 0, 3));//合并单元格0，0至0，3
            // Widths are in 1/256 of a character, so 7680 is 30 characters. Columns 1 and 3 keep
            // the default width.
            sheet.SetColumnWidth(0, 7680);//7680  表格宽度
            sheet.SetColumnWidth(2, 7680);//7680  表格宽度

            IRow row = sheet.CreateRow(0);
            // Height is in twips (1/20 point), so 20 * 20 = 400 twips makes a 20-point row. Data
            // rows below use the same value.
            row.Height = (short)(20 * 20);
            ICell cell = row.CreateCell(0);
            row.CreateCell(0).CellStyle.Alignment = HorizontalAlignment.Center;
            IFont font = workbook.CreateFont();
            font.FontHeightInPoints = 20;
            font.FontName = "微软雅黑";
            // The title cell gets a 15-point centered, wrapped style. The merged region 0–3 lets
            // the title span all four table columns.
            cell.CellStyle = getcellstylehead(workbook);
                cell.SetCellValue("Budget");

            //名字
            IRow rowname = sheet.CreateRow(1);//创建表格行
            // Row 1 holds the column headers, so data rows begin at index 2. The formula
            // arithmetic below relies on this.
            ICell cellname1 = rowname.CreateCell(0);//创建表格列
            cellname1.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cellname1.SetCellValue("Model");
            ICell cellname2 = rowname.CreateCell(1);//创建表格列
            cellname2.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cellname2.SetCellValue("Quantity");
            ICell cellname3 = rowname.CreateCell(2);//创建表格列
            cellname3.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cellname3.SetCellValue("Unit Price");
            ICell cellname4 = rowname.CreateCell(3);//创建表格列
            cellname4.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cellname4.SetCellValue("Total Price");

            // A single counter runs through all three loops. Indoor, outdoor and branch pipe rows
            // therefore follow one another without gaps, each written at index ind + 2.
            int ind = 0;
            foreach (KeyValuePair<string, int> kv in inoroutcount.incount)
            {
                IRow rowtemp = sheet.CreateRow(ind + 2);//创建表格行
                rowtemp.Height = (short)(20 * 20);//设置行高
                ICell celltempName = rowtemp.CreateCell(0);                      //标签
                celltempName.CellStyle = Getcellstyle(workbook, stylexls.默认);
                celltempName.SetCellValue(kv.Key);
                ICell celltempUnit = rowtemp.CreateCell(1);                      //数量
                celltempUnit.CellStyle = Getcellstyle(workbook, stylexls.默认);
                // Quantity is written as a number, not text, so the Total Price formula and the
                // SUM row can do arithmetic on it.
                celltempUnit.SetCellValue(kv.Value);
                ICell celltempnumber = rowtemp.CreateCell(2);                      //单价
                celltempnumber.CellStyle = Getcellstyle(workbook, stylexls.默认);
                // Unit price is seeded with 0, so every line total evaluates to 0 until a price is
                // typed into column C.
                celltempnumber.SetCellValue(0);
                ICell celltempprice = rowtemp.CreateCell(3);                  //总价
                celltempprice.CellStyle = Getcellstyle(workbook, stylexls.默认);
                // Row index ind + 2 is Excel row ind + 3 because Excel counts from 1. For ind = 0
                // the row is index 2 and the formula is "B3*C3". For ind = 4 it is "B7*C7".
                celltempprice.SetCellFormula("B" + (ind + 3) + "*" + "C" + (ind + 3));
                ind++;
            }
            // The branch pipe counts are fetched here but only used by the third loop, after the
            // outdoor rows.
            LowTempPipeForm ltpf = mainHome.getPipeline();
            Dictionary<string, int> dict = ltpf.getBranchPipeListcount();//树枝管统计
            foreach (KeyValuePair<string, int> kv in inoroutcount.outcount)
            {
                IRow rowtemp = sheet.CreateRow(ind + 2);//创建表格行
                rowtemp.Height = (short)(20 * 20);//设置行高
                ICell celltempName = rowtemp.CreateCell(0);                      //标签
                celltempName.CellStyle = Getcellstyle(workbook, stylexls.默认);
                celltempName.SetCellValue(kv.Key);
                ICell celltempUnit = rowtemp.CreateCell(1);                      //数量
                celltempUnit.CellStyle = Getcellstyle(workbook, stylexls.默认);
                celltempUnit.SetCellValue(kv.Value);
                ICell celltempnumber = rowtemp.CreateCell(2);                      //单价
                celltempnumber.CellStyle = Getcellstyle(workbook, stylexls.默认);
                celltempnumber.SetCellValue(0);
                ICell celltempprice = rowtemp.CreateCell(3);//创建表格列
                celltempprice.CellStyle = Getcellstyle(workbook, stylexls.默认);
                celltempprice.SetCellFormula("B" + (ind + 3) + "*" + "C" + (ind + 3));
                ind++;
            }
            // Branch pipes use the same four-column layout and formula. The keys are already
            // strings, so ToString leaves them unchanged.
            foreach (KeyValuePair<string, int> kv in dict)
            {
                IRow rowtemp = sheet.CreateRow(ind + 2);//创建表格行
                rowtemp.Height = (short)(20 * 20);//设置行高
                ICell celltempName = rowtemp.CreateCell(0);                      //标签
                celltempName.CellStyle = Getcellstyle(workbook, stylexls.默认);
                celltempName.SetCellValue(kv.Key.ToString());
                ICell celltempUnit = rowtemp.CreateCell(1);                      //数量
                celltempUnit.CellStyle = Getcellstyle(workbook, stylexls.默认);
                celltempUnit.SetCellValue(kv.Value);
                ICell celltempnumber = rowtemp.CreateCell(2);                      //单价
                celltempnumber.CellStyle = Getcellstyle(workbook, stylexls.默认);
                celltempnumber.SetCellValue(0);
                ICell celltempprice = rowtemp.CreateCell(3);                      //树枝管总价
                celltempprice.CellStyle = Getcellstyle(workbook, stylexls.默认);
                celltempprice.SetCellFormula("B" + (ind + 3) + "*" + "C" + (ind + 3));
                ind++;
            }
            //总计
            IRow rows = sheet.CreateRow(ind + 2);//创建表格行
            ICell cells1 = rows.CreateCell(1);//创建表格列
            cells1.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell cells2 = rows.CreateCell(2);//创建表格列
            cells2.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell cells3 = rows.CreateCell(3);//创建表格列
            cells3.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell cells0 = rows.CreateCell(0);
            cells0.CellStyle = Getcellstyle(workbook, stylexls.默认);
            cells0.SetCellValue("Total");
            // With n data rows, ind ends at n. The total row is index n + 2 (Excel row n + 3), and
            // the last data row is Excel row n + 2. Example: 3 data rows give sums over B3:B5,
            // with the totals in Excel row 6.
            int endTotalHang = ind + 2;
            // Column B sums every quantity whatever its kind, and column C sums the unit prices.
            // Column D sums the line totals, which gives the grand total.
            cells1.SetCellFormula("sum(B3:B" + endTotalHang + ")");//求和
            cells2.SetCellFormula("sum(C3:C" + endTotalHang + ")");//求和
            cells3.SetCellFormula("sum(D3:D" + endTotalHang + ")");//求和
        }
        //excel配料单所要求的样式
        public static ICellStyle getcellstylehead(IWorkbook wb)
        {
            // Builds a new style and font on every call, so the titles on different sheets do not
            // share one style object. Only this 15-point font is attached to the title.
            ICellStyle cellStyle = wb.CreateCellStyle();
            IFont fontnei = wb.CreateFont();
            fontnei.FontHeightInPoints = (short)15;
            fontnei.FontName = "微软雅黑";
            cellStyle.SetFont(fontnei); //通过字体样式指定给样式
            //水平居中
            cellStyle.Alignment = HorizontalAlignment.Center;
            //垂直居中
            cellStyle.VerticalAlignment = VerticalAlignment.Center;
            //自动换行
            cellStyle.WrapText = true;
            // Callers assign the returned style to their title cell after creating it. Changing
            // this style changes only that one cell.
            return cellStyle;
        }
        #region Excel2003导出（格式设置，表格、列宽、行高、字体、颜色、对齐、合并等等)
        /// Excel表单样式(日期/时间/科学计数法等格式)
        private static ICellStyle Getcellstyle(IWorkbook wb, stylexls str)
        {
            ///表格样式
            ICellStyle style1 = wb.CreateCellStyle();
            // All three fonts are created on every call, whatever kind is asked for. The switch
            // attaches just one of them. Each call therefore adds one style and three fonts to the
            // workbook.
            IFont fontnei = wb.CreateFont();
            fontnei.FontHeightInPoints = (short)10;
            fontnei.FontName = "微软雅黑";

            IFont font2 = wb.CreateFont();
            font2.FontName = "微软雅黑";

            IFont font3 = wb.CreateFont();
            // This blue italic font is only attached in the url case, which also gives it a single
            // underline.
            font3.Color = HSSFColor.Blue.Index;//网址，蓝色
            font3.IsItalic = true;//网址，斜体
            font3.FontName = "微软雅黑";
            //border设置
            style1.BorderBottom = BorderStyle.Double;
            style1.BorderLeft = BorderStyle.Double;
            style1.BorderRight = BorderStyle.Double;
            style1.BorderTop = BorderStyle.Double;
            // Every kind gets the same double blue border on all four sides, so each styled cell
            // appears boxed, both headers and data.
            style1.BottomBorderColor = HSSFColor.Blue.Index;         //边框颜色设置
            style1.TopBorderColor = HSSFColor.Blue.Index;
            style1.LeftBorderColor = HSSFColor.Blue.Index;
            style1.RightBorderColor = HSSFColor.Blue.Index;
            style1.FillForegroundColor = HSSFColor.White.Index;
            style1.FillBackgroundColor = HSSFColor.White.Index;
            //对齐方式设置
            style1.Alignment = HorizontalAlignment.Center;              //横向居中
            style1.VerticalAlignment = VerticalAlignment.Center;            //垂直居中
            // Centering plus wrapping keeps long header labels, such as the unit-system names,
            // inside the column width instead of spilling into the next cell.
            style1.WrapText = true;                                     //自动换行
            style1.Indention = 0;                                       //缩进设置
            // Kinds that set no DataFormat keep the General format. 头 and 默认 differ only in font:
            // 10-point fontnei versus font2 at the default size. A value outside the enum matches
            // no case, so the style keeps the workbook's default font.
            switch (str)
            {
                case stylexls.头:
                    style1.SetFont(fontnei); break;//头样式
                case stylexls.时间:
                    // Custom format strings go into the workbook's format table. GetFormat returns
                    // the index of an identical string already registered, or adds a new one, so
                    // repeated calls do not pile up duplicates.
                    IDataFormat datastyle = wb.CreateDataFormat();
                    style1.DataFormat = datastyle.GetFormat("yyyy/mm/dd");//时间样式
                    style1.SetFont(font2);
                    break;
                case stylexls.数字:
                    // "0.00" is in HSSF's fixed built-in table, so GetBuiltinFormat returns its
                    // fixed index without adding anything. Example: 3.14159 shows as 3.14.
                    style1.DataFormat = HSSFDataFormat.GetBuiltinFormat("0.00");//数字样式
                    style1.SetFont(font2);
                    break;
                case stylexls.钱:
                    IDataFormat formatmoney = wb.CreateDataFormat();
                    // A custom currency format with a thousands separator and no decimals.
                    // Example: 1234567 shows as ￥1,234,567.
                    style1.DataFormat = formatmoney.GetFormat("￥#,##0");//钱样式
                    style1.SetFont(font2);
                    break;
                case stylexls.url:
                    font3.Underline = FontUnderlineType.Single;//单下划线
                    style1.SetFont(font3);
                    break;
                case stylexls.百分比:
                    // A built-in percentage format that multiplies by 100. Example: 0.125 shows as
                    // 12.50%.
                    style1.DataFormat = HSSFDataFormat.GetBuiltinFormat("0.00%");//百分比样式
                    style1.SetFont(font2);
                    break;
                case stylexls.中文大写:
                    IDataFormat formatzhongwendaxie = wb.CreateDataFormat();
                    style1.DataFormat = formatzhongwendaxie.GetFormat("[DbNum2][$-804]0");//中文大写样式
                    style1.SetFont(font2);
                    break;
                case stylexls.科学计数法:
                    // A built-in scientific format. Example: 12345 shows as 1.23E+04.
                    style1.DataFormat = HSSFDataFormat.GetBuiltinFormat("0.00E+00");//科学计数法样式
                    style1.SetFont(font2);
                    break;
                case stylexls.默认:
                    style1.SetFont(font2);
                    break;
            }
            return style1;
        }
        #endregion
        #region  输出配料单
        //配料单
        public static void getlist(IWorkbook workbook, ISheet sheet)
        {
            //配料单sheet
            //标题
            sheet.AddMergedRegion(new CellRangeAddress(0, 0, 0, 2));//合并单元格0，0至0，2
            // Same 30-character widths as the budget sheet. The merged title covers only columns
            // 0–2 here, because this sheet has three columns.
            sheet.SetColumnWidth(0, 7680);//7680  表格宽度
            sheet.SetColumnWidth(2, 7680);//7680  表格宽度
            IRow row = sheet.CreateRow(0);
            row.Height = (short)(20 * 20);
            ICell cell = row.CreateCell(0);
            row.CreateCell(0).CellStyle.Alignment = HorizontalAlignment.Center;
            IFont font = workbook.CreateFont();
            font.FontHeightInPoints = 20;
            font.FontName = "微软雅黑";
            cell.CellStyle = getcellstylehead(workbook);
                cell.SetCellValue("List of materials");

            //名字
            IRow row1 = sheet.CreateRow(1);//创建表格行
            ICell cellname1 = row1.CreateCell(0);//创建表格列
            cellname1.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cellname1.SetCellValue("Model");
            ICell cellname2 = row1.CreateCell(1);//创建表格列
            cellname2.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cellname2.SetCellValue("Quantity");
            ICell cellname3 = row1.CreateCell(2);//创建表格列
            cellname3.CellStyle = Getcellstyle(workbook, stylexls.默认);
                // The third header is filled below with type text, looked up per model or fixed
                // for branch pipes.
                cellname3.SetCellValue("Mode");
           
            int ind = 0;

            // One LowTempPipeForm supplies all three dictionaries: branch pipes, indoor models and
            // outdoor models, each mapping a name to an int.
            LowTempPipeForm ltpf = mainHome.getPipeline();
            Dictionary<string, int> dict = ltpf.getBranchPipeListcount();//树枝管统计

            // Each entry's value is written as a quantity here. getinparam uses the same value as
            // the number of rows to repeat for that model.
            Dictionary<string, int> indictwei = ltpf.getAllIndoorModelToTypeDict();/*结合分支器 设置内外机类型modle*/
            Dictionary<string, int> outdictwei = ltpf.getAllOutdoorModelToTypeDict();/*结合分支器 设置内外机类型modle*/

            foreach (KeyValuePair<string, int> kv in indictwei)
            {
                IRow row2 = sheet.CreateRow(ind + 2);//创建表格
                row2.Height = (short)(20 * 20);//设置行高
                //配料单第二行
                ICell celltempName = row2.CreateCell(0);                      //配料单id
                celltempName.CellStyle = Getcellstyle(workbook, stylexls.默认);
                celltempName.SetCellValue(kv.Key);
                ICell celltempUnit = row2.CreateCell(1);                      //配料单内建模块的单位
                celltempUnit.CellStyle = Getcellstyle(workbook, stylexls.默认);
                // The count is written as text via ToString, unlike the numeric quantities on the
                // budget sheet, so these cells take no part in arithmetic.
                celltempUnit.SetCellValue(kv.Value.ToString());

                ICell celltempCapacity = row2.CreateCell(2);                  //配料单容量
                celltempCapacity.CellStyle = Getcellstyle(workbook, stylexls.默认);
                // Only the exact strings "English" and "Chinese" are handled. Any other setting
                // leaves this cell styled but empty.
                if (Init.selectlangle == "English")
                {
                   // Selector 3 through IndoorUnit.db, taking the first row only. The lookup must
                   // return at least one row, or Rows[0] throws IndexOutOfRangeException. The
                   // column must hold a string, or the cast throws.
                   string unit= (string)IndoorUnit.db.getAccess(3, kv.Key).Tables[0].Rows[0]["内机类型英语"];
                    celltempCapacity.SetCellValue(unit);
                }
                else if (Init.selectlangle == "Chinese")
                {
                    String unit = (string)IndoorUnit.db.getAccess(3, kv.Key).Tables[0].Rows[0]["内机类型"];
                    celltempCapacity.SetCellValue(unit);
                }
                ind++;
                //配料单第二行
            }

            foreach (KeyValuePair<string, int> kv in outdictwei)
            {
                IRow row2 = sheet.CreateRow(ind + 2);//创建表格行
                row2.Height = (short)(20 * 20);//设置行高
                ICell celltempName = row2.CreateCell(0);                      //配料单numble
                celltempName.CellStyle = Getcellstyle(workbook, stylexls.默认);
                celltempName.SetCellValue(kv.Key);
                ICell celltempUnit = row2.CreateCell(1);                      //配料单单位
                celltempUnit.CellStyle = Getcellstyle(workbook, stylexls.默认);
                celltempUnit.SetCellValue(kv.Value.ToString());

                ICell celltempCapacity = row2.CreateCell(2);                  //配料单容量
                celltempCapacity.CellStyle = Getcellstyle(workbook, stylexls.默认);
                if (Init.selectlangle == "English")
                {
                    // In English the outdoor type is the fixed text "Low-temp" and no database
                    // call is made. In Chinese the text comes from the database below.
                    celltempCapacity.SetCellValue("Low-temp");
                }
                else if (Init.selectlangle == "Chinese")
                {
                    // Uses the same getAccessinordoor(1, model) call that getoutparam uses for
                    // outdoor parameters, and again reads only the first row.
                    string unit = (string)fennoVex.ADO.database.getAccessinordoor(1, kv.Key).Tables[0].Rows[0]["外机类型"];
                    celltempCapacity.SetCellValue(unit);
                }
                ind++;
                //配料单第二行
            }

            foreach (KeyValuePair<string, int> kv in dict)
            {
                IRow row2 = sheet.CreateRow(ind + 2);//创建表格行
                row2.Height = (short)(20 * 20);//设置行高
                ICell celltempName = row2.CreateCell(0);                      //配料单numble
                celltempName.CellStyle = Getcellstyle(workbook, stylexls.默认);
                celltempName.SetCellValue(kv.Key.ToString());
                ICell celltempUnit = row2.CreateCell(1);                      //配料单单位
                celltempUnit.CellStyle = Getcellstyle(workbook, stylexls.默认);
                celltempUnit.SetCellValue(kv.Value.ToString());

                ICell celltempCapacity = row2.CreateCell(2);                  //配料单容量
                celltempCapacity.CellStyle = Getcellstyle(workbook, stylexls.默认);
                // Branch pipes get the same fixed type text in every language, with no lookup.
                celltempCapacity.SetCellValue("Branch pipe");
                ind++;
                //配料单第二行
            }

        }
        #endregion

        #region 输出室内机参数
        //输出室内机参数
        //室内机参数
        public static void getinparam(IWorkbook workbook, ISheet sheet)
        {
            // The indoor dictionary is read before the layout. Its values decide how many rows
            // each model gets below.
            LowTempPipeForm ltpf = mainHome.getPipeline();
            Dictionary<string, int> indictwei = ltpf.getAllIndoorModelToTypeDict();/*结合分支器 设置内外机类型modle*/
            //标题
            sheet.AddMergedRegion(new CellRangeAddress(0, 0, 0, 14));//合并单元格0，0至0，14
            IRow row = sheet.CreateRow(0);
            sheet.SetColumnWidth(0, 7680);//7680  表格宽度
            sheet.SetColumnWidth(5, 7680);//7680  表格宽度
            sheet.SetColumnWidth(6, 7680);//7680  表格宽度
            sheet.SetColumnWidth(8, 7680);//7680  表格宽度
            // 12800 is 50 characters, wider than the 30-character columns, to fit the imperial
            // shape text.
            sheet.SetColumnWidth(9, 12800);//12800  表格宽度
            sheet.SetColumnWidth(10, 7680);//7680  表格宽度
            row.Height = (short)(20 * 20);
            ICell cell = row.CreateCell(0);
            row.CreateCell(0).CellStyle.Alignment = HorizontalAlignment.Center;
            IFont font = workbook.CreateFont();
            font.FontHeightInPoints = 20;
            font.FontName = "微软雅黑";
            cell.CellStyle = getcellstylehead(workbook);
                cell.SetCellValue("Indoor parameters");

            //名字
            IRow row1 = sheet.CreateRow(1);//创建表格行
            ICell cellname1 = row1.CreateCell(0);//创建表格列
            cellname1.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cellname1.SetCellValue("Indoor Model");
            ICell cellname2 = row1.CreateCell(1);//创建表格列
            cellname2.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cellname2.SetCellValue("Cooling Capacity Imperial unit(btu/h)");
                ICell cellname3 = row1.CreateCell(2);//创建表格列
            cellname3.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cellname3.SetCellValue("Cooling Capacity Metric unit(KW)");
            ICell cellname4 = row1.CreateCell(3);//创建表格列
            cellname4.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cellname4.SetCellValue("Heating Capacity Imperial unit(btu/h)");
            ICell cellname5 = row1.CreateCell(4);//创建表格列
            cellname5.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cellname5.SetCellValue("Heating Capacity Metric unit(KW)");
                ICell cellname6 = row1.CreateCell(5);//创建表格列
            cellname6.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cellname6.SetCellValue("Air Volume Imperial unit(cfm)");
            ICell cellname7 = row1.CreateCell(6);//创建表格列
            cellname7.CellStyle = Getcellstyle(workbook, stylexls.默认);
                 cellname7.SetCellValue("Air Volume Metric unit(mm)");
            ICell cellname8 = row1.CreateCell(7);//创建表格列
            cellname8.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cellname8.SetCellValue("Static pressure(Pa)");
            ICell cellname9 = row1.CreateCell(8);//创建表格列
            cellname9.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cellname9.SetCellValue("Sound pressure level(dB(A))");
            ICell cellname10 = row1.CreateCell(9);//创建表格列
            cellname10.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cellname10.SetCellValue("Shape of Imperial unit System(in)");
            ICell cellname11 = row1.CreateCell(10);//创建表格列
            cellname11.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cellname11.SetCellValue("Shape of Metric unit System(mm)");
            ICell cellname12 = row1.CreateCell(11);//创建表格列
            cellname12.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cellname12.SetCellValue("Power(V)");
            ICell cellname13 = row1.CreateCell(12);//创建表格列
            cellname13.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cellname13.SetCellValue("Minimum current(A)");
            ICell cellname14 = row1.CreateCell(13);//创建表格列
            cellname14.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cellname14.SetCellValue("Fusing current(A)");
            ICell cellname15 = row1.CreateCell(14);//创建表格列
            cellname15.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cellname15.SetCellValue("Static pressure(Pa)");
            int ind = 0;
            foreach (KeyValuePair<string, int> kv in indictwei)
            {
                // One query per model, made outside the inner loop. Repeated rows for the same
                // model reuse this DataSet, and only its first row is read.
                DataSet ds = fennoVex.ADO.database.getAccessinordoor(0, kv.Key);
                // Writes kv.Value identical rows, one per unit. A count of 3 gives three
                // consecutive rows, and a count of 0 or less gives none.
                for (int i = 0; i < kv.Value; i++)
                {
                    IRow row2 = sheet.CreateRow(ind + 2);//创建表格行
                    // ind advances right after the row is created, so rows stay contiguous across
                    // models. Counts 2 then 1 fill indexes 2 and 3, then 4.
                    ind++;
                    row2.Height = (short)(20 * 20);//设置行高
                    ICell celltempName = row2.CreateCell(0);                      //内机名
                    celltempName.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    celltempName.SetCellValue(kv.Key);
                    ICell celltempImpericalLCAP = row2.CreateCell(1);                      //制冷量英制
                    celltempImpericalLCAP.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    // Columns 1 to 4 go through ToString, so numeric fields become text and DBNull
                    // becomes an empty string instead of throwing.
                    celltempImpericalLCAP.SetCellValue(ds.Tables[0].Rows[0]["制冷量英制"].ToString());
                    ICell celltempMetric_LCAP = row2.CreateCell(2);                      //制冷量国际制
                    celltempMetric_LCAP.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    celltempMetric_LCAP.SetCellValue(ds.Tables[0].Rows[0]["制冷量国际制"].ToString());
                    ICell celltempImpericalHCAP = row2.CreateCell(3);                      //制热量英制
                    celltempImpericalHCAP.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    celltempImpericalHCAP.SetCellValue(ds.Tables[0].Rows[0]["制热量英制"].ToString());
                    ICell celltempMetricHCAP = row2.CreateCell(4);                      //制热量国际制
                    celltempMetricHCAP.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    celltempMetricHCAP.SetCellValue(ds.Tables[0].Rows[0]["制热量国际制"].ToString());
                    ICell celltempImpericalAirFolw = row2.CreateCell(5);                      //风量英制
                    celltempImpericalAirFolw.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    // Columns 5 to 13 use a direct (string) cast. These fields must be text in the
                    // database, because a number or DBNull throws InvalidCastException.
                    celltempImpericalAirFolw.SetCellValue((string)ds.Tables[0].Rows[0]["风量英制"]);
                    ICell celltempMetricAirFolw = row2.CreateCell(6);                      //风量国际制
                    celltempMetricAirFolw.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    celltempMetricAirFolw.SetCellValue((string)ds.Tables[0].Rows[0]["风量国际制"]);
                    ICell celltempstaticpress = row2.CreateCell(7);                      //静压
                    celltempstaticpress.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    celltempstaticpress.SetCellValue((string)ds.Tables[0].Rows[0]["静压"]);
                    ICell celltempnoiselevel = row2.CreateCell(8);                      //噪音级
                    celltempnoiselevel.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    celltempnoiselevel.SetCellValue((string)ds.Tables[0].Rows[0]["噪音级"]);
                    ICell celltempstailImpericalLenth = row2.CreateCell(9);                      //外形英制
                    celltempstailImpericalLenth.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    celltempstailImpericalLenth.SetCellValue((string)ds.Tables[0].Rows[0]["外形英制"]);
                    ICell celltempstailMetric_Lenth = row2.CreateCell(10);                      //外形国际制
                    celltempstailMetric_Lenth.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    celltempstailMetric_Lenth.SetCellValue((string)ds.Tables[0].Rows[0]["外形国际制"]);
                    ICell celltemppower = row2.CreateCell(11);                      //电源
                    celltemppower.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    celltemppower.SetCellValue((string)ds.Tables[0].Rows[0]["电源"]);
                    ICell celltempmin_circuit_amps = row2.CreateCell(12);                      //最小电流
                    celltempmin_circuit_amps.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    celltempmin_circuit_amps.SetCellValue((string)ds.Tables[0].Rows[0]["最小电流"]);
                    ICell celltempipe_ampere = row2.CreateCell(13);                      //熔断电流
                    celltempipe_ampere.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    celltempipe_ampere.SetCellValue((string)ds.Tables[0].Rows[0]["熔断电流"]);
                    ICell celltempstaticpress1 = row2.CreateCell(14);                      //静压
                    celltempstaticpress1.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    // Column 14 gets fixed text, not a database field.
                    celltempstaticpress1.SetCellValue("Static pressure");
                }
            }
        }
        #endregion
        #region  输出室外机所需要的参数
        //输出室外机所需要的参数
        public static void getoutparam(IWorkbook workbook, ISheet sheetout)
        {
            // As in getinparam, each dictionary value is the number of rows to write for that
            // outdoor model.
            LowTempPipeForm ltpf = mainHome.getPipeline();
            Dictionary<string, int> outdictwei = ltpf.getAllOutdoorModelToTypeDict();/*结合分支器 设置内外机类型modle*/

            //标题
            sheetout.AddMergedRegion(new CellRangeAddress(0, 0, 0, 7));//合并单元格0，0至0，7
            IRow row = sheetout.CreateRow(0);
            sheetout.SetColumnWidth(0, 7680);//7680  表格宽度
            sheetout.SetColumnWidth(5, 7680);//7680  表格宽度
            sheetout.SetColumnWidth(6, 7680);//7680  表格宽度
            row.Height = (short)(20 * 20);
            ICell cell = row.CreateCell(0);
            cell.CellStyle = getcellstylehead(workbook);
                cell.SetCellValue("Outdoor parameters");
            //名字
            IRow row1 = sheetout.CreateRow(1);//创建表格行
            //名字
            ICell cellname0 = row1.CreateCell(0);//创建表格列
            // Here the value is set before the style. The order does not matter, because value and
            // style are separate properties of the cell.
            cellname0.SetCellValue("Outdoor Model");
            cellname0.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell cellname1 = row1.CreateCell(1);//创建表格列
            cellname1.SetCellValue("Nominal Cooling capacitybtu/h)");
            cellname1.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell cellname2 = row1.CreateCell(2);//创建表格列
            cellname2.SetCellValue("Rated Cooling capacity(btu/h)");
            cellname2.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell cellname3 = row1.CreateCell(3);//创建表格列
            cellname3.SetCellValue("Power input of cooling(KW)");
            cellname3.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell cellname4 = row1.CreateCell(4);//创建表格列
            cellname4.SetCellValue("Nominal heating capacity(btu/h)");
            cellname4.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell cellname5 = row1.CreateCell(5);//创建表格列
            cellname5.SetCellValue("Rated heating capacity(btu/h)");
            cellname5.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell cellname6 = row1.CreateCell(6);//创建表格列
            cellname6.SetCellValue("Power input of heating(KW)");
            cellname6.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell cellname7 = row1.CreateCell(7);//创建表格列
            cellname7.SetCellValue("Air mass flow of Imperial unit System(cfm)");
            cellname7.CellStyle = Getcellstyle(workbook, stylexls.默认);

            int ind = 0;
            foreach (KeyValuePair<string, int> kv in outdictwei)
            {
                // Selector 1 with the model name, queried once per model. Only the first row is
                // read.
                DataSet ds = fennoVex.ADO.database.getAccessinordoor(1, kv.Key);
                for (int i = 0; i < kv.Value; i++)
                {
                    IRow row2 = sheetout.CreateRow(ind + 2);//创建表格行
                    ind++;
                    row2.Height = (short)(20 * 20);//设置行高
                    ICell celltempName = row2.CreateCell(0);                      //室外机编号
                    celltempName.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    celltempName.SetCellValue(kv.Key);
                    ICell celltempNominalCooling = row2.CreateCell(1);                      //标称制冷量
                    celltempNominalCooling.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    // All eight outdoor columns go through ToString, so any column type is
                    // accepted and DBNull yields empty text.
                    celltempNominalCooling.SetCellValue(ds.Tables[0].Rows[0]["标称制冷量"].ToString());
                    ICell celltempRatedCooling = row2.CreateCell(2);                      //额定制冷量
                    celltempRatedCooling.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    celltempRatedCooling.SetCellValue(ds.Tables[0].Rows[0]["额定制冷量"].ToString());
                    ICell celltempCoolingPower = row2.CreateCell(3);                      //制冷功率输入
                    celltempCoolingPower.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    celltempCoolingPower.SetCellValue(ds.Tables[0].Rows[0]["制冷功率输入"].ToString());
                    ICell celltempNominalHeating = row2.CreateCell(4);                      //标称制热量
                    celltempNominalHeating.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    celltempNominalHeating.SetCellValue(ds.Tables[0].Rows[0]["标称制热量"].ToString());
                    ICell celltempRatedHeating = row2.CreateCell(5);                      //额定制热量
                    celltempRatedHeating.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    celltempRatedHeating.SetCellValue(ds.Tables[0].Rows[0]["额定制热量"].ToString());
                    ICell celltempHeatingPower = row2.CreateCell(6);                      //制热功率输入
                    celltempHeatingPower.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    celltempHeatingPower.SetCellValue(ds.Tables[0].Rows[0]["制热功率输入"].ToString());
               
                    ICell celltempAirFlowImperial = row2.CreateCell(7);                      //空气流量英制
                    celltempAirFlowImperial.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    celltempAirFlowImperial.SetCellValue(ds.Tables[0].Rows[0]["空气流量英制"].ToString());
                }
            }
        }
        #endregion
        #region  输出气管
        //气管
        public static void getqiguan(IWorkbook workbook, ISheet sheet)
        {
            //标题
            sheet.AddMergedRegion(new CellRangeAddress(0, 0, 0, 1));//合并单元格0，0至0，1
            // Both columns are widened to 30 characters. The merged title covers just these two
            // columns.
            sheet.SetColumnWidth(0, 7680);//7680  表格宽度
            sheet.SetColumnWidth(1, 7680);//7680  表格宽度
            IRow row = sheet.CreateRow(0);
          
            row.Height = (short)(20 * 20);
            ICell cell = row.CreateCell(0);
            row.CreateCell(0).CellStyle.Alignment = HorizontalAlignment.Center;
            IFont font = workbook.CreateFont();
            font.FontHeightInPoints = 20;
            font.FontName = "微软雅黑";
            cell.CellStyle = getcellstylehead(workbook);
                 cell.SetCellValue("Gas pipe parameters");
            //名字
            IRow row1 = sheet.CreateRow(1);//创建表格行
            // The header cells are styled now, but their labels are set below, once the unit
            // system is known.
            ICell cellname1 = row1.CreateCell(0);//创建表格列
            cellname1.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell cellname2 = row1.CreateCell(1);//创建表格列
            cellname2.CellStyle = Getcellstyle(workbook, stylexls.默认);
            int ind = 0;
            LowTempPipeForm ltpf = mainHome.getPipeline();
            // Starts empty. If Init.UNIT matches neither constant, the loop writes nothing and
            // both header cells stay blank.
            Dictionary<string, double> pipedict = new Dictionary<string, double>();

            if (Init.UNIT == Init.UNIT_INTERNATIONVER)
            {
                // getPipeDict() returns nested dictionaries keyed by names such as "gas_mm". A
                // missing key throws KeyNotFoundException. The metric labels are in Chinese and
                // the imperial labels in English.
                pipedict = ltpf.getPipeDict()["gas_mm"];
                cellname1.SetCellValue("管径(mm)");
                 cellname2.SetCellValue("管长(m)");
            }
            else if (Init.UNIT == Init.UNIT_BRITISH)
            {
                pipedict = ltpf.getPipeDict()["gas_inch"];
                cellname1.SetCellValue("Diameter(inch)");
                 cellname2.SetCellValue("Length(feet)");
            }
            // Each entry becomes one row from index 2: the key (diameter text) in column 0 and the
            // length in column 1, in dictionary enumeration order.
            foreach (KeyValuePair<string, double> kv in pipedict)
            {
                IRow row2 = sheet.CreateRow(ind + 2);//创建表格行
                row2.Height = (short)(20 * 20);//设置行高
                ICell celltempName = row2.CreateCell(0);                      //管径
                celltempName.CellStyle = Getcellstyle(workbook, stylexls.默认);
                celltempName.SetCellValue(kv.Key);
                ICell celltempUnit = row2.CreateCell(1);                      //管长
                celltempUnit.CellStyle = Getcellstyle(workbook, stylexls.默认);
                // The length is written as text through double.ToString with the current culture,
                // so 12.5 may appear as "12.5" or "12,5".
                celltempUnit.SetCellValue(kv.Value.ToString());
                ind++;
            }
        }
        #endregion
        #region  输出液管
        //液管
        public static void getyeguan(IWorkbook workbook, ISheet sheet)
        {
            //标题
            sheet.AddMergedRegion(new CellRangeAddress(0, 0, 0, 1));//合并单元格0，0至0，1
            sheet.SetColumnWidth(0, 7680);//7680  表格宽度
            sheet.SetColumnWidth(1, 7680);//7680  表格宽度
            IRow row = sheet.CreateRow(0);
            row.Height = (short)(20 * 20);
            ICell cell = row.CreateCell(0);
            row.CreateCell(0).CellStyle.Alignment = HorizontalAlignment.Center;
            IFont font = workbook.CreateFont();
            font.FontHeightInPoints = 20;
            font.FontName = "微软雅黑";
            cell.CellStyle = getcellstylehead(workbook);
                 cell.SetCellValue("Liquid pipe parameters");
            //名字
            IRow row1 = sheet.CreateRow(1);//创建表格行
            ICell cellname1 = row1.CreateCell(0);//创建表格列
            cellname1.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell cellname2 = row1.CreateCell(1);//创建表格列
            cellname2.CellStyle = Getcellstyle(workbook, stylexls.默认);
            int ind = 0;
            LowTempPipeForm ltpf = mainHome.getPipeline();
            Dictionary<string, double> pipedict = new Dictionary<string, double>();
            if (Init.UNIT == Init.UNIT_INTERNATIONVER)
            {
                // Same layout as the gas sheet, but reading the "liquid_mm" or "liquid_inch" entry
                // instead.
                pipedict = ltpf.getPipeDict()["liquid_mm"];
                cellname1.SetCellValue("管径(mm)");
                 cellname2.SetCellValue("管长(m)");
            }
            else if (Init.UNIT == Init.UNIT_BRITISH)
            {
                pipedict = ltpf.getPipeDict()["liquid_inch"];
                cellname1.SetCellValue("Diameter(inch)");
                  cellname2.SetCellValue("Length(feet)");
            }
            foreach (KeyValuePair<string, double> kv in pipedict)
            {
                IRow row2 = sheet.CreateRow(ind + 2);//创建表格行
                row2.Height = (short)(20 * 20);//设置行高
                ICell celltempName = row2.CreateCell(0);                      //管径
                celltempName.CellStyle = Getcellstyle(workbook, stylexls.默认);
                celltempName.SetCellValue(kv.Key);
                ICell celltempUnit = row2.CreateCell(1);                      //管长
                celltempUnit.CellStyle = Getcellstyle(workbook, stylexls.默认);
                celltempUnit.SetCellValue(kv.Value.ToString());
                ind++;
            }
        }
        #endregion

        #region  管路布置图
        //管路布置图
        public static void getpipepicture(IWorkbook workbook, ISheet sheetpipe, string path1)
        {
            //标题
            sheetpipe.AddMergedRegion(new CellRangeAddress(0, 0, 0, 12));//合并单元格0，0至0，12
            // Row 0 holds the title over columns 0–12. The length table headers are later added to
            // this same row in columns 13–17.
            IRow row = sheetpipe.CreateRow(0);
            row.Height = (short)(20 * 20);
            ICell cell = row.CreateCell(0);
            row.CreateCell(0).CellStyle.Alignment = HorizontalAlignment.Center;
            IFont font = workbook.CreateFont();
            font.FontHeightInPoints = 20;
            font.FontName = "微软雅黑";
            cell.CellStyle = getcellstylehead(workbook);
                  cell.SetCellValue("Pipe arrangement diagram");
            // The number of pictures to try is the number of entries in AddOutdoorUnit.dsoutarray.
            // When that is 0 it falls back to IndoorUnit.System_Count. If both are 0, no pictures
            // are placed.
            int count = AddOutdoorUnit.dsoutarray.Count;//外机多，则使用此
            if (count == 0)
            {
                count = IndoorUnit.System_Count;
            }
            // height is the first row of the next picture, starting below the title. pichegiht is
            // its end row, and 0 means it is not yet set.
            int height = 1;
            int pichegiht = 0;
            for (int i = 0; i < count; i++)
            {
                string picturename = "pipe" + i + ".jpg";

                if (!System.IO.File.Exists(path1 + "\\" + picturename))
                {
                    // The first missing picture ends the loop. With pipe1.jpg absent only
                    // pipe0.jpg is placed; the length-check table further down is still written.
                    break;
                }
                int width1 = 0;
                int height1 = 0;
                using (FileStream fs = new FileStream(path1 + "\\" + picturename, FileMode.Open))
                {
                    // The image is opened only to read its pixel size. The using block closes the
                    // file before ReadAllBytes opens it again.
                    Image iamge = Image.FromStream(fs, true);
                    width1 = iamge.Width;
                    height1 = iamge.Height;
                }
                // The first picture's end row comes from its own height, at one row per 19 pixels.
                // A 570-pixel image ends at row 30.
                if (pichegiht == 0)//图片长度
                { pichegiht = height1 / 19; }
                byte[] bytes = System.IO.File.ReadAllBytes(path1 + "\\" + picturename);

                // AddPicture stores the bytes in the workbook and returns the index that ties the
                // anchor to them. The data is declared as JPEG.
                int pictureIdx = workbook.AddPicture(bytes, PictureType.JPEG);
                HSSFPatriarch patriarch = (HSSFPatriarch)sheetpipe.CreateDrawingPatriarch();
                //anchor主要用于设置图片的属性
                HSSFClientAnchor anchor = new HSSFClientAnchor(0, 0, 1023, 0, 0, height /*行*/, 12, pichegiht /*起始行终点*/);
                //插入图片
                HSSFPicture pict = (HSSFPicture)patriarch.CreatePicture(anchor, pictureIdx);
                // The next start is this start plus this picture's rows plus 2 gap rows. The end
                // row advances by the same amount, so every picture keeps the first one's span.
                // With a 570-pixel first picture: rows 1–30, then 33–62. A 380-pixel second
                // picture then moves the next start to 55.
                height = height + height1 / 19 + 2;
                pichegiht = pichegiht + height1 / 19 + 2;
            }
            LowTempPipeForm ltf = mainHome.getPipeline();
            // Column 13 is widened to 50 characters for the pipe type text. Columns 14–17 keep the
            // default width.
            sheetpipe.SetColumnWidth(13, 12800);//管路参数，注意事项
            //名字
            ICell cellname1 = row.CreateCell(13);//创建表格列
            cellname1.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell cellname2 = row.CreateCell(14);//创建表格列
            cellname2.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell cellname3 = row.CreateCell(15);//创建表格列
            cellname3.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell cellname4 = row.CreateCell(16);//创建表格列
            cellname4.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell cellname5 = row.CreateCell(17);//创建表格列
            cellname5.CellStyle = Getcellstyle(workbook, stylexls.默认);
            cellname1.SetCellValue("Type of pipe");
            cellname2.SetCellValue("Length limitm");
                cellname3.SetCellValue("Length limitfeet");
                cellname4.SetCellValue("Actual lengthm");
                cellname5.SetCellValue("Verification result");
            // Keyed by system index. The loop reads result[i] for i from 0 to Count − 1, so the
            // keys must run from 0 without gaps, or the lookup throws KeyNotFoundException.
            Dictionary<int, List<fennoVex.drawPicture.SystemCheck_Lowtemp.LengthItem>> result = ltf.getLengthInfoOfAllSystems();
            for (int i = 0; i < result.Count; i++)
            {
                List<fennoVex.drawPicture.SystemCheck_Lowtemp.LengthItem> list = result[i];
                for (int j = 0; j < list.Count; j++)
                {
                    fennoVex.drawPicture.SystemCheck_Lowtemp.LengthItem item = list[j];
                    // Each system gets its own 10-row block. System i, item j goes to row i*10 + j
                    // + 1: system 0 uses rows 1–10, system 1 starts at 11, and system 1 item 2
                    // lands on row 13.
                    IRow rowtemp = sheetpipe.CreateRow(i * 10 + j + 1);                     //管长校验行
                    ICell cellname11 = rowtemp.CreateCell(13);//创建表格列
                    cellname11.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    ICell cellname21 = rowtemp.CreateCell(14);//创建表格列
                    cellname21.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    ICell cellname31 = rowtemp.CreateCell(15);//创建表格列
                    cellname31.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    ICell cellname41 = rowtemp.CreateCell(16);//创建表格列
                    cellname41.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    ICell cellname51 = rowtemp.CreateCell(17);//创建表格列
                    cellname51.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    // The SetCellValue overload is chosen by each getter's return type, so numeric
                    // results stay numeric and strings stay text.
                    cellname11.SetCellValue(item.getType());
                    cellname21.SetCellValue(item.getLimit_M());
                    cellname31.SetCellValue(item.getLimit_F());
                    cellname41.SetCellValue(item.getActuralLength());
                    cellname51.SetCellValue(item.getResult());
                }
            }
        }
        #endregion


        #region  电源连接图
        //电源连接图
        public static void getpowerpicture(IWorkbook workbook, ISheet sheetpower, string path1)
        {
            //标题
            sheetpower.AddMergedRegion(new CellRangeAddress(0, 0, 0, 12));//合并单元格0，0至0，12
            // The title has no separate alignment step. The head style already centers it across
            // the merged columns 0–12.
            IRow row = sheetpower.CreateRow(0);
            row.Height = (short)(20 * 20);
            ICell cell = row.CreateCell(0);
            cell.CellStyle = getcellstylehead(workbook);
                 cell.SetCellValue("Power supply  diagram");

            // The same picture count rule as the pipe sheet: outdoor entries first, system count
            // as the fallback.
            int count = AddOutdoorUnit.dsoutarray.Count;//外机多，则使用此
            if (count == 0)
            {
                count = IndoorUnit.System_Count;
            }
            int height = 1;
            int pichegiht = 0;
            for (int i = 0; i < count; i++)
            {
                string picturename = "power" + i + ".jpg";
                if (!System.IO.File.Exists(path1 + "\\" + picturename))
                {
                    // Returning here ends the method, just as a break would, because nothing
                    // follows the loop. Pictures placed before the missing file remain.
                    return;
                }
                int width1 = 0;
                int height1 = 0;
                using (FileStream fs = new FileStream(path1 + "\\" + picturename, FileMode.Open))
                {
                    Image iamge = Image.FromStream(fs, true);
                    width1 = iamge.Width;
                    height1 = iamge.Height;
                }
                if (pichegiht == 0)//图片长度
                { pichegiht = height1 / 19; }
                byte[] bytes = System.IO.File.ReadAllBytes(path1 + "\\" + picturename);

                int pictureIdx = workbook.AddPicture(bytes, PictureType.JPEG);
                HSSFPatriarch patriarch = (HSSFPatriarch)sheetpower.CreateDrawingPatriarch();
                //anchor主要用于设置图片的属性
                HSSFClientAnchor anchor = new HSSFClientAnchor(0, 0, 1023, 0, 0, height /*行*/, 12, pichegiht /*起始行终点*/);
                //插入图片
                HSSFPicture pict = (HSSFPicture)patriarch.CreatePicture(anchor, pictureIdx);
                // Advances both rows by this picture's rows plus a 2-row gap, so every later
                // picture spans as many rows as the first.
                height = height + height1 / 19 + 2;
                pichegiht = pichegiht + height1 / 19 + 2;
            }
        }
        #endregion


        #region  信号M传输图
        //信号M传输图
        public static void gettrpicture(IWorkbook workbook, ISheet sheettr, string path1)
        {
            //标题
            sheettr.AddMergedRegion(new CellRangeAddress(0, 0, 0, 12));//合并单元格0，0至0，12
            IRow row = sheettr.CreateRow(0);
            row.CreateCell(0).CellStyle.FillPattern = FillPattern.Squares;
            row.CreateCell(0).CellStyle.FillForegroundColor = row.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.Yellow.Index;
            row.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.White.Index;
            row.CreateCell(0).CellStyle.FillForegroundColor = HSSFColor.White.Index;
            row.Height = (short)(20 * 20);
            // Takes the 15-point centered title style. The merged region 0–12 matches the width
            // the pictures below occupy.
            ICell cell = row.CreateCell(0);
            cell.CellStyle = getcellstylehead(workbook);
                cell.SetCellValue("Transmition line  diagram");
            // The same count rule as the other diagram sheets, so all three try the same number of
            // pictures.
            int count = AddOutdoorUnit.dsoutarray.Count;//外机多，则使用此
            if (count == 0)
            {
                count = IndoorUnit.System_Count;
            }
            int height = 1;
            int pichegiht = 0;
            for (int i = 0; i < count; i++)
            {
                // Files are looked up as trans0.jpg, trans1.jpg and so on in path1, stopping at
                // the first gap in the numbering.
                string picturename = "trans" + i + ".jpg";

                if (!System.IO.File.Exists(path1 + "\\" + picturename))
                {
                    // A missing file ends the sheet. Pictures already added stay in place.
                    return;
                }
                int width1 = 0;
                int height1 = 0;
                using (FileStream fs = new FileStream(path1 + "\\" + picturename, FileMode.Open))
                {
                    Image iamge = Image.FromStream(fs, true);
                    width1 = iamge.Width;
                    height1 = iamge.Height;
                }
                if (pichegiht == 0)//图片长度
                { pichegiht = height1 / 19; }
                byte[] bytes = System.IO.File.ReadAllBytes(path1 + "\\" + picturename);

                int pictureIdx = workbook.AddPicture(bytes, PictureType.JPEG);
                HSSFPatriarch patriarch = (HSSFPatriarch)sheettr.CreateDrawingPatriarch();
                //anchor主要用于设置图片的属性
                HSSFClientAnchor anchor = new HSSFClientAnchor(0, 0, 1023, 0, 0, height /*行*/, 12, pichegiht /*起始行终点*/);
                //插入图片
                HSSFPicture pict = (HSSFPicture)patriarch.CreatePicture(anchor, pictureIdx);
                // Moves the start and end rows down by this picture's rows plus 2 gap rows, ready
                // for the next file.
                height = height + height1 / 19 + 2;
                pichegiht = pichegiht + height1 / 19 + 2;
            }
        }
        #endregion
    }
}
