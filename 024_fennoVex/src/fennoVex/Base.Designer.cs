namespace fennoVex
{
    partial class Base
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lbllowtemp = new System.Windows.Forms.Label();
            this.btnlowtemp = new System.Windows.Forms.Button();
            this.lblguangfu = new System.Windows.Forms.Label();
            this.btnguangfu = new System.Windows.Forms.Button();
            this.lblheat = new System.Windows.Forms.Label();
            this.btnheat = new System.Windows.Forms.Button();
            this.lblcom = new System.Windows.Forms.Label();
            this.btncom = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbllowtemp
            // 
            this.lbllowtemp.AutoSize = true;
            this.lbllowtemp.Location = new System.Drawing.Point(30, 35);
            this.lbllowtemp.Name = "lbllowtemp";
            this.lbllowtemp.Text = "Ultra Heating";
            // 
            // btnlowtemp
            // 
            this.btnlowtemp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(92)))), ((int)(((byte)(172)))), ((int)(((byte)(238)))));
            this.btnlowtemp.Location = new System.Drawing.Point(200, 28);
            this.btnlowtemp.Name = "btnlowtemp";
            this.btnlowtemp.Size = new System.Drawing.Size(90, 28);
            this.btnlowtemp.TabIndex = 0;
            this.btnlowtemp.Text = "Next";
            this.btnlowtemp.UseVisualStyleBackColor = false;
            this.btnlowtemp.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // lblguangfu
            // 
            this.lblguangfu.AutoSize = true;
            this.lblguangfu.Location = new System.Drawing.Point(30, 85);
            this.lblguangfu.Name = "lblguangfu";
            this.lblguangfu.Text = "Mini Solar";
            // 
            // btnguangfu
            // 
            this.btnguangfu.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(92)))), ((int)(((byte)(172)))), ((int)(((byte)(238)))));
            this.btnguangfu.Location = new System.Drawing.Point(200, 78);
            this.btnguangfu.Name = "btnguangfu";
            this.btnguangfu.Size = new System.Drawing.Size(90, 28);
            this.btnguangfu.TabIndex = 1;
            this.btnguangfu.Text = "Next";
            this.btnguangfu.UseVisualStyleBackColor = false;
            this.btnguangfu.Click += new System.EventHandler(this.btnguangfu_Click);
            // 
            // lblheat
            // 
            this.lblheat.AutoSize = true;
            this.lblheat.Location = new System.Drawing.Point(30, 135);
            this.lblheat.Name = "lblheat";
            this.lblheat.Text = "Ultra Heat Heat Recovery";
            // 
            // btnheat
            // 
            this.btnheat.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(92)))), ((int)(((byte)(172)))), ((int)(((byte)(238)))));
            this.btnheat.Location = new System.Drawing.Point(200, 128);
            this.btnheat.Name = "btnheat";
            this.btnheat.Size = new System.Drawing.Size(90, 28);
            this.btnheat.TabIndex = 2;
            this.btnheat.Text = "Next";
            this.btnheat.UseVisualStyleBackColor = false;
            this.btnheat.Click += new System.EventHandler(this.button2_Click);
            // 
            // lblcom
            // 
            this.lblcom.AutoSize = true;
            this.lblcom.Location = new System.Drawing.Point(30, 185);
            this.lblcom.Name = "lblcom";
            this.lblcom.Text = "Compact";
            this.lblcom.Visible = false;
            // 
            // btncom
            // 
            this.btncom.Location = new System.Drawing.Point(200, 178);
            this.btncom.Name = "btncom";
            this.btncom.Size = new System.Drawing.Size(90, 28);
            this.btncom.TabIndex = 3;
            this.btncom.Text = "Next";
            this.btncom.Visible = false;
            // 
            // Base
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.LightCyan;
            this.ClientSize = new System.Drawing.Size(320, 230);
            this.Controls.Add(this.lbllowtemp);
            this.Controls.Add(this.btnlowtemp);
            this.Controls.Add(this.lblguangfu);
            this.Controls.Add(this.btnguangfu);
            this.Controls.Add(this.lblheat);
            this.Controls.Add(this.btnheat);
            this.Controls.Add(this.lblcom);
            this.Controls.Add(this.btncom);
            this.Name = "Base";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "System";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Base_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lbllowtemp;
        private System.Windows.Forms.Button btnlowtemp;
        private System.Windows.Forms.Label lblguangfu;
        private System.Windows.Forms.Button btnguangfu;
        private System.Windows.Forms.Label lblheat;
        private System.Windows.Forms.Button btnheat;
        private System.Windows.Forms.Label lblcom;
        private System.Windows.Forms.Button btncom;
    }
}
