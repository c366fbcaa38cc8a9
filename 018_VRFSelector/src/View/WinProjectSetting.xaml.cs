/*
 * Runs the dialog that sets up a new project or edits the current project's basic details: region,
 * supply frequency, customer and designer. The constructor fills the region list from VmLogin and
 * picks the starting region, taken from the current project when there is one. It then calls
 * InitFreq, which uses the indoor-unit series data to decide which frequency radio buttons are
 * checked and enabled; closing the region drop-down reruns InitFreq for the new region.
 * BtnOk_Click saves the customer and designer records, creates or edits the project through
 * VmProjectSetting, and copies the region into the login, preference and project state. For a new
 * project it also sets the design mode and opens the building page, and in both modes it resets
 * the autosave path and timer.
 */
using System;
using System.Windows;
using VRFDataBase;
using System.Windows.Controls;
using VRFSelector.ViewModel.Model;
using VRFSelector.ViewModel;
using VRFSelector.Common;
using VRFModel.Enum;
using static VRFSelector.Common.PageConst;
using VRFCommon;

namespace VRFSelector.View
{
    /// <summary>
    /// ProjectSetting.xaml 的交互逻辑
    /// </summary>
    public partial class WinProjectSetting : BaseWindow
    {
        #region 属性
        /// <summary>
        /// Design mode given by the caller; it is applied to the project and page state only when
        /// OK is pressed in new-project mode.
        /// </summary>
        private SelectionDesignMode _SelectionDesignMode;
        /// <summary>
        /// 区域和频率
        /// </summary>
        private DBIDUSeriesHelper iduSeriesHelper;
        #region 投影页面显示信息

        /// <summary>
        /// View model bound as the window's DataContext; the region and frequency code below writes
        /// its Area and FreType, and OK uses it to create or edit the project.
        /// </summary>
        private VmProjectSetting currentProjectInfo;
        #endregion
        #endregion
        /// <summary>
        /// True when editing the current project: the region and frequency controls are locked, and
        /// OK edits the project instead of creating one.
        /// </summary>
        bool isEdit = false;

        /// <summary>
        /// Supplies the localized region names shown in CbArea and the user's region, which OK
        /// writes back and saves.
        /// </summary>
        VmLogin vmLogin = new VmLogin();
        private VmWecome vmWc = VmWecome.GetInstance();

        //用于判断功能是否可用
        public bool IsfunctionUsefull = true;

