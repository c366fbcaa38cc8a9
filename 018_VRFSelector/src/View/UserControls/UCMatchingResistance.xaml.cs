/*
 * A matching-ratio control with a default constructor and a sized constructor. Both constructors
 * load the XAML and then apply interface-language texts. The sized form also sets m_IsShowLeft to
 * false, and that dependency property can be bound from XAML.
 */
using System.Windows;
using System.Windows.Controls;
using VRFSelector.Common;

namespace VRFSelector.View.UserControls
{
    public partial class UCMatchingResistance : UserControl
    {
        #region 构造函数
        public UCMatchingResistance()
        {
            InitializeComponent();
            LanguageHelper.GetElement(this);//界面语言
        }
        /// <summary>
        /// 自定义匹配率控件
        /// </summary>
        /// <param name="w">宽度</param>
        /// <param name="h">高度</param>
        public UCMatchingResistance(double w, double h)
        {
            InitializeComponent();
            this.Width = w;
            this.Height = h;
            // Matches the registered default, but as a local value it takes precedence over style
            // setters.
            m_IsShowLeft = false;
            LanguageHelper.GetElement(this);//界面语言
        }
        #endregion

        public bool m_IsShowLeft
        {
            get { return (bool)GetValue(IsShowLeftProperty); }
            set { SetValue(IsShowLeftProperty, value); }
        }

        /// <summary>
        /// The registered name matches the CLR wrapper name m_IsShowLeft, so bindings and XAML can
        /// find the property.
        /// </summary>
        public static readonly DependencyProperty IsShowLeftProperty =
            DependencyProperty.Register("m_IsShowLeft", typeof(bool), typeof(UCMatchingResistance), new FrameworkPropertyMetadata(false));

    }
}
