/*
 * Hosts the main window of a step-by-step design flow: one child form at a time is embedded in
 * panel1 (indoor units, outdoor units, pipe layout, wiring, report or control), picked with the
 * buttons in panel2 or stepped through with the previous and next buttons in panel3. Each switch
 * clears panel1, turns the child form's TopLevel off, docks it to fill and highlights the active
 * button. The `button` field holds the current step for the previous and next handlers.
 * PRE_CLICKED_BUTTON and IS_OUTDOOR_TREE_CHANGED decide when the cached pipe and wiring forms must
 * be rebuilt from the outdoor tree. Menu handlers save and open XML projects, run the updater,
 * restore stored load values and show the about dialog.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using fennoVex.ADO;
using fennoVex.util;
using update;
using WindowsApplication1.util;


namespace fennoVex
{
    public partial class mainHome : Form
    {
        /// <summary>
        /// Static handle to panel2's control collection, assigned in the constructor; getxml walks
        /// it to set localized button texts.
        /// </summary>
        public static Control.ControlCollection mainhomecontrul;
        /// <summary>
        /// The four child forms are created by the caller and kept for the life of this window, so
        /// switching steps reuses the same instances and their entered data.
        /// </summary>
        private IndoorUnit _indoor;
        private OutDoorUnit _outdoor;
        private Controller _control;
        private Output _output;
        /// <summary>
        /// Static copy of the indoor form, assigned alongside _indoor in the constructor.
        /// </summary>
        public static IndoorUnit indoor;
        private object path;
        private string wordStr;


        // 当前保存的表格
        private List<BlockNode[,]> blockNodeTable = new List<BlockNode[,]>();

        /// <summary>
        /// Cached pipe layout form, static so getPipeline can hand it out; built on the first pipe
        /// step and replaced only when the outdoor tree differs from its saved block table.
        /// </summary>
        private static LowTempPipeForm _pipeline = null;

        /// <summary>
        /// Cached wiring form, built on the first wiring step and rebuilt whenever
        /// IS_OUTDOOR_TREE_CHANGED is set.
        /// </summary>
        private static LowTempWiringForm _wiring = null;

        /// <summary>
        /// Only btnOut_Click sets this to 1; every other step handler resets it to 0, so
        /// showPipeLine compares trees only when the user comes to the pipe step straight from the
        /// outdoor step.
        /// </summary>
        private int PRE_CLICKED_BUTTON = 0;//0:室内机 1:室外机 

        /// <summary>
        /// Set by showPipeLine when it replaces the pipe form and cleared by button4_Click after it
        /// rebuilds the wiring form, so wiring follows the new tree.
        /// </summary>
        private bool IS_OUTDOOR_TREE_CHANGED = false;

        /// <summary>
        /// Reset to an empty list by button7_Click and passed to saveProject.savaxml when saving.
        /// </summary>
        public static List<DataSet> dsarray = new List<DataSet>();//indoor设备编号添加
        public static OleDbConnection con = database.getOleDbConnection();

        /// <summary>
        /// Set by showPipeLine: true when some outdoor unit's percentage lies outside 50 to 135,
        /// which stops the move to the pipe step.
        /// </summary>
        public static bool judge = false;   //标志位用于检测系统压力
        /// <summary>
        /// Maps each outdoor model name to the percentage parsed from its tree node text; rebuilt
        /// on every pipe button click.
        /// </summary>
        private Dictionary<string, double> dtjudge = new Dictionary<string, double>();  //检测系统比例

        /// <summary>
        /// Switched between "English" and "Chinese" by the unit menu handlers.
        /// </summary>
        public static string strUnit = "Chinese";   //变量用于判断单位是否是英制

        /// <summary>
        /// Takes already constructed child forms; the indoor form is shown first, so the window
        /// opens on step 0 with the previous button disabled.
        /// </summary>
        public mainHome(IndoorUnit _indoor, OutDoorUnit outdoor, Controller _control, Output _output)
        {
            InitializeComponent();

            indoor = _indoor;
            this._indoor = _indoor;
            // A Form must have TopLevel set to false before WinForms will let it be added to
            // another control's collection; without this the Add below throws.
            _indoor.TopLevel = false;
            panel1.Controls.Add(_indoor);
            _indoor.Dock = DockStyle.Fill;
            _indoor.Show();
            this._outdoor = outdoor;
            this._control = _control;
            this._output = _output;


            // Must be assigned before getxml runs, since getxml iterates this collection.
            mainhomecontrul = this.panel2.Controls;

            // Both known languages load their own text section; any other value leaves the
            // designer texts unchanged.
            switch (Init.selectlangle)
            {
                case "English":
                    getxml(Init.selectlangle);
                    break;

                case "Chinese":
                    getxml(Init.selectlangle);
                    break;
            }
            // The highlight color marks the active step, here the indoor button; every other step
            // button gets the neutral color.
            btnRoomIn.BackColor = ColorTranslator.FromHtml("#92B6E3");

            this.btnOut.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            this.btndes.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            this.button4.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            this.button5.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            this.button6.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            this.button7.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            // There is no earlier step than the indoor one, so previous starts disabled.
            this.button1.Enabled = false;
        }

        /// <summary>
        /// Current step index: 0 indoor, 1 outdoor, 2 pipe, 3 wiring, 4 report or control; read by
        /// button1_Click and button2_Click.
        /// </summary>
        int button = 0;

        #region 多语言文本
        /// <summary>
        /// Sets control texts from the "mainhome" section of the XML text file for the given
        /// language, matching keys against control names; controls without a matching key keep
        /// their existing text.
        /// </summary>
        private void getxml(string name)
        {
            // Covers the step buttons in panel2; the menu loop below reaches only the top-level
            // menu items, not their dropdown entries.
            foreach (Control ctrl in mainhomecontrul)
            {
                foreach (string key in XmlOperator.ReadXML(name, "mainhome").Keys)
                {
                    if (key == ctrl.Name)
                    {
                        ctrl.Text = XmlOperator.ReadXML(name, "mainhome")[ctrl.Name];
                    }
                }
            }
            foreach (ToolStripItem item in menuStrip5.Items)
            {
                foreach (string key in XmlOperator.ReadXML(name, "mainhome").Keys)
                {
                    if (key == item.Name)
                    {
                        item.Text = XmlOperator.ReadXML(name, "mainhome")[item.Name];
                    }
                }
            }
            // panel3 holds the previous and next buttons.
            foreach (Control ctrl in panel3.Controls)
            {
                foreach (string key in XmlOperator.ReadXML(name, "mainhome").Keys)
                {
                    if (key == ctrl.Name)
                    {
                        ctrl.Text = XmlOperator.ReadXML(name, "mainhome")[ctrl.Name];
                    }
                }
            }
        }
        #endregion

        #region 跳转到Base界面

        private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        #endregion

        #region 屏幕跳转
        //转到室内机界面
        private void btnRoomIn_Click(object sender, EventArgs e)
        {
            // Resets PRE_CLICKED_BUTTON so a later pipe step does not compare trees.
            PRE_CLICKED_BUTTON = 0;
            this.btnRoomIn.BackColor = ColorTranslator.FromHtml("#92B6E3");
            this.btnOut.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            this.btndes.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            this.button4.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            this.button5.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            this.button6.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            this.button7.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            button = 0;
            // Step 0 has no predecessor, so previous is disabled and next enabled.
            this.button1.Enabled = false;
            this.button2.Enabled = true;
            // Removing the current child before adding the new one keeps exactly one form in
            // panel1; the removed form is kept in its field, not disposed.
            panel1.Controls.Clear();
            _indoor.TopLevel = false;
            _indoor.Dock = DockStyle.Fill;
            panel1.Controls.Add(_indoor);
            _indoor.Show();
        }


        //转到室外机界面
        private void btnOut_Click(object sender, EventArgs e)
        {
            // Marks the outdoor step as the one just visited so the next pipe click checks whether
            // the outdoor tree changed.
            PRE_CLICKED_BUTTON = 1;
            this.btnRoomIn.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            this.btnOut.BackColor = ColorTranslator.FromHtml("#92B6E3");
            this.btndes.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            this.button4.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            this.button5.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            this.button6.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            this.button7.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            button = 1;
            this.button1.Enabled = true;
            this.button2.Enabled = true;
            this.btnOut.Enabled = true;
            panel1.Controls.Clear();
            _outdoor.TopLevel = false;
            _outdoor.Dock = DockStyle.Fill;
            panel1.Controls.Add(_outdoor);
            _outdoor.Show();
        }

        /// <summary>
        /// Gives other classes the cached pipe form, which stays null until the first pipe step.
        /// </summary>
        public static LowTempPipeForm getPipeline()
        {
            return _pipeline;
        }

        public static LowTempWiringForm getWiring()
        {
            return _wiring;
        }
        #endregion

        #region 关闭启动窗口
        /// <summary>
        /// Closing this window also closes the startup form held by mainForm._init.
        /// </summary>
        private void mainHome_FormClosing(object sender, FormClosingEventArgs e)
        {
            mainForm._init.Close();
        }
        #endregion

        #region 菜单
        private void 新建ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
            OpenFileDialog op = new OpenFileDialog();
            op.Title = "Please select program";
            op.InitialDirectory = "C:\\Users\\user01\\Desktop";
            op.Filter = "文本文件|*.txt|所有文件|*.*";
            op.ShowDialog();
        }

        /// <summary>
        /// Passes the selected file name straight to openProject.openfile after the dialog returns,
        /// whichever button closed it.
        /// </summary>
        private void 打开ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog op = new OpenFileDialog();
            op.Title = "Please select program";
            op.InitialDirectory = "C:\\Users\\user01\\Desktop";
            op.Filter = "文本文件|*.txt|所有文件|*.*";
            op.ShowDialog();
            string path = op.FileName;
            openProject.openfile(path);
        }
        #endregion

        #region 指令单屏显示
        /// <summary>
        /// Clears the indoor and outdoor dataset lists and their counters, then hides this window
        /// and opens a new Base form, so the main window state is left behind.
        /// </summary>
        private void button7_Click(object sender, EventArgs e)
        {
            PRE_CLICKED_BUTTON = 0;
            this.btnRoomIn.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            this.btnOut.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            this.btndes.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            this.button4.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            this.button5.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            this.button6.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            this.button7.BackColor = ColorTranslator.FromHtml("#92B6E3");
            dsarray = new List<DataSet>();
            AddOutdoorUnit.dsoutarray = new List<DataSet>();
            IndoorUnit.a = 0;
            OutDoorUnit.ass = 0;
            this.Visible = false;
            Base frm = new Base();
            frm.Show();
        }
        #endregion

        #region 获取初始化界面的所有数据
        /// <summary>
        /// Rebuilds the block table from the outdoor form's tree, one table per top-level node.
        /// </summary>
        private List<BlockNode[,]> getNodeTable()
        {
            // Clears and refills the shared field, so any earlier reference to the returned list
            // sees the new contents.
            blockNodeTable.Clear();
            //找到TreeView
            TreeView treeView = _outdoor.getAirconditionerUnit();
            int len = treeView.Nodes.Count;
            for (int i = 0; i < len; i++)
            {
                TraverseTree tt = new TraverseTree(treeView, i);
                // getRowsAndCols returns rows at index 0 and columns at index 1; one extra column
                // is added to the width, so a subtree of 3 rows and 4 columns gives a 3 by 5
                // table.
                int treeViewHeight = tt.getRowsAndCols()[0];
                int treeViewWidth = tt.getRowsAndCols()[1] + 1;
                BlockNode node = new BlockNode(treeViewHeight, treeViewWidth, treeView, tt);
                blockNodeTable.Add(node.getBlockNodeTalbe());
            }
            return blockNodeTable;
        }
        #endregion

        #region 判断
        /// <summary>
        /// Entry to the pipe step: with no outdoor tree nodes it only shows a message; otherwise it
        /// collects each outdoor unit's percentage and lets showPipeLine check them.
        /// </summary>
        private void btndes_Click(object sender, EventArgs e)
        {
            btndes.Enabled = true;
            //查找主树
            if (OutDoorUnit.gettreeout().Nodes.Count < 1)
            {
                MessageBox.Show(Init.selectwaiji);
            }
            else
            {

                    // A fresh dictionary per click so models removed from the tree are not checked
                    // again.
                    dtjudge = new Dictionary<string, double>();

                    foreach (TreeNode node in OutDoorUnit.gettreeout().Nodes)
                    {
                        // Only nodes named "ODU" are checked; other top-level nodes are skipped.
                        if (node.Name == "ODU")
                        {
                            // The model is the text before the first '-', and the percentage is
                            // the second space-separated token up to '%'; for a text like "A-10
                            // 110%" this gives model "A" and 110. A text without a space or with a
                            // non-numeric token makes double.Parse or the index throw.
                            string Model = node.Text.Split('-')[0];
                            double rmodel = double.Parse(node.Text.Split(' ')[1].Split('%')[0]);

                            // Indexer assignment, so two nodes with the same model keep the
                            // percentage of the later one.
                            dtjudge[Model] = rmodel;
                        }
                    }
                    // PRE_CLICKED_BUTTON is reset only after showPipeLine, which still needs to
                    // see whether the previous step was the outdoor one.
                    showPipeLine();
                    PRE_CLICKED_BUTTON = 0;
                

            }
        }


        /// <summary>
        /// Checks every collected percentage against the 50 to 135 range, then either shows the
        /// failure message or builds or reuses the pipe form and shows it in panel1.
        /// </summary>
        private void showPipeLine()
        {
            foreach (KeyValuePair<string, double> s in dtjudge)
            {
                // Stops at the first model outside the range, so only one message is shown; a
                // value of exactly 50 or 135 passes.
                if (s.Value > 135 || s.Value < 50)
                {
                    judge = true;
                    MessageBox.Show(s.Key + Init.xitongbumanzuyaoqiu);
                    break;
                }
                else
                {
                    judge = false;
                }
            }
            // On failure nothing else changes: the current view, highlight and step index stay as
            // they were.
            if (judge)
            {

            }
            else
            {


                // ergodic.getbranch is run on each outdoor node's children before the pipe form is
                // built or shown.
                foreach (TreeNode Node in OutDoorUnit.gettreeout().Nodes)
                {

                    ergodic.getbranch(Node.Nodes);

                }
                this.btnRoomIn.BackColor = ColorTranslator.FromHtml("#F0F0F0");
                this.btnOut.BackColor = ColorTranslator.FromHtml("#F0F0F0");
                this.btndes.BackColor = ColorTranslator.FromHtml("#92B6E3");
                this.button4.BackColor = ColorTranslator.FromHtml("#F0F0F0");
                this.button5.BackColor = ColorTranslator.FromHtml("#F0F0F0");
                this.button6.BackColor = ColorTranslator.FromHtml("#F0F0F0");
                this.button7.BackColor = ColorTranslator.FromHtml("#F0F0F0");
                button = 2;
                this.button1.Enabled = true;
                this.button2.Enabled = true;
                // Building the block tables and the pipe form can be slow, so the wait cursor is
                // shown until the form is in the panel.
                this.Cursor = Cursors.WaitCursor;
                // The first visit always builds the pipe form from the current tree.
                if (_pipeline == null)
                {
                    List<BlockNode[,]> blockNodeTable = getNodeTable();
                    _pipeline = new LowTempPipeForm(blockNodeTable);
                }
                else
                {
                    // Later visits rebuild only after the outdoor step; from any other step the
                    // cached form and its edits are kept.
                    if (PRE_CLICKED_BUTTON == 1)
                    {
                        // The pipe form's saved table list is copied into a new list before
                        // getNodeTable refills the tree-derived table, so the two can be compared.
                        List<BlockNode[,]> srcTable = LowTempPipeForm.getBlockNodeList();
                        List<BlockNode[,]> preSave = CopyBlockNodeTable(srcTable);
                        List<BlockNode[,]> newTable = getNodeTable();

                        // A new pipe form is made only when the tree differs, and the flag tells
                        // the wiring step to rebuild as well.
                        if (!isBlockNodeTableTheSame(preSave, newTable))
                        {
                            _pipeline = new LowTempPipeForm(newTable);
                            IS_OUTDOOR_TREE_CHANGED = true;
                        }

                    }

                }
                panel1.Controls.Clear();
                _pipeline.TopLevel = false;
                _pipeline.Dock = DockStyle.Fill;
                panel1.Controls.Add(_pipeline);
                _pipeline.Show();
                btndes.Enabled = true;
                this.Cursor = Cursors.Arrow;
            }
        }
        #endregion

        #region 验证树是否被修改
        /// <summary>
        /// Returns a new list holding the same array references as src in the same order; the
        /// arrays and their BlockNode objects are shared, not duplicated.
        /// </summary>
        public static List<BlockNode[,]> CopyBlockNodeTable(List<BlockNode[,]> src)
        {
            List<BlockNode[,]> cpBlockNodeTable = new List<BlockNode[,]>(src.Count);
            for (int x = 0; x < src.Count; x++)
            {
                cpBlockNodeTable.Add(src[x]);
            }
            return cpBlockNodeTable;
        }

        /// <summary>
        /// Two lists match only when they hold the same number of tables and each pair at the same
        /// index matches cell by cell.
        /// </summary>
        public static bool isBlockNodeTableTheSame(List<BlockNode[,]> srcTable, List<BlockNode[,]> dstTable)
        {
            // A different system count, such as an outdoor unit added or removed, is a change
            // without looking at any cell.
            if (srcTable.Count != dstTable.Count)
            {
                return false;
            }
            //遍历所有的室内机
            for (int x = 0; x < srcTable.Count; x++)
            {
                BlockNode[,] srcNode = srcTable[x];
                BlockNode[,] dstNode = dstTable[x];
                if (!isBlockNodeArrayTheSame(srcNode, dstNode))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Compares two block tables cell by cell after checking their sizes; a 3 by 4 table
        /// against a 3 by 5 one returns false at once.
        /// </summary>
        public static bool isBlockNodeArrayTheSame(BlockNode[,] srcNode, BlockNode[,] dstNode)
        {
            int srcRow = srcNode.GetLength(0);
            int srcCol = srcNode.GetLength(1);
            int dstRow = dstNode.GetLength(0);
            int dstCol = dstNode.GetLength(1);

            if (srcRow != dstRow || srcCol != dstCol)
            {
                return false;
            }
            //遍历每一个BlockNode
            for (int i = 0; i < srcRow; i++)
            {
                for (int j = 0; j < srcCol; j++)
                {
                    BlockNode srcBlockNode = srcNode[i, j];
                    BlockNode dstBlockNode = dstNode[i, j];
                    // Cells whose source node is a branch are skipped, so only the other node
                    // types count toward equality.
                    if (srcBlockNode.type == NodeType.Branch)
                    {
                        continue;
                    }
                    if (!BlockNode.isBNodeTheSame(srcBlockNode,dstBlockNode))
                    {
                        return false;
                    }

                }
            }
            return true;
        }

        /// <summary>
        /// Writes one block node's position and name to the console, falling back to the array
        /// indexes when the node has no position.
        /// </summary>
        private void showNode(BlockNode bNode, int i, int j)
        {
            Console.WriteLine("++++++++++++++++++++++++++++");
            if (bNode.pos != null)
            {
                Console.WriteLine("Pos[{0},{1}],Name:{2}", bNode.pos.row, bNode.pos.col, bNode.getNodeName());
            }
            else
            {
                Console.WriteLine("Row:{0},Col:{1} pos is null,Name:{2}", i, j, bNode.getNodeName());
            }
            Console.WriteLine("++++++++++++++++++++++++++++");
        }

        #endregion



        /// <summary>
        /// Turns each top-level tree node into an AircondUnit made of an outdoor part and the
        /// indoor parts of its child nodes, all parsed from node text.
        /// </summary>
        private List<dao.AircondUnit> getAirUnitList(TreeView treeView)
        {
            TreeNodeCollection treeNodes = treeView.Nodes;
            List<dao.AircondUnit> list = new List<dao.AircondUnit>();
            for (int n = 0; n < treeNodes.Count; n++)
            {
                TreeNode airTreeNode = treeNodes[n];
                // Cuts the top-level node's text at its first space and writes the result back
                // into the tree, so the visible text changes too.
                if (airTreeNode.Text.Contains(" "))
                {
                    airTreeNode.Text = airTreeNode.Text.Split(' ')[0];
                }
                // Type is the text before the first '-' and capacity everything after it; "AB-12"
                // gives "AB" and "12". A text with no '-' makes Substring throw.
                string type = airTreeNode.Text.Substring(0, airTreeNode.Text.IndexOf('-'));
                string capacity = airTreeNode.Text.Substring(airTreeNode.Text.IndexOf('-') + 1, airTreeNode.Text.Length - airTreeNode.Text.IndexOf('-') - 1);
                dao.Outdoor outdoor = new dao.Outdoor(type, capacity);
                List<dao.Indoor> subNodes = new List<dao.Indoor>();
                int subTreeLen = airTreeNode.Nodes.Count;
                TreeNodeCollection subTreeNodes = airTreeNode.Nodes;
                for (int j = 0; j < subTreeLen; j++)
                {
                    TreeNode subItem = subTreeNodes[j];
                    // Child texts are split the same way but are not cut at a space first, so any
                    // suffix stays in the capacity.
                    string subType = subItem.Text.Substring(0, subItem.Text.IndexOf('-'));
                    string subCap = subItem.Text.Substring(subItem.Text.IndexOf('-') + 1, subItem.Text.Length - subItem.Text.IndexOf('-') - 1);
                    dao.Indoor indoor = new dao.Indoor(subType, subCap);
                    subNodes.Add(indoor);
                }
                dao.AircondUnit airUnit = new dao.AircondUnit(outdoor, subNodes);
                list.Add(airUnit);
            }
            return list;
        }


        #region 布管步骤
        /// <summary>
        /// Entry to the wiring step: requires the pipe step's block tables and every system in the
        /// pipe form to have been checked.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            PRE_CLICKED_BUTTON = 0;
            // Null here means the pipe step has not produced its block tables, so the user is told
            // to open the pipe step first.
            List<BlockNode[,]> blockNodeTable = LowTempPipeForm.getBlockNodeList();
            if (blockNodeTable == null)
            {
                MessageBox.Show(Init.dianjibuguan);
            }
            else
            {
                //检测pipeline图是否未打开过
                List<int> unCheckList = _pipeline.getUncheckedFormList();
                // An empty list means every system has been checked, so the wiring form can be
                // shown.
                if (unCheckList.Count == 0)
                {
                    this.Cursor = Cursors.WaitCursor;
                    button = 3;
                    this.button1.Enabled = true;
                    this.button2.Enabled = true;
                    panel1.Controls.Clear();
                    // The wiring form is rebuilt when none exists or when the pipe step replaced
                    // its form after an outdoor tree change; the flag is then cleared.
                    if (_wiring == null || IS_OUTDOOR_TREE_CHANGED)
                    {
                        _wiring = new LowTempWiringForm(blockNodeTable);
                        IS_OUTDOOR_TREE_CHANGED = false;
                    }
                    _wiring.TopLevel = false;
                    _wiring.Dock = DockStyle.Fill;
                    panel1.Controls.Add(_wiring);
                    _wiring.Show();
                    this.Cursor = Cursors.Arrow;
                    this.btnRoomIn.BackColor = ColorTranslator.FromHtml("#F0F0F0");
                    this.btnOut.BackColor = ColorTranslator.FromHtml("#F0F0F0");
                    this.btndes.BackColor = ColorTranslator.FromHtml("#F0F0F0");
                    this.button4.BackColor = ColorTranslator.FromHtml("#92B6E3");
                    this.button5.BackColor = ColorTranslator.FromHtml("#F0F0F0");
                    this.button6.BackColor = ColorTranslator.FromHtml("#F0F0F0");
                    this.button7.BackColor = ColorTranslator.FromHtml("#F0F0F0");
                }
                else
                {
                    // Lists the unchecked systems numbered from 1; indexes 0 and 2 give
                    // "[system1,system3]". The last entry is added after the loop so there is no
                    // trailing comma.
                    StringBuilder sb = new StringBuilder("[");
                    for (int i = 0; i < unCheckList.Count - 1; i++)
                    {
                        sb.Append("system");
                        sb.Append(unCheckList[i] + 1);
                        sb.Append(",");
                    }
                    sb.Append("system");
                    sb.Append(unCheckList[unCheckList.Count - 1] + 1);
                    sb.Append("]");
                    MessageBox.Show("please check the following system:" + sb.ToString());
                }
            }
        }
        #endregion
        #region 报告显示界面
        /// <summary>
        /// Shows the report form as the last step, so next is disabled.
        /// </summary>
        private void button6_Click(object sender, EventArgs e)
        {
            PRE_CLICKED_BUTTON = 0;
            this.btnRoomIn.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            this.btnOut.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            this.btndes.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            this.button4.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            this.button5.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            this.button6.BackColor = ColorTranslator.FromHtml("#92B6E3");
            this.button7.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            button = 4;
            this.button1.Enabled = true;
            this.button2.Enabled = false;
            panel1.Controls.Clear();
            _output.TopLevel = false;
            _output.Dock = DockStyle.Fill;
            panel1.Controls.Add(_output);
            _output.Show();
        }
        #endregion
        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            
        }
        #region 控制显示界面
        /// <summary>
        /// Shows the controller form; it shares step index 4 with the report, so previous from here
        /// goes to the wiring step.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            PRE_CLICKED_BUTTON = 0;
            this.btnRoomIn.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            this.btnOut.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            this.btndes.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            this.button4.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            this.button5.BackColor = ColorTranslator.FromHtml("#92B6E3");
            this.button6.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            this.button7.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            this.button5.Enabled = true;
            button = 4;
            panel1.Controls.Clear();
            _control.TopLevel = false;
            _control.Dock = DockStyle.Fill;
            panel1.Controls.Add(_control);
            _control.Show();
        }
        #endregion
        #region 更新
        private void 更新ToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }
        #endregion
        #region 菜单栏
        private void 新建ToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            OpenFileDialog op = new OpenFileDialog();
            op.Title = "Please select program";
            op.InitialDirectory = "C:\\Users\\user01\\Desktop";
            op.Filter = "文本文件|*.txt|所有文件|*.*";
            op.ShowDialog();
        }

        /// <summary>
        /// Writes the outdoor datasets, indoor datasets, both outdoor trees and the system type to
        /// the chosen XML file via saveProject.savaxml.
        /// </summary>
        private void 保存ToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            SaveFileDialog op = new SaveFileDialog();
            op.Title = "Save Path";
            op.InitialDirectory = @"C:\";
            op.Filter = "xml|*.xml|all files|*.*";
            op.ShowDialog();
            string path = op.FileName;

            if (path != null)
            {
                saveProject saveProjprct = new saveProject();

                // The success message needs both a true result from savaxml and a non-empty path.
                if (saveProjprct.savaxml(path, OutDoorUnit.dsoutarrayxml, dsarray, OutDoorUnit.gettreeout(), OutDoorUnit.gettree(), Init.LOW_TEMP_SYSTEM))
                {
                    if (path != null && path.Length != 0)
                    {
                        MessageBox.Show("Save OK!");
                    }
                }
            }
            else
            {
                MessageBox.Show("Wrong file path!");
            }
        }




        /// <summary>
        /// Reads the system type from the chosen XML file first, since only files of the low
        /// temperature type can be loaded into this window.
        /// </summary>
        public void 打开ToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            OpenFileDialog op = new OpenFileDialog();

            op.Title = "select file";

            op.InitialDirectory = (@"c:\");

            op.Filter = "xml|*.xml|all file|*.*";

            op.ShowDialog();

            string path = op.FileName;

            // An empty file name means no file was picked, and nothing happens.
            if (path == null || path == "")
            {

            }
            else
            {
                Console.WriteLine("[mainHome]Path:{0}", path);
                op.OpenFile();
                ReadXmlFile readXmlFile = new ReadXmlFile();
                string type = readXmlFile.getXmlSystemType(path);
                // 如果是打开低温机型，则继续在当前窗口打开
                if (type.Equals(Init.LOW_TEMP_SYSTEM))
                {
                    // Loads the file into the existing outdoor, indoor and pipe trees of this
                    // window.
                    readXmlFile.readXmlFile(path, OutDoorUnit.gettreeout(), OutDoorUnit.gettree(), OutDoorUnit.gettreeViewpipepa());
                }
                else
                {
                    // 打开新的窗体前，需要弹窗确认是否打开，以免丢失数据
                    if (MessageBox.Show("Open a new window for [" + type + "] system?", "Confirm",
                        MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        // Other system types open in their own window after confirmation, and this
                        // window is hidden rather than closed.
                        readXmlFile.OpenFormByType(type, path);
                        this.Hide();
                    }
                    
                }
            }
        }
        #endregion

        #region 上下屏切换界面
        /// <summary>
        /// Moves one step forward from the current step; steps 4 and above have no next step.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            switch (button)
            {
                case 0:
                    btnOut_Click(sender, e);
                    break;
                case 1:
                    btndes_Click(sender, e);
                    break;
                case 2:
                    button4_Click(sender, e);
                    break;
                case 3:
                    button6_Click(sender, e);
                    break;
            }
        }


        /// <summary>
        /// Moves one step back; step 0 has no previous step.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            switch (button)
            {
                case 1:
                    btnRoomIn_Click(sender, e);
                    break;
                case 2:
                    btnOut_Click(sender, e);
                    break;
                case 3:
                    // The step index is lowered before btndes_Click; if the percentage check
                    // fails, the index stays at 2 while the wiring view is still shown.
                    button--;
                    btndes_Click(sender, e);
                    break;
                case 4:
                    button4_Click(sender, e);
                    break;
            }
        }
        #endregion

        #region 检查更新
        /// <summary>
        /// Asks SoftUpdate whether a newer version exists and, if the user agrees, runs its Update
        /// on a separate thread so the window stays responsive; app_UpdateFinish is subscribed
        /// first so it runs when the update ends.
        /// </summary>
        public void checkUpdate()
        {
            //检查更新
            SoftUpdate update = new SoftUpdate(Application.ExecutablePath, "BlogWriter");
            update.UpdateFinish += new UpdateState(app_UpdateFinish);
            try
            {
                if (update.IsUpdate)
                {
                    if (MessageBox.Show("检查到新版本，是否更新？", "Update",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        Thread thread = new Thread(new ThreadStart(update.Update));
                        thread.Start();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// One process object for the installer, kept across calls so a second call does not start
        /// another copy while the first runs.
        /// </summary>
        static Process p;
        /// <summary>
        /// Starts the installer from the update folder, or restarts it only if the earlier run has
        /// exited.
        /// </summary>
        private void ger()
        {
            if (p == null) //如果p为null，就创建一个进程
            {
                p = new Process();
                p.StartInfo.FileName = Application.StartupPath + @"\update\software\DISK1\setup.exe";   //给这个进程指定可执行文件
                p.Start();    //启动进程p
            }
            else
            {
                if (p.HasExited)  //如果该进程已经退出，则再次启动进程P
                {
                    p.Start();
                }
            }
            // StartInfo is read when Start is called, so this window style only applies to a later
            // restart of the same process.
            p.StartInfo.WindowStyle = ProcessWindowStyle.Normal;  //设置使用默认窗口
        }

        /// <summary>
        /// ZIP解压文件
        /// </summary>
        /// <param name="strZipPath">压缩文件路径</param>
        /// <param name="strUnZipPath">解压目录</param>
        /// <param name="overWrite">是否覆盖已存在的文件</param>
        public static bool Decompression(string strZipPath, string strUnZipPath, bool overWrite)
        {
            // Any failure while reading or extracting is caught and reported only as false.
            try
            {

                var readOptions = new Ionic.Zip.ReadOptions();
                // Entry names are decoded with the system's default code page, so names stored in
                // a local encoding come out readable.
                readOptions.Encoding = Encoding.Default;

                using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(strZipPath, readOptions))
                {
                    foreach (Ionic.Zip.ZipEntry theEntry in zip)
                    {
                        // With no target directory the zip path up to its first '.' is used;
                        // "C:\x\pkg.zip" gives "C:\x\pkg".
                        if (string.IsNullOrEmpty(strUnZipPath))
                        {
                            strUnZipPath = strZipPath.Split('.').First();
                        }
                        if (overWrite)
                            //     文件已存在时的操作参数：ExtractExistingFileAction.OverwriteSilently 覆盖已存在的文件。
                            theEntry.Extract(strUnZipPath, Ionic.Zip.ExtractExistingFileAction.OverwriteSilently);
                        else
                            //     文件已存在时的操作参数：ExtractExistingFileAction.DoNotOverwrite 不覆盖已存在的文件。
                            theEntry.Extract(strUnZipPath, Ionic.Zip.ExtractExistingFileAction.DoNotOverwrite);
                    }
                    // Reached after all entries are extracted; an archive with no entries also
                    // returns true.
                    return true;
                }
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        #region 接受到更新完成后提示重启
        /// <summary>
        /// Runs when the updater reports it is done: unpacks the downloaded zip from the startup
        /// folder into its update folder, then starts the installer.
        /// </summary>
        private void app_UpdateFinish()
        {
            String strZippath;
            strZippath = Application.StartupPath + "\\Update_fennoVex.zip";
            String strUnZippath;
            strUnZippath = Application.StartupPath + "\\update";
            // The message blocks until dismissed, so extraction and the installer start only after
            // the user clicks OK.
            MessageBox.Show("更新完成，请重新启动程序！", "Update", MessageBoxButtons.OK, MessageBoxIcon.Information);
            if (Decompression(strZippath, strUnZippath, true))
            {
                ger();
            }
        }
        #endregion
        private void 更新ToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            checkUpdate();
        }
        #endregion
        #region 国际制转换

        private void 英制ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            strUnit = "English";
        }

        private void 国际制ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            strUnit = "Chinese";
        }
        #endregion
        #region 关于SelectionUnit
        private void aboutSelectionUnitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form about = new fennoVex.util.About();
            about.ShowDialog();
        }
        #endregion
        #region 恢复初始化
        /// <summary>
        /// Writes the stored cooling load values, in their metric and imperial columns, back into
        /// the edited columns for every row of user set 1, matching rows by room name.
        /// </summary>
        private void 恢复初始化ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DataSet curruserfalls = database.getuser(1);
            for (int i = 0; i < curruserfalls.Tables[0].Rows.Count; i++)
            {
                // The room name column matches the current language, so the lookup uses the same
                // names the user sees.
                switch (Init.selectlangle)
                {
                    case "English":
                        database.getcoolLoad(curruserfalls.Tables[0].Rows[i]["冷负荷指标"].ToString(), curruserfalls.Tables[0].Rows[i]["建筑类型及房间名称英语"].ToString(), "冷负荷指标编辑");
                        database.getcoolLoad(curruserfalls.Tables[0].Rows[i]["冷负荷指标英制"].ToString(), curruserfalls.Tables[0].Rows[i]["建筑类型及房间名称英语"].ToString(), "冷负荷指标英制编辑");
                        break;

                    case "Chinese":
                        database.getcoolLoad(curruserfalls.Tables[0].Rows[i]["冷负荷指标"].ToString(), curruserfalls.Tables[0].Rows[i]["建筑类型及房间名称"].ToString(), "冷负荷指标编辑");
                        database.getcoolLoad(curruserfalls.Tables[0].Rows[i]["冷负荷指标英制"].ToString(), curruserfalls.Tables[0].Rows[i]["建筑类型及房间名称"].ToString(), "冷负荷指标英制编辑");
                        break;
                }
            }
        }
        #endregion

    }


}
