/*
 * Edits one outdoor unit design held in the view model's CurrentOutdoorDesign, either a new unit
 * for the canvas or an existing one. The constructor loads default design conditions from
 * OutdoorDesignCondition.xml for a new unit. BaseWindow_Loaded then binds the window, wires the
 * user-control buttons and builds the selection lists, and only after that subscribes to the many
 * PropertyChanged and CollectionChanged events of the design's sub-models. From then on each edit
 * re-runs view-model queries, drag and drop moves indoor units between the not-connected and
 * connected collections, and two validation-error counters enable or disable the confirm button.
 * Confirm writes the conditions back to the XML file and asks the view model to add or edit the
 * canvas unit.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using VRFModel.Common;
using VRFModel.Enum;
using VRFSelector.Common;
using VRFSelector.Model;
using VRFSelector.View.DragDropStyle;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Model;
using VRFSelector.ViewModel.Model.OutdoorModel;
using VRFSelectionLogic;
using VRFCommon;
using VRFCommon.Units;
using System.Windows.Documents;

namespace VRFSelector.View.Dialog
{
    /// <summary>
    /// WinOutdoorEditToCanvas.xaml 的交互逻辑
    /// </summary>
    public partial class WinOutdoorEditToCanvas : BaseWindow
    {        
        private VmWecome vmWecome = VmWecome.GetInstance();

        /// <summary>
        /// View model passed to the constructor; its CurrentOutdoorDesign becomes the window's
        /// DataContext and is the source of every sub-model this window subscribes to.
        /// </summary>
        private VmOutdoor vm;

        /// <summary>
        /// 水系统验证类
        /// </summary>
        private HotWaterSelectHelper hotWaterSelectHelper;

        /// <summary>
        /// Set only inside the two PreviewMouseMove handlers while DoDragDrop runs, and reset to
        /// null when it returns; OnQueryContinueDrag refreshes it during that time.
        /// </summary>
        private AdornerLayer mAdornerLayer = null;

        /// <summary>
        /// Reads OutdoorDesignCondition.xml, serves the keyed SelectData lookups in
        /// InitControlValue, and takes the WriteData values that WriteXML saves back to the same
        /// file.
        /// </summary>
        private XmlHelper xml = new XmlHelper();
        /// <summary>
        /// Holds the DataSet returned by ReadXML; it is reloaded in the constructor's edit branch
        /// and again in InitControlValue.
        /// </summary>
        private DataSet ds= new DataSet();
        /// <summary>
        /// True when an existing canvas unit is being edited. It decides whether defaults are
        /// loaded, is passed to most view-model queries, chooses EditCanvasOutdoor or
        /// AddCanvasOutdoor on confirm, and makes RegisgerEvent wire items that already exist.
        /// </summary>
        private bool isEdit = false;
      

        /// <summary>
        /// 当前选中的室内机
        /// </summary>
        private BaseIndoor CurrentSelectIndoor;
        /// <summary>
        /// OEM configuration singleton; the constructor reads it once to decide whether the
        /// submittal panel is shown.
        /// </summary>
        private VRFCommon.OEMConfigManager.ConfigInfo configInfo;
        public WinOutdoorEditToCanvas(VmOutdoor _vm, bool _isEdit = false)
        {
            // InitializeComponent has to run before the next lines, because named elements such as
            // TxtOutdoorMsg and SubmittalPanel are null until then.
            configInfo = VRFCommon.OEMConfigManager.ConfigInfo.GetInstance();
            InitializeComponent();
            // Publishes this window's message element through the static PageConst holder so that
            // code outside the window can reach it.
            PageConst.TxtEditOduMsg = this.TxtOutdoorMsg;
            LanguageHelper.GetElement(this);
            vm = _vm;
            isEdit = _isEdit;
            // The same BaseIndoor instance stays in place for the window's lifetime. UcIduDetail
            // is bound to it in InitControl, and the list selection handler copies values into it
            // rather than replacing it. InitIndoorList also reads its Units, so it must exist
            // before the Loaded event.
            CurrentSelectIndoor = new BaseIndoor();
            // A new unit gets its temporary XRZ list reset, a name generated by the view model,
            // and the default conditions stored in the XML file.
            if (!isEdit)
            {
                vm.InitListXRZtemp();
                vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.Name = vm.CreateIndName();
                InitControlValue();
            }
            else
            {
                // In edit mode the file is only read into ds, and the design conditions already on
                // the model are kept as they are.
                ds = xml.ReadXML("OutdoorDesignCondition.xml");                
            }
            #region 根据OEM配置来显示和隐藏
            // The submittal panel shows only when the project area is Asia and the OEM
            // configuration enables it. In every other area it stays collapsed whatever the
            // configuration says.
            if (PageConst.ProjectHelper.GetCurrArea() == Area.Asia)
            {
                if (configInfo.getShowSubmittal())
                {
                    SubmittalPanel.Visibility = Visibility.Visible;
                }
                else
                {
                    SubmittalPanel.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                SubmittalPanel.Visibility = Visibility.Collapsed;
            }
            #endregion

        }
        #region 事件

        /// <summary>
        /// Later事件:窗体的一些控件初始化操作
        /// </summary>
        private void InitControl()
        {
            // Runs once from BaseWindow_Loaded. The buttons inside the user controls get their
            // handlers here with +=, so a second call would attach each handler again. The manual
            // selection button is wired but is collapsed at once.
            UcOutDoorDesign.BtnManualSelection.Click += ManualSelection_Click;
            UcOutDoorDesign.BtnManualSelection.Visibility = Visibility.Collapsed;
            UcOutDoorDesign.BtnWaterSystemDesign.Click += BtnWaterSystemDesign_Click;
            UcWaterSytemDesign.BtnOutdoorUnitDeisgn.Click += BtnOutdoorUnitDeisgn_Click;
            UcHRWaterSytemDesign.BtnOutdoorUnitDeisgn.Click += BtnHROutdoorUnitDeisgn_Click;

            // Column setup and the visibility of the water and XRZ buttons come first, from the
            // Jalsato name; the handlers for type and series changes later refine those buttons.
            InitIndoorList();
            InitManalSelectionList();
            InitWaterSystem();
            InitXRZSystem();
            InitVALVAFENWaterCondition();

            // The view model builds the bound lists before the user controls are initialised
            // against it; GetOutdoorBasicList receives isEdit so it can treat an existing design
            // differently.
            vm.GetBoundList();
            vm.GetBasicUnitList();
            vm.GetOutdoorBasicList(isEdit);

            this.UcIduDetail.DataContext = CurrentSelectIndoor;
            // The static pressure range shown in CurrentOutdoorShow is copied into the design
            // before UcOutDoorDesign gets the design as DataContext. For a new unit this replaces
            // the value InitControlValue loaded from the XML file.
            vm.CurrentOutdoorDesign.OutdoorSelectionModel.StaticPresureRange = vm.CurrentOutdoorShow.OutdoorSelectionModel.StaticPresureRange;
            UcOutDoorDesign.DataContext = vm.CurrentOutdoorDesign;

            // After the user control has been initialised with the view model, the first outdoor
            // image is selected; most handlers below reset it to index 0 in the same way.
            UcOutDoorDesign.InitControl(vm);
            this.UcOutDoorDesign.OutImg.SelectedIndex = 0;
            UcWaterSytemDesign.InitControl(vm);
            UcHRWaterSytemDesign.InitControl(vm);

            // Multi-series lists are built last, using the current series' multi-series flag and
            // whether this is an edit.
            vm.GetMultiSeriesList(this.isEdit, vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.m_IsMultiSeriesSelection);
        }

        /// <summary>
        /// 初始化已连接室内机列表的列。
        /// </summary>
        private void InitIndoorList()
        {
            // Five text columns for the connected-indoor grid: name, model and three load columns.
            // The load columns also receive the power unit string from CurrentSelectIndoor.Units.
            // The string codes are passed to DataGridColumnModel as they stand.
            ObservableCollection<DataGridColumnModel> costomColumn = new ObservableCollection<DataGridColumnModel>()
            {
                 new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13001", "Name", "1", "W13002"),
                 new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13005", "Model", "1", "W13006"),
                 new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13011", $"MakeColdDesignLoad", "1",CurrentSelectIndoor.Units.PowerUnitStr, "W13012"),
                 new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13019", $"MakeHotDesignLoad", "1",CurrentSelectIndoor.Units.PowerUnitStr, "W13020"),
                 new DataGridColumnModel(DataGridColumnEnum.DataGridTextColumn, "W13015", $"HotDesignLoad", "1",CurrentSelectIndoor.Units.PowerUnitStr, "W13016")
            };
            // DataGridHelper builds the actual columns of dgForOutdoorUnitList from the column
            // models.
            DataGridHelper.CreateColumns(costomColumn, this.dgForOutdoorUnitList);
        }

        private void InitManalSelectionList()
        {
        }

        private void InitXRZSystem()
        {
            // The XRZ design button depends only on whether a Jalsato outdoor name is set. The
            // series IsXRZ check is applied later, in CbOduType_SelectionChanged and on
            // OutdoorSeries changes.
            if (!string.IsNullOrEmpty(vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.JalsatoOutdoorName))
            {
                UcOutDoorDesign.BtnXRZModelDesign.Visibility = Visibility.Visible;
            }
            else
            {
                UcOutDoorDesign.BtnXRZModelDesign.Visibility = Visibility.Collapsed;
            }
        }

        private void InitWaterSystem()
        {
            // Initial water-system button visibility follows the same Jalsato-name rule; the type
            // and series handlers later add the HeatWater and hot-water checks.
            if (!string.IsNullOrEmpty(vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.JalsatoOutdoorName))
            {
                UcOutDoorDesign.BtnWaterSystemDesign.Visibility = Visibility.Visible;
            }
            else
            {
                UcOutDoorDesign.BtnWaterSystemDesign.Visibility = Visibility.Collapsed;
            }
        }

        private void InitVALVAFENWaterCondition()
        {
        }

        private void InitMultiSeriesSelection()
        {
            // For a multi-series outdoor series it makes sure MultiSeriesBasicUnit exists. Any
            // exception inside is caught, so callers in the middle of an event chain go on.
            try
            {
                if (vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries != null)
                {
                    if (vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.m_IsMultiSeriesSelection == true)
                    {
                        // A unit is created and subscribed only when none exists yet. An existing
                        // unit keeps the subscriptions made in RegisgerEvent, and the new one gets
                        // MultiSeriesBasicUnit_PropertyChanged so that its BasicUnit and IsChecked
                        // changes drive the selection.
                        if (vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.MultiSeriesBasicUnit == null)
                        {
                            vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.MultiSeriesBasicUnit = new OutdoorBasicUnit();
                            vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.MultiSeriesBasicUnit.PropertyChanged += MultiSeriesBasicUnit_PropertyChanged;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
            }
        }


        #region private method

        private void InitControlValue()
        {
            ds = xml.ReadXML("OutdoorDesignCondition.xml");
            double tem;

            xml.SelectData("InDBT_C").ToDoubleForDB(out tem);
            vm.CurrentOutdoorDesign.CoolingDesignCondition.IndoorDryBulb = new VRFCommon.Units.Temperature() { CalcValue = tem }.UIValue;

            xml.SelectData("InWBT_C").ToDoubleForDB(out tem);
            vm.CurrentOutdoorDesign.CoolingDesignCondition.IndoorWebBulb = new VRFCommon.Units.Temperature() { CalcValue = tem }.UIValue;


            // Cooling loads indoor dry bulb, indoor wet bulb, outdoor dry bulb and indoor
            // humidity. Heating below loads indoor dry bulb, outdoor dry bulb, outdoor wet bulb
            // and outdoor humidity, and WriteControlValue writes back the same set of keys.
            xml.SelectData("OutDBT_C").ToDoubleForDB(out tem);
            vm.CurrentOutdoorDesign.CoolingDesignCondition.OutdoorDryBulb = new VRFCommon.Units.Temperature() { CalcValue = tem }.UIValue;


            // Humidity keys are stored and loaded as plain numbers with no unit conversion.
            xml.SelectData("RelativeHumidity_C").ToDoubleForDB(out tem);
            vm.CurrentOutdoorDesign.CoolingDesignCondition.IndoorHumidity = tem;


            xml.SelectData("InDBT_H").ToDoubleForDB(out tem);
            vm.CurrentOutdoorDesign.HeatingDesignCondition.IndoorDryBulb = new VRFCommon.Units.Temperature() { CalcValue = tem }.UIValue;


            xml.SelectData("OutDBT_H").ToDoubleForDB(out tem);
            vm.CurrentOutdoorDesign.HeatingDesignCondition.OutdoorDryBulb = new VRFCommon.Units.Temperature() { CalcValue = tem }.UIValue;

            xml.SelectData("OutWBT_H").ToDoubleForDB(out tem);
            vm.CurrentOutdoorDesign.HeatingDesignCondition.OutdoorWebBulb = new VRFCommon.Units.Temperature() { CalcValue = tem }.UIValue;


            xml.SelectData("RelativeHumidity_H").ToDoubleForDB(out tem);
            vm.CurrentOutdoorDesign.HeatingDesignCondition.OutdoorHumidity = tem;


            // Pressure range and the manual-selection bounds are copied as raw strings, with no
            // parsing or conversion.
            vm.CurrentOutdoorDesign.OutdoorSelectionModel.StaticPresureRange = xml.SelectData("PresureRange");
            vm.CurrentOutdoorDesign.ManualSelectionBasicUnit.UpperBound = xml.SelectData("UpperBound");
            vm.CurrentOutdoorDesign.ManualSelectionBasicUnit.LowerBound = xml.SelectData("LowerBound");
            
            // Water flow is stored as a m3/h calculation value and altitude in metres; both are
            // turned into display values through the unit classes, just as the temperatures are.
            xml.SelectData("WaterFlow").ToDoubleForDB(out tem);
            vm.CurrentOutdoorDesign.WaterDesignCondition.WaterFlow = new WaterFlow() { CalcValue = tem }.UIValue;

            xml.SelectData("Altitude").ToDoubleForDB(out tem);
            vm.CurrentOutdoorDesign.AltitudeDesignCondition.Altitude = new VRFCommon.Units.Length() { CalcValue = tem }.UIValue;

        }


        private void WriteControlValue()
        {//写入的是calc值
            // Reverses InitControlValue: each display value is wrapped as UIValue and written in
            // Celsius, m3/h or metres. The next new window loads these numbers as its defaults, so
            // the last confirmed conditions carry over.
            xml.WriteData("InDBT_C", new Temperature() { UIValue = vm.CurrentOutdoorDesign.CoolingDesignCondition.IndoorDryBulb }.GetValue(VRFCommon.Units.Enum.TemperatureUnit.C));
            xml.WriteData("InWBT_C", new Temperature() { UIValue = vm.CurrentOutdoorDesign.CoolingDesignCondition.IndoorWebBulb }.GetValue(VRFCommon.Units.Enum.TemperatureUnit.C));
            xml.WriteData("OutDBT_C", new Temperature() { UIValue = vm.CurrentOutdoorDesign.CoolingDesignCondition.OutdoorDryBulb }.GetValue(VRFCommon.Units.Enum.TemperatureUnit.C));
            xml.WriteData("RelativeHumidity_C", vm.CurrentOutdoorDesign.CoolingDesignCondition.IndoorHumidity);
            xml.WriteData("InDBT_H", new Temperature() { UIValue = vm.CurrentOutdoorDesign.HeatingDesignCondition.IndoorDryBulb }.GetValue(VRFCommon.Units.Enum.TemperatureUnit.C));
            xml.WriteData("OutDBT_H", new Temperature() { UIValue = vm.CurrentOutdoorDesign.HeatingDesignCondition.OutdoorDryBulb }.GetValue(VRFCommon.Units.Enum.TemperatureUnit.C));
            xml.WriteData("OutWBT_H", new Temperature() { UIValue = vm.CurrentOutdoorDesign.HeatingDesignCondition.OutdoorWebBulb }.GetValue(VRFCommon.Units.Enum.TemperatureUnit.C));
            xml.WriteData("RelativeHumidity_H", vm.CurrentOutdoorDesign.HeatingDesignCondition.OutdoorHumidity);

            // The manual-selection bounds are written as strings, matching how InitControlValue
            // reads them back.
            xml.WriteData("LowerBound", vm.CurrentOutdoorDesign.ManualSelectionBasicUnit.LowerBound);
            xml.WriteData("UpperBound", vm.CurrentOutdoorDesign.ManualSelectionBasicUnit.UpperBound);

            // A null pressure range on CurrentOutdoorShow is first filled from the design's value,
            // or "0" when that is empty. For example, Show null and design "" saves "0". The Show
            // value, not the design value, is what gets written.
            if (vm.CurrentOutdoorShow.OutdoorSelectionModel.StaticPresureRange == null)
            {
                vm.CurrentOutdoorShow.OutdoorSelectionModel.StaticPresureRange = string.IsNullOrEmpty(vm.CurrentOutdoorDesign.OutdoorSelectionModel.StaticPresureRange) ? "0" : vm.CurrentOutdoorDesign.OutdoorSelectionModel.StaticPresureRange;
            }
            xml.WriteData("PresureRange", vm.CurrentOutdoorShow.OutdoorSelectionModel.StaticPresureRange);
            xml.WriteData("WaterFlow", new WaterFlow() { UIValue = vm.CurrentOutdoorDesign.WaterDesignCondition.WaterFlow }.GetValue(VRFCommon.Units.Enum.WaterFlowUnit.m3h));
            xml.WriteData("Altitude", new Length() { UIValue = vm.CurrentOutdoorDesign.AltitudeDesignCondition.Altitude }.GetValue(VRFCommon.Units.Enum.LengthUnit.m));

            // Saves the file only after every key has been set, so WriteXML has to stay the last
            // call.
            xml.WriteXML("OutdoorDesignCondition.xml");
        }


        #endregion
        /// <summary>
        /// 已连接室内机列表的拖放事件：把室内机从未连接列表移到已连接列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgForOutdoorUnitList_Drop(object sender, DragEventArgs e)
        {
            //开启等待窗体
            ThreadManager.OpenThread();
            // The payload is the List<BaseIndoor> that the PreviewMouseMove handlers hand to
            // DoDragDrop. Any other payload type makes GetData return null and nothing moves.
            IDataObject xNewData = new DataObject();
            xNewData = e.Data;
            object xIndootList = xNewData.GetData(typeof(List<BaseIndoor>));
            // xFirst and xSecond detect crossing 30 connected units in this drop. The warning
            // appears only when the count was at most 30 before and above 30 after. For example,
            // 28 plus 5 gives 33 and warns, while starting from 31 does not warn again.
            bool xFirst = false;
            bool xSecond = false;
            if (vm.CurrentOutdoorDesign.ConnectionIndoorCollection.Count <= 30)
            {
                xFirst = true;
            }
            if (xIndootList != null)
            {
                List<BaseIndoor> xIdList = xIndootList as List<BaseIndoor>;
                foreach (var xTem in xIdList)
                {
                    // Units already connected are skipped. Each moved unit is added to the
                    // connected collection and removed from the not-connected one, so each indoor
                    // unit stays in just one of the two.
                    if (!vm.CurrentOutdoorDesign.ConnectionIndoorCollection.Contains(xTem))
                    {
                        vm.CurrentOutdoorDesign.ConnectionIndoorCollection.Add(xTem);
                        vm.CurrentOutdoorDesign.NotConnectionIndoorCollection.Remove(xTem);
                    }
                }
                // The parameterless overload re-runs the outdoor queries once for the whole batch
                // rather than once per unit, and also ensures the multi-series unit exists.
                ConnectionIndoorCollection_CollectionChanged();
            }

            //关闭等待窗体
            ThreadManager.IsClose();
            // The count is checked after the wait window is closed, so the warning box is not
            // shown behind it.
            if (vm.CurrentOutdoorDesign.ConnectionIndoorCollection.Count > 30)
            {
                xSecond = true;
            }
            if (xFirst && xSecond)
            {
                System.Windows.MessageBox.Show(LanguageHelper.GetControlLanguage("W14071"));
            }
        }

        private void LbIndoorNotConnect_Drop(object sender, DragEventArgs e)
        {
            // Reverse move: each dropped unit not yet in the not-connected list is removed from
            // the connected list and added back. This path has no wait window and no 30-unit
            // check.
            IDataObject xNewData = new DataObject();
            xNewData = e.Data;
            object xIndootList = xNewData.GetData(typeof(List<BaseIndoor>));
            if (xIndootList != null)
            {
                List<BaseIndoor> xIdList = xIndootList as List<BaseIndoor>;
                foreach (var xTem in xIdList)
                {
                    if (!vm.CurrentOutdoorDesign.NotConnectionIndoorCollection.Contains(xTem))
                    {
                        vm.CurrentOutdoorDesign.ConnectionIndoorCollection.Remove(xTem);
                        vm.CurrentOutdoorDesign.NotConnectionIndoorCollection.Add(xTem);
                    }
                }
                ConnectionIndoorCollection_CollectionChanged();
            }
        }

        private void OnQueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            // WPF calls this repeatedly while a drag is in progress; it redraws the drag adorner
            // on the layer set by the mouse-move handler that started the drag.
            this.mAdornerLayer.Update();
        }

        private void BaseWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Order matters here. The DataContext is set first, InitControl fills the lists, and
            // RegisgerEvent subscribes last, so changes made during set-up do not reach the
            // handlers below.
            this.DataContext = vm.CurrentOutdoorDesign;
            InitControl();
            RegisgerEvent();
        }
        /// <summary>
        /// 单系统中的：室外机选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnOutdoorUnitDeisgn_Click(object sender, RoutedEventArgs e)
        {
            // Returns from the single water system page to the outdoor design page and re-enables
            // the type and power combos that BtnWaterSystemDesign_Click disabled.
            UcOutDoorDesign.Visibility = Visibility.Visible;
            UcWaterSytemDesign.Visibility = Visibility.Collapsed;
            CbOduType.IsEnabled = true;
            CbPower.IsEnabled = true;
        }
        /// <summary>
        /// 热回收智能模块
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnHROutdoorUnitDeisgn_Click(object sender, RoutedEventArgs e)
        {
            // Same return path for the heat-recovery water page.
            UcOutDoorDesign.Visibility = Visibility.Visible;
            UcHRWaterSytemDesign.Visibility = Visibility.Collapsed;
            CbOduType.IsEnabled = true;
            CbPower.IsEnabled = true;
        }

        /// <summary>
        /// 按钮：水系统
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnWaterSystemDesign_Click(object sender, RoutedEventArgs e)
        {
            // The hot-water box goes into the first argument and the floor-heating box into the
            // second. InitHWHRPage ORs its two flags, so the order does not change the result:
            // generators and drop areas are enabled when either box is checked.
            bool  ishting = UcHRWaterSytemDesign.ChkHotWater.IsChecked.Value;
            bool  iswater = UcHRWaterSytemDesign.ChkFloorHeating.IsChecked.Value;
            this.InitHWHRPage(ishting, iswater);
            UcOutDoorDesign.Visibility = Visibility.Collapsed;

            // Hot-water series open the heat-recovery water page, and every other series opens the
            // single water system page. In both cases type and power are locked while the water
            // page is shown.
            if (vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries != null && vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.m_ODUType.m_IsHotWater)
            {
                UcHRWaterSytemDesign.Visibility = Visibility.Visible;
                CbOduType.IsEnabled = false;
                CbPower.IsEnabled = false;
                // Groups 1 and 2 and their volume texts are always visible on this page.
                // OtherWTIsVisible then syncs each tank's volume text with its model.
                UcHRWaterSytemDesign.hotWaterG1.Visibility = Visibility.Visible;
                UcHRWaterSytemDesign.hotWaterG2.Visibility = Visibility.Visible;
                UcHRWaterSytemDesign.OWT1Text.Visibility = Visibility.Visible;
                UcHRWaterSytemDesign.OWT1TextUnit.Visibility = Visibility.Visible;
                UcHRWaterSytemDesign.OWT2Text.Visibility = Visibility.Visible;
                UcHRWaterSytemDesign.OWT2TextUnit.Visibility = Visibility.Visible;
                OtherWTIsVisible();
                // The view model's tank count chooses how many of the six groups show. With 2,
                // groups and tanks 3 to 6 are collapsed; with 4, groups 3 and 4 show and 5 and 6
                // are collapsed; with 6, all show. Any other count leaves the previous visibility
                // unchanged.
                int nWTCount = vm.GetHRWaterTankCountByOutdoorDesign();
                if (nWTCount == 2)
                {
                    UcHRWaterSytemDesign.hotWaterG3.Visibility = Visibility.Collapsed;
                    UcHRWaterSytemDesign.hotWaterG4.Visibility = Visibility.Collapsed;
                    UcHRWaterSytemDesign.hotWaterG5.Visibility = Visibility.Collapsed;
                    UcHRWaterSytemDesign.hotWaterG6.Visibility = Visibility.Collapsed;
                    UcHRWaterSytemDesign.waterTank3.Visibility = Visibility.Collapsed;
                    UcHRWaterSytemDesign.waterTank4.Visibility = Visibility.Collapsed;
                    UcHRWaterSytemDesign.waterTank5.Visibility = Visibility.Collapsed;
                    UcHRWaterSytemDesign.waterTank6.Visibility = Visibility.Collapsed;
                }
                else if (nWTCount == 4)
                {
                    UcHRWaterSytemDesign.hotWaterG3.Visibility = Visibility.Visible;
                    UcHRWaterSytemDesign.hotWaterG4.Visibility = Visibility.Visible;
                    UcHRWaterSytemDesign.hotWaterG5.Visibility = Visibility.Collapsed;
                    UcHRWaterSytemDesign.hotWaterG6.Visibility = Visibility.Collapsed;
                    UcHRWaterSytemDesign.OWT3Text.Visibility = Visibility.Visible;
                    UcHRWaterSytemDesign.OWT3TextUnit.Visibility = Visibility.Visible;
                    UcHRWaterSytemDesign.OWT4Text.Visibility = Visibility.Visible;
                    UcHRWaterSytemDesign.OWT4TextUnit.Visibility = Visibility.Visible;
                    UcHRWaterSytemDesign.waterTank3.Visibility = Visibility.Visible;
                    UcHRWaterSytemDesign.waterTank4.Visibility = Visibility.Visible;
                    UcHRWaterSytemDesign.waterTank5.Visibility = Visibility.Collapsed;
                    UcHRWaterSytemDesign.waterTank6.Visibility = Visibility.Collapsed;
                }
                else if (nWTCount == 6)
                {
                    UcHRWaterSytemDesign.hotWaterG3.Visibility = Visibility.Visible;
                    UcHRWaterSytemDesign.hotWaterG4.Visibility = Visibility.Visible;
                    UcHRWaterSytemDesign.hotWaterG5.Visibility = Visibility.Visible;
                    UcHRWaterSytemDesign.hotWaterG6.Visibility = Visibility.Visible;
                    UcHRWaterSytemDesign.OWT5Text.Visibility = Visibility.Visible;
                    UcHRWaterSytemDesign.OWT5TextUnit.Visibility = Visibility.Visible;
                    UcHRWaterSytemDesign.OWT6Text.Visibility = Visibility.Visible;
                    UcHRWaterSytemDesign.OWT6TextUnit.Visibility = Visibility.Visible;
                    UcHRWaterSytemDesign.waterTank3.Visibility = Visibility.Visible;
                    UcHRWaterSytemDesign.waterTank4.Visibility = Visibility.Visible;
                    UcHRWaterSytemDesign.waterTank5.Visibility = Visibility.Visible;
                    UcHRWaterSytemDesign.waterTank6.Visibility = Visibility.Visible;
                }
            }
            else
            {
                UcWaterSytemDesign.Visibility = Visibility.Visible;
                CbOduType.IsEnabled = false;
                CbPower.IsEnabled = false;
                // On the single water page, a count of 1 shows only group 1 and a count of 2 shows
                // both groups; other counts leave visibility as it was.
                int nWTCount = vm.GetWaterTankCountByOutdoorDesign();
                if (nWTCount == 1)
                {
                    UcWaterSytemDesign.hotWaterG1.Visibility = Visibility.Visible;
                    UcWaterSytemDesign.hotWaterG2.Visibility = Visibility.Collapsed;
                }
                else if (nWTCount == 2)
                {
                    UcWaterSytemDesign.hotWaterG1.Visibility = Visibility.Visible;
                    UcWaterSytemDesign.hotWaterG2.Visibility = Visibility.Visible;
                }
            }
        }

        private void OtherWTIsVisible()
        {
            // The same rule is applied to each of the six tank slots. A null model disables the
            // text and shows "0", leaving oWTnValue unchanged. A model named "other" (exact,
            // case-sensitive match) enables the text and rebuilds the tank volume from the typed
            // oWTnValue. Any other model shows its catalogue volume, copies it into oWTnValue and
            // disables editing.
            if (vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank1Model == null)
            {
                UcHRWaterSytemDesign.OWT1Text.IsEnabled = false;
                UcHRWaterSytemDesign.OWT1Text.Text = "0";
            }
            else
            {
                // For a custom tank the user-typed value is the source, so m_WaterTankVol is
                // replaced with a new Volume built from oWT1Value rather than edited in place.
                if (vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank1Model.m_UnitModel == "other")
                {
                    UcHRWaterSytemDesign.OWT1Text.IsEnabled = true;
                    vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank1Model.m_WaterTankVol = new VRFCommon.Units.Volume()
                    {
                        UIValue = vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT1Value,
                    };
                }
                else
                {
                    // For a catalogue tank the flow runs the other way: the model volume is copied
                    // to the text box and to oWT1Value, so the totals always see the volume in
                    // effect.
                    UcHRWaterSytemDesign.OWT1Text.Text = vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank1Model.m_WaterTankVol.UIValue.ToString();
                    vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT1Value = vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank1Model.m_WaterTankVol.UIValue;
                    UcHRWaterSytemDesign.OWT1Text.IsEnabled = false;
                }
            }
            // Slots 2 to 6 repeat slot 1 with their own model, text box and oWTn value; a change
            // to one block should be carried over to the others.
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
                    vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank2Model.m_WaterTankVol = new VRFCommon.Units.Volume()
                    {
                        UIValue = vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT2Value
                    };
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
                    vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank3Model.m_WaterTankVol = new VRFCommon.Units.Volume()
                    {
                        UIValue = vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT3Value
                    };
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
                    vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank4Model.m_WaterTankVol = new VRFCommon.Units.Volume()
                    {
                        UIValue = vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT4Value
                    };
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
                    vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank5Model.m_WaterTankVol = new VRFCommon.Units.Volume()
                    {
                        UIValue = vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT5Value
                    };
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
                    vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank6Model.m_WaterTankVol = new VRFCommon.Units.Volume()
                    {
                        UIValue = vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT6Value
                    };
                }
                else
                {
                    UcHRWaterSytemDesign.OWT6Text.Text = vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank6Model.m_WaterTankVol.UIValue.ToString();
                    vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.oWT6Value = vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.WaterTank6Model.m_WaterTankVol.UIValue;
                    UcHRWaterSytemDesign.OWT6Text.IsEnabled = false;
                }
            }
        }

        private void ManualSelection_Click(object sender, RoutedEventArgs e)
        {
            // 手动选型面板与底部面板互相切换（同 WinOutdoorEdit）
            if (this.manualSelectionTab.Visibility != System.Windows.Visibility.Visible)
            {
                this.manualSelectionTab.Visibility = System.Windows.Visibility.Visible;
                this.BorBottom.Visibility = System.Windows.Visibility.Hidden;
                // Opening the tab shows a localized tip for series IDs 78 or 79 and a different
                // one for 82 or 83.
                if (vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.SeriesID == 78 || vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.SeriesID == 79)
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
                // Closing the tab shows no tips.
                this.manualSelectionTab.Visibility = System.Windows.Visibility.Hidden;
                this.BorBottom.Visibility = System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// listbox的选择改变事件的触发函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LbIndoorNotConnect_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Eight fields are copied into the existing CurrentSelectIndoor so the detail control
            // bound to it updates. With several items selected, SelectedItem is the first of them.
            // Clearing the selection leaves the last values on show.
            BaseIndoor xIndoor = this.LbIndoorNotConnect.SelectedItem as BaseIndoor;
            if ((xIndoor != null) && (CurrentSelectIndoor != null))
            {
                CurrentSelectIndoor.Model = xIndoor.Model;
                CurrentSelectIndoor.Name = xIndoor.Name;
                CurrentSelectIndoor.DesignStaticPressure = xIndoor.DesignStaticPressure;
                CurrentSelectIndoor.DesignFreshAir = xIndoor.DesignFreshAir;
                CurrentSelectIndoor.MakeColdDesignLoad = xIndoor.MakeColdDesignLoad;
                CurrentSelectIndoor.MakeHotDesignLoad = xIndoor.MakeHotDesignLoad;
                CurrentSelectIndoor.HotDesignLoad = xIndoor.HotDesignLoad;
                CurrentSelectIndoor.ShowPanel = xIndoor.ShowPanel;
            }
        }

        /// <summary>
        /// Set to true only after AddCanvasOutdoor or EditCanvasOutdoor has returned without
        /// throwing.
        /// </summary>
        private bool IsConfirm = false;
        /// <summary>
        /// 确认按钮的单击事件的触发函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnConfirmOutdoor_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Conditions are saved as defaults before the add or edit call, so they are
                // written even when the add is skipped or the call throws.
                WriteControlValue();
                if (this.isEdit)
                {
                    vm.EditCanvasOutdoor();
                    IsConfirm = true;
                }
                else
                {
                    // A new unit is added only when an outdoor model name has been chosen;
                    // otherwise the window closes without adding anything.
                    if (!string.IsNullOrEmpty(vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorName))
                    {
                        vm.AddCanvasOutdoor();
                        IsConfirm = true;
                    }
                }
                this.Close();                
            }
            catch (Exception ex)
            {
                // Errors are logged and the window still closes, leaving IsConfirm false.
                VRFHelper.Logger.Log(LogType.Error, ex);
                this.Close();
            }
        }
        /// <summary>
        /// 取消按钮的单击事件的触发函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Closes without writing the XML file or calling the view model. Edits that bindings
            // have already written into vm.CurrentOutdoorDesign stay on that object.
            this.Close();
        }

        /// <summary>
        /// combobox中Outdoortype选择change的触发函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CbOduType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Called with null arguments only to re-evaluate the confirm button, since a
                // switch to or from HeatWater changes whether water-system errors count.
                Outdoor_Error(null, null);

                // For the HeatWater type the water button needs a Jalsato name. For other types it
                // follows only the series' hot-water flag.
                if (vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorType.Name == "HeatWater")
                {
                    if (!string.IsNullOrEmpty(vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.JalsatoOutdoorName))
                    {
                        UcOutDoorDesign.BtnWaterSystemDesign.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        UcOutDoorDesign.BtnWaterSystemDesign.Visibility = Visibility.Collapsed;
                    }
                }
                else
                {
                    if (vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.m_ODUType.m_IsHotWater)
                    {
                        UcOutDoorDesign.BtnWaterSystemDesign.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        UcOutDoorDesign.BtnWaterSystemDesign.Visibility = Visibility.Collapsed;
                    }
                }

                // The XRZ button is collapsed for non-XRZ series and shown for XRZ series that
                // have a Jalsato name. For an XRZ series without a name it keeps its previous
                // visibility.
                if (vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries != null && vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.IsXRZ == true)
                {

                    if (!string.IsNullOrEmpty(vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.JalsatoOutdoorName))
                    {
                        UcOutDoorDesign.BtnXRZModelDesign.Visibility = Visibility.Visible;
                    }
                }
                else
                {
                    UcOutDoorDesign.BtnXRZModelDesign.Visibility = Visibility.Collapsed;
                }
                this.InitVALVAFENWaterCondition();
                // Makes sure a multi-series basic unit exists if the newly selected type led to a
                // multi-series series.
                this.InitMultiSeriesSelection();
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
        }

        private void RbWaterHeater_Checked(object sender, RoutedEventArgs e)
        {
            // Shared by several radio buttons: only the one named RbWaterHeater shows the water
            // system button, and checking any other collapses it.
            RadioButton radioBtn = sender as RadioButton;
            if (radioBtn.Name == "RbWaterHeater")
            {
                UcOutDoorDesign.BtnWaterSystemDesign.Visibility = Visibility.Visible;
            }
            else
            {
                UcOutDoorDesign.BtnWaterSystemDesign.Visibility = Visibility.Collapsed;
            }
        }

        #region 页面值变化事件

        private void RegisgerEvent()
        {
            #region 基本配置下属性变化.底部按钮事件

            // Each design sub-model gets its handler here. Condition models share
            // DesignContext_PropertyChanged, and collection handlers wire items that are added
            // from now on.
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
            
            vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.PropertyChanged += HRWaterSystemDesignModel_PropertyChanged;
            vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.HRHotWaterModel.PropertyChanged += HRHotWaterModel_PropertyChanged;
            vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.FloorHeatingModel.FloorHeatingCollection.CollectionChanged += HRFloorHeatingCollection_CollectionChanged;
            
            vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.FloorHeatingModel.PropertyChanged += FloorHeatingModel_PropertyChanged;

            // Items that already exist in an edited design never raise Add, so they are wired here
            // directly: heating rooms for both water systems and each manual-selection basic unit.
            if (this.isEdit)
            {
                foreach (var tem in vm.CurrentOutdoorDesign.WaterSystemDesignModel.FloorHeatingModel.FloorHeatingCollection)
                {
                    tem.PropertyChanged += model_PropertyChanged;
                }
                foreach (var tem in vm.CurrentOutdoorDesign.HRWaterSystemDesignModel.FloorHeatingModel.FloorHeatingCollection)
                {
                    tem.PropertyChanged += model_HRPropertyChanged;
                }
                foreach (OutdoorBasicUnit tem in vm.CurrentOutdoorDesign.ManualSelectionBasicUnit.ManualSelectionBasicUnitCollection)
                {
                    tem.PropertyChanged += basicUnit_PropertyChanged;
                }
                vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.MultiSeriesBasicUnit.PropertyChanged += MultiSeriesBasicUnit_PropertyChanged;
            }
            #endregion
        }

        private void DesignContext_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A change to any design condition except the two humidity properties re-queries
            // outdoor info and the basic unit list. For example, OutdoorDryBulb re-queries, while
            // IndoorHumidity only resets the image.
            if (e.PropertyName != "IndoorHumidity" && e.PropertyName != "OutdoorHumidity")  //湿度不需要重新查询
            {
                vm.UpdateOutdoorInfo(isEdit, true);
                vm.GetOutdoorBasicList(isEdit);
            }
            this.UcOutDoorDesign.OutImg.SelectedIndex = 0;
        }

        private void ConnectionIndoorCollection_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Event-signature variant: re-queries outdoor info and the basic list and refreshes
            // the max connection list.
            vm.UpdateOutdoorInfo(isEdit, true);
            vm.GetOutdoorBasicList(isEdit);
            this.UpdateMaxConnectionIndex();
        }

        private void ConnectionIndoorCollection_CollectionChanged()
        {
            // Variant called by both drop handlers after a batch move; it does the same work plus
            // InitMultiSeriesSelection.
            vm.UpdateOutdoorInfo(isEdit, true);
            vm.GetOutdoorBasicList(isEdit);
            this.UpdateMaxConnectionIndex();

            this.InitMultiSeriesSelection();
        }

        private void OutdoorBaseInfoModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                // Type, power and series form a cascade. A type change refills the power list and
                // selects its first entry. A power change refills the series list and selects the
                // lowest DisplayOrder. A series change refreshes everything that depends on the
                // series. When the model raises these notifications, one type change runs all
                // three branches in turn.
                if (e.PropertyName == "OutdoorType")
                {
                    vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.PowerCollection.Clear();
                    var xPowerCollection = vm.GetElectricSource(vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorType.Name, SelectorType.VRF, vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.m_RefrigerantType);
                    foreach (var xItem in xPowerCollection)
                    {
                        vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.PowerCollection.Add(xItem);
                    }

                    // An empty power list makes the [0] index throw; the catch below logs it.
                    vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.Power = vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.PowerCollection[0];
                }
                else if (e.PropertyName == "Power")
                {
                    // With no power options there is nothing to query, so the handler returns
                    // before refilling the series list and skips the image reset.
                    if (vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.PowerCollection.Count <= 0)
                    {
                        return;
                    }

                    vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeriesCollection.Clear();
                    var xSeriesCollection = vm.GetOutdoorSeries(vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorType.Name, vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.Power, SelectorType.VRF, vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.m_RefrigerantType);
                    foreach (var xItem in xSeriesCollection)
                    {
                        vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeriesCollection.Add(xItem);
                    }

                    // Picks the series with the smallest DisplayOrder. For example, orders 3, 1
                    // and 2 select the one with 1. An empty series list throws at [0] and is
                    // logged.
                    vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries = (from p in vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeriesCollection
                                                                                  orderby p.DisplayOrder
                                                                                  select p).ToList()[0];
                }
                else if (e.PropertyName == "OutdoorSeries")
                {
                    // Max connection options are rebuilt and the multi-series unit is ensured
                    // before the null check. A null series then returns early, without the button
                    // updates.
                    this.UpdateMaxConnectionIndex();

                    InitManalSelectionList();
                    InitMultiSeriesSelection();
                    if (vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries != null)
                    {
                        vm.GetMultiSeriesList(true, vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.m_IsMultiSeriesSelection);
                    }
                    else
                    {
                        return;
                    }

                    
                    // && binds tighter than ||, so this reads as (series non-null and hot water)
                    // or type HeatWater. When it holds, the water button still needs a Jalsato
                    // name.
                    if (vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries != null && vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.m_ODUType.m_IsHotWater == true
                        || vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorType.Name == "HeatWater")
                    {
                        if (!string.IsNullOrEmpty(vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.JalsatoOutdoorName))
                        {
                            UcOutDoorDesign.BtnWaterSystemDesign.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            UcOutDoorDesign.BtnWaterSystemDesign.Visibility = Visibility.Collapsed;
                        }
                    }
                    else
                    {
                        UcOutDoorDesign.BtnWaterSystemDesign.Visibility = Visibility.Collapsed;
                    }

                    // For a non-XRZ series the whole XRZ UI is reset: button collapsed, access box
                    // unchecked, XRZ group hidden and the normal condition group shown again.
                    if (vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries != null && vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.IsXRZ == true)
                    {

                        if (!string.IsNullOrEmpty(vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.JalsatoOutdoorName))
                        {
                            UcOutDoorDesign.BtnXRZModelDesign.Visibility = Visibility.Visible;
                        }
                    }
                    else
                    {
                        UcOutDoorDesign.BtnXRZModelDesign.Visibility = Visibility.Collapsed;
                        UcOutDoorDesign.Is_Access_XRZ.IsChecked = false;
                        UcOutDoorDesign.XRZ_Group.Visibility = Visibility.Collapsed;
                        UcOutDoorDesign.Condition_Group.Visibility = Visibility.Visible;
                    }
                    this.InitVALVAFENWaterCondition();
                    // Tip001 appears only when the manual selection tab is open, while Tip002
                    // appears on every switch to series 82 or 83.
                    if ((vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.SeriesID == 78 || vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.SeriesID == 79)
                        && manualSelectionTab.Visibility == Visibility.Visible)
                    {
                        MessageBox.Show(LanguageHelper.GetControlLanguage("Tip001"));
                    }

                    if (vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.SeriesID == 82 || vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.SeriesID == 83)
                    {
                        MessageBox.Show(LanguageHelper.GetControlLanguage("Tip002"));
                    }
                          
                }
                else if (e.PropertyName == "MaxConnectionIndex")
                {
                    // Guard against re-entry from UpdateMaxConnectionIndex. While it refills the
                    // option list, IsUseByUpdateMaxConnectionIndex is true and IstopUpdata stays
                    // false until after the last Add, so notifications raised by the refill are
                    // ignored. Any notification that gets through clears IstopUpdata.
                    if (IstopUpdata == false && IsUseByUpdateMaxConnectionIndex == true)
                    {
                        return;
                    }
                    IstopUpdata = false;
                    // The manual-selection upper bound then follows the new maximum, which also
                    // triggers ManualSelectionBasicUnit_PropertyChanged if the model notifies.
                    vm.UpdateOutdoorInfo(isEdit, true, true);
                    vm.CurrentOutdoorDesign.ManualSelectionBasicUnit.UpperBound = vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.MaxConnectionIndex;
                }
                else if (e.PropertyName == "JalsatoOutdoorName")
                {
                    // Clearing the Jalsato name hides both the water and XRZ buttons. Setting it
                    // loads the single-system water data for HeatWater, loads and clears the
                    // heat-recovery water data for hot-water series, and empties the XRZ
                    // connections for XRZ series.
                    if (string.IsNullOrEmpty(vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.JalsatoOutdoorName))
                    {
                        UcOutDoorDesign.BtnWaterSystemDesign.Visibility = Visibility.Collapsed;
                        UcOutDoorDesign.BtnXRZModelDesign.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        if (vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorType.Name == "HeatWater")
                        {
                            UcOutDoorDesign.BtnWaterSystemDesign.Visibility = Visibility.Visible;
                            vm.GetWaterTanks();
                            vm.GetGenerators();
                            vm.GetHeatingRooms();
                        }
                        else
                        {

                            if (vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.m_ODUType.m_IsHotWater)
                            {
                                UcOutDoorDesign.BtnWaterSystemDesign.Visibility = Visibility.Visible;
                                vm.HRGetWaterTanks();
                                vm.HRGetGenerators();
                                vm.HRGetHeatingRooms();
                                vm.HRHWClear();
                            }
                        }
                        if (vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries != null && vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.IsXRZ)
                        {
                            UcOutDoorDesign.BtnXRZModelDesign.Visibility = Visibility.Visible;
                            vm.CurrentOutdoorDesign.ConnectionXRZCollection.Clear();
                        }
                    }
                }
                else if (e.PropertyName == "m_BasicUnits")
                {
                    // A new set of basic units re-initialises the outdoor design user control
                    // against the view model.
                    UcOutDoorDesign.InitControl(vm);
                }
                // Each branch that does not return early ends by reselecting the first outdoor
                // image.
                this.UcOutDoorDesign.OutImg.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
        }

        private void UpdateMaxConnectionIndex()
        {
            // The current maximum is saved before the option list is cleared. If the rebuilt list
            // still contains it, it is kept; otherwise the last entry is chosen. For example, old
            // "120" with a new list "100","110" selects "110".
            string maxConnectIndexCollectionUilValue = vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.MaxConnectionIndex;
            // Without any series options there is nothing to rebuild, and the current options stay
            // untouched.
            if (vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeriesCollection.Count <= 0)
            {
                return;
            }

            vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.MaxConnectionIndexCollection.Clear();
            var xConnectCollection = vm.GetMaxConnectionIndex(vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries, false);

            // Raises the flag that OutdoorBaseInfoModel_PropertyChanged checks, so notifications
            // caused by the refill do not re-query outdoor info.
            IsUseByUpdateMaxConnectionIndex = true;  //标志位才修改最大连接数
            foreach (var xItem in xConnectCollection)
            {
                vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.MaxConnectionIndexCollection.Add(xItem);

                // Holds only for the final item, assuming Clear left the list empty, so
                // IstopUpdata becomes true right after the last Add.
                if (vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.MaxConnectionIndexCollection.Count == xConnectCollection.Count)
                {
                    IstopUpdata = true;//标志位，最后一次更改最大连接数
                }
            }

            IsUseByUpdateMaxConnectionIndex = false;//标志位结束

            // An empty list from the view model makes Count - 1 equal -1 here, so the indexer
            // throws.
            if (!vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.MaxConnectionIndexCollection.Contains(maxConnectIndexCollectionUilValue))
            {
                vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.MaxConnectionIndex = vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.MaxConnectionIndexCollection[vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.MaxConnectionIndexCollection.Count - 1];
            }
            else
            {
                vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.MaxConnectionIndex = maxConnectIndexCollectionUilValue;
            }
        }

        private void MultiSeriesSelectionBasicUnit_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Each module series change fetches the allowed basic units into its own collection.
            // Series 1 is always passed as the first argument, and series 2 to 4 first update the
            // multi-series list. A null selection does nothing.
            if (e.PropertyName == "ModuleSeries1")
            {
                if (vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.ModuleSeries1 == null)
                {
                    return;
                }
                vm.GetMultiSeriesBasicUnitList(vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.ModuleSeries1, vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.ModuleSeries1,
                    vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.AllowBasicUnitCollection1);
            }
            else if (e.PropertyName == "ModuleSeries2")
            {
                if (vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.ModuleSeries2 == null)
                {
                    return;
                }

                vm.UpdateMultiSeriesList(vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.ModuleSeries2);
                vm.GetMultiSeriesBasicUnitList(vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.ModuleSeries1, vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.ModuleSeries2,
                    vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.AllowBasicUnitCollection2);
            }
            else if (e.PropertyName == "ModuleSeries3")
            {
                if (vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.ModuleSeries3 == null)
                {
                    return;
                }

                vm.UpdateMultiSeriesList(vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.ModuleSeries3);
                vm.GetMultiSeriesBasicUnitList(vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.ModuleSeries1, vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.ModuleSeries3,
                    vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.AllowBasicUnitCollection3);
            }
            else if (e.PropertyName == "ModuleSeries4")
            {
                if (vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.ModuleSeries4 == null)
                {
                    return;
                }

                vm.UpdateMultiSeriesList(vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.ModuleSeries4);
                vm.GetMultiSeriesBasicUnitList(vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.ModuleSeries1, vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.ModuleSeries4,
                    vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.AllowBasicUnitCollection4);
            }
            else if (e.PropertyName.StartsWith("BasicUnit"))
            {
            }
        }

        private void MultiSeriesBasicUnit_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A change to a BasicUnit property updates multi-series info, then checks the unit.
            // Checking it unticks every manual-selection unit and applies its info, so
            // multi-series and manual choices stay mutually exclusive. Unchecking does nothing
            // here.
            OutdoorBasicUnit xBasicUnit = sender as OutdoorBasicUnit;
            if (e.PropertyName.StartsWith("BasicUnit"))
            {
                vm.UpdateMultiOutdoorBasicInfo(xBasicUnit, isEdit, true);
                xBasicUnit.IsChecked = true;
            }
            else if(e.PropertyName == "IsChecked")
            {
                if (xBasicUnit.IsChecked)
                {
                    foreach (var tem in vm.CurrentOutdoorDesign.ManualSelectionBasicUnit.ManualSelectionBasicUnitCollection)
                    {
                        tem.IsChecked = false;
                    }
                    vm.UpdateMultiOutdoorInfoByBasic(xBasicUnit, isEdit, true);
                }
            }
            this.UcOutDoorDesign.OutImg.SelectedIndex = 0;
        }

        #region 手动选型变化事件

        private void ManualSelectionBasicUnit_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Changing either bound re-filters the basic unit list; other property names are
            // ignored.
            if (e.PropertyName == "LowerBound")
            {
                vm.GetOutdoorBasicList(isEdit);
            }
            else if (e.PropertyName == "UpperBound")
            {
                vm.GetOutdoorBasicList(isEdit);
            }
        }

        private void ManualSelectionBasicUnitCollection_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only Add and Replace are handled. New units get basicUnit_PropertyChanged, and for
            // Replace the outgoing units in OldItems are unsubscribed.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)
            {
                foreach (var tem in e.NewItems)
                {
                    OutdoorBasicUnit xBasicUnit = tem as OutdoorBasicUnit;
                    xBasicUnit.PropertyChanged += basicUnit_PropertyChanged;
                }
                if (e.OldItems != null)
                {
                    foreach (var tem in e.OldItems)
                    {
                        OutdoorBasicUnit xBasicUnit = tem as OutdoorBasicUnit;
                        xBasicUnit.PropertyChanged -= basicUnit_PropertyChanged;
                    }
                }
            }
        }

        private void basicUnit_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Mirrors MultiSeriesBasicUnit_PropertyChanged for manual units. A BasicUnit edit
            // updates info and checks the unit; checking it unticks the multi-series unit and
            // applies this unit's info.
            OutdoorBasicUnit xBasicUnit = sender as OutdoorBasicUnit;
            if (e.PropertyName.StartsWith("BasicUnit"))
            {
                vm.UpdateOutdoorBasicInfo(xBasicUnit, this.isEdit, true);
                xBasicUnit.IsChecked = true;
            }
            else if (e.PropertyName == "IsChecked")
            {
                if (xBasicUnit.IsChecked)
                {
                    vm.CurrentOutdoorDesign.MultiSeriesSelectionBasicUnit.MultiSeriesBasicUnit.IsChecked = false;
                    vm.UpdateOutdoorInfoByBasic(xBasicUnit, isEdit, true);
                }
            }
            this.UcOutDoorDesign.OutImg.SelectedIndex = 0;
        }

        #endregion
        #region 水系统属性改变事件

        private void WaterSystemDesignModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Toggling solar connection or floor heating recomputes generators, then tanks, then
            // the total water consumption, in that order.
            switch (e.PropertyName)
            {
                case "IsSolarPowerConnetion":
                case "IsSelectedFloorHeating":
                    vm.GetGenerators();
                    vm.GetWaterTanks();
                    vm.UpdateTotalWaterConsum();
                    break;
            }
        }

        #endregion
        #region 热回收液体改变事件

        private void HotWaterModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A two-step chain: people count or daily use updates the total consumption, and tank
            // choices update the total volume. When either total changes, the design check runs
            // and the message area is refreshed.
            Mes xEmes = new Mes();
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
                    vm.CheckHotWaterSatifyDesign();
                    PageCommon.ShowEditOutdoorMsg(xEmes);
                    break;
            }
        }

        #endregion
        #region 热回收机型改变事件

        private void HRWaterSystemDesignModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // A solar connection change needs no action on the heat-recovery page.
                case "IsSolarPowerConnetion":
                    break;
                
                case "IsSelectedFloorHeating":
                    // Here isWater reads the hot-water box and isHeating the floor-heating box.
                    // The floor-heating flag is negated before the OR: with floor heating checked
                    // and hot water unchecked, the generators are disabled, and with both
                    // unchecked they are enabled.
                    bool isWater = UcHRWaterSytemDesign.ChkHotWater.IsChecked.Value;
                    bool isHeating = UcHRWaterSytemDesign.ChkFloorHeating.IsChecked.Value;
                    this.InitHWHRPage(!isHeating, isWater);
                    vm.UpdateFloorHeatingDesign(); break;
                case "IsSelectedHotWater":
                    // Same pattern with the hot-water flag negated: hot water checked and floor
                    // heating unchecked disables the generators and drop areas.
                    isWater = UcHRWaterSytemDesign.ChkHotWater.IsChecked.Value;
                    isHeating = UcHRWaterSytemDesign.ChkFloorHeating.IsChecked.Value;
                    this.InitHWHRPage(isHeating, !isWater);
                    vm.UpdateWaterTankDesign();
                    break;
            }
        }

        private void HRHotWaterModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Tank and volume edits recompute the total volume, resync the tank texts and update
            // the generator. Whether checkOneWaterTank returns true or false, the handler ends
            // next, so only the check's own effects matter.
            Mes xEmes = new Mes();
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
                    vm.UpdateTotalHRWaterTankVolune();
                    OtherWTIsVisible();
                    vm.UpdateGenerator();
                    if (!vm.checkOneWaterTank())
                        return;
                    break;
                case "oWT1Value":
                case "oWT2Value":
                case "oWT3Value":
                case "oWT4Value":
                case "oWT5Value":
                case "oWT6Value":
                    vm.UpdateTotalHRWaterTankVolune();
                    OtherWTIsVisible();
                    vm.UpdateGenerator();
                    if (!vm.checkOneWaterTank())
                        return;
                    break;
                // A total consumption change recomputes the total, resyncs tanks and the
                // generator, then refreshes the message area.
                case "TotalWaterConsum":
                    vm.UpdateTotalHRWaterConsum();
                    OtherWTIsVisible();
                    vm.UpdateGenerator();
                    PageCommon.ShowEditOutdoorMsg(xEmes);
                    break;
                // Per-room floor heating values recompute the heat-recovery total load and
                // generator, then check the edited room.
                case "oFL1Value":
                case "oFL2Value":
                case "oFL3Value":
                case "oFL4Value":
                case "oFL5Value":
                case "oFL6Value":
                    vm.UpdateHRTotalLoadOfHeating();
                    vm.UpdateGenerator();
                    if (!vm.checkOneFloorHeating(xEmes))
                        return;
                    break;
                case "TotalFloorHeatingConsum":
                    vm.UpdateToTalHeatingDesign();
                    vm.UpdateGenerator();
                    break;
            }
        }

        private void FloorHeatingModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            Mes xEmes = new Mes();
            switch (e.PropertyName)
            {
                case "TotalLoadOfHeating":
                    break;
            }
        }

        #endregion
        #region 热负荷改变事件

        private void FloorHeatingCollection_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // The total load is recomputed on every collection action. Added rooms get
            // model_PropertyChanged so later edits to them also recompute it. The design check
            // then runs and its message is shown.
            vm.UpdateTotalLoadOfHeating();
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                foreach (var tem in e.NewItems)
                {
                    HeatingRoomModel xModel = tem as HeatingRoomModel;
                    xModel.PropertyChanged += model_PropertyChanged;
                }
            }
            Mes xEmes = new Mes();
            vm.CheckFloorHeatingSatifyDesign(xEmes);
            PageCommon.ShowEditOutdoorMsg(xEmes);
        }

        private void HRFloorHeatingCollection_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Heat-recovery version of the same flow, using the HR total, the HR check and
            // model_HRPropertyChanged for added rooms.
            vm.UpdateHRTotalLoadOfHeating();
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                foreach (var tem in e.NewItems)
                {
                    HeatingRoomModel xModel = tem as HeatingRoomModel;
                    xModel.PropertyChanged += model_HRPropertyChanged;
                }
            }
            Mes xEmes = new Mes();
            vm.CheckHRFloorHeatingSatifyDesign(xEmes);
            PageCommon.ShowEditOutdoorMsg(xEmes);
        }

        private void model_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any property change on a heating room recomputes the total load and checks that room
            // against the design.
            vm.UpdateTotalLoadOfHeating();
            HeatingRoomModel xModel = sender as HeatingRoomModel;
            vm.CheckHeatLoadSatifyDesign(xModel);
        }

        private void model_HRPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Same as model_PropertyChanged but recomputes the heat-recovery total; both share
            // CheckHeatLoadSatifyDesign.
            vm.UpdateHRTotalLoadOfHeating();
            HeatingRoomModel xModel = sender as HeatingRoomModel;
            vm.CheckHeatLoadSatifyDesign(xModel);
        }

        #endregion

        #region 外机判断是否符合规则

        /// <summary>
        /// Live counts of validation errors reported by the outdoor and water-system pages;
        /// together they decide whether confirm is enabled.
        /// </summary>
        private int countOutdoorError = 0;
        private int countWaterSystemError = 0;
        /// <summary>
        /// Pair of flags through which UpdateMaxConnectionIndex tells
        /// OutdoorBaseInfoModel_PropertyChanged to ignore MaxConnectionIndex notifications during a
        /// refill.
        /// </summary>
        private bool IstopUpdata = false;
        private bool IsUseByUpdateMaxConnectionIndex = false;
        /// <summary>
        /// 室外机设计页面的验证错误检测
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Outdoor_Error(object sender, ValidationErrorEventArgs e)
        {
            // A null event only re-evaluates the button. Otherwise Added increments the count and
            // any other action decrements it.
            if (e != null)
            {
                if (e.Action == ValidationErrorEventAction.Added)
                {
                    this.countOutdoorError++;
                }
                else
                {
                    this.countOutdoorError--;
                }
            }

            // Water-system errors block confirm here only for the HeatWater type. For example, 0
            // outdoor errors and 2 water errors leave confirm enabled on another type, and disable
            // it after a switch to HeatWater.
            if (this.countOutdoorError > 0 || (vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorType.Name == "HeatWater" && this.countWaterSystemError > 0))
            {
                this.BtnConfirmOutdoor.IsEnabled = false;
            }
            else
            {
                this.BtnConfirmOutdoor.IsEnabled = true;
            }
        }

        private void WaterSystem_Error(object sender, ValidationErrorEventArgs e)
        {
            // Unlike Outdoor_Error, this path blocks confirm on water-system errors whatever the
            // outdoor type is.
            if (e.Action == ValidationErrorEventAction.Added)
            {
                this.countWaterSystemError++;
            }
            else
            {
                this.countWaterSystemError--;
            }

            if (this.countWaterSystemError > 0 || this.countOutdoorError > 0)
            {
                this.BtnConfirmOutdoor.IsEnabled = false;
            }
            else
            {
                this.BtnConfirmOutdoor.IsEnabled = true;
            }
        }

        private void LbIndoorNotConnect_PreviewMouseMove_1(object sender, MouseEventArgs e)
        {
            // A drag starts only with the left button held and the pointer on an item. The payload
            // is every selected item, and only when the item under the pointer is one of them, so
            // pressing on an unselected row does not drag.
            List<BaseIndoor> nlstIndoor = new List<BaseIndoor>();
            if (Mouse.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }

            System.Windows.Point xPoint = e.GetPosition(this.LbIndoorNotConnect);
            HitTestResult xResult = VisualTreeHelper.HitTest(this.LbIndoorNotConnect, xPoint);
            if (xResult == null)
            {
                return;
            }

            ListBoxItem xDataRow = Utils.FindVisualParent<ListBoxItem>(xResult.VisualHit);
            if (xDataRow != null)
            {
                BaseIndoor xSelectIndoor = xDataRow.Content as BaseIndoor;
                foreach (BaseIndoor indoor in this.LbIndoorNotConnect.SelectedItems)
                {
                    nlstIndoor.Add(indoor);
                }
                if (nlstIndoor.Count > 0 && nlstIndoor.Contains(xSelectIndoor))
                {
                    // The adorner is placed on BorBottom's layer. DoDragDrop blocks until the drop
                    // ends, so the adorner is removed and the layer cleared right after it. The
                    // drop handlers move the units even though the effect is Copy.
                    DragDropAdorner xAdorner = new DragDropAdorner(xDataRow);
                    this.mAdornerLayer = AdornerLayer.GetAdornerLayer(BorBottom);
                    this.mAdornerLayer.Add(xAdorner);
                    DragDrop.DoDragDrop(this.LbIndoorNotConnect, nlstIndoor, DragDropEffects.Copy);
                    this.mAdornerLayer.Remove(xAdorner);
                    this.mAdornerLayer = null;
                }
            }
        }

        private void dgForOutdoorUnitList_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // Same drag start for the connected grid, except that any row hit starts the drag as
            // long as some rows are selected; the row under the pointer need not be one of them.
            List<BaseIndoor> nlstIndoor = new List<BaseIndoor>();
            if (Mouse.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }

            Console.WriteLine(e.OriginalSource);

            System.Windows.Point xPoint = e.GetPosition(this.dgForOutdoorUnitList);
            HitTestResult xResult = VisualTreeHelper.HitTest(this.dgForOutdoorUnitList, xPoint);
            if (xResult == null)
            {
                return;
            }

            DataGridRow xDataRow = Utils.FindVisualParent<DataGridRow>(xResult.VisualHit);
            if (xDataRow == null)
            {
                return;
            }
            if (dgForOutdoorUnitList.SelectedItems.Count > 0)
            {
                foreach (var item in dgForOutdoorUnitList.SelectedItems)
                {
                    nlstIndoor.Add(item as BaseIndoor);
                }
            }
            if (nlstIndoor.Count > 0)
            {
                DragDropAdorner xAdorner = new DragDropAdorner(xDataRow);
                this.mAdornerLayer = AdornerLayer.GetAdornerLayer(BorBottom);
                this.mAdornerLayer.Add(xAdorner);
                DragDrop.DoDragDrop(this.dgForOutdoorUnitList, nlstIndoor, DragDropEffects.Copy);
                this.mAdornerLayer.Remove(xAdorner);
                this.mAdornerLayer = null;
            }

        }

        #region（选中多项）点击切换   
        //解决拖拽后只有最后一个生效 
        private void LbIndoorNotConnect_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the press handled stops the ListBox from resetting a multi-selection on
            // mouse down, so several items can be dragged together; plain clicks are applied on
            // mouse up instead.
            e.Handled = true;
            if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
            {

                System.Windows.Point xPoint = e.GetPosition(this.LbIndoorNotConnect);
                HitTestResult xResult = VisualTreeHelper.HitTest(this.LbIndoorNotConnect, xPoint);
                if (xResult != null)
                {
                    ListBoxItem xDataRow = Utils.FindVisualParent<ListBoxItem>(xResult.VisualHit);
                    if (xDataRow != null)
                    {
                        // The anchor is the first selected index, or 0 when nothing is selected.
                        // Bumping the later index by one makes the toggle loop include both ends.
                        // For example, anchor 2 and click 5 select 2 to 5; click 1 and anchor 4
                        // select 1 to 4.
                        int clickIndex = this.LbIndoorNotConnect.ItemContainerGenerator.IndexFromContainer(xDataRow),
                          anchorIndex = this.LbIndoorNotConnect.SelectedIndex == -1 ? 0 : this.LbIndoorNotConnect.SelectedIndex;
                        if (clickIndex < anchorIndex) anchorIndex++; else clickIndex++;
                        bool select = false;
                        for (int i = 0; i < this.LbIndoorNotConnect.Items.Count; i++)
                        {
                            object item = this.LbIndoorNotConnect.Items[i];
                            ListBoxItem lbi = this.LbIndoorNotConnect.ItemContainerGenerator.ContainerFromItem(item) as ListBoxItem;
                            // Items without a generated container are skipped and keep their
                            // state, but their index still counts toward the range.
                            if (lbi != null)
                            {
                                if ((i == anchorIndex) || (i == clickIndex)) select = !select;
                                lbi.IsSelected = select;
                            }
                        } 
                    }
                }
            }
        }
        private void LbIndoorNotConnect_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Without Shift, a click clears every other item and selects the clicked one. With
            // Ctrl held, already selected items are kept, so the click adds to the selection and
            // never removes. Shift clicks were already handled on mouse down.
            if (!Keyboard.IsKeyDown(Key.LeftShift) && !Keyboard.IsKeyDown(Key.RightShift))
            {
                System.Windows.Point xPoint = e.GetPosition(this.LbIndoorNotConnect);
                HitTestResult xResult = VisualTreeHelper.HitTest(this.LbIndoorNotConnect, xPoint);
                if (xResult != null)
                {
                    ListBoxItem xDataRow = Utils.FindVisualParent<ListBoxItem>(xResult.VisualHit);
                    if (xDataRow != null)
                    {
                        for (int i = 0; i < this.LbIndoorNotConnect.Items.Count; i++)
                        {
                            object item = this.LbIndoorNotConnect.Items[i];
                            ListBoxItem lbi = this.LbIndoorNotConnect.ItemContainerGenerator.ContainerFromItem(item) as ListBoxItem;
                            if (lbi != null)
                            {
                                if ((Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)) && lbi.IsSelected) continue; lbi.IsSelected = false;
                            }
                        }
                        xDataRow.IsSelected = true;
                    }
                }
            }
        }
        #endregion
        #region listBox滚轮支持
        private void LbIndoorNotConnect_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            try
            {
                // The ListBox would consume the wheel, so the event is marked handled and a new
                // MouseWheelEvent is raised on the parent element, which lets an outer scroller
                // take it.
                if (!e.Handled)
                {
                    e.Handled = true;
                    var eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
                    eventArg.RoutedEvent = MouseWheelEvent;
                    eventArg.Source = sender;
                    var parent = ((Control)sender).Parent as UIElement;
                    parent.RaiseEvent(eventArg);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
        #endregion

        private void UcOutDoorDesign_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// 热水发生器与拖放区域的启用状态
        /// </summary>
        public void InitHWHRPage(bool isHeating, bool isWater)
        {
            // The non-short-circuit | gives the same result as ||. All six generators and all six
            // drop areas are enabled or disabled together.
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

        /// <summary>
        /// as aud中的提交文件说明按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SubmittalBtn_Click(object sender, RoutedEventArgs e)
        {
            // Collects the model string of each basic unit and asks VmSubmittal to preview an
            // "ODU" submittal. Without base info or basic units, a localized message is shown
            // instead.
            if (vm.CurrentOutdoorDesign.OutdoorBaseInfoModel != null &&
                vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.m_BasicUnits != null)
            {
                var xSelectModels = new List<String>();
                foreach (var basicUnit in vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.m_BasicUnits)
                {
                    xSelectModels.Add(basicUnit.m_strModel);
                }
                string xWarning;
                List<string> xWarningOut = new List<string>();
                if (VmSubmittal.PreviewSubmittal("ODU", xSelectModels, xWarningOut, out xWarning))
                {
                    //功能已经在VmSubmittal中完成
                }
                else
                {
                    // On failure the localized warning is followed by each extra warning on its
                    // own line; for example, lines A and B add "\nA\nB".
                    string warningText = "";
                    foreach (string warningLine in xWarningOut)
                    {
                        warningText += "\n" + warningLine;
                    }
                    MessageBox.Show(LanguageHelper.GetControlLanguage(xWarning) + warningText);
                }
            }
            else
            {
                MessageBox.Show(LanguageHelper.GetControlLanguage("W40003"));
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Overload with command-execution arguments, so a command binding can close the window as
        /// the cancel button does.
        /// </summary>
        private void BtnCancel_Click(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            this.Close();
        }
    }

}
