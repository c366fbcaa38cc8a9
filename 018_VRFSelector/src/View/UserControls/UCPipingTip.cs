/*
 * Shows piping check tips in a popup list and highlights the pipes and indoor devices named by
 * whichever PipingTip is selected. Selection changes drive the highlighting: removed tips have
 * m_IsShowError cleared and the first added tip has it set. SetDataSource clears the old tips'
 * highlights, binds the new collection and watches it so the first item gets selected once items
 * appear. Refresh rebinds a copy holding one tip per m_LangKey. The remaining handlers step
 * through tips with wraparound, open and close the popup through btnToggle, and center the piping
 * canvas on a clicked tip's device.
 */
#pragma warning disable CS1591

using System.Linq;

namespace VRFSelector.View.UserControls
{
    /// <summary>
    /// UCPipingTip.xaml 的交互逻辑
    /// </summary>
    public partial class UCPipingTip : System.Windows.Controls.UserControl
    {
        private System.Collections.ObjectModel.ObservableCollection<VRFModel.Common.Tip> _tip = new System.Collections.ObjectModel.ObservableCollection<VRFModel.Common.Tip>();
        /// <summary>
        /// Dispatcher of the thread that built the control, used to run collection-change handling
        /// on that thread.
        /// </summary>
        private System.Windows.Threading.Dispatcher CurrDispatcher;
        public UCPipingTip()
        {
            InitializeComponent();
            ltPopupItems.SelectionChanged += ltPopupItems_SelectionChanged;
            CurrDispatcher = System.Windows.Threading.Dispatcher.FromThread(System.Threading.Thread.CurrentThread);
        }

        void ltPopupItems_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Deselected tips lose their highlight before the new one is set, so only the current
            // tip's pipes and devices stay marked.
            if (e.RemovedItems.Count > 0)
            {
                foreach (var item in e.RemovedItems)
                {
                    if (item is VRFModel.Common.PipingTip)
                    {
                        var Pipingtip = item as VRFModel.Common.PipingTip;
                        ClearErrorInfo(Pipingtip);
                    }
                }
            }
            if (e.AddedItems != null && e.AddedItems.Count > 0)
            {
                if (e.AddedItems[0] is VRFModel.Common.PipingTip)
                {
                    var Pipingtip = e.AddedItems[0] as VRFModel.Common.PipingTip;
                    SetErrorInfo(Pipingtip);
                }
            }
        }

        public void SetDataSource(System.Collections.ObjectModel.ObservableCollection<VRFModel.Common.Tip> obTips)
        {
            // Highlights left by the previous collection are cleared before it is replaced.
            if (_tip != null)
            {
                foreach (var tip in _tip)
                {
                    if (tip is VRFModel.Common.PipingTip)
                    {
                        var Pipingtip = tip as VRFModel.Common.PipingTip;
                        ClearErrorInfo(Pipingtip);
                    }
                }
            }

            _tip = obTips;

            System.Collections.ObjectModel.ObservableCollection<VRFModel.Common.Tip> UniqueTip = new System.Collections.ObjectModel.ObservableCollection<VRFModel.Common.Tip>();
            foreach (var item in _tip)
            {
                if (UniqueTip.Count(i => i.m_LangKey == item.m_LangKey) == 0)
                {
                    UniqueTip.Add(item);
                }
                else
                {
                    VRFModel.Common.Tip uniTip = UniqueTip.FirstOrDefault(i => i.m_LangKey == item.m_LangKey);
                    if (uniTip != null)
                    {
                        UniqueTip.Remove(uniTip);
                    }

                    UniqueTip.Add(item);
                }
            }
            if (_tip != null)
            {
                // ReleaseDataSource removes this subscription; SetDataSource itself does not
                // unsubscribe a previously bound collection.
                _tip.CollectionChanged += tip_CollectionChanged;
            }
            ltPopupItems.ItemsSource = _tip;
            // Selecting the first tip lets SelectionChanged highlight it.
            ltPopupItems.SelectedIndex = 0;
        }

        public void ReleaseDataSource()
        {
            // Unbinding, unsubscribing and dropping the reference leaves the control without a
            // source until SetDataSource is called.
            ltPopupItems.ItemsSource = null;
            if (_tip != null)
            {
                _tip.CollectionChanged -= tip_CollectionChanged;
            }
            _tip = null;
        }

        public void Refresh()
        {
            System.Collections.ObjectModel.ObservableCollection<VRFModel.Common.Tip> UniqueTip = new System.Collections.ObjectModel.ObservableCollection<VRFModel.Common.Tip>();
            // Each key keeps only its last occurrence, moved to the end whenever a later duplicate
            // appears; e.g. keys A, B, A yield B followed by the second A.
            foreach (var item in _tip)
            {
                if (UniqueTip.Count(i => i.m_LangKey == item.m_LangKey) == 0)
                {
                    UniqueTip.Add(item);
                }
                else
                {
                    VRFModel.Common.Tip uniTip = UniqueTip.FirstOrDefault(i => i.m_LangKey == item.m_LangKey);
                    if (uniTip != null)
                    {
                        UniqueTip.Remove(uniTip);
                    }

                    UniqueTip.Add(item);
                }
            }
            // Deduplication has to read _tip before ReleaseDataSource sets it to null;
            // SetDataSource then binds the copy and skips its highlight-clearing loop because _tip
            // is null.
            ReleaseDataSource();
            SetDataSource(UniqueTip);
        }

