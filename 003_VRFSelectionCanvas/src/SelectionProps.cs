/*
 * Defines an attached bool property that, when set to true on a FrameworkElement, hooks its
 * PreviewMouseDown so a left click updates selection on the element's
 * SelectableDesignerItemViewModelBase DataContext. A click with Ctrl toggles the item, and Shift
 * alone does nothing. A plain click on an unselected item clears the parent's selection first,
 * including children of selected diagrams, and then selects that item.
 */
using System.Windows;
using System.Windows.Input;

namespace VRFSelectionCanvas
{
    public static class SelectionProps
    {
        /// <summary>
        /// The default is false, and the callback attaches or detaches the mouse handler whenever
        /// the value changes.
        /// </summary>
        public static readonly DependencyProperty EnabledForSelectionProperty =
            DependencyProperty.RegisterAttached("EnabledForSelection", typeof(bool), typeof(SelectionProps), new FrameworkPropertyMetadata(false, new PropertyChangedCallback(OnEnabledForSelectionChanged)));

        public static bool GetEnabledForSelection(DependencyObject d)
        {
            return (bool)d.GetValue(EnabledForSelectionProperty);
        }

        public static void SetEnabledForSelection(DependencyObject d, bool value)
        {
            d.SetValue(EnabledForSelectionProperty, value);
        }

        private static void OnEnabledForSelectionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The direct cast throws if the property is set on an element that is not a
            // FrameworkElement.
            FrameworkElement fe = (FrameworkElement)d;
            // The changed callback runs only when the value actually changes, so each
            // false-to-true change adds the handler once and each true-to-false change removes it.
            if ((bool)e.NewValue)
                fe.PreviewMouseDown += Fe_PreviewMouseDown;
            else
                fe.PreviewMouseDown -= Fe_PreviewMouseDown;
        }

        /// <summary>
        /// 选择模型实体的鼠标按下事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        static void Fe_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                //清除其他选择
                if (((FrameworkElement)sender).DataContext is SelectableDesignerItemViewModelBase)
                {
                    SelectableDesignerItemViewModelBase item =
                        ((FrameworkElement)sender).DataContext as SelectableDesignerItemViewModelBase;

                    // Ctrl or Shift takes this branch, but only Ctrl toggles, so Ctrl+Shift
                    // toggles and Shift alone leaves the selection as it is.
                    if ((Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) != 0)
                    {
                        if ((Keyboard.Modifiers & ModifierKeys.Control) != 0)
                            item.IsSelected = !item.IsSelected;
                    }
                    else
                    {
                        // A plain click on an item that is already selected leaves the whole
                        // current selection unchanged.
                        if (item.IsSelected == false)
                        {
                            foreach (SelectableDesignerItemViewModelBase selectedItem in item.Parent.SelectedItems)
                            {
                                // A selected diagram also has each item inside it deselected, so
                                // no nested selection stays behind.
                                if (selectedItem is IDiagramViewModel)
                                {
                                    IDiagramViewModel dvm = (IDiagramViewModel)selectedItem;
                                    foreach (SelectableDesignerItemViewModelBase ditem in dvm.Items)
                                    {
                                        ditem.IsSelected = false;
                                    }
                                }
                                // When the clicked item's parent is itself a selectable item, that
                                // parent is deselected as well.
                                if (item.Parent is SelectableDesignerItemViewModelBase)
                                {
                                    SelectableDesignerItemViewModelBase itemdiagram = (SelectableDesignerItemViewModelBase)item.Parent;
                                    itemdiagram.IsSelected = false;
                                }
                                selectedItem.IsSelected = false;
                            }

                            // A clicked diagram starts with none of its own children selected.
                            if(item is IDiagramViewModel)
                            {
                                IDiagramViewModel diagram = (IDiagramViewModel)item;
                                foreach(SelectableDesignerItemViewModelBase firstdiagramitem in diagram.Items)
                                {
                                    firstdiagramitem.IsSelected = false;
                                }
                            }
                            // The collection is cleared only after every entry has been
                            // deselected, and the clicked item then becomes the single selection.
                            item.Parent.SelectedItems.Clear();
                            item.IsSelected = true;
                        }
                    }
                }
            }
        }
    }
}
