/*
 * Summarises an indoor unit list by showing the names of its second and second-to-last entries and
 * a count that leaves out two entries.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using VRFSelector.Common;

namespace VRFSelector.View.UserControls
{
    /// <summary>
    /// UcIduListSkip.xaml 的交互逻辑
    /// </summary>
    public partial class UCIduListSkip : UserControl
    {
        public UCIduListSkip(List<VRFProject.OutdoorUnit.IDUInfo> list)
        {
            InitializeComponent();
            // The list needs at least two entries or indexing throws. For example, 7 entries show
            // entries 1 and 5 and a count of 5.
            IDU_First.Text = list[1].m_IduName;
            IDU_Last.Text = list[list.Count - 2].m_IduName;
            IDUCount.Text = LanguageHelper.GetControlLanguage("M40021") + (list.Count - 2).ToString();
        }
    }
}
