/*
 * Collects an installation height and a duct outlet height for an indoor unit and hands them back
 * through public fields. The caller reads IsConfirm after the dialog closes. Only a successful
 * confirm sets it and fills InstellHeight and ductOutletHeight, each in the current
 * UnitsSetting.LengthUnit.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VRFCommon;
using VRFCommon.Units;
using VRFProject.IndoorUnit;
using VRFSelector.Common;
using VRFSelector.View.UserControls;
using VRFSelector.ViewModel;
using VRFSelectionCanvas.Model;

namespace VRFSelector.View.Dialog
{
    /// <summary>
    /// WinEditIDUInstellHeight.xaml 的交互逻辑
    /// </summary>
    public partial class WinEditIDUInstellHeight : BaseWindow
    {
        /// <summary>
        /// Left unset unless the user confirms with both boxes parsing as numbers.
        /// </summary>
        public Length InstellHeight;
        public Length ductOutletHeight;
        public bool IsConfirm;
        public WinEditIDUInstellHeight()
        {
            this.Language = System.Windows.Markup.XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag);
            InitializeComponent();
            LanguageHelper.GetElement(this);
            // Both boxes start at "0", so confirming without edits gives two zero lengths.
            TxtSysName.Text = "0";
            DuctOutletHeight.Text = "0";
        }


        /// <summary>
        /// 确认设置
        /// </summary>
        private void BtnAddIndu_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                double tempHeight;
                double tempductOutletHeight;
                // Both values must parse before either field is assigned. With "2.5" and "abc",
                // the second TryParse fails, nothing changes, and the W30036 message is shown
                // while the window stays open. Parsing follows the current culture.
                if (double.TryParse(TxtSysName.Text, out tempHeight) && double.TryParse(DuctOutletHeight.Text, out tempductOutletHeight))
                {
                    Length length = new Length();
                    length.SetValue(tempHeight, UnitsSetting.LengthUnit);
                    InstellHeight = length;

                    Length length1 = new Length();
                    length1.SetValue(tempductOutletHeight, UnitsSetting.LengthUnit);
                    ductOutletHeight = length1;

                    this.IsConfirm = true;
                    this.Close();
                }
                else
                {
                    throw new Exception("W30036");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(LanguageHelper.GetControlLanguage(ex.Message));
            }
        }

        /// <summary>
        /// 键盘类型过滤
        /// </summary>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Lets through main-row and numpad digits, the numpad decimal point, Backspace, Enter
            // and Escape. Any other key is marked handled, so the box ignores it.
            if (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9 || e.Key == Key.Back || e.Key == Key.Return || e.Key == Key.Escape)
            {
                e.Handled = false;
            }
            else if (e.Key >= Key.D0 && e.Key <= Key.D9)
            {
                e.Handled = false;
            }
            //小数字符判断
            else if (e.Key == Key.Decimal)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }

        }

        /// <summary>
        /// 关闭当前窗体
        /// </summary>
        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }



        private void WinEditIDUInstellHeight_Closed(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
