/*
 * Holds the report page state and builds report data for the selected systems. The constructor
 * caches the current project and database helpers and copies the saved output options from
 * PageConst.ReportViewInfoInfo, turning null into false. It then builds the selection tree from
 * the project. SetsystemGuid and SelectNodexGuid write the ticks in that tree back into the
 * ReportViewInfoInfo lists that GetNodeX reads, so a later VmReport reopens with the same choices.
 * GetReportInfo fills a Report section by section and keeps the result in ReportInfo.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using VRFDataBase;
using VRFModel.Common;
using VRFProject.BMS;
using VRFProject.OutdoorUnit;
using VRFProject.Piping;
using VRFSelector.Common;
using VRFSelector.ViewModel.Logic;
using VRFSelector.ViewModel.Model.ReportModel;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    /// <summary>
    /// 报告类：状态（报告名称、路径、输出选项、系统/集控组选择树）与报告数据的汇总
    /// </summary>
    [Serializable]
    public partial class VmReport : BaseViewModel
    {
        /// <summary>
        /// 配管检查项（各 Init*PipesLimitations 共用）
        /// </summary>
        private ObservableCollection<PipingCheckItem> checkItems = new ObservableCollection<PipingCheckItem>();

        public DBDevicePriceHelper dbDevicePriceHelper;
        private DBODUSeriesHelper dbODUSeriesHelper;
        private DBIDUSeriesHelper dbIDUSeriesHelper;
        private PreferenceUnits unit;
        /// <summary>
        /// Project current at construction; GetNodeX, both selection setters and GetCoverInfo all
        /// read from it.
        /// </summary>
        internal VRFProject.Project.Project project;
        private VRFCommon.OEMConfigManager.ConfigInfo configInfo;
        private ReportParametersLogic ParametersLogic;

        /// <summary>
        /// 共享实例，只在第一次调用时创建
        /// </summary>
        public VmReport CreateInstance()
        {
            // instance is set to this object only while it is still null; once set, it is returned
            // unchanged.
            if (instance == null)
            {
                instance = this;
            }
            return instance;
        }

        /// <summary>
        /// 由 ReportViewInfoInfo 取报告名称、路径和输出选项，并建立系统/集控组选择树
        /// </summary>
        public VmReport()
        {
            // project must be set before GetNodeX runs at the end of the constructor, because the
            // tree is built from its systems and control groups.
            project = PageConst.ProjectHelper.GetCurrProject();
            dbODUSeriesHelper = DBODUSeriesHelper.GetInstance(PageConst.ProjectHelper.GetCurrArea(), PageConst.ProjectHelper.GetCurrFreq());
            dbIDUSeriesHelper = DBIDUSeriesHelper.GetInstance(PageConst.ProjectHelper.GetCurrArea(), PageConst.ProjectHelper.GetCurrFreq());
            dbDevicePriceHelper = DBDevicePriceHelper.GetInstance();
            unit = PageConst.PreferenceUnitsModel.PreferenceInfo.Units;
            configInfo = VRFCommon.OEMConfigManager.ConfigInfo.GetInstance();
            ParametersLogic = new ReportParametersLogic();

            ReportViewInfo info = PageConst.ReportViewInfoInfo;
            // Backing fields are assigned directly, so no change notification is raised during
            // construction; a null option in ReportViewInfoInfo becomes false.
            reportName = info.ReprotName;
            reportPath = info.ReprotPath;
            checkAll = info.CheckAll ?? false;
            word = info.Word ?? false;
            excel = info.Excel ?? false;
            pdf = info.Pdf ?? false;
            sWord = info.SWord ?? false;
            sExcel = info.SExcel ?? false;
            cAD = info.CAD ?? false;
            piping = info.Piping ?? false;
            wring = info.Wring ?? false;
            GetNodeX();
        }

        /// <summary>
        /// 选择树：第一组为有配线系统的系统，第二组为集控组；节点类型为 1，已选的按 ReportViewInfoInfo 勾选
        /// </summary>
        private void GetNodeX()
        {
            ReportViewInfo info = PageConst.ReportViewInfoInfo;
            NodeX systems = new NodeX { Name = LanguageHelper.GetControlLanguage("System"), m_NodexType = 1, Nodes = new ObservableCollection<NodeX>() };
            foreach (ProjectSystem item in project.m_ProjectSystem)
            {
                // Systems with no wiring system are left out of the tree and so can never be
                // selected for the report.
                if (item.m_WringSys == null)
                    continue;
                systems.Nodes.Add(new NodeX { Guid = item.m_GuidSelf, Name = item.m_ODUName, m_NodexType = 1, Parent = systems });
            }
            NodeX groups = new NodeX { Name = LanguageHelper.GetControlLanguage("ControlGroup"), m_NodexType = 1, Nodes = new ObservableCollection<NodeX>() };
            // Without centralized control the group root stays empty and is dropped below.
            if (project.m_CentralizedControl != null)
            {
                foreach (ControlGroup item in project.m_CentralizedControl.m_obControlGroups)
                {
                    groups.Nodes.Add(new NodeX { Guid = item.m_GuidSelf, Name = item.m_GroupName, m_NodexType = 1, Parent = groups });
                }
            }
            foreach (NodeX root in new[] { systems, groups })
            {
                foreach (NodeX child in root.Nodes)
                {
                    // Children of the first root are checked against the saved system list and
                    // children of the second against the saved control group list; a Guid missing
                    // from its list leaves the child unchecked.
                    List<Guid> selected = root == systems ? info.SelectSystem : info.SelectControlGroups;
                    child.Checked = selected.Contains(child.Guid);
                }
                // Empty roots are not added, so a project with no wired systems and no control
                // groups yields an empty NodeX.
                if (root.Nodes.Count > 0)
                    NodeX.Add(root);
            }
            // When instance is set, it receives this object's tree through its property setter.
            if (instance != null)
            {
                instance.NodeX = NodeX;
            }
        }

        /// <summary>
        /// 把勾选的系统写入 ReportViewInfoInfo.SelectSystem
        /// </summary>
        public void SetsystemGuid()
        {
            // Only Guids of project systems are kept, which filters out the control group children
            // walked in the same pass.
            SetSelected(PageConst.ReportViewInfoInfo.SelectSystem, guid => project.m_ProjectSystem.Any(item => item.m_GuidSelf == guid));
        }

        /// <summary>
        /// 把勾选的集控组写入 ReportViewInfoInfo.SelectControlGroups
        /// </summary>
        public void SelectNodexGuid()
        {
            // The null check keeps the predicate false for every node when there is no centralized
            // control, so the list ends up empty.
            SetSelected(PageConst.ReportViewInfoInfo.SelectControlGroups,
                guid => project.m_CentralizedControl != null && project.m_CentralizedControl.m_obControlGroups.Any(item => item.m_GuidSelf == guid));
        }

        /// <summary>
        /// Clears the saved list first and then refills it from the children of every root in tree
        /// order. Only a Checked value equal to true counts, and isOfKind decides which root's
        /// children belong to this list. Example: with system A and group G ticked, SetsystemGuid
        /// stores [A] and SelectNodexGuid stores [G].
        /// </summary>
        private void SetSelected(List<Guid> selected, Func<Guid, bool> isOfKind)
        {
            selected.Clear();
            foreach (NodeX root in NodeX)
            {
                if (root.Nodes == null)
                    continue;
                foreach (NodeX child in root.Nodes)
                {
                    if (child.Checked == true && isOfKind(child.Guid))
                        selected.Add(child.Guid);
                }
            }
        }

        /// <summary>
        /// 汇总所选系统的报告数据，结果同时存入 ReportInfo
        /// </summary>
        public Report GetReportInfo(List<Guid> sysid)
        {
            // Sections are filled in order, and ReportInfo is replaced only after all of them
            // return; if one throws, ReportInfo keeps its previous value.
            Report report = new Report();
            report.m_Abbrevitions = Abbreviations.getAbbreviations();
            report.m_CoverInfo = GetCoverInfo();
            report.m_ProjectProposal = GetProjectProposalInfo(sysid);
            report.m_ReportSys = GetReportSysInfo(sysid);
            // The unit lists are filled into the collections the report already holds rather than
            // assigned.
            GetUnitlist(report.m_OutdoorUnits, report.m_IndoorUnits, sysid);
            report.m_Disclaimer = LanguageHelper.GetControlLanguage("Disclaimer");
            // The logo path is built from the folder of the running executable.
            report.m_PicPath = Application.StartupPath + @"\Resourse\Image\Brand\CompanyLogo.jpg";
            report.m_ControlGroupFilePath = GetContralDiagram();
            report.m_ControlGroup = GetControlGroupInfo();
            report.m_WiringGroup = GetWiringGroupInfo(sysid);
            ReportInfo = report;
            return report;
        }

        /// <summary>
        /// Copies the project cover fields one to one, with no checks or defaults.
        /// </summary>
        private CoverInfo GetCoverInfo()
        {
            var info = project.m_ProjectContext.m_ProjectInfo;
            CoverInfo cover = new CoverInfo();
            cover.m_ProjectName = info.m_ProjectName;
            cover.m_ProjectAddress = info.m_Loaction;
            // The stored design time is converted to local time and formatted as a short date in
            // the current culture.
            cover.m_Date = info.m_DesignTime.ToLocalTime().ToShortDateString();
            cover.m_ClienName = info.m_CustomerName;
            cover.m_Company = info.m_CustomerCompany;
            cover.m_Telphone = info.m_CustomerPhone;
            cover.m_Address = info.m_CustomerAddress;
            cover.m_DesignerName = info.m_DesignerName;
            cover.m_DesignerCompany = info.m_DesignerCompany;
            cover.m_DesignerTelphone = info.m_DesignerPhone;
            cover.m_DesignerAddress = info.m_DesignerAddress;
            cover.m_Version = info.CurrentVersion;
            return cover;
        }

        private string reportName;
        /// <summary>
        /// Each property below goes through UpdateProperty on set. The option properties are
        /// nullable, but the constructor gives each of them true or false.
        /// </summary>
        public string ReportName
        {
            get { return reportName; }
            set { UpdateProperty(ref reportName, value, "ReportName"); }
        }

        private string reportPath;
        public string ReportPath
        {
            get { return reportPath; }
            set { UpdateProperty(ref reportPath, value, "ReportPath"); }
        }

        private bool? checkAll;
        public bool? CheckAll
        {
            get { return checkAll; }
            set { UpdateProperty(ref checkAll, value, "CheckAll"); }
        }

        private bool? word;
        public bool? Word
        {
            get { return word; }
            set { UpdateProperty(ref word, value, "Word"); }
        }

        private bool? excel;
        public bool? Excel
        {
            get { return excel; }
            set { UpdateProperty(ref excel, value, "Excel"); }
        }

        private bool? pdf;
        public bool? PDF
        {
            get { return pdf; }
            set { UpdateProperty(ref pdf, value, "PDF"); }
        }

        private bool? sWord;
        public bool? SWord
        {
            get { return sWord; }
            set { UpdateProperty(ref sWord, value, "SWord"); }
        }

        private bool? sExcel;
        public bool? SExcel
        {
            get { return sExcel; }
            set { UpdateProperty(ref sExcel, value, "SExcel"); }
        }

        private bool? cAD;
        public bool? CAD
        {
            get { return cAD; }
            set { UpdateProperty(ref cAD, value, "CAD"); }
        }

        private bool? piping;
        public bool? Piping
        {
            get { return piping; }
            set { UpdateProperty(ref piping, value, "Piping"); }
        }

        private bool? wring;
        public bool? Wring
        {
            get { return wring; }
            set { UpdateProperty(ref wring, value, "Wring"); }
        }

        private ObservableCollection<NodeX> nodeX = new ObservableCollection<NodeX>();
        public ObservableCollection<NodeX> NodeX
        {
            get { return nodeX; }
            set { UpdateProperty(ref nodeX, value, "NodeX"); }
        }

        private Mes message = new Mes();
        public Mes Message
        {
            get { return message; }
            set { UpdateProperty(ref message, value, "Message"); }
        }

        private Report reportInfo;
        /// <summary>
        /// Assigned at the end of GetReportInfo with the report it just built.
        /// </summary>
        public Report ReportInfo
        {
            get { return reportInfo; }
            set { UpdateProperty(ref reportInfo, value, "ReportInfo"); }
        }
    }
}
