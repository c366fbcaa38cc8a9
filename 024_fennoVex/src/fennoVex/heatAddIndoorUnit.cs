/*
 * Fills the type drop-down with each distinct indoor-unit type from 内机列表, in the current language.
 * It exposes its three inputs through static fields so the caller can prefill them. Each type
 * change rebuilds the model list. OK cleans and checks the name, then fetches the model's row.
 * Only after that does it rewrite the shared state in heatIndoorUnit and heat.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using fennoVex.ADO;

namespace fennoVex
{
    /// <summary>
    /// EDIT dialog of the heat-recovery indoor list. heatIndoorUnit fills the name, type and model
    /// of grid row heatIndoorUnit.typeedit through the static getters; OK looks the model up again,
    /// rewrites that row and its tree node (heatIndoorUnit.addINedit) and keeps the row's DataSet
    /// in heat.dsarray.
    /// </summary>
    public class heatAddIndoorUnit : Form
    {
        /// <summary>
        /// Each new dialog overwrites these fields, so the getters return the controls of the most
        /// recently constructed dialog, even after it has closed.
        /// </summary>
        private static TextBox inname;
        private static ComboBox cbotypepa;
        private static ComboBox cbomodelpa;

        private DataTable indoorTable;
        private Label label1;
        private Label label2;
        private Label label3;
        private TextBox tbinname;
        private ComboBox cbotype;
        private ComboBox cbomodel;
        private Button button1;
        private Button button2;

        public heatAddIndoorUnit()
        {
            InitializeComponent();
            inname = tbinname;
            cbotypepa = cbotype;
            cbomodelpa = cbomodel;
            indoorTable = database.getDataSetFromTable("内机列表").Tables[0];
            foreach (DataRow row in indoorTable.Rows)
            {
                string type = getTypeColumn(row);
                // Keeps each type once, in the order it first appears in the table.
                if (!cbotype.Items.Contains(type))
                {
                    cbotype.Items.Add(type);
                }
            }
        }

        public static TextBox getinname()
        {
            return inname;
        }

        public static ComboBox getcbotypepa()
        {
            return cbotypepa;
        }

        public static ComboBox getcbomodelpa()
        {
            return cbomodelpa;
        }

        private static string getTypeColumn(DataRow row)
        {
            // Only the exact value "English" selects 内机类型英语; every other language reads 内机类型.
            return (string)(Init.selectlangle == "English" ? row["内机类型英语"] : row["内机类型"]);
        }

        /// <summary>
        /// The model list holds the models of the type shown; the model already chosen stays.
        /// </summary>
        private void cbotype_TextChanged(object sender, EventArgs e)
        {
            // The model text is saved before the list is cleared and put back afterwards, so a
            // model set by the caller survives the refill even if it is not one of the new type's
            // models.
            string model = cbomodel.Text;
            cbomodel.Items.Clear();
            foreach (DataRow row in indoorTable.Rows)
            {
                // Compared against the live combo text, which changes on every keystroke, so
                // partly typed type text yields an empty model list.
                if (getTypeColumn(row) == cbotype.Text)
                {
                    cbomodel.Items.Add(row["客户化"]);
                }
            }
            cbomodel.Text = model;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Spaces are removed anywhere in the name, e.g. "Room 1" becomes "Room1", and the box
            // shows the cleaned text.
            tbinname.Text = tbinname.Text.Replace(" ", "");
            // The name is split off at the first '-' wherever the tree is read.
            if (tbinname.Text == "" || tbinname.Text.Contains("-"))
            {
                MessageBox.Show(Init.roomBUneng);
                return;
            }
            // Looked up by the model text, whether typed or picked. When no row is found, the
            // shared state is left untouched.
            DataSet ds = heatIndoorUnit.db.getAccess(11, cbomodel.Text);
            if (ds.Tables[0].Rows.Count == 0)
            {
                MessageBox.Show(Init.qingSelectUnit);
                return;
            }
            heatIndoorUnit.ds = ds;
            heatIndoorUnit.addINedit(heatIndoorUnit.typeedit);
            heatIndoorUnit.initpipe();
            // If typeedit is past the end of dsarray, the list is left as it is, while the grid
            // row and tree have already been rewritten.
            if (heatIndoorUnit.typeedit < heat.dsarray.Count)
            {
                heat.dsarray[heatIndoorUnit.typeedit] = ds;
            }
            MessageBox.Show(Init.AlterSuccess);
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
            this.label3 = new Label();
            this.tbinname = new TextBox();
            this.cbotype = new ComboBox();
            this.cbomodel = new ComboBox();
            this.button1 = new Button();
            this.button2 = new Button();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(15, 18);
            this.label1.Name = "label1";
            this.label1.Text = "房间名称";
            this.tbinname.Location = new Point(110, 15);
            this.tbinname.Name = "tbinname";
            this.tbinname.Size = new Size(200, 23);
            this.label2.AutoSize = true;
            this.label2.Location = new Point(15, 52);
            this.label2.Name = "label2";
            this.label2.Text = "内机类型";
            this.cbotype.Location = new Point(110, 49);
            this.cbotype.Name = "cbotype";
            this.cbotype.Size = new Size(200, 23);
            this.cbotype.TextChanged += new EventHandler(this.cbotype_TextChanged);
            this.label3.AutoSize = true;
            this.label3.Location = new Point(15, 86);
            this.label3.Name = "label3";
            this.label3.Text = "内机型号";
            this.cbomodel.Location = new Point(110, 83);
            this.cbomodel.Name = "cbomodel";
            this.cbomodel.Size = new Size(200, 23);
            this.button1.Location = new Point(130, 122);
            this.button1.Name = "button1";
            this.button1.Size = new Size(85, 28);
            this.button1.Text = "确定";
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button2.Location = new Point(225, 122);
            this.button2.Name = "button2";
            this.button2.Size = new Size(85, 28);
            this.button2.Text = "取消";
            this.button2.Click += new EventHandler(this.button2_Click);
            this.AcceptButton = this.button1;
            this.ClientSize = new Size(330, 165);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbinname);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbotype);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cbomodel);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "heatAddIndoorUnit";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "IDU";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
