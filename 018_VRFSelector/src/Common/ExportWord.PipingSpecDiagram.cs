/*
 * Writes the piping, spec and diagram sections for one air-conditioning system into an NPOI
 * XWPFDocument, along with the helpers that append formatted paragraphs and images. Every helper
 * appends a new paragraph or table to the end of the document body, so the order of calls is the
 * order of content in the output. Each page method prints a heading from the caller's Title number
 * and builds its own sub-numbers ("Title.n" or "Title.2.n"). Data comes from the ACSystem report
 * model, and unit labels come from the shared preference model. The piping page logs and swallows
 * exceptions; the spec and diagram pages log and then rethrow.
 */
using Microsoft.Office.Interop.Word;
using NPOI.OpenXmlFormats.Dml;
using NPOI.OpenXmlFormats.Dml.WordProcessing;
using NPOI.OpenXmlFormats.Wordprocessing;
using NPOI.XWPF.UserModel;
using System;
using System.IO;
using System.Linq;
using VRFCommon;
using VRFSelector.ViewModel.Model;
using VRFSelector.ViewModel.Model.ReportModel;

namespace VRFSelector.Common
{
    public partial class ExportWord
    {
        #region PipingPage
        /// <summary>
        /// 写入Piping页
        /// </summary>
        private static void WritePipingPage(XWPFDocument m_Docx, ACSystem ACSystem, int Title)
        {
            // An exception is logged and swallowed here, so a failure partway through keeps
            // whatever tables were already appended, and the caller goes on to its next section.
            try
            {
                //管路信息
                ViewModel.Model.ReportModel.Pipe pipe = ACSystem.Pipe;
                // Unit labels come from the current preference settings and are printed as a
                // separate row under the headers, not next to each value.
                PreferenceUnits units = PageConst.PreferenceUnitsModel.PreferenceInfo.Units;

                string strNum = string.Empty;
                // i numbers the subsections and moves on only when a numbered heading is used.
                // With Title 3, line pipes take "3.1 " and branches "3.2 ". If there are no line
                // pipes, branches take "3.1 ".
                int i = 1;

                // The section title is written only inside this block, so a system with no line
                // pipes gets no top-level piping title, only the later tables.
                if (pipe.LinePipe.Count > 0)
                {
                    NewXWPFParagraph(m_Docx, "\n", iFontSizeNormal, false, "20", ST_Jc.left);
                    NewXWPFParagraph(m_Docx, $"{Title} {ACSystem.System_Name}-{LanguageHelper.GetControlLanguage("W12055")}", iFontSizeTitle1, false, Space1, ST_Jc.left);

                    strNum = $"{Title}.{i} ";
                    i++;
                    NewXWPFParagraph(m_Docx, strNum + LanguageHelper.GetControlLanguage("W12056"), iFontSizeTitle, false, Space2, ST_Jc.left);

                    int[] w = new int[] { 1500, 1500, 1500, 1500, 1500, 1500 };
                    // The table layout is row 0 for headers, row 1 for unit labels, and rows from
                    // 2 for data.
                    var table1 = NewXWPFTable(m_Docx, 6, w, ST_Jc.left);
                    SetTableCellTextForWidth(table1, 0, 0, LanguageHelper.GetControlLanguage("W12057"), iFontSizeNormal, true, "1500");
                    SetTableCellTextForWidth(table1, 0, 1, LanguageHelper.GetControlLanguage("W12058"), iFontSizeNormal, true, "1500");
                    SetTableCellTextForWidth(table1, 0, 2, LanguageHelper.GetControlLanguage("W12059"), iFontSizeNormal, true, "1500");
                    SetTableCellTextForWidth(table1, 0, 3, LanguageHelper.GetControlLanguage("W12060"), iFontSizeNormal, true, "1500");
                    SetTableCellTextForWidth(table1, 0, 4, LanguageHelper.GetControlLanguage("W12061"), iFontSizeNormal, true, "1500");
                    SetTableCellTextForWidth(table1, 0, 5, LanguageHelper.GetControlLanguage("W12062"), iFontSizeNormal, true, "1500");

                    // Only the diameter and length columns get a unit label. Columns 0 and 5 are
                    // left blank in row 1 because the merges below join them to the header cell
                    // above.
                    SetTableCellText(table1, 1, 1, units.PipeDimensionUnitStr, iFontSizeNormal, true);
                    SetTableCellText(table1, 1, 2, units.PipeDimensionUnitStr, iFontSizeNormal, true);
                    SetTableCellText(table1, 1, 3, units.PipeDimensionUnitStr, iFontSizeNormal, true);
                    SetTableCellText(table1, 1, 4, units.LengthUnitStr, iFontSizeNormal, true);

                    // Columns 0 and 5 are merged vertically over the two header rows. The top cell
                    // gets "restart" and is vertically centered, and the cell below gets
                    // "continue". Both marks are needed: without the continue mark, Word shows a
                    // separate empty cell under the header.
                    XWPFTableRow row0 = table1.GetRow(0);
                    XWPFTableCell cell = row0.GetCell(0);
                    CT_Tc cttc = cell.GetCTTc();
                    CT_TcPr cttcpr = cttc.AddNewTcPr();
                    cttcpr.AddNewVMerge().val = ST_Merge.restart;
                    cttcpr.AddNewVAlign().val = ST_VerticalJc.center;
                    
                    XWPFTableRow row2 = table1.GetRow(1);
                    XWPFTableCell cell2 = row2.GetCell(0);
                    CT_Tc cttc2 = cell2.GetCTTc();
                    CT_TcPr cttcpr2 = cttc2.AddNewTcPr();
                    cttcpr2.AddNewVMerge().val = ST_Merge.@continue;

                    XWPFTableCell cell5 = row0.GetCell(5);
                    CT_Tc cttc5 = cell5.GetCTTc();
                    CT_TcPr cttcpr5 = cttc5.AddNewTcPr();
                    cttcpr5.AddNewVMerge().val = ST_Merge.restart;
                    cttcpr5.AddNewVAlign().val = ST_VerticalJc.center;

                    XWPFTableCell cell6 = table1.GetRow(1).GetCell(5);
                    CT_Tc cttc6 = cell6.GetCTTc();
                    CT_TcPr cttcpr6 = cttc6.AddNewTcPr();
                    cttcpr6.AddNewVMerge().val = ST_Merge.@continue;

                    // Data starts at row 2, after the header and unit rows, and each LinePipe
                    // fills one row in the same column order as the headers.
                    int r = 2;
                    foreach (LinePipe item in pipe.LinePipe)
                    {
                        SetTableCellTextForWidth(table1, r, 0, item.LOCATION, iFontSizeNormal, false, "1500");
                        SetTableCellTextForWidth(table1, r, 1, item.Liquid, iFontSizeNormal, false, "1500");
                        SetTableCellTextForWidth(table1, r, 2, item.GasLow, iFontSizeNormal, false, "1500");
                        SetTableCellTextForWidth(table1, r, 3, item.GasHigh, iFontSizeNormal, false, "1500");
                        SetTableCellTextForWidth(table1, r, 4, item.TotalLength, iFontSizeNormal, false, "1500");
                        SetTableCellTextForWidth(table1, r, 5, item.NELBOWS, iFontSizeNormal, false, "1500");
                        r++;
                    }
                    // A note paragraph is written right after the line-pipe table, and only when
                    // that table was written.
                    NewXWPFParagraph(m_Docx, LanguageHelper.GetControlLanguage("W12063"), iFontSizeNormal, false, "20", ST_Jc.left);
                }

                // The diagram-specific output runs only when IsCheck is true. PipeType chooses the
                // branch, and the pipe is cast with "as" to the matching report subclass before it
                // is handed to that subclass's writer.
                if (pipe.IsCheck == true)
                {
                    switch (pipe.PipeType)
                    {
                        case ViewModel.Model.ReportModel.Pipetype.Piping:
                            {
                                ViewModel.Model.ReportModel.Piping piping1 = pipe as ViewModel.Model.ReportModel.Piping;
                                OutputPiping1ToWord(m_Docx, piping1);
                                break;
                            }

                        case ViewModel.Model.ReportModel.Pipetype.Piping2:
                            {
                                ViewModel.Model.ReportModel.Piping2 piping1 = pipe as ViewModel.Model.ReportModel.Piping2;
                                OutputPiping2ToWord(m_Docx, piping1);
                                break;
                            }

                        case ViewModel.Model.ReportModel.Pipetype.Piping3:
                            {
                                ViewModel.Model.ReportModel.Piping3 piping1 = pipe as ViewModel.Model.ReportModel.Piping3;
                                OutputPiping3ToWord(m_Docx, piping1);
                                break;
                            }

                        case ViewModel.Model.ReportModel.Pipetype.Piping4:
                            {
                                ViewModel.Model.ReportModel.Piping4 piping1 = pipe as ViewModel.Model.ReportModel.Piping4;
                                OutputPiping4ToWord(m_Docx, piping1);
                                break;
                            }
                        // Any other PipeType value adds nothing at this point.
                        default:
                            break;
                    }
                }

                // The total-piping table has no numbered heading of its own. It follows either the
                // line-pipe note or the diagram-specific output, after one blank spacer paragraph.
                if (pipe.TotalPiping.Count() > 0)
                {
                    //总管信息
                    NewXWPFParagraph(m_Docx, "", iFontSizeNormal, false, "20", ST_Jc.left);
                    // Five columns, with the third one wider than the rest. Its header reuses the
                    // same text key as the last line-pipe column.
                    int[] w1 = new int[] { 1750, 1750, 2500, 1500, 1500 };
                    var table1 = NewXWPFTable(m_Docx, 5, w1, ST_Jc.left);
                    SetTableCellTextForWidth(table1, 0, 0, LanguageHelper.GetControlLanguage("W12064"), iFontSizeNormal, true, "1750");
                    SetTableCellTextForWidth(table1, 0, 1, LanguageHelper.GetControlLanguage("W12065"), iFontSizeNormal, true, "1750");
                    SetTableCellTextForWidth(table1, 0, 2, LanguageHelper.GetControlLanguage("W12062"), iFontSizeNormal, true, "2500");
                    SetTableCellTextForWidth(table1, 0, 3, LanguageHelper.GetControlLanguage("W12066"), iFontSizeNormal, true, "1500");
                    SetTableCellTextForWidth(table1, 0, 4, LanguageHelper.GetControlLanguage("W12067"), iFontSizeNormal, true, "1500");

                    // The unit row fills columns 0, 1 and 3. Columns 2 and 4 are merged vertically
                    // with their headers below, using the same restart/continue pairing as the
                    // line-pipe table.
                    SetTableCellText(table1, 1, 0, units.PipeDimensionUnitStr, iFontSizeNormal, true);
                    SetTableCellText(table1, 1, 1, units.LengthUnitStr, iFontSizeNormal, true);
                    SetTableCellText(table1, 1, 3, units.PipeDimensionUnitStr, iFontSizeNormal, true);
                    XWPFTableRow row0 = table1.GetRow(0);

                    XWPFTableCell cell3 = row0.GetCell(2);
                    CT_Tc cttc3 = cell3.GetCTTc();
                    CT_TcPr cttcpr3 = cttc3.AddNewTcPr();
                    cttcpr3.AddNewVMerge().val = ST_Merge.restart;
                    cttcpr3.AddNewVAlign().val = ST_VerticalJc.center;

                    XWPFTableCell cell31 = table1.GetRow(1).GetCell(2);
                    CT_Tc cttc31 = cell31.GetCTTc();
                    CT_TcPr cttcpr31 = cttc31.AddNewTcPr();
                    cttcpr31.AddNewVMerge().val = ST_Merge.@continue;

                    XWPFTableCell cell5 = row0.GetCell(4);
                    CT_Tc cttc5 = cell5.GetCTTc();
                    CT_TcPr cttcpr5 = cttc5.AddNewTcPr();
                    cttcpr5.AddNewVMerge().val = ST_Merge.restart;
                    cttcpr5.AddNewVAlign().val = ST_VerticalJc.center;

                    XWPFTableCell cell6 = table1.GetRow(1).GetCell(4);
                    CT_Tc cttc6 = cell6.GetCTTc();
                    CT_TcPr cttcpr6 = cttc6.AddNewTcPr();
                    cttcpr6.AddNewVMerge().val = ST_Merge.@continue;

                    // Data rows again start at 2, below the header and unit rows.
                    int r = 2;
                    foreach (VRFSelector.ViewModel.Model.ReportModel.TotalPipe item in pipe.TotalPiping)
                    {
                        SetTableCellTextForWidth(table1, r, 0, item.PipediaCol, iFontSizeNormal, false, "1750");
                        SetTableCellTextForWidth(table1, r, 1, item.Length, iFontSizeNormal, false, "1750");
                        SetTableCellTextForWidth(table1, r, 2, item.Elbows, iFontSizeNormal, false, "2500");
                        SetTableCellTextForWidth(table1, r, 3, item.Thickness, iFontSizeNormal, false, "1500");
                        SetTableCellTextForWidth(table1, r, 4, item.PipingType, iFontSizeNormal, false, "1500");
                        r++;
                    }
                }

                // Branch entries are key/value pairs: the key goes in column 0 and the value,
                // through ToString, in column 1. The heading number takes the current value of i.
                if (pipe.Branch.Count > 0)
                {
                    strNum = $"{Title}.{i} ";
                    i++;
                    //Branch
                    NewXWPFParagraph(m_Docx, "", iFontSizeNormal, false, "20", ST_Jc.left);
                    NewXWPFParagraph(m_Docx, strNum + LanguageHelper.GetControlLanguage("W12019"), iFontSizeTitle, false, Space2, ST_Jc.left);
                    var table1 = NewXWPFTable(m_Docx, 2, new int[] { 1750, 1750 }, ST_Jc.left);
                    SetTableCellTextForWidth(table1, 0, 0, LanguageHelper.GetControlLanguage("W12015"), iFontSizeNormal, true, "1750");
                    SetTableCellTextForWidth(table1, 0, 1, LanguageHelper.GetControlLanguage("W12014"), iFontSizeNormal, true, "1750");

                    // This table has one header row and no unit row, so data starts at row 1.
                    int r = 1;
                    foreach (var item in pipe.Branch)
                    {
                        SetTableCellTextForWidth(table1, r, 0, item.Key, iFontSizeNormal, false, "1750");
                        SetTableCellTextForWidth(table1, r, 1, item.Value.ToString(), iFontSizeNormal, false, "1750");
                        r++;
                    }
                }


            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
        }
        #endregion

        #region SPECPage
        /// <summary>
        /// Writes the spec section with fixed numbering: Title.1 for refrigerant, Title.2 for
        /// electrical data, and Title.2.1 to Title.2.4 for its four tables. These headings appear
        /// even when a list is empty.
        /// </summary>
        private static void WriteSPECPage(XWPFDocument m_Docx, ACSystem ACSystem, int Title)
        {
            // Unlike the piping page, errors here are logged and rethrown, so the caller sees the
            // failure.
            try
            {
                //SPEC页
                string strNum = string.Empty;
                int index3 = 1;
                int index4 = 1;
                PreferenceUnits units = PageConst.PreferenceUnitsModel.PreferenceInfo.Units;
                // Every table below reads from this one spec object, and a null Spec or null list
                // makes the method throw.
                SPEC Spec = ACSystem.Spec;
                NewXWPFParagraph(m_Docx, "\n", iFontSizeNormal, false, "20", ST_Jc.left);
                NewXWPFParagraph(m_Docx, $"{Title} {ACSystem.System_Name}-SPEC", iFontSizeTitle1, false, Space1, ST_Jc.left);

                NewXWPFParagraph(m_Docx, $"{Title}.1 " + LanguageHelper.GetControlLanguage("W12068"), iFontSizeTitle, false, Space2, ST_Jc.left);

                #region 冷媒信息
                // A single header row and a single value row, because a system has one
                // refrigerant.
                var table1 = NewXWPFTable(m_Docx, 2, new int[] { 2000, 2000 }, ST_Jc.left);
                SetTableCellTextForWidth(table1, 0, 0, LanguageHelper.GetControlLanguage("W12032"), iFontSizeNormal, true, "2000");
                SetTableCellTextForWidth(table1, 0, 1, LanguageHelper.GetControlLanguage("W13041"), iFontSizeNormal, true, "2000");

                SetTableCellTextForWidth(table1, 1, 0, Spec.Refrigerant, iFontSizeNormal, false, "2000");
                // The charging amount and the weight unit are joined with no separator. For
                // example, 12.5 with unit "kg" prints as "12.5kg".
                SetTableCellTextForWidth(table1, 1, 1, Spec.d_RefrigerantChargingAmount + units.WeightUnitStr, iFontSizeNormal, false, "2000");

                // The Title.2 heading comes right after the refrigerant table, and the four
                // electrical tables are numbered under it.
                NewXWPFParagraph(m_Docx, $"{Title}.2 " + LanguageHelper.GetControlLanguage("W12069"), iFontSizeTitle, false, Space2, ST_Jc.left);
                #endregion

                #region 室外机信息
                // index3 stays at 2 for all the sub-subsections below, while index4 counts 1 to 4.
                // The starting values set above are overwritten here before they are used.
                index3 = 2;
                index4 = 1;
                // With Title 4, this gives "4.2.1 ". index4 is then moved on so the next heading
                // gets "4.2.2 ".
                strNum = $"{Title }.{index3.ToString()}.{index4.ToString()} ";
                index4++;
                NewXWPFParagraph(m_Docx, strNum + LanguageHelper.GetControlLanguage("W12070"), iFontSizeT, false, Space3, ST_Jc.left);
                var table2 = NewXWPFTable(m_Docx, 4, new int[] { 1800, 1800, 1800, 1800 }, ST_Jc.left);
                SetTableCellTextForWidth(table2, 0, 0, "ID", iFontSizeNormal, true, "1800");
                SetTableCellTextForWidth(table2, 0, 1, LanguageHelper.GetControlLanguage("W80004"), iFontSizeNormal, true, "1800");
                SetTableCellTextForWidth(table2, 0, 2, LanguageHelper.GetControlLanguage("W12071"), iFontSizeNormal, true, "1800");
                SetTableCellTextForWidth(table2, 0, 3, LanguageHelper.GetControlLanguage("W12072"), iFontSizeNormal, true, "");

                // r is the row cursor shared by every table in this method. It goes back to 1
                // before each table because each table has just one header row.
                int r = 1;
                foreach (var item in Spec.OdusElectric)
                {
                    SetTableCellTextForWidth(table2, r, 0, item.ID, iFontSizeNormal, false, "1800");
                    SetTableCellTextForWidth(table2, r, 1, item.ModelName, iFontSizeNormal, false, "1800");
                    SetTableCellTextForWidth(table2, r, 2, item.Breaker, iFontSizeNormal, false, "1800");
                    SetTableCellTextForWidth(table2, r, 3, item.Wiresectioncores, iFontSizeNormal, false, "1800");
                    r++;
                }

                // An empty paragraph separates two tables that follow each other. Without it, Word
                // may join adjacent tables into one.
                NewXWPFParagraph(m_Docx, "", iFontSizeNormal, false, "20", ST_Jc.left);
                strNum = $"{Title}.{index3.ToString()}.{index4.ToString()} ";
                index4++;
                NewXWPFParagraph(m_Docx, strNum + LanguageHelper.GetControlLanguage("W12073"), iFontSizeT, false, Space3, ST_Jc.left);
                // This table lists outdoor units by model with breaker and wiring columns only,
                // and no ID column.
                var table3 = NewXWPFTable(m_Docx, 3, new int[] { 3000, 2500, 2500 }, ST_Jc.left);
                SetTableCellTextForWidth(table3, 0, 0, LanguageHelper.GetControlLanguage("W80004"), iFontSizeNormal, true, "3000");
                SetTableCellTextForWidth(table3, 0, 1, LanguageHelper.GetControlLanguage("W12071"), iFontSizeNormal, true, "2500");
                SetTableCellTextForWidth(table3, 0, 2, LanguageHelper.GetControlLanguage("W12072"), iFontSizeNormal, true, "2500");
                r = 1;
                foreach (var item in Spec.OdusUnits)
                {
                    SetTableCellTextForWidth(table3, r, 0, item.ModelName, iFontSizeNormal, false, "3000");
                    SetTableCellTextForWidth(table3, r, 1, item.Breaker, iFontSizeNormal, false, "2500");
                    SetTableCellTextForWidth(table3, r, 2, item.Wiresectioncores, iFontSizeNormal, false, "2500");
                    r++;
                }
                #endregion

                #region 室内机信息
                // The heading number is built before the spacer paragraph, but it is written after
                // it, so the spacer does not use a number.
                strNum = $"{Title}.{index3.ToString()}.{index4.ToString()} ";
                index4++;
                NewXWPFParagraph(m_Docx, "", iFontSizeNormal, false, "20", ST_Jc.left);
                NewXWPFParagraph(m_Docx, strNum + LanguageHelper.GetControlLanguage("W12119"), iFontSizeT, false, Space3, ST_Jc.left);
                var table4 = NewXWPFTable(m_Docx, 5, new int[] { 1000, 2000, 2000, 2000,2000 }, ST_Jc.left);
                SetTableCellText(table4, 0, 0, "ID", iFontSizeNormal, true);
                SetTableCellTextForWidth(table4, 0, 1, LanguageHelper.GetControlLanguage("W50015"), iFontSizeNormal, true, "1000");
                SetTableCellTextForWidth(table4, 0, 2, LanguageHelper.GetControlLanguage("W12071"), iFontSizeNormal, true, "2000");
                SetTableCellTextForWidth(table4, 0, 3, LanguageHelper.GetControlLanguage("W12072"), iFontSizeNormal, true, "2000");
                SetTableCellTextForWidth(table4, 0, 4, LanguageHelper.GetControlLanguage("W12075"), iFontSizeNormal, true, "2000");
                r = 1;    
                // Each indoor unit fills one row: ID, model, breaker, wiring and phase, in header
                // order.
                foreach (var item in Spec.IdusUnits)
                {
                    SetTableCellTextForWidth(table4, r, 0, item.ID, iFontSizeNormal, false, "1000");
                    SetTableCellTextForWidth(table4, r, 1, item.ModelName, iFontSizeNormal, false, "2000");
                    SetTableCellTextForWidth(table4, r, 2, item.Breaker, iFontSizeNormal, false, "2000");
                    SetTableCellTextForWidth(table4, r, 3, item.Wiresectioncores, iFontSizeNormal, false, "2000");
                    SetTableCellTextForWidth(table4, r, 4, item.Phase, iFontSizeNormal, false, "2000");
                    r++;
                }

                strNum = $"{Title}.{index3.ToString()}.{index4.ToString()} ";
                index4++;

                NewXWPFParagraph(m_Docx, "", iFontSizeNormal, false, "20", ST_Jc.left);
                NewXWPFParagraph(m_Docx, strNum + LanguageHelper.GetControlLanguage("W12127"), iFontSizeT, false, Space3, ST_Jc.left);


                // The wiring table is a two-column key/value list.
                var table5 = NewXWPFTable(m_Docx, 2, new int[] { 2000, 2000 }, ST_Jc.left);
                SetTableCellTextForWidth(table5, 0, 0, LanguageHelper.GetControlLanguage("W12125"), iFontSizeNormal, true, "2000");
                SetTableCellTextForWidth(table5, 0, 1, LanguageHelper.GetControlLanguage("W12126"), iFontSizeNormal, true, "2000");

                r = 1;
                foreach (var item in Spec.WringUnits)
                {
                    SetTableCellTextForWidth(table5, r, 0, item.Key, iFontSizeNormal, false, "2000");
                    // The length unit is added straight after the value's ToString with no space,
                    // for example "35" and "m" give "35m".
                    SetTableCellTextForWidth(table5, r, 1, item.Value.ToString() + units.LengthUnitStr, iFontSizeNormal, false, "2000");
                    r++;
                }
                #endregion

                // A closing note and a line-break paragraph end the section, which puts space
                // before whatever the caller writes next.
                NewXWPFParagraph(m_Docx, LanguageHelper.GetControlLanguage("W12132"), iFontSizeNormal, false, "20", ST_Jc.left);
                NewXWPFParagraph(m_Docx, "\n", iFontSizeNormal, false, "20", ST_Jc.left);
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
                throw;
            }
        }
        #endregion

        #region DiagramPage
        /// <summary>
        /// Writes a diagram section with two numbered subsections, piping (Title.1) and wiring
        /// (Title.2). Each heading is always written, and each image is added only if its file
        /// exists.
        /// </summary>
        private static void WriteDiagramPage(XWPFDocument m_Docx, ACSystem ACSystem, int iTitle)
        {
            try
            {
                // No leading spacer is written here, so the title follows the previous content
                // directly.
                NewXWPFParagraph(m_Docx, $"{iTitle} {ACSystem.System_Name}-Diagram", iFontSizeTitle1, false, Space1, ST_Jc.left);

                int index3 = 1;
                string strNum = $"{iTitle}.{index3} ";

                // strNum ends in a space and the format adds another, so the heading reads like
                // "5.1  Name-Piping Diagram".
                NewXWPFParagraph(m_Docx, $"{strNum} {ACSystem.System_Name}-Piping Diagram", iFontSizeTitle, false, Space1, ST_Jc.left);
                string pipeDia = ACSystem.Pipe.PipeDiagramFilePath;
                // File.Exists returns false for a null, empty or missing path, so a diagram that
                // was never produced leaves just its heading, with no error.
                if (System.IO.File.Exists(pipeDia))
                {

                    AddDocumentImage(m_Docx, pipeDia, ST_Jc.center);
                }

                // A line-break paragraph separates the piping image from the wiring heading.
                NewXWPFParagraph(m_Docx, "\n", iFontSizeNormal, false, "20", ST_Jc.left);
                index3++;
                strNum = $"{iTitle}.{index3} ";
                NewXWPFParagraph(m_Docx, $"{strNum} {ACSystem.System_Name}-Wiring Diagram", iFontSizeTitle, false, Space1, ST_Jc.left);
                string wiringDia = ACSystem.WringDiagramFilePath;
                if (System.IO.File.Exists(wiringDia))
                {
                    AddDocumentImage(m_Docx, wiringDia, ST_Jc.center);
                }

            }
            catch (Exception ex)
            {
                // Logged at Fatal level and rethrown, so image-loading errors reach the caller.
                VRFHelper.Logger.Log(LogType.Fatal, ex);
                throw;
            }
        }
        #endregion

        #region 功能封装

        #region  封装字体格式
        /// <summary>
        /// 添加标题字体格式
        /// </summary>
        private static XWPFParagraph NewTitleXWPFParagraph(XWPFDocument m_Docx, string strText, int FontSize,
                                                           bool tfBold = false, string line = "20", ST_Jc st_jc = ST_Jc.left)
        {
            // Appends a new paragraph element straight to the document body. It is then wrapped in
            // an XWPFParagraph so that runs can be added through the user model.
            CT_P ctP = m_Docx.Document.body.AddNewP();

            ctP.AddNewPPr().AddNewJc().val = st_jc;
            // With the "auto" rule, the spacing value is read in 240ths of a line.
            ctP.AddNewPPr().AddNewSpacing().line = line; //设定段落行间距
            ctP.AddNewPPr().AddNewSpacing().lineRule = ST_LineSpacingRule.auto;
            XWPFParagraph pj = new XWPFParagraph(ctP, m_Docx);
            // A new paragraph has no runs, so one is created here. All font settings and text go
            // on this first run.
            if (pj.Runs.Count == 0)
            {
                pj.CreateRun();
            }
            XWPFRun xrun = pj.Runs[0];        //得到第一个run
            //设置中英文字体
            xrun.GetCTR().AddNewRPr().AddNewRFonts().ascii = "Arial";          //英文、数字字体
            xrun.GetCTR().AddNewRPr().AddNewRFonts().eastAsia = "Microsoft YaHei";   //中文字体
            xrun.GetCTR().AddNewRPr().AddNewRFonts().hint = ST_Hint.eastAsia;     //选择中文的范围
            // Word stores font size in half-points, so a FontSize of 21 displays as 10.5 pt. The
            // complex-script size is set the same way.
            xrun.GetCTR().AddNewRPr().AddNewSz().val = (ulong)FontSize;  //大小
            xrun.GetCTR().AddNewRPr().AddNewSzCs().val = (ulong)FontSize;

            xrun.GetCTR().AddNewRPr().AddNewB().val = tfBold;          //是否加粗
            // The blue color is the only difference from NewXWPFParagraph.
            xrun.GetCTR().AddNewRPr().AddNewColor().val = "Blue";
            // A null text leaves the run empty. An empty string writes empty text. Either way the
            // result is a blank paragraph.
            if (strText != null)
            {
                xrun.SetText(strText);//设置内容
            }
            return pj;
        }

        /// <summary>
        /// 添加正文字体格式
        /// </summary>
        private static XWPFParagraph NewXWPFParagraph(XWPFDocument m_Docx, string strText, int FontSize,
                                                      bool tfBold = false, string line = "20", ST_Jc st_jc = ST_Jc.left)
        {
            // Appends a body-text paragraph with the same fonts, size and spacing as the title
            // helper but without a color. The page methods use it for headings, notes and blank
            // spacer paragraphs ("" or "\n").
            CT_P ctP = m_Docx.Document.body.AddNewP();

            ctP.AddNewPPr().AddNewJc().val = st_jc;
            ctP.AddNewPPr().AddNewSpacing().line = line;  //设定段落行间距
            ctP.AddNewPPr().AddNewSpacing().lineRule = ST_LineSpacingRule.auto;
            XWPFParagraph pj = new XWPFParagraph(ctP, m_Docx);
            // The first run is created here when missing, and all formatting below goes onto it.
            if (pj.Runs.Count == 0)
            {
                pj.CreateRun();
            }
            XWPFRun xrun = pj.Runs[0];        //得到第一个run
                                              //设置中英文字体
            xrun.GetCTR().AddNewRPr().AddNewRFonts().ascii = "Arial";          //英文、数字字体
            xrun.GetCTR().AddNewRPr().AddNewRFonts().eastAsia = "Microsoft YaHei";   //中文字体
            xrun.GetCTR().AddNewRPr().AddNewRFonts().hint = ST_Hint.eastAsia;     //选择中文的范围
            xrun.GetCTR().AddNewRPr().AddNewSz().val = (ulong)FontSize;
            xrun.GetCTR().AddNewRPr().AddNewSzCs().val = (ulong)FontSize;

            xrun.GetCTR().AddNewRPr().AddNewB().val = tfBold;          //是否加粗

            // Callers pass "" or "\n" to make spacer paragraphs, and null would give an empty run
            // as well.
            if (strText != null)
            {
                xrun.SetText(strText);//设置内容
            }
            return pj;
        }
        #endregion

        #region 添加图片
        /// <summary>
        /// Adds an image file as a picture in a new paragraph with the given alignment. It opens
        /// the file as a stream for the picture data and loads it separately with System.Drawing to
        /// read its pixel size, which sets the displayed size in EMUs (914400 per inch).
        /// </summary>
        private static void AddDocumentImage(XWPFDocument m_Docx, string strImageName, ST_Jc aglin)
        {
            using (FileStream fs = new FileStream(strImageName, FileMode.Open, FileAccess.Read))
            {
                CT_P ctP = m_Docx.Document.body.AddNewP();
                ctP.AddNewPPr().AddNewJc().val = aglin; ;
                XWPFParagraph para = new XWPFParagraph(ctP, m_Docx);
                XWPFRun run = para.CreateRun();
                string strFileName = System.IO.Path.GetFileName(strImageName);
                string picType = System.IO.Path.GetExtension(strImageName);
                int format = 0;
                // The extension is compared in upper case. Only ".PNG" maps to PNG; ".JPG",
                // ".JPEG" and any other extension are all declared as JPEG.
                switch (picType.ToUpper())
                {
                    case ".PNG":
                        format = (int)NPOI.XWPF.UserModel.PictureType.PNG;
                        break;
                    case ".JPG":
                    case ".JPEG":
                        format = (int)NPOI.XWPF.UserModel.PictureType.JPEG;
                        break;
                    default:
                        format = (int)NPOI.XWPF.UserModel.PictureType.JPEG;
                        break;
                }
                // The image is loaded only to read its pixel size. pix is the height-to-width
                // ratio, so an image 2000 wide and 1500 high gives 0.75.
                System.Drawing.Image imags = System.Drawing.Image.FromFile(strImageName);
                var pix = (double)imags.Height / (double)imags.Width;
                //1,宽高都超过
                if (imags.Width > m_ImgMaxWidth)
                {
                    //高也超过最大值
                    if (imags.Height > m_ImgMaxHeight)
                    {
                        // Both quotients use integer division before they become doubles. For
                        // 2000×1500, wan = 87000/1500 = 58 and height = 60000/2000 = 30. Since 58
                        // > 30, the width is fixed at 5,715,000 EMU (6.25 in) and the height is
                        // 5,715,000×0.75 = 4,286,250.
                        double wan = 87000 / imags.Height;
                        double height = 60000 / imags.Width;
                        if (wan > height)
                        {
                            run.AddPicture(fs, format, strFileName, 571500 * 10, (int)(571500 * 10 * pix));
                        }
                        else
                        {
                            // In this branch the height is fixed at 8,286,750 EMU and the width
                            // comes from dividing by the ratio, which keeps the aspect ratio.
                            run.AddPicture(fs, format, strFileName, (int)(828675 * 10 / pix), 828675 * 10);
                        }

                    }
                    //只宽超过
                    else
                    {
                        // When only the width is too large, the picture is given a fixed 5,040,000
                        // × 3,000,000 EMU box whatever the image's own aspect ratio is.
                        run.AddPicture(fs, format, strFileName, 504000 * 10, 300000 * 10);

                    }
                }
                //宽没超过
                //2.只高超过或者都没超过
                else
                {
                    //高超过
                    if (imags.Height > m_ImgMaxHeight)
                    {
                        // The image is scaled by the ratio of the maximum height to its actual
                        // height, at 10000 EMU per pixel. For example, with a maximum of 600, an
                        // image 400×800 scales by 0.75 to 3,000,000 × 6,000,000 EMU.
                        var pixheight = (double)m_ImgMaxHeight / imags.Height;
                        run.AddPicture(fs, format, strFileName, (int)Math.Floor((imags.Width * 10000d * pixheight)), (int)Math.Floor((imags.Height * pixheight) * 10000d));
                    }
                    //都没超过弄的是原图
                    else
                    {
                        // Each pixel maps to 10000 EMU, so a 400×300 image becomes 4,000,000 ×
                        // 3,000,000 EMU.
                        run.AddPicture(fs, format, strFileName, (int)Math.Floor((imags.Width * 10000d)), (int)Math.Floor(imags.Height * 10000d));
                    }
                }

                // The System.Drawing image holds its file open until it is disposed. The stream is
                // closed here too, and the using block disposes it again on exit.
                imags.Dispose();
                fs.Close();
                fs.Dispose();
            }
        }
        #endregion

        #endregion
    }
}
