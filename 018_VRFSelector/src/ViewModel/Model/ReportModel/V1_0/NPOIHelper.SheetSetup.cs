/*
 * Builds the per-system sheets of an Excel report from a template workbook and fills the
 * template's fixed labels with localized text. SetSheetClone appends copies of template sheets for
 * each system, wiring group and control group, then deletes the template sheets, so the copies
 * move down into their places. ExportUmatchSysInfo and ExportRoofTopSysInfo walk sheets by
 * position. They share a caller-owned ref sheetIndex counter, write each matching system and
 * rename its sheet. ReSetExcelContent picks a label writer by exact template sheet name, and
 * ExportPipingLimita routes a piping object to the writer for its kind.
 */
using VRFCommon;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.Streaming;
using System;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    public partial class NPOIHelper
    {
        /// <summary>
        /// 导出配管信息表
        /// </summary>
        private static void ExportPipingLimita(Pipings piping, ISheet Piping, int addRowNum, PreferenceUnits unit, bool IsIncludeRE)
        {
            // Dispatch uses the stored m_PipeType, not the object's runtime class. Each branch
            // casts with `as`, which yields null when the object is not that class, so m_PipeType
            // must match the concrete type of the object.
            switch (piping.m_PipeType)
            {
                case Pipetype.Piping: //配管信息写入excel
                    Piping pip = piping as Piping;
                    // Within plain Piping, HR_Q and HR_VQ both use the HR writer, matching the
                    // "Piping HR" sheet that SetSheetClone copies for those types. Every other
                    // system type uses OutputPiping1Toexcel.
                    switch (piping.m_PipeSysType)
                    {
                        case VRFModel.Enum.PipingSysType.HR_Q:
                        case VRFModel.Enum.PipingSysType.HR_VQ:
                            OutputPipingHRToexcel(pip, Piping, addRowNum, unit, IsIncludeRE);
                            break;
                        default:
                            OutputPiping1Toexcel(pip, Piping, addRowNum, unit, IsIncludeRE);
                            break;
                    }
                    break;

                case Pipetype.Piping2:  //配管信息写入excel
                    Piping2 pip2 = piping as Piping2;
                    OutputPiping2Toexcel(pip2, Piping, addRowNum, unit, IsIncludeRE);
                    break;

                case Pipetype.Piping3:   //配管信息写入excel
                    Piping3 pip3 = piping as Piping3;
                    OutputPiping3Toexcel(pip3, Piping, addRowNum, unit, IsIncludeRE);
                    break;

                case Pipetype.Piping4:    //配管信息写入excel
                    Piping4 pip4 = piping as Piping4;
                    OutputPiping4Toexcel(pip4, Piping, addRowNum, unit, IsIncludeRE);
                    break;

                // Any other pipe kind writes nothing and returns without error.
                default:
                    break;
            }
        }

        /// <summary>
        /// 导出 设计方案 信息
        /// </summary>
        public static void ExportUmatchSysInfo(Report ReportInfo, HSSFWorkbook wk, PreferenceUnits unit, ICellStyle style, IFont font, ref int sheetIndex)
        {
            //遍历系统信息
            for (int i = 0; i < ReportInfo.m_ReportSys.Count; i++)
            {
                // Only Umatch systems use a sheet. Other systems are skipped without moving
                // sheetIndex, so the index counts Umatch systems only. Example: systems [VRF,
                // Umatch, Umatch] with sheetIndex 5 on entry write sheets 5 and 6, and sheetIndex
                // is 7 on return.
                if (ReportInfo.m_ReportSys[i].m_SelectorType != SelectorType.Umatch)
                {
                    continue;
                }
                // The sheet is found by position, not by name. The caller must set sheetIndex to
                // the sheet that belongs to the first Umatch system in m_ReportSys order.
                ISheet SearchSysSelectionSheet = wk.GetSheetAt(sheetIndex);//获得 Systems Selection 的sheet
                OutputUmatchSystemProposalToexcel(ReportInfo.m_ReportSys[i], SearchSysSelectionSheet, unit, style, font);
                // The sheet is renamed after it is written. The new name is the system name, "-",
                // and the localized R0155 text. Sheet names within a workbook must be unique, so
                // two Umatch systems need different m_SystemName values.
                wk.SetSheetName(sheetIndex, ReportInfo.m_ReportSys[i].m_SystemName + "-" + VRFSelector.Common.LanguageHelper.GetControlLanguage("R0155"));

                // Because sheetIndex is passed by ref, the caller gets back the next unused
                // position and can pass it straight to the next export step.
                sheetIndex = sheetIndex + 1;
            }
        }

        /// <summary>
        /// 导出 RoofTop 系统 信息
        /// </summary>
        public static void ExportRoofTopSysInfo(Report ReportInfo, HSSFWorkbook wk, PreferenceUnits unit, ICellStyle style, IFont font, ref int sheetIndex)
        {
            //遍历系统信息
            for (int i = 0; i < ReportInfo.m_ReportSys.Count; i++)
            {
                // Same scheme as the Umatch export: only RoofTop systems use a sheet and advance
                // sheetIndex. Other selector types leave it unchanged.
                if (ReportInfo.m_ReportSys[i].m_SelectorType != SelectorType.RoofTop)
                {
                    continue;
                }
                // Sheet taken by position; sheetIndex must already point at the sheet for the
                // first RoofTop system.
                ISheet SearchSysSelectionSheet = wk.GetSheetAt(sheetIndex);//获得 Systems Selection 的sheet
                OutputRoofTopSystemProposalToexcel(ReportInfo.m_ReportSys[i], SearchSysSelectionSheet, unit, style, font);
                // Same naming rule as the Umatch sheets: system name, "-", localized R0155. Names
                // must not collide with any other sheet name.
                wk.SetSheetName(sheetIndex, ReportInfo.m_ReportSys[i].m_SystemName + "-" + VRFSelector.Common.LanguageHelper.GetControlLanguage("R0155"));
                
                // Moves one step per RoofTop system so the next matching system writes to the
                // following sheet.
                sheetIndex = sheetIndex + 1;
            }
        }

        /// <summary>
        /// CloneSheet appends each copy at the end of the workbook, so the clone order below sets
        /// the final sheet order. That order is per-system proposal and detail sheets, then wiring
        /// group info, then control group info, then per-system diagrams, then central control
        /// diagrams. Removing the template sheets last moves these copies down to the front.
        /// </summary>
        private static void SetSheetClone(HSSFWorkbook wk, Report ReportInfo)
        {
            // Any failure during cloning or removal is printed to the console and then passed on
            // to the caller.
            try
            {
                //遍历系统信息,在project proposal中添加System Proposal,添加配管信息
                for (int i = 0; i < ReportInfo.m_ReportSys.Count; i++)
                {
                    // A Umatch system gets one proposal sheet in this pass. Its diagram sheets are
                    // added in the second pass below.
                    if (ReportInfo.m_ReportSys[i].m_SelectorType == SelectorType.Umatch)
                    {
                        ISheet SearchSysSelectionSheet = wk.CloneSheet(wk.GetSheetIndex("Umatch Proposal"));
                    }
                    else if (ReportInfo.m_ReportSys[i].m_SelectorType == SelectorType.RoofTop)
                    {
                        // A RoofTop system also gets one proposal sheet here and only a wiring
                        // diagram later.
                        ISheet SearchSysSelectionSheet = wk.CloneSheet(wk.GetSheetIndex("RoofTop Proposal"));
                    }
                    else if (ReportInfo.m_ReportSys[i].m_SelectorType == SelectorType.VRF)
                    {
                        // A VRF system gets System, IDU, one piping sheet, Wiring, Refrigerant and
                        // one proposal sheet, in that order. That is six sheets, or five when its
                        // pipe kind matches no case.
                        ISheet SysSheet = wk.CloneSheet(wk.GetSheetIndex("System"));
                        ISheet IDUSheet = wk.CloneSheet(wk.GetSheetIndex("IDU"));

                        // The piping sheet choice follows the same branches as ExportPipingLimita,
                        // so each system's piping writer has a sheet laid out for it. A pipe kind
                        // outside these cases adds no piping sheet.
                        switch (ReportInfo.m_ReportSys[i].m_Pipings.m_PipeType)
                        {
                            case Pipetype.Piping:   //添加Piping或Piping HR的sheet
                                switch (ReportInfo.m_ReportSys[i].m_Pipings.m_PipeSysType)
                                {
                                    case VRFModel.Enum.PipingSysType.HR_Q:
                                    case VRFModel.Enum.PipingSysType.HR_VQ:
                                        ISheet PipingSheetHR = wk.CloneSheet(wk.GetSheetIndex("Piping HR"));
                                        break;
                                    default:
                                        ISheet PipingSheet = wk.CloneSheet(wk.GetSheetIndex("Piping"));
                                        break;
                                }
                                break;
                            case Pipetype.Piping2:  //添加Piping 2的sheet
                                ISheet PipingBC2Sheet = wk.CloneSheet(wk.GetSheetIndex("Piping 2"));
                                break;
                            case Pipetype.Piping3:  //添加Piping 3的sheet
                                ISheet PipingBC3Sheet = wk.CloneSheet(wk.GetSheetIndex("Piping 3"));
                                break;
                            case Pipetype.Piping4:  //添加Piping 4的sheet
                                ISheet PipingBC4Sheet = wk.CloneSheet(wk.GetSheetIndex("Piping 4"));
                                break;
                        }

                        ISheet WiringSheet = wk.CloneSheet(wk.GetSheetIndex("Wiring"));
                        ISheet RefrigerantSheet = wk.CloneSheet(wk.GetSheetIndex("Refrigerant"));

                        // The price flag picks which System Proposal template is copied. The same
                        // flag later decides which projectProposal template is deleted.
                        if (configInfo.IsShowPrice())   //如果显示单价
                        {
                            ISheet SysProposalSheet = wk.CloneSheet(wk.GetSheetIndex("System Proposal"));
                        }
                        else
                        {
                            ISheet SysProposalSheet1 = wk.CloneSheet(wk.GetSheetIndex("System Proposal_1"));
                        }
                    }
                }

                // One "Wiring Group Info" copy per wiring group. Only the number of groups matters
                // here; the item itself is not read.
                foreach (ReportWiringGroup item in ReportInfo.m_WiringGroup)
                {
                    ISheet SearchSysSelectionSheet = wk.CloneSheet(wk.GetSheetIndex("Wiring Group Info"));
                }

                // One "Central Control Group Info" copy per control group, again counted, not
                // read.
                foreach (ReportControlGroup item in ReportInfo.m_ControlGroup)
                {
                    ISheet SearchSysSelectionSheet = wk.CloneSheet(wk.GetSheetIndex("Central Control Group Info"));
                }

                //遍历系统信息,在project proposal中添加系统配管图、系统配线图
                for (int i = 0; i < ReportInfo.m_ReportSys.Count; i++)
                {
                    // Second pass: Umatch and VRF systems get a piping diagram and a wiring
                    // diagram, while RoofTop gets only a wiring diagram. A system's detail sheets
                    // and its diagrams are therefore separated by the group info sheets, not
                    // adjacent.
                    if (ReportInfo.m_ReportSys[i].m_SelectorType == SelectorType.Umatch)
                    {
                        ISheet PipingDiaSheet = wk.CloneSheet(wk.GetSheetIndex("Piping Diagram"));   //添加系统配管图sheet
                        ISheet WiringDiaSheet = wk.CloneSheet(wk.GetSheetIndex("Wiring Diagram"));   //添加系统配线图sheet
                    }
                    else if (ReportInfo.m_ReportSys[i].m_SelectorType == SelectorType.RoofTop)
                    {
                        ISheet WiringDiaSheet = wk.CloneSheet(wk.GetSheetIndex("Wiring Diagram"));   //添加系统配线图sheet
                    }
                    else if (ReportInfo.m_ReportSys[i].m_SelectorType == SelectorType.VRF)
                    {
                        ISheet PipingDiaSheet = wk.CloneSheet(wk.GetSheetIndex("Piping Diagram"));   //添加系统配管图sheet
                        ISheet WiringDiaSheet = wk.CloneSheet(wk.GetSheetIndex("Wiring Diagram"));   //添加系统配线图sheet
                    }
                }

                //在project proposal中添加中控图
                foreach (ReportControlGroup item in ReportInfo.m_ControlGroup)
                {
                    // One central control diagram sheet per control group, placed after every
                    // system diagram.
                    ISheet PipingControlGroupSheet = wk.CloneSheet(wk.GetSheetIndex("Central Control Diagrams"));   //添加中控图sheet
                }

                //删除示例信息的sheet
                if (configInfo.IsShowPrice())
                {
                    // With prices shown, the reduced projectProposal_1 is removed and
                    // projectProposal is kept. Otherwise projectProposal is removed and
                    // projectProposal_1 kept.
                    wk.RemoveSheetAt(wk.GetSheetIndex("projectProposal_1"));
                }
                else
                {
                    wk.RemoveSheetAt(wk.GetSheetIndex("projectProposal"));
                }

                // Templates are removed only after all cloning, because the CloneSheet calls above
                // find them by name. Each removal looks the index up by name again, since deleting
                // a sheet shifts the positions of every sheet after it.
                wk.RemoveSheetAt(wk.GetSheetIndex("System"));
                wk.RemoveSheetAt(wk.GetSheetIndex("IDU"));
                wk.RemoveSheetAt(wk.GetSheetIndex("Piping"));
                wk.RemoveSheetAt(wk.GetSheetIndex("Piping HR"));
                wk.RemoveSheetAt(wk.GetSheetIndex("Piping 2"));
                wk.RemoveSheetAt(wk.GetSheetIndex("Piping 3"));
                wk.RemoveSheetAt(wk.GetSheetIndex("Piping 4"));
                wk.RemoveSheetAt(wk.GetSheetIndex("Wiring"));
                wk.RemoveSheetAt(wk.GetSheetIndex("Refrigerant"));
                // Both System Proposal templates are removed whichever one was copied, leaving
                // only the per-system copies.
                wk.RemoveSheetAt(wk.GetSheetIndex("System Proposal"));
                wk.RemoveSheetAt(wk.GetSheetIndex("System Proposal_1"));
                wk.RemoveSheetAt(wk.GetSheetIndex("Wiring Group Info"));
                wk.RemoveSheetAt(wk.GetSheetIndex("Central Control Group Info"));
                wk.RemoveSheetAt(wk.GetSheetIndex("Piping Diagram"));
                wk.RemoveSheetAt(wk.GetSheetIndex("Wiring Diagram"));
                wk.RemoveSheetAt(wk.GetSheetIndex("Central Control Diagrams"));
                wk.RemoveSheetAt(wk.GetSheetIndex("Umatch Proposal"));
                wk.RemoveSheetAt(wk.GetSheetIndex("RoofTop Proposal"));

            }
            catch (Exception ex)
            {
                // The bare `throw` rethrows the same exception with its original stack trace after
                // it is printed.
                Console.WriteLine(ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Walks the sheets at positions 0 through 22, 23 in all, so the workbook must hold at
        /// least that many sheets. Each sheet whose exact name is a template name gets its
        /// localized labels. Sheets with other names, and "Umatch Proposal", are left unchanged. A
        /// copy made by CloneSheet holds the sheet's content at the time of copying, so labels set
        /// here reach the copies only if this runs before SetSheetClone.
        /// </summary>
        private static void ReSetExcelContent(HSSFWorkbook wk, PreferenceUnits unit)
        {
            // The upper bound is a fixed position count, not wk.NumberOfSheets, so sheets after
            // position 22 are never visited.
            for (int i = 0; i <= 22; i++)
            {
                ISheet sheet = wk.GetSheetAt(i);

                //根据Sheet名加载不同的模板
                switch (sheet.SheetName)
                {
                    case "Cover":
                        ReSetCoverContent(sheet);
                        break;
                    case "Catalog":
                        ReSetCatalogContent(sheet);
                        break;
                    case "Abbreviations":
                        ReSetAbbreviationsContent(sheet);
                        break;
                    case "projectProposal":
                        ReSetprojectProposalContent(sheet);
                        break;
                    case "projectProposal_1":
                        ReSetprojectProposal_1Content(sheet);
                        break;
                    case "System":
                        ReSetSystemContent(sheet, unit);
                        break;
                    case "IDU":
                        ReSetIDUContent(sheet, unit);
                        break;
                    case "Piping":
                        ReSetPipingContent(sheet, unit);
                        break;
                    case "Piping HR":
                        ReSetPipingHRContent(sheet, unit);
                        break;
                    case "Piping 2":
                        ReSetPiping2Content(sheet, unit);
                        break;
                    case "Piping 3":
                        ReSetPiping3Content(sheet, unit);
                        break;
                    case "Piping 4":
                        ReSetPiping4Content(sheet, unit);
                        break;
                    case "Wiring":
                        ReSetWiringContent(sheet, unit);
                        break;
                    case "Refrigerant":
                        ReSetRefrigerantContent(sheet, unit);
                        break;
                    case "System Proposal":
                        ReSetSystemProposalContent(sheet);
                        break;
                    case "System Proposal_1":
                        ReSetSystemProposal_1Content(sheet);
                        break;
                    case "Wiring Group Info":
                        ReSetWiringGroupInfoContent(sheet);
                        break;
                    case "Central Control Group Info":
                        ReSetCentralControlGroupInfoContent(sheet);
                        break;
                    case "Piping Diagram":
                        ReSetPipingDiagramContent(sheet);
                        break;
                    case "Wiring Diagram":
                        ReSetWiringDiagramContent(sheet);
                        break;
                    case "Central Control Diagrams":
                        ReSetCentralControlDiagramsContent(sheet);
                        break;
                    // The Umatch template has a case but no label writer, so its text stays as
                    // stored in the template.
                    case "Umatch Proposal":
                        break;
                    case "RoofTop Proposal":
                        ReSetRoofTopProposalContent(sheet, unit);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// 重新设置cover模板中的内容
        /// </summary>
        /// <param name="sheet">cover模板Sheet</param>
        private static void ReSetCoverContent(ISheet sheet)
        {
            // The cover's logo cell gets the product name from configInfo.SoftName(); every other
            // cell gets a localized label. Keys W20012, W20023 and W20013 are written twice, at
            // rows 23–25 and 27–29, to fill two parallel blocks with the same captions.
            SetCellValue(sheet, 1, 5, configInfo.SoftName(), null);//置顶页的Logo名称
            SetCellValue(sheet, 11, 1, VRFSelector.Common.LanguageHelper.GetControlLanguage("W12134"), null);
            SetCellValue(sheet, 18, 2, VRFSelector.Common.LanguageHelper.GetControlLanguage("W20002"), null);
            SetCellValue(sheet, 18, 5, VRFSelector.Common.LanguageHelper.GetControlLanguage("W20004"), null);
            SetCellValue(sheet, 20, 2, VRFSelector.Common.LanguageHelper.GetControlLanguage("W20021"), null);
            SetCellValue(sheet, 23, 2, VRFSelector.Common.LanguageHelper.GetControlLanguage("W20022"), null);
            SetCellValue(sheet, 23, 5, VRFSelector.Common.LanguageHelper.GetControlLanguage("W20012"), null);
            SetCellValue(sheet, 24, 5, VRFSelector.Common.LanguageHelper.GetControlLanguage("W20023"), null);
            SetCellValue(sheet, 25, 2, VRFSelector.Common.LanguageHelper.GetControlLanguage("W20013"), null);
            SetCellValue(sheet, 27, 2, VRFSelector.Common.LanguageHelper.GetControlLanguage("W20039"), null);
            SetCellValue(sheet, 27, 5, VRFSelector.Common.LanguageHelper.GetControlLanguage("W20012"), null);
            SetCellValue(sheet, 28, 5, VRFSelector.Common.LanguageHelper.GetControlLanguage("W20023"), null);
            SetCellValue(sheet, 29, 2, VRFSelector.Common.LanguageHelper.GetControlLanguage("W20013"), null);
        }

        /// <summary>
        /// 重新设置Catalog模板中的内容
        /// </summary>
        /// <param name="sheet">Catalog模板Sheet</param>
        private static void ReSetCatalogContent(ISheet sheet)
        {
            // Chapter numbers are literal prefixes joined to the localized text, for example "2.1
            // " plus the W12034 text at row 9. The same key and prefix pairs appear as headings on
            // projectProposal ("2.1 " W12034) and System ("3 " W12033). Renumbering a chapter here
            // means changing those sheets too.
            SetCellValue(sheet, 3, 1, VRFSelector.Common.LanguageHelper.GetControlLanguage("R0058"), null);
            SetCellValue(sheet, 6, 2, "1. " + VRFSelector.Common.LanguageHelper.GetControlLanguage("R001"), null);
            SetCellValue(sheet, 8, 2, "2. " + VRFSelector.Common.LanguageHelper.GetControlLanguage("R002"), null);
            SetCellValue(sheet, 9, 3, "2.1 " + VRFSelector.Common.LanguageHelper.GetControlLanguage("W12034"), null);
            SetCellValue(sheet, 10, 3, "2.2 " + VRFSelector.Common.LanguageHelper.GetControlLanguage("RT0017"), null);
            SetCellValue(sheet, 11, 3, "2.3 " + VRFSelector.Common.LanguageHelper.GetControlLanguage("RT0027"), null);
            SetCellValue(sheet, 13, 2, "3. " + VRFSelector.Common.LanguageHelper.GetControlLanguage("W12033"), null);
            SetCellValue(sheet, 14, 3, "3.1 " + VRFSelector.Common.LanguageHelper.GetControlLanguage("RT0025"), null);
            SetCellValue(sheet, 15, 3, "3.2 " + VRFSelector.Common.LanguageHelper.GetControlLanguage("RT0011"), null);
            SetCellValue(sheet, 16, 3, "3.3 " + VRFSelector.Common.LanguageHelper.GetControlLanguage("RT0012"), null);
            SetCellValue(sheet, 17, 3, "3.4 " + VRFSelector.Common.LanguageHelper.GetControlLanguage("W60003"), null);
            SetCellValue(sheet, 18, 3, "3.5 " + VRFSelector.Common.LanguageHelper.GetControlLanguage("W60004"), null);
            SetCellValue(sheet, 19, 3, "3.6 " + VRFSelector.Common.LanguageHelper.GetControlLanguage("R0088"), null);
            SetCellValue(sheet, 20, 3, "3.7 " + VRFSelector.Common.LanguageHelper.GetControlLanguage("RT0010"), null);
            SetCellValue(sheet, 22, 2, "4. " + VRFSelector.Common.LanguageHelper.GetControlLanguage("R0098"), null);
            SetCellValue(sheet, 24, 2, "5. " + VRFSelector.Common.LanguageHelper.GetControlLanguage("R0091"), null);
            SetCellValue(sheet, 26, 2, "6. " + VRFSelector.Common.LanguageHelper.GetControlLanguage("R0054"), null);
            SetCellValue(sheet, 28, 2, "7. " + VRFSelector.Common.LanguageHelper.GetControlLanguage("R0055"), null);
            SetCellValue(sheet, 30, 2, "8. " + VRFSelector.Common.LanguageHelper.GetControlLanguage("RT0016"), null);
        }

        private static void ReSetAbbreviationsContent(ISheet sheet)
        {
            // R001 is the same key used for chapter 1 in the Catalog, so the heading matches the
            // table of contents.
            SetCellValue(sheet, 2, 1, VRFSelector.Common.LanguageHelper.GetControlLanguage("R001"), null);
            SetCellValue(sheet, 4, 1, VRFSelector.Common.LanguageHelper.GetControlLanguage("R003"), null);
            SetCellValue(sheet, 4, 3, VRFSelector.Common.LanguageHelper.GetControlLanguage("R0065"), null);
            SetCellValue(sheet, 4, 7, VRFSelector.Common.LanguageHelper.GetControlLanguage("R0066"), null);
        }

        private static void ReSetprojectProposalContent(ISheet sheet)
        {
            // Headings 2., 2.1, 2.2 and 2.3 repeat the Catalog's key and prefix pairs for chapter
            // 2.
            SetCellValue(sheet, 3, 1, "2. " + VRFSelector.Common.LanguageHelper.GetControlLanguage("R002"), null);
            SetCellValue(sheet, 4, 1, "2.1 " + VRFSelector.Common.LanguageHelper.GetControlLanguage("W12034"), null);
            // Three header blocks at rows 6, 11 and 16 share the same columns 1, 3, 7, 11, 13 and
            // 15. The third block differs only in column 3, which uses RT0028 instead of W30020.
            SetCellValue(sheet, 6, 1, VRFSelector.Common.LanguageHelper.GetControlLanguage("R0003"), null);
            SetCellValue(sheet, 6, 3, VRFSelector.Common.LanguageHelper.GetControlLanguage("W30020"), null);
            SetCellValue(sheet, 6, 7, VRFSelector.Common.LanguageHelper.GetControlLanguage("W12016"), null);
            SetCellValue(sheet, 6, 11, VRFSelector.Common.LanguageHelper.GetControlLanguage("W12014"), null);
            SetCellValue(sheet, 6, 13, VRFSelector.Common.LanguageHelper.GetControlLanguage("W12017"), null);
            SetCellValue(sheet, 6, 15, VRFSelector.Common.LanguageHelper.GetControlLanguage("W12018"), null);
            SetCellValue(sheet, 9, 1, "2.2 " + VRFSelector.Common.LanguageHelper.GetControlLanguage("RT0017"), null);
            SetCellValue(sheet, 11, 1, VRFSelector.Common.LanguageHelper.GetControlLanguage("R0003"), null);
            SetCellValue(sheet, 11, 3, VRFSelector.Common.LanguageHelper.GetControlLanguage("W30020"), null);
            SetCellValue(sheet, 11, 7, VRFSelector.Common.LanguageHelper.GetControlLanguage("W12016"), null);
            SetCellValue(sheet, 11, 11, VRFSelector.Common.LanguageHelper.GetControlLanguage("W12014"), null);
            SetCellValue(sheet, 11, 13, VRFSelector.Common.LanguageHelper.GetControlLanguage("W12017"), null);
            SetCellValue(sheet, 11, 15, VRFSelector.Common.LanguageHelper.GetControlLanguage("W12018"), null);
            SetCellValue(sheet, 14, 1, "2.3 " + VRFSelector.Common.LanguageHelper.GetControlLanguage("RT0027"), null);
            SetCellValue(sheet, 16, 1, VRFSelector.Common.LanguageHelper.GetControlLanguage("R0003"), null);
            SetCellValue(sheet, 16, 3, VRFSelector.Common.LanguageHelper.GetControlLanguage("RT0028"), null);
            SetCellValue(sheet, 16, 7, VRFSelector.Common.LanguageHelper.GetControlLanguage("W12016"), null);
            SetCellValue(sheet, 16, 11, VRFSelector.Common.LanguageHelper.GetControlLanguage("W12014"), null);
            SetCellValue(sheet, 16, 13, VRFSelector.Common.LanguageHelper.GetControlLanguage("W12017"), null);
            SetCellValue(sheet, 16, 15, VRFSelector.Common.LanguageHelper.GetControlLanguage("W12018"), null);
            // An extra W12018 caption sits below the three blocks at row 19, column 11.
            // projectProposal_1 has no cell here.
            SetCellValue(sheet, 19, 11, VRFSelector.Common.LanguageHelper.GetControlLanguage("W12018"), null);
        }

        /// <summary>
        /// This is projectProposal without the column 13 and 15 headers and without the row-19
        /// caption. SetSheetClone keeps whichever of the two matches the price flag and removes the
        /// other.
        /// </summary>
        private static void ReSetprojectProposal_1Content(ISheet sheet)
        {
            SetCellValue(sheet, 3, 1, "2. " + VRFSelector.Common.LanguageHelper.GetControlLanguage("R002"), null);
            SetCellValue(sheet, 4, 1, "2.1 " + VRFSelector.Common.LanguageHelper.GetControlLanguage("W12034"), null);
            SetCellValue(sheet, 6, 1, VRFSelector.Common.LanguageHelper.GetControlLanguage("R0003"), null);
            SetCellValue(sheet, 6, 3, VRFSelector.Common.LanguageHelper.GetControlLanguage("W30020"), null);
            SetCellValue(sheet, 6, 7, VRFSelector.Common.LanguageHelper.GetControlLanguage("W12016"), null);
            SetCellValue(sheet, 6, 11, VRFSelector.Common.LanguageHelper.GetControlLanguage("W12014"), null);
            SetCellValue(sheet, 9, 1, "2.2 " + VRFSelector.Common.LanguageHelper.GetControlLanguage("RT0017"), null);
            SetCellValue(sheet, 11, 1, VRFSelector.Common.LanguageHelper.GetControlLanguage("R0003"), null);
            SetCellValue(sheet, 11, 3, VRFSelector.Common.LanguageHelper.GetControlLanguage("W30020"), null);
            SetCellValue(sheet, 11, 7, VRFSelector.Common.LanguageHelper.GetControlLanguage("W12016"), null);
            SetCellValue(sheet, 11, 11, VRFSelector.Common.LanguageHelper.GetControlLanguage("W12014"), null);
            SetCellValue(sheet, 14, 1, "2.3 " + VRFSelector.Common.LanguageHelper.GetControlLanguage("RT0027"), null);
            SetCellValue(sheet, 16, 1, VRFSelector.Common.LanguageHelper.GetControlLanguage("R0003"), null);
            SetCellValue(sheet, 16, 3, VRFSelector.Common.LanguageHelper.GetControlLanguage("RT0028"), null);
            SetCellValue(sheet, 16, 7, VRFSelector.Common.LanguageHelper.GetControlLanguage("W12016"), null);
            SetCellValue(sheet, 16, 11, VRFSelector.Common.LanguageHelper.GetControlLanguage("W12014"), null);
        }

        private static void ReSetSystemContent(ISheet sheet, PreferenceUnits unit)
        {
            // The chapter heading uses the prefix "3 " without a period; the Catalog entry for the
            // same key uses "3. ".
            SetCellValue(sheet, 2, 1, "3 " + VRFSelector.Common.LanguageHelper.GetControlLanguage("W12033"), null);
            SetCellValue(sheet, 5, 1, "3.1 " + VRFSelector.Common.LanguageHelper.GetControlLanguage("R0087"), null);
            // W80008 and W80009 head two groups of columns, 3–7 and 9–13. Each group repeats the
            // R0042, R0043 and R0044 headers below it in row 7.
            SetCellValue(sheet, 6, 3, VRFSelector.Common.LanguageHelper.GetControlLanguage("W80008"), null);
            SetCellValue(sheet, 6, 9, VRFSelector.Common.LanguageHelper.GetControlLanguage("W80009"), null);
            // Unit-bearing headers append the user's unit string in parentheses. For example, with
            // TemperatureUnitStr "°C" this cell reads the R0042 text followed by "(°C)". The R0044
            // headers always end in "(%)".
            SetCellValue(sheet, 7, 3, VRFSelector.Common.LanguageHelper.GetControlLanguage("R0042") + "(" + unit.TemperatureUnitStr + ")", null);
            SetCellValue(sheet, 7, 5, VRFSelector.Common.LanguageHelper.GetControlLanguage("R0043") + "(" + unit.TemperatureUnitStr + ")", null);
            SetCellValue(sheet, 7, 7, VRFSelector.Common.LanguageHelper.GetControlLanguage("R0044") + "(%)", null);
            SetCellValue(sheet, 7, 9, VRFSelector.Common.LanguageHelper.GetControlLanguage("R0042") + "(" + unit.TemperatureUnitStr + ")", null);
            SetCellValue(sheet, 7, 11, VRFSelector.Common.LanguageHelper.GetControlLanguage("R0043") + "(" + unit.TemperatureUnitStr + ")", null);
            SetCellValue(sheet, 7, 13, VRFSelector.Common.LanguageHelper.GetControlLanguage("R0044") + "(%)", null);
            SetCellValue(sheet, 8, 1, VRFSelector.Common.LanguageHelper.GetControlLanguage("W12027"), null);
            SetCellValue(sheet, 9, 1, VRFSelector.Common.LanguageHelper.GetControlLanguage("W12028"), null);
            SetCellValue(sheet, 10, 1, VRFSelector.Common.LanguageHelper.GetControlLanguage("R0086"), null);
            // Row 10 column 10 holds only the length unit string, a separate cell next to the
            // R0086 label.
            SetCellValue(sheet, 10, 10, unit.LengthUnitStr, null);
            SetCellValue(sheet, 12, 1, "3.2 " + VRFSelector.Common.LanguageHelper.GetControlLanguage("R006"), null);
            SetCellValue(sheet, 13, 1, VRFSelector.Common.LanguageHelper.GetControlLanguage("R0099"), null);
            SetCellValue(sheet, 13, 3, VRFSelector.Common.LanguageHelper.GetControlLanguage("R0100"), null);
            // Power headers take unit.PowerUnitStr the same way, so they change with the user's
            // power unit.
            SetCellValue(sheet, 13, 9, VRFSelector.Common.LanguageHelper.GetControlLanguage("R0101") + "(" + unit.PowerUnitStr + ")", null);
            SetCellValue(sheet, 13, 13, VRFSelector.Common.LanguageHelper.GetControlLanguage("R0102"), null);
            SetCellValue(sheet, 13, 14, VRFSelector.Common.LanguageHelper.GetControlLanguage("R0103"), null);
            SetCellValue(sheet, 14, 3, VRFSelector.Common.LanguageHelper.GetControlLanguage("S10003"), null);
            SetCellValue(sheet, 14, 6, VRFSelector.Common.LanguageHelper.GetControlLanguage("R008"), null);
            SetCellValue(sheet, 14, 9, VRFSelector.Common.LanguageHelper.GetControlLanguage("R0104"), null);
            SetCellValue(sheet, 14, 11, VRFSelector.Common.LanguageHelper.GetControlLanguage("R0105"), null);
            // The energy unit is fixed at kW here rather than taken from PreferenceUnits.
            // Enum.GetName returns the member name "kW", so the R0109 and R0110 headers always end
            // in "(kW)".
            VRFCommon.Units.Enum.EnergyUnit type = VRFCommon.Units.Enum.EnergyUnit.kW;
            SetCellValue(sheet, 18, 1, VRFSelector.Common.LanguageHelper.GetControlLanguage("R0003"), null);
            SetCellValue(sheet, 18, 3, VRFSelector.Common.LanguageHelper.GetControlLanguage("R0106") + "(" + unit.PowerUnitStr + ")", null);
            SetCellValue(sheet, 18, 5, VRFSelector.Common.LanguageHelper.GetControlLanguage("R0107") + "(" + unit.PowerUnitStr + ")", null);
            SetCellValue(sheet, 18, 7, VRFSelector.Common.LanguageHelper.GetControlLanguage("R0108") + "(" + unit.PowerUnitStr + ")", null);
            SetCellValue(sheet, 18, 9, VRFSelector.Common.LanguageHelper.GetControlLanguage("R0109") + "(" + System.Enum.GetName(typeof(VRFCommon.Units.Enum.EnergyUnit), type) + ")", null);
            SetCellValue(sheet, 18, 11, VRFSelector.Common.LanguageHelper.GetControlLanguage("R0110") + "(" + System.Enum.GetName(typeof(VRFCommon.Units.Enum.EnergyUnit), type) + ")", null);
            // A compound header: the S10128 text, a space, the S10122 text, "/", and the S10123
            // text. S10122 and S10123 also appear alone in row 24.
            SetCellValue(sheet, 18, 13, VRFSelector.Common.LanguageHelper.GetControlLanguage("S10128") + " " + VRFSelector.Common.LanguageHelper.GetControlLanguage("S10122") + "/" + VRFSelector.Common.LanguageHelper.GetControlLanguage("S10123"), null);
            // Rows 19 and 20 label the two data rows of the block headed at row 18.
            SetCellValue(sheet, 19, 1, VRFSelector.Common.LanguageHelper.GetControlLanguage("Dgn0007"), null);
            SetCellValue(sheet, 20, 1, VRFSelector.Common.LanguageHelper.GetControlLanguage("Dgn0008"), null);
            SetCellValue(sheet, 24, 1, VRFSelector.Common.LanguageHelper.GetControlLanguage("R0099"), null);
            SetCellValue(sheet, 24, 4, VRFSelector.Common.LanguageHelper.GetControlLanguage("W30040"), null);
            SetCellValue(sheet, 24, 6, VRFSelector.Common.LanguageHelper.GetControlLanguage("S10122"), null);
            SetCellValue(sheet, 24, 8, VRFSelector.Common.LanguageHelper.GetControlLanguage("S10123"), null);
            SetCellValue(sheet, 24, 10, VRFSelector.Common.LanguageHelper.GetControlLanguage("S10125"), null);
            SetCellValue(sheet, 24, 12, VRFSelector.Common.LanguageHelper.GetControlLanguage("S10126"), null);
            // "dB(A)" is appended directly to the S10124 text with no separating space.
            SetCellValue(sheet, 24, 14, VRFSelector.Common.LanguageHelper.GetControlLanguage("S10124") + "dB(A)", null);
            // S10120 and S10121 sit in column 4 under the W30040 header, labelling the two rows of
            // the row-24 block.
            SetCellValue(sheet, 25, 4, VRFSelector.Common.LanguageHelper.GetControlLanguage("S10120"), null);
            SetCellValue(sheet, 26, 4, VRFSelector.Common.LanguageHelper.GetControlLanguage("S10121"), null);
        }


    }
}
