/*
 * Edits canvas display settings (colors, opacities, line thicknesses and connector size) held by
 * the shared VmCanvasUISetting instance, which is this window's data context. Color buttons open a
 * WinForms color dialog and store the picked color according to the button name. The start, mid
 * and end buttons also depend on Tag, which is recorded when a point rectangle is clicked; that
 * click shows the color panel, and a preview mouse handler hides the panel again on other clicks.
 * The text handlers keep each numeric box within 0–100 and restore the last good value on bad
 * input. OK saves the settings and sets IsCloseByOk, which the Closed handler checks.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using VRFModel.Enum;
using VRFSelector.Common;
using VRFSelector.View.SelectionCanvasControls.ViewModel;
namespace VRFSelector.View.Dialog
{
    /// <summary>
    /// WinUISetting.xaml 的交互逻辑
    /// </summary>
    public partial class WinUISetting : BaseWindow
    {
        private VmCanvasUISetting VmCanvasUI;
        /// <summary>
        /// Last accepted value for each opacity box, used to restore the text when input is
        /// rejected. These fields start at 0, so until a valid value passes through the handler, a
        /// rejected entry reverts to "0".
        /// </summary>
        private double previousOpcityBackgroud = 0;
        private double previousOpcityPipe = 0;
        private double previousOpcityDevice = 0;
        private double previousOpcityAreaRuler = 0;
        private double previousOpcityDeviceInfo = 0;
        private double previousOpcityDeviceWind = 0;

        /// <summary>
        /// Last accepted value for each thickness or size box, with the same revert role and the
        /// same zero starting value as the opacity fields.
        /// </summary>
        private double previousPipeThickness = 0;
        private double previousBorderThickness = 0;
        private double previousAreaRulerThickness = 0;
        private double previousDeviceInfoTickness = 0;
        private double previousConnectorSize = 0;
        /// <summary>
        /// Tag of the point rectangle clicked last, for example "Free" or "Lock". It selects which
        /// point-state colors the start, mid and end buttons edit. Because it is declared as a
        /// string here, it hides the inherited Tag property inside this class.
        /// </summary>
        private string Tag;
        /// <summary>
        /// Set by ButtonOK_Click just before closing, so the Closed handler can tell an OK close
        /// apart from any other close.
        /// </summary>
        public bool IsCloseByOk = false;
        public WinUISetting()
        {
            InitializeComponent();
            LanguageHelper.GetElement(this);
            // The view model is a shared instance, so its state outlives this window. That is why
            // the Closed handler may need to call Init again.
            VmCanvasUI = VmCanvasUISetting.GetInstance();
            VmCanvasUI.InitUISelect();
            VmCanvasUI.Init();
            this.DataContext = VmCanvasUI;
        }

        private void WinUISetting_Closed(object sender, EventArgs e)
        {
            if (!IsCloseByOk)
            {
                // For any close other than OK, runs the same Init call the constructor made, on
                // the shared view model.
                VmCanvasUI.Init();
            }
        }

        //设备，管线Button事件
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // If the sender is not a Button, btn is null.
            Button btn = sender as Button;

            System.Windows.Forms.ColorDialog colorDialog = new System.Windows.Forms.ColorDialog();
            colorDialog.AllowFullOpen = true;

            // The dialog's custom palette is loaded from the stored settings and written back
            // after OK, so colors added in one session show up in the next.
            colorDialog.CustomColors = VmCanvasUI.CanvasUISetting.CustomColors;

            if (colorDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                VmCanvasUI.CanvasUISetting.CustomColors = colorDialog.CustomColors;
                System.Drawing.Color color = colorDialog.Color;

                // Only R, G and B are taken from the picked color, so the stored WPF color is
                // always fully opaque.
                Color c = System.Windows.Media.Color.FromRgb(color.R, color.G, color.B);
                switch (btn.Name)
                {
                    case "PipeColor":
                        VmCanvasUI.CanvasUISetting.SaveColor(c, UISettingType.pipeColor, 0);
                        break;
                    case "PipeColor2":
                        // The "2" buttons store into slot 1 of the same setting type, and the
                        // plain buttons store into slot 0.
                        VmCanvasUI.CanvasUISetting.SaveColor(c, UISettingType.pipeColor, 1);
                        break;
                    case "ColorStart":
                    case "ColorMid":
                    case "ColorEnd":
                        // The setting type comes from both the button name and Tag. For example,
                        // with Tag "Lock", the ColorMid button maps to pointLockMidColor. The two
                        // calls after it then refresh the point colors shown for that Tag.
                        VmCanvasUI.CanvasUISetting.SaveColor(c, GetTagUISettingType(btn.Name), 0);
                        VmCanvasUI.InitPointFillColor();
                        VmCanvasUI.LoadPointColor(Tag); 
                        break;
                    case "DeviceColor":
                        VmCanvasUI.CanvasUISetting.SaveColor(c, UISettingType.deviceColor, 0);
                        break;
                    case "DeviceColor2":
                        VmCanvasUI.CanvasUISetting.SaveColor(c, UISettingType.deviceColor, 1);
                        break;
                    case "CanvasColor":
                        VmCanvasUI.CanvasUISetting.SaveColor(c, UISettingType.canvasFillColor, 0);
                        break;
                    case "AreaRulerColor":
                        VmCanvasUI.CanvasUISetting.SaveColor(c, UISettingType.areaRulerColor, 0);
                        break;
                    case "DeviceInfoColor":
                        VmCanvasUI.CanvasUISetting.SaveColor(c, UISettingType.DeviceInfoColor, 0);
                        break;
                    case "DeviceWindColor":
                        VmCanvasUI.CanvasUISetting.SaveColor(c, UISettingType.DeviceWindColor, 0);
                        break;
                }
            }
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // A local source means the project's own setting is switched off, and any other choice
            // switches it on.
            if (VmCanvasUI.IsLocal)
            {
                VmCanvasUI.GetProject().m_CanvasUISettingModel.IsUsingProjectSetting = false;
            }
            else
            {
                VmCanvasUI.GetProject().m_CanvasUISettingModel.IsUsingProjectSetting = true;
            }
            VmCanvasUI.Save(false);
            // IsCloseByOk is set only after saving and before Close. Close raises Closed, and the
            // Closed handler must see the flag by then, or it would call Init on the shared view
            // model.
            VmCanvasUI.CanvasUISetting.InitUI();
            IsCloseByOk = true;
            this.Close();

        }

        private void ConverterToAnoher_Click(object sender, RoutedEventArgs e)
        {
            // The Local radio button decides the argument: checked passes false, anything else
            // passes true.
            if (Local.IsChecked == true)
            {
                VmCanvasUI.SaveToAnotherSource(false);
            }
            else
            {
                VmCanvasUI.SaveToAnotherSource(true);
            }

        }

        private void ButtonReset_Click(object sender, RoutedEventArgs e)
        {
            Window window = Window.GetWindow(this);

            // Nothing is reset unless the user confirms. Both strings are looked up by key through
            // LanguageHelper.
            if (MessageBox.Show(window, LanguageHelper.GetControlLanguage("C30005"), LanguageHelper.GetControlLanguage("W00001"), MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                // The Project radio button picks which stored settings are reset: the project's
                // settings or the XML ones.
                if (Project.IsChecked == true)
                {
                    VmCanvasUI.ReSetProjectUISetting();
                }
                else
                {
                    VmCanvasUI.ReSetXmlUISetting();
                }
            }

        }


        private void PointColor_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The color panel is shown on any click from this handler, even when the sender is not
            // a Rectangle and no Tag is recorded.
            ColorSetting.Visibility = Visibility.Visible;
            var rect = sender as Rectangle;
            if (rect != null)
            {
                // This Tag is what GetTagUISettingType reads when a start, mid or end color is
                // picked next.
                Tag = rect.Tag.ToString();
                VmCanvasUI.LoadPointColor(Tag);
            }
        }

        /// <summary>
        /// Hides the point color panel if it is shown. If the panel element is null, this does
        /// nothing.
        /// </summary>
        private void UpdatePage()
        {
            if (ColorSetting != null)
            {
                if (ColorSetting.Visibility == Visibility.Visible)
                {
                    ColorSetting.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Maps the current Tag and a button name to one of the point-color setting types. Any Tag
        /// other than "Free", "Lock", "Over" or "Drag" falls through to the drawing colors,
        /// including "Draw" and a null Tag. Within each group, any name other than ColorStart or
        /// ColorMid gives the End color.
        /// </summary>
        private UISettingType GetTagUISettingType(string buttonName)
        {
            if (Tag == "Free")
            {
                if (buttonName == "ColorStart")
                {
                    return UISettingType.pointFreeStartColor;
                }
                else if (buttonName == "ColorMid")
                {
                    return UISettingType.pointFreeMidColor;
                }
                else
                {
                    return UISettingType.pointFreeEndColor;
                }
            }
            else if (Tag == "Lock")
            {
                if (buttonName == "ColorStart")
                {
                    return UISettingType.pointLockStartColor;
                }
                else if (buttonName == "ColorMid")
                {
                    return UISettingType.pointLockMidColor;
                }
                else
                {
                    return UISettingType.pointLockEndColor;
                }
            }
            else if (Tag == "Over")
            {
                if (buttonName == "ColorStart")
                {
                    return UISettingType.pointOverStartColor;
                }
                else if (buttonName == "ColorMid")
                {
                    return UISettingType.pointOverMidColor;
                }
                else
                {
                    return UISettingType.pointOverEndColor;
                }
            }
            else if (Tag == "Drag")
            {
                if (buttonName == "ColorStart")
                {
                    return UISettingType.pointDragStartColor;
                }
                else if (buttonName == "ColorMid")
                {
                    return UISettingType.pointDragMidColor;
                }
                else
                {
                    return UISettingType.pointDragEndColor;
                }
            }
            else
            {
                if (buttonName == "ColorStart")
                {
                    return UISettingType.pointDrawingStartColor;
                }
                else if (buttonName == "ColorMid")
                {
                    return UISettingType.pointDrawingMidColor;
                }
                else
                {
                    return UISettingType.pointDrawingEndColor;
                }
            }
        }

        /// <summary>
        /// A preview (tunnelling) event, so it runs before the MouseDown of the rectangle that was
        /// clicked. The color panel stays open only for clicks on a point rectangle tagged Free,
        /// Lock, Over, Drag or Draw, or on the start, mid or end color buttons. Any other hit,
        /// including a rectangle without a Tag, closes the panel. A click with both a Rectangle and
        /// a Button ancestor falls through every branch and leaves the panel as it is.
        /// </summary>
        private void ScrollViewer_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            var position = e.GetPosition(UISettingPanel);
            var hit = VisualTreeHelper.HitTest(UISettingPanel, position);

            // A click that hits nothing inside the panel leaves the color panel as it is.
            if (hit == null)
                return;

            Rectangle r = Utils.FindVisualParent<Rectangle>(hit.VisualHit);
            Button b = Utils.FindVisualParent<Button>(hit.VisualHit);

            if (r == null && b == null)
            {
                UpdatePage();

            }
            else if (r != null && b == null)
            {
                if (r.Tag == null)
                {
                    UpdatePage();
                }
                else
                {
                    string rectTag = r.Tag.ToString();
                    switch (rectTag)
                    {
                        case "Free":
                        case "Lock":
                        case "Over":
                        case "Drag":
                        case "Draw":
                            break;
                        default:
                            UpdatePage();
                            break;
                    }
                }
            }
            else if (r == null && b != null)
            {
                switch (b.Name)
                {
                    case "ColorStart":
                    case "ColorMid":
                    case "ColorEnd":
                        break;
                    default:
                        UpdatePage();
                        break;
                }
            }
        }

        private void Opcity_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            string tag = textBox.Tag.ToString();
            string opcity = textBox.Text;
            if (string.IsNullOrEmpty(opcity))
            {
                // Setting the text raises TextChanged again, and the "0" then passes through the
                // parse branch and becomes the stored value.
                textBox.Text = "0";
            }
            else
            {
                double doubleOpcity = 0;
                switch (tag)
                {
                    case "BackImageOpcity":
                        // A value that parses but lies outside 0–100 also counts as rejected, and
                        // the clamped value is thrown away. For example, with 40 stored, typing
                        // "150" puts the text back to "40". A tag not listed below is ignored.
                        if (TryParseDouble(opcity, out doubleOpcity))
                        {
                            previousOpcityBackgroud = doubleOpcity;
                        }
                        else
                        {
                            textBox.Text = previousOpcityBackgroud.ToString();
                        }
                        break;
                    case "PipeOpcity":
                        if (TryParseDouble(opcity, out doubleOpcity))
                        {
                            previousOpcityPipe = doubleOpcity;
                        }
                        else
                        {
                            textBox.Text = previousOpcityPipe.ToString();
                        }
                        break;
                    case "DeviceOpcity":
                        if (TryParseDouble(opcity, out doubleOpcity))
                        {
                            previousOpcityDevice = doubleOpcity;
                        }
                        else
                        {
                            textBox.Text = previousOpcityDevice.ToString();
                        }
                        break;
                    case "AreaRulerOpcity":
                        if (TryParseDouble(opcity, out doubleOpcity))
                        {
                            previousOpcityAreaRuler = doubleOpcity;
                        }
                        else
                        {
                            textBox.Text = previousOpcityAreaRuler.ToString();
                        }
                        break;
                    case "DeviceInfoOpcity":
                        if (TryParseDouble(opcity, out doubleOpcity))
                        {
                            previousOpcityDeviceInfo = doubleOpcity;
                        }
                        else
                        {
                            textBox.Text = previousOpcityDeviceInfo.ToString();
                        }
                        break;
                    case "DeviceWindOpcity":
                        if (TryParseDouble(opcity, out doubleOpcity))
                        {
                            previousOpcityDeviceWind = doubleOpcity;
                        }
                        else
                        {
                            textBox.Text = previousOpcityDeviceWind.ToString();
                        }
                        break;
                }

            }
        }

        private void Thickness_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            string tag = textBox.Tag.ToString();
            string thickness = textBox.Text;
            if (string.IsNullOrEmpty(thickness))
            {
                textBox.Text = "0";
            }
            else
            {
                double doublethickness = 0;
                // Works like the opacity handler, with the same 0–100 limit. The area ruler
                // thickness box is matched by the tag string "AreaRulerOpcity" as it stands.
                switch (tag)
                {
                    case "PipeThickness":
                        if (TryParseDouble(thickness, out doublethickness))
                        {
                            previousPipeThickness = doublethickness;
                        }
                        else
                        {
                            textBox.Text = previousPipeThickness.ToString();
                        }
                        break;
                    case "DeviceTickness":
                        if (TryParseDouble(thickness, out doublethickness))
                        {
                            previousBorderThickness = doublethickness;
                        }
                        else
                        {
                            textBox.Text = previousBorderThickness.ToString();
                        }
                        break;
                    case "ConnectSize":
                        if (TryParseDouble(thickness, out doublethickness))
                        {
                            previousConnectorSize = doublethickness;
                        }
                        else
                        {
                            textBox.Text = previousConnectorSize.ToString();
                        }
                        break;
                    case "AreaRulerOpcity":
                        if (TryParseDouble(thickness, out doublethickness))
                        {
                            previousAreaRulerThickness = doublethickness;
                        }
                        else
                        {
                            textBox.Text = previousAreaRulerThickness.ToString();
                        }
                        break;
                    case "DeviceInfoTickness":
                        if (TryParseDouble(thickness, out doublethickness))
                        {
                            previousDeviceInfoTickness = doublethickness;
                        }
                        else
                        {
                            textBox.Text = previousDeviceInfoTickness.ToString();
                        }
                        break;
                }

            }

        }

        /// <summary>
        /// Accepts only whole numbers from 0 to 10. Out-of-range input returns false with the value
        /// clamped to the nearer limit, for example "-2" gives 0 and false. Text that does not
        /// parse returns false with 0.
        /// </summary>
        private bool TryParseInt(string currentText, out int currentValue)
        {
            if (int.TryParse(currentText, out currentValue))
            {
                if (currentValue < 0)
                {
                    currentValue = 0;
                    return false;

                }
                else if (currentValue > 10)
                {
                    currentValue = 10;
                    return false;
                }
                else
                    return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Accepts numbers from 0 to 100, parsed with the current culture's number format. "12.5"
        /// returns true. "-3" returns false with the value set to 0, and "250" returns false with
        /// 100. Callers treat every false result as a rejection, so the clamped value is never
        /// used.
        /// </summary>
        private bool TryParseDouble(string currentText, out double currentValue)
        {
            if (double.TryParse(currentText, out currentValue))
            {
                if (currentValue < 0)
                {
                    currentValue = 0;
                    return false;

                }
                else if (currentValue > 100)
                {
                    currentValue = 100;
                    return false;
                }
                else
                    return true;
            }
            else
            {
                return false;
            }
        }

        private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
        }


    }
}
