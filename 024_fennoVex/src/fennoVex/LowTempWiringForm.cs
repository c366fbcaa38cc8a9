using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WindowsApplication1;
using WindowsApplication1.util;

namespace fennoVex
{
    /// <summary>
    /// The low-temperature wiring tab: for every system a power diagram and a transmission
    /// diagram (Form1 with PictureType.LowTempPower / LowTempTransmission), each on its own tab
    /// page. The report saves their pictures and counts the controllers of the transmission
    /// diagrams.
    /// </summary>
    public class LowTempWiringForm : Form
    {
        private List<BlockNode[,]> blockNodeTable;
        private List<Form1> powerBoards = new List<Form1>();
        private List<Form1> transBoards = new List<Form1>();
        private TabControl tabControl1;

        public LowTempWiringForm(List<BlockNode[,]> bNodeTable)
        {
            blockNodeTable = bNodeTable;
            InitializeComponent();
            for (int i = 0; i < blockNodeTable.Count; i++)
            {
                powerBoards.Add(attachBoard(i, Init.PictureType.LowTempPower, "system" + (i + 1) + " Power"));
                transBoards.Add(attachBoard(i, Init.PictureType.LowTempTransmission, "system" + (i + 1) + " Transmission"));
            }
        }

        private Form1 attachBoard(int projectID, Init.PictureType pictureType, string title)
        {
            Form1 board = new Form1(blockNodeTable[projectID], pictureType, projectID);
            TabPage page = new TabPage(title);
            page.AutoScroll = true;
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
                powerBoards[i].getVectShapes().Saver(path + "\\power" + i + ".jpg", blockNodeTable[i].GetLength(0), blockNodeTable[i].GetLength(1), Init.PictureType.LowTempPower);
            }
        }

        /// <summary>
        /// Writes trans{i}.jpg for every system into path.
        /// </summary>
        public void saveAllTransImages(string path)
        {
            for (int i = 0; i < transBoards.Count; i++)
            {
                transBoards[i].getVectShapes().Saver(path + "\\trans" + i + ".jpg", blockNodeTable[i].GetLength(0), blockNodeTable[i].GetLength(1), Init.PictureType.LowTempTransmission);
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
            this.Name = "LowTempWiringForm";
            this.Text = "LowTempWiringForm";
            this.ResumeLayout(false);
        }
    }
}
