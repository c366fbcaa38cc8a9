using VRFCommon;
using VRFCommon.Units;
using VRFModel.Common;
using VRFModel.Enum;
using VRFProject;
using VRFProject.IndoorUnit;
using VRFProject.OutdoorUnit;
using VRFProject.Piping;
using VRFProject.Project;
using VRFSelectionLogic.IndoorDesignContext;
using VRFSelectionLogic.OutdoorDesignContext;
using Xunit;

namespace VRFProject.Tests
{
    /// <summary>
    /// Builds projects and systems over the seed database (DataLayerFixture) the way the selector
    /// does: indoor units selected from loads, then the outdoor unit. Linked into VRFProject.Tests
    /// and VRFSelector.Tests.
    /// </summary>
    public static class ProjectFixture
    {
        public static Project.Project NewProject()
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
        /// A heat-pump system of the seed catalogue with the given indoor units (the heat-pump
        /// range 0.8..1.1 of the smallest outdoor unit, 22.4 kW, needs three cassettes).
        /// </summary>
        public static ProjectSystem NewSystem(params SystemIDU[] idus)
        {
            BaseODUDgnContext context = new BaseODUDgnContext { m_strSeriesFlag = "VRF_HP", m_FuncType = FuncType.Heatpump, m_douDgnCapaRatio = 1.3,
                m_dgnCondition_C = new dgnCondition_C(), m_dgnCondition_H = new dgnCondition_H(),
                m_ElectricSource = new ElectricSource { Voltage = "380-415V", Frequence = 50, Phase = 3 } };
            context.m_dgnCondition_C.Outdoor_DB = new Temperature { CalcValue = 35 };
            context.m_dgnCondition_H.Outdoor_DB = new Temperature { CalcValue = 7 };
            context.m_dgnCondition_H.Outdoor_WB = new Temperature { CalcValue = 6 };
            ProjectSystem system = new ProjectSystem { m_ODUName = "ODU 1", m_SelectorType = SelectorType.VRF, m_ODUDgnContext = context };
            foreach (SystemIDU idu in idus)
            {
                system.AddIDU(idu);
            }
            return system;
        }

        public static ProjectSystem NewSystem()
        {
            return NewSystem(Indoor("IDU 1", 7.1), Indoor("IDU 2", 7.1), Indoor("IDU 3", 5.6));
        }

        /// <summary>
        /// Selects the outdoor unit and lays out the heat-pump piping with every pipe 10 m long,
        /// without the background task the program starts for it.
        /// </summary>
        public static HeatPumpPipingSys HeatPumpPiping(ProjectSystem system)
        {
            system.SelectUnit();
            HeatPumpPipingSys piping = new HeatPumpPipingSys(system);
            system.m_PipingSys = piping;
            foreach (var pipe in piping.GetAllPipes())
            {
                pipe.m_douLength = new Length { CalcValue = 10 };
            }
            return piping;
        }

        /// <summary>
        /// The program finishes piping and wiring on background tasks; waits for the wiring.
        /// </summary>
        public static void WaitForWiring(ProjectSystem system)
        {
            for (int i = 0; i < 200 && system.m_WringSys == null; i++)
            {
                System.Threading.Thread.Sleep(50);
            }
            Assert.NotNull(system.m_WringSys);
        }
    }
}
