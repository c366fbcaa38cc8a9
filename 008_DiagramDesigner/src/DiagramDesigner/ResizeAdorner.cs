/*
 * Overlays a ResizeChrome on a designer item through WPF's adorner layer and points the chrome at
 * that item so its style can act on it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Documents;

namespace DiagramDesigner
{
    /// <summary>
    /// Adorner that hosts the resize chrome for a designer item
    /// </summary>
    [Serializable]
    public class ResizeAdorner : Adorner
    {
        /// <summary>
        /// Holds the chrome as the only visual child, which VisualChildrenCount and GetVisualChild
        /// read from.
        /// </summary>
        private VisualCollection visuals;
        private ResizeChrome chrome;

        protected override int VisualChildrenCount
        {
            get { return visuals.Count; }
        }

        public ResizeAdorner(ContentControl designerItem)
            : base(designerItem)
        {
            chrome = new ResizeChrome();
            // Making this adorner the collection's parent puts the chrome into the visual tree.
            visuals = new VisualCollection(this);
            visuals.Add(chrome);

            // Lets the chrome's template bind to the adorned item.
            chrome.DataContext = designerItem;
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            chrome.Arrange(new Rect(arrangeBounds));
            return arrangeBounds;
        }

        protected override Visual GetVisualChild(int index)
        {
            return visuals[index];
        }
    }
}
