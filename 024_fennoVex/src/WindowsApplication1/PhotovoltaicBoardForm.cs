/*
 * Shows a borderless fixed-size window containing a vectShapes_photovoltaic drawing control framed
 * by two scroll bars, and passes each scroll movement on to the control. Unlike the other drawing
 * windows here, it takes the grid as explicit row and column counts plus one outdoor node and a
 * board name, rather than a node table. The constructor stores these before InitializeComponent,
 * which builds the control from them, and myInit then attaches the selection handler.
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

	public class PhotovoltaicBoardForm : Form
	{
		#region 变量

		/// <summary>
		/// 需要一个控件，能够鼠标绘图和实现自己的矢量图形类
		/// </summary>

        //vectShapes1是主绘图控件
		private vectShapes_photovoltaic vectShapes1;
		private VScrollBar vScrollBar1;
		private HScrollBar hScrollBar1;
		private System.ComponentModel.IContainer components = null;
		private PictureType pictureType;
		private int rows;
		private int cols;
        private int selectedProjectID;
        /// <summary>
        /// The node and the board name are handed to the drawing control at construction; the form
        /// itself reads them nowhere else.
        /// </summary>
        private BlockNode outdoorNode;
        string pvBoardName;

		#endregion

		public PhotovoltaicBoardForm(PictureType pictureType, int rows, int
          cols, BlockNode outdoorNode, String pvBoardName)
		{
            // These assignments must come before InitializeComponent, which passes all of them to
            // the vectShapes_photovoltaic constructor.
            this.rows = rows;
            this.cols = cols;
            this.pictureType = pictureType;
            this.outdoorNode = outdoorNode;
            this.pvBoardName = pvBoardName;

			InitializeComponent();
			myInit();
		}

        //返回绘图控件
		public vectShapes_photovoltaic getVectShapes()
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

        private void PhotovoltaicBoardForm_Load(object sender, System.EventArgs e)
		{
            // Scroll ranges here are fixed at 20 vertical and 60 horizontal units and do not
            // depend on rows or cols.
            this.vScrollBar1.Maximum =
                20;
            this.hScrollBar1.Maximum = 
                60;
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			SolidBrush brush1 = new SolidBrush(Color.Red);
			Graphics g = vectShapes1.CreateGraphics();
			g.FillEllipse(brush1 ,   new Rectangle(  0,   0,   10,   10));
		    brush1.Dispose();
		    g.Dispose();
		}

		private void vScrollBar1_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			// The distance goes to the control as a positive number with a flag that is true for
			// upward scrolling; when the value did not change, no call is made.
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

		private void hScrollBar1_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			// Same pattern horizontally, with true meaning a move to the left.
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
			this.vectShapes1 = new WindowsApplication1.vectShapes_photovoltaic(this.vScrollBar1, this.hScrollBar1, this.pictureType, this.rows, this.cols, this.outdoorNode, this.pvBoardName);

			this.SuspendLayout();

			// 
			// vScrollBar1
			// 
			this.vScrollBar1.Location = new System.Drawing.Point(751, 2);
			this.vScrollBar1.Name = "vScrollBar1";
			this.vScrollBar1.Size = new System.Drawing.Size(17, 323);
			this.vScrollBar1.TabIndex = 39;
			this.vScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar1_Scroll);
			
			
			
			// 
			// hScrollBar1
			// 
			this.hScrollBar1.Location = new System.Drawing.Point(2, 325);
			this.hScrollBar1.Name = "hScrollBar1";
			this.hScrollBar1.Size = new System.Drawing.Size(749, 17);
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
			this.vectShapes1.Location = new System.Drawing.Point(2, 2);
			this.vectShapes1.Name = "vectShapes1";
			this.vectShapes1.Size = new System.Drawing.Size(749, 323);
			this.vectShapes1.TabIndex = 41;
			this.vectShapes1.Zoom = 1F;
			
			// 
			// PhotovoltaicBoardForm
			// 
			this.BackColor = System.Drawing.Color.White;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(770, 345);
			this.Controls.Add(this.vectShapes1);
			this.Controls.Add(this.hScrollBar1);
			this.Controls.Add(this.vScrollBar1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "PhotovoltaicBoardForm";
			this.Text = "PhotovoltaicBoardForm";
			this.Load += new System.EventHandler(this.PhotovoltaicBoardForm_Load);
			this.ResumeLayout(false); 
			this.PerformLayout();
		}
		#endregion
	}
}
