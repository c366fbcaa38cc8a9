using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace fennoVex
{
    /// <summary>
    /// Edits the length of one pipe on a piping diagram (double-click on its length label). The
    /// label's text ("3m", "10ft") gives the starting value; getLength gives the new length, or 0
    /// when the dialog was cancelled.
    /// </summary>
    public class EditLengthForm : Form
    {
        private double length = 0;

        private Label lblLength;
        private TextBox tbLength;
        private Label lblUnit;
        private Button btnOK;
        private Button btnCancel;

        public EditLengthForm(string text, string unit)
        {
            InitializeComponent();
            setTexts(this, "editdialog");
            tbLength.Text = readNumber(text);
            lblUnit.Text = unit;
        }

        public double getLength()
        {
            return length;
        }

        /// <summary>
        /// The number at the start of a label ("3.5m,2*0.75mm²" gives "3.5"); "" when there is none.
        /// </summary>
        internal static string readNumber(string text)
        {
            return Regex.Match(text ?? "", @"^\s*\d+(\.\d+)?").Value.Trim();
        }

        /// <summary>
        /// A positive number typed in the box, or 0 (after telling the user) when there is none.
        /// </summary>
        internal static double parseLength(string text)
        {
            double value;
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) && value > 0)
            {
                return value;
            }
            MessageBox.Show(Init.selectlangle == Init.CHINESE ? "请输入大于0的长度" : "Please enter a length above 0");
            return 0;
        }

        /// <summary>
        /// Puts the texts of the selected language on the controls, as the other forms do.
        /// </summary>
        internal static void setTexts(Control form, string section)
        {
            Dictionary<string, string> texts = XmlOperator.ReadXML(Init.selectlangle, section);
            foreach (Control c in form.Controls)
            {
                if (texts != null && texts.ContainsKey(c.Name))
                {
                    c.Text = texts[c.Name];
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            length = parseLength(tbLength.Text);
            if (length != 0)
            {
                this.Close();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            length = 0;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.lblLength = new Label();
            this.tbLength = new TextBox();
            this.lblUnit = new Label();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblLength.AutoSize = true;
            this.lblLength.Location = new Point(15, 18);
            this.lblLength.Name = "lblLength";
            this.lblLength.Text = "管长";
            this.tbLength.Location = new Point(90, 15);
            this.tbLength.Name = "tbLength";
            this.tbLength.Size = new Size(120, 23);
            this.lblUnit.AutoSize = true;
            this.lblUnit.Location = new Point(215, 18);
            this.lblUnit.Name = "lblUnit";
            this.btnOK.Location = new Point(60, 55);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(85, 28);
            this.btnOK.Text = "确定";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Location = new Point(155, 55);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(85, 28);
            this.btnCancel.Text = "取消";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(260, 98);
            this.Controls.Add(this.lblLength);
            this.Controls.Add(this.tbLength);
            this.Controls.Add(this.lblUnit);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditLengthForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Init.selectlangle == Init.CHINESE ? "管长" : "Length";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
