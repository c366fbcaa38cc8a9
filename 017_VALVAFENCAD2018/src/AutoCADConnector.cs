/*
 * Attaches to an already running CAD process over COM and exposes the attached application object
 * until disposal releases that reference. The constructor makes the only attach attempt. If no
 * process named acad is running, nothing is attached and Application stays null.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Autodesk.AutoCAD.Interop;

using System.Threading;

namespace VALVAFEN.CAD2018
{
    public class AutoCADConnector : IDisposable
    {
        private AcadApplication _application;

        /// <summary>
        /// Set after the first Dispose call, so the COM release runs only once.
        /// </summary>
        private bool _disposed = false;

        private bool IsProcessStarted(string processName)
        {
            Process[] pro = Process.GetProcessesByName(processName);
            if (pro.Length > 0) return true;
            else return false;
        }

        /// <summary>
        /// Retries by recursion, decrementing times; with the default of 20, at most 21 attempts
        /// are made. Only a thrown lookup waits two seconds before retrying, while a null result
        /// retries at once.
        /// </summary>
        private void GetActiveObject(string proId, int times = 20)
        {
            bool started = IsProcessStarted("acad");
            if (!started)
            {
                return;
            }
            try
            {
                if (started) _application = (AcadApplication)Marshal.GetActiveObject(proId);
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

        public AutoCADConnector(string proId)
        {
            GetActiveObject(proId);
        }

        /// <summary>
        /// Null when no process was found or every attempt failed.
        /// </summary>
        public AcadApplication Application
        {
            get
            {
                return _application;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                // Releases only the connection; the attached CAD session stays open. Any failure,
                // including having no application, is ignored.
                try { Marshal.ReleaseComObject(_application); _application = null; }
                catch { }
            }
            _disposed = true;
        }
    }
}
