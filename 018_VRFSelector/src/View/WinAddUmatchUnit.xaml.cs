/*
 * Collects one Umatch-style indoor unit and its cooling and heating design conditions, then hands
 * the unit to the indoor view model and links it to the outdoor design. The constructor prepares
 * add mode or edit mode: add mode restores the last-used inputs from UmatchDesignCondition.xml,
 * and edit mode shows the unit's current height drop. The Loaded handler binds the controls,
 * shares the outdoor design's conditions with the unit and subscribes change handlers; Closing
 * unsubscribes them. Those handlers run a cascade from outdoor type to power, indoor type and
 * series, and re-run the outdoor calculation. The add button saves the inputs back to the file,
 * then adds the requested number of copies or edits the existing unit, undoing the change when
 * linking to the outdoor design fails. Validation-error counters decide whether that button is
 * enabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using VRFSelector.Common;
using VRFCommon;
using VRFCommon.Units;
using VRFProject;
using VRFProject.IndoorUnit;
using VRFProject.OutdoorUnit;
using VRFModel.Common;
using VRFModel.Enum;
using VRFSelector.Model;
using VRFSelector.View.Dialog;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Model;
using VRFSelector.ViewModel.Model.IndoorModel;
using VRFProject.Project;
using VRFModel;
namespace VRFSelector.View
{
    /// <summary>
    /// WinAddUmatchUnit.xaml 的交互逻辑
    /// </summary>
    public partial class WinAddUmatchUnit : BaseWindow
    {
        #region 成员变量
        #region private
        /// <summary>
        /// Indoor view model. Its CurrentSelectIndoor is the window's data context and is the
        /// object the form edits and adds.
        /// </summary>
        private VRFSelector.ViewModel.VmIndoor vm = null;
        /// <summary>
        /// Outdoor view model. Its CurrentOutdoorDesign supplies the design conditions and receives
        /// the indoor unit as its connection.
        /// </summary>
        private VRFSelector.ViewModel.VmOutdoor vmOdr = null;
        /// <summary>
        /// Chooses between the edit path and the add path in the constructor and in
        /// BtnAddIndu_Click. It is also passed to every UpdateUmatchOutdoorInfo call.
        /// </summary>
        private bool isEdit = false;
        /// <summary>
        /// Set to true by DefaultName_Click and back to false by CustomName_Click. It is passed to
        /// CreateIndName and AddUmatchIndoorUnitCollection, and while it is true the duplicate-name
        /// message is not shown.
        /// </summary>
        private bool Nameflag;

        /// <summary>
        /// Shared by InitControlValue and WriteControlValue. The constructor calls ReadXML on both
        /// paths, so the file is always loaded before the add click calls WriteData and WriteXML.
        /// </summary>
        private XmlHelper xml = new XmlHelper();
        /// <summary>
        /// Holds the DataSet returned by the most recent ReadXML call.
        /// </summary>
        DataSet ds = null;

        /// <summary>
        /// Running count of validation errors reported by Add_Error for every control except the
        /// five demand text boxes. Each Added event raises it by one, and each removal lowers it by
        /// one.
        /// </summary>
        private int countError = 0;
        /// <summary>
        /// Rebuilt from scratch by UpdateErrorCount, never adjusted step by step. It counts only
        /// the demand boxes whose panels are visible, so errors on a hidden panel never disable the
        /// add button.
        /// </summary>
        private int countChangeError = 0;

        /// <summary>
        /// Series picker window. It is kept so that Closing can close it, and so that
        /// IdrDgnCnd_MouseDown can tell whether it is already on screen when placing the condition
        /// window.
        /// </summary>
        private WinIndoorUnitSeries win;

        Dictionary<string, int> dicErrorControl = new Dictionary<string, int>();

        /// <summary>
        /// Design-condition window, opened and closed in turn by IdrDgnCnd_MouseDown. A new
        /// instance is created whenever this field is null or the window is not visible.
        /// </summary>
        private WinIdrDgnCnd winIdrDgnCnd;
        /// <summary>
        /// Both helper fields come from GetInstance(). This one is used for GetCalcSetting, and
        /// ProjectHelper is used to reach the current project's edit flag.
        /// </summary>
        private iProjectContainerHelpr ProjectHelepr = VRFProject.ProjectContainerHelpr.GetInstance();

         // 获取当前工程
        VRFProject.ProjectContainerHelpr ProjectHelper = VRFProject.ProjectContainerHelpr.GetInstance();

        #endregion
        #endregion

        #region 构造
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="_vm"></param>
        /// <param name="_vmOdr"></param>
        public WinAddUmatchUnit(VRFSelector.ViewModel.VmIndoor _vm, VRFSelector.ViewModel.VmOutdoor _vmOdr, int num = 0, bool _isEdit = false)
        {
            // Cleared before CreateIndName runs, so a new window always starts with the generated
            // default name.
            Nameflag = false;
            // Gives WPF bindings and converters in this window the user's current culture, so
            // numbers are parsed and shown in the local format.
            this.Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);
            vm = _vm;
            vmOdr = _vmOdr;
            isEdit = _isEdit;
            InitializeComponent();
            // Runs after InitializeComponent because the named elements must exist before their
            // texts can be localized.
            VRFSelector.Common.LanguageHelper.GetElement(this);
            // A drop of exactly 0 preselects the Zero option. In add mode, InitControlValue then
            // overwrites the drop from the file. In edit mode, GetDropODU sets the option from
            // IsAboveOdu.
            if (vm.CurrentSelectIndoor.DropFromOdu == 0)
            {
                Zero.IsChecked = true;
                TxtDropODU.Text = "0";
            }
            if (!isEdit)
            {
                // Only a newly added unit gets a generated name. In edit mode the existing name is
                // kept.
                vm.CurrentSelectIndoor.Name = vm.CreateIndName(Nameflag);
                //读取文件值并赋值
                InitControlValue();
                // The count box is shown only in add mode, because only the add path reads
                // InPutCount to add several identical units.
                InPutTextView.Visibility = Visibility.Visible;
                Btn_Cancel.Margin = new Thickness(50, 12, 10, 12);
                BtnAddIndu.Margin = new Thickness(20, 12, 0, 12);
            }
            else
            {
                // Edit mode loads the file only so that WriteControlValue can later write into it.
                // No value is restored from the file, and the drop comes from the unit itself
                // through GetDropODU.
                ds = xml.ReadXML("UmatchDesignCondition.xml");//打开XML
                GetDropODU();
                InPutTextView.Visibility = System.Windows.Visibility.Collapsed;
                Btn_Cancel.Margin = new Thickness(100, 12, 10, 12);
                BtnAddIndu.Margin = new Thickness(100, 12, 10, 12);
            }

            // A num of 2 selects caption key W00001, and any other value selects W70006.
            // LanguageHelper turns the key into the visible text.
            if (num == 2)
            {
                BtnAddIndu.Content = LanguageHelper.GetControlLanguage("W00001");//确认并继续添加
            }
            else
            {
                BtnAddIndu.Content = LanguageHelper.GetControlLanguage("W70006");//完成并继续添加系统
            }
            // Keeps the outdoor design on the same power supply as the indoor unit from the start.
            // The OutdoorType handler repeats this step whenever power is reselected.
            vmOdr.CurrentOutdoorDesign.OutdoorBaseInfoModel.Power = vm.CurrentSelectIndoor.Power;

            // The project stays flagged as being edited for as long as this window is open.
            // winAddIndoor_Closing sets the flag back to false.
            ProjectHelper.GetCurrProject().m_ProjectContext.m_isEdit = true;
        }

        /// <summary>
        /// Turns the unit's IsAboveOdu and signed DropFromOdu into a radio choice and a positive
        /// number in TxtDropODU. BtnAddIndu_Click reverses this, taking the sign from which radio
        /// button is checked.
        /// </summary>
        private void GetDropODU()
        {
            if (vm.CurrentSelectIndoor.IsAboveOdu == DropFromIdu.Zero)
            {
                Zero.IsChecked = true;
                TxtDropODU.Visibility = System.Windows.Visibility.Collapsed;
                ZeroValue.Visibility = System.Windows.Visibility.Visible;
                TxtDropODU.Text = "0";
            }

            if (vm.CurrentSelectIndoor.IsAboveOdu == DropFromIdu.OduAbove)
            {
                // Outdoor unit above: the stored positive drop is shown as it is.
                Odu.IsChecked = true; TxtDropODU.Visibility = System.Windows.Visibility.Visible;
                ZeroValue.Visibility = System.Windows.Visibility.Collapsed;
                TxtDropODU.Text = vm.CurrentSelectIndoor.DropFromOdu.ToString();
            }

            if (vm.CurrentSelectIndoor.IsAboveOdu == DropFromIdu.IduAbove)
            {
                Idu.IsChecked = true;
                TxtDropODU.Visibility = System.Windows.Visibility.Visible;
                ZeroValue.Visibility = System.Windows.Visibility.Collapsed;
                // Indoor unit above: the stored drop is negative, so it is negated for display.
                // For example, -3 shows as "3".
                TxtDropODU.Text = (-vm.CurrentSelectIndoor.DropFromOdu).ToString();
            }
        }
        #endregion

        #region 窗体事件方法

        /// <summary>
        /// 窗体加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BaseWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // InitControl runs before RegisgerEvent, so the assignments it makes (conditions,
            // units, series refresh) happen before the change handlers are attached and do not
            // start the selection cascade.
            InitControl();
            RegisgerEvent();
        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitControl()
        {
            // The window binds to the indoor unit, while the condition panel binds to the outdoor
            // design.
            this.DataContext = vm.CurrentSelectIndoor;
            PanelCondition.DataContext = vmOdr.CurrentOutdoorDesign;

            // Gives the indoor unit the outdoor design's condition objects, so both sides work
            // from the same cooling and heating conditions.
            vm.CurrentSelectIndoor.CoolingDesignCondition = vmOdr.CurrentOutdoorDesign.CoolingDesignCondition;
            vm.CurrentSelectIndoor.HeatingDesignCondition = vmOdr.CurrentOutdoorDesign.HeatingDesignCondition;
            vm.CurrentSelectIndoor.CurrentUnit = PageConst.PreferenceUnitsModel.PreferenceInfo.Units;
            // Called with an empty property name, as BtnHelp_Click also does. It refreshes the
            // series before UpdateControls reads IduSeries.
            vm.UpdateUmatchIndoorSeries("", vm.CurrentSelectIndoor.Power);
            UpdateControls(vm.CurrentSelectIndoor.IduSeries.IduType);
        }

        /// <summary>
        /// 注册事件
        /// </summary>
        private void RegisgerEvent()
        {
            // Each subscription here has a matching removal in winAddIndoor_Closing on the same
            // objects. The two lists must be changed together.
            vm.CurrentSelectIndoor.PropertyChanged += UmatchBaseInfoModel_PropertyChanged;
            vmOdr.CurrentOutdoorDesign.CoolingDesignCondition.PropertyChanged += DesignContext_PropertyChanged;
            vmOdr.CurrentOutdoorDesign.HeatingDesignCondition.PropertyChanged += DesignContext_PropertyChanged;
        }

        /// <summary>
        /// 添加室内机
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnAddIndu_Click(object sender, RoutedEventArgs e)
        {
            // Collects the messages from UpdateUmatchOutdoorInfo. PageCommon.ShowMsg displays them
            // when linking fails.
            Mes mes = new Mes();
            // The duplicate-name warning applies only while the generated name is in use (Nameflag
            // false).
            if (vm.IsNameExcite(vm.CurrentSelectIndoor.Name) == true && Nameflag == false)
            {
                MessageBox.Show(LanguageHelper.GetControlLanguage("W30052"));
            }

            // Choosing a model by hand requires a model name. This check returns before the
            // progress thread is opened, so it needs no cleanup.
            if ((vm.CurrentSelectIndoor.ModelName == "" || vm.CurrentSelectIndoor.ModelName == null) && ChkManual.IsChecked == true)
            {
                MessageBox.Show(LanguageHelper.GetControlLanguage("Dgn0016"));
                return;
            }
            // OpenThread is paired with IsClose in the finally block, so every exit closes it,
            // including the early returns and the localized-error path.
            ThreadManager.OpenThread();
            try
            {
                // Turns the positive text back into a signed drop. Idu negates it and Odu keeps
                // it, so "5" becomes -5 or 5. With Zero checked nothing is assigned, because
                // Zero_Click already set the drop to 0.
                if (Idu.IsChecked == true)
                {
                    vm.CurrentSelectIndoor.DropFromOdu = -Convert.ToDouble(TxtDropODU.Text);
                }

                if (Odu.IsChecked == true)
                {
                    vm.CurrentSelectIndoor.DropFromOdu = Convert.ToDouble(TxtDropODU.Text);
                }

                // The inputs are saved before any unit is added, so the next window opens with
                // them even if the add then fails.
                WriteControlValue(); //缓存文件值

                vmOdr.m_IsIncludeGateWay = vm.CurrentSelectIndoor.m_IsIncludeGateWay;

                if (!isEdit)
                {
                    // The count is processed only when IllegalChar returns true. Otherwise the box
                    // is reset to "1" and key W30036 is raised.
                    if (vm.IllegalChar(InPutCount.Text))
                    {
                        // A non-zero count longer than 10 characters or greater than 80 raises
                        // W30039. For example, "81" is rejected and "80" adds 80 units. "0" passes
                        // this check but the loop below runs zero times, so nothing is added.
                        if (Convert.ToInt64(InPutCount.Text) != 0 && (InPutCount.Text.Length > 10 || Convert.ToInt64(InPutCount.Text) > 80))
                        {
                            throw new Exception("W30039");
                        }

                        // EnableFlag becomes true only on the last pass. With a count of 3, passes
                        // 0 and 1 send false and pass 2 sends true.
                        bool EnableFlag = false;

                        for (int i = 0; i < Convert.ToInt64(InPutCount.Text); i++)
                        {
                            if (i == (Convert.ToInt64(InPutCount.Text) - 1))
                                EnableFlag = true;
                            vmOdr.CurrentOutdoorDesign.OutdoorBaseInfoModel.Name = vm.CurrentSelectIndoor.Name;

                            // Adds a copy of the current unit and sets CurrentSelectIndoorId.
                            // ConnectVmIndoorVmOutdoor then finds the unit by that id.
                            vm.AddUmatchIndoorUnitCollection(Nameflag, EnableFlag);

                            try
                            {
                                // On a failed link, this unit is removed and the id is reset to
                                // Guid.Empty before the messages are shown. Units added on earlier
                                // passes of the loop stay in the collection.
                                if (!ConnectVmIndoorVmOutdoor(mes))
                                {
                                    //不能添加室内机时
                                    vmOdr.CurrentOutdoorDesign.ConnectionIndoorCollection.Clear();
                                    vm.DeleteIndoorUnitCollection(vm.CurrentSelectIndoorId);
                                    vm.CurrentSelectIndoorId = Guid.Empty;
                                    PageCommon.ShowMsg(mes);
                                    return;
                                }
                                //添加室内机时，如果室外机名字不为空，也会顺便添加
                                if (!string.IsNullOrEmpty(vmOdr.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorName))
                                {
                                    vmOdr.AddOutdoor();
                                    vm.AllIndoorUnitCollection[vm.AllIndoorUnitCollection.Count - 1].SysId = vm.GetSystemIDU().m_Guid_Sys;
                                    vm.UpdateAllIndoorUnitCollection();
                                    PageConst.CurrentFlow = "BtnPiping";
                                }
                            }
                            catch (Exception ex)
                            {
                                vm.DeleteIndoorUnitCollection(vm.CurrentSelectIndoorId);
                                vm.CurrentSelectIndoorId = Guid.Empty;
                                throw ex;
                            }
                        }

                        // Puts the count back to 1 after a successful run. The window stays open
                        // so the user can add more units.
                        InPutCount.Text = "1";
                    }
                    else
                    {
                        InPutCount.Text = "1";
                        throw new Exception("W30036");
                    }
                }
                else
                {
                    // The old outdoor system and indoor system are captured before anything is
                    // edited, so the catch block below can restore both.
                    vmOdr.CurrentOutdoorDesign.OutdoorBaseInfoModel.Name = vm.CurrentSelectIndoor.Name;
                    ProjectSystem oldOutdoorSystem = vmOdr.GetProjectSystem();
                    SystemIDU oldIndoorSystem = vm.GetSystemIDU();

                    try
                    {
                        vm.EditIndoorUnitCollection();
                        // If linking fails, only the indoor system is restored and the window
                        // stays open. If it succeeds, the outdoor is edited, the collection is
                        // refreshed and the window closes.
                        if (!ConnectVmIndoorVmOutdoor(mes))
                        {
                            //恢复工程数据
                            vm.ResetIndoorUnitCollection(oldIndoorSystem);
                            PageCommon.ShowMsg(mes);
                            return;
                        }
                        vmOdr.EditOutdoor();
                        vm.UpdateAllIndoorUnitCollection();
                        this.Close();
                    }
                    catch (Exception ex)
                    {
                        vmOdr.SetProjectSystem(oldOutdoorSystem);
                        vm.ResetIndoorUnitCollection(oldIndoorSystem);
                        throw ex;
                    }
                }
            }
            catch (Exception ex)
            {
                // ex.Message is used as a language key, so the exceptions thrown above carry keys
                // such as W30039 rather than readable text.
                MessageBox.Show(LanguageHelper.GetControlLanguage(ex.Message));
                return;
            }
            finally
            {
                ThreadManager.IsClose();
            }
        }

        /// <summary>
        /// Makes the currently selected indoor unit the only connection of the outdoor design, then
        /// runs the Umatch outdoor calculation with the system's indoor data. The bool result and
        /// any messages placed in mes come straight from UpdateUmatchOutdoorInfo.
        /// </summary>
        private bool ConnectVmIndoorVmOutdoor(Mes mes)
        {
            BaseIndoor _Indoor = vm.AllIndoorUnitCollection.FirstOrDefault(item => item.Id == vm.CurrentSelectIndoorId);
            vmOdr.CurrentOutdoorDesign.ConnectionIndoorCollection.Clear();
            vmOdr.CurrentOutdoorDesign.ConnectionIndoorCollection.Add(_Indoor);
            return vmOdr.UpdateUmatchOutdoorInfo(mes, vm.GetSystemIDU().m_IDUInfo, isEdit, true);
        }

        /// <summary>
        /// 添加室内机型
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChkManual_Click(object sender, RoutedEventArgs e)
        {
            // The picker opens only when the box becomes checked. Unchecking does nothing here,
            // and win_Closed unchecks the box when no model was chosen.
            if (ChkManual.IsChecked == true)
            {
                ShowWinIndoorUnitSeries();
            }
        }

        private void BtnHelp_Click(object sender, MouseButtonEventArgs e)
        {
            // The help icon refreshes the series list and opens the picker whatever the state of
            // the checkbox.
            vm.UpdateUmatchIndoorSeries("", vm.CurrentSelectIndoor.Power);
            ShowWinIndoorUnitSeries();
        }

        /// <summary>
        /// Places the series picker next to this window. It compares the working area of the screen
        /// under this window's top-left corner with SystemParameters.WorkArea, the primary screen's
        /// work area, and handles three cases: the same screen, a screen to the left or above, and
        /// a screen to the right or below.
        /// </summary>
        private void ShowWinIndoorUnitSeries()
        {
            win = WinIndoorUnitSeries.CreateWindows(vm);
            win.Closed += win_Closed;
            win.WindowStartupLocation = WindowStartupLocation.Manual;
            var oldRect = SystemParameters.WorkArea;
            var rect = System.Windows.Forms.Screen.GetWorkingArea(new System.Drawing.Point((int)this.Left, (int)this.Top));
            if (rect.X == oldRect.X && rect.Y == oldRect.Y &&
                rect.Width == oldRect.Width && rect.Height == oldRect.Height)
            {
                // On the same screen, the picker first goes to the right if it fits there and
                // otherwise to the left. The two lines after this branch then centre the pair. For
                // example, with a width of 1920, this window at 600 and the picker at 400, Left
                // becomes 460 and the picker's Left becomes 1061.
                if (oldRect.Width - this.Left - this.Width > win.Width)
                {
                    win.Top = this.Top;
                    win.Left = this.Left + this.Width;
                }
                else
                {
                    win.Top = this.Top;
                    win.Left = this.Left - win.Width;
                }
                this.Left = (oldRect.Width - (this.Width + win.Width)) / 2;
                win.Left = this.Left + this.Width + 1;
            }
            else if (rect.X < oldRect.X && rect.Y <= oldRect.Y)
            {
                if (rect.Width + this.Left - this.Width < win.Width && rect.Width < this.Width)
                {
                    win.Top = this.Top;
                    win.Left = this.Left - win.Width;
                }
                else
                {
                    win.Top = this.Top;
                    win.Left = this.Left + this.Width;
                }
            }
            else if (rect.X > oldRect.X && rect.Y >= oldRect.Y)
            {
                if (rect.Width + oldRect.Width - this.Left - this.Width > win.Width)
                {
                    win.Top = this.Top;
                    win.Left = this.Left + this.Width;
                }
                else
                {
                    win.Top = this.Top;
                    win.Left = this.Left - win.Width;
                }
            }

            // Setting Owner makes the picker stay above this window and close when its owner
            // closes.
            win.Owner = System.Windows.Window.GetWindow(this);
            PageCommon.Show(win);
        }

        /// <summary>
        /// 子窗口关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void win_Closed(object sender, EventArgs e)
        {
            // If the picker closes without a model chosen, the manual checkbox is unchecked, so
            // the add button's model-name check does not block the user.
            if (vm.CurrentSelectIndoor.IndoorModel == null)
            {
                ChkManual.IsChecked = false;
            }
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void winAddIndoor_Unloaded(object sender, RoutedEventArgs e)
        {
            // Clears the binding when the window is unloaded so the controls stop referring to the
            // indoor unit.
            this.DataContext = null;
        }

        /// <summary>
        /// Closes the picker, clears the project edit flag set in the constructor, and removes the
        /// three handlers added in RegisgerEvent.
        /// </summary>
        private void winAddIndoor_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (win != null)
            {
                win.Close();
            }
            ProjectHelper.GetCurrProject().m_ProjectContext.m_isEdit = false;

            vm.CurrentSelectIndoor.PropertyChanged -= UmatchBaseInfoModel_PropertyChanged;
            vmOdr.CurrentOutdoorDesign.CoolingDesignCondition.PropertyChanged -= DesignContext_PropertyChanged;
            vmOdr.CurrentOutdoorDesign.HeatingDesignCondition.PropertyChanged -= DesignContext_PropertyChanged;
        }
        #endregion

        /// <summary>
        /// Add mode only. Each stored value is read from the loaded file and converted from its
        /// fixed storage unit to the user's display unit through the CalcValue-to-UIValue step. The
        /// keys, including "StaticPrussure", must match those in WriteControlValue exactly.
        /// </summary>
        private void InitControlValue()
        {
            double value = 0;

            #region 工程负荷计算设置
            CalcSetting calcSetting = ProjectHelepr.GetCalcSetting();
            #endregion

            ds = xml.ReadXML("UmatchDesignCondition.xml");//打开XML

            #region 制冷

            #region 制冷室内干球温度
            double InDBT_C = 0;
            ValueExtensions.ToDoubleForDB(xml.SelectData("InDBT_C"), out InDBT_C);
            vmOdr.CurrentOutdoorDesign.CoolingDesignCondition.IndoorDryBulb = new Temperature() { CalcValue = InDBT_C }.UIValue;
            #endregion

            #region 制冷室内湿球温度
            double InWBT_C = 0;
            ValueExtensions.ToDoubleForDB(xml.SelectData("InWBT_C"), out InWBT_C);
            vmOdr.CurrentOutdoorDesign.CoolingDesignCondition.IndoorWebBulb = new Temperature() { CalcValue = InWBT_C }.UIValue;
            #endregion

            #region 制冷室外干球温度
            double OutDBT_C = 0;
            ValueExtensions.ToDoubleForDB(xml.SelectData("OutDBT_C"), out OutDBT_C);
            vmOdr.CurrentOutdoorDesign.CoolingDesignCondition.OutdoorDryBulb = new Temperature() { CalcValue = OutDBT_C }.UIValue;
            #endregion

            #region 制冷相对湿度
            double RelativeHumidity_C = 0;
            ValueExtensions.ToDoubleForDB(xml.SelectData("RelativeHumidity_C"), out RelativeHumidity_C);
            // Relative humidity is stored and restored as a plain number, with no unit conversion.
            vmOdr.CurrentOutdoorDesign.CoolingDesignCondition.IndoorHumidity = RelativeHumidity_C;
            #endregion

            #endregion

            #region  制热

            #region 制热室内干球温度
            double InDBT_H = 0;
            ValueExtensions.ToDoubleForDB(xml.SelectData("InDBT_H"), out InDBT_H);
            vmOdr.CurrentOutdoorDesign.HeatingDesignCondition.IndoorDryBulb = new Temperature() { CalcValue = InDBT_H }.UIValue;
            #endregion

            #region 制热室外干温
            double OutDBT_H = 0;
            ValueExtensions.ToDoubleForDB(xml.SelectData("OutDBT_H"), out OutDBT_H);
            vmOdr.CurrentOutdoorDesign.HeatingDesignCondition.OutdoorDryBulb = new Temperature() { CalcValue = OutDBT_H }.UIValue;
            #endregion

            #region 制热室外湿球温度
            double OutWBT_H = 0;
            ValueExtensions.ToDoubleForDB(xml.SelectData("OutWBT_H"), out OutWBT_H);
            vmOdr.CurrentOutdoorDesign.HeatingDesignCondition.OutdoorWebBulb = new Temperature() { CalcValue = OutWBT_H }.UIValue;
            #endregion 

            #region 制热相对湿度
            double RelativeHumidity_H = 0;
            ValueExtensions.ToDoubleForDB(xml.SelectData("RelativeHumidity_H"), out RelativeHumidity_H);
            vmOdr.CurrentOutdoorDesign.HeatingDesignCondition.OutdoorHumidity = RelativeHumidity_H;
            #endregion
            #endregion

            // Enum.Parse throws if the stored text is neither a DropFromIdu name nor a number, and
            // this method does not catch it.
            vm.CurrentSelectIndoor.IsAboveOdu = (DropFromIdu)Enum.Parse(typeof(DropFromIdu), xml.SelectData("IsAboveOdu"));
            DropFromIdu index = vm.CurrentSelectIndoor.IsAboveOdu;
            if (index == DropFromIdu.Zero)
            {
                TxtDropODU.Visibility = System.Windows.Visibility.Collapsed;
                ZeroValue.Visibility = System.Windows.Visibility.Visible;
                TxtDropODU.Text = "0";
            }
            else if (index == DropFromIdu.OduAbove)
            {
                TxtDropODU.Visibility = System.Windows.Visibility.Visible;
                ZeroValue.Visibility = System.Windows.Visibility.Collapsed;
                // The file holds the drop as the magnitude typed in TxtDropODU, and IsAboveOdu
                // stores the direction separately.
                TxtDropODU.Text = xml.SelectData("DropFromOdu");
            }
            else if (index == DropFromIdu.IduAbove)
            {
                TxtDropODU.Visibility = System.Windows.Visibility.Visible;
                ZeroValue.Visibility = System.Windows.Visibility.Collapsed;
                // A negative stored drop is shown as its positive magnitude. For example, "-2" is
                // shown as "2".
                if (Convert.ToDouble(xml.SelectData("DropFromOdu")) < 0)
                {
                    TxtDropODU.Text = (-Convert.ToDouble(xml.SelectData("DropFromOdu"))).ToString();
                }
                else
                {
                    TxtDropODU.Text = Convert.ToDouble(xml.SelectData("DropFromOdu")).ToString();
                }
            }

            ValueExtensions.ToDoubleForDB(xml.SelectData("DropFromOdu"), out value);
            // The stored number is put on the unit as it is. BtnAddIndu_Click applies the sign
            // from the selected radio button before adding.
            vm.CurrentSelectIndoor.DropFromOdu = value;

            ValueExtensions.ToDoubleForDB(xml.SelectData("Cooling"), out value);
            // Capacity values use UIValue_Capa, the capacity form of the energy display value.
            vm.CurrentSelectIndoor.Cooling = new Energy() { CalcValue = value }.UIValue_Capa;

            ValueExtensions.ToDoubleForDB(xml.SelectData("Sensible"), out value);
            vm.CurrentSelectIndoor.Sensible = new Energy() { CalcValue = value }.UIValue_Capa;

            ValueExtensions.ToDoubleForDB(xml.SelectData("Heating"), out value);
            vm.CurrentSelectIndoor.Heating = new Energy() { CalcValue = value }.UIValue_Capa;

            ValueExtensions.ToDoubleForDB(xml.SelectData("StaticPrussure"), out value);
            vm.CurrentSelectIndoor.StaticPressure = new Pressure() { CalcValue = value }.UIValue;

            ValueExtensions.ToDoubleForDB(xml.SelectData("FreshAir"), out value);
            vm.CurrentSelectIndoor.FreshAir = new WindVol() { CalcValue = value }.UIValue;
        }

        /// <summary>
        /// The reverse of InitControlValue. Display values are converted to fixed units (°C, W, Pa,
        /// m3/h), so the file does not depend on the user's unit preference, and WriteXML then
        /// saves everything in one step.
        /// </summary>
        private void WriteControlValue()
        {
            #region 室内干球温度

            xml.WriteData("InDBT_C", new Temperature()
            {
                UIValue = vmOdr.CurrentOutdoorDesign.CoolingDesignCondition.IndoorDryBulb
            }.GetValue(VRFCommon.Units.Enum.TemperatureUnit.C)
            );//制冷风机进口枯球温度/室内干球温度到文件);


            #endregion

            #region 室内湿球温度
            xml.WriteData("InWBT_C", new Temperature()
            {
                UIValue = vmOdr.CurrentOutdoorDesign.CoolingDesignCondition.IndoorWebBulb
            }.GetValue(VRFCommon.Units.Enum.TemperatureUnit.C)
            );//制冷风机进口湿球温度/室内湿球温度到文件
            #endregion

            #region 室外干球温度
            xml.WriteData("OutDBT_C", new Temperature()
            {
                UIValue = vmOdr.CurrentOutdoorDesign.CoolingDesignCondition.OutdoorDryBulb
            }.GetValue(VRFCommon.Units.Enum.TemperatureUnit.C)
            );//制冷风机进口干球温度/室外干球温度到文件);

            #endregion
            xml.WriteData("RelativeHumidity_C", vmOdr.CurrentOutdoorDesign.CoolingDesignCondition.IndoorHumidity);//制冷风机进口相对湿度到文件

            #region 制热的条件
            xml.WriteData("InDBT_H", new Temperature() { UIValue = vmOdr.CurrentOutdoorDesign.HeatingDesignCondition.IndoorDryBulb }.GetValue(VRFCommon.Units.Enum.TemperatureUnit.C)//制热风机进口干球温度/室内干球温度到文件
            );

            xml.WriteData("OutDBT_H", new Temperature() { UIValue = vmOdr.CurrentOutdoorDesign.HeatingDesignCondition.OutdoorDryBulb }.GetValue(VRFCommon.Units.Enum.TemperatureUnit.C)//制热风机进口干球温度/室外干球温度到文件
           );

            xml.WriteData("OutWBT_H", new Temperature() { UIValue = vmOdr.CurrentOutdoorDesign.HeatingDesignCondition.OutdoorWebBulb }.GetValue(VRFCommon.Units.Enum.TemperatureUnit.C)//室外的湿球温度
           );

            xml.WriteData("RelativeHumidity_H", vmOdr.CurrentOutdoorDesign.HeatingDesignCondition.OutdoorHumidity);//制热风机进口相对湿度到文件

            #endregion

            // The drop is saved as the raw text of the box, which is the positive magnitude, not
            // the signed value on the unit.
            xml.WriteData("DropFromOdu", this.TxtDropODU.Text);//室内机与室外机落差写入到文件
            xml.WriteData("IsAboveOdu", vm.CurrentSelectIndoor.IsAboveOdu);// 室内机相对于室外机的位置

            #region 制冷制热需求
            xml.WriteData("Cooling", new Energy() { UIValue_Capa = vm.CurrentSelectIndoor.Cooling }.GetValue(VRFCommon.Units.Enum.EnergyUnit.W));//室内机制冷输入到文件
            xml.WriteData("Sensible", new Energy() { UIValue_Capa = vm.CurrentSelectIndoor.Sensible }.GetValue(VRFCommon.Units.Enum.EnergyUnit.W));//室内机制冷显热需求
            xml.WriteData("Heating", new Energy() { UIValue_Capa = vm.CurrentSelectIndoor.Heating }.GetValue(VRFCommon.Units.Enum.EnergyUnit.W));//室内机制热输入到文件
            #endregion

            xml.WriteData("StaticPrussure", new Pressure() { UIValue = vm.CurrentSelectIndoor.StaticPressure }.GetValue(VRFCommon.Units.Enum.PressureUnit.Pa));//室内机静压输入到文件
            xml.WriteData("FreshAir", new WindVol() { UIValue = vm.CurrentSelectIndoor.FreshAir }.GetValue(VRFCommon.Units.Enum.WindVolUnit.m3h));//室内机新风风量输入到文件

            xml.WriteXML("UmatchDesignCondition.xml");
        }

        /// <summary>
        /// Handles WPF Validation.Error events. For the five demand boxes the event's action is
        /// ignored and UpdateErrorCount counts again from the current state. Other sources change
        /// the running count. For example, two errors elsewhere keep the button disabled until both
        /// are cleared and no visible demand box has an error.
        /// </summary>
        private void Add_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Source is TextBox)
            {
                TextBox tb = e.Source as TextBox;
                string name = tb.Name;
                if (name == "TxtCooling" || name == "TxtSensible" || name == "TxtHeating" || name == "TxtStaticPressure" || name == "TxtFreshAir")
                {
                    UpdateErrorCount();
                    return;
                }
            }

            if (e.Action == ValidationErrorEventAction.Added)
            {
                countError++;
            }
            else
            {
                countError--;
            }
            if (countError + countChangeError > 0)
            {
                BtnAddIndu.IsEnabled = false;
            }
            else
            {
                BtnAddIndu.IsEnabled = true;
            }
        }

        //统计输入控件的error
        private void UpdateErrorCount()
        {
            // Each term is 1 only when its box currently has a validation error and the panel
            // holding it is visible. The sum replaces countChangeError.
            int tb_T1Adjustment = Validation.GetHasError(TxtStaticPressure) && panStaticPressure.Visibility == System.Windows.Visibility.Visible ? 1 : 0;
            int tb_T5MinCondensationTemperature = Validation.GetHasError(TxtFreshAir) && panfreshAir.Visibility == System.Windows.Visibility.Visible ? 1 : 0;
            int tb_T5MinNoReduceTemperature = Validation.GetHasError(TxtHeating) && panHeating.Visibility == System.Windows.Visibility.Visible ? 1 : 0;
            int tb_T5MaxNoReduceTemperature = Validation.GetHasError(TxtSensible) && panSensible.Visibility == System.Windows.Visibility.Visible ? 1 : 0;
            int tb_T4MaxTemperature = Validation.GetHasError(TxtCooling) && panCooling.Visibility == System.Windows.Visibility.Visible ? 1 : 0;
            countChangeError = tb_T1Adjustment + tb_T5MinCondensationTemperature + tb_T5MinNoReduceTemperature + tb_T5MaxNoReduceTemperature + tb_T4MaxTemperature;

            if (countError + countChangeError > 0)
            {
                BtnAddIndu.IsEnabled = false;
            }
            else
            {
                BtnAddIndu.IsEnabled = true;
            }

        }


        /// <summary>
        /// Runs the selection cascade: a new outdoor type refills the power list, a new power
        /// refills the indoor types, a new indoor type refills the series, and a new series updates
        /// the controls and the outdoor series. Each branch picks the first entry, and that
        /// assignment drives the next branch when the setter raises its own change notification.
        /// </summary>
        private void UmatchBaseInfoModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var projectHelper = VRFProject.ProjectContainerHelpr.GetInstance();
            if (e.PropertyName == "OutdoorType")
            {
                vm.CurrentSelectIndoor.PowerCollection.Clear();
                // The power list is always requested for refrigerant R410A.
                var _collection = vmOdr.GetElectricSource(vm.CurrentSelectIndoor.OutdoorType.Name, vm.m_SelectorType, RefrigerantType.R410A);
                foreach (var it in _collection)
                {
                    vm.CurrentSelectIndoor.PowerCollection.Add(it);
                }
                // Picks the first power and copies it to the outdoor design so that both sides
                // stay on the same supply.
                vm.CurrentSelectIndoor.Power = vm.CurrentSelectIndoor.PowerCollection[0];
                vmOdr.CurrentOutdoorDesign.OutdoorBaseInfoModel.Power = vm.CurrentSelectIndoor.Power;
            }
            else if (e.PropertyName == "Power")
            {
                vm.CurrentSelectIndoor.IndoorTypeCollection.Clear();
                var _collection = vm.GetIndoorType(vm.CurrentSelectIndoor.OutdoorType.Name, vm.CurrentSelectIndoor.Power);
                foreach (var it in _collection)
                {
                    vm.CurrentSelectIndoor.IndoorTypeCollection.Add(it);
                }
                vm.CurrentSelectIndoor.IndoorType = vm.CurrentSelectIndoor.IndoorTypeCollection[0];
            }
            else if (e.PropertyName == "IndoorType")
            {
                // Returns without refilling the series when no indoor type is selected.
                if (vm.CurrentSelectIndoor.IndoorType == null) return;
                vm.CurrentSelectIndoor.IndoorSeriesCollection.Clear();
                var _collection = vm.GetIndoorSeries(vm.CurrentSelectIndoor.OutdoorType.Name,
                                                     vm.CurrentSelectIndoor.Power,
                                                     vm.CurrentSelectIndoor.IndoorType.Name);
                foreach (var item in _collection)
                {
                    vm.CurrentSelectIndoor.IndoorSeriesCollection.Add(item);
                }
                vm.CurrentSelectIndoor.IduSeries = vm.CurrentSelectIndoor.IndoorSeriesCollection[0];
            }
            else if (e.PropertyName == "IduSeries")
            {
                if (vm.CurrentSelectIndoor.IduSeries == null) return;
                IndoorSeries_Changed(vm.CurrentSelectIndoor.IduSeries);
                //outdoor
                vmOdr.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeriesCollection.Clear();
                var _collection = vmOdr.GetOutdoorSeries(vm.CurrentSelectIndoor.OutdoorType.Name,
                                                         vm.CurrentSelectIndoor.Power,
                                                          SelectorType.Umatch,
                                                          RefrigerantType.R410A);
                foreach (var item in _collection)
                {
                    vmOdr.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeriesCollection.Add(item);
                }
                // The outdoor series is the one whose SeriesFlag equals the indoor series'
                // ODUSeriesFlag. FirstOrDefault gives null when none match.
                vmOdr.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries = vmOdr.CurrentOutdoorDesign.OutdoorBaseInfoModel
                                                                             .OutdoorSeriesCollection.FirstOrDefault(p => p.SeriesFlag == vm.CurrentSelectIndoor.IduSeries.ODUSeriesFlag);
                vm.UpdateUmatchIndoorSeries(e.PropertyName, vm.CurrentSelectIndoor.Power);
            }
            else if (e.PropertyName == "Humidity")
            {
                // Humidity changes end the cascade without refreshing the series.
                return;
            }
            else
            {
                // Every other property change is passed to UpdateUmatchIndoorSeries along with its
                // name.
                vm.UpdateUmatchIndoorSeries(e.PropertyName, vm.CurrentSelectIndoor.Power);
            }
        }


        /// <summary>
        /// 室内机系列变更
        /// </summary>
        /// <param name="indoorSeries"></param>
        private void IndoorSeries_Changed(BaseIDUSeries indoorSeries)
        {
            // Updates the static-pressure panel for the new series. A model picked by hand that
            // belongs to another series (different SeriesFlag) is cleared, so the manual-model
            // check in BtnAddIndu_Click fails until a new model is picked.
            if (indoorSeries != null)
            {
                UpdateControls(indoorSeries.IduType);

                if (vm.CurrentSelectIndoor.IndoorModel == null)
                    return;
                if (indoorSeries.SeriesFlag != vm.CurrentSelectIndoor.IndoorModel.SeriesFlag)
                {
                    vm.CurrentSelectIndoor.IndoorModel = null;
                    vm.CurrentSelectIndoor.ModelName = string.Empty;
                }
            }
        }

        private void UpdateControls(IDUType iduType)
        {
            // Only Umatch_Duct shows the static-pressure input. Every other type, including ones
            // not listed, hides it through the shared default branch.
            switch (iduType)
            {
                case IDUType.Umatch_Duct:
                    panStaticPressure.Visibility = System.Windows.Visibility.Visible;
                    break;
                case IDUType.Umatch:
                case IDUType.Umatch_FC:
                default:
                    panStaticPressure.Visibility = System.Windows.Visibility.Collapsed;
                    break;
            }
        }

        private void DesignContext_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any condition change except humidity re-runs the outdoor calculation with no message
            // sink and false as the last argument, unlike the true sent from
            // ConnectVmIndoorVmOutdoor. If no system exists yet, an empty SystemIDU supplies the
            // indoor data.
            if (e.PropertyName != "IndoorHumidity" && e.PropertyName != "OutdoorHumidity")
            {
                SystemIDU system = vm.GetSystemIDU();
                if (system == null)
                {
                    system = new SystemIDU();
                }

                vmOdr.UpdateUmatchOutdoorInfo(null, system.m_IDUInfo, isEdit, false);
            }
        }

        #region

        /// <summary>
        /// Odu and Idu only change which control is visible. The drop's sign is applied later, when
        /// the add button is clicked.
        /// </summary>
        private void Odu_Click(object sender, RoutedEventArgs e)
        {
            if (Odu.IsChecked == true)
            {
                TxtDropODU.Visibility = System.Windows.Visibility.Visible;
                ZeroValue.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        private void Zero_Click(object sender, RoutedEventArgs e)
        {
            if (Zero.IsChecked == true)
            {
                // Zero is the only option that writes the model at once, setting the drop to 0.
                // The add click then leaves it unchanged.
                vm.CurrentSelectIndoor.DropFromOdu = 0;
                TxtDropODU.Visibility = System.Windows.Visibility.Collapsed;
                ZeroValue.Visibility = System.Windows.Visibility.Visible;
                TxtDropODU.Text = "0";
            }
        }

        private void Idu_Click(object sender, RoutedEventArgs e)
        {
            if (Idu.IsChecked == true)
            {
                TxtDropODU.Visibility = System.Windows.Visibility.Visible;
                ZeroValue.Visibility = System.Windows.Visibility.Collapsed;
            }
        }


        /// <summary>
        /// Switches between entering the sensible load and the total cooling load. Exactly one of
        /// the two panels is visible, and SensibleIsVisible records which one.
        /// </summary>
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            BaseIDUSeries series = (BaseIDUSeries)CbIduSeries.SelectedItem;
            IDUType _idutype = series.IduType;
            if (SenCheck.IsChecked == true)
            {
                panSensible.Visibility = System.Windows.Visibility.Visible;
                panCooling.Visibility = System.Windows.Visibility.Collapsed;
                vm.CurrentSelectIndoor.SensibleIsVisible = true;
            }
            else
            {
                panSensible.Visibility = System.Windows.Visibility.Collapsed;
                panCooling.Visibility = System.Windows.Visibility.Visible;
                vm.CurrentSelectIndoor.SensibleIsVisible = false;
            }

        }
        #endregion

        private void IdrDgnCnd_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Opens the condition window when there is none or it is hidden; otherwise the click
            // closes it. The window is placed 180 px below the top of this one, just to its right.
            if (winIdrDgnCnd == null || !winIdrDgnCnd.IsVisible)
            {
                winIdrDgnCnd = new WinIdrDgnCnd(vm.vmIdrDgnCnd);
                winIdrDgnCnd.Owner = System.Windows.Window.GetWindow(this);
                winIdrDgnCnd.WindowStartupLocation = WindowStartupLocation.Manual;
                if (win != null && win.IsLoaded)
                {
                    winIdrDgnCnd.Top = this.Top + 180;
                    winIdrDgnCnd.Left = this.Left + this.Width + 1;
                }
                else
                {
                    // Without the picker open, this window is re-centred together with the
                    // condition window. For example, with a width of 1920, this window at 600 and
                    // the condition window at 500, Left becomes 410 and the condition window's
                    // Left becomes 1011.
                    var rect = SystemParameters.WorkArea;
                    this.Left = (rect.Width - (this.Width + winIdrDgnCnd.Width)) / 2;
                    winIdrDgnCnd.Top = this.Top + 180;
                    winIdrDgnCnd.Left = this.Left + this.Width + 1;
                }
                winIdrDgnCnd.Show();

            }
            else
            {
                winIdrDgnCnd.Close();
            }
        }

        private void txDgn_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The clicked TextBlock's DataContext is passed to SetIdrDgnCnd. A context of another
            // type reaches it as null through the as cast.
            TextBlock td = sender as TextBlock;
            if (td.DataContext != null)
            {
                IdrDgnCnd idrDgnCnd = td.DataContext as IdrDgnCnd;
                vm.SetIdrDgnCnd(idrDgnCnd);
            }
        }

        #region
        /// <summary>
        /// Switches to custom-name mode. Hidden keeps the label's layout space, so the swap does
        /// not shift the form. CustomName_Click undoes both changes and returns to the generated
        /// name.
        /// </summary>
        private void DefaultName_Click(object sender, MouseButtonEventArgs e)
        {
            CustomName.Visibility = System.Windows.Visibility.Visible;
            DefaultName.Visibility = System.Windows.Visibility.Hidden;
            Nameflag = true;
        }


        private void CustomName_Click(object sender, MouseButtonEventArgs e)
        {
            CustomName.Visibility = System.Windows.Visibility.Hidden;
            DefaultName.Visibility = System.Windows.Visibility.Visible;
            Nameflag = false;
        }
        #endregion
    }
}
