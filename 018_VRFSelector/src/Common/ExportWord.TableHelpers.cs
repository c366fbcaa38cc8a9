/*
 * Builds Word tables with NPOI for a report and fills one of them with piping length and
 * height-difference figures. NewXWPFTable appends a fixed-layout table whose column widths come
 * from an array. NewXWPFTableRow adds rows of a set height. The two cell writers grow the table
 * until the wanted row exists, then format every run of the cell text. OutputPiping1ToWord uses
 * all of these to lay out a four-column table, then merges cells by setting grid spans and
 * vertical merge marks and removing the cells those spans replace, always after that row's cells
 * have been written.
 */
using CefSharp;
using Microsoft.Office.Interop.Word;
using NPOI.OpenXmlFormats.Wordprocessing;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XWPF.UserModel;
using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Quality;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Xps.Packaging;
using TalsaNor;
using VRFModel.Enum;
using VRFSelector.Model;
using VRFSelector.View;
using VRFSelector.ViewModel.Model;
using static System.Net.Mime.MediaTypeNames;
using Table = NPOI.XWPF.UserModel.XWPFTable;
using TableRow = NPOI.XWPF.UserModel.XWPFTableRow;
using TableCell = NPOI.XWPF.UserModel.XWPFTableCell;
using Application = Microsoft.Office.Interop.Word.Application;
using Color = System.Drawing.Color;
using Document = Microsoft.Office.Interop.Word.Document;
using HFPage = Xceed.Words.NET.HFPage;
using VRFSelector.ViewModel.Model.ReportModel;
using System.Windows.Interop;

namespace VRFSelector.Common
{
    public partial class ExportWord
    {
        /// <summary>
        /// Creates a one-row table with iColumnCount cells at the end of the document and gives it
        /// a fixed layout, so Word keeps the stated widths instead of fitting columns to their
        /// text. Widths are in dxa, twentieths of a point: {3500, 2500, 1500, 1500} sums to a table
        /// width of 9000, which is 6.25 inches. fColumns should hold one width per column, since
        /// each entry is written to the matching cell of row 0.
        /// </summary>
        private static XWPFTable NewXWPFTable( XWPFDocument m_Docx , int iColumnCount, int[] fColumns , ST_Jc eAglin = ST_Jc.left)
        {
            XWPFTable table = m_Docx.CreateTable(1, iColumnCount);

            // The low-level table is taken as the last one in the body, which relies on
            // CreateTable having just appended it there.
            CT_Tbl[] tt = m_Docx.Document.body.GetTblArray();
            CT_Tbl newTable = tt[tt.Count() - 1];
            newTable.AddNewTblPr().jc = new CT_Jc();
            newTable.AddNewTblPr().jc.val = eAglin;

            int allWidth = 0;
            foreach (int fColumn in fColumns)
            {
                allWidth = allWidth + fColumn;
            }

            newTable.AddNewTblPr().AddNewTblW().w = allWidth.ToString();
            newTable.AddNewTblPr().AddNewTblW().type = ST_TblWidth.dxa;
            newTable.tblPr.AddNewTblLayout().type = ST_TblLayoutType.@fixed;

            int iColumnNew = 0;
            foreach (int fColumn in fColumns)
            {
                // Only the first row gets explicit cell widths here; rows added later are not
                // given widths by this method.
                CT_TcPr tcpr = table.GetRow(0).GetCell(iColumnNew).GetCTTc().AddNewTcPr();
                tcpr.tcW = new CT_TblWidth();
                tcpr.tcW.w = fColumn.ToString();
                tcpr.tcW.type = ST_TblWidth.dxa;
                iColumnNew++;
            }
            return table;
        }

