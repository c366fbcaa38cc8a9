/*
 * A thumb for resizing canvas items. When a drag starts, it reads the DesignerItem from its
 * DataContext and finds the item's visual parent if that is a DesignerCanvas. If not, the canvas
 * field is left null. The item and canvas are kept in fields for the drag handlers.
 */
using System;
using System.Windows.Controls.Primitives;
using WpfDrawing.Companont;
using System.Windows.Media;
using System.Windows;

namespace DiagramDesigner
{
	/// <summary>
	/// The ResizeThumb is used to resize a DesignerItem in the DesignerCanvas.
	/// </summary>
	[Serializable]
	public class ResizeThumb : Thumb
	{
		private DesignerItem designerItem;
		private DesignerCanvas designerCanvas;

		public ResizeThumb()
		{
			this.DragStarted += new DragStartedEventHandler(this.ResizeThumb_DragStarted);
			this.DragDelta += new DragDeltaEventHandler(this.ResizeThumb_DragDelta);
		}

		private void ResizeThumb_DragStarted(object sender, DragStartedEventArgs e)
		{
			this.designerItem = this.DataContext as DesignerItem;

			if (this.designerItem != null)
			{
				this.designerCanvas = VisualTreeHelper.GetParent(this.designerItem) as DesignerCanvas;

			}
		}

		private void ResizeThumb_DragDelta(object sender, DragDeltaEventArgs e)
		{
		}
	}
}
