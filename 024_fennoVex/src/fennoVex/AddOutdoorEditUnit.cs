/*
 * Opens on the outdoor node selected in OutDoorUnit's tree and splits its label, of the form
 * name-model percent, into the name box and the model box. Picking a model reloads IndoorUnit.ds
 * with getAccess(12, ...) and redraws both preview trees. OK checks the name and stores the new
 * model row at the node's index in AddOutdoorUnit.dsoutarray. It then rewrites the node's label in
 * the main tree and works out the ratio again.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using fennoVex.ADO;

namespace fennoVex
{
    /// <summary>
    /// Dialog that changes the name and model of the outdoor unit selected in the low-temperature
    /// system tree. treeViewaddedit holds a copy of that unit with its indoor units, so
    /// refreshtext.getaddouttextedit can show the ratio for the new model; treeViewaddoutedit shows
    /// the new label (outdoornode.addnodeedit). OK writes the name and model back to the tree.
    /// </summary>
    public class AddOutdoorEditUnit : Form
    {
        /// <summary>
        /// Static handles so outdoornode and refreshtext can reach this dialog's controls; each new
        /// dialog overwrites them.
        /// </summary>
        private static TextBox outnameedit;
        private static TreeView treeaddedit;
        private static TreeView treeaddoutedit;

        private TreeNode outdoorNode;
        private Label label1;
        private Label label2;
        private TextBox tboutnameedit;
        private ComboBox cbooutmodeledit;
        private TreeView treeViewaddedit;
        private TreeView treeViewaddoutedit;
        private Button button1;
        private Button button2;

        public AddOutdoorEditUnit()
        {
            InitializeComponent();
            outnameedit = tboutnameedit;
            treeaddedit = treeViewaddedit;
            treeaddoutedit = treeViewaddoutedit;
            EditLengthForm.setTexts(this, "addoutdoor");
            outdoorNode = OutDoorUnit.gettreeout().SelectedNode;
            // Cleared so that OK can tell whether a model was picked; if none was, dsoutarray
            // keeps the unit's earlier row.
            IndoorUnit.ds = null;
            // For a label "ODU3-X 40%", Split(' ')[0] gives "ODU3-X", so the name box gets "ODU3"
            // and the model box (set further down) gets "X". With no '-', IndexOf returns -1 and
            // Substring(0) yields the whole text.
            string name = outdoorNode.Text.Split(' ')[0];
            tboutnameedit.Text = name.Split('-')[0];
            // Clone copies the node with its subtree, so label changes in the preview leave the
            // main tree untouched until OK.
            treeViewaddedit.Nodes.Add((TreeNode)outdoorNode.Clone());
            treeViewaddedit.ExpandAll();
            DataSet models = database.getDataSetFromTable("外机列表");
            foreach (DataRow row in models.Tables[0].Rows)
            {
                // Only the outdoor types the low-temperature pipe tables size.
                if (row["外机类型"].Equals("lowtemp") || row["外机类型"].Equals("heatpump"))
                {
                    cbooutmodeledit.Items.Add(row["客户化"]);
                }
            }
            // In a DropDownList combo, text that matches an item selects it and fires
            // SelectedIndexChanged, so the preview is built at once and IndoorUnit.ds is set even
            // if the model is left unchanged.
            cbooutmodeledit.Text = name.Substring(name.IndexOf("-") + 1);
        }

        public static TextBox getoutnameedit()
        {
            return outnameedit;
        }

        public static TreeView gettreeViewaddedit()
        {
            return treeaddedit;
        }

        public static TreeView gettreeViewaddouteditpa()
        {
            return treeaddoutedit;
        }

        private void cbooutmodeledit_SelectedIndexChanged(object sender, EventArgs e)
        {
            IndoorUnit.ds = IndoorUnit.db.getAccess(12, cbooutmodeledit.Text);
            OutDoorUnit.percent = 0;
            outdoornode.addnodeedit();
            TreeNode root = treeViewaddedit.Nodes[0];
            // Reset to 0% before the ratio, if any, is worked out for the new model.
            root.Text = tboutnameedit.Text + "-" + cbooutmodeledit.Text + " 0%";
            // The ratio here sums the unit's direct children, so it is shown only while they
            // are all indoor units.
            bool onlyIndoor = root.Nodes.Count > 0;
            foreach (TreeNode child in root.Nodes)
            {
                onlyIndoor &= child.Name == Init.TREE_NODE_IDU;
            }
            if (onlyIndoor)
            {
                treeViewaddedit.SelectedNode = root.Nodes[0];
                refreshtext.getaddouttextedit();
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            tboutnameedit.Text = tboutnameedit.Text.Replace(" ", "");
            // Name and model are both parsed out of the label at the first '-', so an empty name
            // or one containing '-' would break that split.
            if (tboutnameedit.Text == "" || tboutnameedit.Text.Contains("-"))
            {
                MessageBox.Show(Init.roomBUneng);
                return;
            }
            // A node's Index in the main tree is its position in dsoutarray, because
            // AddOutdoorUnit appends to both together. The bound check skips the write when no
            // entry exists at that position.
            if (IndoorUnit.ds != null && outdoorNode.Index < AddOutdoorUnit.dsoutarray.Count)
            {
                AddOutdoorUnit.dsoutarray[outdoorNode.Index] = IndoorUnit.ds;
            }
            outdoorNode.Text = tboutnameedit.Text + "-" + cbooutmodeledit.Text + " 0%";
            // The ratio is worked out again from one of the unit's indoor units, or set to 0%.
            OutDoorUnit.gettreeout().SelectedNode = outdoorNode.Nodes.Count > 0 ? outdoorNode.Nodes[0] : outdoorNode;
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
            this.tboutnameedit = new TextBox();
            this.cbooutmodeledit = new ComboBox();
            this.treeViewaddedit = new TreeView();
            this.treeViewaddoutedit = new TreeView();
            this.button1 = new Button();
            this.button2 = new Button();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(15, 18);
            this.label1.Name = "label1";
            this.label1.Text = "外机名称";
            this.tboutnameedit.Location = new Point(110, 15);
            this.tboutnameedit.Name = "tboutnameedit";
            this.tboutnameedit.Size = new Size(180, 23);
            this.label2.AutoSize = true;
            this.label2.Location = new Point(15, 52);
            this.label2.Name = "label2";
            this.label2.Text = "外机型号";
            this.cbooutmodeledit.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbooutmodeledit.Location = new Point(110, 49);
            this.cbooutmodeledit.Name = "cbooutmodeledit";
            this.cbooutmodeledit.Size = new Size(180, 23);
            this.cbooutmodeledit.SelectedIndexChanged += new EventHandler(this.cbooutmodeledit_SelectedIndexChanged);
            this.treeViewaddoutedit.Location = new Point(15, 85);
            this.treeViewaddoutedit.Name = "treeViewaddoutedit";
            this.treeViewaddoutedit.Size = new Size(275, 40);
            this.treeViewaddedit.Location = new Point(15, 135);
            this.treeViewaddedit.Name = "treeViewaddedit";
            this.treeViewaddedit.Size = new Size(275, 150);
            this.button1.Location = new Point(110, 298);
            this.button1.Name = "button1";
            this.button1.Size = new Size(85, 28);
            this.button1.Text = "确定";
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button2.Location = new Point(205, 298);
            this.button2.Name = "button2";
            this.button2.Size = new Size(85, 28);
            this.button2.Text = "取消";
            this.button2.Click += new EventHandler(this.button2_Click);
            this.AcceptButton = this.button1;
            this.ClientSize = new Size(310, 340);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tboutnameedit);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbooutmodeledit);
            this.Controls.Add(this.treeViewaddoutedit);
            this.Controls.Add(this.treeViewaddedit);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddOutdoorEditUnit";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "ODU";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
