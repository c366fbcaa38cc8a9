/*
 * Drives the diagrams' edit dialogs the way a user would and checks what each one hands back. The
 * first class builds each dialog directly from a label string or a diagram element, reads its
 * controls through Find, clicks its buttons through Press, and then reads the getters the canvas
 * uses. The second class opens the dialogs from a heat-recovery canvas by calling its private
 * double-click handler, while Ui.Dialogs acts in the modal dialog. That class swaps in its own
 * static line table and puts the original back in Dispose, because
 * HeatRecoveryPipeForm.lineNodeTableList is shared by every test.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using fennoVex.drawPicture;
using WindowsApplication1;
using WindowsApplication1.util;
using Xunit;
using static fennoVex.Tests.Ui;

namespace fennoVex.Tests
{
    // The edit dialogs the diagrams open on a double-click: what each offers from the database and
    // what it hands back for a choice, as the canvas reads it after ShowDialog.
    public class EditDialogTests
    {
        public EditDialogTests()
        {
            // Points relative paths at the test output folder, so the dialogs find the data files
            // copied there; language and unit are static and are reset for each test.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Init.selectlangle = Init.ENGLISH;
            Init.UNIT = Init.UNIT_INTERNATIONVER;
        }

        static void Press(Form form, string button)
        {
            // The form is shown first because PerformClick does nothing on a button that cannot be
            // selected, and a button on a hidden form cannot.
            form.Show();
            Find<Button>(form, button).PerformClick();
        }

        static object[] Items(Form form, string combo)
        {
            return Find<ComboBox>(form, combo).Items.Cast<object>().ToArray();
        }

        [Fact]
        public void LengthDialogStartsFromTheLabelAndGivesZeroWhenCancelled()
        {
            // The unit passed in is stripped from the label, so "3.5m" shows as "3.5" in the box.
            EditLengthForm form = new EditLengthForm("3.5m", "m");
            Assert.Equal("3.5", Find<TextBox>(form, "tbLength").Text);
            Find<TextBox>(form, "tbLength").Text = "12.5";
            // Cancelling must discard the 12.5 just typed: getLength gives 0, not the edited or
            // the original value.
            Press(form, "btnCancel");
            Assert.Equal(0, form.getLength());
        }

        [Fact]
        public void WireDialogsSplitTheLabelAndGiveLengthAndCableSize()
        {
            Assert.Contains("EditWireFormODU", EditWireFormODU.getClassName());
            Assert.Contains("EditWireFormController", EditWireFormController.getClassName());

            // The label is split at the comma: "12m" becomes length 12 without its unit, and the
            // rest becomes the cable size shown in the combo box.
            EditWireFormODU odu = new EditWireFormODU("12m,2*1.0mm²");
            Assert.Equal("12", Find<TextBox>(odu, "tbLength").Text);
            Assert.Equal("2*1.0mm²", Find<ComboBox>(odu, "cboDiameter").Text);
            Press(odu, "btnOK");
            Assert.Equal(12.0, (double)odu.getWireMsg()["length"]);
            Assert.Equal("2*1.0mm²", (string)odu.getWireMsg()["diameter"]);

            EditWireFormController wire = new EditWireFormController("3m");
            Find<TextBox>(wire, "tbLength").Text = "8";
            Press(wire, "btnCancel");
            // A cancelled wire dialog leaves the message dictionary empty rather than holding the
            // typed 8.
            Assert.Empty(wire.getWireMsg());
        }

        [Fact]
        public void ControllerDialogsOfferTheirTablesAndGiveNothingWhenCancelled()
        {
            EditController wired = new EditController("XK46");
            Assert.Equal(new object[] { "XK46", "XK19" }, Items(wired, "cboController"));
            // The model passed in comes back as the preselected item.
            Assert.Equal("XK46", Find<ComboBox>(wired, "cboController").SelectedItem);

            EditTeleController remote = new EditTeleController("YAP1F");
            Assert.Equal(new object[] { "YAP1F", "YB1FA" }, Items(remote, "cboController"));
            Press(remote, "btnCancel");
            Assert.Null(remote.getSelectedControllerInfo());
        }

        [Fact]
        public void OutdoorDialogOffersTheDiagramsProductLineAndGivesModelAndRatedCooling()
        {
            EditOutdoorUnit form = new EditOutdoorUnit("VQ72WM-A", Init.PictureType.HeatRecoveryPipe);
            // The second argument picks the product line, so the heat-recovery and low-temperature
            // pictures list different model sets.
            Assert.Equal(new object[] { "VQ72WM-A", "VQ96WM-A", "VQ168WM-A" }, Items(form, "cboModel"));
            Assert.Equal(new object[] { "VLT36WL-A", "VLT48WL-A", "VHP36WL-A", "VHP48WL-A" },
                Items(new EditOutdoorUnit("VLT36WL-A", Init.PictureType.LowTempPipe), "cboModel"));

            Find<ComboBox>(form, "cboModel").SelectedItem = "VQ96WM-A";
            Press(form, "btnOK");
            Assert.Equal("VQ96WM-A", form.GetSelectedOutdoorInfo()["model"]);
            // rated_cooling comes back as a string and is parsed before comparing.
            Assert.Equal(96000.0, double.Parse(form.GetSelectedOutdoorInfo()["rated_cooling"]));
        }

        [Fact]
        public void IndoorDialogOffersModelsOfTheTypeShowsTheCapacityRatioAndGivesTheNewUnit()
        {
            Position pos = new Position(1, 3);
            Ele unit = new ImgBox(NodeType.Indoor, pos, "Wall-mounted", "K1", "VWM07A", 0, 0, 50, 50, null);
            // K1's capacity is 7000 and K2's is 12000, 19000 in all; deltaHeight 2 is what the
            // height box should show.
            BlockNode k1 = new BlockNode(NodeType.Indoor, pos, "K1-VWM07A") { capacity = 7000, deltaHeight = 2 };
            BlockNode k2 = new BlockNode(NodeType.Indoor, new Position(2, 3), "K2-VWM12A") { capacity = 12000 };
            BlockNode odu = new BlockNode(NodeType.Outdoor, new Position(0, 0), "ODU0-VQ72WM-A");

            EditIndoorUnit form = new EditHeatRecoveryIndoorUnit(unit, new List<BlockNode> { k1, k2 }, new List<BlockNode> { odu }, 0);
            Assert.Contains("Standard 4-way cassette", Items(form, "cboType"));
            Assert.Equal(new object[] { "VWM07A", "VWM09A", "VWM12A", "VWM18A", "VWM24A" }, Items(form, "cboModel"));
            Assert.Equal("2", Find<TextBox>(form, "tbHeight").Text);
            // The ratio starts at 26% and changes to 50% once K1 switches to VWM24A, so the label
            // follows the model selected in the combo box and not the capacity stored on the node.
            Assert.StartsWith("26%", Find<Label>(form, "lblRatio").Text);

            Find<ComboBox>(form, "cboModel").SelectedItem = "VWM24A";
            Assert.StartsWith("50%", Find<Label>(form, "lblRatio").Text);
            Find<TextBox>(form, "tbHeight").Text = "-4.5";
            Press(form, "btnOK");
            Dictionary<string, object> msg = form.getChangedIndoorMsg();
            // The name keeps K1's prefix and takes the new model; the type is kept from the
            // element that was edited.
            Assert.Equal("K1-VWM24A", msg["name"]);
            Assert.Equal("Wall-mounted", msg["type"]);
            Assert.Equal("VWM24A", msg["model"]);
            Assert.Equal(-4.5, (double)msg["deltaHeight"]);
            Assert.IsType<Bitmap>(msg["picture"]);
        }
    }

    // The dialogs as the heat-recovery canvas opens them on a double-click, with a timer doing the
    // user's part in the modal dialog.
    public class DiagramEditTests : IDisposable
    {
        /// <summary>
        /// Holds the shared static table so Dispose can put it back after the constructor replaces
        /// it.
        /// </summary>
        readonly List<LineInfo[,]> lines = HeatRecoveryPipeForm.lineNodeTableList;
        readonly BlockNode[,] table;

        public DiagramEditTests()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Init.selectlangle = Init.ENGLISH;
            Init.UNIT = Init.UNIT_INTERNATIONVER;
            BlockNode odu = new BlockNode("ODU0-VQ72WM-A", NodeType.Outdoor, NodeSystem.HeatRecovery, null, new Position(0, 0), new List<Position>());
            // A one-row table with the outdoor unit at column 0 and one indoor unit at column 1.
            // The 1 by 2 line table matches it, so entry [0,1] is the pipe to K1.
            table = new BlockNode[,] { { odu, new BlockNode("K1-VWM07A", NodeType.Indoor, NodeSystem.HeatRecovery, odu, new Position(0, 1), null) } };
            HeatRecoveryPipeForm.lineNodeTableList = new List<LineInfo[,]> { new LineInfo[1, 2] };
        }

        public void Dispose()
        {
            HeatRecoveryPipeForm.lineNodeTableList = lines;
        }

        static void DoubleClick<T>(vectShapes_heatrecovery canvas, Action<T> user) where T : Form
        {
            // The dialog opened inside the handler is modal, so the user's part is passed to
            // Ui.Dialogs before the call. Disposing it once the handler returns ends that hook.
            using (new Ui.Dialogs(f => user((T)f)))
            {
                // The handler is private, so it is reached through reflection, with the canvas as
                // sender.
                typeof(vectShapes_heatrecovery).GetMethod("UserControl1_DoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(canvas, new object[] { canvas, EventArgs.Empty });
            }
        }

        [Fact]
        public void CanvasIsDrawnWhenItsFormOpens()
        {
            vectShapes_heatrecovery canvas = new HeatRecoveryForm(table, Init.PictureType.HeatRecoveryPipe, 0).getVectShapes();
            Assert.True(LowTempLine.Drawn(LowTempLine.Field<Bitmap>(canvas, "offScreenBackBmp")));
        }

        [Fact]
        public void EditedPipeLengthGoesToTheLineTableAndTheLabel()
        {
            vectShapes_heatrecovery canvas = new HeatRecoveryForm(table, Init.PictureType.HeatRecoveryPipe, 0).getVectShapes();
            // Selecting the "Length-0-1" label is what makes the double-click open the length
            // dialog for that pipe.
            canvas.getShapes().selEle = canvas.getElementPositonDict()["Length-0-1"];

            DoubleClick<EditLengthForm>(canvas, f =>
            {
                Find<TextBox>(f, "tbLength").Text = "7.5";
                Find<Button>(f, "btnOK").PerformClick();
            });

            Assert.Equal(7.5, HeatRecoveryPipeForm.lineNodeTableList[0][0, 1].length);
            // The label is stored as RTF, so it goes through a RichTextBox to compare its plain
            // text with "7.5m".
            RichTextBox label = new RichTextBox { Rtf = ((BoxTesto)canvas.getElementPositonDict()["Length-0-1"]).rtf };
            Assert.Equal("7.5m", label.Text);
        }

        [Fact]
        public void ChosenControllerIsCountedOnTheTransmissionDiagram()
        {
            HeatRecoveryForm form = new HeatRecoveryForm(table, Init.PictureType.HeatRecoveryTransmission, 0);
            vectShapes_heatrecovery canvas = form.getVectShapes();
            // the wired controller's picture sits in column 4 of row 0
            canvas.getShapes().click(585, 50, new RichTextBox());
            // Checks that the click landed on the controller, so a miss fails here and not in the
            // dialog.
            Assert.Equal(NodeType.Contoroller, canvas.getShapes().selEle.getNodeType());

            DoubleClick<EditController>(canvas, f =>
            {
                Find<ComboBox>(f, "cboController").SelectedItem = "XK19";
                Find<Button>(f, "btnOK").PerformClick();
            });

            // The board counts controllers by model, so choosing XK19 once gives one XK19 and
            // nothing else.
            Assert.Equal(new Dictionary<string, int> { { "XK19", 1 } }, form.getPictureBoard().GetTransmissionControllerInfo());
        }
    }
}
