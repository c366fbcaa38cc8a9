/*
 * Shows one indoor unit's info bound as DataContext, and sets which port panels are visible from
 * its selector type.
 */
using System.Windows;
using System.Windows.Controls;
using VRFSelector.Common;

namespace VRFSelector.View.UserControls
{
    /// <summary>
    /// UcIduListPanel.xaml 的交互逻辑
    /// </summary>
    public partial class UCIduListPanel : UserControl
    {
        public UCIduListPanel(VRFProject.OutdoorUnit.IDUInfo idu)
        {
            InitializeComponent();
            this.DataContext = idu;
            // VRF shows only IDU_Port. Umatch and RoofTop show COM_Port, and COM2 is shown only
            // for Umatch. Other selector types keep the XAML visibility.
            switch (idu.m_SelectorType) 
            {
                case VRFCommon.SelectorType.VRF:  //VRF
                    IDU_Port.Visibility = Visibility.Visible;
                    COM_Port.Visibility = Visibility.Collapsed;
                    break;
                case VRFCommon.SelectorType.Umatch:
                    IDU_Port.Visibility = Visibility.Collapsed;
                    COM_Port.Visibility = Visibility.Visible;
                    COM2.Visibility = Visibility.Visible;
                    break;
                case VRFCommon.SelectorType.RoofTop:
                    IDU_Port.Visibility = Visibility.Collapsed;
                    COM_Port.Visibility = Visibility.Visible;
                    COM2.Visibility = Visibility.Collapsed;
                    break;
            }
           
        }
    }
}
