/*
 * Adorner that overlays a SelectedChrome control on the adorned element, built the same way as
 * FailedUnitAdorner. The chrome is its only visual child. It receives the adorned element as
 * DataContext for its template's bindings and is arranged to fill the adorner's whole arranged
 * size.
 */
using System;
using System.Windows.Documents;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace VRFSelector.View.ViewCommon
{
    [Serializable]
    public class SelectedAdorner : Adorner
    {
        VisualCollection visuals;
        SelectedChrome chrome; 
        protected override int VisualChildrenCount
        {
            get
            {
                return visuals.Count;
            }
        }

        public SelectedAdorner(UIElement Ele) : base(Ele) 
        {
            chrome = new SelectedChrome();
            visuals = new VisualCollection(this);
            visuals.Add(chrome);
            chrome.DataContext = Ele;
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
