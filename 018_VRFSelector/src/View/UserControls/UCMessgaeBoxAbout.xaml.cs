/*
 * Shows one topmost message dialog, kept in a static field so that repeated CreateDiolog calls
 * reuse the open window and only replace its text. Each of the three buttons stores a tri-state
 * result (true, false or null) and then closes the window. The Closed handler clears the static
 * field, so the next call builds a fresh window.
 */
namespace VRFSelector.View.UserControls
{
    using System.Windows;
    using System.Windows.Controls;
    using VRFSelector.Common;
    using VRFSelector.Model;
    /// <summary>
    /// UCMessgaeBoxAbout.xaml 的交互逻辑
    /// </summary>
    public partial class UCMessgaeBoxAbout : Window
    {
        private static DialogModel model = new DialogModel();
        public static UCMessgaeBoxAbout Box = null;
        /// <summary>
        /// Reuses the open window when there is one. The cancel button's caption is looked up again
        /// on every call through LanguageHelper with a fixed key.
        /// </summary>
        public static UCMessgaeBoxAbout CreateDiolog(string msg)
        {
            if (Box == null)
            {
                Box = new UCMessgaeBoxAbout();
            }
            Box.Topmost = true;
            Box.txtMsg.Text = msg;
            Box.btnCancel.Content = LanguageHelper.GetControlLanguage("W00001");

            return Box;

        }
        /// <summary>
        /// True after OK, false after No. Null after Cancel, or after any other close while it is
        /// still unset.
        /// </summary>
        public bool? Result = null;
        private UCMessgaeBoxAbout()
        {
            InitializeComponent();
            LanguageHelper.GetElement(this);
        }

        /// <summary>
        /// 按钮"确定"单击事件
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件收集器</param>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            Result = true;
            this.Close();
        }
        /// <summary>
        /// 按钮"取消"单击事件
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件收集器</param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Result = null;
            this.Close();
        }
        /// <summary>
        /// 按钮"No"单击事件
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件收集器</param>
        private void btnNo_Click(object sender, RoutedEventArgs e)
        {
            Result = false;
            this.Close();
        }

        private void Window_Closed_1(object sender, System.EventArgs e)
        {
            // A closed WPF window cannot be shown again, so dropping the reference makes the next
            // CreateDiolog call construct a new one.
            Box = null;
        }
    }
}
