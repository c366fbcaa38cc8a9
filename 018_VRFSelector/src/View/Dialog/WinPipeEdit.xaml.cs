/*
 * Runs a dialog that steps the user through pipe segments one at a time, each shown through its
 * own VmPipeEdit set as the DataContext. Before each swap, the pipe being left is clamped,
 * unhighlighted and flagged for error display. The Next button first walks the remaining pipes
 * passed to the constructor. It then cycles through the list that the shared PagePiping returns
 * from GetNullPipes, centering the canvas on the device each pipe leads to. Window size follows
 * m_IsSelectSSV, and every size or position change clamps the window to the screen's working area.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Xml.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Linq;
using VRFSelector.ViewModel;
using VRFSelector.ViewModel.Model.PipingModel;
using VRFSelector.View.PipingCompoent;
using System.Windows.Interop;
using VRFProject.Piping.PipingComponent;
using System.Drawing;
using VRFSelector.Common;

namespace VRFSelector.View.Dialog
{
    /// <summary>
    /// WinPipeEdit.xaml 的互動邏輯
    /// </summary>
    public partial class WinPipeEdit : BaseWindow
    {
        /// <summary>
        /// 當前的配管列表,數量取決于單向配管還是雙向配管
        /// </summary>
        private List<VP_BasePipeEle> Pipes;
        /// <summary>
        /// 配管序列號
        /// </summary>
        private int Index = 0;
        /// <summary>
        /// 錯誤數
        /// </summary>
        private int ErrorCount = 0;

        private List<int> NullList = new List<int>();

        /// <summary>
        /// Position in the list returned by GetNullPipes; it wraps back to 0 once it reaches that
        /// list's count.
        /// </summary>
        private int NullIndex = 0;
        /// <summary>
        /// 已輸入，需要再次確認標記
        /// </summary>
        private int times = 0;

        /// <summary>
        /// Shared page from CreateInstance; it supplies the pipes reported by GetNullPipes and
        /// centers the canvas.
        /// </summary>
        private PagePiping piping = PagePiping.CreateInstance();

        /// <summary>
        /// Every VmPipeEdit built by Next is bound to this same piping view model, and
        /// UpdateMainPipePosition is called on it after a valve change.
        /// </summary>
        private BaseVmPiping currVmPiping;

        public WinPipeEdit(BaseVmPiping CurrVmPiping, VP_BasePipeEle VP_Pipe, List<VP_BasePipeEle> VP_Pipes)
        {
            InitializeComponent();
            LanguageHelper.GetElement(this);

            this.Closing += new System.ComponentModel.CancelEventHandler(this.WinPipeEdit_Closing);

            // Removes the clicked pipe from the caller's own list, which Pipes then refers to, so
            // Next does not show it again; the caller sees the shortened list too.
            VP_Pipes.Remove(VP_Pipe);
            Pipes = VP_Pipes;
            VP_Pipe.m_IsHightLight = true;

            currVmPiping = CurrVmPiping;

            VmPipeEdit vm = new VmPipeEdit(currVmPiping, VP_Pipe);

            this.DataContext = vm;

            length.Focus();

            // DataContext was set before this handler is hooked, so that first assignment raises
            // no call; the constructor therefore sizes the panel and syncs the combo box itself
            // below.
            DataContextChanged += WinPipeEdit_DataContextChanged;

            LocationChanged += WinPipeEdit_LocationChanged;

            UpdatePanel(vm.m_IsSelectSSV);
            UpdataComboxSelectStatus();
        }
        /// <summary>
        /// Matches the selected entry against m_BlockValves by valve ID through null-conditional
        /// access, so an entry whose m_BlockValve is null matches a selection whose valve is also
        /// null.
        /// </summary>
        private void UpdataComboxSelectStatus()
        {
            var dataContet = this.DataContext;
            var vmPipe = dataContet as VmPipeEdit;
            if (vmPipe != null)
            {
                if (vmPipe.m_BlockValveSelected != null)
                {
                    var selectIdx = vmPipe.m_BlockValves.FirstOrDefault(item => item.m_BlockValve?.m_ID == vmPipe.m_BlockValveSelected.m_BlockValve?.m_ID);
                    SSVCombox.SelectedIndex = vmPipe.m_BlockValves.IndexOf(selectIdx);
                }
                // When SSV is unused, or used with nothing selected, the distance box is forced to
                // 0 and disabled so no old distance stays in it.
                if (vmPipe.m_IsUseSSV)
                {
                    SSVCombox.IsEnabled = true;
                    if (vmPipe.m_BlockValveSelected == null)
                    {
                        SSVLenghtTofirstBranch.IsEnabled = false;
                        SSVLenghtTofirstBranch.Text = "0";
                    }
                }
                else
                {
                    SSVCombox.IsEnabled = false;
                    SSVLenghtTofirstBranch.IsEnabled = false;
                    SSVLenghtTofirstBranch.Text = "0";
                }
            }
        }
        /// <summary>
        /// Re-clamps on every move, so a dragged dialog is pulled back inside the working area.
        /// </summary>
        private void WinPipeEdit_LocationChanged(object sender, EventArgs e)
        {
            LimitWindowOffset();
        }

        /// <summary>
        /// Fires each time Next swaps in a new VmPipeEdit, resizing for that pipe and refreshing
        /// the combo box state.
        /// </summary>
        private void WinPipeEdit_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            VmPipeEdit vm = DataContext as VmPipeEdit;
            if (vm != null)
            {
                UpdatePanel(vm.m_IsSelectSSV);
                UpdataComboxSelectStatus();
            }
        }
        /// <summary>
        /// The flag comes from m_IsSelectSSV: true gives 520x350, false gives 300x160. The re-clamp
        /// matters because growing the window can push its right or bottom edge past the screen.
        /// </summary>
        private void UpdatePanel(bool IsMainPipe)
        {
            if (IsMainPipe)
            {
                Height = 350;
                Width = 520;
            }
            else
            {
                Height = 160;
                Width = 300;
            }
            LimitWindowOffset();
        }

        /// <summary>
        /// Runs on any close, including after Finish, which already did the same steps before
        /// calling Close.
        /// </summary>
        private void WinPipeEdit_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            VmPipeEdit vmPipe = DataContext as VmPipeEdit;
            vmPipe.SetHightLight(false);
            vmPipe.SetShowError();
        }

        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            // Fetched fresh on each click rather than cached in NullList.
            var NullPipes = piping.GetNullPipes();
            VmPipeEdit vmPipe = DataContext as VmPipeEdit;
            // Finalizes the pipe being left before another one is bound.
            vmPipe.ClampSSVLength();
            vmPipe.SetHightLight(false);
            vmPipe.SetShowError();
            // First phase: walk Pipes in order; Index points at the next one to show.
            if (Index < Pipes.Count)
            {
                vmPipe = new VmPipeEdit(currVmPiping, Pipes[Index]);
                Index++;
            }
            else
            {
                // Second phase: times counts clicks after Pipes is used up and also makes
                // CanvasFocusPipe use the null list below.
                times++;

                // If the list is empty, the current view model stays bound and is simply
                // re-highlighted below.
                if (NullPipes.Count != 0)
                {
                    // NullIndex moves only when the pipe being left still has length 0 and this is
                    // not the first click of this phase. With three null pipes and NullIndex 2,
                    // the next advance gives 3, which the wrap below resets to 0.
                    if (vmPipe.m_douLength == 0 && times > 1)
                    {
                        NullIndex++;
                    }
                    if (NullIndex == NullPipes.Count)//如果返回第一个，说明最后一个也输入过了，即全部完成
                    {
                        NullIndex = 0;
                    }
                    vmPipe = new VmPipeEdit(currVmPiping, NullPipes[NullIndex]);
                }
        
            }
            // Once GetNullPipes returns one item or none, Next is swapped for Finish; both Enter
            // key handlers follow whichever button is visible.
            if(NullPipes.Count==1 || NullPipes.Count==0)
            {
                btnNext.Visibility = Visibility.Hidden;
                btnFinsh.Visibility = Visibility.Visible;
            }
            vmPipe.SetHightLight(true);
            // IsVmChange is true only while the DataContext is being swapped and is reset right
            // after.
            vmPipe.IsVmChange = true;
            DataContext = vmPipe;
            vmPipe.IsVmChange = false;
            length.Focus();
            // Caret goes to the end of the length text so typing appends to it.
            length.CaretIndex = length.Text.Length;

            if (times > 0)
            {
                CanvasFocusPipe(NullPipes, NullIndex);
            } else {
                // Index was already incremented, so Index-1 is the pipe just shown. It is never -1
                // here, because a click with times still 0 always took the first branch.
                CanvasFocusPipe(Pipes, Index-1);
            }
        }

        /// <summary>
        /// Centers the canvas on the pipe's next device. An out-of-range index, a missing next
        /// device or an XDev device leaves the view unchanged.
        /// </summary>
        private void CanvasFocusPipe(List<VP_BasePipeEle> PipeList, int currentIndex)
        {
            if(currentIndex < PipeList.Count)
            {
                if (PipeList[currentIndex].m_Pipe.m_NextDev == null || PipeList[currentIndex].m_Pipe.m_NextDev.m_DevType == VRFProject.Piping.Enum.DevType.XDev) return;

                System.Windows.Point pt = VRFSelector.View.ViewCommon.GridHelper.GetActualPosition(PipeList[currentIndex].m_Pipe.m_NextDev.m_ReferPoisiton);
                piping.SetCenterOFCanvas(pt);
            }
        }

        /// <summary>
        /// Keeps Next disabled while any error is outstanding. ErrorCount is a running total over
        /// every TextBox raising the event (+1 on Added, -1 on Removed). blockvalveCount adds the
        /// current error state of length and blbow when one of those two raised it.
        /// </summary>
        private void TextBox_Error(object sender, ValidationErrorEventArgs e)
        {
            int blockvalveCount = 0;
            if(e.Source is TextBox)
            {
                TextBox txb = e.Source as TextBox;
                string tmp = txb.Name;
                switch (tmp)
                {
                    case "length" :
                    case "blbow" :
                        if(Validation.GetHasError(length))
                        {
                            blockvalveCount++;
                        }
                        if (Validation.GetHasError(blbow))
                        {
                            blockvalveCount++;
                        }
                        if (ErrorCount + blockvalveCount > 0)
                        {
                            btnNext.IsEnabled = false;
                        }
                        else
                        {
                            btnNext.IsEnabled = true;
                        }
                        break;
                    default:
                        break;
                }

                // The count is updated only after the switch, so the check there sees the total
                // before this event; the check below uses the updated total and sets the final
                // state.
                if (e.Action == ValidationErrorEventAction.Added)
                {
                    this.ErrorCount++;
                }
                else
                {
                    this.ErrorCount--;
                }

                if(ErrorCount + blockvalveCount > 0)
                {
                    btnNext.IsEnabled = false;
                } else
                {
                    btnNext.IsEnabled = true;
                }

            }


        }

        /// <summary>
        /// Applies the same finalizing steps as Next to the current pipe, then closes.
        /// </summary>
        private void btnFinsh_Click(object sender, RoutedEventArgs e)
        {
            VmPipeEdit vmPipe = DataContext as VmPipeEdit;
            vmPipe.ClampSSVLength();
            vmPipe.SetHightLight(false);
            vmPipe.SetShowError();
            this.Close();
        }

        /// <summary>
        /// When the text is just "0", any keypress first moves the caret to the end, so typed
        /// digits land after the zero.
        /// </summary>
        private void blbow_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (blbow.Text == "0")
            {
                if (blbow.CaretIndex != 2)
                { blbow.CaretIndex = blbow.Text.Length; }
            }
            // Up and Down hop to the other box with its whole text selected for overwrite; Enter
            // acts as whichever of Next or Finish is visible.
            switch (e.Key)
            {
                case Key.Up:
                case Key.Down:
                    length.Focus();
                    length.SelectAll();
                    break;
                case Key.Enter:
                    if (btnNext.Visibility == Visibility.Visible)
                    {
                        btnNext_Click(sender, e);
                    }
                    else
                    {
                        btnFinsh_Click(sender, e);
                    }
                    // Focus returns to length after Enter, so the next pipe starts at its first
                    // box.
                    length.Focus();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Mirrors blbow_PreviewKeyDown with the focus targets swapped.
        /// </summary>
        private void length_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (length.Text == "0")
            {
                if (length.CaretIndex != 2)
                { length.CaretIndex = length.Text.Length; }
            }
            switch (e.Key)
            {
                case Key.Up:
                case Key.Down:
                    blbow.Focus();
                    blbow.SelectAll();
                    break;
                case Key.Enter:

                    if (btnNext.Visibility == Visibility.Visible)
                    {
                        btnNext_Click(sender, e);
                    }
                    else
                    {
                        btnFinsh_Click(sender, e);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// ClampSSVLength also runs when focus leaves the length box, not only on Next or Finish.
        /// </summary>
        private void length_LostFocus(object sender, RoutedEventArgs e)
        {
            VmPipeEdit vmPipe = DataContext as VmPipeEdit;
            if (vmPipe != null)
            {
                vmPipe.ClampSSVLength();
            }
        }

        /// <summary>
        /// The first clamp waits for the native handle to exist, because Screen.FromHandle needs
        /// it.
        /// </summary>
        private void Window_SourceInitialized(object sender, EventArgs e)
        {
            LimitWindowOffset();
        }
        /// <summary>
        /// 限制窗体在显示器显示范围
        /// </summary>
        private void LimitWindowOffset()
        {
            // The working area is in device pixels while Left, Top, Width and Height are
            // device-independent, so it is scaled by TransformFromDevice. At 150% scaling, M11 is
            // about 0.667 and a 1920-pixel-wide area becomes 1280 units.
            var screen = System.Windows.Forms.Screen.FromHandle(new WindowInteropHelper(this).Handle);
            var workingArea = screen.WorkingArea;
            var source = PresentationSource.FromVisual(this);
            if (source?.CompositionTarget != null)
            {
                var fromDevice = source.CompositionTarget.TransformFromDevice;
                workingArea = new Rectangle((int)(workingArea.Left * fromDevice.M11), (int)(workingArea.Top * fromDevice.M22),
                    (int)(workingArea.Width * fromDevice.M11), (int)(workingArea.Height * fromDevice.M22));
            }
            // Left and Top both 0 is taken as not yet placed, so the window is centered. With a
            // 1280-unit area starting at 0 and Width 520, Left becomes (1280-520)/2 = 380.
            if (this.Left == 0 && this.Top == 0)
            {
                this.Left = (workingArea.Width - this.Width) / 2 + workingArea.Left;
                this.Top = (workingArea.Height - this.Height) / 2 + workingArea.Top;
            }
            AdjustWindowPosition(workingArea);
        }

        /// <summary>
        /// Left and top are clamped first, then right and bottom. A window wider than the area
        /// therefore ends up right-aligned: with an area 0..1280 and Width 1400, Left goes to 0 and
        /// then to -120.
        /// </summary>
        private void AdjustWindowPosition(Rectangle workingArea)
        {
            if (this.Left < workingArea.Left) this.Left = workingArea.Left;
            if (this.Top < workingArea.Top) this.Top = workingArea.Top;
            if (this.Left + this.Width > workingArea.Right) this.Left = workingArea.Right - this.Width;
            if (this.Top + this.Height > workingArea.Bottom) this.Top = workingArea.Bottom - this.Height;
        }

        /// <summary>
        /// A selected entry whose m_BlockValve is null zeroes and disables the distance box; any
        /// other entry, or no selection, enables it. The view model then applies the choice, and
        /// the main pipe position is updated on the shared piping view model.
        /// </summary>
        private void SSVCombox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            VmPipeEdit vmPipe = DataContext as VmPipeEdit;
            if (vmPipe != null)
            {
                if (vmPipe.m_BlockValveSelected != null && vmPipe.m_BlockValveSelected.m_BlockValve == null)
                {
                    SSVLenghtTofirstBranch.Text = "0";
                    SSVLenghtTofirstBranch.IsEnabled = false;
                }
                else
                {
                    SSVLenghtTofirstBranch.IsEnabled = true;
                }
                vmPipe.SetMainPipeBlockValve();
                currVmPiping.UpdateMainPipePosition();
            }
        }

        /// <summary>
        /// Reads m_IsUseSSV from the view model rather than the event. When SSV is off, the combo
        /// box goes to index 0 and is disabled; changing the index raises
        /// SSVCombox_SelectionChanged.
        /// </summary>
        private void UnUseSSVCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            VmPipeEdit vmPipe = DataContext as VmPipeEdit;
            if (vmPipe != null)
            {
                if (vmPipe.m_IsUseSSV)
                {
                    SSVCombox.IsEnabled = true;
                }
                else
                {
                    SSVCombox.SelectedIndex = 0;
                    SSVCombox.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Caps the typed distance at the pipe length: with m_douLength 10, typing 12 rewrites the
        /// text to "10". The rewrite raises this handler again, which then stops because the values
        /// are equal. Non-numeric text is left untouched.
        /// </summary>
        private void SSVLenghtTofirstBranch_TextChanged(object sender, TextChangedEventArgs e)
        {
            VmPipeEdit vmPipe = DataContext as VmPipeEdit;
            if (vmPipe != null)
            {
                if (Double.TryParse(SSVLenghtTofirstBranch.Text, out double tmp))
                {
                    if (tmp > vmPipe.m_douLength)
                    {
                        SSVLenghtTofirstBranch.Text = vmPipe.m_douLength.ToString();
                    }
                }
            }
        }
    }
}
