/*
 * Code-behind for a report preview page that turns the systems checked in a VmReport tree into a
 * Word report and shows it either as XPS in PreviewPanel or as PDF in a ChromiumWebBrowser hosted
 * in WebGrid. The preview button validates the selection and output mode, collects system Guids,
 * deletes the previous run's files, exports a new Word file and converts it. The open XpsDocument
 * lives in the shared PageConst.tempDoc, and the file paths are static, so both outlive a single
 * page instance. The constructor uses them to show the last result again, and clear or unload
 * close the document and shut browsers down through cefsharp before files are deleted.
 */
using CefSharp.Wpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VRFCommon;
using VRFDataBase;
using VRFModel.Enum;
using VRFProject.OutdoorUnit;
using VRFProject.Project;
using VRFSelector.Common;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Model.ReportModel;
using VRFSelector.ViewModel.Model.ReportModel.V1_0;
using VmReport = VRFSelector.ViewModel.Model.ReportModel.V1_0.VmReport;
using ExportWord = VRFSelector.ViewModel.Model.ReportModel.V1_0.ExportWord;

namespace VRFSelector.View
{
    /// <summary>
    /// PagePreview.xaml 的交互逻辑
    /// </summary>
    public partial class PagePreview : Page
    {
        #region 成员变量
        private VmReport VmReport;
        /// <summary>
        /// Guids of the systems passed to VmReport.GetReportInfo; in the tree mode it is replaced
        /// by the shared PageConst.ReportViewInfoInfo.SelectSystem list.
        /// </summary>
        private List<Guid> SelectedSystems;
        private List<Guid> SelectedGroups;
        private VRFCommon.OEMConfigManager.ConfigInfo configInfo;
        private Project project;
        /// <summary>
        /// Static, so a newly built page can reload the last output; after a web preview it holds
        /// the .pdf path, after an XPS preview the exported Word path.
        /// </summary>
        private static string PreviewFilePath;
        /// <summary>
        /// Path of the last exported Word file; its .xps and .pdf siblings are derived with
        /// Path.ChangeExtension whenever old output is deleted.
        /// </summary>
        private static string PreviewWordPath;
        /// <summary>
        /// Shared helper that converts Word to PDF and shuts down browser instances before they are
        /// removed from WebGrid.
        /// </summary>
        private VmCefsharp cefsharp;
        #endregion

        #region 构造方法
        //执行view初始化
        public PagePreview()
        {

            try
            {
                // Set before InitializeComponent so the XAML is built with the current culture.
                this.Language = System.Windows.Markup.XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag);
                project = PageConst.ProjectHelper.GetCurrProject();      //获取项目
                InitializeComponent();
                LanguageHelper.GetElement(this);               //获取语言

                SelectedSystems = new List<Guid>();
                SelectedGroups = new List<Guid>();
                this.KeyDown += PagePreview_KeyDown;
                DBSeriersHelper dBSeriersHelper = DBSeriersHelper.GetInstance();

                cefsharp = VmCefsharp.GetInstance();
                VmReport = new VmReport().CreateInstance();
                configInfo = VRFCommon.OEMConfigManager.ConfigInfo.GetInstance();
                // Bindings in the XAML resolve against the report view model from here on.
                this.DataContext = VmReport;


                // A document still open from an earlier visit is shown again without rebuilding
                // the report.
                if (PageConst.tempDoc != null)
                {
                    PreviewPanel.Document = PageConst.tempDoc.GetFixedDocumentSequence();
                }

                // Each page instance starts with exactly one fresh browser in WebGrid.
                WebGrid.Children.Clear();
                WebGrid.Children.Add(new ChromiumWebBrowser());


                foreach (var item in WebGrid.Children)
                {
                    // The old PDF is reloaded only when the file still exists and a web preview
                    // has already succeeded; IsPreciew is set only at the end of the PDF path in
                    // BtnPreview_Click.
                    if (item is ChromiumWebBrowser && System.IO.File.Exists(PreviewFilePath) && PageConst.IsPreciew == true)
                    {
                        ChromiumWebBrowser browser = (ChromiumWebBrowser)item;
                        // The #toolbar=0 fragment asks Chromium's built-in PDF viewer to hide its
                        // toolbar.
                        browser.Address = PreviewFilePath + "#toolbar=0";

                       browser.MenuHandler = new MenuHandler();
                    }
                }

                PageConst.CurrentFlowSetColor = "BtnPreview";

            }
            catch (Exception ex)
            {
                // Construction errors are logged as fatal and swallowed, so the page can appear
                // with only part of its state set up.
                VRFCommon.VRFHelper.Logger.Log(LogType.Fatal, ex);
            }

        }
        #endregion


