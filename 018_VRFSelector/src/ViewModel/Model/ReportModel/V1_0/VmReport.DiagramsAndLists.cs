/*
 * Renders the piping, wiring and centralized-control diagrams to JPEG files and builds the unit,
 * control-group and wiring-group data that a report needs. Each diagram is drawn on a new WPF
 * Canvas, saved at 96 dpi to a GUID-named .jpg in the system temp folder (or an app-data temp
 * folder if that folder is missing), and then the canvas is emptied. A render failure is logged
 * and gives an empty path instead of an exception. Static private helpers put proposal rows in
 * order by selector type, then by the series order read from the database, then by capacity.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using VRFCommon;
using VRFCommon.Helper;
using VRFSelector.ViewModel;
using VRFSelectionCanvas;
using VRFProject.BMS;
using VRFProject.Project;
using VRFModel.OutdoorUnit;
using VRFSelector.ViewModel.Model.PipingModel;
using VRFSelector.Common;
using VRFModel.IndoorUnit;
using VRFProject.OutdoorUnit;
using VRFProject.IndoorUnit;

namespace VRFSelector.ViewModel.Model.ReportModel.V1_0
{
    /// <summary>
    /// 报告ViewModel
    /// </summary>
    public partial class VmReport : BaseViewModel
    {
        #region 方法口
        /// <summary>
        /// 获取管路图
        /// </summary>
        /// <param name="vmPiping"></param>
        /// <returns></returns>
        public string GetPipeDiagram(BaseVmPiping vmPiping)
        {
            // Both start empty, so the method returns an empty string if anything in the try block
            // fails.
            string strGuidPath = string.Empty;
            string strTempPath = string.Empty;

            GC.Collect();

            try
            {
                // Path.GetTempPath ends with a directory separator, so plain concatenation gives a
                // valid file path. The fallback branch adds the backslash itself.
                strTempPath = System.IO.Path.GetTempPath();
                if (System.IO.Directory.Exists(strTempPath))
                {
                    strGuidPath = strTempPath + Guid.NewGuid().ToString() + ".jpg";
                }
                else
                {
                    strGuidPath = AppDataPathHelper.GetTempFolder() + "\\" + Guid.NewGuid().ToString() + ".jpg";
                }
                // Indoor groups, outdoor groups and the main pipe are put on one canvas so the
                // whole piping layout is saved as a single image.
                System.Windows.Controls.Canvas objCanvas = InitPipingCanvas(vmPiping);
                try
                {
                    // The image is written at 96 dpi to the GUID path, so each call creates a new
                    // file and never overwrites an earlier diagram.
                    PageCommon.SaveCanvasToImage(objCanvas, 96, strGuidPath);
                }
                finally
                {
                    // The main pipe and its labels belong to the view model, and a WPF element can
                    // have only one parent. Clearing the children in finally releases them even
                    // when saving throws, so the same elements can be placed on another canvas
                    // later.
                    objCanvas.Children.RemoveRange(0, objCanvas.Children.Count);
                }
                objCanvas = null;
            }
            catch (Exception ex)
            {
                // Callers get an empty path instead of an exception. The error goes only to the
                // log.
                strGuidPath = string.Empty;
                VRFHelper.Logger.Log(LogType.Error, ex);
            }

            // This second collection runs after the catch block, so it happens whether or not
            // rendering succeeded.
            GC.Collect();

            return strGuidPath;
        }

        /// <summary>
        /// 初始化管路Canvas
        /// </summary>
        /// <param name="vmPiping">管路viewModel</param>
        /// <returns></returns>
        private System.Windows.Controls.Canvas InitPipingCanvas(BaseVmPiping vmPiping)
        {
            // The canvas is new on every call. Its children are the view model's own elements, so
            // they must be removed before the same piping is drawn anywhere else.
            System.Windows.Controls.Canvas objCanvas = new System.Windows.Controls.Canvas();
            // Indoor groups are added before outdoor groups, and the main pipe and its labels
            // last. When no ZIndex is set, WPF draws later children on top, so the main pipe ends
            // up above both sets of groups.
            foreach (PipingGroup item in vmPiping.m_obInrPipingGroup)
            {
                PageCommon.AddPipingGroup(objCanvas, item);
            }
            foreach (PipingGroup item in vmPiping.m_obOdrPipingGroup)
            {
                PageCommon.AddPipingGroup(objCanvas, item);
            }
            // The diameter and length/elbow labels are separate elements held by the main pipe, so
            // each one is added on its own after the pipe.
            objCanvas.Children.Add(vmPiping.m_MainPipe);
            objCanvas.Children.Add(vmPiping.m_MainPipe.m_PipingDiameter);
            objCanvas.Children.Add(vmPiping.m_MainPipe.m_PipingLengthAndElbow);
            return objCanvas;
        }

        /// <summary>
        /// 获取接线图
        /// </summary>
        /// <param name="ProjSys"></param>
        /// <returns></returns>
        public string GetWringDiagram(ProjectSystem ProjSys)
        {
            string guidPath = string.Empty;
            try
            {
                // The image path is chosen the same way as for the piping diagram: a new GUID in
                // the system temp folder, or in the app-data temp folder if the system one is
                // missing.
                string strTempPath = System.IO.Path.GetTempPath();
                if (System.IO.Directory.Exists(strTempPath))
                {
                    guidPath = strTempPath + Guid.NewGuid().ToString() + ".jpg";
                }
                else
                {
                    guidPath = AppDataPathHelper.GetTempFolder() + "\\" + Guid.NewGuid().ToString() + ".jpg";
                }

                // A wiring view model is built from the given system, and RefreshCanvas fills the
                // new canvas with its drawing before the canvas is saved.
                VmWring objVmWring = new VmWring(ProjSys);
                System.Windows.Controls.Canvas objCanvas = new System.Windows.Controls.Canvas();
                objVmWring.RefreshCanvas(objCanvas);
                PageCommon.SaveCanvasToImage(objCanvas, 96, guidPath);
                // The children are cleared only after a successful save, because this step is
                // inside the try and not in a finally block.
                objCanvas.Children.RemoveRange(0, objCanvas.Children.Count);
                objCanvas = null;
            }
            catch (Exception ex)
            {
                // Any failure, in building the view model, drawing or saving, is logged, and the
                // method returns an empty path.
                guidPath = string.Empty;
                VRFHelper.Logger.Log(LogType.Error, ex);
            }
            return guidPath;
        }
        /// <summary>
        /// 获取集控将Canvas转换为Image
        /// </summary>
        /// <returns></returns>
        public Dictionary<string,string> GetContralDiagram()
        {
            // The result maps the name that the controller returns for each group to its image
            // path.
            Dictionary<string,string> dicGuidPath = new Dictionary<string, string>();
            // The groups come from the report settings' list of selected control groups, and they
            // are processed in that list's order.
            foreach (Guid groupguid in PageConst.ReportViewInfoInfo.SelectControlGroups)
            {
                string picPath = string.Empty;
                string name = string.Empty;
                // Empty GUIDs in the selection are skipped and get no dictionary entry.
                if (groupguid == Guid.Empty)
                {
                    continue;
                }
                else
                {
                    try
                    {
                        string strTempPath = System.IO.Path.GetTempPath();
                        if (System.IO.Directory.Exists(strTempPath))
                        {
                            picPath = strTempPath + Guid.NewGuid().ToString() + ".jpg";
                        }
                        else
                        {
                            picPath = AppDataPathHelper.GetTempFolder() + "\\" + Guid.NewGuid().ToString() + ".jpg";
                        }

                        vm_CenterController centerController = new vm_CenterController();
                        System.Windows.Controls.Canvas canvas = new System.Windows.Controls.Canvas();
                        // A new center-controller view model draws the group onto the canvas and
                        // returns the name that becomes the dictionary key.
                        name = centerController.InitMyDesignerCanvas(canvas, groupguid);
                        PageCommon.SaveCanvasToImage(canvas, 96, picPath);
                        canvas.Children.RemoveRange(0, canvas.Children.Count);
                        canvas = null;
                    }
                    catch (Exception ex)
                    {
                        // If the exception happens before InitMyDesignerCanvas returns, the name
                        // stays string.Empty. The group is then still added, with an empty key and
                        // an empty path.
                        picPath = string.Empty;
                        VRFHelper.Logger.Log(LogType.Error, ex);
                    }
                    // Dictionary.Add throws on a repeated key, so two groups with the same
                    // returned name, or two that both fail early, make this method throw.
                    dicGuidPath.Add(name, picPath);
                }
            }
            return dicGuidPath;
        }

        /// <summary>
        /// Builds one ReportControlGroup for each non-empty selected control-group GUID, in
        /// selection order, and adds the indoor units that every system in the current project
        /// assigns to that group.
        /// </summary>
        public List<ReportControlGroup> GetControlGroupInfo()
        {
            List<ReportControlGroup> Groups = new List<ReportControlGroup>();
            foreach (Guid groupGuid in PageConst.ReportViewInfoInfo.SelectControlGroups)
            {
                if (groupGuid == Guid.Empty)
                {
                    continue;
                }
                ReportControlGroup group = new ReportControlGroup();
                // The current project is read again on each loop pass from the shared project
                // helper, not from the class's project field.
                Project proj = PageConst.ProjectHelper.GetCurrProject();
                // If no control group in the project has this GUID, the ReportControlGroup is
                // still added at the end, with none of its fields set.
                ControlGroup control = proj.m_CentralizedControl.m_obControlGroups.FirstOrDefault(item => item.m_GuidSelf == groupGuid);
                if (control!=null)
                {
                    group.m_Guid = control.m_GuidSelf;
                    group.m_GroupName = control.m_GroupName;
                    // A "/" placeholder is shown when the group has no global controller.
                    // Otherwise the controller's customer model name is used.
                    group.m_ControlName = control.m_GlobalController == null ? "/" : control.m_GlobalController.m_strModelCustomer;

                    foreach (ProjectSystem sys in proj.m_ProjectSystem)//循环工程内每个系统拿到对应控制组定义的内机List
                    {
                        // Systems that assign no indoor units to this group are skipped. A group
                        // that spans several systems gets one SetGroupSysInfo call per matching
                        // system.
                        if (sys.m_CtrlGroupIDUInfo.Count == 0 || !sys.m_CtrlGroupIDUInfo.ContainsKey(groupGuid))
                        {
                            continue;
                        }
                        // This takes the indoor-unit list that the system keeps under this group
                        // GUID. The ContainsKey check above makes sure the entry exists.
                        List<IDUInfo> iduInfos = sys.m_CtrlGroupIDUInfo.First(item => item.Key == groupGuid).Value;
                        // Each call passes the system's outdoor name, its full indoor list and its
                        // selector type along with the group's own indoor units.
                        group.SetGroupSysInfo(sys.m_ODUName, iduInfos, sys.m_SysIDU, sys.m_SelectorType);
                    }
                }
                // The group is added whether or not any system matched, so the output has one
                // entry per non-empty selected GUID.
                Groups.Add(group);
            }
            return Groups;
        }

        /// <summary>
        /// Goes through every wiring group of the class's project and keeps only the indoor units
        /// whose system GUID is in sysGuid. Each kept unit is tagged with the outdoor name of its
        /// system.
        /// </summary>
        public List<ReportWiringGroup> GetWiringGroupInfo(List<Guid> sysGuid)
        {
            List<ReportWiringGroup> Groups = new List<ReportWiringGroup>();
            foreach (WringGroup group in project.m_WringControl.m_obWringGroups)
            {
                ReportWiringGroup wiringGroup = new ReportWiringGroup();
                wiringGroup.m_Guid = group.m_GuidSelf;
                wiringGroup.m_ControllerName = group.m_GroupName;
                // The controller model is read from the group's wiring controller without a null
                // check, so every group here needs one.
                wiringGroup.m_ControllerModel = group.m_WringController.m_ModelCustomer;

                foreach (WG_IDU idu in group.m_IDUs)
                {
                    // Units from systems not listed in sysGuid are ignored. With an empty list, no
                    // unit matches and the result is empty.
                    if (sysGuid.Contains(idu.m_GuidSys))
                    {
                        // The system is looked up by the unit's system GUID so that its outdoor
                        // name can be shown next to the unit.
                        ProjectSystem sys = project.m_ProjectSystem.FirstOrDefault(item => item.m_GuidSelf == idu.m_GuidSys);
                        wiringGroup.AddGroupIDUInfo(idu, sys.m_ODUName);
                    }
                }
                // Groups whose m_GroupSysInfo is still empty after the loop are left out of the
                // result.
                if (wiringGroup.m_GroupSysInfo.Count!=0)
                {
                    Groups.Add(wiringGroup);
                }
            }
            return Groups;
        }

        /// <summary>
        /// Fills the caller's two lists with unit rows from the systems whose GUIDs are in sysid.
        /// Each row counts identical units. Whatever the lists held before is cleared first, so
        /// callers can reuse them.
        /// </summary>
        public void GetUnitlist(List<ModelUnits> ODUs, List<ModelUnits> IDUs, List<Guid> sysid)
        {
            ODUs.Clear();
            IDUs.Clear();
            // Systems are visited in project order, so row numbers follow that order. Systems of
            // any selector type other than VRF, Umatch and RoofTop add nothing.
            foreach (ProjectSystem system in project.m_ProjectSystem)
            {
                if (sysid.Contains(system.m_GuidSelf))
                {
                    if (system.m_SelectorType == SelectorType.VRF)
                    {
                        // VRF outdoor rows are keyed by model, system name and series. The same
                        // model in two systems gives two rows, but a repeated module inside one
                        // system raises that row's count.
                        foreach (BasicUnit odu in system.m_ODUInfo.m_obBasicUnits)
                        {
                            // This is a find-or-create step: the first match has its count
                            // increased, otherwise a new row is added.
                            int count = ODUs.Count(item => item.Model == odu.m_strModel && item.SystemName == system.m_ODUName && item.SeriesID==odu.m_iSeriesID);
                            if (count > 0)
                            {
                                ModelUnits units = ODUs.First(item => item.Model == odu.m_strModel && item.SystemName == system.m_ODUName && item.SeriesID == odu.m_iSeriesID);
                                units.Counts++;
                            }
                            else
                            {
                                // Num is the row's 1-based position at the time it is created.
                                // Guid_sys holds the GUID of the first unit that created the row,
                                // not the system's GUID.
                                ModelUnits units = new ModelUnits()
                                {
                                    m_SelectorType = system.m_SelectorType,
                                    Counts = 1,
                                    Guid_sys = odu.m_GuidSelf,
                                    IsCheck = false,
                                    Model = odu.m_strModel,
                                    ModelCustomer = odu.m_strModelCustomer,
                                    Frequence = odu.m_ElectricSource.Frequence.ToString(),
                                    SystemName = system.m_ODUName,
                                    Num = ODUs.Count + 1,
                                    SeriesID=odu.m_iSeriesID,
                                    IsVALVAFENWater=odu.m_ODUType.m_SeriesType==VRFModel.Enum.ODUSeriesType.Water
                                };
                                ODUs.Add(units);
                            }
                        }
                        // VRF indoor rows are keyed only by model and series, without the system
                        // name, so the same model in different systems is merged into one row.
                        foreach (SystemIDU idu in system.m_SysIDU)
                        {
                            // Indoor units of type FreshAir_D are left out of the VRF indoor list
                            // entirely.
                            if (idu.m_IDUInfo.m_IDUType == VRFModel.Enum.IDUType.FreshAir_D)
                                continue;
                            #region 组合模块机
                            // An AHU whose model contains '+' is a combined module. Each part is
                            // counted as its own indoor model.
                            if (idu.m_IDUInfo.m_IDUType == VRFModel.Enum.IDUType.AHU && idu.m_IDUInfo.m_strModel.Contains("+"))
                            {
                                // The customer model string is split the same way, and its parts
                                // are matched to the model parts by index.
                                string[] strModels = idu.m_IDUInfo.m_strModel.Split('+');
                                string[] strModelc = idu.m_IDUInfo.m_strModelCustomer.Split('+');
                                // For example, "A+B" followed by "A+C" gives rows A (count 2), B
                                // (count 1) and C (count 1).
                                for (int j = 0; j < strModels.Count(); j++)
                                {
                                    // Each part is looked up by its own model name and the AHU's
                                    // series, so a part can merge with a plain indoor unit of the
                                    // same model.
                                    int counts = IDUs.Count(item => item.Model == strModels[j]&&item.SeriesID==idu.m_IDUInfo.m_iSeriesID);
                                    if (counts > 0)
                                    {
                                        ModelUnits units = IDUs.First(item => item.Model == strModels[j] && item.SeriesID == idu.m_IDUInfo.m_iSeriesID);
                                        units.Counts++;
                                    }
                                    else
                                    {
                                        ModelUnits units = new ModelUnits()
                                        {
                                            m_SelectorType = system.m_SelectorType,
                                            Counts = 1,
                                            Guid_sys = idu.m_GuidSelf,
                                            IsCheck = false,
                                            Model = strModels[j],
                                            ModelCustomer = strModelc[j],
                                            Num = IDUs.Count + 1,
                                            Frequence = idu.m_IDUInfo.m_ElectricSource.Frequence.ToString(),
                                            SeriesID = idu.m_IDUInfo.m_iSeriesID,
                                            m_ParameterType = ParametersLogic.GetIDUParameterType(idu.m_IDUInfo.m_iSeriesID, SelectorType.VRF),
                                            m_IsMetric= idu.m_IDUInfo.m_IDUSeriesType.m_IsMetric
                                        };
                                        // The interface types depend on the parameter type just
                                        // set on the row and on the unit's metric flag, so this
                                        // call has to come after the row is built.
                                        units.m_interfaceTypes = ParametersLogic.GetParameterInterfaces(units.m_ParameterType, idu.m_IDUInfo.m_IDUSeriesType.m_IsMetric);
                                        IDUs.Add(units);
                                    }
                                }
                            }
                            #endregion
                            else
                            {
                                // Ordinary VRF indoor units use the same find-or-create logic,
                                // keyed by the full model and the series.
                                int count = IDUs.Count(item => item.Model == idu.m_IDUInfo.m_strModel && item.SeriesID == idu.m_IDUInfo.m_iSeriesID);
                                if (count > 0)
                                {
                                    ModelUnits units = IDUs.First(item => item.Model == idu.m_IDUInfo.m_strModel && item.SeriesID == idu.m_IDUInfo.m_iSeriesID);
                                    units.Counts++;
                                }
                                else
                                {
                                    ModelUnits units = new ModelUnits()
                                    {
                                        m_SelectorType = system.m_SelectorType,
                                        Counts = 1,
                                        Guid_sys = idu.m_GuidSelf,
                                        IsCheck = false,
                                        Model = idu.m_IDUInfo.m_strModel,
                                        ModelCustomer = idu.m_IDUInfo.m_strModelCustomer,
                                        Num = IDUs.Count + 1,
                                        Frequence = idu.m_IDUInfo.m_ElectricSource.Frequence.ToString(),
                                        SeriesID = idu.m_IDUInfo.m_iSeriesID,
                                        m_ParameterType = ParametersLogic.GetIDUParameterType(idu.m_IDUInfo.m_iSeriesID, SelectorType.VRF),
                                        m_IsMetric = idu.m_IDUInfo.m_IDUSeriesType.m_IsMetric
                                    };
                                    units.m_interfaceTypes = ParametersLogic.GetParameterInterfaces(units.m_ParameterType, idu.m_IDUInfo.m_IDUSeriesType.m_IsMetric);
                                    IDUs.Add(units);
                                }
                            }
                        }
                    }
                    else if (system.m_SelectorType == SelectorType.Umatch)
                    {
                        // An Umatch system has one outdoor unit, taken from m_ODUInfo instead of
                        // from a list of basic units.
                        BaseODUInfo odu = system.m_ODUInfo;
                        // The count from this outdoor lookup is kept in counts, which is then
                        // reused for each indoor lookup below.
                        int counts = ODUs.Count(item => item.Model == odu.m_strModel && item.SystemName == system.m_ODUName && item.SeriesID == odu.m_iSeriesID);
                        if (counts > 0)
                        {
                            ModelUnits units = ODUs.First(item => item.Model == odu.m_strModel && item.SystemName == system.m_ODUName && item.SeriesID == odu.m_iSeriesID);
                            units.Counts++;
                        }
                        else
                        {
                            // The related indoor model is taken from the system's first indoor
                            // unit, so an Umatch system needs at least one indoor unit at this
                            // point.
                            ModelUnits units = new ModelUnits()
                            {
                                m_SelectorType = system.m_SelectorType,
                                Counts = 1,
                                Guid_sys = odu.m_GuidSelf,
                                IsCheck = false,
                                Model = odu.m_strModel,
                                ModelCustomer = odu.m_strModelCustomer,
                                Frequence = odu.m_ElectricSource.Frequence.ToString(),
                                SystemName = system.m_ODUName,
                                Num = ODUs.Count + 1,
                                SeriesID = odu.m_iSeriesID,
                                RelativeUnitModel = system.m_SysIDU[0].m_IDUInfo.m_strModel,
                                RelativeUnitModelCustomer = system.m_SysIDU[0].m_IDUInfo.m_strModelCustomer
                            };
                            ODUs.Add(units);
                        }
                        // Umatch indoor rows include the system name in their key, unlike VRF
                        // indoor rows, so they are never merged across systems.
                        foreach (SystemIDU idu in system.m_SysIDU)
                        {
                            // Each indoor unit's info is cast to UmatchIDU so that the outdoor
                            // unit paired with it can be read for the related-model columns.
                            UmatchIDU IDUinfo = idu.m_IDUInfo as UmatchIDU;
                            counts = IDUs.Count(item => item.Model == IDUinfo.m_strModel && item.SystemName == system.m_ODUName && item.SeriesID == IDUinfo.m_iSeriesID);
                            if (counts > 0)
                            {
                                ModelUnits units = IDUs.First(item => item.Model == IDUinfo.m_strModel && item.SystemName == system.m_ODUName && item.SeriesID == IDUinfo.m_iSeriesID);
                                units.Counts++;
                            }
                            else
                            {
                                // Each Umatch indoor row points back to the outdoor unit paired
                                // with it through the RelativeUnitModel fields.
                                ModelUnits units = new ModelUnits()
                                {
                                    m_SelectorType = system.m_SelectorType,
                                    Counts = 1,
                                    Guid_sys = IDUinfo.m_GuidSelf,
                                    IsCheck = false,
                                    Model = IDUinfo.m_strModel,
                                    ModelCustomer = IDUinfo.m_strModelCustomer,
                                    Num = IDUs.Count + 1,
                                    Frequence = IDUinfo.m_ElectricSource.Frequence.ToString(),
                                    SystemName = system.m_ODUName,
                                    SeriesID = IDUinfo.m_iSeriesID,
                                    RelativeUnitModel = IDUinfo.m_UmatchODUInfo.m_strModel,
                                    RelativeUnitModelCustomer = IDUinfo.m_UmatchODUInfo.m_strModelCustomer
                                };
                                IDUs.Add(units);
                            }
                        }
                    }
                    else if (system.m_SelectorType == SelectorType.RoofTop)
                    {
                        // RoofTop systems add indoor rows only, with no outdoor row. These rows
                        // are keyed by model, system name and series.
                        foreach (SystemIDU idu in system.m_SysIDU)
                        {
                            int count = IDUs.Count(item => item.Model == idu.m_IDUInfo.m_strModel && item.SystemName == system.m_ODUName && item.SeriesID == idu.m_IDUInfo.m_iSeriesID);
                            if (count > 0)
                            {
                                ModelUnits units = IDUs.First(item => item.Model == idu.m_IDUInfo.m_strModel && item.SystemName == system.m_ODUName && item.SeriesID == idu.m_IDUInfo.m_iSeriesID);
                                units.Counts++;
                            }
                            else
                            {
                                ModelUnits units = new ModelUnits()
                                {
                                    m_SelectorType = system.m_SelectorType,
                                    Counts = 1,
                                    Guid_sys = idu.m_GuidSelf,
                                    IsCheck = false,
                                    Model = idu.m_IDUInfo.m_strModel,
                                    ModelCustomer = idu.m_IDUInfo.m_strModelCustomer,
                                    Num = IDUs.Count + 1,
                                    Frequence = idu.m_IDUInfo.m_ElectricSource.Frequence.ToString(),
                                    SystemName = system.m_ODUName,
                                    SeriesID = idu.m_IDUInfo.m_iSeriesID
                                };
                                IDUs.Add(units);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This static field starts as null, and no method here assigns it.
        /// </summary>
        public static VmReport instance =null;
        #endregion

        #region private Fuc
        /// <summary>
        /// 系统排序
        /// </summary>
        /// <param name="Units"></param>
        /// <returns></returns>
        private static List<ProposalBasicInfo> SortUnits(List<ProposalBasicInfo> Units)
        {
            // Orders proposal rows by selector type, then by series, then by capacity. Units is
            // changed in place: each handled row is removed from it.
            List<ProposalBasicInfo> ReturnUnits = new List<ProposalBasicInfo>();
            // The enum values are walked in declaration order. For each selector type, its outdoor
            // rows come before its indoor rows.
            foreach (SelectorType selectType in Enum.GetValues(typeof(SelectorType)))
            {
                // RoofTop outdoor rows are not sorted here. They stay in Units and are appended at
                // the end.
                if (selectType != SelectorType.RoofTop)
                {
                    // This check looks at "ODU" rows of any selector type. The FindAll inside it
                    // then keeps only the current type.
                    if (Units.Exists(item => item.m_models == "ODU"))
                    {
                        // Series category 1 is passed for outdoor rows and 2 for indoor rows.
                        // SortSeries compares these codes with the type field of the database
                        // series records.
                        ReturnUnits.AddRange(SortSeries(Units.FindAll(item => item.m_models == "ODU" && item.m_SelectorType == selectType), 1, selectType));
                        // Every outdoor row of this type is removed from Units, including rows
                        // that SortSeries did not return because their series is not listed in the
                        // database.
                        Units.RemoveAll(item => item.m_models == "ODU" && item.m_SelectorType == selectType);
                    }
                }
                // Unlike outdoor rows, indoor rows are sorted for every selector type, RoofTop
                // included.
                if (Units.Exists(item => item.m_models == "IDU"))
                {
                    ReturnUnits.AddRange(SortSeries(Units.FindAll(item => item.m_models == "IDU" && item.m_SelectorType == selectType), 2, selectType));
                    Units.RemoveAll(item => item.m_models == "IDU" && item.m_SelectorType == selectType);
                }
            }
            // Rows whose m_models is neither "ODU" nor "IDU", plus RoofTop outdoor rows, are
            // appended last in their original order.
            ReturnUnits.AddRange(Units);
            return ReturnUnits;
        }
        /// <summary>
        /// 系列排序
        /// </summary>
        /// <param name="Units"></param>
        /// <param name="T"></param>
        /// <returns></returns>
        private static List<ProposalBasicInfo> SortSeries(List<ProposalBasicInfo> Units, int T, SelectorType SelectorType)
        {
            // Builds a new list whose groups follow the order of the database series records for
            // this category and selector type.
            List<ProposalBasicInfo> ReturnUnits = new List<ProposalBasicInfo>();
            List<ProposalBasicInfo> SeriesUnits = null;
            List<VRFDataBase.OIDUSeries>sData = new List<VRFDataBase.OIDUSeries>();
            VRFDataBase.DBSeriersHelper objDBSeriersHelper = VRFDataBase.DBSeriersHelper.GetInstance();
            
            // Only series records whose type matches T and whose selector type matches the
            // argument decide the order.
            sData = objDBSeriersHelper.GetSeriesData().FindAll(item => item.type == T && item.selectorType == SelectorType);//获取跟机UI中产品类型的顺序
            // Units whose series ID matches no database record are not added to the result.
            foreach (VRFDataBase.OIDUSeries item in sData)
            {
                if (Units.Exists(items => items.m_seriesID == item.seriesID))
                {
                    // All units of one series are taken together, so the output is grouped by
                    // series in database order.
                    SeriesUnits = Units.FindAll(items => items.m_seriesID == item.seriesID);
                    // Removing them from Units means that a series ID listed twice in the database
                    // can add its units only once.
                    Units.RemoveAll(items => items.m_seriesID == item.seriesID);
                    // A group with a single unit needs no capacity sort.
                    if (SeriesUnits.Count > 1)
                    {
                        SeriesUnits = SortUnitsByrate(SeriesUnits);
                    }
                    ReturnUnits.AddRange(SeriesUnits);
                }
            }
            return ReturnUnits;
        }
        /// <summary>
        /// 按能力排序
        /// </summary>
        private static List<ProposalBasicInfo> SortUnitsByrate(List<ProposalBasicInfo> Units)
        {
            List<ProposalBasicInfo> ReturnUnits = new List<ProposalBasicInfo>();
            // Each SortList holds a unit's original position and its capacity, so units can be
            // reordered through their indexes.
            List<SortList> Listall = new List<SortList>();
            List<SortList> NewList = new List<SortList>();
            SortList list;
            // IndexOf gives the first position where an equal item appears, and that position is
            // used later to fetch the unit back.
            foreach (ProposalBasicInfo item in Units)
            {
                list = new SortList();
                list.index = Units.IndexOf(item);
                list.volume = item.Capa;
                Listall.Add(list);
            }
            // Each pass takes the smallest remaining capacity, so NewList ends up in ascending
            // order. For example, capacities 5, 3, 7 come out as 3, 5, 7.
            while (Listall.Count > 0)
            {
                list = new SortList();
                // The first entry is the starting candidate, and slot 0 keeps it for the whole
                // scan.
                list = Listall[0];
                // Whenever the candidate is greater than or equal to an entry, the two are
                // swapped. The candidate ends as the minimum, and the starting entry is put back
                // into the slot where the swap happened.
                for (int i = 0; i < Listall.Count; i++)
                {
                    // Because the test uses >=, among equal capacities the later one wins. Three
                    // units of equal capacity a, b, c therefore come out as c, b, a.
                    if (list.volume >= Listall[i].volume)
                    {
                        SortList tempList = new SortList();
                        tempList = list;
                        list = Listall[i];
                        Listall[i] = tempList;
                    }
                }
                // The minimum is taken out. The list still holds the starting entry twice, once in
                // slot 0 and once where it was swapped in.
                NewList.Add(list);
                // SortList does not override Equals, so Remove compares references and drops the
                // slot-0 copy. This leaves each remaining entry exactly once.
                Listall.Remove(Listall[0]);
            }
            // The sorted index list is mapped back to the units to build the result.
            Listall = NewList;
            foreach (SortList item in Listall)
            {
                ReturnUnits.Add(Units[item.index]);
            }
            return ReturnUnits;
        }

        /// <summary>
        /// Groups report systems as VRF, then Umatch, then RoofTop, keeping the input order inside
        /// each group.
        /// </summary>
        private static List<ReportSys> SortSys(List<ReportSys> sys)
        {
            List<ReportSys> Returnsys = new List<ReportSys>();
            // Each FindAll is followed by RemoveAll, so the input list is emptied of these three
            // types. Systems of any other type stay in sys and are not in the result.
            Returnsys.AddRange(sys.FindAll(item => item.m_SelectorType == SelectorType.VRF));
            sys.RemoveAll(item => item.m_SelectorType == SelectorType.VRF);
            Returnsys.AddRange(sys.FindAll(item => item.m_SelectorType == SelectorType.Umatch));
            sys.RemoveAll(item => item.m_SelectorType == SelectorType.Umatch);
            Returnsys.AddRange(sys.FindAll(item => item.m_SelectorType == SelectorType.RoofTop));
            sys.RemoveAll(item => item.m_SelectorType == SelectorType.RoofTop);
            return Returnsys;
        }
        #endregion

        #region InnerClass
        /// <summary>
        /// Maps an indoor unit to its proposal category from its indoor type. Types not listed
        /// below fall back to IDU.
        /// </summary>
        public ProposalType GetIDUProposalType(SystemIDU idu)
        {
            switch (idu.m_IDUInfo.m_IDUType)
            {
                // FreshAir_X and FreshAir_D are handled the same way: the series flag decides
                // between ERV and FAP.
                case VRFModel.Enum.IDUType.FreshAir_X:
                case VRFModel.Enum.IDUType.FreshAir_D:
                    // string.Contains does an ordinal, case-sensitive match, so only the exact
                    // text "ERV" in the series flag gives ERV.
                    if (idu.m_IDUInfo.m_strSeriesFlag.Contains("ERV"))
                    {
                        return ProposalType.ERV;
                    }
                    return ProposalType.FAP;

                case VRFModel.Enum.IDUType.AHU:
                    return ProposalType.AHUKIT;

                case VRFModel.Enum.IDUType.HSM:
                    return ProposalType.HSM;

                default:
                    return ProposalType.IDU;
            }
        }
        #endregion
    }

    /// <summary>
    /// Pairs a unit's original list index with its capacity. SortUnitsByrate moves these objects by
    /// reference, and its Remove call relies on reference equality.
    /// </summary>
    public class SortList
    {
        /// <summary>
        /// 位置
        /// </summary>
        public int index { get; set; }
        /// <summary>
        /// 选择能力
        /// </summary>
        public double volume { get; set; }
    }
}
