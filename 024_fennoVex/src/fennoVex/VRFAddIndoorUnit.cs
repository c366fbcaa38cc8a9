/*
 * Lets the user rename an indoor unit and pick its type and model from the 内机列表 table, then hands
 * the result back to VRFIndoorUnit. The type list is filled once in the constructor, and every
 * change of the type text rebuilds the model list. OK needs a name without '-' and a model that
 * VRFIndoorUnit.db.getAccess(11, …) finds before VRFIndoorUnit.addINedit is called.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using fennoVex.ADO;

namespace fennoVex
{
    /// <summary>
    /// Edit dialog for the indoor unit in grid row VRFIndoorUnit.typeedit. VRFIndoorUnit fills the name,
    /// type and model through the static getters before ShowDialog; OK loads the chosen model into
    /// VRFIndoorUnit.ds and calls VRFIndoorUnit.addINedit.
    /// </summary>
    public class VRFAddIndoorUnit : Form
    {
        /// <summary>
        /// Null before the first dialog is built; each new dialog replaces them in its constructor.
        /// </summary>
        private static TextBox inname;
        private static ComboBox cbotypepa;
        private static ComboBox cbomodelpa;

        private Label label1;
        private Label label2;
        private Label label3;
        private TextBox tbinname;
        private ComboBox cbotype;
        private ComboBox cbomodel;
        private Button button1;
        private Button button2;

        public VRFAddIndoorUnit()
        {
            InitializeComponent();
            inname = tbinname;
            cbotypepa = cbotype;
            cbomodelpa = cbomodel;
            EditLengthForm.setTexts(this, "addindoorunit");
            // The column follows the language setting. cbotype_TextChanged picks it the same way,
            // so the types listed here match the ones it compares against.
            string typeColumn = Init.selectlangle == Init.ENGLISH ? "内机类型英语" : "内机类型";
            foreach (DataRow row in database.getDataSetFromTable("内机列表").Tables[0].Rows)
            {
                // Many models share one type, so each type is added only once.
                if (!cbotype.Items.Contains(row[typeColumn]))
                {
                    cbotype.Items.Add(row[typeColumn]);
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

        private void cbotype_TextChanged(object sender, EventArgs e)
        {
            string typeColumn = Init.selectlangle == Init.ENGLISH ? "内机类型英语" : "内机类型";
            cbomodel.Items.Clear();
            foreach (DataRow row in database.getDataSetFromTable("内机列表").Tables[0].Rows)
            {
                // Object.Equals on the cell value: a string cell matches when it equals the typed
                // text, while a DBNull cell never matches.
                if (row[typeColumn].Equals(cbotype.Text))
                {
                    cbomodel.Items.Add(row["客户化"]);
                }
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Spaces are taken out before the check; an empty name is not rejected here.
            tbinname.Text = tbinname.Text.Replace(" ", "");
            if (tbinname.Text.Contains("-"))
            {
                MessageBox.Show(Init.roomBUneng);
                return;
            }
            VRFIndoorUnit.ds = VRFIndoorUnit.db.getAccess(11, cbomodel.Text);
            // When no row is found for the model text, a message is shown and the dialog stays
            // open; a typed model that is not in the list ends here too.
            if (VRFIndoorUnit.ds.Tables[0].Rows.Count == 0)
            {
                MessageBox.Show(Init.qingSelectUnit);
                return;
            }
            VRFIndoorUnit.addINedit(VRFIndoorUnit.typeedit);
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
            this.label1.Text = "内机名称";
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
            this.button1.Location = new Point(130, 125);
            this.button1.Name = "button1";
            this.button1.Size = new Size(85, 28);
            this.button1.Text = "确定";
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button2.Location = new Point(225, 125);
            this.button2.Name = "button2";
            this.button2.Size = new Size(85, 28);
            this.button2.Text = "取消";
            this.button2.Click += new EventHandler(this.button2_Click);
            this.AcceptButton = this.button1;
            this.ClientSize = new Size(330, 168);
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
            this.Name = "VRFAddIndoorUnit";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "IDU";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
