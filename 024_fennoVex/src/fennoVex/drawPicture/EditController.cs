/*
 * Shows a pick list filled from the 客户化 column of one database table and preselects the given
 * name, or the first entry if that name is not listed. On OK it returns the chosen name together
 * with a picture. EditTeleController reuses the same flow for another table and picture: it passes
 * its table to the protected constructor and overrides getPicture.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using fennoVex.ADO;
using fennoVex.Properties;

namespace fennoVex.drawPicture
{
    /// <summary>
    /// Picks the wired controller drawn on a transmission diagram, from the 线控器 table. The
    /// diagram names a controller by its 客户化 text; getSelectedControllerInfo gives the chosen
    /// one's "name" and "picture", or null when the dialog was cancelled.
    /// </summary>
    public class EditController : Form
    {
        /// <summary>
        /// Stays null until OK is pressed with an item selected, so closing the window any other
        /// way, or pressing OK on an empty list, leaves getSelectedControllerInfo returning null.
        /// </summary>
        private Dictionary<string, object> selected = null;

        private Label lblController;
        private ComboBox cboController;
        private PictureBox pictureBox1;
        private Button btnOK;
        private Button btnCancel;

        public EditController(string controllerName) : this(controllerName, "线控器")
        {
        }

        protected EditController(string controllerName, string table)
        {
            InitializeComponent();
            EditLengthForm.setTexts(this, "editdialog");
            // getPicture is virtual and is called here from the base constructor, so an override
            // runs before the derived constructor's body and must not depend on anything that body
            // sets.
            pictureBox1.Image = getPicture();
            foreach (DataRow row in database.getDataSetFromTable(table).Tables[0].Rows)
            {
                cboController.Items.Add(row["客户化"]);
            }
            // A name that is not in the list, such as one removed from the table, leaves
            // SelectedIndex at -1, and the next lines then fall back to the first entry.
            cboController.SelectedItem = controllerName;
            if (cboController.SelectedIndex < 0 && cboController.Items.Count > 0)
            {
                cboController.SelectedIndex = 0;
            }
        }

        protected virtual Bitmap getPicture()
        {
            return Resources.xiankong_small;
        }

        public Dictionary<string, object> getSelectedControllerInfo()
        {
            return selected;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (cboController.SelectedItem != null)
            {
                selected = new Dictionary<string, object>();
                // The cast expects the 客户化 cells to be strings, since the items are the raw cell
                // values.
                selected.Add("name", (string)cboController.SelectedItem);
                selected.Add("picture", getPicture());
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
            this.lblController = new Label();
            this.cboController = new ComboBox();
            this.pictureBox1 = new PictureBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblController.AutoSize = true;
            this.lblController.Location = new Point(15, 18);
            this.lblController.Name = "lblController";
            this.lblController.Text = "型号";
            this.cboController.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboController.Location = new Point(90, 15);
            this.cboController.Name = "cboController";
            this.cboController.Size = new Size(150, 23);
            this.pictureBox1.Location = new Point(250, 10);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(50, 50);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            this.btnOK.Location = new Point(90, 72);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(85, 28);
            this.btnOK.Text = "确定";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Location = new Point(185, 72);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(85, 28);
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(315, 115);
            this.Controls.Add(this.lblController);
            this.Controls.Add(this.cboController);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditController";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Init.selectlangle == Init.CHINESE ? "线控器" : "Wired controller";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// Picks the remote controller drawn on a transmission diagram, from the 遥控器 table.
    /// </summary>
    public class EditTeleController : EditController
    {
        public EditTeleController(string controllerName) : base(controllerName, "遥控器")
        {
            // These run after the base constructor's InitializeComponent, so they replace the
            // wired-controller name and title set there.
            this.Name = "EditTeleController";
            this.Text = Init.selectlangle == Init.CHINESE ? "遥控器" : "Remote controller";
        }

        protected override Bitmap getPicture()
        {
            return Resources.YAP1F_small;
        }
    }
}
