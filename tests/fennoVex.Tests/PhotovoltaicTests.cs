/*
 * Drives the photovoltaic program the same way, with the reflection and dialog helpers imported
 * statically from LowTempLine. Its fixture confirms Init and opens the VRF window through Base's
 * btnguangfu handler. Upto then runs six numbered steps once each: two indoor units, an outdoor
 * unit connected to them, the panel board's model with its series and parallel counts, the design,
 * the pipe check and a last handler. Tests read the VRF statics, draw the board and pipe canvases,
 * copy, edit and delete units, and write pictures, DXF and English and Chinese reports into the
 * temp folder. Those that change shared state restore it or undo their own changes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using WindowsApplication1;
using WindowsApplication1.util;
using Xunit;
using static fennoVex.Tests.LowTempLine;

namespace fennoVex.Tests
{
    /// <summary>
    /// The photovoltaic line as the program joins it: Init -> Base -> VRF with its indoor, outdoor,
    /// panel, piping, wiring and report tabs. Its forms keep their state in statics too, so one
    /// window is built once and each step runs once, in order.
    /// </summary>
    public class PhotovoltaicLine : IDisposable
    {
        /// <summary>
        /// The outdoor model chosen in step 1 and looked for in the tree, the canvas node name and
        /// the exports.
        /// </summary>
        public const string Outdoor = "VALVAFEN-PV36WLT";
        /// <summary>
        /// The VRF window left open by Base's btnguangfu handler.
        /// </summary>
        public VRF Main;
        public string Folder;
        /// <summary>
        /// Next step for Upto; it only grows.
        /// </summary>
        int step;

        public PhotovoltaicLine()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // Init's confirm handler runs unseen with a null sender, and Base is then taken from
            // the open forms.
            Click(new Init(), "btnTrue_Click");
            Application.OpenForms.OfType<Base>().First().btnguangfu_Click(null, EventArgs.Empty);
            Main = Application.OpenForms.OfType<VRF>().First();
            Folder = Path.Combine(Path.GetTempPath(), "fennoVexPV" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            // Two logos only, copied from the current directory when missing; the copies are not
            // recorded, so Dispose leaves them in the startup folder.
            foreach (string logo in new[] { "jalsato.jpg", "valvafen.jpg" }.Where(l => !File.Exists(Path.Combine(Application.StartupPath, l))))
            {
                File.Copy(logo, Path.Combine(Application.StartupPath, logo));
            }
        }

        public void Dispose()
        {
            // Removes the temp folder and everything written into it.
            Directory.Delete(Folder, true);
        }

        /// <summary>
        /// Adds a unit through VRFAddindoor and its VRFHand control; the confirm handler here is
        /// named Button1Click, and model indices 1 and 2 are expected to give VWM09A and VWM12A.
        /// </summary>
        void AddIndoor(string type, int model)
        {
            VRFAddindoor add = new VRFAddindoor();
            Field<RadioButton>(add, "rbcold").Checked = true;
            Field<RadioButton>(add, "rbhand").Checked = true;
            VRFHand hand = Field<Panel>(add, "panel3").Controls.OfType<VRFHand>().First();
            Field<ComboBox>(hand, "cbohandtype").SelectedItem = type;
            Field<ComboBox>(hand, "cbohandmodel").SelectedIndex = model;
            WithDialogs(() => Click(add, "Button1Click"));
        }

        /// <summary>
        /// Runs steps from the current one to target - 1, once each and in order; a step that
        /// throws is not counted and runs again on the next call.
        /// </summary>
        public void Upto(int target)
        {
            for (; step < target; step++)
            {
                switch (step)
                {
                    case 0:
                        AddIndoor("Wall-mounted", 1);
                        AddIndoor("Wall-mounted", 2);
                        break;
                    case 1:
                        // Outdoor tab first, then the Outdoor model is added and the first system
                        // and every spare unit are connected to its first branch.
                        Click(Main, "btnOut_Click");
                        VRFAddOutdoorUnit addOut = new VRFAddOutdoorUnit();
                        Field<ComboBox>(addOut, "cbooutmodel").SelectedItem = Outdoor;
                        WithDialogs(() => Click(addOut, "button1_Click"));
                        VRFOutDoorUnit outdoor = Field<VRFOutDoorUnit>(Main, "_VRFoutdoor");
                        TreeView systems = VRFOutDoorUnit.gettreeout();
                        systems.SelectedNode = systems.Nodes[0];
                        VRFOutDoorUnit.gettreeViewpipepa().SelectedNode = VRFOutDoorUnit.gettreeViewpipepa().Nodes[0];
                        outdoor.connect();
                        TreeNode branch = systems.Nodes[0].Nodes[0];
                        // Ends only because each connect takes one node out of the spare tree.
                        while (VRFOutDoorUnit.gettree().Nodes.Count > 0)
                        {
                            systems.SelectedNode = branch;
                            VRFOutDoorUnit.gettree().SelectedNode = VRFOutDoorUnit.gettree().Nodes[0];
                            WithDialogs(() => outdoor.connect());
                        }
                        break;
                    case 2:
                        // Opens the panel tab with dialogs closed, then picks the first panel
                        // model, 2 in series and 3 in parallel; SelectedItem matches only if the
                        // combos hold these strings.
                        WithDialogs(() => Click(Main, "button3_Click"));
                        VRFBoard board = VRF.getVRFBoard();
                        Field<ComboBox>(board, "cbomodel").SelectedIndex = 0;
                        Field<ComboBox>(board, "cboserial").SelectedItem = "2";
                        Field<ComboBox>(board, "cboparallel").SelectedItem = "3";
                        break;
                    case 3:
                        // Design with its dialogs closed; the pipe check and the last handler
                        // follow as steps 4 and 5.
                        WithDialogs(() => Click(Main, "btndes_Click"));
                        break;
                    case 4:
                        WithDialogs(() => Click(VRF.getPipeline(), "button1_Click"));
                        break;
                    case 5:
                        WithDialogs(() => Click(Main, "button4_Click"));
                        break;
                }
            }
        }
    }

    /// <summary>
    /// One PhotovoltaicLine shared by every test in the "Photovoltaic" collection, which xUnit runs
    /// one at a time.
    /// </summary>
    [CollectionDefinition("Photovoltaic")]
    public class PhotovoltaicCollection : ICollectionFixture<PhotovoltaicLine> { }

    [Collection("Photovoltaic")]
    public class PhotovoltaicJobs
    {
        readonly PhotovoltaicLine line;

        public PhotovoltaicJobs(PhotovoltaicLine line)
        {
            this.line = line;
        }

        [Fact]
        public void ManualIndoorSelectionAddsGridRowsAndSpareTreeNodes()
        {
            line.Upto(1);

            DataGridView grid = VRFIndoorUnit.getDatagridView();
            // Each unit's data set keeps its model in column 客户化 of its first row.
            Assert.Equal(new[] { "VWM09A", "VWM12A" }, VRF.dsarray.Take(2).Select(d => (string)d.Tables[0].Rows[0]["客户化"]));
            Assert.Equal(new[] { "VWM09A", "VWM12A" }, grid.Rows.Cast<DataGridViewRow>().Take(2).Select(r => (string)r.Cells[2].Value));
        }

        [Fact]
        public void IndoorModelListKeepsTheCatalogueCapacityInKilowatts()
        {
            line.Upto(1);

            // VWM09A: 9 kBtu/h cooling and 9.9 heating, 2.6 and 2.9 kW in the catalogue.
            VRFIndoorUnit.IndoorItem item = VRFIndoorUnit.getIndoorModelDict()["VWM09A"];
            Assert.Equal(2.6, item.getCoolingCapacity(), 1);
            Assert.Equal(2.9, item.getHeatCapacity(), 1);
        }

        [Fact]
        public void OutdoorTreeShowsTheCapacityRatioOfItsIndoorUnits()
        {
            // Steps 0 and 1 only.
            line.Upto(2);

            TreeNode odu = VRFOutDoorUnit.gettreeout().Nodes[0];
            Assert.Equal("ODU", odu.Name);
            // (9 + 12) kBtu/h of indoor units on a 36 kBtu/h outdoor unit: 58 %.
            Assert.EndsWith("-" + PhotovoltaicLine.Outdoor + " 58%", odu.Text);
            Assert.Equal(new[] { "IDU", "IDU" }, odu.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Name));
            // One outdoor data set: the add step ran once.
            Assert.Single(VRFAddOutdoorUnit.dsoutarray);
        }

        [Fact]
        public void IndoorListCopiesEditsAndDeletesUnitsWithTheirOwnNodes()
        {
            // The copies made here are deleted again at the end, so the shared grid and spare tree
            // return to their state after step 1.
            line.Upto(2);
            VRFIndoorUnit list = Field<VRFIndoorUnit>(line.Main, "_VRFindoor");
            DataGridView grid = VRFIndoorUnit.getDatagridView();
            TreeView spare = VRFOutDoorUnit.gettree();
            // Row count before the copy; the copy becomes row number rows.
            int rows = grid.Rows.Count;
            grid.CurrentCell = grid.Rows[1].Cells[0];
            // Copying row 1 (VWM12A) adds a grid row and an unconnected node in the spare tree
            // named after the copy and its model.
            Click(list, "COPY_Click");
            Assert.Equal(grid.Rows[rows].Cells[0].Value + "-VWM12A", spare.Nodes[0].Text);
            Assert.IsType<fennoVex.util.NodeTag>(spare.Nodes[0].Tag);

            // The copy renamed and given another model, as the project file will keep it.
            VRFIndoorUnit.typeedit = rows;
            // typeedit, set just before the form is built, names the row the edit lands on:
            // dsarray[rows] changes below.
            VRFAddIndoorUnit edit = new VRFAddIndoorUnit();
            VRFAddIndoorUnit.getinname().Text = "Office7";
            VRFAddIndoorUnit.getcbomodelpa().Text = "VWM24A";
            // Confirming renames the spare node and changes the model in the unit's data set.
            WithDialogs(() => Click(edit, "button1_Click"));
            Assert.Equal("Office7-VWM24A", spare.Nodes[0].Text);
            Assert.Equal("VWM24A", VRF.dsarray[rows].Tables[0].Rows[0]["客户化"]);

            // A copy of the copy gets a name of its own; deleting each takes its own node.
            grid.CurrentCell = grid.Rows[rows].Cells[0];
            Click(list, "COPY_Click");
            // The copy of the copy must not reuse Office7, and its node comes second.
            Assert.NotEqual("Office7", grid.Rows[rows + 1].Cells[0].Value);
            Assert.Equal(grid.Rows[rows + 1].Cells[0].Value + "-VWM24A", spare.Nodes[1].Text);
            grid.CurrentCell = grid.Rows[rows + 1].Cells[0];
            // Deleting the newer copy removes only its own node.
            Click(list, "DELETE_Click");
            Assert.Equal("Office7-VWM24A", spare.Nodes.Cast<TreeNode>().Single().Text);
            grid.CurrentCell = grid.Rows[rows].Cells[0];
            Click(list, "DELETE_Click");
            // After both deletes the grid has its old count and the spare tree is empty again.
            Assert.Equal(rows, grid.Rows.Count);
            Assert.Empty(spare.Nodes);
        }

        [Fact]
        public void PanelChoiceGivesModelSeriesAndParallelAndDrawsTheArray()
        {
            // Steps 0 to 2, so the board has its model, series and parallel choices.
            line.Upto(3);

            Dictionary<string, string> board = VRF.getVRFBoard().getSerialAndParrallelBoard();
            // Index 0 of the model combo is expected to be PVB-300.
            Assert.Equal("PVB-300", board["model"]);
            Assert.Equal("2", board["serial"]);
            Assert.Equal("3", board["parallel"]);
            VRF.getVRFBoard().saveBoardImage(line.Folder);
            // The using releases the file, which Image.FromFile keeps locked, so later saves into
            // Folder can overwrite it.
            using (Image image = Image.FromFile(Path.Combine(line.Folder, "vrfBoard.jpg")))
            {
                // Three panel columns plus two for the cables, 200 px each; two rows plus one, 110 px each.
                Assert.Equal(new Size(1000, 330), image.Size);
            }
        }

        [Fact]
        public void EachRowOfASingleColumnBoardIsWiredToTheOutdoorBus()
        {
            // Built directly, outside the fixture's steps, with an outdoor node named as step 1
            // names it and the PVB-300 panel.
            vectShapes_photovoltaic canvas = new vectShapes_photovoltaic(new VScrollBar(), new HScrollBar(), Init.PictureType.PhotovoltaicBoard, 3, 1, new BlockNode(NodeType.Outdoor, "ODU0-" + PhotovoltaicLine.Outdoor), "PVB-300");
            // Line shapes read from the private List field of the canvas's shape collection.
            List<Linea> lines = Field<List<Ele>>(canvas.getShapes(), "List").OfType<Linea>().ToList();
            // The bus runs down x 150 and the panels start at x 200; rows 1 and 2 centre at y 150 and 250.
            Assert.All(new[] { 150, 250 }, y => Assert.Contains(lines, l => l.getY() == y && l.getX() <= 150 && l.getX1() >= 200));
        }

        [Fact]
        public void PipingLaysOutTheSystemWithThePanelAndTheCheckVerifiesIt()
        {
            // Steps 0 to 4: board, design and check.
            line.Upto(5);

            PhotovoltaicPipeForm pipes = VRF.getPipeline();
            BlockNode[,] table = PhotovoltaicPipeForm.getBlockNodeTable(0);
            Assert.Equal(NodeType.Outdoor, table[0, 0].type);
            Assert.Equal(2, pipes.getIndoorList(0).Count);
            Assert.Empty(pipes.getUncheckedFormList());
            Assert.Contains(pipes.getSingleProjectPipeList(0), l => l != null && !string.IsNullOrEmpty(l.liquidDiameter));
            // The check shows the 3 m main pipe; this line measures no pipe to the nearest branch.
            Dictionary<string, string> rows = pipes.getLengthInfoOfAllSystems()[0].ToDictionary(r => r.getType(), r => r.getActuralLength() + r.getResult());
            Assert.Equal("3√", rows["Maximum length of Main pipe"]);
            Assert.DoesNotContain("From IDU to its nearest branch", rows.Keys);
        }

        [Fact]
        public void WiringAndReportWritePicturesDxfAndASpreadsheetNpoiReadsBack()
        {
            // All six steps run before anything is exported.
            line.Upto(6);

            VRF.getPipeline().saveAllProjectImages(line.Folder);
            // The board picture is written here too, next to the piping, power and transformer
            // pictures.
            VRF.getVRFBoard().saveBoardImage(line.Folder);
            VRF.getWiring().saveAllPowerImages(line.Folder);
            VRF.getWiring().saveAllTransImages(line.Folder);
            VRF.getPipeline().drawAllUnitDXF(line.Folder);
            // Static getexcel found by name, writing the .xls into Folder.
            Call(Internal("fennoVex.VRFoperateEXcelmethodPro"), "getexcel", line.Folder);

            foreach (string jpg in new[] { "pipe0.jpg", "vrfBoard.jpg", "power0.jpg", "trans0.jpg" })
            {
                Assert.True(new FileInfo(Path.Combine(line.Folder, jpg)).Length > 0, jpg);
            }
            // Single: the other export tests write into subfolders, leaving one .dxf and one .xls
            // at the top of Folder.
            Assert.Contains("PV36WLT", File.ReadAllText(Directory.GetFiles(line.Folder, "*.dxf").Single()));
            using (FileStream fs = File.OpenRead(Directory.GetFiles(line.Folder, "*.xls").Single()))
            {
                HSSFWorkbook book = new HSSFWorkbook(fs);
                string cells = string.Join("|", Enumerable.Range(0, book.NumberOfSheets).Select(book.GetSheetAt)
                    .SelectMany(s => Enumerable.Range(0, s.LastRowNum + 1).Select(s.GetRow).Where(r => r != null))
                    .SelectMany(r => r.Cells).Select(c => c.ToString()));
                Assert.Contains("VWM09", cells);
                Assert.Contains("PV36WLT", cells);
                // The indoor unit's row on the System sheet: heating capacity, kBtu/h.
                ISheet system = book.GetSheet("System");
                // First row whose column 1 reads VWM09A; First throws if none does.
                IRow idu = Enumerable.Range(0, system.LastRowNum + 1).Select(system.GetRow).First(r => r != null && r.GetCell(1)?.ToString() == "VWM09A");
                Assert.Equal("9.9", idu.GetCell(3).ToString());
                LowTempLine.ConditionSheetShowsTheDesignConditions(book.GetSheet("Condition"));
            }
        }

        [Fact]
        public void ListReportsWithoutThePipeDiagramsStillListTheLengthChecks()
        {
            line.Upto(6);
            // Read before the reports are written, for both pipe sheets below.
            string type = VRF.getPipeline().getLengthInfoOfAllSystems()[0][0].getType();
            // The folder holds no pipeN.jpg.
            string dir = Directory.CreateDirectory(Path.Combine(line.Folder, "nodiagrams")).FullName;
            Call(Internal("fennoVex.VRFoperateEXcelmethodAll"), "getexcel", dir);
            using (FileStream fs = File.OpenRead(Directory.GetFiles(dir, "*.xls").Single()))
            {
                ISheet pipe = new HSSFWorkbook(fs).GetSheet("Pipe arrangement diagram");
                Assert.Equal("Type of pipe", pipe.GetRow(0).GetCell(13)?.ToString());
                Assert.Equal(type, pipe.GetRow(1)?.GetCell(13)?.ToString());
            }
            // The Chinese list report's pipe sheet alone, from the same folder.
            ISheet chinese = new HSSFWorkbook().CreateSheet("布管图");
            Call(Internal("fennoVex.VRFoperateEXcelmethod"), "getpipepicture", chinese.Workbook, chinese, dir);
            // Header in column 13 of row 0 and the first check type in row 1, as on the English
            // sheet.
            Assert.Equal("管道类型", chinese.GetRow(0).GetCell(13)?.ToString());
            Assert.Equal(type, chinese.GetRow(1)?.GetCell(13)?.ToString());
        }

        [Fact]
        public void AddWizardAndReportPageTakeInputUnderMono()
        {
            // No Upto step needed.
            Assert.True(WizardFormsEnabled(Field<VRFIndoorUnit>(line.Main, "_VRFindoor"), "ADD_Click"));
            Click(line.Main, "button6_Click");
            Assert.True(StartAndCancelVisible(Field<VRFOutput>(line.Main, "_VRFOutput")));
        }

        [Fact]
        public void PipeCanvasIsDrawnWhenItsFormOpens()
        {
            // Steps 0 to 3: design done, check not yet run.
            line.Upto(4);
            // The form is built but not shown; its canvas must already have drawn into the back
            // buffer.
            vectShapes_photovoltaic canvas = new PhotovoltaicForm(PhotovoltaicPipeForm.getBlockNodeTable(0), Init.PictureType.PhotovoltaicPipe, VRF.getVRFBoard().getSerialAndParrallelBoard(), 0).getVectShapes();
            Assert.True(Drawn(Field<Bitmap>(canvas, "offScreenBackBmp")));
        }

        [Fact]
        public void ASystemNeverOpenedInThePipingIsStillExportedAndCounted()
        {
            line.Upto(4);
            // A second pipe window over the same system twice; the line's statics go back after it.
            List<BlockNode[,]> tables = PhotovoltaicPipeForm.getBlockNodeList();
            List<LineInfo[,]> lines = new List<LineInfo[,]>(PhotovoltaicPipeForm.lineNodeTableList);
            string folder = Directory.CreateDirectory(Path.Combine(line.Folder, "unopened")).FullName;
            try
            {
                // The same table twice makes two systems; the board choices go to the second
                // window as well.
                using (PhotovoltaicPipeForm pipes = new PhotovoltaicPipeForm(new List<BlockNode[,]> { tables[0], tables[0] }, VRF.getVRFBoard().getSerialAndParrallelBoard()))
                {
                    pipes.saveAllProjectImages(folder);
                    pipes.drawAllUnitDXF(folder);
                    Assert.True(File.Exists(Path.Combine(folder, "pipe1.jpg")));
                    // One VWM09A in each of the two systems gives 2.
                    Assert.Equal(2, pipes.getAllIndoorModelToTypeDict()["VWM09A"]);
                }
            }
            finally
            {
                // The private static blockNodeTable goes back by reflection, then the public
                // lineNodeTableList.
                typeof(PhotovoltaicPipeForm).GetField("blockNodeTable", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, tables);
                PhotovoltaicPipeForm.lineNodeTableList = lines;
            }
        }

        [Fact]
        public void SavedProjectOpensWithTheSameSystemTree()
        {
            // Steps 0 and 1, then the same save-and-open round trip as the low-temperature line,
            // with Init.PHOTOVOLTAIC_SYSTEM as the type.
            line.Upto(2);
            string path = Path.Combine(line.Folder, "pv.xml");
            string before = string.Join(",", VRFOutDoorUnit.gettreeout().Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));

            object saver = Activator.CreateInstance(Internal("fennoVex.saveProject"));
            Assert.True((bool)Call(saver, "savaxml", path, VRFOutDoorUnit.dsoutarrayxml, VRF.dsarray, VRFOutDoorUnit.gettreeout(), VRFOutDoorUnit.gettree(), Init.PHOTOVOLTAIC_SYSTEM));
            object reader = Activator.CreateInstance(Internal("fennoVex.util.ReadXmlFile"));
            Assert.Equal(Init.PHOTOVOLTAIC_SYSTEM, Call(reader, "getXmlSystemType", path));
            TreeView systems = new TreeView(), rest = new TreeView(), pipes = new TreeView();
            string[] saved = VRFIndoorUnit.getDatagridView().Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToArray();
            List<DataSet> outdoors = VRFAddOutdoorUnit.dsoutarray;
            int counter = VRFOutDoorUnit.ass;
            // Reads into three fresh TreeViews; the grid is refilled from the file.
            Call(reader, "readXmlFile", path, systems, rest, pipes);
            // The open starts the line afresh; the fixture's outdoor list and counter go back for the other tests.
            VRFAddOutdoorUnit.dsoutarray = outdoors;
            VRFOutDoorUnit.ass = counter;

            Assert.Equal(before, string.Join(",", systems.Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text)));
            // The window already held these units: it now holds the file's, each once.
            Assert.Equal(saved, VRFIndoorUnit.getDatagridView().Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value));
            // One data set per grid row: no unit doubled.
            Assert.Equal(saved.Length, VRF.dsarray.Count);
        }
    }
}
