/*
 * Declares two bare controls, FailedUnitChrome and SelectedChrome. Their static constructors
 * override the default style key, so WPF looks up each control's default style by its own type
 * rather than by Control.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace VRFSelector.View.ViewCommon
{
    [Serializable]
    public class FailedUnitChrome : Control
    {
        static FailedUnitChrome()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(FailedUnitChrome), new FrameworkPropertyMetadata(typeof(FailedUnitChrome)));
            return;

        }
    }
    [Serializable]
    public class SelectedChrome : Control
    {
        static SelectedChrome()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SelectedChrome), new FrameworkPropertyMetadata(typeof(SelectedChrome)));
            return;
            
        }
    }
}
