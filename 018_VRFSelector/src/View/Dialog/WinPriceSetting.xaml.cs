/*
 * Edits device prices for the preferences. The view model is built from the VmPreference passed
 * in, and the price list is filtered by selection type, series type, device type, metric or
 * British units and a search text. Every filter change reloads the list and returns the window to
 * view mode, where Edit is shown and UpdatePrice is hidden. Edit clears the pending change list
 * and enables the price cells; typing in a cell records that item in the list, and UpdatePrice
 * applies the list and reloads. Importing and exporting .xls price tables is handed to the view
 * model, and prices are saved and copied into the global preference whenever the window closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Microsoft.Win32;
using NPOI.HPSF;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using VRFSelector.Common;
using VRFSelector.ViewModel;

namespace VRFSelector.View.Dialog
{
    /// <summary>
    /// WinPriceSetting.xaml 的交互逻辑
    /// </summary>
    public partial class WinPriceSetting : BaseWindow
    {
        private VmPriceSetting vmPriceSetting;

        public WinPriceSetting(VmPreference vmPreference)
        {
            InitializeComponent();
            LanguageHelper.GetElement(this);
            // The view model is created in the constructor, before Loaded, so every handler can
            // use it.
            this.vmPriceSetting = new VmPriceSetting(vmPreference);
            this.DataContext = this.vmPriceSetting;
            // Save and Cancel both only close the window, so this Closing handler saves the prices
            // for either button and for the title-bar close.
            this.Closing += new System.ComponentModel.CancelEventHandler(Win_Close);
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {

        }

        //浏览价格表
        private void BtnBrows_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog selectFileDialog = new OpenFileDialog();

            selectFileDialog.RestoreDirectory = true;
            selectFileDialog.Multiselect = false;
            selectFileDialog.Filter = "Excel files(*.xls)|*.xls";
            if (selectFileDialog.ShowDialog() == true)
            {
                // Only the path is stored; Import reads it later.
                this.vmPriceSetting.m_TemplatePath = selectFileDialog.FileName;
            }
        }

        //导出价格表
        private void BtnExport_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.Filter = "Excel files(*.xls)|*.xls";
            if (saveFileDialog.ShowDialog() == true)
            {
                // Writing the file is left to the view model; a cancelled dialog does nothing.
                this.vmPriceSetting.ExportExcelDevicePriceCollection(saveFileDialog.FileName);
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
            ICell cell = row.CreateCell(index);
            cell.CellStyle = cellStyle;
            cell.SetCellValue(value);
        }
        
        //导入价格表
        private void BtnImport_Click(object sender, RoutedEventArgs e)
        {
            //选择Excel为空
            string excelPath = this.vmPriceSetting.m_TemplatePath;
            // A path must have been chosen with Browse; otherwise a warning is shown and the
            // import is skipped.
            if (string.IsNullOrEmpty(excelPath))
            {
                PageCommon.ShowMsg(LanguageHelper.GetControlLanguage("W18008"));
                return;
            }
            try
            {
                // OpenThread is paired with IsClose in the finally block, so IsClose runs even
                // when the import throws.
                ThreadManager.OpenThread();
                this.vmPriceSetting.ImportExcelDevicePriceCollection(excelPath);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                // This return still runs the finally block, so the list is reloaded and view mode
                // restored after a failed import too.
                return;
            }
            finally
            {
                ThreadManager.IsClose();
                this.vmPriceSetting.InitDevicePriceCollection(SearchText.Text);
                UpdatePrice.Visibility = Visibility.Hidden;
                Edit.Visibility = Visibility.Visible;
            }

        }

        //保存设置
        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        //取消设置
        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        private void Win_Close(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.vmPriceSetting.SavePriceSetting();
            // The saved prices are copied into the preference info held by PageConst.
            PageConst.PreferenceUnitsModel.PreferenceInfo.Prices = this.vmPriceSetting.PreferenceInfo.Prices;
        }

        //类型选择
        private void CbCurrentSelectionType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.vmPriceSetting.InitDevicePriceCollection(SearchText.Text);
            // Selection-type and device-type changes also rebuild the series-type list and its
            // enabled state; the series-type handler below only reloads prices.
            this.vmPriceSetting.InitSeriesTypeCollection();
            this.vmPriceSetting.InitSeriesTypeComboxIsEnable();
            UpdatePrice.Visibility = Visibility.Hidden;
            Edit.Visibility = Visibility.Visible;
        }

        //机组类型选择
        private void CbCurrentSeriesType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.vmPriceSetting.InitDevicePriceCollection(SearchText.Text);
            UpdatePrice.Visibility = Visibility.Hidden;
            Edit.Visibility = Visibility.Visible;
        }

        //设备类型类型选择
        private void CbCurrentDeviceType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.vmPriceSetting.InitDevicePriceCollection(SearchText.Text);
            this.vmPriceSetting.InitSeriesTypeCollection();
            this.vmPriceSetting.InitSeriesTypeComboxIsEnable();
            UpdatePrice.Visibility = Visibility.Hidden;
            Edit.Visibility = Visibility.Visible;
        }

        //公制
        private void RdMetric_Click(object sender, RoutedEventArgs e)
        {
            this.vmPriceSetting.InitDevicePriceCollection(SearchText.Text);
            UpdatePrice.Visibility = Visibility.Hidden;
            Edit.Visibility = Visibility.Visible;
        }

        //英制
        private void RdBritish_Click(object sender, RoutedEventArgs e)
        {
            this.vmPriceSetting.InitDevicePriceCollection(SearchText.Text);
            UpdatePrice.Visibility = Visibility.Hidden;
            Edit.Visibility = Visibility.Visible;
        }

        private void SearchText_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Only an emptied box reloads at once; any other text waits for the Search button.
            if (SearchText.Text == "")
            {
                this.vmPriceSetting.InitDevicePriceCollection(SearchText.Text);
                this.vmPriceSetting.InitSeriesTypeCollection();
                this.vmPriceSetting.InitSeriesTypeComboxIsEnable();
                UpdatePrice.Visibility = Visibility.Hidden;
                Edit.Visibility = Visibility.Visible;
            }

        }

        private void BtnSearch_Click(object sender, RoutedEventArgs e)
        {
            this.vmPriceSetting.InitDevicePriceCollection(SearchText.Text);
            UpdatePrice.Visibility = Visibility.Hidden;
            Edit.Visibility = Visibility.Visible;
        }

        private void BtnClear_Click(object sender, RoutedEventArgs e)
        {
            // Setting the text to empty raises TextChanged, which already reloads and resets the
            // buttons; the next line then reloads once more.
            SearchText.Text = "";
            this.vmPriceSetting.InitDevicePriceCollection(SearchText.Text);
        }

        private void Edit_Click(object sender, RoutedEventArgs e)
        {
            // Starting an edit drops any changes recorded earlier, so UpdatePrice applies only
            // edits made after this click.
            this.vmPriceSetting.m_DevicePriceChangeCollection.Clear();
            this.vmPriceSetting.ChangeDeviceIsPriceEnableStatus(true);
            UpdatePrice.Visibility = Visibility.Visible;
            Edit.Visibility = Visibility.Hidden;
        }

        private void UpdatePrice_Click(object sender, RoutedEventArgs e)
        {
            // Changes are applied first, then the list is reloaded to show the stored values.
            this.vmPriceSetting.UpdateDevicePrice();
            this.vmPriceSetting.InitDevicePriceCollection(SearchText.Text);
            UpdatePrice.Visibility = Visibility.Hidden;
            Edit.Visibility = Visibility.Visible;
        }

        private void DevicePrice_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            double result = 0;
            string str = e.Text;
            // e.Text holds only the newly typed piece: a digit or a lone dot passes, while a
            // letter or a minus sign fails double.TryParse and is blocked.
            if (str != "" && !double.TryParse(str, out result) && str != ".")
            {
                e.Handled = true;
            }
        }
        private void DevicePrice_TextChanged(object sender, TextChangedEventArgs e)
        {
            //e:出入的参数
            if (sender is TextBox txt && txt.DataContext is VRFSelector.ViewModel.Model.PriceModel.PriceSetting devicePrice)
            {
                string price = txt.Text;
                double result = 0;
                // The whole text is checked again here because the check above sees each piece
                // alone; e.g. typing a dot after 1.2 passes that check, but 1.2. fails to parse
                // and is reverted to the last stored m_Price.
                if (price != "" && !double.TryParse(price, out result) && price != ".")
                {
                    // Assigning Text raises this handler again with the restored, valid value.
                    txt.Text = devicePrice.m_Price;
                    return;
                }
                else
                {
                    // An empty string or a lone dot is stored as the price as it stands.
                    devicePrice.m_Price = txt.Text;
                    // The Contains check keeps each edited item in the change list once, however
                    // many keystrokes it gets.
                    if (!this.vmPriceSetting.m_DevicePriceChangeCollection.Contains(devicePrice))
                    {
                        this.vmPriceSetting.m_DevicePriceChangeCollection.Add(devicePrice);
                    }
                }
            }
        }
    }
}