        /// <summary>
        /// Writes text into one cell, adding rows first if iRow is past the end, then sets vertical
        /// centring, paragraph alignment and the font, size, weight and optional colour of every
        /// run. FontSize is in half-points, as OOXML run sizes are, so 18 means 9 pt text.
        /// </summary>
        private static void SetTableCellText(XWPFTable table, int iRow, int iCol, string strText, int FontSize, bool tfBold = false, AlignType eAlign = AlignType.Center, string strFontColor = "")
        {
            // Row indexes are zero-based, so a table of 12 rows reaches index 11; asking for row
            // 12 appends one row through NewXWPFTableRow.
            while (iRow > table.Rows.Count - 1)
            {
                NewXWPFTableRow(table);
            }
            XWPFTableRow row = table.GetRow(iRow);
            // The row height is in twentieths of a point and follows the font size: FontSize 18
            // gives 270, that is 13.5 pt. Each call on a row sets the height again from its own
            // font size.
            row.GetCTRow().AddNewTrPr().AddNewTrHeight().val = (ulong)FontSize * 15;

            XWPFTableCell cell = row.GetCell(iCol);
            // Any "#VALUE!" in the text is shown as "/" instead.
            cell.SetText(strText.Replace("#VALUE!", "/"));
            if (!string.IsNullOrEmpty(strFontColor))
            {
                // The same colour string is passed to the cell here and, below, to each run.
                cell.SetColor(strFontColor);
            }
            CT_Tc ctTc = cell.GetCTTc();

            ctTc.AddNewTcPr().AddNewVAlign().val = ST_VerticalJc.center;

            System.Collections.Generic.IList<CT_P> list = ctTc.GetPList();
            foreach (CT_P ctp in list)
            {

                // Center sets both horizontal justification and the vertical text alignment within
                // the line; Left and Right set justification only.
                switch (eAlign)
                {
                    case AlignType.Left:
                        ctp.AddNewPPr().AddNewJc().val = ST_Jc.left;
                        break;
                    case AlignType.Center:
                        ctp.AddNewPPr().AddNewJc().val = ST_Jc.center;
                        ctp.AddNewPPr().AddNewTextAlignment().val = ST_TextAlignment.center;
                        break;
                    case AlignType.Right:
                        ctp.AddNewPPr().AddNewJc().val = ST_Jc.right;
                        break;
                }

                // Every paragraph item is cast to a run, so this expects the paragraph to hold
                // nothing but runs.
                foreach (Object o in ctp.Items)
                {
                    CT_R rr = (CT_R)o;
                    // ASCII text uses Arial and East Asian text the second font, and the eastAsia
                    // hint tells Word to prefer the East Asian font for characters both could
                    // render.
                    rr.AddNewRPr().AddNewRFonts().ascii = "Arial";
                    rr.AddNewRPr().AddNewRFonts().eastAsia = "Microsoft YaHei";
                    rr.AddNewRPr().AddNewRFonts().hint = ST_Hint.eastAsia;
                    // Both the normal and the complex-script size are set, so the size holds
                    // whichever script class the characters fall in.
                    rr.AddNewRPr().AddNewSz().val =(ulong) FontSize;
                    rr.AddNewRPr().AddNewSzCs().val = (ulong)FontSize;
                    rr.AddNewRPr().AddNewB().val = tfBold;
                    if (!string.IsNullOrEmpty(strFontColor))
                    {
                        rr.AddNewRPr().AddNewColor().val = strFontColor;
                    }
                }
            }
        }


        /// <summary>
        /// Works like SetTableCellText but always centres the text, sets no colour, leaves
        /// "#VALUE!" unchanged, and also writes a width for the cell. width is a string in
        /// twentieths of a point, for example "1500"; with the default empty string an empty width
        /// value is written.
        /// </summary>
        private static void SetTableCellTextForWidth(XWPFTable table, int iRow, int iCol, string strText, int FontSize, bool tfBold = false, string width = "")
        {
            while (iRow > table.Rows.Count - 1)
            {
                NewXWPFTableRow(table);
            }
            XWPFTableRow row = table.GetRow(iRow);
            row.GetCTRow().AddNewTrPr().AddNewTrHeight().val = (ulong)FontSize * 15;

            XWPFTableCell cell = row.GetCell(iCol);
            cell.SetText(strText);
            CT_Tc ctTc = cell.GetCTTc();

            CT_TcPr tcpr1 = ctTc.AddNewTcPr();
            tcpr1.tcW = new CT_TblWidth();
            tcpr1.tcW.w = width;
            tcpr1.tcW.type = ST_TblWidth.dxa;
            tcpr1.AddNewVAlign().val = ST_VerticalJc.center;

            System.Collections.Generic.IList<CT_P> list = ctTc.GetPList();
            foreach (CT_P ctp in list)
            {

                ctp.AddNewPPr().AddNewJc().val = ST_Jc.center;

                foreach (Object o in ctp.Items)
                {
                    CT_R rr = (CT_R)o;
                    rr.AddNewRPr().AddNewRFonts().ascii = "Arial";
                    rr.AddNewRPr().AddNewRFonts().eastAsia = "Microsoft YaHei";
                    rr.AddNewRPr().AddNewRFonts().hint = ST_Hint.eastAsia;
                    rr.AddNewRPr().AddNewSz().val = (ulong)FontSize;
                    rr.AddNewRPr().AddNewSzCs().val = (ulong)FontSize;
                    rr.AddNewRPr().AddNewB().val = tfBold;
                }
            }
        }

