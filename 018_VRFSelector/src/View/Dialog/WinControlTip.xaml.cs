/*
 * Shows a dialog whose data context is the caller's own list of centralized control models, after
 * applying the current language to its elements.
 */
using System.Collections.Generic;
using System.Windows;
using VRFSelector.Common;
using VRFSelector.ViewModel.Model;

namespace VRFSelector.View.Dialog
{
    public partial class WinControlTip : BaseWindow
    {
        public WinControlTip(List<CentralizedCtrlModel> CenterCtrlList)
        {
            this.InitializeComponent();
            LanguageHelper.GetElement(this);

            List<CentralizedCtrlModel> Cen = CenterCtrlList;
            this.DataContext = Cen;
            
        }
    }
}
