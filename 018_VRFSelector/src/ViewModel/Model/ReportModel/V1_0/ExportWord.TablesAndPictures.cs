/*
 * Writes report sections into a Word document through the Xceed DocX library: a piping-limitation
 * table with its remark box, scaled pictures with page breaks, an indoor-unit table with a note,
 * and an export that loads a saved file and adds indoor parameter sheets. Each writer appends a
 * paragraph to the document and inserts its table right after it, so the order of calls decides
 * the order of sections in the file. All visible text comes from LanguageHelper keys or from the
 * data objects. Fonts, colours, borders and the total table width are static fields of the partial
 * class, shared by every writer here.
 */
using VRFSelector.Common;
using VRFSelector.Model;
using System;
using System.Collections.Generic;
using System.Drawing;
using VRFSelector.ViewModel.Logic;
using VRFSelector.ViewModel.Model.ReportModel.V1_0;
using Xceed.Words.NET;
using Enums = VRFModel.Enum;
using Units = VRFCommon.Units;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    public partial class ExportWord
    {
        #region 导出配管限制表

        /// <summary>
        /// 导出配管限制表格MEC19—1，2，3，4  F05暂时没有

        /// </summary>
        /// <param name="document"></param>
        /// <param name="piping4">数据结果</param>
        /// <param name="unit">精度单位</param>
        private static void OutputPiping4ToWord(DocX document, Piping4 piping4, PreferenceUnits unit)
        {
            #region 表格段1：声明一个15行4列的表格

            // Empty paragraph appended at the end of the document; it is the anchor the table is
            // inserted after, so the table lands below anything written before.
            Xceed.Words.NET.Paragraph paragraph = document.InsertParagraph();

            // Fifteen rows: one header row and fourteen data rows (1–14), each filled below by row
            // index.
            Xceed.Words.NET.Table resultTable = paragraph.InsertTableAfterSelf(15, 4);

            // SetTableStyle gives column width percentages 26/25/11/6 of _tableTotalWidth, with
            // _commonBorder borders and left alignment; the lines that follow replace those
            // borders and that alignment, so they must stay after this call.
            SetTableStyle(resultTable, new float[] { 26, 25, 11, 6 }, _tableTotalWidth);

            // All six border kinds are reset to _commonBorder2, replacing what SetTableStyle set.
            resultTable.SetBorder(TableBorderType.Top, _commonBorder2);
            resultTable.SetBorder(TableBorderType.Left, _commonBorder2);
            resultTable.SetBorder(TableBorderType.Right, _commonBorder2);
            resultTable.SetBorder(TableBorderType.Bottom, _commonBorder2);
            resultTable.SetBorder(TableBorderType.InsideV, _commonBorder2);
            resultTable.SetBorder(TableBorderType.InsideH, _commonBorder2);
            // Centres the table, overriding the left alignment from SetTableStyle.
            resultTable.Alignment = Alignment.center;

            //设置每页都显示表头
            resultTable.Rows[0].TableHeader = true;
            #endregion

            #region// 合并单元格
            // Merging happens before any text is written, so the column indices used below refer
            // to the merged layout. Rows passed to TableMergeCells (0, 1, 4, 5 and 8–14) are later
            // written only in columns 0–2.
            TableMergeCells(resultTable, 0, 0, 1);

            TableMergeCells(resultTable, 1, 0, 1);
            TableMergeCells(resultTable, 4, 0, 1);
            TableMergeCells(resultTable, 5, 0, 1);

            TableMergeCells(resultTable, 8, 0, 1);
            TableMergeCells(resultTable, 9, 0, 1);
            TableMergeCells(resultTable, 10, 0, 1);
            TableMergeCells(resultTable, 11, 0, 1);

            TableMergeCells(resultTable, 12, 0, 1);
            TableMergeCells(resultTable, 13, 0, 1);
            TableMergeCells(resultTable, 14, 0, 1);

            // Column 0 is merged down over rows 2–3 and over rows 6–7, so each pair shares one
            // label in column 0, has its own sub-label in column 1 and fills columns 2 and 3. This
            // is why rows 3 and 7 start writing at column 1.
            resultTable.MergeCellsInColumn(0, 2, 3);
            resultTable.MergeCellsInColumn(0, 6, 7);
            #endregion

            #region //设置表头
            // Header row: bold, _colorTable, with the length unit in brackets after the two value
            // headings.
            SetCellStyle(resultTable, 0, 0, LanguageHelper.GetControlLanguage("M10029"), _strFontFamily,9, Alignment.left, VerticalAlignment.Center, true, _colorTable);
            SetCellStyle(resultTable, 0, 1, LanguageHelper.GetControlLanguage("W12077") + "(" + unit.LengthUnitStr + ")", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
            SetCellStyle(resultTable, 0, 2, LanguageHelper.GetControlLanguage("W12078") + "(" + unit.LengthUnitStr + ")", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
            #endregion


            #region  数据
            // Each data row has a localized label followed by two values from piping4, written as
            // they are, without unit conversion.
            SetCellStyle(resultTable, 1, 0, LanguageHelper.GetControlLanguage("W12079"), _strFontFamily, 9, Alignment.left, VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(resultTable, 1, 1, piping4.m_ITlengthStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(resultTable, 1, 2, piping4.m_TotalLenth, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);

            // First row of the rows 2–3 pair: the shared label in column 0 and its first sub-label
            // in column 1. Values go in columns 2 and 3 instead of 1 and 2.
            SetCellStyle(resultTable, 2, 0, LanguageHelper.GetControlLanguage("W12080"), _strFontFamily, 9, Alignment.left, VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(resultTable, 2, 1, LanguageHelper.GetControlLanguage("W12078"), _strFontFamily, 9, Alignment.left, VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(resultTable, 2, 2, piping4.m_OudsIdusActualLength, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(resultTable, 2, 3, piping4.m_MaxOdusToidusT, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);

            // Second row of the pair: column 0 is covered by the merge above, so writing begins at
            // column 1.
            SetCellStyle(resultTable, 3, 1, LanguageHelper.GetControlLanguage("W12081"), _strFontFamily, 9, Alignment.left, VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(resultTable, 3, 2, piping4.m_OudsIdusEquivalentLength, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(resultTable, 3, 3, piping4.m_MaxOdusToidusF, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);

            SetCellStyle(resultTable, 4, 0, LanguageHelper.GetControlLanguage("W12082"), _strFontFamily, 9, Alignment.left, VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(resultTable, 4, 1, piping4.m_LenFarIdusCloseIdus, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(resultTable, 4, 2, piping4.m_IdusLengthGap, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);

            SetCellStyle(resultTable, 5, 0, LanguageHelper.GetControlLanguage("W12083"), _strFontFamily, 9, Alignment.left, VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(resultTable, 5, 1, piping4.m_LenFirtBrachLastIdus, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(resultTable, 5, 2, piping4.m_LenFmFirstBrchToIdus, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);


            // Rows 6–7 follow the same pattern as rows 2–3: a shared label, two sub-labels, and
            // paired values in columns 2 and 3.
            SetCellStyle(resultTable, 6, 0, LanguageHelper.GetControlLanguage("W12084"), _strFontFamily,9, Alignment.left, VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(resultTable, 6, 1, LanguageHelper.GetControlLanguage("W12085"), _strFontFamily,9, Alignment.left, VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(resultTable, 6, 2, piping4.m_FallHeiUpIdusOdus, _strFontFamily,9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(resultTable, 6, 3, piping4.m_MaxFallHeightUp, _strFontFamily,9, Alignment.center, VerticalAlignment.Center, false, _colorFont);

            SetCellStyle(resultTable, 7, 1, LanguageHelper.GetControlLanguage("W12086"), _strFontFamily, 9, Alignment.left, VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(resultTable, 7, 2, piping4.m_FallHeiDownIdusOdus, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(resultTable, 7, 3, piping4.m_MaxFallHeightDown, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);

            SetCellStyle(resultTable, 8, 0, LanguageHelper.GetControlLanguage("W12107"), _strFontFamily, 9, Alignment.left, VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(resultTable, 8, 1, piping4.m_FallHeiOdusGenerator, _strFontFamily,9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(resultTable, 8, 2, piping4.m_FallHOdusToTranOrGen, _strFontFamily,9, Alignment.center, VerticalAlignment.Center, false, _colorFont);

            SetCellStyle(resultTable, 9, 0, LanguageHelper.GetControlLanguage("W12108"), _strFontFamily, 9, Alignment.left, VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(resultTable, 9, 1, piping4.m_FallHeiUpIdusIdus, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(resultTable, 9, 2, piping4.m_IdusFallHeight, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);

            SetCellStyle(resultTable, 10, 0, LanguageHelper.GetControlLanguage("W12088"), _strFontFamily,9, Alignment.left, VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(resultTable, 10, 1, piping4.m_LenFirst, _strFontFamily,9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(resultTable, 10, 2, piping4.m_DFirstLength, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);

            SetCellStyle(resultTable, 11, 0, LanguageHelper.GetControlLanguage("W12089"), _strFontFamily, 9, Alignment.left, VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(resultTable, 11, 1, piping4.m_LenIdusCloseBranch, _strFontFamily,9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(resultTable, 11, 2, piping4.m_DMaxLengthBetweenIdacAndBranch, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);

            SetCellStyle(resultTable, 12, 0, LanguageHelper.GetControlLanguage("W12109"), _strFontFamily,9, Alignment.left, VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(resultTable, 12, 1, piping4.m_LenRefrigtOdusGenerator, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(resultTable, 12, 2, piping4.m_MaxRefrigtOdusToGenHWat, _strFontFamily,9, Alignment.center, VerticalAlignment.Center, false, _colorFont);


            SetCellStyle(resultTable, 13, 0, LanguageHelper.GetControlLanguage("W12110"), _strFontFamily,9, Alignment.left, VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(resultTable, 13, 1, piping4.m_AllGeneratorPipeLength, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(resultTable, 13, 2, piping4.m_AllGeneratorLen, _strFontFamily,9, Alignment.center, VerticalAlignment.Center, false, _colorFont);


            SetCellStyle(resultTable, 14, 0, LanguageHelper.GetControlLanguage("W12104"), _strFontFamily, 9, Alignment.left, VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(resultTable, 14, 1, piping4.m_LenGeneratorWaterTank, _strFontFamily,9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(resultTable, 14, 2, piping4.m_WaterTankLength, _strFontFamily,9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
            #endregion

            #region 插入备注

            
            // Adds the remark box directly below the table. The unit mode comes from the global
            // UnitsSetting and not from the unit argument.
            WaterTPipingLimitationsRemark(document, VRFCommon.Units.UnitsSetting.CalcType);

            #endregion

            // Trailing empty paragraph that separates this section from whatever is written next.
            document.InsertParagraph();
        }


     

        #region 导出配管限制备注

        /// <summary>
        /// 插入配管限制部分备注
        /// </summary>
        /// <param name="document"></param>
        /// <param name="isMetric"></param>
        private static void PipingLimitationsRemark(DocX document, VRFCommon.Units.Enum.CalcType isMetric)
        {
            // Writes a two-row, one-column remark box: a bold title row in _iFontSizeTxt, then a
            // 9-pt row of localized remark text. It is centred and set to 65% of _tableTotalWidth.
            Xceed.Words.NET.Paragraph paragraph = document.InsertParagraph();

            Xceed.Words.NET.Table resultTable = paragraph.InsertTableAfterSelf(2, 1);
            resultTable.Alignment = Alignment.center;
            // One width entry, because the box has a single column.
            resultTable.SetWidthsPercentage(new float[] { 65}, _tableTotalWidth);
            resultTable.AutoFit = Xceed.Words.NET.AutoFit.ColumnWidth;


            // Title row uses the text font size; the body row below uses a fixed 9 pt.
            SetCellStyle(resultTable, 0, 0, LanguageHelper.GetControlLanguage("W12090"), _strFontFamily, _iFontSizeTxt, Alignment.left, VerticalAlignment.Center, true, _colorFont);

            SetCellStyle(resultTable, 1, 0, LanguageHelper.GetControlLanguage("W12213"), _strFontFamily, 9, Alignment.left, VerticalAlignment.Center, false, _colorFont);
        }

        /// <summary>
        /// Same remark box as PipingLimitationsRemark with the same text keys, but 75% wide. This
        /// is the variant that OutputPiping4ToWord calls.
        /// </summary>
        private static void WaterTPipingLimitationsRemark(DocX document, VRFCommon.Units.Enum.CalcType isMetric)
        {
            Xceed.Words.NET.Paragraph paragraph = document.InsertParagraph();

            Xceed.Words.NET.Table resultTable = paragraph.InsertTableAfterSelf(2, 1);
            resultTable.Alignment = Alignment.center;
            resultTable.SetWidthsPercentage(new float[] { 75 }, _tableTotalWidth);
            resultTable.AutoFit = Xceed.Words.NET.AutoFit.ColumnWidth;


            SetCellStyle(resultTable, 0, 0, LanguageHelper.GetControlLanguage("W12090"), _strFontFamily, _iFontSizeTxt, Alignment.left, VerticalAlignment.Center, true, _colorFont);
            SetCellStyle(resultTable, 1, 0, LanguageHelper.GetControlLanguage("W12213"), _strFontFamily, 9, Alignment.left, VerticalAlignment.Center, false, _colorFont);
        }

        #endregion
        #endregion

        #region 图片 与相关操作

        /// <summary>
        /// 生成图片
        /// </summary>
        /// <param name="document"></param>
        /// <param name="strImageName"></param>
        /// <param name="i">下标</param>
        /// <param name="sysCount">画图总数</param>
        private static void WritePicture(DocX document, string strImageName, int i, int sysCount, bool b)
        {
            // Places the image file strImageName, centred, inside a one-cell table. It keeps the
            // aspect ratio while limiting the size to m_ImgMaxWidth and m_ImgMaxHeight, then adds
            // a page break unless b is true and i equals sysCount.
            Xceed.Words.NET.Paragraph paragraph = document.InsertParagraph();

            paragraph.Alignment = Xceed.Words.NET.Alignment.center;

            // A 1×1 table holds the picture, so it sits in a cell rather than inline in body text.
            Xceed.Words.NET.Table resultTable = paragraph.InsertTableAfterSelf(1, 1);

            // The picture goes into the cell's first paragraph.
            Xceed.Words.NET.Paragraph paragraph1 = resultTable.Rows[0].Cells[0].Paragraphs[0];

            // AddImage registers the file in the document package; CreatePicture then gives a
            // picture whose Width and Height start at the image's own size, which are read below
            // as the original dimensions.
            Xceed.Words.NET.Image img = document.AddImage(strImageName);

            Xceed.Words.NET.Picture pic = img.CreatePicture();

            #region 原图比例比较

            //原始图片宽
            int oriWidth = pic.Width;
            //原始图片高
            int oriHeight = pic.Height;
            // Height/width ratio used to derive one side from the other; for example, 1000 wide by
            // 2000 high gives 2.0.
            double scale = (double)oriHeight / (double)oriWidth;
            //如果原图的宽>480
            if (oriWidth > m_ImgMaxWidth)
            {
                //需求3：大图处理
                if (oriHeight > m_ImgMaxHeight)
                {
                    //长度比例
                    double lenScale = 95000.0 / oriHeight;
                  
                    //宽度比例
                    double widScale = 48000.0 / oriWidth;

                    //目标长度大于目标宽度——按照宽度缩放——（宽度缩放=长度缩放原因保证图片能够完全展示）
                    if (lenScale > widScale)
                    {
                        // Width-driven branch: the width is capped and the height is derived as
                        // 480 × scale; for example, scale 0.5 gives a height of 240.
                        pic.Width = m_ImgMaxWidth;
                        // Uses the literal 480 rather than m_ImgMaxWidth when deriving the height.
                        pic.Height = (int)(480 * scale);
                    }
                    //长度比例小于宽度比例——按照长度设置
                    else
                    {
                        // Height-driven branch: the width is 950 / scale. For example, 1000×2000
                        // gives lenScale 47.5 and widScale 48, so this branch is taken: width
                        // (int)(950 / 2.0) = 475.
                        pic.Width = (int)(950/scale);
                        // Height is capped at m_ImgMaxHeight.
                        pic.Height =  m_ImgMaxHeight;
                    }
                }
                //按比例设置
                else
                {
                    //设置图片的宽度(指定)
                    double tmpScale = 480.00 / (double)oriWidth;

                    //等比例设置宽高
                    pic.Width = m_ImgMaxWidth;
                    // Only the width is over the limit: the height scales by 480 / oriWidth; for
                    // example, 960×600 becomes 300 high.
                    pic.Height = (int)(oriHeight * tmpScale);
                }

            }
            //图片高度超过950
            else if (oriHeight > m_ImgMaxHeight)
            {
                //设置图片的高度(指定)
                double tmpScale = 950.00 / (double)oriHeight;

                //等比例设置宽高
                pic.Width = (int)(oriWidth * tmpScale);
                // Only the height is over the limit: the width scales by 950 / oriHeight; for
                // example, 400×1900 uses factor 0.5, giving a width of 200.
                pic.Height = m_ImgMaxHeight;

            }
            else
            {
                // Within both limits: original size kept.
                pic.Width = oriWidth;
                pic.Height = oriHeight;
            }
            #endregion


            // Inserts the picture at character position 0 of the cell paragraph.
            paragraph1.InsertPicture(pic, 0);

            // When b is true, the page break is skipped only when i equals sysCount, so the
            // picture with that index ends without a break; when b is false, every picture gets a
            // break.
            if (b == true)
            {
                if (i == sysCount)
                {

                }
                else
                {
                    resultTable.InsertPageBreakAfterSelf();
                }
            }
            else
            {
                // Unconditional break when b is false.
                resultTable.InsertPageBreakAfterSelf();
            }
        }
        #endregion

        #region 表格样式设置
        /// <summary>
        /// 设置表格样式
        /// </summary>
        /// <param name="table"></param>
        /// <param name="widths"></param>
        /// <param name="totalWidth"></param>
        private static void SetTableStyle(Xceed.Words.NET.Table table, float[] widths, float? totalWidth)
        {
            //设置有边框
            table.SetBorder(TableBorderType.Top, _commonBorder);
            // Borders for all six edge kinds use _commonBorder; callers may replace them
            // afterwards, as OutputPiping4ToWord does.
            table.SetBorder(TableBorderType.Left, _commonBorder);
            table.SetBorder(TableBorderType.Right, _commonBorder);
            table.SetBorder(TableBorderType.Bottom, _commonBorder);
            table.SetBorder(TableBorderType.InsideV, _commonBorder);
            table.SetBorder(TableBorderType.InsideH, _commonBorder);

            //设置对齐方式
            table.Alignment = Alignment.left;
            // widths are percentages applied against totalWidth, one entry per column.
            table.SetWidthsPercentage(widths, totalWidth);
            // AutoFit depends on the current thread culture; see GetAutoFitModeBySysLanguage.
            table.AutoFit = GetAutoFitModeBySysLanguage();
        }

        /// <summary>
        /// 为保证能够显示固定的表格宽度，需要特别设置AutoFtt
        /// 通过系统支持的语言来设置，针对不同语言设置不同的AuotoFit
        /// 中文：按列宽
        /// 俄语、法语：根据窗口调整宽度
        /// 英语：按列宽
        /// 其它：默认成中文
        /// </summary>
        /// <returns></returns>
        private static Xceed.Words.NET.AutoFit GetAutoFitModeBySysLanguage()
        {
            // Picks the table AutoFit mode from the current thread culture name: Window for names
            // containing "fr" or "ru" (and not "zh" or "en"), ColumnWidth for everything else.
            try
            {
                // ColumnWidth is the default and is kept for any culture not matched below.
                Xceed.Words.NET.AutoFit autoFittype = Xceed.Words.NET.AutoFit.ColumnWidth;
                //获取系统支持的语言"zh-CN"“en-US”“ru_RU”
                string sysLan = System.Threading.Thread.CurrentThread.CurrentCulture.Name;

                #region  关键字zh  en   fr ru   其它中文
                //简体中文
                if (sysLan.Contains("zh"))
                {
                    // Tests run in order and use substring matching, so a name containing "zh"
                    // wins before the later tests; for example, "zh-CN" gives ColumnWidth.
                    autoFittype = Xceed.Words.NET.AutoFit.ColumnWidth;
                }
                //英文
                else if (sysLan.Contains("en"))
                {
                    // For example, "en-US" gives ColumnWidth.
                    autoFittype = Xceed.Words.NET.AutoFit.ColumnWidth;
                }
                //法语、俄语
                else if (sysLan.Contains("fr") || sysLan.Contains("ru"))
                {
                    // For example, "fr-FR" or "ru-RU" gives Window, which sizes the table to the
                    // page width rather than to fixed columns.
                    autoFittype = Xceed.Words.NET.AutoFit.Window;
                }
                else
                {
                    autoFittype = Xceed.Words.NET.AutoFit.ColumnWidth;
                }
                #endregion
                // Every branch assigns a value, so this always returns one of the two modes.
                return autoFittype;

            }
            catch (Exception ex)
            {

                // Rethrows any exception from reading the culture.
                throw ex;
            }
        }
        #endregion

        #region 室内机设置
        /// <summary>
        /// 获取室内机各个参数价格的单位
        /// </summary>
        /// <param name="devicePriceType"></param>
        /// <param name="IsMetric"></param>
        /// <param name="price"></param>
        /// <returns></returns>
        private static string GetUnitStr(Enums.DevicePriceType devicePriceType, VRFCommon.Units.Enum.CalcType IsMetric, PreferencePrices price)
        {
            // Result is a space, the price string, then a per-quantity suffix; for example, Pipe
            // in imperial gives " " + PriceStr + "/ft".
            string calcStr = " " + price.PriceStr;
            switch (devicePriceType)
            {
                // The four length-priced types share one suffix: "/m" in metric, "/ft" otherwise.
                case Enums.DevicePriceType.Pipe:
                case Enums.DevicePriceType.HBST:
                case Enums.DevicePriceType.HBWP:
                case Enums.DevicePriceType.PowerCord:
                    if (IsMetric == VRFCommon.Units.Enum.CalcType.Metric)
                    {
                        calcStr += "/m";
                    }
                    else
                    {
                        calcStr += "/ft";
                    }
                    break;
                // Refrigerant is priced by weight: "/kg" in metric, "/Lbs" otherwise.
                case Enums.DevicePriceType.Refrigerant:
                    if (IsMetric == VRFCommon.Units.Enum.CalcType.Metric)
                    {
                        calcStr += "/kg";
                    }
                    else
                    {
                        calcStr += "/Lbs";
                    }
                    break;
                // Any other device type is priced per piece, whatever the unit mode.
                default:
                    calcStr += "/Pcs.";
                    break;
            }
            return calcStr;
        }
        /// <summary>
        /// 导出室内机报告表格
        /// </summary>
        /// <param name="document">Document对象</param>
        /// <param name="indoors">数据列表</param>
        /// <param name="unit">计量单位</param>
        /// <returns></returns>
        private static void GetIndoorTable(DocX document, List<IdrDgnContext> indoors, PreferenceUnits unit,float[] f,bool b)
        {
            // Builds a ten-column table with two header rows plus one row per entry in indoors;
            // with an empty list only the headers are written. It then appends a note paragraph
            // via GetNote.
            Xceed.Words.NET.Paragraph paragraph = document.InsertParagraph();
            //表格创建
            Xceed.Words.NET.Table resultTable = paragraph.InsertTableAfterSelf(indoors.Count + 2, 10);


            #region 设置样式
            // f supplies the ten column width percentages. SetTableBorder runs after
            // SetTableStyle, so any borders it sets replace those SetTableStyle set.
            SetTableStyle(resultTable, f, _tableTotalWidth);
            SetTableBorder(resultTable);
            #endregion
            #region 合并单元格
            // Columns 0 and 1 are merged over the two header rows, so name and model headings span
            // both; row 1 fills only columns 2–9.
            resultTable.MergeCellsInColumn(0, 0, 1);
            resultTable.MergeCellsInColumn(1, 0, 1);
            #endregion

            //设置表格换页显示
            resultTable.Rows[0].TableHeader = true;
            // Both header rows repeat at the top of every page the table spans.
            resultTable.Rows[1].TableHeader = true;

            #region 设置表头样式

            //第一行
            SetCellStyle(resultTable, 0, 0, LanguageHelper.GetControlLanguage("W20010"), _strFontFamily,9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
            // Headings come from language keys; column 2 joins two keys with "/" because it shows
            // cooling temperature and humidity together.
            SetCellStyle(resultTable, 0, 1, LanguageHelper.GetControlLanguage("W30020"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
            SetCellStyle(resultTable, 0, 2, LanguageHelper.GetControlLanguage("R0034") + "/" + LanguageHelper.GetControlLanguage("R0044"), _strFontFamily,9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
            SetCellStyle(resultTable, 0, 3, LanguageHelper.GetControlLanguage("R0035"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
            SetCellStyle(resultTable, 0, 4, LanguageHelper.GetControlLanguage("R0036"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
            SetCellStyle(resultTable, 0, 5, LanguageHelper.GetControlLanguage("R0037"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
            SetCellStyle(resultTable, 0, 6, LanguageHelper.GetControlLanguage("R0038"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
            SetCellStyle(resultTable, 0, 7, LanguageHelper.GetControlLanguage("R0039"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
            SetCellStyle(resultTable, 0, 8, LanguageHelper.GetControlLanguage("R0040"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
            SetCellStyle(resultTable, 0, 9, LanguageHelper.GetControlLanguage("R0041"),_strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);

            //第二行
            SetCellStyle(resultTable, 1, 2, unit.TemperatureUnitStr + "/%",_strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
            // Second header row carries units: temperature for columns 2–3 (column 2 adds "/%" for
            // humidity) and the power unit for columns 4–9.
            SetCellStyle(resultTable, 1, 3, unit.TemperatureUnitStr,_strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
            SetCellStyle(resultTable, 1, 4, unit.PowerUnitStr, _strFontFamily,9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
            SetCellStyle(resultTable, 1, 5, unit.PowerUnitStr, _strFontFamily,9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
            SetCellStyle(resultTable, 1, 6, unit.PowerUnitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
            SetCellStyle(resultTable, 1, 7, unit.PowerUnitStr, _strFontFamily,9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
            SetCellStyle(resultTable, 1, 8, unit.PowerUnitStr, _strFontFamily,9, Alignment.center, VerticalAlignment.Center, true, _colorTable);
            SetCellStyle(resultTable, 1, 9, unit.PowerUnitStr, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, true, _colorTable);

            #endregion

            // Data starts at row 2, after the two header rows; i advances once per indoor unit.
            int i = 2;
            foreach (var item in indoors)
            {
                #region 设置数据
                SetCellStyle(resultTable, i, 0, item.m_Name, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);

                SetCellStyle(resultTable, i, 1, item.m_Model, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);

                SetCellStyle(resultTable, i, 2, item.m_TmpC + "/" + item.m_InRelativeHumidityC, _strFontFamily,9, Alignment.center, VerticalAlignment.Center, false, _colorFont);

                SetCellStyle(resultTable, i, 3, item.m_TmpH, _strFontFamily,9, Alignment.center, VerticalAlignment.Center, false, _colorFont);

                // When b is true, columns 4, 6, 7 and 8 show "-" in place of their values; columns
                // 5 and 9 always show actual values.
                SetCellStyle(resultTable, i, 4, b == true ? "-" : item.m_ReqTC, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);

                SetCellStyle(resultTable, i, 5, item.m_ActlTC, _strFontFamily,9, Alignment.center, VerticalAlignment.Center, false, _colorFont);

                SetCellStyle(resultTable, i, 6, b == true ? "-" : item.m_ReqSC, _strFontFamily,9, Alignment.center, VerticalAlignment.Center, false, _colorFont);

                SetCellStyle(resultTable, i, 7, b == true ? "-" : item.m_ActlSC, _strFontFamily,9, Alignment.center, VerticalAlignment.Center, false, _colorFont);

                SetCellStyle(resultTable, i, 8, b == true ? "-" : item.m_ReqH, _strFontFamily,9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(resultTable, i, 9, item.m_ActlH, _strFontFamily,9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                #endregion
                i++;
            }
            #region 报告中室内机额外输出备注
            // The note always follows the table, even when indoors is empty.
            GetNote(document);
            #endregion

        }
        /// <summary>
        /// Appends a left-aligned paragraph holding one line of localized note text in the report
        /// font at 9 pt.
        /// </summary>
        private static void GetNote(DocX document)
        {
            Xceed.Words.NET.Paragraph paragraph = document.InsertParagraph();
            paragraph.Alignment = Xceed.Words.NET.Alignment.left;

            // AppendLine starts the text on a new line within the paragraph; Font and FontSize
            // apply to that appended text.
            paragraph.AppendLine(LanguageHelper.GetControlLanguage("W12117")).Font(_strFontFamily).FontSize(9);


    }
        #endregion
        /// <summary>
        /// 参数对比表格输出
        /// </summary>
        /// <param name="parametersLogic"></param>
        /// <param name="IndoorUnitsList"></param>
        /// <param name="outdoorUnitList"></param>
        /// <param name="PathFileName"></param>
        public static void ExprotParameterTable(ReportParametersLogic parametersLogic, List<ModelUnits> IndoorUnitsList,List<ModelUnits> outdoorUnitList, string PathFileName)
        {
            // Set only after Save succeeds, so the catch can tell a failed export from a failure
            // to open the saved file.
            bool saved = false;
            try
            {
                // Loads an existing document at PathFileName and adds to it, so the file must
                // already exist; the content is written into the file that was loaded.
                using (var document = DocX.Load(PathFileName))
                {
                    #region 室外机部分
                    // Outdoor section first, then indoor, so the indoor sheets follow the outdoor
                    // ones in the document.
                    ExprotODUParameter(parametersLogic, document, outdoorUnitList);
                    #endregion
                    #region 室内机部分
                    ExprotIDUParameter(parametersLogic, document, IndoorUnitsList);
                    #endregion
                    // Writes the changes back to PathFileName.
                    document.Save();
                    // From here on, errors are not treated as export failures.
                    saved = true;
                    document.Dispose();
                }
                //打开文件
                if (PathFileName != string.Empty)
                    System.Diagnostics.Process.Start(PathFileName);
            }
            catch (Exception)
            {
                // A null or empty path throws a message key for the caller to translate; any
                // other failure before the document is saved is passed on to the caller. A failure
                // to open the saved file is ignored.
                if (string.IsNullOrEmpty(PathFileName))
                {
                    // The thrown message is a language key, not readable text.
                    throw new Exception("W12136");
                }
                if (!saved)
                    throw;
            }
        }
        /// <summary>
        /// 输出室外机参数表格
        /// </summary>
        /// <param name="parametersLogic"></param>
        /// <param name="document"></param>
        /// <param name="IndoorUnitsList"></param>
        private static void ExprotODUParameter(ReportParametersLogic parametersLogic, DocX document, List<ModelUnits> IndoorUnitsList)
        {
        }

        /// <summary>
        /// 输出室内参数表格
        /// </summary>
        /// <param name="parametersLogic"></param>
        /// <param name="document"></param>
        /// <param name="IndoorUnitsList"></param>
        private static void ExprotIDUParameter(ReportParametersLogic parametersLogic, DocX document, List<ModelUnits> IndoorUnitsList)
        {
            // Goes through every ParameterType value and handles the VRF units of that type in
            // turn, so sheets are grouped by parameter type in enum order.
            foreach (Enums.ParameterType  parameter in Enum.GetValues(typeof(Enums.ParameterType)) )
            {
                // FindAll returns an empty list when nothing matches, so the Count test below
                // decides whether this type is written.
                List<ModelUnits> ucCalcResult = IndoorUnitsList.FindAll(item => item.m_ParameterType == parameter && item.m_SelectorType== VRFCommon.SelectorType.VRF);

                //计算类室内机参数
                if (ucCalcResult != null && ucCalcResult.Count > 0)
                {
                    //公制
                    List<ModelUnits> metricModelUnits = new List<ModelUnits>();
                    // Metric units get their own sheet first, then imperial units, so the two unit
                    // systems are never mixed in one sheet.
                    metricModelUnits = ucCalcResult.FindAll(item => item.m_IsMetric == true);
                    if (metricModelUnits.Count > 0)
                    {
                        // The final argument tells CreateIDUParameterSheet whether this group is
                        // metric (true) or imperial (false).
                        CreateIDUParameterSheet(document, parametersLogic, metricModelUnits, parameter, true);
                    }
                    //英制
                    metricModelUnits = ucCalcResult.FindAll(item => item.m_IsMetric == false);
                    if (metricModelUnits.Count > 0)
                    {
                        CreateIDUParameterSheet(document, parametersLogic, metricModelUnits, parameter, false);
                    }

                    // Removes the written units from the caller's list, so after the call it holds
                    // only units not handled here, for example non-VRF ones; removal runs after
                    // FindAll, so the filtering is unaffected.
                    foreach (var item in ucCalcResult)
                    {
                        IndoorUnitsList.Remove(item);
                    }

                }
            }
        }
    }
}
