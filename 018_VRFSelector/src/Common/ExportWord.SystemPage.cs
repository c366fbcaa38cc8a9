/*
 * Appends one ACSystem's section to an NPOI XWPFDocument. It writes a numbered heading and a
 * summary table of d_ODUSkW, d_allIDUSkW and Ratio, then one table for each non-empty unit list on
 * the system's ModelSystem: OduSystem, IDUSystem, NewWindSystem, AHUKITSystem and
 * AHUKITModelSystem. Every table follows the same pattern: it is created with dxa column widths
 * that add up to 9000, gets header text looked up through LanguageHelper.GetControlLanguage plus
 * unit labels from the preference units, has header cells joined vertically with vMerge and across
 * columns with gridSpan after surplus cells are removed, and then gets one data row per list item.
 * Subsection numbers come from one counter that advances only when a headed section is written.
 * Any exception is logged and rethrown.
 */
using FileUtility;
using System;
using System.IO.Compression;
using System.Windows;
using System.Windows.Controls;
using VRFCommon;
using VRFSelector.ViewModel.Model;
using VRFSelector.ViewModel.Model.ReportModel;
using VRFSelectionCanvas;
using VRFSelectionCanvas.Model;
using Xceed.Words.NET;
using VRFDataBase;
using NPOI.XWPF.UserModel;
using NPOI.OpenXmlFormats.Dml.WordProcessing;
using NPOI.OpenXmlFormats.Dml;
using NPOI.OpenXmlFormats.Dml.Picture;
using NPOI.OpenXmlFormats.Wordprocessing;

