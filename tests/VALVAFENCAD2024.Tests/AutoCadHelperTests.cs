/*
 * Drives AutoCadHelper through the BaseAutoCadHelper type against an AcadApplication made in the
 * test, whose drawings are plain tab-separated text files. The constructor builds the helper
 * without running its constructor, fills in its private proId and its application, and writes a
 * small block library. Each test then opens documents, loads a library with GetBlocksFromDwg,
 * inserts blocks and saves, and checks the saved lines. Blocks can only be inserted after a
 * library is loaded, and the program's layers are added to each new document before anything is
 * placed on them. Dispose deletes the temporary folder with its contents.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Autodesk.AutoCAD.Interop;
using BaseCAD;
using VALVAFEN.CAD2024;
using Xunit;

namespace VALVAFENCAD2024.Tests
{
    /// <summary>Drives 001's AutoCadHelper, as OutPutDWG does, against the AutoCAD stand-in.</summary>
    public class AutoCadHelperTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance per test, so each test gets its own folder, which Dispose
        /// removes.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly AcadApplication acad = new AcadApplication();
        private readonly BaseAutoCadHelper cad;
        private readonly string library;

        public AutoCadHelperTests()
        {
            Directory.CreateDirectory(dir);
            // The connector attaches with Marshal.GetActiveObject, which Mono lacks: the helper gets the
            // stand-in AutoCAD as OpenCad would hand it the running one.
            var helper = (AutoCadHelper)FormatterServices.GetUninitializedObject(typeof(AutoCadHelper));
            // GetUninitializedObject runs no constructor or field initialiser, so the private
            // proId field would stay null unless it is set here by reflection.
            typeof(AutoCadHelper).GetField("proId", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(helper, "ObjectDBX.AxDbDocument.24");
            helper.obj_Acad = acad;
            cad = helper;
            library = Path.Combine(dir, "VRF_Wring.dwg");
            // Each block is a BLOCK line with its name and base point, followed by entity lines up
            // to END. ODU holds two attribute definitions, MODEL and NAME, plus one line, while
            // A$C1 holds nothing.
            File.WriteAllLines(library, new[]
            {
                "BLOCK\tODU\t0,0,0", "AcDbAttribute\t0\t256\t0,0,0\tMODEL\t", "AcDbAttribute\t0\t256\t0,0,0\tNAME\t", "AcDbLine\t0\t256\t0,0,0,100,0,0", "END",
                "BLOCK\tA$C1\t0,0,0", "END",
            });
        }

        public void Dispose() => Directory.Delete(dir, true);

        [Fact]
        public void ExportDrawsBlocksWithAttributesAndColouredLinesAndSaves()
        {
            // One document is opened directly on the application so that CloseAll has something to
            // close, and the count of 0 shows it closed it.
            acad.Documents.Add();
            cad.CloseAll();
            Assert.Equal(0, acad.Documents.Count);

            cad.LoadLine();
            cad.AddDocument();
            // New drawings start from AutoCAD's template, which holds the program's layers.
            foreach (var name in Enum.GetNames(typeof(Layer)).Skip(1))
                acad.Documents.Item(0).Layers.Add(name);
            cad.GetBlocksFromDwg(library, 3);
            // Only MODEL gets a value, so NAME is saved empty in the reference line checked below.
            var odu = cad.InsertBlock(Layer.Equipment, 100, 200, "ODU", new Dictionary<string, string> { { "MODEL", "VRF-250" } });
            cad.SetEntityColor(odu, CADColorIndex.RED);
            // Three points give two segments, saved as two AcDbLine lines carrying the 5 passed
            // here.
            cad.ConnectLine(new List<Point> { new Point(0, 0), new Point(100, 0), new Point(100, 50) }, 5);
            var path = Path.Combine(dir, "P_ODU1_Wring.dwg");
            cad.SaveAs(path);
            cad.ZoomAll();
            // The count check below shows that Close removes the saved document from the
            // application.
            cad.Close();

            Assert.Equal(0, acad.Documents.Count);
            var saved = File.ReadAllLines(path);
            Assert.Contains("BLOCK\tODU\t0,0,0", saved);
            // The reference line carries the layer, then 1 (the AutoCAD colour index of RED set
            // above), the insert point 100,200 with z 0, the block name, and the attributes as
            // name=value pairs joined by semicolons.
            Assert.Contains("AcDbBlockReference\tEquipment\t1\t100,200,0\tODU\t1,1,1,0\tMODEL=VRF-250;NAME=", saved);
            // Field 3 of a line holds its start and end points. The path 0,0 to 100,0 to 100,50
            // comes out as consecutive segments, in order.
            Assert.Equal(new[] { "0,0,0,100,0,0", "100,0,0,100,50,0" }, saved.Where(l => l.StartsWith("AcDbLine\tEquipment\t5\t")).Select(l => l.Split('\t')[3]));
        }

        [Fact]
        public void DisposeLeavesTheAttachedAutoCadAndItsDrawingsOpen()
        {
            // The connector holds the running AutoCAD it attached to, as OpenCad leaves it.
            var connector = new AutoCADConnector("AutoCAD.Application.24");
            // Reflection puts the application into the connector's private _application field and
            // the connector into the helper's private cad field, so Dispose acts on that
            // connector.
            typeof(AutoCADConnector).GetField("_application", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(connector, acad);
            typeof(AutoCadHelper).GetField("cad", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(cad, connector);
            acad.Documents.Add();

            cad.Dispose();

            // The one document added before Dispose is still open afterwards.
            Assert.Equal(1, acad.Documents.Count);
        }

        [Fact]
        public void ShippedBlockDrawingsHoldTheBlocksOfASystemWithThreeIndoorUnits()
        {
            // The blocks OutPutDWG inserts for one heat-pump system (one outdoor unit, three cassettes), each
            // drawing in a new document from the library drawing it opens beside the program.
            var drawings = new Dictionary<string, string[]>
            {
                { "VRF_Wring.dwg", new[] { "ODU", "IDU", "IDU", "IDU", "MR" } },
                { "VRF_Piping.dwg", new[] { "MARKETL2", "LINE", "POLYL", "ODU", "BRANCHY2", "LINE", "IDU", "PARALIST", "MARKETL1", "BRANCHY2", "LINE", "IDU", "PARALIST", "MARKETL1", "LINE", "IDU", "PARALIST" } },
                { "VRF_Device.dwg", new[] { "SYSTEMFRAME", "ODU_S", "SYSTEMFRAME", "IDU_Cassette", "IDU_Cassette", "IDU_Cassette" } },
                { "title.dwg", new[] { "title1" } },
            };
            foreach (var drawing in drawings)
            {
                cad.AddDocument();
                // Layers go to the last document in the collection, which is the one AddDocument
                // just created.
                foreach (var name in Enum.GetNames(typeof(Layer)).Skip(1))
                    acad.Documents.Item(acad.Documents.Count - 1).Layers.Add(name);
                // Library drawings are read from dwg/CHS under the test's base directory, so those
                // files have to be present there.
                cad.GetBlocksFromDwg(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dwg", "CHS", drawing.Key), 0);
                foreach (var block in drawing.Value)
                    cad.InsertBlock(Layer.Piping, 0, 0, block, new Dictionary<string, string> { { "NAME", "IDU 1" } });
                var path = Path.Combine(dir, "P_ODU1_" + drawing.Key);
                cad.SaveAs(path);

                // Every block goes on Piping, so the saved references on that layer list exactly
                // the inserted names in insertion order, duplicates included.
                Assert.Equal(drawing.Value, File.ReadAllLines(path).Where(l => l.StartsWith("AcDbBlockReference\tPiping\t")).Select(l => l.Split('\t')[4]));
            }
        }

        [Fact]
        public void InsertBlockFailsWithoutLibraryOrBlock()
        {
            cad.AddDocument();
            // InsertBlock throws a plain Exception when no library is loaded yet. After loading,
            // it throws again for a block the library lacks, and that message embeds the name
            // IDU9.
            Assert.Equal("Dwg文件未加载", Assert.Throws<Exception>(() => cad.InsertBlock(Layer.Layer0, 0, 0, "ODU", new Dictionary<string, string>())).Message);
            cad.GetBlocksFromDwg(library);
            Assert.Equal("找不到图块：[IDU9]，请确认图库中存在！", Assert.Throws<Exception>(() => cad.InsertBlock(Layer.Layer0, 0, 0, "IDU9", new Dictionary<string, string>())).Message);
        }

        [Fact]
        public void BlockLibraryListsAndRenamesBlocksAndSavesTheLibrary()
        {
            cad.GetBlocksFromDwg(library);
            // Only ODU is listed; the empty A$C1 block is not.
            Assert.Equal(new[] { "ODU" }, cad.GetBlockItemNames());

            var renamed = Path.Combine(dir, "VRF_Wring2.dwg");
            // The renamed library is written to the given path. Loading it shows ODU1 in place of
            // ODU.
            cad.RenameBlockItemName("ODU", "ODU1", renamed);
            cad.GetBlocksFromDwg(renamed);
            Assert.Equal(new[] { "ODU1" }, cad.GetBlockItemNames());
        }
    }
}
