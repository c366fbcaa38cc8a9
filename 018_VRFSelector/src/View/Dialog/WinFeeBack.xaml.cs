/*
 * Collects a feedback title and content through a bound FeedBackModel and sends them to a web API
 * with the user's GUID and the current local time. Each outcome is reported through the model's
 * Prompt. The user's identity comes from LoginSetting.ini in the user config folder and is loaded
 * during construction. InitResourse opens the ini helper, then GetLoginSetting fills a UserInfo
 * from the file. The submit handler reads userInfo.UserGuid, so it depends on that load having
 * already run.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using VRFCommon;
using VRFCommon.Helper;
using VRFSelector.Common;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Model;

namespace VRFSelector.View.Dialog
{
    /// <summary>
    /// WinFeeBack.xaml 的交互逻辑
    /// </summary>
    public partial class WinFeeBack : BaseWindow
    {
        /// <summary>
        /// Ini helper over the login settings file, created in InitResourse before GetLoginSetting
        /// uses it.
        /// </summary>
        private FileUtility.IniHelper LoginMessage;

        /// <summary>
        /// Maps a section name to that section's key/value pairs; only "LoginSetting" is ever
        /// added, so a second GetLoginSetting call would throw on the duplicate key.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> userinfoDic;

        public UserInfo userInfo { get; set; }

        public FeedBackModel feedback = new FeedBackModel();

        public WinFeeBack()
        {
            InitializeComponent();
            LanguageHelper.GetElement(this);

            userinfoDic = new Dictionary<string, Dictionary<string, string>>();
            // Localized watermark texts for the empty title and content boxes, set before the
            // model becomes the DataContext.
            feedback.WaterTitleStrlength = LanguageHelper.GetControlLanguage("Feed0005");
            feedback.WaterContentStrlength = LanguageHelper.GetControlLanguage("Feed0006");
            this.DataContext = feedback;

            InitResourse();
        }

        private void BtnLogin_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A title of only spaces counts as empty; the IsNullOrEmpty test comes first so
                // Trim is never called on null.
                if (string.IsNullOrEmpty(this.feedback.Title) || string.IsNullOrEmpty(this.feedback.Title.Trim()))
                {
                    feedback.Prompt = LanguageHelper.GetControlLanguage("Feed0007");
                    return;
                }

                if (string.IsNullOrEmpty(this.feedback.Conitent) || string.IsNullOrEmpty(this.feedback.Conitent.Trim()))
                {
                    feedback.Prompt = LanguageHelper.GetControlLanguage("Feed0008");
                    return;
                }

                string objUserGuid = userInfo.UserGuid;

                VALVAFENServer.IServerHelper iServer = new VALVAFENServer.WebAPIHelper();
                // The timestamp is local time, formatted as year-month-day and 24-hour
                // hours:minutes:seconds.
                VALVAFENServer.FeedbackEntity feedbackEntity = iServer.Feedback(objUserGuid, feedback.Title, feedback.Conitent, 
                    string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now));

                // A null result means no usable response, which is reported with its own message
                // and leaves the window open for another try.
                if (feedbackEntity == null)
                {
                    feedback.Prompt = LanguageHelper.GetControlLanguage("Feed0010");
                    return;
                }
                // Status 1 is the only case that confirms and closes the window; 0, 13 and any
                // other code just set a prompt and keep the entered text.
                switch (feedbackEntity.statusCode)
                {
                    case 0:
                        feedback.Prompt = LanguageHelper.GetControlLanguage("Feed0011");
                        break;
                    case 1:
                        feedback.Prompt = LanguageHelper.GetControlLanguage("Feed0012");
                        PageCommon.ShowDialogAbout(LanguageHelper.GetControlLanguage("Feed0009"));
                        this.Close();
                        break;
                    case 13:
                        //无此用户
                        feedback.Prompt = LanguageHelper.GetControlLanguage("Feed0013");
                        break;
                    default:
                        feedback.Prompt = LanguageHelper.GetControlLanguage("Feed0014");
                        break;
                }
            }
            catch (Exception ex)
            {
                // The error is logged with its stack trace and then rethrown, so the caller still
                // sees it.
                VRFHelper.Logger.Log(LogType.Error, ex.ToString() + ex.StackTrace);
                throw;
            }

        }

        #region 


        private void InitResourse()
        {
            string iniFullName = AppDataPathHelper.GetUserConfigFilePath("LoginSetting.ini");
            LoginMessage = new FileUtility.IniHelper(iniFullName);

            userInfo = new UserInfo();
            GetLoginSetting();
        }

        private void GetLoginSetting()
        {
            Dictionary<string, string> tempDic = new Dictionary<string, string>();

            // Builds the key set from a fresh UserInfo and registers it under "LoginSetting" so
            // the ini read has that section's entries to fill.
            tempDic = LoginMessage.objConverDic(userInfo);
            userinfoDic.Add("LoginSetting", tempDic);

            //读取Ini里面的数据
            LoginMessage.IniReadDictionary(userinfoDic);

            // Replaces the empty UserInfo with one built from the values read from the file.
            userInfo = LoginMessage.DicToObject<UserInfo>(userinfoDic["LoginSetting"]);
        }

        #endregion
    }
}
