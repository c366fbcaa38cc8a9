using System;
using System.Windows.Controls;
using System.Windows;

namespace DiagramDesigner
{
	/// <summary>
	/// The control for a toolBoxDragging item
	/// </summary>
	[Serializable]
	public class ToolboxItem : ContentControl
	{
		/// <summary>
		/// 开始位置
		/// </summary>
		private Nullable<Point> dragStartPoint = null;

		static ToolboxItem()
		{
			// The default style is looked up by the ToolboxItem type.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(ToolboxItem), new FrameworkPropertyMetadata(typeof(ToolboxItem)));
		}
		/// <summary>
		/// 当鼠标按键按下激发
		/// </summary>
		protected override void OnPreviewMouseDown(System.Windows.Input.MouseButtonEventArgs e)
		{
			base.OnPreviewMouseDown(e);

			// The press point is stored relative to this item, so later moves are compared in the
			// same coordinates.
			this.dragStartPoint = new Point?(e.GetPosition(this));
		}
		/// <summary>
		/// 当移动激发事件
		/// </summary>
		protected override void OnMouseMove(System.Windows.Input.MouseEventArgs e)
		{
			base.OnMouseMove(e); // Just in case anything in the framework wants to catch this event
			// This clears the start point once the left button is up, so moving without a press
			// never starts a drag.
			if (e.LeftButton != System.Windows.Input.MouseButtonState.Pressed)
			{	//如果拖拽状态不为按下，置空开始位置
				this.dragStartPoint = null;
			}
			if (this.dragStartPoint.HasValue)
			{
				// Only drag when user moved the mouse by a reasonable amount，获取当前拖拽点
				Point currentPosition = e.GetPosition(this);

				// A drag begins only after movement on either axis reaches the system drag
				// threshold.
				if (Math.Abs(currentPosition.X - dragStartPoint.Value.X) >= SystemParameters.MinimumHorizontalDragDistance ||
					Math.Abs(currentPosition.Y - dragStartPoint.Value.Y) >= SystemParameters.MinimumVerticalDragDistance)
				{
					string serializedObject = null;

					//序列化对象
					serializedObject = System.Windows.Markup.XamlWriter.Save(this.Content);

					//生成一个拖拽对象，指向转换好的字符串对象
					DataObject data = new DataObject("DESIGNER_ITEM", serializedObject);

					if (data != null)
					{ //开始拖拽控件
						// DoDragDrop does not return until the drop finishes or is cancelled.
						DragDrop.DoDragDrop(this, data, DragDropEffects.Copy);
					}
				}

				e.Handled = true;
			}
		}
	}
}
