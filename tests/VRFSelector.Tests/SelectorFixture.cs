using System;
using System.IO;
using Microsoft.Extensions.DependencyInjection;
using VRFCommon;
using VRFCommon.Helper;
using VRFCommon.Units;
using VRFDataBase;
using VRFModel.Common;
using VRFModel.Enum;
using VRFProject;
using VRFProject.IndoorUnit;
using VRFProject.OutdoorUnit;
using VRFProject.Project;
using VRFSelectionLogic.IndoorDesignContext;
using VRFSelectionLogic.OutdoorDesignContext;
using Xunit;

namespace VRFSelector.Tests
{
    /// <summary>
    /// Starts the data layer over the seed database as App.OnStartup does (the user data folder in
    /// a fresh temporary folder: Mono takes LocalApplicationData from XDG_DATA_HOME), and makes
    /// a project with one heat-pump system selected from the seed catalogue.
    /// </summary>
    public class SelectorFixture
    {
        public SelectorFixture()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "VRFSelector.Tests", Guid.NewGuid().ToString("N")));
            AppDataPathHelper.Initialize();
            AppServices.Provider = new ServiceCollection()
                .AddVrfInfrastructure("SQLite")
                .AddVrfHelpers()
                .BuildServiceProvider()
                .WarmUpVrfHelpers();
        }

        public static VRFProject.Project.Project NewProject()
        {
            ProjectContext context = new ProjectContext();
            context.m_ProjectInfo = new ProjectInfo();
            context.m_Freq = FrequenceType._50Hz;
            context.m_Area = Area.Europe;
            ProjectContainerHelpr helper = ProjectContainerHelpr.GetInstance();
            helper.NewProject(context);
            helper.InitBuildTree("Build", "Floor", "Room", "Layer", "Tool");
            helper.InitNotConnectFloor("NotConnected");
            return helper.GetCurrProject();
        }

        public static SystemIDU Indoor(string name, double coolingKw)
        {
            NormalIDUDgnContext context = new NormalIDUDgnContext
            {
                m_strSeriesFlag = "Cassette",
                m_douCoolingLoad = new Energy { CalcValue = coolingKw },
                m_douHeatingLoad = new Energy { CalcValue = coolingKw * 1.1 },
                m_douSensibleLoad = new Energy { CalcValue = coolingKw * 0.7 },
            };
            context.m_dgnCondition_C.Indoor_DB = new Temperature { CalcValue = 27 };
            context.m_dgnCondition_C.Indoor_WB = new Temperature { CalcValue = 19 };
            context.m_dgnCondition_C.Outdoor_DB = new Temperature { CalcValue = 35 };
            context.m_dgnCondition_H.Indoor_DB = new Temperature { CalcValue = 20 };
            context.m_dgnCondition_H.Outdoor_DB = new Temperature { CalcValue = 7 };
            context.m_dgnCondition_H.Outdoor_WB = new Temperature { CalcValue = 6 };
            SystemIDU idu = new SystemIDU { m_IDUName = name, m_SelectorType = SelectorType.VRF, m_IDUDgnContext = context };
            idu.SelectUnit(true);
            return idu;
        }

        /// <summary>
        /// A heat-pump system of the seed catalogue (three cassettes on the 22.4 kW outdoor unit),
        /// outdoor unit selected.
        /// </summary>
        public static ProjectSystem NewSystem()
        {
            BaseODUDgnContext context = new BaseODUDgnContext { m_strSeriesFlag = "VRF_HP", m_FuncType = FuncType.Heatpump, m_douDgnCapaRatio = 1.3,
                m_dgnCondition_C = new dgnCondition_C(), m_dgnCondition_H = new dgnCondition_H(),
                m_ElectricSource = new ElectricSource { Voltage = "380-415V", Frequence = 50, Phase = 3 } };
            context.m_dgnCondition_C.Outdoor_DB = new Temperature { CalcValue = 35 };
            context.m_dgnCondition_H.Outdoor_DB = new Temperature { CalcValue = 7 };
            context.m_dgnCondition_H.Outdoor_WB = new Temperature { CalcValue = 6 };
            ProjectSystem system = new ProjectSystem { m_ODUName = "ODU 1", m_SelectorType = SelectorType.VRF, m_ODUDgnContext = context };
            system.AddIDU(Indoor("IDU 3", 7.1));
            system.AddIDU(Indoor("IDU 1", 7.1));
            system.AddIDU(Indoor("IDU 2", 5.6));
            system.SelectUnit();
            return system;
        }
    }

    [CollectionDefinition("Selector")]
    public class SelectorCollection : ICollectionFixture<SelectorFixture>
    {
    }
}
