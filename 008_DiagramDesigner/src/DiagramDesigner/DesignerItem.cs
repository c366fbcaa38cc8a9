/*
 * A templated, selectable diagram item that sits on a DesignerCanvas and carries group ids plus
 * border and padding thicknesses for group display. A static constructor registers its dependency
 * properties, among them an attached MoveThumbTemplate that the item's content element can carry.
 * Once loaded, the item finds PART_ContentPresenter and PART_MoveThumb in its own template. If the
 * presenter's first visual child has a MoveThumbTemplate, that template replaces the thumb's, so
 * content can supply its own drag handle. A preview mouse press updates IsSelected, clearing the
 * canvas selection on a plain click.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace DiagramDesigner
{
    [Serializable]
    public class DesignerItem : ContentControl, WpfDrawing.Companont.IBaseItem
    {
        #region 属性
        /// <summary>
        /// Attached rather than regular, so it is set on the content element placed inside the item
        /// and read from there in DesignerItem_Loaded.
        /// </summary>
        public static readonly DependencyProperty MoveThumbTemplateProperty;
        public static readonly DependencyProperty IsSelectedProperty;
       
        /// <summary>
        /// Defaults to Thickness(0) and, like the padding, is a dependency property so a template
        /// can bind group borders to it.
        /// </summary>
        public static readonly DependencyProperty MyBorderTicknessProperty;

        public static readonly DependencyProperty MyPaddingTicknessProperty;
  


        /// <summary>
        /// 是否被选中
        /// </summary>
        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        #region 分组

        /// <summary>
        /// 分组id
        /// </summary>
        public Guid GroupId
        {
            get;set;
        }

        /// <summary>
        /// 是否为一组
        /// </summary>
        public bool IsGroup
        {
            get; set;
        }

        /// <summary>
        /// 所属组
        /// </summary>
        public Guid GroupParentId { get; set; }

        /// <summary>
        /// 组边框厚度
        /// </summary>
        public Thickness MyBorderTickness
        {
            get { return (Thickness)GetValue(MyBorderTicknessProperty); }
            set { SetValue(MyBorderTicknessProperty, value); }
        }

        /// <summary>
        /// 组边距
        /// </summary>
        public Thickness MyPaddingTickness
        {
            get { return (Thickness)GetValue(MyPaddingTicknessProperty); }
            set { SetValue(MyPaddingTicknessProperty, value); }
        }

        #endregion






        #endregion

        #region 方法
        public static ControlTemplate GetMoveThumbTemplate(UIElement element)
        {
            return (ControlTemplate)element.GetValue(MoveThumbTemplateProperty);
        }

        public static void SetMoveThumbTemplate(UIElement element, ControlTemplate value)
        {
            element.SetValue(MoveThumbTemplateProperty, value);
        }
        #endregion

        /// <summary>
        /// The dependency property fields are readonly statics, so they can only be assigned here,
        /// before any instance is created.
        /// </summary>
        static DesignerItem()
        {
            // Registered without metadata, so its default is null; content that never sets it
            // leaves the thumb's template unchanged.
            MoveThumbTemplateProperty = DependencyProperty.RegisterAttached("MoveThumbTemplate", typeof(System.Windows.Controls.ControlTemplate), typeof(DesignerItem));
            IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(DesignerItem), new FrameworkPropertyMetadata(false));
            MyBorderTicknessProperty = DependencyProperty.Register("MyBorderTickness", typeof(Thickness), typeof(DesignerItem), new PropertyMetadata(new Thickness(0)));
            MyPaddingTicknessProperty = DependencyProperty.Register("MyPaddingTickness", typeof(Thickness), typeof(DesignerItem), new PropertyMetadata(new Thickness(0)));
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(DesignerItem), new FrameworkPropertyMetadata(typeof(DesignerItem)));
            
        }

        public DesignerItem()
        {
            // Template parts exist only after the template is applied, so the thumb lookup waits
            // for Loaded instead of running in the constructor.
            this.Loaded += new RoutedEventHandler(DesignerItem_Loaded);
        }

        /// <summary>
        /// 鼠标点击了这个设备
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDown(e);

            // Only a direct DesignerCanvas parent triggers selection changes; otherwise the press
            // is passed on untouched.
            DesignerCanvas designer = VisualTreeHelper.GetParent(this) as DesignerCanvas;

            // update selection
            if (designer != null)
            {
                // Ctrl or Shift toggles just this item; a plain press on an unselected item
                // deselects all others first and leaves an existing selection alone otherwise.
                if ((Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) != 0)
                    this.IsSelected = !this.IsSelected;
                else
                {
                    //没有被点击过，就点击
                    if (!this.IsSelected)
                    {
                        designer.DeselectAll();                        
                        this.IsSelected = true;
                    }
                }
                this.Focus();
                
            }


            // Not marking the event handled lets the move thumb and other inner elements still get
            // the press.
            e.Handled = false;
        }

        private void DesignerItem_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.Template != null)
            {
                // FindName searches this template's namescope with the item as templated parent; a
                // missing part or wrong type yields null, and the method then does nothing.
                ContentPresenter contentPresenter = this.Template.FindName("PART_ContentPresenter", this) as ContentPresenter;
                MoveThumb moveThumb = this.Template.FindName("PART_MoveThumb", this) as MoveThumb;

                if (contentPresenter != null && moveThumb != null)
                {
                    //此内容表示
                    UIElement element = VisualTreeHelper.GetChild(contentPresenter, 0) as UIElement;
                    // Only the presenter's first visual child is examined, and a child that is not
                    // a UIElement is skipped.
                    if (element != null)
                    {
                        ControlTemplate template = GetMoveThumbTemplate(element);
                        if (template != null)
                        {
                            // Overrides whatever template the thumb got from the item's own style.
                            moveThumb.Template = template;
                        }
                    }
                }
            }
        }
    }
}
