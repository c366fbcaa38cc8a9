/*
 * Dialog that edits a wire's length and cable size. The constructor splits the label text:
 * EditLengthForm.readNumber takes the leading number, and whatever follows the first comma becomes
 * the size. OK checks the length through EditLengthForm.parseLength and fills wireMsg, while
 * Cancel empties it. The two subclasses only rename the form and set its title.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace fennoVex
{
    /// <summary>
    /// Edits a wire of a transmission diagram: its length and its cable size. The label's text
    /// ("12m,2*0.75mm²", "3m" or "set wire") gives the starting values; getWireMsg gives "length"
    /// (double) and "diameter" (string), or an empty dictionary when the dialog was cancelled.
    /// </summary>
    public class EditWireForm : Form
    {
        /// <summary>
        /// Cable sizes offered for the communication wires (D1.D2 and H1.H2); another size may be typed.
        /// </summary>
        private static readonly string[] WIRE_SIZES = { "2*0.75mm²", "2*1.0mm²", "2*1.25mm²", "2*1.5mm²" };

        private Dictionary<string, object> wireMsg = new Dictionary<string, object>();

        private Label lblLength;
        private TextBox tbLength;
        private Label lblUnit;
        private Label lblDiameter;
        private ComboBox cboDiameter;
        private Button btnOK;
        private Button btnCancel;

        public EditWireForm(string text)
        {
            InitializeComponent();
            EditLengthForm.setTexts(this, "editdialog");
            tbLength.Text = EditLengthForm.readNumber(text);
            // Only the unit label follows Init.UNIT; the length itself is not converted.
            lblUnit.Text = Init.UNIT == Init.UNIT_BRITISH ? "ft" : "m";
            cboDiameter.Items.AddRange(WIRE_SIZES);
            int comma = (text ?? "").IndexOf(',');
            // "12m,2*0.75mm²" gives "2*0.75mm²". "3m" or "set wire" has no comma and falls back to
            // the first size. The combo keeps the default editable style, so any text may be set
            // or typed.
            cboDiameter.Text = comma >= 0 ? text.Substring(comma + 1).Trim() : WIRE_SIZES[0];
        }

        public Dictionary<string, object> getWireMsg()
        {
            return wireMsg;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            double length = EditLengthForm.parseLength(tbLength.Text);
            // parseLength returns 0 after showing its own message, so the dialog stays open for
            // another try.
            if (length == 0)
            {
                return;
            }
            wireMsg = new Dictionary<string, object>();
            wireMsg.Add("length", length);
            // The size is the typed text, trimmed, whether or not it appears in WIRE_SIZES.
            wireMsg.Add("diameter", cboDiameter.Text.Trim());
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            wireMsg = new Dictionary<string, object>();
            this.Close();
        }

        private void InitializeComponent()
        {
            this.lblLength = new Label();
            this.tbLength = new TextBox();
            this.lblUnit = new Label();
            this.lblDiameter = new Label();
            this.cboDiameter = new ComboBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblLength.AutoSize = true;
            this.lblLength.Location = new Point(15, 18);
            this.lblLength.Name = "lblLength";
            this.lblLength.Text = "线长";
            this.tbLength.Location = new Point(90, 15);
            this.tbLength.Name = "tbLength";
            this.tbLength.Size = new Size(120, 23);
            this.lblUnit.AutoSize = true;
            this.lblUnit.Location = new Point(215, 18);
            this.lblUnit.Name = "lblUnit";
            this.lblDiameter.AutoSize = true;
            this.lblDiameter.Location = new Point(15, 52);
            this.lblDiameter.Name = "lblDiameter";
            this.lblDiameter.Text = "线径";
            this.cboDiameter.Location = new Point(90, 49);
            this.cboDiameter.Name = "cboDiameter";
            this.cboDiameter.Size = new Size(120, 23);
            this.btnOK.Location = new Point(60, 90);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(85, 28);
            this.btnOK.Text = "确定";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Location = new Point(155, 90);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(85, 28);
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(260, 133);
            this.Controls.Add(this.lblLength);
            this.Controls.Add(this.tbLength);
            this.Controls.Add(this.lblUnit);
            this.Controls.Add(this.lblDiameter);
            this.Controls.Add(this.cboDiameter);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// The wire between the controllers and the indoor units (H1.H2).
    /// </summary>
    public class EditWireFormController : EditWireForm
    {
        public EditWireFormController(string text) : base(text)
        {
            this.Name = "EditWireFormController";
            this.Text = Init.selectlangle == Init.CHINESE ? "控制器连线" : "Controller wire";
        }

        public static string getClassName()
        {
            // The namespace-qualified type name, "fennoVex.EditWireFormController".
            return typeof(EditWireFormController).FullName;
        }
    }

    /// <summary>
    /// The wire from the outdoor unit to the indoor units (D1.D2, position (0,1) of the diagram).
    /// </summary>
    public class EditWireFormODU : EditWireForm
    {
        public EditWireFormODU(string text) : base(text)
        {
            this.Name = "EditWireFormODU";
            this.Text = Init.selectlangle == Init.CHINESE ? "室外机连线" : "ODU wire";
        }

        public static string getClassName()
        {
            // The namespace-qualified type name, "fennoVex.EditWireFormODU".
            return typeof(EditWireFormODU).FullName;
        }
    }
}
