/*
 * Drives a WPF dialog that creates or edits one outdoor unit design in vm.CurrentOutdoorDesign and
 * keeps default design conditions in OutdoorDesignCondition.xml. The constructor picks create or
 * edit mode. The Loaded handler sets the DataContext, runs InitControl and only then subscribes
 * the model handlers in RegisgerEvent. Those handlers cascade: refrigerant type refills outdoor
 * types, type refills power sources, power refills series, and series refreshes connection
 * indexes, grid columns and buttons. Indoor units move between the connected and not-connected
 * collections by drag or by buttons, under a 30-unit message and a double-chiller rule. Confirm
 * validates, saves the conditions, then adds or edits the outdoor.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing.Printing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using VRFCommon;
using VRFCommon.Units;
using VRFCommon.Units.Enum;
using VRFModel.Common;
using VRFSelector.Common;
using VRFSelector.Model;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Model;
using VRFSelector.ViewModel.Model.OutdoorModel;
using VRFSelector.View.UserControls;
using VRFSelectionLogic;

#endregion

namespace VRFSelector.View.Dialog
{
    /// <summary>
    ///     WinOutdoorEdit.xaml 的交互逻辑
    /// </summary>
    public partial class WinOutdoorEdit
    {
        /// <summary>
        /// View model handed in by the caller. Every handler reads and writes the design through
        /// vm.CurrentOutdoorDesign, and the add or edit on confirm also goes through vm, so the
        /// design data lives there rather than in window fields; the window itself only keeps mode,
        /// error counters and sync flags.
        /// </summary>
        private VmOutdoor vm;

        private VmWecome vmWecome = VmWecome.GetInstance();

        private AdornerLayer mAdornerLayer = null;

        private HotWaterSelectHelper hotWaterSelectHelper;

        /// <summary>
        /// Helper over OutdoorDesignCondition.xml. ReadXML has to run before the SelectData calls
        /// in InitControlValue, and WriteControlValue pushes every key back with WriteData before
        /// WriteXML saves the file, so reads and writes use the same key names.
        /// </summary>
        private XmlHelper xml = new XmlHelper();

        /// <summary>
        /// Receives the DataSet returned by xml.ReadXML both in create mode, inside
        /// InitControlValue, and in edit mode, inside the constructor; the individual values are
        /// fetched through xml.SelectData.
        /// </summary>
        private DataSet ds = new DataSet();
        /// <summary>
        /// 当前选中的内机模型
        /// </summary>
        private BaseIndoor CurrentSelectIndoor;

        /// <summary>
        /// False means a new outdoor: defaults come from the XML file, a name is generated and
        /// confirm calls vm.AddOutdoor. True means an existing outdoor: the refrigerant combo is
        /// locked, RegisgerEvent also subscribes child items that already exist, and confirm calls
        /// vm.EditOutdoor. The flag is passed on to most vm update calls.
        /// </summary>
        private bool isEdit = false;

        /// <summary>
        /// OEM configuration singleton; here it is only asked getShowSubmittal, and only when the
        /// project area is North_American.
        /// </summary>
        private VRFCommon.OEMConfigManager.ConfigInfo configInfo;

        /// <summary>
        /// Set true after vm.EditOutdoor, or after vm.AddOutdoor when OutdoorName is not empty. It
        /// stays false on cancel, when a validation step returns early before the add or edit, or
        /// when a new outdoor has an empty OutdoorName.
        /// </summary>
        public bool IsConfirm { get; set; }

        /// <summary>
        /// Only prepares state that does not need the loaded visual tree; DataContext, grid columns
        /// and event subscriptions wait for BaseWindow_Loaded. Because handlers are not yet
        /// attached, the property writes made here in create mode do not start the
        /// OutdoorBaseInfoModel cascade.
        /// </summary>
        public WinOutdoorEdit(VmOutdoor _vm, bool _isEdit = false)
        {
            configInfo = VRFCommon.OEMConfigManager.ConfigInfo.GetInstance();

            // InitializeComponent must come before TxtOutdoorMsg is published and before
            // LanguageHelper.GetElement walks the window, since both need the named controls it
            // creates.
            InitializeComponent();
            // Publishes this dialog's message text control through the static PageConst so code
            // outside the window can reach it; opening another such dialog assigns the static
            // again and replaces it.
            PageConst.TxtEditOduMsg = this.TxtOutdoorMsg;
            LanguageHelper.GetElement(this);

            vm = _vm;
            this.isEdit = _isEdit;
            // Empty placeholder indoor. UcIduDetail shows it when no not-connected unit is
            // selected, and its Units.PowerUnitStr supplies the unit text for the Tc and Hc
            // columns of the manual grid.
            this.CurrentSelectIndoor = new BaseIndoor();
            // Create mode: vm.InitListXRZtemp runs, a name from vm.CreateIndName is assigned to
            // the design, then InitControlValue loads the saved default conditions, so the new
            // design starts from the values last confirmed in either mode.
            if (!isEdit)
            {
                vm.InitListXRZtemp();

                vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.Name = vm.CreateIndName();

                InitControlValue();
                // The refrigerant type combo is only editable for a new outdoor; in edit mode it
                // is disabled, so the m_RefrigerantType branch of
                // OutdoorBaseInfoModel_PropertyChanged, which resets the type list and the
                // not-connected list, cannot be reached from this combo.
                CbOduRefType.IsEnabled = true;
            }
            else
            {
                CbOduRefType.IsEnabled = false;
                // Edit mode reads the file but does not apply its values, so the existing design
                // conditions stay as they are; WriteControlValue still overwrites the file from
                // this design when the edit is confirmed.
                ds = xml.ReadXML("OutdoorDesignCondition.xml");
            }

            // The submittal panel is shown only when the project area is North_American and the
            // OEM config allows it. Hidden rather than Collapsed keeps its layout space in every
            // case.
            if (PageConst.ProjectHelper.GetCurrArea() == VRFModel.Enum.Area.North_American)
            {
                if (configInfo.getShowSubmittal())
                    SubmittalPanel.Visibility = System.Windows.Visibility.Visible;
                else
                    SubmittalPanel.Visibility = System.Windows.Visibility.Hidden;
            }
            else
                SubmittalPanel.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Called once from BaseWindow_Loaded after DataContext is set. It wires the page-switch
        /// buttons of the child controls, builds the manual grid columns, sets button and
        /// condition-group visibility, asks vm to fill its bound, basic-unit and outdoor lists, and
        /// only then binds and initializes the child controls against vm. Each call adds the click
        /// handlers again with +=.
        /// </summary>
        private void InitControl()
        {
            this.UcOutDoorDesign.BtnManualSelection.Click += ManualSelection_Click;
            this.UcOutDoorDesign.BtnWaterSystemDesign.Click +=
                BtnWaterSystemDesign_Click;

            this.UcWaterSytemDesign.BtnOutdoorUnitDeisgn.Click += BtnOutdoorUnitDeisgn_Click;
            this.UcHRWaterSytemDesign.BtnOutdoorUnitDeisgn.Click += BtnHROutdoorUnitDeisgn_Click;

            InitManalSelectionList();
            InitWaterSystem();
            InitXRZSystem();
            InitVALVAFENWaterCondition();      

            vm.GetBoundList();
            vm.GetBasicUnitList();
            vm.GetOutdoorBasicList(isEdit);

            this.UcIduDetail.DataContext = CurrentSelectIndoor;
            // Copies the static pressure range from CurrentOutdoorShow into the design. In create
            // mode this replaces the PresureRange value InitControlValue just read from the XML
            // file, so the value shown here comes from CurrentOutdoorShow.
            vm.CurrentOutdoorDesign.OutdoorSelectionModel.StaticPresureRange = vm.CurrentOutdoorShow.OutdoorSelectionModel.StaticPresureRange;

            UcOutDoorDesign.DataContext = vm.CurrentOutdoorDesign;
            UcOutDoorDesign.InitControl(vm);
            // Resets the outdoor image selector to its first entry; most handlers below repeat
            // this after any change that can alter the selected outdoor.
            UcOutDoorDesign.OutImg.SelectedIndex = 0;
            UcWaterSytemDesign.InitControl(vm);
            UcHRWaterSytemDesign.InitControl(vm);

            // The manual selection panel binds to ManualSelectionBasicUnit, so edits to its
            // LowerBound or UpperBound raise ManualSelectionBasicUnit_PropertyChanged and refresh
            // the outdoor basic list.
            manualSelectionPanel.DataContext = vm.CurrentOutdoorDesign.ManualSelectionBasicUnit;
            vm.GetMultiSeriesList(isEdit, vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.m_IsMultiSeriesSelection);
        }

        private void InitIndoorList()
        {
        }

        /// <summary>
        /// Rebuilds the manual grid from scratch: a checkbox column bound to IsChecked, four text
        /// columns, then one combo column per module of the current series. It runs at load and
        /// again whenever OutdoorSeries changes, so the column count always follows ModuleCount.
        /// Example: a series with ModuleCount 3 gives combos BasicUnit1 to BasicUnit3, eight
        /// columns in all.
        /// </summary>
        private void InitManalSelectionList()
        {
            this.ManualSelectionList.Columns.Clear();

            this.ManualSelectionList.Columns.Add(DataGridHelper.CreateCheckbox("IsChecked", ""));

            ObservableCollection<DataGridColumnModel> columns = new ObservableCollection<DataGridColumnModel>();
            columns.Add(new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13051", "Combination", "1", "%", "W13052"));
            // The Tc and Hc column headers take their unit text from the placeholder indoor's
            // PowerUnitStr, so they follow that object's unit settings rather than any selected
            // unit.
            columns.Add(new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13025", "Tc", "1", CurrentSelectIndoor.Units.PowerUnitStr, "W13026"));
            columns.Add(new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13023", "Hc", "1", this.CurrentSelectIndoor.Units.PowerUnitStr, "W13024"));
            columns.Add(new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W80018", "ModelName"));

            DataGridHelper.CreateColumns(columns, this.ManualSelectionList);

            // With no series selected yet the grid gets a single BasicUnit1 combo.
            int moduleCount = 1;
            if (vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries != null)
            {
                moduleCount = vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.ModuleCount;
            }
            switch (moduleCount)
            {
                case 1:
                    this.ManualSelectionList.Columns.Add(
                        DataGridHelper.CreateComboxColumn("AllowBasicUnitCollection", "BasicUnit1", "W13053","m_strModelCustomer"));
                    break;
                case 2:
                    this.ManualSelectionList.Columns.Add(
                        DataGridHelper.CreateComboxColumn("AllowBasicUnitCollection", "BasicUnit1", "W13053", "m_strModelCustomer"));
                    this.ManualSelectionList.Columns.Add(
                        DataGridHelper.CreateComboxColumn("AllowBasicUnitCollection", "BasicUnit2", "W13053", "m_strModelCustomer"));
                    break;
                case 3:
                    this.ManualSelectionList.Columns.Add(
                        DataGridHelper.CreateComboxColumn("AllowBasicUnitCollection", "BasicUnit1", "W13053", "m_strModelCustomer"));
                    this.ManualSelectionList.Columns.Add(
                        DataGridHelper.CreateComboxColumn("AllowBasicUnitCollection", "BasicUnit2", "W13053", "m_strModelCustomer"));
                    this.ManualSelectionList.Columns.Add(
                        DataGridHelper.CreateComboxColumn("AllowBasicUnitCollection", "BasicUnit3", "W13053", "m_strModelCustomer"));
                    break;
                case 4:
                    this.ManualSelectionList.Columns.Add(
                        DataGridHelper.CreateComboxColumn("AllowBasicUnitCollection", "BasicUnit1", "W13053", "m_strModelCustomer"));
                    this.ManualSelectionList.Columns.Add(
                        DataGridHelper.CreateComboxColumn("AllowBasicUnitCollection", "BasicUnit2", "W13053", "m_strModelCustomer"));
                    this.ManualSelectionList.Columns.Add(
                        DataGridHelper.CreateComboxColumn("AllowBasicUnitCollection", "BasicUnit3", "W13053", "m_strModelCustomer"));
                    this.ManualSelectionList.Columns.Add(
                        DataGridHelper.CreateComboxColumn("AllowBasicUnitCollection", "BasicUnit4", "W13053", "m_strModelCustomer"));
                    break;
                // Any ModuleCount outside 1 to 4, such as 0 or 5, falls here and gets four combos,
                // the same as a count of 4. Every combo uses the same AllowBasicUnitCollection and
                // m_strModelCustomer arguments and differs only in the BasicUnitN binding.
                default:
                    this.ManualSelectionList.Columns.Add(
                        DataGridHelper.CreateComboxColumn("AllowBasicUnitCollection", "BasicUnit1", "W13053", "m_strModelCustomer"));
                    this.ManualSelectionList.Columns.Add(
                        DataGridHelper.CreateComboxColumn("AllowBasicUnitCollection", "BasicUnit2", "W13053", "m_strModelCustomer"));
                    this.ManualSelectionList.Columns.Add(
                        DataGridHelper.CreateComboxColumn("AllowBasicUnitCollection", "BasicUnit3", "W13053", "m_strModelCustomer"));
                    this.ManualSelectionList.Columns.Add(
                        DataGridHelper.CreateComboxColumn("AllowBasicUnitCollection", "BasicUnit4", "W13053", "m_strModelCustomer"));  
                    break;
            }
        }

        /// <summary>
        /// The XRZ button becomes Visible only when JalsatoOutdoorName is set and the project
        /// design mode is Process. With a name set but another mode, visibility is left as it was;
        /// with no name it is Hidden.
        /// </summary>
        private void InitXRZSystem()
        {
            if (!string.IsNullOrEmpty(vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.JalsatoOutdoorName))
            {
                if (PageConst.ProjectDesignMode == SelectionDesignMode.Process)
                {
                    UcOutDoorDesign.BtnXRZModelDesign.Visibility = System.Windows.Visibility.Visible;
                }
            }
            else
            {
                UcOutDoorDesign.BtnXRZModelDesign.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// Sets the water-system button from JalsatoOutdoorName alone at load time; later type,
        /// series and name changes adjust it again in CbOduType_SelectionChanged and
        /// OutdoorBaseInfoModel_PropertyChanged using the type and series as well.
        /// </summary>
        private void InitWaterSystem()
        {
            if (!string.IsNullOrEmpty(vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.JalsatoOutdoorName))
            {
                UcOutDoorDesign.BtnWaterSystemDesign.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                UcOutDoorDesign.BtnWaterSystemDesign.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// Swaps the two condition groups on UcOutDoorDesign: for outdoor type names WaterHeatpump
        /// and WaterHeatRecovery the water condition group is shown and the air condition group
        /// hidden; for any other name it is the reverse. It runs at load, on type selection and on
        /// series change.
        /// </summary>
        private void InitVALVAFENWaterCondition()
        {
            if (vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorType.Name == "WaterHeatpump" || vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorType.Name == "WaterHeatRecovery")
            {
                UcOutDoorDesign.Condition_Group.Visibility = System.Windows.Visibility.Hidden;
                UcOutDoorDesign.Water_Condition_Group.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                UcOutDoorDesign.Condition_Group.Visibility = System.Windows.Visibility.Visible;
                UcOutDoorDesign.Water_Condition_Group.Visibility = System.Windows.Visibility.Hidden;
            }

        }

        /// <summary>
        /// For a multi-series series whose MultiSeriesBasicUnit is still null, creates that unit
        /// and subscribes MultiSeriesBasicUnit_PropertyChanged. Any exception inside the check is
        /// swallowed, and the finally block selects the manual tab in every case, so every caller,
        /// including each indoor move, switches to that tab.
        /// </summary>
        private void InitMultiSeriesSelection()
        {
            //处理模组选择时的初始化
            try
            {
                try
                {
                    if (vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries != null && vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.m_IsMultiSeriesSelection)
                    {
                        if (vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.MultiSeriesBasicUnit == null)
                        {
                            // A unit created here needs its own subscription, because
                            // RegisgerEvent only subscribed the MultiSeriesBasicUnit object that
                            // existed at load.
                            vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.MultiSeriesBasicUnit = new VRFSelector.ViewModel.Model.OutdoorModel.OutdoorBasicUnit();
                            vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.MultiSeriesBasicUnit.PropertyChanged += MultiSeriesBasicUnit_PropertyChanged;

                        }

                    }
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                tabManual.IsSelected = true;
            }
        }

        private void InitControlValue()
        {
            ds = xml.ReadXML("OutdoorDesignCondition.xml");

            double value;

            #region  室内机设计参数

            xml.SelectData("InDBT_C").ToDoubleForDB(out value);
            // The file holds the value WriteControlValue wrote in Celsius; it is loaded here as a
            // Temperature CalcValue and read back as UIValue, the figure the bound text boxes
            // show.
            vm.CurrentOutdoorDesign.CoolingDesignCondition.IndoorDryBulb = new Temperature { CalcValue = value }.UIValue;

            xml.SelectData("InWBT_C").ToDoubleForDB(out value);
            vm.CurrentOutdoorDesign.CoolingDesignCondition.IndoorWebBulb = new Temperature { CalcValue = value }.UIValue;

            xml.SelectData("OutDBT_C").ToDoubleForDB(out value);
            vm.CurrentOutdoorDesign.CoolingDesignCondition.OutdoorDryBulb = new Temperature { CalcValue = value }.UIValue;

            xml.SelectData("RelativeHumidity_C").ToDoubleForDB(out value);
            // Relative humidity is stored and restored as a plain number, with no unit object.
            vm.CurrentOutdoorDesign.CoolingDesignCondition.IndoorHumidity = value;

            xml.SelectData("InDBT_H").ToDoubleForDB(out value);
            vm.CurrentOutdoorDesign.HeatingDesignCondition.IndoorDryBulb = new Temperature { CalcValue = value }.UIValue;

            xml.SelectData("OutDBT_H").ToDoubleForDB(out value);
            vm.CurrentOutdoorDesign.HeatingDesignCondition.OutdoorDryBulb = new Temperature { CalcValue = value }.UIValue;

            xml.SelectData("OutWBT_H").ToDoubleForDB(out value);
            vm.CurrentOutdoorDesign.HeatingDesignCondition.OutdoorWebBulb = new Temperature { CalcValue = value }.UIValue;

            xml.SelectData("RelativeHumidity_H").ToDoubleForDB(out value);
            vm.CurrentOutdoorDesign.HeatingDesignCondition.OutdoorHumidity = value;
            #endregion


            // Pressure range and the manual selection bounds are copied as strings without
            // parsing; WriteControlValue writes them back unchanged.
            vm.CurrentOutdoorDesign.OutdoorSelectionModel.StaticPresureRange = xml.SelectData("PresureRange");
            vm.CurrentOutdoorDesign.ManualSelectionBasicUnit.UpperBound = xml.SelectData("UpperBound");
            vm.CurrentOutdoorDesign.ManualSelectionBasicUnit.LowerBound = xml.SelectData("LowerBound");

            //定频水机
            xml.SelectData("WaterFlow").ToDoubleForDB(out value);
            // Water flow and altitude go through the same CalcValue to UIValue step as
            // temperatures; on save they are written as cubic metres per hour and metres.
            vm.CurrentOutdoorDesign.WaterDesignCondition.WaterFlow = new WaterFlow { CalcValue = value }.UIValue;

            //定频海拔
            xml.SelectData("Altitude").ToDoubleForDB(out value);
            vm.CurrentOutdoorDesign.AltitudeDesignCondition.Altitude = new Length { CalcValue = value }.UIValue;

        }

        /// <summary>
        /// Inverse of InitControlValue. Each UI value is wrapped in its unit object and written in
        /// a fixed unit, Celsius for temperatures, m3h for water flow and metres for altitude, so
        /// the file does not depend on the user's display units. It runs only from the confirm
        /// handler, after the first CheckBeforeConfirm has passed.
        /// </summary>
        private void WriteControlValue()
        {
            #region   室内机设计参数

            xml.WriteData("InDBT_C", new Temperature { UIValue = vm.CurrentOutdoorDesign.CoolingDesignCondition.IndoorDryBulb }.GetValue(TemperatureUnit.C));
            xml.WriteData("InWBT_C", new Temperature { UIValue = vm.CurrentOutdoorDesign.CoolingDesignCondition.IndoorWebBulb }.GetValue(TemperatureUnit.C));
            xml.WriteData("OutDBT_C", new Temperature { UIValue = vm.CurrentOutdoorDesign.CoolingDesignCondition.OutdoorDryBulb }.GetValue(TemperatureUnit.C));
            xml.WriteData("RelativeHumidity_C", vm.CurrentOutdoorDesign.CoolingDesignCondition.IndoorHumidity);

            xml.WriteData("InDBT_H", new Temperature { UIValue = vm.CurrentOutdoorDesign.HeatingDesignCondition.IndoorDryBulb }.GetValue(TemperatureUnit.C));
            xml.WriteData("OutDBT_H", new Temperature { UIValue = vm.CurrentOutdoorDesign.HeatingDesignCondition.OutdoorDryBulb }.GetValue(TemperatureUnit.C));
            xml.WriteData("OutWBT_H", new Temperature { UIValue = vm.CurrentOutdoorDesign.HeatingDesignCondition.OutdoorWebBulb }.GetValue(TemperatureUnit.C));
            xml.WriteData("RelativeHumidity_H", vm.CurrentOutdoorDesign.HeatingDesignCondition.OutdoorHumidity);
            #endregion

            xml.WriteData("LowerBound", vm.CurrentOutdoorDesign.ManualSelectionBasicUnit.LowerBound);
            xml.WriteData("UpperBound", vm.CurrentOutdoorDesign.ManualSelectionBasicUnit.UpperBound);

            // Fills CurrentOutdoorShow's pressure range only when it is null, taking the design's
            // value or "0" when that is null or empty. Example: Show null and design "" gives "0",
            // which is then written; a non-null Show value, even an empty one, is written as it
            // is.
            if (null == vm.CurrentOutdoorShow.OutdoorSelectionModel.StaticPresureRange)
            {
                vm.CurrentOutdoorShow.OutdoorSelectionModel.StaticPresureRange = string.IsNullOrEmpty(vm.CurrentOutdoorDesign.OutdoorSelectionModel.StaticPresureRange) ? "0"
                                         : vm.CurrentOutdoorDesign.OutdoorSelectionModel.StaticPresureRange;
            }

            xml.WriteData("PresureRange", vm.CurrentOutdoorShow.OutdoorSelectionModel.StaticPresureRange);

            xml.WriteData("WaterFlow", new WaterFlow { UIValue = vm.CurrentOutdoorDesign.WaterDesignCondition.WaterFlow }.GetValue(WaterFlowUnit.m3h));

            xml.WriteData("Altitude", new Length { UIValue = vm.CurrentOutdoorDesign.AltitudeDesignCondition.Altitude }.GetValue(LengthUnit.m));

            // Saves the file in both modes, so the next new outdoor starts from the conditions
            // confirmed here.
            xml.WriteXML("OutdoorDesignCondition.xml");
        }

        /// <summary>
        /// Drop target for the connected list. Only a List&lt;BaseIndoor&gt; payload is handled;
        /// any other payload leaves the collections alone. Units already connected are skipped, a
        /// double-chiller unit joins only an empty list, and a normal unit joins only while no
        /// double-chiller unit is connected; each rejected unit sets isTwoChiller. Unlike
        /// AddIduToConnectionIndoorCollection, this path only removes from
        /// NotConnectionIndoorCollection.
        /// </summary>
        private void dgForOutdoorUnitList_Drop(object sender, DragEventArgs e)
        {
            IDataObject data = new DataObject();

            data = e.Data;

            object droppedData = data.GetData(typeof(List<BaseIndoor>));

            // isNum is taken before any unit is added, so the 30-unit message can only fire when
            // this drop takes the count from 30 or fewer to above 30.
            bool isNum = false;
            bool isTwoChiller = false;
            bool isGOT30SelectIndoor = false;

            //最大只能选30个室内机
            if (vm.CurrentOutdoorDesign.ConnectionIndoorCollection.Count <= 30)
            {
                isNum = true;
            }

            if (droppedData != null)
            {
                List<BaseIndoor> indoorList = droppedData as List<BaseIndoor>;

                foreach (BaseIndoor indoor in indoorList)
                {
                    if (!vm.CurrentOutdoorDesign.ConnectionIndoorCollection.Contains(indoor))
                    {
                        // Order inside one drop matters. Example with an empty list: dropping [A
                        // double-chiller, B normal] adds A, then B finds a double-chiller
                        // connected and is rejected; dropping [B, A] adds B, then A is rejected
                        // because the count is no longer 0. Either way the W30062 message is
                        // shown.
                        if (indoor.IsDoubleChiller == true)
                        {
                            if (vm.CurrentOutdoorDesign.ConnectionIndoorCollection.Count == 0)
                            {
                                vm.CurrentOutdoorDesign.ConnectionIndoorCollection.Add(indoor);
                                vm.CurrentOutdoorDesign.NotConnectionIndoorCollection.Remove(indoor);

                            }
                            else
                            {
                                isTwoChiller = true;
                            }
                        }
                        else
                        {
                            if (vm.CurrentOutdoorDesign.ConnectionIndoorCollection.FirstOrDefault(item => item.IsDoubleChiller == true) == null)
                            {
                                vm.CurrentOutdoorDesign.ConnectionIndoorCollection.Add(indoor);
                                vm.CurrentOutdoorDesign.NotConnectionIndoorCollection.Remove(indoor);
                            }
                            else
                            {
                                isTwoChiller = true;
                            }
                        }

                    }
                }

                // The collection-wide refresh runs once after the whole batch rather than once per
                // unit.
                ConnectionIndoorCollection_CollectionChanged();
            }

            // The message is a notice only; units added by this drop stay connected. Example: 29
            // connected plus 3 dropped gives 32, isNum true, message shown; 31 connected plus 1
            // dropped gives no message because isNum was false.
            if (vm.CurrentOutdoorDesign.ConnectionIndoorCollection.Count > 30)
            {
                isGOT30SelectIndoor = true;
            }

            if (isNum && isGOT30SelectIndoor)
            {
                //提示"最多添加30个室内机！"
                MessageBox.Show(LanguageHelper.GetControlLanguage("W14071"));
            }

            if (isTwoChiller)
            {
                //双冷凝水盘同一组合只允许选择1台
                MessageBox.Show(LanguageHelper.GetControlLanguage("W30062"));//提示"双冷凝水盘同一组合只允许选择1台"
            }
        }

        /// <summary>
        /// Drop target for the not-connected list. Each dropped unit not already there is removed
        /// from the connected collection and added to NotConnectionIndoorCollection; no count or
        /// chiller rule applies on this side. The refresh runs once after the loop.
        /// </summary>
        private void LbIndoorNotConnect_Drop(object sender, DragEventArgs e)
        {
            IDataObject data = new DataObject();

            data = e.Data;

            object droppedData = data.GetData(typeof(List<BaseIndoor>));

            if (droppedData != null)
            {
                List<BaseIndoor> indoorList = droppedData as List<BaseIndoor>;

                foreach (BaseIndoor indoor in indoorList)
                {
                    if (!vm.CurrentOutdoorDesign.NotConnectionIndoorCollection.Contains(indoor))
                    {
                        vm.CurrentOutdoorDesign.ConnectionIndoorCollection.Remove(indoor);
                        vm.CurrentOutdoorDesign.NotConnectionIndoorCollection.Add(indoor);
                    }
                }

                this.ConnectionIndoorCollection_CollectionChanged();
            }
        }

        /// <summary>
        /// Refreshes the adorner layer on every drag-continue query so any drag visual it holds is
        /// redrawn as the pointer moves.
        /// </summary>
        private void OnQueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            mAdornerLayer.Update();
        }

        /// <summary>
        /// Order matters: DataContext first so bindings resolve, InitControl next to fill lists and
        /// bind the child controls, and RegisgerEvent last, so the property writes made during
        /// InitControl do not reach the change handlers.
        /// </summary>
        private void BaseWindow_Loaded(object sender, RoutedEventArgs e)
        {
            DataContext = vm.CurrentOutdoorDesign;
            InitControl();
            RegisgerEvent();
        }

        #region Page Page

        /// <summary>
        ///     室外机页面
        /// </summary>
        private void BtnOutdoorUnitDeisgn_Click(object sender, RoutedEventArgs e)
        {
            // Returns from the plain water page to the outdoor page and re-enables the type and
            // power combos that BtnWaterSystemDesign_Click disabled while the water page was open.
            this.UcOutDoorDesign.Visibility = System.Windows.Visibility.Visible;
            this.UcWaterSytemDesign.Visibility = System.Windows.Visibility.Hidden;

            CbOduType.IsEnabled = true;
            CbPower.IsEnabled = true;
        }

        /// <summary>
        /// Same return for the hot-water recovery page; only that page is hidden, the plain water
        /// page is left as it is.
        /// </summary>
        private void BtnHROutdoorUnitDeisgn_Click(object sender, RoutedEventArgs e)
        {
            this.UcOutDoorDesign.Visibility = System.Windows.Visibility.Visible;
            this.UcHRWaterSytemDesign.Visibility = System.Windows.Visibility.Hidden;

            CbOduType.IsEnabled = true;
            CbPower.IsEnabled = true;
        }

        /// <summary>
        ///     水系统页面
        /// </summary>
        private void BtnWaterSystemDesign_Click(object sender, RoutedEventArgs e)
        {
            // Opens either the hot-water recovery page or the plain water page in place of the
            // outdoor page, depending on whether the series' m_ODUType has m_IsHotWater. While
            // either page is open the type and power combos are disabled, so the series behind the
            // page cannot change until the user returns through a BtnOutdoorUnitDeisgn button.
            bool isHeating = UcHRWaterSytemDesign.ChkHotWater.IsChecked.Value;
            bool isWater = UcHRWaterSytemDesign.ChkFloorHeating.IsChecked.Value;
            // InitHWHRPage only ORs its two flags, so which checkbox feeds which parameter does
            // not change the result: the generator controls are enabled when either hot water or
            // floor heating is ticked.
            InitHWHRPage(isHeating, isWater);

            this.UcOutDoorDesign.Visibility = System.Windows.Visibility.Hidden;

            if (vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries != null && vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.m_ODUType.m_IsHotWater)
            {
                this.UcHRWaterSytemDesign.Visibility = System.Windows.Visibility.Visible;

                CbOduType.IsEnabled = false;
                CbPower.IsEnabled = false;

                UcHRWaterSytemDesign.hotWaterG1.Visibility = System.Windows.Visibility.Visible;
                UcHRWaterSytemDesign.hotWaterG2.Visibility = System.Windows.Visibility.Visible;

                UcHRWaterSytemDesign.OWT1Text.Visibility = System.Windows.Visibility.Visible;
                UcHRWaterSytemDesign.OWT1TextUnit.Visibility = System.Windows.Visibility.Visible;
                UcHRWaterSytemDesign.OWT2Text.Visibility = System.Windows.Visibility.Visible;
                UcHRWaterSytemDesign.OWT2TextUnit.Visibility = System.Windows.Visibility.Visible;
                OtherWTIsVisible();
                #region 新增模型
                // The tank count from vm picks how many of the six slots are shown; slots 1 and 2
                // are always shown above. 2 hides slots 3 to 6, 4 shows 3 and 4 and hides 5 and 6,
                // 6 shows all. Any other count leaves the slot visibility as it already was.
                int hrWaterTankCount = vm.GetHRWaterTankCountByOutdoorDesign();
                if (hrWaterTankCount == 2)
                {
                    UcHRWaterSytemDesign.hotWaterG3.Visibility = System.Windows.Visibility.Hidden;
                    UcHRWaterSytemDesign.hotWaterG4.Visibility = System.Windows.Visibility.Hidden;
                    UcHRWaterSytemDesign.hotWaterG5.Visibility = System.Windows.Visibility.Hidden;
                    UcHRWaterSytemDesign.hotWaterG6.Visibility = System.Windows.Visibility.Hidden;

                    UcHRWaterSytemDesign.waterTank3.Visibility = System.Windows.Visibility.Hidden;
                    UcHRWaterSytemDesign.waterTank4.Visibility = System.Windows.Visibility.Hidden;
                    UcHRWaterSytemDesign.waterTank5.Visibility = System.Windows.Visibility.Hidden;
                    UcHRWaterSytemDesign.waterTank6.Visibility = System.Windows.Visibility.Hidden;
                }
                else if (hrWaterTankCount == 4)
                {
                    UcHRWaterSytemDesign.hotWaterG3.Visibility = System.Windows.Visibility.Visible;
                    UcHRWaterSytemDesign.hotWaterG4.Visibility = System.Windows.Visibility.Visible;
                    UcHRWaterSytemDesign.hotWaterG5.Visibility = System.Windows.Visibility.Hidden;
                    UcHRWaterSytemDesign.hotWaterG6.Visibility = System.Windows.Visibility.Hidden;

                    UcHRWaterSytemDesign.OWT3Text.Visibility = System.Windows.Visibility.Visible;
                    UcHRWaterSytemDesign.OWT3TextUnit.Visibility = System.Windows.Visibility.Visible;
                    UcHRWaterSytemDesign.OWT4Text.Visibility = System.Windows.Visibility.Visible;
                    UcHRWaterSytemDesign.OWT4TextUnit.Visibility = System.Windows.Visibility.Visible;
                    UcHRWaterSytemDesign.waterTank3.Visibility = System.Windows.Visibility.Visible;
                    UcHRWaterSytemDesign.waterTank4.Visibility = System.Windows.Visibility.Visible;
                    UcHRWaterSytemDesign.waterTank5.Visibility = System.Windows.Visibility.Hidden;
                    UcHRWaterSytemDesign.waterTank6.Visibility = System.Windows.Visibility.Hidden;
                }
                else if (hrWaterTankCount == 6)
                {
                    UcHRWaterSytemDesign.hotWaterG3.Visibility = System.Windows.Visibility.Visible;
                    UcHRWaterSytemDesign.hotWaterG4.Visibility = System.Windows.Visibility.Visible;
                    UcHRWaterSytemDesign.hotWaterG5.Visibility = System.Windows.Visibility.Visible;
                    UcHRWaterSytemDesign.hotWaterG6.Visibility = System.Windows.Visibility.Visible;

                    UcHRWaterSytemDesign.OWT5Text.Visibility = System.Windows.Visibility.Visible;
                    UcHRWaterSytemDesign.OWT5TextUnit.Visibility = System.Windows.Visibility.Visible;
                    UcHRWaterSytemDesign.OWT6Text.Visibility = System.Windows.Visibility.Visible;
                    UcHRWaterSytemDesign.OWT6TextUnit.Visibility = System.Windows.Visibility.Visible;
                    UcHRWaterSytemDesign.waterTank3.Visibility = System.Windows.Visibility.Visible;
                    UcHRWaterSytemDesign.waterTank4.Visibility = System.Windows.Visibility.Visible;
                    UcHRWaterSytemDesign.waterTank5.Visibility = System.Windows.Visibility.Visible;
                    UcHRWaterSytemDesign.waterTank6.Visibility = System.Windows.Visibility.Visible;
                }
                #endregion

            }
            else
            {
                this.UcWaterSytemDesign.Visibility = System.Windows.Visibility.Visible;

                CbOduType.IsEnabled = false;
                CbPower.IsEnabled = false;
                #region 新增模型
                // Plain water page: a count of 1 shows only the first hot-water group, 2 shows
                // both; other counts leave both groups unchanged.
                int waterTankCount = vm.GetWaterTankCountByOutdoorDesign();
                if (waterTankCount == 1)
                {
                    UcWaterSytemDesign.hotWaterG1.Visibility = System.Windows.Visibility.Visible;
                    UcWaterSytemDesign.hotWaterG2.Visibility = System.Windows.Visibility.Hidden;
                }
                else if (waterTankCount == 2)
                {
                    UcWaterSytemDesign.hotWaterG1.Visibility = System.Windows.Visibility.Visible;
                    UcWaterSytemDesign.hotWaterG2.Visibility = System.Windows.Visibility.Visible;
                }
                #endregion

                // For series ID 111 floor heating is switched off and unchecked and the solar
                // option disabled; nothing in this handler enables them again for another series.
                if (vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries != null && vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.SeriesID == 111)
                {
                    this.UcWaterSytemDesign.ChkFloorHeating.IsEnabled = false;
                    this.UcWaterSytemDesign.ChkFloorHeating.IsChecked = false;
                    this.UcWaterSytemDesign.ChkSolar.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Syncs each of the six tank volume boxes on the hot-water recovery page with its tank
        /// model. The oWTnValue property works as input for a tank whose m_UnitModel is "other" and
        /// as a mirror of the catalogue volume for any other tank.
        /// </summary>
        private void OtherWTIsVisible()
        {
            // No tank in slot 1: the box is disabled and shows "0"; oWT1Value is not touched.
            if (vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank1Model == null)
            {
                UcHRWaterSytemDesign.OWT1Text.IsEnabled = false;
                UcHRWaterSytemDesign.OWT1Text.Text = "0";
            }
            else
            {
                if (vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank1Model.m_UnitModel == "other")
                {
                    UcHRWaterSytemDesign.OWT1Text.IsEnabled = true;
                    // Tank model "other": the box is editable and the tank's volume is rebuilt
                    // from the typed value. Example: oWT1Value 300 gives m_WaterTankVol = Volume
                    // with UIValue 300.
                    vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank1Model.m_WaterTankVol = new Volume { UIValue = vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT1Value };
                }
                else
                {
                    // Catalogue tank: the box shows the tank's own volume, oWT1Value is
                    // overwritten with it and the box is locked, so a value typed earlier for an
                    // "other" tank is replaced when a catalogue tank is picked. Slots 2 to 6 below
                    // follow the same three cases.
                    UcHRWaterSytemDesign.OWT1Text.Text = vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank1Model.m_WaterTankVol.UIValue.ToString();
                    vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT1Value = vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank1Model.m_WaterTankVol.UIValue;
                    UcHRWaterSytemDesign.OWT1Text.IsEnabled = false;
                }
            }
            if (vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank2Model == null)
            {
                UcHRWaterSytemDesign.OWT2Text.IsEnabled = false;
                UcHRWaterSytemDesign.OWT2Text.Text = "0";
            }
            else
            {
                if (vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank2Model.m_UnitModel == "other")
                {
                    UcHRWaterSytemDesign.OWT2Text.IsEnabled = true;
                    vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank2Model.m_WaterTankVol = new Volume { UIValue = vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT2Value };
                }
                else
                {
                    UcHRWaterSytemDesign.OWT2Text.Text = vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank2Model.m_WaterTankVol.UIValue.ToString();
                    vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT2Value = vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank2Model.m_WaterTankVol.UIValue;
                    UcHRWaterSytemDesign.OWT2Text.IsEnabled = false;
                }
            }

            if (vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank3Model == null)
            {
                UcHRWaterSytemDesign.OWT3Text.IsEnabled = false;
                UcHRWaterSytemDesign.OWT3Text.Text = "0";
            }
            else
            {
                if (vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank3Model.m_UnitModel == "other")
                {
                    UcHRWaterSytemDesign.OWT3Text.IsEnabled = true;
                    vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank3Model.m_WaterTankVol = new Volume { UIValue = vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT3Value };
                }
                else
                {
                    UcHRWaterSytemDesign.OWT3Text.Text = vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank3Model.m_WaterTankVol.UIValue.ToString();
                    vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT3Value = vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank3Model.m_WaterTankVol.UIValue;
                    UcHRWaterSytemDesign.OWT3Text.IsEnabled = false;
                }
            }
            if (vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank4Model == null)
            {
                UcHRWaterSytemDesign.OWT4Text.IsEnabled = false;
                UcHRWaterSytemDesign.OWT4Text.Text = "0";
            }
            else
            {
                if (vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank4Model.m_UnitModel == "other")
                {
                    UcHRWaterSytemDesign.OWT4Text.IsEnabled = true;
                    vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank4Model.m_WaterTankVol = new Volume { UIValue = vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT4Value };
                }
                else
                {
                    UcHRWaterSytemDesign.OWT4Text.Text = vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank4Model.m_WaterTankVol.UIValue.ToString();
                    vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT4Value = vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank4Model.m_WaterTankVol.UIValue;
                    UcHRWaterSytemDesign.OWT4Text.IsEnabled = false;
                }
            }
            if (vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank5Model == null)
            {
                UcHRWaterSytemDesign.OWT5Text.IsEnabled = false;
                UcHRWaterSytemDesign.OWT5Text.Text = "0";
            }
            else
            {
                if (vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank5Model.m_UnitModel == "other")
                {
                    UcHRWaterSytemDesign.OWT5Text.IsEnabled = true;
                    vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank5Model.m_WaterTankVol = new Volume { UIValue = vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT5Value };
                }
                else
                {
                    UcHRWaterSytemDesign.OWT5Text.Text = vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank5Model.m_WaterTankVol.UIValue.ToString();
                    vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT5Value = vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank5Model.m_WaterTankVol.UIValue;
                    UcHRWaterSytemDesign.OWT5Text.IsEnabled = false;
                }
            }
            if (vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank6Model == null)
            {
                UcHRWaterSytemDesign.OWT6Text.IsEnabled = false;
                UcHRWaterSytemDesign.OWT6Text.Text = "0";
            }
            else
            {
                if (vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank6Model.m_UnitModel == "other")
                {
                    UcHRWaterSytemDesign.OWT6Text.IsEnabled = true;
                    vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank6Model.m_WaterTankVol = new Volume { UIValue = vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT6Value };
                }
                else
                {
                    UcHRWaterSytemDesign.OWT6Text.Text = vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank6Model.m_WaterTankVol.UIValue.ToString();
                    vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT6Value = vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank6Model.m_WaterTankVol.UIValue;
                    UcHRWaterSytemDesign.OWT6Text.IsEnabled = false;
                }
            }
        }
        /// <summary>
        /// Toggles the manual selection tab, with BorBottom taking the opposite visibility. Only on
        /// opening are the series tips shown: Tip001 for series IDs 78 and 79, Tip002 for 82 and
        /// 83. The same tips are shown again in OutdoorBaseInfoModel_PropertyChanged when the
        /// series changes.
        /// </summary>
        private void ManualSelection_Click(object sender, RoutedEventArgs e)
        {
            if (this.manualSelectionTab.Visibility != System.Windows.Visibility.Visible)
            {
                this.manualSelectionTab.Visibility = System.Windows.Visibility.Visible;
                this.BorBottom.Visibility = System.Windows.Visibility.Hidden;
                if ((vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.SeriesID == 78 || vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.SeriesID == 79) &&
                    this.manualSelectionTab.Visibility == Visibility.Visible)
                {
                    MessageBox.Show(LanguageHelper.GetControlLanguage("Tip001"));
                }
                if (vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.SeriesID == 82 || vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.SeriesID == 83)
                {
                    MessageBox.Show(LanguageHelper.GetControlLanguage("Tip002"));
                }

            }
            else
            {
                this.manualSelectionTab.Visibility = System.Windows.Visibility.Hidden;
                this.BorBottom.Visibility = System.Windows.Visibility.Visible;
            }

        }

        /// <summary>
        /// Closes without saving the XML file or calling add or edit, leaving IsConfirm false.
        /// </summary>
        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {

            this.Close();
        }

        #endregion

        #region Confirm

        private void LbIndoorNotConnect_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Confirm sequence: name check, XRZ confirm or XRZ list clearing, vm.CheckBeforeConfirm,
        /// warning text, saving conditions, add or edit, then a second CheckBeforeConfirm. The same
        /// Mes instance is passed to both checks. Any failed step returns and keeps the dialog
        /// open; an exception is logged and the dialog still closes.
        /// </summary>
        private void BtnConfirmOutdoor_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Mes msg = new Mes();

                // The duplicate-name message does not stop the confirm; the later checks decide
                // whether to stop.
                if (vm.IsNameExcite(isEdit))
                    MessageBox.Show(LanguageHelper.GetControlLanguage("W30053"));

                // With the XRZ group visible, UcOutDoorDesign.Confirm must return true to
                // continue. Otherwise, when Is_Access_XRZ is off, any connected XRZ units are
                // dropped before validation.
                if (UcOutDoorDesign.XRZ_Group.Visibility == System.Windows.Visibility.Visible)
                {
                    if (!UcOutDoorDesign.Confirm(sender, e))
                    {
                        return;

                    }
                }
                else
                {
                    if (!vm.CurrentOutdoorDesign.Is_Access_XRZ)
                    {
                        vm.CurrentOutdoorDesign.ConnectionXRZCollection.Clear();
                    }
                }

                // On failure the collected tips go to the dialog's message area and the dialog
                // stays open without saving anything.
                if (vm.CheckBeforeConfirm(msg, isEdit) == false)
                {
                    PageCommon.ShowEditOutdoorMsg(msg);

                    //XRZ出机提示的内容要跟正常的不一样
                    if (vm.CurrentOutdoorDesign.Is_Access_XRZ)
                    {
                        // Only when a tip carries the language key Error039 is
                        // UcOutDoorDesign.Confirm run again; its return value is ignored here.
                        if (msg.m_Tips.Count(item => item.m_LangKey == "Error039") > 0)
                        {
                            UcOutDoorDesign.Confirm(sender, e);
                        }
                    }

                    return;
                }

                string warningInfo = "";
                // The warning text is informational: after it is shown the confirm carries on.
                if (vm.ShowODU_Fresh_ERV_XRZ_Date(vm.CurrentOutdoorDesign, out warningInfo))
                {
                    MessageBox.Show(warningInfo);
                }
                // Conditions are saved before the add or edit, so the file is updated even if the
                // second check below fails.
                WriteControlValue();

                if (isEdit)
                {
                    vm.EditOutdoor();
                    this.IsConfirm = true;
                }
                else
                {
                    // A new outdoor with an empty OutdoorName is neither added nor confirmed, yet
                    // the dialog still closes after the second check passes.
                    if (!string.IsNullOrEmpty(vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorName))
                    {
                        vm.AddOutdoor();
                        // Only a new outdoor moves the shared flow marker to BtnPiping; an edit
                        // leaves it unchanged.
                        PageConst.CurrentFlow = "BtnPiping";
                        this.IsConfirm = true;
                    }
                }

                // Runs after the outdoor has been added or edited and IsConfirm set, so a failure
                // here keeps the dialog open with those changes already applied.
                if (vm.CheckBeforeConfirm(msg, isEdit) == false)
                {
                    PageCommon.ShowEditOutdoorMsg(msg);

                    //XRZ出机提示的内容要跟正常的不一样
                    if (vm.CurrentOutdoorDesign.Is_Access_XRZ)
                    {
                        if (msg.m_Tips.Count(item => item.m_LangKey == "Error039") > 0)
                        {
                            UcOutDoorDesign.Confirm(sender, e);
                        }
                    }
                    return;
                }
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            // Reached after success and after a logged exception alike, so an exception closes the
            // dialog with IsConfirm holding whatever value it reached.
            Close();
        }

        #endregion

        /// <summary>
        /// Runs when the type combo selection changes. It rechecks whether confirm may be enabled,
        /// sets the water-system and XRZ buttons from type, series and JalsatoOutdoorName, then
        /// updates the condition groups and multi-series state. Exceptions are logged and the
        /// remaining steps skipped.
        /// </summary>
        private void CbOduType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Called with null arguments it changes no counter and only re-evaluates the
                // confirm button, since water-system errors count only for the HeatWater type.
                this.Outdoor_Error(null, null);

                // HeatWater ties the button to JalsatoOutdoorName; any other type shows it only
                // for a hot-water series. A null OutdoorSeries in the second test throws, and the
                // catch below logs it and skips the rest of the handler.
                if (vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorType.Name == "HeatWater")
                {

                    if (!string.IsNullOrEmpty(vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.JalsatoOutdoorName))
                        UcOutDoorDesign.BtnWaterSystemDesign.Visibility = System.Windows.Visibility.Visible;
                    else
                        UcOutDoorDesign.BtnWaterSystemDesign.Visibility = System.Windows.Visibility.Hidden;
                }
                else if (vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.m_ODUType.m_IsHotWater)
                {
                    UcOutDoorDesign.BtnWaterSystemDesign.Visibility = System.Windows.Visibility.Visible;
                }
                else 
                {
                    UcOutDoorDesign.BtnWaterSystemDesign.Visibility = System.Windows.Visibility.Hidden;
                }

                // A non-XRZ series hides the XRZ button; an XRZ series shows it only with a name
                // set and Process mode, and otherwise leaves it as it was.
                if (vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries != null && vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.IsXRZ)
                {
                    if (!string.IsNullOrEmpty(vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.JalsatoOutdoorName))
                    {
                        if (PageConst.ProjectDesignMode == SelectionDesignMode.Process)
                        {
                            UcOutDoorDesign.BtnXRZModelDesign.Visibility = System.Windows.Visibility.Visible;
                        }
                    }
                }
                else
                {
                    UcOutDoorDesign.BtnXRZModelDesign.Visibility = System.Windows.Visibility.Hidden;
                }
                // Condition groups are re-evaluated after the buttons, and
                // InitMultiSeriesSelection last, which also selects the manual tab.
                InitVALVAFENWaterCondition();
                InitMultiSeriesSelection();
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
        }

        /// <summary>
        /// Shared by radio buttons: the water-system button is shown only when the checked button's
        /// Name is RbWaterHeater and hidden for any other.
        /// </summary>
        private void RbWaterHeater_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton radioButton = sender as RadioButton;
            if (radioButton.Name == "RbWaterHeater")
            {
                UcOutDoorDesign.BtnWaterSystemDesign.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                UcOutDoorDesign.BtnWaterSystemDesign.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// Subscribes every model handler once, after InitControl. Child items added later are
        /// subscribed by the collection handlers (manual rows on Add and Replace, heating rooms on
        /// Add); items already present at load need the edit-mode loops below.
        /// </summary>
        private void RegisgerEvent()
        {
            vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.PropertyChanged += OutdoorBaseInfoModel_PropertyChanged;

            vm.CurrentOutdoorDesign.CoolingDesignCondition.PropertyChanged += DesignContext_PropertyChanged;
            vm.CurrentOutdoorDesign.HeatingDesignCondition.PropertyChanged += DesignContext_PropertyChanged;
            vm.CurrentOutdoorDesign.WaterDesignCondition.PropertyChanged += DesignContext_PropertyChanged;
            vm.CurrentOutdoorDesign.AltitudeDesignCondition.PropertyChanged += DesignContext_PropertyChanged;
            vm.CurrentOutdoorDesign.ManualSelectionBasicUnit.PropertyChanged += ManualSelectionBasicUnit_PropertyChanged;
            vm.CurrentOutdoorDesign.ManualSelectionBasicUnit.ManualSelectionBasicUnitCollection.CollectionChanged += ManualSelectionBasicUnitCollection_CollectionChanged;
            vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.PropertyChanged += MultiSeriesSelectionBasicUnit_PropertyChanged;
            vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.MultiSeriesBasicUnit.PropertyChanged += MultiSeriesBasicUnit_PropertyChanged;

            vm.CurrentOutdoorDesign.WaterSystemDesignModel.PropertyChanged += WaterSystemDesignModel_PropertyChanged;
            vm.CurrentOutdoorDesign.WaterSystemDesignModel.HotWaterModel.PropertyChanged += HotWaterModel_PropertyChanged;
            vm.CurrentOutdoorDesign.WaterSystemDesignModel.FloorHeatingModel.FloorHeatingCollection.CollectionChanged += FloorHeatingCollection_CollectionChanged;

            #region 新增模型
            vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.PropertyChanged += HRWaterSystemDesignModel_PropertyChanged;
            vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.PropertyChanged += HRHotWaterModel_PropertyChanged;
            vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.FloorHeatingModel.FloorHeatingCollection.CollectionChanged += HRFloorHeatingCollection_CollectionChanged;
            vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.FloorHeatingModel.PropertyChanged += FloorHeatingModel_PropertyChanged;
            #endregion

            // In edit mode the heating rooms, manual rows and multi-series unit already exist, so
            // they are subscribed here; a new design relies on the collection-changed handlers
            // above.
            if (isEdit)
            {
                foreach (HeatingRoomModel model in vm.CurrentOutdoorDesign.WaterSystemDesignModel.FloorHeatingModel.FloorHeatingCollection)
                {
                    model.PropertyChanged += model_PropertyChanged;
                }
                #region 新增模型
                foreach (HeatingRoomModel model in vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.FloorHeatingModel.FloorHeatingCollection)
                {
                    model.PropertyChanged += model_HRPropertyChanged;
                }
                #endregion

                foreach (OutdoorBasicUnit basicUnit in vm.CurrentOutdoorDesign.ManualSelectionBasicUnit.ManualSelectionBasicUnitCollection)
                {
                    basicUnit.PropertyChanged += basicUnit_PropertyChanged;
                }

                vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.MultiSeriesBasicUnit.PropertyChanged += MultiSeriesBasicUnit_PropertyChanged;
            }

        }

        /// <summary>
        /// Any change to the cooling, heating, water or altitude condition except the two humidity
        /// fields asks vm to recompute the outdoor and its basic list. Example: changing
        /// IndoorDryBulb recomputes; changing IndoorHumidity only resets the image selector.
        /// </summary>
        private void DesignContext_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            //不是相对湿度
            if (e.PropertyName != "IndoorHumidity" && e.PropertyName != "OutdoorHumidity")
            {
                vm.UpdateOutdoorInfo(isEdit, false, false);
                vm.GetOutdoorBasicList(isEdit);
            }

            UcOutDoorDesign.OutImg.SelectedIndex = 0;

        }

        /// <summary>
        /// Event-args form of the refresh: same recompute and connection-index update as the
        /// parameterless overload below, without InitMultiSeriesSelection.
        /// </summary>
        private void ConnectionIndoorCollection_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            vm.UpdateOutdoorInfo(isEdit, false, false);
            vm.GetOutdoorBasicList(isEdit);

            UpdateMaxConnectionIndex();
        }

        /// <summary>
        /// Run after every indoor move, by drag or button: recompute the outdoor, rebuild the max
        /// connection index list, then InitMultiSeriesSelection, which also selects the manual tab.
        /// </summary>
        private void ConnectionIndoorCollection_CollectionChanged()
        {
            vm.UpdateOutdoorInfo(isEdit, false, false);
            vm.GetOutdoorBasicList(isEdit);

            UpdateMaxConnectionIndex();
            InitMultiSeriesSelection();
        }

        /// <summary>
        /// Central cascade on OutdoorBaseInfoModel. Each branch refills the next list and assigns a
        /// value, so when those setters raise PropertyChanged this handler re-enters for the next
        /// level: m_RefrigerantType sets OutdoorType, OutdoorType sets Power, Power sets
        /// OutdoorSeries, and OutdoorSeries refreshes MaxConnectionIndex, which sets UpperBound.
        /// Exceptions are logged.
        /// </summary>
        private void OutdoorBaseInfoModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (e.PropertyName == "OutdoorType")
                {
                    // The power list is rebuilt for the new type and refrigerant and its first
                    // entry selected. An empty result leaves the list empty and Power unchanged,
                    // which the Power branch checks below.
                    vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.PowerCollection.Clear();
                    var result = vm.GetElectricSource(vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorType.Name, SelectorType.VRF,
                        vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.m_RefrigerantType);
                    foreach (string item in result)
                    {
                        vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.PowerCollection.Add(item);
                    }
                    if (vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.PowerCollection.Count > 0)
                    {
                        vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.Power = vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.PowerCollection[0];
                    }
                }

                //动力选择
                if (e.PropertyName == "Power")
                {
                    // With no power entries the handler stops here, skipping the series branch and
                    // the image reset at the end.
                    if (vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.PowerCollection.Count <= 0) return;
                    vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeriesCollection.Clear();
                    var result = vm.GetOutdoorSeries(vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorType.Name,
                        vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.Power, SelectorType.VRF, vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.m_RefrigerantType);
                    foreach (var item in result)
                    {
                        vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeriesCollection.Add(item);
                    }
                    // The series with the lowest DisplayOrder is selected. An empty series result
                    // makes the [0] index throw, which the outer catch logs.
                    vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries =
                        vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeriesCollection.OrderBy(p => p.DisplayOrder).ToList()[0];
                }
                //机组系列
                if (e.PropertyName == "OutdoorSeries")
                {

                    // Connection indexes come first, then the grid columns are rebuilt for the new
                    // ModuleCount and the multi-series unit is prepared before the multi-series
                    // list is requested.
                    UpdateMaxConnectionIndex();

                    InitManalSelectionList();
                    InitMultiSeriesSelection();

                    if (vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries != null)
                    {
                        // This call passes true as its first argument whatever isEdit holds.
                        vm.GetMultiSeriesList(true, vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.m_IsMultiSeriesSelection);
                    }
                    else
                    {
                        // With no series, the visibility updates, the tips and the image reset
                        // below are all skipped.
                        return;
                    }
                    //serice不为空并且是多联机热水或serice为空并且是动力选择的多联机热水
                    if ((vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries != null && vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.m_ODUType.m_IsHotWater) ||
                        vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorType.Name == "HeatWater")
                    {
                        if (!string.IsNullOrEmpty(vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.JalsatoOutdoorName))
                            UcOutDoorDesign.BtnWaterSystemDesign.Visibility = System.Windows.Visibility.Visible;
                        else
                            UcOutDoorDesign.BtnWaterSystemDesign.Visibility = System.Windows.Visibility.Hidden;
                    }
                    else
                    {
                        UcOutDoorDesign.BtnWaterSystemDesign.Visibility = System.Windows.Visibility.Hidden;
                    }                    
                    
                    // Leaving an XRZ series also unticks Is_Access_XRZ, hides the XRZ group and
                    // shows the condition group, so the XRZ part of confirm is not used
                    // afterwards.
                    if (vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries != null && vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.IsXRZ)
                    {
                        if (!string.IsNullOrEmpty(vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.JalsatoOutdoorName))
                        {
                            if (PageConst.ProjectDesignMode == SelectionDesignMode.Process)
                            {
                                UcOutDoorDesign.BtnXRZModelDesign.Visibility = System.Windows.Visibility.Visible;
                            }
                        }
                    }
                    else
                    {
                        UcOutDoorDesign.BtnXRZModelDesign.Visibility = System.Windows.Visibility.Hidden;
                        UcOutDoorDesign.Is_Access_XRZ.IsChecked = false;
                        UcOutDoorDesign.XRZ_Group.Visibility = System.Windows.Visibility.Hidden;
                        UcOutDoorDesign.Condition_Group.Visibility = System.Windows.Visibility.Visible;
                    }
                    // Runs after the line above, so a water type still ends with the air condition
                    // group hidden even though the non-XRZ branch just showed it.
                    InitVALVAFENWaterCondition();
                    // Tip001 is shown only while the manual tab is open; Tip002 whenever the
                    // series ID is 82 or 83.
                    if ((vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.SeriesID == 78 || vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.SeriesID == 79) &&
                        this.manualSelectionTab.Visibility == Visibility.Visible)
                    {
                        MessageBox.Show(LanguageHelper.GetControlLanguage("Tip001"));
                    }
                    if (vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.SeriesID == 82 || vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.SeriesID == 83)
                    {
                        MessageBox.Show(LanguageHelper.GetControlLanguage("Tip002"));
                    }
                }
                //室外机最大内机连接率
                if (e.PropertyName == "MaxConnectionIndex")
                {
                    // Skips MaxConnectionIndex changes raised while UpdateMaxConnectionIndex is
                    // filling the list, until its last item is in. Example with three items: a
                    // change after item 1 or 2 returns here; a change after item 3 passes because
                    // IstopUpdata is true, and clearing it below lets later changes through.
                    if (IstopUpdata == false && IsUseByUpdateMaxConnectionIndex)
                        return;

                    IstopUpdata = false;

                    vm.GetBoundList();
                    vm.GetBasicUnitList();
                    vm.UpdateOutdoorInfo(isEdit, false, false);

                    // Copying the index into UpperBound raises
                    // ManualSelectionBasicUnit_PropertyChanged, which reloads the outdoor basic
                    // list with the new bound.
                    vm.CurrentOutdoorDesign.ManualSelectionBasicUnit.UpperBound = vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.MaxConnectionIndex;
                }

                // An empty name hides both the water-system and XRZ buttons. A name with the
                // HeatWater type reloads water tanks, generators and heating rooms; a name with a
                // hot-water series loads the HR versions and calls vm.HRHWClear. For neither case
                // the water-system button keeps its previous visibility.
                if (e.PropertyName == "JalsatoOutdoorName")
                {
                    if (string.IsNullOrEmpty(vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.JalsatoOutdoorName))
                    {
                        UcOutDoorDesign.BtnWaterSystemDesign.Visibility = System.Windows.Visibility.Hidden;
                        UcOutDoorDesign.BtnXRZModelDesign.Visibility = System.Windows.Visibility.Hidden;
                    }
                    else
                    {
                        if (vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorType.Name == "HeatWater")
                        {
                            UcOutDoorDesign.BtnWaterSystemDesign.Visibility = System.Windows.Visibility.Visible;
                            vm.GetWaterTanks();
                            vm.GetGenerators();
                            vm.GetHeatingRooms();
                        }
                        else if (vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.m_ODUType.m_IsHotWater)
                        {
                            UcOutDoorDesign.BtnWaterSystemDesign.Visibility = System.Windows.Visibility.Visible;
                            vm.HRGetWaterTanks();
                            vm.HRGetGenerators();
                            vm.HRGetHeatingRooms();
                            vm.HRHWClear();
                        }


                        if (vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries != null && vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.IsXRZ)
                        {
                            if (PageConst.ProjectDesignMode == SelectionDesignMode.Process)
                            {
                                UcOutDoorDesign.BtnXRZModelDesign.Visibility = System.Windows.Visibility.Visible;
                            }
                            // Every name change on an XRZ series empties the connected XRZ
                            // collection, in any design mode.
                            vm.CurrentOutdoorDesign.ConnectionXRZCollection.Clear();
                        }
                    }


                }
                //出机对应的组合
                if (e.PropertyName == "m_BasicUnits")
                {
                    // When the units making up the selected outdoor change, the outdoor design
                    // control is initialized again against vm.
                    UcOutDoorDesign.InitControl(vm);
                }

                //制冷剂类型
                if (e.PropertyName == "m_RefrigerantType")
                {
                    // Changing refrigerant rebuilds the type list and selects its first entry,
                    // which starts the type, power and series cascade. An empty type list makes
                    // the [0] index throw and is logged. The not-connected display list is then
                    // rebuilt with a null filter, and m_RefrigerantTypeLast records the value just
                    // applied.
                    vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorTypeCollection.Clear();
                    var result = vm.GetOutdoorType(vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.m_RefrigerantType, true);
                    foreach (var item in result)
                    {
                        vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorTypeCollection.Add(item);
                    }
                    vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorType = vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorTypeCollection[0];

                    vm.CurrentOutdoorDesign.InitNotConnectionIndoorCollectionShow(null);
                    vm.m_RefrigerantTypeLast = vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.m_RefrigerantType;
                }
                // Reached for every property name unless a branch returned early.
                UcOutDoorDesign.OutImg.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
        }

        /// <summary>
        /// Rebuilds the connection index list for the current series and keeps the previous choice
        /// when it is still offered, otherwise picks the last entry. Example: previous "130" with
        /// new entries "100", "120", "150" gives "150"; previous "120" is kept. Nothing happens
        /// while the series list is empty, and an empty result makes the Count - 1 index -1, so the
        /// indexer throws.
        /// </summary>
        private void UpdateMaxConnectionIndex()
        {
            string maxIndex = vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.MaxConnectionIndex;
            if (vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeriesCollection.Count > 0)
            {
                this.vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.MaxConnectionIndexCollection.Clear();
                var result = vm.GetMaxConnectionIndex(
                    vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries, false);
                // Raised for the whole fill so MaxConnectionIndex changes during it are held back
                // by the guard in OutdoorBaseInfoModel_PropertyChanged.
                IsUseByUpdateMaxConnectionIndex = true;
                foreach (string item in result)
                {
                    vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.MaxConnectionIndexCollection.Add(item);
                    // The collection was cleared above, so its count reaches result.Count only on
                    // the last add, and IstopUpdata opens the guard exactly then.
                    if (vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.MaxConnectionIndexCollection.Count == result.Count)
                    {
                        IstopUpdata = true;
                    }
                }
                IsUseByUpdateMaxConnectionIndex = false;

                if (!vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.MaxConnectionIndexCollection.Contains(maxIndex))
                {
                    vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.MaxConnectionIndex =
                        vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.MaxConnectionIndexCollection[vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.MaxConnectionIndexCollection.Count - 1];
                }
                else
                {
                    // The old value is assigned again even when it is still valid, after the fill
                    // flag has been cleared.
                    vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.MaxConnectionIndex = maxIndex;
                }
            }
        }

        /// <summary>
        /// Guard flags shared by UpdateMaxConnectionIndex and the MaxConnectionIndex branch:
        /// IsUseByUpdateMaxConnectionIndex is true only during the list fill, and IstopUpdata is
        /// set at the last item and cleared once that branch has run.
        /// </summary>
        bool IstopUpdata = false;
        bool IsUseByUpdateMaxConnectionIndex = false;

        /// <summary>
        /// Each module series choice refills its own allowed unit list. Series 1 is always passed
        /// as the first argument, paired with itself for slot 1 or with the chosen series for slots
        /// 2 to 4, which also call vm.UpdateMultiSeriesList first. A null choice is ignored, and
        /// BasicUnit changes do nothing here.
        /// </summary>
        private void MultiSeriesSelectionBasicUnit_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ModuleSeries1")
            {
                if (vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.ModuleSeries1 != null)
                {
                    vm.GetMultiSeriesBasicUnitList(vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.ModuleSeries1, vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.ModuleSeries1, vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.AllowBasicUnitCollection1);
                }
            }
            else if (e.PropertyName == "ModuleSeries2")
            {
                if (vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.ModuleSeries2 != null)
                {
                    vm.UpdateMultiSeriesList(vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.ModuleSeries2);
                    vm.GetMultiSeriesBasicUnitList(vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.ModuleSeries1, vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.ModuleSeries2, vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.AllowBasicUnitCollection2);

                }
            }
            else if (e.PropertyName == "ModuleSeries3")
            {
                if (vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.ModuleSeries3 != null)
                {
                    vm.UpdateMultiSeriesList(vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.ModuleSeries3);

                    vm.GetMultiSeriesBasicUnitList(vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.ModuleSeries1, vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.ModuleSeries3, vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.AllowBasicUnitCollection3);
                }
            }
            else if (e.PropertyName == "ModuleSeries4")
            {
                if (vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.ModuleSeries4 != null)
                {
                    vm.UpdateMultiSeriesList(vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.ModuleSeries4);

                    vm.GetMultiSeriesBasicUnitList(vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.ModuleSeries1, vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.ModuleSeries4,
                        vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.AllowBasicUnitCollection4);
                }
            }
            else if (e.PropertyName.StartsWith("BasicUnit"))
            {

            }

        }

        /// <summary>
        /// Keeps the multi-series unit and the manual rows mutually exclusive. Choosing a BasicUnit
        /// updates the multi-series outdoor and ticks the unit; when IsChecked becomes true every
        /// manual row is unticked and vm recomputes from this unit. basicUnit_PropertyChanged does
        /// the reverse for manual rows.
        /// </summary>
        private void MultiSeriesBasicUnit_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OutdoorBasicUnit unit = sender as OutdoorBasicUnit;

            if (e.PropertyName.StartsWith("BasicUnit"))
            {
                vm.UpdateMultiOutdoorBasicInfo(unit, isEdit, false);
                unit.IsChecked = true;
            }
            else if (e.PropertyName == "IsChecked")
            {
                if (unit.IsChecked)
                {
                    foreach (OutdoorBasicUnit item in vm.CurrentOutdoorDesign.ManualSelectionBasicUnit.ManualSelectionBasicUnitCollection)
                    {
                        item.IsChecked = false;
                    }
                    vm.UpdateMultiOutdoorInfoByBasic(unit, isEdit, false);
                }
            }            
            
            UcOutDoorDesign.OutImg.SelectedIndex = 0;
        }

        /// <summary>
        /// Either bound change reloads the outdoor basic list; other properties of
        /// ManualSelectionBasicUnit are ignored.
        /// </summary>
        private void ManualSelectionBasicUnit_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "LowerBound")
            {
                vm.GetOutdoorBasicList(isEdit);
            }
            else if (e.PropertyName == "UpperBound")
            {
                vm.GetOutdoorBasicList(isEdit);
            }

        }

        /// <summary>
        /// 增加和删除未连接室内机手选组合
        /// </summary>
        private void ManualSelectionBasicUnitCollection_CollectionChanged(object sender,
                                                                  NotifyCollectionChangedEventArgs e)
        {
            // Keeps manual rows subscribed to basicUnit_PropertyChanged as the collection changes:
            // added rows and replacing rows are subscribed and replaced rows unsubscribed. Only
            // Add and Replace are acted on; other actions fall through the switch.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (OutdoorBasicUnit item in e.NewItems)
                    {
                        OutdoorBasicUnit unit = item;
                        unit.PropertyChanged += basicUnit_PropertyChanged;
                    }
                    break;
                case NotifyCollectionChangedAction.Replace:
                    foreach (OutdoorBasicUnit item in e.NewItems)
                    {
                        OutdoorBasicUnit unit = item;
                        unit.PropertyChanged += basicUnit_PropertyChanged;
                    }

                    if (e.OldItems != null)
                    {
                        foreach (OutdoorBasicUnit item in e.OldItems) //释放资源
                        {
                            OutdoorBasicUnit unit = item;
                            unit.PropertyChanged -= basicUnit_PropertyChanged;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Manual row handler. Choosing a BasicUnit updates the outdoor from that row and ticks it;
        /// ticking a row unticks the multi-series unit and recomputes from the row. Unticking does
        /// nothing, and other manual rows are not unticked here.
        /// </summary>
        private void basicUnit_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OutdoorBasicUnit unit = sender as OutdoorBasicUnit;

            if (e.PropertyName.StartsWith("BasicUnit"))
            {
                vm.UpdateOutdoorBasicInfo(unit, isEdit, false);
                unit.IsChecked = true;
            }
            else if (e.PropertyName == "IsChecked")
            {
                if (unit.IsChecked)
                {
                    vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.MultiSeriesBasicUnit.IsChecked = false;

                    vm.UpdateOutdoorInfoByBasic(unit, isEdit, false);


                }
            }

            UcOutDoorDesign.OutImg.SelectedIndex = 0;
        }

        /// <summary>
        /// Only the solar connection and floor heating toggles act: generators, then tanks, then
        /// total water consumption are recomputed in that order.
        /// </summary>
        private void WaterSystemDesignModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
           
            switch (e.PropertyName)
            {

                case "IsSolarPowerConnetion":
                case "IsSelectedFloorHeating":
                    vm.GetGenerators();
                    vm.GetWaterTanks();
                    vm.UpdateTotalWaterConsum();
                    break;

                default:

                    break;
            }
        }

        /// <summary>
        /// Plain hot-water model: people count or daily use updates total consumption, tank 1 or 2
        /// updates total volume, and a change to either total runs the satisfy check. When those vm
        /// updates raise the total properties, one input edit runs through both steps.
        /// </summary>
        private void HotWaterModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Mes msg = new Mes();
            switch (e.PropertyName)
            {
                case "PeopleNum":
                case "AvgDailyWater":
                    vm.UpdateTotalWaterConsum();

                    break;
                case "WaterTank1Model":
                case "WaterTank2Model":
                    vm.UpdateTotalWaterTankVolune();



                    break;
                case "TotalWaterTankVolune":
                case "TotalWaterConsum":

                    // The check is given null and msg stays the new empty instance, so the message
                    // area is updated from an empty Mes.
                    vm.CheckHotWaterSatifyDesign(null);
                    PageCommon.ShowEditOutdoorMsg(msg);
                    break;


            }
        }

        #region 新增模型
        /// <summary>
        /// Ticking or unticking floor heating or hot water re-evaluates the generator controls from
        /// both checkboxes, then updates the floor-heating or water-tank design. The solar toggle
        /// is ignored on this page.
        /// </summary>
        private void HRWaterSystemDesignModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            #region 界面
            bool isHeating;
            bool isWater;
            switch (e.PropertyName)
            {
                case "IsSolarPowerConnetion":
                    break;
                case "IsSelectedFloorHeating":
                    // The change comes from the bound CheckBox, which already holds the new value,
                    // so both CheckBoxes are passed as read.
                    isWater = UcHRWaterSytemDesign.ChkHotWater.IsChecked.Value;
                    isHeating = UcHRWaterSytemDesign.ChkFloorHeating.IsChecked.Value;
                    InitHWHRPage(isHeating, isWater);
                    vm.UpdateFloorHeatingDesign();
                    break;
                case "IsSelectedHotWater":
                    isWater = UcHRWaterSytemDesign.ChkHotWater.IsChecked.Value;
                    isHeating = UcHRWaterSytemDesign.ChkFloorHeating.IsChecked.Value;
                    InitHWHRPage(isHeating, isWater);
                    vm.UpdateWaterTankDesign();

                    break;
                default:
                    break;
            }
            #endregion
        }

        /// <summary>
        /// Hot-water recovery model. A tank model or its typed volume changing recomputes total
        /// tank volume, resyncs the volume boxes through OtherWTIsVisible, updates the generator
        /// and runs the single-tank check. Floor-heating load edits and the heating total update
        /// load totals and the generator instead.
        /// </summary>
        private void HRHotWaterModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Mes msg = new Mes();
            switch (e.PropertyName)
            {
                case "PeopleNum":
                case "AvgDailyWater":
                    vm.UpdateTotalHRWaterConsum();
                    break;
                case "WaterTank1Model":
                case "WaterTank2Model":
                case "WaterTank3Model":
                case "WaterTank4Model":
                case "WaterTank5Model":
                case "WaterTank6Model":
                    #region OtherWT
                    vm.UpdateTotalHRWaterTankVolune();
                    OtherWTIsVisible();
                    #endregion
                    vm.UpdateGenerator();

                    // Returning on a failed check ends the handler just as break does, because
                    // nothing follows the switch.
                    if (!vm.checkOneWaterTank(null))
                    {
                        return;
                    }
                    break;
                case "oWT1Value":
                case "oWT2Value":
                case "oWT3Value":
                case "oWT4Value":
                case "oWT5Value":
                case "oWT6Value":
                    #region OtherWT
                    vm.UpdateTotalHRWaterTankVolune();
                    OtherWTIsVisible();
                    #endregion
                    vm.UpdateGenerator();

                    if (!vm.checkOneWaterTank(null))
                    {
                        return;
                    }
                    break;
                // A change of total consumption recomputes that total again, resyncs the volume
                // boxes and the generator, then updates the message area from the empty msg.
                case "TotalWaterConsum":
                    vm.UpdateTotalHRWaterConsum();
                    #region OtherWT
                    OtherWTIsVisible();
                    #endregion
                    vm.UpdateGenerator();
                    PageCommon.ShowEditOutdoorMsg(msg);
                    break;
                // Each typed floor-heating load updates the total heating load and the generator;
                // msg is passed to the single floor-heating check here.
                case "oFL1Value":
                case "oFL2Value":
                case "oFL3Value":
                case "oFL4Value":
                case "oFL5Value":
                case "oFL6Value":
                    vm.UpdateHRTotalLoadOfHeating();
                    vm.UpdateGenerator();
                    if (!vm.checkOneFloorHeating(msg))
                    {
                        return;
                    }
                    break;
                case "TotalFloorHeatingConsum":
                    vm.UpdateToTalHeatingDesign();
                    vm.UpdateGenerator();
                    break;
            }

        }
        #endregion

        private void FloorHeatingModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Mes msg = new Mes();
            switch (e.PropertyName)
            {
                case "TotalLoadOfHeating":
                    break;
            }
        }

        #region 地暖

        /// <summary>
        /// Any change to the rooms list recomputes the total heating load; added rooms get
        /// model_PropertyChanged so their own edits recompute it too. The design check then fills a
        /// new Mes and shows it in the message area.
        /// </summary>
        private void FloorHeatingCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            vm.UpdateTotalLoadOfHeating();
           
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (HeatingRoomModel model in e.NewItems)
                {
                    model.PropertyChanged += model_PropertyChanged;
                }
            }
            Mes msg = new Mes();
            vm.CheckFloorHeatingSatifyDesign(msg);
            PageCommon.ShowEditOutdoorMsg(msg);
        }

        #region 新增模型

        /// <summary>
        /// Same as above for the hot-water recovery page, using the HR totals, the HR check and
        /// model_HRPropertyChanged for added rooms.
        /// </summary>
        private void HRFloorHeatingCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            vm.UpdateHRTotalLoadOfHeating();

            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (HeatingRoomModel model in e.NewItems)
                {
                    model.PropertyChanged += model_HRPropertyChanged;
                }
            }
            Mes msg = new Mes();
            vm.CheckHRFloorHeatingSatifyDesign(msg);
            PageCommon.ShowEditOutdoorMsg(msg);
        }
        #endregion

        /// <summary>
        /// Any property change on a plain-page room recomputes the total heating load and checks
        /// that one room's load.
        /// </summary>
        private void model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            vm.UpdateTotalLoadOfHeating();
            HeatingRoomModel model = sender as HeatingRoomModel;
            vm.CheckHeatLoadSatifyDesign(model);
        }

        #region 新增模型

        /// <summary>
        /// Room on the recovery page: the HR total is recomputed, and the same per-room load check
        /// as the plain page is run.
        /// </summary>
        private void model_HRPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            vm.UpdateHRTotalLoadOfHeating();
            HeatingRoomModel model = sender as HeatingRoomModel;
            vm.CheckHeatLoadSatifyDesign(model);
        }
        #endregion
        #endregion

        #region Error

        /// <summary>
        /// Live counts of validation errors from the outdoor fields and the water-system fields;
        /// each Added event adds one and any other action removes one.
        /// </summary>
        private int countOutdoorError = 0;
        private int countWaterSystemError = 0;

        /// <summary>
        /// Null arguments only re-evaluate the button, as CbOduType_SelectionChanged does.
        /// Water-system errors block confirm here only when the type is HeatWater.
        /// </summary>
        private void Outdoor_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e != null)
            {
                if (e.Action == ValidationErrorEventAction.Added)
                {
                    countOutdoorError++;
                }
                else
                {
                    countOutdoorError--;
                }
            }
            // && binds tighter than ||, so this reads: outdoor errors, or HeatWater with
            // water-system errors.
            if (countOutdoorError > 0 || 
                vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorType.Name == "HeatWater" && countWaterSystemError > 0)
            {
                this.BtnConfirmOutdoor.IsEnabled = false;
            }
            else
            {
                this.BtnConfirmOutdoor.IsEnabled = true;
            }
        }

        /// <summary>
        /// Unlike Outdoor_Error, water-system errors block confirm here whatever the type. Example:
        /// one water error and a non-HeatWater type: this handler disables the button, but a later
        /// Outdoor_Error call enables it again; whichever handler runs last decides.
        /// </summary>
        private void WaterSystem_Error(object sender, ValidationErrorEventArgs e)
        {

            if (e.Action == ValidationErrorEventAction.Added)
            {
                countWaterSystemError++;
            }
            else
            {
                countWaterSystemError--;
            }

            if (countWaterSystemError > 0 || countOutdoorError > 0)
            {
                this.BtnConfirmOutdoor.IsEnabled = false;
            }
            else
            {
                this.BtnConfirmOutdoor.IsEnabled = true;
            }
        }

        #endregion

        #region Left and Right

        private void LbIndoorNotConnect_PreviewMouseMove_1(object sender, MouseEventArgs e)
        {
        }

        private void dgForOutdoorUnitList_PreviewMouseMove(object sender, MouseEventArgs e)
        {

        }

        private void LbIndoorNotConnect_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void LbIndoorNotConnect_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {

        }

        /// <summary>
        /// Stops the list from keeping the wheel: the event is marked handled and a copy is raised
        /// on the list's parent, so the enclosing element scrolls instead. The Handled check skips
        /// events another handler already took.
        /// </summary>
        private void LbIndoorNotConnect_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            try
            {
                if (e.Handled)
                {
                    return;
                }

                e.Handled = true;
                var eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
                eventArg.RoutedEvent = MouseWheelEvent;
                eventArg.Source = sender;

                var parent = ((Control)sender).Parent as UIElement;
                parent.RaiseEvent(eventArg);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region InitPage

        private void UcOutDoorDesign_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Enables or disables all six generator controls and all six GDropForOdu controls
        /// together: enabled when either flag is true, disabled only when both are false. The
        /// non-short-circuit | evaluates both flags, which makes no difference for plain bools.
        /// </summary>
        public void InitHWHRPage(bool isHeating, bool isWater)
        {
            if (isHeating | isWater)
            {
                UcHRWaterSytemDesign.hwGenerator1.IsEnabled = true;
                UcHRWaterSytemDesign.hwGenerator2.IsEnabled = true;
                UcHRWaterSytemDesign.hwGenerator3.IsEnabled = true;
                UcHRWaterSytemDesign.hwGenerator4.IsEnabled = true;
                UcHRWaterSytemDesign.hwGenerator5.IsEnabled = true;
                UcHRWaterSytemDesign.hwGenerator6.IsEnabled = true;
                UcHRWaterSytemDesign.GDropForOdu1.IsEnabled = true;
                UcHRWaterSytemDesign.GDropForOdu2.IsEnabled = true;
                UcHRWaterSytemDesign.GDropForOdu3.IsEnabled = true;
                UcHRWaterSytemDesign.GDropForOdu4.IsEnabled = true;
                UcHRWaterSytemDesign.GDropForOdu5.IsEnabled = true;
                UcHRWaterSytemDesign.GDropForOdu6.IsEnabled = true;
            }
            else
            {
                UcHRWaterSytemDesign.hwGenerator1.IsEnabled = false;
                UcHRWaterSytemDesign.hwGenerator2.IsEnabled = false;
                UcHRWaterSytemDesign.hwGenerator3.IsEnabled = false;
                UcHRWaterSytemDesign.hwGenerator4.IsEnabled = false;
                UcHRWaterSytemDesign.hwGenerator5.IsEnabled = false;
                UcHRWaterSytemDesign.hwGenerator6.IsEnabled = false;
                UcHRWaterSytemDesign.GDropForOdu1.IsEnabled = false;
                UcHRWaterSytemDesign.GDropForOdu2.IsEnabled = false;
                UcHRWaterSytemDesign.GDropForOdu3.IsEnabled = false;
                UcHRWaterSytemDesign.GDropForOdu4.IsEnabled = false;
                UcHRWaterSytemDesign.GDropForOdu5.IsEnabled = false;
                UcHRWaterSytemDesign.GDropForOdu6.IsEnabled = false;
            }
        }


        #endregion

        /// <summary>
        /// Collects the m_strModel of every basic unit of the selected outdoor and asks VmSubmittal
        /// for a submittal preview. On success nothing more happens here; on failure the localized
        /// result message is shown with each failed rating below it. Without base info or basic
        /// units the W40003 message is shown; an empty unit list still reaches PreviewSubmittal.
        /// </summary>
        private void SubmittalBtn_Click(object sender, RoutedEventArgs e)
        {
            if (vm.CurrentOutdoorDesign.OutdoorBaseInfoModel != null && vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.m_BasicUnits != null)
            {
                List<string> selctedODUList = new List<string>();
                foreach (var item in vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.m_BasicUnits)
                {
                    selctedODUList.Add(item.m_strModel);
                }
                var failureRatingList = new List<string>();
                string resultMesage;
                bool canPreviewSubmmital1 = VmSubmittal.PreviewSubmittal("ODU", selctedODUList, failureRatingList, out resultMesage);

                if (canPreviewSubmmital1)
                {
                }
                else
                {
                    string failureList = "";
                    foreach (var item in failureRatingList)
                    {
                        // Each failure starts on its own line. Example: failures "A" and "B"
                        // produce the message text followed by "\nA\nB".
                        failureList += "\n" + item;
                    }
                    MessageBox.Show(LanguageHelper.GetControlLanguage(resultMesage) + failureList);
                }
            }
            else
            {
                MessageBox.Show(LanguageHelper.GetControlLanguage("W40003"));
            }
        }

        /// <summary>
        /// Walks up the visual tree starting with current itself and returns the first element of
        /// type T, or null when the root is passed without a match. Used to find the ListViewItem
        /// that holds a clicked checkbox.
        /// </summary>
        private static T FindAncestor<T>(DependencyObject current) where T : DependencyObject
        {
            while (current != null)
            {
                T ancestor = current as T;

                if (ancestor != null)
                    return ancestor;

                current = VisualTreeHelper.GetParent(current);
            }

            return null;
        }
        /// <summary>
        /// Applies a checkbox click to the whole multi-selection: if the clicked row is among the
        /// selected items of LbNotConnectIndoor or DevList, every selected BaseIndoor in that list
        /// gets the same IsSelected. A row outside the selection gets no extra changes here.
        /// </summary>
        private void SetListViewSelectedItemsCheckStatus(ListViewItem viewItem, bool status)
        {
            if (viewItem != null && this.LbNotConnectIndoor.SelectedItems.Contains(viewItem.DataContext))
            {
                foreach (object item in this.LbNotConnectIndoor.SelectedItems)
                {
                    BaseIndoor baseIndoor = item as BaseIndoor;
                    if (baseIndoor != null)
                    {
                        baseIndoor.IsSelected = status;
                    }
                }
            }
            if (viewItem != null && this.DevList.SelectedItems.Contains(viewItem.DataContext))
            {
                foreach (object item in this.DevList.SelectedItems)
                {
                    BaseIndoor baseIndoor = item as BaseIndoor;
                    if (baseIndoor != null)
                    {
                        baseIndoor.IsSelected = status;
                    }
                }
            }
        }

        /// <summary>
        /// While a move button runs, _isSyncing is true and these handlers return at once, so the
        /// IsSelected resets made by the move do not spread to other selected rows.
        /// </summary>
        private void SysIDUChecked_Checked(object sender, RoutedEventArgs e)
        {
            if (_isSyncing) return;
            ListViewItem viewItem = FindAncestor<ListViewItem>((CheckBox)sender);
            SetListViewSelectedItemsCheckStatus(viewItem, true);
        }

        private void SysIDUChecked_Unchecked(object sender, RoutedEventArgs e)
        {
            if (_isSyncing) return;
            ListViewItem viewItem = FindAncestor<ListViewItem>((CheckBox)sender);
            SetListViewSelectedItemsCheckStatus(viewItem, false);
        }

        private void DevList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// The detail panel shows the selected not-connected unit, or the placeholder indoor when
        /// the selection is empty or not a BaseIndoor.
        /// </summary>
        private void LbNotConnectIndoor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.UcIduDetail.DataContext = this.LbNotConnectIndoor.SelectedItem as BaseIndoor ?? CurrentSelectIndoor;
        }

        /// <summary>
        /// Sets the checkbox in the row for dataItem. A row with no generated container, such as
        /// one virtualized out of view, returns without change; otherwise the first CheckBox found
        /// in the row's visual tree is set.
        /// </summary>
        private void UpdateCheckBox(ListView listView, object dataItem, bool isChecked)
        {
            ListViewItem listViewItem = listView.ItemContainerGenerator.ContainerFromItem(dataItem) as ListViewItem;
            if (listViewItem == null) return;

            CheckBox checkBox = FindVisualChild<CheckBox>(listViewItem);
            if (checkBox != null)
                checkBox.IsChecked = isChecked;
        }

        /// <summary>
        /// Depth-first search: each child is tested before its descendants and before later
        /// siblings, and the first T found at any depth is returned, or null.
        /// </summary>
        private static T FindVisualChild<T>(DependencyObject parent)
            where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);

                T result = child as T;
                if (result != null) return result;

                result = FindVisualChild<T>(child);
                if (result != null) return result;
            }
            return null;
        }

        /// <summary>
        /// Rebuilds the not-connected display list with the search box text as filter; the other
        /// callers pass null.
        /// </summary>
        private void UnConnectedIDUSeach_Click(object sender, RoutedEventArgs e)
        {
            vm.CurrentOutdoorDesign.InitNotConnectionIndoorCollectionShow(this.SearchText.Text);
        }

        //上移
        private void AddToRight_Click(object sender, RoutedEventArgs e)
        {
            // Moves every selected connected unit back to the not-connected side, clearing
            // IsSelected on each as it goes. Selections are collected first, so the enumeration of
            // ConnectionIndoorCollection is finished before RemoveIduToUnContectedList changes it;
            // the display list is then rebuilt without a filter.
            _isSyncing = true;
            try
            {
                var isHidSelectList = new List<BaseIndoor>();
                foreach (var item in vm.CurrentOutdoorDesign.ConnectionIndoorCollection)
                {
                    BaseIndoor indoor;
                    if (item != null && (indoor = item).IsSelected)
                    {
                        indoor.IsSelected = false;
                        isHidSelectList.Add(indoor);
                    }
                }
                if (isHidSelectList.Count > 0)
                {
                    RemoveIduToUnContectedList(isHidSelectList);
                    vm.CurrentOutdoorDesign.InitNotConnectionIndoorCollectionShow(null);
                }
            }
            finally
            {
                _isSyncing = false;
            }
        }

        //下移
        private void AddToLeft_Click(object sender, RoutedEventArgs e)
        {
            // Moves the selected units of the filtered display list to the connected side under
            // the 30-unit and double-chiller rules of AddIduToConnectionIndoorCollection. The list
            // is collected first because that method removes moved units from
            // NotConnectionIndoorCollectionShow.
            _isSyncing = true;

            try
            {
                var isNotHidSelectList = new List<BaseIndoor>();
                foreach (var item in vm.CurrentOutdoorDesign.NotConnectionIndoorCollectionShow)
                {
                    BaseIndoor indoor;
                    if (item != null && (indoor = item).IsSelected)
                    {
                        indoor.IsSelected = false;
                        isNotHidSelectList.Add(indoor);
                    }
                }
                if (isNotHidSelectList.Count > 0) AddIduToConnectionIndoorCollection(isNotHidSelectList);
            }
            finally
            {
                _isSyncing = false;
            }
        }

        //全部上移
        private void AddAllToRight_Click(object sender, RoutedEventArgs e)
        {
            // Moves every connected unit back to the not-connected side, skipping null entries,
            // then rebuilds the display list without a filter.
            _isSyncing = true;
            try
            {
                var isNotHidList = new List<BaseIndoor>();
                foreach (var item in vm.CurrentOutdoorDesign.ConnectionIndoorCollection)
                {
                    BaseIndoor indoor;
                    if (item != null)
                    {
                        indoor = item;
                    }
                    else
                    {
                        continue;
                    }
                    indoor.IsSelected = false;
                    isNotHidList.Add(indoor);
                }

                if (isNotHidList.Count > 0)
                {
                    RemoveIduToUnContectedList(isNotHidList);
                    vm.CurrentOutdoorDesign.InitNotConnectionIndoorCollectionShow(null);
                }
            }
            finally
            {
                _isSyncing = false;
            }
        }

        //全部下移
        private void AddAllToLeft_Click(object sender, RoutedEventArgs e)
        {
            // Moves every unit in NotConnectionIndoorCollectionShow, the filtered list, not the
            // full not-connected collection, so with a search filter active only the matching
            // units are offered for connection.
            _isSyncing = true;
            try
            {
                var isHidList = new List<BaseIndoor>();
                foreach (var item in vm.CurrentOutdoorDesign.NotConnectionIndoorCollectionShow)
                {
                    BaseIndoor indoor;
                    if (item != null)
                    {
                        indoor = item;
                    }
                    else
                    {
                        continue;
                    }
                    indoor.IsSelected = false;
                    isHidList.Add(indoor);
                }

                if (isHidList.Count > 0) AddIduToConnectionIndoorCollection(isHidList);
            }
            finally
            {
                _isSyncing = false;
            }
        }
        
        /// <summary>
        /// Button counterpart of dgForOutdoorUnitList_Drop with the same rules: skip units already
        /// connected, a double-chiller unit only into an empty list, normal units only while no
        /// double-chiller unit is connected. Normal units also leave the display list;
        /// double-chiller units leave only the full not-connected collection.
        /// </summary>
        private void AddIduToConnectionIndoorCollection(List<BaseIndoor> indoorList)
        {
            bool isNum = false;
            bool isGOT30SelectIndoor = false;
            bool isTwoChiller = false;

            // An empty list skips the refresh, and isNum stays false, so no count message can
            // follow.
            if (indoorList.Count > 0)
            {
                //最大只能选30个室内机
                if (vm.CurrentOutdoorDesign.ConnectionIndoorCollection.Count <= 30)
                {
                    isNum = true;
                }

                foreach (BaseIndoor indoor in indoorList)
                {
                    if (!vm.CurrentOutdoorDesign.ConnectionIndoorCollection.Contains(indoor))
                    {
                        if (indoor.IsDoubleChiller == true)
                        {
                            if (vm.CurrentOutdoorDesign.ConnectionIndoorCollection.Count == 0)
                            {
                                vm.CurrentOutdoorDesign.ConnectionIndoorCollection.Add(indoor);
                                vm.CurrentOutdoorDesign.NotConnectionIndoorCollection.Remove(indoor);
                            }
                            else
                            {
                                isTwoChiller = true;
                            }
                        }
                        else
                        {
                            // Example: with one double-chiller unit already connected, every
                            // normal unit in the batch is refused and the W30062 message is shown
                            // once after the loop.
                            if (vm.CurrentOutdoorDesign.ConnectionIndoorCollection.FirstOrDefault(item => item.IsDoubleChiller == true) == null)
                            {
                                vm.CurrentOutdoorDesign.ConnectionIndoorCollection.Add(indoor);
                                // Normal units are removed from the full not-connected collection
                                // and from the filtered NotConnectionIndoorCollectionShow, the list
                                // the user picked them from.
                                vm.CurrentOutdoorDesign.NotConnectionIndoorCollection.Remove(indoor);
                                vm.CurrentOutdoorDesign.NotConnectionIndoorCollectionShow.Remove(indoor);
                            }
                            else
                            {
                                isTwoChiller = true;
                            }
                        }

                    }
                }

                ConnectionIndoorCollection_CollectionChanged();
            }

            // As in the drop handler, the count message fires only when this batch crossed from 30
            // or fewer to more than 30; the units added stay connected.
            if (vm.CurrentOutdoorDesign.ConnectionIndoorCollection.Count > 30)
            {
                isGOT30SelectIndoor = true;
            }

            if (isNum && isGOT30SelectIndoor)
            {
                //提示"最多添加30个室内机！"
                MessageBox.Show(LanguageHelper.GetControlLanguage("W14071"));
            }

            if (isTwoChiller)
            {
                //双冷凝水盘同一组合只允许选择1台
                MessageBox.Show(LanguageHelper.GetControlLanguage("W30062"));//提示"双冷凝水盘同一组合只允许选择1台"
            }
        }

        /// <summary>
        /// Adds each unit to the full not-connected collection when missing, then removes it from
        /// the connected collection, where a unit that is absent is simply not found. The display
        /// list is not rebuilt here; both callers do that afterwards.
        /// </summary>
        private void RemoveIduToUnContectedList(List<BaseIndoor> indoorList)
        {
            foreach (var indoor in indoorList)
            {
                if (!vm.CurrentOutdoorDesign.NotConnectionIndoorCollection.Contains(indoor))
                {
                    vm.CurrentOutdoorDesign.NotConnectionIndoorCollection.Add(indoor);
                }

                this.vm.CurrentOutdoorDesign.ConnectionIndoorCollection.Remove(indoor);
            }
            this.ConnectionIndoorCollection_CollectionChanged();
        }
        /// <summary>
        /// True only inside the four move-button handlers, reset in their finally blocks; read by
        /// the checkbox handlers to ignore changes the moves make.
        /// </summary>
        private bool _isSyncing = false;
    }
}
