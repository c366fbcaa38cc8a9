/*
 * A WPF dialog for adding a rooftop unit, or editing one, by pairing an indoor-unit view model
 * with an outdoor-design view model. On load it binds the form to the current indoor unit and the
 * outdoor design conditions, then subscribes to their property changes so that edits to power,
 * type, series and design temperatures refresh the dependent lists and the rooftop capacity
 * result. On confirm it saves the entered conditions to RoofTopDesignCondition.xml, creates or
 * updates the indoor units, links each one as the only connection of the outdoor design and
 * commits the outdoor unit only if that link validates. Validation-error counters decide whether
 * the confirm button is enabled, and the handlers are detached again when the window closes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VRFCommon;
using VRFModel.Common;
using VRFSelector.Common;
using VRFSelector.Model;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Model;
using VRFProject.Project;

namespace VRFSelector.View.Dialog
{
    /// <summary>
    /// WinAddRoofTopUnit.xaml 的交互逻辑
    /// </summary>
    public partial class WinAddRoofTopUnit : BaseWindow
    {
        #region  属性

        /// <summary>
        /// Indoor-side view model; its CurrentSelectIndoor is the form's DataContext and the object
        /// whose changes drive the series cascade.
        /// </summary>
        VmIndoor vm;
        /// <summary>
        /// Outdoor-side view model; its CurrentOutdoorDesign supplies the cooling and heating
        /// design conditions and receives the linked indoor unit.
        /// </summary>
        VmOutdoor vmOdr;
        XmlHelper xml = new XmlHelper();
        /// <summary>
        /// Receives the design-condition file in both modes, but the values are read back through
        /// xml.SelectData, not through this set.
        /// </summary>
        DataSet ds = null;
        /// <summary>
        /// True when an existing unit is being edited; this changes what the constructor loads and
        /// which branch BtnAddIndu_Click takes.
        /// </summary>
        bool isEdit;
        /// <summary>
        /// True once the user switches to a custom name; while false the duplicate-name warning is
        /// shown and AddRoofTopIndoorUnitCollection gets false.
        /// </summary>
        bool Nameflag;
        /// <summary>
        /// Series window opened by ShowWinIndoorUnitSeries; closed with this dialog and used to
        /// position the design-condition window.
        /// </summary>
        WinIndoorUnitSeries win;
        WinIdrDgnCnd winIdrDgnCnd;
        /// <summary>
        /// Running count of validation errors reported by controls other than the five capacity and
        /// pressure text boxes.
        /// </summary>
        int countError = 0;
        /// <summary>
        /// Count of the five capacity and pressure boxes that are in error and visible, rebuilt
        /// from scratch by UpdateErrorCount.
        /// </summary>
        int countChangeError = 0;
        Dictionary<string, int> dicErrorControl = new Dictionary<string, int>();

        iProjectContainerHelpr ProjectHelepr = VRFProject.ProjectContainerHelpr.GetInstance();
        #endregion

        public WinAddRoofTopUnit(VmIndoor _vm, VmOutdoor _vmOdr, int  num = 0, bool _isEdit = false)
        {
            Nameflag = false;
            // Setting the culture before InitializeComponent makes bindings created from the XAML
            // format numbers with the user's regional settings.
            Language = System.Windows.Markup.XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag);
            this.vm = _vm;
            this.vmOdr = _vmOdr;           
            this.isEdit = _isEdit;
            InitializeComponent();
            LanguageHelper.GetElement(this);                   

            // 是否为编辑操作
            if (!isEdit)
            {
                // A new unit gets a generated name; Nameflag is still false here, so CreateIndName
                // is always asked for a default name.
                vm.CurrentSelectIndoor.Name = vm.CreateIndName(Nameflag);
                // Only a new unit is pre-filled from the saved design-condition file; an edited
                // unit keeps the values it already has.
                InitControlValue();
                // The count box is shown only when adding, because the add branch may create
                // several identical units at once.
                this.InPutTextView.Visibility = Visibility.Visible;
                Btn_Cancel.Margin = new System.Windows.Thickness(40, 12, 12, 10);
                BtnAddIndu.Margin = new System.Windows.Thickness(20, 12, 0, 12);
            }
            else
            {
                // Edit mode reads the file but does not copy its values into the form.
                ds = xml.ReadXML("RoofTopDesignCondition.xml");
                this.InPutTextView.Visibility = Visibility.Collapsed;
                Btn_Cancel.Margin = new System.Windows.Thickness(100, 12, 12, 10);
                BtnAddIndu.Margin = new System.Windows.Thickness(100, 12, 0, 12);
            }

            // 按钮的名字根据打开窗口的类别进行设置
            if (num == 2)
            {
                this.BtnAddIndu.Content = LanguageHelper.GetControlLanguage("W00001");
            }
            else
            {
                this.BtnAddIndu.Content = LanguageHelper.GetControlLanguage("W70006");
            }

            // 初始化室内机列表控件
            vm.UpdateIndoorSeries("", false);
            UCIndoorSeries.Init();
            UCIndoorSeries.DataContext = vm;
            UCIndoorSeries.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// InitControl runs before RegisgerEvent, so the condition and series assignments made
        /// during initialisation do not fire this window's change handlers.
        /// </summary>
        private void BaseWindow_Loaded(object sender, RoutedEventArgs e)
        {
            //初始化控件
            InitControl();
            //登陆变更事件
            RegisgerEvent();
        }

        /// <summary>
        /// 控件初始化
        /// </summary>
        private void InitControl()
        {
            //绑定室内机的上下文
            this.DataContext = vm.CurrentSelectIndoor;

            //绑定室外机的上下文
            this.PanelCondition.DataContext = vmOdr.CurrentOutdoorDesign;

            //更新室内机设计温度
            vm.CurrentSelectIndoor.CoolingDesignCondition = vmOdr.CurrentOutdoorDesign.CoolingDesignCondition;
            // The indoor unit takes its cooling and heating conditions from the outdoor design, so
            // both sides start from the same temperatures.
            vm.CurrentSelectIndoor.HeatingDesignCondition = vmOdr.CurrentOutdoorDesign.HeatingDesignCondition;

            // Carries the user's preferred unit system onto the indoor unit for UI-value
            // conversions.
            vm.CurrentSelectIndoor.CurrentUnit = PageConst.PreferenceUnitsModel.PreferenceInfo.Units;

            //绑定系列
            vm.UpdateRoofTopSeries("", vm.CurrentSelectIndoor.Power); ;

        }

        /// <summary>
        /// 事件登陆
        /// </summary>
        private void RegisgerEvent()
        {
            //室内机型上下文改变
            vm.CurrentSelectIndoor.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(RoofTopBaseInfoModel_PropertyChanged);

            //室外机型上下文改变
            vmOdr.CurrentOutdoorDesign.CoolingDesignCondition.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(DesignContext_PropertyChanged);
            // Cooling and heating conditions share one handler, which ignores humidity and reruns
            // the rooftop calculation for any other change.
            vmOdr.CurrentOutdoorDesign.HeatingDesignCondition.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(DesignContext_PropertyChanged);
        }

        /// <summary>
        /// 提交之前，检验对象的合法性
        /// </summary>
        /// <param name="mes"></param>
        /// <returns></returns>
        private bool ConnectVmIndoorVmOutdoor(Mes mes)
        {
            // Finds the indoor unit for CurrentSelectIndoorId among all units; the outdoor design
            // is then left with this single unit as its only connection.
            var indoor = vm.AllIndoorUnitCollection.FirstOrDefault(item => item.Id == vm.CurrentSelectIndoorId);
            vmOdr.CurrentOutdoorDesign.ConnectionIndoorCollection.Clear();
            vmOdr.CurrentOutdoorDesign.ConnectionIndoorCollection.Add(indoor);

            // Validates and sizes the pairing; a false result means mes holds the reason, which
            // the callers show before undoing their change.
            return vmOdr.UpdateRoofTopInfo(mes, vm.GetSystemIDU().m_IDUInfo, false, true);
        }

        #region 事件

        /// <summary>
        /// 添加室内机事件处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnAddIndu_Click(object sender, RoutedEventArgs e)
        {
            // Collects validation messages from ConnectVmIndoorVmOutdoor so that a failed link can
            // be reported through PageCommon.ShowMsg.
            Mes mes = new Mes();
            if (vm.IsNameExcite(vm.CurrentSelectIndoor.Name) && !Nameflag)
            {
                MessageBox.Show(LanguageHelper.GetControlLanguage("W30052"));
            }
            // In manual-selection mode a model must already be chosen; an empty or null ModelName
            // stops here before any unit is created.
            if ((vm.CurrentSelectIndoor.ModelName == "" || vm.CurrentSelectIndoor.ModelName == null) && ChkManual.IsChecked == true)
            {
                MessageBox.Show(LanguageHelper.GetControlLanguage("Dgn0016"));
                return;
            }

            // OpenThread is paired with ThreadManager.IsClose in the finally block, so the close
            // call runs on every exit, including the early returns inside the try.
            ThreadManager.OpenThread();
            try
            {
                //将UI值写入配置文件
                WriteControlValue();

                vmOdr.CurrentOutdoorDesign.OutdoorBaseInfoModel.IsManualSelected = ChkManual.IsChecked == true ? true : false;

                vmOdr.m_IsIncludeGateWay = vm.CurrentSelectIndoor.m_IsIncludeGateWay;
                if (!isEdit)
                {
                    // Error keys thrown in this block, such as W30036 and W30039, end up in the
                    // outer catch, which turns ex.Message into localized text.
                    if (vm.IllegalChar(this.InPutCount.Text))
                    {
                        // A nonzero count longer than 10 characters or above 80 is refused with
                        // W30039. Example: "81" throws, "80" runs 80 times, and "0" passes, runs
                        // no iteration and is reset to "1".
                        if ((Convert.ToInt64(this.InPutCount.Text) != 0) && (this.InPutCount.Text.Length > 10 || Convert.ToInt64(this.InPutCount.Text) > 80))
                            throw new Exception("W30039");
                        // Marks the final iteration; with a count of 5 it becomes true only when i
                        // is 4, and it is passed to AddRoofTopIndoorUnitCollection on that last
                        // call.
                        Boolean blast = false;
                        for (int i = 0; i < Convert.ToInt64(this.InPutCount.Text); i++)
                        {
                            if (i == Convert.ToInt64(this.InPutCount.Text) - 1)
                                blast = true;
                            vmOdr.CurrentOutdoorDesign.OutdoorBaseInfoModel.Name = vm.CurrentSelectIndoor.Name;
                            // Each iteration adds a unit and then links it to the outdoor design
                            // on its own, so one outdoor unit is committed per indoor unit.
                            vm.AddRoofTopIndoorUnitCollection(Nameflag, blast);
                            try
                            {
                                // On a failed link only the unit from this iteration is removed
                                // before the method returns; units created by earlier iterations
                                // stay in the collection.
                                if (!this.ConnectVmIndoorVmOutdoor(mes))
                                {
                                    vmOdr.CurrentOutdoorDesign.ConnectionIndoorCollection.Clear();
                                    vm.DeleteIndoorUnitCollection(vm.CurrentSelectIndoorId);
                                    vm.CurrentSelectIndoorId = Guid.Empty;
                                    PageCommon.ShowMsg(mes);
                                    return;
                                }
                                else
                                {
                                    // The outdoor unit is committed only when the calculation
                                    // produced an outdoor name; otherwise the indoor unit is kept
                                    // without a system.
                                    if (!String.IsNullOrEmpty(vmOdr.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorName))
                                    {
                                        vmOdr.AddOutdoor();
                                        // The newest indoor unit is the last element of the
                                        // collection, and it is stamped with the system id of the
                                        // system just added.
                                        vm.AllIndoorUnitCollection[vm.AllIndoorUnitCollection.Count - 1].SysId = this.vm.GetSystemIDU().m_Guid_Sys;
                                        this.vm.UpdateAllIndoorUnitCollection();
                                        PageConst.CurrentFlow = "BtnWring";
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // An exception inside one iteration removes that iteration's unit
                                // and is rethrown, so the outer catch shows its message.
                                vm.DeleteIndoorUnitCollection(vm.CurrentSelectIndoorId);
                                vm.CurrentSelectIndoorId = Guid.Empty;
                                throw ex;
                            }
                        }
                        // The count box is reset to 1 after a successful batch; in add mode the
                        // dialog stays open for the next unit.
                        this.InPutCount.Text = "1";
                    }
                    else
                    {
                        this.InPutCount.Text = "1";
                        throw new Exception("W30036");
                    }
                }
                else
                {
                    // Edit path: the current project system and indoor system are captured first,
                    // so they can be restored if the update fails.
                    vmOdr.CurrentOutdoorDesign.OutdoorBaseInfoModel.Name = vm.CurrentSelectIndoor.Name;
                    VRFProject.OutdoorUnit.ProjectSystem projectSystem = vmOdr.GetProjectSystem();
                    VRFSelectionLogic.OutdoorDesignContext.BaseODUDgnContext ODUDgnContext = projectSystem.m_ODUDgnContext;
                    // The manual flag is written into the live design context, which is the reason
                    // it is captured before the edit.
                    ODUDgnContext.m_IsManualSelected = ChkManual.IsChecked == true ? true : false;

                    VRFProject.IndoorUnit.SystemIDU systemIDU = vm.GetSystemIDU();
                    try
                    {
                        vm.EditIndoorUnitCollection();
                        if (!this.ConnectVmIndoorVmOutdoor(mes))
                        {
                            // A failed link puts the indoor collection back to the captured
                            // systemIDU and keeps the dialog open so the input can be corrected.
                            vm.ResetIndoorUnitCollection(systemIDU);
                            PageCommon.ShowMsg(mes);
                            return;
                        }
                        vmOdr.EditRoofTopOutdoor();
                        vm.UpdateAllIndoorUnitCollection();
                        // The dialog closes only after both the indoor edit and the outdoor edit
                        // have succeeded.
                        this.Close();
                    }
                    catch (Exception ex)
                    {
                        // On an exception both the project system and the indoor system are
                        // restored before the error reaches the outer catch.
                        vmOdr.SetProjectSystem(projectSystem);
                        vm.ResetIndoorUnitCollection(systemIDU);
                        throw ex; //不允许覆盖
                    }
                }
            }
            catch (Exception ex)
            {
                // Every thrown message is treated as a language key and shown through
                // LanguageHelper.
                MessageBox.Show(LanguageHelper.GetControlLanguage(ex.Message));
            }
            finally
            {
                ThreadManager.IsClose();
            }

        }

        /// <summary>
        /// 检测是否手动选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChkManual_Click(object sender, RoutedEventArgs e)
        {
            // Checking manual selection reloads and shows the series list; unchecking leaves the
            // list as it is.
            if (ChkManual.IsChecked == true)
            {
                vm.UpdateIndoorSeries("", false);
                UCIndoorSeries.Init();
                UCIndoorSeries.DataContext = vm;
                UCIndoorSeries.Visibility = System.Windows.Visibility.Visible;
            }
        }

        private void BtnHelp_Click(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Toggles the series list: a hidden list is refreshed and shown, and a visible one is
            // collapsed.
            if (UCIndoorSeries.Visibility == System.Windows.Visibility.Collapsed)
            {
                vm.UpdateIndoorSeries("", false);
                UCIndoorSeries.Init();
                UCIndoorSeries.DataContext = vm;
                UCIndoorSeries.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                UCIndoorSeries.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        private void ShowWinIndoorUnitSeries()
        {
            win = WinIndoorUnitSeries.CreateWindows(vm);
            win.Closed += new EventHandler(win_Closed);
            win.WindowStartupLocation = WindowStartupLocation.Manual;
            System.Windows.Rect rect = SystemParameters.WorkArea;
            // Compares the work area of the screen under this window's top-left corner with the
            // primary work area, to tell which monitor the dialog is on.
            System.Drawing.Rectangle PositionRect = System.Windows.Forms.Screen.GetWorkingArea(new System.Drawing.Point((int)this.Left, (int)this.Top));
            if (PositionRect.X == rect.X && PositionRect.Y == rect.Y && PositionRect.Width == rect.Width && PositionRect.Height == rect.Height)
            {
                // On the primary screen the series window goes to the right when there is room for
                // it, otherwise to the left.
                if (rect.Width - this.Left - this.Width > win.Width)
                {
                    win.Top = this.Top;
                    win.Left = this.Left + this.Width;
                }
                else
                {
                    win.Top = this.Top;
                    win.Left = this.Left - this.win.Width;
                }
                // After the side is chosen the pair is centered and the series window is put on
                // the right. Example: work width 1920, this width 600, series width 400 give Left
                // = (1920-1000)/2 = 460 and series Left = 1061.
                this.Left = (rect.Width - (this.Width + win.Width)) / 2;
                win.Left = this.Left + this.Width + 1;
            }
            else if (PositionRect.X < rect.X && PositionRect.Y <= rect.Y)
            {
                if (PositionRect.Width + this.Left - this.Width < win.Width && PositionRect.Width < this.Width)
                {
                    win.Top = this.Top;
                    win.Left = this.Left - this.win.Width;
                }
                else
                {
                    win.Top = this.Top;
                    win.Left = this.Left + this.Width;
                }
            }
            else if (PositionRect.X > rect.X && PositionRect.Y >= rect.Y)
            {
                if (PositionRect.Width + rect.Width - this.Left - this.Width > win.Width)
                {
                    win.Top = this.Top;
                    win.Left = this.Left + this.Width;
                }
                else
                {
                    win.Top = this.Top;
                    win.Left = this.Left - this.win.Width;
                }
            }
            // Making this dialog the owner keeps the series window above it and ties it to this
            // dialog.
            win.Owner = Window.GetWindow(this);
            PageCommon.Show(win);
        }

        private void win_Closed(object sender, EventArgs e)
        {
            // If the series window closes without a model chosen, manual mode is switched off so
            // that confirming is not blocked by the empty-model check.
            if (vm.CurrentSelectIndoor.IndoorModel == null)
            {
                ChkManual.IsChecked = false;
            }
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void winAddIndoor_Unloaded(object sender, RoutedEventArgs e)
        {
            // Clearing the DataContext on unload detaches the bindings from the view-model
            // objects.
            DataContext = null;

        }

        private void winAddIndoor_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closes the series window together with this dialog.
            if (win != null) win.Close();

            // Removing with a new delegate works because delegates compare equal by target and
            // method; this undoes the subscriptions made in RegisgerEvent.
            vm.CurrentSelectIndoor.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(RoofTopBaseInfoModel_PropertyChanged);
            vmOdr.CurrentOutdoorDesign.CoolingDesignCondition.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(DesignContext_PropertyChanged);
            vmOdr.CurrentOutdoorDesign.HeatingDesignCondition.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(DesignContext_PropertyChanged);
        }

        #endregion

        #region  XML文件访问方法

        /// <summary>
        /// 初始化设计条件文件
        /// </summary>
        private void InitControlValue()
        {
            double dblTmp = 0;
            VRFModel.Common.CalcSetting CalcSetting = this.ProjectHelepr.GetCalcSetting();
            ds = xml.ReadXML("RoofTopDesignCondition.xml");
            // 室内制冷干球温度
            ValueExtensions.ToDoubleForDB(xml.SelectData("InDBT_C"), out dblTmp);
            // Values in the file are in calculation units (°C, W, Pa, matching WriteControlValue);
            // setting CalcValue and reading UIValue converts them to the user's display units.
            vmOdr.CurrentOutdoorDesign.CoolingDesignCondition.IndoorDryBulb = new VRFCommon.Units.Temperature() { CalcValue = dblTmp }.UIValue;

            // 室内制冷湿球温度
            ValueExtensions.ToDoubleForDB(xml.SelectData("InWBT_C"), out dblTmp);
            vmOdr.CurrentOutdoorDesign.CoolingDesignCondition.IndoorWebBulb = new VRFCommon.Units.Temperature() { CalcValue = dblTmp }.UIValue;

            // 室外制冷干球温度
            ValueExtensions.ToDoubleForDB(xml.SelectData("OutDBT_C"), out dblTmp);
            vmOdr.CurrentOutdoorDesign.CoolingDesignCondition.OutdoorDryBulb = new VRFCommon.Units.Temperature() { CalcValue = dblTmp }.UIValue;

            // 相对湿度
            ValueExtensions.ToDoubleForDB(xml.SelectData("RelativeHumidity_C"), out dblTmp);
            // Relative humidity has no unit, so it is stored and loaded without conversion.
            vmOdr.CurrentOutdoorDesign.CoolingDesignCondition.IndoorHumidity = dblTmp;

            // 室内制热干球温度
            ValueExtensions.ToDoubleForDB(xml.SelectData("InDBT_H"), out dblTmp);
            vmOdr.CurrentOutdoorDesign.HeatingDesignCondition.IndoorDryBulb = new VRFCommon.Units.Temperature() { CalcValue = dblTmp }.UIValue;

            // 室外制热干球温度
            ValueExtensions.ToDoubleForDB(xml.SelectData("OutDBT_H"), out dblTmp);
            vmOdr.CurrentOutdoorDesign.HeatingDesignCondition.OutdoorDryBulb = new VRFCommon.Units.Temperature() { CalcValue = dblTmp }.UIValue;

            // 室外制热湿球温度
            ValueExtensions.ToDoubleForDB(xml.SelectData("OutWBT_H"), out dblTmp);
            vmOdr.CurrentOutdoorDesign.HeatingDesignCondition.OutdoorWebBulb = new VRFCommon.Units.Temperature() { CalcValue = dblTmp }.UIValue;

            // 相对湿度
            ValueExtensions.ToDoubleForDB(xml.SelectData("RelativeHumidity_H"), out dblTmp);
            vmOdr.CurrentOutdoorDesign.HeatingDesignCondition.OutdoorHumidity = dblTmp;

            // 制冷
            ValueExtensions.ToDoubleForDB(xml.SelectData("Cooling"), out dblTmp);
            // Capacities use UIValue_Capa, the capacity-specific display value of Energy, in both
            // directions.
            vm.CurrentSelectIndoor.Cooling = new VRFCommon.Units.Energy() { CalcValue = dblTmp }.UIValue_Capa;

            //// 显热
            ValueExtensions.ToDoubleForDB(xml.SelectData("Sensible"), out dblTmp);
            vm.CurrentSelectIndoor.Sensible = new VRFCommon.Units.Energy() { CalcValue = dblTmp }.UIValue_Capa;

            //// 制热
            ValueExtensions.ToDoubleForDB(xml.SelectData("Heating"), out dblTmp);
            vm.CurrentSelectIndoor.Heating = new VRFCommon.Units.Energy() { CalcValue = dblTmp }.UIValue_Capa;

            // 静压值
            ValueExtensions.ToDoubleForDB(xml.SelectData("StaticPrussure"), out dblTmp);
            vm.CurrentSelectIndoor.StaticPressure = new VRFCommon.Units.Pressure() { CalcValue = dblTmp }.UIValue;            
        }

        /// <summary>
        /// 将设计条件文件写
        /// </summary>
        private void WriteControlValue()
        {
            // Mirrors InitControlValue: each UI value is converted back to °C, W or Pa, so a save
            // followed by a load gives the same displayed values.
            xml.WriteData("InDBT_C", new VRFCommon.Units.Temperature() { UIValue = vmOdr.CurrentOutdoorDesign.CoolingDesignCondition.IndoorDryBulb }.GetValue(VRFCommon.Units.Enum.TemperatureUnit.C));
            xml.WriteData("InWBT_C", new VRFCommon.Units.Temperature() { UIValue = vmOdr.CurrentOutdoorDesign.CoolingDesignCondition.IndoorWebBulb }.GetValue(VRFCommon.Units.Enum.TemperatureUnit.C));
            xml.WriteData("OutDBT_C", new VRFCommon.Units.Temperature() { UIValue = vmOdr.CurrentOutdoorDesign.CoolingDesignCondition.OutdoorDryBulb }.GetValue(VRFCommon.Units.Enum.TemperatureUnit.C));
            xml.WriteData("RelativeHumidity_C", vmOdr.CurrentOutdoorDesign.CoolingDesignCondition.IndoorHumidity);

            xml.WriteData("InDBT_H", new VRFCommon.Units.Temperature() { UIValue = vmOdr.CurrentOutdoorDesign.HeatingDesignCondition.IndoorDryBulb }.GetValue(VRFCommon.Units.Enum.TemperatureUnit.C));
            xml.WriteData("OutDBT_H", new VRFCommon.Units.Temperature() { UIValue = vmOdr.CurrentOutdoorDesign.HeatingDesignCondition.OutdoorDryBulb }.GetValue(VRFCommon.Units.Enum.TemperatureUnit.C));
            xml.WriteData("OutWBT_H", new VRFCommon.Units.Temperature() { UIValue = vmOdr.CurrentOutdoorDesign.HeatingDesignCondition.OutdoorWebBulb }.GetValue(VRFCommon.Units.Enum.TemperatureUnit.C));
            xml.WriteData("RelativeHumidity_H", vmOdr.CurrentOutdoorDesign.HeatingDesignCondition.OutdoorHumidity);

            xml.WriteData("Cooling", new VRFCommon.Units.Energy() { UIValue_Capa = vm.CurrentSelectIndoor.Cooling }.GetValue(VRFCommon.Units.Enum.EnergyUnit.W));
            xml.WriteData("Sensible", new VRFCommon.Units.Energy() { UIValue_Capa = vm.CurrentSelectIndoor.Sensible }.GetValue(VRFCommon.Units.Enum.EnergyUnit.W));
            xml.WriteData("Heating", new VRFCommon.Units.Energy() { UIValue_Capa = vm.CurrentSelectIndoor.Heating }.GetValue(VRFCommon.Units.Enum.EnergyUnit.W));
            xml.WriteData("StaticPrussure", new VRFCommon.Units.Pressure() { UIValue = vm.CurrentSelectIndoor.StaticPressure }.GetValue(VRFCommon.Units.Enum.PressureUnit.Pa));
            // The file is written only after every key has been set.
            xml.WriteXML("RoofTopDesignCondition.xml");
        }
        #endregion

        /// <summary>
        /// 验证错误统计
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Add_Error(object sender, ValidationErrorEventArgs e)
        {
            // The five capacity and pressure boxes are recounted from scratch by UpdateErrorCount,
            // because whether their errors count depends on their panel being visible.
            if (e.Source is TextBox)
            {
                TextBox tb = e.Source as TextBox;
                switch (tb.Name)
                {
                    case "TxtCooling":
                    case "TxtSensible":
                    case "TxtHeating":
                    case "TxtStaticPressure":
                    case "TxtFreshAir":
                        UpdateErrorCount();
                        return;
                }
            }

            // All other controls adjust the running counter by one each time an error is added or
            // removed.
            if (e.Action == ValidationErrorEventAction.Added)
            {
                countError++;
            }
            else
            {
                countError--;
            }
            // The confirm button is enabled only when neither counter holds an error.
            if (countError + countChangeError > 0)
            {
                this.BtnAddIndu.IsEnabled = false;
            }
            else
            {
                this.BtnAddIndu.IsEnabled = true;
            }
        }

        /// <summary>
        /// 修改验证错误统计
        /// </summary>
        private void UpdateErrorCount()
        {
            // A box counts only when it has a validation error and its panel is visible; an error
            // in a collapsed panel, such as static pressure for a non-AHU series, does not block
            // confirming.
            int static_num = Validation.GetHasError(TxtStaticPressure) == true && panStaticPressure.Visibility == System.Windows.Visibility.Visible ? 1 : 0;
            int freshAir_num = Validation.GetHasError(TxtFreshAir) == true && panfreshAir.Visibility == System.Windows.Visibility.Visible ? 1 : 0;
            int heating_num = Validation.GetHasError(TxtHeating) == true && panHeating.Visibility == System.Windows.Visibility.Visible ? 1 : 0;
            int sensible_num = Validation.GetHasError(TxtSensible) == true && panSensible.Visibility == System.Windows.Visibility.Visible ? 1 : 0;
            int cooling_num = Validation.GetHasError(TxtCooling) == true && panCooling.Visibility == System.Windows.Visibility.Visible ? 1 : 0;

            // The count is replaced, not added to, so repeated events for the same box cannot
            // build it up.
            countChangeError = static_num + freshAir_num + heating_num + sensible_num + cooling_num;

            if (countError + countChangeError > 0)
            {
                this.BtnAddIndu.IsEnabled = false;
            }
            else
            {
                this.BtnAddIndu.IsEnabled = true;
            }
        }

        /// <summary>
        /// 室内机ViewModel属性变化事件，绑定室内机型,系列
        /// </summary>
        private void RoofTopBaseInfoModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // 当改变室内机的电源时
            if (e.PropertyName == "Power")
            {
                // Changing power rebuilds the type list for that power and selects its first
                // entry; indexing [0] throws if GetIndoorType returned nothing.
                vm.CurrentSelectIndoor.IndoorTypeCollection.Clear();

                var type = vm.GetIndoorType("", vm.CurrentSelectIndoor.Power);
                foreach (var item in type)
                {
                    vm.CurrentSelectIndoor.IndoorTypeCollection.Add(item);
                }
                // Setting IndoorType here lets the IndoorType branch below refresh the series list
                // when that property reports its change.
                vm.CurrentSelectIndoor.IndoorType = vm.CurrentSelectIndoor.IndoorTypeCollection[0];
                return;
            }

            // 当改变室内机的类型时
            if (e.PropertyName == "IndoorType")
            {
                // A null type, as happens while the list is being rebuilt, is ignored.
                if (vm.CurrentSelectIndoor.IndoorType == null) return;

                vm.CurrentSelectIndoor.IndoorSeriesCollection.Clear();

                var indoorSeris = vm.GetIndoorSeries("", vm.CurrentSelectIndoor.Power, vm.CurrentSelectIndoor.IndoorType.Name);
                foreach (var item in indoorSeris)
                {
                    vm.CurrentSelectIndoor.IndoorSeriesCollection.Add(item);
                }
                // Selecting the first series moves the cascade on to the IduSeries branch.
                vm.CurrentSelectIndoor.IduSeries = vm.CurrentSelectIndoor.IndoorSeriesCollection[0];
            }
            // 当改变室内机的系列时
            else if (e.PropertyName == "IduSeries")
            {
                if (vm.CurrentSelectIndoor.IduSeries == null) return;
                // Applies the series to the form first: it shows or hides static pressure and
                // drops a chosen model that belongs to another series.
                IndoorSeries_Changed(vm.CurrentSelectIndoor.IduSeries);

                vmOdr.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeriesCollection.Clear();

                // Outdoor series are looked up for the indoor unit's outdoor type and power,
                // limited to rooftop units and R410A refrigerant.
                var outdoorSeri = vmOdr.GetOutdoorSeries(vm.CurrentSelectIndoor.OutdoorType.Name, vm.CurrentSelectIndoor.Power, VRFCommon.SelectorType.RoofTop, VRFModel.Enum.RefrigerantType.R410A);
                foreach (var item in outdoorSeri)
                {
                    vmOdr.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeriesCollection.Add(item);
                }
                // The matching outdoor series is the one whose SeriesFlag equals the indoor
                // series' ODUSeriesFlag; FirstOrDefault leaves it null when none matches.
                vmOdr.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries = vmOdr.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeriesCollection.FirstOrDefault(p => p.SeriesFlag == vm.CurrentSelectIndoor.IduSeries.ODUSeriesFlag);

                vm.UpdateRoofTopSeries(e.PropertyName, vm.CurrentSelectIndoor.Power);
            }
            else
            {
                // Humidity changes are the only other property that does not rerun
                // UpdateRoofTopSeries.
                if (e.PropertyName == "Humidity")
                {
                    return;
                }
                vm.UpdateRoofTopSeries(e.PropertyName, vm.CurrentSelectIndoor.Power);
            }
        }

        private void IndoorSeries_Changed(BaseIDUSeries indoorSeries)
        {
            if (indoorSeries != null)
            {
                UpdateControls(indoorSeries.IduType);

                // With no model chosen there is nothing to clear.
                if (vm.CurrentSelectIndoor.IndoorModel == null) return;

                // A model from another series is dropped together with its name, so the
                // manual-selection check on confirm sees an empty model.
                if (indoorSeries.SeriesFlag != vm.CurrentSelectIndoor.IndoorModel.SeriesFlag)
                {
                    vm.CurrentSelectIndoor.IndoorModel = null;
                    vm.CurrentSelectIndoor.ModelName = string.Empty;
                }
            }
        }

        private void UpdateControls(VRFModel.Enum.IDUType iduType)
        {
            switch (iduType)
            {
                // Only air handling units show the static-pressure panel; it is collapsed for
                // every other unit type.
                case VRFModel.Enum.IDUType.AHU:
                    panStaticPressure.Visibility = Visibility.Visible;
                    break;
                default:
                    panStaticPressure.Visibility = Visibility.Collapsed;
                    break;
            }
        }

        /// <summary>
        /// 制冷热设计条件改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DesignContext_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Humidity changes are skipped; any temperature change reruns the rooftop calculation
            // without collecting messages.
            if (e.PropertyName != "IndoorHumidity" && e.PropertyName != "OutdoorHumidity")
            {
                VRFProject.IndoorUnit.SystemIDU systemIDU = vm.GetSystemIDU();
                // If no indoor system exists yet, a new empty one is passed so the calculation
                // still runs.
                if (systemIDU == null)
                {
                    systemIDU = new VRFProject.IndoorUnit.SystemIDU();
                }
                // isEdit is passed on and the last argument is false here, while
                // ConnectVmIndoorVmOutdoor passes false and true.
                vmOdr.UpdateRoofTopInfo(null, systemIDU.m_IDUInfo, this.isEdit, false);
            }
        }

        /// <summary>
        /// 修改Cooling或Sensible UI显示,实现Cooling和Sensible只显示一个。
        /// </summary>
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            var type_box = CbIduSeries.SelectedItem as BaseIDUSeries;
            var type_tem = type_box.IduType;
            // Only one of Cooling and Sensible is shown at a time; UpdateErrorCount counts only
            // visible panels, so the hidden box stops counting the next time it is recomputed.
            if (SenCheck.IsChecked==true)
            {
                //根据Cooling/Sensible判断显示哪一个
                this.panSensible.Visibility = System.Windows.Visibility.Visible;
                this.panCooling.Visibility = System.Windows.Visibility.Collapsed;
                // SensibleIsVisible records on the indoor model which capacity the user entered.
                vm.CurrentSelectIndoor.SensibleIsVisible = true;
            }
            else
            {
                //根据Cooling/Sensible判断显示哪一个
                this.panSensible.Visibility = System.Windows.Visibility.Collapsed;
                this.panCooling.Visibility = System.Windows.Visibility.Visible;
                vm.CurrentSelectIndoor.SensibleIsVisible = false;
            }
        }

        #region  室内机设计条件

        /// <summary>
        /// 打开或关闭室内机设计条件窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void IdrDgnCnd_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Opens the window when it was never opened or has been closed, and closes it when it
            // is showing.
            if (this.winIdrDgnCnd == null || !this.winIdrDgnCnd.IsVisible)
            {
                this.winIdrDgnCnd = new WinIdrDgnCnd(vm.vmIdrDgnCnd);
                this.winIdrDgnCnd.Owner = Window.GetWindow(this);
                winIdrDgnCnd.WindowStartupLocation = WindowStartupLocation.Manual;

                // When the series window is loaded, the conditions window opens to the right of
                // this dialog and 180 units below its top.
                if ((this.win != null && win.IsLoaded))
                {
                    winIdrDgnCnd.Top = this.Top + 60 + 120;
                    winIdrDgnCnd.Left = this.Left + this.Width + 1;
                }
                else
                {
                    System.Windows.Rect rect = SystemParameters.WorkArea;
                    // Otherwise the dialog and the new window are centered as a pair. Example:
                    // work width 1920, this width 600, window width 400 give Left = 460 and window
                    // Left = 1061.
                    this.Left = (rect.Width - (this.Width + winIdrDgnCnd.Width)) / 2;
                    winIdrDgnCnd.Top = this.Top + 180;
                    winIdrDgnCnd.Left = this.Left + this.Width + 1;
                }
                this.winIdrDgnCnd.Show();
            }
            else
            {
                winIdrDgnCnd.Close();
            }
        }

        private void txDgn_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            TextBlock tb = sender as TextBlock;
            // The clicked text block's DataContext is cast with as, so a context of another type
            // reaches SetIdrDgnCnd as null.
            if (tb.DataContext != null)
            {
                var idrDgnCnd = tb.DataContext as VRFSelector.ViewModel.Model.IndoorModel.IdrDgnCnd;
                vm.SetIdrDgnCnd(idrDgnCnd);
            }
        }

        #endregion

        private void DefaultName_Click(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.CustomName.Visibility = System.Windows.Visibility.Visible;
            this.DefaultName.Visibility = System.Windows.Visibility.Hidden;
            // Custom naming turns off the duplicate-name warning on confirm and is passed to
            // AddRoofTopIndoorUnitCollection.
            this.Nameflag = true;
        }

        private void CustomName_Click(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.CustomName.Visibility = System.Windows.Visibility.Hidden;
            this.DefaultName.Visibility = System.Windows.Visibility.Visible;
            // Going back to the default name makes the duplicate-name check on confirm apply
            // again.
            this.Nameflag = false;
        }
    }

}
