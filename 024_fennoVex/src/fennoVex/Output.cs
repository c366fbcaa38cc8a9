/*
 * Presents an export page: the user ticks items in a two-level check tree and output formats, then
 * the chosen drawings and spreadsheet are written into a new timestamped subfolder of a picked
 * folder. The constructor expands the tree and, for English or Chinese, relabels controls and
 * nodes from the language XML by matching their Name. treeView1_AfterChecked keeps SelectedItemMap
 * in step with the ticked leaf nodes, passing ticks between the root and its children.
 * button1_Click reads that map and the two format checkboxes, calls the pipeline, wiring, DXF and
 * Excel exporters in turn, and moves progressBar1 forward an equal share for the pipeline, wiring
 * and DXF steps.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ionic.Zip;
using System.IO;
using log4net;
namespace fennoVex
{
	public class Output : System.Windows.Forms.Form
	{
		/// <summary>
		/// Maximum of progressBar1; each export step adds MAXBAR divided by the number of selected
		/// items.
		/// </summary>
		private static int MAXBAR = 100;

        /// <summary>
        /// Keys are the Name values of ticked leaf nodes (material_list, pipeline, wiring and so
        /// on); only key presence is read, the value is always true.
        /// </summary>
        private Dictionary<string, bool> SelectedItemMap;

        private GroupBox groupBox1;
		private GroupBox groupBox2;
		private ProgressBar progressBar1;
		private Label label1;
		private Button button1;
		private Button button2;
		private CheckBox dxf_checkBox;
		private TreeView treeView1;
		private CheckBox xls_checkBox;


        /// <summary>
        /// 读取配置文件存放,设置默认值
        /// </summary>
        /// <param name="name"></param>
        private void getxml(string name)
		{
			// Only the form's direct children are matched here, so controls inside the group boxes
			// keep their designer text.
			foreach (Control c in this.Controls)
			{
				// ReadXML returns key/text pairs for the "output" section of the chosen language;
				// a key equal to a control's Name replaces that control's Text.
				Dictionary<string,string> maps = XmlOperator.ReadXML(name,"output");
                foreach(string m in maps.Keys)
                {
					if(m == c.Name)
                    {
						c.Text = XmlOperator.ReadXML(name, "output")[c.Name];
                    }
                }
			}
			// The tree has two levels, so top-level nodes and their direct children cover every
			// node.
			foreach (TreeNode node in treeView1.Nodes)
			{
                Dictionary<string, string> maps = XmlOperator.ReadXML(name, "output");
                foreach (string m in maps.Keys)
                {
                    if (m == node.Name)
                    {
                        node.Text = XmlOperator.ReadXML(name, "output")[node.Name];
                    }
                }
                if (node.Nodes.Count > 0)
				{
					foreach(TreeNode childNode in node.Nodes)
					{
                        Dictionary<string, string> cmaps = XmlOperator.ReadXML(name, "output");
                        foreach (string m in cmaps.Keys)
                        {
                            if (m == childNode.Name)
                            {
								childNode.Text = XmlOperator.ReadXML(name, "output")[childNode.Name];
                            }
                        }
					}
				}
			}
		}



        private System.ComponentModel.IContainer components = null;

        public Output()
        {
            InitializeComponent();
            SelectedItemMap = new Dictionary<string, bool>();
          
            progressBar1.Maximum = MAXBAR;

            // ExpandAll shows the child items at once, so the user can tick them without opening
            // the root.
            treeView1.ExpandAll();
            // Only "English" and "Chinese" load labels; any other value keeps the Chinese designer
            // text.
            switch (Init.selectlangle)
			{
				case "English":
					getxml(Init.selectlangle);
					break;
				case "Chinese":
					getxml(Init.selectlangle);
					break;
			}
		}
        /// <summary>
        /// 显示Treenode节点
        /// </summary>
        private void showTreeNodes()
        {
            // Writes each node's text and checked state to the console, root first, then its
            // children.
            TreeNodeCollection tncol = treeView1.Nodes;
            foreach (TreeNode node in tncol)
            {
                string nodeName = node.Text;
                bool nodeChecked = node.Checked;
                Console.WriteLine("[Node]Name:" + nodeName + ",Checked:" + nodeChecked);
                TreeNodeCollection refnode = node.Nodes;
                if (refnode.Count > 0)
                {
                    foreach (TreeNode cNode in refnode)
                    {
                        string cNodeName = cNode.Text;
                        bool cNodeChecked = cNode.Checked;

                        Console.WriteLine("[ChildNode]Name:" + cNodeName + ",Checked:" + cNodeChecked);
                    }
                }

            }
        }
        /// <summary>
        /// 浏览按键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {
			FolderBrowserDialog folder = new FolderBrowserDialog();
			folder.ShowDialog();
			string url = folder.SelectedPath;
			// Start disables Cancel for the run; it is enabled again only when the export reaches
			// the end.
			button2.Enabled = false;
			if (url == null || url.Length == 0)
			{
				return;
			}

			int itemCount = SelectedItemMap.Count;
			// Only tree selections count; ticking just the DXF or Excel box with no tree item
			// still shows the prompt.
			if (itemCount == 0)
			{
				MessageBox.Show(Init.qingSelectoutpu);
				return;
			}
			// The subfolder name joins year, month, day, hour and minute with no padding or
			// separators. Directory.CreateDirectory returns the existing folder if the name
			// already exists. Its FullName is the whole path on every runtime; ToString is not (Mono
			// gives the path as passed, .NET Framework the folder name alone).
			url = System.IO.Directory.CreateDirectory(url+"\\"+ System.DateTime.Now.Year + System.DateTime.Now.Month + System.DateTime.Now.Day + System.DateTime.Now.Hour + System.DateTime.Now.Minute).FullName;
			 

			// Integer division: with 3 selected items each step adds 33, so pipeline and wiring
			// bring the bar to 66. With more than 100 items the step is 0 and the bar moves only
			// at the end.
			int times = MAXBAR / itemCount;
			progressBar1.Value = 0;
            int count = 0;

			//配管图
			if (SelectedItemMap.ContainsKey("pipeline"))
			{
				LowTempPipeForm lowtamppipe = mainHome.getPipeline();
				lowtamppipe.saveAllProjectImages(url);
                count = count + 1;
				// ProgressBar throws if Value goes above Maximum, so an increment is applied only
				// when it fits.
				if (progressBar1.Value + times <= MAXBAR)
				{
					progressBar1.Value = progressBar1.Value + times;
				}

            }
			//配线图
			if (SelectedItemMap.ContainsKey("wiring"))
			{
				LowTempWiringForm lowtempwiring = mainHome.getWiring();
				// When no wiring form is available the bar does not move for this step, but the
				// item is still counted.
				if(lowtempwiring != null)
                {
					lowtempwiring.saveAllTransImages(url);//运转状况配线图
					lowtempwiring.saveAllPowerImages(url);//功率状况配线图
					if (progressBar1.Value + times <= MAXBAR)
					{
						progressBar1.Value = progressBar1.Value + times;
					}
				}
				count = count + 1;

            }
			//dxf图
			if (dxf_checkBox.Checked)
			{
				LowTempPipeForm lowtamppipeImg = mainHome.getPipeline();
                lowtamppipeImg.drawAllUnitDXF(url);
                count = count + 1;
				if (progressBar1.Value + times <= MAXBAR)
				{
					progressBar1.Value = progressBar1.Value + times;
				}
			}

			//excel
			if (xls_checkBox.Checked)
			{
				// Only outtype 7 writes a workbook, through getexcel into the new folder; other
				// values write nothing.
				if(Base.outtype == 8)
                {
					// .xls
					MessageBox.Show("unknown output format type:" + Base.outtype);
				}else if(Base.outtype == 7)
                {
					// .xlsx
					operateEXcelmethodPro.getexcel(url);
				}
			}


			// Items with no export step here (material list, unit details, branch details) never
			// advance the bar, so it is set to full before reporting completion.
			progressBar1.Value = MAXBAR;

			if (progressBar1.Value == MAXBAR)
			{
				MessageBox.Show("Done!");
			}
			button2.Enabled = true;

        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Resets the bar and logs the current tree selection; it has no effect on the export
            // itself.
            progressBar1.Value = 0;
            showTreeNodes();
        }

        /// <summary>
        /// Setting Checked on another node raises AfterCheck again for that node, so the handlers
        /// nest; the ContainsKey checks keep the map free of duplicates during these nested calls.
        /// </summary>
        private void treeView1_AfterChecked(object sender, TreeViewEventArgs e)
        {
            TreeNode node = e.Node;

            TreeNode parentNode = node.Parent;
            TreeNodeCollection childrenNodes = node.Nodes;

            if (node.Checked == true)
            {
                // Ticking the root ticks each child and records the child names; the root's own
                // Name is never added to the map.
                if (childrenNodes != null && childrenNodes.Count > 0)
                {
                    foreach (TreeNode childNode in childrenNodes)
                    {
                        childNode.Checked = true;
                        if (!SelectedItemMap.ContainsKey(childNode.Name))
                        {
                            SelectedItemMap.Add(childNode.Name, true);
                        }
                    }

                }
                else
                {
                    if (!SelectedItemMap.ContainsKey(node.Name))
                    {
                        SelectedItemMap.Add(node.Name, true);
                    }
                }
            }
            else
            {
                if (SelectedItemMap.ContainsKey(node.Name))
                {
                    SelectedItemMap.Remove(node.Name);
                }
                // Unticking a child clears the parent only once no sibling is still ticked;
                // unticking the parent then runs this handler for the root.
                if (parentNode != null)
                {
                    if (allChildrenUnChecked(parentNode) == true && parentNode.Checked == true)
                    {
                        parentNode.Checked = false;
                    }
                }
                else
                {
                    // Unticking the root unticks every child. AfterCheck fires after the state
                    // change, so when the last child's nested call finds all children clear, the
                    // root is already unticked and is not changed again.
                    if (childrenNodes != null && childrenNodes.Count > 0)
                    {
                        foreach (TreeNode childNode in childrenNodes)
                        {
                            childNode.Checked = false;
                            if (SelectedItemMap.ContainsKey(childNode.Name))
                            {
                                SelectedItemMap.Remove(childNode.Name);
                            }
                        }

                    }

                }

            }

        }

        /// <summary>
        /// Returns true when no child is checked, including when the node has no children.
        /// </summary>
        bool allChildrenUnChecked(TreeNode node)
        {
            TreeNodeCollection checkedTno = node.Nodes;
            foreach (TreeNode childNode in checkedTno)
            {
                if (childNode.Checked)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
		{
			// components is only disposed when it was created; base.Dispose releases the form and
			// its controls.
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
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("材料单");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("室内机详细内容");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("室外机详细内容");
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("配管图");
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("配线图");
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("布管/分支组件/集支管详细内容");
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("详细内容", new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3,
            treeNode4,
            treeNode5,
            treeNode6});
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.xls_checkBox = new System.Windows.Forms.CheckBox();
            this.dxf_checkBox = new System.Windows.Forms.CheckBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.treeView1);
            this.groupBox1.Location = new System.Drawing.Point(256, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(549, 203);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "输入出内容";
            // 
            // treeView1
            // 
            this.treeView1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(229)))), ((int)(((byte)(250)))));
            this.treeView1.CheckBoxes = true;
            this.treeView1.Location = new System.Drawing.Point(6, 20);
            this.treeView1.Name = "treeView1";
            treeNode1.Name = "material_list";
            treeNode1.Text = "材料单";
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
            treeNode7.Name = "detail";
            treeNode7.Text = "详细内容";
            this.treeView1.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode7});
            this.treeView1.Size = new System.Drawing.Size(537, 177);
            this.treeView1.TabIndex = 2;
            this.treeView1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterChecked);
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.Color.White;
            this.groupBox2.Controls.Add(this.xls_checkBox);
            this.groupBox2.Controls.Add(this.dxf_checkBox);
            this.groupBox2.Location = new System.Drawing.Point(256, 246);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(549, 120);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "输出格式";
            // 
            // xls_checkBox
            // 
            this.xls_checkBox.AutoSize = true;
            this.xls_checkBox.Location = new System.Drawing.Point(33, 48);
            this.xls_checkBox.Name = "xls_checkBox";
            this.xls_checkBox.Size = new System.Drawing.Size(90, 16);
            this.xls_checkBox.TabIndex = 3;
            this.xls_checkBox.Text = ".xls(Excel)";
            this.xls_checkBox.UseVisualStyleBackColor = true;
            // 
            // dxf_checkBox
            // 
            this.dxf_checkBox.AutoSize = true;
            this.dxf_checkBox.Location = new System.Drawing.Point(33, 82);
            this.dxf_checkBox.Name = "dxf_checkBox";
            this.dxf_checkBox.Size = new System.Drawing.Size(102, 16);
            this.dxf_checkBox.TabIndex = 2;
            this.dxf_checkBox.Text = ".dxf(AutoCAD)";
            this.dxf_checkBox.UseVisualStyleBackColor = true;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(301, 437);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(504, 23);
            this.progressBar1.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(239, 443);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = "进度";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(344, 505);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 6;
            this.button1.Text = "开始";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(603, 505);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 7;
            this.button2.Text = "Cancle";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // Output
            // 
            // Scaled by DPI as the main window whose panel hosts the page: scaled by font, Start
            // and Cancel fall below the panel where a larger default font is used (Mono).
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(229)))), ((int)(((byte)(250)))));
            this.ClientSize = new System.Drawing.Size(1089, 564);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Output";
            this.Text = "Output";
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }



}
