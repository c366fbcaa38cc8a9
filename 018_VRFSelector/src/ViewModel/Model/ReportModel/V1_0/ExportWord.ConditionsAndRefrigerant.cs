/*
 * Writes two sections of a portrait Word report for one outdoor-unit system: a design-conditions
 * table and a refrigerant-charge table. Both methods read the system's OdrDetail from reportSys
 * and number their heading as title.startTitle. Each builds its table through the shared helpers
 * SetTableStyle, SetTableBorder, TableMergeCells and SetCellStyle, then appends an empty
 * paragraph. The conditions table is written only when chapterSeting.Chapter.Vchapter3_1 is set,
 * and it gains an extra water-flow row when m_IsWater is true. The refrigerant table has one row
 * per basic unit, plus a leading combined-model row when m_BasicUnit contains "+".
 */
using System;
using System.Linq;
using VRFSelector.ViewModel.Model.DrawingModel;
using VRFSelector.Common;
using VRFModel.OutdoorUnit;
using Xceed.Words.NET;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    public partial class ExportWord
    {
        // 写VRF室外机性能/工况
        private static void WriteVRFSysComidtionForPortrait(DocX document, ReportSys reportSys, string title, PreferenceUnits unit, int startTitle = 0)
        {
            OdrDetail odrDetail = reportSys.m_OdrDetails;

            #region 小标题
            // The heading is written even when the chapter flag below turns the table off, so the
            // heading can appear without a table.
            Paragraph nodeStext3_2 = document.InsertParagraph();
            // With title "3" and startTitle 2, the heading reads "3.2 " followed by the localized
            // caption.
            string CalFormulaSmTitle = title + "." + startTitle.ToString() + " " + LanguageHelper.GetControlLanguage("R0087");//系统工况 System Condition
            SetTitleStyle(nodeStext3_2, "Heading3", CalFormulaSmTitle, _strFontFamily, 14, _colorSmallTitle);
            document.InsertParagraph();
            #endregion

            #region  系统工况条件
            // Everything in this block, including the table's trailing blank paragraph, depends on
            // this chapter setting.
            if (chapterSeting.Chapter.Vchapter3_1)
            {
                // This empty paragraph is only an anchor, because the table is inserted after it.
                Paragraph nodeStext3_1 = document.InsertParagraph();
                // The rows are two header rows plus indoor, outdoor and altitude, which makes 5;
                // water systems add a water-flow row, which makes 6.
                int tableRows = reportSys.m_OdrDetails.m_IsWater == true ? 6 : 5;
                // There are seven columns: a row-label column, three cooling columns (dry bulb,
                // wet bulb, RH) and three heating columns in the same order.
                Table tableDetail = nodeStext3_1.InsertTableAfterSelf(tableRows, 7);
                //宽度15 8 8 8 8 8 8
                float[] widthset = new float[] { 15, 8, 8, 8, 8, 8, 8 };
                SetTableStyle(tableDetail, widthset, _tableTotalWidth);
                SetTableBorder(tableDetail);

                #region 表头
                // Both header rows are marked as header rows, so Word repeats them if the table
                // breaks across pages.
                tableDetail.Rows[0].TableHeader = true;
                tableDetail.Rows[1].TableHeader = true;

                // Column 0 is merged over rows 0 and 1, so the row-label header spans both header
                // rows.
                tableDetail.MergeCellsInColumn(0, 0, 1);

                // Merges within a row shift the cells after them to the left. Once cells 1–3
                // become one cell, the old columns 4–6 sit at indices 2–4. That is why the next
                // merge uses 2..4, and why row 0 is later filled only at cells 0, 1 and 2.
                TableMergeCells(tableDetail, 0, 1, 3);
                TableMergeCells(tableDetail, 0, 2, 4);
                // Cells 1–5 of the altitude row are merged into one value cell. The old column 6
                // becomes cell 2, which holds the length unit.
                TableMergeCells(tableDetail, 4, 1, 5);
                if (reportSys.m_OdrDetails.m_IsWater == true)
                {
                    // The water-flow row is merged the same way and exists only when the table was
                    // created with 6 rows.
                    TableMergeCells(tableDetail, 5, 1, 5);
                }

                SetCellStyle(tableDetail, 0, 0, LanguageHelper.GetControlLanguage("W12023"), _strFontFamily, 9, Alignment.center,//设计条件Design Conditions
                    VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(tableDetail, 0, 1, LanguageHelper.GetControlLanguage("W80008"), _strFontFamily, 9, Alignment.center,//制冷ColdStyle
                    VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(tableDetail, 0, 2, LanguageHelper.GetControlLanguage("W80009"), _strFontFamily, 9, Alignment.center,//制热HotStyle
                    VerticalAlignment.Center, true, _colorTable);
                // The temperature unit comes from the user's preference units. This lets the
                // headers match the values, which are written as strings.
                SetCellStyle(tableDetail, 1, 1, LanguageHelper.GetControlLanguage("R0042") + "(" + unit.TemperatureUnitStr + ")", _strFontFamily, 9, Alignment.center,//干球温度Dry Bulb Temperature(
                     VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(tableDetail, 1, 2, LanguageHelper.GetControlLanguage("R0043") + "(" + unit.TemperatureUnitStr + ")", _strFontFamily, 9, Alignment.center,//湿球温度Wet Bulb Temperature(
                     VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(tableDetail, 1, 3, LanguageHelper.GetControlLanguage("R0044") + "(%)", _strFontFamily, 9, Alignment.center,//相对湿度(RH)(%)
                     VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(tableDetail, 1, 4, LanguageHelper.GetControlLanguage("R0042") + "(" + unit.TemperatureUnitStr + ")", _strFontFamily, 9, Alignment.center,//干球温度Dry Bulb Temperature(
                     VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(tableDetail, 1, 5, LanguageHelper.GetControlLanguage("R0043") + "(" + unit.TemperatureUnitStr + ")", _strFontFamily, 9, Alignment.center,//湿球温度Wet Bulb Temperature(
                     VerticalAlignment.Center, true, _colorTable);
                SetCellStyle(tableDetail, 1, 6, LanguageHelper.GetControlLanguage("R0044") + "(%)", _strFontFamily, 9, Alignment.center,//相对湿度(RH)(%)
                     VerticalAlignment.Center, true, _colorTable);
                #endregion

                #region 系统工况条件
                // Row 2 is the indoor row. Fields ending in C fill the cooling columns 1–3 and
                // fields ending in H fill the heating columns 4–6, matching the header order.
                SetCellStyle(tableDetail, 2, 0, LanguageHelper.GetControlLanguage("W12027"), _strFontFamily, 9, Alignment.center,//室内
                    VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(tableDetail, 2, 1, odrDetail.m_condition.m_InDBTC, _strFontFamily, 9, Alignment.center,
                    VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(tableDetail, 2, 2, odrDetail.m_condition.m_InWBTC, _strFontFamily, 9, Alignment.center,
                     VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(tableDetail, 2, 3, odrDetail.m_condition.m_InRelativeHumidityC, _strFontFamily, 9, Alignment.center,
                    VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(tableDetail, 2, 4, odrDetail.m_condition.m_InDBTH, _strFontFamily, 9, Alignment.center,
                    VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(tableDetail, 2, 5, odrDetail.m_condition.m_InWBTH, _strFontFamily, 9, Alignment.center,
                   VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(tableDetail, 2, 6, odrDetail.m_condition.m_InRelativeHumidityH, _strFontFamily, 9, Alignment.center,
                    VerticalAlignment.Center, false, _colorFont);


                // The outdoor row's label uses a different localized key for water systems than
                // for ordinary outdoor air.
                SetCellStyle(tableDetail, 3, 0, reportSys.m_OdrDetails.m_IsWater == true ?
                    LanguageHelper.GetControlLanguage("Addr0038") : LanguageHelper.GetControlLanguage("W12028"), _strFontFamily, 9, Alignment.center,//环境温度Ambient Temperature
                    VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(tableDetail, 3, 1, odrDetail.m_condition.m_OutDBTC, _strFontFamily, 9, Alignment.center,
                    VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(tableDetail, 3, 2, odrDetail.m_condition.m_OutWBTC, _strFontFamily, 9, Alignment.center,
                     VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(tableDetail, 3, 3, odrDetail.m_condition.m_OutRelativeHumidityC, _strFontFamily, 9, Alignment.center,
                    VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(tableDetail, 3, 4, odrDetail.m_condition.m_OutDBTH, _strFontFamily, 9, Alignment.center,
                    VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(tableDetail, 3, 5, odrDetail.m_condition.m_OutWBTH, _strFontFamily, 9, Alignment.center,
                   VerticalAlignment.Center, false, _colorFont);
                // For water systems the heating relative-humidity cell shows "-" instead of the
                // stored value.
                SetCellStyle(tableDetail, 3, 6, reportSys.m_OdrDetails.m_IsWater == true ? "-" : odrDetail.m_condition.m_OutRelativeHumidityH,
                    _strFontFamily, 9, Alignment.center,
                    VerticalAlignment.Center, false, _colorFont);


                SetCellStyle(tableDetail, 4, 0, LanguageHelper.GetControlLanguage("R0086"), _strFontFamily, 9, Alignment.center,//空调海拔高度
                    VerticalAlignment.Center, false, _colorFont);
                // The altitude value goes into the merged cell 1, and cell 2 holds the unit
                // string.
                SetCellStyle(tableDetail, 4, 1, odrDetail.m_condition.m_Altitude, _strFontFamily, 9, Alignment.center,
                    VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(tableDetail, 4, 2, unit.LengthUnitStr, _strFontFamily, 9, Alignment.center,
                    VerticalAlignment.Center, false, _colorFont);


                if (reportSys.m_OdrDetails.m_IsWater == true)
                {
                    // The water-flow label is styled like a header cell, with the header colour,
                    // while its value and unit use the normal font colour.
                    SetCellStyle(tableDetail, 5, 0, LanguageHelper.GetControlLanguage("W30034"), _strFontFamily, 9, Alignment.center,
                        VerticalAlignment.Center, true, _colorTable);
                    SetCellStyle(tableDetail, 5, 1, odrDetail.m_condition.m_OutWaterFlow, _strFontFamily, 9, Alignment.center,
                        VerticalAlignment.Center, false, _colorFont);
                    SetCellStyle(tableDetail, 5, 2, unit.WaterFlowUnitStr, _strFontFamily, 9, Alignment.center,
                        VerticalAlignment.Center, false, _colorFont);
                }
                #endregion

                // This trailing spacer is inside the chapter check, so no extra blank paragraph is
                // added when the table is skipped.
                document.InsertParagraph();
            }

            #endregion
        }

        // 写VRF室外机冷媒
        private static void WriteVRFSysRefrigerantForPortrait(DocX document, ReportSys reportSys, string title, PreferenceUnits unit, int startTitle = 0)
        {
            OdrDetail odrDetail = reportSys.m_OdrDetails;

            // The heading uses the same title.startTitle numbering as the conditions section.
            // Unlike that section, it is written without a blank paragraph after it.
            Paragraph nodeStext3_2 = document.InsertParagraph();
            string CalFormulaSmTitle = title + "." + startTitle.ToString() + " " + LanguageHelper.GetControlLanguage("R0088");//冷媒Refrigerant
            SetTitleStyle(nodeStext3_2, "Heading3", CalFormulaSmTitle, _strFontFamily, 14, _colorSmallTitle);
            // The heading is left-aligned after it is styled.
            nodeStext3_2.Alignment = Alignment.left;
            // This paragraph is the anchor that the refrigerant table is inserted after.
            Paragraph nodeStext4_2 = document.InsertParagraph();

            bool isDoubleUnit = false;
            // A "+" in the basic-unit string marks a combined system, which gets an extra row for
            // the whole combination.
            if (odrDetail.m_BasicUnit.Contains("+"))
            {
                isDoubleUnit = true;
            }
            // The row count is the unit count plus two header rows, plus one combined row when
            // needed. For example, a combined system with two units gets 5 rows: headers 0–1, the
            // combined row 2 and unit rows 3–4.
            Table table = isDoubleUnit ? nodeStext4_2.InsertTableAfterSelf(odrDetail.m_BasicUnitList.Count() + 3, 6) : nodeStext4_2.InsertTableAfterSelf(odrDetail.m_BasicUnitList.Count() + 2, 6);
            //渲染table  宽度15 8 12 12 10 12
            SetTableStyle(table, new float[] { 15, 8, 12, 12, 10, 12 }, _tableTotalWidth);
            SetTableBorder(table);

            #region 表头
            table.Rows[0].TableHeader = true;
            table.Rows[1].TableHeader = true;


            // Columns 0, 1 and 5 each span both header rows, while columns 2–4 get a shared
            // caption in row 0 and sub-captions in row 1.
            table.MergeCellsInColumn(0, 0, 1);
            table.MergeCellsInColumn(1, 0, 1);
            table.MergeCellsInColumn(5, 0, 1);

            if (isDoubleUnit)
            {
                // For combined systems, columns 3–5 are merged from row 2 down to row count+2,
                // which is the last row. The system-wide values written into row 2 then stand
                // beside every unit row.
                table.MergeCellsInColumn(3, 2, odrDetail.m_BasicUnitList.Count() + 2);
                table.MergeCellsInColumn(4, 2, odrDetail.m_BasicUnitList.Count() + 2);
                table.MergeCellsInColumn(5, 2, odrDetail.m_BasicUnitList.Count() + 2);
            }
            // This row-0 merge runs after the column merges. It turns columns 2–4 into one caption
            // cell, so the former column 5 becomes cell 3 of row 0.
            TableMergeCells(table, 0, 2, 4);

            SetCellStyle(table, 0, 0, LanguageHelper.GetControlLanguage("W30020"), _strFontFamily, 9, Alignment.center,
                VerticalAlignment.Center, true, _colorTable);
            SetCellStyle(table, 0, 1, LanguageHelper.GetControlLanguage("W12067"), _strFontFamily, 9, Alignment.center,
                VerticalAlignment.Center, true, _colorTable);
            SetCellStyle(table, 0, 2, LanguageHelper.GetControlLanguage("R0089") + "(" + unit.WeightUnitStr + ")", _strFontFamily, 9, Alignment.center,
                VerticalAlignment.Center, true, _colorTable);
            // Cell 3 here is the former column 5, because of the merge above.
            SetCellStyle(table, 0, 3, LanguageHelper.GetControlLanguage("S10043"), _strFontFamily, 9, Alignment.center,//系统外可添加冷媒量
                VerticalAlignment.Center, true, _colorTable);
            SetCellStyle(table, 1, 2, LanguageHelper.GetControlLanguage("R0119"), _strFontFamily, 9, Alignment.center,//出厂充注量
                VerticalAlignment.Center, true, _colorTable);
            SetCellStyle(table, 1, 3, LanguageHelper.GetControlLanguage("R0120"), _strFontFamily, 9, Alignment.center,//系统内追加充注量
                VerticalAlignment.Center, true, _colorTable);
            SetCellStyle(table, 1, 4, LanguageHelper.GetControlLanguage("R0121"), _strFontFamily, 9, Alignment.center,//冷媒总充注量
                VerticalAlignment.Center, true, _colorTable);
            #endregion

            #region 添加信息


            // The system-level refrigerant values always go into row 2. In the combined case this
            // is the top of the merged columns; otherwise it shares the row with the first unit.
            SetCellStyle(table, 2, 3, odrDetail.m_ExRefrigerant, _strFontFamily, 9, Alignment.center,
                VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table, 2, 4, odrDetail.m_TotalRefrigerant, _strFontFamily, 9, Alignment.center,
                VerticalAlignment.Center, false, _colorFont);
            SetCellStyle(table, 2, 5, odrDetail.m_Refrigerant, _strFontFamily, 9, Alignment.center,
                VerticalAlignment.Center, false, _colorFont);

            // j is the next data row, starting just after the two header rows.
            int j = 2;
            if (isDoubleUnit)
            {
                // The combined row shows the overall model and a localized type label, with "-"
                // because a combination has no single factory charge.
                SetCellStyle(table, j, 0, odrDetail.m_Model, _strFontFamily, 9, Alignment.center,
                  VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table, j, 1, LanguageHelper.GetControlLanguage("S10003"), _strFontFamily, 9, Alignment.center,
                  VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table, j, 2, "-", _strFontFamily, 9, Alignment.center,
                    VerticalAlignment.Center, false, _colorFont);


                j = j + 1;
            }


            // Each basic unit fills one row in list order. The row holds its customer model name,
            // a localized outdoor label and its factory charge, converted to a string from
            // UIValue.
            foreach (BasicUnit unitBasic in odrDetail.m_BasicUnitList)
            {
                SetCellStyle(table, j, 0, unitBasic.m_strModelCustomer, _strFontFamily, 9, Alignment.center,
                  VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table, j, 1, LanguageHelper.GetControlLanguage("R008"), _strFontFamily, 9, Alignment.center,//户外
                  VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table, j, 2, Convert.ToString(unitBasic.m_RefCharge.UIValue), _strFontFamily, 9, Alignment.center,
                    VerticalAlignment.Center, false, _colorFont);



                j = j + 1;
            }
            #endregion

            // A blank paragraph separates the table from the content that follows.
            document.InsertParagraph();
        }
    }
}
