/*
 * Drives the heat-recovery line end to end through its real WinForms windows, with one xUnit
 * collection fixture shared by every test. The fixture opens the line from the start dialog, adds
 * two indoor units and one outdoor unit, and hangs a mode converter holding both units under the
 * outdoor node. Each test starts from that tree, and several tests undo what they add or change in
 * the line's statics. The piping and wiring windows are opened on first use and then reused.
 * Ui.Click raises a control's click through reflection, Ui.Dialogs answers modal forms on a timer
 * while a block runs, and files go into a temporary folder per fixture.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using fennoVex.util;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace fennoVex.Tests
{
    /// <summary>
    /// The heat-recovery line from the start dialog: Init → Base → heat, its indoor list, the
    /// system tree (Schema), piping, system check, wiring, report and project file.
    /// </summary>
    public class HeatRecoveryFixture
    {
        /// <summary>
        /// Window is the heat window that the start dialog leads to, and Tree is its Schema
        /// control, which Connect and the tests drive.
        /// </summary>
        public heat Window;
        public Schema Tree;
        /// <summary>
        /// This folder is made unique by a GUID, so separate runs never write into each other's
        /// files.
        /// </summary>
        public readonly string Folder;

        public HeatRecoveryFixture()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Folder = Path.Combine(Path.GetTempPath(), "heatrecovery-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            // The start dialog's btnTrue opens Base, and Base's button2_Click opens the heat
            // window. In each case the most recently opened form of that type is taken. btnOut is
            // clicked before Schema is looked up.
            Init init = new Init();
            Ui.Click(init, "btnTrue");
            Application.OpenForms.OfType<Base>().Last().button2_Click(null, EventArgs.Empty);
            Window = Application.OpenForms.OfType<heat>().Last();
            Ui.Click(Window, "btnOut");
            Tree = Ui.Find<Schema>(Window, "Schema");

            // Two indoor units (cooling-load mode, model picked), one outdoor unit, and a mode
            // converter joining them.
            using (new Ui.Dialogs())
            {
                heatAddindoor add = new heatAddindoor();
                Ui.Find<RadioButton>(add, "rbcold").Checked = true;
                foreach (string model in new[] { "VWM24A", "VFC24A" })
                {
                    // The unit's data set is loaded from the catalogue by model through getAccess,
                    // not picked in the wizard, and button1 then adds it.
                    heatIndoorUnit.ds = heatIndoorUnit.db.getAccess(11, model);
                    Ui.Click(add, "button1");
                }
                heatAddOutdoorUnit addOut = new heatAddOutdoorUnit();
                Ui.Find<ComboBox>(addOut, "cbooutmodel").SelectedItem = "VQ72WM-A";
                Ui.Click(addOut, "button1");
            }
            // The order matters: the converter must hang under the outdoor node before any unit
            // can join it, and Nodes[0].Nodes[0] is then that converter.
            Connect(Schema.gettreeout().Nodes[0], "treeViewmode", "NCHS2B(U)");
            TreeNode converter = Schema.gettreeout().Nodes[0].Nodes[0];
            Connect(converter, "treeView", "IDU0-VWM24A");
            Connect(converter, "treeView", "IDU1-VFC24A");
        }

        /// <summary>
        /// Joins two trees as the user would. It selects the target in the system tree and the node
        /// with the given text in the named source list, then calls Schema.connect. First throws if
        /// no node has that text.
        /// </summary>
        public void Connect(TreeNode target, string list, string text)
        {
            TreeView from = Ui.Find<TreeView>(Tree, list);
            Schema.gettreeout().SelectedNode = target;
            from.SelectedNode = from.Nodes.Cast<TreeNode>().First(n => n.Text == text);
            Tree.connect();
        }

        /// <summary>
        /// Adds one unit of the given model named after the room, in cooling-load mode, with
        /// dialogs closed. Tests then find it in the lists by the text room-model.
        /// </summary>
        public void AddIndoor(string room, string model)
        {
            using (new Ui.Dialogs())
            {
                heatAddindoor add = new heatAddindoor();
                Ui.Find<RadioButton>(add, "rbcold").Checked = true;
                Ui.Find<TextBox>(add, "tbroom").Text = room;
                heatIndoorUnit.ds = heatIndoorUnit.db.getAccess(11, model);
                Ui.Click(add, "button1");
            }
        }

        /// <summary>
        /// Opens a saved project as File > Open does, into the window's list of spare units. The
        /// open starts the line afresh, so the fixture's outdoor list and counter go back after it
        /// for the other tests.
        /// </summary>
        public void Open(string file, TreeView systems)
        {
            // Only the references are kept. So whatever list object the fixture held before the
            // read is put back, not a copy of it.
            List<System.Data.DataSet> outdoors = heatAddOutdoorUnit.dsoutarray;
            int counter = Schema.ass;
            new ReadXmlFile().readXmlFile(file, systems, Schema.gettree(), new TreeView());
            heatAddOutdoorUnit.dsoutarray = outdoors;
            Schema.ass = counter;
        }

        /// <summary>
        /// piped makes sure the piping is laid out only once per fixture. The first call clicks
        /// btndes and then the pipeline window's button1, and any dialog from the program's
        /// assembly is answered with its own button1.
        /// </summary>
        private bool piped;
        public HeatRecoveryPipeForm Piping()
        {
            if (!piped)
            {
                Ui.Click(Window, "btndes");
                using (new Ui.Dialogs(f => Ui.Click(f, "button1")))
                {
                    Ui.Click(heat.getheatPipeline(), "button1");
                }
                piped = true;
            }
            return heat.getheatPipeline();
        }

        /// <summary>
        /// Wiring needs the piping first. button4 is clicked only while heat.getWiring() is still
        /// null, so later calls reuse the wiring window that is already open.
        /// </summary>
        public HeatRecoveryWiringForm Wiring()
        {
            Piping();
            if (heat.getWiring() == null)
            {
                Ui.Click(Window, "button4");
            }
            return heat.getWiring();
        }
    }

    /// <summary>
    /// The definition binds HeatRecoveryFixture to every class marked with this collection. xUnit
    /// builds the fixture once, and all those tests share its windows and statics.
    /// </summary>
    [CollectionDefinition("heat recovery")]
    public class HeatRecoveryCollection : ICollectionFixture<HeatRecoveryFixture> { }

    [Collection("heat recovery")]
    public class HeatRecoveryTests
    {
        private readonly HeatRecoveryFixture line;

        public HeatRecoveryTests(HeatRecoveryFixture line)
        {
            this.line = line;
        }

        [Fact]
        public void SelectedUnitsHangUnderTheOutdoorUnitWithTheirCapacityRatio()
        {
            // Cells[2] holds the model, and Take(2) reads only the fixture's own two units.
            Assert.Equal(new[] { "VWM24A", "VFC24A" }, heatIndoorUnit.getDatagridView().Rows.Cast<DataGridViewRow>().Take(2).Select(r => r.Cells[2].Value));
            TreeNode odu = Schema.gettreeout().Nodes[0];
            // 24 + 24 kBtu/h against the 72 kBtu/h outdoor unit.
            Assert.Equal("ODU1-VQ72WM-A 66%", odu.Text);
            // At this ratio the capacity label must show Init.MANZUYAOQIU.
            Assert.Equal(Init.MANZUYAOQIU, Schema.getlblcapacity().Text);
            Assert.Equal(new[] { "IDU0-VWM24A", "IDU1-VFC24A" }, odu.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
            // The spare tree is empty because both units hang under the converter.
            Assert.Empty(Schema.gettree().Nodes);
        }

        [Fact]
        public void IndoorModelListKeepsTheCatalogueCapacityInKilowatts()
        {
            // VWM24A: 24 kBtu/h cooling and 26.4 heating, 7.0 and 7.7 kW in the catalogue.
            heatIndoorUnit.IndoorItem item = heatIndoorUnit.getIndoorModelDict()["VWM24A"];
            Assert.Equal(7.0, item.getCoolingCapacity(), 1);
            Assert.Equal(7.7, item.getHeatCapacity(), 1);
        }

        [Fact]
        public void IndoorListCopiesEditsAndDeletesAUnit()
        {
            DataGridView grid = heatIndoorUnit.getDatagridView();
            int rows = grid.Rows.Count;
            grid.CurrentCell = grid.Rows[0].Cells[0];
            Ui.Click(heat.heatindoor, "COPY");
            Form copy = Application.OpenForms.OfType<fennoVex.HeatRecovery.Heatcopy>().Single();
            // The copy dialog's button1 appends a row at index rows. Its node becomes the only
            // spare node, named from the new row's first cell plus the model.
            Ui.Click(copy, "button1");
            Assert.Equal(rows + 1, grid.Rows.Count);
            Assert.Equal("VWM24A", grid.Rows[rows].Cells[2].Value);
            TreeNode spare = Schema.gettree().Nodes.Cast<TreeNode>().Single();
            Assert.Equal(grid.Rows[rows].Cells[0].Value + "-VWM24A", spare.Text);
            Assert.IsType<NodeTag>(spare.Tag);

            // The copy named after its room and given another model.
            heatIndoorUnit.typeedit = rows;
            heatAddIndoorUnit edit = new heatAddIndoorUnit();
            heatAddIndoorUnit.getinname().Text = "Office3";
            heatAddIndoorUnit.getcbomodelpa().Text = "VFC12A";
            using (new Ui.Dialogs())
            {
                Ui.Click(edit, "button1");
            }
            // The new model must reach three places: the grid cell, the spare node's text and the
            // first row of the unit's data set in dsarray.
            Assert.Equal("VFC12A", grid.Rows[rows].Cells[2].Value);
            Assert.Equal("Office3-VFC12A", spare.Text);
            Assert.Equal("VFC12A", heat.dsarray[rows].Tables[0].Rows[0]["客户化"]);

            // A copy of the room-named unit; deleting each takes its own node.
            grid.CurrentCell = grid.Rows[rows].Cells[0];
            Ui.Click(heat.heatindoor, "COPY");
            Ui.Click(Application.OpenForms.OfType<fennoVex.HeatRecovery.Heatcopy>().Last(), "button1");
            // The second copy sits at rows+1. Deleting it must leave the first copy's node, and
            // deleting the first copy then returns the grid to its starting row count with no
            // spare nodes.
            grid.CurrentCell = grid.Rows[rows + 1].Cells[0];
            Ui.Click(heat.heatindoor, "DELETE");
            Assert.Equal("Office3-VFC12A", Schema.gettree().Nodes.Cast<TreeNode>().Single().Text);
            grid.CurrentCell = grid.Rows[rows].Cells[0];
            Ui.Click(heat.heatindoor, "DELETE");
            Assert.Equal(rows, grid.Rows.Count);
            Assert.Empty(Schema.gettree().Nodes);
        }

        [Fact]
        public void ModeConvertersTakeNoMoreUnitsThanPortsAndNoConverterBelow()
        {
            TreeNode converter = Schema.gettreeout().Nodes[0].Nodes[0];
            using (Ui.Dialogs d = new Ui.Dialogs())
            {
                // Adding NCHS1B(U) under the converter that already holds two units is refused
                // with exactly one dialog, and the converter keeps its two units.
                line.Connect(converter, "treeViewmode", "NCHS1B(U)");
                Assert.Equal(1, d.Closed);
            }
            Assert.Equal(2, converter.Nodes.Count);
        }

        [Fact]
        public void PipingIsLaidOutAndTheSystemPassesItsCheck()
        {
            HeatRecoveryPipeForm pipe = line.Piping();
            // An empty unchecked list and a count of 1 for NCHS2B(U) show that the check ran over
            // the fixture's single converter.
            Assert.Empty(pipe.getUncheckedFormList());
            Assert.Equal(1, pipe.getModelConverterListandCount()["NCHS2B(U)"]);
            // Each row of the check reads a length the piping measured under that name.
            string[] measured = typeof(fennoVex.drawPicture.HeatRecoveryPipeLine.PipeType).GetFields().Select(f => (string)f.GetValue(null)).ToArray();
            Assert.All(pipe.getLengthInfoOfAllSystems()[0], row => Assert.Contains(row.getType(), measured));
        }

        [Fact]
        public void PipingAndDxfTakeAnOutdoorModelWithoutACatalogueRowAsOneUnit()
        {
            line.Piping();
            // Such a model (here from an opened project) is its own combination, as in the
            // low-temperature piping.
            Assert.Equal("VQ60WM-A", fennoVex.drawPicture.HeatRecoveryPipeLine.getOutdoorCombination("VQ60WM-A"));
            // Both the static getOutdoorCombination and the one called on the open pipeline window
            // are checked with the same model.
            Assert.Equal("VQ60WM-A", heat.getheatPipeline().getOutdoorCombination("VQ60WM-A"));
        }

        [Fact]
        public void ReportWritesDiagramsAndSpreadsheetsThatReadBack()
        {
            // Wiring also lays out the piping. All exports then write into one folder, and only
            // the first system's images are checked, each for a size above zero.
            line.Wiring();
            string dir = Directory.CreateDirectory(Path.Combine(line.Folder, "report")).FullName;
            heat.getheatPipeline().saveAllPipeImages(dir);
            heat.getWiring().saveAllPowerImages(dir);
            heat.getWiring().saveAllTransImages(dir);
            heat.getheatPipeline().drawAllUnitDXF(dir);
            heatoperateEXcelmethodAll.getexcel(dir);
            foreach (string jpg in new[] { "pipe0.jpg", "power0.jpg", "trans0.jpg" })
            {
                Assert.True(new FileInfo(Path.Combine(dir, jpg)).Length > 0, jpg);
            }
            Assert.Contains("LINE", File.ReadAllText(Directory.GetFiles(dir, "*.dxf").Single()));
            string xls = Directory.GetFiles(dir, "*.xls").Single();
            using (FileStream fs = File.OpenRead(xls))
            {
                ISheet budget = new HSSFWorkbook(fs).GetSheet("Budget");
                // NPOI gives null for rows that hold no cells. Those rows, and rows with no first
                // cell, are skipped before the names are read.
                List<string> items = Enumerable.Range(0, budget.LastRowNum + 1).Select(budget.GetRow)
                    .Where(r => r != null && r.GetCell(0) != null).Select(r => r.GetCell(0).ToString()).ToList();
                Assert.Contains("VWM24A", items);
                Assert.Contains("VQ72WM-A", items);
                Assert.Equal(3, budget.Workbook.GetAllPictures().Count);
                // VQ72WM-A on the outdoor sheet: heating power input (kW) and air flow (cfm).
                IRow odu = budget.Workbook.GetSheet("Outdoor parameters").GetRow(2);
                Assert.Equal(new[] { "VQ72WM-A", "5.33", "5600" }, new[] { 0, 6, 7 }.Select(c => odu.GetCell(c).ToString()));
            }
        }

        [Fact]
        public void ReportWithoutThePipeDiagramsStillListsTheLengthChecks()
        {
            line.Piping();
            // Only the spreadsheet is exported, so the folder holds no pipeN.jpg.
            string dir = Directory.CreateDirectory(Path.Combine(line.Folder, "nodiagrams")).FullName;
            heatoperateEXcelmethodAll.getexcel(dir);
            using (FileStream fs = File.OpenRead(Directory.GetFiles(dir, "*.xls").Single()))
            {
                ISheet pipe = new HSSFWorkbook(fs).GetSheet("Pipe arrangement diagram");
                // Column 13 holds the header in row 0 and the first system's first length type in
                // row 1, so the length checks are written out even without diagrams.
                Assert.Equal("Type of pipe", pipe.GetRow(0).GetCell(13)?.ToString());
                Assert.Equal(heat.getheatPipeline().getLengthInfoOfAllSystems()[0][0].getType(), pipe.GetRow(1)?.GetCell(13)?.ToString());
            }
        }

        [Fact]
        public void ProposalReportShowsEachDesignTemperatureInItsOwnColumn()
        {
            line.Wiring();
            string dir = Directory.CreateDirectory(Path.Combine(line.Folder, "proposal")).FullName;
            // The report reads its logos from Application.StartupPath, the test host's folder here.
            string[] logos = new[] { "gree.jpg", "valvafen.jpg" }.Select(l => Path.Combine(Application.StartupPath, l)).Where(l => !File.Exists(l)).ToArray();
            try
            {
                Array.ForEach(logos, l => File.Copy(Path.GetFileName(l), l));
                HeatoperateEXcelmethodPro.getexcel(dir);
            }
            finally
            {
                Array.ForEach(logos, File.Delete);
            }
            using (FileStream fs = File.OpenRead(Directory.GetFiles(dir, "*.xls").Single()))
            {
                // The condition sheet is checked with the low-temperature line's shared assertion.
                LowTempLine.ConditionSheetShowsTheDesignConditions(new HSSFWorkbook(fs).GetSheet("Condition"));
            }
        }

        [Fact]
        public void AddWizardAndReportPageTakeInputUnderMono()
        {
            // Both are shared checks from LowTempLine. button6 is clicked before the report page
            // held in _heatoutput is read.
            Assert.True(LowTempLine.WizardFormsEnabled(heat.heatindoor, "ADD_Click"));
            Ui.Click(line.Window, "button6");
            Assert.True(LowTempLine.StartAndCancelVisible(LowTempLine.Field<heatOutput>(line.Window, "_heatoutput")));
        }

        [Fact]
        public void SavedProjectOpensAgainWithItsTreeAndIndoorUnits()
        {
            string file = Path.Combine(line.Folder, "project.xml");
            // savaxml returns true when the save succeeds, and the names in the grid's first
            // column are recorded as the saved state.
            Assert.True(new saveProject().savaxml(file, Schema.dsoutarrayxml, heat.dsarray, Schema.gettreeout(), Schema.gettree(), Init.HEAT_RECOVERY_SYSTEM));
            DataGridView grid = heatIndoorUnit.getDatagridView();
            string[] saved = grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToArray();
            // A unit added after the save is not in the project opened into the window.
            line.AddIndoor("Store", "VFC24A");
            TreeView tree = new TreeView();
            // The line type is read back from the file before it is opened.
            Assert.Equal(Init.HEAT_RECOVERY_SYSTEM, new ReadXmlFile().getXmlSystemType(file));
            line.Open(file, tree);
            Assert.Equal(Schema.gettreeout().Nodes[0].Text, tree.Nodes[0].Text);
            TreeNode converter = tree.Nodes[0].Nodes[0];
            Assert.Equal("NCHS", converter.Name);
            Assert.Equal(new[] { "IDU0-VWM24A", "IDU1-VFC24A" }, converter.Nodes.Cast<TreeNode>().Select(n => n.Text));
            // After the open, the grid names and the dsarray count must equal the saved ones.
            Assert.Equal(saved, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value));
            Assert.Equal(saved.Length, heat.dsarray.Count);
        }

        [Fact]
        public void ReopenedIndoorRowsCarryTheNamesOfTheirTreeNodes()
        {
            line.AddIndoor("Lobby", "VFC24A");
            string file = Path.Combine(line.Folder, "names.xml");
            new saveProject().savaxml(file, Schema.dsoutarrayxml, heat.dsarray, Schema.gettreeout(), Schema.gettree(), Init.HEAT_RECOVERY_SYSTEM);
            DataGridView grid = heatIndoorUnit.getDatagridView();
            TreeView tree = new TreeView();
            line.Open(file, tree);
            // names holds the part before '-' of each IDU node in the opened tree and of each
            // spare node. Every row name in the opened grid must be one of them.
            string[] names = tree.Nodes.Find("IDU", true).Concat(Schema.gettree().Nodes.Cast<TreeNode>()).Select(n => n.Text.Split('-')[0]).ToArray();
            string[] opened = grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToArray();
            // Lobby goes again, so that the other tests find the fixture's own units.
            grid.CurrentCell = grid.Rows[grid.Rows.Count - 1].Cells[0];
            // The delete runs before the asserts, so Lobby is removed even when an assert fails.
            Ui.Click(heat.heatindoor, "DELETE");
            Assert.Contains("Lobby", names);
            Assert.All(opened, n => Assert.Contains(n, names));
        }

        [Fact]
        public void DeletingAUnitUnderAModeConverterTakesItOutOfTheSystem()
        {
            line.AddIndoor("Hall", "VWM07A");
            TreeNode odu = Schema.gettreeout().Nodes[0];
            // Hall goes under a new NCHS1B(U), which becomes the outdoor node's last child.
            // Deleting Hall's grid row, the last one, must empty that converter, and the empty
            // converter is then disconnected so the fixture's tree is as it was.
            line.Connect(odu, "treeViewmode", "NCHS1B(U)");
            TreeNode converter = odu.Nodes[odu.Nodes.Count - 1];
            line.Connect(converter, "treeView", "Hall-VWM07A");
            DataGridView grid = heatIndoorUnit.getDatagridView();
            grid.CurrentCell = grid.Rows[grid.Rows.Count - 1].Cells[0];
            Ui.Click(heat.heatindoor, "DELETE");
            Assert.Empty(converter.Nodes);
            Schema.gettreeout().SelectedNode = converter;
            line.Tree.disconnect();
        }

        [Fact]
        public void UnitCopiedAfterReopeningGetsANewNameAndDeleteTakesOnlyIt()
        {
            // The project's last unit is numbered past its row count, as after deletions; the open
            // starts the count at 0 as at program start.
            DataGridView grid = heatIndoorUnit.getDatagridView();
            int rows = grid.Rows.Count;
            line.AddIndoor("IDU" + (rows + 1), "VWM07A");
            // The unit is connected straight to the outdoor node. It is that node's last child and
            // is disconnected again at the end.
            line.Connect(Schema.gettreeout().Nodes[0], "treeView", "IDU" + (rows + 1) + "-VWM07A");
            string file = Path.Combine(line.Folder, "counter.xml");
            new saveProject().savaxml(file, Schema.dsoutarrayxml, heat.dsarray, Schema.gettreeout(), Schema.gettree(), Init.HEAT_RECOVERY_SYSTEM);
            line.Open(file, new TreeView());
            int opened = grid.Rows.Count;
            grid.CurrentCell = grid.Rows[opened - 1].Cells[0];
            Ui.Click(heat.heatindoor, "COPY");
            Ui.Click(Application.OpenForms.OfType<fennoVex.HeatRecovery.Heatcopy>().Last(), "button1");
            grid.CurrentCell = grid.Rows[opened].Cells[0];
            Ui.Click(heat.heatindoor, "DELETE");
            // The copy and its delete cancel out: dsarray is back to opened and no spare node
            // remains, so the delete took only the copy.
            Assert.Equal(opened, heat.dsarray.Count);
            Assert.Empty(Schema.gettree().Nodes);
            // The unit and the opened rows go again, so that the other tests find the fixture's own units.
            Schema.gettreeout().SelectedNode = Schema.gettreeout().Nodes[0].LastNode;
            line.Tree.disconnect();
            // RemoveRange(rows, opened - rows) drops every entry from the fixture's count onward;
            // for example, rows 3 and opened 6 removes indices 3 to 5, and the grid loop does the
            // same for rows.
            heat.dsarray.RemoveRange(rows, opened - rows);
            while (grid.Rows.Count > rows) grid.Rows.RemoveAt(rows);
            Schema.gettree().Nodes.Clear();
        }

        [Fact]
        public void ASystemNeverOpenedIsExportedAndCountedWithTheOthers()
        {
            line.Piping();
            // A second pipe window over the same system twice; the line's statics go back after it.
            List<WindowsApplication1.util.BlockNode[,]> tables = HeatRecoveryPipeForm.getBlockNodeList();
            List<WindowsApplication1.util.LineInfo[,]> lines = new List<WindowsApplication1.util.LineInfo[,]>(HeatRecoveryPipeForm.lineNodeTableList);
            string folder = Directory.CreateDirectory(Path.Combine(line.Folder, "unopened")).FullName;
            try
            {
                using (HeatRecoveryPipeForm pipes = new HeatRecoveryPipeForm(new List<WindowsApplication1.util.BlockNode[,]> { tables[0], tables[0] }))
                {
                    // With tables[0] given twice, the single converter model and the single
                    // outdoor model each count 2, and the second system's image is written as
                    // pipe1.jpg.
                    Assert.Equal(new[] { 2 }, pipes.getModelConverterListandCount().Values);
                    Assert.Equal(new[] { 2 }, pipes.getAllOutdoorModelToTypeDict().Values);
                    pipes.saveAllPipeImages(folder);
                    Assert.True(File.Exists(Path.Combine(folder, "pipe1.jpg")));
                }
            }
            finally
            {
                typeof(HeatRecoveryPipeForm).GetField("blockNodeTable", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, tables);
                HeatRecoveryPipeForm.lineNodeTableList = lines;
            }
        }

        [Fact]
        public void TwoReportRunsOfOneProjectCountTheSameUnits()
        {
            line.Wiring();
            string[] budgets = new[] { "first", "second" }.Select(run =>
            {
                string dir = Directory.CreateDirectory(Path.Combine(line.Folder, run)).FullName;
                heatoperateEXcelmethodAll.getexcel(dir);
                using (FileStream fs = File.OpenRead(Directory.GetFiles(dir, "*.xls").Single()))
                {
                    ISheet budget = new HSSFWorkbook(fs).GetSheet("Budget");
                    // Rows from index 2 through LastRowNum are joined as cell0=cell1; for example,
                    // LastRowNum 10 gives Range(2, 9), which is rows 2 to 10.
                    return string.Join(";", Enumerable.Range(2, budget.LastRowNum - 1).Select(budget.GetRow).Where(r => r != null).Select(r => r.GetCell(0) + "=" + r.GetCell(1)));
                }
            }).ToArray();
            Assert.Contains("VQ72WM-A=1", budgets[0]);
            // Equal strings mean the second run counted no unit twice.
            Assert.Equal(budgets[0], budgets[1]);
        }
    }

    /// <summary>
    /// Drives the forms as a user would: buttons by name, and the modal dialogs they open.
    /// </summary>
    internal static class Ui
    {
        public static T Find<T>(Control root, string name) where T : Control
        {
            // Searches all descendants by name and takes the first match. If nothing matches,
            // indexing the empty array throws.
            return (T)root.Controls.Find(name, true)[0];
        }

        public static void Click(Control root, string name)
        {
            Control button = root.Controls.Find(name, true)[0];
            // OnClick is protected, so it is invoked through reflection. It raises the control's
            // Click handlers as a user click would.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(button, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// While alive, answers each modal dialog the code opens: message boxes are closed, other
        /// dialogs get the given action.
        /// </summary>
        public sealed class Dialogs : IDisposable
        {
            /// <summary>
            /// A WinForms Timer ticks on the UI thread's message loop, and a modal dialog keeps
            /// that loop running, so ticks reach dialogs opened by the code under test.
            /// </summary>
            private readonly Timer timer = new Timer();
            /// <summary>
            /// Counts every modal form handled, whether it was answered or closed.
            /// </summary>
            public int Closed;

            public Dialogs(Action<Form> answer = null)
            {
                timer.Interval = 200;
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        Closed++;
                        // The answer goes only to forms from the program's assembly. Forms from
                        // other assemblies, or every form when no answer is given, are closed.
                        if (answer != null && f.GetType().Assembly == typeof(heat).Assembly)
                        {
                            answer(f);
                        }
                        else
                        {
                            f.Close();
                        }
                    }
                };
                timer.Start();
            }

            public void Dispose()
            {
                // Disposing stops the timer, so dialogs opened after the using block are no longer
                // handled.
                timer.Dispose();
            }
        }
    }
}
