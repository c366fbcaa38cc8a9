/*
 * Account registration dialog. It validates the form fields in a fixed order, stops at the first
 * failure and shows its localized message through vmRegister.m_errorTip, then submits the account
 * through a web API helper. Only status code 1 shows a success message and closes the window; a
 * null result, code 11 or any other code leaves the window open with a message.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VRFSelector.ViewModel;
using VRFSelector.Common;
using VRFCommon;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;
using System.Text.RegularExpressions;
using VRFSelector.ViewModel.Model;
using VRFSelector.Projects;
using VRFCommon.OEMConfigManager;

namespace VRFSelector.View.Dialog
{
    /// <summary>
    /// WinRegister.xaml 的交互逻辑
    /// </summary>
    public partial class WinRegister : BaseWindow
    {
        public VmRegister vmRegister = new VmRegister();
        public WinRegister()
        {
            InitializeComponent();
            LanguageHelper.GetElement(this);
            this.DataContext = vmRegister;
        }

        private void RegisterBtn_Click(object sender, RoutedEventArgs e)
        {
            // Clears the previous error so an old message doesn't remain once the new input
            // passes.
            vmRegister.m_errorTip = string.Empty;

            //设置基本信息
            string selectedCoutry = CbLCoutry.SelectedValue.ToString();
            string password = txtPsw.Password;
            string convertpwd = txtRePwd.Password;
            try
            {
                // Account length must be 6 to 13 characters inclusive; for example, a 5-character
                // account gives Register0013.
                if (string.IsNullOrWhiteSpace(vmRegister.m_Account) || vmRegister.m_Account.Length < 6 || vmRegister.m_Account.Length > 13)
                {
                    vmRegister.m_errorTip = LanguageHelper.GetControlLanguage("Register0013");
                    return;
                }
                if (string.IsNullOrWhiteSpace(password) || password.Length < 6 || password.Length > 16)
                {
                    vmRegister.m_errorTip = LanguageHelper.GetControlLanguage("Register0014");
                    return;
                }
                // The confirmation is checked against the same 6 to 16 range before equality, so a
                // too-short confirmation reports Register0015 rather than a mismatch.
                if (string.IsNullOrWhiteSpace(convertpwd) || convertpwd.Length < 6 || convertpwd.Length > 16)
                {
                    vmRegister.m_errorTip = LanguageHelper.GetControlLanguage("Register0015");
                    return;
                }
                if (password != convertpwd)
                {
                    vmRegister.m_errorTip = LanguageHelper.GetControlLanguage("Register0016");
                    return;
                }
                if (string.IsNullOrWhiteSpace(vmRegister.m_Email))
                {
                    vmRegister.m_errorTip = LanguageHelper.GetControlLanguage("Register0017");
                    return;
                }

                Regex reg = new Regex(@"^[A-Za-z\d]+([-_.][A-Za-z\d]+)*@([A-Za-z\d]+[-.])+[A-Za-z\d]{2,4}$");
                if (!reg.IsMatch(vmRegister.m_Email))
                {
                    vmRegister.m_errorTip = LanguageHelper.GetControlLanguage("Register0018");
                    return;
                }
                VALVAFENServer.IServerHelper iserverHelper = new VALVAFENServer.WebAPIHelper();
                // Optional fields that are blank are sent as empty strings.
                VALVAFENServer.RegisterEntity iRegisterResult = iserverHelper.Register(vmRegister.m_Account, password, vmRegister.m_Email, string.IsNullOrWhiteSpace(vmRegister.m_Tel) ? string.Empty : vmRegister.m_Tel, string.IsNullOrWhiteSpace(vmRegister.m_Company) ? string.Empty : vmRegister.m_Company, selectedCoutry, (string.IsNullOrWhiteSpace(vmRegister.m_Code) ? string.Empty : vmRegister.m_Code));
                // A null result gives Register0019 and keeps the dialog open.
                if (iRegisterResult == null)
                {
                    vmRegister.m_errorTip = LanguageHelper.GetControlLanguage("Register0019");
                    return;
                }
                switch (iRegisterResult.statusCode)
                {
                    case 11:
                        vmRegister.m_errorTip = LanguageHelper.GetControlLanguage("Register0020");
                        return;
                    // Only this case falls through to Close; code 11 and every other code return
                    // with a message.
                    case 1:
                        vmRegister.m_errorTip = LanguageHelper.GetControlLanguage("Register0021");
                        PageCommon.ShowDialogAbout(LanguageHelper.GetControlLanguage("Register0021"));
                        break;
                    default:
                        vmRegister.m_errorTip = LanguageHelper.GetControlLanguage("Register0022");
                        return;
                }

                this.Close();

            }
            catch (System.Exception ex)
            {
                // Logs the exception, then rethrows it with its stack intact.
                VRFHelper.Logger.Log(LogType.Error, ex);
                throw;
            }
        }
    }
}
