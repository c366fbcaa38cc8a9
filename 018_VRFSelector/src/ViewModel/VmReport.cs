/*
 * Builds the data model behind a project report from the project that is currently open. The
 * report has a cover, a bill of materials summed over the selected systems, and one section per
 * selected system. Each system section holds design conditions, the unit list, the electrical
 * spec, piping check results and pipe totals, and rendered piping and wiring diagrams. The
 * constructor reads the current project, an outdoor-series lookup for the current area and
 * frequency, and the saved report options, then fills the NodeX system checklist. GetReportInfo is
 * the entry point: it takes the selected system guids and calls GetConverInfo, GetAllProposalInfo
 * and GetACSystemInfo in that order. Model counts throughout use a find-or-add pattern keyed on
 * the customer model string, and diagrams are written as temporary JPEG files whose paths go into
 * the report.
 */
using VALVAFENServer;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using VRFDataBase;
using VRFModel.BMS;
using VRFModel.Common;
using VRFModel.Enum;
using VRFModel.IndoorUnit;
using VRFModel.OutdoorUnit;
using VRFProject.BMS;
using VRFProject.IndoorUnit;
using VRFProject.OutdoorUnit;
using VRFProject.Piping;
using VRFProject.Piping.PipingComponent;
using VRFProject.Piping.PipingSys;
using VRFProject.Wring;
using VRFProject.Wring.WringDevice;
using VRFSelector.Common;
using VRFSelector.ViewModel.Model.ReportModel;
using CheckType = VRFModel.Enum.PipingCheckItemType;
using PipingVm = VRFSelector.ViewModel.Model.PipingModel;
using VRFSelector.ViewModel.PipingModel;
using VRFCommon.Helper;

namespace VRFSelector.ViewModel
{
    /// <summary>
    /// Report view model. It exposes the export choices as bindable nullable flags and keeps the
    /// project and series helper that every builder method below reads.
    /// </summary>
    [Serializable]
    public class VmReport : BaseViewModel
    {
        /// <summary>
        /// Shared instance, assigned only by CreateInstance. GetNodeX pushes its checklist into it
        /// when it is already set.
        /// </summary>
        public static VmReport instance = null;

        /// <summary>
        /// This is an instance method that returns the shared static object. The first call
        /// constructs a second VmReport, whose constructor reads the project and options all over
        /// again. Every later call returns that same object, whichever VmReport it is called on.
        /// </summary>
        public VmReport CreateInstance()
        {
            if (instance == null)
            {
                // The constructor runs before the assignment completes, so instance is still null
                // inside this object's GetNodeX. The push to the shared instance is therefore
                // skipped for the object being created here.
                instance = new VmReport();
            }

            return instance;

        }
        /// <summary>
        /// Order matters: project and dbODUSeriesHelper must be set before any builder runs.
        /// GetConditionInfo, GetSpecInfo and GetAllProposalInfo all look up the refrigerant through
        /// the series helper, and every builder reads project.
        /// </summary>
        public VmReport()
        {
            // The project is captured once at construction. A VmReport built before another
            // project is opened keeps reporting on the earlier one.
            project = VRFSelector.Common.PageConst.ProjectHelper.GetCurrProject();

            // The series helper is fetched for the current area and frequency. Refrigerant names
            // in the report therefore come from that area's series table.
            dbODUSeriesHelper = DBODUSeriesHelper.GetInstance(VRFSelector.Common.PageConst.ProjectHelper.GetCurrArea(),
                    VRFSelector.Common.PageConst.ProjectHelper.GetCurrFreq());

            // Name and path are copied from the saved report view info, whose members are spelled
            // ReprotName and ReprotPath. The backing fields are written directly, so no property
            // setter runs during construction.
            this.reportName = VRFSelector.Common.PageConst.ReportViewInfoInfo.ReprotName;
            this.reportPath = VRFSelector.Common.PageConst.ReportViewInfoInfo.ReprotPath;
            //BOM
            this.checkAll = VRFSelector.Common.PageConst.ReportViewInfoInfo.CheckAll == null ? false : VRFSelector.Common.PageConst.ReportViewInfoInfo.CheckAll;
            // The Word, Excel and PDF flags choose the bill-of-materials output formats. They are
            // read the same way: null becomes false.
            this.word = VRFSelector.Common.PageConst.ReportViewInfoInfo.Word == null ? false : VRFSelector.Common.PageConst.ReportViewInfoInfo.Word;
            this.excel = VRFSelector.Common.PageConst.ReportViewInfoInfo.Excel == null ? false : VRFSelector.Common.PageConst.ReportViewInfoInfo.Excel;
            this.pdf = VRFSelector.Common.PageConst.ReportViewInfoInfo.Pdf == null ? false : VRFSelector.Common.PageConst.ReportViewInfoInfo.Pdf;

            //SPEC
            this.sWord = VRFSelector.Common.PageConst.ReportViewInfoInfo.SWord == null ? false : VRFSelector.Common.PageConst.ReportViewInfoInfo.SWord;
            // The SWord and SExcel flags choose the spec output formats. The same null-to-false
            // rule applies.
            this.sExcel = VRFSelector.Common.PageConst.ReportViewInfoInfo.SExcel == null ? false : VRFSelector.Common.PageConst.ReportViewInfoInfo.SExcel;

            //CAD Drawing
            this.cAD = VRFSelector.Common.PageConst.ReportViewInfoInfo.CAD == null ? false : VRFSelector.Common.PageConst.ReportViewInfoInfo.CAD;
            //Piping Diagram
            this.piping = VRFSelector.Common.PageConst.ReportViewInfoInfo.Piping == null ? false : VRFSelector.Common.PageConst.ReportViewInfoInfo.Piping;
            //Wiring Diagram
            this.wring = VRFSelector.Common.PageConst.ReportViewInfoInfo.Wring == null ? false : VRFSelector.Common.PageConst.ReportViewInfoInfo.Wring;
            // The checklist is built last because it iterates project.m_ProjectSystem, which is
            // set at the top of the constructor.
            GetNodeX();
        }

        /// <summary>
        /// Appends one checklist entry per project system that has a wiring system, in project
        /// order. Nothing is cleared first, so a second call on the same object would list every
        /// system twice.
        /// </summary>
        private void GetNodeX()
        {
            foreach (var item in project.m_ProjectSystem)
            {
                // Systems with no wiring system are not offered. GetAllProposalInfo and
                // GetSpecInfo read m_WringSys without a null check, so the checklist only holds
                // systems those methods can process.
                if (item.m_WringSys == null)
                    continue;

                // Each entry carries the system guid, so the checked entries can be passed
                // straight to GetReportInfo as its sysid list, together with the outdoor-unit name
                // shown to the user.
                NodeX nodeX = new NodeX();
                nodeX.Guid = item.m_GuidSelf;
                nodeX.Name = item.m_ODUName;
                // Systems chosen in an earlier session are pre-checked. For example, if the saved
                // list holds guid A and the project has systems A and B, A starts checked and B
                // unchecked.
                if (VRFSelector.Common.PageConst.ReportViewInfoInfo.SelectSystem.Contains(item.m_GuidSelf))
                    nodeX.Checked = true;
                NodeX.Add(nodeX);
            }
            // Points the shared instance at this object's collection, replacing its previous list
            // through the NodeX setter. After this, both objects share one collection.
            if (instance != null)
            {
                instance.NodeX = NodeX;
            }
        }


        /// <summary>
        /// Report file name, first taken from the saved view info. The setter passes the field by
        /// ref, plus the literal property name, to UpdateProperty from the base class.
        /// </summary>
        private string reportName;
        public string ReportName
        {
            get { return reportName; }
            set { UpdateProperty<string>(ref reportName, value, "ReportName"); }
        }

        /// <summary>
        /// Folder the report is written to, first taken from the saved view info.
        /// </summary>
        private string reportPath;
        public string ReportPath
        {
            get { return reportPath; }
            set { UpdateProperty<string>(ref reportPath, value, "ReportPath"); }
        }

        //ALL
        private bool? checkAll;
        /// <summary>
        /// Select-all flag. It is nullable so a bound tri-state checkbox can hold its indeterminate
        /// state. Nothing in this class ties it to the individual flags.
        /// </summary>
        public bool? CheckAll
        {
            get { return checkAll; }
            set { UpdateProperty<bool?>(ref checkAll, value, "CheckAll"); }
        }
        //BOM
        private bool? word;

        /// <summary>
        /// Bill of materials as a Word document.
        /// </summary>
        public bool? Word
        {
            get { return word; }
            set { UpdateProperty<bool?>(ref word, value, "Word"); }
        }

        private bool? excel;

        /// <summary>
        /// Bill of materials as an Excel workbook.
        /// </summary>
        public bool? Excel
        {
            get { return excel; }
            set { UpdateProperty<bool?>(ref excel, value, "Excel"); }
        }

        private bool? pdf;

        /// <summary>
        /// Bill of materials as PDF. The property is named PDF while its field is pdf, and the name
        /// string passed to UpdateProperty matches the property.
        /// </summary>
        public bool? PDF
        {
            get { return pdf; }
            set { UpdateProperty<bool?>(ref pdf, value, "PDF"); }
        }

        //SPEC
        private bool? sWord;
        /// <summary>
        /// Spec sheet as a Word document.
        /// </summary>
        public bool? SWord
        {
            get { return sWord; }
            set { UpdateProperty<bool?>(ref sWord, value, "SWord"); }
        }

        private bool? sExcel;
        /// <summary>
        /// Spec sheet as an Excel workbook.
        /// </summary>
        public bool? SExcel
        {
            get { return sExcel; }
            set { UpdateProperty<bool?>(ref sExcel, value, "SExcel"); }
        }

        //CAD Drawing
        private bool? cAD;
        /// <summary>
        /// Include the CAD drawing.
        /// </summary>
        public bool? CAD
        {
            get { return cAD; }
            set { UpdateProperty<bool?>(ref cAD, value, "CAD"); }
        }
        //Piping Diagram
        private bool? piping;
        /// <summary>
        /// Include the piping diagram.
        /// </summary>
        public bool? Piping
        {
            get { return piping; }
            set { UpdateProperty<bool?>(ref piping, value, "Piping"); }
        }
        //Wiring Diagram
        private bool? wring;
        /// <summary>
        /// Include the wiring diagram. The member names keep the spelling Wring, which is used
        /// throughout the wiring model types.
        /// </summary>
        public bool? Wring
        {
            get { return wring; }
            set { UpdateProperty<bool?>(ref wring, value, "Wring"); }
        }

        /// <summary>
        /// Checklist of the systems that can be reported, filled by GetNodeX. It is created inline,
        /// so it is never null before the constructor runs.
        /// </summary>
        ObservableCollection<NodeX> nodeX = new ObservableCollection<NodeX>();
        public ObservableCollection<NodeX> NodeX
        {
            get { return nodeX; }
            set { UpdateProperty<ObservableCollection<NodeX>>(ref nodeX, value, "NodeX"); }
        }

        /// <summary>
        /// Message object bound to the view. It is created empty and nothing in this class changes
        /// it.
        /// </summary>
        private Mes message = new Mes();
        public Mes Message
        {
            get { return message; }
            set { UpdateProperty<Mes>(ref message, value, "Message"); }
        }

        //Report
        private Report reportInfo;
        /// <summary>
        /// Last report built. GetReportInfo writes the backing field directly, so the setter is not
        /// used there.
        /// </summary>
        public Report ReportInfo
        {
            get { return reportInfo; }
            set { UpdateProperty<Report>(ref reportInfo, value, "ReportInfo"); }
        }

        /// <summary>
        /// Series lookup used to turn an outdoor unit's series flag and id into its refrigerant
        /// name.
        /// </summary>
        DBODUSeriesHelper dbODUSeriesHelper;
        /// <summary>
        /// Project captured by the constructor. Every builder method reads its systems, project
        /// info or centralized control from here.
        /// </summary>
        VRFProject.Project.Project project;

