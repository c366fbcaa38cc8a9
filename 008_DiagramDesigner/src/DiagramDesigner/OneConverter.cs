/*
 * A single-outlet branch item, 80 by 30 in size. Its one connection point is at the middle of its
 * bottom edge.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VRFDrawing.IModel;

namespace DiagramDesigner
{
	/// <summary>
	/// OneConvert代表一个一通转换器
	/// </summary>
	[Serializable]
	public class OneConverter : DesignerItem ,IBranch
	{  
		/// <summary>
		/// An offset of 40 is half the width of 80, and 30 equals the height. For example, Left 10
		/// and Top 5 gives (50, 35).
		/// </summary>
		public Point PointOne
		{ 
			get 
			{
				//获取当前设备的X,Y
				double pointX = Canvas.GetLeft(this); double pointY = Canvas.GetTop(this);
				//定义返回值

				return new Point(pointX + 40, pointY + 30);
			}
		}
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="id">id</param>
		/// <param name="content">控件</param>
		public OneConverter(Guid id, FrameworkElement content)
		{
			// GroupId is what child items store as their GroupParentId.
			this.GroupId = id;
			this.IsGroup = true;
			this.Content = content;
			this.MyBorderTickness = new Thickness(0);
			this.Width = 80;
			this.Height = 30;
		}

	}
}
