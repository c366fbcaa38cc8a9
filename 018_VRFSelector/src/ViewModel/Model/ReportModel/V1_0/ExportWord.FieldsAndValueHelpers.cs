/*
 * Writes equipment detail values into one column of a Word table built with Xceed DocX. Each
 * export helper starts at a row passed by reference and moves it past the rows it wrote, so
 * callers can chain helpers down the same column. Pipe sizes come from the current project's
 * indoor unit whose id matches the given units. Box sizes come from data-row text cut at
 * control-box and EXV-box markers. Static-pressure text in pascals, which may hold "/" lists and
 * ranges, is turned piece by piece into inches of water. The file also holds shared static styling
 * values and plain row classes for the indoor unit design and electrical detail tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using Xceed.Words.NET;
using System.Collections.ObjectModel;
using VRFSelector.ViewModel.Logic;
using VRFSelector.Common;
using System.Collections.Generic;
using System.Data;
using VRFModel.Piping;
using VRFModel.Piping.PipeDevice;
using TalsaNor;
using VRFCommon;
using VRFCommon.Units;
using VRFCommon.Units.Enum;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    public partial class ExportWord
    {
        /// <summary>
        /// Fetched once, when the type is first used, and shared by every export call.
        /// </summary>
        static VRFCommon.OEMConfigManager.ConfigInfo configInfo = VRFCommon.OEMConfigManager.ConfigInfo.GetInstance();
        /// <summary>
        /// Light grey (RGB 217,217,217). The next colour is white.
        /// </summary>
        static System.Drawing.Color _colorTable = Color.FromArgb(217, 217, 217);
        static System.Drawing.Color _colorFont = Color.FromArgb(255, 255, 255);
        static System.Drawing.Color _colorTitle = Color.Blue;
        static System.Drawing.Color _colorTitleTwo = Color.FromArgb(0, 0, 0);
        static System.Drawing.Color _colorSmallTitle = Color.FromArgb(40, 40, 40);
        /// <summary>
        /// Single-line black border of size one. The border below is the same with size two.
        /// </summary>
        static Border _commonBorder = new Border(BorderStyle.Tcbs_single, BorderSize.one, 0, System.Drawing.Color.Black);

        static Border _commonBorder2 = new Border(BorderStyle.Tcbs_single, BorderSize.two, 0, System.Drawing.Color.Black);

        /// <summary>
        /// Static, so one instance is shared by all exports in the process.
        /// </summary>
        static ChapterSetting chapterSeting = new ChapterSetting();
        #region 表格（非VRF项目设备详情）

        /// <summary>
        /// Writes the liquid and gas pipe sizes of one indoor unit into the column at startCol and
        /// moves StartRow past them. startCol is passed by reference but is not changed.
        /// </summary>
        static private void ExportIDU_PT19(Table table, ReportParametersLogic parametersLogic, ModelUnits units, bool IsMetric, ref int StartRow, ref int startCol)
        {
            PipeInfo pipeInfo = new PipeInfo();
            ObservableCollection<VRFProject.OutdoorUnit.ProjectSystem> project = PageConst.ProjectHelper.GetCurrProject().m_ProjectSystem;
            // Every system and every indoor unit is scanned. If several units match the guid, the
            // pipe info of the last one is kept. If none match, the default PipeInfo is used.
            foreach (VRFProject.OutdoorUnit.ProjectSystem item in project)
            {
                    foreach (VRFProject.IndoorUnit.SystemIDU SysIDU in item.m_SysIDU)
                    {
                        if (SysIDU.m_GuidSelf == units.Guid_sys)
                        {

                            pipeInfo = parametersLogic.GetAHUPipeVaule(SysIDU.m_IDUInfo.m_douUnitCapa,
                                        SysIDU.m_IDUInfo.m_IDUSeriesType.m_IsMetric,
                                        SysIDU.m_IDUInfo.m_IDUSeriesType.m_RefrigerantType);
                        }
                    }
            }


            // The raw sizes are wrapped in PipeDimension so the same value can be shown in decimal
            // or fraction form.
            PipeDimension mLiquid = new PipeDimension() { Value = pipeInfo.m_Liquid };
            PipeDimension mGas_LowEsp = new PipeDimension() { Value = pipeInfo.m_Gas_LowEsp };
            // Metric writes two rows (liquid, gas) in decimal. Imperial writes four rows: both
            // sizes as fractions, then both again in decimal. For example, StartRow 5 in imperial
            // fills rows 5 to 8 and returns 9.
            if (IsMetric)
            {
                SetCellStyle(table, StartRow, startCol, mLiquid.GetValue(PipeDimensionUnit.Decimal), _strFontFamily, 9, Alignment.center, VerticalAlignment.center, false, _colorFont);
                SetCellStyle(table, StartRow + 1, startCol, mGas_LowEsp.GetValue(PipeDimensionUnit.Decimal), _strFontFamily, 9, Alignment.center, VerticalAlignment.center, false, _colorFont);
                StartRow = StartRow + 2;
            }
            else
            {
                SetCellStyle(table, StartRow, startCol, mLiquid.GetValue(PipeDimensionUnit.Fraction), _strFontFamily, 9, Alignment.center, VerticalAlignment.center, false, _colorFont);
                SetCellStyle(table, StartRow + 1, startCol, mGas_LowEsp.GetValue(PipeDimensionUnit.Fraction), _strFontFamily, 9, Alignment.center, VerticalAlignment.center, false, _colorFont);
                SetCellStyle(table, StartRow + 2, startCol, mLiquid.GetValue(PipeDimensionUnit.Decimal), _strFontFamily, 9, Alignment.center, VerticalAlignment.center, false, _colorFont);
                SetCellStyle(table, StartRow + 3, startCol, mGas_LowEsp.GetValue(PipeDimensionUnit.Decimal), _strFontFamily, 9, Alignment.center, VerticalAlignment.center, false, _colorFont);
                StartRow = StartRow + 4;
            }

        }

        /// <summary>
        /// Writes EXV-box size, control-box size and packed size, taking values from the Metric
        /// rows and, for imperial, also from the Imperial rows. StartRow moves by 3 (metric) or 6
        /// (imperial).
        /// </summary>
        static private void ExportIDU_PT20(Table table, ReportParametersLogic parametersLogic, DataRow[] Metric, DataRow[] Imperial, bool IsMetric, ref int StartRow, ref int startCol)
        {
            string m_Width = parametersLogic.GetDataRowValue(Metric, "Width");
            string m_Length = parametersLogic.GetDataRowValue(Metric, "Length");
            string m_Height = parametersLogic.GetDataRowValue(Metric, "Height");
            string ERVbox = string.Empty;
            string Controlbox = string.Empty;
            // If the Width text lacks the control-box marker, both strings stay empty and those
            // cells are written blank.
            SizeSplite(ref ERVbox, ref Controlbox, m_Width, m_Length, m_Height);
            if (IsMetric)
            {
                SetCellStyle(table, StartRow, startCol, ERVbox, _strFontFamily, 9, Alignment.center, VerticalAlignment.center, false, _colorFont);
                SetCellStyle(table, StartRow + 1, startCol, Controlbox, _strFontFamily, 9, Alignment.center, VerticalAlignment.center, false, _colorFont);
                // The packed size is built as width/length/height joined by "/".
                SetCellStyle(table, StartRow + 2, startCol, parametersLogic.GetDataRowValue(Metric, "DimPackBody_W") + "/" + parametersLogic.GetDataRowValue(Metric, "DimPackBody_L") + "/" + parametersLogic.GetDataRowValue(Metric, "DimPackBody_H"), _strFontFamily, 9, Alignment.center, VerticalAlignment.center, false, _colorFont);
                StartRow = StartRow + 3;
            }
            else
            {
                // The imperial branch writes the imperial sizes first. It then writes the metric
                // ones, reusing ERVbox and Controlbox already split from the Metric rows above.
                string m_WidthI = parametersLogic.GetDataRowValue(Imperial, "Width");
                string m_LengthI = parametersLogic.GetDataRowValue(Imperial, "Length");
                string m_HeightI = parametersLogic.GetDataRowValue(Imperial, "Height");
                string ERVboxI = string.Empty;
                string ControlboxI = string.Empty;
                SizeSplite(ref ERVboxI, ref ControlboxI, m_WidthI, m_LengthI, m_HeightI);
                SetCellStyle(table, StartRow, startCol, ERVboxI, _strFontFamily, 9, Alignment.center, VerticalAlignment.center, false, _colorFont);
                SetCellStyle(table, StartRow + 1, startCol, ControlboxI, _strFontFamily, 9, Alignment.center, VerticalAlignment.center, false, _colorFont);
                SetCellStyle(table, StartRow + 2, startCol, parametersLogic.GetDataRowValue(Imperial, "DimPackBody_W") + "/" + parametersLogic.GetDataRowValue(Imperial, "DimPackBody_L") + "/" + parametersLogic.GetDataRowValue(Imperial, "DimPackBody_H"), _strFontFamily, 9, Alignment.center, VerticalAlignment.center, false, _colorFont);
                SetCellStyle(table, StartRow + 3, startCol, ERVbox, _strFontFamily, 9, Alignment.center, VerticalAlignment.center, false, _colorFont);
                SetCellStyle(table, StartRow + 4, startCol, Controlbox, _strFontFamily, 9, Alignment.center, VerticalAlignment.center, false, _colorFont);
                SetCellStyle(table, StartRow + 5, startCol, parametersLogic.GetDataRowValue(Metric, "DimPackBody_W") + "/" + parametersLogic.GetDataRowValue(Metric, "DimPackBody_L") + "/" + parametersLogic.GetDataRowValue(Metric, "DimPackBody_H"), _strFontFamily, 9, Alignment.center, VerticalAlignment.center, false, _colorFont);
                StartRow = StartRow + 6;
            }
        }

        //合并列


        private static void TableMergeCells(Table table, int row, int StartCell, int endCell)
        {
            // The widths of cells StartCell through endCell, both inclusive, are summed before the
            // merge and then given to the first cell of the merged range. For example, widths 100,
            // 150 and 50 give one cell of width 300.
            double WidthCell = 0;
            for (int i = StartCell; i <= endCell; i++)
            {
                WidthCell = WidthCell + table.Rows[row].Cells[i].Width;
            }
            table.Rows[row].MergeCells(StartCell, endCell);
            table.Rows[row].Cells[StartCell].Width = WidthCell;
        }

        /// <summary>
        /// 拆分双机功能尺寸数据
        /// </summary>
        static private void SizeSplite(ref string ERVbox, ref string Controlbox, string Width,string Length,string Height)
        {
            // The marker is tested on Width alone. Length and Height are split the same way and
            // read at index 1, so they must carry the marker too. For example, Width "300(control
            // box)/800(EXV box)" gives "300" for the control box and "800" for the EXV box. Each
            // box string then joins the width, length and height parts with "/".
            if (Width.Contains("(control box)/"))
            {
                string[] Width_split = Width.Split(new string[] { "(control box)/" }, StringSplitOptions.None);
                string[] Length_split = Length.Split(new string[] { "(control box)/" }, StringSplitOptions.None);
                string[] Height_split = Height.Split(new string[] { "(control box)/" }, StringSplitOptions.None);

                Controlbox = Width_split[0] + "/" + Length_split[0] + "/" + Height_split[0];
                string[] Width_WithoutControlbox = Width_split[1].Split(new string[] { "(EXV box)" }, StringSplitOptions.None);
                string[] Length_WithoutControlbox = Length_split[1].Split(new string[] { "(EXV box)" }, StringSplitOptions.None);
                string[] Height_WithoutControlbox = Height_split[1].Split(new string[] { "(EXV box)" }, StringSplitOptions.None);
                ERVbox = Width_WithoutControlbox[0] + "/" + Length_WithoutControlbox[0] + "/" + Height_WithoutControlbox[0];
            }
        }

        /// <summary>
        /// Converts a pascal static-pressure text to inches of water and appends it to Pressure_I.
        /// Pressure_I is never cleared here, so callers start it empty. For example,
        /// "100/200/50～200" becomes the inWG values of 100, 200, 50 and 200, laid out as a/b/c~d.
        /// </summary>
        static private void StaticPressureSplite(ref string Pressure_I, string StaticPressure)
        {
            string matt1 = "100/200/50～200";
            string matt11 = "60 /150/0~150";
            string matt12 = "90 /0~200";
            string matt13 = "60 /0-150";
            string matt2 = "200.0";
            string split = "/";
            string match = "";
            string[] splits;
            // String.Split never returns null, so this condition only stores the segments produced
            // by splitting on "/".
            if (StaticPressure.Contains("/") && (splits = StaticPressure.Split(split.ToCharArray())) != null)
            {
                if (splits.Count() > 0)
                {
                    foreach (string item in splits)
                    {
                        if (item.Contains("~") || item.Contains("～") || item.Contains("-"))
                        {
                            string[] rangeEnds = PressureRangeSplite(item);
                            foreach (string rangeEnd in rangeEnds)
                            {
                                string separator = "~";
                                // The "~" is replaced when the value equals the last element by
                                // text, not by position. So for "50~50" both ends match and
                                // neither gets a "~".
                                if (rangeEnd == rangeEnds[rangeEnds.Count() - 1])
                                {
                                    separator = item == splits[splits.Count() - 1] ? string.Empty : "/";
                                }
                                // Inside a range the "~" after the last end is replaced by the "/"
                                // before the next segment, or dropped when the range is the last
                                // segment.
                                MetricToImperial(rangeEnd, ref Pressure_I, separator);
                            }
                        }
                        else
                        {
                            // A plain segment is followed by "/" unless its text equals the text
                            // of the last segment, in which case nothing is appended after it.
                            string separator = "/";
                            if (item == splits[splits.Count() - 1])
                            {
                                separator = string.Empty;
                            }
                            MetricToImperial(item, ref Pressure_I, separator);
                        }
                    }
                }
            }
            else if (StaticPressure.Contains("~") || StaticPressure.Contains("～") || StaticPressure.Contains("-"))
            {
                // With no "/", a lone range is joined by "~" by position. For example, "0~150"
                // becomes the inWG value of 0, then "~", then the inWG value of 150, with nothing
                // after it.
                string[] ends = PressureRangeSplite(StaticPressure);
                for (int i = 0; i < ends.Length; i++)
                {
                    MetricToImperial(ends[i], ref Pressure_I, i < ends.Length - 1 ? "~" : string.Empty);
                }
            }
            else
            {
                // A value with no "/" and no range mark is converted as one number. Text that
                // fails to parse comes out as the value of 0.
                MetricToImperial(StaticPressure, ref Pressure_I, "");

            }
        }


        /// <summary>
        /// 不同字符之间值转换
        /// </summary>
        /// <param name="item"></param>
        static private string[] PressureRangeSplite(string item)
        {
            // The range mark is chosen in a fixed order: full-width "～" first, then "-", then "~".
            // Only that one mark splits the text, so "0-150～200" is cut at "～" alone. Text with
            // none of the marks comes back as a single element.
            if (item.Contains("～"))
            {
                return item.Split(new char[] { '～' });
            }
            else if (item.Contains("-"))
            {
                return item.Split(new char[] { '-' });
            }
            else
            {
                return item.Split(new char[] { '~' });
            }
        }
        /// <summary>
        /// Parses source as pascals, converts to inWG, and appends the number's ToString text,
        /// which follows the current culture. A "NaN" or empty text is replaced by "-". The
        /// linkChart separator is appended after it, even when it is empty.
        /// </summary>
        static private void MetricToImperial(string source, ref string Pressure_I, string linkChart)
        {
            Pressure pressure = new Pressure();
            double pascals = 0;
            source.ToDoubleForDB(out pascals);
            pressure.SetValue(pascals, PressureUnit.Pa);
            Pressure_I = Pressure_I + NaNToText(pressure.GetValue(PressureUnit.inWG).ToString(), "-");
            Pressure_I = Pressure_I + linkChart;
        }
        /// <summary>
        /// Returns text when source is exactly "NaN" or empty. Otherwise source is returned
        /// unchanged.
        /// </summary>
        static private string NaNToText(string source, string text)
        {
            if (source.Equals("NaN") || source == "")
            {
                return text;
            }
            return source;
        }

        #endregion

    }
    /// <summary>
    /// Both lists have no initialiser, so they are null until a caller assigns them.
    /// </summary>
    public class IdrDetail
    {

        public List<IdrDgnContext> m_IdrDgnContext { get; set; }
        public List<IdrElectricCollocate> m_IdrElectricCollocate { get; set; }


    }

    /// <summary>
    ///  怀ITH系列IDU详情表格
    /// </summary>
    public class IdrDgnContext
    {
        public Guid id = new Guid();


        public string m_Name { get; set; }
        public string m_Model { get; set; }
        public string m_strComponentModelCustomer { get; set; }
        public string m_TmpC { get; set; }
        public string m_TmpC_WB { get; set; }

        public string m_InRelativeHumidityC { get; set; }
        public string m_TmpH { get;set;}
        public string m_TmpH_WB { get; set; }
        public string m_ReqTC { get; set; }
        public string m_ActlTC { get; set; }
        public string m_ReqSC { get; set; }
        public string m_ActlSC { get; set; }
        public string m_ReqH { get; set; }
        public string m_ActlH { get; set; }
        
        public string m_Describe { get; set; }
        public string m_RtTC { get; set; }
        public string m_RtH { get; set; }
        public string m_Controller { get; set; }
        public string m_DiffH { get; set; }
        public string m_DgnESP { get; set; }
        public string m_RtESP { get; set; }
        public string m_DgnAirflow { get; set; }
        public string m_RtAirflow { get; set; }
        public string m_Remark { get; set; }
        public string m_CapaRangeC { get; set; }
        public string m_CapaRangeH { get; set; }
        public string m_VolumeRangeH { get; set; }
        public string m_SugAirflowRange { get; set; }
        public string m_AllowPressureRange { get; set; }
        /// <summary>
        /// Only the required, actual and rated capacity fields start as "0". Every other string
        /// property stays null until set.
        /// </summary>
        public IdrDgnContext()
        {
            this.m_ActlH = "0";
            this.m_ActlSC = "0";
            this.m_ActlTC = "0";
            this.m_ReqH = "0";
            this.m_ReqSC = "0";
            this.m_ReqTC = "0";
            this.m_RtH = "0";
            this.m_RtTC = "0";
        }


    }
    /// <summary>
    /// 怀ITH系列电气详情表
    /// </summary>
    public class IdrElectricCollocate
    {
        public Guid id = new Guid();

        public string m_Model { get; set; }
        public string m_size { get; set; }
        public string m_NetWeight { get; set; }
        public string m_PressureRange { get; set; }
        public string m_Noise { get; set; }
        public string m_Airflow { get; set; }
        public string m_PowerSupply { get; set; }
        public string m_Breaker { get; set; }
        public string m_Wiresectioncores { get; set; }
        public string m_PIC { get; set; }
        public string m_PIH { get; set; }
        public string m_MaxPI { get; set; }
        /// <summary>
        /// Joins the high, medium and low values with "/". For example, "600", "500" and "400" give
        /// "600/500/400". The result is returned and does not set m_Airflow.
        /// </summary>
        public string GetUnitAirFlow(string m_AirflowH, string m_AirflowM, string m_AirflowL)
        {
            return string.Format("{0}/{1}/{2}", m_AirflowH, m_AirflowM, m_AirflowL);
        }
        /// <summary>
        /// Builds the same high/medium/low "/" string for noise. m_Noise is left unchanged.
        /// </summary>
        public string GetUnitNosie(string m_NoiseH, string m_NoiseM, string m_NoiseL)
        {
            return string.Format("{0}/{1}/{2}", m_NoiseH, m_NoiseM, m_NoiseL);
        }
    }
}
