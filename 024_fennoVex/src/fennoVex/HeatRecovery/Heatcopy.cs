/*
 * Asks for a copy count from 1 to 100, stores it in the static copynumber, resets the progress bar
 * and calls heat.heatindoor.getcopy before closing. The static progressBar1pa gives code outside
 * the form the latest instance's bar through getprogressBar1pa.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace fennoVex.HeatRecovery
{
    /// <summary>
    /// COPY dialog of the heat-recovery indoor list: the number of copies of the selected row,
    /// made by heatIndoorUnit.getcopy, which advances progressBar1 by 100 / copynumber per copy.
    /// </summary>
    public class Heatcopy : Form
    {
        public static int copynumber = 1;
        private static ProgressBar progressBar1pa;

        private Label label1;
        private NumericUpDown numcopy;
        private ProgressBar progressBar1;
        private Button button1;
        private Button button2;

        public Heatcopy()
        {
            InitializeComponent();
            // Each new dialog overwrites this static reference, so getprogressBar1pa returns the
            // bar of the most recently constructed instance.
            progressBar1pa = progressBar1;
        }

        public static ProgressBar getprogressBar1pa()
        {
            return progressBar1pa;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // numcopy's Minimum of 1 keeps copynumber at least 1.
            copynumber = (int)numcopy.Value;
            // Reset before copying so the bar starts from zero each time.
            progressBar1.Value = 0;
            heat.heatindoor.getcopy();
            this.Close();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.numcopy = new NumericUpDown();
            this.progressBar1 = new ProgressBar();
            this.button1 = new Button();
            this.button2 = new Button();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(15, 18);
            this.label1.Name = "label1";
            this.label1.Text = "复制数量";
            this.numcopy.Location = new Point(110, 15);
            this.numcopy.Minimum = 1;
            this.numcopy.Maximum = 100;
            this.numcopy.Name = "numcopy";
            this.numcopy.Size = new Size(120, 23);
            this.progressBar1.Location = new Point(15, 50);
            this.progressBar1.Maximum = 100;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(215, 20);
            this.button1.Location = new Point(55, 82);
            this.button1.Name = "button1";
            this.button1.Size = new Size(85, 28);
            this.button1.Text = "确定";
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button2.Location = new Point(145, 82);
            this.button2.Name = "button2";
            this.button2.Size = new Size(85, 28);
            this.button2.Text = "取消";
            this.button2.Click += new EventHandler(this.button2_Click);
            this.AcceptButton = this.button1;
            this.ClientSize = new Size(245, 122);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.numcopy);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Heatcopy";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "COPY";
        }
    }
}
