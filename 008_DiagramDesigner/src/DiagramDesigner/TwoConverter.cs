/*
 * A two-outlet branch item, 80 by 30 in size. Its two connection points sit on the bottom edge at
 * 19 and 61 from the left. Both points are worked out from the current Canvas position, so they
 * follow the item.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VRFDrawing.IModel;

namespace DiagramDesigner
{
	/// <summary>
	/// TwoConvert代表一个二通转换器
	/// 1 2 ->一部分
	/// </summary>
	[Serializable]
	public class TwoConverter : DesignerItem ,IBranch
	{  
		/// <summary>
		/// Left outlet. For example, Left 100 and Top 40 gives (119, 70).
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
		
		/// <summary>
		/// Right outlet, mirroring PointOne about the middle of the 80 width (19 from each side).
		/// </summary>
		public Point PointTwo
		{
			get 
			{
				double pointX = Canvas.GetLeft(this); double pointY = Canvas.GetTop(this);

				return new Point(pointX + 61, pointY + 30); 
			}
		}
		/// <summary>
		/// 初始化一个二通转换器
		/// </summary>
		/// <param name="id">Id</param>
		/// <param name="content">内容控件</param>
		public TwoConverter(Guid id, FrameworkElement content)
		{
			// Items under this converter store this id as their GroupParentId. IsGroup makes a
			// drag move it with its tree.
			this.GroupId = id;
			this.IsGroup = true;
			
			this.Content = content;
			this.MyBorderTickness = new Thickness(0);
			this.Width = 80;
			this.Height = 30;
		}
	}
}
