/*
 * Shows the indoor units of the given systems in a grid with a check column and passes report
 * output to the view model. The constructor builds the columns first, then creates the view model
 * and binds the grid to its IndoorUnits list. Clicking a row or the select-all box changes IsCheck
 * on items of that same list, so the view model sees the user's choices when OutputReport runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


using VRFSelector.Common;
using VRFSelector.ViewModel;
using System.Collections.ObjectModel;

namespace VRFSelector.View
{
    /// <summary>
    /// WinParameters_RoofTop.xaml 的交互逻辑
    /// </summary>
    public partial class WinParameters_RoofTop : BaseWindow
    {
        /// <summary>
        /// Created once in the constructor; it owns the unit list shown in the grid and produces
        /// the report.
        /// </summary>
        private VmParameters vmParameters;
        private ObservableCollection<DataGridColumnModel> IndoorUnitcolumn;
        public WinParameters_RoofTop(List<Guid> SystemGuids, bool Isword, bool IsExcel, string ReportName, string Reportpath)
        {
            InitializeComponent();
            LanguageHelper.GetElement(this);
            // Only builds the grid columns; the data source is assigned after the view model
            // exists.
            InitShowList();
            vmParameters = new VmParameters(SystemGuids, Isword, IsExcel, ReportName, Reportpath, true);

            DgIndoorUnits.ItemsSource = vmParameters.IndoorUnits;
        }

        /// <summary>
        /// 初始化表格字段参数
        /// </summary>
        private void InitShowList()
        {
            // Each entry names a row property: the row number, the IsCheck flag (a check column
            // with an empty header), the system name, the customer model and the count.
            IndoorUnitcolumn = new ObservableCollection<DataGridColumnModel> {
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,LanguageHelper.GetControlLanguage("M50000"),"Num","1",""),
                new DataGridColumnModel(DataGridColumnEnum.DataGridCheckBoxColumn,"","IsCheck","1",""),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,LanguageHelper.GetControlLanguage("W12033"),"SystemName","1",""),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,LanguageHelper.GetControlLanguage("W50015"),"ModelCustomer","1",""),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,LanguageHelper.GetControlLanguage("W12014"),"Counts","1","")
            };
            DataGridHelper.CreateColumns(IndoorUnitcolumn, DgIndoorUnits);
        }

        private void BtnOutput_Click(object sender, RoutedEventArgs e)
        {
            vmParameters.OutputReport();
        }
        private void DgIndoorUnits_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // A mouse-up anywhere on the grid flips IsCheck of the selected row; nothing changes
            // when no row is selected.
            ModelUnits selectValue = DgIndoorUnits.SelectedItem as ModelUnits;
            if (selectValue != null)
            {
                // The lookup is by reference, so only items that belong to the view model's list
                // are toggled.
                ModelUnits model = vmParameters.IndoorUnits.FirstOrDefault(item => item == selectValue);
                if (model != null)
                    model.IsCheck = !model.IsCheck;
            }
        }
        private void ChkCheckAllIDU_Checked(object sender, RoutedEventArgs e)//全选操作
        {
            // Every unit takes the box's current state rather than always true, so running this
            // handler after the box is cleared unchecks all units.
            foreach (var item in vmParameters.IndoorUnits)
            {
                if (ChkCheckAllIDU.IsChecked == true)
                {
                    item.IsCheck = true;
                }
                else
                {
                    item.IsCheck = false;
                }
            }
        }
    }
}
