/*
 * Shows a login window that checks the account against a web API and keeps the last login in a
 * per-user LoginSetting.ini. On construction the ini is read into a UserInfo and its password is
 * decrypted with Windows DPAPI for the current user. The saved values then fill the form. A status
 * of 1 from the login call proceeds. The remember checkbox then decides whether name and password
 * are saved encrypted or cleared, and the feedback window opens. The userinfoDic dictionary holds
 * the one "LoginSetting" section that is both read and written.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using VRFSelector.ViewModel;
using VRFSelector.Common;
using VRFSelector.ViewModel.Model;
using FileUtility;
using VRFCommon.Helper;
using VALVAFENServer;

namespace VRFSelector.View.Dialog
{
    /// <summary>
    /// WinLogin.xaml 的交互逻辑
    /// </summary>
    public partial class WinLogin : BaseWindow
    {
        public VmLogin vmLogin = new VmLogin();
        /// <summary>
        /// Its only section, "LoginSetting", is created in GetLoginSetting and replaced on each
        /// save or clear.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> userinfoDic = new Dictionary<string, Dictionary<string, string>>();//登录信息
        private IniHelper LoginMessage;//登录设置信息
        //用户信息参数
        public UserInfo userInfo { get; set; }
        public WinLogin()
        {
            InitializeComponent();
            LanguageHelper.GetElement(this);
            this.DataContext = vmLogin;
            // Must run before the next lines, because userInfo is created inside InitResourse.
            this.InitResourse();
            this.ChbRemember.IsChecked = userInfo.IsChecked;
            this.TxtAccount.Text = userInfo.UserName;
            this.TxtPassword.Password = userInfo.Password;
        }
        //登录
        private void btnLogin_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string user = this.TxtAccount.Text;
                string pwd = this.TxtPassword.Password;
                bool? isCheck = this.ChbRemember.IsChecked;
                // Blank input stops the attempt with a prompt before any network call.
                if (string.IsNullOrWhiteSpace(user))
                {
                    vmLogin.Prompt = LanguageHelper.GetControlLanguage("WinLogin0008");
                    return;
                }
                if (string.IsNullOrWhiteSpace(pwd))
                {
                    vmLogin.Prompt = LanguageHelper.GetControlLanguage("WinLogin0009");
                    return;
                }
                // 调用接口判读账号密码
                IServerHelper ish = new WebAPIHelper();
                LoginResult_Feedback re = ish.Login(user, pwd);
                if (re != null)
                {
                    // Only status 1 reaches the code after the switch. Statuses 0, 3 and all
                    // others set their own prompt and return.
                    switch (re.loginStatus)
                    {
                        case 0:
                            vmLogin.Prompt = LanguageHelper.GetControlLanguage("WinLogin0012");
                            return;
                        case 1:
                            vmLogin.Prompt = LanguageHelper.GetControlLanguage("WinLogin0013");
                            break;
                        case 3:
                            vmLogin.Prompt = LanguageHelper.GetControlLanguage("WinLogin0014");
                            return;
                        default:
                            vmLogin.Prompt = LanguageHelper.GetControlLanguage("WinLogin0015");
                            return;
                    }
                    // With remember unchecked, the user Guid is still saved; ClearLoginMessage
                    // then blanks name, password and flag but leaves UserGuid in the file.
                    if (isCheck.Value)
                    {
                        userInfo.UserName = user;
                        userInfo.Password = pwd;
                        userInfo.IsChecked = isCheck.Value;
                        userInfo.UserGuid = re.userId;
                        SaveLastTime();
                    }
                    else
                    {
                        userInfo.UserGuid = re.userId;
                        SaveLastTime();
                        ClearLoginMessage();
                    }
                    WinFeeBack win = new WinFeeBack();
                    PageCommon.Show(win);
                    this.Close();
                }
                else
                {
                    // A null result from the login call shows its own prompt.
                    vmLogin.Prompt = LanguageHelper.GetControlLanguage("WinLogin0011");
                    return;
                }
            }
            catch (Exception ex)
            {
                VRFCommon.VRFHelper.Logger.Log(VRFCommon.LogType.Error, ex);
                // Errors are logged and rethrown unchanged.
                throw;
            }

        }
        //注册用户
        private void btnRegister_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                WinRegister win = new WinRegister();
                PageCommon.ShowDialog(win);
            }
            catch (Exception ex)
            {
                VRFCommon.VRFHelper.Logger.Log(VRFCommon.LogType.Error, ex);
                throw;
            }
        }

        //初始化资源配置
        private void InitResourse()
        {
            //打开文件树配置文件
            string path = AppDataPathHelper.GetUserConfigFilePath("LoginSetting.ini");
            this.LoginMessage = new IniHelper(path);
            this.userInfo = new UserInfo();
            this.GetLoginSetting();
        }
        //获取登录设置
        private void GetLoginSetting()
        {
            Dictionary<string, string> userDic = new Dictionary<string, string>();
            // Keys come from a fresh UserInfo's members; IniReadDictionary is given that
            // dictionary, and the result is converted back into a UserInfo.
            userDic = this.LoginMessage.objConverDic(userInfo);
            userinfoDic.Add("LoginSetting", userDic);
            this.LoginMessage.IniReadDictionary(userinfoDic);
            this.userInfo = this.LoginMessage.DicToObject<UserInfo>(this.userinfoDic["LoginSetting"]);
            this.userInfo.Password = UnprotectPassword(this.userInfo.Password);
        }

        /// <summary>
        /// Encrypts with DPAPI under the current Windows user and stores it as Base64, so only that
        /// user on that machine can read it back. Null or empty passes through unchanged.
        /// </summary>
        private static string ProtectPassword(string password)
        {
            if (string.IsNullOrEmpty(password))
            {
                return password;
            }
            byte[] data = ProtectedData.Protect(Encoding.UTF8.GetBytes(password), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(data);
        }

        /// <summary>
        /// A value that is not valid Base64, or that DPAPI cannot decrypt for this user, is
        /// returned unchanged and used as the password.
        /// </summary>
        private static string UnprotectPassword(string stored)
        {
            if (string.IsNullOrEmpty(stored))
            {
                return stored;
            }
            try
            {
                byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(stored), null, DataProtectionScope.CurrentUser);
                return Encoding.UTF8.GetString(data);
            }
            catch (FormatException)
            {
                return stored;
            }
            catch (CryptographicException)
            {
                return stored;
            }
        }

        //清空登录记录
        public void ClearLoginMessage()
        {
            //把用户名，密码清空
            userInfo.Password = "";
            userInfo.UserName = "";
            userInfo.IsChecked = false;
            //反写每个从ini中读出过的值
            this.userinfoDic["LoginSetting"] = LoginMessage.objConverDic(userInfo);
            this.LoginMessage.IniWriteDictionary(this.userinfoDic);
        }
        //保存上次登录
        public void SaveLastTime()
        {
            //反写每个从ini中读出过的值
            string password = userInfo.Password;
            // Only the written copy is encrypted. The plain password is put back on userInfo
            // afterwards, so the object in memory keeps the readable value.
            userInfo.Password = ProtectPassword(password);
            this.userinfoDic["LoginSetting"] = LoginMessage.objConverDic(userInfo);
            userInfo.Password = password;
            this.LoginMessage.IniWriteDictionary(this.userinfoDic);
        }

    }
}
