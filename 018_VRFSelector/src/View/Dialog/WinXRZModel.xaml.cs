/*
 * Lets the user choose whether XRZ units are connected to the current outdoor design, and how
 * many. Setup sums the basic units' capacities, derives an allowed count range from that total and
 * shows the stored count. Checking the box proposes a default count from the same total. Confirm
 * parses the count, then adds numbered units to the end or removes them from the end until the
 * outdoor view model's XRZ list and the design's ConnectionXRZCollection match it. Bad input is
 * reported through translated message keys.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Resources;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Model.IndoorModel;
using VRFSelector.ViewModel.Logic;
using VRFSelector.Model;
using VRFCommon.OEMConfigManager;
using VRFSelector.ViewModel.Model.OutdoorModel;
using VRFCommon.Units;
using VRFProject.Piping;
using VRFProject.IndoorUnit;
using System.ComponentModel;
using VRFSelector.Common;

namespace VRFSelector.View.Dialog
{
    /// <summary>
    /// WinXRZModel.xaml 的互動邏輯
    /// </summary>
    public partial class WinXRZModel : BaseWindow
    {
        VmOutdoor vmodr;
        OutdoorDesign ODUdesign;
        static ConfigInfo configInfo = ConfigInfo.GetInstance();
        
        
        /// <summary>
        /// Upper bound of the allowed count, set by InitControls and read by XRZ_default.
        /// </summary>
        private int max;
        private int min;
        private IndoorSelectionLogic indoorSL;
        /// <summary>
        /// Summed capacity of the design's basic units; the range and the default count are derived
        /// from its CalcValue.
        /// </summary>
        private Energy capa_odu;


        /// <summary>
        /// XRZ機型配管設置選擇介面
        /// </summary>
        public WinXRZModel(VmOutdoor vm)
        {
            InitializeComponent();
            LanguageHelper.GetElement(this);          
            indoorSL = vm.GetIndoorSL();
            vmodr = vm;
            ODUdesign = vm.CurrentOutdoorDesign;
            // ODUdesign and indoorSL must be assigned before InitControls, which reads the design
            // at once.
            InitControls();
            this.Closing += new System.ComponentModel.CancelEventHandler(this.WinXRZClosing);
        }
        /// <summary>
        /// 界面初始化設置
        /// </summary>
        public void InitControls()
        {
            // The value 18 shown here is the same divisor used by XRZ_Min, XRZ_Max and
            // XRZ_default.
            To_ODU_Capa.Text = (new Energy() { CalcValue = 18 }).UIValue_Capa.ToString();
            To_ODU_Unit.Text = ODUdesign.Units.PowerUnitStr;
            To_Pipe_Capa.Text = (new Energy() { CalcValue = 5 }).UIValue_Capa.ToString();
            To_Pipe_Unit.Text = ODUdesign.Units.PowerUnitStr;
            capa_odu.CalcValue = 0;

            // With no basic units the total stays 0, which gives a range of 0-0.
            if (ODUdesign.OutdoorBaseInfoModel.m_BasicUnits != null)
            {
                foreach (var item in ODUdesign.OutdoorBaseInfoModel.m_BasicUnits)
                {
                    capa_odu.CalcValue += item.m_douUnitCapa.CalcValue;
                }
            }

            ODU_Capa.Text = capa_odu.UIValue_Capa.ToString();
            Capa_Unit.Text = ODUdesign.Units.PowerUnitStr;
            min = XRZ_Min(capa_odu.CalcValue);
            max = XRZ_Max(capa_odu.CalcValue);
            // A small total can yield min above max. For a total of 10, min is 1 and max is 0, so
            // the range shows "-" and connecting is disabled.
            if (min > max)
            {
                XRZ_Count_Range.Text = "-";
                Is_Access_XRZ.IsEnabled = false;
            }
            else
            {
                XRZ_Count_Range.Text = min.ToString() + "-" + max.ToString();
            }
            // Setting IsChecked in code does not raise the Click handler, so the changed logic is
            // called directly; it shows the stored count rather than a default.
            Is_Access_XRZ.IsChecked = ODUdesign.Is_Access_XRZ;
            Is_Access_XRZ_Changed();
            XRZ_Count.Text = ODUdesign.ConnectionXRZCollection.Count.ToString();
        }
        /// <summary>
        /// XRZ下限
        /// </summary>
        public int XRZ_Min(double odu)
        {
            // Rounds odu*0.9/18 up. Convert.ToInt32 rounds to nearest with ties to even, and the
            // step below bumps a result that fell short. For 50, the quotient 2.5 converts to 2
            // and becomes 3.
            int xrznum = System.Convert.ToInt32(odu * 0.9 / 18);
            if (xrznum < (odu * 0.9 / 18))
            {
                xrznum = xrznum + 1;
            }
            return xrznum;
        }
        /// <summary>
        /// 上限
        /// </summary>
        public int XRZ_Max(double odu)
        {
            // Rounds odu*1.5/18 down. For 70, the quotient 5.83 converts to 6, which is above it,
            // so it drops to 5; for 50, the quotient 4.17 gives 4 unchanged.
            int xrznum = System.Convert.ToInt32(odu * 1.5 / 18);
            if (xrznum > (odu * 1.5 / 18))
            {
                xrznum = xrznum - 1;
            }
            return xrznum;
        }
        /// <summary>
        /// 默認配置值
        /// </summary>
        public int XRZ_default(double odu)
        {
            // Rounds odu/18 up, so 50 gives 2.78 and then 3; it returns 0 when that exceeds max,
            // which relies on max already being set by InitControls.
            int xrznum = System.Convert.ToInt32(odu / 18);
            if (xrznum < (odu / 18))
            {
                xrznum = xrznum + 1;
            }
            if (xrznum > max)
            {
                return 0;
            }
            return xrznum;

        }
        /// <summary>
        /// XRZ數碼介面
        /// </summary>
        public void btnConfirmClick(object sender, RoutedEventArgs e)
        {
            // Each exception thrown inside carries a message key that the final catch shows
            // translated; Close is then skipped, so the dialog stays open.
            try
            {
                if (Is_Access_XRZ.IsChecked.Value)
                {
                    // Both branches of this check run the same steps.
                    if (vmodr.CurrentSelectOutdoorId != Guid.Empty)
                    {
                        int Xrz_Count_was = ODUdesign.ConnectionXRZCollection.Count;
                        int Xrz_Count_new = 0;
                        try
                        {                            
                            // Empty or non-numeric text fails conversion and becomes W14048. A
                            // number outside 0 to 99 becomes W14058, which the catch rethrows so
                            // its key survives.
                            Xrz_Count_new = System.Convert.ToInt32(XRZ_Count.Text);
                            if (Xrz_Count_new < 0 || Xrz_Count_new > 99)
                            {
                                throw new Exception("W14058");
                            }
                        }catch(Exception ex)
                        {
                            if(ex.Message == "W14058")
                            {
                                throw ex;
                            }
                            throw new Exception("W14048");
                        }
                        // Growing creates units numbered from the old count plus one: going from 2
                        // to 4 initializes units 3 and 4. Each is registered with the view model
                        // under this design's Id and added to the collection.
                        if (Xrz_Count_was < Xrz_Count_new)
                        {
                            for (int i = Xrz_Count_was; i < Xrz_Count_new; i++)
                            {
                                SystemIDU xrzidu = new SystemIDU();
                                xrzidu.SelectXRZ();
                                xrzidu.InitXRZ(i + 1);
                                vmodr.listSystemXRZ_Add(ODUdesign.Id.ToString(), xrzidu);
                                BaseIndoor bi = indoorSL.GetBaseIndoor(xrzidu);
                                ODUdesign.ConnectionXRZCollection.Add(bi);
                            }
                        }
                        else
                        {
                            // Shrinking removes from the end, so the lowest-numbered units remain;
                            // an unchanged count runs neither loop body.
                            for (int i = Xrz_Count_was; i > Xrz_Count_new; i--)
                            {
                                vmodr.listSystemXRZ_Del(ODUdesign.Id.ToString(), ODUdesign.ConnectionXRZCollection[i - 1].Id);
                                ODUdesign.ConnectionXRZCollection.RemoveAt(i - 1);                                
                            }
                        }
                    }
                    else
                    {
                        int Xrz_Count_was = ODUdesign.ConnectionXRZCollection.Count;
                        int Xrz_Count_new = 0;
                        try
                        {
                            Xrz_Count_new = System.Convert.ToInt32(XRZ_Count.Text);
                            if (Xrz_Count_new < 0 || Xrz_Count_new > 99)
                            {
                                throw new Exception("W14058");
                            }
                        }
                        catch (Exception ex)
                        {
                            if (ex.Message == "W14058")
                            {
                                throw ex;
                            }
                            throw new Exception("W14048");
                        }
                        if (Xrz_Count_was < Xrz_Count_new)
                        {
                            for (int i = Xrz_Count_was; i < Xrz_Count_new; i++)
                            {
                                var xrzidu = new SystemIDU();
                                xrzidu.SelectXRZ();
                                xrzidu.InitXRZ(i + 1);
                                vmodr.listSystemXRZ_Add(ODUdesign.Id.ToString(), xrzidu);
                                BaseIndoor bi = indoorSL.GetBaseIndoor(xrzidu);
                                ODUdesign.ConnectionXRZCollection.Add(bi);
                            }
                        }
                        else
                        {
                            for (int i = Xrz_Count_was; i > Xrz_Count_new; i--)
                            {
                                vmodr.listSystemXRZ_Del(ODUdesign.Id.ToString(), ODUdesign.ConnectionXRZCollection[i - 1].Id);
                                ODUdesign.ConnectionXRZCollection.RemoveAt(i - 1);                                
                            }
                        }
                    }
                    // The flag is stored only after the count has been applied without an
                    // exception.
                    ODUdesign.Is_Access_XRZ = true;
                    Close();
                }
                else
                {
                    // Unchecking removes each unit's view-model entry and then clears the design
                    // collection.
                    for (int i = ODUdesign.ConnectionXRZCollection.Count; i > 0; i--)
                    {
                        vmodr.listSystemXRZ_Del(ODUdesign.Id.ToString(), ODUdesign.ConnectionXRZCollection[i - 1].Id);
                    }
                    ODUdesign.ConnectionXRZCollection.Clear();
                    ODUdesign.Is_Access_XRZ = false;
                    Close();
                }
            }
            catch(Exception outOfRange)
            {
                MessageBox.Show(LanguageHelper.GetControlLanguage(outOfRange.Message));
            }               
        }
        /// <summary>
        /// 设置XRZ后的效验
        /// </summary>
        /// <param name="Old">设定前的台数</param>
        /// <param name="New">设定后的台数</param>
        /// <returns>合理性</returns>
        private bool CheckAfterConfirm(int Old, int New)
        {
            bool result = true;
            return result;
        }
        /// <summary>
        /// 窗体关闭时事件
        /// </summary>
        public void WinXRZClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            
        }

        /// <summary>
        /// 是否接続XRZ
        /// </summary>
        private void Is_Access_XRZ_Click(object sender, RoutedEventArgs e)
        {
            // A user click proposes XRZ_default for the capacity total instead of the stored
            // count; unchecking shows 0 and locks the box.
            if (Is_Access_XRZ.IsChecked.Value)
            {
                XRZ_Count.IsEnabled = true; 
                XRZ_Count.Text = XRZ_default(capa_odu.CalcValue).ToString();
            }
            else
            {
                XRZ_Count.IsEnabled = false;
                XRZ_Count.Text = "0";
            }
        }
        /// <summary>
        /// Check Box Is Access XRZ has changed.OR Initial the Is Access XRZ Check Box.
        /// </summary>
        private void Is_Access_XRZ_Changed()
        {
            // Used at setup to reflect the saved state, showing the collection's current count
            // rather than a computed default.
            if (Is_Access_XRZ.IsChecked.Value)
            {
                XRZ_Count.IsEnabled = true;
                XRZ_Count.Text = ODUdesign.ConnectionXRZCollection.Count.ToString();
            }
            else
            {
                XRZ_Count.IsEnabled = false;
                XRZ_Count.Text = "0";
            }
        }
    }
}