        #region 私有方法
        //屏蔽Backspace快捷键
        private void PagePreview_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Back)
            {
                // Marking the key handled stops Backspace from travelling further up the element
                // tree.
                e.Handled = true;
            }
        }


        //生成报表
        private void BtnPreview_Click(object sender, RoutedEventArgs e)
        {
            GC.Collect();
            try
            {
                // IsChecked.Value throws if a radio button is indeterminate; the outer catch then
                // logs it and shows the message.
                bool IsWeb = rbWeb.IsChecked.Value;
                bool IsXps = rbXps.IsChecked.Value;


                VmReport.Message.Clear();

                // A node counts as selected when checked or indeterminate (null); with every node
                // false the warning is shown and nothing is generated.
                if (VmReport.NodeX.Count(item => item.Checked == true || item.Checked == null) == 0)
                {
                    VmReport.Message.Add(MesType.Warn, "ErrorMessage008");
                    PageCommon.ShowMsg(VmReport.Message);
                    return;
                }

                if (!IsWeb && !IsXps)
                {
                    VmReport.Message.Add(MesType.Warn, "ErrorMessage009");
                    PageCommon.ShowMsg(VmReport.Message);
                    return;
                }



                // Paired with ThreadManager.IsClose in the finally block, so it is closed even
                // when export or conversion throws.
                ThreadManager.OpenThread();
                try
                {
                    // The user's stored language number indexes the key order of languageList,
                    // e.g. 1 picks the second key; an index past the end throws and is handled by
                    // the outer catch.
                    var vmLanguage = LanguageHelper.languageList.Keys.ToList()[PageConst.PreferenceUnitsModel.vmLogin.userInfo.Language];

                    // Tree mode: the view model fills the shared selection lists and the fields
                    // are pointed at them, so on a later click the Clear calls empty those shared
                    // lists before SetsystemGuid and SelectNodexGuid run.
                    if (VmReport.NodeX[0].m_NodexType == 1)
                    {
                        SelectedSystems.Clear();
                        VmReport.SetsystemGuid();
                        SelectedSystems = PageConst.ReportViewInfoInfo.SelectSystem;

                        SelectedGroups.Clear();
                        VmReport.SelectNodexGuid();
                        SelectedGroups = PageConst.ReportViewInfoInfo.SelectControlGroups;
                    }
                    else
                    {
                        PageConst.ReportViewInfoInfo.SelectSystem.Clear();
                        PageConst.ReportViewInfoInfo.SelectControlGroups.Clear();
                        // Flat mode takes only nodes whose Checked is exactly true; indeterminate
                        // nodes are skipped and SelectedGroups is left unchanged.
                        List<NodeX> nodes = VmReport.NodeX.ToList().FindAll(item => item.Checked == true);
                        SelectedSystems.Clear();
                        foreach (NodeX item in nodes)
                        {
                            SelectedSystems.Add(item.Guid);
                        }
                        Cursor = Cursors.Wait;
                    }


                    VmReport.GetReportInfo(SelectedSystems);


                    // The previous XpsDocument is closed first because an open package keeps its
                    // file in use and the deletes below would fail.
                    if (PageConst.tempDoc != null)
                    {
                        PageConst.tempDoc.Close();
                        PageConst.tempDoc = null;
                    }

                    // Removes the previous run's outputs: a Word path ending in .docx yields .xps
                    // and .pdf siblings, which are deleted along with the Word file.
                    if (!string.IsNullOrEmpty(PreviewWordPath))
                    {
                        string path = System.IO.Path.ChangeExtension(PreviewWordPath, ".xps");
                        if (System.IO.File.Exists(path))
                            System.IO.File.Delete(path);

                        string path2 = System.IO.Path.ChangeExtension(PreviewWordPath, ".pdf");
                        if (System.IO.File.Exists(path2))
                            System.IO.File.Delete(path2);

                        if (System.IO.File.Exists(PreviewWordPath))
                            System.IO.File.Delete(PreviewWordPath);
                    }

                    if (IsXps)
                    {
                        PreviewFilePath = ExportWord.ExportWordFile(VmReport, vmLanguage, true);
                    }
                    else
                    {
                        PreviewFilePath = ExportWord.ExportWordFile(VmReport, vmLanguage, true);
                    }
                    // Remembered so the next preview, clear or error path can find this Word file
                    // and its converted siblings.
                    PreviewWordPath = PreviewFilePath;

                    Cursor = Cursors.Arrow;

                    if (IsXps)
                    {
                        // The returned document stays open in PageConst.tempDoc while shown and is
                        // closed on clear, unload or the next preview.
                        PageConst.tempDoc = XPSConvert.ConvertWordToXPS(PreviewFilePath);
                        PreviewPanel.Document = PageConst.tempDoc.GetFixedDocumentSequence();
                    }
                    else
                    {

                        cefsharp.ConvertWordToPdf(PreviewFilePath);
                        // The browser loads the .pdf sibling of the Word file, so PreviewFilePath
                        // now points at the PDF.
                        PreviewFilePath = System.IO.Path.ChangeExtension(PreviewFilePath, ".pdf");

                        try
                        {
                            // Old browsers are shut down and removed before a new one is added,
                            // leaving only one browser in WebGrid.
                            WebGridFlish();
                           
                            WebGrid.Children.Add(new ChromiumWebBrowser());

                            foreach (var item in WebGrid.Children)
                            {
                                if (item is ChromiumWebBrowser && System.IO.File.Exists(PreviewFilePath))
                                {
                                    ChromiumWebBrowser browser = (ChromiumWebBrowser)item;
                                    browser.Address = PreviewFilePath + "#toolbar=0";

                                    browser.MenuHandler = new MenuHandler();
                                }
                            }
                        }
                        catch (Exception)
                        {
                            // If rebuilding the browser fails, the PDF is loaded into whatever
                            // browser is still in WebGrid.
                            foreach (var item in WebGrid.Children)
                            {
                                if (item is ChromiumWebBrowser && System.IO.File.Exists(PreviewFilePath))
                                {
                                    ChromiumWebBrowser browser = (ChromiumWebBrowser)item;
                                    browser.Address = PreviewFilePath + "#toolbar=0";

                                    browser.MenuHandler = new MenuHandler();
                                }
                            }
                        }



                        // Lets a later constructor reload this PDF when the page is created again.
                        PageConst.IsPreciew = true;
                    }
                }
                finally
                {
                    ThreadManager.IsClose();
                }

            }
            catch (Exception ex)
            {
                // On any failure the log is written, the Word file and its siblings are deleted,
                // the shared document is closed and the message is shown; if export failed before
                // PreviewWordPath was updated, these are the previous run's files.
                Logger.GetInstance().Log(LogType.Error, ex);
                if (!string.IsNullOrEmpty(PreviewWordPath))
                {

                    if (System.IO.File.Exists(PreviewWordPath))
                        System.IO.File.Delete(PreviewWordPath);

                    string path = System.IO.Path.ChangeExtension(PreviewWordPath, ".xps");
                    if (System.IO.File.Exists(path))
                        System.IO.File.Delete(path);

                    string path2 = System.IO.Path.ChangeExtension(PreviewWordPath, ".pdf");
                    if (System.IO.File.Exists(path2))
                        System.IO.File.Delete(path2);
                }
                if (PageConst.tempDoc != null)
                {
                    PageConst.tempDoc.Close();
                    PageConst.tempDoc = null;
                }

                System.Windows.MessageBox.Show(ex.Message);

            }
        }


        //清除报表
        private void BtnClear_Click(object sender, RoutedEventArgs e)
        {
            // In web mode PreviewFilePath is the PDF, so only that file is removed, after the
            // browser has released it.
            if (rbWeb.IsChecked.Value)
            {
                WebGridFlish();
                if (System.IO.File.Exists(PreviewFilePath))
                {
                    System.IO.File.Delete(PreviewFilePath);
                }
            }
            else
            {
                // In XPS mode the document is closed and detached from the viewer before its .xps
                // file and the Word file are deleted.
                if (PageConst.tempDoc != null)
                {
                    PageConst.tempDoc.Close();
                    PageConst.tempDoc = null;
                }

                PreviewPanel.Document = null;
                if (!string.IsNullOrEmpty(PreviewWordPath))
                {
                    string path = System.IO.Path.ChangeExtension(PreviewWordPath, ".xps");
                    if (System.IO.File.Exists(path))
                        System.IO.File.Delete(path);

                    if (System.IO.File.Exists(PreviewWordPath))
                        System.IO.File.Delete(PreviewWordPath);
                }
            }
            GC.Collect();
        }
        private void PagePreview_Unloaded(object sender, RoutedEventArgs e)
        {

            // Releases the shared document and shuts down browsers when the page leaves; the
            // static paths and IsPreciew are kept, so the next constructor can still show the PDF.
            if (PageConst.tempDoc != null)
            {
                PageConst.tempDoc.Close();
                PageConst.tempDoc = null;
            }
            WebGridFlish();
        }
        private void WebGridFlish()
        {
            foreach (UIElement item in WebGrid.Children)
            {
                if (item is ChromiumWebBrowser)
                {
                    // Every hosted browser goes through cefsharp.CefShutDown before the children
                    // are cleared.
                    cefsharp.CefShutDown((ChromiumWebBrowser)item);
                }
            }

            WebGrid.Children.Clear();

        }
        #endregion


        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            // In tree mode the view model updates the shared selections, then the header state
            // follows the nodes: all true gives true, any checked or indeterminate gives null,
            // otherwise false.
            if (VmReport.NodeX[0].m_NodexType == 1)
            {
                VmReport.SelectNodexGuid();
                VmReport.SetsystemGuid();

                if (VmReport.NodeX.All(item => item.Checked == true))
                {
                    VmReport.CheckAll = true;
                }
                else if (VmReport.NodeX.Any(item => item.Checked == true || item.Checked == null))
                {
                    VmReport.CheckAll = null;
                }
                else
                {
                    VmReport.CheckAll = false;
                }
            }
            else
            {
                // The system is matched by comparing its ODU name with the checkbox Content; with
                // no match Guid.Empty is added or removed instead.
                ProjectSystem index = PageConst.ProjectHelper.GetCurrProject().m_ProjectSystem.FirstOrDefault(item => item.m_ODUName == cb.Content);
                Guid id = Guid.Empty;
                if (index != null)
                {
                    id = index.m_GuidSelf;
                }
                int ProjectSystemCount = PageConst.ProjectHelper.GetCurrProject().m_ProjectSystem.Count;

                if (cb.IsChecked == true)
                {
                    PageConst.ReportViewInfoInfo.SelectSystem.Add(id);
                }
                else
                {
                    PageConst.ReportViewInfoInfo.SelectSystem.Remove(id);
                }
                // Duplicates are counted once; with 3 systems, 2 distinct Guids give null, 3 give
                // true and 0 give false, and a count above 3 leaves CheckAll unchanged.
                int SelectSystemCount = (new HashSet<Guid>(PageConst.ReportViewInfoInfo.SelectSystem)).Count;

                if (SelectSystemCount > 0 && SelectSystemCount < ProjectSystemCount)
                {
                    VmReport.CheckAll = null;
                }
                else if (SelectSystemCount == ProjectSystemCount)
                {
                    VmReport.CheckAll = true;
                }
                else if (SelectSystemCount == 0)
                {
                    VmReport.CheckAll = false;
                }
            }
        }

        //全选
        private void ChkCheckAll_Click(object sender, RoutedEventArgs e)
        {
            // An indeterminate header is treated as false, so clicking it unchecks every node;
            // otherwise its value is copied to every node and stored in the shared view info.
            PageConst.ReportViewInfoInfo.CheckAll = !VmReport.CheckAll.HasValue ? false : VmReport.CheckAll;
            foreach (var item in VmReport.NodeX)
            {
                item.Checked = PageConst.ReportViewInfoInfo.CheckAll;
            }
            VmReport.CheckAll = PageConst.ReportViewInfoInfo.CheckAll;

           
        }

        private void rbWeb_Checked(object sender, RoutedEventArgs e)
        {
            // Each handler sets both radio buttons and swaps which preview host is visible; Hidden
            // keeps the hidden host's layout space.
            rbWeb.IsChecked = true;
            rbXps.IsChecked = false;
            WebGrid.Visibility = Visibility.Visible;
            PreviewPanel.Visibility = Visibility.Hidden;
        }

        private void rbXps_Checked(object sender, RoutedEventArgs e)
        {
            rbXps.IsChecked = true;
            rbWeb.IsChecked = false;
            WebGrid.Visibility = Visibility.Hidden;
            PreviewPanel.Visibility = Visibility.Visible;
        }

        private void BtnTest_Click(object sender, RoutedEventArgs e)
        {
            // The .xps extension is appended, not swapped in, so report.docx becomes
            // report.docx.xps.
            string filePath = PreviewFilePath + ".xps";

            if (System.IO.File.Exists(filePath))
            {
                // Opened read-only and stored in the shared PageConst.tempDoc so later clear or
                // unload calls close it.
                PageConst.tempDoc = new System.Windows.Xps.Packaging.XpsDocument(filePath, System.IO.FileAccess.Read);
                PreviewPanel.Document = PageConst.tempDoc.GetFixedDocumentSequence();
            }
        }
    }
}
