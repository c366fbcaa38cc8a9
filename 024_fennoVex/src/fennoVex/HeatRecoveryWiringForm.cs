/*
 * Builds, for each block-node grid in the list it is given, a power board and a transmission board
 * (both HeatRecoveryForm), and shows each board inside its own tab page. The boards go into two
 * lists, and board i in either list belongs to blockNodeTable[i]. The save and count methods
 * depend on that shared index to find the matching grid and to number their output.
 * InitializeComponent has to run before the constructor's loop, because attachBoard adds its pages
 * to tabControl1.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WindowsApplication1;
using WindowsApplication1.util;

namespace fennoVex
{
    /// <summary>
    /// The heat-recovery wiring tab: for every system a power diagram and a transmission
    /// diagram (HeatRecoveryForm with PictureType.HeatRecoveryPower / HeatRecoveryTransmission), each on its own tab
    /// page. The report saves their pictures and counts the controllers of the transmission
    /// diagrams.
    /// </summary>
    public class HeatRecoveryWiringForm : Form
    {
        /// <summary>
        /// Stored as the caller's list, not a copy. Entry i is the grid for system i, and its two
        /// dimensions are passed to Saver as the picture size.
        /// </summary>
        private List<BlockNode[,]> blockNodeTable;
        private List<HeatRecoveryForm> powerBoards = new List<HeatRecoveryForm>();
        private List<HeatRecoveryForm> transBoards = new List<HeatRecoveryForm>();
        private TabControl tabControl1;

        public HeatRecoveryWiringForm(List<BlockNode[,]> bNodeTable)
        {
            blockNodeTable = bNodeTable;
            InitializeComponent();
            // Each system adds its Power page and then its Transmission page, so the tabs
            // alternate by system. An empty list leaves the tab control with no pages.
            for (int i = 0; i < blockNodeTable.Count; i++)
            {
                powerBoards.Add(attachBoard(i, Init.PictureType.HeatRecoveryPower, "system" + (i + 1) + " Power"));
                transBoards.Add(attachBoard(i, Init.PictureType.HeatRecoveryTransmission, "system" + (i + 1) + " Transmission"));
            }
        }

        private HeatRecoveryForm attachBoard(int projectID, Init.PictureType pictureType, string title)
        {
            HeatRecoveryForm board = new HeatRecoveryForm(blockNodeTable[projectID], pictureType, projectID);
            TabPage page = new TabPage(title);
            page.AutoScroll = true;
            // A Form must have TopLevel set to false before it can be added to another control's
            // Controls. Show is still needed, because an embedded form starts out hidden.
            board.TopLevel = false;
            page.Controls.Add(board);
            tabControl1.TabPages.Add(page);
            board.Show();
            return board;
        }

        /// <summary>
        /// Writes power{i}.jpg for every system into path.
        /// </summary>
        public void saveAllPowerImages(string path)
        {
            for (int i = 0; i < powerBoards.Count; i++)
            {
                // File numbers are zero-based, so the page titled "system1 Power" is saved as
                // power0.jpg. The name is joined with a single backslash, so a path that already
                // ends in one gives a doubled separator.
                powerBoards[i].getVectShapes().Saver(path + "\\power" + i + ".jpg", blockNodeTable[i].GetLength(0), blockNodeTable[i].GetLength(1), Init.PictureType.HeatRecoveryPower);
            }
        }

        /// <summary>
        /// Writes trans{i}.jpg for every system into path.
        /// </summary>
        public void saveAllTransImages(string path)
        {
            for (int i = 0; i < transBoards.Count; i++)
            {
                transBoards[i].getVectShapes().Saver(path + "\\trans" + i + ".jpg", blockNodeTable[i].GetLength(0), blockNodeTable[i].GetLength(1), Init.PictureType.HeatRecoveryTransmission);
            }
        }

        /// <summary>
        /// Wired controllers per system: system ID -> controller model -> count.
        /// </summary>
        public Dictionary<int, Dictionary<string, int>> getTransmissionControllerInfo()
        {
            Dictionary<int, Dictionary<string, int>> info = new Dictionary<int, Dictionary<string, int>>();
            for (int i = 0; i < transBoards.Count; i++)
            {
                // Each key is the zero-based list index, so each Add gets a distinct key and
                // cannot throw on a duplicate.
                info.Add(i, transBoards[i].getPictureBoard().GetTransmissionControllerInfo());
            }
            return info;
        }

        /// <summary>
        /// Remote controllers per system: system ID -> controller model -> count.
        /// </summary>
        public Dictionary<int, Dictionary<string, int>> getTransmissionTeleControllerInfo()
        {
            Dictionary<int, Dictionary<string, int>> info = new Dictionary<int, Dictionary<string, int>>();
            for (int i = 0; i < transBoards.Count; i++)
            {
                // Reads the same transmission boards as getTransmissionControllerInfo, but asks
                // them for the remote controller counts instead.
                info.Add(i, transBoards[i].getPictureBoard().GetTransmissionTeleControllerInfo());
            }
            return info;
        }

        private void InitializeComponent()
        {
            this.tabControl1 = new TabControl();
            this.SuspendLayout();
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Name = "tabControl1";
            this.BackColor = Color.FromArgb(216, 229, 250);
            this.ClientSize = new Size(1089, 564);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "HeatRecoveryWiringForm";
            this.Text = "HeatRecoveryWiringForm";
            this.ResumeLayout(false);
        }
    }
}
