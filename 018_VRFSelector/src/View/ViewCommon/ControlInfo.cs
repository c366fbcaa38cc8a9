/*
 * Provides an attached string property Lang whose changes hand the element to
 * LanguageHelper.GetElement. Also provides a helper that walks the logical tree upward to find the
 * nearest ancestor of a given type.
 */
using System;
using VRFSelector.Common;
using System.Windows;
using System.Windows.Controls;

namespace VRFSelector.View.ViewCommon
{
    [Serializable]
    public class ControlInfo
    {
        public static string GetLang(DependencyObject obj)
        {
            return (string)obj.GetValue(LangProperty);
        }

        public static void SetLang(DependencyObject obj, string value)
        {
            obj.SetValue(LangProperty, value);
        }
        /// <summary>
        /// Default is the empty string. The callback runs only when the value actually changes, so
        /// setting "" on a fresh element does nothing.
        /// </summary>
        public static readonly DependencyProperty LangProperty =
            DependencyProperty.RegisterAttached("Lang", typeof(string), typeof(ControlInfo), new PropertyMetadata("", new PropertyChangedCallback(OnLangKeyChanged)));

        private static void OnLangKeyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement control = obj as FrameworkElement;
            // Targets that are not FrameworkElements are ignored.
            if (control != null)
            {
                LanguageHelper.GetElement(control);
            }
        }

        public static T FindLogicalParent<T>(DependencyObject child) where T : FrameworkElement
        {
            // The search starts at the parent, so child itself is never returned. Reaching the
            // root without a match gives null.
            DependencyObject parentObj = LogicalTreeHelper.GetParent(child);
            while (parentObj != null)
            {
                T parent = parentObj as T;
                if (parent != null)
                {
                    return parent;
                }
                parentObj = LogicalTreeHelper.GetParent(parentObj);
            }
            return null;
        }
    }
}
