/*
 * Builds a multi-sheet .xls report of indoor units, outdoor units, branch pipes, gas and liquid
 * pipes, diagrams and a cost table, and saves it into a given folder. getexcel refreshes the unit
 * counts and creates ten sheets in a fixed order. It hands each sheet to one builder method and
 * writes the workbook only after every builder has returned. The builders read static data held by
 * other classes: unit counts in VRFinoroutcount, per-unit DataSets in VRF.dsarray and
 * VRFAddOutdoorUnit.dsoutarray, and pipe data from the PhotovoltaicPipeForm that VRF.getPipeline
 * returns. Picture sheets embed JPEG files read from the same folder, and table cells get a newly
 * built style from Getcellstyle on each write.
 */
using System;
using System.IO;
using NPOI;
using NPOI.HSSF;
using NPOI.SS;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using System.Collections.Generic;
using fennoVex.drawPicture;
using static fennoVex.drawPicture.SystemCheck_Lowtemp;
using NPOI.SS.Formula.Functions;
using NPOI.HSSF.Util;

namespace fennoVex
{
    /// <summary>
    /// Holds only static methods and keeps no state of its own, so everything a report contains
    /// comes from the arguments and from static members of the other classes it reads.
    /// </summary>
    internal class VRFoperateEXcelmethod
    {
        /// <summary>
        /// Selects the font and number format that Getcellstyle applies on top of its shared border
        /// and alignment settings. Every call in this file passes 默认; the other members choose the
        /// date, fixed-decimal, currency, percent, 中文大写, scientific or url variants.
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
        /// path1 is both the folder the report is saved to and the folder the picture sheets load
        /// their JPEG files from. Nothing reaches the disk until all ten sheets are built, so an
        /// exception in any builder means no report file is produced at all.
        /// </summary>
        public static void getexcel(String path1)
        {
            // Runs before any builder. getlist and getbudget then iterate VRFinoroutcount.incount
            // and outcount, so their rows depend on the state this call leaves behind.
            VRFinoroutcount.VRFgetincount();
            // The name is NewReport followed by the year, month, day, hour and minute, none of
            // them zero-padded, so the digit run varies in length. For example, month 1 with day
            // 12 gives the digits 112, and so does month 11 with day 2. Two exports in the same
            // minute get the same name.
            Object excelpath = path1 + "\\NewReport" + DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString()
                        + DateTime.Now.Day.ToString() + DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString()
                        + ".xls";
            // HSSFWorkbook writes the binary .xls format that matches the extension, which limits
            // a sheet to 65,536 rows and 256 columns. The HSSF casts in the picture builders rely
            // on this workbook type.
            IWorkbook workbook = new HSSFWorkbook();
            // Tabs appear in creation order, so this sequence fixes the tab order of the saved
            // file.
            ISheet sheetlist = workbook.CreateSheet("材料清单");
            ISheet sheetinparam = workbook.CreateSheet("内机参数");
            ISheet sheetoutparam = workbook.CreateSheet("外机参数");

            ISheet sheetqiguan = workbook.CreateSheet("气管参数");
            ISheet sheetyeguan = workbook.CreateSheet("液管参数");
            ISheet sheetpipe = workbook.CreateSheet("布管图");
            ISheet sheetpower = workbook.CreateSheet("电源图");
            ISheet sheettr = workbook.CreateSheet("传输线图");
            ISheet sheetphy = workbook.CreateSheet("光伏板阵列");
            ISheet sheetbudget = workbook.CreateSheet("成本预算");

            IRow rows = sheetlist.CreateRow(0);
            rows.CreateCell(0).CellStyle.FillPattern = FillPattern.Squares;
            rows.CreateCell(0).CellStyle.FillForegroundColor =
            rows.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.Yellow.Index;
            rows.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.White.Index;
            rows.CreateCell(0).CellStyle.FillForegroundColor = HSSFColor.White.Index;
            // Each builder fills only the sheet it is given. The workbook itself is shared, and it
            // gains a style per table cell and an entry per embedded picture as the builders run.
            getlist(workbook, sheetlist);//材料清单
            getinparam(workbook, sheetinparam);
            getoutparam(workbook, sheetoutparam);
            getqiguan(workbook, sheetqiguan);
            getyeguan(workbook, sheetyeguan);
            // The four picture builders look in path1 for pipe{i}, power{i} and trans{i} JPEG
            // files and for vrfBoard.jpg, that is, in the folder where the report will be saved.
            getpipepicture(workbook, sheetpipe, path1);
            getpowerpicture(workbook, sheetpower, path1);
            gettrpicture(workbook, sheettr, path1);
            getphypicture(workbook, sheetphy, path1);
            getbudget(workbook, sheetbudget);

            // File.Create creates the target or truncates it, so an earlier report with the same
            // name is replaced. The using block closes the stream after Write, even if Write
            // throws.
            using (FileStream stream = File.Create((String)excelpath))
            {
                workbook.Write(stream);
            }


        }
        /// <summary>
        /// 材料清单
        /// </summary>
        /// <param name="workbook"></param>
        /// <param name="sheet"></param>
        public static void getlist(IWorkbook workbook, ISheet sheet)
        {
            // Merges A1:C1 so the title spans the three table columns; the centred title style
            // then centres it across the merged area.
            sheet.AddMergedRegion(new CellRangeAddress(0, 0, 0, 2));
            // Widths are in 1/256 of a character, so 256 * 30 is about 30 characters. Column B
            // holds only quantities and keeps the default width.
            sheet.SetColumnWidth(0, 256 * 30);
            sheet.SetColumnWidth(2, 256 * 30);
            IRow row1 = sheet.CreateRow(0);
            // Height is in twips (1/20 point), so 20 * 20 gives a 20-point row, which leaves room
            // for the 15-point title font from getcellstylehead.
            row1.Height = 20 * 20;
            ICell cell1 = row1.CreateCell(0);
            row1.CreateCell(0).CellStyle.Alignment = HorizontalAlignment.Center;
            IFont headFont = workbook.CreateFont();
            headFont.FontHeightInPoints = 20;
            headFont.FontName = "微软雅黑";
            cell1.CellStyle = getcellstylehead(workbook);

            cell1.SetCellValue("材料清单");
            IRow firstRow = sheet.CreateRow(1);
            ICell firstrowcell1 = firstRow.CreateCell(0);
            firstrowcell1.CellStyle = Getcellstyle(workbook, stylexls.默认);
            firstrowcell1.SetCellValue("型号");
            ICell firstrowcell2 = firstRow.CreateCell(1);
            firstrowcell2.CellStyle = Getcellstyle(workbook, stylexls.默认);
            firstrowcell2.SetCellValue("数量");
            ICell firstrowcell3 = firstRow.CreateCell(2);
            firstrowcell3.CellStyle = Getcellstyle(workbook, stylexls.默认);
            firstrowcell3.SetCellValue("模式");
            // count is the running data-row offset shared by the three loops below, so indoor
            // models, outdoor models and branch pipes follow each other with no gaps. With 2
            // indoor models, 1 outdoor model and 3 branch-pipe entries, they fill 0-based rows
            // 2-3, 4 and 5-7.
            int count = 0;

            // One row per indoor model key with its count; the dictionary's enumeration order
            // decides the row order.
            foreach (KeyValuePair<string, int> pair in VRFinoroutcount.incount)
            {
                IRow inrow = sheet.CreateRow(count + 2);
                inrow.Height = 20 * 20;
                ICell cell1e = inrow.CreateCell(0);
                cell1e.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell1e.SetCellValue(pair.Key);
                ICell cell1v = inrow.CreateCell(1);
                cell1v.CellStyle = Getcellstyle(workbook, stylexls.默认);
                // The quantity is written as text here, unlike in getbudget, which writes the same
                // counts as numeric cells so its formulas can use them.
                cell1v.SetCellValue(pair.Value.ToString());
                ICell cell13 = inrow.CreateCell(2);
                cell13.CellStyle = Getcellstyle(workbook, stylexls.默认);
                // The mode comes from a database lookup keyed by model name. Rows[0] throws if the
                // query returns no row, and the cast throws if the column holds DBNull or a
                // non-string. Either case aborts the whole export.
                cell13.SetCellValue((String)VRFIndoorUnit.db.getAccess(3, pair.Key).Tables[0].Rows[0]["内机类型"]);
                count++;
            }


            // Supplies the branch-pipe counts. The same call is repeated in getqiguan, getyeguan,
            // getpipepicture and getbudget.
            PhotovoltaicPipeForm vrf = VRF.getPipeline();

            Dictionary<string, int> branchpipe = vrf.getBranchPipeListcount();
            foreach (KeyValuePair<string, int> pair in VRFinoroutcount.outcount)
            {
                IRow outrow = sheet.CreateRow(count + 2);
                outrow.Height = 20 * 20;
                ICell cell2e = outrow.CreateCell(0);
                cell2e.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell2e.SetCellValue(pair.Key);
                ICell cell2v = outrow.CreateCell(1);
                cell2v.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell2v.SetCellValue(pair.Value.ToString());
                ICell cell23 = outrow.CreateCell(2);
                cell23.CellStyle = Getcellstyle(workbook, stylexls.默认);
                // Outdoor models use lookup 4 and the 外机类型 column, and they fail in the same ways
                // as the indoor lookup.
                cell23.SetCellValue((String)VRFIndoorUnit.db.getAccess(4, pair.Key).Tables[0].Rows[0]["外机类型"]);
                count++;
            }
            // Branch-pipe entries have no database lookup, so their third column holds the fixed
            // label 分歧管.
            foreach (KeyValuePair<string, int> pair in branchpipe)
            {
                IRow outrow = sheet.CreateRow(count + 2);
                outrow.Height = 20 * 20;
                ICell cell2e = outrow.CreateCell(0);
                cell2e.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell2e.SetCellValue(pair.Key.ToString());
                ICell cell2v = outrow.CreateCell(1);
                cell2v.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell2v.SetCellValue(pair.Value.ToString());
                ICell cell23 = outrow.CreateCell(2);
                cell23.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell23.SetCellValue("分歧管");
                count++;
            }

        }
        /// <summary>
        /// Writes one row per DataSet in VRF.dsarray, taking only the first row of its first table.
        /// The layout is a title in row 0, a 15-column header in row 1 and data from row 2.
        /// </summary>
        public static void getinparam(IWorkbook workbook, ISheet sheet)
        {
            // The title is merged across columns 0-14, the same span as the fifteen header cells.
            sheet.AddMergedRegion(new CellRangeAddress(0, 0, 0, 14));
            IRow row1 = sheet.CreateRow(0);
            sheet.SetColumnWidth(0, 256 * 30);
            sheet.SetColumnWidth(5, 256 * 30);
            sheet.SetColumnWidth(6, 256 * 30);
            sheet.SetColumnWidth(8, 256 * 30);
            // Column 9 gets 50 characters, wider than the other widened columns; the unlisted
            // columns keep the default width.
            sheet.SetColumnWidth(9, 256 * 50);
            sheet.SetColumnWidth(10, 256 * 30);

            row1.Height = 20 * 20;
            ICell cell1 = row1.CreateCell(0);
            row1.CreateCell(0).CellStyle.Alignment = HorizontalAlignment.Center;
            IFont headFont = workbook.CreateFont();
            headFont.FontHeightInPoints = 20;
            headFont.FontName = "微软雅黑";
            cell1.CellStyle = getcellstylehead(workbook);

            cell1.SetCellValue("内机参数");
            IRow firstRow = sheet.CreateRow(1);
            ICell indexcell0 = firstRow.CreateCell(0);
            indexcell0.CellStyle = Getcellstyle(workbook, stylexls.默认);
            indexcell0.SetCellValue("内机型号");
            ICell indexcell1 = firstRow.CreateCell(1);
            indexcell1.CellStyle = Getcellstyle(workbook, stylexls.默认);
            indexcell1.SetCellValue("制冷量英制(btu/h)");
            ICell indexcell2 = firstRow.CreateCell(2);
            indexcell2.CellStyle = Getcellstyle(workbook, stylexls.默认);
            indexcell2.SetCellValue("制冷量国际制(KW)");
            ICell indexcell3 = firstRow.CreateCell(3);
            indexcell3.CellStyle = Getcellstyle(workbook, stylexls.默认);
            indexcell3.SetCellValue("制热量英制(btu/h)");
            ICell indexcell4 = firstRow.CreateCell(4);
            indexcell4.CellStyle = Getcellstyle(workbook, stylexls.默认);
            indexcell4.SetCellValue("制热量国际制(KW)");
            ICell indexcell5 = firstRow.CreateCell(5);
            indexcell5.CellStyle = Getcellstyle(workbook, stylexls.默认);
            indexcell5.SetCellValue("风量英制(cfm)");
            ICell indexcell6 = firstRow.CreateCell(6);
            indexcell6.CellStyle = Getcellstyle(workbook, stylexls.默认);
            indexcell6.SetCellValue("风量国际制(mm)");
            ICell indexcell7 = firstRow.CreateCell(7);
            indexcell7.CellStyle = Getcellstyle(workbook, stylexls.默认);
            indexcell7.SetCellValue("静压(Pa)");
            ICell indexcell8 = firstRow.CreateCell(8);
            indexcell8.CellStyle = Getcellstyle(workbook, stylexls.默认);
            indexcell8.SetCellValue("噪音级(Pa)");
            ICell indexcell9 = firstRow.CreateCell(9);
            indexcell9.CellStyle = Getcellstyle(workbook, stylexls.默认);
            indexcell9.SetCellValue("外形英制(in)");
            ICell indexcell10 = firstRow.CreateCell(10);
            indexcell10.CellStyle = Getcellstyle(workbook, stylexls.默认);
            indexcell10.SetCellValue("外形国际制(mm)");
            ICell indexcell11 = firstRow.CreateCell(11);
            indexcell11.CellStyle = Getcellstyle(workbook, stylexls.默认);
            indexcell11.SetCellValue("电源(V)");
            ICell indexcell12 = firstRow.CreateCell(12);
            indexcell12.CellStyle = Getcellstyle(workbook, stylexls.默认);
            indexcell12.SetCellValue("最小电流(A)");
            ICell indexcell13 = firstRow.CreateCell(13);
            indexcell13.CellStyle = Getcellstyle(workbook, stylexls.默认);
            indexcell13.SetCellValue("熔断电流(A)");
            ICell indexcell14 = firstRow.CreateCell(14);
            indexcell14.CellStyle = Getcellstyle(workbook, stylexls.默认);
            indexcell14.SetCellValue("静压(Pa)");

            // Row i + 2 puts DataSet i directly under the header; an empty dsarray leaves only the
            // title and the header.
            for (int i = 0; i < VRF.dsarray.Count; i++)
            {
                IRow row = sheet.CreateRow(i + 2);
                row.Height = 20 * 20;
                ICell cell1e = row.CreateCell(0);
                cell1e.CellStyle = Getcellstyle(workbook, stylexls.默认);
                // Values read with a (String) cast must be stored as strings, and any other value,
                // DBNull included, throws. The capacity columns use ToString instead, which
                // accepts numeric columns and turns DBNull into an empty string.
                cell1e.SetCellValue((String)VRF.dsarray[i].Tables[0].Rows[0]["内机型号"]);
                ICell cell1v = row.CreateCell(1);
                cell1v.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell1v.SetCellValue(VRF.dsarray[i].Tables[0].Rows[0]["制冷量英制"].ToString());
                ICell cell13 = row.CreateCell(2);
                cell13.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell13.SetCellValue(VRF.dsarray[i].Tables[0].Rows[0]["制冷量国际制"].ToString());

                ICell cell1z1 = row.CreateCell(3);
                cell1z1.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell1z1.SetCellValue(VRF.dsarray[i].Tables[0].Rows[0]["制热量英制"].ToString());
                ICell cell1z2 = row.CreateCell(4);
                cell1z2.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell1z2.SetCellValue(VRF.dsarray[i].Tables[0].Rows[0]["制热量国际制"].ToString());
                ICell cell21 = row.CreateCell(5);
                cell21.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell21.SetCellValue((String)VRF.dsarray[i].Tables[0].Rows[0]["风量英制"]);
                ICell cell22 = row.CreateCell(6);
                cell22.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell22.SetCellValue((String)VRF.dsarray[i].Tables[0].Rows[0]["风量国际制"]);
                ICell cell23 = row.CreateCell(7);
                cell23.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell23.SetCellValue((String)VRF.dsarray[i].Tables[0].Rows[0]["静压"]);

                ICell cell31 = row.CreateCell(8);
                cell31.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell31.SetCellValue((String)VRF.dsarray[i].Tables[0].Rows[0]["噪音级"]);
                ICell cell32 = row.CreateCell(9);
                cell32.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell32.SetCellValue((String)VRF.dsarray[i].Tables[0].Rows[0]["外形英制"]);
                ICell cell33 = row.CreateCell(10);
                cell33.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell33.SetCellValue((String)VRF.dsarray[i].Tables[0].Rows[0]["外形国际制"]);
                ICell cell41 = row.CreateCell(11);
                cell41.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell41.SetCellValue((String)VRF.dsarray[i].Tables[0].Rows[0]["电源"]);
                ICell cell42 = row.CreateCell(12);
                cell42.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell42.SetCellValue((String)VRF.dsarray[i].Tables[0].Rows[0]["最小电流"]);
                ICell cell43 = row.CreateCell(13);
                cell43.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell43.SetCellValue((String)VRF.dsarray[i].Tables[0].Rows[0]["熔断电流"]);
                ICell cell5 = row.CreateCell(14);
                cell5.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell5.SetCellValue("静压");
            }

        }
        /// <summary>
        /// Uses the same layout as getinparam but for outdoor units, sourced from
        /// VRFAddOutdoorUnit.dsoutarray: a title in row 0, eight header cells in row 1 and one data
        /// row per DataSet from row 2.
        /// </summary>
        public static void getoutparam(IWorkbook workbook, ISheet sheetout)
        {
            sheetout.AddMergedRegion(new CellRangeAddress(0, 0, 0, 8));
            IRow row1 = sheetout.CreateRow(0);
            sheetout.SetColumnWidth(0, 256 * 30);
            sheetout.SetColumnWidth(5, 256 * 30);
            sheetout.SetColumnWidth(6, 256 * 30);
            row1.Height = 20 * 20;
            ICell cell1 = row1.CreateCell(0);
            cell1.CellStyle = getcellstylehead(workbook);
            cell1.SetCellValue("外机参数");

            IRow firstRow = sheetout.CreateRow(1);
            ICell indexcell0 = firstRow.CreateCell(0);
            // Here each header value is set before its style. The order does not matter, because
            // the style is a separate property of the cell.
            indexcell0.SetCellValue("外机型号");
            indexcell0.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell indexcell1 = firstRow.CreateCell(1);
            indexcell1.SetCellValue("标称制冷量(btu/h)");
            indexcell1.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell indexcell2 = firstRow.CreateCell(2);
            indexcell2.SetCellValue("额定制冷量(btu/h)");
            indexcell2.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell indexcell3 = firstRow.CreateCell(3);
            indexcell3.SetCellValue("制冷功率输入(KW)");
            indexcell3.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell indexcell4 = firstRow.CreateCell(4);
            indexcell4.SetCellValue("标称制热量(btu/h)");
            indexcell4.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell indexcell5 = firstRow.CreateCell(5);
            indexcell5.SetCellValue("额定制热量(btu/h)");
            indexcell5.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell indexcell6 = firstRow.CreateCell(6);
            indexcell6.SetCellValue("制热功率输入(KW)");
            indexcell6.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell indexcell7 = firstRow.CreateCell(7);
            indexcell7.SetCellValue("空气流量英制(cfm)");
            indexcell7.CellStyle = Getcellstyle(workbook, stylexls.默认);

            // The picture builders use the count of this same list to decide how many images to
            // look for.
            for (int i = 0; i < VRFAddOutdoorUnit.dsoutarray.Count; i++)
            {
                IRow row = sheetout.CreateRow(i + 2);
                row.Height = 20 * 20;
                ICell cell1e = row.CreateCell(0);
                cell1e.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell1e.SetCellValue((String)VRFAddOutdoorUnit.dsoutarray[i].Tables[0].Rows[0]["外机型号"]);
                ICell cell1v = row.CreateCell(1);
                cell1v.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell1v.SetCellValue((String)VRFAddOutdoorUnit.dsoutarray[i].Tables[0].Rows[0]["标称制冷量"]);
                ICell cell13 = row.CreateCell(2);
                cell13.CellStyle = Getcellstyle(workbook, stylexls.默认);
                // 额定制冷量, 额定制热量 and 空气流量英制 go through ToString, so they may be stored as numbers.
                // The other columns must hold strings to pass their casts.
                cell13.SetCellValue(VRFAddOutdoorUnit.dsoutarray[i].Tables[0].Rows[0]["额定制冷量"].ToString());

                ICell cell2z1 = row.CreateCell(3);
                cell2z1.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell2z1.SetCellValue((String)VRFAddOutdoorUnit.dsoutarray[i].Tables[0].Rows[0]["制冷功率输入"]);
                ICell cell2z2 = row.CreateCell(4);
                cell2z2.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell2z2.SetCellValue((String)VRFAddOutdoorUnit.dsoutarray[i].Tables[0].Rows[0]["标称制热量"]);
                ICell cell31 = row.CreateCell(5);
                cell31.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell31.SetCellValue(VRFAddOutdoorUnit.dsoutarray[i].Tables[0].Rows[0]["额定制热量"].ToString());
                ICell cell32 = row.CreateCell(6);
                cell32.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell32.SetCellValue((String)VRFAddOutdoorUnit.dsoutarray[i].Tables[0].Rows[0]["制热功率输入"]);
                ICell cell41 = row.CreateCell(7);
                cell41.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell41.SetCellValue(VRFAddOutdoorUnit.dsoutarray[i].Tables[0].Rows[0]["空气流量英制"].ToString());
            }
        }
        /// <summary>
        /// Lists the entries under the "gas" key of the pipeline's pipe dictionary, one row per
        /// diameter starting at row 2, with the diameter in column A and the length in column B.
        /// </summary>
        public static void getqiguan(IWorkbook workbook, ISheet sheet)
        {
            sheet.AddMergedRegion(new CellRangeAddress(0, 0, 0, 1));
            sheet.SetColumnWidth(0, 256 * 30);
            sheet.SetColumnWidth(1, 256 * 30);
            IRow row1 = sheet.CreateRow(0);
            row1.Height = 20 * 20;
            ICell cell1 = row1.CreateCell(0);
            row1.CreateCell(0).CellStyle.Alignment = HorizontalAlignment.Center;
            IFont headFont = workbook.CreateFont();
            headFont.FontHeightInPoints = 20;
            headFont.FontName = "微软雅黑";
            cell1.CellStyle = getcellstylehead(workbook);
            cell1.SetCellValue("气管参数");
            IRow firstRow = sheet.CreateRow(1);
            ICell firstrowcell1 = firstRow.CreateCell(0);
            firstrowcell1.CellStyle = Getcellstyle(workbook, stylexls.默认);
            firstrowcell1.SetCellValue("管径(MM)");
            ICell firstrowcell2 = firstRow.CreateCell(1);
            firstrowcell2.CellStyle = Getcellstyle(workbook, stylexls.默认);
            firstrowcell2.SetCellValue("管长(M)");

            int count = 0;
            PhotovoltaicPipeForm pipeline = VRF.getPipeline();
            // getPipeDict maps a group key to a dictionary of diameter to length. The indexer
            // throws KeyNotFoundException if "gas" is absent, which aborts the export.
            Dictionary<string, Dictionary<string, double>> temppipe = pipeline.getPipeDict();
            foreach (KeyValuePair<string, double> pair in temppipe["gas"])
            {
                IRow inrow = sheet.CreateRow(count + 2);
                inrow.Height = 20 * 20;
                ICell cell1e = inrow.CreateCell(0);
                cell1e.CellStyle = Getcellstyle(workbook,stylexls.默认);
                cell1e.SetCellValue(pair.Key);
                ICell cell1v = inrow.CreateCell(1);
                cell1v.CellStyle = Getcellstyle(workbook, stylexls.默认);
                // The length is written as text through ToString. It therefore follows the current
                // culture's decimal separator, and Excel treats it as a string, not a number.
                cell1v.SetCellValue(pair.Value.ToString());
                count++;
            }

        }
        /// <summary>
        /// Works like getqiguan but reads the "liquid" entry of the same dictionary; only that key
        /// and the title text differ between the two methods.
        /// </summary>
        public static void getyeguan(IWorkbook workbook, ISheet sheet)
        {
            sheet.AddMergedRegion(new CellRangeAddress(0, 0, 0, 1));
            sheet.SetColumnWidth(0, 256 * 30);
            sheet.SetColumnWidth(1, 256 * 30);
            IRow row1 = sheet.CreateRow(0);
            row1.Height = 20 * 20;
            ICell cell1 = row1.CreateCell(0);
            row1.CreateCell(0).CellStyle.Alignment = HorizontalAlignment.Center;
            IFont headFont = workbook.CreateFont();
            headFont.FontHeightInPoints = 20;
            headFont.FontName = "微软雅黑";
            cell1.CellStyle = getcellstylehead(workbook);

            cell1.SetCellValue("液管参数");
            IRow firstRow = sheet.CreateRow(1);
            ICell firstrowcell1 = firstRow.CreateCell(0);
            firstrowcell1.CellStyle = Getcellstyle(workbook, stylexls.默认);
            firstrowcell1.SetCellValue("管径(MM)");
            ICell firstrowcell2 = firstRow.CreateCell(1);
            firstrowcell2.CellStyle = Getcellstyle(workbook, stylexls.默认);
            firstrowcell2.SetCellValue("管长(M)");

            int count = 0;
            PhotovoltaicPipeForm pipeline = VRF.getPipeline();
            Dictionary<string, Dictionary<string, double>> temppipe = pipeline.getPipeDict();
            // A missing "liquid" key throws KeyNotFoundException here.
            foreach (KeyValuePair<string, double> pair in temppipe["liquid"])
            {
                IRow inrow = sheet.CreateRow(count + 2);
                inrow.Height = 20 * 20;
                ICell cell1e = inrow.CreateCell(0);
                cell1e.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell1e.SetCellValue(pair.Key);
                ICell cell1v = inrow.CreateCell(1);
                cell1v.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell1v.SetCellValue(pair.Value.ToString());
                count++;
            }

        }
        /// <summary>
        /// Stacks one piping image per outdoor unit in columns A-M. It also places a per-system
        /// pipe-length table in columns N-R of the same sheet, and both start at the top.
        /// </summary>
        public static void getpipepicture(IWorkbook workbook, ISheet sheetpipe, String path1)
        {
            sheetpipe.AddMergedRegion(new CellRangeAddress(0, 0, 0, 12));
            IRow row1 = sheetpipe.CreateRow(0);
            row1.Height = 20 * 20;
            ICell cell1 = row1.CreateCell(0);
            row1.CreateCell(0).CellStyle.Alignment = HorizontalAlignment.Center;
            IFont headFont = workbook.CreateFont();
            headFont.FontHeightInPoints = 20;
            headFont.FontName = "微软雅黑";
            cell1.CellStyle = getcellstylehead(workbook);
            cell1.SetCellValue("布管图");
            // Image slot i runs from the top of row 1 + 28i to the top of row 26 + 28i. For
            // example, slot 2 spans rows 57 to 82, so consecutive images are separated by three
            // empty rows.
            int count = VRFAddOutdoorUnit.dsoutarray.Count;
            int startpos = 1;
            int pos = 26;
            for (int i = 0; i < count; i++)
            {
                string picturename = "pipe" + i + ".jpg";
                // Images are numbered from 0, one per outdoor unit, in path1. The first missing
                // file ends the loop, so later images are not written; the length table below
                // still is.
                if (!File.Exists(path1 + "\\" + picturename))
                {
                    break;
                }
                byte[] bytes = System.IO.File.ReadAllBytes(path1 + "\\" + picturename);
                // AddPicture stores the bytes in the workbook and returns the index that the
                // picture created below refers to. The type argument declares the bytes to be
                // JPEG.
                int pictureIdx = workbook.AddPicture(bytes, PictureType.JPEG);
                // In HSSF anchors, dx runs from 0 to 1023 across a column, so the anchor below
                // with dx2 = 1023 extends each image to the right edge of column 12.
                HSSFPatriarch patriarch = (HSSFPatriarch)sheetpipe.CreateDrawingPatriarch();
                // 插图片的位置  HSSFClientAnchor（dx1,dy1,dx2,dy2,col1,row1,col2,row2)
                /*Anchor是锚定图片位置的功能，根据数据分为:
                 * HSSFAnchor 操作2003版
                 * XSSFAnchor 操作2007及以上
                 *Anchor可以简单理解为几个点:
                 *第一个Col1: x起始坐标
                *第一个Row1: y起始坐标
                *第二个Col2: x结束坐标
                *第二个Row2: y结束坐标
                *单位判断:
                 * HSSFAnchor是用列(宽度)、像素、英寸来绘制
                * XSSFAnchor是用Emus、列(宽度)、像素、英寸来绘制
                * Emus英文单词意为子弹，在此了解为像素即可
                *每一种绘制有不同的方法
                * HSSFAnchor和XSSFAnchoir是Abstract类
                *其他还有Anchor抽象类（import org.apache.poi.ss.usermodel.ClientAnchor，HSSFClientAnchor实现了ClientAnchor）
                 */
                HSSFClientAnchor anchor = new HSSFClientAnchor(0, 0, 1023, 0, (short)0, startpos, (short)12, pos);

                // 插入图片
                HSSFPicture pict = (HSSFPicture)patriarch.CreatePicture(anchor, pictureIdx);
                // Both ends move by 28 rows, so every image keeps the same height.
                startpos = startpos + 28;
                pos = pos + 28;
            }
            // Used only for the length table that follows the images.
            PhotovoltaicPipeForm vrf = VRF.getPipeline();

            // Column 13 (N) is widened for the type names. The table header goes into row 0, next
            // to the merged title that ends at column 12.
            sheetpipe.SetColumnWidth(13, 256 * 50);
            ICell cell213 = row1.CreateCell(13);
            cell213.CellStyle = Getcellstyle(workbook,stylexls.默认);
            ICell cell214 = row1.CreateCell(14);
            cell214.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell cell215 = row1.CreateCell(15);
            cell215.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell cell216 = row1.CreateCell(16);
            cell216.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell cell217 = row1.CreateCell(17);
            cell217.CellStyle = Getcellstyle(workbook, stylexls.默认);
            cell213.SetCellValue("管道类型");
            cell214.SetCellValue("长度限制m");
            cell215.SetCellValue("长度限制feet");
            cell216.SetCellValue("实际长度m");
            cell217.SetCellValue("校验结果");
            // Keys are read as consecutive system numbers from 0 to Count - 1; a gap in the keys
            // throws KeyNotFoundException at countresult[j].
            Dictionary<int, List<LengthItem>> countresult = vrf.getLengthInfoOfAllSystems();
            for (int j = 0; j < countresult.Count; j++)
            {
                List<LengthItem> temp = countresult[j];
                for (int i = 0; i < temp.Count; i++)
                {
                    // Each system gets a ten-row block, and item i of system j goes to row j * 10
                    // + i + 1. For example, system 1, item 3 lands on row 14. Blocks hold up to
                    // ten items without overlapping.
                    IRow row = sheetpipe.CreateRow(j * 10 + i + 1);
                    ICell celltype = row.CreateCell(13);
                    celltype.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    ICell cell2 = row.CreateCell(14);
                    cell2.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    ICell cell3 = row.CreateCell(15);
                    cell3.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    ICell cell4 = row.CreateCell(16);
                    cell4.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    ICell cell5 = row.CreateCell(17);
                    cell5.CellStyle = Getcellstyle(workbook, stylexls.默认);
                    // The five values of each LengthItem fill columns N to R in the order of the
                    // header written above.
                    celltype.SetCellValue(temp[i].getType());
                    cell2.SetCellValue(temp[i].getLimit_M());
                    cell3.SetCellValue(temp[i].getLimit_F());
                    cell4.SetCellValue(temp[i].getActuralLength());
                    cell5.SetCellValue(temp[i].getResult());
                }
            }

        }
        /// <summary>
        /// Uses the same 28-row slots and A-M span as the piping images, but for power{i}.jpg, and
        /// it has no length table.
        /// </summary>
        public static void getpowerpicture(IWorkbook workbook, ISheet sheetpower, String path1)
        {
            sheetpower.AddMergedRegion(new CellRangeAddress(0, 0, 0, 12));
            IRow row1 = sheetpower.CreateRow(0);
            row1.Height = 20 * 20;
            ICell cell1 = row1.CreateCell(0);
            cell1.CellStyle = getcellstylehead(workbook);
            cell1.SetCellValue("电源图");
            int count = VRFAddOutdoorUnit.dsoutarray.Count;
            int startpos = 1;
            int pos = 26;
            for (int i = 0; i < count; i++)
            {
                string picturename = "power" + i + ".jpg";
                if (!File.Exists(path1 + "\\" + picturename))
                {
                    // Returning here acts like breaking out of the loop, since nothing follows it.
                    // Later indices are never checked, so a missing power0.jpg leaves the sheet
                    // with only its title even if power1.jpg exists.
                    return;
                }
                byte[] bytes = System.IO.File.ReadAllBytes(path1 + "\\" + picturename);
                int pictureIdx = workbook.AddPicture(bytes, PictureType.JPEG);
                HSSFPatriarch patriarch = (HSSFPatriarch)sheetpower.CreateDrawingPatriarch();

                HSSFClientAnchor anchor = new HSSFClientAnchor(0, 0, 1023, 0, (short)0, startpos, (short)12, pos);

                // 插入图片
                HSSFPicture pict = (HSSFPicture)patriarch.CreatePicture(anchor, pictureIdx);
                startpos = startpos + 28;
                pos = pos + 28;

            }

        }
        /// <summary>
        /// Embeds trans{i}.jpg images in the same 28-row slots, stopping at the first missing
        /// index.
        /// </summary>
        public static void gettrpicture(IWorkbook workbook, ISheet sheettr, String path1)
        {
            sheettr.AddMergedRegion(new CellRangeAddress(0, 0, 0, 12));
            IRow row1 = sheettr.CreateRow(0);
            row1.CreateCell(0).CellStyle.FillPattern = FillPattern.Squares;
            row1.CreateCell(0).CellStyle.FillForegroundColor =
            row1.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.Yellow.Index;
            row1.CreateCell(0).CellStyle.FillBackgroundColor = HSSFColor.White.Index;
            row1.CreateCell(0).CellStyle.FillForegroundColor = HSSFColor.White.Index;
            row1.Height = 20 * 20;
            ICell cell1 = row1.CreateCell(0);
            cell1.CellStyle = getcellstylehead(workbook);
            cell1.SetCellValue("传输线图");
            int count = VRFAddOutdoorUnit.dsoutarray.Count;
            int startpos = 1;
            int pos = 26;
            for (int i = 0; i < count; i++)
            {
                string picturename = "trans" + i + ".jpg";
                if (!File.Exists(path1 + "\\" + picturename))
                {
                    return;
                }
                byte[] bytes = System.IO.File.ReadAllBytes(path1 + "\\" + picturename);
                int pictureIdx = workbook.AddPicture(bytes, PictureType.JPEG);
                HSSFPatriarch patriarch = (HSSFPatriarch)sheettr.CreateDrawingPatriarch();

                // With col2 = 11 and dx2 = 1023, each image ends at the right edge of column L,
                // one column short of the merged title.
                HSSFClientAnchor anchor = new HSSFClientAnchor(0, 0, 1023, 0, (short)0, startpos, (short)11, pos);

                // 插入图片
                HSSFPicture pict = (HSSFPicture)patriarch.CreatePicture(anchor, pictureIdx);
                startpos = startpos + 28;
                pos = pos + 28;

            }

        }
        /// <summary>
        /// Inserts the single file vrfBoard.jpg once per outdoor unit, each copy in its own 28-row
        /// slot spanning columns A-Q. If the file is missing, the sheet holds only its title.
        /// </summary>
        public static void getphypicture(IWorkbook workbook, ISheet sheetphy, String path1)
        {
            sheetphy.AddMergedRegion(new CellRangeAddress(0, 0, 0, 12));
            IRow row1 = sheetphy.CreateRow(0);
            row1.Height = 20 * 20;
            ICell cell1 = row1.CreateCell(0);
            cell1.CellStyle = getcellstylehead(workbook);
            cell1.SetCellValue("光伏板阵列");
            int count = VRFAddOutdoorUnit.dsoutarray.Count;
            int startpos = 1;
            int pos = 26;
            for (int i = 0; i < count; i++)
            {
                string picturename = "vrfBoard.jpg";
                if (!File.Exists(path1 + "\\" + picturename))
                {
                    return;
                }
                byte[] bytes = System.IO.File.ReadAllBytes(path1 + "\\" + picturename);
                // AddPicture runs on every pass, so n outdoor units store n copies of the same
                // bytes in the workbook.
                int pictureIdx = workbook.AddPicture(bytes, PictureType.JPEG);
                HSSFPatriarch patriarch = (HSSFPatriarch)sheetphy.CreateDrawingPatriarch();

                HSSFClientAnchor anchor = new HSSFClientAnchor(0, 0, 1023, 0, (short)0, startpos, (short)16, pos);

                // 插入图片
                HSSFPicture pict = (HSSFPicture)patriarch.CreatePicture(anchor, pictureIdx);
                startpos = startpos + 28;
                pos = pos + 28;
            }
        }
        //成本预算
        public static void getbudget(IWorkbook workbook, ISheet sheet)
        {
            // The title is merged across the four table columns; columns A and C are widened and B
            // and D keep the default width.
            sheet.AddMergedRegion(new CellRangeAddress(0, 0, 0, 3));
            sheet.SetColumnWidth(0, 256 * 30);
            sheet.SetColumnWidth(2, 256 * 30);
            IRow row1 = sheet.CreateRow(0);
            row1.Height = 20 * 20;
            ICell cell1 = row1.CreateCell(0);
            row1.CreateCell(0).CellStyle.Alignment = HorizontalAlignment.Center;
            IFont headFont = workbook.CreateFont();
            headFont.FontHeightInPoints = 20;
            headFont.FontName = "微软雅黑";
            cell1.CellStyle = getcellstylehead(workbook);

            cell1.SetCellValue("成本预算");
            IRow firstRow = sheet.CreateRow(1);
            ICell firstrowcell1 = firstRow.CreateCell(0);
            firstrowcell1.CellStyle = Getcellstyle(workbook, stylexls.默认);
            firstrowcell1.SetCellValue("型号");
            ICell firstrowcell2 = firstRow.CreateCell(1);
            firstrowcell2.CellStyle = Getcellstyle(workbook, stylexls.默认);
            firstrowcell2.SetCellValue("数量");
            ICell firstrowcell3 = firstRow.CreateCell(2);
            firstrowcell3.CellStyle = Getcellstyle(workbook, stylexls.默认);
            firstrowcell3.SetCellValue("单价");
            ICell firstrowcell4 = firstRow.CreateCell(3);
            firstrowcell4.CellStyle = Getcellstyle(workbook, stylexls.默认);
            firstrowcell4.SetCellValue("总价");
            // Shared row offset for the three loops; the rows follow the same sequence as in
            // getlist, which walks the same dictionaries in the same order.
            int count = 0;

            foreach (KeyValuePair<string, int> pair in VRFinoroutcount.incount)
            {
                IRow inrow = sheet.CreateRow(count + 2);
                inrow.Height = 20 * 20;
                ICell cell1e = inrow.CreateCell(0);
                cell1e.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell1e.SetCellValue(pair.Key);
                ICell cell1v = inrow.CreateCell(1);
                cell1v.CellStyle = Getcellstyle(workbook, stylexls.默认);
                // The quantity is numeric here so the line-total formula can multiply it.
                cell1v.SetCellValue(pair.Value);
                ICell cell2z1 = inrow.CreateCell(2);
                cell2z1.CellStyle = Getcellstyle(workbook, stylexls.默认);
                // The unit price starts at 0, so every line total shows 0 until a price is entered
                // in column C, and then Excel recalculates the product.
                cell2z1.SetCellValue(0);
                ICell cell2z2 = inrow.CreateCell(3);
                cell2z2.CellStyle = Getcellstyle(workbook, stylexls.默认);
                // count + 2 is the 0-based row index, and Excel rows are numbered from 1, so the
                // formula refers to row count + 3. The first data row (count 0, index 2) gets
                // B3*C3.
                cell2z2.SetCellFormula("B" + (count + 3) + "*C" + (count + 3));
                count++;
            }


            PhotovoltaicPipeForm vrf = VRF.getPipeline();

            Dictionary<string, int> branchpipe = vrf.getBranchPipeListcount();
            foreach (KeyValuePair<string, int> pair in VRFinoroutcount.outcount)
            {
                IRow outrow = sheet.CreateRow(count + 2);
                outrow.Height = 20 * 20;
                ICell cell2e = outrow.CreateCell(0);
                cell2e.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell2e.SetCellValue(pair.Key);
                ICell cell2v = outrow.CreateCell(1);
                cell2v.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell2v.SetCellValue(pair.Value);
                ICell cell23 = outrow.CreateCell(2);
                cell23.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell23.SetCellValue(0);
                ICell cell2z2 = outrow.CreateCell(3);
                cell2z2.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell2z2.SetCellFormula("B" + (count + 3) + "*C" + (count + 3));
                count++;
            }
            foreach (KeyValuePair<string, int> pair in branchpipe)
            {
                IRow outrow = sheet.CreateRow(count + 2);
                outrow.Height = 20 * 20;
                ICell cell2e = outrow.CreateCell(0);
                cell2e.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell2e.SetCellValue(pair.Key.ToString());
                ICell cell2v = outrow.CreateCell(1);
                cell2v.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell2v.SetCellValue(pair.Value);
                ICell cell23 = outrow.CreateCell(2);
                cell23.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell23.SetCellValue(0);
                ICell cell2z2 = outrow.CreateCell(3);
                cell2z2.CellStyle = Getcellstyle(workbook, stylexls.默认);
                cell2z2.SetCellFormula("B" + (count + 3) + "*C" + (count + 3));
                count++;
            }
            // The total row directly follows the last data row.
            IRow lastrow = sheet.CreateRow(count + 2);
            ICell lastrowcell1 = lastrow.CreateCell(1);
            lastrowcell1.CellStyle = Getcellstyle(workbook, stylexls.默认);

            ICell lastrowcell2 = lastrow.CreateCell(2);
            lastrowcell2.CellStyle = Getcellstyle(workbook, stylexls.默认);

            ICell lastrowcell3 = lastrow.CreateCell(3);
            lastrowcell3.CellStyle = Getcellstyle(workbook, stylexls.默认);
            ICell lastrowcell0 = lastrow.CreateCell(0);
            lastrowcell0.CellStyle = Getcellstyle(workbook, stylexls.默认);
            lastrowcell0.SetCellValue("总计");

            // end is the 1-based number of the last data row, because the total row's 0-based
            // index count + 2 is one past it. With four data rows, the sums cover B3:B6 and the
            // totals land in row 7.
            int end = count + 2;

            // Column B sums the quantities, column C the unit prices and column D the line totals.
            lastrowcell1.SetCellFormula("sum(B3:B" + end + ")");
            lastrowcell2.SetCellFormula("sum(C3:C" + end + ")");
            lastrowcell3.SetCellFormula("sum(D3:D" + end + ")");
        }

