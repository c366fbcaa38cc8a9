/*
 * Handles the report page, which collects export choices, checks them, saves them to the shared
 * PageConst.ReportViewInfoInfo, and then runs each selected export. Word, Excel and PDF reports
 * share one VmReport.GetReportInfo call. CAD drawings go through OutPutDWG. The spec-table window
 * opens last, after the busy indicator has closed. VmReport is the page's DataContext, so the
 * name, path and format flags come from bindings. The CAD-device flag comes straight from the
 * ChkCADDevice checkbox.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VRFCommon;
using VRFModel.Enum;
using VRFSelector.Common;
using VmReport = VRFSelector.ViewModel.Model.ReportModel.V1_0.VmReport;
using ExportWord = VRFSelector.ViewModel.Model.ReportModel.V1_0.ExportWord;
using ExportPdf = VRFSelector.ViewModel.Model.ReportModel.V1_0.ExportPdf;
using NPOIHelper = VRFSelector.ViewModel.Model.ReportModel.V1_0.NPOIHelper;

namespace VRFSelector.View
{
    /// <summary>
    /// 报告页：选择系统，导出报告（Word/Excel/PDF）、规格参数表（Word/Excel）和 CAD 图纸（配管图、接线图、设备清单）
    /// </summary>
    public partial class PageReport : Page
    {
        private VmReport VmReport;

        public PageReport()
        {
            InitializeComponent();
            LanguageHelper.GetElement(this);
            // The view model comes from CreateInstance instead of being used as newly built.
            VmReport = new VmReport().CreateInstance();
            // A saved null value for CAD_Device leaves the checkbox unchecked.
            ChkCADDevice.IsChecked = PageConst.ReportViewInfoInfo.CAD_Device ?? false;
            this.DataContext = VmReport;
            // Writes a page key into the shared PageConst state as soon as the page is built.
            PageConst.CurrentFlowSetColor = "BtnReport";
        }

        private void BtnBrowse_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
            // If the folder dialog is cancelled, the current ReportPath is kept.
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                VmReport.ReportPath = dialog.SelectedPath;
            }
        }

        /// <summary>
        /// 记住本页的选择，再按勾选依次导出
        /// </summary>
        private void BtnExport_Click(object sender, RoutedEventArgs e)
        {
            // Messages from an earlier click are cleared so that only this click's warnings are
            // shown.
            VmReport.Message.Clear();
            VmReport.SetsystemGuid();
            VmReport.SelectNodexGuid();
            List<Guid> systems = PageConst.ReportViewInfoInfo.SelectSystem.ToList();
            // Nothing is exported and nothing is saved when no system is selected.
            if (systems.Count == 0)
            {
                VmReport.Message.Add(MesType.Warn, "ErrorMessage008");
                PageCommon.ShowMsg(VmReport.Message);
                return;
            }
            // A blank name or a folder that does not exist stops the export before anything is
            // written to disk.
            if (string.IsNullOrWhiteSpace(VmReport.ReportName) || !System.IO.Directory.Exists(VmReport.ReportPath))
            {
                VmReport.Message.Add(MesType.Warn, "W12136");
                PageCommon.ShowMsg(VmReport.Message);
                return;
            }

            // Choices are saved only after validation passes, so rejected input never replaces the
            // stored settings.
            ReportViewInfoSave();
            // The user's Language number is used as an index into the key order of languageList.
            // That order must match the stored numbers.
            string language = LanguageHelper.languageList.Keys.ToList()[PageConst.PreferenceUnitsModel.vmLogin.userInfo.Language];
            // Starts as an empty list so the check after the try still works if an exception is
            // thrown before OutPutDWG fills it.
            List<string> failList = new List<string>();
            ThreadManager.OpenThread();
            try
            {
                if (VmReport.Word == true || VmReport.Excel == true || VmReport.PDF == true)
                {
                    // Report data is gathered once and reused by every selected format.
                    VmReport.GetReportInfo(systems);
                    if (VmReport.Word == true) ExportWord.ExportWordFile(VmReport, language);
                    if (VmReport.Excel == true) NPOIHelper.ExprotProjectReport(VmReport, language);
                    if (VmReport.PDF == true) ExportPdf.ExportPdFile(VmReport, language);
                }
                if (VmReport.CAD == true || ChkCADDevice.IsChecked == true)
                {
                    // The OutPutDWG constructor does the work. Its out list carries the items that
                    // failed, which are shown after the busy indicator closes.
                    new OutPutDWG(PageConst.ProjectHelper, systems, VmReport.ReportName, VmReport.ReportPath, VmReport.CAD == true, ChkCADDevice.IsChecked == true, out failList);
                }
            }
            catch (Exception ex)
            {
                // The error is logged and shown, but the method carries on to the failure list and
                // the spec-table step.
                VRFHelper.Logger.Log(LogType.Error, ex);
                MessageBox.Show(LanguageHelper.GetControlLanguage(ex.Message));
            }
            finally
            {
                // Runs even when an export throws, so the busy indicator always closes.
                ThreadManager.IsClose();
            }
            if (failList.Count > 0)
            {
                MessageBox.Show(string.Join(Environment.NewLine, failList));
            }

            // 规格参数表：在参数窗体中选择机组后导出
            if (VmReport.SWord == true || VmReport.SExcel == true)
            {
                Window win;
                // RoofTop projects get their own parameter window. Every other selector type uses
                // WinParameters.
                if (PageConst.ProjectHelper.GetCurrProject().m_SelectorType == SelectorType.RoofTop)
                {
                    win = new WinParameters_RoofTop(systems, VmReport.SWord == true, VmReport.SExcel == true, VmReport.ReportName, VmReport.ReportPath);
                }
                else
                {
                    win = new WinParameters(systems, VmReport.SWord == true, VmReport.SExcel == true, VmReport.ReportName, VmReport.ReportPath);
                }
                // The owner is the window that hosts this page, so the modal dialog stays on top
                // of it.
                win.Owner = Window.GetWindow(this);
                PageCommon.ShowDialog(win);
            }
        }

        /// <summary>
        /// Copies this page's choices into the shared report info. The CAD-device value is taken
        /// from the checkbox, not from VmReport.
        /// </summary>
        private void ReportViewInfoSave()
        {
            var info = PageConst.ReportViewInfoInfo;
            info.ReprotName = VmReport.ReportName;
            info.ReprotPath = VmReport.ReportPath;
            info.Word = VmReport.Word;
            info.Excel = VmReport.Excel;
            info.Pdf = VmReport.PDF;
            info.SWord = VmReport.SWord;
            info.SExcel = VmReport.SExcel;
            info.CAD = VmReport.CAD;
            info.CAD_Device = ChkCADDevice.IsChecked;
        }
    }
}
