/*
 * Lets the user build a new UI language. The current language's texts are shown as rows of key,
 * current text and new text; these rows can be exported to an .xls sheet, edited outside the
 * program, imported back and saved under a new language name. The view model is fetched or rebuilt
 * when the window loads, and every button handler then reads and writes that same instance, so the
 * handlers need Loaded to have run first. Browse only stores the chosen path and Import reads it.
 * Export and import share one layout: a header row, then data rows in three columns. Save writes
 * the rows to an XML file named after the new language and adds that name to LanguageHelper's
 * language list.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;

using Microsoft.Win32;
using NPOI.HPSF;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using VRFSelector.Common;
using VRFSelector.ViewModel;

namespace VRFSelector.View.Dialog
{
    /// <summary>
    /// WinLanguageSetting.xaml 的交互逻辑
    /// </summary>
    public partial class WinLanguageSetting : BaseWindow
    {
        /// <summary>
        /// Shared by all handlers; it is assigned in Page_Loaded, not in the constructor, so it
        /// stays null until the window has loaded.
        /// </summary>
        private VmLanguageSetting vmLanguageSetting;

        public WinLanguageSetting()
        {
            InitializeComponent();
            LanguageHelper.GetElement(this);
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            vmLanguageSetting = VmLanguageSetting.GetInstance();
            ObservableCollection<string> languageKeyCollection = new ObservableCollection<string>(LanguageHelper.languageList.Keys);
            // The singleton is kept only when its language list has as many entries as
            // LanguageHelper.languageList and its current language equals the key at the user's
            // stored language index; e.g. with keys English, Chinese and Language 1 the expected
            // current language is Chinese. Otherwise a fresh view model is built.
            if (vmLanguageSetting.m_LanguageCollection.Count != LanguageHelper.languageList.Keys.Count || vmLanguageSetting.m_CurrentLanguage != languageKeyCollection[PageConst.PreferenceUnitsModel.vmLogin.userInfo.Language])
            {
                vmLanguageSetting = new VmLanguageSetting();
            }
           
            //主语言用户不可自主编辑
            vmLanguageSetting.m_NewLanguage = string.Empty;
            current.Header = LanguageHelper.GetControlLanguage("L0001");
            newLable.Content = LanguageHelper.GetControlLanguage("L0002");
            text1.Text = LanguageHelper.GetControlLanguage("L0011");
            // DataContext is set last, after the view model has been chosen and its new-language
            // name cleared, so the bindings see the final instance.
            this.DataContext = vmLanguageSetting;
        }

        private void BtnBrows_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog selectFileDialog = new OpenFileDialog();

            selectFileDialog.RestoreDirectory = true;
            selectFileDialog.Multiselect = false;
            // Only the .xls format is offered because the import parses the file with
            // HSSFWorkbook, which reads that format.
            selectFileDialog.Filter = "Excel files(*.xls)|*.xls";
            if (selectFileDialog.ShowDialog() == true)
            {
                // Only the path is stored; nothing is read until Import is clicked.
                this.vmLanguageSetting.m_TemplatePath = selectFileDialog.FileName;
            }
        }

        private void BtnExport_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.Filter = "Excel files(*.xls)|*.xls";
            if (saveFileDialog.ShowDialog() == true)
            {
                string saveFileName = saveFileDialog.FileName;
                FileStream sw = null;
                IRow row = null;
                try
                {
                    int fND_tc180DataCount = vmLanguageSetting.m_LanguageContentCollection.Count;
                    // When there are no rows, nothing is written and no message is shown.
                    if (vmLanguageSetting.m_LanguageContentCollection != null && fND_tc180DataCount > 0)
                    {
                        HSSFWorkbook workbook = new HSSFWorkbook();
                        //创建单元格样式 
                        ICellStyle normalBordeFormat = workbook.CreateCellStyle();
                        //文本换行
                        normalBordeFormat.WrapText = true;

                        DocumentSummaryInformation dsi = PropertySetFactory.CreateDocumentSummaryInformation();
                        dsi.Company = "NPOI Team";
                        workbook.DocumentSummaryInformation = dsi;

                        SummaryInformation si = PropertySetFactory.CreateSummaryInformation();
                        si.Subject = "NPOI SDK Example";
                        workbook.SummaryInformation = si;

                        //创建工作表 
                        ISheet sheet = workbook.CreateSheet("LanguageSetting");

                        // Widths are in 1/256 of a character: 5280 is about 20 characters for the
                        // key, 20400 about 80 for the current text and 14400 about 56 for the new
                        // text.
                        sheet.SetColumnWidth(0, 5280);
                        sheet.SetColumnWidth(1, 20400);
                        sheet.SetColumnWidth(2, 14400);

                        // Row 0 is the header; data rows start at row 1, which is the row the
                        // import loop begins with.
                        row = sheet.CreateRow(0);
                        ICellStyle headStyle = workbook.CreateCellStyle();
                        //字体
                        IFont headFont = workbook.CreateFont();
                        headFont.FontHeightInPoints = 12;
                        headFont.Boldweight = 10;
                        headStyle.SetFont(headFont);

                        //写入头信息 

                        createCell(row, 0, headStyle, LanguageHelper.GetControlLanguage("L0010"));
                        createCell(row, 1, headStyle, LanguageHelper.GetControlLanguage("L0001"));
                        createCell(row, 2, headStyle, LanguageHelper.GetControlLanguage("L0002"));

                        // rowNo counts data rows so that the nth item lands on sheet row n+1,
                        // below the header.
                        int rowNo = 0;
                        foreach (VRFSelector.ViewModel.Model.LanguageModel.LanguageSetting model in vmLanguageSetting.m_LanguageContentCollection)
                        {
                            //创建行 
                            row = sheet.CreateRow(rowNo + 1);
                            createCell(row, 0, normalBordeFormat, model.m_Key);
                            createCell(row, 1, normalBordeFormat, model.m_CurrentLanguageContent);
                            createCell(row, 2, normalBordeFormat, model.m_NewLanguageContent);
                            rowNo++;
                        }

                        // The success message is shown inside the using block, so it appears only
                        // after Write returns without throwing.
                        using (sw = File.Create(saveFileName))
                        {
                            workbook.Write(sw);
                            PageCommon.ShowMsg(LanguageHelper.GetControlLanguage("L0007"));
                        }
                    }

                }
                catch (Exception)
                {
                    // Any failure ends here: the stream is closed if it had been created, and no
                    // message is shown.
                    if (sw != null)
                    {
                        sw.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Excel表格添加行
        /// </summary>
        /// <param name="row"></param>
        /// <param name="index"></param>
        /// <param name="cellStyle"></param>
        /// <param name="value"></param>
        private void createCell(IRow row, int index, ICellStyle cellStyle, string value)
        {
            // Every cell is written as a string, and the style object passed in is shared by all
            // cells that use it.
            ICell cell = row.CreateCell(index);
            cell.CellStyle = cellStyle;
            cell.SetCellValue(value);
        }

        private void BtnImport_Click(object sender, RoutedEventArgs e)
        {
            HSSFWorkbook hssfWorkbook = null;
            //选择Excel为空
            string excelPath = this.vmLanguageSetting.m_TemplatePath;
            // Import needs a path picked with Browse first; with none, a warning is shown and
            // nothing changes.
            if (string.IsNullOrEmpty(excelPath))
            {
                PageCommon.ShowMsg(LanguageHelper.GetControlLanguage("W18008"));
                return;
            }

            try
            {
                using (FileStream file = File.OpenRead(excelPath))
                {
                    // The whole workbook is read into memory, so the stream can be closed before
                    // the sheet is parsed.
                    hssfWorkbook = new HSSFWorkbook(file);
                    file.Close();

                    try
                    {
                        if (hssfWorkbook != null)
                        {
                            // Only the first sheet is read, matching the single sheet the export
                            // creates.
                            ISheet sheet = hssfWorkbook.GetSheetAt(0);
                            IRow row = null;
                            ObservableCollection<VRFSelector.ViewModel.Model.LanguageModel.LanguageSetting> resultCollection = new ObservableCollection<VRFSelector.ViewModel.Model.LanguageModel.LanguageSetting>();
                            VRFSelector.ViewModel.Model.LanguageModel.LanguageSetting model;
                            //导入内容为空
                            if (sheet.LastRowNum == 0)
                            {
                                // LastRowNum 0 means the sheet holds only a header row or nothing;
                                // throwing jumps to the inner catch, which reports the import as
                                // failed.
                                throw new Exception();
                            }

                            // Rows 1 to LastRowNum are read inclusive, skipping the header.
                            for (int j = 1; j <= sheet.LastRowNum; j++)
                            {
                                row = sheet.GetRow(j);
                                if (row == null || row.Cells.Count == 0)
                                {
                                    // The first missing or empty row ends the import, so any rows
                                    // below a gap are ignored.
                                    break;
                                }

                                if (row.GetCell(0) == null || row.GetCell(1) == null || string.IsNullOrEmpty(row.GetCell(0).ToString().Trim()) || string.IsNullOrEmpty(row.GetCell(1).ToString().Trim()))
                                {
                                    // Rows with a blank key or blank current text are skipped and
                                    // the loop goes on; e.g. a row holding only a new text in
                                    // column 2 is dropped.
                                    continue;
                                }

                                string key = row.GetCell(0).ToString();
                                string currentLanguage = row.GetCell(1).ToString();
                                // The new-text column may be absent, in which case it becomes an
                                // empty string.
                                string newLanguage = row.GetCell(2) == null ? "" : row.GetCell(2).ToString();

                                model = new VRFSelector.ViewModel.Model.LanguageModel.LanguageSetting(key, currentLanguage, newLanguage);
                                resultCollection.Add(model);
                            }

                            // The imported rows replace the whole collection rather than being
                            // merged with it by key.
                            this.vmLanguageSetting.m_LanguageContentCollection = resultCollection;
                            PageCommon.ShowMsg(LanguageHelper.GetControlLanguage("L0008"));
                        }
                    }
                    catch (Exception)
                    {
                        // Parse errors, including an empty sheet, show both a status message and a
                        // dialog; errors opening the file fall through to the outer catch, which
                        // shows the exception text.
                        PageCommon.ShowMsg(LanguageHelper.GetControlLanguage("L0009"));
                        MessageBox.Show(LanguageHelper.GetControlLanguage("L0023"));
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        //保存语言设置
        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            // The name is rejected if it contains any of the ASCII or full-width punctuation marks
            // in this character class; letters and spaces pass.
            System.Text.RegularExpressions.Regex regEx = new System.Text.RegularExpressions.Regex(@"[`~!@#$%^&*()+=|{}':;',\[\].<>/?~！@#￥%……&*（）——+|{}【】‘；：”“’。，、？]");
            if (regEx.IsMatch(this.vmLanguageSetting.m_NewLanguage))
            {
                PageCommon.ShowMsg(LanguageHelper.GetControlLanguage("L0020"));
            }
            else if (string.IsNullOrEmpty(this.vmLanguageSetting.m_NewLanguage.Trim()))
            {
                // This runs after the regex: a name made only of spaces passes the punctuation
                // test and is caught here.
                PageCommon.ShowMsg(LanguageHelper.GetControlLanguage("L0013"));
            }
            else
            {
                // E.g. the name French gives the file Lang_French.xml; this bare file name is also
                // what gets stored in the language list.
                string path = "Lang_" + this.vmLanguageSetting.m_NewLanguage + ".xml";
                LanguageHelper.writeLanguageContent(this.vmLanguageSetting.m_LanguageContentCollection, path);
                //插入新建的语言
                if (!LanguageHelper.languageList.ContainsKey(this.vmLanguageSetting.m_NewLanguage))
                {
                    // Only a new name is added, so saving again under an existing name does not
                    // throw on a duplicate key.
                    LanguageHelper.languageList.Add(this.vmLanguageSetting.m_NewLanguage, path);
                }

                // The view model's language list is rebuilt from the keys so it includes the new
                // entry before writeLanguage is called.
                this.vmLanguageSetting.m_LanguageCollection = new ObservableCollection<string>(LanguageHelper.languageList.Keys);
                LanguageHelper.writeLanguage();

                // The message is formatted with the new name and the help-document folder under
                // the application's base directory.
                MessageBox.Show(string.Format(LanguageHelper.GetControlLanguage("L0022"), this.vmLanguageSetting.m_NewLanguage, AppDomain.CurrentDomain.BaseDirectory + @"Resourse\HelpDoc\"));
                this.Close();
            }
        }

        //取消设置
        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void CbCurrentLanguage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The dictionary for the selected language is loaded before the content rows are
            // rebuilt.
            LanguageHelper.GetLanguageDic(CbCurrentLanguage.SelectedValue.ToString(), true);
            vmLanguageSetting.InitLanguageContentCollection();
        }
    }
}
