/*
 * Fills fixed cells of report worksheets with translated caption text and unit suffixes, with one
 * method per worksheet kind: indoor units, pipe basics, several refrigerant-piping variants, and
 * wiring. Each method writes headings and column captions at hard-coded row and column indexes
 * through SetCellValue. Every caption comes from LanguageHelper.GetControlLanguage, and columns
 * meant for measured values get a unit string from the PreferenceUnits argument appended in
 * parentheses. The piping variants first call ReSetPipeContent for the shared rows 3 to 20, then
 * write their own block from row 23 down. Only captions are written here, never data values.
 */
using NPOI.HSSF.UserModel;
using System.Data.SqlClient;
using System.Windows;
using VRFProject;
using VRFSelector.Common;
namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    public partial class NPOIHelper
    {

        #region 冷媒配管设计软件V1.0.0版本重写内容
        /// <summary>
        /// 冷媒配管设计软件OV1.0.0版本 室内机部分内容
        /// </summary>
        private static  void ReSetIDUContent(NPOI.SS.UserModel.ISheet sheet, PreferenceUnits unit) {
            #region 室内机部分
            //室内机部分
            SetCellValue(sheet, 3, 1, "3.3 " + LanguageHelper.GetControlLanguage("R007"));
            // The section heading goes at row 3 and the first subsection heading at row 4, both in
            // column 1. If GetControlLanguage returns null, C# string concatenation treats it as
            // empty, so the cell would hold only the prefix such as "1. ".
            SetCellValue(sheet, 4, 1, "1. " + LanguageHelper.GetControlLanguage("W70002"));

            // Three caption rows follow. Row 5 holds the top-level captions, row 6 splits some of
            // them into two halves, and row 7 names single columns. For example, the caption at
            // column 4 spans columns 4 to 7: row 6 splits it into 4-5 and 6-7, and each half gets
            // the R0042 and R0043 pair on row 7.
            SetCellValue(sheet, 5, 1, LanguageHelper.GetControlLanguage("R0099"));
            SetCellValue(sheet, 5, 2, LanguageHelper.GetControlLanguage("R0100"));
            // The unit is appended with no space, so a caption "T" with TemperatureUnitStr "°C"
            // becomes "T(°C)". This is the method's first dereference of unit. If unit is null, a
            // NullReferenceException is thrown here, after the cells on rows 3 and 4 and row 5
            // columns 1 and 2 have already been written.
            SetCellValue(sheet, 5, 4, LanguageHelper.GetControlLanguage("R0111") + "(" + unit.TemperatureUnitStr + ")");
            // Columns 8, 11 and 14 each start a three-column power group (8-10, 11-13, 14-16), and
            // all three use the same PowerUnitStr suffix.
            SetCellValue(sheet, 5, 8, LanguageHelper.GetControlLanguage("R0112") + "(" + unit.PowerUnitStr + ")");
            SetCellValue(sheet, 5, 11, LanguageHelper.GetControlLanguage("R0107") + "(" + unit.PowerUnitStr + ")");
            SetCellValue(sheet, 5, 14, LanguageHelper.GetControlLanguage("R0108") + "(" + unit.PowerUnitStr + ")");
            // Row 6 alternates Dgn0007 and Dgn0008. The first of each pair sits on the group's
            // first column and the second on the column where the second half starts. The 4-7
            // group therefore splits 2+2, while the three-column groups split 2+1 (8-9 and 10,
            // 11-12 and 13, 14-15 and 16).
            SetCellValue(sheet, 6, 4, LanguageHelper.GetControlLanguage("Dgn0007"));
            SetCellValue(sheet, 6, 6, LanguageHelper.GetControlLanguage("Dgn0008"));
            SetCellValue(sheet, 6, 8, LanguageHelper.GetControlLanguage("Dgn0007"));
            SetCellValue(sheet, 6, 10, LanguageHelper.GetControlLanguage("Dgn0008"));
            SetCellValue(sheet, 6, 11, LanguageHelper.GetControlLanguage("Dgn0007"));
            SetCellValue(sheet, 6, 13, LanguageHelper.GetControlLanguage("Dgn0008"));
            SetCellValue(sheet, 6, 14, LanguageHelper.GetControlLanguage("Dgn0007"));
            SetCellValue(sheet, 6, 16, LanguageHelper.GetControlLanguage("Dgn0008"));
            SetCellValue(sheet, 7, 4, LanguageHelper.GetControlLanguage("R0042"));
            SetCellValue(sheet, 7, 5, LanguageHelper.GetControlLanguage("R0043"));
            SetCellValue(sheet, 7, 6, LanguageHelper.GetControlLanguage("R0042"));
            SetCellValue(sheet, 7, 7, LanguageHelper.GetControlLanguage("R0043"));
            // In each three-column group, row 7 follows the pattern R0113, R0114, R0113. The first
            // two sit under the Dgn0007 half and the lone third column under the Dgn0008 half.
            SetCellValue(sheet, 7, 8, LanguageHelper.GetControlLanguage("R0113"));
            SetCellValue(sheet, 7, 9, LanguageHelper.GetControlLanguage("R0114"));
            SetCellValue(sheet, 7, 10, LanguageHelper.GetControlLanguage("R0113"));
            SetCellValue(sheet, 7, 11, LanguageHelper.GetControlLanguage("R0113"));
            SetCellValue(sheet, 7, 12, LanguageHelper.GetControlLanguage("R0114"));
            SetCellValue(sheet, 7, 13, LanguageHelper.GetControlLanguage("R0113"));
            SetCellValue(sheet, 7, 14, LanguageHelper.GetControlLanguage("R0113"));
            SetCellValue(sheet, 7, 15, LanguageHelper.GetControlLanguage("R0114"));
            SetCellValue(sheet, 7, 16, LanguageHelper.GetControlLanguage("R0113"));

            // The second table has only a heading and one caption row, at row 11. Its two name
            // columns start at 3 and 9, and each is qualified by a second translated word in
            // parentheses instead of a unit.
            SetCellValue(sheet, 10, 1, "1. " + LanguageHelper.GetControlLanguage("W70004"));
            SetCellValue(sheet, 11, 1, LanguageHelper.GetControlLanguage("R0099"));
            SetCellValue(sheet, 11, 3, LanguageHelper.GetControlLanguage("R0100") + "(" + LanguageHelper.GetControlLanguage("S10003") + ")");
            SetCellValue(sheet, 11, 9, LanguageHelper.GetControlLanguage("R0100") + "(" + LanguageHelper.GetControlLanguage("R008") + ")");

            // Rows 14 to 16 repeat the caption layout of rows 5 to 7 exactly, with the same keys,
            // columns and units. Editing one block leaves the other unchanged, so the two tables
            // only stay identical if both are edited together.
            SetCellValue(sheet, 14, 1, LanguageHelper.GetControlLanguage("R0099"));
            SetCellValue(sheet, 14, 2, LanguageHelper.GetControlLanguage("R0100"));
            SetCellValue(sheet, 14, 4, LanguageHelper.GetControlLanguage("R0111") + "(" + unit.TemperatureUnitStr + ")");
            SetCellValue(sheet, 14, 8, LanguageHelper.GetControlLanguage("R0112") + "(" + unit.PowerUnitStr + ")");
            SetCellValue(sheet, 14, 11, LanguageHelper.GetControlLanguage("R0107") + "(" + unit.PowerUnitStr + ")");
            SetCellValue(sheet, 14, 14, LanguageHelper.GetControlLanguage("R0108") + "(" + unit.PowerUnitStr + ")");
            SetCellValue(sheet, 15, 4, LanguageHelper.GetControlLanguage("Dgn0007"));
            SetCellValue(sheet, 15, 6, LanguageHelper.GetControlLanguage("Dgn0008"));
            SetCellValue(sheet, 15, 8, LanguageHelper.GetControlLanguage("Dgn0007"));
            SetCellValue(sheet, 15, 10, LanguageHelper.GetControlLanguage("Dgn0008"));
            SetCellValue(sheet, 15, 11, LanguageHelper.GetControlLanguage("Dgn0007"));
            SetCellValue(sheet, 15, 13, LanguageHelper.GetControlLanguage("Dgn0008"));
            SetCellValue(sheet, 15, 14, LanguageHelper.GetControlLanguage("Dgn0007"));
            SetCellValue(sheet, 15, 16, LanguageHelper.GetControlLanguage("Dgn0008"));
            SetCellValue(sheet, 16, 4, LanguageHelper.GetControlLanguage("R0042"));
            SetCellValue(sheet, 16, 5, LanguageHelper.GetControlLanguage("R0043"));
            SetCellValue(sheet, 16, 6, LanguageHelper.GetControlLanguage("R0042"));
            SetCellValue(sheet, 16, 7, LanguageHelper.GetControlLanguage("R0043"));
            SetCellValue(sheet, 16, 8, LanguageHelper.GetControlLanguage("R0113"));
            SetCellValue(sheet, 16, 9, LanguageHelper.GetControlLanguage("R0114"));
            SetCellValue(sheet, 16, 10, LanguageHelper.GetControlLanguage("R0113"));
            SetCellValue(sheet, 16, 11, LanguageHelper.GetControlLanguage("R0113"));
            SetCellValue(sheet, 16, 12, LanguageHelper.GetControlLanguage("R0114"));
            SetCellValue(sheet, 16, 13, LanguageHelper.GetControlLanguage("R0113"));
            SetCellValue(sheet, 16, 14, LanguageHelper.GetControlLanguage("R0113"));
            SetCellValue(sheet, 16, 15, LanguageHelper.GetControlLanguage("R0114"));
            SetCellValue(sheet, 16, 16, LanguageHelper.GetControlLanguage("R0113"));

            // The third table keeps the temperature group at columns 4-7. After it come a power
            // caption at column 8 and then alternating air-volume and pressure captions, each with
            // its own unit string.
            SetCellValue(sheet, 19, 1, "1. " + LanguageHelper.GetControlLanguage("W70003"));
            SetCellValue(sheet, 20, 1, LanguageHelper.GetControlLanguage("R0099"));
            SetCellValue(sheet, 20, 2, LanguageHelper.GetControlLanguage("R0100"));
            SetCellValue(sheet, 20, 4, LanguageHelper.GetControlLanguage("R0111") + "(" + unit.TemperatureUnitStr + ")");
            SetCellValue(sheet, 20, 8, LanguageHelper.GetControlLanguage("R0107") + "(" + unit.PowerUnitStr + ")");
            // Columns 10 and 13 take WindVolUnitStr and columns 12 and 15 take PressureUnitStr.
            // Columns 11, 14 and 16 receive no caption on rows 20 to 22.
            SetCellValue(sheet, 20, 10, LanguageHelper.GetControlLanguage("R0115") + "(" + unit.WindVolUnitStr + ")");
            SetCellValue(sheet, 20, 12, LanguageHelper.GetControlLanguage("R0116") + "(" + unit.PressureUnitStr + ")");
            SetCellValue(sheet, 20, 13, LanguageHelper.GetControlLanguage("R0117") + "(" + unit.WindVolUnitStr + ")");
            SetCellValue(sheet, 20, 15, LanguageHelper.GetControlLanguage("R0118") + "(" + unit.PressureUnitStr + ")");
            // Row 21 splits the temperature group as the other tables do, but splits the power
            // caption at column 8 into the single columns 8 and 9.
            SetCellValue(sheet, 21, 4, LanguageHelper.GetControlLanguage("Dgn0007"));
            SetCellValue(sheet, 21, 6, LanguageHelper.GetControlLanguage("Dgn0008"));
            SetCellValue(sheet, 21, 8, LanguageHelper.GetControlLanguage("Dgn0007"));
            SetCellValue(sheet, 21, 9, LanguageHelper.GetControlLanguage("Dgn0008"));
            SetCellValue(sheet, 22, 4, LanguageHelper.GetControlLanguage("R0042"));
            SetCellValue(sheet, 22, 5, LanguageHelper.GetControlLanguage("R0043"));
            SetCellValue(sheet, 22, 6, LanguageHelper.GetControlLanguage("R0042"));
            SetCellValue(sheet, 22, 7, LanguageHelper.GetControlLanguage("R0043"));
            // Row 22 captions stop at column 9, so the air-volume and pressure columns get no
            // sub-captions.
            SetCellValue(sheet, 22, 8, LanguageHelper.GetControlLanguage("R0113"));
            SetCellValue(sheet, 22, 9, LanguageHelper.GetControlLanguage("R0113"));
            #endregion
        }
        /// <summary>
        /// 冷媒配管设计软件OV1.0.0版本 管道部分内容
        /// </summary>
        private static void ReSetPipeContent(NPOI.SS.UserModel.ISheet sheet, PreferenceUnits unit) {
            // This is pipe section 3.4. Everything this method writes falls in rows 3 to 20, which
            // leaves row 23 onward free for the variant methods that call it first.
            SetCellValue(sheet, 3, 1, "3.4 " + LanguageHelper.GetControlLanguage("W50021"));
            SetCellValue(sheet, 4, 1, "1. " + LanguageHelper.GetControlLanguage("R0135"));

            // First pipe table: row 5 has two length-valued groups starting at columns 5 and 11.
            // Row 6 splits them into columns 5, 7 and 9 under the first group, and columns 11 and
            // 14 under the second.
            SetCellValue(sheet, 5, 1, LanguageHelper.GetControlLanguage("R0099"));
            SetCellValue(sheet, 5, 2, LanguageHelper.GetControlLanguage("W12015"));
            // This is the first dereference of unit in this method. A null unit throws here, after
            // the heading rows and the captions at row 5 columns 1 and 2 have been written.
            SetCellValue(sheet, 5, 5, LanguageHelper.GetControlLanguage("R0128") + "(" + unit.LengthUnitStr + ")");
            SetCellValue(sheet, 5, 11, LanguageHelper.GetControlLanguage("R0129") + "(" + unit.LengthUnitStr + ")");
            SetCellValue(sheet, 6, 5, LanguageHelper.GetControlLanguage("R0130"));
            SetCellValue(sheet, 6, 7, LanguageHelper.GetControlLanguage("R0131"));
            SetCellValue(sheet, 6, 9, LanguageHelper.GetControlLanguage("R0132"));
            SetCellValue(sheet, 6, 11, LanguageHelper.GetControlLanguage("R0133"));
            SetCellValue(sheet, 6, 14, LanguageHelper.GetControlLanguage("R0134"));

            // The second table, numbered "2.", has a pipe-dimension group at column 5, split on
            // row 11 into columns 5, 7 and 9. It then has a length column at 11 and a unit-less
            // column at 14.
            SetCellValue(sheet, 9, 1, "2. " + LanguageHelper.GetControlLanguage("R0071"));
            SetCellValue(sheet, 10, 1, LanguageHelper.GetControlLanguage("R0099"));
            SetCellValue(sheet, 10, 5, LanguageHelper.GetControlLanguage("R0137") + "(" + unit.PipeDimensionUnitStr + ")");
            SetCellValue(sheet, 10, 11, LanguageHelper.GetControlLanguage("W50024") + "(" + unit.LengthUnitStr + ")");
            SetCellValue(sheet, 10, 14, LanguageHelper.GetControlLanguage("W12062"));
            SetCellValue(sheet, 11, 5, LanguageHelper.GetControlLanguage("R0138"));
            SetCellValue(sheet, 11, 7, LanguageHelper.GetControlLanguage("R0139"));
            SetCellValue(sheet, 11, 9, LanguageHelper.GetControlLanguage("R0140"));

            // This block has no number prefix. Its unit is the fixed literal "(mm/inch)" rather
            // than a PreferenceUnits string, so the caption reads the same whatever preference is
            // passed.
            SetCellValue(sheet, 14, 1, LanguageHelper.GetControlLanguage("RT0028") + "(mm/inch)");
            SetCellValue(sheet, 14, 5, LanguageHelper.GetControlLanguage("R0141"));
            SetCellValue(sheet, 14, 9, LanguageHelper.GetControlLanguage("R0142") + "(" + unit.LengthUnitStr + ")");
            // Row 15 places a caption on every odd column from 1 to 15. The keys at columns 9, 11
            // and 13 are the same three keys used on row 11 at columns 5, 7 and 9.
            SetCellValue(sheet, 15, 1, LanguageHelper.GetControlLanguage("R0143"));
            SetCellValue(sheet, 15, 3, LanguageHelper.GetControlLanguage("R0144"));
            SetCellValue(sheet, 15, 5, LanguageHelper.GetControlLanguage("R0145") + "(" + unit.PipeDimensionUnitStr + ")");
            SetCellValue(sheet, 15, 7, LanguageHelper.GetControlLanguage("R0146"));
            SetCellValue(sheet, 15, 9, LanguageHelper.GetControlLanguage("R0138"));
            SetCellValue(sheet, 15, 11, LanguageHelper.GetControlLanguage("R0139"));
            SetCellValue(sheet, 15, 13, LanguageHelper.GetControlLanguage("R0140"));
            SetCellValue(sheet, 15, 15, LanguageHelper.GetControlLanguage("W14065"));

            // The third table, numbered "3.", ends at row 20. Its pipe-dimension caption at column
            // 6 splits on row 20 into columns 6 and 9, and the caption at column 12 has no unit.
            SetCellValue(sheet, 18, 1, "3. " + LanguageHelper.GetControlLanguage("RT0004"));
            SetCellValue(sheet, 19, 1, LanguageHelper.GetControlLanguage("R0099"));
            SetCellValue(sheet, 19, 3, LanguageHelper.GetControlLanguage("R0100"));
            SetCellValue(sheet, 19, 6, LanguageHelper.GetControlLanguage("R0137") + "(" + unit.PipeDimensionUnitStr + ")");
            SetCellValue(sheet, 19, 12, LanguageHelper.GetControlLanguage("W12057"));
            SetCellValue(sheet, 20, 6, LanguageHelper.GetControlLanguage("R0147"));
            SetCellValue(sheet, 20, 9, LanguageHelper.GetControlLanguage("R0148"));            
        }
        /// <summary>
        /// 冷媒配管设计软件OV1.0.0版本 冷媒配管内容——（普通户内外机）
        /// </summary>
        private static void ReSetPipingContent(NPOI.SS.UserModel.ISheet sheet, PreferenceUnits unit) {
            // The shared rows 3 to 20 come from ReSetPipeContent, and this method then adds the
            // "4." block in rows 23 to 34. The two row ranges do not overlap, so neither set of
            // writes lands on a cell the other writes.
            ReSetPipeContent(sheet, unit);

            // The row-23 heading and row-24 first caption match the other variants. Here, though,
            // the two length captions sit at columns 9 and 12, one column left of the 10 and 13
            // used by ReSetPipingHRContent, ReSetPiping2Content, ReSetPiping3Content and
            // ReSetPiping4Content.
            SetCellValue(sheet, 23, 1, "4. " + LanguageHelper.GetControlLanguage("R0051"));
            SetCellValue(sheet, 24, 1, LanguageHelper.GetControlLanguage("M10029"));
            // W12078 is used twice: with LengthUnitStr on row 24, and without a unit on row 26
            // column 6.
            SetCellValue(sheet, 24, 9, LanguageHelper.GetControlLanguage("W12077") + "(" + unit.LengthUnitStr + ")");
            SetCellValue(sheet, 24, 12, LanguageHelper.GetControlLanguage("W12078") + "(" + unit.LengthUnitStr + ")");
            // Rows 25 to 34 are mostly single captions in column 1. Second captions at column 6
            // appear on rows 26, 27, 30 and 31.
            SetCellValue(sheet, 25, 1, LanguageHelper.GetControlLanguage("W12079"));
            SetCellValue(sheet, 26, 1, LanguageHelper.GetControlLanguage("W12080"));
            SetCellValue(sheet, 26, 6, LanguageHelper.GetControlLanguage("W12078"));
            SetCellValue(sheet, 27, 6, LanguageHelper.GetControlLanguage("W12081"));
            SetCellValue(sheet, 28, 1, LanguageHelper.GetControlLanguage("W12082"));
            SetCellValue(sheet, 29, 1, LanguageHelper.GetControlLanguage("W12083"));
            SetCellValue(sheet, 30, 1, LanguageHelper.GetControlLanguage("W12084"));
            SetCellValue(sheet, 30, 6, LanguageHelper.GetControlLanguage("W12085"));
            SetCellValue(sheet, 31, 6, LanguageHelper.GetControlLanguage("W12086"));
            SetCellValue(sheet, 32, 1, LanguageHelper.GetControlLanguage("W12087"));
            SetCellValue(sheet, 33, 1, LanguageHelper.GetControlLanguage("W12088"));
            SetCellValue(sheet, 34, 1, LanguageHelper.GetControlLanguage("W12089"));
        }
        /// <summary>
        /// 冷媒配管设计软件OV1.0.0版本 冷媒配管内容——（VRF热回收）
        /// </summary>
        private static void ReSetPipingHRContent(NPOI.SS.UserModel.ISheet sheet, PreferenceUnits unit) {
            // Rows 23 to 34 repeat ReSetPipingContent key for key, with the length captions at
            // columns 10 and 13, and the block then extends to row 41.
            ReSetPipeContent(sheet, unit);

            SetCellValue(sheet, 23, 1, "4. " + LanguageHelper.GetControlLanguage("R0051"));
            SetCellValue(sheet, 24, 1, LanguageHelper.GetControlLanguage("M10029"));
            SetCellValue(sheet, 24, 10, LanguageHelper.GetControlLanguage("W12077") + "(" + unit.LengthUnitStr + ")");
            SetCellValue(sheet, 24, 13, LanguageHelper.GetControlLanguage("W12078") + "(" + unit.LengthUnitStr + ")");
            SetCellValue(sheet, 25, 1, LanguageHelper.GetControlLanguage("W12079"));
            SetCellValue(sheet, 26, 1, LanguageHelper.GetControlLanguage("W12080"));
            SetCellValue(sheet, 26, 6, LanguageHelper.GetControlLanguage("W12078"));
            SetCellValue(sheet, 27, 6, LanguageHelper.GetControlLanguage("W12081"));
            SetCellValue(sheet, 28, 1, LanguageHelper.GetControlLanguage("W12082"));
            SetCellValue(sheet, 29, 1, LanguageHelper.GetControlLanguage("W12083"));
            SetCellValue(sheet, 30, 1, LanguageHelper.GetControlLanguage("W12084"));
            SetCellValue(sheet, 30, 6, LanguageHelper.GetControlLanguage("W12085"));
            SetCellValue(sheet, 31, 6, LanguageHelper.GetControlLanguage("W12086"));
            SetCellValue(sheet, 32, 1, LanguageHelper.GetControlLanguage("W12087"));
            SetCellValue(sheet, 33, 1, LanguageHelper.GetControlLanguage("W12088"));
            SetCellValue(sheet, 34, 1, LanguageHelper.GetControlLanguage("W12089"));
            // Rows 35 to 41 appear only in this variant. They take the consecutive keys W12140 to
            // W12146, one per row in column 1.
            SetCellValue(sheet, 35, 1, LanguageHelper.GetControlLanguage("W12140"));
            SetCellValue(sheet, 36, 1, LanguageHelper.GetControlLanguage("W12141"));
            SetCellValue(sheet, 37, 1, LanguageHelper.GetControlLanguage("W12142"));
            SetCellValue(sheet, 38, 1, LanguageHelper.GetControlLanguage("W12143"));
            SetCellValue(sheet, 39, 1, LanguageHelper.GetControlLanguage("W12144"));
            SetCellValue(sheet, 40, 1, LanguageHelper.GetControlLanguage("W12145"));
            SetCellValue(sheet, 41, 1, LanguageHelper.GetControlLanguage("W12146"));
        }
        /// <summary>
        /// 冷媒配管设计软件OV1.0.0版本 冷媒配管内容——（VRF双冷凝器）
        /// </summary>
        private static void ReSetPiping2Content(NPOI.SS.UserModel.ISheet sheet, PreferenceUnits unit) {
            // Rows 23 to 26 match the other variants; from row 27 this variant uses its own run of
            // keys.
            ReSetPipeContent(sheet, unit);

            SetCellValue(sheet, 23, 1, "4. " + LanguageHelper.GetControlLanguage("R0051"));
            SetCellValue(sheet, 24, 1, LanguageHelper.GetControlLanguage("M10029"));
            SetCellValue(sheet, 24, 10, LanguageHelper.GetControlLanguage("W12077") + "(" + unit.LengthUnitStr + ")");
            SetCellValue(sheet, 24, 13, LanguageHelper.GetControlLanguage("W12078") + "(" + unit.LengthUnitStr + ")");
            SetCellValue(sheet, 25, 1, LanguageHelper.GetControlLanguage("W12079"));
            SetCellValue(sheet, 26, 1, LanguageHelper.GetControlLanguage("W12080"));
            SetCellValue(sheet, 26, 6, LanguageHelper.GetControlLanguage("W12078"));
            // Row 27 column 6 uses W12099 here and in ReSetPiping3Content. ReSetPipingContent,
            // ReSetPipingHRContent and ReSetPiping4Content use W12081 in that cell instead.
            SetCellValue(sheet, 27, 6, LanguageHelper.GetControlLanguage("W12099"));
            // Rows 28 to 32 take the consecutive keys W12092 to W12096. Because these rows come
            // first, the W12084/W12085/W12086 group, which sits at rows 30 and 31 in
            // ReSetPipingContent, moves down to rows 33 and 34.
            SetCellValue(sheet, 28, 1, LanguageHelper.GetControlLanguage("W12092"));
            SetCellValue(sheet, 29, 1, LanguageHelper.GetControlLanguage("W12093"));
            SetCellValue(sheet, 30, 1, LanguageHelper.GetControlLanguage("W12094"));
            SetCellValue(sheet, 31, 1, LanguageHelper.GetControlLanguage("W12095"));
            SetCellValue(sheet, 32, 1, LanguageHelper.GetControlLanguage("W12096"));
            SetCellValue(sheet, 33, 1, LanguageHelper.GetControlLanguage("W12084"));
            SetCellValue(sheet, 33, 6, LanguageHelper.GetControlLanguage("W12085"));
            SetCellValue(sheet, 34, 6, LanguageHelper.GetControlLanguage("W12086"));
            // Row 35 is the last row this variant writes.
            SetCellValue(sheet, 35, 1, LanguageHelper.GetControlLanguage("W12098"));
        }
        /// <summary>
        /// 冷媒配管设计软件OV1.0.0版本 冷媒配管内容——（VRF双系统）
        /// </summary>
        private static void ReSetPiping3Content(NPOI.SS.UserModel.ISheet sheet, PreferenceUnits unit) {
            // This variant differs from the others as early as row 25, where W12091 replaces
            // W12079.
            ReSetPipeContent(sheet, unit);

            SetCellValue(sheet, 23, 1, "4. " + LanguageHelper.GetControlLanguage("R0051"));
            SetCellValue(sheet, 24, 1, LanguageHelper.GetControlLanguage("M10029"));
            SetCellValue(sheet, 24, 10, LanguageHelper.GetControlLanguage("W12077") + "(" + unit.LengthUnitStr + ")");
            SetCellValue(sheet, 24, 13, LanguageHelper.GetControlLanguage("W12078") + "(" + unit.LengthUnitStr + ")");
            SetCellValue(sheet, 25, 1, LanguageHelper.GetControlLanguage("W12091"));
            SetCellValue(sheet, 26, 1, LanguageHelper.GetControlLanguage("W12080"));
            SetCellValue(sheet, 26, 6, LanguageHelper.GetControlLanguage("W12078"));
            SetCellValue(sheet, 27, 6, LanguageHelper.GetControlLanguage("W12099"));
            // One extra row (W12100 at row 28) puts the W12084 group at rows 29 and 30. That is
            // one row above its place in ReSetPipingContent (30 and 31) and four rows above
            // ReSetPiping2Content (33 and 34).
            SetCellValue(sheet, 28, 1, LanguageHelper.GetControlLanguage("W12100"));
            SetCellValue(sheet, 29, 1, LanguageHelper.GetControlLanguage("W12084"));
            SetCellValue(sheet, 29, 6, LanguageHelper.GetControlLanguage("W12085"));
            SetCellValue(sheet, 30, 6, LanguageHelper.GetControlLanguage("W12086"));
            // Rows 31 to 36 hold W12098, which is also the last key of ReSetPiping2Content,
            // followed by W12101 to W12105.
            SetCellValue(sheet, 31, 1, LanguageHelper.GetControlLanguage("W12098"));
            SetCellValue(sheet, 32, 1, LanguageHelper.GetControlLanguage("W12101"));
            SetCellValue(sheet, 33, 1, LanguageHelper.GetControlLanguage("W12102"));
            SetCellValue(sheet, 34, 1, LanguageHelper.GetControlLanguage("W12103"));
            SetCellValue(sheet, 35, 1, LanguageHelper.GetControlLanguage("W12104"));
            SetCellValue(sheet, 36, 1, LanguageHelper.GetControlLanguage("W12105"));
        }
        /// <summary>
        /// 冷媒配管设计软件OV1.0.0版本 冷媒配管内容——（VRF四管）
        /// </summary>
        private static void ReSetPiping4Content(NPOI.SS.UserModel.ISheet sheet, PreferenceUnits unit) {
            // Rows 23 to 31 match ReSetPipingContent key for key, except that the length captions
            // move to columns 10 and 13.
            ReSetPipeContent(sheet, unit);

            SetCellValue(sheet, 23, 1, "4. " + LanguageHelper.GetControlLanguage("R0051"));
            SetCellValue(sheet, 24, 1, LanguageHelper.GetControlLanguage("M10029"));
            SetCellValue(sheet, 24, 10, LanguageHelper.GetControlLanguage("W12077") + "(" + unit.LengthUnitStr + ")");
            SetCellValue(sheet, 24, 13, LanguageHelper.GetControlLanguage("W12078") + "(" + unit.LengthUnitStr + ")");
            SetCellValue(sheet, 25, 1, LanguageHelper.GetControlLanguage("W12079"));
            SetCellValue(sheet, 26, 1, LanguageHelper.GetControlLanguage("W12080"));
            SetCellValue(sheet, 26, 6, LanguageHelper.GetControlLanguage("W12078"));
            SetCellValue(sheet, 27, 6, LanguageHelper.GetControlLanguage("W12081"));
            SetCellValue(sheet, 28, 1, LanguageHelper.GetControlLanguage("W12082"));
            SetCellValue(sheet, 29, 1, LanguageHelper.GetControlLanguage("W12083"));
            SetCellValue(sheet, 30, 1, LanguageHelper.GetControlLanguage("W12084"));
            SetCellValue(sheet, 30, 6, LanguageHelper.GetControlLanguage("W12085"));
            SetCellValue(sheet, 31, 6, LanguageHelper.GetControlLanguage("W12086"));
            // From row 32 the keys diverge. W12107 and W12108 are added, W12088 and W12089 shift
            // from rows 33-34 to 34-35, and W12109, W12110 and W12104 follow down to row 38.
            // W12087 does not appear in this variant.
            SetCellValue(sheet, 32, 1, LanguageHelper.GetControlLanguage("W12107"));
            SetCellValue(sheet, 33, 1, LanguageHelper.GetControlLanguage("W12108"));
            SetCellValue(sheet, 34, 1, LanguageHelper.GetControlLanguage("W12088"));
            SetCellValue(sheet, 35, 1, LanguageHelper.GetControlLanguage("W12089"));
            SetCellValue(sheet, 36, 1, LanguageHelper.GetControlLanguage("W12109"));
            SetCellValue(sheet, 37, 1, LanguageHelper.GetControlLanguage("W12110"));
            SetCellValue(sheet, 38, 1, LanguageHelper.GetControlLanguage("W12104"));
        }
        /// <summary>
        /// 冷媒配管设计软件OV1.0.0版本 电气接线内容
        /// </summary>
        private static void ReSetWiringContent(NPOI.SS.UserModel.ISheet sheet, PreferenceUnits unit) {
            // The wiring section (3.5) writes only rows 3, 5 and 6. Row 4, which holds the
            // subsection heading in the other sections, is left untouched.
            SetCellValue(sheet, 3, 1, "3.5 " + LanguageHelper.GetControlLanguage("RT0029"));
            // Row 5 has captions at columns 1, 3, 6, 7, 9 and 12 to 15. Only the caption at column
            // 9 is split, into columns 9, 10 and 11 on row 6.
            SetCellValue(sheet, 5, 1, LanguageHelper.GetControlLanguage("R0099"));
            SetCellValue(sheet, 5, 3, LanguageHelper.GetControlLanguage("R0100"));
            SetCellValue(sheet, 5, 6, LanguageHelper.GetControlLanguage("R0003"));
            SetCellValue(sheet, 5, 7, LanguageHelper.GetControlLanguage("W12029"));
            // This is the first dereference of unit in this method. If unit is null, the exception
            // comes after the section heading and the row-5 captions in columns 1 to 7 have been
            // written.
            SetCellValue(sheet, 5, 9, LanguageHelper.GetControlLanguage("R0122") + "(" + unit.PowerUnitStr + ")");
            // The current-valued columns 12, 14 and 15 carry the fixed literal "(A)". The power
            // and wire-diameter columns instead follow the preference through PowerUnitStr and
            // WringDiaUnitStr.
            SetCellValue(sheet, 5, 12, LanguageHelper.GetControlLanguage("R0123") + "(A)");
            SetCellValue(sheet, 5, 13, LanguageHelper.GetControlLanguage("R0124") + "(" + unit.WringDiaUnitStr + ")");
            SetCellValue(sheet, 5, 14, LanguageHelper.GetControlLanguage("S10017") + "(A)");//推荐保险丝
            SetCellValue(sheet, 5, 15, LanguageHelper.GetControlLanguage("S10016") + "(A)");//断路器
            // These three sub-captions sit under the power caption at column 9. Columns 12 to 15
            // get no row-6 caption.
            SetCellValue(sheet, 6, 9, LanguageHelper.GetControlLanguage("R0125"));
            SetCellValue(sheet, 6, 10, LanguageHelper.GetControlLanguage("R0126"));
            SetCellValue(sheet, 6, 11, LanguageHelper.GetControlLanguage("R0127"));
        }
        #endregion
    }
}