        /// <summary>
        /// Creates a new style and a new 15-point font on every call, centred both ways with text
        /// wrapping. Each title cell in row 0 gets one of these.
        /// </summary>
        public static ICellStyle getcellstylehead(IWorkbook wb)
        {
            ICellStyle style = wb.CreateCellStyle();
            IFont headFont = wb.CreateFont();
            headFont.FontHeightInPoints = 15;
            headFont.FontName = "微软雅黑";
            style.SetFont(headFont);
            style.Alignment = HorizontalAlignment.Center;
            style.VerticalAlignment = VerticalAlignment.Center;
            style.WrapText = true;
            return style;
        }

        /// <summary>
        /// Builds a complete style on every call: double blue borders, white fill colours, centred
        /// and wrapped text with no indent, then a font and number format chosen by str. Three
        /// fonts are created each time and one is attached, so every call adds one style and three
        /// fonts to the workbook.
        /// </summary>
        private static ICellStyle Getcellstyle(IWorkbook wb,stylexls str)
        {
            ICellStyle style = wb.CreateCellStyle();
            IFont headFont = wb.CreateFont();
            headFont.FontHeightInPoints = 10;
            headFont.FontName = "微软雅黑";
            IFont contentFont = wb.CreateFont();
            contentFont.FontName = "微软雅黑";
            IFont urlFont = wb.CreateFont();
            urlFont.Color = HSSFColor.Blue.Index;
            urlFont.IsItalic = true;
            urlFont.FontName = "微软雅黑";
            style.BorderBottom = BorderStyle.Double;
            style.BorderLeft = BorderStyle.Double;
            style.BorderRight = BorderStyle.Double;
            style.BorderTop = BorderStyle.Double;
            style.BottomBorderColor = HSSFColor.Blue.Index;
            style.TopBorderColor = HSSFColor.Blue.Index;
            style.LeftBorderColor = HSSFColor.Blue.Index;
            style.RightBorderColor = HSSFColor.Blue.Index;
            // The chained assignment gives both fill colours the white index.
            style.FillForegroundColor =
            style.FillBackgroundColor = HSSFColor.White.Index;

            style.Alignment = HorizontalAlignment.Center;
            style.VerticalAlignment = VerticalAlignment.Center;
            style.WrapText = true;

            style.Indention = (short)0;
            // Every member of stylexls has a case below, so each call attaches exactly one of the
            // three fonts.
            switch (str)
            {
                // 头 uses the 10-point font, which is smaller than the 15-point titles from
                // getcellstylehead.
                case stylexls.头:
                    style.SetFont(headFont);
                    break;
                case stylexls.时间:
                    // Custom patterns are registered through CreateDataFormat, and GetFormat
                    // returns the index for the pattern, adding it if the workbook does not have
                    // it yet.
                    IDataFormat format1 = wb.CreateDataFormat();
                    style.DataFormat = format1.GetFormat("yyyy/mm/dd");
                    style.SetFont(contentFont);
                    break;
                case stylexls.数字:
                    // Built-in formats need no registration; with 0.00, the value 3.14159 displays
                    // as 3.14.
                    style.DataFormat = HSSFDataFormat.GetBuiltinFormat("0.00");
                    style.SetFont(contentFont);
                    break;
                case stylexls.钱:
                    IDataFormat format2 = wb.CreateDataFormat();
                    // A custom currency pattern with thousands separators and no decimals: 1234567
                    // displays as ￥1,234,567.
                    style.DataFormat = format2.GetFormat("￥#,##0");
                    style.SetFont(contentFont);
                    break;
                case stylexls.url:
                    // Only the url variant underlines, and its font is also blue and italic. This
                    // sets the appearance only; no hyperlink is created.
                    urlFont.Underline = FontUnderlineType.Single;
                    style.SetFont(urlFont);
                    break;
                case stylexls.百分比:
                    // With this format, 0.125 displays as 12.50%.
                    style.DataFormat = HSSFDataFormat.GetBuiltinFormat("0.00%");
                    style.SetFont(contentFont);
                    break;
                case stylexls.中文大写:
                    IDataFormat format3 = wb.CreateDataFormat();
                    // Registered as a custom pattern in the same way as the date and currency
                    // formats.
                    style.DataFormat = format3.GetFormat("[DbNum2][$-804]0");
                    style.SetFont(contentFont);
                    break;
                case stylexls.科学计数法:
                    // With this format, 12345 displays as 1.23E+04.
                    style.DataFormat = HSSFDataFormat.GetBuiltinFormat("0.00E+00");
                    style.SetFont(contentFont);
                    break;
                case stylexls.默认:
                    // 默认, the only member used in this file, attaches the plain font and sets no
                    // number format, so the cell keeps the General format.
                    style.SetFont(contentFont);
                    break;
            }
            return style;
        }
    }
}
