/*
 * Serves as a dialog in two modes, chosen by whether a list of indoor units is passed. In unit
 * mode it copies the first unit of the list a user-entered number of times (0 to 80) through
 * VmIndoor. In system mode it only collects a copy count (0 to 10) in the public Count field and
 * closes, and the caller reads Count afterwards. Input errors are thrown as exceptions whose
 * message is a language key, then shown translated in a message box.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using VRFSelector.Common;
using VRFSelector.ViewModel;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Markup;

namespace VRFSelector.View.Dialog
{
    /// <summary>
    /// WinCopyIndoorUnit.xaml 的交互逻辑
    /// </summary>
    public partial class WinCopyIndoorUnit
    {
        //复制室内机组的对象
        List<Model.BaseIndoor> listIdu;
        //用来对CopyIndoorUnit进行视图绑定
        VmIndoor vmIndoor;
        //输入想复制的室内机组数量
        public int Count;
        /// <summary>
        /// Set only when the add button closes the window in system mode; the Closed handler uses
        /// it to tell that close apart from any other close.
        /// </summary>
        bool IsCloseByEdit = false;
        public WinCopyIndoorUnit(List<Model.BaseIndoor> listIdu = null, string sysName = null)
        {            
            this.Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);
            InitializeComponent();
            LanguageHelper.GetElement(this);
            // A non-null list selects unit mode; the list must hold at least one unit, because the
            // first one gives the name shown and is the one copied.
            if (listIdu != null)
            {
                vmIndoor = new VmIndoor();
           
                this.listIdu = listIdu;
                TxtName.Text = listIdu[0].Model;

                this.IDU.Visibility = Visibility.Visible;
                this.sys.Visibility = Visibility.Collapsed;
            }
            else
            {
                // A null list selects system mode: the title and name are set for a system copy
                // and the count starts at one.
                WinCopyIndoor.Title = LanguageHelper.GetControlLanguage("W12010");        
                TxtSysName.Text = sysName;
                AddSysCount.Text = "1";

                this.IDU.Visibility = Visibility.Collapsed;
                this.sys.Visibility = Visibility.Visible;
            }
        }

        #region 复制室内机组对话框
        /// <summary>
        /// 点击复制室内机组内添加按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnAddIndu_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // In system mode the add button only confirms: it marks the close as coming from
                // the add button, and the caller then reads Count.
                if (listIdu == null)
                {
                    IsCloseByEdit = true;
                    this.Close();
                    return;
                }

                // Uses the view model's own check, not the IllegalChar method of this window; an
                // empty or invalid entry falls to the W30036 error.
                if (vmIndoor.IllegalChar(AddCount.Text))//如果输入内容为空，返回错误信息
                {
                    // Zero skips the range check; any other value longer than 10 characters or
                    // above 80 raises W30039, so 81 is rejected and 80 is accepted.
                    if (Convert.ToInt64(AddCount.Text) != 0)
                    {
                        if (AddCount.Text.Length > 10 || Convert.ToInt64(AddCount.Text) > 80)
                        {
                            throw new Exception("W30039");
                        }
                    }
                              
                    // The thread opened here is closed in the finally block, so the early return
                    // for zero and any failure in the copy both still close it.
                    ThreadManager.OpenThread();

                    try
                    {
                        //通过idu得到需要复制的Indoor对象
                        Model.BaseIndoor idu = listIdu[0];

                        // A count of zero copies nothing: the box is cleared and the method
                        // returns.
                        if (Convert.ToInt64(AddCount.Text) == 0)
                        {
                            AddCount.Text = "";
                            return;
                        }

                        // The list is reused as the copy request: it is emptied, then filled with
                        // the same first unit once per copy, so "3" gives three entries of that
                        // one unit.
                        listIdu.Clear();

                        for (int i = 0; i < Convert.ToInt64(AddCount.Text); i++)
                        {
                            //添加到集合
                            listIdu.Add(idu);
                        }
                        vmIndoor.CopyIndoor(listIdu, false, true);

                        AddCount.Text = "";
                    }
                    finally
                    {
                        ThreadManager.IsClose();
                    }
                }
                else
                {
                    throw new Exception("W30036");
                }
            }
            catch (Exception ex)
            {
                // The exception text is a language key, such as W30039, which is translated for
                // display.
                MessageBox.Show(LanguageHelper.GetControlLanguage(ex.Message));
            }
        }
        /// <summary>
        /// 点击关闭按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion

        /// <summary>
        /// 验证键入的键是否是数字键、Back、Enter和Esc键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Lets through the digit keys from both the number row and the keypad, plus Back,
            // Enter and Escape; every other key is marked handled, so it is not typed.
            if ((e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) ||//大于小键盘数字0小于小键盘数字9也可以  
                e.Key == Key.Back || e.Key == Key.Enter || e.Key == Key.Escape)
                e.Handled = false;
            else if (e.Key >= Key.D0 && e.Key <= Key.D9)
                e.Handled = false;
            else
                e.Handled = true;
        }
        /// <summary>
        /// 验证是否非法字符
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        private bool IllegalChar(string input)
        {
            //验证输入的复制室内机组数是否非法
            if (input.Equals("") || input.Length >= 4)
                return false;
            else
            {
                // Accepts only one to three characters, all digits: "80" gives true, while "",
                // "1000" and "8a" give false.
                char[] list = input.ToCharArray();
                foreach (char item in list)
                {
                    if (item > '9' || item < '0')
                        return false;
                }
                return true;
            }
        }
        private void AddCount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The system-mode count must be digits and at most 10, or an error key is shown;
                // on error, Count keeps its previous value.
                if (IllegalChar(AddSysCount.Text))//如果输入内容为空，返回错误信息
                {
                    if (Convert.ToInt64(AddSysCount.Text) != 0)
                    {
                        if (AddSysCount.Text.Length > 10 || Convert.ToInt64(AddSysCount.Text) > 10)
                        {
                            throw new Exception("W30050");
                        }
                    }
                    // Int16 is wide enough here, because the checks above hold the value to
                    // between 0 and 10.
                    Count = Convert.ToInt16(AddSysCount.Text);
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
        private void WinCopyIndoor_Closed(object sender, EventArgs e)
        {
            // Any close other than through the add button sets the count text to "0", which sets
            // Count to 0 if the text-changed handler then runs.
            if (!IsCloseByEdit) AddSysCount.Text = "0";
        }
    }
}
