/*
 * Runs a step-by-step design screen: each tab button embeds one child form (indoor units, schema,
 * pipe layout, wiring, report or controller) into panel1 and highlights itself, while the field
 * button records the current step for the previous and next buttons. The pipe and wiring forms are
 * cached in static fields and rebuilt only when the node tables taken from the schema tree change,
 * with IS_OUTDOOR_TREE_CHANGED passing that news from the pipe step to the wiring step. Menu
 * handlers save and load the project as XML through Schema's shared trees. An update path
 * downloads, unpacks and launches an installer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Data.OleDb;
using System.Text;
using System.Windows.Forms;
using fennoVex.ADO;
using fennoVex.util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Data;
using NPOI.Util;
using System.Diagnostics;
using System.Threading;
using fennoVex;
using System.Xml.Serialization;
using fennoVex.util;
using fennoVex.ADO;
using WindowsApplication1.util;

namespace fennoVex {
    public partial class heat : Form {
        public static Dictionary<string, int> SELECTEDMODEL;
        /// <summary>
        /// Static, so each new heat instance overwrites it with the indoor form given to its
        /// constructor, and other classes can reach it without a reference to this window.
        /// </summary>
        public static heatIndoorUnit heatindoor=null;
        /// <summary>
        /// Cached across instances: showPipeLine creates it on first use and reuses it until the
        /// node tables differ or distroyObjects clears it.
        /// </summary>
        public static HeatRecoveryPipeForm _heatpipeline = null;//布管界面
        private static HeatRecoveryWiringForm _heatwiring = null;//布线
        private heatIndoorUnit _indoor;//室内机
        private heatController _heatcontrol;//空调器
        private heatOutput _heatoutput;//报告
        private Schema _schema;//原理图
        /// <summary>
        /// Filled once by the static initializer and fetched again by every constructor, so it
        /// holds whatever connection the latest heat instance obtained.
        /// </summary>
        public static OleDbConnection con = database.getOleDbConnection();
        /// <summary>
        /// Passed to the XML save in 保存ToolStripMenuItem_Click_1 and replaced with an empty list by
        /// button7_Click.
        /// </summary>
        public static List<DataSet> dsarray = new List<DataSet>();//输出室外机信息
        private object path;
        private string wordStr;
        private Dictionary<int, bool> SYSTEM_CHECKED = new Dictionary<int, bool>();
        /// <summary>
        /// Static so that ger can tell whether an installer it launched earlier is still running.
        /// </summary>
        private static Process p;
        /// <summary>
        /// Sets the Text of controls on the form, the top-level menu items and the controls in
        /// panel2 and panel3 from the "mainhome" section of the language file, matching each
        /// dictionary key to a control Name. Drop-down menu items and anything inside panel1 are
        /// not visited. ReadXML is called again for every control and every key.
        /// </summary>
        private void getxml(String name) {
            foreach (Control con in this.Controls) {
                foreach (String key in XmlOperator.ReadXML(name,"mainhome").Keys) {
                    if (key == con.Name) {
                        con.Text = XmlOperator.ReadXML(name, "mainhome")[con.Name];
                    }
                }
            }
            foreach (ToolStripItem con in menuStrip5.Items) {
                foreach (String key in XmlOperator.ReadXML(name, "mainhome").Keys) {
                    if (key == con.Name) {
                        con.Text = XmlOperator.ReadXML(name, "mainhome")[con.Name];
                    }
                }
            }
            foreach (Control con in panel3.Controls) {
                foreach (String key in XmlOperator.ReadXML(name, "mainhome").Keys) {
                    if (key == con.Name) {
                        con.Text = XmlOperator.ReadXML(name, "mainhome")[con.Name];
                    }
                }
            }
            foreach (Control con in panel2.Controls) {
                foreach (String key in XmlOperator.ReadXML(name, "mainhome").Keys) {
                    if (key == con.Name) {
                        con.Text = XmlOperator.ReadXML(name, "mainhome")[con.Name];
                    }
                }
            }
        }
        public static int getSelectedModelCount() {
            return 0;
        }
        /// <summary>
        /// Returns null until showPipeLine has built the pipe form, and again after distroyObjects.
        /// </summary>
        public static HeatRecoveryPipeForm getheatPipeline() {
            return _heatpipeline;
        }
        public static HeatRecoveryWiringForm getWiring() {
            return _heatwiring;
        }
        /// <summary>
        /// getNodeTable clears and refills this same list and returns it, so any holder of the
        /// returned reference sees it change on the next call.
        /// </summary>
        private List<BlockNode[,]> blockNodeTable = new List<BlockNode[,]>();
        /// <summary>
        /// Only this overload sets all four child forms; each single-argument overload passes null
        /// for the other three. The indoor form, when given, is shown at once as step 0.
        /// </summary>
        public heat(heatIndoorUnit _indoor, heatController _heatcontrol, heatOutput _heatoutput, Schema _schema) {
            InitializeComponent();
            heatindoor = _indoor;
            con = database.getOleDbConnection();
            this._indoor = _indoor;
            if (_indoor != null) {
                _indoor.TopLevel = false;
                panel1.Controls.Add(_indoor);
                _indoor.Dock = DockStyle.Fill;
                _indoor.Show();
            }
            this._schema = _schema;
            this._heatcontrol = _heatcontrol;
            this._heatoutput = _heatoutput;
            this._schema = _schema;
            // Any value other than the two handled here leaves the designer texts in place.
            switch (Init.selectlangle) {
                case("English"): {
                        getxml("English");
                        break;
                    }
                case ("Chinese"): {
                        getxml("Chinese");
                        break;
                    }
            }
            // #92B6E3 marks the active tab and #F0F0F0 the others; every tab handler repaints all
            // seven buttons in the same way.
            btnRoomIn.BackColor = ColorTranslator.FromHtml("#92B6E3");
            btnOut.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            btndes.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            button4.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            button5.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            button6.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            button7.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            // button1 (back) starts disabled because step 0 has no earlier step.
            button1.Enabled = false;
            button2.Enabled = true;
        }
        public heat(heatIndoorUnit _indoor)
            : this(_indoor, null, null, null) {

        }
        public heat(Schema _schema)
            : this(null, null, null, _schema) {

        }
        public heat(heatController _heatcontrol)
            : this(null, _heatcontrol, null, null) {

        }
        /// <summary>
        /// Only btnOut_Click sets this to 1. showPipeLine compares the cached node tables with
        /// fresh ones only when the pipe step is entered right after the schema step.
        /// </summary>
        private int PRE_CLICKED_BUTTON = 0;

        private void btnRoomIn_Click(object sender, EventArgs e) {
            PRE_CLICKED_BUTTON = 0;
            btnRoomIn.BackColor = ColorTranslator.FromHtml("#92B6E3");
            btnOut.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            btndes.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            button4.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            button5.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            button6.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            button7.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            button = 0;
            button1.Enabled = false;
            button2.Enabled = true;
            // The old child is removed first so that panel1 holds a single form. TopLevel must be
            // false before a Form is added as a child control, or WinForms throws.
            panel1.Controls.Clear();
            _indoor.TopLevel = false;
            _indoor.Dock = DockStyle.Fill;
            panel1.Controls.Add(_indoor);
            _indoor.Show();
        }

        /// <summary>
        /// Step 1: both directions are enabled and the schema form fills panel1.
        /// </summary>
        private void btnOut_Click(object sender, EventArgs e) {
            PRE_CLICKED_BUTTON = 1;
            btnRoomIn.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            btnOut.BackColor = ColorTranslator.FromHtml("#92B6E3");
            btndes.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            button4.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            button5.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            button6.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            button7.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            button = 1;
            button1.Enabled = true;
            button2.Enabled = true;
            panel1.Controls.Clear();
            _schema.TopLevel = false;
            _schema.Dock = DockStyle.Fill;
            panel1.Controls.Add(_schema);
            _schema.Show();
        }
        /// <summary>
        /// Closing this window also closes the form held in mainForm._init.
        /// </summary>
        private void mainHome_FormClosing(object sender, FormClosingEventArgs e) {
            mainForm._init.Close();
        }
        private void 打开ToolStripMenuItem_Click(object sender, EventArgs e) {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = "Please select program";
            ofd.InitialDirectory = "C:\\Users\\user\\Desktop";
            ofd.Filter = "文本文件|*.txt|所有文件|*.*";
            ofd.ShowDialog();
            string path = ofd.FileName;
            openProject.openfile(path);
        }
        private void 保存ToolStripMenuItem_Click(object sender, EventArgs e) {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Title = "保存的路径";
            sfd.InitialDirectory = "C:\\Users\\user\\Desktop";
            sfd.Filter = "文本文件|*.txt|所有文件|*.*|XML|*.xml";
            sfd.ShowDialog();
            string path = sfd.FileName;
            MessageBox.Show("保存成功");
        }
        /// <summary>
        /// Resets the shared lists and the static counters of heatIndoorUnit and Schema, hides this
        /// window and opens a new Base. distroyObjects then drops the child forms, so a later heat
        /// instance rebuilds its pipe and wiring forms instead of reusing these.
        /// </summary>
        private void button7_Click(object sender, EventArgs e) {
            PRE_CLICKED_BUTTON = 0;
            btnRoomIn.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            btnOut.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            btndes.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            button4.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            button5.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            button6.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            button7.BackColor = ColorTranslator.FromHtml("#92B6E3");
            dsarray = new List<DataSet>();
            heatAddOutdoorUnit.dsoutarray = new List<DataSet>();
            heatIndoorUnit.a = 0;
            Schema.ass = 0;
            this.Visible = false;
            Base _base = new Base();
            _base.Show();
            distroyObjects();
        }

        /// <summary>
        /// Clearing the static _heatwiring and _heatpipeline matters most, because those would
        /// otherwise outlive this instance. GC.Collect forces a collection right away.
        /// </summary>
        private void distroyObjects() {
            _heatcontrol = null;
            _heatcontrol = null;
            _heatoutput = null;
            _indoor = null;
            _schema = null;
            _heatwiring = null;
            _heatpipeline = null;
            GC.Collect();
        }

        public TreeView getOuutdoorUnit() {
            return _schema.getAirconditionerUnit();
        }

        /// <summary>
        /// Needs at least one outdoor node. Each node named "ODU" gives an id (text before the
        /// first '-') and a ratio (second space-separated piece, cut at '%'). "A1-X 120%" gives id
        /// "A1" and rate 120. A text without a space throws, and a repeated id keeps the last rate.
        /// double.Parse follows the current culture.
        /// </summary>
        private void btndes_Click(object sender, EventArgs e) {
            if (Schema.gettreeout().Nodes.Count < 1) {
                MessageBox.Show(Init.selectwaiji);
                
            }
            else {
                // Recreated on every click so that ratios from earlier runs cannot fail the range
                // check.
                dtjudge = new Dictionary<string, double>();
                foreach (TreeNode Node in Schema.gettreeout().Nodes) {
                    if (Node.Name == "ODU") {
                        string id = Node.Text.Split(new char[]{'-'})[0];

                        double rate = double.Parse(Node.Text.Split(new char[]{' '})[1].Split(new char[]{'%'})[0]);
                        dtjudge[id] = rate;
                    }
                }
                showPipeLine();
                // Reset after showPipeLine has read it, so the next pipe visit compares tables
                // again only if the schema step is opened in between.
                PRE_CLICKED_BUTTON = 0;
            }
            
        }
        /// <summary>
        /// Builds one BlockNode table per top-level node of the schema tree, sized from
        /// TraverseTree's [rows, cols] with one column added to the count. An empty tree yields an
        /// empty list.
        /// </summary>
        private List<BlockNode[,]> getNodeTable() {
            blockNodeTable.Clear();
            TreeView _tree = _schema.getAirconditionerUnit();
            int number = _tree.Nodes.Count;
            for (int i = 0; i < number; i++) {
                TraverseTree traverseTree = new TraverseTree(_tree, i);
                int MAX_BRANCHES = traverseTree.getRowsAndCols()[0];
                int MAX_INDOOR_COUNT = traverseTree.getRowsAndCols()[1];
                BlockNode blockNode = new BlockNode(MAX_BRANCHES, MAX_INDOOR_COUNT + 1, _tree, traverseTree);
                blockNodeTable.Add(blockNode.getBlockNodeTalbe());
            }
            return blockNodeTable;
        }
        public static bool judge = false;
        Dictionary<string, double>dtjudge = new Dictionary<string, double>();
        /// <summary>
        /// Every ratio must lie between 50 and 135 inclusive. For 120 then 140, judge becomes false
        /// and then true, the message names the second id, and the loop stops. If there are no ODU
        /// entries, the loop does not run and judge keeps its value from the previous call.
        /// </summary>
        private void showPipeLine() {
            foreach (KeyValuePair<string,double> k in dtjudge) {
                if (k.Value > 135||k.Value<50) {
                    judge = true;
                    MessageBox.Show(k.Key+Init.xitongbumanzuyaoqiu );
                    break;
                }
                else {
                    judge = false;
                }
            }
            if (judge) {

            } else {
                // ergodic.getbranch is called on the children of each outdoor node before any pipe
                // form is built or shown.
                foreach (TreeNode Node in Schema.gettreeout().Nodes) {
                    ergodic.getbranch(Node.Nodes);
                }
                btnRoomIn.BackColor = ColorTranslator.FromHtml("#F0F0F0");
                btnOut.BackColor = ColorTranslator.FromHtml("#F0F0F0");
                btndes.BackColor = ColorTranslator.FromHtml("#92B6E3");
                button4.BackColor = ColorTranslator.FromHtml("#F0F0F0");
                button5.BackColor = ColorTranslator.FromHtml("#F0F0F0");
                button6.BackColor = ColorTranslator.FromHtml("#F0F0F0");
                button7.BackColor = ColorTranslator.FromHtml("#F0F0F0");
                button = 2;
                button1.Enabled = true;
                button2.Enabled = true;
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                // The first visit builds the form. Later visits reuse it unless the schema step
                // came just before and the tables differ.
                if (_heatpipeline == null) {
                    _heatpipeline = new HeatRecoveryPipeForm(getNodeTable());
                } else {
                    if (PRE_CLICKED_BUTTON == 1) {
                        //判断当前表格是否和缓存的相同
                        List<BlockNode[,]> cachedNodeList = HeatRecoveryPipeForm.getBlockNodeList();
                        // The copy is taken before getNodeTable runs. If the cached list is the
                        // same instance as blockNodeTable, Clear would otherwise empty it before
                        // the comparison.
                        List<BlockNode[,]> copyOfCachedNodeList = mainHome.CopyBlockNodeTable(cachedNodeList);
                        List<BlockNode[,]> currentNodeList = getNodeTable();
                        if (!mainHome.isBlockNodeTableTheSame(copyOfCachedNodeList, currentNodeList)) {
                            _heatpipeline = new HeatRecoveryPipeForm(currentNodeList);
                            // Tells button4_Click that the wiring form was built from old tables
                            // and must be rebuilt.
                            IS_OUTDOOR_TREE_CHANGED = true;
                        }
                    }
                }
                panel1.Controls.Clear();
                _heatpipeline.TopLevel = false;
                _heatpipeline.Dock = DockStyle.Fill;
                panel1.Controls.Add(_heatpipeline);
                _heatpipeline.Show();
                btndes.Enabled = true;
                this.Cursor = System.Windows.Forms.Cursors.Arrow;
            }
        }

        /// <summary>
        /// Entry to the wiring step requires the pipe step to have produced a node list and every
        /// system in the pipe form to be checked. Otherwise the user gets a message and the step
        /// does not change.
        /// </summary>
        private void button4_Click(object sender, EventArgs e) {
            PRE_CLICKED_BUTTON = 0;
            List<BlockNode[,]> cachedNodeList = HeatRecoveryPipeForm.getBlockNodeList();
            if (cachedNodeList == null) {
                MessageBox.Show(Init.dianjibuguan);
                return;
            }
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            List<int> nonChecked = _heatpipeline.getUncheckedFormList();
            if (nonChecked.Count == 0) {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor; 
                button = 3;
                button1.Enabled = true;
                button2.Enabled = true;
                panel1.Controls.Clear();
                // The wiring form is rebuilt on the first visit or after the pipe tables changed.
                // Clearing the flag lets later visits reuse it.
                if (_heatwiring == null || IS_OUTDOOR_TREE_CHANGED) {
                    _heatwiring = new HeatRecoveryWiringForm(cachedNodeList);
                    IS_OUTDOOR_TREE_CHANGED = false;
                }
                _heatwiring.TopLevel = false;
                _heatwiring.Dock = DockStyle.Fill;
                panel1.Controls.Add(_heatwiring);
                _heatwiring.Show();
                btnRoomIn.BackColor = ColorTranslator.FromHtml("#F0F0F0");
                btnOut.BackColor = ColorTranslator.FromHtml("#F0F0F0");
                btndes.BackColor = ColorTranslator.FromHtml("#F0F0F0");
                button4.BackColor = ColorTranslator.FromHtml("#92B6E3");
                button5.BackColor = ColorTranslator.FromHtml("#F0F0F0");
                button6.BackColor = ColorTranslator.FromHtml("#F0F0F0");
                button7.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            } else {
                // System indexes are zero-based in the list and shown one-based. [0, 2] becomes
                // "[system1,system3]": all but the last get a comma, then the last closes the
                // bracket. The else branch guarantees at least one entry.
                StringBuilder SYSTEM_C = new StringBuilder("[");
                for (int i = 0; i < nonChecked.Count - 1; i ++) {
                    SYSTEM_C.Append("system");
                    SYSTEM_C.Append(nonChecked[i]+1);
                    SYSTEM_C.Append(",");
                }
                SYSTEM_C.Append("system");
                SYSTEM_C.Append(nonChecked[nonChecked.Count - 1] + 1);
                SYSTEM_C.Append("]");
                MessageBox.Show("please check the following system:" + SYSTEM_C.ToString());
            }
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
        }

        /// <summary>
        /// Step 4 is the last, so forward is disabled.
        /// </summary>
        private void button6_Click(object sender, EventArgs e) {
            PRE_CLICKED_BUTTON = 0;
            btnRoomIn.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            btnOut.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            btndes.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            button4.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            button5.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            button6.BackColor = ColorTranslator.FromHtml("#92B6E3");
            button7.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            button = 4;
            button1.Enabled = true;
            button2.Enabled = false;
            panel1.Controls.Clear();
            _heatoutput.TopLevel = false;
            _heatoutput.Dock = DockStyle.Fill;
            panel1.Controls.Add(_heatoutput);
            _heatoutput.Show();
        }

        private void panel1_Paint(object sender, PaintEventArgs e) {

        }

        /// <summary>
        /// This button is hidden in the designer. It reuses step 4, so back goes to wiring, and it
        /// leaves the back and forward states as they were.
        /// </summary>
        private void button5_Click(object sender, EventArgs e) {
            btnRoomIn.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            btnOut.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            btndes.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            button4.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            button5.BackColor = ColorTranslator.FromHtml("#92B6E3");
            button6.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            button7.BackColor = ColorTranslator.FromHtml("#F0F0F0");
            button = 4;
            panel1.Controls.Clear();
            _heatcontrol.TopLevel = false;
            _heatcontrol.Dock = DockStyle.Fill;
            panel1.Controls.Add(_heatcontrol);
            _heatcontrol.Show();
        }

        private void mainHome_Load(object sender, EventArgs e) {

        }

        private void 更新ToolStripMenuItem_Click(object sender, EventArgs e) {

        }

        private void 新建ToolStripMenuItem_Click_1(object sender, EventArgs e) {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = "Please select program";
            ofd.InitialDirectory = "C:\\Users\\user\\Desktop";
            ofd.Filter = "文本文件|*.txt|所有文件|*.*";
            ofd.ShowDialog();
        }

        /// <summary>
        /// The file holds the outdoor DataSets, dsarray, both Schema trees and
        /// Init.HEAT_RECOVERY_SYSTEM as the system type, which the open handler reads back. The
        /// confirmation appears only when savaxml returns true and the chosen path is not empty.
        /// </summary>
        private void 保存ToolStripMenuItem_Click_1(object sender, EventArgs e) {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Title = "Save Path";
            sfd.InitialDirectory = "C:\\";
            sfd.Filter = "xml|*.xml|all files|*.*";
            sfd.ShowDialog();
            string path = sfd.FileName;
            if (path != null) {
                saveProject s = new saveProject();
                if ((s.savaxml(path, Schema.dsoutarrayxml, dsarray, Schema.gettreeout(),
                    Schema.gettree(), Init.HEAT_RECOVERY_SYSTEM))) {
                    if (path != null && path.Length != 0) {
                        MessageBox.Show("Save OK!");
                    }
                }
            } else {
                MessageBox.Show("Wrong file path!");
            }
        }

        /// <summary>
        /// An empty FileName, as left by cancelling, ends the handler.
        /// </summary>
        private void 打开ToolStripMenuItem_Click_1(object sender, EventArgs e) {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = "select file";
            ofd.InitialDirectory = "c:\\";
            ofd.Filter = "xml|*.xml|all file|*.*";
            ofd.ShowDialog();
            string path = ofd.FileName;
            if (path == null || path == "")
                return;
            ofd.OpenFile();
            //判断是哪种类型的
            ReadXmlFile readXmlFile = new ReadXmlFile();
            //读取系统类型
            string SYSTEM_TYPE = readXmlFile.getXmlSystemType(path);
            // A heat recovery file is loaded into the shared Schema trees of this window. Any
            // other type, once confirmed, opens its own form through OpenFormByType and hides this
            // one.
            if (SYSTEM_TYPE.Equals(Init.HEAT_RECOVERY_SYSTEM)) {
                readXmlFile.readXmlFile(path, Schema.gettreeout(),
                Schema.gettree(), Schema.gettreeViewpipepa());
            } else {
                if (MessageBox.Show("Open a new window for ["+SYSTEM_TYPE+"] system?", "Confirm", MessageBoxButtons.YesNo) == DialogResult.Yes) {
                    readXmlFile.OpenFormByType(SYSTEM_TYPE, path);
                    this.Hide();
                }
            }
        }
        //检查更新
        public void checkUpdate()
        {
            // The finish handler is attached before the check, so app_UpdateFinish runs when the
            // update reports completion. The try covers IsUpdate and the prompt but not exceptions
            // thrown later on the worker thread.
            update.SoftUpdate a = new update.SoftUpdate(Application.ExecutablePath, "BlogWriter");
            a.UpdateFinish += new update.UpdateState(app_UpdateFinish);
            try
            {
                if (a.IsUpdate)
                {
                    if (MessageBox.Show("检查到新版本，是否更新？", "Update", MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        //线程中启动这个操作，不然更新自身文件时，会内存错。
                        Thread t1 = new Thread(new ThreadStart(a.Update));
                        t1.Start();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Launches the installer under the startup folder. A second call restarts it only after
        /// the earlier run has exited, so this field runs at most one copy at a time.
        /// </summary>
        private void ger() {
            if (p == null)
            {
                p = new Process();
                p.StartInfo.FileName = Application.StartupPath + @"\update\software\DISK1\setup.exe";
                p.Start();
            }
            else
            {
                if (p.HasExited)
                {
                    p.Start();
                }
            }
            // StartInfo is read when Start runs, so this window style takes effect only on a later
            // restart.
            p.StartInfo.WindowStyle = ProcessWindowStyle.Normal;

        }
    
        //解压zip
        public static bool Decompression(string strZipPath, string strUnZipPath, bool overWrite) {
            // Entry names are decoded with Encoding.Default. Any exception returns false, and
            // entries already written stay on disk.
            try {
                Ionic.Zip.ReadOptions readOption = new Ionic.Zip.ReadOptions();
                readOption.Encoding = Encoding.Default;
                using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(strZipPath, readOption)) {
                    foreach (Ionic.Zip.ZipEntry e in zip) {
                        // With no target folder, the part of the zip path before its first '.' is
                        // used. "C:\pkg\Update.zip" becomes "C:\pkg\Update", but a dot in a folder
                        // name cuts there instead.
                        if(string.IsNullOrEmpty(strUnZipPath))
                        {
                            strUnZipPath = strZipPath.Split('.').First();
                        }
                        // Entries that would resolve outside the target folder are skipped, not
                        // extracted.
                        if (!IsInsideFolder(strUnZipPath, e.FileName)) {
                            continue;
                        }
                        if (overWrite) {
                            e.Extract(strUnZipPath, Ionic.Zip.ExtractExistingFileAction.OverwriteSilently);
                        } else {
                            e.Extract(strUnZipPath, Ionic.Zip.ExtractExistingFileAction.DoNotOverwrite);
                        }
                    }
                }
                return true;
            } catch (Exception) {
                return false;
            }
        }
        private static bool IsInsideFolder(string baseFolder, string entryName) {
            string root = Path.GetFullPath(baseFolder);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString())) {
                root += Path.DirectorySeparatorChar;
            }
            string target = Path.GetFullPath(Path.Combine(root, entryName));
            return target.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Set when showPipeLine rebuilds the pipe form and cleared when button4_Click rebuilds the
        /// wiring form.
        /// </summary>
        private bool IS_OUTDOOR_TREE_CHANGED = false;
        /// <summary>
        /// Current step: 0 indoor, 1 schema, 2 pipe, 3 wiring, 4 report or controller. The back and
        /// forward handlers switch on it.
        /// </summary>
        private int button = 0;
        /// <summary>
        /// The restart message blocks until dismissed. Only then is the downloaded zip unpacked
        /// over the update folder, and the installer starts only if unpacking succeeded.
        /// </summary>
        private void app_UpdateFinish() {
            string zipFullName = Application.StartupPath + "\\Update_fennoVex.zip";
            string Path = Application.StartupPath + "\\update";
            MessageBox.Show("更新完成，请重新启动程序！", "Update", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            if (Decompression(zipFullName, Path, true)) {
                ger();
            }
        }

        private void 更新ToolStripMenuItem_Click_1(object sender, EventArgs e) {
              checkUpdate();
        }

        /// <summary>
        /// Back goes one step lower. Step 0 has no case, and the button is disabled there.
        /// </summary>
        private void button1_Click(object sender, EventArgs e) {
            switch (button) {
                case 1:
                    btnRoomIn_Click(sender, e);
                    break;
                case 2:
                    btnOut_Click(sender, e);
                    break;
                case 3:
                    // The index is lowered to 2 before btndes_Click so it no longer reads as the
                    // wiring step; showPipeLine sets 2 again when it succeeds.
                    button--;
                    btndes_Click(sender, e);
                    break;
                case 4:
                    button4_Click(sender, e);
                    break;
            }
        }

        /// <summary>
        /// Forward goes one step higher. Step 4 has no case, and the button is disabled there.
        /// </summary>
        private void button2_Click(object sender, EventArgs e) {
            switch (button) {
                case 0:
                    btnOut_Click(sender, e);
                    break;
                case 1:
                    // The schema step may be left only when the capacity label shows the text
                    // Init.MANZUYAOQIU. Otherwise a message in the chosen language is shown and
                    // the step stays.
                    if ((Schema.getlblcapacity().Text) == Init.MANZUYAOQIU) {
                        btndes_Click(sender, e);
                    } else {
                        switch (Init.selectlangle) {
                            case ("English"): {
                                    MessageBox.Show("Ratio of inside and outside the machine does not meet the requirements");
                                    break;
                    }
                            case ("Chinese"): {
                                    MessageBox.Show("内外机配比不满足要求");
                                    break;
                    }
                        }
                       
                    }
                    break;
                case 2:
                    button4_Click(sender, e);
                    break;
                case 3:
                    button6_Click(sender, e);
                    break;
            }
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e) {
            Form f = new About();
            f.ShowDialog();
        }

        /// <summary>
        /// For each row from database.getuser(1), both value columns are written back through
        /// database.getcoolLoad, keyed by the room-name column that Init.selectlangle selects. Any
        /// other language or an empty table writes nothing.
        /// </summary>
        private void 恢复初始化ToolStripMenuItem_Click(object sender, EventArgs e) {
            DataSet dt = database.getuser(1);
            for (int i = 0; i < dt.Tables[0].Rows.Count; i++) {
                switch (Init.selectlangle) {
                    case ("English"): {
                            database.getcoolLoad(dt.Tables[0].Rows[i]["冷负荷指标"].ToString(),
                                dt.Tables[0].Rows[i]["建筑类型及房间名称英语"].ToString(), "冷负荷指标编辑");
                            database.getcoolLoad(dt.Tables[0].Rows[i]["冷负荷指标英制"].ToString(),
                                dt.Tables[0].Rows[i]["建筑类型及房间名称英语"].ToString(), "冷负荷指标英制编辑");
                            break;
                        }
                    case ("Chinese"): {
                            database.getcoolLoad(dt.Tables[0].Rows[i]["冷负荷指标"].ToString(),
                                dt.Tables[0].Rows[i]["建筑类型及房间名称"].ToString(), "冷负荷指标编辑");
                            database.getcoolLoad(dt.Tables[0].Rows[i]["冷负荷指标英制"].ToString(),
                                dt.Tables[0].Rows[i]["建筑类型及房间名称"].ToString(), "冷负荷指标英制编辑");
                            break;
                        }
                }
            }
        }
    }
}