        /// <summary>
        /// Appends one row and sets its height, by default 426 twentieths of a point, about 21.3
        /// pt.
        /// </summary>
        private static TableRow NewXWPFTableRow(XWPFTable table, int iHeight = 426)
        {
            TableRow row = table.CreateRow();
            row.GetCTRow().AddNewTrPr().AddNewTrHeight().val = (ulong)iHeight;

            return row;
        }

        /// <summary>
        /// Writes the piping limits table: a two-row header, rows pairing each measured length or
        /// height with its allowed maximum, and a closing note row. Column 0 holds the item label,
        /// the last two columns hold the value and limit, and column 1 holds either a sub-label or,
        /// where there is none, is absorbed by a label spanning two grid columns. Values come from
        /// piping as strings and labels from LanguageHelper keys.
        /// </summary>
        private static void OutputPiping1ToWord(XWPFDocument m_Docx, VRFSelector.ViewModel.Model.ReportModel.Piping piping)
        {
            var pfunits = PageConst.PreferenceUnitsModel.PreferenceInfo.Units;

            // An empty paragraph before the table keeps it apart from the content above.
            NewXWPFParagraph(m_Docx, "", iFontSizeNormal, false, "20", ST_Jc.left);

            int[] iColumn = new int[] { 3500, 2500, 1500, 1500 };
            XWPFTable table1 = NewXWPFTable(m_Docx, iColumn.Length, iColumn, ST_Jc.left);

            // The table starts with one row, so eleven more give rows 0 to 11; row 12 is added
            // later when SetTableCellText first writes to it.
            for (int i = 0; i < 11; i++)
            {
                NewXWPFTableRow(table1);
            }

            SetTableCellText(table1, 0, 0, LanguageHelper.GetControlLanguage("W12076"), iFontSizeNormal, true);
            SetTableCellText(table1, 0, 1, LanguageHelper.GetControlLanguage("W12077"), iFontSizeNormal, true);
            SetTableCellText(table1, 0, 2, LanguageHelper.GetControlLanguage("W12078"), iFontSizeNormal, true);

            // Row 1 holds only the length units, under the header's value and limit columns.
            SetTableCellText(table1, 1, 1, pfunits.LengthUnitStr, iFontSizeNormal, true);
            SetTableCellText(table1, 1, 2, pfunits.LengthUnitStr, iFontSizeNormal, true);

            //合并单元格
            XWPFTableRow row = table1.GetRow(0);
            // Cell 0 of rows 0 and 1 is merged both ways: it spans two grid columns, and vMerge
            // restart here with continue in row 1 joins the two rows into one header cell.
            // Spanning two grid columns leaves the row one cell too many, so cell 3 is removed;
            // the header texts stay in cells 1 and 2, which now sit over grid columns 2 and 3.
            XWPFTableCell cell = row.GetCell(0);
            CT_Tc ctTc = cell.GetCTTc();
            CT_TcPr tc = ctTc.AddNewTcPr();
            tc.AddNewVMerge().val = ST_Merge.restart;
            tc.AddNewVAlign().val = ST_VerticalJc.center;//垂直居中
            tc.gridSpan = new CT_DecimalNumber();
            tc.gridSpan.val = "2";
            row.RemoveCell(3);

            // The continuing cell is given the same span of two, so the merged region covers the
            // same grid columns in both rows.
            cell = table1.GetRow(1).GetCell(0);
            ctTc = cell.GetCTTc();
            tc = ctTc.AddNewTcPr();
            tc.AddNewVMerge().val = ST_Merge.@continue;
            tc.gridSpan = new CT_DecimalNumber();
            tc.gridSpan.val = "2";
            table1.GetRow(1).RemoveCell(3);
            
            
            // Rows 2, 5, 6, 9, 10 and 11 share one pattern: label, measured value, limit, with the
            // label spanning two grid columns and cell 3 removed.
            SetTableCellText(table1, 2, 0, LanguageHelper.GetControlLanguage("W12079"), iFontSizeNormal, true); 
            SetTableCellText(table1, 2, 1, piping.TotalPipeLength, iFontSizeNormal); 
            SetTableCellText(table1, 2, 2, piping.TotalLenth, iFontSizeNormal);

            row = table1.GetRow(2);
            cell = row.GetCell(0);
            ctTc = cell.GetCTTc();
            tc = ctTc.AddNewTcPr();
            tc.gridSpan = new CT_DecimalNumber();
            tc.gridSpan.val = "2";
            row.RemoveCell(3);


            // Rows 3 to 4 and 7 to 8 keep all four cells: a shared label in column 0 merged down
            // across the two rows, a sub-label in column 1, then value and limit.
            SetTableCellText(table1, 3, 0, LanguageHelper.GetControlLanguage("W12080"), iFontSizeNormal, true); 
            SetTableCellText(table1, 3, 1, LanguageHelper.GetControlLanguage("W12078"), iFontSizeNormal, true); 
            SetTableCellText(table1, 3, 2, piping.Ouds_Idus_ActualLength, iFontSizeNormal); 
            SetTableCellText(table1, 3, 3, piping.MaxOdusToidus_T, iFontSizeNormal);
            SetTableCellText(table1, 4, 1, LanguageHelper.GetControlLanguage("W12081"), iFontSizeNormal, true); 
            SetTableCellText(table1, 4, 2, piping.Ouds_Idus_EquivalentLength, iFontSizeNormal); 
            SetTableCellText(table1, 4, 3, piping.MaxOdusToidus_F, iFontSizeNormal);

            //合并单元格
            row = table1.GetRow(3);
            cell = row.GetCell(0);
            ctTc = cell.GetCTTc();
            tc = ctTc.AddNewTcPr();
            tc.AddNewVMerge().val = ST_Merge.restart;
            tc.AddNewVAlign().val = ST_VerticalJc.center;//垂直居中

            // Only vMerge continue is set here; column 0 spans a single grid column in both rows,
            // so no span is needed.
            cell = table1.GetRow(4).GetCell(0);
            ctTc = cell.GetCTTc();
            tc = ctTc.AddNewTcPr();
            tc.AddNewVMerge().val = ST_Merge.@continue;

            SetTableCellText(table1, 5, 0, LanguageHelper.GetControlLanguage("W12082"), iFontSizeNormal, true); 
            SetTableCellText(table1, 5, 1, piping.Idus_PipeLength, iFontSizeNormal); 
            SetTableCellText(table1, 5, 2, piping.MaxLenth_M, iFontSizeNormal);

            //合并单元格
            row = table1.GetRow(5);
            cell = row.GetCell(0);
            ctTc = cell.GetCTTc();
            tc = ctTc.AddNewTcPr();
            tc.gridSpan = new CT_DecimalNumber();
            tc.gridSpan.val = "2";
            row.RemoveCell(3);

            SetTableCellText(table1, 6, 0, LanguageHelper.GetControlLanguage("W12083"), iFontSizeNormal, true); 
            SetTableCellText(table1, 6, 1, piping.FirstBranch_IdusPipeLength, iFontSizeNormal); 
            SetTableCellText(table1, 6, 2, piping.MaxLenth_H, iFontSizeNormal);

            //合并单元格
            row = table1.GetRow(6);
            cell = row.GetCell(0);
            ctTc = cell.GetCTTc();
            tc = ctTc.AddNewTcPr();
            tc.gridSpan = new CT_DecimalNumber();
            tc.gridSpan.val = "2";
            row.RemoveCell(3);


            // Height differences follow the same two-row layout, with an upper and a lower
            // sub-label, each beside its measured value and limit.
            SetTableCellText(table1, 7, 0, LanguageHelper.GetControlLanguage("W12084") , iFontSizeNormal, true); 
            SetTableCellText(table1, 7, 1, LanguageHelper.GetControlLanguage("W12085"), iFontSizeNormal, true); 
            SetTableCellText(table1, 7, 2, piping.Odus_Idus_Upper, iFontSizeNormal); 
            SetTableCellText(table1, 7, 3, piping.MaxFallHeight_Up, iFontSizeNormal);
            SetTableCellText(table1, 8, 1, LanguageHelper.GetControlLanguage("W12086"), iFontSizeNormal, true); 
            SetTableCellText(table1, 8, 2, piping.Odus_Idus_Lower, iFontSizeNormal);
                SetTableCellText(table1, 8, 3, piping.MaxFallHeight_Down, iFontSizeNormal);

            //合并单元格
            row = table1.GetRow(7);
            cell = row.GetCell(0);
            ctTc = cell.GetCTTc();
            tc = ctTc.AddNewTcPr();
            tc.AddNewVMerge().val = ST_Merge.restart;
            tc.AddNewVAlign().val = ST_VerticalJc.center;//垂直居中

            cell = table1.GetRow(8).GetCell(0);
            ctTc = cell.GetCTTc();
            tc = ctTc.AddNewTcPr();
            tc.AddNewVMerge().val = ST_Merge.@continue;

            SetTableCellText(table1, 9, 0, LanguageHelper.GetControlLanguage("W12087"), iFontSizeNormal, true); 
            SetTableCellText(table1, 9, 1, piping.Idus_Gap, iFontSizeNormal); 
            SetTableCellText(table1, 9, 2, piping.idusFallHeight, iFontSizeNormal);

            //合并单元格
            row = table1.GetRow(9);
            cell = row.GetCell(0);
            ctTc = cell.GetCTTc();
            tc = ctTc.AddNewTcPr();
            tc.gridSpan = new CT_DecimalNumber();
            tc.gridSpan.val = "2";
            row.RemoveCell(3);

            SetTableCellText(table1, 10, 0, LanguageHelper.GetControlLanguage("W12088"), iFontSizeNormal, true); 
            SetTableCellText(table1, 10, 1, piping.MainPipeLength, iFontSizeNormal); 
            SetTableCellText(table1, 10, 2, piping.FirstBranchLength, iFontSizeNormal);

            //合并单元格
            row = table1.GetRow(10);
            cell = row.GetCell(0);
            ctTc = cell.GetCTTc();
            tc = ctTc.AddNewTcPr();
            tc.gridSpan = new CT_DecimalNumber();
            tc.gridSpan.val = "2";
            row.RemoveCell(3);
            // Row 11 is the last of the rows created up front; the note below goes into a row that
            // does not yet exist.
            SetTableCellText(table1, 11, 0, LanguageHelper.GetControlLanguage("W12089"), iFontSizeNormal, true); 
            SetTableCellText(table1, 11, 1, piping.Idus_BranchPipeLength, iFontSizeNormal); 
            SetTableCellText(table1, 11, 2, piping.dMaxLengthBetweenIdacAndBranch, iFontSizeNormal);

            //合并单元格
            row = table1.GetRow(11);
            cell = row.GetCell(0);
            ctTc = cell.GetCTTc();
            tc = ctTc.AddNewTcPr();
            tc.gridSpan = new CT_DecimalNumber();
            tc.gridSpan.val = "2";
            row.RemoveCell(3);

            // The note starts with one text and, unless the system type is HP_C_2, gets five more
            // lines joined by newline characters.
            string str = LanguageHelper.GetControlLanguage("W12090");
            if(piping.PipeSysType != PipingSysType.HP_C_2)
            {
                str = str + "\n" + LanguageHelper.GetControlLanguage("W12201");
                str = str + "\n" + LanguageHelper.GetControlLanguage("W12202");
                str = str + "\n" + LanguageHelper.GetControlLanguage("W12203");
                str = str + "\n" + LanguageHelper.GetControlLanguage("W12204");
                str = str + "\n" + LanguageHelper.GetControlLanguage("W12205");
            }

            // Row 12 does not exist yet, so this call appends it; the note is left aligned as a
            // block of text rather than centred.
            SetTableCellText(table1, 12, 0, str, iFontSizeNormal, true, AlignType.Left);
            //合并单元格
            row = table1.GetRow(12);
            cell = row.GetCell(0);
            ctTc = cell.GetCTTc();
            tc = ctTc.AddNewTcPr();
            // The note cell spans all four grid columns, so the three other cells are removed.
            tc.gridSpan = new CT_DecimalNumber();
            tc.gridSpan.val = "4";
            // Removing from the highest index down keeps each remaining index valid; removing cell
            // 1 first would shift cells 2 and 3 down to 1 and 2.
            row.RemoveCell(3);
            row.RemoveCell(2);
            row.RemoveCell(1);
        }
    }

}
