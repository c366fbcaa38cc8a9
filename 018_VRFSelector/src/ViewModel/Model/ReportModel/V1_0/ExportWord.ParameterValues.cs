/*
 * Fills one column of a Word table, built with Xceed.Words.NET, with an indoor unit's parameters,
 * one group of cells per method. Values come from metric and imperial DataRow arrays through
 * ReportParametersLogic.GetDataRowValue. Each method writes from (StartRow, startCol) downward and
 * then moves StartRow past the rows it filled, so the next method can go straight below; startCol
 * is passed by ref but never changed here. In imperial mode several methods write the imperial
 * value first and the metric value under it, so how many rows a method fills can depend on
 * IsMetric, and the caller's row layout must match. ExportIDU_PT18 instead searches the current
 * project for an AHU kit to get its adjustable capacity range.
 */
using Microsoft.Win32;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using static VRFSelector.Common.PageConst;
using VRFSelector.ViewModel.Logic;
using VRFCommon;
using VRFCommon.Units;
using VRFCommon.Units.Enum;
using Xceed.Words.NET;
using VRFModel.OutdoorUnit;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    /// <summary>
    /// 导出word类
    /// </summary>
    public partial class ExportWord
    {
        /// <summary>
        /// ExportIDU_PT0
        /// </summary>
        private static void ExportIDU_PT0(Xceed.Words.NET.Table table, ReportParametersLogic parametersLogic, DataRow[] Metric, ref int StartRow, ref int startCol)
        {
            // UnitModelCustomer is read from the metric rows only, so this block fills exactly one
            // row whichever unit system is selected.
            SetCellStyle(table, StartRow, startCol, parametersLogic.GetDataRowValue(Metric, "UnitModelCustomer"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
            StartRow++;
        }

        /// <summary>
        /// ExportIDU_PT1
        /// </summary>
        private static void ExportIDU_PT1(Xceed.Words.NET.Table table, ReportParametersLogic parametersLogic, DataRow[] Metric, DataRow[] Imperial, bool IsMetric, ref int StartRow, ref int startCol)
        {
            // Both branches write cooling then heating capacity on two rows; only the source array
            // changes, so this method always fills two rows.
            if (IsMetric)
            {
                SetCellStyle(table, StartRow, startCol, parametersLogic.GetDataRowValue(Metric, "CoolCap"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table, StartRow + 1, startCol, parametersLogic.GetDataRowValue(Metric, "HeatCap"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
            }
            else
            {
                SetCellStyle(table, StartRow, startCol, parametersLogic.GetDataRowValue(Imperial, "CoolCap"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table, StartRow + 1, startCol, parametersLogic.GetDataRowValue(Imperial, "HeatCap"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
            }
            // Moves StartRow past both capacity rows; for example, starting at row 5, cooling goes
            // in row 5, heating in row 6, and the next method starts at row 7.
            StartRow = StartRow + 2;
        }

        /// <summary>
        /// ExportIDU_PT2
        /// </summary>
        private static void ExportIDU_PT2(Xceed.Words.NET.Table table, ReportParametersLogic parametersLogic, DataRow[] Metric, ref int StartRow, ref int startCol)
        {
            // Volt, Phases and Freq come from the metric rows in both modes, and the "V" and "Hz"
            // suffixes are added whatever the stored text is.
            string volt = parametersLogic.GetDataRowValue(Metric, "Volt") + "V";
            string phase = parametersLogic.GetDataRowValue(Metric, "Phases");
            string freq = parametersLogic.GetDataRowValue(Metric, "Freq") + "Hz";
            // The three parts share one cell, separated by spaces; with Volt 220, Phases 1 and
            // Freq 50 the cell reads "220V 1 50Hz".
            SetCellStyle(table, StartRow, startCol, volt + " " + phase + " " + freq, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
            StartRow++;
        }

        /// <summary>
        /// ExportIDU_PT3
        /// </summary>
        private static void ExportIDU_PT3(Xceed.Words.NET.Table table, ReportParametersLogic parametersLogic, DataRow[] Metric, DataRow[] Imperial, bool IsMetric, ref int StartRow, ref int startCol)
        {
            // These Energy objects turn the stored power input figures into watts before they are
            // written to the table.
            Energy PI_C = new Energy();
            Energy PI_H = new Energy();
            double value = 0.0;
            if (IsMetric)
            {
                parametersLogic.GetDataRowValue(Metric, "PI_C").ToDoubleForDB(out value);
                // The stored figure is tagged as kW and read back in W, so a stored 0.045 is
                // written as 45.
                PI_C.SetValue(value, EnergyUnit.kW);
                parametersLogic.GetDataRowValue(Metric, "PI_H").ToDoubleForDB(out value);
                PI_H.SetValue(value, EnergyUnit.kW);
                // NaNToText is given "-" as its fallback text for this cell; cooling goes in the
                // first row and heating in the one below.
                SetCellStyle(table, StartRow, startCol, NaNToText(PI_C.GetValue(EnergyUnit.W).ToString(), "-"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table, StartRow + 1, startCol, NaNToText(PI_H.GetValue(EnergyUnit.W).ToString(), "-"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
            }
            else
            {
                // The imperial branch reads the imperial rows but uses the same kW-to-W conversion
                // and the same two-row layout as the metric branch.
                parametersLogic.GetDataRowValue(Imperial, "PI_C").ToDoubleForDB(out value);
                PI_C.SetValue(value, EnergyUnit.kW);
                parametersLogic.GetDataRowValue(Imperial, "PI_H").ToDoubleForDB(out value);
                PI_H.SetValue(value, EnergyUnit.kW);
                SetCellStyle(table, StartRow, startCol, NaNToText(PI_C.GetValue(EnergyUnit.W).ToString(), "-"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table, StartRow + 1, startCol, NaNToText(PI_H.GetValue(EnergyUnit.W).ToString(), "-"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
            }
            // Power input fills two rows in both modes.
            StartRow = StartRow + 2;
        }

        /// <summary>
        /// ExportIDU_PT4
        /// </summary>
        private static void ExportIDU_PT4(Xceed.Words.NET.Table table, ReportParametersLogic parametersLogic, DataRow[] Metric, DataRow[] Imperial, bool IsMetric, ref int StartRow, ref int startCol)
        {
            // Airflow is shown as high/medium/low values joined with slashes.
            if (IsMetric)
            {
                //风量
                string windSpeed = parametersLogic.GetDataRowValue(Metric, "WindVol_H") + "/" + parametersLogic.GetDataRowValue(Metric, "WindVol_M") + "/" + parametersLogic.GetDataRowValue(Metric, "WindVol_L");
                // In metric mode the airflow fills a single row, for example "900/780/650".
                SetCellStyle(table, StartRow, startCol, windSpeed, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                StartRow++;
            }
            else
            {
                //风量
                string windSpeed1 = parametersLogic.GetDataRowValue(Metric, "WindVol_H") + "/" + parametersLogic.GetDataRowValue(Metric, "WindVol_M") + "/" + parametersLogic.GetDataRowValue(Metric, "WindVol_L");
                string windSpeed2 = parametersLogic.GetDataRowValue(Imperial, "WindVol_H") + "/" + parametersLogic.GetDataRowValue(Imperial, "WindVol_M") + "/" + parametersLogic.GetDataRowValue(Imperial, "WindVol_L");
                // The imperial airflow goes in the first row and the metric airflow below it; PT10
                // to PT15 also put imperial rows before metric ones.
                SetCellStyle(table, StartRow, startCol, windSpeed2, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table, StartRow + 1, startCol, windSpeed1, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                // Airflow fills two rows in imperial mode but one in metric mode, so every row
                // written after this depends on IsMetric.
                StartRow = StartRow + 2;
            }
        }

        /// <summary>
        /// ExportIDU_PT5
        /// </summary>
        private static void ExportIDU_PT5(Xceed.Words.NET.Table table, ReportParametersLogic parametersLogic, DataRow[] Metric, bool IsMetric, ref int StartRow, ref int startCol)
        {
            // Static pressure is read from the metric rows in both modes; this method takes no
            // imperial rows.
            string staticPressure = parametersLogic.GetDataRowValue(Metric, "StaticPressure");
            if (IsMetric)
            {
                //外置余压(静压)
                SetCellStyle(table, StartRow, startCol, staticPressure, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                StartRow++;
            }
            else
            {
                //外置余压(静压)
                string strStaticPressure = string.Empty;
                // In imperial mode StaticPressureSplite builds the first row's text from the
                // metric value through its ref argument, and the raw metric text goes in the row
                // below.
                StaticPressureSplite(ref strStaticPressure, staticPressure);
                SetCellStyle(table, StartRow, startCol, strStaticPressure, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table, StartRow + 1, startCol, staticPressure, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                // Static pressure fills two rows in imperial mode and one in metric mode.
                StartRow = StartRow + 2;
            }
        }

        /// <summary>
        /// ExportIDU_PT6
        /// </summary>
        private static void ExportIDU_PT6(Xceed.Words.NET.Table table, ReportParametersLogic parametersLogic, DataRow[] Metric, ref int StartRow, ref int startCol)
        {
            //噪声
            string noise = parametersLogic.GetDataRowValue(Metric, "Noise_H") + "/" + parametersLogic.GetDataRowValue(Metric, "Noise_M") + "/" + parametersLogic.GetDataRowValue(Metric, "Noise_L");
            // Noise is read from the metric rows only and joined as high/medium/low, so it fills
            // one row in both modes.
            SetCellStyle(table, StartRow, startCol, noise, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
            StartRow++;
        }

        /// <summary>
        /// ExportIDU_PT7
        /// </summary>
        private static void ExportIDU_PT7(Xceed.Words.NET.Table table, ReportParametersLogic parametersLogic, DataRow[] Metric, ref int StartRow, ref int startCol)
        {
            //MCA
            SetCellStyle(table, StartRow, startCol, parametersLogic.GetDataRowValue(Metric, "MCA"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
            // MCA fills a single row, always taken from the metric rows.
            StartRow++;
        }

        /// <summary>
        /// ExportIDU_PT8
        /// </summary>
        private static void ExportIDU_PT8(Xceed.Words.NET.Table table, ReportParametersLogic parametersLogic, DataRow[] Metric, ref int StartRow, ref int startCol)
        {
            //熔断器 MOP 
            SetCellStyle(table, StartRow, startCol, parametersLogic.GetDataRowValue(Metric, "MOP"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
            // MOP fills a single row, always taken from the metric rows.
            StartRow++;
        }

        /// <summary>
        /// ExportIDU_PT9
        /// </summary>
        private static void ExportIDU_PT9(Xceed.Words.NET.Table table, ReportParametersLogic parametersLogic, DataRow[] Metric, ref int StartRow, ref int startCol)
        {
            //空开
            SetCellStyle(table, StartRow, startCol, parametersLogic.GetDataRowValue(Metric, "Breaker"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
            // The breaker value fills a single row from the metric rows, as in PT7 and PT8.
            StartRow++;
        }

        /// <summary>
        /// ExportIDU_PT10
        /// </summary>
        private static void ExportIDU_PT10(Xceed.Words.NET.Table table, ReportParametersLogic parametersLogic, DataRow[] Metric, DataRow[] Imperial, bool IsMetric, ref int StartRow, ref int startCol)
        {
            // Liquid pipe diameter, gas pipe diameter and connection method are written in that
            // order down the column.
            if (IsMetric)
            {
                //管径尺寸
                SetCellStyle(table, StartRow, startCol, parametersLogic.GetDataRowValue(Metric, "LiPipeDia"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table, StartRow + 1, startCol, parametersLogic.GetDataRowValue(Metric, "GasPipeDia"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);

                //配管连接方式
                SetCellStyle(table, StartRow + 2, startCol, parametersLogic.GetDataRowValue(Metric, "ConMethod"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);

                // In metric mode this group fills three rows.
                StartRow = StartRow + 3;
            }
            else
            {
                //管径尺寸
                SetCellStyle(table, StartRow, startCol, parametersLogic.GetDataRowValue(Imperial, "LiPipeDia"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table, StartRow + 1, startCol, parametersLogic.GetDataRowValue(Imperial, "GasPipeDia"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);

                // The metric diameters are repeated under the imperial pair so both units appear;
                // the connection method is written only once, from the metric rows, on the last
                // row.
                SetCellStyle(table, StartRow + 2, startCol, parametersLogic.GetDataRowValue(Metric, "LiPipeDia"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table, StartRow + 3, startCol, parametersLogic.GetDataRowValue(Metric, "GasPipeDia"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                //配管连接方式
                SetCellStyle(table, StartRow + 4, startCol, parametersLogic.GetDataRowValue(Metric, "ConMethod"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                // Imperial mode fills five rows: starting at row 20, imperial liquid goes in 20,
                // imperial gas in 21, metric liquid in 22, metric gas in 23, method in 24, and the
                // next method starts at 25.
                StartRow = StartRow + 5;
            }
        }

        /// <summary>
        /// ExportIDU_PT11
        /// </summary>
        private static void ExportIDU_PT11(Xceed.Words.NET.Table table, ReportParametersLogic parametersLogic, DataRow[] Metric, DataRow[] Imperial, bool IsMetric, ref int StartRow, ref int startCol)
        {
            // The metric drain pipe values are read before the branch because both modes print
            // them, each passed through NaNToText with "-" as the fallback.
            string iDrainpipeDia_M = NaNToText(parametersLogic.GetDataRowValue(Metric, "DrainpipeDia"), "-");
            string iDrainpipeThic_M = NaNToText(parametersLogic.GetDataRowValue(Metric, "DrainpipeThic"), "-");
            if (IsMetric)
            {
                //管口尺寸
                SetCellStyle(table, StartRow, startCol, iDrainpipeDia_M, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table, StartRow + 1, startCol, iDrainpipeThic_M, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);

                // In metric mode the drain pipe group fills two rows, diameter then thickness.
                StartRow = StartRow + 2;
            }
            else
            {
                //管口尺寸
                string iDrainpipeDia_I = NaNToText(parametersLogic.GetDataRowValue(Imperial, "DrainpipeDia"), "-");
                // The imperial drain pipe values get the same "-" fallback as the metric ones.
                string iDrainpipeThic_I = NaNToText(parametersLogic.GetDataRowValue(Imperial, "DrainpipeThic"), "-");
                SetCellStyle(table, StartRow, startCol, iDrainpipeDia_I, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table, StartRow + 1, startCol, iDrainpipeThic_I, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);

                SetCellStyle(table, StartRow + 2, startCol, iDrainpipeDia_M, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                SetCellStyle(table, StartRow + 3, startCol, iDrainpipeThic_M, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                // Imperial mode fills four rows: imperial diameter and thickness, then metric
                // diameter and thickness.
                StartRow = StartRow + 4;
            }
        }

        /// <summary>
        /// ExportIDU_PT12
        /// </summary>
        private static void ExportIDU_PT12(Xceed.Words.NET.Table table, ReportParametersLogic parametersLogic, DataRow[] Metric, DataRow[] Imperial, bool IsMetric, ref int StartRow, ref int startCol)
        {
            // Unit dimensions are joined as Width/Length/Height and package dimensions as
            // PacDim_W/PacDim_D/PacDim_H, one string per cell.
            if (IsMetric)
            {
                //机器外形尺寸(长/宽/高)
                SetCellStyle(table, StartRow, startCol, parametersLogic.GetDataRowValue(Metric, "Width") + "/" + parametersLogic.GetDataRowValue(Metric, "Length") + "/" + parametersLogic.GetDataRowValue(Metric, "Height"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                //机器包装尺寸(长/宽/高)
                SetCellStyle(table, StartRow + 1, startCol, parametersLogic.GetDataRowValue(Metric, "PacDim_W") + "/" + parametersLogic.GetDataRowValue(Metric, "PacDim_D") + "/" + parametersLogic.GetDataRowValue(Metric, "PacDim_H")
                    , _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                // In metric mode the dimension group fills two rows.
                StartRow = StartRow + 2;
            }
            else
            {
                //机器外形尺寸(长/宽/高)
                SetCellStyle(table, StartRow, startCol, parametersLogic.GetDataRowValue(Imperial, "Width") + "/" + parametersLogic.GetDataRowValue(Imperial, "Length") + "/" + parametersLogic.GetDataRowValue(Imperial, "Height"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                //机器包装尺寸(长/宽/高)
                SetCellStyle(table, StartRow + 1, startCol, parametersLogic.GetDataRowValue(Imperial, "PacDim_W") + "/" + parametersLogic.GetDataRowValue(Imperial, "PacDim_D") + "/" + parametersLogic.GetDataRowValue(Imperial, "PacDim_H")
                    , _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);

                // The metric unit and package dimensions follow the imperial pair in rows
                // StartRow+2 and StartRow+3.
                SetCellStyle(table, StartRow + 2, startCol, parametersLogic.GetDataRowValue(Metric, "Width") + "/" + parametersLogic.GetDataRowValue(Metric, "Length") + "/" + parametersLogic.GetDataRowValue(Metric, "Height"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                //机器包装尺寸(长/宽/高)
                SetCellStyle(table, StartRow + 3, startCol, parametersLogic.GetDataRowValue(Metric, "PacDim_W") + "/" + parametersLogic.GetDataRowValue(Metric, "PacDim_D") + "/" + parametersLogic.GetDataRowValue(Metric, "PacDim_H")
                    , _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                // Imperial mode fills four rows for this group.
                StartRow = StartRow + 4;
            }
        }

        /// <summary>
        /// ExportIDU_PT13
        /// </summary>
        private static void ExportIDU_PT13(Xceed.Words.NET.Table table, ReportParametersLogic parametersLogic, DataRow[] Metric, DataRow[] Imperial, bool IsMetric, ref int StartRow, ref int startCol)
        {
            // The body group writes dimensions, package dimensions (DimPackBody columns) and
            // net/gross weight; unlike PT12 it also includes weight.
            if (IsMetric)
            {
                //主体
                //机身尺寸(长/宽/高)
                SetCellStyle(table, StartRow, startCol, parametersLogic.GetDataRowValue(Metric, "Width") + "/" + parametersLogic.GetDataRowValue(Metric, "Length") + "/" + parametersLogic.GetDataRowValue(Metric, "Height"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                //包装尺寸(长/宽/高)
                SetCellStyle(table, StartRow + 1, startCol, parametersLogic.GetDataRowValue(Metric, "DimPackBody_W") + "/" + parametersLogic.GetDataRowValue(Metric, "DimPackBody_L") + "/" + parametersLogic.GetDataRowValue(Metric, "DimPackBody_H")
                    , _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                //重量(净重,毛重)
                SetCellStyle(table, StartRow + 2, startCol, parametersLogic.GetDataRowValue(Metric, "NetWeight") + "/" + parametersLogic.GetDataRowValue(Metric, "Weight"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                // In metric mode the body group fills three rows.
                StartRow = StartRow + 3;
            }
            else
            {
                //主体
                //机身尺寸(长/宽/高)
                SetCellStyle(table, StartRow, startCol, parametersLogic.GetDataRowValue(Imperial, "Width") + "/" + parametersLogic.GetDataRowValue(Imperial, "Length") + "/" + parametersLogic.GetDataRowValue(Imperial, "Height"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                //包装尺寸(长/宽/高)
                SetCellStyle(table, StartRow + 1, startCol, parametersLogic.GetDataRowValue(Imperial, "DimPackBody_W") + "/" + parametersLogic.GetDataRowValue(Imperial, "DimPackBody_L") + "/" + parametersLogic.GetDataRowValue(Imperial, "DimPackBody_H")
                    , _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);


                //主体
                //机身尺寸(长/宽/高)
                SetCellStyle(table, StartRow + 2, startCol, parametersLogic.GetDataRowValue(Metric, "Width") + "/" + parametersLogic.GetDataRowValue(Metric, "Length") + "/" + parametersLogic.GetDataRowValue(Metric, "Height"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                //包装尺寸(长/宽/高)
                SetCellStyle(table, StartRow + 3, startCol, parametersLogic.GetDataRowValue(Metric, "DimPackBody_W") + "/" + parametersLogic.GetDataRowValue(Metric, "DimPackBody_L") + "/" + parametersLogic.GetDataRowValue(Metric, "DimPackBody_H")
                    , _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                //重量(净重,毛重)
                SetCellStyle(table, StartRow + 4, startCol, parametersLogic.GetDataRowValue(Metric, "NetWeight") + "/" + parametersLogic.GetDataRowValue(Metric, "Weight"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                // Imperial mode fills five rows, not six, because the weight row is written once,
                // from the metric rows only.
                StartRow = StartRow + 5;
            }
        }

        /// <summary>
        /// ExportIDU_PT14
        /// </summary>
        private static void ExportIDU_PT14(Xceed.Words.NET.Table table, ReportParametersLogic parametersLogic, DataRow[] Metric, DataRow[] Imperial, bool IsMetric, ref int StartRow, ref int startCol)
        {
            // The first panel row is written as an empty string, so it takes up a row in both
            // modes.
            if (IsMetric)
            {
                //面板
                SetCellStyle(table, StartRow, startCol, "", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                //面板尺寸(长/宽/高)
                SetCellStyle(table, StartRow + 1, startCol, parametersLogic.GetDataRowValue(Metric, "Panel_W") + "/" + parametersLogic.GetDataRowValue(Metric, "Panel_L") + "/" + parametersLogic.GetDataRowValue(Metric, "Panel_H")
                    , _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                //包装尺寸(长/宽/高)
                SetCellStyle(table, StartRow + 2, startCol, parametersLogic.GetDataRowValue(Metric, "DimPackPanel_W") + "/" + parametersLogic.GetDataRowValue(Metric, "DimPackPanel_L") + "/" + parametersLogic.GetDataRowValue(Metric, "DimPackPanel_H")
                    , _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                //重量(净重,毛重)
                SetCellStyle(table, StartRow + 3, startCol, parametersLogic.GetDataRowValue(Metric, "Panel_NetWeight") + "/" + parametersLogic.GetDataRowValue(Metric, "Panel_Weight"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                // In metric mode the panel group fills four rows: the empty row, panel size,
                // package size and weight.
                StartRow = StartRow + 4;
            }
            else
            {
                //面板
                SetCellStyle(table, StartRow, startCol, "", _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                //面板尺寸(长/宽/高)
                SetCellStyle(table, StartRow + 1, startCol, parametersLogic.GetDataRowValue(Imperial, "Panel_W") + "/" + parametersLogic.GetDataRowValue(Imperial, "Panel_L") + "/" + parametersLogic.GetDataRowValue(Imperial, "Panel_H")
                    , _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                //包装尺寸(长/宽/高)
                SetCellStyle(table, StartRow + 2, startCol, parametersLogic.GetDataRowValue(Imperial, "DimPackPanel_W") + "/" + parametersLogic.GetDataRowValue(Imperial, "DimPackPanel_L") + "/" + parametersLogic.GetDataRowValue(Imperial, "DimPackPanel_H")
                    , _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);



                //面板尺寸(长/宽/高)
                SetCellStyle(table, StartRow + 3, startCol, parametersLogic.GetDataRowValue(Metric, "Panel_W") + "/" + parametersLogic.GetDataRowValue(Metric, "Panel_L") + "/" + parametersLogic.GetDataRowValue(Metric, "Panel_H")
                    , _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                //包装尺寸(长/宽/高)
                SetCellStyle(table, StartRow + 4, startCol, parametersLogic.GetDataRowValue(Metric, "DimPackPanel_W") + "/" + parametersLogic.GetDataRowValue(Metric, "DimPackPanel_L") + "/" + parametersLogic.GetDataRowValue(Metric, "DimPackPanel_H")
                    , _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                //重量(净重,毛重)
                SetCellStyle(table, StartRow + 5, startCol, parametersLogic.GetDataRowValue(Metric, "Panel_NetWeight") + "/" + parametersLogic.GetDataRowValue(Metric, "Panel_Weight"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                // Imperial mode fills six rows: the empty row appears once, imperial and metric
                // sizes take two rows each, and panel weight is written once, from the metric
                // rows.
                StartRow = StartRow + 6;
            }
        }

        /// <summary>
        /// ExportIDU_PT15
        /// </summary>
        private static void ExportIDU_PT15(Xceed.Words.NET.Table table, ReportParametersLogic parametersLogic, DataRow[] Metric, DataRow[] Imperial, bool IsMetric, ref int StartRow, ref int startCol)
        {
            // Net and gross weight share one cell, separated by a slash.
            if (IsMetric)
            {
                //重量(净重,毛重)
                SetCellStyle(table, StartRow, startCol, parametersLogic.GetDataRowValue(Metric, "NetWeight") + "/" + parametersLogic.GetDataRowValue(Metric, "Weight"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                // In metric mode the weight fills one row.
                StartRow = StartRow + 1;
            }
            else
            {
                //主体
                //重量(净重,毛重)
                SetCellStyle(table, StartRow, startCol, parametersLogic.GetDataRowValue(Imperial, "NetWeight") + "/" + parametersLogic.GetDataRowValue(Imperial, "Weight"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);

                //重量(净重,毛重)
                SetCellStyle(table, StartRow + 1, startCol, parametersLogic.GetDataRowValue(Metric, "NetWeight") + "/" + parametersLogic.GetDataRowValue(Metric, "Weight"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
                // Imperial mode fills two rows, the imperial weight above the metric weight.
                StartRow = StartRow + 2;
            }
        }

        /// <summary>
        /// ExportIDU_PT16
        /// </summary>
        private static void ExportIDU_PT16(Xceed.Words.NET.Table table, ReportParametersLogic parametersLogic, DataRow[] Metric, ref int StartRow, ref int startCol)
        {
            //冷媒种类
            SetCellStyle(table, StartRow, startCol, parametersLogic.GetDataRowValue(Metric, "Refrigerant"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
            // Refrigerant is read from the metric rows only and fills one row in both modes.
            StartRow++;
        }

        /// <summary>
        /// ExportIDU_PT17
        /// </summary>
        private static void ExportIDU_PT17(Xceed.Words.NET.Table table, ReportParametersLogic parametersLogic, DataRow[] Metric, bool IsMetric, ref int StartRow, ref int startCol)
        {
            //20'GP/40'GP
            SetCellStyle(table, StartRow, startCol, parametersLogic.GetDataRowValue(Metric, "Loading_40"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
            //40'HQ
            SetCellStyle(table, StartRow + 1, startCol, parametersLogic.GetDataRowValue(Metric, "Loading_40H"), _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
            // Loading_40 and Loading_40H are both read from the metric rows, so this group fills
            // two rows in both modes.
            StartRow = StartRow + 2;
        }

        /// <summary>
        /// ExportIDU_PT18
        /// </summary>
        private static void ExportIDU_PT18(Xceed.Words.NET.Table table, ReportParametersLogic parametersLogic, ModelUnits units, bool IsMetric, ref int StartRow, ref int startCol)
        {
            // Unlike the other methods, this one does not read DataRow arrays; it scans every
            // system of the current project for the indoor unit that matches units.
            ObservableCollection<VRFProject.OutdoorUnit.ProjectSystem> ListSys = ProjectHelper.GetCurrProject().m_ProjectSystem;
            string strEXTCAP_Min = string.Empty;
            string strEXTCAP_Max = string.Empty;
            // ahukit is set by the as cast inside the if condition, so only an indoor unit whose
            // info is an AHUKIT reaches the capacity lookup.
            VRFModel.IndoorUnit.AHUKIT ahukit = null;
            foreach (VRFProject.OutdoorUnit.ProjectSystem proSys in ListSys)
            {
                foreach (VRFProject.IndoorUnit.SystemIDU sysIDU in proSys.m_SysIDU)
                {
                    // An entry matches when its m_GuidSelf equals units.Guid_sys and its info is
                    // an AHUKIT.
                    if (sysIDU.m_GuidSelf == units.Guid_sys && (ahukit = sysIDU.m_IDUInfo as VRFModel.IndoorUnit.AHUKIT) != null)
                    {
                        string caSwitch = string.Empty;
                        // For a combined model such as "X+Y", the model and the capacity switch
                        // string are split on '+' and the switch at the same position as
                        // units.Model is used.
                        if (sysIDU.m_IDUInfo.m_strModel.Contains("+"))
                        {
                            string[] iduCombineModel = sysIDU.m_IDUInfo.m_strModel.Split('+');
                            string[] iduCapSwitchs = ahukit.m_strCapaSwitch.Split('+');
                            int iduCombineModelIndex = 0;
                            foreach (string cm in iduCombineModel)
                            {
                                // For example, with model "X+Y", switches "2+5" and units.Model
                                // "Y", the index reaches 1 and caSwitch becomes "5"; the bound
                                // check avoids indexing past a shorter switch list, and with no
                                // match caSwitch stays empty.
                                if (cm == units.Model && iduCombineModelIndex < iduCapSwitchs.Count())
                                {
                                    caSwitch = iduCapSwitchs[iduCombineModelIndex];
                                    break;
                                }
                                iduCombineModelIndex++;
                            }
                        }
                        else
                        {
                            // A single model uses the whole capacity switch string unchanged.
                            caSwitch = ahukit.m_strCapaSwitch;
                        }
                        // The min and max strings come back through ref arguments, using the unit
                        // series' own m_IsMetric rather than this method's IsMetric; the loops do
                        // not stop after a match, so each matching unit makes this call again.
                        parametersLogic.GetAHUAdjustablCapacity(caSwitch, ref strEXTCAP_Min, ref strEXTCAP_Max, sysIDU.m_IDUInfo.m_IDUSeriesType.m_IsMetric);
                    }
                }
            }

            //可调容量
            SetCellStyle(table, StartRow, startCol, strEXTCAP_Min, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
            // If no AHU kit matched, both cells are written with the empty strings set at the
            // start, so the rows are still filled.
            SetCellStyle(table, StartRow + 1, startCol, strEXTCAP_Max, _strFontFamily, 9, Alignment.center, VerticalAlignment.Center, false, _colorFont);
            // The adjustable capacity fills two rows, minimum then maximum, in both modes.
            StartRow = StartRow + 2;
        }
    }
}
