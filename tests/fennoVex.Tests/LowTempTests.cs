/*
 * Drives the low-temperature program through its own forms by reflection and checks what each
 * stage leaves behind. An xUnit collection fixture confirms Init and Base and takes the mainHome
 * window. Upto then runs numbered steps on demand, each once: two indoor units, an outdoor unit
 * connected to them, the design, the pipe check and a last handler. So a test asks only for the
 * furthest step it needs and reuses the work of earlier tests. Tests read the program's static
 * grids, trees and tables, or write pictures, DXF and XLS into the fixture's temp folder and read
 * them back with NPOI; those that change shared statics put them back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using WindowsApplication1.util;
using Xunit;

namespace fennoVex.Tests
{
    /// <summary>
    /// The low-temperature line as the program joins it: Init -> Base -> mainHome with its indoor,
    /// outdoor, piping, wiring and report tabs. The forms keep their state in statics, so one
    /// window is built once and each step runs once, in order, the first time a test needs it.
    /// </summary>
    public class LowTempLine : IDisposable
    {
        /// <summary>
        /// The mainHome window found among the open forms after Base's Next handler; tests invoke
        /// its private handlers and read its private tab fields through it.
        /// </summary>
        public mainHome Main;
        /// <summary>
        /// A per-fixture temp folder whose name ends in a fresh GUID in "N" form (32 hex digits, no
        /// dashes); Dispose deletes it with everything written into it.
        /// </summary>
        public string Folder;
        /// <summary>
        /// Index of the next step Upto runs; it starts at 0 and only grows, so within one fixture
        /// no step runs twice.
        /// </summary>
        int step;

        public LowTempLine()
        {
            // Makes relative paths, such as the bare logo names copied below, resolve in the test
            // output folder.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // Init is never shown: its confirm handler is invoked with a null sender, and the Base
            // form it leaves open is then picked from Application.OpenForms, where First throws if
            // none is open.
            Click(new Init(), "btnTrue_Click");
            Application.OpenForms.OfType<Base>().First().btnNext_Click(null, EventArgs.Empty);
            // Base's Next handler must have opened a mainHome; every later step works on this one
            // window.
            Main = Application.OpenForms.OfType<mainHome>().First();
            Folder = Path.Combine(Path.GetTempPath(), "fennoVexReport" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            // The report reads its logos from Application.StartupPath, which is the test host's
            // folder here.
            foreach (string logo in Logos.Where(l => !File.Exists(Path.Combine(Application.StartupPath, l))))
            {
                // The source is the bare name, read from the current directory set above; only
                // logos missing from the startup folder are copied.
                File.Copy(logo, Path.Combine(Application.StartupPath, logo));
                // Recorded so Dispose removes only the copies made here and leaves logos that were
                // already there.
                copied.Add(Path.Combine(Application.StartupPath, logo));
            }
        }

        static readonly string[] Logos = { "gree.jpg", "valvafen.jpg", "jalsato.jpg" };
        readonly List<string> copied = new List<string>();

        public void Dispose()
        {
            // Deletes the copied logos, then the temp folder recursively, subfolders and reports
            // included.
            copied.ForEach(File.Delete);
            Directory.Delete(Folder, true);
        }

        /// <summary>
        /// Invokes a method by name, private ones included. A Type as target means a static call
        /// with a null instance; any other object is searched on its runtime type. The first method
        /// whose name and parameter count match is taken, so overloads of the same arity are not
        /// told apart and argument types are not checked. First throws when nothing matches, and
        /// exceptions from the method come wrapped by Invoke.
        /// </summary>
        public static object Call(object target, string method, params object[] args)
        {
            Type t = target as Type ?? target.GetType();
            MethodInfo m = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static)
                .First(x => x.Name == method && x.GetParameters().Length == args.Length);
            return m.Invoke(target is Type ? null : target, args);
        }

        /// <summary>
        /// Calls a WinForms event handler with a null sender and EventArgs.Empty, so the handler
        /// must not need its sender.
        /// </summary>
        public static void Click(object target, string handler)
        {
            Call(target, handler, null, EventArgs.Empty);
        }

        /// <summary>
        /// Reads a private instance field declared on the object's runtime type; an unknown name
        /// makes GetField return null and GetValue throw, and a field of another type fails the
        /// cast.
        /// </summary>
        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        /// <summary>
        /// Opens the indoor list's add wizard as its ADD button does and tells whether the room and
        /// recommend forms it embeds take input while it is up.
        /// </summary>
        public static bool WizardFormsEnabled(Form indoorList, string addHandler)
        {
            // Stays false unless the callback below is handed a form.
            bool enabled = false;
            using (new Ui.Dialogs(f =>
            {
                // The first control in panel2 and in panel3 must both be enabled; an empty panel
                // throws here.
                enabled = Field<Panel>(f, "panel2").Controls[0].Enabled && Field<Panel>(f, "panel3").Controls[0].Enabled;
                // Closing the wizard lets the ADD handler return.
                f.Close();
            }))
            {
                // The click runs inside the using, so the callback is in force the whole time the
                // wizard is up.
                Click(indoorList, addHandler);
            }
            return enabled;
        }

        // Whether a report page shows its Start and Cancel buttons inside the panel that hosts it.
        public static bool StartAndCancelVisible(Form page)
        {
            // Bounds are in the page's client coordinates, and Contains(Rectangle) needs the whole
            // button inside, so a button cut off by the edge counts as not visible. Only geometry
            // is checked, not the Visible property.
            return new[] { "button1", "button2" }.All(b => page.ClientRectangle.Contains(Field<Button>(page, b).Bounds));
        }

        // Whether a canvas's back buffer holds its drawing (an opaque dark pixel near the origin).
        public static bool Drawn(System.Drawing.Bitmap back)
        {
            // Scans the top-left 600 by 400 pixels, so a smaller bitmap makes GetPixel throw. A
            // pixel counts when fully opaque with red below 128: black (A 255, R 0) counts, white
            // (R 255) or any transparent pixel never does.
            for (int x = 0; x < 600; x++)
                for (int y = 0; y < 400; y++)
                    if (back.GetPixel(x, y).A == 255 && back.GetPixel(x, y).R < 128)
                        return true;
            return false;
        }

        /// <summary>
        /// The Condition sheet of a proposal report: each design condition in its own row and
        /// column (dry bulb, wet bulb, humidity); no wet bulb and no cooling outdoor humidity is kept.
        /// </summary>
        public static void ConditionSheetShowsTheDesignConditions(NPOI.SS.UserModel.ISheet condition)
        {
            // Row r, columns 2 to 4 as text. NPOI returns null for an absent row or cell, so each
            // of these cells must exist even when blank; a blank cell reads as an empty string.
            string[] Row(int r) => new[] { 2, 3, 4 }.Select(c => condition.GetRow(r).GetCell(c).ToString()).ToArray();
            // The humidity is kept as a fraction and shown as a whole percent: "0.5" gives 50.
            // double.Parse uses the current culture, and Math.Round rounds halves to even, so
            // 0.525 gives 52.
            string indoorHumidity = Math.Round(double.Parse(Base.basexiangduicoldorroom) * 100).ToString();
            // Zero-based rows 14 and 15 hold the cooling indoor and outdoor conditions; the
            // outdoor one carries no humidity.
            Assert.Equal(new[] { Base.baseganqiucoldorroomin, "", indoorHumidity }, Row(14));
            Assert.Equal(new[] { Base.baseganqiucoldorroomout, "", "" }, Row(15));
            // Heating rows 21 and 22: the indoor row repeats the cooling indoor humidity, the
            // outdoor row has its own from basexiangduihot.
            Assert.Equal(new[] { Base.baseganqiuhot, "", indoorHumidity }, Row(21));
            Assert.Equal(new[] { Base.baseganqiuhotout, "", Math.Round(double.Parse(Base.basexiangduihot) * 100).ToString() }, Row(22));
        }

        /// <summary>
        /// Finds a program type by full name in Init's assembly. An unknown name gives null, which
        /// makes Call throw on target.GetType().
        /// </summary>
        public static Type Internal(string name)
        {
            return typeof(Init).Assembly.GetType(name);
        }

        /// <summary>
        /// Closes the modal dialogs and message boxes a step opens, as a user clicking OK would.
        /// </summary>
        public static void WithDialogs(Action action)
        {
            // No callback here; the using disposes the Dialogs instance even when the action
            // throws.
            using (new Ui.Dialogs())
            {
                action();
            }
        }

        /// <summary>
        /// Adds one indoor unit through the add form without showing it: rbcold and rbhand are
        /// checked, type and model are chosen in the Hand control it hosts, and the confirm handler
        /// runs with dialogs closed. The model is an index into the combo's items, and indices 1
        /// and 2 are expected to give VWM09A and VWM12A.
        /// </summary>
        void AddIndoor(string type, int model)
        {
            Addindoor add = new Addindoor();
            Field<RadioButton>(add, "rbcold").Checked = true;
            Field<RadioButton>(add, "rbhand").Checked = true;
            // First throws if panel3 holds no Hand control at this point.
            Hand hand = Field<Panel>(add, "panel3").Controls.OfType<Hand>().First();
            Field<ComboBox>(hand, "cbohandtype").SelectedItem = type;
            Field<ComboBox>(hand, "cbohandmodel").SelectedIndex = model;
            WithDialogs(() => Click(add, "button1_Click"));
        }

        /// <summary>
        /// Runs every step from the current one up to target - 1, in order: after Upto(1), Upto(4)
        /// runs steps 1 to 3, and a target at or below the current step does nothing. The counter
        /// advances only after a step returns, so a step that throws runs again on the next call.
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
                        // Runs the outdoor tab's handler before the add form is built, and takes
                        // the tab's form from the _outdoor field afterwards.
                        Click(Main, "btnOut_Click");
                        AddOutdoorUnit addOut = new AddOutdoorUnit();
                        Field<ComboBox>(addOut, "cbooutmodel").SelectedItem = "VLT36WL-A";
                        WithDialogs(() => Click(addOut, "button1_Click"));
                        OutDoorUnit outdoor = Field<OutDoorUnit>(Main, "_outdoor");
                        TreeView systems = OutDoorUnit.gettreeout();
                        // The first connect runs with the first system node and the first node of
                        // the gettreeViewpipepa tree selected, and outside WithDialogs.
                        systems.SelectedNode = systems.Nodes[0];
                        OutDoorUnit.gettreeViewpipepa().SelectedNode = OutDoorUnit.gettreeViewpipepa().Nodes[0];
                        outdoor.connect();
                        // Read after the first connect; the system node must have a child by now
                        // or this throws.
                        TreeNode branch = systems.Nodes[0].Nodes[0];
                        // Each pass selects the branch and the first spare node in gettree and
                        // connects them; the loop relies on every connect taking one node out of
                        // gettree and ends when it is empty.
                        while (OutDoorUnit.gettree().Nodes.Count > 0)
                        {
                            systems.SelectedNode = branch;
                            OutDoorUnit.gettree().SelectedNode = OutDoorUnit.gettree().Nodes[0];
                            WithDialogs(() => outdoor.connect());
                        }
                        break;
                    case 2:
                        WithDialogs(() => Click(Main, "btndes_Click"));
                        break;
                    case 3:
                        // The check on the piping form; later tests expect it to leave
                        // getUncheckedFormList empty.
                        WithDialogs(() => Click(mainHome.getPipeline(), "button1_Click"));
                        break;
                    case 4:
                        // The last step; only tests that call Upto(5) run it.
                        WithDialogs(() => Click(Main, "button4_Click"));
                        break;
                }
            }
        }
    }

    /// <summary>
    /// xUnit builds one LowTempLine for every test in the "LowTemp" collection, shares it among
    /// them, runs them one after another and disposes it at the end.
    /// </summary>
    [CollectionDefinition("LowTemp")]
    public class LowTempCollection : ICollectionFixture<LowTempLine> { }

    [Collection("LowTemp")]
    public class LowTempJobs
    {
        readonly LowTempLine line;

        public LowTempJobs(LowTempLine line)
        {
            this.line = line;
        }

        [Fact]
        public void ManualIndoorSelectionAddsGridRowsAndSpareTreeNodes()
        {
            // Step 0 only: the two units added by hand.
            line.Upto(1);

            // Opening the saved project (another test) reads the same units again; the first two are these.
            DataGridView grid = IndoorUnit.getDatagridView();
            Assert.Equal(new[] { "VWM09A", "VWM12A" }, mainHome.dsarray.Take(2).Select(ds => (string)ds.Tables[0].Rows[0]["内机型号"]));
            // Grid column 2 holds the model; column 3 holds the cooling capacity as a double, 9.0
            // for VWM09A.
            Assert.Equal(new[] { "VWM09A", "VWM12A" }, grid.Rows.Cast<DataGridViewRow>().Take(2).Select(r => (string)r.Cells[2].Value));
            Assert.Equal(9.0, (double)grid.Rows[0].Cells[3].Value);
        }

        [Fact]
        public void IndoorModelListKeepsTheCatalogueCapacityInKilowatts()
        {
            line.Upto(1);

            // VWM09A: 9 kBtu/h cooling and 9.9 heating, 2.6 and 2.9 kW in the catalogue.
            IndoorUnit.IndoorItem item = IndoorUnit.getIndoorModelDict()["VWM09A"];
            // Precision 1 rounds both values to one decimal before comparing, so 2.64 would still
            // match 2.6.
            Assert.Equal(2.6, item.getCoolingCapacity(), 1);
            Assert.Equal(2.9, item.getHeatCapacity(), 1);
        }

        [Fact]
        public void OutdoorTreeShowsTheCapacityRatioOfItsIndoorUnits()
        {
            line.Upto(2);

            TreeNode odu = OutDoorUnit.gettreeout().Nodes[0];
            // Upto(2) runs steps 0 and 1 only: the units are connected, nothing is designed yet.
            Assert.Equal("ODU", odu.Name);
            // (9 + 12) kBtu/h of indoor units on a 36 kBtu/h outdoor unit: 2100 / 36 = 58 %.
            Assert.Equal("ODU0-VLT36WL-A 58%", odu.Text);
            Assert.Equal(Init.MANZUYAOQIU, OutDoorUnit.getlblcapacity().Text);
            Assert.Equal(new[] { "IDU", "IDU" }, odu.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Name));
            // The connect loop of step 1 left no spare unit.
            Assert.Empty(OutDoorUnit.gettree().Nodes);
        }

        [Fact]
        public void PipingLaysOutTheSystemAndTheCheckVerifiesIt()
        {
            // Steps 0 to 3: design and pipe check are done.
            line.Upto(4);

            LowTempPipeForm pipes = mainHome.getPipeline();
            BlockNode[,] table = LowTempPipeForm.getBlockNodeTable(0);
            Assert.Equal(NodeType.Outdoor, table[0, 0].type);
            Assert.Equal(2, pipes.getIndoorList(0).Count);
            Assert.Empty(pipes.getUncheckedFormList());
            // The list may hold nulls; at least one entry must carry a liquid diameter.
            Assert.Contains(pipes.getSingleProjectPipeList(0), l => l != null && !string.IsNullOrEmpty(l.liquidDiameter));
        }

        [Fact]
        public void SystemCheckRowsShowTheLengthsThePipingMeasured()
        {
            line.Upto(4);

            // Keys each check row by its type and joins its measured length with its result mark,
            // so 3 and "√" give "3√"; ToDictionary throws if two rows share a type.
            Dictionary<string, string> rows = mainHome.getPipeline().getLengthInfoOfAllSystems()[0]
                .ToDictionary(r => r.getType(), r => r.getActuralLength() + r.getResult());
            // The diagram's 3 m label from the first branch to the farthest unit. The main pipe is
            // reported only for heat-pump outdoor units, not for this low-temperature one.
            Assert.Equal("3√", rows["Equivalent from the first branch to the farthest IDU"]);
            Assert.DoesNotContain("Maximum length of Main pipe", rows.Keys);
        }

        [Fact]
        public void CheckTakesAnIndoorTemperatureBetween34And35()
        {
            line.Upto(4);
            // Saves the indoor cooling dry bulb, sets 34.5 and runs the check again; finally puts
            // the value back even if the check throws, since the fixture's statics are shared.
            string indoor = Base.baseganqiucoldorroomin;
            Base.baseganqiucoldorroomin = "34.5";
            try
            {
                LowTempLine.WithDialogs(() => LowTempLine.Click(mainHome.getPipeline(), "button1_Click"));
            }
            finally
            {
                Base.baseganqiucoldorroomin = indoor;
            }
            // Read after the restore, but the list holds the outcome of the 34.5 run.
            Assert.Empty(mainHome.getPipeline().getUncheckedFormList());
        }

        [Fact]
        public void ASystemNeverOpenedInThePipingIsStillExportedAndCounted()
        {
            line.Upto(4);
            // A second pipe window over the same system twice; the line's statics go back after it.
            List<BlockNode[,]> tables = LowTempPipeForm.getBlockNodeList();
            // A copy, so changes made to the live list while the second window is up do not reach
            // the saved one.
            List<LineInfo[,]> lines = new List<LineInfo[,]>(LowTempPipeForm.lineNodeTableList);
            string folder = Path.Combine(line.Folder, "unopened");
            Directory.CreateDirectory(folder);
            try
            {
                // The same table twice makes two systems: pictures pipe0 and pipe1, and VWM09A
                // once in each.
                using (LowTempPipeForm pipes = new LowTempPipeForm(new List<BlockNode[,]> { tables[0], tables[0] }))
                {
                    pipes.saveAllProjectImages(folder);
                    pipes.drawAllUnitDXF(folder);
                    Assert.True(File.Exists(Path.Combine(folder, "pipe1.jpg")));
                    // Counts sum over systems: one VWM09A in each of two systems gives 2.
                    Assert.Equal(2, pipes.getAllIndoorModelToTypeDict()["VWM09A"]);
                }
            }
            finally
            {
                // The private static blockNodeTable is set back by reflection, lineNodeTableList
                // through its public field.
                typeof(LowTempPipeForm).GetField("blockNodeTable", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, tables);
                LowTempPipeForm.lineNodeTableList = lines;
            }
        }

        [Fact]
        public void DxfExportTakesAnOutdoorModelWithoutACatalogueRowAsOneUnit()
        {
            line.Upto(4);

            // As the piping drawing does, such a model (here from an opened project) is its own
            // combination.
            Assert.Equal("VLT60WL-A", mainHome.getPipeline().getOutdoorCombination("VLT60WL-A"));
        }

        [Fact]
        public void WiringAndReportWritePicturesDxfAndASpreadsheetNpoiReadsBack()
        {
            line.Upto(5);

            // Pictures and DXF go to the top of Folder, where the report is also written.
            mainHome.getPipeline().saveAllProjectImages(line.Folder);
            mainHome.getWiring().saveAllPowerImages(line.Folder);
            mainHome.getWiring().saveAllTransImages(line.Folder);
            mainHome.getPipeline().drawAllUnitDXF(line.Folder);
            // Call with a Type invokes the static getexcel, which writes the .xls into Folder.
            LowTempLine.Call(LowTempLine.Internal("fennoVex.operateEXcelmethodPro"), "getexcel", line.Folder);

            foreach (string jpg in new[] { "pipe0.jpg", "power0.jpg", "trans0.jpg" })
            {
                Assert.True(new FileInfo(Path.Combine(line.Folder, jpg)).Length > 0, jpg);
            }
            // Single needs exactly one .dxf and one .xls at the top of Folder; the other export
            // tests write into subfolders, which GetFiles does not search.
            Assert.Contains("VLT36WL", File.ReadAllText(Directory.GetFiles(line.Folder, "*.dxf").Single()));
            using (FileStream fs = File.OpenRead(Directory.GetFiles(line.Folder, "*.xls").Single()))
            {
                HSSFWorkbook book = new HSSFWorkbook(fs);
                // Every cell of every sheet as text, joined with "|", for substring checks;
                // LastRowNum is zero-based, hence + 1, and rows NPOI returns as null are skipped.
                string cells = string.Join("|", Enumerable.Range(0, book.NumberOfSheets).Select(book.GetSheetAt)
                    .SelectMany(s => Enumerable.Range(0, s.LastRowNum + 1).Select(s.GetRow).Where(r => r != null))
                    .SelectMany(r => r.Cells).Select(c => c.ToString()));
                Assert.Contains("VWM09", cells);
                Assert.Contains("VLT36WL", cells);
                LowTempLine.ConditionSheetShowsTheDesignConditions(book.GetSheet("Condition"));
            }
        }

        [Fact]
        public void ListReportWithoutThePipeDiagramsStillListsTheLengthChecks()
        {
            line.Upto(5);
            // The folder holds no pipeN.jpg.
            string dir = Directory.CreateDirectory(Path.Combine(line.Folder, "nodiagrams")).FullName;
            LowTempLine.Call(LowTempLine.Internal("fennoVex.operateEXcelmethodAll"), "getexcel", dir);
            using (FileStream fs = File.OpenRead(Directory.GetFiles(dir, "*.xls").Single()))
            {
                NPOI.SS.UserModel.ISheet pipe = new HSSFWorkbook(fs).GetSheet("Pipe arrangement diagram");
                // Column 13 of row 0 carries the header, row 1 the first length check's type; ?.
                // turns a missing row or cell into a failed comparison instead of an exception.
                Assert.Equal("Type of pipe", pipe.GetRow(0).GetCell(13)?.ToString());
                Assert.Equal(mainHome.getPipeline().getLengthInfoOfAllSystems()[0][0].getType(), pipe.GetRow(1)?.GetCell(13)?.ToString());
            }
        }

        [Fact]
        public void ListReportWrittenOverALargerFileOfTheSameNameKeepsNoOldBytes()
        {
            line.Upto(5);
            string dir = Directory.CreateDirectory(Path.Combine(line.Folder, "again")).FullName;
            // A larger earlier file under the report's minute-stamped name, for this minute and the next.
            byte[] old = new byte[1 << 20];
            foreach (DateTime t in new[] { DateTime.Now, DateTime.Now.AddMinutes(1) })
            {
                // The stamp joins year, month, day, hour and minute unpadded, so hour 9 and minute
                // 5 end in "95"; files for this minute and the next cover a report written just
                // after the minute turns.
                File.WriteAllBytes(Path.Combine(dir, "NewReport" + t.Year + t.Month + t.Day + t.Hour + t.Minute + ".xls"), old);
            }
            LowTempLine.Call(LowTempLine.Internal("fennoVex.operateEXcelmethodAll"), "getexcel", dir);
            Assert.Contains(new DirectoryInfo(dir).GetFiles("*.xls"), f => f.Length < old.Length);
        }

        [Fact]
        public void AddWizardAndReportPageTakeInputUnderMono()
        {
            // Needs no Upto step: the wizard and the report page work on the bare window.
            Assert.True(LowTempLine.WizardFormsEnabled(LowTempLine.Field<IndoorUnit>(line.Main, "_indoor"), "ADD_Click"));
            // button6 opens the report page whose buttons are measured next.
            LowTempLine.Click(line.Main, "button6_Click");
            Assert.True(LowTempLine.StartAndCancelVisible(LowTempLine.Field<Output>(line.Main, "_output")));
        }

        [Fact]
        public void SavedProjectOpensWithTheSameSystemTree()
        {
            line.Upto(2);
            string path = Path.Combine(line.Folder, "project.xml");
            // Texts of the units under the first system's first branch.
            string before = string.Join(",", OutDoorUnit.gettreeout().Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));

            object saver = Activator.CreateInstance(LowTempLine.Internal("fennoVex.saveProject"));
            // savaxml writes the outdoor data, the unit data sets, the system and spare trees and
            // the system type to path, and must return true.
            Assert.True((bool)LowTempLine.Call(saver, "savaxml", path, OutDoorUnit.dsoutarrayxml, mainHome.dsarray, OutDoorUnit.gettreeout(), OutDoorUnit.gettree(), Init.LOW_TEMP_SYSTEM));
            object reader = Activator.CreateInstance(LowTempLine.Internal("fennoVex.util.ReadXmlFile"));
            Assert.Equal(Init.LOW_TEMP_SYSTEM, LowTempLine.Call(reader, "getXmlSystemType", path));
            TreeView systems = new TreeView(), rest = new TreeView(), pipes = new TreeView();
            // Column 0 of the grid, read before the open replaces the units.
            string[] saved = IndoorUnit.getDatagridView().Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToArray();
            List<DataSet> outdoors = AddOutdoorUnit.dsoutarray;
            int counter = OutDoorUnit.ass;
            // Reads the file into three fresh TreeViews, not the window's own trees.
            LowTempLine.Call(reader, "readXmlFile", path, systems, rest, pipes);
            // The open starts the line afresh; the fixture's outdoor list and counter go back for the other tests.
            AddOutdoorUnit.dsoutarray = outdoors;
            OutDoorUnit.ass = counter;

            Assert.Equal(before, string.Join(",", systems.Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text)));
            // The window already held these units: it now holds the file's, each once.
            Assert.Equal(saved, IndoorUnit.getDatagridView().Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value));
            // One data set per grid row, so no unit is doubled.
            Assert.Equal(saved.Length, mainHome.dsarray.Count);
        }
    }
}