        private static VRFCommon.OEMConfigManager.ConfigInfo configInfo = VRFCommon.OEMConfigManager.ConfigInfo.GetInstance();

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="_isEdit">是否修改基本信息</param>
        public WinProjectSetting(SelectionDesignMode mode, bool _isEdit = false)
        {
            _SelectionDesignMode = mode;
            isEdit = _isEdit;
            this.InitializeComponent();
            // A new project starts with the remembered open-file flag and file paths cleared; an
            // edit keeps them.
            if (isEdit)
            {
                currentProjectInfo = new VmProjectSetting(true);

            }
            else
            {
                VRFSelector.ViewModel.Model.WelcomeModel.SaveDocPath.IfClickOpenFile = false;
                VRFSelector.ViewModel.Model.WelcomeModel.SaveDocPath.CurrentOpenFilePath = null;
                VRFSelector.ViewModel.Model.WelcomeModel.SaveDocPath.OpenProjFilePath = null;
                currentProjectInfo = new VmProjectSetting(false);
            }

            this.DataContext = currentProjectInfo;
            #region 区域选

            #region 区域列表
            // With no regions, nothing below runs: the combo boxes, region, frequency and
            // localized text stay unset, and IsfunctionUsefull reports this to the caller.
            if (vmLogin.AreaList.Count == 0)
            {
                //功能不可用
                IsfunctionUsefull = false;
            }
            else
            {
                foreach (var item in vmLogin.AreaList)
                {
                    CbArea.Items.Add(item);
                }
                // Index 0 is the default choice; the edit branch and the current-project branch
                // below may move it.
                if (CbArea.Items.Count > 0)
                    CbArea.SelectedIndex = 0;
                //客户信息、设计者信息、备注
                this.CbCustomerName.ItemsSource = currentProjectInfo.customerInfo;
                this.CbDesignerName.ItemsSource = currentProjectInfo.designerInfo;
                if (isEdit)
                {
                    //区域
                    //是否第一次
                    CbArea.IsEnabled = false;
                    RdFrequency50.IsEnabled = false;
                    RdFrequency60.IsEnabled = false;
                    this.CbCustomerName.Text = currentProjectInfo.CustomerName;
                    this.CbDesignerName.Text = currentProjectInfo.DesignName;
                    // In edit mode the user's region is reset to the first region from the
                    // database, and that value is used only when there is no current project.
                    vmLogin.userInfo.Area = DBAreaHelper.Init().GetFirstArea();
                    currentProjectInfo.Area = ProjectHelper.GetCurrProject() == null ? vmLogin.userInfo.Area : (int)ProjectHelper.GetCurrProject().m_ProjectContext.m_Area;
                    // IndexOf looks up the localized name, so a region missing from AreaList gives
                    // -1, which leaves CbArea with no selection.
                    CbArea.SelectedIndex = vmLogin.AreaList.IndexOf(GetAreaIntToString(currentProjectInfo.Area));
                }
                else
                {
                    //客户信息、设计者信息、备注
                    this.CbCustomerName.Text = currentProjectInfo.GetLastOneName("CustomerInfo");
                    this.CbDesignerName.Text = currentProjectInfo.GetLastOneName("DesignerInfo");
                    //区域
                    vmLogin.userInfo.Area = (int)GetAreaStringToInt(vmLogin.AreaList[0]);
                    if (ProjectHelper.GetCurrProject() == null)
                        currentProjectInfo.Area = vmLogin.userInfo.Area;
                    else
                    {
                        // The current project's region is kept only if its localized name is in
                        // the list; otherwise the first listed region is used and CbArea stays at
                        // index 0.
                        if (vmLogin.AreaList.Contains(GetAreaIntToString((int)ProjectHelper.GetCurrProject().m_ProjectContext.m_Area))) //有说明修改了区域
                        {
                            currentProjectInfo.Area = (int)ProjectHelper.GetCurrProject().m_ProjectContext.m_Area;
                            CbArea.SelectedIndex = vmLogin.AreaList.IndexOf(GetAreaIntToString(currentProjectInfo.Area));
                        }
                        else  //说明没修改区域
                            currentProjectInfo.Area = vmLogin.userInfo.Area;
                    }
                }
                #endregion
                // The frequency is set only after the region is final; in edit mode both radio
                // buttons end up disabled whatever the region supports.
                InitFreq((Area)currentProjectInfo.Area, isEdit);

                // Applies localized text to the window's elements; this runs only when regions
                // exist.
                LanguageHelper.GetElement(this);
            }
            #endregion
        }
        #region 事件
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // The region is published to PageConst before the project is built.
            PageConst.UserInfoModel.Area = currentProjectInfo.Area;
            // A null SelectedItem means the typed name is not a listed customer, so the record
            // bound to the customer group box is reused and given the typed name.
            CustomerInfo customerInfo = (CustomerInfo)CbCustomerName.SelectedItem;
            if (customerInfo == null)
            {
                customerInfo = (CustomerInfo)GbCustomerInfo.DataContext;
                customerInfo.CustomerName = this.CbCustomerName.Text;
            }
            // Contains stops a record already in the list from being added a second time.
            if (!currentProjectInfo.customerInfo.Contains(customerInfo))
            {
                currentProjectInfo.customerInfo.Add(customerInfo);
            }
            // IsChecked is nullable, so .Value needs the check box to be checked or unchecked; a
            // null (indeterminate) state would throw.
            ComboBoxHelper.UpdateOrSave("CustomerInfo", customerInfo.CustomerName, customerInfo.CustomerJob, customerInfo.CustomerCompany, customerInfo.CustomerAddress, customerInfo.CustomerPhone, customerInfo.CustomerFax, ChkSaveCustomer.IsChecked.Value);

            DesignerInfo designerInfo = (DesignerInfo)CbDesignerName.SelectedItem;
            if (designerInfo == null)
            {
                // Unlike the customer case, the fallback designer record is the designer combo
                // box's own DataContext.
                designerInfo = (DesignerInfo)CbDesignerName.DataContext;
                designerInfo.DesignerName = this.CbDesignerName.Text;
            }
            if (!currentProjectInfo.designerInfo.Contains(designerInfo))
            {
                currentProjectInfo.designerInfo.Add(designerInfo);
            }
            ComboBoxHelper.UpdateOrSave("DesignerInfo", designerInfo.DesignerName, designerInfo.DesignerJob, designerInfo.DesignerCompany, designerInfo.DesignerAddress, designerInfo.DesignerPhone, designerInfo.DesignerFax, ChkSaveDesigner.IsChecked.Value);

