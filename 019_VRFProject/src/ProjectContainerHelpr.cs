/*
 * Holds the single open project for the application and the load, save and upgrade steps that run
 * on it. OpenProject reads a serialized Project, checks its area against the database, installs
 * it, and then runs a fixed chain of Update methods that fill in data older files may lack or may
 * hold stale: images, series types, control groups, wiring containers, controller data, piping
 * diameter states, series flags and piping types. Every Update method reads database helpers keyed
 * by the project's own area and frequency. If any step fails, the previous project and design mode
 * are put back. Other classes reach the project through GetInstance and GetCurrProject, so the
 * open project is shared state across the program.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using VRFCommon;
using VRFCommon.Units;
using VRFDataBase;
using VRFModel.BMS;
using VRFModel.Common;
using VRFModel.Enum;
using VRFModel.IndoorUnit;
using VRFModel.OutdoorUnit;
using VRFModel.Piping;
using VRFProject.BMS;
using VRFProject.IndoorUnit;
using VRFProject.OutdoorUnit;
using VRFProject.Piping;
using VRFProject.Project;

namespace VRFProject
{
    /// <summary>
    /// Singleton wrapper around the current Project; the private constructor makes GetInstance the
    /// only way to get an instance.
    /// </summary>
    public class ProjectContainerHelpr : VRFModel.Common.BaseModel, iProjectContainerHelpr
    {
        private ProjectContainerHelpr()
        {
        }
        /// <summary>
        /// Created lazily by GetInstance; there is no locking, so the first call is expected to
        /// come from a single thread.
        /// </summary>
        private static ProjectContainerHelpr Instance { get; set; }

        private string _ProjectFileName;
        private Project.Project _Project;
        
        /// <summary>
        /// Holds only the name part of the last opened or saved path, not its directory, because
        /// OpenProject and SaveProject store FileInfo.Name.
        /// </summary>
        private string m_ProjectFileName
        {
            get { return _ProjectFileName; }
            set
            {
                _ProjectFileName = value;
            }
        }
        /// <summary>
        /// Set through UpdateProper from BaseModel rather than by plain assignment, unlike the file
        /// name field above.
        /// </summary>
        private Project.Project m_Project
        {
            get { return _Project; }
            set
            {
                UpdateProper(ref _Project, value, "m_Project");
            }
        }
        public static ProjectContainerHelpr GetInstance()
        {
            if (Instance == null)
            {
                Instance = new ProjectContainerHelpr();
            }
            return Instance;
        }

        public void ClearProject()
        {
            m_Project = null;
        }

        public Project.Project GetCurrProject()
        {
            return m_Project;
        }

        /// <summary>
        /// Starts an unsaved project, so the file name is cleared and the caller's context becomes
        /// the project's area, frequency and settings.
        /// </summary>
        public void NewProject(ProjectContext Context)
        {
            m_ProjectFileName = string.Empty;
            m_Project = new Project.Project();
            m_Project.m_ProjectContext = Context;
        }

        /// <summary>
        /// Runs in two phases. The first deserializes the file and maps any failure to message code
        /// W20035, except the area check's own code W20030. The second upgrades the loaded project,
        /// and on any failure it restores the earlier project and design mode before rethrowing.
        /// </summary>
        public void OpenProject(string path)
        {
            FileInfo file = new FileInfo(path);
            m_ProjectFileName = file.Name;
            // Kept so the catch at the end can roll back to the project and design mode that were
            // active before this call.
            Project.Project previous = m_Project;
            SelectionDesignMode previousMode = SoftwareHelper.GetInstance().m_SelectionDesignMode;
            try
            {
                Project.Project project = FileUtility.SerializeHelper.DeserizlizeObj<Project.Project>(path);
                // Set on the freshly loaded object before it becomes the current project.
                project.m_CanvasUISettingModel.IsOpen = true;

                List<AreaVM> areaList = new List<AreaVM>();

                int rowCnt;
                DBAreaHelper helper = DBAreaHelper.Init();
                // All() is true only when no database area ID matches the project's area, so a
                // file saved for an area the database does not list is rejected. An empty area
                // list also counts as no match.
                if (helper.GetArea(out  rowCnt).All(x =>project.m_ProjectContext.m_Area != (VRFModel.Enum.Area)x.Area_ID))
                {
                    throw new Exception("W20030");
                }
                // Assigned only after the area check passes, so a failed read leaves the earlier
                // project in place.
                m_Project = project;
            }
            catch (Exception ex)
            {
                // Lets the area code W20030 pass through unchanged; deserialization or any other
                // error becomes the generic code W20035.
                if (ex.Message == "W20030")
                { throw ex; }
                throw new Exception("W20035");
            }

            try
            {
                //设置工程的机型类型，防止保存前修改了机型类型，打开工程时用工程保存的机型类型与当前全局机型不符
                if (m_Project.m_SelectorType != SelectorType.Umatch)
                {
                    foreach (OutdoorUnit.ProjectSystem system in m_Project.m_ProjectSystem)
                    {
                        system.m_SelectorType = m_Project.m_SelectorType;
                    }
                }
                // The global design mode is taken from the file so that the following updates and
                // later saves use the mode the project was built with.
                SoftwareHelper.GetInstance().m_SelectionDesignMode = m_Project.m_SelectionDesignMode;
                //用工程保存的Area和Freq判断，防止保存后修改了area和freq，读取出现问题
                DBODUSeriesHelper oduSeriesHelper = DBODUSeriesHelper.GetInstance(m_Project.m_ProjectContext.m_Area, m_Project.m_ProjectContext.m_Freq);
                // Clears and reloads the series table of the helper for the project's saved area
                // and frequency, so the series lookups in the update steps below read data for
                // this project rather than an earlier one.
                oduSeriesHelper.m_dicODUSeries.Clear();
                oduSeriesHelper.GetAllODUSeriesForCurrArea();

                // Must run after m_Project is set, because UpdateProject and UpdateSystemPiping
                // read the current project rather than the local variable.
                UpdateProject();
                try
                {
                    UpdateSeriesFlagName(m_Project);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                UpdatePipingType(m_Project);

                // Comes last of the upgrades because it reads the available diameters from the
                // piping diameter states that UpdateProject may have just created.
                UpdateSystemPiping(m_Project);

                m_Project.GetProjectChanged();
            }
            catch
            {
                // The file name field set at the top is left as it is; only the project and the
                // design mode are rolled back.
                m_Project = previous;
                SoftwareHelper.GetInstance().m_SelectionDesignMode = previousMode;
                throw;
            }

        }

        //更新工程文件中的机种以及室外机硬配置
        private void UpdateProject()
        {
            // The order matters: UpdateGlobalControlGroupIDList creates a missing m_WringSys,
            // which UpdateWiringConterllerGroup then dereferences, and that method creates a
            // missing m_WringControl before UpdateControllerImage walks its groups.
            UpdateIDUImg(m_Project);

            UpdateSeriesType(m_Project);

            UpdateGlobalControlGroupIDList(m_Project);
            UpdateCentralControlGroupIDUList(m_Project);
            UpdateWiringConterllerGroup(m_Project);

            UpdateControllerImage(m_Project);

            if (m_Project.m_pipingDiaStates == null)
            {
                // Built only when the file has no diameter states, so states that were saved in
                // the file are kept as they are.
                UpdateProjectPipingDiaStates(m_Project);
            }

            // Called with the default IsUpdate of false, so it changes no customer model fields at
            // this point.
            UpdateProjectUnitModel();
        }

        //增加(所属区域、建筑、楼层、房间、边界图层、辅助标注图层)
        public void InitBuildTree(string buildName, string floorName, string roomName, string defLayerName, string toolLayerName)
        {
            // Passes straight through to the current project, so a project must already be created
            // or opened.
            m_Project.InitBuildTree(buildName, floorName, roomName, defLayerName, toolLayerName);
        }

        public void InitNotConnectFloor(string NotConnectDevcie)
        {
            m_Project.InitNotConnectFloor(NotConnectDevcie);
        }

        public void EditProjectInfo(ProjectContext Context)
        {
            m_Project.m_ProjectContext = Context;
        }

        /// <summary>
        /// Copies the global design mode and the text of ver.txt in the application base directory
        /// into the project before serializing, so a reopened file carries both. Any failure,
        /// including a missing ver.txt, is logged and then rethrown to the caller.
        /// </summary>
        public void SaveProject(string path)
        {
            try
            {
                FileInfo file = new FileInfo(path);
                m_ProjectFileName = file.Name;

                m_Project.m_SelectionDesignMode = SoftwareHelper.GetInstance().m_SelectionDesignMode;
                m_Project.m_ProjectContext.m_ProjectInfo.CurrentVersion = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,"ver.txt"));
                FileUtility.SerializeHelper.SerializeObjectToFile(path, m_Project);
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
                throw;
            }
        }

        /// <summary>
        /// Writes to the stored name, which holds no directory, so FileInfo and the serializer
        /// resolve it against the process's current directory.
        /// </summary>
        public void SaveAsProject()
        {
            SaveProject(m_ProjectFileName);
        }

        /// <summary>
        /// Throws InvalidOperationException when no project is loaded instead of returning a
        /// default area; GetCurrFreq below follows the same rule.
        /// </summary>
        public Area GetCurrArea()
        {
            if (m_Project != null)
            {
                return m_Project.m_ProjectContext.m_Area;
            }
            else
            {
                throw new InvalidOperationException();
            }
        }

        public FrequenceType GetCurrFreq()
        {
            if (m_Project != null)
            {
                return m_Project.m_ProjectContext.m_Freq;
            }
            else
            {
                throw new InvalidOperationException();
            }
        }


        /// <summary>
        /// Has no null check, so calling it with no project open fails on the dereference.
        /// </summary>
        public CalcSetting GetCalcSetting()
        {
            return m_Project.m_ProjectContext.m_CalcSetting;
        }

        /// <summary>
        /// 更新工程中室内机的图片
        /// </summary>
        /// <param name="proj"></param>
        public void UpdateIDUImg(Project.Project proj)
        {
            // For each IDU in each system, the image is taken from the first series entry found
            // for the IDU's series ID and the system's selector type. When the lookup returns
            // null, the helper derives the image from the IDU info instead. An empty non-null list
            // would fail at index 0.
            try
            {
                //查询IDU类型的包装表中存储信息
                DBIDUSeriesHelper helper = DBIDUSeriesHelper.GetInstance(proj.m_ProjectContext.m_Area, proj.m_ProjectContext.m_Freq);

                foreach (ProjectSystem system in proj.m_ProjectSystem)
                {
                    foreach (SystemIDU idu in system.m_SysIDU)
                    {
                        List<IDUSeries> IDUType = helper.GetIDUSeries(idu.m_IDUInfo.m_iSeriesID, system.m_SelectorType);
                        if (IDUType != null)
                        {
                            idu.m_IDUInfo.m_strImgName = IDUType[0].m_strImgName;
                        }
                        else
                        {
                            idu.m_IDUInfo.m_strImgName = helper.UpDataIduImg(idu.m_IDUInfo);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 更新工程中IDU类型
        /// </summary>
        /// <param name="proj">工程</param>
        public void UpdateSeriesType(Project.Project proj)
        {
            // The ODU series lookup and the unit copy run inside the IDU loop, so they repeat for
            // each IDU, and a system with no IDUs keeps the ODU type it was saved with. An IDU
            // series missing under the system's selector type is loaded with GetIndoorSeriesInfo
            // and looked up again under the IDU's own selector type.
            try
            {
                DBIDUSeriesHelper helperI = DBIDUSeriesHelper.GetInstance(proj.m_ProjectContext.m_Area, proj.m_ProjectContext.m_Freq);
                DBODUSeriesHelper helperO = DBODUSeriesHelper.GetInstance(proj.m_ProjectContext.m_Area, proj.m_ProjectContext.m_Freq);
                List<IDUSeries> IDUType = new List<IDUSeries>();
                ODUSeries oduTYpe = new ODUSeries();

                foreach (ProjectSystem system in proj.m_ProjectSystem)
                {
                    foreach (SystemIDU iduI in system.m_SysIDU)
                    {
                        //update for old proj
                        oduTYpe = helperO.GetODUSeries_BySeriesId(system.m_ODUInfo.m_iSeriesID);
                        // Falls back to the obsolete series table when the series ID is no longer
                        // current.
                        if (oduTYpe == null) oduTYpe = helperO.GetObsoletedSeries(system.m_ODUInfo.m_iSeriesID, system.m_SelectorType);

                        system.m_ODUInfo.m_ODUType = oduTYpe.m_ODUType;
                        foreach (BasicUnit unit in system.m_ODUInfo.m_obBasicUnits)
                        {
                            // Copies the system's metric flag onto each basic unit so that all
                            // units match the system's unit setting.
                            unit.IsMetric = system.m_ODUInfo.IsMetric;
                        }

                        IDUType = helperI.GetIDUSeries(iduI.m_IDUInfo.m_iSeriesID, system.m_SelectorType);
                        if (IDUType == null )
                        {
                            helperI.GetIndoorSeriesInfo(iduI.m_IDUInfo.m_iSeriesID, iduI.m_SelectorType);
                            IDUType = helperI.GetIDUSeries(iduI.m_IDUInfo.m_iSeriesID, iduI.m_SelectorType);
                        }

                        iduI.m_IDUInfo.m_IDUSeriesType = IDUType[0].m_IDUSeriesType;


                        // Re-links each IDU to the system that holds it, so a stale system GUID
                        // from the file is corrected.
                        if (iduI.m_Guid_Sys != system.m_GuidSelf)
                        {
                            iduI.m_Guid_Sys = system.m_GuidSelf;
                        }
                    }
                }
                //未连接工程
                foreach (SystemIDU idu in proj.m_ProjectIDUUnConnected)
                {
                    // IDUs not connected to any system have no system selector, so their own
                    // selector type is used for the lookup and the retry.
                    IDUType = helperI.GetIDUSeries(idu.m_IDUInfo.m_iSeriesID, idu.m_SelectorType);

                    if (IDUType == null)
                    {
                        helperI.GetIndoorSeriesInfo(idu.m_IDUInfo.m_iSeriesID, idu.m_SelectorType);
                        IDUType = helperI.GetIDUSeries(idu.m_IDUInfo.m_iSeriesID, idu.m_SelectorType);
                    }

                    idu.m_IDUInfo.m_IDUSeriesType = IDUType[0].m_IDUSeriesType;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取全局群组
        /// </summary>
        /// <param name="proj"></param>
        public void UpdateGlobalControlGroupIDList(Project.Project proj)
        {
            // A system with wiring adds its control groups to the global list only when that list
            // is already non-empty. A system with no wiring gets a new heat pump piping system,
            // which replaces its existing piping, and a wiring system built from its ODU info and
            // indoor piping.
            foreach (ProjectSystem system in proj.m_ProjectSystem)
            {
                if (system.m_WringSys != null)
                {
                    if (!system.m_WringSys.IsGlobalControlGroupIDListEmpty())
                    {
                        AddGlobalControlGroupIDList(proj, 
                            system.m_WringSys.GetGlobalControlGroupIDList(), system.m_GuidSelf);
                    }
                }
                else
                {
                    system.m_PipingSys = new HeatPumpPipingSys(system);
                    HeatPumpPipingSys pipingsys = system.m_PipingSys as HeatPumpPipingSys;

                    system.m_WringSys = VRFProject.Wring.WringSysFactory.CreatWringFactory(system.m_ODUInfo, pipingsys.m_IndoorPipingSys);
                }
            }
        }

        /// <summary>
        /// 获取集中管理群组中室内机信息
        /// </summary>
        /// <param name="proj"></param>
        public void UpdateCentralControlGroupIDUList(Project.Project proj)
        {
            // Dictionaries are created only for systems that lack one. If any system lacked one,
            // every control group then adds an empty IDU list keyed by its GUID to the dictionary
            // of each ODU system it contains.
            bool needInit = false;
            foreach (var sys in proj.m_ProjectSystem)
            {
                if (sys.m_CtrlGroupIDUInfo == null)
                {
                    sys.m_CtrlGroupIDUInfo = new Dictionary<Guid, List<IDUInfo>>();
                    needInit = true;
                }
            }

            if (needInit)
            {
                foreach (var group in proj.m_CentralizedControl.m_obControlGroups)
                {
                    foreach (var odu in group.m_ODUs)
                    {
                        odu.m_ODUSys.m_CtrlGroupIDUInfo.Add(group.m_GuidSelf, new List<IDUInfo>());
                    }
                }
            }
        }

        #region 接线
        /// <summary>
        /// upgrade for old proj
        /// </summary>
        /// <param name="proj"></param>
        public void UpdateWiringConterllerGroup(Project.Project proj)
        {
            // Older files can lack the building wiring control and the per-system wiring group
            // lists. Both are created empty so later code can iterate them without null checks.
            if (proj.m_WringControl == null) proj.m_WringControl = new BuildingWringControl();

            foreach (ProjectSystem system in proj.m_ProjectSystem)
            {
                if (system.m_WringSys.m_obWringGroups == null)
                {
                    system.m_WringSys.m_obWringGroups = new ObservableCollection<Guid>();
                }
            }
        }
        #endregion

        /// <summary>
        /// 更新工程中控制器的照片数据
        /// </summary>
        /// <param name="proj"></param>
        public void UpdateControllerImage(Project.Project proj)
        {
            // Refreshes controllers in three places: controllers of connected IDUs, controllers of
            // unconnected IDUs, and the controller of each building wiring group.
            foreach (ProjectSystem system in proj.m_ProjectSystem)
            {
                //基本控制器图片
                foreach (SystemIDU idu in system.m_SysIDU)
                {                 
                    foreach (Controller cont in idu.m_obController)
                    {
                        GetControllerImage(cont);
                    }
                }
            }

            //未连接控制器
            foreach (SystemIDU idu in proj.m_ProjectIDUUnConnected)
            {
                foreach (Controller cont in idu.m_obController)
                {
                    GetControllerImage(cont);
                }
            }

            //接线控制器图片
            foreach (WringGroup group in proj.m_WringControl.m_obWringGroups)
            {
                GetControllerImage(group.m_WringController);
            }
        }

        /// <summary>
        /// A controller saved without an ID gets one looked up from its model. When the database
        /// has an entry for the ID, the image, the model and the customer model are all replaced;
        /// otherwise the controller is left unchanged.
        /// </summary>
        private void GetControllerImage(Controller controller)
        {
            DBControllerHelper helper = DBControllerHelper.GetInstance();
            if (controller.m_ID == null || controller.m_ID == "")
            {
                controller.m_ID = helper.GetControllerID(controller.m_Model);
            }

            ControllerModel model = helper.GetControllerImage(controller.m_ID);
            if (model != null)
            {
                controller.m_Image = model.Image;
                controller.m_Model = model.OptionalModel;
                controller.m_ModelCustomer = model.CustomersModel;
            }
        }

        /// <summary>
        /// With IsUpdate true, the customer model names of each ODU, basic unit, connected IDU and
        /// unconnected IDU are reset to the plain model names, and the ODU's customer components
        /// are reset as well; with false nothing happens.
        /// </summary>
        public void UpdateProjectUnitModel(bool IsUpdate = false)
        {
            if (IsUpdate)
            {
                foreach (ProjectSystem system in m_Project.m_ProjectSystem)
                {
                    system.m_ODUInfo.m_strModelCustomer = system.m_ODUInfo.m_strModel;

                    system.m_ODUInfo.m_strComponentsCustomer = system.m_ODUInfo.m_strComponents;
                    foreach (BasicUnit unit in system.m_ODUInfo.m_obBasicUnits)
                    {
                        unit.m_strModelCustomer = unit.m_strModel;
                    }
                    foreach (SystemIDU idu in system.m_SysIDU)
                    {
                        idu.m_IDUInfo.m_strModelCustomer = idu.m_IDUInfo.m_strModel;
                    }
                }
                foreach (SystemIDU idu in m_Project.m_ProjectIDUUnConnected)
                {
                    idu.m_IDUInfo.m_strModelCustomer = idu.m_IDUInfo.m_strModel;
                }
            }
        }

        /// <summary>
        /// Makes one state per database thickness row, holding the metric and imperial diameters
        /// for its dimension, all marked available. Only the row equal to the list's last element
        /// is disabled: with three rows, the first two are enabled and the third is not.
        /// </summary>
        public void UpdateProjectPipingDiaStates(Project.Project proj)
        {
            proj.m_pipingDiaStates = new ObservableCollection<PipingDiaState>();

            DBPipingThicknessHelper dbHelper = DBPipingThicknessHelper.GetInstance();

            List<PipingThickness> thicknesses = dbHelper.GetPipingThicknesses();

            foreach (PipingThickness thick in thicknesses)
            {
                PipingDiaState state = new PipingDiaState();
                state.m_PipingDiaM = VRFCommon.Units.PipeDimensionCvrt.GetPipingDia(thick.PipingDim, 
                    VRFCommon.Units.Enum.CalcType.Metric);
                state.m_PipingDiaI = VRFCommon.Units.PipeDimensionCvrt.GetPipingDia(thick.PipingDim,
                   VRFCommon.Units.Enum.CalcType.Imperial);
                state.m_PipingDim = thick.PipingDim;
                state.m_IsAvailable = true;
                if (thicknesses.LastOrDefault<PipingThickness>() == thick)
                {
                    state.m_IsEnabled = false;
                }
                else
                {
                    state.m_IsEnabled = true;
                }

                proj.m_pipingDiaStates.Add(state);
            }
        }

        /// <summary>
        /// 把包含当前系统的群组添加到管控列表中
        /// </summary>
        /// <param name="proj"></param>
        /// <param name="GlobalControlGroupIDList"></param>
        /// <param name="sysID"></param>
        private void AddGlobalControlGroupIDList(Project.Project proj, System.Collections.ObjectModel.ObservableCollection<Guid> GlobalControlGroupIDList, Guid sysID)
        {
            // Adds a group's GUID when any of its ODUs belongs to the given system; the Contains
            // check keeps a group from being added twice when it holds several ODUs of that
            // system.
            foreach (ControlGroup group in proj.m_CentralizedControl.m_obControlGroups)
            {
                foreach (BMS.BMS_ODU odu in group.m_ODUs)
                {
                    if (odu.m_ODUSys.m_GuidSelf == sysID && 
                        !GlobalControlGroupIDList.Contains(group.m_GuidSelf))
                    {
                        GlobalControlGroupIDList.Add(group.m_GuidSelf);
                    }
                }
            }
        }

        /// <summary>
        /// 更新工程中室外机的机种标识
        /// </summary>
        /// <param name="proj"></param>
        public void UpdateSeriesFlagName(Project.Project proj)
        {
            // Umatch systems and systems whose series ID is not found are skipped. If the series
            // found has no flag, series ID 0 is looked up by the stored flag, taking the first
            // match, and any other ID falls back to the obsolete table. A null result then throws
            // W20026 for water series and W20035 otherwise; success copies the flag into both the
            // ODU info and the design context.
            try
            {
                DBODUSeriesHelper helper = DBODUSeriesHelper.GetInstance(proj.m_ProjectContext.m_Area, proj.m_ProjectContext.m_Freq);
                foreach (ProjectSystem system in proj.m_ProjectSystem)
                {
                    if (system.m_SelectorType == SelectorType.Umatch)
                    {
                    }
                    else
                    {
                        ODUSeries oduSeriy = helper.GetODUSeries_BySeriesId(system.m_ODUInfo.m_iSeriesID);

                        if (oduSeriy != null)
                        {
                            if (oduSeriy.m_strSeriesFlag == null)
                            {
                                if (system.m_ODUInfo.m_iSeriesID == 0)
                                {
                                    List<ODUSeries> serieslist = helper.GetODUSeries(system.m_ODUInfo.m_strSeriesFlag);
                                    if (serieslist.Count > 0)
                                        oduSeriy = serieslist[0];

                                }
                                else
                                    oduSeriy = helper.GetObsoletedSeries(system.m_ODUInfo.m_iSeriesID, system.m_SelectorType);
                            }
                            if (oduSeriy == null)
                            {
                                //处理机型购买信息错误时的异常，在外面处理异常时提示信息帮助大家理解异常
                                if (system.m_ODUInfo.m_ODUType.m_SeriesType == ODUSeriesType.Water)
                                {
                                    throw new Exception("W20026");
                                }
                                else
                                {
                                    throw new Exception("W20035");
                                }
                            }

                            system.m_ODUInfo.m_strSeriesFlag = oduSeriy.m_strSeriesFlag;
                            system.m_ODUDgnContext.m_strSeriesFlag = oduSeriy.m_strSeriesFlag;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// For hot water ODUs, the outdoor piping type is set to HW_S1. The hot water recovery cast
        /// is tried first, then the plain heat recovery cast. Each system's piping then updates its
        /// AHU kit data.
        /// </summary>
        public void UpdatePipingType(Project.Project proj)
        {
            try
            {
                DBODUSeriesHelper helperO = DBODUSeriesHelper.GetInstance(proj.m_ProjectContext.m_Area, proj.m_ProjectContext.m_Freq);

                foreach (ProjectSystem system in proj.m_ProjectSystem)
                {
                    if (system.m_ODUInfo.m_ODUType.m_IsHotWater)
                    {
                        HWHeatRecoveryPipingSys pipingSys = system.m_PipingSys as HWHeatRecoveryPipingSys;
                        if (pipingSys == null)
                        {
                            HeatRecoveryPipingSys heatRecovery = system.m_PipingSys as HeatRecoveryPipingSys;
                            heatRecovery.m_OutdoorPipingSys.m_PipingSysType = PipingSysType.HW_S1;
                            system.m_PipingSys = heatRecovery;
                        }
                        else
                        {
                            pipingSys.m_OutdoorPipingSys.m_PipingSysType = PipingSysType.HW_S1;
                            system.m_PipingSys = pipingSys;
                        }
                    }
                    system.m_PipingSys.UpdateAHUKIT();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Takes the available diameters from the singleton's current project, not from the
        /// argument, so it relies on OpenProject having made the two the same object. Each system
        /// checks its outdoor piping for exceptions before selecting pipes.
        /// </summary>
        private void UpdateSystemPiping(Project.Project project)
        {
            try
            {
                var helper = GetInstance();
                PipeDimensionCvrt.SetDiaAvailable(helper.GetCurrProject().GetAvailablePipingDia());
                foreach (ProjectSystem system in project.m_ProjectSystem)
                {
                    system.m_PipingSys.CheckPipingOutdoorException();
                    system.m_PipingSys.PipingSelect();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool CheckAHUKITException()
        { 
            bool result = false;
            //工程文件的版本小于V1.4.7.8时，需要软件弹框
            if (CompareVersion(m_Project.m_ProjectContext.m_ProjectInfo.CurrentVersion, "1.4.7.8"))
            {
                if (m_Project.m_ProjectSystem.Any(item => item.m_Mes.m_Tips.Any(i => i.m_LangKey == "P30002")))
                {
                    result = true;
                }
            }

            return result;
        }

        private bool CompareVersion(string fileVer, string compareVer)
        {
            bool result = false;
            if (string.IsNullOrEmpty(fileVer))
            {
                result = true;
            }
            else
            {
                List<double> vers = new List<double>();
                List<double> compares = new List<double>();

                foreach (string s in fileVer.Split('.'))
                {
                    vers.Add(double.Parse(s));
                }

                foreach (string s in compareVer.Split('.'))
                {
                    compares.Add(double.Parse(s));
                }

                // The loop length follows fileVer's part count; if every compared part is equal,
                // result stays false.
                for (int i = 0; i < vers.Count; i++)
                {
                    if (vers[i] < compares[i])
                    {
                        result = true;
                        break;
                    }
                    else if (vers[i] == compares[i])
                    {
                        continue;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            return result;
        }
    }
}
