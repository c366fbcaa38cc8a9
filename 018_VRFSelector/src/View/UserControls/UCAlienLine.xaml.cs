/*
 * Code-behind for a WPF user control whose constructor only builds the elements declared in its
 * XAML through InitializeComponent, adding no other behavior.
 */
using System.Windows.Controls;
using VRFModel;
using VRFSelector.Common;
using VRFDataBase;
using System.Windows;
using VRFSelector.View.ValidationClass;
using System.ComponentModel.DataAnnotations;
namespace VRFSelector.View.UserControls
{
    /// <summary>
    /// UCAlienLine.xaml 的交互逻辑
    /// </summary>
    public partial class UCAlienLine : UserControl
    {
        public UCAlienLine()
        {
            InitializeComponent();
        }
    }
}
