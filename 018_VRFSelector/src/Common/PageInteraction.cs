/*
 * Key filter for text boxes that should take numbers only.
 */
using System.Windows.Input;

namespace VRFSelector.Common
{
    /// <summary>
    ///     PageInteraction的摘要说明
    /// </summary>
    public class PageInteraction
    {
        #region textbox限制只能输入数字

        /// <summary>
        /// Numpad and top-row digits, the numpad decimal, Back, Return and Escape stay unhandled
        /// and reach the box; every other key, the main-keyboard period included, is marked handled
        /// and dropped.
        /// </summary>
        private static void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) || e.Key == Key.Back || e.Key == Key.Return || e.Key == Key.Escape)
            {
                e.Handled = false;
            }
            else if(e.Key >= Key.D0 && e.Key <= Key.D9)
            {
                e.Handled = false;
            }
            else if(e.Key == Key.Decimal)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }
        #endregion
    }
}
