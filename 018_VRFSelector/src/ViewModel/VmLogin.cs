/*
 * Backs a login screen. Construction builds a translated area list and a language list, then loads
 * saved login settings from a per-user LoginSetting.ini into userInfo. Login requires a non-empty
 * name and password, calls WebAPIHelper.Logon, and maps the returned status to a result and a
 * translated Prompt. Settings pass between userInfo and the ini file through userinfoDic, which
 * SaveLastTime and ClearLoginMessage rebuild from userInfo and write back whole.
 */
using FileUtility;
using VALVAFENServer;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using VRFDataBase;
using VRFProject.Project;
using VRFSelector.Common;
using VRFSelector.Model;
using VRFSelector.ViewModel.Model;
using VRFCommon.Helper;
using VRF_Selector;

namespace VRFSelector.ViewModel
{
    [Serializable]
    public class VmLogin : BaseViewModel
    {
        private static VmLogin _vmLogin;

        /// <summary>
        /// Static, so every VmLogin in the process shares it; it becomes false only after the
        /// language override in GetLoginSetting has run once.
        /// </summary>
        private static bool IsFirstLoad = true;

        public List<string> AreaList { get; set; }

        public List<string> LanguageList { get; set; }

        public UserInfo userInfo { get; set; }

        #region UI上显示的临时字段

        private string waterTbName;

        public string WaterTbName
        {
            get { return waterTbName; }
            set
            {
                UpdateProperty(ref this.waterTbName, value, "WaterTbName");
            }

        }

        private string waterTbPassWord;

        public string WaterTbPassWord
        {
            get { return waterTbPassWord; }
            set
            {
                UpdateProperty(ref this.waterTbPassWord, value, "WaterTbPassWord");
            }

        }

        private string toolTipContent;

        public string ToolTipContent
        {
            get { return toolTipContent; }
            set
            {
                UpdateProperty(ref this.toolTipContent, value, "ToolTipContent");
            }

        }

        public string WaterLang { get; set; }

        /// <summary>
        /// Computed on every read from language key W10012; it has no backing field and raises no
        /// change notification.
        /// </summary>
        public string Authorize
        {
            get
            {
                return LanguageHelper.GetControlLanguage("W10012");
            }
        }

        private string prompt;

        public string Prompt
        {
            get { return prompt; }
            set
            {
                UpdateProperty(ref this.prompt, value, "Prompt");
            }
        }
        #endregion
        /// <summary>
        /// Holds a single section, "LoginSetting", whose entries come from userInfo via
        /// objConverDic; every ini read and write in this class goes through it.
        /// </summary>
        Dictionary<string,  Dictionary<string, string>> userinfoDic = new Dictionary<string, Dictionary<string, string>>();
        #region method
        public VmLogin()
        {
            iProjectContainerHelpr projCH = VRFProject.ProjectContainerHelpr.GetInstance();
            AreaList = ReflashArea(DBAreaHelper.Init().RdflishArea());
            LanguageList = EnumHelper.EnumToList<LangaugeTypeEnum>();
            LanguageHelper.getXMLLanguageList();
            LanguageList = LanguageHelper.languageList.Keys.ToList();
            // userInfo must be non-null before InitResourse runs, because GetLoginSetting converts
            // it into the section dictionary. That instance is later replaced by one built from
            // the ini values.
            userInfo = new UserInfo();
            InitResourse();
        }

        //将地区名称转换为当前语言
        private List<string> ReflashArea(List<string> AreaList)
        {
            List<string> temp = new List<string>();
            foreach (string area in AreaList)
            {
                temp.Add(LanguageHelper.GetControlLanguage(area));
            }
            return temp;
        }

