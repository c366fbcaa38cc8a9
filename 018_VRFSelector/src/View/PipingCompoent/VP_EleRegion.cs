/*
 * A content control holding a region geometry, a group Guid and a bindable show flag; it is its
 * own data context, so bindings resolve these members on the control itself.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using VRFProject;

namespace VRFSelector.View.PipingCompoent
{
    [Serializable]
    public class VP_EleRegion : ContentControl
    {
        public VP_EleRegion(Geometry Region)
        {
            m_Region = Region;
            this.DataContext = this;
        }

        public Guid m_grpID { get; set; }

        public Geometry m_Region { get; set; }

        public bool m_IsShow 
        { 
            get 
            {
                return (bool)GetValue(IsShowProperty);
            }
            set 
            {
                SetValue(IsShowProperty, value);
            }
        }
        /// <summary>
        /// Registered as m_IsShow with a default of false, so bindings and styles can drive it.
        /// </summary>
        public static readonly DependencyProperty IsShowProperty = DependencyProperty.Register(
              "m_IsShow", typeof(bool), typeof(VP_EleRegion), new PropertyMetadata(false));
    }
}