        /// <summary>
        /// Builds the complete report for the systems whose guids are in sysid. The cover is
        /// project-wide. The all-systems proposal and the per-system list include only the matching
        /// systems, except for global controllers, which are counted from the whole project. With
        /// an empty list, the result still has the cover and any global controllers, and an empty
        /// system list. Rendering the piping and wiring diagrams happens inside GetACSystemInfo and
        /// writes temporary image files.
        /// </summary>
        public Report GetReportInfo(List<Guid> sysid)
        {
            Report report = new Report();

            // cover info
            report.Cover = GetConverInfo();

            // all proposal
            report.AllProposal = GetAllProposalInfo(sysid);

            // indv systems
            report.ACSystem = GetACSystemInfo(sysid);

            // The result is stored in the field rather than through ReportInfo, so no
            // property-change call is made here. Callers that bind to ReportInfo must use the
            // returned object or set the property themselves.
            reportInfo = report;

            return report;
        }

        /// <summary>
        /// Fills the design-condition table for one system from its outdoor design context. The
        /// cooling columns (_C) use indoor dry bulb, wet bulb and humidity plus outdoor dry bulb.
        /// The heating columns (_H) use indoor dry bulb plus outdoor dry bulb, wet bulb and
        /// humidity. The cells with no source are filled with "-".
        /// </summary>
        private Condition GetConditionInfo(ProjectSystem system)
        {
            Condition condition = new Condition();
            // Temperatures are the UI values, so they are already in the unit the user chose, and
            // they are formatted with the default ToString.
            condition.InDBT_C = system.m_ODUDgnContext.m_dgnCondition_C.Indoor_DB.UIValue.ToString();
            condition.InWBT_C = system.m_ODUDgnContext.m_dgnCondition_C.Indoor_WB.UIValue.ToString();
            // Humidity is held as a fraction and shown as a percentage. For example, 0.55 becomes
            // 55 before ConvertToString formats it.
            condition.InRelativeHumidity_C = PageCommon.ConvertToString(system.m_ODUDgnContext.m_dgnCondition_C.Indoor_Humidity * 100);
            condition.OutDBT_C = system.m_ODUDgnContext.m_dgnCondition_C.Outdoor_DB.UIValue.ToString();
            // Outdoor wet bulb and humidity are not reported for cooling, so these cells show a
            // dash.
            condition.OutWBT_C = "-";
            condition.OutRelativeHumidity_C = "-";
            condition.InDBT_H = system.m_ODUDgnContext.m_dgnCondition_H.Indoor_DB.UIValue.ToString();
            // Indoor wet bulb and humidity are not reported for heating.
            condition.InWBT_H = "-";
            condition.InRelativeHumidity_H = "-";
            condition.OutDBT_H = system.m_ODUDgnContext.m_dgnCondition_H.Outdoor_DB.UIValue.ToString();
            condition.OutWBT_H = system.m_ODUDgnContext.m_dgnCondition_H.Outdoor_WB.UIValue.ToString();
            // Outdoor humidity for heating uses the same fraction-to-percent scaling, so 0.8
            // becomes 80.
            condition.OutRelativeHumidity_H = PageCommon.ConvertToString(system.m_ODUDgnContext.m_dgnCondition_H.Outdoor_Humidity * 100);
            // Water flow comes from the water design condition and is reported for every system.
            condition.OutWaterFlow = system.m_ODUDgnContext.m_dgnCondition_W.WaterFlow.UIValue.ToString();
            condition.Volt = system.m_ODUDgnContext.m_ElectricSource.Voltage;
            // The frequency gets a unit suffix, so 50 becomes "50Hz". The voltage is copied as it
            // is.
            condition.Frequency = system.m_ODUDgnContext.m_ElectricSource.Frequence + "Hz";
            // The refrigerant is not stored on the system. It is looked up from the series table
            // by the outdoor unit's series flag and id.
            condition.Refrigerant = dbODUSeriesHelper.GetODUSeries(system.m_ODUInfo.m_strSeriesFlag, system.m_ODUInfo.m_iSeriesID).m_Refrigerant;

            return condition;
        }

        /// <summary>
        /// Fills the cover page from the project info. Null text fields become "-". The relief
        /// state line is set only when IsReliefState reports a difference. Errors while reading the
        /// preference file are not caught here, so they end GetReportInfo.
        /// </summary>
        private CoverInfo GetConverInfo()
        {
            CoverInfo converInfo = new CoverInfo();

            converInfo.ContractNo = project.m_ProjectContext.m_ProjectInfo.m_ContractNo == null ? "-" : project.m_ProjectContext.m_ProjectInfo.m_ContractNo;
            converInfo.Designer = project.m_ProjectContext.m_ProjectInfo.m_DesignerName == null ? "-" : project.m_ProjectContext.m_ProjectInfo.m_DesignerName;
            // The design time is converted to local time and formatted with the current culture's
            // default pattern. A value that is already local is left unchanged by ToLocalTime.
            converInfo.DesignTime = project.m_ProjectContext.m_ProjectInfo.m_DesignTime.ToLocalTime().ToString();
            // The From field has no source in the project and is always a dash.
            converInfo.From = "-";
            converInfo.Location = project.m_ProjectContext.m_ProjectInfo.m_Loaction == null ? "-" : project.m_ProjectContext.m_ProjectInfo.m_Loaction;
            converInfo.ProjectName = project.m_ProjectContext.m_ProjectInfo.m_ProjectName == null ? "-" : project.m_ProjectContext.m_ProjectInfo.m_ProjectName;
            // This reads the user preference XML from disk on every report build.
            if (IsReliefState())
            {
                // When the preferences differ from their defaults, a localized notice taken from
                // the language table is placed on the cover. Otherwise reliefState keeps its
                // default.
                converInfo.reliefState = LanguageHelper.GetControlLanguage("W12128");
            }
            converInfo.Remark = project.m_ProjectContext.m_ProjectInfo.m_Remark == null ? "-" : project.m_ProjectContext.m_ProjectInfo.m_Remark;

            return converInfo;
        }

        /// <summary>
        /// Builds one report section per selected system, in project order rather than in the order
        /// of sysid. Guids that match no system are ignored, and a repeated guid yields only one
        /// section. The proposal, system and spec builders rethrow their errors, so a failure there
        /// aborts the whole report. The piping and wiring builders log their errors and return null
        /// or an empty path instead.
        /// </summary>
        private List<ACSystem> GetACSystemInfo(List<Guid> sysid)
        {
            List<ACSystem> listAcSystems = new List<ACSystem>();

            foreach (ProjectSystem projSys in project.m_ProjectSystem)
            {
                // The membership test is a linear search of the guid list, done once per project
                // system.
                if (!sysid.Contains(projSys.m_GuidSelf))
                    continue;

                ACSystem acSystem = new ACSystem();

                acSystem.Id = projSys.m_GuidSelf;
                acSystem.System_Name = projSys.m_ODUName;
                // Each helper reads only this system. The sections do not depend on one another,
                // so their order here only fixes which error surfaces first.
                acSystem.Condition = GetConditionInfo(projSys);
                acSystem.Proposal_Self = GetProposalInfo(projSys);
                acSystem.System = GetSystemInfo(projSys);
                acSystem.Spec = GetSpecInfo(projSys);
                // Returns null when the piping type is none of the four handled kinds, or when
                // building the piping data fails before a result is assigned.
                acSystem.Pipe = GetPipingInfoType(projSys.m_PipingSys);
                // The path is empty when rendering the wiring diagram fails. The report then has a
                // system section without a wiring image.
                acSystem.WringDiagramFilePath = GetWringDiagram(projSys);

                listAcSystems.Add(acSystem);
            }

            return listAcSystems;
        }

