using System;
using System.Windows;
using System.Windows.Controls;

namespace DiagramDesigner
{
    /// <summary>
    /// Control whose default style provides the resizing chrome of a control
    /// </summary>
    [Serializable]
    public class ResizeChrome : Control
    {
        static ResizeChrome()
        {
            // Uses the default style keyed to this type, not the Control base style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ResizeChrome), new FrameworkPropertyMetadata(typeof(ResizeChrome)));
        }
    }
}
