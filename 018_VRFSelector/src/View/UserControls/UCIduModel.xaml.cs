/*
 * Shows the wiring drawing that matches the selector type of the indoor unit passed in. Any object
 * that is not an IndoorUnits defaults to VRF. Each known type makes its own panel visible and
 * hides the others.
 */
using System.Windows;
using System.Windows.Controls;
using VRFCommon;
namespace VRFSelector.View.UserControls
{
    /// <summary>
    /// UCIduModel.xaml 的交互逻辑
    /// </summary>
    public partial class UCIduModel : UserControl
    {
        public UCIduModel(object IduUnit)
        {
            InitializeComponent();
            InitWringModel(IduUnit);
        }

        private void InitWringModel(object indoor)
        {
            SelectorType type = SelectorType.VRF;
            // A null value, or an object of any other type, fails this test, so type stays VRF.
            if (indoor is VRFSelector.ViewModel.Model.IndoorUnits)
            {
                VRFSelector.ViewModel.Model.IndoorUnits m = indoor as VRFSelector.ViewModel.Model.IndoorUnits;
                type = m.m_SelectorType;
            }

            if (type == SelectorType.VRF)
            {
                this.VRFWring.Visibility = Visibility.Visible;
                this.UmatchWring.Visibility = Visibility.Collapsed;
                this.RooftopWring.Visibility = Visibility.Collapsed;
            }
            else if (type == SelectorType.Umatch)
            {
                // Hidden, unlike Collapsed, still reserves the VRF panel's layout space while the
                // Umatch or RoofTop drawing is shown.
                this.VRFWring.Visibility = Visibility.Hidden;
                this.UmatchWring.Visibility = Visibility.Visible;
                this.RooftopWring.Visibility = Visibility.Collapsed;
                // In the non-VRF layouts the line is aligned to the left.
                line.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            }
            else if (type == SelectorType.RoofTop)
            {
                this.VRFWring.Visibility = Visibility.Hidden;
                this.UmatchWring.Visibility = Visibility.Collapsed;
                this.RooftopWring.Visibility = Visibility.Visible;
                line.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

            }
        }
    }
}
