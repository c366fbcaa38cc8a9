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
        public void PhotovoltaicHeatingLoadRecommendsUnitsInItsOwnUnit()
        {
            Init.selectlangle = Init.ENGLISH;
            VRFAddindoor add = new VRFAddindoor();
            Field<RadioButton>(add, "rbhot").Checked = true;
            VRFHot hot = Field<Panel>(add, "panel2").Controls.OfType<VRFHot>().First();
            Field<TextBox>(hot, "tbHothot").Text = "30";
            Field<ComboBox>(hot, "cbohotunit").SelectedItem = "Kbtu/h";
            WithDialogs(() => Click(hot, "button1_Click"));

            VRFsoftwarerecommend soft = Field<Panel>(add, "panel3").Controls.OfType<VRFsoftwarerecommend>().First();
            // The cassettes of at least 30 kBtu/h heating (39.6 and 52.8); in kW none is that large.
            Assert.Equal(new object[] { "VFC36A", "VFC48A" }, Field<ComboBox>(soft, "cbsoftwaremodel").Items.Cast<object>().ToArray());
        }
    }
}
