using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using NPOI.XWPF.UserModel;
using VRFCommon;
using VRFProject.IndoorUnit;
using VRFProject.OutdoorUnit;
using VRFProject.Piping;
using VRFProject.Tests;
using VRFProject.Wring;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Logic;
using VRFSelector.ViewModel.Model.ReportModel.V1_0;
using Xunit;

namespace VRFSelector.Tests
{
    /// <summary>
    /// The report builders that run without WPF. The specifications report is written for Word as
    /// VmParameters.CreateParameter writes it: the NPOI tables first (Common.ExportWord), then the
    /// V1_0 builder appends the indoor-unit parameter tables through DocX (stubs/Xceed.Words.NET).
    /// VmParameters itself reads PageConst (WPF-typed statics), so its unit rows are made here as
    /// its GetUnits makes them.
    /// </summary>
    [Collection("DataLayer")]
    public class ReportTests
    {
        /// <summary>
        /// An indoor unit's row, as VmParameters.GetUnits makes it.
        /// </summary>
        private static ModelUnits IndoorRow(ReportParametersLogic logic, SystemIDU idu, bool metric)
        {
            ModelUnits m = new ModelUnits
            {
                m_SelectorType = SelectorType.VRF, Counts = 1, Guid_sys = idu.m_GuidSelf, Model = idu.m_IDUInfo.m_strModel,
                ModelCustomer = idu.m_IDUInfo.m_strModelCustomer, Frequence = idu.m_IDUInfo.m_ElectricSource.Frequence.ToString(),
                SeriesID = idu.m_IDUInfo.m_iSeriesID, m_IsMetric = metric,
                m_ParameterType = logic.GetIDUParameterType(idu.m_IDUInfo.m_iSeriesID, SelectorType.VRF),
            };
            m.m_interfaceTypes = logic.GetParameterInterfaces(m.m_ParameterType, m.m_IsMetric);
            return m;
        }

        [Fact]
        public void SpecificationsWordReportHoldsTheIndoorUnitTables()
        {
            ProjectFixture.NewProject();
            // the language chosen at login, as the program loads it
            Common.LanguageHelper.getXMLLanguageList();
            Common.LanguageHelper.GetLanguageDic("English", false);
            ProjectSystem system = ProjectFixture.NewSystem();
            ReportParametersLogic logic = new ReportParametersLogic();
            List<ModelUnits> idus = system.m_SysIDU.GroupBy(i => i.m_IDUInfo.m_strModel).Select(g => g.First())
                .Select(idu => IndoorRow(logic, idu, idu.m_IDUInfo.m_IDUSeriesType.m_IsMetric)).ToList();
            string[] models = idus.Select(m => m.ModelCustomer).ToArray();
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "_Specifications.doc");

            Common.ExportWord.OutputParametersWord(logic.GetIDUParametersData(idus), logic.GetODUParametersData(new List<ModelUnits>()), path, true);
            int npoiTables;
            using (FileStream fs = File.OpenRead(path))
            {
                npoiTables = new XWPFDocument(fs).Tables.Count;
            }
            ViewModel.Model.ReportModel.V1_0.ExportWord.ExprotParameterTable(logic, idus, new List<ModelUnits>(), path);

            using (FileStream fs = File.OpenRead(path))
            {
                XWPFDocument doc = new XWPFDocument(fs);
                Assert.Contains(doc.Paragraphs, p => p.Text == Path.GetFileNameWithoutExtension(path));
                // one table for up to four units; its first row: the caption cell, then each model
                XWPFTable table = Assert.Single(doc.Tables.Skip(npoiTables));
                Assert.Equal(models, table.GetRow(0).GetTableCells().Skip(1).Take(models.Length).Select(c => c.GetText()).ToArray());
                // every heading is shown in the language, none as its key (S10129, W12016, Attr_CoolCap, ...)
                Regex key = new Regex(@"^([A-Z][A-Za-z]*\d{3,}[A-Za-z]?|[A-Za-z]+_[A-Za-z]+)$");
                IEnumerable<string> texts = doc.Paragraphs.Select(p => p.Text)
                    .Concat(doc.Tables.SelectMany(t => t.Rows.SelectMany(r => r.GetTableCells().Select(c => c.GetText()))));
                Assert.DoesNotContain(texts.SelectMany(t => t.Split(' ', '(', ')', '/')), w => key.IsMatch(w));
            }
            // the V1_0 writer takes the written units off the list it is given
            Assert.Empty(idus);
        }

