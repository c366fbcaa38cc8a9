/*
 * Opens the three add-indoor wizards (Addindoor, heatAddindoor, VRFAddindoor) and drives their
 * controls through private fields and click handlers. The tests check four things: default room
 * loads, which model is recommended from a load, how area units convert, and the warning shown for
 * an undersized model. The wizards' pages are read through static getters such as
 * Room.gettbroompa, and these reads come after the wizard is constructed. Language and unit system
 * are statics in Init, so every test sets the language it needs. Field, Click, WithDialogs,
 * Internal and Call come from LowTempLine through the static using.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static fennoVex.Tests.LowTempLine;

namespace fennoVex.Tests
{
    // The add-indoor wizards as the indoor lists open them, filled in as a user would.
    public class AddIndoorWizardTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with the working
        /// directory at the test binary's folder and with the international unit setting.
        /// </summary>
        public AddIndoorWizardTests()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Init.UNIT = Init.UNIT_INTERNATIONVER;
        }

        [Fact]
        public void RoomTypePageOfEachLineStartsOnItsDefaultRoomWithItsLoad()
        {
            try
            {
                // The wizards are built again for each language, so the default room load is
                // computed under that language. The finally restores English because the language
                // is a static that the next tests read.
                foreach (string language in new[] { Init.ENGLISH, Init.CHINESE })
                {
                    Init.selectlangle = language;
                    new Addindoor();
                    new heatAddindoor();
                    new VRFAddindoor();
                    // The bar or café room: 100 W/m² on the default 10 m² is 1 kW.
                    Assert.Equal(1.0, Room.gettbroompa(), 3);
                    Assert.Equal(1.0, heatRoom.gettbroompa(), 3);
                    Assert.Equal(1.0, VRFRoom.gettbroompa(), 3);
                }
            }
            finally
            {
                Init.selectlangle = Init.ENGLISH;
            }
        }

        [Fact]
        public void SmallerCoolingLoadInTheSameWizardAddsTheModelTheRecommendPanelShows()
        {
            Init.selectlangle = Init.ENGLISH;
            // Each line's wizard, its recommend panel's model and the unit its Add would take.
            var lines = new (Form add, Func<string> shown, Func<System.Data.DataSet> taken)[]
            {
                (new Addindoor(), () => softwarerecommend.getcbsoft().Text, () => IndoorUnit.ds),
                (new heatAddindoor(), () => heatsoftwarerecommend.getcbsoft().Text, () => heatIndoorUnit.ds),
                (new VRFAddindoor(), () => VRFsoftwarerecommend.getcbsoft().Text, () => VRFIndoorUnit.ds),
            };
            foreach (var line in lines)
            {
                Field<RadioButton>(line.add, "rbcold").Checked = true;
                Form cold = (Form)Field<Panel>(line.add, "panel2").Controls[0];
                // The same cold page takes two loads in turn, 6 and then 3. After the second one,
                // the panel's shown model and the first row of the data set that Add would take
                // must both be VWM12A.
                foreach (string load in new[] { "6", "3" })
                {
                    // The handlers are invoked by name. button1_Click runs inside WithDialogs so
                    // that any modal box it opens is answered and the loop is not blocked.
                    Click(cold, "button2_Click");
                    Field<TextBox>(cold, "tbColdcold").Text = load;
                    WithDialogs(() => Click(cold, "button1_Click"));
                }
                Assert.Equal("VWM12A", line.shown());
                Assert.Equal("VWM12A", line.taken().Tables[0].Rows[0]["客户化"]);
            }
        }

        [Fact]
        public void EachTypeTheEnglishRecommendPanelsListIsFoundInTheCatalogue()
        {
            Init.selectlangle = Init.ENGLISH;
            new Addindoor();
            new heatAddindoor();
            new VRFAddindoor();
            // This test has no assertion. It passes when selecting every listed type runs the
            // selection handler without throwing.
            foreach (ComboBox types in new[] { softwarerecommend.getcbosofttype(), heatsoftwarerecommend.getcbosofttype(), VRFsoftwarerecommend.getcbosofttype() })
            {
                // picking a type looks up its Chinese name in the indoor list
                foreach (object type in types.Items.Cast<object>().ToArray())
                {
                    types.SelectedItem = type;
                }
            }
        }

        [Fact]
        public void PhotovoltaicHeatingLoadRecommendsUnitsInItsOwnUnit()
        {
            Init.selectlangle = Init.ENGLISH;
            VRFAddindoor add = new VRFAddindoor();
            Field<RadioButton>(add, "rbhot").Checked = true;
            // The hot-load page is found by type among panel2's controls, not by name.
            VRFHot hot = Field<Panel>(add, "panel2").Controls.OfType<VRFHot>().First();
            Field<TextBox>(hot, "tbHothot").Text = "30";
            Field<ComboBox>(hot, "cbohotunit").SelectedItem = "Kbtu/h";
            WithDialogs(() => Click(hot, "button1_Click"));

            VRFsoftwarerecommend soft = Field<Panel>(add, "panel3").Controls.OfType<VRFsoftwarerecommend>().First();
            // The cassettes of at least 30 kBtu/h heating (39.6 and 52.8); in kW none is that large.
            Assert.Equal(new object[] { "VFC36A", "VFC48A" }, Field<ComboBox>(soft, "cbsoftwaremodel").Items.Cast<object>().ToArray());
        }
        [Fact]
        public void PhotovoltaicRoomLoadIsTheSameWhicheverUnitTheAreaIsIn()
        {
            Init.selectlangle = Init.ENGLISH;
            new VRFAddindoor();
            // 107 ft² (9.94 m²) at 100 W/m², and 10 m² (107.6 ft²) at 0.0317 kBtu/h per ft²: about 1 kW.
            VRFRoom.getcboroomareaunitpa().Text = "ft²";
            VRFRoom.gettbroomareapa().Text = "107";
            // A precision of one decimal allows for 107 ft² being 9.94 m², which gives about 0.99
            // kW.
            Assert.Equal(1.0, VRFRoom.gettbroompa(), 1);
            // The label text sets the unit of the load index. The second half therefore checks a
            // Kbtu/ft² index against an area entered in m².
            VRFRoom.getlblzhibiaopa().Text = "Kbtu/ft²";
            VRFRoom.gettbcoldpa().Text = "0.0317";
            VRFRoom.getcboroomareaunitpa().Text = "m²";
            VRFRoom.gettbroomareapa().Text = "10";
            Assert.Equal(1.0, VRFRoom.gettbroompa(), 1);
        }

        [Fact]
        public void PhotovoltaicRecommendPanelWarnsOfAModelBelowTheHeatingLoad()
        {
            Init.selectlangle = Init.ENGLISH;
            VRFAddindoor add = new VRFAddindoor();
            Field<RadioButton>(add, "rbhot").Checked = true;
            VRFHot hot = Field<Panel>(add, "panel2").Controls.OfType<VRFHot>().First();
            Field<TextBox>(hot, "tbHothot").Text = "30";
            Field<ComboBox>(hot, "cbohotunit").SelectedItem = "Kbtu/h";
            WithDialogs(() => Click(hot, "button1_Click"));
            ComboBox models = Field<ComboBox>(Field<Panel>(add, "panel3").Controls.OfType<VRFsoftwarerecommend>().First(), "cbsoftwaremodel");
            // VWM09A heats 9.9 kBtu/h, VFC36A 39.6 kBtu/h.
            models.Items.Add("VWM09A");
            // Each pick is paired with the number of dialogs it must close. VWM09A, below the 30
            // kBtu/h load, raises one warning; VFC36A, above it, raises none. A fresh Dialogs for
            // each pick keeps the two counts apart.
            foreach (var pick in new[] { ("VWM09A", 1), ("VFC36A", 0) })
            {
                using (Ui.Dialogs boxes = new Ui.Dialogs())
                {
                    models.SelectedItem = pick.Item1;
                    Assert.Equal(pick.Item2, boxes.Closed);
                }
            }
        }

        [Fact]
        public void OutdoorLookupOfAnOutdoorNodeGivesThatNode()
        {
            // Both lookup types are internal, so they are reached by name through reflection. For
            // each one, an IDU child node maps to its ODU parent, an ODU node maps to itself, and
            // getnodeparent gives that node's text.
            foreach (Type lookup in new[] { Internal("fennoVex.VRFergodic"), Internal("fennoVex.ergodic") })
            {
                TreeNode first = new TreeNode("ODU1") { Name = "ODU" }, second = new TreeNode("ODU2") { Name = "ODU" };
                first.Nodes.Add(new TreeNode("IDU1") { Name = "IDU" });
                Assert.Same(first, Call(lookup, "getnodeparentnode", first.Nodes[0]));
                Assert.Same(second, Call(lookup, "getnodeparentnode", second));
                Assert.Equal("ODU2", Call(lookup, "getnodeparent", second));
            }
        }
    }
}
