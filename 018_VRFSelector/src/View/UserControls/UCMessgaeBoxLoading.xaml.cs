/*
 * Shows a topmost loading window with a message and a progress bar that a worker thread keeps
 * animating. As with the other dialog, one instance is cached in a static field and cleared when
 * the window closes. Window_Loaded starts the thread, and both ShutDown and the Closed handler
 * abort it so it stops posting updates. The buttons set the same tri-state Result before closing.
 */
namespace VRFSelector.View.UserControls
{
    using System.Threading;
    using System.Windows;
    using System.Windows.Threading;
    using VRFSelector.Model;

    /// <summary>
    /// UCMessgaeBoxLoading.xaml 的交互逻辑
    /// </summary>
    public partial class UCMessgaeBoxLoading : Window
    {
        private static DialogModel model = new DialogModel();
        public static UCMessgaeBoxLoading Box = null;
        /// <summary>
        /// Thread that drives loadingBar; it stays null until the window has loaded, which is why
        /// both abort sites check it first.
        /// </summary>
        private Thread progressT;
        public static UCMessgaeBoxLoading CreateDiolog(string msg)
        {
            if (Box == null)
            {
                Box = new UCMessgaeBoxLoading();
            }
            Box.Topmost = true;
            Box.txtMsg.Text = msg;
            return Box;

        }
        public bool? Result = null;
        private UCMessgaeBoxLoading()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 按钮"确定"单击事件
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件收集器</param>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            Result = true;
            this.Close();
        }
        /// <summary>
        /// 按钮"取消"单击事件
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件收集器</param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Result = null;
            this.Close();
        }
        /// <summary>
        /// 按钮"No"单击事件
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件收集器</param>
        private void btnNo_Click(object sender, RoutedEventArgs e)
        {
            Result = false;
            this.Close();
        }

        private void Window_Closed_1(object sender, System.EventArgs e)
        {
            // The thread is a foreground thread with an endless loop, so without this abort it
            // would keep queuing bar updates and keep the process alive after the window is gone.
            if (progressT != null)
                progressT.Abort();
            Box = null;
        }

        /// <summary>
        /// Lets callers dismiss the dialog from code. Close still raises Closed, and that handler
        /// also clears Box.
        /// </summary>
        public void ShutDown()
        {
            if (progressT != null)
                progressT.Abort();
            this.Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded runs on the UI thread, so this captures that thread's dispatcher for the
            // worker to marshal bar updates back to.
            var dis = Dispatcher.CurrentDispatcher;
            // Loops forever, filling the bar from 1 to 100 about every 5 seconds and then starting
            // over; it stops when the window is closed.
            progressT = new Thread(() =>
            {
                var i = 0;
                while (true)
                {
                    if (i >= 100)
                    {
                        i = 0;
                    }
                    // The counter is raised inside the posted delegate, which runs on the UI
                    // thread. The loop therefore resets i only after those queued updates have
                    // carried it to 100.
                    dis.BeginInvoke(DispatcherPriority.Normal, new System.Action(() => loadingBar.Value = ++i));
                    Thread.Sleep(50);
                }
            });
            progressT.Start();
        }
    }
}
