/*
 * Adorner that overlays a FailedUnitChrome control on the adorned element. The chrome is its only
 * visual child. It gets the adorned element as its DataContext so its template can bind to it, and
 * it is stretched over the adorner's full arranged size.
 */
using System;
using System.Windows.Documents;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace VRFSelector.View.ViewCommon
{
    [Serializable]
    public class FailedUnitAdorner : Adorner
    {
        VisualCollection visuals;
        FailedUnitChrome chrome;
        protected override int VisualChildrenCount
        {
            get
            {
                return visuals.Count;
            }
        }

        public FailedUnitAdorner(UIElement Ele)
            : base(Ele)
        {
            chrome = new FailedUnitChrome();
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
