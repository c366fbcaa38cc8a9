using System.ComponentModel;
using System.Windows.Forms;
namespace fennoVex
{
	public partial class heatOutput
	{
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			TreeNode treeNode = new TreeNode("材料单");
			TreeNode treeNode2 = new TreeNode("室内机详细内容");
			TreeNode treeNode3 = new TreeNode("室外机详细内容");
			TreeNode treeNode4 = new TreeNode("配管图");
			TreeNode treeNode5 = new TreeNode("配线图");
			TreeNode treeNode6 = new TreeNode("布管/分支组件/集支管详细内容");
			TreeNode node = new TreeNode("详细内容", new TreeNode[6]{
				treeNode,
				treeNode2,
				treeNode3,
				treeNode4,
				treeNode5,
				treeNode6
			});
			this.groupBox1 = new GroupBox();
			this.treeView1 = new TreeView();
			this.groupBox2 = new GroupBox();
			this.xls_checkBox = new CheckBox();
			this.dxf_checkBox = new CheckBox();
			this.progressBar1 = new ProgressBar();
			this.label1 = new Label();
			this.button1 = new Button();
			this.button2 = new Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			base.SuspendLayout();
			this.groupBox1.Controls.Add(this.treeView1);
			this.groupBox1.Location = new System.Drawing.Point(256, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(549, 203);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "输入出内容";
			this.treeView1.BackColor = System.Drawing.Color.FromArgb(216, 229, 250);
			this.treeView1.CheckBoxes = true;
			this.treeView1.Location = new System.Drawing.Point(6, 20);
			this.treeView1.Name = "treeView1";
			treeNode.Name = "material_list";
			treeNode.Text = "材料单";
			treeNode2.Name = "indoor_detail";
			treeNode2.Text = "室内机详细内容";
			treeNode3.Name = "outdoor_detail";
			treeNode3.Text = "室外机详细内容";
			treeNode4.Name = "pipeline";
			treeNode4.Text = "配管图";
			treeNode5.Name = "wiring";
			treeNode5.Text = "配线图";
			treeNode6.Name = "pipeline_branch";
			treeNode6.Text = "布管/分支组件/集支管详细内容";
			node.Name = "detail";
			node.Text = "详细内容";
			this.treeView1.Nodes.AddRange(new TreeNode[1]{
				node
			});
			this.treeView1.Size = new System.Drawing.Size(537, 177);
			this.treeView1.TabIndex = 2;
			this.treeView1.AfterCheck += new TreeViewEventHandler(this.treeView1_AfterChecked);
			this.groupBox2.BackColor = System.Drawing.Color.White;
			this.groupBox2.Controls.Add(this.xls_checkBox);
			this.groupBox2.Controls.Add(this.dxf_checkBox);
			this.groupBox2.Location = new System.Drawing.Point(256, 246);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(549, 124);
			this.groupBox2.TabIndex = 3;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "输出格式";
			this.xls_checkBox.AutoSize = true;
			this.xls_checkBox.Location = new System.Drawing.Point(33, 38);
			this.xls_checkBox.Name = "xls_checkBox";
			this.xls_checkBox.Size = new System.Drawing.Size(90, 16);
			this.xls_checkBox.TabIndex = 3;
			this.xls_checkBox.Text = ".xls(Excel)";
			this.xls_checkBox.UseVisualStyleBackColor = true;
			this.dxf_checkBox.AutoSize = true;
			this.dxf_checkBox.Location = new System.Drawing.Point(33, 72);
			this.dxf_checkBox.Name = "dxf_checkBox";
			this.dxf_checkBox.Size = new System.Drawing.Size(102, 16);
			this.dxf_checkBox.TabIndex = 2;
			this.dxf_checkBox.Text = ".dxf(AutoCAD)";
			this.dxf_checkBox.UseVisualStyleBackColor = true;
			this.progressBar1.Location = new System.Drawing.Point(309, 436);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(496, 23);
			this.progressBar1.TabIndex = 4;
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(246, 441);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(29, 12);
			this.label1.TabIndex = 5;
			this.label1.Text = "进度";
			this.button1.Location = new System.Drawing.Point(344, 505);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 6;
			this.button1.Text = "开始";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			this.button2.Location = new System.Drawing.Point(603, 505);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(75, 23);
			this.button2.TabIndex = 7;
			this.button2.Text = "Cancle";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// Scaled by DPI as heat, whose panel hosts the page (see Output).
			base.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
			base.AutoScaleMode = AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(216, 229, 250);
			base.ClientSize = new System.Drawing.Size(1089, 564);
			base.Controls.Add(this.button2);
			base.Controls.Add(this.button1);
			base.Controls.Add(this.label1);
			base.Controls.Add(this.progressBar1);
			base.Controls.Add(this.groupBox2);
			base.Controls.Add(this.groupBox1);
			base.FormBorderStyle = FormBorderStyle.None;
			base.Name = "heatOutput";
			this.Text = "Output";
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		private IContainer components = null;

		private GroupBox groupBox1;

		private GroupBox groupBox2;

		private ProgressBar progressBar1;

		private Label label1;

		private Button button1;

		private Button button2;

		private CheckBox dxf_checkBox;

		private TreeView treeView1;

		private CheckBox xls_checkBox;
	}
}
