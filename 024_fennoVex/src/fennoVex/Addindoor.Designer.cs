namespace fennoVex
{
    partial class Addindoor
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
            this.label1 = new System.Windows.Forms.Label();
            this.tbroom = new System.Windows.Forms.TextBox();
            this.rbroom = new System.Windows.Forms.RadioButton();
            this.rbcold = new System.Windows.Forms.RadioButton();
            this.rbhot = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rbsoft = new System.Windows.Forms.RadioButton();
            this.rbhand = new System.Windows.Forms.RadioButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "房间名称";
            // 
            // tbroom
            // 
            this.tbroom.Location = new System.Drawing.Point(124, 12);
            this.tbroom.Name = "tbroom";
            this.tbroom.Size = new System.Drawing.Size(100, 21);
            this.tbroom.TabIndex = 1;
            // 
            // rbroom
            // 
            this.rbroom.AutoSize = true;
            this.rbroom.Checked = true;
            this.rbroom.Location = new System.Drawing.Point(3, 7);
            this.rbroom.Name = "rbroom";
            this.rbroom.Size = new System.Drawing.Size(119, 16);
            this.rbroom.TabIndex = 2;
            this.rbroom.TabStop = true;
            this.rbroom.Text = "根据房间类型选型";
            this.rbroom.UseVisualStyleBackColor = true;
            this.rbroom.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // rbcold
            // 
            this.rbcold.AutoSize = true;
            this.rbcold.Location = new System.Drawing.Point(126, 8);
            this.rbcold.Name = "rbcold";
            this.rbcold.Size = new System.Drawing.Size(107, 16);
            this.rbcold.TabIndex = 3;
            this.rbcold.Text = "根据冷负荷选型";
            this.rbcold.UseVisualStyleBackColor = true;
            this.rbcold.CheckedChanged += new System.EventHandler(this.rbcold_CheckedChanged);
            // 
            // rbhot
            // 
            this.rbhot.AutoSize = true;
            this.rbhot.Location = new System.Drawing.Point(239, 8);
            this.rbhot.Name = "rbhot";
            this.rbhot.Size = new System.Drawing.Size(107, 16);
            this.rbhot.TabIndex = 4;
            this.rbhot.Text = "根据热负荷选型";
            this.rbhot.UseVisualStyleBackColor = true;
            this.rbhot.CheckedChanged += new System.EventHandler(this.rbhot_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.rbroom);
            this.panel1.Controls.Add(this.rbhot);
            this.panel1.Controls.Add(this.rbcold);
            this.panel1.Location = new System.Drawing.Point(10, 41);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(345, 29);
            this.panel1.TabIndex = 5;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Location = new System.Drawing.Point(10, 76);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(343, 218);
            this.panel2.TabIndex = 6;
            // 
            // rbsoft
            // 
            this.rbsoft.AutoSize = true;
            this.rbsoft.Checked = true;
            this.rbsoft.Location = new System.Drawing.Point(14, 300);
            this.rbsoft.Name = "rbsoft";
            this.rbsoft.Size = new System.Drawing.Size(71, 16);
            this.rbsoft.TabIndex = 7;
            this.rbsoft.TabStop = true;
            this.rbsoft.Text = "软件推荐";
            this.rbsoft.UseVisualStyleBackColor = true;
            this.rbsoft.CheckedChanged += new System.EventHandler(this.radioButton4_CheckedChanged);
            // 
            // rbhand
            // 
            this.rbhand.AutoSize = true;
            this.rbhand.Location = new System.Drawing.Point(215, 300);
            this.rbhand.Name = "rbhand";
            this.rbhand.Size = new System.Drawing.Size(71, 16);
            this.rbhand.TabIndex = 8;
            this.rbhand.Text = "手动选择";
            this.rbhand.UseVisualStyleBackColor = true;
            this.rbhand.CheckedChanged += new System.EventHandler(this.rbhand_CheckedChanged);
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Location = new System.Drawing.Point(10, 322);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(343, 171);
            this.panel3.TabIndex = 9;
            // 
            // button1
            // 
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button1.Location = new System.Drawing.Point(58, 499);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 10;
            this.button1.Text = "添加";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(190, 499);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 11;
            this.button2.Text = "关闭";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // Addindoor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(366, 528);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbroom);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.rbsoft);
            this.Controls.Add(this.rbhand);
            this.Name = "Addindoor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "";
            this.Text = "Add IDU";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbroom;
        private System.Windows.Forms.RadioButton rbroom;
        private System.Windows.Forms.RadioButton rbcold;
        private System.Windows.Forms.RadioButton rbhot;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton rbsoft;
        private System.Windows.Forms.RadioButton rbhand;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
    }
}
