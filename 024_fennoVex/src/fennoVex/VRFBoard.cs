/*
 * Lets the user pick a panel model and the series and parallel counts for one outdoor model, and
 * shows one panel-array picture per outdoor unit in tabs. The constructor fills the three lists.
 * Any later change to one of them clears every tab and builds the pictures again from the current
 * choice. getSerialAndParrallelBoard and saveBoardImage read the live selection, so they reflect
 * whatever is chosen at the moment they are called.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using fennoVex.ADO;
using WindowsApplication1;
using WindowsApplication1.util;

namespace fennoVex
{
    /// <summary>
    /// The photovoltaic panel tab ("光伏板", VRF.button3): the panel model is chosen from 光伏板选型
    /// for the outdoor model, with the number of panels in series and in parallel. Every system's
    /// outdoor unit gets a picture of its panel array (PhotovoltaicBoardForm). The choice goes to the
    /// piping and wiring pictures as the "model", "serial" and "parallel" entries of
    /// getSerialAndParrallelBoard; the report saves the array picture as vrfBoard.jpg.
    /// </summary>
    public class VRFBoard : Form
    {
        /// <summary>
        /// Both count lists run from 0 to MAX_PANELS inclusive, which is nine entries, so their
        /// text always parses as an int.
        /// </summary>
        private const int MAX_PANELS = 8;

        private string outdoorModel;
        private List<BlockNode> outdoorList;
        /// <summary>
        /// Holds one picture for each outdoorList entry, in the same order, for the current choice;
        /// it is empty while no model is picked or while either count is 0.
        /// </summary>
        private List<PhotovoltaicBoardForm> boardForms = new List<PhotovoltaicBoardForm>();

        private Label label1;
        private Label label2;
        private Label label3;
        private ComboBox cbomodel;
        private ComboBox cboserial;
        private ComboBox cboparallel;
        private TabControl tabControl1;

        public VRFBoard(string outdoorModel, List<BlockNode> outdoorList)
        {
            this.outdoorModel = outdoorModel;
            this.outdoorList = outdoorList;
            InitializeComponent();
            if (Init.selectlangle == Init.ENGLISH)
            {
                label1.Text = "Panel model";
                label2.Text = "Series";
                label3.Text = "Parallel";
            }
            foreach (DataRow row in database.getDataSetFromTable("光伏板选型").Tables[0].Rows)
            {
                // Keeps only rows for this outdoor model and skips repeats, so a panel model
                // listed twice appears once. With no matching rows the list stays empty and no
                // picture can be built.
                if (row["外机型号"].Equals(outdoorModel) && !cbomodel.Items.Contains(row["光伏板型号"]))
                {
                    cbomodel.Items.Add(row["光伏板型号"]);
                }
            }
            for (int i = 0; i <= MAX_PANELS; i++)
            {
                cboserial.Items.Add(i.ToString());
                cboparallel.Items.Add(i.ToString());
            }
            cboserial.SelectedIndex = 0;
            cboparallel.SelectedIndex = 0;
            // The handlers are attached after both counts are set to 0, so opening the tab builds
            // no pictures.
            cbomodel.SelectedIndexChanged += new EventHandler(this.selection_Changed);
            cboserial.SelectedIndexChanged += new EventHandler(this.selection_Changed);
            cboparallel.SelectedIndexChanged += new EventHandler(this.selection_Changed);
        }

        /// <summary>
        /// The chosen panel as "model", "serial" and "parallel" (counts as text), or null while no
        /// panel model is chosen.
        /// </summary>
        public Dictionary<string, string> getSerialAndParrallelBoard()
        {
            if (cbomodel.SelectedItem == null)
            {
                return null;
            }
            Dictionary<string, string> board = new Dictionary<string, string>();
            board["model"] = cbomodel.Text;
            board["serial"] = cboserial.Text;
            board["parallel"] = cboparallel.Text;
            return board;
        }

        /// <summary>
        /// Writes the panel array of the first system to path\vrfBoard.jpg; nothing while no panels
        /// are chosen.
        /// </summary>
        public void saveBoardImage(string path)
        {
            if (boardForms.Count > 0)
            {
                // Only the first system's array is written; for example, series 4 and parallel 2
                // write vrfBoard.jpg under path with 4 and 2. A non-empty list means both counts
                // are above 0.
                boardForms[0].getVectShapes().Saver(path + "\\vrfBoard.jpg", int.Parse(cboserial.Text), int.Parse(cboparallel.Text), Init.PictureType.PhotovoltaicBoard);
            }
        }

        /// <summary>
        /// The pictures draw themselves when built, so they are built again for each new choice.
        /// </summary>
        private void selection_Changed(object sender, EventArgs e)
        {
            // Clearing comes before the checks, so setting a count back to 0 also empties the
            // tabs.
            tabControl1.TabPages.Clear();
            boardForms.Clear();
            Dictionary<string, string> board = getSerialAndParrallelBoard();
            if (board == null || board["serial"] == "0" || board["parallel"] == "0")
            {
                return;
            }
            DataSet ds = database.getStaticAccess(VRF.con, 2, board["model"], outdoorModel);
            // The 客户化 value of the first matching row is shown as the panel name; with no row, the
            // model text is used as it is.
            string pvBoardName = ds.Tables[0].Rows.Count > 0 ? ds.Tables[0].Rows[0]["客户化"].ToString() : board["model"];
            foreach (BlockNode outdoor in outdoorList)
            {
                PhotovoltaicBoardForm boardForm = new PhotovoltaicBoardForm(Init.PictureType.PhotovoltaicBoard, int.Parse(board["serial"]), int.Parse(board["parallel"]), outdoor, pvBoardName);
                TabPage page = new TabPage(outdoor.getNodeName());
                page.AutoScroll = true;
                // A Form must stop being top-level before it can be placed inside a TabPage.
                boardForm.TopLevel = false;
                page.Controls.Add(boardForm);
                tabControl1.TabPages.Add(page);
                boardForm.Show();
                boardForms.Add(boardForm);
            }
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.cbomodel = new ComboBox();
            this.cboserial = new ComboBox();
            this.cboparallel = new ComboBox();
            this.tabControl1 = new TabControl();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(15, 18);
            this.label1.Name = "label1";
            this.label1.Text = "光伏板型号";
            this.cbomodel.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbomodel.Location = new Point(100, 15);
            this.cbomodel.Name = "cbomodel";
            this.cbomodel.Size = new Size(160, 23);
            this.label2.AutoSize = true;
            this.label2.Location = new Point(290, 18);
            this.label2.Name = "label2";
            this.label2.Text = "串联数";
            this.cboserial.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboserial.Location = new Point(360, 15);
            this.cboserial.Name = "cboserial";
            this.cboserial.Size = new Size(80, 23);
            this.label3.AutoSize = true;
            this.label3.Location = new Point(470, 18);
            this.label3.Name = "label3";
            this.label3.Text = "并联数";
            this.cboparallel.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboparallel.Location = new Point(540, 15);
            this.cboparallel.Name = "cboparallel";
            this.cboparallel.Size = new Size(80, 23);
            this.tabControl1.Location = new Point(15, 50);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Size = new Size(1055, 500);
            this.BackColor = Color.FromArgb(216, 229, 250);
            this.ClientSize = new Size(1089, 564);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbomodel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cboserial);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cboparallel);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "VRFBoard";
            this.Text = "VRFBoard";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
