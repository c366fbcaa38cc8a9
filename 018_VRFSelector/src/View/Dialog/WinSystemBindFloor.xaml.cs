using System;
using System.Windows;
using System.Windows.Controls;
using VRFSelector.Common;
using VRFSelector.ViewModel;
namespace VRFSelector.View.Dialog
{
    /// <summary>
    /// WinSystemBindFloor.xaml 的交互逻辑
    /// </summary>
    public partial class WinSystemBindFloor : BaseWindow
    {
        /// <summary>
        /// Neither the constructor arguments nor these fields are used yet; only Cancel has any
        /// behaviour.
        /// </summary>
        private VmDrawing Vm;

        private Guid systemGuid;
        /// <summary>
        /// new Guid() is Guid.Empty, not a newly generated id.
        /// </summary>
        private Guid BuildGuid = new Guid();
        public WinSystemBindFloor(VmDrawing vmDrawing, Guid sysID)
        {
            InitializeComponent();
            LanguageHelper.GetElement(this);
        }
        private void InitBuildSelected()
        {
        }
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
