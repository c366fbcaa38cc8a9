/*
 * Runs the WPF page where the user lists, adds, edits, copies and deletes indoor units, shown in
 * three grids: normal units, fresh-air units and AHU kits. The page creates its own VmIndoor (the
 * DataContext) and VmOutdoor. It builds each grid's columns from visibility flags read from
 * PageConst.DsDataGridColumn and saves them to DataGridConfig.xml after the legend window closes.
 * Add and edit branch on the selector type: VRF dialogs take only the indoor model, while Umatch
 * and RoofTop dialogs need both models prepared first. Collection and type changes re-run
 * UpdateDataGrid, and PageConst.CurrentFlow is moved forward or back as units appear or vanish.
 */
using ICSharpCode.SharpZipLib.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using VRFSelector.Common;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Model;
using VRFSelector.View.Dialog;
using VRFSelector.Model;
using VRFCommon;
using VRFModel.Enum;
using System.Windows.Threading;
using VRFSelector.ViewModel.Model.OutdoorModel;

namespace VRFSelector.View
{
    /// <summary>
    /// PageIndoor.xaml 的交互逻辑
    /// </summary>
    public partial class PageIndoor : Page
    {
        #region Binding Source
        /// <summary>
        /// Indoor view model created in the constructor and set as the page's DataContext; every
        /// grid, dialog and handler on this page reads or writes it, and its CurrentSelectIndoor /
        /// CurrentSelectIndoorId pair is what each add or edit dialog starts from.
        /// </summary>
        public VmIndoor vmIndoor ;
        /// <summary>
        /// Outdoor view model passed with vmIndoor to the Umatch and RoofTop dialogs;
        /// SetVmIndoorOutdoor and InitVmIndoorOutdoor replace its CurrentOutdoorDesign before those
        /// dialogs open, and the delete handlers remove a unit's outdoor system through it by
        /// SysId.
        /// </summary>
        public VmOutdoor vmOutdoor;
        /// <summary>
        /// Rows captured from a grid's selection at the moment its context menu opened; the Edit,
        /// Copy, CopyByCount, Specification and Delete menu handlers act on this list, so it
        /// reflects the grid last right-clicked, not the live selection.
        /// </summary>
        private List<BaseIndoor> currentItems = new List<BaseIndoor>();
        /// <summary>
        /// Selects which flag row UpdateColVisible writes back; BtnLegend_Click sets it from the
        /// legend image clicked, and it stays NormalIndoorUnit until a legend is opened.
        /// </summary>
        IndoorSeriesTypeEnum dgEnum = IndoorSeriesTypeEnum.NormalIndoorUnit;
        /// <summary>
        /// Series picked in listBoxIndoorSeries, or the list's first item after SelectVU changes;
        /// the add paths seed the new indoor unit from it, and InitVmIndoorOutdoor matches its
        /// IduType, OduType, PowerList[0] and SeriesFlag, so it has to be set before an Umatch or
        /// RoofTop add.
        /// </summary>
        private BaseIDUSeries CurrentPageIndoorSeries;
        #endregion
        #region Initial
        /// <summary>
        /// Column visibility flags split on commas from rows 0, 1 and 2 of the first table in
        /// PageConst.DsDataGridColumn; each entry is the column-visible value handed to one column
        /// model, so the arrays must be at least as long as the highest index each Init*List reads.
        /// </summary>
        string[] normalColArray, freshColArray, ahuColArray;
        /// <summary>
        /// Preferred unit labels (temperature, power, air volume, pressure, weight) that are placed
        /// into the grid column headers when the columns are built.
        /// </summary>
        PreferenceUnits preferenceUnits;
        /// <summary>
        /// Application dispatcher captured once so collection-change notifications, which can be
        /// raised off the UI thread, are marshalled back to it before any control is touched.
        /// </summary>
        private Dispatcher CurrDispatcher;
        /// <summary>
        /// Builds the page in a fixed order: language before InitializeComponent, view models
        /// before DataContext, column flags before the grids, and event hooks only after the grids
        /// exist. On any exception the message is logged and ThreadManager.IsClose is called; when
        /// the message equals the code W20026 its localized text is shown and the app returns to
        /// the welcome page.
        /// </summary>
        public PageIndoor()
        {
            try
            {
                // Sets the page's XML language from the current culture's IETF tag so bound
                // numbers and values format with the user's locale instead of the WPF default of
                // en-US.
                this.Language = System.Windows.Markup.XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag);
                InitializeComponent();
                CurrDispatcher = Application.Current.Dispatcher;
                // Applies the localized texts to the page's elements after InitializeComponent has
                // created them.
                LanguageHelper.GetElement(this);
                // ThreadManager is closed and reopened here, and Page_Loaded calls IsClose again
                // once loading has finished, so the open/close calls bracket the page build.
                ThreadManager.IsClose();
                ThreadManager.OpenThread();
                vmOutdoor = new VmOutdoor();
                vmIndoor = new VmIndoor();
                this.DataContext = vmIndoor;
                // Read before the Init*List calls below, because those put these unit strings into
                // the column headers.
                preferenceUnits = PageConst.PreferenceUnitsModel.PreferenceInfo.Units;
                // Must run first: InitNormalIndoorList, InitFreshAirList and InitAhkList index
                // into the arrays it fills.
                InitColVisible();
                InitNormalIndoorList();
                InitFreshAirList();
                InitAhkList();
                // A refrigerant or selector type change reloads the series and relays out the
                // grids through vmIndoor_PropertyChanged.
                vmIndoor.PropertyChanged += vmIndoor_PropertyChanged;
                // Every add or remove in the combined unit collection relays out the grids and,
                // for single adds, scrolls to the new row.
                vmIndoor.AllIndoorUnitCollection.CollectionChanged += AllIndoorUnitCollection_CollectionChanged;
                // Handled on the page so Backspace pressed outside an input control is stopped
                // here.
                this.KeyDown += PageIndoor_KeyDown;
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex.Message);
                // The exception message itself is compared with the code W20026 and then used as
                // the lookup key for the localized text shown to the user.
                if (ex.Message == ("W20026"))
                {
                    MessageBox.Show(LanguageHelper.GetControlLanguage(ex.Message));
                    ThreadManager.IsClose();
                    PageCommon.ShowPage("pageWelcome");
                }
                else
                {
                    ThreadManager.IsClose();
                }
            }
        }

        /// <summary>
        /// Marks Backspace as handled so the key does not bubble further up to the frame or window
        /// hosting the page, where Backspace would otherwise act as a browse-back command.
        /// </summary>
        private void PageIndoor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Back)
            {
                e.Handled = true;
            }
        }

        public void ScrollInto() 
        {
        }
        /// <summary>
        /// Re-syncs the page with the global refrigerant and selection type each time the page is
        /// shown. When the selector type differs only SelectVU's index is changed and
        /// UpdateDataGrid is not called here; when it matches, the grids are relaid out directly.
        /// Afterwards it unlocks later flow steps and closes the ThreadManager opened in the
        /// constructor.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            if (vmIndoor.m_RefrigerantType != PageConst.CurrentRefrigerantType)
            {
                // The enum is cast to an int index, so the tab order in TabRef has to follow the
                // numeric values of the refrigerant type.
                TabRef.SelectedIndex = (int)(PageConst.CurrentRefrigerantType);
            }
            if(vmIndoor.m_SelectorType!= PageConst.CurrentSelectionType)
            {
                // Same index cast as above: SelectVU's item order has to follow the numeric values
                // of the selection type.
                SelectVU.SelectedIndex = (int)(PageConst.CurrentSelectionType);
            }
            else
            {
                UpdateDataGrid();
            }
            // Any unit in the three typed collections unlocks the outdoor step; the project check
            // below runs afterwards, so a project with systems ends with the piping step unlocked.
            if (vmIndoor.AhuKitIndoorUnitCollection.Count + vmIndoor.FreshAirIndoorUnitCollection.Count + vmIndoor.NormalIndoorUnitCollection.Count > 0)
            {
                PageConst.CurrentFlow = "BtnOutdoorUnits";//允许进入室外流程。
            }
            // The current project is fetched from PageConst.ProjectHelper; m_ProjectSystem
            // counting at least one entry means outdoor systems already exist.
            VRFProject.Project.Project currProject = PageConst.ProjectHelper.GetCurrProject();
            if (currProject.m_ProjectSystem.Count > 0)
            {
                PageConst.CurrentFlow = "BtnPiping";//允许进入管路流程。                              
            }
            // Highlights the indoor-units navigation button whatever step CurrentFlow now allows.
            PageConst.CurrentFlowSetColor = "BtnIndoorUnits";
            ThreadManager.IsClose();
        }

        /// <summary>
        /// Grid heights are derived from gridIndoorAll.ActualHeight, so each resize of that grid
        /// recomputes them.
        /// </summary>
        private void gridIndoorAll_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateDataGrid();
        }

        /// <summary>
        /// Every change relays out the grids; only a single Add scrolls, and not during a batch add
        /// or while vmIndoor.IsWait is set. The grid scrolled is the one matching
        /// vmIndoor.IduType(), and it moves to that collection's last row.
        /// </summary>
        private void AllIndoorUnitCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Invoke blocks the raising thread until the UI work is done, so the grids are laid
            // out before the collection change handler returns.
            CurrDispatcher.Invoke(new Action(() =>
            {
                UpdateDataGrid();
                IndoorSeriesTypeEnum iduType = vmIndoor.IduType();
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    // Batch adds and waits return before scrolling so a burst of additions does
                    // not scroll the grid once per unit.
                    if (vmIndoor.IsBatchAddend || vmIndoor.IsWait)
                        return;
                    switch (iduType)
                    {
                        case IndoorSeriesTypeEnum.AhuKit:
                            ObservableCollection<BaseIndoor> collection = vmIndoor.AhuKitIndoorUnitCollection;
                            // Scrolling only starts at two or more rows; with a single row the
                            // grid already shows it.
                            if (collection.Count > 1)
                            {
                                AhkList.ScrollIntoView(collection[collection.Count - 1]);
                            }
                            break;
                        case IndoorSeriesTypeEnum.FreshAir:
                            ObservableCollection<BaseIndoor> collection2 = vmIndoor.FreshAirIndoorUnitCollection;
                            if (collection2.Count > 1)
                            {
                                FreshAirList.ScrollIntoView(collection2[collection2.Count - 1]);
                            }
                            break;
                        case IndoorSeriesTypeEnum.NormalIndoorUnit:
                            ObservableCollection<BaseIndoor> collection3 = vmIndoor.NormalIndoorUnitCollection;
                            if (collection3.Count > 1)
                            {
                                NormalIndoorList.ScrollIntoView(collection3[collection3.Count - 1]);
                            }
                            break;
                        default:
                            break;
                    }
                }
            }));
        }

        #endregion
        #region Context Menu
        /// <summary>
        /// Copies the grid's selection into currentItems before the menu shows. With more than one
        /// row, the edit and copy items of all three grids' menus are collapsed; with zero or one
        /// row, every MenuItem of this grid's menu is made visible again, undoing an earlier
        /// collapse. Umatch and RoofTop then hide the normal grid's copy entries.
        /// </summary>
        private void IndoorList_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            DataGrid dt = (DataGrid)sender;
            currentItems.Clear();
            // The foreach casts each selected row to BaseIndoor, so the grid must contain only
            // BaseIndoor rows.
            foreach (BaseIndoor currentItem in dt.SelectedItems)
            {
                currentItems.Add(currentItem);
            }
            // Only the sender grid's menu is reset to visible below; the collapse branch names all
            // three grids' items directly.
            ContextMenu cm = dt.ContextMenu;
            if (currentItems.Count > 1)
            {
                editBtnNor.Visibility = System.Windows.Visibility.Collapsed ;
                editBtnFre.Visibility = System.Windows.Visibility.Collapsed;
                editBtnKit.Visibility = System.Windows.Visibility.Collapsed;
                CopyBtnNor.Visibility = System.Windows.Visibility.Collapsed;
                CopyBtnFre.Visibility = System.Windows.Visibility.Collapsed;
                CopyBtnKit.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                foreach (var item in cm.Items)
                {
                    if (item is MenuItem)
                    {
                        MenuItem currMenuItem = item as MenuItem;
                        currMenuItem.Visibility = System.Windows.Visibility.Visible;
                    }
                }
            }
            // Applied after the visibility reset, so for Umatch and RoofTop both copy entries stay
            // hidden even with a single row selected.
            if (vmIndoor.m_SelectorType == SelectorType.Umatch || vmIndoor.m_SelectorType == SelectorType.RoofTop)
            {

                CopyNor.Visibility = System.Windows.Visibility.Collapsed ;
                CopyBtnNor.Visibility = System.Windows.Visibility.Collapsed;

            }
        }
        #endregion
        #region Event
        /// <summary>
        /// Keeps CurrentPageIndoorSeries in step with the series list; when the selection is
        /// cleared the reference cast yields null and that null is stored.
        /// </summary>
        private void listBoxIndoorSeries_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            BaseIDUSeries idu = (BaseIDUSeries)listBoxIndoorSeries.SelectedItem;
            CurrentPageIndoorSeries = idu;
        }
        /// <summary>
        /// Only a double click (ClickCount 2) acts. It opens the add dialog for the selector type
        /// exactly as Add_Click does, with the same 0 / false constructor arguments that the add
        /// paths use where the edit paths pass 2 / true, then unlocks the outdoor step if units now
        /// exist.
        /// </summary>
        private void listBoxIndoorSeries_Click(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2)
            {
                switch (vmIndoor.m_SelectorType)
                {
                    case VRFCommon.SelectorType.VRF:
                        // A fresh Indoor with an empty Guid id is what the VRF dialog receives for
                        // a new unit, carrying only the series chosen on the page.
                        vmIndoor.CurrentSelectIndoor = new Indoor();
                        vmIndoor.CurrentSelectIndoor.IduSeries = CurrentPageIndoorSeries;
                        vmIndoor.CurrentSelectIndoorId = Guid.Empty;
                        WinAddIndoorUnit Normal = new WinAddIndoorUnit(vmIndoor, 0, false, false);
                        // Positions the dialog a fifth of the work area's width from its left edge
                        // and a sixth of its height from its top; for a 1920×1040 work area at the
                        // origin that is Left 384 and Top about 173.3.
                        Rect rect = SystemParameters.WorkArea;
                        Normal.Left = rect.Left + (rect.Width / 5);
                        Normal.Top = rect.Top + (rect.Height / 6);
                        Normal.Owner = Window.GetWindow(this);
                        PageCommon.ShowDialog(Normal);
                        break;
                    case VRFCommon.SelectorType.Umatch:
                        // InitVmIndoorOutdoor returns 0 after telling the user no power supply
                        // exists; the dialog is not opened and the flow step is not touched.
                        if (InitVmIndoorOutdoor() == 0)
                            return;
                        WinAddUmatchUnit umatch = new WinAddUmatchUnit(vmIndoor, vmOutdoor, 0, false);
                        umatch.Owner = Window.GetWindow(this);
                        PageCommon.ShowDialog(umatch);
                        break;
                    case VRFCommon.SelectorType.RoofTop:
                        if (InitVmIndoorOutdoor() == 0)
                            return;
                        WinAddRoofTopUnit winrfTop = new WinAddRoofTopUnit(vmIndoor, vmOutdoor, 0, false);
                        Rect rd1 = SystemParameters.WorkArea;
                        winrfTop.Left = rd1.Left + (rd1.Width / 5);
                        winrfTop.Top = rd1.Top + (rd1.Height / 6);
                        winrfTop.Owner = Window.GetWindow(this);
                        PageCommon.ShowDialog(winrfTop);
                        break;
                    default:
                        break;
                }
                // Checked after the modal dialog returns, so the counts include any unit it added;
                // a flow already past the indoor step is left alone.
                if (PageConst.CurrentFlow == "BtnIndoorUnits" || string.IsNullOrEmpty(PageConst.CurrentFlow))
                {
                    if (vmIndoor.AhuKitIndoorUnitCollection.Count + vmIndoor.FreshAirIndoorUnitCollection.Count + vmIndoor.NormalIndoorUnitCollection.Count > 0)
                    {
                        PageConst.CurrentFlow = "BtnOutdoorUnits";//允许进入室外流程。
                    }
                }
            }
        }

        /// <summary>
        /// Prepares both view models to edit an existing Umatch or RoofTop unit. The stored model
        /// goes through CloneObject into CurrentSelectIndoor, every option list is rebuilt, and
        /// each current choice is replaced by the equal entry from its new list, in dependency
        /// order because each lookup filters on the previous choice. The outdoor design is then
        /// rebuilt for the unit's system. A VRF selector falls through with no changes.
        /// </summary>
        private void SetVmIndoorOutdoor(BaseIndoor baseIndoor)
        {
            if (vmIndoor.m_SelectorType == SelectorType.RoofTop)
            {
                vmIndoor.CurrentSelectIndoor = baseIndoor.IndoorModel.CloneObject();
                vmIndoor.CurrentSelectIndoorId = baseIndoor.Id;
                vmIndoor.CurrentSelectIndoorSysId = baseIndoor.SysId;
                // Registers the unit's id with the view model as a manual selection before the
                // option lists are rebuilt.
                vmIndoor.SetManualSelection(baseIndoor.Id);
                // RoofTop takes its outdoor type from the name of the indoor series flag instead
                // of a lookup list.
                vmIndoor.CurrentSelectIndoor.OutdoorType = new OduType() { Name = vmIndoor.CurrentSelectIndoor.IduSeries.SeriesFlag.ToString() };
                vmIndoor.CurrentSelectIndoor.PowerCollection = vmIndoor.GetElectricSource();
                // FirstOrDefault yields null when the stored power is no longer offered, and the
                // following lookups then run with that null.
                vmIndoor.CurrentSelectIndoor.Power = vmIndoor.CurrentSelectIndoor.PowerCollection.FirstOrDefault(p => p == vmIndoor.CurrentSelectIndoor.Power);
                // RoofTop lookups pass an empty outdoor type name, since the chain here is power,
                // then indoor type, then indoor series.
                vmIndoor.CurrentSelectIndoor.IndoorTypeCollection = vmIndoor.GetIndoorType("", vmIndoor.CurrentSelectIndoor.Power);
                vmIndoor.CurrentSelectIndoor.IndoorType = vmIndoor.CurrentSelectIndoor.IndoorTypeCollection.FirstOrDefault(p => p.Name == vmIndoor.CurrentSelectIndoor.IndoorType.Name);
                vmIndoor.CurrentSelectIndoor.IndoorSeriesCollection = vmIndoor.GetIndoorSeries("", vmIndoor.CurrentSelectIndoor.Power, vmIndoor.CurrentSelectIndoor.IndoorType.Name);
                vmIndoor.CurrentSelectIndoor.IduSeries = vmIndoor.CurrentSelectIndoor.IndoorSeriesCollection.FirstOrDefault(p => p.SeriesFlag == vmIndoor.CurrentSelectIndoor.IduSeries.SeriesFlag);

                // Ties the outdoor design to the unit's system id so the dialog works on the
                // system this unit belongs to.
                vmOutdoor.CurrentSelectOutdoorId = vmIndoor.CurrentSelectIndoorSysId;
                vmOutdoor.CurrentOutdoorDesign = new OutdoorDesign();
                // The new design takes its cooling and heating conditions and gateway flag from
                // the indoor model prepared above.
                vmOutdoor.CurrentOutdoorDesign.CoolingDesignCondition = vmIndoor.CurrentSelectIndoor.CoolingDesignCondition.CloneObject();
                vmOutdoor.CurrentOutdoorDesign.HeatingDesignCondition = vmIndoor.CurrentSelectIndoor.HeatingDesignCondition.CloneObject();
                vmOutdoor.m_IsIncludeGateWay = vmIndoor.CurrentSelectIndoor.m_IsIncludeGateWay;
                OutdoorBaseInfo RTUMakeUpInfo = new OutdoorBaseInfo();
                RTUMakeUpInfo.OutdoorType = vmIndoor.GetOduType(vmIndoor.CurrentSelectIndoor.IduSeries.SeriesFlag);
                RTUMakeUpInfo.Power = vmIndoor.CurrentSelectIndoor.Power;
                // The outdoor series is identified by the same flag as the indoor series for
                // RoofTop.
                RTUMakeUpInfo.OutdoorSeries.SeriesFlag = vmIndoor.CurrentSelectIndoor.IduSeries.SeriesFlag;
                vmOutdoor.CurrentOutdoorDesign.OutdoorBaseInfoModel = RTUMakeUpInfo;
            }
            else if (vmIndoor.m_SelectorType == VRFCommon.SelectorType.Umatch)
            {
                vmIndoor.CurrentSelectIndoor = baseIndoor.IndoorModel.CloneObject();
                vmIndoor.CurrentSelectIndoorId = baseIndoor.Id;
                vmIndoor.CurrentSelectIndoorSysId = baseIndoor.SysId;
                vmIndoor.SetManualSelection(baseIndoor.Id);
                // Umatch starts its chain at the outdoor type: outdoor type, then power, then
                // indoor type, then indoor series.
                vmIndoor.CurrentSelectIndoor.OutdoorTypeCollection = vmIndoor.GetOutdoorType();
                vmIndoor.CurrentSelectIndoor.OutdoorType = vmIndoor.CurrentSelectIndoor.OutdoorTypeCollection.FirstOrDefault(p => p.Name == vmIndoor.CurrentSelectIndoor.OutdoorType.Name);
                // Umatch power choices come from the outdoor view model for the chosen outdoor
                // type, with the refrigerant given as R410A rather than
                // vmIndoor.m_RefrigerantType.
                vmIndoor.CurrentSelectIndoor.PowerCollection = vmOutdoor.GetElectricSource(vmIndoor.CurrentSelectIndoor.OutdoorType.Name, vmIndoor.m_SelectorType, RefrigerantType.R410A);
                vmIndoor.CurrentSelectIndoor.Power = vmIndoor.CurrentSelectIndoor.PowerCollection.FirstOrDefault(p => p == vmIndoor.CurrentSelectIndoor.Power);
                vmIndoor.CurrentSelectIndoor.IndoorTypeCollection = vmIndoor.GetIndoorType(vmIndoor.CurrentSelectIndoor.OutdoorType.Name, vmIndoor.CurrentSelectIndoor.Power);
                vmIndoor.CurrentSelectIndoor.IndoorType = vmIndoor.CurrentSelectIndoor.IndoorTypeCollection.FirstOrDefault(p => p.Name == vmIndoor.CurrentSelectIndoor.IndoorType.Name);
                vmIndoor.CurrentSelectIndoor.IndoorSeriesCollection = vmIndoor.GetIndoorSeries(vmIndoor.CurrentSelectIndoor.OutdoorType.Name, vmIndoor.CurrentSelectIndoor.Power, vmIndoor.CurrentSelectIndoor.IndoorType.Name);
                vmIndoor.CurrentSelectIndoor.IduSeries = vmIndoor.CurrentSelectIndoor.IndoorSeriesCollection.FirstOrDefault(p => p.SeriesFlag == vmIndoor.CurrentSelectIndoor.IduSeries.SeriesFlag);

                vmOutdoor.CurrentSelectOutdoorId = vmIndoor.CurrentSelectIndoorSysId;
                vmOutdoor.CurrentOutdoorDesign = new OutdoorDesign();
                vmOutdoor.CurrentOutdoorDesign.CoolingDesignCondition = vmIndoor.CurrentSelectIndoor.CoolingDesignCondition.CloneObject();
                vmOutdoor.CurrentOutdoorDesign.HeatingDesignCondition = vmIndoor.CurrentSelectIndoor.HeatingDesignCondition.CloneObject();
                vmOutdoor.m_IsIncludeGateWay = vmIndoor.CurrentSelectIndoor.m_IsIncludeGateWay;
                OutdoorBaseInfo outdoorInfo = new OutdoorBaseInfo();
                // The outdoor type list offered to the dialog is fetched for R410A.
                outdoorInfo.OutdoorTypeCollection = vmOutdoor.GetOutdoorType(RefrigerantType.R410A, false);
                outdoorInfo.OutdoorType = vmIndoor.CurrentSelectIndoor.OutdoorType;
                outdoorInfo.Power = vmIndoor.CurrentSelectIndoor.Power;
                outdoorInfo.OutdoorSeriesCollection = vmOutdoor.GetOutdoorSeries(outdoorInfo.OutdoorType.Name, outdoorInfo.Power, vmIndoor.m_SelectorType, RefrigerantType.R410A);
                // Sorting by DisplayOrder before FirstOrDefault means that, when several series
                // share the indoor series' ODUSeriesFlag, the one with the lowest DisplayOrder is
                // chosen.
                outdoorInfo.OutdoorSeries = outdoorInfo.OutdoorSeriesCollection.OrderBy(p => p.DisplayOrder).FirstOrDefault(p => p.SeriesFlag == vmIndoor.CurrentSelectIndoor.IduSeries.ODUSeriesFlag);
                outdoorInfo.MaxConnectionIndexCollection = vmOutdoor.GetMaxConnectionIndex(outdoorInfo.OutdoorSeries, false);
                // Picks the last entry of the max connection index list; with three entries that
                // is index 2. The list needs at least one entry for this index to exist.
                outdoorInfo.MaxConnectionIndex = outdoorInfo.MaxConnectionIndexCollection[outdoorInfo.MaxConnectionIndexCollection.Count - 1];
                vmOutdoor.CurrentOutdoorDesign.OutdoorBaseInfoModel = outdoorInfo;
                // Each entry of vmOutdoor.NotConnectionIndoorCollection is added to the new
                // design's list of the same name.
                foreach (var item in vmOutdoor.NotConnectionIndoorCollection)
                {
                    vmOutdoor.CurrentOutdoorDesign.NotConnectionIndoorCollection.Add(item);
                }
            }
        }
        /// <summary>
        /// Prepares both view models to add a new Umatch or RoofTop unit, seeding each choice from
        /// CurrentPageIndoorSeries instead of a stored model. It returns 0 after showing W20036
        /// when no power supply is offered, and 1 otherwise; VRF skips both branches and returns 1.
        /// Add_Click and the series double click open their dialog only on 1.
        /// </summary>
        private int InitVmIndoorOutdoor()
        {
            if (vmIndoor.m_SelectorType == VRFCommon.SelectorType.RoofTop)
            {
                // A new Indoor replaces the current selection, so nothing from a previous edit is
                // carried into the add.
                vmIndoor.CurrentSelectIndoor = new Indoor();
                vmIndoor.CurrentSelectIndoor.PowerCollection = vmIndoor.GetElectricSource();
                if (vmIndoor.CurrentSelectIndoor.PowerCollection.Count == 0)
                {
                    MessageBox.Show(LanguageHelper.GetControlLanguage("W20036"));
                    return 0;
                }
                // RoofTop takes the first offered power supply; the empty check above makes index
                // 0 available.
                vmIndoor.CurrentSelectIndoor.Power = vmIndoor.CurrentSelectIndoor.PowerCollection[0];
                vmIndoor.CurrentSelectIndoor.IndoorTypeCollection = vmIndoor.GetIndoorType("", vmIndoor.CurrentSelectIndoor.Power);
                // The indoor type is matched by name against the text of the page series' IduType
                // enum value.
                vmIndoor.CurrentSelectIndoor.IndoorType = vmIndoor.CurrentSelectIndoor.IndoorTypeCollection.FirstOrDefault(p => p.Name == CurrentPageIndoorSeries.IduType.ToString());
                vmIndoor.CurrentSelectIndoor.IndoorSeriesCollection = vmIndoor.GetIndoorSeries("", vmIndoor.CurrentSelectIndoor.Power, vmIndoor.CurrentSelectIndoor.IndoorType.Name);
                vmIndoor.CurrentSelectIndoor.IduSeries = vmIndoor.CurrentSelectIndoor.IndoorSeriesCollection.FirstOrDefault(p => p.SeriesFlag == CurrentPageIndoorSeries.SeriesFlag);

               
                // A new OutdoorDesign replaces any earlier one, so values set by an earlier edit
                // do not carry over into the new unit.
                vmOutdoor.CurrentOutdoorDesign = new OutdoorDesign();
                OutdoorBaseInfo RTUMakeUpInfo = new OutdoorBaseInfo();
                RTUMakeUpInfo.OutdoorType = vmIndoor.GetOduType(vmIndoor.CurrentSelectIndoor.IduSeries.SeriesFlag);
                RTUMakeUpInfo.Power = vmIndoor.CurrentSelectIndoor.Power;
                // The add path also carries the series image name into the outdoor info.
                RTUMakeUpInfo.ImageName = vmIndoor.CurrentSelectIndoor.IduSeries.ImageName;
                RTUMakeUpInfo.OutdoorSeries.SeriesFlag = vmIndoor.CurrentSelectIndoor.IduSeries.SeriesFlag;
                vmOutdoor.CurrentOutdoorDesign.OutdoorBaseInfoModel = RTUMakeUpInfo;
                foreach (var item in vmOutdoor.NotConnectionIndoorCollection)
                {
                    vmOutdoor.CurrentOutdoorDesign.NotConnectionIndoorCollection.Add(item);
                }

            }
            else if (vmIndoor.m_SelectorType == VRFCommon.SelectorType.Umatch)
            {
                // Same Umatch order as the edit path: outdoor type, power, indoor type, indoor
                // series.
                vmIndoor.CurrentSelectIndoor = new Indoor();
                vmIndoor.CurrentSelectIndoor.OutdoorTypeCollection = vmIndoor.GetOutdoorType();
                // The outdoor type is matched by the text of the page series' OduType enum value.
                vmIndoor.CurrentSelectIndoor.OutdoorType = vmIndoor.CurrentSelectIndoor.OutdoorTypeCollection.FirstOrDefault(p => p.Name == CurrentPageIndoorSeries.OduType.ToString());
                vmIndoor.CurrentSelectIndoor.PowerCollection = vmOutdoor.GetElectricSource(vmIndoor.CurrentSelectIndoor.OutdoorType.Name, vmIndoor.m_SelectorType, RefrigerantType.R410A);
                if (vmIndoor.CurrentSelectIndoor.PowerCollection.Count == 0)
                {
                    MessageBox.Show(LanguageHelper.GetControlLanguage("W20036"));
                    return 0;
                }
                // Normalises each offered power string by turning '~' into '-' and removing every
                // 'V', then compares it with the series' first PowerList entry as text; for
                // example "220~240V" becomes "220-240". No match leaves Power null.
                vmIndoor.CurrentSelectIndoor.Power = vmIndoor.CurrentSelectIndoor.PowerCollection.FirstOrDefault(p=>p.Replace("~","-").Replace("V","")== CurrentPageIndoorSeries.PowerList[0].ToString());
                vmIndoor.CurrentSelectIndoor.IndoorTypeCollection = vmIndoor.GetIndoorType(vmIndoor.CurrentSelectIndoor.OutdoorType.Name, vmIndoor.CurrentSelectIndoor.Power);
                vmIndoor.CurrentSelectIndoor.IndoorType = vmIndoor.CurrentSelectIndoor.IndoorTypeCollection.FirstOrDefault(p => p.Name == CurrentPageIndoorSeries.IduType.ToString());
                vmIndoor.CurrentSelectIndoor.IndoorSeriesCollection = vmIndoor.GetIndoorSeries(vmIndoor.CurrentSelectIndoor.OutdoorType.Name, vmIndoor.CurrentSelectIndoor.Power, vmIndoor.CurrentSelectIndoor.IndoorType.Name);
                vmIndoor.CurrentSelectIndoor.IduSeries = vmIndoor.CurrentSelectIndoor.IndoorSeriesCollection.FirstOrDefault(p => p.SeriesFlag == CurrentPageIndoorSeries.SeriesFlag);

                
                // In this path the new design gets no system id, design conditions or gateway flag
                // from the indoor model; it keeps what OutdoorDesign starts with.
                vmOutdoor.CurrentOutdoorDesign = new OutdoorDesign();

                OutdoorBaseInfo outdoorInfo = new OutdoorBaseInfo();
                outdoorInfo.OutdoorType = vmIndoor.CurrentSelectIndoor.OutdoorType;
                outdoorInfo.Power = vmIndoor.CurrentSelectIndoor.Power;
                // Outdoor series are looked up for the chosen type and power under R410A, as in
                // the edit path.
                outdoorInfo.OutdoorSeriesCollection = vmOutdoor.GetOutdoorSeries(outdoorInfo.OutdoorType.Name, outdoorInfo.Power, vmIndoor.m_SelectorType, RefrigerantType.R410A);
                outdoorInfo.OutdoorSeries = outdoorInfo.OutdoorSeriesCollection.OrderBy(p => p.DisplayOrder).FirstOrDefault(p => p.SeriesFlag == vmIndoor.CurrentSelectIndoor.IduSeries.ODUSeriesFlag);
                outdoorInfo.MaxConnectionIndexCollection = vmOutdoor.GetMaxConnectionIndex(outdoorInfo.OutdoorSeries, false);
                outdoorInfo.MaxConnectionIndex = outdoorInfo.MaxConnectionIndexCollection[outdoorInfo.MaxConnectionIndexCollection.Count - 1];
                vmOutdoor.CurrentOutdoorDesign.OutdoorBaseInfoModel = outdoorInfo;
                foreach (var item in vmOutdoor.NotConnectionIndoorCollection)
                {
                    vmOutdoor.CurrentOutdoorDesign.NotConnectionIndoorCollection.Add(item);
                }

            }
            return 1;
        }

        /// <summary>
        /// Rebuilds the normal grid's columns: the error icon bound to IsUnConnected comes first,
        /// then fifteen text columns whose flags come from normalColArray[0] to [14] and whose
        /// headers carry the preferred units. The VRF and other branches differ only in the wind
        /// range header key (W13027 or W13063) and the weight binding (WeightStr or Weight). Called
        /// from the constructor only, so it uses the selector type current then.
        /// </summary>
        private void InitNormalIndoorList()
        {
            DataGridHelper.RemoveColumns(NormalIndoorList);
            // The icon column sits outside the column models, so it has no flag of its own in the
            // string ColumnToString writes back.
            NormalIndoorList.Columns.Add(DataGridHelper.CreateImg("ico\\error.png", "IsUnConnected"));
            if (vmIndoor.m_SelectorType == SelectorType.VRF)
            {
                // Each model takes a column kind, a header key, the bound property, the visibility
                // flag, an optional unit string and a tooltip key, as the argument order here
                // shows.
                vmIndoor.DgNormalIndoorUnit = new ObservableCollection<DataGridColumnModel>()
                {
                    new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13001","Name", normalColArray[0],"W13002"),
                    new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13003","Comments", normalColArray[1],"W13004"),
                    new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13005","Model", normalColArray[2],"W13006"),

                    new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13007","ColdDryTemp_Dampness",normalColArray[3],preferenceUnits.TemperatureUnitStr+"/%","W13008"),
                    new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13009","HotDryTemp", normalColArray[4], preferenceUnits.TemperatureUnitStr,"W13010"),
                    new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13011","MakeColdDesignLoad",normalColArray[5],preferenceUnits.PowerUnitStr ,"W13012"),
                    new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13015","HotDesignLoad", normalColArray[6],preferenceUnits.PowerUnitStr ,"W13016"),
                    new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13019","MakeHotDesignLoad", normalColArray[7], preferenceUnits.PowerUnitStr ,"W13020"),
                    new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13025","SpecifiedColdCapacity", normalColArray[8],preferenceUnits.PowerUnitStr ,"W13026"),
                    new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13023","SpecifiedHotCapacity", normalColArray[9],preferenceUnits.PowerUnitStr ,"W13024"),

                    new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13029","Noise", normalColArray[10],"dB(A)","W13030"),
                    new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13027","WindRange",normalColArray[11],preferenceUnits.WindVolUnitStr ,"W13028"),
                    new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13031","DesignStaticPressure", normalColArray[12],preferenceUnits.PressureUnitStr,"W13032"),
                    new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13033","PressureRange", normalColArray[13],preferenceUnits.PressureUnitStr ,"W13034"),
                    new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13041","WeightStr", normalColArray[14],preferenceUnits.WeightUnitStr ,"W13042"),
                };
            }
            else
            {
                vmIndoor.DgNormalIndoorUnit = new ObservableCollection<DataGridColumnModel>()
                {
                    new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13001","Name", normalColArray[0],"W13002"),
                    new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13003","Comments", normalColArray[1],"W13004"),
                    new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13005","Model", normalColArray[2],"W13006"),

                    new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13007","ColdDryTemp_Dampness",normalColArray[3],preferenceUnits.TemperatureUnitStr+"/%","W13008"),
                    new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13009","HotDryTemp", normalColArray[4], preferenceUnits.TemperatureUnitStr,"W13010"),
                    new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13011","MakeColdDesignLoad",normalColArray[5],preferenceUnits.PowerUnitStr ,"W13012"),
                    new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13015","HotDesignLoad", normalColArray[6],preferenceUnits.PowerUnitStr ,"W13016"),
                    new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13019","MakeHotDesignLoad", normalColArray[7], preferenceUnits.PowerUnitStr ,"W13020"),
                    new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13025","SpecifiedColdCapacity", normalColArray[8],preferenceUnits.PowerUnitStr ,"W13026"),
                    new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13023","SpecifiedHotCapacity", normalColArray[9],preferenceUnits.PowerUnitStr ,"W13024"),

                    new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13029","Noise", normalColArray[10],"dB(A)","W13030"),
                    new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13063","WindRange",normalColArray[11],preferenceUnits.WindVolUnitStr ,"W13028"),
                    new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13031","DesignStaticPressure", normalColArray[12],preferenceUnits.PressureUnitStr,"W13032"),
                    new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13033","PressureRange", normalColArray[13],preferenceUnits.PressureUnitStr ,"W13034"),
                    new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13041","Weight", normalColArray[14],preferenceUnits.WeightUnitStr ,"W13042"),
                };
            }
            // The models stay in vmIndoor so the legend window can toggle their IsShow and
            // UpdateColVisible can save them.
            DataGridHelper.CreateColumns(vmIndoor.DgNormalIndoorUnit, NormalIndoorList);
        }

        /// <summary>
        /// Same layout as the normal grid, with thirteen text columns, including design fresh air,
        /// flagged from freshColArray[0] to [12].
        /// </summary>
        private void InitFreshAirList()
        {
            DataGridHelper.RemoveColumns(FreshAirList);
            FreshAirList.Columns.Add(DataGridHelper.CreateImg("ico\\error.png", "IsUnConnected"));
            // Column order here fixes the position of each flag in the fresh-air row of the saved
            // configuration.
            vmIndoor.DgFreshAir = new ObservableCollection<DataGridColumnModel>()
            {
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13001","Name",freshColArray[0],"W13002"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13003","Comments",freshColArray[1],"W13004"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13005","Model",freshColArray[2],"W13006"),

                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13007","ColdDryTemp_Dampness",freshColArray[3],preferenceUnits.TemperatureUnitStr+"/%","W13008"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13009","HotDryTemp",freshColArray[4],preferenceUnits.TemperatureUnitStr,"W13010"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13060","DesignFreshAir",freshColArray[5],preferenceUnits.WindVolUnitStr ,"W13044"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13031","DesignStaticPressure",freshColArray[6],preferenceUnits.PressureUnitStr ,"W13032"),

                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13027","WindRange",freshColArray[7],preferenceUnits.WindVolUnitStr,"W13028"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13033","PressureRange",freshColArray[8],preferenceUnits.PressureUnitStr,"W13034"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13025","SpecifiedColdCapacity",freshColArray[9],preferenceUnits.PowerUnitStr, "W13026"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13023","SpecifiedHotCapacity",freshColArray[10],preferenceUnits.PowerUnitStr,"W13024"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13029","Noise",freshColArray[11],"dB(A)","W13030"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13041","Weight",freshColArray[12],preferenceUnits.WeightUnitStr,"W13042"),
            };
            DataGridHelper.CreateColumns(vmIndoor.DgFreshAir, FreshAirList);
        }

        /// <summary>
        /// Builds the AHU kit grid with fifteen text columns, adding AHU name and model plus
        /// cooling, heating and air-volume range columns, and placing Comments last.
        /// </summary>
        private void InitAhkList()
        {
            DataGridHelper.RemoveColumns(AhkList);
            AhkList.Columns.Add(DataGridHelper.CreateImg("ico\\error.png", "IsUnConnected"));
            // Column order here fixes the position of each flag in the AHU row written by
            // UpdateColVisible.
            vmIndoor.DgAhuKit = new ObservableCollection<DataGridColumnModel>()
            {
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13001","Name",normalColArray[0],"W13002"),

                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13005","Model",normalColArray[1],"W13006"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13064","AHUName",normalColArray[2],"W13065"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13065","AHUMolde",normalColArray[3],"W13065"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13007","ColdDryTemp_Dampness",normalColArray[4],preferenceUnits.TemperatureUnitStr+"/%","W13008"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13009","HotDryTemp",normalColArray[5],preferenceUnits.TemperatureUnitStr,"W13010"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13011","MakeColdDesignLoad",normalColArray[6],preferenceUnits.PowerUnitStr,"W13012"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13015","HotDesignLoad",normalColArray[6],preferenceUnits.PowerUnitStr,"W13016"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13019","MakeHotDesignLoad",normalColArray[7],preferenceUnits.PowerUnitStr ,"W13020"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13045","Capa",normalColArray[9],preferenceUnits.PowerUnitStr ,"W13046"),
                
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13054","CoolRange", normalColArray[10],preferenceUnits.PowerUnitStr ,"W50017"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13055","HeatRange",normalColArray[11], preferenceUnits.PowerUnitStr ,"W50020"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13049","AirWindRange", normalColArray[12],preferenceUnits.WindVolUnitStr  ,"W13050"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13041","Weight", normalColArray[13],preferenceUnits.WeightUnitStr ,"W13042"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13003","Comments",normalColArray[14],"W13004"),
            };
            DataGridHelper.CreateColumns(vmIndoor.DgAhuKit, AhkList);
        }

        //读取列配置数据
        private void InitColVisible()
        {
            // Rows 0, 1 and 2 hold the normal, fresh-air and AHU flag strings, each a comma list
            // such as "1,1,0" where 1 shows a column; the table needs all three rows for these
            // reads to succeed.
            normalColArray = PageConst.DsDataGridColumn.Tables[0].Rows[0]["Visible"].ToString().Split(',');
            freshColArray = PageConst.DsDataGridColumn.Tables[0].Rows[1]["Visible"].ToString().Split(',');
            ahuColArray = PageConst.DsDataGridColumn.Tables[0].Rows[2]["Visible"].ToString().Split(',');
        }

        //将当前显示列数据更新xml
        //显示列为1，不显示列为0。
        private void UpdateColVisible()
        {
            // Writes only the row of the grid whose legend was last opened (dgEnum); for example
            // three models with IsShow true, false, true store "1,0,1" in that row.
            if (dgEnum == IndoorSeriesTypeEnum.NormalIndoorUnit)
            { PageConst.DsDataGridColumn.Tables[0].Rows[0]["Visible"] = ColumnToString(vmIndoor.DgNormalIndoorUnit); }
            else if (dgEnum == IndoorSeriesTypeEnum.FreshAir)
            { PageConst.DsDataGridColumn.Tables[0].Rows[1]["Visible"] = ColumnToString(vmIndoor.DgFreshAir); }
            else
            { PageConst.DsDataGridColumn.Tables[0].Rows[2]["Visible"] = ColumnToString(vmIndoor.DgAhuKit); }
            // Saves the whole dataset, so InitColVisible reads these flags the next time the page
            // is constructed.
            XmlHelper.WriteXML(PageConst.DsDataGridColumn, "DataGridConfig.xml");
        }

        /// <summary>
        /// Produces one flag per column model in collection order, "1" when IsShow is true and "0"
        /// otherwise, joined by commas; an empty collection gives an empty string.
        /// </summary>
        private string ColumnToString(ObservableCollection<DataGridColumnModel> DgCollection)
        {
            string[] arry = DgCollection.Select(p => p.IsShow ? "1" : "0").ToArray();
            string visibleStr = string.Join(",", arry);
            return visibleStr;
        }
        #endregion
        #region AllEvent
        /// <summary>
        /// Context-menu edit: opens the edit dialog for the first captured row; with no captured
        /// rows nothing happens.
        /// </summary>
        private void Edit_Click(object sender, RoutedEventArgs e)
        {
            if (currentItems.Count == 0)
            {

            }
            else
            {
                // With several rows captured only the first is edited; the menu hides this item
                // when more than one row is selected.
                BaseIndoor currentItem = currentItems[0];
                if (currentItem != null)//编辑模块打开
                {
                    ShowDialogIndoorEdit(currentItem);
                }
                else
                {
                }
            }
        }

        /// <summary>
        /// Opens the add dialog for the current selector type. VRF starts a new Indoor with the
        /// page series and an empty Guid id; Umatch and RoofTop run InitVmIndoorOutdoor first and
        /// stop when it reports no power supply. After the dialog returns, the outdoor step is
        /// unlocked if units exist and the flow is still at the indoor step or unset.
        /// </summary>
        private void Add_Click(object sender, RoutedEventArgs e)
        {
            switch (vmIndoor.m_SelectorType)
            {
                case VRFCommon.SelectorType.VRF:
                    vmIndoor.CurrentSelectIndoor = new Indoor();
                    vmIndoor.CurrentSelectIndoor.IduSeries = CurrentPageIndoorSeries;
                    vmIndoor.CurrentSelectIndoorId = Guid.Empty;
                    WinAddIndoorUnit Normal = new WinAddIndoorUnit(vmIndoor, 0, false, false);
                    Rect rect = SystemParameters.WorkArea;
                    Normal.Left = rect.Left + (rect.Width / 5);
                    Normal.Top = rect.Top + (rect.Height / 6);
                    Normal.Owner = Window.GetWindow(this);
                    PageCommon.ShowDialog(Normal);
                    break;
                case VRFCommon.SelectorType.Umatch:
                    if (InitVmIndoorOutdoor() == 0)
                        return;
                    WinAddUmatchUnit umatch = new WinAddUmatchUnit(vmIndoor, vmOutdoor, 0, false);
                    umatch.Owner = Window.GetWindow(this);
                    PageCommon.ShowDialog(umatch);
                    break;
                case VRFCommon.SelectorType.RoofTop:
                    if (InitVmIndoorOutdoor() == 0)
                        return;
                    WinAddRoofTopUnit winrfTop = new WinAddRoofTopUnit(vmIndoor, vmOutdoor, 0, false);
                    Rect rd1 = SystemParameters.WorkArea;
                    winrfTop.Left = rd1.Left + (rd1.Width / 5);
                    winrfTop.Top = rd1.Top + (rd1.Height / 6);
                    winrfTop.Owner = Window.GetWindow(this);
                    PageCommon.ShowDialog(winrfTop);
                    break;
                default:
                    break;
            }
            if (PageConst.CurrentFlow == "BtnIndoorUnits" || string.IsNullOrEmpty(PageConst.CurrentFlow))
            {
                if (vmIndoor.AhuKitIndoorUnitCollection.Count + vmIndoor.FreshAirIndoorUnitCollection.Count + vmIndoor.NormalIndoorUnitCollection.Count > 0)
                {
                    PageConst.CurrentFlow = "BtnOutdoorUnits";//允许进入室外流程。
                }
            }
        }

        /// <summary>
        /// Opens the specification window for the rows captured by the context menu; this path runs
        /// no obsolete or imported check.
        /// </summary>
        private void Specification_Click(object sender, RoutedEventArgs e)
        {

            WinSpecification win = new WinSpecification(currentItems);//规格书
            win.Owner = Window.GetWindow(this);
            PageCommon.ShowDialog(win);
        }
        /// <summary>
        /// Deletes each captured row; for Umatch and RoofTop the unit's outdoor system (SysId) is
        /// removed before the indoor unit. When no units remain the flow goes back to the indoor
        /// step, which locks the outdoor step again.
        /// </summary>
        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            for (int i = 0; i < currentItems.Count; i++)
            {
                BaseIndoor currentItem = currentItems[i];
                if (vmIndoor.m_SelectorType == SelectorType.VRF)
                {
                    // VRF units are removed by their own id; their outdoor system is not touched
                    // here.
                    vmIndoor.DeleteIndoorUnitCollection(currentItem.Id);
                }
                else if (vmIndoor.m_SelectorType == SelectorType.Umatch || vmIndoor.m_SelectorType == SelectorType.RoofTop)
                {
                    vmOutdoor.DeleteOutdoor(currentItem.SysId);
                    vmIndoor.DeleteIndoorUnitCollection(currentItem.Id);
                }
            }
            // The check uses the combined collection, so it covers all three unit kinds.
            if (!(vmIndoor.AllIndoorUnitCollection.Count > 0))
            {
                PageConst.CurrentFlow = "BtnIndoorUnits";
            }
        }
        /// <summary>
        /// Copies every captured row in one call; the obsolete and imported checks look at
        /// currentItems[0], and nothing is copied when the list is empty.
        /// </summary>
        private void Copy_Click(object sender, RoutedEventArgs e)
        {
            if (currentItems.Count == 0)
                return;
            if (DealObsoleted(currentItems[0]))
            {
                return;
            }

            if (DealImportAHUDevice(currentItems[0]))
            {
                return;
            }
            // The flag arguments (false, true) are the same ones the toolbar copy buttons pass for
            // multi-row copies.
            vmIndoor.CopyIndoor(currentItems, false, true);
        }

        /// <summary>
        /// 已弃用
        /// </summary>
        /// <param name="indoorInfo"></param>
        /// <returns></returns>
        private bool DealObsoleted(BaseIndoor indoorInfo)
        {
            // Returns true after showing W20034 when the unit is marked obsolete; every caller
            // stops its copy or edit on true.
            if (indoorInfo.IsObsoleted)
            {
                MessageBox.Show(LanguageHelper.GetControlLanguage("W20034"));//试用版型号不支持该功能
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true after showing W20058 when the unit's model is flagged as imported, so copy
        /// and edit stop for it; false lets the caller go on.
        /// </summary>
        private bool DealImportAHUDevice(BaseIndoor indoorInfo)
        {
            if (indoorInfo.IndoorModel.IsImport)
            {
                MessageBox.Show(LanguageHelper.GetControlLanguage("W20058"));//导入的型号暂不支持该功能
                return true;
            }
            return false;
        }

        /// <summary>
        /// Opens the copy-by-count window for the captured rows when there is at least one, after
        /// the same first-row checks as Copy_Click.
        /// </summary>
        private void CopyByCount_Click(object sender, RoutedEventArgs e)
        {
            List<BaseIndoor> list = currentItems;
            if (list.Count > 0)
            {
                if (DealObsoleted(currentItems[0]))
                {
                    return;
                }
                if (DealImportAHUDevice(currentItems[0]))
                {
                    return;
                }
                // The window receives the same List instance as currentItems, which the next
                // context-menu opening clears and refills.
                WinCopyIndoorUnit copyWindow = new WinCopyIndoorUnit(list, null) ;
                copyWindow.Owner = Window.GetWindow(this);
                PageCommon.ShowDialog(copyWindow);
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Mirrors the view model's refrigerant or selector type into PageConst so Page_Loaded and
        /// other pages see it, reloads the series for the current refrigerant, then relays out and
        /// refreshes the grids. The names are compared as strings, so they must equal the names
        /// VmIndoor raises.
        /// </summary>
        private void vmIndoor_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "m_RefrigerantType")
            {
                PageConst.CurrentRefrigerantType = vmIndoor.m_RefrigerantType;
                // Reloading the series comes before the grid relayout so the refreshed grids
                // reflect the new series list.
                vmIndoor.GetIndoorSeries(vmIndoor.m_RefrigerantType);
                UpdateDataGrid();
                vmIndoor.RefleshDataGrid();
            }
            if (e.PropertyName == "m_SelectorType")
            {
                PageConst.CurrentSelectionType = vmIndoor.m_SelectorType;
                vmIndoor.GetIndoorSeries(vmIndoor.m_RefrigerantType);
                UpdateDataGrid();
                vmIndoor.RefleshDataGrid();
            }
        }
        /// <summary>
        /// Opens the column legend for the grid whose legend image was clicked, told apart by the
        /// image's Name (ImgAhu, ImgFresh or ImgNormal). The legend lists that grid's column
        /// models, and dgEnum records which row UpdateColVisible saves when it closes. Any other
        /// name returns without opening the window.
        /// </summary>
        private void BtnLegend_Click(object sender, RoutedEventArgs e)
        {
            WinLegend MyWin = new WinLegend();
            Image image = sender as Image;
            if (image.Name == "ImgAhu")
            {
                dgEnum = IndoorSeriesTypeEnum.AhuKit;
                MyWin.listLegend.ItemsSource = vmIndoor.DgAhuKit;
            }
            else if (image.Name == "ImgFresh")
            {
                dgEnum = IndoorSeriesTypeEnum.FreshAir;
                MyWin.listLegend.ItemsSource = vmIndoor.DgFreshAir;
            }
            else if (image.Name == "ImgNormal")
            {
                dgEnum = IndoorSeriesTypeEnum.NormalIndoorUnit;
                MyWin.listLegend.ItemsSource = vmIndoor.DgNormalIndoorUnit;
            }
            else
            {
                return;
            }
            // Subscribed before ShowDialog so the flags are saved once the modal window has
            // closed.
            MyWin.Closed += WinLegend_Closed;
            MyWin.Owner = Window.GetWindow(this);

            PageCommon.ShowDialog(MyWin);
        }

        private void WinLegend_Closed(object sender, EventArgs e)
        {
            UpdateColVisible();
        }
        #endregion
        #region DataGrid
        /// <summary>
        /// Chooses which of the three grid panels are visible and sets their heights from
        /// gridIndoorAll.ActualHeight. Umatch and RoofTop show only the normal grid. Other selector
        /// types build a three-character key from whether any unit is normal, fresh-air or AHU kit;
        /// for example normal and AHU units with no fresh-air unit give "101".
        /// </summary>
        private void UpdateDataGrid()
        {
            if (vmIndoor.m_SelectorType == SelectorType.Umatch || vmIndoor.m_SelectorType == SelectorType.RoofTop)
            {
                NormalPanel.Visibility = System.Windows.Visibility.Visible;
                FreshPanel.Visibility = System.Windows.Visibility.Collapsed;
                AhkPanel.Visibility = System.Windows.Visibility.Collapsed;
                // Umatch and RoofTop units are listed in the normal grid, which takes the full
                // height minus 40.
                NormalIndoorList.Height = gridIndoorAll.ActualHeight - 40;
            }
            else
            {
                // Marshals to the application dispatcher because this method is also reached from
                // collection changes that can come from another thread; Invoke waits until the
                // layout is applied.
                Dispatcher CurrDispatcher = Application.Current.Dispatcher;//跨线程赋值
                CurrDispatcher.Invoke(new Action(() =>
                {
                    ObservableCollection<BaseIndoor> collection=vmIndoor.AllIndoorUnitCollection;
                    // Each unit's kind is read from IndoorModel.IduSeries.IndoorSeriesType, so
                    // every unit needs a series set for this check.
                    string strnormal = collection.Any(p => p.IndoorModel.IduSeries.IndoorSeriesType == IndoorSeriesTypeEnum.NormalIndoorUnit) ? "1" : "0";
                    string strfresh = collection.Any(p => p.IndoorModel.IduSeries.IndoorSeriesType == IndoorSeriesTypeEnum.FreshAir) ? "1" : "0";
                    string strahu = collection.Any(p => p.IndoorModel.IduSeries.IndoorSeriesType == IndoorSeriesTypeEnum.AhuKit) ? "1" : "0";
                    string str = strnormal + strfresh + strahu;
                    // Each layout subtracts a fixed allowance for headers and buttons, then splits
                    // the rest evenly; for "111" with ActualHeight 705 each grid gets (705 − 105)
                    // / 3 = 200.
                    double winHeight = gridIndoorAll.ActualHeight;
                    switch (str)
                    {
                        case "000"://初始情况都不存在，最少显示一个Normal.
                            NormalPanel.Visibility = System.Windows.Visibility.Visible;
                            FreshPanel.Visibility = System.Windows.Visibility.Collapsed;
                            AhkPanel.Visibility = System.Windows.Visibility.Collapsed;
                            NormalIndoorList.Height = winHeight - 40;
                            break;
                        // Only normal units: the same layout as the empty case.
                        case "100":
                            NormalPanel.Visibility = System.Windows.Visibility.Visible;
                            FreshPanel.Visibility = System.Windows.Visibility.Collapsed;
                            AhkPanel.Visibility = System.Windows.Visibility.Collapsed;
                            NormalIndoorList.Height = winHeight - 40;
                            break;
                        case "001":
                            NormalPanel.Visibility = System.Windows.Visibility.Collapsed;
                            FreshPanel.Visibility = System.Windows.Visibility.Collapsed;
                            AhkPanel.Visibility = System.Windows.Visibility.Visible;
                            AhkList.Height = winHeight - 45;
                            // When a single fresh or AHU grid is shown its own button is made
                            // visible; the multi-grid layouts collapse those buttons, except the
                            // fresh button in "011".
                            BtnAhk.Visibility = System.Windows.Visibility.Visible;
                            break;
                        case "010":
                            NormalPanel.Visibility = System.Windows.Visibility.Collapsed;
                            FreshPanel.Visibility = System.Windows.Visibility.Visible;
                            AhkPanel.Visibility = System.Windows.Visibility.Collapsed;
                            FreshAirList.Height = winHeight - 45;
                            BtnFresh.Visibility = System.Windows.Visibility.Visible;
                            break;
                        case "011":
                            NormalPanel.Visibility = System.Windows.Visibility.Collapsed;
                            FreshPanel.Visibility = System.Windows.Visibility.Visible;
                            AhkPanel.Visibility = System.Windows.Visibility.Visible;
                            // For "011" with ActualHeight 480 each grid gets (480 − 80) / 2 = 200.
                            FreshAirList.Height = (winHeight - 80) / 2;
                            AhkList.Height = (winHeight - 80) / 2;
                            BtnFresh.Visibility = System.Windows.Visibility.Visible;
                            BtnAhk.Visibility = System.Windows.Visibility.Collapsed;
                            break;
                        case "101":
                            NormalPanel.Visibility = System.Windows.Visibility.Visible;
                            FreshPanel.Visibility = System.Windows.Visibility.Collapsed;
                            AhkPanel.Visibility = System.Windows.Visibility.Visible;
                            // Layouts that include the normal grid subtract 75 before halving; at
                            // ActualHeight 475 each grid gets 200.
                            NormalIndoorList.Height = (winHeight - 75) / 2;
                            AhkList.Height = (winHeight - 75) / 2;
                            BtnAhk.Visibility = System.Windows.Visibility.Collapsed;
                            break;
                        case "110":
                            NormalPanel.Visibility = System.Windows.Visibility.Visible;
                            AhkPanel.Visibility = System.Windows.Visibility.Collapsed;
                            FreshPanel.Visibility = System.Windows.Visibility.Visible;
                            NormalIndoorList.Height = (winHeight - 75) / 2;
                            FreshAirList.Height = (winHeight - 75) / 2;
                            BtnFresh.Visibility = System.Windows.Visibility.Collapsed;
                            break;
                        case "111":
                            NormalPanel.Visibility = System.Windows.Visibility.Visible;
                            FreshPanel.Visibility = System.Windows.Visibility.Visible;
                            AhkPanel.Visibility = System.Windows.Visibility.Visible;
                            NormalIndoorList.Height = (winHeight - 105) / 3;
                            FreshAirList.Height = (winHeight - 105) / 3;
                            AhkList.Height = (winHeight - 105) / 3;
                            BtnFresh.Visibility = System.Windows.Visibility.Collapsed;
                            BtnAhk.Visibility = System.Windows.Visibility.Collapsed;
                            break;
                        // The key is three characters of "0" or "1", so all eight combinations
                        // have a case and this branch is never reached.
                        default:
                            break;
                    }
                }));
            }
        }
        #endregion
        #region Dataset 信息提示
        /// <summary>
        /// Shows the selected row's Message through PageCommon.ShowMsg; with no selected row
        /// nothing is shown.
        /// </summary>
        private void FreshAirList_MouseDown(object sender, MouseButtonEventArgs e)//弹出信息窗口
        {
            DataGrid dataGrid = sender as DataGrid;
            BaseIndoor baseIndoor = dataGrid.SelectedItem as BaseIndoor;
            if (baseIndoor != null)
            {
                PageCommon.ShowMsg(baseIndoor.Message);
            }
        }
        #endregion
        #region DoubleClick
        /// <summary>
        /// Opens the edit dialog for the selected row after the obsolete and imported checks. First
        /// the row's IduSeries is replaced by the entry of vmIndoor.IndoorUnitSeriesCollection with
        /// the same IndoorName, or by null when none matches. The dialogs are then opened with 2
        /// and the edit flag true.
        /// </summary>
        private void IndoorList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            DataGrid dt = sender as DataGrid;
            BaseIndoor baseIndoor = dt.SelectedItem as BaseIndoor;
            if (baseIndoor != null)//当前行为空则不执行，不为控时打开编辑框
            {
                if (DealObsoleted(baseIndoor))
                {
                    return;
                }
                if (DealImportAHUDevice(baseIndoor))
                {
                    return;
                }
                vmIndoor.CurrentSelectIndoor = new Indoor();
                vmIndoor.CurrentSelectIndoorId = Guid.Empty;
                BaseIDUSeries idu = null;
                // The match is by IndoorName only; the first matching series wins.
                foreach (BaseIDUSeries item in vmIndoor.IndoorUnitSeriesCollection)
                {
                    if (item.IndoorName == baseIndoor.IndoorModel.IduSeries.IndoorName)
                    {
                        idu = item;
                        break;
                    }
                }
                // This sets the series on the row's own model, so the row keeps the replacement
                // even if the dialog is cancelled.
                baseIndoor.IndoorModel.IduSeries = idu;
                switch (vmIndoor.m_SelectorType)
                {
                    case VRFCommon.SelectorType.VRF:
                        vmIndoor.CurrentSelectIndoor = baseIndoor.IndoorModel.CloneObject();
                        vmIndoor.CurrentSelectIndoorId = baseIndoor.Id;
                        vmIndoor.CurrentSelectIndoorSysId = baseIndoor.SysId;
                        vmIndoor.SetManualSelection(baseIndoor.Id);
                        //还原多层风机转数
                        vmIndoor.CurrentSelectIndoor.WindLevelind = baseIndoor.IndoorModel.WindLevelind; 
                        // VRF edit reuses the same dialog as add, with 2 and true instead of 0 and
                        // false.
                        WinAddIndoorUnit winNorminal = new WinAddIndoorUnit(vmIndoor, 2, true, false);
                        Rect rect = SystemParameters.WorkArea;
                        winNorminal.Left = rect.Left + (rect.Width / 5);
                        winNorminal.Top = rect.Top + (rect.Height / 6);
                        winNorminal.Owner = Window.GetWindow(this);
                        PageCommon.ShowDialog(winNorminal);
                        break;
                    case VRFCommon.SelectorType.Umatch:
                        SetVmIndoorOutdoor(baseIndoor);
                        WinAddUmatchUnit umatch = new WinAddUmatchUnit(vmIndoor, vmOutdoor, 2, true);
                        umatch.Owner = Window.GetWindow(this);
                        PageCommon.ShowDialog(umatch);
                        break;
                    case VRFCommon.SelectorType.RoofTop:
                        SetVmIndoorOutdoor(baseIndoor);
                        WinAddRoofTopUnit winDuct = new WinAddRoofTopUnit(vmIndoor, vmOutdoor, 2, true);
                        Rect rd1 = SystemParameters.WorkArea;
                        winDuct.Left = rd1.Left + (rd1.Width / 5);
                        winDuct.Top = rd1.Top + (rd1.Height / 6);
                        winDuct.Owner = Window.GetWindow(this);
                        PageCommon.ShowDialog(winDuct);
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Same edit flow as the grid double click, used by the context menu and the three Edit
        /// buttons. CurrentSelectIndoor and its id are reset before the obsolete and imported
        /// checks run, so a blocked edit still leaves them cleared.
        /// </summary>
        private void ShowDialogIndoorEdit(BaseIndoor currentItem)
        {
            vmIndoor.CurrentSelectIndoor = new Indoor();
            vmIndoor.CurrentSelectIndoorId = Guid.Empty;
            BaseIDUSeries idu = null;
            if (DealObsoleted(currentItem))
            {
                return;
            }
            if (DealImportAHUDevice(currentItem))
            {
                return;
            }
            // Replaces the row's series with the listed series of the same IndoorName, or null
            // when none matches.
            foreach (BaseIDUSeries item in vmIndoor.IndoorUnitSeriesCollection)
            {
                if (item.IndoorName == currentItem.IndoorModel.IduSeries.IndoorName)
                {
                    idu = item;
                    break;
                }
            }
            currentItem.IndoorModel.IduSeries = idu;
            switch (vmIndoor.m_SelectorType)
            {
                case VRFCommon.SelectorType.VRF:
                    vmIndoor.CurrentSelectIndoor = currentItem.IndoorModel.CloneObject();
                    vmIndoor.CurrentSelectIndoorId = currentItem.Id;
                    vmIndoor.CurrentSelectIndoorSysId = currentItem.SysId;
                    vmIndoor.SetManualSelection(currentItem.Id);
                    WinAddIndoorUnit winNorminal = new WinAddIndoorUnit(vmIndoor, 2, true, false);
                    Rect rect = SystemParameters.WorkArea;
                    winNorminal.Left = rect.Left + (rect.Width / 5);
                    winNorminal.Top = rect.Top + (rect.Height / 6);
                    winNorminal.Owner = Window.GetWindow(this);
                    PageCommon.ShowDialog(winNorminal);
                    break;
                case VRFCommon.SelectorType.Umatch:
                    SetVmIndoorOutdoor(currentItem);
                    WinAddUmatchUnit umatch = new WinAddUmatchUnit(vmIndoor, vmOutdoor, 2, true);
                    umatch.Owner = Window.GetWindow(this);
                    PageCommon.ShowDialog(umatch);
                    break;
                case VRFCommon.SelectorType.RoofTop:
                    SetVmIndoorOutdoor(currentItem);
                    WinAddRoofTopUnit winDuct = new WinAddRoofTopUnit(vmIndoor, vmOutdoor, 2, true);
                    Rect rd1 = SystemParameters.WorkArea;
                    winDuct.Left = rd1.Left + (rd1.Width / 5);
                    winDuct.Top = rd1.Top + (rd1.Height / 6);
                    winDuct.Owner = Window.GetWindow(this);
                    PageCommon.ShowDialog(winDuct);
                    break;
                default:
                    break;
            }
        }
        #endregion
        #region Show buttons`s 

        #region NormalList
        /// <summary>
        /// Shows the normal grid's copy, edit and delete buttons only while a row is selected; copy
        /// stays hidden for Umatch and RoofTop, as in the context menu.
        /// </summary>
        private void NormalIndoorList_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            DataGrid dataGrid = sender as DataGrid;
            BaseIndoor baseIndoor = dataGrid.SelectedItem as BaseIndoor;
            if (baseIndoor != null)
            {
                BtnNorCopy.Visibility = System.Windows.Visibility.Visible;
                BtnNorEdit.Visibility = System.Windows.Visibility.Visible;
                BtnNorDelete.Visibility = System.Windows.Visibility.Visible;
                if (vmIndoor.m_SelectorType == SelectorType.Umatch || vmIndoor.m_SelectorType == SelectorType.RoofTop)
                {
                    BtnNorCopy.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
            else
            {
                BtnNorCopy.Visibility = System.Windows.Visibility.Collapsed;
                BtnNorEdit.Visibility = System.Windows.Visibility.Collapsed;
                BtnNorDelete.Visibility = System.Windows.Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Collects the selected rows and stops without copying if any of them is obsolete or
        /// imported. Two or more rows are copied at once through CopyIndoor; a single row opens the
        /// copy-by-count window through CopyByCount.
        /// </summary>
        private void BtnNorCopy_MouseDown(object sender, MouseButtonEventArgs e)
        {
            List<BaseIndoor> TempIndoorList = new List<BaseIndoor>();
            // The checks run per row, so one blocked row stops the whole copy before anything is
            // copied.
            foreach (BaseIndoor baseIndoor in NormalIndoorList.SelectedItems)
            {
                if (DealObsoleted(baseIndoor))
                {
                    return;
                }
                if (DealImportAHUDevice(baseIndoor))
                {
                    return;
                }
                TempIndoorList.Add(baseIndoor);
            }
            if (TempIndoorList.Count() > 0)
            {
                if (TempIndoorList.Count() > 1)
                {
                    vmIndoor.CopyIndoor(TempIndoorList, false,true);
                }
                else
                {
                    CopyByCount(TempIndoorList);
                }
            }
        }
        /// <summary>
        /// Edits only the first selected row, even when several are selected.
        /// </summary>
        private void BtnNorEdit_MouseDown(object sender, MouseButtonEventArgs e)
        {
            List<BaseIndoor> TempIndoorList = new List<BaseIndoor>();
            foreach (BaseIndoor baseIndoor in NormalIndoorList.SelectedItems)
            {
                TempIndoorList.Add(baseIndoor);
            }
            BaseIndoor currentItem = TempIndoorList[0];
            if (currentItem != null)//编辑模块打开
            {
                ShowDialogIndoorEdit(currentItem);
            }
            else
            {
            }
        }

        /// <summary>
        /// Deletes every selected row, removing the outdoor system first for Umatch and RoofTop,
        /// and resets the flow to the indoor step once no units remain. The rows are copied into a
        /// list first because deleting changes the grid's SelectedItems while it would be walked.
        /// </summary>
        private void BtnNorDelete_MouseDown(object sender, MouseButtonEventArgs e)
        {
            List<BaseIndoor> TempIndoorList = new List<BaseIndoor>();
            foreach (BaseIndoor baseIndoor in NormalIndoorList.SelectedItems)
            {
                TempIndoorList.Add(baseIndoor);
            }
            if (TempIndoorList.Count() > 0)
            {
                for (int i = 0; i < TempIndoorList.Count; i++)
                {
                    BaseIndoor currentItem = TempIndoorList[i];
                    if (vmIndoor.m_SelectorType == SelectorType.VRF)
                    {
                        vmIndoor.DeleteIndoorUnitCollection(currentItem.Id);
                    }
                    else if (vmIndoor.m_SelectorType == SelectorType.Umatch || vmIndoor.m_SelectorType == SelectorType.RoofTop)
                    {
                        vmOutdoor.DeleteOutdoor(currentItem.SysId);
                        // The outdoor system goes before the indoor unit, using the SysId read
                        // from the row.
                        vmIndoor.DeleteIndoorUnitCollection(currentItem.Id);
                    }
                }
            }
            if (!(vmIndoor.AllIndoorUnitCollection.Count > 0))
            {
                PageConst.CurrentFlow = "BtnIndoorUnits";
            }
        }
        #endregion
        #region FreshAirList
        /// <summary>
        /// Same copy rules as the normal grid's button, applied to the fresh-air grid's selection.
        /// </summary>
        private void BtnFreshCopy_MouseDown(object sender, MouseButtonEventArgs e)
        {
            List<BaseIndoor> TempIndoorList = new List<BaseIndoor>();
            foreach (BaseIndoor baseIndoor in FreshAirList.SelectedItems)
            {
                if (DealObsoleted(baseIndoor))
                {
                    return;
                }
                if (DealImportAHUDevice(baseIndoor))
                {
                    return;
                }
                TempIndoorList.Add(baseIndoor);
            }
            if (TempIndoorList.Count() > 0)
            {
                if (TempIndoorList.Count() > 1)
                {
                    vmIndoor.CopyIndoor(TempIndoorList, false, true);
                }
                else
                {
                    CopyByCount(TempIndoorList);
                }
            }
        }

        /// <summary>
        /// Edits only the first selected fresh-air row.
        /// </summary>
        private void BtnFreshEdit_MouseDown(object sender, MouseButtonEventArgs e)
        {
            List<BaseIndoor> TempIndoorList = new List<BaseIndoor>();
            foreach (BaseIndoor baseIndoor in FreshAirList.SelectedItems)
            {
                TempIndoorList.Add(baseIndoor);
            }
            BaseIndoor currentItem = TempIndoorList[0];
            if (currentItem != null)//编辑模块打开
            {
                ShowDialogIndoorEdit(currentItem);
            }
            else
            {
            }
        }
        /// <summary>
        /// Deletes each selected fresh-air row through vmIndoor only; no outdoor system is removed
        /// in this handler.
        /// </summary>
        private void BtnFreshDelete_MouseDown(object sender, MouseButtonEventArgs e)
        {
            List<BaseIndoor> TempIndoorList = new List<BaseIndoor>();
            foreach (BaseIndoor baseIndoor in FreshAirList.SelectedItems)
            {
                TempIndoorList.Add(baseIndoor);
            }
            if (TempIndoorList.Count() > 0)
            {
                for (int i = 0; i < TempIndoorList.Count; i++)
                {
                    BaseIndoor currentItem = TempIndoorList[i];
                    vmIndoor.DeleteIndoorUnitCollection(currentItem.Id);
                }
            }
            if (!(vmIndoor.AllIndoorUnitCollection.Count > 0))
            {
                PageConst.CurrentFlow = "BtnIndoorUnits";
            }
        }
        /// <summary>
        /// Shows the fresh-air buttons only while a row is selected; no selector-type rule applies
        /// here.
        /// </summary>
        private void FreshAirList_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            DataGrid dataGrid = sender as DataGrid;
            BaseIndoor baseIndoor = dataGrid.SelectedItem as BaseIndoor;
            if (baseIndoor != null)
            {
                BtnFreshCopy.Visibility = System.Windows.Visibility.Visible;
                BtnFreshEdit.Visibility = System.Windows.Visibility.Visible;
                BtnFreshDelete.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                BtnFreshCopy.Visibility = System.Windows.Visibility.Collapsed;
                BtnFreshEdit.Visibility = System.Windows.Visibility.Collapsed;
                BtnFreshDelete.Visibility = System.Windows.Visibility.Collapsed;
            }
        }
        #endregion
        #region AhkList
        /// <summary>
        /// Same copy rules as the normal grid's button, applied to the AHU kit grid's selection.
        /// </summary>
        private void BtnAHUCopy_MouseDown(object sender, MouseButtonEventArgs e)
        {
            List<BaseIndoor> TempIndoorList = new List<BaseIndoor>();
            foreach (BaseIndoor baseIndoor in AhkList.SelectedItems)
            {
                if (DealObsoleted(baseIndoor))
                {
                    return;
                }
                if (DealImportAHUDevice(baseIndoor))
                {
                    return;
                }
                TempIndoorList.Add(baseIndoor);
            }
            if (TempIndoorList.Count() > 0)
            {
                if (TempIndoorList.Count() > 1)
                {
                    vmIndoor.CopyIndoor(TempIndoorList, false, true);
                }
                else
                {
                    CopyByCount(TempIndoorList);
                }
            }
        }

        /// <summary>
        /// Edits only the first selected AHU kit row.
        /// </summary>
        private void BtnAHUEdit_MouseDown(object sender, MouseButtonEventArgs e)
        {
            List<BaseIndoor> TempIndoorList = new List<BaseIndoor>();
            foreach (BaseIndoor baseIndoor in AhkList.SelectedItems)
            {
                TempIndoorList.Add(baseIndoor);
            }
            BaseIndoor currentItem = TempIndoorList[0];
            if (currentItem != null)//编辑模块打开
            {
                ShowDialogIndoorEdit(currentItem);
            }
            else
            {
            }
        }
        /// <summary>
        /// Deletes each selected AHU kit row through vmIndoor only; the flow reset here is checked
        /// only when at least one row was deleted.
        /// </summary>
        private void BtnAHUDelete_MouseDown(object sender, MouseButtonEventArgs e)
        {
            List<BaseIndoor> TempIndoorList = new List<BaseIndoor>();
            foreach (BaseIndoor baseIndoor in AhkList.SelectedItems)
            {
                TempIndoorList.Add(baseIndoor);
            }
            if (TempIndoorList.Count() > 0)
            {
                for (int i = 0; i < TempIndoorList.Count; i++)
                {
                    BaseIndoor currentItem = TempIndoorList[i];
                    vmIndoor.DeleteIndoorUnitCollection(currentItem.Id);
                }
                if (!(vmIndoor.AllIndoorUnitCollection.Count > 0))
                {
                    PageConst.CurrentFlow = "BtnIndoorUnits";
                }
            }
        }

        /// <summary>
        /// Shows the AHU kit buttons only while a row is selected.
        /// </summary>
        private void AhkList_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            DataGrid dataGrid = sender as DataGrid;
            BaseIndoor baseIndoor = dataGrid.SelectedItem as BaseIndoor;
            if (baseIndoor != null)
            {
                BtnAHUCopy.Visibility = System.Windows.Visibility.Visible;
                BtnAHUEdit.Visibility = System.Windows.Visibility.Visible;
                BtnAHUDelete.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                BtnAHUCopy.Visibility = System.Windows.Visibility.Collapsed;
                BtnAHUEdit.Visibility = System.Windows.Visibility.Collapsed;
                BtnAHUDelete.Visibility = System.Windows.Visibility.Collapsed;
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Blocks adding when the current filters offer no indoor series and shows W20037;
        /// otherwise forwards to Add_Click with the same arguments.
        /// </summary>
        private void BtnAdd_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if(vmIndoor.IndoorUnitSeriesCollection.Count==0)
            {
                MessageBox.Show(LanguageHelper.GetControlLanguage("W20037"));//当前条件室内机不存在
            }
            else
            Add_Click(sender, e);
        }

        /// <summary>
        /// Opens the copy-by-count window; the toolbar copy handlers call it with a one-row list,
        /// and it repeats the obsolete and imported checks on that first row before opening.
        /// </summary>
        private void CopyByCount(List<BaseIndoor> IndoorList)
        {
            if (IndoorList!=null)
            {
                if (DealObsoleted(IndoorList[0]))
                {
                    return;
                }
                if (DealImportAHUDevice(IndoorList[0]))
                {
                    return;
                }
                WinCopyIndoorUnit copyWindow = new WinCopyIndoorUnit(IndoorList, null);
                copyWindow.Owner = Window.GetWindow(this);
                PageCommon.ShowDialog(copyWindow);
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// After the selection type changes, the first entry of the series list becomes the page
        /// series so an add right after the switch has a series to start from; with an empty list
        /// the previous value stays.
        /// </summary>
        private void SelectVU_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (listBoxIndoorSeries.Items.Count > 0)
            {
                BaseIDUSeries idu = (BaseIDUSeries)listBoxIndoorSeries.Items[0];
                CurrentPageIndoorSeries = idu;
            }
        }
    }
}
