/*
 * Lists the outdoor systems of a project with their indoor units, and lets the user rename, delete
 * and copy systems. VmProjectSystemInfo holds the data and the current system; the list boxes show
 * what it returns, and selection in the system list sets its current system. Copying opens an
 * inline panel that takes a count from 0 to 10, and its add button passes that count to the view
 * model. The list is reloaded after each delete or copy, and closing the window tells the view
 * model to update the outdoor design collection.
 */
using System;
using System.Windows;
using System.Windows.Input;
using VRFSelector.Common;
using VRFSelector.ViewModel;
using VRFProject.IndoorUnit;
using VRFProject.OutdoorUnit;
using System.Windows.Media;
using VRFSelector.Model;
using VRFSelector.ViewModel.Model;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Markup;

namespace VRFSelector.View.Dialog
{
    /// <summary>
    /// WinCopySystem.xaml 的交互逻辑
    /// </summary>
    public partial class WinCopySystem
    {
        /// <summary>
        /// Holds the project's systems and the current system, which selection, rename, delete and
        /// copy all work on.
        /// </summary>
        public VmProjectSystemInfo vmProjectSystemInfo;
        /// <summary>
        /// The copy count last accepted by AddCount_TextChanged; the add button passes it to
        /// SysCopy.
        /// </summary>
        public int Count;

        public WinCopySystem(VmOutdoor vmOutdoor)
        {
            this.Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);
            InitializeComponent();
            LanguageHelper.GetElement(this);
            // The view model is built from the outdoor view model passed in, so both work on the
            // same outdoor data.
            vmProjectSystemInfo = new VmProjectSystemInfo(vmOutdoor);
            //初始化时一次复制一个系统 
            AddSysCount.Text = "1";
            //加载数据
            UpdataSysList();
            //默认选中第一条数据
            InitSystemIndex();
        }

        #region 系统复制
        /// <summary>
        /// 关闭窗口按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }   
        /// <summary>
        /// 验证是否非法字符
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        private bool IllegalChar(string input)
        { 
            // True only for a non-empty string of digits; unlike the unit dialog, there is no
            // limit on its length, so the range check in AddCount_TextChanged covers length.
            if (input.Equals(""))
                return false;
            else
            {
                char[] list = input.ToCharArray();
                foreach (char item in list)
                {
                   if(item > '9' || item < '0')
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// 点击复制外机按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CopySys_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The copy panel opens only when a system is there to copy; otherwise the W30051
                // key is shown.
                if (vmProjectSystemInfo.IsSystemExist())
                {
                    // Some systems cannot be copied, so this check raises W30060 before the panel
                    // is shown.
                    if (vmProjectSystemInfo.IsSystemExistAHUIsDoubleChiller())
                    {
                        throw new Exception("W30060");
                    }
                    // The list is shortened from 510 to 420 to make room for the panel; both close
                    // paths set it back to 510.
                    CapyPanel.Visibility = Visibility.Visible;
                    LbSysLists.Height = 420;
                    TxtSysName.Text = vmProjectSystemInfo.currentSys.m_ODUName;
                }
                else
                {
                    throw new Exception("W30051");
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show(LanguageHelper.GetControlLanguage(ex.Message));
            }
        }
        #endregion

        /// <summary>
        /// 加载数据
        /// </summary>
        private void UpdataSysList()
        {
            // Reassigning ItemsSource reloads the list from the view model, which is how deletes
            // and copies become visible.
            LbSysLists.ItemsSource = vmProjectSystemInfo.GetSyetems();
        }
        /// <summary>
        /// 默认选中第一个系统
        /// </summary>
        public void InitSystemIndex()
        {
            // The view model decides which index starts selected.
            LbSysLists.SelectedIndex = vmProjectSystemInfo.GetSysIndex();
        }
     
        /// <summary>
        /// 点击删除系统按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Del_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The clicked row is found by hit-testing at the mouse position and walking up the
            // visual tree to its ListBoxItem; a click on no element returns at once.
            Point point = e.GetPosition(LbSysLists);
            HitTestResult result = VisualTreeHelper.HitTest(LbSysLists, point);
            if (result == null)
                return;
            ListBoxItem listBoxItem = Utils.FindVisualParent<ListBoxItem>(result.VisualHit);
            if (listBoxItem != null)
            {
                ProjectSystem projectSystem = listBoxItem.Content as ProjectSystem;        
                // Systems are deleted by their GUID, not by their position in the list.
                vmProjectSystemInfo.DeleteSys(projectSystem.m_GuidSelf);
   
                UpdataSysList();

                // After a delete the first system is selected; if none is left, the window closes,
                // which also updates the outdoor design collection.
                if (LbSysLists.Items.Count != 0)
                {
                    LbSysLists.SelectedIndex = 0;
                }
                else
                {
                    this.Close();
                }

            }
        }
        /// <summary>
        /// 选择系统列表中选中list显示的IDU列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LbSysLists_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LbSysLists.SelectedItem != null )
            {
                // The selected system becomes the current one, and the copy panel's name box shows
                // its name.
                vmProjectSystemInfo.currentSys = this.LbSysLists.SelectedItem as ProjectSystem;
                TxtSysName.Text = vmProjectSystemInfo.currentSys.m_ODUName;
                // Numbers the units of the chosen system from 1 in list order, so a system with
                // three units shows 1, 2 and 3, renumbered on each selection.
                int i = 1;
                foreach (SystemIDU item in vmProjectSystemInfo.currentSys.m_SysIDU)
                {
                    item.m_IDUIndex = i;
                    i++;
                }
                LbIDULists.ItemsSource = vmProjectSystemInfo.currentSys.m_SysIDU;
            }
        }