        /// <summary>
        /// Sums the bill of materials over every selected system. It counts outdoor basic units and
        /// indoor units together, piping branches, heat-recovery mode converters, controllers, and
        /// local central controllers. It also adds up wiring length and refrigerant charge per
        /// refrigerant, and gathers every pipe so the totals are built once at the end. Global
        /// controllers are then added from the whole project. Each list is keyed on the customer
        /// model string: the first occurrence adds a ProposalBasicInfo, and each later one
        /// increments Counts.
        /// </summary>
        private Proposal GetAllProposalInfo(List<Guid> sysid)
        {
            Proposal allproposal = new Proposal();
            // Pipes from all selected systems are pooled here, so that GetTotalPipeInfo merges
            // equal diameters across systems rather than once per system.
            List<CuPipe> m_dictPipe = new List<CuPipe>();

            foreach (ProjectSystem item in project.m_ProjectSystem)
            {
                if (sysid.Contains(item.m_GuidSelf))
                {
                    // One entry per outdoor basic unit. For example, a system with two units of
                    // the same model gives one row, added for the first unit and incremented for
                    // the second.
                    foreach (BasicUnit odubasic in item.m_ODUInfo.m_obBasicUnits)
                    {
                        // Outdoor and indoor units share dictODAC, so an indoor model with the
                        // same customer string as an outdoor one would be counted in the same row.
                        if (allproposal.dictODAC.Exists(item2 => item2.Model == odubasic.m_strModelCustomer))
                        {
                            allproposal.dictODAC.Find(p => p.Model == odubasic.m_strModelCustomer).Counts += 1;
                        }
                        else
                        {
                            // The description is the localized series name. The language table is
                            // queried only when a model is first added.
                            allproposal.dictODAC.Add(new ProposalBasicInfo(odubasic.m_strModelCustomer, LanguageHelper.GetControlLanguage(odubasic.m_strSeriesName)));
                        }
                    }

                    // Indoor units are counted by their IDU info model. Repeats across systems
                    // merge into one row.
                    foreach (SystemIDU idubasic in item.m_SysIDU)
                    {
                        if (allproposal.dictODAC.Exists(item2 => item2.Model == idubasic.m_IDUInfo.m_strModelCustomer))
                        {
                            allproposal.dictODAC.Find(p => p.Model == idubasic.m_IDUInfo.m_strModelCustomer).Counts += 1;
                        }
                        else
                        {
                            allproposal.dictODAC.Add(new ProposalBasicInfo(idubasic.m_IDUInfo.m_strModelCustomer, LanguageHelper.GetControlLanguage(idubasic.m_IDUInfo.m_strSeriesName)));
                        }
                    }

                    // Picks the concrete piping class. The four branches do the same work on
                    // different types. If the piping type matches none of them, no pipes or
                    // branches are counted for that system, but its refrigerant is still added
                    // further down.
                    if (item.m_PipingSys is HeatPumpPipingSys)
                    {
                        HeatPumpPipingSys heatpump = item.m_PipingSys as HeatPumpPipingSys;

                        // The indoor pipes are appended before the outdoor pipes. Order does not
                        // matter here, because the totals are regrouped by diameter later.
                        m_dictPipe.AddRange(heatpump.m_IndoorPipingSys.GetAllPipes());
                        m_dictPipe.AddRange(heatpump.m_OutdoorPipingSys.GetAllPipes());

                        //OUT接头
                        foreach (BranchY branch in heatpump.m_OutdoorPipingSys.m_obBranch)
                        {
                            // Outdoor branches are typed as BranchY by the foreach, and indoor
                            // branches below as BaseBranch. Both go into the same dictBranch, so
                            // one model used on both sides forms one row.
                            if (allproposal.dictBranch.Exists(item2 => item2.Model == branch.m_strModelCustomer))
                            {
                                allproposal.dictBranch.Find(p => p.Model == branch.m_strModelCustomer).Counts += 1;
                            }
                            else
                            {
                                allproposal.dictBranch.Add(new ProposalBasicInfo(branch.m_strModelCustomer, LanguageHelper.GetControlLanguage(branch.m_Describe)));
                            }
                        }

                        //IN接头
                        foreach (BaseBranch branch in heatpump.m_IndoorPipingSys.m_obBranch)
                        {
                            if (allproposal.dictBranch.Exists(item2 => item2.Model == branch.m_strModelCustomer))
                            {
                                allproposal.dictBranch.Find(p => p.Model == branch.m_strModelCustomer).Counts += 1;
                            }
                            else
                            {
                                allproposal.dictBranch.Add(new ProposalBasicInfo(branch.m_strModelCustomer, LanguageHelper.GetControlLanguage(branch.m_Describe)));
                            }
                        }

                    }
                    else if (item.m_PipingSys is HeatRecoveryPipingSys)
                    {
                        // Heat recovery piping is handled like heat pump piping here. Its mode
                        // converters are counted from the wiring system further down instead.
                        HeatRecoveryPipingSys heatRecovery = item.m_PipingSys as HeatRecoveryPipingSys;
                        m_dictPipe.AddRange(heatRecovery.m_IndoorPipingSys.GetAllPipes());
                        m_dictPipe.AddRange(heatRecovery.m_OutdoorPipingSys.GetAllPipes());
                        //OUT接头
                        foreach (BranchY branch in heatRecovery.m_OutdoorPipingSys.m_obBranch)
                        {
                            if (allproposal.dictBranch.Exists(item2 => item2.Model == branch.m_strModelCustomer))
                            {
                                allproposal.dictBranch.Find(p => p.Model == branch.m_strModelCustomer).Counts += 1;
                            }
                            else
                            {
                                allproposal.dictBranch.Add(new ProposalBasicInfo(branch.m_strModelCustomer, LanguageHelper.GetControlLanguage(branch.m_Describe)));
                            }
                        }

                        //IN接头
                        foreach (BaseBranch branch in heatRecovery.m_IndoorPipingSys.m_obBranch)
                        {
                            if (allproposal.dictBranch.Exists(item2 => item2.Model == branch.m_strModelCustomer))
                            {
                                allproposal.dictBranch.Find(p => p.Model == branch.m_strModelCustomer).Counts += 1;
                            }
                            else
                            {
                                allproposal.dictBranch.Add(new ProposalBasicInfo(branch.m_strModelCustomer, LanguageHelper.GetControlLanguage(branch.m_Describe)));
                            }
                        }
                    }
                    else if (item.m_PipingSys is HeatWater_GeneratorPipingSys)
                    {
                        // Water-generator piping contributes its pipes and branches exactly as the
                        // other kinds do.
                        HeatWater_GeneratorPipingSys heatWaterGenerator = item.m_PipingSys as HeatWater_GeneratorPipingSys;
                        m_dictPipe.AddRange(heatWaterGenerator.m_IndoorPipingSys.GetAllPipes());
                        m_dictPipe.AddRange(heatWaterGenerator.m_OutdoorPipingSys.GetAllPipes());
                        //OUT接头
                        foreach (BranchY branch in heatWaterGenerator.m_OutdoorPipingSys.m_obBranch)
                        {
                            if (allproposal.dictBranch.Exists(item2 => item2.Model == branch.m_strModelCustomer))
                            {
                                allproposal.dictBranch.Find(p => p.Model == branch.m_strModelCustomer).Counts += 1;
                            }
                            else
                            {
                                allproposal.dictBranch.Add(new ProposalBasicInfo(branch.m_strModelCustomer, LanguageHelper.GetControlLanguage(branch.m_Describe)));
                            }
                        }

                        //IN接头
                        foreach (BaseBranch branch in heatWaterGenerator.m_IndoorPipingSys.m_obBranch)
                        {
                            if (allproposal.dictBranch.Exists(item2 => item2.Model == branch.m_strModelCustomer))
                            {
                                allproposal.dictBranch.Find(p => p.Model == branch.m_strModelCustomer).Counts += 1;
                            }
                            else
                            {
                                allproposal.dictBranch.Add(new ProposalBasicInfo(branch.m_strModelCustomer, LanguageHelper.GetControlLanguage(branch.m_Describe)));
                            }
                        }
                    }
                    else if (item.m_PipingSys is HeatWater_TranslatorPipingSys)
                    {
                        // Water-translator piping is handled the same way.
                        HeatWater_TranslatorPipingSys heatWaterTranslator = item.m_PipingSys as HeatWater_TranslatorPipingSys;
                        m_dictPipe.AddRange(heatWaterTranslator.m_IndoorPipingSys.GetAllPipes());
                        m_dictPipe.AddRange(heatWaterTranslator.m_OutdoorPipingSys.GetAllPipes());
                        //OUT接头
                        foreach (BranchY branch in heatWaterTranslator.m_OutdoorPipingSys.m_obBranch)
                        {
                            if (allproposal.dictBranch.Exists(item2 => item2.Model == branch.m_strModelCustomer))
                            {
                                allproposal.dictBranch.Find(p => p.Model == branch.m_strModelCustomer).Counts += 1;
                            }
                            else
                            {
                                allproposal.dictBranch.Add(new ProposalBasicInfo(branch.m_strModelCustomer, LanguageHelper.GetControlLanguage(branch.m_Describe)));
                            }
                        }

                        //IN接头
                        foreach (BaseBranch branch in heatWaterTranslator.m_IndoorPipingSys.m_obBranch)
                        {
                            if (allproposal.dictBranch.Exists(item2 => item2.Model == branch.m_strModelCustomer))
                            {
                                allproposal.dictBranch.Find(p => p.Model == branch.m_strModelCustomer).Counts += 1;
                            }
                            else
                            {
                                allproposal.dictBranch.Add(new ProposalBasicInfo(branch.m_strModelCustomer, LanguageHelper.GetControlLanguage(branch.m_Describe)));
                            }
                        }
                    }
                    // Mode converters are counted only when the wiring system is of the heat
                    // recovery type. They are read from the wiring model here, whereas
                    // GetProposalInfo reads them from the indoor piping's mode converter list.
                    if (item.m_WringSys.m_WringSysType == WringSysType.HeatRecovery)
                    {
                        // The wiring system is cast with as, so this relies on every wiring system
                        // of the heat recovery type being a HeatRecoveryWringSys.
                        HeatRecoveryWringSys HeatRecover = item.m_WringSys as HeatRecoveryWringSys;
                        //分歧器
                        foreach (W_ModeCvert conver in HeatRecover.m_ModeCvert)
                        {
                            // The key is the customer model of the converter nested two levels
                            // down in each wiring converter object.
                            if (allproposal.dictMode.Exists(item2 => item2.Model == conver.m_ModeCvert.m_ModeConverter.m_ModeCvertModelCustomer))
                            {
                                allproposal.dictMode.Find(p => p.Model == conver.m_ModeCvert.m_ModeConverter.m_ModeCvertModelCustomer).Counts += 1;
                            }
                            else
                            {
                                allproposal.dictMode.Add(new ProposalBasicInfo(conver.m_ModeCvert.m_ModeConverter.m_ModeCvertModelCustomer, LanguageHelper.GetControlLanguage(conver.m_ModeCvert.m_ModeConverter.m_Describe)));
                            }
                        }
                    }

                    // Controllers attached to each indoor unit are counted. Their description is
                    // the model string itself, with no language lookup.
                    foreach (SystemIDU idubasic in item.m_SysIDU)
                    {
                        foreach (Controller basic in idubasic.m_obController)
                        {
                            if (allproposal.dictContral.Exists(item2 => item2.Model == basic.m_ModelCustomer))
                            {
                                allproposal.dictContral.Find(p => p.Model == basic.m_ModelCustomer).Counts += 1;
                            }
                            else
                            {
                                allproposal.dictContral.Add(new ProposalBasicInfo(basic.m_ModelCustomer, basic.m_ModelCustomer));
                            }
                        }
                    }

                    // 累积本地控制器
                    if (item.m_WringSys.m_LocalCentralController != null)
                    {
                        // The local central controller of each system goes into dictCentContral,
                        // the same list that global controllers join below. A model used both
                        // locally and globally therefore appears as one row.
                        if (allproposal.dictCentContral.Exists(item2 => item2.Model == item.m_WringSys.m_LocalCentralController.m_strModelCustomer))
                        {
                            allproposal.dictCentContral.Find(p => p.Model == item.m_WringSys.m_LocalCentralController.m_strModelCustomer).Counts += 1;
                        }
                        else
                        {
                            allproposal.dictCentContral.Add(new ProposalBasicInfo(item.m_WringSys.m_LocalCentralController.m_strModelCustomer,
                                LanguageHelper.GetControlLanguage(item.m_WringSys.m_LocalCentralController.m_LangKey)));
                        }
                    }


                    // Raw wiring length - Compose the system info
                    if (allproposal.wringLength.ContainsKey(""))
                    {
                        // Wiring lengths of all selected systems are summed under one fixed key,
                        // so wringLength holds at most one entry. For example, 120 and 80 give
                        // 200.
                        allproposal.wringLength[""] += item.m_WringSys.m_WringLength;
                    }
                    else
                    {
                        allproposal.wringLength.Add("", item.m_WringSys.m_WringLength);
                    }

                    // The refrigerant name of the system's series is the key for its charge total.
                    string desc = dbODUSeriesHelper.GetODUSeries(item.m_ODUInfo.m_strSeriesFlag, item.m_ODUInfo.m_iSeriesID).m_Refrigerant;

                    if (allproposal.defrigerant.ContainsKey(desc))
                    {
                        // Charges are summed per refrigerant. For example, two systems on the same
                        // refrigerant with 5.2 and 3.8 give 9.0 under one key, while a system on
                        // another refrigerant gets its own key. CalcRefrigerant runs once per
                        // system here and again in GetSpecInfo.
                        allproposal.defrigerant[desc] += item.m_PipingSys.CalcRefrigerant().UIValue;
                    }
                    else
                    {
                        allproposal.defrigerant.Add(desc, item.m_PipingSys.CalcRefrigerant().UIValue);
                    }
                }
            }

            // The pooled pipes become diameter totals only after every selected system has been
            // visited.
            allproposal.dictPipe = GetTotalPipeInfo(m_dictPipe);

            // 累积集中控制器
            foreach (ControlGroup centerControl in project.m_CentralizedControl.m_obControlGroups)
            {
                // Global controllers come from every control group in the project and are not
                // filtered by sysid. Groups with no global controller are skipped.
                if (centerControl.m_GlobalController != null)
                {
                    if (allproposal.dictCentContral.Exists(item2 => item2.Model == centerControl.m_GlobalController.m_strModelCustomer))
                    {
                        allproposal.dictCentContral.Find(p => p.Model == centerControl.m_GlobalController.m_strModelCustomer).Counts += 1;
                    }
                    else
                    {
                        allproposal.dictCentContral.Add(new ProposalBasicInfo(centerControl.m_GlobalController.m_strModelCustomer,
                            LanguageHelper.GetControlLanguage(centerControl.m_GlobalController.m_LangKey)));
                    }
                }
            }

            // The returned Proposal holds the counted lists, the single wiring total, the
            // refrigerant totals and the pipe totals.
            return allproposal;
        }

