/*
 * Lists the outdoor units of one product family and keeps each unit's rated cooling in a
 * dictionary keyed by the text shown in the drop-down. Both the cooling label and the OK result
 * look that figure up by the selected item. The family is chosen from the leading text of the
 * PictureType enum name. Preselecting the given model fires the selection handler, which fills the
 * label before the dialog appears.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using fennoVex.ADO;

namespace fennoVex.drawPicture
{
    /// <summary>
    /// Picks another outdoor unit of the same product line for a piping diagram, from 外机列表
    /// (外机类型 lowtemp/heatpump, heatrecovery or photovoltaic, by the diagram's PictureType).
    /// The diagram names a unit by its 客户化 text. GetSelectedOutdoorInfo gives "model" and
    /// "rated_cooling" (额定制冷量), or null when the dialog was cancelled.
    /// </summary>
    public class EditOutdoorUnit : Form
    {
        /// <summary>
        /// Keyed by 客户化 text. If two rows share a text, the later row's cooling overwrites the
        /// earlier one's, while the drop-down lists the text twice.
        /// </summary>
        private Dictionary<string, string> ratedCooling = new Dictionary<string, string>();
        private Dictionary<string, string> selected = null;

        private Label lblModel;
        private ComboBox cboModel;
        private Label lblCooling;
        private Button btnOK;
        private Button btnCancel;

        public EditOutdoorUnit(string model, Init.PictureType pictureType)
        {
            InitializeComponent();
            EditLengthForm.setTexts(this, "editdialog");
            string system = pictureType.ToString();
            // Chosen by prefix: a name starting with LowTemp takes both lowtemp and heatpump rows,
            // a name starting with HeatRecovery takes heatrecovery rows, and any other name takes
            // photovoltaic rows.
            string[] types = system.StartsWith("LowTemp") ? new string[] { "lowtemp", "heatpump" }
                : system.StartsWith("HeatRecovery") ? new string[] { "heatrecovery" } : new string[] { "photovoltaic" };
            foreach (DataRow row in database.getDataSetFromTable("外机列表").Tables[0].Rows)
            {
                // Cells are compared with Equals, so a string cell matches by value and a DBNull
                // cell matches nothing.
                if (Array.IndexOf(types, row["外机类型"]) >= 0)
                {
                    ratedCooling[(string)row["客户化"]] = row["额定制冷量"].ToString();
                    cboModel.Items.Add(row["客户化"]);
                }
            }
            // A model outside the filtered list selects nothing, so the cooling label stays empty
            // and OK leaves the result null.
            cboModel.SelectedItem = model;
        }

        public Dictionary<string, string> GetSelectedOutdoorInfo()
        {
            return selected;
        }

        private void cboModel_SelectedIndexChanged(object sender, EventArgs e)
        {
            lblCooling.Text = ratedCooling[(string)cboModel.SelectedItem];
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (cboModel.SelectedItem != null)
            {
                selected = new Dictionary<string, string>();
                selected.Add("model", (string)cboModel.SelectedItem);
                selected.Add("rated_cooling", ratedCooling[(string)cboModel.SelectedItem]);
            }
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            selected = null;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.lblModel = new Label();
            this.cboModel = new ComboBox();
            this.lblCooling = new Label();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblModel.AutoSize = true;
            this.lblModel.Location = new Point(15, 18);
            this.lblModel.Name = "lblModel";
            this.lblModel.Text = "型号";
            this.cboModel.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboModel.Location = new Point(90, 15);
            this.cboModel.Name = "cboModel";
            this.cboModel.Size = new Size(150, 23);
            this.cboModel.SelectedIndexChanged += new EventHandler(this.cboModel_SelectedIndexChanged);
            this.lblCooling.AutoSize = true;
            this.lblCooling.Location = new Point(250, 18);
            this.lblCooling.Name = "lblCooling";
            this.btnOK.Location = new Point(90, 55);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(85, 28);
            this.btnOK.Text = "确定";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Location = new Point(185, 55);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(85, 28);
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(330, 98);
            this.Controls.Add(this.lblModel);
            this.Controls.Add(this.cboModel);
            this.Controls.Add(this.lblCooling);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditOutdoorUnit";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "ODU";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
