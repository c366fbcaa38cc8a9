namespace fennoVex
{
    partial class Init
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnTrue = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.cbocompany = new System.Windows.Forms.ComboBox();
            this.tbproject = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.cboCountry = new System.Windows.Forms.ComboBox();
            this.btnReg = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnTrue
            // 
            this.btnTrue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(92)))), ((int)(((byte)(172)))), ((int)(((byte)(238)))));
            this.btnTrue.Location = new System.Drawing.Point(93, 238);
            this.btnTrue.Name = "btnTrue";
            this.btnTrue.Size = new System.Drawing.Size(120, 31);
            this.btnTrue.TabIndex = 2;
            this.btnTrue.Text = "Yes";
            this.btnTrue.UseVisualStyleBackColor = false;
            this.btnTrue.Click += new System.EventHandler(this.btnTrue_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(22, 33);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "Project Name：";
            // 
            // cbocompany
            // 
            this.cbocompany.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbocompany.FormattingEnabled = true;
            this.cbocompany.Items.AddRange(new object[] {
            "Chinese",
            "English"});
            this.cbocompany.Location = new System.Drawing.Point(117, 75);
            this.cbocompany.Name = "cbocompany";
            this.cbocompany.Size = new System.Drawing.Size(149, 20);
            this.cbocompany.TabIndex = 7;
            this.cbocompany.SelectedIndexChanged += new System.EventHandler(this.cbocompany_SelectedIndexChanged);
            // 
            // tbproject
            // 
            this.tbproject.Location = new System.Drawing.Point(117, 30);
            this.tbproject.Name = "tbproject";
            this.tbproject.Size = new System.Drawing.Size(149, 21);
            this.tbproject.TabIndex = 8;
            this.tbproject.Text = "OA";
            this.tbproject.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(48, 81);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 9;
            this.label3.Text = "Language：";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(60, 123);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 12);
            this.label5.TabIndex = 12;
            this.label5.Text = "Region：";
            // 
            // cboCountry
            // 
            this.cboCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCountry.Items.AddRange(new object[] {
            "North America"});
            this.cboCountry.Location = new System.Drawing.Point(117, 120);
            this.cboCountry.Name = "cboCountry";
            this.cboCountry.Size = new System.Drawing.Size(149, 20);
            this.cboCountry.TabIndex = 19;
            this.cboCountry.SelectedIndexChanged += new System.EventHandler(this.cboCountry_SelectedIndexChanged);
            // 
            // btnReg
            // 
            this.btnReg.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReg.Location = new System.Drawing.Point(287, 290);
            this.btnReg.Name = "btnReg";
            this.btnReg.Size = new System.Drawing.Size(17, 13);
            this.btnReg.TabIndex = 14;
            this.btnReg.Tag = "9999";
            this.btnReg.Text = "Activate";
            this.btnReg.UseVisualStyleBackColor = true;
            this.btnReg.Click += new System.EventHandler(this.button1_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(70, 165);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 16;
            this.label2.Text = "Unit：";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "Metric unit",
            "Imperial unit"});
            this.comboBox1.Location = new System.Drawing.Point(117, 162);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(149, 20);
            this.comboBox1.TabIndex = 17;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged_1);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(106, 280);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 20;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click_1);
            // 
            // Init
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.LightCyan;
            this.ClientSize = new System.Drawing.Size(316, 333);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnReg);
            this.Controls.Add(this.cboCountry);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tbproject);
            this.Controls.Add(this.cbocompany);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnTrue);
            this.Name = "Init";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select";
            this.Load += new System.EventHandler(this.Init_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        public enum PictureType
        {
            /// <summary>
            /// 低温系统--管道图
            /// </summary>
            LowTempPipe,
            /// <summary>
            /// 低温系统--主机电源图
            /// </summary>
            LowTempPower,
            /// <summary>
            /// 低温系统--主机电器传输图
            /// </summary>
            LowTempTransmission,
            /// <summary>
            /// 热回收系统--管道图
            /// </summary>
            HeatRecoveryPipe,
            /// <summary>
            /// 热回收系统--主机电源图
            /// </summary>
            HeatRecoveryPower,
            /// <summary>
            /// 热回收系统--主机电器传输图
            /// </summary>
            HeatRecoveryTransmission,
            /// <summary>
            /// 光伏系统--管道图
            /// </summary>
            PhotovoltaicPipe,
            /// <summary>
            /// 光伏系统--主机电源图
            /// </summary>
            PhotovoltaicPower,
            /// <summary>
            /// 光伏系统--主机电器传输图
            /// </summary>
            PhotovoltaicTransmission,
            /// <summary>
            /// 小户型系统--管道图
            /// </summary>
            CompactPipe,
            /// <summary>
            /// 小户型系统--主机电源图
            /// </summary>
            CompactPower,
            /// <summary>
            /// 小户型系统--主机电器传输图
            /// </summary>
            CompactTransmission,
            /// <summary>
            /// 光伏系统--光伏背板图
            /// </summary>
            PhotovoltaicBoard,
            MonitorAndGuidance,
        }

        private System.Windows.Forms.Button btnTrue;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbocompany;
        private System.Windows.Forms.TextBox tbproject;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cboCountry;
        private System.Windows.Forms.Button btnReg;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Button button1;
    }
}
