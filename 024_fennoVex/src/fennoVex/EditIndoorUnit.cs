/*
 * Lets the user swap one indoor unit of a piping diagram for another model and set its height
 * difference to the outdoor unit. The constructor sums the rated cooling capacity of the outdoor
 * units, finds the BlockNode at the clicked element's grid position, loads 内机列表 once and fills the
 * type list. Selecting the type then fills the model list, and selecting the model shows the
 * capacity ratio. OK packs the result into changedMsg and Cancel empties it, so callers read
 * getChangedIndoorMsg only after the dialog has closed.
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
    /// Replaces the indoor unit double-clicked on a piping diagram by another model of 内机列表 and
    /// sets its height difference. The diagram names a unit "&lt;name&gt;-&lt;客户化&gt;".
    /// getChangedIndoorMsg gives "name", "type" (in the selected language), "model" (客户化),
    /// "picture" and "deltaHeight", or an empty dictionary when the dialog was cancelled. While a
    /// model is chosen the dialog shows the system's capacity ratio with that model in place.
    /// </summary>
    public class EditIndoorUnit : Form
    {
        /// <summary>
        /// Indoor type (English, Chinese) to its diagram picture, tested in this order with Contains.
        /// </summary>
        private static readonly string[,] TYPE_PICTURES =
        {
            { "Super High Duct Type", "超高静压风管机", "superhigh_small" },
            { "Low ESP fan coil(with water pump)", "低静压风管机", "dijing_small" },
            { "Medium ESP fan coil(with water pump)", "中静压风管机", "zhongjingya_small" },
            { "High ESP fan coil(with water pump)", "高静压风管机", "gaojing_small" },
            { "Large fan coil(without water pump)", "大风管", "dafengguan_small" },
            { "Wall-mounted", "壁挂机", "bigua_small" },
            { "Standard 4-way cassette", "四面出风", "simian_small" },
            { "8 Way Cassette", "八面出风", "_8waycassette_small" },
            { "Floor ceiling", "座吊机", "zuodiao_small" },
            { "Console", "座挂机", "zuogua_small" },
            { "1 Way Cassette", "单面出风天井机", "_1way_small" },
            { "100% Fresh Air Handler Unit", "新风机(100% fresh)", "_100airhandler_small" },
            { "Air Handler", "新风机", "airhandler_small" },
        };

        private Ele ele;
        /// <summary>
        /// The diagram node being replaced, matched by grid position. It is null when no node
        /// matches; then every node counts in the ratio and the height starts at 0.
        /// </summary>
        private BlockNode indoor;
        private List<BlockNode> indoors;
        /// <summary>
        /// Sum of 额定制冷量 over all outdoor units; 0 blanks the ratio label instead of dividing by it.
        /// </summary>
        private double outdoorCapacity = 0;
        /// <summary>
        /// Whole 内机列表 table, read once. The type list, the model list and selectedUnit all scan it
        /// instead of querying again.
        /// </summary>
        private DataTable units;
        private string typeColumn;
        /// <summary>
        /// Starts empty, so closing the window without OK also yields an empty dictionary.
        /// </summary>
        private Dictionary<string, object> changedMsg = new Dictionary<string, object>();

        private Label lblName;
        private Label lblNameValue;
        private Label lblType;
        private ComboBox cboType;
        private Label lblModel;
        private ComboBox cboModel;
        private Label lblHeight;
        private TextBox tbHeight;
        private Label lblRatio;
        private Button btnOK;
        private Button btnCancel;

        public EditIndoorUnit(Ele ele, List<BlockNode> indoors, List<BlockNode> outdoors, int projectID)
        {
            InitializeComponent();
            EditLengthForm.setTexts(this, "editdialog");
            this.ele = ele;
            this.indoors = indoors;
            foreach (BlockNode b in outdoors)
            {
                string name = b.getNodeName();
                // The model is the text after the first '-', so "OU1-ABC" gives "ABC". With no
                // '-', IndexOf returns -1 and the whole name is used.
                DataTable rated = database.getAccessinordoor(4, name.Substring(name.IndexOf('-') + 1)).Tables[0];
                // An unmatched model adds 0. The cast unboxes, so the column must hold a double.
                outdoorCapacity += rated.Rows.Count > 0 ? (double)rated.Rows[0]["额定制冷量"] : 0;
            }
            Position pos = ele.getPos();
            indoor = indoors.Find(b => b.pos != null && b.pos.row == pos.row && b.pos.col == pos.col);
            // Keeps the part before the first '-', which btnOK_Click joins back to the new model.
            lblNameValue.Text = ele.getName().Split('-')[0];
            tbHeight.Text = (indoor == null ? 0 : indoor.deltaHeight).ToString();
            typeColumn = Init.selectlangle == Init.ENGLISH ? "内机类型英语" : "内机类型";
            units = database.getDataSetFromTable("内机列表").Tables[0];
            // Adds each type once, in table order, from the language column chosen above.
            foreach (DataRow row in units.Rows)
            {
                if (!cboType.Items.Contains(row[typeColumn]))
                {
                    cboType.Items.Add(row[typeColumn]);
                }
            }
            // The type is set first because its SelectedIndexChanged fills cboModel; only then can
            // the model be selected, which in turn fires the ratio update.
            cboType.SelectedItem = ele.getType();
            cboModel.SelectedItem = ele.getModel();
        }

        public Dictionary<string, object> getChangedIndoorMsg()
        {
            return changedMsg;
        }

        /// <summary>
        /// The diagram picture of an indoor type; indoor01 for a type not in the list.
        /// </summary>
        public static Bitmap getIndoorPicture(string type)
        {
            string name = "indoor01";
            // The first match wins, so order matters. "100% Fresh Air Handler Unit" also contains
            // "Air Handler", and "新风机(100% fresh)" contains "新风机", so each 100% row must stay
            // above its plain row.
            for (int i = 0; i < TYPE_PICTURES.GetLength(0); i++)
            {
                if (type.Contains(TYPE_PICTURES[i, 0]) || type.Contains(TYPE_PICTURES[i, 1]))
                {
                    name = TYPE_PICTURES[i, 2];
                    break;
                }
            }
            return Properties.Resources.get(name);
        }

        /// <summary>
        /// Returns the first row whose 客户化 equals the selected model under object.Equals, or null
        /// when nothing is selected or nothing matches.
        /// </summary>
        private DataRow selectedUnit()
        {
            foreach (DataRow row in units.Rows)
            {
                if (row["客户化"].Equals(cboModel.SelectedItem))
                {
                    return row;
                }
            }
            return null;
        }

        private void cboType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing drops the old selection, so a model must be picked again after each type
            // change.
            cboModel.Items.Clear();
            foreach (DataRow row in units.Rows)
            {
                if (row[typeColumn].Equals(cboType.SelectedItem))
                {
                    cboModel.Items.Add(row["客户化"]);
                }
            }
        }

        /// <summary>
        /// Indoor capacities (Btu/h) of the system with the chosen model in this unit's place, over
        /// the rated capacity (额定制冷量) of its outdoor units, within [50%,135%] as the outdoor tree
        /// requires.
        /// </summary>
        private void cboModel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // 制冷量英制 is scaled by 1000 (the Hand form labels this column Kbtu/h). Example: a model
            // of 24 gives 24000, other nodes of 36000 and 48000 bring the sum to 108000, and an
            // outdoor total of 100000 shows 108% in green.
            double indoorSum = ((double)selectedUnit()["制冷量英制"]) * 1000;
            foreach (BlockNode b in indoors)
            {
                // The replaced node is skipped by reference, so its old capacity is not counted
                // twice.
                indoorSum += b == indoor ? 0 : b.capacity;
            }
            if (outdoorCapacity == 0)
            {
                lblRatio.Text = "";
                return;
            }
            // The cast truncates, so 135.9% becomes 135 and still passes.
            int percent = (int)(indoorSum * 100 / outdoorCapacity);
            bool inRange = percent >= 50 && percent <= 135;
            lblRatio.Text = percent + "%  " + (inRange ? Init.MANZUYAOQIU : Init.RONGLIANG + "[50%,135%]");
            lblRatio.ForeColor = inRange ? Color.Green : Color.Red;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            double deltaHeight;
            // Both a model and a number are required. TryParse uses the current culture and
            // accepts negative differences.
            if (cboModel.SelectedItem == null || !double.TryParse(tbHeight.Text, out deltaHeight))
            {
                MessageBox.Show(Init.qingSelectUnit);
                return;
            }
            string model = (string)cboModel.SelectedItem;
            string type = (string)cboType.SelectedItem;
            changedMsg = new Dictionary<string, object>();
            // Rebuilds the diagram name "<name>-<客户化>" from the kept prefix and the new model.
            changedMsg.Add("name", lblNameValue.Text + "-" + model);
            changedMsg.Add("type", type);
            changedMsg.Add("model", model);
            changedMsg.Add("picture", getIndoorPicture(type));
            changedMsg.Add("deltaHeight", deltaHeight);
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            changedMsg = new Dictionary<string, object>();
            this.Close();
        }

        /// <summary>
        /// Control Names are the keys setTexts looks up in the "editdialog" texts, so renaming a
        /// control drops its translation.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblName = new Label();
            this.lblNameValue = new Label();
            this.lblType = new Label();
            this.cboType = new ComboBox();
            this.lblModel = new Label();
            this.cboModel = new ComboBox();
            this.lblHeight = new Label();
            this.tbHeight = new TextBox();
            this.lblRatio = new Label();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblName.AutoSize = true;
            this.lblName.Location = new Point(15, 18);
            this.lblName.Name = "lblName";
            this.lblName.Text = "内机名称";
            this.lblNameValue.AutoSize = true;
            this.lblNameValue.Location = new Point(120, 18);
            this.lblNameValue.Name = "lblNameValue";
            this.lblType.AutoSize = true;
            this.lblType.Location = new Point(15, 52);
            this.lblType.Name = "lblType";
            this.lblType.Text = "内机类型";
            this.cboType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboType.Location = new Point(120, 49);
            this.cboType.Name = "cboType";
            this.cboType.Size = new Size(220, 23);
            this.cboType.SelectedIndexChanged += new EventHandler(this.cboType_SelectedIndexChanged);
            this.lblModel.AutoSize = true;
            this.lblModel.Location = new Point(15, 86);
            this.lblModel.Name = "lblModel";
            this.lblModel.Text = "内机型号";
            this.cboModel.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboModel.Location = new Point(120, 83);
            this.cboModel.Name = "cboModel";
            this.cboModel.Size = new Size(220, 23);
            this.cboModel.SelectedIndexChanged += new EventHandler(this.cboModel_SelectedIndexChanged);
            this.lblHeight.AutoSize = true;
            this.lblHeight.Location = new Point(15, 120);
            this.lblHeight.Name = "lblHeight";
            this.lblHeight.Text = "与外机高差";
            this.tbHeight.Location = new Point(120, 117);
            this.tbHeight.Name = "tbHeight";
            this.tbHeight.Size = new Size(100, 23);
            this.lblRatio.AutoSize = true;
            this.lblRatio.Location = new Point(15, 152);
            this.lblRatio.Name = "lblRatio";
            this.btnOK.Location = new Point(160, 180);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(85, 28);
            this.btnOK.Text = "确定";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Location = new Point(255, 180);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(85, 28);
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(360, 223);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.lblNameValue);
            this.Controls.Add(this.lblType);
            this.Controls.Add(this.cboType);
            this.Controls.Add(this.lblModel);
            this.Controls.Add(this.cboModel);
            this.Controls.Add(this.lblHeight);
            this.Controls.Add(this.tbHeight);
            this.Controls.Add(this.lblRatio);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "IDU";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// The indoor-unit dialog of the heat-recovery piping diagram.
    /// </summary>
    public class EditHeatRecoveryIndoorUnit : EditIndoorUnit
    {
        public EditHeatRecoveryIndoorUnit(Ele ele, List<BlockNode> indoors, List<BlockNode> outdoors, int projectID)
            : base(ele, indoors, outdoors, projectID)
        {
            // Only the form's Name differs; all loading and defaults come from the base
            // constructor, which has already run.
            this.Name = "EditHeatRecoveryIndoorUnit";
        }
    }

    /// <summary>
    /// The indoor-unit dialog of the photovoltaic piping diagram.
    /// </summary>
    public class EditPhotovoltaicIndoorUnit : EditIndoorUnit
    {
        public EditPhotovoltaicIndoorUnit(Ele ele, List<BlockNode> indoors, List<BlockNode> outdoors, int projectID)
            : base(ele, indoors, outdoors, projectID)
        {
            this.Name = "EditPhotovoltaicIndoorUnit";
        }
    }
}
