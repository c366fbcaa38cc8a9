/*
 * Shows the room and device management window bound to its view model, with cancel and close
 * handlers that ask the piping page to refresh.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VRFSelector.Common;
using VRFSelector.View.UserControls;
using VRFSelector.ViewModel;

namespace VRFSelector.View
{
    /// <summary>
    /// Interaction logic for WinRoomDevManagement.xaml
    /// </summary>
    public partial class WinRoomDevManagement : BaseWindow
    {
        private readonly VmRoomDevManagement vmManagement;
        /// <summary>
        /// 因为有管路的创新,管路选型页面需要刷新
        /// </summary>
        private readonly PagePiping pagePiping = null;
        public WinRoomDevManagement()
        {
            InitializeComponent();

            LanguageHelper.GetElement(this);
            vmManagement = new VmRoomDevManagement(false, true, true);
            // Kept in a field so that both handlers below refresh the same piping page object.
            pagePiping = PagePiping.CreateInstance();
            DataContext = vmManagement;
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Refreshes before closing so the piping page shows any changes made in this window.
            pagePiping.RefreshPipingCommHandler();
            Close();
        }

        private void winRoomDevManagement_Closed(object sender, EventArgs e)
        {
            pagePiping.RefreshPipingCommHandler();
        }
    }
}
