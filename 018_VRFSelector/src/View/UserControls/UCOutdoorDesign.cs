/*
 * Lets the user decide whether an XRZ-series outdoor design carries XRZ units and how many, and
 * keeps the design's ConnectionXRZCollection and the view model's registered XRZ list in step with
 * that count. InitControl stores the view model, selection logic and current design only for an
 * XRZ series and then calls InitXRZ. InitXRZ sums the basic-unit capacities and derives the
 * allowed count range, and the other members rely on that setup. The count typed into XRZ_1_Count
 * is validated in XRZ_Count_TextChanged, copied into XRZ_Count and turned into a capacity ratio.
 * BtnXRZModelDesign_Click later reads XRZ_Count to add or remove units, alternating the control
 * between a condition view and an XRZ editing view with the button label swapped to match.
 */
#pragma warning disable CS1591

namespace VRFSelector.View.UserControls
{
    /// <summary>
    /// UCOutDoorDesign.xaml 的交互逻辑
    /// </summary>
    public partial class UCOutDoorDesign : System.Windows.Controls.UserControl
    {
        #region 变量

        #endregion

        #region 字段

        /// <summary>
        /// View model, selection logic and design are assigned together in InitControl, and only
        /// when the outdoor series is XRZ.
        /// </summary>
        private VRFSelector.ViewModel.VmOutdoor vmodr;
        private VRFSelector.ViewModel.Model.OutdoorModel.OutdoorDesign ODUdesign;
        /// <summary>
        /// Allowed XRZ count range from XRZ_Min and XRZ_Max, recomputed by InitXRZ; max also caps
        /// the proposal made by XRZ_default.
        /// </summary>
        private int max;
        private int min;
        private VRFSelector.ViewModel.Logic.IndoorSelectionLogic indoorSL;
        /// <summary>
        /// Summed calc capacity of the design's basic units, rebuilt in InitXRZ and read by
        /// Capa_reflesh and Is_Access_XRZ_Click.
        /// </summary>
        private VRFCommon.Units.Energy capa_odu;
        private int XRZ1_count;

        #endregion

        #region 属性
        public int XRZ1_Count
        {
            get { return XRZ1_count; }
            set { XRZ1_count = value; }
        }

        #endregion

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public UCOutDoorDesign()
        {
            InitializeComponent();
        }

        #endregion

        #region 事件

        private void BtnWaterSystemDesign_Click(object sender, System.Windows.RoutedEventArgs e)
        {
        }

        private void TxtSetting_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var wp = new View.WinPreference();
            var tc = wp.TCSetting.FindName("TcCalculation") as System.Windows.Controls.TabItem;
            wp.TCSetting.SelectedItem = tc;
            VRFSelector.Common.PageCommon.ShowDialog(wp);
        }

