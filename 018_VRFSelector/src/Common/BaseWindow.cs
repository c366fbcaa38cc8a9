/*
 * Gives windows a shared custom frame. The constructor sets the UI language from the current
 * culture and binds the window template by resource key. Once Loaded fires, it looks up the
 * template's named parts. The close button then closes the window, the title text and icon copy
 * the window's Title and Icon, and pressing the left button on the title drags the window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VRFCommon;

namespace VRFSelector.Common
{
    public class BaseWindow : System.Windows.Window
    {
        Button CloseButton;
        Button MinButton;
        TextBlock WindowTitleTbl;
        Image WindowIcon;

        public BaseWindow()
        {
            // WPF uses the Language property when it formats bound values such as numbers and
            // dates, so this makes them follow the user's current culture instead of the default
            // en-US.
            Language = System.Windows.Markup.XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag);
            // The template's parts (CloseWinButton, WindowTitleTbl, WindowIcon) are looked up on Loaded.
            SetResourceReference(TemplateProperty, "BaseWindowTemplate");
            // Template parts exist only after the template has been applied, so the lookup waits
            // for Loaded instead of running in the constructor.
            Loaded += new RoutedEventHandler(ModernWindow_Loaded);
        }

        void ModernWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // FindName with this window as the templated parent returns the elements generated for
            // this particular window from the shared template resource.
            ControlTemplate myControlTemplate = Application.Current.Resources["BaseWindowTemplate"] as ControlTemplate;
            if (null != myControlTemplate)
            {
                CloseButton = myControlTemplate.FindName("CloseWinButton", this) as Button;
                CloseButton.Click += new RoutedEventHandler(CloseButton_Click);
                WindowTitleTbl = myControlTemplate.FindName("WindowTitleTbl", this) as TextBlock;
                // Title and Icon are copied once at load, so later changes to either are not shown
                // in the frame.
                WindowTitleTbl.Text = Title;
                WindowIcon = myControlTemplate.FindName("WindowIcon", this) as Image;
                WindowIcon.Source = Icon;

                WindowTitleTbl.MouseDown += new MouseButtonEventHandler(OnMouseDown_Click);
            }
        }

        void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        void MinButton_Click(object sender, RoutedEventArgs e)
        {
            WindowState = System.Windows.WindowState.Minimized;
        }

        void OnMouseDown_Click(object sender, MouseButtonEventArgs e)
        {
            // DragMove may only be called while the left button is down; the check stops other
            // buttons from starting a drag.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }

    }
}
