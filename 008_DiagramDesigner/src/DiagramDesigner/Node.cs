/*
 * A header-pipe item. It is a plain ContentControl that carries the group fields itself, instead
 * of inheriting DesignerItem. It is always a group member and can act as a parent branch. Clicking
 * it applies the same selection rules as other items: Shift or Ctrl toggles the node, and a plain
 * click on an unselected node deselects the rest and selects it.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;
using System.Windows.Media;
using WpfDrawing.Companont;
using VRFDrawing.IModel;

namespace DiagramDesigner
{
	/// <summary>
	/// Node代表一个集管
	/// </summary>
	[Serializable]
	public class Node : ContentControl, IBaseItem ,IBranch
	{
        #region 属性
		/// <summary>
		/// Stored as the name string of a DirectionEnum value, not the enum itself. The default is
		/// Up.
		/// </summary>
		public static readonly DependencyProperty DirectionProperty =
		   DependencyProperty.Register("Direction", typeof(string),
			typeof(Node), new PropertyMetadata(DirectionEnum.Up.ToString()));
        public static readonly DependencyProperty IsSelectedProperty =
		  DependencyProperty.Register("IsSelected", typeof(Boolean),
		  typeof(Node), new PropertyMetadata(false));

		public string Direction
		{
			get { return (string)GetValue(DirectionProperty); }
			set { SetValue(DirectionProperty, value); }
		}
        
		/// <summary>
		/// The item joined straight to this node. Only the field is shown here.
		/// </summary>
		ContentControl relativeItem = null;
		/// <summary>
		/// 关联单元 转角屏直接连接的单元
		/// </summary>
		public ContentControl RelativeItem
		{
			get { return relativeItem; }
			set { relativeItem = value; }
		}
        /// <summary>
        /// Backed by a dependency property, so styles and bindings can react to selection.
        /// </summary>
        public bool IsSelected
        {
            get { return (Boolean)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }
        /// <summary>
        /// Child items name this node as their parent by setting GroupParentId to this value.
        /// </summary>
        public Guid GroupId { get => groupId; set => groupId = value; }
        public bool IsGroup { get => isGroup; set => isGroup = value; }
        public Guid GroupParentId { get => groupParentId; set => groupParentId = value; }
         #endregion       
		/// <summary>
		/// Handles the click on the preview (tunnelling) pass, before child controls see it.
		/// </summary>
		protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
		{
			base.OnPreviewMouseDown(e);
			DesignerCanvas designer = VisualTreeHelper.GetParent(this) as DesignerCanvas;
			if (designer != null)
			{
				// Either Shift or Ctrl turns on toggle mode.
				if ((Keyboard.Modifiers & (ModifierKeys.Shift | ModifierKeys.Control)) != ModifierKeys.None)
				{
					this.IsSelected = !this.IsSelected;
				}
				else
				{
					// A plain click on a node that is already selected keeps the whole selection,
					// so a multi-item drag can start from it.
					if (!this.IsSelected)
					{
						designer.DeselectAll();
						this.IsSelected = true;
					}
				}
				this.Focus();
			}
			// The event is left unhandled so that the click keeps routing.
			e.Handled = false;
		}
		/// <summary>
		/// All three start empty or false. The constructor then sets isGroup to true.
		/// </summary>
		Guid groupId = Guid.Empty;bool isGroup = false;Guid groupParentId = Guid.Empty;
		/// <summary>
		/// Makes the node take its default template from a style keyed on the Node type.
		/// </summary>
		static Node()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(Node), new FrameworkPropertyMetadata(typeof(Node)));
		}
		/// <summary>
		/// IsGroup is true from the start, so a drag treats the node as part of its tree.
		/// </summary>
		public Node()
		{
			this.IsGroup = true;
		}
	}
}