            // InitPipingDiaList runs on the current PreferenceUnitsModel, which is replaced by a
            // fresh VmPreference further down.
            if (!isEdit)
            {
                currentProjectInfo.NewProject(customerInfo, designerInfo);
                PageConst.PreferenceUnitsModel.InitPipingDiaList();
            }
            else
            {
                currentProjectInfo.EditProject(customerInfo, designerInfo);
            }
            // The chosen region is written to the login user and saved, then to the preference
            // model's login and to the project context, so all of them agree.
            vmLogin.userInfo.Area = currentProjectInfo.Area;
            vmLogin.SaveLastTime();
            PageConst.PreferenceUnitsModel.vmLogin.userInfo.Area = currentProjectInfo.Area;
            // The current project is dereferenced directly, so one must exist after NewProject or
            // EditProject.
            ProjectHelper.GetCurrProject().m_ProjectContext.m_Area = (Area)currentProjectInfo.Area;


            if (!isEdit)
            {
                // Flow state is cleared before the mode switch below sets a new flow.
                PageConst.CurrentFlow = null;
                PageConst.CurrentFlowSetColor = null;
                // The same design mode is stored in four places: page constants, the project, the
                // current-mode constant and the software singleton.
                PageConst.ProjectDesignMode = this._SelectionDesignMode;
                ProjectHelper.GetCurrProject().m_SelectionDesignMode = this._SelectionDesignMode;
                PageConst.CurrentSelectionDesignMode = this._SelectionDesignMode;
                SoftwareHelper.GetInstance().m_SelectionDesignMode = this._SelectionDesignMode;
                // Process and Canvas both open the building page and mark indoor units as the
                // current flow; any other mode shows no page and leaves the flow null.
                switch (PageConst.CurrentSelectionDesignMode)
                {
                    case SelectionDesignMode.Process:
                        PageCommon.ShowPage("BtnBuilding");
                        PageConst.CurrentFlow = "BtnIndoorUnits";
                        break;
                    case SelectionDesignMode.Canvas:
                        PageCommon.ShowPage("BtnBuilding");
                        PageConst.CurrentFlow = "BtnIndoorUnits";
                        break;
                    default:
                        break;
                }
            }

            // The preference model is rebuilt here, and the autosave folder below is read from
            // this new instance.
            PageConst.PreferenceUnitsModel = new VmPreference();
            var m_Project = ProjectHelper.GetCurrProject();
            // The 14-digit timestamp gives a name such as Autosave-[Lab]-[<yyyyMMddHHmmss>].vrfx
            // for a project named Lab, so each OK press gets a new file.
            var fileName = string.Format("{0}{1}{2}", "Autosave-[", m_Project.m_ProjectContext.m_ProjectInfo.m_ProjectName, "]-[" + DateTime.Now.ToString("yyyyMMddHHmmss") + "].vrfx");
            PageConst.SavingPath = System.IO.Path.Combine(PageConst.PreferenceUnitsModel.PreferenceInfo.Views.SavePath, fileName);
            // Starts the autosave timer, which uses the SavingPath just set.
            PageConst.MainPage.InitSavingTimer();
            //打开系统图
            PageDrawing m_PageDrawing = PageDrawing.CreateInstance(true);

            Close();
        }
        #endregion

        private void CbArea_DropDownClosed(object sender, EventArgs e)
        {
            // A null or unknown SelectedValue maps to Area.DEFAULT, which is then passed to
            // InitFreq.
            Area _Area = GetAreaStringToInt((string)CbArea.SelectedValue);
            currentProjectInfo.Area = (int)_Area;
            // Passes false, so the non-edit enable rules apply; in edit mode CbArea is disabled.
            InitFreq(_Area, false);
        }

        /// <summary>
        /// 根据所选楼层区域显示其下的可用频率
        /// </summary>
        /// <param name="AreaCon">区域</param>
        /// <param name="Edit">修改参数时使用</param>
        private void InitFreq(Area AreaCon, bool Edit)
        {
            // The 50 Hz value is used only to get the helper; GetFreq's result decides the radio
            // states.
            FrequenceType freType = FrequenceType._50Hz;
            iduSeriesHelper = DBIDUSeriesHelper.GetInstance(AreaCon, freType);
            int freq = iduSeriesHelper.GetFreq(AreaCon);//该区域内有效的所有室内机的频率
            // GetFreq returns 50, 60 or 110, where 110 means the region supports both frequencies;
            // any other value leaves the radios and FreType unchanged.
            switch (freq)//根据频率类型显示可用频率
            {
                case 50:
                    RdFrequency50.IsChecked = true;
                    RdFrequency50.IsEnabled = Edit ? false : true;
                    // Both branches give false, so 60 Hz is disabled in either mode when the
                    // region is 50 Hz only.
                    RdFrequency60.IsEnabled = Edit ? false : false;
                    currentProjectInfo.FreType = FrequenceType._50Hz;
                    break;
                case 60:
                    RdFrequency60.IsChecked = true;
                    RdFrequency60.IsEnabled = Edit ? false : true;
                    RdFrequency50.IsEnabled = Edit ? false : false;
                    currentProjectInfo.FreType = FrequenceType._60Hz;
                    break;
                case 110:
                    RdFrequency60.IsEnabled = Edit ? false : true;
                    RdFrequency50.IsEnabled = Edit ? false : true;
                    FrequenceType freq1 = FrequenceType._50Hz;
                    // With no current project, Latin America defaults to 60 Hz and every other
                    // region to 50 Hz; an existing project keeps its stored frequency.
                    if (AreaCon == Area.Latin_American)
                        freq1 = ProjectHelper.GetCurrProject() == null ? FrequenceType._60Hz : ProjectHelper.GetCurrProject().m_ProjectContext.m_Freq;
                    else
                        freq1 = ProjectHelper.GetCurrProject() == null ? FrequenceType._50Hz : ProjectHelper.GetCurrProject().m_ProjectContext.m_Freq;
                    switch (freq1)
                    {
                        case FrequenceType._60Hz:
                            RdFrequency60.IsChecked = true;
                            break;
                        case FrequenceType._50Hz:
                        default:
                            RdFrequency50.IsChecked = true;
                            break;
                    }
                    // FreType follows the radio button that was checked; for example, a new Latin
                    // American project gets _60Hz.
                    currentProjectInfo.FreType = freq1;
                    break;
                default:
                    break;
            }
        }

