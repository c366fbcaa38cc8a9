/*
 * Drives the WinForms diagram canvas without a window: Shapes is called as vectShapes calls it on
 * mouse events, for selecting by click or rectangle, moving a box through its selection frame,
 * rotating, deleting, and undoing and redoing. A second class writes lines and a text through
 * DXFGraphAPI and parses the saved file as DXF group-code and value pairs to check the entities,
 * their layer and their coordinates.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WindowsApplication1;
using Xunit;

namespace fennoVex.Tests
{
    // The diagram canvas's shapes, as vectShapes drives them on click, drag and release.
    public class ShapesTests
    {
        /// <summary>
        /// One RichTextBox serves every click as the canvas's text editor.
        /// </summary>
        private readonly RichTextBox editor = new RichTextBox();

        [Fact]
        public void ClickedBoxMovesByItsFrameAndUndoRedoReplayIt()
        {
            Shapes s = new Shapes();
            s.addLine(new Linea(0, 0, 100, 0), System.Drawing.Color.Black, 1f);
            s.addRect(50, 50, 90, 80, System.Drawing.Color.Black, System.Drawing.Color.White, 1f, false);

            // (60,60) lies inside the box (50,50)-(90,80), which was added after the line and so
            // is picked.
            s.click(60, 60, editor);
            Ele box = s.selEle;
            Assert.IsType<Rect>(box);
            Assert.Equal("C", s.sRec.isOver(60, 60));
            Assert.Equal("SE", s.sRec.isOver(90, 80));

            // Element and frame are moved by the same (30,20) through the centre grip, then both
            // moves are ended as on release; the box becomes (80,70)-(120,100).
            s.selEle.redim(30, 20, "C");
            s.sRec.redim(30, 20, "C");
            s.endMove();
            s.sRec.endMoveRedim();
            Assert.Equal(new[] { 80, 70, 120, 100 }, new[] { box.getX(), box.getY(), box.getX1(), box.getY1() });
            Assert.Equal("SE", s.sRec.isOver(120, 100));

            // The move is one undo step: undo puts the box back at (50,50), and redo reapplies it
            // and leaves nothing further to redo.
            s.Undo();
            Assert.Equal(new[] { 50, 50 }, new[] { box.getX(), box.getY() });
            Assert.True(s.RedoEnabled());
            s.Redo();
            Assert.Equal(new[] { 80, 70 }, new[] { box.getX(), box.getY() });
            Assert.False(s.RedoEnabled());
        }

        [Fact]
        public void ClickPicksTheTopmostShapeOrALineWithinReach()
        {
            Shapes s = new Shapes();
            s.addLine(new Linea(0, 0, 100, 0), System.Drawing.Color.Black, 1f);
            s.addRect(10, -20, 60, 20, System.Drawing.Color.Black, System.Drawing.Color.White, 1f, false);

            // (30,2) is inside the box drawn over the line; (80,3) is outside the box but within
            // reach of the line at y = 0, while (80,8) is beyond reach, which clears both the
            // selection and the frame.
            s.click(30, 2, editor);
            Assert.IsType<Rect>(s.selEle);
            s.click(80, 3, editor);
            Assert.IsType<Linea>(s.selEle);
            s.click(80, 8, editor);
            Assert.Null(s.selEle);
            Assert.Null(s.sRec);

            // The rectangle holds only the line; after it is removed a click finds nothing, and
            // undo brings it back for the next click.
            s.multiSelect(-5, -5, 105, 5, editor);
            Assert.IsType<Linea>(Assert.Single(s.getSelectedArray()));
            s.rmSelected();
            s.click(80, 0, editor);
            Assert.Null(s.selEle);
            s.Undo();
            s.click(80, 0, editor);
            Assert.IsType<Linea>(s.selEle);
        }

        [Fact]
        public void RotationGripSitsAboveTheCentreAndTurnsTheShape()
        {
            Shapes s = new Shapes();
            s.addRect(100, 100, 140, 160, System.Drawing.Color.Black, System.Drawing.Color.White, 1f, false);
            s.click(120, 130, editor);

            // The box's centre is (120,130); the rotation grip is found at (120,105), and turning
            // towards (200,130), level with the centre, gives 90 degrees.
            Assert.Equal("ROT", s.sRec.isOver(120, 105));
            s.selEle.Rotate(200, 130);
            Assert.Equal(90f, s.selEle.getRotation(), 3);
        }

        [Fact]
        public void RemovingAllShapesStartsANewHistory()
        {
            Shapes s = new Shapes();
            s.addLine(new Linea(0, 0, 10, 10), System.Drawing.Color.Black, 1f);
            // Clearing the canvas empties the undo history as well.
            s.removeAllObject();
            Assert.False(s.UndoEnabled());
        }
    }

    // DXF export (drawAllUnitDXF) writes the canvas's lines and labels through DXFGraphAPI.
    public class DxfExportTests
    {
        [Fact]
        public void TwoLinesAndATextReadBackAsDxfEntities()
        {
            DXFGraphAPI graph = new DXFGraphAPI();
            // The second line starts where the first ends and runs down to y = -2.25; its codes
            // 10, 20, 11 and 21 are checked below.
            graph.drawLine(0, 0, 3.5, 0);
            graph.drawLine(3.5, 0, 3.5, -2.25);
            // as drawAllUnitDXF does, the label's text is read back from the canvas through its RTF
            BoxTesto label = new BoxTesto(0, 0, 50, 20);
            new Shapes().addTextBox(label, new RichTextBox { Text = "ODU-1 室外机" }, System.Drawing.Color.Black, System.Drawing.Color.White, 1f, false);
            RichTextBox rt = new RichTextBox();
            // The text box keeps its content as RTF, so a second RichTextBox turns it back into
            // plain text.
            rt.Rtf = label.rtf;
            graph.drawText(rt.Text, 1.2, 0.5, 0.3);
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dxf");
            graph.SaveDXFfile(file);

            string[] lines = File.ReadAllLines(file);
            File.Delete(file);
            // A DXF file alternates a group-code line and a value line; pairing them gives each
            // item's code and value.
            var pairs = Enumerable.Range(0, lines.Length / 2)
                .Select(i => new KeyValuePair<int, string>(int.Parse(lines[2 * i].Trim()), lines[2 * i + 1])).ToList();
            Assert.Equal("EOF", pairs.Last().Value);
            int layer = pairs.FindIndex(p => p.Key == 0 && p.Value == "LAYER");
            Assert.Equal("Doors", pairs[layer + 1].Value);
            int entities = pairs.FindIndex(p => p.Key == 2 && p.Value == "ENTITIES");
            List<List<KeyValuePair<int, string>>> ents = new List<List<KeyValuePair<int, string>>>();
            foreach (var p in pairs.Skip(entities + 1).TakeWhile(p => p.Value != "ENDSEC"))
            {
                // Code 0 opens a new entity, so the ENTITIES section is split at each code-0 pair
                // up to ENDSEC.
                if (p.Key == 0) ents.Add(new List<KeyValuePair<int, string>>());
                ents.Last().Add(p);
            }
            Func<List<KeyValuePair<int, string>>, int, string> get = (e, code) => e.First(p => p.Key == code).Value;

            Assert.Equal(new[] { "LINE", "LINE", "TEXT" }, ents.Select(e => get(e, 0)).ToArray());
            Assert.All(ents, e => Assert.Equal("Doors", get(e, 8)));
            Assert.Equal(new[] { "3.5", "0", "3.5", "-2.25" }, new[] { 10, 20, 11, 21 }.Select(c => get(ents[1], c)).ToArray());
            // The label's non-ASCII characters are written as \U+ escapes of their code points,
            // and code 40 carries the text height 0.3.
            Assert.Equal("ODU-1 \\U+5BA4\\U+5916\\U+673A", get(ents[2], 1));
            Assert.Equal("0.3", get(ents[2], 40));
        }
    }
}
