using System.Linq;
using VRFCommon;
using VRFCommon.Units;
using VRFModel.Common;
using VRFModel.IndoorUnit;
using VRFProject.IndoorUnit;
using VRFProject.OutdoorUnit;
using VRFProject.Tests;
using VRFSelectionLogic.IndoorDesignContext;
using VRFSelectionLogic.OutdoorDesignContext;
using Xunit;

namespace VRFSelector.Tests
{
    /// <summary>
    /// The Roof Top dialog's add: the unit selected for its load joins the project, then its own
    /// packaged outdoor part becomes the system, as VmOutdoor.UpdateRoofTopInfo/AddOutdoor build it
    /// (manual selection, outdoor info from the unit, ratio 1). VmIndoor and VmOutdoor need WPF;
    /// the dialog's whole flow is checked with the nullwpf driver.
    /// </summary>
    [Collection("DataLayer")]
    public class RoofTopSystemTests
    {
        [Fact]
        public void RoofTopUnitAddedFor10KwMakesItsSystem()
        {
            VRFProject.Project.Project project = ProjectFixture.NewProject();
            NormalIDUDgnContext room = new NormalIDUDgnContext { m_strSeriesFlag = "RoofTop",
                m_douCoolingLoad = new Energy { CalcValue = 10 }, m_douHeatingLoad = new Energy { CalcValue = 10 } };
            SystemIDU idu = new SystemIDU { m_IDUName = "IDU1", m_SelectorType = SelectorType.RoofTop, m_IDUDgnContext = room };
            idu.SelectUnit(true);
            project.AddIDU_ToProject(idu);

            BaseODUDgnContext context = new BaseODUDgnContext { m_strSeriesFlag = "RoofTop", m_IsManualSelected = true,
                m_dgnCondition_C = new dgnCondition_C(), m_dgnCondition_H = new dgnCondition_H() };
            ProjectSystem system = new ProjectSystem { m_ODUName = "IDU1", m_SelectorType = SelectorType.RoofTop, m_ODUDgnContext = context };
            system.AddIDU(idu);
            system.m_ODUInfo = ((RoofTop)idu.m_IDUInfo).m_RoofTopODUInfo;
            system.m_ODUInfo.m_douActualCapaRatio = 1.0;
            project.AddProjectSystem(system);

            ProjectSystem made = Assert.Single(project.m_ProjectSystem);
            Assert.Equal("XT-R160PH/A", made.m_ODUInfo.m_strModel);
            Assert.Equal(made.m_GuidSelf, Assert.Single(made.m_SysIDU).m_Guid_Sys);
            Assert.Empty(project.m_ProjectIDUUnConnected);
        }
    }
}