        #region 辅助

        //标准区域名
        class StanderArea
        {
            /// <summary>
            /// Each field holds the localized display name of one region, looked up again every
            /// time an instance is created.
            /// </summary>
            public string Europe;
            public string Africa;
            public string Asia;
            public string Latin_American;
            public string Middle_East;
            public string North_American;
            public string Taiwan;
            public string Australia;

            public StanderArea()
            {
                Europe = LanguageHelper.GetControlLanguage("Europe");
                Africa = LanguageHelper.GetControlLanguage("Africa");
                Asia = LanguageHelper.GetControlLanguage("Asia");
                Latin_American = LanguageHelper.GetControlLanguage("Latin American");
                Middle_East = LanguageHelper.GetControlLanguage("Middle East");
                North_American = LanguageHelper.GetControlLanguage("North American");
                Taiwan = LanguageHelper.GetControlLanguage("Taiwan");
                Australia = LanguageHelper.GetControlLanguage("Australia");
            }
        }

        /// <summary>
        /// Matches the string exactly against each localized name in turn. For example, the
        /// localized "Taiwan" text gives Area.Taiwan, while null or any unmatched text gives
        /// Area.DEFAULT.
        /// </summary>
        private Area GetAreaStringToInt(string area)
        {
            Area m_Area = Area.DEFAULT;
            StanderArea m_StanderArea = new StanderArea();

            if (area == m_StanderArea.Europe)
            {
                m_Area = Area.Europe;
            }
            else if (area == m_StanderArea.Africa)
                m_Area = Area.Africa;
            else if (area == m_StanderArea.Asia)
                m_Area = Area.Asia;
            else if (area == m_StanderArea.Latin_American)
                m_Area = Area.Latin_American;
            else if (area == m_StanderArea.Middle_East)
                m_Area = Area.Middle_East;
            else if (area == m_StanderArea.North_American)
                m_Area = Area.North_American;
            else if (area == m_StanderArea.Taiwan)
                m_Area = Area.Taiwan;
            else if (area == m_StanderArea.Australia)
                m_Area = Area.Australia;
            return m_Area;
        }

        /// <summary>
        /// The reverse of GetAreaStringToInt; an Area value not listed below gives an empty string,
        /// which is normally missing from AreaList, so IndexOf returns -1.
        /// </summary>
        private string GetAreaIntToString(int area)
        {
            string m_Area = string.Empty;
            switch ((Area)area)
            {
                case Area.Europe:
                    m_Area = LanguageHelper.GetControlLanguage("Europe");
                    break;
                case Area.Africa:
                    m_Area = LanguageHelper.GetControlLanguage("Africa");
                    break;
                case Area.Asia:
                    m_Area = LanguageHelper.GetControlLanguage("Asia");
                    break;
                case Area.Latin_American:
                    m_Area = LanguageHelper.GetControlLanguage("Latin American");
                    break;
                case Area.Middle_East:
                    m_Area = LanguageHelper.GetControlLanguage("Middle East");
                    break;
                case Area.North_American:
                    m_Area = LanguageHelper.GetControlLanguage("North American");
                    break;
                case Area.Taiwan:
                    m_Area = LanguageHelper.GetControlLanguage("Taiwan");
                    break;
                case Area.Australia:
                    m_Area = LanguageHelper.GetControlLanguage("Australia");
                    break;
                default:
                    break;
            }
            return m_Area;
        }
        #endregion
    }

}
