/*
 * Builds the cover page and the running header and footer of a Word report with Xceed DocX.
 * WriteCoverPage writes into the document body in a fixed order: a logo and version table, an
 * optional cover disclaimer footer, a shaded title band, then project, client and designer tables
 * filled from coverInfo with localized labels, and finally a page break. getHeaderAndFooter
 * rebuilds a header and footer passed in by the caller: a logo and page-number table goes into the
 * header, and the disclaimer optionally goes into the footer. Both methods read the class-level
 * _strFontFamily, _commonBorder, _colorTable and configInfo. Both show the footer only when
 * showFooter is exactly the string "true".
 */
using System;
using System.Linq;
using VRFCommon;
using System.Drawing;
using System.Drawing.Imaging;
using VRFSelector.Common;
using System.Windows.Forms;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    public partial class ExportWord
    {
        #region 新建报告封面页
        /// <summary>
        /// 新建报告封面页
        /// </summary>
        /// <param name="document"></param>
        /// <param name="coverInfo"></param>
        /// <param name="showFooter"></param>
        private static void WriteCoverPage(Xceed.Words.NET.DocX document, CoverInfo coverInfo, string showFooter)
        {
            // Setting DifferentFirstPage makes the first page, which is the cover, use the First
            // header and footer. Later pages get the default ones, which getHeaderAndFooter fills.
            document.AddHeaders();                      //页眉背景
            document.DifferentFirstPage = true;

            #region 商标和版本号
            // Each block of the cover is a table placed right after its own newly inserted
            // paragraph. The Position value given to that paragraph differs per block: 0, 55, 50,
            // 20 and 20.
            Xceed.Words.NET.Paragraph ParagraphLogo = document.InsertParagraph();                 //插入图片
            Xceed.Words.NET.Paragraph ParagraphUnderline = ParagraphLogo.UnderlineStyle(Xceed.Words.NET.UnderlineStyle.singleLine);
            ParagraphUnderline.Position(0);
            // This 1×2 table holds the logo in cell 0 and the software name and version in cell 1.
            // AutoFit.Window stretches it to the page width.
            Xceed.Words.NET.Table TableLogo = ParagraphUnderline.InsertTableAfterSelf(1, 2);
            TableLogo.AutoFit = Xceed.Words.NET.AutoFit.Window;
            Xceed.Words.NET.Paragraph LeftParagraph = TableLogo.Rows[0].Cells[0].Paragraphs[0];
            //插入logo
            Xceed.Words.NET.Image imgLogo = document.AddImage(Application.StartupPath + @"\Resourse\Image\Brand\CompanyLogo.jpg");
            Xceed.Words.NET.Picture pictureLogo = imgLogo.CreatePicture();
            // picLogo_WH() returns width at index 0 and height at index 1. The header logo uses
            // the same pair, so both logos come out the same size.
            pictureLogo.Width = configInfo.picLogo_WH()[0];
            pictureLogo.Height = configInfo.picLogo_WH()[1];
            LeftParagraph.InsertPicture(pictureLogo, 0);
            //插入LOGO名称
            Xceed.Words.NET.Paragraph logoNameParagraph = TableLogo.Rows[0].Cells[1].Paragraphs[0];

            // The trailing space keeps the name and version apart on one line. The name is 11pt
            // bold italic and the version is 9pt italic.
            logoNameParagraph.Append(configInfo.SoftName() + " ").Font(_strFontFamily).FontSize(11).Italic().Bold();
            logoNameParagraph.Append(coverInfo.m_Version).Font(_strFontFamily).FontSize(9).Italic();
            logoNameParagraph.Alignment = Xceed.Words.NET.Alignment.right;
            #endregion

            #region 封面页脚

            #region 报告底部页脚

            // The literal comes first, so a null showFooter simply skips the block. The match is
            // case-sensitive, so "True" also skips it.
            if ("true".Equals(showFooter))
            {
                //报告页脚
                document.AddFooters();
                // Because DifferentFirstPage is set, Footers.First shows only on the cover. Later
                // pages get their disclaimer from getHeaderAndFooter.
                Xceed.Words.NET.Footer footer = document.Footers.First;

                Xceed.Words.NET.Paragraph _FooterParagraph = footer.InsertParagraph();
                _FooterParagraph.Append(LanguageHelper.GetControlLanguage("Disclaimer")).Font(_strFontFamily).FontSize(9);//增加LOGO侵权申明
                _FooterParagraph.Alignment = Xceed.Words.NET.Alignment.center;
            }

            #endregion
            
            #endregion

            #region 封面标题
            // The title band is a single-cell table that spans the window width.
            Xceed.Words.NET.Paragraph Paragraph2 = document.InsertParagraph();
            Paragraph2.Position(55);
            Xceed.Words.NET.Table Table2 = Paragraph2.InsertTableAfterSelf(1, 1);
            Table2.AutoFit = Xceed.Words.NET.AutoFit.Window;

            Xceed.Words.NET.Cell cell_LastName = Table2.Rows[0].Cells[0];
            // The cell gets an added paragraph rather than text in its Paragraphs[0]. The title is
            // centered 36pt bold, and the cell shading uses _colorTable.
            Xceed.Words.NET.Paragraph LastName_paragraph = cell_LastName.InsertParagraph();
            LastName_paragraph.Alignment = Xceed.Words.NET.Alignment.center;
            LastName_paragraph.Append(LanguageHelper.GetControlLanguage("W12134")).Font(_strFontFamily).FontSize(36).Bold();
            cell_LastName.Shading = _colorTable;   //设置背景色

            // Only the top and bottom edges get borders: black, single line, size five. The band
            // has no side borders.
            Table2.SetBorder(Xceed.Words.NET.TableBorderType.Top, new Xceed.Words.NET.Border(Xceed.Words.NET.BorderStyle.Tcbs_single, Xceed.Words.NET.BorderSize.five, 0, Color.Black));
            Table2.SetBorder(Xceed.Words.NET.TableBorderType.Bottom, new Xceed.Words.NET.Border(Xceed.Words.NET.BorderStyle.Tcbs_single, Xceed.Words.NET.BorderSize.five, 0, Color.Black));
            #endregion

            #region 封面详细项目信息表格
            Xceed.Words.NET.Paragraph ParagraphTable3 = document.InsertParagraph();
            ParagraphTable3.Position(50);
            // The project table is a 4×3 grid. Rows 0–1 form the first visual row and rows 2–3 the
            // second.
            Xceed.Words.NET.Table Table3 = ParagraphTable3.InsertTableAfterSelf(4, 3);

            Table3.SetBorder(Xceed.Words.NET.TableBorderType.Top, _commonBorder);
            Table3.SetBorder(Xceed.Words.NET.TableBorderType.Bottom, _commonBorder);
            Table3.SetBorder(Xceed.Words.NET.TableBorderType.InsideH, _commonBorder);
            Table3.SetBorder(Xceed.Words.NET.TableBorderType.InsideV, _commonBorder);
            Table3.Alignment = Xceed.Words.NET.Alignment.center;
            // Each percentage applies to the 500 total: 23, 50 and 27 give columns of 115, 250 and
            // 135. AutoFit.ColumnWidth keeps these fixed widths.
            Table3.SetWidthsPercentage(new float[] { 23, 50, 27 }, 500);   //列宽
            Table3.AutoFit = Xceed.Words.NET.AutoFit.ColumnWidth;         //按列宽调整

            // Columns 0 and 1 merge vertically over rows 0–1, so the label and project name span
            // both rows. Column 2 stays split, so the label sits in row 0 and the value in row 1.
            Table3.MergeCellsInColumn(0, 0, 1);
            Table3.MergeCellsInColumn(1, 0, 1);
            // In rows 2–3, columns 0, 1 and 2 merge vertically. TableMergeCells then joins columns
            // 1 to 2 in rows 2 and 3, so the address value fills the rest of the width.
            Table3.MergeCellsInColumn(0, 2, 3);
            Table3.MergeCellsInColumn(1, 2, 3);
            Table3.MergeCellsInColumn(2, 2, 3);
            TableMergeCells(Table3, 2, 1, 2);
            TableMergeCells(Table3, 3, 1, 2);

            // All text is written after the merges. The cell indexes below therefore follow the
            // merged layout, for example Rows[2].Cells[1] is the joined address cell.
            Table3.Rows[0].Cells[0].Paragraphs[0].Append(LanguageHelper.GetControlLanguage("W20002")).Font(_strFontFamily).FontSize(11).Bold().Italic();
            Table3.Rows[0].Cells[0].Paragraphs[0].Alignment = Xceed.Words.NET.Alignment.left;
            Table3.Rows[0].Cells[0].VerticalAlignment = Xceed.Words.NET.VerticalAlignment.Center;

            Table3.Rows[0].Cells[1].Paragraphs[0].Append(coverInfo.m_ProjectName).Font(_strFontFamily).FontSize(11);
            Table3.Rows[0].Cells[1].Paragraphs[0].Alignment = Xceed.Words.NET.Alignment.left;
            Table3.Rows[0].Cells[1].VerticalAlignment = Xceed.Words.NET.VerticalAlignment.Center;

            Table3.Rows[0].Cells[2].Paragraphs[0].Append(LanguageHelper.GetControlLanguage("W20004")).Font(_strFontFamily).FontSize(11).Bold().Italic();
            Table3.Rows[0].Cells[2].Paragraphs[0].Alignment = Xceed.Words.NET.Alignment.left;
            Table3.Rows[0].Cells[2].VerticalAlignment = Xceed.Words.NET.VerticalAlignment.Center;

            // The date value goes into row 1 of column 2, under its row 0 label, because column 2
            // was not merged in rows 0–1.
            Table3.Rows[1].Cells[2].Paragraphs[0].Append(coverInfo.m_Date).Font(_strFontFamily).FontSize(11);
            Table3.Rows[1].Cells[2].Paragraphs[0].Alignment = Xceed.Words.NET.Alignment.left;
            Table3.Rows[1].Cells[2].VerticalAlignment = Xceed.Words.NET.VerticalAlignment.Center;

            // Row 3 gets no text of its own; it belongs to the merged cells of rows 2–3.
            Table3.Rows[2].Cells[0].Paragraphs[0].Append(LanguageHelper.GetControlLanguage("W20021")).Font(_strFontFamily).FontSize(11).Bold().Italic();
            Table3.Rows[2].Cells[0].Paragraphs[0].Alignment = Xceed.Words.NET.Alignment.left;
            Table3.Rows[2].Cells[0].VerticalAlignment = Xceed.Words.NET.VerticalAlignment.Center;

            Table3.Rows[2].Cells[1].Paragraphs[0].Append(coverInfo.m_ProjectAddress).Font(_strFontFamily).FontSize(11);
            Table3.Rows[2].Cells[1].Paragraphs[0].Alignment = Xceed.Words.NET.Alignment.left;
            Table3.Rows[2].Cells[1].VerticalAlignment = Xceed.Words.NET.VerticalAlignment.Center;
            #endregion

            #region 客户信息表格
            Xceed.Words.NET.Paragraph ParagraphClientTable = document.InsertParagraph();
            ParagraphClientTable.Position(20);
            // The client table is a 4×4 grid. Its left pair of columns holds the client name and
            // address, and its right pair holds company and telephone on separate rows.
            Xceed.Words.NET.Table ClientTable = ParagraphClientTable.InsertTableAfterSelf(4, 4);

            ClientTable.SetBorder(Xceed.Words.NET.TableBorderType.Top, _commonBorder);
            ClientTable.SetBorder(Xceed.Words.NET.TableBorderType.Bottom, _commonBorder);
            ClientTable.SetBorder(Xceed.Words.NET.TableBorderType.InsideH, _commonBorder);
            ClientTable.SetBorder(Xceed.Words.NET.TableBorderType.InsideV, _commonBorder);
            ClientTable.Alignment = Xceed.Words.NET.Alignment.center;
            // Against the 500 total, 23/27/20/30 percent give 115, 135, 100 and 150. The designer
            // table uses the same widths, so the two tables line up.
            ClientTable.SetWidthsPercentage(new float[] { 23, 27, 20, 30 }, 500);  //列宽
            ClientTable.AutoFit = Xceed.Words.NET.AutoFit.ColumnWidth;             //按列宽调整

            // These merges match the project table. Columns 2 and 3 stay split in rows 0–1, giving
            // two label/value pairs on rows 0 and 1.
            ClientTable.MergeCellsInColumn(0, 0, 1);
            ClientTable.MergeCellsInColumn(1, 0, 1);
            ClientTable.MergeCellsInColumn(0, 2, 3);
            ClientTable.MergeCellsInColumn(1, 2, 3);
            ClientTable.MergeCellsInColumn(2, 2, 3);
            // Here columns 1 to 3 are passed to TableMergeCells for rows 2 and 3. The address
            // value then spans three columns, where the project table spans two.
            TableMergeCells(ClientTable, 2, 1, 3);
            TableMergeCells(ClientTable, 3, 1, 3);

            ClientTable.Rows[0].Cells[0].Paragraphs[0].Append(LanguageHelper.GetControlLanguage("W20022")).Font(_strFontFamily).FontSize(11).Bold().Italic();
            ClientTable.Rows[0].Cells[0].Paragraphs[0].Alignment = Xceed.Words.NET.Alignment.left;
            ClientTable.Rows[0].Cells[0].VerticalAlignment = Xceed.Words.NET.VerticalAlignment.Center;

            ClientTable.Rows[0].Cells[1].Paragraphs[0].Append(coverInfo.m_ClienName).Font(_strFontFamily).FontSize(11);
            ClientTable.Rows[0].Cells[1].Paragraphs[0].Alignment = Xceed.Words.NET.Alignment.left;
            ClientTable.Rows[0].Cells[1].VerticalAlignment = Xceed.Words.NET.VerticalAlignment.Center;

            ClientTable.Rows[0].Cells[2].Paragraphs[0].Append(LanguageHelper.GetControlLanguage("W20012")).Font(_strFontFamily).FontSize(11).Bold().Italic();
            ClientTable.Rows[0].Cells[2].Paragraphs[0].Alignment = Xceed.Words.NET.Alignment.left;
            ClientTable.Rows[0].Cells[2].VerticalAlignment = Xceed.Words.NET.VerticalAlignment.Center;

            // Company goes in column 3 of row 0, to the right of its label in column 2.
            ClientTable.Rows[0].Cells[3].Paragraphs[0].Append(coverInfo.m_Company).Font(_strFontFamily).FontSize(11);
            ClientTable.Rows[0].Cells[3].Paragraphs[0].Alignment = Xceed.Words.NET.Alignment.left;
            ClientTable.Rows[0].Cells[3].VerticalAlignment = Xceed.Words.NET.VerticalAlignment.Center;

            // Row 1 holds only the telephone pair in columns 2–3. Columns 0–1 of row 1 are covered
            // by the vertical merges.
            ClientTable.Rows[1].Cells[2].Paragraphs[0].Append(LanguageHelper.GetControlLanguage("W20023")).Font(_strFontFamily).FontSize(11).Bold().Italic();
            ClientTable.Rows[1].Cells[2].Paragraphs[0].Alignment = Xceed.Words.NET.Alignment.left;
            ClientTable.Rows[1].Cells[2].VerticalAlignment = Xceed.Words.NET.VerticalAlignment.Center;

            ClientTable.Rows[1].Cells[3].Paragraphs[0].Append(coverInfo.m_Telphone).Font(_strFontFamily).FontSize(11);
            ClientTable.Rows[1].Cells[3].Paragraphs[0].Alignment = Xceed.Words.NET.Alignment.left;
            ClientTable.Rows[1].Cells[3].VerticalAlignment = Xceed.Words.NET.VerticalAlignment.Center;

            ClientTable.Rows[2].Cells[0].Paragraphs[0].Append(LanguageHelper.GetControlLanguage("W20013")).Font(_strFontFamily).FontSize(11).Bold().Italic();
            ClientTable.Rows[2].Cells[0].Paragraphs[0].Alignment = Xceed.Words.NET.Alignment.left;
            ClientTable.Rows[2].Cells[0].VerticalAlignment = Xceed.Words.NET.VerticalAlignment.Center;

            // The address lands in the cell joined across columns 1–3 of rows 2–3.
            ClientTable.Rows[2].Cells[1].Paragraphs[0].Append(coverInfo.m_Address).Font(_strFontFamily).FontSize(11);
            ClientTable.Rows[2].Cells[1].Paragraphs[0].Alignment = Xceed.Words.NET.Alignment.left;
            ClientTable.Rows[2].Cells[1].VerticalAlignment = Xceed.Words.NET.VerticalAlignment.Center;
            #endregion

            #region 设计师信息表格
            Xceed.Words.NET.Paragraph ParagraphDesignerTable = document.InsertParagraph();
            ParagraphDesignerTable.Position(20);
            // The designer table repeats the client table's layout, merges and widths. Only its
            // source fields change, to the m_Designer* members.
            Xceed.Words.NET.Table DesignerTable = ParagraphDesignerTable.InsertTableAfterSelf(4,4);

            DesignerTable.SetBorder(Xceed.Words.NET.TableBorderType.Top, _commonBorder);
            DesignerTable.SetBorder(Xceed.Words.NET.TableBorderType.Bottom, _commonBorder);
            DesignerTable.SetBorder(Xceed.Words.NET.TableBorderType.InsideH, _commonBorder);
            DesignerTable.SetBorder(Xceed.Words.NET.TableBorderType.InsideV, _commonBorder);
            DesignerTable.Alignment = Xceed.Words.NET.Alignment.center;
            DesignerTable.SetWidthsPercentage(new float[] { 23, 27, 20, 30 }, 500);  //列宽
            DesignerTable.AutoFit = Xceed.Words.NET.AutoFit.ColumnWidth;             //按列宽调整

            DesignerTable.MergeCellsInColumn(0, 0, 1);
            DesignerTable.MergeCellsInColumn(1, 0, 1);
            DesignerTable.MergeCellsInColumn(0, 2, 3);
            DesignerTable.MergeCellsInColumn(1, 2, 3);
            DesignerTable.MergeCellsInColumn(2, 2, 3);
            TableMergeCells(DesignerTable, 2, 1, 3);
            TableMergeCells(DesignerTable, 3, 1, 3);


            DesignerTable.Rows[0].Cells[0].Paragraphs[0].Append(LanguageHelper.GetControlLanguage("W20039")).Font(_strFontFamily).FontSize(11).Bold().Italic();
            DesignerTable.Rows[0].Cells[0].Paragraphs[0].Alignment = Xceed.Words.NET.Alignment.left;
            DesignerTable.Rows[0].Cells[0].VerticalAlignment = Xceed.Words.NET.VerticalAlignment.Center;

            DesignerTable.Rows[0].Cells[1].Paragraphs[0].Append(coverInfo.m_DesignerName).Font(_strFontFamily).FontSize(11);
            DesignerTable.Rows[0].Cells[1].Paragraphs[0].Alignment = Xceed.Words.NET.Alignment.left;
            DesignerTable.Rows[0].Cells[1].VerticalAlignment = Xceed.Words.NET.VerticalAlignment.Center;


            // This reuses label keys W20012, W20023 and W20013 from the client table for the
            // matching cells.
            DesignerTable.Rows[0].Cells[2].Paragraphs[0].Append(LanguageHelper.GetControlLanguage("W20012")).Font(_strFontFamily).FontSize(11).Bold().Italic();
            DesignerTable.Rows[0].Cells[2].Paragraphs[0].Alignment = Xceed.Words.NET.Alignment.left;
            DesignerTable.Rows[0].Cells[2].VerticalAlignment = Xceed.Words.NET.VerticalAlignment.Center;

            DesignerTable.Rows[0].Cells[3].Paragraphs[0].Append(coverInfo.m_DesignerCompany).Font(_strFontFamily).FontSize(11);
            DesignerTable.Rows[0].Cells[3].Paragraphs[0].Alignment = Xceed.Words.NET.Alignment.left;
            DesignerTable.Rows[0].Cells[3].VerticalAlignment = Xceed.Words.NET.VerticalAlignment.Center;

            DesignerTable.Rows[1].Cells[2].Paragraphs[0].Append(LanguageHelper.GetControlLanguage("W20023")).Font(_strFontFamily).FontSize(11).Bold().Italic();
            DesignerTable.Rows[1].Cells[2].Paragraphs[0].Alignment = Xceed.Words.NET.Alignment.left;
            DesignerTable.Rows[1].Cells[2].VerticalAlignment = Xceed.Words.NET.VerticalAlignment.Center;

            DesignerTable.Rows[1].Cells[3].Paragraphs[0].Append(coverInfo.m_DesignerTelphone).Font(_strFontFamily).FontSize(11);
            DesignerTable.Rows[1].Cells[3].Paragraphs[0].Alignment = Xceed.Words.NET.Alignment.left;
            DesignerTable.Rows[1].Cells[3].VerticalAlignment = Xceed.Words.NET.VerticalAlignment.Center;

            DesignerTable.Rows[2].Cells[0].Paragraphs[0].Append(LanguageHelper.GetControlLanguage("W20013")).Font(_strFontFamily).FontSize(11).Bold().Italic();
            DesignerTable.Rows[2].Cells[0].Paragraphs[0].Alignment = Xceed.Words.NET.Alignment.left;
            DesignerTable.Rows[2].Cells[0].VerticalAlignment = Xceed.Words.NET.VerticalAlignment.Center;

            DesignerTable.Rows[2].Cells[1].Paragraphs[0].Append(coverInfo.m_DesignerAddress).Font(_strFontFamily).FontSize(11);
            DesignerTable.Rows[2].Cells[1].Paragraphs[0].Alignment = Xceed.Words.NET.Alignment.left;
            DesignerTable.Rows[2].Cells[1].VerticalAlignment = Xceed.Words.NET.VerticalAlignment.Center;

            #endregion

            // The page break after the last cover table starts the body on page two. There the
            // default header and footer apply instead of the First ones.
            DesignerTable.InsertPageBreakAfterSelf();//封面插入分页符
        }
        #endregion

        #region 报告头尾
        /// <summary>
        /// 报告头尾
        /// </summary>
        /// <param name="header"></param>
        /// <param name="footer"></param>
        /// <param name="page"></param>
        /// <param name="showFooter"></param>
        private static void getHeaderAndFooter(Xceed.Words.NET.DocX document, Xceed.Words.NET.Header header, Xceed.Words.NET.Footer footer, string page, string showFooter)
        {
            // This assumes the header holds a paragraph at index 0 and drops it, so the new table
            // becomes the header's content.
            header.RemoveParagraphAt(0);//先移除掉header模板中的段落

            //创建表格
            Xceed.Words.NET.Table _HeaderTable = header.InsertTable(1, 2);

            _HeaderTable.AutoFit = Xceed.Words.NET.AutoFit.Window;
            // The row height of 17 is set after AutoFit, which only governs width.
            _HeaderTable.Rows[0].Height = 17;

            #region 添加logo
            Xceed.Words.NET.Paragraph HeaderParagraph = _HeaderTable.Rows[0].Cells[0].Paragraphs[0];

            // The logo is loaded from the Resourse\Image\Brand folder under the application's
            // startup path. It is added to the document again on each call, and sized like the
            // cover logo.
            Xceed.Words.NET.Image HeaderimgLogo = document.AddImage(Application.StartupPath + @"\Resourse\Image\Brand\CompanyLogo.jpg");
            Xceed.Words.NET.Picture HeaderpictureLogo = HeaderimgLogo.CreatePicture();
            HeaderpictureLogo.Width = configInfo.picLogo_WH()[0];
            HeaderpictureLogo.Height = configInfo.picLogo_WH()[1];
            HeaderParagraph.InsertPicture(HeaderpictureLogo, 0);


            Xceed.Words.NET.Paragraph HeaderParagraph2 = _HeaderTable.Rows[0].Cells[1].Paragraphs[0];
            // The caller's page text is followed by a live page-number field. With page set to
            // "Page ", page three would read "Page 3".
            HeaderParagraph2.Append(page);//页数
            HeaderParagraph2.AppendPageNumber(Xceed.Words.NET.PageNumberFormat.normal);//页码
            HeaderParagraph2.Font(_strFontFamily).FontSize(9);
            HeaderParagraph2.Alignment = Xceed.Words.NET.Alignment.right;

            // Only a bottom border is drawn, giving a rule under the header across its width.
            _HeaderTable.SetBorder(Xceed.Words.NET.TableBorderType.Bottom, _commonBorder);//设置下边框

            #endregion

            // An empty paragraph follows the table, so the header content ends with a paragraph
            // rather than the table.
            header.InsertParagraph();

            //报告页脚(附说明文字)
            if ("true".Equals(showFooter))
            {
                // Unlike the cover, no footer is created here. The caller's footer is assumed to
                // have a paragraph at index 0, which is replaced by the centered 9pt disclaimer.
                // For any value other than "true", the footer is left as it was.
                footer.RemoveParagraphAt(0);
                Xceed.Words.NET.Paragraph _PfooterParagraph = footer.InsertParagraph();
                _PfooterParagraph.Append(LanguageHelper.GetControlLanguage("Disclaimer")).Font(_strFontFamily).FontSize(9);//增加LOGO侵权申明
                _PfooterParagraph.Alignment = Xceed.Words.NET.Alignment.center;
            }
        }
        #endregion
    }
}
