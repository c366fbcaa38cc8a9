/*
 * Writes blocks of indoor-unit specification rows into an NPOI HSSF sheet: unit and packing
 * dimensions, weights, refrigerant, container loading, adjustable capacity and pipe sizes. Every
 * Export method writes its values into column startCol starting at StartRow. When startCol is 5 it
 * also fills the grey label cells in columns 1 to 4 and merges them, so only that column's call
 * builds the row headings. Every method then moves StartRow past its own rows, so calls placed one
 * after another stack their blocks down the sheet. Most blocks write one set of rows in metric
 * mode, and in imperial mode write the imperial rows first and then the metric rows, which makes
 * them taller. Values come from the DataRow arrays through parametersLogic.GetDataRowValue, except
 * in PT18 and PT19, which search the current project's systems for the indoor unit whose
 * m_GuidSelf equals units.Guid_sys.
 */
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using System;
using System.Data;
using System.Linq;
using System.Windows;
using VRFCommon;
using VRFCommon.Units;
using VRFCommon.Units.Enum;
using VRFModel.Piping.PipeDevice;
using VRFProject.IndoorUnit;
using VRFSelector.Common;
using static VRFSelector.Common.PageConst;
using VRFSelector.ViewModel.Logic;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    public partial class NPOIHelper
    {
        #region ProductDescription、DromensionPackingBox、NetWeightAndWeight、Shipping
        #region IDU_PT13 IDU_PT14
        /// <summary>
        /// 增加一行 机组的尺寸  spec 一行， 包箱 一行， nwg  gw 一行
        /// 顺序为机组实际测量的wxlxh，对应的包箱wxlxh， 机组实际测量的重量/净/毛重（和PT14不同）
        /// </summary>
        private static void ExportIDU_PT13(ReportParametersLogic parametersLogic, DataRow[] Metric, DataRow[] Imperial, HSSFWorkbook wk, ISheet sheet, ICellStyle cellStyle, ICellStyle cellStyleGrey25P, bool IsMetric, ref int StartRow, ref int startCol)
        {
            // The metric layout takes three rows (dimensions, packing dimensions, weights). The
            // imperial layout takes five, because the imperial dimension rows come first and the
            // metric dimension rows follow them.
            if (IsMetric)
            {
                #region Title Name Merged
                // Label cells are written only for the column-5 call. Calls for other columns
                // write values only and rely on the labels being built by that call.
                if (startCol == 5)
                {
                    //Merged Cell --P1:Overall a  P2:DimPackBody a P3:Net Weight kg
                    MergedRowAndCol(wk, sheet, StartRow, StartRow + 2, 1, 1);
                    // Column 2 spans only the two dimension rows; the weight row below gets its
                    // own label merged across columns 2 and 3.
                    MergedRowAndCol(wk, sheet, StartRow, StartRow + 1, 2, 2);
                    MergedRowAndCol(wk, sheet, StartRow + 2, StartRow + 2, 2, 3);
                    // Each label is looked up through LanguageHelper.GetControlLanguage by its
                    // key, so the heading text follows the current UI language.
                    SetCellValue(sheet, StartRow, 1, LanguageHelper.GetControlLanguage("S10143"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow, 2, LanguageHelper.GetControlLanguage("S10142"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow, 3, LanguageHelper.GetControlLanguage("S10145"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 1, 3, LanguageHelper.GetControlLanguage("S10146"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 2, 2, LanguageHelper.GetControlLanguage("S10144"), cellStyleGrey25P);
                    // Column 4 holds the unit label for each row; the two dimension rows share one
                    // key and the weight row uses another.
                    SetCellValue(sheet, StartRow, 4, LanguageHelper.GetControlLanguage("S10158"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 1, 4, LanguageHelper.GetControlLanguage("S10158"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 2, 4, LanguageHelper.GetControlLanguage("S10160"), cellStyleGrey25P);
                }

                #endregion

                #region Value Parameters

                //m
                SetCellValue(sheet, StartRow, startCol, parametersLogic.GetDataRowValue(Metric, "Width") + "/" + parametersLogic.GetDataRowValue(Metric, "Length") + "/" + parametersLogic.GetDataRowValue(Metric, "Height"), cellStyle);
                // Each dimension cell joins three fields with "/", in width/length/height order.
                // For example, Width 900, Length 500 and Height 250 become "900/500/250". The
                // joined value is written as one text cell.
                SetCellValue(sheet, StartRow + 1, startCol, parametersLogic.GetDataRowValue(Metric, "DimPackBody_W") + "/" + parametersLogic.GetDataRowValue(Metric, "DimPackBody_L") + "/" + parametersLogic.GetDataRowValue(Metric, "DimPackBody_H"), cellStyle);
                // Writes net weight, then gross weight, joined by "/" in the same way.
                SetCellValue(sheet, StartRow + 2, startCol, parametersLogic.GetDataRowValue(Metric, "NetWeight") + "/" + parametersLogic.GetDataRowValue(Metric, "Weight"), cellStyle);
                // Advances past the three rows just written; with StartRow 10, rows 10 to 12 are
                // filled and StartRow becomes 13.
                StartRow = StartRow + 3;


                #endregion
            }
            else
            {
                #region Title Name Merged
                // The imperial label layout must match the five value rows written below; changing
                // the row count here without changing it there misaligns the labels and the
                // values.
                if (startCol == 5)
                {
                    //Merged Cell --P1:Overall a  P2:DimPackBody a P3:Net Weight kg
                    MergedRowAndCol(wk, sheet, StartRow, StartRow + 4, 1, 1);
                    // Column 2 spans all four dimension rows (imperial pair plus metric pair), and
                    // only the weight row at StartRow + 4 gets the merge across columns 2 and 3.
                    MergedRowAndCol(wk, sheet, StartRow, StartRow + 3, 2, 2);
                    MergedRowAndCol(wk, sheet, StartRow + 4, StartRow + 4, 2, 3);
                    SetCellValue(sheet, StartRow, 1, LanguageHelper.GetControlLanguage("S10143"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow, 2, LanguageHelper.GetControlLanguage("S10142"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow, 3, LanguageHelper.GetControlLanguage("S10145"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 1, 3, LanguageHelper.GetControlLanguage("S10146"), cellStyleGrey25P);
                    // Rows 2 and 3 repeat the labels of rows 0 and 1 because they hold the same
                    // quantities again in metric; only the unit key in column 4 differs.
                    SetCellValue(sheet, StartRow + 2, 3, LanguageHelper.GetControlLanguage("S10145"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 3, 3, LanguageHelper.GetControlLanguage("S10146"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 4, 2, LanguageHelper.GetControlLanguage("S10144"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow, 4, LanguageHelper.GetControlLanguage("S10165"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 1, 4, LanguageHelper.GetControlLanguage("S10165"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 2, 4, LanguageHelper.GetControlLanguage("S10158"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 3, 4, LanguageHelper.GetControlLanguage("S10158"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 4, 4, LanguageHelper.GetControlLanguage("S10160"), cellStyleGrey25P);
                }
                #endregion

                #region Value Parameters
                //ft
                SetCellValue(sheet, StartRow, startCol, parametersLogic.GetDataRowValue(Imperial, "Width") + "/" + parametersLogic.GetDataRowValue(Imperial, "Length") + "/" + parametersLogic.GetDataRowValue(Imperial, "Height"), cellStyle);
                SetCellValue(sheet, StartRow + 1, startCol, parametersLogic.GetDataRowValue(Imperial, "DimPackBody_W") + "/" + parametersLogic.GetDataRowValue(Imperial, "DimPackBody_L") + "/" + parametersLogic.GetDataRowValue(Imperial, "DimPackBody_H"), cellStyle);
                // From here the rows read the Metric array even though this is the imperial
                // branch, giving the metric figures under the imperial ones.
                SetCellValue(sheet, StartRow + 2, startCol, parametersLogic.GetDataRowValue(Metric, "Width") + "/" + parametersLogic.GetDataRowValue(Metric, "Length") + "/" + parametersLogic.GetDataRowValue(Metric, "Height"), cellStyle);
                SetCellValue(sheet, StartRow + 3, startCol, parametersLogic.GetDataRowValue(Metric, "DimPackBody_W") + "/" + parametersLogic.GetDataRowValue(Metric, "DimPackBody_L") + "/" + parametersLogic.GetDataRowValue(Metric, "DimPackBody_H"), cellStyle);
                // The weight row reads Metric in both modes, and its unit key S10160 matches the
                // one the metric branch uses.
                SetCellValue(sheet, StartRow + 4, startCol, parametersLogic.GetDataRowValue(Metric, "NetWeight") + "/" + parametersLogic.GetDataRowValue(Metric, "Weight"), cellStyle);
                // Five rows were written, so StartRow moves by five; with StartRow 10 it becomes
                // 15.
                StartRow = StartRow + 5;
                #endregion
            }
        }

        /// <summary>
        /// Writes the panel block: a heading row with an empty value, then panel dimensions, panel
        /// packing dimensions and panel net/gross weight. Metric mode uses four rows and imperial
        /// mode six, with StartRow advanced by the same count.
        /// </summary>
        private static void ExportIDU_PT14(ReportParametersLogic parametersLogic, DataRow[] Metric, DataRow[] Imperial, HSSFWorkbook wk, ISheet sheet, ICellStyle cellStyle, ICellStyle cellStyleGrey25P, bool IsMetric, ref int StartRow, ref int startCol)
        {
            // The metric branch spans rows StartRow to StartRow + 3; the first row is only a
            // heading whose value cell is left empty.
            if (IsMetric)
            {
                #region Title Name Merged
                if (startCol == 5)
                {
                    // Column 1 spans all four rows, and the heading row's label is merged across
                    // columns 2 and 3.
                    MergedRowAndCol(wk, sheet, StartRow, StartRow + 3, 1, 1);
                    MergedRowAndCol(wk, sheet, StartRow, StartRow, 2, 3);
                    // Column 2 spans only the two dimension rows, with the weight row below merged
                    // across columns 2 and 3 on its own.
                    MergedRowAndCol(wk, sheet, StartRow + 1, StartRow + 2, 2, 2);
                    MergedRowAndCol(wk, sheet, StartRow + 3, StartRow + 3, 2, 3);
                    SetCellValue(sheet, StartRow, 1, LanguageHelper.GetControlLanguage("S10147"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow, 2, LanguageHelper.GetControlLanguage("S10000"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 1, 2, LanguageHelper.GetControlLanguage("S10142"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 3, 2, LanguageHelper.GetControlLanguage("S10144"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 1, 3, LanguageHelper.GetControlLanguage("S10145"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 2, 3, LanguageHelper.GetControlLanguage("S10146"), cellStyleGrey25P);
                    // The heading row has no unit, so an empty string is written with the grey
                    // style to keep the label column's formatting continuous.
                    SetCellValue(sheet, StartRow, 4, "", cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 1, 4, LanguageHelper.GetControlLanguage("S10158"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 2, 4, LanguageHelper.GetControlLanguage("S10158"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 3, 4, LanguageHelper.GetControlLanguage("S10160"), cellStyleGrey25P);
                }
                #endregion

                #region Value Parameters

                //m
                SetCellValue(sheet, StartRow, startCol, "", cellStyle);
                // Panel fields are joined in width/length/height order with "/", the same way as
                // the unit body dimensions in PT13.
                SetCellValue(sheet, StartRow + 1, startCol, parametersLogic.GetDataRowValue(Metric, "Panel_W") + "/" + parametersLogic.GetDataRowValue(Metric, "Panel_L") + "/" + parametersLogic.GetDataRowValue(Metric, "Panel_H"), cellStyle);
                SetCellValue(sheet, StartRow + 2, startCol, parametersLogic.GetDataRowValue(Metric, "DimPackPanel_W") + "/" + parametersLogic.GetDataRowValue(Metric, "DimPackPanel_L") + "/" + parametersLogic.GetDataRowValue(Metric, "DimPackPanel_H"), cellStyle);
                // Writes panel net weight, then panel gross weight, joined by "/".
                SetCellValue(sheet, StartRow + 3, startCol, parametersLogic.GetDataRowValue(Metric, "Panel_NetWeight") + "/" + parametersLogic.GetDataRowValue(Metric, "Panel_Weight"), cellStyle);
                // Four rows were written (heading, two dimension rows, weight), so StartRow moves
                // by four.
                StartRow = StartRow + 4;

                #endregion
            }
            else
            {
                #region Title Name Merged
                if (startCol == 5)
                {
                    // Column 1 spans six rows here: the heading row, four dimension rows and the
                    // weight row.
                    MergedRowAndCol(wk, sheet, StartRow, StartRow + 5, 1, 1);
                    MergedRowAndCol(wk, sheet, StartRow, StartRow, 2, 3);
                    // Column 2 spans the imperial and the metric dimension pairs, rows StartRow +
                    // 1 to StartRow + 4.
                    MergedRowAndCol(wk, sheet, StartRow + 1, StartRow + 4, 2, 2);
                    MergedRowAndCol(wk, sheet, StartRow + 5, StartRow + 5, 2, 3);
                    SetCellValue(sheet, StartRow, 1, LanguageHelper.GetControlLanguage("S10147"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow, 2, LanguageHelper.GetControlLanguage("S10000"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 1, 2, LanguageHelper.GetControlLanguage("S10142"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 5, 2, LanguageHelper.GetControlLanguage("S10144"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 1, 3, LanguageHelper.GetControlLanguage("S10145"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 2, 3, LanguageHelper.GetControlLanguage("S10146"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 3, 3, LanguageHelper.GetControlLanguage("S10145"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 4, 3, LanguageHelper.GetControlLanguage("S10146"), cellStyleGrey25P);
                    // The heading row's unit cell is left empty in this layout as well.
                    SetCellValue(sheet, StartRow, 4, "", cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 1, 4, LanguageHelper.GetControlLanguage("S10165"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 2, 4, LanguageHelper.GetControlLanguage("S10165"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 3, 4, LanguageHelper.GetControlLanguage("S10158"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 4, 4, LanguageHelper.GetControlLanguage("S10158"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 5, 4, LanguageHelper.GetControlLanguage("S10160"), cellStyleGrey25P);
                }
                #endregion

                #region Value Parameters
                //ft
                SetCellValue(sheet, StartRow, startCol, "", cellStyle);
                // Imperial panel dimensions fill rows 1 and 2, and the metric ones follow in rows
                // 3 and 4.
                SetCellValue(sheet, StartRow + 1, startCol, parametersLogic.GetDataRowValue(Imperial, "Panel_W") + "/" + parametersLogic.GetDataRowValue(Imperial, "Panel_L") + "/" + parametersLogic.GetDataRowValue(Imperial, "Panel_H"), cellStyle);
                SetCellValue(sheet, StartRow + 2, startCol, parametersLogic.GetDataRowValue(Imperial, "DimPackPanel_W") + "/" + parametersLogic.GetDataRowValue(Imperial, "DimPackPanel_L") + "/" + parametersLogic.GetDataRowValue(Imperial, "DimPackPanel_H"), cellStyle);
                // Reads the Metric array, so the imperial layout shows both unit systems.
                SetCellValue(sheet, StartRow + 3, startCol, parametersLogic.GetDataRowValue(Metric, "Panel_W") + "/" + parametersLogic.GetDataRowValue(Metric, "Panel_L") + "/" + parametersLogic.GetDataRowValue(Metric, "Panel_H"), cellStyle);
                SetCellValue(sheet, StartRow + 4, startCol, parametersLogic.GetDataRowValue(Metric, "DimPackPanel_W") + "/" + parametersLogic.GetDataRowValue(Metric, "DimPackPanel_L") + "/" + parametersLogic.GetDataRowValue(Metric, "DimPackPanel_H"), cellStyle);
                // The panel weight row reads Metric, as the weight row does in PT13's imperial
                // branch.
                SetCellValue(sheet, StartRow + 5, startCol, parametersLogic.GetDataRowValue(Metric, "Panel_NetWeight") + "/" + parametersLogic.GetDataRowValue(Metric, "Panel_Weight"), cellStyle);
                // Six rows were written, so StartRow moves by six.
                StartRow = StartRow + 6;
                #endregion
            }
        }

        /// <summary>
        /// Writes the unit's net/gross weight block: one metric row, or an imperial row followed by
        /// a metric row. StartRow is advanced by one or two to match.
        /// </summary>
        private static void ExportIDU_PT15(ReportParametersLogic parametersLogic, DataRow[] Metric, DataRow[] Imperial, HSSFWorkbook wk, ISheet sheet, ICellStyle cellStyle, ICellStyle cellStyleGrey25P, bool IsMetric, ref int StartRow, ref int startCol)
        {

            #region Item 1:ProductDescription 2:DromensionPackingBox 3:NetWeightAndWeight
            // Only the weight fields are read here; dimensions are written by the other blocks.
            if (IsMetric)
            {
                #region Title Name Merged
                if (startCol == 5)
                {
                    // In the metric layout the single label is merged across columns 1 to 3 on one
                    // row.
                    MergedRowAndCol(wk, sheet, StartRow, StartRow, 1, 3);
                    SetCellValue(sheet, StartRow, 1, LanguageHelper.GetControlLanguage("S10144"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow, 4, LanguageHelper.GetControlLanguage("S10160"), cellStyleGrey25P);

                }
                #endregion

                #region Value Parameters

                //m

                SetCellValue(sheet, StartRow, startCol, parametersLogic.GetDataRowValue(Metric, "NetWeight") + "/" + parametersLogic.GetDataRowValue(Metric, "Weight"), cellStyle);
                // One row was written, so StartRow moves by one.
                StartRow = StartRow + 1;

                #endregion
            }
            else
            {
                #region Title Name Merged
                if (startCol == 5)
                {
                    // The imperial layout merges columns 1 to 3 over two rows, so one label covers
                    // both the imperial and the metric weight rows.
                    MergedRowAndCol(wk, sheet, StartRow, StartRow + 1, 1, 3);
                    SetCellValue(sheet, StartRow, 1, LanguageHelper.GetControlLanguage("S10144"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow, 4, LanguageHelper.GetControlLanguage("S10166"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 1, 4, LanguageHelper.GetControlLanguage("S10160"), cellStyleGrey25P);

                }
                #endregion

                #region Value Parameters
                //ft
                SetCellValue(sheet, StartRow, startCol, parametersLogic.GetDataRowValue(Imperial, "NetWeight") + "/" + parametersLogic.GetDataRowValue(Imperial, "Weight"), cellStyle);
                // The second row repeats the weights from the Metric array under the imperial
                // values.
                SetCellValue(sheet, StartRow + 1, startCol, parametersLogic.GetDataRowValue(Metric, "NetWeight") + "/" + parametersLogic.GetDataRowValue(Metric, "Weight"), cellStyle);
                // Two rows were written, so StartRow moves by two.
                StartRow = StartRow + 2;
                #endregion
            }
            #endregion
        }

        /// <summary>
        /// Writes one refrigerant row from the Metric array. It takes no metric flag because the
        /// value and its label do not change with the unit system, and it always advances StartRow
        /// by one.
        /// </summary>
        private static void ExportIDU_PT16(ReportParametersLogic parametersLogic, DataRow[] Metric, HSSFWorkbook wk, ISheet sheet, ICellStyle cellStyle, ICellStyle cellStyleGrey25P, ref int StartRow, ref int startCol)
        {
            #region Item 4:Refrigerant

            #region Title Name Merged
            if (startCol == 5)
            {
                MergedRowAndCol(wk, sheet, StartRow, StartRow, 1, 3);
                SetCellValue(sheet, StartRow, 1, LanguageHelper.GetControlLanguage("S10082"), cellStyleGrey25P);
                SetCellValue(sheet, StartRow, 4, LanguageHelper.GetControlLanguage("S10159"), cellStyleGrey25P);

            }
            #endregion

            #region Value Parameters

            // The refrigerant value is written as returned by GetDataRowValue, with no joining or
            // unit handling.
            SetCellValue(sheet, StartRow, startCol, parametersLogic.GetDataRowValue(Metric, "Refrigerant"), cellStyle);
            StartRow = StartRow + 1;

            #endregion

            #endregion
        }
        /// <summary>
        /// Writes two container-loading rows (the Loading_40 and Loading_40H fields), and only the
        /// unit label in column 4 depends on IsMetric. StartRow always advances by two.
        /// </summary>
        private static void ExportIDU_PT17(ReportParametersLogic parametersLogic, DataRow[] Metric, HSSFWorkbook wk, ISheet sheet, ICellStyle cellStyle, ICellStyle cellStyleGrey25P, bool IsMetric, ref int StartRow, ref int startCol)
        {
            #region Item 6:Shipload---1* 7: Container-40[U20] 40（HQ）[U20]
            if (startCol == 5)
            {
                // The label is merged across columns 1 and 2 for both rows; column 3 carries one
                // sub-label per row.
                MergedRowAndCol(wk, sheet, StartRow, StartRow + 1, 1, 2);
                SetCellValue(sheet, StartRow, 1, LanguageHelper.GetControlLanguage("S10148"), cellStyleGrey25P);
                SetCellValue(sheet, StartRow, 3, LanguageHelper.GetControlLanguage("S10149"), cellStyleGrey25P);
                SetCellValue(sheet, StartRow + 1, 3, LanguageHelper.GetControlLanguage("S10150"), cellStyleGrey25P);
                // Both rows use the same unit key, chosen by the metric flag.
                if (IsMetric)
                {
                    SetCellValue(sheet, StartRow, 4, LanguageHelper.GetControlLanguage("S10161"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 1, 4, LanguageHelper.GetControlLanguage("S10161"), cellStyleGrey25P);
                }
                else
                {
                    SetCellValue(sheet, StartRow, 4, LanguageHelper.GetControlLanguage("S10167"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 1, 4, LanguageHelper.GetControlLanguage("S10167"), cellStyleGrey25P);
                }
            }
            #endregion

            #region Value Parameters
            // Both branches read the same Metric fields, so the values written do not depend on
            // IsMetric.
            if (IsMetric)
            {
                SetCellValue(sheet, StartRow, startCol, parametersLogic.GetDataRowValue(Metric, "Loading_40"), cellStyle);
                SetCellValue(sheet, StartRow + 1, startCol, parametersLogic.GetDataRowValue(Metric, "Loading_40H"), cellStyle);
                StartRow = StartRow + 2;
            }
            else
            {
                SetCellValue(sheet, StartRow, startCol, parametersLogic.GetDataRowValue(Metric, "Loading_40"), cellStyle);
                SetCellValue(sheet, StartRow + 1, startCol, parametersLogic.GetDataRowValue(Metric, "Loading_40H"), cellStyle);
                StartRow = StartRow + 2;
            }
            #endregion
        }


        /// <summary>
        /// 通用模式 ，增加了 kit 机型指示
        /// IDU_PT18 --    AdjutableCapacity
        /// IDU_PT19 --    PipeLine
        /// </summary>
        private static void ExportIDU_PT18(ReportParametersLogic parametersLogic, ModelUnits units, HSSFWorkbook wk, ISheet sheet, ICellStyle cellStyle, ICellStyle cellStyleGrey25P, bool IsMetric, ref int StartRow, ref int startCol)
        {
            #region Item 18:AdjutableCapacity

            #region Title Name Merged
            // Labels and merges for the two capacity rows (maximum, then minimum); the unit key in
            // column 4 depends on IsMetric.
            if (startCol == 5)//in "IDU_PT13-6" report ,P13list start Col is 5
            {
                MergedRowAndCol(wk, sheet, StartRow, StartRow + 1, 1, 2);
                SetCellValue(sheet, StartRow, 1, LanguageHelper.GetControlLanguage("S10173"), cellStyleGrey25P);
                SetCellValue(sheet, StartRow, 3, LanguageHelper.GetControlLanguage("S10130"), cellStyleGrey25P);
                SetCellValue(sheet, StartRow + 1, 3, LanguageHelper.GetControlLanguage("S10131"), cellStyleGrey25P);
                if (IsMetric)
                {
                    SetCellValue(sheet, StartRow, 4, LanguageHelper.GetControlLanguage("S10151"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 1, 4, LanguageHelper.GetControlLanguage("S10151"), cellStyleGrey25P);
                }
                else
                {
                    SetCellValue(sheet, StartRow, 4, LanguageHelper.GetControlLanguage("S10162"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 1, 4, LanguageHelper.GetControlLanguage("S10162"), cellStyleGrey25P);
                }
            }
            #endregion


            #region Value Parameters 

            // These start empty and stay empty when no matching AHU kit is found, so the two value
            // cells are written blank.
            string CellValueMax = "";
            string CellValueMin = "";
            // Searches every system in the current project for the indoor unit whose GUID matches
            // this row's units.Guid_sys.
            var rootList = ProjectHelper.GetCurrProject().m_ProjectSystem;
            foreach (var rootVal in rootList)//Connect the multiple outdoors
            {
                foreach (var Val in rootVal.m_SysIDU)//Connect the multiple outdoors
                {
                    // Only indoor units whose m_IDUInfo is an AHUKIT are used; others with the
                    // same GUID are skipped.
                    if (Val.m_GuidSelf == units.Guid_sys
                        && Val.m_IDUInfo is VRFModel.IndoorUnit.AHUKIT m)
                    {
                        // Holds the capacity-switch text for this model, and stays empty if no
                        // position matches.
                        string Val2 = string.Empty;
                        // A model string containing "+" is a combination. Its capacity-switch
                        // string is split the same way, and parts are paired by position.
                        if (Val.m_IDUInfo.m_strModel.Contains("+"))
                        {
                            string[] kitArr = Val.m_IDUInfo.m_strModel.Split('+');
                            string[] ClArr = m.m_strCapaSwitch.Split('+');
                            int ClArrCount = 0;
                            foreach (var mVal in kitArr)
                            {
                                // Pairs by index, for example model "A+B" with switch "X+Y": when
                                // units.Model is "B", ClArrCount reaches 1 and Val2 becomes "Y".
                                // The bound check means that if the switch string has fewer parts
                                // than the model, a match past its end leaves Val2 empty.
                                if (mVal == units.Model && ClArrCount < ClArr.Count())
                                {
                                    Val2 = ClArr[ClArrCount];
                                    break;
                                }
                                ClArrCount++;
                            }
                        }
                        else
                        {
                            // A single model uses the whole capacity-switch string.
                            Val2 = m.m_strCapaSwitch;
                        }

                        // Fills CellValueMax and CellValueMin by ref, using the unit series' own
                        // metric flag rather than the report's IsMetric. If several units match,
                        // each call can overwrite the previous result.
                        parametersLogic.GetAHUAdjustablCapacity(Val2, ref CellValueMax, ref CellValueMin, Val.m_IDUInfo.m_IDUSeriesType.m_IsMetric);
                    }


                }
            }
            // Row StartRow gets the maximum value and the row below it gets the minimum, matching
            // the two sub-labels written above.
            SetCellValue(sheet, StartRow, startCol, CellValueMax, cellStyle);//获取值
            SetCellValue(sheet, StartRow + 1, startCol, CellValueMin, cellStyle);
            // Two rows were written, so StartRow moves by two.
            StartRow = StartRow + 2;

            #endregion

            #endregion
        }

        /// <summary>
        /// Writes the liquid and gas pipe sizes for the AHU unit matched by GUID. Metric mode
        /// writes two rows in decimal form; imperial mode writes four rows, fraction form first and
        /// then decimal form.
        /// </summary>
        private static void ExportIDU_PT19(ReportParametersLogic parametersLogic, ModelUnits units, HSSFWorkbook wk, ISheet sheet, ICellStyle cellStyle, ICellStyle cellStyleGrey25P, bool IsMetric, ref int StartRow, ref int startCol)
        {
            #region Item 20:PipeLine

            // The metric label block spans two rows and the imperial block spans four, matching
            // the value rows written below.
            if (IsMetric)
            {
                #region Title Name Merged
                if (startCol == 5)//in "IDU_PT13-6" report ,P13list start Col is 5
                {
                    MergedRowAndCol(wk, sheet, StartRow, StartRow + 1, 1, 2);
                    SetCellValue(sheet, StartRow, 1, LanguageHelper.GetControlLanguage("S10172"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow, 3, LanguageHelper.GetControlLanguage("S10138"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 1, 3, LanguageHelper.GetControlLanguage("S10139"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow, 4, LanguageHelper.GetControlLanguage("S10158"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 1, 4, LanguageHelper.GetControlLanguage("S10158"), cellStyleGrey25P);
                }
                #endregion
            }
            else
            {
                #region Title Name Merged
                if (startCol == 5)
                {
                    // Column 1 labels are merged over all four rows; rows 2 and 3 repeat the
                    // liquid/gas labels for the decimal values, and column 4 switches unit keys
                    // between the two pairs.
                    MergedRowAndCol(wk, sheet, StartRow, StartRow + 3, 1, 2);
                    SetCellValue(sheet, StartRow, 1, LanguageHelper.GetControlLanguage("S10172"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow, 3, LanguageHelper.GetControlLanguage("S10138"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 1, 3, LanguageHelper.GetControlLanguage("S10139"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 2, 3, LanguageHelper.GetControlLanguage("S10138"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 3, 3, LanguageHelper.GetControlLanguage("S10139"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow, 4, LanguageHelper.GetControlLanguage("S10165"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 1, 4, LanguageHelper.GetControlLanguage("S10165"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 2, 4, LanguageHelper.GetControlLanguage("S10158"), cellStyleGrey25P);
                    SetCellValue(sheet, StartRow + 3, 4, LanguageHelper.GetControlLanguage("S10158"), cellStyleGrey25P);
                }
                #endregion
            }

            #region Value Parameters


            // Starts from a new PipeInfo, so if no unit matches, the sizes written are whatever a
            // default PipeInfo holds.
            PipeInfo pipeInfo = new PipeInfo();
            var rootList = ProjectHelper.GetCurrProject().m_ProjectSystem;//Connect the multiple outdoors
            foreach (var rootVal in rootList)
            {
                foreach (var Val in rootVal.m_SysIDU)//Connect the multiple outdoors
                {
                    // Unlike PT18, no AHUKIT type check is made here: any indoor unit with the
                    // matching GUID is used.
                    if (Val.m_GuidSelf == units.Guid_sys)
                    {
                        // Pipe sizes are looked up from the unit's capacity, its series metric
                        // flag and its refrigerant type. If several units match, the last one
                        // found wins.
                        pipeInfo = parametersLogic.GetAHUPipeVaule(Val.m_IDUInfo.m_douUnitCapa, Val.m_IDUInfo.m_IDUSeriesType.m_IsMetric, Val.m_IDUInfo.m_IDUSeriesType.m_RefrigerantType);
                    }
                }
            }

            // Wrapping the raw sizes in PipeDimension lets the same value be formatted either as a
            // decimal or as a fraction by GetValue.
            PipeDimension pdLiquid = new PipeDimension { Value = pipeInfo.m_Liquid };
            PipeDimension pdGasLowEsp = new PipeDimension { Value = pipeInfo.m_Gas_LowEsp };

            // Metric mode writes liquid, then gas, both in decimal form.
            if (IsMetric)
            {
                SetCellValue(sheet, StartRow, startCol, pdLiquid.GetValue(PipeDimensionUnit.Decimal), cellStyle);
                SetCellValue(sheet, StartRow + 1, startCol, pdGasLowEsp.GetValue(PipeDimensionUnit.Decimal), cellStyle);
                StartRow = StartRow + 2;
            }
            else
            {
                // The imperial rows show fraction form first, matching the first pair of labels.
                SetCellValue(sheet, StartRow, startCol, pdLiquid.GetValue(PipeDimensionUnit.Fraction), cellStyle);
                SetCellValue(sheet, StartRow + 1, startCol, pdGasLowEsp.GetValue(PipeDimensionUnit.Fraction), cellStyle);
                // The same liquid and gas sizes follow in decimal form, matching the repeated
                // labels at rows 2 and 3.
                SetCellValue(sheet, StartRow + 2, startCol, pdLiquid.GetValue(PipeDimensionUnit.Decimal), cellStyle);
                SetCellValue(sheet, StartRow + 3, startCol, pdGasLowEsp.GetValue(PipeDimensionUnit.Decimal), cellStyle);
                // Four rows were written, so StartRow moves by four.
                StartRow = StartRow + 4;
            }




            #endregion
            #endregion
        }
        #endregion
        #endregion
    }
}
