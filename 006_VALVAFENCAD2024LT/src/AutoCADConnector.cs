/*
 * Attaches to an already running AutoCAD LT instance through COM and exposes it as an
 * AcadApplication. The constructor looks up the running object by ProgID and retries while it is
 * missing or not ready. If no acadlt process exists, nothing is attached and Application stays
 * null. Dispose releases the COM reference once.
 */
using Autodesk.AutoCAD.Interop;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;

namespace VALVAFEN.CAD2024LT
{
    public class AutoCADConnector : IDisposable
    {
        private AcadApplication _application = null;
        private bool _disposed = false;

        /// <summary>
        /// Matches by process name without the extension, so true means at least one such process
        /// is running.
        /// </summary>
        private bool IsProcessStarted(string processName)
        {
            Process[] pName = System.Diagnostics.Process.GetProcessesByName(processName);

            if (pName.Length > 0)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Retries by recursion, taking one from times on each failed attempt, so times of 20
        /// allows at most 21 attempts. Only an exception waits 2 seconds first; a null result
        /// retries at once.
        /// </summary>
        private void GetActiveObject(string proId, int times = 20)
        {
            bool hasProcIdAcad = IsProcessStarted("acadlt");
            if (!hasProcIdAcad)
            {
            }
            else
            {
                try
                {
                    if (hasProcIdAcad)
                        _application = (AcadApplication)Marshal.GetActiveObject(proId);

                    // A returned object whose Application property is null counts as not ready and
                    // is retried.
                    if (_application == null || (_application != null && _application.Application == null))
                    {
                        if (times > 0)
                        {
                            times--;
                            GetActiveObject(proId, times);
                        }
                    }

                }
                catch (Exception)
                {
                    if (times > 0)
                    {
                        Thread.Sleep(2000);
                        times--;
                        GetActiveObject(proId, times);
                    }

                }
            }


        }

        public AutoCADConnector(string proId)
        {
            GetActiveObject(proId, 20);
        }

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
                    // Releases only this reference; the running application stays open. Any
                    // failure, including a null _application, is swallowed.
                    Marshal.ReleaseComObject(_application);
                    _application = null;
                }
                catch
                { }

            }
            // Set even when the release fails, so a later call does nothing.
            _disposed = true;
        }
    }
}
