/*
 * Connects to a running AutoCAD LT instance through COM by ProgID, retrying for a while, and
 * exposes the resulting application object until Dispose releases that reference. The constructor
 * does all of the connecting, so Application may be null afterwards and callers should check it
 * before use.
 */
using Autodesk.AutoCAD.Interop;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;

namespace VALVAFEN.CAD2025LT
{
    public class AutoCADConnector : IDisposable
    {
        private AcadApplication _application;
        private bool _disposed = false;

        /// <summary>
        /// 判断当前进程是否启动
        /// </summary>
        /// <param name="processName">进程名</param>
        private bool IsProcessStarted(string processName)
        {
            // Matching is by process name without the extension, so any running "acadlt" counts.
            Process[] temp = Process.GetProcessesByName(processName);

            if (temp.Length > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Each failed attempt calls itself again with times reduced by one; with the constructor's
        /// 20 that gives at most 21 attempts.
        /// </summary>
        private void GetActiveObject(string proId, int times = 20)
        {
            var processId = IsProcessStarted("acadlt");
            if (!processId)
            {
                // No process means no attempt at all, and _application stays null.
                return;
            }
            try
            {
                if (processId)
                    _application = (AcadApplication)Marshal.GetActiveObject(proId);

                // A null result retries at once without waiting.
                if (_application == null || (_application != null && _application.Application == null))
                {
                    if (times > 0)
                    {
                        times -= 1;
                        GetActiveObject(proId, times);
                    }
                }
            }
            catch (Exception)
            {
                if (times > 0)
                {
                    // Only exceptions wait; 20 failing retries sleep 20 × 2000 ms, about 40
                    // seconds, before giving up.
                    Thread.Sleep(2000);
                    times -= 1;
                    GetActiveObject(proId, times);
                }
            }
        }

        public AutoCADConnector(string proId)
        {
            // 尝试连接到正在运行的AutoCAD实例
            GetActiveObject(proId, 20);
        }

        /// <summary>
        /// Null when no connection was made.
        /// </summary>
        public AcadApplication Application
        {
            get { return _application; }
        }

        #region IDisposable实现
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                try
                {
                    // Releases only this connection; the running application stays open. With no
                    // connection the call throws and is ignored.
                    Marshal.ReleaseComObject(_application);
                    _application = null;
                }
                catch
                {
                    // 忽略关闭时的异常
                }

            }
            // Set even when the release fails, so a second Dispose never tries it again.
            _disposed = true;
        }

        #endregion
    }
}
