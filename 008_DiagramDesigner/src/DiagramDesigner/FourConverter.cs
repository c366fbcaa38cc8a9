/*
 * A four-way branch item, 80 by 30 in size, that other items can hang under by group id. Its four
 * connection points sit on the bottom edge at 19, 36, 54 and 71 from the left.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VRFDrawing.IModel;

namespace DiagramDesigner
{
	/// <summary>
	/// fourConvert代表一个四通转换器
	/// （3 4）->1 2
	/// </summary>
	[Serializable]
	public class FourConverter : DesignerItem,IBranch
	{  //四通有计算摆放点的四个方法
		/// <summary>
		/// The offset of 30 equals the Height set in the constructor, so each point lies on the
		/// bottom edge.
		/// </summary>
		public Point PointOne
		{ 
			get 
			{
				//获取当前设备的X,Y
				double pointX = Canvas.GetLeft(this); double pointY = Canvas.GetTop(this);
				//定义返回值
				return new Point(pointX + 19, pointY + 30);
			}
		}
		public Point PointTwo
		{
			get
			{
				//获取当前设备的X,Y
				double pointX = Canvas.GetLeft(this); double pointY = Canvas.GetTop(this);
				//定义返回值
				return new Point(pointX + 36, pointY + 30);
			}
		}
		public Point PointThree
		{
			get
			{
				//获取当前设备的X,Y
				double pointX = Canvas.GetLeft(this); double pointY = Canvas.GetTop(this);
				//定义返回值
				return new Point(pointX + 54, pointY + 30);
			}
		}
		public Point PointFour
		{
			get
			{
				//获取当前设备的X,Y
				double pointX = Canvas.GetLeft(this); double pointY = Canvas.GetTop(this);
				//定义返回值
				return new Point(pointX + 71, pointY + 30);
			}
		}
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="id">id</param>
		/// <param name="content">控件</param>
		public FourConverter(Guid id, FrameworkElement content)
		{
			// Child items point at this converter by setting their GroupParentId to this GroupId.
			// IsGroup makes a drag move the whole tree instead of this item alone.
			this.GroupId = id;this.IsGroup = true;
			this.Content = content;
			this.MyBorderTickness = new Thickness(0);//边框
			
			// The point offsets above assume this 80 by 30 size.
			this.Width = 80;
			this.Height = 30;
		}

	}
}
