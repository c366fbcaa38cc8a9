/*
 * Backs a project setting screen. The constructor loads customer and designer lists from
 * ComboBoxHelper rows. It then either copies the current project into projectInfo (edit) or starts
 * blank with the version text from ver.txt and 50 Hz. NewProject and EditProject both build a
 * ProjectContext from the user's area and freType, fill its ProjectInfo from projectInfo plus the
 * chosen customer and designer, add the preference calculation setting, and pass it to
 * ProjectHelper. NewProject then also seeds the building tree and a floor for unconnected devices
 * with localized names. GetProjectInfo reads projectInfo, so the constructor must have set it.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using VRFModel.Enum;
using VRFSelector.Common;
using VRFSelector.ViewModel.Model;
using Project = VRFProject.Project;

namespace VRFSelector.ViewModel
{
    [Serializable]
    public class VmProjectSetting : BaseViewModel
    {
        /// <summary>
        /// The constructor and SetProjectInfo write this field directly, so those writes raise no
        /// PropertyChanged; only the FreType setter notifies.
        /// </summary>
        private FrequenceType freType;

        #region --- Property

        public int Area { get; set; }

        public ProjectInfo projectInfo
        {
            get; set;
        }

        public ObservableCollection<CustomerInfo> customerInfo
        {
            get; set;
        }

        public ObservableCollection<DesignerInfo> designerInfo
        {
            get; set;
        }

        public CustomerInfo Custom
        {
            get; set;
        }

        public string CustomerName
        {
            get; set;
        }

        public string DesignName
        {
            get; set;
        }


        #endregion
        /// <summary>
        /// Custom is only assigned on the non-edit path. In edit mode CustomerName and DesignName
        /// are filled instead, through SetProjectInfo.
        /// </summary>
        public VmProjectSetting(bool isEdit = false)
        {
            customerInfo = GetCustomerInfo();
            designerInfo = GetDesignerInfo();
            if (isEdit)
            {
                projectInfo = SetProjectInfo();
            }
            else
            {
                projectInfo = new ProjectInfo();
                string verPath = AppDomain.CurrentDomain.BaseDirectory + "ver.txt";
                // File.ReadAllText throws if ver.txt is missing from the application base
                // directory, so a new-project screen cannot be built without it.
                projectInfo.InitialVersion = File.ReadAllText(verPath);
                Custom = new CustomerInfo();
                freType = FrequenceType._50Hz;
            }
        }

        public FrequenceType FreType
        {
            get
            {
                return freType;
            }
            set
            {
                this.UpdateProperty(ref freType,value,"FreType");
            }
        }

        #region --- 初始化数据列表

        private ObservableCollection<CustomerInfo> GetCustomerInfo()
        {
            ObservableCollection<CustomerInfo> m_customerInfo = new ObservableCollection<CustomerInfo>();
            //获取combobox中的信息
            DataRow[] rows = ComboBoxHelper.GetInfoByType("CustomerInfo");
            // With no rows the list is simply empty rather than an error.
            if (rows == null)
                return m_customerInfo;
            foreach (DataRow row in rows)
            {
                CustomerInfo info = new CustomerInfo();
                // Each column is read by name, so a row lacking any of these columns makes the
                // DataRow indexer throw. Values are trimmed of surrounding spaces.
                info.CustomerName = row["Name"].ToString().Trim();
                info.CustomerJob = row["Job"].ToString().Trim();
                info.CustomerCompany = row["Company"].ToString().Trim();
                info.CustomerAddress = row["Address"].ToString().Trim();
                info.CustomerPhone = row["Phone"].ToString().Trim();
                info.CustomerFax = row["Fax"].ToString().Trim();
                // An empty IsLastTime counts as false. Any other text must parse as a boolean or
                // Convert.ToBoolean throws. For example, "" becomes "false" and then false, while
                // "True" becomes true.
                info.IsLastTime = Convert.ToBoolean(row["IsLastTime"].ToString() == "" ? "false" : row["IsLastTime"].ToString());
                m_customerInfo.Add(info);
            }

            return m_customerInfo;
        }

        private ObservableCollection<DesignerInfo> GetDesignerInfo()
        {
            ObservableCollection<DesignerInfo> m_designerInfo = new ObservableCollection<DesignerInfo>();
            //获取combobox中的信息
            DataRow[] rows = ComboBoxHelper.GetInfoByType("DesignerInfo");
            if (rows == null)
                return m_designerInfo;
            foreach (DataRow row in rows)
            {
                DesignerInfo info = new DesignerInfo();
                info.DesignerName = row["Name"].ToString().Trim();
                info.DesignerJob = row["Job"].ToString().Trim();
                info.DesignerCompany = row["Company"].ToString().Trim();
                info.DesignerAddress = row["Address"].ToString().Trim();
                info.DesignerPhone = row["Phone"].ToString().Trim();
                info.DesignerFax = row["Fax"].ToString().Trim();
                // Same empty-means-false rule as for customers.
                info.IsLastTime = Convert.ToBoolean(row["IsLastTime"].ToString() == "" ? "false" : row["IsLastTime"].ToString());
                m_designerInfo.Add(info);
            }
            return m_designerInfo;
        }

        #endregion

        #region --- Common
        /// <summary>
        /// 此方法获取最后一行的Name
        /// </summary>
        public string GetLastOneName(string type)
        {
            string lastName = null;
            DataRow row = null;
            //获取combobox中的信息
            if (type == "CustomerInfo")
            {
                row = ComboBoxHelper.GetLastOneInfo("CustomerInfo");
            }
            else
            {
                row = ComboBoxHelper.GetLastOneInfo("DesignerInfo");
            }
            // Returns null when there is no last row.
            if (row == null)
                return lastName;
            lastName = row["Name"].ToString().Trim();
            return lastName;
        }



        public ProjectInfo SetProjectInfo()
        {
            // Uses the current project from ProjectHelper, so it only works when a project is
            // already open.
            Project.Project currProject = PageConst.ProjectHelper.GetCurrProject();
            Project.ProjectInfo m_Project= currProject.m_ProjectContext.m_ProjectInfo;
            ProjectInfo info = new ProjectInfo();
         

            info.Name = m_Project.m_ProjectName;
            info.Location = m_Project.m_Loaction;
            // The stored design time goes through GetLocalTime here. GetProjectInfo later passes
            // projectInfo.DesignTime through GetUTCTime when saving.
            info.DesignTime = PageCommon.GetLocalTime(m_Project.m_DesignTime);
            info.ContractNo = m_Project.m_ContractNo;

            // Customer and designer names go to CustomerName and DesignName rather than selecting
            // entries in the lists.
            freType = currProject.m_ProjectContext.m_Freq;
            CustomerName = m_Project.m_CustomerName;
            DesignName = m_Project.m_DesignerName;
            info.Remark = m_Project.m_Remark;
            info.InitialVersion = m_Project.InitialVersion;
            info.CurrentVersion = m_Project.CurrentVersion;
            return info;
        }


        //新建项目
        public void NewProject(CustomerInfo custom, DesignerInfo design)
        {
            //项目属性
            Project.ProjectContext prjContext = GetProjectContext();

            //提交信息
            Project.ProjectInfo prjInfo = GetProjectInfo(custom, design);
            // Steps run in order: GetProjectContext empties the series dictionary, then the info
            // and calculation setting are attached, and only then is the context handed to
            // ProjectHelper.
            prjContext.m_ProjectInfo = prjInfo;
            prjContext.m_CalcSetting = PageConst.PreferenceUnitsModel.PreferenceInfo.m_CalcSetting;
            PageConst.ProjectHelper.NewProject(prjContext);


            // Runs after NewProject. It passes five localized strings, looked up by key, for the
            // default building, floor, room and two further labels.
            PageConst.ProjectHelper.InitBuildTree(LanguageHelper.GetControlLanguage("BuildName")
                                                   , LanguageHelper.GetControlLanguage("FloorName")
                                                   , LanguageHelper.GetControlLanguage("RoomName"),
                                                    LanguageHelper.GetControlLanguage("W50051"),
                                                    LanguageHelper.GetControlLanguage("C10008"));

            PageConst.ProjectHelper.InitNotConnectFloor(LanguageHelper.GetControlLanguage("NotConnectDevcie"));
        }

        //编辑项目
        public void EditProject(CustomerInfo custom, DesignerInfo design)
        {
            //项目属性
            Project.ProjectContext prjContext = GetProjectContext();

            //提交信息
            Project.ProjectInfo prjInfo = GetProjectInfo(custom, design);
            prjContext.m_ProjectInfo = prjInfo;
            prjContext.m_CalcSetting = PageConst.PreferenceUnitsModel.PreferenceInfo.m_CalcSetting;
            // Unlike NewProject, this rebuilds neither the building tree nor the
            // unconnected-device floor.
            PageConst.ProjectHelper.EditProjectInfo(prjContext);


        }

        //获取项目信息
        private Project.ProjectInfo GetProjectInfo(CustomerInfo custom, DesignerInfo design)
        {
            // Builds a new object on each call. custom and design are dereferenced without checks,
            // so passing null throws NullReferenceException.
            Project.ProjectInfo prjInfo = new Project.ProjectInfo();

            prjInfo.InitialVersion = projectInfo.InitialVersion;
            prjInfo.CurrentVersion = projectInfo.CurrentVersion;
            prjInfo.m_ProjectName = projectInfo.Name;
            prjInfo.m_Loaction = projectInfo.Location;
            prjInfo.m_DesignTime = PageCommon.GetUTCTime(projectInfo.DesignTime);
            prjInfo.m_ContractNo = projectInfo.ContractNo;
            prjInfo.m_Remark = projectInfo.Remark;


            prjInfo.m_CustomerJob = custom.CustomerJob;
            prjInfo.m_CustomerName = custom.CustomerName;
            prjInfo.m_CustomerCompany = custom.CustomerCompany;
            prjInfo.m_CustomerAddress = custom.CustomerAddress;
            prjInfo.m_CustomerPhone = custom.CustomerPhone;
            prjInfo.m_CustomerFax = custom.CustomerFax;

            ////设计人信息

            prjInfo.m_DesignerName = design.DesignerName;
            prjInfo.m_DesignerJob = design.DesignerJob;
            prjInfo.m_DesignerCompany = design.DesignerCompany;
            prjInfo.m_DesignerAddress = design.DesignerAddress;
            prjInfo.m_DesignerPhone = design.DesignerPhone;
            prjInfo.m_DesignerFax = design.DesignerFax;

            return prjInfo;
        }


        //根据界面，获取项目相关信息
        private Project.ProjectContext GetProjectContext()
        {
            Project.ProjectContext prjContext = new Project.ProjectContext();
            // The area comes from the user's info, not from this class's Area property, which is
            // not read here.
            prjContext.m_Area = (Area)PageConst.UserInfoModel.Area;
            prjContext.m_Freq = freType;
            // Fetches the series helper for this area and frequency and empties its m_dicODUSeries
            // dictionary. This happens on every NewProject and EditProject call.
            VRFDataBase.DBODUSeriesHelper oduMaterial = VRFDataBase.DBODUSeriesHelper.GetInstance(prjContext.m_Area, freType);
            oduMaterial.m_dicODUSeries.Clear();

            return prjContext;
        }
        #endregion
    }
}
