/*
 * Hosts the photovoltaic drawing canvas between a vertical and a horizontal scroll bar in a
 * borderless form. Each scroll bar move reaches the canvas as a positive distance plus a direction
 * flag. The form also hands the canvas and its picture board to callers. The scroll bar, canvas
 * and form heights depend on whether the picture type is PhotovoltaicPipe.
 */
namespace WindowsApplication1
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using fennoVex;
	using fennoVex.drawPicture;
	using static fennoVex.Init;
	using WindowsApplication1.util;

	public class PhotovoltaicForm : Form
	{

		#region 变量

		/// <summary>
		/// The grid handed to the canvas; its row and column counts also set the scroll ranges when
		/// the form loads.
		/// </summary>
		private BlockNode[,] nodeTable;

		// 主绘图控件
        private vectShapes_photovoltaic vectShapes1;

		private VScrollBar vScrollBar1;
		private HScrollBar hScrollBar1;
		
		private System.ComponentModel.IContainer components = null;
		private PictureType pictureType;
		private int rows;
		private int cols;
        private int selectedProjectID;
        private Dictionary<string, string> vrfBoardInfo;
		#endregion

		/// <summary>
		/// Fields are set before InitializeComponent because it passes nodeTable, pictureType,
		/// vrfBoardInfo (the chosen panel: model, serial, parallel) and selectedProjectID to
		/// vectShapes_photovoltaic. nodeTable must not be null, since its dimensions are read first.
		/// </summary>
		public PhotovoltaicForm(BlockNode[,] nodeTable, PictureType pictureType, Dictionary<string, string> vrfBoardInfo, int projectID)
		{
            this.vrfBoardInfo = vrfBoardInfo;
            this.nodeTable = nodeTable;
			rows = nodeTable.GetLength(0);
			cols = nodeTable.GetLength(1);
            this.pictureType = pictureType;
            selectedProjectID = projectID;

			InitializeComponent();
			myInit();
		}

        //返回绘图控件
		public vectShapes_photovoltaic getVectShapes()
		{
			return vectShapes1;
		}

        //直接返回主绘图控件的PictureBox
        public drawPicture getPictureBoard()
        {
            return vectShapes1.getPictureBoard();
        }

		// 初始化
		private void myInit()// 初始化
		{
			// This subscription must follow InitializeComponent, because vectShapes1 only exists
			// from then on.
			vectShapes1.objectSelected += new ObjectSelected(this.OnObjectSelected);
		}

		//选中图形元素后，元素属性继续TextProperties窗口显示
		private void OnObjectSelected(Object sender, PropertyEventArgs e)
		{
            // 这个窗口不再需要拖动变色
		}

		private void PhotovoltaicForm_Load(object sender, System.EventArgs e)
		{
		    // The ranges are 4 per table row, plus one extra row vertically, and 4 per column. For
		    // example, a 3 by 5 table gives a vertical maximum of 16 and a horizontal maximum of
		    // 20.
		    vScrollBar1.Maximum = 4 * (this.rows + 1);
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
			// The distance is made positive, and the direction goes in the last argument: true
			// when the value fell (scrolling up), false when it rose. An unchanged value calls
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
			// This follows the vertical handler: true means the value fell (scrolling left) and
			// false means it rose; equal values do nothing.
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
			this.vectShapes1 = new WindowsApplication1.vectShapes_photovoltaic(this.vScrollBar1, this.hScrollBar1, this.nodeTable, this.pictureType, this.vrfBoardInfo, this.selectedProjectID);

			this.SuspendLayout();

			// 
			// vScrollBar1
			// 
			this.vScrollBar1.Location = new System.Drawing.Point(824, 8);
			this.vScrollBar1.Name = "vScrollBar1";
			if (this.pictureType == PictureType.PhotovoltaicPipe)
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
			this.hScrollBar1.Size = new System.Drawing.Size(812, 17);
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
			if (this.pictureType == PictureType.PhotovoltaicPipe)
			{
				this.vectShapes1.Size = new System.Drawing.Size(812, 514);
			}
			else
			{
				this.vectShapes1.Size = new System.Drawing.Size(812, 464);
			}
			this.vectShapes1.TabIndex = 41;
			this.vectShapes1.Zoom = 1F;
			
			
			
			// 
			// PhotovoltaicForm
			// 
			this.BackColor = System.Drawing.Color.White;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			if (this.pictureType == PictureType.PhotovoltaicPipe)
			{
				this.ClientSize = new System.Drawing.Size(850, 548);
			}
			else
			{
				this.ClientSize = new System.Drawing.Size(850, 483);
			}		
			this.Controls.Add(this.vectShapes1);
			this.Controls.Add(this.hScrollBar1);
			this.Controls.Add(this.vScrollBar1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "PhotovoltaicForm";
			this.Text = "PhotovoltaicForm";
			this.Load += new System.EventHandler(this.PhotovoltaicForm_Load);
			this.ResumeLayout(false); 
			this.PerformLayout();
		}
		#endregion
	}
}
