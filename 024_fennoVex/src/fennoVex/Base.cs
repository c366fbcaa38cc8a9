using System;
using System.Windows.Forms;

namespace fennoVex
{
    /// <summary>
    /// The hub shown after Init: chooses the product line and holds the design conditions and the
    /// report format that the line windows share.
    /// </summary>
    public partial class Base : Form
    {
        /// <summary>
        /// Cooling design conditions: indoor dry bulb, outdoor dry bulb (℃) and indoor relative humidity.
        /// </summary>
        public static string baseganqiucoldorroomin = "27";
        public static string baseganqiucoldorroomout = "35";
        public static string basexiangduicoldorroom = "0.5";
        /// <summary>
        /// Heating design conditions: indoor dry bulb, outdoor dry bulb (℃) and outdoor relative humidity.
        /// </summary>
        public static string baseganqiuhot = "20";
        public static string baseganqiuhotout = "7";
        public static string basexiangduihot = "0.9";
        public static string systemwai;
        /// <summary>
        /// Spreadsheet format of the report (7 or 8).
        /// </summary>
        public static int outtype = 7;

        static Label lbllowtemppa, lblguangfupa, lblheatpa, lblcompa;
        static Button btnlowtemppa, btnguangfupa, btnheatpa, btncompa;

        public Base()
        {
            InitializeComponent();
            lbllowtemppa = lbllowtemp; btnlowtemppa = btnlowtemp;
            lblguangfupa = lblguangfu; btnguangfupa = btnguangfu;
            lblheatpa = lblheat; btnheatpa = btnheat;
            lblcompa = lblcom; btncompa = btncom;
        }

        public static Label getlbllowtemppa() { return lbllowtemppa; }
        public static Button getbtnlowtemppa() { return btnlowtemppa; }
        public static Label getlblguangfupa() { return lblguangfupa; }
        public static Button getbtnguangfupa() { return btnguangfupa; }
        public static Label getlblheatpa() { return lblheatpa; }
        public static Button getbtnheatpa() { return btnheatpa; }
        public static Label getlblcompa() { return lblcompa; }
        public static Button getbtncompa() { return btncompa; }

        /// <summary>
        /// Low-temperature heat pump: opens mainHome.
        /// </summary>
        public void btnNext_Click(object sender, EventArgs e)
        {
            this.Visible = false;
            new mainHome(new IndoorUnit(), new OutDoorUnit(), new Controller(), new Output()).Show();
        }

        /// <summary>
        /// Heat recovery: opens heat.
        /// </summary>
        public void button2_Click(object sender, EventArgs e)
        {
            this.Visible = false;
            new heat(new heatIndoorUnit(), new heatController(), new heatOutput(), new Schema()).Show();
        }

        /// <summary>
        /// Photovoltaic: opens VRF.
        /// </summary>
        public void btnguangfu_Click(object sender, EventArgs e)
        {
            this.Visible = false;
            new VRF(new VRFIndoorUnit(), new VRFOutDoorUnit(), new VRFController(), new VRFOutput()).Show();
        }

        private void Base_FormClosing(object sender, FormClosingEventArgs e)
        {
            mainForm._init.Close();
        }
    }
}
