/*
 * Writes indoor-unit parameter tables into a Word document built with Xceed DocX.
 * CreateIDUParameterSheet walks the unit list, skips Umatch and RoofTop units, and fills one table
 * per group of up to four units. InitTable opens each table, and GetTableRowCount sets its row
 * count from the interface types of the unit that opens it. For every unit, each listed interface
 * type is handed to its ExportIDU routine; these routines share a row index and a running counter
 * passed by reference, so the order of the types matters. A table is closed by InitTableMerge
 * after its fourth unit or after the last eligible unit.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using VRFCommon;
using Xceed.Words.NET;
using VRFModel.Enum;
using VRFSelector.ViewModel.Logic;
using System.Data;
using Table = Xceed.Words.NET.Table;
using Paragraph = Xceed.Words.NET.Paragraph;
using System.Windows.Documents;
using System.Data.SqlClient;
using VRFModel;
using NPOI.OpenXmlFormats.Dml.WordProcessing;
using System.Drawing.Imaging;
using NPOI.OpenXmlFormats.Dml;
using System.Runtime.InteropServices.ComTypes;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    /// <summary>
    /// 导出word
    /// </summary>
    public partial class ExportWord
    {
        #region   导出word
        /// <summary>
        /// 创建室内机参数表
        /// </summary>
        /// <param name="parametersLogic"></param>
        /// <param name="idus"></param>
        static void CreateIDUParameterSheet(DocX document, ReportParametersLogic parametersLogic,
             List<ModelUnits> idus, ParameterType parameter, bool IsMetric)
        {
            // Set when the current unit has just completed a group of four and its table was
            // already merged, so the last-unit check below does not merge the same table a second
            // time.
            bool bInsertNewtable = false;
            // Counts the units placed in the current table: 0 means the next eligible unit opens a
            // new table, and reaching 4 closes it.
            int iIduCount = 0;//计数一个表4个室内机
            // Advanced by one per unit and passed by reference to every export routine, so those
            // routines can move it too. If they leave it unchanged, the four units of one table
            // see the values 4, 5, 6 and 7 before it is reset to 4.
            int iRowCount = 4;//室内机参数从第四行开始，1,2,3表示表头的某几行
            // Stays null until the first eligible unit, and only InitTable assigns it, so if every
            // unit is Umatch or RoofTop no table is added to the document.
            Xceed.Words.NET.Table iduTable = null;//创建表格
            // Units are visited in list order, so the tables show them in that order, four per
            // table.
            foreach (ModelUnits item in idus)
            {
                // Cleared for every unit, so only a merge done for this unit's own group of four
                // suppresses the last-unit merge.
                bInsertNewtable = false;
                // Umatch and RoofTop units are left out of the sheet, and the FindLast predicate
                // below never treats them as the last unit.
                if (item.m_SelectorType == SelectorType.Umatch) 
                    continue;
                if (item.m_SelectorType == SelectorType.RoofTop)
                    continue;
                if (item.m_SelectorType != SelectorType.Umatch)
                {
                    // Both metric and imperial rows are fetched for every unit. Some routines
                    // receive both sets plus IsMetric, others only the metric rows, and PT18 and
                    // PT19 the unit itself.
                    DataRow[] iduMetricInfoRows_Row = parametersLogic.GetIDUMetricParameter(item);
                    DataRow[] iduImperialInfoRows_Row = parametersLogic.GetIDUImperialParameter(item);

                    //创建室内机新表头
                    if (iIduCount == 0)
                        iduTable = InitTable(document, item.m_interfaceTypes, IsMetric);

                    //为新表头添加室内机
                    int iRowIndex = 0;
                    

                    // iRowIndex restarts at 0 for every unit and is shared by reference through
                    // these calls, so any advance made by one routine carries into the next. The
                    // order of m_interfaceTypes therefore decides where each block of parameters
                    // lands.
                    foreach (var interfaceType in item.m_interfaceTypes)
                    {
                        // Each type maps to one export routine. A type with no case here writes
                        // nothing, and GetTableRowCount reserves no rows for it either.
                        switch (interfaceType)
                        {
                            case ParameterInterfaceType.PT0:
                                {
                                    ExportIDU_PT0(iduTable, parametersLogic, iduMetricInfoRows_Row, ref iRowIndex, ref iRowCount);
                                    break;
                                }
                            case ParameterInterfaceType.PT1:
                                {
                                    ExportIDU_PT1(iduTable, parametersLogic, iduMetricInfoRows_Row, iduImperialInfoRows_Row, IsMetric,
                                                     ref iRowIndex, ref iRowCount);
                                    break;
                                }
                            case ParameterInterfaceType.PT2:
                                {
                                    ExportIDU_PT2(iduTable, parametersLogic, iduMetricInfoRows_Row, ref iRowIndex, ref iRowCount);
                                    break;
                                }
                            case ParameterInterfaceType.PT3:
                                {
                                    ExportIDU_PT3(iduTable, parametersLogic, iduMetricInfoRows_Row, iduImperialInfoRows_Row, IsMetric,
                                                     ref iRowIndex, ref iRowCount);
                                    break;
                                }
                            case ParameterInterfaceType.PT4:
                                {
                                    ExportIDU_PT4(iduTable, parametersLogic, iduMetricInfoRows_Row, iduImperialInfoRows_Row, IsMetric,
                                                     ref iRowIndex, ref iRowCount);
                                    break;
                                }
                            case ParameterInterfaceType.PT5:
                                {
                                    ExportIDU_PT5(iduTable, parametersLogic, iduMetricInfoRows_Row, IsMetric,
                                                     ref iRowIndex, ref iRowCount);
                                    break;
                                }
                            case ParameterInterfaceType.PT6:
                                {
                                    ExportIDU_PT6(iduTable, parametersLogic, iduMetricInfoRows_Row,
                                                    ref iRowIndex, ref iRowCount);
                                    break;
                                }
                            case ParameterInterfaceType.PT7:
                                {
                                    ExportIDU_PT7(iduTable, parametersLogic, iduMetricInfoRows_Row,
                                                    ref iRowIndex, ref iRowCount);
                                    break;
                                }
                            case ParameterInterfaceType.PT8:
                                {
                                    ExportIDU_PT8(iduTable, parametersLogic, iduMetricInfoRows_Row, ref iRowIndex, ref iRowCount);
                                    break;
                                }
                            case ParameterInterfaceType.PT9:
                                {
                                    ExportIDU_PT9(iduTable, parametersLogic, iduMetricInfoRows_Row, ref iRowIndex, ref iRowCount);
                                    break;
                                }
                            case ParameterInterfaceType.PT10:
                                {
                                    ExportIDU_PT10(iduTable, parametersLogic, iduMetricInfoRows_Row, iduImperialInfoRows_Row, IsMetric, ref iRowIndex, ref iRowCount);
                                    break;
                                }
                            case ParameterInterfaceType.PT11:
                                {
                                    ExportIDU_PT11(iduTable, parametersLogic, iduMetricInfoRows_Row, iduImperialInfoRows_Row, IsMetric, ref iRowIndex, ref iRowCount);
                                    break;
                                }
                            case ParameterInterfaceType.Pt12:
                                {
                                    ExportIDU_PT12(iduTable, parametersLogic, iduMetricInfoRows_Row, iduImperialInfoRows_Row, IsMetric, ref iRowIndex, ref iRowCount);
                                    break;
                                }
                            case ParameterInterfaceType.PT13:
                                {
                                    ExportIDU_PT13(iduTable, parametersLogic, iduMetricInfoRows_Row, iduImperialInfoRows_Row, IsMetric, ref iRowIndex, ref iRowCount);
                                    break;
                                }
                            case ParameterInterfaceType.PT14:
                                {
                                    ExportIDU_PT14(iduTable, parametersLogic, iduMetricInfoRows_Row, iduImperialInfoRows_Row, IsMetric, ref iRowIndex, ref iRowCount);
                                    break;
                                }
                            case ParameterInterfaceType.PT15:
                                {
                                    ExportIDU_PT15(iduTable, parametersLogic, iduMetricInfoRows_Row, iduImperialInfoRows_Row, IsMetric, ref iRowIndex, ref iRowCount);
                                    break;
                                }
                            case ParameterInterfaceType.PT16:
                                {
                                    ExportIDU_PT16(iduTable, parametersLogic, iduMetricInfoRows_Row, ref iRowIndex, ref iRowCount);
                                    break;
                                }
                            case ParameterInterfaceType.PT17:
                                {
                                    ExportIDU_PT17(iduTable, parametersLogic, iduMetricInfoRows_Row, IsMetric, ref iRowIndex, ref iRowCount);
                                    break;
                                }
                            case ParameterInterfaceType.PT18:
                                {
                                    // PT18 and PT19 receive the unit itself rather than the
                                    // fetched DataRow arrays.
                                    ExportIDU_PT18(iduTable, parametersLogic,item, IsMetric,
                                                     ref iRowIndex, ref iRowCount);
                                    break;
                                }
                            case ParameterInterfaceType.PT19:
                                {
                                    ExportIDU_PT19(iduTable, parametersLogic, item, IsMetric,
                                                     ref iRowIndex, ref iRowCount);
                                    break;
                                }
                            case ParameterInterfaceType.PT20:
                                {
                                    ExportIDU_PT20(iduTable, parametersLogic, iduMetricInfoRows_Row, iduImperialInfoRows_Row, IsMetric, ref iRowIndex, ref iRowCount);
                                    break;
                                }
                        }
                    }

                    // Runs after all types of the unit are written, so both counters reflect a
                    // finished unit when the group-of-four check runs.
                    iIduCount++;
                    iRowCount++;

                    // Example: with ten eligible units, tables are merged here after units 4 and
                    // 8. The third table, holding units 9 and 10, is merged by the last-unit check
                    // below.
                    if (iIduCount == 4)
                    {
                        // The merge uses the interface types of the unit that closes the group,
                        // while the row count came from the unit that opened it.
                        InitTableMerge(iduTable, item.m_interfaceTypes, IsMetric);
                        iIduCount = 0;
                        // Reset to 4 so the first unit of the next table starts from the same
                        // value as the first unit of the first table.
                        iRowCount = 4;
                        bInsertNewtable = true;
                    }

                    // FindLast scans the whole list for each eligible unit and applies the same
                    // two exclusions as the skips above, so the unit it returns is the last one
                    // that reaches this point. Without this check, a final group of fewer than
                    // four units would never be passed to InitTableMerge.
                    if (idus.FindLast(u => u.m_SelectorType != SelectorType.Umatch && u.m_SelectorType != SelectorType.RoofTop) == item && !bInsertNewtable)
                    {
                        // Closes a last table that holds one to three units.
                        InitTableMerge(iduTable, item.m_interfaceTypes, IsMetric);
                    }
                }

            }
        }

        /// <summary>
        /// Opens a new table for one group of units: an empty paragraph, then a paragraph after
        /// which the table is inserted, with GetTableRowCount rows and eight columns. The row count
        /// is fixed here from the opening unit's interface types and is not changed by this code
        /// afterwards.
        /// </summary>
        private static Xceed.Words.NET.Table InitTable(DocX document, List<ParameterInterfaceType> m_interfaceTypes, bool IsMetric)
        {
            // The first empty paragraph separates this table from whatever precedes it in the
            // document. The second serves as the anchor for InsertTableAfterSelf.
            document.InsertParagraph();
            var p = document.InsertParagraph();
            var table = p.InsertTableAfterSelf(GetTableRowCount(m_interfaceTypes, IsMetric), 8);
            // Four narrower columns followed by four wider ones. These are passed with
            // _tableTotalWidth to SetTableStyle.
            float[] widths = new float[] { 6,6,6,6,10,10,10,10 };
            SetTableStyle(table, widths, _tableTotalWidth);
            SetTableBorder(table);
            return table;
        }

        /// <summary>
        /// 获取表格行数
        /// </summary>
        /// <param name="m_interfaceTypes"></param>
        /// <param name="IsMetric"></param>
        /// <returns></returns>
        private static int GetTableRowCount(List<ParameterInterfaceType> m_interfaceTypes, bool IsMetric)
        {
            // Adds up the rows each interface type needs, and several types need more rows in
            // imperial units. Example: types PT0 and PT10 give 1 + 3 = 4 rows in metric and 1 + 5
            // = 6 in imperial. An empty list, or only types without a case, gives 0.
            int rowCount = 0;
            // A type listed twice is counted twice, which matches the export loop, since it also
            // visits the type twice.
            foreach (var interfaceType in m_interfaceTypes)
            {
                switch (interfaceType)
                {
                    case ParameterInterfaceType.PT0:
                        {
                            rowCount++;
                            break;
                        }
                    case ParameterInterfaceType.PT1:
                        {
                            rowCount = rowCount + 2;
                            break;
                        }
                    case ParameterInterfaceType.PT2:
                        {
                            rowCount++;
                            break;
                        }
                    case ParameterInterfaceType.PT3:
                        {
                            rowCount = rowCount + 2;
                            break;
                        }
                    case ParameterInterfaceType.PT4:
                        {
                            // PT4 and PT5 take one row in metric and two in imperial.
                            if (IsMetric) rowCount++; else rowCount = rowCount + 2;
                            break;
                        }
                    case ParameterInterfaceType.PT5:
                        {
                            if (IsMetric) rowCount++; else rowCount = rowCount + 2;
                            break;
                        }
                    case ParameterInterfaceType.PT6:
                        {
                            rowCount++;
                            break;
                        }
                    case ParameterInterfaceType.PT7:
                        {
                           rowCount++;
                            break;
                        }
                    case ParameterInterfaceType.PT8:
                        {
                            rowCount++;
                            break;
                        }
                    case ParameterInterfaceType.PT9:
                        {
                            // PT9 is the only type that takes a row in metric but none in
                            // imperial.
                            if(IsMetric)rowCount++;
                            break;
                        }
                    case ParameterInterfaceType.PT10:
                        {
                            if (IsMetric) rowCount = rowCount + 3; else rowCount = rowCount + 5;
                            break;
                        }
                    case ParameterInterfaceType.PT11:
                        {
                            if (IsMetric) rowCount = rowCount + 2; else rowCount = rowCount + 4;
                            break;
                        }
                    case ParameterInterfaceType.Pt12:
                        {
                            if (IsMetric) rowCount = rowCount + 2; else rowCount = rowCount + 4;
                            break;
                        }
                    case ParameterInterfaceType.PT13:
                        {
                            if (IsMetric) rowCount = rowCount + 3; else rowCount = rowCount + 5;
                            break;
                        }
                    case ParameterInterfaceType.PT14:
                        {
                            // PT14 takes four rows in metric and six in imperial, the most in each
                            // unit system together with PT20 in imperial.
                            if (IsMetric) rowCount = rowCount + 4; else rowCount = rowCount + 6;
                            break;
                        }
                    case ParameterInterfaceType.PT15:
                        {
                            if (IsMetric) rowCount = rowCount + 1; else rowCount = rowCount + 2;
                            break;
                        }
                    case ParameterInterfaceType.PT16:
                        {
                            rowCount++;
                            break;
                        }
                    case ParameterInterfaceType.PT17:
                        {
                            rowCount = rowCount + 2;
                            break;
                        }
                    case ParameterInterfaceType.PT18:
                        {
                            rowCount = rowCount + 2;
                            break;
                        }
                    case ParameterInterfaceType.PT19:
                        {
                            if (IsMetric) rowCount = rowCount + 2; else rowCount = rowCount + 4;
                            break;
                        }
                    case ParameterInterfaceType.PT20:
                        {
                            // PT20 has the largest gap between the two systems: 3 rows in metric
                            // and 6 in imperial.
                            if (IsMetric) rowCount = rowCount + 3; else rowCount = rowCount + 6;
                            break;
                        }

                }
            }
            return rowCount;
        }
        #endregion
    }
}
