/*
 * Edits the indoor design conditions held by a VmIdrDgnCnd view model. Add, delete, move up, move
 * down and double-click selection are each passed to the view model. A toggle button switches the
 * list between show and edit styles using the view model's m_IsEdit flag. Leaving edit mode and
 * closing are blocked while any row's indexer returns a non-empty string for m_DgnName, m_DB_C,
 * m_WB_C or m_DB_H. Closing saves through the view model. The window can be dragged with the left
 * button, and localization is reapplied on load and on list layout updates.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VRFSelector.Common;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Model.IndoorModel;

namespace VRFSelector.View.Dialog
{
    /// <summary>
    /// WinIdrDgnCnd.xaml 的交互逻辑
    /// </summary>
    public partial class WinIdrDgnCnd : Window
    {
        /// <summary>
        /// Holds the caller's view model itself, so edits made here are seen by the caller.
        /// </summary>
        private VmIdrDgnCnd vmIdrDgnCndModel;

        public WinIdrDgnCnd(VmIdrDgnCnd VmModel)
        {
            InitializeComponent();

            this.vmIdrDgnCndModel = VmModel;
            this.DataContext = vmIdrDgnCndModel;
        }


        private void BtnEdit_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // True means the list is in edit mode, so this press tries to finish editing.
            if (this.vmIdrDgnCndModel.m_IsEdit)
            {
                foreach (IdrDgnCnd item in this.vmIdrDgnCndModel.m_ObIdrDgnCnd)
                {
                    string db = item["m_WB_C"];
                    // A row passes only if all four indexer results are empty; the first failing
                    // row shows a message and leaves edit mode on.
                    if (string.IsNullOrEmpty(item["m_DgnName"]) && string.IsNullOrEmpty(item["m_DB_C"]) && string.IsNullOrEmpty(item["m_WB_C"]) && string.IsNullOrEmpty(item["m_DB_H"]))
                    {
                       
                    }
                    else
                    {
                        PageCommon.ShowDialog(LanguageHelper.GetControlLanguage("Dgn0010"));
                        return;
                    }
                }
                // Leaves edit mode, restores the Edit button style, hides the add control and
                // shows the read-only list style.
                this.vmIdrDgnCndModel.m_IsEdit = !this.vmIdrDgnCndModel.m_IsEdit;
                this.BtnEdit.Style = (Style)this.Resources["btEdit"];
                this.txAdd.Visibility = Visibility.Collapsed;
                this.ltDgnCnd.Style = (Style)this.Resources["ltShow"];

            }
            else
            {
                // Enters edit mode, shows the Done button style, shows the add control and
                // switches the list to its editable style.
                this.vmIdrDgnCndModel.m_IsEdit = !this.vmIdrDgnCndModel.m_IsEdit;
                this.BtnEdit.Style = (Style)this.Resources["btDone"];
                this.txAdd.Visibility = Visibility.Visible;
                this.ltDgnCnd.Style = (Style)this.Resources["ltEdit"];
            }
        }

        private void txClose_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Uses the same row check as the edit button, so the window cannot close while any row
            // fails it.
            foreach (IdrDgnCnd item in this.vmIdrDgnCndModel.m_ObIdrDgnCnd)
            {
                string db = item["m_WB_C"];
                if (string.IsNullOrEmpty(item["m_DgnName"]) && string.IsNullOrEmpty(item["m_DB_C"]) && string.IsNullOrEmpty(item["m_WB_C"]) && string.IsNullOrEmpty(item["m_DB_H"]))
                {
                }
                else
                {
                    PageCommon.ShowDialog(LanguageHelper.GetControlLanguage("Dgn0010"));
                    return;
                }
            }
            // Saves first, then clears edit mode so the shared view model is not left editing
            // after the window closes.
            this.vmIdrDgnCndModel.Save();
            this.vmIdrDgnCndModel.m_IsEdit = false;
            this.Close();
        }

        #region
        private void Win_MouseMove(object sender, MouseEventArgs e)
        {
            // DragMove only works while the left button is held down, so the drag starts only in
            // that case.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }

        private void txAdd_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.vmIdrDgnCndModel.AddInrDgnCnd();            
        }

        private void txDel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The clicked TextBlock sits inside a row template whose DataContext is that row's
            // IdrDgnCnd; the up and down handlers find their row the same way.
            TextBlock currentContent = sender as TextBlock;
            IdrDgnCnd currentDgn = currentContent.DataContext as IdrDgnCnd;
            this.vmIdrDgnCndModel.Remove(currentDgn);
        }

        private void txUp_MouseDown(object sender, MouseButtonEventArgs e)
        {
            TextBlock currentContent = sender as TextBlock;
            IdrDgnCnd currentDgn = currentContent.DataContext as IdrDgnCnd;
            this.vmIdrDgnCndModel.MoveUp(currentDgn);
        }

        private void txDown_MouseDown(object sender, MouseButtonEventArgs e)
        {
            TextBlock currentContent = sender as TextBlock;
            IdrDgnCnd currentDgn = currentContent.DataContext as IdrDgnCnd;
            this.vmIdrDgnCndModel.MoveDown(currentDgn);
        }

        private void ItemDoubleClickHandler(object sender, MouseButtonEventArgs e)
        {
            // Only a double click selects a row; single clicks are ignored.
            if (e.ClickCount == 2)
            {
                StackPanel currentContent = sender as StackPanel;
                IdrDgnCnd coverInfo = currentContent.DataContext as IdrDgnCnd;
                vmIdrDgnCndModel.SelectIdrDgnCnd(coverInfo);                
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            LanguageHelper.GetVisualElement(this);
        }

        /// <summary>
        /// Runs the same localization pass as Window_Loaded on each layout update of the list,
        /// which fires repeatedly, including after rows are added, removed or moved.
        /// </summary>
        private void ltDgnCnd_LayoutUpdated(object sender, System.EventArgs e)
        {
            LanguageHelper.GetVisualElement(this);
        }

        #endregion
    }
}
