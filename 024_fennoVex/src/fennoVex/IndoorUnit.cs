/*
 * Runs the indoor-unit tab: a read-only grid of catalog models chosen for the project, a picture
 * and detail panel for the clicked row, and buttons to add, edit, copy and delete. Static fields
 * carry state between this form, the Addindoor and AddIndoorUnit dialogs, and the tree views
 * reached through OutDoorUnit. addIN and addINedit read the catalog row that a dialog leaves in
 * ds. A grid row is tied to its tree node by the text before the node's first '-', and to
 * mainHome.dsarray by the row index that addINedit and DELETE use. Loading from XML rebuilds the
 * grid, dsarray and the model dictionary, but adds no tree nodes.
 */
using fennoVex.ADO;
using fennoVex.Properties;
using fennoVex.util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace fennoVex
{
    /// <summary>
    /// Static fields mirror this form's grid and labels so that static methods and other forms can
    /// reach them. Each new instance repoints them at its own controls.
    /// </summary>
    public class IndoorUnit : Form
    {
        /// <summary>
        /// The static methods write to this grid. Until an IndoorUnit has been constructed it is
        /// null, and any Rows access on it throws NullReferenceException.
        /// </summary>
        private static DataGridView dgv;
        private static Label lblModelin;
        private static Label lblCoolbetween;
        private static Label lblPower;
        private static Label lblZhihot;
        private static Label lblZhicool;
        private static Label lblJing;
        private static Label lblFeng;
        private static Label lblNoise;
        /// <summary>
        /// The row being edited. EDIT_Click and the double-click handler set it just before
        /// AddIndoorUnit opens.
        /// </summary>
        public static int typeedit;
        /// <summary>
        /// a supplies the number in the default names "IDU" + a. It goes up on add, copy and load,
        /// and delete does not lower it.
        /// </summary>
        public static int a = 0;
        /// <summary>
        /// Every catalog lookup in this class calls getAccess with 11 and a model string, then
        /// reads Rows[0] of Tables[0]. A model with no matching row therefore throws at that index.
        /// </summary>
        public static database db = new database();
        /// <summary>
        /// The catalog result for the model chosen last. addIN, addINedit, initpipe and
        /// getTypeByLanguage all read it.
        /// </summary>
        public static DataSet ds = null;

        /// <summary>
        /// The key is the model from column "客户化". getIndoorModelDict hands out this same instance.
        /// </summary>
        private static Dictionary<string, IndoorItem> IndoorModelDic = new Dictionary<string, IndoorItem>();

        /// <summary>
        /// Owns the seven BindingSources created in InitializeComponent, so Dispose releases them
        /// through it.
        /// </summary>
        private IContainer components = null;
        private Label label2;
        private PictureBox pictureBox1;
        private Label label1;
        private Panel panel3;
        private Label lblzhicool;
        private Label label13;
        private Label lblzhihot;
        private Label label11;
        private Label lblpowerin;
        private Label label9;
        private Label lblcoolbetween;
        private Label label7;
        private Label lblmodelin;
        private Label label3;
        private Button COPY;
        private Button EDIT;
        private Button ADD;
        private Button DELETE;
        private DataGridView dataGridView1;
        private BindingSource 内机列表BindingSource;
        private BindingSource 内机列表BindingSource1;
        private BindingSource 内机列表BindingSource2;
        private BindingSource 内机列表BindingSource3;
        private BindingSource 内机列表BindingSource4;
        private BindingSource 内机列表BindingSource5;
        private BindingSource 内机列表BindingSource6;
        private Label lblnoise;
        private Label label12;
        private Label lblfeng;
        private Label label8;
        private Label lbljing;
        private Label label4;
        private DataGridViewTextBoxColumn Column13;
        private DataGridViewTextBoxColumn Column12;
        private DataGridViewTextBoxColumn Column11;
        private DataGridViewTextBoxColumn Column10;
        private DataGridViewTextBoxColumn Column9;
        private DataGridViewTextBoxColumn Column8;
        private DataGridViewTextBoxColumn Column7;
        private DataGridViewTextBoxColumn Column6;
        private DataGridViewTextBoxColumn Column5;
        private DataGridViewTextBoxColumn Column4;
        private DataGridViewTextBoxColumn Column3;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column1;

        /// <summary>
        /// A record of one catalog model, filled once by its constructor and read only through
        /// getters. addIN and initpipe store these in IndoorModelDic. The parameterless constructor
        /// leaves every string null and every number 0.
        /// </summary>
        public class IndoorItem
        {
            private string type;
            private string type_english;
            private double cooling_capacity_btu;
            private double cooling_capacity;
            private double heat_capacity_btu;
            private double heat_capacity;
            private string coolant;
            private string gas_pipe_inch;
            private string liquid_pipe_inch;
            private string power_supply;
            private string min_power_voltage;
            private double min_current;
            private double blowing_current;

            public IndoorItem()
            {

            }

            /// <summary>
            /// Both callers in this class pass the same power string as power_supply and
            /// min_voltage. So getMinPowerVoltage returns the supply text, not a separate catalog
            /// column.
            /// </summary>
            public IndoorItem(string type, string type_english, double cooling_btu, double heat_btu, string coolant, string gas_pipe_inch, string liquid_pipe_inch,
                string power_supply, string min_voltage, double min_current, double blowing_current)
            {
                this.type = type;
                this.type_english = type_english;
                // cooling_btu is in kBtu/h: for 12, the _btu field becomes 12000 Btu/h and the
                // other 12 / 3.412, about 3.52 kW. Heating is scaled the same way.
                this.cooling_capacity_btu = cooling_btu * 1000;
                this.cooling_capacity = (cooling_btu / 3.412);
                this.heat_capacity_btu = heat_btu * 1000;
                this.heat_capacity = (heat_btu / 3.412);
                this.coolant = coolant;
                this.gas_pipe_inch = gas_pipe_inch;
                this.liquid_pipe_inch = liquid_pipe_inch;
                this.power_supply = power_supply;
                this.min_power_voltage = min_voltage;
                this.min_current = min_current;
                this.blowing_current = blowing_current;
            }

            public string getType()
            {
                return type;
            }

            public string getTypeEnglish()
            {
                return type_english;
            }

            public double getCoolingCapacityBtu()
            {
                return cooling_capacity_btu;
            }

            public double getCoolingCapacity()
            {
                return cooling_capacity;
            }

            public double getHeatCapacityBtu()
            {
                return heat_capacity_btu;
            }

            public double getHeatCapacity()
            {
                return heat_capacity;
            }

            public string getCoolant()
            {
                return coolant;
            }

            public string getGasPipeInch()
            {
                return gas_pipe_inch;
            }

            public string getLiquidPipeInch()
            {
                return liquid_pipe_inch;
            }

            public string getPowerSupply()
            {
                return power_supply;
            }

            public string getMinPowerVoltage()
            {
                return min_power_voltage;
            }

            public double getMinCurrent()
            {
                return min_current;
            }

            public double getBlowingCurrent()
            {
                return blowing_current;
            }
        }

        /// <summary>
        /// Assigned only in setIndoorPannelByXmlFile, from the system count stored with the file.
        /// </summary>
        public static int System_Count = 0;
        public IndoorUnit()
        {
            // Must come first, because getxml and the static label and grid assignments below read
            // controls that it creates.
            InitializeComponent();
            // For any other language value the designer texts stay as they are.
            switch (Init.selectlangle)
            {
                case "English":
                    getxml("English");
                    break;
                case "Chinese":
                    getxml("Chinese");
                    break;
            }
            // These assignments let the static getters below return the labels of the latest
            // instance.
            lblModelin = lblmodelin;
            lblCoolbetween = lblcoolbetween;
            lblPower = lblpowerin;
            lblZhicool = lblzhicool;
            lblZhihot = lblzhihot;
            lblJing = lbljing;
            lblFeng = lblfeng;
            lblNoise = lblnoise;

            dgv = dataGridView1;
           
        }
        /// <summary>
        /// Only top-level controls, the children of panel3 and the grid columns are translated, by
        /// matching Name against the keys of "indoorst".
        /// </summary>
        private void getxml(string name)
        {
            // ReadXML is called once per control to list the keys, and again for each match to
            // fetch the text. Controls whose Name is not a key keep their designer text.
            foreach (Control c in this.Controls)
            {
                foreach (string key in XmlOperator.ReadXML(name, "indoorst").Keys)
                {
                    if (key == c.Name)
                        c.Text = XmlOperator.ReadXML(name, "indoorst")[c.Name];
                }
            }
            foreach (Control c in panel3.Controls)
            {
                foreach (string key in XmlOperator.ReadXML(name, "indoorst").Keys)
                {
                    if (key == c.Name)
                        c.Text = XmlOperator.ReadXML(name, "indoorst")[c.Name];
                }
            }
            // Grid columns have no Text, so the translation goes to HeaderText. It is matched on
            // the column names Column1 to Column13.
            foreach (DataGridViewColumn c in dataGridView1.Columns)
            {
                foreach (string key in XmlOperator.ReadXML(name, "indoorst").Keys)
                {
                    if (key == c.Name)
                        c.HeaderText = XmlOperator.ReadXML(name, "indoorst")[c.Name];
                }

            }
        }


        /// <summary>
        /// Callers get the live dictionary, so they see entries added later by addIN and initpipe,
        /// and any change they make affects this class.
        /// </summary>
        public static Dictionary<string, IndoorItem> getIndoorModelDict()
        {
            return IndoorModelDic;
        }


        private void IndoorUnit_Load(object sender, EventArgs e)
        {

            // A new AddIndoorUnit replaces mainForm._addindoor every time this form loads.
            mainForm._addindoor = new AddIndoorUnit();
            // dgv is set again here, so it points at the grid of the instance that loaded most
            // recently, even if another instance was constructed after it.
            dgv = dataGridView1;
            
        }

        /// <summary>
        /// Returns whichever grid dgv last pointed at, which is null before any instance exists.
        /// </summary>
        public static DataGridView getDatagridView()
        {
            return dgv;
        }

        private void EDIT_Click(object sender, EventArgs e)
        {
            if (dataGridView1.CurrentRow == null)
                return;
            // The row index is kept in a public static field before the dialog opens.
            typeedit = dataGridView1.CurrentRow.Index;
            // The dialog is constructed first. The name from cell 0 and the model from cell 2 are
            // then pushed in through AddIndoorUnit's static getters, before ShowDialog blocks.
            AddIndoorUnit f = new AddIndoorUnit();
            AddIndoorUnit.getinname().Text= (string)(dataGridView1.Rows[typeedit].Cells[0].Value);
            switch (Init.selectlangle)
            {
                case "English":
                    // The type text comes from the catalog row for the model in cell 2. If no row
                    // is found, Rows[0] throws.
                    AddIndoorUnit.getcbotypepa().Text = (string)db.getAccess(11, (string)(getDatagridView().Rows[typeedit].Cells[2].Value)).Tables[0].Rows[0]["内机类型英语"];
                    break;
                case "Chinese":
                    AddIndoorUnit.getcbotypepa().Text = (string)db.getAccess(11, (string)(getDatagridView().Rows[typeedit].Cells[2].Value)).Tables[0].Rows[0]["内机类型"];
                    break;

            }
            AddIndoorUnit.getcbomodelpa().Text = (string)(dataGridView1.Rows[typeedit].Cells[2].Value);
            f.ShowDialog();
        }

        /// <summary>
        /// Returns an empty string for any other language. ds must not be null.
        /// </summary>
        private static String getTypeByLanguage()
        {
            String type = "";
            switch (Init.selectlangle)
            {
                case "English":
                    // The English type column is used for English, the Chinese one otherwise.
                    type = (string)ds.Tables[0].Rows[0]["内机类型英语"];
                    break;
                case "Chinese":
                    type = (string)ds.Tables[0].Rows[0]["内机类型"];
                    break;

            }
            return type;
        }

        /// <summary>
        /// Adds one grid row and one top-level node in OutDoorUnit's first tree for the model in
        /// ds, using the name, load and cooling or heating choice from Addindoor. It does not add
        /// to mainHome.dsarray, which getcopy and setIndoorPannelByXmlFile do.
        /// </summary>
        public static void addIN()
        {


            // ds stays null until a model is chosen, and only row 0 of its first table is read.
            if (ds == null)
            {
                MessageBox.Show(Init.qingSelectUnit);

            }

            else
            {
                // The row is added before the fields below are cast, so if a cast or Parse throws,
                // the grid keeps a blank row.
                int i = dgv.Rows.Add();

                String indoorType = getTypeByLanguage();

                String customized = (string)ds.Tables[0].Rows[0]["客户化"];
                // A direct cast needs the column to hold a double, and DBNull or any other type
                // throws InvalidCastException. The SI columns go through ToString and Parse, so
                // they accept either a number or a string.
                Double coolingCapacityBritish = (double)ds.Tables[0].Rows[0]["制冷量英制"];
                Double coolingCapacity = Double.Parse(ds.Tables[0].Rows[0]["制冷量国际制"].ToString());
                Double heatingCapacityBritish = (double)ds.Tables[0].Rows[0]["制热量英制"];
                Double heatingCapacity = Double.Parse(ds.Tables[0].Rows[0]["制热量国际制"].ToString());
                String gongzhi = (string)ds.Tables[0].Rows[0]["冷媒"];
                String qiguanBritish = (string)ds.Tables[0].Rows[0]["气管英制"];
                String yeguanBritish = (string)ds.Tables[0].Rows[0]["液管英制"];
                String neijixingHBritish = (string)ds.Tables[0].Rows[0]["外形英制"];
                String power = (string)ds.Tables[0].Rows[0]["电源"];
                // Double.Parse uses the current culture, so the stored text has to match its
                // decimal separator.
                Double minCurrent = Double.Parse((string)ds.Tables[0].Rows[0]["最小电流"]);
                Double blownCurrent = Double.Parse((string)ds.Tables[0].Rows[0]["熔断电流"]);
                // This value becomes the third NodeTag argument at the node below, and getcopy
                // later reads it back from that tag as load.
                double inner = Addindoor.getAllocatedLoadByType();
                // Cell layout used across this class: 0 name, 1 left empty, 2 model, 3 and 4
                // cooling, 5 and 6 heating, 7 refrigerant, 8 gas pipe, 9 dimensions, 10 power, 11
                // minimum current, 12 fuse current. The liquid pipe goes only into IndoorItem.
                dgv.Rows[i].Cells[0].Value = Addindoor.gettbroompa().Text;
                dgv.Rows[i].Cells[2].Value = customized;
                dgv.Rows[i].Cells[3].Value = coolingCapacityBritish;
                dgv.Rows[i].Cells[4].Value = coolingCapacity;
                dgv.Rows[i].Cells[5].Value = heatingCapacityBritish;
                dgv.Rows[i].Cells[6].Value = heatingCapacity;
                dgv.Rows[i].Cells[7].Value = gongzhi;
                dgv.Rows[i].Cells[8].Value = qiguanBritish;
                dgv.Rows[i].Cells[9].Value = neijixingHBritish;
                dgv.Rows[i].Cells[10].Value = power;
                dgv.Rows[i].Cells[11].Value = minCurrent;
                dgv.Rows[i].Cells[12].Value = blownCurrent;

                // 放到字典

                IndoorItem item = new IndoorItem((string)ds.Tables[0].Rows[0]["内机类型"], (string)ds.Tables[0].Rows[0]["内机类型英语"], coolingCapacityBritish, 
                    heatingCapacityBritish, gongzhi,qiguanBritish,
                    yeguanBritish, power, power, minCurrent, blownCurrent);

                // The first item stored for a model is kept, and adding the same model again does
                // not replace it.
                if (!IndoorModelDic.ContainsKey(customized))
                {
                    IndoorModelDic.Add(customized, item);
                }
                
                // Node text is "name-model". Edit and delete find the node by the part before the
                // first '-'.
                TreeNode Tr = new TreeNode(Addindoor.gettbroompa().Text + "-" + ds.Tables[0].Rows[0]["客户化"]);
          
                // The fourth argument is a selection string. getcopy rebuilds it as "Cooling" or
                // "Heating" from the tag's cooling flag.
                var tag = new fennoVex.util.NodeTag(0, 0, inner,Addindoor.getCoolingOrHeatSelection());
                Tr.Name = "IDU";
                Tr.Tag = tag;
                OutDoorUnit.gettree().Nodes.Add(Tr);
                // a goes up even when the user typed a name other than "IDU" + a. A custom name
                // therefore still uses up one number.
                a++;
            }
        }

        /// <summary>
        /// Rewrites grid row typeindex in place from ds. typeindex must be a valid row of the grid
        /// and a valid index into mainHome.dsarray, or the indexer throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static void addINedit(int typeindex)
        {
            if (ds == null)
            {
                MessageBox.Show(Init.qingSelectUnit);

            }
            else
            {
                int i= typeindex;
                // Tree nodes are matched against the old name still in cell 0, so this loop has to
                // run before cell 0 is overwritten below. Only top-level nodes are renamed.
                // IndoorModelDic is left as it was; mainHome.dsarray gets the new model.
                foreach (TreeNode treenode in OutDoorUnit.gettree().Nodes)
                {
                    // A node "Room1-XY" has "Room1" before its first '-', so it matches a row
                    // whose cell 0 is "Room1". Nodes nested deeper, or in the other tree, are not
                    // checked here.
                    if (treenode.Text.Split('-')[0] == (string)(dgv.Rows[i].Cells[0].Value))
                    {
                        // The new text keeps the "name-model" form, so later edits and deletes can
                        // still find the node from the new cell 0.
                        treenode.Text = AddIndoorUnit.getinname().Text + "-" + ds.Tables[0].Rows[0]["客户化"];
                    }
                }
                String indoorType = getTypeByLanguage();

                String customized = (string)ds.Tables[0].Rows[0]["客户化"];
                Double coolingCapacityBritish = (double)ds.Tables[0].Rows[0]["制冷量英制"];
                Double coolingCapacity = Double.Parse(ds.Tables[0].Rows[0]["制冷量国际制"].ToString());
                Double heatingCapacityBritish = (double)ds.Tables[0].Rows[0]["制热量英制"];
                Double heatingCapacity = Double.Parse(ds.Tables[0].Rows[0]["制热量国际制"].ToString());
                String gongzhi = (string)ds.Tables[0].Rows[0]["冷媒"];
                String qiguanBritish = (string)ds.Tables[0].Rows[0]["气管英制"];
                String yeguanBritish = (string)ds.Tables[0].Rows[0]["液管英制"];
                String neijixingHBritish = (string)ds.Tables[0].Rows[0]["外形英制"];
                String power = (string)ds.Tables[0].Rows[0]["电源"];
                Double minCurrent = Double.Parse((string)ds.Tables[0].Rows[0]["最小电流"]);
                Double blownCurrent = Double.Parse((string)ds.Tables[0].Rows[0]["熔断电流"]);

                // Replaces the entry at the grid row's index. The list has to be at least that
                // long already.
                mainHome.dsarray[i] = ds;
                dgv.Rows[i].Cells[0].Value = AddIndoorUnit.getinname().Text;
                dgv.Rows[i].Cells[2].Value = customized;
                dgv.Rows[i].Cells[3].Value = coolingCapacityBritish;
                dgv.Rows[i].Cells[4].Value = coolingCapacity;
                dgv.Rows[i].Cells[5].Value = heatingCapacityBritish;
                dgv.Rows[i].Cells[6].Value = heatingCapacity;
                dgv.Rows[i].Cells[7].Value = gongzhi;
                dgv.Rows[i].Cells[8].Value = qiguanBritish;
                dgv.Rows[i].Cells[9].Value = neijixingHBritish;
                dgv.Rows[i].Cells[10].Value = power;
                dgv.Rows[i].Cells[11].Value = minCurrent;
                dgv.Rows[i].Cells[12].Value = blownCurrent;
            }

        }
        //初始化室内机
        public static void initpipe()
        {
            // Fills only IndoorModelDic, and touches neither the grid nor a tree. Most fields go
            // through ToString and Parse here, so a column may hold text or a number. It reads ds,
            // which setIndoorPannelByXmlFile sets just before calling it.
            String indoorType = getTypeByLanguage();

            String customized = (ds.Tables[0].Rows[0]["客户化"]).ToString();
            Double coolingCapacityBritish = Double.Parse(ds.Tables[0].Rows[0]["制冷量英制"].ToString());
            Double coolingCapacity = Double.Parse(ds.Tables[0].Rows[0]["制冷量国际制"].ToString());
            // This one is a direct cast, so the column must hold a double.
            Double heatingCapacityBritish = (double)ds.Tables[0].Rows[0]["制热量英制"];
            Double heatingCapacity = Double.Parse(ds.Tables[0].Rows[0]["制热量国际制"].ToString());
            String gongzhi = (ds.Tables[0].Rows[0]["冷媒"]).ToString();
            String qiguanBritish = (ds.Tables[0].Rows[0]["气管英制"]).ToString();
            String yeguanBritish = (ds.Tables[0].Rows[0]["液管英制"]).ToString();
            String neijixingHBritish = (ds.Tables[0].Rows[0]["外形英制"]).ToString();
            String power = (ds.Tables[0].Rows[0]["电源"]).ToString();
            Double minCurrent = Double.Parse((ds.Tables[0].Rows[0]["最小电流"]).ToString());
            Double blownCurrent = Double.Parse((ds.Tables[0].Rows[0]["熔断电流"]).ToString());

            IndoorItem item = new IndoorItem((string)ds.Tables[0].Rows[0]["内机类型"], (string)ds.Tables[0].Rows[0]["内机类型英语"], coolingCapacityBritish, heatingCapacityBritish, gongzhi,
                qiguanBritish, yeguanBritish, power, power, minCurrent, blownCurrent);

            // The first item stored for a model wins, as in addIN.
            if (!IndoorModelDic.ContainsKey(customized))
            {
                IndoorModelDic.Add(customized, item);
            }
        }


        /// <summary>
        /// Appends copynumber copies of the current row, each with a new "IDU" + a name and a new
        /// top-level node. All copies share one catalog result, thisds. CurrentRow must not be
        /// null, and COPY_Click checks that before calling.
        /// </summary>
        public void getcopy(int copynumber)
        {
            // The row index comes from this instance's grid, but cells are read through the static
            // dgv. These are the same grid only when this is the latest instance.
            int index = dataGridView1.CurrentRow.Index;
            DataSet thisds = db.getAccess(11, (string)(dgv.Rows[index].Cells[2].Value));
            string dgvindoorname = (string)dgv.Rows[index].Cells[0].Value;

            // The copies take the load and the cooling or heating choice that addIN gave the
            // original's node, wherever it hangs now.
            NodeTag originalTag = new NodeTag(0, 0, 0, "Cooling");
            // Find with true searches every depth by the node Name "IDU". If several nodes match,
            // the last one found wins. If none match, the default tag gives load 0 and Cooling.
            foreach (TreeView tree in new TreeView[] { OutDoorUnit.gettree(), OutDoorUnit.gettreeout() })
            {
                foreach (TreeNode node in tree.Nodes.Find("IDU", true))
                {
                    if (node.Text.Split('-')[0] == dgvindoorname && node.Tag is NodeTag)
                    {
                        originalTag = (NodeTag)node.Tag;
                    }
                }
            }

            for (int i = 0; i < copynumber; i++)
            {
                int dgvindex = dataGridView1.Rows.Add();

                // As with addIN's default name, the row and its tree node carry the same name:
                // "IDU" + a, the next number of the count.
                dgv.Rows[dgvindex].Cells[0].Value = "IDU" + a;
                // Unlike addIN, the cells take the raw column objects without casting or parsing,
                // and cell 10 gets the 电源 column.
                dgv.Rows[dgvindex].Cells[2].Value = thisds.Tables[0].Rows[0]["客户化"];
                dgv.Rows[dgvindex].Cells[3].Value = thisds.Tables[0].Rows[0]["制冷量英制"];
                dgv.Rows[dgvindex].Cells[4].Value = thisds.Tables[0].Rows[0]["制冷量国际制"];
                dgv.Rows[dgvindex].Cells[5].Value = thisds.Tables[0].Rows[0]["制热量英制"];
                dgv.Rows[dgvindex].Cells[6].Value = thisds.Tables[0].Rows[0]["制热量国际制"];
                dgv.Rows[dgvindex].Cells[7].Value = thisds.Tables[0].Rows[0]["冷媒"];
                dgv.Rows[dgvindex].Cells[8].Value = thisds.Tables[0].Rows[0]["气管英制"];
                dgv.Rows[dgvindex].Cells[9].Value = thisds.Tables[0].Rows[0]["外形英制"];
                dgv.Rows[dgvindex].Cells[10].Value = thisds.Tables[0].Rows[0]["电源"];
                dgv.Rows[dgvindex].Cells[11].Value = thisds.Tables[0].Rows[0]["最小电流"];
                dgv.Rows[dgvindex].Cells[12].Value = thisds.Tables[0].Rows[0]["熔断电流"];

                TreeNode Tr = new TreeNode("IDU" + a + "-" + thisds.Tables[0].Rows[0]["客户化"]);
                Tr.Name = "IDU";
                Tr.Tag = new NodeTag(0, 0, originalTag.load, originalTag.cooling ? "Cooling" : "Heating");
                OutDoorUnit.gettree().Nodes.Add(Tr);
                // The same thisds object is added once per copy, so those dsarray entries refer to
                // one DataSet.
                mainHome.dsarray.Add(thisds);
                a++;
            }
        }

        private void COPY_Click(object sender, EventArgs e)
        {
            if (dataGridView1.CurrentRow == null)
                MessageBox.Show(Init.nocopy);
            else
            {
                // COPY always makes a single copy of the current row.
                getcopy(1);
            }
        }
        //删除树的节点及表格对应的行
        private void DELETE_Click(object sender, EventArgs e)
        {
            if (dataGridView1.CurrentRow == null)
                MessageBox.Show(Init.meiyoukeyishanchu);
            else
            {
                // index is both the grid row and the position removed from mainHome.dsarray for
                // each matching node. A row with no matching node in either tree removes no
                // dsarray entry.
                int index = dataGridView1.CurrentRow.Index;

                foreach (TreeNode tree in OutDoorUnit.gettree().Nodes)
                {
                    if (tree == null)
                        continue;
                    // Only the text before the first '-' is compared. A unit name that contains
                    // '-' never matches, and every node with an equal prefix is removed, each one
                    // with its own RemoveAt on mainHome.dsarray.
                    if (tree.Text.Split('-')[0] == dataGridView1.Rows[index].Cells[0].Value.ToString())
                    {
                        mainHome.dsarray.RemoveAt(index);
                        tree.Remove();
                    }
                }
                // The second pass looks at the indoor units at any depth below the roots of the
                // other tree, also those under a branch pipe.
                foreach (TreeNode tree in OutDoorUnit.gettreeout().Nodes)
                {
                    // Find returns an array, so removing stree does not change the collection this
                    // inner loop walks.
                    foreach (TreeNode stree in tree.Nodes.Find("IDU", true))
                    {
                        // A null child ends the whole handler.
                        if (stree == null)
                            return;
                        if (stree.Text.Split('-')[0] == dataGridView1.Rows[index].Cells[0].Value.ToString())
                        {
                            mainHome.dsarray.RemoveAt(index);
                            stree.Remove();
                        }
                    }
                }
                // The grid row is removed last because both loops above read its name from cell 0.
                dataGridView1.Rows.RemoveAt(index);
            }
        }

        private void ADD_Click(object sender, EventArgs e)
        {
            Addindoor f = new Addindoor();
            // ds is cleared before the dialog opens, so addIN shows the prompt unless the dialog
            // picked a model.
            ds = null;
            f.ShowDialog();
        }

        private void dataGridView1_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (dataGridView1.CurrentRow == null)
                return;

            // The row comes from CurrentRow, not e.RowIndex. A click on a column header therefore
            // acts on the row that was already current.
            int indexr = dataGridView1.CurrentRow.Index;
            // The model in cell 2 is looked up again. If the query returns no row, Rows[0] throws.
            String json = (string)db.getAccess(11, (string)(dgv.Rows[indexr].Cells[2].Value)).Tables[0].Rows[0]["内机类型"];
            // The picture is chosen from the Chinese type column whatever the UI language is. An
            // unmatched type keeps the previous image and skips getparamin.
            switch (json)
            {
                case "壁挂机":
                    pictureBox1.Image = Resources.bigua;
                    paramin.getparamin(indexr);
                    break;
                case "四面出风天井机":
                    pictureBox1.Image = Resources.simian;
                    paramin.getparamin(indexr);
                    break;
                case "八面出风天井机":
                    pictureBox1.Image = Resources._8waycassette;
                    paramin.getparamin(indexr);

                    break;

                case "低静压风管机（带水泵）":
                    pictureBox1.Image = Resources.dijing;
                    paramin.getparamin(indexr);

                    break;
                case "中静压风管机(带水泵)":
                    pictureBox1.Image = Resources.zhongjingya;
                    paramin.getparamin(indexr);

                    break;
                case "高静压风管机（带水泵）":
                    pictureBox1.Image = Resources.gaojing;
                    paramin.getparamin(indexr);

                    break;
                case "两面出风天井机":
                    pictureBox1.Image = Resources.liangmian;
                    paramin.getparamin(indexr);

                    break;
                case "座吊机":
                    pictureBox1.Image = Resources.zuodiao;
                    paramin.getparamin(indexr);

                    break;
                case "座挂机":
                    pictureBox1.Image = Resources.zuogua;
                    paramin.getparamin(indexr);
                    break;

                case "大风管（不带水泵）":
                    pictureBox1.Image = Resources.dafengguan;
                    paramin.getparamin(indexr);

                    break;
                case "超高静压风管机":
                    pictureBox1.Image = Resources.superhigh;
                    paramin.getparamin(indexr);

                    break;
                case "单面出风天井机":
                    pictureBox1.Image = Resources._1way;
                    paramin.getparamin(indexr);

                    break;
                case "新风机":
                    pictureBox1.Image = Resources.airhandler;
                    paramin.getparamin(indexr);

                    break;
                case "新风机(100% fresh)":
                    pictureBox1.Image = Resources._100airhandler;
                    paramin.getparamin(indexr);

                    break;
            }
            // This overrides the designer's CenterImage once any row has been clicked.
            pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;


        }

        /// <summary>
        /// This does the same as EDIT_Click for the current row.
        /// </summary>
        private void dataGridView1_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (dataGridView1.CurrentRow == null)
                return;
            typeedit = dataGridView1.CurrentRow.Index;
            AddIndoorUnit f = new AddIndoorUnit();
            
            AddIndoorUnit.getinname().Text = (string)(dataGridView1.Rows[typeedit].Cells[0].Value);
            switch (Init.selectlangle)
            {
                case "English":
                    AddIndoorUnit.getcbotypepa().Text = (string)db.getAccess(11, (string)(getDatagridView().Rows[typeedit].Cells[2].Value)).Tables[0].Rows[0]["内机类型英语"];
                    break;
                case "Chinese":
                    AddIndoorUnit.getcbotypepa().Text = (string)db.getAccess(11, (string)(getDatagridView().Rows[typeedit].Cells[2].Value)).Tables[0].Rows[0]["内机类型"];
                    break;

            }

            AddIndoorUnit.getcbomodelpa().Text= (string)(dataGridView1.Rows[typeedit].Cells[2].Value);
            f.ShowDialog();
        }
        //从xml加载室内机
        public static void setIndoorPannelByXmlFile(System.Xml.XmlElement xe, int systemCount)
        {
            // An open starts the line afresh, as the window's back button does, before the file's units are read.
            getDatagridView().Rows.Clear();
            // New lists replace the old ones, so any code still holding the old lists keeps their
            // old entries.
            mainHome.dsarray = new List<DataSet>();
            AddOutdoorUnit.dsoutarray = new List<DataSet>();
            a = 0;
            OutDoorUnit.ass = 0;
            // The system count from the file is stored before any rows are loaded.
            IndoorUnit.System_Count = systemCount;
            // Every child is cast to XmlElement below, so a text or comment child would throw
            // InvalidCastException.
            foreach (XmlNode xn in xe)
            {
                // Each child's InnerText is used as a model key. ds is set here before initpipe
                // reads it, so after the loop ds holds the last model loaded. No tree nodes are
                // added.
                ds = db.getAccess(11, xn.InnerText);
                // The row is added before ds is read. A model missing from the catalog therefore
                // leaves a blank row when Rows[0] throws.
                int j = getDatagridView().Rows.Add();
                string name = ((XmlElement)xn).GetAttribute("name");
                getDatagridView().Rows[j].Cells[0].Value = name;
                getDatagridView().Rows[j].Cells[2].Value = ds.Tables[0].Rows[0]["客户化"];
                getDatagridView().Rows[j].Cells[3].Value = ds.Tables[0].Rows[0]["制冷量英制"];
                getDatagridView().Rows[j].Cells[4].Value = ds.Tables[0].Rows[0]["制冷量国际制"];
                getDatagridView().Rows[j].Cells[5].Value = ds.Tables[0].Rows[0]["制热量英制"];
                getDatagridView().Rows[j].Cells[6].Value = ds.Tables[0].Rows[0]["制热量国际制"];
                getDatagridView().Rows[j].Cells[7].Value = ds.Tables[0].Rows[0]["冷媒"];
                getDatagridView().Rows[j].Cells[8].Value = ds.Tables[0].Rows[0]["气管英制"];
                getDatagridView().Rows[j].Cells[9].Value = ds.Tables[0].Rows[0]["外形英制"];
                // Cell 10 is filled from a different column here than in addIN and addINedit.
                getDatagridView().Rows[j].Cells[10].Value = ds.Tables[0].Rows[0]["供电电源电压最小值"];
                getDatagridView().Rows[j].Cells[11].Value = ds.Tables[0].Rows[0]["最小电流"];
                getDatagridView().Rows[j].Cells[12].Value = ds.Tables[0].Rows[0]["熔断电流"];
                // Worked example for the saved names IDU0 and IDU5. IDU0 raises a to 1 and the
                // check leaves it there. IDU5 raises a to 2, then the check sets it to 6, so the
                // next unit added or copied is IDU6.
                a++;
                // The count also goes past the number of a default name read ("IDU" + n), so add and
                // copy give no saved name again.
                if (name.StartsWith("IDU") && int.TryParse(name.Substring(3), out int n) && n >= a) a = n + 1;
                // The model is queried a second time so that mainHome.dsarray gains one entry per new
                // grid row.
                mainHome.dsarray.Add(db.getAccess(11, (string)(dgv.Rows[j].Cells[2].Value)));
                // Uses the ds set at the top of this pass, so each model loaded gets an
                // IndoorModelDic entry unless one is already there.
                initpipe();
            }
        }

        /// <summary>
        /// These getters return the labels of the latest instance, and null before the first
        /// IndoorUnit is constructed.
        /// </summary>
        public static Label getlblJing()
        {
            return lblJing;
        }

        public static Label getlblFeng()
        {
            return lblFeng;
        }

        public static Label getlblNoise()
        {
            return lblNoise;
        }

        public static Label getlblModelin()
        {
            return lblModelin;
        }

        public static Label getlblCoolbetween()
        {
            return lblCoolbetween;
        }

        public static Label getlblPower()
        {
            return lblPower;
        }

        public static Label getlblZhihot()
        {
            return lblZhihot;
        }

        public static Label getlblZhicool()
        {
            return lblZhicool;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The order of the columns here fixes the cell indexes used throughout the class. Cells
        /// are filled by index, not by DataPropertyName.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsStyle = new DataGridViewCellStyle();
            this.panel3 = new Panel();
            this.lblnoise = new Label();
            this.label12 = new Label();
            this.lblfeng = new Label();
            this.label8 = new Label();
            this.lbljing = new Label();
            this.label4 = new Label();
            this.lblzhicool = new Label();
            this.label13 = new Label();
            this.lblzhihot = new Label();
            this.label11 = new Label();
            this.lblpowerin = new Label();
            this.label9 = new Label();
            this.lblcoolbetween = new Label();
            this.label7 = new Label();
            this.lblmodelin = new Label();
            this.label3 = new Label();
            this.label2 = new Label();
            this.pictureBox1 = new PictureBox();
            this.label1 = new Label();
            this.COPY = new Button();
            this.EDIT = new Button();
            this.ADD = new Button();
            this.DELETE = new Button();
            this.dataGridView1 = new DataGridView();
            this.Column1 = new DataGridViewTextBoxColumn();
            this.Column2 = new DataGridViewTextBoxColumn();
            this.Column3 = new DataGridViewTextBoxColumn();
            this.Column4 = new DataGridViewTextBoxColumn();
            this.Column5 = new DataGridViewTextBoxColumn();
            this.Column6 = new DataGridViewTextBoxColumn();
            this.Column7 = new DataGridViewTextBoxColumn();
            this.Column8 = new DataGridViewTextBoxColumn();
            this.Column9 = new DataGridViewTextBoxColumn();
            this.Column10 = new DataGridViewTextBoxColumn();
            this.Column11 = new DataGridViewTextBoxColumn();
            this.Column12 = new DataGridViewTextBoxColumn();
            this.Column13 = new DataGridViewTextBoxColumn();
            this.内机列表BindingSource5 = new BindingSource(this.components);
            this.内机列表BindingSource2 = new BindingSource(this.components);
            this.内机列表BindingSource = new BindingSource(this.components);
            this.内机列表BindingSource1 = new BindingSource(this.components);
            this.内机列表BindingSource3 = new BindingSource(this.components);
            this.内机列表BindingSource4 = new BindingSource(this.components);
            this.内机列表BindingSource6 = new BindingSource(this.components);
            this.panel3.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((ISupportInitialize)(this.内机列表BindingSource5)).BeginInit();
            ((ISupportInitialize)(this.内机列表BindingSource2)).BeginInit();
            ((ISupportInitialize)(this.内机列表BindingSource)).BeginInit();
            ((ISupportInitialize)(this.内机列表BindingSource1)).BeginInit();
            ((ISupportInitialize)(this.内机列表BindingSource3)).BeginInit();
            ((ISupportInitialize)(this.内机列表BindingSource4)).BeginInit();
            ((ISupportInitialize)(this.内机列表BindingSource6)).BeginInit();
            this.SuspendLayout();
            // 
            // panel3
            // 
            this.panel3.BorderStyle = BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.lblnoise);
            this.panel3.Controls.Add(this.label12);
            this.panel3.Controls.Add(this.lblfeng);
            this.panel3.Controls.Add(this.label8);
            this.panel3.Controls.Add(this.lbljing);
            this.panel3.Controls.Add(this.label4);
            this.panel3.Controls.Add(this.lblzhicool);
            this.panel3.Controls.Add(this.label13);
            this.panel3.Controls.Add(this.lblzhihot);
            this.panel3.Controls.Add(this.label11);
            this.panel3.Controls.Add(this.lblpowerin);
            this.panel3.Controls.Add(this.label9);
            this.panel3.Controls.Add(this.lblcoolbetween);
            this.panel3.Controls.Add(this.label7);
            this.panel3.Controls.Add(this.lblmodelin);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.panel3.Location = new Point(7, 250);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(224, 289);
            this.panel3.TabIndex = 3;
            // 
            // lblnoise
            // 
            this.lblnoise.AutoSize = true;
            this.lblnoise.Location = new Point(81, 109);
            this.lblnoise.Name = "lblnoise";
            this.lblnoise.Size = new Size(32, 17);
            this.lblnoise.TabIndex = 17;
            this.lblnoise.Text = "unknown";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new Point(3, 109);
            this.label12.Name = "label12";
            this.label12.Size = new Size(32, 17);
            this.label12.TabIndex = 16;
            this.label12.Text = "噪音";
            // 
            // lblfeng
            // 
            this.lblfeng.AutoSize = true;
            this.lblfeng.Location = new Point(81, 74);
            this.lblfeng.Name = "lblfeng";
            this.lblfeng.Size = new Size(32, 17);
            this.lblfeng.TabIndex = 15;
            this.lblfeng.Text = "unknown";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(3, 74);
            this.label8.Name = "label8";
            this.label8.Size = new Size(32, 17);
            this.label8.TabIndex = 14;
            this.label8.Text = "风量";
            // 
            // lbljing
            // 
            this.lbljing.AutoSize = true;
            this.lbljing.Location = new Point(120, 179);
            this.lbljing.Name = "lbljing";
            this.lbljing.Size = new Size(32, 17);
            this.lbljing.TabIndex = 13;
            this.lbljing.Text = "unknown";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(3, 179);
            this.label4.Name = "label4";
            this.label4.Size = new Size(32, 17);
            this.label4.TabIndex = 12;
            this.label4.Text = "静压";
            // 
            // lblzhicool
            // 
            this.lblzhicool.AutoSize = true;
            this.lblzhicool.Location = new Point(120, 249);
            this.lblzhicool.Name = "lblzhicool";
            this.lblzhicool.Size = new Size(32, 17);
            this.lblzhicool.TabIndex = 11;
            this.lblzhicool.Text = "unknown";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new Point(3, 249);
            this.label13.Name = "label13";
            this.label13.Size = new Size(44, 17);
            this.label13.TabIndex = 10;
            this.label13.Text = "制冷量";
            // 
            // lblzhihot
            // 
            this.lblzhihot.AutoSize = true;
            this.lblzhihot.Location = new Point(120, 214);
            this.lblzhihot.Name = "lblzhihot";
            this.lblzhihot.Size = new Size(32, 17);
            this.lblzhihot.TabIndex = 9;
            this.lblzhihot.Text = "unknown";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new Point(3, 214);
            this.label11.Name = "label11";
            this.label11.Size = new Size(44, 17);
            this.label11.TabIndex = 8;
            this.label11.Text = "制热量";
            // 
            // lblpowerin
            // 
            this.lblpowerin.AutoSize = true;
            this.lblpowerin.Location = new Point(81, 39);
            this.lblpowerin.Name = "lblpowerin";
            this.lblpowerin.Size = new Size(32, 17);
            this.lblpowerin.TabIndex = 7;
            this.lblpowerin.Text = "unknown";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new Point(3, 39);
            this.label9.Name = "label9";
            this.label9.Size = new Size(32, 17);
            this.label9.TabIndex = 6;
            this.label9.Text = "电源";
            // 
            // lblcoolbetween
            // 
            this.lblcoolbetween.AutoSize = true;
            this.lblcoolbetween.Location = new Point(81, 144);
            this.lblcoolbetween.Name = "lblcoolbetween";
            this.lblcoolbetween.Size = new Size(32, 17);
            this.lblcoolbetween.TabIndex = 5;
            this.lblcoolbetween.Text = "unknown";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(3, 144);
            this.label7.Name = "label7";
            this.label7.Size = new Size(32, 17);
            this.label7.TabIndex = 4;
            this.label7.Text = "冷媒";
            // 
            // lblmodelin
            // 
            this.lblmodelin.AutoSize = true;
            this.lblmodelin.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.lblmodelin.Location = new Point(81, 4);
            this.lblmodelin.Name = "lblmodelin";
            this.lblmodelin.Size = new Size(32, 17);
            this.lblmodelin.TabIndex = 1;
            this.lblmodelin.Text = "unknown";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new Point(3, 4);
            this.label3.Name = "label3";
            this.label3.Size = new Size(32, 17);
            this.label3.TabIndex = 0;
            this.label3.Text = "型号";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("微软雅黑", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new Point(10, 204);
            this.label2.Name = "label2";
            this.label2.Size = new Size(107, 20);
            this.label2.TabIndex = 2;
            this.label2.Text = "室内机详细参数";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BorderStyle = BorderStyle.FixedSingle;
            this.pictureBox1.Location = new Point(7, 54);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(224, 126);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("微软雅黑", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new Point(3, 31);
            this.label1.Name = "label1";
            this.label1.Size = new Size(93, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "室内机展示图";
            // 
            // COPY
            // 
            this.COPY.FlatStyle = FlatStyle.Popup;
            this.COPY.Location = new Point(240, 0);
            this.COPY.Margin = new Padding(0);
            this.COPY.Name = "COPY";
            this.COPY.Size = new Size(120, 31);
            this.COPY.TabIndex = 19;
            this.COPY.Text = "复制";
            this.COPY.UseVisualStyleBackColor = true;
            this.COPY.Click += new EventHandler(this.COPY_Click);
            // 
            // EDIT
            // 
            this.EDIT.FlatStyle = FlatStyle.Popup;
            this.EDIT.Location = new Point(120, 0);
            this.EDIT.Margin = new Padding(0);
            this.EDIT.Name = "EDIT";
            this.EDIT.Size = new Size(120, 31);
            this.EDIT.TabIndex = 18;
            this.EDIT.Text = "编辑";
            this.EDIT.UseVisualStyleBackColor = true;
            this.EDIT.Click += new EventHandler(this.EDIT_Click);
            // 
            // ADD
            // 
            this.ADD.FlatStyle = FlatStyle.Popup;
            this.ADD.Location = new Point(0, 0);
            this.ADD.Margin = new Padding(0);
            this.ADD.Name = "ADD";
            this.ADD.Size = new Size(120, 31);
            this.ADD.TabIndex = 17;
            this.ADD.Text = "添加";
            this.ADD.UseVisualStyleBackColor = true;
            this.ADD.Click += new EventHandler(this.ADD_Click);
            // 
            // DELETE
            // 
            this.DELETE.FlatStyle = FlatStyle.Popup;
            this.DELETE.Location = new Point(360, -1);
            this.DELETE.Margin = new Padding(0);
            this.DELETE.Name = "DELETE";
            this.DELETE.Size = new Size(120, 32);
            this.DELETE.TabIndex = 20;
            this.DELETE.Text = "删除";
            this.DELETE.UseVisualStyleBackColor = true;
            this.DELETE.Click += new EventHandler(this.DELETE_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.BackgroundColor = SystemColors.Control;
            this.dataGridView1.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            headerStyle.BackColor = SystemColors.Control;
            headerStyle.Font = new Font("微软雅黑", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            headerStyle.ForeColor = SystemColors.ActiveCaptionText;
            headerStyle.SelectionBackColor = SystemColors.Highlight;
            headerStyle.SelectionForeColor = SystemColors.HighlightText;
            headerStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = headerStyle;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3,
            this.Column4,
            this.Column5,
            this.Column6,
            this.Column7,
            this.Column8,
            this.Column9,
            this.Column10,
            this.Column11,
            this.Column12,
            this.Column13});
            cellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            cellStyle.BackColor = SystemColors.Control;
            cellStyle.Font = new Font("微软雅黑", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            cellStyle.ForeColor = SystemColors.ActiveCaptionText;
            cellStyle.SelectionBackColor = SystemColors.Highlight;
            cellStyle.SelectionForeColor = SystemColors.HighlightText;
            cellStyle.WrapMode = DataGridViewTriState.False;
            this.dataGridView1.DefaultCellStyle = cellStyle;
            this.dataGridView1.GridColor = SystemColors.ButtonFace;
            this.dataGridView1.Location = new Point(240, 54);
            this.dataGridView1.Margin = new Padding(0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            rowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            rowHeaderStyle.BackColor = SystemColors.Control;
            rowHeaderStyle.Font = new Font("微软雅黑", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            rowHeaderStyle.ForeColor = SystemColors.ActiveCaptionText;
            rowHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            rowHeaderStyle.SelectionForeColor = Color.White;
            rowHeaderStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = rowHeaderStyle;
            rowsStyle.BackColor = SystemColors.Control;
            rowsStyle.Font = new Font("微软雅黑", 8.25F);
            rowsStyle.ForeColor = SystemColors.ActiveCaptionText;
            rowsStyle.SelectionBackColor = SystemColors.Highlight;
            this.dataGridView1.RowsDefaultCellStyle = rowsStyle;
            this.dataGridView1.RowTemplate.DefaultCellStyle.ForeColor = SystemColors.ActiveCaptionText;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.Size = new Size(840, 495);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.CellMouseClick += new DataGridViewCellMouseEventHandler(this.dataGridView1_CellMouseClick);
            this.dataGridView1.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(this.dataGridView1_CellMouseDoubleClick);
            // 
            // Column1
            // 
            this.Column1.DataPropertyName = "内机名称";
            this.Column1.HeaderText = "内机名称";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // Column2
            // 
            this.Column2.DataPropertyName = "相关说明";
            this.Column2.HeaderText = "相关说明";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            // 
            // Column3
            // 
            this.Column3.DataPropertyName = "内机型号";
            this.Column3.HeaderText = "内机型号";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            // 
            // Column4
            // 
            this.Column4.DataPropertyName = "工质";
            this.Column4.HeaderText = "制冷量英制(Kbtu/h)";
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            // 
            // Column5
            // 
            this.Column5.DataPropertyName = "额定制冷量";
            this.Column5.HeaderText = "制冷量(kw)";
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            // 
            // Column6
            // 
            this.Column6.DataPropertyName = "额定制热量";
            this.Column6.HeaderText = "制热量英制(Kbtu/h)";
            this.Column6.Name = "Column6";
            this.Column6.ReadOnly = true;
            // 
            // Column7
            // 
            this.Column7.DataPropertyName = "连接管径";
            this.Column7.HeaderText = "制热量(kw)";
            this.Column7.Name = "Column7";
            this.Column7.ReadOnly = true;
            // 
            // Column8
            // 
            this.Column8.DataPropertyName = "安装尺寸";
            this.Column8.HeaderText = "冷媒";
            this.Column8.Name = "Column8";
            this.Column8.ReadOnly = true;
            // 
            // Column9
            // 
            this.Column9.DataPropertyName = "供电电源电压";
            this.Column9.HeaderText = "气管(inch)";
            this.Column9.Name = "Column9";
            this.Column9.ReadOnly = true;
            // 
            // Column10
            // 
            this.Column10.DataPropertyName = "供电电源频率";
            this.Column10.HeaderText = "长宽高(inch)";
            this.Column10.Name = "Column10";
            this.Column10.ReadOnly = true;
            // 
            // Column11
            // 
            this.Column11.DataPropertyName = "供电电源电流";
            this.Column11.HeaderText = "电源(V)";
            this.Column11.Name = "Column11";
            this.Column11.ReadOnly = true;
            // 
            // Column12
            // 
            this.Column12.DataPropertyName = "电源线径";
            this.Column12.HeaderText = "最小电流(A)";
            this.Column12.Name = "Column12";
            this.Column12.ReadOnly = true;
            // 
            // Column13
            // 
            this.Column13.HeaderText = "熔断电流(A)";
            this.Column13.Name = "Column13";
            this.Column13.ReadOnly = true;
            // 
            // 内机列表BindingSource5
            // 
            this.内机列表BindingSource5.DataMember = "内机列表";
            // 
            // 内机列表BindingSource2
            // 
            this.内机列表BindingSource2.DataMember = "内机列表";
            // 
            // 内机列表BindingSource
            // 
            this.内机列表BindingSource.DataMember = "内机列表";
            // 
            // 内机列表BindingSource1
            // 
            this.内机列表BindingSource1.DataMember = "内机列表";
            // 
            // 内机列表BindingSource3
            // 
            this.内机列表BindingSource3.DataMember = "内机列表";
            // 
            // 内机列表BindingSource4
            // 
            this.内机列表BindingSource4.DataMember = "内机列表";
            // 
            // 内机列表BindingSource6
            // 
            this.内机列表BindingSource6.DataMember = "内机列表";
            // 
            // IndoorUnit
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = Color.FromArgb(216, 229, 250);
            this.ClientSize = new Size(1089, 564);
            this.ControlBox = false;
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.DELETE);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.COPY);
            this.Controls.Add(this.EDIT);
            this.Controls.Add(this.ADD);
            this.Font = new Font("微软雅黑", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.ForeColor = SystemColors.ActiveCaptionText;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "IndoorUnit";
            this.Text = "IndoorUnit";
            this.Load += new EventHandler(this.IndoorUnit_Load);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            ((ISupportInitialize)(this.dataGridView1)).EndInit();
            ((ISupportInitialize)(this.内机列表BindingSource5)).EndInit();
            ((ISupportInitialize)(this.内机列表BindingSource2)).EndInit();
            ((ISupportInitialize)(this.内机列表BindingSource)).EndInit();
            ((ISupportInitialize)(this.内机列表BindingSource1)).EndInit();
            ((ISupportInitialize)(this.内机列表BindingSource3)).EndInit();
            ((ISupportInitialize)(this.内机列表BindingSource4)).EndInit();
            ((ISupportInitialize)(this.内机列表BindingSource6)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
