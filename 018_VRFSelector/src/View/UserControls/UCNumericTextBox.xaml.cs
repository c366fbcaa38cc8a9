/*
 * A numeric entry box with up and down buttons, whose value is exposed as the NumericText
 * dependency property. On each insertion the TextChanged handler strips input that does not parse
 * as a double. It then pads or truncates the fraction to Places digits, using the current
 * culture's decimal symbol. The buttons parse NumericText and add or subtract ChangeNum, and do
 * nothing when it does not parse.
 */
namespace VRFSelector.View.UserControls
{
    using System;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// UCNumericTextBox.xaml 的交互逻辑
    /// </summary>
    public partial class UCNumericTextBox : UserControl
    {
        public UCNumericTextBox()
        {
            InitializeComponent();
            // Defaults to two decimal places and a step of 0.5.
            _places = 2;
            _changeNum = 0.5;
            // Makes this control the inner text box's data context, so bindings on that box
            // resolve against this control's properties.
            TxtNumericNum.DataContext = this;
        }

        /// <summary>
        /// No default value is registered, so NumericText starts as null and the up and down
        /// buttons do nothing until it holds parseable text.
        /// </summary>
        public static readonly DependencyProperty NumericTextProperty = DependencyProperty.Register("NumericText", typeof(string), typeof(UCNumericTextBox));
        /// <summary>
        /// 数据监听
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Only the first change in the event is examined. Its Offset serves as the caret
            // position for the rest of the handler.
            TextBox tbox = sender as TextBox;
            TextChange[] change = new TextChange[e.Changes.Count];
            e.Changes.CopyTo(change, 0);

            // 光标位置
            int caretIndex = change[0].Offset;
            //增加了是字符才处理
            if (change[0].AddedLength > 0)
            {
                double num = 0;
                // A lone minus sign is let through so that a negative number can be started.
                if (tbox.Text != "-")
                {
                    if (!Double.TryParse(tbox.Text, out num))
                    {
                        // Removes just the inserted characters; for example, typing "a" at offset
                        // 2 into "12" restores "12". The padding below still runs on the restored
                        // text.
                        tbox.Text = tbox.Text.Remove(caretIndex, change[0].AddedLength);
                        tbox.Select(caretIndex, 0);
                    }

                    //小数点后几位
                    char dian = GetDecimalsSymbol();

                    if (tbox.Text.Contains(dian))//有小数点
                    {
                        // Only the parts before and after the first symbol are kept, so anything
                        // after a second symbol is dropped. With Places 2, "3.14159" becomes
                        // "3.14" and "3.1" becomes "3.10".
                        string[] aa = tbox.Text.Split(dian);
                        if (aa.Length > 1)
                        {
                            string first = aa[0];
                            string decimals = aa[1];

                            //截取第二个的
                            if (decimals.Length > Places)//此时长度比Places大
                            {
                                decimals = aa[1].Substring(0, Places);
                            }
                            else
                            {
                                decimals = aa[1] + CreateZero(Places - aa[1].Length);
                            }
                            // Assigning Text raises TextChanged again, so the handler re-enters
                            // with the rewritten text.
                            tbox.Text = first + dian + decimals;
                            //处理指针位置
                            if (caretIndex == 0)
                            {
                                caretIndex = 0;
                            }
                            else
                            {
                                // Moves the caret one past the insertion offset unless the edit
                                // was at the very start.
                                caretIndex++;
                            }
                            tbox.Select(caretIndex, 0);
                        }
                    }
                    else
                    {
                        // Text without a symbol gets one plus Places zeros, and the caret goes
                        // after the typed character. For example, typing "5" into an empty box
                        // gives "5.00" with the caret at 1.
                        tbox.Text = tbox.Text + dian + CreateZero(Places);
                        tbox.Select(caretIndex + 1, 0);
                    }
                }
            }
        }

        /// <summary>
        ///创建小数0
        /// </summary>
        /// <param name="count">小数位数</param>
        /// <returns></returns>
        private string CreateZero(int count)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < count; i++)
                sb.Append("0");
            return sb.ToString();
        }

        /// <summary>
        /// 获取当前操作系统获取小数点符号
        /// </summary>
        /// <returns></returns>
        public static char GetDecimalsSymbol()
        {
            // Formats 0.5 with the current culture and checks which separator appears. The final
            // branch takes the character that follows the leading "0".
            double d = 0.5;
            string halfText = d.ToString();
            char dian = '.';
            if (halfText.Contains("."))
            {
                dian = '.';
            }
            else if (halfText.Contains(","))
            {
                dian = ',';
            }
            else
            {
                dian = halfText[1];
            }
            return dian;
        }

        private double _changeNum;
        /// <summary>
        /// 控件数值改变量
        /// </summary>
        public double ChangeNum
        {
            get { return _changeNum; }
            set { _changeNum = value; }
        }

        private int _places;
        /// <summary>
        /// 保留小数位数
        /// </summary>
        public int Places
        {
            get { return _places; }
            set { _places = value; }
        }

        /// <summary>
        /// 获取当前数值
        /// </summary>
        public string NumericText
        {
            get { return (string)GetValue(NumericTextProperty); }
            set { SetValue(NumericTextProperty, value); }
        }

        private void NumericNumDown_Click(object sender, RoutedEventArgs e)
        {
            double num = 0;
            if (Double.TryParse(NumericText, out num))
            {
                // ToString uses the current culture and the default format, so the result is not
                // padded here; for example, "2.00" minus 0.5 gives "1.5".
                NumericText = (num - ChangeNum).ToString();
            }
        }

        private void NumericNumUp_Click(object sender, RoutedEventArgs e)
        {
            double num = 0;
            if (Double.TryParse(NumericText, out num))
            {
                NumericText = (num + ChangeNum).ToString();
            }
        }
    }
}
