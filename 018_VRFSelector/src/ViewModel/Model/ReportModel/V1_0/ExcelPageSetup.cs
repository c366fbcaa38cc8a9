using System;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    /// <summary>
    /// Excel 报告模板（template\ProjectReport_*.xls）的版面位置：章节标题列、序号列（其后各列按偏移排开）、
    /// 缩写表第一行。与旧报告的 ExcelReportvalue.numsCol 相同，序号在第 2 列（索引 1）。
    /// </summary>
    public static class ExcelPageSetup
    {
        /// <summary>
        /// 章节标题所在列
        /// </summary>
        public static int IntroducNum = 1;

        /// <summary>
        /// 序号所在列
        /// </summary>
        public static int SerialNum = 1;

        /// <summary>
        /// 缩写表模板行（第一条缩写所在行）
        /// </summary>
        public static Int32 ResultInstructionsRow = 4;
    }
}