        [Fact]
        public void SpecificationsExcelGivesMetricAndImperialUnitsOfOneTypeTheirOwnSheets()
        {
            ProjectFixture.NewProject();
            Common.LanguageHelper.getXMLLanguageList();
            Common.LanguageHelper.GetLanguageDic("English", false);
            SystemIDU idu = ProjectFixture.NewSystem().m_SysIDU[0];
            ReportParametersLogic logic = new ReportParametersLogic();
            // one parameter type with a metric and an imperial single-selector unit
            List<ModelUnits> idus = new[] { true, false }.Select(metric => IndoorRow(logic, idu, metric)).ToList();
            List<ModelUnits> odus = new List<ModelUnits>();
            // the file the first Excel step wrote, which the V1_0 step adds its sheets to
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "_Specifications.xls");
            NPOI.HSSF.UserModel.HSSFWorkbook first = new NPOI.HSSF.UserModel.HSSFWorkbook();
            first.CreateSheet("IDUParams");
            using (FileStream fs = File.Create(path))
            {
                first.Write(fs);
            }

            ViewModel.Model.ReportModel.V1_0.NPOIHelper.ExprotParameterTable(logic, ref idus, ref odus, path);

            using (FileStream fs = File.OpenRead(path))
            {
                NPOI.HSSF.UserModel.HSSFWorkbook wk = new NPOI.HSSF.UserModel.HSSFWorkbook(fs);
                Assert.Equal(3, wk.NumberOfSheets);
                Assert.NotEqual(wk.GetSheetName(1), wk.GetSheetName(2));
            }
            Assert.Equal(2, idus.Count);
        }

        [Fact]
        public void SpecificationsTablesReportAFileThatCannotBeOpened()
        {
            ProjectFixture.NewProject();
            ReportParametersLogic logic = new ReportParametersLogic();
            // the V1_0 builders append to the file the NPOI step wrote; here that file is missing
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "_Specifications.doc");
            Assert.ThrowsAny<Exception>(() => ViewModel.Model.ReportModel.V1_0.ExportWord.ExprotParameterTable(logic, new List<ModelUnits>(), new List<ModelUnits>(), path));
            List<ModelUnits> idus = new List<ModelUnits>(), odus = new List<ModelUnits>();
            Assert.ThrowsAny<FileNotFoundException>(() => ViewModel.Model.ReportModel.V1_0.NPOIHelper.ExprotParameterTable(logic, ref idus, ref odus, Path.ChangeExtension(path, ".xls")));
        }

        [Fact]
        public void ReportWiringListsIndoorUnitsByName()
        {
            ProjectFixture.NewProject();
            ProjectSystem system = ProjectFixture.NewSystem(ProjectFixture.Indoor("IDU 3", 7.1), ProjectFixture.Indoor("IDU 1", 7.1), ProjectFixture.Indoor("IDU 2", 5.6));
            HeatPumpPipingSys piping = ProjectFixture.HeatPumpPiping(system);
            Assert.True(piping.CheckPipingLengthLimit());
            system.ResetWringSys();
            HeatPumpWringSys wiring = Assert.IsType<HeatPumpWringSys>(system.m_WringSys);

            // as VmReport.GetWiringInfoType fills the report's wiring
            Wirings report = new Wirings { m_ODUs = wiring.m_ODU, m_IDUs = wiring.m_WIDU.ToList() };
            report.SortIDUs();

            Assert.Equal(new[] { "IDU 3", "IDU 1", "IDU 2" }, wiring.m_WIDU.Select(w => w.m_IDU.m_IDUName));
            Assert.Equal(new[] { "IDU 1", "IDU 2", "IDU 3" }, report.m_IDUs.Select(w => w.m_IDU.m_IDUName));
        }

        [Fact]
        public void ControlGroupHeadingsAreNumberedOncePerGroup()
        {
            Common.LanguageHelper.getXMLLanguageList();
            Common.LanguageHelper.GetLanguageDic("English", false);
            ReportControlGroup Group(string name, params SelectorType[] types)
            {
                ReportControlGroup group = new ReportControlGroup { m_GroupName = name, m_ControlName = "CC" };
                foreach (SelectorType type in types)
                {
                    group.SetGroupSysInfo("ODU", new List<IDUInfo>(), new System.Collections.ObjectModel.ObservableCollection<SystemIDU>(), type);
                }
                return group;
            }
            // two refrigerant systems, one roof-top unit alone, then one system
            List<ReportControlGroup> groups = new List<ReportControlGroup>
            {
                Group("A", SelectorType.VRF, SelectorType.VRF), Group("B", SelectorType.RoofTop), Group("C", SelectorType.VRF),
            };
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "_Groups.docx");
            using (Xceed.Words.NET.DocX doc = Xceed.Words.NET.DocX.Create(path))
            {
                typeof(ViewModel.Model.ReportModel.V1_0.ExportWord).GetMethod("WriteControlGroupInfo", BindingFlags.NonPublic | BindingFlags.Static)
                    .Invoke(null, new object[] { doc, groups, true, "5." });
                doc.Save();
            }
            using (FileStream fs = File.OpenRead(path))
            {
                Assert.Equal(new[] { "5.1 A", "5.2 B", "5.3 C" }, new XWPFDocument(fs).Paragraphs.Select(p => p.Text).Where(t => t.StartsWith("5.")).ToArray());
            }
        }
    }
}
