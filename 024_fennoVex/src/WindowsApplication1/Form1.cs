/*
 * Hosts a borderless window with one vectShapes drawing control and a pair of scroll bars, and
 * passes scroll moves on to that control. The constructor saves the node table, picture type and
 * project ID first, because InitializeComponent passes them into the vectShapes constructor.
 * myInit then hooks the selection event, and on Load the scroll ranges are sized from the table's
 * dimensions. The MonitorAndGuidance and CompactPipe types get a taller drawing area and window
 * than other picture types.
 */
namespace WindowsApplication1
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using fennoVex;
	using fennoVex.drawPicture;
	using static fennoVex.Init;

    using WindowsApplication1.util;

	public class Form1 : Form
	{

		#region 变量

		/// <summary>
		/// 需要一个控件，能够鼠标绘图和实现自己的矢量图形类
		/// </summary>

        //vectShapes1是主绘图控件
		private vectShapes vectShapes1;
		private VScrollBar vScrollBar1;
		private HScrollBar hScrollBar1;
		private System.ComponentModel.IContainer components = null;
		private PictureType pictureType;
		private int rows;
		private int cols;
        private int selectedProjectID;
        private BlockNode[,] nodeTable;

		#endregion


        //nodeTable保存了Form1中的各个分支，pictureType表示绘图类型，
        //projectID是当前显示mts工程的ID。
		public Form1(BlockNode[,] nodeTable, PictureType pictureType, int projectID)
		{
            this.nodeTable = nodeTable;
		    // GetLength(0) and GetLength(1) give the table's row and column counts; a null table
		    // throws here before any control is built.
		    rows = nodeTable.GetLength(0);
            cols = nodeTable.GetLength(1);
            this.pictureType = pictureType;
            selectedProjectID = projectID;

			// Must come after the fields above are set, since the drawing control is built from
			// them; myInit must follow, as it uses vectShapes1.
			InitializeComponent();
			myInit();
		}

        //返回绘图控件
		public vectShapes getVectShapes()
		{
			return vectShapes1;
		}

        //返回显示mts工程的ID
        public int getProjectID() {
            return selectedProjectID;
        }

        //直接返回主绘图控件的PictureBox
        public drawPicture getPictureBoard()
        {
            return vectShapes1.getPictureBoard();
        }

		/// <summary>
		/// 初始化
		/// </summary>
		private void myInit()//初始化
		{


			vectShapes1.objectSelected += new ObjectSelected(this.OnObjectSelected);

		}

		//选中图形元素后，元素属性继续TextProperties窗口显示
		private void OnObjectSelected(Object sender, PropertyEventArgs e)
		{
            // 这个窗口不再需要拖动变色
		}

        private void Form1_Load(object sender, System.EventArgs e)
		{
		    // Four scroll units per row or column, e.g. 10 rows and 25 columns give maxima of 40
		    // and 100.
		    vScrollBar1.Maximum = 4 * this.rows;
            hScrollBar1.Maximum = 4 * this.cols;
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			SolidBrush brush1 = new SolidBrush(Color.Red);
			Graphics g = vectShapes1.CreateGraphics();
			g.FillEllipse(brush1 ,   new Rectangle(  0,   0,   10,   10));
		    brush1.Dispose();
		    g.Dispose();
		}

        // 用于绘图中的垂直滚动
		private void vScrollBar1_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			// The control receives the distance as a positive value and the direction as a flag,
			// which is true when the value went down (scrolling up); equal old and new values call
			// nothing.
			int val = e.NewValue - e.OldValue;
			if(val < 0)
				val = -val;
			if(e.NewValue > e.OldValue) //向下滚动
			{
				vectShapes1.BackGroundVMove(sender, e, val, false);
			}
			else if(e.NewValue < e.OldValue) //向上滚动
			{
				vectShapes1.BackGroundVMove(sender, e, val, true);
			}
		}


        // 用于绘图中的水平滚动
		private void hScrollBar1_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			// Same scheme as the vertical handler, with true meaning a leftward move.
			int val = e.NewValue-e.OldValue;
			if(val < 0)
				val = -val;
			if(e.NewValue > e.OldValue) //向右滚动
			{
				vectShapes1.BackGroundHMove(sender, e, val, false);
			}
			else if(e.NewValue < e.OldValue) //向左滚动
			{
				vectShapes1.BackGroundHMove(sender, e, val, true);
			}
		}


		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
			this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
			this.vectShapes1 = new WindowsApplication1.vectShapes(this.vScrollBar1, this.hScrollBar1, nodeTable, this.pictureType, this.selectedProjectID);

			this.SuspendLayout();

			// 
			// vScrollBar1
			// 
			this.vScrollBar1.Location = new System.Drawing.Point(782, 8);
			this.vScrollBar1.Name = "vScrollBar1";
			if (this.pictureType == PictureType.MonitorAndGuidance || this.pictureType == PictureType.CompactPipe)
			{
				this.vScrollBar1.Size = new System.Drawing.Size(17, 514);
			}
			else
			{
			this.vScrollBar1.Size = new System.Drawing.Size(17, 460);
			}
			this.vScrollBar1.TabIndex = 39;
			this.vScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar1_Scroll);
			
			
			
			// 
			// hScrollBar1
			// 
			this.hScrollBar1.Location = new System.Drawing.Point(9, 522);
			this.hScrollBar1.Name = "hScrollBar1";
			this.hScrollBar1.Size = new System.Drawing.Size(767, 17);
			this.hScrollBar1.TabIndex = 40;
			this.hScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar1_Scroll);
			

			
			// 
			// vectShapes1
			// 
			this.vectShapes1.AllowDrop = true;
			this.vectShapes1.AutoScroll = true;
			this.vectShapes1.AutoSize = true;
			this.vectShapes1.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.vectShapes1.dx = 0;
			this.vectShapes1.dy = 0;
			this.vectShapes1.gridSize = 0;
			this.vectShapes1.Location = new System.Drawing.Point(9, 8);
			this.vectShapes1.Name = "vectShapes1";
			if (this.pictureType == PictureType.MonitorAndGuidance || this.pictureType == PictureType.CompactPipe)
			{
				this.vectShapes1.Size = new System.Drawing.Size(770, 514);
			}
			else
			{
				this.vectShapes1.Size = new System.Drawing.Size(770, 464);
			}
			this.vectShapes1.TabIndex = 41;
			this.vectShapes1.Zoom = 1F;
			
			
			
			// 
			// Form1
			// 
			this.BackColor = System.Drawing.Color.White;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			if (this.pictureType == PictureType.MonitorAndGuidance || this.pictureType == PictureType.CompactPipe)
			{
				this.ClientSize = new System.Drawing.Size(803, 548);
			}
			else
			{
				this.ClientSize = new System.Drawing.Size(803, 483);
			}
			this.Controls.Add(this.vectShapes1);
			this.Controls.Add(this.hScrollBar1);
			this.Controls.Add(this.vScrollBar1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "Form1";
			this.Text = "Form1";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.ResumeLayout(false); 
			this.PerformLayout();
		}
		#endregion


	


	}
}
