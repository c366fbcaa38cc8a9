/*
 * Code-behind for a user control whose only logic is loading its XAML-defined content in the
 * constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace VRFSelector.View.SelectionCanvasControls.Controls.Compoent
{
    /// <summary>
    /// OrthogonalRegion.xaml 的交互逻辑
    /// </summary>
    public partial class OrthogonalRegion : UserControl
    {
        public OrthogonalRegion()
        {
            InitializeComponent();
        }
    }
}
