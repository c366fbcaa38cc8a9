/*
 * Builds and draws the wiring diagram for one outdoor-unit system. The constructor turns the
 * project system into an OutdoorSystemWring display model through InitSystem. That step copies
 * outdoor units, indoor units, generators, mode converters, controllers and safety alarms into
 * view models and caches the result by system Guid in OutdoorShowList. Length edits made on the
 * display model flow back into the project system through a PropertyChanged handler. RefreshCanvas
 * clears a WPF Canvas and, by function type, places unit controls and polyline connectors at fixed
 * coordinates. The point lists OduPoint, IduPoint and ConvertorPoint are filled while units are
 * placed and then read by the bus builder, so they must be cleared before each redraw and filled
 * before GetConnectionPoing_Wring runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using VRFSelector.Common;
using static VRFSelector.Common.PageConst;
using VRFSelector.View.UserControls;
using VRFModel.BMS;
using VRFModel.Enum;
using VRFModel.HotWater;
using VRFProject.Wring;
using VRFProject.Wring.WringDevice;
using VRFSelector.ViewModel.Model;
using VRFSelector.ViewModel.Model.WringModel;
using VRFModel;
using VRFCommon;
using VRFCommon.OEMConfigManager;
using VRFCommon.Units;
using DiagramDesigner;
using VRFProject;
using VRFProject.Project;
using VRFProject.BMS;
using VRFProject.Piping.PipingComponent;

namespace VRFSelector.ViewModel
{
    /// <summary>
    /// View model for one system's wiring page. It keeps the project system it was built from, a
    /// cache of display models, and the point lists that tie unit placement to connector routing.
    /// </summary>
    [Serializable]
	public class VmWring : BaseViewModel
    {
		/// <summary>
		/// Project system given to the constructor. InitSystem reads its selector type and wiring
		/// data, the layout code reads its selector type for offsets, and the change handler writes
		/// length edits back into its m_WringSys.
		/// </summary>
		private VRFProject.OutdoorUnit.ProjectSystem _ProjSys;
		/// <summary>
		/// Holds the geometry built by the most recent GetConnector call. Each call overwrites it,
		/// so only the last connector's path stays here.
		/// </summary>
		private PathGeometry PathConnection { get; set; }
        /// <summary>
        /// Display model that RefreshCanvas draws and whose length properties are mirrored into
        /// _ProjSys by the change handler.
        /// </summary>
        public OutdoorSystemWring CurrentOutdoorShow { get; set; }
        /// <summary>
        /// Top-right corner of each drawn outdoor unit. The X value is the left edge 180 plus the
        /// width 240, giving 420, which is the same X the bus builder uses for its outdoor-side
        /// line.
        /// </summary>
        private List<Point> OduPoint = new List<Point>();
        /// <summary>
        /// Top-left of each indoor unit or generator row. In the heat pump and hot water layouts
        /// this list is passed to GetConnectionPoing_Wring so the bus zig-zags past every row.
        /// </summary>
        private List<Point> IduPoint = new List<Point>();
        /// <summary>
        /// Top-left of each mode converter, added by ItModelConverter and ItHWModelConverter. Heat
        /// recovery layouts route the bus past these points instead of IduPoint and place the
        /// matching resistance from the last entry.
        /// </summary>
        private List<Point> ConvertorPoint = new List<Point>();

        /// <summary>
        /// Queried outside the Asia area to decide whether breaker text for outdoor and indoor
        /// units also shows the wire diameter.
        /// </summary>
        private ConfigInfo configInfo = new ConfigInfo();

		/// <summary>
		/// Builds or fetches the display model first and only then subscribes, so values set during
		/// InitSystem are not written back into the project system.
		/// </summary>
		public VmWring(VRFProject.OutdoorUnit.ProjectSystem ProjSys)
		{
			_ProjSys = ProjSys;
			CurrentOutdoorShow = GetOutdoorSystemWring(_ProjSys);
			CurrentOutdoorShow.PropertyChanged += CurrentOutdoorShow_PropertyChanged;
		}

		/// <summary>
		/// Mirrors edits on the display model into the project wiring system so that the project
		/// data stays in step with the length control.
		/// </summary>
		private void CurrentOutdoorShow_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Property names are compared as exact, case-sensitive strings, so they must match the
			// names the display model raises in PropertyChanged.
			if(e.PropertyName.Equals("WringTotallLength"))
			{
				_ProjSys.m_WringSys.m_WringLength = CurrentOutdoorShow.WringTotallLength;
			}
			else if(e.PropertyName.Equals("IsCustomLength"))
			{
                _ProjSys.m_WringSys.m_IsCheckCustom = CurrentOutdoorShow.IsCustomLength;
            }
		    // This runs for every property change, whatever its name, so the custom length in the
		    // project is rebuilt as a new Length from the current UI value on each notification.
		    _ProjSys.m_WringSys.m_CustomWringLength = new Length{UIValue = CurrentOutdoorShow.CustomWringTotallLength};
        }

        /// <summary>
        /// Cache of display models with at most one entry per system Guid, kept that way by
        /// GetOutdoorSystemWring. Field initializers run before the constructor body, so the list
        /// exists when the constructor first calls GetOutdoorSystemWring.
        /// </summary>
        private ObservableCollection<OutdoorSystemWring> OutdoorShowList = new ObservableCollection<OutdoorSystemWring>();

        /// <summary>
        /// Builds the display model only on the first request for a system Guid and returns the
        /// cached instance afterwards. Later changes in the project system are not picked up unless
        /// the entry is replaced.
        /// </summary>
        public OutdoorSystemWring GetOutdoorSystemWring(VRFProject.OutdoorUnit.ProjectSystem sys)
        {
            if (!OutdoorShowList.Any(item => item.Id == sys.m_GuidSelf))
            {
                OutdoorShowList.Add(InitSystem(sys));
            }
            return OutdoorShowList.FirstOrDefault(item => item.Id == sys.m_GuidSelf);
        }

        /// <summary>
        /// Merges controllers into the indoor unit with the given Guid and skips any controller
        /// whose Guid that unit already lists. The entry is removed and then added again, so it
        /// ends up last in the collection and raises change notifications. If no indoor unit
        /// matches, only that move happens.
        /// </summary>
        public void UpdateOutdoorSystemWringIduCollection(VRFProject.OutdoorUnit.ProjectSystem sys, Guid idu, ObservableCollection<ControllerWring> IDUController)
        {
            var outdoor = GetOutdoorSystemWring(sys);
            OutdoorShowList.Remove(outdoor);
            var indoor = outdoor.IduCollection.FirstOrDefault(item => item.ID == idu);
            if (indoor != null)
            {
                foreach (var ctr in IDUController)
                {
                    if (indoor.ControllerCollection.FirstOrDefault(item => item.Guid == ctr.Guid) == null)
                    {
                        indoor.ControllerCollection.Add(ctr);
                    }
                }
            }
            OutdoorShowList.Add(outdoor);
        }

        /// <summary>
        /// Swaps the cached entry for the CurrentOutdoorShow instance under the same Id and moves
        /// it to the end of the list. Nothing happens when no entry has that Id.
        /// </summary>
        public void UpdateCurrentOutdoorInOutdoorShowList()
        {
            var outdoor = OutdoorShowList.FirstOrDefault(item => item.Id == CurrentOutdoorShow.Id);
            if (outdoor != null)
            {
                OutdoorShowList.Remove(outdoor);
                OutdoorShowList.Add(CurrentOutdoorShow);
            }
        }

        #region private class
        /// <summary>
        /// Copies header fields first, then the global controller label, the local central
        /// controller and the gateway, then the unit collections that match the function type.
        /// InitIDUControllerType runs last, after every collection is filled. The heat recovery
        /// path can return early with a partly filled model that skips InitIDUControllerType.
        /// </summary>
        public OutdoorSystemWring InitSystem(VRFProject.OutdoorUnit.ProjectSystem system)
        {
            OutdoorSystemWring systemWring = new OutdoorSystemWring();
            systemWring.Id = system.m_GuidSelf;
            systemWring.SystemName = system.m_ODUName;
            systemWring.SystemType = system.m_ODUDgnContext.m_FuncType;
            systemWring.m_SelectorType = system.m_SelectorType;
            // The current project supplies the centralized control groups that are searched for
            // the global controller's group name.
            var project = PageConst.ProjectHelper.GetCurrProject();
            if (system.m_WringSys != null && system.m_WringSys.IsGlobalControlGroupIDListEmpty())
            {
                var ControlGroup = project.m_CentralizedControl.m_obControlGroups.FirstOrDefault(item => item.m_GuidSelf == system.m_WringSys.GetFirstGlobalControlGroupIDList());
                // The label is a localized prefix from a language key, then a colon, then the
                // group name.
                systemWring.GlobalController = string.Format("{0}:{1}", LanguageHelper.GetControlLanguage("W17000"), ControlGroup.m_GroupName);
            }

            // The local central controller and the gateway are copied field by field into separate
            // CentralizedCtrlModel objects, so the display does not keep references to the project
            // controller objects.
            if (system.m_WringSys != null && system.m_WringSys.m_LocalCentralController != null)
            {
                CentralizedCtrlModel c = new CentralizedCtrlModel();
                c.Model = system.m_WringSys.m_LocalCentralController.m_strModel;
                c.Name = system.m_WringSys.m_LocalCentralController.m_strModelCustomer;
                c.PicName = system.m_WringSys.m_LocalCentralController.m_PicName;
                systemWring.LocalCentralController = c;
            }

            if (system.m_WringSys != null && system.m_WringSys.m_LocalGateway != null)
            {
                CentralizedCtrlModel g = new CentralizedCtrlModel();
                g.Model = system.m_WringSys.m_LocalGateway.m_strModel;
                g.Name = system.m_WringSys.m_LocalGateway.m_strModelCustomer;
                g.PicName = system.m_WringSys.m_LocalGateway.m_PicName;
                systemWring.LocalGateway = g;
            }

            // Length settings and unit collections are filled only when the system has wiring
            // data. Otherwise the model keeps just its header fields and empty collections.
            if (system.m_WringSys != null)
            {
                systemWring.IsCustomLength = _ProjSys.m_WringSys.m_IsCheckCustom;
                systemWring.CustomWringTotallLength = system.m_WringSys.m_CustomWringLength.UIValue;
                systemWring.WringTotallLength = system.m_WringSys.m_WringLength;
                // Each case reads m_WringSys with an "as" cast to the wiring class for that
                // function type. Function types not listed here leave every unit collection empty.
                switch (systemWring.SystemType)
                {
                    case FuncType.Heatpump:
                    case FuncType.CoolingOnly:
                    case FuncType.WaterHeatpump:
                        var wringPump = system.m_WringSys as HeatPumpWringSys;
                        systemWring.OduCollection = GetOduUnitsInfo(wringPump.m_ODU);
                        foreach (var item in wringPump.m_WIDU)
                        {
                            var idu = GetBaseIndoor(item, _ProjSys.m_SelectorType);
                            systemWring.IduCollection.Add(idu);
                        }
                        break;
                    case FuncType.HeatRecovery:
                    case FuncType.WaterHeatRecovery:
                        // The HW wiring class is tested first, and the generator collection is
                        // filled only on this branch. RefreshCanvas later relies on that
                        // collection to choose the generator-aware heat recovery layout.
                        if (system.m_WringSys is HWHeatRecoveryWringSys)
                        {
                            // m_WringSys is read again after ResetWringSys, so the cast below
                            // applies to whatever object the reset leaves in the property.
                            system.ResetWringSys();
                            var recovery = system.m_WringSys as HWHeatRecoveryWringSys;
                            systemWring.OduCollection = GetOduUnitsInfo(recovery.m_ODU);
                            // Mode converters are built before lstGroup because GetLstGroup reads
                            // their SplitCount and ContainIndoors.
                            systemWring.ModeConvertersCollection = GetModeConvererInfo(recovery);
                            systemWring.lstGroup = GetLstGroup(systemWring.ModeConvertersCollection);
                            foreach (var item in recovery.m_Generator)
                            {
                                GeneratorUnits generator = GetGenerator(item);
                                systemWring.GeneratorUnistCollection.Add(generator);
                            }
                        }
                        else
                        {
                            var recovery = system.m_WringSys as HeatRecoveryWringSys;
                            if (recovery == null)
                            {
                                // Returns without InitIDUControllerType when the wiring data is
                                // not a HeatRecoveryWringSys. The outdoor, converter and group
                                // collections stay empty in that case.
                                return systemWring;
                            }
                            systemWring.OduCollection = GetOduUnitsInfo(recovery.m_ODU);
                            systemWring.ModeConvertersCollection = GetModeConvererInfo(recovery);
                            systemWring.lstGroup = GetLstGroup(systemWring.ModeConvertersCollection);
                        }
                        break;
                    case FuncType.HeatWater:
                        // Hot water systems list outdoor units, then generators, then indoor
                        // units. Generators here come from the top-level generator list and not
                        // from converter branches.
                        var wringHeatWater = system.m_WringSys as HeatWaterWring;
                        systemWring.OduCollection = GetOduUnitsInfo(wringHeatWater.m_ODU);
                        foreach (var item in wringHeatWater.m_Generator)
                        {
                            GeneratorUnits generator = GetGenerator(item);
                            systemWring.GeneratorUnistCollection.Add(generator);
                        }

                        foreach (var item in wringHeatWater.m_IDU)
                        {
                            var idu = GetBaseIndoor(item, _ProjSys.m_SelectorType);
                            systemWring.IduCollection.Add(idu);
                        }
                        break;
                }
                systemWring.InitIDUControllerType();
            }
            return systemWring;
        }

        /// <summary>
        /// Maps each wiring outdoor unit to a display row. Breaker text depends on the project
        /// area: Asia shows MCA and MOP values, other areas show the breaker in amps with an
        /// optional wire diameter. For example, breaker 32 and diameter 4 give "32A  4" followed by
        /// the diameter unit symbol.
        /// </summary>
        private ObservableCollection<OutdoorUnits> GetOduUnitsInfo(List<W_ODU> w_ODU)
        {
            ObservableCollection<OutdoorUnits> OduCollection = new ObservableCollection<OutdoorUnits>();
            foreach (var item in w_ODU)
            {
                OutdoorUnits odu = new OutdoorUnits();
                odu.D1d2 = item.m_D1D2;
                // The area is read from the current project on every loop pass, not from the
                // system passed in.
                switch (ProjectContainerHelpr.GetInstance().GetCurrProject().m_ProjectContext.m_Area)
                {
                    case Area.Asia:
                        odu.Breaker_WringDia =
                            string.Format("MCA:{0}{1}  MOP:{2}{3}", item.m_ODU.m_DevElectric.GetBreaker_MCA_MOP(MCA_MOP.MCA), "A",
                                item.m_ODU.m_DevElectric.GetBreaker_MCA_MOP(MCA_MOP.MOP), "A");
                        break;
                    default:
                        // Outside Asia the wire diameter is shown only when the config flag allows
                        // it. The plain form is the breaker value followed by "A".
                        if(configInfo.getShowWireDiameter())
                        {
                            odu.Breaker_WringDia = string.Format("{0}{1}  {2}{3}", item.m_ODU.m_DevElectric.GetBreaker(item.m_ODU.m_strModel) ,"A",
                                item.m_ODU.m_DevElectric.GetWringDia(), UnitsSymbol.WringDiaSymbol);
                        }
                        else
                        {
                            odu.Breaker_WringDia = string.Format("{0}{1}", item.m_ODU.m_DevElectric.GetBreaker(item.m_ODU.m_strModel), "A");
                        }
                        break;
                }

                // The source is formatted as voltage, phase and frequency. For example, 380, 3 and
                // 50 give "380V,3Ph,50Hz".
                odu.ElectricSource = string.Format("{0}V,{1}Ph,{2}Hz", item.m_ODU.m_ElectricSource.Voltage,
                    item.m_ODU.m_ElectricSource.Phase,
                    item.m_ODU.m_ElectricSource.Frequence);
                odu.G1g2 = item.m_G1G2;
                odu.Line = item.m_PowerTerminal;
                odu.Model = item.m_ODU.m_strModelCustomer;
                // Name and Image both take the image name. The customer model string is shown
                // separately through Model.
                odu.Name = item.m_ODU.m_strImgName;
                odu.Image = item.m_ODU.m_strImgName;
                // The master or slave caption is a localized string chosen by the unit's master
                // flag.
                odu.IsMaster = item.m_IsMaster ? LanguageHelper.GetControlLanguage("W17001") : LanguageHelper.GetControlLanguage("W17002");
                OduCollection.Add(odu);
            }
            return OduCollection;
        }

        /// <summary>
        /// Builds an indoor display row. The row ID is the indoor unit's Guid, which InitLoad,
        /// GetLstGroup and UpdateOutdoorSystemWringIduCollection use to find it. Controllers and
        /// alarms are filled before IDUControllerType is derived, and that step reads only the
        /// finished row's IDUType and Model.
        /// </summary>
        private IndoorUnits GetBaseIndoor(W_IDU idu, SelectorType SelectorType)
        {
            IndoorUnits indoor = new IndoorUnits();
            indoor.D1d2 = idu.m_D1D2;
            // Same area rule as for outdoor units, but with "A" built into the format string and
            // two spaces before the diameter.
            switch (ProjectContainerHelpr.GetInstance().GetCurrProject().m_ProjectContext.m_Area)
            {
                case Area.Asia:
                    indoor.Electric = string.Format("MCA:{0}A  MOP:{1}A",
                        idu.m_IDU.m_IDUInfo.m_DevElectric.GetBreaker_MCA_MOP(MCA_MOP.MCA),
                        idu.m_IDU.m_IDUInfo.m_DevElectric.GetBreaker_MCA_MOP(MCA_MOP.MOP));
                    break;
                default:
                    if(configInfo.getShowWireDiameter())
                    {
                        indoor.Electric = string.Format("{0}A  {1}{2}", idu.m_IDU.m_IDUInfo.m_DevElectric.GetBreaker(idu.m_IDU.m_IDUInfo.m_strModel),
                            idu.m_IDU.m_IDUInfo.m_DevElectric.GetWringDia(), UnitsSymbol.WringDiaSymbol);
                    }
                    else
                    {
                        indoor.Electric = string.Format("{0}A" ,idu.m_IDU.m_IDUInfo.m_DevElectric.GetBreaker(idu.m_IDU.m_IDUInfo.m_strModel));
                    }
                    break;
            }
            indoor.H1h2 = idu.m_H1H2;
            indoor.ID = idu.m_IDU.m_GuidSelf;
            indoor.Image = idu.m_IDU.m_IDUInfo.m_strImgName;
            indoor.Line = idu.m_PowerTerminal;
            indoor.Model = idu.m_IDU.m_IDUInfo.m_strModelCustomer;
            indoor.Name = idu.m_IDU.m_IDUName;
            indoor.ElectricSource = string.Format("{0}V,{1}Ph,{2}Hz", idu.m_IDU.m_IDUInfo.m_ElectricSource.Voltage,
                idu.m_IDU.m_IDUInfo.m_ElectricSource.Phase,
                idu.m_IDU.m_IDUInfo.m_ElectricSource.Frequence);
            indoor.IDUType = idu.m_IDU.m_IDUInfo.m_IDUType;
            // Controller and alarm lists are built from the project indoor unit. Both helpers may
            // assign new Guids back onto that unit's items.
            indoor.ControllerCollection = GetCtrlInfo(idu.m_IDU);
            indoor.SafetyAlarmsCollection = GetSafetyAlarmsInfo(idu.m_IDU);
            indoor.IDUControllerType = GetIDUControllerType(indoor);
            indoor.ControllerGroup = idu.m_IDU.m_IDUInfo.m_IDUSeriesType.m_controllerGroup;
            indoor.SafetyAlarmsGroup = idu.m_IDU.m_IDUInfo.m_IDUSeriesType.m_SAGroup;
            indoor.m_SelectorType = SelectorType;
            return indoor;
        }

        /// <summary>
        /// Builds a generator display row and also replaces m_SystemGenerator on the wiring
        /// generator with a new SystemGenerator. That object copies model and image and then calls
        /// SelectStandardController, so each rebuild derives the generator's controllers from a
        /// fresh object and not from the one it had before.
        /// </summary>
        private GeneratorUnits GetGenerator(W_Generator generator)
        {
            GeneratorUnits genUnit = new GeneratorUnits();
            genUnit.D1d2 = generator.m_D1D2;
            genUnit.H1h2 = generator.m_H1H2;
            genUnit.Image = generator.m_generator.m_strImgName;
            genUnit.ElectricSource = string.Format("{0}V,{1}Ph,{2}Hz", generator.m_generator.m_ElectricSource.Voltage,
                generator.m_generator.m_ElectricSource.Phase,
                generator.m_generator.m_ElectricSource.Frequence);
            genUnit.Line = generator.m_PowerTerminal;
            genUnit.Model = generator.m_generator.m_UnitModelCustomer;
            // Only a null name falls back to a default. An empty name is kept as it is. Translator
            // generators become "Adpt" and every other type becomes "Gen".
            if (generator.m_generator.m_strGName != null)
                genUnit.Name = generator.m_generator.m_strGName;
            else
            {
                if(generator.m_generator.m_GeneratorType == GeneratorType.Translator)
                    genUnit.Name = "Adpt";
                else
                {
                    genUnit.Name = "Gen";
                }
            }
            generator.m_SystemGenerator = new SystemGenerator();
            generator.m_SystemGenerator.m_UnitModel = generator.m_generator.m_UnitModel;
            generator.m_SystemGenerator.SelectStandardController();
            generator.m_SystemGenerator.m_UnitModelCustomer = generator.m_generator.m_UnitModelCustomer;
            generator.m_SystemGenerator.m_strImgName = generator.m_generator.m_strImgName;
            // The controller list is read from the fresh SystemGenerator created above, so its
            // content is whatever SelectStandardController put there.
            genUnit.ControllerCollection = GetCtrlInfo(generator.m_SystemGenerator);
            return genUnit;
        }

        /// <summary>
        /// Converts an indoor unit's controllers into display controllers and tags each with the
        /// indoor Guid. Controllers of type ControllerType.GC are moved after all other types, and
        /// the original order is kept inside each part. For example, [A(GC), B, C] gives [B, C, A].
        /// A null controller list yields an empty collection.
        /// </summary>
        private ObservableCollection<ControllerWring> GetCtrlInfo(VRFProject.IndoorUnit.SystemIDU system)
        {
            ObservableCollection<ControllerWring> Controllers = new ObservableCollection<ControllerWring>();
            ObservableCollection<ControllerWring> WRXSeriesControllersList = new ObservableCollection<ControllerWring>();
            if (system.m_obController != null)
            {
                foreach (var ctr in system.m_obController)
                {
                    ControllerWring wringCtr = new ControllerWring();
                    // A missing Guid is created and written back onto the project controller, so
                    // later rebuilds reuse the same Guid for the same controller.
                    if (ctr.Guid_New == Guid.Empty)
                    {
                        ctr.Guid_New = Guid.NewGuid();
                    }
                    wringCtr.Guid = ctr.Guid_New;
                    wringCtr.m_IsStandard = ctr.m_IsStandard;
                    wringCtr.m_Model = ctr.m_Model;
                    wringCtr.m_Image = ctr.m_Image;
                    wringCtr.m_ControllerType = ctr.m_ControllerType;
                    // The line model is the enum description of the controller type, read through
                    // the ToDescription extension.
                    wringCtr.m_LineModel = ctr.m_ControllerType.ToDescription();
                    wringCtr.m_ModelCustomer = ctr.m_ModelCustomer;
                    wringCtr.m_Name = ctr.m_name;
                    wringCtr.Guid_IDU = system.m_GuidSelf;
                    wringCtr.m_IsMultiControl = ctr.m_IsMultiControl;
                    wringCtr.m_IsFirstIDUControl = ctr.m_IsFirstIDUControl;
                    wringCtr.m_ID = ctr.m_ID;
                    // Lets the display controller collect its linked indoor units, using the
                    // system's ODU name as context.
                    wringCtr.InitWringIDUs(system,_ProjSys.m_ODUName);
                    if (wringCtr.m_ControllerType == ControllerType.GC)
                    {
                        WRXSeriesControllersList.Add(wringCtr);
                        continue;
                    }
                    Controllers.Add(wringCtr);
                }

                foreach (var item in WRXSeriesControllersList)
                {
                    Controllers.Add(item);
                }
            }
            return Controllers;
        }

        /// <summary>
        /// Converts safety alarms in their original order, backfilling empty Guids onto the project
        /// objects the same way controllers are handled. The numeric ID is stored as text. A null
        /// list gives an empty collection.
        /// </summary>
        private ObservableCollection<SafetyAlarmsWring> GetSafetyAlarmsInfo(VRFProject.IndoorUnit.SystemIDU system)
        {
            ObservableCollection<SafetyAlarmsWring> SafetyAlarmsWrings = new ObservableCollection<SafetyAlarmsWring>();
            if (system.m_obSafetyAlarms != null)
            {
                foreach (var sa in system.m_obSafetyAlarms)
                {
                    SafetyAlarmsWring wringSa = new SafetyAlarmsWring();
                    if (sa.m_GuidSelf == Guid.Empty)
                        sa.m_GuidSelf = Guid.NewGuid();
                    wringSa.Guid = sa.m_GuidSelf;
                    wringSa.m_Model = sa.m_Model;
                    wringSa.m_Image = sa.m_Image;
                    wringSa.m_LineModel = sa.m_LineModel;
                    wringSa.m_ModelCustomer = sa.m_ModelCustomer;
                    wringSa.m_Name = sa.m_Name;
                    wringSa.Guid_IDU = system.m_GuidSelf;
                    wringSa.m_ID = sa.m_ID.ToString();
                    wringSa.m_IsStandardSensors = sa.m_IsStandardSensors;
                    SafetyAlarmsWrings.Add(wringSa);
                }
            }
            return SafetyAlarmsWrings;
        }

        /// <summary>
        /// Generator version of the controller conversion. Controllers whose line description
        /// equals exactly "XK" come first and all others follow, each part in original order.
        /// Unlike the indoor version, it sets no Guid_IDU and does not call InitWringIDUs.
        /// </summary>
        private ObservableCollection<ControllerWring> GetCtrlInfo(SystemGenerator generator)
        {
            ObservableCollection<ControllerWring> Controllers = new ObservableCollection<ControllerWring>();
            ObservableCollection<ControllerWring> MultiControllersList = new ObservableCollection<ControllerWring>();
            if (generator.m_obController.Count != 0)
            {
                foreach (var ctr in generator.m_obController)
                {
                    if (ctr.Guid_New == Guid.Empty)
                    {
                        ctr.Guid_New = Guid.NewGuid();
                    }

                    ControllerWring wringCtr = new ControllerWring();
                    wringCtr.Guid = ctr.Guid_New;
                    wringCtr.m_IsStandard = ctr.m_IsStandard;
                    wringCtr.m_Model = ctr.m_Model;
                    wringCtr.m_Image = ctr.m_Image;
                    wringCtr.m_ControllerType = ctr.m_ControllerType;
                    wringCtr.m_LineModel = ctr.m_ControllerType.ToDescription();
                    wringCtr.m_ModelCustomer = ctr.m_ModelCustomer;
                    wringCtr.m_IsMultiControl = ctr.m_IsMultiControl;
                    wringCtr.m_IsFirstIDUControl = ctr.m_IsFirstIDUControl;
                    wringCtr.m_ID = ctr.m_ID;
                    wringCtr.m_Name = ctr.m_name;
                    // The check compares the enum description string set just above, so a change
                    // to that description text changes the ordering.
                    if (wringCtr.m_LineModel == "XK")
                    {
                        Controllers.Add(wringCtr);
                    }
                    else
                    {
                        MultiControllersList.Add(wringCtr);
                    }
                }

                foreach (var item in MultiControllersList)
                {
                    Controllers.Add(item);
                }
            }
            return Controllers;
        }

        /// <summary>
        /// Builds one display converter per wiring converter. The picture key follows the split
        /// count (1, 2, 4 or 8), and any other count leaves Image unset. Outside Asia the breaker
        /// text always includes the wire diameter, with no config check. Branch indoor units are
        /// keyed from 1, and port d1d2 values are copied last.
        /// </summary>
        private List<ModeConverter> GetModeConvererInfo(HeatRecoveryWringSys HeatRecoverySys)
        {
            List<ModeConverter> convererInfo = new List<ModeConverter>();
            foreach (var item in HeatRecoverySys.m_ModeCvert)
            {
                ModeConverter ModeInfo = new ModeConverter();
                ModeInfo.M_Guid = item.m_Guid;
                ModeInfo.Od1d2 = item.m_D1D2;
                ModeInfo.Line = item.m_PowerTerminal;
                // The electric source is whatever ToString returns for m_ElectricSource1, not the
                // voltage, phase and frequency format used for units.
                ModeInfo.ElectricSource = item.m_ModeCvert.m_ModeConverter.m_ElectricSource1.ToString();
                switch (item.m_ModeCvert.m_ModeConverter.m_SplitCount)
                {
                    case 1:
                        ModeInfo.Image = "M1TO1";
                        break;
                    case 2:
                        ModeInfo.Image = "M1TO2";
                        break;
                    case 4:
                        ModeInfo.Image = "M1TO4";
                        break;
                    case 8:
                        ModeInfo.Image = "M1TO8";
                        break;
                    case 3:
                        break;
                    default:
                        break;
                }

                ModeInfo.Model = item.m_ModeCvert.m_ModeConverter.m_ModeCvertModelCustomer;
                ModeInfo.Name = item.m_ModeCvert.m_DevName;
                ModeInfo.SplitCount = item.m_ModeCvert.m_ModeConverter.m_SplitCount;
                switch (ProjectContainerHelpr.GetInstance().GetCurrProject().m_ProjectContext.m_Area)
                {
                    case Area.Asia:
                        ModeInfo.BreakWringDio = string.Format("MCA:{0}A  MOP:{1}A",
                            item.m_ModeCvert.m_ModeConverter.m_DeviceElectric.GetBreaker_MCA_MOP(MCA_MOP.MCA), item.m_ModeCvert.m_ModeConverter.m_DeviceElectric.GetBreaker_MCA_MOP(MCA_MOP.MOP));
                        break;
                    default:
                        ModeInfo.BreakWringDio = string.Format("{0}A {1}{2}",
                            item.m_ModeCvert.m_ModeConverter.m_DeviceElectric.GetBreaker(item.m_ModeCvert.m_ModeConverter.m_ModeCvertModel),
                            item.m_ModeCvert.m_ModeConverter.m_DeviceElectric.GetWringDia(), UnitsSymbol.WringDiaSymbol);
                        break;
                }
                // ContainIndoors must be filled before AddModeConvert_D1D2 so the returned object
                // carries both the branch units and the port values.
                ModeInfo.ContainIndoors = GetModeConverter_Branch(item.m_Branch);
                convererInfo.Add(AddModeConvert_D1D2(ModeInfo, item.m_Branch));
            }
            return convererInfo;
        }

        /// <summary>
        /// Overload for HW heat recovery wiring. It matches the other overload and additionally
        /// fills ContainGenerators from each branch, which makes GetModeConvertInfo add generator
        /// counts and lets the HW layout draw generator branches.
        /// </summary>
        private List<ModeConverter> GetModeConvererInfo(HWHeatRecoveryWringSys HeatRecoverySys)
        {
            List<ModeConverter> convererInfo = new List<ModeConverter>();
            foreach (var item in HeatRecoverySys.m_ModeCvert)
            {
                ModeConverter ModeInfo = new ModeConverter();
                ModeInfo.M_Guid = item.m_Guid;
                ModeInfo.Od1d2 = item.m_D1D2;
                ModeInfo.Line = item.m_PowerTerminal;
                ModeInfo.ElectricSource = item.m_ModeCvert.m_ModeConverter.m_ElectricSource1.ToString();
                switch (item.m_ModeCvert.m_ModeConverter.m_SplitCount)
                {
                    case 1:
                        ModeInfo.Image = "M1TO1";
                        break;
                    case 2:
                        ModeInfo.Image = "M1TO2";
                        break;
                    case 4:
                        ModeInfo.Image = "M1TO4";
                        break;
                    case 8:
                        ModeInfo.Image = "M1TO8";
                        break;
                    case 3:
                        break;
                    default:
                        break;
                }

                ModeInfo.Model = item.m_ModeCvert.m_ModeConverter.m_ModeCvertModelCustomer;
                ModeInfo.Name = item.m_ModeCvert.m_DevName;
                ModeInfo.SplitCount = item.m_ModeCvert.m_ModeConverter.m_SplitCount;
                switch (ProjectContainerHelpr.GetInstance().GetCurrProject().m_ProjectContext.m_Area)
                {
                    case Area.Asia:
                        ModeInfo.BreakWringDio = string.Format("MCA:{0}A  MOP:{1}A",
                            item.m_ModeCvert.m_ModeConverter.m_DeviceElectric.GetBreaker_MCA_MOP(MCA_MOP.MCA), item.m_ModeCvert.m_ModeConverter.m_DeviceElectric.GetBreaker_MCA_MOP(MCA_MOP.MOP));
                        break;
                    default:
                        ModeInfo.BreakWringDio = string.Format("{0}A {1}{2}",
                            item.m_ModeCvert.m_ModeConverter.m_DeviceElectric.GetBreaker(item.m_ModeCvert.m_ModeConverter.m_ModeCvertModel),
                            item.m_ModeCvert.m_ModeConverter.m_DeviceElectric.GetWringDia(), UnitsSymbol.WringDiaSymbol);
                        break;
                }
                ModeInfo.ContainIndoors = GetModeConverter_Branch(item.m_Branch);
                ModeInfo.ContainGenerators = GetModeConverter_BranchGenerator(item.m_Branch);
                convererInfo.Add(AddModeConvert_D1D2(ModeInfo, item.m_Branch));
            }
            return convererInfo;
        }

        /// <summary>
        /// Copies per-branch d1d2 values into the fixed I1 to I8 properties. It uses the branch
        /// list count, not SplitCount. For example, 2 branches set I1 and I2. Counts other than 1,
        /// 2, 4 and 8 set nothing.
        /// </summary>
        private ModeConverter AddModeConvert_D1D2(ModeConverter ModeConvert, List<W_ModeCvertBranch> ModeCverBranch)
        {
            int count = ModeCverBranch.Count;
            switch (count)
            {
                case 1: ModeConvert.I1d1d2 = ModeCverBranch[0].m_D1D2;
                    break;
                case 2:
                    ModeConvert.I1d1d2 = ModeCverBranch[0].m_D1D2;
                    ModeConvert.I2d1d2 = ModeCverBranch[1].m_D1D2;
                    break;
                case 4:
                    ModeConvert.I1d1d2 = ModeCverBranch[0].m_D1D2;
                    ModeConvert.I2d1d2 = ModeCverBranch[1].m_D1D2;
                    ModeConvert.I3d1d2 = ModeCverBranch[2].m_D1D2;
                    ModeConvert.I4d1d2 = ModeCverBranch[3].m_D1D2;
                    break;
                case 8:
                    ModeConvert.I1d1d2 = ModeCverBranch[0].m_D1D2;
                    ModeConvert.I2d1d2 = ModeCverBranch[1].m_D1D2;
                    ModeConvert.I3d1d2 = ModeCverBranch[2].m_D1D2;
                    ModeConvert.I4d1d2 = ModeCverBranch[3].m_D1D2;
                    ModeConvert.I5d1d2 = ModeCverBranch[4].m_D1D2;
                    ModeConvert.I6d1d2 = ModeCverBranch[5].m_D1D2;
                    ModeConvert.I7d1d2 = ModeCverBranch[6].m_D1D2;
                    ModeConvert.I8d1d2 = ModeCverBranch[7].m_D1D2;
                    break;
                case 3: break;
            }
            return ModeConvert;
        }

        /// <summary>
        /// Returns branch units keyed 1 to the branch count. Every key is present even when its
        /// branch has no units. For example, branches holding 2, 0, 1 and 0 units give {1:[2
        /// units], 2:[], 3:[1 unit], 4:[]}.
        /// </summary>
        private Dictionary<int, ObservableCollection<IndoorUnits>> GetModeConverter_Branch(List<W_ModeCvertBranch> ModeCverBranch)
        {
            Dictionary<int, ObservableCollection<IndoorUnits>> DidSystemIDU = new Dictionary<int, ObservableCollection<IndoorUnits>>();
            for (int i = 1; i <= ModeCverBranch.Count; i++)
            {
                ObservableCollection<IndoorUnits> BranchIDCollection = new ObservableCollection<IndoorUnits>();
                foreach (var item in ModeCverBranch[i - 1].m_IDUs)
                {
                    // Each branch unit becomes a full indoor row, including its controllers and
                    // alarms.
                    var idu = GetBaseIndoor(item, _ProjSys.m_SelectorType);
                    BranchIDCollection.Add(idu);
                }
                DidSystemIDU.Add(i, BranchIDCollection);
            }
            return DidSystemIDU;
        }

        /// <summary>
        /// Generator counterpart keyed the same way, 1 to the branch count. Each generator goes
        /// through GetGenerator, so its m_SystemGenerator is replaced here as well.
        /// </summary>
        private Dictionary<int, ObservableCollection<GeneratorUnits>> GetModeConverter_BranchGenerator(List<W_ModeCvertBranch> ModeCverBranch)
        {
            Dictionary<int, ObservableCollection<GeneratorUnits>> DidSystemIDU = new Dictionary<int, ObservableCollection<GeneratorUnits>>();
            for (int i = 1; i <= ModeCverBranch.Count; i++)
            {
                ObservableCollection<GeneratorUnits> BranchIDCollection = new ObservableCollection<GeneratorUnits>();
                foreach (var item in ModeCverBranch[i - 1].m_Generators)
                {
                    var idu = GetGenerator(item);
                    BranchIDCollection.Add(idu);
                }
                DidSystemIDU.Add(i, BranchIDCollection);
            }
            return DidSystemIDU;
        }

        /// <summary>
        /// Flattens converters into a tree list linked by ParentId. Converters have parent 0, ports
        /// are children of their converter, and indoor units are children of their port. IDs come
        /// from one counter that runs across all converters. For example, one converter with
        /// SplitCount 2 and a single unit on port 1 gives IDs 1 (converter), 2 (port 1, parent 1),
        /// 3 (unit, parent 2) and 4 (port 2, parent 1).
        /// </summary>
        private ObservableCollection<Group> GetLstGroup(List<ModeConverter> ModeInfo)
        {
            ObservableCollection<Group> GroupList = new ObservableCollection<Group>();
            int Group_Mode_Id = 0;
            int Group_ModeBranch_Id = 0;
            int Id = 0;
            foreach (var Mode in ModeInfo)
            {
                Group group = new Group();
                group.g_Guid = Mode.M_Guid;
                group.ParentId = 0;
                group.NodesType = NodesType.Mode;
                group.GroupName = Mode.Model;
                // The pre-increment means IDs start at 1, which keeps 0 free as the root parent
                // value.
                group.ID = ++Id;
                GroupList.Add(group);
                Group_Mode_Id = Id;
                // Ports are numbered from 1 to SplitCount, the same key base
                // GetModeConverter_Branch uses.
                for (int i = 1; i < Mode.SplitCount + 1; i++)
                {
                    Group group_ModeBranch = new Group();
                    // Port nodes get a new random Guid on every call, so they cannot be matched
                    // across rebuilds by Guid.
                    group_ModeBranch.g_Guid = Guid.NewGuid();
                    group_ModeBranch.ParentId = Group_Mode_Id;
                    group_ModeBranch.NodesType = NodesType.ModeBranch;
                    // The port caption comes from a localized format string filled with the port
                    // number.
                    group_ModeBranch.GroupName = string.Format(LanguageHelper.GetControlLanguage("M40002"), i.ToString());
                    group_ModeBranch.ID = ++Id;
                    Group_ModeBranch_Id = group_ModeBranch.ID;
                    GroupList.Add(group_ModeBranch);
                    // The key check skips ports beyond the branch count, because ContainIndoors
                    // holds keys only up to the number of branches.
                    if (Mode.ContainIndoors.Keys.Contains(i))
                    {
                        for (int j = 0; j < Mode.ContainIndoors[i].Count; j++)
                        {
                            Group group_Idu = new Group();
                            group_Idu.g_Guid = Mode.ContainIndoors[i][j].ID;
                            group_Idu.ParentId = Group_ModeBranch_Id;
                            group_Idu.NodesType = NodesType.Idu;
                            // Generators in a port are not added as nodes. Only indoor units
                            // appear under ports.
                            group_Idu.GroupName = string.Format("{0}", Mode.ContainIndoors[i][j].GroupName);
                            group_Idu.ID = ++Id;
                            GroupList.Add(group_Idu);
                        }
                    }
                }
            }
            return GroupList;
        }
        #endregion

        /// <summary>
        /// Maps an indoor row to a controller family. NormalIDU and Umatch map to normal, XRZ maps
        /// to XRZ, and other types are matched by model substrings in order: the VDR test comes
        /// before the two ND tests. Any label without its own case in the second switch, including
        /// AHB and an empty label, maps to Controller_Duct.
        /// </summary>
        public IDUControllerTypeEnum GetIDUControllerType(IndoorUnits IDU)
        {
            string IDUControllerType = "";
            switch (IDU.IDUType)
            {
                case IDUType.NormalIDU:
                case IDUType.Umatch:
                    IDUControllerType = "Normal"; break;
                case IDUType.XRZ:
                    IDUControllerType = "XRZ"; break;
                default:
                    // Substring tests are ordinal and case-sensitive, so a model string must
                    // contain these exact fragments to match.
                    if (IDU.Model.Contains("VALVAFEN-VDR"))
                    {
                        IDUControllerType = "ERV";
                    }
                    else if (IDU.Model.Contains("VALVAFEN-ND") && IDU.Model.Contains("A/B-T(U)"))
                    {
                        IDUControllerType = "AHB";
                    }
                    else if (IDU.Model.Contains("VALVAFEN-ND") && (IDU.Model.Contains("PLS/C1-T") || IDU.Model.Contains("PMS/A1-T")))
                    {
                        IDUControllerType = "LSPC1";
                    }
                    break;
            }

            switch (IDUControllerType)
            {
                case "Normal": return IDUControllerTypeEnum.Controller_Normal;
                case "ERV": return IDUControllerTypeEnum.Controller_ERV;
                case "LSPC1": return IDUControllerTypeEnum.Controller_LSP_C1;
                case "XRZ": return IDUControllerTypeEnum.XRZ;
                default:
                    return IDUControllerTypeEnum.Controller_Duct;
            }
        }
        #region CreateCanvas
        /// <summary>
        /// Rebuilds the whole diagram from CurrentOutdoorShow. System.GC.Collect is forced before
        /// and after the rebuild. The canvas and the three point lists are cleared first because
        /// every draw step only appends to them. The global controller line is drawn first, then
        /// the layout is chosen by function type.
        /// </summary>
        public void RefreshCanvas(Canvas DgnCanvas)
        {
            GC.Collect();
            DgnCanvas.Children.Clear();
            OduPoint.Clear();
            IduPoint.Clear();
            ConvertorPoint.Clear();
            if (CurrentOutdoorShow.GlobalController != null)
            {
                double topHeight;
                // For Umatch and RoofTop a fixed factor is used. Otherwise the factor is the
                // outdoor count minus one, which pushes the global controller line below the
                // lowest outdoor unit.
                if (_ProjSys.m_SelectorType == SelectorType.Umatch || _ProjSys.m_SelectorType == SelectorType.RoofTop)
                {
                    topHeight = 0.5333333333333333;
                }
                else
                {
                    topHeight = CurrentOutdoorShow.OduCollection.Count - 1;
                }
                double Unit_Canvas_X = 180;
                // For example, with 3 outdoor units topHeight is 2 and Y is 450. The line then
                // runs (90,440), (90,465), (180,465), and the label sits at (45,420).
                double Unit_Canvas_Y = 150 + (topHeight * 150);
                List<Point> G_Controller_Point = new List<Point>();
                G_Controller_Point.Add(new Point(Unit_Canvas_X - 90, Unit_Canvas_Y - 10));
                G_Controller_Point.Add(new Point(Unit_Canvas_X - 90, Unit_Canvas_Y + 15));
                G_Controller_Point.Add(new Point(Unit_Canvas_X, Unit_Canvas_Y + 15));
                var G_Ctrl_Line = GetConnector(G_Controller_Point, Brushes.Blue, new Point((Unit_Canvas_X - 90) / 2, Unit_Canvas_Y - 30), CurrentOutdoorShow.GlobalController, new DoubleCollection() { 5, 0 });
                Canvas.SetLeft(G_Ctrl_Line, 0);
                Canvas.SetTop(G_Ctrl_Line, 0);
                DgnCanvas.Children.Add(G_Ctrl_Line);

                // A short Bezier curve drawn in blue next to the global controller line. Its
                // points move down by the same topHeight times 150 and are placed with a (43,90)
                // canvas offset.
                PathFigure line = new PathFigure();

                line.StartPoint = new Point(40, 50 + topHeight * 150);

                var bezSeg = new BezierSegment(
                new Point(46, 42 + topHeight * 150),
                new Point(50, 58 + topHeight * 150),
                new Point(55, 48 + topHeight * 150),
                true);
                line.Segments.Add(bezSeg);
                List<PathFigure> temp = new List<PathFigure>();
                temp.Add(line);
                PathGeometry connection = new PathGeometry(temp.ToArray());

                System.Windows.Shapes.Path CenterlizedController = new System.Windows.Shapes.Path();
                CenterlizedController.Data = connection;
                CenterlizedController.Stroke = Brushes.Blue;
                CenterlizedController.StrokeThickness = 2;
                Canvas.SetLeft(CenterlizedController, 43);
                Canvas.SetTop(CenterlizedController, 90);
                DgnCanvas.Children.Add(CenterlizedController);
            }
            switch (CurrentOutdoorShow.SystemType)
            {
                case FuncType.Heatpump:
                case FuncType.CoolingOnly:
                case FuncType.WaterHeatpump:
                    InitLoad(DgnCanvas, CurrentOutdoorShow);
                    break;
                case FuncType.WaterHeatRecovery:
                case FuncType.HeatRecovery:
                    // A non-empty generator collection is filled only for HW heat recovery wiring,
                    // so it picks the generator-aware layout.
                    if (CurrentOutdoorShow.GeneratorUnistCollection.Count != 0)
                        InitHWHeatingRecoverLoad(DgnCanvas, CurrentOutdoorShow);
                    else
                        InitHeatingRecoverLoad(DgnCanvas, CurrentOutdoorShow);
                    break;
                case FuncType.HeatWater:
                    InitHeatWaterLoad(DgnCanvas, CurrentOutdoorShow);
                    break;
            }
            GC.Collect();
        }

        /// <summary>
        /// Heat pump layout: legend and length control, outdoor units on the left, indoor rows in a
        /// column with controllers to their right, then the VRF bus and matching resistance. Umatch
        /// and RoofTop move the start down and right by 50. RoofTop draws no outdoor units and puts
        /// indoor rows at x 20.
        /// </summary>
        private void InitLoad(Canvas DgnCanvas, OutdoorSystemWring OduSystem)
        {
            double Odu_X1 = 150;
            double Idu_Y = 180;
            double Idu_X1 = 520;

            // Returns before anything is placed when there are no outdoor units, leaving only the
            // global controller line, if any.
            if (OduSystem.OduCollection.Count == 0)
                return;
            if (_ProjSys.m_SelectorType == SelectorType.Umatch)
            {
                Odu_X1 = Odu_X1 + 50;
                Idu_Y = Idu_Y + 50;
            }
            else if (_ProjSys.m_SelectorType == SelectorType.RoofTop)
            {
                Odu_X1 = Odu_X1 + 50;
                Idu_Y = Idu_Y + 50;
            }
            ItWringLineMessage(DgnCanvas);//线路信息
            ItWringTotallLength(DgnCanvas, OduSystem);//初始化接线长度
            if (_ProjSys.m_SelectorType == SelectorType.Umatch)
            {
                Idu_X1 = 420;
                // ItBaseOduUnits takes this value as the starting Y of the outdoor stack and
                // returns the Y below the last unit. The variable keeps that returned Y for the
                // matching resistance placement.
                Odu_X1 = ItBaseOduUnits(DgnCanvas, Odu_X1, OduSystem.OduCollection);//室外机组
            }
            else if (_ProjSys.m_SelectorType == SelectorType.RoofTop)
            {
                Idu_X1 = 20;
            }
            else
            {
                Odu_X1 = ItBaseOduUnits(DgnCanvas, Odu_X1, OduSystem.OduCollection);//室外机组
            }
            var project = ProjectHelper.GetCurrProject();
            // Gathers this system's indoor units from every wiring group, in group order, to
            // decide the drawing order.
            List<WG_IDU> wG_IDUs = new List<WG_IDU>();
            foreach (var item in project.m_WringControl.m_obWringGroups)
            {
                wG_IDUs.AddRange(item.m_IDUs.Where(p => p.m_GuidSys == OduSystem.Id));
            }
            //接线图  把XRZ IDU 放到前面 其次是有分组关系的室内机
            List<IndoorUnits> tempList = new List<IndoorUnits>();
            // Reordering puts XRZ units first, then grouped units in wiring group order, then the
            // rest in their original order. For example, [A normal, B XRZ, C grouped] becomes [B,
            // C, A]. Replacing IduCollection stores this order in the display model.
            tempList.AddRange(OduSystem.IduCollection.Where(p => p.IDUType == IDUType.XRZ));
            tempList.ForEach(item => { OduSystem.IduCollection.Remove(item); });

            wG_IDUs.ForEach(item =>
            {
                IndoorUnits indoorUnits = OduSystem.IduCollection.FirstOrDefault(p => p.ID == item.m_GuidSelf);
                if (indoorUnits != null)
                {
                    tempList.Add(indoorUnits);
                    OduSystem.IduCollection.Remove(indoorUnits);
                }
            });
            tempList.AddRange(OduSystem.IduCollection);
            OduSystem.IduCollection = new ObservableCollection<IndoorUnits>(tempList);

            // Rows are 110 apart starting at Idu_Y, for example 180, 290 and 400. Controllers
            // start 180 to the right and 12 lower than each row's top-left.
            for (int j = 0; j < OduSystem.IduCollection.Count; j++)
            {
                IduPoint.Add(new Point(Idu_X1, Idu_Y));
                ItIduUnit(DgnCanvas, Idu_X1, Idu_Y, OduSystem.IduCollection[j]);
                ItControllerWring(DgnCanvas, Idu_X1 + 180, Idu_Y + 12, OduSystem.IduCollection[j].ControllerCollection, OduSystem.IduCollection[j].SafetyAlarmsCollection, true);
                Idu_Y = Idu_Y + 110;
            }

            // The shared bus is routed only for VRF. Umatch and RoofTop get no bus connector.
            if (_ProjSys.m_SelectorType == SelectorType.VRF)
            {
                var GentralizedPoint = GetConnectionPoing_Wring(DgnCanvas, OduSystem.OduCollection.Count, IduPoint, OduSystem.LocalCentralController);
                var GentralizedConnectptr = GetConnector(GentralizedPoint, Brushes.Blue, new Point(0, 0), null, new DoubleCollection() { 5, 0 });
                Canvas.SetLeft(GentralizedConnectptr, 0);
                Canvas.SetTop(GentralizedConnectptr, 0);
                DgnCanvas.Children.Add(GentralizedConnectptr);
            }

            // Idu_Y minus 110 is the top of the last drawn row, because the loop always advances
            // once past it.
            ItMatchingResistance(DgnCanvas, Odu_X1, Idu_Y - 110);//匹配电阻
        }

        /// <summary>
        /// Hot water layout: generators are drawn first in the indoor column, then indoor units
        /// continue below with the same 110 spacing. Both kinds add to IduPoint, so the bus passes
        /// every row. Grouped units come first, and XRZ units get no special order here.
        /// </summary>
        private void InitHeatWaterLoad(Canvas DgnCanvas, OutdoorSystemWring OduSystem)
        {
            double Odu_X1 = 150;
            double Idu_Y = 180;
            double Idu_X1 = 520;

            if (OduSystem.OduCollection.Count == 0)
                return;
            ItWringLineMessage(DgnCanvas);//线路信息
            ItWringTotallLength(DgnCanvas, OduSystem);//初始化接线长度
            Odu_X1 = ItBaseOduUnits(DgnCanvas, Odu_X1, OduSystem.OduCollection);//室外机组
            for (int j = 0; j < OduSystem.GeneratorUnistCollection.Count; j++)
            {
                IduPoint.Add(new Point(Idu_X1, Idu_Y));
                ItIduUnit(DgnCanvas, Idu_X1, Idu_Y, OduSystem.GeneratorUnistCollection[j]);
                // Generators have no safety alarms, so null is passed and ItControllerWring skips
                // the alarm pass.
                ItControllerWring(DgnCanvas, Idu_X1 + 180, Idu_Y + 12, OduSystem.GeneratorUnistCollection[j].ControllerCollection, null, true);
                Idu_Y = Idu_Y + 110;
            }

            var project = ProjectHelper.GetCurrProject();
            List<WG_IDU> wG_IDUs = new List<WG_IDU>();
            foreach (var item in project.m_WringControl.m_obWringGroups)
            {
                wG_IDUs.AddRange(item.m_IDUs.Where(p => p.m_GuidSys == OduSystem.Id));
            }

            //接线图  有分组关系的室内机放到前面
            List<IndoorUnits> tempList = new List<IndoorUnits>();
            wG_IDUs.ForEach(item =>
            {
                IndoorUnits indoorUnits = OduSystem.IduCollection.FirstOrDefault(p => p.ID == item.m_GuidSelf);
                if (indoorUnits != null)
                {
                    tempList.Add(indoorUnits);
                    OduSystem.IduCollection.Remove(indoorUnits);
                }
            });
            tempList.AddRange(OduSystem.IduCollection);
            OduSystem.IduCollection = new ObservableCollection<IndoorUnits>(tempList);
            for (int j = 0; j < OduSystem.IduCollection.Count; j++)
            {
                IduPoint.Add(new Point(Idu_X1, Idu_Y));
                ItIduUnit(DgnCanvas, Idu_X1, Idu_Y, OduSystem.IduCollection[j]);
                ItControllerWring(DgnCanvas, Idu_X1 + 180, Idu_Y + 12, OduSystem.IduCollection[j].ControllerCollection, OduSystem.IduCollection[j].SafetyAlarmsCollection, true);
                Idu_Y = Idu_Y + 110;
            }

            // The bus is drawn for every selector type here. ItMatchingResistance still shows the
            // resistance only for VRF.
            var GentralizedPoint = GetConnectionPoing_Wring(DgnCanvas, OduSystem.OduCollection.Count, IduPoint, OduSystem.LocalCentralController);
            var GentralizedConnectptr = GetConnector(GentralizedPoint, Brushes.Blue, new Point(0, 0), null, new DoubleCollection() { 5, 0 });
            Canvas.SetLeft(GentralizedConnectptr, 0);
            Canvas.SetTop(GentralizedConnectptr, 0);
            DgnCanvas.Children.Add(GentralizedConnectptr);

            ItMatchingResistance(DgnCanvas, Odu_X1, Idu_Y - 110);//匹配电阻
        }

        /// <summary>
        /// Heat recovery layout: converters stack in the x 520 column, and each converter's port
        /// units go in a column at x 800 starting level with the converter's top. Connectors are
        /// collected and added after all unit controls so that they sit above them in the canvas's
        /// child order.
        /// </summary>
        private void InitHeatingRecoverLoad(Canvas DgnCanvas, OutdoorSystemWring OduSystem)
        {
            double Odu_X1 = 150;
            double Idu_Y = 180;
            double Idu_X1 = 520;

            double MC_X = Idu_X1 + 180 + 100;
            double MC_Y = 180;
            double Mode_Last = 0;

            List<DiagramDesigner.Connector> connectors = new List<DiagramDesigner.Connector>();

            ItWringLineMessage(DgnCanvas);//线路信息
            ItWringTotallLength(DgnCanvas, OduSystem);//初始化接线长度
            Odu_X1 = ItBaseOduUnits(DgnCanvas, Odu_X1, OduSystem.OduCollection);//室外机组
            for (int i = 0; i < OduSystem.ModeConvertersCollection.Count; i++)
            {
                // ItModelConverter returns the Y below the converter plus a 20 gap, and the
                // converter height. For example, a converter of height 100 at Y 180 returns Y 300
                // and height 100, so MC_Y goes back to 180, the converter's top.
                ItModelConverter(DgnCanvas, out Idu_Y, out Mode_Last, Idu_Y, OduSystem.ModeConvertersCollection[i]);//模式转换器
                MC_Y = Idu_Y - Mode_Last - 20;
                for (int j = 1; j <= OduSystem.ModeConvertersCollection[i].SplitCount; j++)
                {
                    // A port with units gets a connector from x 700 through each unit and rows
                    // stacked 110 apart. An empty or missing port only adds 20 of vertical space.
                    if (OduSystem.ModeConvertersCollection[i].ContainIndoors.Keys.Contains(j) && OduSystem.ModeConvertersCollection[i].ContainIndoors[j].Count != 0)
                    {
                        var Under_IDUCv_ConnectionPoint = GetIduConnectionPoint(OduSystem.ModeConvertersCollection[i].ContainIndoors[j].Count, MC_X, MC_Y + 12);
                        var Under_IDUCv_Connectptr = GetConnector(Under_IDUCv_ConnectionPoint, Brushes.Blue, new Point(0, 0), null, new DoubleCollection() { 5, 0 });
                        connectors.Add(Under_IDUCv_Connectptr);
                        for (int m = 0; m < OduSystem.ModeConvertersCollection[i].ContainIndoors[j].Count; m++)
                        {
                            ItIduUnit(DgnCanvas, MC_X, MC_Y, OduSystem.ModeConvertersCollection[i].ContainIndoors[j][m]);
                            ItControllerWring(DgnCanvas, MC_X + 180, MC_Y + 12, OduSystem.ModeConvertersCollection[i].ContainIndoors[j][m].ControllerCollection, OduSystem.ModeConvertersCollection[i].ContainIndoors[j][m].SafetyAlarmsCollection, false);
                            MC_Y = MC_Y + 110;
                        }
                    }
                    else
                    {
                        MC_Y += 20;
                    }
                }
                if (OduSystem.ModeConvertersCollection[i].ContainIndoors.Keys.Contains(OduSystem.ModeConvertersCollection[i].SplitCount))
                    MC_Y = MC_Y + 10;
                else
                    MC_Y = MC_Y + 90;
            }

            // The bus is routed past the converter points, not the indoor rows, because in this
            // layout indoor units hang off converters.
            var GentralizedPoint = GetConnectionPoing_Wring(DgnCanvas, OduSystem.OduCollection.Count, ConvertorPoint, OduSystem.LocalCentralController);
            var GentralizedConnectptr = GetConnector(GentralizedPoint, Brushes.Blue, new Point(0, 0), null, new DoubleCollection() { 5, 0 });
            connectors.Add(GentralizedConnectptr);

            //匹配电阻
            if (ConvertorPoint.Count != 0)
                ItMatchingResistance(DgnCanvas, Odu_X1, ConvertorPoint[ConvertorPoint.Count - 1].Y);

            // Every connector gets canvas offset (0,0), so its absolute point coordinates are used
            // as they are.
            foreach (DiagramDesigner.Connector connector in connectors)
            {
                Canvas.SetLeft(connector, 0);
                Canvas.SetTop(connector, 0);
                DgnCanvas.Children.Add(connector);
            }

        }

        /// <summary>
        /// Generator-aware heat recovery layout. It follows InitHeatingRecoverLoad, but a port with
        /// no indoor units and at least one generator draws that branch as a single row. That row's
        /// controllers are taken from the first generator in the branch, and its point is added to
        /// IduPoint.
        /// </summary>
        private void InitHWHeatingRecoverLoad(Canvas DgnCanvas, OutdoorSystemWring OduSystem)
        {
            double Odu_X1 = 150;
            double Idu_Y = 180;
            double Idu_X1 = 520;

            double MC_X = Idu_X1 + 180 + 100;
            double MC_Y = 180;
            double Mode_Last = 0;

            List<DiagramDesigner.Connector> connectors = new List<DiagramDesigner.Connector>();

            ItWringLineMessage(DgnCanvas);//线路信息
            ItWringTotallLength(DgnCanvas, OduSystem);//初始化接线长度
            Odu_X1 = ItBaseOduUnits(DgnCanvas, Odu_X1, OduSystem.OduCollection);//室外机组
            for (int i = 0; i < OduSystem.ModeConvertersCollection.Count; i++)
            {
                // The index is set to 0 at the start of each converter, so ItHWModelConverter
                // receives the first entry of GeneratorUnistCollection for every converter. The
                // collection is non-empty whenever this layout is chosen.
                int generatorIndex = 0;
                ItHWModelConverter(DgnCanvas, out Idu_Y, out Mode_Last, Idu_Y, OduSystem.ModeConvertersCollection[i], OduSystem.GeneratorUnistCollection[generatorIndex]);//模式转换器
                MC_Y = Idu_Y - Mode_Last - 20;
                for (int j = 1; j <= OduSystem.ModeConvertersCollection[i].SplitCount; j++)
                {
                    if (OduSystem.ModeConvertersCollection[i].ContainIndoors.Keys.Contains(j) && OduSystem.ModeConvertersCollection[i].ContainIndoors[j].Count != 0)
                    {
                        var Under_IDUCv_ConnectionPoint = GetIduConnectionPoint(OduSystem.ModeConvertersCollection[i].ContainIndoors[j].Count, MC_X, MC_Y + 12);
                        var Under_IDUCv_Connectptr = GetConnector(Under_IDUCv_ConnectionPoint, Brushes.Blue, new Point(0, 0), null, new DoubleCollection() { 5, 0 });
                        connectors.Add(Under_IDUCv_Connectptr);
                        for (int m = 0; m < OduSystem.ModeConvertersCollection[i].ContainIndoors[j].Count; m++)
                        {
                            ItIduUnit(DgnCanvas, MC_X, MC_Y, OduSystem.ModeConvertersCollection[i].ContainIndoors[j][m]);
                            ItControllerWring(DgnCanvas, MC_X + 180, MC_Y + 12, OduSystem.ModeConvertersCollection[i].ContainIndoors[j][m].ControllerCollection, OduSystem.ModeConvertersCollection[i].ContainIndoors[j][m].SafetyAlarmsCollection, false);
                            MC_Y = MC_Y + 110;
                        }
                    }
                    else if (OduSystem.ModeConvertersCollection[i].ContainGenerators.Keys.Contains(j) && OduSystem.ModeConvertersCollection[i].ContainGenerators[j].Count != 0)//某一分支有机组连接
                    {
                        // A generator branch is drawn as one row, so the connector is built for
                        // exactly one unit.
                        var Under_IDUCv_ConnectionPoint = GetIduConnectionPoint(1, MC_X, MC_Y + 12);
                        var Under_IDUCv_Connectptr = new DiagramDesigner.Connector();
                        Under_IDUCv_Connectptr = GetConnector(Under_IDUCv_ConnectionPoint, Brushes.Blue, new Point(0, 0), null, new DoubleCollection() { 5, 0 });
                        connectors.Add(Under_IDUCv_Connectptr);
                        IduPoint.Add(new Point(MC_X, MC_Y));
                        // The whole generator collection for the port is passed as the data object
                        // for a single UCIduModel.
                        ItIduUnit(DgnCanvas, MC_X, MC_Y, OduSystem.ModeConvertersCollection[i].ContainGenerators[j]);
                        ItControllerWring(DgnCanvas, MC_X + 180, MC_Y + 12, OduSystem.ModeConvertersCollection[i].ContainGenerators[j][0].ControllerCollection, null, true);
                        MC_Y = MC_Y + 110;
                        generatorIndex++;
                    }
                    else
                    {
                        MC_Y += 20;
                    }
                }
                if (OduSystem.ModeConvertersCollection[i].ContainIndoors.Keys.Contains(OduSystem.ModeConvertersCollection[i].SplitCount))
                    MC_Y = MC_Y + 10;
                else
                    MC_Y = MC_Y + 90;
            }

            // As in the plain heat recovery layout, the bus follows the converter points.
            // Converter positions are the only input here, while IduPoint entries added above are
            // not used for routing.
            var GentralizedPoint = GetConnectionPoing_Wring(DgnCanvas, OduSystem.OduCollection.Count, ConvertorPoint, OduSystem.LocalCentralController);
            var GentralizedConnectptr = GetConnector(GentralizedPoint, Brushes.Blue, new Point(0, 0), null, new DoubleCollection() { 5, 0 });
            connectors.Add(GentralizedConnectptr);

            //匹配电阻
            if (ConvertorPoint.Count != 0)
                ItMatchingResistance(DgnCanvas, Odu_X1, ConvertorPoint[ConvertorPoint.Count - 1].Y);

            foreach (DiagramDesigner.Connector connector in connectors)
            {
                Canvas.SetLeft(connector, 0);
                Canvas.SetTop(connector, 0);
                DgnCanvas.Children.Add(connector);
            }

        }


        /// <summary>
        /// Places the line legend control at a fixed position, x 520 and y 50, above the unit
        /// columns.
        /// </summary>
        private void ItWringLineMessage(Canvas DgnCanvas)
        {
            UCLineMessage MessageMode = new UCLineMessage();
            MessageMode.SetValue(Canvas.LeftProperty, (double)520);
            MessageMode.SetValue(Canvas.TopProperty, (double)50);
            DgnCanvas.Children.Add(MessageMode);
        }

        /// <summary>
        /// Places the total length control at (180,20) and binds it to the display model.
        /// RefreshCanvas passes CurrentOutdoorShow, so edits in this control reach the
        /// constructor's change handler and are written into the project.
        /// </summary>
        private void ItWringTotallLength(Canvas DgnCanvas, OutdoorSystemWring OduSystem)
        {
            UCWringTotallLength lengthUC = new UCWringTotallLength(OduSystem);
            lengthUC.DataContext = OduSystem;
            lengthUC.SetValue(Canvas.LeftProperty, (double)180);
            lengthUC.SetValue(Canvas.TopProperty, (double)20);
            lengthUC.Width = 300;
            DgnCanvas.Children.Add(lengthUC);
        }

        /// <summary>
        /// Builds the bus polyline. It zig-zags up past the outdoor units at x 420 and 432 to y
        /// 162, crosses to x 508, zig-zags down past each point in OtherPoint at x 508 and 520,
        /// then ends through the optional local controller near x 350. With no other points the
        /// whole path is replaced by a single (0,0) point and no local controller is placed.
        /// </summary>
        private List<Point> GetConnectionPoing_Wring(Canvas DgnCanvas, int Odu, List<Point> OtherPoint, CentralizedCtrlModel LocalController)
        {
            List<Point> Point = new List<Point>();
            double Odu_X1 = 420;//ODU核心线
            double Odu_X2 = Odu_X1 + 12;//ODU核心线转折U
            double Idu_X1 = 508;//IDU核心线
            double Idu_X2 = 520;//IDU核心线转折U

            // Outdoor units are walked from the bottom one up. For example, Odu 2 gives (420,312),
            // (432,300), then (432,174), (420,162). Odu 1 gives only (420,162).
            for (int i = Odu; i > 0; i--)
            {
                if (Odu == 1)//单系统 不绘制第二个转折U 且 终点 IDU核心线的坐标为162
                {
                    Point DuoPoint3 = new Point(Odu_X1, 162);
                    Point.Add(DuoPoint3);
                }
                else if (i == 1)//最后一台ODU 绘制第二个转折U
                {
                    Point DuoPoint2 = new Point(Odu_X2, 162 + 12);
                    Point.Add(DuoPoint2);
                    Point DuoPoint3 = new Point(Odu_X1, 162);
                    Point.Add(DuoPoint3);
                }
                else if (i == Odu)//第一台ODU
                {
                    Point DuoPoint2 = new Point(Odu_X1, (i - 1) * 150 + 150 + 12);
                    Point.Add(DuoPoint2);
                    Point DuoPoint1 = new Point(Odu_X2, (i - 1) * 150 + 150);
                    Point.Add(DuoPoint1);
                }
                else
                {
                    Point DuoPoint1 = new Point(Odu_X2, (i - 1) * 150 + 150 + 24);
                    Point.Add(DuoPoint1);
                    Point DuoPoint2 = new Point(Odu_X1, (i - 1) * 150 + 150 + 12);
                    Point.Add(DuoPoint2);
                    Point DuoPoint3 = new Point(Odu_X2, (i - 1) * 150 + 150);
                    Point.Add(DuoPoint3);
                }
            }

            Point IDUPoint1 = new Point(Idu_X1, 162);
            Point.Add(IDUPoint1);
            // Each unit or converter gets a notch at x 520, 12 below its top. Middle entries add a
            // third point 24 below so the line returns to x 508 before the next one.
            for (int i = 0; i < OtherPoint.Count; i++)
            {
                // A single entry always uses Y 180, which is the default first-row Y of the
                // layouts, and not that entry's own Y.
                if (OtherPoint.Count == 1)
                {
                    Point DuoPoint2 = new Point(Idu_X1, 180);
                    Point.Add(DuoPoint2);
                    Point DuoPoint3 = new Point(Idu_X2, 180 + 12);
                    Point.Add(DuoPoint3);
                }
                else if (i < OtherPoint.Count - 1)
                {
                    Point DuoPoint1 = new Point(Idu_X1, OtherPoint[i].Y);
                    Point.Add(DuoPoint1);
                    Point DuoPoint2 = new Point(Idu_X2, OtherPoint[i].Y + 12);
                    Point.Add(DuoPoint2);
                    Point DuoPoint3 = new Point(Idu_X1, OtherPoint[i].Y + 24);
                    Point.Add(DuoPoint3);
                }
                else
                {
                    Point DuoPoint1 = new Point(Idu_X1, OtherPoint[i].Y);
                    Point.Add(DuoPoint1);
                    Point DuoPoint2 = new Point(Idu_X2, OtherPoint[i].Y + 12);
                    Point.Add(DuoPoint2);
                }
            }
            //确认是否有 本控
            //如果有本控 并且本控的坐标要大于 ODU + Spaces的关系
            double num = Odu * 120 + (Odu - 1) * 30 + 150;
            if (OtherPoint.Count >= 1)
            {
                // If the last unit lies below the outdoor stack, the line ends at that unit's
                // level. Otherwise it first drops along x 508 to num + 30, so the local controller
                // sits below the outdoor units.
                if (OtherPoint[OtherPoint.Count - 1].Y > num)
                {
                    Point.AddRange(LocalControllerWring(DgnCanvas, 440, OtherPoint[OtherPoint.Count - 1].Y + 12, LocalController));
                    Point DuoPoint1 = new Point(360, OtherPoint[OtherPoint.Count - 1].Y + 12);
                    Point.Add(DuoPoint1);//核心线起点
                    Point DuoPoint2 = new Point(350, OtherPoint[OtherPoint.Count - 1].Y + 12 + 12);
                    Point.Add(DuoPoint2);//核心线终点
                }
                else
                {
                    Point DuoPoint1 = new Point(508, OtherPoint[OtherPoint.Count - 1].Y + 12 + 12);
                    Point.Add(DuoPoint1);
                    Point DuoPoint3 = new Point(508, (num + 60) - 30);
                    Point.Add(DuoPoint3);
                    Point.AddRange(LocalControllerWring(DgnCanvas, 440, (num + 60) - 30, LocalController));
                    Point DuoPoint2 = new Point(360, ((num + 60) - 30));
                    Point.Add(DuoPoint2);//核心线起点
                    Point DuoPoint4 = new Point(350, ((num + 60) - 30) + 12);
                    Point.Add(DuoPoint4);//核心线终点
                }
            }
            else
            {
                Point.Clear();
                Point.Add(new Point(0, 0));
            }
            return Point;
        }



        /// <summary>
        /// Places controller and alarm controls in one row. Umatch and RoofTop shift the start
        /// right by 160. Controls begin 180 to the right of X and are spaced 80 apart, with alarms
        /// following the controllers. Connection lines are drawn only when some controller is not
        /// of type ControllerType.GC. For example, X 700 on VRF places controls at 880, 960 and so
        /// on.
        /// </summary>
        private void ItControllerWring(Canvas DgnCanvas, double X, double Y, ObservableCollection<ControllerWring> controllers, ObservableCollection<SafetyAlarmsWring> SafetyAlarms, bool IsHideGroupController = true)
        {
            double x = 0;
            if (_ProjSys.m_SelectorType == SelectorType.Umatch || _ProjSys.m_SelectorType == SelectorType.RoofTop)
            {
                X = X + 160;
            }
            x = X + 160 + 20;
            if (controllers.Any(item => item.m_ControllerType != ControllerType.GC))
            {
                x = X + 160 + 20;
                CtrlConnectionLine(DgnCanvas, X, Y, controllers, IsHideGroupController);
            }
            foreach (var item in controllers)
            {
                // When hiding is on, a multi-control controller is drawn only on its first indoor
                // unit. Later units show only the connection line back to it.
                if (IsHideGroupController && item.m_IsMultiControl && !item.m_IsFirstIDUControl)
                {
                    continue;
                }
                UCController cx = new UCController();
                cx.SetValue(Canvas.LeftProperty, x);
                cx.SetValue(Canvas.TopProperty, (double)Y - 20);
                cx.DataContext = item;
                DgnCanvas.Children.Add(cx);
                x = x + 80;
            }

            if (SafetyAlarms != null)
            {
                foreach (var item in SafetyAlarms)
                {
                    UCController cx = new UCController();
                    cx.SetValue(Canvas.LeftProperty, x);
                    cx.SetValue(Canvas.TopProperty, (double)Y - 20);
                    cx.DataContext = item;
                    DgnCanvas.Children.Add(cx);
                    x = x + 80;
                }
            }
        }

        /// <summary>
        /// Chooses which line shapes to draw. A straight line appears when a non-GC single-unit
        /// controller exists, and a multi-unit line appears when any multi-control controller
        /// exists. The multi-unit line is told whether it is the only line, so it can stay straight
        /// instead of detouring over the other.
        /// </summary>
        private void CtrlConnectionLine(Canvas DgnCanvas, double X, double Y, ObservableCollection<ControllerWring> controllers, bool IsHideGroupController)
        {
            var NoMulti = controllers.FirstOrDefault(item => item.m_ControllerType != ControllerType.GC && !item.m_IsMultiControl);
            var Multi = controllers.FirstOrDefault(item => item.m_IsMultiControl);

            if (NoMulti != null)
            {
                CtrlOneByOneConnectionLine(DgnCanvas, X, Y);
            }

            if (Multi != null)
            {
                CtrlOneByMoreConnectionLine(DgnCanvas, X, Y, Multi.m_IsFirstIDUControl, NoMulti == null, IsHideGroupController);
            }
        }

        private void CtrlOneByOneConnectionLine(Canvas DgnCanvas, double X, double Y)
        {
            List<Point> OneByOneCtrlPoint = new List<Point>();
            OneByOneCtrlPoint.Add(new Point(X, Y));
            OneByOneCtrlPoint.Add(new Point(X + 160, Y));

            var OneByOneCtrlPointConnector = GetConnector(OneByOneCtrlPoint, Brushes.Blue, new Point(0, 0), null, new DoubleCollection() { 5, 0 });
            Canvas.SetLeft(OneByOneCtrlPointConnector, 0);
            Canvas.SetTop(OneByOneCtrlPointConnector, 0);
            DgnCanvas.Children.Add(OneByOneCtrlPointConnector);
        }

        /// <summary>
        /// Three shapes are possible. The owning unit, or any unit when hiding is off, gets a
        /// straight line to X+175 when it is the only line, or a detour 30 above the row ending at
        /// (X+275, Y-15). Other units get a hook up to (X, Y-110), one row above, since rows are
        /// 110 apart.
        /// </summary>
        private void CtrlOneByMoreConnectionLine(Canvas DgnCanvas, double X, double Y, bool IsFirstIDU, bool IsSingle, bool IsHideGroupController)
        {
            List<Point> OneByMoreCtrlPoint = new List<Point>();
            if (IsFirstIDU || !IsHideGroupController)
            {
                if (IsSingle)
                {
                    OneByMoreCtrlPoint.Add(new Point(X, Y));
                    OneByMoreCtrlPoint.Add(new Point(X + 175, Y));


                }
                else
                {
                    OneByMoreCtrlPoint.Add(new Point(X, Y));
                    OneByMoreCtrlPoint.Add(new Point(X + 30, Y - 30));
                    OneByMoreCtrlPoint.Add(new Point(X + 160 + 40 + 60, Y - 30));
                    OneByMoreCtrlPoint.Add(new Point(X + 160 + 40 + 75, Y - 15));
                }
            }
            else
            {
                OneByMoreCtrlPoint.Add(new Point(X, Y));
                OneByMoreCtrlPoint.Add(new Point(X + 15, Y - 15));
                OneByMoreCtrlPoint.Add(new Point(X + 15, (Y - 70 - 40 + 15)));
                OneByMoreCtrlPoint.Add(new Point(X, (Y - 70 - 40)));
            }

            var OneByOneCtrlPointConnector = GetConnector(OneByMoreCtrlPoint, Brushes.YellowGreen, new Point(0, 0), null, new DoubleCollection() { 5, 0 });
            Canvas.SetLeft(OneByOneCtrlPointConnector, 0);
            Canvas.SetTop(OneByOneCtrlPointConnector, 0);
            DgnCanvas.Children.Add(OneByOneCtrlPointConnector);
        }

        /// <summary>
        /// When a local controller exists, returns a small downward notch (X,Y), (X-12,Y+12),
        /// (X-24,Y) to splice into the bus and places the controller control at x 390, 12 below Y.
        /// With no controller it returns an empty list and draws nothing.
        /// </summary>
        private List<Point> LocalControllerWring(Canvas DgnCanvas, double X, double Y, CentralizedCtrlModel LocalController)
        {
            // 本地控制器
            List<Point> point = new List<Point>();
            if (LocalController != null)
            {
                Point Controller_1 = new Point(X, Y);
                point.Add(Controller_1);
                Point Controller_2 = new Point(X - 12, Y + 12);
                point.Add(Controller_2);
                Point Controller_3 = new Point(X - 24, Y);
                point.Add(Controller_3);

                UCLocalController uccontroller = new UCLocalController();
                uccontroller.DataContext = LocalController;
                uccontroller.SetValue(Canvas.LeftProperty, (double)350 + 40);
                uccontroller.SetValue(Canvas.TopProperty, (double)Y + 12);
                DgnCanvas.Children.Add(uccontroller);
            }
            return point;
        }

        /// <summary>
        /// Draws outdoor units stacked down from the given Y at x 180. Each unit is 240 by 120 with
        /// a red dashed power line from x 20 and its breaker text at the left. The return value is
        /// the last unit's top plus 120. For example, a start of 150 with 2 units draws at 150 and
        /// 300 and returns 420. With no units it returns the start minus 30.
        /// </summary>
        private double ItBaseOduUnits(Canvas DgnCanvas, double Odu_Y, ObservableCollection<OutdoorUnits> BaseOduUnits)
        {
            double Odu_X1 = 180;
            for (int i = 0; i < BaseOduUnits.Count; i++)
            {
                #region 室外机

                OduPoint.Add(new Point(Odu_X1 + 240, Odu_Y));
                UCOduModel OduWring = new UCOduModel();
                OduWring.DataContext = BaseOduUnits[i];
                OduWring.SetValue(Canvas.LeftProperty, Odu_X1);
                OduWring.SetValue(Canvas.TopProperty, Odu_Y);
                OduWring.Width = 240;
                OduWring.Height = 120;
                DgnCanvas.Children.Add(OduWring);
                #endregion

                #region 室外机电源线
                List<Point> p1 = new List<Point>();
                p1.Add(new Point(20, Odu_Y + 105));
                p1.Add(new Point(Odu_X1, Odu_Y + 105));

                // The power source label sits 20 above the power line, which is drawn 105 below
                // the unit top.
                Point txtPoint = new Point(20, Odu_Y + 100 - 15);

                var OduElectric = GetConnector(p1, Brushes.Red, txtPoint, BaseOduUnits[i].ElectricSource, new DoubleCollection() { 8, 2 });

                Canvas.SetLeft(OduElectric, 0);
                Canvas.SetTop(OduElectric, 0);
                DgnCanvas.Children.Add(OduElectric);
                #endregion

                #region 空开-配管描述
                TextBlock OduText = new TextBlock();
                OduText.Text = BaseOduUnits[i].Breaker_WringDia;
                OduText.SetValue(Canvas.LeftProperty, (double)20);
                OduText.SetValue(Canvas.TopProperty, (double)Odu_Y + 105);
                DgnCanvas.Children.Add(OduText);
                #endregion

                Odu_Y = Odu_Y + 150;//换行继续绘制下一个ODU以及外加电源线
            }
            Odu_Y = Odu_Y - 30;
            return Odu_Y;
        }

        /// <summary>
        /// The unit object, which may be an indoor row, a generator row or a generator collection,
        /// is passed both to the control's constructor and as its DataContext.
        /// </summary>
        private void ItIduUnit(Canvas DgnCanvas, double X, double Y, object IduUnit)
        {
            UCIduModel Indoor = new UCIduModel(IduUnit);
            Indoor.SetValue(Canvas.LeftProperty, X);
            Indoor.SetValue(Canvas.TopProperty, Y);
            Indoor.DataContext = IduUnit;
            DgnCanvas.Children.Add(Indoor);
        }

        /// <summary>
        /// Draws one converter at x 520 and adds its point to ConvertorPoint even when nothing is
        /// drawn. The Y output is the input plus height plus 20, and Mode_Last is the height. A
        /// single-port converter whose port has no units, a split count of 3, or any other count
        /// draws nothing and returns Y unchanged with height 0.
        /// </summary>
        private void ItModelConverter(Canvas DgnCanvas, out double Y, out double Mode_Last, double Mode_Y, ModeConverter ModelConverter)
        {
            double Mode_X = 520;
            Y = Mode_Y;
            Dictionary<int, int> MC_Info = new Dictionary<int, int>();
            // Per-port unit counts are passed to the converter control, so the control can size
            // itself to the branch contents.
            MC_Info = GetModeConvertInfo(ModelConverter);
            ConvertorPoint.Add(new Point(Mode_X, Mode_Y));
            double Mode_Y1 = 0;
            double PointH = 0;//转接器的高
            switch (ModelConverter.SplitCount)
            {
                case 1:
                    if (MC_Info[1] == 0)
                        break;
                    UCModelConvertorOne Mode_1 = new UCModelConvertorOne(MC_Info[1]);
                    Mode_1.SetValue(Canvas.LeftProperty, Mode_X);
                    Mode_1.SetValue(Canvas.TopProperty, Mode_Y);
                    Mode_1.DataContext = ModelConverter;
                    DgnCanvas.Children.Add(Mode_1);
                    PointH = Mode_1.Height;
                    Mode_Y1 = PointH + 20;
                    break;
                case 2:
                    UCModelConvertorTwo Mode_2 = new UCModelConvertorTwo(MC_Info);
                    Mode_2.SetValue(Canvas.LeftProperty, Mode_X);
                    Mode_2.SetValue(Canvas.TopProperty, Mode_Y);
                    Mode_2.DataContext = ModelConverter;
                    PointH = Mode_2.Height;
                    DgnCanvas.Children.Add(Mode_2);
                    Mode_Y1 = PointH + 20;
                    break;
                case 4:
                    UCModelConvertorFour Mode_4 = new UCModelConvertorFour(MC_Info);
                    Mode_4.SetValue(Canvas.LeftProperty, Mode_X);
                    Mode_4.SetValue(Canvas.TopProperty, Mode_Y);
                    Mode_4.DataContext = ModelConverter;
                    PointH = Mode_4.Height;
                    DgnCanvas.Children.Add(Mode_4);
                    Mode_Y1 = PointH + 20;
                    break;
                case 8:
                    UCModelConvertorEight Mode_8 = new UCModelConvertorEight(MC_Info);
                    Mode_8.SetValue(Canvas.LeftProperty, Mode_X);
                    Mode_8.SetValue(Canvas.TopProperty, Mode_Y);
                    Mode_8.DataContext = ModelConverter;
                    PointH = Mode_8.Height;
                    DgnCanvas.Children.Add(Mode_8);
                    Mode_Y1 = PointH + 20;
                    break;
                case 3:
                    break;
            }


            Y = Y + Mode_Y1;
            Mode_Last = PointH;
        }

        /// <summary>
        /// Like ItModelConverter, but a single-port converter with no units on its port is drawn
        /// when a generator is supplied. That branch adds a control and then continues into the
        /// shared single-port code below, which adds another UCModelConvertorOne at the same
        /// position and sets the height again. With a null generator nothing is drawn.
        /// </summary>
        private void ItHWModelConverter(Canvas DgnCanvas, out double Y, out double Mode_Last, double Mode_Y, ModeConverter ModelConverter, GeneratorUnits generator)
        {
            double Mode_X = 520;
            Y = Mode_Y;
            Dictionary<int, int> MC_Info = new Dictionary<int, int>();
            MC_Info = GetModeConvertInfo(ModelConverter);
            ConvertorPoint.Add(new Point(Mode_X, Mode_Y));
            double Mode_Y1 = 0;
            double PointH = 0;//转接器的高
            switch (ModelConverter.SplitCount)
            {
                case 1:
                    if (MC_Info[1] == 0)
                    {
                        if (generator != null)
                        {
                            UCModelConvertorOne GenMode = new UCModelConvertorOne(MC_Info[1]);
                            GenMode.SetValue(Canvas.LeftProperty, Mode_X);
                            GenMode.SetValue(Canvas.TopProperty, Mode_Y);
                            GenMode.DataContext = ModelConverter;
                            DgnCanvas.Children.Add(GenMode);
                            PointH = GenMode.Height;
                            Mode_Y1 = PointH + 20;
                        }
                        else
                        {
                            break;
                        }
                    }
                    UCModelConvertorOne Mode_1 = new UCModelConvertorOne(MC_Info[1]);
                    Mode_1.SetValue(Canvas.LeftProperty, Mode_X);
                    Mode_1.SetValue(Canvas.TopProperty, Mode_Y);
                    Mode_1.DataContext = ModelConverter;
                    DgnCanvas.Children.Add(Mode_1);
                    PointH = Mode_1.Height;
                    Mode_Y1 = PointH + 20;
                    break;
                case 2:
                    UCModelConvertorTwo Mode_2 = new UCModelConvertorTwo(MC_Info);
                    Mode_2.SetValue(Canvas.LeftProperty, Mode_X);
                    Mode_2.SetValue(Canvas.TopProperty, Mode_Y);
                    Mode_2.DataContext = ModelConverter;
                    PointH = Mode_2.Height;
                    DgnCanvas.Children.Add(Mode_2);
                    Mode_Y1 = PointH + 20;
                    break;
                case 4:
                    UCModelConvertorFour Mode_4 = new UCModelConvertorFour(MC_Info);
                    Mode_4.SetValue(Canvas.LeftProperty, Mode_X);
                    Mode_4.SetValue(Canvas.TopProperty, Mode_Y);
                    Mode_4.DataContext = ModelConverter;
                    PointH = Mode_4.Height;
                    DgnCanvas.Children.Add(Mode_4);
                    Mode_Y1 = PointH + 20;
                    break;
                case 8:
                    UCModelConvertorEight Mode_8 = new UCModelConvertorEight(MC_Info);
                    Mode_8.SetValue(Canvas.LeftProperty, Mode_X);
                    Mode_8.SetValue(Canvas.TopProperty, Mode_Y);
                    Mode_8.DataContext = ModelConverter;
                    PointH = Mode_8.Height;
                    DgnCanvas.Children.Add(Mode_8);
                    Mode_Y1 = PointH + 20;
                    break;
                case 3:
                    break;
            }


            Y = Y + Mode_Y1;
            Mode_Last = PointH;
        }

        /// <summary>
        /// Places the matching resistance only for VRF, at x 240. If the outdoor bottom Y1 is lower
        /// on screen than Y2, it goes 35 below Y1, otherwise 15 below Y2. For example, Y1 420 and
        /// Y2 400 give 455.
        /// </summary>
        private void ItMatchingResistance(Canvas DgnCanvas, double Y1, double Y2)
        {
            if (_ProjSys.m_SelectorType == SelectorType.VRF)
            {
                UCMatchingResistance ucMatchingResistance = new UCMatchingResistance();
                ucMatchingResistance.SetValue(Canvas.LeftProperty, (double)90 + 150);
                ucMatchingResistance.SetValue(Canvas.TopProperty, Y1 > Y2 ? Y1 + 60 - 30 + 5 : Y2 + 15);
                ucMatchingResistance.Width = 120;
                ucMatchingResistance.Height = 50;
                DgnCanvas.Children.Add(ucMatchingResistance);
                return;
            }
            else
            {
                return;
            }
        }


        /// <summary>
        /// Counts units per port, keyed 1 to SplitCount. Ports with no key in the branch
        /// dictionaries are left out. When a converter has generator branches, indoor and generator
        /// counts are added. For example, port 1 with 2 units and 1 generator gives {1:3}.
        /// </summary>
        private Dictionary<int, int> GetModeConvertInfo(ModeConverter ConverterInfo)
        {
            Dictionary<int, int> IDUCount = new Dictionary<int, int>();
            for (int i = 1; i <= ConverterInfo.SplitCount; i++)
            {
                if (ConverterInfo.ContainGenerators.Count != 0)
                {
                    if (ConverterInfo.ContainIndoors.Keys.Contains(i) || ConverterInfo.ContainGenerators.Keys.Contains(i))
                    {
                        IDUCount.Add(i, ConverterInfo.ContainIndoors[i].Count + ConverterInfo.ContainGenerators[i].Count);
                    }
                }
                else
                {
                    if (ConverterInfo.ContainIndoors.Keys.Contains(i))
                    {
                        IDUCount.Add(i, ConverterInfo.ContainIndoors[i].Count);
                    }
                }
            }
            return IDUCount;
        }

        /// <summary>
        /// Builds the connector from a converter column to its stacked port units. It starts 100
        /// left of the unit column and zig-zags between x and x-12 for each row 110 apart. For
        /// example, 2 units at x 800 and y 192 give (700,192), (800,192), (788,204), (788,290),
        /// (800,302). Zero units give only the start point.
        /// </summary>
        private List<Point> GetIduConnectionPoint(int idus, double Idu_X1, double Idu_Y)
        {
            List<Point> point = new List<Point>();
            double IDU_X2 = Idu_X1 - 12;
            Point In_startPoint = new Point(Idu_X1 - 100, Idu_Y);//IDUCT起始坐标
            point.Add(In_startPoint);
            for (int i = 0; i < idus; i++)
            {
                if (idus == 1)
                {
                    Point point2 = new Point(Idu_X1, Idu_Y);
                    point.Add(point2);
                }
                else if (i == 0)
                {
                    Point point1 = new Point(Idu_X1, Idu_Y);
                    point.Add(point1);
                    Point point2 = new Point(IDU_X2, 12 + Idu_Y);
                    point.Add(point2);
                }
                else if (i < idus - 1)
                {
                    Point point1 = new Point(IDU_X2, i * 110 + Idu_Y - 12);
                    point.Add(point1);
                    Point point2 = new Point(Idu_X1, i * 110 + Idu_Y);
                    point.Add(point2);
                    Point point3 = new Point(IDU_X2, i * 110 + Idu_Y + 12);
                    point.Add(point3);
                }
                else
                {
                    Point point1 = new Point(IDU_X2, i * 110 + Idu_Y - 12);
                    point.Add(point1);

                    Point point2 = new Point(Idu_X1, i * 110 + Idu_Y);
                    point.Add(point2);
                }
            }
            return point;
        }

        /// <summary>
        /// Wraps the points in one PathGeometry figure built from a single polyline and creates a
        /// DiagramDesigner connector, adding the label point and text only when the text is
        /// non-null. linePoints needs at least one element because the first point is the figure
        /// start. A dash array of {5,0} has no gaps, so the line looks solid.
        /// </summary>
        private DiagramDesigner.Connector GetConnector(List<System.Windows.Point> linePoints, SolidColorBrush colour, System.Windows.Point txtPoint, string txtContent, System.Windows.Media.DoubleCollection StrokeDashArray)
        {
            PathGeometry path = new PathGeometry();

            PathFigure PofStart = new PathFigure();
            PofStart.StartPoint = linePoints[0];
            var lineSegment = new PolyLineSegment(linePoints, true);
            PofStart.Segments.Add(lineSegment);

            path.Figures.Add(PofStart);
            PathConnection = path;
            DiagramDesigner.Connector connector;
            if (txtContent == null)
            {
                connector = new DiagramDesigner.Connector(PathConnection);
            }
            else
            {
                connector = new DiagramDesigner.Connector(PathConnection, txtPoint, txtContent);
            }
            connector.PathColor = colour;
            connector.StrokeDashArray = StrokeDashArray;
            return connector;
        }
        #endregion
    }
}
