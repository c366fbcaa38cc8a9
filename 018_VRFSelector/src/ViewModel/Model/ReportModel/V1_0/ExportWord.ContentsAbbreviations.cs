/*
 * Writes two front sections of a portrait report into a DocX document: a table of contents and a
 * numbered table of symbols and abbreviations. The contents section always starts with chapter 1,
 * then adds rows for chapters 2–9 and the sub-chapters of 2 and 3, each only when its flag in
 * chapterSeting.Chapter is set. Chapter numbers come from the head of a shared list, so a skipped
 * chapter leaves no gap in the numbering. The abbreviations section builds a header row and one
 * row per dictionary entry through the shared SetTableStyle, SetTableBorder and SetCellStyle
 * helpers. Both sections end with a page break, so whatever is written next starts on a new page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Xceed.Words.NET;
using VRFSelector.Common;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    public partial class ExportWord
    {
        /// <summary>
        /// 竖版报告->目录
        /// </summary>
        /// <param name="document"></param>
        private static void WriteCatalogForPortrait(DocX document)
        {
            // The heading paragraph is styled Heading1 and filled with the localized title text
            // before the table is added below it.
            Paragraph pgCatalog = document.InsertParagraph();
            //目录 
            pgCatalog.StyleName = "Heading1";
            pgCatalog.Alignment = Alignment.left;
            pgCatalog.Append(LanguageHelper.GetControlLanguage("R0058"))
                .Font(_strFontFamily).FontSize(_iFontSizeOne).Bold().Color(_colorTitle);
            pgCatalog.IndentationFirstLine = 1;

            // This empty paragraph is only an anchor: the contents table is inserted after it
            // rather than inside it.
            Paragraph pg = document.InsertParagraph();
            Table tCatalog = null;
            // The table always has 19 rows, which equals the most entries this method can write:
            // chapter 1, chapter 2 with 3 sub-chapters, chapter 3 with 7 sub-chapters, and
            // chapters 4 to 9. That is 1 + 4 + 8 + 5 + 1 = 19. When some flags are off, the rows
            // after the last entry stay empty.
            tCatalog = pg.InsertTableAfterSelf(19, 1);
            // NoNumber is the index of the next free row. Every entry written increments it, so
            // the entries fill rows from the top with no blank rows between them.
            int NoNumber = 0;
            // Top-level chapters use a first-line indent of 2 and margins of 6. Sub-chapters use 3
            // and 4, which gives them a visible one-step indent in the contents.
            tCatalog.Rows[NoNumber].Cells[0].Paragraphs[0].IndentationFirstLine = 2;

            //设置单元格的上下边距
            tCatalog.Rows[NoNumber].Cells[0].MarginTop = 6;
            tCatalog.Rows[NoNumber].Cells[0].MarginBottom = 6;

            // Chapter 1 is written without checking any flag and has a fixed "1. " prefix. Its
            // text matches the heading that WriteAbbreviationsForPortrait writes.
            tCatalog.Rows[NoNumber].Cells[0].Paragraphs[0]
                .Append("1. " + LanguageHelper.GetControlLanguage("R001"))
                .Font(_strFontFamily).FontSize(14);
            NoNumber++;

            // These are the display numbers for the chapters that are switched on. Each enabled
            // chapter from 2 to 8 uses list[0] and then removes it. For example, if chapter2 is
            // off and chapter3 is on, chapter 3 is listed as "2.". There are seven entries for
            // seven chapters, so list[0] never runs out.
            List<string> list = new List<string>();
            list.Add("2.");
            list.Add("3.");
            list.Add("4.");
            list.Add("5.");
            list.Add("6.");
            list.Add("7.");
            list.Add("8.");
            if (chapterSeting.Chapter.chapter2)
            {

                tCatalog.Rows[NoNumber].Cells[0].Paragraphs[0].IndentationFirstLine = 2;

                //设置单元格的上下边距
                tCatalog.Rows[NoNumber].Cells[0].MarginTop = 6;
                tCatalog.Rows[NoNumber].Cells[0].MarginBottom = 6;

                // Builds a label such as "2. " followed by the localized title. Only this entry
                // uses list[0] for now; it is removed after the sub-chapters, which read the same
                // number.
                tCatalog.Rows[NoNumber].Cells[0].Paragraphs[0]
                    .Append(list[0].TrimEnd() + " " + LanguageHelper.GetControlLanguage("R002"))
                    .Font(_strFontFamily).FontSize(14);
                NoNumber++;

                // Sub-chapter numbers work the same way inside chapter 2: each enabled sub-chapter
                // takes the head of chapter2SubNumbers and removes it. Sub-chapters are listed only when their
                // parent chapter is enabled.
                List<string> chapter2SubNumbers = new List<string>();
                chapter2SubNumbers.Add("1");
                chapter2SubNumbers.Add("2");
                chapter2SubNumbers.Add("3");
                if (chapterSeting.Chapter.chapter2_1)
                {
                    tCatalog.Rows[NoNumber].Cells[0].Paragraphs[0].IndentationFirstLine = 3;

                    //设置单元格的上下边距
                    tCatalog.Rows[NoNumber].Cells[0].MarginTop = 4;
                    tCatalog.Rows[NoNumber].Cells[0].MarginBottom = 4;

                    // The sub-number is joined to the chapter number without a separator, so "2."
                    // plus "1" gives "2.1". This works only because the chapter strings already
                    // end with a dot.
                    tCatalog.Rows[NoNumber].Cells[0].Paragraphs[0]
                            .Append(list[0].TrimEnd() + chapter2SubNumbers[0].TrimEnd() + " " + LanguageHelper.GetControlLanguage("W12034"))
                            .Font(_strFontFamily).FontSize(14);
                    NoNumber++;
                    // Removing the head means the next enabled sub-chapter becomes .1 if this one
                    // was skipped. Disabling 2_1 but enabling 2_2 gives "2.1" for the 2_2 entry.
                    chapter2SubNumbers.Remove(chapter2SubNumbers[0]);
                }
                if (chapterSeting.Chapter.chapter2_2)
                {

                    tCatalog.Rows[NoNumber].Cells[0].Paragraphs[0].IndentationFirstLine = 3;

                    //设置单元格的上下边距
                    tCatalog.Rows[NoNumber].Cells[0].MarginTop = 4;
                    tCatalog.Rows[NoNumber].Cells[0].MarginBottom = 4;

                    tCatalog.Rows[NoNumber].Cells[0].Paragraphs[0]
                        .Append(list[0].TrimEnd() + chapter2SubNumbers[0].TrimEnd() + " " + LanguageHelper.GetControlLanguage("RT0017"))
                        .Font(_strFontFamily).FontSize(14);
                    NoNumber++;
                    chapter2SubNumbers.Remove(chapter2SubNumbers[0]);
                }
                // This is the last possible sub-chapter of chapter 2. Three numbers were prepared
                // for three flags, so chapter2SubNumbers[0] always exists here.
                if (chapterSeting.Chapter.chapter2_3)
                {

                    tCatalog.Rows[NoNumber].Cells[0].Paragraphs[0].IndentationFirstLine = 3;

                    //设置单元格的上下边距
                    tCatalog.Rows[NoNumber].Cells[0].MarginTop = 4;
                    tCatalog.Rows[NoNumber].Cells[0].MarginBottom = 4;


                    tCatalog.Rows[NoNumber].Cells[0].Paragraphs[0]
                        .Append(list[0].TrimEnd() + chapter2SubNumbers[0].TrimEnd() + " " + LanguageHelper.GetControlLanguage("RT0027"))
                        .Font(_strFontFamily).FontSize(14);
                    NoNumber++;
                    chapter2SubNumbers.Remove(chapter2SubNumbers[0]);
                }
                // The chapter number is removed only after all sub-chapters have been written,
                // because each sub-chapter label reads list[0] as its prefix.
                list.Remove(list[0]);
            }
            // Chapter 3 works like chapter 2: the parent row comes first, then its enabled
            // sub-chapters, then its number is released for the next chapter.
            if (chapterSeting.Chapter.chapter3)
            {
                tCatalog.Rows[NoNumber].Cells[0].Paragraphs[0].IndentationFirstLine = 2;

                //设置单元格的上下边距
                tCatalog.Rows[NoNumber].Cells[0].MarginTop = 6;
                tCatalog.Rows[NoNumber].Cells[0].MarginBottom = 6;

                tCatalog.Rows[NoNumber].Cells[0].Paragraphs[0]
                    .Append(list[0].TrimEnd() + " " + LanguageHelper.GetControlLanguage("W12033"))
                    .Font(_strFontFamily).FontSize(14);
                NoNumber++;

                // There are seven sub-numbers for the seven Vchapter3_x flags checked below, so
                // each enabled sub-chapter always finds a head entry.
                List<string> chapter3SubNumbers = new List<string>();
                chapter3SubNumbers.Add("1");
                chapter3SubNumbers.Add("2");
                chapter3SubNumbers.Add("3");
                chapter3SubNumbers.Add("4");
                chapter3SubNumbers.Add("5");
                chapter3SubNumbers.Add("6");
                chapter3SubNumbers.Add("7");
                // The sub-chapter flags of chapter 3 carry a V prefix, unlike those of chapter 2.
                // They are read only inside this block, so they have no effect when chapter3 is
                // off.
                if (chapterSeting.Chapter.Vchapter3_1)
                {

                    tCatalog.Rows[NoNumber].Cells[0].Paragraphs[0].IndentationFirstLine = 3;

                    //设置单元格的上下边距
                    tCatalog.Rows[NoNumber].Cells[0].MarginTop = 4;
                    tCatalog.Rows[NoNumber].Cells[0].MarginBottom = 4;

                    tCatalog.Rows[NoNumber].Cells[0].Paragraphs[0]
                        .Append(list[0].TrimEnd() + chapter3SubNumbers[0].TrimEnd() + " " + LanguageHelper.GetControlLanguage("RT0025"))
                        .Font(_strFontFamily).FontSize(14);
                    NoNumber++;
                    chapter3SubNumbers.Remove(chapter3SubNumbers[0]);
                }
                if (chapterSeting.Chapter.Vchapter3_2)
                {

                    tCatalog.Rows[NoNumber].Cells[0].Paragraphs[0].IndentationFirstLine = 3;

                    //设置单元格的上下边距
                    tCatalog.Rows[NoNumber].Cells[0].MarginTop = 4;
                    tCatalog.Rows[NoNumber].Cells[0].MarginBottom = 4;

                    tCatalog.Rows[NoNumber].Cells[0].Paragraphs[0]
                        .Append(list[0].TrimEnd() + chapter3SubNumbers[0].TrimEnd() + " " + LanguageHelper.GetControlLanguage("RT0011"))
                        .Font(_strFontFamily).FontSize(14);
                    NoNumber++;
                    chapter3SubNumbers.Remove(chapter3SubNumbers[0]);
                }
                if (chapterSeting.Chapter.Vchapter3_3)
                {
                    tCatalog.Rows[NoNumber].Cells[0].Paragraphs[0].IndentationFirstLine = 3;

                    //设置单元格的上下边距
                    tCatalog.Rows[NoNumber].Cells[0].MarginTop = 4;
                    tCatalog.Rows[NoNumber].Cells[0].MarginBottom = 4;

                    tCatalog.Rows[NoNumber].Cells[0].Paragraphs[0]
                        .Append(list[0].TrimEnd() + chapter3SubNumbers[0].TrimEnd() + " " + LanguageHelper.GetControlLanguage("RT0012"))
                        .Font(_strFontFamily).FontSize(14);
                    NoNumber++;
                    chapter3SubNumbers.Remove(chapter3SubNumbers[0]);
                }
                if (chapterSeting.Chapter.Vchapter3_4)
                {

                    tCatalog.Rows[NoNumber].Cells[0].Paragraphs[0].IndentationFirstLine = 3;

                    //设置单元格的上下边距
                    tCatalog.Rows[NoNumber].Cells[0].MarginTop = 4;
                    tCatalog.Rows[NoNumber].Cells[0].MarginBottom = 4;

                    tCatalog.Rows[NoNumber].Cells[0].Paragraphs[0]
                        .Append(list[0].TrimEnd() + chapter3SubNumbers[0].TrimEnd() + " " + LanguageHelper.GetControlLanguage("W60003"))
                        .Font(_strFontFamily).FontSize(14);
                    NoNumber++;
                    chapter3SubNumbers.Remove(chapter3SubNumbers[0]);
                }
                if (chapterSeting.Chapter.Vchapter3_5)
                {

                    tCatalog.Rows[NoNumber].Cells[0].Paragraphs[0].IndentationFirstLine = 3;

                    //设置单元格的上下边距
                    tCatalog.Rows[NoNumber].Cells[0].MarginTop = 4;
                    tCatalog.Rows[NoNumber].Cells[0].MarginBottom = 4;

                    tCatalog.Rows[NoNumber].Cells[0].Paragraphs[0]
                        .Append(list[0].TrimEnd() + chapter3SubNumbers[0].TrimEnd() + " " + LanguageHelper.GetControlLanguage("W60004"))
                        .Font(_strFontFamily).FontSize(14);
                    NoNumber++;
                    chapter3SubNumbers.Remove(chapter3SubNumbers[0]);
                }
                if (chapterSeting.Chapter.Vchapter3_6)
                {

                    tCatalog.Rows[NoNumber].Cells[0].Paragraphs[0].IndentationFirstLine = 3;

                    //设置单元格的上下边距
                    tCatalog.Rows[NoNumber].Cells[0].MarginTop = 4;
                    tCatalog.Rows[NoNumber].Cells[0].MarginBottom = 4;


                    tCatalog.Rows[NoNumber].Cells[0].Paragraphs[0]
                        .Append(list[0].TrimEnd() + chapter3SubNumbers[0].TrimEnd() + " " + LanguageHelper.GetControlLanguage("R0088"))
                        .Font(_strFontFamily).FontSize(14);
                    NoNumber++;
                    chapter3SubNumbers.Remove(chapter3SubNumbers[0]);
                }
                if (chapterSeting.Chapter.Vchapter3_7)
                {

                    tCatalog.Rows[NoNumber].Cells[0].Paragraphs[0].IndentationFirstLine = 3;

                    //设置单元格的上下边距
                    tCatalog.Rows[NoNumber].Cells[0].MarginTop = 4;
                    tCatalog.Rows[NoNumber].Cells[0].MarginBottom = 4;

                    tCatalog.Rows[NoNumber].Cells[0].Paragraphs[0]
                        .Append(list[0].TrimEnd() + chapter3SubNumbers[0].TrimEnd() + " " + LanguageHelper.GetControlLanguage("RT0010"))
                        .Font(_strFontFamily).FontSize(14);
                    NoNumber++;
                    chapter3SubNumbers.Remove(chapter3SubNumbers[0]);
                }

                // Released after the sub-chapters for the same reason as chapter 2's number.
                list.Remove(list[0]);
            }
            // Chapters 4 to 8 have no sub-chapters. Each writes one top-level row and then
            // releases its number right away.
            if (chapterSeting.Chapter.chapter4)
            {
                tCatalog.Rows[NoNumber].Cells[0].Paragraphs[0].IndentationFirstLine = 2;

                //设置单元格的上下边距
                tCatalog.Rows[NoNumber].Cells[0].MarginTop = 6;
                tCatalog.Rows[NoNumber].Cells[0].MarginBottom = 6;

                tCatalog.Rows[NoNumber].Cells[0].Paragraphs[0]
                    .Append(list[0].TrimEnd() + " " + LanguageHelper.GetControlLanguage("R0098"))
                    .Font(_strFontFamily).FontSize(14);
                NoNumber++;
                // After this removal the next enabled chapter takes the following number. For
                // example, with chapters 2 and 3 both off, chapter 4 shows "2." and chapter 5
                // shows "3.".
                list.Remove(list[0]);
            }
            if (chapterSeting.Chapter.chapter5)
            {
                tCatalog.Rows[NoNumber].Cells[0].Paragraphs[0].IndentationFirstLine = 2;

                //设置单元格的上下边距
                tCatalog.Rows[NoNumber].Cells[0].MarginTop = 6;
                tCatalog.Rows[NoNumber].Cells[0].MarginBottom = 6;

                tCatalog.Rows[NoNumber].Cells[0].Paragraphs[0]
                    .Append(list[0].TrimEnd() + " " + LanguageHelper.GetControlLanguage("R0091"))
                    .Font(_strFontFamily).FontSize(14);
                NoNumber++;
                list.Remove(list[0]);
            }
            if (chapterSeting.Chapter.chapter6)
            {
                tCatalog.Rows[NoNumber].Cells[0].Paragraphs[0].IndentationFirstLine = 2;

                //设置单元格的上下边距
                tCatalog.Rows[NoNumber].Cells[0].MarginTop = 6;
                tCatalog.Rows[NoNumber].Cells[0].MarginBottom = 6;

                tCatalog.Rows[NoNumber].Cells[0].Paragraphs[0]
                    .Append(list[0].TrimEnd() + " " + LanguageHelper.GetControlLanguage("R0054"))
                    .Font(_strFontFamily).FontSize(14);
                NoNumber++;
                list.Remove(list[0]);
            }
            if (chapterSeting.Chapter.chapter7)
            {
                tCatalog.Rows[NoNumber].Cells[0].Paragraphs[0].IndentationFirstLine = 2;

                //设置单元格的上下边距
                tCatalog.Rows[NoNumber].Cells[0].MarginTop = 6;
                tCatalog.Rows[NoNumber].Cells[0].MarginBottom = 6;

                tCatalog.Rows[NoNumber].Cells[0].Paragraphs[0]
                    .Append(list[0].TrimEnd() + " " + LanguageHelper.GetControlLanguage("R0055"))
                    .Font(_strFontFamily).FontSize(14);
                NoNumber++;
                list.Remove(list[0]);
            }
            // Chapter 8 is the last chapter to use the list. If every earlier chapter is on, it
            // takes "8." and the list is left empty.
            if (chapterSeting.Chapter.chapter8)
            {
                tCatalog.Rows[NoNumber].Cells[0].Paragraphs[0].IndentationFirstLine = 2;

                //设置单元格的上下边距
                tCatalog.Rows[NoNumber].Cells[0].MarginTop = 6;
                tCatalog.Rows[NoNumber].Cells[0].MarginBottom = 6;

                tCatalog.Rows[NoNumber].Cells[0].Paragraphs[0]
                    .Append(list[0].TrimEnd() + " " + LanguageHelper.GetControlLanguage("RT0016"))
                    .Font(_strFontFamily).FontSize(14);
                NoNumber++;
                list.Remove(list[0]);
            }
            // Chapter 9 does not use the numbering list. Its label is built from a localized
            // prefix, a ". " and a localized title, and nothing is removed afterwards.
            if (chapterSeting.Chapter.chapter9)
            {
                tCatalog.Rows[NoNumber].Cells[0].Paragraphs[0].IndentationFirstLine = 2;

                //设置单元格的上下边距
                tCatalog.Rows[NoNumber].Cells[0].MarginTop = 6;
                tCatalog.Rows[NoNumber].Cells[0].MarginBottom = 6;

                tCatalog.Rows[NoNumber].Cells[0].Paragraphs[0]
                    .Append(LanguageHelper.GetControlLanguage("RT0030") + ". " + LanguageHelper.GetControlLanguage("W12006"))
                    .Font(_strFontFamily).FontSize(14);
                NoNumber++;
            }
            // The single column is set to 100 percent of a 770 total width, so every contents row
            // spans the same full width.
            tCatalog.SetWidthsPercentage(new float[] { 100 }, 770f);
            // The page break ensures the next section starts on a new page after the contents.
            tCatalog.InsertPageBreakAfterSelf();
        }



        /// <summary>
        /// 符号缩写
        /// </summary>
        /// <param name="document"></param>
        /// <param name="abbreviations"></param>
        private static void WriteAbbreviationsForPortrait(DocX document, Dictionary<string, string> abbreviations)
        {
            // The heading uses the fixed text "1. " plus R001, the same text as the first contents
            // row, so the contents and this section agree.
            Paragraph pagbreviationsTitle = document.InsertParagraph();
            SetTitleStyle(pagbreviationsTitle, "Heading1", "1. " + LanguageHelper.GetControlLanguage("R001"),
                _strFontFamily, _iFontSizeOne, _colorTitle);

            Paragraph pagbreviations = document.InsertParagraph();


            // One row is added for the header, so a dictionary with n entries gives n + 1 rows.
            // With an empty dictionary the table has only the header row. The three columns are
            // the serial number, the key and the value.
            Table tabbreviations = pagbreviations.InsertTableAfterSelf(abbreviations.Count + 1, 3);
            // The relative widths 4:10:50 give the serial column the least space and the
            // description column the most, scaled to _tableTotalWidth.
            SetTableStyle(tabbreviations, new float[] { 4, 10, 50 }, _tableTotalWidth);
            SetTableBorder(tabbreviations);
            // Marking row 0 as a table header makes Word repeat it at the top of each page when
            // the table spans several pages.
            tabbreviations.Rows[0].TableHeader = true;
            // The three header cells are written in bold with _colorTable. Data rows below use
            // non-bold text and _colorFont, both at size 9.
            SetCellStyle(tabbreviations, 0, 0, LanguageHelper.GetControlLanguage("R003"),
                _strFontFamily, 9, Alignment.left,
                VerticalAlignment.Center, true, _colorTable);
            SetCellStyle(tabbreviations, 0, 1, LanguageHelper.GetControlLanguage("R0065"), _strFontFamily, 9, Alignment.left,
                VerticalAlignment.Center, true, _colorTable);
            SetCellStyle(tabbreviations, 0, 2, LanguageHelper.GetControlLanguage("R0066"), _strFontFamily, 9,
                Alignment.left, VerticalAlignment.Center, true, _colorTable);
            // The variable number serves as both the row index and the displayed serial. Row 0 is
            // the header, so the first entry goes to row 1 and shows "1". Two entries fill rows 1
            // and 2 with "1" and "2".
            int number = 1;
            // Rows follow the dictionary's enumeration order. Each entry's key goes in column 1
            // and its value in column 2.
            foreach (KeyValuePair<string, string> item in abbreviations)
            {

                SetCellStyle(tabbreviations, number, 0, Convert.ToString(number),
                   _strFontFamily, 9, Alignment.left,
                   VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(tabbreviations, number, 1, item.Key, _strFontFamily, 9, Alignment.left,
                   VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(tabbreviations, number, 2, item.Value, _strFontFamily, 9,
                    Alignment.left, VerticalAlignment.Center, false, _colorFont);
                // Incremented only after all three cells are written, so the last entry lands in
                // row abbreviations.Count, the table's final row.
                number += 1;
            }
            // The page break after the table starts the following content on a fresh page, as in
            // the contents section.
            tabbreviations.InsertPageBreakAfterSelf();
        }
    }
}
