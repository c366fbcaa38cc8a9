/*
 * Shows a modal wait form on its own STA thread and closes it from any thread. OpenThread reuses
 * one shared Frmwait, creating a new one only when it is null or disposed, and starts a thread
 * that blocks in ShowDialog. IsClose sets a shared closeRequested flag and closes the form on the
 * form's own thread. The flag covers a close that arrives before the dialog is shown: the
 * VisibleChanged handler sees it and closes the form as soon as it appears. Errors on either side
 * are logged, not thrown.
 */
using System;
using System.Threading;
using VRFSelector.Forms;

namespace VRFSelector.Common
{
    public class ThreadManager
    {
        private static Frmwait frmLoading;

        /// <summary>
        /// Guards frmLoading and closeRequested, which both the caller and the dialog thread read
        /// and write.
        /// </summary>
        private static readonly object _lock = new object();

        private static bool closeRequested;

        public static void OpenThread()
        {
            // 窗体不存在或已释放时重新创建
            lock (_lock)
            {
                // Cleared before each show so a close request left from an earlier run does not
                // shut the new dialog at once.
                closeRequested = false;
                if (frmLoading == null || frmLoading.IsDisposed)
                {
                    frmLoading = new Frmwait();
                }
            }

            // ShowDialog blocks this new thread until the form closes, not the caller.
            Thread thread = new Thread(() =>
            {
                try
                {
                    Frmwait frm;
                    lock (_lock)
                    {
                        frm = frmLoading;
                    }

                    if (frm == null || frm.IsDisposed)
                        return;

                    // 确保窗体未处于显示状态
                    if (frm.Visible)
                    {
                        if (frm.InvokeRequired)
                        {
                            frm.Invoke(new Action(() =>
                            {
                                frm.Visible = false;
                            }));
                        }
                    }

                    EventHandler onVisible = (s, e) =>
                    {
                        bool close;
                        lock (_lock)
                        {
                            close = closeRequested;
                        }
                        if (close && frm.Visible)
                        {
                            // BeginInvoke queues the close so it runs after this visibility change
                            // has been handled.
                            frm.BeginInvoke(new Action(() =>
                            {
                                frm.DialogResult = System.Windows.Forms.DialogResult.OK;
                                frm.Close();
                            }));
                        }
                    };
                    frm.VisibleChanged += onVisible;
                    try
                    {
                        frm.ShowDialog();
                    }
                    finally
                    {
                        // Removed when the dialog ends so a reused form does not gain one more
                        // handler per OpenThread call.
                        frm.VisibleChanged -= onVisible;
                    }
                }
                catch (Exception ex)
                {
                    // 捕获所有异常，防止导致应用程序崩溃
                    VRFCommon.VRFHelper.Logger.Log(VRFCommon.LogType.Error, ex);
                }
            });

            // 设置为STA线程
            thread.SetApartmentState(ApartmentState.STA);
            
            thread.Start();
        }

        public static void IsClose()
        {
            try
            {
                Frmwait frm;
                lock (_lock)
                {
                    // The flag is set first, so a dialog that is not yet visible still closes
                    // itself when it appears.
                    closeRequested = true;
                    frm = frmLoading;
                }
                
                if (frm != null && !frm.IsDisposed)
                {
                    // 跨线程时在窗体所在线程上关闭
                    if (frm.InvokeRequired)
                    {
                        frm.Invoke(new Action(() =>
                        {
                            frm.DialogResult = System.Windows.Forms.DialogResult.OK;
                            frm.Close();
                        }));
                    }
                    else
                    {
                        frm.DialogResult = System.Windows.Forms.DialogResult.OK;
                        frm.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                VRFCommon.VRFHelper.Logger.Log(VRFCommon.LogType.Error, ex);
                // 不重新抛出异常
            }
        }
    }
}
