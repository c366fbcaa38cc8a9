/*
 * Shows the outdoor-unit systems of the current project in a tree, the details of the selected
 * system, and its connected indoor units split over up to three grids (normal, fresh air, Ahk),
 * and opens dialogs to create, edit, copy or delete systems. Init builds a new VmOutdoor on the UI
 * dispatcher, rebinds the tree and the not-connected list, and rebuilds the grid columns from
 * visibility flags stored in PageConst.DsDataGridColumn. Init runs from the constructor, from
 * Page_Loaded and whenever VmManager raises an update named "VmOutdoor". Selecting a tree item
 * sets vmOutdoor.CurrentOutdoorShow, which drives panel visibility, row heights and grid heights.
 * Each layout pass then re-selects the tree item at the static index, so the selection survives a
 * rebuild. Editing hands the dialog a fresh OutdoorDesign from SetOutdoorInfo, whose base info and
 * design conditions are clones of the shown system.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VRFSelector.Common;
using VRFSelector.Model;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Model;
using VRFSelector.ViewModel.Model.OutdoorModel;
using VRFSelector.View.Dialog;
using VRFSelector.ViewModel.Manager;
using System.Data;
using VRFProject.Project;
using VRFModel;
using VRFModel.Enum;
using VRFCommon;
using VRFProject.OutdoorUnit;

using System.Windows.Markup;
using System.Globalization;

namespace VRFSelector.View
{
    public partial class PageOutdoor : Page
    {
        /// <summary>
        /// 定义一个View的TreeviewItem的引用，方便Duplicate
        /// </summary>
        private TreeViewItem currentTreeViewItem = null;

        #region variable

        /// <summary>
        /// Singleton manager; its UpdateVmHandlerEvent is the signal that makes this page rebuild
        /// its view model through Init.
        /// </summary>
        VmManager vmMagager;

        /// <summary>
        /// Replaced by a new instance on every Init, after the old instance's listeners are
        /// released, so handlers and bindings must always read this field rather than keep an
        /// earlier reference.
        /// </summary>
        VmOutdoor vmOutdoor;

        /// <summary>
        /// Unit labels from the user's preferences, refreshed in Init before the grids are built,
        /// because every measured column takes its unit text from here.
        /// </summary>
        PreferenceUnits preferenceUnits;

        /// <summary>
        /// Define project
        /// </summary>
        Project project;

        /// <summary>
        /// Records which grid's legend dialog was opened last; UpdateColVisible uses it to choose
        /// which row of the column table to write back.
        /// </summary>
        private IndoorSeriesTypeEnum dgEnum = IndoorSeriesTypeEnum.NormalIndoorUnit;

        /// <summary>
        /// Comma-split visibility flags from row 0 of the column table; InitNormalIndoorList reads
        /// entries 0 to 14 and InitAhkList reads entries 0 to 12, so the stored string needs at
        /// least 15 entries.
        /// </summary>
        private string[] normalColArray = null;
        /// <summary>
        /// Comma-split visibility flags from row 1 of the column table; InitFreshAirList reads
        /// entries 0 to 12, so the stored string needs at least 13 entries.
        /// </summary>
        private string[] freshColArray = null;
        private string[] ahuColArray = null;

        /// <summary>
        /// Captured once in the constructor; Init and the tree-selection helpers run their work
        /// through Invoke on it, so that work runs synchronously on the UI thread whatever thread
        /// calls them, including the thread that raises VmManager's event.
        /// </summary>
        private System.Windows.Threading.Dispatcher CurrDispatcher;
        #endregion

        #region Constructor
        /// <summary>
        /// Sets up culture, loads the XAML, builds the first view model, subscribes to manager
        /// updates and sets the flow markers kept in PageConst.
        /// </summary>
        public PageOutdoor()
        {
            // Set before InitializeComponent so the bindings the XAML creates format numbers with
            // the user's current culture instead of the WPF default language.
            this.Language = XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag);
            InitializeComponent();
            // Must be assigned before Init, which calls CurrDispatcher.Invoke and would otherwise
            // dereference null.
            CurrDispatcher = Application.Current.Dispatcher;
           // Paired with ThreadManager.IsClose, which Page_Loaded calls after its own Init.
           ThreadManager.OpenThread();
           LanguageHelper.GetElement(this);

           // Init runs here and again in Page_Loaded, so on first display the view model is built
           // twice; the second run releases the first one's listeners before replacing it.
           Init();

            vmMagager = VmManager.GetInstance();
            // Removing before adding leaves this handler attached at most once for this page
            // instance, however often this code runs for it.
            vmMagager.UpdateVmHandlerEvent -= new UpdateVmHandler(vmMagager_UpdateVmHandlerEvent);
            vmMagager.UpdateVmHandlerEvent += new UpdateVmHandler(vmMagager_UpdateVmHandlerEvent);
            // Backspace is swallowed by PageOutdoor_KeyDown.
            KeyDown+=new KeyEventHandler(PageOutdoor_KeyDown);
            // Read once per page instance; the selection handler looks up project systems in it by
            // their Guid.
            project = PageConst.ProjectHelper.GetCurrProject();
            // When the project already contains systems, the flow marker moves on to "BtnPiping";
            // otherwise it is left as it was. The colour marker below is set in both cases.
            if (project.m_ProjectSystem.Count > 0)
            {
                PageConst.CurrentFlow = "BtnPiping";
            }

            PageConst.CurrentFlowSetColor = "BtnOutdoorUnits";
        }

        #endregion

  

        #region Page_Loaded
        /// <summary>
        /// Rebuilds the view model each time the page is loaded, so returning to it shows the
        /// current project data.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
         
                Init();
                // Called after Init, closing the pairing begun with ThreadManager.OpenThread in
                // the constructor.
                ThreadManager.IsClose();
        }

        
        /// <summary>
        /// Stores the last refrigerant type in PageConst so it outlives this page's view model,
        /// which Init replaces on every load.
        /// </summary>
        private void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            
                PageConst.m_RefrigerantTypeLast = vmOutdoor.m_RefrigerantTypeLast;
        }
        #endregion

        #region PageKeyDown
        /// <summary>
        /// Marking Backspace handled stops the key from bubbling further up to the hosting window.
        /// </summary>
        void PageOutdoor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Back)
            {
                e.Handled = true;
            }
        }
        #endregion

        #region vmMagager_UpdateVmHandlerEvent
        /// <summary>
        /// Only the name "VmOutdoor" triggers a rebuild; updates for any other view model name are
        /// ignored.
        /// </summary>
        private void vmMagager_UpdateVmHandlerEvent(string VmName)
        {
            
                switch (VmName)
                {
                    case "VmOutdoor":
                        Init();
                        break;
                }
            
        }
        #endregion

        #region Init
        /// <summary>
        /// The whole rebuild runs through Invoke, so the caller waits until every binding and
        /// column has been rebuilt on the UI thread.
        /// </summary>
        private void Init()
        {
            CurrDispatcher.Invoke(new Action(()=>{

                #region 避免切换语言再重新加载数据GridView.Columns.Clear();丢失列；
                if (vmOutdoor != null)
                {
                    // The old instance is told to drop its event listeners before it is replaced,
                    // so it stops reacting to changes once this page no longer shows it.
                    vmOutdoor.ReleaseEventListence();
                }
                #endregion
                vmOutdoor = new VmOutdoor();

                // All four bindings are cleared first, so no control is still attached to the old
                // model's collections while the new ones are assigned.
                this.outdoorDetails.DataContext = null;
                this.SpOutdoorUnits.DataContext = null;
                this.TvOutdoor.ItemsSource = null;
                this.LbNotConnected.ItemsSource = null;


                // Re-read on each Init so unit labels in the column headers follow any change made
                // to the preferences.
                preferenceUnits = PageConst.PreferenceUnitsModel.PreferenceInfo.Units;
                this.SpOutdoorUnits.DataContext = vmOutdoor;
               // The tree and the not-connected list bind directly to the new view model's
               // collections.
               TvOutdoor.ItemsSource = vmOutdoor.OutdoorDesignCollection;

                LbNotConnected.ItemsSource = vmOutdoor.NotConnectionIndoorCollection;
                // The collection belongs to a new instance, so the removal is normally a no-op;
                // together with the addition it keeps UpdateData attached exactly once.
                vmOutdoor.OutdoorDesignCollection.CollectionChanged -= UpdateData;
                vmOutdoor.OutdoorDesignCollection.CollectionChanged += UpdateData;
                

                // Column visibility must be read before the grids are built, because each column
                // definition indexes normalColArray or freshColArray.
                InitColVisible();
                // Each grid builder removes its existing columns first, so calling Init again does
                // not duplicate columns.
                InitNormalIndoorList();
                InitFreshAirList();
                InitAhkList();
            } ));
            
        }
        #endregion

        #region gridIndoorAll_SizeChanged
        /// <summary>
        /// grid宽度变化判断是否显示列表
        /// </summary>       
        private void gridIndoorAll_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Grid heights are derived from gridIndoorAll.ActualHeight, so they are recomputed
            // each time that grid is resized.
            UpdateDataGrid();
        }
        #endregion

        #region FreshAirList_MouseDown
        /// <summary>
        /// Shared handler for the indoor grids: shows the Message of the selected row, and shows
        /// nothing when no row is selected or the selected item is not a BaseIndoor.
        /// </summary>
        private void FreshAirList_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            DataGrid dg = sender as DataGrid;
            BaseIndoor model = dg.SelectedItem as BaseIndoor;
          
            if (model != null)
            {
                PageCommon.ShowMsg(model.Message);
              
            }
        }
        #endregion



        #region New_Click
        /// <summary>
        /// Prepares a new, empty OutdoorDesign with default choices and opens the edit dialog in
        /// create mode.
        /// </summary>
        private void New_Click(object sender, RoutedEventArgs e)
        {
            //清空当前室外机之前的旧数据，然后初始化一个新的机型对象数据，因为是新建，初始化之后进行编辑，可能会数据串值，所以必须初始化一个新的机型对象
            vmOutdoor.CurrentOutdoorDesign = new OutdoorDesign();
            //对新建的室外机面版有关的属性进行设置，然后进行设置
            OutdoorBaseInfo outdoorBaseInfo = new OutdoorBaseInfo();
            // The default refrigerant is the last one used if the VRF list still offers it, else
            // the list's first entry, else R410A; for example, with a last type missing from a
            // two-entry list, the first entry is taken.
            outdoorBaseInfo.RefrigerantTypesCollection = vmOutdoor.GetAllRefrigerantTypes(SelectorType.VRF);
            outdoorBaseInfo.m_RefrigerantType = vmOutdoor.m_RefrigerantTypeLast;
            if (!outdoorBaseInfo.RefrigerantTypesCollection.Contains(outdoorBaseInfo.m_RefrigerantType))
            {
                if (outdoorBaseInfo.RefrigerantTypesCollection.Count() > 0)
                {
                    outdoorBaseInfo.m_RefrigerantType = outdoorBaseInfo.RefrigerantTypesCollection[0];
                }
                else
                {
                    outdoorBaseInfo.m_RefrigerantType = RefrigerantType.R410A;
                }
            }

            // Outdoor types depend on the refrigerant, and the first one returned becomes the
            // default.
            outdoorBaseInfo.OutdoorTypeCollection = vmOutdoor.GetOutdoorType(outdoorBaseInfo.m_RefrigerantType, false);//室外机类型,获取机组类型↑↓					      
            outdoorBaseInfo.OutdoorType = outdoorBaseInfo.OutdoorTypeCollection[0];
            // Power options depend on type, selector type and refrigerant; the first is taken, or
            // an empty string when none are returned.
            outdoorBaseInfo.PowerCollection = vmOutdoor.GetElectricSource(outdoorBaseInfo.OutdoorType.Name, SelectorType.VRF, outdoorBaseInfo.m_RefrigerantType);
            if (outdoorBaseInfo.PowerCollection.Count() > 0)
            {
                outdoorBaseInfo.Power = outdoorBaseInfo.PowerCollection[0];//输入电源
            }
            else
            {
                outdoorBaseInfo.Power = string.Empty;
            }
            // The selector type passed here is read from the OutdoorSeries the new OutdoorBaseInfo
            // holds before any series has been chosen.
            outdoorBaseInfo.OutdoorSeriesCollection = vmOutdoor.GetOutdoorSeries(outdoorBaseInfo.OutdoorType.Name, outdoorBaseInfo.Power, outdoorBaseInfo.OutdoorSeries.m_ODUType.m_SelectorType, outdoorBaseInfo.m_RefrigerantType);//获取室外机系列
            // The series with the lowest DisplayOrder becomes the default; OrderBy is stable, so
            // ties keep the order in which the series were returned.
            outdoorBaseInfo.OutdoorSeries = outdoorBaseInfo.OutdoorSeriesCollection.OrderBy(p => p.DisplayOrder).ToList()[0];
            outdoorBaseInfo.MaxConnectionIndexCollection = vmOutdoor.GetMaxConnectionIndex(outdoorBaseInfo.OutdoorSeries, false);//最大室内机连接数                          
            // The last entry of the connection-index list is the default; with three entries,
            // index 2 is chosen.
            outdoorBaseInfo.MaxConnectionIndex = outdoorBaseInfo.MaxConnectionIndexCollection[outdoorBaseInfo.MaxConnectionIndexCollection.Count - 1];
            vmOutdoor.CurrentOutdoorDesign.OutdoorBaseInfoModel = outdoorBaseInfo;//绑定worker的OutdoorBaseInfoModel
            //添加还未连接室内机
            foreach (BaseIndoor iduModel in vmOutdoor.NotConnectionIndoorCollection)
            {
                vmOutdoor.CurrentOutdoorDesign.NotConnectionIndoorCollection.Add(iduModel);
            }
            vmOutdoor.CurrentOutdoorDesign.InitNotConnectionIndoorCollectionShow(null);
            //给新建的室外机对象赋值，因为不是默认的选中的系统重新加载的水箱，所以这里的加载用了一个同类型的方法
            vmOutdoor.GetWaterTanks();
            vmOutdoor.GetGenerators();
            vmOutdoor.HRGetGenerators();
            vmOutdoor.GetHeatingRooms();
            vmOutdoor.GetHeatingRooms();

            // The false flag opens the dialog in create mode; the edit handlers pass true. Setting
            // Owner keeps the dialog on top of this page's window.
            WinOutdoorEdit winConfigure = new WinOutdoorEdit(vmOutdoor, false);
            winConfigure.Owner = Window.GetWindow(this);
            PageCommon.ShowDialog(winConfigure);

        }
        #endregion

        #region Edit_Click
        /// <summary>
        /// 编辑机型
        /// </summary>       
        private void Edit_Click(object sender, RoutedEventArgs e)
        {


            //将选择设置到CurrentOutdoor中
            vmOutdoor.CurrentOutdoorDesign = this.SetOutdoorInfo();
            // The floor, water and HR lists are filled after CurrentOutdoorDesign has been
            // replaced with the copy built by SetOutdoorInfo.
            vmOutdoor.SetFloorCollection();
            vmOutdoor.SetWaterCollection();
            vmOutdoor.SetHRFloorCollection();
            vmOutdoor.SetHRGeneratorCollection();
            vmOutdoor.SetHRWaterCollection();
            // Records which existing system is being edited; the copy carries the same Id.
            vmOutdoor.CurrentSelectOutdoorId = vmOutdoor.CurrentOutdoorShow.Id;


            vmOutdoor.CurrentOutdoorDesign.InitNotConnectionIndoorCollectionShow(null);
            // Remembered so that the next New starts with the refrigerant of the system edited
            // last.
            vmOutdoor.m_RefrigerantTypeLast = vmOutdoor.CurrentOutdoorDesign.OutdoorBaseInfoModel.m_RefrigerantType;
            WinOutdoorEdit winConfigure = new WinOutdoorEdit(vmOutdoor, true);
            winConfigure.Owner = Window.GetWindow(this);
            PageCommon.ShowDialog(winConfigure);


        }
        #endregion

        #region Delete_Click
        //删除指定ODU 功能
        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            // Deletes the system currently shown, identified by its Id.
            vmOutdoor.DeleteOutdoor(vmOutdoor.CurrentOutdoorShow.Id);
        }
        #endregion

        #region Image Button
        #region ImgAdd_MouseDown
        private void ImgAdd_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Because e is statically a MouseButtonEventArgs, overload resolution picks the
            // New_Click(object, MouseButtonEventArgs) further down, the version that reports an
            // empty outdoor type list instead of opening the dialog.
            New_Click(sender,e);
        }
        #endregion
        #region UpdataTreeView
        /// <summary>
        /// Reacts to changes of the system collection: Add and Replace clear currentTreeViewItem,
        /// which disables the mouse Edit, Delete and Copy handlers until a layout pass re-selects
        /// an item; Remove hides the details panel once the last system is gone; other actions
        /// change nothing.
        /// </summary>
        private void UpdataTreeView(NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                currentTreeViewItem = null;
            }
            else if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
            {
                if (vmOutdoor.OutdoorDesignCollection.Count > 0)
                {
                    outdoorDetails.Visibility = Visibility.Visible;
                }
                else
                {
                    outdoorDetails.Visibility = Visibility.Collapsed;
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Replace)
            {
                currentTreeViewItem = null;
            }
        }
        #endregion
        #region TreeItem_MouseDown
        private void TreeItem_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Each tree row is a DockPanel whose DataContext is its OutdoorDesign; this path only
            // rebinds the details and skips the row-height work done by the selection handler.
            DockPanel item = sender as DockPanel;
            vmOutdoor.CurrentOutdoorShow = item.DataContext as OutdoorDesign;
            
            outdoorDetails.DataContext = vmOutdoor.CurrentOutdoorShow;
            outdoorDetails.Visibility = Visibility.Visible;
        }
        #endregion
        #region TvOutdoor_SelectionChanged
        /// <summary>
        /// Sets the shown system and rebuilds everything that depends on it: grid sizes, the water
        /// panels and their row heights, the XRZ message, the condition panel and the DataContexts.
        /// The static index then records which tree row is selected.
        /// </summary>
        private void TvOutdoor_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // NewValue is null when the selection is cleared, for example while the tree's items
            // are replaced; nothing is shown then.
            if (e.NewValue == null)
                return;
            vmOutdoor.CurrentOutdoorShow = e.NewValue as OutdoorDesign;
            outdoorDetails.Visibility = Visibility.Visible;

            // Before the first layout ActualHeight is 0, and UpdateDataGrid would compute negative
            // heights such as 0 - 50 = -50, which WPF rejects; the SizeChanged handler sizes the
            // grids once layout has run.
            if (gridIndoorAll.ActualHeight != 0)
            {
                UpdateDataGrid();
            }
            // A "HeatWater" system uses WaterPanel, and its row heights depend on how many water
            // tanks it has.
            if (vmOutdoor.CurrentOutdoorShow.OutdoorBaseInfoModel.OutdoorType.Name == "HeatWater")
            {
                WaterPanel.Visibility = Visibility.Visible;
                HRWaterPanel.Visibility = Visibility.Collapsed;
                HotWater hotWater = vmOutdoor.CurrentOutdoorShow.WaterSystemDesignModel.HotWaterModel;
                // With one tank, rows 3 and 5 collapse to zero height and the generator label
                // depends on whether that tank has an inside coil; with more tanks, both rows get
                // 25 and the first label is always used.
                if (vmOutdoor.GetWaterTankCountByOutdoorShow() == 1)
                {
                    this.row3.Height = new GridLength(0);
                    this.row5.Height = new GridLength(0);
                    hotWater.GeneratorName = hotWater.WaterTank1Model.m_IsInSideCoil ? LanguageHelper.GetControlLanguage("W14033") : LanguageHelper.GetControlLanguage("W14034");
                }
                else
                {
                    this.row3.Height = new GridLength(25);
                    this.row5.Height = new GridLength(25);
                    hotWater.GeneratorName = LanguageHelper.GetControlLanguage("W14033");
                }
                // Generator model names come from the project system with the same Guid: the first
                // two generators fill the two slots, and "/" fills the second slot when there is
                // only one. When no system or generator is found, both values stay as they were.
                ProjectSystem workerSystem = project.m_ProjectSystem.FirstOrDefault(item => item.m_GuidSelf == vmOutdoor.CurrentOutdoorShow.Id);
                if (workerSystem != null && workerSystem.m_HotWaterSystem.m_obGenerator != null && workerSystem.m_HotWaterSystem.m_obGenerator.Count > 0)
                {
                    hotWater.GeneratorModel1 = workerSystem.m_HotWaterSystem.m_obGenerator[0].m_UnitModelCustomer;
                    if (workerSystem.m_HotWaterSystem.m_obGenerator.Count > 1)
                    {
                        hotWater.GeneratorModel2 = workerSystem.m_HotWaterSystem.m_obGenerator[1].m_UnitModelCustomer;
                    }
                    else
                    {
                        hotWater.GeneratorModel2 = "/";
                    }
                }
            }
            else if (vmOutdoor.CurrentOutdoorShow.OutdoorBaseInfoModel.OutdoorSeries != null && vmOutdoor.CurrentOutdoorShow.OutdoorBaseInfoModel.OutdoorSeries.m_ODUType.m_IsHotWater)
            {
                WaterPanel.Visibility = Visibility.Collapsed;
                HRWaterPanel.Visibility = Visibility.Visible;
                HRHotWater hrWater = vmOutdoor.CurrentOutdoorShow.HRWaterSystemDesignModel.HRHotWaterModel;
                // Each tank row is hidden when the tank's volume CalcValue is 0 or less. Tanks 0
                // to 5 map to HRrow13, HRrow3, HRrow4, HRrow5, HRrow6 and HRrow7 in that order.
                if (vmOutdoor.CurrentOutdoorShow.HRWaterSystemDesignModel.HRHotWaterModel.SelectedWaterTankCollection[0].m_WaterTankVol.CalcValue <= 0)
                {
                    this.HRrow13.Height = new GridLength(0);
                }
                else
                {
                    this.HRrow13.Height = new GridLength(25);
                }
                if (vmOutdoor.CurrentOutdoorShow.HRWaterSystemDesignModel.HRHotWaterModel.SelectedWaterTankCollection[1].m_WaterTankVol.CalcValue <= 0)
                {
                    this.HRrow3.Height = new GridLength(0);
                }
                else
                {
                    this.HRrow3.Height = new GridLength(25);
                }
                if (vmOutdoor.CurrentOutdoorShow.HRWaterSystemDesignModel.HRHotWaterModel.SelectedWaterTankCollection[2].m_WaterTankVol.CalcValue <= 0)
                {
                    this.HRrow4.Height = new GridLength(0);
                }
                else
                {
                    this.HRrow4.Height = new GridLength(25);
                }
                if (vmOutdoor.CurrentOutdoorShow.HRWaterSystemDesignModel.HRHotWaterModel.SelectedWaterTankCollection[3].m_WaterTankVol.CalcValue <= 0)
                {
                    this.HRrow5.Height = new GridLength(0);
                }
                else
                {
                    this.HRrow5.Height = new GridLength(25);
                }
                if (vmOutdoor.CurrentOutdoorShow.HRWaterSystemDesignModel.HRHotWaterModel.SelectedWaterTankCollection[4].m_WaterTankVol.CalcValue <= 0)
                {
                    this.HRrow6.Height = new GridLength(0);
                }
                else
                {
                    this.HRrow6.Height = new GridLength(25);
                }
                if (vmOutdoor.CurrentOutdoorShow.HRWaterSystemDesignModel.HRHotWaterModel.SelectedWaterTankCollection[5].m_WaterTankVol.CalcValue <= 0)
                {
                    this.HRrow7.Height = new GridLength(0);
                }
                else
                {
                    this.HRrow7.Height = new GridLength(25);
                }
                // With n selected generators, HRrow14 shows for n of 1 or more and rows 8 to 12
                // show for the 2nd to 6th; for n = 3, rows 14, 8 and 9 get 25 and rows 10 to 12
                // get 0. A count above 6 matches no case and leaves the heights unchanged.
                switch (vmOutdoor.CurrentOutdoorShow.HRWaterSystemDesignModel.HRHotWaterModel.SelectedGeneratorCollection.Count())
                {
                    case 0:
                        {
                            this.HRrow14.Height = new GridLength(0);
                            this.HRrow8.Height = new GridLength(0);
                            this.HRrow9.Height = new GridLength(0);
                            this.HRrow10.Height = new GridLength(0);
                            this.HRrow11.Height = new GridLength(0);
                            this.HRrow12.Height = new GridLength(0);
                            break;
                        }
                    case 1:
                        {
                            this.HRrow14.Height = new GridLength(25);
                            this.HRrow8.Height = new GridLength(0);
                            this.HRrow9.Height = new GridLength(0);
                            this.HRrow10.Height = new GridLength(0);
                            this.HRrow11.Height = new GridLength(0);
                            this.HRrow12.Height = new GridLength(0);
                            break;
                        }
                    case 2:
                        {
                            this.HRrow14.Height = new GridLength(25);
                            this.HRrow8.Height = new GridLength(25);
                            this.HRrow9.Height = new GridLength(0);
                            this.HRrow10.Height = new GridLength(0);
                            this.HRrow11.Height = new GridLength(0);
                            this.HRrow12.Height = new GridLength(0);
                            break;
                        }
                    case 3:
                        {
                            this.HRrow14.Height = new GridLength(25);
                            this.HRrow8.Height = new GridLength(25);
                            this.HRrow9.Height = new GridLength(25);
                            this.HRrow10.Height = new GridLength(0);
                            this.HRrow11.Height = new GridLength(0);
                            this.HRrow12.Height = new GridLength(0);
                            break;
                        }
                    case 4:
                        {
                            this.HRrow14.Height = new GridLength(25);
                            this.HRrow8.Height = new GridLength(25);
                            this.HRrow9.Height = new GridLength(25);
                            this.HRrow10.Height = new GridLength(25);
                            this.HRrow11.Height = new GridLength(0);
                            this.HRrow12.Height = new GridLength(0);
                            break;
                        }
                    case 5:
                        {
                            this.HRrow14.Height = new GridLength(25);
                            this.HRrow8.Height = new GridLength(25);
                            this.HRrow9.Height = new GridLength(25);
                            this.HRrow10.Height = new GridLength(25);
                            this.HRrow11.Height = new GridLength(25);
                            this.HRrow12.Height = new GridLength(0);
                            break;
                        }
                    case 6:
                        {
                            this.HRrow14.Height = new GridLength(25);
                            this.HRrow8.Height = new GridLength(25);
                            this.HRrow9.Height = new GridLength(25);
                            this.HRrow10.Height = new GridLength(25);
                            this.HRrow11.Height = new GridLength(25);
                            this.HRrow12.Height = new GridLength(25);
                            break;
                        }
                }
            }
            else
            {
                // Systems that are neither "HeatWater" nor a hot-water series show neither water
                // panel.
                WaterPanel.Visibility = Visibility.Collapsed;
                HRWaterPanel.Visibility = Visibility.Collapsed;
            }
            // For systems flagged Is_Access_XRZ, the message stored on the matching project system
            // is shown each time the system is selected.
            if (vmOutdoor.CurrentOutdoorShow.Is_Access_XRZ)
            {
                // The local named project hides the field from here to the end of the block, which
                // is why the lookup spells out this.project.
                ProjectSystem project = this.project.m_ProjectSystem.FirstOrDefault(item => item.m_GuidSelf == vmOutdoor.CurrentOutdoorShow.Id);
                if (project != null)
                {
                    PageCommon.ShowMsg(project.m_Mes);
                }
            }
            // DataContexts are assigned after the row heights and panels are set, so the panels
            // bind to the newly shown system.
            InitVALVAFENWaterCondition();
            outdoorDetails.DataContext = vmOutdoor.CurrentOutdoorShow;
            WaterPanel.DataContext = vmOutdoor.CurrentOutdoorShow.WaterSystemDesignModel;
            HRWaterPanel.DataContext = vmOutdoor.CurrentOutdoorShow.HRWaterSystemDesignModel;

            // Stores the selected row in the static index, which each layout pass uses to
            // re-select the same row. The image selector is reset to its first entry.
            GetSelectSysStatic();
            OutImg.SelectedIndex = 0;
        }
        #endregion
        #endregion
        #region DataGrid

        #region InitNormalIndoorList
        //要放到按钮切换事件和列表加载方法中
        private void InitNormalIndoorList()
        {
            // Removing the old columns first lets this run on every Init without duplicating
            // columns; the first column is an error icon bound to IsError.
            DataGridHelper.RemoveColumns(NormalIndoorList);

            NormalIndoorList.Columns.Add(DataGridHelper.CreateImg("ico\\error.png", "IsError"));

            // Each model gives column type, header key, bound property, visibility flag, an
            // optional unit label and a second key. The collection is kept on the view model so
            // the legend dialog can toggle IsShow and ColumnToString can save it.
            vmOutdoor.DgNormalIndoorUnit =
                new ObservableCollection<DataGridColumnModel>()
                {
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13001","Name",normalColArray[0],"W13002"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13003","Comments",normalColArray[1],"W13004"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13005","Model",normalColArray[2],"W13006"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13007","ColdDryTemp_Dampness",normalColArray[3],preferenceUnits.TemperatureUnitStr + "/%","W13008"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13009","HotDryTemp",normalColArray[4],preferenceUnits.TemperatureUnitStr,"W13010"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13011","MakeColdDesignLoad",normalColArray[5],preferenceUnits.PowerUnitStr,"W13012"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13015","HotDesignLoad",normalColArray[6],preferenceUnits.PowerUnitStr,"W13016"),
                 new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13019","MakeHotDesignLoad",normalColArray[7],preferenceUnits.PowerUnitStr,"W13020"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13025","SpecifiedColdCapacity",normalColArray[8],preferenceUnits.PowerUnitStr,"W13026"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13023","SpecifiedHotCapacity",normalColArray[9],preferenceUnits.PowerUnitStr,"W13024"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13029","Noise",normalColArray[10],preferenceUnits.NosieUnit,"W13030"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13027","WindRange",normalColArray[11],preferenceUnits.WindVolUnitStr,"W13028"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13031","DesignStaticPressure",normalColArray[12],preferenceUnits.PressureUnitStr,"W13032"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13033","PressureRange",normalColArray[13],preferenceUnits.PressureUnitStr,"W13034"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13041","Weight",normalColArray[14],preferenceUnits.WeightUnitStr,"W13042"),
                };
            // The columns are created from the same collection the legend edits, so their order
            // matches the order of the flags in normalColArray.
            DataGridHelper.CreateColumns(vmOutdoor.DgNormalIndoorUnit, NormalIndoorList);
           

        }
        #endregion

        #region InitFreshAirList
        //要放到按钮切换事件和列表加载方法中
        private void InitFreshAirList()
        {
            // Same pattern as the normal grid, with fresh-air properties and 13 models using
            // freshColArray entries 0 to 12.
            DataGridHelper.RemoveColumns(FreshAirList);

            FreshAirList.Columns.Add(DataGridHelper.CreateImg("ico\\error.png", "IsError"));
            vmOutdoor.DgFreshAir =
                new ObservableCollection<DataGridColumnModel>()
            {

                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13001","Name",freshColArray[0],"W13002"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13003","Comments",freshColArray[1],"W13004"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13005","Model",freshColArray[2],"W13006"),
               new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13007","ColdDryTemp_Dampness",freshColArray[3],preferenceUnits.TemperatureUnitStr + "/%","W13008"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13009","HotDryTemp",freshColArray[4],preferenceUnits.TemperatureUnitStr,"W13010"),
                
                 new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13060","DesignFreshAir",freshColArray[5],preferenceUnits.WindVolUnitStr,"W13044"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13031","DesignStaticPressure",freshColArray[6],preferenceUnits.PressureUnitStr,"W13032"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13027", "WindRange", freshColArray[7], preferenceUnits.WindVolUnitStr, "W13028"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13033", "PressureRange", freshColArray[8], preferenceUnits.PressureUnitStr, "W13034"),

                 new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13025","SpecifiedColdCapacity",freshColArray[9],preferenceUnits.PowerUnitStr,"W13026"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13023","SpecifiedHotCapacity",freshColArray[10],preferenceUnits.PowerUnitStr,"W13024"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13029","Noise",freshColArray[11],preferenceUnits.NosieUnit,"W13030"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13041","Weight",freshColArray[12],preferenceUnits.WeightUnitStr,"W13042"),
            
            };

             // The columns are built from DgFreshAir, the collection the fresh-air legend edits
             // and saves.
             DataGridHelper.CreateColumns(vmOutdoor.DgFreshAir, FreshAirList);
        }
        #endregion

        #region InitAhkList
        //要放到按钮切换事件和列表加载方法中
        private void InitAhkList()
        {
            // Same pattern for the Ahk grid: 13 models whose flags come from normalColArray
            // entries 0 to 12.
            DataGridHelper.RemoveColumns(AhkList);

            AhkList.Columns.Add(DataGridHelper.CreateImg("ico\\error.png", "IsError"));
            vmOutdoor.DgAhuKit =
            new ObservableCollection<DataGridColumnModel>()
            {

                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13001","Name",normalColArray[0],"W13002"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13003","Comments",normalColArray[1],"W13004"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13005","Model",normalColArray[2],"W13006"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13007","ColdDryTemp_Dampness",normalColArray[3],preferenceUnits.TemperatureUnitStr + "/%","W13008"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13009","HotDryTemp",normalColArray[4],preferenceUnits.TemperatureUnitStr,"W13010"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13011","MakeColdDesignLoad",normalColArray[5],preferenceUnits.PowerUnitStr,"W13012"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13015","HotDesignLoad",normalColArray[6],preferenceUnits.PowerUnitStr,"W13016"),
                 new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13019","MakeHotDesignLoad",normalColArray[7],preferenceUnits.PowerUnitStr,"W13020"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13045","Capa",normalColArray[8],preferenceUnits.PowerUnitStr,"W13046"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W50016", "CoolRange", normalColArray[9], preferenceUnits.PowerUnitStr, "W50017"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W50019", "HeatRange", normalColArray[10], preferenceUnits.PowerUnitStr, "W50020"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn,"W13049","AirWindRange",normalColArray[11],preferenceUnits.WindVolUnitStr,"W13050"),
                new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13041", "Weight", normalColArray[12], preferenceUnits.WeightUnitStr, "W13042"),
                
            };

            // The columns are built from DgAhuKit, the collection the Ahk legend edits and saves.
            DataGridHelper.CreateColumns(vmOutdoor.DgAhuKit, AhkList);
        }
        #endregion

        #region 列可见性
        /// <summary>
        /// Reads the "Visible" strings of rows 0, 1 and 2 in the first table of the column data
        /// set; "1,1,0" becomes {"1","1","0"}. The table must hold at least three rows.
        /// </summary>
        private void InitColVisible()
        {
            normalColArray = PageConst.DsDataGridColumn.Tables[0].Rows[0]["Visible"].ToString().Split(',');
            freshColArray = PageConst.DsDataGridColumn.Tables[0].Rows[1]["Visible"].ToString().Split(',');
            ahuColArray = PageConst.DsDataGridColumn.Tables[0].Rows[2]["Visible"].ToString().Split(',');
        }
        #endregion

        #region 更新列可见性
        /// <summary>
        /// Writes the flags of the grid whose legend was last opened back into its row, then saves
        /// the whole data set to DataGridConfig.xml, so the next Init reads the new visibility.
        /// </summary>
        private void UpdateColVisible()
        {
            if (dgEnum == IndoorSeriesTypeEnum.NormalIndoorUnit)
            {
                PageConst.DsDataGridColumn.Tables[0].Rows[0]["Visible"] = ColumnToString(vmOutdoor.DgNormalIndoorUnit);
            }
            else if (dgEnum == IndoorSeriesTypeEnum.FreshAir)
            {
                PageConst.DsDataGridColumn.Tables[0].Rows[1]["Visible"] = ColumnToString(vmOutdoor.DgFreshAir);
            }
            else
            {
                PageConst.DsDataGridColumn.Tables[0].Rows[2]["Visible"] = ColumnToString(vmOutdoor.DgAhuKit);
            }
            XmlHelper.WriteXML(PageConst.DsDataGridColumn, "DataGridConfig.xml");
        }
        #endregion

        private string ColumnToString(ObservableCollection<DataGridColumnModel> DgCollection)
        {
            // One flag per column model, in collection order, so the string lines up with the
            // array indexes used when the columns are built; IsShow values true, false, true give
            // "1,0,1".
            string[] colArray = DgCollection.Select(p => p.IsShow ? "1" : "0").ToArray();
            var str = string.Join(",", colArray);
            return str;
        }

        #endregion

        #region SetOutdoorInfo
        /// <summary>
        /// Builds the object the edit dialog works on. Base info and design conditions are clones
        /// of the shown system, while the indoor unit lists are new collections that hold the same
        /// BaseIndoor objects.
        /// </summary>
        private OutdoorDesign SetOutdoorInfo()
        {
            OutdoorDesign outdoor = new OutdoorDesign();
            outdoor.OutdoorBaseInfoModel = vmOutdoor.CurrentOutdoorShow.OutdoorBaseInfoModel.CloneObject();
            outdoor.OutdoorBaseInfoModel.MaxConnectionIndex = (Convert.ToDouble(outdoor.OutdoorBaseInfoModel.MaxConnectionIndex) * 100).ToString();
            // The choice lists are queried again and the selections matched by Name and
            // SeriesFlag, so each selected item is an instance taken from the fresh lists.
            outdoor.OutdoorBaseInfoModel.OutdoorTypeCollection = vmOutdoor.GetOutdoorType(outdoor.OutdoorBaseInfoModel.m_RefrigerantType, false);
            outdoor.OutdoorBaseInfoModel.OutdoorType = outdoor.OutdoorBaseInfoModel.OutdoorTypeCollection.FirstOrDefault(p => p.Name == outdoor.OutdoorBaseInfoModel.OutdoorType.Name);
            outdoor.OutdoorBaseInfoModel.PowerCollection = vmOutdoor.GetElectricSource(outdoor.OutdoorBaseInfoModel.OutdoorType.Name, SelectorType.VRF, outdoor.OutdoorBaseInfoModel.m_RefrigerantType);
            // This query reads the clone's old OutdoorSeries for its selector type, so it has to
            // run before the series is replaced two lines below.
            outdoor.OutdoorBaseInfoModel.OutdoorSeriesCollection = vmOutdoor.GetOutdoorSeries(outdoor.OutdoorBaseInfoModel.OutdoorType.Name, outdoor.OutdoorBaseInfoModel.Power, outdoor.OutdoorBaseInfoModel.OutdoorSeries.m_ODUType.m_SelectorType, outdoor.OutdoorBaseInfoModel.m_RefrigerantType);
            outdoor.OutdoorBaseInfoModel.RefrigerantTypesCollection = vmOutdoor.GetAllRefrigerantTypes(SelectorType.VRF);
            outdoor.OutdoorBaseInfoModel.OutdoorSeries = outdoor.OutdoorBaseInfoModel.OutdoorSeriesCollection.FirstOrDefault(p => p.SeriesFlag == outdoor.OutdoorBaseInfoModel.OutdoorSeries.SeriesFlag);
            // Passes true where a new system passes false, so the connection-index list is built
            // for editing an existing system.
            outdoor.OutdoorBaseInfoModel.MaxConnectionIndexCollection = vmOutdoor.GetMaxConnectionIndex(outdoor.OutdoorBaseInfoModel.OutdoorSeries, true);
            // Cloned so that changes made in the dialog land on the copies rather than on the
            // shown system's objects.
            outdoor.HeatingDesignCondition = vmOutdoor.CurrentOutdoorShow.HeatingDesignCondition.CloneObject();
            outdoor.CoolingDesignCondition = vmOutdoor.CurrentOutdoorShow.CoolingDesignCondition.CloneObject();
            outdoor.WaterDesignCondition = vmOutdoor.CurrentOutdoorShow.WaterDesignCondition.CloneObject();
            outdoor.AltitudeDesignCondition = vmOutdoor.CurrentOutdoorShow.AltitudeDesignCondition.CloneObject();
            outdoor.OutdoorSelectionModel = vmOutdoor.CurrentOutdoorShow.OutdoorSelectionModel.CloneObject();
            outdoor.WaterSystemDesignModel = vmOutdoor.CurrentOutdoorShow.WaterSystemDesignModel.CloneObject();
            outdoor.HRWaterSystemDesignModel = vmOutdoor.CurrentOutdoorShow.HRWaterSystemDesignModel.CloneObject();
            // At this point CurrentOutdoorDesign still holds the previous design, because the
            // caller assigns the result only after this method returns, so the bounds come from
            // that earlier object.
            outdoor.ManualSelectionBasicUnit.LowerBound = vmOutdoor.CurrentOutdoorDesign.ManualSelectionBasicUnit.LowerBound;
            outdoor.ManualSelectionBasicUnit.UpperBound = vmOutdoor.CurrentOutdoorDesign.ManualSelectionBasicUnit.UpperBound;

            // The collections are new, but the BaseIndoor items in them are the same objects as in
            // the shown system.
            foreach (BaseIndoor model in vmOutdoor.CurrentOutdoorShow.ConnectionIndoorCollection)
            {
                outdoor.ConnectionIndoorCollection.Add(model);
            }
            //添加还未连接室内机
            foreach (BaseIndoor model in vmOutdoor.NotConnectionIndoorCollection)
            {
                outdoor.NotConnectionIndoorCollection.Add(model);
            }
            // The Id is kept so the edited copy can be matched back to the existing system.
            outdoor.Id = vmOutdoor.CurrentOutdoorShow.Id;
            outdoor.Is_Access_XRZ = vmOutdoor.CurrentOutdoorShow.Is_Access_XRZ;
            foreach (BaseIndoor model in vmOutdoor.CurrentOutdoorShow.ConnectionXRZCollection)
            {
                outdoor.ConnectionXRZCollection.Add(model);
            }
            return outdoor;
        }
        #endregion

        #region ConvertPresureRange
        /// <summary>
        /// Returns "0" unchanged; otherwise it drops the first two characters, parses the rest as
        /// an integer and scales it by 0.004, so "0~250" gives "0~1". Text that is not an integer
        /// after two characters throws FormatException.
        /// </summary>
        private string ConvertPresureRange(string Presurevalue)
        {
            if (Presurevalue == "0")
            {
                return Presurevalue;
            }
            else
            {
                return "0~" + (Int32.Parse(Presurevalue.Substring(2)) * 0.004).ToString();
            }
        }
        #endregion

        #region 选择系统
        //选择外机系统绑定TreeView时调用的函数
        private void GetSelectSysStatic()
        {
            // Finds the first generated tree container that is selected and stores its position in
            // the static index; rows without a generated container are skipped, and when nothing
            // is selected the index keeps its old value.
            this.CurrDispatcher.Invoke(new Action(() =>
            {
                for (int i = 0; i < this.TvOutdoor.Items.Count; i++)
                {
                    object Dependency = this.TvOutdoor.ItemContainerGenerator.ContainerFromIndex(i);
                    TreeViewItem item = Dependency as TreeViewItem;
                    if (item != null)
                    {
                        if (item.IsSelected == true)
                        {
                            index = i;
                            break;
                        }
                    }
                }
            }));
        }
        private int GetSelectSys()
        {
            // Unlike the version above, this returns the selected position and falls back to 0
            // when no row is selected.
            int CurrSelectSysIndex = 0;
            this.CurrDispatcher.Invoke(new Action(() =>
                {

                    for (int i = 0; i < this.TvOutdoor.Items.Count; i++)
                    {
                        object Dependency = this.TvOutdoor.ItemContainerGenerator.ContainerFromIndex(i);
                        TreeViewItem item = Dependency as TreeViewItem;
                        if (item != null)
                        {
                            if (item.IsSelected == true)
                            {
                                CurrSelectSysIndex = i;
                                break;
                            }
                        }
                    }
                }
            ));
            return CurrSelectSysIndex;
        }
        //选择上次选择的外机系统
        private void SelectTargetSysStatic()
        {
            // Re-selects the row at the static index, or row 0 when the index is -1, and records
            // it in currentTreeViewItem, which the mouse Edit, Delete and Copy handlers require.
            // When the row is not yet generated, nothing happens.
            this.CurrDispatcher.Invoke(new Action(() =>
            {
                object catcherItem;
                if (index == -1)
                {
                    catcherItem = this.TvOutdoor.ItemContainerGenerator.ContainerFromIndex(0);
                }
                else
                {
                    catcherItem = this.TvOutdoor.ItemContainerGenerator.ContainerFromIndex(index);
                }
                TreeViewItem catcherItem2 = catcherItem as TreeViewItem;
                if (catcherItem2 != null)
                {
                    currentTreeViewItem = catcherItem2;
                    catcherItem2.IsSelected = true;
                    // The row is scrolled into view only on the first pass after the tree loads,
                    // because the flag is cleared straight after.
                    if (IsIntoView)
                    {
                        catcherItem2.BringIntoView();
                        IsIntoView = false;
                    }
                }


            }
            ));

        }

        //选择上次选择的外机系统
        private void SelectTargetSys(int index)
        {
            // Same as SelectTargetSysStatic but takes the position as an argument and never
            // scrolls.
            this.CurrDispatcher.Invoke(new Action(() =>
            {
                object catcherItem;
                if (index == -1)
                {
                    catcherItem = this.TvOutdoor.ItemContainerGenerator.ContainerFromIndex(0);
                }
                else
                {
                    catcherItem = this.TvOutdoor.ItemContainerGenerator.ContainerFromIndex(index);
                }
                TreeViewItem catcherItem2 = catcherItem as TreeViewItem;
                if (catcherItem2 != null)
                {
                    currentTreeViewItem = catcherItem2;
                    catcherItem2.IsSelected = true;
                }
            }
            ));

        }

        #endregion

        #region BtnLegend_Click
        /// <summary>
        /// The clicked image's name picks which column set the legend dialog edits; dgEnum is set
        /// before the dialog opens so the close handler saves the right row. Any other image
        /// returns without opening a dialog.
        /// </summary>
        private void BtnLegend_Click(object sender, RoutedEventArgs e)
        {
            WinLegend winParamSheng = new WinLegend();
            Image element = sender as Image;

            if (element.Name == "ImgAhu")
            {
                dgEnum = IndoorSeriesTypeEnum.AhuKit;
                winParamSheng.listLegend.ItemsSource = vmOutdoor.DgAhuKit;
            }
            else if (element.Name == "ImgFresh")
            {
                dgEnum = IndoorSeriesTypeEnum.FreshAir;
                winParamSheng.listLegend.ItemsSource = vmOutdoor.DgFreshAir;
            }
            else if (element.Name == "ImgNormal")
            {
                dgEnum = IndoorSeriesTypeEnum.NormalIndoorUnit;
                winParamSheng.listLegend.ItemsSource = vmOutdoor.DgNormalIndoorUnit;
            }
            else
            {
                return;
            }

            // Subscribed before ShowDialog, so the flags are saved whenever the dialog closes.
            winParamSheng.Closed += new EventHandler(WinLegend_Closed);
            PageCommon.ShowDialog(winParamSheng);
        }
        #endregion

        #region WinLegend_Closed
        private void WinLegend_Closed(object sender, EventArgs e)
        {
            // Saves column visibility for the grid recorded in dgEnum.
            UpdateColVisible();
        }
        #endregion

        #region UpdateData
        private void UpdateData(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Forwards collection changes of the system list to the tree and details handling.
            UpdataTreeView(e);
           
        }
        #endregion

        #region UpdateDataGrid
        /// <summary>
        /// Builds a three-character key from which indoor kinds (normal, fresh, Ahk) are connected
        /// and splits the available height between the visible grids.
        /// </summary>
        private void UpdateDataGrid()
        {
            OutdoorDesign model = vmOutdoor.CurrentOutdoorShow;

            // Nothing is sized when no system is shown or the details panel is collapsed.
            if (model == null || outdoorDetails.Visibility == Visibility.Collapsed)
                return;

            ObservableCollection<BaseIndoor> connectedList = model.ConnectionIndoorCollection;

            // Every connected unit must have an IndoorModel with an IduSeries, because each of
            // these checks reads that series' type.
            string normal = (connectedList.Any(p => p.IndoorModel.IduSeries.IndoorSeriesType == IndoorSeriesTypeEnum.NormalIndoorUnit)) ? "1" : "0";
            string fresh = (connectedList.Any(p => p.IndoorModel.IduSeries.IndoorSeriesType == IndoorSeriesTypeEnum.FreshAir)) ? "1" : "0";
            string ahu = (connectedList.Any(p => p.IndoorModel.IduSeries.IndoorSeriesType == IndoorSeriesTypeEnum.AhuKit)) ? "1" : "0";

            // For example, normal and Ahk units without fresh air give "101".
            string show = normal + fresh + ahu;
            double height = gridIndoorAll.ActualHeight;

            switch (show)
            {

                // With no connected units, the empty normal grid is still shown at full height
                // minus 50.
                case "000":
                    NormalPanel.Visibility = Visibility.Visible;
                    FreshPanel.Visibility = Visibility.Collapsed;
                    AhkPanel.Visibility = Visibility.Collapsed;
                    NormalIndoorList.Height = height - 50;

                    break;
                case "100":
                    NormalPanel.Visibility = Visibility.Visible;
                    FreshPanel.Visibility = Visibility.Collapsed;
                    AhkPanel.Visibility = Visibility.Collapsed;
                    NormalIndoorList.Height = height - 50;
                    break;
                case "001":
              
                    NormalPanel.Visibility = Visibility.Collapsed;
                    FreshPanel.Visibility = Visibility.Collapsed;
                    AhkPanel.Visibility = Visibility.Visible;
                    AhkList.Height = height - 50;


                    break;
                case "010":
             
                    NormalPanel.Visibility = Visibility.Collapsed;
                    FreshPanel.Visibility = Visibility.Visible;
                    AhkPanel.Visibility =  Visibility.Collapsed;
                    FreshAirList.Height = height - 50;


                    break;
                case "011":
        
                    NormalPanel.Visibility = Visibility.Collapsed;
                    FreshPanel.Visibility = Visibility.Visible;
                    AhkPanel.Visibility = Visibility.Visible;
                    // Two grids share the space after subtracting their chrome: with a height of
                    // 486, each grid gets (486 - 86) / 2 = 200.
                    FreshAirList.Height = ((height - 80) - 6) / 2;
                    AhkList.Height = ((height - 80) - 6) / 2;

                    break;
                case "101":
                    NormalPanel.Visibility = Visibility.Visible;
                    FreshPanel.Visibility = Visibility.Collapsed;
                    AhkPanel.Visibility = Visibility.Visible;
                    // Normal plus Ahk: a height of 476 gives each grid (476 - 76) / 2 = 200.
                    NormalIndoorList.Height = ((height - 75-1) / 2);
                    AhkList.Height = ((height - 75-1) / 2 );

                    break;
                case "110":
                    NormalPanel.Visibility = Visibility.Visible;
                    AhkPanel.Visibility = Visibility.Collapsed;
                    FreshPanel.Visibility = Visibility.Visible;
                    NormalIndoorList.Height = ((height - 75-1) / 2);
                    FreshAirList.Height = ((height - 75-1) / 2);

                    break;
                case "111":
                    NormalPanel.Visibility = Visibility.Visible;
                    FreshPanel.Visibility = Visibility.Visible;
                    AhkPanel.Visibility = Visibility.Visible;

                    // All three grids split the height: 413 gives (413 - 113) / 3 = 100 each.
                    NormalIndoorList.Height = ((height - 105-8) / 3);
                    FreshAirList.Height = ((height - 105-8) / 3);
                    AhkList.Height = ((height - 105-8) / 3);
                    break;
            }
        }
        #endregion
        /// <summary>
        /// Static, so it is shared by every instance of this page and keeps the last selected tree
        /// position between rebuilds.
        /// </summary>
        private static int index = 0;


        /// <summary>
        /// Mouse version of Edit: only runs when a tree row has been re-selected, and refreshes the
        /// XZR list before building the copy and opening the dialog in edit mode.
        /// </summary>
        private void Edit_Click(object sender, MouseButtonEventArgs e)
        {
            try
            {
                //将选择设置到CurrentOutdoor中

                if (currentTreeViewItem != null)
                {
                    vmOutdoor.UpdateListXZR();
                    vmOutdoor.CurrentOutdoorDesign = this.SetOutdoorInfo();
                    vmOutdoor.SetHRGeneratorCollection();
                    vmOutdoor.SetHRWaterCollection();
                    vmOutdoor.SetHRFloorCollection();
                    vmOutdoor.SetFloorCollection();
                    vmOutdoor.SetWaterCollection();
                    vmOutdoor.CurrentSelectOutdoorId = vmOutdoor.CurrentOutdoorShow.Id;
                    vmOutdoor.CurrentOutdoorDesign.InitNotConnectionIndoorCollectionShow(null);
                    vmOutdoor.m_RefrigerantTypeLast = vmOutdoor.CurrentOutdoorDesign.OutdoorBaseInfoModel.m_RefrigerantType;
                    WinOutdoorEdit winConfigure = new WinOutdoorEdit(vmOutdoor, true);
                    winConfigure.Owner = Window.GetWindow(this);
                    PageCommon.ShowDialog(winConfigure);
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Deletes the shown system. When no system remains, the flow marker goes back to outdoor
        /// units if unconnected indoor units remain, and to indoor units otherwise.
        /// </summary>
        private void Delete_Click(object sender, MouseButtonEventArgs e)
        {
            if (currentTreeViewItem != null)
            {
                vmOutdoor.DeleteOutdoor(vmOutdoor.CurrentOutdoorShow.Id);//选择OutdoorDesign通过ID删除系统
                if (vmOutdoor.OutdoorDesignCollection.Count <= 0)
                {
                    if (vmOutdoor.NotConnectionIndoorCollection.Count > 0)
                    {
                        PageConst.CurrentFlow = "BtnOutdoorUnits";
                    }
                    else
                    {
                        PageConst.CurrentFlow = "BtnIndoorUnits";
                    }
                }
            }
        }

        /// <summary>
        /// Opens the copy dialog on the view model, but only while a tree row is recorded as
        /// selected.
        /// </summary>
        private void Copy_Click(object sender, MouseButtonEventArgs e)
        {

            if (currentTreeViewItem != null)
            {
                WinCopySystem winCopySys = new WinCopySystem(vmOutdoor);
                winCopySys.Owner = Window.GetWindow(this);
                PageCommon.ShowDialog(winCopySys);
            }

        }

        /// <summary>
        /// Mouse version of New: same defaults as the routed version, but when the refrigerant
        /// offers no outdoor types it only shows a message and opens no dialog.
        /// </summary>
        private void New_Click(object sender, MouseButtonEventArgs e)
        {
            //清空当前室外机之前的旧数据，然后初始化一个新的机型对象数据，因为是新建，初始化之后进行编辑，可能会数据串值，所以必须初始化一个新的机型对象

            vmOutdoor.CurrentOutdoorDesign = new OutdoorDesign();
            //对新建的室外机面版有关的属性进行设置，然后进行设置
            OutdoorBaseInfo outdoorBaseInfo = new OutdoorBaseInfo();
            outdoorBaseInfo.RefrigerantTypesCollection = vmOutdoor.GetAllRefrigerantTypes(SelectorType.VRF);
            outdoorBaseInfo.m_RefrigerantType = vmOutdoor.m_RefrigerantTypeLast;
            if (!outdoorBaseInfo.RefrigerantTypesCollection.Contains(outdoorBaseInfo.m_RefrigerantType))
            {
                if (outdoorBaseInfo.RefrigerantTypesCollection.Count() > 0)
                {
                    outdoorBaseInfo.m_RefrigerantType = outdoorBaseInfo.RefrigerantTypesCollection[0];
                }
                else
                {
                    outdoorBaseInfo.m_RefrigerantType = RefrigerantType.R410A;
                }
            }


            outdoorBaseInfo.OutdoorTypeCollection = vmOutdoor.GetOutdoorType(outdoorBaseInfo.m_RefrigerantType, false);//室外机类型,获取机组类型↑↓	
            // An empty type list would make the [0] lookup below throw, so the message replaces
            // the dialog in that case.
            if (outdoorBaseInfo.OutdoorTypeCollection.Count == 0)
            {
                MessageBox.Show(LanguageHelper.GetControlLanguage("W20028"));
            }
            else
            {

                outdoorBaseInfo.OutdoorType = outdoorBaseInfo.OutdoorTypeCollection[0];
                outdoorBaseInfo.PowerCollection = vmOutdoor.GetElectricSource(outdoorBaseInfo.OutdoorType.Name, SelectorType.VRF, outdoorBaseInfo.m_RefrigerantType);
                if (outdoorBaseInfo.PowerCollection.Count() > 0)
                {
                    outdoorBaseInfo.Power = outdoorBaseInfo.PowerCollection[0];//输入电源 
                }
                else
                {
                    outdoorBaseInfo.Power = string.Empty;
                }

                outdoorBaseInfo.OutdoorSeriesCollection = vmOutdoor.GetOutdoorSeries(outdoorBaseInfo.OutdoorType.Name, outdoorBaseInfo.Power, outdoorBaseInfo.OutdoorSeries.m_ODUType.m_SelectorType, outdoorBaseInfo.m_RefrigerantType);//获取室外机系列
                outdoorBaseInfo.OutdoorSeries = outdoorBaseInfo.OutdoorSeriesCollection.OrderBy(p => p.DisplayOrder).ToList()[0];
                outdoorBaseInfo.MaxConnectionIndexCollection = vmOutdoor.GetMaxConnectionIndex(outdoorBaseInfo.OutdoorSeries, false);//最大室内机连接数                          
                outdoorBaseInfo.MaxConnectionIndex = outdoorBaseInfo.MaxConnectionIndexCollection[outdoorBaseInfo.MaxConnectionIndexCollection.Count - 1];
                vmOutdoor.CurrentOutdoorDesign.OutdoorBaseInfoModel = outdoorBaseInfo;//绑定worker的OutdoorBaseInfoModel
                //添加还未连接室内机
                foreach (BaseIndoor iduModel in vmOutdoor.NotConnectionIndoorCollection)
                {
                    vmOutdoor.CurrentOutdoorDesign.NotConnectionIndoorCollection.Add(iduModel);
                }
                vmOutdoor.CurrentOutdoorDesign.InitNotConnectionIndoorCollectionShow(null);
                //给新建的室外机对象赋值，因为不是默认的选中的系统重新加载的水箱，所以这里的加载用了一个同类型的方法
                vmOutdoor.GetWaterTanks();
                vmOutdoor.GetGenerators();
                vmOutdoor.HRGetGenerators();
                // This version also loads the HR water tanks and heating rooms and initialises the
                // tank and generator settings before the dialog opens.
                vmOutdoor.HRGetWaterTanks();
                vmOutdoor.HRGetHeatingRooms();
                vmOutdoor.GetHeatingRooms();
                vmOutdoor.InitSetWtAndGenerator();
                WinOutdoorEdit winConfigure = new WinOutdoorEdit(vmOutdoor, false);
                winConfigure.Owner = Window.GetWindow(this);
                PageCommon.ShowDialog(winConfigure);
            }

        }

        /// <summary>
        /// Runs after every layout pass: it re-selects the tree row at the static index, shows the
        /// XRZ fields only for systems flagged Is_Access_XRZ, and re-evaluates which condition
        /// panel is shown. It reads CurrentOutdoorShow on every pass once a view model exists.
        /// </summary>
        private void Page_LayoutUpdated(object sender, EventArgs e)
        {
            if (vmOutdoor!=null)
            {
                this.SelectTargetSysStatic();
                if (vmOutdoor.CurrentOutdoorShow.Is_Access_XRZ)
                {
                    this.XRZ_Model_Num.Visibility = Visibility.Visible;
                    this.XRZ_Count.Visibility = Visibility.Visible;
                }
                else
                {
                    this.XRZ_Model_Num.Visibility = Visibility.Collapsed;
                    this.XRZ_Count.Visibility = Visibility.Collapsed;
                }
                this.InitVALVAFENWaterCondition();
            }
        }
        /// <summary>
        /// 是否滚动条移动
        /// </summary>
        private static bool IsIntoView = false;
        /// <summary>
        /// Arms a one-time scroll, so the first re-selection after the tree loads brings the
        /// selected row into view.
        /// </summary>
        private void TvOutdoor_Loaded(object sender, EventArgs e)
        {
            IsIntoView = true;
        }

        #region InitVALVAFENWaterCondition
        /// <summary>
        /// Water-source types "WaterHeatpump" and "WaterHeatRecovery" show the water condition
        /// panel; every other type, and a missing type, shows the standard condition panel.
        /// </summary>
        private void InitVALVAFENWaterCondition()
        {
            if (vmOutdoor.CurrentOutdoorShow.OutdoorBaseInfoModel.OutdoorType != null && (vmOutdoor.CurrentOutdoorShow.OutdoorBaseInfoModel.OutdoorType.Name == "WaterHeatpump" || vmOutdoor.CurrentOutdoorShow.OutdoorBaseInfoModel.OutdoorType.Name == "WaterHeatRecovery"))
            {
                ConditionDesign.Visibility = Visibility.Collapsed;
                WaterConditionDesign.Visibility = Visibility.Visible;
            }
            else
            {
                ConditionDesign.Visibility = Visibility.Visible;
                WaterConditionDesign.Visibility = Visibility.Collapsed;
            }
        }

        #endregion
    }
}