        /// <summary>
        /// account login
        /// </summary>
        public bool Login()
        {
            // Only empty strings are rejected here; a null name or password goes on to the server
            // call.
            if (userInfo.UserName == "" || userInfo.Password == "")
            {
                Prompt = LanguageHelper.GetControlLanguage("W10013");
                return false;
            }
            else
            {
                IServerHelper server = new WebAPIHelper();
                LogonResult logonm = server.Logon(userInfo.UserName, userInfo.Password);
                if (logonm==null)
                {
                    // A null result returns false without setting Prompt, so any earlier message
                    // stays in place.
                    return false;
                }
                string type = logonm.loginStatus;
                switch (type)
                {
                    case "0":
                        return true;
                    case "1":
                        Prompt = LanguageHelper.GetControlLanguage("W10008");
                        return false;
                    case "2":
                        Prompt =LanguageHelper.GetControlLanguage("W10009");
                        return false;
                    case "3":
                        Prompt =LanguageHelper.GetControlLanguage("W10010");
                        return false;
                    // Any status other than "1", "2" or "3" counts as a successful login,
                    // including "0", null or an unknown code.
                    default:
                        return true;
                }
            }
        }

        //初始化信息
        private void InitResourse()
        {
            string fileName = VRFCommon.Helper.AppDataPathHelper.GetUserConfigFilePath("LoginSetting.ini");
            LoginMessage = new IniHelper(fileName);
            GetLoginSetting();
        }


        private void CheckUpdate()
        {
        }

        //配置文件
        IniHelper LoginMessage;

        /// <summary>
        /// 获取登录设置
        /// </summary>
        private void GetLoginSetting()
        {
            Dictionary<string,  string> temp = new Dictionary<string, string>();
            temp = LoginMessage.objConverDic(this.userInfo, false);
            // Dictionary.Add throws if "LoginSetting" already exists, so this method can run only
            // once per instance; InitResourse in the constructor is its only caller.
            userinfoDic.Add("LoginSetting", temp);
            LoginMessage.IniReadDictionary(userinfoDic);

            //首次加载时，根据登录界面自动选择的语言设置语言
            if (IsFirstLoad && !string.IsNullOrWhiteSpace(App.Language))
            {
                // This branch runs only while IsFirstLoad is true and App.Language is non-blank.
                // "lang_zh" stores Language "1" and any other value stores "0". The change is
                // written to the ini before userInfo is rebuilt, so the file and the object agree.
                switch (App.Language)
                {
                    case "lang_zh":
                        userinfoDic["LoginSetting"]["Language"] = "1";
                        break;
                    default:
                        userinfoDic["LoginSetting"]["Language"] = "0";
                        break;
                }
                LoginMessage.IniWriteDictionary(userinfoDic);
                IsFirstLoad = false;
            }

            //将从ini中读取到的配置赋值给该类对象
            userInfo = LoginMessage.DicToObject<UserInfo>(userinfoDic["LoginSetting"]);
        }

        /// <summary>
        /// 记录最后一次的登录信息
        /// </summary>
        public void SaveLastTime()
        {
            // Replaces the whole section from the current userInfo instead of merging, then writes
            // the dictionary to the ini.
            userinfoDic["LoginSetting"] = LoginMessage.objConverDic(this.userInfo, false);
            LoginMessage.IniWriteDictionary(userinfoDic);
        }

        /// <summary>
        /// 清空当前登陆人的账户密码
        /// </summary>
        public void ClearLoginMessage()
        {
            // Clears the in-memory userInfo first, then saves the blank values the same way
            // SaveLastTime does.
            userInfo.Password = "";
            userInfo.UserName = "";
            userInfo.IsChecked = false;

            userinfoDic["LoginSetting"] = LoginMessage.objConverDic(this.userInfo, false);
            LoginMessage.IniWriteDictionary(userinfoDic);
        }

        #endregion

        #region Notice IView
        /// <summary>
        /// Hides the inherited PropertyChanged with a separate event that no code in this class
        /// raises; the setters above call the base class's UpdateProperty instead.
        /// </summary>
        public new event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}
