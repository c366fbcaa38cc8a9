namespace fennoVex
{
    partial class heatCold
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.tbColdingan = new System.Windows.Forms.TextBox();
            this.tbColdinxiang = new System.Windows.Forms.TextBox();
            this.tbColdoutgan = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.tbColdcold = new System.Windows.Forms.TextBox();
            this.cbocoldunit = new System.Windows.Forms.ComboBox();
            this.cbocoldinganunit = new System.Windows.Forms.ComboBox();
            this.cbocoldoutganunit = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 65);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "室内";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(47, 66);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "干球温度";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(47, 106);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "相对湿度";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 155);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 12);
            this.label4.TabIndex = 3;
            this.label4.Text = "室外";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(64, 155);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 12);
            this.label5.TabIndex = 4;
            this.label5.Text = "干球温度";
            // 
            // tbColdingan
            // 
            this.tbColdingan.Location = new System.Drawing.Point(158, 63);
            this.tbColdingan.Name = "tbColdingan";
            this.tbColdingan.Size = new System.Drawing.Size(100, 21);
            this.tbColdingan.TabIndex = 5;
            this.tbColdingan.TextChanged += new System.EventHandler(this.tbColdingan_TextChanged);
            // 
            // tbColdinxiang
            // 
            this.tbColdinxiang.Location = new System.Drawing.Point(158, 103);
            this.tbColdinxiang.Name = "tbColdinxiang";
            this.tbColdinxiang.Size = new System.Drawing.Size(100, 21);
            this.tbColdinxiang.TabIndex = 6;
            this.tbColdinxiang.TextChanged += new System.EventHandler(this.tbColdinxiang_TextChanged);
            // 
            // tbColdoutgan
            // 
            this.tbColdoutgan.Location = new System.Drawing.Point(158, 146);
            this.tbColdoutgan.Name = "tbColdoutgan";
            this.tbColdoutgan.Size = new System.Drawing.Size(100, 21);
            this.tbColdoutgan.TabIndex = 7;
            this.tbColdoutgan.TextChanged += new System.EventHandler(this.tbColdoutgan_TextChanged);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(42, 183);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 8;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(194, 183);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 9;
            this.button2.Text = "Cancle";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(40, 23);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 12);
            this.label6.TabIndex = 10;
            this.label6.Text = "冷负荷";
            // 
            // tbColdcold
            // 
            this.tbColdcold.Location = new System.Drawing.Point(158, 23);
            this.tbColdcold.Name = "tbColdcold";
            this.tbColdcold.Size = new System.Drawing.Size(100, 21);
            this.tbColdcold.TabIndex = 11;
            this.tbColdcold.TextChanged += new System.EventHandler(this.tbColdcold_TextChanged);
            // 
            // cbocoldunit
            // 
            this.cbocoldunit.FormattingEnabled = true;
            this.cbocoldunit.Items.AddRange(new object[] {
            "KW",
            "Kbtu/h"});
            this.cbocoldunit.Location = new System.Drawing.Point(275, 24);
            this.cbocoldunit.Name = "cbocoldunit";
            this.cbocoldunit.Size = new System.Drawing.Size(62, 20);
            this.cbocoldunit.TabIndex = 12;
            this.cbocoldunit.Text = "KW";
            // 
            // cbocoldinganunit
            // 
            this.cbocoldinganunit.FormattingEnabled = true;
            this.cbocoldinganunit.Items.AddRange(new object[] {
            "℃",
            "℉"});
            this.cbocoldinganunit.Location = new System.Drawing.Point(275, 63);
            this.cbocoldinganunit.Name = "cbocoldinganunit";
            this.cbocoldinganunit.Size = new System.Drawing.Size(38, 20);
            this.cbocoldinganunit.TabIndex = 13;
            this.cbocoldinganunit.Text = "℃";
            // 
            // cbocoldoutganunit
            // 
            this.cbocoldoutganunit.FormattingEnabled = true;
            this.cbocoldoutganunit.Items.AddRange(new object[] {
            "℃",
            "℉"});
            this.cbocoldoutganunit.Location = new System.Drawing.Point(275, 147);
            this.cbocoldoutganunit.Name = "cbocoldoutganunit";
            this.cbocoldoutganunit.Size = new System.Drawing.Size(38, 20);
            this.cbocoldoutganunit.TabIndex = 15;
            this.cbocoldoutganunit.Text = "℃";
            // 
            // Cold
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(216, 229, 250);
            this.ClientSize = new System.Drawing.Size(343, 218);
            this.Controls.Add(this.cbocoldoutganunit);
            this.Controls.Add(this.cbocoldinganunit);
            this.Controls.Add(this.cbocoldunit);
            this.Controls.Add(this.tbColdcold);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.tbColdoutgan);
            this.Controls.Add(this.tbColdinxiang);
            this.Controls.Add(this.tbColdingan);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "heatCold";
            this.Text = "Cold";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tbColdingan;
        private System.Windows.Forms.TextBox tbColdinxiang;
        private System.Windows.Forms.TextBox tbColdoutgan;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tbColdcold;
        private System.Windows.Forms.ComboBox cbocoldunit;
        private System.Windows.Forms.ComboBox cbocoldinganunit;
        private System.Windows.Forms.ComboBox cbocoldoutganunit;
    }
}
