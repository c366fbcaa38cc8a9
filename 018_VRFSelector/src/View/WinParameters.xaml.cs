/*
 * Shows a report window listing outdoor and indoor units in two data grids, where the user ticks
 * units and then exports a report through the view model. The constructor builds the grid columns,
 * creates the view model from the system ids and export options, and binds both grids to its full
 * unit collections. A type selector swaps each grid's source for a filtered copy, and the
 * select-all boxes and the row-click toggle write IsCheck onto the same unit objects the view
 * model holds. A memory checkbox decides whether switching the type filter clears every tick.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using VRFSelector.Common;
using VRFSelector.ViewModel;
using VRFCommon;

namespace VRFSelector.View
{
    /// <summary>
    ///构件参数报告
    /// </summary>
    public partial class WinParameters : BaseWindow
    {
        /// <summary>
        /// Owns the full outdoor and indoor collections; the grids show either these or filtered
        /// copies of them.
        /// </summary>
        private VmParameters vmParameters;
        private ObservableCollection<DataGridColumnModel> IndoorUnitcolumn;
        private ObservableCollection<DataGridColumnModel> OutdoorUnitcolumn;
        public WinParameters(List<Guid> SystemGuids, bool Isword, bool IsExcel, string ReportName, string Reportpath)
        {
            // InitializeComponent must run first, because InitShowList below adds columns to grids
            // that the XAML creates.
            InitializeComponent();
            LanguageHelper.GetElement(this);
           InitShowList();
            // The view model receives all five constructor arguments plus a fixed true.
            vmParameters = new VmParameters(SystemGuids, Isword, IsExcel, ReportName, Reportpath, true);
            DgOutUnits.ItemsSource = vmParameters.OutdoorUnits;
            DgIndoorUnits.ItemsSource = vmParameters.IndoorUnits;
            this.DataContext = vmParameters;
            // Starts the type selector at its first entry; IsSelectorTypeChecked and
            // UniType_Change read SelectedValue and call ToString on it.
            UniType.SelectedIndex = 0;
            // Starts with selection memory on, so changing the type filter keeps existing ticks
            // until the user unticks this box.
            ChkCheckMemoy.IsChecked = true;
        }

        private void InitShowList()
        {
            // The last three text columns bind to Num, SystemName, ModelCustomer and Counts on
            // each row, and the checkbox column binds to IsCheck, which the handlers below change.
            OutdoorUnitcolumn = new ObservableCollection<DataGridColumnModel>
            {
                new DataGridColumnModel(DataGridColumnEnum.DataGridCheckBoxColumn, "", "IsCheck", "1"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, LanguageHelper.GetControlLanguage("M50000"), "Num", "1"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, LanguageHelper.GetControlLanguage("W12033"), "SystemName", "1"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, LanguageHelper.GetControlLanguage("W80004"), "ModelCustomer", "1"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, LanguageHelper.GetControlLanguage("W12014"), "Counts", "1"),
            };
            DataGridHelper.CreateColumns(OutdoorUnitcolumn, DgOutUnits);
            // The indoor grid gets the same columns except SystemName, and a different header text
            // key for the model column.
            IndoorUnitcolumn = new ObservableCollection<DataGridColumnModel>
            {
                new DataGridColumnModel(DataGridColumnEnum.DataGridCheckBoxColumn, "", "IsCheck", "1"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, LanguageHelper.GetControlLanguage("M50000"), "Num", "1"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, LanguageHelper.GetControlLanguage("W50015"), "ModelCustomer", "1"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, LanguageHelper.GetControlLanguage("W12014"), "Counts", "1"),
            };
            DataGridHelper.CreateColumns(IndoorUnitcolumn, DgIndoorUnits);
         }

        //导出
        private void BtnOutput_Click(object sender, RoutedEventArgs e)
        {
            vmParameters.OutputReport();
        }

        //鼠标抬起->选中CheckBox
        private void DgIndoorUnits_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // The tick toggles only when the row under the pointer is also the grid's selected
            // item, so a release over empty space, a header or a different row changes nothing.
            ModelUnits selectValue = DgIndoorUnits.SelectedItem as ModelUnits;
            var source = GetElementFromPoint(sender as ItemsControl, e.GetPosition(sender as ItemsControl));
            if (selectValue != null && selectValue == source)
            {
                // The match is looked up in the full collection; a filtered source holds the same
                // objects, so this works under any type filter.
                var dg = vmParameters.IndoorUnits.FirstOrDefault(item => item == selectValue);
                if (dg != null) dg.IsCheck = !dg.IsCheck;
            }
        }

        //鼠标抬起->选中CheckBox
        private void DgOutUnits_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            ModelUnits selectValue = DgOutUnits.SelectedItem as ModelUnits;
            var source = GetElementFromPoint(sender as ItemsControl, e.GetPosition(sender as ItemsControl));
            if (selectValue != null && selectValue == source)
            {
                var dg = vmParameters.OutdoorUnits.FirstOrDefault(item => item == selectValue);
                if (dg != null){dg.IsCheck = !dg.IsCheck;}
            }
        }

        //获取点击的LisItem
        private object GetElementFromPoint(ItemsControl itemsControl, Point point)
        {
            // A hit test that finds nothing, or finds an element that is not a UIElement, leaves
            // element null and the method returns null.
            UIElement element = itemsControl.InputHitTest(point) as UIElement;
            while (element != null)
            {
                if (element == itemsControl)
                {
                    return null;
                }
                // ItemFromContainer gives DependencyProperty.UnsetValue for elements that are not
                // item containers, so the loop keeps climbing the visual tree until it reaches a
                // row container.
                object item = itemsControl.ItemContainerGenerator.ItemFromContainer(element);
                if (!item.Equals(DependencyProperty.UnsetValue))
                    return item;
                element = (UIElement)VisualTreeHelper.GetParent(element);
            }
            return null;
        }

        //全选
        private void ChkCheckAllODU_Checked(object sender, RoutedEventArgs e)
        {
            // Runs over the full collection, not the grid's filtered source, so units hidden by
            // the filter are set too. For example, with VRF selected and the box ticked, VRF units
            // become checked and every other type is unchecked; with the box unticked, all units
            // are unchecked.
            foreach (var item in vmParameters.OutdoorUnits)
            {
                if (ChkCheckAllODU.IsChecked == true && IsSelectorTypeChecked(item.m_SelectorType))
                {
                    item.IsCheck = true;
                }
                else
                {
                    item.IsCheck = false;
                }
            }
        }

        private void ChkCheckAllIDU_Checked(object sender, RoutedEventArgs e)
        {
            // Indoor counterpart of the outdoor select-all, with the same type rule applied to the
            // full indoor collection.
            foreach (var item in vmParameters.IndoorUnits)
            {
                if (ChkCheckAllIDU.IsChecked == true && IsSelectorTypeChecked(item.m_SelectorType))
                {
                    item.IsCheck = true;
                }
                else
                {
                    item.IsCheck = false;
                }
            }
        }

        /// <summary>
        /// 是否选择类型
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private bool IsSelectorTypeChecked(SelectorType type)
        {
            // Compares the selector's value as text. ALL and any value not listed below both
            // return true.
            switch (UniType.SelectedValue.ToString())
            {
                case "ALL":
                    return true;
                case "VRF":
                    return type == SelectorType.VRF;
                case "Umatch":
                    return type == SelectorType.Umatch;
                case "RoofTop":
                    return type == SelectorType.RoofTop;
            }
            return true;
        }

        /// <summary>
        /// 类型选择发生变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UniType_Change(object sender, SelectionChangedEventArgs e)
        {
            // Each filter case builds a new collection snapshot, so units added to the view model
            // afterwards appear only after the selection changes again. A value not listed below
            // leaves both grid sources as they are.
            switch (UniType.SelectedValue.ToString())
            {
                case "ALL":
                    DgOutUnits.ItemsSource = vmParameters.OutdoorUnits;
                    DgIndoorUnits.ItemsSource = vmParameters.IndoorUnits;
                    break;
                case "VRF":
                    DgOutUnits.ItemsSource = Filter(vmParameters.OutdoorUnits, SelectorType.VRF);
                    DgIndoorUnits.ItemsSource = Filter(vmParameters.IndoorUnits, SelectorType.VRF);
                    break;
                case "Umatch":
                    DgOutUnits.ItemsSource = Filter(vmParameters.OutdoorUnits, SelectorType.Umatch);
                    DgIndoorUnits.ItemsSource = Filter(vmParameters.IndoorUnits, SelectorType.Umatch);
                    break;
                case "RoofTop":
                    DgOutUnits.ItemsSource = Filter(vmParameters.OutdoorUnits, SelectorType.RoofTop);
                    DgIndoorUnits.ItemsSource = Filter(vmParameters.IndoorUnits, SelectorType.RoofTop);
                    break;
            }
            // With memory off, every tick is cleared on each type change, including ticks on units
            // the new filter hides.
            if (ChkCheckMemoy.IsChecked == false)
            {
                ClearSelectState();
            }
        }

        /// <summary>
        /// 过滤不同类型数据
        /// </summary>
        /// <param name="list"></param>
        /// <param name="SelectorType"></param>
        /// <returns></returns>
        private ObservableCollection<ModelUnits> Filter(
            ObservableCollection<ModelUnits> list, SelectorType SelectorType)
        {
            // Copies matching units in their original order into a new collection. An empty input,
            // or one with no matches, gives an empty collection.
            ObservableCollection<ModelUnits> outlist = new ObservableCollection<ModelUnits>();
            foreach (var item in list)
            {
                if (item.m_SelectorType == SelectorType) outlist.Add(item);
            }
            return outlist;
        }

        /// <summary>
        /// 记住选择状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChkCheckMemoy_Checked(object sender, RoutedEventArgs e)
        {
            // Only unticking does anything here. Ticking the box again does not bring back ticks
            // that were already cleared.
            if (ChkCheckMemoy.IsChecked == false)
            {
                ClearSelectState();
            }
        }

        private void ClearSelectState()
        {
            // Clears both full collections, so units outside the current filter lose their ticks
            // as well.
            foreach (var item in vmParameters.OutdoorUnits)
            {
                item.IsCheck = false;
            }
            foreach (var item in vmParameters.IndoorUnits)
            {
                item.IsCheck = false;
            }
        }
    }
}
