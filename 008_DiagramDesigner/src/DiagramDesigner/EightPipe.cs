/*
 * Eight connection points for an item placed on a canvas. Each point is worked out from the item's
 * current Canvas Left and Top, so the points follow the item when it is moved. The points are 30
 * below the top and step across at 22, 41, 61, 80, 100, 119, 139 and 158 from the left.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VRFDrawing.IModel;

namespace DiagramDesigner
{
	/// <summary>
	/// EightPipe代表一个八通转换器
	/// </summary>
	[Serializable]
	public class EightPipe : DesignerItem,IBranch
	{  
		/// <summary>
		/// Leftmost point. For example, an item at Left 100 and Top 50 gives (122, 80).
		/// Canvas.GetLeft is NaN until Left is set, so the point is NaN until then.
		/// </summary>
		public Point PointOne
		{
			get
			{
				//获取当前设备的X,Y
				double pointX = Canvas.GetLeft(this); double pointY = Canvas.GetTop(this);
				//定义返回值
				return new Point(pointX + 22, pointY + 30);
			}
		}
		public Point PointTwo
		{
			get
			{
				//获取当前设备的X,Y
				double pointX = Canvas.GetLeft(this); double pointY = Canvas.GetTop(this);
				//定义返回值
				return new Point(pointX + 41, pointY + 30);
			}
		}
		/// <summary>
		/// The spacing between points alternates between 19 and 20 (22, 41, 61, 80, ...). Keep it
		/// in step with the item's drawn content.
		/// </summary>
		public Point PointThree
		{
			get
			{
				//获取当前设备的X,Y
				double pointX = Canvas.GetLeft(this); double pointY = Canvas.GetTop(this);
				//定义返回值
				return new Point(pointX + 61, pointY + 30);
			}
		}
		public Point PointFour
		{
			get
			{
				//获取当前设备的X,Y
				double pointX = Canvas.GetLeft(this); double pointY = Canvas.GetTop(this);
				//定义返回值
				return new Point(pointX + 80, pointY + 30);
			}
		}
		public Point PointFive
		{
			get
			{
				//获取当前设备的X,Y
				double pointX = Canvas.GetLeft(this); double pointY = Canvas.GetTop(this);
				//定义返回值
				return new Point(pointX + 100, pointY + 30);
			}
		}
		public Point PointSix
		{
			get
			{
				//获取当前设备的X,Y
				double pointX = Canvas.GetLeft(this); double pointY = Canvas.GetTop(this);
				//定义返回值
				return new Point(pointX + 119, pointY + 30);
			}
		}
		public Point PointSeven
		{
			get
			{
				//获取当前设备的X,Y
				double pointX = Canvas.GetLeft(this); double pointY = Canvas.GetTop(this);
				//定义返回值
				return new Point(pointX + 139, pointY + 30);
			}
		}
		/// <summary>
		/// Rightmost point, at 158 from the left edge.
		/// </summary>
		public Point PointEight
		{
			get
			{
				//获取当前设备的X,Y
				double pointX = Canvas.GetLeft(this); double pointY = Canvas.GetTop(this);
				//定义返回值
				return new Point(pointX + 158, pointY + 30);
			}
		}
	}
}
