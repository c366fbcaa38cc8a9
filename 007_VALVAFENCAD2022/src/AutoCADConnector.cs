/*
 * Attaches to an AutoCAD instance that is already running, through COM, and exposes it as
 * Application. The constructor first checks for a running process named "acad", then fetches the
 * object registered under proId, retrying when the call throws or returns nothing. If no process
 * is found or every retry fails, Application stays null. Dispose releases only this COM reference.
 */
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;

namespace VALVAFEN.CAD2022
{
    public class AutoCADConnector : IDisposable
    {
        private AcadApplication _application;
        private bool _disposed = false;
        /// <summary>
        /// True when at least one process has this name, given without the ".exe" extension.
        /// </summary>
        private bool IsProcessStarted(string processName)
        {
            Process[] pname = Process.GetProcessesByName(processName);
            if (pname.Length > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Each retry recurses with times lowered by one, so the default of 20 allows up to 21
        /// attempts.
        /// </summary>
        private void GetActiveObject(string proId, int times = 20)
        {
            bool proStart = IsProcessStarted("acad");
            // No attempt is made without the process, so _application stays null.
            if (!proStart) return;
            try
            {
                if (proStart)
                    _application = (AcadApplication)Marshal.GetActiveObject(proId);
                if(_application==null || _application==null || _application.Application == null)
                {
                    if (times > 0)
                    {
                        times--;
                        GetActiveObject(proId, times);
                    }
                }
            }
            catch (Exception ex)
            {
                if (times > 0)
                {
                    // Only thrown errors wait two seconds, giving a starting application time to
                    // register; a null result retries at once.
                    Thread.Sleep(2000);
                    times--;
                    GetActiveObject(proId, times);
                }
            }
        }

        /// <summary>
        /// Can block for about 40 seconds (20 waits of 2 seconds) when the call keeps throwing.
        /// </summary>
        public AutoCADConnector(string proId)
        {
            GetActiveObject(proId);
        }

        /// <summary>
        /// Null when attaching failed, so callers must check before use.
        /// </summary>
        public AcadApplication Application
        {
            get { return _application; }
        }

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
                    // Releases only the connection; the user's running application stays open. A null
                    // application or failed call is swallowed here.
                    Marshal.ReleaseComObject(_application);
                    _application = null;
                }
                catch
                {
                }
            }
            // Set even when the release fails, so the release is tried once.
            _disposed = true;
        }
    }
}
