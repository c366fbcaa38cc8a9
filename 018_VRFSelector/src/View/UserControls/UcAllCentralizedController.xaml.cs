/*
 * Shows one centralized controller bound as DataContext. The visibility of its port panels is set
 * in order: first from the gateway flag and UMatch/RoofTop flags, then from the selector type, and
 * last from Port_1.
 */
using System.Windows;
using System.Windows.Controls;
using VRFSelector.ViewModel.Model;


namespace VRFSelector.View.UserControls
{
    /// <summary>
    /// UcAllCentralizedController.xaml 的交互逻辑
    /// </summary>
    public partial class UCAllCentralizedController : UserControl
    {
        public UCAllCentralizedController(CentralizedCtrlModel centralizedController, bool IsGateway = false)
        {
            InitializeComponent();
            this.DataContext = centralizedController;
            // A gateway shows COM_Port. Otherwise COM_Port is hidden, and UR_Port depends on the
            // UMatch or RoofTop flag.
            if (IsGateway)
            {
                COM_Port.Visibility = Visibility.Visible;
            }
            else
            {
                COM_Port.Visibility = Visibility.Collapsed;
                if (centralizedController.IsUMatch || centralizedController.IsRoofTop)
                {
                    UR_Port.Visibility = Visibility.Visible;
                }
                else
                {
                    UR_Port.Visibility = Visibility.Collapsed;
                }
            }
            //对于universal ahu和fresh 这里显示port_1即可，显示要对应相应的BO端口
            switch (centralizedController.m_SelectorType)
            {
                case VRFCommon.SelectorType.VRF:  //VRF
                    VRF_Port.Visibility = Visibility.Visible;
                    break;
                case VRFCommon.SelectorType.Umatch:
                    VRF_Port.Visibility = Visibility.Collapsed;
                    COM2.Visibility = Visibility.Visible;
                    break;
                case VRFCommon.SelectorType.RoofTop:
                    VRF_Port.Visibility = Visibility.Collapsed;
                    COM2.Visibility = Visibility.Collapsed;
                    break;
            }
            // Port_1 decides between the two UR panels. "A", "A1" and "A3" show UR_Port, "RS485-1"
            // shows UR_Port2, and any other value hides both.
            switch (centralizedController.Port_1)
            {
                case "A":
                case "A1":
                case "A3":
                    {
                        UR_Port.Visibility = Visibility.Visible;
                        UR_Port2.Visibility = Visibility.Collapsed;
                    }
                    break;
                case "RS485-1":
                    {
                        UR_Port.Visibility = Visibility.Collapsed;
                        UR_Port2.Visibility = Visibility.Visible;
                    }
                    break;
                default:
                    {
                        UR_Port.Visibility = Visibility.Collapsed;
                        UR_Port2.Visibility = Visibility.Collapsed;
                    }
                    break;
            }
        }
    }
}
