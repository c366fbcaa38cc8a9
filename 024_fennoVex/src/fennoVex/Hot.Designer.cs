namespace fennoVex
{
    partial class Hot
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.tbHotoutgan = new System.Windows.Forms.TextBox();
            this.tbHotoutxiang = new System.Windows.Forms.TextBox();
            this.tbHotingan = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.label15 = new System.Windows.Forms.Label();
            this.tbHothot = new System.Windows.Forms.TextBox();
            this.cbohotunit = new System.Windows.Forms.ComboBox();
            this.cbohotoutgan = new System.Windows.Forms.ComboBox();
            this.cbohotingan = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(2, 55);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 12);
            this.label4.TabIndex = 0;
            this.label4.Text = "室外";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(51, 55);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "干球温度";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(51, 106);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "相对湿度";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(2, 136);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "室内";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(68, 136);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 12);
            this.label5.TabIndex = 4;
            this.label5.Text = "干球温度";
            // 
            // tbHotoutgan
            // 
            this.tbHotoutgan.Location = new System.Drawing.Point(165, 52);
            this.tbHotoutgan.Name = "tbHotoutgan";
            this.tbHotoutgan.Size = new System.Drawing.Size(100, 21);
            this.tbHotoutgan.TabIndex = 5;
            this.tbHotoutgan.TextChanged += new System.EventHandler(this.tbHotoutgan_TextChanged);
            this.tbHotoutgan.Leave += new System.EventHandler(this.tbHotoutgan_Leave);
            // 
            // tbHotoutxiang
            // 
            this.tbHotoutxiang.Location = new System.Drawing.Point(165, 103);
            this.tbHotoutxiang.Name = "tbHotoutxiang";
            this.tbHotoutxiang.Size = new System.Drawing.Size(100, 21);
            this.tbHotoutxiang.TabIndex = 6;
            this.tbHotoutxiang.TextChanged += new System.EventHandler(this.tbHotoutxiang_TextChanged);
            // 
            // tbHotingan
            // 
            this.tbHotingan.Location = new System.Drawing.Point(165, 133);
            this.tbHotingan.Name = "tbHotingan";
            this.tbHotingan.Size = new System.Drawing.Size(100, 21);
            this.tbHotingan.TabIndex = 7;
            this.tbHotingan.TextChanged += new System.EventHandler(this.tbHotingan_TextChanged);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(46, 179);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 8;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(201, 179);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 9;
            this.button2.Text = "Cancle";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(35, 21);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(41, 12);
            this.label15.TabIndex = 10;
            this.label15.Text = "热负荷";
            // 
            // tbHothot
            // 
            this.tbHothot.Location = new System.Drawing.Point(165, 18);
            this.tbHothot.Name = "tbHothot";
            this.tbHothot.Size = new System.Drawing.Size(100, 21);
            this.tbHothot.TabIndex = 11;
            // 
            // cbohotunit
            // 
            this.cbohotunit.FormattingEnabled = true;
            this.cbohotunit.Items.AddRange(new object[] {
            "KW",
            "Kbtu/h"});
            this.cbohotunit.Location = new System.Drawing.Point(289, 18);
            this.cbohotunit.Name = "cbohotunit";
            this.cbohotunit.Size = new System.Drawing.Size(42, 20);
            this.cbohotunit.TabIndex = 12;
            this.cbohotunit.Text = "KW";
            // 
            // cbohotoutgan
            // 
            this.cbohotoutgan.FormattingEnabled = true;
            this.cbohotoutgan.Items.AddRange(new object[] {
            "℃",
            "℉"});
            this.cbohotoutgan.Location = new System.Drawing.Point(289, 52);
            this.cbohotoutgan.Name = "cbohotoutgan";
            this.cbohotoutgan.Size = new System.Drawing.Size(41, 20);
            this.cbohotoutgan.TabIndex = 13;
            this.cbohotoutgan.Text = "℃";
            // 
            // cbohotingan
            // 
            this.cbohotingan.FormattingEnabled = true;
            this.cbohotingan.Items.AddRange(new object[] {
            "℃",
            "℉"});
            this.cbohotingan.Location = new System.Drawing.Point(289, 133);
            this.cbohotingan.Name = "cbohotingan";
            this.cbohotingan.Size = new System.Drawing.Size(42, 20);
            this.cbohotingan.TabIndex = 15;
            this.cbohotingan.Text = "℃";
            // 
            // Hot
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(216, 229, 250);
            this.ClientSize = new System.Drawing.Size(343, 218);
            this.Controls.Add(this.cbohotingan);
            this.Controls.Add(this.cbohotoutgan);
            this.Controls.Add(this.cbohotunit);
            this.Controls.Add(this.tbHothot);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.tbHotingan);
            this.Controls.Add(this.tbHotoutxiang);
            this.Controls.Add(this.tbHotoutgan);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label4);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Hot";
            this.Text = "Hot";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tbHotoutgan;
        private System.Windows.Forms.TextBox tbHotoutxiang;
        private System.Windows.Forms.TextBox tbHotingan;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox tbHothot;
        private System.Windows.Forms.ComboBox cbohotunit;
        private System.Windows.Forms.ComboBox cbohotoutgan;
        private System.Windows.Forms.ComboBox cbohotingan;
    }
}
