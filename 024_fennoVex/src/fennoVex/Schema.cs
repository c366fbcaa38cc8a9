/*
 * Edits system layouts by moving nodes between the system tree and three spare lists. A Schema
 * must be constructed before any static getter is used, because the constructor copies its
 * controls into the static fields; a later instance replaces them. The AfterSelect handlers of the
 * spare trees clear each other's selection, so connect normally finds a single source. connect and
 * disconnect change treeViewout, set its selection, then call heatrefreshtext.getouttextshu for
 * the ratio. deleteOutdoor removes a whole system without that refresh. heatergodic.getnode3
 * receives the children of whatever is taken out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using fennoVex.ADO;

namespace fennoVex
{
    /// <summary>
    /// The heat-recovery outdoor/system tab. treeViewout holds one tree per system: outdoor unit
    /// (Name "ODU", text "name-model per%") -> branch pipes ("BranchPipe", "bp-n") and mode
    /// converters ("NCHS", text = model, e.g. "NCHS4B(U)") -> indoor units ("IDU"). treeView holds
    /// the indoor units not yet connected, treeViewpipe the spare branch pipes and treeViewmode the
    /// mode converter models. Static fields mirror the controls of the latest instance so that
    /// heatrefreshtext, heatoutdoornode, heatergodic, heatparamin and the project files can reach them.
    /// </summary>
    public class Schema : Form
    {
        /// <summary>
        /// ass numbers the default outdoor names "ODU" + ass; pipecount numbers the branch pipes.
        /// </summary>
        public static int ass = 1;
        public static int percent = 0;
        public static int pipecount = 1;
        /// <summary>
        /// Keyed by the part of an outdoor node's text before the first space, the name-model
        /// string. deleteOutdoor drops the entry under that key, so both must be built the same
        /// way.
        /// </summary>
        public static Dictionary<string, ArrayList> dsoutarrayxml = new Dictionary<string, ArrayList>();

        /// <summary>
        /// Set by the constructor from the newest Schema. Until one exists they are null, so the
        /// static getters return null and getcontral throws a NullReferenceException.
        /// </summary>
        private static TreeView treeout;
        private static TreeView tree;
        private static TreeView treeViewpipepa;
        private static Label lblcapacitypa;
        private static Panel contralpa;

        private IContainer components = null;
        private TreeView treeViewout;
        private TreeView treeView;
        private TreeView treeViewpipe;
        private TreeView treeViewmode;
        private Label label4;
        private Label lblcapacity;
        private Panel contral;
        private Label label1;
        private Label label2;
        private Label label3;
        private Button btnaddout;
        private Button btneditout;
        private Button btnconnect;
        private Button btnremove;
        private Button btndelete;

        public Schema()
        {
            InitializeComponent();
            treeout = treeViewout;
            tree = treeView;
            treeViewpipepa = treeViewpipe;
            lblcapacitypa = lblcapacity;
            contralpa = contral;
            // Five spare branch pipes are offered, as when a project is opened.
            for (int i = 0; i < 5; i++)
            {
                // addSparePipe works through the static treeViewpipepa, so the copies above must
                // be made before this loop. With pipecount at 1, the first Schema offers bp-1 to
                // bp-5 and leaves pipecount at 6. Because pipecount is static and only grows,
                // numbers keep rising across instances.
                addSparePipe();
            }
            foreach (DataRow row in database.getDataSetFromTable("模式转换器").Tables[0].Rows)
            {
                // Every model row becomes a node named "NCHS"; connect later reads the port count
                // out of this text with getModeConverterPorts.
                treeViewmode.Nodes.Add("NCHS", row["CustomerModel"].ToString());
            }
        }

        public static TreeView gettreeout()
        {
            return treeout;
        }

        public static TreeView gettree()
        {
            return tree;
        }

        public static TreeView gettreeViewpipepa()
        {
            return treeViewpipepa;
        }

        public static Label getlblcapacity()
        {
            return lblcapacitypa;
        }

        public static Control.ControlCollection getcontral()
        {
            return contralpa.Controls;
        }

        public TreeView getAirconditionerUnit()
        {
            return treeViewout;
        }

        private static void addSparePipe()
        {
            treeViewpipepa.Nodes.Add(Init.TREE_NODE_BRANCHEPIPE, "bp-" + pipecount);
            pipecount++;
        }

        private void btnaddout_Click(object sender, EventArgs e)
        {
            new heatAddOutdoorUnit().ShowDialog();
        }

        private void btneditout_Click(object sender, EventArgs e)
        {
            if (treeViewout.SelectedNode == null || treeViewout.SelectedNode.Name != Init.TREE_NODE_ODU)
            {
                MessageBox.Show(Init.selectwaiji);
                return;
            }
            new heatAddOutdoorEditUnit().ShowDialog();
        }

        /// <summary>
        /// The number of ports of a mode converter model: "NCHS4B(U)" gives 4.
        /// </summary>
        private static int getModeConverterPorts(string model)
        {
            // Takes the characters from index 4 up to the first 'B'. In "NCHS4B(U)" IndexOf('B')
            // is 5, so Substring(4, 1) gives "4". A text with no 'B' makes the length negative and
            // Substring throws; non-digits there make int.Parse throw.
            return int.Parse(model.Substring(4, model.IndexOf('B') - 4));
        }

        private static bool isUnderModeConverter(TreeNode node)
        {
            // The walk starts at node itself, so a selected mode converter counts as being under
            // one.
            for (TreeNode n = node; n != null; n = n.Parent)
            {
                if (n.Name == "NCHS")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Moves the selected spare indoor unit, or else the selected spare branch pipe, or a copy
        /// of the selected mode converter, under the selected outdoor unit, branch pipe or mode
        /// converter, then refreshes the capacity ratio.
        /// </summary>
        public void connect()
        {
            TreeNode target = treeViewout.SelectedNode;
            if (target == null || target.Name == Init.TREE_NODE_IDU)
            {
                MessageBox.Show(Init.selectwaiji);
                return;
            }
            // A mode converter may not go on or below another mode converter. This only applies
            // when the mode converter list holds the selection.
            if (treeViewmode.SelectedNode != null && isUnderModeConverter(target))
            {
                MessageBox.Show(Init.moshizhuanhuaqixia);
                return;
            }
            if (target.Name == "NCHS" && target.Nodes.Count >= getModeConverterPorts(target.Text))
            {
                // Only 1, 2 and 4 have their own message; any other port count, such as 8, shows
                // moshi8. For example, NCHS4B(U) with four children stops here and nothing is
                // moved.
                switch (getModeConverterPorts(target.Text))
                {
                    case 1: MessageBox.Show(Init.moshi1); break;
                    case 2: MessageBox.Show(Init.moshi2); break;
                    case 4: MessageBox.Show(Init.moshi4); break;
                    default: MessageBox.Show(Init.moshi8); break;
                }
                return;
            }
            TreeNode moved = null;
            // Indoor units win over pipes, and pipes over mode converters, if more than one list
            // has a selection. With nothing selected anywhere, the method returns without a
            // change.
            if (treeView.SelectedNode != null)
            {
                moved = treeView.SelectedNode;
                treeView.Nodes.Remove(moved);
            }
            else if (treeViewpipe.SelectedNode != null)
            {
                moved = treeViewpipe.SelectedNode;
                treeViewpipe.Nodes.Remove(moved);
                // Taking a pipe adds a fresh one, so the spare count is unchanged: taking bp-3
                // from bp-1 to bp-5 adds bp-6.
                addSparePipe();
            }
            else if (treeViewmode.SelectedNode != null)
            {
                // Cloned, so the model list keeps its entry and the same model can be placed many
                // times. The clone keeps Name "NCHS" and the model text.
                moved = (TreeNode)treeViewmode.SelectedNode.Clone();
            }
            if (moved == null)
            {
                return;
            }
            target.Nodes.Add(moved);
            target.Expand();
            treeViewout.SelectedNode = moved;
            heatrefreshtext.getouttextshu();
        }

        /// <summary>
        /// Takes the selected indoor unit, branch pipe or mode converter (with what hangs below it)
        /// out of its system and gives the indoor units and pipes back to the spare lists.
        /// </summary>
        public void disconnect()
        {
            TreeNode node = treeViewout.SelectedNode;
            // An outdoor unit is a root and has no parent, so it is left alone here; deleteOutdoor
            // removes roots.
            if (node == null || node.Parent == null)
            {
                return;
            }
            TreeNode parent = node.Parent;
            heatergodic.getnode3(node.Nodes);
            if (node.Name == Init.TREE_NODE_IDU)
            {
                // A new node with the same Name and Text goes back to the spare list. Mode
                // converters are simply dropped, since treeViewmode still holds their model.
                treeView.Nodes.Add(Init.TREE_NODE_IDU, node.Text);
            }
            else if (node.Name != "NCHS")
            {
                // A pipe goes back with its old text, so the spare list can grow past five and
                // hold numbers out of order.
                treeViewpipe.Nodes.Add(node.Name, node.Text);
            }
            node.Remove();
            // The ratio is worked out again from one of the remaining nodes, or set to 0%.
            treeViewout.SelectedNode = parent;
            if (parent.Name == Init.TREE_NODE_ODU && parent.Nodes.Count > 0)
            {
                treeViewout.SelectedNode = parent.Nodes[0];
            }
            heatrefreshtext.getouttextshu();
        }

        /// <summary>
        /// Deletes the selected outdoor unit; its indoor units and branch pipes go back to the
        /// spare lists.
        /// </summary>
        public void deleteOutdoor()
        {
            TreeNode node = treeViewout.SelectedNode;
            if (node == null || node.Name != Init.TREE_NODE_ODU)
            {
                // With no outdoor unit selected, Delete acts like Remove.
                disconnect();
                return;
            }
            heatergodic.getnode3(node.Nodes);
            // For the text "A-M 50%" the key is "A-M".
            dsoutarrayxml.Remove(node.Text.Split(' ')[0]);
            // dsoutarray is treated as parallel to the top-level nodes, so the index is read
            // before Remove detaches the node. Removing at that index shifts later entries just as
            // the later nodes shift.
            if (node.Index < heatAddOutdoorUnit.dsoutarray.Count)
            {
                heatAddOutdoorUnit.dsoutarray.RemoveAt(node.Index);
            }
            node.Remove();
        }

        private void btnconnect_Click(object sender, EventArgs e)
        {
            connect();
        }

        private void btnremove_Click(object sender, EventArgs e)
        {
            disconnect();
        }

        private void btndelete_Click(object sender, EventArgs e)
        {
            deleteOutdoor();
        }

        private void treeViewout_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Name == Init.TREE_NODE_ODU)
            {
                // For "A-M 50%", name is "A-M" and "M" is passed. A name without '-' gives IndexOf
                // -1, so the whole name is passed.
                string name = e.Node.Text.Split(' ')[0];
                heatparamin.getoutdoorparam(name.Substring(name.IndexOf("-") + 1));
            }
        }

        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Keeping one selection across the three spare lists lets connect tell which list to
            // take from.
            treeViewpipe.SelectedNode = null;
            treeViewmode.SelectedNode = null;
        }

        private void treeViewpipe_AfterSelect(object sender, TreeViewEventArgs e)
        {
            treeView.SelectedNode = null;
            treeViewmode.SelectedNode = null;
        }

        private void treeViewmode_AfterSelect(object sender, TreeViewEventArgs e)
        {
            treeView.SelectedNode = null;
            treeViewpipe.SelectedNode = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private static Label addParam(Panel panel, string caption, string name, int y)
        {
            // The caption sits at x 10 and the value label at x 140 on the same row. Only the
            // value label gets a Name, which is how it is found in the collection getcontral
            // returns.
            Label cap = new Label();
            cap.AutoSize = true;
            cap.Location = new Point(10, y);
            cap.Text = caption;
            Label value = new Label();
            value.AutoSize = true;
            value.Location = new Point(140, y);
            value.Name = name;
            panel.Controls.Add(cap);
            panel.Controls.Add(value);
            return value;
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.treeViewout = new TreeView();
            this.treeView = new TreeView();
            this.treeViewpipe = new TreeView();
            this.treeViewmode = new TreeView();
            this.label4 = new Label();
            this.lblcapacity = new Label();
            this.contral = new Panel();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.btnaddout = new Button();
            this.btneditout = new Button();
            this.btnconnect = new Button();
            this.btnremove = new Button();
            this.btndelete = new Button();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 10);
            this.label1.Name = "label1";
            this.label1.Text = "系统";
            this.treeViewout.HideSelection = false;
            this.treeViewout.Location = new Point(12, 32);
            this.treeViewout.Name = "treeViewout";
            this.treeViewout.Size = new Size(380, 430);
            this.treeViewout.AfterSelect += new TreeViewEventHandler(this.treeViewout_AfterSelect);
            this.lblcapacity.AutoSize = true;
            this.lblcapacity.Location = new Point(12, 472);
            this.lblcapacity.Name = "lblcapacity";
            this.lblcapacity.Text = "";
            this.btnaddout.Location = new Point(405, 40);
            this.btnaddout.Name = "btnaddout";
            this.btnaddout.Size = new Size(100, 28);
            this.btnaddout.Text = "添加外机";
            this.btnaddout.Click += new EventHandler(this.btnaddout_Click);
            this.btneditout.Location = new Point(405, 80);
            this.btneditout.Name = "btneditout";
            this.btneditout.Size = new Size(100, 28);
            this.btneditout.Text = "编辑外机";
            this.btneditout.Click += new EventHandler(this.btneditout_Click);
            this.btnconnect.Location = new Point(405, 160);
            this.btnconnect.Name = "btnconnect";
            this.btnconnect.Size = new Size(100, 28);
            this.btnconnect.Text = "<< 连接";
            this.btnconnect.Click += new EventHandler(this.btnconnect_Click);
            this.btnremove.Location = new Point(405, 200);
            this.btnremove.Name = "btnremove";
            this.btnremove.Size = new Size(100, 28);
            this.btnremove.Text = "移除 >>";
            this.btnremove.Click += new EventHandler(this.btnremove_Click);
            this.btndelete.Location = new Point(405, 280);
            this.btndelete.Name = "btndelete";
            this.btndelete.Size = new Size(100, 28);
            this.btndelete.Text = "删除";
            this.btndelete.Click += new EventHandler(this.btndelete_Click);
            this.label2.AutoSize = true;
            this.label2.Location = new Point(520, 10);
            this.label2.Name = "label2";
            this.label2.Text = "室内机";
            this.treeView.HideSelection = false;
            this.treeView.Location = new Point(520, 32);
            this.treeView.Name = "treeView";
            this.treeView.Size = new Size(250, 220);
            this.treeView.AfterSelect += new TreeViewEventHandler(this.treeView_AfterSelect);
            this.label3.AutoSize = true;
            this.label3.Location = new Point(520, 262);
            this.label3.Name = "label3";
            this.label3.Text = "分歧管";
            this.treeViewpipe.HideSelection = false;
            this.treeViewpipe.Location = new Point(520, 284);
            this.treeViewpipe.Name = "treeViewpipe";
            this.treeViewpipe.Size = new Size(250, 80);
            this.treeViewpipe.AfterSelect += new TreeViewEventHandler(this.treeViewpipe_AfterSelect);
            this.label4.AutoSize = true;
            this.label4.Location = new Point(520, 374);
            this.label4.Name = "label4";
            this.label4.Text = "模式转换器";
            this.treeViewmode.HideSelection = false;
            this.treeViewmode.Location = new Point(520, 396);
            this.treeViewmode.Name = "treeViewmode";
            this.treeViewmode.Size = new Size(250, 66);
            this.treeViewmode.AfterSelect += new TreeViewEventHandler(this.treeViewmode_AfterSelect);
            this.contral.BorderStyle = BorderStyle.FixedSingle;
            this.contral.Location = new Point(790, 32);
            this.contral.Name = "contral";
            this.contral.Size = new Size(285, 250);
            addParam(contral, "型号", "type", 10);
            addParam(contral, "额定制冷量", "lblcoolE", 38);
            addParam(contral, "制冷量", "lblcool", 66);
            addParam(contral, "额定制热量", "lblhotE", 94);
            addParam(contral, "制热量", "lblhotout", 122);
            addParam(contral, "制冷功率输入", "lblcoolin", 150);
            addParam(contral, "制热功率输入", "lblhotin", 178);
            addParam(contral, "电源", "power", 206);
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.FromArgb(216, 229, 250);
            this.ClientSize = new Size(1089, 564);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.treeViewout);
            this.Controls.Add(this.lblcapacity);
            this.Controls.Add(this.btnaddout);
            this.Controls.Add(this.btneditout);
            this.Controls.Add(this.btnconnect);
            this.Controls.Add(this.btnremove);
            this.Controls.Add(this.btndelete);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.treeView);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.treeViewpipe);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.treeViewmode);
            this.Controls.Add(this.contral);
            this.Font = new Font("微软雅黑", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "Schema";
            this.Text = "Schema";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