        private void BtnSettingProject_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            View.WinPreference wp = new View.WinPreference();
            var tc = wp.TCSetting.FindName("TcSelect") as System.Windows.Controls.TabItem;
            wp.TCSetting.SelectedItem = tc;
            VRFSelector.Common.PageCommon.ShowDialog(wp);
        }
        #endregion

        #region 方法

        /// <summary>
        /// 控件初始化
        /// </summary>
        public void InitControl(VRFSelector.ViewModel.VmOutdoor vm)
        {
            // The series may be null; the fields are set and InitXRZ runs only when a series
            // exists and is flagged XRZ, so for any other series nothing else in the control is
            // initialized.
            if (vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries != null && vm.CurrentOutdoorDesign.OutdoorBaseInfoModel.OutdoorSeries.IsXRZ)
            {
                vmodr = vm;
                indoorSL = vm.GetIndoorSL();
                ODUdesign = vm.CurrentOutdoorDesign;
                InitXRZ();
            }
        }

        /// <summary>
        /// 初始化XRZ
        /// </summary>
        public void InitXRZ()
        {
            // The label follows the current view: W14044 while the condition group is shown and
            // W14066 while the XRZ editing group is shown, the same keys BtnXRZModelDesign_Click
            // sets when it switches views.
            if (Condition_Group.Visibility == System.Windows.Visibility.Visible)
            {
                BtnXRZModelDesign.Content = VRFSelector.Common.LanguageHelper.GetControlLanguage("W14044");
            }
            else
            {
                BtnXRZModelDesign.Content = VRFSelector.Common.LanguageHelper.GetControlLanguage("W14066");
            }
            // Shows the UI-unit capacity of a single XRZ unit, taken here and in every count
            // calculation below as calc value 18.
            XRZ_1_Capa.Text = (new VRFCommon.Units.Energy
            {
                CalcValue = 18d
            }).UIValue_Capa.ToString();
            // Reset before summing so a repeated InitXRZ does not add onto the previous total;
            // with no basic-unit list the total stays 0.
            capa_odu.CalcValue = 0;
            if (ODUdesign.OutdoorBaseInfoModel.m_BasicUnits != null)
            {
                foreach (var baseunit in ODUdesign.OutdoorBaseInfoModel.m_BasicUnits)
                {
                    capa_odu.CalcValue += baseunit.m_douUnitCapa.CalcValue;
                }
            }
            min = XRZ_Min(capa_odu.CalcValue);
            max = XRZ_Max(capa_odu.CalcValue);
            // An empty range means the design cannot take XRZ units, so the checkbox is disabled;
            // for example a total of 10 gives min 1 and max 0.
            if (min > max)
            {
                Is_Access_XRZ.IsEnabled = false;
            }
            else
            {
                Is_Access_XRZ.IsEnabled = true;
            }

            // The stored choice is restored before Is_Access_XRZ_Changed, which reads IsChecked to
            // set the count box, the visibility and the capacity ratio.
            Is_Access_XRZ.IsChecked = ODUdesign.Is_Access_XRZ;
            Is_Access_XRZ_Changed();
            XRZ_Count.Text = ODUdesign.ConnectionXRZCollection.Count.ToString();
        }

        #region XRZ

        /// <summary>
        /// XRZ最小值
        /// </summary>
        /// <param name="odu"></param>
        /// <returns></returns>
        public int XRZ_Min(double odu)
        {
            // Convert.ToInt32 rounds to the nearest integer with ties to even, so the check below
            // bumps it up, giving the ceiling of 90% of capacity over 18; e.g. 45 gives 2.25,
            // rounded to 2, raised to 3.
            int min = System.Convert.ToInt32(odu * 0.9 / 18d);
            if (min < (odu * 0.9 / 18d))
            {
                min = min + 1;
            }

            return min;
        }

        /// <summary>
        /// XRZ最大值
        /// </summary>
        /// <param name="odu"></param>
        /// <returns></returns>
        public int XRZ_Max(double odu)
        {
            // Mirror of XRZ_Min giving the floor of 150% of capacity over 18; e.g. 45 gives 3.75,
            // rounded to 4, lowered to 3.
            var max = System.Convert.ToInt32(odu * 1.5 / 18d);
            if (max > (odu * 1.5 / 18d))
            {
                max = max - 1;
            }

            return max;
        }
        #endregion

        public bool Confirm(object sender, System.Windows.RoutedEventArgs e)
        {
            // Runs the same toggle as a button click, so it either opens the XRZ view or applies
            // the count, depending on which group is visible; returns false without acting when an
            // invalid count has disabled the button.
            if (this.BtnXRZModelDesign.IsEnabled)
            {
                this.BtnXRZModelDesign_Click(sender, e);
                return true;
            }
            else
            {
                return false;
            }

        }

        private void BtnXRZModelDesign_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The first press switches to the XRZ editing view; the next press, handled in the
            // else branch, applies the settings and switches back.
            if (Condition_Group.Visibility == System.Windows.Visibility.Visible)
            {
                Condition_Group.Visibility = System.Windows.Visibility.Hidden;
                XRZ_Group.Visibility = System.Windows.Visibility.Visible;
                XRZ_Model_Num.Visibility = System.Windows.Visibility.Hidden;
                XRZ_Model_Count.Visibility = System.Windows.Visibility.Hidden;
                BtnXRZModelDesign.Content = VRFSelector.Common.LanguageHelper.GetControlLanguage("W14066");
            }
            else
            {
                // Each exception below carries a language key as its message and is shown by the
                // final catch; the count is parsed before any unit is added or removed, so a bad
                // count leaves the collection unchanged and the XRZ view open.
                try
                {
                    if (Is_Access_XRZ.IsChecked.Value)
                    {
                        // new Guid() is Guid.Empty, so this branch runs when an outdoor unit is
                        // selected; the two branches differ only in that the other also resets
                        // XRZ_Capa and Capa_range to "-" when the count is rejected.
                        if (vmodr.CurrentSelectOutdoorId != new System.Guid())
                        {
                            //原有数量
                            int XRZ_Begin = ODUdesign.ConnectionXRZCollection.Count;
                            //目标数量
                            int XRZ_End = 0;
                            try
                            {
                                // Non-numeric or overflowing text throws from Convert.ToInt32 and
                                // is rethrown as W14048, while an out-of-range count keeps its own
                                // W14058 key through the message check in the catch.
                                XRZ_End = System.Convert.ToInt32(XRZ_Count.Text);
                                if (XRZ_End < 0 || XRZ_End > 99)
                                {
                                    throw new System.Exception("W14058");
                                }
                            }
                            catch (System.Exception ex)
                            {
                                if (ex.Message == "W14058")
                                {
                                    throw ex;
                                }
                                else
                                {
                                    throw new System.Exception("W14048");//请输入正确的XRZ数量！
                                }
                            }
                            // Growing appends new units numbered from the old count plus one, e.g.
                            // going from 2 to 4 creates units 3 and 4; each is registered with the
                            // view model under the design Id and added to the collection as the
                            // BaseIndoor built by the selection logic.
                            if (XRZ_Begin < XRZ_End)
                            {
                                for (int i = XRZ_Begin; i < XRZ_End; i++)
                                {
                                    VRFProject.IndoorUnit.SystemIDU xrz = new VRFProject.IndoorUnit.SystemIDU();
                                    xrz.SelectXRZ();
                                    xrz.InitXRZ(i + 1);
                                    vmodr.listSystemXRZ_Add(ODUdesign.Id.ToString(), xrz);
                                    VRFSelector.Model.BaseIndoor xrzIndoor = indoorSL.GetBaseIndoor(xrz);
                                    ODUdesign.ConnectionXRZCollection.Add(xrzIndoor);
                                }
                            }
                            else
                            {
                                // Shrinking removes units from the end, deregistering each by its
                                // Id before RemoveAt so the view model list and the collection
                                // stay matched; an unchanged count also lands here and removes
                                // nothing.
                                for (int i = XRZ_Begin; i > XRZ_End; i--)
                                {
                                    vmodr.listSystemXRZ_Del(ODUdesign.Id.ToString(), ODUdesign.ConnectionXRZCollection[i - 1].Id);
                                    ODUdesign.ConnectionXRZCollection.RemoveAt(i - 1);
                                }
                            }
                        }
                        else
                        {
                            //原有数量
                            int XRZ_Begin = ODUdesign.ConnectionXRZCollection.Count;
                            //目标数量
                            int XRZ_End = 0;
                            try
                            {
                                XRZ_End = System.Convert.ToInt32(XRZ_Count.Text);
                                if (XRZ_End < 0 || XRZ_End > 99)
                                {
                                    throw new System.Exception("W14058");
                                }
                            }
                            catch (System.Exception ex)
                            {
                                XRZ_Capa.Text = "-";
                                Capa_range.Text = "-";
                                if (ex.Message == "W14058")
                                {
                                    throw ex;
                                }
                                else
                                {
                                    throw new System.Exception("W14048");//请输入正确的XRZ数量！
                                }
                            }
                            if (XRZ_Begin < XRZ_End)
                            {
                                for (int i = XRZ_Begin; i < XRZ_End; i++)
                                {
                                    VRFProject.IndoorUnit.SystemIDU xrz = new VRFProject.IndoorUnit.SystemIDU();
                                    xrz.SelectXRZ();
                                    xrz.InitXRZ(i + 1);
                                    vmodr.listSystemXRZ_Add(ODUdesign.Id.ToString(), xrz);
                                    VRFSelector.Model.BaseIndoor xrzIndoor = indoorSL.GetBaseIndoor(xrz);
                                    ODUdesign.ConnectionXRZCollection.Add(xrzIndoor);
                                }
                            }
                            else
                            {
                                for (int i = XRZ_Begin; i > XRZ_End; i--)
                                {
                                    vmodr.listSystemXRZ_Del(ODUdesign.Id.ToString(), ODUdesign.ConnectionXRZCollection[i - 1].Id);
                                    ODUdesign.ConnectionXRZCollection.RemoveAt(i - 1);
                                }
                            }
                        }
                        ODUdesign.Is_Access_XRZ = true;
                        XRZ_Model_Num.Visibility = System.Windows.Visibility.Visible;
                        XRZ_Model_Count.Visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        // Unchecking removes every XRZ unit: each is deregistered from the view
                        // model first, then the collection is cleared in one step.
                        for (int i = ODUdesign.ConnectionXRZCollection.Count; i > 0; i--)
                        {
                            vmodr.listSystemXRZ_Del(ODUdesign.Id.ToString(), ODUdesign.ConnectionXRZCollection[i - 1].Id);
                        }
                        ODUdesign.ConnectionXRZCollection.Clear();
                        ODUdesign.Is_Access_XRZ = false;
                    }
                    // Reached only when nothing above threw, so a failed apply keeps the XRZ view
                    // open for correction.
                    Condition_Group.Visibility = System.Windows.Visibility.Visible;
                    XRZ_Group.Visibility = System.Windows.Visibility.Hidden;
                    BtnXRZModelDesign.Content = VRFSelector.Common.LanguageHelper.GetControlLanguage("W14044");
                }
                catch (System.Exception ex)
                {
                    // The exception message is a language key and is translated before display.
                    System.Windows.MessageBox.Show(VRFSelector.Common.LanguageHelper.GetControlLanguage(ex.Message));
                }
            }
        }

        private void Is_Access_XRZ_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // A fresh check proposes XRZ_default's count, whereas Is_Access_XRZ_Changed restores
            // the stored count; unchecking forces 0.
            if (Is_Access_XRZ.IsChecked.Value)
            {
                XRZ_1_Count.IsEnabled = true;
                XRZ_1_Count.Text = XRZ_default(capa_odu.CalcValue).ToString();
            }
            else
            {
                XRZ_1_Count.IsEnabled = false;
                XRZ_1_Count.Text = "0";
            }
        }

        /// <summary>
        /// Called from InitXRZ to sync the count box and the model-number fields with the stored
        /// flag, then refreshes the capacity ratio.
        /// </summary>
        private void Is_Access_XRZ_Changed()
        {
            if (Is_Access_XRZ.IsChecked.Value)
            {
                XRZ_1_Count.IsEnabled = true;
                XRZ_1_Count.Text = ODUdesign.ConnectionXRZCollection.Count.ToString();
                XRZ_Model_Num.Visibility = System.Windows.Visibility.Visible;
                XRZ_Model_Count.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                XRZ_1_Count.IsEnabled = false;
                XRZ_1_Count.Text = "0";
                XRZ_Model_Num.Visibility = System.Windows.Visibility.Hidden;
                XRZ_Model_Count.Visibility = System.Windows.Visibility.Hidden;
            }
            Capa_reflesh();
        }

        /// <summary>
        /// 默认XRZ数量
        /// </summary>
        public int XRZ_default(double odu)
        {
            // Ceiling of capacity over 18 by the same round-then-bump steps as XRZ_Min; e.g. 45
            // gives 2.5, rounded to 2 with ties to even, raised to 3. A result above max falls
            // back to 0.
            int XRZcount = System.Convert.ToInt32(odu / 18d);
            if (XRZcount < (odu / 18d))
            {
                XRZcount++;
            }

            if (XRZcount > max)
            {
                return 0;
            }
            else
                return XRZcount;
        }


        #endregion

        private void XRZ_Count_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            VRFModel.Common.Mes mes = new VRFModel.Common.Mes();
            int value = 0;
            try
            {
                // Reads XRZ_1_Count; once the value passes, it is copied into XRZ_Count, which is
                // the box BtnXRZModelDesign_Click parses.
                value = System.Convert.ToInt32(XRZ_1_Count.Text);
                // Accepts only 0 to 99 inclusive; anything else raises W14058, while non-numeric
                // text fails inside Convert.ToInt32 and is reported as W14048.
                if (!(value >= 0 && value <= 99 && value >= 0) || value > 99)
                {
                    throw new System.Exception("W14058");
                }
            }
            catch (System.Exception ex)
            {
                if (ex.Message == "W14058")
                {
                    mes.Add(VRFModel.Enum.MesType.Error, "W14058");
                }
                else
                {
                    mes.Add(VRFModel.Enum.MesType.Error, "W14048");
                }
                // On a rejected count the message is shown, the design button is disabled so
                // Confirm returns false, and both capacity fields are blanked.
                VRFSelector.Common.PageCommon.ShowEditOutdoorMsg(mes);
                BtnXRZModelDesign.IsEnabled = false;
                XRZ_Capa.Text = "-";
                Capa_range.Text = "-";
                return;
            }
            VRFSelector.Common.PageConst.TxtEditOduMsg.Text = "";
            // Total XRZ capacity is the single-unit UI capacity times the count.
            XRZ_Capa.Text = ((new VRFCommon.Units.Energy
            {
                CalcValue = 18d
            }).UIValue_Capa * value).ToString();
            XRZ_Count.Text = value.ToString();
            Capa_reflesh();
            BtnXRZModelDesign.IsEnabled = true;
        }

        public void Capa_reflesh()
        {
            // With zero outdoor capacity no ratio is computed, which avoids a division by zero.
            if (capa_odu.UIValue_Capa == 0)
            {
                Capa_range.Text = "-";
            }
            else
            {
                // Ratio of XRZ capacity to outdoor capacity as a percentage with two decimals;
                // e.g. XRZ_Capa 54 against an outdoor capacity of 45 gives 120.00.
                Capa_range.Text = string.Format("{0:N2}", System.Convert.ToDouble(XRZ_Capa.Text) / capa_odu.UIValue_Capa * 100);
            }
        }

    }
}
