/*
 * Builds the outdoor-unit detail section of a Word report with DocX. It writes a numbered heading,
 * a three-row capacity table, and a cooling and heating power table. It then adds a heading and a
 * six-column table for each ETAS entry whose m_iSpacial flag is set. Values come from
 * reportSys.m_OdrDetails and pass through the shared helpers SetTitleStyle, SetTableStyle,
 * SetTableBorder, TableMergeCells and SetCellStyle. Styling comes from the class's shared static
 * fields, such as _strFontFamily, _colorTable, _colorFont and _tableTotalWidth. Each table is
 * inserted after an empty paragraph, then sized, bordered and merged, and only then filled cell by
 * cell.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;
using System.Windows.Media;
using VRFCommon.Units.Enum;
using VRFModel.Report;
using Xceed.Words.NET;
using TextAlignment = Xceed.Words.NET.Alignment;
using xct = Xceed.Words.NET;
using MessageBox = System.Windows.MessageBox;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    public partial class ExportWord
    {
        /// <summary>
        /// Appends everything at the end of the document, because every block starts with
        /// document.InsertParagraph(). The callers control where the section lands only by the
        /// order in which they call this method. unit supplies the power-unit text for several
        /// headers, and startTitle gives the sub-number of the heading.
        /// </summary>
        private static void WriteOdrDetailForPortrait(DocX document, ReportSys reportSys,
            string title, PreferenceUnits unit, int startTitle = 1)
        {
            // od is a shorthand for reportSys.m_OdrDetails, and all three kinds of table below
            // read from it.
            OdrDetail od = reportSys.m_OdrDetails;
            Paragraph para = document.InsertParagraph();
            string name = "";
            // The heading is the parent number, a dot, the sub-number and the localized R006 text.
            // For example, title "3" with the default startTitle 1 gives "3.1 " followed by that
            // text.
            name = title + "." + startTitle + " " +
                VRFSelector.Common.LanguageHelper.GetControlLanguage("R006");
            // This heading uses a fixed size of 14. The ETAS headings further down use
            // _iFontSizeFourSmall instead.
            SetTitleStyle(para, "Heading3", name, _strFontFamily,
                14, _colorSmallTitle);

            Paragraph para1 = document.InsertParagraph();
            // InsertTableAfterSelf places a 3-row by 7-column table right after the empty
            // paragraph para1, so each table sits below its own blank paragraph.
            Xceed.Words.NET.Table table =
            para1.InsertTableAfterSelf(3, 7);
            // The width array has one entry per column, seven entries for seven columns. A table
            // with a different column count needs an array of matching length.
            SetTableStyle(table, new float[] { 9, 9, 9, 9, 9, 9, 10 }, _tableTotalWidth);
            SetTableBorder(table);
            // In DocX, MergeCellsInColumn(column, startRow, endRow) merges rows 0 and 1 of the
            // given column. Columns 0, 5 and 6 therefore get header cells that span both header
            // rows.
            table.MergeCellsInColumn(0, 0, 1);
            table.MergeCellsInColumn(5, 0, 1);
            table.MergeCellsInColumn(6, 0, 1);
            // All merges run before any cell is written. The SetCellStyle indexes below address
            // the table as reshaped by these calls, not the plain 3x7 grid, so any change to the
            // merges must be matched by the cell indexes.
            TableMergeCells(table, 0, 1, 2);
            TableMergeCells(table, 0, 2, 3);

            // When m_OdrDetails is null, the first table stays in the document with its merges and
            // borders but with no text.
            if (reportSys.m_OdrDetails != null)
            {
                // Across all tables, header cells pass true with _colorTable, and value cells pass
                // false with _colorFont.
                SetCellStyle(table, 0, 0, VRFSelector.Common.LanguageHelper.GetControlLanguage("R0099"),
                    _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 0, 1, VRFSelector.Common.LanguageHelper.GetControlLanguage("R0100"),
                    _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, true, _colorTable);//R0100 Total number of ODUs to be connected
                // The power unit is appended in parentheses. If PowerUnitStr is "kW", the header
                // reads "<R0101 text>(kW)".
                SetCellStyle(table, 0, 2, VRFSelector.Common.LanguageHelper.GetControlLanguage("R0101")+"("+unit.PowerUnitStr+")",
                    _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, true, _colorTable);//R0101 Rated Cooling capacity of ODUs
                SetCellStyle(table, 0, 3, VRFSelector.Common.LanguageHelper.GetControlLanguage("R0102"),
                    _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, true, _colorTable);//R0102 Total rated cooling capacity of ODUs
                SetCellStyle(table, 0, 4, VRFSelector.Common.LanguageHelper.GetControlLanguage("R0103"),
                    _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, true, _colorTable);//R0103 Total rated cooling capacity of IDUs
                // Row 1 holds the second header line beneath the spanning cells of row 0. Its
                // columns 0 and 5 are not written here.
                SetCellStyle(table, 1, 1, VRFSelector.Common.LanguageHelper.GetControlLanguage("S10003"),
                    _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, true, _colorTable);//S10003 quantity
                SetCellStyle(table, 1, 2, VRFSelector.Common.LanguageHelper.GetControlLanguage("R008"),
                    _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, true, _colorTable);//R008 Model
                SetCellStyle(table, 1, 3, VRFSelector.Common.LanguageHelper.GetControlLanguage("R0104"),
                    _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table, 1, 4, VRFSelector.Common.LanguageHelper.GetControlLanguage("R0105"),
                    _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, true, _colorTable);

                SetCellStyle(table, 1, 6, VRFSelector.Common.LanguageHelper.GetControlLanguage("Dgn0007"),//Cooling
                    _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, true, _colorTable);
                // Row 2 is the single data row: the system name in column 0, followed by the
                // outdoor detail fields in columns 1 through 6.
                SetCellStyle(table, 2, 0, reportSys.m_SystemName,
                    _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table, 2, 1, od.m_Model,
                    _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table, 2, 2, od.m_BasicUnit,
                    _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table, 2, 3, od.m_TotalIdrCapa,
                    _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table, 2, 4, od.m_TotalOdrCapa,
                    _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table, 2, 5, od.m_ConnectionRatio,
                    _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table, 2, 6, od.m_MaxIDUUseAtTheSameTimeFactor_C,
                    _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            }
            Paragraph para2 = document.InsertParagraph();
            // The second table is also 3x7 but has no merges. Its width ratios give column 1, the
            // longest header, the widest share.
            Xceed.Words.NET.Table table2 =
            para2.InsertTableAfterSelf(3, 7);
            SetTableStyle(table2, new float[] { 6, 13, 10, 11, 9, 10, 9 }, _tableTotalWidth);
            SetTableBorder(table2);
            // energyUnit is fixed locally at kW. Enum.GetName returns "kW" for it, so the two
            // energy-usage headers always end in "(kW)" whatever unit is passed in.
            EnergyUnit energyUnit = EnergyUnit.kW;
            SetCellStyle(table2, 0, 0, VRFSelector.Common.LanguageHelper.GetControlLanguage("R0003"),//Item
                _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, true, _colorTable);
            // Unlike the energy columns, the three power-input headers take their unit text from
            // unit.PowerUnitStr.
            SetCellStyle(table2, 0, 1, VRFSelector.Common.LanguageHelper.GetControlLanguage("R0106") + "(" + unit.PowerUnitStr + ")",//OU Total Required Power Input(kW)
                _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, true, _colorTable);
            SetCellStyle(table2, 0, 2, VRFSelector.Common.LanguageHelper.GetControlLanguage("R0107") + "(" + unit.PowerUnitStr + ")",//OU Rated Power Input(kW)
                _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, true, _colorTable);
            SetCellStyle(table2, 0, 3, VRFSelector.Common.LanguageHelper.GetControlLanguage("R0108") + "(" + unit.PowerUnitStr + ")",//OU Actual Power Input(kW)
                _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, true, _colorTable);
            SetCellStyle(table2, 0, 4, VRFSelector.Common.LanguageHelper.GetControlLanguage("R0109") + "(" + Enum.GetName(typeof(EnergyUnit), energyUnit) + ")",//Rated Capacity Energy Usages(kW*h)
                _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, true, _colorTable);
            SetCellStyle(table2, 0, 5, VRFSelector.Common.LanguageHelper.GetControlLanguage("R0110") + "(" + Enum.GetName(typeof(EnergyUnit), energyUnit) + ")",//Actual Capacity Energy Usages(kW*h)
                _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, true, _colorTable);
            // This header joins three localized strings into "<S10128> <S10122>/<S10123>". Column
            // 6 then holds the cooling value in row 1 and the heating value in row 2.
            SetCellStyle(table2, 0, 6, VRFSelector.Common.LanguageHelper.GetControlLanguage("S10128") + " " +
                VRFSelector.Common.LanguageHelper.GetControlLanguage("S10122") + "/" +
                VRFSelector.Common.LanguageHelper.GetControlLanguage("S10123"),//COP/EER
                _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, true, _colorTable);

            // Row 1 holds the cooling figures and row 2 the heating figures. Both rows use the
            // same column order as the header row.
            SetCellStyle(table2, 1, 0, VRFSelector.Common.LanguageHelper.GetControlLanguage("Dgn0007"),//Cooling
                _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, true, _colorTable);
            SetCellStyle(table2, 1, 1, od.m_TotalIdrReqTC,
                _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table2, 1, 2, od.m_RtTC,
                _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table2, 1, 3, od.m_ActlTc,
                _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table2, 1, 4, od.m_RtPIC,
                _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table2, 1, 5, od.m_ActlPIC,
                _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            // The cooling row ends with od.EER, and the heating row below ends with od.COP,
            // matching the two halves of the column 6 header.
            SetCellStyle(table2, 1, 6, od.EER,
                _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);

            SetCellStyle(table2, 2, 0, VRFSelector.Common.LanguageHelper.GetControlLanguage("Dgn0008"),//Heating
                _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, true, _colorTable);
            SetCellStyle(table2, 2, 1, od.m_TotalIdrReqH,
                _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table2, 2, 2, od.m_RtH,
                _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table2, 2, 3, od.m_ActlH,
                _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table2, 2, 4, od.m_RtPIH,
                _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table2, 2, 5, od.m_ActlPIH,
                _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table2, 2, 6, od.COP,
                _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);

            // Each ETAS entry becomes its own block of heading, table and blank paragraph. Entries
            // with m_iSpacial false are skipped, so if none is flagged, the section ends with the
            // second table.
            foreach (var etas in od.m_ETAS)
            {
                if (!etas.m_iSpacial)
                    continue;

                Paragraph para3 = document.InsertParagraph();
                // The heading text is the localized S10127 label, a colon and the entry's model,
                // for example "<S10127>:" followed by m_Model.
                string strForEtas = VRFSelector.Common.LanguageHelper.GetControlLanguage("S10127") + ":" + etas.m_Model;
                SetTitleStyle(para3, "Heading3", strForEtas,
                     _strFontFamily, _iFontSizeFourSmall, _colorSmallTitle);

                Paragraph para4 = document.InsertParagraph();
                Xceed.Words.NET.Table table3 =
                para4.InsertTableAfterSelf(3, 6);
                // Six width ratios for six columns. The last column gets 20, the widest share, for
                // the sound header and its values.
                float[] floats = new float[] { 9, 9, 9, 9, 9, 20 };
                SetTableStyle(table3, floats, _tableTotalWidth);
                SetTableBorder(table3);

                SetCellStyle(table3, 0, 0, VRFSelector.Common.LanguageHelper.GetControlLanguage("W30040"),//Cassette or Duct
                    _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table3, 0, 1, VRFSelector.Common.LanguageHelper.GetControlLanguage("S10122"),//EER
                    _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table3, 0, 2, VRFSelector.Common.LanguageHelper.GetControlLanguage("S10123"),//COP
                    _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table3, 0, 3, VRFSelector.Common.LanguageHelper.GetControlLanguage("S10125"),//Cooling ESP
                    _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table3, 0, 4, VRFSelector.Common.LanguageHelper.GetControlLanguage("S10126"),//Heating ESP
                    _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, true, _colorTable);
                // "dB(A)" is appended directly to the localized label with no separator or
                // parentheses.
                SetCellStyle(table3, 0, 5, VRFSelector.Common.LanguageHelper.GetControlLanguage("S10124") + "dB(A)",//Sound(H/M/L)
                    _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, true, _colorTable);

                // Column 0 of rows 1 and 2 labels the row as a header cell. The rest of each row
                // is filled from the matching Ducted or Cassette fields of the same entry.
                SetCellStyle(table3, 1, 0, VRFSelector.Common.LanguageHelper.GetControlLanguage("S10120"),//Duct
                    _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table3, 1, 1, etas.m_EERDucted,
                    _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table3, 1, 2, etas.m_COPDucted,
                    _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table3, 1, 3, etas.m_NSCDucted,
                    _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table3, 1, 4, etas.m_NSHDucted,
                    _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table3, 1, 5, etas.m_SPLDucted,
                    _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);

                // The cassette row uses the same column order as the duct row: EER, COP, cooling
                // ESP, heating ESP, sound.
                SetCellStyle(table3, 2, 0, VRFSelector.Common.LanguageHelper.GetControlLanguage("S10121"),//Cassette
                    _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(table3, 2, 1, etas.m_EERCassette,
                    _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table3, 2, 2, etas.m_COPCassette,
                    _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table3, 2, 3, etas.m_NSCCassette,
                    _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table3, 2, 4, etas.m_NSHCassette,
                    _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table3, 2, 5, etas.m_SPLCassette,
                    _strFontFamily, 9, TextAlignment.center, Xceed.Words.NET.VerticalAlignment.Center, false, _colorFont);

                // A blank paragraph follows each ETAS table. The next entry's heading paragraph is
                // therefore not the one directly after the table.
                document.InsertParagraph();
            }
        }
    }
}
