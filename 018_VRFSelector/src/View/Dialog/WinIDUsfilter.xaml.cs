/*
 * A dialog for linking units and controller wirings that runs in one of two modes, chosen by the
 * filterType argument. In the true mode the grid lists vm_WringEdit.IDUs with check boxes, a
 * unit-type combo and a name search, and OK adds or removes units on the current controller
 * wiring, collecting warnings in mes. In the false mode the grid lists
 * vm_WringEdit.WringGroupList, clicking a row unchecks the other controllers, and OK attaches the
 * passed-in unit to the checked controller. One grid, DgUnits, serves both modes: the filter,
 * search and clear handlers swap its ItemsSource, while the check state lives on the view-model
 * items themselves.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using VRFCommon;
using VRFModel.Common;
using VRFProject.Project;
using VRFSelector.Common;
using static VRFSelector.Common.PageConst;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Model.WringModel;

namespace VRFSelector.View.Dialog

{
    /// <summary>
    /// WinIDUsfilter.xaml 的交互逻辑
    /// </summary>
    public partial class WinIDUsfilter : BaseWindow
    {
        private VRFProject.Project.Project project;
        private VmWringEdit vm_WringEdit;
        /// <summary>
        /// Column definitions for DgUnits; the bound property names differ by mode (m_ischecked on
        /// units, m_IsChecked on controllers), so each mode builds its own set.
        /// </summary>
        private ObservableCollection<DataGridColumnModel> Unitcolumn;
        private WringIDUInfo WringIDUInfo;
        /// <summary>
        /// True selects the unit-list mode, false the controller-list mode; almost every handler
        /// branches on it.
        /// </summary>
        private bool FilterType;
        /// <summary>
        /// Public and replaced on each OK click, so after the dialog closes it holds only the
        /// warnings from the last confirmation.
        /// </summary>
        public Mes mes;
        /// <summary>
        /// Entries for the UniType combo; UniType_Change matches these exact strings.
        /// </summary>
        private List<string> UniTypeList { get; set; }

        public WinIDUsfilter(VmWringEdit vmWringEdit, bool filterType, WringIDUInfo wringIDUInfo = null)
        {
            this.InitializeComponent();
            LanguageHelper.GetElement(this);
            mes = new Mes();
            this.project = ProjectHelper.GetCurrProject();
            this.vm_WringEdit = vmWringEdit;
            this.FilterType = filterType;
            this.WringIDUInfo = wringIDUInfo;
            // FilterType must already be assigned here, because InitShowList picks the column set
            // from it.
            InitShowList();
            if (FilterType)
            {
                Title = LanguageHelper.GetControlLanguage("WinIDUsfilter");

                InitUniTypeList();
                DgUnits.ItemsSource = vm_WringEdit.IDUs;
                UniType.ItemsSource = UniTypeList;
                // Index 0 is "ALL", so the dialog opens showing every unit.
                UniType.SelectedIndex = 0;
                // Starts the header check box in the state that matches the units already checked:
                // all, none, or partial.
                ChkCheckAllODU.IsChecked = IsAllItemSelect();
            }
            else
            {
                Title = LanguageHelper.GetControlLanguage("WinIDUsfilter1");
                FilterSelectPanel.Visibility = Visibility.Hidden;
                ChkCheckAllODU.Visibility = Visibility.Hidden;
                DgUnits.ItemsSource = vm_WringEdit.WringGroupList;
            }
            // The M60005 text serves as a search placeholder; Filter and BtnSreach_Click treat
            // this exact text as no search.
            SearchInput.Text = LanguageHelper.GetControlLanguage("M60005");
        }

        /// <summary>
        /// 控制器列表
        /// </summary>
        private void InitShowList()
        {
            if (FilterType)
            {
                Unitcolumn = new ObservableCollection<DataGridColumnModel>()
                {

                    new DataGridColumnModel(DataGridColumnEnum.DataGridCheckBoxColumn,"","m_ischecked","1",""),
                    new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,LanguageHelper.GetControlLanguage("W12033"),"m_SysName","1",""),
                    new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,LanguageHelper.GetControlLanguage("W30001"),"m_IDUName","1",""),
                    new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,LanguageHelper.GetControlLanguage("W30020"),"m_ModelCustomer","1",""),
                };
                DataGridHelper.CreateColumns(Unitcolumn, DgUnits);
            }
            else
            {
                Unitcolumn = new ObservableCollection<DataGridColumnModel>()
                {
                    new DataGridColumnModel(DataGridColumnEnum.DataGridCheckBoxColumn,"","m_IsChecked","1",""),
                    new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,LanguageHelper.GetControlLanguage("M60005"),"m_Name","1",""),
                    new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,LanguageHelper.GetControlLanguage("W30020"),"m_ModelCustomer","1",""),
                    new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,LanguageHelper.GetControlLanguage("W12226"),"m_Count","1",""),
                };
                DataGridHelper.CreateColumns(Unitcolumn, DgUnits);
            }
        }

        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            mes = new Mes();
            string msg = "";
            if (FilterType)
            {
                // Walks the full unit list rather than the grid's current ItemsSource, so units
                // hidden by a filter are still processed.
                foreach (var item in vm_WringEdit.IDUs)
                {
                    if (vm_WringEdit.currentControllerWring.IsIncludeIDU(item) && item.m_ischecked)
                    {
                        // A false return leaves its reason in msg, which is queued as a warning
                        // instead of stopping the loop.
                        if (!vm_WringEdit.currentControllerWring.AddWringIDUs(item, ref msg))
                            mes.Add(VRFModel.Enum.MesType.Warn, msg);
                    }
                    else if (!vm_WringEdit.currentControllerWring.IsIncludeIDU(item) && !item.m_ischecked)
                    {
                        vm_WringEdit.currentControllerWring.RemoveWringIDUs(item);
                        // If the removed unit was the one referenced by Guid_IDU, that reference
                        // is reset to the default Guid so it no longer names a unit that was taken
                        // off.
                        if (vm_WringEdit.currentControllerWring.Guid_IDU == item.m_GuidSelf)
                        {
                            vm_WringEdit.currentControllerWring.Guid_IDU = new Guid();
                        }
                    }
                }
            }
            else
            {
                // Only the first checked controller is used; OnlyOneCanChecked keeps a click from
                // leaving a second one checked.
                var controlWring = vm_WringEdit.WringGroupList.FirstOrDefault(item => item.m_IsChecked);
                if (controlWring != null)
                {
                    controlWring.AddWringIDUs(WringIDUInfo, ref msg);
                    vm_WringEdit.IDUController.Add(controlWring);
                }
            }
            // Runs in both modes, after all adds and removes, so the current controller refreshes
            // its unit data once.
            vm_WringEdit.currentControllerWring.UpdateWringIDUs();
            this.Close();
        }

        private void DgOutUnits_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (FilterType)
            {
                var selectValue = DgUnits.SelectedItem as WringIDUInfo;
                // Toggling happens only when the row under the pointer is the selected row, so
                // clicks on headers, empty space or scroll bars change nothing.
                var temp = GetElementFromPoint(sender as ItemsControl, e.GetPosition(sender as ItemsControl));
                if (selectValue != null && selectValue == temp)
                {
                    var vaule = vm_WringEdit.IDUs.FirstOrDefault(item => item == selectValue);
                    if (vaule != null)
                    {
                        vaule.m_ischecked = !vaule.m_ischecked;
                    }
                }
                // Recomputed after each toggle so the header check box can show all, none or a
                // partial state.
                ChkCheckAllODU.IsChecked = IsAllItemSelect();
            }
            else
            {
                var selectValue = DgUnits.SelectedItem as ControllerWring;
                var temp = GetElementFromPoint(sender as ItemsControl, e.GetPosition(sender as ItemsControl));
                if (selectValue != null && selectValue == temp)
                {
                    var vaule = vm_WringEdit.WringGroupList.FirstOrDefault(item => item == selectValue);
                    if (vaule != null)
                    {
                        vaule.m_IsChecked = !vaule.m_IsChecked;
                    }
                    // Enforces single selection: whatever state the clicked controller ends in,
                    // every other controller is unchecked.
                    OnlyOneCanChecked(vaule);
                }
            }
        }

        /// <summary>
        /// Only one can checked.
        /// </summary>
        /// <param name="selectModel">The selected controller model.</param>
        private void OnlyOneCanChecked(ControllerWring selectModel)
        {
            foreach (var item in vm_WringEdit.WringGroupList)
            {
                // Controllers are matched by Guid, not by reference.
                if (item.Guid == selectModel.Guid)
                {
                    continue;
                }
                else
                    item.m_IsChecked = false;
            }
        }
        /// <summary>
        /// Maps a point to the data item of the row under it, or null when no row is there.
        /// </summary>
        private object GetElementFromPoint(ItemsControl itemsControl, Point point)
        {
            // Hit-tests the point, then climbs the visual tree from the innermost element hit
            // until it finds a row container.
            UIElement element = itemsControl.InputHitTest(point) as UIElement;
            while (element != null)
            {
                // Reaching the ItemsControl itself means the point was outside every row, for
                // example on a column header.
                if (element == itemsControl)
                {
                    return null;
                }
                object item = itemsControl.ItemContainerGenerator.ItemFromContainer(element);
                // ItemFromContainer returns DependencyProperty.UnsetValue for elements that are
                // not item containers, such as a text block inside a cell, so the loop moves on to
                // the parent.
                if (!item.Equals(DependencyProperty.UnsetValue))
                {
                    return item;
                }
                element = (UIElement)VisualTreeHelper.GetParent(element);
            }
            return null;
        }
        /// <summary>
        /// Three-state result for the header check box: with 5 units and 2 checked it returns null
        /// (partial); with 0 checked, or an empty list, false; with 5 of 5 checked, true.
        /// </summary>
        private bool? IsAllItemSelect()
        {
            var selectCount = 0;
            foreach (var item in vm_WringEdit.IDUs)
            {
                if (item.m_ischecked)
                {
                    selectCount++;
                }
            }
            if (selectCount == 0)
            {
                return false;
            }
            else if (selectCount == vm_WringEdit.IDUs.Count)
            {
                return true;
            }
            else
                return null;
        }

        private void ChkCheckAllODU_Checked(object sender, RoutedEventArgs e)
        {
            // Only units in the grid's current list are changed, so after filtering to VRF the
            // header box checks or clears only the VRF rows; in controller mode the cast yields
            // null and nothing changes.
            var wringIduList = DgUnits.ItemsSource as ObservableCollection<WringIDUInfo>;
            if (wringIduList != null)
            {
                foreach (var item in vm_WringEdit.IDUs)
                {
                    if (wringIduList.Contains(item))
                    {
                        // A null (indeterminate) state is handled as unchecked and clears the
                        // shown units.
                        if (ChkCheckAllODU.IsChecked == true)
                        {
                            item.m_ischecked = true;
                        }
                        else
                        {
                            item.m_ischecked = false;
                        }
                    }
                }
            }
        }

        private ObservableCollection<WringIDUInfo> Filter(SelectorType SelectorType)
        {
            ObservableCollection<WringIDUInfo> ls = new ObservableCollection<WringIDUInfo>();
            string sreachfilm = string.Empty;
            // The placeholder counts as no search, so only the selector type filters the list.
            sreachfilm = SearchInput.Text == LanguageHelper.GetControlLanguage("M60005") ? "" : SearchInput.Text;
            foreach (var item in vm_WringEdit.IDUs)
            {
                if (sreachfilm == "")
                {
                    if (item.m_SelectorType == SelectorType)
                        ls.Add(item);
                }
                else
                {
                    // Matching is a case-sensitive substring test on the name: with search "01", a
                    // VRF unit named "IDU-01" is kept under the VRF filter, but "idu-1" is not.
                    if (item.m_SelectorType == SelectorType && item.m_IDUName.Contains(sreachfilm))
                        ls.Add(item);
                }
            }
            return ls;
        }

        private void InitUniTypeList()
        {
            UniTypeList = new List<string>();
            // The type combo is only set up in unit mode, and the search panel's margin is reset
            // at the same time.
            SearchPanel.Margin = new Thickness(0, 0, 0, 0);
            // "ALL" must stay first, because the constructor and BtnClear_Click select index 0 to
            // mean every unit.
            UniTypeList.Add("ALL");
            UniTypeList.Add("VRF");
            UniTypeList.Add("RoofTop");
        }

        /// <summary>
        /// 清空 事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnClear_Click(object sender, RoutedEventArgs e)
        {
            // Restores the placeholder so later searches and filters again treat the box as empty.
            SearchInput.Text = LanguageHelper.GetControlLanguage("M60005");
            if (FilterType)
            {
                DgUnits.ItemsSource = vm_WringEdit.IDUs;
            }
            else
            {
                DgUnits.ItemsSource = vm_WringEdit.WringGroupList;
            }
            // Puts the type combo back on "ALL" so it matches the unfiltered list set just above.
            UniType.SelectedIndex = 0;
        }

        /// <summary>
        /// 室内机类型改变 事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UniType_Change(object sender, RoutedEventArgs e)
        {
            object obj = UniType.SelectedValue;
            switch (obj.ToString())
            {
                // Shows the full list and clears the search box, so the placeholder is gone until
                // the clear button restores it.
                case "ALL":
                    DgUnits.ItemsSource = vm_WringEdit.IDUs;
                    SearchInput.Text = "";
                    break;
                case "VRF":
                    // Filter applies both the type and any search text already typed, so changing
                    // type keeps the current search.
                    DgUnits.ItemsSource = Filter(SelectorType.VRF);
                    break;
                case "Umatch":
                    DgUnits.ItemsSource = Filter(SelectorType.Umatch);
                    break;
                case "RoofTop":
                    DgUnits.ItemsSource = Filter(SelectorType.RoofTop);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 搜索 事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnSreach_Click(object sender, RoutedEventArgs e)
        {
            if (FilterType)
            {
                if (SearchInput.Text == LanguageHelper.GetControlLanguage("M60005"))
                    return;
                // Each search starts again from the full unit list, so searches do not narrow the
                // results of earlier ones.
                DgUnits.ItemsSource = vm_WringEdit.IDUs;
                ObservableCollection<WringIDUInfo> ls = new ObservableCollection<WringIDUInfo>();
                var dclist2 = DgUnits.ItemsSource as ObservableCollection<WringIDUInfo>;
                foreach (var item in dclist2)
                {
                    // Keeps a unit when its name contains the text and either the combo is "ALL"
                    // or the combo text equals the unit's SelectorType name, e.g. combo "RoofTop"
                    // keeps only RoofTop units.
                    if (item.m_IDUName.Contains(SearchInput.Text) && UniType.SelectedValue.ToString() == "ALL")
                    {
                        ls.Add(item);
                    }
                    else if (item.m_IDUName.Contains(SearchInput.Text) && UniType.SelectedValue.ToString() == item.m_SelectorType.ToString())
                    {
                        ls.Add(item);
                    }
                }
                DgUnits.ItemsSource = ls;
            }
            else
            {
                DgUnits.ItemsSource = vm_WringEdit.WringGroupList;
                ObservableCollection<ControllerWring> ls = new ObservableCollection<ControllerWring>();
                // Controller mode has no type combo, so only the name test applies.
                var dclist2 = DgUnits.ItemsSource as ObservableCollection<ControllerWring>;
                foreach (var item in dclist2)
                {
                    if (item.m_Name.Contains(SearchInput.Text))
                    {
                        ls.Add(item);
                    }
                }
                DgUnits.ItemsSource = ls;
            }
        }

        /// <summary>
        /// 索引框获得焦点 事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SreachGotFocus_Change(object sender, RoutedEventArgs e)
        {
            // Clears on every focus, which removes the placeholder but also any text typed
            // earlier.
            SearchInput.Text = "";
        }
    }
}