namespace VRFSelector.Common
{
    public partial class ExportWord
    {
        /// <summary>
        /// 制作完整系统页面
        /// </summary>
        /// <param name="m_Docx"></param>
        /// <param name="ACSystem"></param>
        /// <param name="Title"></param>
        private static void WriteSystemPage(XWPFDocument m_Docx, ACSystem ACSystem, int Title)
        {
            // The whole page is built inside one try. Paragraphs and tables are appended to m_Docx
            // as they are made, so content written before a failure stays in the document when the
            // exception reaches the caller.
            try
            {
                #region 4.1.1	多联机系统
                // Reused for every numbered subsection heading below.
                string strText = string.Empty;
                // Starts at 1 and is consumed by the summary subsection, so the first unit table
                // that is written gets number 2. It advances only for sections that are written.
                // For example, with Title 4, outdoor and fresh-air lists filled and the indoor
                // list empty, the headings are 4.1.1, 4.1.2 and 4.1.3.
                int iTitleIndex = 1;

                ModelSystem modelsystem = ACSystem.System;
                // The unit labels are read once here and reused by every unit header row below:
                // PowerUnitStr, CalcTypeStr and WindVolUnitStr.
                PreferenceUnits PreferenceUnits = PageConst.PreferenceUnitsModel.PreferenceInfo.Units;
                #region 多联机系统
                // Adds a separating paragraph before the system heading.
                NewXWPFParagraph(m_Docx, "\n", iFontSizeNormal, false, "20", ST_Jc.left);
                NewXWPFParagraph(m_Docx, Title.ToString() + " " + ACSystem.System_Name + "-" + LanguageHelper.GetControlLanguage("W12116"), iFontSizeTitle1, false, Space1); //左对齐
                NewXWPFParagraph(m_Docx, Title.ToString() + ".1 " + LanguageHelper.GetControlLanguage("W12034"), iFontSizeTitle, false, Space2); //左对齐
                // Formats to "4.1.1 " when Title is 4. The post-increment leaves the counter at 2
                // for the next section.
                strText = string.Format("{0}.1.{1} ", Title, iTitleIndex++);
                NewXWPFParagraph(m_Docx, strText + LanguageHelper.GetControlLanguage("W12035"), iFontSizeT, false, Space3);   //左对齐  
                // Three equal columns of 3000 add up to 9000, the same total width used by every
                // table below, so all tables line up.
                XWPFTable xt = NewXWPFTable(m_Docx, 3, new int[] { 3000, 3000, 3000 });//自定义单元格的宽
                SetTableCellTextForWidth(xt, 0, 0, LanguageHelper.GetControlLanguage("W12036"), iFontSizeNormal, true, "3000");
                SetTableCellTextForWidth(xt, 0, 1, LanguageHelper.GetControlLanguage("W12037"), iFontSizeNormal, true, "3000");
                SetTableCellTextForWidth(xt, 0, 2, LanguageHelper.GetControlLanguage("W12038"), iFontSizeNormal, true, "3000");
                // Row 1 holds the three system totals under the three labels in row 0.
                SetTableCellTextForWidth(xt, 1, 0, modelsystem.d_ODUSkW, iFontSizeNormal, false, "3000");
                SetTableCellTextForWidth(xt, 1, 1, modelsystem.d_allIDUSkW, iFontSizeNormal, false, "3000");
                SetTableCellTextForWidth(xt, 1, 2, modelsystem.Ratio, iFontSizeNormal, false, "3000");
                // This width set is shared by the outdoor and indoor tables: 2000 + 1500 + 1500 +
                // 2000 + 2000 = 9000. Later sections reassign the variable, so these two blocks
                // have to run before those reassignments.
                int[] ininttable = new int[] { 2000, 1500, 1500, 2000, 2000 };
                #region 室外机
                // Each block runs only for a non-empty list. A null list would throw at .Count and
                // end in the catch below.
                if (modelsystem.OduSystem.Count > 0)
                {
                    // Takes the next subsection number for the outdoor table.
                    strText = string.Format("{0}.1.{1} ", Title, iTitleIndex++);
                    NewXWPFParagraph(m_Docx, "", iFontSizeNormal, false, "20");
                    NewXWPFParagraph(m_Docx, strText + LanguageHelper.GetControlLanguage("W60002"), iFontSizeT, false, Space3);   //左对齐    
                    // Five columns: model, two W12039/W12040 values and two W12041/W12042 values,
                    // using the shared widths.
                    XWPFTable xtodu = NewXWPFTable(m_Docx, 5, ininttable);
                    #region 头部说明行1
                    // Row 0 holds the column titles. Rows 1 and 2 below carry a group title and
                    // the unit labels, so the header takes three rows before any data.
                    SetTableCellTextForWidth(xtodu, 0, 0, LanguageHelper.GetControlLanguage("W12015"), iFontSizeNormal, true, "2000");
                    SetTableCellTextForWidth(xtodu, 0, 1, LanguageHelper.GetControlLanguage("W12039"), iFontSizeNormal, true, "1500");
                    SetTableCellTextForWidth(xtodu, 0, 2, LanguageHelper.GetControlLanguage("W12040"), iFontSizeNormal, true, "1500");
                    SetTableCellTextForWidth(xtodu, 0, 3, LanguageHelper.GetControlLanguage("W12041"), iFontSizeNormal, true, "2000");
                    SetTableCellTextForWidth(xtodu, 0, 4, LanguageHelper.GetControlLanguage("W12042"), iFontSizeNormal, true, "2000");
                    #endregion
                    #region 头部说明行2
                    // Rows 1 and 2 are read right after these calls, when the first column is
                    // merged and the group title is written.
                    NewXWPFTableRow(xtodu, 426);
                    NewXWPFTableRow(xtodu, 426);
                    // vMerge restart on row 0, column 0, together with continue on rows 1 and 2,
                    // makes the model title one cell that spans all three header rows. It is
                    // centred vertically.
                    XWPFTableCell cell = xtodu.GetRow(0).GetCell(0);
                    CT_Tc cttc = cell.GetCTTc();
                    CT_TcPr cellPr = cttc.AddNewTcPr();  //单元格属性          
                    cellPr.AddNewVMerge().val = ST_Merge.restart; //合并
                    cellPr.AddNewVAlign().val = ST_VerticalJc.center; //设置单元格垂直居中

                    cell = xtodu.GetRow(1).GetCell(0);
                    cttc = cell.GetCTTc();
                    cellPr = cttc.AddNewTcPr();  //单元格属性          
                    cellPr.AddNewVMerge().val = ST_Merge.@continue; //合并


                    cell = xtodu.GetRow(2).GetCell(0);
                    cttc = cell.GetCTTc();
                    cellPr = cttc.AddNewTcPr();  //单元格属性          
                    cellPr.AddNewVMerge().val = ST_Merge.@continue; //合并
                    // The group title is written to row 1, cell 1 before the removals. Removing
                    // cells at index 2 does not move cell 1, so the text stays in place.
                    SetTableCellText(xtodu, 1, 1, modelsystem.OdusUnitTitle, iFontSizeNormal, true, AlignType.Center, "");
                    XWPFTableRow xtRow = xtodu.GetRow(1);
                    // Each removal shifts the later cells left, so removing index 2 three times
                    // takes away the original cells 2, 3 and 4. Row 1 is left with cells 0 and 1.
                    xtRow.RemoveCell(2);
                    xtRow.RemoveCell(2);
                    xtRow.RemoveCell(2);
                    cell = xtRow.GetCell(1);
                    cttc = cell.GetCTTc();
                    cellPr = cttc.AddNewTcPr();  //单元格属性
                    // A span of 4 makes cell 1 cover grid columns 1 to 4. With cell 0 that gives
                    // the row its full five grid columns again, so the title sits over all four
                    // value columns.
                    cellPr.gridSpan = new CT_DecimalNumber();
                    cellPr.gridSpan.val = "4";
                    // Row 2 puts the power unit label under each of the four value columns. Column
                    // 0 is covered by the merged model title.
                    SetTableCellText(xtodu, 2, 1, PreferenceUnits.PowerUnitStr, iFontSizeNormal, true, AlignType.Center, "");
                    SetTableCellText(xtodu, 2, 2, PreferenceUnits.PowerUnitStr, iFontSizeNormal, true, AlignType.Center, "");
                    SetTableCellText(xtodu, 2, 3, PreferenceUnits.PowerUnitStr, iFontSizeNormal, true, AlignType.Center, "");
                    SetTableCellText(xtodu, 2, 4, PreferenceUnits.PowerUnitStr, iFontSizeNormal, true, AlignType.Center, "");
                    #endregion
                    #region 表头列宽

                    // Row 3 is read right after this call. The loop below gives each of its five
                    // cells an explicit width.
                    NewXWPFTableRow(xtodu, 426);
                    int icellindex = 0;
                    foreach (int istr in ininttable)
                    {
                        // Widths come from ininttable in column order and use the dxa type
                        // (twentieths of a point). For example, 2000 dxa is about 1.39 inches.
                        CT_TcPr cellPro = xtodu.GetRow(3).GetCell(icellindex).GetCTTc().AddNewTcPr();
                        cellPro.tcW = new CT_TblWidth();
                        cellPro.tcW.w = istr.ToString();
                        cellPro.tcW.type = ST_TblWidth.dxa;
                        icellindex++;
                    }
                    #endregion

                    // Data starts at row 3, so the first unit is written into the row whose widths
                    // were just set. With two units, the data takes rows 3 and 4 and the note goes
                    // in row 5.
                    int iIndex = 3;
                    //数据
                    foreach (OduSystem odu in modelsystem.OduSystem)
                    {
                        // One row per outdoor unit: model, Caps_C, Caps_H, Power_C and Power_H in
                        // the five columns.
                        SetTableCellTextForWidth(xtodu, iIndex, 0, odu.Model, iFontSizeNormal, false, "2000");
                        SetTableCellTextForWidth(xtodu, iIndex, 1, odu.Caps_C, iFontSizeNormal, false, "1500");
                        SetTableCellTextForWidth(xtodu, iIndex, 2, odu.Caps_H, iFontSizeNormal, false, "1500");
                        SetTableCellTextForWidth(xtodu, iIndex, 3, odu.Power_C, iFontSizeNormal, false, "2000");
                        SetTableCellTextForWidth(xtodu, iIndex, 4, odu.Power_H, iFontSizeNormal, false, "2000");
                        iIndex++;
                    }
                    #region 备注
                    // The W12117 note is written into the row after the last unit. The row index
                    // comes from iIndex after the loop.
                    SetTableCellText(xtodu, iIndex, 0, LanguageHelper.GetControlLanguage("W12117"), iFontSizeNormal, false, AlignType.Left);
                    xtRow = xtodu.GetRow(iIndex);
                    // Removing index 1 four times leaves only cell 0 in the note row, because each
                    // removal shifts the next cell into index 1.
                    xtRow.RemoveCell(1);
                    xtRow.RemoveCell(1);
                    xtRow.RemoveCell(1);
                    xtRow.RemoveCell(1);
                    cell = xtRow.GetCell(0);
                    cttc = cell.GetCTTc();
                    cellPr = cttc.AddNewTcPr();
                    // A span of 5 lets the single remaining cell fill the full table width.
                    cellPr.gridSpan = new CT_DecimalNumber();
                    cellPr.gridSpan.val = "5";
                    #endregion
                }
                #endregion
                #region 室内机
                if (modelsystem.IDUSystem.Count > 0)
                {
                    // Takes the next subsection number. It is 2 if the outdoor section was skipped
                    // and 3 otherwise.
                    strText = string.Format("{0}.1.{1} ", Title, iTitleIndex++);
                    NewXWPFParagraph(m_Docx, "", iFontSizeNormal, false, "20");
                    NewXWPFParagraph(m_Docx, strText + LanguageHelper.GetControlLanguage("W60001"), iFontSizeT, false, Space3);   //左对齐                      
                    // Same five widths as the outdoor table. The columns are model, W12039,
                    // W12040, W12044 and W12016.
                    XWPFTable xtidu = NewXWPFTable(m_Docx, 5, ininttable);//自定义单元格的宽
                    #region 头部说明行1
                    SetTableCellTextForWidth(xtidu, 0, 0, LanguageHelper.GetControlLanguage("W12015"), iFontSizeNormal, true, "2000");
                    SetTableCellTextForWidth(xtidu, 0, 1, LanguageHelper.GetControlLanguage("W12039"), iFontSizeNormal, true, "1500");
                    SetTableCellTextForWidth(xtidu, 0, 2, LanguageHelper.GetControlLanguage("W12040"), iFontSizeNormal, true, "1500");
                    SetTableCellTextForWidth(xtidu, 0, 3, LanguageHelper.GetControlLanguage("W12044"), iFontSizeNormal, true, "2000");
                    SetTableCellTextForWidth(xtidu, 0, 4, LanguageHelper.GetControlLanguage("W12016"), iFontSizeNormal, true, "2000");
                    #endregion
                    #region 头部说明行2                        
                    // The group title in row 1, column 1 will span only the two columns after it.
                    // Row 2 puts CalcTypeStr under columns 1 to 3 only, because the last column's
                    // title is merged down through row 2.
                    SetTableCellText(xtidu, 1, 1, modelsystem.IdusUnitTitle, iFontSizeNormal, true, AlignType.Center, "");
                    SetTableCellText(xtidu, 2, 1, PreferenceUnits.CalcTypeStr, iFontSizeNormal, true, AlignType.Center, "");
                    SetTableCellText(xtidu, 2, 2, PreferenceUnits.CalcTypeStr, iFontSizeNormal, true, AlignType.Center, "");
                    SetTableCellText(xtidu, 2, 3, PreferenceUnits.CalcTypeStr, iFontSizeNormal, true, AlignType.Center, "");
                    //设置第二行
                    XWPFTableRow xt1Row = xtidu.GetRow(1);
                    // Removing cell 4 leaves four cells in row 1. The span of 2 on cell 1 brings
                    // the row back to five grid columns and moves the later cells right by one:
                    // cell 2 now sits under grid column 3 and cell 3 under grid column 4.
                    xt1Row.RemoveCell(4);
                    XWPFTableCell xell = xt1Row.GetCell(1);
                    CT_Tc xcttc = xell.GetCTTc();
                    CT_TcPr xxPr = xcttc.AddNewTcPr();  //单元格属性
                    xxPr.gridSpan = new CT_DecimalNumber();
                    xxPr.gridSpan.val = "2";

                    // Model title in column 0 is merged down rows 0 to 2 and centred, as in the
                    // outdoor table.
                    xt1Row = xtidu.GetRow(0);
                    xell = xt1Row.GetCell(0);
                    xcttc = xell.GetCTTc();
                    xxPr = xcttc.AddNewTcPr();  //单元格属性          
                    xxPr.AddNewVMerge().val = ST_Merge.restart; //合并
                    xxPr.AddNewVAlign().val = ST_VerticalJc.center; //设置单元格垂直居中

                    xell = xtidu.GetRow(1).GetCell(0);
                    xcttc = xell.GetCTTc();
                    xxPr = xcttc.AddNewTcPr();  //单元格属性          
                    xxPr.AddNewVMerge().val = ST_Merge.@continue; //合并

                    xell = xtidu.GetRow(2).GetCell(0);
                    xcttc = xell.GetCTTc();
                    xxPr = xcttc.AddNewTcPr();  //单元格属性          
                    xxPr.AddNewVMerge().val = ST_Merge.@continue; //合并

                    // Column 3's title (W12044) is merged with row 1 only. In row 1 that grid
                    // column is cell 2 because of the span, and row 2's cell 3 keeps its
                    // CalcTypeStr label below the merged title.
                    xell = xtidu.GetRow(0).GetCell(3);
                    xcttc = xell.GetCTTc();
                    xxPr = xcttc.AddNewTcPr();  //单元格属性          
                    xxPr.AddNewVMerge().val = ST_Merge.restart; //合并
                    xxPr.AddNewVAlign().val = ST_VerticalJc.center; //设置单元格垂直居中

                    xell = xtidu.GetRow(1).GetCell(2);
                    xcttc = xell.GetCTTc();
                    xxPr = xcttc.AddNewTcPr();  //单元格属性          
                    xxPr.AddNewVMerge().val = ST_Merge.@continue; //合并

                    // Column 4's title (W12016) is merged down all three header rows. In row 1
                    // this is cell index 3 because of the span, while row 2 has no span and uses
                    // index 4.
                    xell = xtidu.GetRow(0).GetCell(4);
                    xcttc = xell.GetCTTc();
                    xxPr = xcttc.AddNewTcPr();  //单元格属性          
                    xxPr.AddNewVMerge().val = ST_Merge.restart; //合并
                    xxPr.AddNewVAlign().val = ST_VerticalJc.center; //设置单元格垂直居中

                    xell = xtidu.GetRow(1).GetCell(3);
                    xcttc = xell.GetCTTc();
                    xxPr = xcttc.AddNewTcPr();  //单元格属性          
                    xxPr.AddNewVMerge().val = ST_Merge.@continue; //合并

                    xell = xtidu.GetRow(2).GetCell(4);
                    xcttc = xell.GetCTTc();
                    xxPr = xcttc.AddNewTcPr();  //单元格属性          
                    xxPr.AddNewVMerge().val = ST_Merge.@continue; //合并
                    #endregion
                    #region 表头列宽
                    // Row 3 gets explicit cell widths, as in the outdoor table, and is then
                    // overwritten by the first indoor unit.
                    NewXWPFTableRow(xtidu, 426);
                    int icellindex = 0;
                    foreach (int istr in ininttable)
                    {
                        CT_TcPr cellPro = xtidu.GetRow(3).GetCell(icellindex).GetCTTc().AddNewTcPr();
                        cellPro.tcW = new CT_TblWidth();
                        cellPro.tcW.w = istr.ToString();
                        cellPro.tcW.type = ST_TblWidth.dxa;
                        icellindex++;
                    }
                    #endregion
                    // Data starts at row 3, after the three header rows.
                    int iIndex = 3;
                    //数据
                    foreach (IDUSystem idu in modelsystem.IDUSystem)
                    {
                        // One row per indoor unit: strIdusModel, Caps_C, Caps_H, currCap and
                        // strSystemDIYName.
                        SetTableCellTextForWidth(xtidu, iIndex, 0, idu.strIdusModel, iFontSizeNormal, false, "2000");
                        SetTableCellTextForWidth(xtidu, iIndex, 1, idu.Caps_C, iFontSizeNormal, false, "2000");
                        SetTableCellTextForWidth(xtidu, iIndex, 2, idu.Caps_H, iFontSizeNormal, false, "1500");
                        SetTableCellTextForWidth(xtidu, iIndex, 3, idu.currCap, iFontSizeNormal, false, "1500");
                        SetTableCellTextForWidth(xtidu, iIndex, 4, idu.strSystemDIYName, iFontSizeNormal, false, "2000");
                        iIndex++;
                    }
                    #region 备注
                    // Note row after the last unit. It is collapsed to one cell spanning all five
                    // columns, the same way as in the outdoor table.
                    SetTableCellText(xtidu, iIndex, 0, LanguageHelper.GetControlLanguage("W12117"), iFontSizeNormal, false, AlignType.Left);
                    xt1Row = xtidu.GetRow(iIndex);
                    xt1Row.RemoveCell(1);
                    xt1Row.RemoveCell(1);
                    xt1Row.RemoveCell(1);
                    xt1Row.RemoveCell(1);
                    xell = xt1Row.GetCell(0);
                    xcttc = xell.GetCTTc();
                    xxPr = xcttc.AddNewTcPr();
                    xxPr.gridSpan = new CT_DecimalNumber();
                    xxPr.gridSpan.val = "5";
                    #endregion
                }
                #endregion
                #region 新风机
                if (modelsystem.NewWindSystem.Count > 0)
                {
                    // Fresh-air subsection. It gets the next counter value, whatever sections came
                    // before.
                    strText = string.Format("{0}.1.{1} ", Title, iTitleIndex++);
                    NewXWPFParagraph(m_Docx, "", iFontSizeNormal, false, "20");
                    NewXWPFParagraph(m_Docx, strText + LanguageHelper.GetControlLanguage("10001"), iFontSizeT, false, Space3);   //左对齐   
                    // Four columns: 3000 + 1500 + 1500 + 3000 = 9000. The outdoor and indoor
                    // tables have already used the earlier width set, so reassigning it here does
                    // not affect them.
                    ininttable = new int[] { 3000, 1500, 1500, 3000 };
                    XWPFTable xtabnw = NewXWPFTable(m_Docx, 4, ininttable);//自定义单元格的宽
                    #region 头部说明行
                    // This table has a two-row header: titles in row 0 and the wind-volume unit
                    // under columns 1 and 2 in row 1.
                    SetTableCellTextForWidth(xtabnw, 0, 0, LanguageHelper.GetControlLanguage("W12015"), iFontSizeNormal, true, "3000");
                    SetTableCellTextForWidth(xtabnw, 0, 1, LanguageHelper.GetControlLanguage("W12049"), iFontSizeNormal, true, "1500");
                    SetTableCellTextForWidth(xtabnw, 0, 2, LanguageHelper.GetControlLanguage("W12050"), iFontSizeNormal, true, "1500");
                    SetTableCellTextForWidth(xtabnw, 0, 3, LanguageHelper.GetControlLanguage("W12016"), iFontSizeNormal, true, "3000");
                    //设置第二行       
                    SetTableCellText(xtabnw, 1, 1, PreferenceUnits.WindVolUnitStr, iFontSizeNormal, true, AlignType.Center, "");
                    SetTableCellText(xtabnw, 1, 2, PreferenceUnits.WindVolUnitStr, iFontSizeNormal, true, AlignType.Center, "");

                    // The titles in columns 0 and 3 are each merged with row 1 and centred, so
                    // only the two middle columns show a unit label.
                    XWPFTableRow xtnwRow = xtabnw.GetRow(0);
                    XWPFTableCell xell = xtnwRow.GetCell(0);
                    CT_Tc xcttc = xell.GetCTTc();
                    CT_TcPr xxPr = xcttc.AddNewTcPr();  //单元格属性          
                    xxPr.AddNewVMerge().val = ST_Merge.restart; //合并
                    xxPr.AddNewVAlign().val = ST_VerticalJc.center; //设置单元格垂直居中

                    xell = xtabnw.GetRow(1).GetCell(0);
                    xcttc = xell.GetCTTc();
                    xxPr = xcttc.AddNewTcPr();  //单元格属性          
                    xxPr.AddNewVMerge().val = ST_Merge.@continue; //合并

                    xell = xtnwRow.GetCell(3);
                    xcttc = xell.GetCTTc();
                    xxPr = xcttc.AddNewTcPr();  //单元格属性          
                    xxPr.AddNewVMerge().val = ST_Merge.restart; //合并
                    xxPr.AddNewVAlign().val = ST_VerticalJc.center; //设置单元格垂直居中

                    xell = xtabnw.GetRow(1).GetCell(3);
                    xcttc = xell.GetCTTc();
                    xxPr = xcttc.AddNewTcPr();  //单元格属性          
                    xxPr.AddNewVMerge().val = ST_Merge.@continue; //合并
                    #endregion
                    // Data starts at row 2 because the header takes only two rows. This table has
                    // no width row and no note row.
                    int iIndex = 2;
                    //数据
                    foreach (NewWindSystem idu in modelsystem.NewWindSystem)
                    {
                        // One row per fresh-air unit: strIdusModel, WindVol, ResultBruthenWind and
                        // strSystemDIYName.
                        SetTableCellTextForWidth(xtabnw, iIndex, 0, idu.strIdusModel, iFontSizeNormal, false, "3000");
                        SetTableCellTextForWidth(xtabnw, iIndex, 1, idu.WindVol, iFontSizeNormal, false, "1500");
                        SetTableCellTextForWidth(xtabnw, iIndex, 2, idu.ResultBruthenWind, iFontSizeNormal, false, "1500");
                        SetTableCellTextForWidth(xtabnw, iIndex, 3, idu.strSystemDIYName, iFontSizeNormal, false, "3000");
                        iIndex++;
                    }
                }
                #endregion
                #region AHU-KIT
                if (modelsystem.AHUKITSystem.Count > 0)
                {
                    // AHU-KIT subsection. It takes the next number and its heading text is the
                    // literal "AHU-KIT", not a language key.
                    strText = string.Format("{0}.1.{1} ", Title, iTitleIndex++);
                    NewXWPFParagraph(m_Docx, "", iFontSizeNormal, false, "20");
                    NewXWPFParagraph(m_Docx, strText + "AHU-KIT", iFontSizeT, false, Space3);   //左对齐                       
                    // Five columns: 3000 + 4 × 1500 = 9000.
                    ininttable = new int[] { 3000, 1500, 1500, 1500, 1500 };
                    XWPFTable xtahu = NewXWPFTable(m_Docx, 5, ininttable);//自定义单元格的宽
                    #region 头部说明行1
                    SetTableCellTextForWidth(xtahu, 0, 0, LanguageHelper.GetControlLanguage("W12015"), iFontSizeNormal, true, "3000");
                    SetTableCellTextForWidth(xtahu, 0, 1, LanguageHelper.GetControlLanguage("W12039"), iFontSizeNormal, true, "1500");
                    SetTableCellTextForWidth(xtahu, 0, 2, LanguageHelper.GetControlLanguage("W12040"), iFontSizeNormal, true, "1500");
                    SetTableCellTextForWidth(xtahu, 0, 3, LanguageHelper.GetControlLanguage("W12044"), iFontSizeNormal, true, "1500");
                    SetTableCellTextForWidth(xtahu, 0, 4, LanguageHelper.GetControlLanguage("W12016"), iFontSizeNormal, true, "1500");
                    #endregion
                    #region 头部说明行2 
                    // Header layout matches the indoor table: W12118 as the group title over
                    // columns 1 to 2, and CalcTypeStr under columns 1 to 3 in row 2.
                    SetTableCellText(xtahu, 1, 1, LanguageHelper.GetControlLanguage("W12118"), iFontSizeNormal, true, AlignType.Center, "");
                    SetTableCellText(xtahu, 2, 1, PreferenceUnits.CalcTypeStr, iFontSizeNormal, true, AlignType.Center, "");
                    SetTableCellText(xtahu, 2, 2, PreferenceUnits.CalcTypeStr, iFontSizeNormal, true, AlignType.Center, "");
                    SetTableCellText(xtahu, 2, 3, PreferenceUnits.CalcTypeStr, iFontSizeNormal, true, AlignType.Center, "");
                    //设置第二行
                    XWPFTableRow xRow = xtahu.GetRow(1);
                    xRow.RemoveCell(4);
                    XWPFTableCell xcell = xRow.GetCell(1);
                    CT_Tc xcttc = xcell.GetCTTc();
                    CT_TcPr xcellPr = xcttc.AddNewTcPr();
                    xcellPr.gridSpan = new CT_DecimalNumber();
                    xcellPr.gridSpan.val = "2";

                    // Column 0 is merged over rows 0 to 2, column 3 over rows 0 to 1, and column 4
                    // over rows 0 to 2. All three are vertically centred.
                    xRow = xtahu.GetRow(0);
                    xcell = xRow.GetCell(0);
                    xcttc = xcell.GetCTTc();
                    xcellPr = xcttc.AddNewTcPr();  //单元格属性          
                    xcellPr.AddNewVMerge().val = ST_Merge.restart; //合并
                    xcellPr.AddNewVAlign().val = ST_VerticalJc.center; //设置单元格垂直居中

                    xcell = xtahu.GetRow(1).GetCell(0);
                    xcttc = xcell.GetCTTc();
                    xcellPr = xcttc.AddNewTcPr();  //单元格属性          
                    xcellPr.AddNewVMerge().val = ST_Merge.@continue; //合并

                    xcell = xtahu.GetRow(2).GetCell(0);
                    xcttc = xcell.GetCTTc();
                    xcellPr = xcttc.AddNewTcPr();  //单元格属性          
                    xcellPr.AddNewVMerge().val = ST_Merge.@continue; //合并

                    xcell = xtahu.GetRow(0).GetCell(3);
                    xcttc = xcell.GetCTTc();
                    xcellPr = xcttc.AddNewTcPr();  //单元格属性          
                    xcellPr.AddNewVMerge().val = ST_Merge.restart; //合并
                    xcellPr.AddNewVAlign().val = ST_VerticalJc.center; //设置单元格垂直居中

                    xcell = xtahu.GetRow(1).GetCell(2);
                    xcttc = xcell.GetCTTc();
                    xcellPr = xcttc.AddNewTcPr();  //单元格属性          
                    xcellPr.AddNewVMerge().val = ST_Merge.@continue; //合并

                    xcell = xtahu.GetRow(0).GetCell(4);
                    xcttc = xcell.GetCTTc();
                    xcellPr = xcttc.AddNewTcPr();  //单元格属性          
                    xcellPr.AddNewVMerge().val = ST_Merge.restart; //合并
                    xcellPr.AddNewVAlign().val = ST_VerticalJc.center; //设置单元格垂直居中

                    xcell = xtahu.GetRow(1).GetCell(3);
                    xcttc = xcell.GetCTTc();
                    xcellPr = xcttc.AddNewTcPr();  //单元格属性          
                    xcellPr.AddNewVMerge().val = ST_Merge.@continue; //合并

                    xcell = xtahu.GetRow(2).GetCell(4);
                    xcttc = xcell.GetCTTc();
                    xcellPr = xcttc.AddNewTcPr();  //单元格属性          
                    xcellPr.AddNewVMerge().val = ST_Merge.@continue; //合并

                    #endregion
                    // Data starts at row 3, after the three header rows. This table has no width
                    // row and no note row.
                    int iIndex = 3;
                    //数据
                    foreach (AHUKITSystem idu in modelsystem.AHUKITSystem)
                    {
                        // One row per AHU-KIT unit: strIdusModel, Cap_C, Cap_H, currCap and
                        // strSystemDIYName.
                        SetTableCellTextForWidth(xtahu, iIndex, 0, idu.strIdusModel, iFontSizeNormal, false, "3000");
                        SetTableCellTextForWidth(xtahu, iIndex, 1, idu.Cap_C, iFontSizeNormal, false, "1500");
                        SetTableCellTextForWidth(xtahu, iIndex, 2, idu.Cap_H, iFontSizeNormal, false, "1500");
                        SetTableCellTextForWidth(xtahu, iIndex, 3, idu.currCap, iFontSizeNormal, false, "1500");
                        SetTableCellTextForWidth(xtahu, iIndex, 4, idu.strSystemDIYName, iFontSizeNormal, false, "1500");
                        iIndex++;
                    }
                }
                #endregion
                #region AHU-KIT系统模式
                // This table gets no heading and does not advance the counter. It follows directly
                // after whatever table was written before it, normally the AHU-KIT table.
                if (modelsystem.AHUKITModelSystem.Count > 0)
                {
                    NewXWPFParagraph(m_Docx, "", iFontSizeNormal, false, "20");
                    ininttable = new int[] { 3000, 1500, 1500, 1500, 1500 };
                    // Same 9000-dxa widths as the AHU-KIT table.
                    XWPFTable xtahusys = NewXWPFTable(m_Docx, 5, ininttable);//自定义单元格的宽
                    #region 头部说明行1
                    SetTableCellTextForWidth(xtahusys, 0, 0, LanguageHelper.GetControlLanguage("W12015"), iFontSizeNormal, true, "3000");
                    SetTableCellTextForWidth(xtahusys, 0, 1, LanguageHelper.GetControlLanguage("W12051"), iFontSizeNormal, true, "1500");
                    SetTableCellTextForWidth(xtahusys, 0, 3, LanguageHelper.GetControlLanguage("W12052"), iFontSizeNormal, true, "3000");
                    #endregion
                    #region 头部说明行2
                    // Row 1 repeats the W12053/W12054 pair under columns 1 to 2 and again under
                    // columns 3 to 4.
                    SetTableCellTextForWidth(xtahusys, 1, 1, LanguageHelper.GetControlLanguage("W12053"), iFontSizeNormal, true, "1500");
                    SetTableCellTextForWidth(xtahusys, 1, 2, LanguageHelper.GetControlLanguage("W12054"), iFontSizeNormal, true, "1500");
                    SetTableCellTextForWidth(xtahusys, 1, 3, LanguageHelper.GetControlLanguage("W12053"), iFontSizeNormal, true, "1500");
                    SetTableCellTextForWidth(xtahusys, 1, 4, LanguageHelper.GetControlLanguage("W12054"), iFontSizeNormal, true, "1500");

                    //设置第二行
                    XWPFTableCell xcell = xtahusys.GetRow(0).GetCell(0);
                    CT_Tc xcttc = xcell.GetCTTc();
                    CT_TcPr xcellPr = xcttc.AddNewTcPr();  //单元格属性
                    xcellPr.AddNewVMerge().val = ST_Merge.restart; //合并
                    xcellPr.AddNewVAlign().val = ST_VerticalJc.center; //设置单元格垂直居中

                    xcell = xtahusys.GetRow(1).GetCell(0);
                    xcttc = xcell.GetCTTc();
                    xcellPr = xcttc.AddNewTcPr();  //单元格属性          
                    xcellPr.AddNewVMerge().val = ST_Merge.@continue; //合并

                    xcell = xtahusys.GetRow(0).GetCell(1);
                    xcttc = xcell.GetCTTc();
                    xcellPr = xcttc.AddNewTcPr();  //单元格属性          
                    xcellPr.AddNewVMerge().val = ST_Merge.restart; //合并
                    xcellPr.AddNewVAlign().val = ST_VerticalJc.center; //设置单元格垂直居中

                    xcell = xtahusys.GetRow(0).GetCell(2);
                    xcttc = xcell.GetCTTc();
                    xcellPr = xcttc.AddNewTcPr();  //单元格属性          
                    xcellPr.AddNewVMerge().val = ST_Merge.@continue; //合并

                    xcell = xtahusys.GetRow(0).GetCell(3);
                    xcttc = xcell.GetCTTc();
                    xcellPr = xcttc.AddNewTcPr();  //单元格属性          
                    xcellPr.AddNewVMerge().val = ST_Merge.restart; //合并
                    xcellPr.AddNewVAlign().val = ST_VerticalJc.center; //设置单元格垂直居中

                    xcell = xtahusys.GetRow(0).GetCell(4);
                    xcttc = xcell.GetCTTc();
                    xcellPr = xcttc.AddNewTcPr();  //单元格属性          
                    xcellPr.AddNewVMerge().val = ST_Merge.@continue; //合并

                    #endregion
                    // Data starts at row 2, after the two header rows.
                    int iIndex = 2;
                    //数据
                    foreach (AHUKITModelSystem odu in modelsystem.AHUKITModelSystem)
                    {
                        // One row per entry: Model, Volume_Min, Volume_Max, Wind_Min and Wind_Max.
                        SetTableCellTextForWidth(xtahusys, iIndex, 0, odu.Model, iFontSizeNormal, false, "3000");
                        SetTableCellTextForWidth(xtahusys, iIndex, 1, odu.Volume_Min, iFontSizeNormal, false, "1500");
                        SetTableCellTextForWidth(xtahusys, iIndex, 2, odu.Volume_Max, iFontSizeNormal, false, "1500");
                        SetTableCellTextForWidth(xtahusys, iIndex, 3, odu.Wind_Min, iFontSizeNormal, false, "1500");
                        SetTableCellTextForWidth(xtahusys, iIndex, 4, odu.Wind_Max, iFontSizeNormal, false, "1500");
                        iIndex++;
                    }
                }
                #endregion
                #endregion
                #endregion
            }
            catch (Exception ex)
            {
                // Writes the exception to the shared logger at error level before passing it on.
                VRFCommon.VRFHelper.Logger.Log(LogType.Error, ex);
                // A bare throw keeps the original stack trace. The caller still sees the failure,
                // and m_Docx keeps whatever this method had already appended.
                throw;
            }
        }
    }
}
