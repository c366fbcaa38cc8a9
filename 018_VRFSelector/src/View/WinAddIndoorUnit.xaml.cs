/*
 * Code-behind for the indoor-unit dialog: it switches the load panels by series type, counts
 * validation errors to enable the confirm button, and turns the confirm click into view-model
 * calls. Defaults come from IndoorDesignCondition.xml through InitControlValue. On each confirm
 * they are written back by WriteControlValue before SetLoadValue zeroes the hidden load and before
 * the unit is added or edited. The drop box always holds a magnitude, and the sign comes from the
 * Odu/Idu/Zero radio choice. Side windows for series selection and design conditions are placed
 * next to this window, and the series window is closed with it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using VRFSelector.Common;
using System;
using System.ComponentModel;
using VRFSelector.ViewModel.Model;
using VRFSelector.ViewModel;
using System.Collections.Generic;
using VRFSelector.View.Dialog;
using System.Data;
using VRFModel.Enum;
using VRFModel.Common;
using VRFProject;
using VRFCommon;
using VRFCommon.Units;
using VRFSelector.ViewModel.Model.IndoorModel;
using VRFSelector.Model;
using VRFSelector.View.UserControls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;

namespace VRFSelector.View
{
    /// <summary>
    /// WinAddIndoorUnit.xaml 的交互逻辑
    /// </summary>
    public partial class WinAddIndoorUnit : BaseWindow
    {
        /// <summary>
        /// Edit-mode panel layout for a series type; it matches UpdateControls but leaves the
        /// window height and error count alone. Types with no case here keep the current panels.
        /// </summary>
        private void GetLoadType(IDUType type)
        {
            SenCheck.Visibility = Visibility.Visible;
            switch (type)
            {
                case IDUType.AHUKIT:  //新风机
                    AHUType.Visibility = Visibility.Visible;
                    // Sensible load and total cooling share one slot; SensibleIsVisible decides
                    // which of the two panels is shown.
                    if (vm.CurrentSelectIndoor.SensibleIsVisible)
                    {
                        panCooling.Visibility = Visibility.Collapsed;
                        panSensible.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        panCooling.Visibility = Visibility.Visible;
                        panSensible.Visibility = Visibility.Collapsed;
                    }
                    panHeating.Visibility = Visibility.Visible;
                    panStaticPressure.Visibility = Visibility.Collapsed;
                    panfreshAir.Visibility = Visibility.Collapsed;
                    break;

                case IDUType.AHU:
                case IDUType.NormalIDU:

                    if (vm.CurrentSelectIndoor.SensibleIsVisible)
                    {
                        panCooling.Visibility = Visibility.Collapsed;
                        panSensible.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        panCooling.Visibility = Visibility.Visible;
                        panSensible.Visibility = Visibility.Collapsed;
                    }
                    panHeating.Visibility = Visibility.Visible;
                    panStaticPressure.Visibility = Visibility.Collapsed;
                    panfreshAir.Visibility = Visibility.Collapsed;
                    AHUType.Visibility = Visibility.Collapsed;
                    break;

                // These two types take static pressure and fresh-air volume instead of cooling,
                // sensible and heating loads.
                case IDUType.FreshAir_D:
                case IDUType.XRZ:
                    panCooling.Visibility = Visibility.Collapsed;
                    panSensible.Visibility = Visibility.Collapsed;
                    panHeating.Visibility = Visibility.Collapsed;
                    panStaticPressure.Visibility = Visibility.Visible;
                    panfreshAir.Visibility = Visibility.Visible;
                    // For these types SenCheck is collapsed; switching to another series shows it
                    // again.
                    SenCheck.Visibility = Visibility.Collapsed;
                    AHUType.Visibility = Visibility.Collapsed;
                    break;

                case IDUType.Duct:
                    if (vm.CurrentSelectIndoor.SensibleIsVisible)
                    {
                        panCooling.Visibility = Visibility.Collapsed;
                        panSensible.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        panCooling.Visibility = Visibility.Visible;
                        panSensible.Visibility = Visibility.Collapsed;
                    }
                    panHeating.Visibility = Visibility.Visible;
                    panStaticPressure.Visibility = Visibility.Visible;
                    panfreshAir.Visibility = Visibility.Collapsed;
                    AHUType.Visibility = Visibility.Collapsed;
                    break;

                // FreshAir_X does not set panStaticPressure, so that panel keeps the state left by
                // the previous series.
                case IDUType.FreshAir_X:
                    if (vm.CurrentSelectIndoor.SensibleIsVisible)
                    {
                        panCooling.Visibility = Visibility.Collapsed;
                        panSensible.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        panCooling.Visibility = Visibility.Visible;
                        panSensible.Visibility = Visibility.Collapsed;
                    }
                    panHeating.Visibility = Visibility.Visible;
                    panfreshAir.Visibility = Visibility.Collapsed;
                    AHUType.Visibility = Visibility.Collapsed;
                    break;
            }
        }

        /// <summary>
        ///取得新风机AhuType只有新风机的情况下才调用
        /// </summary>
        private void GetAhuType()
        {
            //return/0; fresh /1; 
            if (vm.CurrentSelectIndoor.AhuType == 0)
            {
                ReturnAir.IsChecked = true;
            }
            if (vm.CurrentSelectIndoor.AhuType == 1)
            {
                FreshAir.IsChecked = true;
            }
            // The AHU type can only be chosen when adding, so an existing unit keeps its type.
            if (isEdit)
            {
                AHUType.IsEnabled = false;
            }
            else
            {
                AHUType.IsEnabled = true;
            }
        }

        /// <summary>
        /// Shows the stored drop in the radio group and text box. The text box always holds a
        /// positive magnitude, so for IduAbove a stored -5 is shown as 5; BtnAddIndu_Click puts the
        /// minus sign back.
        /// </summary>
        private void GetDropODU()
        {
            if (vm.CurrentSelectIndoor.IsAboveOdu == DropFromIdu.Zero)
            {
                this.Zero.IsChecked = true;
                this.TxtDropODU.Visibility = Visibility.Collapsed;
                this.ZeroValue.Visibility = Visibility.Visible;
                this.TxtDropODU.Text = "0";
            }

            if (vm.CurrentSelectIndoor.IsAboveOdu == DropFromIdu.OduAbove)
            {
                this.Odu.IsChecked = true;
                this.TxtDropODU.Visibility = Visibility.Visible;
                this.ZeroValue.Visibility = Visibility.Collapsed;
                this.TxtDropODU.Text = vm.CurrentSelectIndoor.DropFromOdu.ToString();
            }

            if (vm.CurrentSelectIndoor.IsAboveOdu == DropFromIdu.IduAbove)
            {
                this.Idu.IsChecked = true;
                this.TxtDropODU.Visibility = Visibility.Visible;
                this.ZeroValue.Visibility = Visibility.Collapsed;
                this.TxtDropODU.Text = (-vm.CurrentSelectIndoor.DropFromOdu).ToString();
            }
        }
        /// <summary>
        /// Confirm handler. The order is: copy the refrigerant, check the manual model, apply the
        /// drop sign, save the defaults, zero the hidden load, then add or edit. Language keys
        /// thrown as exception messages are translated by the catch blocks.
        /// </summary>
        private void BtnAddIndu_Click(object sender, RoutedEventArgs e)
        {
            vm.m_RefrigerantType = vm.CurrentSelectIndoor.m_RefrigerantSelected;

            if (vm.IsNameExcite(vm.CurrentSelectIndoor.Name) && !Nameflag)
            {
                System.Windows.MessageBox.Show(LanguageHelper.GetControlLanguage("W30052"));
            }

            // With manual selection on, a model must have been chosen before anything is saved.
            if (vm.CurrentSelectIndoor.ModelName == "" && ChkManual.IsChecked == true)
            {
                System.Windows.MessageBox.Show(LanguageHelper.GetControlLanguage("Dgn0016"));
                return;
            }

            // Zero needs no step here because Zero_Click already set the drop to 0.
            if (Idu.IsChecked == true)
            {
                vm.CurrentSelectIndoor.DropFromOdu = -Convert.ToDouble(TxtDropODU.Text);
            }

            if (Odu.IsChecked == true)
            {
                vm.CurrentSelectIndoor.DropFromOdu = Convert.ToDouble(TxtDropODU.Text);
            }

            // Runs before SetLoadValue, so the saved defaults still keep both the cooling and the
            // sensible value.
            WriteControlValue();

            SetLoadValue();
            if (!isEdit)
            {
                try
                {
                    // The count is used only when vm.IllegalChar accepts the text; otherwise the
                    // box is reset to 1 and key W30036 is shown.
                    if (vm.IllegalChar(InPutCount.Text))
                    {
                        // Any nonzero count over 80 or over 10 characters is refused: "81" gives
                        // W30039, "80" creates 80 units, "0" passes and creates none.
                        if (Convert.ToInt64(InPutCount.Text) != 0&& (InPutCount.Text.Length > 10 || Convert.ToInt64(InPutCount.Text) > 80))
                        {
                            throw new Exception("W30039");
                        }

                        ThreadManager.OpenThread();
                        bool IsLastCreat = false;

                        //控制创建数量
                        for (int i = 0; i < Convert.ToInt64(InPutCount.Text); i++)
                        {
                            if (i == Convert.ToInt64(InPutCount.Text) - 1)
                                IsLastCreat = true;

                            vm.AddIndoorUnitCollection(Nameflag, IsLastCreat, isCanvas);
                        }

                        InPutCount.Text = "1";
                    }
                    else
                    {
                        InPutCount.Text = "1";
                        throw new Exception("W30036");
                    }

                    // In canvas mode the dialog closes after a successful add; otherwise it stays
                    // open for further adds with the count reset to 1.
                    if (isCanvas)
                    {
                        Close();
                    }
                }
                catch (Exception ex)
                {
                    System.Windows.MessageBox.Show(LanguageHelper.GetControlLanguage(ex.Message));
                }
                finally
                {
                    ThreadManager.IsClose();
                }
            }
            else
            {
                // Edit mode writes the changes back and closes; on failure the translated message
                // is shown and the window stays open.
                try
                {
                    vm.EditIndoorUnitCollection(isCanvas);

                    Close();
                }
                catch (Exception ex)
                {
                    System.Windows.MessageBox.Show(LanguageHelper.GetControlLanguage(ex.Message));
                }
            }
        }

        /// <summary>
        /// Only one of sensible and cooling is kept on the unit: the one whose panel is hidden is
        /// set to 0.
        /// </summary>
        private void SetLoadValue()
        {
            if (!vm.CurrentSelectIndoor.SensibleIsVisible)
            {
                vm.CurrentSelectIndoor.Sensible = 0;
            }
            else
            {
                vm.CurrentSelectIndoor.Cooling = 0;
            }
        }

        /// <summary>
        /// Turning manual selection on shows the series list when the building tree is collapsed,
        /// and makes an AHUKIT window 10 units taller once; turning it off restores the base
        /// height.
        /// </summary>
        private void ChkManual_Click(object sender, RoutedEventArgs e)
        {
            if (ChkManual.IsChecked == true)
            {
                if (UCBuildingTree.Visibility == Visibility.Collapsed)
                {
                    vm.UpdateIndoorSeries("", false);
                    UCIndoorSeries.Init();
                    UCIndoorSeries.DataContext = vm;
                    UCIndoorSeries.Visibility = Visibility.Visible;
                    UCBuildingTree.Visibility = Visibility.Collapsed;
                }

                if (Height == OldHeight && vm.CurrentSelectIndoor != null && vm.CurrentSelectIndoor.IduSeries.IduType == IDUType.AHUKIT)
                {
                    this.Height = this.Height + 10;
                }
            }
            else
            {
                this.Height = OldHeight;
            }
        }

        /// <summary>
        /// Toggles the series list; each time it is shown, the series are refreshed first and the
        /// building tree is hidden.
        /// </summary>
        private void BtnHelp_Click(object sender, MouseButtonEventArgs e)
        {
            if (UCIndoorSeries.Visibility == Visibility.Collapsed)
            {
                vm.UpdateIndoorSeries("", false);
                UCIndoorSeries.Init();
                UCIndoorSeries.DataContext = vm;
                UCIndoorSeries.Visibility = Visibility.Visible;
                UCBuildingTree.Visibility = Visibility.Collapsed;
            }
            else
            {
                UCIndoorSeries.Visibility = Visibility.Collapsed;
            }

        }

        /// <summary>
        /// Toggles between the building tree, bound to VmManagement, and the series list, so only
        /// one of them is visible.
        /// </summary>
        private void BtnHome_Click(object sender, MouseButtonEventArgs e)
        {
            if (UCBuildingTree.Visibility == Visibility.Collapsed)
            {
                UCBuildingTree.DataContext = VmManagement;
                UCIndoorSeries.Visibility = Visibility.Collapsed;
                UCBuildingTree.Visibility = Visibility.Visible;
            }
            else
            {
                UCBuildingTree.Visibility = Visibility.Collapsed;
                UCIndoorSeries.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// 如果指定了开启推荐，那么就调用公共函数开启室内机系列的窗口
        /// </summary>
        private void ShowWinIndoorUnitSeries()
        {
            win = WinIndoorUnitSeries.CreateWindows(vm);
            win.Closed += win_Closed;

            //2020.9.21解决多屏1的BUG
            win.WindowStartupLocation = WindowStartupLocation.Manual;
            System.Windows.Rect rect = SystemParameters.WorkArea;
            System.Drawing.Rectangle rect2 = System.Windows.Forms.Screen.GetWorkingArea(new System.Drawing.Point((int)Left, (int)Top));

            if (rect2.X == rect.X && rect2.Y == rect.Y && rect2.Width == rect.Width && rect2.Height == rect.Height)
            {
                // Same screen: after choosing a side, the last two lines center the pair and put
                // the series window on the right with a 1-unit gap. For work width 1920, Width 600
                // and win.Width 400, Left becomes 460 and win.Left 1061.
                if (rect.Width - Left - Width > win.Width)
                {
                    win.Top = Top;
                    win.Left = this.Left + this.Width;
                }
                else
                {
                    win.Top = Top;
                    win.Left = this.Left - win.Width;
                }
                Left = (rect.Width - (this.Width + win.Width)) / 2;
                win.Left = this.Left + this.Width + 1;
            }
            else if (rect2.X < rect.X && rect2.Y <= rect.Y)
            {
                if (rect2.Width + this.Left - this.Width < win.Width && rect2.Width < Width)
                {
                    win.Top = Top;
                    win.Left = this.Left - win.Width;
                }
                else
                {
                    win.Top = Top;
                    win.Left = this.Left + this.Width;
                }
            }
            else if (rect2.X > rect.X && rect2.Y >= rect.Y)
            {
                if (rect2.Width + rect.Width - Left - Width > win.Width)
                {
                    win.Top = Top;
                    win.Left = this.Left + this.Width;
                }
                else
                {
                    win.Top = Top;
                    win.Left = this.Left - win.Width;
                }
            }

            // Owned by this window so it stays above it; the Closing handler also closes it
            // explicitly.
            win.Owner = Window.GetWindow(this);

            PageCommon.Show(win);
        }

        /// <summary>
        /// Closing the series window without a chosen model turns manual selection off again.
        /// </summary>
        private void win_Closed(object sender, EventArgs e)
        {
            if (vm.CurrentSelectIndoor.IndoorModel == null)
            {
                ChkManual.IsChecked = false; //这是对于全自动选型界面的控件
            }
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 改变室内机系列的时候也会触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //更换系列
            var index = (BaseIDUSeries)CbIduSeries.SelectedItem;
            // Add mode also resizes the window and recounts errors through UpdateControls; edit
            // mode only switches panels.
            if (index != null)
            {
                if (!isEdit)
                {
                    UpdateControls(index.IduType);
                }
                else
                {
                    GetLoadType(index.IduType);
                }

                if (vm.CurrentSelectIndoor.IndoorModel == null)
                    return;

                // A chosen model from another series is cleared, so the unit never keeps a model
                // that does not match its series.
                if (index.SeriesFlag != vm.CurrentSelectIndoor.IndoorModel.SeriesFlag)
                {
                    vm.CurrentSelectIndoor.IndoorModel = null;
                    vm.CurrentSelectIndoor.ModelName = string.Empty;
                }
            }
        }

        private void winAddIndoor_Unloaded(object sender, RoutedEventArgs e)
        {
            // Clearing the DataContext detaches all bindings from CurrentSelectIndoor when the
            // window is unloaded.
            DataContext = null;
        }

        private void winAddIndoor_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (win != null)
            {
                win.Close();
            }

            // Undoes the constructor's subscription, so the shared unit object no longer calls
            // back into a closed window.
            vm.CurrentSelectIndoor.PropertyChanged -= CurrentSelectIndoor_PropertyChanged;
        }

        /// <summary>
        /// Add-mode panel layout for a series type. After switching panels it sets the height: the
        /// base plus 10 for AHUKIT, otherwise the base. It then recounts errors, because errors in
        /// panels that were just hidden no longer count.
        /// </summary>
        private void UpdateControls(IDUType type)
        {
            var calcSetting = ProjectHelepr.GetCalcSetting();
            SenCheck.Visibility = Visibility.Visible;
            switch (type)
            {
                case IDUType.AHUKIT:
                    AHUType.Visibility = Visibility.Visible;
                    if (vm.CurrentSelectIndoor.SensibleIsVisible)
                    {
                        panSensible.Visibility = Visibility.Visible;
                        panCooling.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        panSensible.Visibility = Visibility.Collapsed;
                        panCooling.Visibility = Visibility.Visible;
                    }

                    panHeating.Visibility = Visibility.Visible;
                    panStaticPressure.Visibility = Visibility.Collapsed;
                    panfreshAir.Visibility = Visibility.Collapsed;
                    break;

                case IDUType.AHU:
                case IDUType.NormalIDU:

                    if (vm.CurrentSelectIndoor.SensibleIsVisible)
                    {
                        panSensible.Visibility = Visibility.Visible;
                        panCooling.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        panSensible.Visibility = Visibility.Collapsed;
                        panCooling.Visibility = Visibility.Visible;
                    }
                    panHeating.Visibility = Visibility.Visible;
                    panStaticPressure.Visibility = Visibility.Collapsed;
                    panfreshAir.Visibility = Visibility.Collapsed;
                    AHUType.Visibility = Visibility.Collapsed;
                    break;

                case IDUType.FreshAir_D:
                case IDUType.XRZ:
                    panCooling.Visibility = Visibility.Collapsed;
                    panSensible.Visibility = Visibility.Collapsed;
                    panHeating.Visibility = Visibility.Collapsed;
                    panStaticPressure.Visibility = Visibility.Visible;
                    panfreshAir.Visibility = Visibility.Visible;
                    SenCheck.Visibility = Visibility.Collapsed;
                    AHUType.Visibility = Visibility.Collapsed;
                    break;

                case IDUType.Duct:
                    if (vm.CurrentSelectIndoor.SensibleIsVisible)
                    {
                        panSensible.Visibility = Visibility.Visible;
                        panCooling.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        panSensible.Visibility = Visibility.Collapsed;
                        panCooling.Visibility = Visibility.Visible;
                    }
                    panHeating.Visibility = Visibility.Visible;
                    panStaticPressure.Visibility = Visibility.Visible;
                    panfreshAir.Visibility = Visibility.Collapsed;
                    AHUType.Visibility = Visibility.Collapsed;
                    break;

                case IDUType.FreshAir_X:
                    if (vm.CurrentSelectIndoor.SensibleIsVisible)
                    {
                        panCooling.Visibility = Visibility.Collapsed;
                        panSensible.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        panCooling.Visibility = Visibility.Visible;
                        panSensible.Visibility = Visibility.Collapsed;
                    }
                    panHeating.Visibility = Visibility.Visible;
                    panfreshAir.Visibility = Visibility.Collapsed;
                    AHUType.Visibility = Visibility.Collapsed;
                    break;
            }

            // The OldHeight check adds the extra 10 only once, so reselecting AHUKIT does not grow
            // the window again.
            if (type == IDUType.AHUKIT && OldHeight == Height)
            {
                Height += 10;
            }
            else
            {
                Height = OldHeight;
            }

            UpdateErrorCount();
        }

        /// <summary>
        /// Loads the stored defaults. Values are read in calculation units and turned into the
        /// user's display units through Temperature, Energy, Pressure and WindVol. Every value is
        /// therefore written and read in one fixed unit, whatever the unit preference.
        /// </summary>
        private void InitControlValue()
        {
            var calcSetting = ProjectHelepr.GetCalcSetting();
            ds = xml.ReadXML("IndoorDesignCondition.xml");

            double temp;
            ValueExtensions.ToDoubleForDB(xml.SelectData("InDBT_C"), out temp); // 干球温度
            vm.CurrentSelectIndoor.DryBulb = new Temperature { CalcValue = temp }.UIValue;
            ValueExtensions.ToDoubleForDB(xml.SelectData("InWBT_C"), out temp); // 湿球温度
            vm.CurrentSelectIndoor.WetBulb = new Temperature { CalcValue = temp }.UIValue;
            ValueExtensions.ToDoubleForDB(xml.SelectData("InDBT_H"), out temp); // 制热干球
            vm.CurrentSelectIndoor.HeatDryBulb = new Temperature { CalcValue = temp }.UIValue;

            ValueExtensions.ToDoubleForDB(xml.SelectData("RelativeHumidity_C"), out temp); // 相对湿度
            vm.CurrentSelectIndoor.Humidity = temp.ToString();

            // The stored IsAboveOdu text must name a DropFromIdu member, and it picks the drop
            // layout below.
            vm.CurrentSelectIndoor.IsAboveOdu = (DropFromIdu)Enum.Parse(typeof(DropFromIdu), xml.SelectData("IsAboveOdu"));
            switch (vm.CurrentSelectIndoor.IsAboveOdu)
            {
                case DropFromIdu.Zero:
                    this.TxtDropODU.Visibility = Visibility.Collapsed;
                    this.ZeroValue.Visibility = Visibility.Visible;
                    this.TxtDropODU.Text = "0";
                    break;

                case DropFromIdu.OduAbove:
                    this.TxtDropODU.Visibility = Visibility.Visible;
                    this.ZeroValue.Visibility = Visibility.Collapsed;
                    this.TxtDropODU.Text = xml.SelectData("DropFromOdu");
                    break;

                case DropFromIdu.IduAbove:
                    this.TxtDropODU.Visibility = Visibility.Visible;
                    this.ZeroValue.Visibility = Visibility.Collapsed;

                    // For IduAbove the box gets the absolute value, so a stored -3 or 3 both show
                    // as 3.
                    if (Convert.ToDouble(xml.SelectData("DropFromOdu")) < 0)
                    {
                        this.TxtDropODU.Text = (-Convert.ToDouble(xml.SelectData("DropFromOdu"))).ToString();
                    }
                    else
                    {
                        this.TxtDropODU.Text = Convert.ToDouble(xml.SelectData("DropFromOdu")).ToString();
                    }
                    break;
            }
            ValueExtensions.ToDoubleForDB(xml.SelectData("DropFromOdu"), out temp);
            vm.CurrentSelectIndoor.DropFromOdu = temp;

            ValueExtensions.ToDoubleForDB(xml.SelectData("Cooling"), out temp);
            vm.CurrentSelectIndoor.Cooling = new Energy { CalcValue = temp }.UIValue_Capa;
            ValueExtensions.ToDoubleForDB(xml.SelectData("Sensible"), out temp);
            vm.CurrentSelectIndoor.Sensible = new Energy { CalcValue = temp }.UIValue_Capa;
            ValueExtensions.ToDoubleForDB(xml.SelectData("Heating"), out temp);
            vm.CurrentSelectIndoor.Heating = new Energy { CalcValue = temp }.UIValue_Capa;
            ValueExtensions.ToDoubleForDB(xml.SelectData("StaticPrussure"), out temp);
            vm.CurrentSelectIndoor.StaticPressure = new Pressure { CalcValue = temp }.UIValue;
            ValueExtensions.ToDoubleForDB(xml.SelectData("FreshAir"), out temp);
            vm.CurrentSelectIndoor.FreshAir = new WindVol { CalcValue = temp }.UIValue;
            vm.CurrentSelectIndoor.SensibleIsVisible = Convert.ToBoolean(xml.SelectData("SensibleIsVisible"));

            // AhuType is loaded only for an AHUKIT series; other series keep the value the unit
            // already has.
            if (vm.CurrentSelectIndoor.IduSeries.IduType == IDUType.AHUKIT)
            {
                ValueExtensions.ToDoubleForDB(xml.SelectData("AhuType"), out temp);
                vm.CurrentSelectIndoor.AhuType = Convert.ToInt16(temp);
            }
        }

        /// <summary>
        /// Saves the current entries as defaults: temperatures in C, loads in W, pressure in Pa and
        /// air volume in m3h, matching the units InitControlValue reads. DropFromOdu is saved as
        /// the box text, so it is always a magnitude.
        /// </summary>
        private void WriteControlValue()
        {
            xml.WriteData("InDBT_C", new Temperature() { UIValue = vm.CurrentSelectIndoor.DryBulb }
                .GetValue(VRFCommon.Units.Enum.TemperatureUnit.C)); // 干球温度
            xml.WriteData("InWBT_C", new Temperature()
            {
                UIValue = vm.CurrentSelectIndoor.WetBulb
            }.GetValue(VRFCommon.Units.Enum.TemperatureUnit.C)); // 湿球温度
            xml.WriteData("InDBT_H", new Temperature()
            {
                UIValue = vm.CurrentSelectIndoor.HeatDryBulb
            }.GetValue(VRFCommon.Units.Enum.TemperatureUnit.C)); // 制热干球

            xml.WriteData("RelativeHumidity_C", vm.CurrentSelectIndoor.Humidity);
            xml.WriteData("DropFromOdu", TxtDropODU.Text);
            xml.WriteData("IsAboveOdu", vm.CurrentSelectIndoor.IsAboveOdu);
            xml.WriteData("Cooling",
                new Energy() { UIValue_Capa = vm.CurrentSelectIndoor.Cooling }
                    .GetValue(VRFCommon.Units.Enum.EnergyUnit.W));
            xml.WriteData("Sensible",
                new Energy() { UIValue_Capa = vm.CurrentSelectIndoor.Sensible }
                    .GetValue(VRFCommon.Units.Enum.EnergyUnit.W));
            xml.WriteData("Heating",
                new Energy() { UIValue_Capa = vm.CurrentSelectIndoor.Heating }
                    .GetValue(VRFCommon.Units.Enum.EnergyUnit.W));
            xml.WriteData("StaticPrussure",
                new Pressure() { UIValue = vm.CurrentSelectIndoor.StaticPressure }
                    .GetValue(VRFCommon.Units.Enum.PressureUnit.Pa));
            xml.WriteData("FreshAir",
                new WindVol() { UIValue = vm.CurrentSelectIndoor.FreshAir }
                    .GetValue(VRFCommon.Units.Enum.WindVolUnit.m3h));
            xml.WriteData("SensibleIsVisible", vm.CurrentSelectIndoor.SensibleIsVisible);
            if (vm.CurrentSelectIndoor.IduSeries.IduType == IDUType.AHUKIT)
            {
                xml.WriteData("AhuType", vm.CurrentSelectIndoor.AhuType);
            }

            xml.WriteXML("IndoorDesignCondition.xml");
        }

        /// <summary>
        /// Counts validation errors on controls outside the five load boxes. Errors in those boxes
        /// go through UpdateErrorCount, so they only count while their panel is visible.
        /// </summary>
        private void Add_Error(object sender, ValidationErrorEventArgs e)
        {
            if (e.Source is TextBox)//无此控件后，sender为null,此判断无意义，故改此处
            {
                TextBox tb = e.Source as TextBox;

                string tbName = tb.Name;
                if (tbName == "TxtCooling" ||
                    tbName == "TxtSensible" ||
                    tbName == "TxtHeating" ||
                    tbName == "TxtStaticPressure" ||
                    tbName == "TxtFreshAir")
                {
                    UpdateErrorCount();
                    return;
                }
            }

            // A Removed event lowers the count that an earlier Added event raised, so each control
            // adds at most its own open errors.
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

        /// <summary>
        /// A load box counts only when it has an error and its panel is visible. For example, a bad
        /// heating value is ignored for FreshAir_D because panHeating is collapsed.
        /// </summary>
        private void UpdateErrorCount()
        {
            int countStaticPress = (Validation.GetHasError(TxtStaticPressure) && panStaticPressure.Visibility == Visibility.Visible) ? 1 : 0;
            int countFreshAir = (Validation.GetHasError(TxtFreshAir) && panfreshAir.Visibility == Visibility.Visible) ? 1 : 0;
            int countHeating = (Validation.GetHasError(TxtHeating) && panHeating.Visibility == Visibility.Visible) ? 1 : 0;
            int countSensible = (Validation.GetHasError(TxtSensible) && panSensible.Visibility == Visibility.Visible) ? 1 : 0;
            int countCooling = (Validation.GetHasError(TxtCooling) && panCooling.Visibility == Visibility.Visible) ? 1 : 0;

            countChangeError = countStaticPress + countFreshAir + countHeating + countSensible + countCooling;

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
        /// With manual selection on, a change to any of the three design temperatures clears the
        /// chosen model name, since a model picked for the old conditions may no longer apply.
        /// </summary>
        private void CurrentSelectIndoor_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (vm.CurrentSelectIndoor.IsManualSelection)
            {
                if (e.PropertyName == "DryBulb" || e.PropertyName == "WetBulb" || e.PropertyName == "HeatDryBulb")
                {
                    vm.CurrentSelectIndoor.ModelName = "";
                }
            }
            // Every property change, not only the temperatures, refreshes the series data.
            vm.UpdateIndoorSeries(e.PropertyName, isCanvas);
        }

        /// <summary>
        /// Odu and Idu only show the box; the sign is applied when the confirm button is clicked.
        /// </summary>
        private void Odu_Click(object sender, RoutedEventArgs e)
        {
            if (Odu.IsChecked == true)
            {
                this.TxtDropODU.Visibility = Visibility.Visible;
                this.ZeroValue.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Zero sets the drop to 0 right away and shows a fixed zero label in place of the box.
        /// </summary>
        private void Zero_Click(object sender, RoutedEventArgs e)
        {
            if (Zero.IsChecked == true)
            {
                vm.CurrentSelectIndoor.DropFromOdu = 0;
                this.TxtDropODU.Visibility = Visibility.Collapsed;
                this.ZeroValue.Visibility = Visibility.Visible;
                this.TxtDropODU.Text = "0";
            }
        }

        private void Idu_Click(object sender, RoutedEventArgs e)
        {
            if (Idu.IsChecked == true)
            {
                this.TxtDropODU.Visibility = Visibility.Visible;
                this.ZeroValue.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Switches between sensible and total cooling input for the types that have load panels;
        /// FreshAir_D and XRZ are left alone because they have no such panels.
        /// </summary>
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            var index = (BaseIDUSeries)CbIduSeries.SelectedItem;
            IDUType type = index.IduType;

            switch (type)
            {
                case IDUType.AHUKIT:
                case IDUType.AHU:
                case IDUType.NormalIDU:
                case IDUType.Duct:
                case IDUType.FreshAir_X:
                    if (SenCheck.IsChecked == true)
                    {
                        panSensible.Visibility = Visibility.Visible;
                        panCooling.Visibility = Visibility.Collapsed;
                        vm.CurrentSelectIndoor.SensibleIsVisible = true;
                    }
                    else
                    {
                        panSensible.Visibility = Visibility.Collapsed;
                        panCooling.Visibility = Visibility.Visible;
                        vm.CurrentSelectIndoor.SensibleIsVisible = false;
                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Toggles the design-condition window: it opens a new one when none exists or the last one
        /// is hidden, and closes it otherwise.
        /// </summary>
        private void IdrDgnCnd_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (winIdrDgnCnd == null || !winIdrDgnCnd.IsVisible)
            {
                winIdrDgnCnd = new WinIdrDgnCnd(vm.vmIdrDgnCnd);
                winIdrDgnCnd.Owner = Window.GetWindow(this);
                winIdrDgnCnd.WindowStartupLocation = WindowStartupLocation.Manual;

                // The window is placed 180 units below this window's top and 1 unit to its right.
                // When the series window is not loaded, this window is first centered with it on
                // the primary work area: for width 1920, Width 600 and dialog width 400, Left
                // becomes 460.
                if (win != null && win.IsLoaded)
                {
                    winIdrDgnCnd.Top = this.Top + 180;
                    winIdrDgnCnd.Left = this.Left + this.Width + 1;
                }
                else
                {
                    System.Windows.Rect rect = SystemParameters.WorkArea;
                    Left = (rect.Width - (this.Width + winIdrDgnCnd.Width)) / 2;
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

        /// <summary>
        /// Applies the design condition bound to the clicked label, which is item 0 or 1 of
        /// vm.vmIdrDgnCnd.
        /// </summary>
        private void txDgn_MouseDown(object sender, MouseButtonEventArgs e)
        {
            var index = sender as TextBlock;
            if (index.DataContext != null)
            {
                IdrDgnCnd layout = index.DataContext as IdrDgnCnd;
                vm.SetIdrDgnCnd(layout);
            }
        }

        /// <summary>
        /// The two name controls replace each other on screen; Nameflag records which one is
        /// active.
        /// </summary>
        private void DefaultName_Click(object sender, MouseButtonEventArgs e)
        {
            CustomName.Visibility = Visibility.Visible;
            DefaultName.Visibility = Visibility.Hidden;
            Nameflag = true;
        }

        private void CustomName_Click(object sender, MouseButtonEventArgs e)
        {
            CustomName.Visibility = Visibility.Hidden;
            DefaultName.Visibility = Visibility.Visible;
            Nameflag = false;
        }

        private void HWind_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void MWind_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void LWind_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void ReturnAir_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void FreshAir_Checked(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Imports one or more AHU data files and adds one AHU unit for each parameter set in each
        /// file. Any exception shows W30057 and is logged. Units added before the exception stay
        /// added.
        /// </summary>
        private void ImportAhuFile_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                // 弹出选择对话框
                System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
                openFileDialog.Multiselect = true;
                openFileDialog.Title = LanguageHelper.GetControlLanguage("W30056");
                openFileDialog.Filter = "AHUDATA (*.ahudata)|*.ahudata";

                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {

                    string[] path = openFileDialog.FileNames;
                    AHUSelectorPlatform.AHUFileParameterHelper AHUParameterHelper = AHUSelectorPlatform.AHUFileParameterHelper.GetInstance();
                    bool IsLastCreat = false;

                    foreach (var pathName in path)
                    {
                        List<AHUSelectorPlatform.Model.ExportParameter> ahuParameterСollection = AHUParameterHelper.ReadAhuDataFile(pathName);

                        foreach (AHUSelectorPlatform.Model.ExportParameter exportParameter in ahuParameterСollection)
                        {
                            // IsLastCreat is true only for the last parameter set of the last
                            // chosen file.
                            if (pathName == path[path.Length - 1] && ReferenceEquals(exportParameter, ahuParameterСollection[ahuParameterСollection.Count - 1]))
                                IsLastCreat = true;

                            vm.AddAHUIndoorUnitCollection(Nameflag, IsLastCreat, exportParameter);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(LanguageHelper.GetControlLanguage("W30057"));
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
        }

        /// <summary>
        /// In canvas mode a new refrigerant rebuilds the series available for it; outside the
        /// canvas the refrigerant comes from the view model.
        /// </summary>
        private void CbIduRefType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Guid currentPage = pageid;

            if (isCanvas)
            {
                vm.GetIndoorSeries(vm.CurrentSelectIndoor.m_RefrigerantSelected);
                vm.InitAllowCollectionIDUSerice(isEdit);
                vm.UpdateIndoorSeries("", false);
            }
        }

        /// <summary>
        /// 勾选与取消EXV默认隐藏的道理是新风机时才有，不是新风机是控件隐藏，但在此之前并不清楚，所以在页面加载完成，触发隐藏设置控件
        /// </summary>
        private void ChkEXV_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // When the box becomes hidden it is unchecked, so a hidden EXV option never stays
            // selected on the unit.
            CheckBox chk = sender as CheckBox;
            if (chk != null)
            {
                if (!(bool)e.NewValue)
                {
                    chk.IsChecked = false;
                }
            }
        }
    }
}
