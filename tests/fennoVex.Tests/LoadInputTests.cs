/*
 * Fills in the load pages of the three add-indoor wizards as a user would and checks the values
 * the wizards compute and store in static state. Each test constructs the wizards before using the
 * static pages (Room, heatRoom, Workingparam and the like) that construction sets up. Private
 * fields and handlers are reached through LowTempLine's Field, Click, Internal and Call. Any
 * message boxes raised along the way are handled by WithDialogs. Init's language and unit are
 * static, so each test resets them and restores any unit it changes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;
using static fennoVex.Tests.LowTempLine;

namespace fennoVex.Tests
{
    // The load pages of the add-indoor wizards (room, cooling, heating) as a user fills them in.
    public class LoadInputTests
    {
        public LoadInputTests()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Init.selectlangle = Init.ENGLISH;
            Init.UNIT = Init.UNIT_INTERNATIONVER;
        }

        [Fact]
        public void RoomAreaInTheOtherUnitIsConvertedToTheIndexUnit()
        {
            // The finally block restores the metric unit even when an assertion fails, so later
            // tests don't inherit imperial units.
            try
            {
                // The bar or café room, 100 W/m², on 10 ft² (0.93 m²) is 0.093 kW.
                new Addindoor();
                new heatAddindoor();
                Room.getcboroomareaunitpa().Text = "ft²";
                heatRoom.getcboroomareaunitpa().Text = "ft²";
                Assert.Equal(0.093, Room.gettbroompa(), 3);
                Assert.Equal(0.093, heatRoom.gettbroompa(), 3);

                // The same room in imperial units, 0.0317 kBtu/h per ft², on 10 m² (107.6 ft²) is 1 kW.
                Init.UNIT = Init.UNIT_BRITISH;
                new Addindoor();
                new heatAddindoor();
                Room.getcboroomareaunitpa().Text = "m²";
                heatRoom.getcboroomareaunitpa().Text = "m²";
                Assert.Equal(1.0, Room.gettbroompa(), 2);
                Assert.Equal(1.0, heatRoom.gettbroompa(), 2);
            }
            finally
            {
                Init.UNIT = Init.UNIT_INTERNATIONVER;
            }
        }

        [Fact]
        public void HeatingLoadKeepsItsFraction()
        {
            // Each entry pairs a wizard with a reader for its corrected heating load. The VRF
            // class is internal, so its static field is read through reflection.
            var lines = new (Form add, Func<double> corrected)[]
            {
                (new Addindoor(), () => Workingparam.paxiuzhengHot),
                (new heatAddindoor(), () => heatWorkingparam.paxiuzhengHot),
                (new VRFAddindoor(), () => (double)Internal("fennoVex.VRFWorkingparam").GetField("paxiuzhengHot").GetValue(null)),
            };
            foreach (var line in lines)
            {
                Field<RadioButton>(line.add, "rbhot").Checked = true;
                Form hot = (Form)Field<Panel>(line.add, "panel2").Controls[0];
                var corrected = new List<double>();
                // With loads of 10 and 10.5, a ratio of 1.05 shows that the half survives.
                // Dropping the fraction would give 1.0.
                foreach (string load in new[] { "10", "10.5" })
                {
                    Click(hot, "button2_Click");
                    Field<TextBox>(hot, "tbHothot").Text = load;
                    // WithDialogs keeps any dialog raised by the confirm handler from blocking the
                    // test.
                    WithDialogs(() => Click(hot, "button1_Click"));
                    corrected.Add(line.corrected());
                }
                Assert.Equal(1.05, corrected[1] / corrected[0], 3);
            }
        }

        [Fact]
        public void LoadThatIsNoNumberIsRefusedAndTheFormStaysOpenForInput()
        {
            // Three cooling pages, then three heating pages, each paired with the name of its load
            // box.
            var pages = new List<(Form page, string box)>();
            foreach (Form add in new Form[] { new Addindoor(), new heatAddindoor(), new VRFAddindoor() })
            {
                Field<RadioButton>(add, "rbcold").Checked = true;
                pages.Add(((Form)Field<Panel>(add, "panel2").Controls[0], "tbColdcold"));
            }
            foreach (Form add in new Form[] { new Addindoor(), new heatAddindoor(), new VRFAddindoor() })
            {
                Field<RadioButton>(add, "rbhot").Checked = true;
                pages.Add(((Form)Field<Panel>(add, "panel2").Controls[0], "tbHothot"));
            }
            foreach (var p in pages)
            {
                WithDialogs(() =>
                {
                    Click(p.page, "button2_Click");
                    Field<TextBox>(p.page, p.box).Text = "ten";
                    Click(p.page, "button1_Click");
                });
                // A refused value leaves the box enabled, so the user can correct it.
                Assert.True(Field<TextBox>(p.page, p.box).Enabled);
            }
        }

        [Fact]
        public void HeatingOutdoorTemperatureOutsideTheTableIsRefused()
        {
            new Addindoor();
            new heatAddindoor();
            new VRFAddindoor();
            // Both values are tried with each of the three wizards' checks, and every check must
            // refuse both.
            foreach (string outdoor in new[] { "-25", "20" })
            {
                WithDialogs(() =>
                {
                    Assert.False(Workingparam.gethotjudge("20", outdoor, "0.9", 10, "KW"));
                    Assert.False(heatWorkingparam.gethotjudge("20", outdoor, "0.9", 10, "KW"));
                    Assert.False((bool)Call(Internal("fennoVex.VRFWorkingparam"), "gethotjudge", "20", outdoor, "0.9", 10.0, "KW"));
                });
            }
        }
    }
}
