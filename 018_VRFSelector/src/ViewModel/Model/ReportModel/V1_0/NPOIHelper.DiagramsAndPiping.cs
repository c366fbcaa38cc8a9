/*
 * Fills existing sheets of an HSSF (.xls) workbook with report content: piping and wiring diagram
 * pictures for each system, central-controller wiring pictures, and blocks of piping-limit values
 * at fixed cell positions. The two Export methods share a sheet counter that the caller owns and
 * passes by ref. Each fills the sheet at the current index, renames it and advances the counter,
 * so the workbook must already hold enough sheets in the right order. Each Output method writes
 * one piping layout into a given sheet, shifted down by addRowNum rows, and most end with a remark
 * text. Every picture is read from a file path, added to the workbook, anchored at the same cell
 * range and then passed to SetPicSize with its path.
 */
using VRFSelector.Common;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using System.IO;
using System.IO.Compression;
using VRFCommon;
using VRFDrawing;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    /// <summary>
    /// 使用NPOI操作EXCEL表格
    /// </summary>
    public partial class NPOIHelper
    {
        /// <summary>
        /// 输出系统图、配线图
        /// </summary>
        /// <param name="ReportInfos">报告信息</param>
        /// <param name="wk">工作簿</param>
        /// <param name="unit">单位</param>
        /// <param name="style">样式</param>
        /// <param name="font">字体</param>
        /// <param name="sheetIndex">sheet循环变量</param>
        private static void ExportDiagram(Report ReportInfos, HSSFWorkbook wk, PreferenceUnits unit, ICellStyle style, IFont font, ref int sheetIndex)
        {
            // Systems are handled in list order and the counter moves with them. VRF and Umatch
            // systems take two consecutive sheets (system diagram, then wiring diagram), RoofTop
            // takes one (wiring only), and any other selector type takes none. For example,
            // starting at sheetIndex 5 with a VRF system and then a RoofTop system fills sheets 5
            // and 6, then 7, and leaves the caller's counter at 8.
            foreach (var rSys in ReportInfos.m_ReportSys)
            {
                // File.ReadAllBytes throws when a diagram file is missing, which ends the whole
                // loop. The caller's counter is left at the sheet that was being filled, and later
                // sheets stay untouched.
                if (rSys.m_SelectorType == SelectorType.VRF)
                {
                    //系统图/**************************************************************
                    ISheet sheetSys = wk.GetSheetAt(sheetIndex);
                    //取图
                    byte[] bytes = File.ReadAllBytes(rSys.m_Pipings.m_PipeDiagramFilePath);
                    // AddPicture stores the bytes once at workbook level and returns an index.
                    // CreatePicture below refers to the image only through that index.
                    int pictureIdx = wk.AddPicture(bytes, PictureType.JPEG);
                    // The patriarch is the sheet's drawing container; a picture is placed on a
                    // sheet only through it.
                    HSSFPatriarch director = (HSSFPatriarch)sheetSys.CreateDrawingPatriarch();

                    // The sheet name is the system name, a dash and the localized RT0014 text. The
                    // title cell gets the fixed section number 6 in front of R0054.
                    wk.SetSheetName(sheetIndex, rSys.m_SystemName + "-" + LanguageHelper.GetControlLanguage("RT0014"));
                    //第六段标题
                    SetCellValue(sheetSys, 2, 1, "6." + LanguageHelper.GetControlLanguage("R0054"));
                    //单位
                    SetCellValue(sheetSys, 4, 1, LanguageHelper.GetControlLanguage("R0064"));

                    //放置系统图
                    HSSFClientAnchor pictureAnchorSys = new HSSFClientAnchor(0, 0, 1023, 0, 0, 7, 2, 11);
                    // The anchor runs from the top-left of column 0, row 7 to the right edge of
                    // column 2 (1023 is the last of HSSF's 1024 horizontal steps) at the top of
                    // row 11. This puts the picture below the title at row 2 and the unit text at
                    // row 4. SetPicSize then gets the same source path together with the picture.
                    HSSFPicture pictSys = (HSSFPicture)director.CreatePicture(pictureAnchorSys, pictureIdx);
                    //调整图片大小
                    SetPicSize(rSys.m_Pipings.m_PipeDiagramFilePath, pictSys);
                    // Advancing here, between the two halves, puts the wiring diagram on the next
                    // sheet. Without it, both pictures and both names would go to one sheet.
                    sheetIndex++; 
                    //配线图/*************************************************************
                    ISheet sheetWring = wk.GetSheetAt(sheetIndex);
                    //取图
                    byte[] bytesWring = File.ReadAllBytes(rSys.m_Wirings.m_WringDiagramFilePath);
                    // The wiring diagram repeats the system-diagram steps with its own bytes, its
                    // own picture index and its own patriarch on the next sheet.
                    int pictureIdxWring = wk.AddPicture(bytesWring, PictureType.JPEG);
                    HSSFPatriarch directorWring = (HSSFPatriarch)sheetWring.CreateDrawingPatriarch();

                    // Same title row, unit row and unit text as the system sheet; only the RT0015
                    // suffix and section 7 with R0055 differ.
                    wk.SetSheetName(sheetIndex, rSys.m_SystemName + "-" + LanguageHelper.GetControlLanguage("RT0015"));
                    //第七段标题
                    SetCellValue(sheetWring, 2, 1, "7." + LanguageHelper.GetControlLanguage("R0055"));
                    //单位
                    SetCellValue(sheetWring, 4, 1, LanguageHelper.GetControlLanguage("R0064"));

                    //放置配线图
                    HSSFClientAnchor pictureAnchorWring = new HSSFClientAnchor(0, 0, 1023, 0, 0, 7, 2, 11);
                    // Same anchor as the system diagram, so both sheets show their picture at the
                    // same place.
                    HSSFPicture pictWring = (HSSFPicture)directorWring.CreatePicture(pictureAnchorWring, pictureIdxWring);
                    //调整图片大小
                    SetPicSize(rSys.m_Wirings.m_WringDiagramFilePath, pictWring);
                    // The counter now points past both sheets of this system, ready for the next
                    // system or the next export step.
                    sheetIndex++; //最后sheet序号自加
                }
                else if (rSys.m_SelectorType == SelectorType.Umatch) //AHU
                {
                    //系统图/**************************************************************
                    ISheet sheetSys = wk.GetSheetAt(sheetIndex);
                    //取图
                    byte[] bytes = File.ReadAllBytes(rSys.m_Pipings.m_PipeDiagramFilePath);
                    // Umatch systems get the same two sheets, cells, names and anchor as VRF
                    // systems, and likewise advance the counter by two.
                    int pictureIdx = wk.AddPicture(bytes, PictureType.JPEG);
                    HSSFPatriarch director = (HSSFPatriarch)sheetSys.CreateDrawingPatriarch();

                    wk.SetSheetName(sheetIndex, rSys.m_SystemName + "-" + LanguageHelper.GetControlLanguage("RT0014"));
                    //第六段标题
                    SetCellValue(sheetSys, 2, 1, "6." + LanguageHelper.GetControlLanguage("R0054"));
                    //单位
                    SetCellValue(sheetSys, 4, 1, LanguageHelper.GetControlLanguage("R0064"));

                    //放置系统图
                    HSSFClientAnchor pictureAnchorSys = new HSSFClientAnchor(0, 0, 1023, 0, 0, 7, 2, 11);
                    HSSFPicture pictSys = (HSSFPicture)director.CreatePicture(pictureAnchorSys, pictureIdx);
                    //调整图片大小
                    SetPicSize(rSys.m_Pipings.m_PipeDiagramFilePath, pictSys);
                    sheetIndex++; //最后sheet序号自加
                    //配线图/******************************************************************
                    ISheet sheetWring = wk.GetSheetAt(sheetIndex);
                    //取图
                    byte[] bytesWring = File.ReadAllBytes(rSys.m_Wirings.m_WringDiagramFilePath);
                    int pictureIdxWring = wk.AddPicture(bytesWring, PictureType.JPEG);
                    HSSFPatriarch directorWring = (HSSFPatriarch)sheetWring.CreateDrawingPatriarch();

                    wk.SetSheetName(sheetIndex, rSys.m_SystemName + "-" + LanguageHelper.GetControlLanguage("RT0015"));
                    //第七段标题
                    SetCellValue(sheetWring, 2, 1, "7." + LanguageHelper.GetControlLanguage("R0055"));
                    //单位
                    SetCellValue(sheetWring, 4, 1, LanguageHelper.GetControlLanguage("R0064"));

                    //放置配线图
                    HSSFClientAnchor pictureAnchorWring = new HSSFClientAnchor(0, 0, 1023, 0, 0, 7, 2, 11);
                    HSSFPicture pictWring = (HSSFPicture)directorWring.CreatePicture(pictureAnchorWring, pictureIdxWring);
                    //调整图片大小
                    SetPicSize(rSys.m_Wirings.m_WringDiagramFilePath, pictWring);
                    sheetIndex++; //最后sheet序号自加
                }
                else if (rSys.m_SelectorType == SelectorType.RoofTop) //Free Cooling 的配线图
                {

                    //配线图/*************************************************************
                    ISheet sheetWring = wk.GetSheetAt(sheetIndex);
                    //取图
                    byte[] bytesWring = File.ReadAllBytes(rSys.m_Wirings.m_WringDiagramFilePath);
                    // RoofTop systems have no system-diagram sheet. Only m_Wirings is read here,
                    // and the wiring sheet takes the current index directly.
                    int pictureIdxWring = wk.AddPicture(bytesWring, PictureType.JPEG);
                    HSSFPatriarch directorWring = (HSSFPatriarch)sheetWring.CreateDrawingPatriarch();

                    wk.SetSheetName(sheetIndex, rSys.m_SystemName + "-" + LanguageHelper.GetControlLanguage("RT0015"));
                    //第七段标题
                    SetCellValue(sheetWring, 2, 1, "7." + LanguageHelper.GetControlLanguage("R0055"));
                    //单位
                    SetCellValue(sheetWring, 4, 1, LanguageHelper.GetControlLanguage("R0064"));

                    //放置配线图
                    HSSFClientAnchor pictureAnchorWring = new HSSFClientAnchor(0, 0, 1023, 0, 0, 7, 2, 11);
                    HSSFPicture pictWring = (HSSFPicture)directorWring.CreatePicture(pictureAnchorWring, pictureIdxWring);
                    //调整图片大小
                    SetPicSize(rSys.m_Wirings.m_WringDiagramFilePath, pictWring);
                    // Only one increment for RoofTop, matching its single sheet.
                    sheetIndex++; //最后sheet序号自加
                }
            }
        }

        /// <summary>
        /// 输出集中控制器接线图
        /// </summary>
        /// <param name="ReportInfos">报告信息</param>
        /// <param name="wk">工作簿</param>
        /// <param name="unit">单位</param>
        /// <param name="style">样式</param>
        /// <param name="font">字体</param>
        /// <param name="sheetIndex">sheet循环变量</param>
        private static void ExportControlDiagram(Report ReportInfos, HSSFWorkbook wk, PreferenceUnits unit, ICellStyle style, IFont font, ref int sheetIndex)
        {
            // Each entry of m_ControlGroupFilePath gets one sheet, in enumeration order: Key goes
            // into the sheet name and Value is the image file path. The counter continues from
            // wherever the caller left it, for example after ExportDiagram, and ends advanced by
            // the number of entries. An empty collection changes nothing.
            foreach (var ControlG in ReportInfos.m_ControlGroupFilePath)
            {
                //控制器接线图/****************************************
                ISheet sheetCG = wk.GetSheetAt(sheetIndex);
                //取图
                byte[] byteControl = File.ReadAllBytes(ControlG.Value);
                // The picture is added at workbook level and referenced by index, as with the
                // diagrams.
                int pictureCG = wk.AddPicture(byteControl, PictureType.JPEG);
                HSSFPatriarch directorCG = (HSSFPatriarch)sheetCG.CreateDrawingPatriarch();

                // The same RT0016 text serves both as the sheet-name suffix and as the section-8
                // title below.
                wk.SetSheetName(sheetIndex, ControlG.Key + "-" + LanguageHelper.GetControlLanguage("RT0016"));
                //第八段标题
                SetCellValue(sheetCG, 2, 1, "8." + LanguageHelper.GetControlLanguage("RT0016"));
                //单位
                SetCellValue(sheetCG, 4, 1, LanguageHelper.GetControlLanguage("R0064"));
                //放置控制器接线图
                HSSFClientAnchor pictureAnchorCG = new HSSFClientAnchor(0, 0, 1023, 0, 0, 7, 2, 11);
                // Same anchor range as the system and wiring diagrams, rows 7 to 11 over columns 0
                // to 2.
                HSSFPicture pictCG = (HSSFPicture)directorCG.CreatePicture(pictureAnchorCG, pictureCG);

                // The path given here is the same file whose bytes were read above.
                SetPicSize(ControlG.Value, pictCG);

                // Incremented once per entry, so whatever is written next follows the last
                // controller sheet.
                sheetIndex++; //最后sheet序号自加
            }
        }

        /// <summary>
        /// 输出模块机管路报告 7P和8P
        /// </summary>
        /// <param name="piping"></param>
        /// <param name="sheetPiping"></param>
        /// <param name="addRowNum"></param>
        /// <param name="unit"></param>
        private static void OutputPipingUmatchToexcel(Piping piping, ISheet sheetPiping, int addRowNum, PreferenceUnits unit)
        {
            //配管限制信息
            SetCellValue(sheetPiping, 15 + addRowNum, 6, unit.LengthUnitStr);//“6”为配管长度单位--两个
            // Rows 15 to 18, shifted by addRowNum, form a two-column block. Row 15 carries the
            // length unit in both column 6 and column 7, and rows 16 to 18 pair a piping value in
            // column 6 with one in column 7. With addRowNum 2 the block covers rows 17 to 20.
            // Unlike the other piping outputs, this one writes no section title and no remark.
            SetCellValue(sheetPiping, 15 + addRowNum, 7, unit.LengthUnitStr);//“7”为落差单位
            SetCellValue(sheetPiping, 16 + addRowNum, 6, piping.m_TotalPipeLength);//连接管长度实际值
            SetCellValue(sheetPiping, 16 + addRowNum, 7, piping.m_TotalLenth); //连接管长度当量值
            // The upper and lower rows follow the same column pairing as the length row:
            // m_OdusIdusUpper with m_MaxFallHeightUp, m_OdusIdusLower with m_MaxFallHeightDown.
            SetCellValue(sheetPiping, 17 + addRowNum, 6, piping.m_OdusIdusUpper);
            SetCellValue(sheetPiping, 17 + addRowNum, 7, piping.m_MaxFallHeightUp);
            SetCellValue(sheetPiping, 18 + addRowNum, 6, piping.m_OdusIdusLower);
            SetCellValue(sheetPiping, 18 + addRowNum, 7, piping.m_MaxFallHeightDown);
        }

        /// <summary>
        /// 输出模块机管路报告 4P非G制冷，3P G制冷
        /// </summary>
        /// <param name="piping"></param>
        /// <param name="sheetPiping"></param>
        /// <param name="addRowNum"></param>
        /// <param name="unit"></param>
        private static void OutputPipingHRToexcel(Piping piping, ISheet sheetPiping, int addRowNum, PreferenceUnits unit, bool IsIncludeRE)
        {
            // The section number depends only on IsIncludeRE: "4. " when true, "3. " when false.
            // For example, addRowNum 0 with IsIncludeRE true writes "4. " plus the RT0022 text at
            // row 23, column 1.
            if (IsIncludeRE)
            {
                SetCellValue(sheetPiping, 23 + addRowNum, 1, "4. " + LanguageHelper.GetControlLanguage("RT0022"));
            }
            else
            {
                SetCellValue(sheetPiping, 23 + addRowNum, 1, "3. " + LanguageHelper.GetControlLanguage("RT0022"));
            }
            //配管限制信息
            SetCellValue(sheetPiping, 24 + addRowNum, 10, LanguageHelper.GetControlLanguage("W12077") + "(" + unit.LengthUnitStr + ")");
            // Header row 24 labels column 10 with W12077 and column 13 with W12078, each followed
            // by the length unit string in parentheses. Rows 25 to 35 then put one value under
            // each heading per row.
            SetCellValue(sheetPiping, 24 + addRowNum, 13, LanguageHelper.GetControlLanguage("W12078") + "(" + unit.LengthUnitStr + ")");
            // The pairs in rows 25 to 35 are written unconditionally, whatever the piping values
            // hold.
            SetCellValue(sheetPiping, 25 + addRowNum, 10, piping.m_TotalPipeLength);
            SetCellValue(sheetPiping, 25 + addRowNum, 13, piping.m_TotalLenth);
            SetCellValue(sheetPiping, 26 + addRowNum, 10, piping.m_OudsIdusActualLength);
            SetCellValue(sheetPiping, 26 + addRowNum, 13, piping.m_MaxOdusToidusT);
            SetCellValue(sheetPiping, 27 + addRowNum, 10, piping.m_OudsIdusEquivalentLength);
            SetCellValue(sheetPiping, 27 + addRowNum, 13, piping.m_MaxOdusToidusF);
            SetCellValue(sheetPiping, 28 + addRowNum, 10, piping.m_IdusPipeLength);
            SetCellValue(sheetPiping, 28 + addRowNum, 13, piping.m_MaxLenthM);
            SetCellValue(sheetPiping, 29 + addRowNum, 10, piping.m_FirstBranchIdusPipeLength);
            SetCellValue(sheetPiping, 29 + addRowNum, 13, piping.m_MaxLenthH);
            SetCellValue(sheetPiping, 30 + addRowNum, 10, piping.m_OdusIdusUpper);
            SetCellValue(sheetPiping, 30 + addRowNum, 13, piping.m_MaxFallHeightUp);
            SetCellValue(sheetPiping, 31 + addRowNum, 10, piping.m_OdusIdusLower);
            SetCellValue(sheetPiping, 31 + addRowNum, 13, piping.m_MaxFallHeightDown);
            SetCellValue(sheetPiping, 32 + addRowNum, 10, piping.m_IdusGap);
            SetCellValue(sheetPiping, 32 + addRowNum, 13, piping.m_IdusFallHeight);
            SetCellValue(sheetPiping, 33 + addRowNum, 10, piping.m_MainPipeLength);
            SetCellValue(sheetPiping, 33 + addRowNum, 13, piping.m_FirstBranchLength);
            SetCellValue(sheetPiping, 34 + addRowNum, 10, piping.m_IdusBranchPipeLength);
            SetCellValue(sheetPiping, 34 + addRowNum, 13, piping.m_DMaxLengthBetweenIdacAndBranch);
            // Row 35 is the last unconditional data row in this layout. The 1P layout stops at row
            // 34 and puts its remark on row 35 instead.
            SetCellValue(sheetPiping, 35 + addRowNum, 10, piping.m_ModeCvertCombineToIDUPipeLength);
            SetCellValue(sheetPiping, 35 + addRowNum, 13, piping.m_ModeCvertCombineToIDU);


            //G系列制冷
            if (piping.m_G_ODUPipeLength != null)
            {
                // The G rows 36 to 41 are filled only when m_G_ODUPipeLength is non-null; that one
                // field decides for the whole group.
                SetCellValue(sheetPiping, 36 + addRowNum, 10, piping.m_G_ODUPipeLength);
                SetCellValue(sheetPiping, 36 + addRowNum, 13, piping.m_G_ODU);
                SetCellValue(sheetPiping, 37 + addRowNum, 10, piping.m_G_ModeCvertPipeLength);
                SetCellValue(sheetPiping, 37 + addRowNum, 13, piping.m_G_ModeCvert);
                SetCellValue(sheetPiping, 38 + addRowNum, 10, piping.m_G_FirstBranchPipeLength);
                SetCellValue(sheetPiping, 38 + addRowNum, 13, piping.m_G_FirstBranch);
                SetCellValue(sheetPiping, 39 + addRowNum, 10, piping.m_G_WaterTankPipeLength);
                SetCellValue(sheetPiping, 39 + addRowNum, 13, piping.m_G_WaterTank);
                // Rows 40 and 41 keep the same column pairing for the ODU and water-tank fall
                // values.
                SetCellValue(sheetPiping, 40 + addRowNum, 10, piping.m_G_ODUMaxFall);
                SetCellValue(sheetPiping, 40 + addRowNum, 13, piping.m_G_ODUFall);
                SetCellValue(sheetPiping, 41 + addRowNum, 10, piping.m_G_WaterTankMaxFall);
                SetCellValue(sheetPiping, 41 + addRowNum, 13, piping.m_G_WaterTankFall);

            }

            else//非G制冷的系统时候，显示空格
            {
                // Without G data, the same six rows still get "-" in both columns and are then
                // hidden. The template rows therefore stay in place, and the remark keeps its row
                // at 42 + addRowNum in both branches.
                SetCellValue(sheetPiping, 36 + addRowNum, 10, "-");
                SetCellValue(sheetPiping, 36 + addRowNum, 13, "-");
                // Height 0 collapses the row, so the "-" placeholders do not show in the sheet.
                sheetPiping.GetRow(36 + addRowNum).Height = 0;

                SetCellValue(sheetPiping, 37 + addRowNum, 10, "-");
                SetCellValue(sheetPiping, 37 + addRowNum, 13, "-");
                sheetPiping.GetRow(37 + addRowNum).Height = 0;

                SetCellValue(sheetPiping, 38 + addRowNum, 10, "-");
                SetCellValue(sheetPiping, 38 + addRowNum, 13, "-");
                sheetPiping.GetRow(38 + addRowNum).Height = 0;

                SetCellValue(sheetPiping, 39 + addRowNum, 10, "-");
                SetCellValue(sheetPiping, 39 + addRowNum, 13, "-");
                sheetPiping.GetRow(39 + addRowNum).Height = 0;

                SetCellValue(sheetPiping, 40 + addRowNum, 10, "-");
                SetCellValue(sheetPiping, 40 + addRowNum, 13, "-");
                sheetPiping.GetRow(40 + addRowNum).Height = 0;

                SetCellValue(sheetPiping, 41 + addRowNum, 10, "-");
                SetCellValue(sheetPiping, 41 + addRowNum, 13, "-");
                sheetPiping.GetRow(41 + addRowNum).Height = 0;
            }
            // The remark goes in column 1 below the G block, whether that block is shown or
            // hidden. For example, addRowNum 5 puts it at row 47.
            SetCellValue(sheetPiping, 42 + addRowNum, 1, GetPipingRemark());
        }


        /// <summary>
        /// 输出1P管路信息
        /// </summary>
        /// <param name="piping"></param>
        /// <param name="sheetPiping"></param>
        /// <param name="addRowNum"></param>
        /// <param name="unit"></param>
        private static void OutputPiping1Toexcel(Piping piping, ISheet sheetPiping, int addRowNum, PreferenceUnits unit, bool IsIncludeRE)
        {
            // Same title rule as the other piping outputs: "4. " with IsIncludeRE, otherwise "3.
            // ", at row 23 + addRowNum.
            if (IsIncludeRE)
            {
                SetCellValue(sheetPiping, 23 + addRowNum, 1, "4. " + LanguageHelper.GetControlLanguage("RT0022"));
            }
            else
            {
                SetCellValue(sheetPiping, 23 + addRowNum, 1, "3. " + LanguageHelper.GetControlLanguage("RT0022"));
            }
            //配管限制信息
            SetCellValue(sheetPiping, 24 + addRowNum, 9, LanguageHelper.GetControlLanguage("W12077") + "(" + unit.LengthUnitStr + ")");
            // This layout sits one column further left than the HR one, using columns 9 and 12
            // instead of 10 and 13. It keeps the same rows 24 to 34 and the same field pairing up
            // to m_DMaxLengthBetweenIdacAndBranch.
            SetCellValue(sheetPiping, 24 + addRowNum, 12, LanguageHelper.GetControlLanguage("W12078") + "(" + unit.LengthUnitStr + ")");
            // Row 25 pairs m_TotalPipeLength with m_TotalLenth, as in the HR and Umatch outputs.
            SetCellValue(sheetPiping, 25 + addRowNum, 9, piping.m_TotalPipeLength);
            SetCellValue(sheetPiping, 25 + addRowNum, 12, piping.m_TotalLenth);
            SetCellValue(sheetPiping, 26 + addRowNum, 9, piping.m_OudsIdusActualLength);
            SetCellValue(sheetPiping, 26 + addRowNum, 12, piping.m_MaxOdusToidusT);
            SetCellValue(sheetPiping, 27 + addRowNum, 9, piping.m_OudsIdusEquivalentLength);
            SetCellValue(sheetPiping, 27 + addRowNum, 12, piping.m_MaxOdusToidusF);
            SetCellValue(sheetPiping, 28 + addRowNum, 9, piping.m_IdusPipeLength);
            SetCellValue(sheetPiping, 28 + addRowNum, 12, piping.m_MaxLenthM);
            SetCellValue(sheetPiping, 29 + addRowNum, 9, piping.m_FirstBranchIdusPipeLength);
            SetCellValue(sheetPiping, 29 + addRowNum, 12, piping.m_MaxLenthH);
            SetCellValue(sheetPiping, 30 + addRowNum, 9, piping.m_OdusIdusUpper);
            SetCellValue(sheetPiping, 30 + addRowNum, 12, piping.m_MaxFallHeightUp);
            SetCellValue(sheetPiping, 31 + addRowNum, 9, piping.m_OdusIdusLower);
            SetCellValue(sheetPiping, 31 + addRowNum, 12, piping.m_MaxFallHeightDown);
            SetCellValue(sheetPiping, 32 + addRowNum, 9, piping.m_IdusGap);
            SetCellValue(sheetPiping, 32 + addRowNum, 12, piping.m_IdusFallHeight);
            SetCellValue(sheetPiping, 33 + addRowNum, 9, piping.m_MainPipeLength);
            SetCellValue(sheetPiping, 33 + addRowNum, 12, piping.m_FirstBranchLength);
            SetCellValue(sheetPiping, 34 + addRowNum, 9, piping.m_IdusBranchPipeLength);
            SetCellValue(sheetPiping, 34 + addRowNum, 12, piping.m_DMaxLengthBetweenIdacAndBranch);

            // There is no row-35 data and no G block, so the remark comes right after row 34,
            // using GetPipingRemark like the HR layout.
            SetCellValue(sheetPiping, 35 + addRowNum, 1, GetPipingRemark());
        }

        /// <summary>
        /// 输出2P管路信息
        /// </summary>
        /// <param name="piping2"></param>
        /// <param name="sheetPiping"></param>
        /// <param name="addRowNum"></param>
        /// <param name="unit"></param>
        private static void OutputPiping2Toexcel(Piping2 piping2, ISheet sheetPiping, int addRowNum, PreferenceUnits unit, bool IsIncludeRE)
        {
            // Same section-number rule as the other outputs, driven only by IsIncludeRE.
            if (IsIncludeRE)
            {
                SetCellValue(sheetPiping, 23 + addRowNum, 1, "4. " + LanguageHelper.GetControlLanguage("RT0022"));
            }
            else
            {
                SetCellValue(sheetPiping, 23 + addRowNum, 1, "3. " + LanguageHelper.GetControlLanguage("RT0022"));
            }
            //配管限制信息

            SetCellValue(sheetPiping, 24 + addRowNum, 10, LanguageHelper.GetControlLanguage("W12077") + "(" + unit.LengthUnitStr + ")");
            // Columns 10 and 13 match the HR layout, but the fields come from Piping2, and rows 28
            // to 31 differ from both Piping layouts.
            SetCellValue(sheetPiping, 24 + addRowNum, 13, LanguageHelper.GetControlLanguage("W12078") + "(" + unit.LengthUnitStr + ")");
            // The first value row uses m_ITlengthStr where the Piping layouts use
            // m_TotalPipeLength.
            SetCellValue(sheetPiping, 25 + addRowNum, 10, piping2.m_ITlengthStr);
            SetCellValue(sheetPiping, 25 + addRowNum, 13, piping2.m_TotalLenth);
            SetCellValue(sheetPiping, 26 + addRowNum, 10, piping2.m_OudsIdusActualLength);
            SetCellValue(sheetPiping, 26 + addRowNum, 13, piping2.m_MaxOdusToidusT);
            SetCellValue(sheetPiping, 27 + addRowNum, 10, piping2.m_OudsIdusEquivalentLength);
            SetCellValue(sheetPiping, 27 + addRowNum, 13, piping2.m_MaxOdusToidusF);
            // Rows 28 to 31 take, in turn, m_LenOdusTranslator, m_FallHeiOdusTranslator,
            // m_LenTranslatorWaterTank and m_FallHeiTranslatorWaterTank, each next to its own
            // column-13 value.
            SetCellValue(sheetPiping, 28 + addRowNum, 10, piping2.m_LenOdusTranslator);
            SetCellValue(sheetPiping, 28 + addRowNum, 13, piping2.m_DFirstLength);
            SetCellValue(sheetPiping, 29 + addRowNum, 10, piping2.m_FallHeiOdusTranslator);
            SetCellValue(sheetPiping, 29 + addRowNum, 13, piping2.m_FallHOdusToTranOrGen);
            SetCellValue(sheetPiping, 30 + addRowNum, 10, piping2.m_LenTranslatorWaterTank);
            SetCellValue(sheetPiping, 30 + addRowNum, 13, piping2.m_WaterTankLength);
            SetCellValue(sheetPiping, 31 + addRowNum, 10, piping2.m_FallHeiTranslatorWaterTank);
            SetCellValue(sheetPiping, 31 + addRowNum, 13, piping2.m_FallHTranOrGenToWtank);
            // Rows 32 to 35 carry the branch length and the three fall-height pairs, in the same
            // order as the 3P layout's rows 28 to 31.
            SetCellValue(sheetPiping, 32 + addRowNum, 10, piping2.m_FirtBrachLastIdus);
            SetCellValue(sheetPiping, 32 + addRowNum, 13, piping2.m_LenFmFirstBrchToIdus);
            SetCellValue(sheetPiping, 33 + addRowNum, 10, piping2.m_FallHeiUpIdusOdus);
            SetCellValue(sheetPiping, 33 + addRowNum, 13, piping2.m_MaxFallHeightUp);
            SetCellValue(sheetPiping, 34 + addRowNum, 10, piping2.m_FallHeiDownIdusOdus);
            SetCellValue(sheetPiping, 34 + addRowNum, 13, piping2.m_MaxFallHeightDown);
            SetCellValue(sheetPiping, 35 + addRowNum, 10, piping2.m_FallHeiUpIdusIdus);
            SetCellValue(sheetPiping, 35 + addRowNum, 13, piping2.m_IdusFallHeight);
            // The remark at 36 + addRowNum comes from GetWaterTPipingRemark rather than
            // GetPipingRemark; the 3P output uses the same text.
            SetCellValue(sheetPiping, 36 + addRowNum, 1, GetWaterTPipingRemark());
        }

        /// <summary>
        /// 输出3P管路信息
        /// </summary>
        /// <param name="piping3"></param>
        /// <param name="sheetPiping"></param>
        /// <param name="addRowNum"></param>
        /// <param name="unit"></param>
        private static void OutputPiping3Toexcel(Piping3 piping3, ISheet sheetPiping, int addRowNum, PreferenceUnits unit, bool IsIncludeRE)
        {
            // Same section-number rule as the other outputs, driven only by IsIncludeRE.
            if (IsIncludeRE)
            {
                SetCellValue(sheetPiping, 23 + addRowNum, 1, "4. " + LanguageHelper.GetControlLanguage("RT0022"));
            }
            else
            {
                SetCellValue(sheetPiping, 23 + addRowNum, 1, "3. " + LanguageHelper.GetControlLanguage("RT0022"));
            }
            //配管限制信息

            SetCellValue(sheetPiping, 24 + addRowNum, 10, LanguageHelper.GetControlLanguage("W12077") + "(" + unit.LengthUnitStr + ")");
            // Same header row and columns as the 2P layout, but Piping3 fills one more data row,
            // so values run from row 25 to row 36.
            SetCellValue(sheetPiping, 24 + addRowNum, 13, LanguageHelper.GetControlLanguage("W12078") + "(" + unit.LengthUnitStr + ")");
            // As in the 2P layout, the first value row uses m_ITlengthStr.
            SetCellValue(sheetPiping, 25 + addRowNum, 10, piping3.m_ITlengthStr);
            SetCellValue(sheetPiping, 25 + addRowNum, 13, piping3.m_TotalLenth);
            SetCellValue(sheetPiping, 26 + addRowNum, 10, piping3.m_OudsIdusActualLength);
            SetCellValue(sheetPiping, 26 + addRowNum, 13, piping3.m_MaxOdusToidusT);
            SetCellValue(sheetPiping, 27 + addRowNum, 10, piping3.m_OudsIdusEquivalentLength);
            SetCellValue(sheetPiping, 27 + addRowNum, 13, piping3.m_MaxOdusToidusF);
            SetCellValue(sheetPiping, 28 + addRowNum, 10, piping3.m_FirtBrachLastIdus);
            SetCellValue(sheetPiping, 28 + addRowNum, 13, piping3.m_LenFmFirstBrchToIdus);
            SetCellValue(sheetPiping, 29 + addRowNum, 10, piping3.m_FallHeiUpIdusOdus);
            SetCellValue(sheetPiping, 29 + addRowNum, 13, piping3.m_MaxFallHeightUp);
            SetCellValue(sheetPiping, 30 + addRowNum, 10, piping3.m_FallHeiDownIdusOdus);
            SetCellValue(sheetPiping, 30 + addRowNum, 13, piping3.m_MaxFallHeightDown);
            SetCellValue(sheetPiping, 31 + addRowNum, 10, piping3.m_FallHeiUpIdusIdus);
            SetCellValue(sheetPiping, 31 + addRowNum, 13, piping3.m_IdusFallHeight);
            // Rows 32 to 36 take the entries with Generator in their names. Column 13 reuses field
            // names shared with Piping2, such as m_FallHOdusToTranOrGen and
            // m_FallHTranOrGenToWtank.
            SetCellValue(sheetPiping, 32 + addRowNum, 10, piping3.m_FallHeiOdusGenerator);
            SetCellValue(sheetPiping, 32 + addRowNum, 13, piping3.m_FallHOdusToTranOrGen);
            SetCellValue(sheetPiping, 33 + addRowNum, 10, piping3.m_FallHeiGeneratorWaterTank);
            SetCellValue(sheetPiping, 33 + addRowNum, 13, piping3.m_FallHTranOrGenToWtank);
            SetCellValue(sheetPiping, 34 + addRowNum, 10, piping3.m_LenOdusGenerator);
            SetCellValue(sheetPiping, 34 + addRowNum, 13, piping3.m_LenFmOdusToGenor);
            SetCellValue(sheetPiping, 35 + addRowNum, 10, piping3.m_LenGeneratorWaterTank);
            SetCellValue(sheetPiping, 35 + addRowNum, 13, piping3.m_WaterTankLength);
            SetCellValue(sheetPiping, 36 + addRowNum, 10, piping3.m_LenFistBrchGenerator);
            SetCellValue(sheetPiping, 36 + addRowNum, 13, piping3.m_LenFrmGatorToFstBrnch);
            // The remark lands at 37 + addRowNum, one row below the 2P remark because of the extra
            // row 36.
            SetCellValue(sheetPiping, 37 + addRowNum, 1, GetWaterTPipingRemark());
        }
    }
}
