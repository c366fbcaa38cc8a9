/*
 * Drags DesignerItems around the canvas, together with every item grouped with them. At drag start
 * it builds the list of items to move: each ungrouped selected item, plus every grouped item's
 * whole tree, found by walking up GroupParentId to the root and then collecting everything under
 * it. During the drag the list moves by the mouse change, held so that no item goes past 0. On
 * release the list is snapped to the grid cell of the dragged item. If the selection spans at most
 * one tree, the item is attached to an indoor unit found in that same cell.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls.Primitives;
using WpfDrawing.Companont;
using System.Windows.Media;
using System.Windows.Controls;

namespace DiagramDesigner
{
	/// <summary>
	/// The MoveThumb is used for moving a DesignerItem around the DesignerCanvas.
	/// </summary>
	[Serializable]
	public class MoveThumb : Thumb
	{
		private DesignerItem designerItem;
		private DesignerCanvas designerCanvas;

		/// <summary>
		/// The three handlers share the item, canvas and lists set up in DragStarted. They rely on
		/// DragStarted running first for each drag.
		/// </summary>
		public MoveThumb()
		{
			DragStarted += MoveThumb_DragStarted;
			DragDelta += new DragDeltaEventHandler(this.MoveThumb_DragDelta);
			DragCompleted += MoveThumb_DragCompleted;
		}

		/// <summary>
		/// The items moved by this drag, rebuilt at each drag start and handed to the canvas as
		/// AllSelectItems.
		/// </summary>
		private List<IBaseItem> SelectedItems = new List<IBaseItem>();
		/// <summary>
		/// Distinct tree roots reached from the grouped selected items. This keeps a tree from
		/// being collected twice.
		/// </summary>
		private List<IBaseItem> SelectEndNodes = new List<IBaseItem>();
		/// <summary>
		/// The dragged item's Left and Top before the drag. They are passed to ItemFactory when the
		/// item is joined to another unit.
		/// </summary>
		private double[] orginGrid = new double[2];
		/// <summary>
        /// 鼠标拖拽开始事件
        /// </summary>
		void MoveThumb_DragStarted(object sender, DragStartedEventArgs e)
		{
			this.designerItem = this.DataContext as DesignerItem;
			SelectedItems.Clear(); SelectEndNodes.Clear();
			IBaseItem l = null;
			if (this.designerItem != null)
			{
				this.designerCanvas = VisualTreeHelper.GetParent(this.designerItem) as DesignerCanvas;
				// Saved before anything moves, so it holds the position at the start of the drag.
				this.orginGrid[0] = Canvas.GetLeft(this.designerItem); this.orginGrid[1] = Canvas.GetTop(this.designerItem);

				var fe = (from t in designerCanvas.SelectedItems.OfType<DesignerItem>() select t).ToList();
				// Ungrouped items are moved one by one. Grouped items are handled through their
				// tree root below.
				var sel = (from t in fe where !t.IsGroup select t).ToList();

				var allSel=from t in fe where t.IsGroup select t;
				foreach (var a in allSel.ToList())
				{ 
					// l is declared outside the loop and is not reset between iterations.
					GetEndNode(a,ref l);
					if (l != null)
					{ 
					    // Two selected items in the same tree reach the same root. Only the first
					    // one collects the tree.
					    if(!SelectEndNodes.Contains(l)) 
						{ SelectEndNodes.Add(l); GetAllSelectItems(l);}
					}
				}

				SelectedItems.AddRange(sel);
				// The canvas now shares this list object.
				this.designerCanvas.AllSelectItems = SelectedItems;
			}
		}
        /// <summary>
        /// Follows GroupParentId upward through the canvas's IBranch children until it reaches an
        /// item whose GroupParentId is empty. For example, a unit under branch A, where A is under
        /// branch B and B has no parent, ends at B. If no branch matches, endNode is left as it
        /// was.
        /// </summary>
        private void GetEndNode(IBaseItem item, ref IBaseItem endNode)
        {
            if (item.GroupParentId == Guid.Empty)
            {
                //获取末端节点
                endNode = item;
            }
            else
            {
                foreach (IBaseItem t in designerCanvas.Children.OfType<VRFDrawing.IModel.IBranch>())
                {
                    if (item.GroupParentId == t.GroupId)
                    {
                        endNode = t;
                        GetEndNode(t, ref endNode);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// 获取当前分歧管下的所有单元
        /// </summary>
        private void GetAllSelectItems(IBaseItem node)
        {
            // The node is added before its children, so a branch appears before the items under
            // it.
            SelectedItems.Add(node);
            foreach (var t in designerCanvas.Children.OfType<IBaseItem>())
            { 
                 // Finds the direct children by checking every canvas child. Each branch visited
                 // costs one full pass over the children.
                 if(t.GroupParentId==node.GroupId) 
				 {
                    // The recursive call adds the branch itself, so it is not added again here.
                    if (t is VRFDrawing.IModel.IBranch) 
					{
                        GetAllSelectItems(t);
                    }
                    else
                    {
                        SelectedItems.Add(t);
                    }
                 }
            }
        }
		/// <summary>
        /// 鼠标拖拽事件
        /// </summary>
		void MoveThumb_DragDelta(object sender, DragDeltaEventArgs e)
		{
			// Nothing is moved unless the thumb's item is selected and DragStarted found its
			// canvas.
			if (this.designerItem != null && this.designerCanvas != null && this.designerItem.IsSelected)
			{
				// Every moved item but a connector is measured, so the nearest one to the edge sets the clamp.
				double minLeft = double.MaxValue;
				double minTop = double.MaxValue;
				foreach (IBaseItem item in SelectedItems)
				{
					// A connector sits at 0,0 with its path in canvas coordinates, so its Left and
					// Top do not show where it lies.
					if (item is Connector) continue;
					// Any entry here that is not a ContentControl makes this cast throw.
					ContentControl o = (ContentControl)item;
					minLeft = Math.Min(Canvas.GetLeft(o), minLeft);
                    minTop = Math.Min(Canvas.GetTop(o), minTop);
				}

				// The change is clamped so that the nearest item stops at 0. For example, minLeft 10 with a
				// change of -25 moves by -10.
				double deltaHorizontal = Math.Max(-minLeft, e.HorizontalChange);
				// The change may be positive without limit. Only moves toward negative Left or Top
				// are held back.
				double deltaVertical = Math.Max(-minTop, e.VerticalChange);

				// Connectors are moved by the same change too, even though they were left out of
				// the limit above.
				foreach (IBaseItem item in SelectedItems)
				{
					ContentControl o = (ContentControl)item;
					Canvas.SetLeft(o, Canvas.GetLeft(o) + deltaHorizontal);
					Canvas.SetTop(o, Canvas.GetTop(o) + deltaVertical);
				}
								
				// Asks the canvas to measure its children again after the positions change.
				this.designerCanvas.InvalidateMeasure();
				e.Handled = true;
			}
		}

		//拖动完成后，需求将相递进行修改
		void MoveThumb_DragCompleted(object sender, DragCompletedEventArgs e)
		{
			// Holds the x and y shift that takes the dragged item to its snapped spot.
			double[] inchOne = new double[2];
			//临时格位置
			double left = Canvas.GetLeft(this.designerItem);
			double top = Canvas.GetTop(this.designerItem);
			// The column and row of the grid cell that the item now lies in.
			int[] sel = GridHelper.GetItemPostion(designerItem);
			double sx = 0.0, sy = 0.0;
			// A cell is 120 wide and 70 high. The x inset is 20 for FourPipe, 40 for EightPipe and
			// 30 otherwise, and the y inset is always 20. For example, cell (2, 1) for a plain
			// item gives (270, 90).
			if (designerItem is FourPipe)
			{
				sx = sel[0] * 120 + 20;
				sy = sel[1] * 70 + 20;
			}
			else if (designerItem is EightPipe) { sx = sel[0] * 120 + 40; sy = sel[1] * 70 + 20; }
			else { sx = sel[0] * 120 + 30; sy = sel[1] * 70 + 20; }
			//原格位置
			inchOne[0] = sx - left; inchOne[1] = sy - top;
			// Every collected item is shifted by the dragged item's snap offset, so each tree
			// keeps its shape.
			foreach(ContentControl con in this.SelectedItems)
			{
				left = Canvas.GetLeft(con);top = Canvas.GetTop(con);
				Canvas.SetLeft(con, inchOne[0] + left); Canvas.SetTop(con, inchOne[1] + top);
			}
			//设置该设备父Id
			if (SelectedItems.Count < 0 || SelectEndNodes.Count>1) return;
			// Attaching is only tried when the drag took in at most one tree.
			IBaseItem sItem = designerItem;
			int[] sPosition = GridHelper.GetItemPostion(sItem);
			foreach (var t in this.designerCanvas.Children.OfType<Indoor>())
			{
				var ic = t;
				// Skips the dragged item if it is itself an Indoor.
				if ((object)ic == sItem) continue;
				int[] position = GridHelper.GetItemPostion(ic);
				if (sPosition[0] == position[0] && sPosition[1] == position[1])
				{
					// An empty placeholder in the cell is replaced: an item not yet in a group
					// takes over the placeholder's parent, and the placeholder is removed.
					if (ic.IsEmpty)
					{
						if (!sItem.IsGroup)
						{
							// A grouped item keeps its own parent, and the placeholder stays.
							sItem.GroupParentId = ic.GroupParentId;
							sItem.IsGroup = true;
							designerCanvas.Children.Remove(ic);
						}
					}
					else
					{
						// A real unit in the cell is joined to the dragged item by ItemFactory. It
						// is given the start position saved in orginGrid.
						ItemFactory factory = ItemFactory.CreateInstance(designerCanvas, orginGrid);
						factory.ConnectItem(sItem, ic);
					}
					// Only the first Indoor found in the cell is used.
					break;
				}
			}
		}
	}
}