        /// <summary>
        /// Per-system version of the bill of materials. It counts units, branches, mode converters
        /// and controllers only; it has no pipe totals, wiring length, refrigerant or central
        /// controllers. Any exception is printed to the console and rethrown with its stack intact,
        /// so it still ends GetACSystemInfo.
        /// </summary>
        private Proposal GetProposalInfo(ProjectSystem system)
        {
            Proposal proposal = new Proposal();
            try
            {
                //循环所有外机，写入Dictionary
                foreach (BasicUnit odubasic in system.m_ODUInfo.m_obBasicUnits)
                {
                    // The same find-or-add rule applies: the first unit of a model adds a row, and
                    // repeats increment Counts.
                    if (proposal.dictODAC.Exists(item2 => item2.Model == odubasic.m_strModelCustomer))
                    {
                        proposal.dictODAC.Find(p => p.Model == odubasic.m_strModelCustomer).Counts += 1;
                    }
                    else
                    {
                        proposal.dictODAC.Add(new ProposalBasicInfo(odubasic.m_strModelCustomer, LanguageHelper.GetControlLanguage(odubasic.m_strSeriesName)));
                    }
                }

                //循环所有内机，写入Dictionary
                foreach (SystemIDU idubasic in system.m_SysIDU)
                {
                    // Indoor units share dictODAC with the outdoor units, as in the project-wide
                    // total.
                    if (proposal.dictODAC.Exists(item2 => item2.Model == idubasic.m_IDUInfo.m_strModelCustomer))
                    {
                        proposal.dictODAC.Find(p => p.Model == idubasic.m_IDUInfo.m_strModelCustomer).Counts += 1;
                    }
                    else
                    {
                        proposal.dictODAC.Add(new ProposalBasicInfo(idubasic.m_IDUInfo.m_strModelCustomer, LanguageHelper.GetControlLanguage(idubasic.m_IDUInfo.m_strSeriesName)));
                    }
                }

                //循环所有内外机接头，写入Dictionary
                if (system.m_PipingSys is HeatPumpPipingSys)
                {
                    // Heat pump branches come from both sides of the piping. Outdoor branches are
                    // read as BranchY and indoor branches as BaseBranch.
                    HeatPumpPipingSys heatpump = system.m_PipingSys as HeatPumpPipingSys;
                    //OUT接头
                    foreach (BranchY branch in heatpump.m_OutdoorPipingSys.m_obBranch)
                    {
                        if (proposal.dictBranch.Exists(item => item.Model == branch.m_strModelCustomer))
                        {
                            proposal.dictBranch.Find(p => p.Model == branch.m_strModelCustomer).Counts += 1;
                        }
                        else
                        {
                            proposal.dictBranch.Add(new ProposalBasicInfo(branch.m_strModelCustomer, LanguageHelper.GetControlLanguage(branch.m_Describe)));
                        }
                    }

                    //IN接头
                    foreach (BaseBranch branch in heatpump.m_IndoorPipingSys.m_obBranch)
                    {
                        if (proposal.dictBranch.Exists(item => item.Model == branch.m_strModelCustomer))
                        {
                            proposal.dictBranch.Find(p => p.Model == branch.m_strModelCustomer).Counts += 1;
                        }
                        else
                        {
                            proposal.dictBranch.Add(new ProposalBasicInfo(branch.m_strModelCustomer, LanguageHelper.GetControlLanguage(branch.m_Describe)));
                        }
                    }
                }
                else if (system.m_PipingSys is HeatRecoveryPipingSys)
                {
                    // Heat recovery branches are counted the same way. Its mode converters are
                    // counted separately below.
                    HeatRecoveryPipingSys heatRecovery = system.m_PipingSys as HeatRecoveryPipingSys;

                    //OUT接头
                    foreach (BranchY branch in heatRecovery.m_OutdoorPipingSys.m_obBranch)
                    {
                        if (proposal.dictBranch.Exists(item => item.Model == branch.m_strModelCustomer))
                        {
                            proposal.dictBranch.Find(p => p.Model == branch.m_strModelCustomer).Counts += 1;
                        }
                        else
                        {
                            proposal.dictBranch.Add(new ProposalBasicInfo(branch.m_strModelCustomer, LanguageHelper.GetControlLanguage(branch.m_Describe)));
                        }
                    }

                    //IN接头
                    foreach (BaseBranch branch in heatRecovery.m_IndoorPipingSys.m_obBranch)
                    {
                        if (proposal.dictBranch.Exists(item => item.Model == branch.m_strModelCustomer))
                        {
                            proposal.dictBranch.Find(p => p.Model == branch.m_strModelCustomer).Counts += 1;
                        }
                        else
                        {
                            proposal.dictBranch.Add(new ProposalBasicInfo(branch.m_strModelCustomer, LanguageHelper.GetControlLanguage(branch.m_Describe)));
                        }
                    }
                }
                else if (system.m_PipingSys is HeatWater_GeneratorPipingSys)
                {
                    // Water-generator branches are counted the same way.
                    HeatWater_GeneratorPipingSys heatWaterGenerator = system.m_PipingSys as HeatWater_GeneratorPipingSys;
                    //OUT接头
                    foreach (BranchY branch in heatWaterGenerator.m_OutdoorPipingSys.m_obBranch)
                    {
                        if (proposal.dictBranch.Exists(item => item.Model == branch.m_strModelCustomer))
                        {
                            proposal.dictBranch.Find(p => p.Model == branch.m_strModelCustomer).Counts += 1;
                        }
                        else
                        {
                            proposal.dictBranch.Add(new ProposalBasicInfo(branch.m_strModelCustomer, LanguageHelper.GetControlLanguage(branch.m_Describe)));
                        }
                    }

                    //IN接头
                    foreach (BaseBranch branch in heatWaterGenerator.m_IndoorPipingSys.m_obBranch)
                    {
                        if (proposal.dictBranch.Exists(item => item.Model == branch.m_strModelCustomer))
                        {
                            proposal.dictBranch.Find(p => p.Model == branch.m_strModelCustomer).Counts += 1;
                        }
                        else
                        {
                            proposal.dictBranch.Add(new ProposalBasicInfo(branch.m_strModelCustomer, LanguageHelper.GetControlLanguage(branch.m_Describe)));
                        }
                    }
                }
                else if (system.m_PipingSys is HeatWater_TranslatorPipingSys)
                {
                    // Water-translator branches are counted the same way.
                    HeatWater_TranslatorPipingSys heatWaterTranslator = system.m_PipingSys as HeatWater_TranslatorPipingSys;
                    //OUT接头
                    foreach (BranchY branch in heatWaterTranslator.m_OutdoorPipingSys.m_obBranch)
                    {
                        if (proposal.dictBranch.Exists(item => item.Model == branch.m_strModelCustomer))
                        {
                            proposal.dictBranch.Find(p => p.Model == branch.m_strModelCustomer).Counts += 1;
                        }
                        else
                        {
                            proposal.dictBranch.Add(new ProposalBasicInfo(branch.m_strModelCustomer, LanguageHelper.GetControlLanguage(branch.m_Describe)));
                        }
                    }

                    //IN接头
                    foreach (BaseBranch branch in heatWaterTranslator.m_IndoorPipingSys.m_obBranch)
                    {
                        if (proposal.dictBranch.Exists(item => item.Model == branch.m_strModelCustomer))
                        {
                            proposal.dictBranch.Find(p => p.Model == branch.m_strModelCustomer).Counts += 1;
                        }
                        else
                        {
                            proposal.dictBranch.Add(new ProposalBasicInfo(branch.m_strModelCustomer, LanguageHelper.GetControlLanguage(branch.m_Describe)));
                        }
                    }
                }
                //分歧器
                if (system.m_PipingSys is HeatRecoveryPipingSys)
                {
                    // Mode converters come from the indoor heat recovery piping here, not from the
                    // wiring model as in GetAllProposalInfo. The per-system and project-wide
                    // counts therefore read different collections.
                    HeatRecoveryPipingSys heatRecoveryPipingSys = system.m_PipingSys as HeatRecoveryPipingSys;
                    foreach (BaseModeCvert conver in heatRecoveryPipingSys.m_IndoorPipingSys.m_obModeCvert)
                    {
                        if (proposal.dictMode.Exists(item => item.Model == conver.m_ModeConverter.m_ModeCvertModelCustomer))
                        {
                            proposal.dictMode.Find(p => p.Model == conver.m_ModeConverter.m_ModeCvertModelCustomer).Counts += 1;
                        }
                        else
                        {
                            proposal.dictMode.Add(new ProposalBasicInfo(conver.m_ModeConverter.m_ModeCvertModelCustomer, LanguageHelper.GetControlLanguage(conver.m_ModeConverter.m_Describe)));
                        }
                    }
                }

                //控制器
                foreach (SystemIDU idubasic in system.m_SysIDU)
                {
                    // Controllers are counted per indoor unit, with the model string also used as
                    // the description.
                    foreach (Controller basic in idubasic.m_obController)
                    {
                        if (proposal.dictContral.Exists(item => item.Model == basic.m_ModelCustomer))
                        {
                            proposal.dictContral.Find(p => p.Model == basic.m_ModelCustomer).Counts += 1;
                        }
                        else
                        {
                            proposal.dictContral.Add(new ProposalBasicInfo(basic.m_ModelCustomer, basic.m_ModelCustomer));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error text goes to the console only; the report is not built, because the
                // exception is rethrown.
                Console.WriteLine(ex.ToString());
                throw;
            }
            return proposal;
        }

        /// <summary>
        /// Fills the system table. It builds the capacity headline and the capacity ratio, one
        /// outdoor row, and rows for each indoor unit, grouped into three kinds by IDU type. Indoor
        /// types outside those three kinds are left out of this table but are still counted in the
        /// proposal. Errors in the unit rows are printed and rethrown.
        /// </summary>
        private ModelSystem GetSystemInfo(ProjectSystem system)
        {
            ModelSystem modelSystem = new ModelSystem();
            // Capacities are shown as the UI value followed by the capacity unit symbol from the
            // user's unit settings.
            modelSystem.d_ODUSkW = system.m_ODUInfo.m_douUnitCapa.UIValue_Capa.ToString() + VRFCommon.Units.UnitsSymbol.CapacitySymbol;    // 标准名义制冷量
            modelSystem.d_allIDUSkW = system.m_ODUDgnContext.m_SysIDUCapa.UIValue_Capa.ToString() + VRFCommon.Units.UnitsSymbol.CapacitySymbol; // 实际名义制冷量
            // For one specific outdoor model, the ratio is first recomputed as total indoor
            // capacity over outdoor unit capacity, using calculation values. Building the report
            // writes this ratio back into the project's outdoor info.
            if (system.m_ODUInfo.m_strModel == "VALVAFEN-12WP/A-T(U)")
            {
                // For example, indoor 14 over outdoor 12 gives about 1.167, which the next line
                // shows as roughly 116.7 percent, depending on how ConvertToString rounds.
                system.m_ODUInfo.m_douActualCapaRatio = system.m_ODUDgnContext.m_SysIDUCapa.CalcValue / system.m_ODUInfo.m_douUnitCapa.CalcValue;
            }
            // For every other model, the ratio stored on the outdoor info is used as it is. The
            // ratio fraction is scaled by 100 and given a percent sign.
            modelSystem.Ratio = PageCommon.ConvertToString(system.m_ODUInfo.m_douActualCapaRatio * 100) + "%";

            // Column titles for the outdoor and indoor tables come from the language table by key.
            modelSystem.OdusUnitTitle = LanguageHelper.GetControlLanguage("W12129");
            modelSystem.IdusUnitTitle = LanguageHelper.GetControlLanguage("W12046");

            try
            {
                //OduSystem
                OduSystem oduSystem = new OduSystem();
                // Each outdoor cell is "nominal/actual". For example, a nominal 12.5 and an actual
                // 11.8 give "12.5/11.8". Only one outdoor row is added per system, even when it
                // has several basic units.
                oduSystem.Caps_C = string.Format("{0}/{1}",
                system.m_ODUInfo.m_douCapa_C.UIValue_Capa, system.m_ODUInfo.m_douActual_C.UIValue_Capa);
                oduSystem.Caps_H = string.Format("{0}/{1}",
                system.m_ODUInfo.m_douCapa_H.UIValue_Capa, system.m_ODUInfo.m_douActual_H.UIValue_Capa);
                // Power uses the power UI values, in the same nominal/actual form.
                oduSystem.Power_C = string.Format("{0}/{1}",
                system.m_ODUInfo.m_douPI_C.UIValue_Power, system.m_ODUInfo.m_douActualPI_C.UIValue_Power);
                oduSystem.Power_H = string.Format("{0}/{1}",
                system.m_ODUInfo.m_douPI_H.UIValue_Power, system.m_ODUInfo.m_douActualPI_H.UIValue_Power);
                oduSystem.Model = system.m_ODUInfo.m_strModelCustomer;
                modelSystem.OduSystem.Add(oduSystem);
                //IDUSystem
                foreach (var idu in system.m_SysIDU)
                {
                    // Normal, duct and Umatch indoor units share one table.
                    if (idu.m_IDUInfo.m_IDUType == IDUType.NormalIDU || idu.m_IDUInfo.m_IDUType == IDUType.Duct || idu.m_IDUInfo.m_IDUType == IDUType.Umatch)
                    {
                        IDUSystem idusystem = new IDUSystem();
                        idusystem.strIdusModel = idu.m_IDUInfo.m_strModelCustomer;
                        idusystem.strSystemDIYName = idu.m_IDUName;
                        // Cooling shows three values (m_douCapa_C, m_douActual_C and
                        // m_douActual_S, slash-separated), while heating shows two.
                        idusystem.Caps_C = string.Format("{0}/{1}/{2}",
                        idu.m_IDUInfo.m_douCapa_C.UIValue_Capa, idu.m_IDUInfo.m_douActual_C.UIValue_Capa, idu.m_IDUInfo.m_douActual_S.UIValue_Capa);
                        idusystem.Caps_H = string.Format("{0}/{1}",
                         idu.m_IDUInfo.m_douCapa_H.UIValue_Capa, idu.m_IDUInfo.m_douActual_H.UIValue_Capa);
                        // These indoor types must carry a NormalIDUDgnContext. Any other context
                        // makes nidu null, and the next line then throws, which aborts the report
                        // through the rethrow below.
                        VRFSelectionLogic.IndoorDesignContext.NormalIDUDgnContext nidu = idu.m_IDUDgnContext as VRFSelectionLogic.IndoorDesignContext.NormalIDUDgnContext;
                        // The load column is the design cooling load and heating load of the unit,
                        // as "cooling/heating".
                        idusystem.currCap = string.Format("{0}/{1}",
                        nidu.m_douCoolingLoad.UIValue_Capa, nidu.m_douHeatingLoad.UIValue_Capa);
                        idusystem.strSystemDIYName = idu.m_IDUName;
                        modelSystem.IDUSystem.Add(idusystem);
                    }
                    else if (idu.m_IDUInfo.m_IDUType == IDUType.FreshAir_X || idu.m_IDUInfo.m_IDUType == IDUType.FreshAir_D)
                    {
                        // Fresh-air units get their own table with unit air flow and design wind
                        // load instead of capacities.
                        NewWindSystem windSystem = new NewWindSystem();
                        windSystem.strIdusModel = idu.m_IDUInfo.m_strModelCustomer;
                        // Fresh-air units must carry a FreshAirDgnContex, or reading the wind load
                        // throws.
                        VRFSelectionLogic.IndoorDesignContext.FreshAirDgnContex freshIdu = idu.m_IDUDgnContext as VRFSelectionLogic.IndoorDesignContext.FreshAirDgnContex;
                        windSystem.WindVol = idu.m_IDUInfo.GetUnitAirFlow();
                        windSystem.ResultBruthenWind = freshIdu.m_douWindLoad.UIValue.ToString();
                        windSystem.strSystemDIYName = idu.m_IDUName;
                        modelSystem.NewWindSystem.Add(windSystem);
                    }
                    else if(idu.m_IDUInfo.m_IDUType == IDUType.AHUKIT)
                    {
                        // AHU kits get a capacity row like normal units, plus a parameter row
                        // below.
                        AHUKITSystem ahukitsystem = new AHUKITSystem();
                        ahukitsystem.strIdusModel = idu.m_IDUInfo.m_strModelCustomer;
                        ahukitsystem.strSystemDIYName = idu.m_IDUName;
                        ahukitsystem.Cap_C = string.Format("{0}/{1}/{2}",
                        idu.m_IDUInfo.m_douCapa_C.UIValue_Capa, idu.m_IDUInfo.m_douActual_C.UIValue_Capa, idu.m_IDUInfo.m_douActual_S.UIValue_Capa);
                        ahukitsystem.Cap_H = string.Format("{0}/{1}",
                         idu.m_IDUInfo.m_douCapa_H.UIValue_Capa, idu.m_IDUInfo.m_douActual_H.UIValue_Capa);
                        // AHU kits also need a NormalIDUDgnContext for the load column.
                        VRFSelectionLogic.IndoorDesignContext.NormalIDUDgnContext nidu = idu.m_IDUDgnContext as VRFSelectionLogic.IndoorDesignContext.NormalIDUDgnContext;
                        ahukitsystem.currCap = string.Format("{0}/{1}",
                        nidu.m_douCoolingLoad.UIValue_Capa, nidu.m_douHeatingLoad.UIValue_Capa);
                        ahukitsystem.strSystemDIYName = idu.m_IDUName;
                        modelSystem.AHUKITSystem.Add(ahukitsystem);


                        //AHU参数表
                        if(idu.m_IDUInfo.m_IDUType == IDUType.AHUKIT)
                        {
                            // The IDU info is cast to AHUKIT to read its volume range and air-flow
                            // range for the AHU parameter table.
                            AHUKIT ahu = idu.m_IDUInfo as AHUKIT;
                            AHUKITModelSystem ahumodel = new AHUKITModelSystem();
                            ahumodel.Model = ahu.m_strModelCustomer;
                            ahumodel.Volume_Max = ahu.m_Cubage_Max.ToString();
                            ahumodel.Volume_Min = ahu.m_Cubage_Min.ToString();
                            ahumodel.Wind_Max = ahu.m_WindVol_Max.UIValue.ToString();
                            ahumodel.Wind_Min = ahu.m_WindVol_Min.UIValue.ToString();
                            modelSystem.AHUKITModelSystem.Add(ahumodel);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Printed and rethrown, so a failed unit row ends GetACSystemInfo.
                Console.WriteLine(ex.ToString());
                throw;
            }


            return modelSystem;
        }


        /// <summary>
        /// Fills the spec section: refrigerant and charge, electrical rows for the outdoor system,
        /// its basic units and each indoor unit, and the system wiring length. Electrical errors
        /// are printed and rethrown.
        /// </summary>
        private SPEC GetSpecInfo(ProjectSystem system)
        {
            SPEC spec = new SPEC();

            // The refrigerant is looked up from the series table in the same way as in the
            // condition table.
            spec.Refrigerant = dbODUSeriesHelper.GetODUSeries(system.m_ODUInfo.m_strSeriesFlag, system.m_ODUInfo.m_iSeriesID).m_Refrigerant;

            // The charge is recomputed from the piping system here, with the same call the
            // project-wide total uses.
            spec.d_RefrigerantChargingAmount = system.m_PipingSys.CalcRefrigerant().UIValue.ToString();  // 冷媒充填量

            try
            {
                // The first outdoor row describes the whole outdoor system. Its ID is the system
                // name, and its breaker is chosen by the combined outdoor model.
                ElectricCollocate oduElectric = new ElectricCollocate();
                oduElectric.ID = system.m_ODUName;
                oduElectric.ModelName = system.m_ODUInfo.m_strModelCustomer;
                oduElectric.Breaker = system.m_ODUInfo.m_DevElectric.GetBreaker(system.m_ODUInfo.m_strModel);
                oduElectric.Phase = system.m_ODUInfo.m_ElectricSource.Phase.ToString();
                // Wiring is shown as "diameter*count", built from the device's wire diameter and
                // its power line count.
                oduElectric.Wiresectioncores = string.Format("{0}*{1}", system.m_ODUInfo.m_DevElectric.GetWringDia(), system.m_ODUInfo.m_DevElectric.GetPLineCount());
                spec.OdusElectric.Add(oduElectric);

                // One row per basic unit follows. The ID here is the customer model, so two
                // identical units show identical IDs.
                foreach (var item in system.m_ODUInfo.m_obBasicUnits)
                {
                    ElectricCollocate oduUnits = new ElectricCollocate();
                    oduUnits.ID = item.m_strModelCustomer;
                    oduUnits.ModelName = item.m_strModelCustomer;
                    oduUnits.Breaker = item.m_DevElectric.GetBreaker(item.m_strModel);
                    oduUnits.Phase = item.m_ElectricSource.Phase.ToString();
                    oduUnits.Wiresectioncores = string.Format("{0}*{1}", item.m_DevElectric.GetWringDia(), item.m_DevElectric.GetPLineCount());
                    spec.OdusUnits.Add(oduUnits);
                }

                // One row per indoor unit, identified by the unit's own name. The breaker is
                // chosen by the unit's internal model, not its customer model.
                foreach (var item in system.m_SysIDU)
                {
                    ElectricCollocate iduElectric = new ElectricCollocate();
                    iduElectric.ID = item.m_IDUName;
                    iduElectric.ModelName = item.m_IDUInfo.m_strModelCustomer;
                    iduElectric.Phase = item.m_IDUInfo.m_ElectricSource.Phase.ToString();
                    iduElectric.Breaker = item.m_IDUInfo.m_DevElectric.GetBreaker(item.m_IDUInfo.m_strModel);
                    iduElectric.Wiresectioncores = string.Format("{0}*{1}", item.m_IDUInfo.m_DevElectric.GetWringDia(), item.m_IDUInfo.m_DevElectric.GetPLineCount());
                    spec.IdusUnits.Add(iduElectric);
                }
                // The wiring length goes under one fixed key. A system with no wiring system would
                // throw here; the checklist offers only systems that have one.
                spec.WringUnits.Add("", system.m_WringSys.m_WringLength);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                throw;
            }

            return spec;
        }

        /// <summary>
        /// Chooses the piping builder by concrete type, then builds the matching piping view model
        /// and renders its diagram into pipe.PipeDiagramFilePath. Errors are logged and not
        /// rethrown. The method then returns null if the failure came before pipe was assigned, or
        /// a pipe with no diagram path if it came during rendering. A type that matches none of the
        /// four cases returns null.
        /// </summary>
        private Pipe GetPipingInfoType(BasePipingSys PipingSys)
        {
            Pipe pipe = null;

            try
            {
                if (PipingSys is HeatPumpPipingSys)
                {
                    HeatPumpPipingSys heatPumpPipingSys = PipingSys as HeatPumpPipingSys;
                    // Heat pump and heat recovery both use GetPipingInfo, which tells them apart
                    // internally.
                    pipe = GetPipingInfo(heatPumpPipingSys);
                    // A separate piping view model is built only to draw the diagram. The report's
                    // data comes from GetPipingInfo, not from this view model.
                    VmPipingHP vm = new VmPipingHP(heatPumpPipingSys);
                    pipe.PipeDiagramFilePath = GetPipeDiagram(vm);
                }
                else if (PipingSys is HeatRecoveryPipingSys)
                {
                    HeatRecoveryPipingSys hrSys = PipingSys as HeatRecoveryPipingSys;
                    pipe = GetPipingInfo(hrSys);
                    VmPipingHR vm = new VmPipingHR(hrSys);
                    pipe.PipeDiagramFilePath = GetPipeDiagram(vm);
                }
                else if (PipingSys is HeatWater_TranslatorPipingSys)
                {
                    HeatWater_TranslatorPipingSys hwTranSys = PipingSys as HeatWater_TranslatorPipingSys;
                    // Water-translator piping uses the Piping2 layout, which has
                    // translator-specific checks.
                    pipe = GetPiping2Info(hwTranSys);
                    VmPipingHW_Translator vm = new VmPipingHW_Translator(hwTranSys);
                    pipe.PipeDiagramFilePath = GetPipeDiagram(vm);
                }
                else if (PipingSys is HeatWater_GeneratorPipingSys)
                {
                    HeatWater_GeneratorPipingSys hwGenSys = PipingSys as HeatWater_GeneratorPipingSys;
                    // Water-generator piping whose outdoor side is of type HW_S2 uses the Piping4
                    // layout. Every other generator layout uses Piping3.
                    if (hwGenSys.m_OutdoorPipingSys.m_PipingSysType == PipingSysType.HW_S2)
                    {
                        pipe = GetPiping4Info(hwGenSys);
                    }
                    else
                    {
                        pipe = GetPiping3Info(hwGenSys);
                    }
                    VmPipingHW_Generator vm = new VmPipingHW_Generator(hwGenSys);
                    pipe.PipeDiagramFilePath = GetPipeDiagram(vm);
                }
            }
            catch (Exception e)
            {
                // Logged as an error only. The report continues with whatever pipe holds at this
                // point.
                VRFCommon.VRFHelper.Logger.Log(VRFCommon.LogType.Error, e);
            }

            return pipe;
        }
        
        /// <summary>
        /// Turns each pipe into one table row in input order. A missing device name becomes an
        /// empty string. A diameter of "0", meaning the pipe has no line of that kind, is shown as
        /// "-".
        /// </summary>
        private List<LinePipe> GetCupipeInfo(List<CuPipe> Cupipe)
        {
            List<LinePipe> listCuPipe = new List<LinePipe>();
            foreach (var item in Cupipe)
            {
                LinePipe linePipe = new LinePipe();
                linePipe.LOCATION = item.m_DevName == null ? "" : item.m_DevName;
                // The comparison is with the text "0", so a diameter stored as any other zero
                // spelling would be printed as it is.
                linePipe.Liquid = item.m_douLiquid.Value == "0" ? "-" : item.m_douLiquid.Value;
                linePipe.GasLow = item.m_douGaseLow.Value == "0" ? "-" : item.m_douGaseLow.Value;
                linePipe.GasHigh = item.m_douGaseHigh.Value == "0" ? "-" : item.m_douGaseHigh.Value;
                // Length uses the UI value in the user's units. Elbows are shown as the raw count.
                linePipe.TotalLength = item.m_douLength.UIValue.ToString();
                linePipe.NELBOWS = item.m_iElbows.ToString();

                listCuPipe.Add(linePipe);
            }

            return listCuPipe;
        }

        /// <summary>
        /// Sums pipe length and elbows per diameter over the high-pressure gas, low-pressure gas
        /// and liquid lines of every pipe. All three lines share one list, so a gas and a liquid
        /// line of the same diameter text merge into one row. Each pipe adds its full length and
        /// elbows to every non-zero diameter it has. For example, a 10-long pipe with 2 elbows and
        /// liquid and low gas diameters adds 10 and 2 to both rows. The rows are sorted by diameter
        /// at the end.
        /// </summary>
        private List<TotalPipe> GetTotalPipeInfo(List<CuPipe> Cupipe)
        {
            List<TotalPipe> listTotalPipe = new List<TotalPipe>();

            DBPipingThicknessHelper dbPipingThicknessHelper = DBPipingThicknessHelper.GetInstance();

            foreach (var item in Cupipe)
            {
                #region 高压气体

                // The lookup matches on the diameter text. A "0" or null diameter never gets a
                // row, because of the check below, so such lines add nothing.
                if (listTotalPipe.Exists(item2 => item2.PipediaCol == item.m_douGaseHigh.Value))
                {
                    TotalPipe pipe = listTotalPipe.FirstOrDefault(item2 => item2.PipediaCol == item.m_douGaseHigh.Value);
                    // Running totals are kept as strings and re-parsed on each merge. Elbow totals
                    // go through Convert.ToInt16, so a total above 32767 throws OverflowException.
                    pipe.Elbows = (Convert.ToInt16(pipe.Elbows) + item.m_iElbows).ToString();
                    pipe.Length = (Convert.ToDouble(pipe.Length) + item.m_douLength.UIValue).ToString();
                }
                else
                {
                    // A new row is created only for a real diameter. The first pipe's length and
                    // elbows seed it.
                    if (item.m_douGaseHigh.Value != null && item.m_douGaseHigh.Value != "0")
                    {
                        TotalPipe pipe = new TotalPipe();
                        // PipeOrder is the diameter in fraction units. It is the sort key at the
                        // end and the input for the thickness lookup.
                        pipe.PipeOrder = item.m_douGaseHigh.GetValue(VRFCommon.Units.Enum.PipeDimensionUnit.Fraction);
                        pipe.PipediaCol = item.m_douGaseHigh.Value;
                        pipe.Elbows = item.m_iElbows.ToString();
                        pipe.Length = item.m_douLength.UIValue.ToString();
                        // Wall thickness and piping type come from the thickness table, looked up
                        // by the numeric fraction diameter.
                        VRFDataBase.PipingThickness Thickness = dbPipingThicknessHelper.GetPipingThicknessByPipingDim(Convert.ToDouble(item.m_douGaseHigh.GetValue(VRFCommon.Units.Enum.PipeDimensionUnit.Fraction)));
                        // Which thickness field of the record is shown depends on the user's
                        // calculation-unit preference.
                        if (VRFSelector.Common.PageConst.PreferenceUnitsModel.PreferenceInfo.Units.CalcType == VRFCommon.Units.Enum.CalcType.Imperial)
                        {
                            pipe.Thickness = Thickness.Thickness_metric;
                        }
                        else
                        {
                            pipe.Thickness = Thickness.Thicknesss_im;
                        }

                        // The piping type is taken from the same thickness record.
                        pipe.PipingType = Thickness.PipingType;
                        listTotalPipe.Add(pipe);
                    }
                }

                #endregion

                #region 低压气体

                // The low-pressure gas line follows the same merge-or-create rule, sharing rows
                // with the other lines when the diameter text matches.
                if (listTotalPipe.Exists(item2 => item2.PipediaCol == item.m_douGaseLow.Value))
                {
                    TotalPipe pipe = listTotalPipe.FirstOrDefault(item2 => item2.PipediaCol == item.m_douGaseLow.Value);
                    pipe.Elbows = (Convert.ToInt16(pipe.Elbows) + item.m_iElbows).ToString();
                    pipe.Length = (Convert.ToDouble(pipe.Length) + item.m_douLength.UIValue).ToString();
                }
                else
                {
                    // New low-gas rows are created only for non-zero diameters.
                    if (item.m_douGaseLow.Value != null && item.m_douGaseLow.Value != "0")
                    {
                        TotalPipe pipe = new TotalPipe();
                        pipe.PipeOrder = item.m_douGaseLow.GetValue(VRFCommon.Units.Enum.PipeDimensionUnit.Fraction);
                        pipe.PipediaCol = item.m_douGaseLow.Value;
                        pipe.Elbows = item.m_iElbows.ToString();
                        pipe.Length = item.m_douLength.UIValue.ToString();
                        VRFDataBase.PipingThickness Thickness = dbPipingThicknessHelper.GetPipingThicknessByPipingDim(Convert.ToDouble(item.m_douGaseLow.GetValue(VRFCommon.Units.Enum.PipeDimensionUnit.Fraction)));
                        if (VRFSelector.Common.PageConst.PreferenceUnitsModel.PreferenceInfo.Units.CalcType == VRFCommon.Units.Enum.CalcType.Imperial)
                        {
                            pipe.Thickness = Thickness.Thickness_metric;
                        }
                        else
                        {
                            pipe.Thickness = Thickness.Thicknesss_im;
                        }
                        pipe.PipingType = Thickness.PipingType;
                        listTotalPipe.Add(pipe);
                    }
                }

                #endregion

                #region 液管

                // The liquid line follows the same rule.
                if (listTotalPipe.Exists(item2 => item2.PipediaCol == item.m_douLiquid.Value))
                {
                    TotalPipe pipe = listTotalPipe.FirstOrDefault(item2 => item2.PipediaCol == item.m_douLiquid.Value);
                    pipe.Elbows = (Convert.ToInt16(pipe.Elbows) + item.m_iElbows).ToString();
                    pipe.Length = (Convert.ToDouble(pipe.Length) + item.m_douLength.UIValue).ToString();
                }
                else
                {
                    // New liquid rows are created only for non-zero diameters.
                    if (item.m_douLiquid.Value != null && item.m_douLiquid.Value != "0")
                    {
                        TotalPipe pipe = new TotalPipe();
                        pipe.PipediaCol = item.m_douLiquid.Value;
                        pipe.PipeOrder = item.m_douLiquid.GetValue(VRFCommon.Units.Enum.PipeDimensionUnit.Fraction);
                        pipe.Elbows = item.m_iElbows.ToString();
                        pipe.Length = item.m_douLength.UIValue.ToString();
                        VRFDataBase.PipingThickness Thickness = dbPipingThicknessHelper.GetPipingThicknessByPipingDim(Convert.ToDouble(item.m_douLiquid.GetValue(VRFCommon.Units.Enum.PipeDimensionUnit.Fraction)));
                        if (VRFSelector.Common.PageConst.PreferenceUnitsModel.PreferenceInfo.Units.CalcType == VRFCommon.Units.Enum.CalcType.Imperial)
                        {
                            pipe.Thickness = Thickness.Thickness_metric;
                        }
                        else
                        {
                            // In this unit branch the liquid row's thickness record is fetched
                            // again, from the Value converted to fraction units. That record also
                            // supplies PipingType below.
                            Thickness = dbPipingThicknessHelper.GetPipingThicknessByPipingDim(Convert.ToDouble(VRFCommon.Units.PipeDimensionCvrt.Cvert(item.m_douLiquid.Value, VRFCommon.Units.Enum.PipeDimensionUnit.Fraction)));
                            pipe.Thickness = Thickness.Thicknesss_im;

                        }
                        pipe.PipingType = Thickness.PipingType;
                        listTotalPipe.Add(pipe);
                    }
                }

                #endregion
            }

            // Rows are ordered by ascending numeric diameter. A PipeOrder that does not parse as a
            // number throws FormatException.
            listTotalPipe = listTotalPipe.OrderBy(it => Convert.ToDouble(it.PipeOrder)).ToList();

            return listTotalPipe;
        }

        /// <summary>
        /// Counts branches per customer model into a plain dictionary: outdoor branches first, then
        /// indoor. Null model strings are skipped here, unlike in the proposal lists. For example,
        /// three outdoor and two indoor branches of one model give a count of 5.
        /// </summary>
        private Dictionary<string, int> GetBranchInfo(ObservableCollection<BranchY> m_obBranch, ObservableCollection<BaseBranch> m_idBranch)
        {
            Dictionary<string, int> dictBranch = new Dictionary<string, int>();
            foreach (var item in m_obBranch)
            {
                // A null key would make Dictionary.Add throw, so null models are left out.
                if (item.m_strModelCustomer != null)
                {
                    if (!dictBranch.Keys.Contains(item.m_strModelCustomer))
                    {
                        dictBranch.Add(item.m_strModelCustomer, 1);
                    }
                    else
                    {
                        dictBranch[item.m_strModelCustomer] += 1;
                    }
                }
            }

            // Indoor branches add to the same counts, so a model used on both sides gets one
            // total.
            foreach (var item in m_idBranch)
            {
                if (item.m_strModelCustomer != null)
                {
                    if (!dictBranch.Keys.Contains(item.m_strModelCustomer))
                    {
                        dictBranch.Add(item.m_strModelCustomer, 1);
                    }
                    else
                    {
                        dictBranch[item.m_strModelCustomer] += 1;
                    }
                }
            }

            return dictBranch;
        }

        /// <summary>
        /// Builds the piping section for heat pump and heat recovery systems. It makes per-pipe
        /// rows and maps each check item's limit and actual value into a pair of fields. It also
        /// adds diameter totals and branch counts. Any other type goes to the heat recovery branch
        /// and must be one, because of the cast there.
        /// </summary>
        private Piping GetPipingInfo(BasePipingSys PipingSys)
        {
            Piping piping = new Piping();

            if (PipingSys is HeatPumpPipingSys)
            {
                HeatPumpPipingSys heat = PipingSys as HeatPumpPipingSys;
                // The layout is recorded as Piping and the outdoor piping type is kept, so the
                // report can tell the piping variants apart.
                piping.PipeSysType = heat.m_OutdoorPipingSys.m_PipingSysType;
                piping.PipeType = Pipetype.Piping;
                List<CuPipe> dictPipe = new List<CuPipe>();
                // Indoor pipes come first, then outdoor pipes, which sets the row order of the
                // per-pipe table.
                dictPipe.AddRange(heat.m_IndoorPipingSys.GetAllPipes());
                dictPipe.AddRange(heat.m_OutdoorPipingSys.GetAllPipes());

                try
                {
                    piping.LinePipe = GetCupipeInfo(dictPipe);

                    // Each check type fills one limit field and one actual field. A type that
                    // appears twice overwrites the earlier values, and check types not listed
                    // leave their fields unset.
                    foreach (var item in heat.m_CheckItems)
                    {
                        switch (item.m_CheckType)
                        {
                            case CheckType.TotalActualLength:
                                piping.TotalPipeLength = item.m_Limit.UIValue.ToString();
                                piping.TotalLenth = item.m_Actual.UIValue.ToString();
                                break;
                            case CheckType.ODU_FarestIDU_Actual:
                                piping.Ouds_Idus_ActualLength = item.m_Limit.UIValue.ToString();
                                piping.MaxOdusToidus_T = item.m_Actual.UIValue.ToString();
                                break;
                            case CheckType.ODU_FarestIDU_Equival:
                                piping.Ouds_Idus_EquivalentLength = item.m_Limit.UIValue.ToString();
                                piping.MaxOdusToidus_F = item.m_Actual.UIValue.ToString();
                                break;
                            case CheckType.FarestIDU_NearestIDU_From_FirstBranch:
                                piping.Idus_PipeLength = item.m_Limit.UIValue.ToString();
                                piping.MaxLenth_M = item.m_Actual.UIValue.ToString();
                                break;
                            case CheckType.FirstBranch_FarestIDU:
                                // In the heat pump layout, the limit for first branch to farthest
                                // indoor unit gets a trailing asterisk. The heat recovery branch
                                // below does not add one.
                                piping.FirstBranch_IdusPipeLength = item.m_Limit.UIValue.ToString() + "*";
                                piping.MaxLenth_H = item.m_Actual.UIValue.ToString();
                                break;
                            case CheckType.ODU_IDU_Above_Fall:
                                piping.Odus_Idus_Upper = item.m_Limit.UIValue.ToString();
                                piping.MaxFallHeight_Up = item.m_Actual.UIValue.ToString();
                                break;
                            case CheckType.ODU_IDU_Below_Fall:
                                piping.Odus_Idus_Lower = item.m_Limit.UIValue.ToString();
                                piping.MaxFallHeight_Down = item.m_Actual.UIValue.ToString();
                                break;
                            case CheckType.IDUs_Fall:
                                piping.Idus_Gap = item.m_Limit.UIValue.ToString();
                                piping.idusFallHeight = item.m_Actual.UIValue.ToString();
                                break;
                            case CheckType.MainPipe:
                                piping.MainPipeLength = item.m_Limit.UIValue.ToString();
                                piping.FirstBranchLength = item.m_Actual.UIValue.ToString();
                                break;
                            case CheckType.IDU_NearestBranch:
                                piping.Idus_BranchPipeLength = item.m_Limit.UIValue.ToString();
                                piping.dMaxLengthBetweenIdacAndBranch = item.m_Actual.UIValue.ToString();
                                break;
                            default:
                                break;
                        }
                    }

                    //是否有检查项目
                    piping.IsCheck = heat.m_CheckItems.Count == 0 ? false : true;
                    // Diameter totals for this system alone, unlike the pooled totals in the
                    // project-wide proposal.
                    piping.TotalPiping = GetTotalPipeInfo(dictPipe);   // 配管汇总
                    // Branch counts for this system, outdoor side first.
                    piping.Branch = GetBranchInfo(heat.m_OutdoorPipingSys.m_obBranch, heat.m_IndoorPipingSys.m_obBranch);  // 配管接头汇总

                }
                catch (Exception ex)
                {
                    // Written to the console without a newline and rethrown. GetPipingInfoType
                    // then logs it and returns null for this system.
                    Console.Write(ex.ToString());
                    throw;
                }
            }
            else
            {
                // Reached only for heat recovery piping when called from GetPipingInfoType. Any
                // other type would give a null reference on the next line.
                HeatRecoveryPipingSys heat = PipingSys as HeatRecoveryPipingSys;
                piping.PipeSysType = heat.m_OutdoorPipingSys.m_PipingSysType;
                piping.PipeType = Pipetype.Piping;
                List<CuPipe> dictPipe = new List<CuPipe>();
                dictPipe.AddRange(heat.m_IndoorPipingSys.GetAllPipes());
                dictPipe.AddRange(heat.m_OutdoorPipingSys.GetAllPipes());

                try
                {
                    piping.LinePipe = GetCupipeInfo(dictPipe);

                    foreach (var item in heat.m_CheckItems)
                    {
                        switch (item.m_CheckType)
                        {
                            case CheckType.TotalActualLength:
                                piping.TotalPipeLength = item.m_Limit.UIValue.ToString();
                                piping.TotalLenth = item.m_Actual.UIValue.ToString();
                                break;
                            case CheckType.ODU_FarestIDU_Actual:
                                piping.Ouds_Idus_ActualLength = item.m_Limit.UIValue.ToString();
                                piping.MaxOdusToidus_T = item.m_Actual.UIValue.ToString();
                                break;
                            case CheckType.ODU_FarestIDU_Equival:
                                piping.Ouds_Idus_EquivalentLength = item.m_Limit.UIValue.ToString();
                                piping.MaxOdusToidus_F = item.m_Actual.UIValue.ToString();
                                break;
                            case CheckType.FarestIDU_NearestIDU_From_FirstBranch:
                                piping.Idus_PipeLength = item.m_Limit.UIValue.ToString();
                                piping.MaxLenth_M = item.m_Actual.UIValue.ToString();
                                break;
                            case CheckType.FirstBranch_FarestIDU:
                                // This is the same mapping as above, without the asterisk on this
                                // limit and without setting IsCheck.
                                piping.FirstBranch_IdusPipeLength = item.m_Limit.UIValue.ToString();
                                piping.MaxLenth_H = item.m_Actual.UIValue.ToString();
                                break;
                            case CheckType.ODU_IDU_Above_Fall:
                                piping.Odus_Idus_Upper = item.m_Limit.UIValue.ToString();
                                piping.MaxFallHeight_Up = item.m_Actual.UIValue.ToString();
                                break;
                            case CheckType.ODU_IDU_Below_Fall:
                                piping.Odus_Idus_Lower = item.m_Limit.UIValue.ToString();
                                piping.MaxFallHeight_Down = item.m_Actual.UIValue.ToString();
                                break;
                            case CheckType.IDUs_Fall:
                                piping.Idus_Gap = item.m_Limit.UIValue.ToString();
                                piping.idusFallHeight = item.m_Actual.UIValue.ToString();
                                break;
                            case CheckType.MainPipe:
                                piping.MainPipeLength = item.m_Limit.UIValue.ToString();
                                piping.FirstBranchLength = item.m_Actual.UIValue.ToString();
                                break;
                            case CheckType.IDU_NearestBranch:
                                piping.Idus_BranchPipeLength = item.m_Limit.UIValue.ToString();
                                piping.dMaxLengthBetweenIdacAndBranch = item.m_Actual.UIValue.ToString();
                                break;
                            default:
                                break;
                        }
                    }

                    // Totals and branch counts are built the same way for heat recovery.
                    piping.TotalPiping = GetTotalPipeInfo(dictPipe);
                    piping.Branch = GetBranchInfo(heat.m_OutdoorPipingSys.m_obBranch, heat.m_IndoorPipingSys.m_obBranch);
                }
                catch (Exception ex)
                {
                    Console.Write(ex.ToString());
                    throw;
                }
            }
            return piping;
        }

        /// <summary>
        /// Builds the Piping2 layout for water-translator piping. It maps both general checks and
        /// the translator-to-outdoor and translator-to-water-tank length and fall checks. No
        /// try/catch is used; errors reach GetPipingInfoType's logger.
        /// </summary>
        private Piping2 GetPiping2Info(BasePipingSys PipingSys)
        {
            HeatWater_TranslatorPipingSys heat = PipingSys as HeatWater_TranslatorPipingSys;
            Piping2 piping2 = new Piping2();
            piping2.PipeSysType = heat.m_OutdoorPipingSys.m_PipingSysType;
            piping2.PipeType = Pipetype.Piping2;
            List<CuPipe> dictPipe = new List<CuPipe>();
            dictPipe.AddRange(heat.m_IndoorPipingSys.GetAllPipes());
            dictPipe.AddRange(heat.m_OutdoorPipingSys.GetAllPipes());

            piping2.LinePipe = GetCupipeInfo(dictPipe);

            // The check items are read through the base parameter, which is the same object as
            // heat.
            foreach (var item in PipingSys.m_CheckItems)
            {
                switch (item.m_CheckType)
                {
                    case CheckType.TotalActualLength:
                        piping2.iTlength_str = item.m_Limit.UIValue.ToString();
                        piping2.TotalLenth = item.m_Actual.UIValue.ToString();
                        break;
                    case CheckType.ODU_FarestIDU_Actual:
                        piping2.Ouds_Idus_ActualLength = item.m_Limit.UIValue.ToString();
                        piping2.MaxOdusToidus_T = item.m_Actual.UIValue.ToString();
                        break;
                    case CheckType.ODU_FarestIDU_Equival:
                        piping2.Ouds_Idus_EquivalentLength = item.m_Limit.UIValue.ToString();
                        piping2.MaxOdusToidus_F = item.m_Actual.UIValue.ToString();
                        break;

                    // Translator checks: the outdoor-to-translator length and fall, and below, the
                    // translator-to-water-tank length and fall.
                    case CheckType.Translator_ODU:
                        piping2.len_Odus_Translator = item.m_Limit.UIValue.ToString();
                        piping2.dFirstLength = item.m_Actual.UIValue.ToString();
                        break;
                    case CheckType.Translator_ODU_Fall:
                        piping2.fallHei_Odus_Translator = item.m_Limit.UIValue.ToString();
                        piping2.FallHOdusToTranOrGen = item.m_Actual.UIValue.ToString();
                        break;


                    case CheckType.Translator_WaterTank:
                        piping2.len_Translator_waterTank = item.m_Limit.UIValue.ToString();
                        piping2.WaterTankLength = item.m_Actual.UIValue.ToString();
                        break;
                    case CheckType.Translator_WaterTank_Fall:
                        piping2.fallHei_Translator_waterTank = item.m_Limit.UIValue.ToString();
                        piping2.FallHTranOrGenToWtank = item.m_Actual.UIValue.ToString();
                        break;


                    case CheckType.FirstBranch_FarestIDU:
                        // The first-branch limit carries an asterisk in this layout too.
                        piping2.firtBrach_LastIdus = item.m_Limit.UIValue.ToString() + "*";
                        piping2.LenFmFirstBrchToIdus = item.m_Actual.UIValue.ToString();
                        break;
                    case CheckType.ODU_IDU_Above_Fall:
                        piping2.fallHei_Up_Idus_Odus = item.m_Limit.UIValue.ToString();
                        piping2.MaxFallHeight_Up = item.m_Actual.UIValue.ToString();
                        break;
                    case CheckType.ODU_IDU_Below_Fall:
                        piping2.fallHei_Down_Idus_Odus = item.m_Limit.UIValue.ToString();
                        piping2.MaxFallHeight_Down = item.m_Actual.UIValue.ToString();
                        break;
                    case CheckType.IDUs_Fall:
                        piping2.fallHei_Up_Idus_Idus = item.m_Limit.UIValue.ToString();
                        piping2.idusFallHeight = item.m_Actual.UIValue.ToString();
                        break;
                    default:
                        break;
                }
            }
            // Totals and branch counts are built the same way as in the other layouts.
            piping2.TotalPiping = GetTotalPipeInfo(dictPipe);
            piping2.Branch = GetBranchInfo(heat.m_OutdoorPipingSys.m_obBranch, heat.m_IndoorPipingSys.m_obBranch);

            return piping2;
        }

        /// <summary>
        /// Builds the Piping3 layout for water-generator piping that is not of type HW_S2.
        /// Generator checks cover the outdoor unit, the water tank and the first branch, alongside
        /// the general length and fall checks.
        /// </summary>
        private Piping3 GetPiping3Info(BasePipingSys PipingSys)
        {
            HeatWater_GeneratorPipingSys heat = PipingSys as HeatWater_GeneratorPipingSys;
            Piping3 piping3 = new Piping3();
            piping3.PipeSysType = heat.m_OutdoorPipingSys.m_PipingSysType;
            piping3.PipeType = Pipetype.Piping3;
            List<CuPipe> dictPipe = new List<CuPipe>();
            dictPipe.AddRange(heat.m_IndoorPipingSys.GetAllPipes());
            dictPipe.AddRange(heat.m_OutdoorPipingSys.GetAllPipes());

            piping3.LinePipe = GetCupipeInfo(dictPipe);

            // As elsewhere, a repeated check type overwrites the earlier one, and unlisted types
            // are ignored.
            foreach (var item in heat.m_CheckItems)
            {
                switch (item.m_CheckType)
                {
                    case CheckType.TotalActualLength:
                        piping3.iTlength_str = item.m_Limit.UIValue.ToString();
                        piping3.TotalLenth = item.m_Actual.UIValue.ToString();
                        break;
                    case CheckType.ODU_FarestIDU_Actual:
                        piping3.Ouds_Idus_ActualLength = item.m_Limit.UIValue.ToString();
                        piping3.MaxOdusToidus_T = item.m_Actual.UIValue.ToString();
                        break;
                    case CheckType.ODU_FarestIDU_Equival:
                        piping3.Ouds_Idus_EquivalentLength = item.m_Limit.UIValue.ToString();
                        piping3.MaxOdusToidus_F = item.m_Actual.UIValue.ToString();
                        break;

                    case CheckType.FirstBranch_FarestIDU:
                        piping3.firtBrach_LastIdus = item.m_Limit.UIValue.ToString() + "*";
                        piping3.LenFmFirstBrchToIdus = item.m_Actual.UIValue.ToString();
                        break;
                    case CheckType.ODU_IDU_Above_Fall:
                        piping3.fallHei_Up_Idus_Odus = item.m_Limit.UIValue.ToString();
                        piping3.MaxFallHeight_Up = item.m_Actual.UIValue.ToString();
                        break;
                    case CheckType.ODU_IDU_Below_Fall:
                        piping3.fallHei_Down_Idus_Odus = item.m_Limit.UIValue.ToString();
                        piping3.MaxFallHeight_Down = item.m_Actual.UIValue.ToString();
                        break;
                    case CheckType.IDUs_Fall:
                        piping3.fallHei_Up_Idus_Idus = item.m_Limit.UIValue.ToString();
                        piping3.idusFallHeight = item.m_Actual.UIValue.ToString();
                        break;


                    // -gen
                    case CheckType.Generator_ODU_Fall:
                        // Generator checks start here. Fall and length are reported separately for
                        // outdoor-to-generator and generator-to-water-tank.
                        piping3.fallHei_Odus_Generator = item.m_Limit.UIValue.ToString();
                        piping3.FallHOdusToTranOrGen = item.m_Actual.UIValue.ToString();
                        break;
                    case CheckType.Generator_WaterTank_Fall:
                        piping3.fallHei_Generator_waterTank = item.m_Limit.UIValue.ToString();
                        piping3.FallHTranOrGenToWtank = item.m_Actual.UIValue.ToString();
                        break;
                    case CheckType.Generator_ODU:
                        piping3.len_Odus_Generator = item.m_Limit.UIValue.ToString();
                        piping3.LenFmOdusToGenor = item.m_Actual.UIValue.ToString();
                        break;
                    case CheckType.Generator_WaterTank:
                        piping3.len_Generator_waterTank = item.m_Limit.UIValue.ToString();
                        piping3.WaterTankLength = item.m_Actual.UIValue.ToString();
                        break;
                    case CheckType.Generator_FirstBranch:
                        // Length from the generator to the first branch is reported only in this
                        // layout.
                        piping3.len_fistBrch_Generator = item.m_Limit.UIValue.ToString();
                        piping3.LenFrmGatorToFstBrnch = item.m_Actual.UIValue.ToString();
                        break;
                    default:
                        break;
                }
            }
            // Diameter totals and branch counts for this system.
            piping3.TotalPiping = GetTotalPipeInfo(dictPipe);
            piping3.Branch = GetBranchInfo(heat.m_OutdoorPipingSys.m_obBranch, heat.m_IndoorPipingSys.m_obBranch);


            return piping3;
        }

        /// <summary>
        /// Builds the Piping4 layout for water-generator piping of type HW_S2. It adds main-pipe,
        /// nearest-branch and total connected generator length checks to the general ones.
        /// </summary>
        private Piping4 GetPiping4Info(BasePipingSys PipingSys)
        {
            HeatWater_GeneratorPipingSys heat = PipingSys as HeatWater_GeneratorPipingSys;
            Piping4 piping4 = new Piping4();
            piping4.PipeSysType = heat.m_OutdoorPipingSys.m_PipingSysType;
            piping4.PipeType = Pipetype.Piping4;
            List<CuPipe> dictPipe = new List<CuPipe>();
            dictPipe.AddRange(heat.m_IndoorPipingSys.GetAllPipes());
            dictPipe.AddRange(heat.m_OutdoorPipingSys.GetAllPipes());

            piping4.LinePipe = GetCupipeInfo(dictPipe);

            // Same limit and actual mapping; a repeated type overwrites and unlisted types are
            // skipped.
            foreach (var item in heat.m_CheckItems)
            {
                switch (item.m_CheckType)
                {
                    case CheckType.TotalActualLength:
                        piping4.iTlength_str = item.m_Limit.UIValue.ToString();
                        piping4.TotalLenth = item.m_Actual.UIValue.ToString();
                        break;
                    case CheckType.ODU_FarestIDU_Actual:
                        piping4.Ouds_Idus_ActualLength = item.m_Limit.UIValue.ToString();
                        piping4.MaxOdusToidus_T = item.m_Actual.UIValue.ToString();
                        break;
                    case CheckType.ODU_FarestIDU_Equival:
                        piping4.Ouds_Idus_EquivalentLength = item.m_Limit.UIValue.ToString();
                        piping4.MaxOdusToidus_F = item.m_Actual.UIValue.ToString();
                        break;
                    case CheckType.FarestIDU_NearestIDU_From_FirstBranch:
                        piping4.len_farIdus_CloseIdus = item.m_Limit.UIValue.ToString();
                        piping4.IdusLengthGap = item.m_Actual.UIValue.ToString();
                        break;
                    case CheckType.FirstBranch_FarestIDU:
                        // The first-branch limit carries an asterisk here too.
                        piping4.len_firtBrach_LastIdus = item.m_Limit.UIValue.ToString() + "*";
                        piping4.LenFmFirstBrchToIdus = item.m_Actual.UIValue.ToString();
                        break;
                    case CheckType.ODU_IDU_Above_Fall:
                        piping4.fallHei_Up_Idus_Odus = item.m_Limit.UIValue.ToString();
                        piping4.MaxFallHeight_Up = item.m_Actual.UIValue.ToString();
                        break;
                    case CheckType.ODU_IDU_Below_Fall:
                        piping4.fallHei_Down_Idus_Odus = item.m_Limit.UIValue.ToString();
                        piping4.MaxFallHeight_Down = item.m_Actual.UIValue.ToString();
                        break;

                    case CheckType.Generator_ODU_Fall:
                        piping4.fallHei_Odus_Generator = item.m_Limit.UIValue.ToString();
                        piping4.FallHOdusToTranOrGen = item.m_Actual.UIValue.ToString();
                        break;

                    case CheckType.IDUs_Fall:
                        piping4.fallHei_Up_Idus_Idus = item.m_Limit.UIValue.ToString();
                        piping4.idusFallHeight = item.m_Actual.UIValue.ToString();
                        break;
                    case CheckType.MainPipe:
                        piping4.len_first = item.m_Limit.UIValue.ToString();
                        piping4.dFirstLength = item.m_Actual.UIValue.ToString();
                        break;
                    case CheckType.IDU_NearestBranch:
                        piping4.len_idus_closeBranch = item.m_Limit.UIValue.ToString();
                        piping4.dMaxLengthBetweenIdacAndBranch = item.m_Actual.UIValue.ToString();
                        break;
                    // Total length of piping connected to generators. It has a check type of its
                    // own and appears only in this layout.
                    case CheckType.ConnGeneratorTotalLength:
                        piping4.AllGeneratorPipeLength = item.m_Limit.UIValue.ToString();
                        piping4.AllGeneratorLen = item.m_Actual.UIValue.ToString();
                        break;
                    case CheckType.Generator_WaterTank:
                        piping4.len_Generator_waterTank = item.m_Limit.UIValue.ToString();
                        piping4.WaterTankLength = item.m_Actual.UIValue.ToString();
                        break;
                    default:
                        break;
                }
                // These two fields get fixed text on every loop pass. With no check items they are
                // never assigned and keep their defaults.
                piping4.lenRefrigt_Odus_Generator = "未找到";
                piping4.MaxRefrigtOdusToGen_HWat = "未找到";
            }
            // Diameter totals and branch counts, built as in the other layouts.
            piping4.TotalPiping = GetTotalPipeInfo(dictPipe);
            piping4.Branch = GetBranchInfo(heat.m_OutdoorPipingSys.m_obBranch, heat.m_IndoorPipingSys.m_obBranch);

            return piping4;
        }

        /// <summary>
        /// 是否调整模式
        /// </summary>
        /// <returns></returns>
        private bool IsReliefState()
        {
            // Reads the user preference XML, then compares the Current element under SelectTab
            // with the Default element as text. Default is first renamed to Current by replacing
            // every "Default" in its serialized text, attributes and values included. Equal text
            // returns false and any difference returns true. A missing file, SelectTab, Current or
            // Default element throws, and the exception is not caught here.
            string configPath = AppDataPathHelper.GetUserConfigFilePath("PreferenceSetting.xml");

            XDocument doc = XDocument.Load(configPath);
            XElement config = doc.Root;
            XElement current = config.Element("SelectTab").Element("Current");
            XElement Default = config.Element("SelectTab").Element("Default");
            string CString = current.ToString();
            // For example, Default with one child A holding 1 becomes Current with that same
            // child, which matches a Current element whose child A holds 1.
            string DString = Default.ToString().Replace("Default", "Current");
            if (CString == DString)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 获取配管图图片文件路径
        /// </summary>
        /// <returns>配管图图片文件路径</returns>
        private string GetPipeDiagram(BaseVmPiping vmPiping)
        {
            // Renders a piping view model to a JPEG in a temp folder and returns its path. Any
            // failure logs the error and returns an empty string, so the report simply has no
            // piping image.
            string strFilePath = string.Empty;
            try
            {
                // The system temp path normally ends with a separator, so the file name is
                // appended directly. The fallback folder gets a backslash added.
                string strTempPath = System.IO.Path.GetTempPath();
                if (System.IO.Directory.Exists(strTempPath))
                {
                    // A new GUID per call gives each image its own file name. Nothing in this
                    // class deletes these files.
                    strFilePath = strTempPath + Guid.NewGuid().ToString() + ".jpg";
                }
                else
                {
                    strFilePath = AppDataPathHelper.GetTempFolder() + "\\" + Guid.NewGuid().ToString() + ".jpg";
                }

                // The canvas takes the view model's own diagram elements as children.
                System.Windows.Controls.Canvas canvasPipe = InitPipingCanvas(vmPiping);
                try
                {
                    // Saved at 96 DPI, the standard WPF device-independent resolution, so one unit
                    // maps to one pixel.
                    PageCommon.SaveCanvasToImage(canvasPipe, 96, strFilePath);
                }
                finally
                {
                    // Clearing in finally detaches the view model's elements even when saving
                    // throws. A WPF element can belong to only one panel, so this lets them be
                    // added elsewhere later.
                    canvasPipe.Children.RemoveRange(0, canvasPipe.Children.Count);
                }
                canvasPipe = null;
            }
            catch (Exception ex)
            {
                strFilePath = string.Empty;

                VRFCommon.VRFHelper.Logger.Log(VRFCommon.LogType.Error, ex);
            }
            return strFilePath;
        }

        /// <summary>
        /// 获取Canvas
        /// </summary>
        /// <returns>系统的Canvas</returns>
        private System.Windows.Controls.Canvas InitPipingCanvas(BaseVmPiping vmPiping)
        {
            // Builds a fresh canvas from the piping view model. Indoor groups go in first, then
            // outdoor groups, then the main pipe and its diameter and length-and-elbow labels.
            // Children added later are drawn on top, so the main pipe labels end up above the
            // groups.
            System.Windows.Controls.Canvas canvas = new System.Windows.Controls.Canvas();

            foreach (PipingVm.PipingGroup item in vmPiping.m_obInrPipingGroup)
            {
                PageCommon.AddPipingGroup(canvas, item);
            }
            foreach (PipingVm.PipingGroup item in vmPiping.m_obOdrPipingGroup)
            {
                PageCommon.AddPipingGroup(canvas, item);
            }

            // The main pipe and both of its labels are added as separate children. Each is an
            // element owned by the view model, so the caller must remove them once drawing is
            // done.
            canvas.Children.Add(vmPiping.m_MainPipe);
            canvas.Children.Add(vmPiping.m_MainPipe.m_PipingDiameter);
            canvas.Children.Add(vmPiping.m_MainPipe.m_PipingLengthAndElbow);

            return canvas;
        }

        /// <summary>
        /// 获取配线图图片文件路径
        /// </summary>
        /// <returns>配线图图片文件路径</returns>
        private string GetWringDiagram(ProjectSystem ProjSys)
        {
            // Renders one system's wiring diagram to a temp JPEG and returns its path. It picks
            // the file name the same way as the piping diagram, and any failure logs the error and
            // returns an empty string.
            string strFilePath = string.Empty;
            try
            {
                string strTempPath = System.IO.Path.GetTempPath();
                if (System.IO.Directory.Exists(strTempPath))
                {
                    strFilePath = strTempPath + Guid.NewGuid().ToString() + ".jpg";
                }
                else
                {
                    strFilePath = AppDataPathHelper.GetTempFolder() + "\\" + Guid.NewGuid().ToString() + ".jpg";
                }

                // A new wiring view model is built for this system only to draw the diagram.
                // RefreshCanvas fills the empty canvas passed to it.
                VmWring vm = new VmWring(ProjSys);

                System.Windows.Controls.Canvas canvasPipe = new System.Windows.Controls.Canvas();
                vm.RefreshCanvas(canvasPipe);

                // Saved at 96 DPI like the piping diagram. The children are removed only after the
                // save succeeds.
                PageCommon.SaveCanvasToImage(canvasPipe, 96, strFilePath);
                canvasPipe.Children.RemoveRange(0, canvasPipe.Children.Count);
                canvasPipe = null;
            }
            catch (Exception ex)
            {
                strFilePath = string.Empty;
                VRFCommon.VRFHelper.Logger.Log(VRFCommon.LogType.Error, ex);
            }
            return strFilePath;
        }

    }
}
