/*
 * Hosts a user control whose code only loads its XAML-defined layout.
 */
namespace VRFSelector.View.UserControls
{
    using System.Windows.Controls;

    /// <summary>
    /// UCOduModel.xaml 的交互逻辑
    /// </summary>
    public partial class UCOduModel : UserControl
    {
        public UCOduModel()
        {
            InitializeComponent();
        }
    }
}
