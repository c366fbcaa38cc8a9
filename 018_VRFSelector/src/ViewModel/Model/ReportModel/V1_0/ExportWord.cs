/*
 * Builds a portrait Word report for a VRF selection project with the Xceed DocX library and
 * returns the path of the written file. ExportWordFile loads the unit and chapter preferences into
 * chapterSeting, picks a cache path for previews or a report folder for saved reports, and passes
 * the report data to WriteWordDocmentForPortrait. That method writes the cover, header, footer,
 * catalog and abbreviations. It then writes each chapter that chapterSeting enables, in a fixed
 * order, by calling the section writers. Enabled chapters take their numbers from one shared list,
 * so numbering stays consecutive when chapters are switched off, and only saved reports are opened
 * after writing.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Drawing.Imaging;
using VRFCommon;
using VRFCommon.Helper;
using System.IO;
using System.Diagnostics;
using Xceed.Words.NET;
using Paragraph = Xceed.Words.NET.Paragraph;
using VRFSelector.Common;

using Drawing = System.Drawing;
using Table = Xceed.Words.NET.Table;
using Image = System.Drawing.Image;
using Color = System.Drawing.Color;
using VRFCommon.OEMConfigManager;
using static VRFSelector.Common.PageConst;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    /// <summary>
    /// 生成Word报告
    /// </summary>
    public partial class ExportWord
    {
        /// <summary>
        /// Font names and point sizes used for titles and text; below, _iFontSizeOne goes to
        /// Heading1 chapter titles and _iFontSizeTwo to Heading2 system titles.
        /// </summary>
        private const string _strFontFamily = "Calibri";
        private const string _strFontFamilyArial = "Arial";
        private const int _iFontSizeOne = 18;
        private const int _iFontSizeTwo = 14;
        private const int _iFontSizeThree = 14;
        private const int _iFontSizeFour = 13;
        private const int _iFontSizeFourSmall = 12;
        private const int _iFontSizeTxt = 11;
        private const int _iFontSizeSmallTxt = 9;
        private const int _rowHeight = 17;
        private const float _tableTotalWidth = 775f;
        private const int m_ImgMaxWidth = 480;
        private const int m_ImgMaxHeight = 950;

        /// <summary>
        /// 生成Word文件
        /// </summary>
        /// <param name="ReportMessage">报告生成参数 ViewModel</param>
        /// <param name="Language">语言环境</param>
        /// <param name="isPreview"> 是否预览 </param>
        /// <returns>返回 word文档路径</returns>
        public static string ExportWordFile(VmReport ReportMessage, string Language, bool isPreview = false)
        {
            var ReportInfo = ReportMessage.ReportInfo;
            var ReportName = ReportMessage.ReportName;
            var ReportPath = ReportMessage.ReportPath;

            // chapterSeting must be loaded here, before WriteWordDocmentForPortrait runs, because
            // every chapter and subsection in the report is switched on or off by its Chapter
            // flags.
            chapterSeting = PageConst.PreferenceUnitsModel.Get();

            string fileName = "";
            // A missing report yields an empty path and no file is created.
            if (ReportInfo == null) return fileName;
            try
            {
                fileName = ReportPath + "\\" + ReportName + ".doc";

                if (isPreview)
                {
                    // Previews get a unique GUID file name in the document cache folder, so they
                    // never collide with saved reports; the delete clears any file already at that
                    // name before DocX.Create writes to it.
                    fileName = Path.Combine(AppDataPathHelper.GetDocumentCacheFolder(), Guid.NewGuid().ToString() + ".doc");
                    if (File.Exists(fileName))
                    {
                        File.Delete(fileName);
                    }
                }
                else
                {
                    // Saved reports go into a subfolder named after the report, e.g. ReportPath
                    // "Out" and ReportName "Plan" give the folder "Out\Plan", created when
                    // missing.
                    fileName = ReportPath + "\\" + ReportName;
                    // 判断父文件是否存在
                    if (!Directory.Exists(fileName))
                    {
                        Directory.CreateDirectory(fileName);
                    }
                    // When "Plan.doc" already exists in that folder, a time-stamped name such as
                    // "Plan_yyyy-MM-dd-HH-mm-ss.doc" is used, so an earlier report is not
                    // overwritten.
                    if (File.Exists(fileName + "\\" + ReportName + ".doc"))
                    {
                        fileName = fileName + "\\" + ReportName + "_" + DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss") + ".doc";
                    }
                    else
                    {
                        fileName = fileName + "\\" + ReportName + ".doc";
                    }
                }

                // Returns true once the document is saved; failures inside are logged and
                // rethrown, so they end up in the catch below.
                var _isImportFile = WriteWordDocmentForPortrait(ReportInfo, fileName);
                if (_isImportFile && !isPreview)
                {
                    // Process.Start with a document path opens the file in the program associated
                    // with .doc files; previews are not opened here.
                    Process.Start(fileName);
                }
            }
            catch (Exception e)
            {
                // Once the path is built, a failure is only logged and the path is still returned
                // to the caller.
                if (String.IsNullOrEmpty(fileName))
                {
                    throw new Exception("W12136");
                }
                VRFHelper.Logger.Log(LogType.Error, e.ToString());
            }
            return fileName;

        }

        /// <summary>
        /// 生成一个应用程序竖版文件
        /// </summary>
        /// <param name="ReportInfo">报告信息</param>
        /// <param name="fileName">保存的文件路径（包含名字）</param>
        /// <returns>true成功，false失败</returns>
        private static bool WriteWordDocmentForPortrait(Report ReportInfo, string fileName)
        {
            try
            {
                //读取配置文件中是否显示底部版权信息
                ConfigInfo configInfo = ConfigInfo.GetInstance();
                // The footer flag goes to both the cover page writer and the header/footer writer.
                var _oemInfo = configInfo.showFooter();

                // The unit and price preferences are handed to the section writers that show
                // quantities or prices.
                var _prefUnit = PageConst.PreferenceUnitsModel.PreferenceInfo.Units;
                var _prefPrices = PageConst.PreferenceUnitsModel.PreferenceInfo.Prices;

                // DocX.Create binds the document to fileName; nothing reaches disk until Save at
                // the end, and the using block disposes the document even when a section writer
                // throws.
                using (var _wDoc = DocX.Create(fileName, DocumentTypes.Document))
                {
                    //导航分类编号设置
                    List<string> _listCatalogNumbering = new List<string>();
                    // The head of this list is always the number of the next enabled chapter; each
                    // enabled chapter reads index 0 and then removes it. For example, with chapter
                    // 2 off, the system chapter takes "2. " and the wiring group chapter takes "3.
                    // ".
                    _listCatalogNumbering.Add("2. ");
                    _listCatalogNumbering.Add("3. ");
                    _listCatalogNumbering.Add("4. ");
                    _listCatalogNumbering.Add("5. ");
                    _listCatalogNumbering.Add("6. ");
                    _listCatalogNumbering.Add("7. ");
                    _listCatalogNumbering.Add("8. ");

                    // Page layout and margins are set before any content is written.
                    _wDoc.PageLayout.Orientation = Xceed.Words.NET.Orientation.Portrait;
                    _wDoc.MarginLeft = 36f;
                    _wDoc.MarginTop = 36f;
                    _wDoc.MarginRight = 36f;
                    _wDoc.MarginBottom = 36f;
                    // The cover is written first so it opens the document, ahead of the catalog
                    // and the chapters.
                    WriteCoverPage(_wDoc, ReportInfo.m_CoverInfo, _oemInfo);
                    Header _wHeader = _wDoc.Headers.Odd;
                    Footer _wFooter = _wDoc.Footers.Odd;
                    // The first paragraph of the odd-page header is removed before
                    // getHeaderAndFooter fills the header and footer.
                    _wHeader.RemoveParagraphAt(0);
                    getHeaderAndFooter(_wDoc, _wHeader, _wFooter, LanguageHelper.GetControlLanguage("R0057") + " ", _oemInfo);

                    //写目录
                    WriteCatalogForPortrait(_wDoc);
                    //写缩略语
                    WriteAbbreviationsForPortrait(_wDoc, ReportInfo.m_Abbrevitions);

                    #region 项目情况

                    // The project chapter consumes a number only when it is written.
                    if (chapterSeting.Chapter.chapter2)
                    {
                        WriteProjectProposalForPortrait(_wDoc, ReportInfo, _prefUnit, _prefPrices);
                        _listCatalogNumbering.Remove(_listCatalogNumbering[0]);
                    }
                    #endregion

                    #region 系统方案
                    //系统方案
                    if (chapterSeting.Chapter.chapter3)
                    {
                        // _iSystemSN numbers the systems inside this chapter and is combined with
                        // the chapter number for each system heading.
                        int _iSystemSN = 1;
                        Paragraph _wParCatalogTitle = _wDoc.InsertParagraph();
                        string _strCatalogTitle = _listCatalogNumbering[0] + LanguageHelper.GetControlLanguage("W12033");

                        //3. 系统方案
                        SetTitleStyle(_wParCatalogTitle, "Heading1", _strCatalogTitle, _strFontFamily, _iFontSizeOne, _colorTitle);
                        foreach (var sys in ReportInfo.m_ReportSys)
                        {
                            switch (sys.m_SelectorType)
                            {
                                case SelectorType.VRF:
                                    Paragraph _wParCatalogTitle1 = _wDoc.InsertParagraph();

                                    // TrimEnd drops the trailing space of the chapter number, so
                                    // "3. " with system 1 gives the heading "3.1 " followed by the
                                    // system name.
                                    string _strCatalogTitle1 = _listCatalogNumbering[0].TrimEnd() + _iSystemSN.ToString() + " " + sys.m_SystemName;
                                    SetTitleStyle(_wParCatalogTitle1, "Heading2", _strCatalogTitle1, _strFontFamily, _iFontSizeTwo, _colorTitleTwo);

                                    // The VRF subsections below are written only when the VRF flag
                                    // is set.
                                    if (chapterSeting.Chapter.VRF)
                                    {
                                        // _num1 numbers only the subsections actually written,
                                        // e.g. with Vchapter3_1 off the ODR details become
                                        // subsection 1 instead of 2.
                                        int _num1 = 1;

                                        #region 设计条件
                                        if (chapterSeting.Chapter.Vchapter3_1)
                                        {
                                            WriteVRFSysComidtionForPortrait(_wDoc, sys, _listCatalogNumbering[0].TrimEnd() + _iSystemSN.ToString(), _prefUnit, _num1);
                                            _num1++;
                                        }
                                        #endregion

                                        #region ODR详情
                                        if (chapterSeting.Chapter.Vchapter3_2)
                                        {
                                            WriteOdrDetailForPortrait(_wDoc, sys, _listCatalogNumbering[0].TrimEnd() + _iSystemSN.ToString(), _prefUnit, _num1);
                                            _num1++;
                                        }
                                        #endregion

                                        #region IDR 详情
                                        if (chapterSeting.Chapter.Vchapter3_3)
                                        {
                                            WriteIdrDetailForPortrait(_wDoc, sys, _listCatalogNumbering[0].TrimEnd() + _iSystemSN.ToString(), _prefUnit, _num1);
                                            _num1++;
                                        }
                                        #endregion

                                        #region 管道
                                        if (chapterSeting.Chapter.Vchapter3_4)
                                        {
                                            WritePipingForPortrait(_wDoc, sys, _listCatalogNumbering[0].TrimEnd() + _iSystemSN.ToString(), _prefUnit, _num1);
                                            _num1++;
                                        }
                                        #endregion 


                                        #region 线长
                                        if (chapterSeting.Chapter.Vchapter3_5)
                                        {
                                            WriteWiringForPortrait(_wDoc, sys, _listCatalogNumbering[0].TrimEnd() + _iSystemSN.ToString(), _prefUnit, _num1);
                                            _num1++;
                                        }
                                        #endregion 


                                        #region 系统冷媒量
                                        if (chapterSeting.Chapter.Vchapter3_6)
                                        {
                                            WriteVRFSysRefrigerantForPortrait(_wDoc, sys, _listCatalogNumbering[0].TrimEnd() + _iSystemSN.ToString(), _prefUnit, _num1);
                                            _num1++;

                                        }
                                        #endregion

                                        #region 系统方案
                                        if (chapterSeting.Chapter.Vchapter3_7)
                                        {
                                            WriteVRFSysProposalForPortrait(_wDoc, sys, _listCatalogNumbering[0].TrimEnd() + _iSystemSN.ToString(), _prefUnit, _prefPrices, _num1);
                                            _num1++;
                                        }
                                        #endregion

                                        _iSystemSN++;
                                    }
                                    break;

                                case SelectorType.Umatch:
                                    // With the Umatch flag off, the system gets no heading and
                                    // uses no system number.
                                    if (chapterSeting.Chapter.Umatch)
                                    {
                                        Paragraph _wParCatalogTitle2 = _wDoc.InsertParagraph();
                                        string _strCatalogTitle2 = _listCatalogNumbering[0].TrimEnd() + _iSystemSN.ToString() + " " + sys.m_SystemName;
                                        SetTitleStyle(_wParCatalogTitle2, "Heading2", _strCatalogTitle2, _strFontFamily, _iFontSizeTwo, _colorTitleTwo);

                                        //系统方案说明书 
                                        WriteUmatchSysProposalForPortrait(_wDoc, sys, _listCatalogNumbering[0].TrimEnd() + _iSystemSN.ToString(), _prefUnit);
                                        _iSystemSN++;
                                    }
                                    break;

                                case SelectorType.RoofTop:
                                    // Roof-top systems follow the same rule as Umatch: no heading
                                    // and no system number unless the RoofTop flag is set.
                                    if (chapterSeting.Chapter.RoofTop)
                                    {
                                        Paragraph _wParCatalogTitle3 = _wDoc.InsertParagraph();
                                        string _strCatalogTitle3 = _listCatalogNumbering[0].TrimEnd() + _iSystemSN.ToString() + " " + sys.m_SystemName;
                                        SetTitleStyle(_wParCatalogTitle3, "Heading2", _strCatalogTitle3, _strFontFamily, _iFontSizeTwo, _colorTitleTwo);
                                        WriteRoofTopSysProposalForPortrait(_wDoc, sys, _listCatalogNumbering[0].TrimEnd() + _iSystemSN.ToString(), _prefUnit);
                                        _iSystemSN++;
                                    }
                                    break;

                                default:
                                    break;
                            }
                        }

                        // The system chapter gives up its number only after all systems are
                        // written, because each system heading reads index 0.
                        _listCatalogNumbering.Remove(_listCatalogNumbering[0]);
                    }
                    #endregion

                    // 接线归属信息
                    if (chapterSeting.Chapter.chapter4)
                    {
                        Paragraph _wParCatalogTitle = _wDoc.InsertParagraph();
                        string _strCatalogTitle = _listCatalogNumbering[0] + LanguageHelper.GetControlLanguage("R0098");
                        SetTitleStyle(_wParCatalogTitle, "Heading1", _strCatalogTitle, _strFontFamily, _iFontSizeOne, _colorTitle);

                        // An empty wiring group list writes the W14078 text instead of a table, so
                        // the chapter heading never stands alone.
                        if (ReportInfo.m_WiringGroup.Count != 0)
                        {
                            WriteWiringGroupInfo(_wDoc, ReportInfo.m_WiringGroup, true, _listCatalogNumbering[0].TrimEnd());
                        }
                        else
                        {
                            Paragraph _wParNoExist = _wDoc.InsertParagraph();
                            _wParNoExist.Alignment = Alignment.left;
                            _wParNoExist.Append(LanguageHelper.GetControlLanguage("W14078")).Font(_strFontFamily).FontSize(14);
                        }
                        // The number is removed after the group writer is called, because that
                        // writer also receives index 0 as its chapter prefix.
                        _listCatalogNumbering.Remove(_listCatalogNumbering[0]);
                    }

                    // 控制器分配信息
                    if (chapterSeting.Chapter.chapter5)
                    {
                        Paragraph _wParCatalogTitle = _wDoc.InsertParagraph();
                        string _strCatalogTitle = _listCatalogNumbering[0] + LanguageHelper.GetControlLanguage("R0091");
                        SetTitleStyle(_wParCatalogTitle, "Heading1", _strCatalogTitle, _strFontFamily, _iFontSizeOne, _colorTitle);

                        // As in the wiring chapter, an empty control group list is replaced by the
                        // W14078 text.
                        if (ReportInfo.m_ControlGroup.Count != 0)
                        {
                            WriteControlGroupInfo(_wDoc, ReportInfo.m_ControlGroup, true, _listCatalogNumbering[0].TrimEnd());
                        }
                        else
                        {
                            Paragraph _wParNoExist = _wDoc.InsertParagraph();
                            _wParNoExist.Alignment = Alignment.left;
                            _wParNoExist.Append(LanguageHelper.GetControlLanguage("W14078")).Font(_strFontFamily).FontSize(14);
                        }

                        _listCatalogNumbering.Remove(_listCatalogNumbering[0]);
                    }

                    #region 管道系统图
                    //管道系统图
                    if (chapterSeting.Chapter.chapter6)
                    {
                        Paragraph _wParCatalogTitle = _wDoc.InsertParagraph();
                        string _strCatalogTitle = _listCatalogNumbering[0] + LanguageHelper.GetControlLanguage("R0054");
                        SetTitleStyle(_wParCatalogTitle, "Heading1", _strCatalogTitle, _strFontFamily, _iFontSizeOne, _colorTitle);
                        _wDoc.InsertParagraph();

                        Paragraph _wParCatalogTitleSub = _wDoc.InsertParagraph();
                        _wParCatalogTitleSub.Alignment = Alignment.left;
                        _wParCatalogTitleSub.Append(LanguageHelper.GetControlLanguage("R0064")).Font(_strFontFamily).FontSize(14);

                        // _num2 counts only the piping diagrams actually written.
                        int _num2 = 1;
                        foreach (var sys in ReportInfo.m_ReportSys)
                        {
                            // Roof-top systems get no piping diagram and do not advance _num2.
                            if (sys.m_SelectorType == SelectorType.RoofTop)
                                continue;
                            WritePinpingDiagram(_wDoc, sys, _num2, ReportInfo.m_ReportSys.Count, false, _listCatalogNumbering[0].TrimEnd());
                            _num2++;
                        }
                        _listCatalogNumbering.Remove(_listCatalogNumbering[0]);
                    }
                    #endregion

                    #region 接线图
                    if (chapterSeting.Chapter.chapter7)
                    {
                        // Unlike the piping chapter, every system, roof-top included, gets a
                        // wiring diagram, numbered by _num3.
                        int _num3 = 1;
                        Paragraph _wParCatalogTitle = _wDoc.InsertParagraph();
                        string _strCatalogTitle = _listCatalogNumbering[0] + LanguageHelper.GetControlLanguage("R0055");
                        SetTitleStyle(_wParCatalogTitle, "Heading1", _strCatalogTitle, _strFontFamily, _iFontSizeOne, _colorTitle);
                        _wDoc.InsertParagraph();

                        Paragraph _wParCatalogTitleSub = _wDoc.InsertParagraph();
                        _wParCatalogTitleSub.Alignment = Alignment.left;
                        _wParCatalogTitleSub.Append(LanguageHelper.GetControlLanguage("R0064")).Font(_strFontFamily).FontSize(14);
                        foreach (var sys in ReportInfo.m_ReportSys)
                        {
                            WriteWringDiagram(_wDoc, sys, _num3, ReportInfo.m_ReportSys.Count, false, _listCatalogNumbering[0].TrimEnd());
                            _num3++;
                        }
                        _listCatalogNumbering.Remove(_listCatalogNumbering[0]);
                    }
                    #endregion

                    #region 网络接线图
                    // The network wiring chapter writes the diagrams from the control group file
                    // paths rather than one diagram per system.
                    if (chapterSeting.Chapter.chapter8)
                    {
                        Paragraph _wParCatalogTitle = _wDoc.InsertParagraph();
                        string _strCatalogTitle = _listCatalogNumbering[0] + LanguageHelper.GetControlLanguage("R0085");
                        SetTitleStyle(_wParCatalogTitle, "Heading1", _strCatalogTitle, _strFontFamily, _iFontSizeOne, _colorTitle);
                        _wDoc.InsertParagraph();

                        Paragraph _wParCatalogTitleSub = _wDoc.InsertParagraph();
                        _wParCatalogTitleSub.Alignment = Alignment.left;
                        _wParCatalogTitleSub.Append(LanguageHelper.GetControlLanguage("R0064")).Font(_strFontFamily).FontSize(14);

                        //网络接线图
                        WriteControlDiagram(_wDoc, ReportInfo.m_ControlGroupFilePath, ReportInfo.m_ControlGroupFilePath.Count, true, _listCatalogNumbering[0].TrimEnd());

                        _listCatalogNumbering.Remove(_listCatalogNumbering[0]);
                    }
                    #endregion

                    #region 室内外机三维视图
                    if (chapterSeting.Chapter.chapter9)
                    {
                        // The 3D view chapter opens a new section and takes no catalog number, so
                        // nothing is removed from the list here.
                        _wDoc.InsertSectionPageBreak();

                        string _outPath = AppDataPathHelper.GetDocumentCacheFolder();

                        // CreateParameter builds a separate document for the outdoor and indoor
                        // units under the cache folder and returns its path, which is then loaded
                        // and merged.
                        VmParameters parameters = new VmParameters(null, true, false, null, null, false);
                        _outPath = parameters.CreateParameter(ReportInfo.m_OutdoorUnits, ReportInfo.m_IndoorUnits, "temp", _outPath, false);

                        using (var _docView = DocX.Load(_outPath))
                        {
                            // InsertDocument appends the whole generated document to the end of
                            // the report.
                            _wDoc.InsertDocument(_docView, true);
                            _docView.Dispose();
                        }

                        // The generated file is deleted only after the loaded copy is disposed at
                        // the end of the using block.
                        if (File.Exists(_outPath))
                        {
                            File.Delete(_outPath);
                        }
                    }

                    #endregion

                    // Save writes the finished document to the fileName given to DocX.Create, and
                    // true tells the caller the file exists.
                    _wDoc.Save();
                    _wDoc.Dispose();
                    return true;
                }
            }
            catch (Exception e)
            {
                // The error is logged here and rethrown, so ExportWordFile's catch sees it too.
                VRFHelper.Logger.Log(LogType.Error, e);
                throw;
            }
        }
    }
}
