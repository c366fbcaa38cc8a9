/*
 * A modal-style message window kept as a single shared instance. CreateDiolog either reuses the
 * open window or makes a new one, then sets its text and keeps it on top. Each button records a
 * Result and closes the window. The Closed handler clears Box, so the next call builds a fresh
 * window.
 */
using System.Windows;
using System.Windows.Controls;
using VRFSelector.Common;
using VRFSelector.Model;

namespace VRFSelector.View.UserControls
{
    public partial class UCMessgaeBox : Window
    {
        private static DialogModel model = new DialogModel();

        public static UCMessgaeBox CreateDiolog(string msg)
        {
            // While a window is still open, it is reused and only its message text is replaced.
            if (Box == null)
            {
                Box = new UCMessgaeBox();
            }
            Box.Topmost = true;
            Box.txtMsg.Text = msg;
            return Box;
        }

        public static UCMessgaeBox Box = null;
        /// <summary>
        /// Set to true by OK, false by No, and null by Cancel; null also stays if the window is
        /// closed another way.
        /// </summary>
        public bool? Result = null;

        /// <summary>
        /// A private constructor means instances come only from CreateDiolog.
        /// </summary>
        private UCMessgaeBox()
        {

            this.InitializeComponent();
            btnCancel.Content = LanguageHelper.GetControlLanguage("W00002");
            btnNo.Content = LanguageHelper.GetControlLanguage("W00004"); ;
            btnOk.Content = LanguageHelper.GetControlLanguage("W00003");

        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            Result = true;
            this.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Result = null;
            this.Close();
        }

        private void btnNo_Click(object sender, RoutedEventArgs e)
        {
            Result = false;
            this.Close();
        }

        private void Window_Closed_1(object sender, System.EventArgs e)
        {
            // A closed WPF window cannot be shown again, so the shared reference is dropped here.
            Box = null;
        }

    }
}
