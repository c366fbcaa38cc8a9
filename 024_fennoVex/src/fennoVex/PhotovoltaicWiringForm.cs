/*
 * Builds one tab page per diagram. For each entry of the block-node table, the constructor creates
 * a power board and a transmission board, embeds each as a child form in its own page, and keeps
 * them in two lists indexed by system number. The save methods walk those lists and pass each
 * system's grid size to the board's shape saver. The controller methods query only the
 * transmission boards. Index i picks both the board and its grid dimensions, so the lists have to
 * stay in step with blockNodeTable.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WindowsApplication1;
using WindowsApplication1.util;

namespace fennoVex
{
    /// <summary>
    /// The photovoltaic wiring tab: for every system a power diagram and a transmission diagram
    /// (PhotovoltaicForm with PictureType.PhotovoltaicPower / PhotovoltaicTransmission and the
    /// chosen panel), each on its own tab page. The report saves their pictures and counts the
    /// controllers of the transmission diagrams.
    /// </summary>
    public class PhotovoltaicWiringForm : Form
    {
        private List<BlockNode[,]> blockNodeTable;
        /// <summary>
        /// Every PhotovoltaicForm made in attachBoard is handed this same dictionary.
        /// </summary>
        private Dictionary<string, string> vrfBoardInfo;
        private List<PhotovoltaicForm> powerBoards = new List<PhotovoltaicForm>();
        private List<PhotovoltaicForm> transBoards = new List<PhotovoltaicForm>();
        private TabControl tabControl1;

        public PhotovoltaicWiringForm(List<BlockNode[,]> bNodeTable, Dictionary<string, string> vrfBoardInfo)
        {
            blockNodeTable = bNodeTable;
            this.vrfBoardInfo = vrfBoardInfo;
            InitializeComponent();
            // Power is attached before transmission for each system, so the tabs run system1
            // Power, system1 Transmission, system2 Power and so on. An empty table makes no tabs,
            // and then the save and count methods do nothing.
            for (int i = 0; i < blockNodeTable.Count; i++)
            {
                powerBoards.Add(attachBoard(i, Init.PictureType.PhotovoltaicPower, "system" + (i + 1) + " Power"));
                transBoards.Add(attachBoard(i, Init.PictureType.PhotovoltaicTransmission, "system" + (i + 1) + " Transmission"));
            }
        }

        private PhotovoltaicForm attachBoard(int projectID, Init.PictureType pictureType, string title)
        {
            PhotovoltaicForm board = new PhotovoltaicForm(blockNodeTable[projectID], pictureType, vrfBoardInfo, projectID);
            TabPage page = new TabPage(title);
            page.AutoScroll = true;
            // TopLevel has to be false before the form goes into the page's Controls, because a
            // top-level form cannot be a child control.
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
                // GetLength(0) and GetLength(1) are the row and column counts of system i's node
                // grid. Files are numbered from 0 while tab titles start at 1, so the tab "system1
                // Power" is saved as power0.jpg.
                powerBoards[i].getVectShapes().Saver(path + "\\power" + i + ".jpg", blockNodeTable[i].GetLength(0), blockNodeTable[i].GetLength(1), Init.PictureType.PhotovoltaicPower);
            }
        }

        /// <summary>
        /// Writes trans{i}.jpg for every system into path.
        /// </summary>
        public void saveAllTransImages(string path)
        {
            for (int i = 0; i < transBoards.Count; i++)
            {
                transBoards[i].getVectShapes().Saver(path + "\\trans" + i + ".jpg", blockNodeTable[i].GetLength(0), blockNodeTable[i].GetLength(1), Init.PictureType.PhotovoltaicTransmission);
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
                // The keys run 0 to n-1 and match the file numbers, not the 1-based tab titles.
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
            this.Name = "PhotovoltaicWiringForm";
            this.Text = "PhotovoltaicWiringForm";
            this.ResumeLayout(false);
        }
    }
}