        void tip_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Invoke runs synchronously on the captured dispatcher, so the list box is accessed
            // from its own thread even when the collection changes elsewhere.
            CurrDispatcher.Invoke(() =>
            {
                // Selects the first item when a list with no selection gains items, or after the
                // selected item has been removed.
                if (ltPopupItems.SelectedIndex == -1 && ltPopupItems.Items.Count > 0)
                {
                    ltPopupItems.SelectedIndex = 0;
                }
            });
        }

        private void ClearErrorInfo(VRFModel.Common.PipingTip tip)
        {
            foreach (var item in tip.m_Pipes)
            {
                item.m_IsShowError = false;
            }
            foreach (var item in tip.m_Devs)
            {
                // Only P_IDU devices carry the flag; other device types in m_Devs are left
                // untouched.
                if (item is VRFProject.Piping.PipingComponent.Device.P_IDU)
                {
                    VRFProject.Piping.PipingComponent.Device.P_IDU device = item as VRFProject.Piping.PipingComponent.Device.P_IDU;
                    device.m_IsShowError = false;
                }
            }
        }

        /// <summary>
        /// Mirror of ClearErrorInfo, setting the flag on every pipe and every P_IDU device of the
        /// tip.
        /// </summary>
        private void SetErrorInfo(VRFModel.Common.PipingTip tip)
        {
            foreach (var item in tip.m_Pipes)
            {
                item.m_IsShowError = true;
            }
            foreach (var item in tip.m_Devs)
            {
                if (item is VRFProject.Piping.PipingComponent.Device.P_IDU)
                {
                    VRFProject.Piping.PipingComponent.Device.P_IDU device = item as VRFProject.Piping.PipingComponent.Device.P_IDU;
                    device.m_IsShowError = true;
                }
            }
        }

        private void btnPreview_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // With nothing selected this jumps to the first tip; otherwise it steps back, wrapping
            // from the first to the last, e.g. index 0 of 3 items goes to 2.
            if (ltPopupItems.SelectedIndex == -1)
            {
                ltPopupItems.SelectedIndex = 0;
            }
            else
            {
                if (ltPopupItems.SelectedIndex - 1 >= 0)
                {
                    ltPopupItems.SelectedIndex -= 1;
                }
                else
                {
                    ltPopupItems.SelectedIndex = ltPopupItems.Items.Count - 1;
                }
            }
        }

        private void btnNext_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Steps forward, wrapping from the last tip back to index 0.
            if (ltPopupItems.SelectedIndex == -1)
            {
                ltPopupItems.SelectedIndex = 0;
            }
            else
            {
                if (ltPopupItems.SelectedIndex + 1 < ltPopupItems.Items.Count)
                {
                    ltPopupItems.SelectedIndex += 1;
                }
                else
                {
                    ltPopupItems.SelectedIndex = 0;
                }
            }
        }

        private void StackPanel_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Leaving the header unchecks the toggle unless the pointer has moved onto the popup
            // itself.
            if (!(TipPopup).IsMouseOver)
            {
                btnToggle.IsChecked = false;
            }
        }

        private void StackPanel_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Sets the toggle to the opposite of the popup's current open state.
            if (TipPopup.IsOpen)
            {
                btnToggle.IsChecked = false;
            }
            else
            {
                btnToggle.IsChecked = true;
            }
        }

        private void TipPopup_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Same inversion as the header click, keyed on whether the popup is open.
            if (TipPopup.IsOpen)
            {
                btnToggle.IsChecked = false;
            }
            else
            {
                btnToggle.IsChecked = true;
            }
        }

        private void MesLocate_Click(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // 定位：把点中提示涉及的第一个设备（或第一根管的下游设备）移到管路画布中央
            var item = System.Windows.Controls.ItemsControl.ContainerFromElement(ltPopupItems, e.OriginalSource as System.Windows.DependencyObject);
            // ContainerFromElement yields null when the click is not inside a list item, and the
            // item's data context may not be a PipingTip; either case does nothing.
            var tip = (item as System.Windows.FrameworkElement)?.DataContext as VRFModel.Common.PipingTip;
            if (tip == null) return;
            // Devices take priority; when the tip has none, the first pipe with a non-null
            // m_NextDev supplies the device.
            var dev = tip.m_Devs.FirstOrDefault() ?? tip.m_Pipes.Select(p => p.m_NextDev).FirstOrDefault(d => d != null);
            if (dev == null) return;
            // The device's reference point is converted by GridHelper.GetActualPosition before the
            // canvas is centered on it.
            PagePiping.CreateInstance().SetCenterOFCanvas(VRFSelector.View.ViewCommon.GridHelper.GetActualPosition(dev.m_ReferPoisiton));
        }
    }
}