        private void WinSystemCopy_Closed(object sender, EventArgs e)
        {
            // Runs for every close, including the one after the last system is deleted, so changes
            // reach the outdoor design collection.
            vmProjectSystemInfo.UpdateOutdoorDesignCollection();
        }
              
        /// <summary>
        /// 让点击的item自动选中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LbSysLists_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Point point = e.GetPosition(LbSysLists);
            HitTestResult result = VisualTreeHelper.HitTest(LbSysLists, point);
            if (result == null)
                return;
            ListBoxItem listBoxItem = Utils.FindVisualParent<ListBoxItem>(result.VisualHit);
            if (listBoxItem != null)
            {
                // The preview handler selects the row under the mouse before its child controls
                // take the click, so clicking a text box inside a row also selects that row.
                LbSysLists.SelectedIndex = LbSysLists.ItemContainerGenerator.IndexFromContainer(listBoxItem);             
            }
        }
        /// <summary>
        /// 让点击的item自动选中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LbIDULists_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Point point = e.GetPosition(LbIDULists);
            HitTestResult result = VisualTreeHelper.HitTest(LbIDULists, point);
            if (result == null)
                return;
            ListBoxItem listBoxItem = Utils.FindVisualParent<ListBoxItem>(result.VisualHit);
            if (listBoxItem != null)
            {
                LbIDULists.SelectedIndex = LbIDULists.ItemContainerGenerator.IndexFromContainer(listBoxItem);
            }
        }

        private void SysName_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (vmProjectSystemInfo.currentSys != null)
            {
                TextBox textbox = (TextBox)sender;
                // An empty name is ignored, so clearing the box keeps the last non-empty name.
                if (textbox.Text != "")
                {
                    // The system is taken from the row's own data, so the selection does not matter.
                    ProjectSystem sys = textbox.DataContext as ProjectSystem;
                    if (sys != null)
                        sys.m_ODUName = textbox.Text;
                }
            }
        }
        private void IDUName_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (vmProjectSystemInfo.currentSys != null)
            {
                TextBox textbox = (TextBox)sender;
                // The same rules as the system name apply: nothing happens with no current system
                // or with empty text.
                if (textbox.Text != "")
                {
                    // The unit is taken from the row's own data, so the selection does not matter.
                    SystemIDU idu = textbox.DataContext as SystemIDU;
                    if (idu != null)
                        idu.m_IDUName = textbox.Text;
                }
            }
        }

        /// <summary>
        /// 验证键入的键是否是数字键、Back、Enter和Esc键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        { 
            //获取到输入字符
            if ((e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) ||//大于小键盘数字0小于小键盘数字9也可以  
                e.Key == Key.Back || e.Key == Key.Enter || e.Key == Key.Escape)
                e.Handled = false;
            else if (e.Key >= Key.D0 && e.Key <= Key.D9)
                e.Handled = false;
            else
                e.Handled = true;  
        }
         /// <summary>
        /// 验证输入的系统复制数是否合法(大于10，位数大于10位时处理)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddCount_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // A non-digit or empty entry shows W30036; on any error, Count keeps its previous
                // value.
                if (IllegalChar(AddSysCount.Text))//如果输入内容为空，返回错误信息
                {
                    // Zero passes; values above 10 or longer than 10 characters raise W30050, so
                    // "11" is rejected and "10" is accepted.
                    if (Convert.ToInt64(AddSysCount.Text) != 0)
                    {
                        if (AddSysCount.Text.Length > 10 || Convert.ToInt64(AddSysCount.Text) > 10)
                        {
                            throw new Exception("W30050");
                        }
                    }
                    // Int16 is enough because the checks above hold the value to between 0 and 10.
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
        #region 点击复制系统对话框的添加按钮
        /// <summary>
        /// 点击复制系统对话框的添加按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnCopySys_Click(object sender, RoutedEventArgs e)
        {
            // Copies the current system Count times, then reloads the list so the copies appear.
            vmProjectSystemInfo.SysCopy(Count);
            UpdataSysList();
            // Resets the count to one for the next time the panel is opened.
            AddSysCount.Text = "1";
            //关闭当前系统对话框
            CapyPanel.Visibility = Visibility.Collapsed;
            // Back to the full height now that the copy panel is hidden.
            LbSysLists.Height = 510;

        }
        #endregion
        #region 点击复制系统对话框的关闭按钮
        /// <summary>
        /// 点击复制系统对话框的关闭按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnCopySysCancel_Click(object sender, RoutedEventArgs e)
        {
                // Cancel resets the count and hides the panel the same way a copy does, but copies
                // nothing.
                AddSysCount.Text = "1";
                //关闭当前系统对话框
                CapyPanel.Visibility = Visibility.Collapsed;
                LbSysLists.Height = 510;
            
        }
        #endregion
    }
}
