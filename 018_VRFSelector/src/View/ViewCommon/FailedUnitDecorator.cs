/*
 * Two controls, FailedUnitDecorator and SelectedDecorator, show or hide an adorner on their visual
 * parent according to a ShowDecorator flag; they differ only in creating a FailedUnitAdorner or a
 * SelectedAdorner. Setting the flag true builds the adorner on first use and adds it to the
 * adorner layer; later it only makes the adorner visible again. Setting the flag false hides the
 * adorner without removing it. Unloading removes the adorner from its layer and forgets it, and a
 * later Loaded recreates it if the flag is still true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Documents;

namespace VRFSelector.View.ViewCommon
{
     //A decorator is just a style control that has an optional Adorner
    [Serializable]
    public class FailedUnitDecorator : Control
    {
        /// <summary>
        /// Created lazily by ShowAdorner; null until then and again after unloading.
        /// </summary>
        Adorner adorner;

        /// <summary>
        /// Defaults to false. Each change is routed to ShowAdorner or HideAdorner through the
        /// callback.
        /// </summary>
        public static readonly DependencyProperty ShowDecoratorProperty =
         DependencyProperty.Register("ShowDecorator", typeof(bool), typeof(FailedUnitDecorator),
         new FrameworkPropertyMetadata(false,
           new PropertyChangedCallback(ShowDecoratorProperty_Changed)));
        public bool ShowDecorator
        {
            get
            {
                return (bool)GetValue(ShowDecoratorProperty);
            }
            set
            {
                SetValue(ShowDecoratorProperty, value);
            }
        }
        public FailedUnitDecorator()
        {
            Unloaded += SelectedDecorator_Unloaded;
            // Puts the adorner back when this control returns to the tree.
            Loaded += FailedUnitDecorator_Loaded;
        }
        void FailedUnitDecorator_Loaded(object sender, RoutedEventArgs e)
        {
            if (ShowDecorator)
                ShowAdorner();
        }
        //Hides the adorner
        void HideAdorner()
        {
            // Hidden, not removed, so showing it again reuses the same adorner instance.
            if (null != adorner)
                adorner.Visibility = Visibility.Hidden;
        }
        //Shows the adorner
        void ShowAdorner()
        {
            if (null == adorner)
            {
                //Get the adorner layer
                var layer = AdornerLayer.GetAdornerLayer(this);
                if (null != layer)
                {
                    // The adorner goes on the control's visual parent, not on the control itself,
                    // so the chrome covers the parent's area.
                    UIElement fe = VisualTreeHelper.GetParent(this) as UIElement;
                    adorner = new FailedUnitAdorner(fe);
                    layer.Add(adorner);
                    if (ShowDecorator)
                    {
                        adorner.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        adorner.Visibility = Visibility.Hidden;
                    }
                }
            }
            else
            {
                adorner.Visibility = Visibility.Visible;
            }
        }
        //Remove the adorner
        void SelectedDecorator_Unloaded(object sender, RoutedEventArgs e)
        {
            if (null != adorner)
            {
                //Get the adorner layer from the UIElement
                var layer = AdornerLayer.GetAdornerLayer(this);
                if (null != layer)
                {
                    //Remove the adorner from the adorner layer
                    layer.Remove(adorner);
                }
                // Clearing the field makes the next ShowAdorner build a fresh adorner on whatever
                // parent the control has at that time.
                adorner = null;
            }
        }
        static void ShowDecoratorProperty_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The cast holds because the property is registered for this type.
            var decorator = (FailedUnitDecorator)d;
            bool showDecorator = (bool)e.NewValue;
            if (showDecorator)
            {
                decorator.ShowAdorner();
            }
            else
            {
                decorator.HideAdorner();
            }
        }
    }
    /// <summary>
    /// Same show, hide and cleanup logic as FailedUnitDecorator, but it builds a SelectedAdorner.
    /// </summary>
    [Serializable]
    public class SelectedDecorator : Control
    {
        Adorner adorner;

        /// <summary>
        /// Registered separately under the same name for this type, defaulting to false.
        /// </summary>
        public static readonly DependencyProperty ShowDecoratorProperty =
         DependencyProperty.Register("ShowDecorator", typeof(bool), typeof(SelectedDecorator),
         new FrameworkPropertyMetadata(false,
           new PropertyChangedCallback(ShowDecoratorProperty_Changed)));
        public bool ShowDecorator
        {
            get
            {
                return (bool)GetValue(ShowDecoratorProperty);
            }
            set
            {
                SetValue(ShowDecoratorProperty, value);
            }
        }
        public SelectedDecorator()
        {
            Unloaded += SelectedDecorator_Unloaded;
            Loaded += SelectedDecorator_Loaded;
        }
        void SelectedDecorator_Loaded(object sender, RoutedEventArgs e)
        {
            if (ShowDecorator)
                ShowAdorner();
        }
        //Hides the adorner
        void HideAdorner()
        {
            if (null != adorner)
                adorner.Visibility = Visibility.Hidden;
        }
        //Shows the adorner
        void ShowAdorner()
        {
            if (null == adorner)
            {
                //Get the adorner layer
                var layer = AdornerLayer.GetAdornerLayer(this);
                if (null != layer)
                {
                    UIElement fe = VisualTreeHelper.GetParent(this) as UIElement;
                    // Same parent rule as the failed-unit control: the SelectedAdorner wraps the
                    // visual parent.
                    adorner = new SelectedAdorner(fe);
                    layer.Add(adorner);
                    if (ShowDecorator)
                    {
                        adorner.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        adorner.Visibility = Visibility.Hidden;
                    }
                }
            }
            else
            {
                adorner.Visibility = Visibility.Visible;
            }
        }
        //Remove the adorner
        void SelectedDecorator_Unloaded(object sender, RoutedEventArgs e)
        {
            if (null != adorner)
            {
                //Get the adorner layer from the UIElement
                var layer = AdornerLayer.GetAdornerLayer(this);
                if (null != layer)
                {
                    //Remove the adorner from the adorner layer
                    layer.Remove(adorner);
                }
                adorner = null;
            }
        }
        static void ShowDecoratorProperty_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var decorator = (SelectedDecorator)d;
            bool showDecorator = (bool)e.NewValue;
            if (showDecorator)
            {
                decorator.ShowAdorner();
            }
            else
            {
                decorator.HideAdorner();
            }
        }
    }
}
