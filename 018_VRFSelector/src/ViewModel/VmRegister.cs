/*
 * Holds the bindable fields of a registration form: account, email, phone, company, security code,
 * a country list, an image choice and an input error message. Each property raises change notice
 * through UpdateProperty with its own name. The constructor creates an empty UserInfo and fills
 * the country list in the logged-in user's language.
 */
namespace VRFSelector.ViewModel
{
    using System.Collections.Generic;
    using VRFCommon;
    using VRFCommon.ConfigManager;
    using VRFSelector.Common;
    using VRFSelector.ViewModel.Logic;
    using VRFSelector.ViewModel.Model;
    using PageConst = VRFSelector.Common.PageConst;
    /// <summary>
    /// 注册ViewModel类
    /// </summary>
    public class VmRegister : BaseViewModel
    {

        #region 页面显示注册属性
        /// <summary>
        /// Each backing field below is paired with an m_ property whose setter passes the property
        /// name to UpdateProperty, so the literal must be changed along with any rename.
        /// </summary>
        private string _ImgCustomer;
        /// <summary>
        /// 界面不同图片显示
        /// </summary>
        public string m_ImgCustomer
        {
            get
            {
                return _ImgCustomer;
            }
            set
            {
                UpdateProperty(ref _ImgCustomer, value, "m_ImgCustomer");
            }
        }

        private string _Account;
        /// <summary>
        /// 账户名称
        /// </summary>
        public string m_Account
        {
            get
            {
                return _Account;
            }
            set
            {
                UpdateProperty(ref _Account, value, "m_Account");
            }
        }

        private string _Email;
        /// <summary>
        /// 邮箱
        /// </summary>
        public string m_Email
        {
            get
            {
                return _Email;
            }
            set
            {
                UpdateProperty(ref _Email, value, "m_Email");
            }
        }


        private string _Tel;
        /// <summary>
        /// 电话
        /// </summary>
        public string m_Tel
        {
            get
            {
                return _Tel;
            }
            set
            {
                UpdateProperty(ref _Tel, value, "m_Tel");
            }
        }
        

        private string _Company;
        /// <summary>
        /// 公司名称
        /// </summary>
        public string m_Company
        {
            get
            {
                return _Company;
            }
            set
            {
                UpdateProperty(ref _Company, value, "m_Company");
            }
        }

        /// <summary>
        /// A plain List raises no notice when items are added or removed, so change notice comes
        /// only when a whole new list is assigned through m_Coutry.
        /// </summary>
        private List<string> _Coutry;
        /// <summary>
        /// 国家名称
        /// </summary>
        public List<string> m_Coutry
        {
            get
            {
                return _Coutry;
            }
            set
            {
                UpdateProperty(ref _Coutry, value, "m_Coutry");
            }
        }

        private string _Code;
        /// <summary>
        /// 安全码
        /// </summary>
        public string m_Code
        {
            get
            {
                return _Code;
            }
            set
            {
                UpdateProperty(ref _Code, value, "m_Code");
            }
        }
        #endregion

        /// <summary>
        /// 用户信息类
        /// </summary>
        public UserInfo userinfo { get; set; }
        
        /// <summary>
        /// 注册界面VM
        /// </summary>
        public VmRegister()
        {
            // userinfo starts empty, and no form field in this class is copied into it.
            userinfo = new UserInfo();
            // The language is read from PageConst.PreferenceUnitsModel.vmLogin.userInfo, so the
            // login view model and its user info must exist before this constructor runs. The
            // country names come from the LocationName singleton in that language.
            m_Coutry = LocationName.GetInstance().GetControyList(PageConst.PreferenceUnitsModel.vmLogin.userInfo.Language);

        }
        

        /// <summary>
        /// Only callers set this message; nothing in this class writes to it.
        /// </summary>
        private string _errorTip;
        /// <summary>
        /// 输入提示信息
        /// </summary>
        public string m_errorTip
        {
            get
            {
                return _errorTip;
            }
            set
            {
                UpdateProperty(ref _errorTip, value, "m_errorTip");
            }
        }
    }
}
