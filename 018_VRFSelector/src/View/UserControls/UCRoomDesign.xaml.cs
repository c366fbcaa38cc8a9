/*
 * Code-behind for a WPF user control that builds its XAML elements and then passes itself to
 * LanguageHelper.GetElement.
 */
using System.Windows.Controls;
using VRFSelector.Common;

namespace VRFSelector.View.UserControls
{
    /// <summary>
    /// UCRoomDesign.xaml 的交互逻辑
    /// </summary>
    public partial class UCRoomDesign : UserControl
    {
        public UCRoomDesign()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the elements declared in XAML already exist when
            // the helper receives the control.
            LanguageHelper.GetElement(this);
        }
    }
}
