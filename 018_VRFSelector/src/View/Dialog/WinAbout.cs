/*
 * Shows an About dialog with the software name, the local version and a searchable list of version
 * entries taken from VmAbout. The list is bound through the collection's default view, so
 * VersionFilter can hide entries without touching the source collection, and SearchBox_TextChanged
 * re-runs that filter on each keystroke. Selecting an entry copies its m_Info text into
 * TbVerContent, and the check box swaps between that list panel and a panel that lists every
 * entry. When the "DisableVersion" config value is the string "false", the constructor clears the
 * detail text and disables the list and search box, and the selection handler stops writing
 * details.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using VRFCommon;
using VRFSelector.Common;
using VRFSelector.View.UserControls;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Model;

namespace VRFSelector.View.Dialog
{
    /// <summary>
    /// WinAbout.xaml 的交互逻辑
    /// </summary>
    public partial class WinAbout : BaseWindow
    {
        private VmAbout vm;
        /// <summary>
        /// Filtered view over vm.VersionInfos; calling Refresh on it re-evaluates VersionFilter for
        /// every entry.
        /// </summary>
        private ICollectionView _versionView;
        /// <summary>
        /// Static, so it is fetched once for the class and shared by GetSoftName and every window
        /// instance.
        /// </summary>
        private static VRFCommon.OEMConfigManager.ConfigInfo configInfo = VRFCommon.OEMConfigManager.ConfigInfo.GetInstance();

        public WinAbout()
        {
            InitializeComponent();
            LanguageHelper.GetElement(this);
            this.vm = new VmAbout();

            //添加搜索文本框监听
            this._versionView = CollectionViewSource.GetDefaultView(this.vm.VersionInfos);
            this._versionView.Filter = VersionFilter;
            this.VersionList.ItemsSource = this._versionView;
            this.VersionList.SelectedIndex = 0;
            this.AllVersionInfo.ItemsSource = this.vm.VersionInfos;

            ControlAttachProperty.SetWatermark(this.SearchBox, LanguageHelper.GetControlLanguage("W19004"));

            this.SoftName.Text = GetSoftName();
            this.Version.Text = VRFSelector.Projects.AutoUpdate.LocalVersionCode;

            // Runs after SelectedIndex is set, so any detail text from that first selection is
            // cleared; VersionList_SelectionChanged makes the same check and returns early, so the
            // text stays empty.
            if (configInfo.GetPath("DisableVersion") == "false")
            {
                //禁用显示版本信息
                this.TbVerContent.Text = "";
                this.VersionList.IsEnabled = false;
                this.SearchBox.IsEnabled = false;
            }
        }

        /// <summary>
        /// 获取软件名称
        /// </summary>
        /// <returns></returns>
        public static string GetSoftName()
        {
            // Any exception from the config lookup is logged and becomes an empty name, so the
            // constructor never fails on it.
            try
            {
                return configInfo.SoftName();
            }
            catch (Exception ex)
            {
                VRFHelper.Logger.Log(LogType.Error, ex);
                return String.Empty;
            }
        }

        /// <summary>
        /// 关闭当前窗体
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 检索日志文本变化
        /// </summary>
        private void SearchBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            this._versionView.Refresh();

            // Refresh can filter out the selected entry and leave nothing selected; the first
            // visible entry is then picked so the detail text keeps showing something. If nothing
            // matches, the selection stays empty.
            if (this.VersionList.SelectedItem == null && this.VersionList.Items.Count > 0)
                this.VersionList.SelectedIndex = 0;
        }

        /// <summary>
        /// 过滤器
        /// </summary>
        private bool VersionFilter(object item)
        {
            if (string.IsNullOrWhiteSpace(this.SearchBox.Text))
                return true;

            // Case-insensitive substring match on the trimmed search text: searching " v2.1 "
            // matches an m_Version of "V2.1.3". Items of any other type are hidden.
            if (item is VRFSelector.ViewModel.Model.SoftwareVersionInfoModel.VersionInfo ver)
                return ver.m_Version.IndexOf(this.SearchBox.Text.Trim(), StringComparison.OrdinalIgnoreCase) >= 0;

            return false;
        }

        /// <summary>
        /// 选择的日志发生改变
        /// </summary>
        private void VersionList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (configInfo.GetPath("DisableVersion") == "false")
            {
                //禁用显示版本信息
                return;
            }

            this.TbVerContent.Text = (this.VersionList.SelectedItem as VRFSelector.ViewModel.Model.SoftwareVersionInfoModel.VersionInfo)?.m_Info;
        }

        /// <summary>
        /// 选择显示全部软件版本格式
        /// </summary>
        private void ViewAllCheck_Checked(object sender, RoutedEventArgs e)
        {
            this.AllVersionIndoPanel.Visibility = Visibility.Visible;
            this.ListVersionPanel.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 取消全部显示
        /// </summary>
        private void ViewAllCheck_Unchecked(object sender, RoutedEventArgs e)
        {
            this.AllVersionIndoPanel.Visibility = Visibility.Collapsed;
            this.ListVersionPanel.Visibility = Visibility.Visible;
        }
    }
}
