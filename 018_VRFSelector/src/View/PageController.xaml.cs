/*
 * Code-behind for a WPF page that sets its XAML language to the current culture's IETF tag before
 * building the XAML, then passes the built page to LanguageHelper.GetElement.
 */
using System.Windows;
using System.Windows.Controls;
using VRFSelector.Common;

namespace VRFSelector.View
{
    /// <summary>
    /// PageController.xaml 的交互逻辑
    /// </summary>
    public partial class PageController : Page
    {
        public PageController()
        {
            Language = System.Windows.Markup.XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag);
            InitializeComponent();
            LanguageHelper.GetElement(this);
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
