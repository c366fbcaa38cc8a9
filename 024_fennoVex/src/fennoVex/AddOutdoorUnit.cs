/*
 * Fills the model list from the lowtemp and heatpump rows of 外机列表 and proposes the name "ODU" plus
 * OutDoorUnit.ass. Each model pick loads the model row into IndoorUnit.ds and redraws the preview
 * tree. OK needs both a model and a name. It then rebuilds the preview, appends a clone of it to
 * the main tree and the model row to dsoutarray together, and raises the counter. Finally it
 * selects the new node and refreshes its ratio.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using fennoVex.ADO;

namespace fennoVex
{
    /// <summary>
    /// Dialog that adds an outdoor unit to the low-temperature system tree. The chosen model's
    /// row goes to IndoorUnit.ds, outdoornode.addnode shows it in treeViewadd, and OK copies that
    /// node into OutDoorUnit.gettreeout() and keeps the row in dsoutarray.
    /// </summary>
    public class AddOutdoorUnit : Form
    {
        /// <summary>
        /// Parallel to the top-level nodes of the main tree: entry i holds the model row of node i,
        /// and AddOutdoorEditUnit indexes it by node Index, so nodes and entries must be added in
        /// step.
        /// </summary>
        public static List<DataSet> dsoutarray = new List<DataSet>();
        private static TreeView treeadd;
        private static TextBox outNamepa;

        private Label label1;
        private Label label2;
        private TextBox tboutname;
        private ComboBox cbooutmodel;
        private TreeView treeViewadd;
        private Button button1;
        private Button button2;

        public AddOutdoorUnit()
        {
            InitializeComponent();
            treeadd = treeViewadd;
            outNamepa = tboutname;
            EditLengthForm.setTexts(this, "addoutdoor");
            // With OutDoorUnit.ass = 3 the default name is "ODU3"; the counter rises only on OK,
            // so a cancelled dialog does not use up a number.
            tboutname.Text = "ODU" + OutDoorUnit.ass;
            // Cleared so OK can refuse a dialog in which no model was picked, rather than reuse a
            // row left by an earlier dialog.
            IndoorUnit.ds = null;
            DataSet models = database.getDataSetFromTable("外机列表");
            foreach (DataRow row in models.Tables[0].Rows)
            {
                // Only the outdoor types the low-temperature pipe tables size.
                if (row["外机类型"].Equals("lowtemp") || row["外机类型"].Equals("heatpump"))
                {
                    cbooutmodel.Items.Add(row["客户化"]);
                }
            }
        }

        public static TreeView gettreeadd()
        {
            return treeadd;
        }

        public static TextBox getoutNamepa()
        {
            return outNamepa;
        }

        private void cbooutmodel_SelectedIndexChanged(object sender, EventArgs e)
        {
            IndoorUnit.ds = IndoorUnit.db.getAccess(12, cbooutmodel.Text);
            OutDoorUnit.percent = 0;
            outdoornode.addnode();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            tboutname.Text = tboutname.Text.Replace(" ", "");
            if (IndoorUnit.ds == null || tboutname.Text == "")
            {
                MessageBox.Show(Init.selectwaiji);
                return;
            }
            // The name is split off at the first '-' wherever the tree is read.
            if (tboutname.Text.Contains("-"))
            {
                MessageBox.Show(Init.roomBUneng);
                return;
            }
            // Rebuilt right before cloning, so the node that is copied reflects the state at OK
            // time, not at the last model pick.
            outdoornode.addnode();
            // The clone gives the main tree its own node, separate from the one in this dialog's
            // tree that closes with the form.
            TreeNode node = (TreeNode)treeViewadd.Nodes[0].Clone();
            OutDoorUnit.gettreeout().Nodes.Add(node);
            dsoutarray.Add(IndoorUnit.ds);
            OutDoorUnit.ass++;
            // The new node is selected before getouttextshu, as in the edit dialog, where the
            // ratio refresh follows the selected node.
            OutDoorUnit.gettreeout().SelectedNode = node;
            refreshtext.getouttextshu();
            this.Close();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.tboutname = new TextBox();
            this.cbooutmodel = new ComboBox();
            this.treeViewadd = new TreeView();
            this.button1 = new Button();
            this.button2 = new Button();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(15, 18);
            this.label1.Name = "label1";
            this.label1.Text = "外机名称";
            this.tboutname.Location = new Point(110, 15);
            this.tboutname.Name = "tboutname";
            this.tboutname.Size = new Size(180, 23);
            this.label2.AutoSize = true;
            this.label2.Location = new Point(15, 52);
            this.label2.Name = "label2";
            this.label2.Text = "外机型号";
            this.cbooutmodel.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbooutmodel.Location = new Point(110, 49);
            this.cbooutmodel.Name = "cbooutmodel";
            this.cbooutmodel.Size = new Size(180, 23);
            this.cbooutmodel.SelectedIndexChanged += new EventHandler(this.cbooutmodel_SelectedIndexChanged);
            this.treeViewadd.Location = new Point(15, 85);
            this.treeViewadd.Name = "treeViewadd";
            this.treeViewadd.Size = new Size(275, 120);
            this.button1.Location = new Point(110, 218);
            this.button1.Name = "button1";
            this.button1.Size = new Size(85, 28);
            this.button1.Text = "确定";
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button2.Location = new Point(205, 218);
            this.button2.Name = "button2";
            this.button2.Size = new Size(85, 28);
            this.button2.Text = "取消";
            this.button2.Click += new EventHandler(this.button2_Click);
            this.AcceptButton = this.button1;
            this.ClientSize = new Size(310, 260);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tboutname);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbooutmodel);
            this.Controls.Add(this.treeViewadd);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddOutdoorUnit";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "ODU";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
