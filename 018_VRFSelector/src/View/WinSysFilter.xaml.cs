/*
 * Lets the user choose which units belong to a central-control group, in one of two modes set by
 * the constructor flag. In outdoor mode the grid lists systems with a type filter and a search by
 * system name; pressing OK adds each checked system to the group and removes unchecked ones that
 * are already in it. In indoor mode the grid lists the indoor units of one system, and OK replaces
 * that system's indoor-unit list and records the group in the view model's State. The constructor
 * clears State, has the view model fill UnitList and binds the grid to it. Filtering swaps the
 * grid's source for new collections that hold the same Unit objects, so check marks carry over
 * between views.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using VRFCommon;

using VRFProject.OutdoorUnit;
using VRFProject.Project;
using VRFSelector.Common;
using static VRFSelector.Common.PageConst;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Model;
using System.Windows.Input;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace VRFSelector.View
{
    /// <summary>
    /// WinSysFilter.xaml 的交互逻辑
    /// </summary>
    public partial class WinSysFilter : BaseWindow
    {
        Project project;
        vm_CenterController Vm_CenterController;
        private ObservableCollection<DataGridColumnModel> Unitcolumn;
        public List<string> UniTypeList { get; set; }
        /// <summary>
        /// True selects outdoor-system mode and false selects indoor-unit mode; it decides the
        /// columns, filter panel, search placeholder and the behaviour of OK.
        /// </summary>
        private bool filteType = false;        
        /// <summary>
        /// Guid of the system whose indoor units are edited in indoor mode; it stays the empty Guid
        /// when the caller passes none.
        /// </summary>
        private Guid SystemCollection = new Guid();
        /// <summary>
        /// Replaced in the constructor by the caller's group, so every change made in BtnOK_Click
        /// lands on the caller's object.
        /// </summary>
        CenterCtrlGroup CenCtrlCollection = new CenterCtrlGroup();
        public WinSysFilter(bool type, CenterCtrlGroup Group, vm_CenterController vm_CenterController, Guid sysGuid =new Guid())
        {

            InitializeComponent();
            LanguageHelper.GetElement(this);
            project = ProjectHelper.GetCurrProject();
            // The flag must be set before InitShowList and InitUniTypeList, because both branch on
            // it.
            filteType = type;
            CenCtrlCollection = Group;
            this.SystemCollection = sysGuid;
            InitShowList();
            InitUniTypeList();
            Vm_CenterController = vm_CenterController;
            Vm_CenterController.State.Clear();
            Vm_CenterController.GetUnitList(filteType, Group, sysGuid);
            DgUnits.ItemsSource = Vm_CenterController.UnitList;
            UniType.ItemsSource = UniTypeList;
            UniType.SelectedIndex = 0;
            // Placeholder text; Filter and BtnClear_Click compare the box against these same
            // strings, so the placeholder counts as an empty search.
            if (filteType)
            {                
                SearchInput.Text = LanguageHelper.GetControlLanguage("W80104");
            }
            else
            {               
                SearchInput.Text = LanguageHelper.GetControlLanguage("M70009");
            }
            // The initial state can be true, false or null, where null leaves the select-all box
            // indeterminate when only some rows are checked.
            ChkCheckAllODU.IsChecked = IsAllItemSelect();
        }
        private void InitShowList() //初始化表格参数
        {
            if (filteType) //室外机状态列表
            {
                Unitcolumn = new ObservableCollection<DataGridColumnModel> {      
                new DataGridColumnModel(DataGridColumnEnum.DataGridCheckBoxColumn,"","m_IsCheck","1",""),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,LanguageHelper.GetControlLanguage("M50000"),"m_num","1",""),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,LanguageHelper.GetControlLanguage("W12033"),"m_SystemName","1",""),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,LanguageHelper.GetControlLanguage("W12224"),"m_SelectorType","1",""),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,LanguageHelper.GetControlLanguage("W12014"),"m_Counts","1","")
            };
                DataGridHelper.CreateColumns(Unitcolumn, DgUnits);
            }
            else //室内机和header列表
            {
                Unitcolumn = new ObservableCollection<DataGridColumnModel> {
                 new DataGridColumnModel(DataGridColumnEnum.DataGridCheckBoxColumn,"","m_IsCheck","1",""),
                 new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,LanguageHelper.GetControlLanguage("M50000"),"m_num","1",""),
                 new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,LanguageHelper.GetControlLanguage("W12033"),"m_SystemName","1",""),
                 new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,LanguageHelper.GetControlLanguage("W30001"),"m_iduName","1",""),
                 new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,LanguageHelper.GetControlLanguage("W30020"),"m_iduModel","1","")
             };
                DataGridHelper.CreateColumns(Unitcolumn, DgUnits);
            }
        }
        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            if (filteType) //室外机状态列表
            {
                foreach (Unit item in Vm_CenterController.UnitList)
                {
                    // Every checked row is passed through FindSystem and Vm_AddOutdoorSystem,
                    // including rows whose system is already in the group.
                    if (item.m_IsCheck)
                    {
                        Vm_CenterController.Vm_AddOutdoorSystem(this.CenCtrlCollection, FindSystem(item.m_Guid));
                    }
                    else if (!item.m_IsCheck && IsIncludeSystem(item.m_Guid))
                    {
                        OutdoorCenCtrl system = CenCtrlCollection.OutdoorSystem.FirstOrDefault(it => it.Sys_Guid == item.m_Guid);
                        if (system != null)
                        {
                            // A system that is not greyed out loses its controller: an Umatch
                            // system that the view model reports as having a gateway gets the "XK"
                            // image and a localized name, and any other gets the "Blank" image and
                            // no name. A greyed-out system keeps these fields but is still
                            // removed.
                            if (!system.IsUnClick) //如果不是致灰机组，恢复原状
                            {
                                system.Ctrl_Guid = new Guid();
                                if (system.m_SelectorType == SelectorType.Umatch && Vm_CenterController.IsUmatchIncludeGateway(system.Sys_Guid))
                                {
                                    system.CtrlImage = "XK";
                                    system.CtrlName = VRFSelector.Common.LanguageHelper.GetControlLanguage("W40012");
                                }
                                else
                                {
                                    system.CtrlImage = "Blank";
                                    system.CtrlName = null;
                                }
                            }
                            CenCtrlCollection.OutdoorSystem.Remove(system);
                            // Group totals follow the removal: a group with 3 systems and 20
                            // indoor units, losing a system with 8, ends with 2 systems and 12
                            // units.
                            CenCtrlCollection.IduCount -= system.IduCounts;
                            CenCtrlCollection.SystemCount -= 1;
                            Vm_CenterController.Vm_RemoveOutdoorCenCtrl(CenCtrlCollection.m_GuidSelf, system);
                            Vm_CenterController.OutdoorCenCtrlDeal.Remove(system);
                        }
                    }
                }
                this.Close();
            }
            else //室内机和header列表
            {
                // Only the system matching SystemCollection gets the new list; if none matches,
                // the group's State entry is still added below.
                foreach (OutdoorCenCtrl x in CenCtrlCollection.OutdoorSystem)//选择机型选择状态
                {
                    if (x.Sys_Guid == this.SystemCollection)
                    {
                        x.m_CtrlGroupIDUList = CheckIDUSelectStatment();
                        Vm_CenterController.Vm_EditSystemIDUSelectInGroup(this.CenCtrlCollection, this.SystemCollection);
                    }
                }
                Vm_CenterController.State.Add(CenCtrlCollection.m_GuidSelf);
                this.Close();
            }
        }

        /// <summary>
        /// Linear scan of the group's systems by system Guid.
        /// </summary>
        private bool IsIncludeSystem(Guid sysGuid)
        {
            foreach (var item in CenCtrlCollection.OutdoorSystem)
            {
                if (item.Sys_Guid == sysGuid)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Copies the OutdoorCenCtrlDeal entry for this system that has no group yet (empty
        /// Ctrl_GroupGuid) into a new object. If several entries match, the last one wins; if none
        /// matches, a default object is returned. The copy is then tagged with this group's Guid
        /// and added to OutdoorCenCtrlDeal only when no entry for the same group and system exists,
        /// so pressing OK again adds no duplicate. For example, an entry for system A with no group
        /// leaves the list holding both that entry and a copy tagged with group G.
        /// </summary>
        public OutdoorCenCtrl FindSystem(Guid guid)
        {
            OutdoorCenCtrl addSystem = new OutdoorCenCtrl();
            foreach (var item in Vm_CenterController.OutdoorCenCtrlDeal)
            {
                if (guid == item.Sys_Guid && item.Ctrl_GroupGuid == new Guid())
                {
                    OutdoorCenCtrl temp = item;
                    addSystem.Ctrl_GroupGuid = new Guid();
                    addSystem.Ctrl_Guid = temp.Ctrl_Guid;
                    addSystem.CtrlImage = temp.CtrlImage;
                    addSystem.CtrlName = temp.CtrlName;
                    addSystem.IduCounts = temp.IduCounts;
                    addSystem.TotalOfIduCounts = temp.TotalOfIduCounts;
                    addSystem.IsUnClick = temp.IsUnClick;
                    addSystem.m_CtrlGroupIDUList = temp.m_CtrlGroupIDUList;
                    addSystem.m_SelectorType = temp.m_SelectorType;
                    addSystem.Sys_Guid = temp.Sys_Guid;
                    addSystem.SystemImage = temp.SystemImage;
                    addSystem.SystemName = temp.SystemName;
                }
            }
            if (addSystem != null)
            {
                addSystem.Ctrl_GroupGuid = CenCtrlCollection.m_GuidSelf;
                bool b = false;
                foreach (var item in Vm_CenterController.OutdoorCenCtrlDeal)
                {
                    if (item.Ctrl_GroupGuid == addSystem.Ctrl_GroupGuid && item.Sys_Guid == addSystem.Sys_Guid)
                    {
                        b = true;
                    }
                }
                if (!b)
                {
                    Vm_CenterController.OutdoorCenCtrlDeal.Add(addSystem);
                }
            }
            return addSystem;
        }
        /// <summary>
        /// Builds a new IDUInfo for each checked row of the whole UnitList, not only the filtered
        /// view, so rows checked and then hidden by a search still count.
        /// </summary>
        private List<IDUInfo> CheckIDUSelectStatment()
        {
            List<IDUInfo> m_CtrlGroupIDUList = new List<IDUInfo>();
            foreach (var item in Vm_CenterController.UnitList)
            {
                IDUInfo iduinfo = new IDUInfo();
                if (item.m_IsCheck == true)
                {
                    iduinfo.m_iduGuid = item.m_iduGuid;
                    iduinfo.m_IduName = item.m_iduName;
                    iduinfo.m_IduPic = item.m_IduPic;
                    iduinfo.m_SelectorType = item.m_SelectorType;
                    m_CtrlGroupIDUList.Add(iduinfo);
                }
            }
            return m_CtrlGroupIDUList;
        }
        private void DgOutUnits_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            Unit selectValue = DgUnits.SelectedItem as Unit;
            // Finds the row item under the pointer, so a click on the header or empty grid space
            // does not toggle the row that was selected earlier.
            object cellContent = GetElementFromPoint((ItemsControl)sender, e.GetPosition((ItemsControl)sender));
            if (selectValue != null && selectValue == cellContent)
            {
                Unit model = Vm_CenterController.UnitList.FirstOrDefault(item => item == selectValue);
                if (model != null)
                {
                    model.m_IsCheck = !model.m_IsCheck;
                }
            }
            // Recomputed after every click so the select-all box tracks the row checks.
            ChkCheckAllODU.IsChecked = IsAllItemSelect();
        }
        /// <summary>
        /// 判断每个ITEM中是否被点击过
        /// </summary>
        private object GetElementFromPoint(ItemsControl itemsControl, Point point)
        {
            // Walks up from the hit element through its visual parents until it reaches an item
            // container (returning its item) or the control itself (returning null).
            for (UIElement obj = itemsControl.InputHitTest(point) as UIElement; obj != null; obj = (UIElement)VisualTreeHelper.GetParent(obj))
            {
                if (object.ReferenceEquals(obj, itemsControl))
                {
                    return null;
                }
                object o = itemsControl.ItemContainerGenerator.ItemFromContainer(obj);
                if (o != DependencyProperty.UnsetValue)
                {
                    return o;
                }
            }
            return null;
        }
        /// <summary>
        /// Returns false when no row is checked (including an empty list), true when all are
        /// checked, and null when some are. For example, 2 of 5 checked gives null.
        /// </summary>
        private bool? IsAllItemSelect()
        {
            int count = 0;
            foreach (Unit item in Vm_CenterController.UnitList)
            {
                if (item.m_IsCheck)
                {
                    count++;
                }
            }

            if (count == 0)
            {
                return false;
            }
            else if (count == Vm_CenterController.UnitList.Count)
            {
                return true;
            }
            return null;
        }
        private void ChkCheckAllODU_Checked(object sender, RoutedEventArgs e) //全选操作
        {
            // Only items present in the grid's current source change, so select-all inside a
            // filtered view leaves hidden rows as they were.
            ObservableCollection<Unit> temp = DgUnits.ItemsSource as ObservableCollection<Unit>;
            foreach (var item in Vm_CenterController.UnitList)
            {
                if (temp.Contains(item))
                {
                    if (ChkCheckAllODU.IsChecked == true)
                    {
                        item.m_IsCheck = true;
                    }
                    else
                    {
                        item.m_IsCheck = false;
                    }
                }
            }
        }
        /// <summary>
        /// Builds the view from the full UnitList, not the current view. It keeps items of the
        /// given type and, when the box holds real text rather than the placeholder or nothing,
        /// only those whose system name contains that text. The match is case-sensitive.
        /// </summary>
        private ObservableCollection<Unit> Filter(SelectorType SelectorType)
        {
            ObservableCollection<Unit> temp = new ObservableCollection<Unit>();
            ObservableCollection<Unit> outputs = DgUnits.ItemsSource as ObservableCollection<Unit>;
            var inputName = string.Empty;
            if (filteType)
            {
                inputName = SearchInput.Text == LanguageHelper.GetControlLanguage("W80104") ? "" : SearchInput.Text;
            }
            else
            {
                inputName = SearchInput.Text == LanguageHelper.GetControlLanguage("M70009") ? "" : SearchInput.Text;
            }
            foreach (var item in Vm_CenterController.UnitList)
            {
                if (inputName == "")
                {
                    if (item.m_SelectorType == SelectorType)
                        temp.Add(item);
                }
                else
                {
                    if (item.m_SelectorType == SelectorType && item.m_SystemName.Contains(inputName))
                        temp.Add(item);
                }
            }
            return temp;
        }
        private void InitUniTypeList()
        {
            // Stays empty in indoor mode, where the type filter panel is hidden and the search
            // panel is moved right by 150.
            UniTypeList = new List<string>();

            if (filteType) //室外机状态列表
            {
                FilterSelectPanel.Visibility = Visibility.Visible;
                SearchPanel.Margin = new Thickness(0, 0, 0, 0);
                UniTypeList.Add("ALL");
                UniTypeList.Add("VRF");
                UniTypeList.Add("RoofTop");
            }
            else //室内机和header列表
            {
                FilterSelectPanel.Visibility = Visibility.Hidden;
                SearchPanel.Margin = new Thickness(150, 0, 0, 0);
            }
        }
        private void BtnClear_Click(object sender, RoutedEventArgs e)
        {
            if (filteType)
            {
                SearchInput.Text = LanguageHelper.GetControlLanguage("W80104");
            }
            else
            {
                SearchInput.Text = LanguageHelper.GetControlLanguage("M70009");
            }
            // Restores the placeholder, the full list and the first type entry.
            DgUnits.ItemsSource = Vm_CenterController.UnitList;
            UniType.SelectedIndex = 0;
        }

        private void UniType_Change(object sender, RoutedEventArgs e)
        {
            var selectName = UniType.SelectedValue;
            switch (selectName.ToString())
            {
                // "ALL" shows the full list and clears the search text; each other entry filters
                // the full list by type through Filter.
                case "ALL": DgUnits.ItemsSource = Vm_CenterController.UnitList; SearchInput.Text = ""; break;
                case "VRF": DgUnits.ItemsSource = Filter(SelectorType.VRF); break;
                case "Umatch": DgUnits.ItemsSource = Filter(SelectorType.Umatch); break;
                case "RoofTop": DgUnits.ItemsSource = Filter(SelectorType.RoofTop); break;
                default:
                    break;
            }
        }
        private void BtnSreach_Click(object sender, RoutedEventArgs e)
        {
            if (filteType)
            {
                var selectName = UniType.SelectedValue;
                // Outdoor mode first applies the current type filter, then narrows that result to
                // system names that contain the box text exactly as typed.
                switch (selectName.ToString())
                {
                    case "ALL": DgUnits.ItemsSource = Vm_CenterController.UnitList; break;
                    case "VRF": DgUnits.ItemsSource = Filter(SelectorType.VRF); break;
                    case "Umatch": DgUnits.ItemsSource = Filter(SelectorType.Umatch); break;
                    case "RoofTop": DgUnits.ItemsSource = Filter(SelectorType.RoofTop); break;
                    default:
                        break;
                }
                ObservableCollection<Unit> temp = new ObservableCollection<Unit>();
                ObservableCollection<Unit> outputs = DgUnits.ItemsSource as ObservableCollection<Unit>;
                foreach (Unit item in outputs)
                {
                    if (item.m_SystemName.Contains(SearchInput.Text))
                    {
                        temp.Add(item);
                    }
                }
                DgUnits.ItemsSource = temp;
            }
            else
            {
                // Indoor mode narrows the full list to indoor-unit names that contain the box
                // text.
                DgUnits.ItemsSource = Vm_CenterController.UnitList;
                ObservableCollection<Unit> temp = new ObservableCollection<Unit>();
                ObservableCollection<Unit> outputs = DgUnits.ItemsSource as ObservableCollection<Unit>;
                foreach (Unit item in outputs)
                {
                    if (item.m_iduName.Contains(SearchInput.Text))
                    {
                        temp.Add(item);
                    }
                }
                DgUnits.ItemsSource = temp;
            }
        }
        private void SreachGotFocus_Change(object sender, RoutedEventArgs e)
        {
            // Clears the placeholder on focus; text the user typed before is cleared as well.
            SearchInput.Text = "";
        }
    }
}
