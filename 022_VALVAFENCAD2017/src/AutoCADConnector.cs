/*
 * Attaches to an AutoCAD instance that is already running by looking up its COM ProgID, retrying
 * while the running object is not yet available. The constructor performs the attachment, and
 * Application then exposes the result. It stays null if no "acad" process exists or every attempt
 * fails. Dispose releases only this COM reference, once.
 */
using System;
using Autodesk.AutoCAD.Interop;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;

namespace VALVAFEN.CAD2017
{
    public class AutoCADConnector: IDisposable
    {
        //- METHOD ------------------------------------------------------------
        private AcadApplication _application;

        private bool _disposed = false;

        /// <summary>
        /// Matches process names without the ".exe" extension, so any running acad counts.
        /// </summary>
        private bool IsProcessStarted(string processName)
        {
            Process[] processes = Process.GetProcessesByName(processName);
            if (processes.Length > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Each failed attempt recurses with times reduced by one, so the default 20 allows up to
        /// 21 attempts before giving up.
        /// </summary>
        private void GetActiveObject(string proId, int times = 20)
        {
            bool isOk = IsProcessStarted("acad");
            if (!isOk)
                return;
            else
            {
                try
                {
                    if (isOk)
                        _application = (AcadApplication)Marshal.GetActiveObject(proId);

                    // A null or unusable result retries at once, with no delay.
                    if (_application == null || _application != null && _application.Application == null)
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
                        // A COM lookup failure waits two seconds between attempts, so the worst
                        // case is about 40 seconds of waiting.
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

        //- PROPERTIES --------------------------------------------------------
        public AcadApplication Application
        {
            get { return _application; }
        }

        //- IDISPOSABLE METHODS -----------------------------------------------
        public void Dispose()
        {
            Dispose(true);
            // ReSharper disable once GCSuppressFinalizeForTypeWithoutDestructor
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Guards against releasing the COM reference twice on repeated Dispose calls.
            if (_disposed)
                return;

            // If attachment failed, _application is null, and the resulting exception is swallowed
            // below.
            try
            {
                // Releases only the connection; the running AutoCAD stays open.
                Marshal.ReleaseComObject(_application);
                _application = null;
            }
            catch
            {
                // -- Do nothing, this may occur if AutoCAD is closing.
            }

            _disposed = true;
        }
    }
}
