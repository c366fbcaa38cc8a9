/*
 * ProjectContainerHelpr.GetInstance gives the helper that holds the current project. SaveProject
 * writes that project to a file, ClearProject and OpenProject replace it, and GetCurrProject reads
 * it back. ProjectFixture.NewProject makes a project that becomes current, which is why saving
 * takes no project argument. Opening is checked for a full round trip and for files that fail at
 * different points, where the project open before the attempt stays current. The last test checks
 * that deleting a system hands its indoor units back to the project and raises the matching update
 * actions.
 */
using System;
using System.IO;
using System.Linq;
using VRFModel.Enum;
using VRFProject.IndoorUnit;
using VRFProject.OutdoorUnit;
using VRFProject.Project;
using Xunit;

namespace VRFProject.Tests
{
    /// <summary>
    /// New, save and open a project file through ProjectContainerHelpr, and the system and
    /// indoor-unit bookkeeping of the project.
    /// </summary>
    [Collection("DataLayer")]
    public class ProjectFileTests
    {
        private static string TempFile()
        {
            // Each call gives a fresh .vrfx name, so tests never share a file.
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".vrfx");
        }

        [Fact]
        public void SavedProjectOpensWithItsSystemsAndUnits()
        {
            Project.Project project = ProjectFixture.NewProject();
            ProjectSystem system = ProjectFixture.NewSystem();
            SystemIDU spare = ProjectFixture.Indoor("Spare", 2.8);
            project.AddIDU_ToProject(spare);
            foreach (SystemIDU idu in system.m_SysIDU)
            {
                project.AddIDU_ToProject(idu);
            }
            project.AddProjectSystem(system);
            ProjectFixture.WaitForWiring(system);
            string path = TempFile();

            ProjectContainerHelpr helper = ProjectContainerHelpr.GetInstance();
            helper.SaveProject(path);
            helper.ClearProject();
            helper.OpenProject(path);

            Project.Project opened = helper.GetCurrProject();
            // Opening builds a new Project instance rather than reusing the one that was saved.
            Assert.NotSame(project, opened);
            // After opening, CurrentVersion equals the full text of ver.txt beside the test
            // assembly, compared without trimming.
            Assert.Equal(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ver.txt")), opened.m_ProjectContext.m_ProjectInfo.CurrentVersion);
            ProjectSystem openedSystem = Assert.Single(opened.m_ProjectSystem);
            Assert.Equal("XV-224WM/A", openedSystem.m_ODUInfo.m_strModel);
            // Unit order and each unit's link to the system guid survive the round trip, and the
            // spare comes back as the one unconnected unit.
            Assert.Equal(new[] { "IDU 1", "IDU 2", "IDU 3" }, openedSystem.m_SysIDU.Select(i => i.m_IDUName));
            Assert.All(openedSystem.m_SysIDU, i => Assert.Equal(openedSystem.m_GuidSelf, i.m_Guid_Sys));
            Assert.Equal("Spare", Assert.Single(opened.m_ProjectIDUUnConnected).m_IDUName);
            Assert.True(opened.m_CanvasUISettingModel.IsOpen);
            Assert.Equal("Build", Assert.Single(opened.m_BuildTree.BuildList).Name);
            // The three system units plus the spare give 4.
            Assert.Equal(4, opened.GetTotalProjectIDU().Count);
        }

        [Fact]
        public void FileOfAnAreaNotInTheDatabaseIsRefusedAndTheOpenProjectStays()
        {
            // 99 is cast to Area as a value with no matching area. It is set on the project
            // NewProject has just made current, and that project is then saved.
            ProjectFixture.NewProject().m_ProjectContext.m_Area = (Area)99;
            string path = TempFile();
            ProjectContainerHelpr helper = ProjectContainerHelpr.GetInstance();
            helper.SaveProject(path);
            Project.Project open = ProjectFixture.NewProject();

            // The unknown area is refused with message W20030, and a file that is not a project
            // with W20035. In both cases the project open before the attempt remains current.
            Exception ex = Assert.Throws<Exception>(() => helper.OpenProject(path));
            Assert.Equal("W20030", ex.Message);
            Assert.Same(open, helper.GetCurrProject());

            File.WriteAllText(path, "not a project");
            Assert.Equal("W20035", Assert.Throws<Exception>(() => helper.OpenProject(path)).Message);
            Assert.Same(open, helper.GetCurrProject());
        }

        [Fact]
        public void FileThatFailsLaterInTheOpenLeavesTheOpenProject()
        {
            // A unit without a model makes OpenProject fail later with a NullReferenceException,
            // and the earlier project still stays current. The current project is therefore
            // replaced only once opening completes.
            ProjectFixture.NewProject().m_ProjectIDUUnConnected.Add(new SystemIDU { m_IDUName = "No model" });
            string path = TempFile();
            ProjectContainerHelpr helper = ProjectContainerHelpr.GetInstance();
            helper.SaveProject(path);
            Project.Project open = ProjectFixture.NewProject();

            Assert.Throws<NullReferenceException>(() => helper.OpenProject(path));
            Assert.Same(open, helper.GetCurrProject());
        }

        [Fact]
        public void DeletedSystemHandsItsUnitsBackToTheProject()
        {
            Project.Project project = ProjectFixture.NewProject();
            ProjectSystem system = ProjectFixture.NewSystem();
            foreach (SystemIDU idu in system.m_SysIDU)
            {
                project.AddIDU_ToProject(idu);
            }
            var actions = new System.Collections.Generic.List<DeviceDataUpdateAction>();
            // Every update action the project raises is recorded in order.
            project.DeviceDataUpdateEvent += (d, a) => actions.Add(a);

            project.AddProjectSystem(system);
            // Adding the system takes its indoor units out of the unconnected list.
            Assert.Empty(project.m_ProjectIDUUnConnected);
            ProjectFixture.WaitForWiring(system);
            project.DelProjectSystem(system);

            Assert.Empty(project.m_ProjectSystem);
            // Deleting the system puts all three units back as unconnected, each with an empty
            // system guid.
            Assert.Equal(3, project.m_ProjectIDUUnConnected.Count);
            Assert.All(project.m_ProjectIDUUnConnected, i => Assert.Equal(Guid.Empty, i.m_Guid_Sys));
            // The first action is Create_System and the last is Delete_System, with one
            // project-to-system move raised per unit, three in all.
            Assert.Equal(DeviceDataUpdateAction.Create_System, actions.First());
            Assert.Equal(DeviceDataUpdateAction.Delete_System, actions.Last());
            Assert.Equal(3, actions.Count(a => a == DeviceDataUpdateAction.MoveIndoor_ProjectToSystem));
        }
    }
}
