using System.Windows;
using System.Windows.Input;
using VRFSelector.Common;

namespace VRFSelector.View.Dialog
{
    /// <summary>
    /// Interaction logic for WinNorthAmericaSupperCold.xaml
    /// </summary>
    public partial class WinNorthAmericaSupperCold : BaseWindow
    {
        /// <summary>
        /// Stays null when Escape closes the window; it is true for Yes and false for No.
        /// </summary>
        public bool? Result = null;
        public WinNorthAmericaSupperCold()
        {
            // Set before InitializeComponent so the elements built from XAML use the current
            // culture instead of WPF's default en-US for formatting.
            this.Language = System.Windows.Markup.XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag);
            InitializeComponent();
            LanguageHelper.GetElement(this);
        }
        //Cancel button close window
        private void BtnNo_Click(object sender, RoutedEventArgs e)
        {
            Result = false;
            this.Close();
        }
        //OK button close window
        private void BtnYes_Click(object sender, RoutedEventArgs e)
        {
            Result = true;
            this.Close();
        }
        private void BtnEsc_Click(object sender, ExecutedRoutedEventArgs e)
        {
            Result = null;
            this.Close();
        }
    }
}
